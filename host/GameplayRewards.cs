// The Gameplay scene's rewards (see Gameplay.cs): the achievements panel with its row prefab and header button, the card
// panel with its cards and the launcher that deals them, the daily reward's claim button and the ready/skip buttons of the
// tap multiplier.
using InterfaceV2;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Achievements and cards are built first. The daily, ready and skip buttons then look up
	/// panels already under panels or sceneButtons by path, so each of those paths must exist.
	/// </summary>
	static partial void BuildRewards()
	{
		BuildAchievements();
		BuildCards();
		// The box's hold animation plays when the box is held; its end opens the box.
		sceneButtons.transform.Find("5Dron/Box/HoldSprite").GetComponent<EMSpriteAnimation>().enabled = true;
		GameObject daily = panels.transform.Find("24DailyRewardPanel/Content").gameObject;
		// The window tweener sits on the Content's parent, 24DailyRewardPanel itself.
		WindowTweener dailyWindow = daily.transform.parent.GetComponent<WindowTweener>();
		// Claim calls GiveDailyReward on hud first and then closes the window.
		UIButton claim = Button(Node("ClaimButton", daily), hud, "GiveDailyReward");
		claim.onClick.Add(Call(dailyWindow, "ClosePanel"));
		Label("Label", claim.gameObject, "Claim");
		ReadySkipPanel readySkip = panels.transform.Find("18ReadySkip").GetComponent<ReadySkipPanel>();
		// The ReadySkipPanel and its WindowTweener share the 18ReadySkip object, and the buttons
		// go under its Content.
		WindowTweener readySkipWindow = readySkip.GetComponent<WindowTweener>();
		GameObject readySkipContent = readySkip.transform.Find("Content").gameObject;
		// Ready calls ThrowPower, then closes the window.
		Button(Node("ReadyButton", readySkipContent), readySkip, "ThrowPower").onClick.Add(Call(readySkipWindow, "ClosePanel"));
		// Skip hides the panel through a window handler, whose reverse also lets the drone fly again in a special delivery.
		GameObject skip = Node("SkipButton", readySkipContent);
		WindowHandler skipHandler = Add<WindowHandler>(skip);
		skipHandler.WindowToShow = readySkipWindow;
		// Cancel runs before the handler's PlayReverse.
		Button(skip, readySkip, "Cancel").onClick.Add(Call(skipHandler, "PlayReverse"));
	}

	/// <summary>
	/// Builds the header button, the sliding panel and the row prefab, then hands the panel to hud2
	/// as _achievementsPanel.
	/// </summary>
	static void BuildAchievements()
	{
		GameObject button = Node("AchievementsButton", header);
		Add<UIButton>(button);
		// The header button opens AchievementsPanel through its listener's PanelType.
		Add<UIButtonListener>(button).PanelType = HUDManagerV2.PanelType.AchievementsPanel;
		AchievementsPanel achievements = Add<AchievementsPanel>(Node("AchievementsPanel", panels));
		achievements.MenuNameTerm = "Menu/Achievements";
		achievements.AchievementTitleTerm = "Achievements/Achievement{0}Title";
		GameObject window = Node("Window", achievements.gameObject);
		achievements.PanelTweenPosition = Add<TweenPosition>(window);
		achievements.PanelTweenPosition.enabled = false;
		achievements.PanelTweenPosition.duration = 0.3f;
		// The same window object serves as both the window's root and its element.
		achievements.PanelTweener = Window(window, window);
		Add<UITable>(Node("Table", window));
		PanelCloseButton(window, HUDManagerV2.PanelType.AchievementsPanel);
		achievements.ClaimStarEffect = Node("ClaimStarEffect", window);
		Add<UIPlayTween>(achievements.ClaimStarEffect);
		// The premium panel is a separate window under the achievements panel, with its own
		// Content.
		achievements.PremiumPanel = Window(Node("PremiumPanel", achievements.gameObject), "Content");

		GameObject row = Node("AchievementRow");
		Add<UIWidget>(row);
		AchievementTab tab = Add<AchievementTab>(row);
		tab.iconSprite = Add<UISprite>(Node("Icon", row));
		tab.NotificationIcon = Add<UISprite>(Node("Badge", row)).gameObject;
		tab.coinObject = Add<UISprite>(Node("Coin", row)).gameObject;
		tab.titleLabel = Label("TitleLabel", row);
		tab.descriptionLabel = Label("DescriptionLabel", row);
		// Five stars per row, each with its own scale tween that starts disabled and is added to
		// the tab's stars list in order.
		for (int i = 0; i < 5; i++)
		{
			UISprite star = Add<UISprite>(Node("Star" + i, row));
			Add<TweenScale>(star.gameObject).enabled = false;
			tab.stars.Add(star);
		}
		tab.StarOnSpriteName = "star_on";
		tab.StarOffSpriteName = "star_off";
		tab.ClaimButtonGameObject = Button(Node("ClaimButton", row), tab, "ClaimTierAchievement").gameObject;
		tab.ClaimBucksLabel = Label("BucksLabel", tab.ClaimButtonGameObject);
		tab.CompletedGameObject = Label("CompletedLabel", row, "Completed").gameObject;
		// The finished row becomes the panel's prefab.
		achievements.AchievementRowPrefab = PlayerLoop.MakePrefab(row);
		Set(hud2, "_achievementsPanel", achievements);
	}

	/// <summary>
	/// Configures the existing 4CardsPanel's content, deals three cards and hooks up the launcher,
	/// so each launch shows the panel and then randomizes the cards.
	/// </summary>
	static void BuildCards()
	{
		WindowTweener cardsWindow = panels.transform.Find("4CardsPanel").GetComponent<WindowTweener>();
		GameObject content = cardsWindow.transform.Find("Content").gameObject;
		CardSelectionPanel cards = Add<CardSelectionPanel>(content);
		cards.BackOfCardSpriteName = "card_back";
		// 5 is the price of revealing every card, and 10 is the price of a premium action.
		cards.PremiumRevealPrice = 5;
		cards.PremiumActionPrice = 10;
		cards.FreeUpgradeTerm = "Cards/FreeUpgrade";
		cards.FreeSkipTerm = "Cards/FreeSkip";
		cards.PremiumUpgradeTerm = "Cards/PremiumUpgrade";
		cards.PremiumSkipTerm = "Cards/PremiumSkip";
		cards.CardAtlas = Add<UIAtlas>(Node("CardAtlas", content));
		cards.PowerUpAtlas = Add<UIAtlas>(Node("PowerUpAtlas", content));
		cards.InvestmentAtlas = Add<UIAtlas>(Node("InvestmentAtlas", content));
		cards.InvestmentSpriteNamePrefix = "investment_";
		cards.SecondsToActivateRevealButton = 2f;
		// The no-video and not-enough windows are looked up under panels by name and must already
		// exist.
		cards.NoVideoAviablePanel = panels.transform.Find("NoVideoPanel").GetComponent<NoVideoAvaliablePanel>().noVideoAvaliablePanelWindowTweener;
		Transform notEnough = panels.transform.Find("12NotEnoughPremiumPanel");
		cards.NotEnoughPremiumPanel = notEnough.GetComponent<WindowTweener>();
		cards.NotEnoughPremiumLabel = notEnough.Find("DescriptionLabel").GetComponent<UILabelLocalizedWithValues>();
		GameObject particles = Node("CardParticles", content);
		cards.CardParticles = Add<ParticleSystem>(particles);
		Add<ParticleSystemRenderer>(particles);
		Add<SetRenderQueue>(particles);
		cards.GoodParticlesMaterial = new Material();
		cards.BadParticlesMaterial = new Material();

		GameObject deck = Node("2CardsPanel", content);
		Label("1DescriptionLabel", deck, "Pick a card");
		Node("2Line", deck);
		Node("3Line2", deck);
		Button(Node("RevealButton", deck), cards, "RevealAllCardsWithPremium");
		// Three cards; each card's reward sprite is added to the card object itself.
		for (int i = 0; i < 3; i++)
		{
			GameObject card = Node("Card" + i, deck);
			Add<Card>(card).RewardSprite = Add<UISprite>(card);
		}
		GameObject consumible = Node("ConsumiblePanel", deck);
		Label("EffectLabel", consumible);
		// The premium and free skip buttons call PremiumAction and FreeAction on the panel.
		Label("Label", Button(Node("0PremiumSkipButton", consumible), cards, "PremiumAction").gameObject);
		Label("Label", Button(Node("1FreeSkipButton", consumible), cards, "FreeAction").gameObject);
		GameObject confirm = Node("2ConfirmButton", consumible);
		Label("Label", confirm, "OK");
		WindowHandler close = Add<WindowHandler>(confirm);
		close.WindowToHide = cardsWindow;
		// OK calls ActivateEffect first, then the handler's PlayForward with false; that handler's
		// WindowToHide is the cards window.
		Button(confirm, cards, "ActivateEffect").onClick.Add(Call(close, "PlayForward", false));

		// The launcher is taken from levelObject. Its OnLaunch runs in the order added, so hud
		// shows the panel before the cards are randomized.
		CardSelectionLauncher launcher = levelObject.GetComponent<CardSelectionLauncher>();
		launcher.OnLaunch.Add(Call(hud, "ShowCardSelectionPanel"));
		launcher.OnLaunch.Add(Call(cards, "RandomizeCards"));
	}
}
