namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceDataResultType
    {

        private byte[] invoiceDataField;

        private AuditDataType auditDataField;

        private bool compressedContentIndicatorField;

        private CryptoType electronicInvoiceHashField;

        public InvoiceDataResultType()
        {
            this.compressedContentIndicatorField = false;
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] invoiceData
        {
            get
            {
                return this.invoiceDataField;
            }
            set
            {
                this.invoiceDataField = value;
            }
        }

        public AuditDataType auditData
        {
            get
            {
                return this.auditDataField;
            }
            set
            {
                this.auditDataField = value;
            }
        }

        public bool compressedContentIndicator
        {
            get
            {
                return this.compressedContentIndicatorField;
            }
            set
            {
                this.compressedContentIndicatorField = value;
            }
        }

        public CryptoType electronicInvoiceHash
        {
            get
            {
                return this.electronicInvoiceHashField;
            }
            set
            {
                this.electronicInvoiceHashField = value;
            }
        }
    }
}
