/*
 * The encodings CryptographyHandler can create.
 */
namespace EvtaRio.Library.Cryptography
{
	public enum CryptographyType
	{
		NONE,
		BASE_64,
		DES,
	}
}
