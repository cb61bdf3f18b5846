/*
 * A fixed table of 25 InvestmentItem entries, each built from two Money values, an int and a
 * float. Both Money columns are ordered by their int argument and then by their float. The third
 * argument runs 1, 2, 4, 8, 10 and 12 in groups of four, with a single closing entry at 16.
 */
namespace GameValues
{
	using System.Collections.Generic;
	
	public static class InvestmentsInfo
	{
		/// <summary>
		/// In every row the float is the int times 3600, written out as e.g. 8 * 3600f = 28800f; if
		/// the int counts hours, the float is the same span in seconds, so change the two together.
		/// readonly guards only the reference, not the List contents.
		/// </summary>
		public static readonly List<InvestmentItem> InvList = new List<InvestmentItem>()
		{
			new InvestmentItem(new Money(2f, 0), new Money(50f, 0), 1, 1 * 3600f),
			new InvestmentItem(new Money(28f, 0), new Money(5f, 1), 1, 1 * 3600f),
			new InvestmentItem(new Money(185f, 0), new Money(100f, 1), 1, 1 * 3600f),
			new InvestmentItem(new Money(556f, 0), new Money(1f, 2), 1, 1 * 3600f),
			new InvestmentItem(new Money(3.6f, 1), new Money(5f, 2), 2, 2 * 3600f),
			new InvestmentItem(new Money(25f, 1), new Money(50f, 2), 2, 2 * 3600f),
			new InvestmentItem(new Money(147f, 1), new Money(450f, 2), 2, 2 * 3600f),
			new InvestmentItem(new Money(965f, 1), new Money(3f, 3), 2, 2 * 3600f),
			new InvestmentItem(new Money(5.88f, 2), new Money(22f, 3), 4, 4 * 3600f),
			new InvestmentItem(new Money(35.8f, 2), new Money(150f, 3), 4, 4 * 3600f),
			new InvestmentItem(new Money(217f, 2), new Money(1f, 4), 4, 4 * 3600f),			
			new InvestmentItem(new Money(1.17f, 3), new Money(6.5f, 4), 4, 4 * 3600f),
			new InvestmentItem(new Money(6.27f, 3), new Money(38f, 4), 8, 8 * 3600f),
			new InvestmentItem(new Money(35.7f, 3), new Money(220f, 4), 8, 8 * 3600f),
			new InvestmentItem(new Money(196f, 3), new Money(1.35f, 5), 8, 8 * 3600f),
			new InvestmentItem(new Money(1.14f, 4), new Money(8f, 5), 8, 8 * 3600f),
			new InvestmentItem(new Money(6.79f, 4), new Money(50f, 5), 10, 10 * 3600f),
			new InvestmentItem(new Money(43.7f, 4), new Money(320f, 5), 10, 10 * 3600f),
			new InvestmentItem(new Money(251f, 4), new Money(2.2f, 6), 10, 10 * 3600f),
			new InvestmentItem(new Money(1.4f, 5), new Money(13.5f, 6), 10, 10 * 3600f),
			new InvestmentItem(new Money(7.59f, 5), new Money(80f, 6), 12, 12 * 3600f),
			new InvestmentItem(new Money(46.7f, 5), new Money(460f, 6), 12, 12 * 3600f),
			new InvestmentItem(new Money(258f, 5), new Money(3f, 7), 12, 12 * 3600f),
			new InvestmentItem(new Money(2.09f, 6), new Money(17.5f, 7), 12, 12 * 3600f),
			new InvestmentItem(new Money(8.64f, 6), new Money(150f, 7), 16, 16 * 3600f),
		};
	}
}
