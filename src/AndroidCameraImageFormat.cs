/// <summary>
/// Image encoding for camera captures: JPG at 0, PNG at 1.
/// </summary>
public enum AndroidCameraImageFormat {
	JPG,
	PNG
}
