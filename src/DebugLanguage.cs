/*
 * Toggles the current localization language between US English and Spanish (Spain).
 */
using UnityEngine;

public class DebugLanguage : MonoBehaviour {

	
	void Start () {
	
	}
	
	public void SwitchLanguage()
	{
	
		// Any other language switches to English.
		if(I2.Loc.LocalizationManager.CurrentLanguage=="English (United States)")
		{
			I2.Loc.LocalizationManager.CurrentLanguage= "Spanish (Spain)";
		}
		else
		{
			I2.Loc.LocalizationManager.CurrentLanguage= "English (United States)";
		}
	}
}
