/*
 * Holds the game's fixed achievement catalogue as static data: two enums and a list of 45
 * achievement objects, built before the class is first used. Each entry is created by the subclass
 * of InGameAchievementBase that fits its InGameAchievementType, with an identifier string, two
 * integers and then two or more lists. In every entry the second integer equals the length of each
 * list that follows, and the lists line up index by index. The first 25 entries cover one
 * investment each, the remaining 20 are general achievements, and ACHIEVEMENT_COUNT mirrors that
 * total.
 */
using System.Collections.Generic;

namespace Constants
{
    /// <summary>
    /// Infos about achievements
    /// </summary>
    public static class AchievementInfo
    {
        /// <summary>
        /// Class of achievement
        /// How the achievement works
        /// </summary>
        public enum InGameAchievementClasses
        {
            /// <summary>
            /// Members take implicit values from 0 in declaration order, so inserting one shifts
            /// every later value. In AchievementList, the InGameAchievementIntList entries carry
            /// the types TapCount, InvestmentOfflineIncome, PremiumEarned, EveryInvestment,
            /// BoxOpened, LoseInvestment and RoomNoInvestment.
            /// </summary>
            IntList,
            GameReset,
            MoneyEarned,
            RoomNoInvestment,
            TapSpeed,
            UpgradePick,
            /// <summary>
            /// Both limit classes take an extra int list after their float list, and the room-limit
            /// one also takes a list of bools, as Achievement18 and Achievement20 show.
            /// </summary>
            UpgradePickRoomLimit,
            UpgradePickTapLimit
        }

        /// <summary>
        /// The type of achievement.
        /// Tells us which achievement to look for.
        /// </summary>
        public enum InGameAchievementType
        {
            /// <summary>
            /// Implicit values run from 0 to 13 in this order, so reordering changes them.
            /// BuyInvestment is the type of the first 25 entries, all built as
            /// InGameAchievementInvestments.
            /// </summary>
            BuyInvestment,
            InvestmentOfflineIncome,
            EveryInvestment,
            LoseInvestment,
            BoxOpened,
            PremiumEarned,
            /// <summary>
            /// TapCount is used only by Achievement02, with three steps pairing {3, 5, 30} with
            /// {50000, 100000, 300000}.
            /// </summary>
            TapCount,
            /// <summary>
            /// MoneyEarned is the type of seven entries. Achievement05 has a single Money(999.999f,
            /// 9). Achievement10 to Achievement16 all use a first Money argument of 1, with the
            /// second argument climbing from 3 to 9.
            /// </summary>
            MoneyEarned,
            TapSpeed,
            /// <summary>
            /// UpgradePick is used only by Achievement01, whose float list is {5, 10, 75}; the
            /// value 75 also appears in the float lists of the tap-limit, room-limit and game-reset
            /// entries.
            /// </summary>
            UpgradePick,
            UpgradePickTapLimit,
            UpgradePickRoomLimit,
            /// <summary>
            /// GameReset is used only by Achievement19, with three steps whose float list holds 75
            /// at every step.
            /// </summary>
            GameReset,
            RoomNoInvestment
        }

