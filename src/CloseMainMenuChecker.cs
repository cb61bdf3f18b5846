using UnityEngine;

/// <summary>
/// Runs the checks that wait for the player to leave the main menu: a pick bought in the menu may
/// have unlocked room elements, whose buttons are enabled now and announced with the unlock panel.
/// </summary>
public class CloseMainMenuChecker : MonoBehaviour
{
    public void MenuClose()
    {
        HUDManager.SINGLETON.UpdateRoomButtonsState(true);
    }
}
