namespace Welbeza.WebServices.ALMarketingWorkBenchWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ALMarketingWorkBenchWS web service, in the style wsdl.exe generates, with only the operations the facades call.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALMarketingWorkBenchWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALMarketingWorkBenchWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ALMarketingWorkBenchWS() {
            this.Url = "http://localhost/ALMarketingWorkBenchWS/ALMarketingWorkBenchWS.asmx";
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyTemplateDocuments", RequestElementName="CopyTemplateDocuments", RequestNamespace="Welbeza.WebServices", ResponseElementName="CopyTemplateDocumentsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CopyTemplateDocumentsResult")]
        public string CopyTemplateDocuments(string OldandNewProcessIDs) {
            object[] results = this.Invoke("CopyTemplateDocuments", new object[] {
                        OldandNewProcessIDs});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/BatchUpdateComponentSystemStatus", RequestElementName="BatchUpdateComponentSystemStatus", RequestNamespace="Welbeza.WebServices", ResponseElementName="BatchUpdateComponentSystemStatusResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("BatchUpdateComponentSystemStatusResult")]
        public string BatchUpdateComponentSystemStatus() {
            object[] results = this.Invoke("BatchUpdateComponentSystemStatus", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CalculateReverseTLAndCareateDeliverable", RequestElementName="CalculateReverseTLAndCareateDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="CalculateReverseTLAndCareateDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CalculateReverseTLAndCareateDeliverableResult")]
        public string CalculateReverseTLAndCareateDeliverable(string InputXML, System.DateTime Dt_ProcessDueDate, System.DateTime Dt_ProjectStartDate, string PackageDefID, string ProcessDefID, string ParentProjectID, string ListOfPredecessors, string[][] A_SolutionConfig, ref string OutPutXML, ref bool IsStartDateBeyondProject) {
            object[] results = this.Invoke("CalculateReverseTLAndCareateDeliverable", new object[] {
                        InputXML,
                        Dt_ProcessDueDate,
                        Dt_ProjectStartDate,
                        PackageDefID,
                        ProcessDefID,
                        ParentProjectID,
                        ListOfPredecessors,
                        A_SolutionConfig,
                        OutPutXML,
                        IsStartDateBeyondProject});
            OutPutXML = ((string)(results[1]));
            IsStartDateBeyondProject = ((bool)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CalculateReverseTimeLine", RequestElementName="CalculateReverseTimeLine", RequestNamespace="Welbeza.WebServices", ResponseElementName="CalculateReverseTimeLineResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CalculateReverseTimeLineResult")]
        public string CalculateReverseTimeLine(ref string DeliverableXML, string Mode, System.DateTime ProcessDueDate, out double ProcessDuration, out System.DateTime ProcessStartdate, out string UpdatedDateXML) {
            object[] results = this.Invoke("CalculateReverseTimeLine", new object[] {
                        DeliverableXML,
                        Mode,
                        ProcessDueDate});
            DeliverableXML = ((string)(results[1]));
            ProcessDuration = ((double)(results[2]));
            ProcessStartdate = ((System.DateTime)(results[3]));
            UpdatedDateXML = ((string)(results[4]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CompleteTrackingTask", RequestElementName="CompleteTrackingTask", RequestNamespace="Welbeza.WebServices", ResponseElementName="CompleteTrackingTaskResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CompleteTrackingTaskResult")]
        public string CompleteTrackingTask(string TaskID, bool CalculateTimeLine, ref string InputXML) {
            object[] results = this.Invoke("CompleteTrackingTask", new object[] {
                        TaskID,
                        CalculateTimeLine,
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ConsolidateDocument", RequestElementName="ConsolidateDocument", RequestNamespace="Welbeza.WebServices", ResponseElementName="ConsolidateDocumentResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConsolidateDocumentResult")]
        public string ConsolidateDocument(string TaskID) {
            object[] results = this.Invoke("ConsolidateDocument", new object[] {
                        TaskID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyBrief", RequestElementName="CopyBrief", RequestNamespace="Welbeza.WebServices", ResponseElementName="CopyBriefResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CopyBriefResult")]
        public string CopyBrief(string BriefID, string AdditionalRelationship, out string NewBriefID, out string BriefTypeID) {
            object[] results = this.Invoke("CopyBrief", new object[] {
                        BriefID,
                        AdditionalRelationship});
            NewBriefID = ((string)(results[1]));
            BriefTypeID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyDeliverable", RequestElementName="CopyDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="CopyDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CopyDeliverableResult")]
        public string CopyDeliverable(string DeliverableID, string ProjectID, bool SetBaselineForDeliverable, out string NewDeliverableID, out string PackageDefID, out string ProcessDefID) {
            object[] results = this.Invoke("CopyDeliverable", new object[] {
                        DeliverableID,
                        ProjectID,
                        SetBaselineForDeliverable});
            NewDeliverableID = ((string)(results[1]));
            PackageDefID = ((string)(results[2]));
            ProcessDefID = ((string)(results[3]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyTask", RequestElementName="CopyTask", RequestNamespace="Welbeza.WebServices", ResponseElementName="CopyTaskResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CopyTaskResult")]
        public string CopyTask(string TaskID, string DeliverableID, string AssociationXML, string InputXML, bool CopyAttachments, out string NewTaskID) {
            object[] results = this.Invoke("CopyTask", new object[] {
                        TaskID,
                        DeliverableID,
                        AssociationXML,
                        InputXML,
                        CopyAttachments});
            NewTaskID = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateBrief", RequestElementName="CreateBrief", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateBriefResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateBriefResult")]
        public string CreateBrief(ref string InputXML) {
            object[] results = this.Invoke("CreateBrief", new object[] {
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateBriefType", RequestElementName="CreateBriefType", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateBriefTypeResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateBriefTypeResult")]
        public string CreateBriefType(ref string BriefTypeInputXML) {
            object[] results = this.Invoke("CreateBriefType", new object[] {
                        BriefTypeInputXML});
            BriefTypeInputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateDeliverable", RequestElementName="CreateDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateDeliverableResult")]
        public string CreateDeliverable(string InputXML, string PackageDefinitionID, string ProcessDefinitionID, string ParentProjectID, string PredecessorListXML, string[][] A_SolutionConfig, ref string OutPutXML) {
            object[] results = this.Invoke("CreateDeliverable", new object[] {
                        InputXML,
                        PackageDefinitionID,
                        ProcessDefinitionID,
                        ParentProjectID,
                        PredecessorListXML,
                        A_SolutionConfig,
                        OutPutXML});
            OutPutXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateDeliverableForBrief", RequestElementName="CreateDeliverableForBrief", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateDeliverableForBriefResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateDeliverableForBriefResult")]
        public string CreateDeliverableForBrief(string PackageDefinitionID, string ProcessDefinitionID, ref string InputXML) {
            object[] results = this.Invoke("CreateDeliverableForBrief", new object[] {
                        PackageDefinitionID,
                        ProcessDefinitionID,
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateProject", RequestElementName="CreateProject", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateProjectResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateProjectResult")]
        public string CreateProject(string PackageDefinitionID, string ProcessDefinitionID, bool ChildInstantiation, ref string InputXML) {
            object[] results = this.Invoke("CreateProject", new object[] {
                        PackageDefinitionID,
                        ProcessDefinitionID,
                        ChildInstantiation,
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateTask", RequestElementName="CreateTask", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateTaskResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateTaskResult")]
        public string CreateTask(string InputXML, string PackageDefinitionID, string ProcessDefinitionID, string ParentDeliverableID, string PredecessorListXML, string AdditionalInfo, ref string OutPutXML) {
            object[] results = this.Invoke("CreateTask", new object[] {
                        InputXML,
                        PackageDefinitionID,
                        ProcessDefinitionID,
                        ParentDeliverableID,
                        PredecessorListXML,
                        AdditionalInfo,
                        OutPutXML});
            OutPutXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks>CreateTask without additional information (sent as absent).</remarks>
        public string CreateTask(string InputXML, string PackageDefinitionID, string ProcessDefinitionID, string ParentDeliverableID, string PredecessorListXML, ref string OutPutXML) {
            return this.CreateTask(InputXML, PackageDefinitionID, ProcessDefinitionID, ParentDeliverableID, PredecessorListXML, null, ref OutPutXML);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateTasksForDeliverable", RequestElementName="CreateTasksForDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateTasksForDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateTasksForDeliverableResult")]
        public string CreateTasksForDeliverable(string ProjectID, string DeliverableID, string InputXML, string[][] A_SolutionConfig, out string OutputXML) {
            object[] results = this.Invoke("CreateTasksForDeliverable", new object[] {
                        ProjectID,
                        DeliverableID,
                        InputXML,
                        A_SolutionConfig});
            OutputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteBrief", RequestElementName="DeleteBrief", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteBriefResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteBriefResult")]
        public string DeleteBrief(string BriefID) {
            object[] results = this.Invoke("DeleteBrief", new object[] {
                        BriefID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteBriefType", RequestElementName="DeleteBriefType", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteBriefTypeResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteBriefTypeResult")]
        public string DeleteBriefType(string BriefTypeID) {
            object[] results = this.Invoke("DeleteBriefType", new object[] {
                        BriefTypeID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteDeliverable", RequestElementName="DeleteDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteDeliverableResult")]
        public string DeleteDeliverable(string ProjectID, string DeliverableID) {
            object[] results = this.Invoke("DeleteDeliverable", new object[] {
                        ProjectID,
                        DeliverableID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteProject", RequestElementName="DeleteProject", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteProjectResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteProjectResult")]
        public string DeleteProject(string ProjectID) {
            object[] results = this.Invoke("DeleteProject", new object[] {
                        ProjectID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteTask", RequestElementName="DeleteTask", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteTaskResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteTaskResult")]
        public string DeleteTask(string DeliverableID, string TaskID) {
            object[] results = this.Invoke("DeleteTask", new object[] {
                        DeliverableID,
                        TaskID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllBriefs", RequestElementName="GetAllBriefs", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAllBriefsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAllBriefsResult")]
        public string GetAllBriefs(string SearchXML, out string BriefCollXML) {
            object[] results = this.Invoke("GetAllBriefs", new object[] {
                        SearchXML});
            BriefCollXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllTaskTypes", RequestElementName="GetAllTaskTypes", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAllTaskTypesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAllTaskTypesResult")]
        public string GetAllTaskTypes(out string TaskTypeList) {
            object[] results = this.Invoke("GetAllTaskTypes", new object[0]);
            TaskTypeList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllowedStartDateForDeliverable", RequestElementName="GetAllowedStartDateForDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAllowedStartDateForDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAllowedStartDateForDeliverableResult")]
        public string GetAllowedStartDateForDeliverable(string DeliverableID, string ProjectID, out System.DateTime StartDateForDeliverable) {
            object[] results = this.Invoke("GetAllowedStartDateForDeliverable", new object[] {
                        DeliverableID,
                        ProjectID});
            StartDateForDeliverable = ((System.DateTime)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetBrief", RequestElementName="GetBrief", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetBriefResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBriefResult")]
        public string GetBrief(string BriefID, string InputXML, out string BriefXML) {
            object[] results = this.Invoke("GetBrief", new object[] {
                        BriefID,
                        InputXML});
            BriefXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetBriefDetailsForPrintBrief", RequestElementName="GetBriefDetailsForPrintBrief", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetBriefDetailsForPrintBriefResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBriefDetailsForPrintBriefResult")]
        public string GetBriefDetailsForPrintBrief(string BriefID, string BriefTypeID, out string ReturnXML) {
            object[] results = this.Invoke("GetBriefDetailsForPrintBrief", new object[] {
                        BriefID,
                        BriefTypeID});
            ReturnXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetBriefType", RequestElementName="GetBriefType", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetBriefTypeResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBriefTypeResult")]
        public string GetBriefType(string BriefTypeID, out string BriefTypeXML) {
            object[] results = this.Invoke("GetBriefType", new object[] {
                        BriefTypeID});
            BriefTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetBriefTypes", RequestElementName="GetBriefTypes", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetBriefTypesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetBriefTypesResult")]
        public string GetBriefTypes(ref string BriefTypesXML) {
            object[] results = this.Invoke("GetBriefTypes", new object[] {
                        BriefTypesXML});
            BriefTypesXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDeliverable", RequestElementName="GetDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDeliverableResult")]
        public string GetDeliverable(string DeliverableID, string AttributesXML, string AssociationXML, out string ReturnDeliverableXML) {
            object[] results = this.Invoke("GetDeliverable", new object[] {
                        DeliverableID,
                        AttributesXML,
                        AssociationXML});
            ReturnDeliverableXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDeliverableActivities", RequestElementName="GetDeliverableActivities", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetDeliverableActivitiesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDeliverableActivitiesResult")]
        public string GetDeliverableActivities(string DeliverableID, string AttributesXML, string AssociationXML, out string ReturnDeliverableXML) {
            object[] results = this.Invoke("GetDeliverableActivities", new object[] {
                        DeliverableID,
                        AttributesXML,
                        AssociationXML});
            ReturnDeliverableXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDeliverableType", RequestElementName="GetDeliverableType", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetDeliverableTypeResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDeliverableTypeResult")]
        public string GetDeliverableType(string PackageDefinitionID, string ProcessDefinitionID, out string DeliverableTypeXML) {
            object[] results = this.Invoke("GetDeliverableType", new object[] {
                        PackageDefinitionID,
                        ProcessDefinitionID});
            DeliverableTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDeliverableTypes", RequestElementName="GetDeliverableTypes", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetDeliverableTypesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDeliverableTypesResult")]
        public string GetDeliverableTypes(out string DeliverableTypeList) {
            object[] results = this.Invoke("GetDeliverableTypes", new object[0]);
            DeliverableTypeList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDeliverableTypesForProject", RequestElementName="GetDeliverableTypesForProject", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetDeliverableTypesForProjectResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDeliverableTypesForProjectResult")]
        public string GetDeliverableTypesForProject(string PackageDefID, string ProcessDefID, out string DeliverableTypeList) {
            object[] results = this.Invoke("GetDeliverableTypesForProject", new object[] {
                        PackageDefID,
                        ProcessDefID});
            DeliverableTypeList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetGroupsAndUsersForRoles", RequestElementName="GetGroupsAndUsersForRoles", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetGroupsAndUsersForRolesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetGroupsAndUsersForRolesResult")]
        public string GetGroupsAndUsersForRoles(string GroupIDList, out string OutputXML) {
            object[] results = this.Invoke("GetGroupsAndUsersForRoles", new object[] {
                        GroupIDList});
            OutputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetProject", RequestElementName="GetProject", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetProjectResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetProjectResult")]
        public string GetProject(string ProjectID, string AttributesXML, string AssociationXML, out string ReturnProjectXML) {
            object[] results = this.Invoke("GetProject", new object[] {
                        ProjectID,
                        AttributesXML,
                        AssociationXML});
            ReturnProjectXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetProjectType", RequestElementName="GetProjectType", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetProjectTypeResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetProjectTypeResult")]
        public string GetProjectType(string PackageDefinitionID, string ProcessDefinitionID, out string ProjectTypeXML) {
            object[] results = this.Invoke("GetProjectType", new object[] {
                        PackageDefinitionID,
                        ProcessDefinitionID});
            ProjectTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetProjectTypes", RequestElementName="GetProjectTypes", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetProjectTypesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetProjectTypesResult")]
        public string GetProjectTypes(out string ProjectTypeList) {
            object[] results = this.Invoke("GetProjectTypes", new object[0]);
            ProjectTypeList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetStep", RequestElementName="GetStep", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetStepResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetStepResult")]
        public string GetStep(string StepID, string AssociationXML, string RestrictionsXML, ref string ReturnStepXML) {
            object[] results = this.Invoke("GetStep", new object[] {
                        StepID,
                        AssociationXML,
                        RestrictionsXML,
                        ReturnStepXML});
            ReturnStepXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTask", RequestElementName="GetTask", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetTaskResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTaskResult")]
        public string GetTask(string TaskID, string AttributesXML, string AssociationXML, out string ReturnTaskXML) {
            object[] results = this.Invoke("GetTask", new object[] {
                        TaskID,
                        AttributesXML,
                        AssociationXML});
            ReturnTaskXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTaskActivities", RequestElementName="GetTaskActivities", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetTaskActivitiesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTaskActivitiesResult")]
        public string GetTaskActivities(string TaskID, string AttributesXML, string AssociationXML, out string ReturnTaskXML) {
            object[] results = this.Invoke("GetTaskActivities", new object[] {
                        TaskID,
                        AttributesXML,
                        AssociationXML});
            ReturnTaskXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTaskType", RequestElementName="GetTaskType", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetTaskTypeResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTaskTypeResult")]
        public string GetTaskType(string PackageDefinitionID, string ProcessDefinitionID, out string TaskTypeXML) {
            object[] results = this.Invoke("GetTaskType", new object[] {
                        PackageDefinitionID,
                        ProcessDefinitionID});
            TaskTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTaskTypesForDeliverable", RequestElementName="GetTaskTypesForDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetTaskTypesForDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTaskTypesForDeliverableResult")]
        public string GetTaskTypesForDeliverable(string PackageDefID, string ProcessDefID, out string TaskTypeList) {
            object[] results = this.Invoke("GetTaskTypesForDeliverable", new object[] {
                        PackageDefID,
                        ProcessDefID});
            TaskTypeList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/IsSubmitValid", RequestElementName="IsSubmitValid", RequestNamespace="Welbeza.WebServices", ResponseElementName="IsSubmitValidResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsSubmitValidResult")]
        public bool IsSubmitValid(string TaskID) {
            object[] results = this.Invoke("IsSubmitValid", new object[] {
                        TaskID});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/MergeComponentsPreviewFiles", RequestElementName="MergeComponentsPreviewFiles", RequestNamespace="Welbeza.WebServices", ResponseElementName="MergeComponentsPreviewFilesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("MergeComponentsPreviewFilesResult")]
        public string MergeComponentsPreviewFiles(string ProcessID, string SelectedIDs, string ComponentAssetRShipName, string AssetFilterList, bool Bool_AddSeprator, out bool Bool_ExpiredAssetExists) {
            object[] results = this.Invoke("MergeComponentsPreviewFiles", new object[] {
                        ProcessID,
                        SelectedIDs,
                        ComponentAssetRShipName,
                        AssetFilterList,
                        Bool_AddSeprator});
            Bool_ExpiredAssetExists = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ModifyTimeLineForTheDeliverable", RequestElementName="ModifyTimeLineForTheDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="ModifyTimeLineForTheDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ModifyTimeLineForTheDeliverableResult")]
        public string ModifyTimeLineForTheDeliverable(string ProjectID, string DeliverableID, string DeliverableTempXML, string ActivityCollectionXML, string ListXML) {
            object[] results = this.Invoke("ModifyTimeLineForTheDeliverable", new object[] {
                        ProjectID,
                        DeliverableID,
                        DeliverableTempXML,
                        ActivityCollectionXML,
                        ListXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/RaiseEvent", RequestElementName="RaiseEvent", RequestNamespace="Welbeza.WebServices", ResponseElementName="RaiseEventResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RaiseEventResult")]
        public string RaiseEvent(string Event, string Action, string ExtraInformation) {
            object[] results = this.Invoke("RaiseEvent", new object[] {
                        Event,
                        Action,
                        ExtraInformation});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/RemoveDependencies", RequestElementName="RemoveDependencies", RequestNamespace="Welbeza.WebServices", ResponseElementName="RemoveDependenciesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("RemoveDependenciesResult")]
        public string RemoveDependencies(string WFProcessID, string UpdateLevel, bool Bool_CalculateTimeLine) {
            object[] results = this.Invoke("RemoveDependencies", new object[] {
                        WFProcessID,
                        UpdateLevel,
                        Bool_CalculateTimeLine});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ReopenProcess", RequestElementName="ReopenProcess", RequestNamespace="Welbeza.WebServices", ResponseElementName="ReopenProcessResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ReopenProcessResult")]
        public string ReopenProcess(string ProcessID) {
            object[] results = this.Invoke("ReopenProcess", new object[] {
                        ProcessID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SelectComponentsFiles_MF", RequestElementName="SelectComponentsFiles_MF", RequestNamespace="Welbeza.WebServices", ResponseElementName="SelectComponentsFiles_MFResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SelectComponentsFiles_MFResult")]
        public string SelectComponentsFiles_MF(string ProcessID, string SelectedIDs, string ComponentAssetRShipName, string AssetFilterList, out bool Bool_ExpiredAssetExists) {
            object[] results = this.Invoke("SelectComponentsFiles_MF", new object[] {
                        ProcessID,
                        SelectedIDs,
                        ComponentAssetRShipName,
                        AssetFilterList});
            Bool_ExpiredAssetExists = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SetBaseline", RequestElementName="SetBaseline", RequestNamespace="Welbeza.WebServices", ResponseElementName="SetBaselineResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetBaselineResult")]
        public string SetBaseline(string DeliverableID) {
            object[] results = this.Invoke("SetBaseline", new object[] {
                        DeliverableID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SubmitGatherInfoTask", RequestElementName="SubmitGatherInfoTask", RequestNamespace="Welbeza.WebServices", ResponseElementName="SubmitGatherInfoTaskResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("SubmitGatherInfoTaskResult")]
        public string SubmitGatherInfoTask(string TaskID, bool CalculateTimeLineFlag, Welbeza.MWB_TimeLineEvents TimeLineEvent, string Activity_ActivityInfoID_Table, ref string InputXML) {
            object[] results = this.Invoke("SubmitGatherInfoTask", new object[] {
                        TaskID,
                        CalculateTimeLineFlag,
                        TimeLineEvent,
                        Activity_ActivityInfoID_Table,
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateBrief", RequestElementName="UpdateBrief", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateBriefResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateBriefResult")]
        public string UpdateBrief(ref string BriefInputXML) {
            object[] results = this.Invoke("UpdateBrief", new object[] {
                        BriefInputXML});
            BriefInputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateBriefDeliverablesAndStatus", RequestElementName="UpdateBriefDeliverablesAndStatus", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateBriefDeliverablesAndStatusResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateBriefDeliverablesAndStatusResult")]
        public string UpdateBriefDeliverablesAndStatus(string BriefID, string ProjectID, string BriefStatus, string Event, string[][] A_SolutionConfig, out string ReturnXML) {
            object[] results = this.Invoke("UpdateBriefDeliverablesAndStatus", new object[] {
                        BriefID,
                        ProjectID,
                        BriefStatus,
                        Event,
                        A_SolutionConfig});
            ReturnXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateBriefType", RequestElementName="UpdateBriefType", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateBriefTypeResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateBriefTypeResult")]
        public string UpdateBriefType(ref string BriefTypeInputXML) {
            object[] results = this.Invoke("UpdateBriefType", new object[] {
                        BriefTypeInputXML});
            BriefTypeInputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateComponentSystemStatus", RequestElementName="UpdateComponentSystemStatus", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateComponentSystemStatusResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateComponentSystemStatusResult")]
        public string UpdateComponentSystemStatus(string WorkFlowInformationIDs, string Status, string AssociatedWorkFlowIds) {
            object[] results = this.Invoke("UpdateComponentSystemStatus", new object[] {
                        WorkFlowInformationIDs,
                        Status,
                        AssociatedWorkFlowIds});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateDeliverable", RequestElementName="UpdateDeliverable", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateDeliverableResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateDeliverableResult")]
        public string UpdateDeliverable(bool CalculateTimeLineFlag, Welbeza.MWB_TimeLineEvents TimeLineEvent, ref string InputXML) {
            object[] results = this.Invoke("UpdateDeliverable", new object[] {
                        CalculateTimeLineFlag,
                        TimeLineEvent,
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateDeliverableForVisualWorkflow", RequestElementName="UpdateDeliverableForVisualWorkflow", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateDeliverableForVisualWorkflowResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateDeliverableForVisualWorkflowResult")]
        public string UpdateDeliverableForVisualWorkflow(string DeliverableID, string SubflowActivityID, bool CalculateTimeline, ref string DeliverableInputXML) {
            object[] results = this.Invoke("UpdateDeliverableForVisualWorkflow", new object[] {
                        DeliverableID,
                        SubflowActivityID,
                        CalculateTimeline,
                        DeliverableInputXML});
            DeliverableInputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateProject", RequestElementName="UpdateProject", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateProjectResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateProjectResult")]
        public string UpdateProject(bool CalculateTimeLineFlag, Welbeza.MWB_TimeLineEvents TimeLineEvent, ref string InputXML) {
            object[] results = this.Invoke("UpdateProject", new object[] {
                        CalculateTimeLineFlag,
                        TimeLineEvent,
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateReverseTimeLine", RequestElementName="UpdateReverseTimeLine", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateReverseTimeLineResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateReverseTimeLineResult")]
        public string UpdateReverseTimeLine(string SubflowActivityID, string SubflowActInfoID, System.DateTime StartDate, System.DateTime DueDate, string Duration, string InputXML) {
            object[] results = this.Invoke("UpdateReverseTimeLine", new object[] {
                        SubflowActivityID,
                        SubflowActInfoID,
                        StartDate,
                        DueDate,
                        Duration,
                        InputXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateRolesForTasks", RequestElementName="UpdateRolesForTasks", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateRolesForTasksResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateRolesForTasksResult")]
        public string UpdateRolesForTasks(string OutputXML) {
            object[] results = this.Invoke("UpdateRolesForTasks", new object[] {
                        OutputXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateStep", RequestElementName="UpdateStep", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateStepResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateStepResult")]
        public string UpdateStep(bool CalculateTimeLine, bool Check_IsSubmissionValid, bool CalculatePercentDone, ref string StepXML) {
            object[] results = this.Invoke("UpdateStep", new object[] {
                        CalculateTimeLine,
                        Check_IsSubmissionValid,
                        CalculatePercentDone,
                        StepXML});
            StepXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateTask", RequestElementName="UpdateTask", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateTaskResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateTaskResult")]
        public string UpdateTask(string TaskID, bool CalculateTimeLineFlag, Welbeza.MWB_TimeLineEvents TimeLineEvent, bool Check_IsSubmissionValid, ref string InputXML) {
            object[] results = this.Invoke("UpdateTask", new object[] {
                        TaskID,
                        CalculateTimeLineFlag,
                        TimeLineEvent,
                        Check_IsSubmissionValid,
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateTransitions", RequestElementName="UpdateTransitions", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateTransitionsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateTransitionsResult")]
        public string UpdateTransitions(ref string InputXML) {
            object[] results = this.Invoke("UpdateTransitions", new object[] {
                        InputXML});
            InputXML = ((string)(results[1]));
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
    }
}
