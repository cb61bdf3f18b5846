/*
 * Drives the avatar customisation panel: a tab selects one of six categories, and initCurrentPanel
 * rebuilds the colour and element rows from that category's element components. Colour and element
 * buttons are pooled in _colorsList and _elementsList, created on demand and reused by activating
 * only as many as the category needs, plus a separate empty-element button. Clicks come back
 * through SetElementColor and SetElement, which route to the element components for currentPanel.
 * Opening and closing also toggle the HUD's tap-for-money and task label, and a coroutine animates
 * the panel height toward the category's target.
 */
using System.Collections;
using System.Collections.Generic;
using Constants;
using UnityEngine;

namespace InterfaceV2
{
	public class AvatarPanel : MenuPanel
	{
		/// <summary>
		/// These values pick the case taken in initCurrentPanel, SetElementColor, SetElement and
		/// UpdateElementsColorAuto.
		/// </summary>
		public enum AvatarPanels
		{
			Hair = 0,
			Skin = 1,
			Face = 2,
			Shirt = 3,
			Hat = 4,
			Glasses = 5
		}

		public UIWidget AvatarPanelWidget;

		/// <summary>
		/// Target top-anchor offset when both rows are shown (Hair, Face, Shirt).
		/// </summary>
		public int AvatarPanelMaxHeight;

		/// <summary>
		/// Target when only the element row is shown (Hat, Glasses).
		/// </summary>
		public int AvatarPanelElementsHeight;

		/// <summary>
		/// Target when only the colour row is shown (Skin).
		/// </summary>
		public int AvatarPanelColorsHeight;

		public UITable AvatarPanelTable;

		public GameObject AvatarPanelHeader;

		public GameObject AvatarSaveButton;

		public GameObject AvatarSaveButtonTutorial;

		public HairElement HairElement;

		public WhiskerElement WhiskerElement;

		public ShirtElement ShirtElement;

		public HatElement HatElement;

		public GlassElement GlassElement;

		public AvatarColoredElement HairColorElement;

		public AvatarColoredElement FaceColorElement;

		public AvatarColoredElement NeckColorElement;

		public AvatarColoredElement LeftArmColorElement;

		public AvatarColoredElement RightArmColorElement;

		public AvatarColoredElement WhiskerColorElement;

		public AvatarColoredElement ShirtColorElement;

		public GameObject ColorsRow;

		public UIPanel ColorsPanel;

		public UIGrid ColorsTable;

		public GameObject ElementsRow;

		public UIPanel ElementsPanel;

		public UIGrid ElementsTable;

		public GameObject ColorButtonPrefab;

		public GameObject ElementButtonPrefab;

		public UIButton WhiskerButton;

		public UISprite WhiskerButtonBackground;

		public UISprite WhiskerButtonIcon;

		public UIButton HairButton;

		public AvatarController AvatarController;

		/// <summary>
		/// Grows together with _colorsList, so it equals the number of colour buttons created;
		/// _neededColors is how many the current category uses.
		/// </summary>
		private int _currentColors;

		private int _neededColors;

		/// <summary>
		/// Same pairing for element buttons: _currentElements tracks _elementsList.Count,
		/// _neededElements the current sprite count.
		/// </summary>
		private int _currentElements;

		private int _neededElements;

		private List<GameObject> _colorsList;

		private List<GameObject> _elementsList;

		/// <summary>
		/// Extra element button with index -1; it is not in _elementsList, so the pooling loops and
		/// UpdateElementsColor never touch it.
		/// </summary>
		private GameObject _emptyElement;

		/// <summary>
		/// Keeps OpenPanel and ClosePanel from toggling the HUD twice on repeated calls.
		/// </summary>
		private bool _isOpen;

		private int _panelHeight;

		/// <summary>
		/// Starts as Glasses, so selecting any other category first passes the same-panel check in
		/// SetCurrentPanel; selecting Glasses first returns without building the rows.
		/// </summary>
		private AvatarPanels currentPanel = AvatarPanels.Glasses;

