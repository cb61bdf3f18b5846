/*
 * Loads SceneToLoad asynchronously shortly after start and, each frame, sets the loading bar width
 * and percentage label from the load progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class InitSceneLogic : MonoBehaviour
{
	public UISprite LoadingBarSprite;
	public UILabel  LoadingBarText;

	public string SceneToLoad = "Gameplay";

	void Start()
	{
		Application.targetFrameRate = 60;

		Invoke("startCoroutine", 0.1f);
	}

	void startCoroutine()
	{
		StartCoroutine(loadGameplayLevel());
	}

	IEnumerator loadGameplayLevel()
	{
		AsyncOperation asyncOp = SceneManager.LoadSceneAsync(SceneToLoad);
		while (!asyncOp.isDone)
		{
			// The 0.15 offset starts the bar part-filled: progress 0.5 shows 65%, and anything
			// from 0.85 up is clamped to 100%.
			float progress = asyncOp.progress + 0.15f; // prevent to start from zero
			LoadingBarSprite.rightAnchor.relative = Mathf.Clamp(progress, 0f, 1f);
			LoadingBarText.text = Mathf.Clamp((int) (progress * 100f), 0, 100) + "%";
			
			yield return null;
		}
	}
}
