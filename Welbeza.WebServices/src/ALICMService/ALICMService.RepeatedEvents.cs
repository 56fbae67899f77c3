#pragma warning disable 1591

namespace Welbeza.WebServices.ALICMService {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALICMServiceSoap", Namespace="http://tempuri.org/")]
    public partial class ALICMService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public event GetSegmentationCountBySelectionCompletedEventHandler GetSegmentationCountBySelectionCompleted;
        
        public event GetSegmentationSetByIDCompletedEventHandler GetSegmentationSetByIDCompleted;
        
        public event GetSegmentationSetBySelectionCompletedEventHandler GetSegmentationSetBySelectionCompleted;
        
        public event CreateOfferCompletedEventHandler CreateOfferCompleted;
        
        public event UpdateOfferCompletedEventHandler UpdateOfferCompleted;
        
        public event DeleteOfferCompletedEventHandler DeleteOfferCompleted;
        
        public event GetOfferByIDCompletedEventHandler GetOfferByIDCompleted;
        
        public event GetOfferListCompletedEventHandler GetOfferListCompleted;
        
        public event GetCampaignsForElementAssoTreatmentCompletedEventHandler GetCampaignsForElementAssoTreatmentCompleted;
        
        public event CreateElementCompletedEventHandler CreateElementCompleted;
        
        public event UpdateElementCompletedEventHandler UpdateElementCompleted;
        
        public event DeleteElementCompletedEventHandler DeleteElementCompleted;
        
        public event CopyElementCompletedEventHandler CopyElementCompleted;
        
        public event GetElementByIDCompletedEventHandler GetElementByIDCompleted;
        
        public event GetElementListCompletedEventHandler GetElementListCompleted;
        
        public event GetElementListByOfferCompletedEventHandler GetElementListByOfferCompleted;
        
        public event CreateElementForOfferCompletedEventHandler CreateElementForOfferCompleted;
        
        public event DeleteElementForOfferCompletedEventHandler DeleteElementForOfferCompleted;
        
        public event TestElementForEmailCompletedEventHandler TestElementForEmailCompleted;
        
        public event CreateCampaignCompletedEventHandler CreateCampaignCompleted;
        
        public event UpdateCampaignCompletedEventHandler UpdateCampaignCompleted;
        
        public event CancelCampaignCompletedEventHandler CancelCampaignCompleted;
        
        public event DeleteCampaignCompletedEventHandler DeleteCampaignCompleted;
        
        public event GetCampaignByIDCompletedEventHandler GetCampaignByIDCompleted;
        
        public event GetCampaignListByIDsCompletedEventHandler GetCampaignListByIDsCompleted;
        
        public event GetCampaignListCompletedEventHandler GetCampaignListCompleted;
        
        public event GetCampaignAnalyticalDashboardDataCompletedEventHandler GetCampaignAnalyticalDashboardDataCompleted;
        
        public event GetCampaignAnalysisDataBySegmentCompletedEventHandler GetCampaignAnalysisDataBySegmentCompleted;
        
        public event GetCampaignUnsubscribeResonsDetailsCompletedEventHandler GetCampaignUnsubscribeResonsDetailsCompleted;
        
        public event GetCampaignURLClicksAndDomainDetailsCompletedEventHandler GetCampaignURLClicksAndDomainDetailsCompleted;
        
        public event GetCampaignEmailSentByTreatmentCompletedEventHandler GetCampaignEmailSentByTreatmentCompleted;
        
        public event GetCampaignEmailOpenByTreatmentCompletedEventHandler GetCampaignEmailOpenByTreatmentCompleted;
        
        public event GetCampaignEmailNotOpenByTreatmentCompletedEventHandler GetCampaignEmailNotOpenByTreatmentCompleted;
        
        public event GetCampaignEmailBounceByTreatmentCompletedEventHandler GetCampaignEmailBounceByTreatmentCompleted;
        
        public event GetCampaignEmailBounceByDomainNameCompletedEventHandler GetCampaignEmailBounceByDomainNameCompleted;
        