		/// <summary>
		/// Runs on every activation, so the header and save buttons follow the tutorial flag as it
		/// is each time the panel opens.
		/// </summary>
		private void OnEnable()
		{
			CheckTutorialActive();
		}

		private void Awake()
		{
			_colorsList = new List<GameObject>();
			_elementsList = new List<GameObject>();
			// Created before any numbered button; its name comes before "01ElementButton" and the
			// rest.
			_emptyElement = NGUITools.AddChild(ElementsTable.gameObject, ElementButtonPrefab);
			_emptyElement.transform.name = "00ElementButton";
			AvatarElementButton emptyButton = _emptyElement.GetComponent<AvatarElementButton>();
			// Index -1 is forwarded unchanged to the current element's SetElementIndex when this
			// button is used.
			emptyButton.index = -1;
			emptyButton.AvatarPanel = this;
		}

		private void Start()
		{
			// Female avatars start with the whisker tab locked.
			if (AvatarController.CurrentGender == AvatarInfo.AvatarGender.Female)
			{
				LockWhiskerButton();
			}
			HairButton.SimulateClick();
		}

		public override void OpenPanel()
		{
			if (!_isOpen)
			{
				_isOpen = true;
				base.gameObject.SetActive(true);
				// Tap-for-money is off while open and restored in ClosePanel; the task label is
				// hidden only outside the tutorial with no tap multiplier active, and ClosePanel
				// restores it under the same condition.
				HUDManager.SINGLETON.DisableTapForMoney();
				if (!LevelManager.SINGLETON.TapMultiplierActivated && !LevelManager.SINGLETON.IsTutorial)
				{
					HUDManager.SINGLETON.SetActiveTaskLabel(false);
				}
			}
		}

		public override void ClosePanel()
		{
			if (_isOpen)
			{
				base.gameObject.SetActive(false);
				HUDManager.SINGLETON.EnableTapForMoney();
				if (!LevelManager.SINGLETON.TapMultiplierActivated && !LevelManager.SINGLETON.IsTutorial)
				{
					HUDManager.SINGLETON.SetActiveTaskLabel(true);
				}
				_isOpen = false;
			}
		}

		public void SetCurrentPanel(AvatarPanels panel)
		{
			// Re-selecting the current category returns early and does not rebuild the rows.
			if (panel == currentPanel)
			{
				return;
			}
			currentPanel = panel;
			initCurrentPanel();
		}

		private void CheckTutorialActive()
		{
			if (LevelManager.SINGLETON.IsTutorial)
			{
				AvatarPanelHeader.SetActive(false);
				AvatarSaveButton.SetActive(false);
				AvatarSaveButtonTutorial.SetActive(true);
			}
			else
			{
				AvatarPanelHeader.SetActive(true);
				AvatarSaveButton.SetActive(true);
				AvatarSaveButtonTutorial.SetActive(false);
			}
		}

		/// <summary>
		/// Female while Face is shown: the hair tab is clicked instead of rebuilding Face, then
		/// whiskers are locked; otherwise the current category's rows are rebuilt.
		/// </summary>
		public void SwitchedGender()
		{
			if (AvatarController.CurrentGender == AvatarInfo.AvatarGender.Female)
			{
				if (currentPanel == AvatarPanels.Face)
				{
					HairButton.SimulateClick();
				}
				else
				{
					initCurrentPanel();
				}
				LockWhiskerButton();
			}
			else
			{
				UnlockWhiskerButton();
				initCurrentPanel();
			}
		}

		/// <summary>
		/// Disabling the UIButton component blocks its clicks; the grey tint is the visible cue and
		/// UnlockWhiskerButton restores white.
		/// </summary>
		private void LockWhiskerButton()
		{
			WhiskerButton.enabled = false;
			WhiskerButtonBackground.color = new Color(0.5f, 0.5f, 0.5f);
			WhiskerButtonIcon.color = new Color(0.5f, 0.5f, 0.5f);
		}

