using UnityEngine;

namespace Constants
{
    public static class PaywallConstantInfo
    {
        /// <summary>
        /// Prefix of the paywall I2 terms, as the fixed ones read ("2_6/PaywallReward").
        /// </summary>
        public const string I2LocPaywallPrefix = "2_6/";

        /// <summary>
        /// One company stage per tier edge: PaywallItem.PaywallLevel n goes from entry n to n + 1.
        /// </summary>
        public static readonly string[] PaywallCompanyNames = { "PaywallStartup", "PaywallMediana", "PaywallGranEmpresa", "PaywallInternacional", "PaywallMultinacional" };
        public static readonly string[] PaywalllItemSpriteNames = { "paywall_Startup", "paywall_Mediana", "paywall_GranEmpresa", "paywall_Internacional", "paywall_Multinacional" };

        /// <summary>
        /// Indexed by PaywallItemInfo.AdType; the same icons MessageTab shows for its ads.
        /// </summary>
        public static readonly string[] PaywalllItemAdTypeSpriteNames = { "icon_AdsVideo", "icon_AdsStatic" };

        public enum PaywallItemAdType
        {
            INCENTIVIZED = 0,
            STATIC = 1
        }

        /// <summary>
        /// Colour of the reward panel sections not reached yet (reached ones are green).
        /// </summary>
        public static readonly Color SectionUnlocked = new Color(0.5f, 0.5f, 0.5f, 1f);
    }
}
