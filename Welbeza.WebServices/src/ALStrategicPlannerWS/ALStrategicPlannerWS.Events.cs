namespace Welbeza.WebServices.ALStrategicPlannerWS {
    
    
    public partial class ALStrategicPlannerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event AbortBulkUpdatesCompletedEventHandler AbortBulkUpdatesCompleted;
        
        /// <remarks/>
        public event AlignMarketingActivitiesCompletedEventHandler AlignMarketingActivitiesCompleted;
        
        /// <remarks/>
        public event AllocateResourcesCompletedEventHandler AllocateResourcesCompleted;
        
        /// <remarks/>
        public event ApplyBulkChangesCompletedEventHandler ApplyBulkChangesCompleted;
        
        /// <remarks/>
        public event CheckChildsObjectivesCompletedEventHandler CheckChildsObjectivesCompleted;
        
        /// <remarks/>
        public event CreateCommitmentCompletedEventHandler CreateCommitmentCompleted;
        
        /// <remarks/>
        public event CreateEstimateCompletedEventHandler CreateEstimateCompleted;
        
        /// <remarks/>
        public event CreateInvoiceCompletedEventHandler CreateInvoiceCompleted;
        
        /// <remarks/>
        public event CreateKPITypeCompletedEventHandler CreateKPITypeCompleted;
        
        /// <remarks/>
        public event CreatePlanSandboxForMultiYearActivitiesCompletedEventHandler CreatePlanSandboxForMultiYearActivitiesCompleted;
        
        /// <remarks/>
        public event DeleteCommitmentCompletedEventHandler DeleteCommitmentCompleted;
        
        /// <remarks/>
        public event DeleteEstimatesCompletedEventHandler DeleteEstimatesCompleted;
        
        /// <remarks/>
        public event DeleteInvoiceCompletedEventHandler DeleteInvoiceCompleted;
        
        /// <remarks/>
        public event DeleteKPITypesCompletedEventHandler DeleteKPITypesCompleted;
        
        /// <remarks/>
        public event DeleteResourcesCompletedEventHandler DeleteResourcesCompleted;
        
        /// <remarks/>
        public event EditBottomUpForPlanCompletedEventHandler EditBottomUpForPlanCompleted;
        
        /// <remarks/>
        public event GetCommitmentCompletedEventHandler GetCommitmentCompleted;
        
        /// <remarks/>
        public event GetCommitmentListCompletedEventHandler GetCommitmentListCompleted;
        
        /// <remarks/>
        public event GetInvoiceCompletedEventHandler GetInvoiceCompleted;
        
        /// <remarks/>
        public event GetMarketingActivityCompletedEventHandler GetMarketingActivityCompleted;
        
        /// <remarks/>
        public event GetMarketingActivityListCompletedEventHandler GetMarketingActivityListCompleted;
        
        /// <remarks/>
        public event GetMarketingActivity_ATSBreakupCompletedEventHandler GetMarketingActivity_ATSBreakupCompleted;
        
        /// <remarks/>
        public event MarkCommitmentAsVoidCompletedEventHandler MarkCommitmentAsVoidCompleted;
        
        /// <remarks/>
        public event MoveActivityCompletedEventHandler MoveActivityCompleted;
        
        /// <remarks/>
        public event RecalculateAllKPIsCompletedEventHandler RecalculateAllKPIsCompleted;
        
        /// <remarks/>
        public event RecalculateKPIsCompletedEventHandler RecalculateKPIsCompleted;
        
        /// <remarks/>
        public event ReleaseMoneyExCompletedEventHandler ReleaseMoneyExCompleted;
        
        /// <remarks/>
        public event ReleaseUnusedMoneyCompletedEventHandler ReleaseUnusedMoneyCompleted;
        
        /// <remarks/>
        public event UnlockUserSandboxInstancesCompletedEventHandler UnlockUserSandboxInstancesCompleted;
        
        /// <remarks/>
        public event UpdateAllocationCompletedEventHandler UpdateAllocationCompleted;
        
        /// <remarks/>
        public event UpdateCommitmentCompletedEventHandler UpdateCommitmentCompleted;
        
        /// <remarks/>
        public event UpdateCommitmentFieldsCompletedEventHandler UpdateCommitmentFieldsCompleted;
        
        /// <remarks/>
        public event UpdateEstimateCompletedEventHandler UpdateEstimateCompleted;
        
        /// <remarks/>
        public event UpdateKPITypeCompletedEventHandler UpdateKPITypeCompleted;
        
        /// <remarks/>
        public event UpdateMarketingActivityCompletedEventHandler UpdateMarketingActivityCompleted;
        
        /// <remarks/>
        public event UpdateMarketingActivityExCompletedEventHandler UpdateMarketingActivityExCompleted;
        
        /// <remarks/>
        public event UpdateMarketingActivityForObjectivesCompletedEventHandler UpdateMarketingActivityForObjectivesCompleted;
        
        /// <remarks/>
        public event UpdateMarketingActivity_ATSCompletedEventHandler UpdateMarketingActivity_ATSCompleted;
        
        /// <remarks/>
        public event UpdateMeasurementsCompletedEventHandler UpdateMeasurementsCompleted;
        
        /// <remarks/>
        public event UpdatePlanExCompletedEventHandler UpdatePlanExCompleted;
    }
}
