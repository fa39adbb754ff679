namespace Nav.Gov.Hu.OSA {
    using System;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class ProcessingResultListType {
        
        private ProcessingResultType[] processingResultField;
        
        private OriginalRequestVersionType originalRequestVersionField;
        
        private AnnulmentDataType annulmentDataField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("processingResult")]
        public ProcessingResultType[] processingResult {
            get {
                return this.processingResultField;
            }
            set {
                this.processingResultField = value;
            }
        }
        
        /// <remarks/>
        public OriginalRequestVersionType originalRequestVersion {
            get {
                return this.originalRequestVersionField;
            }
            set {
                this.originalRequestVersionField = value;
            }
        }
        
        /// <remarks/>
        public AnnulmentDataType annulmentData {
            get {
                return this.annulmentDataField;
            }
            set {
                this.annulmentDataField = value;
            }
        }
    }
}
