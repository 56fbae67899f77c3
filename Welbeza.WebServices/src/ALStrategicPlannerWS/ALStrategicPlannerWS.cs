#pragma warning disable 1591

namespace Welbeza.WebServices.ALStrategicPlannerWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALStrategicPlannerWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALStrategicPlannerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private ALServiceHeader aLServiceHeaderValueField;
        
        private System.Threading.SendOrPostCallback UpdateForecastConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteForecastConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBudgetForecastForPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBudgetForecastForMarketingActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateVerticalForecastsForSandBoxOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateVerticalForecastsForMoveActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreatePlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPlanListOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBusinessUnitListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBusinessUnitOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateBusinessUnitOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBusinessUnitOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteBusinessUnitOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCostCenterOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCostCenterOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCostCenterOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCostCenterListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCostCenterOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateMarketingActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMarketingActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMarketingActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMarketingActivity_ATSBreakupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMarketingActivityListOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMarketingActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReleaseUnusedMoneyOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCommitmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCommitmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCommitmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCommitmentListOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCommitmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkCommitmentAsVoidOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCommitmentFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateInvoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteInvoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInvoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInvoiceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateInvoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVendorListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParentMarketingActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateVendorOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteVendorOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateVendorOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVendorOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReconcileBatchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNHPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFinancialAccountListOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateFinancialAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFinancialAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFinancialAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFinancialAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCostCategoryListOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCostCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCostCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCostCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCostCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInvoiceExOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCommitmentExOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllMeasurementTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateMeasurementTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMeasurementTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMeasurementTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateMesurementOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateMeasurementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMesurementOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMesurementOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMesurementOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMesurementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMesurementListOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateKPITypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateKPITypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteKPITypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RecalculateKPIsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RecalculateAllKPIsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMeasurementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePlanExOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMarketingActivityExOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMarketingActivity_ATSOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReleaseMoneyExOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckChildsObjectivesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMarketingActivityForObjectivesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApplyBulkChangesOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditBottomUpForPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback AbortBulkUpdatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnlockUserSandboxInstancesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreatePlanSandboxForMultiYearActivitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback AlignMarketingActivitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback AllocateResourcesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteResourcesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAllocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateEstimateOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateEstimateOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteEstimatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteEstimateOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateEstimateVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyEstimatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetApprovalTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback AssociateProcessWithParentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApplyNewRateCardOperationCompleted;
        
        private System.Threading.SendOrPostCallback setExpireEstimatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendNotificationForRevisedEstimatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateWorkItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateWorkItemAndCalculateEstimateOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateWorkItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateWorkItemAndCalculateEstimateOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteWorkItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteWorkItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteWorkItemsAndCalculateEstimateOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyWorkItemWithNewRatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyWorkItemWithNewRatesAndCalculateEstimateOperationCompleted;
        
        private System.Threading.SendOrPostCallback LockWorkItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnlockWorkItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CloneUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReplaceUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback FetchUserRolesOfUserOnPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteUserAtLowerLevel_ForPlanOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteUserAtLowerLevel_ForMarketingActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback UserRolesBatchUpdatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateRateCardItemTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteRateCardItemTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateRateCardItemTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback ImportActualsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetActualsJobsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateImportInvoiceLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCommitmentProcessOperationCompleted;
        
        private System.Threading.SendOrPostCallback PropagateBUUniverseOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateEntitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback BatchUpdateMarketingActivityFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateForecastConfigurationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ALStrategicPlannerWS() {
            this.Url = global::Welbeza.WebServices.Properties.Settings.Default.CaltaLio_ALStrategicPlannerWS_ALStrategicPlannerWS;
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
        public event UpdateForecastConfigurationCompletedEventHandler UpdateForecastConfigurationCompleted;
        
        /// <remarks/>
        public event DeleteForecastConfigurationCompletedEventHandler DeleteForecastConfigurationCompleted;
        
        /// <remarks/>
        public event UpdateBudgetForecastForPlanCompletedEventHandler UpdateBudgetForecastForPlanCompleted;
        
        /// <remarks/>
        public event UpdateBudgetForecastForMarketingActivityCompletedEventHandler UpdateBudgetForecastForMarketingActivityCompleted;
        
        /// <remarks/>
        public event ValidateVerticalForecastsForSandBoxCompletedEventHandler ValidateVerticalForecastsForSandBoxCompleted;
        
        /// <remarks/>
        public event ValidateVerticalForecastsForMoveActivityCompletedEventHandler ValidateVerticalForecastsForMoveActivityCompleted;
        
        /// <remarks/>
        public event CreatePlanCompletedEventHandler CreatePlanCompleted;
        
        /// <remarks/>
        public event DeletePlanCompletedEventHandler DeletePlanCompleted;
        
        /// <remarks/>
        public event UpdatePlanCompletedEventHandler UpdatePlanCompleted;
        
        /// <remarks/>
        public event GetPlanCompletedEventHandler GetPlanCompleted;
        
        /// <remarks/>
        public event GetPlanListCompletedEventHandler GetPlanListCompleted;
        
        /// <remarks/>
        public event CopyPlanCompletedEventHandler CopyPlanCompleted;
        
        /// <remarks/>
        public event GetBusinessUnitListCompletedEventHandler GetBusinessUnitListCompleted;
        
        /// <remarks/>
        public event GetBusinessUnitCompletedEventHandler GetBusinessUnitCompleted;
        
        /// <remarks/>
        public event CreateBusinessUnitCompletedEventHandler CreateBusinessUnitCompleted;
        
        /// <remarks/>
        public event UpdateBusinessUnitCompletedEventHandler UpdateBusinessUnitCompleted;
        
        /// <remarks/>
        public event DeleteBusinessUnitCompletedEventHandler DeleteBusinessUnitCompleted;
        
        /// <remarks/>
        public event CreateCostCenterCompletedEventHandler CreateCostCenterCompleted;
        
        /// <remarks/>
        public event DeleteCostCenterCompletedEventHandler DeleteCostCenterCompleted;
        
        /// <remarks/>
        public event UpdateCostCenterCompletedEventHandler UpdateCostCenterCompleted;
        
        /// <remarks/>
        public event GetCostCenterListCompletedEventHandler GetCostCenterListCompleted;
        
        /// <remarks/>
        public event GetCostCenterCompletedEventHandler GetCostCenterCompleted;
        
        /// <remarks/>
        public event CreateMarketingActivityCompletedEventHandler CreateMarketingActivityCompleted;
        
        /// <remarks/>
        public event DeleteMarketingActivityCompletedEventHandler DeleteMarketingActivityCompleted;
    }
}

#pragma warning restore 1591
