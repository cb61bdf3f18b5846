// The Gameplay scene's avatar and room (see Gameplay.cs): the avatar's parts, the room's decorations (pets and the parrot
// among them), and, under the UI Root, the avatar panel, the room element buttons, the unlock notice and the max-level panel.
// Also the older avatar-creation scene ("AvatarCreation"), which a LoadScene button reaches and leaves.
using System.Collections.Generic;
using InterfaceV2;
using UnityEngine;
using RoomType = Constants.RoomInfo.RoomElementIndices;

public static partial class Scenes
{
	static HairElement hair;
	static WhiskerElement whisker;
	static ShirtElement shirt;
	static HatElement hat;
	static GlassElement glasses;
	static AvatarColoredElement face, neck, leftArm, rightArm;

	static List<Sprite> Sprites(string name, int count)
	{
		List<Sprite> sprites = new List<Sprite>();
		for (int i = 0; i < count; i++) sprites.Add(new Sprite { name = name + i });
		return sprites;
	}

	static List<Color> Colors() => new List<Color> { Color.white, new Color(0.9f, 0.7f, 0.5f), new Color(0.6f, 0.4f, 0.2f), Color.black };

	static T AvatarPart<T>(string name, GameObject parent) where T : AvatarElementBase
	{
		GameObject part = Node(name, parent);
		Add<SpriteRenderer>(part);
		Add<Animator>(part);
		T element = Add<T>(part);
		if (element is AvatarColoredElement colored) colored.ColorList = Colors();
		return element;
	}

	static partial void BuildAvatar()
	{
		PlayerLoop.RegisterScene("AvatarCreation", BuildAvatarCreation);
		BuildAvatarParts(avatar);
	}

	static void BuildAvatarParts(GameObject avatar)
	{
		AvatarController controller = Add<AvatarController>(avatar);
		controller.IdleMinTime = 3f;
		controller.IdleMaxTime = 6f;
		controller.TurnedMinTime = 1f;
		controller.TurnedMaxTime = 2f;
		Add<AvatarElementsCompatibilities>(avatar);
		AvatarPart<AvatarElementBase>("Body", avatar);
		face = AvatarPart<AvatarColoredElement>("Head", avatar);
		GameObject head = face.gameObject;
		hair = AvatarPart<HairElement>("Hair", head);
		hair.MaleSprites = Sprites("hair_male", 5);
		hair.FemaleSprites = Sprites("hair_female", 6);
		whisker = AvatarPart<WhiskerElement>("Whisker", head);
		whisker.Sprites = Sprites("whisker", 3);
		hat = AvatarPart<HatElement>("Hat", head);
		hat.Sprites = Sprites("hat", 16);
		glasses = AvatarPart<GlassElement>("Glasses", head);
		glasses.Sprites = Sprites("glasses", 3);
		GameObject arms = Node("Arms", avatar);
		leftArm = AvatarPart<AvatarColoredElement>("Left", arms);
		rightArm = AvatarPart<AvatarColoredElement>("Right", arms);
		neck = AvatarPart<AvatarColoredElement>("Neck", avatar);
		shirt = AvatarPart<ShirtElement>("Shirt", avatar);
		shirt.Sprites = Sprites("shirt", 3);
	}

	// Levels (sprites) of each decoration: the floor's start plus the five rooms, four lamps (the last is the max level), ...
	static readonly int[] RoomLevels = { 6, 4, 2, 2, 1, 1, 1, 5, 1 };

	static partial void BuildRoom() => BuildRoomElements(room, logic.transform.Find("BubbleController").GetComponent<BubbleController>());

