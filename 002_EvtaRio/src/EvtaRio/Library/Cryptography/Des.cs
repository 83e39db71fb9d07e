/*
 * DES (CBC, PKCS7 padding) of UTF-8 text with a fixed 8-byte key and IV; Encode returns the cipher
 * bytes as Base64 and Decode reverses it, throwing on input that is not such a cipher.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace EvtaRio.Library.Cryptography
{
	public class Des : ICryptographer
	{
		private const string KEY = "EvtaRio!";
		private const string IV = "JALVEDOR";

		public string Encode(string pPlainText)
		{
			using (var des = CreateDES())
			using (var encryptor = des.CreateEncryptor())
			{
				var plainTextBytes = Encoding.UTF8.GetBytes(pPlainText);
				var cipherBytes = encryptor.TransformFinalBlock(plainTextBytes, 0, plainTextBytes.Length);
				return Convert.ToBase64String(cipherBytes);
			}
		}

		public string Decode(string pEncodedData)
		{
			using (var des = CreateDES())
			using (var decryptor = des.CreateDecryptor())
			{
				var cipherBytes = Convert.FromBase64String(pEncodedData);
				var plainTextBytes = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
				return Encoding.UTF8.GetString(plainTextBytes);
			}
		}

		private static DES CreateDES()
		{
			var des = DES.Create();
			des.Key = Encoding.ASCII.GetBytes(KEY);
			des.IV = Encoding.ASCII.GetBytes(IV);
			return des;
		}
	}
}
