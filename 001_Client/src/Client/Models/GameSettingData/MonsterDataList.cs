/*
 * One row of the MonsterList settings table, fetched by id through
 * PlayerDataHelper.GetMonsterItemData. The [JsonProperty] attributes let Newtonsoft.Json fill the
 * private setters. The four text-id arrays instead have public setters and are read through
 * CustomStringArrayConverter.
 */
namespace Client.Models.GameSettingData
{
    using Newtonsoft.Json;
    using EvtaRio.Library;
    using static Client.Models.SavedDataStructure.PlayerData;

    public class MonsterDataList
    {
        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public string Info { get; private set; }

        /// <summary>
        /// MonsterGroup is the enum nested in PlayerData, brought in by the static using.
        /// </summary>
        [JsonProperty]
        public MonsterGroup Group { get; private set; }

        [JsonProperty]
        public string Name { get; private set; }

        [JsonProperty]
        public string ModelName { get; private set; }

        [JsonProperty]
        public string IconName { get; private set; }

        [JsonProperty]
        public string ShadowIconName { get; private set; }

        [JsonProperty]
        public int HP { get; private set; }

        [JsonProperty]
        public int MaxGold { get; private set; }

        [JsonProperty]
        public int DeadMaxRainbowGold { get; private set; }

        [JsonProperty]
        public int ChallengeMaxGold { get; private set; }

        [JsonProperty]
        public int ChallengeDeadMaxRainbowGold { get; private set; }

        [JsonProperty]
        public int MaxDiamond { get; private set; }

        [JsonProperty]
        public int TimeLimit { get; private set; }

        [JsonProperty]
        public int Unbalance { get; private set; }

        /// <summary>
        /// Text ids for the monster. Each of these arrays goes through CustomStringArrayConverter
        /// instead of the default array handling.
        /// </summary>
        [JsonConverter(typeof(CustomStringArrayConverter))]
        public string[] ProvocativeTextID { get; set; }

        [JsonConverter(typeof(CustomStringArrayConverter))]
        public string[] HurtTextID { get; set; }

        [JsonConverter(typeof(CustomStringArrayConverter))]
        public string[] DeadTextID { get; set; }

        [JsonConverter(typeof(CustomStringArrayConverter))]
        public string[] FleeTextID { get; set; }

        /// <summary>
        /// The file name registered for this type in GameSettingArgumentGenerator.
        /// </summary>
        public const string SETTING_FILE = "MonsterList";
    }

}
