/*
 * Wraps one invoice-service client and a fixed set of credentials, so callers can list
 * transactions, query statuses, exchange tokens, submit invoices or check invoices without
 * building requests themselves. Every call follows the same path: RequestFactory builds a request
 * from the stored username, password, tax number and signing key, the method fills in its own
 * fields, and the client's SendRequest posts it. Transaction listing cuts the date span into
 * 30-day windows, fetches every page of each window concurrently and flattens the results. Invoice
 * submission splits the input into batches of at most 100, and each batch is sent with its own
 * freshly exchanged token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.Api
{
	public class ApiFacade
	{
		/// <summary>
		/// Client chosen by ClientFactory for the requested mode and shared by every request this
		/// instance sends.
		/// </summary>
		private INTCAClient api;
		public string Username { get; private set; }
		public string Password { get; private set; }
		public string TaxNumber { get; private set; }
		public string SigningKey { get; private set; }
		public string ExchangeKey { get; private set; }

		/// <summary>
		/// The password may be plain text or an already hashed 128-character value; RequestFactory
		/// decides which on each request, so nothing is hashed here.
		/// </summary>
		public ApiFacade(string username, string password, string taxNumber, string signingKey, string exchangeKey, ApiMode apiMode = ApiMode.Live)
		{
			api = ClientFactory.GetClient(apiMode);

			Username = username;
			Password = password;
			TaxNumber = taxNumber;
			SigningKey = signingKey;
			ExchangeKey = exchangeKey;
		}

		/// <summary>
		/// Returns all transactions whose insertion time falls in the span as one array, ordered by
		/// window and then by page.
		/// </summary>
		public async Task<TransactionType[]> GetTransactions(DateTime dateFrom, DateTime dateTo)
		{
			// Both bounds become UTC first, so the swap, the 30-day test and the query all compare
			// like with like.
			dateFrom = dateFrom.ToUniversalTime();
			dateTo = dateTo.ToUniversalTime();

			// Reversed bounds are swapped rather than rejected.
			if(dateFrom > dateTo)
			{
				var t = dateFrom;
				dateFrom = dateTo;
				dateTo = t;
			}

			// Example: a 75-day span gives the windows [0, 30d], [30d+1ms, 60d+1ms] and a final
			// [60d+2ms, 75d], three queries in all; a span of exactly 30 days takes the
			// single-query path below.
			if(dateTo.Subtract(dateFrom) > TimeSpan.FromDays(30))
			{
				var tasks = new List<Task<List<QueryTransactionListResponse>>>();

				while (dateTo.Subtract(dateFrom) > TimeSpan.FromDays(30))
				{
					var windowEnd = dateFrom.Add(TimeSpan.FromDays(30));
					tasks.Add(QueryTransactionListAll(dateFrom, windowEnd));
					// Window queries are started without awaiting, so they overlap; this pause
					// blocks the calling thread briefly between starts.
					Thread.Sleep(50);
					// Each window starts one millisecond (the precision of the query) after the
					// previous one ended, so no instant is part of two windows.
					dateFrom = windowEnd.AddMilliseconds(1);
				}
				tasks.Add(QueryTransactionListAll(dateFrom, dateTo));
				// Task.WhenAll keeps the order in which the windows were added; responses with no
				// result or no transactions are dropped before flattening.
				return (await Task.WhenAll(tasks))
				.SelectMany(x => x)
				.Where(x => x.transactionListResult != null && x.transactionListResult.transaction != null)
				.SelectMany(x => x.transactionListResult.transaction)
				.ToArray();
			}

			return (await QueryTransactionListAll(dateFrom, dateTo))
				.Where(x => x.transactionListResult.transaction != null)
				.SelectMany(x => x.transactionListResult.transaction)
				.ToArray();
		}

		/// <summary>
		/// Fetches page 1 first to learn availablePage, then requests pages 2 to availablePage
		/// concurrently. The returned list holds page 1 followed by the rest; for example,
		/// availablePage 3 yields three responses.
		/// </summary>
		private async Task<List<QueryTransactionListResponse>> QueryTransactionListAll(DateTime dateFrom, DateTime dateTo)
		{
			var responses = new List<QueryTransactionListResponse>();

			var firstPage = await QueryTransactionList(dateFrom, dateTo);
			responses.Add(firstPage);

			if(firstPage.transactionListResult.availablePage > 1)
			{
				var page = 2;
				var pageTasks = new List<Task<QueryTransactionListResponse>>();
				while(page <= firstPage.transactionListResult.availablePage)
				{
					Thread.Sleep(20);
					pageTasks.Add(QueryTransactionList(dateFrom, dateTo, page));
					page++;
				}

				// The later pages are appended in the order of the currentPage value each response
				// reports.
				foreach (var x in (await Task.WhenAll(pageTasks)).OrderBy(x => x.transactionListResult.currentPage))
					responses.Add(x);
			}

			return responses;
		}

		/// <summary>
		/// Builds one query on the insertion-date interval; page defaults to 1, so the first call
		/// can learn the page count.
		/// </summary>
		private async Task<QueryTransactionListResponse> QueryTransactionList(DateTime dateFrom, DateTime dateTo, int page = 1)
		{
			var request = RequestFactory.CreateRequest<QueryTransactionListRequest>(Username, Password, TaxNumber, SigningKey);
			request.page = page;
			request.insDate = new DateTimeIntervalParamType
			{
				dateTimeFrom = dateFrom,
				dateTimeTo = dateTo
			};
			return await api.SendRequest<QueryTransactionListRequest, QueryTransactionListResponse>(request);
		}

		public async Task<QueryTransactionStatusResponse> GetStatus(string transactionId)
		{
			var request = RequestFactory.CreateRequest<QueryTransactionStatusRequest>(Username, Password, TaxNumber, SigningKey);
			// The flag and its Specified companion are both set, because XmlSerializer leaves out
			// the flag unless the companion is true.
			request.returnOriginalRequest = true;
			request.returnOriginalRequestSpecified = true;
			request.transactionId = transactionId;
			var response = await api.SendRequest<QueryTransactionStatusRequest, QueryTransactionStatusResponse>(request);
			// The requested id is copied onto the response, which lets a caller match each
			// response to its transaction.
			response.transactionId = transactionId;
			return response;
		}

		/// <summary>
		/// Requests a new exchange token and returns it decrypted with ExchangeKey.
		/// </summary>
		public async Task<DecryptedToken> ExchangeToken()
		{
			var request = RequestFactory.CreateRequest<TokenExchangeRequest>(Username, Password, TaxNumber, SigningKey);
			var res = await api.SendRequest<TokenExchangeRequest, TokenExchangeResponse>(request);
			return res.Decrypt(ExchangeKey);
		}

		/// <summary>
		/// Example: 250 invoices become batches of 100, 100 and 50, since i / 100 picks the batch
		/// and a new one opens whenever i % 100 is 0; an empty input gives no batches and an empty
		/// result.
		/// </summary>
		public async Task<ManageInvoiceResponse[]> ManageInvoices(IEnumerable<InvoiceData> invoices)
		{
			//API accepts max 100 items in a request so the list is split up in smaller chunks
			var batches = new List<List<InvoiceData>>();
			for (int i = 0; i < invoices.Count(); i++)
			{
				if (i % 100 == 0)
					batches.Add(new List<InvoiceData>());
				batches[i / 100].Add(invoices.ElementAt(i));
			}

			var tasks = new List<Task<ManageInvoiceResponse>>();
			foreach (var batch in batches)
			{
				var request = RequestFactory.CreateRequest<ManageInvoiceRequest>(Username, Password, TaxNumber, SigningKey);
				// Each batch gets its own token, which is awaited before that batch's send starts,
				// so tokens are fetched one at a time while the sends overlap.
				request.exchangeToken = (await ExchangeToken()).DecryptedExchangeToken;
				// Operation indexes restart at 1 in each batch; each invoice is sent uncompressed
				// as a CREATE operation with its XML encoded in UTF-8.
				request.invoiceOperations = new InvoiceOperationListType
				{
					compressedContent = false,
					invoiceOperation = batch.Select((invoice, index) => new InvoiceOperationType
					{
						index = index + 1,
						invoiceOperation = ManageInvoiceOperationType.CREATE,
						invoiceData = System.Text.Encoding.UTF8.GetBytes(invoice.ToXml())
					}).ToArray()
				};

				tasks.Add(SendBatch(request, batch));
			}

			// Results come back in batch order, one response per batch.
			return await Task.WhenAll(tasks);
		}
		
		/// <summary>
		/// Attaches the batch's invoices to the response, so each result carries the data it
		/// reports on.
		/// </summary>
		private async Task<ManageInvoiceResponse> SendBatch(ManageInvoiceRequest request, List<InvoiceData> invoices)
		{
			var response = await api.SendRequest<ManageInvoiceRequest, ManageInvoiceResponse>(request);
			response.Invoices = invoices;
			return response;
		}

		/// <summary>
		/// Asks whether an outbound invoice with this number is known and returns the service's
		/// boolean result.
		/// </summary>
		public async Task<bool> InvoiceCheck(string invoiceNumber)
		{
			var request = RequestFactory.CreateRequest<QueryInvoiceCheckRequest>(Username, Password, TaxNumber, SigningKey);
			request.invoiceNumberQuery = new InvoiceNumberQueryType()
			{
				invoiceNumber = invoiceNumber,
				invoiceDirection = InvoiceDirectionType.OUTBOUND
			};
			return (await api.SendRequest<QueryInvoiceCheckRequest, QueryInvoiceCheckResponse>(request)).invoiceCheckResult;
		}
	}
}
