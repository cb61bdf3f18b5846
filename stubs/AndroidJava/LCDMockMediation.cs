// Stands in for the Java ad-mediation class that LCDMediationAndroid names (see the attribute below) and reaches
// through AndroidJavaClass. It answers as an ad network: init loads one ad of every type; showing an ad reports shown,
// rewarded (rewarded video only) and closed, then loads the next ad of that type; a banner is shown and stays. Every
// answer goes to the listener proxy by method name (AndroidJavaProxy.Invoke), every call is reported on standard error.
using System;
using UnityEngine;

namespace AndroidJava
{
	[JavaClass("com.alletro.lcdmockmediation.LCDMockMediation")]
	public static class LCDMockMediation
	{
		// Ad types as LCDMain.AdTypes numbers them.
		private const int BANNER = 0, INTERSTITIAL = 1, VIDEOINTERSTITIAL = 2, VIDEOREWARDED = 3;
		private static readonly string[] TypeNames = { "banner", "interstitial", "video", "rewarded video" };

		private static AndroidJavaProxy _listener;
		private static readonly bool[] _loaded = new bool[4];

		public static void setLogging(bool status)
		{
			Report("setLogging(" + status + ")");
		}

		public static void setUserConsent(bool consent)
		{
			Report("setUserConsent(" + consent + ")");
		}

		public static void initTest(object activity)
		{
			Report("initTest: the mediation test suite would open");
		}

		public static void init(object activity, AndroidJavaProxy listener)
		{
			Report("init");
			_listener = listener;
			Tell("onInit", true);
			for (int type = BANNER; type <= VIDEOREWARDED; type++)
			{
				Load(type);
			}
		}

		public static bool isAdTypeLoaded(int type)
		{
			bool loaded = type >= 0 && type < _loaded.Length && _loaded[type];
			Report("isAdTypeLoaded(" + type + ") = " + loaded);
			return loaded;
		}

		public static void showBanner(object activity, string placement)
		{
			Report("showBanner(" + placement + ")");
			if (Ready(BANNER, placement))
			{
				Tell("onShow", BANNER, placement, "", 320, 50);
			}
		}

		public static void showInterstitial(object activity, string placement)
		{
			Report("showInterstitial(" + placement + ")");
			ShowFullScreen(INTERSTITIAL, placement);
		}

		public static void showVideo(object activity, string placement)
		{
			Report("showVideo(" + placement + ")");
			ShowFullScreen(VIDEOINTERSTITIAL, placement);
		}

		public static void showRewardedVideo(object activity, string placement)
		{
			Report("showRewardedVideo(" + placement + ")");
			ShowFullScreen(VIDEOREWARDED, placement);
		}

		private static void ShowFullScreen(int type, string placement)
		{
			if (!Ready(type, placement))
			{
				return;
			}
			_loaded[type] = false;
			Tell("onShow", type, placement, "", Screen.width, Screen.height);
			if (type == VIDEOREWARDED)
			{
				Tell("onReward", type, placement, "");
			}
			Tell("onClose", type, placement, "");
			Load(type);
		}

		// Before init there is no listener to answer; an ad not loaded answers an error.
		private static bool Ready(int type, string placement)
		{
			if (_listener == null)
			{
				Report("not initialised: nothing shown");
				return false;
			}
			if (!_loaded[type])
			{
				Tell("onError", "no " + TypeNames[type] + " loaded", type, placement);
				return false;
			}
			return true;
		}

		private static void Load(int type)
		{
			_loaded[type] = true;
			Tell("onMediationTypeLoad", type);
		}

		private static void Tell(string callback, params object[] args)
		{
			Report("-> listener." + callback + "(" + string.Join(", ", args) + ")");
			_listener.Invoke(callback, args);
		}

		private static void Report(string text)
		{
			Console.Error.WriteLine("[Mediation] " + text);
		}
	}
}
