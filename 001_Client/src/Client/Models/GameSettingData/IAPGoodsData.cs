/*
 * One IAP goods row. PlayerDataHelper.GetRewardId looks it up by goods id and returns its
 * RewardID, which is a RewardData id.
 */
namespace Client.Models.GameSettingData
{
    using Newtonsoft.Json;

    public class IAPGoodsData
    {
        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public string RewardID { get; private set; }

        [JsonProperty]
        public string Icon { get; private set; }
        public const string SETTING_FILE = "IAPGoodsList";
    }
}
