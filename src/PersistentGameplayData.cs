/// <summary>
/// Carries the two currencies between scenes: LevelManager.SaveGame writes them and the avatar
/// creation scene shows them. Until the first save of a run they hold the saved profile's values.
/// </summary>
public class PersistentGameplayData
{
    private static PersistentGameplayData _instance = null;

    public static PersistentGameplayData SINGLETON
    {
        get
        {
            if (_instance == null)
            {
                GameProgressInfo profile = ProfileServer.SINGLETON.GameProgressInfo;
                _instance = new PersistentGameplayData();
                _instance.CurrentMoney = new Money(profile.PlayerMoneyQuantity, profile.PlayerMoneyLevel);
                _instance.CurrentPremiumCoins = profile.PremiumCoinsQuantity;
            }
            return _instance;
        }
    }

    public Money CurrentMoney;
    public int CurrentPremiumCoins;
}
