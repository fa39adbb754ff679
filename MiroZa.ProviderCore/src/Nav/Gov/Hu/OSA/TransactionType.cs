namespace Nav.Gov.Hu.OSA {
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class TransactionType {
        
        private System.DateTime insDateField;
        
        private string insCusUserField;
        
        private SourceType sourceField;
        
        private string transactionIdField;
        
        private RequestStatusType requestStatusField;
        
        private bool technicalAnnulmentField;
        
        private OriginalRequestVersionType originalRequestVersionField;
        
        private int itemCountField;

        /// <remarks/>
        public System.DateTime insDate {
            get {
                return this.insDateField.ToUniversalTime();
            }
            set {
                this.insDateField = value;
            }
        }
        
        /// <remarks/>
        public string insCusUser {
            get {
                return this.insCusUserField;
            }
            set {
                this.insCusUserField = value;
            }
        }
        
        /// <remarks/>
        public SourceType source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        /// <remarks/>
        public string transactionId {
            get {
                return this.transactionIdField;
            }
            set {
                this.transactionIdField = value;
            }
        }
        
        /// <remarks/>
        public RequestStatusType requestStatus {
            get {
                return this.requestStatusField;
            }
            set {
                this.requestStatusField = value;
            }
        }
        
        /// <remarks/>
        public bool technicalAnnulment {
            get {
                return this.technicalAnnulmentField;
            }
            set {
                this.technicalAnnulmentField = value;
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
        public int itemCount {
            get {
                return this.itemCountField;
            }
            set {
                this.itemCountField = value;
            }
        }
    }
}