		private void UnlockWhiskerButton()
		{
			WhiskerButton.enabled = true;
			WhiskerButtonBackground.color = new Color(1f, 1f, 1f);
			WhiskerButtonIcon.color = new Color(1f, 1f, 1f);
		}

		/// <summary>
		/// Rebuilds both rows for currentPanel: picks sprites, colours and tint, sets the target
		/// height and row visibility, grows the pools if needed, then shows the first N buttons of
		/// each pool and hides the rest.
		/// </summary>
		private void initCurrentPanel()
		{
			// Categories without sprites or colours keep these empty lists, so their count is zero
			// and every pooled button in that row is hidden.
			List<Sprite> sprites = new List<Sprite>();
			List<Color> colors = new List<Color>();
			// Element tint; it stays white for Hat and Glasses, which have no colour element.
			Color elementColor = Color.white;
			switch (currentPanel)
			{
			case AvatarPanels.Hair:
				sprites = HairElement.GetSpriteList();
				colors = HairColorElement.ColorList;
				elementColor = HairColorElement.GetCurrentColor();
				_panelHeight = AvatarPanelMaxHeight;
				_emptyElement.SetActive(true);
				ColorsRow.SetActive(true);
				ElementsRow.SetActive(true);
				break;
			case AvatarPanels.Skin:
				// Only the face colour list feeds the swatches, though SetElementColor applies the
				// chosen index to face, neck and both arms.
				colors = FaceColorElement.ColorList;
				_panelHeight = AvatarPanelColorsHeight;
				ColorsRow.SetActive(true);
				ElementsRow.SetActive(false);
				break;
			case AvatarPanels.Face:
				sprites = WhiskerElement.GetSpriteList();
				colors = WhiskerColorElement.ColorList;
				elementColor = WhiskerColorElement.GetCurrentColor();
				_panelHeight = AvatarPanelMaxHeight;
				_emptyElement.SetActive(true);
				ColorsRow.SetActive(true);
				ElementsRow.SetActive(true);
				break;
			case AvatarPanels.Shirt:
				sprites = ShirtElement.GetSpriteList();
				colors = ShirtColorElement.ColorList;
				elementColor = ShirtColorElement.GetCurrentColor();
				_panelHeight = AvatarPanelMaxHeight;
				_emptyElement.SetActive(false);
				ColorsRow.SetActive(true);
				ElementsRow.SetActive(true);
				break;
			case AvatarPanels.Hat:
				sprites = HatElement.GetSpriteList();
				_panelHeight = AvatarPanelElementsHeight;
				_emptyElement.SetActive(true);
				ColorsRow.SetActive(false);
				ElementsRow.SetActive(true);
				break;
			case AvatarPanels.Glasses:
				sprites = GlassElement.GetSpriteList();
				_panelHeight = AvatarPanelElementsHeight;
				_emptyElement.SetActive(true);
				ColorsRow.SetActive(false);
				ElementsRow.SetActive(true);
				break;
			default:
				return;
			}
			// Stopping by name before restarting leaves one height animation running when tabs
			// change quickly.
			StopCoroutine("AvatarPanelHeightCoroutine");
			StartCoroutine("AvatarPanelHeightCoroutine");
			AvatarPanelTable.Reposition();
			_neededColors = colors.Count;
			_neededElements = sprites.Count;
			// Pools only grow: with 5 buttons and 8 colours the loop creates indices 5 to 7 named
			// "06ColorButton" to "08ColorButton"; when fewer are needed nothing is created.
			if (_neededColors >= _colorsList.Count)
			{
				for (int i = _currentColors; i < _neededColors; i++)
				{
					GameObject colorButtonObject = NGUITools.AddChild(ColorsTable.gameObject, ColorButtonPrefab);
					colorButtonObject.transform.name = (i + 1).ToString("D2") + "ColorButton";
					AvatarColorButton colorButton = colorButtonObject.GetComponent<AvatarColorButton>();
					colorButton.ColorIndex = i;
					colorButton.AvatarPanel = this;
					_colorsList.Add(colorButtonObject);
					_currentColors++;
				}
			}
			if (_neededElements >= _elementsList.Count)
			{
				for (int j = _currentElements; j < _neededElements; j++)
				{
					GameObject elementButtonObject = NGUITools.AddChild(ElementsTable.gameObject, ElementButtonPrefab);
					elementButtonObject.transform.name = (j + 1).ToString("D2") + "ElementButton";
					AvatarElementButton elementButton = elementButtonObject.GetComponent<AvatarElementButton>();
					elementButton.index = j;
					elementButton.AvatarPanel = this;
					_elementsList.Add(elementButtonObject);
					_currentElements++;
				}
			}
			// Surplus buttons stay pooled but inactive, e.g. 8 pooled and 5 needed shows 0-4 with
			// colors[0..4] and hides 5-7.
			for (int k = 0; k < _colorsList.Count; k++)
			{
				if (k < _neededColors)
				{
					_colorsList[k].SetActive(true);
					_colorsList[k].GetComponent<AvatarColorButton>().SetSpriteColor(colors[k]);
				}
				else
				{
					_colorsList[k].SetActive(false);
				}
			}
			for (int l = 0; l < _elementsList.Count; l++)
			{
				if (l < _neededElements)
				{
					_elementsList[l].SetActive(true);
					// Each visible element button gets its sprite and the category's current tint.
					_elementsList[l].GetComponent<AvatarElementButton>().SetSprite(sprites[l], elementColor);
				}
				else
				{
					_elementsList[l].SetActive(false);
				}
			}
			// Re-lays out both grids and springs both scroll panels to x = 10, the same right
			// limit the Move*Limited methods clamp to.
			ColorsTable.Reposition();
			ColorsTable.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			SpringPanel.Begin(ColorsPanel.gameObject, new Vector3(10f, 0f, 0f), 30f);
			ElementsTable.Reposition();
			ElementsTable.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			SpringPanel.Begin(ElementsPanel.gameObject, new Vector3(10f, 0f, 0f), 30f);
		}

