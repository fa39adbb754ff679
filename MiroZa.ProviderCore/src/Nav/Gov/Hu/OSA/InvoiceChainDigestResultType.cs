using System;

namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceChainDigestResultType
    {

        private int currentPageField;
        private int availablePageField;
        private InvoiceChainElementType[] invoiceChainElementField;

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

        [System.Xml.Serialization.XmlElementAttribute("invoiceChainElement")]
        public InvoiceChainElementType[] invoiceChainElement
        {
            get
            {
                return this.invoiceChainElementField;
            }
            set
            {
                this.invoiceChainElementField = value;
            }
        }
    }
}
