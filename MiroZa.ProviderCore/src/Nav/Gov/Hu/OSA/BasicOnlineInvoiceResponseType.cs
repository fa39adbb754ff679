namespace Nav.Gov.Hu.OSA {
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TokenExchangeResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryTransactionStatusResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryTransactionListResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryTaxpayerResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryInvoiceDigestResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryInvoiceDataResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryInvoiceCheckResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryInvoiceChainDigestResponseType))]
    public class BasicOnlineInvoiceResponseType : BasicResponseType {
        
        private SoftwareType softwareField;
        
        /// <remarks/>
        public SoftwareType software {
            get {
                return this.softwareField;
            }
            set {
                this.softwareField = value;
            }
        }
    }
}
