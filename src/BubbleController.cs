using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The avatar's speech bubble: a comment after good or bad power-ups, on a new room item, and
/// after IdleTime seconds without taps. A bubble stays ShowTime seconds.
/// </summary>
public class BubbleController : MonoBehaviour
{
    public GameObject Bubble;
    public UILabel BubbleLabel;
    public float ShowTime = 4f;
    public float IdleTime = 20f;

    // I2 terms of each kind of comment; room comments are picked by index.
    public List<string> GoodSpeechTerms = new List<string>();
    public List<string> BadSpeechTerms = new List<string>();
    public List<string> RoomSpeechTerms = new List<string>();
    public List<string> IdleSpeechTerms = new List<string>();

    private float _idleTimer;
    private float _showTimeLeft;
    private string _currentTerm;

    void Start()
    {
        CloseBubble();
    }

    void Update()
    {
        if (_showTimeLeft > 0f)
        {
            _showTimeLeft -= Time.deltaTime;
            if (_showTimeLeft <= 0f)
            {
                CloseBubble();
            }
        }

        // Idle comments only come while nothing pauses the game (menus, tutorial, sleep...).
        if (LevelManager.GameFlow.IsGamePaused())
        {
            _idleTimer = 0f;
            return;
        }
        _idleTimer += Time.deltaTime;
        if (_idleTimer >= IdleTime)
        {
            _idleTimer = 0f;
            ThrowRandom(IdleSpeechTerms);
        }
    }

    public void ThrowGoodSpeech()
    {
        ThrowRandom(GoodSpeechTerms);
    }

    public void ThrowBadSpeech()
    {
        ThrowRandom(BadSpeechTerms);
    }

    public void ThrowRoomSpeech(int speechIndex)
    {
        if (speechIndex >= 0 && speechIndex < RoomSpeechTerms.Count)
        {
            Show(RoomSpeechTerms[speechIndex]);
        }
    }

    public void ResetIdleTimer()
    {
        _idleTimer = 0f;
    }

    public void CloseBubble()
    {
        _showTimeLeft = 0f;
        _currentTerm = null;
        Bubble.SetActive(false);
    }

    /// <summary>
    /// Shows again the comment that was still running when the menu was opened, in the current
    /// language.
    /// </summary>
    public void DrawBubbleAfterReturnToGameplay()
    {
        if (_currentTerm != null && _showTimeLeft > 0f)
        {
            Show(_currentTerm);
        }
    }

    private void ThrowRandom(List<string> terms)
    {
        if (terms.Count > 0)
        {
            Show(terms[Random.Range(0, terms.Count)]);
        }
    }

    private void Show(string term)
    {
        _currentTerm = term;
        _showTimeLeft = ShowTime;
        _idleTimer = 0f;
        BubbleLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(term);
        Bubble.SetActive(true);
    }
}
