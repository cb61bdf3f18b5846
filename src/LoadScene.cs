/*
 * Loads the scene named in SceneName when LoadDefinedScene is called.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{
	public string SceneName;

	public void LoadDefinedScene()
	{
		Application.LoadLevel(SceneName);
	}
}
