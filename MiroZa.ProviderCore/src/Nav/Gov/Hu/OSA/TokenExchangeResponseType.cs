using System;

namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class TokenExchangeResponseType : BasicResponseType
    {
        private byte[] encodedExchangeTokenField;
        private System.DateTime tokenValidityFromField;
        private System.DateTime tokenValidityToField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] encodedExchangeToken
        {
            get => this.encodedExchangeTokenField;
            set => this.encodedExchangeTokenField = value;
        }

        public System.DateTime tokenValidityFrom
        {
            get => tokenValidityFromField.ToUniversalTime();
            set => this.tokenValidityFromField = value;
        }

        public System.DateTime tokenValidityTo
        {
            get => tokenValidityToField.ToUniversalTime();
            set => this.tokenValidityToField = value;
        }
    }
}
