/*
 * Decides, once per frame, whether to show a rating pop-up, and keeps its progress across sessions
 * in PlayerPrefs. Awake loads the stored dates, flags and counters, counts the session if it falls
 * within 24 hours of first play, and writes everything back through Save. Update runs Init lazily
 * and then advances the CheckState state machine. OpenPanel only records that a triggering event
 * happened; the pop-up opens once a timing condition holds, the HUD has stayed calm for a delay
 * and such an event arrives. Button handlers set the answer flag, bump per-path counters and send
 * analytics, which moves the machine to POSTPONED or COMPLETED.
 */
using PMNiceJson;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace InterfaceV2 {

	public class RateMePanel : MenuPanel {

		#region Variables

		/// <summary>
		/// PlayerPrefs keys. The four combination counters share the last key, followed by the
		/// ComboSolution integer value (0 to 3).
		/// </summary>
		static string PlayerPrefsFirstPlayDate = "RateMeFirstPlayDate";
		static string PlayerPrefsLastShown = "RateMeLastShown";
		static string PlayerPrefsNumSessions = "RateNumSessions";
		static string PlayerPrefsPosponed = "RateMePosponed";
		static string PlayerPrefsCompleted = "RateMeCompleted";
		static string PlayerPrefsNumberTimesPopUpShown = "RateMeNumberTimesPopUpShown";
		static string PlayerPrefsNumberTimesComboSolution = "RateMeNumberTimesComboSolution";

		/// <summary>
		/// Answer paths: YES_YES is counted in Rate, NO_YES in Feedback, NO_NO in
		/// CloseFeedbackPanelAnalytic and YES_NO in CloseRatingPanelAnalytic.
		/// </summary>
		private enum ComboSolution
		{
			NO_NO,
			NO_YES,
			YES_NO,
			YES_YES
		}

		/// <summary>
		/// INIT picks a waiting state (FIRSTDAY, RESTDAYS or POSTPONED). Each waiting state leads
		/// to PREPARESHOWING, then SHOWING, then SHOWINGCOMPLETED, which ends in COMPLETED or
		/// POSTPONED.
		/// </summary>
		private enum RateMeState
		{
			INIT,
			FIRSTDAY,
			RESTDAYS,
			POSTPONED,
			PREPARESHOWING,
			SHOWING,
			SHOWINGCOMPLETED,
			COMPLETED
		}

		private TweenScale _mainPanelScaleTweener;
		private TweenAlpha _mainPanelAlphaTweener;

		private TweenScale _feedbackPanelScaleTweener;
		private TweenAlpha _feedbackPanelAlphaTweener;

		private TweenScale _ratingPanelScaleTweener;
		private TweenAlpha _ratingPanelAlphaTweener;

		#region Serialize Fields

		[SerializeField] GameObject MainPanel;
		[SerializeField] GameObject FeedbackPanel;
		[SerializeField] GameObject RatingPanel;

		#endregion 

		/// <summary>
		/// Starts as INIT, because INIT is the enum's default value 0.
		/// </summary>
		private RateMeState _currentState;

		private DateTime _firstPlayDate;
		private DateTime _popUpLastShown;
		/// <summary>
		/// Only loaded and incremented during the first 24 hours. After that it stays 0, and
		/// Awake's Save writes 0 back.
		/// </summary>
		private int _currentNumSessionsFirstDay;
		private bool _postponed;
		private bool _completed;
		private int _numberTimesPopUpShown;

		/// <summary>
		/// Thresholds copied from GameValues in Init. They are 0 until the first Update runs.
		/// </summary>
		private int _numSessionsFirstDay;
		private int _numSecondsFirstDay;
		private int _secondsAfterFirstDay;
		private int _secondsfterFirstDayPopUpShown;
		private float _calmConditionsDelay;
		private DateTime _calmConditionsStartedTime;

		private DateTime _firstPlayDateEnd;
		private bool _calmConditionsStart;
		/// <summary>
		/// Set by OpenPanel. CheckState clears it in the waiting states, so it only counts while
		/// preparing to show.
		/// </summary>
		private bool _eventHappened;
		/// <summary>
		/// Set by the answer buttons and consumed by the SHOWING branch of CheckState.
		/// </summary>
		private bool _userAnswear;
		private bool _initialized;
		private bool _isOpen;

		private int _numberTimesAppearNONO;
		private int _numberTimesAppearNOYES;
		private int _numberTimesAppearYESNO;
		private int _numberTimesAppearYESYES;


		private int appID;

		#endregion

		#region Init methods

		private void Awake()
		{
			// Flags are stored as 1 or 0. A missing key reads as 0, that is false.
			_completed = (PlayerPrefs.GetInt(PlayerPrefsCompleted, 0) == 1) ? true : false;
			_postponed = (PlayerPrefs.GetInt(PlayerPrefsPosponed, 0) == 1) ? true : false;
            


			// With no stored date, the current time becomes the first play date, and Save below
			// persists it. If TryParse fails, the out value is DateTime.MinValue.
			string firstDate = PlayerPrefs.GetString(PlayerPrefsFirstPlayDate, string.Empty);
			if (string.IsNullOrEmpty(firstDate))
			{
				firstDate = DateTime.Now.ToString();
			}
			DateTime.TryParse(firstDate, out _firstPlayDate);
			// The end of the first day; CheckRestDaysShowConditions counts seconds from here.
			_firstPlayDateEnd = _firstPlayDate.AddHours(24.0);

			// Num sessions
			if (CheckFirstDay())
			{
				// Each launch within the first day adds one, for example a stored 2 becomes 3 and
				// is saved.
				_currentNumSessionsFirstDay = PlayerPrefs.GetInt(PlayerPrefsNumSessions, 0);
				_currentNumSessionsFirstDay++;
			}

			// Last pop up shown
			string lastShow = PlayerPrefs.GetString(PlayerPrefsLastShown, string.Empty);
			if (string.IsNullOrEmpty(lastShow))
			{
				// With no record yet, the current time counts as the last showing.
				_popUpLastShown = DateTime.Now;
			}
			else
			{
				DateTime.TryParse(lastShow, out _popUpLastShown);
			}

			_numberTimesPopUpShown = PlayerPrefs.GetInt(PlayerPrefsNumberTimesPopUpShown, 0);

			// Keys are the shared prefix plus the enum value, so NO_NO reads the prefix followed
			// by 0.
			_numberTimesAppearNONO = PlayerPrefs.GetInt(PlayerPrefsNumberTimesComboSolution + ((int)ComboSolution.NO_NO), 0);
			_numberTimesAppearNOYES = PlayerPrefs.GetInt(PlayerPrefsNumberTimesComboSolution + ((int)ComboSolution.NO_YES), 0);
			_numberTimesAppearYESNO = PlayerPrefs.GetInt(PlayerPrefsNumberTimesComboSolution + ((int)ComboSolution.YES_NO), 0);
			_numberTimesAppearYESYES = PlayerPrefs.GetInt(PlayerPrefsNumberTimesComboSolution + ((int)ComboSolution.YES_YES), 0);

			// Saving at once persists the first play date and the new session count even if the
			// pop-up never appears.
			Save();
		}

		private void Start () 
		{
		}

		/// <summary>
		/// Coroutine that requests an app lookup and stores results[0].trackId in appID. Any
		/// exception, such as an empty results array or a missing key, is caught and logged as a
		/// warning only in debug builds.
		/// </summary>
		IEnumerator getAppInfo()
		{
			var www = new WWW("http://itunes.apple.com/lookup?bundleId=com.alletro.burgerbillionaire");
			yield return www;
			try
			{
				// This ContainsKey result is only logged; the parse below is what gets read.
				bool hasResults = JsonNode.ParseJsonString(www.text).ContainsKey("results");
				Debug.Log("Json: "+www.text+" "+hasResults);
				var parsedInfo = JsonNode.ParseJsonString(www.text);
				Debug.Log("trackID: "+parsedInfo["results"][0]["trackId"].ToJsonPrettyPrintString());
				appID = (int)parsedInfo["results"][0]["trackId"];
                Debug.Log(appID);
				
            }catch(Exception ex)
			{
				if(Debug.isDebugBuild)
				{
					Debug.LogWarning("Failed on UIRateUS. Reason: "+ex.Message);
				}
			}
		}

		/// <summary>
		/// Runs from the first Update. Each serialized panel must carry both TweenScale and
		/// TweenAlpha components.
		/// </summary>
		private void Init()
		{
			_mainPanelScaleTweener = MainPanel.GetComponent<TweenScale>();
			_mainPanelAlphaTweener = MainPanel.GetComponent<TweenAlpha>();
			_feedbackPanelScaleTweener = FeedbackPanel.GetComponent<TweenScale>();
			_feedbackPanelAlphaTweener = FeedbackPanel.GetComponent<TweenAlpha>();
			_ratingPanelScaleTweener = RatingPanel.GetComponent<TweenScale>();
			_ratingPanelAlphaTweener = RatingPanel.GetComponent<TweenAlpha>();

			_numSessionsFirstDay = GameValues.RateMe.NumSessionsFirstDay;
			_numSecondsFirstDay = GameValues.RateMe.NumSecondsFirstDay;

			_secondsAfterFirstDay = GameValues.RateMe.SecondsAfterFirstDay;
			_secondsfterFirstDayPopUpShown = GameValues.RateMe.SecondsfterFirstDayPopUpShown;


			_calmConditionsDelay = GameValues.RateMe.CalmConditionsDelay;

			_initialized = true;
		}

		/// <summary>
		/// Writes all persisted state and flushes it. Dates are stored as DateTime.ToString text
		/// and read back with DateTime.TryParse in Awake.
		/// </summary>
		private void Save()
		{
			PlayerPrefs.SetString(PlayerPrefsFirstPlayDate, _firstPlayDate.ToString());
			PlayerPrefs.SetString(PlayerPrefsLastShown, _popUpLastShown.ToString());
			PlayerPrefs.SetInt(PlayerPrefsNumSessions, _currentNumSessionsFirstDay);
			PlayerPrefs.SetInt(PlayerPrefsPosponed, (_postponed) ? 1 : 0);
			PlayerPrefs.SetInt(PlayerPrefsCompleted, (_completed) ? 1 : 0);
			PlayerPrefs.SetInt(PlayerPrefsNumberTimesPopUpShown, _numberTimesPopUpShown);


			PlayerPrefs.SetInt(PlayerPrefsNumberTimesComboSolution + (int)ComboSolution.NO_NO, _numberTimesAppearNONO);
			PlayerPrefs.SetInt(PlayerPrefsNumberTimesComboSolution + (int)ComboSolution.NO_YES, _numberTimesAppearNOYES);
			PlayerPrefs.SetInt(PlayerPrefsNumberTimesComboSolution + (int)ComboSolution.YES_NO, _numberTimesAppearYESNO);
			PlayerPrefs.SetInt(PlayerPrefsNumberTimesComboSolution + (int)ComboSolution.YES_YES, _numberTimesAppearYESYES);
			PlayerPrefs.Save();
		}

		#endregion

		void Update () 
		{
			if (!_initialized)
			{
				Init();
			}

			CheckState();
		}

		#region Pop Up Logic
		
		/// <summary>
		/// Does not open anything directly; it only marks the event that PREPARESHOWING waits for.
		/// </summary>
		public override	void OpenPanel()
		{
			_eventHappened = true;
		}

		public override void OpenPanel(string analyticsLabel)
		{
			_eventHappened = true;
			SetAnalyticsLabel(analyticsLabel);
		}

		public override bool IsOpen()
		{
			return (_isOpen);
		}

		/// <summary>
		/// Only clears the flag. If the state is still SHOWING with no answer, the next CheckState
		/// opens the panel again.
		/// </summary>
		public override void ClosePanel()
		{
			if (_isOpen)
			{
				_isOpen = false;
			}
		}
		
		/// <summary>
		/// The first switch makes at most one transition per call. On a first launch, for example,
		/// INIT becomes FIRSTDAY in one frame, and a later frame moves to PREPARESHOWING once the
		/// session and time thresholds are met.
		/// </summary>
		private void CheckState()
		{
			RateMeState previousState = _currentState;

			switch(_currentState)
			{
			// Precedence: completed first, then postponed, then first day, then the rest days.
			case RateMeState.INIT:
				if (!_completed)
				{
					if (_postponed)
					{
						_currentState = RateMeState.POSTPONED;
					}
					else if (CheckFirstDay())
					{
						_currentState = RateMeState.FIRSTDAY;
					}
					else
					{
						_currentState = RateMeState.RESTDAYS;
					}
                }
				else
				{
					_currentState = RateMeState.COMPLETED;
				}
				break;
			case RateMeState.FIRSTDAY:
				// If 24 hours pass during play, the machine switches to the rest-days rule.
				if (!CheckFirstDay())
				{
					_currentState = RateMeState.RESTDAYS;
				}
				else if (CheckFirstDayShowConditions())
				{
					_currentState = RateMeState.PREPARESHOWING;
				}
				break;
			case RateMeState.RESTDAYS:
				if (CheckRestDaysShowConditions())
				{
					_currentState = RateMeState.PREPARESHOWING;
				}
				break;
			case RateMeState.POSTPONED:
				if (CheckPostponedShowConditions())
				{
					_currentState = RateMeState.PREPARESHOWING;
				}
				break;
			case RateMeState.PREPARESHOWING:
				// Both a calm period longer than the delay and a pending OpenPanel event are
				// required.
				if (CheckCalmConditionsTime() && _eventHappened)
				{
					_currentState = RateMeState.SHOWING;
				}
				break;
			case RateMeState.SHOWING:
				// The first frame in SHOWING opens the panel and counts the showing. After that,
				// _isOpen stops repeats until an answer arrives.
				if (_userAnswear)
				{
					_userAnswear = false;
					// Answered, so the next showing opens the panel again.
					_isOpen = false;
					_currentState = RateMeState.SHOWINGCOMPLETED;
				}
				else if (!_isOpen)
				{
					_numberTimesPopUpShown++;
					Save();
					OpenMainPanel();
				}	
				break;
			case RateMeState.SHOWINGCOMPLETED:
				// Resetting the calm timer makes the next round wait the full delay again.
				_calmConditionsStart = false;
				_calmConditionsStartedTime = DateTime.Now;

				if (_completed)
				{
					_currentState = RateMeState.COMPLETED;
				}
				else
				{
					// Not completed means the user closed or sent feedback. The last-shown time
					// restarts the postponed wait from now.
					_postponed = true;
					_popUpLastShown = DateTime.Now;
					Save();
					
					_currentState = RateMeState.POSTPONED;
				}
				_eventHappened = false;
				break;
			default:
				break;
			}

			// Events seen in a waiting state are dropped. An event kept on the frame that enters
			// PREPARESHOWING still counts.
			switch(_currentState)
			{
			case RateMeState.INIT:
			case RateMeState.FIRSTDAY:
			case RateMeState.RESTDAYS:
			case RateMeState.POSTPONED:
				_eventHappened = false;
				break;
			default:
				break;
			}
		}

		private bool CheckFirstDay()
		{
			bool valid = false;
			// 86400 seconds is 24 hours. For example, a first play at 10:00 still counts as the
			// first day at 09:59 the next day.
			if ((DateTime.Now - _firstPlayDate).TotalSeconds < 86400.0)
			{
				valid = true;
			}
			return (valid);
		}

		private bool CheckFirstDayShowConditions()
		{
			bool valid = false;
			// Both must hold. With thresholds of 3 and 120, the third session qualifies once the
			// app has run 120 real seconds since start.
			if (_currentNumSessionsFirstDay >= _numSessionsFirstDay &&
			    Time.realtimeSinceStartup >= _numSecondsFirstDay)
			{
				valid = true;
			}

			return (valid);
		}

		private bool CheckRestDaysShowConditions()
		{
			bool valid = false;
			// Counted from the end of the first day. With a threshold of 3600, showing becomes
			// possible 25 hours after first play.
			if ((_secondsAfterFirstDay <= (DateTime.Now - _firstPlayDateEnd).TotalSeconds))
			{
				valid = true; 
			}

			return (valid);
		}

		private bool CheckPostponedShowConditions()
		{
			bool valid = false;
			// Counted from the last showing, which SHOWINGCOMPLETED sets when it postpones.
			if (_secondsfterFirstDayPopUpShown <= (DateTime.Now - _popUpLastShown).TotalSeconds)
			{
				valid = true;
			}
			
			return (valid);
		}

		/// <summary>
		/// True only when none of the listed HUD panels is open and no listed level effect is
		/// active. It reads several singletons, so they must exist.
		/// </summary>
		public static bool CheckCalmConditions()
		{
			return 
				!HUDManager.SINGLETON.MovingPanel.IsOpen() &&
					!HUDManager.SINGLETON.StarterPackButton.OfferPanel.IsOpen() &&
					!HUDManager.SINGLETON.CasinoOfferButton.OfferPanel.IsOpen() &&
					!HUDManager.SINGLETON.IsOpenPiggyBankPanel() &&
					!HUDManager.SINGLETON.IsOpenSkipPanel() &&
					!HUDManagerV2.SINGLETON.IsOpen(HUDManagerV2.PanelType.AchievementsPanel) &&
					!HUDManagerV2.SINGLETON.IsOpen(HUDManagerV2.PanelType.MessagePanel) &&
					!HUDManagerV2.SINGLETON.IsOpen(HUDManagerV2.PanelType.OffLineEarningsPanel) &&
					// Level manager
					!LevelManager.SINGLETON.TapMultiplierActivated &&
					!LevelManager.SINGLETON.SpecialDelivery &&
					!LevelManager.SINGLETON.CardLauncher.IsOpen();
		}

		/// <summary>
		/// The calm time must be continuous. Any frame that is not calm resets the timer. With a
		/// delay of 5, this returns true on the first frame more than 5 seconds after calm began.
		/// </summary>
		private bool CheckCalmConditionsTime()
		{
			bool valid = false;

			if (!CheckCalmConditions())
			{
				_calmConditionsStart = false;
			}
			else
			{
				// We start counting the time to show.
				if (!_calmConditionsStart)
				{
					_calmConditionsStart = true;
					_calmConditionsStartedTime = DateTime.Now;
				}

				// We have started counting time.
				if (_calmConditionsStart)
				{
					if ((DateTime.Now - _calmConditionsStartedTime).TotalSeconds > _calmConditionsDelay)
					{
						return(true);
					}
				}
			}

			return (valid);
		}

		#endregion

		public void Rate()
		{
			// Completion is saved before the answer flag is set, so SHOWINGCOMPLETED sees it and
			// moves to COMPLETED.
			_completed = true;
			Save();

			_userAnswear = true;
			if (!string.IsNullOrEmpty(GetAnalyticsLabel()))
			{
				_numberTimesAppearYESYES++;
				// The label is built as label_shownCount_hoursSinceFirstPlay_pathCount, for
				// example menu_2_30_1.
				GoogleAnalyticsServer.SINGLETON.SendEvent( 
				                                    "PopUpRating",
				                                    "Yes_Yes",
				                                    GetAnalyticsLabel() +
				                                    "_" +_numberTimesPopUpShown + "_" +
				                                    (int)(DateTime.Now - _firstPlayDate).TotalHours + "_" + 
				                                    _numberTimesAppearYESYES,
				                                    true
				                                    );
				Save();
			}

			// Opens the store page after the state and analytics are updated.
			AlleTro.Bridge.openUrl("https://play.google.com/store/apps/details?id=com.alletro.burgerbillionaire");
		}

		public void Feedback()
		{
			// Opens a mail composer addressed from ChooseEmail. It leaves _completed false, so the
			// machine ends in POSTPONED.
			string email = ChooseEmail();
			string subject = "Burger Clicker 2.6.13 Feedback";
			AndroidSocialGate.SendMail(string.Empty, string.Empty, subject, email, null);
			// Analytics
			_userAnswear = true;

			if (!string.IsNullOrEmpty(GetAnalyticsLabel()))
			{
				_numberTimesAppearNOYES++;
				GoogleAnalyticsServer.SINGLETON.SendEvent( 
				                                                "PopUpRating",
				                                                "No_Yes",
				                                                GetAnalyticsLabel() +
				                                                "_" + _numberTimesPopUpShown + "_" + 
				                                                 (int)(DateTime.Now - _firstPlayDate).TotalHours + "_" + 
				                                                 _numberTimesAppearNOYES,
				                                                true
				                                       );
				Save();
			}

		}
		
		/// <summary>
		/// Returns the support address for the configured account, or an empty string for any other
		/// account.
		/// </summary>
		private string ChooseEmail()
		{
			if (GameInfo.BasicInfo.account == GameInfo.BasicInfo.Account.AlleTro)
			{
				return ("support@studio.example");
			}
			else if (GameInfo.BasicInfo.account == GameInfo.BasicInfo.Account.Wellanor)
			{
				return ("games@publisher-one.example");
			}
			else if (GameInfo.BasicInfo.account == GameInfo.BasicInfo.Account.Dradarel)
			{
				return ("games@publisher-two.example");
			}
			else if (GameInfo.BasicInfo.account == GameInfo.BasicInfo.Account.JalviTra)
			{
				return ("games@publisher-three.example");
			}
			
			return (string.Empty);
		}
		
		#region Animations
		
		// Main panel
		public void OpenMainPanel()
		{
			// The guard keeps the tweens from replaying while the pop-up is already open.
			if (!_isOpen)
			{
				_mainPanelScaleTweener.PlayForward();
				_mainPanelAlphaTweener.PlayForward();
				_isOpen = true;
			}
		}
		
		public void CloseMainPanel()
		{
			// Only reverses the animation; _isOpen is reset by the SHOWING branch once an answer
			// arrives.
			_mainPanelScaleTweener.PlayReverse();
			_mainPanelAlphaTweener.PlayReverse();
		}
		
		// Feedback panel
		public void OpenFeedbackPanel()
		{
			_feedbackPanelScaleTweener.PlayForward();
			_feedbackPanelAlphaTweener.PlayForward();
		}
		
		public void CloseFeedbackPanel()
		{
			// Counts as an answer. The analytics for this path are sent separately by
			// CloseFeedbackPanelAnalytic.
			_feedbackPanelScaleTweener.PlayReverse();
			_feedbackPanelAlphaTweener.PlayReverse();
			_userAnswear = true;
		}
		
		public void CloseFeedbackPanelAnalytic()
		{
			if (!string.IsNullOrEmpty(GetAnalyticsLabel()))
			{
				// Counts the NO_NO path and saves the counter so it survives restarts.
				_numberTimesAppearNONO++;
				GoogleAnalyticsServer.SINGLETON.SendEvent( 
				                                      "PopUpRating",
				                                      "No_No",
				                                      GetAnalyticsLabel() +
				                                      "_" + _numberTimesPopUpShown + "_" +
				                                      (int)(DateTime.Now - _firstPlayDate).TotalHours + "_" + 
				                                      _numberTimesAppearNONO,
				                                      true
				                                      );
				Save();
			}
		}
		
		// Rating Panel
		public void OpenRatingPanel()
		{
			_ratingPanelScaleTweener.PlayForward();
			_ratingPanelAlphaTweener.PlayForward();
		}
		
		public void CloseRatingPanel()
		{
			_ratingPanelScaleTweener.PlayReverse();
			_ratingPanelAlphaTweener.PlayReverse();
			// Counts as an answer; the YES_NO analytics are sent by CloseRatingPanelAnalytic.
			_userAnswear = true;
		}

		public void CloseRatingPanelAnalytic()
		{
			if (!string.IsNullOrEmpty(GetAnalyticsLabel()))
			{
				// Counts the YES_NO path and persists it.
				_numberTimesAppearYESNO++;
				GoogleAnalyticsServer.SINGLETON.SendEvent( 
				                                      "PopUpRating",
				                                      "Yes_No",
				                                      GetAnalyticsLabel() +
				                                      "_" + _numberTimesPopUpShown + "_" + 
				                                      (int)(DateTime.Now - _firstPlayDate).TotalHours + "_" +
				                                      _numberTimesAppearYESNO,
				                                      true
				                                      );
				Save();
			}
		}
		
		#endregion 
		// SETTINGS
		public void OpenRateUs()
		{
			// Opens the store through RateUs; it does not touch the pop-up's state.
			RateUs.OpenShop();
		}

		public void RateFromSettings()
		{
			// Sends only an analytics event. The action is the current level, and the label pairs
			// "has reset the game" with "has bought in-app", for example "No-Yes".
			GoogleAnalyticsServer.SINGLETON.SendEvent("Rating Button", LevelManager.SINGLETON.PickMiner.CurrentLevel.ToString(),
			                                     (ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount > 0 ? "Yes" : "No") + "-" +
			                                     (PurchasesServer.SINGLETON.HasBoughtInApp() ? "Yes" : "No"), true);
		}
	}
}
