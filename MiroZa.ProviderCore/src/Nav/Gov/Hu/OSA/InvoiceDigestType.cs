namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceDigestType
    {

        private string invoiceNumberField;

        private int batchIndexField;

        private bool batchIndexFieldSpecified;

        private ManageInvoiceOperationType invoiceOperationField;

        private InvoiceCategoryType invoiceCategoryField;

        private System.DateTime invoiceIssueDateField;

        private string supplierTaxNumberField;

        private string supplierGroupTaxNumberField;

        private string supplierNameField;

        private string customerTaxNumberField;

        private string customerGroupTaxNumberField;

        private string customerNameField;

        private PaymentMethodType paymentMethodField;

        private bool paymentMethodFieldSpecified;

        private System.DateTime paymentDateField;

        private bool paymentDateFieldSpecified;

        private InvoiceAppearanceType invoiceAppearanceField;

        private bool invoiceAppearanceFieldSpecified;

        private SourceType sourceField;

        private bool sourceFieldSpecified;

        private System.DateTime invoiceDeliveryDateField;

        private bool invoiceDeliveryDateFieldSpecified;

        private string currencyField;

        private decimal invoiceNetAmountField;

        private bool invoiceNetAmountFieldSpecified;

        private decimal invoiceNetAmountHUFField;

        private bool invoiceNetAmountHUFFieldSpecified;

        private decimal invoiceVatAmountField;

        private bool invoiceVatAmountFieldSpecified;

        private decimal invoiceVatAmountHUFField;

        private bool invoiceVatAmountHUFFieldSpecified;

        private string transactionIdField;

        private int indexField;

        private bool indexFieldSpecified;

        private string originalInvoiceNumberField;

        private int modificationIndexField;

        private bool modificationIndexFieldSpecified;

        private System.DateTime insDateField;

        private bool completenessIndicatorField;

        private bool completenessIndicatorFieldSpecified;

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

        public InvoiceCategoryType invoiceCategory
        {
            get
            {
                return this.invoiceCategoryField;
            }
            set
            {
                this.invoiceCategoryField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime invoiceIssueDate
        {
            get => this.invoiceIssueDateField;
            set => this.invoiceIssueDateField = value;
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

        public string supplierGroupTaxNumber
        {
            get
            {
                return this.supplierGroupTaxNumberField;
            }
            set
            {
                this.supplierGroupTaxNumberField = value;
            }
        }

        public string supplierName
        {
            get
            {
                return this.supplierNameField;
            }
            set
            {
                this.supplierNameField = value;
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

        public string customerGroupTaxNumber
        {
            get
            {
                return this.customerGroupTaxNumberField;
            }
            set
            {
                this.customerGroupTaxNumberField = value;
            }
        }

        public string customerName
        {
            get
            {
                return this.customerNameField;
            }
            set
            {
                this.customerNameField = value;
            }
        }

        public PaymentMethodType paymentMethod
        {
            get
            {
                return this.paymentMethodField;
            }
            set
            {
                this.paymentMethodField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentMethodSpecified
        {
            get
            {
                return this.paymentMethodFieldSpecified;
            }
            set
            {
                this.paymentMethodFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime paymentDate
        {
            get => this.paymentDateField;
            set => this.paymentDateField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentDateSpecified
        {
            get
            {
                return this.paymentDateFieldSpecified;
            }
            set
            {
                this.paymentDateFieldSpecified = value;
            }
        }

        public InvoiceAppearanceType invoiceAppearance
        {
            get
            {
                return this.invoiceAppearanceField;
            }
            set
            {
                this.invoiceAppearanceField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceAppearanceSpecified
        {
            get
            {
                return this.invoiceAppearanceFieldSpecified;
            }
            set
            {
                this.invoiceAppearanceFieldSpecified = value;
            }
        }

        public SourceType source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sourceSpecified
        {
            get
            {
                return this.sourceFieldSpecified;
            }
            set
            {
                this.sourceFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime invoiceDeliveryDate
        {
            get => this.invoiceDeliveryDateField;
            set => this.invoiceDeliveryDateField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceDeliveryDateSpecified
        {
            get
            {
                return this.invoiceDeliveryDateFieldSpecified;
            }
            set
            {
                this.invoiceDeliveryDateFieldSpecified = value;
            }
        }

        public string currency
        {
            get
            {
                return this.currencyField;
            }
            set
            {
                this.currencyField = value;
            }
        }

        public decimal invoiceNetAmount
        {
            get
            {
                return this.invoiceNetAmountField;
            }
            set
            {
                this.invoiceNetAmountField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceNetAmountSpecified
        {
            get
            {
                return this.invoiceNetAmountFieldSpecified;
            }
            set
            {
                this.invoiceNetAmountFieldSpecified = value;
            }
        }

        public decimal invoiceNetAmountHUF
        {
            get
            {
                return this.invoiceNetAmountHUFField;
            }
            set
            {
                this.invoiceNetAmountHUFField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceNetAmountHUFSpecified
        {
            get
            {
                return this.invoiceNetAmountHUFFieldSpecified;
            }
            set
            {
                this.invoiceNetAmountHUFFieldSpecified = value;
            }
        }

        public decimal invoiceVatAmount
        {
            get
            {
                return this.invoiceVatAmountField;
            }
            set
            {
                this.invoiceVatAmountField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceVatAmountSpecified
        {
            get
            {
                return this.invoiceVatAmountFieldSpecified;
            }
            set
            {
                this.invoiceVatAmountFieldSpecified = value;
            }
        }

        public decimal invoiceVatAmountHUF
        {
            get
            {
                return this.invoiceVatAmountHUFField;
            }
            set
            {
                this.invoiceVatAmountHUFField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool invoiceVatAmountHUFSpecified
        {
            get
            {
                return this.invoiceVatAmountHUFFieldSpecified;
            }
            set
            {
                this.invoiceVatAmountHUFFieldSpecified = value;
            }
        }

        public string transactionId
        {
            get
            {
                return this.transactionIdField;
            }
            set
            {
                this.transactionIdField = value;
            }
        }

        public int index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool indexSpecified
        {
            get
            {
                return this.indexFieldSpecified;
            }
            set
            {
                this.indexFieldSpecified = value;
            }
        }

        public string originalInvoiceNumber
        {
            get
            {
                return this.originalInvoiceNumberField;
            }
            set
            {
                this.originalInvoiceNumberField = value;
            }
        }

        public int modificationIndex
        {
            get
            {
                return this.modificationIndexField;
            }
            set
            {
                this.modificationIndexField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool modificationIndexSpecified
        {
            get
            {
                return this.modificationIndexFieldSpecified;
            }
            set
            {
                this.modificationIndexFieldSpecified = value;
            }
        }

        public System.DateTime insDate
        {
            get => this.insDateField.ToUniversalTime();
            set => this.insDateField = value;
        }

        public bool completenessIndicator
        {
            get
            {
                return this.completenessIndicatorField;
            }
            set
            {
                this.completenessIndicatorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool completenessIndicatorSpecified
        {
            get
            {
                return this.completenessIndicatorFieldSpecified;
            }
            set
            {
                this.completenessIndicatorFieldSpecified = value;
            }
        }
    }
}
