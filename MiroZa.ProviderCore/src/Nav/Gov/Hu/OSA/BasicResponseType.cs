namespace Nav.Gov.Hu.OSA {
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/NTCA/1.0/common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BasicOnlineInvoiceResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TokenExchangeResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryTransactionStatusResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryTransactionListResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryTaxpayerResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryInvoiceDigestResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryInvoiceDataResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryInvoiceCheckResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryInvoiceChainDigestResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneralErrorHeaderResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneralErrorResponseType))]
    public class BasicResponseType {
        
        private BasicHeaderType headerField;
        
        private BasicResultType resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("header", Namespace="http://schemas.nav.gov.hu/NTCA/1.0/common")]
        public BasicHeaderType header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        public BasicResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
