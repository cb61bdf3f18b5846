/*
 * Shows a time-limited offer button and counts down its remaining time, using dates stored in
 * PlayerPrefs. Awake records the first play date once, hides the button, then either starts a new
 * offer or resumes one, depending on whether a start date is saved under OfferName. Starting
 * requires every enabled check to pass and saves the start date. Resuming re-checks all of them
 * except the prior-buyer check. While the button is shown, one coroutine updates both time labels
 * each second and hides the button when time runs out, and another opens OfferPanel from time to
 * time when the game is not paused.
 */
using UnityEngine;
using System.Collections;
using static LevelManager;

namespace InterfaceV2
{
	public class OfferButton : MonoBehaviour
	{
		public GameInfo.InApps.Ids ProductiId;
		public string OfferName;
		/// <summary>
		/// Length of the offer window, counted from the saved start date; with 24, an offer started
		/// at hour 50 ends at hour 74.
		/// </summary>
		public int OfferDurationHours = 24;
		/// <summary>
		/// Delay after the first play date before the offer may start; with 48 and first play at
		/// hour 0, any start before hour 48 is refused.
		/// </summary>
		public int HoursFromFirstPlayToOfferStart;
		
		public UILabel OfferTimeLabel;
		public UILabel OfferTimePanelLabel;
		public OfferPanel OfferPanel;
		
		private System.DateTime _GameFirstPlayDate;
		private System.DateTime _OfferFirstTimeDate;
		
		public bool ShouldCheckTutorialDone = true;
		public bool ShouldCheckOfferNotPurchased = true;
		public bool ShouldCheckPlayerNotBuyerBeforeOffer = true;
		
		
		void Awake ()
		{
			// Written once, in the current culture's date format; later launches reuse it, so the
			// start delay always counts from the first launch.
			string firstPlayDateString = PlayerPrefs.GetString("FirstPlayDate", string.Empty);
			if (string.IsNullOrEmpty(firstPlayDateString))
			{
				firstPlayDateString = System.DateTime.Now.ToString();
				PlayerPrefs.SetString("FirstPlayDate", firstPlayDateString);
				PlayerPrefs.Save();
			}
			// If the stored text fails to parse, TryParse leaves DateTime.MinValue, so the start
			// delay counts as already passed.
			System.DateTime.TryParse(firstPlayDateString, out _GameFirstPlayDate);
			
			HideOfferButton();
			TryStartOrTryResumeOffer();
		}
		
		public void TryStartOrTryResumeOffer()
		{
			// Keys are prefixed with OfferName, so buttons that share an OfferName share their
			// start date and purchase state.
			string startDateString = PlayerPrefs.GetString(OfferName + "FirstTimeDate", string.Empty);
			if (string.IsNullOrEmpty(startDateString))
			{
				TryStartOffer();
			}
			else
			{
				System.DateTime.TryParse(startDateString, out _OfferFirstTimeDate);
				TryResumeOffer();
			}
		}
		
		private void TryStartOffer()
		{
			if (ShouldStartOffer())
			{
				_OfferFirstTimeDate = System.DateTime.Now;
				PlayerPrefs.SetString(OfferName + "FirstTimeDate", _OfferFirstTimeDate.ToString());
				PlayerPrefs.Save();
				ShowOfferButton();
			}
			else
			{
				HideOfferButton();
			}
		}
		
		private void TryResumeOffer()
		{
			if (ShouldResumeOffer())
			{
				ShowOfferButton();
			}
			else
			{
				HideOfferButton();
			}
		}
		
		private void HideOfferButton ()
		{
			StopCoroutine(OfferChronoUpdater());
			StopCoroutine(OfferReminder());
			// Deactivating the GameObject also halts coroutines running on this behaviour.
			gameObject.SetActive(false);
		}
		
		private void ShowOfferButton()
		{
			gameObject.SetActive(true);
			StartCoroutine(OfferChronoUpdater());
			StartCoroutine(OfferReminder());
		}
		
		public bool IsOfferPurchased()
		{
			return PlayerPrefs.GetInt(OfferName + "Purchased", 0) == 1;
		}
		
