#pragma warning disable 1591

namespace Agent2GO.Droid.Agent2GoService {
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class USER
    {
        
        private int iDField;
        
        private int cIDField;
        
        private string fNAMEField;
        
        private string yNAMEField;
        
        private string ySNAMEField;
        
        private string eMLField;
        
        private string pHNField;
        
        /// <remarks/>
        public int ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }
        
        /// <remarks/>
        public int CID
        {
            get
            {
                return this.cIDField;
            }
            set
            {
                this.cIDField = value;
            }
        }
        
        /// <remarks/>
        public string FNAME
        {
            get
            {
                return this.fNAMEField;
            }
            set
            {
                this.fNAMEField = value;
            }
        }
        
        /// <remarks/>
        public string YNAME
        {
            get
            {
                return this.yNAMEField;
            }
            set
            {
                this.yNAMEField = value;
            }
        }
        
        /// <remarks/>
        public string YSNAME
        {
            get
            {
                return this.ySNAMEField;
            }
            set
            {
                this.ySNAMEField = value;
            }
        }
        
        /// <remarks/>
        public string EML
        {
            get
            {
                return this.eMLField;
            }
            set
            {
                this.eMLField = value;
            }
        }
        
        /// <remarks/>
        public string PHN
        {
            get
            {
                return this.pHNField;
            }
            set
            {
                this.pHNField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DUTYDATA
    {
        
        private string descriptionField;
        
        private string msgNoteField;
        
        private System.DateTime startDateField;
        
        private System.DateTime endDateField;
        
        private bool isPublicField;
        
        private bool isPhotoField;
        
        private bool isMerchField;
        
        private bool isMandatoryField;
        
        private int recIdField;
        
        private int recId2Field;
        
        private byte[] photoDataField;
        
        private byte[] rPhotoDataField;
        
        private string rUserNameField;
        
        private System.DateTime replyDateField;
        
        private string answerStrField;
        
        private string replyNoteField;
        
        /// <remarks/>
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string MsgNote
        {
            get
            {
                return this.msgNoteField;
            }
            set
            {
                this.msgNoteField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime StartDate
        {
            get
            {
                return this.startDateField;
            }
            set
            {
                this.startDateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }
        
        /// <remarks/>
        public bool IsPublic
        {
            get
            {
                return this.isPublicField;
            }
            set
            {
                this.isPublicField = value;
            }
        }
        
        /// <remarks/>
        public bool IsPhoto
        {
            get
            {
                return this.isPhotoField;
            }
            set
            {
                this.isPhotoField = value;
            }
        }
        
        /// <remarks/>
        public bool IsMerch
        {
            get
            {
                return this.isMerchField;
            }
            set
            {
                this.isMerchField = value;
            }
        }
        
        /// <remarks/>
        public bool IsMandatory
        {
            get
            {
                return this.isMandatoryField;
            }
            set
            {
                this.isMandatoryField = value;
            }
        }
        
        /// <remarks/>
        public int RecId
        {
            get
            {
                return this.recIdField;
            }
            set
            {
                this.recIdField = value;
            }
        }
        
        /// <remarks/>
        public int RecId2
        {
            get
            {
                return this.recId2Field;
            }
            set
            {
                this.recId2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] PhotoData
        {
            get
            {
                return this.photoDataField;
            }
            set
            {
                this.photoDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RPhotoData
        {
            get
            {
                return this.rPhotoDataField;
            }
            set
            {
                this.rPhotoDataField = value;
            }
        }
        
        /// <remarks/>
        public string RUserName
        {
            get
            {
                return this.rUserNameField;
            }
            set
            {
                this.rUserNameField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ReplyDate
        {
            get
            {
                return this.replyDateField;
            }
            set
            {
                this.replyDateField = value;
            }
        }
        
        /// <remarks/>
        public string AnswerStr
        {
            get
            {
                return this.answerStrField;
            }
            set
            {
                this.answerStrField = value;
            }
        }

        /// <remarks/>
        public string ReplyNote
        {
            get
            {
                return this.replyNoteField;
            }
            set
            {
                this.replyNoteField = value;
            }
        }
    }
}

#pragma warning restore 1591
