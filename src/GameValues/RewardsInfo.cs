/*
 * Static reward tables, one List per named source. Every entry is an InterfaceV2.Reward built from
 * a power-up type, three floats, a description key and three bools, and Mails adds an int and two
 * ad types. Nothing in these classes chooses or applies a reward, so an entry's position and
 * column are all that give it meaning. Description keys follow the type throughout: MoneyBlast
 * uses Card1, EarnPremiumCoin Card2, TapMultiplier Card3 and IncreaseInvestment Card4. Empty keys
 * appear only in lists that leave every key empty.
 */
namespace GameValues {
    using System.Collections.Generic;
     /// <summary>
     /// readonly on each field fixes only the reference; the List objects are shared, and any
     /// caller can still change their contents.
     /// </summary>
     public static class RewardsInfo {
        /// <summary>
        /// Five EarnPremiumCoin entries whose amount grows by 2 per position, 2 × (index + 1), so
        /// index 0 gives 2 and index 4 gives 10; every other argument is zero, empty or false.
        /// </summary>
        public static readonly List<InterfaceV2.Reward> Daily = new List<InterfaceV2.Reward>() {
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 2f, 0f, 0f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 4f, 0f, 0f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 6f, 0f, 0f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 8f, 0f, 0f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 10f, 0f, 0f, string.Empty, false, false, false),
        };
        
        /// <summary>
        /// Six mixed entries whose fourth float never decreases (3, 3, 5, 10, 33, 100). Only
        /// IncreaseInvestment (300) and TapMultiplier (30) set the third float, and the first bool
        /// is true on each row. Three of the six are MoneyBlast, at 1800, 2700 and 18000.
        /// </summary>
        public static readonly List<InterfaceV2.Reward> CasinoStandard = new List<InterfaceV2.Reward>() {
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 1800f, 0f, 3f, "Cards/Card1Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 2700f, 0f, 3f, "Cards/Card1Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment, 18f, 300f, 5f, "Cards/Card4Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, 200f, 30f, 10f, "Cards/Card3Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 18000f, 0f, 33f, "Cards/Card1Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 35f, 0f, 100f, "Cards/Card2Description", true, false, false),
        };
        
        /// <summary>
        /// Same shape of fourth floats as CasinoStandard, here 3, 3, 3, 10, 33, 100. All six rows
        /// are EarnPremiumCoin with amounts rising 25, 35, 50, 80, 250, 500, each using the Card2
        /// key.
        /// </summary>
        public static readonly List<InterfaceV2.Reward> CasinoPremium = new List<InterfaceV2.Reward>() {
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 25f, 0f, 3f, "Cards/Card2Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 35f, 0f, 3f, "Cards/Card2Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 50f, 0f, 3f, "Cards/Card2Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 80f, 0f, 10f, "Cards/Card2Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 250f, 0f, 33f, "Cards/Card2Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 500f, 0f, 100f, "Cards/Card2Description", true, false, false),
        };
        
