/// <summary>
/// Capability bits: playback is 1 and add-to-library is 256, so both together give 257.
/// </summary>
public enum SK_CloudServiceCapability {
	None						= 0,
	MusicCatalogPlayback		= 1 << 0,
	AddToCloudMusicLibrary		= 1 << 8
}
