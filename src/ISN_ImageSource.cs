/// <summary>
/// Image sources: library 0, album 1, camera 2.
/// </summary>
public enum ISN_ImageSource {
	Library     = 0,
	Album       = 1,
	Camera      = 2
}
