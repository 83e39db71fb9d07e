/*
 * Keeps the game's product id list in static state and builds the id-to-PurchaseType container
 * that IPurchase.InitializePurchasing takes. The container comes from every IAPGoodsData entry,
 * and each entry's RewardID prefix chooses consumable or non-consumable.
 */
using System.Collections.Generic;
using Client.Models.GameSettingData;
using EvtaRio.Library;

namespace Client.IAP
{
	public class ProductUtility
	{
		static List<string> ProductIdList;
		const string FUNCTIONAL_PRODUCT_PREFIX = "FUNCTION_";

		public static void DoInitialization( List<string> pProductIdList )
		{
			ProductIdList = pProductIdList;
		}

		public static List<string> GetProductIdList()
		{
			return ProductIdList;
		}

		/// <summary>
		/// 商品列表中有無此ID
		/// </summary>
		/// <param name="pID">購買產品ID</param>
		/// <returns>有無此ID</returns>
		public static bool HasProductID( string pID )
		{
			// Needs DoInitialization first; ProductIdList is only assigned there.
			return ProductIdList.Contains( pID );
		}

		/// <summary>
		/// 取得商品index
		/// </summary>
		/// <param name="pID">購買產品ID</param>
		/// <returns>商品index</returns>
		public static int GetProductIndex( string pID )
		{
			// List.IndexOf gives -1 for an id that is not in the list.
			return ProductIdList.IndexOf( pID );
		}

		public static Dictionary<string, PurchaseType> CreateProductContainer()
		{
			Dictionary<string, PurchaseType> productContainer = new Dictionary<string, PurchaseType>();
			var iapThirdData = GameSettingDataManager.GetDataDictionary<IAPGoodsData>();

			foreach( var item in iapThirdData )
			{
				var key = item.Key;

				//檢查是否是 "功能性" 也就是不能重複購買的 將 currency 當作typeAssign
				if( IsFunctionalProduct( item.Value.RewardID ) )
				{
					productContainer.Add( key, PurchaseType.NON_CONSUMABLE );
				}
				else
				{
					productContainer.Add( key, PurchaseType.CONSUMABLE );
				}
			}

			return productContainer;
		}

		public static bool IsFunctionalProduct( string pRewardID )
		{
			// For example, a RewardID of FUNCTION_X maps to NON_CONSUMABLE and GEM_100 maps to
			// CONSUMABLE. The check is case-sensitive and only looks at the start of the string.
			return pRewardID.StartsWith( FUNCTIONAL_PRODUCT_PREFIX );
		}
	}
}
