// The avatar, the room and the settings (jobs 35-41 and 49): avatar creation, language, sound and notification toggles,
// feedback mail and metrics, the rate-me prompt, menu navigation, room decoration and the debug helpers.
using System;
using System.Linq;
using InterfaceV2;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game, drives it with Run scripts or direct singleton calls, checks scene
/// nodes found by path, and ends with NoFaults. Language and rate-me settings are static, so they
/// are restored in finally blocks.
/// </summary>
public class AvatarSettingsTests : GameTest
{
	const string Avatar = "UI Root/AvatarPanel";
	/// <summary>
	/// Items and Swatches end with a slash, so a button name such as "03ElementButton" is appended
	/// directly.
	/// </summary>
	const string Items = Avatar + "/ElementsRow/ElementsPanel/ElementsTable/";
	const string Swatches = Avatar + "/ColorsRow/ColorsPanel/ColorsTable/";
	const string Panels = "UI Root/GameplayHUD/Panels/";
	const string Settings = Panels + "SettingsPanel/Content/";
	const string Rate = Panels + "RateMePanel/";
	const string RoomButtons = "UI Root/GameplayHUD/Menu/Panels/ImprovementsPanel/RoomElements/";

	/// <summary>
	/// Throws when the path is missing, because GetComponent is called on the null that Scenes.Find
	/// returns.
	/// </summary>
	static SpriteRenderer Part(string path) => Scenes.Find(path).GetComponent<SpriteRenderer>();
	/// <summary>
	/// The null-conditional gives null instead of throwing when no node has that path, so callers
	/// can assert a label is absent.
	/// </summary>
	static string Text(string path) => Scenes.Find(path)?.GetComponent<UILabel>().text;
	static void Type(string path, string text) => Scenes.Find(path).GetComponent<UIInput>().value = text;
	/// <summary>
	/// Exceptions are turned into strings so that a failure prints each one in full.
	/// </summary>
	static void NoFaults() => Assert.Empty(PlayerLoop.Exceptions.Select(e => e.ToString()));
	/// <summary>
	/// A panel's alpha is read as its visibility: 0 means hidden and 1 means shown.
	/// </summary>
	static float RateShown(string ratePart) => Scenes.Find(Rate + ratePart).GetComponent<UIPanel>().alpha;

	[Fact]
	public void AvatarLookNameAndGenderAreSavedAndShownAfterRestart()
	{
		StartPlaying();
		Run("click UI Root/GameplayHUD/MenuButtons/AvatarButton", "click " + Avatar + "/Sections/HatButton", "click " + Items + "03ElementButton",
			"click " + Avatar + "/Sections/HairButton", "click " + Swatches + "03ColorButton", "click " + Avatar + "/Header/GenderButton");
		Type(Avatar + "/NameInput", "Ana");
		// Quitting right after saving checks that the saved look survives the restart, not just
		// the open panel.
		Run("click " + Avatar + "/SaveButton", "quit");
		Assert.Null(Scenes.Find(Avatar));

		StartPlaying();
		Assert.Equal("hat2", Part("Avatar/Head/Hat").sprite.name);
		Assert.Equal("hair_female0", Part("Avatar/Head/Hair").sprite.name);
		Assert.Equal(new Color(0.6f, 0.4f, 0.2f), Part("Avatar/Head/Hair").color);
		Run("click UI Root/GameplayHUD/MenuButtons/AvatarButton");
		// The show command prints one "path: text" line per label under the given node.
		Assert.Equal("UI Root/AvatarPanel/NameInput/Label: Ana\nUI Root/AvatarPanel/Header/GenderButton/Female: ♀\n", Run("show " + Avatar));
		NoFaults();
	}

