namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tweens will play in. Forward is normal. Reverse is the opposite direction. Toggle is based on whether it's currently playing in reverse or not.
	/// </summary>

	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	/// <summary>
	/// What to do when a target game object gets activated.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Don't do anything.
		/// </summary>

		DoNothing,

		/// <summary>
		/// Enable the target object first, then play the tween.
		/// </summary>

		EnableThenPlay,

		/// <summary>
		/// Play the tween, ignoring the target object's disabled state.
		/// </summary>

		IgnoreDisabledState
	}

	/// <summary>
	/// What to do when the tween finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Don't do anything.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the target object after the tween finishes playing in reverse.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Disable the target object after the tween finishes playing forward.
		/// </summary>

		DisableAfterForward = 1,
	}
}
