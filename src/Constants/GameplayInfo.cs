using System;

namespace Constants
{
    public static class GameplayInfo
    {
        /// <summary>
        /// Starts at 1: PowerUpManager keeps one template per type in this order and indexes it with
        /// (int)type - 1. POWER_UP_TERMS and PowerUpSprites are indexed with (int)type, so their
        /// entry 0 stands for no power-up.
        /// </summary>
        public enum PowerUpTypes
        {
            DecreaseInvestment = 1,
            DecreaseMoney,
            IncreaseInvestment,
            MoneyBlast,
            TapMultiplier,
            LoseInvestment,
            EarnPremiumCoin,
            EarnPremiumUnboxedCoin,
            MoneyBlastMini,
            AutoTap,
            SpecialDelivery
        }

        public enum InputState
        {
            Stopped,
            Normal,
            Fast
        }

        /// <summary>
        /// Reward.UnlockAdType/MultiplyAdType hold these as int; callers treat 0 as the video ad.
        /// </summary>
        public enum AdTypes
        {
            Video = 0,
            Static = 1
        }

        /// <summary>
        /// Slot machine sounds, clip indices passed straight to FXPlayer.PlaySound.
        /// </summary>
        public static class SoundTypes
        {
            public const int Slots = (int)SoundInfo.AudioIndices.SlotsLever;
            public const int DrumLoop = (int)SoundInfo.AudioIndices.SlotsDrumLoop;
        }

        public static readonly string[] POWER_UP_TERMS =
        {
            string.Empty,
            "PowerUps/DecreaseInvestment",
            "PowerUps/DecreaseMoney",
            "PowerUps/IncreaseInvestment",
            "PowerUps/MoneyBlast",
            "PowerUps/TapMultiplier",
            "PowerUps/LoseInvestment",
            "PowerUps/EarnPremiumCoin",
            "PowerUps/EarnPremiumUnboxedCoin",
            "PowerUps/MoneyBlastMini",
            "PowerUps/AutoTap",
            "PowerUps/SpecialDelivery"
        };

        public static readonly string[] PowerUpSprites =
        {
            string.Empty,
            "icon_DecreaseInvestment",
            "icon_DecreaseMoney",
            "icon_IncreaseInvestment",
            "icon_MoneyBlast",
            "icon_TapMultiplier",
            "icon_LoseInvestment",
            "icon_EarnPremiumCoin",
            "icon_EarnPremiumUnboxedCoin",
            "icon_MoneyBlastMini",
            "icon_AutoTap",
            "icon_SpecialDelivery"
        };

        /// <summary>
        /// Shortest absence that pays offline earnings (value picked: no caller implies one).
        /// </summary>
        public static readonly TimeSpan OFFLINE_EARNINGS_LOST_FOCUS_MIN_TIME = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Whether the banner ad is on screen; HeyzapBannerAdsManager sets it.
        /// </summary>
        public static bool BANNER_ACTIVE = false;

        /// <summary>
        /// A duration as a clock, whole seconds rounded up: 30 gives "0:30", 3725 gives "1:02:05".
        /// </summary>
        public static string GetTranslatedTime(float seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, Math.Ceiling(seconds)));
            if (time.TotalHours >= 1)
            {
                return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
            }
            return string.Format("{0}:{1:00}", time.Minutes, time.Seconds);
        }
    }
}
