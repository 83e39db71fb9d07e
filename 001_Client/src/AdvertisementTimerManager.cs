/*
 * Raises a callback for each ad type whenever its configured interval of real time since startup
 * has passed. The check runs every frame, but only while the Map scene is active. Each
 * AdvertisementTimer keeps its interval and how many whole intervals are already used up. The
 * manager builds the timers in DoInitialization and polls them in Update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using EvtaRio.Library;
using Client.Models;
using GameSettingData = Client.Models.GameSettingData;
using Client.Advertisements;

public class AdvertisementTimer
{
    private const float SECONDS_PER_MINUTE = 60.0f;

    private float showCycle;

    private int showCount;

    public AdvertisementTimer(int pMinutes)
    {
        showCycle = pMinutes * SECONDS_PER_MINUTE;
    }

    /// <summary>
    /// Due once real time passes the end of the next unused cycle: with a 5-minute setting (300 s)
    /// and showCount 0, the first show comes after 300 s.
    /// </summary>
    public bool IsNeedShow()
    {
        float showTime = (showCount + 1) * showCycle;
        return Time.realtimeSinceStartup > showTime;
    }

    /// <summary>
    /// Sets the count from the whole cycles elapsed instead of adding one, so a backlog fires once:
    /// at 950 s with 300 s cycles it becomes 3, and the next show is due after 1200 s.
    /// </summary>
    public void CountShow()
    {
        showCount = (int)(Time.realtimeSinceStartup / showCycle);
    }
}

public class AdvertisementTimerManager : MonoBehaviorSingleton<AdvertisementTimerManager>
{
    private Dictionary<AdvertisementType, AdvertisementTimer> AdvertisementTimerContainer = new Dictionary<AdvertisementType, AdvertisementTimer>();

    public System.Action<AdvertisementType> ShouldShowCallback;

    Scene currentScene;

    private const string MAP_SCENE = "Map";

    public void DoInitialization()
    {
        AddAdvertisementTimer(GameSettingData.ConfigType.Advertisement_Cycle, AdvertisementType.REWARDED_VIDEO);
    }

    /// <summary>
    /// The setting is read as whole minutes; Dictionary.Add allows each ad type only once, so a
    /// second DoInitialization call throws.
    /// </summary>
    private void AddAdvertisementTimer(GameSettingData.ConfigType pConfigType, AdvertisementType pAdType)
    {
        var cycleData = GameSettingDataManager.GetData<GameSettingData.ConfigData>(pConfigType.ToString());
        int cycleSetting = System.Convert.ToInt32(cycleData.Setting);

        AdvertisementTimer advertisementTimer = new AdvertisementTimer(cycleSetting);
        AdvertisementTimerContainer.Add(pAdType, advertisementTimer);
    }

    private void Update()
    {
        currentScene = SceneManager.GetActiveScene();
        if (currentScene.name != MAP_SCENE)
        {
            return;
        }

        foreach (KeyValuePair<AdvertisementType, AdvertisementTimer> item in AdvertisementTimerContainer)
        {
            if (item.Value.IsNeedShow())
            {
                if (ShouldShowCallback != null)
                {
                    ShouldShowCallback(item.Key);
                }
                // The show is counted even with no listener, so skipped cycles are not replayed
                // later.
                CountShow(item.Key);
            }
        }
    }

    private void CountShow(AdvertisementType pAdType)
    {
        AdvertisementTimerContainer[pAdType].CountShow();
    }
}
