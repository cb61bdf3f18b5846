using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the room decorations: the RoomElement children in TypeID order (ElementList), their level
/// and shown state, and which buyable items the player owns. ItemsBought marks an owned item;
/// ItemsBoughtWithPremium marks one obtained in the game (bucks or a reward), which a store that
/// reports the product as not owned must not take away.
/// </summary>
public class RoomController : MonoBehaviour
{
    /// <summary>
    /// Index into ElementList. The same list as Constants.RoomInfo.RoomElementIndices, which the
    /// room buttons pass as int, so every value is taken from there.
    /// </summary>
    public enum RoomElementIndices
    {
        Floor1 = (int)Constants.RoomInfo.RoomElementIndices.Floor1,
        Gnome = (int)Constants.RoomInfo.RoomElementIndices.Gnome,
        Goose = (int)Constants.RoomInfo.RoomElementIndices.Goose,
        RabbitPaw = (int)Constants.RoomInfo.RoomElementIndices.RabbitPaw,
        FourLeafClover = (int)Constants.RoomInfo.RoomElementIndices.FourLeafClover,
        Pet = (int)Constants.RoomInfo.RoomElementIndices.Pet,
        Parrot = (int)Constants.RoomInfo.RoomElementIndices.Parrot
    }

    // Number of buyable items (Constants.RoomInfo.BuyableElementIndices: pets, lucky items, rooms).
    private const int BUYABLE_ITEMS = 15;

    public List<RoomElement> ElementList = new List<RoomElement>();
    public List<bool> ItemsBought = new List<bool>();
    public List<bool> ItemsBoughtWithPremium = new List<bool>();

    public AnimationCurve SwitchAnimationCurve;
    public float SwitchAnimationDuration = 1f;

    // State of each element before any profile is applied, for a new game and a reset.
    private List<bool> _defaultShown = new List<bool>();
    private List<int> _defaultLevels = new List<int>();

    void Awake()
    {
        if (ElementList.Count == 0)
        {
            ElementList.AddRange(GetComponentsInChildren<RoomElement>(true));
            ElementList.Sort(RoomElement.Compare);
        }
        foreach (RoomElement element in ElementList)
        {
            _defaultShown.Add(element.Show);
            _defaultLevels.Add(element.CurrentLevel);
            element.InitializeAnimationParameters(SwitchAnimationCurve, SwitchAnimationDuration);
        }
        Resize(ItemsBought, BUYABLE_ITEMS);
        Resize(ItemsBoughtWithPremium, BUYABLE_ITEMS);
    }

    public RoomElement GetElement(int typeId)
    {
        return ElementList[typeId];
    }

    public int GetElementLevel(int typeId)
    {
        return ElementList[typeId].CurrentLevel;
    }

    public bool IsItemShown(int typeId, int level)
    {
        return ElementList[typeId].Show && ElementList[typeId].CurrentLevel == level;
    }

    /// <summary>
    /// Shows the element at that level; when it already shows that level and can be removed, it is
    /// switched off instead. A change plays the shrink-and-grow animation.
    /// </summary>
    public void SetElementLevelOrSwitch(int typeId, int level)
    {
        RoomElement element = ElementList[typeId];
        if (element.Show && element.CurrentLevel == level)
        {
            if (!element.CanBeRemoved)
            {
                return;
            }
            element.Show = false;
        }
        else
        {
            element.Show = true;
            element.CurrentLevel = level;
        }

        element.StartAnimation();
    }

    public void LoadSettings()
    {
        RoomSettings settings = ProfileServer.SINGLETON.GameProgressInfo.RoomSettings;
        for (int i = 0; i < ElementList.Count; i++)
        {
            ElementList[i].CurrentLevel = i < settings.ElementLevels.Count ? settings.ElementLevels[i] : _defaultLevels[i];
            ElementList[i].SetShowWithNoAnim(i < settings.ElementsShown.Count ? settings.ElementsShown[i] : _defaultShown[i]);
        }
        for (int i = 0; i < BUYABLE_ITEMS; i++)
        {
            ItemsBought[i] = i < settings.ElementsBought.Count && settings.ElementsBought[i];
            ItemsBoughtWithPremium[i] = i < settings.ElementsBoughtWithPremium.Count && settings.ElementsBoughtWithPremium[i];
        }
    }

    public void SaveSettings()
    {
        RoomSettings settings = ProfileServer.SINGLETON.GameProgressInfo.RoomSettings;
        settings.ElementLevels.Clear();
        settings.ElementsShown.Clear();
        foreach (RoomElement element in ElementList)
        {
            settings.ElementLevels.Add(element.CurrentLevel);
            settings.ElementsShown.Add(element.Show);
        }
        // Saved up to the last owned item, so an empty ElementsBought means nothing is owned
        // (PurchasesServer.HasBoughtInApp reads it so).
        settings.ElementsBought.Clear();
        settings.ElementsBought.AddRange(ItemsBought.GetRange(0, ItemsBought.LastIndexOf(true) + 1));
        settings.ElementsBoughtWithPremium.Clear();
        settings.ElementsBoughtWithPremium.AddRange(ItemsBoughtWithPremium.GetRange(0, ItemsBoughtWithPremium.LastIndexOf(true) + 1));
    }

    /// <summary>
    /// A game reset puts every decoration back to its starting state; owned items stay owned.
    /// </summary>
    public void ResetRoom()
    {
        for (int i = 0; i < ElementList.Count; i++)
        {
            ElementList[i].CurrentLevel = _defaultLevels[i];
            ElementList[i].SetShowWithNoAnim(_defaultShown[i]);
        }
    }

    private static void Resize(List<bool> list, int count)
    {
        while (list.Count < count)
        {
            list.Add(false);
        }
    }
}