	[Fact]
	public void CancelDiscardsChangesAndAFemaleAvatarHasNoWhiskerSection()
	{
		StartPlaying(p => p.AvatarUserSettings.Name = "Bo");
		Run("click UI Root/GameplayHUD/MenuButtons/AvatarButton", "click " + Avatar + "/Sections/FaceButton", "click " + Items + "02ElementButton");
		Assert.Equal("whisker1", Part("Avatar/Head/Whisker").sprite.name);
		Type(Avatar + "/NameInput", "Cy");
		Run("click " + Avatar + "/CancelButton");
		// Cancelling drops the whisker chosen at 384 and keeps the name preset to Bo, not the
		// typed Cy.
		Assert.False(Part("Avatar/Head/Whisker").enabled);
		Assert.Equal("Bo", LevelManager.SINGLETON.Avatar.AvatarName);

		Run("click UI Root/GameplayHUD/MenuButtons/AvatarButton");
		Assert.Equal("Bo", Text(Avatar + "/NameInput/Label"));
		Run("click " + Avatar + "/Sections/FaceButton", "click " + Items + "02ElementButton", "click " + Avatar + "/Header/GenderButton");
		// In female mode the whisker is hidden and the Face section button is disabled.
		Assert.False(Part("Avatar/Head/Whisker").enabled);
		Assert.False(Scenes.Find(Avatar + "/Sections/FaceButton").GetComponent<UIButton>().isEnabled);
		Run("click " + Avatar + "/Sections/FaceButton", "click " + Items + "03ElementButton", "click " + Avatar + "/Header/GenderButton");
		// Switching back to male shows whisker1 again.
		Assert.Equal("whisker1", Part("Avatar/Head/Whisker").sprite.name);
		Run("click " + Avatar + "/CancelButton");
		NoFaults();
	}

	[Fact]
	public void TheOlderAvatarSceneShowsTheSavedCurrenciesAndNameAndGoesBack()
	{
		StartPlaying(p => { p.PremiumCoinsQuantity = 7; p.AvatarUserSettings.Name = "Di"; });
		UILabel odds = UnityEngine.Object.FindObjectOfType<SlotsPrizesPanel>().OddsTitleLabel;
		// The focus round trip comes before the debug route that loads the AvatarCreation scene.
		Run("focus off", "focus on", "click UI Root/GameplayHUD/MenuButtons/SettingsButton", "click " + Settings + "DebugButton",
			"click " + Panels + "DebugPanel/Content/AvatarCreationButton", "wait 1");
		Assert.Equal("AvatarCreation", PlayerLoop.LoadedScene);
		// The premium coin count 7 set in progress is shown with a trailing "$".
		Assert.Equal("7$", Text("UI Root/GameplayHUD/Header/PremiumCoins/Label"));
		Assert.Equal("Di", Text(Avatar + "/NameInput/Label"));
		Type(Avatar + "/NameInput", "Ed");
		Run("click " + Avatar + "/SaveButton", "click " + Avatar + "/BackButton", "wait 2");
		Assert.Equal("Gameplay", PlayerLoop.LoadedScene);
		Assert.Equal("Ed", LevelManager.SINGLETON.Avatar.AvatarName);
		// After going back, a new Gameplay scene has a non-empty task label.
		Assert.NotEmpty(Text("UI Root/GameplayHUD/TaskLabel/Label"));
		// The first Gameplay's prize table is gone and no longer follows the language.
		try
		{
			// Language is static, so English is restored in the finally block whatever the asserts
			// do.
			I2.Loc.LocalizationManager.CurrentLanguage = "Spanish (Spain)";
			// The label kept from the first scene stays "Odds", while the live prize panel's label
			// follows the switch to Spanish.
			Assert.Equal("Odds", odds.text);
			Assert.Equal("Probabilidad", UnityEngine.Object.FindObjectOfType<SlotsPrizesPanel>().OddsTitleLabel.text);
		}
		finally { I2.Loc.LocalizationManager.CurrentLanguage = "English (United States)"; }
		NoFaults();
	}

