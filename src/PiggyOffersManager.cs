using I2.Loc;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Manager for the piggy limited time offers.
/// </summary>
public class PiggyOffersManager : MonoBehaviour
{
    /// Instance of PiggyOffersManager
    private static PiggyOffersManager _instance;
    
    /// PlayerPrefs index for the current piggy offer, -1 means that no offer is active
    private static string PlayerPrefsPiggyOfferIndex = "CurrentPiggyOfferIndex";
    
    /// PlayerPrefs date for the end of the current piggy offer
    private static string PlayerPrefsPiggyOfferEnd = "CurrentPiggyOfferEnd";
    
    /// PlayerPrefs base name for the last date an offer was active
    private static string PlayerPrefsPiggyOfferStart = "PiggyOfferStart";

    /// Countdown label widget.
    public GameObject OfferCountdownWidget;    
    
    /// Countdown label
    public UILabel OfferCountdownLabel;
    
    /// Term for the countdown label.
    public string OfferCountdownTerm;
    
    /// Offer multiplier label
    public UILabel PiggyBankPanelOfferMultiplierText;

    /// Offer description
    public UILabel OfferDescription;

    /// Term for the offer description
    public string OfferDescriptionTerm;

    /// Term for the win part of the offer description
    public string OfferDescriptionWinTerm;

    /// Color for the normal text of the description 
    public Color NormalTextColor;

    /// Color for the odd and offer multiplier part of the description 
    public Color HighlightedTextColor;

    /// Normal text color string
    private string _normalTextColor;

    /// Highlighted text color string
    private string _highlightedTextColor;    

    /// Index of the current offer
    private int _currentOfferIndex;

    /// Date of the end of the current offer
    private DateTime _currentOfferEnd;
    
    /// Initial value for the countdown label widget top anchor.
    private int _piggyOfferCountdownLabeTopAnchor;

    /// Initial value for the countdown label widget bottom anchor.
    private int _piggyOfferCountdownLabeBottomAnchor;
    
    /// Value for the countdown label widget top anchor when the offer is permanent.
    private int _piggyOfferCountdownLabeTopAnchorPermanent;

    /// Value for the countdown label widget bottom anchor when the offer is permanent.
    private int _piggyOfferCountdownLabeBottomAnchorPermanent;

    /// Offset for the permanent anchors.
    private int _piggyOfferCountdownLabelOffset = 100;

    /// Gets the instance of PiggyOffersManager.
    public static PiggyOffersManager SINGLETON
    {
        get
        {
            return _instance;
        }
    }

    /// Gets the current offer
    public PiggyOffer CurrentOffer
    {
        get 
        {
            return GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[_currentOfferIndex];
        }
    }

    /// Returns if an offer is active or not.
    public bool IsOfferActive
    {
        get 
        {
            // -1 is the stored "no offer" value, so CurrentOffer, CurrentOfferOdd and
            // CurrentOfferMultiplier must only be read while this is true, or the list index is
            // out of range.
            return (_currentOfferIndex != -1);
        }
    }
    
    /// Returns if the current offer is ended or not.
    public bool IsOfferEnded
    {
        get 
        {
            // Compares against local time, so moving the device clock forward ends a running offer
            // on the next check.
            return (DateTime.Now > _currentOfferEnd);
        }
    }

    /// Returns the odd of the current offer.
    public int CurrentOfferOdd
    {
        get 
        {
            return GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[_currentOfferIndex].Odd;
        }
    }

    /// Returns the multiplier of the current offer.
    public int CurrentOfferMultiplier
    {
        get
        {
            return GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[_currentOfferIndex].Multiplier;
        }
    }   

    /// Awake is called when the script instance is being loaded.
    private void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// Use this for initialization.
    void Start()
    {
        InitValues();
        StartCoroutine(CheckOffers());
    }

    /// Configures the piggy bank panel with offer values.
    private void ActivateOfferInPanel()
    {
        PiggyBankPanelOfferMultiplierText.text = "x" + GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[_currentOfferIndex].Multiplier;
        UpdateCountdown();
    }

    /// Update the countdown label
    private void UpdateCountdown()
    {
        TimeSpan timeLeft = _currentOfferEnd - DateTime.Now;
        string text       = LocalizationManager.GetTermTranslation(OfferCountdownTerm);
        // Days are folded into the hour figure so offers longer than a day still read correctly,
        // e.g. 1 day 3 hours 5 minutes shows as "27h 5m Ns".
        OfferCountdownLabel.text = text + " " + (timeLeft.Days * 24 + timeLeft.Hours) + "h " + timeLeft.Minutes + "m " + timeLeft.Seconds + "s";
    }

    /// Initializes the values and loads the saved offer
    private void InitValues() 
    {
        _piggyOfferCountdownLabeTopAnchor    = OfferCountdownWidget.GetComponent<UIWidget>().topAnchor.absolute;
        _piggyOfferCountdownLabeBottomAnchor = OfferCountdownWidget.GetComponent<UIWidget>().bottomAnchor.absolute;
        // Permanent anchors sit a fixed offset below the initial ones, e.g. a top anchor of 40
        // becomes -60 with the offset of 100.
        _piggyOfferCountdownLabeTopAnchorPermanent = _piggyOfferCountdownLabeTopAnchor - _piggyOfferCountdownLabelOffset;
        _piggyOfferCountdownLabeBottomAnchorPermanent = _piggyOfferCountdownLabeBottomAnchor - _piggyOfferCountdownLabelOffset;
        _normalTextColor = ToRGBHex(NormalTextColor);
        _highlightedTextColor = ToRGBHex(HighlightedTextColor);

        _currentOfferIndex = PlayerPrefs.GetInt(PlayerPrefsPiggyOfferIndex, -1);
        if(IsOfferActive)
        {
            string currentOfferEnd = PlayerPrefs.GetString(PlayerPrefsPiggyOfferEnd);
            // If the saved string is missing or unparseable, TryParse leaves DateTime.MinValue, so
            // the offer counts as already ended and is closed right away.
            DateTime.TryParse(currentOfferEnd, out _currentOfferEnd);
            // The type is needed now, so that EndOffer keeps a permanent offer.
            CurrentOffer.CalculateType();
            if(IsOfferEnded)
            {
                // EndOffer leaves a permanent offer in place, so a permanent offer survives here
                // even with an old end date, and is shown below as a running one.
                EndOffer();
            }
            if(IsOfferActive)
            {
                ActivateOfferInPanel();
            }
        }

        //Load the start or end dates
        for(int i = 0; i < GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers.Count; i++)
        {
            if(GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[i].Enabled)
            {
                GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[i].CalculateType();
                GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[i].CalculateStartDate(PlayerPrefsPiggyOfferStart + i.ToString());
            }
        }
    }

