/*
 * Marks a class as a request body that a Transmitter sends.
 */
namespace EvtaRio.Library.DataTransmission
{
	public interface IRequest
	{
	}
}
