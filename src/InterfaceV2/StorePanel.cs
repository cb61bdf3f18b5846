using UnityEngine;

namespace InterfaceV2
{
	/// <summary>
	/// Store of room decorations bought with bucks: its rows are the PremiumBuyableItemRoom and
	/// PremiumBuyableItemUpgrade components below it, whose own buy buttons spend the bucks. The panel
	/// turns off the button of what is owned and adds up the owned items' coin bonus.
	/// </summary>
	public class StorePanel : MenuPanel
	{
		private PremiumBuyableItem[] _items;

		private PremiumBuyableItem[] Items
		{
			get
			{
				if (_items == null)
				{
					_items = GetComponentsInChildren<PremiumBuyableItem>(true);
				}
				return _items;
			}
		}

		public int GetCoinBonus()
		{
			int bonus = 0;
			foreach (PremiumBuyableItem item in Items)
			{
				if (IsOwned(item))
				{
					bonus += item is PremiumBuyableItemRoom ? ((PremiumBuyableItemRoom)item).CoinBonus : ((PremiumBuyableItemUpgrade)item).CoinBonus;
				}
			}
			return bonus;
		}

		/// <summary>
		/// Each row shows its bucks price on an optional PriceLabel child; the first button below the
		/// row is its buy button.
		/// </summary>
		public override void UpdateValues()
		{
			foreach (PremiumBuyableItem item in Items)
			{
				item.GetComponentsInChildren<UIButton>(true)[0].isEnabled = !IsOwned(item);
				Transform price = item.transform.Find("PriceLabel");
				if (price != null)
				{
					price.GetComponent<UILabel>().text = item.Price.ToString();
				}
			}
		}

		/// <summary>
		/// On a game reset the paywall starts over and grants its room rewards again, so the items
		/// held only through a paywall reward (premium flag without ItemsBought) are taken back; what
		/// was bought with bucks or real money stays.
		/// </summary>
		public void ResetRooms()
		{
			RoomController room = LevelManager.SINGLETON.RoomController;
			for (int i = 0; i < room.ItemsBoughtWithPremium.Count; i++)
			{
				if (room.ItemsBoughtWithPremium[i] && !room.ItemsBought[i])
				{
					room.ItemsBoughtWithPremium[i] = false;
				}
			}
			UpdateValues();
			LevelManager.SINGLETON.CalculateCoinBonus();
		}

		/// <summary>
		/// A paywall reward sets only the premium flag, a real-money purchase only ItemsBought, a bucks
		/// purchase both.
		/// </summary>
		private static bool IsOwned(PremiumBuyableItem item)
		{
			int id = item is PremiumBuyableItemRoom ? (int)((PremiumBuyableItemRoom)item).ID : (int)((PremiumBuyableItemUpgrade)item).ID;
			RoomController room = LevelManager.SINGLETON.RoomController;
			return room.ItemsBought[id] || room.ItemsBoughtWithPremium[id];
		}
	}
}
