using UnityEngine;
using System;

[System.Serializable]
public class PowerUpSpecialDelivery : PowerUpBase
{

	public override void ApplyEffect() {
        // If a box is already dropped, one extra box is counted so the total still reaches
        // ModifierValue. This changes the stored ModifierValue, so repeated use on the same
        // instance keeps growing it.
        if (LevelManager.SINGLETON.DronLauncher.DronElement.BoxDropped == true )ModifierValue += 1; //In case the drone is ready to launch a box, it won't check for it, causing unexpected behaviour. With this addition it prevents it
        // ModifierValue is truncated into a box count.
        LevelManager.SINGLETON.BoxesToDeliver = (int) ModifierValue;
        LevelManager.SINGLETON.SpecialDelivery = true;
        HUDManager.SINGLETON.StartSpecialDelivery();
        HUDManager.SINGLETON.UpdateDronLauncher();
        LevelManager.SINGLETON.DronLauncher.DronElement._Box.ChangeLabel();
        // The timer restarts only when no box is pending.
        if (LevelManager.SINGLETON.DronLauncher.DronElement.BoxDropped == false) LevelManager.SINGLETON.DronLauncher.ResetTimer();
	}

    public override void ResetEffect() { 
        LevelManager.SINGLETON.SpecialDelivery = false;
        // The delivered count is cleared so the next delivery starts from zero.
        LevelManager.SINGLETON.BoxesDelivered = 0;
        HUDManager.SINGLETON.UpdateShopPanel();
    }
    
}
