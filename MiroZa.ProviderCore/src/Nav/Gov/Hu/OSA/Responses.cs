/*
 * Declares the response classes of the online invoice API for System.Xml.Serialization, split
 * between the NTCA common namespace and the OSA api namespace. Most responses come as a pair. A
 * named ...Type class holds the fields as get/set properties over private backing fields. An
 * anonymous class derived from it adds only XmlRoot, so a document whose root element has the same
 * name as that class deserialises into it. Two root classes add XmlIgnore properties that the XML
 * never fills, and callers set them after deserialising. TokenExchangeResponse also offers
 * Decrypt, which builds a DecryptedToken from the response.
 */
namespace Nav.Gov.Hu.OSA
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Function result used by responses in the common namespace: funcCode holds the outcome as a
    /// ResultCodeType, with errorCode and message as free text beside it.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class BasicResultType
    {
        private ResultCodeType funcCodeField;
        private string errorCodeField;
        private string messageField;

        public ResultCodeType funcCode
        {
            get => this.funcCodeField;
            set => this.funcCodeField = value;
        }

        public string errorCode
        {
            get => this.errorCodeField;
            set => this.errorCodeField = value;
        }

        public string message
        {
            get => this.messageField;
            set => this.messageField = value;
        }
    }

    /// <summary>
    /// Result of a technical check on a request; it has the same shape as BasicResultType but uses
    /// its own code type, TechnicalResultCodeType, and its own element names.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class TechnicalValidationResultType
    {
        private TechnicalResultCodeType validationResultCodeField;
        private string validationErrorCodeField;
        private string messageField;

        public TechnicalResultCodeType validationResultCode
        {
            get => this.validationResultCodeField;
            set => this.validationResultCodeField = value;
        }

        public string validationErrorCode
        {
            get => this.validationErrorCodeField;
            set => this.validationErrorCodeField = value;
        }

        public string message
        {
            get => this.messageField;
            set => this.messageField = value;
        }
    }

    /// <summary>
    /// Points at the place in an invoice that a message concerns; all four parts are strings, and
    /// each stays null when its element is absent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class PointerType
    {
        private string tagField;
        private string valueField;
        private string lineField;
        private string originalInvoiceNumberField;

        public string tag
        {
            get => this.tagField;
            set => this.tagField = value;
        }

        public string value
        {
            get => this.valueField;
            set => this.valueField = value;
        }

        /// <summary>
        /// The value stays a string; DataType only declares the schema type nonNegativeInteger, and
        /// this class does no numeric parsing, so "0" or "12" passes through unchanged.
        /// </summary>
        [XmlElement(DataType = "nonNegativeInteger")]
        public string line
        {
            get => this.lineField;
            set => this.lineField = value;
        }

        public string originalInvoiceNumber
        {
            get => this.originalInvoiceNumberField;
            set => this.originalInvoiceNumberField = value;
        }
    }

    /// <summary>
    /// Adds no members; it only gives BasicResponseType a named type in the common namespace, which
    /// the api-namespace error type below extends.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class GeneralErrorHeaderResponseType : BasicResponseType
    {
    }

    /// <summary>
    /// Error response that extends the header response with a list of technical validation results.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class GeneralErrorResponseType : GeneralErrorHeaderResponseType
    {
        private TechnicalValidationResultType[] technicalValidationMessagesField;

        /// <summary>
        /// Because XmlElement sits on the array, each item is written as its own
        /// technicalValidationMessages element beside the others, with no wrapping list element;
        /// three items give three sibling elements.
        /// </summary>
        [XmlElement("technicalValidationMessages")]
        public TechnicalValidationResultType[] technicalValidationMessages
        {
            get => this.technicalValidationMessagesField;
            set => this.technicalValidationMessagesField = value;
        }
    }

    /// <summary>
    /// Root class for a whole error document; it adds nothing to its base, so its element name
    /// comes from the class name GeneralErrorResponse.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class GeneralErrorResponse : GeneralErrorResponseType
    {
    }

    /// <summary>
    /// Root in the common namespace built directly on BasicResultType, so its root element holds
    /// funcCode, errorCode and message with no response header around them.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common", IsNullable = false)]
    public class GeneralExceptionResponse : BasicResultType
    {
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class TokenExchangeResponse : TokenExchangeResponseType
    {
        /// <summary>
        /// Hands this response and the given key to the DecryptedToken constructor; nothing is
        /// cached, so every call creates a new DecryptedToken.
        /// </summary>
        public DecryptedToken Decrypt(string exchangeKey)
        {
            return new DecryptedToken(this, exchangeKey);
        }
    }

    /// <summary>
    /// Base for responses that report a transaction; it adds only the transaction id, kept as a
    /// string.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class TransactionResponseType : BasicOnlineInvoiceResponseType
    {
        private string transactionIdField;

        public string transactionId
        {
            get => this.transactionIdField;
            set => this.transactionIdField = value;
        }
    }

    /// <summary>
    /// Root response for invoice submission; reading a response leaves Invoices null, so code that
    /// uses it must assign the list first.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class ManageInvoiceResponse : TransactionResponseType
    {
        /// <summary>
        /// The invoices of the batch this response answers; set by the sender, not serialised.
        /// </summary>
        [XmlIgnore]
        public List<InvoiceData> Invoices { get; set; }
    }

    /// <summary>
    /// The annulment response shares TransactionResponseType, so it carries transactionId in the
    /// same way as ManageInvoiceResponse.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class ManageAnnulmentResponse : TransactionResponseType
    {
    }

    /// <summary>
    /// Named type holding the chain digest result of a query; QueryInvoiceChainDigestResponse is
    /// its root form.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryInvoiceChainDigestResponseType : BasicOnlineInvoiceResponseType
    {
        private InvoiceChainDigestResultType invoiceChainDigestResultField;

        public InvoiceChainDigestResultType invoiceChainDigestResult
        {
            get => this.invoiceChainDigestResultField;
            set => this.invoiceChainDigestResultField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceChainDigestResponse : QueryInvoiceChainDigestResponseType
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryInvoiceCheckResponseType : BasicOnlineInvoiceResponseType
    {
        /// <summary>
        /// A bool cannot be null, so a response without an invoiceCheckResult element deserialises
        /// to false, the same as an explicit false.
        /// </summary>
        private bool invoiceCheckResultField;

        public bool invoiceCheckResult
        {
            get => this.invoiceCheckResultField;
            set => this.invoiceCheckResultField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceCheckResponse : QueryInvoiceCheckResponseType
    {
    }

    /// <summary>
    /// Named type holding the data of a queried invoice in invoiceDataResult;
    /// QueryInvoiceDataResponse is its root form.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryInvoiceDataResponseType : BasicOnlineInvoiceResponseType
    {
        private InvoiceDataResultType invoiceDataResultField;

        public InvoiceDataResultType invoiceDataResult
        {
            get => this.invoiceDataResultField;
            set => this.invoiceDataResultField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceDataResponse : QueryInvoiceDataResponseType
    {
    }

    /// <summary>
    /// Named type holding the digest result of an invoice query; QueryInvoiceDigestResponse is its
    /// root form.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryInvoiceDigestResponseType : BasicOnlineInvoiceResponseType
    {
        private InvoiceDigestResultType invoiceDigestResultField;

        public InvoiceDigestResultType invoiceDigestResult
        {
            get => this.invoiceDigestResultField;
            set => this.invoiceDigestResultField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryInvoiceDigestResponse : QueryInvoiceDigestResponseType
    {
    }

    /// <summary>
    /// Named type holding the result of a transaction list query; QueryTransactionListResponse is
    /// its root form.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryTransactionListResponseType : BasicOnlineInvoiceResponseType
    {
        private TransactionListResultType transactionListResultField;

        public TransactionListResultType transactionListResult
        {
            get => this.transactionListResultField;
            set => this.transactionListResultField = value;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTransactionListResponse : QueryTransactionListResponseType
    {
    }

    /// <summary>
    /// Named type holding processingResults as a ProcessingResultListType;
    /// QueryTransactionStatusResponse is its root form.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryTransactionStatusResponseType : BasicOnlineInvoiceResponseType
    {
        private ProcessingResultListType processingResultsField;

        public ProcessingResultListType processingResults
        {
            get => this.processingResultsField;
            set => this.processingResultsField = value;
        }
    }

    /// <summary>
    /// Root response for a status query; its base type has no transactionId of its own, so after a
    /// response is read this property stays null until code assigns it.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTransactionStatusResponse : QueryTransactionStatusResponseType
    {
        /// <summary>
        /// The transaction asked about; set by the caller, not serialised.
        /// </summary>
        [XmlIgnore]
        public string transactionId { get; set; }
    }

    /// <summary>
    /// Root form of QueryTaxpayerResponseType; it adds nothing beyond the XmlRoot.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    public class QueryTaxpayerResponse : QueryTaxpayerResponseType
    {
    }

    /// <summary>
    /// Pairs the chain digest of an invoice with its reference data; this class requires neither
    /// property to be set.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceChainElementType
    {
        private InvoiceChainDigestType invoiceChainDigestField;
        private InvoiceReferenceDataType invoiceReferenceDataField;

        public InvoiceChainDigestType invoiceChainDigest
        {
            get => this.invoiceChainDigestField;
            set => this.invoiceChainDigestField = value;
        }

        public InvoiceReferenceDataType invoiceReferenceData
        {
            get => this.invoiceReferenceDataField;
            set => this.invoiceReferenceDataField = value;
        }
    }

    /// <summary>
    /// A taxpayer address, with its kind given as a TaxpayerAddressTypeType and the detailed
    /// address itself.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class TaxpayerAddressItemType
    {
        private TaxpayerAddressTypeType taxpayerAddressTypeField;
        private DetailedAddressType taxpayerAddressField;

        public TaxpayerAddressTypeType taxpayerAddressType
        {
            get => this.taxpayerAddressTypeField;
            set => this.taxpayerAddressTypeField = value;
        }

        public DetailedAddressType taxpayerAddress
        {
            get => this.taxpayerAddressField;
            set => this.taxpayerAddressField = value;
        }
    }
}
