/// <summary>
/// Device idiom: phone 0, pad 1, Undefined -1.
/// </summary>
public enum ISN_InterfaceIdiom {
	Phone       = 0,
	Pad         = 1,
	Undefined   = -1
}
