using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using I2.Loc;
using GameInfo.Achievements;
using static Constants.GameplayInfo;

namespace InterfaceV2 {
    public class SlotsTabFull : MonoBehaviour {
        public float LightsIdleDuration = 30;
        public float LightsSpinDuration = 5;

        public WindowTweener SlotsTweener;
        //Script de las marcas de la maquina (Standard y Premium)
        public UIPlayTween MachinePlayTween;
        public UIPlayTween MachineMarkerPlayTween;
        public UIPlayTween MachineMarkerTextPlayTween;
        public UIPlayTween MachineShadowPlayTween;
        public UIPlayTween MachineLeverPlayTween;
        public UIPlayTween SlotsBackgroundPlayTween;
        public UIPlayTween LightsPlayTween;
        public UISprite MachineSprite;
        public string StandardMachineSpriteName;
        public string PremiumMachineSpriteName;
        public UISprite MachineMarkerSprite;
        public string StandardMachineMarkerSpriteName;
        public string PremiumMachineMarkerSpriteName;
        public UISprite MachineLightsSprite;
        public string LightsStandardPrefix;
        public string LightsPremiumPrefix;
        public GameObject MachineBackLights;
        private float _lightsInterval = 0;
        public int StandardSpinCost = 10;
        public int StandardSpinX10Cost = 90;

        private int _standardSpins
        {
            get {
                return PlayerPrefs.GetInt("StandardSpins", 0);
            }
            set {
                PlayerPrefs.SetInt("StandardSpins", value);
				PlayerPrefs.Save();
            }
        }
        private int _premiumSpins
        {
            get {
                return PlayerPrefs.GetInt("PremiumSpins", 0);
            }
            set {
                PlayerPrefs.SetInt("PremiumSpins", value);
				PlayerPrefs.Save();
            }
        }
        public UILabel SlotSpinsNumberLabel;

        public bool IsPremiumSlot;

        //Botones
        public GameObject BackButtonGameObject;
        public GameObject CoinsGameObject;
        UILabel CoinsLabel;
        public GameObject PremiumCoinsGameObject;
        UILabel PremiumCoinsLabel;
        public GameObject PrizeButtonGameObject;
        public GameObject FreeStandardButtonGameObject;
        public GameObject FreeStandardLabelGameObject;
        public GameObject FreeSpinTextGameObject;
        public GameObject FreeSpinTimeGameObject;
        UILabel FreeSpinTimeLabel;
        public GameObject BuyStandardButtonGameObject;
        public GameObject BuyStandardX10ButtonGameObject;
        public GameObject BuyPremiumButtonGameObject;
        public  UILabel BuyPremiumButtonPriceLabel;
        public GameObject BuyPremiumX10ButtonGameObject;
        public UILabel BuyPremiumX10ButtonPriceLabel;
        public WindowTweener NotEnoughPremiumPanel;
        public UILabelLocalizedWithValues NotEnoughPremiumLabel;

        public GameObject TapToSpinGameObject;

        //Animación de las fichas
        public UIPlayTween MachineCarouselPlayTween;
        public UIGrid MachineCarouselGrid;
        private List<UISprite> _machineCarouselSprites;
        public int MachineCarouselItemHeight = 250;
        private Vector3 _originalCarouselY;
        #region Reward Panels
        public UISprite RewardItemSprite;
        public GameObject RewardTextTitle;
        public GameObject RewardTextDescription;
        public GameObject RewardTextTapToContinue;
        #endregion
        bool _freeSpin;
        bool _isSpinning;
        bool _rewardGiven;
        bool _finishedSpin;

        List<Reward> _prizeList;
        int _chosenRewardIndex;

        DateTime _lastDateFirstSpin;

        bool _initValues;

        void Awake()
        {
            List<Transform> carouselItems = MachineCarouselGrid.GetChildList();
            _machineCarouselSprites = new List<UISprite>();
            foreach (Transform carouselItem in carouselItems) {
                _machineCarouselSprites.Add(carouselItem.GetComponent<UISprite>());
            }
            FreeSpinTimeLabel = FreeSpinTimeGameObject.GetComponent<UILabel>();
            _originalCarouselY = MachineCarouselPlayTween.gameObject.transform.localPosition;
            PremiumCoinsLabel = PremiumCoinsGameObject.GetComponentInChildren<UILabel>();
            CoinsLabel = CoinsGameObject.GetComponentInChildren<UILabel>();
        }

