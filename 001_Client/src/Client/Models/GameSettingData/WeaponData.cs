/*
 * One WeaponList row, keyed by ID: the weapon's look, hit attributes, price, spawn settings and
 * balance values. PlayerDataHelper.GetWeaponItemData pairs it with the WeaponUpgradeData row for
 * the level the player owns.
 */
namespace Client.Models.GameSettingData
{
    using Newtonsoft.Json;
    using System;
    using static Client.Models.SavedDataStructure.PlayerData;

    public class WeaponData
    {
        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public string Note1 { get; private set; }

        /// <summary>
        /// WeaponGroup is the enum nested in PlayerData, brought in by the static using.
        /// </summary>
        [JsonProperty]
        public WeaponGroup Group { get; private set; }

        [JsonProperty]
        public int NameID { get; private set; }

        [JsonProperty]
        public string IconName { get; private set; }

        [JsonProperty]
        public string IconNameUnlock { get; private set; }

        /// <summary>
        /// Attribute and DeadAttribute use MonsterHitDataType, the same enum as
        /// MonsterHitBaseData.AttributeType, so a weapon's attribute can be matched against a hit
        /// status.
        /// </summary>
        [JsonProperty]
        public MonsterHitDataType Attribute { get; private set; }

        [JsonProperty]
        public MonsterHitDataType DeadAttribute { get; private set; }

        [JsonProperty]
        public string ModelName { get; private set; }

        [JsonProperty]
        public bool IsOccupyingOriginPoint { get; private set; }

        /// <summary>
        /// The price type is a ResourceType, the enum PlayerDataHelper.Pay takes; a CASH price is
        /// never deducted there.
        /// </summary>
        [JsonProperty]
        public ResourceType PriceType { get; private set; }

        [JsonProperty]
        public int Price { get; private set; }

        [JsonProperty]
        public SpawnTiming SpawnTiming { get; private set; }

        [JsonProperty]
        public int Mass { get; private set; }

        [JsonProperty]
        public int Unbalance { get; private set; }

        [JsonProperty]
        public float CreateCD { get; private set; }

        /// <summary>
        /// Float minimum and maximum bounds for left-right unbalance, followed by the same pair for
        /// up-down unbalance.
        /// </summary>
        [JsonProperty]
        public float UnbalanceLRMin { get; private set; }

        [JsonProperty]
        public float UnbalanceLRMax { get; private set; }

        [JsonProperty]
        public float UnbalanceUpDownMin { get; private set; }

        [JsonProperty]
        public float UnbalanceUpDownMax { get; private set; }

        public const string SETTING_FILE = "WeaponList";
    }
}
