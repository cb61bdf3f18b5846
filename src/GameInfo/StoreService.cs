using System.Collections.Generic;

namespace GameInfo
{
    public static class StoreService
    {
        public enum Elements
        {
            achievement_investor,
            achievement_make_it_rain,
            achievement_dealer,
            achievement_broke_the_game,
            achievement_youd_tap_that,
            achievement_tap_really_fast
        }

        /// <summary>
        /// Store (Google Play) achievement id of each element. Placeholders: the element's own name,
        /// not real store ids.
        /// </summary>
        public static readonly Dictionary<Elements, string> AndroidIDs = new Dictionary<Elements, string>();

        static StoreService()
        {
            foreach (Elements element in System.Enum.GetValues(typeof(Elements)))
            {
                AndroidIDs[element] = element.ToString();
            }
        }
    }
}
