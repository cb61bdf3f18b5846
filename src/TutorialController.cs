/*
 * Runs a tutorial defined as an inspector list of TutorialStep entries. Each ExecuteNextStep
 * applies the step at the current index and then advances it. Applying a step fires its actions,
 * toggles buttons, widget tints and objects, optionally logs an analytics event, and writes its
 * localized message to three panels. The delayed variants are throttled by a cooldown accumulated
 * in Update and a flag owned by a coroutine. Awake records each widget's original colour so
 * FinishTutorial can restore colours and re-enable buttons before calling LevelManager.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using System;
using System.Collections;

public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Cooldown in seconds; delayed step requests arriving sooner after the previous step are
    /// dropped.
    /// </summary>
    private const float MIN_TIME_BETWEEN_STEPS = 0.5f;

    public enum MoneyCountStep
    {
        FirstStep,
        SecondStep,
    }

    /// <summary>
    /// Two entries each, the same count as the MoneyCountStep values.
    /// </summary>
    public static readonly List<int> MONEY_COUNT_STEP = new List<int>() { 6, 17 };
    public static readonly List<Money> MONEY_COUNT_VALUES = new List<Money>() { (Money)50f, (Money)100f };

    /// <summary>
    /// One tutorial step's configuration. The base colour lists are not serialized and are rebuilt
    /// in Awake, parallel by index to the widget lists.
    /// </summary>
    [System.Serializable]
    public class TutorialStep : IDisposable
    {
		public List<UIButton> Activate;
		public List<UIButton> Deactivate;
        public List<UIWidget> WidgetToActivate;
        public List<UIWidget> WidgetToDeactivate;
        public List<Transform> ObjectToActivate;
        public List<Transform> ObjectToDeactivate;
        [NonSerialized] public List<Color> WidgetToActivateBaseColor;
        [NonSerialized] public List<Color> WidgetToDeactivateBaseColor;
		public List<EventDelegate> Actions;
        public string MessageTerm;
        public bool LogEvent;
        public string Action;
        public string Label;

        /// <summary>
        /// Empties the step's lists and releases the button, action, widget and colour list
        /// references.
        /// </summary>
        public void Dispose()
        {
            Activate.Clear();
            Deactivate.Clear();
            Actions.Clear();
            WidgetToActivate.Clear();
            WidgetToDeactivate.Clear();
            WidgetToActivateBaseColor.Clear();
            WidgetToDeactivateBaseColor.Clear();
            ObjectToActivate.Clear();
            ObjectToDeactivate.Clear();

            Activate = null;
            Deactivate = null;
            Actions = null;
            WidgetToActivate = null;
            WidgetToDeactivate = null;
            WidgetToActivateBaseColor = null;
            WidgetToDeactivateBaseColor = null;
        }
    }

    public List<TutorialStep> TutorialSteps;
    public GameObject UIFingers;
    public Color DarkenerColor;

    public int CurrentStep { get { return _currentStep; } }
    private int _currentStep = 0;

    private UILabel _infoPanelDescription;
    private UILabel _taskPanelDescription;
    private UILabel _completePanelDescription;
    /// <summary>
    /// Seconds since the last step or delayed request. It starts at the cooldown value so the very
    /// first delayed request is accepted.
    /// </summary>
    private float _currentTimeBetweenSteps;
    /// <summary>
    /// True while a delayed step is pending, so overlapping delayed requests cannot queue a second
    /// step.
    /// </summary>
    private bool _callingNextStepDelayed;
    private GameObject _tapFingerSprite;

    private void Awake()
    {
        _currentTimeBetweenSteps = MIN_TIME_BETWEEN_STEPS;

        // Fixed child paths; if any part is missing, Find returns null and the next call throws.
        _infoPanelDescription = transform.Find("2InfoPanel").Find("Background").Find("DescriptionLabel").GetComponent<UILabel>();
        _taskPanelDescription = transform.Find("3TaskPanel").Find("Background").Find("DescriptionLabel").GetComponent<UILabel>();
        _completePanelDescription = transform.Find("4CompletePanel").Find("Background").Find("DescriptionLabel").GetComponent<UILabel>();
        _tapFingerSprite = transform.Find("2InfoPanel").Find("Background").Find("TapFinger").gameObject;

        // Must run before any step recolours widgets, otherwise the captured "base" colour would
        // be the tutorial tint.
        for (int i = 0; i < TutorialSteps.Count; i++)
        {
            TutorialSteps[i].WidgetToActivateBaseColor = new List<Color>();
            for (int j = 0; j < TutorialSteps[i].WidgetToActivate.Count; j++)
            {
                TutorialSteps[i].WidgetToActivateBaseColor.Add(TutorialSteps[i].WidgetToActivate[j].color);
            }
            TutorialSteps[i].WidgetToDeactivateBaseColor = new List<Color>();
            for (int j = 0; j < TutorialSteps[i].WidgetToDeactivate.Count; j++)
            {
                TutorialSteps[i].WidgetToDeactivateBaseColor.Add(TutorialSteps[i].WidgetToDeactivate[j].color);
            }
        }
    }

    private void Update()
    {
        _currentTimeBetweenSteps += Time.deltaTime;
    }

    /// <summary>
    /// Requires CurrentStep &lt; TutorialSteps.Count. Calling it after the last step indexes past
    /// the list and throws.
    /// </summary>
    public void ExecuteNextStep()
    {
        if (TutorialSteps[_currentStep].LogEvent)
        {
            GoogleAnalyticsServer.SINGLETON.SendEvent("Tutorial", TutorialSteps[_currentStep].Action, TutorialSteps[_currentStep].Label, true);
        }
        // Resetting here also restarts the cooldown for direct calls, so a delayed request within
        // 0.5 s afterwards is ignored.
        _currentTimeBetweenSteps = 0;
        EventDelegate.Execute(TutorialSteps[_currentStep].Actions);
        for (int i = 0; i < TutorialSteps[_currentStep].Activate.Count; i++)
        {
            TutorialSteps[_currentStep].Activate[i].isEnabled = true;
        }
        for (int i = 0; i < TutorialSteps[_currentStep].Deactivate.Count; i++)
        {
            TutorialSteps[_currentStep].Deactivate[i].isEnabled = false;
        }
        for (int i = 0; i < TutorialSteps[_currentStep].WidgetToActivate.Count; i++)
        {
            // White shows the widget at its untinted texture colour; 0.5 grey dims it.
            TutorialSteps[_currentStep].WidgetToActivate[i].color = new Color(1.0f, 1.0f, 1.0f);
        }
        for (int i = 0; i < TutorialSteps[_currentStep].WidgetToDeactivate.Count; i++)
        {
            TutorialSteps[_currentStep].WidgetToDeactivate[i].color = new Color(0.5f, 0.5f, 0.5f);
        }
        for (int i = 0; i < TutorialSteps[_currentStep].ObjectToActivate.Count; i++)
        {
            TutorialSteps[_currentStep].ObjectToActivate[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < TutorialSteps[_currentStep].ObjectToDeactivate.Count; i++)
        {
            TutorialSteps[_currentStep].ObjectToDeactivate[i].gameObject.SetActive(false);
        }

        // The same translated text goes to all three panels, whichever one is visible.
        string messageText = LocalizationManager.GetTermTranslation(TutorialSteps[_currentStep].MessageTerm);

        _infoPanelDescription.text = messageText;
        _taskPanelDescription.text = messageText;
        _completePanelDescription.text = messageText;

        // Incremented last, so CurrentStep now points at the step not yet applied.
        _currentStep++;
    }

    /// <summary>
    /// Reads the step at the current index, i.e. the next step to be executed, not the one just
    /// applied.
    /// </summary>
    public void SetTaskInGameLabelText()
    {
        HUDManager.SINGLETON.TaskInGameLabelCustomText(LocalizationManager.GetTermTranslation(TutorialSteps[_currentStep].MessageTerm));
    }

    public void ExecuteNextStepIfTutorial()
    {
        if (LevelManager.SINGLETON.IsTutorial)
            ExecuteNextStep();
    }

    /// <summary>
    /// Example: a tween of 1.0 s makes the step run 1.2 s later, provided 0.5 s have passed since
    /// the last step.
    /// </summary>
    public void ExecuteNextStepDelayed(UITweener maxTimeTween)
    {
        if (_callingNextStepDelayed || _currentTimeBetweenSteps < MIN_TIME_BETWEEN_STEPS)
            return;

        // Zeroed immediately so a second call in the same frame is rejected even before the
        // coroutine sets its flag.
        _currentTimeBetweenSteps = 0;
        StartCoroutine(NextStepDelayedCoroutine(maxTimeTween.duration));
    }

    /// <summary>
    /// Same throttling as ExecuteNextStepDelayed, but takes the wait directly instead of from a
    /// tween.
    /// </summary>
    public void ExecuteNextStepDelayedFloat(float duration)
    {
		if (_callingNextStepDelayed || _currentTimeBetweenSteps < MIN_TIME_BETWEEN_STEPS)
            return;

        _currentTimeBetweenSteps = 0;
        StartCoroutine(NextStepDelayedCoroutine(duration));
    }

    private IEnumerator NextStepDelayedCoroutine(float duration)
    {
        // StartCoroutine runs this synchronously up to the first yield, so the flag is set before
        // the starting call returns.
        _callingNextStepDelayed = true;
		yield return new WaitForSeconds(duration + 0.2f);
		ExecuteNextStep();
        _callingNextStepDelayed = false;
    }

    /// <summary>
    /// Walks every step, not just those already executed. It re-enables all Deactivate buttons and
    /// restores widget colours by index from the lists captured in Awake. Activate buttons and
    /// toggled objects keep their last state.
    /// </summary>
    public void FinishTutorial()
    {
        for (int i = 0; i < TutorialSteps.Count; i++)
        {
            for (int j = 0; j < TutorialSteps[i].Deactivate.Count; j++)
            {
                TutorialSteps[i].Deactivate[j].isEnabled = true;
            }
            for (int j = 0; j < TutorialSteps[i].WidgetToActivate.Count; j++)
            {
                TutorialSteps[i].WidgetToActivate[j].color = TutorialSteps[i].WidgetToActivateBaseColor[j];
            }
            for (int j = 0; j < TutorialSteps[i].WidgetToDeactivate.Count; j++)
            {
                TutorialSteps[i].WidgetToDeactivate[j].color = TutorialSteps[i].WidgetToDeactivateBaseColor[j];
            }
        }


        // Called only after the UI has been restored.
        LevelManager.SINGLETON.FinishTutorial();
    }

    public void ShowTapFinger() { _tapFingerSprite.SetActive(true); }
    public void HideTapFinger() { _tapFingerSprite.SetActive(false); }
    public void ShowUIFingers() { UIFingers.SetActive(true); }
    public void HideUIFingers() { UIFingers.SetActive(false); }

    /// <summary>
    /// Clears the step list and drops the cached panel references on destruction.
    /// </summary>
    void OnDestroy()
    {
        TutorialSteps.Clear();
        TutorialSteps = null;
        _infoPanelDescription = null;
        _taskPanelDescription = null;
        _completePanelDescription = null;
        _tapFingerSprite = null;
    }
}
