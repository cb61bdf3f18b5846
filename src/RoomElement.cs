/*
 * Draws a room element by picking its sprite from SpriteList according to its level and whether it
 * is shown. Changes are animated in two scale phases driven by Update. The first phase ends by
 * swapping the sprite and restarting the animation for the second phase.
 * InitializeAnimationParameters must be called before StartAnimation, because the curve is
 * evaluated on every animating frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Constants.RoomInfo;

public class RoomElement : MonoBehaviour
{
	/// <summary>
	/// Static event shared by all instances and raised with a null sender.
	/// </summary>
	public static event EventHandler<EventArgs> MaxLevelReached;
	public static void OnMaxLevelReached()
	{
		if (MaxLevelReached != null)
		{
			MaxLevelReached (null, EventArgs.Empty);
		}
	}

	//Public variables
	public Constants.RoomInfo.RoomElementIndices TypeID;
	public List<Sprite> SpriteList;
    public bool CanBeRemoved;

	//Properties
	public bool Show
	{
		get { return this._showing; }
		set { this._showing = value; }
	}
	public int CurrentLevel
	{
		get { return this._currentLevel; }
		set { this._currentLevel = value; }
	}

	//Element state
	protected SpriteRenderer _sprite;
	protected int _currentLevel;
	protected bool _showing;

	//Animation control
	private bool _animating;
	private float _currentAnimationDuration;
	private AnimationCurve _switchAnimationCurve;
	/// <summary>
	/// Starts at -1 so that the first StartAnimation flips it to +1, which is the first phase.
	/// </summary>
	protected int _animationDirection = -1;
	private float _animationDuration = 1f;
	protected Vector3 _initialScale = Vector3.zero;

    #region Unity functions

    protected virtual void Awake()
    {
        this._sprite = this.GetComponent<SpriteRenderer>();
        this._initialScale = this.transform.localScale;
    }

    void Start()
    {
        ChangeToActualSprite();
    }

    void Update()
    {
        //If element is animating, update animation variables
        if (_animating)
        {
            UpdateAnimation();
        }
    }

	#endregion
	#region Control methods
	
	protected virtual void ChangeToActualSprite()
	{
        if (this.CanBeRemoved)
        {
            // A removable element that is hidden gets no sprite. SpriteList must hold an entry at
            // _currentLevel.
            this._sprite.sprite = this._showing ? this.SpriteList[this._currentLevel] : null;
        }
        else
        {
            // A non-removable element that is hidden falls back to the level-0 sprite.
            this._sprite.sprite = this._showing ? this.SpriteList[this._currentLevel] : this.SpriteList[0];
        }
	}

	public virtual void StartAnimation()
	{
		//Start animation
		this._animating = true;
		// Resets the timer on every call, so calling this mid-animation restarts it and reverses
		// the phase.
		this._currentAnimationDuration = _animationDuration;
		
		//Reverse animation
		this._animationDirection *= -1;
	}

	private void UpdateAnimation()
	{
		//Proceed to close / open
		this._currentAnimationDuration -= Time.deltaTime;

		//If animation is over, default variables
		if (this._currentAnimationDuration <= 0)
		{
			this._currentAnimationDuration = 0;
			this._animating = false;

            // Fires only for the lamp at level 3, when the second phase finishes.
            if (this.TypeID == RoomElementIndices.Lamp && this._currentLevel == 3 && this._animationDirection < 0)
            {
                OnMaxLevelReached();
            }
		}
			
		//Update animation status
        if (this._animationDirection < 0)
        {
            //Update animation with curve
            this.transform.localScale = this._animating ? this._initialScale * this._switchAnimationCurve.Evaluate(this._currentAnimationDuration / this._animationDuration) : this._initialScale;
        }
        else
        {
            // The curve runs forward here: with a duration of 1 and 0.25 seconds remaining, it
            // evaluates at 0.75.
            this.transform.localScale = this._initialScale * this._switchAnimationCurve.Evaluate(1 - this._currentAnimationDuration / this._animationDuration);

            if (!this._animating)
            {
                // At the end of the first phase, the sprite is swapped and StartAnimation flips
                // the direction to -1 for the second phase.
                ChangeToActualSprite();
                StartAnimation();
            }
        }
	}

	public void InitializeAnimationParameters(AnimationCurve animCurve, float animDuration)
	{
		this._switchAnimationCurve = animCurve;
		this._animationDuration = animDuration;
	}

	//Used to sort elements
	public static int Compare(RoomElement x, RoomElement y)
	{
		//Assert default and same index
		if (x.TypeID == y.TypeID) return 0;

		//Sort from lower to higher index
		return (int)x.TypeID > (int)y.TypeID ? 1 : -1;
	}
	#endregion
	#region Teleporting methods

	/// <summary>
	/// Show and CurrentLevel only set fields. These methods also redraw at once without animating.
	/// </summary>
	public void SetShowWithNoAnim(bool show)
	{
		this._showing = show;
		ChangeToActualSprite();
	}

	public void SetLevelWithNoAnim(int level)
	{
		this._currentLevel = level;
		ChangeToActualSprite();
	}
	#endregion
	#region Unity events

	protected virtual void OnDestroy()
	{
		SpriteList.Clear();
		SpriteList = null;
		_sprite = null;
		_switchAnimationCurve = null;
	}

	#endregion
}
