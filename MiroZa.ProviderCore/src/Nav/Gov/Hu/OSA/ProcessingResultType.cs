namespace Nav.Gov.Hu.OSA {
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class ProcessingResultType {
        
        private int indexField;
        
        private int batchIndexField;
        
        private bool batchIndexFieldSpecified;
        
        private InvoiceStatusType invoiceStatusField;
        
        private TechnicalValidationResultType[] technicalValidationMessagesField;
        
        private BusinessValidationResultType[] businessValidationMessagesField;
        
        private bool compressedContentIndicatorField;
        
        private byte[] originalRequestField;
        
        private InvoiceData originalInvoiceField;
        
        public ProcessingResultType() {
            this.compressedContentIndicatorField = false;
        }
        
        /// <remarks/>
        public int index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        /// <remarks/>
        public int batchIndex {
            get {
                return this.batchIndexField;
            }
            set {
                this.batchIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool batchIndexSpecified {
            get {
                return this.batchIndexFieldSpecified;
            }
            set {
                this.batchIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public InvoiceStatusType invoiceStatus {
            get {
                return this.invoiceStatusField;
            }
            set {
                this.invoiceStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("technicalValidationMessages")]
        public TechnicalValidationResultType[] technicalValidationMessages {
            get {
                return this.technicalValidationMessagesField;
            }
            set {
                this.technicalValidationMessagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("businessValidationMessages")]
        public BusinessValidationResultType[] businessValidationMessages {
            get {
                return this.businessValidationMessagesField;
            }
            set {
                this.businessValidationMessagesField = value;
            }
        }
        
        /// <remarks/>
        public bool compressedContentIndicator {
            get {
                return this.compressedContentIndicatorField;
            }
            set {
                this.compressedContentIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] originalRequest {
            get {
                return this.originalRequestField;
            }
            set {
                this.originalRequestField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public InvoiceDataType OriginalInvoice
        {
            get
            {
                if (this.originalInvoiceField == null)
                {
                    if (originalRequest == null)
                    {
                        return null;
                    }
                    string requestXml = Encoding.UTF8.GetString(originalRequest);
                    try
                    {
                        originalInvoiceField = MiroZa.ProviderCore.Api.DeserializationHelper.Deserialize<InvoiceData>(requestXml);
                    }
                    catch (System.InvalidOperationException)
                    {
                        InvoiceData invoiceData = new InvoiceData();
                        var rx = new Regex(".*\\<invoiceNumber>(?<invoiceNumber>.+?)<\\/invoiceNumber>.*", RegexOptions.IgnoreCase);
                        if(rx.IsMatch(requestXml))
                        {
                            var match = rx.Match(requestXml);
                            invoiceData.invoiceNumber = match.Groups["invoiceNumber"].Value;
                            this.originalInvoiceField = invoiceData;
                        }


                    }
                }
                return this.originalInvoiceField;
            }
        }
    }
}
