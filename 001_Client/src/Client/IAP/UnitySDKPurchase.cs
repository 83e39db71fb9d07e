/*
 * Implements IPurchase on Unity IAP and is its own IStoreListener. InitializePurchasing registers
 * the products and hands this object to UnityPurchasing.Initialize. The store then calls
 * OnInitialized, which keeps the controller, caches the localized text and prices, and runs the
 * registered callback. BuyProduct keeps one result callback and starts an asynchronous purchase
 * that ends in ProcessPurchase or OnPurchaseFailed, and both report through NotifyPurchaseResult.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Client.IAP
{
	public class UnitySDKPurchase : IPurchase, IStoreListener
	{
		private IStoreController storeController;
		private IExtensionProvider storeExtensionProvider;
		/// <summary>
		/// Holds the ids from the last InitializePurchasing call; ProcessPurchase accepts a product
		/// only if its id is in this list.
		/// </summary>
		private List<string> productIdList;

		private Action initializedCallback;
		/// <summary>
		/// Single slot: each BuyProduct replaces it, so a result goes to whoever bought last.
		/// </summary>
		private Action<PurchaseResult,string> purchaseResultCallback;
		private Dictionary<string,GoodsDescription> goodsDescriptionContainer = new Dictionary<string,GoodsDescription>();

		public void RegisterCallbacks( Action pInitializedCallback )
		{
			initializedCallback = pInitializedCallback;
		}

		public bool IsInitialized()
		{
			// Both fields are set together only in OnInitialized, so this stays false until the
			// store answers.
			return( ( storeController != null ) && ( storeExtensionProvider != null ) );
		}

		public void InitializePurchasing( Dictionary<string,PurchaseType> pProductContainer )
		{
			// Assigned before the early return, so a later call still updates the accepted ids
			// without registering the products again.
			productIdList = new List<string>( pProductContainer.Keys );

			if( IsInitialized() )
			{
				return;
			}

			ConfigurationBuilder builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() );

			foreach( var item in pProductContainer )
			{
				builder.AddProduct( item.Key, ToProductType( item.Value ) );
			}

			UnityPurchasing.Initialize( this, builder );
		}

		ProductType ToProductType( PurchaseType pPurchaseType )
		{

			switch( pPurchaseType )
			{

			case PurchaseType.CONSUMABLE:
				return ProductType.Consumable;

			case PurchaseType.NON_CONSUMABLE:
				return ProductType.NonConsumable;

			// UNKNOWN ends up here and throws, which aborts InitializePurchasing before the store
			// is started.
			default:
				throw new NotImplementedException( "Not implemented type: " + pPurchaseType );

			}
		}

		public void OnInitialized( IStoreController pController, IExtensionProvider pExtensions )
		{
			storeController = pController;
			storeExtensionProvider = pExtensions;
			// The descriptions are filled before the callback runs, so the callback can already
			// read them through GetGoodsDescription.
			InitializeGoodsDescription();

			Debug.Log( "OnInitialized Pass" );

			if( initializedCallback != null )
			{
				initializedCallback();
			}
		}

		void InitializeGoodsDescription()
		{

			for( int i = 0; i < storeController.products.all.Length; i++ )
			{

				var product = storeController.products.all[i];
				var productMetadata = product.metadata;
				GoodsDescription goodsDes = new GoodsDescription();
				goodsDes.Title = GetTitle(productMetadata.localizedTitle);
				goodsDes.Description = productMetadata.localizedDescription;
				goodsDes.PriceText = productMetadata.localizedPriceString;

				var key = product.definition.id;

				// Together with the assignment below, this inserts a new entry or overwrites an
				// old one. A repeated initialization therefore replaces entries and never throws
				// on a duplicate key.
				if( !goodsDescriptionContainer.ContainsKey( key ) )
				{
					goodsDescriptionContainer.Add( key, null );
				}

				goodsDescriptionContainer[key] = goodsDes;
			}
		}

		private string GetTitle(string pTitle)
		{
			
			// Keeps the text before the first " (" ; for example, "Gold Pack (Game)" becomes "Gold
			// Pack". A title without " (" comes back unchanged.
			string[] splitSymbol = { " (" }; //單位符號
			string[] splitStr = pTitle.Split(splitSymbol, StringSplitOptions.RemoveEmptyEntries);  //分割字串
			pTitle = splitStr[0];
			return pTitle;
		}

		public void OnInitializeFailed( InitializationFailureReason pError )
		{

			// Only logged: no callback runs, so IsInitialized stays false and BuyProduct and
			// HasPurchased keep refusing.
			Debug.LogError( "OnInitialize Fail. InitializationFailureReason:" + pError );

		}

		public void BuyProduct( string pProductId, Action<PurchaseResult,string> pPurchaseResultCallback )
		{

			// Neither this early return nor the two below calls the result callback, so the caller
			// gets no answer.
			if( !IsInitialized() )
			{

				Debug.LogError( "BuyProduct Fail. Not initialized." );
				return;
			}

			Product product = GetProduct( pProductId );

			if( product == null )
			{

				return;
			}

			if( !product.availableToPurchase )
			{

				Debug.LogError( string.Format( "Product '{0}' is not available for purchase.", pProductId ) );
				return;
			}

			purchaseResultCallback = pPurchaseResultCallback;
			Debug.Log( string.Format( "Purchasing product asychronously: '{0}'", product.definition.id ) );
			// Buy the product, expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously
			storeController.InitiatePurchase( product );
		}

		private Product GetProduct( string pProductId )
		{
			Product product = storeController.products.WithID( pProductId );

			if( product == null )
			{
				Debug.LogError( string.Format( "Product '{0}' is not found.", pProductId ) );
			}

				return product;
		}

		public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs args )
		{
			string productId = args.purchasedProduct.definition.id;

			// An unknown id still returns Complete below, so the store closes the transaction
			// while the caller receives FAIL with an empty receipt.
			if( productIdList.Contains( productId ) )
			{
				Debug.Log( string.Format( "ProcessPurchase Pass. Product '{0}' is purchased successfully.", productId ) );
				NotifyPurchaseResult( PurchaseResult.SUCCESS, args.purchasedProduct.receipt );
			}
			else
			{
				Debug.Log( string.Format( "ProcessPurchase Fail. Unrecognized product: '{0}'", productId ) );
				NotifyPurchaseResult( PurchaseResult.FAIL );
			}

			// Return a flag indicating whether this product has completely been received, or if the application needs 
			// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
			// saving purchased products to the cloud, and when that save is delayed. 
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed( Product product, PurchaseFailureReason failureReason )
		{
			string productId = product.definition.storeSpecificId;
			Debug.LogError( string.Format( "OnPurchase Fail. Product: '{0}', Reason: {1}", productId, failureReason ) );

			if( failureReason == PurchaseFailureReason.UserCancelled )
			{
				NotifyPurchaseResult( PurchaseResult.USER_CANCELLED );
			}
			else
			{
				NotifyPurchaseResult( PurchaseResult.FAIL );
			}
		}

		/// <summary>
		/// The failure paths pass no receipt, so the callback receives an empty string.
		/// </summary>
		private void NotifyPurchaseResult( PurchaseResult pResult, string pReceipt = "" )
		{
			if( purchaseResultCallback != null )
			{
				purchaseResultCallback( pResult, pReceipt );
			}
		}

		public GoodsDescription GetGoodsDescription( string pProductId )
		{
			// This is an indexer lookup, so an id that OnInitialized did not load throws
			// KeyNotFoundException.
			return goodsDescriptionContainer[pProductId];
		}

		public bool HasPurchased( string pProductId )
		{
			// Returns false when the store is not initialized or the id is unknown; otherwise the
			// product's hasReceipt flag decides.
			if( !IsInitialized() )
			{

				Debug.LogError( "HasPurchased Fail. Not initialized." );
				return false;
			}

			Product product = GetProduct( pProductId );

			if( product == null )
			{
				return false;
			}

			return product.hasReceipt;
		}
	}
}
