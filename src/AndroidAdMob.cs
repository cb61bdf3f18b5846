/*
 * Lazily fetches the AdMob controller on the first access to Client and configures its editor
 * testing from the native settings.
 */
using UnityEngine;
using SA.Common.Pattern;

public static class AndroidAdMob  {

	public static GoogleMobileAdInterface Client {

		get {

			if(_Client == null) {
				_Client = AndroidAdMobController.Instance;
				_Client.InitEditorTesting(AndroidNativeSettings.Instance.Is_Ad_EditorTestingEnabled, AndroidNativeSettings.Instance.Ad_EditorFillRate);
			}

			return _Client;
		}
	}
	
	private static GoogleMobileAdInterface _Client = null;

}
