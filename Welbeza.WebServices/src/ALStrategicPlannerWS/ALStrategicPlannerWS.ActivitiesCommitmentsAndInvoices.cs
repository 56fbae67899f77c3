namespace Welbeza.WebServices.ALStrategicPlannerWS {

    /// <remarks/>
    public partial class ALStrategicPlannerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private void OnDeleteMarketingActivityOperationCompleted(object arg) {
            if ((this.DeleteMarketingActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteMarketingActivityCompleted(this, new DeleteMarketingActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetMarketingActivity", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMarketingActivity(ulong MarketingActivityID, string ActivityAttributesXML, string AssociationXML, out string ReturnActivityDetailsXML) {
            object[] results = this.Invoke("GetMarketingActivity", new object[] {
                        MarketingActivityID,
                        ActivityAttributesXML,
                        AssociationXML});
            ReturnActivityDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void GetMarketingActivityAsync(ulong MarketingActivityID, string ActivityAttributesXML, string AssociationXML) {
            this.GetMarketingActivityAsync(MarketingActivityID, ActivityAttributesXML, AssociationXML, null);
        }

        /// <remarks/>
        public void GetMarketingActivityAsync(ulong MarketingActivityID, string ActivityAttributesXML, string AssociationXML, object userState) {
            if ((this.GetMarketingActivityOperationCompleted == null)) {
                this.GetMarketingActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMarketingActivityOperationCompleted);
            }
            this.InvokeAsync("GetMarketingActivity", new object[] {
                        MarketingActivityID,
                        ActivityAttributesXML,
                        AssociationXML}, this.GetMarketingActivityOperationCompleted, userState);
        }
        
        private void OnGetMarketingActivityOperationCompleted(object arg) {
            if ((this.GetMarketingActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMarketingActivityCompleted(this, new GetMarketingActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetMarketingActivity_ATSBreakup", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMarketingActivity_ATSBreakup(string SearchXML, ref string ReturnActivityXML) {
            object[] results = this.Invoke("GetMarketingActivity_ATSBreakup", new object[] {
                        SearchXML,
                        ReturnActivityXML});
            ReturnActivityXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetMarketingActivity_ATSBreakupAsync(string SearchXML, string ReturnActivityXML) {
            this.GetMarketingActivity_ATSBreakupAsync(SearchXML, ReturnActivityXML, null);
        }

        /// <remarks/>
        public void GetMarketingActivity_ATSBreakupAsync(string SearchXML, string ReturnActivityXML, object userState) {
            if ((this.GetMarketingActivity_ATSBreakupOperationCompleted == null)) {
                this.GetMarketingActivity_ATSBreakupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMarketingActivity_ATSBreakupOperationCompleted);
            }
            this.InvokeAsync("GetMarketingActivity_ATSBreakup", new object[] {
                        SearchXML,
                        ReturnActivityXML}, this.GetMarketingActivity_ATSBreakupOperationCompleted, userState);
        }
        
        private void OnGetMarketingActivity_ATSBreakupOperationCompleted(object arg) {
            if ((this.GetMarketingActivity_ATSBreakupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMarketingActivity_ATSBreakupCompleted(this, new GetMarketingActivity_ATSBreakupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetMarketingActivityList", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetMarketingActivityList(string InputFilterXML, string ActivityAttributesXML, string AssociationXML, out string ReturnActivityListXML) {
            object[] results = this.Invoke("GetMarketingActivityList", new object[] {
                        InputFilterXML,
                        ActivityAttributesXML,
                        AssociationXML});
            ReturnActivityListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetMarketingActivityListAsync(string InputFilterXML, string ActivityAttributesXML, string AssociationXML) {
            this.GetMarketingActivityListAsync(InputFilterXML, ActivityAttributesXML, AssociationXML, null);
        }

        /// <remarks/>
        public void GetMarketingActivityListAsync(string InputFilterXML, string ActivityAttributesXML, string AssociationXML, object userState) {
            if ((this.GetMarketingActivityListOperationCompleted == null)) {
                this.GetMarketingActivityListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMarketingActivityListOperationCompleted);
            }
            this.InvokeAsync("GetMarketingActivityList", new object[] {
                        InputFilterXML,
                        ActivityAttributesXML,
                        AssociationXML}, this.GetMarketingActivityListOperationCompleted, userState);
        }
        
        private void OnGetMarketingActivityListOperationCompleted(object arg) {
            if ((this.GetMarketingActivityListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMarketingActivityListCompleted(this, new GetMarketingActivityListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateMarketingActivity", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateMarketingActivity(ref string MarketingActivityXML) {
            object[] results = this.Invoke("UpdateMarketingActivity", new object[] {
                        MarketingActivityXML});
            MarketingActivityXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateMarketingActivityAsync(string MarketingActivityXML) {
            this.UpdateMarketingActivityAsync(MarketingActivityXML, null);
        }

        /// <remarks/>
        public void UpdateMarketingActivityAsync(string MarketingActivityXML, object userState) {
            if ((this.UpdateMarketingActivityOperationCompleted == null)) {
                this.UpdateMarketingActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateMarketingActivityOperationCompleted);
            }
            this.InvokeAsync("UpdateMarketingActivity", new object[] {
                        MarketingActivityXML}, this.UpdateMarketingActivityOperationCompleted, userState);
        }
        
        private void OnUpdateMarketingActivityOperationCompleted(object arg) {
            if ((this.UpdateMarketingActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateMarketingActivityCompleted(this, new UpdateMarketingActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/MoveActivity", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string MoveActivity(string ActivityID, string DestParentID, string ActivityLevel, string MoveInfoXML) {
            object[] results = this.Invoke("MoveActivity", new object[] {
                        ActivityID,
                        DestParentID,
                        ActivityLevel,
                        MoveInfoXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void MoveActivityAsync(string ActivityID, string DestParentID, string ActivityLevel, string MoveInfoXML) {
            this.MoveActivityAsync(ActivityID, DestParentID, ActivityLevel, MoveInfoXML, null);
        }

        /// <remarks/>
        public void MoveActivityAsync(string ActivityID, string DestParentID, string ActivityLevel, string MoveInfoXML, object userState) {
            if ((this.MoveActivityOperationCompleted == null)) {
                this.MoveActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMoveActivityOperationCompleted);
            }
            this.InvokeAsync("MoveActivity", new object[] {
                        ActivityID,
                        DestParentID,
                        ActivityLevel,
                        MoveInfoXML}, this.MoveActivityOperationCompleted, userState);
        }
        
        private void OnMoveActivityOperationCompleted(object arg) {
            if ((this.MoveActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MoveActivityCompleted(this, new MoveActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ReleaseUnusedMoney", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReleaseUnusedMoney(ref string MarketingActivityXML) {
            object[] results = this.Invoke("ReleaseUnusedMoney", new object[] {
                        MarketingActivityXML});
            MarketingActivityXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReleaseUnusedMoneyAsync(string MarketingActivityXML) {
            this.ReleaseUnusedMoneyAsync(MarketingActivityXML, null);
        }

        /// <remarks/>
        public void ReleaseUnusedMoneyAsync(string MarketingActivityXML, object userState) {
            if ((this.ReleaseUnusedMoneyOperationCompleted == null)) {
                this.ReleaseUnusedMoneyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReleaseUnusedMoneyOperationCompleted);
            }
            this.InvokeAsync("ReleaseUnusedMoney", new object[] {
                        MarketingActivityXML}, this.ReleaseUnusedMoneyOperationCompleted, userState);
        }
        
        private void OnReleaseUnusedMoneyOperationCompleted(object arg) {
            if ((this.ReleaseUnusedMoneyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReleaseUnusedMoneyCompleted(this, new ReleaseUnusedMoneyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateCommitment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateCommitment(ref string CommitmentXML) {
            object[] results = this.Invoke("CreateCommitment", new object[] {
                        CommitmentXML});
            CommitmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateCommitmentAsync(string CommitmentXML) {
            this.CreateCommitmentAsync(CommitmentXML, null);
        }

        /// <remarks/>
        public void CreateCommitmentAsync(string CommitmentXML, object userState) {
            if ((this.CreateCommitmentOperationCompleted == null)) {
                this.CreateCommitmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateCommitmentOperationCompleted);
            }
            this.InvokeAsync("CreateCommitment", new object[] {
                        CommitmentXML}, this.CreateCommitmentOperationCompleted, userState);
        }
        
        private void OnCreateCommitmentOperationCompleted(object arg) {
            if ((this.CreateCommitmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateCommitmentCompleted(this, new CreateCommitmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteCommitment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteCommitment(ulong CommitmentID) {
            object[] results = this.Invoke("DeleteCommitment", new object[] {
                        CommitmentID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteCommitmentAsync(ulong CommitmentID) {
            this.DeleteCommitmentAsync(CommitmentID, null);
        }

        /// <remarks/>
        public void DeleteCommitmentAsync(ulong CommitmentID, object userState) {
            if ((this.DeleteCommitmentOperationCompleted == null)) {
                this.DeleteCommitmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCommitmentOperationCompleted);
            }
            this.InvokeAsync("DeleteCommitment", new object[] {
                        CommitmentID}, this.DeleteCommitmentOperationCompleted, userState);
        }
        
        private void OnDeleteCommitmentOperationCompleted(object arg) {
            if ((this.DeleteCommitmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCommitmentCompleted(this, new DeleteCommitmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetCommitment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCommitment(ulong SourceEntityID, string CommitmentAttributesXML, string AssociationXML, out string ReturnCommitmentDetailsXML) {
            object[] results = this.Invoke("GetCommitment", new object[] {
                        SourceEntityID,
                        CommitmentAttributesXML,
                        AssociationXML});
            ReturnCommitmentDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCommitmentAsync(ulong SourceEntityID, string CommitmentAttributesXML, string AssociationXML) {
            this.GetCommitmentAsync(SourceEntityID, CommitmentAttributesXML, AssociationXML, null);
        }

        /// <remarks/>
        public void GetCommitmentAsync(ulong SourceEntityID, string CommitmentAttributesXML, string AssociationXML, object userState) {
            if ((this.GetCommitmentOperationCompleted == null)) {
                this.GetCommitmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCommitmentOperationCompleted);
            }
            this.InvokeAsync("GetCommitment", new object[] {
                        SourceEntityID,
                        CommitmentAttributesXML,
                        AssociationXML}, this.GetCommitmentOperationCompleted, userState);
        }
        
        private void OnGetCommitmentOperationCompleted(object arg) {
            if ((this.GetCommitmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCommitmentCompleted(this, new GetCommitmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetCommitmentList", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCommitmentList(string InputFilterXML, string CommitmentAttributesXML, string AssociationXML, out string ReturnCommitmentListXML) {
            object[] results = this.Invoke("GetCommitmentList", new object[] {
                        InputFilterXML,
                        CommitmentAttributesXML,
                        AssociationXML});
            ReturnCommitmentListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCommitmentListAsync(string InputFilterXML, string CommitmentAttributesXML, string AssociationXML) {
            this.GetCommitmentListAsync(InputFilterXML, CommitmentAttributesXML, AssociationXML, null);
        }

        /// <remarks/>
        public void GetCommitmentListAsync(string InputFilterXML, string CommitmentAttributesXML, string AssociationXML, object userState) {
            if ((this.GetCommitmentListOperationCompleted == null)) {
                this.GetCommitmentListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCommitmentListOperationCompleted);
            }
            this.InvokeAsync("GetCommitmentList", new object[] {
                        InputFilterXML,
                        CommitmentAttributesXML,
                        AssociationXML}, this.GetCommitmentListOperationCompleted, userState);
        }
        
        private void OnGetCommitmentListOperationCompleted(object arg) {
            if ((this.GetCommitmentListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCommitmentListCompleted(this, new GetCommitmentListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateCommitment", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateCommitment(ref string CommitmentXML) {
            object[] results = this.Invoke("UpdateCommitment", new object[] {
                        CommitmentXML});
            CommitmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCommitmentAsync(string CommitmentXML) {
            this.UpdateCommitmentAsync(CommitmentXML, null);
        }

        /// <remarks/>
        public void UpdateCommitmentAsync(string CommitmentXML, object userState) {
            if ((this.UpdateCommitmentOperationCompleted == null)) {
                this.UpdateCommitmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateCommitmentOperationCompleted);
            }
            this.InvokeAsync("UpdateCommitment", new object[] {
                        CommitmentXML}, this.UpdateCommitmentOperationCompleted, userState);
        }
        
        private void OnUpdateCommitmentOperationCompleted(object arg) {
            if ((this.UpdateCommitmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateCommitmentCompleted(this, new UpdateCommitmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/MarkCommitmentAsVoid", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string MarkCommitmentAsVoid(string CommitmentXML) {
            object[] results = this.Invoke("MarkCommitmentAsVoid", new object[] {
                        CommitmentXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void MarkCommitmentAsVoidAsync(string CommitmentXML) {
            this.MarkCommitmentAsVoidAsync(CommitmentXML, null);
        }

        /// <remarks/>
        public void MarkCommitmentAsVoidAsync(string CommitmentXML, object userState) {
            if ((this.MarkCommitmentAsVoidOperationCompleted == null)) {
                this.MarkCommitmentAsVoidOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMarkCommitmentAsVoidOperationCompleted);
            }
            this.InvokeAsync("MarkCommitmentAsVoid", new object[] {
                        CommitmentXML}, this.MarkCommitmentAsVoidOperationCompleted, userState);
        }
        
        private void OnMarkCommitmentAsVoidOperationCompleted(object arg) {
            if ((this.MarkCommitmentAsVoidCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MarkCommitmentAsVoidCompleted(this, new MarkCommitmentAsVoidCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateCommitmentFields", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateCommitmentFields(ref string CommitmentXML) {
            object[] results = this.Invoke("UpdateCommitmentFields", new object[] {
                        CommitmentXML});
            CommitmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCommitmentFieldsAsync(string CommitmentXML) {
            this.UpdateCommitmentFieldsAsync(CommitmentXML, null);
        }

        /// <remarks/>
        public void UpdateCommitmentFieldsAsync(string CommitmentXML, object userState) {
            if ((this.UpdateCommitmentFieldsOperationCompleted == null)) {
                this.UpdateCommitmentFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateCommitmentFieldsOperationCompleted);
            }
            this.InvokeAsync("UpdateCommitmentFields", new object[] {
                        CommitmentXML}, this.UpdateCommitmentFieldsOperationCompleted, userState);
        }
        
        private void OnUpdateCommitmentFieldsOperationCompleted(object arg) {
            if ((this.UpdateCommitmentFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateCommitmentFieldsCompleted(this, new UpdateCommitmentFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateInvoice", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateInvoice(ref string InvoiceXML, string ConfigXML) {
            object[] results = this.Invoke("CreateInvoice", new object[] {
                        InvoiceXML,
                        ConfigXML});
            InvoiceXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateInvoiceAsync(string InvoiceXML, string ConfigXML) {
            this.CreateInvoiceAsync(InvoiceXML, ConfigXML, null);
        }

        /// <remarks/>
        public void CreateInvoiceAsync(string InvoiceXML, string ConfigXML, object userState) {
            if ((this.CreateInvoiceOperationCompleted == null)) {
                this.CreateInvoiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateInvoiceOperationCompleted);
            }
            this.InvokeAsync("CreateInvoice", new object[] {
                        InvoiceXML,
                        ConfigXML}, this.CreateInvoiceOperationCompleted, userState);
        }
        
        private void OnCreateInvoiceOperationCompleted(object arg) {
            if ((this.CreateInvoiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateInvoiceCompleted(this, new CreateInvoiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteInvoice", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteInvoice(ulong InvoiceID) {
            object[] results = this.Invoke("DeleteInvoice", new object[] {
                        InvoiceID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteInvoiceAsync(ulong InvoiceID) {
            this.DeleteInvoiceAsync(InvoiceID, null);
        }

        /// <remarks/>
        public void DeleteInvoiceAsync(ulong InvoiceID, object userState) {
            if ((this.DeleteInvoiceOperationCompleted == null)) {
                this.DeleteInvoiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteInvoiceOperationCompleted);
            }
            this.InvokeAsync("DeleteInvoice", new object[] {
                        InvoiceID}, this.DeleteInvoiceOperationCompleted, userState);
        }
        
        private void OnDeleteInvoiceOperationCompleted(object arg) {
            if ((this.DeleteInvoiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteInvoiceCompleted(this, new DeleteInvoiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetInvoice", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetInvoice(ulong SourceEntityID, string InvoiceAttributesXML, string AssociationXML, out string ReturnInvoiceDetailsXML) {
            object[] results = this.Invoke("GetInvoice", new object[] {
                        SourceEntityID,
                        InvoiceAttributesXML,
                        AssociationXML});
            ReturnInvoiceDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetInvoiceAsync(ulong SourceEntityID, string InvoiceAttributesXML, string AssociationXML) {
            this.GetInvoiceAsync(SourceEntityID, InvoiceAttributesXML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetInvoiceAsync(ulong SourceEntityID, string InvoiceAttributesXML, string AssociationXML, object userState) {
            if ((this.GetInvoiceOperationCompleted == null)) {
                this.GetInvoiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetInvoiceOperationCompleted);
            }
            this.InvokeAsync("GetInvoice", new object[] {
                        SourceEntityID,
                        InvoiceAttributesXML,
                        AssociationXML}, this.GetInvoiceOperationCompleted, userState);
        }
    }
}
