/// <summary>
/// PNG at 0 and JPEG at 1, the reverse of AndroidCameraImageFormat's order.
/// </summary>
public enum IOSGalleryLoadImageFormat {
	PNG,
	JPEG		
}