        /// <summary>
        /// Twelve rows in four blocks. MoneyBlastMini and MoneyBlast run from 50 to 200 and are the
        /// only rows with the second bool set. Two EarnPremiumUnboxedCoin rows follow.
        /// TapMultiplier and IncreaseInvestment, three rows each, share the fourth floats 16.66, 25
        /// and 40, with third floats 15 and 10. The third bool is set on four rows: MoneyBlastMini
        /// 100, both MoneyBlast rows and EarnPremiumUnboxedCoin 5. No row has a description key or
        /// the first bool.
        /// </summary>
        public static readonly List<InterfaceV2.Reward> DronBox = new List<InterfaceV2.Reward>() {
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini, 50f, 0f, 4.44f, string.Empty, false, true, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlastMini, 100f, 0f, 5.71f, string.Empty, false, true, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 150f, 0f, 8f, string.Empty, false, true, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 200f, 0f, 1.33f, string.Empty, false, true, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumUnboxedCoin, 1f, 0f, 7.14f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumUnboxedCoin, 5f, 0f, 100f, string.Empty, false, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, 20f, 15f, 16.66f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, 30f, 15f, 25f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, 50f, 15f, 40f, string.Empty, false, false, false),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment, 60f, 10f, 16.66f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment, 90f, 10f, 25f, string.Empty, false, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment, 120f, 10f, 40f, string.Empty, false, false, false),
        };
        
        /// <summary>
        /// Nineteen rows, all with the third bool set and a description key; the first bool is true
        /// only on the two MoneyBlast and three DecreaseMoney rows. DecreaseInvestment and
        /// DecreaseMoney amounts are at or below 0.5. The third float is nonzero only for
        /// TapMultiplier 20, IncreaseInvestment 120, AutoTap 30 and DecreaseInvestment 180. Rows
        /// can repeat a type and amount and differ only in the fourth float, as LoseInvestment 1
        /// does with 20 and 6.66, so find a row by position when editing it.
        /// </summary>
        public static readonly List<InterfaceV2.Reward> Cards = new List<InterfaceV2.Reward>() {
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 500f, 0f, 6.66f, "Cards/Card1Description", true, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 800f, 0f, 20f, "Cards/Card1Description", true, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 5f, 0f, 10f, "Cards/Card2Description", false, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, 50f, 20f, 6.66f, "Cards/Card3Description", false, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, 100f, 20f, 20f, "Cards/Card3Description", false, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment, 15f, 120f, 6.66f, "Cards/Card4Description", false, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment, 20f, 120f, 20f, "Cards/Card4Description", false, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.AutoTap, 60f, 30f, 6.66f, "2_0/AutoTapCardDescription", false, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.AutoTap, 100f, 30f, 20f, "2_0/AutoTapCardDescription", false, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.SpecialDelivery, 5f, 0f, 14.29f, "2_0/SpecialDeliveryCardDescription", false, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.SpecialDelivery, 10f, 0f, 33.33f, "2_0/SpecialDeliveryCardDescription", false, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.DecreaseInvestment, .5f, 180f, 5f, "Cards/Card7Description", false, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.DecreaseInvestment, 0f, 180f, 5f, "Cards/Card7Description", false, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.DecreaseMoney, .25f, 0f, 20f, "Cards/Card6Description", true, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.DecreaseMoney, .33f, 0f, 10f, "Cards/Card6Description", true, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.DecreaseMoney, .5f, 0f, 6.66f, "Cards/Card6Description", true, false, true),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.LoseInvestment, 1f, 0f, 20f, "Cards/Card8Description", false, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.LoseInvestment, 5f, 0f, 10f, "Cards/Card8Description", false, false, true),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.LoseInvestment, 1f, 0f, 6.66f, "Cards/Card8Description", false, false, true),
        };
        
        /// <summary>
        /// Ten rows in five same-type pairs, using the longer constructor. Every row passes the int
        /// 2 followed by AdTypes.Static and AdTypes.Video, sets the first bool and leaves the key
        /// empty. Within each pair the second row has both the larger amount and the larger fourth
        /// float, e.g. EarnPremiumCoin 5 with 22.22, then 15 with 200.
        /// </summary>
        public static readonly List<InterfaceV2.Reward> Mails = new List<InterfaceV2.Reward>() {
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 5f, 0f, 22.22f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 15f, 0f, 200f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, 70f, 20f, 5f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.TapMultiplier, 100f, 20f, 10f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment, 120f, 15f, 5f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.IncreaseInvestment, 160f, 15f, 10f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.AutoTap, 100f, 30f, 4.76f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.AutoTap, 120f, 30f, 9.09f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.SpecialDelivery, 5f, 0f, 40f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.SpecialDelivery, 10f, 0f, 200f, string.Empty, true, false, false, 2, 
                Constants.GameplayInfo.AdTypes.Static, Constants.GameplayInfo.AdTypes.Video),
        };
        
        /// <summary>
        /// All three values are below Mails.Count (10). Read as indexes into Mails they pick
        /// SpecialDelivery 5 (8), AutoTap 120 (7) and EarnPremiumCoin 15 (1), so reordering or
        /// shrinking Mails changes what they point at.
        /// </summary>
        public static readonly List<int> FirstMailsRewards = new List<int>() {8, 7, 1};
        
        /// <summary>
        /// Six rows in two blocks of three: EarnPremiumCoin 1, 2 and 3, each with fourth float 9,
        /// then MoneyBlast 250, 180 and 500 with fourth floats 2, 1 and 3. Unlike the casino lists,
        /// the MoneyBlast block is sorted by neither amount nor fourth float.
        /// </summary>
        public static readonly List<InterfaceV2.Reward> Tasks = new List<InterfaceV2.Reward>() {
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 1f, 0f, 9f, "Cards/Card2Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 2f, 0f, 9f, "Cards/Card2Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.EarnPremiumCoin, 3f, 0f, 9f, "Cards/Card2Description", true, false, false),
            
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 250f, 0f, 2f, "Cards/Card1Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 180f, 0f, 1f, "Cards/Card1Description", true, false, false),
            new InterfaceV2.Reward(Constants.GameplayInfo.PowerUpTypes.MoneyBlast, 500f, 0f, 3f, "Cards/Card1Description", true, false, false),
        };
    }
}