		public void Purchased()
		{
			PlayerPrefs.SetInt(OfferName + "Purchased", 1);
			PlayerPrefs.Save();
			HideOfferButton();
		}
		
		private bool ShouldStartOffer()
		{
			return CheckTutorialDone() &&  CheckPlayerNotBuyerBeforeOffer() && CheckOfferStart() && CheckOfferDuration() && CheckOfferNotPurchased();
		}
		
		private bool ShouldResumeOffer()
		{
			// Unlike ShouldStartOffer, this skips the prior-buyer check, so a player who buys
			// something after the offer began keeps seeing it until it ends.
			return CheckTutorialDone() && CheckOfferStart() && CheckOfferDuration() && CheckOfferNotPurchased();
		}
		
		private bool CheckTutorialDone()
		{
			if (ShouldCheckTutorialDone)
			{
				return ProfileServer.SINGLETON.GameProgressInfo.GameSaved;
			}
			return true;
		}
		
		private bool CheckOfferStart()
		{
			System.DateTime offerStart = _GameFirstPlayDate.AddHours(HoursFromFirstPlayToOfferStart);
			return (System.DateTime.Now - offerStart).TotalSeconds >= 0;
		}
		
		private bool CheckOfferDuration()
		{
			string firstTimeDateInHoursString = PlayerPrefs.GetString(OfferName + "FirstTimeDate", string.Empty);
			if (string.IsNullOrEmpty(firstTimeDateInHoursString))
			{
				// No saved start date means the offer has not begun, so no window has run out yet.
				return true;
			}
			
			// Side effect: this reloads _OfferFirstTimeDate from prefs, and OfferChronoUpdater
			// later reads that field.
			System.DateTime.TryParse(firstTimeDateInHoursString, out _OfferFirstTimeDate);
			
			System.DateTime offerEnd = _OfferFirstTimeDate.AddHours(OfferDurationHours);
			return (offerEnd - System.DateTime.Now).TotalSeconds >= 0;
		}
		
		private bool CheckOfferNotPurchased()
		{
			if (ShouldCheckOfferNotPurchased)
			{
				return !AlleTro.Bridge.IsProductPurchased("com.alletro.burgerbillionaire." + ProductiId.ToString()) && !IsOfferPurchased();
			}
			return true;
		}
		
		private bool CheckPlayerNotBuyerBeforeOffer()
		{
			if (ShouldCheckPlayerNotBuyerBeforeOffer)
			{
				return PlayerPrefs.GetInt("PlayerIsBuyer", 0) != 1;
			}
			return true;
		}
		
		
		private IEnumerator OfferChronoUpdater()
		{
			System.DateTime EndOfferDate = _OfferFirstTimeDate.AddHours(OfferDurationHours);
			
			// Stops once less than one second remains, then hides the button.
			while ((EndOfferDate - System.DateTime.Now).TotalSeconds >= 1)
			{
				// Only the Hours component is shown, so whole days drop out: 30 hours left
				// displays as 06:00:00.
				OfferTimeLabel.text = "" + (EndOfferDate - System.DateTime.Now).Hours.ToString("D2") + ":" + 
					(EndOfferDate - System.DateTime.Now).Minutes.ToString("D2") + ":" + (EndOfferDate - System.DateTime.Now).Seconds.ToString("D2");
				
				OfferTimePanelLabel.text = OfferTimeLabel.text;
				
				yield return new WaitForSeconds(1);
			}
			
			HideOfferButton();
		}
		
		private IEnumerator OfferReminder()
		{
			while (true)
			{
				// After each opening the cycle starts again, so the panel reappears about every
				// ten minutes of unpaused play.
				yield return new WaitForSeconds(10*60);
				
				if (CanOpenOfferPanel())
				{
					OfferPanel.OpenPanel();
				}
				else
				{
					// While the game is paused, this checks once a minute and opens the panel as
					// soon as play resumes.
					while (!CanOpenOfferPanel())
					{
						yield return new WaitForSeconds(1*60);
					}
					OfferPanel.OpenPanel();
				}
			}
		}
		
		private bool CanOpenOfferPanel()
		{
			if(!GameFlow.IsGamePaused())
			{
				return true;
			}
			
			return false;
		}
	}
}
