/*
 * Picks the back end from the running platform: iOS and Android get their native bridges, and any
 * other platform, the editor included, gets a logging-only implementation.
 */
using UnityEngine;

public class LCDMediationFactory
{

    public LCDMediationFactory()
	{
	}
	
	public static LCDMediationFactoryObject InitLCDMediationObjects()
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return new LCDMediationiOS();
        }
        else if (Application.platform == RuntimePlatform.Android) {
			return new LCDMediationAndroid();
        }

		return new LanraNoMediationEditor();
        
	}
}