        public event GetCampaignEmailUnSubscribeByTreatmentCompletedEventHandler GetCampaignEmailUnSubscribeByTreatmentCompleted;
        
        public event GetCampaignEmailLinkClicksByTreatmentCompletedEventHandler GetCampaignEmailLinkClicksByTreatmentCompleted;
        
        public event GetCampaignEmailFTFByTreatmentCompletedEventHandler GetCampaignEmailFTFByTreatmentCompleted;
        
        public event GetEmailFTFByCommunicationIDCompletedEventHandler GetEmailFTFByCommunicationIDCompleted;
        
        public event GetCampaignEmailLinkClicksByOutBoundIDCompletedEventHandler GetCampaignEmailLinkClicksByOutBoundIDCompleted;
        
        public event ScheduleCampaignCompletedEventHandler ScheduleCampaignCompleted;
        
        public event GetCampaignExecutionTaskListCompletedEventHandler GetCampaignExecutionTaskListCompleted;
        
        public event CreateAggregationCompletedEventHandler CreateAggregationCompleted;
        
        public event UpdateAggregationCompletedEventHandler UpdateAggregationCompleted;
        
        public event DeleteAggregationCompletedEventHandler DeleteAggregationCompleted;
        
        public event GetAggregationByIDCompletedEventHandler GetAggregationByIDCompleted;
        
        public event GetAggregationListCompletedEventHandler GetAggregationListCompleted;
        
        public event GetAggregationSQLCompletedEventHandler GetAggregationSQLCompleted;
        
        public event GetAggregationSetBySelectionCompletedEventHandler GetAggregationSetBySelectionCompleted;
        
        public event GetAggregationSQLByIdCompletedEventHandler GetAggregationSQLByIdCompleted;
        
        public event GetAggregationSetByIDCompletedEventHandler GetAggregationSetByIDCompleted;
        
        public event CreateSegmentTreeCompletedEventHandler CreateSegmentTreeCompleted;
        
        public event UpdateSegmentTreeCompletedEventHandler UpdateSegmentTreeCompleted;
        
        public event DeleteSegmentTreeCompletedEventHandler DeleteSegmentTreeCompleted;
        
        public event GetSegmentTreeByIDCompletedEventHandler GetSegmentTreeByIDCompleted;
        
        public event GetSegmentTreeListCompletedEventHandler GetSegmentTreeListCompleted;
        
        public event GetSegmentTreeElementSqlByIDCompletedEventHandler GetSegmentTreeElementSqlByIDCompleted;
        
        public event GetSegmentTreeElementCountByIDCompletedEventHandler GetSegmentTreeElementCountByIDCompleted;
        
        public event GetSegmentTreeElementViewDataByIDCompletedEventHandler GetSegmentTreeElementViewDataByIDCompleted;
        
        public event GetSegmentTreeElementSqlBySelectionCompletedEventHandler GetSegmentTreeElementSqlBySelectionCompleted;
        
        public event GetSegmentTreeElementCountBySelectionCompletedEventHandler GetSegmentTreeElementCountBySelectionCompleted;
        
        public event GetSegmentTreeElementViewDataBySelectionCompletedEventHandler GetSegmentTreeElementViewDataBySelectionCompleted;
        
        public event GetViewByIDCompletedEventHandler GetViewByIDCompleted;
        
        public event GetViewListCompletedEventHandler GetViewListCompleted;
        
        public event GetViewSetByIDCompletedEventHandler GetViewSetByIDCompleted;
        
        public event GetViewSetBySelectionCompletedEventHandler GetViewSetBySelectionCompleted;
        
        public event CreateTemplateCompletedEventHandler CreateTemplateCompleted;
        
        public event UpdateTemplateCompletedEventHandler UpdateTemplateCompleted;
        
        public event DeleteTemplateCompletedEventHandler DeleteTemplateCompleted;
        
        public event GetTemplateByIDCompletedEventHandler GetTemplateByIDCompleted;
        
        public event GetTemplateListCompletedEventHandler GetTemplateListCompleted;
    }
}

#pragma warning restore 1591
