/*
 * Registers the scene's more-apps button with TapdaqController and forwards clicks to it.
 */
using UnityEngine;

public class TapdaqMoreApps : MonoBehaviour
{
	[SerializeField] private GameObject moreAppsButton;

	void Start ()
	{
		TapdaqController.MoreAppsButton = moreAppsButton;
	}

	public void OnClick ()
	{
		TapdaqController.ShowMoreApps();
	}
}
