/*
 * One ShopList row: an item, its price type and price, and the reward id it grants.
 */
namespace Client.Models.GameSettingData
{
    using Newtonsoft.Json;

    public class ShopData
    {
        // Constructor.
        public ShopData(
            string pID,
            string pIcon,
            string pRewardID,
            string pProductTitle,
            string pPriceDescription)
        {
            ID = pID;
            IconName = pIcon;
            // Items made through this constructor are always priced in CASH, which
            // PlayerDataHelper.Pay accepts without deducting anything; Price is left at 0.
            PriceType = ResourceType.CASH;
            RewardID = pRewardID;
            ProductTitle = pProductTitle;
            PriceDescription = pPriceDescription;
        }

        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public string Note1 { get; private set; }

        [JsonProperty]
        public int NameID { get; private set; }

        [JsonProperty]
        public string IconName { get; private set; }

        [JsonProperty]
        public ResourceType PriceType { get; private set; }

        [JsonProperty]
        public int Price { get; private set; }

        [JsonProperty]
        public string RewardID { get; private set; }

        /// <summary>
        /// ProductTitle and PriceDescription lack [JsonProperty] and have private setters, so by
        /// default Newtonsoft.Json leaves them unset; only the constructor fills them.
        /// </summary>
        public string ProductTitle { get; private set; }

        public string PriceDescription { get; private set; }

        public const string SETTING_FILE = "ShopList";
    }
}
