// What Unity's scene files would hold for the game's two scenes, built in code: the objects that src finds by name, their
// components, the inspector values and references that the scripts read, and the prefabs they instantiate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Registers the scenes and loads the first one (Init), with progress kept in the save folder.</summary>
	public static void Start(string saveFolder)
	{
		PlayerLoop.Reset(saveFolder);
		PlayerLoop.RegisterScene("Init", BuildInit);
		PlayerLoop.RegisterScene("Gameplay", BuildGameplay);
		PlayerLoop.LoadScene("Init");
		PlayerLoop.RunFrames(1);
	}

	/// <summary>The active object at a path of names from a root ("UI Root/GameplayHUD/Header"), or null.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach (GameObject root in PlayerLoop.Roots())
		{
			if (root.name != names[0] || !root.activeInHierarchy) continue;
			Transform at = root.transform;
			for (int i = 1; at != null && i < names.Length; i++) at = at.Find(names[i]);
			if (at != null && at.gameObject.activeInHierarchy) return at.gameObject;
		}
		return null;
	}

	/// <summary>"path: text" for every active label under the path (under every root when null).</summary>
	public static IEnumerable<string> Labels(string path)
	{
		IEnumerable<GameObject> tops = path == null ? PlayerLoop.Roots().Where(r => r.activeInHierarchy) : new[] { Find(path) };
		foreach (GameObject top in tops)
		{
			foreach (UILabel label in top.GetComponentsInChildren<UILabel>())
			{
				yield return PathOf(label.transform) + ": " + label.text;
			}
		}
	}

	static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

	// Building blocks. Objects are made inactive, given their components and inspector values, and activated at the end, so
	// that Awake sees the values as it does in Unity.

	static GameObject Node(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (!active) go.SetActive(false);
		return go;
	}

	static GameObject Node(string name, GameObject parent, bool active = true) => Node(name, parent.transform, active);

	static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Node(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static void BuildInit()
	{
		GameObject root = Node("UI Root", (Transform)null, false);
		Add<UIRoot>(root);
		Add<UIPanel>(root);
		GameObject camera = Node("Camera", root);
		Add<Camera>(camera);
		Add<UICamera>(camera);
		UISprite bar = Add<UISprite>(Node("LoadingBar", root));
		UILabel text = Label("LoadingText", root, "0%");
		GameObject logicObject = Node("InitSceneLogic", (Transform)null, false);
		InitSceneLogic logic = Add<InitSceneLogic>(logicObject);
		logic.LoadingBarSprite = bar;
		logic.LoadingBarText = text;
		logic.SceneToLoad = "Gameplay";
		// The music player, kept through the load (it calls DontDestroyOnLoad itself).
		GameObject sound = Node("SoundServer", (Transform)null, false);
		Add<AudioSource>(sound);
		Add<SoundServer>(sound);
		sound.SetActive(true);
		root.SetActive(true);
		logicObject.SetActive(true);
	}
}

public static partial class Scenes
{
	// More building blocks for the scenes.

	/// <summary>Sets a private serialized field, as the inspector does.</summary>
	static void Set(object target, string field, object value)
	{
		System.Reflection.FieldInfo info = null;
		for (Type t = target.GetType(); info == null && t != null; t = t.BaseType)
			info = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		if (info == null) throw new ArgumentException(target.GetType().Name + " has no field " + field);
		info.SetValue(target, value);
	}

	/// <summary>A button whose click calls target's method (public or not) with the given parameters.</summary>
	static UIButton Button(GameObject go, MonoBehaviour target, string method, params object[] parameters)
	{
		UIButton button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		if (target != null) button.onClick.Add(Call(target, method, parameters));
		return button;
	}

	/// <summary>An EventDelegate on target's method with its parameter values.</summary>
	static EventDelegate Call(MonoBehaviour target, string method, params object[] parameters)
	{
		EventDelegate call = new EventDelegate(target, method);
		for (int i = 0; i < parameters.Length; i++) call.parameters[i].value = parameters[i];
		return call;
	}

	/// <summary>A WindowTweener on go that shows and hides the given elements (its own child of that name when a string).</summary>
	static WindowTweener Window(GameObject go, params object[] elements)
	{
		WindowTweener window = go.AddComponent<WindowTweener>();
		foreach (object element in elements)
			window.ElementList.Add(element is string name ? Node(name, go).transform : ((GameObject)element).transform);
		return window;
	}

	/// <summary>A scene button that opens or closes a HUDManagerV2 panel, with its show/hide window.</summary>
	static InterfaceV2.SceneElement SceneButton(string name, InterfaceV2.UIButtonListener.Mode mode, InterfaceV2.HUDManagerV2.PanelType panel)
	{
		GameObject go = Node(name, sceneButtons);
		Add<UIButton>(go);
		InterfaceV2.UIButtonListener listener = Add<InterfaceV2.UIButtonListener>(go);
		listener.mode = mode;
		listener.PanelType = panel;
		InterfaceV2.SceneElement element = Add<InterfaceV2.SceneElement>(go);
		element.SceneButtonTweener = Window(Node(name + "Tweener", sceneButtons), go);
		return element;
	}
}
