/*
 * Runs a pick-a-card reward round over the Card children of this panel. RandomizeCards deals
 * random rewards face down and resets the round. CardSelected stores the picked card's index in
 * _currentChosenCardID and turns that card. CardChosen fades the other cards and arms the effect,
 * and ShowConsumibleUI then plays particles and fills the result labels, so CardSelected must run
 * before the last two. ActivateEffect applies the reward once: as drawn, or, after a watched ad
 * (FreeAction) or a premium purchase (PremiumAction), doubled for the listed good types while
 * other types only play the card sound. Premium coins can also turn every card over early.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardSelectionPanel : MonoBehaviour
{
    /// <summary>
    /// Sprite put on every card by RandomizeCards so all cards start face down.
    /// </summary>
    public string BackOfCardSpriteName;

    public WindowTweener NoVideoAviablePanel;

    /// <summary>
    /// Premium-coin cost of RevealAllCardsWithPremium; PremiumActionPrice below is the cost of
    /// PremiumAction.
    /// </summary>
    public int PremiumRevealPrice;
    public int PremiumActionPrice;
    /// <summary>
    /// Caption terms for the free and premium buttons: the Upgrade pair is used for rewards the
    /// action doubles, the Skip pair for types the action leaves unapplied.
    /// </summary>
    public string FreeUpgradeTerm;
    public string FreeSkipTerm;
    public string PremiumUpgradeTerm;
    public string PremiumSkipTerm;
    public UIAtlas CardAtlas;
    public UIAtlas PowerUpAtlas;
    public UIAtlas InvestmentAtlas;
    /// <summary>
    /// Joined with LastInnvestmentID + 1 to name the sprite shown on a LoseInvestment card.
    /// </summary>
    public string InvestmentSpriteNamePrefix;
    /// <summary>
    /// Delay, counted from RandomizeCards, before RevealAllCardsWithPremium accepts a tap.
    /// </summary>
    public float SecondsToActivateRevealButton;
    public bool CardDraggable;

    public WindowTweener NotEnoughPremiumPanel;
    public UILabelLocalizedWithValues NotEnoughPremiumLabel;

    public ParticleSystem CardParticles;
    public Material GoodParticlesMaterial;
    public Material BadParticlesMaterial;

    /// <summary>
    /// Cards in the order Awake finds them; each card's ID equals its index here, so IDs are used
    /// directly as list indexes.
    /// </summary>
    List<Card> _cardList;
    GameObject _description;
    GameObject _consumiblePanel;
    UILabel _cardDescriptionLabel;
    UILabel _freeButtonLabel;
    UILabel _premiumButtonLabel;
    UILabel _acceptButtonLabel;
    /// <summary>
    /// Index of the turned card, read by ShowConsumibleUI, ActivateEffect and cardsLabelType.
    /// </summary>
    int _currentChosenCardID;
    /// <summary>
    /// Set once a card is chosen; while true RevealAllCardsWithPremium returns at once.
    /// </summary>
    bool _cardsRevealed;
    /// <summary>
    /// Set by the ad or premium action just before ActivateEffect, which then doubles or drops the
    /// reward.
    /// </summary>
    bool _actionTaken;
    WindowHandler _closeWindowHandler;
    float _timeWhenWindowOpened;
    /// <summary>
    /// Armed by CardChosen and cleared by the first ActivateEffect, so a chosen card applies its
    /// reward at most once.
    /// </summary>
    bool _canActivateEffect;

    GameObject _Line1;
    GameObject _Line2;
    GameObject _revealButton;

    void Awake()
    {
        _cardList = new List<Card>();
        // IDs follow the order returned, e.g. three cards get IDs 0, 1 and 2.
        Card[] cards = gameObject.GetComponentsInChildren<Card>();
        int id = 0;
        foreach (Card card in cards)
        {
            card.ID = id;
            id++;
            _cardList.Add(card);

        }

        // Find returns null for a missing child, so a renamed object under 2CardsPanel fails here
        // with an exception.
        _description = transform.Find("2CardsPanel").Find("1DescriptionLabel").gameObject;
        _consumiblePanel = transform.Find("2CardsPanel").Find("ConsumiblePanel").gameObject;
        _Line1 = transform.Find("2CardsPanel").Find("2Line").gameObject;
        _Line2 = transform.Find("2CardsPanel").Find("3Line2").gameObject;
        _revealButton = transform.Find("2CardsPanel").Find("RevealButton").gameObject;

        Transform consumiblePanel = _consumiblePanel.transform;
        _cardDescriptionLabel = consumiblePanel.Find("EffectLabel").GetComponent<UILabel>();
        _freeButtonLabel = consumiblePanel.Find("1FreeSkipButton").GetChild(0).GetComponent<UILabel>();
        _premiumButtonLabel = consumiblePanel.Find("0PremiumSkipButton").GetChild(0).GetComponent<UILabel>();
        _acceptButtonLabel = consumiblePanel.Find("2ConfirmButton").GetChild(0).GetComponent<UILabel>();

        // The confirm button's WindowHandler is also used to close the window after the ad or
        // premium action.
        _closeWindowHandler = consumiblePanel.Find("2ConfirmButton").GetComponent<WindowHandler>();
    }

    #region Public Functions

    /// <summary>
    /// Gives every card a reward drawn with replacement from GameValues.RewardsInfo.Cards, so two
    /// cards can share one. The panel returns to its face-down state.
    /// </summary>
    public void RandomizeCards()
    {
        CardDraggable = true;
        // Start time for the reveal-button delay.
        _timeWhenWindowOpened = Time.timeSinceLevelLoad;
        for (int i = 0; i < _cardList.Count; i++)
        {
            int cardIndex = UnityEngine.Random.Range(0, GameValues.RewardsInfo.Cards.Count);
            // A LoseInvestment draw is kept only while LastInnvestmentIDWithError is zero or more;
            // otherwise i-- redraws for the same slot.
            bool repeatRandom = GameValues.RewardsInfo.Cards[cardIndex].PowerUpType == Constants.GameplayInfo.PowerUpTypes.LoseInvestment && InvestmentsManager.SINGLETON.LastInnvestmentIDWithError < 0;
            if (repeatRandom)
            {
                i--;
                continue;
            }
            _cardList[i].CurrentPower = GameValues.RewardsInfo.Cards[cardIndex];

            // Shows the card back and restores the start pose, so a turn from a previous round
            // does not carry over.
            _cardList[i].RewardSprite.atlas = CardAtlas;
            _cardList[i].RewardSprite.spriteName = BackOfCardSpriteName;
            _cardList[i].ResetToInitialTransform();
        }

        _description.SetActive(true);
        _consumiblePanel.SetActive(false);

        _Line1.SetActive(true);
        _Line2.SetActive(true);
        _revealButton.SetActive(true);

        // Reopens the premium reveal and clears the doubling flag for the new round.
        _cardsRevealed = false;
        _actionTaken = false;
    }

    /// <summary>
    /// Plays the unselected animation on every card whose ID differs from id, arms ActivateEffect
    /// and hides the selection UI.
    /// </summary>
    public void CardChosen(int id)
    {
        _canActivateEffect = true;
        for (int i = 0; i < _cardList.Count; i++)
        {
            if (_cardList[i].ID != id)
            {
                _cardList[i].PlayUnselectedAnimation();
            }
        }
        HideSelectionUI();
    }

    public void ShowConsumibleUI()
    {
        // The chosen ID is used directly as an index; the particle material follows
        // IsCardRewardGood, and the render queue is readjusted after the material swap.
        CardParticles.GetComponent<ParticleSystemRenderer>().material = IsCardRewardGood(_currentChosenCardID) ? GoodParticlesMaterial : BadParticlesMaterial;
        CardParticles.gameObject.GetComponent<SetRenderQueue>().ReadjustRenderQueue();
        CardParticles.Play();
        _consumiblePanel.SetActive(true);
        SetConsumibleLabels(_cardList[_currentChosenCardID].CurrentPower);
    }

    /// <summary>
    /// Besides hiding the prompt lines and button, this marks the cards revealed, which blocks the
    /// premium reveal.
    /// </summary>
    void HideSelectionUI()
    {
        _description.SetActive(false);

        _Line1.SetActive(false);
        _Line2.SetActive(false);
        _revealButton.SetActive(false);

        _cardsRevealed = true;
    }
    #endregion

    #region Card reveal
    /// <summary>
    /// Called when the player selects a card to reveal
    /// </summary>
    /// <param name="id">The id of the selected card</param>

    public void CardSelected(int id)
    {
        // Stored before turning so that later steps read the same card; once any card is picked
        // the reveal button goes away.
        _currentChosenCardID = id;
        _revealButton.SetActive(false);
        TellCardToRotate(id);
    }

    void TellCardToRotate(int id)
    {
        // A LoseInvestment card shows the next investment's sprite from InvestmentAtlas, e.g.
        // LastInnvestmentID 2 gives the prefix followed by 3; other rewards show their own sprite
        // from PowerUpAtlas.
        if (_cardList[id].CurrentPower.PowerUpType == Constants.GameplayInfo.PowerUpTypes.LoseInvestment)
        {
            _cardList[id].RotateCard(InvestmentAtlas, InvestmentSpriteNamePrefix + (InvestmentsManager.SINGLETON.LastInnvestmentID + 1).ToString());
        }
        else
            _cardList[id].RotateCard(PowerUpAtlas, _cardList[id].CurrentPower.SpriteName);
    }

    /// <summary>
    /// Turns every card without choosing one, so _currentChosenCardID and _cardsRevealed keep their
    /// values.
    /// </summary>
    void RevealAllCards()
    {
        _revealButton.SetActive(false);
        for (int i = 0; i < _cardList.Count; i++)
        {
            TellCardToRotate(i);
        }
    }
    public void RevealAllCardsWithPremium()
    {
        // With a 2-second delay, a tap 1.5 seconds after RandomizeCards returns here without
        // charging.
        if (_cardsRevealed || Time.timeSinceLevelLoad - _timeWhenWindowOpened < SecondsToActivateRevealButton)
        {
            return;
        }

        if (LevelManager.SINGLETON.BuyWithPremiumCoin(PremiumRevealPrice))
        {
            GoogleAnalyticsServer.SINGLETON.SendInAppBucksEvent("Cards-Reveal", PremiumRevealPrice, LevelManager.SINGLETON.CurrentPremiumCoins);
            RevealAllCards();
        }
        else
        {
            // Shortfall shown to the player, e.g. price 5 with 2 coins shows 3; this method is
            // then queued to run again after coins are bought.
            int missingPremiumCoins = PremiumRevealPrice - LevelManager.SINGLETON.CurrentPremiumCoins;
            NotEnoughPremiumLabel.CopyToLabel(missingPremiumCoins.ToString());
            NotEnoughPremiumPanel.GetComponent<NotEnoughPremiumPanel>().RegisterActionToCallAfterPurchase(RevealAllCardsWithPremium);
            NotEnoughPremiumPanel.OpenPanel();
        }
    }
    #endregion

    #region Card Rewards
    /// <summary>
    /// Returns true if the card selected does not have a negative effect.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsCardRewardGood(int id)
    {
        switch (_cardList[id].CurrentPower.PowerUpType)
        {
            case Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment:
            case Constants.GameplayInfo.PowerUpTypes.MoneyBlast:
            case Constants.GameplayInfo.PowerUpTypes.TapMultiplier:
            case Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin:
            case Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini:
            case Constants.GameplayInfo.PowerUpTypes.AutoTap:
            case Constants.GameplayInfo.PowerUpTypes.SpecialDelivery:
                return true;

            case Constants.GameplayInfo.PowerUpTypes.DecreaseInvestment:
            case Constants.GameplayInfo.PowerUpTypes.DecreaseMoney:
            case Constants.GameplayInfo.PowerUpTypes.LoseInvestment:
                return false;
        }

        // Any type not listed above also counts as bad.
        return false;
    }

    /// <summary>
    /// Fills the effect text and button captions. The translated term is a format string whose
    /// placeholders depend on the type: {0} is the modifier for blasts, coins and deliveries and
    /// the duration for DecreaseInvestment; tap types pass modifier then duration;
    /// IncreaseInvestment passes its duration through GetTranslatedTime.
    /// </summary>
    void SetConsumibleLabels(InterfaceV2.Reward currentPower)
    {
        string stringToLocalize = I2.Loc.LocalizationManager.GetTermTranslation(currentPower.EffectDescriptionTerm);
        switch (currentPower.PowerUpType)
        {
            case Constants.GameplayInfo.PowerUpTypes.MoneyBlast:
            case Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini:
            case Constants.GameplayInfo.PowerUpTypes.SpecialDelivery:
                //do not show time
                _cardDescriptionLabel.text = string.Format(stringToLocalize, currentPower.ModifierValue);
                _freeButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(FreeUpgradeTerm);
                _premiumButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PremiumUpgradeTerm);
                break;
            case Constants.GameplayInfo.PowerUpTypes.DecreaseInvestment:
                _cardDescriptionLabel.text = string.Format(stringToLocalize, currentPower.Duration);
                _freeButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(FreeSkipTerm);
                _premiumButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PremiumSkipTerm);
                break;
            case Constants.GameplayInfo.PowerUpTypes.TapMultiplier:
            case Constants.GameplayInfo.PowerUpTypes.AutoTap:
                _cardDescriptionLabel.text = string.Format(stringToLocalize, currentPower.ModifierValue, currentPower.Duration);
                _freeButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(FreeUpgradeTerm);
                _premiumButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PremiumUpgradeTerm);
                break;
            case Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment:
                _cardDescriptionLabel.text = string.Format(stringToLocalize, currentPower.ModifierValue, Constants.GameplayInfo.GetTranslatedTime(currentPower.Duration));
                _freeButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(FreeUpgradeTerm);
                _premiumButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PremiumUpgradeTerm);
                break;
            case Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin:
                //do not show time
                _cardDescriptionLabel.text = string.Format(stringToLocalize, currentPower.ModifierValue);
                _freeButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(FreeUpgradeTerm);
                _premiumButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PremiumUpgradeTerm);
                break;
            case Constants.GameplayInfo.PowerUpTypes.LoseInvestment:
                //do not show time
                _cardDescriptionLabel.text = string.Format(stringToLocalize, I2.Loc.LocalizationManager.GetTermTranslation(string.Format(InvestmentsManager.SINGLETON.InvestmentTitleTerm, InvestmentsManager.SINGLETON.LastInnvestmentID + 1)));
                _freeButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(FreeSkipTerm);
                _premiumButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PremiumSkipTerm);
                break;
            // Types without a case, such as DecreaseMoney, show the translated text unformatted,
            // with skip captions.
            default:
                //do not show time
                _cardDescriptionLabel.text = stringToLocalize;
                _freeButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(FreeSkipTerm);
                _premiumButtonLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PremiumSkipTerm);
                break;
        }
        // Forces the labels to rebuild; the confirm label's text is not set here, but it is marked
        // as well.
        _premiumButtonLabel.MarkAsChanged();
        _freeButtonLabel.MarkAsChanged();
        _acceptButtonLabel.MarkAsChanged();
    }
    /// <summary>
    /// Activates the effect of the drawn card
    /// </summary>
    public void ActivateEffect()
    {
        // Only the first call after CardChosen gets past here.
        if (!_canActivateEffect)
        {
            return;
        }
        _canActivateEffect = false;

        // Search by ID; because IDs equal indexes it finds index == _currentChosenCardID, and it
        // falls back to card 0 if no ID matches.
        int index = 0;
        bool found = false;
        for (int i = 0; i < _cardList.Count && !found; i++)
        {
            if (_cardList[i].ID == _currentChosenCardID)
            {
                index = i;
                found = true;
            }
        }
        InterfaceV2.Reward reward = _cardList[index].CurrentPower;
        // After the ad or premium action, the listed good types get twice the modifier, e.g. 50
        // becomes 100; every other type is not applied at all, and only the sound plays.
        if (_actionTaken)
        {
            if (reward.PowerUpType == Constants.GameplayInfo.PowerUpTypes.MoneyBlast || reward.PowerUpType == Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini || reward.PowerUpType == Constants.GameplayInfo.PowerUpTypes.TapMultiplier ||
                reward.PowerUpType == Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment || reward.PowerUpType == Constants.GameplayInfo.PowerUpTypes.AutoTap || reward.PowerUpType == Constants.GameplayInfo.PowerUpTypes.SpecialDelivery)
            {
                PowerUpManager.SINGLETON.ActivateEffect(reward.PowerUpType, Vector3.zero, reward.ModifierValue * 2, reward.CancelBonus, reward.CountForTask, reward.Duration, reward.AvatarComment, false,true);
            }
            else if (reward.PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin)
            {
                // Reports the doubled amount and the balance it will reach, e.g. 10 coins held and
                // modifier 5 report 10 and 20.
                GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Cards", (int)(reward.ModifierValue * 2), (int)(LevelManager.SINGLETON.CurrentPremiumCoins + (reward.ModifierValue * 2)));
                HUDManager.SINGLETON.PlayBillParticles();

                PowerUpManager.SINGLETON.ActivateEffect(reward.PowerUpType, Vector3.zero, reward.ModifierValue * 2, reward.CancelBonus, reward.CountForTask, reward.Duration, reward.AvatarComment, false,true);
            }
            FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.CardEffect, false);
        }
        else
        {
            // Without the action the reward is applied unchanged, good or bad.
            if (reward.PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin)
            {
                GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Cards", (int)reward.ModifierValue, (int)(LevelManager.SINGLETON.CurrentPremiumCoins + reward.ModifierValue));
            }
            PowerUpManager.SINGLETON.ActivateEffect(reward.PowerUpType, Vector3.zero, reward.ModifierValue, reward.CancelBonus, reward.CountForTask, reward.Duration, reward.AvatarComment, false,true);
        }
        // Runs after either branch and ends the round through LevelManager.
        LevelManager.SINGLETON.ResetCardSelectionLauncher();
    }
    #endregion

    #region Buttons Actions
    //called by editor, loaded in inspector
    public void RegisterConfirmButton()
    {

    }
    //called by editor, loaded in inspector
    public void RegisterFreeButton()
    {

    }
    //called by editor, loaded in inspector
    public void RegisterPremiumButton()
    {

    }

    /// <summary>
    /// With a network connection, registers VideoEventResult and requests an ad; without one, only
    /// the no-video panel opens.
    /// </summary>
    public void FreeAction()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            HeyzapServer.SINGLETON.RegisterProcessResult(VideoEventResult);
            HeyzapServer.SINGLETON.ShowIncentivizedAd("cards");
        }
        else
        {
            NoVideoAviablePanel.OpenPanel();
        }
    }

    /// <summary>
    /// Handles ad results. A completed ad sends the label split at '-' (Win-AutoTap sends Win and
    /// AutoTap). It then sets _actionTaken before ActivateEffect so the reward is doubled or
    /// dropped, closes the window and adds 3 to the piggy bank.
    /// </summary>
    void VideoEventResult(Constants.HeyZapInfo.ResultCodes result, string Tag)
    {
        switch (result)
        {
            case Constants.HeyZapInfo.ResultCodes.incentivized_result_complete:
                var labeltype = cardsLabelType();
                GoogleAnalyticsServer.SINGLETON.SendAdsEvent(labeltype.Split('-')[0], labeltype.Split('-')[1]);
                HeyzapServer.SINGLETON.UnregisterProcessResult(VideoEventResult);
                _actionTaken = true;
                ActivateEffect();

                _closeWindowHandler.PlayForward(false);
                HUDManager.SINGLETON.AddBucksPiggyBank(3);
                break;
            case Constants.HeyZapInfo.ResultCodes.incentivized_result_incomplete:
                HeyzapServer.SINGLETON.UnregisterProcessResult(VideoEventResult);
                break;
            case Constants.HeyZapInfo.ResultCodes.failed:
            case Constants.HeyZapInfo.ResultCodes.fetched_failed:
                HeyzapServer.SINGLETON.UnregisterProcessResult(VideoEventResult);
                NoVideoAviablePanel.OpenPanel();
                break;
            // This result keeps the handler registered, so a later completion still arrives here.
            case Constants.HeyZapInfo.ResultCodes.available:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds the analytics label for the chosen card as outcome and type joined by '-'.
    /// </summary>
    string cardsLabelType()
    {
        int index = 0;
        bool found = false;
        for (int i = 0; i < _cardList.Count && !found; i++)
        {
            if (_cardList[i].ID == _currentChosenCardID)
            {
                index = i;
                found = true;
            }
        }
        InterfaceV2.Reward reward = _cardList[index].CurrentPower;
        switch (reward.PowerUpType)
        {
            case Constants.GameplayInfo.PowerUpTypes.MoneyBlast:
                return "Win-MoneyBlast";
            case Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini:
                return "Win-MoneyBlastMini";
            case Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin:
                return "Win-EarnPremiumCoin";
            case Constants.GameplayInfo.PowerUpTypes.TapMultiplier:
                return "Win-TapMultiplier";
            case Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment:
                return "Win-IncreaseInvestment";
            case Constants.GameplayInfo.PowerUpTypes.AutoTap:
                return "Win-AutoTap";
            case Constants.GameplayInfo.PowerUpTypes.SpecialDelivery:
                return "Win-SpecialDelivery";
            case Constants.GameplayInfo.PowerUpTypes.LoseInvestment:
                return "Lose-LoseInvestment";
            case Constants.GameplayInfo.PowerUpTypes.DecreaseMoney:
                return "Lose-DecreaseMoney";
            case Constants.GameplayInfo.PowerUpTypes.DecreaseInvestment:
                return "Lose-DecreaseInvestment";
            default:
                return "none";
        }
    }

    /// <summary>
    /// Paid version of the ad path; the event name is Cards- plus the label, e.g.
    /// Cards-Win-TapMultiplier.
    /// </summary>
    public void PremiumAction()
    {
        if (LevelManager.SINGLETON.BuyWithPremiumCoin(PremiumActionPrice))
        {
            GoogleAnalyticsServer.SINGLETON.SendInAppBucksEvent("Cards-" + cardsLabelType(), PremiumActionPrice, LevelManager.SINGLETON.CurrentPremiumCoins);
            _actionTaken = true;
            ActivateEffect();
            _closeWindowHandler.PlayForward(false);
        }
        else
        {
            // Shortfall shown to the player; the same method is then queued to retry once coins
            // are bought.
            int missingPremiumCoins = PremiumActionPrice - LevelManager.SINGLETON.CurrentPremiumCoins;
            NotEnoughPremiumLabel.CopyToLabel(missingPremiumCoins.ToString());

            NotEnoughPremiumPanel.GetComponent<NotEnoughPremiumPanel>().RegisterActionToCallAfterPurchase(PremiumAction);
            NotEnoughPremiumPanel.OpenPanel();
        }
    }
    #endregion


    /// <summary>
    /// Drops the references held by the panel.
    /// </summary>
    void OnDestroy()
    {
        _cardList.Clear();
        _cardList = null;
        _description = null;
        _consumiblePanel = null;
        _cardDescriptionLabel = null;
        _freeButtonLabel = null;
        _premiumButtonLabel = null;
        NoVideoAviablePanel = null;
        PowerUpAtlas = null;
        InvestmentAtlas = null;
        _closeWindowHandler = null;
    }
}
