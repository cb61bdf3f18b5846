// Stands in for the Tapdaq ads SDK (Tapdaq.AdManager, TDCallbacks, TDAdEvent, TDMoreAppsConfig) as an ad network that
// always fills: Init loads the config; a load makes that ad ready; a show of a ready ad displays it and closes it at once.
// Callbacks are raised synchronously; every call is reported on standard error.
using System;
using System.Collections.Generic;

namespace Tapdaq
{
	public class TDMoreAppsConfig
	{
	}

	public class TDAdEvent
	{
		public string adType;
		public string tag;

		public TDAdEvent(string adType, string tag)
		{
			this.adType = adType;
			this.tag = tag;
		}

		public bool IsInterstitialEvent()
		{
			return adType == AdManager.INTERSTITIAL;
		}
	}

	public static class TDCallbacks
	{
		public static event Action TapdaqConfigLoaded;
		public static event Action<TDAdEvent> AdAvailable;
		public static event Action<TDAdEvent> AdWillDisplay;
		public static event Action<TDAdEvent> AdClosed;

		internal static void RaiseConfigLoaded() { if (TapdaqConfigLoaded != null) TapdaqConfigLoaded(); }
		internal static void RaiseAvailable(TDAdEvent e) { if (AdAvailable != null) AdAvailable(e); }
		internal static void RaiseWillDisplay(TDAdEvent e) { if (AdWillDisplay != null) AdWillDisplay(e); }
		internal static void RaiseClosed(TDAdEvent e) { if (AdClosed != null) AdClosed(e); }
	}

	public static class AdManager
	{
		internal const string INTERSTITIAL = "INTERSTITIAL";
		private const string MORE_APPS = "MORE_APPS";
		private const string DEFAULT_TAG = "default";

		// Ads loaded and not yet shown, as "type/tag".
		private static readonly HashSet<string> _ready = new HashSet<string>();

		public static void Init()
		{
			Report("Init");
			TDCallbacks.RaiseConfigLoaded();
		}

		public static void LoadInterstitial(string tag)
		{
			Load(INTERSTITIAL, tag);
		}

		public static bool IsInterstitialReady(string tag)
		{
			return _ready.Contains(INTERSTITIAL + "/" + tag);
		}

		public static void ShowInterstitial(string tag)
		{
			Show(INTERSTITIAL, tag);
		}

		public static void LoadMoreAppsWithConfig(TDMoreAppsConfig config)
		{
			Load(MORE_APPS, DEFAULT_TAG);
		}

		public static bool IsMoreAppsReady()
		{
			return _ready.Contains(MORE_APPS + "/" + DEFAULT_TAG);
		}

		public static void ShowMoreApps()
		{
			Show(MORE_APPS, DEFAULT_TAG);
		}

		private static void Load(string type, string tag)
		{
			Report("Load " + type + " (" + tag + ")");
			_ready.Add(type + "/" + tag);
			TDCallbacks.RaiseAvailable(new TDAdEvent(type, tag));
		}

		private static void Show(string type, string tag)
		{
			if (!_ready.Remove(type + "/" + tag))
			{
				Report("Show " + type + " (" + tag + "): not ready");
				return;
			}
			Report("Show " + type + " (" + tag + ")");
			TDCallbacks.RaiseWillDisplay(new TDAdEvent(type, tag));
			TDCallbacks.RaiseClosed(new TDAdEvent(type, tag));
		}

		private static void Report(string what)
		{
			Console.Error.WriteLine("[Tapdaq] " + what);
		}
	}
}
