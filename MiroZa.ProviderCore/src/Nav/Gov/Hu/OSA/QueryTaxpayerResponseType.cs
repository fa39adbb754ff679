using System;

namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class QueryTaxpayerResponseType : BasicResponseType
    {

        private System.DateTime infoDateField;
        private bool infoDateFieldSpecified;
        private bool taxpayerValidityField;
        private bool taxpayerValidityFieldSpecified;
        private TaxpayerDataType taxpayerDataField;

        public System.DateTime infoDate
        {
            get => this.infoDateField.ToUniversalTime();
            set => this.infoDateField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool infoDateSpecified
        {
            get
            {
                return this.infoDateFieldSpecified;
            }
            set
            {
                this.infoDateFieldSpecified = value;
            }
        }

        public bool taxpayerValidity
        {
            get
            {
                return this.taxpayerValidityField;
            }
            set
            {
                this.taxpayerValidityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool taxpayerValiditySpecified
        {
            get
            {
                return this.taxpayerValidityFieldSpecified;
            }
            set
            {
                this.taxpayerValidityFieldSpecified = value;
            }
        }

        public TaxpayerDataType taxpayerData
        {
            get
            {
                return this.taxpayerDataField;
            }
            set
            {
                this.taxpayerDataField = value;
            }
        }
    }
}
