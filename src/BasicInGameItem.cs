/*
 * Shows and hides a scene item together with its name label; with ShouldUpdate on, Start stores
 * the start position as the reference and hides the item, and Update moves it each frame.
 */
using Constants;
using UnityEngine;

public class BasicInGameItem : InGameItem
{
    public bool HideInInit;
    public bool ShouldUpdate;

    new void Start()
    {
        if (ShouldUpdate)
        {
            this._referencePosition = this.transform.position;
            HideItem();
        }

        if (HideInInit)
        {
            HideItem();
        }
    }

    new void Update()
    {
        if (ShouldUpdate)
        {
            UpdateItemMovement();
        }
    }

    public void ShowItem()
    {
        // The early return keeps a repeat call from snapping _mover back to the reference
        // position.
        if (_showing) return;

        _nameLabel.gameObject.SetActive(true);
        this.gameObject.SetActive(true);

        if (ShouldUpdate)
        {
            _mover = _referencePosition;
        }

        _showing = true;
    }

    public void ShowAnimatedItem()
    {
        // Set before the check, so an item that is already showing also starts moving.
        ShouldUpdate = true;

        if (_showing) return;

        _nameLabel.gameObject.SetActive(true);
        this.gameObject.SetActive(true);

        _mover = _referencePosition;

        _showing = true;
    }
}
