using UnityEngine;

public class RoomElementAnimatedParrot : RoomElementAnimated
{
	protected override void ChangeToActualSprite()
	{
        // The base change runs twice here; each run sets the animation triggers again.
        base.ChangeToActualSprite();

		//For animated elements, we need to make the sprite visible (it is hidden in animated elements) but also animate where needed
		this._sprite.enabled = true;

		//Change sprite like it would normally be done
		base.ChangeToActualSprite();

		//Some elements can be removed, this is checked with this method
		if (this.CanBeRemoved && !this._showing)
		{
            //Disable children
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
		}
        else
		{
            //Enable children
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
		}
	}
}
