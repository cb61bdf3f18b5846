/*
 * Four PaywallItemInfo rows, A to D, each built from nine arguments; unlike the other tables,
 * Money here is parsed from a number-and-suffix string such as "10 m".
 */
namespace GameValues {
	using System.Collections.Generic;

	public static class PaywallInfo {
		public static readonly List<InterfaceV2.PaywallItemInfo> Data = new List<InterfaceV2.PaywallItemInfo>() {
			new InterfaceV2.PaywallItemInfo(5, 15, new Money("10 m"), 50, 5, 0, 20, 0, 20),		 	// A
			new InterfaceV2.PaywallItemInfo(10, 30, new Money("450 b"), 150, 10, 2, 80, 0, 20), 		// B
			new InterfaceV2.PaywallItemInfo(15, 45, new Money("15 q"), 350, 25, 3, 120, 0, 20), 		// C
			new InterfaceV2.PaywallItemInfo(20, 60, new Money("350 qu"), 600, 100, 4, 160, 0, 20), 	// D
		};
	}
}
