namespace Welbeza.WebServices.ALICMService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALICMServiceSoap", Namespace="http://tempuri.org/")]
    public partial class ALICMService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private ALICMServiceHeader aLICMServiceHeaderValueField;
        
        private System.Threading.SendOrPostCallback GetPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFolderListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignDataConnectionStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrimaryTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrimaryColumnOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWareHouseConnectionNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEmailServersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMailServerByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSchedulerCurrentDateTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWareHouseSourceTablesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWareHouseSourceHierarchyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWareHouseSourceTableColumnsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDataColumnTranslationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDefaultAudienceHierarchyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChannelTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChannelTypeFoldersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChannelTypeHierarchyOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSegmentationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSegmentationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSegmentationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentationListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentationSQLByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentationSQLBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentationCountByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentationCountBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentationSetByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentationSetBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOfferByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOfferListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignsForElementAssoTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetElementByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetElementListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetElementListByOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateElementForOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteElementForOfferOperationCompleted;
        
        private System.Threading.SendOrPostCallback TestElementForEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignListByIDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignAnalyticalDashboardDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignAnalysisDataBySegmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignUnsubscribeResonsDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignURLClicksAndDomainDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailSentByTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailOpenByTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailNotOpenByTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailBounceByTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailBounceByDomainNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailUnSubscribeByTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailLinkClicksByTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailFTFByTreatmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEmailFTFByCommunicationIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignEmailLinkClicksByOutBoundIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback ScheduleCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignExecutionTaskListOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateAggregationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAggregationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteAggregationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAggregationByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAggregationListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAggregationSQLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAggregationSetBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAggregationSQLByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAggregationSetByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSegmentTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSegmentTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSegmentTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTreeByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTreeListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTreeElementSqlByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTreeElementCountByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTreeElementViewDataByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTreeElementSqlBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTreeElementCountBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSegmentTreeElementViewDataBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetViewByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetViewListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetViewSetByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetViewSetBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTemplateByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTemplateListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateExtractTemplateOutputOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateTemplateFileBySelectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback FileSystemDeleteFolderOperationCompleted;
        
        private System.Threading.SendOrPostCallback FileSystemDeleteFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCustomerDBConnectionStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCustomerTableDisplayNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateRuleDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateRuleDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteRuleDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRuleDefinitionByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRuleDefinitionListOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateScoreDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateScoreDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteScoreDefinitionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetScoreDefinitionByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetScoreDefinitionListOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ALICMService() {
            this.Url = global::Welbeza.WebServices.Properties.Settings.Default.CaltaLio_ALICMService_ALICMService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public ALICMServiceHeader ALICMServiceHeaderValue {
            get {
                return this.aLICMServiceHeaderValueField;
            }
            set {
                this.aLICMServiceHeaderValueField = value;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        public event GetPathCompletedEventHandler GetPathCompleted;
        
        /// <remarks/>
        public event CreateFolderCompletedEventHandler CreateFolderCompleted;
        
        /// <remarks/>
        public event UpdateFolderCompletedEventHandler UpdateFolderCompleted;
        
        /// <remarks/>
        public event DeleteFolderCompletedEventHandler DeleteFolderCompleted;
        
        /// <remarks/>
        public event GetFolderCompletedEventHandler GetFolderCompleted;
        
        /// <remarks/>
        public event GetFolderListCompletedEventHandler GetFolderListCompleted;
        
        /// <remarks/>
        public event GetCampaignDataConnectionStringCompletedEventHandler GetCampaignDataConnectionStringCompleted;
        
        /// <remarks/>
        public event GetPrimaryTableCompletedEventHandler GetPrimaryTableCompleted;
        
        /// <remarks/>
        public event GetPrimaryColumnCompletedEventHandler GetPrimaryColumnCompleted;
        
        /// <remarks/>
        public event GetWareHouseConnectionNameCompletedEventHandler GetWareHouseConnectionNameCompleted;
        
        /// <remarks/>
        public event GetEmailServersCompletedEventHandler GetEmailServersCompleted;
        
        /// <remarks/>
        public event GetMailServerByIDCompletedEventHandler GetMailServerByIDCompleted;
        
        /// <remarks/>
        public event GetSchedulerCurrentDateTimeCompletedEventHandler GetSchedulerCurrentDateTimeCompleted;
        
        /// <remarks/>
        public event GetWareHouseSourceTablesCompletedEventHandler GetWareHouseSourceTablesCompleted;
        
        /// <remarks/>
        public event GetWareHouseSourceHierarchyCompletedEventHandler GetWareHouseSourceHierarchyCompleted;
        
        /// <remarks/>
        public event GetWareHouseSourceTableColumnsCompletedEventHandler GetWareHouseSourceTableColumnsCompleted;
        
        /// <remarks/>
        public event GetDataColumnTranslationsCompletedEventHandler GetDataColumnTranslationsCompleted;
        
        /// <remarks/>
        public event GetDefaultAudienceHierarchyCompletedEventHandler GetDefaultAudienceHierarchyCompleted;
        
        /// <remarks/>
        public event GetChannelTypesCompletedEventHandler GetChannelTypesCompleted;
        
        /// <remarks/>
        public event GetChannelTypeFoldersCompletedEventHandler GetChannelTypeFoldersCompleted;
        
        /// <remarks/>
        public event GetChannelTypeHierarchyCompletedEventHandler GetChannelTypeHierarchyCompleted;
        
        /// <remarks/>
        public event CreateSegmentationCompletedEventHandler CreateSegmentationCompleted;
        
        /// <remarks/>
        public event UpdateSegmentationCompletedEventHandler UpdateSegmentationCompleted;
        
        /// <remarks/>
        public event DeleteSegmentationCompletedEventHandler DeleteSegmentationCompleted;
        
        /// <remarks/>
        public event GetSegmentByIDCompletedEventHandler GetSegmentByIDCompleted;
        
        /// <remarks/>
        public event GetSegmentationListCompletedEventHandler GetSegmentationListCompleted;
        
        /// <remarks/>
        public event GetSegmentationSQLByIDCompletedEventHandler GetSegmentationSQLByIDCompleted;
        
        /// <remarks/>
        public event GetSegmentationSQLBySelectionCompletedEventHandler GetSegmentationSQLBySelectionCompleted;
        
        /// <remarks/>
        public event GetSegmentationCountByIDCompletedEventHandler GetSegmentationCountByIDCompleted;
        
        /// <remarks/>
        public event GetSegmentationCountBySelectionCompletedEventHandler GetSegmentationCountBySelectionCompleted;
        
        /// <remarks/>
        public event GetSegmentationSetByIDCompletedEventHandler GetSegmentationSetByIDCompleted;
        
        /// <remarks/>
        public event GetSegmentationSetBySelectionCompletedEventHandler GetSegmentationSetBySelectionCompleted;
        
        /// <remarks/>
        public event CreateOfferCompletedEventHandler CreateOfferCompleted;
        
        /// <remarks/>
        public event UpdateOfferCompletedEventHandler UpdateOfferCompleted;
        
        /// <remarks/>
        public event DeleteOfferCompletedEventHandler DeleteOfferCompleted;
        
        /// <remarks/>
        public event GetOfferByIDCompletedEventHandler GetOfferByIDCompleted;
        
        /// <remarks/>
        public event GetOfferListCompletedEventHandler GetOfferListCompleted;
        
        /// <remarks/>
        public event GetCampaignsForElementAssoTreatmentCompletedEventHandler GetCampaignsForElementAssoTreatmentCompleted;
        
        /// <remarks/>
        public event CreateElementCompletedEventHandler CreateElementCompleted;
        
        /// <remarks/>
        public event UpdateElementCompletedEventHandler UpdateElementCompleted;
        
        /// <remarks/>
        public event DeleteElementCompletedEventHandler DeleteElementCompleted;
        
        /// <remarks/>
        public event CopyElementCompletedEventHandler CopyElementCompleted;
        
        /// <remarks/>
        public event GetElementByIDCompletedEventHandler GetElementByIDCompleted;
        
        /// <remarks/>
        public event GetElementListCompletedEventHandler GetElementListCompleted;
        
        /// <remarks/>
        public event GetElementListByOfferCompletedEventHandler GetElementListByOfferCompleted;
        
        /// <remarks/>
        public event CreateElementForOfferCompletedEventHandler CreateElementForOfferCompleted;
        
        /// <remarks/>
        public event DeleteElementForOfferCompletedEventHandler DeleteElementForOfferCompleted;
        
        /// <remarks/>
        public event TestElementForEmailCompletedEventHandler TestElementForEmailCompleted;
        
        /// <remarks/>
        public event CreateCampaignCompletedEventHandler CreateCampaignCompleted;
        
        /// <remarks/>
        public event UpdateCampaignCompletedEventHandler UpdateCampaignCompleted;
        
        /// <remarks/>
        public event CancelCampaignCompletedEventHandler CancelCampaignCompleted;
        
        /// <remarks/>
        public event DeleteCampaignCompletedEventHandler DeleteCampaignCompleted;
        
        /// <remarks/>
        public event GetCampaignByIDCompletedEventHandler GetCampaignByIDCompleted;
        
        /// <remarks/>
        public event GetCampaignListByIDsCompletedEventHandler GetCampaignListByIDsCompleted;
        
        /// <remarks/>
        public event GetCampaignListCompletedEventHandler GetCampaignListCompleted;
        
        /// <remarks/>
        public event GetCampaignAnalyticalDashboardDataCompletedEventHandler GetCampaignAnalyticalDashboardDataCompleted;
        
        /// <remarks/>
        public event GetCampaignAnalysisDataBySegmentCompletedEventHandler GetCampaignAnalysisDataBySegmentCompleted;
        
        /// <remarks/>
        public event GetCampaignUnsubscribeResonsDetailsCompletedEventHandler GetCampaignUnsubscribeResonsDetailsCompleted;
        
        /// <remarks/>
        public event GetCampaignURLClicksAndDomainDetailsCompletedEventHandler GetCampaignURLClicksAndDomainDetailsCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailSentByTreatmentCompletedEventHandler GetCampaignEmailSentByTreatmentCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailOpenByTreatmentCompletedEventHandler GetCampaignEmailOpenByTreatmentCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailNotOpenByTreatmentCompletedEventHandler GetCampaignEmailNotOpenByTreatmentCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailBounceByTreatmentCompletedEventHandler GetCampaignEmailBounceByTreatmentCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailBounceByDomainNameCompletedEventHandler GetCampaignEmailBounceByDomainNameCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailUnSubscribeByTreatmentCompletedEventHandler GetCampaignEmailUnSubscribeByTreatmentCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailLinkClicksByTreatmentCompletedEventHandler GetCampaignEmailLinkClicksByTreatmentCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailFTFByTreatmentCompletedEventHandler GetCampaignEmailFTFByTreatmentCompleted;
        
        /// <remarks/>
        public event GetEmailFTFByCommunicationIDCompletedEventHandler GetEmailFTFByCommunicationIDCompleted;
        
        /// <remarks/>
        public event GetCampaignEmailLinkClicksByOutBoundIDCompletedEventHandler GetCampaignEmailLinkClicksByOutBoundIDCompleted;
        
        /// <remarks/>
        public event ScheduleCampaignCompletedEventHandler ScheduleCampaignCompleted;
        
        /// <remarks/>
        public event GetCampaignExecutionTaskListCompletedEventHandler GetCampaignExecutionTaskListCompleted;
        
        /// <remarks/>
        public event CreateAggregationCompletedEventHandler CreateAggregationCompleted;
        
        /// <remarks/>
        public event UpdateAggregationCompletedEventHandler UpdateAggregationCompleted;
        
        /// <remarks/>
        public event DeleteAggregationCompletedEventHandler DeleteAggregationCompleted;
        
        /// <remarks/>
        public event GetAggregationByIDCompletedEventHandler GetAggregationByIDCompleted;
        
        /// <remarks/>
        public event GetAggregationListCompletedEventHandler GetAggregationListCompleted;
        
        /// <remarks/>
        public event GetAggregationSQLCompletedEventHandler GetAggregationSQLCompleted;
        
        /// <remarks/>
        public event GetAggregationSetBySelectionCompletedEventHandler GetAggregationSetBySelectionCompleted;
        
        /// <remarks/>
        public event GetAggregationSQLByIdCompletedEventHandler GetAggregationSQLByIdCompleted;
        
        /// <remarks/>
        public event GetAggregationSetByIDCompletedEventHandler GetAggregationSetByIDCompleted;
        
        /// <remarks/>
        public event CreateSegmentTreeCompletedEventHandler CreateSegmentTreeCompleted;
        
        /// <remarks/>
        public event UpdateSegmentTreeCompletedEventHandler UpdateSegmentTreeCompleted;
        
        /// <remarks/>
        public event DeleteSegmentTreeCompletedEventHandler DeleteSegmentTreeCompleted;
        
        /// <remarks/>
        public event GetSegmentTreeByIDCompletedEventHandler GetSegmentTreeByIDCompleted;
        
        /// <remarks/>
        public event GetSegmentTreeListCompletedEventHandler GetSegmentTreeListCompleted;
        
        /// <remarks/>
        public event GetSegmentTreeElementSqlByIDCompletedEventHandler GetSegmentTreeElementSqlByIDCompleted;
        
        /// <remarks/>
        public event GetSegmentTreeElementCountByIDCompletedEventHandler GetSegmentTreeElementCountByIDCompleted;
        
        /// <remarks/>
        public event GetSegmentTreeElementViewDataByIDCompletedEventHandler GetSegmentTreeElementViewDataByIDCompleted;
        
        /// <remarks/>
        public event GetSegmentTreeElementSqlBySelectionCompletedEventHandler GetSegmentTreeElementSqlBySelectionCompleted;
        
        /// <remarks/>
        public event GetSegmentTreeElementCountBySelectionCompletedEventHandler GetSegmentTreeElementCountBySelectionCompleted;
        
        /// <remarks/>
        public event GetSegmentTreeElementViewDataBySelectionCompletedEventHandler GetSegmentTreeElementViewDataBySelectionCompleted;
        
        /// <remarks/>
        public event GetViewByIDCompletedEventHandler GetViewByIDCompleted;
        
        /// <remarks/>
        public event GetViewListCompletedEventHandler GetViewListCompleted;
        
        /// <remarks/>
        public event GetViewSetByIDCompletedEventHandler GetViewSetByIDCompleted;
        
        /// <remarks/>
        public event GetViewSetBySelectionCompletedEventHandler GetViewSetBySelectionCompleted;
        
        /// <remarks/>
        public event CreateTemplateCompletedEventHandler CreateTemplateCompleted;
        
        /// <remarks/>
        public event UpdateTemplateCompletedEventHandler UpdateTemplateCompleted;
        
        /// <remarks/>
        public event DeleteTemplateCompletedEventHandler DeleteTemplateCompleted;
        
        /// <remarks/>
        public event GetTemplateByIDCompletedEventHandler GetTemplateByIDCompleted;
        
        /// <remarks/>
        public event GetTemplateListCompletedEventHandler GetTemplateListCompleted;
        
        /// <remarks/>
        public event GenerateExtractTemplateOutputCompletedEventHandler GenerateExtractTemplateOutputCompleted;
        
        /// <remarks/>
        public event GenerateTemplateFileBySelectionCompletedEventHandler GenerateTemplateFileBySelectionCompleted;
        
        /// <remarks/>
        public event FileSystemDeleteFolderCompletedEventHandler FileSystemDeleteFolderCompleted;
        
        /// <remarks/>
        public event FileSystemDeleteFileCompletedEventHandler FileSystemDeleteFileCompleted;
        
        /// <remarks/>
        public event GetCustomerDBConnectionStringCompletedEventHandler GetCustomerDBConnectionStringCompleted;
        
        /// <remarks/>
        public event GetCustomerTableDisplayNameCompletedEventHandler GetCustomerTableDisplayNameCompleted;
        
        /// <remarks/>
        public event CreateRuleDefinitionCompletedEventHandler CreateRuleDefinitionCompleted;
        
        /// <remarks/>
        public event UpdateRuleDefinitionCompletedEventHandler UpdateRuleDefinitionCompleted;
        
        /// <remarks/>
        public event DeleteRuleDefinitionCompletedEventHandler DeleteRuleDefinitionCompleted;
        
        /// <remarks/>
        public event GetRuleDefinitionByIDCompletedEventHandler GetRuleDefinitionByIDCompleted;
        
        /// <remarks/>
        public event GetRuleDefinitionListCompletedEventHandler GetRuleDefinitionListCompleted;
        
        /// <remarks/>
        public event CreateScoreDefinitionCompletedEventHandler CreateScoreDefinitionCompleted;
        
        /// <remarks/>
        public event UpdateScoreDefinitionCompletedEventHandler UpdateScoreDefinitionCompleted;
        
        /// <remarks/>
        public event DeleteScoreDefinitionCompletedEventHandler DeleteScoreDefinitionCompleted;
        
        /// <remarks/>
        public event GetScoreDefinitionByIDCompletedEventHandler GetScoreDefinitionByIDCompleted;
        
        /// <remarks/>
        public event GetScoreDefinitionListCompletedEventHandler GetScoreDefinitionListCompleted;
    }
}
