/*
 * Decrypts an exchange token with AES in ECB mode, using the UTF-8 bytes of the exchange key as
 * the AES key, and returns the plaintext read back as a string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MiroZa.ProviderCore.Api
{
	public static class EncryptionHelper
    {
        public static string DecryptToken(byte[] encryptedToken, string exchangeKey)
		{
			if (encryptedToken == null || encryptedToken.Length == 0)
			{
				throw new ArgumentException("encryptedToken was null.");
			}

			if (exchangeKey == null || exchangeKey.Length == 0)
			{
				throw new ArgumentException("exchangeKey was null.");
			}

			string token = string.Empty;
			using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
			{
				// The key's UTF-8 length must be a valid AES key size of 16, 24 or 32 bytes, or
				// assigning Key throws.
				byte[] aesKey = Encoding.UTF8.GetBytes(exchangeKey);

				aes.Mode = CipherMode.ECB;
				aes.Key = aesKey;

				// ECB mode does not use an IV, so the one passed here has no effect.
				ICryptoTransform decryptor = aes.CreateDecryptor(
											 aes.Key,
											 aes.IV);
				using (MemoryStream memoryStream = new MemoryStream(encryptedToken))
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
					{
						using (StreamReader reader = new StreamReader(cryptoStream))
							token = reader.ReadToEnd();
					}
				}
			}

			return token;
		}
    }
}
