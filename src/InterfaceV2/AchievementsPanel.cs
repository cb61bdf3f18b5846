/*
 * Builds one achievement row per achievement under a UITable when the panel wakes, and links each
 * row's AchievementTab back to this panel with its index. It then refreshes those tabs when the
 * panel opens, when a single achievement changes, or when the language changes. Opening and
 * closing slide the panel with a WindowTweener and send analytics views. A close schedules the
 * object to turn off after the slide's duration, and a reopen cancels that pending deactivation.
 * The private isOpen field here is separate from the base MenuPanel's, and it drives Toggle,
 * OpenPanel, ClosePanel and IsOpen.
 */
using System;
using System.Collections.Generic;
using InterfaceV2;
using UnityEngine;
using Random = UnityEngine.Random;


namespace InterfaceV2 {

	public class AchievementsPanel : MenuPanel {
		public string AchievementTitleTerm, DescriptionTitleTerm, CoinBonusTerm, TotalPointsProgressBarTerm, AchievementTierProgressBarTerm, AchievementPointsProgressBarTerm;
		public float PremiumWhenViewedProbability;

		public WindowTweener PremiumPanel, PanelTweener;
		public TweenPosition PanelTweenPosition;

		public GameObject AchievementRowPrefab, ClaimStarEffect;

		private UITable AchievementsTable;
		private List<AchievementTab> _achievementTabs;
		private List<Transform> _rows;
		private bool isOpen;

		void Awake () {
			// Puts the tween target at its closed start position before the rows are built, so the
			// panel starts in its closed place.
			PanelTweenPosition.transform.position = PanelTweenPosition.from;
			PanelTweenPosition.gameObject.SetActive (true);

			AchievementsTable = GetComponentInChildren<UITable> ();
			_achievementTabs = new List<AchievementTab> ();

			// The loop index becomes the tab's ID, so _achievementTabs[ID] in
			// UpdateSingleAchievementValues reaches the same row. Names are zero-padded (i = 0
			// gives "001AchievementRow"), so they keep their numeric order when compared as text.
			for (int i = 0; i < Constants.AchievementInfo.ACHIEVEMENT_COUNT; ++i) {
				GameObject achievementBar = NGUITools.AddChild (AchievementsTable.gameObject, AchievementRowPrefab);
				achievementBar.transform.name = (i + 1).ToString ("D3") + "AchievementRow";
				UIWidget achievementWidget = achievementBar.GetComponent <UIWidget> ();
				// Anchoring both sides to the panel makes each row stretch to the panel's width.
				achievementWidget.leftAnchor.target = transform;
				achievementWidget.rightAnchor.target = transform;

				AchievementTab achievementTab = achievementBar.GetComponentInChildren<AchievementTab> ();
				achievementTab.SetAchievementsPanel (this);
				achievementTab.SetID (i);
				_achievementTabs.Add (achievementTab);
			}

			// Read after the loop so the list holds every row just added.
			_rows = AchievementsTable.GetChildList ();
		}

		public override void UpdateValues () {
			foreach (AchievementTab achievementTab in _achievementTabs) {
				achievementTab.UpdateValues ();
			}
		}

		public override void UpdateOnLanguageChange () {
			if (_achievementTabs == null) {
				return;
			}

			foreach (AchievementTab achievementTab in _achievementTabs) {
				achievementTab.OnChangeLanguage ();
			}
		}

		/// <summary>
		/// ID must lie in 0 to ACHIEVEMENT_COUNT - 1. The null check makes calls that arrive before
		/// Awake do nothing.
		/// </summary>
		public void UpdateSingleAchievementValues (int ID) {
			if (_achievementTabs == null) {
				return;
			}

			_achievementTabs [ID].UpdateValues ();
		}

		void Start () {
			// close panels;
			PanelTweener.gameObject.transform.localPosition = PanelTweenPosition.from;
		}

		public void Toggle () {
			if (isOpen) {
				ClosePanel ();
			} else {
				OpenPanel ();
			}
		}

		public override void OpenPanel () {
			if (!isOpen) {
				isOpen = true;
				// A close still sliding out must not turn the reopened panel off.
				CancelInvoke ("DeactivateGameObject");
				gameObject.SetActive (true);
				PanelTweenPosition.gameObject.SetActive (true);
				GoogleAnalyticsServer.SINGLETON.SendView ("ACHIEVEMENTS");
				PanelTweener.OpenPanel ();
				UpdateValues ();
			}
		}

		public override void ClosePanel () {
			if (isOpen) {
				isOpen = false;
				GoogleAnalyticsServer.SINGLETON.SendPreviousView ();
				PanelTweener.ClosePanel ();
				// The delay equals the slide duration, so the slide-out finishes before the object
				// is switched off.
				Invoke ("DeactivateGameObject", PanelTweenPosition.duration);
			}
		}

		public override bool IsOpen () {
			return isOpen;
		}

		/// <summary>
		/// Moves the single shared star effect onto the given transform and replays its tween
		/// forward.
		/// </summary>
		public void ClaimStarEffectStart (Transform t) {
			ClaimStarEffect.transform.position = t.position;
			ClaimStarEffect.GetComponent<UIPlayTween> ().Play (true);
		}

		private void DeactivateGameObject () {
			this.gameObject.SetActive (false);
		}


		void Update () {
		}

		public void SendWinBuckAnalytics () {
			// Reports one win-buck from "Achievement", with the current premium coin count plus
			// one as the value.
			GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent ("Achievement", 1, LevelManager.SINGLETON.CurrentPremiumCoins + 1);
		}

		public void OpenPremiumPanel () {
			PremiumPanel.OpenPanel ();
		}
	}
}
