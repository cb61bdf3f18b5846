/// <summary>
/// Player photo size: small at 0, normal at 1.
/// </summary>
public enum GK_PhotoSize {
	GKPhotoSizeSmall = 0,
	GKPhotoSizeNormal = 1
}
