using System;

namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class InvoiceReferenceDataType
    {
        private string originalInvoiceNumberField;
        private bool modifyWithoutMasterField;
        private object itemField;

        public InvoiceReferenceDataType()
        {
            this.modifyWithoutMasterField = false;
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

        public bool modifyWithoutMaster
        {
            get
            {
                return this.modifyWithoutMasterField;
            }
            set
            {
                this.modifyWithoutMasterField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("modificationIndex", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("modificationTimestamp", typeof(System.DateTime))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
