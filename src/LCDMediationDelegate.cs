/// <summary>
/// Callback contract for ad events. Every callback receives the ad type, all except OnLoaded also
/// receive a zone id, and OnError adds a description.
/// </summary>
public interface LCDMediationDelegate
{
	void OnLoaded (LCDMain.AdTypes adType);
	void OnError (string description, LCDMain.AdTypes type, string zoneId);
	void OnClick (LCDMain.AdTypes adType, string zoneId);
	void OnClose (LCDMain.AdTypes adType, string zoneId);
	void OnShow (LCDMain.AdTypes adType, string zoneId);
	void OnReward (LCDMain.AdTypes adType, string zoneId);
}
