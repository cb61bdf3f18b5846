/*
 * Fills pairs of labels with money unit conversions, one pair per term, and refreshes them on
 * Start and on each localization event while the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;



namespace InterfaceV2 {
	
	public class MetricsPanel : MonoBehaviour {
		public List<string> Terms;
		public List<UILabel> leftLabels;
		public List<UILabel> rightLabels;

		private void Start () {
			UpdateValues ();
		}

		private void UpdateValues () {
			// Terms sets the count. Both label lists need at least Terms.Count entries, and
			// QUANTITY_LEVEL_STRING needs one more. At i = 0, the left label uses unit 1 and the
			// right label uses unit 0, so each row pairs 1 of the next unit with 1000 of the one
			// before.
			for (int i = 0; i < Terms.Count; ++i) {
				leftLabels [i].text = "1 " + Money.QUANTITY_LEVEL_STRING [i + 1] + " (" + I2.Loc.LocalizationManager.GetTermTranslation (Terms [i]) + ")";
				rightLabels [i].text = "1000 " + Money.QUANTITY_LEVEL_STRING [i];
			}
		}

		public void OnChangeLanguage () {
			UpdateValues ();
		}

		void OnEnable () {
			I2.Loc.LocalizationManager.OnLocalizeEvent += OnChangeLanguage;
		}

		void OnDisable () {
			I2.Loc.LocalizationManager.OnLocalizeEvent -= OnChangeLanguage;
		}

		/// <summary>
		/// Unsubscribes here as well, then empties and releases Terms.
		/// </summary>
		void OnDestroy () {
			I2.Loc.LocalizationManager.OnLocalizeEvent -= OnChangeLanguage;
			Terms.Clear ();
			Terms = null;
		}
	}
}
