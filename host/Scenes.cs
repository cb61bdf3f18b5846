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
		root.SetActive(true);
		logicObject.SetActive(true);
	}
}
