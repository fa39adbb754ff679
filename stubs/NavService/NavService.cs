// Stand-in for the Online Invoice 3.0 service (the tax authority's invoice API), for tests and local runs on 127.0.0.1.
// It checks the technical users it was given, stores what is submitted and answers from that, in the XML of the official schema.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace NavStub
{
    public class NavService
    {
        static readonly XNamespace Api = "http://schemas.nav.gov.hu/OSA/3.0/api", Com = "http://schemas.nav.gov.hu/NTCA/1.0/common",
            Base = "http://schemas.nav.gov.hu/OSA/3.0/base", Data = "http://schemas.nav.gov.hu/OSA/3.0/data", Annul = "http://schemas.nav.gov.hu/OSA/3.0/annul";
        const string Prefix = "/invoiceService/v3/";
        public const int PageSize = 10;

        class User { public string Password, SignKey, ExchangeKey, TaxNumber; }
        class Token { public string Login; public DateTime ValidTo; }
        class Tx { public string Id, Tax, Login; public DateTime InsDate; public bool Annul; public List<string[]> Ops; public XElement[] Results; }
        class Inv { public string Tax, Customer, Number, Operation, TxId, Login; public int Index; public DateTime InsDate; public byte[] Data; public XElement Xml; public bool Annulled; }
        class Fault : Exception
        {
            public int Status; public string Code;
            public Fault(int status, string code, string message) : base(message) { Status = status; Code = code; }
        }

        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        readonly Dictionary<string, string[]> taxpayers = new Dictionary<string, string[]>();
        readonly HashSet<string> requestIds = new HashSet<string>();
        readonly Dictionary<string, Token> tokens = new Dictionary<string, Token>();
        readonly List<Tx> transactions = new List<Tx>();
        readonly List<Inv> invoices = new List<Inv>();
        readonly Random random = new Random();
        HttpListener listener;

        /// <summary>Transactions whose next status query fails, as when the service is briefly unavailable.</summary>
        public readonly HashSet<string> FailNextStatus = new HashSet<string>();

        public Uri BaseAddress { get; }

        /// <summary>Port 0 picks a free port.</summary>
        public NavService(int port = 0)
        {
            if (port == 0)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
            }
            BaseAddress = new Uri($"http://127.0.0.1:{port}/");
        }

        public void AddUser(string login, string password, string signKey, string exchangeKey, string taxNumber)
        {
            lock (this) users[login] = new User { Password = password, SignKey = signKey, ExchangeKey = exchangeKey, TaxNumber = taxNumber };
        }

        /// <summary>taxNumber as 12345678 or 12345678-2-41; the address fields are optional.</summary>
        public void AddTaxpayer(string taxNumber, string name, string postalCode = null, string city = null, string street = null)
        {
            lock (this) taxpayers[taxNumber.Substring(0, 8)] = new[] { taxNumber, name, postalCode, city, street };
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(BaseAddress.ToString());
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext c;
                    try { c = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Handle(c));
                }
            });
        }

        public void Stop()
        {
            listener.Close();
        }

        void Handle(HttpListenerContext c)
        {
            var status = 200;
            XElement req = null, reply = null;
            try
            {
                if (c.Request.HttpMethod == "POST")
                {
                    string body;
                    using (var r = new StreamReader(c.Request.InputStream, Encoding.UTF8))
                        body = r.ReadToEnd();
                    try { req = XElement.Parse(body); }
                    catch (XmlException e) { throw new Fault(400, "INVALID_REQUEST", e.Message); }
                    lock (this) reply = Dispatch(c.Request.Url.AbsolutePath, req);
                }
            }
            catch (Exception e)
            {
                var f = e as Fault ?? new Fault(500, "OPERATION_FAILED", e.Message);
                status = f.Status;
                var result = new object[] { new XElement(Com + "funcCode", "ERROR"), new XElement(Com + "errorCode", f.Code), new XElement(Com + "message", f.Message) };
                reply = req == null
                    ? new XElement(Com + "GeneralExceptionResponse", new XAttribute(XNamespace.Xmlns + "common", Com), result)
                    : new XElement(Api + "GeneralErrorResponse", new XAttribute(XNamespace.Xmlns + "common", Com), Header(req),
                        new XElement(Com + "result", result), req.Element(Api + "software"));
            }
            var bytes = reply == null ? new byte[0] : Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + reply.ToString(SaveOptions.DisableFormatting));
            c.Response.StatusCode = status;
            c.Response.ContentType = "application/xml;charset=UTF-8";
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        XElement Dispatch(string path, XElement req)
        {
            var op = path.StartsWith(Prefix) ? path.Substring(Prefix.Length) : "";
            if (op == "" || req.Name != Api + (char.ToUpper(op[0]) + op.Substring(1) + "Request"))
                throw new Fault(400, "INVALID_REQUEST", $"{req.Name.LocalName} can't be sent to {path}");
            var login = Check(req);
            var tax = req.Element(Com + "user").Element(Com + "taxNumber").Value;
            switch (op)
            {
                case "tokenExchange":
                    var token = Guid.NewGuid().ToString();
                    var from = DateTime.UtcNow;
                    tokens[token] = new Token { Login = login, ValidTo = from.AddMinutes(5) };
                    using (var aes = Aes.Create())
                    {
                        aes.Mode = CipherMode.ECB;
                        aes.Key = Encoding.UTF8.GetBytes(users[login].ExchangeKey);
                        var plain = Encoding.UTF8.GetBytes(token);
                        var encoded = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                        return Reply(req, El("encodedExchangeToken", Convert.ToBase64String(encoded)), El("tokenValidityFrom", Time(from)), El("tokenValidityTo", Time(from.AddMinutes(5))));
                    }
                case "manageInvoice":
                case "manageAnnulment":
                    var t = Get(req, "exchangeToken");
                    if (t == null || !tokens.TryGetValue(t, out var tk) || tk.Login != login || tk.ValidTo < DateTime.UtcNow)
                        throw new Fault(400, "INVALID_EXCHANGE_TOKEN", "The exchange token is unknown, used or expired");
                    tokens.Remove(t);
                    var ops = Ops(req);
                    if (ops.Count == 0 || ops.Count > 100)
                        throw new Fault(400, "SCHEMA_VIOLATION", "1 to 100 operations are allowed in a request");
                    var tx = new Tx { Id = NewId(), Tax = tax, Login = login, InsDate = DateTime.UtcNow, Annul = op == "manageAnnulment", Ops = ops };
                    transactions.Add(tx);
                    return Reply(req, El("transactionId", tx.Id));
                case "queryTransactionStatus":
                    if (FailNextStatus.Remove(Get(req, "transactionId")))
                        throw new Fault(500, "OPERATION_FAILED", "The service is temporarily unavailable");
                    var st = transactions.FirstOrDefault(x => x.Id == Get(req, "transactionId") && x.Tax == tax);
                    if (st == null)
                        return Reply(req);
                    // Transactions are processed only here, when their status is queried, and
                    // every pending transaction of this tax number up to this one is processed at
                    // the same time. The real service processes submissions on its own, so there a
                    // transaction can finish without anyone querying it.
                    Process(st);
                    var original = Get(req, "returnOriginalRequest") == "true";
                    return Reply(req, new XElement(Api + "processingResults",
                        st.Results.Select((r, i) => new XElement(r.Name, r.Elements(), original ? El("originalRequest", st.Ops[i][2]) : null)),
                        El("originalRequestVersion", "3.0"),
                        st.Annul ? new XElement(Api + "annulmentData", El("annulmentVerificationStatus", "VERIFICATION_DONE")) : null));
                case "queryTransactionList":
                    var range = req.Element(Api + "insDate");
                    DateTime f = Utc(Get(range, "dateTimeFrom")), to = Utc(Get(range, "dateTimeTo"));
                    return Reply(req, Paged("transactionListResult", req, transactions
                        .Where(x => x.Tax == tax && x.InsDate >= f && x.InsDate <= to)
                        .Where(x => Get(req, "requestStatus") == null || Get(req, "requestStatus") == (x.Results == null ? "RECEIVED" : "FINISHED"))
                        .OrderBy(x => x.InsDate)
                        .Select(x => new XElement(Api + "transaction", El("insDate", Time(x.InsDate)), El("insCusUser", x.Login), El("source", "XML"),
                            El("transactionId", x.Id), El("requestStatus", x.Results == null ? "RECEIVED" : "FINISHED"), El("technicalAnnulment", x.Annul ? "true" : "false"),
                            El("originalRequestVersion", "3.0"), El("itemCount", x.Ops.Count)))));
                case "queryInvoiceCheck":
                case "queryInvoiceData":
                    var q = req.Element(Api + "invoiceNumberQuery");
                    var inv = Known(tax, Get(q, "invoiceDirection")).LastOrDefault(x => x.Number == Get(q, "invoiceNumber"));
                    if (op == "queryInvoiceCheck")
                        return Reply(req, El("invoiceCheckResult", inv != null ? "true" : "false"));
                    return Reply(req, inv == null ? null : new XElement(Api + "invoiceDataResult",
                        El("invoiceData", Convert.ToBase64String(inv.Data)),
                        new XElement(Api + "auditData", El("insdate", Time(inv.InsDate)), El("insCusUser", inv.Login), El("source", "XML"),
                            El("transactionId", inv.TxId), El("index", inv.Index), El("originalRequestVersion", "3.0")),
                        El("compressedContentIndicator", "false")));
                case "queryInvoiceDigest":
                    var m = req.Element(Api + "invoiceQueryParams").Element(Api + "mandatoryQueryParams").Elements().First();
                    Func<Inv, bool> match =
                        m.Name.LocalName == "invoiceIssueDate" ? x => string.CompareOrdinal(Find(x.Xml, "invoiceIssueDate"), Get(m, "dateFrom")) >= 0 && string.CompareOrdinal(Find(x.Xml, "invoiceIssueDate"), Get(m, "dateTo")) <= 0
                        : m.Name.LocalName == "insDate" ? x => x.InsDate >= Utc(Get(m, "dateTimeFrom")) && x.InsDate <= Utc(Get(m, "dateTimeTo"))
                        : (Func<Inv, bool>)(x => Find(x.Xml, "invoiceReference", "originalInvoiceNumber") == m.Value);
                    return Reply(req, Paged("invoiceDigestResult", req, Known(tax, Get(req, "invoiceDirection")).Where(match).Select(Digest)));
                case "queryInvoiceChainDigest":
                    var cq = req.Element(Api + "invoiceChainQuery");
                    var number = Get(cq, "invoiceNumber");
                    return Reply(req, Paged("invoiceChainDigestResult", req, Known(tax, Get(cq, "invoiceDirection"))
                        .Where(x => x.Number == number || Find(x.Xml, "invoiceReference", "originalInvoiceNumber") == number)
                        .Select(x => new XElement(Api + "invoiceChainElement", new XElement(Api + "invoiceChainDigest",
                            El("invoiceNumber", x.Number), El("invoiceOperation", x.Operation), El("supplierTaxNumber", x.Tax),
                            El("customerTaxNumber", x.Customer), El("insDate", Time(x.InsDate)), El("originalRequestVersion", "3.0"))))));
                case "queryTaxpayer":
                    var id = Get(req, "taxNumber");
                    if (!taxpayers.TryGetValue(id, out var p))
                        return Reply(req, El("infoDate", Time(DateTime.UtcNow)), El("taxpayerValidity", "false"));
                    var parts = p[0].Split('-');
                    return Reply(req, El("infoDate", Time(DateTime.UtcNow)), El("taxpayerValidity", "true"), new XElement(Api + "taxpayerData",
                        El("taxpayerName", p[1]),
                        new XElement(Api + "taxNumberDetail", new XElement(Base + "taxpayerId", parts[0]),
                            parts.Length > 1 ? new XElement(Base + "vatCode", parts[1]) : null, parts.Length > 2 ? new XElement(Base + "countyCode", parts[2]) : null),
                        El("incorporation", "ORGANIZATION"),
                        p[3] == null ? null : new XElement(Api + "taxpayerAddressList", new XElement(Api + "taxpayerAddressItem", El("taxpayerAddressType", "HQ"),
                            new XElement(Api + "taxpayerAddress", new XElement(Base + "countryCode", "HU"), new XElement(Base + "postalCode", p[2]),
                                new XElement(Base + "city", p[3]), new XElement(Base + "streetName", p[4] ?? "-"), new XElement(Base + "publicPlaceCategory", "-"))))));
            }
            throw new Fault(404, "INVALID_REQUEST", $"Unknown operation {op}");
        }

        /// <summary>User, password hash, tax number, signature and request id; returns the login.</summary>
        string Check(XElement req)
        {
            var user = req.Element(Com + "user");
            var header = req.Element(Com + "header");
            if (user == null || header == null)
                throw new Fault(400, "INVALID_REQUEST", "header and user are required");
            var login = user.Element(Com + "login")?.Value ?? "";
            if (!users.TryGetValue(login, out var u) || user.Element(Com + "passwordHash")?.Value != Hash(SHA512.Create(), u.Password))
                throw new Fault(401, "INVALID_SECURITY_USER", "Unknown user or wrong password");
            if (user.Element(Com + "taxNumber")?.Value != u.TaxNumber)
                throw new Fault(401, "INVALID_USER_RELATION", "The user does not belong to this tax number");
            var requestId = header.Element(Com + "requestId").Value;
            var text = requestId + Utc(header.Element(Com + "timestamp").Value).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + u.SignKey;
            foreach (var op in Ops(req))
                text += Hash(SHA3.Net.Sha3.Sha3512(), op[1] + op[2]);
            if (user.Element(Com + "requestSignature")?.Value != Hash(SHA3.Net.Sha3.Sha3512(), text))
                throw new Fault(401, "INVALID_REQUEST_SIGNATURE", "The request signature is wrong");
            if (!requestIds.Add(requestId))
                throw new Fault(400, "REQUEST_ID_NOT_UNIQUE", "The request id was used before");
            return login;
        }

        /// <summary>Processes the pending transactions of the tax number in order of arrival, up to the given one.</summary>
        void Process(Tx upTo)
        {
            var tax = upTo.Tax;
            foreach (var tx in transactions.Take(transactions.IndexOf(upTo) + 1).Where(x => x.Tax == tax && x.Results == null))
            {
                tx.Results = tx.Ops.Select(op =>
                {
                    XElement x = null, message = null;
                    // The data is always decoded as plain base64 XML, and the compression flag is
                    // ignored. Gzip-compressed data, which the real service accepts, fails to
                    // parse here and ends as an aborted operation.
                    try { x = XElement.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(op[2]))); }
                    catch (Exception) { }
                    if (tx.Annul)
                    {
                        var annulled = Known(tax, "OUTBOUND").FirstOrDefault(i => i.Number == x?.Element(Annul + "annulmentReference")?.Value);
                        if (annulled == null)
                            message = new XElement(Api + "businessValidationMessages", El("validationResultCode", "ERROR"),
                                El("validationErrorCode", "ANNULMENT_REFERENCE_NOT_FOUND"), El("message", "No accepted invoice with this number"));
                        else
                            annulled.Annulled = true;
                    }
                    else
                    {
                        // The only checks here are that invoiceNumber is not empty and, for
                        // CREATE, that the number has not been accepted before. The real service
                        // validates the whole invoice against the schema and its business rules,
                        // and it can also return warnings.
                        var number = x?.Element(Data + "invoiceNumber")?.Value;
                        if (string.IsNullOrEmpty(number))
                            message = new XElement(Api + "technicalValidationMessages", new XElement(Com + "validationResultCode", "ERROR"),
                                new XElement(Com + "validationErrorCode", "SCHEMA_VIOLATION"), new XElement(Com + "message", "The invoice has no invoiceNumber"));
                        else if (op[1] == "CREATE" && Known(tax, "OUTBOUND").Any(i => i.Number == number))
                            message = new XElement(Api + "businessValidationMessages", El("validationResultCode", "ERROR"),
                                El("validationErrorCode", "INVOICE_NUMBER_NOT_UNIQUE"), El("message", $"Invoice {number} was already accepted"));
                        else
                            invoices.Add(new Inv { Tax = tax, Customer = Find(x, "customerInfo", "customerTaxNumber", "taxpayerId"), Number = number, Operation = op[1],
                                TxId = tx.Id, Login = tx.Login, Index = int.Parse(op[0]), InsDate = tx.InsDate, Data = Convert.FromBase64String(op[2]), Xml = x });
                    }
                    // Here invoiceStatus is only ever DONE or ABORTED. The real service also
                    // reports RECEIVED, PROCESSING and SAVED while it is still working on an
                    // invoice.
                    return new XElement(Api + "processingResult", El("index", op[0]), El("invoiceStatus", message == null ? "DONE" : "ABORTED"), message,
                        El("compressedContentIndicator", "false"));
                }).ToArray();
            }
        }

        IEnumerable<Inv> Known(string tax, string direction)
        {
            return invoices.Where(x => !x.Annulled && (direction == "INBOUND" ? x.Customer == tax : x.Tax == tax));
        }

        XElement Digest(Inv x)
        {
            return new XElement(Api + "invoiceDigest", El("invoiceNumber", x.Number), El("invoiceOperation", x.Operation),
                El("invoiceCategory", Find(x.Xml, "invoiceDetail", "invoiceCategory")), El("invoiceIssueDate", Find(x.Xml, "invoiceIssueDate")),
                El("supplierTaxNumber", x.Tax), El("supplierName", Find(x.Xml, "supplierInfo", "supplierName")),
                El("customerTaxNumber", x.Customer), El("customerName", Find(x.Xml, "customerInfo", "customerName")),
                El("paymentMethod", Find(x.Xml, "invoiceDetail", "paymentMethod")), El("paymentDate", Find(x.Xml, "invoiceDetail", "paymentDate")),
                El("invoiceAppearance", Find(x.Xml, "invoiceDetail", "invoiceAppearance")), El("source", "XML"),
                El("invoiceDeliveryDate", Find(x.Xml, "invoiceDetail", "invoiceDeliveryDate")), El("currency", Find(x.Xml, "invoiceDetail", "currencyCode")),
                El("invoiceNetAmount", Find(x.Xml, "invoiceSummary", "invoiceNetAmount")), El("invoiceNetAmountHUF", Find(x.Xml, "invoiceSummary", "invoiceNetAmountHUF")),
                El("invoiceVatAmount", Find(x.Xml, "invoiceSummary", "invoiceVatAmount")), El("invoiceVatAmountHUF", Find(x.Xml, "invoiceSummary", "invoiceVatAmountHUF")),
                El("transactionId", x.TxId), El("index", x.Index), El("originalInvoiceNumber", Find(x.Xml, "invoiceReference", "originalInvoiceNumber")),
                El("modificationIndex", Find(x.Xml, "invoiceReference", "modificationIndex")), El("insDate", Time(x.InsDate)),
                El("completenessIndicator", Find(x.Xml, "completenessIndicator")));
        }

        XElement Paged(string name, XElement req, IEnumerable<XElement> items)
        {
            var page = int.Parse(Get(req, "page") ?? "1");
            var all = items.ToList();
            return new XElement(Api + name, El("currentPage", page), El("availablePage", (all.Count + PageSize - 1) / PageSize),
                all.Skip((page - 1) * PageSize).Take(PageSize));
        }

        static XElement Reply(XElement req, params object[] content)
        {
            return new XElement(Api + req.Name.LocalName.Replace("Request", "Response"), new XAttribute(XNamespace.Xmlns + "common", Com),
                Header(req), new XElement(Com + "result", new XElement(Com + "funcCode", "OK")), req.Element(Api + "software"), content);
        }

        static XElement Header(XElement req)
        {
            return new XElement(Com + "header", new XElement(Com + "requestId", req.Element(Com + "header")?.Element(Com + "requestId")?.Value ?? "0"),
                new XElement(Com + "timestamp", Time(DateTime.UtcNow)), new XElement(Com + "requestVersion", "3.0"), new XElement(Com + "headerVersion", "1.0"));
        }

        /// <summary>The operations of a manage request: index, operation, base64 data.</summary>
        static List<string[]> Ops(XElement req)
        {
            return req.Elements().Where(x => x.Name == Api + "invoiceOperations" || x.Name == Api + "annulmentOperations")
                .Elements().Where(x => x.HasElements).Select(x => x.Elements().Select(y => y.Value.Trim()).ToArray()).ToList();
        }

        /// <summary>The first element on the path of local names, each searched below the previous one.</summary>
        static string Find(XElement x, params string[] path)
        {
            foreach (var name in path)
                x = x?.Descendants().FirstOrDefault(y => y.Name.LocalName == name);
            return x?.Value;
        }

        static string Get(XElement x, string name) => x?.Element(Api + name)?.Value;
        static XElement El(string name, object value) => value == null ? null : new XElement(Api + name, value);
        static string Time(DateTime t) => t.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
        static DateTime Utc(string s) => XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.Utc);
        static string Hash(HashAlgorithm h, string s) => string.Concat(h.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("X2")));

        string NewId()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Range(0, 16).Select(i => chars[random.Next(chars.Length)]).ToArray());
        }
    }
}
