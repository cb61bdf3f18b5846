/// <summary>
/// Names three push notification services, with Google first at 0.
/// </summary>
public enum AN_PushNotificationService {
	Google,
	OneSignal,
	Parse
}
