/*
 * Builds the stage map and plays the reveal that follows a first win. Initial creates or reuses
 * one MapStageItem per stage, shows the challenge gate once the final stage is passed and prepares
 * two effect templates. When GameData.FirsetWinStageID is set, StartFindNewStage starts a
 * frame-driven chain. Update calls ShowAction each frame, and each step waits on NewStageTime
 * before replacing ShowAction with the next. The chain ends in StopFindNewStage, which resets the
 * shared GameData battle fields. While LockControll is set, stage clicks and the HUD's weapon,
 * book and setting buttons are ignored.
 */
using HitMonster.Game;
using System;
using System.Collections.Generic;
using EvtaRio.Library;
using Client.Models;
using Client.Models.GameSettingData;
using UnityEngine;
using UnityEngine.UI;

public class MapMenu : BaseUI
{
    public Transform ContainerRoot;
    public GameObject ResRoot;
    public GameObject MapStageItemPrefab;

    private Transform UIEffectRoot;
    private GameObject FinishStageEffect;
    private GameObject NewStageEffect;
    /// <summary>
    /// The current reveal step, or null when no reveal is running.
    /// </summary>
    private Action<object> ShowAction;
    /// <summary>
    /// Stage items keyed by StageData.ID. StartFindNewStage and the reveal steps look items up
    /// here, so Initial must fill it first.
    /// </summary>
    private Dictionary<string, MapStageItem> dirMapStageItem;
    public GameObject ChallengeGate;
    public GameObject ChallengeGateEffectPrefab;

    private Client.UI.MapHUD mapHUD;

    /// <summary>
    /// Seconds spent in the current reveal step; each step resets it before switching ShowAction.
    /// </summary>
    private float NewStageTime = 0f;
    private string UnLockStageID = null;

    /// <summary>
    /// Countdown for the lock set by EnableShowTime; Update clears LockControll when it reaches
    /// zero.
    /// </summary>
    private bool IsShowTime = false;
    private float ShowTime = 0f;

    protected override void Awake()
    {
        ResRoot.SetActive(false);

        // If the HUD does not exist yet, mapHUD stays null.
        BaseUI ui = UIManager.GetUI("MapHUD");
        if (null != ui)
        {
            mapHUD = ui.gameObject.GetComponent<Client.UI.MapHUD>();
        }
    }

    void OnEnable()
    {
        EventCenter.AddListener(Client.Event.GameEvent.MAP_SELECT_STAGE, OnSelectStage);
    }

    void OnDisable()
    {
        EventCenter.RemoveListener(Client.Event.GameEvent.MAP_SELECT_STAGE, OnSelectStage);
    }

