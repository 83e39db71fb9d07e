/*
 * How the game reaches its server: Http over the network, Mock answered locally, OffLine not at
 * all. REMOTE_SERVER is another name for Http.
 */
namespace EvtaRio.Library.DataTransmission
{
	public enum TransmissionMode
	{
		Http,
		Mock,
		OffLine,
		REMOTE_SERVER = Http,
	}
}
