/*
 * Applies non-currency purchase effects. Once the IAP purchase record is ready, an owned
 * remove_ads purchase is applied again, and Process maps a product ID to its effect.
 */
using EvtaRio.Library;
using Client.IAP;
using Client.Event;
using Client.Advertisements;

public class FunctionalRewardManager : EvtaRio.Library.Singleton<FunctionalRewardManager>
{
    private const string REMOVE_ADS = "remove_ads";

    public void DoInitialization()
    {
        IAPHandler.Purchase.RegisterCallbacks(OnPurchaseRecordInitialized);
    }

    private void OnPurchaseRecordInitialized()
    {
        bool isPurchased = IAPHandler.Purchase.HasPurchased(REMOVE_ADS);
        if (isPurchased)
        {
            Process(REMOVE_ADS);
        }
        
    }

    public void Process(string pProductId)
    {
        // Only remove_ads has an effect: it calls StopAnnoyingAdvertisements and asks the shop
        // menu to refresh. Other IDs do nothing.
        switch (pProductId)
        {
            case REMOVE_ADS:
                AdvertisementsHandler.Ads.StopAnnoyingAdvertisements();
                EventCenter.Notify(GameEvent.REFLASH_SHOP_MENU, null);
                break;
        }        
    }
}
