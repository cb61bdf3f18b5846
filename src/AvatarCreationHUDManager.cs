/*
 * Singleton HUD for the avatar creation screen. In Awake it finds its money label, premium coin
 * label and name input under fixed child paths. In Start it fills them from the persistent
 * gameplay data and the saved avatar name. The public update methods rewrite the labels with new
 * values.
 */
using UnityEngine;

public class AvatarCreationHUDManager : MonoBehaviour {

    private static AvatarCreationHUDManager _instance = null;
    private UILabel _totalMoneyLabel;
    private UILabel _premiumCoinsLabel;
    private UIInput _nameInput;

    public static AvatarCreationHUDManager SINGLETON
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// The first instance becomes SINGLETON; a later instance destroys its own GameObject, and the
    /// widget lookups below still run for it.
    /// </summary>
    void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        
        Transform header = transform.Find("GameplayHUD").Find("Header");
        _totalMoneyLabel = header.Find("CurrentMoney").GetChild(0).GetComponent<UILabel>();
        _premiumCoinsLabel = header.Find("PremiumCoins").GetChild(0).GetComponent<UILabel>();
        _nameInput = transform.Find("AvatarPanel").Find("NameInput").GetComponent<UIInput>();
    }

    void Start()
    {
        UpdateTotalMoney(PersistentGameplayData.SINGLETON.CurrentMoney);
        UpdatePremiumCoins(PersistentGameplayData.SINGLETON.CurrentPremiumCoins);
        _nameInput.value = ProfileServer.SINGLETON.GameProgressInfo.AvatarUserSettings.Name;
    }

    public void UpdateTotalMoney(Money totalMoney)
    {
        // Uses an implicit conversion from Money to string for the label text.
        _totalMoneyLabel.text = totalMoney;
    }

    public void UpdatePremiumCoins(int quantity)
    {
        // Starting with string.Empty makes each + a string concatenation, so 25 becomes "25$".
        _premiumCoinsLabel.text = string.Empty + quantity + "$";
    }

    void OnDestroy()
    {
        _totalMoneyLabel = null;
        _premiumCoinsLabel = null;
        _nameInput = null;
    }
}