	[Fact]
	public void TheSpanishButtonRetranslatesTheLabels()
	{
		StartPlaying();
		Run("click UI Root/GameplayHUD/MenuButtons/TasksButton", "click UI Root/GameplayHUD/MenuButtons/SettingsButton",
			"click " + Settings + "MetricsButton", "click " + Settings + "LanguageButton");
		// The English texts are read first, so the later asserts can show the Spanish switch and
		// the return.
		Assert.Equal("Tasks", Text("UI Root/GameplayHUD/Menu/HeaderLabel"));
		Assert.Equal("1 m (Million)", Text(Panels + "MetricsPanel/Content/Row1/Left"));
		string task = Text("UI Root/GameplayHUD/TaskLabel/Label");
		try
		{
			Run("click " + Panels + "LanguagePanel/Content/SpanishButton");
			Assert.Equal("Spanish (Spain)", I2.Loc.LocalizationManager.CurrentLanguage);
			Assert.Equal("Tareas", Text("UI Root/GameplayHUD/Menu/HeaderLabel"));
			Assert.Equal("1 m (Millón)", Text(Panels + "MetricsPanel/Content/Row1/Left"));
			// The task label is retranslated too, and switching back to English restores exactly
			// the same text at 448.
			Assert.NotEqual(task, Text("UI Root/GameplayHUD/TaskLabel/Label"));
			// The selected language button is tinted green and the other one white.
			Assert.Equal(Color.green, Scenes.Find(Panels + "LanguagePanel/Content/SpanishButton").GetComponent<UISprite>().color);
			Assert.Equal(Color.white, Scenes.Find(Panels + "LanguagePanel/Content/EnglishButton").GetComponent<UISprite>().color);
			Run("click " + Panels + "LanguagePanel/Content/EnglishButton");
			Assert.Equal("Tasks", Text("UI Root/GameplayHUD/Menu/HeaderLabel"));
			Assert.Equal(task, Text("UI Root/GameplayHUD/TaskLabel/Label"));
		}
		finally { I2.Loc.LocalizationManager.CurrentLanguage = "English (United States)"; }
		NoFaults();
	}

	[Fact]
	public void SoundAndNotificationTogglesAreKeptAndAppliedAfterRestart()
	{
		StartPlaying();
		// Paused music plays again when a track is asked for.
		SoundServer.SINGLETON.PauseBGMusic();
		Run("wait 1");
		SoundServer.SINGLETON.PlayBGMusic((int)SoundServer.BGMusic.BGM2, true);
		Assert.True(SoundServer.SINGLETON.IsBGMusicPlaying());
		Run("click UI Root/GameplayHUD/MenuButtons/SettingsButton", "click " + Settings + "MusicButton", "click " + Settings + "SoundButton",
			"click " + Settings + "NotifButton", "focus off", "quit");
		StartPlaying();
		// After the restart, all three toggles are off: every FX source and the music have volume
		// 0.
		Assert.All(FXPlayer.SINGLETON.GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
		Assert.Equal(0f, SoundServer.SINGLETON.GetBGMusicVolume());
		Run("pause on");
		// With notifications off, pausing schedules no reminder.
		Assert.Empty(LocalNotificationsServer.SINGLETON.Scheduled);
		Run("pause off", "click UI Root/GameplayHUD/MenuButtons/SettingsButton");
		// Each of the three buttons' Off labels reads "off", joined here into one string.
		Assert.Equal("off off off", string.Join(" ", new[] { "Music", "Sound", "Notif" }.Select(b => Text(Settings + b + "Button/Off"))));
		Run("click " + Settings + "SoundButton");
		// Turning sound back on restores every FX source to volume 1 and shows "on".
		Assert.All(FXPlayer.SINGLETON.GetComponents<AudioSource>(), s => Assert.Equal(1f, s.volume));
		Assert.Equal("on", Text(Settings + "SoundButton/On"));
		NoFaults();
	}

	[Fact]
	public void FeedbackMailGoesToTheAccountAddressAndMetricsListTheSuffixes()
	{
		StartPlaying();
		AndroidSocialGate.SentMails.Clear();
		Run("click UI Root/GameplayHUD/MenuButtons/SettingsButton", "click " + Settings + "MailButton", "click " + Settings + "MetricsButton");
		Assert.Equal("help@publisher-a.example", AndroidSocialGate.SentMails.Single().Recipients);
		string metrics = Run("show " + Panels + "MetricsPanel");
		// The metric rows climb by a factor of 1000 each: Row0 is thousand (10^3), Row1 million
		// (10^6), and Row8 octillion (10^27).
		Assert.Contains("Row0/Left: 1 k (Thousand)\n", metrics);
		Assert.Contains("Row8/Left: 1 oc (Octillion)\n", metrics);
		Assert.Contains("Row8/Right: 1000 sp\n", metrics);
		Assert.Equal("v2.6.13.00", Text(Settings + "VersionLabel"));
		// The settings content has no RestoreButton node at all.
		Assert.Null(Scenes.Find(Settings + "RestoreButton"));
	}

	/// <summary>Starts a returning player whose first play was that many hours ago, with the prompt's calm delay off.</summary>
	void StartRating(double hoursSinceFirstPlay, Action<GameProgressInfo> edit = null)
	{
		// The delay is static; each rate-me test puts it back to 0.5 in a finally block.
		GameValues.RateMe.CalmConditionsDelay = 0f;
		StartPlaying(p =>
		{
			// The first-play date is written with DateTime.ToString in the current culture, set
			// that many hours back.
			PlayerPrefs.SetString("RateMeFirstPlayDate", DateTime.Now.AddHours(-hoursSinceFirstPlay).ToString());
			// The optional edit runs inside the same progress callback, after the date is stored.
			edit?.Invoke(p);
		});
		NoFaults();
	}

	[Fact]
	public void RateMeShowsAfterAFreeSpinWhenDueAndAFeedbackAnswerPostponesIt()
	{
		try
		{
			// First play 72 h ago and last free spin 4 h ago.
			StartRating(72, p => p.CasinoUserSettings.LastFreeSpinDate = DateTime.Now.AddHours(-4));
			AndroidSocialGate.SentMails.Clear();
			Run("click UI Root/GameplayHUD/MenuButtons/SlotsButton", "wait 1", "click UI Root/GameplayHUD/Menu/Panels/SlotsPanel/StandardSlotButton",
				"wait 1", "click " + Panels + "SlotsTabFull/Content/FreeSpinButton", "wait 5");
			// The prompt stays hidden while the slots panels are open.
			Assert.Equal(0f, RateShown("MainPanel"));
			Run("click UI Root/GameplayHUD/Menu/CloseButton", "click " + Panels + "SlotsTabFull/Content/Background", "wait 2");
			// The prompt then appears within 2 s of closing them.
			Assert.Equal(1f, RateShown("MainPanel"));
			Run("click " + Rate + "MainPanel/NoButton", "wait 1");
			Assert.Equal(1f, RateShown("FeedbackPanel"));
			Run("click " + Rate + "FeedbackPanel/SendButton", "wait 1");
			// The feedback mail's subject ends with the version and "Feedback".
			Assert.EndsWith(" 2.6.13 Feedback", AndroidSocialGate.SentMails.Single().Subject);
			Assert.Equal(0f, RateShown("MainPanel") + RateShown("FeedbackPanel"));
			// The postponement flag is read under the key exactly as the game spells it.
			Assert.Equal(1, PlayerPrefs.GetInt("RateMePosponed"));
			HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.RateMePanel, "ClaimAchievement");
			Run("wait 2");
			// Asking again right after postponing shows nothing.
			Assert.Equal(0f, RateShown("MainPanel"));
		}
		finally { GameValues.RateMe.CalmConditionsDelay = 0.5f; }
		NoFaults();
	}

