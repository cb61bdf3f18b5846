/*
 * Holds in-app purchase constants: a product id prefix, a public key string, and the enum of
 * product ids with a helper that counts them.
 */
using System;

namespace GameInfo
{
		public static class InApps
		{
				public const string Prefix = "com.alletro.burgerbillionaire.";

                    public const string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

				/// <summary>
				/// Values are implicit and sequential, so inserting a member renumbers every later
				/// one.
				/// </summary>
				public enum Ids
				{
					    buckspack1,
					    buckspack2,
					    buckspack3,
					    buckspack4,
					    buckspack5,
					    buckspack6,
					    
					    autotap,
					    autotap2,
					    doublecoins,
					    doublebucks,

					    lucky1,
					    lucky2,
					    lucky3,
					    lucky4,

					    premiumspin,

					    pet1,
					    pet2,
					    pet3,
					    pet4,
					    pet5,

					    room1,
					    room2,
					    room3,
					    room4,
					    room5,
					    autotap3,
					    triplecoins,
					    
					    premiumspinx10 ,
					    starterpack,
					    premiumspinx10offer,

					    lucky12,

				 
					    piggybank,
					    piggybankoffer

				}




				public static int GetIdsLength ()
				{
					 // Counts declared members through reflection, 33 here, so valid numeric ids
					 // run from 0 to 32.
					 return Enum.GetValues (typeof(Ids)).Length;
				}

		}


}
