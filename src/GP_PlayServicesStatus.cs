/// <summary>
/// Values are explicit and not in order: SERVICE_UPDATING is 18 though listed third; only SUCCESS
/// is zero.
/// </summary>
public enum GP_PlayServicesStatus {
	/**
	 * Success: Google Play services is available.
	 */
	SUCCESS = 0,
	/**
	 * Missing: Google Play services is missing on this device.
	 */
	SERVICE_MISSING = 1,
	/**
	 * Updating: Google Play services is currently being updated on
	 * this device.
	 */
	SERVICE_UPDATING = 18,
	/**
	 * Update Required: The installed version of Google Play services is
	 * out of date.
	 */
	SERVICE_VERSION_UPDATE_REQUIRED = 2,
	/**
	 * Disabled: Google Play services has been disabled on this device.
	 */
	SERVICE_DISABLED = 3,
	/**
	 * Invalid: Google Play services did not pass its internal self-check.
	 */
	SERVICE_INVALID = 9
}
