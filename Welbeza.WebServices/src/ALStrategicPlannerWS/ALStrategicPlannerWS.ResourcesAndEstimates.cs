namespace Welbeza.WebServices.ALStrategicPlannerWS {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class ALStrategicPlannerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public void CreatePlanSandboxForMultiYearActivitiesAsync(string ConfigurationXML, string ParamXML, object userState) {
            if ((this.CreatePlanSandboxForMultiYearActivitiesOperationCompleted == null)) {
                this.CreatePlanSandboxForMultiYearActivitiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreatePlanSandboxForMultiYearActivitiesOperationCompleted);
            }
            this.InvokeAsync("CreatePlanSandboxForMultiYearActivities", new object[] {
                        ConfigurationXML,
                        ParamXML}, this.CreatePlanSandboxForMultiYearActivitiesOperationCompleted, userState);
        }
        
        private void OnCreatePlanSandboxForMultiYearActivitiesOperationCompleted(object arg) {
            if ((this.CreatePlanSandboxForMultiYearActivitiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreatePlanSandboxForMultiYearActivitiesCompleted(this, new CreatePlanSandboxForMultiYearActivitiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/AlignMarketingActivities", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AlignMarketingActivities(string SandboxPlanXML, ulong NextFiscalYearPlanID) {
            object[] results = this.Invoke("AlignMarketingActivities", new object[] {
                        SandboxPlanXML,
                        NextFiscalYearPlanID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AlignMarketingActivitiesAsync(string SandboxPlanXML, ulong NextFiscalYearPlanID) {
            this.AlignMarketingActivitiesAsync(SandboxPlanXML, NextFiscalYearPlanID, null);
        }
        
        /// <remarks/>
        public void AlignMarketingActivitiesAsync(string SandboxPlanXML, ulong NextFiscalYearPlanID, object userState) {
            if ((this.AlignMarketingActivitiesOperationCompleted == null)) {
                this.AlignMarketingActivitiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAlignMarketingActivitiesOperationCompleted);
            }
            this.InvokeAsync("AlignMarketingActivities", new object[] {
                        SandboxPlanXML,
                        NextFiscalYearPlanID}, this.AlignMarketingActivitiesOperationCompleted, userState);
        }
        
        private void OnAlignMarketingActivitiesOperationCompleted(object arg) {
            if ((this.AlignMarketingActivitiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AlignMarketingActivitiesCompleted(this, new AlignMarketingActivitiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/AllocateResources", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AllocateResources(string AllocationXML) {
            object[] results = this.Invoke("AllocateResources", new object[] {
                        AllocationXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AllocateResourcesAsync(string AllocationXML) {
            this.AllocateResourcesAsync(AllocationXML, null);
        }
        
        /// <remarks/>
        public void AllocateResourcesAsync(string AllocationXML, object userState) {
            if ((this.AllocateResourcesOperationCompleted == null)) {
                this.AllocateResourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAllocateResourcesOperationCompleted);
            }
            this.InvokeAsync("AllocateResources", new object[] {
                        AllocationXML}, this.AllocateResourcesOperationCompleted, userState);
        }
        
        private void OnAllocateResourcesOperationCompleted(object arg) {
            if ((this.AllocateResourcesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AllocateResourcesCompleted(this, new AllocateResourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteResources", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteResources(string str_SelectedIDs, string str_MAID) {
            object[] results = this.Invoke("DeleteResources", new object[] {
                        str_SelectedIDs,
                        str_MAID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteResourcesAsync(string str_SelectedIDs, string str_MAID) {
            this.DeleteResourcesAsync(str_SelectedIDs, str_MAID, null);
        }
        
        /// <remarks/>
        public void DeleteResourcesAsync(string str_SelectedIDs, string str_MAID, object userState) {
            if ((this.DeleteResourcesOperationCompleted == null)) {
                this.DeleteResourcesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteResourcesOperationCompleted);
            }
            this.InvokeAsync("DeleteResources", new object[] {
                        str_SelectedIDs,
                        str_MAID}, this.DeleteResourcesOperationCompleted, userState);
        }
        
        private void OnDeleteResourcesOperationCompleted(object arg) {
            if ((this.DeleteResourcesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteResourcesCompleted(this, new DeleteResourcesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateAllocation", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateAllocation(string AllocationCollectionXML) {
            object[] results = this.Invoke("UpdateAllocation", new object[] {
                        AllocationCollectionXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateAllocationAsync(string AllocationCollectionXML) {
            this.UpdateAllocationAsync(AllocationCollectionXML, null);
        }
        
        /// <remarks/>
        public void UpdateAllocationAsync(string AllocationCollectionXML, object userState) {
            if ((this.UpdateAllocationOperationCompleted == null)) {
                this.UpdateAllocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAllocationOperationCompleted);
            }
            this.InvokeAsync("UpdateAllocation", new object[] {
                        AllocationCollectionXML}, this.UpdateAllocationOperationCompleted, userState);
        }
        
        private void OnUpdateAllocationOperationCompleted(object arg) {
            if ((this.UpdateAllocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAllocationCompleted(this, new UpdateAllocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateEstimate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateEstimate(ref string EstimateXML) {
            object[] results = this.Invoke("CreateEstimate", new object[] {
                        EstimateXML});
            EstimateXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateEstimateAsync(string EstimateXML) {
            this.CreateEstimateAsync(EstimateXML, null);
        }
        
        /// <remarks/>
        public void CreateEstimateAsync(string EstimateXML, object userState) {
            if ((this.CreateEstimateOperationCompleted == null)) {
                this.CreateEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateEstimateOperationCompleted);
            }
            this.InvokeAsync("CreateEstimate", new object[] {
                        EstimateXML}, this.CreateEstimateOperationCompleted, userState);
        }
        
        private void OnCreateEstimateOperationCompleted(object arg) {
            if ((this.CreateEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateEstimateCompleted(this, new CreateEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateEstimate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateEstimate(ref string EstimateXML) {
            object[] results = this.Invoke("UpdateEstimate", new object[] {
                        EstimateXML});
            EstimateXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateEstimateAsync(string EstimateXML) {
            this.UpdateEstimateAsync(EstimateXML, null);
        }
        
        /// <remarks/>
        public void UpdateEstimateAsync(string EstimateXML, object userState) {
            if ((this.UpdateEstimateOperationCompleted == null)) {
                this.UpdateEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateEstimateOperationCompleted);
            }
            this.InvokeAsync("UpdateEstimate", new object[] {
                        EstimateXML}, this.UpdateEstimateOperationCompleted, userState);
        }
        
        private void OnUpdateEstimateOperationCompleted(object arg) {
            if ((this.UpdateEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateEstimateCompleted(this, new UpdateEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteEstimates", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteEstimates(string CommaSeparatedEstimateIDs) {
            object[] results = this.Invoke("DeleteEstimates", new object[] {
                        CommaSeparatedEstimateIDs});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteEstimatesAsync(string CommaSeparatedEstimateIDs) {
            this.DeleteEstimatesAsync(CommaSeparatedEstimateIDs, null);
        }
        
        /// <remarks/>
        public void DeleteEstimatesAsync(string CommaSeparatedEstimateIDs, object userState) {
            if ((this.DeleteEstimatesOperationCompleted == null)) {
                this.DeleteEstimatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteEstimatesOperationCompleted);
            }
            this.InvokeAsync("DeleteEstimates", new object[] {
                        CommaSeparatedEstimateIDs}, this.DeleteEstimatesOperationCompleted, userState);
        }
        
        private void OnDeleteEstimatesOperationCompleted(object arg) {
            if ((this.DeleteEstimatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteEstimatesCompleted(this, new DeleteEstimatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteEstimate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteEstimate(ulong EstimateID) {
            object[] results = this.Invoke("DeleteEstimate", new object[] {
                        EstimateID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteEstimateAsync(ulong EstimateID) {
            this.DeleteEstimateAsync(EstimateID, null);
        }
        
        /// <remarks/>
        public void DeleteEstimateAsync(ulong EstimateID, object userState) {
            if ((this.DeleteEstimateOperationCompleted == null)) {
                this.DeleteEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteEstimateOperationCompleted);
            }
            this.InvokeAsync("DeleteEstimate", new object[] {
                        EstimateID}, this.DeleteEstimateOperationCompleted, userState);
        }
        
        private void OnDeleteEstimateOperationCompleted(object arg) {
            if ((this.DeleteEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteEstimateCompleted(this, new DeleteEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateEstimateVersion", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateEstimateVersion(string EstimateID, string Comments, string EstimateStatus) {
            object[] results = this.Invoke("CreateEstimateVersion", new object[] {
                        EstimateID,
                        Comments,
                        EstimateStatus});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateEstimateVersionAsync(string EstimateID, string Comments, string EstimateStatus) {
            this.CreateEstimateVersionAsync(EstimateID, Comments, EstimateStatus, null);
        }
        
        /// <remarks/>
        public void CreateEstimateVersionAsync(string EstimateID, string Comments, string EstimateStatus, object userState) {
            if ((this.CreateEstimateVersionOperationCompleted == null)) {
                this.CreateEstimateVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateEstimateVersionOperationCompleted);
            }
            this.InvokeAsync("CreateEstimateVersion", new object[] {
                        EstimateID,
                        Comments,
                        EstimateStatus}, this.CreateEstimateVersionOperationCompleted, userState);
        }
        
        private void OnCreateEstimateVersionOperationCompleted(object arg) {
            if ((this.CreateEstimateVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateEstimateVersionCompleted(this, new CreateEstimateVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyEstimates", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CopyEstimates(string str_UpdatedValuesXMLFilePath, string CommaSeparatedEstimateIDs, string EstimateIDListforNewRates, bool b_AutoEstimateNumber, bool b_AutoWorkitemNumber) {
            object[] results = this.Invoke("CopyEstimates", new object[] {
                        str_UpdatedValuesXMLFilePath,
                        CommaSeparatedEstimateIDs,
                        EstimateIDListforNewRates,
                        b_AutoEstimateNumber,
                        b_AutoWorkitemNumber});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CopyEstimatesAsync(string str_UpdatedValuesXMLFilePath, string CommaSeparatedEstimateIDs, string EstimateIDListforNewRates, bool b_AutoEstimateNumber, bool b_AutoWorkitemNumber) {
            this.CopyEstimatesAsync(str_UpdatedValuesXMLFilePath, CommaSeparatedEstimateIDs, EstimateIDListforNewRates, b_AutoEstimateNumber, b_AutoWorkitemNumber, null);
        }
        
        /// <remarks/>
        public void CopyEstimatesAsync(string str_UpdatedValuesXMLFilePath, string CommaSeparatedEstimateIDs, string EstimateIDListforNewRates, bool b_AutoEstimateNumber, bool b_AutoWorkitemNumber, object userState) {
            if ((this.CopyEstimatesOperationCompleted == null)) {
                this.CopyEstimatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyEstimatesOperationCompleted);
            }
            this.InvokeAsync("CopyEstimates", new object[] {
                        str_UpdatedValuesXMLFilePath,
                        CommaSeparatedEstimateIDs,
                        EstimateIDListforNewRates,
                        b_AutoEstimateNumber,
                        b_AutoWorkitemNumber}, this.CopyEstimatesOperationCompleted, userState);
        }
        
        private void OnCopyEstimatesOperationCompleted(object arg) {
            if ((this.CopyEstimatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyEstimatesCompleted(this, new CopyEstimatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetApprovalTypes", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetApprovalTypes(string PackageName, out string ApprovalTypeList) {
            object[] results = this.Invoke("GetApprovalTypes", new object[] {
                        PackageName});
            ApprovalTypeList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetApprovalTypesAsync(string PackageName) {
            this.GetApprovalTypesAsync(PackageName, null);
        }
        
        /// <remarks/>
        public void GetApprovalTypesAsync(string PackageName, object userState) {
            if ((this.GetApprovalTypesOperationCompleted == null)) {
                this.GetApprovalTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetApprovalTypesOperationCompleted);
            }
            this.InvokeAsync("GetApprovalTypes", new object[] {
                        PackageName}, this.GetApprovalTypesOperationCompleted, userState);
        }
        
        private void OnGetApprovalTypesOperationCompleted(object arg) {
            if ((this.GetApprovalTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetApprovalTypesCompleted(this, new GetApprovalTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/AssociateProcessWithParent", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AssociateProcessWithParent(string InputXML, string ParentProcessID, string ProcessID, string ListOfPredecessors, bool CalculateTimeLine) {
            object[] results = this.Invoke("AssociateProcessWithParent", new object[] {
                        InputXML,
                        ParentProcessID,
                        ProcessID,
                        ListOfPredecessors,
                        CalculateTimeLine});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AssociateProcessWithParentAsync(string InputXML, string ParentProcessID, string ProcessID, string ListOfPredecessors, bool CalculateTimeLine) {
            this.AssociateProcessWithParentAsync(InputXML, ParentProcessID, ProcessID, ListOfPredecessors, CalculateTimeLine, null);
        }
        
        /// <remarks/>
        public void AssociateProcessWithParentAsync(string InputXML, string ParentProcessID, string ProcessID, string ListOfPredecessors, bool CalculateTimeLine, object userState) {
            if ((this.AssociateProcessWithParentOperationCompleted == null)) {
                this.AssociateProcessWithParentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAssociateProcessWithParentOperationCompleted);
            }
            this.InvokeAsync("AssociateProcessWithParent", new object[] {
                        InputXML,
                        ParentProcessID,
                        ProcessID,
                        ListOfPredecessors,
                        CalculateTimeLine}, this.AssociateProcessWithParentOperationCompleted, userState);
        }
        
        private void OnAssociateProcessWithParentOperationCompleted(object arg) {
            if ((this.AssociateProcessWithParentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AssociateProcessWithParentCompleted(this, new AssociateProcessWithParentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ApplyNewRateCard", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ApplyNewRateCard(string CommaSeparatedWorkItemIDs) {
            object[] results = this.Invoke("ApplyNewRateCard", new object[] {
                        CommaSeparatedWorkItemIDs});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ApplyNewRateCardAsync(string CommaSeparatedWorkItemIDs) {
            this.ApplyNewRateCardAsync(CommaSeparatedWorkItemIDs, null);
        }
        
        /// <remarks/>
        public void ApplyNewRateCardAsync(string CommaSeparatedWorkItemIDs, object userState) {
            if ((this.ApplyNewRateCardOperationCompleted == null)) {
                this.ApplyNewRateCardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyNewRateCardOperationCompleted);
            }
            this.InvokeAsync("ApplyNewRateCard", new object[] {
                        CommaSeparatedWorkItemIDs}, this.ApplyNewRateCardOperationCompleted, userState);
        }
        
        private void OnApplyNewRateCardOperationCompleted(object arg) {
            if ((this.ApplyNewRateCardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyNewRateCardCompleted(this, new ApplyNewRateCardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/setExpireEstimates", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string setExpireEstimates(string str_EstimatesToExpire) {
            object[] results = this.Invoke("setExpireEstimates", new object[] {
                        str_EstimatesToExpire});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void setExpireEstimatesAsync(string str_EstimatesToExpire) {
            this.setExpireEstimatesAsync(str_EstimatesToExpire, null);
        }
        
        /// <remarks/>
        public void setExpireEstimatesAsync(string str_EstimatesToExpire, object userState) {
            if ((this.setExpireEstimatesOperationCompleted == null)) {
                this.setExpireEstimatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetExpireEstimatesOperationCompleted);
            }
            this.InvokeAsync("setExpireEstimates", new object[] {
                        str_EstimatesToExpire}, this.setExpireEstimatesOperationCompleted, userState);
        }
        
        private void OnsetExpireEstimatesOperationCompleted(object arg) {
            if ((this.setExpireEstimatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setExpireEstimatesCompleted(this, new setExpireEstimatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SendNotificationForRevisedEstimates", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendNotificationForRevisedEstimates(string str_EstimateID) {
            object[] results = this.Invoke("SendNotificationForRevisedEstimates", new object[] {
                        str_EstimateID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendNotificationForRevisedEstimatesAsync(string str_EstimateID) {
            this.SendNotificationForRevisedEstimatesAsync(str_EstimateID, null);
        }
        
        /// <remarks/>
        public void SendNotificationForRevisedEstimatesAsync(string str_EstimateID, object userState) {
            if ((this.SendNotificationForRevisedEstimatesOperationCompleted == null)) {
                this.SendNotificationForRevisedEstimatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendNotificationForRevisedEstimatesOperationCompleted);
            }
            this.InvokeAsync("SendNotificationForRevisedEstimates", new object[] {
                        str_EstimateID}, this.SendNotificationForRevisedEstimatesOperationCompleted, userState);
        }
        
        private void OnSendNotificationForRevisedEstimatesOperationCompleted(object arg) {
            if ((this.SendNotificationForRevisedEstimatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendNotificationForRevisedEstimatesCompleted(this, new SendNotificationForRevisedEstimatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateWorkItem", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateWorkItem(ref string WorkItemXML) {
            object[] results = this.Invoke("CreateWorkItem", new object[] {
                        WorkItemXML});
            WorkItemXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateWorkItemAsync(string WorkItemXML) {
            this.CreateWorkItemAsync(WorkItemXML, null);
        }
        
        /// <remarks/>
        public void CreateWorkItemAsync(string WorkItemXML, object userState) {
            if ((this.CreateWorkItemOperationCompleted == null)) {
                this.CreateWorkItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateWorkItemOperationCompleted);
            }
            this.InvokeAsync("CreateWorkItem", new object[] {
                        WorkItemXML}, this.CreateWorkItemOperationCompleted, userState);
        }
    }
}