    public void Initial()
    {
        // Looked up on every call. The effect templates and the reveal's effect copies are
        // parented under it.
        UIEffectRoot = UIManager.MainCanvasTransform.Find("UIEffectRoot");

        // Created once. Later calls reuse the existing items and only re-run DoInitialization, so
        // no duplicates are spawned.
        if (null == dirMapStageItem)
        {
            dirMapStageItem = new Dictionary<string, MapStageItem>();
        }

        GameObject go;
        foreach (KeyValuePair<string, StageData> kv in GameSettingDataManager.GetDataDictionary<StageData>())
        {
            StageData stageData = kv.Value;
            int stageID = stageData.ID.ToInt();
            // IDs from 20000 to 29999 get no item: 20005 is skipped, while 10003 is placed at its
            // PosX/PosY.
            if (20000 <= stageID && stageID < 30000)
                continue;

            MapStageItem mapStageItem = null;
            if (!dirMapStageItem.TryGetValue(stageData.ID, out mapStageItem))
            {
                go = GameObjectSpawner.Spawn(MapStageItemPrefab, ContainerRoot);
                go.SetActive(true);
                // Appends the ID, for example _10003, so items can be told apart in the hierarchy.
                go.name += string.Format("_{0}", stageData.ID);
                go.transform.localPosition = new Vector3(stageData.PosX, stageData.PosY, 0f);
                mapStageItem = go.GetComponent<MapStageItem>();
                dirMapStageItem.Add(stageData.ID, mapStageItem);
            }

            mapStageItem.DoInitialization(stageData);
        }

        ConfigData configD = GameSettingDataManager.GetData<ConfigData>(ConfigType.FinalStageID.ToString());
        // The gate is shown only once the stage named by the FinalStageID config entry has been
        // passed.
        ChallengeGate.SetActive(Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage(configD.Setting));
        go = GameObjectSpawner.Spawn(ChallengeGateEffectPrefab, ChallengeGate.transform);
        go.SetActive(true);
        go.transform.SetAsFirstSibling();

        // Both effects are created once and kept stopped as templates, and the reveal spawns
        // copies of them. The ParticleSystemExtension is added to each template so every copy
        // carries it and GetComponent finds it.
        if (null == FinishStageEffect)
        {
            GameObject effGo = GameObjectSpawner.SpawnPrefabFromResource("Prefab/UI/Effect_UI02");
            FinishStageEffect = GameObjectSpawner.Spawn(effGo, UIEffectRoot);
            ParticleSystemExtension pse = FinishStageEffect.AddComponent<ParticleSystemExtension>();
            pse.Stop();
            effGo = null;
        }

        if (null == NewStageEffect)
        {
            GameObject effGo = GameObjectSpawner.SpawnPrefabFromResource("Prefab/UI/Effect_UI01");
            NewStageEffect = GameObjectSpawner.Spawn(effGo, UIEffectRoot);
            ParticleSystemExtension pse = NewStageEffect.AddComponent<ParticleSystemExtension>();
            pse.Stop();
            effGo = null;
        }


        // A non-empty FirsetWinStageID marks a stage that was just won for the first time.
        // Otherwise StopFindNewStage clears the battle fields in GameData.
        if (!string.IsNullOrEmpty(Singleton<GameData>.Instance.FirsetWinStageID))
        {
            // start find new stage.
            this.StartFindNewStage();
        }
        else
        {
            this.StopFindNewStage();
        }
    }

    void Update()
    {
        // This lock expires on its own timer, apart from the reveal; StopFindNewStage clears the
        // lock again when the reveal ends.
        if (IsShowTime)
        {
            ShowTime -= Time.deltaTime;
            if (ShowTime <= 0f)
            {
                Singleton<GameData>.Instance.LockControll = false;
                IsShowTime = false;
            }
        }

        // Each step adds Time.deltaTime to NewStageTime and moves on once its wait is over.
        if (null != ShowAction)
        {
            ShowAction(null);
        }
    }

    /// <summary>
    /// Locks stage clicks and the checked HUD buttons for showTime seconds, 1 by default.
    /// </summary>
    void EnableShowTime(float showTime = 1f)
    {
        Singleton<GameData>.Instance.LockControll = true;
        IsShowTime = true;
        ShowTime = showTime;
    }

    /// <summary>
    /// Handles clicks on a MapStageItem. A locked stage only plays lock_02, even while input is
    /// locked. An unlocked stage, passed or not, takes the same steps: unless input is locked, it
    /// records BattleStageID and broadcasts MAP_ENTER_BATTLE with the stage ID.
    /// </summary>
    private void OnSelectStage(EventData data)
    {
        Notification<StageData> noti = data as Notification<StageData>;
        StageData stageData = noti.Parameter;

        bool unLocked = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasStage(stageData.ID);
        if (!unLocked)
        {
            AudioController.Instance.PlaySound(AudioName.lock_02.ToString());
            return;
        }

        bool passed = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage(stageData.ID);
        if (passed)
        {
            if (!Singleton<GameData>.Instance.LockControll)
            {
                AudioController.Instance.PlaySound(AudioName.battle_begin.ToString());
                Singleton<GameData>.Instance.BattleStageID = stageData.ID;
                EventCenter.Notify(Client.Event.GameEvent.MAP_ENTER_BATTLE, new Notification<string>(stageData.ID));
            }
        }
        else
        {
            if (!Singleton<GameData>.Instance.LockControll)
            {
                AudioController.Instance.PlaySound(AudioName.battle_begin.ToString());
                Singleton<GameData>.Instance.BattleStageID = stageData.ID;
                EventCenter.Notify(Client.Event.GameEvent.MAP_ENTER_BATTLE, new Notification<string>(stageData.ID));
            }
        }
    }

