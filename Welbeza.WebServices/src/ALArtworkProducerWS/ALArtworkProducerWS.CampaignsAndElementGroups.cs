#pragma warning disable 1591

namespace Welbeza.WebServices.ALArtworkProducerWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateCampaign", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateCampaign(ref string CampaignXML) {
            object[] results = this.Invoke("CreateCampaign", new object[] {
                        CampaignXML});
            CampaignXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateCampaignAsync(string CampaignXML) {
            this.CreateCampaignAsync(CampaignXML, null);
        }
        
        /// <remarks/>
        public void CreateCampaignAsync(string CampaignXML, object userState) {
            if ((this.CreateCampaignOperationCompleted == null)) {
                this.CreateCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateCampaignOperationCompleted);
            }
            this.InvokeAsync("CreateCampaign", new object[] {
                        CampaignXML}, this.CreateCampaignOperationCompleted, userState);
        }
        
        private void OnCreateCampaignOperationCompleted(object arg) {
            if ((this.CreateCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateCampaignCompleted(this, new CreateCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateCampaign", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateCampaign(ref string CampaignXML) {
            object[] results = this.Invoke("UpdateCampaign", new object[] {
                        CampaignXML});
            CampaignXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCampaignAsync(string CampaignXML) {
            this.UpdateCampaignAsync(CampaignXML, null);
        }
        
        /// <remarks/>
        public void UpdateCampaignAsync(string CampaignXML, object userState) {
            if ((this.UpdateCampaignOperationCompleted == null)) {
                this.UpdateCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateCampaignOperationCompleted);
            }
            this.InvokeAsync("UpdateCampaign", new object[] {
                        CampaignXML}, this.UpdateCampaignOperationCompleted, userState);
        }
        
        private void OnUpdateCampaignOperationCompleted(object arg) {
            if ((this.UpdateCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateCampaignCompleted(this, new UpdateCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UsingNSearch", RequestElementName="UsingNSearch", RequestNamespace="Welbeza.WebServices", ResponseElementName="UsingNSearchResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UsingNSearchResult")]
        public string GetCampaign(ulong CampaignID, string AttributesXML, string AssociationXML, out string ReturnCampaignDetailsXML) {
            object[] results = this.Invoke("GetCampaign", new object[] {
                        CampaignID,
                        AttributesXML,
                        AssociationXML});
            ReturnCampaignDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCampaignAsync(ulong CampaignID, string AttributesXML, string AssociationXML) {
            this.GetCampaignAsync(CampaignID, AttributesXML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetCampaignAsync(ulong CampaignID, string AttributesXML, string AssociationXML, object userState) {
            if ((this.GetCampaignOperationCompleted == null)) {
                this.GetCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCampaignOperationCompleted);
            }
            this.InvokeAsync("GetCampaign", new object[] {
                        CampaignID,
                        AttributesXML,
                        AssociationXML}, this.GetCampaignOperationCompleted, userState);
        }
        
        private void OnGetCampaignOperationCompleted(object arg) {
            if ((this.GetCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCampaignCompleted(this, new GetCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.WebMethodAttribute(MessageName="GetCampaign1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UsingGetData", RequestElementName="UsingGetData", RequestNamespace="Welbeza.WebServices", ResponseElementName="UsingGetDataResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UsingGetDataResult")]
        public string GetCampaign(ulong CampaignID, string FieldCollectionXML, out string ReturnCampaignDetailsXML) {
            object[] results = this.Invoke("GetCampaign1", new object[] {
                        CampaignID,
                        FieldCollectionXML});
            ReturnCampaignDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCampaign1Async(ulong CampaignID, string FieldCollectionXML) {
            this.GetCampaign1Async(CampaignID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetCampaign1Async(ulong CampaignID, string FieldCollectionXML, object userState) {
            if ((this.GetCampaign1OperationCompleted == null)) {
                this.GetCampaign1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCampaign1OperationCompleted);
            }
            this.InvokeAsync("GetCampaign1", new object[] {
                        CampaignID,
                        FieldCollectionXML}, this.GetCampaign1OperationCompleted, userState);
        }
        
        private void OnGetCampaign1OperationCompleted(object arg) {
            if ((this.GetCampaign1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCampaign1Completed(this, new GetCampaign1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteCampaign", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteCampaign(string CampaignIDList) {
            object[] results = this.Invoke("DeleteCampaign", new object[] {
                        CampaignIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteCampaignAsync(string CampaignIDList) {
            this.DeleteCampaignAsync(CampaignIDList, null);
        }
        
        /// <remarks/>
        public void DeleteCampaignAsync(string CampaignIDList, object userState) {
            if ((this.DeleteCampaignOperationCompleted == null)) {
                this.DeleteCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCampaignOperationCompleted);
            }
            this.InvokeAsync("DeleteCampaign", new object[] {
                        CampaignIDList}, this.DeleteCampaignOperationCompleted, userState);
        }
        
        private void OnDeleteCampaignOperationCompleted(object arg) {
            if ((this.DeleteCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCampaignCompleted(this, new DeleteCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateElementGroup", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateElementGroup(ref string ElementGroupXML) {
            object[] results = this.Invoke("CreateElementGroup", new object[] {
                        ElementGroupXML});
            ElementGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateElementGroupAsync(string ElementGroupXML) {
            this.CreateElementGroupAsync(ElementGroupXML, null);
        }
        
        /// <remarks/>
        public void CreateElementGroupAsync(string ElementGroupXML, object userState) {
            if ((this.CreateElementGroupOperationCompleted == null)) {
                this.CreateElementGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateElementGroupOperationCompleted);
            }
            this.InvokeAsync("CreateElementGroup", new object[] {
                        ElementGroupXML}, this.CreateElementGroupOperationCompleted, userState);
        }
        
        private void OnCreateElementGroupOperationCompleted(object arg) {
            if ((this.CreateElementGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateElementGroupCompleted(this, new CreateElementGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateElementGroup", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateElementGroup(ref string ElementGroupXML) {
            object[] results = this.Invoke("UpdateElementGroup", new object[] {
                        ElementGroupXML});
            ElementGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateElementGroupAsync(string ElementGroupXML) {
            this.UpdateElementGroupAsync(ElementGroupXML, null);
        }
        
        /// <remarks/>
        public void UpdateElementGroupAsync(string ElementGroupXML, object userState) {
            if ((this.UpdateElementGroupOperationCompleted == null)) {
                this.UpdateElementGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateElementGroupOperationCompleted);
            }
            this.InvokeAsync("UpdateElementGroup", new object[] {
                        ElementGroupXML}, this.UpdateElementGroupOperationCompleted, userState);
        }
        
        private void OnUpdateElementGroupOperationCompleted(object arg) {
            if ((this.UpdateElementGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateElementGroupCompleted(this, new UpdateElementGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDefaultElementGroup", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDefaultElementGroup(string FilterXML, string FieldCollectionXML, out string ReturnDefaultGroupXML) {
            object[] results = this.Invoke("GetDefaultElementGroup", new object[] {
                        FilterXML,
                        FieldCollectionXML});
            ReturnDefaultGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDefaultElementGroupAsync(string FilterXML, string FieldCollectionXML) {
            this.GetDefaultElementGroupAsync(FilterXML, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetDefaultElementGroupAsync(string FilterXML, string FieldCollectionXML, object userState) {
            if ((this.GetDefaultElementGroupOperationCompleted == null)) {
                this.GetDefaultElementGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDefaultElementGroupOperationCompleted);
            }
            this.InvokeAsync("GetDefaultElementGroup", new object[] {
                        FilterXML,
                        FieldCollectionXML}, this.GetDefaultElementGroupOperationCompleted, userState);
        }
        
        private void OnGetDefaultElementGroupOperationCompleted(object arg) {
            if ((this.GetDefaultElementGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDefaultElementGroupCompleted(this, new GetDefaultElementGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetElementGroup using InputXML", RequestElementName="GetElementGroup using InputXML", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetElementGroup using InputXMLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetElementGroup using InputXMLResult")]
        public string GetElementGroup(string InputXML, string FieldCollectionXML, out string ReturnDefaultGroupXML) {
            object[] results = this.Invoke("GetElementGroup", new object[] {
                        InputXML,
                        FieldCollectionXML});
            ReturnDefaultGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetElementGroupAsync(string InputXML, string FieldCollectionXML) {
            this.GetElementGroupAsync(InputXML, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetElementGroupAsync(string InputXML, string FieldCollectionXML, object userState) {
            if ((this.GetElementGroupOperationCompleted == null)) {
                this.GetElementGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetElementGroupOperationCompleted);
            }
            this.InvokeAsync("GetElementGroup", new object[] {
                        InputXML,
                        FieldCollectionXML}, this.GetElementGroupOperationCompleted, userState);
        }
        
        private void OnGetElementGroupOperationCompleted(object arg) {
            if ((this.GetElementGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetElementGroupCompleted(this, new GetElementGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.WebMethodAttribute(MessageName="GetElementGroup1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetElementGroup using ElementGroupID", RequestElementName="GetElementGroup using ElementGroupID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetElementGroup using ElementGroupIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetElementGroup using ElementGroupIDResult")]
        public string GetElementGroup(ulong ElementGroupID, string FilterXML, string FieldCollectionXML, out string ReturnGroupXML) {
            object[] results = this.Invoke("GetElementGroup1", new object[] {
                        ElementGroupID,
                        FilterXML,
                        FieldCollectionXML});
            ReturnGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetElementGroup1Async(ulong ElementGroupID, string FilterXML, string FieldCollectionXML) {
            this.GetElementGroup1Async(ElementGroupID, FilterXML, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetElementGroup1Async(ulong ElementGroupID, string FilterXML, string FieldCollectionXML, object userState) {
            if ((this.GetElementGroup1OperationCompleted == null)) {
                this.GetElementGroup1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetElementGroup1OperationCompleted);
            }
            this.InvokeAsync("GetElementGroup1", new object[] {
                        ElementGroupID,
                        FilterXML,
                        FieldCollectionXML}, this.GetElementGroup1OperationCompleted, userState);
        }
        
        private void OnGetElementGroup1OperationCompleted(object arg) {
            if ((this.GetElementGroup1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetElementGroup1Completed(this, new GetElementGroup1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllElements(string ElementType, string SourceFieldName, string SourceFieldValue, string RelationShipName, string InputXML, out string ElementListXML) {
            object[] results = this.Invoke("GetAllElements", new object[] {
                        ElementType,
                        SourceFieldName,
                        SourceFieldValue,
                        RelationShipName,
                        InputXML});
            ElementListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllElementsAsync(string ElementType, string SourceFieldName, string SourceFieldValue, string RelationShipName, string InputXML) {
            this.GetAllElementsAsync(ElementType, SourceFieldName, SourceFieldValue, RelationShipName, InputXML, null);
        }
        
        /// <remarks/>
        public void GetAllElementsAsync(string ElementType, string SourceFieldName, string SourceFieldValue, string RelationShipName, string InputXML, object userState) {
            if ((this.GetAllElementsOperationCompleted == null)) {
                this.GetAllElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllElementsOperationCompleted);
            }
            this.InvokeAsync("GetAllElements", new object[] {
                        ElementType,
                        SourceFieldName,
                        SourceFieldValue,
                        RelationShipName,
                        InputXML}, this.GetAllElementsOperationCompleted, userState);
        }
        
        private void OnGetAllElementsOperationCompleted(object arg) {
            if ((this.GetAllElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllElementsCompleted(this, new GetAllElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllElementGroups using ArtworkPageID", RequestElementName="GetAllElementGroups using ArtworkPageID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAllElementGroups using ArtworkPageIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAllElementGroups using ArtworkPageIDResult")]
        public string GetAllElementGroups(ulong ArtworkPageID, string FieldCollectionXML, out string ElementGroupListXML) {
            object[] results = this.Invoke("GetAllElementGroups", new object[] {
                        ArtworkPageID,
                        FieldCollectionXML});
            ElementGroupListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllElementGroupsAsync(ulong ArtworkPageID, string FieldCollectionXML) {
            this.GetAllElementGroupsAsync(ArtworkPageID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetAllElementGroupsAsync(ulong ArtworkPageID, string FieldCollectionXML, object userState) {
            if ((this.GetAllElementGroupsOperationCompleted == null)) {
                this.GetAllElementGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllElementGroupsOperationCompleted);
            }
            this.InvokeAsync("GetAllElementGroups", new object[] {
                        ArtworkPageID,
                        FieldCollectionXML}, this.GetAllElementGroupsOperationCompleted, userState);
        }
        
        private void OnGetAllElementGroupsOperationCompleted(object arg) {
            if ((this.GetAllElementGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllElementGroupsCompleted(this, new GetAllElementGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.WebMethodAttribute(MessageName="GetAllElementGroups1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllElementGroups using Source", RequestElementName="GetAllElementGroups using Source", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAllElementGroups using SourceResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAllElementGroups using SourceResult")]
        public string GetAllElementGroups(string SourceFieldName, string SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML, out string GroupListXML) {
            object[] results = this.Invoke("GetAllElementGroups1", new object[] {
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName,
                        FilterXML,
                        FieldCollectionXML});
            GroupListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllElementGroups1Async(string SourceFieldName, string SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML) {
            this.GetAllElementGroups1Async(SourceFieldName, SourceFieldValue, RelationshipName, FilterXML, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetAllElementGroups1Async(string SourceFieldName, string SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML, object userState) {
            if ((this.GetAllElementGroups1OperationCompleted == null)) {
                this.GetAllElementGroups1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllElementGroups1OperationCompleted);
            }
            this.InvokeAsync("GetAllElementGroups1", new object[] {
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName,
                        FilterXML,
                        FieldCollectionXML}, this.GetAllElementGroups1OperationCompleted, userState);
        }
        
        private void OnGetAllElementGroups1OperationCompleted(object arg) {
            if ((this.GetAllElementGroups1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllElementGroups1Completed(this, new GetAllElementGroups1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteElementGroup", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteElementGroup(ulong ElementGroupID, string SourceName, string SourceFieldName, string SourceFieldValue, string RelationshipName) {
            object[] results = this.Invoke("DeleteElementGroup", new object[] {
                        ElementGroupID,
                        SourceName,
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteElementGroupAsync(ulong ElementGroupID, string SourceName, string SourceFieldName, string SourceFieldValue, string RelationshipName) {
            this.DeleteElementGroupAsync(ElementGroupID, SourceName, SourceFieldName, SourceFieldValue, RelationshipName, null);
        }
        
        /// <remarks/>
        public void DeleteElementGroupAsync(ulong ElementGroupID, string SourceName, string SourceFieldName, string SourceFieldValue, string RelationshipName, object userState) {
            if ((this.DeleteElementGroupOperationCompleted == null)) {
                this.DeleteElementGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteElementGroupOperationCompleted);
            }
            this.InvokeAsync("DeleteElementGroup", new object[] {
                        ElementGroupID,
                        SourceName,
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName}, this.DeleteElementGroupOperationCompleted, userState);
        }
        
        private void OnDeleteElementGroupOperationCompleted(object arg) {
            if ((this.DeleteElementGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteElementGroupCompleted(this, new DeleteElementGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/MoveElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string MoveElements(string TextElementIDList, string GraphicElementIDList, ulong CurrentGroupID, ulong NewGroupID) {
            object[] results = this.Invoke("MoveElements", new object[] {
                        TextElementIDList,
                        GraphicElementIDList,
                        CurrentGroupID,
                        NewGroupID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void MoveElementsAsync(string TextElementIDList, string GraphicElementIDList, ulong CurrentGroupID, ulong NewGroupID) {
            this.MoveElementsAsync(TextElementIDList, GraphicElementIDList, CurrentGroupID, NewGroupID, null);
        }
        
        /// <remarks/>
        public void MoveElementsAsync(string TextElementIDList, string GraphicElementIDList, ulong CurrentGroupID, ulong NewGroupID, object userState) {
            if ((this.MoveElementsOperationCompleted == null)) {
                this.MoveElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMoveElementsOperationCompleted);
            }
            this.InvokeAsync("MoveElements", new object[] {
                        TextElementIDList,
                        GraphicElementIDList,
                        CurrentGroupID,
                        NewGroupID}, this.MoveElementsOperationCompleted, userState);
        }
        
        private void OnMoveElementsOperationCompleted(object arg) {
            if ((this.MoveElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MoveElementsCompleted(this, new MoveElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
