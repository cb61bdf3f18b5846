// Stands in for the game's analytics service (Google Analytics; src's GAIHandler is empty): every hit it is sent is kept
// in Hits, in order, and reported on standard error. Screen views are kept as a stack so SendPreviousView can go back.
using System;
using System.Collections.Generic;
using System.Globalization;

public class GoogleAnalyticsServer
{
	public class Hit
	{
		public string Kind;       // "View", "Event", "AdsEvent", "BuyPickEvent", "InvestmentEvent", "ResetEvent", "WinBucksEvent", "InAppBucksEvent", "InAppRealMoneyEvent"
		public string[] Values;   // the arguments, as sent

		public override string ToString()
		{
			return Kind + "(" + string.Join(", ", Values) + ")";
		}
	}

	private static GoogleAnalyticsServer _instance;

	public static GoogleAnalyticsServer SINGLETON
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GoogleAnalyticsServer();
			}
			return _instance;
		}
	}

	public readonly List<Hit> Hits = new List<Hit>();

	// Screens viewed, the current one last.
	private readonly List<string> _views = new List<string>();

	public string CurrentView
	{
		get { return _views.Count > 0 ? _views[_views.Count - 1] : null; }
	}

	public void SendView(string screen)
	{
		_views.Add(screen);
		Send("View", screen);
	}

	// The screen shown before the current one is viewed again.
	public void SendPreviousView()
	{
		if (_views.Count < 2)
		{
			Console.Error.WriteLine("[Analytics] no previous view");
			return;
		}
		_views.RemoveAt(_views.Count - 1);
		Send("View", CurrentView);
	}

	public void SendEvent(string category, string action, string label, bool value)
	{
		Send("Event", category, action, label, value);
	}

	public void SendAdsEvent(string category, string action)
	{
		Send("AdsEvent", category, action);
	}

	public void SendBuyPickEvent(int pickLevel)
	{
		Send("BuyPickEvent", pickLevel);
	}

	public void SendInvestmentEvent(int investment, int quantity, int pickLevel)
	{
		Send("InvestmentEvent", investment, quantity, pickLevel);
	}

	public void SendResetEvent(int pickLevel, int resetCount)
	{
		Send("ResetEvent", pickLevel, resetCount);
	}

	public void SendWinBucksEvent(string source, int amount, int balance)
	{
		Send("WinBucksEvent", source, amount, balance);
	}

	public void SendInAppBucksEvent(string item, int price, int balance)
	{
		Send("InAppBucksEvent", item, price, balance);
	}

	public void SendInAppRealMoneyevent(string product, string pickLevel, string price)
	{
		Send("InAppRealMoneyEvent", product, pickLevel, price);
	}

	private void Send(string kind, params object[] values)
	{
		Hit hit = new Hit { Kind = kind, Values = new string[values.Length] };
		for (int i = 0; i < values.Length; i++)
		{
			hit.Values[i] = Convert.ToString(values[i], CultureInfo.InvariantCulture);
		}
		Hits.Add(hit);
		Console.Error.WriteLine("[Analytics] " + hit);
	}
}