	/// <summary>The room's decorations; the bubble, when given, comments on each (its room speech terms in element order).</summary>
	static void BuildRoomElements(GameObject room, BubbleController bubble = null)
	{
		RoomController controller = Add<RoomController>(room);
		controller.SwitchAnimationCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		controller.SwitchAnimationDuration = 0.5f;
		foreach (RoomType id in System.Enum.GetValues(typeof(RoomType)))
		{
			GameObject element = Node(id.ToString(), room);
			Add<SpriteRenderer>(element);
			RoomElement roomElement;
			if (id == RoomType.Pet)
			{
				Add<Animator>(element);
				TweenPosition walk = Add<TweenPosition>(element);
				walk.enabled = false;
				walk.duration = 3f;
				PetBehaviour pet = Add<PetBehaviour>(element);
				pet.LeftPoint = new Vector3(-200, 0, 0);
				pet.RightPoint = new Vector3(200, 0, 0);
				walk.onFinished.Add(Call(pet, "PetInTargetPoint"));
				RoomElementPet petElement = Add<RoomElementPet>(element);
				// Each pet's Stop clip tells the pet, at its end, that it has stopped.
				AnimationEvent[] stopped = { new AnimationEvent { functionName = "StopAnimationCompleted", time = 1f } };
				for (int i = 0; i < RoomLevels[(int)id]; i++)
					petElement.ControllerList.Add(new RuntimeAnimatorController { name = "Pet" + i, events = { ["StopTrigger"] = stopped } });
				roomElement = petElement;
			}
			else if (id == RoomType.Goose || id == RoomType.Parrot)
			{
				Add<Animator>(element);
				RoomElementAnimated animated = id == RoomType.Parrot ? Add<RoomElementAnimatedParrot>(element) : Add<RoomElementAnimated>(element);
				animated.animationList = new List<string> { id + "Trigger" };
				if (id == RoomType.Parrot) Add<SpriteRenderer>(Node("Perch", element));
				roomElement = animated;
			}
			else roomElement = Add<RoomElement>(element);
			roomElement.TypeID = id;
			roomElement.SpriteList = Sprites(id.ToString(), RoomLevels[(int)id]);
			roomElement.CanBeRemoved = id != RoomType.Floor1;
		}
		foreach (RoomType id in System.Enum.GetValues(typeof(RoomType))) bubble?.RoomSpeechTerms.Add("Speech/Room" + id);
	}

	// The room element buttons: element, level, the pick level that unlocks it and whether its unlock is announced. The
	// first five are the rooms a paywall tier gives (RoomElementHandlerManager's list is indexed by the reward's room id).
	static readonly (string name, RoomType type, int level, float pick, bool notice)[] RoomButtons =
	{
		("Room1", RoomType.Floor1, 1, 0, false), ("Room2", RoomType.Floor1, 2, 0, false), ("Room3", RoomType.Floor1, 3, 0, false),
		("Room4", RoomType.Floor1, 4, 0, false), ("Room5", RoomType.Floor1, 5, 0, false), ("Floor", RoomType.Floor1, 0, 0, false),
		("Lamp1", RoomType.Lamp, 0, 2, true), ("Lamp2", RoomType.Lamp, 1, 4, true), ("Lamp3", RoomType.Lamp, 2, 7, true), ("Lamp4", RoomType.Lamp, 3, 10, true),
		("Tent1", RoomType.Tent, 0, 5, true), ("Tent2", RoomType.Tent, 1, 12, true),
		("Gnome1", RoomType.Gnome, 0, 0, false), ("Gnome2", RoomType.Gnome, 1, 0, false), ("Goose", RoomType.Goose, 0, 0, false),
		("RabbitPaw", RoomType.RabbitPaw, 0, 0, false), ("FourLeafClover", RoomType.FourLeafClover, 0, 0, false),
		("Pet1", RoomType.Pet, 0, 0, false), ("Pet2", RoomType.Pet, 1, 0, false), ("Pet3", RoomType.Pet, 2, 0, false),
		("Pet4", RoomType.Pet, 3, 0, false), ("Pet5", RoomType.Pet, 4, 0, false), ("Parrot", RoomType.Parrot, 0, 0, false),
	};

