/*
 * Two parallel static tables of Money values, IncrementPerLevel and PricePerLevel, each holding 75
 * entries. Every value is a Money built from a float and an int. In both lists the int never goes
 * down and steps up one at a time, and within the same int the float never decreases. When the int
 * steps up, the float restarts at a small value, so 488f with 0 is followed by 1.052f with 1. No
 * float in either list reaches 1000.
 */
namespace GameValues { 
 	using UnityEngine;
	using System.Collections.Generic;
	
	/// <summary>
	/// Static and never instantiated; the field initializers build both lists once, before the
	/// class is first used.
	/// </summary>
	public static class CountingMachineInfo
	{
	    /// <summary>
	    /// Ends with the int at 6 (last entry 15f with 6), while PricePerLevel's last entry reaches
	    /// 1.5f with 8. readonly fixes only the field's reference, so Add, Remove or index writes
	    /// on this List still change it for every reader.
	    /// </summary>
	    public static readonly List<Money> IncrementPerLevel = new List<Money>() 
	    { 
		   new Money(1f, 0), new Money(6f, 0), new Money(18f, 0), new Money(36f, 0), new Money(50f, 0), new Money(81f, 0),
		   new Money(167f, 0), new Money(204f, 0), new Money(488f, 0), new Money(1.052f, 1), new Money(1.46f, 1), new Money(2.41f, 1), 
	       new Money(5.01f, 1), new Money(6.75f, 1), new Money(11.57f, 1), new Money(17.2f, 1), new Money(26.3f, 1), new Money(44.6f, 1), 
	       new Money(83.7f, 1), new Money(111f, 1), new Money(243f, 1), new Money(370f, 1), new Money(700f, 1), new Money(1.35f, 2), 
	       new Money(2.76f, 2), new Money(3.27f, 2), new Money(6.5f, 2), new Money(15.6f, 2), new Money(19f, 2), new Money(32f, 2), 
	       new Money(100f, 2), new Money(132f, 2), new Money(224f, 2), new Money(492f, 2), new Money(690f, 2), new Money(1.46f, 3), 
	       new Money(3.4f, 3), new Money(6.9f, 3), new Money(10f, 3), new Money(16.6f, 3), new Money(22.9f, 3), new Money(44.2f, 3), 
	       new Money(98f, 3), new Money(156f, 3), new Money(324f, 3), new Money(591f, 3), new Money(780f, 3), new Money(1.85f, 4), 
	       new Money(3.88f, 4), new Money(4.93f, 4), new Money(8.9f, 4), new Money(19.6f, 4), new Money(31f, 4), new Money(52.7f, 4), 
	       new Money(102f, 4), new Money(171f, 4), new Money(367f, 4), new Money(677f, 4), new Money(960f, 4), new Money(1.9f, 5), 
	       new Money(3.76f, 5), new Money(5.07f, 5), new Money(11.7f, 5), new Money(22.8f, 5), new Money(31.6f, 5), new Money(55.4f, 5), 
	       new Money(125f, 5), new Money(157f, 5), new Money(314f, 5), new Money(625f, 5), new Money(910f, 5), new Money(1.73f, 6), 
	       new Money(3.57f, 6), new Money(7.5f, 6), new Money(15f, 6)
	    };
	    
	    /// <summary>
	    /// Same 75-entry length as IncrementPerLevel, so any index valid in one is valid in the
	    /// other; keep the two lengths equal when adding or removing entries. Its first two entries
	    /// are both 100f with 0, so those two positions share a value.
	    /// </summary>
	    public static readonly List<Money> PricePerLevel = new List<Money>() 
	    { 
	       new Money(100f, 0), new Money(100f, 0), new Money(3.17f, 1), new Money(15f, 1), new Money(42.6f, 1), new Money(70.2f, 1),
	       new Money(153f, 1), new Money(434f, 1), new Money(715f, 1), new Money(1.56f, 2), new Money(4.42f, 2), new Money(7.28f, 2), 
	       new Money(15.9f, 2), new Money(45.1f, 2), new Money(74.3f, 2), new Money(162f, 2), new Money(224f, 2), new Money(526f, 2), 
	       new Money(1.07f, 3), new Money(2.26f, 3), new Money(3.45f, 3), new Money(7.05f, 3), new Money(14.8f, 3), new Money(22.5f, 3), 
	       new Money(45.9f, 3), new Money(96.5f, 3), new Money(147f, 3), new Money(299f, 3), new Money(624f, 3), new Money(949f, 3), 
	       new Money(1.92f, 4), new Money(4f, 4), new Money(6.08f, 4), new Money(12.3f, 4), new Money(25.6f, 4), new Money(38.9f, 4), 
	       new Money(78.9f, 4), new Money(163f, 4), new Money(247f, 4), new Money(501f, 4), new Money(1.03f, 5), new Money(1.56f, 5), 
	       new Money(3.18f, 5), new Money(6.57f, 5), new Money(9.96f, 5), new Money(20.1f, 5), new Money(41.4f, 5), new Money(62.7f, 5), 
	       new Money(126f, 5), new Money(260f, 5), new Money(394f, 5), new Money(798f, 5), new Money(1.67f, 6), new Money(2.48f, 6), 
	       new Money(5.01f, 6), new Money(10.2f, 6), new Money(15.4f, 6), new Money(31.2f, 6), new Money(64.3f, 6), new Money(97.4f, 6), 
	       new Money(196f, 6), new Money(402f, 6), new Money(608f, 6), new Money(1.23f, 7), new Money(2.51f, 7), new Money(3.79f, 7), 
	       new Money(7.65f, 7), new Money(15.6f, 7), new Money(23.6f, 7), new Money(47.7f, 7), new Money(97.5f, 7), new Money(147f, 7), 
	       new Money(297f, 7), new Money(650f, 7), new Money(1.5f, 8)
	    };
	}
}
