/*
 * Starts a stage from a menu button. It looks up the stage's StageData, stores its monster IDs in
 * GamePlayData, then asks AsyncLoader to load "GamePlay" together with the stage's own scene.
 */
using HitMonster.Feature;
using HitMonster.Game;
using Client.Models.GameSettingData;
using UnityEngine;
using EvtaRio.Library;
using Client.Models.DataHelper;
using Client.Models.SavedDataStructure;

public class testMenu : MonoBehaviour
{
    public void OnButtonDown(string index)
    {
        // The same index key is used for both GameData and GameSettingDataManager lookups.
        StageData stageData = Singleton<GameData>.Instance.GetStageData(index);
        Singleton<GameData>.Instance.BattleStageID = index;

        // Stored before loading starts, so GamePlayData already holds the monster IDs when the
        // scenes load.
        Singleton<GamePlayData>.Instance.MonsterID = stageData.MonsterIDs;

        MonoBehaviorSingleton<AsyncLoader>.Instance.Load2Scene("GamePlay", GameSettingDataManager.GetData<StageData>(index).Name); // 切換場景

    }
}
