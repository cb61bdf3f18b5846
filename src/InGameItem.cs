/*
 * Base for tappable in-game items. Awake finds the child NameLabel. ShowItem and HideItem switch
 * the item and its label on or off together and track this with _showing. UpdateItemMovement lets
 * subclasses bob an item up and down around _referencePosition.
 */
using UnityEngine;

public class InGameItem : MonoBehaviour
{
    protected bool _showing;
    public float ItemSpeed;

    protected UILabel _nameLabel;
    protected Vector3 _referencePosition = Vector3.zero;
    protected Vector3 _mover = Vector3.zero;
    private int _direction = 1;
    private float _movementOffset = 0.03f;

    public bool Showing
    {
        get { return _showing; }
    }

    protected virtual void Awake()
    {
        _nameLabel = transform.Find("NameLabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// Moves _mover by ItemSpeed per second and reverses at 0.03 above or below the reference y.
    /// E.g. a reference y of 1.0 bobs between about 0.97 and 1.03, overshooting by at most one
    /// frame's step.
    /// </summary>
    protected void UpdateItemMovement()
    {
        _mover.y += ItemSpeed * Time.deltaTime * _direction;
        transform.position = _mover;
        if ((_direction > 0 && transform.position.y >= _referencePosition.y + _movementOffset) ||
            (_direction < 0 && transform.position.y <= _referencePosition.y - _movementOffset))
        {
            _direction *= -1;
        }
    }

    protected virtual void OnDestroy()
    {
        _nameLabel = null;
    }

    public void ShowItem()
    {
        if (_showing)
        {
            return;
        }
        _nameLabel.gameObject.SetActive(true);
        this.gameObject.SetActive(true);
        _showing = true;
    }

    public void HideItem()
    {
        _nameLabel.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        _showing = false;
    }
}
