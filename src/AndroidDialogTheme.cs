/// <summary>
/// Five dialog themes, with device-default dark at 0 and traditional at 4.
/// </summary>
public enum AndroidDialogTheme {
	ThemeDeviceDefaultDark,
	ThemeDeviceDefaultLight,
	ThemeHoloDark,
	ThemeHoloLight,
	ThemeTraditional
}
