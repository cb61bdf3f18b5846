// Stands in for Stan's Assets Android Native settings asset (AndroidNativeSettings.Instance): the values the game reads.
public class AndroidNativeSettings
{
	private static AndroidNativeSettings _instance;

	public static AndroidNativeSettings Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AndroidNativeSettings();
			}
			return _instance;
		}
	}

	public bool Is_Ad_EditorTestingEnabled = false;
	public int Ad_EditorFillRate = 100;
	// The Google Play licence key the game declares (GameInfo.InApps).
	public string base64EncodedPublicKey = GameInfo.InApps.base64EncodedPublicKey;
}
