using UnityEngine;
using System.Collections.Generic;

public class RoomElementPet : RoomElement
{
    //Public variables
    public List<RuntimeAnimatorController> ControllerList;

    //Animation controller
    private Animator _animator;

    //Pet behaviour script
    private PetBehaviour _petBehaviour;

    //References
    protected override void Awake()
    {
        //Asign base references
        base.Awake();
        this._animator = this.GetComponent<Animator>();
        this._petBehaviour = this.GetComponent<PetBehaviour>();
    }

    //Update sprite visually
    protected override void ChangeToActualSprite()
    {
        //For animated elements, we need to make the sprite visible (it is hidden in animated elements) but also animate where needed
        this._sprite.enabled = true;

        //Some elements can be removed, this is checked with this method
        if (this.CanBeRemoved)
        {
            if (this._showing)
            {
                // ControllerList must have an entry for each level.
                this.SetAnimation(this._currentLevel);
            }
            else
            {
                //Remove animator to ensure the object is completely inactive
                this._animator.runtimeAnimatorController = null;

                //Make pet behave as a normal sprite object
                this._petBehaviour.Deactivate();

                //Make sprite disappear
                this._sprite.enabled = false;
            }
        }
        else
        {
            this.SetAnimation(this._showing ? this._currentLevel : 0);
        }
    }

    private void SetAnimation(int level)
    {
        //Set animator controller
        this._animator.runtimeAnimatorController = this.ControllerList[level];

        //Activate pet behaviour
        this._petBehaviour.Activate();
    }

    public override void StartAnimation()
    {
        //Invoke base functionality
        base.StartAnimation();

        //Store initial scale
        if (this._animationDirection > 0)
        {
            // Grabs the scale at the start of each shrink, because the pet's scale may have
            // changed since Awake.
            this._initialScale = this.transform.localScale;
        }

        //Deactivate pet and remove animator
        if (this._animationDirection > 0)
        {
            // The animator is cleared while scaling so it does not overwrite the scale.
            this._petBehaviour.Deactivate();
            this._animator.runtimeAnimatorController = null;
        }
    }

    #region Unity events

    protected override void OnDestroy()
    {
        //Call base method
        base.OnDestroy();
        this.ControllerList.Clear();
        this.ControllerList = null;
        this._animator = null;
        this._petBehaviour = null;
    }
	
    #endregion
}
