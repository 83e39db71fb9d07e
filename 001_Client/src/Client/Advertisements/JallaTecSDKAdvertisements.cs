/*
 * The game's ad provider over the ads SDK (CMPAdmobManager). Initialization registers the SDK's
 * callbacks and, once it reports finished, requests a rewarded video and an interstitial; each is
 * requested again after it is shown. ShowBanner requests a bottom banner (the map shows it, the
 * battle hides it). A watched rewarded video calls the award callback and then the close callback;
 * an ad that is not ready calls only the close callback. StopAnnoyingAdvertisements (bought
 * "remove ads") stops interstitials and the banner; rewarded videos stay, the player asks for them.
 */
using System;

namespace Client.Advertisements
{
	public class JallaTecSDKAdvertisements : IAdvertisements
	{
		private const string ADMOB_APP_ID = "ADMOB_APP_ID_PLACEHOLDER";
		private const string ADMOB_REWARDED_VIDEO_ADS_ID = "ADMOB_REWARDED_VIDEO_AD_UNIT_ID_PLACEHOLDER";
		private const string ADMOB_INTERSTITIAL_ADS_ID = "ADMOB_INTERSTITIAL_AD_UNIT_ID_PLACEHOLDER";
		private const string ADMOB_BANNER_ADS_ID = "ADMOB_BANNER_AD_UNIT_ID_PLACEHOLDER";

		private bool isAnnoyingAdvertisementsStopped;
		private Action awardCallback;
		private Action closeCallback;

		public void DoInitialization(string pDisplayBannerScene)
		{
			CMPAdmobManager.Instance.InitializeFinishedCallback = OnInitializeFinished;
			CMPAdmobManager.Instance.RewardedVideoShowFinishedCallback = OnRewardedVideoShowFinished;
			CMPAdmobManager.Instance.Initialize(ADMOB_APP_ID);
		}

		private void OnInitializeFinished()
		{
			CMPAdmobManager.Instance.RequestRewardedVideoAd(ADMOB_REWARDED_VIDEO_ADS_ID);
			if (!isAnnoyingAdvertisementsStopped)
			{
				CMPAdmobManager.Instance.RequestInterstitialAd(ADMOB_INTERSTITIAL_ADS_ID);
			}
		}

		public bool IsInitialized(AdvertisementType pAdType)
		{
			switch (pAdType)
			{
				case AdvertisementType.REWARDED_VIDEO:
					return CMPAdmobManager.Instance.IsRewardedVideoReady();
				case AdvertisementType.INTERSTITIAL:
					return !isAnnoyingAdvertisementsStopped && CMPAdmobManager.Instance.IsInterstitialReady();
			}
			return false;
		}

		public void Show(AdvertisementType pAdType, Action pAwardCallback, Action pCloseCallback)
		{
			if (!IsInitialized(pAdType))
			{
				if (pAdType == AdvertisementType.REWARDED_VIDEO)
				{
					CMPAdmobManager.Instance.RetryRequestRewardedVideoAd();
				}
				if (pCloseCallback != null)
				{
					pCloseCallback();
				}
				return;
			}

			switch (pAdType)
			{
				case AdvertisementType.REWARDED_VIDEO:
					awardCallback = pAwardCallback;
					closeCallback = pCloseCallback;
					CMPAdmobManager.Instance.ShowRewardedVideoAd();
					break;
				case AdvertisementType.INTERSTITIAL:
					CMPAdmobManager.Instance.ShowInterstitialAd();
					CMPAdmobManager.Instance.RequestInterstitialAd(ADMOB_INTERSTITIAL_ADS_ID);
					if (pCloseCallback != null)
					{
						pCloseCallback();
					}
					break;
			}
		}

		private void OnRewardedVideoShowFinished(double pAmount)
		{
			Action award = awardCallback;
			Action close = closeCallback;
			awardCallback = null;
			closeCallback = null;
			CMPAdmobManager.Instance.RequestRewardedVideoAd(ADMOB_REWARDED_VIDEO_ADS_ID);

			if (award != null)
			{
				award();
			}
			if (close != null)
			{
				close();
			}
		}

		public void ShowBanner()
		{
			if (isAnnoyingAdvertisementsStopped)
			{
				return;
			}
			CMPAdmobManager.Instance.RequestBanner(ADMOB_BANNER_ADS_ID, CMPAdmobManager.BannerViewSize.Normal, CMPAdmobManager.BannerViewPostion.Bottom);
		}

		public void HideBanner()
		{
			CMPAdmobManager.Instance.HideBanner();
		}

		public void StopAnnoyingAdvertisements()
		{
			isAnnoyingAdvertisementsStopped = true;
			HideBanner();
		}
	}
}
