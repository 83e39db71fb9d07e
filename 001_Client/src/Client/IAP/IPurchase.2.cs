using System.Collections.Generic;
using System;

namespace Client.IAP
{
    public enum PurchaseType
    {
        CONSUMABLE = 0,
        NON_CONSUMABLE = 1,
    }

    public enum PurchaseResult
    {
        NONE = 0,
        SUCCESS = 1,
        USER_CANCELLED = 2,
        FAIL = 3
    }

    public interface IPurchase
    {
        void RegisterCallbacks(Action pInitializedCallback);
        bool IsInitialized();

        void InitializePurchasing(Dictionary<string, PurchaseType> pProductContainer);

        void BuyProduct(string pProductId, Action<PurchaseResult, string> pPurchaseResultCallback);

        GoodsDescription GetGoodsDescription(string pProductId);

        bool HasPurchased(string pProductId);
    }
}
