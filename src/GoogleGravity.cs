/*
 * Android-style gravity bit flags that combine with OR; for example, BOTTOM | RIGHT gives 0x55.
 */
using System;

[Flags]
public enum GoogleGravity {
	BOTTOM = 0x50,
	CENTER = 0x11,
	RIGHT  = 0x05,
	LEFT   = 0x03,
	TOP    = 0x30,
}
