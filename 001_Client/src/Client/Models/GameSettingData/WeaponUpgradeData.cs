/*
 * Per-level weapon stats and upgrade price. PlayerDataHelper fetches a row with the key
 * weaponId_level, e.g. 101_3 for weapon 101 at level 3.
 */
namespace Client.Models.GameSettingData
{
    using Newtonsoft.Json;

    public class WeaponUpgradeData
    {
        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public int Level { get; private set; }

        [JsonProperty]
        public int Price { get; private set; }

        [JsonProperty]
        public int Atk { get; private set; }

        [JsonProperty]
        public float DamageCD { get; private set; }

        public const string SETTING_FILE = "WeaponUpgradeList";
    }

}
