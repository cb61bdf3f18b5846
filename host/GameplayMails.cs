// The Gameplay scene's mail inbox (see Gameplay.cs): the messages scene button with its badge, the messages panel with its
// mail row prefab, and the multiply and confirm dialogs of a claimed mail.
using InterfaceV2;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The badge is made right after the scene button because the messages panel takes it as its
	/// notification icon. The two dialogs are built after the panel and attached to it, and the
	/// panel goes into hud2 last, once fully wired.
	/// </summary>
	static partial void BuildMails()
	{
		SceneElement button = SceneButton("MessagesButton", UIButtonListener.Mode.Open, HUDManagerV2.PanelType.MessagePanel);
		// Handed to hud2 under the member name _messagesButton.
		Set(hud2, "_messagesButton", button);
		GameObject badge = Node("Badge", button.gameObject);
		// The badge's scale tween starts disabled; the notification play tween added to the same
		// object drives it.
		Add<TweenScale>(badge).enabled = false;

		GameObject panelObject = Node("MessagesPanel", panels);
		MessagesPanel messages = Add<MessagesPanel>(panelObject);
		messages.MenuNameTerm = "Menu/Messages";
		messages.NotificationIconObject = badge;
		messages.NotificationIconTweener = Add<UIPlayTween>(badge);
		messages.NotificationIconLabel = Label("Count", badge);
		GameObject window = Node("Window", panelObject);
		messages.PanelMovingTweener = window;
		// The window slides with a 0.3 s TweenPosition that starts disabled; PanelMovingTweener is
		// that same window object.
		messages.PanelTweenPosition = Add<TweenPosition>(window);
		messages.PanelTweenPosition.enabled = false;
		messages.PanelTweenPosition.duration = 0.3f;
		messages.PanelTweener = Window(panelObject, window);
		messages.MessagesPanelHeader = Label("HeaderLabel", window);
		messages.MessagesPanelClippingPanel = Node("Clipping", window);
		Add<UITable>(Node("Table", messages.MessagesPanelClippingPanel));
		messages.MessagesPanelNoMessage = Label("NoMessagesLabel", window, "No mail").gameObject;
		messages.MessagesPanelNoConnection = Label("NoConnectionLabel", window, "No connection").gameObject;
		PanelCloseButton(window, HUDManagerV2.PanelType.MessagePanel);
		messages.MessageRowPrefab = MessageRow();

		// A claimed mail with a multiplier first offers to multiply it by watching a video; the confirm dialog grants it.
		GameObject multiplyObject = Node("MultiplyPowerUpPanel", panels);
		MultiplyPowerUpPanel multiply = Add<MultiplyPowerUpPanel>(multiplyObject);
		WindowTweener multiplyWindow = Window(multiplyObject, "Content");
		GameObject content = multiplyWindow.ElementList[0].gameObject;
		multiply.PowerUpName = Label("NameLabel", content);
		multiply.PowerUpSprite = Add<UISprite>(Node("Sprite", content));
		multiply.PowerUpMultiplier = Label("MultiplierLabel", content);
		multiply.DirectEffectWidget = Node("DirectEffect", content);
		multiply.DirectEffectLabel = Label("Label", multiply.DirectEffectWidget);
		multiply.TimeEffectWidget = Node("TimeEffect", content);
		multiply.ModifierEffectLabel = Label("ModifierLabel", multiply.TimeEffectWidget);
		multiply.TimeEffectLabel = Label("TimeLabel", multiply.TimeEffectWidget);
		GameObject watch = Node("WatchButton", content);
		multiply.AdIcon = Add<UISprite>(Node("AdIcon", watch));
		// The multiply dialog's watch button calls WatchVideo on the messages panel, not on the
		// dialog.
		Button(watch, messages, "WatchVideo");
		// Claim calls ThrowReward first and then closes the dialog, because click callbacks run in
		// the order they were added.
		Button(Node("ClaimButton", content), multiply, "ThrowReward").onClick.Add(Call(multiplyWindow, "ClosePanel"));
		messages.MultiplyPowerUpPanel = multiply;

		GameObject confirmObject = Node("ConfirmPowerUpPanel", panels);
		ConfirmPowerUpPanel confirm = Add<ConfirmPowerUpPanel>(confirmObject);
		confirm.TextColor = Color.white;
		// Plain text is white, and multiplied values use green.
		confirm.MultipliedTextColor = Color.green;
		WindowTweener confirmWindow = Window(confirmObject, "Content");
		// The content variable is reused for the confirm dialog's first element.
		content = confirmWindow.ElementList[0].gameObject;
		confirm.PowerUpName = Label("NameLabel", content);
		confirm.PowerUpSprite = Add<UISprite>(Node("Sprite", content));
		confirm.DirectEffectWidget = Node("DirectEffect", content);
		confirm.DirectEffectLabel = Label("Label", confirm.DirectEffectWidget);
		confirm.TimeEffectWidget = Node("TimeEffect", content);
		confirm.ModifierEffectLabel = Label("ModifierLabel", confirm.TimeEffectWidget);
		confirm.TimeEffectLabel = Label("TimeLabel", confirm.TimeEffectWidget);
		// Same order as the multiply dialog: the reward is granted first, then the window closes.
		Button(Node("ClaimButton", content), confirm, "ThrowReward").onClick.Add(Call(confirmWindow, "ClosePanel"));
		messages.ConfirmPowerUpPanel = confirm;
		Set(hud2, "_messagesPanel", messages);
	}

	/// <summary>A mail row: envelope, sender, text and reward icon; unread it offers the ad that opens it, read the claim.</summary>
	static GameObject MessageRow()
	{
		// Made with no parent and turned into a prefab at the end.
		GameObject row = Node("MessageRow");
		Add<UIWidget>(row);
		// The row's fade tween starts disabled; TweenersPlayer on the same object plays it.
		Add<TweenAlpha>(row).enabled = false;
		MessageTab tab = Add<MessageTab>(row);
		tab.TweenersPlayer = Add<UIPlayTween>(row);
		tab.EnvelopeIconClosed = Add<UISprite>(Node("EnvelopeClosed", row)).gameObject;
		tab.EnvelopeIconOpen = Add<UISprite>(Node("EnvelopeOpen", row)).gameObject;
		tab.FromLabel = Label("FromLabel", row);
		tab.LoreLabel = Label("LoreLabel", row);
		tab.PowerupIcon = Add<UISprite>(Node("PowerupIcon", row));
		// Both button groups are built. Unread holds the ad watch button, Read holds the claim
		// button, and Remove sits outside both.
		tab.UnreadStateButtons = Node("Unread", row);
		GameObject watch = Node("WatchButton", tab.UnreadStateButtons);
		tab.AdIcon = Add<UISprite>(Node("AdIcon", watch));
		Button(watch, tab, "WatchVideo");
		tab.ReadStateButtons = Node("Read", row);
		Button(Node("ClaimButton", tab.ReadStateButtons), tab, "Claim");
		Button(Node("RemoveButton", row), tab, "Remove");
		return PlayerLoop.MakePrefab(row);
	}
}
