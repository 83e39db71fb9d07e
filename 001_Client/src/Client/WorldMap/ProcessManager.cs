/*
 * Drives the world map scene: it shows the ad banner on Awake, opens the MapHUD UI, starts
 * background music and listens for the enter-battle event. When that event arrives with a stage
 * id, the static EnterGamePlay looks up the stage, stores its monster ids in the shared gameplay
 * data, and then loads the GamePlay scene.
 */
using UnityEngine;
using EvtaRio.Library;
using Client.Event;
using Client.Advertisements;

namespace Client.WorldMap
{
    public class ProcessManager : MonoBehaviour
    {
        void Awake()
        {
            AdvertisementsHandler.Ads.ShowBanner();
        }

        void Start()
        {
            UIManager.GetUI("MapHUD");
            EventCenter.AddListener(GameEvent.MAP_ENTER_BATTLE, OnEnterBattle);

            AudioController.Instance.PlayMusic(HitMonster.Game.AudioName.BGM.ToString(),true);
        }

        void OnDestroy()
        {
            // The listener is removed here so the event center does not call back into a destroyed
            // manager.
            EventCenter.RemoveListener(GameEvent.MAP_ENTER_BATTLE, OnEnterBattle);
        }

        void OnEnterBattle(EventData pData)
        {
            // If the event carries anything other than a Notification<string>, the as cast gives
            // null and reading Parameter throws.
            var notify = pData as Notification<string>;
            string stageId = notify.Parameter;
            EnterGamePlay(stageId);
        }

        public static void EnterGamePlay(string pStagteID)
        {
            var stageData = Singleton<GameData>.Instance.GetStageData(pStagteID);
            // The monster ids are written before the load call, so they are already in place when
            // the GamePlay scene starts loading.
            HitMonster.Feature.GamePlayData.Instance.MonsterID = stageData.MonsterIDs;
            MonoBehaviorSingleton<AsyncLoader>.Instance.Load2Scene("GamePlay", stageData.Name);
        }
    }


}
