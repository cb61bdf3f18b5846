/*
 * Lazily creates one shared instance on the first read of SINGLETON and seeds its public,
 * changeable list with a single PiggyOffer; later reads return that same object.
 */
namespace GameValues {

	using System.Collections.Generic;
	
	public class PiggyOffersInfo 
	{ 
		public List<PiggyOffer> PiggyOffers;

		private static PiggyOffersInfo _instance = null;
		
		private PiggyOffersInfo()
		{
			this.PiggyOffers = new List<PiggyOffer>();
			
			this.PiggyOffers.Add(new PiggyOffer(true, 100, 5, 10, 0, 2, 0, 75));
		}
		
		public static PiggyOffersInfo SINGLETON
		{
			get
			{
				if (_instance == null)
				{
					_instance = new PiggyOffersInfo();
				}
				
				return _instance;
			}
		}
	}
}
