/*
 * Asynchronous client contract for the invoice reporting API, with one method per operation. Each
 * method takes a request class derived from BasicOnlineInvoiceRequestType and returns that
 * operation's response type. SendRequest is the generic form. Its constraints admit only requests
 * that carry the shared header, user and software parts, and only responses derived from
 * BasicResponseType.
 */
using System.Threading.Tasks;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.Api
{
	public interface INTCAClient
	{
		Task<TResponse> SendRequest<TRequest, TResponse>(TRequest request)
			where TRequest : BasicOnlineInvoiceRequestType
			where TResponse : BasicResponseType;

		Task<ManageAnnulmentResponse> ManageAnnulment(ManageAnnulmentRequest request);
		Task<ManageInvoiceResponse> ManageInvoice(ManageInvoiceRequest request);
		Task<QueryInvoiceChainDigestResponse> QueryInvoiceChainDigest(QueryInvoiceChainDigestRequest request);
		Task<QueryInvoiceCheckResponse> QueryInvoiceCheck(QueryInvoiceCheckRequest request);
		Task<QueryInvoiceDataResponse> QueryInvoiceData(QueryInvoiceDataRequest request);
		Task<QueryInvoiceDigestResponse> QueryInvoiceDigest(QueryInvoiceDigestRequest request);
		Task<QueryTransactionListResponse> QueryTransactionList(QueryTransactionListRequest request);
		Task<QueryTransactionStatusResponse> QueryTransactionStatus(QueryTransactionStatusRequest request);
		Task<QueryTaxpayerResponse> QueryTaxpayer(QueryTaxpayerRequest request);
		Task<TokenExchangeResponse> ExchangeToken(TokenExchangeRequest request);
	}
}
