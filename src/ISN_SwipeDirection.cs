/// <summary>
/// Swipe directions: Up 0, Down 1, Left 2, Right 3.
/// </summary>
public enum ISN_SwipeDirection {
	Up	    = 0,
	Down    = 1,
	Left    = 2,
	Right   = 3
}