    /// Check if and offer is available
    private IEnumerator CheckOffers()
    {
        while(true)
        {
            //If no offer is activa check if one of the offers can start
            if(!IsOfferActive)
            {
                // The loop does not stop after StartOffer, so if several offers are ready in the
                // same tick the last one with the highest index is the one kept.
                for(int i = 0; i < GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers.Count; i++)
                {
                    if(GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[i].Enabled && GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[i].IsReady())
                    {
						StartOffer(i);
                    }
                }
            }
            //Current offer is ended
            else if(IsOfferEnded)
            {
                EndOffer();
            }
            //Update de counter if the offer is not permanent
            else if(!CurrentOffer.IsPermanent)
            {
               UpdateCountdown();
            }
            // One-second polling drives both offer start and end and the countdown, so the label
            // only changes once a second.
            yield return new WaitForSeconds(1.0f); 
        }
    }

    /// Starts an offer
    private void StartOffer(int index)
    {
        _currentOfferIndex = index;
        _currentOfferEnd = GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[index].EndDate;
        //Save the info if the user closses the app
        PlayerPrefs.SetInt(PlayerPrefsPiggyOfferIndex, _currentOfferIndex);
        // Saved with the current culture's default format and read back with TryParse under the
        // same culture; a culture change between sessions can make the parse fail.
        PlayerPrefs.SetString(PlayerPrefsPiggyOfferEnd, _currentOfferEnd.ToString());
        ActivateOfferInPanel();
    }

    /// Ends an offer
    public void EndOffer()
    {
        // A permanent offer is never cleared here, so once started it stays the current offer and
        // no other offer can start.
        if(!CurrentOffer.IsPermanent)
        {
            //Recalculate the start time for the offer when it ends
            GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[_currentOfferIndex].RecalculateStartDate(PlayerPrefsPiggyOfferStart + _currentOfferIndex.ToString());
            _currentOfferIndex = -1;
            PlayerPrefs.SetInt(PlayerPrefsPiggyOfferIndex, -1);
        }
    }

    /// Shows the offer.
    public void ShowOffer()
    {
        if(GameValues.PiggyOffersInfo.SINGLETON.PiggyOffers[_currentOfferIndex].IsPermanent)
        {
            ShowPermanentOffer();
        }
        else
        {
            ShowTemporalOffer();
        }
        ShowDescription();
    }

    /// Shows the permanent version of the offer.
    private void ShowPermanentOffer()
    {
        OfferCountdownWidget.GetComponent<UIWidget>().topAnchor.absolute    = _piggyOfferCountdownLabeTopAnchorPermanent;
        OfferCountdownWidget.GetComponent<UIWidget>().bottomAnchor.absolute = _piggyOfferCountdownLabeBottomAnchorPermanent;
        OfferCountdownWidget.SetActive(false);
    }

    /// Shows the temporal version of the offer (ofter finite).
    private void ShowTemporalOffer()
    {
        OfferCountdownWidget.SetActive(true);
        OfferCountdownWidget.GetComponent<UIWidget>().topAnchor.absolute    = _piggyOfferCountdownLabeTopAnchor;
        OfferCountdownWidget.GetComponent<UIWidget>().bottomAnchor.absolute = _piggyOfferCountdownLabeBottomAnchor;
    }

    /// Shows the string description
    private void ShowDescription()
    {
        string baseText = LocalizationManager.GetTermTranslation(OfferDescriptionTerm);
        // NGUI colour markup: "[RRGGBB]" opens the colour and "[-]" restores the previous one.
        baseText = String.Format("[{0}]{1}[-]", _normalTextColor, baseText);
        string winText = LocalizationManager.GetTermTranslation(OfferDescriptionWinTerm);
        winText = String.Format("[{0}]{1}[-]", _highlightedTextColor, winText);
        string multiplier = String.Format("[{0}]{1}[-]", _highlightedTextColor, "x" + CurrentOfferMultiplier);
        // The translated term is itself a format string: {0} takes the odd, {1} the coloured win
        // text and {2} the coloured multiplier, so the term must use these placeholders and no
        // others.
        OfferDescription.text = String.Format(baseText, CurrentOffer.Odd, winText, multiplier);
    }

    /// Converts color to string
    private static string ToRGBHex(Color c) 
    {
        return string.Format("{0:X2}{1:X2}{2:X2}", ToByte(c.r), ToByte(c.g), ToByte(c.b));
    }

    /// Converts float to byte
    private static byte ToByte(float f) 
    {
        f = Mathf.Clamp01(f);
        // Truncates rather than rounds, e.g. 0.5 gives 127 (0x7F).
        return (byte)(f * 255);
    }
}
