// The Gameplay scene, built in code (see Scenes.cs).
using UnityEngine;

public static partial class Scenes
{
	static void BuildGameplay()
	{
	}
}
