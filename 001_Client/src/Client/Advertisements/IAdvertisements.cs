/*
 * Contract for an ad service: set it up with a scene name for banners, check readiness per ad
 * type, and show ads with reward and close callbacks.
 */
using System;

namespace Client.Advertisements
{
	public enum AdvertisementType
	{
		REWARDED_VIDEO,
		INTERSTITIAL
	}

    public interface IAdvertisements
    {
        void DoInitialization(string pDisplayBannerScene);

		bool IsInitialized(AdvertisementType pAdType);

        void Show(AdvertisementType pAdType, Action pAwardCallback, Action pCloseCallback);

        void ShowBanner();
		void HideBanner();

		void StopAnnoyingAdvertisements();
    }
}
