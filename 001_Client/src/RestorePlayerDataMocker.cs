/*
 * Answers restore requests with a TestPlayerData at level 1, serialized to a JSON string and
 * wrapped in the response DTO.
 */
using Client.Models.DataTransferObject;
using Client.Models.RuntimeDataStructure;
using Newtonsoft.Json;

public class RestorePlayerDataMocker : ServiceMocker<RestorePlayerDataRequestDTO, RestorePlayerDataResponseDTO>
{
    public override RestorePlayerDataResponseDTO OnRequest(RestorePlayerDataRequestDTO pRequest)
    {
        TestPlayerData pData = new TestPlayerData();
        pData.Level = 1;

		string serializableObject = JsonConvert.SerializeObject( pData );

		return new RestorePlayerDataResponseDTO( serializableObject );
    }
}
