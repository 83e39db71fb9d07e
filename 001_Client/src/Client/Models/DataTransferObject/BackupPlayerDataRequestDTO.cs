/*
 * The request body for POST api/playerData/backup on the cloud server. It carries the player id, a
 * category, and the whole player data as one JSON string.
 */
namespace Client.Models.DataTransferObject
{
    using Newtonsoft.Json;
    using EvtaRio.Library.DataTransmission;

    [Server(ServerType.Cloud)]
    [HTTPMethod(HTTPMethodType.POST)]
    [Route("api/playerData/backup")]
    public class BackupPlayerDataRequestDTO
    {
        public BackupPlayerDataRequestDTO(string PlayerId, string Category, object PlayerData)
        {
            this.PlayerId = PlayerId;
            this.Category = Category;
            // The data is serialized at construction, so the request holds a snapshot of it as it
            // was at that moment.
            this.JsonData = JsonConvert.SerializeObject(PlayerData);
        }

        public string PlayerId { get; private set; }

        public string Category { get; private set; }

        public string JsonData { get; private set; }
    }
}
