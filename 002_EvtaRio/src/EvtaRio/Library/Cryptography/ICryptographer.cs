/*
 * Turns message text into its sent form and back: Decode(Encode(text)) gives the text again.
 */
namespace EvtaRio.Library.Cryptography
{
	public interface ICryptographer
	{
		string Encode(string pPlainText);
		string Decode(string pEncodedData);
	}
}
