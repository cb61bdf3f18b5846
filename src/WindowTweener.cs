/*
 * Opens and closes a window by playing every UITweener on the ElementList transforms forward or in
 * reverse. Those elements are hidden at Start unless OpenPanel ran first, shown on open, and
 * hidden again once the longest tween has had time to reverse, unless the window reopened
 * meanwhile. OnOpen, OnClose and OnCloseFinished fire at those three points, and _isOpen makes
 * repeated open or close calls do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindowTweener : MonoBehaviour
{
	public bool CanBeDeactivated = true;

	public List<Transform> ElementList;

	private List<UITweener> _tweenList;

	public bool AutoAdjustTweenerHeight = true;

	public List<EventDelegate> OnOpen;

	public List<EventDelegate> OnClose;

	public List<EventDelegate> OnCloseFinished;

	public string GoogleAnalyticsString = string.Empty;

	public bool TrackedByGoogleAnalytics;

	public bool LockButtonsWhenClosing;

	/// <summary>
	/// Any SetActiveGameObjects call sets this, so an OpenPanel before Start keeps Start from
	/// hiding the elements.
	/// </summary>
	private bool _started;

	private bool _isOpen;

	public bool IsOpen
	{
		get
		{
			return _isOpen;
		}
	}

	private void Awake()
	{
		_tweenList = new List<UITweener>();
		for (int i = 0; i < ElementList.Count; i++)
		{
			UITweener[] tweeners = ElementList[i].GetComponents<UITweener>();
			for (int j = 0; j < tweeners.Length; j++)
			{
				_tweenList.Add(tweeners[j]);
			}
		}
	}

	private void Start()
	{
		if (!_started)
		{
			SetActiveGameObjects(false);
		}
	}

	public virtual void TogglePanel()
	{
		if (_isOpen)
		{
			ClosePanel();
		}
		else
		{
			OpenPanel();
		}
	}

	public virtual void OpenPanel()
	{
		if (!_isOpen)
		{
			_isOpen = true;
			SetActiveGameObjects(true);
			if (TrackedByGoogleAnalytics)
			{
				GoogleAnalyticsServer.SINGLETON.SendView(GoogleAnalyticsString);
			}
			for (int i = 0; i < _tweenList.Count; i++)
			{
				if (AutoAdjustTweenerHeight)
				{
					// Exact type match, so subclasses of TweenHeight are not adjusted.
					TweenHeight tweenHeight = (_tweenList[i].GetType() == typeof(TweenHeight)) ? (TweenHeight)_tweenList[i] : null;
					if (tweenHeight != null)
					{
						// Keeps the to/from ratio while restarting from the current height, e.g.
						// from 100, to 200, current 150 gives ratio 2, then from 150 and to 300.
						float heightRatio = (float)tweenHeight.to / tweenHeight.from;
						tweenHeight.SetStartToCurrentValue();
						tweenHeight.to = (int)(tweenHeight.from * heightRatio);
					}
				}
				_tweenList[i].PlayForward();
			}
			// Cleared after the first open, so the height adjustment runs only once.
			AutoAdjustTweenerHeight = false;
			if (OnOpen.Count > 0)
			{
				EventDelegate.Execute(OnOpen);
			}
			if (LockButtonsWhenClosing)
			{
				foreach (UIButton button in GetComponentsInChildren<UIButton>())
				{
					button.EnableButton();
				}
			}
		}
	}

	[ContextMenu("Close Panel")]
	public void ClosePanel()
	{
		if (!_isOpen)
		{
			return;
		}
		_isOpen = false;
		// The coroutine below can start only while the object is active in the hierarchy; with an
		// inactive parent, deactivation and OnCloseFinished are skipped.
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		// The wait before hiding is the longest tween duration, e.g. tweens of 0.2 and 0.35 s give
		// 0.35 s.
		float longestDuration = 0f;
		for (int i = 0; i < _tweenList.Count; i++)
		{
			if (_tweenList[i].duration > longestDuration)
			{
				longestDuration = _tweenList[i].duration;
			}
			_tweenList[i].PlayReverse();
		}
		if (OnClose.Count > 0)
		{
			EventDelegate.Execute(OnClose);
		}
		if (base.gameObject.activeSelf && base.gameObject.activeInHierarchy)
		{
			StartCoroutine(DeactivateAfterClose(longestDuration));
		}
		if (LockButtonsWhenClosing)
		{
			foreach (UIButton button in GetComponentsInChildren<UIButton>())
			{
				button.DisableButton();
			}
		}
	}

	private void SetActiveGameObjects(bool active)
	{
		_started = true;
		// With CanBeDeactivated false the elements stay active, but _started is still set.
		if (!CanBeDeactivated)
		{
			return;
		}
		for (int i = 0; i < ElementList.Count; i++)
		{
			ElementList[i].gameObject.SetActive(active);
		}
	}

	private IEnumerator DeactivateAfterClose(float duration)
	{
		yield return new WaitForSeconds(duration);
		// Skips hiding and OnCloseFinished if the window reopened during the wait.
		if (!_isOpen)
		{
			SetActiveGameObjects(false);
			if (OnCloseFinished.Count > 0)
			{
				EventDelegate.Execute(OnCloseFinished);
			}
		}
	}

	private void OnDestroy()
	{
		ElementList.Clear();
		_tweenList.Clear();
		OnOpen.Clear();
		OnClose.Clear();
		OnCloseFinished.Clear();
		ElementList = null;
		_tweenList = null;
		OnOpen = null;
		OnClose = null;
		OnCloseFinished = null;
	}
}
