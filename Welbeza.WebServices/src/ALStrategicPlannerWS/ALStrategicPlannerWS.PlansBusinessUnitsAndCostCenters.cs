namespace Welbeza.WebServices.ALStrategicPlannerWS {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class ALStrategicPlannerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void DeletePlanAsync(ulong PlanID, object userState) {
            if ((this.DeletePlanOperationCompleted == null)) {
                this.DeletePlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePlanOperationCompleted);
            }
            this.InvokeAsync("DeletePlan", new object[] {
                        PlanID}, this.DeletePlanOperationCompleted, userState);
        }
        
        private void OnDeletePlanOperationCompleted(object arg) {
            if ((this.DeletePlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeletePlanCompleted(this, new DeletePlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdatePlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdatePlan(ref string PlanXML) {
            object[] results = this.Invoke("UpdatePlan", new object[] {
                        PlanXML});
            PlanXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdatePlanAsync(string PlanXML) {
            this.UpdatePlanAsync(PlanXML, null);
        }
        
        /// <remarks/>
        public void UpdatePlanAsync(string PlanXML, object userState) {
            if ((this.UpdatePlanOperationCompleted == null)) {
                this.UpdatePlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdatePlanOperationCompleted);
            }
            this.InvokeAsync("UpdatePlan", new object[] {
                        PlanXML}, this.UpdatePlanOperationCompleted, userState);
        }
        
        private void OnUpdatePlanOperationCompleted(object arg) {
            if ((this.UpdatePlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdatePlanCompleted(this, new UpdatePlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetPlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetPlan(ulong PlanID, string PlanAttributesXML, string AssociationXML, out string RetPlanXML) {
            object[] results = this.Invoke("GetPlan", new object[] {
                        PlanID,
                        PlanAttributesXML,
                        AssociationXML});
            RetPlanXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetPlanAsync(ulong PlanID, string PlanAttributesXML, string AssociationXML) {
            this.GetPlanAsync(PlanID, PlanAttributesXML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetPlanAsync(ulong PlanID, string PlanAttributesXML, string AssociationXML, object userState) {
            if ((this.GetPlanOperationCompleted == null)) {
                this.GetPlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPlanOperationCompleted);
            }
            this.InvokeAsync("GetPlan", new object[] {
                        PlanID,
                        PlanAttributesXML,
                        AssociationXML}, this.GetPlanOperationCompleted, userState);
        }
        
        private void OnGetPlanOperationCompleted(object arg) {
            if ((this.GetPlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPlanCompleted(this, new GetPlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetPlanList", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetPlanList(string InputFilterXML, string PlanAttributesXML, string AssociationXML, out string RetPlanXML) {
            object[] results = this.Invoke("GetPlanList", new object[] {
                        InputFilterXML,
                        PlanAttributesXML,
                        AssociationXML});
            RetPlanXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetPlanListAsync(string InputFilterXML, string PlanAttributesXML, string AssociationXML) {
            this.GetPlanListAsync(InputFilterXML, PlanAttributesXML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetPlanListAsync(string InputFilterXML, string PlanAttributesXML, string AssociationXML, object userState) {
            if ((this.GetPlanListOperationCompleted == null)) {
                this.GetPlanListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPlanListOperationCompleted);
            }
            this.InvokeAsync("GetPlanList", new object[] {
                        InputFilterXML,
                        PlanAttributesXML,
                        AssociationXML}, this.GetPlanListOperationCompleted, userState);
        }
        
        private void OnGetPlanListOperationCompleted(object arg) {
            if ((this.GetPlanListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPlanListCompleted(this, new GetPlanListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyPlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CopyPlan(ulong PlanID, ref string PlanInputXML, string ElementsToCopy) {
            object[] results = this.Invoke("CopyPlan", new object[] {
                        PlanID,
                        PlanInputXML,
                        ElementsToCopy});
            PlanInputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CopyPlanAsync(ulong PlanID, string PlanInputXML, string ElementsToCopy) {
            this.CopyPlanAsync(PlanID, PlanInputXML, ElementsToCopy, null);
        }
        
        /// <remarks/>
        public void CopyPlanAsync(ulong PlanID, string PlanInputXML, string ElementsToCopy, object userState) {
            if ((this.CopyPlanOperationCompleted == null)) {
                this.CopyPlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyPlanOperationCompleted);
            }
            this.InvokeAsync("CopyPlan", new object[] {
                        PlanID,
                        PlanInputXML,
                        ElementsToCopy}, this.CopyPlanOperationCompleted, userState);
        }
        
        private void OnCopyPlanOperationCompleted(object arg) {
            if ((this.CopyPlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyPlanCompleted(this, new CopyPlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetBusinessUnitList", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetBusinessUnitList(string InputFilterXML, string BusinessUnitAttributesXML, string AssociationXML, out string ReturnBusinessUnitXML) {
            object[] results = this.Invoke("GetBusinessUnitList", new object[] {
                        InputFilterXML,
                        BusinessUnitAttributesXML,
                        AssociationXML});
            ReturnBusinessUnitXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetBusinessUnitListAsync(string InputFilterXML, string BusinessUnitAttributesXML, string AssociationXML) {
            this.GetBusinessUnitListAsync(InputFilterXML, BusinessUnitAttributesXML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetBusinessUnitListAsync(string InputFilterXML, string BusinessUnitAttributesXML, string AssociationXML, object userState) {
            if ((this.GetBusinessUnitListOperationCompleted == null)) {
                this.GetBusinessUnitListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBusinessUnitListOperationCompleted);
            }
            this.InvokeAsync("GetBusinessUnitList", new object[] {
                        InputFilterXML,
                        BusinessUnitAttributesXML,
                        AssociationXML}, this.GetBusinessUnitListOperationCompleted, userState);
        }
        
        private void OnGetBusinessUnitListOperationCompleted(object arg) {
            if ((this.GetBusinessUnitListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBusinessUnitListCompleted(this, new GetBusinessUnitListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetBusinessUnit", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetBusinessUnit(ulong BusinessUnitID, string BusinessUnitAttributesXML, string AssociationXML, out string RetBusinessUnitXML) {
            object[] results = this.Invoke("GetBusinessUnit", new object[] {
                        BusinessUnitID,
                        BusinessUnitAttributesXML,
                        AssociationXML});
            RetBusinessUnitXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetBusinessUnitAsync(ulong BusinessUnitID, string BusinessUnitAttributesXML, string AssociationXML) {
            this.GetBusinessUnitAsync(BusinessUnitID, BusinessUnitAttributesXML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetBusinessUnitAsync(ulong BusinessUnitID, string BusinessUnitAttributesXML, string AssociationXML, object userState) {
            if ((this.GetBusinessUnitOperationCompleted == null)) {
                this.GetBusinessUnitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBusinessUnitOperationCompleted);
            }
            this.InvokeAsync("GetBusinessUnit", new object[] {
                        BusinessUnitID,
                        BusinessUnitAttributesXML,
                        AssociationXML}, this.GetBusinessUnitOperationCompleted, userState);
        }
        
        private void OnGetBusinessUnitOperationCompleted(object arg) {
            if ((this.GetBusinessUnitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBusinessUnitCompleted(this, new GetBusinessUnitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateBusinessUnit", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateBusinessUnit(ref string BusinessUnitXML) {
            object[] results = this.Invoke("CreateBusinessUnit", new object[] {
                        BusinessUnitXML});
            BusinessUnitXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateBusinessUnitAsync(string BusinessUnitXML) {
            this.CreateBusinessUnitAsync(BusinessUnitXML, null);
        }
        
        /// <remarks/>
        public void CreateBusinessUnitAsync(string BusinessUnitXML, object userState) {
            if ((this.CreateBusinessUnitOperationCompleted == null)) {
                this.CreateBusinessUnitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateBusinessUnitOperationCompleted);
            }
            this.InvokeAsync("CreateBusinessUnit", new object[] {
                        BusinessUnitXML}, this.CreateBusinessUnitOperationCompleted, userState);
        }
        
        private void OnCreateBusinessUnitOperationCompleted(object arg) {
            if ((this.CreateBusinessUnitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateBusinessUnitCompleted(this, new CreateBusinessUnitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateBusinessUnit", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateBusinessUnit(ref string BusinessUnitXML, string BUChangedName) {
            object[] results = this.Invoke("UpdateBusinessUnit", new object[] {
                        BusinessUnitXML,
                        BUChangedName});
            BusinessUnitXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateBusinessUnitAsync(string BusinessUnitXML, string BUChangedName) {
            this.UpdateBusinessUnitAsync(BusinessUnitXML, BUChangedName, null);
        }
        
        /// <remarks/>
        public void UpdateBusinessUnitAsync(string BusinessUnitXML, string BUChangedName, object userState) {
            if ((this.UpdateBusinessUnitOperationCompleted == null)) {
                this.UpdateBusinessUnitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateBusinessUnitOperationCompleted);
            }
            this.InvokeAsync("UpdateBusinessUnit", new object[] {
                        BusinessUnitXML,
                        BUChangedName}, this.UpdateBusinessUnitOperationCompleted, userState);
        }
        
        private void OnUpdateBusinessUnitOperationCompleted(object arg) {
            if ((this.UpdateBusinessUnitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateBusinessUnitCompleted(this, new UpdateBusinessUnitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteBusinessUnit", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteBusinessUnit(ulong BusinessUnitID) {
            object[] results = this.Invoke("DeleteBusinessUnit", new object[] {
                        BusinessUnitID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteBusinessUnitAsync(ulong BusinessUnitID) {
            this.DeleteBusinessUnitAsync(BusinessUnitID, null);
        }
        
        /// <remarks/>
        public void DeleteBusinessUnitAsync(ulong BusinessUnitID, object userState) {
            if ((this.DeleteBusinessUnitOperationCompleted == null)) {
                this.DeleteBusinessUnitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteBusinessUnitOperationCompleted);
            }
            this.InvokeAsync("DeleteBusinessUnit", new object[] {
                        BusinessUnitID}, this.DeleteBusinessUnitOperationCompleted, userState);
        }
        
        private void OnDeleteBusinessUnitOperationCompleted(object arg) {
            if ((this.DeleteBusinessUnitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteBusinessUnitCompleted(this, new DeleteBusinessUnitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateCostCenter", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateCostCenter(ref string CostCenterXML) {
            object[] results = this.Invoke("CreateCostCenter", new object[] {
                        CostCenterXML});
            CostCenterXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateCostCenterAsync(string CostCenterXML) {
            this.CreateCostCenterAsync(CostCenterXML, null);
        }
        
        /// <remarks/>
        public void CreateCostCenterAsync(string CostCenterXML, object userState) {
            if ((this.CreateCostCenterOperationCompleted == null)) {
                this.CreateCostCenterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateCostCenterOperationCompleted);
            }
            this.InvokeAsync("CreateCostCenter", new object[] {
                        CostCenterXML}, this.CreateCostCenterOperationCompleted, userState);
        }
        
        private void OnCreateCostCenterOperationCompleted(object arg) {
            if ((this.CreateCostCenterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateCostCenterCompleted(this, new CreateCostCenterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteCostCenter", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteCostCenter(ulong CostCenterID) {
            object[] results = this.Invoke("DeleteCostCenter", new object[] {
                        CostCenterID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteCostCenterAsync(ulong CostCenterID) {
            this.DeleteCostCenterAsync(CostCenterID, null);
        }
        
        /// <remarks/>
        public void DeleteCostCenterAsync(ulong CostCenterID, object userState) {
            if ((this.DeleteCostCenterOperationCompleted == null)) {
                this.DeleteCostCenterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCostCenterOperationCompleted);
            }
            this.InvokeAsync("DeleteCostCenter", new object[] {
                        CostCenterID}, this.DeleteCostCenterOperationCompleted, userState);
        }
        
        private void OnDeleteCostCenterOperationCompleted(object arg) {
            if ((this.DeleteCostCenterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCostCenterCompleted(this, new DeleteCostCenterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateCostCenter", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateCostCenter(ref string CostCenterXML) {
            object[] results = this.Invoke("UpdateCostCenter", new object[] {
                        CostCenterXML});
            CostCenterXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCostCenterAsync(string CostCenterXML) {
            this.UpdateCostCenterAsync(CostCenterXML, null);
        }
        
        /// <remarks/>
        public void UpdateCostCenterAsync(string CostCenterXML, object userState) {
            if ((this.UpdateCostCenterOperationCompleted == null)) {
                this.UpdateCostCenterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateCostCenterOperationCompleted);
            }
            this.InvokeAsync("UpdateCostCenter", new object[] {
                        CostCenterXML}, this.UpdateCostCenterOperationCompleted, userState);
        }
        
        private void OnUpdateCostCenterOperationCompleted(object arg) {
            if ((this.UpdateCostCenterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateCostCenterCompleted(this, new UpdateCostCenterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetCostCenterList", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetCostCenterList(string InputFilterXML, string CostCenterAttributesXML, string AssociationXML, out string ReturnCostCenterXML) {
            object[] results = this.Invoke("GetCostCenterList", new object[] {
                        InputFilterXML,
                        CostCenterAttributesXML,
                        AssociationXML});
            ReturnCostCenterXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCostCenterListAsync(string InputFilterXML, string CostCenterAttributesXML, string AssociationXML) {
            this.GetCostCenterListAsync(InputFilterXML, CostCenterAttributesXML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetCostCenterListAsync(string InputFilterXML, string CostCenterAttributesXML, string AssociationXML, object userState) {
            if ((this.GetCostCenterListOperationCompleted == null)) {
                this.GetCostCenterListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCostCenterListOperationCompleted);
            }
            this.InvokeAsync("GetCostCenterList", new object[] {
                        InputFilterXML,
                        CostCenterAttributesXML,
                        AssociationXML}, this.GetCostCenterListOperationCompleted, userState);
        }
        
        private void OnGetCostCenterListOperationCompleted(object arg) {
            if ((this.GetCostCenterListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCostCenterListCompleted(this, new GetCostCenterListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetCostCenter", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetCostCenter(ulong CostCenterID, string CostCenterAttributesXML, string AssociationXML, out string RetCostCenterXML) {
            object[] results = this.Invoke("GetCostCenter", new object[] {
                        CostCenterID,
                        CostCenterAttributesXML,
                        AssociationXML});
            RetCostCenterXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCostCenterAsync(ulong CostCenterID, string CostCenterAttributesXML, string AssociationXML) {
            this.GetCostCenterAsync(CostCenterID, CostCenterAttributesXML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetCostCenterAsync(ulong CostCenterID, string CostCenterAttributesXML, string AssociationXML, object userState) {
            if ((this.GetCostCenterOperationCompleted == null)) {
                this.GetCostCenterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCostCenterOperationCompleted);
            }
            this.InvokeAsync("GetCostCenter", new object[] {
                        CostCenterID,
                        CostCenterAttributesXML,
                        AssociationXML}, this.GetCostCenterOperationCompleted, userState);
        }
        
        private void OnGetCostCenterOperationCompleted(object arg) {
            if ((this.GetCostCenterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCostCenterCompleted(this, new GetCostCenterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateMarketingActivity", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateMarketingActivity(ref string MarketingActivityXML) {
            object[] results = this.Invoke("CreateMarketingActivity", new object[] {
                        MarketingActivityXML});
            MarketingActivityXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateMarketingActivityAsync(string MarketingActivityXML) {
            this.CreateMarketingActivityAsync(MarketingActivityXML, null);
        }
        
        /// <remarks/>
        public void CreateMarketingActivityAsync(string MarketingActivityXML, object userState) {
            if ((this.CreateMarketingActivityOperationCompleted == null)) {
                this.CreateMarketingActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateMarketingActivityOperationCompleted);
            }
            this.InvokeAsync("CreateMarketingActivity", new object[] {
                        MarketingActivityXML}, this.CreateMarketingActivityOperationCompleted, userState);
        }
        
        private void OnCreateMarketingActivityOperationCompleted(object arg) {
            if ((this.CreateMarketingActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateMarketingActivityCompleted(this, new CreateMarketingActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteMarketingActivity", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteMarketingActivity(ulong MarketingActivityID) {
            object[] results = this.Invoke("DeleteMarketingActivity", new object[] {
                        MarketingActivityID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteMarketingActivityAsync(ulong MarketingActivityID) {
            this.DeleteMarketingActivityAsync(MarketingActivityID, null);
        }
        
        /// <remarks/>
        public void DeleteMarketingActivityAsync(ulong MarketingActivityID, object userState) {
            if ((this.DeleteMarketingActivityOperationCompleted == null)) {
                this.DeleteMarketingActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteMarketingActivityOperationCompleted);
            }
            this.InvokeAsync("DeleteMarketingActivity", new object[] {
                        MarketingActivityID}, this.DeleteMarketingActivityOperationCompleted, userState);
        }
    }
}
