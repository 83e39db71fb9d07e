/*
 * Builds the head and body texture names for a monster's Health reaction. It looks up the
 * monster's hit data by ID, reads its BaseStatus JSON and prefixes each name with the monster's
 * texture path.
 */
using Client.Models.GameSettingData;
using Newtonsoft.Json;
using EvtaRio.Library;

namespace HitMonster.Game.Monster
{
    public class MonsterTextureUtiltiy
    {

        /// <summary>
        /// MonsterDataList 轉為 MonsterTextureData
        /// </summary>
        public static MonsterTextureData ToMonsterTextureData(MonsterDataList pMonsterData)
        {
            var monsterHitData = GameSettingDataManager.GetData<MonsterHitData>(pMonsterData.ID);

            //取得Status
            BaseStatus baseStatus = JsonConvert.DeserializeObject<BaseStatus>(monsterHitData.BaseStatus);
            string textPath = string.Format(GameObjectHolder.MONSTER_TEXTURE_PAYCH, pMonsterData.ModelName);
            string monsterState = MonsterController.Reaction.Health.ToString();
            // Plain concatenation: an empty head entry gives just the path.
            string headExternalTextureName = textPath + baseStatus.Reaction[monsterState].head;
            string bodyExternalTextureName = textPath + baseStatus.Reaction[monsterState].body;
            return new MonsterTextureData(headExternalTextureName, bodyExternalTextureName);
        }
    }
}