        /// <summary>
        /// Equals the number of entries in AchievementList, 25 investment entries plus 20 others;
        /// adding or removing an entry breaks that match unless this value changes too.
        /// </summary>
        public const int ACHIEVEMENT_COUNT = 45;
        /// <summary>
        /// In the investment entries the third list is always {1, 5, 10, 25, 50}, and the second
        /// list repeats the number in the identifier minus one, so Investment_7 holds 6 five times.
        /// The first list rises in steps of 1 for Investment_1 to 10, steps of 2 for 11 to 20 and
        /// steps of 3 for 21 to 25, ending at 5, 10 and 15. The first integer is 0 except for
        /// Investment_23, 24 and 25, which use 2, 3 and 5.
        /// </summary>
        public static List<InGameAchievementBase> AchievementList = new List<InGameAchievementBase>()
        {
				// investments
			new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_1",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 0, 0, 0, 0, 0},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_2",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 1, 1, 1, 1, 1},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_3",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 2, 2, 2, 2, 2},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_4",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 3, 3, 3, 3, 3},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_5",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 4, 4, 4, 4, 4},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_6",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 5, 5, 5, 5, 5},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_7",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 6, 6, 6, 6, 6},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_8",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 7, 7, 7, 7, 7},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_9",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 8, 8, 8, 8, 8},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_10",0,5,new List<int>() {1, 2, 3, 4, 5},new List<int>() { 9, 9, 9, 9, 9},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_11",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 10, 10, 10, 10, 10},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_12",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 11, 11, 11, 11, 11},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_13",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 12, 12, 12, 12, 12},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_14",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 13, 13, 13, 13, 13},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_15",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 14, 14, 14, 14, 14},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_16",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 15, 15, 15, 15, 15},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_17",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 16, 16, 16, 16, 16},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_18",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 17, 17, 17, 17, 17},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_19",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 18, 18, 18, 18, 18},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_20",0,5,new List<int>() {2, 4, 6, 8, 10},new List<int>() { 19, 19, 19, 19, 19},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_21",0,5,new List<int>() {3, 6, 9, 12, 15},new List<int>() { 20, 20, 20, 20, 20},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_22",0,5,new List<int>() {3, 6, 9, 12, 15},new List<int>() { 21, 21, 21, 21, 21},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_23",2,5,new List<int>() {3, 6, 9, 12, 15},new List<int>() { 22, 22, 22, 22, 22},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_24",3,5,new List<int>() {3, 6, 9, 12, 15},new List<int>() { 23, 23, 23, 23, 23},new List<int>() {1, 5, 10, 25, 50}),
            new InGameAchievementInvestments(InGameAchievementType.BuyInvestment,"Investment_25",5,5,new List<int>() {3, 6, 9, 12, 15}, new List<int>() { 24, 24, 24, 24, 24},new List<int>() {1, 5, 10, 25, 50}),

             //Achievements
			new InGameAchievementUpgradePick(InGameAchievementType.UpgradePick,"Achievement01",0,3,new List<int>{3,5,30},new List<float>{5,10,75}),
            new InGameAchievementIntList(InGameAchievementType.TapCount,"Achievement02",5,3,new List<int>{3,5,30},new List<int>{50000,100000,300000}),
            new InGameAchievementTapSpeed(InGameAchievementType.TapSpeed,"Achievement03",0,1,new List<int>{2},new List<int>{20},new List<float>{1.0f}),
            new InGameAchievementIntList(InGameAchievementType.InvestmentOfflineIncome,"Achievement04",0,1,new List<int>{150},new List<int>{5}),
            new InGameAchievementMoneyEarned(InGameAchievementType.MoneyEarned,"Achievement05",5,1,new List<int>{25},new List<Money>{new Money(999.999f,9)}),
            new InGameAchievementIntList(InGameAchievementType.PremiumEarned,"Achievement06",0,5,new List<int>{2,4,6,8,10},new List<int>{25,50,100,200,500}),
            new InGameAchievementIntList(InGameAchievementType.EveryInvestment,"Achievement07",5,5,new List<int>{10,15,20,25,30},new List<int>{1,5,10,25,50}),
            new InGameAchievementIntList(InGameAchievementType.BoxOpened,"Achievement08",5,3,new List<int>{5,10,15},new List<int>{200,1000,2000}),
            new InGameAchievementIntList(InGameAchievementType.LoseInvestment,"Achievement09",0,1,new List<int>{50},new List<int>{5}),
            new InGameAchievementMoneyEarned(InGameAchievementType.MoneyEarned,"Achievement10",0,1,new List<int>{1},new List<Money>{new Money(1,3)}),
            new InGameAchievementMoneyEarned(InGameAchievementType.MoneyEarned,"Achievement11",0,1,new List<int>{2},new List<Money>{new Money(1,4)}),
            new InGameAchievementMoneyEarned(InGameAchievementType.MoneyEarned,"Achievement12",0,1,new List<int>{5},new List<Money>{new Money(1,5)}),
            new InGameAchievementMoneyEarned(InGameAchievementType.MoneyEarned,"Achievement13",0,1,new List<int>{5},new List<Money>{new Money(1,6)}),
            new InGameAchievementMoneyEarned(InGameAchievementType.MoneyEarned,"Achievement14",0,1,new List<int>{5},new List<Money>{new Money(1,7)}),
            new InGameAchievementMoneyEarned(InGameAchievementType.MoneyEarned,"Achievement15",0,1,new List<int>{10},new List<Money>{new Money(1,8)}),
            new InGameAchievementMoneyEarned(InGameAchievementType.MoneyEarned,"Achievement16",0,1,new List<int>{10},new List<Money>{new Money(1,9)}),
            new InGameAchievementIntList(InGameAchievementType.RoomNoInvestment,"Achievement17",5,1,new List<int>{100},new List<int>{2}),
            new InGameAchievementUpgradePickTapLimit(InGameAchievementType.UpgradePickTapLimit,"Achievement18",5,1,new List<int>{100},new List<float>{75},new List<int>{50}),
            new InGameAchievementGameReset(InGameAchievementType.GameReset,"Achievement19",5,3,new List<int>{50,100,150},new List<int>{1,3,5},new List<float>{75,75,75}),
            new InGameAchievementUpgradePickRoomLimit(InGameAchievementType.UpgradePickRoomLimit,"Achievement20",5,1,new List<int>{10},new List<float>{75},new List<int>{0},new List<bool>{false}),
        };
    }
}
