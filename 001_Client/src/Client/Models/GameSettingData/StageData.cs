/*
 * One StageList row, keyed by ID: the stage's name, icons, map position, monster ids, unlock
 * fields and gold settings.
 */
namespace Client.Models.GameSettingData
{
    using Newtonsoft.Json;

    public class StageData
    {
        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public string Name { get; private set; }

        /// <summary>
        /// The monster ids are kept as a single string; nothing here splits it.
        /// </summary>
        [JsonProperty]
        public string MonsterIDs { get; private set; }

        [JsonProperty]
        public string IconName { get; private set; }

        [JsonProperty]
        public string ShadowIconName { get; private set; }

        [JsonProperty]
        public float PosX { get; private set; }

        [JsonProperty]
        public float PosY { get; private set; }

        [JsonProperty]
        public string UnlockStage { get; private set; }

        [JsonProperty]
        public int Condition { get; private set; }

        [JsonProperty]
        public int Value_1 { get; private set; }

        [JsonProperty]
        public int Value_2 { get; private set; }

        [JsonProperty]
        public int Gold { get; private set; }

        /// <summary>
        /// GoldTime is a long, unlike the other numeric fields, which are int or float.
        /// </summary>
        [JsonProperty]
        public long GoldTime { get; private set; }

        [JsonProperty]
        public int GoldLimit { get; private set; }

        public const string SETTING_FILE = "StageList";

        /// <summary>
        /// A stage id held as text, in the same form as ID and UnlockStage.
        /// </summary>
        public const string FIRST_STAGE_ID = "10001";
    }
}