	/// <summary>The room's UI: its element buttons (in the improvements panel), the unlock notice and the max-level panel.</summary>
	static void BuildRoomUi()
	{
		GameObject buttons = Node("RoomElements", hud.ImprovementsPanel.gameObject);
		List<RoomElementHandler> handlers = new List<RoomElementHandler>();
		foreach (var b in RoomButtons)
		{
			GameObject go = Node(b.name, buttons);
			RoomElementHandler handler = Add<RoomElementHandler>(go);
			handler.TypeID = b.type;
			handler.ElementLevel = b.level;
			handler.MinimumPickLevel = b.pick;
			handler.ElementNameTerm = "Room/" + b.type;
			handler.SpriteName = "icon_" + b.name;
			handler.ShowUnlockedWindow = b.notice;
			handler.BubbleSpeechIndex = (int)b.type;
			Button(go, handler, "SwitchElement");
			handlers.Add(handler);
		}
		Set(managers.GetComponent<RoomElementHandlerManager>(), "_roomElementHandlerControllers", handlers.GetRange(0, 5));

		GameObject unlocked = Node("UnlockedElementPanel", panels);
		WindowTweener unlockedWindow = Window(unlocked, "Background");
		UnlockedElementPanel notice = Add<UnlockedElementPanel>(unlocked);
		GameObject background = unlockedWindow.ElementList[0].gameObject;
		Label("NewItemLabel", background);
		Add<UISprite>(Node("ItemSprite", background));
		Button(Node("SwitchButton", background), notice, "SwitchToElement").onClick.Add(Call(unlockedWindow, "ClosePanel"));
		Button(Node("CloseButton", background), unlockedWindow, "ClosePanel");
		hud.UnlockedElementPanel = notice;

		WindowTweener maxLevel = Window(Node("MaxLevelReachedPanel", panels), "Content");
		Button(Node("CloseButton", maxLevel.ElementList[0].gameObject), maxLevel, "ClosePanel");
		hud.MaxLevelReachedPanel = maxLevel;
	}

	/// <summary>
	/// The avatar panel (UI Root/AvatarPanel, with the name input that HUDManager fills), opened from the menu bar's
	/// AvatarButton: sections, a color strip and an item strip of buttons made from prefabs, gender, save and cancel.
	/// </summary>
	static void BuildAvatarPanel()
	{
		AvatarController controller = avatar.GetComponent<AvatarController>();
		LevelManager level = levelObject.GetComponent<LevelManager>();
		GameObject go = Node("AvatarPanel", uiRoot, false);
		Add<UIWidget>(go);
		AvatarPanel panel = Add<AvatarPanel>(go);
		panel.MenuNameTerm = "Menu/Avatar";
		panel.AvatarPanelWidget = go.GetComponent<UIWidget>();
		panel.AvatarPanelMaxHeight = 600;
		panel.AvatarPanelElementsHeight = 400;
		panel.AvatarPanelColorsHeight = 300;
		panel.AvatarController = controller;
		(panel.HairElement, panel.WhiskerElement, panel.ShirtElement, panel.HatElement, panel.GlassElement) = (hair, whisker, shirt, hat, glasses);
		(panel.HairColorElement, panel.WhiskerColorElement, panel.ShirtColorElement) = (hair, whisker, shirt);
		(panel.FaceColorElement, panel.NeckColorElement, panel.LeftArmColorElement, panel.RightArmColorElement) = (face, neck, leftArm, rightArm);

		hud.AvatarNameInput = NameInput(go, controller);

		panel.AvatarPanelHeader = Node("Header", go);
		GameObject gender = Node("GenderButton", panel.AvatarPanelHeader);
		AvatarGenderButton genderIcon = Add<AvatarGenderButton>(gender);
		genderIcon.Avatar = controller;
		genderIcon.ButtonSprite = Add<UISprite>(gender);
		genderIcon.MaleSprite = Label("Male", gender, "♂").gameObject;
		genderIcon.FemaleSprite = Label("Female", gender, "♀").gameObject;
		Button(gender, controller, "SwitchGender").onClick.Add(Call(panel, "SwitchedGender"));
		gender.GetComponent<UIButton>().onClick.Add(Call(genderIcon, "CheckForGender"));
		panel.AvatarSaveButton = Node("SaveButton", go);
		panel.AvatarSaveButtonTutorial = Node("SaveButtonTutorial", go);
		foreach (GameObject save in new[] { panel.AvatarSaveButton, panel.AvatarSaveButtonTutorial })
			Button(save, controller, "SaveAvatarSettings").onClick.Add(Call(level, "DeactivateAvatarCreation"));
		// Cancel: the saved look and name come back.
		UIButton cancel = Button(Node("CancelButton", go), controller, "LoadSettings");
		cancel.onClick.Add(Bound(hud, "SetAvatarCreationName", controller, "AvatarName"));
		cancel.onClick.Add(Call(level, "DeactivateAvatarCreation"));

		GameObject sections = Node("Sections", go);
		panel.AvatarPanelTable = Add<UITable>(sections);
		foreach (AvatarPanel.AvatarPanels section in System.Enum.GetValues(typeof(AvatarPanel.AvatarPanels)))
		{
			GameObject sectionButton = Node(section + "Button", sections);
			Add<UISprite>(sectionButton);
			AvatarPanelButton opener = Add<AvatarPanelButton>(sectionButton);
			opener.AvatarPanel = panel;
			opener.panel = section;
			UIButton button = Button(sectionButton, opener, "SetAvatarPanel");
			if (section == AvatarPanel.AvatarPanels.Hair) panel.HairButton = button;
			if (section != AvatarPanel.AvatarPanels.Face) continue;
			panel.WhiskerButton = button;
			panel.WhiskerButtonBackground = sectionButton.GetComponent<UISprite>();
			panel.WhiskerButtonIcon = Add<UISprite>(Node("Icon", sectionButton));
		}
		panel.ColorsRow = Node("ColorsRow", go);
		panel.ColorsPanel = Add<UIPanel>(Node("ColorsPanel", panel.ColorsRow));
		panel.ColorsTable = Add<UIGrid>(Node("ColorsTable", panel.ColorsPanel.gameObject));
		panel.ColorsTable.cellWidth = 80;
		panel.ElementsRow = Node("ElementsRow", go);
		panel.ElementsPanel = Add<UIPanel>(Node("ElementsPanel", panel.ElementsRow));
		panel.ElementsTable = Add<UIGrid>(Node("ElementsTable", panel.ElementsPanel.gameObject));
		panel.ElementsTable.cellWidth = 120;

		GameObject color = Node("ColorButton");
		AvatarColorButton swatch = Add<AvatarColorButton>(color);
		swatch.Sprite = Add<UISprite>(color);
		Button(color, swatch, "SetColor");
		panel.ColorButtonPrefab = PlayerLoop.MakePrefab(color);
		GameObject item = Node("ElementButton");
		AvatarElementButton itemButton = Add<AvatarElementButton>(item);
		itemButton.Sprite = Add<UI2DSprite>(item);
		Button(item, itemButton, "SetAvatarElement");
		panel.ElementButtonPrefab = PlayerLoop.MakePrefab(item);
		Set(hud2, "_avatarPanel", panel);

		UIButton open = Button(Node("AvatarButton", menuButtons), level, "ActivateAvatarCreation");
		hud.HUDButtons.Add(open);
	}

