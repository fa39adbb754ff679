using System;

namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceDigestResultType
    {

        private int currentPageField;
        private int availablePageField;
        private InvoiceDigestType[] invoiceDigestField;

        public int currentPage
        {
            get
            {
                return this.currentPageField;
            }
            set
            {
                this.currentPageField = value;
            }
        }

        public int availablePage
        {
            get
            {
                return this.availablePageField;
            }
            set
            {
                this.availablePageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("invoiceDigest")]
        public InvoiceDigestType[] invoiceDigest
        {
            get
            {
                return this.invoiceDigestField;
            }
            set
            {
                this.invoiceDigestField = value;
            }
        }
    }
}
