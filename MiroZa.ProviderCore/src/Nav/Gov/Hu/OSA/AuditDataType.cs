using System;

namespace Nav.Gov.Hu.OSA
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public class AuditDataType
    {
        private System.DateTime insdateField;
        private string insCusUserField;
        private SourceType sourceField;
        private string transactionIdField;
        private int indexField;
        private bool indexFieldSpecified;
        private int batchIndexField;
        private bool batchIndexFieldSpecified;
        private OriginalRequestVersionType originalRequestVersionField;

        public System.DateTime insdate
        {
            get => this.insdateField.ToUniversalTime();
            set => this.insdateField = value;
        }

        public string insCusUser
        {
            get
            {
                return this.insCusUserField;
            }
            set
            {
                this.insCusUserField = value;
            }
        }

        public SourceType source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }

        public string transactionId
        {
            get
            {
                return this.transactionIdField;
            }
            set
            {
                this.transactionIdField = value;
            }
        }

        public int index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool indexSpecified
        {
            get
            {
                return this.indexFieldSpecified;
            }
            set
            {
                this.indexFieldSpecified = value;
            }
        }

        public int batchIndex
        {
            get
            {
                return this.batchIndexField;
            }
            set
            {
                this.batchIndexField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool batchIndexSpecified
        {
            get
            {
                return this.batchIndexFieldSpecified;
            }
            set
            {
                this.batchIndexFieldSpecified = value;
            }
        }

        public OriginalRequestVersionType originalRequestVersion
        {
            get
            {
                return this.originalRequestVersionField;
            }
            set
            {
                this.originalRequestVersionField = value;
            }
        }
    }
}
