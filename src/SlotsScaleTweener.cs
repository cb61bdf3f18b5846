/*
 * Switches a two-slot view between a middle state and one open slot by tweening the x scale of one
 * shared TweenScale. isLeftOpen and isRightOpen allow at most one open slot, and each toggle does
 * nothing while the other slot is open. Opening a slot shows its arrow and enables its buttons,
 * and GoToMid undoes that. GoToMid also reactivates any slot that HideClosedSlot deactivated.
 */
using UnityEngine;

public class SlotsScaleTweener : MonoBehaviour {

	public GameObject leftSlot;
	public GameObject rightSlot;
	
	public GameObject leftArrow;
	public GameObject rightArrow;

	public UIButton leftPrizeButton;
	public UIButton leftBuyButton;

	public UIButton rightPrizeButton;
	public UIButton rightBuyButton;
	public UIButton rightBuyFreeButton;

	private TweenScale ts;
	
	/// <summary>
	/// X scales used by the tween: 1 for an open slot and 0.5 for the middle state.
	/// </summary>
	private float leftOpenScale = 1;
	private float rightOpenScale = 1;
	private float midScale = 0.5f;
	
	private bool isLeftOpen;
	private bool isRightOpen;

	void Start () {
		this.ts = GetComponent<TweenScale>();
		if( ts == null ) {
			Debug.LogError("TweenScale no encontrado!");
		}

		leftArrow.SetActive(false);
		rightArrow.SetActive(false);
	}

	public void ToggleLeftSlot() {
		// Ignored while the right slot is open, so the two open states never overlap.
		if(isRightOpen)
			return;

		if(!isLeftOpen)
			OpenLeft();
		else
			GoToMid();
	}

	public void ToggleRightSlot() {
		if(isLeftOpen)
			return;

		if(!isRightOpen)
			OpenRight();
		else
			GoToMid();
	}

	/// <summary>
	/// Deactivates the slot that is not open; ShowSlots in GoToMid brings it back.
	/// </summary>
	public void HideClosedSlot() {
		if(isLeftOpen)
			rightSlot.SetActive(false);

		if(isRightOpen)
			leftSlot.SetActive(false);
	}

	void OpenLeft() {
		if(isLeftOpen || isRightOpen)
			return;

		PlayForward(midScale, leftOpenScale);

	    leftArrow.SetActive(true);
	    leftPrizeButton.EnableButton();
	    leftBuyButton.EnableButton();
		
		isLeftOpen = true;
	}

	void OpenRight() {
		if(isLeftOpen || isRightOpen)
			return;

		// The right slot uses a reverse play with its endpoints swapped, so it tweens from
		// midScale toward rightOpenScale.
		PlayBackward(rightOpenScale, midScale);

	    rightArrow.SetActive(true);
	    rightPrizeButton.EnableButton();
	    rightBuyButton.EnableButton();
	    rightBuyFreeButton.EnableButton();
		
		isRightOpen = true;
	}

	/// <summary>
	/// Slots are reactivated first so the closing tween runs with both visible.
	/// </summary>
	public void GoToMid() {
		ShowSlots();

		if(isLeftOpen) {
			PlayBackward(midScale, leftOpenScale);

		    leftArrow.SetActive(false);
		    leftPrizeButton.DisableButton();
		    leftBuyButton.DisableButton();
			
			isLeftOpen = false;
		} else if(isRightOpen) {
			PlayForward(rightOpenScale, midScale);

		    rightArrow.SetActive(false);
		    rightPrizeButton.DisableButton();
		    rightBuyButton.DisableButton();
		    rightBuyFreeButton.DisableButton();
			
			isRightOpen = false;
		}
	}

	void PlayForward(float from, float to) {
		// If the tween last ran forward it is reset, so PlayForward starts from the beginning
		// instead of staying at its finished end; only x is changed.
		if(ts.direction == AnimationOrTween.Direction.Forward)
			ts.ResetToBeginning();

		ts.from.x = from;
		ts.to.x = to;
		ts.PlayForward();
	}

	void PlayBackward(float from, float to) {
		// The same reset for reverse play, so PlayReverse starts again from its beginning.
		if(ts.direction == AnimationOrTween.Direction.Reverse)
			ts.ResetToBeginning();

		ts.from.x = from;
		ts.to.x = to;
		ts.PlayReverse();
	}

	void ShowSlots() {
		if(!leftSlot.activeInHierarchy)
			leftSlot.SetActive(true);

		if(!rightSlot.activeInHierarchy)
			rightSlot.SetActive(true);
	}
}
