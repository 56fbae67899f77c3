#pragma warning disable 1591

namespace Welbeza.WebServices.ALArtworkProducerWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private void OnDeleteGraphicElementOperationCompleted(object arg) {
            if ((this.DeleteGraphicElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteGraphicElementCompleted(this, new DeleteGraphicElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteGraphicElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteGraphicElements(string GraphicElementIDList) {
            object[] results = this.Invoke("DeleteGraphicElements", new object[] {
                        GraphicElementIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteGraphicElementsAsync(string GraphicElementIDList) {
            this.DeleteGraphicElementsAsync(GraphicElementIDList, null);
        }
        
        /// <remarks/>
        public void DeleteGraphicElementsAsync(string GraphicElementIDList, object userState) {
            if ((this.DeleteGraphicElementsOperationCompleted == null)) {
                this.DeleteGraphicElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteGraphicElementsOperationCompleted);
            }
            this.InvokeAsync("DeleteGraphicElements", new object[] {
                        GraphicElementIDList}, this.DeleteGraphicElementsOperationCompleted, userState);
        }
        
        private void OnDeleteGraphicElementsOperationCompleted(object arg) {
            if ((this.DeleteGraphicElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteGraphicElementsCompleted(this, new DeleteGraphicElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetGraphicElement using GetData", RequestElementName="GetGraphicElement using GetData", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetGraphicElement using GetDataResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetGraphicElement using GetDataResult")]
        public string GetGraphicElement(ulong GraphicElementID, string FieldCollectionXML, out string ReturnGraphicElementDetailsXML) {
            object[] results = this.Invoke("GetGraphicElement", new object[] {
                        GraphicElementID,
                        FieldCollectionXML});
            ReturnGraphicElementDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetGraphicElementAsync(ulong GraphicElementID, string FieldCollectionXML) {
            this.GetGraphicElementAsync(GraphicElementID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetGraphicElementAsync(ulong GraphicElementID, string FieldCollectionXML, object userState) {
            if ((this.GetGraphicElementOperationCompleted == null)) {
                this.GetGraphicElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGraphicElementOperationCompleted);
            }
            this.InvokeAsync("GetGraphicElement", new object[] {
                        GraphicElementID,
                        FieldCollectionXML}, this.GetGraphicElementOperationCompleted, userState);
        }
        
        private void OnGetGraphicElementOperationCompleted(object arg) {
            if ((this.GetGraphicElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetGraphicElementCompleted(this, new GetGraphicElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateGraphicElement using input xml", RequestElementName="CreateGraphicElement using input xml", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateGraphicElement using input xmlResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateGraphicElement using input xmlResult")]
        public string CreateGraphicElement(ref string GraphicElementXML) {
            object[] results = this.Invoke("CreateGraphicElement", new object[] {
                        GraphicElementXML});
            GraphicElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateGraphicElementAsync(string GraphicElementXML) {
            this.CreateGraphicElementAsync(GraphicElementXML, null);
        }
        
        /// <remarks/>
        public void CreateGraphicElementAsync(string GraphicElementXML, object userState) {
            if ((this.CreateGraphicElementOperationCompleted == null)) {
                this.CreateGraphicElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateGraphicElementOperationCompleted);
            }
            this.InvokeAsync("CreateGraphicElement", new object[] {
                        GraphicElementXML}, this.CreateGraphicElementOperationCompleted, userState);
        }
        
        private void OnCreateGraphicElementOperationCompleted(object arg) {
            if ((this.CreateGraphicElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateGraphicElementCompleted(this, new CreateGraphicElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateGraphicElement for ElementGroupID", RequestElementName="CreateGraphicElement for ElementGroupID", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateGraphicElement for ElementGroupIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.WebMethodAttribute(MessageName="CreateGraphicElement1")]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateGraphicElement for ElementGroupIDResult")]
        public string CreateGraphicElement(string ElementGroupID, string SourceFieldName, string SourceFieldValue, string RelationShipName, ref string GraphicElementXML) {
            object[] results = this.Invoke("CreateGraphicElement1", new object[] {
                        ElementGroupID,
                        SourceFieldName,
                        SourceFieldValue,
                        RelationShipName,
                        GraphicElementXML});
            GraphicElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateGraphicElement1Async(string ElementGroupID, string SourceFieldName, string SourceFieldValue, string RelationShipName, string GraphicElementXML) {
            this.CreateGraphicElement1Async(ElementGroupID, SourceFieldName, SourceFieldValue, RelationShipName, GraphicElementXML, null);
        }
        
        /// <remarks/>
        public void CreateGraphicElement1Async(string ElementGroupID, string SourceFieldName, string SourceFieldValue, string RelationShipName, string GraphicElementXML, object userState) {
            if ((this.CreateGraphicElement1OperationCompleted == null)) {
                this.CreateGraphicElement1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateGraphicElement1OperationCompleted);
            }
            this.InvokeAsync("CreateGraphicElement1", new object[] {
                        ElementGroupID,
                        SourceFieldName,
                        SourceFieldValue,
                        RelationShipName,
                        GraphicElementXML}, this.CreateGraphicElement1OperationCompleted, userState);
        }
        
        private void OnCreateGraphicElement1OperationCompleted(object arg) {
            if ((this.CreateGraphicElement1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateGraphicElement1Completed(this, new CreateGraphicElement1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateGraphicElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateGraphicElement(ref string GraphicElementXML) {
            object[] results = this.Invoke("UpdateGraphicElement", new object[] {
                        GraphicElementXML});
            GraphicElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateGraphicElementAsync(string GraphicElementXML) {
            this.UpdateGraphicElementAsync(GraphicElementXML, null);
        }
        
        /// <remarks/>
        public void UpdateGraphicElementAsync(string GraphicElementXML, object userState) {
            if ((this.UpdateGraphicElementOperationCompleted == null)) {
                this.UpdateGraphicElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateGraphicElementOperationCompleted);
            }
            this.InvokeAsync("UpdateGraphicElement", new object[] {
                        GraphicElementXML}, this.UpdateGraphicElementOperationCompleted, userState);
        }
        
        private void OnUpdateGraphicElementOperationCompleted(object arg) {
            if ((this.UpdateGraphicElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateGraphicElementCompleted(this, new UpdateGraphicElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateSectionForGraphicElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateSectionForGraphicElement(string GraphicElementID, out ulong SectionID, out string SectionPath) {
            object[] results = this.Invoke("CreateSectionForGraphicElement", new object[] {
                        GraphicElementID});
            SectionID = ((ulong)(results[1]));
            SectionPath = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateSectionForGraphicElementAsync(string GraphicElementID) {
            this.CreateSectionForGraphicElementAsync(GraphicElementID, null);
        }
        
        /// <remarks/>
        public void CreateSectionForGraphicElementAsync(string GraphicElementID, object userState) {
            if ((this.CreateSectionForGraphicElementOperationCompleted == null)) {
                this.CreateSectionForGraphicElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSectionForGraphicElementOperationCompleted);
            }
            this.InvokeAsync("CreateSectionForGraphicElement", new object[] {
                        GraphicElementID}, this.CreateSectionForGraphicElementOperationCompleted, userState);
        }
        
        private void OnCreateSectionForGraphicElementOperationCompleted(object arg) {
            if ((this.CreateSectionForGraphicElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSectionForGraphicElementCompleted(this, new CreateSectionForGraphicElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateArtworkJob", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateArtworkJob(ref string JobDetailsXML) {
            object[] results = this.Invoke("CreateArtworkJob", new object[] {
                        JobDetailsXML});
            JobDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateArtworkJobAsync(string JobDetailsXML) {
            this.CreateArtworkJobAsync(JobDetailsXML, null);
        }
        
        /// <remarks/>
        public void CreateArtworkJobAsync(string JobDetailsXML, object userState) {
            if ((this.CreateArtworkJobOperationCompleted == null)) {
                this.CreateArtworkJobOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateArtworkJobOperationCompleted);
            }
            this.InvokeAsync("CreateArtworkJob", new object[] {
                        JobDetailsXML}, this.CreateArtworkJobOperationCompleted, userState);
        }

        private void OnCreateArtworkJobOperationCompleted(object arg) {
            if ((this.CreateArtworkJobCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateArtworkJobCompleted(this, new CreateArtworkJobCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetArtworkJob", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetArtworkJob(ulong JobID, string FieldCollectionXML, out string JobDetailsXML) {
            object[] results = this.Invoke("GetArtworkJob", new object[] {
                        JobID,
                        FieldCollectionXML});
            JobDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetArtworkJobAsync(ulong JobID, string FieldCollectionXML) {
            this.GetArtworkJobAsync(JobID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetArtworkJobAsync(ulong JobID, string FieldCollectionXML, object userState) {
            if ((this.GetArtworkJobOperationCompleted == null)) {
                this.GetArtworkJobOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetArtworkJobOperationCompleted);
            }
            this.InvokeAsync("GetArtworkJob", new object[] {
                        JobID,
                        FieldCollectionXML}, this.GetArtworkJobOperationCompleted, userState);
        }
        
        private void OnGetArtworkJobOperationCompleted(object arg) {
            if ((this.GetArtworkJobCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetArtworkJobCompleted(this, new GetArtworkJobCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/LogBatchJobError", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LogBatchJobError(string BatchJobID, string ErrorCode, string ErrorDetails, string InnerError, ErrorType ErrorTypeValue, string strdict_AdditionalInfo) {
            object[] results = this.Invoke("LogBatchJobError", new object[] {
                        BatchJobID,
                        ErrorCode,
                        ErrorDetails,
                        InnerError,
                        ErrorTypeValue,
                        strdict_AdditionalInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LogBatchJobErrorAsync(string BatchJobID, string ErrorCode, string ErrorDetails, string InnerError, ErrorType ErrorTypeValue, string strdict_AdditionalInfo) {
            this.LogBatchJobErrorAsync(BatchJobID, ErrorCode, ErrorDetails, InnerError, ErrorTypeValue, strdict_AdditionalInfo, null);
        }
        
        /// <remarks/>
        public void LogBatchJobErrorAsync(string BatchJobID, string ErrorCode, string ErrorDetails, string InnerError, ErrorType ErrorTypeValue, string strdict_AdditionalInfo, object userState) {
            if ((this.LogBatchJobErrorOperationCompleted == null)) {
                this.LogBatchJobErrorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogBatchJobErrorOperationCompleted);
            }
            this.InvokeAsync("LogBatchJobError", new object[] {
                        BatchJobID,
                        ErrorCode,
                        ErrorDetails,
                        InnerError,
                        ErrorTypeValue,
                        strdict_AdditionalInfo}, this.LogBatchJobErrorOperationCompleted, userState);
        }
        
        private void OnLogBatchJobErrorOperationCompleted(object arg) {
            if ((this.LogBatchJobErrorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogBatchJobErrorCompleted(this, new LogBatchJobErrorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateArtworkJob", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateArtworkJob(ref string JobDetailsXML) {
            object[] results = this.Invoke("UpdateArtworkJob", new object[] {
                        JobDetailsXML});
            JobDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateArtworkJobAsync(string JobDetailsXML) {
            this.UpdateArtworkJobAsync(JobDetailsXML, null);
        }
        
        /// <remarks/>
        public void UpdateArtworkJobAsync(string JobDetailsXML, object userState) {
            if ((this.UpdateArtworkJobOperationCompleted == null)) {
                this.UpdateArtworkJobOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateArtworkJobOperationCompleted);
            }
            this.InvokeAsync("UpdateArtworkJob", new object[] {
                        JobDetailsXML}, this.UpdateArtworkJobOperationCompleted, userState);
        }

        private void OnUpdateArtworkJobOperationCompleted(object arg) {
            if ((this.UpdateArtworkJobCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateArtworkJobCompleted(this, new UpdateArtworkJobCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateSetCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateSetCollection(ref string SetCollectionXML) {
            object[] results = this.Invoke("CreateSetCollection", new object[] {
                        SetCollectionXML});
            SetCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateSetCollectionAsync(string SetCollectionXML) {
            this.CreateSetCollectionAsync(SetCollectionXML, null);
        }
        
        /// <remarks/>
        public void CreateSetCollectionAsync(string SetCollectionXML, object userState) {
            if ((this.CreateSetCollectionOperationCompleted == null)) {
                this.CreateSetCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSetCollectionOperationCompleted);
            }
            this.InvokeAsync("CreateSetCollection", new object[] {
                        SetCollectionXML}, this.CreateSetCollectionOperationCompleted, userState);
        }
        
        private void OnCreateSetCollectionOperationCompleted(object arg) {
            if ((this.CreateSetCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSetCollectionCompleted(this, new CreateSetCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateSetCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateSetCollection(ref string SetCollectionXML) {
            object[] results = this.Invoke("UpdateSetCollection", new object[] {
                        SetCollectionXML});
            SetCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSetCollectionAsync(string SetCollectionXML) {
            this.UpdateSetCollectionAsync(SetCollectionXML, null);
        }
        
        /// <remarks/>
        public void UpdateSetCollectionAsync(string SetCollectionXML, object userState) {
            if ((this.UpdateSetCollectionOperationCompleted == null)) {
                this.UpdateSetCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSetCollectionOperationCompleted);
            }
            this.InvokeAsync("UpdateSetCollection", new object[] {
                        SetCollectionXML}, this.UpdateSetCollectionOperationCompleted, userState);
        }

        private void OnUpdateSetCollectionOperationCompleted(object arg) {
            if ((this.UpdateSetCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSetCollectionCompleted(this, new UpdateSetCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteSetCollections", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteSetCollections(string SetCollectionIDList, string SourceFieldName, ulong SourceFieldValue, string RelationshipName) {
            object[] results = this.Invoke("DeleteSetCollections", new object[] {
                        SetCollectionIDList,
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteSetCollectionsAsync(string SetCollectionIDList, string SourceFieldName, ulong SourceFieldValue, string RelationshipName) {
            this.DeleteSetCollectionsAsync(SetCollectionIDList, SourceFieldName, SourceFieldValue, RelationshipName, null);
        }
        
        /// <remarks/>
        public void DeleteSetCollectionsAsync(string SetCollectionIDList, string SourceFieldName, ulong SourceFieldValue, string RelationshipName, object userState) {
            if ((this.DeleteSetCollectionsOperationCompleted == null)) {
                this.DeleteSetCollectionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSetCollectionsOperationCompleted);
            }
            this.InvokeAsync("DeleteSetCollections", new object[] {
                        SetCollectionIDList,
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName}, this.DeleteSetCollectionsOperationCompleted, userState);
        }
        
        private void OnDeleteSetCollectionsOperationCompleted(object arg) {
            if ((this.DeleteSetCollectionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSetCollectionsCompleted(this, new DeleteSetCollectionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetSetCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSetCollection(ulong SetCollectionID, string FieldCollectionXML, out string SetCollectionXML) {
            object[] results = this.Invoke("GetSetCollection", new object[] {
                        SetCollectionID,
                        FieldCollectionXML});
            SetCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSetCollectionAsync(ulong SetCollectionID, string FieldCollectionXML) {
            this.GetSetCollectionAsync(SetCollectionID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetSetCollectionAsync(ulong SetCollectionID, string FieldCollectionXML, object userState) {
            if ((this.GetSetCollectionOperationCompleted == null)) {
                this.GetSetCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSetCollectionOperationCompleted);
            }
            this.InvokeAsync("GetSetCollection", new object[] {
                        SetCollectionID,
                        FieldCollectionXML}, this.GetSetCollectionOperationCompleted, userState);
        }
        
        private void OnGetSetCollectionOperationCompleted(object arg) {
            if ((this.GetSetCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSetCollectionCompleted(this, new GetSetCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/Get SetCollections for a specific ElementGroup", RequestElementName="Get SetCollections for a specific ElementGroup", RequestNamespace="Welbeza.WebServices", ResponseElementName="Get SetCollections for a specific ElementGroupResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Get SetCollections for a specific ElementGroupResult")]
        public string GetSetCollections(string SourceFieldName, ulong SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML, out string SetCollectionXML) {
            object[] results = this.Invoke("GetSetCollections", new object[] {
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName,
                        FilterXML,
                        FieldCollectionXML});
            SetCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSetCollectionsAsync(string SourceFieldName, ulong SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML) {
            this.GetSetCollectionsAsync(SourceFieldName, SourceFieldValue, RelationshipName, FilterXML, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetSetCollectionsAsync(string SourceFieldName, ulong SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML, object userState) {
            if ((this.GetSetCollectionsOperationCompleted == null)) {
                this.GetSetCollectionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSetCollectionsOperationCompleted);
            }
            this.InvokeAsync("GetSetCollections", new object[] {
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName,
                        FilterXML,
                        FieldCollectionXML}, this.GetSetCollectionsOperationCompleted, userState);
        }
        
        private void OnGetSetCollectionsOperationCompleted(object arg) {
            if ((this.GetSetCollectionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSetCollectionsCompleted(this, new GetSetCollectionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
