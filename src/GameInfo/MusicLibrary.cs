namespace GameInfo.Achievements
{
    /// <summary>
    /// Clip indices (Constants.SoundInfo.AudioIndices) named for the scenes that play them.
    /// </summary>
    public static class MusicLibrary
    {
        public static class Cutscenes
        {
            // Looped while the slot machine spins, stopped when it halts.
            public const int Lever = (int)Constants.SoundInfo.AudioIndices.SlotsDrumLoop;
        }
    }
}
