// Part of the stand-in for the NGUI toolkit: tweens (UITweener and its Tween* kinds), UIPlayTween, which plays
// the tweens of a target, and SpringPanel, which eases a panel to a position. They run on game time in Update.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a value from `from` (factor 0) to `to` (factor 1) over `duration` seconds after `delay`, linearly,
/// while enabled. On reaching the end of its direction it disables itself and runs onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	/// <summary>UIPlayTween plays only the tweens of its own group.</summary>
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	bool mForward = true;
	bool mStarted;
	float mStartTime;

	public AnimationOrTween.Direction direction
	{
		get { return mForward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; }
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Runs from the current factor towards 1 (forward) or 0; the delay counts from the first play.</summary>
	public void Play(bool forward)
	{
		mForward = forward;
		if (!enabled) { mStarted = false; enabled = true; }
	}

	/// <summary>Puts the value back at the start of the current direction.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		OnUpdate(mFactor);
	}

	public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }
	public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

	/// <summary>Makes the object's current value the tween's `from`.</summary>
	public virtual void SetStartToCurrentValue() { }

	protected abstract void OnUpdate(float factor);

	protected virtual void Update()
	{
		if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		OnUpdate(mFactor);
		if (mForward ? mFactor >= 1f : mFactor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
	public override void SetStartToCurrentValue() { from = transform.localPosition; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
	public override void SetStartToCurrentValue() { from = transform.localScale; }
}

/// <summary>Tweens the alpha of the widget or panel on the same object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	protected override void OnUpdate(float f)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = from + (to - from) * f;
	}
	public override void SetStartToCurrentValue()
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) from = rect.alpha;
	}
}

/// <summary>Tweens the height of the widget on the same object.</summary>
public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;
	protected override void OnUpdate(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.height = (int)System.Math.Round(from + (to - from) * f);
	}
	public override void SetStartToCurrentValue()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) from = widget.height;
	}
}

/// <summary>Tweens Euler angles; the engine stand-in keeps no rotation, so the angles are held in `value`.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public Vector3 value;
	protected override void OnUpdate(float f) { value = from + (to - from) * f; }
	public override void SetStartToCurrentValue() { from = value; }
}

/// <summary>Plays the tweens of tweenGroup on this object, then runs onFinished once all have ended.</summary>
public class UIPlayTween : MonoBehaviour
{
	public int tweenGroup;
	/// <summary>Rewinds each tween to the start of the new direction before playing it.</summary>
	public bool resetOnPlay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	List<UITweener> mPlaying;

	public void Play(bool forward)
	{
		UITweener[] tweens = GetComponents<UITweener>();
		mPlaying = new List<UITweener>();
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			tw.Play(forward);
			if (resetOnPlay) tw.ResetToBeginning();
			mPlaying.Add(tw);
		}
	}

	protected void Update()
	{
		if (mPlaying == null) return;
		foreach (UITweener tw in mPlaying)
			if (tw != null && tw.enabled) return;
		mPlaying = null;
		EventDelegate.Execute(onFinished);
	}
}

/// <summary>Eases a panel's local position to a target, faster with more strength, then stops.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	protected void Update()
	{
		Vector3 d = target - transform.localPosition;
		if (d.x * d.x + d.y * d.y + d.z * d.z < 0.0001f)
		{
			transform.localPosition = target;
			enabled = false;
			return;
		}
		transform.localPosition = transform.localPosition + d * Mathf.Clamp01(strength * Time.deltaTime);
	}
}
