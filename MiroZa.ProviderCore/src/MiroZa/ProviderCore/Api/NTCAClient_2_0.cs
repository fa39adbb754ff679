/*
 * Implements the invoice-service client over HTTPS. The mode picks the live or test host, and each
 * operation posts the request's XML to its endpoint under the version path, then deserializes the
 * reply. SendRequest is the generic entry point: it finalises the request once, then dispatches by
 * runtime request type to the matching operation, and every operation goes through HandleRequest.
 * Failed HTTP calls arrive as RequestFailedException and are rethrown as typed exceptions built
 * from the service's error body. The parameterless constructor leaves the mode and BaseUri unset
 * for derived classes that set them themselves.
 */
using System;
using System.Threading.Tasks;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.Api
{
	/// <summary>
	/// A http kliens API használatát megvalósító osztály.
	/// </summary>
	public class NTCAClient_2_0 : INTCAClient
	{
		/// <summary>
		/// Backing field shared with derived classes, whose own mode setters write to it.
		/// </summary>
		protected ApiMode _apiMode;

		protected NTCAClient_2_0()
		{ }

		public NTCAClient_2_0(ApiMode apiMode)
		{
			this.ApiMode = apiMode;
		}

		public ApiMode ApiMode
		{
			get
			{
				return _apiMode;
			}
			// Setting the mode also rebuilds BaseUri. The path ends in a slash, so endpoint names
			// are appended under v2/ instead of replacing the v2 segment.
			private set
			{
				_apiMode = value;
				BaseUri = new UriBuilder
				{
					Scheme = "https",
					Host = value == ApiMode.Test ?
						"api-test.onlineszamla.nav.gov.hu" :
						"api.onlineszamla.nav.gov.hu",
					Path = "invoiceService/v2/",
				}.Uri;
			}
		}

		/// <summary>
		/// Az API összes végpontját magábafoglaló osztály alapUrl-je.
		/// </summary>
		public Uri BaseUri { get; protected set; }

		/// <summary>
		/// Each operation below only names its endpoint; serialization, posting and error mapping
		/// all happen in HandleRequest.
		/// </summary>
		public async Task<ManageAnnulmentResponse> ManageAnnulment(ManageAnnulmentRequest request)
		{
			return await HandleRequest<ManageAnnulmentRequest, ManageAnnulmentResponse>(
				request, "manageAnnulment");
		}

		public async Task<ManageInvoiceResponse> ManageInvoice(ManageInvoiceRequest request)
		{
			return await HandleRequest<ManageInvoiceRequest, ManageInvoiceResponse>(
				request, "manageInvoice");
		}

		public async Task<QueryInvoiceChainDigestResponse> QueryInvoiceChainDigest(
			QueryInvoiceChainDigestRequest request)
		{
			return await HandleRequest<QueryInvoiceChainDigestRequest, QueryInvoiceChainDigestResponse>(
				request, "queryInvoiceChainDigest");
		}

		public async Task<QueryInvoiceCheckResponse> QueryInvoiceCheck(
			QueryInvoiceCheckRequest request)
		{
			return await HandleRequest<QueryInvoiceCheckRequest, QueryInvoiceCheckResponse>(
				request, "queryInvoiceCheck");
		}

		public async Task<QueryInvoiceDataResponse> QueryInvoiceData(
			QueryInvoiceDataRequest request)
		{
			return await HandleRequest<QueryInvoiceDataRequest, QueryInvoiceDataResponse>(
				request, "queryInvoiceData");
		}

		public async Task<QueryInvoiceDigestResponse> QueryInvoiceDigest(
			QueryInvoiceDigestRequest request)
		{
			return await HandleRequest<QueryInvoiceDigestRequest, QueryInvoiceDigestResponse>(
				request, "queryInvoiceDigest");
		}

		public async Task<QueryTransactionListResponse> QueryTransactionList(
			QueryTransactionListRequest request)
		{
			return await HandleRequest<QueryTransactionListRequest, QueryTransactionListResponse>(
				request, "queryTransactionList");
		}

		public async Task<QueryTransactionStatusResponse> QueryTransactionStatus(
			QueryTransactionStatusRequest request)
		{
			return await HandleRequest<QueryTransactionStatusRequest, QueryTransactionStatusResponse>(
				request, "queryTransactionStatus");
		}

		public async Task<QueryTaxpayerResponse> QueryTaxpayer(
			QueryTaxpayerRequest request)
		{
			return await HandleRequest<QueryTaxpayerRequest, QueryTaxpayerResponse>(
				request, "queryTaxpayer");
		}

		public async Task<TokenExchangeResponse> ExchangeToken(
			TokenExchangeRequest request)
		{
			return await HandleRequest<TokenExchangeRequest, TokenExchangeResponse>(
				request, "tokenExchange");
		}

		/// <summary>
		/// Serializes the request with ToXml, posts it to the endpoint resolved against BaseUri and
		/// deserializes the body as TResponse. Only RequestFailedException is caught; any other
		/// failure propagates unchanged.
		/// </summary>
		protected async Task<TResponse> HandleRequest<TRequest, TResponse>(
		TRequest request, string relativeUri)
			where TRequest : BasicOnlineInvoiceRequestType
			where TResponse : BasicResponseType
		{
			try
			{
				var body = request.ToXml();
				var content = await Api.Post(new Uri(BaseUri, relativeUri), body);
				return DeserializationHelper.Deserialize<TResponse>(content);
			}
			catch (RequestFailedException rfex)
			{
				// The body's root element decides: a GeneralErrorResponse is read as one, any
				// other body as a GeneralExceptionResponse.
				var body = await rfex.HttpResponse.Content.ReadAsStringAsync();
				var errorResponse = DeserializationHelper.XmlIsTypeOf<GeneralErrorResponse>(body) ? DeserializationHelper.Deserialize<GeneralErrorResponse>(body) : null;
				// Both thrown exceptions carry the parsed error body and keep the original failure
				// as the inner exception.
				if (errorResponse == null)
				{
					throw new GeneralExceptionResponseException(
						DeserializationHelper.Deserialize<GeneralExceptionResponse>(body), rfex);
				}
				else throw new GeneralErrorResponseException(errorResponse, rfex);
			}
		}

		/// <summary>
		/// Generic entry point used by ApiFacade. The type checks run in the listed order and the
		/// first match wins. The result is cast with as, so a TResponse that differs from the
		/// endpoint's response type yields null rather than an exception.
		/// </summary>
		public async Task<TResponse> SendRequest<TRequest, TResponse>(TRequest request)
			where TRequest : BasicOnlineInvoiceRequestType
			where TResponse : BasicResponseType
		{
			// Finalise runs only if the request is not yet finalised, so sending the same request
			// again does not finalise it twice.
			if (!request.IsFinalised) request.Finalise();

			if (request is ManageAnnulmentRequest)
				return await ManageAnnulment(request as ManageAnnulmentRequest) as TResponse;
			if (request is ManageInvoiceRequest)
				return await ManageInvoice(request as ManageInvoiceRequest) as TResponse;
			if (request is QueryInvoiceChainDigestRequest)
				return await QueryInvoiceChainDigest(request as QueryInvoiceChainDigestRequest) as TResponse;
			if (request is QueryInvoiceDataRequest)
				return await QueryInvoiceData(request as QueryInvoiceDataRequest) as TResponse;
			if (request is QueryInvoiceDigestRequest)
				return await QueryInvoiceDigest(request as QueryInvoiceDigestRequest) as TResponse;
			if (request is QueryInvoiceCheckRequest)
				return await QueryInvoiceCheck(request as QueryInvoiceCheckRequest) as TResponse;
			if (request is QueryTransactionListRequest)
				return await QueryTransactionList(request as QueryTransactionListRequest) as TResponse;
			if (request is QueryTransactionStatusRequest)
				return await QueryTransactionStatus(request as QueryTransactionStatusRequest) as TResponse;
			if (request is QueryTaxpayerRequest)
				return await QueryTaxpayer(request as QueryTaxpayerRequest) as TResponse;
			if (request is TokenExchangeRequest)
				return await ExchangeToken(request as TokenExchangeRequest) as TResponse;

			// Request types with no branch above end here.
			throw new InvalidOperationException("Unknown operation");
		}
	}
}
