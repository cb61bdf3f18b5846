/*
 * Popup announcing an unlocked room element: OpenPanel shows its localized name in upper case and
 * its sprite, keeps the handler and opens the window. SwitchToElement then switches to that
 * element and closes the menu panel.
 */
using UnityEngine;

public class UnlockedElementPanel : MonoBehaviour
{
	private WindowTweener _tweener;

	private UILabel _elementNameLabel;

	private UISprite _elementSprite;

	private RoomElementHandler _roomElementHandler;

	private void Awake()
	{
		_tweener = base.GetComponent<WindowTweener>();
		// Expects children Background/NewItemLabel and Background/ItemSprite.
		_elementNameLabel = base.transform.Find("Background").Find("NewItemLabel").GetComponent<UILabel>();
		_elementSprite = base.transform.Find("Background").Find("ItemSprite").GetComponent<UISprite>();
	}

	public void OpenPanel(RoomElementHandler roomElementHandler)
	{
		_elementNameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(roomElementHandler.ElementNameTerm).ToUpper();
		_elementSprite.spriteName = roomElementHandler.SpriteName;
		// Marks the sprite as changed after the name swap, so the new sprite is drawn.
		_elementSprite.MarkAsChanged();
		_roomElementHandler = roomElementHandler;
		_tweener.OpenPanel();
	}

	public void SwitchToElement()
	{
		_roomElementHandler.SwitchElement();
		HUDManager.SINGLETON.CloseMenuPanel();
	}

	private void OnDestroy()
	{
		_tweener = null;
		_elementNameLabel = null;
		_elementSprite = null;
	}
}
