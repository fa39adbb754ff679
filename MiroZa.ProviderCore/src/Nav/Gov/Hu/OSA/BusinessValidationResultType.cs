namespace Nav.Gov.Hu.OSA {
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class BusinessValidationResultType {
        
        private BusinessResultCodeType validationResultCodeField;
        
        private string validationErrorCodeField;
        
        private string messageField;
        
        private PointerType pointerField;
        
        /// <remarks/>
        public BusinessResultCodeType validationResultCode {
            get {
                return this.validationResultCodeField;
            }
            set {
                this.validationResultCodeField = value;
            }
        }
        
        /// <remarks/>
        public string validationErrorCode {
            get {
                return this.validationErrorCodeField;
            }
            set {
                this.validationErrorCodeField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public PointerType pointer {
            get {
                return this.pointerField;
            }
            set {
                this.pointerField = value;
            }
        }
    }
}
