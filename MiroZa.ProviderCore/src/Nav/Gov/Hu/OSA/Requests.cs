/*
 * Request messages that XmlSerializer writes for the invoice reporting API. They use the OSA api
 * namespace, except the header and user parts, which use the NTCA common namespace. Every request
 * derives from BasicOnlineInvoiceRequestType, and each derived class with XmlRoot becomes a root
 * element named after the class, adding its own operation fields. A caller fills the header, user,
 * software and operation fields, sets SignatureKey, and then calls Finalise. Finalise stores the
 * request signature in the user header and sets IsFinalised. The query types describe what to
 * fetch (pages, invoice numbers, date ranges), while the manage types carry base64-encoded invoice
 * or annulment payloads.
 */
namespace Nav.Gov.Hu.OSA
{
    using System;
    using System.Globalization;
    using System.Xml.Serialization;

    /// <summary>
    /// Not a root element itself; the derived classes with XmlRoot are the messages, and this is
    /// the type INTCAClient.SendRequest constrains its requests to.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class BasicOnlineInvoiceRequestType
    {
        private BasicHeaderType headerField;
        private UserHeaderType userField;
        private SoftwareType softwareField;

        /// <summary>
        /// XmlElement moves header and user into the NTCA common namespace, while the class itself
        /// and software stay in the api namespace.
        /// </summary>
        [XmlElement(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
        public BasicHeaderType header
        {
            get => this.headerField;
            set => this.headerField = value;
        }

        [XmlElement(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
        public UserHeaderType user
        {
            get => this.userField;
            set => this.userField = value;
        }

        public SoftwareType software
        {
            get => this.softwareField;
            set => this.softwareField = value;
        }

        /// <summary>
        /// XmlIgnore keeps both IsFinalised and SignatureKey out of the XML, so the key itself is
        /// never written into the message.
        /// </summary>
        [XmlIgnore]
        public bool IsFinalised { get; set; }

        [XmlIgnore]
        public string SignatureKey { get; set; }

        /// <summary>
        /// Signs the request with SignatureKey (SHA3-512 over the header and operations).
        /// </summary>
        public void Finalise()
        {
            // Throws NullReferenceException when user is null. The signature string is computed
            // once, here, so fields changed afterwards are not covered until Finalise runs again,
            // and a second call overwrites the first signature. IsFinalised is only a flag and
            // blocks no later edits.
            this.user.requestSignature = new CryptoType { cryptoType = "SHA3-512", Value = this.GetRequestSignature(this.SignatureKey) };
            this.IsFinalised = true;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class UserHeaderType
    {
        /// <summary>
        /// login and taxNumber are plain strings; passwordHash and requestSignature are CryptoType
        /// values that carry their algorithm name.
        /// </summary>
        private string loginField;
        private CryptoType passwordHashField;
        private string taxNumberField;
        private CryptoType requestSignatureField;

        public string login
        {
            get => this.loginField;
            set => this.loginField = value;
        }

        public CryptoType passwordHash
        {
            get => this.passwordHashField;
            set => this.passwordHashField = value;
        }

        public string taxNumber
        {
            get => this.taxNumberField;
            set => this.taxNumberField = value;
        }

        public CryptoType requestSignature
        {
            get => this.requestSignatureField;
            set => this.requestSignatureField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class CryptoType
    {
        private string cryptoTypeField;
        private string valueField;

        /// <summary>
        /// cryptoType becomes an attribute and Value becomes the element text. Finalise's signature
        /// is therefore written as a requestSignature element with a cryptoType attribute of
        /// SHA3-512 and the signature value as its text.
        /// </summary>
        [XmlAttribute]
        public string cryptoType
        {
            get => this.cryptoTypeField;
            set => this.cryptoTypeField = value;
        }

        [XmlText]
        public string Value
        {
            get => this.valueField;
            set => this.valueField = value;
        }
    }

    /// <summary>
    /// Adds no fields: the body is just the base header, user and software, under a
    /// TokenExchangeRequest root element.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class TokenExchangeRequest : BasicOnlineInvoiceRequestType
    {
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class ManageInvoiceRequest : BasicOnlineInvoiceRequestType
    {
        private string exchangeTokenField;
        private InvoiceOperationListType invoiceOperationsField;

        public string exchangeToken
        {
            get => this.exchangeTokenField;
            set => this.exchangeTokenField = value;
        }

        public InvoiceOperationListType invoiceOperations
        {
            get => this.invoiceOperationsField;
            set => this.invoiceOperationsField = value;
        }
    }

    /// <summary>
    /// Wrapper for the invoice operations; compressedContent has no Specified flag, so it is always
    /// written, and it is false when unset.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceOperationListType
    {
        private bool compressedContentField;
        private InvoiceOperationType[] invoiceOperationField;

        public bool compressedContent
        {
            get => this.compressedContentField;
            set => this.compressedContentField = value;
        }

        /// <summary>
        /// Each operation is written as an invoiceOperation element directly inside
        /// invoiceOperations, with no extra wrapper, and a null array writes none.
        /// </summary>
        [XmlElement("invoiceOperation")]
        public InvoiceOperationType[] invoiceOperation
        {
            get => this.invoiceOperationField;
            set => this.invoiceOperationField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceOperationType
    {
        private int indexField;
        private ManageInvoiceOperationType invoiceOperationField;
        private byte[] invoiceDataField;

        /// <summary>
        /// index has no Specified flag, so it is always written, and it is 0 when unset; nothing in
        /// these classes numbers the operations.
        /// </summary>
        public int index
        {
            get => this.indexField;
            set => this.indexField = value;
        }

        public ManageInvoiceOperationType invoiceOperation
        {
            get => this.invoiceOperationField;
            set => this.invoiceOperationField = value;
        }

        /// <summary>
        /// base64Binary makes XmlSerializer encode the bytes as base64 text, so bytes 1, 2, 3 are
        /// written as AQID, and reading decodes them back.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] invoiceData
        {
            get => this.invoiceDataField;
            set => this.invoiceDataField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class ManageAnnulmentRequest : BasicOnlineInvoiceRequestType
    {
        private string exchangeTokenField;
        private AnnulmentOperationType[] annulmentOperationsField;

        public string exchangeToken
        {
            get => this.exchangeTokenField;
            set => this.exchangeTokenField = value;
        }

        /// <summary>
        /// XmlArrayItem produces a wrapper: one annulmentOperations element containing an
        /// annulmentOperation element per entry. In InvoiceOperationListType, by contrast, the list
        /// object itself is the wrapper for invoiceOperation.
        /// </summary>
        [XmlArrayItem("annulmentOperation", IsNullable = false)]
        public AnnulmentOperationType[] annulmentOperations
        {
            get => this.annulmentOperationsField;
            set => this.annulmentOperationsField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class AnnulmentOperationType
    {
        private int indexField;
        private ManageAnnulmentOperationType annulmentOperationField;
        private byte[] invoiceAnnulmentField;

        public int index
        {
            get => this.indexField;
            set => this.indexField = value;
        }

        public ManageAnnulmentOperationType annulmentOperation
        {
            get => this.annulmentOperationField;
            set => this.annulmentOperationField = value;
        }

        /// <summary>
        /// Base64-encoded on write, like InvoiceOperationType.invoiceData.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] invoiceAnnulment
        {
            get => this.invoiceAnnulmentField;
            set => this.invoiceAnnulmentField = value;
        }
    }

    /// <summary>
    /// Root element in the annul namespace; all of its members come from InvoiceAnnulmentType.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/annul")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/annul", IsNullable = false)]
    public class InvoiceAnnulment : InvoiceAnnulmentType
    {
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceChainDigestRequest : BasicOnlineInvoiceRequestType
    {
        /// <summary>
        /// page has no Specified flag, so it is always written, and it is 0 when unset.
        /// </summary>
        private int pageField;
        private InvoiceChainQueryType invoiceChainQueryField;

        public int page
        {
            get => this.pageField;
            set => this.pageField = value;
        }

        public InvoiceChainQueryType invoiceChainQuery
        {
            get => this.invoiceChainQueryField;
            set => this.invoiceChainQueryField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceChainQueryType
    {
        private string invoiceNumberField;
        /// <summary>
        /// Always written, and INBOUND, the first member, when unset.
        /// </summary>
        private InvoiceDirectionType invoiceDirectionField;

        public string invoiceNumber
        {
            get => this.invoiceNumberField;
            set => this.invoiceNumberField = value;
        }

        public InvoiceDirectionType invoiceDirection
        {
            get => this.invoiceDirectionField;
            set => this.invoiceDirectionField = value;
        }
    }

    /// <summary>
    /// Shared body of QueryInvoiceDataRequest and QueryInvoiceCheckRequest: both send one
    /// invoiceNumberQuery and differ only in the root element name, which comes from the class.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryInvoiceDataRequestType : BasicOnlineInvoiceRequestType
    {
        private InvoiceNumberQueryType invoiceNumberQueryField;

        public InvoiceNumberQueryType invoiceNumberQuery
        {
            get => this.invoiceNumberQueryField;
            set => this.invoiceNumberQueryField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceDataRequest : QueryInvoiceDataRequestType
    {
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceCheckRequest : QueryInvoiceDataRequestType
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceNumberQueryType
    {
        private string invoiceNumberField;
        private InvoiceDirectionType invoiceDirectionField;

        public string invoiceNumber
        {
            get => this.invoiceNumberField;
            set => this.invoiceNumberField = value;
        }

        public InvoiceDirectionType invoiceDirection
        {
            get => this.invoiceDirectionField;
            set => this.invoiceDirectionField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceDigestRequest : BasicOnlineInvoiceRequestType
    {
        /// <summary>
        /// page and invoiceDirection are value types without Specified flags, so both are always
        /// written.
        /// </summary>
        private int pageField;
        private InvoiceDirectionType invoiceDirectionField;
        private InvoiceQueryParamsType invoiceQueryParamsField;

        public int page
        {
            get => this.pageField;
            set => this.pageField = value;
        }

        public InvoiceDirectionType invoiceDirection
        {
            get => this.invoiceDirectionField;
            set => this.invoiceDirectionField = value;
        }

        public InvoiceQueryParamsType invoiceQueryParams
        {
            get => this.invoiceQueryParamsField;
            set => this.invoiceQueryParamsField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceQueryParamsType
    {
        private MandatoryQueryParamsType mandatoryQueryParamsField;

        public MandatoryQueryParamsType mandatoryQueryParams
        {
            get => this.mandatoryQueryParamsField;
            set => this.mandatoryQueryParamsField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class MandatoryQueryParamsType
    {
        private object itemField;

        /// <summary>
        /// The runtime type of Item picks the element. A DateTimeIntervalParamType is written as
        /// insDate, a DateIntervalParamType as invoiceIssueDate, and a string as
        /// originalInvoiceNumber; any other type makes serialisation fail. Reading fills Item with
        /// the type of whichever element is present. The three types differ, so no choice
        /// identifier is needed.
        /// </summary>
        [XmlElement("insDate", typeof(DateTimeIntervalParamType))]
        [XmlElement("invoiceIssueDate", typeof(DateIntervalParamType))]
        [XmlElement("originalInvoiceNumber", typeof(string))]
        public object Item
        {
            get => this.itemField;
            set => this.itemField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class DateIntervalParamType
    {
        private DateTime dateFromField;
        private DateTime dateToField;

        /// <summary>
        /// DataType date writes only the year, month and day in xsd:date form; any time of day in
        /// the DateTime is dropped.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dateFrom
        {
            get => this.dateFromField;
            set => this.dateFromField = value;
        }

        [XmlElement(DataType = "date")]
        public DateTime dateTo
        {
            get => this.dateToField;
            set => this.dateToField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class DateTimeIntervalParamType
    {
        private DateTime dateTimeFromField;
        private DateTime dateTimeToField;

        /// <summary>
        /// XmlIgnore hides the DateTime; the string proxy below is what gets written.
        /// </summary>
        [XmlIgnore]
        public DateTime dateTimeFrom
        {
            get => this.dateTimeFromField;
            set => this.dateTimeFromField = value;
        }

        /// <summary>
        /// To support serialization to XML
        /// </summary>
        [XmlElement("dateTimeFrom")]
        public string dateTimeFrom_proxy
        {
            // Formats with DateTimeFormats.LongTimeFormat and the invariant culture, so the text
            // does not vary with the machine's locale. The DateTime is formatted as stored, with
            // no time-zone conversion here.
            get => this.dateTimeFromField.ToString(DateTimeFormats.LongTimeFormat, CultureInfo.InvariantCulture);
            // The empty setter is needed because XmlSerializer writes only public read/write
            // properties, not get-only ones. Values read from XML are discarded, so a deserialised
            // object keeps dateTimeFrom at its default.
            set { }
        }

        [XmlIgnore]
        public DateTime dateTimeTo
        {
            get => this.dateTimeToField;
            set => this.dateTimeToField = value;
        }

        /// <summary>
        /// To support serialization to XML
        /// </summary>
        [XmlElement("dateTimeTo")]
        public string dateTimeTo_proxy
        {
            get => this.dateTimeToField.ToString(DateTimeFormats.LongTimeFormat, CultureInfo.InvariantCulture);
            // Same as dateTimeFrom_proxy: without this setter, XmlSerializer would skip the
            // dateTimeTo element.
            set { }
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTaxpayerRequest : BasicOnlineInvoiceRequestType
    {
        private string taxNumberField;

        public string taxNumber
        {
            get => this.taxNumberField;
            set => this.taxNumberField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTransactionListRequest : BasicOnlineInvoiceRequestType
    {
        private int pageField;
        /// <summary>
        /// insDate reuses DateTimeIntervalParamType, so its bounds are written through that type's
        /// string proxies.
        /// </summary>
        private DateTimeIntervalParamType insDateField;

        public int page
        {
            get => this.pageField;
            set => this.pageField = value;
        }

        public DateTimeIntervalParamType insDate
        {
            get => this.insDateField;
            set => this.insDateField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTransactionStatusRequest : BasicOnlineInvoiceRequestType
    {
        private string transactionIdField;
        private bool returnOriginalRequestField;
        private bool returnOriginalRequestFieldSpecified;

        public string transactionId
        {
            get => this.transactionIdField;
            set => this.transactionIdField = value;
        }

        /// <summary>
        /// returnOriginalRequest is written only when returnOriginalRequestSpecified is true, so
        /// setting it to true alone sends nothing.
        /// </summary>
        public bool returnOriginalRequest
        {
            get => this.returnOriginalRequestField;
            set => this.returnOriginalRequestField = value;
        }

        [XmlIgnore]
        public bool returnOriginalRequestSpecified
        {
            get => this.returnOriginalRequestFieldSpecified;
            set => this.returnOriginalRequestFieldSpecified = value;
        }
    }
}
