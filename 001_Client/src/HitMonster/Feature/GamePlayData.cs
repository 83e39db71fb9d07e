/*
 * Keeps one battle's state in a singleton: the monster's controller and stats, the player
 * controller, the HUD, the time limit, and working copies of the player's coin and diamond totals.
 * InitMonsterData copies the current MonsterID's setting row into a new MonsterData and picks gold
 * values by stage type.
 */
using UnityEngine;
using EvtaRio.Library;
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using Client.UI;
using HitMonster.Game.Monster;

namespace HitMonster.Feature
{
    public class GamePlayData : EvtaRio.Library.Singleton<GamePlayData>
    {
        public bool CameraFollowType = true;

        public bool MonsterTalkType = true;

        public MonsterController monsterController;

        public MonsterData monsterData;

        public PlayerController playerController;
        
        public int TimeLimit;

        public GameHUD gameHUD;

        /// <summary>
        /// These initializers read PlayerData once, when the singleton is created, so
        /// RuntimeDataHolder must be initialized by then. Later changes to the player's totals are
        /// not reflected here.
        /// </summary>
        public int TempPlayerMoney = PlayerDataHelper.GetResourceAmount(RuntimeDataHolder.Instance.PlayerData, ResourceType.COIN);

        public int TempMoney;

        public int TempPlayerDiamond = PlayerDataHelper.GetResourceAmount(RuntimeDataHolder.Instance.PlayerData, ResourceType.DIAMOND);

        public string MonsterID = "1";


        public void InitMonsterData()
        {
            MonsterDataList data = GameSettingDataManager.GetData<MonsterDataList>(MonsterID);
            monsterData = new MonsterData();

            monsterData.ID = MonsterID;
            monsterData.HPData = new BaseMinMaxValue(data.HP);
            monsterData.ModelName = data.ModelName;
            // A BattleStageID starting with "1" uses the normal gold values; any other first
            // character uses the challenge values. For example, "1-2" gives MaxGold and "2-2"
            // gives ChallengeMaxGold. The ID must be non-empty, since Substring(0, 1) throws on an
            // empty string.
            monsterData.MaxMoney = (Singleton<GameData>.Instance.BattleStageID.Substring(0, 1) == "1" ? data.MaxGold : data.ChallengeMaxGold);
            monsterData.DeadMoney = (Singleton<GameData>.Instance.BattleStageID.Substring(0, 1) == "1" ? data.DeadMaxRainbowGold : data.ChallengeDeadMaxRainbowGold);
            monsterData.Unbalance = data.Unbalance;
            monsterData.ProvocativeTextIDs = data.ProvocativeTextID;
            monsterData.HurtTextIDs = data.HurtTextID;
            monsterData.DeadTextIDs = data.DeadTextID;
            monsterData.FleeTextIDs = data.FleeTextID;
            // The time limit is stored on this singleton rather than on MonsterData.
            this.TimeLimit = data.TimeLimit;
        }

        public int GetPlayerTempResourceAmount(ResourceType resourceType)
        {
            switch(resourceType)
            {
            case ResourceType.COIN:
                return TempPlayerMoney;

            case ResourceType.DIAMOND:
                return TempPlayerDiamond;
            }

            return 0;
        }

        /// <summary>
        /// Despite the name, value is added to the total: with 100 coins, a value of -30 leaves 70.
        /// Types other than coin and diamond are ignored here and read back as 0 in
        /// GetPlayerTempResourceAmount.
        /// </summary>
        public void SetPlayerTempResourceAmount(ResourceType resourceType,int value)
        {
            switch(resourceType)
            {
            case ResourceType.COIN:
                TempPlayerMoney+=value;
                break;

            case ResourceType.DIAMOND:
                TempPlayerDiamond+=value;
                break;
            }
        }
    }

    public class MonsterData
    {
        public string ID;

        public BaseMinMaxValue HPData { get; set; }

        public string ModelName;

        public float TimeLimit;
        
        public int MaxMoney;

        public int DeadMoney;

        public int Unbalance;

        public string[] ProvocativeTextIDs;

        public string[] HurtTextIDs;

        public string[] DeadTextIDs;

        public string[] FleeTextIDs;

    }
}
