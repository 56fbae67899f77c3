namespace Welbeza.WebServices.ALArtworkProducerWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CatalogArtworkIntoDam", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CatalogArtworkIntoDam(string str_RequestID, string str_OrgFilePath, string str_OrgFileFormat, string str_PrevFilePath, string str_PrevFileFormat, string str_ThumbFilePath, string str_ThumbFileFormat, string str_SectionID, string ArtworkID, string RelationshipName, string JobType, string ArtworkName, string PageNumber, ref string str_DigitalAssetID) {
            object[] results = this.Invoke("CatalogArtworkIntoDam", new object[] {
                        str_RequestID,
                        str_OrgFilePath,
                        str_OrgFileFormat,
                        str_PrevFilePath,
                        str_PrevFileFormat,
                        str_ThumbFilePath,
                        str_ThumbFileFormat,
                        str_SectionID,
                        ArtworkID,
                        RelationshipName,
                        JobType,
                        ArtworkName,
                        PageNumber,
                        str_DigitalAssetID});
            str_DigitalAssetID = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CatalogArtworkIntoDamAsync(string str_RequestID, string str_OrgFilePath, string str_OrgFileFormat, string str_PrevFilePath, string str_PrevFileFormat, string str_ThumbFilePath, string str_ThumbFileFormat, string str_SectionID, string ArtworkID, string RelationshipName, string JobType, string ArtworkName, string PageNumber, string str_DigitalAssetID) {
            this.CatalogArtworkIntoDamAsync(str_RequestID, str_OrgFilePath, str_OrgFileFormat, str_PrevFilePath, str_PrevFileFormat, str_ThumbFilePath, str_ThumbFileFormat, str_SectionID, ArtworkID, RelationshipName, JobType, ArtworkName, PageNumber, str_DigitalAssetID, null);
        }
        
        /// <remarks/>
        public void CatalogArtworkIntoDamAsync(string str_RequestID, string str_OrgFilePath, string str_OrgFileFormat, string str_PrevFilePath, string str_PrevFileFormat, string str_ThumbFilePath, string str_ThumbFileFormat, string str_SectionID, string ArtworkID, string RelationshipName, string JobType, string ArtworkName, string PageNumber, string str_DigitalAssetID, object userState) {
            if ((this.CatalogArtworkIntoDamOperationCompleted == null)) {
                this.CatalogArtworkIntoDamOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCatalogArtworkIntoDamOperationCompleted);
            }
            this.InvokeAsync("CatalogArtworkIntoDam", new object[] {
                        str_RequestID,
                        str_OrgFilePath,
                        str_OrgFileFormat,
                        str_PrevFilePath,
                        str_PrevFileFormat,
                        str_ThumbFilePath,
                        str_ThumbFileFormat,
                        str_SectionID,
                        ArtworkID,
                        RelationshipName,
                        JobType,
                        ArtworkName,
                        PageNumber,
                        str_DigitalAssetID}, this.CatalogArtworkIntoDamOperationCompleted, userState);
        }
        
        private void OnCatalogArtworkIntoDamOperationCompleted(object arg) {
            if ((this.CatalogArtworkIntoDamCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CatalogArtworkIntoDamCompleted(this, new CatalogArtworkIntoDamCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GenerateReadyToUseArtwork", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateReadyToUseArtwork(string ArtworkID, string JobType) {
            object[] results = this.Invoke("GenerateReadyToUseArtwork", new object[] {
                        ArtworkID,
                        JobType});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GenerateReadyToUseArtworkAsync(string ArtworkID, string JobType) {
            this.GenerateReadyToUseArtworkAsync(ArtworkID, JobType, null);
        }
        
        /// <remarks/>
        public void GenerateReadyToUseArtworkAsync(string ArtworkID, string JobType, object userState) {
            if ((this.GenerateReadyToUseArtworkOperationCompleted == null)) {
                this.GenerateReadyToUseArtworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateReadyToUseArtworkOperationCompleted);
            }
            this.InvokeAsync("GenerateReadyToUseArtwork", new object[] {
                        ArtworkID,
                        JobType}, this.GenerateReadyToUseArtworkOperationCompleted, userState);
        }
        
        private void OnGenerateReadyToUseArtworkOperationCompleted(object arg) {
            if ((this.GenerateReadyToUseArtworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateReadyToUseArtworkCompleted(this, new GenerateReadyToUseArtworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/PrepareArtworkCache", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string PrepareArtworkCache(string ArtworkID) {
            object[] results = this.Invoke("PrepareArtworkCache", new object[] {
                        ArtworkID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void PrepareArtworkCacheAsync(string ArtworkID) {
            this.PrepareArtworkCacheAsync(ArtworkID, null);
        }
        
        /// <remarks/>
        public void PrepareArtworkCacheAsync(string ArtworkID, object userState) {
            if ((this.PrepareArtworkCacheOperationCompleted == null)) {
                this.PrepareArtworkCacheOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPrepareArtworkCacheOperationCompleted);
            }
            this.InvokeAsync("PrepareArtworkCache", new object[] {
                        ArtworkID}, this.PrepareArtworkCacheOperationCompleted, userState);
        }
        
        private void OnPrepareArtworkCacheOperationCompleted(object arg) {
            if ((this.PrepareArtworkCacheCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PrepareArtworkCacheCompleted(this, new PrepareArtworkCacheCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/StampMediaJob", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string StampMediaJob(string FormatID, string ArtworkID, string SolutionName, ref string JobDetailsXML) {
            object[] results = this.Invoke("StampMediaJob", new object[] {
                        FormatID,
                        ArtworkID,
                        SolutionName,
                        JobDetailsXML});
            JobDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void StampMediaJobAsync(string FormatID, string ArtworkID, string SolutionName, string JobDetailsXML) {
            this.StampMediaJobAsync(FormatID, ArtworkID, SolutionName, JobDetailsXML, null);
        }
        
        /// <remarks/>
        public void StampMediaJobAsync(string FormatID, string ArtworkID, string SolutionName, string JobDetailsXML, object userState) {
            if ((this.StampMediaJobOperationCompleted == null)) {
                this.StampMediaJobOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStampMediaJobOperationCompleted);
            }
            this.InvokeAsync("StampMediaJob", new object[] {
                        FormatID,
                        ArtworkID,
                        SolutionName,
                        JobDetailsXML}, this.StampMediaJobOperationCompleted, userState);
        }
        
        private void OnStampMediaJobOperationCompleted(object arg) {
            if ((this.StampMediaJobCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StampMediaJobCompleted(this, new StampMediaJobCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CancelMediaJob", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CancelMediaJob(string MediaJobID) {
            object[] results = this.Invoke("CancelMediaJob", new object[] {
                        MediaJobID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CancelMediaJobAsync(string MediaJobID) {
            this.CancelMediaJobAsync(MediaJobID, null);
        }
        
        /// <remarks/>
        public void CancelMediaJobAsync(string MediaJobID, object userState) {
            if ((this.CancelMediaJobOperationCompleted == null)) {
                this.CancelMediaJobOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelMediaJobOperationCompleted);
            }
            this.InvokeAsync("CancelMediaJob", new object[] {
                        MediaJobID}, this.CancelMediaJobOperationCompleted, userState);
        }
        
        private void OnCancelMediaJobOperationCompleted(object arg) {
            if ((this.CancelMediaJobCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelMediaJobCompleted(this, new CancelMediaJobCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateMediaJobStatus", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateMediaJobStatus(string JobID, string Status) {
            object[] results = this.Invoke("UpdateMediaJobStatus", new object[] {
                        JobID,
                        Status});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateMediaJobStatusAsync(string JobID, string Status) {
            this.UpdateMediaJobStatusAsync(JobID, Status, null);
        }
        
        /// <remarks/>
        public void UpdateMediaJobStatusAsync(string JobID, string Status, object userState) {
            if ((this.UpdateMediaJobStatusOperationCompleted == null)) {
                this.UpdateMediaJobStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateMediaJobStatusOperationCompleted);
            }
            this.InvokeAsync("UpdateMediaJobStatus", new object[] {
                        JobID,
                        Status}, this.UpdateMediaJobStatusOperationCompleted, userState);
        }
        
        private void OnUpdateMediaJobStatusOperationCompleted(object arg) {
            if ((this.UpdateMediaJobStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateMediaJobStatusCompleted(this, new UpdateMediaJobStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/InitiateMediaJobProcess", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InitiateMediaJobProcess(string JobID) {
            object[] results = this.Invoke("InitiateMediaJobProcess", new object[] {
                        JobID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void InitiateMediaJobProcessAsync(string JobID) {
            this.InitiateMediaJobProcessAsync(JobID, null);
        }
        
        /// <remarks/>
        public void InitiateMediaJobProcessAsync(string JobID, object userState) {
            if ((this.InitiateMediaJobProcessOperationCompleted == null)) {
                this.InitiateMediaJobProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInitiateMediaJobProcessOperationCompleted);
            }
            this.InvokeAsync("InitiateMediaJobProcess", new object[] {
                        JobID}, this.InitiateMediaJobProcessOperationCompleted, userState);
        }
        
        private void OnInitiateMediaJobProcessOperationCompleted(object arg) {
            if ((this.InitiateMediaJobProcessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InitiateMediaJobProcessCompleted(this, new InitiateMediaJobProcessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetMediaJobStatus", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMediaJobStatus(string MediaJobID, ref string Status) {
            object[] results = this.Invoke("GetMediaJobStatus", new object[] {
                        MediaJobID,
                        Status});
            Status = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetMediaJobStatusAsync(string MediaJobID, string Status) {
            this.GetMediaJobStatusAsync(MediaJobID, Status, null);
        }
        
        /// <remarks/>
        public void GetMediaJobStatusAsync(string MediaJobID, string Status, object userState) {
            if ((this.GetMediaJobStatusOperationCompleted == null)) {
                this.GetMediaJobStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMediaJobStatusOperationCompleted);
            }
            this.InvokeAsync("GetMediaJobStatus", new object[] {
                        MediaJobID,
                        Status}, this.GetMediaJobStatusOperationCompleted, userState);
        }
        
        private void OnGetMediaJobStatusOperationCompleted(object arg) {
            if ((this.GetMediaJobStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMediaJobStatusCompleted(this, new GetMediaJobStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateTextElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateTextElement(ref string TextElementXML) {
            object[] results = this.Invoke("CreateTextElement", new object[] {
                        TextElementXML});
            TextElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateTextElementAsync(string TextElementXML) {
            this.CreateTextElementAsync(TextElementXML, null);
        }
        
        /// <remarks/>
        public void CreateTextElementAsync(string TextElementXML, object userState) {
            if ((this.CreateTextElementOperationCompleted == null)) {
                this.CreateTextElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateTextElementOperationCompleted);
            }
            this.InvokeAsync("CreateTextElement", new object[] {
                        TextElementXML}, this.CreateTextElementOperationCompleted, userState);
        }
        
        private void OnCreateTextElementOperationCompleted(object arg) {
            if ((this.CreateTextElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateTextElementCompleted(this, new CreateTextElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllTextElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllTextElements(ulong GroupID, string FieldCollectionXML, out string FieldList) {
            object[] results = this.Invoke("GetAllTextElements", new object[] {
                        GroupID,
                        FieldCollectionXML});
            FieldList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllTextElementsAsync(ulong GroupID, string FieldCollectionXML) {
            this.GetAllTextElementsAsync(GroupID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetAllTextElementsAsync(ulong GroupID, string FieldCollectionXML, object userState) {
            if ((this.GetAllTextElementsOperationCompleted == null)) {
                this.GetAllTextElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllTextElementsOperationCompleted);
            }
            this.InvokeAsync("GetAllTextElements", new object[] {
                        GroupID,
                        FieldCollectionXML}, this.GetAllTextElementsOperationCompleted, userState);
        }
        
        private void OnGetAllTextElementsOperationCompleted(object arg) {
            if ((this.GetAllTextElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllTextElementsCompleted(this, new GetAllTextElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTextElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTextElement(ulong TextElementID, string FieldCollectionXML, out string TextElementXML) {
            object[] results = this.Invoke("GetTextElement", new object[] {
                        TextElementID,
                        FieldCollectionXML});
            TextElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetTextElementAsync(ulong TextElementID, string FieldCollectionXML) {
            this.GetTextElementAsync(TextElementID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetTextElementAsync(ulong TextElementID, string FieldCollectionXML, object userState) {
            if ((this.GetTextElementOperationCompleted == null)) {
                this.GetTextElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTextElementOperationCompleted);
            }
            this.InvokeAsync("GetTextElement", new object[] {
                        TextElementID,
                        FieldCollectionXML}, this.GetTextElementOperationCompleted, userState);
        }
        
        private void OnGetTextElementOperationCompleted(object arg) {
            if ((this.GetTextElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTextElementCompleted(this, new GetTextElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateTextElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateTextElement(ref string TextElementXML) {
            object[] results = this.Invoke("UpdateTextElement", new object[] {
                        TextElementXML});
            TextElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateTextElementAsync(string TextElementXML) {
            this.UpdateTextElementAsync(TextElementXML, null);
        }
        
        /// <remarks/>
        public void UpdateTextElementAsync(string TextElementXML, object userState) {
            if ((this.UpdateTextElementOperationCompleted == null)) {
                this.UpdateTextElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateTextElementOperationCompleted);
            }
            this.InvokeAsync("UpdateTextElement", new object[] {
                        TextElementXML}, this.UpdateTextElementOperationCompleted, userState);
        }
        
        private void OnUpdateTextElementOperationCompleted(object arg) {
            if ((this.UpdateTextElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateTextElementCompleted(this, new UpdateTextElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteTextElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteTextElement(ulong TextElementID) {
            object[] results = this.Invoke("DeleteTextElement", new object[] {
                        TextElementID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteTextElementAsync(ulong TextElementID) {
            this.DeleteTextElementAsync(TextElementID, null);
        }
        
        /// <remarks/>
        public void DeleteTextElementAsync(ulong TextElementID, object userState) {
            if ((this.DeleteTextElementOperationCompleted == null)) {
                this.DeleteTextElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteTextElementOperationCompleted);
            }
            this.InvokeAsync("DeleteTextElement", new object[] {
                        TextElementID}, this.DeleteTextElementOperationCompleted, userState);
        }
        
        private void OnDeleteTextElementOperationCompleted(object arg) {
            if ((this.DeleteTextElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteTextElementCompleted(this, new DeleteTextElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteTextElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteTextElements(string TextElementIDList) {
            object[] results = this.Invoke("DeleteTextElements", new object[] {
                        TextElementIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteTextElementsAsync(string TextElementIDList) {
            this.DeleteTextElementsAsync(TextElementIDList, null);
        }
        
        /// <remarks/>
        public void DeleteTextElementsAsync(string TextElementIDList, object userState) {
            if ((this.DeleteTextElementsOperationCompleted == null)) {
                this.DeleteTextElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteTextElementsOperationCompleted);
            }
            this.InvokeAsync("DeleteTextElements", new object[] {
                        TextElementIDList}, this.DeleteTextElementsOperationCompleted, userState);
        }
        
        private void OnDeleteTextElementsOperationCompleted(object arg) {
            if ((this.DeleteTextElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteTextElementsCompleted(this, new DeleteTextElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllTextAndGraphicElementsWithValue", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllTextAndGraphicElementsWithValue(string GroupID, string AssociationXML, ref string TextAndGraphicElementList) {
            object[] results = this.Invoke("GetAllTextAndGraphicElementsWithValue", new object[] {
                        GroupID,
                        AssociationXML,
                        TextAndGraphicElementList});
            TextAndGraphicElementList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllTextAndGraphicElementsWithValueAsync(string GroupID, string AssociationXML, string TextAndGraphicElementList) {
            this.GetAllTextAndGraphicElementsWithValueAsync(GroupID, AssociationXML, TextAndGraphicElementList, null);
        }
        
        /// <remarks/>
        public void GetAllTextAndGraphicElementsWithValueAsync(string GroupID, string AssociationXML, string TextAndGraphicElementList, object userState) {
            if ((this.GetAllTextAndGraphicElementsWithValueOperationCompleted == null)) {
                this.GetAllTextAndGraphicElementsWithValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllTextAndGraphicElementsWithValueOperationCompleted);
            }
            this.InvokeAsync("GetAllTextAndGraphicElementsWithValue", new object[] {
                        GroupID,
                        AssociationXML,
                        TextAndGraphicElementList}, this.GetAllTextAndGraphicElementsWithValueOperationCompleted, userState);
        }
        
        private void OnGetAllTextAndGraphicElementsWithValueOperationCompleted(object arg) {
            if ((this.GetAllTextAndGraphicElementsWithValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllTextAndGraphicElementsWithValueCompleted(this, new GetAllTextAndGraphicElementsWithValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteGraphicElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteGraphicElement(ulong GraphicElementID) {
            object[] results = this.Invoke("DeleteGraphicElement", new object[] {
                        GraphicElementID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteGraphicElementAsync(ulong GraphicElementID) {
            this.DeleteGraphicElementAsync(GraphicElementID, null);
        }
        
        /// <remarks/>
        public void DeleteGraphicElementAsync(ulong GraphicElementID, object userState) {
            if ((this.DeleteGraphicElementOperationCompleted == null)) {
                this.DeleteGraphicElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteGraphicElementOperationCompleted);
            }
            this.InvokeAsync("DeleteGraphicElement", new object[] {
                        GraphicElementID}, this.DeleteGraphicElementOperationCompleted, userState);
        }
    }
}