		/// <summary>
		/// Eases the top anchor toward _panelHeight; timer grows by 5 × deltaTime, so at 60 fps it
		/// runs about 13 frames. Each step interpolates from the already moved value and truncates
		/// to int, so the final assignment is needed to land exactly on the target.
		/// </summary>
		private IEnumerator AvatarPanelHeightCoroutine()
		{
			float timer = 0f;
			float smoothValue = 5f;
			while (timer <= 1f)
			{
				AvatarPanelWidget.topAnchor.absolute = (int)Mathf.SmoothStep(AvatarPanelWidget.topAnchor.absolute, _panelHeight, timer);
				timer += smoothValue * Time.deltaTime;
				yield return null;
			}
			AvatarPanelWidget.topAnchor.absolute = _panelHeight;
		}

		/// <summary>
		/// Skin sets the same index on face, neck and both arms; Hair, Face and Shirt also retint
		/// the element buttons; Hat and Glasses ignore colour.
		/// </summary>
		public void SetElementColor(int colorIndex)
		{
			switch (currentPanel)
			{
			case AvatarPanels.Hair:
				HairColorElement.SetColor(colorIndex);
				UpdateElementsColor(HairColorElement.GetCurrentColor());
				break;
			case AvatarPanels.Skin:
				FaceColorElement.SetColor(colorIndex);
				NeckColorElement.SetColor(colorIndex);
				LeftArmColorElement.SetColor(colorIndex);
				RightArmColorElement.SetColor(colorIndex);
				break;
			case AvatarPanels.Face:
				WhiskerColorElement.SetColor(colorIndex);
				UpdateElementsColor(WhiskerColorElement.GetCurrentColor());
				break;
			case AvatarPanels.Shirt:
				ShirtColorElement.SetColor(colorIndex);
				UpdateElementsColor(ShirtColorElement.GetCurrentColor());
				break;
			case AvatarPanels.Hat:
				break;
			case AvatarPanels.Glasses:
				break;
			}
		}

