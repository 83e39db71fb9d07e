/*
 * One row of the Config settings table, an ID with its setting value as text, such as a reward id.
 */
namespace Client.Models.GameSettingData
{
    using Newtonsoft.Json;

    public class ConfigData
    {
        [JsonProperty]
        public string ID { get; private set; }

        [JsonProperty]
        public string Setting { get; private set; }
        public const string SETTING_FILE = "Config";
    }
}
