/*
 * Reversible Base64 encoding of UTF-8 text; Decode throws FormatException on input that is not
 * valid Base64.
 */
using System;
using System.Text;

namespace EvtaRio.Library.Cryptography
{
    public class Base64 : ICryptographer
    {
        public string Encode(string pPlainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(pPlainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        public string Decode(string pEncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(pEncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
