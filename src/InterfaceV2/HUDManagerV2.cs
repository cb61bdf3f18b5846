/*
 * A singleton registry that maps each PanelType to a pair made of an optional scene button and a
 * MenuPanel, and forwards open, close, refresh and button requests to them by type. Awake fills
 * the table from serialized references. Only the message and offline-earnings entries have a
 * button; the others store a null key, so the button methods do nothing for them. Most panel
 * methods skip null panels. Opening any panel through the type-based OpenPanel first refreshes
 * every registered panel.
 */
using System.Collections.Generic;
using InterfaceV2;
using UnityEngine;


namespace InterfaceV2 {
	public class HUDManagerV2 : MonoBehaviour {
		/// <summary>
		/// Set by the first instance to wake; read through SINGLETON.
		/// </summary>
		private static HUDManagerV2 _instance = null;

		[Header ("Scene Elements", order = 1)]
		[SerializeField] private SceneElement _messagesButton;
		[SerializeField] private SceneElement _offLineIncomeButton;

		[Header ("Menu Panels", order = 1)]
		[SerializeField] private MessagesPanel _messagesPanel;
		[SerializeField] private OfflineEarningsPanel _offlineEarningsPanel;
		[SerializeField] private AchievementsPanel _achievementsPanel;
		[SerializeField] private NoConnectionAvaliablePanel _noConnectionPanel;
		[SerializeField] private NoVideoAvaliablePanel _noVideoPanel;
		[SerializeField] private AvatarPanel _avatarPanel;
		[SerializeField] private RateMePanel _rateMePanel;

		public enum PanelType : int {
			MessagePanel,
			OffLineEarningsPanel,
			AchievementsPanel,
			NoConnectionAvaliablePanel,
			NoVideoAvaliablePanel,
			AvatarPanel,
			RateMePanel
		}

		/// <summary>
		/// Compares types by value and hashes each one to its integer value, so the seven keys hash
		/// to 0 through 6.
		/// </summary>
		public struct PanelTypeComparer : IEqualityComparer<PanelType> {
			public bool Equals (PanelType x, PanelType y) {
				return x == y;
			}

			public int GetHashCode (PanelType obj) {
				return (int)obj;
			}
		}

		public static HUDManagerV2 SINGLETON {
			get {
				return _instance;
			}
		}

		/// <summary>
		/// For each type, Key is the scene button (it may be null) and Value is the panel.
		/// </summary>
		Dictionary<PanelType, KeyValuePair<SceneElement, MenuPanel>> _panelTypePair;

		// Unity Methods

		private void Awake () {
			// The first instance becomes SINGLETON; any later one destroys its own game object.
			if (_instance == null) {
				_instance = this;
			} else {
				Destroy (gameObject);
			}


			// Each of the seven PanelType values gets an entry, so the indexer lookups below find
			// every defined type.
			_panelTypePair = new Dictionary<PanelType, KeyValuePair<SceneElement, MenuPanel>> (new PanelTypeComparer ());
			_panelTypePair.Add (PanelType.MessagePanel, new KeyValuePair<SceneElement, MenuPanel> (_messagesButton, _messagesPanel));
			_panelTypePair.Add (PanelType.OffLineEarningsPanel, new KeyValuePair<SceneElement, MenuPanel> (_offLineIncomeButton, _offlineEarningsPanel));
			_panelTypePair.Add (PanelType.AchievementsPanel, new KeyValuePair<SceneElement, MenuPanel> (null, _achievementsPanel));
			_panelTypePair.Add (PanelType.NoConnectionAvaliablePanel, new KeyValuePair<SceneElement, MenuPanel> (null, _noConnectionPanel));
			_panelTypePair.Add (PanelType.NoVideoAvaliablePanel, new KeyValuePair<SceneElement, MenuPanel> (null, _noVideoPanel));
			_panelTypePair.Add (PanelType.AvatarPanel, new KeyValuePair<SceneElement, MenuPanel> (null, _avatarPanel));
			_panelTypePair.Add (PanelType.RateMePanel, new KeyValuePair<SceneElement, MenuPanel> (null, _rateMePanel));
		}

		// Panels

		public void OpenPanel (PanelType panelType) {
			// Refreshes every panel in the table before opening the requested one, not only that
			// one.
			UpdateValues ();
			MenuPanel panel = _panelTypePair [panelType].Value;
			if (panel != null) {
				panel.OpenPanel ();
			}
		}

		public void ClosePanel (PanelType panelType) {
			MenuPanel panel = _panelTypePair [panelType].Value;
			if (panel != null) {
				panel.ClosePanel ();
			}
		}

		public void UpdateValues (PanelType panelType) {
			MenuPanel panel = _panelTypePair [panelType].Value;
			if (panel != null) {
				panel.UpdateValues ();
			}
		}

