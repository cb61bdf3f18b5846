// Stands in for the Java side of the Unity Android player: com.unity3d.player.UnityPlayer and its static currentActivity,
// reached through AndroidJavaClass. The activity's runOnUiThread runs the runnable at once (the game has one thread).
using UnityEngine;

namespace AndroidJava
{
	[JavaClass("com.unity3d.player.UnityPlayer")]
	public static class UnityPlayer
	{
		public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();
	}

	public class UnityPlayerActivity
	{
		public void runOnUiThread(AndroidJavaRunnable action)
		{
			action();
		}
	}
}
