/*
 * Pass-through ICryptographer: Encode and Decode both return their input unchanged, so messages go
 * out as plain text.
 */
namespace EvtaRio.Library.Cryptography
{
    public class None : ICryptographer
    {
        public string Encode(string pPlainText)
        {
            return pPlainText;
        }

        public string Decode(string pEncodedData)
        {
            return pEncodedData;
        }
    }
}
