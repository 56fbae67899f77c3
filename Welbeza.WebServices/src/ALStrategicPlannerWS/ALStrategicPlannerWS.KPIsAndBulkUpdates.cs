namespace Welbeza.WebServices.ALStrategicPlannerWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class ALStrategicPlannerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public void CreateKPITypeAsync(string KPITypeXML, object userState) {
            if ((this.CreateKPITypeOperationCompleted == null)) {
                this.CreateKPITypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateKPITypeOperationCompleted);
            }
            this.InvokeAsync("CreateKPIType", new object[] {
                        KPITypeXML}, this.CreateKPITypeOperationCompleted, userState);
        }
        
        private void OnCreateKPITypeOperationCompleted(object arg) {
            if ((this.CreateKPITypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateKPITypeCompleted(this, new CreateKPITypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateKPIType", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateKPIType(ref string KPITypeXML) {
            object[] results = this.Invoke("UpdateKPIType", new object[] {
                        KPITypeXML});
            KPITypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateKPITypeAsync(string KPITypeXML) {
            this.UpdateKPITypeAsync(KPITypeXML, null);
        }
        
        /// <remarks/>
        public void UpdateKPITypeAsync(string KPITypeXML, object userState) {
            if ((this.UpdateKPITypeOperationCompleted == null)) {
                this.UpdateKPITypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateKPITypeOperationCompleted);
            }
            this.InvokeAsync("UpdateKPIType", new object[] {
                        KPITypeXML}, this.UpdateKPITypeOperationCompleted, userState);
        }
        
        private void OnUpdateKPITypeOperationCompleted(object arg) {
            if ((this.UpdateKPITypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateKPITypeCompleted(this, new UpdateKPITypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteKPITypes", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteKPITypes(string KPITypeIDCollectionXML) {
            object[] results = this.Invoke("DeleteKPITypes", new object[] {
                        KPITypeIDCollectionXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteKPITypesAsync(string KPITypeIDCollectionXML) {
            this.DeleteKPITypesAsync(KPITypeIDCollectionXML, null);
        }
        
        /// <remarks/>
        public void DeleteKPITypesAsync(string KPITypeIDCollectionXML, object userState) {
            if ((this.DeleteKPITypesOperationCompleted == null)) {
                this.DeleteKPITypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteKPITypesOperationCompleted);
            }
            this.InvokeAsync("DeleteKPITypes", new object[] {
                        KPITypeIDCollectionXML}, this.DeleteKPITypesOperationCompleted, userState);
        }
        
        private void OnDeleteKPITypesOperationCompleted(object arg) {
            if ((this.DeleteKPITypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteKPITypesCompleted(this, new DeleteKPITypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/RecalculateKPIs", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string RecalculateKPIs(ulong EntityID, string EntityTypeName, string MeasurementIDs, bool IsMeasurementDeleted, out string KPIListXML) {
            object[] results = this.Invoke("RecalculateKPIs", new object[] {
                        EntityID,
                        EntityTypeName,
                        MeasurementIDs,
                        IsMeasurementDeleted});
            KPIListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RecalculateKPIsAsync(ulong EntityID, string EntityTypeName, string MeasurementIDs, bool IsMeasurementDeleted) {
            this.RecalculateKPIsAsync(EntityID, EntityTypeName, MeasurementIDs, IsMeasurementDeleted, null);
        }
        
        /// <remarks/>
        public void RecalculateKPIsAsync(ulong EntityID, string EntityTypeName, string MeasurementIDs, bool IsMeasurementDeleted, object userState) {
            if ((this.RecalculateKPIsOperationCompleted == null)) {
                this.RecalculateKPIsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRecalculateKPIsOperationCompleted);
            }
            this.InvokeAsync("RecalculateKPIs", new object[] {
                        EntityID,
                        EntityTypeName,
                        MeasurementIDs,
                        IsMeasurementDeleted}, this.RecalculateKPIsOperationCompleted, userState);
        }
        
        private void OnRecalculateKPIsOperationCompleted(object arg) {
            if ((this.RecalculateKPIsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RecalculateKPIsCompleted(this, new RecalculateKPIsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/RecalculateAllKPIs", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string RecalculateAllKPIs(ulong KPITypeID) {
            object[] results = this.Invoke("RecalculateAllKPIs", new object[] {
                        KPITypeID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RecalculateAllKPIsAsync(ulong KPITypeID) {
            this.RecalculateAllKPIsAsync(KPITypeID, null);
        }
        
        /// <remarks/>
        public void RecalculateAllKPIsAsync(ulong KPITypeID, object userState) {
            if ((this.RecalculateAllKPIsOperationCompleted == null)) {
                this.RecalculateAllKPIsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRecalculateAllKPIsOperationCompleted);
            }
            this.InvokeAsync("RecalculateAllKPIs", new object[] {
                        KPITypeID}, this.RecalculateAllKPIsOperationCompleted, userState);
        }
        
        private void OnRecalculateAllKPIsOperationCompleted(object arg) {
            if ((this.RecalculateAllKPIsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RecalculateAllKPIsCompleted(this, new RecalculateAllKPIsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateMeasurements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateMeasurements(ref string MeasurementCollectionXML) {
            object[] results = this.Invoke("UpdateMeasurements", new object[] {
                        MeasurementCollectionXML});
            MeasurementCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateMeasurementsAsync(string MeasurementCollectionXML) {
            this.UpdateMeasurementsAsync(MeasurementCollectionXML, null);
        }
        
        /// <remarks/>
        public void UpdateMeasurementsAsync(string MeasurementCollectionXML, object userState) {
            if ((this.UpdateMeasurementsOperationCompleted == null)) {
                this.UpdateMeasurementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateMeasurementsOperationCompleted);
            }
            this.InvokeAsync("UpdateMeasurements", new object[] {
                        MeasurementCollectionXML}, this.UpdateMeasurementsOperationCompleted, userState);
        }
        
        private void OnUpdateMeasurementsOperationCompleted(object arg) {
            if ((this.UpdateMeasurementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateMeasurementsCompleted(this, new UpdateMeasurementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdatePlanEx", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdatePlanEx(ref string PlanXML) {
            object[] results = this.Invoke("UpdatePlanEx", new object[] {
                        PlanXML});
            PlanXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdatePlanExAsync(string PlanXML) {
            this.UpdatePlanExAsync(PlanXML, null);
        }
        
        /// <remarks/>
        public void UpdatePlanExAsync(string PlanXML, object userState) {
            if ((this.UpdatePlanExOperationCompleted == null)) {
                this.UpdatePlanExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdatePlanExOperationCompleted);
            }
            this.InvokeAsync("UpdatePlanEx", new object[] {
                        PlanXML}, this.UpdatePlanExOperationCompleted, userState);
        }
        
        private void OnUpdatePlanExOperationCompleted(object arg) {
            if ((this.UpdatePlanExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdatePlanExCompleted(this, new UpdatePlanExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateMarketingActivityEx", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateMarketingActivityEx(ref string ActivityXML) {
            object[] results = this.Invoke("UpdateMarketingActivityEx", new object[] {
                        ActivityXML});
            ActivityXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateMarketingActivityExAsync(string ActivityXML) {
            this.UpdateMarketingActivityExAsync(ActivityXML, null);
        }
        
        /// <remarks/>
        public void UpdateMarketingActivityExAsync(string ActivityXML, object userState) {
            if ((this.UpdateMarketingActivityExOperationCompleted == null)) {
                this.UpdateMarketingActivityExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateMarketingActivityExOperationCompleted);
            }
            this.InvokeAsync("UpdateMarketingActivityEx", new object[] {
                        ActivityXML}, this.UpdateMarketingActivityExOperationCompleted, userState);
        }
        
        private void OnUpdateMarketingActivityExOperationCompleted(object arg) {
            if ((this.UpdateMarketingActivityExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateMarketingActivityExCompleted(this, new UpdateMarketingActivityExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateMarketingActivity_ATS", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateMarketingActivity_ATS(ref string ActivityXML) {
            object[] results = this.Invoke("UpdateMarketingActivity_ATS", new object[] {
                        ActivityXML});
            ActivityXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateMarketingActivity_ATSAsync(string ActivityXML) {
            this.UpdateMarketingActivity_ATSAsync(ActivityXML, null);
        }
        
        /// <remarks/>
        public void UpdateMarketingActivity_ATSAsync(string ActivityXML, object userState) {
            if ((this.UpdateMarketingActivity_ATSOperationCompleted == null)) {
                this.UpdateMarketingActivity_ATSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateMarketingActivity_ATSOperationCompleted);
            }
            this.InvokeAsync("UpdateMarketingActivity_ATS", new object[] {
                        ActivityXML}, this.UpdateMarketingActivity_ATSOperationCompleted, userState);
        }
        
        private void OnUpdateMarketingActivity_ATSOperationCompleted(object arg) {
            if ((this.UpdateMarketingActivity_ATSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateMarketingActivity_ATSCompleted(this, new UpdateMarketingActivity_ATSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ReleaseMoneyEx", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string ReleaseMoneyEx(int ParentLevel, ref string XML) {
            object[] results = this.Invoke("ReleaseMoneyEx", new object[] {
                        ParentLevel,
                        XML});
            XML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReleaseMoneyExAsync(int ParentLevel, string XML) {
            this.ReleaseMoneyExAsync(ParentLevel, XML, null);
        }
        
        /// <remarks/>
        public void ReleaseMoneyExAsync(int ParentLevel, string XML, object userState) {
            if ((this.ReleaseMoneyExOperationCompleted == null)) {
                this.ReleaseMoneyExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReleaseMoneyExOperationCompleted);
            }
            this.InvokeAsync("ReleaseMoneyEx", new object[] {
                        ParentLevel,
                        XML}, this.ReleaseMoneyExOperationCompleted, userState);
        }
        
        private void OnReleaseMoneyExOperationCompleted(object arg) {
            if ((this.ReleaseMoneyExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReleaseMoneyExCompleted(this, new ReleaseMoneyExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CheckChildsObjectives", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CheckChildsObjectives(ref string ParentXML, ref int i_ObjectiveCount, string ParentEntity) {
            object[] results = this.Invoke("CheckChildsObjectives", new object[] {
                        ParentXML,
                        i_ObjectiveCount,
                        ParentEntity});
            ParentXML = ((string)(results[1]));
            i_ObjectiveCount = ((int)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CheckChildsObjectivesAsync(string ParentXML, int i_ObjectiveCount, string ParentEntity) {
            this.CheckChildsObjectivesAsync(ParentXML, i_ObjectiveCount, ParentEntity, null);
        }
        
        /// <remarks/>
        public void CheckChildsObjectivesAsync(string ParentXML, int i_ObjectiveCount, string ParentEntity, object userState) {
            if ((this.CheckChildsObjectivesOperationCompleted == null)) {
                this.CheckChildsObjectivesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckChildsObjectivesOperationCompleted);
            }
            this.InvokeAsync("CheckChildsObjectives", new object[] {
                        ParentXML,
                        i_ObjectiveCount,
                        ParentEntity}, this.CheckChildsObjectivesOperationCompleted, userState);
        }
        
        private void OnCheckChildsObjectivesOperationCompleted(object arg) {
            if ((this.CheckChildsObjectivesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckChildsObjectivesCompleted(this, new CheckChildsObjectivesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateMarketingActivityForObjectives", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateMarketingActivityForObjectives(ref string DisAssociationXML, ref string ObjectiveInfo, string ParentEntity) {
            object[] results = this.Invoke("UpdateMarketingActivityForObjectives", new object[] {
                        DisAssociationXML,
                        ObjectiveInfo,
                        ParentEntity});
            DisAssociationXML = ((string)(results[1]));
            ObjectiveInfo = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateMarketingActivityForObjectivesAsync(string DisAssociationXML, string ObjectiveInfo, string ParentEntity) {
            this.UpdateMarketingActivityForObjectivesAsync(DisAssociationXML, ObjectiveInfo, ParentEntity, null);
        }
        
        /// <remarks/>
        public void UpdateMarketingActivityForObjectivesAsync(string DisAssociationXML, string ObjectiveInfo, string ParentEntity, object userState) {
            if ((this.UpdateMarketingActivityForObjectivesOperationCompleted == null)) {
                this.UpdateMarketingActivityForObjectivesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateMarketingActivityForObjectivesOperationCompleted);
            }
            this.InvokeAsync("UpdateMarketingActivityForObjectives", new object[] {
                        DisAssociationXML,
                        ObjectiveInfo,
                        ParentEntity}, this.UpdateMarketingActivityForObjectivesOperationCompleted, userState);
        }
        
        private void OnUpdateMarketingActivityForObjectivesOperationCompleted(object arg) {
            if ((this.UpdateMarketingActivityForObjectivesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateMarketingActivityForObjectivesCompleted(this, new UpdateMarketingActivityForObjectivesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ApplyBulkChanges", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string ApplyBulkChanges(string SandboxXML, string ConfigurationXML) {
            object[] results = this.Invoke("ApplyBulkChanges", new object[] {
                        SandboxXML,
                        ConfigurationXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ApplyBulkChangesAsync(string SandboxXML, string ConfigurationXML) {
            this.ApplyBulkChangesAsync(SandboxXML, ConfigurationXML, null);
        }
        
        /// <remarks/>
        public void ApplyBulkChangesAsync(string SandboxXML, string ConfigurationXML, object userState) {
            if ((this.ApplyBulkChangesOperationCompleted == null)) {
                this.ApplyBulkChangesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyBulkChangesOperationCompleted);
            }
            this.InvokeAsync("ApplyBulkChanges", new object[] {
                        SandboxXML,
                        ConfigurationXML}, this.ApplyBulkChangesOperationCompleted, userState);
        }
        
        private void OnApplyBulkChangesOperationCompleted(object arg) {
            if ((this.ApplyBulkChangesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyBulkChangesCompleted(this, new ApplyBulkChangesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/EditBottomUpForPlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string EditBottomUpForPlan(string ConfigurationXML, string ParamXML, out string SandboxXML) {
            object[] results = this.Invoke("EditBottomUpForPlan", new object[] {
                        ConfigurationXML,
                        ParamXML});
            SandboxXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void EditBottomUpForPlanAsync(string ConfigurationXML, string ParamXML) {
            this.EditBottomUpForPlanAsync(ConfigurationXML, ParamXML, null);
        }
        
        /// <remarks/>
        public void EditBottomUpForPlanAsync(string ConfigurationXML, string ParamXML, object userState) {
            if ((this.EditBottomUpForPlanOperationCompleted == null)) {
                this.EditBottomUpForPlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditBottomUpForPlanOperationCompleted);
            }
            this.InvokeAsync("EditBottomUpForPlan", new object[] {
                        ConfigurationXML,
                        ParamXML}, this.EditBottomUpForPlanOperationCompleted, userState);
        }
        
        private void OnEditBottomUpForPlanOperationCompleted(object arg) {
            if ((this.EditBottomUpForPlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditBottomUpForPlanCompleted(this, new EditBottomUpForPlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/AbortBulkUpdates", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string AbortBulkUpdates(string SandboxXML) {
            object[] results = this.Invoke("AbortBulkUpdates", new object[] {
                        SandboxXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AbortBulkUpdatesAsync(string SandboxXML) {
            this.AbortBulkUpdatesAsync(SandboxXML, null);
        }
        
        /// <remarks/>
        public void AbortBulkUpdatesAsync(string SandboxXML, object userState) {
            if ((this.AbortBulkUpdatesOperationCompleted == null)) {
                this.AbortBulkUpdatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAbortBulkUpdatesOperationCompleted);
            }
            this.InvokeAsync("AbortBulkUpdates", new object[] {
                        SandboxXML}, this.AbortBulkUpdatesOperationCompleted, userState);
        }
        
        private void OnAbortBulkUpdatesOperationCompleted(object arg) {
            if ((this.AbortBulkUpdatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AbortBulkUpdatesCompleted(this, new AbortBulkUpdatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UnlockUserSandboxInstances", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UnlockUserSandboxInstances(string str_SandboxIDXml, string str_UserID, string str_UserName) {
            object[] results = this.Invoke("UnlockUserSandboxInstances", new object[] {
                        str_SandboxIDXml,
                        str_UserID,
                        str_UserName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UnlockUserSandboxInstancesAsync(string str_SandboxIDXml, string str_UserID, string str_UserName) {
            this.UnlockUserSandboxInstancesAsync(str_SandboxIDXml, str_UserID, str_UserName, null);
        }
        
        /// <remarks/>
        public void UnlockUserSandboxInstancesAsync(string str_SandboxIDXml, string str_UserID, string str_UserName, object userState) {
            if ((this.UnlockUserSandboxInstancesOperationCompleted == null)) {
                this.UnlockUserSandboxInstancesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnlockUserSandboxInstancesOperationCompleted);
            }
            this.InvokeAsync("UnlockUserSandboxInstances", new object[] {
                        str_SandboxIDXml,
                        str_UserID,
                        str_UserName}, this.UnlockUserSandboxInstancesOperationCompleted, userState);
        }
        
        private void OnUnlockUserSandboxInstancesOperationCompleted(object arg) {
            if ((this.UnlockUserSandboxInstancesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UnlockUserSandboxInstancesCompleted(this, new UnlockUserSandboxInstancesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreatePlanSandboxForMultiYearActivities", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreatePlanSandboxForMultiYearActivities(string ConfigurationXML, string ParamXML, out string SandboxXML) {
            object[] results = this.Invoke("CreatePlanSandboxForMultiYearActivities", new object[] {
                        ConfigurationXML,
                        ParamXML});
            SandboxXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreatePlanSandboxForMultiYearActivitiesAsync(string ConfigurationXML, string ParamXML) {
            this.CreatePlanSandboxForMultiYearActivitiesAsync(ConfigurationXML, ParamXML, null);
        }
    }
}