		/// <summary>
		/// Works on the given panel directly, without the type table.
		/// </summary>
		public void OpenPanelScene (MenuPanel menuPanel) {
			menuPanel.OpenPanel ();
		}

		public void ClosePanelScene (MenuPanel menuPanel) {
			menuPanel.ClosePanel ();
		}

		/// <summary>
		/// MenuPanel.OpenPanel(string) stores the label before it calls the virtual OpenPanel(), so
		/// overrides can read it.
		/// </summary>
		public void OpenPanel (PanelType panelType, string analyticsLabel) {
			UpdateValues ();
			MenuPanel panel = _panelTypePair [panelType].Value;
			if (panel != null) {
				panel.OpenPanel (analyticsLabel);
			}
		}

		/// <summary>
		/// Returns false when no panel is assigned for the type.
		/// </summary>
		public bool IsOpen (PanelType panelType) {
			MenuPanel panel = _panelTypePair [panelType].Value;
			if (panel != null) {
				return panel.IsOpen ();
			} else {
				return false;
			}
		}

		/// <summary>
		/// Stops at the first open panel in the dictionary's order, and logs each panel it checks
		/// along the way.
		/// </summary>
		public bool IsAnyPanelOpen () {
			foreach (var panelTypePair in _panelTypePair) {
				Debug.Log ("Checking " + panelTypePair.Key.ToString () + " " + panelTypePair.Value.Value.IsOpen ());
				if (panelTypePair.Value.Value.IsOpen ()) {
					return true;
				}
			}

			return false;
		}

		public void UpdateValues () {
			foreach (var panelTypePair in _panelTypePair) {
				if (panelTypePair.Value.Value != null) {
					panelTypePair.Value.Value.UpdateValues ();
				}
			}
		}

		public void UpdatePanelsOnChangeLanguage () {
			foreach (var panelTypePair in _panelTypePair) {
				if (panelTypePair.Value.Value != null) {
					panelTypePair.Value.Value.UpdateOnLanguageChange ();
				}
			}
		}

		// Scene Elements

		public bool IsSceneButtonShowing (PanelType panelType) {
			// Returns false for types that have no scene button.
			SceneElement sceneButton = _panelTypePair [panelType].Key;
			if (sceneButton != null) {
				return sceneButton.IsShowing ();
			} else {
				return false;
			}
		}

		public void ShowButton (PanelType panelType) {
			SceneElement sceneButton = _panelTypePair [panelType].Key;
			if (sceneButton != null) {
				sceneButton.Show ();
			}
		}

		public void HideButton (PanelType panelType) {
			SceneElement sceneButton = _panelTypePair [panelType].Key;
			if (sceneButton != null) {
				sceneButton.Hide ();
			}
		}

		public void ToggleButton (PanelType panelType) {
			SceneElement sceneButton = _panelTypePair [panelType].Key;
			if (sceneButton != null) {
				sceneButton.Toggle ();
			}
		}

		public void UnlockButton (PanelType panelType) {
			SceneElement sceneButton = _panelTypePair [panelType].Key;
			if (sceneButton != null) {
				sceneButton.Unlock ();
			}
		}

		public void LockButton (PanelType panelType) {
			SceneElement sceneButton = _panelTypePair [panelType].Key;
			if (sceneButton != null) {
				sceneButton.Lock ();
			}
		}

		public bool IsButtonUnlocked (PanelType panelType) {
			SceneElement sceneButton = _panelTypePair [panelType].Key;
			if (sceneButton != null) {
				return sceneButton.IsUnlocked ();
			} else {
				return false;
			}
		}

		/// <summary>
		/// Only unlocked buttons are shown; locked ones keep their current state. The Hide and
		/// Toggle versions below follow the same rule.
		/// </summary>
		public void ShowSceneButtons () {
			foreach (var panelTypePair in _panelTypePair) {
				if (panelTypePair.Value.Key != null) {
					if (panelTypePair.Value.Key.IsUnlocked ()) {
						panelTypePair.Value.Key.Show ();
					}
				}
			}
		}

		public void HideSceneButtons () {
			foreach (var panelTypePair in _panelTypePair) {
				if (panelTypePair.Value.Key != null) {
					if (panelTypePair.Value.Key.IsUnlocked ()) {
						panelTypePair.Value.Key.Hide ();
					}
				}
			}
		}

		public void ToggleSceneButtons () {
			foreach (var panelTypePair in _panelTypePair) {
				if (panelTypePair.Value.Key != null) {
					if (panelTypePair.Value.Key.IsUnlocked ()) {
						panelTypePair.Value.Key.Toggle ();
					}
				}
			}
		}

		/// <summary>
		/// Unlocks every button present, whatever its current state.
		/// </summary>
		public void UnlockSceneButtons () {
			foreach (var panelTypePair in _panelTypePair) {
				if (panelTypePair.Value.Key != null) {
					panelTypePair.Value.Key.Unlock ();
				}
			}
		}
	}
}
