// Part of the stand-in for the NGUI toolkit: input and controls. UICamera turns the host's clicks and the screen's
// taps into NGUI press/click events; UIButton, UIPopupList, UIInput, UIProgressBar, UIScrollView and
// UIDragScrollView hold their state; UITable and UIGrid line up their children.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI's event source. There are no colliders to hit: Click/Press deliver to the given object, and a screen tap
/// (a frame in which the mouse button went down) goes to fallThrough.
/// </summary>
public class UICamera : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	/// <summary>Raised for every click and every press/release, with the object concerned.</summary>
	public static VoidDelegate onClick;
	public static BoolDelegate onPress;
	/// <summary>The object that receives the events that hit nothing (every screen tap).</summary>
	public static GameObject fallThrough;
	/// <summary>The event camera, set by an enabled UICamera each frame.</summary>
	public static Camera currentCamera;

	/// <summary>Press and release, then click: raises onPress/onClick and sends OnPress(bool)/OnClick to go's components.</summary>
	public static void Click(GameObject go)
	{
		Press(go, true);
		Press(go, false);
		onClick = Live(onClick);
		if (onClick != null) onClick(go);
		if (go != null) PlayerLoop.Send(go, "OnClick");
	}

	public static void Press(GameObject go, bool pressed)
	{
		onPress = Live(onPress);
		if (onPress != null) onPress(go, pressed);
		if (go != null) PlayerLoop.Send(go, "OnPress", pressed);
	}

	/// <summary>
	/// Drops handlers whose object is destroyed: such objects unsubscribe in OnDisable/OnDestroy, which a
	/// PlayerLoop.Reset skips.
	/// </summary>
	static T Live<T>(T handlers) where T : System.Delegate
	{
		if (handlers == null) return null;
		foreach (System.Delegate h in handlers.GetInvocationList())
			if (h.Target is UnityEngine.Object o && o == null) handlers = (T)System.Delegate.Remove(handlers, h);
		return handlers;
	}

	protected void Update()
	{
		currentCamera = GetComponent<Camera>();
		if (Input.GetMouseButtonDown(0)) Click(fallThrough);
	}
}

/// <summary>A clickable control: a click runs onClick while the button is enabled.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mIsEnabled = true;

	/// <summary>Whether clicks get through; false also while the component itself is disabled.</summary>
	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

	public void EnableButton() { isEnabled = true; }
	public void DisableButton() { isEnabled = false; }

	/// <summary>Clicks the button from code: every component on its object gets OnClick, as for a real click.</summary>
	public void SimulateClick() { PlayerLoop.Send(gameObject, "OnClick"); }

	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>A list of choices with the chosen one in value; choosing runs onChange with current set to this list.</summary>
public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			UIPopupList previous = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = previous; }
		}
	}

	public void Clear() { items.Clear(); }
}

/// <summary>A text field; its value is shown in its label. A changed value runs onChange.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string text = value ?? "";
			if (label != null) label.text = text;
			if (mValue == text) return;
			mValue = text;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	float mValue;
	/// <summary>The filled part, from 0 to 1.</summary>
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>A scrolled area; ResetPosition moves the content back to where it started.</summary>
public class UIScrollView : MonoBehaviour
{
	Vector3 mStart;
	bool mHasStart;

	protected void Awake() { mStart = transform.localPosition; mHasStart = true; }

	public void ResetPosition()
	{
		if (mHasStart) transform.localPosition = mStart;
	}
}

/// <summary>Lets drags on this object scroll a scroll view; there is no dragging here, only the switch.</summary>
public class UIDragScrollView : MonoBehaviour
{
}

/// <summary>Stacks its active children downwards, each as high as its widget.</summary>
public class UITable : MonoBehaviour
{

	/// <summary>The children in order, active or not.</summary>
	public List<Transform> GetChildList() => NGUITools.Children(transform);

	public virtual void Reposition()
	{
		float y = 0f;
		foreach (Transform child in GetChildList())
		{
			if (!child.gameObject.activeSelf) continue;
			UIWidget w = child.GetComponent<UIWidget>();
			child.localPosition = new Vector3(0f, y, 0f);
			y -= w != null ? w.height : 0;
		}
	}
}

/// <summary>Lines up its active children in a row of cells cellWidth wide.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	/// <summary>The children in order, active or not.</summary>
	public List<Transform> GetChildList() => NGUITools.Children(transform);

	public virtual void Reposition()
	{
		int n = 0;
		foreach (Transform child in GetChildList())
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(n * cellWidth, 0f, 0f);
			n++;
		}
	}
}
