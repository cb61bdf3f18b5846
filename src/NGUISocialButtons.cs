using UnityEngine;

/// <summary>
/// Social helper on the LevelManager object: pushes the current scores to the platform
/// leaderboards after a reset, a task or an opened box.
/// </summary>
public class NGUISocialButtons : MonoBehaviour
{
    public void SubmitLeaderboard()
    {
        OnlineStoreServicesServer.SINGLETON.SubmitLeaderboards();
    }
}
