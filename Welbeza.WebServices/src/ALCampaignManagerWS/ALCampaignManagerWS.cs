namespace Welbeza.WebServices.ALCampaignManagerWS {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALCampaignManagerWSSoap", Namespace="Welbeza.WebServices")]
    public class ALCampaignManagerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        private System.Threading.SendOrPostCallback CreateFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSegmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSegmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSegmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopySegmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOffersOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateExtractTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateExtractTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteExtractTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyExtractTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateAggregationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAggregationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteAggregationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyAggregationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSegmentTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSegmentTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSegmentTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopySegmentTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateScoreDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateScoreDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteScoreDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyScoreDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateScoreRuleDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateScoreRuleDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteScoreRuleDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyScoreRuleDefinitionOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public ALCampaignManagerWS() {
            this.Url = global::Welbeza.WebServices.Properties.Settings.Default.AL_WSReferences_ALCampaignManagerWS_ALCampaignManagerWS;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public ALServiceHeader ALServiceHeaderValue {
            get {
                return this.aLServiceHeaderValueField;
            }
            set {
                this.aLServiceHeaderValueField = value;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event CreateFolderCompletedEventHandler CreateFolderCompleted;
        
        public event UpdateFolderCompletedEventHandler UpdateFolderCompleted;
        
        public event DeleteFolderCompletedEventHandler DeleteFolderCompleted;
        
        public event CreateSegmentCompletedEventHandler CreateSegmentCompleted;
        
        public event UpdateSegmentCompletedEventHandler UpdateSegmentCompleted;
        
        public event DeleteSegmentCompletedEventHandler DeleteSegmentCompleted;
        
        public event CopySegmentCompletedEventHandler CopySegmentCompleted;
        
        public event CreateOfferCompletedEventHandler CreateOfferCompleted;
        
        public event UpdateOfferCompletedEventHandler UpdateOfferCompleted;
        
        public event UpdateOffersCompletedEventHandler UpdateOffersCompleted;
        
        public event DeleteOfferCompletedEventHandler DeleteOfferCompleted;
        
        public event CopyOfferCompletedEventHandler CopyOfferCompleted;
        
        public event CreateTreatmentCompletedEventHandler CreateTreatmentCompleted;
        
        public event UpdateTreatmentCompletedEventHandler UpdateTreatmentCompleted;
        
        public event DeleteTreatmentCompletedEventHandler DeleteTreatmentCompleted;
        
        public event CopyTreatmentCompletedEventHandler CopyTreatmentCompleted;
        
        public event CreateCampaignCompletedEventHandler CreateCampaignCompleted;
        
        public event UpdateCampaignCompletedEventHandler UpdateCampaignCompleted;
        
        public event DeleteCampaignCompletedEventHandler DeleteCampaignCompleted;
        
        public event CopyCampaignCompletedEventHandler CopyCampaignCompleted;
        
        public event CreateExtractTemplateCompletedEventHandler CreateExtractTemplateCompleted;
        
        public event UpdateExtractTemplateCompletedEventHandler UpdateExtractTemplateCompleted;
        
        public event DeleteExtractTemplateCompletedEventHandler DeleteExtractTemplateCompleted;
        
        public event CopyExtractTemplateCompletedEventHandler CopyExtractTemplateCompleted;
        
        public event CreateAggregationCompletedEventHandler CreateAggregationCompleted;
        
        public event UpdateAggregationCompletedEventHandler UpdateAggregationCompleted;
        
        public event DeleteAggregationCompletedEventHandler DeleteAggregationCompleted;
        
        public event CopyAggregationCompletedEventHandler CopyAggregationCompleted;
        
        public event CreateSegmentTreeCompletedEventHandler CreateSegmentTreeCompleted;
        
        public event UpdateSegmentTreeCompletedEventHandler UpdateSegmentTreeCompleted;
        
        public event DeleteSegmentTreeCompletedEventHandler DeleteSegmentTreeCompleted;
        
        public event CopySegmentTreeCompletedEventHandler CopySegmentTreeCompleted;
        
        public event CreateScoreDefinitionCompletedEventHandler CreateScoreDefinitionCompleted;
        
        public event UpdateScoreDefinitionCompletedEventHandler UpdateScoreDefinitionCompleted;
        
        public event DeleteScoreDefinitionCompletedEventHandler DeleteScoreDefinitionCompleted;
        
        public event CopyScoreDefinitionCompletedEventHandler CopyScoreDefinitionCompleted;
        
        public event CreateScoreRuleDefinitionCompletedEventHandler CreateScoreRuleDefinitionCompleted;
        
        public event UpdateScoreRuleDefinitionCompletedEventHandler UpdateScoreRuleDefinitionCompleted;
        
        public event DeleteScoreRuleDefinitionCompletedEventHandler DeleteScoreRuleDefinitionCompleted;
        
        public event CopyScoreRuleDefinitionCompletedEventHandler CopyScoreRuleDefinitionCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateFolder", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateFolder(string ParentFolderID, ref string FolderXML, out string FolderID) {
            object[] results = this.Invoke("CreateFolder", new object[] {
                        ParentFolderID,
                        FolderXML});
            FolderXML = ((string)(results[1]));
            FolderID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateFolderAsync(string ParentFolderID, string FolderXML) {
            this.CreateFolderAsync(ParentFolderID, FolderXML, null);
        }
        
        public void CreateFolderAsync(string ParentFolderID, string FolderXML, object userState) {
            if ((this.CreateFolderOperationCompleted == null)) {
                this.CreateFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateFolderOperationCompleted);
            }
            this.InvokeAsync("CreateFolder", new object[] {
                        ParentFolderID,
                        FolderXML}, this.CreateFolderOperationCompleted, userState);
        }
        
        private void OnCreateFolderOperationCompleted(object arg) {
            if ((this.CreateFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateFolderCompleted(this, new CreateFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateFolder", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateFolder(ref string FolderXML) {
            object[] results = this.Invoke("UpdateFolder", new object[] {
                        FolderXML});
            FolderXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateFolderAsync(string FolderXML) {
            this.UpdateFolderAsync(FolderXML, null);
        }
        
        public void UpdateFolderAsync(string FolderXML, object userState) {
            if ((this.UpdateFolderOperationCompleted == null)) {
                this.UpdateFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateFolderOperationCompleted);
            }
            this.InvokeAsync("UpdateFolder", new object[] {
                        FolderXML}, this.UpdateFolderOperationCompleted, userState);
        }
        
        private void OnUpdateFolderOperationCompleted(object arg) {
            if ((this.UpdateFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateFolderCompleted(this, new UpdateFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteFolder", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteFolder(ref string FolderXML) {
            object[] results = this.Invoke("DeleteFolder", new object[] {
                        FolderXML});
            FolderXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteFolderAsync(string FolderXML) {
            this.DeleteFolderAsync(FolderXML, null);
        }
        
        public void DeleteFolderAsync(string FolderXML, object userState) {
            if ((this.DeleteFolderOperationCompleted == null)) {
                this.DeleteFolderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFolderOperationCompleted);
            }
            this.InvokeAsync("DeleteFolder", new object[] {
                        FolderXML}, this.DeleteFolderOperationCompleted, userState);
        }
        
        private void OnDeleteFolderOperationCompleted(object arg) {
            if ((this.DeleteFolderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteFolderCompleted(this, new DeleteFolderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateSegment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateSegment(ref string SegmentXML, out string SegmentID) {
            object[] results = this.Invoke("CreateSegment", new object[] {
                        SegmentXML});
            SegmentXML = ((string)(results[1]));
            SegmentID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateSegmentAsync(string SegmentXML) {
            this.CreateSegmentAsync(SegmentXML, null);
        }
        
        public void CreateSegmentAsync(string SegmentXML, object userState) {
            if ((this.CreateSegmentOperationCompleted == null)) {
                this.CreateSegmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSegmentOperationCompleted);
            }
            this.InvokeAsync("CreateSegment", new object[] {
                        SegmentXML}, this.CreateSegmentOperationCompleted, userState);
        }
        
        private void OnCreateSegmentOperationCompleted(object arg) {
            if ((this.CreateSegmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSegmentCompleted(this, new CreateSegmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateSegment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateSegment(ref string SegmentXML) {
            object[] results = this.Invoke("UpdateSegment", new object[] {
                        SegmentXML});
            SegmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateSegmentAsync(string SegmentXML) {
            this.UpdateSegmentAsync(SegmentXML, null);
        }
        
        public void UpdateSegmentAsync(string SegmentXML, object userState) {
            if ((this.UpdateSegmentOperationCompleted == null)) {
                this.UpdateSegmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSegmentOperationCompleted);
            }
            this.InvokeAsync("UpdateSegment", new object[] {
                        SegmentXML}, this.UpdateSegmentOperationCompleted, userState);
        }
        
        private void OnUpdateSegmentOperationCompleted(object arg) {
            if ((this.UpdateSegmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSegmentCompleted(this, new UpdateSegmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteSegment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteSegment(ref string SegmentXML) {
            object[] results = this.Invoke("DeleteSegment", new object[] {
                        SegmentXML});
            SegmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteSegmentAsync(string SegmentXML) {
            this.DeleteSegmentAsync(SegmentXML, null);
        }
        
        public void DeleteSegmentAsync(string SegmentXML, object userState) {
            if ((this.DeleteSegmentOperationCompleted == null)) {
                this.DeleteSegmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSegmentOperationCompleted);
            }
            this.InvokeAsync("DeleteSegment", new object[] {
                        SegmentXML}, this.DeleteSegmentOperationCompleted, userState);
        }
        
        private void OnDeleteSegmentOperationCompleted(object arg) {
            if ((this.DeleteSegmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSegmentCompleted(this, new DeleteSegmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopySegment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopySegment(string SourceSegmentID, ref string NewSegmentDetails, string CopySegmentEntityConfigXml, out string NewSegmentID) {
            object[] results = this.Invoke("CopySegment", new object[] {
                        SourceSegmentID,
                        NewSegmentDetails,
                        CopySegmentEntityConfigXml});
            NewSegmentDetails = ((string)(results[1]));
            NewSegmentID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopySegmentAsync(string SourceSegmentID, string NewSegmentDetails, string CopySegmentEntityConfigXml) {
            this.CopySegmentAsync(SourceSegmentID, NewSegmentDetails, CopySegmentEntityConfigXml, null);
        }
        
        public void CopySegmentAsync(string SourceSegmentID, string NewSegmentDetails, string CopySegmentEntityConfigXml, object userState) {
            if ((this.CopySegmentOperationCompleted == null)) {
                this.CopySegmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopySegmentOperationCompleted);
            }
            this.InvokeAsync("CopySegment", new object[] {
                        SourceSegmentID,
                        NewSegmentDetails,
                        CopySegmentEntityConfigXml}, this.CopySegmentOperationCompleted, userState);
        }
        
        private void OnCopySegmentOperationCompleted(object arg) {
            if ((this.CopySegmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopySegmentCompleted(this, new CopySegmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateOffer", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateOffer(ref string OfferXML, out string OfferID) {
            object[] results = this.Invoke("CreateOffer", new object[] {
                        OfferXML});
            OfferXML = ((string)(results[1]));
            OfferID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateOfferAsync(string OfferXML) {
            this.CreateOfferAsync(OfferXML, null);
        }
        
        public void CreateOfferAsync(string OfferXML, object userState) {
            if ((this.CreateOfferOperationCompleted == null)) {
                this.CreateOfferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateOfferOperationCompleted);
            }
            this.InvokeAsync("CreateOffer", new object[] {
                        OfferXML}, this.CreateOfferOperationCompleted, userState);
        }
        
        private void OnCreateOfferOperationCompleted(object arg) {
            if ((this.CreateOfferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateOfferCompleted(this, new CreateOfferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateOffer", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateOffer(ref string OfferXML) {
            object[] results = this.Invoke("UpdateOffer", new object[] {
                        OfferXML});
            OfferXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateOfferAsync(string OfferXML) {
            this.UpdateOfferAsync(OfferXML, null);
        }
        
        public void UpdateOfferAsync(string OfferXML, object userState) {
            if ((this.UpdateOfferOperationCompleted == null)) {
                this.UpdateOfferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOfferOperationCompleted);
            }
            this.InvokeAsync("UpdateOffer", new object[] {
                        OfferXML}, this.UpdateOfferOperationCompleted, userState);
        }
        
        private void OnUpdateOfferOperationCompleted(object arg) {
            if ((this.UpdateOfferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateOfferCompleted(this, new UpdateOfferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateOffers", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateOffers(ref string OfferXML) {
            object[] results = this.Invoke("UpdateOffers", new object[] {
                        OfferXML});
            OfferXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateOffersAsync(string OfferXML) {
            this.UpdateOffersAsync(OfferXML, null);
        }
        
        public void UpdateOffersAsync(string OfferXML, object userState) {
            if ((this.UpdateOffersOperationCompleted == null)) {
                this.UpdateOffersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOffersOperationCompleted);
            }
            this.InvokeAsync("UpdateOffers", new object[] {
                        OfferXML}, this.UpdateOffersOperationCompleted, userState);
        }
        
        private void OnUpdateOffersOperationCompleted(object arg) {
            if ((this.UpdateOffersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateOffersCompleted(this, new UpdateOffersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteOffer", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteOffer(ref string OfferXML) {
            object[] results = this.Invoke("DeleteOffer", new object[] {
                        OfferXML});
            OfferXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteOfferAsync(string OfferXML) {
            this.DeleteOfferAsync(OfferXML, null);
        }
        
        public void DeleteOfferAsync(string OfferXML, object userState) {
            if ((this.DeleteOfferOperationCompleted == null)) {
                this.DeleteOfferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteOfferOperationCompleted);
            }
            this.InvokeAsync("DeleteOffer", new object[] {
                        OfferXML}, this.DeleteOfferOperationCompleted, userState);
        }
        
        private void OnDeleteOfferOperationCompleted(object arg) {
            if ((this.DeleteOfferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteOfferCompleted(this, new DeleteOfferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyOffer", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopyOffer(string SourceOfferID, ref string NewOfferDetails, string CopyOfferEntityConfigXml, out string NewOfferID) {
            object[] results = this.Invoke("CopyOffer", new object[] {
                        SourceOfferID,
                        NewOfferDetails,
                        CopyOfferEntityConfigXml});
            NewOfferDetails = ((string)(results[1]));
            NewOfferID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopyOfferAsync(string SourceOfferID, string NewOfferDetails, string CopyOfferEntityConfigXml) {
            this.CopyOfferAsync(SourceOfferID, NewOfferDetails, CopyOfferEntityConfigXml, null);
        }
        
        public void CopyOfferAsync(string SourceOfferID, string NewOfferDetails, string CopyOfferEntityConfigXml, object userState) {
            if ((this.CopyOfferOperationCompleted == null)) {
                this.CopyOfferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyOfferOperationCompleted);
            }
            this.InvokeAsync("CopyOffer", new object[] {
                        SourceOfferID,
                        NewOfferDetails,
                        CopyOfferEntityConfigXml}, this.CopyOfferOperationCompleted, userState);
        }
        
        private void OnCopyOfferOperationCompleted(object arg) {
            if ((this.CopyOfferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyOfferCompleted(this, new CopyOfferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateTreatment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateTreatment(ref string TreatmentXML, out string TreatmentID) {
            object[] results = this.Invoke("CreateTreatment", new object[] {
                        TreatmentXML});
            TreatmentXML = ((string)(results[1]));
            TreatmentID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateTreatmentAsync(string TreatmentXML) {
            this.CreateTreatmentAsync(TreatmentXML, null);
        }
        
        public void CreateTreatmentAsync(string TreatmentXML, object userState) {
            if ((this.CreateTreatmentOperationCompleted == null)) {
                this.CreateTreatmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateTreatmentOperationCompleted);
            }
            this.InvokeAsync("CreateTreatment", new object[] {
                        TreatmentXML}, this.CreateTreatmentOperationCompleted, userState);
        }
        
        private void OnCreateTreatmentOperationCompleted(object arg) {
            if ((this.CreateTreatmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateTreatmentCompleted(this, new CreateTreatmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateTreatment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateTreatment(ref string TreatmentXML) {
            object[] results = this.Invoke("UpdateTreatment", new object[] {
                        TreatmentXML});
            TreatmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateTreatmentAsync(string TreatmentXML) {
            this.UpdateTreatmentAsync(TreatmentXML, null);
        }
        
        public void UpdateTreatmentAsync(string TreatmentXML, object userState) {
            if ((this.UpdateTreatmentOperationCompleted == null)) {
                this.UpdateTreatmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateTreatmentOperationCompleted);
            }
            this.InvokeAsync("UpdateTreatment", new object[] {
                        TreatmentXML}, this.UpdateTreatmentOperationCompleted, userState);
        }
        
        private void OnUpdateTreatmentOperationCompleted(object arg) {
            if ((this.UpdateTreatmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateTreatmentCompleted(this, new UpdateTreatmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteTreatment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteTreatment(ref string TreatmentXML) {
            object[] results = this.Invoke("DeleteTreatment", new object[] {
                        TreatmentXML});
            TreatmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteTreatmentAsync(string TreatmentXML) {
            this.DeleteTreatmentAsync(TreatmentXML, null);
        }
        
        public void DeleteTreatmentAsync(string TreatmentXML, object userState) {
            if ((this.DeleteTreatmentOperationCompleted == null)) {
                this.DeleteTreatmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteTreatmentOperationCompleted);
            }
            this.InvokeAsync("DeleteTreatment", new object[] {
                        TreatmentXML}, this.DeleteTreatmentOperationCompleted, userState);
        }
        
        private void OnDeleteTreatmentOperationCompleted(object arg) {
            if ((this.DeleteTreatmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteTreatmentCompleted(this, new DeleteTreatmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyTreatment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopyTreatment(string SourceTreatmentID, ref string NewTreatmentDetails, string CopyTreatmentEntityConfigXml, out string NewTreatmentID) {
            object[] results = this.Invoke("CopyTreatment", new object[] {
                        SourceTreatmentID,
                        NewTreatmentDetails,
                        CopyTreatmentEntityConfigXml});
            NewTreatmentDetails = ((string)(results[1]));
            NewTreatmentID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopyTreatmentAsync(string SourceTreatmentID, string NewTreatmentDetails, string CopyTreatmentEntityConfigXml) {
            this.CopyTreatmentAsync(SourceTreatmentID, NewTreatmentDetails, CopyTreatmentEntityConfigXml, null);
        }
        
        public void CopyTreatmentAsync(string SourceTreatmentID, string NewTreatmentDetails, string CopyTreatmentEntityConfigXml, object userState) {
            if ((this.CopyTreatmentOperationCompleted == null)) {
                this.CopyTreatmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyTreatmentOperationCompleted);
            }
            this.InvokeAsync("CopyTreatment", new object[] {
                        SourceTreatmentID,
                        NewTreatmentDetails,
                        CopyTreatmentEntityConfigXml}, this.CopyTreatmentOperationCompleted, userState);
        }
        
        private void OnCopyTreatmentOperationCompleted(object arg) {
            if ((this.CopyTreatmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyTreatmentCompleted(this, new CopyTreatmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateCampaign", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateCampaign(ref string CampaignXML, out string CampaignID) {
            object[] results = this.Invoke("CreateCampaign", new object[] {
                        CampaignXML});
            CampaignXML = ((string)(results[1]));
            CampaignID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateCampaignAsync(string CampaignXML) {
            this.CreateCampaignAsync(CampaignXML, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateCampaign", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateCampaign(ref string CampaignXML) {
            object[] results = this.Invoke("UpdateCampaign", new object[] {
                        CampaignXML});
            CampaignXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateCampaignAsync(string CampaignXML) {
            this.UpdateCampaignAsync(CampaignXML, null);
        }
        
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteCampaign", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteCampaign(ref string CampaignXML) {
            object[] results = this.Invoke("DeleteCampaign", new object[] {
                        CampaignXML});
            CampaignXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteCampaignAsync(string CampaignXML) {
            this.DeleteCampaignAsync(CampaignXML, null);
        }
        
        public void DeleteCampaignAsync(string CampaignXML, object userState) {
            if ((this.DeleteCampaignOperationCompleted == null)) {
                this.DeleteCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCampaignOperationCompleted);
            }
            this.InvokeAsync("DeleteCampaign", new object[] {
                        CampaignXML}, this.DeleteCampaignOperationCompleted, userState);
        }
        
        private void OnDeleteCampaignOperationCompleted(object arg) {
            if ((this.DeleteCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCampaignCompleted(this, new DeleteCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyCampaign", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopyCampaign(string SourceCampaignID, ref string NewCampaignDetails, string CopyCampaignEntityConfigXml, out string NewCampaignID) {
            object[] results = this.Invoke("CopyCampaign", new object[] {
                        SourceCampaignID,
                        NewCampaignDetails,
                        CopyCampaignEntityConfigXml});
            NewCampaignDetails = ((string)(results[1]));
            NewCampaignID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopyCampaignAsync(string SourceCampaignID, string NewCampaignDetails, string CopyCampaignEntityConfigXml) {
            this.CopyCampaignAsync(SourceCampaignID, NewCampaignDetails, CopyCampaignEntityConfigXml, null);
        }
        
        public void CopyCampaignAsync(string SourceCampaignID, string NewCampaignDetails, string CopyCampaignEntityConfigXml, object userState) {
            if ((this.CopyCampaignOperationCompleted == null)) {
                this.CopyCampaignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyCampaignOperationCompleted);
            }
            this.InvokeAsync("CopyCampaign", new object[] {
                        SourceCampaignID,
                        NewCampaignDetails,
                        CopyCampaignEntityConfigXml}, this.CopyCampaignOperationCompleted, userState);
        }
        
        private void OnCopyCampaignOperationCompleted(object arg) {
            if ((this.CopyCampaignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyCampaignCompleted(this, new CopyCampaignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateExtractTemplate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateExtractTemplate(ref string ExtractTemplateXML, out string ExtractTemplateID) {
            object[] results = this.Invoke("CreateExtractTemplate", new object[] {
                        ExtractTemplateXML});
            ExtractTemplateXML = ((string)(results[1]));
            ExtractTemplateID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateExtractTemplateAsync(string ExtractTemplateXML) {
            this.CreateExtractTemplateAsync(ExtractTemplateXML, null);
        }
        
        public void CreateExtractTemplateAsync(string ExtractTemplateXML, object userState) {
            if ((this.CreateExtractTemplateOperationCompleted == null)) {
                this.CreateExtractTemplateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateExtractTemplateOperationCompleted);
            }
            this.InvokeAsync("CreateExtractTemplate", new object[] {
                        ExtractTemplateXML}, this.CreateExtractTemplateOperationCompleted, userState);
        }
        
        private void OnCreateExtractTemplateOperationCompleted(object arg) {
            if ((this.CreateExtractTemplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateExtractTemplateCompleted(this, new CreateExtractTemplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateExtractTemplate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateExtractTemplate(ref string ExtractTemplateXML) {
            object[] results = this.Invoke("UpdateExtractTemplate", new object[] {
                        ExtractTemplateXML});
            ExtractTemplateXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateExtractTemplateAsync(string ExtractTemplateXML) {
            this.UpdateExtractTemplateAsync(ExtractTemplateXML, null);
        }
        
        public void UpdateExtractTemplateAsync(string ExtractTemplateXML, object userState) {
            if ((this.UpdateExtractTemplateOperationCompleted == null)) {
                this.UpdateExtractTemplateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateExtractTemplateOperationCompleted);
            }
            this.InvokeAsync("UpdateExtractTemplate", new object[] {
                        ExtractTemplateXML}, this.UpdateExtractTemplateOperationCompleted, userState);
        }
        
        private void OnUpdateExtractTemplateOperationCompleted(object arg) {
            if ((this.UpdateExtractTemplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateExtractTemplateCompleted(this, new UpdateExtractTemplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteExtractTemplate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteExtractTemplate(ref string ExtractTemplateXML) {
            object[] results = this.Invoke("DeleteExtractTemplate", new object[] {
                        ExtractTemplateXML});
            ExtractTemplateXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteExtractTemplateAsync(string ExtractTemplateXML) {
            this.DeleteExtractTemplateAsync(ExtractTemplateXML, null);
        }
        
        public void DeleteExtractTemplateAsync(string ExtractTemplateXML, object userState) {
            if ((this.DeleteExtractTemplateOperationCompleted == null)) {
                this.DeleteExtractTemplateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteExtractTemplateOperationCompleted);
            }
            this.InvokeAsync("DeleteExtractTemplate", new object[] {
                        ExtractTemplateXML}, this.DeleteExtractTemplateOperationCompleted, userState);
        }
        
        private void OnDeleteExtractTemplateOperationCompleted(object arg) {
            if ((this.DeleteExtractTemplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteExtractTemplateCompleted(this, new DeleteExtractTemplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyExtractTemplate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopyExtractTemplate(string SourceExtractTemplateID, ref string NewExtractTemplateDetails, string CopyExtractTemplateEntityConfigXml, out string NewExtractTemplateID) {
            object[] results = this.Invoke("CopyExtractTemplate", new object[] {
                        SourceExtractTemplateID,
                        NewExtractTemplateDetails,
                        CopyExtractTemplateEntityConfigXml});
            NewExtractTemplateDetails = ((string)(results[1]));
            NewExtractTemplateID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopyExtractTemplateAsync(string SourceExtractTemplateID, string NewExtractTemplateDetails, string CopyExtractTemplateEntityConfigXml) {
            this.CopyExtractTemplateAsync(SourceExtractTemplateID, NewExtractTemplateDetails, CopyExtractTemplateEntityConfigXml, null);
        }
        
        public void CopyExtractTemplateAsync(string SourceExtractTemplateID, string NewExtractTemplateDetails, string CopyExtractTemplateEntityConfigXml, object userState) {
            if ((this.CopyExtractTemplateOperationCompleted == null)) {
                this.CopyExtractTemplateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyExtractTemplateOperationCompleted);
            }
            this.InvokeAsync("CopyExtractTemplate", new object[] {
                        SourceExtractTemplateID,
                        NewExtractTemplateDetails,
                        CopyExtractTemplateEntityConfigXml}, this.CopyExtractTemplateOperationCompleted, userState);
        }
        
        private void OnCopyExtractTemplateOperationCompleted(object arg) {
            if ((this.CopyExtractTemplateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyExtractTemplateCompleted(this, new CopyExtractTemplateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateAggregation", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateAggregation(ref string AggregationXML, out string AggregationID) {
            object[] results = this.Invoke("CreateAggregation", new object[] {
                        AggregationXML});
            AggregationXML = ((string)(results[1]));
            AggregationID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateAggregationAsync(string AggregationXML) {
            this.CreateAggregationAsync(AggregationXML, null);
        }
        
        public void CreateAggregationAsync(string AggregationXML, object userState) {
            if ((this.CreateAggregationOperationCompleted == null)) {
                this.CreateAggregationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateAggregationOperationCompleted);
            }
            this.InvokeAsync("CreateAggregation", new object[] {
                        AggregationXML}, this.CreateAggregationOperationCompleted, userState);
        }
        
        private void OnCreateAggregationOperationCompleted(object arg) {
            if ((this.CreateAggregationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateAggregationCompleted(this, new CreateAggregationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateAggregation", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateAggregation(ref string AggregationXML) {
            object[] results = this.Invoke("UpdateAggregation", new object[] {
                        AggregationXML});
            AggregationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateAggregationAsync(string AggregationXML) {
            this.UpdateAggregationAsync(AggregationXML, null);
        }
        
        public void UpdateAggregationAsync(string AggregationXML, object userState) {
            if ((this.UpdateAggregationOperationCompleted == null)) {
                this.UpdateAggregationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAggregationOperationCompleted);
            }
            this.InvokeAsync("UpdateAggregation", new object[] {
                        AggregationXML}, this.UpdateAggregationOperationCompleted, userState);
        }
        
        private void OnUpdateAggregationOperationCompleted(object arg) {
            if ((this.UpdateAggregationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAggregationCompleted(this, new UpdateAggregationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteAggregation", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteAggregation(ref string AggregationXML) {
            object[] results = this.Invoke("DeleteAggregation", new object[] {
                        AggregationXML});
            AggregationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteAggregationAsync(string AggregationXML) {
            this.DeleteAggregationAsync(AggregationXML, null);
        }
        
        public void DeleteAggregationAsync(string AggregationXML, object userState) {
            if ((this.DeleteAggregationOperationCompleted == null)) {
                this.DeleteAggregationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteAggregationOperationCompleted);
            }
            this.InvokeAsync("DeleteAggregation", new object[] {
                        AggregationXML}, this.DeleteAggregationOperationCompleted, userState);
        }
        
        private void OnDeleteAggregationOperationCompleted(object arg) {
            if ((this.DeleteAggregationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteAggregationCompleted(this, new DeleteAggregationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyAggregation", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopyAggregation(string SourceAggregationID, ref string NewAggregationDetails, string CopyAggregationEntityConfigXml, out string NewAggregationID) {
            object[] results = this.Invoke("CopyAggregation", new object[] {
                        SourceAggregationID,
                        NewAggregationDetails,
                        CopyAggregationEntityConfigXml});
            NewAggregationDetails = ((string)(results[1]));
            NewAggregationID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopyAggregationAsync(string SourceAggregationID, string NewAggregationDetails, string CopyAggregationEntityConfigXml) {
            this.CopyAggregationAsync(SourceAggregationID, NewAggregationDetails, CopyAggregationEntityConfigXml, null);
        }
        
        public void CopyAggregationAsync(string SourceAggregationID, string NewAggregationDetails, string CopyAggregationEntityConfigXml, object userState) {
            if ((this.CopyAggregationOperationCompleted == null)) {
                this.CopyAggregationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyAggregationOperationCompleted);
            }
            this.InvokeAsync("CopyAggregation", new object[] {
                        SourceAggregationID,
                        NewAggregationDetails,
                        CopyAggregationEntityConfigXml}, this.CopyAggregationOperationCompleted, userState);
        }
        
        private void OnCopyAggregationOperationCompleted(object arg) {
            if ((this.CopyAggregationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyAggregationCompleted(this, new CopyAggregationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateSegmentTree", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateSegmentTree(ref string SegmentTreeXML, out string SegmentTreeID) {
            object[] results = this.Invoke("CreateSegmentTree", new object[] {
                        SegmentTreeXML});
            SegmentTreeXML = ((string)(results[1]));
            SegmentTreeID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateSegmentTreeAsync(string SegmentTreeXML) {
            this.CreateSegmentTreeAsync(SegmentTreeXML, null);
        }
        
        public void CreateSegmentTreeAsync(string SegmentTreeXML, object userState) {
            if ((this.CreateSegmentTreeOperationCompleted == null)) {
                this.CreateSegmentTreeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSegmentTreeOperationCompleted);
            }
            this.InvokeAsync("CreateSegmentTree", new object[] {
                        SegmentTreeXML}, this.CreateSegmentTreeOperationCompleted, userState);
        }
        
        private void OnCreateSegmentTreeOperationCompleted(object arg) {
            if ((this.CreateSegmentTreeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSegmentTreeCompleted(this, new CreateSegmentTreeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateSegmentTree", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateSegmentTree(ref string SegmentTreeXML) {
            object[] results = this.Invoke("UpdateSegmentTree", new object[] {
                        SegmentTreeXML});
            SegmentTreeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateSegmentTreeAsync(string SegmentTreeXML) {
            this.UpdateSegmentTreeAsync(SegmentTreeXML, null);
        }
        
        public void UpdateSegmentTreeAsync(string SegmentTreeXML, object userState) {
            if ((this.UpdateSegmentTreeOperationCompleted == null)) {
                this.UpdateSegmentTreeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSegmentTreeOperationCompleted);
            }
            this.InvokeAsync("UpdateSegmentTree", new object[] {
                        SegmentTreeXML}, this.UpdateSegmentTreeOperationCompleted, userState);
        }
        
        private void OnUpdateSegmentTreeOperationCompleted(object arg) {
            if ((this.UpdateSegmentTreeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSegmentTreeCompleted(this, new UpdateSegmentTreeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteSegmentTree", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteSegmentTree(ref string SegmentTreeXML) {
            object[] results = this.Invoke("DeleteSegmentTree", new object[] {
                        SegmentTreeXML});
            SegmentTreeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteSegmentTreeAsync(string SegmentTreeXML) {
            this.DeleteSegmentTreeAsync(SegmentTreeXML, null);
        }
        
        public void DeleteSegmentTreeAsync(string SegmentTreeXML, object userState) {
            if ((this.DeleteSegmentTreeOperationCompleted == null)) {
                this.DeleteSegmentTreeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSegmentTreeOperationCompleted);
            }
            this.InvokeAsync("DeleteSegmentTree", new object[] {
                        SegmentTreeXML}, this.DeleteSegmentTreeOperationCompleted, userState);
        }
        
        private void OnDeleteSegmentTreeOperationCompleted(object arg) {
            if ((this.DeleteSegmentTreeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSegmentTreeCompleted(this, new DeleteSegmentTreeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopySegmentTree", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopySegmentTree(string SourceSegmentTreeID, ref string NewSegmentTreeDetails, string CopySegmentTreeEntityConfigXml, out string NewSegmentTreeID) {
            object[] results = this.Invoke("CopySegmentTree", new object[] {
                        SourceSegmentTreeID,
                        NewSegmentTreeDetails,
                        CopySegmentTreeEntityConfigXml});
            NewSegmentTreeDetails = ((string)(results[1]));
            NewSegmentTreeID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopySegmentTreeAsync(string SourceSegmentTreeID, string NewSegmentTreeDetails, string CopySegmentTreeEntityConfigXml) {
            this.CopySegmentTreeAsync(SourceSegmentTreeID, NewSegmentTreeDetails, CopySegmentTreeEntityConfigXml, null);
        }
        
        public void CopySegmentTreeAsync(string SourceSegmentTreeID, string NewSegmentTreeDetails, string CopySegmentTreeEntityConfigXml, object userState) {
            if ((this.CopySegmentTreeOperationCompleted == null)) {
                this.CopySegmentTreeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopySegmentTreeOperationCompleted);
            }
            this.InvokeAsync("CopySegmentTree", new object[] {
                        SourceSegmentTreeID,
                        NewSegmentTreeDetails,
                        CopySegmentTreeEntityConfigXml}, this.CopySegmentTreeOperationCompleted, userState);
        }
        
        private void OnCopySegmentTreeOperationCompleted(object arg) {
            if ((this.CopySegmentTreeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopySegmentTreeCompleted(this, new CopySegmentTreeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateScoreDefinition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateScoreDefinition(ref string ScoreDefinitionXML, out string ScoreDefinitionID) {
            object[] results = this.Invoke("CreateScoreDefinition", new object[] {
                        ScoreDefinitionXML});
            ScoreDefinitionXML = ((string)(results[1]));
            ScoreDefinitionID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateScoreDefinitionAsync(string ScoreDefinitionXML) {
            this.CreateScoreDefinitionAsync(ScoreDefinitionXML, null);
        }
        
        public void CreateScoreDefinitionAsync(string ScoreDefinitionXML, object userState) {
            if ((this.CreateScoreDefinitionOperationCompleted == null)) {
                this.CreateScoreDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateScoreDefinitionOperationCompleted);
            }
            this.InvokeAsync("CreateScoreDefinition", new object[] {
                        ScoreDefinitionXML}, this.CreateScoreDefinitionOperationCompleted, userState);
        }
        
        private void OnCreateScoreDefinitionOperationCompleted(object arg) {
            if ((this.CreateScoreDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateScoreDefinitionCompleted(this, new CreateScoreDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateScoreDefinition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateScoreDefinition(ref string ScoreDefinitionXML) {
            object[] results = this.Invoke("UpdateScoreDefinition", new object[] {
                        ScoreDefinitionXML});
            ScoreDefinitionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateScoreDefinitionAsync(string ScoreDefinitionXML) {
            this.UpdateScoreDefinitionAsync(ScoreDefinitionXML, null);
        }
        
        public void UpdateScoreDefinitionAsync(string ScoreDefinitionXML, object userState) {
            if ((this.UpdateScoreDefinitionOperationCompleted == null)) {
                this.UpdateScoreDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateScoreDefinitionOperationCompleted);
            }
            this.InvokeAsync("UpdateScoreDefinition", new object[] {
                        ScoreDefinitionXML}, this.UpdateScoreDefinitionOperationCompleted, userState);
        }
        
        private void OnUpdateScoreDefinitionOperationCompleted(object arg) {
            if ((this.UpdateScoreDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateScoreDefinitionCompleted(this, new UpdateScoreDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteScoreDefinition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteScoreDefinition(ref string ScoreDefinitionXML) {
            object[] results = this.Invoke("DeleteScoreDefinition", new object[] {
                        ScoreDefinitionXML});
            ScoreDefinitionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteScoreDefinitionAsync(string ScoreDefinitionXML) {
            this.DeleteScoreDefinitionAsync(ScoreDefinitionXML, null);
        }
        
        public void DeleteScoreDefinitionAsync(string ScoreDefinitionXML, object userState) {
            if ((this.DeleteScoreDefinitionOperationCompleted == null)) {
                this.DeleteScoreDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteScoreDefinitionOperationCompleted);
            }
            this.InvokeAsync("DeleteScoreDefinition", new object[] {
                        ScoreDefinitionXML}, this.DeleteScoreDefinitionOperationCompleted, userState);
        }
        
        private void OnDeleteScoreDefinitionOperationCompleted(object arg) {
            if ((this.DeleteScoreDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteScoreDefinitionCompleted(this, new DeleteScoreDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyScoreDefinition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopyScoreDefinition(string SourceScoreDefinitionID, ref string NewScoreDefinitionDetails, string CopyScoreDefinitionEntityConfigXml, out string NewScoreDefinitionID) {
            object[] results = this.Invoke("CopyScoreDefinition", new object[] {
                        SourceScoreDefinitionID,
                        NewScoreDefinitionDetails,
                        CopyScoreDefinitionEntityConfigXml});
            NewScoreDefinitionDetails = ((string)(results[1]));
            NewScoreDefinitionID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopyScoreDefinitionAsync(string SourceScoreDefinitionID, string NewScoreDefinitionDetails, string CopyScoreDefinitionEntityConfigXml) {
            this.CopyScoreDefinitionAsync(SourceScoreDefinitionID, NewScoreDefinitionDetails, CopyScoreDefinitionEntityConfigXml, null);
        }
        
        public void CopyScoreDefinitionAsync(string SourceScoreDefinitionID, string NewScoreDefinitionDetails, string CopyScoreDefinitionEntityConfigXml, object userState) {
            if ((this.CopyScoreDefinitionOperationCompleted == null)) {
                this.CopyScoreDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyScoreDefinitionOperationCompleted);
            }
            this.InvokeAsync("CopyScoreDefinition", new object[] {
                        SourceScoreDefinitionID,
                        NewScoreDefinitionDetails,
                        CopyScoreDefinitionEntityConfigXml}, this.CopyScoreDefinitionOperationCompleted, userState);
        }
        
        private void OnCopyScoreDefinitionOperationCompleted(object arg) {
            if ((this.CopyScoreDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyScoreDefinitionCompleted(this, new CopyScoreDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateScoreRuleDefinition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateScoreRuleDefinition(ref string ScoreRuleDefinitionXML, out string ScoreRuleDefinitionID) {
            object[] results = this.Invoke("CreateScoreRuleDefinition", new object[] {
                        ScoreRuleDefinitionXML});
            ScoreRuleDefinitionXML = ((string)(results[1]));
            ScoreRuleDefinitionID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CreateScoreRuleDefinitionAsync(string ScoreRuleDefinitionXML) {
            this.CreateScoreRuleDefinitionAsync(ScoreRuleDefinitionXML, null);
        }
        
        public void CreateScoreRuleDefinitionAsync(string ScoreRuleDefinitionXML, object userState) {
            if ((this.CreateScoreRuleDefinitionOperationCompleted == null)) {
                this.CreateScoreRuleDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateScoreRuleDefinitionOperationCompleted);
            }
            this.InvokeAsync("CreateScoreRuleDefinition", new object[] {
                        ScoreRuleDefinitionXML}, this.CreateScoreRuleDefinitionOperationCompleted, userState);
        }
        
        private void OnCreateScoreRuleDefinitionOperationCompleted(object arg) {
            if ((this.CreateScoreRuleDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateScoreRuleDefinitionCompleted(this, new CreateScoreRuleDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateScoreRuleDefinition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateScoreRuleDefinition(ref string ScoreRuleDefinitionXML) {
            object[] results = this.Invoke("UpdateScoreRuleDefinition", new object[] {
                        ScoreRuleDefinitionXML});
            ScoreRuleDefinitionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateScoreRuleDefinitionAsync(string ScoreRuleDefinitionXML) {
            this.UpdateScoreRuleDefinitionAsync(ScoreRuleDefinitionXML, null);
        }
        
        public void UpdateScoreRuleDefinitionAsync(string ScoreRuleDefinitionXML, object userState) {
            if ((this.UpdateScoreRuleDefinitionOperationCompleted == null)) {
                this.UpdateScoreRuleDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateScoreRuleDefinitionOperationCompleted);
            }
            this.InvokeAsync("UpdateScoreRuleDefinition", new object[] {
                        ScoreRuleDefinitionXML}, this.UpdateScoreRuleDefinitionOperationCompleted, userState);
        }
        
        private void OnUpdateScoreRuleDefinitionOperationCompleted(object arg) {
            if ((this.UpdateScoreRuleDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateScoreRuleDefinitionCompleted(this, new UpdateScoreRuleDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteScoreRuleDefinition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteScoreRuleDefinition(ref string ScoreRuleDefinitionXML) {
            object[] results = this.Invoke("DeleteScoreRuleDefinition", new object[] {
                        ScoreRuleDefinitionXML});
            ScoreRuleDefinitionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteScoreRuleDefinitionAsync(string ScoreRuleDefinitionXML) {
            this.DeleteScoreRuleDefinitionAsync(ScoreRuleDefinitionXML, null);
        }
        
        public void DeleteScoreRuleDefinitionAsync(string ScoreRuleDefinitionXML, object userState) {
            if ((this.DeleteScoreRuleDefinitionOperationCompleted == null)) {
                this.DeleteScoreRuleDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteScoreRuleDefinitionOperationCompleted);
            }
            this.InvokeAsync("DeleteScoreRuleDefinition", new object[] {
                        ScoreRuleDefinitionXML}, this.DeleteScoreRuleDefinitionOperationCompleted, userState);
        }
        
        private void OnDeleteScoreRuleDefinitionOperationCompleted(object arg) {
            if ((this.DeleteScoreRuleDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteScoreRuleDefinitionCompleted(this, new DeleteScoreRuleDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyScoreRuleDefinition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopyScoreRuleDefinition(string SourceScoreRuleDefinitionID, ref string NewScoreRuleDefinitionDetails, string CopyScoreRuleDefinitionEntityConfigXml, out string NewScoreRuleDefinitionID) {
            object[] results = this.Invoke("CopyScoreRuleDefinition", new object[] {
                        SourceScoreRuleDefinitionID,
                        NewScoreRuleDefinitionDetails,
                        CopyScoreRuleDefinitionEntityConfigXml});
            NewScoreRuleDefinitionDetails = ((string)(results[1]));
            NewScoreRuleDefinitionID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void CopyScoreRuleDefinitionAsync(string SourceScoreRuleDefinitionID, string NewScoreRuleDefinitionDetails, string CopyScoreRuleDefinitionEntityConfigXml) {
            this.CopyScoreRuleDefinitionAsync(SourceScoreRuleDefinitionID, NewScoreRuleDefinitionDetails, CopyScoreRuleDefinitionEntityConfigXml, null);
        }
        
        public void CopyScoreRuleDefinitionAsync(string SourceScoreRuleDefinitionID, string NewScoreRuleDefinitionDetails, string CopyScoreRuleDefinitionEntityConfigXml, object userState) {
            if ((this.CopyScoreRuleDefinitionOperationCompleted == null)) {
                this.CopyScoreRuleDefinitionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyScoreRuleDefinitionOperationCompleted);
            }
            this.InvokeAsync("CopyScoreRuleDefinition", new object[] {
                        SourceScoreRuleDefinitionID,
                        NewScoreRuleDefinitionDetails,
                        CopyScoreRuleDefinitionEntityConfigXml}, this.CopyScoreRuleDefinitionOperationCompleted, userState);
        }
        
        private void OnCopyScoreRuleDefinitionOperationCompleted(object arg) {
            if ((this.CopyScoreRuleDefinitionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyScoreRuleDefinitionCompleted(this, new CopyScoreRuleDefinitionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
