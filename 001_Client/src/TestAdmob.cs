/*
 * Drives CMPAdmobManager from an on-screen test panel. Awake initializes the manager and registers
 * callbacks; once initialization reports finished, a rewarded video, an interstitial and a bottom
 * banner are requested. The buttons show an ad only when the manager reports it ready. Every
 * status message is appended to one StringBuilder that OnGUI prints below the buttons.
 */
using UnityEngine;
using System.Text;

public class TestAdmob : MonoBehaviour
{
    private const string ADMOB_APP_ID = "ADMOB_APP_ID_PLACEHOLDER";
    private const string ADMOB_REWARDED_VIDEO_ADS_ID = "ADMOB_REWARDED_VIDEO_AD_UNIT_ID_PLACEHOLDER";
    private const string ADMOB_INTERSTITIAL_ADS_ID = "ADMOB_INTERSTITIAL_AD_UNIT_ID_PLACEHOLDER";
    private const string ADMOB_BANNER_ADS_ID = "ADMOB_BANNER_AD_UNIT_ID_PLACEHOLDER";

    /// <summary>
    /// Never cleared, so the label lists every message since the object was created.
    /// </summary>
    private StringBuilder stringBuilder = new StringBuilder();

    private void Awake()
    {
        CMPAdmobManager.Instance.Initialize(ADMOB_APP_ID);
        CMPAdmobManager.Instance.InitializeFinishedCallback = OnAdsInitializeFinished;
        CMPAdmobManager.Instance.RetryRequestRewardedVideoCallback = OnRetryRequestRewardedVideo;
        CMPAdmobManager.Instance.RewardedVideoShowFinishedCallback = OnRewardedVideoShowFinished;
    }

    private void OnAdsInitializeFinished()
    {
        // Ads are requested only after initialization finishes, never straight from Awake.
        PreloadAds();
    }

    /// <summary>
    /// OnGUI can run several times per frame; GUILayout.Button returns true only on the event in
    /// which the click happens.
    /// </summary>
    private void OnGUI()
    {
        GUILayout.Label("= Interstitial Ad =");
        if (GUILayout.Button("Show Interstitial Ad", GUILayout.Width(200f)))
        {
            ShowInterstitialAd();
        }
        GUILayout.Space(50f);
        
        GUILayout.Label("= Rewarded Video Ad =");
        if (GUILayout.Button("Show Rewarded Video Ad", GUILayout.Width(200f)))
        {
            ShowRewardedVideoAd();
        }
        GUILayout.Space(50f);
        
        GUILayout.Label("= Debug Messages =");
        GUILayout.Label(stringBuilder.ToString());
    }

    private void PreloadAds()
    {
        CMPAdmobManager.Instance.RequestRewardedVideoAd(ADMOB_REWARDED_VIDEO_ADS_ID);
        CMPAdmobManager.Instance.RequestInterstitialAd(ADMOB_INTERSTITIAL_ADS_ID);
        CMPAdmobManager.Instance.RequestBanner(ADMOB_BANNER_ADS_ID, CMPAdmobManager.BannerViewSize.Normal, CMPAdmobManager.BannerViewPostion.Bottom);
    }

    private void ShowInterstitialAd()
    {
        // An interstitial that is not ready is only reported; nothing re-requests it here.
        if (!CMPAdmobManager.Instance.IsInterstitialReady())
        {
            ShowDebugMessage("Interstitial Ad is not ready!");
            return;
        }
        
        CMPAdmobManager.Instance.ShowInterstitialAd();
    }

    private void ShowRewardedVideoAd()
    {
        if (!CMPAdmobManager.Instance.IsRewardedVideoReady())
        {
            ShowDebugMessage("Rewarded Video Ad is not ready!");
            // Unlike the interstitial, a rewarded video that is not ready triggers a new request,
            // and the manager reports each attempt through OnRetryRequestRewardedVideo.
            CMPAdmobManager.Instance.RetryRequestRewardedVideoAd();
            return;
        }
        
        CMPAdmobManager.Instance.ShowRewardedVideoAd();
    }

    private void OnRetryRequestRewardedVideo(int pRetryCount)
    {
        ShowDebugMessage("Retry Request Rewarded Video. Current retry count: " + pRetryCount);
    }

    /// <summary>
    /// The reward amount comes from the manager and is only logged here; no player data changes.
    /// </summary>
    private void OnRewardedVideoShowFinished(double pAmount)
    {
        ShowDebugMessage("Add Reward Amount: " + pAmount);
    }

    private void ShowDebugMessage(string pMessage)
    {
        stringBuilder.AppendLine(pMessage);
    }
}
