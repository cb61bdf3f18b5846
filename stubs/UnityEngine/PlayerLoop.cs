// Part of the stand-in for the Unity engine (DESIGN.md): the player loop that Unity would run, as a small public API
// for host and tests (scene builders, frames, taps, focus/pause/quit, reset), plus Time, Input, scene loading and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static string pendingLoad;
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static double fixedDue;

		// Exceptions thrown by game scripts (messages, coroutines, Invoke, Send) and caught by the loop, as Unity logs them.
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static string LoadedScene { get; internal set; }

		// What a scene file would hold, made in code. While it runs, Awake/OnEnable wait until the scene is complete.
		public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

		// Loads at once (like SceneManager.LoadScene).
		public static void LoadScene(string name) => Engine.LoadNow(name);

		// Raised with the scene's name just before its objects are destroyed by the load of another.
		public static event Action<string> SceneUnloading;
		internal static void Unloading() { if (LoadedScene != null) SceneUnloading?.Invoke(LoadedScene); }

		// The live root objects of the scene and those kept through loads (no prefabs), active or not.
		public static IEnumerable<GameObject> Roots()
		{
			foreach (var go in Engine.objects.ToArray())
				if (!go.destroyed && !go.asset && go.transform.parent == null) yield return go;
		}

		// Marks a built GameObject tree as a prefab: outside the scene (no messages, not found), kept through loads; Instantiate copies it.
		public static GameObject MakePrefab(GameObject root)
		{
			root.transform.SetParent(null);
			bool was = Engine.Running(root);
			root.asset = true;
			if (was) Engine.Deactivate(root);
			return root;
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		// seconds x 60 frames, with no sleeping.
		public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds * 60.0));

		// One frame with a touch at the point (touchCount 1, mouse button 0 down), then released.
		public static void Tap(Vector2 screenPoint)
		{
			Input.touches = 1;
			Input.down = true;
			Input.mouse = new Vector3(screenPoint.x, screenPoint.y, 0f);
			try { Frame(); }
			finally { Input.touches = 0; Input.down = false; }
		}

		// One frame with that device acceleration.
		public static void Shake(Vector3 acceleration)
		{
			Input.acc = acceleration;
			try { Frame(); }
			finally { Input.acc = new Vector3(0f, 0f, 0f); }
		}

		// SendMessage: the method of that name (public or not) on every MonoBehaviour of an active go.
		public static void Send(GameObject go, string message, params object[] args)
		{
			if (go == null || !go.activeInHierarchy) return;
			args = args ?? new object[0];
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					var m = Engine.FindMethod(mb.GetType(), message, args.Length) ?? (args.Length > 0 ? Engine.FindMethod(mb.GetType(), message, 0) : null);
					if (m != null) Engine.Call(mb, m, m.GetParameters().Length == 0 ? new object[0] : args);
				}
		}

		public static void SetFocus(bool focus) => Broadcast(m => m.Focus, focus);
		public static void SetPause(bool paused) => Broadcast(m => m.Pause, paused);

		// OnApplicationQuit to all, and PlayerPrefs written, as Unity does on quitting.
		public static void Quit()
		{
			Broadcast(m => m.Quit);
			PlayerPrefs.Save();
		}

		// A fresh start of the process: every object gone (with no messages), no scene, time 0, input cleared, engine
		// settings back to their defaults, persistentDataPath set and PlayerPrefs read from that folder. Scene builders stay registered.
		public static void Reset(string persistentDataPath)
		{
			foreach (var go in Engine.objects)
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			Engine.objects.Clear();
			Engine.behaviours.Clear();
			Engine.doomed.Clear();
			Scheduler.Clear();
			loads.Clear();
			pendingLoad = null;
			LoadedScene = null;
			Time.frame = 0;
			Time.now = Time.levelStart = fixedDue = 0;
			Input.touches = 0;
			Input.down = false;
			Input.mouse = Input.acc = new Vector3(0f, 0f, 0f);
			Exceptions.Clear();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.targetFrameRate = -1;
			Time.fixedDeltaTime = 0.02f;
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Load();
		}

		static void Broadcast(Func<Messages, System.Reflection.MethodInfo> pick, params object[] args)
		{
			foreach (var b in Engine.behaviours.ToArray())
				if (!b.destroyed && b.awoken && Engine.Running(b.go)) Engine.Call(b, pick(Engine.M(b)), args);
		}

		internal static void RequestLoad(string name)
		{
			if (!Engine.scenes.ContainsKey(name ?? "")) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else pendingLoad = name;
		}

		internal static AsyncOperation RequestLoadAsync(string name)
		{
			if (!Engine.scenes.ContainsKey(name ?? "")) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."); return null; }
			var op = new AsyncOperation { scene = name };
			loads.Add(op);
			return op;
		}

		// One frame: Start (for behaviours not started yet), FixedUpdate, Update, coroutines and Invokes, LateUpdate,
		// scene loading progress, end-of-frame destroys, then a pending scene load; then time advances by 1/60 s.
		static void Frame()
		{
			Time.frame++;
			Engine.Compact();
			var snap = Engine.behaviours.ToArray();
			foreach (var b in snap)
				if (!b.started && Engine.Runs(b))
				{
					b.started = true;
					if (Engine.Call(b, Engine.M(b).Start) is IEnumerator e) b.StartCoroutine(e);
				}
			// FixedUpdate runs once per fixedDeltaTime of game time, as in Unity (0 to n times a frame).
			for (fixedDue += 1.0 / 60.0; fixedDue >= Time.fixedDeltaTime; fixedDue -= Time.fixedDeltaTime) Phase(snap, m => m.FixedUpdate);
			Phase(snap, m => m.Update);
			Scheduler.Tick();
			Phase(snap, m => m.LateUpdate);
			foreach (var op in loads.ToArray())
			{
				if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
				else if (pendingLoad == null) { pendingLoad = op.scene; op.loading = true; }
			}
			Engine.DestroyDue();
			if (pendingLoad != null)
			{
				var name = pendingLoad;
				pendingLoad = null;
				Engine.LoadNow(name);
				foreach (var op in loads) if (op.loading) { op.progress = 1f; op.isDone = true; }
				loads.RemoveAll(op => op.isDone);
			}
			Time.now = Time.frame / 60.0;
		}

		static void Phase(MonoBehaviour[] snap, Func<Messages, System.Reflection.MethodInfo> pick)
		{
			foreach (var b in snap)
			{
				var m = pick(Engine.M(b));
				if (m != null && b.started && Engine.Runs(b)) Engine.Call(b, m);
			}
		}
	}

	// Game time: every frame is 1/60 s.
	public static class Time
	{
		internal static int frame;                 // frames begun so far
		internal static double now, levelStart;    // seconds
		public static float time => (float)now;
		public static float deltaTime => 1f / 60f;
		public static float realtimeSinceStartup => (float)now;
		public static float timeSinceLevelLoad => (float)(now - levelStart);
		public static float fixedDeltaTime { get; set; } = 0.02f;
		// Due at this frame? (a float number of seconds, within float precision)
		internal static bool Reached(double at) => now + 1e-5 >= at;
	}

	public static class Input
	{
		internal static int touches;
		internal static bool down;
		internal static Vector3 mouse, acc;
		public static int touchCount => touches;
		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static Vector3 acceleration => acc;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal bool loading;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isPlaying => true;
		public static string identifier => "com.example.game";
		public static string version => "1.0";
		// Settable so that a test can take the device offline.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "com.example.game");

		public static void LoadLevel(string name) => PlayerLoop.RequestLoad(name);

		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
		{
			delegateMethod?.Invoke("", false, "no advertising id in this stand-in");
			return true;
		}
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
		public static float dpi => 420f;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Progress rises over a few frames to 0.9, then the scene is loaded at the end of a frame and isDone is true.
		public static AsyncOperation LoadSceneAsync(string sceneName) => PlayerLoop.RequestLoadAsync(sceneName);
	}
}
