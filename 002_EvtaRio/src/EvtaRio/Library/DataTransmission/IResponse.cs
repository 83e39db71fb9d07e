/*
 * Marks a class as a reply body that TransmissionHandler deserializes.
 */
namespace EvtaRio.Library.DataTransmission
{
	public interface IResponse
	{
	}
}
