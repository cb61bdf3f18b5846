// Test helpers: a fresh save folder and a fresh start of the host's scenes for every test, and the host's commands.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest() => Directory.CreateDirectory(SaveFolder);

	/// <summary>Starts the host's scenes on this test's save folder and runs the given seconds.</summary>
	protected void Start(float seconds = 2f)
	{
		FreshProcess();
		Scenes.Start(SaveFolder);
		PlayerLoop.RunSeconds(seconds);
	}

	/// <summary>Starts as a returning player (tutorial done, game saved), after edit has changed the saved state, and runs the given seconds;
	/// first runs in the new process before the scenes start.</summary>
	protected void StartPlaying(Action<GameProgressInfo> edit = null, float seconds = 2f, Action first = null)
	{
		FreshProcess();
		first?.Invoke();
		Scenes.Start(SaveFolder);
		GameProgressInfo progress = ProfileServer.SINGLETON.GameProgressInfo;
		progress.GameSaved = true;
		edit?.Invoke(progress);
		PlayerLoop.RunSeconds(seconds);
	}

	/// <summary>What a new process would start from, for the static state that outlives a scene: the game's pause reasons,
	/// its ad mediation (made once a process) and the store's listeners (what a test marked paid or owned stays).</summary>
	static void FreshProcess()
	{
		typeof(LCDMediation).GetField("sharedInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		AlleTro.Bridge.RestartForTest();
		while (LevelManager.GameFlow.IsGamePaused())
			foreach (LevelManager.GameFlow.PauseTasks task in Enum.GetValues(typeof(LevelManager.GameFlow.PauseTasks))) LevelManager.GameFlow.RemovePauseTask(task);
	}

	/// <summary>A money amount as a plain number, and the player's money and bucks.</summary>
	protected static double V(Money m) => m.NumericValue * Math.Pow(1000, m.CurrentLevel);
	protected static double Cash => V(LevelManager.SINGLETON.CurrentMoney);
	protected static int Bucks => LevelManager.SINGLETON.CurrentPremiumCoins;
	protected static bool Shown(string path) => Scenes.Find(path) != null;

	/// <summary>Runs host commands; returns what they printed.</summary>
	protected static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines) Commands.Run(line, output);
		return output.ToString();
	}

	public void Dispose()
	{
		try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
	}
}
