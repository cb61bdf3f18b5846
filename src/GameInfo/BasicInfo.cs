namespace GameInfo
{
    public static class BasicInfo
    {
        /// <summary>
        /// Publisher account a build is made for; it picks the support address and the social
        /// buttons.
        /// </summary>
        public enum Account
        {
            AlleTro,
            Wellanor,
            Dradarel,
            JalviTra
        }

        // The account whose prefix this build's products carry (InApps.Prefix).
        public static Account account = Account.AlleTro;
    }
}
