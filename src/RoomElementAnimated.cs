using UnityEngine;
using System.Collections.Generic;

public class RoomElementAnimated : RoomElement
{
	//Public variables
	public List<string> animationList;
	
	//Animation controller
	private Animator _animation;

	protected override void Awake()
	{
		//Asign base references
		base.Awake();
		this._animation = this.GetComponent<Animator>();
	}

	protected override void ChangeToActualSprite()
	{
		//For animated elements, we need to make the sprite visible (it is hidden in animated elements) but also animate where needed
		this._sprite.enabled = true;

		//Change sprite like it would normally be done
		base.ChangeToActualSprite();

		//Some elements can be removed, this is checked with this method
		if (this.CanBeRemoved)
		{
			if (this._showing)
			{
				this.SetAnimation(this._currentLevel);
			}
			else
			{
				//Iterate over entire animation set
				for (int i = 0; i < this.animationList.Count; i++)
				{
					//Set to idle state
					this._animation.ResetTrigger(this.animationList[i]);
				}

				//Make sprite disappear
				this._sprite.enabled = false;
			}
		}
		else
		{
			// Same rule as the base class: hidden, non-removable items show level 0.
			this.SetAnimation(this._showing ? this._currentLevel : 0);
		}
	}

	private void SetAnimation(int level)
	{
		//Iterate over entire animation set
		for (int i = 0; i < this.animationList.Count; i++)
		{
			//Select animation only for selected level, disable other animations
			if (i == level)
			{
				// Only the trigger at index level is set; a level beyond the list sets none.
				this._animation.SetTrigger(this.animationList[i]);
			}
			else
			{
				this._animation.ResetTrigger(this.animationList[i]);
			}
		}
	}

	#region Unity events
	
	protected override void OnDestroy()
	{
		//Call base method
		base.OnDestroy();
		this.animationList.Clear();
		this.animationList = null;
		this._animation = null;
	}
	
	#endregion
}
