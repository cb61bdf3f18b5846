// Part of the stand-in for the NGUI toolkit: NGUITools (adding prefab copies to the UI, activating objects) and
// NGUI's own Localization, which here only holds the list of known languages and the current one.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>The children of t in order, active or not (what UITable and UIGrid lay out).</summary>
	internal static List<Transform> Children(Transform t)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++) list.Add(t.GetChild(i));
		return list;
	}

	/// <summary>Instantiates the prefab as a child of parent, at the parent's origin with unit scale, and returns it.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}

public static class Localization
{
	/// <summary>The languages that can be chosen; null while no language table is loaded.</summary>
	public static string[] knownLanguages { get; set; }
	public static string language { get; set; }
}
