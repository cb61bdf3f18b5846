using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns on and off the "new" badges of the menu buttons: casino free spin, unseen achievement,
/// completed task. Icons holds one badge object for each NotificationIndex, in enum order.
/// </summary>
public class NotificationIconController : MonoBehaviour
{
    public enum NotificationIndex
    {
        Achievements,
        Casino,
        Tasks
    }

    public List<GameObject> Icons = new List<GameObject>();

    public void ActivateNotification(NotificationIndex which)
    {
        SetIcon(which, true);
    }

    public void DeactivateNotification(NotificationIndex which)
    {
        SetIcon(which, false);
    }

    private void SetIcon(NotificationIndex which, bool active)
    {
        Icons[(int)which].SetActive(active);
    }
}
