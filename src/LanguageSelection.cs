using UnityEngine;

/// <summary>
/// Very simple script that can be used to populate a popup list with the list of known languages.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Filled in Awake so the list is populated before any Start handler reads it.
	/// </summary>
	void Awake () { mList = GetComponent<UIPopupList>(); Refresh(); }
	/// <summary>
	/// Added in Start, after Awake set value, so the initial fill does not go through this handler.
	/// </summary>
	void Start () { EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; }); }

	/// <summary>
	/// Refresh the popup list if the labels change.
	/// </summary>

	public void Refresh ()
	{
		// Does nothing if the list component or the language table is missing, leaving existing
		// items in place.
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// Set after the items are added so the current language is selected from the new list.
			mList.value = Localization.language;
		}
	}
}
