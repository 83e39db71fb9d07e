/*
 * The restore reply: the saved player data as raw JSON, which CloudDataHelper.Restore parses into
 * PlayerData.
 */
namespace Client.Models.DataTransferObject
{
    using Newtonsoft.Json;
    using EvtaRio.Library.DataTransmission;

    public class RestorePlayerDataResponseDTO
    {
        public RestorePlayerDataResponseDTO(string pJsonData)
        {
            JsonData = pJsonData;
        }

        [JsonProperty]
        public string JsonData { get; private set; }
    }
}
