using UnityEngine;
using System.Xml.Serialization;
using static Constants.GameplayInfo;


/// <summary>
/// Auxiliar class used for calling how the power ups will work, from within the UNITY editor, instead of through the XML pipeline
/// </summary>
public class EditorPowerUp : MonoBehaviour {

    //Public variables
	public PowerUpTypes PowerType;
	public float ModifierValue;
    public float Duration;
    public bool AvatarComment;
    public bool HasCustomPosition;
    public Transform CustomPosition;
    public bool CancelIncrease;
    public bool CountForTask;

    #region Public functions

    /// <summary>
    /// Executes a power up
    /// </summary>
    public void Execute()
    {
        // A null CustomPosition falls back to Vector3.zero, so HasCustomPosition can be true while
        // the position passed is the origin.
        if (CustomPosition != null) PowerUpManager.SINGLETON.ActivateEffect(PowerType, CustomPosition.position, ModifierValue, CancelIncrease, CountForTask, Duration, AvatarComment, HasCustomPosition, true);
        else PowerUpManager.SINGLETON.ActivateEffect(PowerType, Vector3.zero, ModifierValue, CancelIncrease, CountForTask, Duration, AvatarComment, HasCustomPosition, true);
    }

    #endregion
    #region Unity events

		/// <summary>
		/// Drops the Transform reference when the component is destroyed.
		/// </summary>
		void OnDestroy() { CustomPosition = null; }

    #endregion
}
