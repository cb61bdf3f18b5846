/*
 * Shows a purchase panel for one offer product, opened and closed through a WindowTweener, and
 * runs the in-app purchase for it. Prices are filled in on the first open only, and opening and
 * closing report views to Google Analytics. BuyOffer registers success and error callbacks with
 * PurchasesServer and disables both buttons until one of those callbacks handles the result.
 */
using UnityEngine;
using System.Collections.Generic;

namespace InterfaceV2
{
	public class OfferPanel : MonoBehaviour
	{
		public UIButton BuyButton;
		public UIButton CloseButton;
		
		public UILabel PriceLabel;
		public UILabel OldPriceLabel;
		
		public GameInfo.InApps.Ids OfferProduct;
		/// <summary>
		/// Prices of these products are added together to show as the old price.
		/// </summary>
		public List<GameInfo.InApps.Ids> OldProducts;
		
		public string GoogleAnalyticsViewString;
		
		private WindowTweener _panelTweener;
		private bool _initValues = false;
		private bool _isOpen = false;
		
		
		void Awake ()
		{
			_panelTweener = GetComponent<WindowTweener>();
		}
		
		void InitValues()
		{
			PriceLabel.text = PurchasesServer.SINGLETON.GetProductPrice("com.alletro.burgerbillionaire." + OfferProduct);
			string currency = PurchasesServer.SINGLETON.GetProductCurrencySymbol("com.alletro.burgerbillionaire." + OfferProduct);
			float oldPrice = 0;
			foreach(GameInfo.InApps.Ids product in OldProducts)
			{
				oldPrice += PurchasesServer.SINGLETON.GetProductPriceFloat("com.alletro.burgerbillionaire." + product);
			}
			// The sum is shown with a comma as decimal separator: products priced 1.5 and 2 with
			// currency € give "€ 3,5", and an empty list gives "0".
			OldPriceLabel.text = currency + " " + oldPrice.ToString().Replace('.',',');
			_initValues = true;
		}
		
		public void OpenPanel()
		{
			// This guard stops repeated reminder calls from re-sending the analytics view or
			// replaying the open animation.
			if (!_isOpen)
			{
				_isOpen = true;
				if(!_initValues)
				{
					InitValues();
				}
				
				GoogleAnalyticsServer.SINGLETON.SendView(GoogleAnalyticsViewString);
				
				_panelTweener.OpenPanel();
			}	
		}
		
		public bool IsOpen()
		{
			return _isOpen;
		}
		
		public void ClosePanel()
		{
			if (_isOpen)
			{
				GoogleAnalyticsServer.SINGLETON.SendPreviousView();
				_panelTweener.ClosePanel();
				_isOpen = false;
			}
		}
		
		public void BuyOffer()
		{
			PurchasesServer.SINGLETON.RegisterPurchaseProcessSuccessful(OnOfferPurchased);
			PurchasesServer.SINGLETON.RegisterPurchaseProcessError(OnOfferPurchaseError);
			LockButtons();
			
			PurchasesServer.SINGLETON.BuyOnlineProduct("com.alletro.burgerbillionaire." + OfferProduct.ToString());
		}
		
		private void OnOfferPurchased(string ProductID)
		{
			// Success for any other product is ignored, which leaves both callbacks registered and
			// the buttons locked.
			if (ProductID == "com.alletro.burgerbillionaire." + OfferProduct.ToString())
			{
				PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(OnOfferPurchased);
				PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(OnOfferPurchaseError);
				UnlockButtons();
				ClosePanel();
			}
		}
		
		private void OnOfferPurchaseError(string ProductID)
		{
			// An error for any product unregisters both callbacks and re-enables the buttons, and
			// the panel stays open.
			PurchasesServer.SINGLETON.UnregisterPurchaseProcessSuccessful(OnOfferPurchased);
			PurchasesServer.SINGLETON.UnregisterPurchaseProcessError(OnOfferPurchaseError);
			UnlockButtons();
		}
		
		private void LockButtons()
		{
			BuyButton.isEnabled = false;
			CloseButton.isEnabled = false;
		}
		
		private void UnlockButtons()
		{
			BuyButton.isEnabled = true;
			CloseButton.isEnabled = true;
		}
	}
}
