namespace Welbeza.WebServices.ALStrategicPlannerWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void ImportActualsCompletedEventHandler(object sender, ImportActualsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteUserAtLowerLevel_ForPlanCompletedEventHandler(object sender, DeleteUserAtLowerLevel_ForPlanCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteUserAtLowerLevel_ForMarketingActivityCompletedEventHandler(object sender, DeleteUserAtLowerLevel_ForMarketingActivityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void ReplaceUserCompletedEventHandler(object sender, ReplaceUserCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void ValidateVerticalForecastsForSandBoxCompletedEventHandler(object sender, ValidateVerticalForecastsForSandBoxCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void ValidateVerticalForecastsForMoveActivityCompletedEventHandler(object sender, ValidateVerticalForecastsForMoveActivityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateAllocationCompletedEventHandler(object sender, UpdateAllocationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void FetchUserRolesOfUserOnPlanCompletedEventHandler(object sender, FetchUserRolesOfUserOnPlanCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetAllMeasurementTypesCompletedEventHandler(object sender, GetAllMeasurementTypesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void MoveActivityCompletedEventHandler(object sender, MoveActivityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetActualsJobsCompletedEventHandler(object sender, GetActualsJobsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UserRolesBatchUpdatesCompletedEventHandler(object sender, UserRolesBatchUpdatesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteResourcesCompletedEventHandler(object sender, DeleteResourcesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateRateCardItemTypeCompletedEventHandler(object sender, UpdateRateCardItemTypeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteRateCardItemTypeCompletedEventHandler(object sender, DeleteRateCardItemTypeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateKPITypeCompletedEventHandler(object sender, UpdateKPITypeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteKPITypesCompletedEventHandler(object sender, DeleteKPITypesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateMeasurementTypeCompletedEventHandler(object sender, UpdateMeasurementTypeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteMeasurementTypesCompletedEventHandler(object sender, DeleteMeasurementTypesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateMarketingActivity_ATSCompletedEventHandler(object sender, UpdateMarketingActivity_ATSCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetBusinessUnitListCompletedEventHandler(object sender, GetBusinessUnitListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void PropagateBUUniverseCompletedEventHandler(object sender, PropagateBUUniverseCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetBusinessUnitCompletedEventHandler(object sender, GetBusinessUnitCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateBusinessUnitCompletedEventHandler(object sender, UpdateBusinessUnitCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteBusinessUnitCompletedEventHandler(object sender, DeleteBusinessUnitCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void RecalculateAllKPIsCompletedEventHandler(object sender, RecalculateAllKPIsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void RecalculateKPIsCompletedEventHandler(object sender, RecalculateKPIsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetMesurementListCompletedEventHandler(object sender, GetMesurementListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateMesurementCompletedEventHandler(object sender, UpdateMesurementCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteMesurementsCompletedEventHandler(object sender, DeleteMesurementsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateMeasurementsCompletedEventHandler(object sender, UpdateMeasurementsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetMesurementCompletedEventHandler(object sender, GetMesurementCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteMesurementCompletedEventHandler(object sender, DeleteMesurementCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCommitmentListCompletedEventHandler(object sender, GetCommitmentListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateCommitmentFieldsCompletedEventHandler(object sender, UpdateCommitmentFieldsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateCommitmentCompletedEventHandler(object sender, UpdateCommitmentCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCommitmentCompletedEventHandler(object sender, GetCommitmentCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteCommitmentCompletedEventHandler(object sender, DeleteCommitmentCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateInvoiceCompletedEventHandler(object sender, UpdateInvoiceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetInvoiceCompletedEventHandler(object sender, GetInvoiceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetInvoiceListCompletedEventHandler(object sender, GetInvoiceListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteInvoiceCompletedEventHandler(object sender, DeleteInvoiceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void MarkCommitmentAsVoidCompletedEventHandler(object sender, MarkCommitmentAsVoidCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetInvoiceExCompletedEventHandler(object sender, GetInvoiceExCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCommitmentExCompletedEventHandler(object sender, GetCommitmentExCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetFinancialAccountListCompletedEventHandler(object sender, GetFinancialAccountListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetFinancialAccountCompletedEventHandler(object sender, GetFinancialAccountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateFinancialAccountCompletedEventHandler(object sender, UpdateFinancialAccountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteFinancialAccountCompletedEventHandler(object sender, DeleteFinancialAccountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetVendorListCompletedEventHandler(object sender, GetVendorListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetVendorCompletedEventHandler(object sender, GetVendorCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateVendorCompletedEventHandler(object sender, UpdateVendorCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteVendorCompletedEventHandler(object sender, DeleteVendorCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCostCategoryListCompletedEventHandler(object sender, GetCostCategoryListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCostCategoryCompletedEventHandler(object sender, GetCostCategoryCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateCostCategoryCompletedEventHandler(object sender, UpdateCostCategoryCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCostCenterListCompletedEventHandler(object sender, GetCostCenterListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCostCenterCompletedEventHandler(object sender, GetCostCenterCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateCostCenterCompletedEventHandler(object sender, UpdateCostCenterCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetApprovalTypesCompletedEventHandler(object sender, GetApprovalTypesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteCostCategoryCompletedEventHandler(object sender, DeleteCostCategoryCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteCostCenterCompletedEventHandler(object sender, DeleteCostCenterCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetMarketingActivityCompletedEventHandler(object sender, GetMarketingActivityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteMarketingActivityCompletedEventHandler(object sender, DeleteMarketingActivityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateMarketingActivityCompletedEventHandler(object sender, UpdateMarketingActivityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetMarketingActivity_ATSBreakupCompletedEventHandler(object sender, GetMarketingActivity_ATSBreakupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetNHPathCompletedEventHandler(object sender, GetNHPathCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetMarketingActivityListCompletedEventHandler(object sender, GetMarketingActivityListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateMarketingActivityExCompletedEventHandler(object sender, UpdateMarketingActivityExCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateMarketingActivityForObjectivesCompletedEventHandler(object sender, UpdateMarketingActivityForObjectivesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateBudgetForecastForMarketingActivityCompletedEventHandler(object sender, UpdateBudgetForecastForMarketingActivityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetParentMarketingActivityCompletedEventHandler(object sender, GetParentMarketingActivityCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void CreateWorkItemAndCalculateEstimateCompletedEventHandler(object sender, CreateWorkItemAndCalculateEstimateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void CreateWorkItemCompletedEventHandler(object sender, CreateWorkItemCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteWorkItemsAndCalculateEstimateCompletedEventHandler(object sender, DeleteWorkItemsAndCalculateEstimateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteWorkItemsCompletedEventHandler(object sender, DeleteWorkItemsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteWorkItemCompletedEventHandler(object sender, DeleteWorkItemCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteEstimateCompletedEventHandler(object sender, DeleteEstimateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateWorkItemAndCalculateEstimateCompletedEventHandler(object sender, UpdateWorkItemAndCalculateEstimateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateEstimateCompletedEventHandler(object sender, UpdateEstimateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateWorkItemCompletedEventHandler(object sender, UpdateWorkItemCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void LockWorkItemsCompletedEventHandler(object sender, LockWorkItemsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UnlockWorkItemsCompletedEventHandler(object sender, UnlockWorkItemsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetPlanCompletedEventHandler(object sender, GetPlanCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetPlanListCompletedEventHandler(object sender, GetPlanListCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdatePlanCompletedEventHandler(object sender, UpdatePlanCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdatePlanExCompletedEventHandler(object sender, UpdatePlanExCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateEntitiesCompletedEventHandler(object sender, UpdateEntitiesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeletePlanCompletedEventHandler(object sender, DeletePlanCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UnlockUserSandboxInstancesCompletedEventHandler(object sender, UnlockUserSandboxInstancesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void ReleaseUnusedMoneyCompletedEventHandler(object sender, ReleaseUnusedMoneyCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void ReleaseMoneyExCompletedEventHandler(object sender, ReleaseMoneyExCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void ReconcileBatchCompletedEventHandler(object sender, ReconcileBatchCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void setExpireEstimatesCompletedEventHandler(object sender, setExpireEstimatesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void SendNotificationForRevisedEstimatesCompletedEventHandler(object sender, SendNotificationForRevisedEstimatesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteEstimatesCompletedEventHandler(object sender, DeleteEstimatesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateBudgetForecastForPlanCompletedEventHandler(object sender, UpdateBudgetForecastForPlanCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetCommitmentProcessCompletedEventHandler(object sender, GetCommitmentProcessCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteForecastConfigurationCompletedEventHandler(object sender, DeleteForecastConfigurationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateForecastConfigurationCompletedEventHandler(object sender, UpdateForecastConfigurationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.5420")]
    public delegate void EditBottomUpForPlanCompletedEventHandler(object sender, EditBottomUpForPlanCompletedEventArgs e);
}
