using UnityEngine;

/// <summary>
/// Enables or disables a header button (money exchange, premium shop) and the buttons under it,
/// e.g. while the tutorial locks them.
/// </summary>
public class ControlEnableButton : MonoBehaviour
{
    public void EnableButton()
    {
        SetEnabled(true);
    }

    public void DisableButton()
    {
        SetEnabled(false);
    }

    private void SetEnabled(bool state)
    {
        foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
        {
            button.isEnabled = state;
        }
    }
}
