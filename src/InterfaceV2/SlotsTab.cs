/*
 * Runs one slot machine, either standard or premium. SpinPrize first pays for the spin with the
 * daily free spin or premium coins. A premium spin instead buys a store product whose success
 * callback starts the spin. ChangeSpriteCoroutine then cycles random prize sprites for a random
 * time while game flow is paused and input is blocked. ChooseReward draws a weighted prize and
 * OpenWinPanel shows or applies it. The total weight it draws against, _maximumOddNumber, is
 * summed once in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using Constants;
using I2.Loc;
using System.Collections;

namespace InterfaceV2
{
	public class SlotsTab : MonoBehaviour
	{
		#region PUBLIC ATTRIBUTES
        /// <summary>
        /// One possible prize; its draw weight is 1/InverseOdds, so an InverseOdds of 10 gives
        /// weight 0.1.
        /// </summary>
        [System.Serializable]
		public class CasinoPrize
		{
			public GameplayInfo.PowerUpTypes RewardType;
			public float ModifierValue;
			public string SpriteName;
			public int InverseOdds;
			public string EffectDescriptionTerm;
			public float PowerDuration;
			public bool CancelIncrease;
			public bool CountForTask;
        }
		public List<CasinoPrize> PrizeList;

		/// <summary>
		/// x is the shortest and y the longest spin time in seconds.
		/// </summary>
		public UnityEngine.Vector2 MinMaxTimeSpinning;
		public EMSpriteAnimation SpriteAnimation;
		/// <summary>
		/// Seconds between sprite changes, also subtracted from the remaining spin time at each
		/// step.
		/// </summary>
		public float TimeShowingSpriteWhileSpinning;

		public GameInfo.InApps.Ids PremiumSpinInAppProductName = GameInfo.InApps.Ids.premiumspin;
        public float SpinCost;
        public bool PremiumSpin;

		public UISprite PrizeSprite;
		public CasinoWinPanel WinPanel;

		public GameObject BuyButton;
		public UILabel BuyButtonLabel;
		public GameObject FreeButton;
        public GameObject BlockPanel;

		public WindowTweener NotEnoughPremiumPanel;
		public UILabelLocalizedWithValues NotEnoughPremiumLabel;

		/// <summary>
		/// Set from outside through FreeSpin and consumed by BuySpin.
		/// </summary>
		private bool _freeSpin;
		public bool FreeSpin { get { return _freeSpin; } set { _freeSpin = value; } }

		private float _timeLeftSpinning;
		private float _maximumOddNumber;

        /// <summary>
        /// The reward animation is given four tween durations before it is switched off.
        /// </summary>
        private const int REWARD_TWEEN_COUNT = 4;
        private TweenScale _priceRewardAnimation;

		#endregion

		#region MONOBEHAVIOUR METHODS

        void Awake()
        {
            // PrizeSprite must carry a TweenScale, or InitValues and the reward animation fail.
            _priceRewardAnimation = PrizeSprite.GetComponent<TweenScale>();	
        }
		
		void Start ()
		{
			// Weights are summed once: InverseOdds of 2, 4 and 4 give 0.5 + 0.25 + 0.25 = 1.
			for (int indexPrize = 0; indexPrize < PrizeList.Count; ++indexPrize)
				_maximumOddNumber += 1f / PrizeList[indexPrize].InverseOdds;


			if (PremiumSpin)
			{
				BuyButtonLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspin);
			}
		}

		#endregion


		#region PUBLIC METHODS

		public void InitValues()
		{
            // Returns the reward tween to its start scale and stops it so a previous win's
            // animation does not carry over.
            _priceRewardAnimation.ResetToBeginning();
            _priceRewardAnimation.transform.localScale = _priceRewardAnimation.from;
            _priceRewardAnimation.enabled = false;

            // A standard slot swaps its buy and free buttons by the free-spin flag, while a
            // premium slot always shows its store price.
            if (!PremiumSpin)
			{
				BuyButton.SetActive(!_freeSpin);
				FreeButton.SetActive(_freeSpin);
			}
			if (PremiumSpin)
			{
				BuyButtonLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspin);
			}
			SpriteAnimation.enabled = false;
		}

		public void SpinPrize()
		{
		    // BuySpin always returns false for a premium spin, so a premium spin starts only from
		    // PremiumSpinInAppPurchased.
		    if (BuySpin())
		    {
                if (!PremiumSpin)
                    FXPlayer.SINGLETON.PlaySound(GameplayInfo.SoundTypes.Slots, false);
		        // Buttons are refreshed after BuySpin because a free spin clears _freeSpin, which
		        // brings the buy button back.
		        if (!PremiumSpin)
		        {
		            BuyButton.SetActive(!_freeSpin);
		            FreeButton.SetActive(_freeSpin);
		        }

				FXPlayer.SINGLETON.PlaySound(GameplayInfo.SoundTypes.DrumLoop, true);
				LaunchChangeSpriteCoroutine();
			}
		}

		#endregion

	
		#region PRIVATE METHODS

		private void LaunchChangeSpriteCoroutine()
		{
			// The spin length is drawn between the two configured bounds.
			_timeLeftSpinning = Random.Range(MinMaxTimeSpinning.x, MinMaxTimeSpinning.y);
			StartCoroutine(ChangeSpriteCoroutine());
		}

		private IEnumerator ChangeSpriteCoroutine()
		{
            BlockPanel.SetActive(true);
            // The pause task covers the whole spin, and BlockPanel stops input until the result is
            // picked.
            LevelManager.GameFlow.AddPauseTask(LevelManager.GameFlow.PauseTasks.CasinoSpining);

			SpriteAnimation.enabled = true;

			// With 3 seconds left and a 0.5 step, six waits each change the sprite; the loop ends
			// only if the step is positive.
			while (_timeLeftSpinning > 0f)
			{
				yield return new WaitForSeconds(TimeShowingSpriteWhileSpinning);
				_timeLeftSpinning -= TimeShowingSpriteWhileSpinning;

                PrizeSprite.spriteName = PrizeList[Random.Range(0, PrizeList.Count)].SpriteName;
			}

            BlockPanel.SetActive(false);

		    // The chosen prize's sprite replaces the last random one shown during the spin.
		    ChooseReward();

			FXPlayer.SINGLETON.StopSound(GameplayInfo.SoundTypes.DrumLoop);
			// The reward animation runs in its own coroutine, so the pause task is removed right
			// away rather than when the animation ends.
			StartCoroutine(PrizeRewardAnimation());

            LevelManager.GameFlow.RemovePauseTask(LevelManager.GameFlow.PauseTasks.CasinoSpining);
		}

        private void ChooseReward()
        {
            // With weights 0.5, 0.25 and 0.25, a draw of 0.6 passes 0.5 and first falls below the
            // running sum at 0.75, picking index 1.
            float randomNumber = Random.Range(0f, _maximumOddNumber);
            bool found = false;
            float accumulatedOdd = 0;
            int finalPrizeIndex = 0;

            for (int indexPrize = 0; indexPrize < PrizeList.Count && !found; ++indexPrize)
            {
                accumulatedOdd += 1f / PrizeList[indexPrize].InverseOdds;

                if (randomNumber < accumulatedOdd)
                {
                    finalPrizeIndex = indexPrize;
                    found = true;
                }
            }
            // A draw at or past the final sum matches no prize and falls back to the last one.
            if (!found)
                finalPrizeIndex = PrizeList.Count - 1;

            // While an investment increase is still running, an IncreaseInvestment result is
            // dropped and a fresh draw is made through recursion.
            if (PowerUpManager.SINGLETON.IncreaseInvestmentDurationLeft > 0f && PrizeList[finalPrizeIndex].RewardType == Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment)
            {
                ChooseReward();
            }
            else
            {
                PrizeSprite.spriteName = PrizeList[finalPrizeIndex].SpriteName;
                OpenWinPanel(finalPrizeIndex);
            }
        }

		private bool BuySpin()
		{
			// Registers both store callbacks before buying so the result of this purchase reaches
			// them.
			if (PremiumSpin)
			{
				// Both callbacks remove themselves when the purchase succeeds or fails.
				PurchasesServer.SINGLETON.RegisterPurchaseProcessSuccessful(PremiumSpinInAppPurchased);
				PurchasesServer.SINGLETON.RegisterPurchaseProcessError(PremiumSpinInAppError);
				PurchasesServer.SINGLETON.BuyOnlineProduct("com.alletro.burgerbillionaire." + PremiumSpinInAppProductName);
				return false;
			}

			// Consumes the free spin and tells LevelManager the day's first spin is used.
			if (_freeSpin)
			{
				_freeSpin = false;
				LevelManager.SINGLETON.DeactivateCasinoFirstSpinOfDay();
				return true;
			}
			
			// Otherwise pays SpinCost, truncated to int, in premium coins. On failure the
			// shortfall is shown: a cost of 10 with 4 coins shows "6".
			bool result = LevelManager.SINGLETON.BuyWithPremiumCoin((int)SpinCost);
			if (!result)
			{
				int missingPremiumCoin = (int)SpinCost - LevelManager.SINGLETON.CurrentPremiumCoins;
				NotEnoughPremiumLabel.CopyToLabel(missingPremiumCoin.ToString());
				NotEnoughPremiumPanel.OpenPanel();
			}
			else
			{
				GoogleAnalyticsServer.SINGLETON.SendInAppBucksEvent("Free-Spin", (int)SpinCost, LevelManager.SINGLETON.CurrentPremiumCoins);
			}
			return result;
		}

        private IEnumerator PrizeRewardAnimation()
        {
            _priceRewardAnimation.PlayForward();

            // Waits four times the tween duration before stopping both animations.
            yield return new WaitForSeconds(_priceRewardAnimation.duration * REWARD_TWEEN_COUNT);

            _priceRewardAnimation.enabled = false;
            SpriteAnimation.enabled = false;
        }
        
        private void PremiumSpinInAppPurchased(string ProductID)
		{
			// Callbacks for other products are ignored, so both stay registered until the matching
			// product succeeds or any error arrives.
			if (ProductID == "com.alletro.burgerbillionaire." + PremiumSpinInAppProductName)
			{
				PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PremiumSpinInAppPurchased);
				PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PremiumSpinInAppError);

				FXPlayer.SINGLETON.PlaySound(GameplayInfo.SoundTypes.DrumLoop, true);
				LaunchChangeSpriteCoroutine();
			}
		}

		/// <summary>
		/// Any purchase error removes both callbacks without spinning.
		/// </summary>
		private void PremiumSpinInAppError(string ProductID)
		{
			PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PremiumSpinInAppPurchased);
			PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PremiumSpinInAppError);
		}

		private void OpenWinPanel(int index)
		{
			// The translated term is used as a format string whose arguments depend on the reward
			// type; other types use the text as it is.
			string translation = 
				LocalizationManager.GetTermTranslation	(PrizeList[index].EffectDescriptionTerm);
			switch (PrizeList[index].RewardType)
			{
				case GameplayInfo.PowerUpTypes.MoneyBlast:
				case GameplayInfo.PowerUpTypes.MoneyBlastMini:
					translation = string.Format(
						translation, PrizeList[index].ModifierValue);
					break;
				case GameplayInfo.PowerUpTypes.EarnPremiumCoin:
					translation = string.Format(translation, PrizeList[index].ModifierValue);
					break;
				case GameplayInfo.PowerUpTypes.TapMultiplier:
                    translation = string.Format(
						translation, PrizeList[index].ModifierValue,
                        PrizeList[index].PowerDuration);
					break;
				case GameplayInfo.PowerUpTypes.IncreaseInvestment:
					// The investment duration is passed through GetTranslatedTime, while the tap
					// multiplier passes its raw duration.
					translation = string.Format(translation, PrizeList[index].ModifierValue, GameplayInfo.GetTranslatedTime(PrizeList[index].PowerDuration));
					break;
				default:
					break;
			}
		    SlotsTab.CasinoPrize finalPrize = PrizeList[index];
            // Tap multiplier prizes are applied at once through PowerUpManager; every other prize
            // goes to the win panel with the sprite's atlas and its text.
            if (finalPrize.RewardType != GameplayInfo.PowerUpTypes.TapMultiplier)
		    {
		        WinPanel.OpenPanel(finalPrize, PrizeSprite.atlas, translation);
            }
            else
            {
                PowerUpManager.SINGLETON.ActivateEffect(
                    finalPrize.RewardType, Vector3.zero,
                    finalPrize.ModifierValue, finalPrize.CancelIncrease,
                    finalPrize.CountForTask, finalPrize.PowerDuration,
                    true, false, true);
            }
		}
		#endregion
	}
}
