/*
 * Answers every backup-player-data request with a BoolResponseDTO of true, through ServiceMocker's
 * request dispatch.
 */
using Client.Models.DataTransferObject;
using EvtaRio.Library.DataTransmission;
using Client.Models.RuntimeDataStructure;

public class BackupPlayerDataMocker : ServiceMocker<BackupPlayerDataRequestDTO,BoolResponseDTO>
{
	public override BoolResponseDTO OnRequest(BackupPlayerDataRequestDTO pRequest)
	{
		return new BoolResponseDTO(true);
	}
}
