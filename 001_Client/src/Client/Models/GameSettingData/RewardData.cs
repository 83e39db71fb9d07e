/*
 * One RewardList row: the resource type and amount that PlayerDataHelper.AddReward adds, capped by
 * that type's maximum.
 */
namespace Client.Models.GameSettingData
{
    using Newtonsoft.Json;

    public class RewardData
    {
        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public ResourceType RewardType { get; private set; }

        [JsonProperty]
        public string ResourceID { get; private set; }

        [JsonProperty]
        public int RewardAmount { get; private set; }

        public const string SETTING_FILE = "RewardList";
    }
}
