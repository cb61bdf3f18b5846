/*
 * Opens one window and closes another in PlayForward, or does the reverse in PlayReverse; each
 * step is skipped when its window is null or already in that state.
 */
using UnityEngine;

public class WindowHandler : MonoBehaviour
{
	public WindowTweener WindowToShow;

	public WindowTweener WindowToHide;

	public bool IsMenuToReturn;

	public bool BlockMultiTap;

	public void PlayForward(bool popup = false)
	{
		// With BlockMultiTap set, calls made while two or more fingers touch the screen are
		// ignored.
		if (!BlockMultiTap || Input.touchCount <= 1)
		{
			if (WindowToShow != null && !WindowToShow.IsOpen)
			{
				WindowToShow.OpenPanel();
			}
			if (WindowToHide != null && WindowToHide.IsOpen)
			{
				WindowToHide.ClosePanel();
			}
			// During a special delivery the drone is disabled on forward unless popup is true, and
			// re-enabled on every reverse.
			if (LevelManager.SINGLETON.SpecialDelivery && !popup)
			{
				LevelManager.SINGLETON.DronDisabled = true;
			}
		}
	}

	public void PlayReverse()
	{
		if (!BlockMultiTap || Input.touchCount <= 1)
		{
			if (WindowToShow != null && WindowToShow.IsOpen)
			{
				WindowToShow.ClosePanel();
			}
			if (WindowToHide != null && !WindowToHide.IsOpen)
			{
				WindowToHide.OpenPanel();
			}
			if (LevelManager.SINGLETON.SpecialDelivery)
			{
				LevelManager.SINGLETON.DronDisabled = false;
			}
		}
	}

	private void OnDestroy()
	{
		WindowToShow = null;
		WindowToHide = null;
	}
}
