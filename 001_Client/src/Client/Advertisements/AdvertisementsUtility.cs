/*
 * Shows an interstitial ad through the shared provider, passing null for both other arguments.
 */
namespace Client.Advertisements{

	public class AdvertisementsUtility {

		public static void PlayInterstitialAdvertisement(){
			AdvertisementsHandler.Ads.Show(AdvertisementType.INTERSTITIAL, null, null);
		}

	}

}
