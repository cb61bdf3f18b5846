/*
 * Mutable static tuning values; the three mail probabilities sum to 1 (0.5 + 0.3 + 0.2), so
 * changing one means adjusting another.
 */
using UnityEngine;

namespace GameValues {
    public static class OtherValues {
        public static float HoursForFullMails = 2f; 
        public static float GetOneMailProbability = 0.5f;
        public static float GetTwoMailsProbability = 0.3f;
        public static float GetThreeMailsProbability = 0.2f;
        
        public static float ResetGameBonusPerLevel = 0.4054054f;
        public static float OldResetGameBonus = 20f;  //Conversion from old pro coins
    }
}
