/*
 * Defines the purchasing contract the game uses: product kinds, purchase outcomes, the IPurchase
 * operations and the store text for a product. Ids given to InitializePurchasing are the keys that
 * BuyProduct, GetGoodsDescription and HasPurchased look up later.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace Client.IAP
{
	public enum PurchaseType
	{
		CONSUMABLE,
		NON_CONSUMABLE,
		/// <summary>
		/// UNKNOWN has no store product type; UnitySDKPurchase throws NotImplementedException if a
		/// container holds it.
		/// </summary>
		UNKNOWN,
	}

	public enum PurchaseResult
	{
		SUCCESS,
		FAIL,
		USER_CANCELLED
	}

	public interface IPurchase
	{
		void RegisterCallbacks( Action pInitializedCallback );
		bool IsInitialized();
		void InitializePurchasing( Dictionary<string,PurchaseType> pProductContainer );
		void BuyProduct( string pProductId, Action<PurchaseResult,string> pPurchaseResultCallback );

		/// <summary>
		/// 購買產品
		/// </summary>
		/// <param name="args">收到款</param>
		/// <returns></returns>
		PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs args );
		GoodsDescription GetGoodsDescription( string pProductId );
		bool HasPurchased( string pProductId );
	}

	public class GoodsDescription
	{
		public string Title{ get; internal set; }
		public string Description{ get; internal set; }
		public string PriceText{ get; internal set; }
	}
}
