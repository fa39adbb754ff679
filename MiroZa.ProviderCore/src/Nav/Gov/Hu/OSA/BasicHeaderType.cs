namespace Nav.Gov.Hu.OSA {
    using System;
    using System.Security.Cryptography;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public class BasicHeaderType {
        
        private string requestIdField;
        
        private System.DateTime timestampField;
        
        private string requestVersionField;
        
        private string headerVersionField;
        
        private bool headerVersionFieldSpecified;

        /// <remarks/>
        public string requestId {
            get {
                return this.requestIdField;
            }
            set {
                this.requestIdField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        public System.DateTime timestamp {
            get {
                return this.timestampField.ToUniversalTime();
            }
            set {
                this.timestampField = value;
            }
        }
        
        /// <summary>
        /// To support serialization to XML
        /// </summary>
        [XmlElement("timestamp")]
        public string timestamp_proxy
        {
            get
            {
                
                return this.timestamp.ToString(DateTimeFormats.LongTimeFormat, System.Globalization.CultureInfo.InvariantCulture);
            }
            set { }
        }
        
        /// <remarks/>
        public string requestVersion {
            get {
                return this.requestVersionField;
            }
            set {
                this.requestVersionField = value;
            }
        }
        
        /// <remarks/>
        public string headerVersion {
            get {
                return this.headerVersionField;
            }
            set {
                this.headerVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool headerVersionSpecified {
            get {
                return this.headerVersionFieldSpecified;
            }
            set {
                this.headerVersionFieldSpecified = value;
            }
        }
    }
}
