/// <summary>
/// License check outcomes (allow, don't allow or error), numbered 0 to 2.
/// </summary>
public enum AN_LicenseStatusCode {
	RESULT_ALLOW,
	RESULT_DONTALLOW,
	RESULT_ERROR
}
