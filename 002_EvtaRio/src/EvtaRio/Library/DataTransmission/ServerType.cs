/*
 * The servers a request can be addressed to; the number is the key of the server's base URL in
 * HTTPHandler's web site dictionary.
 */
namespace EvtaRio.Library.DataTransmission
{
	public enum ServerType
	{
		Cloud = 2,
	}
}
