// The Gameplay scene's settings (see Gameplay.cs): the settings window (music, sound and notification toggles, feedback
// mail, rating) opened from the menu bar, and the windows it opens: language, credits, metrics and the debug helpers; the
// rate-me prompt; and the avatar panel and the room's UI (GameplayAvatarRoom.cs), which need the UI Root.
using InterfaceV2;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildSettings()
	{
		BuildAvatarPanel();
		BuildRoomUi();
		RateMePanel rateMe = BuildRateMe();
		// The menu's buttons mute the drone when they open it; closing it brings the drone back and announces the room
		// items that purchases made in the menu unlocked.
		LevelManager level = levelObject.GetComponent<LevelManager>();
		foreach (UIButton button in hud.HUDButtons)
			if (button.onClick.Exists(d => d.target == hud.MovingPanel && d.methodName == "Open")) button.onClick.Add(Call(level, "OnOpenMainMenu"));
		hud.CloseMenuButton.onClick.Add(Call(level, "OnReturnToGameplay"));

		GameObject settingsObject = Node("SettingsPanel", panels);
		WindowTweener settingsWindow = Window(settingsObject, "Content");
		GameObject content = settingsWindow.ElementList[0].gameObject;
		SettingsPanel settings = Add<SettingsPanel>(settingsObject);
		settingsWindow.OnOpen.Add(Call(settings, "UpdateValues"));
		(settings.MusicSpriteOn, settings.MusicSpriteOff) = Toggle(content, "MusicButton", settings, "ToggleMusic");
		(settings.SoundSpriteOn, settings.SoundSpriteOff) = Toggle(content, "SoundButton", settings, "ToggleSound");
		(settings.NotifSpriteOn, settings.NotifSpriteOff) = Toggle(content, "NotifButton", settings, "ToggleNotif");
		settings.RestoreButton = Node("RestoreButton", content);
		settings.VersionLabel = Label("VersionLabel", content);
		Button(Node("MailButton", content), settings, "SendMail");
		Button(Node("RateButton", content), rateMe, "OpenRateUs").onClick.Add(Call(rateMe, "RateFromSettings"));
		Button(Node("CloseButton", content), settingsWindow, "ClosePanel");
		hud.HUDButtons.Add(Button(Node("SettingsButton", menuButtons), settingsWindow, "OpenPanel"));

		WindowTweener language = SettingsWindow("LanguagePanel", content);
		Add<LanguagePanel>(language.gameObject);
		foreach (var (name, languageName, text) in new[] { ("EnglishButton", "English (United States)", "English"), ("SpanishButton", "Spanish (Spain)", "Español") })
		{
			GameObject go = Node(name, language.ElementList[0].gameObject);
			ChangeLanguageButton change = Add<ChangeLanguageButton>(go);
			change.Language = languageName;
			change.Background = Add<UISprite>(go);
			Label("Label", go, text);
			Button(go, change, "ChangeLanguage");
		}

		WindowTweener credits = SettingsWindow("CreditsPanel", content);
		GameObject table = Node("Table", credits.ElementList[0].gameObject);
		Add<UITable>(table);
		Add<CreditsPanelTable>(table);

		WindowTweener metricsWindow = SettingsWindow("MetricsPanel", content);
		MetricsPanel metrics = Add<MetricsPanel>(metricsWindow.gameObject);
		string[] units = { "Thousand", "Million", "Billion", "Trillion", "Quadrillion", "Quintillion", "Sextillion", "Septillion", "Octillion" };
		for (int i = 0; i < units.Length; i++)
		{
			GameObject row = Node("Row" + i, metricsWindow.ElementList[0].gameObject);
			metrics.Terms.Add("Metrics/" + units[i]);
			metrics.leftLabels.Add(Label("Left", row));
			metrics.rightLabels.Add(Label("Right", row));
		}

		WindowTweener debug = SettingsWindow("DebugPanel", content);
		GameObject debugContent = debug.ElementList[0].gameObject;
		DebugAnimations animations = Add<DebugAnimations>(debug.gameObject);
		foreach (string state in new[] { "Idle", "IdleTurned", "Normal", "Fast" }) Button(Node(state + "Button", debugContent), animations, "Set" + state);
		Button(Node("LanguageButton", debugContent), Add<DebugLanguage>(debug.gameObject), "SwitchLanguage");
		Add<DebugCoinsOnGameplay>(Label("CoinsLabel", debugContent).gameObject);
		Add<DebugMoney>(debug.gameObject);
		LoadScene avatarScene = Add<LoadScene>(Node("AvatarCreationButton", debugContent));
		avatarScene.SceneName = "AvatarCreation";
		Button(avatarScene.gameObject, avatarScene, "LoadDefinedScene");
	}

	/// <summary>A toggle button under parent calling the settings' method, with its On and Off marks (labels).</summary>
	static (GameObject, GameObject) Toggle(GameObject parent, string name, SettingsPanel settings, string method)
	{
		GameObject go = Node(name, parent);
		Button(go, settings, method);
		return (Label("On", go, "on").gameObject, Label("Off", go, "off").gameObject);
	}

	/// <summary>A window under panels with a Content and its CloseButton, opened by a button of the same name (…Button) under opener.</summary>
	static WindowTweener SettingsWindow(string name, GameObject opener)
	{
		WindowTweener window = Window(Node(name, panels), "Content");
		Button(Node("CloseButton", window.ElementList[0].gameObject), window, "ClosePanel");
		Button(Node(name.Replace("Panel", "Button"), opener), window, "OpenPanel");
		return window;
	}

	/// <summary>The rate-me prompt: its main question, then the rating or the feedback panel, each scaled and faded in.</summary>
	static RateMePanel BuildRateMe()
	{
		GameObject go = Node("RateMePanel", panels);
		RateMePanel rateMe = Add<RateMePanel>(go);
		rateMe.MenuNameTerm = "Menu/RateMe";
		foreach (string part in new[] { "MainPanel", "FeedbackPanel", "RatingPanel" })
		{
			GameObject partObject = Node(part, go);
			Add<UIPanel>(partObject).alpha = 0f;
			partObject.transform.localScale = Vector3.zero;
			TweenScale scale = Add<TweenScale>(partObject);
			(scale.from, scale.to, scale.duration, scale.enabled) = (Vector3.zero, Vector3.one, 0.3f, false);
			TweenAlpha fade = Add<TweenAlpha>(partObject);
			(fade.from, fade.to, fade.duration, fade.enabled) = (0f, 1f, 0.3f, false);
			Set(rateMe, part, partObject);
		}
		// Each answer ends the showing (the panel's open flag is cleared, the state machine postpones or completes).
		(string parent, string name, string[] calls)[] buttons =
		{
			("MainPanel", "YesButton", new[] { "CloseMainPanel", "OpenRatingPanel" }),
			("MainPanel", "NoButton", new[] { "CloseMainPanel", "OpenFeedbackPanel" }),
			("RatingPanel", "RateButton", new[] { "Rate", "CloseRatingPanel", "ClosePanel" }),
			("RatingPanel", "LaterButton", new[] { "CloseRatingPanelAnalytic", "CloseRatingPanel", "ClosePanel" }),
			("FeedbackPanel", "SendButton", new[] { "Feedback", "CloseFeedbackPanel", "ClosePanel" }),
			("FeedbackPanel", "NoThanksButton", new[] { "CloseFeedbackPanelAnalytic", "CloseFeedbackPanel", "ClosePanel" }),
		};
		foreach (var b in buttons)
		{
			UIButton button = Button(Node(b.name, go.transform.Find(b.parent).gameObject), null, null);
			foreach (string call in b.calls) button.onClick.Add(Call(rateMe, call));
		}
		Set(hud2, "_rateMePanel", rateMe);
		return rateMe;
	}
}
