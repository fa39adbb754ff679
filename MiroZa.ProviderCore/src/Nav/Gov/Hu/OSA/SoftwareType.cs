namespace Nav.Gov.Hu.OSA {
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class SoftwareType {
        
        private string softwareIdField;
        
        private string softwareNameField;
        
        private SoftwareOperationType softwareOperationField;
        
        private string softwareMainVersionField;
        
        private string softwareDevNameField;
        
        private string softwareDevContactField;
        
        private string softwareDevCountryCodeField;
        
        private string softwareDevTaxNumberField;
        
        /// <remarks/>
        public string softwareId {
            get {
                return this.softwareIdField;
            }
            set {
                this.softwareIdField = value;
            }
        }
        
        /// <remarks/>
        public string softwareName {
            get {
                return this.softwareNameField;
            }
            set {
                this.softwareNameField = value;
            }
        }
        
        /// <remarks/>
        public SoftwareOperationType softwareOperation {
            get {
                return this.softwareOperationField;
            }
            set {
                this.softwareOperationField = value;
            }
        }
        
        /// <remarks/>
        public string softwareMainVersion {
            get {
                return this.softwareMainVersionField;
            }
            set {
                this.softwareMainVersionField = value;
            }
        }
        
        /// <remarks/>
        public string softwareDevName {
            get {
                return this.softwareDevNameField;
            }
            set {
                this.softwareDevNameField = value;
            }
        }
        
        /// <remarks/>
        public string softwareDevContact {
            get {
                return this.softwareDevContactField;
            }
            set {
                this.softwareDevContactField = value;
            }
        }
        
        /// <remarks/>
        public string softwareDevCountryCode {
            get {
                return this.softwareDevCountryCodeField;
            }
            set {
                this.softwareDevCountryCodeField = value;
            }
        }
        
        /// <remarks/>
        public string softwareDevTaxNumber {
            get {
                return this.softwareDevTaxNumberField;
            }
            set {
                this.softwareDevTaxNumberField = value;
            }
        }
    }
}
