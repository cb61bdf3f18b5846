/*
 * The base for menu panels. It tracks open state, turns the game object on and off, refreshes
 * through the virtual UpdateValues, and holds a localization term for the menu title and an
 * analytics label. Subclasses override UpdateValues and UpdateOnLanguageChange and may replace the
 * open and close behavior. OptimizeRowWidgets lets long tables keep only rows near the view
 * active.
 */
using I2.Loc;
using UnityEngine;
using System.Collections.Generic;


namespace InterfaceV2 {

	public abstract class MenuPanel : MonoBehaviour {

		private bool isOpen;
		public string MenuNameTerm = string.Empty;

		private string _analyticsLabel;

		// Use this for initialization
		void Start () {
			UpdateValues ();
		}

		/// <summary>
		/// Opening a panel that is already open only refreshes it.
		/// </summary>
		public virtual void OpenPanel () {
			if (isOpen) {
				UpdateValues ();
			} else {
				NGUITools.SetActive (gameObject, true);
				isOpen = true;
				UpdateValues ();
			}
		}

		public virtual void OpenPanel (string analyticsLabel) {
			_analyticsLabel = analyticsLabel;
			OpenPanel ();
		}

		public virtual void ClosePanel () {
			if (isOpen) {
				NGUITools.SetActive (gameObject, false);
				isOpen = false;
			}
		}

		public virtual void Toggle () {
			if (isOpen) {
				ClosePanel ();
			} else {
				OpenPanel ();
			}
		}

		public virtual bool IsOpen () {
			return isOpen;
		}

		public virtual void UpdateOnLanguageChange () {}
		public virtual void UpdateValues () {}

		public string GetLocalizedMenuName () {
			return LocalizationManager.GetTermTranslation (MenuNameTerm);
		}

		protected void SetAnalyticsLabel (string analyticsLabel) {
			_analyticsLabel = analyticsLabel;
		}

		protected string GetAnalyticsLabel () {
			return _analyticsLabel;
		}

		/// <summary>
		/// Walks the rows top-down, summing their heights plus margin into additiveY. A row stays
		/// active while its offset lies between the view's edges, widened by 100 units each way.
		/// For example, with y = 0, a view height of 800 and 100-unit rows with a margin of 10,
		/// offsets 0 to 880 stay active and the row at 990 turns off. Rows with a running tween are
		/// never switched off. Each row it activates makes the table reposition.
		/// </summary>
		protected void OptimizeRowWidgets (UITable table, List<Transform> rows, int rowMargin, Transform tr = null) {
			if (tr == null) {
				tr = transform;
			}

			int minY = (int)tr.localPosition.y - 100;
			int maxY = (int)tr.localPosition.y + (int)tr.GetComponent<UIPanel> ().GetViewSize ().y + 100;

			int rowHeight;
			int additiveY = 0;
				
			foreach (var row in rows) {
				rowHeight = (int)row.GetComponent<UIWidget> ().localSize.y + rowMargin;
				if (additiveY < maxY && additiveY > minY - rowHeight) {
					if (!row.gameObject.activeSelf) {
						row.gameObject.SetActive (true);
						table.Reposition ();
					}
				} else {
					if (row.gameObject.activeSelf) {
						UITweener tw = row.gameObject.GetComponent<UITweener> ();
						if (tw == null || !tw.enabled) {
							row.gameObject.SetActive (false);
						}
					}
				}
				additiveY += rowHeight;
			}
		}
	}
}
