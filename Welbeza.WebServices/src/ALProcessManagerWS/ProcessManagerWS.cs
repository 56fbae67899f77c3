namespace Welbeza.WebServices.ALProcessManagerWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ProcessManagerWS web service, in the style wsdl.exe generates, with only the operations the facades call.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ProcessManagerWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ProcessManagerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ProcessManagerWS() {
            this.Url = "http://localhost/ALProcessManagerWS/ProcessManagerWS.asmx";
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CalculatePercentDoneForParent", RequestElementName="CalculatePercentDoneForParent", RequestNamespace="Welbeza.WebServices", ResponseElementName="CalculatePercentDoneForParentResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CalculatePercentDoneForParentResult")]
        public string CalculatePercentDoneForParent(string WFProcessID, bool GetAllActivities) {
            object[] results = this.Invoke("CalculatePercentDoneForParent", new object[] {
                        WFProcessID,
                        GetAllActivities});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ConsolidateDocument_MultiFile", RequestElementName="ConsolidateDocument_MultiFile", RequestNamespace="Welbeza.WebServices", ResponseElementName="ConsolidateDocument_MultiFileResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConsolidateDocument_MultiFileResult")]
        public string ConsolidateDocument_MultiFile(string TaskID, string ReviewFileID) {
            object[] results = this.Invoke("ConsolidateDocument_MultiFile", new object[] {
                        TaskID,
                        ReviewFileID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ConvertDaysToMinutes", RequestElementName="ConvertDaysToMinutes", RequestNamespace="Welbeza.WebServices", ResponseElementName="ConvertDaysToMinutesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConvertDaysToMinutesResult")]
        public long ConvertDaysToMinutes(long Days) {
            object[] results = this.Invoke("ConvertDaysToMinutes", new object[] {
                        Days});
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ConvertMinutesToDays", RequestElementName="ConvertMinutesToDays", RequestNamespace="Welbeza.WebServices", ResponseElementName="ConvertMinutesToDaysResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConvertMinutesToDaysResult")]
        public long ConvertMinutesToDays(long Mins, out long RemainingMins) {
            object[] results = this.Invoke("ConvertMinutesToDays", new object[] {
                        Mins});
            RemainingMins = ((long)(results[1]));
            return ((long)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreatePackageDefinition", RequestElementName="CreatePackageDefinition", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreatePackageDefinitionResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreatePackageDefinitionResult")]
        public string CreatePackageDefinition(ref string PackageDefinitionXML) {
            object[] results = this.Invoke("CreatePackageDefinition", new object[] {
                        PackageDefinitionXML});
            PackageDefinitionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateProcess", RequestElementName="CreateProcess", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateProcessResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateProcessResult")]
        public string CreateProcess(string PackageDefinitionID, string ProcessDefinitionID, bool ChildInstantiation, bool CalculateTimeLineFlag, string SolutionName, ref string InputXml) {
            object[] results = this.Invoke("CreateProcess", new object[] {
                        PackageDefinitionID,
                        ProcessDefinitionID,
                        ChildInstantiation,
                        CalculateTimeLineFlag,
                        SolutionName,
                        InputXml});
            InputXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateWSDL", RequestElementName="CreateWSDL", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateWSDLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateWSDLResult")]
        public string CreateWSDL(ref string InputXML) {
            object[] results = this.Invoke("CreateWSDL", new object[] {
                        InputXML});
            InputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeletePackageDefinitionByID", RequestElementName="DeletePackageDefinitionByID", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeletePackageDefinitionByIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeletePackageDefinitionByIDResult")]
        public string DeletePackageDefinitionByID(ulong Arg0) {
            object[] results = this.Invoke("DeletePackageDefinitionByID", new object[] {
                        Arg0});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteProcess", RequestElementName="DeleteProcess", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteProcessResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteProcessResult")]
        public string DeleteProcess(string ProcessID) {
            object[] results = this.Invoke("DeleteProcess", new object[] {
                        ProcessID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteWSDL", RequestElementName="DeleteWSDL", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteWSDLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteWSDLResult")]
        public string DeleteWSDL(string WSDLID) {
            object[] results = this.Invoke("DeleteWSDL", new object[] {
                        WSDLID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GenerateFLVs", RequestElementName="GenerateFLVs", RequestNamespace="Welbeza.WebServices", ResponseElementName="GenerateFLVsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GenerateFLVsResult")]
        public string GenerateFLVs(string ProcessID, string ProcessReviewDetails) {
            object[] results = this.Invoke("GenerateFLVs", new object[] {
                        ProcessID,
                        ProcessReviewDetails});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetActivity", RequestElementName="GetActivity", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetActivityResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetActivityResult")]
        public string GetActivity(ulong Arg0, string AssociationXML, string AttributesXML, out string OutputXML) {
            object[] results = this.Invoke("GetActivity", new object[] {
                        Arg0,
                        AssociationXML,
                        AttributesXML});
            OutputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetPackageDefinitionByID", RequestElementName="GetPackageDefinitionByID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetPackageDefinitionByIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetPackageDefinitionByIDResult")]
        public string GetPackageDefinitionByID(ulong PackageDefinitionID, out string PackageDefinitionXML) {
            object[] results = this.Invoke("GetPackageDefinitionByID", new object[] {
                        PackageDefinitionID});
            PackageDefinitionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetPackageDefinitionList", RequestElementName="GetPackageDefinitionList", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetPackageDefinitionListResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetPackageDefinitionListResult")]
        public string GetPackageDefinitionList(bool XPDLRequire, out string PackgeDefinitionListXML) {
            object[] results = this.Invoke("GetPackageDefinitionList", new object[] {
                        XPDLRequire});
            PackgeDefinitionListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetPredefinedSectionForProcess", RequestElementName="GetPredefinedSectionForProcess", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetPredefinedSectionForProcessResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetPredefinedSectionForProcessResult")]
        public string GetPredefinedSectionForProcess(string ProcessID, string PackageDefID, string ProcessDefID, out string FixedSectionPath, out string FixedSectionID, out string FinalSectionPath, out string FinalSectionID) {
            object[] results = this.Invoke("GetPredefinedSectionForProcess", new object[] {
                        ProcessID,
                        PackageDefID,
                        ProcessDefID});
            FixedSectionPath = ((string)(results[1]));
            FixedSectionID = ((string)(results[2]));
            FinalSectionPath = ((string)(results[3]));
            FinalSectionID = ((string)(results[4]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetProcess", RequestElementName="GetProcess", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetProcessResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetProcessResult")]
        public string GetProcess(ulong Arg0, string AssociationXML, string AttributesXML, out string OutputXML) {
            object[] results = this.Invoke("GetProcess", new object[] {
                        Arg0,
                        AssociationXML,
                        AttributesXML});
            OutputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetProcessDefinitionByID", RequestElementName="GetProcessDefinitionByID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetProcessDefinitionByIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetProcessDefinitionByIDResult")]
        public string GetProcessDefinitionByID(ulong Arg0, string ProcessDefinitionID, out string ProcessDefinitionXML) {
            object[] results = this.Invoke("GetProcessDefinitionByID", new object[] {
                        Arg0,
                        ProcessDefinitionID});
            ProcessDefinitionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTypeInfobyName", RequestElementName="GetTypeInfobyName", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetTypeInfobyNameResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTypeInfobyNameResult")]
        public string GetTypeInfobyName(string EntityTypeXML, string FacetTypeXML, string RelationshipTypeXML, ref string SchemaInfoDetails) {
            object[] results = this.Invoke("GetTypeInfobyName", new object[] {
                        EntityTypeXML,
                        FacetTypeXML,
                        RelationshipTypeXML,
                        SchemaInfoDetails});
            SchemaInfoDetails = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetUniqueID", RequestElementName="GetUniqueID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetUniqueIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUniqueIDResult")]
        public string GetUniqueID(ref ulong UniqueIDValue) {
            object[] results = this.Invoke("GetUniqueID", new object[] {
                        UniqueIDValue});
            UniqueIDValue = ((ulong)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetXPDLByID", RequestElementName="GetXPDLByID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetXPDLByIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetXPDLByIDResult")]
        public string GetXPDLByID(string PackageDefinitionID, out string XPDLFile) {
            object[] results = this.Invoke("GetXPDLByID", new object[] {
                        PackageDefinitionID});
            XPDLFile = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetXPDLByName", RequestElementName="GetXPDLByName", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetXPDLByNameResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetXPDLByNameResult")]
        public string GetXPDLByName(string PackageDefinitionName, out string XPDLFile) {
            object[] results = this.Invoke("GetXPDLByName", new object[] {
                        PackageDefinitionName});
            XPDLFile = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/IsObjectReferenced", RequestElementName="IsObjectReferenced", RequestNamespace="Welbeza.WebServices", ResponseElementName="IsObjectReferencedResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsObjectReferencedResult")]
        public string IsObjectReferenced(string ObjectID, string ObjectType, out bool IsReferenced) {
            object[] results = this.Invoke("IsObjectReferenced", new object[] {
                        ObjectID,
                        ObjectType});
            IsReferenced = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/IsObjectsReferenced", RequestElementName="IsObjectsReferenced", RequestNamespace="Welbeza.WebServices", ResponseElementName="IsObjectsReferencedResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsObjectsReferencedResult")]
        public string IsObjectsReferenced(ref System.Xml.XmlNode XmlNode_ObjectXml) {
            object[] results = this.Invoke("IsObjectsReferenced", new object[] {
                        XmlNode_ObjectXml});
            XmlNode_ObjectXml = ((System.Xml.XmlNode)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/TransferDataOnProcessInitialisation", RequestElementName="TransferDataOnProcessInitialisation", RequestNamespace="Welbeza.WebServices", ResponseElementName="TransferDataOnProcessInitialisationResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("TransferDataOnProcessInitialisationResult")]
        public string TransferDataOnProcessInitialisation(string SubflowActID, string Status) {
            object[] results = this.Invoke("TransferDataOnProcessInitialisation", new object[] {
                        SubflowActID,
                        Status});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateActivity", RequestElementName="UpdateActivity", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateActivityResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateActivityResult")]
        public string UpdateActivity(bool CalculateTimeLineFlag, bool Check_IsSubmissionValid, bool CalculatePercentDone, ref string InputXml) {
            object[] results = this.Invoke("UpdateActivity", new object[] {
                        CalculateTimeLineFlag,
                        Check_IsSubmissionValid,
                        CalculatePercentDone,
                        InputXml});
            InputXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdatePackageDefinition", RequestElementName="UpdatePackageDefinition", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdatePackageDefinitionResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdatePackageDefinitionResult")]
        public string UpdatePackageDefinition(ref string PackageDefinitionXML) {
            object[] results = this.Invoke("UpdatePackageDefinition", new object[] {
                        PackageDefinitionXML});
            PackageDefinitionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateProcess", RequestElementName="UpdateProcess", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateProcessResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateProcessResult")]
        public string UpdateProcess(bool CalculateTimeLineFlag, bool Check_IsSubmissionValid, ref string InputXml) {
            object[] results = this.Invoke("UpdateProcess", new object[] {
                        CalculateTimeLineFlag,
                        Check_IsSubmissionValid,
                        InputXml});
            InputXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateProcessDuration", RequestElementName="UpdateProcessDuration", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateProcessDurationResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateProcessDurationResult")]
        public string UpdateProcessDuration(string ProcessID, string ProcessInfoID, string ProcessDuration) {
            object[] results = this.Invoke("UpdateProcessDuration", new object[] {
                        ProcessID,
                        ProcessInfoID,
                        ProcessDuration});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateWSDL", RequestElementName="UpdateWSDL", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateWSDLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateWSDLResult")]
        public string UpdateWSDL(ref string InputXML) {
            object[] results = this.Invoke("UpdateWSDL", new object[] {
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
