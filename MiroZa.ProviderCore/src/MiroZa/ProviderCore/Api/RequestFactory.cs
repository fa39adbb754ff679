/*
 * Builds unsigned request skeletons for the invoice service: a header with a fresh request id and
 * UTC timestamp, fixed software details, and user credentials with a SHA-512 password hash.
 * Requests leave here unfinalised with their signing key attached, so the client's SendRequest
 * finalises them before sending. A settings-driven overload picks test or live credentials, and
 * Clone deep-copies a request.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.Api
{
	public static class RequestFactory
	{
		/// <summary>
		/// A password of exactly 128 characters is treated as an already computed hash and passed
		/// through; a password of any other length is hashed first.
		/// </summary>
		public static T CreateRequest<T>(string userLogin, string password, string taxNumber, string signKey)
			where T : BasicOnlineInvoiceRequestType, new()
		{
			password = password.Length == 128 ? password : GetHash(password); //pw is hashed automatically

			var request = new T();
			request.header = new BasicHeaderType
			{
				requestId = RequestIdManager.NextRequestId,
				timestamp = DateTime.UtcNow,
				headerVersion = "1.0",
				requestVersion = "3.0",
				headerVersionSpecified = true
			};
			request.software = new SoftwareType
			{
				softwareId = "SOFTWARE-ID-PLACEHOLDER",
				softwareName = "Miroza Data Provider 3.0",
				softwareOperation = SoftwareOperationType.LOCAL_SOFTWARE,
				softwareMainVersion = "3",
				softwareDevName = "Example Developer",
				softwareDevContact = "developer@mail.example",
				softwareDevCountryCode = "HU",
				softwareDevTaxNumber = "00000000"
			};
			request.user = new UserHeaderType
			{
				login = userLogin,
				passwordHash = new CryptoType
				{
					cryptoType = "SHA-512",
					Value = password
				},
				taxNumber = taxNumber
			};
			request.IsFinalised = false;
			request.SignatureKey = signKey;

			return request;
		}

		/// <summary>
		/// Chooses the login, password and signing key from settings according to IsTest; the tax
		/// number setting is the same in both cases.
		/// </summary>
		public static T CreateRequest<T>()
			where T : BasicOnlineInvoiceRequestType, new()
		{
			return Properties.Settings.Default.IsTest ?
				CreateRequest<T>(Properties.Settings.Default.TestUsername, Properties.Settings.Default.TestPassword, Properties.Settings.Default.SupplierTaxNumberField, Properties.Settings.Default.TestUserSignatureKey)
				: CreateRequest<T>(Properties.Settings.Default.Username, Properties.Settings.Default.Password, Properties.Settings.Default.SupplierTaxNumberField, Properties.Settings.Default.TechnicalUserSignatureKey);
		}

		/// <summary>
		/// Deep copy made by a DataContractSerializer round trip through memory; IsSerializable is
		/// checked on the static type T, before the null check.
		/// </summary>
		public static T Clone<T>(this T obj)
			where T : BasicOnlineInvoiceRequestType
		{
			if (!typeof(T).IsSerializable)
				throw new Exception("The source object is not serializable.");

			if (obj == null)
				throw new Exception("The source object is null.");

			T result = null;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				var serializer = new DataContractSerializer(typeof(T));
				serializer.WriteObject(memoryStream, obj);
				memoryStream.Seek(0, SeekOrigin.Begin);
				result = (T)serializer.ReadObject(memoryStream);
				memoryStream.Close();
			}
			return result;
		}

		private static string GetHash(string original)
		{
			var bytes = Encoding.UTF8.GetBytes(original);
			byte[] hashBytes;
			using (var hash = new SHA512Managed())
				hashBytes = hash.ComputeHash(bytes);
			// Example: SHA-512 yields 64 bytes, each written as two hex digits, so the uppercased
			// result always has 128 characters, matching the pass-through check in CreateRequest.
			return string.Join("", hashBytes.Select(x => x.ToString("x2"))).ToUpper();
		}
	}
}