	/// <summary>The "NameInput" under panel: what is typed becomes the avatar's name.</summary>
	static UIInput NameInput(GameObject panel, AvatarController controller)
	{
		UIInput input = Add<UIInput>(Node("NameInput", panel));
		input.label = Label("Label", input.gameObject);
		input.onChange.Add(Bound(controller, "set_AvatarName", input, "value"));
		return input;
	}

	/// <summary>A call of target's method with the value that obj's field (or property) holds at the time of the call.</summary>
	static EventDelegate Bound(MonoBehaviour target, string method, Object obj, string field)
	{
		EventDelegate call = Call(target, method);
		(call.parameters[0].obj, call.parameters[0].field) = (obj, field);
		return call;
	}

	/// <summary>
	/// The older avatar-creation scene: its own room and avatar, a HUD with the two currencies as last saved by Gameplay
	/// (PersistentGameplayData) and the name input, the avatar's save, and a button back to Gameplay.
	/// </summary>
	static void BuildAvatarCreation()
	{
		GameObject avatarObject = Node("Avatar", (Transform)null, false);
		BuildAvatarParts(avatarObject);
		GameObject roomObject = Node("Room", (Transform)null, false);
		BuildRoomElements(roomObject);
		Add<AvatarCreationManager>(roomObject);
		GameObject root = Node("UI Root", (Transform)null, false);
		GameObject headerObject = Node("Header", Node("GameplayHUD", root));
		Label("Label", Node("CurrentMoney", headerObject));
		Label("Label", Node("PremiumCoins", headerObject));
		GameObject panel = Node("AvatarPanel", root);
		AvatarController controller = avatarObject.GetComponent<AvatarController>();
		NameInput(panel, controller);
		Button(Node("SaveButton", panel), controller, "SaveAvatarSettings");
		LoadScene back = Add<LoadScene>(Node("BackButton", panel));
		back.SceneName = "Gameplay";
		Button(back.gameObject, back, "LoadDefinedScene");
		Add<AvatarCreationHUDManager>(root);
		foreach (GameObject top in new[] { avatarObject, roomObject, root }) top.SetActive(true);
	}
}