        public void InitValues()
        {
            BuyPremiumButtonPriceLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspin);
            BuyPremiumX10ButtonPriceLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspinx10);
            _initValues = true;
        }

        public void UpdateCoinsLabel()
        {
            CoinsLabel.text = LevelManager.SINGLETON.CurrentMoney.ToString();
        }

        public void UpdatePremiumCoinsLabel()
        {
            PremiumCoinsLabel.text = LevelManager.SINGLETON.CurrentPremiumCoins.ToString();
        }

        #region Apertura / Cierre del panel 
        public void OpenStandardSlot()
        {
            IsPremiumSlot = false;
            OpenTab();
        }

        public void OpenPremiumSlot()
        {
            IsPremiumSlot = true;
            OpenTab();
        }

        private void OpenTab()
        {
            if (!_initValues) {
                InitValues();
            }
            PremiumCoinsLabel.text = LevelManager.SINGLETON.CurrentPremiumCoins.ToString();
            CoinsLabel.text = LevelManager.SINGLETON.CurrentMoney.ToString();
            _isSpinning = false;
            _finishedSpin = false;
            _rewardGiven = false;

            SlotsTweener.OpenPanel();

            MachineSprite.spriteName = IsPremiumSlot ? PremiumMachineSpriteName : StandardMachineSpriteName;
            MachineMarkerSprite.spriteName = IsPremiumSlot ? PremiumMachineMarkerSpriteName : StandardMachineMarkerSpriteName;
            MachineLightsSprite.spriteName = (IsPremiumSlot ? LightsPremiumPrefix : LightsStandardPrefix) + "1";

            MachinePlayTween.tweenGroup = 0;
            MachinePlayTween.gameObject.GetComponent<UISprite>().alpha = 1;
            MachineShadowPlayTween.tweenGroup = 0;
            MachinePlayTween.Play(true);
            MachineMarkerPlayTween.Play(true);
            MachineShadowPlayTween.Play(true);

            MachineCarouselGrid.gameObject.SetActive(true);

            BackButtonGameObject.SetActive( LevelManager.SINGLETON.IsTutorial ? false : true);
            PrizeButtonGameObject.SetActive(true);

            RewardItemSprite.gameObject.SetActive(false);
            RewardTextTitle.SetActive(false);
            RewardTextDescription.SetActive(false);
            RewardTextTapToContinue.SetActive(false);

            if (IsPremiumSlot)
            {
                PremiumCoinsGameObject.SetActive(true);
                CoinsGameObject.SetActive(false);
                FreeStandardButtonGameObject.SetActive(false);
                FreeSpinTextGameObject.SetActive(false);
                FreeSpinTimeGameObject.SetActive(false);
                BuyStandardButtonGameObject.SetActive(false);
                BuyStandardX10ButtonGameObject.SetActive(false);
                BuyPremiumButtonGameObject.SetActive(true);
                BuyPremiumX10ButtonGameObject.SetActive(true);
                SlotSpinsNumberLabel.text = "x" + _premiumSpins.ToString();
                TapToSpinGameObject.SetActive(_premiumSpins > 0);
            }
            else
            {
                PremiumCoinsGameObject.SetActive(!LevelManager.SINGLETON.IsTutorial);
                CoinsGameObject.SetActive(!LevelManager.SINGLETON.IsTutorial);
                FreeStandardButtonGameObject.SetActive(true);
                FreeStandardButtonGameObject.GetComponent<UIButton>().isEnabled = _freeSpin;
                FreeStandardLabelGameObject.SetActive(_freeSpin);
                FreeSpinTextGameObject.SetActive(!_freeSpin);
                FreeSpinTimeGameObject.SetActive(!_freeSpin);
                BuyStandardButtonGameObject.SetActive(true);
                BuyStandardX10ButtonGameObject.SetActive(true);
                BuyPremiumButtonGameObject.SetActive(false);
                BuyPremiumX10ButtonGameObject.SetActive(false);
                
                if (LevelManager.SINGLETON.IsTutorial) {
                    BuyStandardButtonGameObject.GetComponent<UIButton>().isEnabled = false;
                    BuyStandardX10ButtonGameObject.GetComponent<UIButton>().isEnabled=false;
                }
                else {
                    BuyStandardButtonGameObject.GetComponent<UIButton>().isEnabled=true;
                    BuyStandardX10ButtonGameObject.GetComponent<UIButton>().isEnabled=true;
                }
                SlotSpinsNumberLabel.text = "x"+_standardSpins.ToString();
                TapToSpinGameObject.SetActive(_standardSpins > 0);
            }

            _prizeList = IsPremiumSlot ? GameValues.RewardsInfo.CasinoPremium : GameValues.RewardsInfo.CasinoStandard;
            MachineCarouselPlayTween.gameObject.transform.localPosition = _originalCarouselY;
            _machineCarouselSprites[_machineCarouselSprites.Count - 1].spriteName = _prizeList[UnityEngine.Random.Range(0, _prizeList.Count)].SpriteName;
            _machineCarouselSprites[_machineCarouselSprites.Count - 1].keepAspectRatio = UIWidget.AspectRatioSource.Free;
            _machineCarouselSprites[_machineCarouselSprites.Count - 1].MakePixelPerfect();
            _machineCarouselSprites[_machineCarouselSprites.Count - 1].keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            _machineCarouselSprites[_machineCarouselSprites.Count - 1].height = MachineCarouselItemHeight;
            StartCoroutine(ChronoUpdater());

            _lightsInterval = 1f;
            // Started by name so that one lights loop runs at a time: a reopened machine or a spin
            // stops the running one first.
            StopCoroutine("LightsAnimator");
            StartCoroutine("LightsAnimator");
            MachineBackLights.GetComponent<TweenRotation>().duration = LightsIdleDuration;
        }

        private IEnumerator ChronoUpdater()
        {
            _lastDateFirstSpin = ProfileServer.SINGLETON.GameProgressInfo.CasinoUserSettings.LastFreeSpinDate;
            while ((_lastDateFirstSpin.AddHours(3) - DateTime.Now).TotalSeconds >= 1) {
                FreeSpinTimeLabel.text = string.Empty + (_lastDateFirstSpin.AddHours(3) - DateTime.Now).Hours.ToString("D2") + ":" + (_lastDateFirstSpin.AddHours(3) - DateTime.Now).Minutes.ToString("D2") + ":" + (_lastDateFirstSpin.AddHours(3) - DateTime.Now).Seconds.ToString("D2");
                yield return new WaitForSeconds(1);
            }
            ActivateFreeSpin();
            LevelManager.SINGLETON.ActivateCasinoFirstSpinOfDay();
        }

        private IEnumerator LightsAnimator()
        {
            while (true)
            {
                MachineLightsSprite.spriteName = (IsPremiumSlot ? LightsPremiumPrefix : LightsStandardPrefix) + "1";
                yield return new WaitForSeconds(_lightsInterval);
                MachineLightsSprite.spriteName = (IsPremiumSlot ? LightsPremiumPrefix : LightsStandardPrefix) + "2";
                yield return new WaitForSeconds(_lightsInterval);
            }
        }
        #endregion
        #region Eventos de Pulsación
        public void BuyFreeSpin()
        {
            if (_freeSpin) {
                _freeSpin = false;
                LevelManager.SINGLETON.DeactivateCasinoFirstSpinOfDay();
                if (ProfileServer.SINGLETON.GameProgressInfo.GameSaved) {
                    HUDManagerV2.SINGLETON.OpenPanel(
                        HUDManagerV2.PanelType.RateMePanel, "FreeSpin");
                }
                StartSpin();
            }
        }

        public void BuyStandardSpin()
        {
            bool result = LevelManager.SINGLETON.BuyWithPremiumCoin(StandardSpinCost);
            if (result)
            {
                HUDManager.SINGLETON.AddBucksPiggyBank(2);
                StartStandardSpin();
            }else{
                int faltan = StandardSpinCost - LevelManager.SINGLETON.CurrentPremiumCoins;
                NotEnoughPremiumLabel.CopyToLabel(faltan.ToString());
                NotEnoughPremiumPanel.GetComponent<NotEnoughPremiumPanel>().RegisterActionToCallAfterPurchase(BuyStandardSpin);
                NotEnoughPremiumPanel.OpenPanel();
            }
        }

        private void StartStandardSpin()
        {
            GoogleAnalyticsServer.SINGLETON.SendInAppBucksEvent("Free-Spin", StandardSpinCost, LevelManager.SINGLETON.CurrentPremiumCoins);
            StartSpin();
        }

        public void BuyStandardSpinX10()
        {
            bool result = LevelManager.SINGLETON.BuyWithPremiumCoin(StandardSpinX10Cost);
            if (result)
            {
                HUDManager.SINGLETON.AddBucksPiggyBank(4);
                Add10StandardSpins();
            }else{
                int faltan = StandardSpinX10Cost - LevelManager.SINGLETON.CurrentPremiumCoins;
                NotEnoughPremiumLabel.CopyToLabel(faltan.ToString());
                NotEnoughPremiumPanel.GetComponent<NotEnoughPremiumPanel>().RegisterActionToCallAfterPurchase(BuyStandardSpinX10);
                NotEnoughPremiumPanel.OpenPanel();
            }
        }

        private void Add10StandardSpins()
        {
            GoogleAnalyticsServer.SINGLETON.SendInAppBucksEvent("Free-SpinX10", StandardSpinX10Cost, LevelManager.SINGLETON.CurrentPremiumCoins);
            AddSpins(10, false);
        }

        public void BuyPremiumSpin()
        {
            PurchasesServer.SINGLETON.RegisterPurchaseProcessSuccessful(PremiumSpinInAppPurchased);
            PurchasesServer.SINGLETON.RegisterPurchaseProcessError(PremiumSpinInAppError);
            LockButtons();
            PurchasesServer.SINGLETON.BuyOnlineProduct("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspin);
        }

        public void BuyPremiumSpinX10()
        {
            PurchasesServer.SINGLETON.RegisterPurchaseProcessSuccessful(PremiumSpinInAppPurchased);
            PurchasesServer.SINGLETON.RegisterPurchaseProcessError(PremiumSpinInAppError);
            LockButtons();
            PurchasesServer.SINGLETON.BuyOnlineProduct("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspinx10);
        }

        private void PremiumSpinInAppPurchased(string ProductID)
        {
            if (ProductID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspin)
            {
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PremiumSpinInAppPurchased);
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PremiumSpinInAppError);
                UnlockButtons();
                StartSpin();
            }else if (ProductID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.premiumspinx10)
            {
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PremiumSpinInAppPurchased);
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PremiumSpinInAppError);
                UnlockButtons();
                AddSpins(10, true);
                TapToSpinGameObject.SetActive(true);
            }
        }

        public void AddSpins(int numSpins, bool premiumType)
        {
            if(premiumType) {
                _premiumSpins += numSpins;
                SlotSpinsNumberLabel.text = "x"+_premiumSpins.ToString();
            }
            else {
                _standardSpins += numSpins;
                SlotSpinsNumberLabel.text = "x"+_standardSpins.ToString();
            }

            MachineMarkerTextPlayTween.Play(true);
            TapToSpinGameObject.SetActive(true);
        }

        private void PremiumSpinInAppError(string ProductID)
        {
            PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PremiumSpinInAppPurchased);
            PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PremiumSpinInAppError);
            UnlockButtons();
        }

        private void LockButtons()
        {
            BackButtonGameObject.GetComponent<UIButton>().isEnabled = false;
            PrizeButtonGameObject.GetComponent<UIButton>().isEnabled = false;
            BuyPremiumButtonGameObject.GetComponent<UIButton>().isEnabled = false;
            TapToSpinGameObject.GetComponentInChildren<UIButton>(true).isEnabled = false;
        }

        private void UnlockButtons()
        {
            BackButtonGameObject.GetComponent<UIButton>().isEnabled = true;
            PrizeButtonGameObject.GetComponent<UIButton>().isEnabled = true;
            BuyPremiumButtonGameObject.GetComponent<UIButton>().isEnabled = true;
            TapToSpinGameObject.GetComponentInChildren<UIButton>(true).isEnabled = true;
        }

        public void TryToStartSpin()
        {
            if (_isSpinning) {
                return;
            }

            if (IsPremiumSlot)
            {
                if(_premiumSpins > 0){
                    _premiumSpins--;
                    SlotSpinsNumberLabel.text = "x"+_premiumSpins.ToString();
                }
                else{
                    return;
                }
            }else{
                if(_standardSpins > 0){
                    _standardSpins--;
                    SlotSpinsNumberLabel.text = "x"+_standardSpins.ToString();
                }
                else{
                    return;
                }
            }
            StartSpin();
        }

        private void StartSpin()
        {
            TapToSpinGameObject.SetActive(false);
            _isSpinning = true;
            HideButtons();
            _chosenRewardIndex = ChooseReward(_prizeList);
            for (int i = 0; i < _machineCarouselSprites.Count - 1; i++) {
                if (i == 0) {
                    _machineCarouselSprites[i].spriteName = _prizeList[_chosenRewardIndex].SpriteName;
                } else {
                    _machineCarouselSprites[i].spriteName = _prizeList[UnityEngine.Random.Range(0, _prizeList.Count)].SpriteName;
                }
                _machineCarouselSprites[i].keepAspectRatio = UIWidget.AspectRatioSource.Free;
                _machineCarouselSprites[i].MakePixelPerfect();
                _machineCarouselSprites[i].keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                _machineCarouselSprites[i].height = MachineCarouselItemHeight;
            }
            
            SlotsBackgroundPlayTween.Play(true);
            LightsPlayTween.Play(true);
            MachineLeverPlayTween.Play(true);
            MachineCarouselPlayTween.Play(true);

            _lightsInterval = 0.13f;
            StopCoroutine("LightsAnimator");
            StartCoroutine("LightsAnimator");
            MachineBackLights.GetComponent<TweenRotation>().duration = LightsSpinDuration;

            if(IsPremiumSlot) {
                HUDManagerV2.SINGLETON.OpenPanel(
                        HUDManagerV2.PanelType.RateMePanel, "PremiumSpin");
            }

            FXPlayer.SINGLETON.PlaySound(MusicLibrary.Cutscenes.Lever, true);
        }

        private void HideButtons()
        {
            BackButtonGameObject.SetActive(false);
            PremiumCoinsGameObject.SetActive(false);
            CoinsGameObject.SetActive(false);
            PrizeButtonGameObject.SetActive(false);
            FreeStandardButtonGameObject.SetActive(false);
            BuyStandardButtonGameObject.SetActive(false);
            BuyStandardX10ButtonGameObject.SetActive(false);
            BuyPremiumButtonGameObject.SetActive(false);
            BuyPremiumX10ButtonGameObject.SetActive(false);
        }
        #endregion
        #region Reward Methods
        /// <summary>
        /// Choose a prize of the list according to the odds.
        /// </summary>
        /// <returns>Prize index of the list</returns>
        /// <param name="PrizeList">Prize list</param>
        private int ChooseReward (List<Reward> PrizeList)
        {
            //Total de "peso" de las probabilidades
            float odds = 0;
            for (int i = 0; i < PrizeList.Count; i++) {
                if (PrizeList[i].InverseOdds <= 0) {
                    Debug.LogError("Hay una probabilidad de los premios que vale 0!!!");
                }
                odds += 1.0f / PrizeList[i].InverseOdds;
            }
            //Saco un valor random entre 0 y el total de odds
            float random = UnityEngine.Random.Range(0, odds);
            bool found = false;
            float currentComparation = 0;
            int resultIndex = 0;
            for (int i = 0; i < PrizeList.Count && !found; i++) {
                currentComparation += 1.0f / PrizeList[i].InverseOdds;
                if (random < currentComparation) {
                    resultIndex = i;
                    found = true;
                }
            }
            if(!found) {
                resultIndex = PrizeList.Count-1;
            }
            //Que no salga un power up de investment si tengo el investment ya activado
            if(PowerUpManager.SINGLETON.IncreaseInvestmentDurationLeft > 0 &&
                 PrizeList[resultIndex].PowerUpType == PowerUpTypes.IncreaseInvestment) {
                return ChooseReward(PrizeList);
            }
            return resultIndex;
        }

        public void EndSpin()
        {
            FXPlayer.SINGLETON.StopSound(MusicLibrary.Cutscenes.Lever);
            MachineCarouselGrid.gameObject.SetActive(false);
            RewardItemSprite.gameObject.SetActive(true);
            RewardItemSprite.spriteName = _prizeList[_chosenRewardIndex].SpriteName;
            RewardItemSprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            RewardItemSprite.MakePixelPerfect();
            RewardItemSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            RewardItemSprite.height = MachineCarouselItemHeight;
            RewardItemSprite.transform.position = _machineCarouselSprites[0].gameObject.transform.position;
            RewardItemSprite.transform.localScale = _machineCarouselSprites[0].gameObject.transform.localScale;
            RewardItemSprite.GetComponent<TweenScale>().from = RewardItemSprite.transform.localScale;
            RewardItemSprite.GetComponent<UIPlayTween>().Play(true);
            StopAllCoroutines();
            MachinePlayTween.tweenGroup = 1;
            MachineShadowPlayTween.tweenGroup = 1;
            MachinePlayTween.Play(true);
            MachineShadowPlayTween.Play(true);

            RewardTextTitle.SetActive(true);
            RewardTextDescription.SetActive(true);
            RewardTextTapToContinue.SetActive(true);
            RewardTextTitle.GetComponent<UIPlayTween>().Play(true);
            RewardTextDescription.GetComponent<UIPlayTween>().Play(true);
            RewardTextTapToContinue.GetComponent<UIPlayTween>().Play(true);
            string description = LocalizationManager.GetTermTranslation(_prizeList[_chosenRewardIndex].EffectDescriptionTerm);
            switch (_prizeList[_chosenRewardIndex].PowerUpType) {
                case (PowerUpTypes.MoneyBlast):
                case (PowerUpTypes.MoneyBlastMini):
                    description = string.Format(description, _prizeList[_chosenRewardIndex].ModifierValue);
                    break;
                case (PowerUpTypes.EarnPremiumCoin):
                    description = string.Format(description, _prizeList[_chosenRewardIndex].ModifierValue);
                    break;
                case (PowerUpTypes.TapMultiplier):
                    description = string.Format(description, _prizeList[_chosenRewardIndex].ModifierValue, _prizeList[_chosenRewardIndex].Duration);
                    break;
                case (PowerUpTypes.IncreaseInvestment):
                    description = string.Format(description, _prizeList[_chosenRewardIndex].ModifierValue, GetTranslatedTime(_prizeList[_chosenRewardIndex].Duration));
                    break;
                default:
                    break;
            }
            RewardTextDescription.GetComponent<UILabel>().text = description;
        }

        public void RewardShown()
        {
            _finishedSpin = true;
        }

        public void BackgroundTap()
        {
            if (_finishedSpin && !_rewardGiven)
            {
                _rewardGiven = true;
                ActivateReward();
                if (LevelManager.SINGLETON.IsTutorial) {
                    LevelManager.SINGLETON.TutorialController.ExecuteNextStep();
                    HUDManager.SINGLETON.CloseMenuPanel();
                    CloseTab();
                } else if (_prizeList[_chosenRewardIndex].PowerUpType == PowerUpTypes.TapMultiplier) {
                    //Si nos ganamos el boost que cierre la máquina no más
                    CloseTab();
                } else {
                    OpenTab();
                }
            }
        }

        public void CloseTab()
        {
            SlotsTweener.ClosePanel();
        }
        
        #endregion
        
        public void ActivateFreeSpin()
        {
            _freeSpin = true;

            // activo el botón de spin gratis si la máquina estándar está abierta y sin girar
            if (SlotsTweener.IsOpen && !IsPremiumSlot && !_isSpinning) {
                FreeStandardButtonGameObject.GetComponent<UIButton>().isEnabled = true;
                FreeStandardLabelGameObject.SetActive(true);
                FreeSpinTextGameObject.SetActive(false);
                FreeSpinTimeGameObject.SetActive(false);
            }
        }

        private void ActivateReward()
        {
            if (_prizeList[_chosenRewardIndex].PowerUpType == PowerUpTypes.EarnPremiumCoin) {
            GoogleAnalyticsServer.SINGLETON.SendWinBucksEvent(IsPremiumSlot ? "PremiumSpin" : "StandardSpin", (int)_prizeList[_chosenRewardIndex].ModifierValue, LevelManager.SINGLETON.CurrentPremiumCoins + (int)_prizeList[_chosenRewardIndex].ModifierValue);
            }
            PowerUpManager.SINGLETON.ActivateEffect(_prizeList[_chosenRewardIndex].PowerUpType,
                                                    Vector3.zero,
                                                    _prizeList[_chosenRewardIndex].ModifierValue,
                                                    _prizeList[_chosenRewardIndex].CancelBonus,
                                                    _prizeList[_chosenRewardIndex].CountForTask,
                                                    _prizeList[_chosenRewardIndex].Duration,
                                                    avatarComment: true);
        }

        public void BuyMorePremium()
        {
            PurchasesServer.SINGLETON.RegisterPurchaseProcessSuccessful(PurchaseSuccess);
            PurchasesServer.SINGLETON.RegisterPurchaseProcessError(PurchaseError);
#if UNITY_EDITOR
            PurchaseSuccess("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack1);
#else
            PurchasesServer.SINGLETON.BuyOnlineProduct("com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack1);
#endif
        }

        private void PurchaseSuccess(string purchaseID)
        {
            if (purchaseID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack1) {
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PurchaseSuccess);
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PurchaseError);
            }
        }

        private void PurchaseError(string purchaseID)
        {
            if(purchaseID == "com.alletro.burgerbillionaire." + GameInfo.InApps.Ids.buckspack1) {
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(PurchaseSuccess);
                PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(PurchaseError);
            }
        }

    }
}
