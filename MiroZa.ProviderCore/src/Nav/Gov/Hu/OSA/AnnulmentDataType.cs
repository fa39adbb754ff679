namespace Nav.Gov.Hu.OSA {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class AnnulmentDataType {
        
        private AnnulmentVerificationStatusType annulmentVerificationStatusField;
        
        private System.DateTime annulmentDecisionDateField;
        
        private bool annulmentDecisionDateFieldSpecified;
        
        private string annulmentDecisionUserField;

        /// <remarks/>
        public AnnulmentVerificationStatusType annulmentVerificationStatus {
            get {
                return this.annulmentVerificationStatusField;
            }
            set {
                this.annulmentVerificationStatusField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime annulmentDecisionDate {
            get {
                return this.annulmentDecisionDateField.ToUniversalTime();
            }
            set {
                this.annulmentDecisionDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool annulmentDecisionDateSpecified {
            get {
                return this.annulmentDecisionDateFieldSpecified;
            }
            set {
                this.annulmentDecisionDateFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string annulmentDecisionUser
        {
            get
            {
                return this.annulmentDecisionUserField;
            }
            set
            {
                this.annulmentDecisionUserField = value;
            }
        }
    }
}
