// Stands in for the game's store game services (Google Play Games achievements and leaderboards). Unlocked achievements
// are kept in UnlockedAchievements, leaderboard scores in Leaderboards (each board keeps the best score submitted), and
// every request is reported on standard error. SubmitLeaderboards submits the counters the game submits after a box,
// a task or a reset: StatsManager's taps, boxes and tasks, and the profile's reset count.
using System;
using System.Collections.Generic;

public class OnlineStoreServicesServer
{
	private static OnlineStoreServicesServer _instance;

	public static OnlineStoreServicesServer SINGLETON
	{
		get
		{
			if (_instance == null)
			{
				_instance = new OnlineStoreServicesServer();
			}
			return _instance;
		}
	}

	public readonly List<string> UnlockedAchievements = new List<string>();
	public readonly Dictionary<string, long> Leaderboards = new Dictionary<string, long>();

	public void UnlockAchievement(string achievementId)
	{
		if (UnlockedAchievements.Contains(achievementId))
		{
			Console.Error.WriteLine("[GameServices] achievement " + achievementId + " already unlocked");
			return;
		}
		UnlockedAchievements.Add(achievementId);
		Console.Error.WriteLine("[GameServices] achievement " + achievementId + " unlocked");
	}

	public void SubmitLeaderboards()
	{
		StatsManager stats = StatsManager.SINGLETON;
		if (stats == null)
		{
			Console.Error.WriteLine("[GameServices] no stats to submit");
			return;
		}
		string sent = Submit("TapsGlobal", (long)stats.TapsGlobal) + Submit("BoxesOpened", stats.BoxesOpened) + Submit("TasksCompleted", stats.TasksCompleted);
		if (ProfileServer.SINGLETON != null)
		{
			sent += Submit("ResetGameCount", ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount);
		}
		Console.Error.WriteLine("[GameServices] leaderboards submitted:" + sent);
	}

	private string Submit(string board, long score)
	{
		long best;
		if (!Leaderboards.TryGetValue(board, out best) || score > best)
		{
			Leaderboards[board] = score;
		}
		return " " + board + "=" + score;
	}
}
