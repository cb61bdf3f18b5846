/*
 * Slides a menu container vertically with a TweenPosition between a hidden Y (initialY), an open
 * Y, an expanded Y and a caller-given custom Y, and switches which child MenuPanel is shown. The
 * flags isOpen, isCustomOpen and isExpanded choose the tween's endpoints. Close refuses to act
 * while any WindowTweener in DependencyList is open. Start turns on every child panel and turns
 * them all off 0.5 s later, and only after that can Open act. UICamera press events reset the
 * auto-close countdown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace InterfaceV2
{

	public class MenuPanelMovingWidgetTweener : MonoBehaviour
	{

		public int initialY = -1024;
		public int openY;
		public int expandY = 1024;
		public List<WindowTweener> DependencyList;

		public UILabel MenuPanelHeaderLabel;
		public GameObject MenuPanelsFather;


		public int CloseMenuTime;
		public int CloseMenuCheckInterval;
		/// <summary>
		/// Seconds left before the auto-close; ResetTimer sets it back to CloseMenuTime.
		/// </summary>
		private float _currentTimeForClosingMenu;

		private TweenPosition tp;
		private bool canBeOpened;
		private bool isOpen;
		private bool isExpanded;
		private bool isCustomOpen;


		private List<GameObject> menuPanels;
		private GameObject activatedPanel;

		// Use this for initialization
		void Start ()
		{
			tp = GetComponent<TweenPosition> ();
			if (tp == null) {
				Debug.LogError ("TweenPosition no encontrado!");
			}

			if (MenuPanelsFather == null) {
				Debug.LogError ("Objeto padre de los paneles no encontrado!");
			}

			menuPanels = new List<GameObject> ();
			// Children are collected once here, so panels added later are not in the list.
			foreach (Transform child in MenuPanelsFather.transform) {
				menuPanels.Add (child.gameObject);
			}

			foreach (GameObject panel in menuPanels) {
				if (!panel.activeInHierarchy) {
					panel.SetActive (true);
				}
			}

			// canBeOpened stays false until DeactivatePanels runs, so Open calls in the first 0.5
			// s are ignored.
			Invoke ("DeactivatePanels", 0.5f);

			transform.localPosition = new Vector3 (0f, initialY, 0f);

			// Unsubscribed in OnDestroy, so a destroyed instance gets no more presses.
			UICamera.onPress += OnPress;
		}


		void OnDestroy ()
		{
			UICamera.onPress -= OnPress;
		}

		private void DeactivatePanels ()
		{
			foreach (GameObject panel in menuPanels) {
				if (panel.activeInHierarchy) {
					panel.SetActive (false);
				}
			}

			canBeOpened = true;
		}

		public void Toggle ()
		{
			if (isOpen) {
				Close ();
			} else {
				Open ();
			}
		}

		/// <summary>
		/// Toggling at the custom Y the menu already sits at closes it; a different Y moves it
		/// there.
		/// </summary>
		public void ToggleCustom (int customY)
		{
			if (isCustomOpen) {
				if ((int)transform.localPosition.y == customY) {
					Close ();
				} else {
					OpenCustom (customY);
				}
			} else {
				OpenCustom (customY);
			}
		}

		/// <summary>
		/// Acts only in the normal open state. Expanding plays forward from the current Y to
		/// expandY. Collapsing plays in reverse with openY as "from", which tweens back down to
		/// openY.
		/// </summary>
		public void ToggleExpand ()
		{
			if (isOpen) {
				if (!isCustomOpen) {
					if (isExpanded) {
						PlayReverse (openY, (int)transform.localPosition.y);
						isExpanded = false;
					} else {
						PlayForward ((int)transform.localPosition.y, expandY);
						isExpanded = true;
					}
				}
			}
		}

		public void Open ()
		{
			// Coming from a custom position, the menu goes to expandY if it was expanded and to
			// openY if not. Otherwise it slides from its current Y to openY.
			if (!isOpen && canBeOpened) {
				if (isCustomOpen) {
					if (isExpanded) {
						PlayForward ((int)transform.localPosition.y, expandY);
					} else {
						PlayReverse (openY, (int)transform.localPosition.y);
					}
					isCustomOpen = false;
				} else {
					PlayForward ((int)transform.localPosition.y, openY);
				}
				isOpen = true;
			}
		}

		public void OpenCustom (int customY)
		{
			// Asking for the custom Y the menu already sits at does nothing.
			if (isCustomOpen && (int)transform.localPosition.y == customY) {
				// abort if we ask for the current openCustom position
			} else {
				PlayForward ((int)transform.localPosition.y, customY);
				isCustomOpen = true;
				isOpen = false;
			}
		}

		public void Close ()
		{
			if (isOpen || isCustomOpen) {
				// One open dependency blocks the whole close and leaves every flag unchanged.
				for (int i = 0; i < DependencyList.Count; i++) {
					if (DependencyList [i].IsOpen) {
						return;
					}
				}
				GoogleAnalyticsServer.SINGLETON.SendView ("GAMEPLAY");
				PlayReverse (initialY, (int)transform.localPosition.y);
				isOpen = false;
				isCustomOpen = false;
				isExpanded = false;
			}
		}

		public bool IsOpen ()
		{
			return isOpen || isCustomOpen;
		}

		/// <summary>
		/// If the last play went forward, the tween is reset so it restarts from the new endpoints.
		/// Only Y is changed; X and Z keep their tween values.
		/// </summary>
		private void PlayForward (int from, int to)
		{
			if (tp.direction == AnimationOrTween.Direction.Forward) {
				tp.ResetToBeginning ();
			}
			tp.from.y = from;
			tp.to.y = to;
			tp.PlayForward ();
		}

		private void PlayReverse (int from, int to)
		{
			// A reverse play moves from "to" back to "from", so callers pass the target as "from"
			// and the current Y as "to".
			if (tp.direction == AnimationOrTween.Direction.Reverse) {
				tp.ResetToBeginning ();
			}
			tp.from.y = from;
			tp.to.y = to;
			tp.PlayReverse ();
		}

		public bool IsClosed() {
			return !isOpen && !isCustomOpen && !isExpanded;			
		}
			
		/// <summary>
		/// Counts down in steps of CloseMenuCheckInterval seconds, and any press resets it. With
		/// CloseMenuTime 30 and an interval of 5, six quiet waits end in HUDManager closing the
		/// menu.
		/// </summary>
		private IEnumerator<WaitForSeconds> CheckMenuClose ()
		{
			ResetTimer ();
			while (_currentTimeForClosingMenu > 0) {
				yield return new WaitForSeconds (CloseMenuCheckInterval);
				_currentTimeForClosingMenu -= CloseMenuCheckInterval;
			}

			HUDManager.SINGLETON.CloseMenuPanel ();
		}

		private void ResetTimer ()
		{
			_currentTimeForClosingMenu = CloseMenuTime;
		}

		private void OnPress (GameObject go, bool state) {
			ResetTimer ();
		}


		public void ShowPanel (GameObject panel)
		{
			// Picking the panel already shown reopens it, which refreshes it. Picking another
			// closes the previous one first; DeactivatePanel skips null on the first call.
			if (activatedPanel == panel) {
				ActivatePanel (panel);
				ResetPanelPosition (panel);
			} else {
				DeactivatePanel (activatedPanel);
				ActivatePanel (panel);
				ResetPanelPosition (panel);
			}
		}

		private void ActivatePanel (GameObject panel)
		{
			activatedPanel = panel;
			MenuPanel menuPanel = panel.GetComponent<MenuPanel> ();
			menuPanel.OpenPanel ();
			// The header shows the localized name of the panel that was just opened.
			MenuPanelHeaderLabel.text = menuPanel.GetLocalizedMenuName ();
		}

		private void DeactivatePanel (GameObject panel)
		{
			if (panel != null) {
				panel.GetComponent<MenuPanel> ().ClosePanel ();
			}
		}

		private void ResetPanelsPosition ()
		{
			foreach (GameObject panel in menuPanels) {
				ResetPanelPosition (panel);
			}
		}

		/// <summary>
		/// Does nothing until a panel has been shown or when no header label is set.
		/// </summary>
		public void UpdateMenuHeaderLabel ()
		{
			if (MenuPanelHeaderLabel != null && activatedPanel != null) {
				MenuPanelHeaderLabel.text = activatedPanel.GetComponent<MenuPanel> ().GetLocalizedMenuName ();
			}
		}

		private void ResetPanelPosition (GameObject go)
		{
		}
	}
}
