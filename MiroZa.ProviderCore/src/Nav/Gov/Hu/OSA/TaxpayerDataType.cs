using System;

namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class TaxpayerDataType
    {
        private string taxpayerNameField;
        private string taxpayerShortNameField;
        private TaxNumberType taxNumberDetailField;
        private IncorporationType incorporationField;
        private string vatGroupMembershipField;
        private TaxpayerAddressItemType[] taxpayerAddressListField;

        public string taxpayerName
        {
            get => this.taxpayerNameField;
            set => this.taxpayerNameField = value;
        }

        public string taxpayerShortName
        {
            get => this.taxpayerShortNameField;
            set => this.taxpayerShortNameField = value;
        }

        public TaxNumberType taxNumberDetail
        {
            get => this.taxNumberDetailField;
            set => this.taxNumberDetailField = value;
        }

        public IncorporationType incorporation
        {
            get => this.incorporationField;
            set => this.incorporationField = value;
        }

        public string vatGroupMembership
        {
            get => this.vatGroupMembershipField;
            set => this.vatGroupMembershipField = value;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("taxpayerAddressItem", IsNullable = false)]
        public TaxpayerAddressItemType[] taxpayerAddressList
        {
            get => this.taxpayerAddressListField;
            set => this.taxpayerAddressListField = value;
        }
    }
}
