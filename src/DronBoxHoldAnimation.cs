/*
 * Forwards this child object's animation-finished call to the DronBox component on its parent,
 * cached in Awake.
 */
using UnityEngine;

public class DronBoxHoldAnimation : MonoBehaviour 
{
    private DronBox _dronBox;

    void Awake()
    {
        _dronBox = this.transform.parent.GetComponent<DronBox>();
    }

    public void OnAnimationFinished()
    {
        _dronBox.OnBoxAnimationFinished();
    }

    void OnDestroy()
    {
        _dronBox = null;
    }
}
