/*
 * Runs the start scene, catches the loading label as it unloads and expects "Init 100%" followed
 * by Gameplay; finally unsubscribes even when Start throws.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void InitFillsTheLoadingBarAndLoadsGameplay()
	{
		string shown = null;
		Action<string> lastLook = scene => shown = scene + " " + Scenes.Find("UI Root/LoadingText")?.GetComponent<UILabel>().text;
		PlayerLoop.SceneUnloading += lastLook;
		try { Start(); }
		finally { PlayerLoop.SceneUnloading -= lastLook; }
		Assert.Equal("Init 100%", shown);
		Assert.Equal("Gameplay", PlayerLoop.LoadedScene);
	}
}
