/// <summary>
/// Numbered 0 to 3 by order; zero, the default, means success.
/// </summary>
public enum GADInAppResolution
{
RESOLUTION_SUCCESS,     //!< Action successfully completed.
RESOLUTION_FAILURE,     //!< Action failed because user encountered an error.
RESOLUTION_INVALID_PRODUCT,  //!< Action failed because the specified product was invalid.
RESOLUTION_CANCELLED
}
