using System;

namespace Constants
{
    public static class SoundInfo
    {
        /// <summary>
        /// One member per clip in SoundServer.Clips, in load order; those no code names
        /// (WindowOpen, WindowClose, ButtonBuy, Coin, Achievement) are for inspector fields
        /// (WindowTweenerSFX, PlaySFX).
        /// </summary>
        public enum AudioIndices
        {
            BGM1,           // 0 background music
            BGM2,           // 1 tap-multiplier music
            UIButtonClick,  // 2
            ChaChing,       // 3 in-app reward
            DronBox,        // 4 drone box pressed
            BadSound,       // 5
            DronEngine,     // 6 drone flight loop
            DronPoof,       // 7 drone drops its box
            BuckCollect,    // 8
            CoinBlast,      // 9 coin blast power-up
            MailSpawn,      // 10
            SlotsLever,     // 11
            SlotsDrumLoop,  // 12
            WindowOpen,     // 13
            CardEffect,     // 14
            UnboxPremium,   // 15
            WindowClose,    // 16
            ButtonBuy,      // 17
            Tap,            // 18
            TaskComplete,   // 19
            Coin,           // 20
            Achievement,    // 21
            MiniCoinBlast   // 22
        }

        /// <summary>
        /// Resources path of each clip, same order as AudioIndices: "Sounds/" + member name.
        /// </summary>
        public static readonly string[] AUDIO_ROUTE_LIST = Array.ConvertAll(Enum.GetNames(typeof(AudioIndices)), name => "Sounds/" + name);
    }
}
