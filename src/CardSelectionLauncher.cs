/*
 * Schedules the card-selection panel at random intervals. ResetTimer picks a random delay from the
 * configured min/max range and starts a coroutine that waits that long. The coroutine keeps
 * waiting while the game is paused, a message panel is open, a special delivery or avatar creation
 * is active, or the panel is already open. It then runs the OnLaunch delegates once through
 * OpenPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InterfaceV2;

public class CardSelectionLauncher : MonoBehaviour
{
    public List<EventDelegate> OnLaunch;

    private float _leftTimeToLaunchPanel;
    private bool _isPanelOpen = false;

    public void ResetTimer()
    {
        _isPanelOpen = false;
        // Float Random.Range gives a delay between x and y, e.g. 60..120 seconds; the same delay
        // is reused for each retry below.
        _leftTimeToLaunchPanel = Random.Range(GameValues.TimeInfo.MinMaxCards.x, GameValues.TimeInfo.MinMaxCards.y);
        StartCoroutine(LaunchCardsCoroutine());
    }

    private IEnumerator LaunchCardsCoroutine()
    {
        // OpenPanel sets _isPanelOpen, which ends this loop, so a coroutine launches the panel at
        // most once.
        while (!_isPanelOpen)
        {
            yield return new WaitForSeconds(_leftTimeToLaunchPanel);
            while (!CanOpenPanel())
            {
                // While a tap multiplier runs, the next check waits for it to end plus 10 seconds;
                // e.g. 15 s left means a 25 s wait.
                if (PowerUpManager.SINGLETON.TapMultiplierDurationLeft > 0)
                {
                    yield return new WaitForSeconds(PowerUpManager.SINGLETON.TapMultiplierDurationLeft + 10);
                }
                else
                {
                    yield return new WaitForSeconds(_leftTimeToLaunchPanel);
                }
            }
            OpenPanel();
        }
    }

    public void OpenPanel()
    {
        _isPanelOpen = true;
        EventDelegate.Execute(OnLaunch);
    }

    public bool IsOpen()
    {
        return _isPanelOpen;
    }

    private bool CanOpenPanel()
    {
        return !_isPanelOpen && !LevelManager.GameFlow.IsGamePaused() && !MessagesPanel.SINGLETON.IsOpen() && !LevelManager.SINGLETON.SpecialDelivery && !LevelManager.SINGLETON.IsAvatarCreationActivated();
    }

    private void OnDestroy()
    {
        OnLaunch.Clear();
        OnLaunch = null;
    }
}
