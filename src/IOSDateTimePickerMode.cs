/// <summary>
/// Picker modes are numbered 1 to 4, so 0 matches no member.
/// </summary>
public enum IOSDateTimePickerMode
{
	Time        = 1,
	Date        = 2,
	DateAndTime = 3,
	CountdownTimer = 4	
}
