/*
 * Counts down one power-up's remaining time while sleep mode is off, and shows it on a label with
 * an optional background sprite. ActivateEffect stores the type, duration and multiplier and
 * starts the count. Update ticks it each frame, calls the virtual updateTextLabel so subclasses
 * can render the text, and clears everything at zero. ResetGame clears it early.
 */
using UnityEngine;
using Constants;
using I2.Loc;

public class PowerUpTimeLabel : MonoBehaviour
{
    public UISprite BackgroundSprite;

    protected UILabel _textLabel;
    private bool _isPowerUpActive;
    protected float _powerUpTimeLeft, _currentEffectMultiplier;
    protected GameplayInfo.PowerUpTypes _currentEffect;
    /// <summary>
    /// Anchor shift that is applied while no power-up is active and removed while one is. It is
    /// zero without a background sprite; a sprite height of 50 gives 40.
    /// </summary>
    private int labelHeight;
    private int labelBottomPadding = 10;

    public virtual void updateTextLabel() { }
    public virtual void OnChangeLanguage() { }

    // Called when this script instance is being loaded.
    private void Awake()
    {
        _textLabel = GetComponent<UILabel>();

        if (BackgroundSprite != null)
        {
            BackgroundSprite.gameObject.SetActive(false);

            labelHeight = BackgroundSprite.height - labelBottomPadding;
        }
    }

    // Use this for initialization
    private void Start()
    {
        _textLabel.text = string.Empty;
        // The label starts inactive, so the offset is added once here; activation subtracts it,
        // and expiry or reset adds it back.
        _textLabel.bottomAnchor.absolute += labelHeight;
    }

    // Update is called once per frame
    private void Update()
    {
        if (_isPowerUpActive && !LevelManager.SINGLETON.SleepModeActivated)
        {
            _powerUpTimeLeft -= Time.deltaTime;

            // Runs before the expiry check, so the frame that reaches zero is rendered and then
            // cleared in the same frame.
            updateTextLabel();

            if (_powerUpTimeLeft <= 0.0f)
            {
                _isPowerUpActive = false;
                _textLabel.text = string.Empty;
                if (BackgroundSprite != null)
                {
                    BackgroundSprite.gameObject.SetActive(false);
                }

                _textLabel.bottomAnchor.absolute += labelHeight;
            }
        }
    }

    public void ResetGame()
    {
        if (_isPowerUpActive)
        {
            _isPowerUpActive = false;
            _textLabel.text = string.Empty;

            if (BackgroundSprite != null)
            {
                BackgroundSprite.gameObject.SetActive(false);
            }

            _textLabel.bottomAnchor.absolute += labelHeight;
        }
    }

    public void ActivateEffect(GameplayInfo.PowerUpTypes powerUpType, float duration, float multiplier)
    {
        if (BackgroundSprite != null)
        {
            BackgroundSprite.gameObject.SetActive(true);
        }

        _currentEffectMultiplier = multiplier;
        _powerUpTimeLeft = duration;
        _currentEffect = powerUpType;

        // Activating while already active only refreshes the values, so the anchor is shifted just
        // once.
        if (!_isPowerUpActive)
        {
            _textLabel.bottomAnchor.absolute -= labelHeight;

            _isPowerUpActive = true;
        }
    }

    void OnEnable()
    {
        LocalizationManager.OnLocalizeEvent += OnChangeLanguage;
    }

    void OnDisable()
    {
        LocalizationManager.OnLocalizeEvent -= OnChangeLanguage;
    }

    // When the game object is destroyed.
    private void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= OnChangeLanguage;
        _textLabel = null;
    }
}