	[Fact]
	public void RateMeWaitsOutTheFirstDayAndThePostponementAndStopsOnceRated()
	{
		try
		{
			StartRating(1);
			HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.RateMePanel, "BuyInApp");
			Run("wait 2");
			// A first play only 1 h ago keeps the prompt hidden.
			Assert.Equal(0f, RateShown("MainPanel"));

			StartRating(1);
			// The second start raises the session count to 2, and after another 240 s of play the
			// prompt shows.
			Assert.Equal(2, PlayerPrefs.GetInt("RateNumSessions"));
			Run("wait 240");
			HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.RateMePanel, "BuyInApp");
			Run("wait 2");
			Assert.Equal(1f, RateShown("MainPanel"));
			Run("click " + Rate + "MainPanel/NoButton", "click " + Rate + "FeedbackPanel/NoThanksButton", "wait 1");

			StartPlaying(p => PlayerPrefs.SetString("RateMeLastShown", DateTime.Now.AddHours(-47).ToString()));
			HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.RateMePanel, "BuyInApp");
			Run("wait 2");
			// Last shown 47 h ago stays hidden, while 49 h ago shows, so the wait ends between 47
			// and 49 hours.
			Assert.Equal(0f, RateShown("MainPanel"));

			StartPlaying(p => PlayerPrefs.SetString("RateMeLastShown", DateTime.Now.AddHours(-49).ToString()));
			AlleTro.Bridge.OpenedUrls.Clear();
			HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.RateMePanel, "BuyInApp");
			Run("wait 2", "click " + Rate + "MainPanel/YesButton", "click " + Rate + "RatingPanel/RateButton", "wait 1");
			Assert.Contains(AlleTro.Bridge.OpenedUrls, u => u.StartsWith("https://play.google.com/store/apps/details"));
			// Accepting and rating opens the Play Store page and sets RateMeCompleted.
			Assert.Equal(1, PlayerPrefs.GetInt("RateMeCompleted"));

			StartPlaying(p => PlayerPrefs.SetString("RateMeLastShown", DateTime.Now.AddDays(-30).ToString()));
			HUDManagerV2.SINGLETON.OpenPanel(HUDManagerV2.PanelType.RateMePanel, "BuyInApp");
			Run("wait 2");
			// Once rated, the prompt stays hidden even 30 days after it was last shown.
			Assert.Equal(0f, RateShown("MainPanel"));
		}
		finally { GameValues.RateMe.CalmConditionsDelay = 0.5f; }
		NoFaults();
	}

	[Fact]
	public void MenuAndSettingsWindowsOpenAndCloseAndTheAvatarPanelHidesTheHud()
	{
		StartPlaying();
		Run("click UI Root/GameplayHUD/MenuButtons/SettingsButton", "click " + Settings + "CreditsButton");
		Assert.NotNull(Scenes.Find(Panels + "CreditsPanel/Content/Table"));
		Run("click " + Panels + "CreditsPanel/Content/CloseButton", "click " + Settings + "CloseButton", "wait 1");
		// Closing a window removes its Content node, so Find gives null.
		Assert.Null(Scenes.Find(Panels + "CreditsPanel/Content"));
		Assert.Null(Scenes.Find(Panels + "SettingsPanel/Content"));

		Run("click UI Root/GameplayHUD/MenuButtons/InvestmentsButton", "wait 1");
		Assert.True(HUDManager.SINGLETON.MovingPanel.IsOpen());
		Run("click UI Root/GameplayHUD/MenuButtons/AvatarButton", "wait 1");
		// Opening the avatar closes the moving panel, starts avatar creation and disables every
		// HUD button, and saving at 586 reverses all three.
		Assert.False(HUDManager.SINGLETON.MovingPanel.IsOpen());
		Assert.True(LevelManager.SINGLETON.IsAvatarCreationActivated());
		Assert.All(HUDManager.SINGLETON.HUDButtons, b => Assert.False(b.isEnabled));
		Run("click " + Avatar + "/SaveButton", "wait 1");
		Assert.False(LevelManager.SINGLETON.IsAvatarCreationActivated());
		Assert.All(HUDManager.SINGLETON.HUDButtons, b => Assert.True(b.isEnabled));
		Assert.Null(Scenes.Find(Avatar));
		NoFaults();
	}

	[Fact]
	public void TheDroneGoesQuietWhileTheMenuIsOpen()
	{
		StartPlaying();
		// Counts as humming only when an FX source is playing a clip whose name contains "Dron".
		Func<bool> humming = () => FXPlayer.SINGLETON.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name.Contains("Dron"));
		LevelManager.SINGLETON.DronLauncher.OpenPanel();
		Run("wait 1");
		Assert.True(humming());
		Run("click UI Root/GameplayHUD/MenuButtons/InvestmentsButton");
		Assert.False(humming());
		Run("click UI Root/GameplayHUD/Menu/CloseButton");
		Assert.True(humming());
		NoFaults();
	}

	[Fact]
	public void ARoomButtonUnlocksWithThePickAndSwitchesItsElement()
	{
		StartPlaying(p => { p.PlayerMoneyQuantity = 999; p.PlayerMoneyLevel = 3; });
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 1");
		// Money 999 at money level 3 still leaves Lamp1 disabled, and clicking it at 614 leaves
		// the lamp empty.
		Assert.False(Scenes.Find(RoomButtons + "Lamp1").GetComponent<UIButton>().isEnabled);
		Run("click " + RoomButtons + "Lamp1", "wait 2");
		Assert.Null(Part("Room/Lamp").sprite);
		Run("click UI Root/GameplayHUD/Menu/Panels/ImprovementsPanel/BuyButton", "wait 1");
		// Buying unlocks the lamp and opens the unlocked-element panel, and its Switch button
		// shows the lamp and closes the menu.
		Assert.Equal("LAMP", Text(Panels + "UnlockedElementPanel/Background/NewItemLabel"));
		Run("click " + Panels + "UnlockedElementPanel/Background/SwitchButton", "wait 2");
		Assert.Null(Scenes.Find(Panels + "UnlockedElementPanel/Background"));
		Assert.False(HUDManager.SINGLETON.MovingPanel.IsOpen());
		Assert.Equal("Lamp0", Part("Room/Lamp").sprite.name);
		ProfileServer.SINGLETON.GameProgressInfo.GameSaved = true;
		Run("focus off");
		// After the focus loss, the saved progress marks the lamp as shown.
		Assert.True(ProfileServer.SINGLETON.GameProgressInfo.RoomSettings.ElementsShown[(int)Constants.RoomInfo.RoomElementIndices.Lamp]);
		NoFaults();
	}

	[Fact]
	public void RoomElementsSwitchOffOrStayAndTheLastLampLevelOpensTheMaxLevelPanel()
	{
		StartPlaying(p => p.PickMinerUserSettings.CurrentLevel = 10);
		Run("click UI Root/GameplayHUD/MenuButtons/ImprovementsButton", "wait 1");
		Run("click " + RoomButtons + "Lamp4", "wait 2");
		// The button number is one above the sprite number: Lamp4 gives Lamp3, as Lamp1 gave Lamp0
		// earlier. The last lamp level also opens the max-level panel.
		Assert.Equal("Lamp3", Part("Room/Lamp").sprite.name);
		Assert.NotNull(Scenes.Find(Panels + "MaxLevelReachedPanel/Content"));
		Run("click " + RoomButtons + "Lamp4", "wait 2");
		// Clicking the element that is already shown switches it off.
		Assert.Null(Part("Room/Lamp").sprite);
		Run("click " + RoomButtons + "Room2", "wait 2", "click " + RoomButtons + "Room2", "wait 2");
		Assert.Equal("Floor12", Part("Room/Floor1").sprite.name);
		RoomElementHandlerManager.SINGLETON.SwitchRoomElement(4);
		RoomElementHandlerManager.SINGLETON.SwitchRoomElement(7);
		Run("wait 2");
		// Two direct switches by index change the floor from Floor12 to Floor15.
		Assert.Equal("Floor15", Part("Room/Floor1").sprite.name);

		Run("click " + RoomButtons + "Pet2", "click " + RoomButtons + "Parrot", "wait 12");
		Assert.Equal("Pet1", Scenes.Find("Room/Pet").GetComponent<Animator>().runtimeAnimatorController.name);
		// The pet walks left, stops, idles and walks back.
		Assert.Equal(new Vector3(-200, 0, 0), Scenes.Find("Room/Pet").transform.position);
		Run("wait 12");
		Assert.Equal(new Vector3(200, 0, 0), Scenes.Find("Room/Pet").transform.position);
		Assert.NotNull(Scenes.Find("Room/Parrot/Perch"));
		NoFaults();
	}

	[Fact]
	public void DebugButtonsSetTheAvatarStateFlipTheLanguageAndCountCoins()
	{
		StartPlaying();
		Run("click UI Root/GameplayHUD/MenuButtons/SettingsButton", "click " + Settings + "DebugButton");
		const string Debug = Panels + "DebugPanel/Content/";
		Run("click " + Debug + "FastButton");
		Assert.Equal(Constants.AvatarInfo.AvatarState.Fast, LevelManager.SINGLETON.Avatar.CurrentAvatarState);
		Run("click " + Debug + "NormalButton");
		Assert.Equal(Constants.AvatarInfo.AvatarState.Normal, LevelManager.SINGLETON.Avatar.CurrentAvatarState);
		Run("click " + Debug + "IdleTurnedButton");
		Assert.Equal(Constants.AvatarInfo.AvatarState.Idle, LevelManager.SINGLETON.Avatar.CurrentAvatarState);
		try
		{
			// The debug language button flips between Spanish and English on each click.
			Run("click " + Debug + "LanguageButton");
			Assert.Equal("Spanish (Spain)", I2.Loc.LocalizationManager.CurrentLanguage);
			Run("click " + Debug + "LanguageButton");
			Assert.Equal("English (United States)", I2.Loc.LocalizationManager.CurrentLanguage);
		}
		finally { I2.Loc.LocalizationManager.CurrentLanguage = "English (United States)"; }
		Run("tap 3");
		Assert.StartsWith("Coins on gameplay: ", Text(Debug + "CoinsLabel"));
		// After three taps, the debug label's Max Coins count is no longer 0.
		Assert.DoesNotContain("Max Coins: 0", Text(Debug + "CoinsLabel"));
		NoFaults();
	}
}
