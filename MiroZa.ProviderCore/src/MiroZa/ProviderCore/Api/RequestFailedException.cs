using System;
using System.Net.Http;

namespace MiroZa.ProviderCore.Api
{
	/// <summary>
	/// A client sikertelen request-jének hibáját
	/// becsomagoló kivétel típus.
	/// </summary>
	sealed class RequestFailedException : Exception
	{
		/// <summary>
		/// A request sikertelenségét okozó response-ra mutató property.
		/// </summary>
		public HttpResponseMessage HttpResponse { get; set; }

		/// <summary>
		/// Kivételobjektum létrehozása.
		/// </summary>
		/// <param name="response">A request eredménye.</param>
		public RequestFailedException(HttpResponseMessage response)
			: base($"Request failed with status code {response.StatusCode}.")
		{
			// Kept so the caller can read the service's error body from the failed response.
			HttpResponse = response;
		}

		/// <summary>
		/// Kivételobjektum létrehozása.
		/// </summary>
		/// <param name="response">A request eredménye.</param>
		/// <param name="inner">A HttpRequestException példány.</param>
		public RequestFailedException(HttpResponseMessage response, Exception inner)
			: base($"Request failed with status code {response.StatusCode}.", inner)
		{
			HttpResponse = response;
		}
	}
}
