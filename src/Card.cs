using UnityEngine;

/// <summary>
/// One face-down card of the card panel. A click picks it (once per deal, while the panel's
/// CardDraggable allows it); the panel then flips it, and when the flip ends the pick is confirmed
/// and the panel shows the reward's actions.
/// </summary>
public class Card : MonoBehaviour
{
    public int ID;
    public InterfaceV2.Reward CurrentPower;
    public UISprite RewardSprite;
    public float RotateTime = 0.5f;
    public float UnselectedAlpha = 0.5f;

    private CardSelectionPanel _panel;
    private Vector3 _initialPosition;
    private Vector3 _initialScale;
    private bool _chosen;
    private float _rotateTimer = -1f;
    private UIAtlas _faceAtlas;
    private string _faceSpriteName;

    void Awake()
    {
        _initialPosition = transform.localPosition;
        _initialScale = transform.localScale;
        for (Transform t = transform.parent; t != null && _panel == null; t = t.parent)
        {
            _panel = t.GetComponent<CardSelectionPanel>();
        }
    }

    void Update()
    {
        if (_rotateTimer < 0f)
        {
            return;
        }

        // The card narrows to nothing, turns its face at the middle, and widens again.
        _rotateTimer += Time.deltaTime;
        float progress = Mathf.Clamp01(_rotateTimer / RotateTime);
        if (progress >= 0.5f && _faceSpriteName != null)
        {
            RewardSprite.atlas = _faceAtlas;
            RewardSprite.spriteName = _faceSpriteName;
            _faceSpriteName = null;
        }
        transform.localScale = new Vector3(_initialScale.x * Mathf.Abs(1f - 2f * progress), _initialScale.y, _initialScale.z);

        if (progress >= 1f)
        {
            _rotateTimer = -1f;
            if (_chosen)
            {
                _panel.CardChosen(ID);
                _panel.ShowConsumibleUI();
            }
        }
    }

    void OnClick()
    {
        if (_panel == null || !_panel.CardDraggable || _rotateTimer >= 0f)
        {
            return;
        }
        _panel.CardDraggable = false;
        _chosen = true;
        _panel.CardSelected(ID);
    }

    public void RotateCard(UIAtlas atlas, string spriteName)
    {
        _faceAtlas = atlas;
        _faceSpriteName = spriteName;
        _rotateTimer = 0f;
    }

    public void PlayUnselectedAnimation()
    {
        RewardSprite.alpha = UnselectedAlpha;
    }

    public void ResetToInitialTransform()
    {
        _chosen = false;
        _rotateTimer = -1f;
        _faceSpriteName = null;
        transform.localPosition = _initialPosition;
        transform.localScale = _initialScale;
        RewardSprite.alpha = 1f;
    }
}
