/*
 * A box carried by a Dron that falls when tapped, bobs where it lands, and grants a
 * weighted-random reward once its hold animation completes. Awake builds a copy of the reward
 * table without premium-coin rewards and sums 1/InverseOdds over each table, and ChooseReward
 * draws against the matching sum. Update moves the box from Normal to Falling (UpdateFalling) to
 * Dropped (the inherited UpdateItemMovement bobbing). OnBoxAnimationFinished grants the reward,
 * updates counters and, unless the drone is disabled, calls ReturnToDron, which puts the box back
 * under the Dron in the Normal state. During a special delivery the label counts the remaining
 * boxes, and landing grants the reward automatically.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DronBox : InGameItem
{
    private enum BoxState
    {
        Normal = 1,
        Falling = 2,
        Dropped = 3,
    }

    public float Weight;

    /// <summary>
    /// Downward speed in world units per second while Falling.
    /// </summary>
    public float FallSpeed;
    public Color HoldColor = Color.green;
    /// <summary>
    /// HoldY is the label's local y while the box is held; NormalY is its local y at all other
    /// times.
    /// </summary>
    public int HoldY = 100;
    public int NormalY = -170;
    public string TapLabelTerm = string.Empty;
    public string PressLabelTerm = string.Empty;
    public string HoldLabelTerm = string.Empty;
    public string SpecialDeliveryCount = string.Empty;
    public string LastSpecialDeliveryBox = string.Empty;

    /// <summary>
    /// The DronBox rewards minus EarnPremiumCoin and EarnPremiumUnboxedCoin, used when LevelManager
    /// does not allow unboxing premium coins.
    /// </summary>
    private List<InterfaceV2.Reward> NoPremiumRewardsList;

    private Dron _dron;
    /// <summary>
    /// Set first as a screen-pixel height and then converted to a world y by
    /// InitializeVerticalLimit; the fall stops at or below it.
    /// </summary>
    private float _dropVerticalLimit;
    private float _currentDropVelocity;
    private BoxState _currentState = BoxState.Normal;
    /// <summary>
    /// The box's offset under the Dron, restored by ReturnToDron.
    /// </summary>
    private Vector3 _boxInitLocalPosition = Vector3.zero;
    private EMSpriteAnimation _holdAnimator;
    /// <summary>
    /// Sum of 1/InverseOdds over the full table; e.g. InverseOdds 2, 4 and 4 give 0.5 + 0.25 + 0.25
    /// = 1.
    /// </summary>
    private float _maximumOddNumber;
    private float _maximumOddNumberNoPremium;

    private UISprite _sprite;
    /// <summary>
    /// (-1, 1, 1), multiplied into the label scale by Flip to mirror it horizontally.
    /// </summary>
    private Vector3 _flipVector;

    protected override void Awake()
    {
        base.Awake();
        // The box must start as a child of a Dron, because Drop and ReturnToDron reparent relative
        // to it.
        _dron = transform.parent.GetComponent<Dron>();
        _holdAnimator = transform.Find("HoldSprite").GetComponent<EMSpriteAnimation>();
        // One third of the screen height in pixels, e.g. 300 on a 900-pixel screen.
        _dropVerticalLimit = Screen.height / 3f;
        _boxInitLocalPosition = transform.localPosition;
        _flipVector = Vector3.one;
        _flipVector.x = -1;
        NoPremiumRewardsList = new List<InterfaceV2.Reward>();
        _sprite = GetComponent<UISprite>();
        // Filters out both premium-coin reward kinds, keeping the remaining rewards in table
        // order.
        for (int i = 0; i < GameValues.RewardsInfo.DronBox.Count; i++)
        {
            if (GameValues.RewardsInfo.DronBox[i].PowerUpType != Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin && GameValues.RewardsInfo.DronBox[i].PowerUpType != Constants.GameplayInfo.PowerUpTypes.EarnPremiumUnboxedCoin)
            {
                NoPremiumRewardsList.Add(GameValues.RewardsInfo.DronBox[i]);
            }
        }
        // Each sum is the upper bound of the random draw in ChooseReward for its list.
        for (int i = 0; i < GameValues.RewardsInfo.DronBox.Count; i++)
        {
            _maximumOddNumber += 1f / GameValues.RewardsInfo.DronBox[i].InverseOdds;
        }
        for (int i = 0; i < NoPremiumRewardsList.Count; i++)
        {
            _maximumOddNumberNoPremium += 1f / NoPremiumRewardsList[i].InverseOdds;
        }
    }

    private void Start()
    {
        // The hold animation appears only while a dropped box is held or being opened.
        _holdAnimator.gameObject.SetActive(false);
        // In a special delivery the tap prompt stays hidden.
        if (!LevelManager.SINGLETON.SpecialDelivery)
        {
            _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(TapLabelTerm);
        }
        else
        {
            _nameLabel.text = string.Empty;
        }
        _nameLabel.color = Color.white;
        _nameLabel.gameObject.transform.localPosition = new Vector3(0, NormalY, 0);
        // The conversion waits for a UI camera, so it may finish some frames after Start.
        StartCoroutine(InitializeVerticalLimit());
    }

    /// <summary>
    /// Reapplies the label for the current state and mode. A dropped box shows the press prompt, or
    /// during a special delivery either the remaining count or the last-box text.
    /// </summary>
    public void ChangeLabel()
    {
        if (!LevelManager.SINGLETON.SpecialDelivery)
        {
            _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(TapLabelTerm);
        }
        else
        {
            _nameLabel.text = string.Empty;
        }
        if (_currentState == BoxState.Dropped)
        {
            if (!LevelManager.SINGLETON.SpecialDelivery)
            {
                _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PressLabelTerm);
            }
            else if (LevelManager.SINGLETON.BoxesDelivered < LevelManager.SINGLETON.BoxesToDeliver - 1)
            {
                _nameLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation(SpecialDeliveryCount), LevelManager.SINGLETON.BoxesToDeliver - 1 - LevelManager.SINGLETON.BoxesDelivered);
            }
            else
            {
                _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(LastSpecialDeliveryBox);
            }
        }
    }

    /// <summary>
    /// A Normal box does nothing here and simply moves with its Dron parent.
    /// </summary>
    private void Update()
    {
        if (_currentState == BoxState.Falling)
        {
            UpdateFalling();
        }
        else if (_currentState == BoxState.Dropped)
        {
            UpdateItemMovement();
        }
    }

    /// <summary>
    /// _mover holds the world position because Drop detached the box from the Dron.
    /// </summary>
    private void UpdateFalling()
    {
        _currentDropVelocity += Weight;
        _mover.y -= Time.deltaTime * FallSpeed;
        transform.position = _mover;
        // On reaching the limit the box becomes Dropped, and the landing point becomes the centre
        // that UpdateItemMovement bobs around.
        if (transform.position.y <= _dropVerticalLimit)
        {
            _showing = true;
            _currentState = BoxState.Dropped;
            _referencePosition = transform.position;
            _mover = transform.position;
            if (!LevelManager.SINGLETON.SpecialDelivery)
            {
                _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PressLabelTerm);
            }
            else if (LevelManager.SINGLETON.BoxesDelivered < LevelManager.SINGLETON.BoxesToDeliver - 1)
            {
                _nameLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation(SpecialDeliveryCount), LevelManager.SINGLETON.BoxesToDeliver - 1 - LevelManager.SINGLETON.BoxesDelivered);
            }
            else
            {
                _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(LastSpecialDeliveryBox);
            }
            _nameLabel.gameObject.transform.localPosition = new Vector3(0, NormalY, 0);
            _nameLabel.color = Color.white;
            HUDManager.SINGLETON.UpdateDronLauncher();
            // In a special delivery with an active drone, no hold is needed. The reward comes 0.2
            // s after landing, and OnBoxAnimationFinished lets it through by its SpecialDelivery
            // condition even though the hold animator is inactive.
            if (LevelManager.SINGLETON.SpecialDelivery && !LevelManager.SINGLETON.DronDisabled)
            {
                Invoke("OnBoxAnimationFinished", 0.2f);
            }
        }
    }

    /// <summary>
    /// Reparents the box to the Dron's parent so it stops following the Dron, then starts the fall
    /// from its current world position. Resetting the label scale undoes any earlier Flip.
    /// </summary>
    public void Drop()
    {
        transform.parent = _dron.transform.parent;
        _currentState = BoxState.Falling;
        _mover = transform.position;
        transform.localScale = Vector3.one;
        _nameLabel.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Puts the box back under the Dron at its first offset in the Normal state, then tells the
    /// Dron. The tap prompt comes back outside a special delivery, or once every box is delivered;
    /// during a delivery still in progress the label stays empty.
    /// </summary>
    public void ReturnToDron()
    {
        _showing = false;
        transform.parent = _dron.transform;
        transform.localPosition = _boxInitLocalPosition;
        _currentState = BoxState.Normal;
        if (!LevelManager.SINGLETON.SpecialDelivery || LevelManager.SINGLETON.BoxesDelivered == LevelManager.SINGLETON.BoxesToDeliver)
        {
            _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(TapLabelTerm);
        }
        else
        {
            _nameLabel.text = string.Empty;
        }
        _sprite.color = Color.white;
        _nameLabel.gameObject.transform.localPosition = new Vector3(0, NormalY, 0);
        _dron.BoxReturned();
    }

    /// <summary>
    /// Negates the label's x scale, so two calls restore it.
    /// </summary>
    public void Flip()
    {
        _nameLabel.transform.localScale = Vector3.Scale(_nameLabel.transform.localScale, _flipVector);
    }

    /// <summary>
    /// Polls once per frame until UICamera.currentCamera exists, then replaces the pixel height
    /// with the world y of the screen point at that height.
    /// </summary>
    private IEnumerator InitializeVerticalLimit()
    {
        while (UICamera.currentCamera == null)
        {
            yield return null;
        }
        _dropVerticalLimit = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(0, _dropVerticalLimit)).y;
    }

    /// <summary>
    /// Pressing a Normal box asks the Dron to drop it. On a Dropped box, a press starts the hold
    /// animation, sound and hold prompt, and a release cancels them and restores the press prompt.
    /// The activeSelf check makes a release after OnBoxAnimationFinished do nothing, because that
    /// method already hid the animator.
    /// </summary>
    private void OnPress(bool state)
    {
        if (state && _currentState == BoxState.Normal)
        {
            _dron.DropBox();
        }
        else if (_currentState == BoxState.Dropped)
        {
            if (state)
            {
                _holdAnimator.gameObject.SetActive(true);
                _holdAnimator.Stop();
                _holdAnimator.Play();
                FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.DronBox, false);
                if (!LevelManager.SINGLETON.SpecialDelivery)
                {
                    _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(HoldLabelTerm);
                }
                else
                {
                    _nameLabel.text = string.Empty;
                }
                _nameLabel.color = HoldColor;
                _nameLabel.gameObject.transform.localPosition = new Vector3(0, HoldY, 0);
            }
            else if (_holdAnimator.gameObject.activeSelf)
            {
                _holdAnimator.Stop();
                _holdAnimator.gameObject.SetActive(false);
                FXPlayer.SINGLETON.StopSound((int)Constants.SoundInfo.AudioIndices.DronBox);
                if (!LevelManager.SINGLETON.SpecialDelivery)
                {
                    _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PressLabelTerm);
                }
                else if (LevelManager.SINGLETON.BoxesDelivered < LevelManager.SINGLETON.BoxesToDeliver - 1)
                {
                    _nameLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation(SpecialDeliveryCount), LevelManager.SINGLETON.BoxesToDeliver - 1 - LevelManager.SINGLETON.BoxesDelivered);
                }
                else
                {
                    _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(LastSpecialDeliveryBox);
                }
                _nameLabel.color = Color.white;
                _nameLabel.gameObject.transform.localPosition = new Vector3(0, NormalY, 0);
            }
        }
    }

    /// <summary>
    /// Starts the hold animation, sound and hold-label colour like a press on a dropped box, but
    /// leaves the label position as it is.
    /// </summary>
    private void OpenBox()
    {
        _holdAnimator.gameObject.SetActive(true);
        _holdAnimator.Stop();
        _holdAnimator.Play();
        FXPlayer.SINGLETON.PlaySound((int)Constants.SoundInfo.AudioIndices.DronBox, false);
        if (!LevelManager.SINGLETON.SpecialDelivery)
        {
            _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(HoldLabelTerm);
        }
        else
        {
            _nameLabel.text = string.Empty;
        }
        _nameLabel.color = HoldColor;
    }

    /// <summary>
    /// A reward is granted only if the hold animation is still active, meaning the hold was not
    /// released, or if an automatic special-delivery landing triggered this call. Either way the
    /// hold effects are stopped and the label is reset.
    /// </summary>
    public void OnBoxAnimationFinished()
    {
        if (_holdAnimator.gameObject.activeSelf || (LevelManager.SINGLETON.SpecialDelivery && !LevelManager.SINGLETON.DronDisabled))
        {
            // Premium-coin rewards are drawn only while LevelManager allows them; otherwise the
            // filtered list is used with its own sum.
            if (LevelManager.SINGLETON.CanUnboxPremiumCoin())
            {
                ChooseReward(_maximumOddNumber, GameValues.RewardsInfo.DronBox);
            }
            else
            {
                ChooseReward(_maximumOddNumberNoPremium, NoPremiumRewardsList);
            }
            TaskManager.SINGLETON.BoxOpened();
            StatsManager.SINGLETON.BoxesOpened += 1;
            InGameAchievementManager.SINGLETON.BoxOpened();
            LevelManager.SINGLETON.DronLauncher.ResetTimer();
            LevelManager.SINGLETON.SocialButtons.SubmitLeaderboard();
            if (LevelManager.SINGLETON.SpecialDelivery)
            {
                // This increments after ChooseReward, so ChooseReward sees the count from before
                // this box.
                LevelManager.SINGLETON.BoxesDelivered++;
            }
        }
        _holdAnimator.Stop();
        _holdAnimator.gameObject.SetActive(false);
        FXPlayer.SINGLETON.StopSound((int)Constants.SoundInfo.AudioIndices.DronBox);
        if (!LevelManager.SINGLETON.SpecialDelivery)
        {
            _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(PressLabelTerm);
        }
        else if (LevelManager.SINGLETON.BoxesDelivered < LevelManager.SINGLETON.BoxesToDeliver - 1)
        {
            _nameLabel.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation(SpecialDeliveryCount), LevelManager.SINGLETON.BoxesToDeliver - 1 - LevelManager.SINGLETON.BoxesDelivered);
        }
        else
        {
            _nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(LastSpecialDeliveryBox);
        }
        _nameLabel.color = Color.white;
        // While the drone is disabled the box stays Dropped where it landed.
        if (!LevelManager.SINGLETON.DronDisabled)
        {
            this.ReturnToDron();
        }
        // The rate panel opens only when a delivery of more than one box has just reached its
        // total.
        if (LevelManager.SINGLETON.BoxesToDeliver > 1 && LevelManager.SINGLETON.BoxesDelivered == LevelManager.SINGLETON.BoxesToDeliver)
        {
            InterfaceV2.HUDManagerV2.SINGLETON.OpenPanel(InterfaceV2.HUDManagerV2.PanelType.RateMePanel, "SpecialDelivery");
        }
    }

    /// <summary>
    /// A weighted draw picks a randomValue in [0, maxOdd] and takes the first reward whose running
    /// sum of 1/InverseOdds is greater than it. E.g. with InverseOdds 2, 4, 4 and a draw of 0.6,
    /// the sums 0.5 then 0.75 select the second reward.
    /// </summary>
    private void ChooseReward(float maxOdd, List<InterfaceV2.Reward> rewards)
    {
        float randomValue = Random.Range(0, maxOdd);
        bool rewardChosen = false;
        float acummulativeOdd = 0;
        for (int i = 0; i < rewards.Count && !rewardChosen; i++)
        {
            acummulativeOdd += 1f / rewards[i].InverseOdds;
            if (randomValue < acummulativeOdd)
            {
                if (!LevelManager.SINGLETON.SpecialDelivery)
                {
                    // For unboxed premium coins, analytics gets the amount and the resulting
                    // premium total before the effect is applied.
                    if (rewards[i].PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumUnboxedCoin)
                    {
                        GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Box", (int)rewards[i].ModifierValue, LevelManager.SINGLETON.CurrentPremiumCoins + (int)rewards[i].ModifierValue);
                    }
                    // Outside a special delivery the effect gets Vector3.zero as its position; the
                    // special-delivery calls pass the box position and an extra true argument.
                    PowerUpManager.SINGLETON.ActivateEffect(rewards[i].PowerUpType, Vector3.zero, rewards[i].ModifierValue, rewards[i].CancelBonus, rewards[i].CountForTask, rewards[i].Duration, rewards[i].AvatarComment);
                }
                else
                {
                    // During a special delivery, the last two boxes replace the drawn reward with
                    // a MoneyBlastMini given 30 as its modifier value. With 5 to deliver, that
                    // means BoxesDelivered 3 (3 + 2 >= 5) and 4.
                    if (LevelManager.SINGLETON.BoxesDelivered + 2 >= LevelManager.SINGLETON.BoxesToDeliver)
                    {
                        PowerUpManager.SINGLETON.ActivateEffect(Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini, transform.position, 30, false, false, 0, false, true);
                    }
                    else
                    {
                        if (rewards[i].PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumUnboxedCoin)
                        {
                            GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Box", (int)rewards[i].ModifierValue, LevelManager.SINGLETON.CurrentPremiumCoins + (int)rewards[i].ModifierValue);
                        }
                        PowerUpManager.SINGLETON.ActivateEffect(rewards[i].PowerUpType, transform.position, rewards[i].ModifierValue, rewards[i].CancelBonus, rewards[i].CountForTask, rewards[i].Duration, rewards[i].AvatarComment, true);
                        // Coin particles go with money blasts and bill particles with premium-coin
                        // rewards, at the box position.
                        if (rewards[i].PowerUpType == Constants.GameplayInfo.PowerUpTypes.MoneyBlast || rewards[i].PowerUpType == Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini)
                        {
                            HUDManager.SINGLETON.PlayCoinParticlesAtPosition(this.transform.position);
                        }
                        else if (rewards[i].PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin || rewards[i].PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumUnboxedCoin)
                        {
                            HUDManager.SINGLETON.PlayBillParticlesAtPosition(this.transform.position);
                        }
                    }
                }
                rewardChosen = true;
            }
        }
        // This path is reached when the draw is not below the final sum, e.g. a draw of exactly
        // maxOdd or float rounding. The last reward in the list is granted then, with no
        // last-boxes replacement and no particles.
        if (!rewardChosen)
        {
            int lastOption = rewards.Count - 1;
            if (!LevelManager.SINGLETON.SpecialDelivery)
            {
                if (rewards[lastOption].PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumUnboxedCoin)
                {
                    GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Box", (int)rewards[lastOption].ModifierValue, LevelManager.SINGLETON.CurrentPremiumCoins + (int)rewards[lastOption].ModifierValue);
                }
                PowerUpManager.SINGLETON.ActivateEffect(rewards[lastOption].PowerUpType, Vector3.zero, rewards[lastOption].ModifierValue, rewards[lastOption].CancelBonus, rewards[lastOption].CountForTask, rewards[lastOption].Duration, rewards[lastOption].AvatarComment);
            }
            else
            {
                if (rewards[lastOption].PowerUpType == Constants.GameplayInfo.PowerUpTypes.EarnPremiumUnboxedCoin)
                {
                    GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent("Box", (int)rewards[lastOption].ModifierValue, LevelManager.SINGLETON.CurrentPremiumCoins + (int)rewards[lastOption].ModifierValue);
                }
                PowerUpManager.SINGLETON.ActivateEffect(rewards[lastOption].PowerUpType, transform.position, rewards[lastOption].ModifierValue, rewards[lastOption].CancelBonus, rewards[lastOption].CountForTask, rewards[lastOption].Duration, rewards[lastOption].AvatarComment, true);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _dron = null;
        _holdAnimator = null;
        NoPremiumRewardsList.Clear();
        NoPremiumRewardsList = null;
        _sprite = null;
    }
}
