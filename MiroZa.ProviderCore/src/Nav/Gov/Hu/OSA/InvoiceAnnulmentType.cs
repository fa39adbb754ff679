namespace Nav.Gov.Hu.OSA {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/annul")]
    public class InvoiceAnnulmentType {
        
        private string annulmentReferenceField;
        
        private System.DateTime annulmentTimestampField;
        
        private AnnulmentCodeType annulmentCodeField;
        
        private string annulmentReasonField;

        /// <remarks/>
        public string annulmentReference {
            get {
                return this.annulmentReferenceField;
            }
            set {
                this.annulmentReferenceField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime annulmentTimestamp {
            get {
                return this.annulmentTimestampField;
            }
            set {
                this.annulmentTimestampField = value;
            }
        }
        
        /// <remarks/>
        public AnnulmentCodeType annulmentCode {
            get {
                return this.annulmentCodeField;
            }
            set {
                this.annulmentCodeField = value;
            }
        }
        
        /// <remarks/>
        public string annulmentReason {
            get {
                return this.annulmentReasonField;
            }
            set {
                this.annulmentReasonField = value;
            }
        }
    }
}
