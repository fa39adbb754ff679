using System;

namespace MiroZa.ProviderCore.Api
{
	public static class RequestIdManager
	{
		/// <summary>
		/// 30 hex characters of a new GUID, so parallel requests never share an id.
		/// </summary>
		public static string NextRequestId => Guid.NewGuid().ToString("N").Substring(0, 30);
	}
}
