using System;

namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceChainDigestType
    {
        private string invoiceNumberField;
        private int batchIndexField;
        private bool batchIndexFieldSpecified;
        private ManageInvoiceOperationType invoiceOperationField;
        private string supplierTaxNumberField;
        private string customerTaxNumberField;
        private System.DateTime insDateField;
        private OriginalRequestVersionType originalRequestVersionField;

        public string invoiceNumber
        {
            get
            {
                return this.invoiceNumberField;
            }
            set
            {
                this.invoiceNumberField = value;
            }
        }

        public int batchIndex
        {
            get
            {
                return this.batchIndexField;
            }
            set
            {
                this.batchIndexField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool batchIndexSpecified
        {
            get
            {
                return this.batchIndexFieldSpecified;
            }
            set
            {
                this.batchIndexFieldSpecified = value;
            }
        }

        public ManageInvoiceOperationType invoiceOperation
        {
            get
            {
                return this.invoiceOperationField;
            }
            set
            {
                this.invoiceOperationField = value;
            }
        }

        public string supplierTaxNumber
        {
            get
            {
                return this.supplierTaxNumberField;
            }
            set
            {
                this.supplierTaxNumberField = value;
            }
        }

        public string customerTaxNumber
        {
            get
            {
                return this.customerTaxNumberField;
            }
            set
            {
                this.customerTaxNumberField = value;
            }
        }

        public System.DateTime insDate
        {
            get => this.insDateField.ToUniversalTime();
            set => this.insDateField = value;
        }

        public OriginalRequestVersionType originalRequestVersion
        {
            get
            {
                return this.originalRequestVersionField;
            }
            set
            {
                this.originalRequestVersionField = value;
            }
        }
    }
}
