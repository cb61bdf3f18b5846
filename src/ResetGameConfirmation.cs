/*
 * Sets up the reset-game confirmation. Until the player has reset at least once or the pick
 * reaches level 75, the button is disabled and a reach-level hint shows; otherwise the
 * are-you-sure text shows and the button works. The pick is fetched from HUDManager on the first
 * UpdateValues call.
 */
using UnityEngine;

public class ResetGameConfirmation : MonoBehaviour
{
    public GameObject AreYouSureLabel;
    public GameObject ReachLevelLabel;

    public UIButton Button;

    private PickMiner _pick;

    private bool _initValues;

    //-------------------------------------------------------------

    private void initValues()
    {
        _pick = HUDManager.SINGLETON.GetPick();
        
        _initValues = true;
    }

    //-------------------------------------------------------------

    public void UpdateValues()
    {
        if (!_initValues)
        {
            initValues();
        }

        // Example: no resets and a pick at level 40 disables the button. Level 75, or any earlier
        // reset at any level, enables it.
        if (ProfileServer.SINGLETON.GameProgressInfo.ResetGameCount == 0 && _pick.CurrentLevel < 75)
        {
            Button.DisableButton();
            AreYouSureLabel.SetActive(false);
            ReachLevelLabel.SetActive(true);
        }
        else
        {
            Button.EnableButton();
            AreYouSureLabel.SetActive(true);
            ReachLevelLabel.SetActive(false);
        }
    }
}
