/*
 * Twenty-one lower-case colour names in alphabetical order, numbered 0 to 20.
 */
namespace I2
{
	public enum Colors
	{
		aqua,	
		black,
		blue,
		brown,
		cyan,
		darkblue,
		fuchsia,
		green,
		grey,
		lightblue,
		lime,
		magenta,
		maroon,
		navy,
		olive,
		purple,
		red,
		silver,
		teal,
		white,
		yellow
	}
}
