/*
 * Abstract base that holds the settings shared by every power-up and requires each subclass to
 * implement ApplyEffect and ResetEffect. The XmlInclude attributes let XmlSerializer read and
 * write the listed subclasses through a PowerUpBase reference. A subclass left off this list can't
 * be serialized that way.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Base class to control all power ups. Each power up must be included here
/// </summary>
[System.Serializable]
[XmlInclude(typeof(PowerUpDecreaseInvestments))]
[XmlInclude(typeof(PowerUpDecreaseMoney))]
[XmlInclude(typeof(PowerUpEarnPremiumCoin))]
[XmlInclude(typeof(PowerUpIncreaseInvestments))]
[XmlInclude(typeof(PowerUpLoseInvestment))]
[XmlInclude(typeof(PowerUpMoneyBlast))]
[XmlInclude(typeof(PowerUpMoneyBlastMini))]
[XmlInclude(typeof(PowerUpTapMultiplier))]
[XmlInclude(typeof(PowerUpEarnUnboxedPremiumCoin))]
[XmlInclude(typeof(PowerUpAutoTap))]
[XmlInclude(typeof(PowerUpSpecialDelivery))]
public abstract class PowerUpBase
{
    //Public variables

	public float ModifierValue;
    public float Duration;
    public bool AvatarComment;
    public bool HasCustomPosition;
    public Vector3 CustomPosition = Vector3.zero;

	#region Power up execution
    
    /// <summary>
    /// ApplyEffect starts the effect and ResetEffect undoes it. Subclasses with one-shot effects
    /// leave ResetEffect empty.
    /// </summary>
    public abstract void ApplyEffect();
    public abstract void ResetEffect();

    #endregion
}