		/// <summary>
		/// Scrolls the colour row by offset within [minX, 10]; minX is the negative overflow, e.g.
		/// 8 cells of 100 in a 500-wide panel give -300. When every cell fits, minX &gt;= 0 and
		/// nothing moves.
		/// </summary>
		private void MoveColorsPanelLimited(float offset)
		{
			float maxX = 10f;
			float minX = -(_neededColors * ColorsTable.cellWidth - ColorsPanel.width);
			if (!(minX >= 0f))
			{
				float x = Mathf.Clamp(ColorsPanel.gameObject.transform.localPosition.x + offset, minX, maxX);
				SpringPanel.Begin(ColorsPanel.gameObject, new Vector3(x, 0f, 0f), 10f);
			}
		}

		/// <summary>
		/// Forwards the clicked index, including -1 from the empty button, to the current
		/// category's element; Skin ignores it.
		/// </summary>
		public void SetElement(int elementIndex)
		{
			switch (currentPanel)
			{
			case AvatarPanels.Hair:
				HairElement.SetElementIndex(elementIndex);
				break;
			case AvatarPanels.Skin:
				break;
			case AvatarPanels.Face:
				WhiskerElement.SetElementIndex(elementIndex);
				break;
			case AvatarPanels.Shirt:
				ShirtElement.SetElementIndex(elementIndex);
				break;
			case AvatarPanels.Hat:
				HatElement.SetElementIndex(elementIndex);
				break;
			case AvatarPanels.Glasses:
				GlassElement.SetElementIndex(elementIndex);
				break;
			}
		}

		/// <summary>
		/// Re-reads the current category's colour and retints the element buttons; Skin, Hat and
		/// Glasses leave the buttons as they are.
		/// </summary>
		public void UpdateElementsColorAuto()
		{
			Color color;
			switch (currentPanel)
			{
			case AvatarPanels.Hair:
				color = HairColorElement.GetCurrentColor();
				break;
			case AvatarPanels.Face:
				color = WhiskerColorElement.GetCurrentColor();
				break;
			case AvatarPanels.Shirt:
				color = ShirtColorElement.GetCurrentColor();
				break;
			case AvatarPanels.Hat:
			case AvatarPanels.Glasses:
				return;
			default:
				return;
			}
			UpdateElementsColor(color);
		}

		/// <summary>
		/// Tints every pooled element button, inactive ones included.
		/// </summary>
		private void UpdateElementsColor(Color color)
		{
			for (int i = 0; i < _elementsList.Count; i++)
			{
				_elementsList[i].GetComponent<AvatarElementButton>().SetColor(color);
			}
		}

		/// <summary>
		/// Same limits as MoveColorsPanelLimited, but the empty button counts as a cell while
		/// active, e.g. 6 sprites plus empty gives 7 cells.
		/// </summary>
		private void MoveElementsPanelLimited(float offset)
		{
			float maxX = 10f;
			int cellCount = _neededElements + (_emptyElement.activeSelf ? 1 : 0);
			float minX = -(cellCount * ElementsTable.cellWidth - ElementsPanel.width);
			if (!(minX >= 0f))
			{
				float x = Mathf.Clamp(ElementsPanel.gameObject.transform.localPosition.x + offset, minX, maxX);
				SpringPanel.Begin(ElementsPanel.gameObject, new Vector3(x, 0f, 0f), 10f);
			}
		}
	}
}
