/*
 * The HTTP methods HTTPHandler can send a request with.
 */
namespace EvtaRio.Library.DataTransmission
{
	public enum HTTPMethodType
	{
		POST,
		GET,
	}
}
