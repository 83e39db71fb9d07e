/*
 * Turns the ad timer's signals into either a gift icon or an interstitial ad. Rewarded-video
 * signals and GIFT_ADD events both make sure one gift icon exists in GiftGrid and set its confirm
 * action. Confirming stops the music and plays the rewarded video; its award callback shows the
 * reward text. After that dialog, music resumes and the gift receives its configured reward, while
 * the close callback only resumes music. Subscriptions are made in Awake and removed in OnDestroy.
 */
using Client.Advertisements;
using Client.Event;
using Client.UI;
using EvtaRio.Library;
using System;
using UnityEngine;

public class GiftManager : MonoBehaviour
{
    public Transform GiftGrid;

    public GameObject GiftPrefab;

    /// <summary>
    /// Holds a single gift instance. SpawnGiftIfNeeded reuses it while it exists and spawns a new
    /// one once Unity has destroyed it, for example one second after GainReward.
    /// </summary>
    private Gift gift;

    private void Awake()
    {
        MonoBehaviorSingleton<AdvertisementTimerManager>.Instance.ShouldShowCallback += OnAdShouldShow;
        EventCenter.AddListener(GameEvent.GIFT_ADD, AddGift);
    }

    private void OnDestroy()
    {
        MonoBehaviorSingleton<AdvertisementTimerManager>.Instance.ShouldShowCallback -= OnAdShouldShow;
        EventCenter.RemoveListener(GameEvent.GIFT_ADD, AddGift);
    }

    private void OnAdShouldShow(AdvertisementType pAdType)
    {
        switch (pAdType)
        {
            case AdvertisementType.REWARDED_VIDEO:
                Debug.Log("On Gift Appearance");
                ShowGift();
                break;

            case AdvertisementType.INTERSTITIAL:
                // Interstitials are shown only when already initialized, and with no callbacks.
                if(!AdvertisementsHandler.Ads.IsInitialized(pAdType))
                {
                    Debug.Log("Interstitial Ad is not ready!");
                    return;
                }

                Debug.Log("On Interstitial Ad Appearance");
                AdvertisementsHandler.Ads.Show(pAdType, null, null);
                break;

            default:
                break;
        }
    }

    private void ShowGift()
    {
        // If the rewarded video is not ready, no gift appears at all.
        if(!AdvertisementsHandler.Ads.IsInitialized(AdvertisementType.REWARDED_VIDEO))
        {
            Debug.Log("Rewarded Video is not ready!");
            return;
        }

        Gift gift = SpawnGiftIfNeeded();
        // The callback is assigned, not added, so repeated signals leave a single confirm action
        // on the reused gift.
        gift.ConfirmCallback = () =>
            {
                ShowAdAndReward(() =>
                {
                    AudioController.Instance.ReplayMusic();
                    // The reward is looked up again here; it is the same configured entry whose
                    // amount the dialog showed.
                    Client.Models.GameSettingData.RewardData reward = GetAdvertisementReward();
                    gift.GainReward(reward);
                });
            };
    }

    private Client.Models.GameSettingData.RewardData GetAdvertisementReward()
    {
        // Two-step lookup: the Setting string of the Advertisement_Reward config entry is the ID
        // of the RewardData to grant.
        Client.Models.GameSettingData.ConfigData advertisementRewardData = GameSettingDataManager.GetData<Client.Models.GameSettingData.ConfigData>(Client.Models.GameSettingData.ConfigType.Advertisement_Reward.ToString());
        string rewardDataID = advertisementRewardData.Setting;
        return GameSettingDataManager.GetData<Client.Models.GameSettingData.RewardData>(rewardDataID);
    }

    private Gift SpawnGiftIfNeeded()
    {
        if (gift == null)
        {
            GameObject giftObj = GameObjectSpawner.Spawn(GiftPrefab, GiftGrid);
            giftObj.SetActive(true);
            gift = giftObj.GetComponent<Gift>();
        }

        return gift;
    }

    private void AddGift(EventData data)
    {
        ShowGift();
    }

    private void ShowAdAndReward(Action pDoneCallback)
    {
        AudioController.Instance.StopMusic();

        ShowRewardedVideoAd(() =>
        {
            Client.Models.GameSettingData.RewardData reward = GetAdvertisementReward();
            string giftFormat = LocalizationManager.Instance.GetLocalizedString(40504);
            string giftMessage = string.Format(giftFormat, reward.RewardAmount);
            UIService.ShowConfirmUI(giftMessage, pParameter =>
            {
                if (null != pDoneCallback)
                {
                    pDoneCallback();
                }
            });
        }, () =>
        {
            AudioController.Instance.ReplayMusic();
        });
    }

    private void ShowRewardedVideoAd(Action pAwardCallback, Action pCloseCallback)
    {
        AdvertisementsHandler.Ads.Show(AdvertisementType.REWARDED_VIDEO, pAwardCallback, pCloseCallback);
    }
}
