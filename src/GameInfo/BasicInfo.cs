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

        // This build's products are "com.alletro.burgerbillionaire.*" (InApps.Prefix).
        public static Account account = Account.AlleTro;
    }
}