    /// <summary>
    /// MapHUD handles this event by opening the book menu.
    /// </summary>
    public void OnChallengeGate()
    {
        EventCenter.Notify(Client.Event.GameEvent.BOOK_CHALLENGE_GATE, null);
    }

    /// <summary>
    /// Locks input for 2 s and notes which stage the won stage unlocks. Hides the winner's coin bar
    /// and shows the unlocked stage as a shadow until the reveal ends. If the final stage was won,
    /// the challenge gate is hidden so it can be revealed later.
    /// </summary>
    void StartFindNewStage()
    {
        EnableShowTime(2f);

        StageData stageData = Singleton<GameData>.Instance.GetStageData(Singleton<GameData>.Instance.FirsetWinStageID);
        UnLockStageID = stageData.UnlockStage;
        NewStageTime = 0f;

        ShowAction = ShowFindNewStage_Old_0;
        MapStageItem mapStageItem = null;
        // The indexer throws KeyNotFoundException if the won stage has no item, such as an ID in
        // the skipped 20000 to 29999 range.
        mapStageItem = dirMapStageItem[Singleton<GameData>.Instance.FirsetWinStageID];
        mapStageItem.ImageCoinBar.SetActive(false);

        if (!string.IsNullOrEmpty(UnLockStageID))
        {
            if (dirMapStageItem.ContainsKey(UnLockStageID))
            {
                MapStageItem mapStageItemUnLock = dirMapStageItem[UnLockStageID];
                mapStageItemUnLock.SetBlackMode();
            }
        }

        ConfigData configD = GameSettingDataManager.GetData<ConfigData>(ConfigType.FinalStageID.ToString());
        if (configD.Setting == Singleton<GameData>.Instance.FirsetWinStageID)
        {
            ChallengeGate.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the reveal state and the battle fields in GameData, so the next Initial does not
    /// replay the reveal.
    /// </summary>
    void StopFindNewStage()
    {
        ShowAction = null;

        Singleton<GameData>.Instance.BattleStageID = string.Empty;
        Singleton<GameData>.Instance.BattleWin = false;
        Singleton<GameData>.Instance.LockControll = false;
        Singleton<GameData>.Instance.FirsetWinStageID = string.Empty;
        this.NewStageTime = 0f;

        this.UnLockStageID = string.Empty;

        IsShowTime = false;
    }

    /// <summary>
    /// First step: after 0.5 s, plays lock_01 and a copy of the finish effect over the won stage
    /// with a forced 3 s lifetime. Then hands over to ShowFindNewStage_New_0.
    /// </summary>
    private void ShowFindNewStage_Old_0(object obj)
    {
        NewStageTime += Time.deltaTime; ;

        if (NewStageTime < 0.5f)
        {
            return;
        }

        AudioController.Instance.PlaySound(AudioName.lock_01.ToString());

        GameObject go = GameObjectSpawner.Spawn(FinishStageEffect, UIEffectRoot);
        ParticleSystemExtension pse = go.GetComponent<ParticleSystemExtension>();
        pse.Play(true);
        pse.SetForceLifeTime(3f);
        StageData stageData = Singleton<GameData>.Instance.GetStageData(Singleton<GameData>.Instance.FirsetWinStageID);
        go.transform.localPosition = new Vector3(stageData.PosX, stageData.PosY, 0f);
        go.transform.localScale = Vector3.one;

        // show new
        NewStageTime = 0f;
        ShowAction = ShowFindNewStage_New_0;
    }

    /// <summary>
    /// After 1 s more, marks the unlocked stage if it has not been passed yet. If the won stage
    /// unlocks nothing and is the final stage, it marks the challenge gate instead. Both cases go
    /// to ShowFindNewStage_New_1; any other case, such as an already passed unlock stage, goes
    /// straight to ShowFindNewStage_Final.
    /// </summary>
    void ShowFindNewStage_New_0(object obj)
    {
        NewStageTime += Time.deltaTime; ;

        if (NewStageTime < 1f)
        {
            return;
        }

        if (!string.IsNullOrEmpty(UnLockStageID))
        {
            if (!Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage(UnLockStageID))
            {
                GameObject go = GameObjectSpawner.Spawn(NewStageEffect, UIEffectRoot);

                // Plays treasure_01 0.9 s after the effect is spawned.
                ParticleSystemPlaySound ppss = go.gameObject.AddComponent<ParticleSystemPlaySound>();
                ppss.Initialized(0.9f, AudioName.treasure_01);

                ParticleSystemExtension pse = go.GetComponent<ParticleSystemExtension>();
                pse.Play(false);
                StageData stageData = Singleton<GameData>.Instance.GetStageData(UnLockStageID);
                go.transform.localPosition = new Vector3(stageData.PosX, stageData.PosY, 0f);
                go.transform.localScale = Vector3.one;

                // show final
                NewStageTime = 0f;
                ShowAction = ShowFindNewStage_New_1;
                return;
            }
        }
        else
        {
            ConfigData configD = GameSettingDataManager.GetData<ConfigData>(ConfigType.FinalStageID.ToString());
            if (configD.Setting == Singleton<GameData>.Instance.FirsetWinStageID)
            {
                ChallengeGate.SetActive(false);

                GameObject go = GameObjectSpawner.Spawn(NewStageEffect, UIEffectRoot);

                ParticleSystemPlaySound ppss = go.gameObject.AddComponent<ParticleSystemPlaySound>();
                ppss.Initialized(0.9f, AudioName.treasure_01);

                ParticleSystemExtension pse = go.GetComponent<ParticleSystemExtension>();
                pse.Play(false);
                go.transform.localPosition = ChallengeGate.transform.localPosition;
                go.transform.localScale = Vector3.one;
                // show final
                NewStageTime = 0f;
                ShowAction = ShowFindNewStage_New_1;
                return;
            }
        }

        NewStageTime = 0f;
        ShowAction = ShowFindNewStage_Final;
    }

    /// <summary>
    /// Keeps the new-stage effect on screen one more second. Full timeline: 0.5 s to the finish
    /// effect, 1 s to the new-stage effect, then 1 s to the end, about 2.5 s in all.
    /// </summary>
    void ShowFindNewStage_New_1(object obj)
    {
        NewStageTime += Time.deltaTime; ;
        if (NewStageTime < 1f)
        {
            return;
        }
        ShowAction = ShowFindNewStage_Final;
    }

    /// <summary>
    /// Shows the gate again when the final stage was won and no unlock stage is on the map.
    /// Broadcasts MAP_REFLASH_STAGE so the unlocked stage's item redraws from player data in place
    /// of black mode, then ends the reveal.
    /// </summary>
    void ShowFindNewStage_Final(object obj)
    {
        if (string.IsNullOrEmpty(UnLockStageID) || !dirMapStageItem.ContainsKey(UnLockStageID))
        {
            ConfigData configD = GameSettingDataManager.GetData<ConfigData>(ConfigType.FinalStageID.ToString());
            if (configD.Setting == Singleton<GameData>.Instance.FirsetWinStageID)
            {
                ChallengeGate.SetActive(true);
            }
        }

        if (!string.IsNullOrEmpty(UnLockStageID))
        {
            EventCenter.Notify(Client.Event.GameEvent.MAP_REFLASH_STAGE, new Notification<string>(UnLockStageID));
        }

        this.StopFindNewStage();
    }
}
