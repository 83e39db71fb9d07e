/*
 * A GET request to api/playerData/restore on the cloud server, identified by player id and
 * category. Unlike the backup request, it carries no data.
 */
namespace Client.Models.DataTransferObject
{
    using EvtaRio.Library.DataTransmission;

    [Server(ServerType.Cloud)]
    [HTTPMethod(HTTPMethodType.GET)]
    [Route("api/playerData/restore")]
    public class RestorePlayerDataRequestDTO
    {

        public RestorePlayerDataRequestDTO(string PlayerId, string Category)
        {
            this.PlayerId = PlayerId;
            this.Category = Category;
        }

        public string PlayerId { get; private set; }

        public string Category { get; private set; }

    }
}
