namespace Welbeza.WebServices.ALArtworkProducerWS {
    
    
    /// <remarks/>
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetElementGroup_NSearch", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetElementGroup_NSearch(string NSearchInputXML, out string NSearchOutputXML) {
            object[] results = this.Invoke("GetElementGroup_NSearch", new object[] {
                        NSearchInputXML});
            NSearchOutputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetElementGroup_NSearchAsync(string NSearchInputXML) {
            this.GetElementGroup_NSearchAsync(NSearchInputXML, null);
        }
        
        /// <remarks/>
        public void GetElementGroup_NSearchAsync(string NSearchInputXML, object userState) {
            if ((this.GetElementGroup_NSearchOperationCompleted == null)) {
                this.GetElementGroup_NSearchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetElementGroup_NSearchOperationCompleted);
            }
            this.InvokeAsync("GetElementGroup_NSearch", new object[] {
                        NSearchInputXML}, this.GetElementGroup_NSearchOperationCompleted, userState);
        }
        
        private void OnGetElementGroup_NSearchOperationCompleted(object arg) {
            if ((this.GetElementGroup_NSearchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetElementGroup_NSearchCompleted(this, new GetElementGroup_NSearchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateSetElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateSetElement(ref string SetElementXML) {
            object[] results = this.Invoke("CreateSetElement", new object[] {
                        SetElementXML});
            SetElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateSetElementAsync(string SetElementXML) {
            this.CreateSetElementAsync(SetElementXML, null);
        }
        
        /// <remarks/>
        public void CreateSetElementAsync(string SetElementXML, object userState) {
            if ((this.CreateSetElementOperationCompleted == null)) {
                this.CreateSetElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSetElementOperationCompleted);
            }
            this.InvokeAsync("CreateSetElement", new object[] {
                        SetElementXML}, this.CreateSetElementOperationCompleted, userState);
        }
        
        private void OnCreateSetElementOperationCompleted(object arg) {
            if ((this.CreateSetElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSetElementCompleted(this, new CreateSetElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateSetElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateSetElement(ref string SetElementXML) {
            object[] results = this.Invoke("UpdateSetElement", new object[] {
                        SetElementXML});
            SetElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSetElementAsync(string SetElementXML) {
            this.UpdateSetElementAsync(SetElementXML, null);
        }
        
        /// <remarks/>
        public void UpdateSetElementAsync(string SetElementXML, object userState) {
            if ((this.UpdateSetElementOperationCompleted == null)) {
                this.UpdateSetElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSetElementOperationCompleted);
            }
            this.InvokeAsync("UpdateSetElement", new object[] {
                        SetElementXML}, this.UpdateSetElementOperationCompleted, userState);
        }
        
        private void OnUpdateSetElementOperationCompleted(object arg) {
            if ((this.UpdateSetElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSetElementCompleted(this, new UpdateSetElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetSetElement", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSetElement(ulong SetElementID, string FieldCollectionXML, out string SetElementXML) {
            object[] results = this.Invoke("GetSetElement", new object[] {
                        SetElementID,
                        FieldCollectionXML});
            SetElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSetElementAsync(ulong SetElementID, string FieldCollectionXML) {
            this.GetSetElementAsync(SetElementID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetSetElementAsync(ulong SetElementID, string FieldCollectionXML, object userState) {
            if ((this.GetSetElementOperationCompleted == null)) {
                this.GetSetElementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSetElementOperationCompleted);
            }
            this.InvokeAsync("GetSetElement", new object[] {
                        SetElementID,
                        FieldCollectionXML}, this.GetSetElementOperationCompleted, userState);
        }
        
        private void OnGetSetElementOperationCompleted(object arg) {
            if ((this.GetSetElementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSetElementCompleted(this, new GetSetElementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetSetElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSetElements(string FilterList, string FieldCollectionXML, out string SetElementXML) {
            object[] results = this.Invoke("GetSetElements", new object[] {
                        FilterList,
                        FieldCollectionXML});
            SetElementXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSetElementsAsync(string FilterList, string FieldCollectionXML) {
            this.GetSetElementsAsync(FilterList, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetSetElementsAsync(string FilterList, string FieldCollectionXML, object userState) {
            if ((this.GetSetElementsOperationCompleted == null)) {
                this.GetSetElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSetElementsOperationCompleted);
            }
            this.InvokeAsync("GetSetElements", new object[] {
                        FilterList,
                        FieldCollectionXML}, this.GetSetElementsOperationCompleted, userState);
        }
        
        private void OnGetSetElementsOperationCompleted(object arg) {
            if ((this.GetSetElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSetElementsCompleted(this, new GetSetElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateArtwork", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateArtwork(ref string ArtworkXML) {
            object[] results = this.Invoke("CreateArtwork", new object[] {
                        ArtworkXML});
            ArtworkXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateArtworkAsync(string ArtworkXML) {
            this.CreateArtworkAsync(ArtworkXML, null);
        }
        
        /// <remarks/>
        public void CreateArtworkAsync(string ArtworkXML, object userState) {
            if ((this.CreateArtworkOperationCompleted == null)) {
                this.CreateArtworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateArtworkOperationCompleted);
            }
            this.InvokeAsync("CreateArtwork", new object[] {
                        ArtworkXML}, this.CreateArtworkOperationCompleted, userState);
        }
        
        private void OnCreateArtworkOperationCompleted(object arg) {
            if ((this.CreateArtworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateArtworkCompleted(this, new CreateArtworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SaveArtwork", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SaveArtwork(string ArtworkID, string ArtworkHTML) {
            object[] results = this.Invoke("SaveArtwork", new object[] {
                        ArtworkID,
                        ArtworkHTML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SaveArtworkAsync(string ArtworkID, string ArtworkHTML) {
            this.SaveArtworkAsync(ArtworkID, ArtworkHTML, null);
        }
        
        /// <remarks/>
        public void SaveArtworkAsync(string ArtworkID, string ArtworkHTML, object userState) {
            if ((this.SaveArtworkOperationCompleted == null)) {
                this.SaveArtworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveArtworkOperationCompleted);
            }
            this.InvokeAsync("SaveArtwork", new object[] {
                        ArtworkID,
                        ArtworkHTML}, this.SaveArtworkOperationCompleted, userState);
        }
        
        private void OnSaveArtworkOperationCompleted(object arg) {
            if ((this.SaveArtworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveArtworkCompleted(this, new SaveArtworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateBlankArtwork", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateBlankArtwork(ref string ArtworkXML) {
            object[] results = this.Invoke("CreateBlankArtwork", new object[] {
                        ArtworkXML});
            ArtworkXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateBlankArtworkAsync(string ArtworkXML) {
            this.CreateBlankArtworkAsync(ArtworkXML, null);
        }
        
        /// <remarks/>
        public void CreateBlankArtworkAsync(string ArtworkXML, object userState) {
            if ((this.CreateBlankArtworkOperationCompleted == null)) {
                this.CreateBlankArtworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateBlankArtworkOperationCompleted);
            }
            this.InvokeAsync("CreateBlankArtwork", new object[] {
                        ArtworkXML}, this.CreateBlankArtworkOperationCompleted, userState);
        }
        
        private void OnCreateBlankArtworkOperationCompleted(object arg) {
            if ((this.CreateBlankArtworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateBlankArtworkCompleted(this, new CreateBlankArtworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateBatchArtworks", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateBatchArtworks(string JobID, ref string ArtworkCollectionXML) {
            object[] results = this.Invoke("CreateBatchArtworks", new object[] {
                        JobID,
                        ArtworkCollectionXML});
            ArtworkCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateBatchArtworksAsync(string JobID, string ArtworkCollectionXML) {
            this.CreateBatchArtworksAsync(JobID, ArtworkCollectionXML, null);
        }
        
        /// <remarks/>
        public void CreateBatchArtworksAsync(string JobID, string ArtworkCollectionXML, object userState) {
            if ((this.CreateBatchArtworksOperationCompleted == null)) {
                this.CreateBatchArtworksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateBatchArtworksOperationCompleted);
            }
            this.InvokeAsync("CreateBatchArtworks", new object[] {
                        JobID,
                        ArtworkCollectionXML}, this.CreateBatchArtworksOperationCompleted, userState);
        }
        
        private void OnCreateBatchArtworksOperationCompleted(object arg) {
            if ((this.CreateBatchArtworksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateBatchArtworksCompleted(this, new CreateBatchArtworksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyArtwork", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CopyArtwork(string ArtworkID, string NewArtworkName) {
            object[] results = this.Invoke("CopyArtwork", new object[] {
                        ArtworkID,
                        NewArtworkName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CopyArtworkAsync(string ArtworkID, string NewArtworkName) {
            this.CopyArtworkAsync(ArtworkID, NewArtworkName, null);
        }
        
        /// <remarks/>
        public void CopyArtworkAsync(string ArtworkID, string NewArtworkName, object userState) {
            if ((this.CopyArtworkOperationCompleted == null)) {
                this.CopyArtworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyArtworkOperationCompleted);
            }
            this.InvokeAsync("CopyArtwork", new object[] {
                        ArtworkID,
                        NewArtworkName}, this.CopyArtworkOperationCompleted, userState);
        }
        
        private void OnCopyArtworkOperationCompleted(object arg) {
            if ((this.CopyArtworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyArtworkCompleted(this, new CopyArtworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyArtwork_GetNewArtworkID", RequestElementName="CopyArtwork_GetNewArtworkID", RequestNamespace="Welbeza.WebServices", ResponseElementName="CopyArtwork_GetNewArtworkIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CopyArtwork_GetNewArtworkIDResult")]
        [System.Web.Services.WebMethodAttribute(MessageName="CopyArtwork1")]
        public string CopyArtwork(string ArtworkID, string NewArtworkName, string NewFormatId, out ulong NewArtworkID) {
            object[] results = this.Invoke("CopyArtwork1", new object[] {
                        ArtworkID,
                        NewArtworkName,
                        NewFormatId});
            NewArtworkID = ((ulong)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CopyArtwork1Async(string ArtworkID, string NewArtworkName, string NewFormatId) {
            this.CopyArtwork1Async(ArtworkID, NewArtworkName, NewFormatId, null);
        }
        
        /// <remarks/>
        public void CopyArtwork1Async(string ArtworkID, string NewArtworkName, string NewFormatId, object userState) {
            if ((this.CopyArtwork1OperationCompleted == null)) {
                this.CopyArtwork1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyArtwork1OperationCompleted);
            }
            this.InvokeAsync("CopyArtwork1", new object[] {
                        ArtworkID,
                        NewArtworkName,
                        NewFormatId}, this.CopyArtwork1OperationCompleted, userState);
        }
        
        private void OnCopyArtwork1OperationCompleted(object arg) {
            if ((this.CopyArtwork1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyArtwork1Completed(this, new CopyArtwork1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/Update artwork using Artwork XML", RequestElementName="Update artwork using Artwork XML", RequestNamespace="Welbeza.WebServices", ResponseElementName="Update artwork using Artwork XMLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Update artwork using Artwork XMLResult")]
        public string UpdateArtwork(ref string ArtworkXML) {
            object[] results = this.Invoke("UpdateArtwork", new object[] {
                        ArtworkXML});
            ArtworkXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateArtworkAsync(string ArtworkXML) {
            this.UpdateArtworkAsync(ArtworkXML, null);
        }
        
        /// <remarks/>
        public void UpdateArtworkAsync(string ArtworkXML, object userState) {
            if ((this.UpdateArtworkOperationCompleted == null)) {
                this.UpdateArtworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateArtworkOperationCompleted);
            }
            this.InvokeAsync("UpdateArtwork", new object[] {
                        ArtworkXML}, this.UpdateArtworkOperationCompleted, userState);
        }
        
        private void OnUpdateArtworkOperationCompleted(object arg) {
            if ((this.UpdateArtworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateArtworkCompleted(this, new UpdateArtworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/Update artwork using Artwork XML with optional cache update", RequestElementName="Update artwork using Artwork XML with optional cache update", RequestNamespace="Welbeza.WebServices", ResponseElementName="Update artwork using Artwork XML with optional cache updateResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Update artwork using Artwork XML with optional cache updateResult")]
        [System.Web.Services.WebMethodAttribute(MessageName="UpdateArtwork1")]
        public string UpdateArtwork(ref string ArtworkXML, bool VerifyCache) {
            object[] results = this.Invoke("UpdateArtwork1", new object[] {
                        ArtworkXML,
                        VerifyCache});
            ArtworkXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateArtwork1Async(string ArtworkXML, bool VerifyCache) {
            this.UpdateArtwork1Async(ArtworkXML, VerifyCache, null);
        }
        
        /// <remarks/>
        public void UpdateArtwork1Async(string ArtworkXML, bool VerifyCache, object userState) {
            if ((this.UpdateArtwork1OperationCompleted == null)) {
                this.UpdateArtwork1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateArtwork1OperationCompleted);
            }
            this.InvokeAsync("UpdateArtwork1", new object[] {
                        ArtworkXML,
                        VerifyCache}, this.UpdateArtwork1OperationCompleted, userState);
        }
        
        private void OnUpdateArtwork1OperationCompleted(object arg) {
            if ((this.UpdateArtwork1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateArtwork1Completed(this, new UpdateArtwork1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/Update artwork and associate it with TextElementValue", RequestElementName="Update artwork and associate it with TextElementValue", RequestNamespace="Welbeza.WebServices", ResponseElementName="Update artwork and associate it with TextElementValueResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Update artwork and associate it with TextElementValueResult")]
        [System.Web.Services.WebMethodAttribute(MessageName="UpdateArtwork2")]
        public string UpdateArtwork(string ArtworkID, ref string TextAndGraphicElementValueXML) {
            object[] results = this.Invoke("UpdateArtwork2", new object[] {
                        ArtworkID,
                        TextAndGraphicElementValueXML});
            TextAndGraphicElementValueXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateArtwork2Async(string ArtworkID, string TextAndGraphicElementValueXML) {
            this.UpdateArtwork2Async(ArtworkID, TextAndGraphicElementValueXML, null);
        }
        
        /// <remarks/>
        public void UpdateArtwork2Async(string ArtworkID, string TextAndGraphicElementValueXML, object userState) {
            if ((this.UpdateArtwork2OperationCompleted == null)) {
                this.UpdateArtwork2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateArtwork2OperationCompleted);
            }
            this.InvokeAsync("UpdateArtwork2", new object[] {
                        ArtworkID,
                        TextAndGraphicElementValueXML}, this.UpdateArtwork2OperationCompleted, userState);
        }
        
        private void OnUpdateArtwork2OperationCompleted(object arg) {
            if ((this.UpdateArtwork2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateArtwork2Completed(this, new UpdateArtwork2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateArtworkForDAMChanges", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateArtworkForDAMChanges(string ArtworkID, string TaxonomyDataXML, bool IsRelatedToBook, ref string UpdatedList) {
            object[] results = this.Invoke("UpdateArtworkForDAMChanges", new object[] {
                        ArtworkID,
                        TaxonomyDataXML,
                        IsRelatedToBook,
                        UpdatedList});
            UpdatedList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateArtworkForDAMChangesAsync(string ArtworkID, string TaxonomyDataXML, bool IsRelatedToBook, string UpdatedList) {
            this.UpdateArtworkForDAMChangesAsync(ArtworkID, TaxonomyDataXML, IsRelatedToBook, UpdatedList, null);
        }
        
        /// <remarks/>
        public void UpdateArtworkForDAMChangesAsync(string ArtworkID, string TaxonomyDataXML, bool IsRelatedToBook, string UpdatedList, object userState) {
            if ((this.UpdateArtworkForDAMChangesOperationCompleted == null)) {
                this.UpdateArtworkForDAMChangesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateArtworkForDAMChangesOperationCompleted);
            }
            this.InvokeAsync("UpdateArtworkForDAMChanges", new object[] {
                        ArtworkID,
                        TaxonomyDataXML,
                        IsRelatedToBook,
                        UpdatedList}, this.UpdateArtworkForDAMChangesOperationCompleted, userState);
        }
        
        private void OnUpdateArtworkForDAMChangesOperationCompleted(object arg) {
            if ((this.UpdateArtworkForDAMChangesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateArtworkForDAMChangesCompleted(this, new UpdateArtworkForDAMChangesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/Update artwork with Text, Graphic ElementValues and stamp" +
            " media job.", RequestElementName="Update artwork with Text, Graphic ElementValues and stamp media job.", RequestNamespace="Welbeza.WebServices", ResponseElementName="Update artwork with Text, Graphic ElementValues and stamp media job.Response", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Update artwork with Text, Graphic ElementValues and stamp media job.Result")]
        public string UpdateTEGEForArtworkAndStampMediaJob(ref string ArtworkXML) {
            object[] results = this.Invoke("UpdateTEGEForArtworkAndStampMediaJob", new object[] {
                        ArtworkXML});
            ArtworkXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateTEGEForArtworkAndStampMediaJobAsync(string ArtworkXML) {
            this.UpdateTEGEForArtworkAndStampMediaJobAsync(ArtworkXML, null);
        }
        
        /// <remarks/>
        public void UpdateTEGEForArtworkAndStampMediaJobAsync(string ArtworkXML, object userState) {
            if ((this.UpdateTEGEForArtworkAndStampMediaJobOperationCompleted == null)) {
                this.UpdateTEGEForArtworkAndStampMediaJobOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateTEGEForArtworkAndStampMediaJobOperationCompleted);
            }
            this.InvokeAsync("UpdateTEGEForArtworkAndStampMediaJob", new object[] {
                        ArtworkXML}, this.UpdateTEGEForArtworkAndStampMediaJobOperationCompleted, userState);
        }
    }
}
