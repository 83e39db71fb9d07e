/*
 * Title screen that shows a randomly chosen monster rendered to a texture, plays background music,
 * checks the app version and routes the player on Play. Awake creates the render-texture group
 * before loading the monster, because loading draws into that group; OnDestroy destroys it. Play
 * sends a player who has not passed the default stage straight into that battle and otherwise
 * loads the Map scene. The social button hands off to FacebookConnectUtility.
 */
using Client.Models;
using EvtaRio.Library;
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.WorldMap;
using Client.Models.GameSettingData;
using HitMonster.Game.Monster;
using HitMonster.Game;

namespace Client.UI
{
    public class LogInUI : BaseUI
    {
        [SerializeField]
        private GameObject MonsterShadow;
        private RenderToTextureGroup renderTextureUI;

        private const string DEFAULT_MONSTER_ID = "10001";

        protected override void Awake()
        {
            base.Awake();
            renderTextureUI = MonsterRenderTextureUtility.CreateRenderTextureGroup();
            
            string monsterId = GetRandomMonsterID();
            LoadMonster(monsterId);

            AudioController.Instance.PlayMusic(AudioName.BGM.ToString(), true);

            // When the remote check reports a version below the minimum, the dialog's callback
            // quits the application.
            VersionComparisonUtility.CompareVersion("http://versions.example/hit-monsters/versions.json", pIsBelowMinimumVersion =>
            {
                if(pIsBelowMinimumVersion)
                {
                    UIService.ShowConfirmUI(40516,
                        pParameter => Application.Quit());
                }
            });
        }

        private string GetRandomMonsterID()
        {
            List<string> idPoolList = new List<string>(GameSettingDataManager.GetDataDictionary<MonsterDataList>().Keys);
            if(null == idPoolList)
            {
                return DEFAULT_MONSTER_ID;
            }

            // Integer Random.Range excludes the upper bound, so with 5 IDs the index runs from 0
            // to 4.
            int randomIndex = UnityEngine.Random.Range(0, idPoolList.Count);

            return idPoolList[randomIndex];
        }

        private void LoadMonster(string pMonsterId)
        {
            MonsterDataList monsterData = GameSettingDataManager.GetData<MonsterDataList>(pMonsterId);

            // If loading the chosen monster throws, the default monster is loaded instead. A
            // failure during that second load is not caught and propagates out of Awake.
            try
            {
                LoadMonsterByData(monsterData);
            }
            catch(Exception e)
            {
                Debug.LogError(string.Format("Load monster [{0}] Fail! Try to load default monster [{1}]. The error message:\n{2}",
                    pMonsterId,
                    DEFAULT_MONSTER_ID,
                    e.ToString()));

                monsterData = GameSettingDataManager.GetData<MonsterDataList>(DEFAULT_MONSTER_ID);
                LoadMonsterByData(monsterData);
            }
        }

        private void LoadMonsterByData(MonsterDataList pMonsterData)
        {
            MonsterTextureData textureData = MonsterTextureUtiltiy.ToMonsterTextureData(pMonsterData);
            // The shadow is activated only in the load-complete callback, so it appears once the
            // model has loaded.
            renderTextureUI.Load(pMonsterData.ModelName,
                textureData,
                false,
                () =>
                {
                    MonsterShadow.SetActive(true);
                });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (null != renderTextureUI)
            {
                // DestroyImmediate removes the render group at once instead of at the end of the
                // frame.
                DestroyImmediate(renderTextureUI.gameObject);
            }
        }

        public void OnPlayClick()
        {
            AudioController.Instance.PlaySound(AudioName.click_03.ToString());
            ChangeToNextScene();
        }

        private void ChangeToNextScene()
        {
            // DEFAULT_MONSTER_ID is also the first stage ID. Until that stage is passed, Play sets
            // BattleStageID and enters that battle directly instead of opening the map.
            bool passDefaultMoster = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage(DEFAULT_MONSTER_ID);
            if(!passDefaultMoster)
            {
                Singleton<GameData>.Instance.BattleStageID = DEFAULT_MONSTER_ID;
                WorldMap.ProcessManager.EnterGamePlay(DEFAULT_MONSTER_ID);
            }
            else
            {
                MonoBehaviorSingleton<SceneLoader>.Instance.LoadScene("Map");
            }
        }

        public void OnFBConnectClick()
        {
            AudioController.Instance.PlaySound(AudioName.click_03.ToString());
            FacebookConnectUtility.Show();
        }
    }
}
