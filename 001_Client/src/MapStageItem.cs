/*
 * Displays one stage on the map. DoInitialization caches the StageData and the player's unlocked
 * and passed flags, then picks the icon; StageData is null until it runs. For passed stages,
 * Update and language changes refresh the countdown text. Click broadcasts MAP_SELECT_STAGE for
 * MapMenu, and MAP_REFLASH_STAGE re-runs DoInitialization on the matching item.
 */
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;
using Client.Models;
using Client.Models.GameSettingData;

public class MapStageItem : MonoBehaviour
{
    public Image ItemImage;
    public GameObject ImageCoinBar;
    public GameObject ImageCoinLight;
    public Text TimeText;
    private StageData StageData;
    private bool Unlocked = false;
    private bool HasPass = false;

    void OnEnable()
    {
        EventCenter.AddListener(Client.Event.GameEvent.MAP_REFLASH_STAGE, ReflashStage);
        EventCenter.AddListener(Client.Event.GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
    }

    void OnDisable()
    {
        EventCenter.RemoveListener(Client.Event.GameEvent.MAP_REFLASH_STAGE, ReflashStage);
        EventCenter.RemoveListener(Client.Event.GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
    }

    public void ReflashStage(EventData data)
    {
        Notification<string> nf = data as Notification<string>;
        string stageID = nf.Parameter;

        // Every item receives the broadcast, and only the one whose ID matches redraws.
        if (StageData.ID == stageID)
        {
            this.DoInitialization(StageData);
        }
    }

    /// <summary>
    /// Shows the shadow icon and hides the coin bar until a later DoInitialization restores the
    /// normal icon.
    /// </summary>
    public void SetBlackMode()
    {
        ImageCoinBar.SetActive(false);
        ItemImage.sprite = UIManager.GetMonsterUIIcon(StageData.ShadowIconName);
    }

    private void OnLanguageChange(EventData data)
    {
        if (HasPass)
        {
            UpdateTime();
        }
    }

    void Update()
    {
        if (HasPass)
        {
            UpdateTime();
        }
    }

    public void DoInitialization(StageData stageData)
    {
        StageData = stageData;
        Unlocked = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasStage(stageData.ID);
        HasPass = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage(stageData.ID);

        ItemImage.sprite = UIManager.GetMonsterUIIcon(StageData.IconName);


        // An unlocked stage shows its normal icon and a locked one the shadow icon. The coin bar
        // is hidden in every branch, and only passed stages fill in the time.
        if (Unlocked)
        {
            this.ItemImage.sprite = UIManager.GetMonsterUIIcon(StageData.IconName);

            if (HasPass)
            {
                ImageCoinBar.SetActive(false);
                this.UpdateTime();
            }
            else
            {
                ImageCoinBar.SetActive(false);
            }
        }
        else
        {
            ImageCoinBar.SetActive(false);
            ItemImage.sprite = UIManager.GetMonsterUIIcon(StageData.ShadowIconName);
        }
    }

    /// <summary>
    /// IsStageCountdownTimeout fills TimeString through ref, and its boolean result decides whether
    /// ImageCoinLight is shown.
    /// </summary>
    private void UpdateTime()
    {
        string TimeString = string.Empty;
        bool hasCountdownTime = Singleton<RuntimeDataHolder>.Instance.PlayerData.IsStageCountdownTimeout(StageData.ID, ref TimeString);
        TimeText.text = TimeString;
        if (hasCountdownTime)
        {
            ImageCoinLight.SetActive(true);
        }
        else
        {
            ImageCoinLight.SetActive(false);
        }
    }

    public void Click()
    {
        EventCenter.Notify(Client.Event.GameEvent.MAP_SELECT_STAGE, new Notification<StageData>(StageData));
    }
}
