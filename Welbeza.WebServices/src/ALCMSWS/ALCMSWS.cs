namespace Welbeza.WebServices.ALCMSWS {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALCMSWSSoap", Namespace="Welbeza WebServices")]
    public class ALCMSWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        private System.Threading.SendOrPostCallback CreateObjectInstanceOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateObjectInstanceOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteObjectInstancesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetObjectInstancesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDirectMarketingActivitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateMarketingActivityInBulkOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTouchPointOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAllTouchPointsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSelectionListOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSelectionListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSelectionListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSelectionListQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetupDeliveryforDMActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeliveryforDMActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDeliveryforDMActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDeliveriesforDMActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateFileForIndividualsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DisassociateDMDeliveryContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateDMOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDMOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDMOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDMOffersOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDMOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDMTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateDMTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDMTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DisassociateDMTreatmentContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDMTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSegmentTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSegmentTypesInBulkOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSegmentTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSegmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSegmentsOperationCompleted;

        private System.Threading.SendOrPostCallback CreateIndividualsInBulkOperationCompleted;

        private System.Threading.SendOrPostCallback UpdateIndividualsInBulkOperationCompleted;

        private System.Threading.SendOrPostCallback CreateIndividualOperationCompleted;

        private System.Threading.SendOrPostCallback UpdateIndividualOperationCompleted;

        private System.Threading.SendOrPostCallback GetIndividualOperationCompleted;

        private System.Threading.SendOrPostCallback DeleteIndividualOperationCompleted;

        private System.Threading.SendOrPostCallback DeleteIndividualsOperationCompleted;

        private System.Threading.SendOrPostCallback GetIndividualCountOperationCompleted;

        private System.Threading.SendOrPostCallback GetAggregateCountForIndividualsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateBusinessOrganizationsInBulkOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBusinessOrganizationsInBulkOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateBusinessOrganizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBusinessOrganizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBusinessOrganizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllBusinessOrganizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteBusinessOrganizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteBusinessOrganizationsOperationCompleted;

        private System.Threading.SendOrPostCallback DumpDataOperationCompleted;

        private System.Threading.SendOrPostCallback CreateETLProcessOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateETLProcessOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteETLProcessOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteETLProcessesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetETLProcessOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateTargetGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTargetGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteTargetGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTargetGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTargetGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateDMMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDMMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDMMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDMMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDMMessagesOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public ALCMSWS() {
            this.Url = global::Welbeza.WebServices.Properties.Settings.Default.CaltaLio_ALCMSWS_ALCMSWS;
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
        
        /// <remarks/>
        public event CreateObjectInstanceCompletedEventHandler CreateObjectInstanceCompleted;
        
        /// <remarks/>
        public event UpdateObjectInstanceCompletedEventHandler UpdateObjectInstanceCompleted;
        
        /// <remarks/>
        public event DeleteObjectInstancesCompletedEventHandler DeleteObjectInstancesCompleted;
        
        /// <remarks/>
        public event GetObjectInstancesCompletedEventHandler GetObjectInstancesCompleted;
        
        /// <remarks/>
        public event DeleteDirectMarketingActivitiesCompletedEventHandler DeleteDirectMarketingActivitiesCompleted;
        
        /// <remarks/>
        public event CreateMarketingActivityInBulkCompletedEventHandler CreateMarketingActivityInBulkCompleted;
        
        /// <remarks/>
        public event UpdateTouchPointCompletedEventHandler UpdateTouchPointCompleted;
        
        /// <remarks/>
        public event UpdateAllTouchPointsCompletedEventHandler UpdateAllTouchPointsCompleted;
        
        /// <remarks/>
        public event CreateSelectionListCompletedEventHandler CreateSelectionListCompleted;
        
        /// <remarks/>
        public event UpdateSelectionListCompletedEventHandler UpdateSelectionListCompleted;
        
        /// <remarks/>
        public event GetSelectionListCompletedEventHandler GetSelectionListCompleted;

        /// <remarks/>
        public event GetSelectionListQueryCompletedEventHandler GetSelectionListQueryCompleted;
        
        /// <remarks/>
        public event SetupDeliveryforDMActivityCompletedEventHandler SetupDeliveryforDMActivityCompleted;
        
        /// <remarks/>
        public event GetDeliveryforDMActivityCompletedEventHandler GetDeliveryforDMActivityCompleted;
        
        /// <remarks/>
        public event DeleteDeliveryforDMActivityCompletedEventHandler DeleteDeliveryforDMActivityCompleted;
        
        /// <remarks/>
        public event DeleteDeliveriesforDMActivityCompletedEventHandler DeleteDeliveriesforDMActivityCompleted;
        
        /// <remarks/>
        public event GenerateFileForIndividualsCompletedEventHandler GenerateFileForIndividualsCompleted;
        
        /// <remarks/>
        public event DisassociateDMDeliveryContentsCompletedEventHandler DisassociateDMDeliveryContentsCompleted;
        
        /// <remarks/>
        public event CreateDMOfferCompletedEventHandler CreateDMOfferCompleted;
        
        /// <remarks/>
        public event UpdateDMOfferCompletedEventHandler UpdateDMOfferCompleted;
        
        /// <remarks/>
        public event GetDMOfferCompletedEventHandler GetDMOfferCompleted;
        
        /// <remarks/>
        public event GetDMOffersCompletedEventHandler GetDMOffersCompleted;
        
        /// <remarks/>
        public event DeleteDMOfferCompletedEventHandler DeleteDMOfferCompleted;
        
        /// <remarks/>
        public event UpdateDMTreatmentCompletedEventHandler UpdateDMTreatmentCompleted;
        
        /// <remarks/>
        public event CreateDMTreatmentCompletedEventHandler CreateDMTreatmentCompleted;
        
        /// <remarks/>
        public event GetDMTreatmentCompletedEventHandler GetDMTreatmentCompleted;
        
        /// <remarks/>
        public event DisassociateDMTreatmentContentsCompletedEventHandler DisassociateDMTreatmentContentsCompleted;
        
        /// <remarks/>
        public event DeleteDMTreatmentCompletedEventHandler DeleteDMTreatmentCompleted;
        
        /// <remarks/>
        public event CreateSegmentTypeCompletedEventHandler CreateSegmentTypeCompleted;
        
        /// <remarks/>
        public event CreateSegmentTypesInBulkCompletedEventHandler CreateSegmentTypesInBulkCompleted;
        
        /// <remarks/>
        public event UpdateSegmentTypeCompletedEventHandler UpdateSegmentTypeCompleted;
        
        /// <remarks/>
        public event GetSegmentTypeCompletedEventHandler GetSegmentTypeCompleted;
        
        /// <remarks/>
        public event GetSegmentTypesCompletedEventHandler GetSegmentTypesCompleted;
        
        /// <remarks/>
        public event DeleteSegmentCompletedEventHandler DeleteSegmentCompleted;
        
        /// <remarks/>
        public event DeleteSegmentsCompletedEventHandler DeleteSegmentsCompleted;
        
        /// <remarks/>
        public event CreateIndividualsInBulkCompletedEventHandler CreateIndividualsInBulkCompleted;
        
        /// <remarks/>
        public event UpdateIndividualsInBulkCompletedEventHandler UpdateIndividualsInBulkCompleted;
        
        /// <remarks/>
        public event CreateIndividualCompletedEventHandler CreateIndividualCompleted;
        
        /// <remarks/>
        public event UpdateIndividualCompletedEventHandler UpdateIndividualCompleted;
        
        /// <remarks/>
        public event GetIndividualCompletedEventHandler GetIndividualCompleted;
        
        /// <remarks/>
        public event DeleteIndividualCompletedEventHandler DeleteIndividualCompleted;
        
        /// <remarks/>
        public event DeleteIndividualsCompletedEventHandler DeleteIndividualsCompleted;
        
        /// <remarks/>
        public event GetIndividualCountCompletedEventHandler GetIndividualCountCompleted;
        
        /// <remarks/>
        public event GetAggregateCountForIndividualsCompletedEventHandler GetAggregateCountForIndividualsCompleted;
        
        /// <remarks/>
        public event CreateBusinessOrganizationsInBulkCompletedEventHandler CreateBusinessOrganizationsInBulkCompleted;
        
        /// <remarks/>
        public event UpdateBusinessOrganizationsInBulkCompletedEventHandler UpdateBusinessOrganizationsInBulkCompleted;
        
        /// <remarks/>
        public event CreateBusinessOrganizationCompletedEventHandler CreateBusinessOrganizationCompleted;
        
        /// <remarks/>
        public event UpdateBusinessOrganizationCompletedEventHandler UpdateBusinessOrganizationCompleted;
        
        /// <remarks/>
        public event GetBusinessOrganizationCompletedEventHandler GetBusinessOrganizationCompleted;
        
        /// <remarks/>
        public event GetAllBusinessOrganizationCompletedEventHandler GetAllBusinessOrganizationCompleted;
        
        /// <remarks/>
        public event DeleteBusinessOrganizationCompletedEventHandler DeleteBusinessOrganizationCompleted;
        
        /// <remarks/>
        public event DeleteBusinessOrganizationsCompletedEventHandler DeleteBusinessOrganizationsCompleted;

        /// <remarks/>
        public event DumpDataCompletedEventHandler DumpDataCompleted;

        /// <remarks/>
        public event CreateETLProcessCompletedEventHandler CreateETLProcessCompleted;
        
        /// <remarks/>
        public event UpdateETLProcessCompletedEventHandler UpdateETLProcessCompleted;
        
        /// <remarks/>
        public event DeleteETLProcessCompletedEventHandler DeleteETLProcessCompleted;
        
        /// <remarks/>
        public event DeleteETLProcessesCompletedEventHandler DeleteETLProcessesCompleted;
        
        /// <remarks/>
        public event GetETLProcessCompletedEventHandler GetETLProcessCompleted;
        
        /// <remarks/>
        public event CreateTargetGroupCompletedEventHandler CreateTargetGroupCompleted;
        
        /// <remarks/>
        public event UpdateTargetGroupCompletedEventHandler UpdateTargetGroupCompleted;
        
        /// <remarks/>
        public event DeleteTargetGroupCompletedEventHandler DeleteTargetGroupCompleted;
        
        /// <remarks/>
        public event GetTargetGroupCompletedEventHandler GetTargetGroupCompleted;
        
        /// <remarks/>
        public event GetTargetGroupsCompletedEventHandler GetTargetGroupsCompleted;
        
        /// <remarks/>
        public event CreateDMMessageCompletedEventHandler CreateDMMessageCompleted;
        
        /// <remarks/>
        public event UpdateDMMessageCompletedEventHandler UpdateDMMessageCompleted;
        
        /// <remarks/>
        public event DeleteDMMessageCompletedEventHandler DeleteDMMessageCompleted;
        
        /// <remarks/>
        public event GetDMMessageCompletedEventHandler GetDMMessageCompleted;
        
        /// <remarks/>
        public event GetDMMessagesCompletedEventHandler GetDMMessagesCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateObjectInstance", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateObjectInstance(string ObjectType, string ObjectTypeName, ref string ObjectTypeXML) {
            object[] results = this.Invoke("CreateObjectInstance", new object[] {
                        ObjectType,
                        ObjectTypeName,
                        ObjectTypeXML});
            ObjectTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateObjectInstanceAsync(string ObjectType, string ObjectTypeName, string ObjectTypeXML) {
            this.CreateObjectInstanceAsync(ObjectType, ObjectTypeName, ObjectTypeXML, null);
        }
        
        /// <remarks/>
        public void CreateObjectInstanceAsync(string ObjectType, string ObjectTypeName, string ObjectTypeXML, object userState) {
            if ((this.CreateObjectInstanceOperationCompleted == null)) {
                this.CreateObjectInstanceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateObjectInstanceOperationCompleted);
            }
            this.InvokeAsync("CreateObjectInstance", new object[] {
                        ObjectType,
                        ObjectTypeName,
                        ObjectTypeXML}, this.CreateObjectInstanceOperationCompleted, userState);
        }
        
        private void OnCreateObjectInstanceOperationCompleted(object arg) {
            if ((this.CreateObjectInstanceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateObjectInstanceCompleted(this, new CreateObjectInstanceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateObjectInstance", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateObjectInstance(string ObjectType, string ObjectTypeName, ref string ObjectTypeXML) {
            object[] results = this.Invoke("UpdateObjectInstance", new object[] {
                        ObjectType,
                        ObjectTypeName,
                        ObjectTypeXML});
            ObjectTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateObjectInstanceAsync(string ObjectType, string ObjectTypeName, string ObjectTypeXML) {
            this.UpdateObjectInstanceAsync(ObjectType, ObjectTypeName, ObjectTypeXML, null);
        }
        
        /// <remarks/>
        public void UpdateObjectInstanceAsync(string ObjectType, string ObjectTypeName, string ObjectTypeXML, object userState) {
            if ((this.UpdateObjectInstanceOperationCompleted == null)) {
                this.UpdateObjectInstanceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateObjectInstanceOperationCompleted);
            }
            this.InvokeAsync("UpdateObjectInstance", new object[] {
                        ObjectType,
                        ObjectTypeName,
                        ObjectTypeXML}, this.UpdateObjectInstanceOperationCompleted, userState);
        }
        
        private void OnUpdateObjectInstanceOperationCompleted(object arg) {
            if ((this.UpdateObjectInstanceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateObjectInstanceCompleted(this, new UpdateObjectInstanceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteObjectInstances", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteObjectInstances(string ObjectType, string ObjectTypeName, string CommaSeperatedObjectIDList) {
            object[] results = this.Invoke("DeleteObjectInstances", new object[] {
                        ObjectType,
                        ObjectTypeName,
                        CommaSeperatedObjectIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteObjectInstancesAsync(string ObjectType, string ObjectTypeName, string CommaSeperatedObjectIDList) {
            this.DeleteObjectInstancesAsync(ObjectType, ObjectTypeName, CommaSeperatedObjectIDList, null);
        }
        
        /// <remarks/>
        public void DeleteObjectInstancesAsync(string ObjectType, string ObjectTypeName, string CommaSeperatedObjectIDList, object userState) {
            if ((this.DeleteObjectInstancesOperationCompleted == null)) {
                this.DeleteObjectInstancesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteObjectInstancesOperationCompleted);
            }
            this.InvokeAsync("DeleteObjectInstances", new object[] {
                        ObjectType,
                        ObjectTypeName,
                        CommaSeperatedObjectIDList}, this.DeleteObjectInstancesOperationCompleted, userState);
        }
        
        private void OnDeleteObjectInstancesOperationCompleted(object arg) {
            if ((this.DeleteObjectInstancesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteObjectInstancesCompleted(this, new DeleteObjectInstancesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetObjectInstances", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetObjectInstances(string ObjectType, string ObjectTypeName, string ObjectTypePrimaryKeyName, string CommaSeperatedObjectIDList, string AssociationSearchXML, out string ObjectTypeXML) {
            object[] results = this.Invoke("GetObjectInstances", new object[] {
                        ObjectType,
                        ObjectTypeName,
                        ObjectTypePrimaryKeyName,
                        CommaSeperatedObjectIDList,
                        AssociationSearchXML});
            ObjectTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetObjectInstancesAsync(string ObjectType, string ObjectTypeName, string ObjectTypePrimaryKeyName, string CommaSeperatedObjectIDList, string AssociationSearchXML) {
            this.GetObjectInstancesAsync(ObjectType, ObjectTypeName, ObjectTypePrimaryKeyName, CommaSeperatedObjectIDList, AssociationSearchXML, null);
        }
        
        /// <remarks/>
        public void GetObjectInstancesAsync(string ObjectType, string ObjectTypeName, string ObjectTypePrimaryKeyName, string CommaSeperatedObjectIDList, string AssociationSearchXML, object userState) {
            if ((this.GetObjectInstancesOperationCompleted == null)) {
                this.GetObjectInstancesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetObjectInstancesOperationCompleted);
            }
            this.InvokeAsync("GetObjectInstances", new object[] {
                        ObjectType,
                        ObjectTypeName,
                        ObjectTypePrimaryKeyName,
                        CommaSeperatedObjectIDList,
                        AssociationSearchXML}, this.GetObjectInstancesOperationCompleted, userState);
        }
        
        private void OnGetObjectInstancesOperationCompleted(object arg) {
            if ((this.GetObjectInstancesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetObjectInstancesCompleted(this, new GetObjectInstancesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteDirectMarketingActivities", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteDirectMarketingActivities(string CommaSeperatedDirectMarketingActivityIDList) {
            object[] results = this.Invoke("DeleteDirectMarketingActivities", new object[] {
                        CommaSeperatedDirectMarketingActivityIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteDirectMarketingActivitiesAsync(string CommaSeperatedDirectMarketingActivityIDList) {
            this.DeleteDirectMarketingActivitiesAsync(CommaSeperatedDirectMarketingActivityIDList, null);
        }
        
        /// <remarks/>
        public void DeleteDirectMarketingActivitiesAsync(string CommaSeperatedDirectMarketingActivityIDList, object userState) {
            if ((this.DeleteDirectMarketingActivitiesOperationCompleted == null)) {
                this.DeleteDirectMarketingActivitiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDirectMarketingActivitiesOperationCompleted);
            }
            this.InvokeAsync("DeleteDirectMarketingActivities", new object[] {
                        CommaSeperatedDirectMarketingActivityIDList}, this.DeleteDirectMarketingActivitiesOperationCompleted, userState);
        }
        
        private void OnDeleteDirectMarketingActivitiesOperationCompleted(object arg) {
            if ((this.DeleteDirectMarketingActivitiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDirectMarketingActivitiesCompleted(this, new DeleteDirectMarketingActivitiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateMarketingActivityInBulk", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateMarketingActivityInBulk(string ConfigurationXML, ref string ActivityXML) {
            object[] results = this.Invoke("CreateMarketingActivityInBulk", new object[] {
                        ConfigurationXML,
                        ActivityXML});
            ActivityXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateMarketingActivityInBulkAsync(string ConfigurationXML, string ActivityXML) {
            this.CreateMarketingActivityInBulkAsync(ConfigurationXML, ActivityXML, null);
        }
        
        /// <remarks/>
        public void CreateMarketingActivityInBulkAsync(string ConfigurationXML, string ActivityXML, object userState) {
            if ((this.CreateMarketingActivityInBulkOperationCompleted == null)) {
                this.CreateMarketingActivityInBulkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateMarketingActivityInBulkOperationCompleted);
            }
            this.InvokeAsync("CreateMarketingActivityInBulk", new object[] {
                        ConfigurationXML,
                        ActivityXML}, this.CreateMarketingActivityInBulkOperationCompleted, userState);
        }
        
        private void OnCreateMarketingActivityInBulkOperationCompleted(object arg) {
            if ((this.CreateMarketingActivityInBulkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateMarketingActivityInBulkCompleted(this, new CreateMarketingActivityInBulkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateTouchPoint", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateTouchPoint(ref string TouchpointXML) {
            object[] results = this.Invoke("UpdateTouchPoint", new object[] {
                        TouchpointXML});
            TouchpointXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateTouchPointAsync(string TouchpointXML) {
            this.UpdateTouchPointAsync(TouchpointXML, null);
        }
        
        /// <remarks/>
        public void UpdateTouchPointAsync(string TouchpointXML, object userState) {
            if ((this.UpdateTouchPointOperationCompleted == null)) {
                this.UpdateTouchPointOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateTouchPointOperationCompleted);
            }
            this.InvokeAsync("UpdateTouchPoint", new object[] {
                        TouchpointXML}, this.UpdateTouchPointOperationCompleted, userState);
        }
        
        private void OnUpdateTouchPointOperationCompleted(object arg) {
            if ((this.UpdateTouchPointCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateTouchPointCompleted(this, new UpdateTouchPointCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateAllTouchPoints", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateAllTouchPoints(ref string TouchpointColXML) {
            object[] results = this.Invoke("UpdateAllTouchPoints", new object[] {
                        TouchpointColXML});
            TouchpointColXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateAllTouchPointsAsync(string TouchpointColXML) {
            this.UpdateAllTouchPointsAsync(TouchpointColXML, null);
        }
        
        /// <remarks/>
        public void UpdateAllTouchPointsAsync(string TouchpointColXML, object userState) {
            if ((this.UpdateAllTouchPointsOperationCompleted == null)) {
                this.UpdateAllTouchPointsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAllTouchPointsOperationCompleted);
            }
            this.InvokeAsync("UpdateAllTouchPoints", new object[] {
                        TouchpointColXML}, this.UpdateAllTouchPointsOperationCompleted, userState);
        }
        
        private void OnUpdateAllTouchPointsOperationCompleted(object arg) {
            if ((this.UpdateAllTouchPointsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAllTouchPointsCompleted(this, new UpdateAllTouchPointsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateSelectionList", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateSelectionList(ref string SelectionlistXML) {
            object[] results = this.Invoke("CreateSelectionList", new object[] {
                        SelectionlistXML});
            SelectionlistXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateSelectionListAsync(string SelectionlistXML) {
            this.CreateSelectionListAsync(SelectionlistXML, null);
        }
        
        /// <remarks/>
        public void CreateSelectionListAsync(string SelectionlistXML, object userState) {
            if ((this.CreateSelectionListOperationCompleted == null)) {
                this.CreateSelectionListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSelectionListOperationCompleted);
            }
            this.InvokeAsync("CreateSelectionList", new object[] {
                        SelectionlistXML}, this.CreateSelectionListOperationCompleted, userState);
        }
        
        private void OnCreateSelectionListOperationCompleted(object arg) {
            if ((this.CreateSelectionListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSelectionListCompleted(this, new CreateSelectionListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateSelectionList", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateSelectionList(ref string SelectionlistXML) {
            object[] results = this.Invoke("UpdateSelectionList", new object[] {
                        SelectionlistXML});
            SelectionlistXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSelectionListAsync(string SelectionlistXML) {
            this.UpdateSelectionListAsync(SelectionlistXML, null);
        }
        
        /// <remarks/>
        public void UpdateSelectionListAsync(string SelectionlistXML, object userState) {
            if ((this.UpdateSelectionListOperationCompleted == null)) {
                this.UpdateSelectionListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSelectionListOperationCompleted);
            }
            this.InvokeAsync("UpdateSelectionList", new object[] {
                        SelectionlistXML}, this.UpdateSelectionListOperationCompleted, userState);
        }
        
        private void OnUpdateSelectionListOperationCompleted(object arg) {
            if ((this.UpdateSelectionListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSelectionListCompleted(this, new UpdateSelectionListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetSelectionList", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSelectionList(ulong SelectionListID, out string SelectionlistXML) {
            object[] results = this.Invoke("GetSelectionList", new object[] {
                        SelectionListID});
            SelectionlistXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSelectionListAsync(ulong SelectionListID) {
            this.GetSelectionListAsync(SelectionListID, null);
        }
        
        /// <remarks/>
        public void GetSelectionListAsync(ulong SelectionListID, object userState) {
            if ((this.GetSelectionListOperationCompleted == null)) {
                this.GetSelectionListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSelectionListOperationCompleted);
            }
            this.InvokeAsync("GetSelectionList", new object[] {
                        SelectionListID}, this.GetSelectionListOperationCompleted, userState);
        }
        
        private void OnGetSelectionListOperationCompleted(object arg) {
            if ((this.GetSelectionListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSelectionListCompleted(this, new GetSelectionListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetSelectionListQuery", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSelectionListQuery(string AssociatedObjectTypeDetails, ref string QueryXML) {
            object[] results = this.Invoke("GetSelectionListQuery", new object[] {
                        AssociatedObjectTypeDetails,
                        QueryXML});
            QueryXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSelectionListQueryAsync(string AssociatedObjectTypeDetails, string QueryXML) {
            this.GetSelectionListQueryAsync(AssociatedObjectTypeDetails, QueryXML, null);
        }
        
        /// <remarks/>
        public void GetSelectionListQueryAsync(string AssociatedObjectTypeDetails, string QueryXML, object userState) {
            if ((this.GetSelectionListQueryOperationCompleted == null)) {
                this.GetSelectionListQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSelectionListQueryOperationCompleted);
            }
            this.InvokeAsync("GetSelectionListQuery", new object[] {
                        AssociatedObjectTypeDetails,
                        QueryXML}, this.GetSelectionListQueryOperationCompleted, userState);
        }
        
        private void OnGetSelectionListQueryOperationCompleted(object arg) {
            if ((this.GetSelectionListQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSelectionListQueryCompleted(this, new GetSelectionListQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/SetupDeliveryforDMActivity", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SetupDeliveryforDMActivity(string DeliveryInfoXML, string TreatmentContentXML, ref string DeliveryXML) {
            object[] results = this.Invoke("SetupDeliveryforDMActivity", new object[] {
                        DeliveryInfoXML,
                        TreatmentContentXML,
                        DeliveryXML});
            DeliveryXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SetupDeliveryforDMActivityAsync(string DeliveryInfoXML, string TreatmentContentXML, string DeliveryXML) {
            this.SetupDeliveryforDMActivityAsync(DeliveryInfoXML, TreatmentContentXML, DeliveryXML, null);
        }
        
        /// <remarks/>
        public void SetupDeliveryforDMActivityAsync(string DeliveryInfoXML, string TreatmentContentXML, string DeliveryXML, object userState) {
            if ((this.SetupDeliveryforDMActivityOperationCompleted == null)) {
                this.SetupDeliveryforDMActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetupDeliveryforDMActivityOperationCompleted);
            }
            this.InvokeAsync("SetupDeliveryforDMActivity", new object[] {
                        DeliveryInfoXML,
                        TreatmentContentXML,
                        DeliveryXML}, this.SetupDeliveryforDMActivityOperationCompleted, userState);
        }
        
        private void OnSetupDeliveryforDMActivityOperationCompleted(object arg) {
            if ((this.SetupDeliveryforDMActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetupDeliveryforDMActivityCompleted(this, new SetupDeliveryforDMActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetDeliveryforDMActivity", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDeliveryforDMActivity(ulong DeliveryID, bool FlagDeliveryWithFileData, out string DeliveryXML) {
            object[] results = this.Invoke("GetDeliveryforDMActivity", new object[] {
                        DeliveryID,
                        FlagDeliveryWithFileData});
            DeliveryXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDeliveryforDMActivityAsync(ulong DeliveryID, bool FlagDeliveryWithFileData) {
            this.GetDeliveryforDMActivityAsync(DeliveryID, FlagDeliveryWithFileData, null);
        }
        
        /// <remarks/>
        public void GetDeliveryforDMActivityAsync(ulong DeliveryID, bool FlagDeliveryWithFileData, object userState) {
            if ((this.GetDeliveryforDMActivityOperationCompleted == null)) {
                this.GetDeliveryforDMActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDeliveryforDMActivityOperationCompleted);
            }
            this.InvokeAsync("GetDeliveryforDMActivity", new object[] {
                        DeliveryID,
                        FlagDeliveryWithFileData}, this.GetDeliveryforDMActivityOperationCompleted, userState);
        }
        
        private void OnGetDeliveryforDMActivityOperationCompleted(object arg) {
            if ((this.GetDeliveryforDMActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDeliveryforDMActivityCompleted(this, new GetDeliveryforDMActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteDeliveryforDMActivity", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteDeliveryforDMActivity(ulong DeliveryID) {
            object[] results = this.Invoke("DeleteDeliveryforDMActivity", new object[] {
                        DeliveryID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteDeliveryforDMActivityAsync(ulong DeliveryID) {
            this.DeleteDeliveryforDMActivityAsync(DeliveryID, null);
        }
        
        /// <remarks/>
        public void DeleteDeliveryforDMActivityAsync(ulong DeliveryID, object userState) {
            if ((this.DeleteDeliveryforDMActivityOperationCompleted == null)) {
                this.DeleteDeliveryforDMActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDeliveryforDMActivityOperationCompleted);
            }
            this.InvokeAsync("DeleteDeliveryforDMActivity", new object[] {
                        DeliveryID}, this.DeleteDeliveryforDMActivityOperationCompleted, userState);
        }
        
        private void OnDeleteDeliveryforDMActivityOperationCompleted(object arg) {
            if ((this.DeleteDeliveryforDMActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDeliveryforDMActivityCompleted(this, new DeleteDeliveryforDMActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteDeliveriesforDMActivity", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteDeliveriesforDMActivity(string CommaSeperatedDeliveryIDList) {
            object[] results = this.Invoke("DeleteDeliveriesforDMActivity", new object[] {
                        CommaSeperatedDeliveryIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteDeliveriesforDMActivityAsync(string CommaSeperatedDeliveryIDList) {
            this.DeleteDeliveriesforDMActivityAsync(CommaSeperatedDeliveryIDList, null);
        }
        
        /// <remarks/>
        public void DeleteDeliveriesforDMActivityAsync(string CommaSeperatedDeliveryIDList, object userState) {
            if ((this.DeleteDeliveriesforDMActivityOperationCompleted == null)) {
                this.DeleteDeliveriesforDMActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDeliveriesforDMActivityOperationCompleted);
            }
            this.InvokeAsync("DeleteDeliveriesforDMActivity", new object[] {
                        CommaSeperatedDeliveryIDList}, this.DeleteDeliveriesforDMActivityOperationCompleted, userState);
        }
        
        private void OnDeleteDeliveriesforDMActivityOperationCompleted(object arg) {
            if ((this.DeleteDeliveriesforDMActivityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDeliveriesforDMActivityCompleted(this, new DeleteDeliveriesforDMActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GenerateFileForIndividuals", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateFileForIndividuals(ulong SelectRecordCount, ulong SelectionListID, string AttributeListXML, string AssociatedObjectTypeDetails, out string FileSystemXML) {
            object[] results = this.Invoke("GenerateFileForIndividuals", new object[] {
                        SelectRecordCount,
                        SelectionListID,
                        AttributeListXML,
                        AssociatedObjectTypeDetails});
            FileSystemXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GenerateFileForIndividualsAsync(ulong SelectRecordCount, ulong SelectionListID, string AttributeListXML, string AssociatedObjectTypeDetails) {
            this.GenerateFileForIndividualsAsync(SelectRecordCount, SelectionListID, AttributeListXML, AssociatedObjectTypeDetails, null);
        }
        
        /// <remarks/>
        public void GenerateFileForIndividualsAsync(ulong SelectRecordCount, ulong SelectionListID, string AttributeListXML, string AssociatedObjectTypeDetails, object userState) {
            if ((this.GenerateFileForIndividualsOperationCompleted == null)) {
                this.GenerateFileForIndividualsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateFileForIndividualsOperationCompleted);
            }
            this.InvokeAsync("GenerateFileForIndividuals", new object[] {
                        SelectRecordCount,
                        SelectionListID,
                        AttributeListXML,
                        AssociatedObjectTypeDetails}, this.GenerateFileForIndividualsOperationCompleted, userState);
        }
        
        private void OnGenerateFileForIndividualsOperationCompleted(object arg) {
            if ((this.GenerateFileForIndividualsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateFileForIndividualsCompleted(this, new GenerateFileForIndividualsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DisassociateDMDeliveryContents", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DisassociateDMDeliveryContents(string DeliveryTreatmentContentXML) {
            object[] results = this.Invoke("DisassociateDMDeliveryContents", new object[] {
                        DeliveryTreatmentContentXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DisassociateDMDeliveryContentsAsync(string DeliveryTreatmentContentXML) {
            this.DisassociateDMDeliveryContentsAsync(DeliveryTreatmentContentXML, null);
        }
        
        /// <remarks/>
        public void DisassociateDMDeliveryContentsAsync(string DeliveryTreatmentContentXML, object userState) {
            if ((this.DisassociateDMDeliveryContentsOperationCompleted == null)) {
                this.DisassociateDMDeliveryContentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDisassociateDMDeliveryContentsOperationCompleted);
            }
            this.InvokeAsync("DisassociateDMDeliveryContents", new object[] {
                        DeliveryTreatmentContentXML}, this.DisassociateDMDeliveryContentsOperationCompleted, userState);
        }
        
        private void OnDisassociateDMDeliveryContentsOperationCompleted(object arg) {
            if ((this.DisassociateDMDeliveryContentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DisassociateDMDeliveryContentsCompleted(this, new DisassociateDMDeliveryContentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateDMOffer", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateDMOffer(ref string DMOfferXML) {
            object[] results = this.Invoke("CreateDMOffer", new object[] {
                        DMOfferXML});
            DMOfferXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateDMOfferAsync(string DMOfferXML) {
            this.CreateDMOfferAsync(DMOfferXML, null);
        }
        
        /// <remarks/>
        public void CreateDMOfferAsync(string DMOfferXML, object userState) {
            if ((this.CreateDMOfferOperationCompleted == null)) {
                this.CreateDMOfferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateDMOfferOperationCompleted);
            }
            this.InvokeAsync("CreateDMOffer", new object[] {
                        DMOfferXML}, this.CreateDMOfferOperationCompleted, userState);
        }
        
        private void OnCreateDMOfferOperationCompleted(object arg) {
            if ((this.CreateDMOfferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateDMOfferCompleted(this, new CreateDMOfferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateDMOffer", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateDMOffer(ref string DMOfferXML) {
            object[] results = this.Invoke("UpdateDMOffer", new object[] {
                        DMOfferXML});
            DMOfferXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateDMOfferAsync(string DMOfferXML) {
            this.UpdateDMOfferAsync(DMOfferXML, null);
        }
        
        /// <remarks/>
        public void UpdateDMOfferAsync(string DMOfferXML, object userState) {
            if ((this.UpdateDMOfferOperationCompleted == null)) {
                this.UpdateDMOfferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDMOfferOperationCompleted);
            }
            this.InvokeAsync("UpdateDMOffer", new object[] {
                        DMOfferXML}, this.UpdateDMOfferOperationCompleted, userState);
        }
        
        private void OnUpdateDMOfferOperationCompleted(object arg) {
            if ((this.UpdateDMOfferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDMOfferCompleted(this, new UpdateDMOfferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetDMOffer", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDMOffer(ulong OfferID, string AssociationSearchXML, out string DMOfferXML) {
            object[] results = this.Invoke("GetDMOffer", new object[] {
                        OfferID,
                        AssociationSearchXML});
            DMOfferXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDMOfferAsync(ulong OfferID, string AssociationSearchXML) {
            this.GetDMOfferAsync(OfferID, AssociationSearchXML, null);
        }
        
        /// <remarks/>
        public void GetDMOfferAsync(ulong OfferID, string AssociationSearchXML, object userState) {
            if ((this.GetDMOfferOperationCompleted == null)) {
                this.GetDMOfferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDMOfferOperationCompleted);
            }
            this.InvokeAsync("GetDMOffer", new object[] {
                        OfferID,
                        AssociationSearchXML}, this.GetDMOfferOperationCompleted, userState);
        }
        
        private void OnGetDMOfferOperationCompleted(object arg) {
            if ((this.GetDMOfferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDMOfferCompleted(this, new GetDMOfferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetDMOffers", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDMOffers(string CommaSeparatedDMOfferIDList, string AssociationSearchXML, out string DMOfferXML) {
            object[] results = this.Invoke("GetDMOffers", new object[] {
                        CommaSeparatedDMOfferIDList,
                        AssociationSearchXML});
            DMOfferXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDMOffersAsync(string CommaSeparatedDMOfferIDList, string AssociationSearchXML) {
            this.GetDMOffersAsync(CommaSeparatedDMOfferIDList, AssociationSearchXML, null);
        }
        
        /// <remarks/>
        public void GetDMOffersAsync(string CommaSeparatedDMOfferIDList, string AssociationSearchXML, object userState) {
            if ((this.GetDMOffersOperationCompleted == null)) {
                this.GetDMOffersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDMOffersOperationCompleted);
            }
            this.InvokeAsync("GetDMOffers", new object[] {
                        CommaSeparatedDMOfferIDList,
                        AssociationSearchXML}, this.GetDMOffersOperationCompleted, userState);
        }
        
        private void OnGetDMOffersOperationCompleted(object arg) {
            if ((this.GetDMOffersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDMOffersCompleted(this, new GetDMOffersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteDMOffer", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteDMOffer(string CommaSeperatedOfferIDList) {
            object[] results = this.Invoke("DeleteDMOffer", new object[] {
                        CommaSeperatedOfferIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteDMOfferAsync(string CommaSeperatedOfferIDList) {
            this.DeleteDMOfferAsync(CommaSeperatedOfferIDList, null);
        }
        
        /// <remarks/>
        public void DeleteDMOfferAsync(string CommaSeperatedOfferIDList, object userState) {
            if ((this.DeleteDMOfferOperationCompleted == null)) {
                this.DeleteDMOfferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDMOfferOperationCompleted);
            }
            this.InvokeAsync("DeleteDMOffer", new object[] {
                        CommaSeperatedOfferIDList}, this.DeleteDMOfferOperationCompleted, userState);
        }
        
        private void OnDeleteDMOfferOperationCompleted(object arg) {
            if ((this.DeleteDMOfferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDMOfferCompleted(this, new DeleteDMOfferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateDMTreatment", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateDMTreatment(ref string DMTreatmentXML) {
            object[] results = this.Invoke("UpdateDMTreatment", new object[] {
                        DMTreatmentXML});
            DMTreatmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateDMTreatmentAsync(string DMTreatmentXML) {
            this.UpdateDMTreatmentAsync(DMTreatmentXML, null);
        }
        
        /// <remarks/>
        public void UpdateDMTreatmentAsync(string DMTreatmentXML, object userState) {
            if ((this.UpdateDMTreatmentOperationCompleted == null)) {
                this.UpdateDMTreatmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDMTreatmentOperationCompleted);
            }
            this.InvokeAsync("UpdateDMTreatment", new object[] {
                        DMTreatmentXML}, this.UpdateDMTreatmentOperationCompleted, userState);
        }
        
        private void OnUpdateDMTreatmentOperationCompleted(object arg) {
            if ((this.UpdateDMTreatmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDMTreatmentCompleted(this, new UpdateDMTreatmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateDMTreatment", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateDMTreatment(ref string DMTreatmentXML) {
            object[] results = this.Invoke("CreateDMTreatment", new object[] {
                        DMTreatmentXML});
            DMTreatmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateDMTreatmentAsync(string DMTreatmentXML) {
            this.CreateDMTreatmentAsync(DMTreatmentXML, null);
        }
        
        /// <remarks/>
        public void CreateDMTreatmentAsync(string DMTreatmentXML, object userState) {
            if ((this.CreateDMTreatmentOperationCompleted == null)) {
                this.CreateDMTreatmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateDMTreatmentOperationCompleted);
            }
            this.InvokeAsync("CreateDMTreatment", new object[] {
                        DMTreatmentXML}, this.CreateDMTreatmentOperationCompleted, userState);
        }
        
        private void OnCreateDMTreatmentOperationCompleted(object arg) {
            if ((this.CreateDMTreatmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateDMTreatmentCompleted(this, new CreateDMTreatmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetDMTreatment", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDMTreatment(ulong TreatmentID, out string DMTreatmentXML) {
            object[] results = this.Invoke("GetDMTreatment", new object[] {
                        TreatmentID});
            DMTreatmentXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDMTreatmentAsync(ulong TreatmentID) {
            this.GetDMTreatmentAsync(TreatmentID, null);
        }
        
        /// <remarks/>
        public void GetDMTreatmentAsync(ulong TreatmentID, object userState) {
            if ((this.GetDMTreatmentOperationCompleted == null)) {
                this.GetDMTreatmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDMTreatmentOperationCompleted);
            }
            this.InvokeAsync("GetDMTreatment", new object[] {
                        TreatmentID}, this.GetDMTreatmentOperationCompleted, userState);
        }
        
        private void OnGetDMTreatmentOperationCompleted(object arg) {
            if ((this.GetDMTreatmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDMTreatmentCompleted(this, new GetDMTreatmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DisassociateDMTreatmentContents", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DisassociateDMTreatmentContents(string TreatmentContentXML) {
            object[] results = this.Invoke("DisassociateDMTreatmentContents", new object[] {
                        TreatmentContentXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DisassociateDMTreatmentContentsAsync(string TreatmentContentXML) {
            this.DisassociateDMTreatmentContentsAsync(TreatmentContentXML, null);
        }
        
        /// <remarks/>
        public void DisassociateDMTreatmentContentsAsync(string TreatmentContentXML, object userState) {
            if ((this.DisassociateDMTreatmentContentsOperationCompleted == null)) {
                this.DisassociateDMTreatmentContentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDisassociateDMTreatmentContentsOperationCompleted);
            }
            this.InvokeAsync("DisassociateDMTreatmentContents", new object[] {
                        TreatmentContentXML}, this.DisassociateDMTreatmentContentsOperationCompleted, userState);
        }
        
        private void OnDisassociateDMTreatmentContentsOperationCompleted(object arg) {
            if ((this.DisassociateDMTreatmentContentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DisassociateDMTreatmentContentsCompleted(this, new DisassociateDMTreatmentContentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteDMTreatment", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteDMTreatment(string CommaSeperatedTreatmentIDList) {
            object[] results = this.Invoke("DeleteDMTreatment", new object[] {
                        CommaSeperatedTreatmentIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteDMTreatmentAsync(string CommaSeperatedTreatmentIDList) {
            this.DeleteDMTreatmentAsync(CommaSeperatedTreatmentIDList, null);
        }
        
        /// <remarks/>
        public void DeleteDMTreatmentAsync(string CommaSeperatedTreatmentIDList, object userState) {
            if ((this.DeleteDMTreatmentOperationCompleted == null)) {
                this.DeleteDMTreatmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDMTreatmentOperationCompleted);
            }
            this.InvokeAsync("DeleteDMTreatment", new object[] {
                        CommaSeperatedTreatmentIDList}, this.DeleteDMTreatmentOperationCompleted, userState);
        }
        
        private void OnDeleteDMTreatmentOperationCompleted(object arg) {
            if ((this.DeleteDMTreatmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDMTreatmentCompleted(this, new DeleteDMTreatmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateSegmentType", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateSegmentType(ref string SegmentTypeXML) {
            object[] results = this.Invoke("CreateSegmentType", new object[] {
                        SegmentTypeXML});
            SegmentTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateSegmentTypeAsync(string SegmentTypeXML) {
            this.CreateSegmentTypeAsync(SegmentTypeXML, null);
        }
        
        /// <remarks/>
        public void CreateSegmentTypeAsync(string SegmentTypeXML, object userState) {
            if ((this.CreateSegmentTypeOperationCompleted == null)) {
                this.CreateSegmentTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSegmentTypeOperationCompleted);
            }
            this.InvokeAsync("CreateSegmentType", new object[] {
                        SegmentTypeXML}, this.CreateSegmentTypeOperationCompleted, userState);
        }
        
        private void OnCreateSegmentTypeOperationCompleted(object arg) {
            if ((this.CreateSegmentTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSegmentTypeCompleted(this, new CreateSegmentTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateSegmentTypesInBulk", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateSegmentTypesInBulk(string ConfigurationXML, string SegmentTypeXML) {
            object[] results = this.Invoke("CreateSegmentTypesInBulk", new object[] {
                        ConfigurationXML,
                        SegmentTypeXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateSegmentTypesInBulkAsync(string ConfigurationXML, string SegmentTypeXML) {
            this.CreateSegmentTypesInBulkAsync(ConfigurationXML, SegmentTypeXML, null);
        }
        
        /// <remarks/>
        public void CreateSegmentTypesInBulkAsync(string ConfigurationXML, string SegmentTypeXML, object userState) {
            if ((this.CreateSegmentTypesInBulkOperationCompleted == null)) {
                this.CreateSegmentTypesInBulkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSegmentTypesInBulkOperationCompleted);
            }
            this.InvokeAsync("CreateSegmentTypesInBulk", new object[] {
                        ConfigurationXML,
                        SegmentTypeXML}, this.CreateSegmentTypesInBulkOperationCompleted, userState);
        }
        
        private void OnCreateSegmentTypesInBulkOperationCompleted(object arg) {
            if ((this.CreateSegmentTypesInBulkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSegmentTypesInBulkCompleted(this, new CreateSegmentTypesInBulkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateSegmentType", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateSegmentType(ref string SegmentTypeXML) {
            object[] results = this.Invoke("UpdateSegmentType", new object[] {
                        SegmentTypeXML});
            SegmentTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSegmentTypeAsync(string SegmentTypeXML) {
            this.UpdateSegmentTypeAsync(SegmentTypeXML, null);
        }
        
        /// <remarks/>
        public void UpdateSegmentTypeAsync(string SegmentTypeXML, object userState) {
            if ((this.UpdateSegmentTypeOperationCompleted == null)) {
                this.UpdateSegmentTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSegmentTypeOperationCompleted);
            }
            this.InvokeAsync("UpdateSegmentType", new object[] {
                        SegmentTypeXML}, this.UpdateSegmentTypeOperationCompleted, userState);
        }
        
        private void OnUpdateSegmentTypeOperationCompleted(object arg) {
            if ((this.UpdateSegmentTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSegmentTypeCompleted(this, new UpdateSegmentTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetSegmentType", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSegmentType(ulong SegmentTypeID, out string SegmentTypeXML) {
            object[] results = this.Invoke("GetSegmentType", new object[] {
                        SegmentTypeID});
            SegmentTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSegmentTypeAsync(ulong SegmentTypeID) {
            this.GetSegmentTypeAsync(SegmentTypeID, null);
        }
        
        /// <remarks/>
        public void GetSegmentTypeAsync(ulong SegmentTypeID, object userState) {
            if ((this.GetSegmentTypeOperationCompleted == null)) {
                this.GetSegmentTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSegmentTypeOperationCompleted);
            }
            this.InvokeAsync("GetSegmentType", new object[] {
                        SegmentTypeID}, this.GetSegmentTypeOperationCompleted, userState);
        }
        
        private void OnGetSegmentTypeOperationCompleted(object arg) {
            if ((this.GetSegmentTypeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSegmentTypeCompleted(this, new GetSegmentTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetSegmentTypes", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSegmentTypes(string CommaSeparateSegmentTypeIDList, string AssociationSearchXML, out string SegmentTypeXML) {
            object[] results = this.Invoke("GetSegmentTypes", new object[] {
                        CommaSeparateSegmentTypeIDList,
                        AssociationSearchXML});
            SegmentTypeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetSegmentTypesAsync(string CommaSeparateSegmentTypeIDList, string AssociationSearchXML) {
            this.GetSegmentTypesAsync(CommaSeparateSegmentTypeIDList, AssociationSearchXML, null);
        }
        
        /// <remarks/>
        public void GetSegmentTypesAsync(string CommaSeparateSegmentTypeIDList, string AssociationSearchXML, object userState) {
            if ((this.GetSegmentTypesOperationCompleted == null)) {
                this.GetSegmentTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSegmentTypesOperationCompleted);
            }
            this.InvokeAsync("GetSegmentTypes", new object[] {
                        CommaSeparateSegmentTypeIDList,
                        AssociationSearchXML}, this.GetSegmentTypesOperationCompleted, userState);
        }
        
        private void OnGetSegmentTypesOperationCompleted(object arg) {
            if ((this.GetSegmentTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSegmentTypesCompleted(this, new GetSegmentTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteSegment", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteSegment(ulong SegmentID) {
            object[] results = this.Invoke("DeleteSegment", new object[] {
                        SegmentID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteSegmentAsync(ulong SegmentID) {
            this.DeleteSegmentAsync(SegmentID, null);
        }
        
        /// <remarks/>
        public void DeleteSegmentAsync(ulong SegmentID, object userState) {
            if ((this.DeleteSegmentOperationCompleted == null)) {
                this.DeleteSegmentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSegmentOperationCompleted);
            }
            this.InvokeAsync("DeleteSegment", new object[] {
                        SegmentID}, this.DeleteSegmentOperationCompleted, userState);
        }
        
        private void OnDeleteSegmentOperationCompleted(object arg) {
            if ((this.DeleteSegmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSegmentCompleted(this, new DeleteSegmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteSegments", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteSegments(string CommaSeperatedSegmentIDList) {
            object[] results = this.Invoke("DeleteSegments", new object[] {
                        CommaSeperatedSegmentIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteSegmentsAsync(string CommaSeperatedSegmentIDList) {
            this.DeleteSegmentsAsync(CommaSeperatedSegmentIDList, null);
        }
        
        /// <remarks/>
        public void DeleteSegmentsAsync(string CommaSeperatedSegmentIDList, object userState) {
            if ((this.DeleteSegmentsOperationCompleted == null)) {
                this.DeleteSegmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSegmentsOperationCompleted);
            }
            this.InvokeAsync("DeleteSegments", new object[] {
                        CommaSeperatedSegmentIDList}, this.DeleteSegmentsOperationCompleted, userState);
        }
        
        private void OnDeleteSegmentsOperationCompleted(object arg) {
            if ((this.DeleteSegmentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSegmentsCompleted(this, new DeleteSegmentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateIndividualsInBulk", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateIndividualsInBulk(ref string IndividualXML) {
            object[] results = this.Invoke("CreateIndividualsInBulk", new object[] {
                        IndividualXML});
            IndividualXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateIndividualsInBulkAsync(string IndividualXML) {
            this.CreateIndividualsInBulkAsync(IndividualXML, null);
        }
        
        /// <remarks/>
        public void CreateIndividualsInBulkAsync(string IndividualXML, object userState) {
            if ((this.CreateIndividualsInBulkOperationCompleted == null)) {
                this.CreateIndividualsInBulkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateIndividualsInBulkOperationCompleted);
            }
            this.InvokeAsync("CreateIndividualsInBulk", new object[] {
                        IndividualXML}, this.CreateIndividualsInBulkOperationCompleted, userState);
        }
        
        private void OnCreateIndividualsInBulkOperationCompleted(object arg) {
            if ((this.CreateIndividualsInBulkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateIndividualsInBulkCompleted(this, new CreateIndividualsInBulkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateIndividualsInBulk", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateIndividualsInBulk(ref string IndividualXML) {
            object[] results = this.Invoke("UpdateIndividualsInBulk", new object[] {
                        IndividualXML});
            IndividualXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateIndividualsInBulkAsync(string IndividualXML) {
            this.UpdateIndividualsInBulkAsync(IndividualXML, null);
        }
        
        /// <remarks/>
        public void UpdateIndividualsInBulkAsync(string IndividualXML, object userState) {
            if ((this.UpdateIndividualsInBulkOperationCompleted == null)) {
                this.UpdateIndividualsInBulkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateIndividualsInBulkOperationCompleted);
            }
            this.InvokeAsync("UpdateIndividualsInBulk", new object[] {
                        IndividualXML}, this.UpdateIndividualsInBulkOperationCompleted, userState);
        }
        
        private void OnUpdateIndividualsInBulkOperationCompleted(object arg) {
            if ((this.UpdateIndividualsInBulkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateIndividualsInBulkCompleted(this, new UpdateIndividualsInBulkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateIndividual", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateIndividual(ref string IndividualXML) {
            object[] results = this.Invoke("CreateIndividual", new object[] {
                        IndividualXML});
            IndividualXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateIndividualAsync(string IndividualXML) {
            this.CreateIndividualAsync(IndividualXML, null);
        }
        
        /// <remarks/>
        public void CreateIndividualAsync(string IndividualXML, object userState) {
            if ((this.CreateIndividualOperationCompleted == null)) {
                this.CreateIndividualOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateIndividualOperationCompleted);
            }
            this.InvokeAsync("CreateIndividual", new object[] {
                        IndividualXML}, this.CreateIndividualOperationCompleted, userState);
        }
        
        private void OnCreateIndividualOperationCompleted(object arg) {
            if ((this.CreateIndividualCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateIndividualCompleted(this, new CreateIndividualCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateIndividual", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateIndividual(ref string IndividualXML) {
            object[] results = this.Invoke("UpdateIndividual", new object[] {
                        IndividualXML});
            IndividualXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateIndividualAsync(string IndividualXML) {
            this.UpdateIndividualAsync(IndividualXML, null);
        }
        
        /// <remarks/>
        public void UpdateIndividualAsync(string IndividualXML, object userState) {
            if ((this.UpdateIndividualOperationCompleted == null)) {
                this.UpdateIndividualOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateIndividualOperationCompleted);
            }
            this.InvokeAsync("UpdateIndividual", new object[] {
                        IndividualXML}, this.UpdateIndividualOperationCompleted, userState);
        }
        
        private void OnUpdateIndividualOperationCompleted(object arg) {
            if ((this.UpdateIndividualCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateIndividualCompleted(this, new UpdateIndividualCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetIndividual", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetIndividual(ulong IndividualID, out string IndividualXML) {
            object[] results = this.Invoke("GetIndividual", new object[] {
                        IndividualID});
            IndividualXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetIndividualAsync(ulong IndividualID) {
            this.GetIndividualAsync(IndividualID, null);
        }
        
        /// <remarks/>
        public void GetIndividualAsync(ulong IndividualID, object userState) {
            if ((this.GetIndividualOperationCompleted == null)) {
                this.GetIndividualOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIndividualOperationCompleted);
            }
            this.InvokeAsync("GetIndividual", new object[] {
                        IndividualID}, this.GetIndividualOperationCompleted, userState);
        }
        
        private void OnGetIndividualOperationCompleted(object arg) {
            if ((this.GetIndividualCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIndividualCompleted(this, new GetIndividualCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteIndividual", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteIndividual(ulong IndividualID) {
            object[] results = this.Invoke("DeleteIndividual", new object[] {
                        IndividualID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteIndividualAsync(ulong IndividualID) {
            this.DeleteIndividualAsync(IndividualID, null);
        }
        
        /// <remarks/>
        public void DeleteIndividualAsync(ulong IndividualID, object userState) {
            if ((this.DeleteIndividualOperationCompleted == null)) {
                this.DeleteIndividualOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteIndividualOperationCompleted);
            }
            this.InvokeAsync("DeleteIndividual", new object[] {
                        IndividualID}, this.DeleteIndividualOperationCompleted, userState);
        }
        
        private void OnDeleteIndividualOperationCompleted(object arg) {
            if ((this.DeleteIndividualCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteIndividualCompleted(this, new DeleteIndividualCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteIndividuals", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteIndividuals(string CommaSeperatedIndividualIDList) {
            object[] results = this.Invoke("DeleteIndividuals", new object[] {
                        CommaSeperatedIndividualIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteIndividualsAsync(string CommaSeperatedIndividualIDList) {
            this.DeleteIndividualsAsync(CommaSeperatedIndividualIDList, null);
        }
        
        /// <remarks/>
        public void DeleteIndividualsAsync(string CommaSeperatedIndividualIDList, object userState) {
            if ((this.DeleteIndividualsOperationCompleted == null)) {
                this.DeleteIndividualsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteIndividualsOperationCompleted);
            }
            this.InvokeAsync("DeleteIndividuals", new object[] {
                        CommaSeperatedIndividualIDList}, this.DeleteIndividualsOperationCompleted, userState);
        }
        
        private void OnDeleteIndividualsOperationCompleted(object arg) {
            if ((this.DeleteIndividualsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteIndividualsCompleted(this, new DeleteIndividualsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetIndividualCount", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ulong GetIndividualCount(string AssociatedObjectTypeDetails, ref string QueryXML) {
            object[] results = this.Invoke("GetIndividualCount", new object[] {
                        AssociatedObjectTypeDetails,
                        QueryXML});
            QueryXML = ((string)(results[1]));
            return ((ulong)(results[0]));
        }
        
        /// <remarks/>
        public void GetIndividualCountAsync(string AssociatedObjectTypeDetails, string QueryXML) {
            this.GetIndividualCountAsync(AssociatedObjectTypeDetails, QueryXML, null);
        }
        
        /// <remarks/>
        public void GetIndividualCountAsync(string AssociatedObjectTypeDetails, string QueryXML, object userState) {
            if ((this.GetIndividualCountOperationCompleted == null)) {
                this.GetIndividualCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIndividualCountOperationCompleted);
            }
            this.InvokeAsync("GetIndividualCount", new object[] {
                        AssociatedObjectTypeDetails,
                        QueryXML}, this.GetIndividualCountOperationCompleted, userState);
        }
        
        private void OnGetIndividualCountOperationCompleted(object arg) {
            if ((this.GetIndividualCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIndividualCountCompleted(this, new GetIndividualCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetAggregateCountForIndividuals", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAggregateCountForIndividuals(string AssociatedObjectTypeDetails, ref string QueryXML) {
            object[] results = this.Invoke("GetAggregateCountForIndividuals", new object[] {
                        AssociatedObjectTypeDetails,
                        QueryXML});
            QueryXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAggregateCountForIndividualsAsync(string AssociatedObjectTypeDetails, string QueryXML) {
            this.GetAggregateCountForIndividualsAsync(AssociatedObjectTypeDetails, QueryXML, null);
        }
        
        /// <remarks/>
        public void GetAggregateCountForIndividualsAsync(string AssociatedObjectTypeDetails, string QueryXML, object userState) {
            if ((this.GetAggregateCountForIndividualsOperationCompleted == null)) {
                this.GetAggregateCountForIndividualsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAggregateCountForIndividualsOperationCompleted);
            }
            this.InvokeAsync("GetAggregateCountForIndividuals", new object[] {
                        AssociatedObjectTypeDetails,
                        QueryXML}, this.GetAggregateCountForIndividualsOperationCompleted, userState);
        }
        
        private void OnGetAggregateCountForIndividualsOperationCompleted(object arg) {
            if ((this.GetAggregateCountForIndividualsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAggregateCountForIndividualsCompleted(this, new GetAggregateCountForIndividualsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateBusinessOrganizationsInBulk", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateBusinessOrganizationsInBulk(ref string BusinessOrganizationXML) {
            object[] results = this.Invoke("CreateBusinessOrganizationsInBulk", new object[] {
                        BusinessOrganizationXML});
            BusinessOrganizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateBusinessOrganizationsInBulkAsync(string BusinessOrganizationXML) {
            this.CreateBusinessOrganizationsInBulkAsync(BusinessOrganizationXML, null);
        }
        
        /// <remarks/>
        public void CreateBusinessOrganizationsInBulkAsync(string BusinessOrganizationXML, object userState) {
            if ((this.CreateBusinessOrganizationsInBulkOperationCompleted == null)) {
                this.CreateBusinessOrganizationsInBulkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateBusinessOrganizationsInBulkOperationCompleted);
            }
            this.InvokeAsync("CreateBusinessOrganizationsInBulk", new object[] {
                        BusinessOrganizationXML}, this.CreateBusinessOrganizationsInBulkOperationCompleted, userState);
        }
        
        private void OnCreateBusinessOrganizationsInBulkOperationCompleted(object arg) {
            if ((this.CreateBusinessOrganizationsInBulkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateBusinessOrganizationsInBulkCompleted(this, new CreateBusinessOrganizationsInBulkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateBusinessOrganizationsInBulk", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateBusinessOrganizationsInBulk(ref string BusinessOrganizationXML) {
            object[] results = this.Invoke("UpdateBusinessOrganizationsInBulk", new object[] {
                        BusinessOrganizationXML});
            BusinessOrganizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateBusinessOrganizationsInBulkAsync(string BusinessOrganizationXML) {
            this.UpdateBusinessOrganizationsInBulkAsync(BusinessOrganizationXML, null);
        }
        
        /// <remarks/>
        public void UpdateBusinessOrganizationsInBulkAsync(string BusinessOrganizationXML, object userState) {
            if ((this.UpdateBusinessOrganizationsInBulkOperationCompleted == null)) {
                this.UpdateBusinessOrganizationsInBulkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateBusinessOrganizationsInBulkOperationCompleted);
            }
            this.InvokeAsync("UpdateBusinessOrganizationsInBulk", new object[] {
                        BusinessOrganizationXML}, this.UpdateBusinessOrganizationsInBulkOperationCompleted, userState);
        }
        
        private void OnUpdateBusinessOrganizationsInBulkOperationCompleted(object arg) {
            if ((this.UpdateBusinessOrganizationsInBulkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateBusinessOrganizationsInBulkCompleted(this, new UpdateBusinessOrganizationsInBulkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateBusinessOrganization", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateBusinessOrganization(ref string BusinessOrganizationXML) {
            object[] results = this.Invoke("CreateBusinessOrganization", new object[] {
                        BusinessOrganizationXML});
            BusinessOrganizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateBusinessOrganizationAsync(string BusinessOrganizationXML) {
            this.CreateBusinessOrganizationAsync(BusinessOrganizationXML, null);
        }
        
        /// <remarks/>
        public void CreateBusinessOrganizationAsync(string BusinessOrganizationXML, object userState) {
            if ((this.CreateBusinessOrganizationOperationCompleted == null)) {
                this.CreateBusinessOrganizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateBusinessOrganizationOperationCompleted);
            }
            this.InvokeAsync("CreateBusinessOrganization", new object[] {
                        BusinessOrganizationXML}, this.CreateBusinessOrganizationOperationCompleted, userState);
        }
        
        private void OnCreateBusinessOrganizationOperationCompleted(object arg) {
            if ((this.CreateBusinessOrganizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateBusinessOrganizationCompleted(this, new CreateBusinessOrganizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateBusinessOrganization", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateBusinessOrganization(ref string BusinessOrganizationXML) {
            object[] results = this.Invoke("UpdateBusinessOrganization", new object[] {
                        BusinessOrganizationXML});
            BusinessOrganizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateBusinessOrganizationAsync(string BusinessOrganizationXML) {
            this.UpdateBusinessOrganizationAsync(BusinessOrganizationXML, null);
        }
        
        /// <remarks/>
        public void UpdateBusinessOrganizationAsync(string BusinessOrganizationXML, object userState) {
            if ((this.UpdateBusinessOrganizationOperationCompleted == null)) {
                this.UpdateBusinessOrganizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateBusinessOrganizationOperationCompleted);
            }
            this.InvokeAsync("UpdateBusinessOrganization", new object[] {
                        BusinessOrganizationXML}, this.UpdateBusinessOrganizationOperationCompleted, userState);
        }
        
        private void OnUpdateBusinessOrganizationOperationCompleted(object arg) {
            if ((this.UpdateBusinessOrganizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateBusinessOrganizationCompleted(this, new UpdateBusinessOrganizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetBusinessOrganization", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBusinessOrganization(ulong BusinessOrganizationID, out string BusinessOrganizationXML) {
            object[] results = this.Invoke("GetBusinessOrganization", new object[] {
                        BusinessOrganizationID});
            BusinessOrganizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetBusinessOrganizationAsync(ulong BusinessOrganizationID) {
            this.GetBusinessOrganizationAsync(BusinessOrganizationID, null);
        }
        
        /// <remarks/>
        public void GetBusinessOrganizationAsync(ulong BusinessOrganizationID, object userState) {
            if ((this.GetBusinessOrganizationOperationCompleted == null)) {
                this.GetBusinessOrganizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBusinessOrganizationOperationCompleted);
            }
            this.InvokeAsync("GetBusinessOrganization", new object[] {
                        BusinessOrganizationID}, this.GetBusinessOrganizationOperationCompleted, userState);
        }
        
        private void OnGetBusinessOrganizationOperationCompleted(object arg) {
            if ((this.GetBusinessOrganizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetBusinessOrganizationCompleted(this, new GetBusinessOrganizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetAllBusinessOrganization", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllBusinessOrganization(out string BusinessOrganizationXML) {
            object[] results = this.Invoke("GetAllBusinessOrganization", new object[0]);
            BusinessOrganizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllBusinessOrganizationAsync() {
            this.GetAllBusinessOrganizationAsync(null);
        }
        
        /// <remarks/>
        public void GetAllBusinessOrganizationAsync(object userState) {
            if ((this.GetAllBusinessOrganizationOperationCompleted == null)) {
                this.GetAllBusinessOrganizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllBusinessOrganizationOperationCompleted);
            }
            this.InvokeAsync("GetAllBusinessOrganization", new object[0], this.GetAllBusinessOrganizationOperationCompleted, userState);
        }
        
        private void OnGetAllBusinessOrganizationOperationCompleted(object arg) {
            if ((this.GetAllBusinessOrganizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllBusinessOrganizationCompleted(this, new GetAllBusinessOrganizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteBusinessOrganization", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteBusinessOrganization(ulong BusinessOrganizationID) {
            object[] results = this.Invoke("DeleteBusinessOrganization", new object[] {
                        BusinessOrganizationID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteBusinessOrganizationAsync(ulong BusinessOrganizationID) {
            this.DeleteBusinessOrganizationAsync(BusinessOrganizationID, null);
        }
        
        /// <remarks/>
        public void DeleteBusinessOrganizationAsync(ulong BusinessOrganizationID, object userState) {
            if ((this.DeleteBusinessOrganizationOperationCompleted == null)) {
                this.DeleteBusinessOrganizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteBusinessOrganizationOperationCompleted);
            }
            this.InvokeAsync("DeleteBusinessOrganization", new object[] {
                        BusinessOrganizationID}, this.DeleteBusinessOrganizationOperationCompleted, userState);
        }
        
        private void OnDeleteBusinessOrganizationOperationCompleted(object arg) {
            if ((this.DeleteBusinessOrganizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteBusinessOrganizationCompleted(this, new DeleteBusinessOrganizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteBusinessOrganizations", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteBusinessOrganizations(string CommaSeperatedBusinessOrganizationIDList) {
            object[] results = this.Invoke("DeleteBusinessOrganizations", new object[] {
                        CommaSeperatedBusinessOrganizationIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteBusinessOrganizationsAsync(string CommaSeperatedBusinessOrganizationIDList) {
            this.DeleteBusinessOrganizationsAsync(CommaSeperatedBusinessOrganizationIDList, null);
        }
        
        /// <remarks/>
        public void DeleteBusinessOrganizationsAsync(string CommaSeperatedBusinessOrganizationIDList, object userState) {
            if ((this.DeleteBusinessOrganizationsOperationCompleted == null)) {
                this.DeleteBusinessOrganizationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteBusinessOrganizationsOperationCompleted);
            }
            this.InvokeAsync("DeleteBusinessOrganizations", new object[] {
                        CommaSeperatedBusinessOrganizationIDList}, this.DeleteBusinessOrganizationsOperationCompleted, userState);
        }
        
        private void OnDeleteBusinessOrganizationsOperationCompleted(object arg) {
            if ((this.DeleteBusinessOrganizationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteBusinessOrganizationsCompleted(this, new DeleteBusinessOrganizationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DumpData", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DumpData(string DumpDataXML) {
            object[] results = this.Invoke("DumpData", new object[] {
                        DumpDataXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DumpDataAsync(string DumpDataXML) {
            this.DumpDataAsync(DumpDataXML, null);
        }
        
        /// <remarks/>
        public void DumpDataAsync(string DumpDataXML, object userState) {
            if ((this.DumpDataOperationCompleted == null)) {
                this.DumpDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDumpDataOperationCompleted);
            }
            this.InvokeAsync("DumpData", new object[] {
                        DumpDataXML}, this.DumpDataOperationCompleted, userState);
        }
        
        private void OnDumpDataOperationCompleted(object arg) {
            if ((this.DumpDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DumpDataCompleted(this, new DumpDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateETLProcess", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateETLProcess(ref string ETLProcessXML) {
            object[] results = this.Invoke("CreateETLProcess", new object[] {
                        ETLProcessXML});
            ETLProcessXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateETLProcessAsync(string ETLProcessXML) {
            this.CreateETLProcessAsync(ETLProcessXML, null);
        }
        
        /// <remarks/>
        public void CreateETLProcessAsync(string ETLProcessXML, object userState) {
            if ((this.CreateETLProcessOperationCompleted == null)) {
                this.CreateETLProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateETLProcessOperationCompleted);
            }
            this.InvokeAsync("CreateETLProcess", new object[] {
                        ETLProcessXML}, this.CreateETLProcessOperationCompleted, userState);
        }
        
        private void OnCreateETLProcessOperationCompleted(object arg) {
            if ((this.CreateETLProcessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateETLProcessCompleted(this, new CreateETLProcessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateETLProcess", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateETLProcess(ref string ETLProcessXML) {
            object[] results = this.Invoke("UpdateETLProcess", new object[] {
                        ETLProcessXML});
            ETLProcessXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateETLProcessAsync(string ETLProcessXML) {
            this.UpdateETLProcessAsync(ETLProcessXML, null);
        }
        
        /// <remarks/>
        public void UpdateETLProcessAsync(string ETLProcessXML, object userState) {
            if ((this.UpdateETLProcessOperationCompleted == null)) {
                this.UpdateETLProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateETLProcessOperationCompleted);
            }
            this.InvokeAsync("UpdateETLProcess", new object[] {
                        ETLProcessXML}, this.UpdateETLProcessOperationCompleted, userState);
        }
        
        private void OnUpdateETLProcessOperationCompleted(object arg) {
            if ((this.UpdateETLProcessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateETLProcessCompleted(this, new UpdateETLProcessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteETLProcess", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteETLProcess(ulong ETLProcessID) {
            object[] results = this.Invoke("DeleteETLProcess", new object[] {
                        ETLProcessID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteETLProcessAsync(ulong ETLProcessID) {
            this.DeleteETLProcessAsync(ETLProcessID, null);
        }
        
        /// <remarks/>
        public void DeleteETLProcessAsync(ulong ETLProcessID, object userState) {
            if ((this.DeleteETLProcessOperationCompleted == null)) {
                this.DeleteETLProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteETLProcessOperationCompleted);
            }
            this.InvokeAsync("DeleteETLProcess", new object[] {
                        ETLProcessID}, this.DeleteETLProcessOperationCompleted, userState);
        }
        
        private void OnDeleteETLProcessOperationCompleted(object arg) {
            if ((this.DeleteETLProcessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteETLProcessCompleted(this, new DeleteETLProcessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteETLProcesses", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteETLProcesses(string CommaSeperatedETLProcessIDList) {
            object[] results = this.Invoke("DeleteETLProcesses", new object[] {
                        CommaSeperatedETLProcessIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteETLProcessesAsync(string CommaSeperatedETLProcessIDList) {
            this.DeleteETLProcessesAsync(CommaSeperatedETLProcessIDList, null);
        }
        
        /// <remarks/>
        public void DeleteETLProcessesAsync(string CommaSeperatedETLProcessIDList, object userState) {
            if ((this.DeleteETLProcessesOperationCompleted == null)) {
                this.DeleteETLProcessesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteETLProcessesOperationCompleted);
            }
            this.InvokeAsync("DeleteETLProcesses", new object[] {
                        CommaSeperatedETLProcessIDList}, this.DeleteETLProcessesOperationCompleted, userState);
        }
        
        private void OnDeleteETLProcessesOperationCompleted(object arg) {
            if ((this.DeleteETLProcessesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteETLProcessesCompleted(this, new DeleteETLProcessesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetETLProcess", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetETLProcess(ulong ETLProcessID, out string ETLProcessXML) {
            object[] results = this.Invoke("GetETLProcess", new object[] {
                        ETLProcessID});
            ETLProcessXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetETLProcessAsync(ulong ETLProcessID) {
            this.GetETLProcessAsync(ETLProcessID, null);
        }
        
        /// <remarks/>
        public void GetETLProcessAsync(ulong ETLProcessID, object userState) {
            if ((this.GetETLProcessOperationCompleted == null)) {
                this.GetETLProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetETLProcessOperationCompleted);
            }
            this.InvokeAsync("GetETLProcess", new object[] {
                        ETLProcessID}, this.GetETLProcessOperationCompleted, userState);
        }
        
        private void OnGetETLProcessOperationCompleted(object arg) {
            if ((this.GetETLProcessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetETLProcessCompleted(this, new GetETLProcessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateTargetGroup", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateTargetGroup(ref string TargetGroupXML) {
            object[] results = this.Invoke("CreateTargetGroup", new object[] {
                        TargetGroupXML});
            TargetGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateTargetGroupAsync(string TargetGroupXML) {
            this.CreateTargetGroupAsync(TargetGroupXML, null);
        }
        
        /// <remarks/>
        public void CreateTargetGroupAsync(string TargetGroupXML, object userState) {
            if ((this.CreateTargetGroupOperationCompleted == null)) {
                this.CreateTargetGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateTargetGroupOperationCompleted);
            }
            this.InvokeAsync("CreateTargetGroup", new object[] {
                        TargetGroupXML}, this.CreateTargetGroupOperationCompleted, userState);
        }
        
        private void OnCreateTargetGroupOperationCompleted(object arg) {
            if ((this.CreateTargetGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateTargetGroupCompleted(this, new CreateTargetGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateTargetGroup", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateTargetGroup(ref string TargetGroupXML) {
            object[] results = this.Invoke("UpdateTargetGroup", new object[] {
                        TargetGroupXML});
            TargetGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateTargetGroupAsync(string TargetGroupXML) {
            this.UpdateTargetGroupAsync(TargetGroupXML, null);
        }
        
        /// <remarks/>
        public void UpdateTargetGroupAsync(string TargetGroupXML, object userState) {
            if ((this.UpdateTargetGroupOperationCompleted == null)) {
                this.UpdateTargetGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateTargetGroupOperationCompleted);
            }
            this.InvokeAsync("UpdateTargetGroup", new object[] {
                        TargetGroupXML}, this.UpdateTargetGroupOperationCompleted, userState);
        }
        
        private void OnUpdateTargetGroupOperationCompleted(object arg) {
            if ((this.UpdateTargetGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateTargetGroupCompleted(this, new UpdateTargetGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteTargetGroup", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteTargetGroup(string CommaSeperatedTargetGroupIDList) {
            object[] results = this.Invoke("DeleteTargetGroup", new object[] {
                        CommaSeperatedTargetGroupIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteTargetGroupAsync(string CommaSeperatedTargetGroupIDList) {
            this.DeleteTargetGroupAsync(CommaSeperatedTargetGroupIDList, null);
        }
        
        /// <remarks/>
        public void DeleteTargetGroupAsync(string CommaSeperatedTargetGroupIDList, object userState) {
            if ((this.DeleteTargetGroupOperationCompleted == null)) {
                this.DeleteTargetGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteTargetGroupOperationCompleted);
            }
            this.InvokeAsync("DeleteTargetGroup", new object[] {
                        CommaSeperatedTargetGroupIDList}, this.DeleteTargetGroupOperationCompleted, userState);
        }
        
        private void OnDeleteTargetGroupOperationCompleted(object arg) {
            if ((this.DeleteTargetGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteTargetGroupCompleted(this, new DeleteTargetGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetTargetGroup", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTargetGroup(ulong TargetGroupID, string AssociationSearchXML, out string TargetGroupXML) {
            object[] results = this.Invoke("GetTargetGroup", new object[] {
                        TargetGroupID,
                        AssociationSearchXML});
            TargetGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetTargetGroupAsync(ulong TargetGroupID, string AssociationSearchXML) {
            this.GetTargetGroupAsync(TargetGroupID, AssociationSearchXML, null);
        }
        
        /// <remarks/>
        public void GetTargetGroupAsync(ulong TargetGroupID, string AssociationSearchXML, object userState) {
            if ((this.GetTargetGroupOperationCompleted == null)) {
                this.GetTargetGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTargetGroupOperationCompleted);
            }
            this.InvokeAsync("GetTargetGroup", new object[] {
                        TargetGroupID,
                        AssociationSearchXML}, this.GetTargetGroupOperationCompleted, userState);
        }
        
        private void OnGetTargetGroupOperationCompleted(object arg) {
            if ((this.GetTargetGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTargetGroupCompleted(this, new GetTargetGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetTargetGroups", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTargetGroups(string CommaSeparateTargetGroupIDList, string AssociationSearchXML, out string TargetGroupXML) {
            object[] results = this.Invoke("GetTargetGroups", new object[] {
                        CommaSeparateTargetGroupIDList,
                        AssociationSearchXML});
            TargetGroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetTargetGroupsAsync(string CommaSeparateTargetGroupIDList, string AssociationSearchXML) {
            this.GetTargetGroupsAsync(CommaSeparateTargetGroupIDList, AssociationSearchXML, null);
        }
        
        /// <remarks/>
        public void GetTargetGroupsAsync(string CommaSeparateTargetGroupIDList, string AssociationSearchXML, object userState) {
            if ((this.GetTargetGroupsOperationCompleted == null)) {
                this.GetTargetGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTargetGroupsOperationCompleted);
            }
            this.InvokeAsync("GetTargetGroups", new object[] {
                        CommaSeparateTargetGroupIDList,
                        AssociationSearchXML}, this.GetTargetGroupsOperationCompleted, userState);
        }
        
        private void OnGetTargetGroupsOperationCompleted(object arg) {
            if ((this.GetTargetGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTargetGroupsCompleted(this, new GetTargetGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/CreateDMMessage", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateDMMessage(ref string MessageXML) {
            object[] results = this.Invoke("CreateDMMessage", new object[] {
                        MessageXML});
            MessageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateDMMessageAsync(string MessageXML) {
            this.CreateDMMessageAsync(MessageXML, null);
        }
        
        /// <remarks/>
        public void CreateDMMessageAsync(string MessageXML, object userState) {
            if ((this.CreateDMMessageOperationCompleted == null)) {
                this.CreateDMMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateDMMessageOperationCompleted);
            }
            this.InvokeAsync("CreateDMMessage", new object[] {
                        MessageXML}, this.CreateDMMessageOperationCompleted, userState);
        }
        
        private void OnCreateDMMessageOperationCompleted(object arg) {
            if ((this.CreateDMMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateDMMessageCompleted(this, new CreateDMMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/UpdateDMMessage", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateDMMessage(ref string MessageXML) {
            object[] results = this.Invoke("UpdateDMMessage", new object[] {
                        MessageXML});
            MessageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateDMMessageAsync(string MessageXML) {
            this.UpdateDMMessageAsync(MessageXML, null);
        }
        
        /// <remarks/>
        public void UpdateDMMessageAsync(string MessageXML, object userState) {
            if ((this.UpdateDMMessageOperationCompleted == null)) {
                this.UpdateDMMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDMMessageOperationCompleted);
            }
            this.InvokeAsync("UpdateDMMessage", new object[] {
                        MessageXML}, this.UpdateDMMessageOperationCompleted, userState);
        }
        
        private void OnUpdateDMMessageOperationCompleted(object arg) {
            if ((this.UpdateDMMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDMMessageCompleted(this, new UpdateDMMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/DeleteDMMessage", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteDMMessage(string CommaSeperatedTreatmentIDList) {
            object[] results = this.Invoke("DeleteDMMessage", new object[] {
                        CommaSeperatedTreatmentIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteDMMessageAsync(string CommaSeperatedTreatmentIDList) {
            this.DeleteDMMessageAsync(CommaSeperatedTreatmentIDList, null);
        }
        
        /// <remarks/>
        public void DeleteDMMessageAsync(string CommaSeperatedTreatmentIDList, object userState) {
            if ((this.DeleteDMMessageOperationCompleted == null)) {
                this.DeleteDMMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDMMessageOperationCompleted);
            }
            this.InvokeAsync("DeleteDMMessage", new object[] {
                        CommaSeperatedTreatmentIDList}, this.DeleteDMMessageOperationCompleted, userState);
        }
        
        private void OnDeleteDMMessageOperationCompleted(object arg) {
            if ((this.DeleteDMMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDMMessageCompleted(this, new DeleteDMMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetDMMessage", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDMMessage(ulong DMMessageID, out string MessageXML) {
            object[] results = this.Invoke("GetDMMessage", new object[] {
                        DMMessageID});
            MessageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDMMessageAsync(ulong DMMessageID) {
            this.GetDMMessageAsync(DMMessageID, null);
        }
        
        /// <remarks/>
        public void GetDMMessageAsync(ulong DMMessageID, object userState) {
            if ((this.GetDMMessageOperationCompleted == null)) {
                this.GetDMMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDMMessageOperationCompleted);
            }
            this.InvokeAsync("GetDMMessage", new object[] {
                        DMMessageID}, this.GetDMMessageOperationCompleted, userState);
        }
        
        private void OnGetDMMessageOperationCompleted(object arg) {
            if ((this.GetDMMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDMMessageCompleted(this, new GetDMMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza WebServices/GetDMMessages", RequestNamespace="Welbeza WebServices", ResponseNamespace="Welbeza WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDMMessages(string Filter_XML, string AssociationXML, out string returnMessageXML) {
            object[] results = this.Invoke("GetDMMessages", new object[] {
                        Filter_XML,
                        AssociationXML});
            returnMessageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDMMessagesAsync(string Filter_XML, string AssociationXML) {
            this.GetDMMessagesAsync(Filter_XML, AssociationXML, null);
        }
        
        /// <remarks/>
        public void GetDMMessagesAsync(string Filter_XML, string AssociationXML, object userState) {
            if ((this.GetDMMessagesOperationCompleted == null)) {
                this.GetDMMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDMMessagesOperationCompleted);
            }
            this.InvokeAsync("GetDMMessages", new object[] {
                        Filter_XML,
                        AssociationXML}, this.GetDMMessagesOperationCompleted, userState);
        }
        
        private void OnGetDMMessagesOperationCompleted(object arg) {
            if ((this.GetDMMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDMMessagesCompleted(this, new GetDMMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
