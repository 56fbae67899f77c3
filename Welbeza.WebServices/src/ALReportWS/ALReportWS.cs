#pragma warning disable 1591

namespace Welbeza.WebServices.ALReportWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    // Client for the report web service (ALReportWS), written in the style wsdl.exe generates,
    // with only the operations that the report facade and the report scheduler call.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALReportWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALReportWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ALReportWS() {
            this.Url = "http://localhost/ALReportWS/ALReportWS.asmx";
        }
        
        public ALServiceHeader ALServiceHeaderValue {
            get {
                return this.aLServiceHeaderValueField;
            }
            set {
                this.aLServiceHeaderValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateReportSchedule", RequestElementName="CreateReportSchedule", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateReportScheduleResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateReportScheduleResult")]
        public string CreateReportSchedule(string FilterXML, string InputDataXML) {
            object[] results = this.Invoke("CreateReportSchedule", new object[] {
                        FilterXML,
                        InputDataXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateReportSchedule", RequestElementName="UpdateReportSchedule", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateReportScheduleResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateReportScheduleResult")]
        public string UpdateReportSchedule(string ScheduleReportID, string FilterXML, string InputDataXML) {
            object[] results = this.Invoke("UpdateReportSchedule", new object[] {
                        ScheduleReportID,
                        FilterXML,
                        InputDataXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.WebMethodAttribute(MessageName="UpdateReportSchedule1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateReportSchedule1", RequestElementName="UpdateReportSchedule1", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateReportSchedule1Response", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateReportSchedule1Result")]
        public string UpdateReportSchedule(string InputDataXML, bool IsTimeTriggerUpdate) {
            object[] results = this.Invoke("UpdateReportSchedule1", new object[] {
                        InputDataXML,
                        IsTimeTriggerUpdate});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteScheduleReport", RequestElementName="DeleteScheduleReport", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteScheduleReportResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteScheduleReportResult")]
        public string DeleteScheduleReport(string SCHRPT_IDList) {
            object[] results = this.Invoke("DeleteScheduleReport", new object[] {
                        SCHRPT_IDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ResendErrorInstance", RequestElementName="ResendErrorInstance", RequestNamespace="Welbeza.WebServices", ResponseElementName="ResendErrorInstanceResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ResendErrorInstanceResult")]
        public string ResendErrorInstance(string ScheduleReportID, ref bool IsAlreadyExist) {
            object[] results = this.Invoke("ResendErrorInstance", new object[] {
                        ScheduleReportID,
                        IsAlreadyExist});
            IsAlreadyExist = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateReportScheduleInstanceForNextRun", RequestElementName="UpdateReportScheduleInstanceForNextRun", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateReportScheduleInstanceForNextRunResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateReportScheduleInstanceForNextRunResult")]
        public string UpdateReportScheduleInstanceForNextRun(string ScheduleDetailsID, string LastExecutedScheduleInstanceID, string ScheduleInstanceStatus, string ErrorXml, ulong NotificationID) {
            object[] results = this.Invoke("UpdateReportScheduleInstanceForNextRun", new object[] {
                        ScheduleDetailsID,
                        LastExecutedScheduleInstanceID,
                        ScheduleInstanceStatus,
                        ErrorXml,
                        NotificationID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ExportAdhocReport", RequestElementName="ExportAdhocReport", RequestNamespace="Welbeza.WebServices", ResponseElementName="ExportAdhocReportResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ExportAdhocReportResult")]
        public string ExportAdhocReport(string AdhocReportID, string ScheduledReportInstanceID, string ScheduledReportExportFormat, out string ExportOutPutXml) {
            object[] results = this.Invoke("ExportAdhocReport", new object[] {
                        AdhocReportID,
                        ScheduledReportInstanceID,
                        ScheduledReportExportFormat});
            ExportOutPutXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welbeza.WebServices")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="Welbeza.WebServices", IsNullable=false)]
    public partial class ALServiceHeader : System.Web.Services.Protocols.SoapHeader {
        
        private ulong userIDField;
        
        private ulong sessionIDField;
        
        private string tenantNameField;
        
        private string languageField;
        
        private string solutionNameField;
        
        /// <remarks/>
        public ulong UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        /// <remarks/>
        public ulong SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        /// <remarks/>
        public string TenantName {
            get {
                return this.tenantNameField;
            }
            set {
                this.tenantNameField = value;
            }
        }
        
        /// <remarks/>
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        /// <remarks/>
        public string SolutionName {
            get {
                return this.solutionNameField;
            }
            set {
                this.solutionNameField = value;
            }
        }
    }
}

#pragma warning restore 1591
