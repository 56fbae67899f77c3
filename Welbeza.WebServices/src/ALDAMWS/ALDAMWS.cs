namespace Welbeza.WebServices.ALDAMWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALDAMWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALDAMWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        private System.Threading.SendOrPostCallback CreateVaultOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateVaultOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteVaultOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSectionsOnPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSectionsOnPathExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetAccessRightsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSectionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSortOrderOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveFromCartOperationCompleted;
        
        private System.Threading.SendOrPostCallback SelectiveMoveFromCartOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveSectionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeSectionOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkSectionForDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback RestoreSectionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateUserWorkAreaOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMaxAccessRightOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsAccessAllowedOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateDigitalAssetOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDigitalAssetOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkDigitalAssetForDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback RestoreDigitalAssetsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDigitalAssetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeDigitalAssetOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback IncrementDownloadCountsOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyOperationCompleted;
        
        private System.Threading.SendOrPostCallback LockOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnLockOperationCompleted;
        
        private System.Threading.SendOrPostCallback FreezeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnFreezeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DisAssociateParentChildOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateContentRevisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateContentRevisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteContentRevisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetAsCurrentContentRevisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateAssetRenditionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAssetRenditionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DynamicRenderingOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConvertPPTToPDFOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddToCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveFromCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeCollectionOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkCollectionForDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback RestoreCollectionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback PasteSelectedContentsFromCartForSectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback PasteFromCartForSectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback PasteSelectiveAssetsFromCartForCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback PasteFromCartForCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateProcessesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProcessesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteProcessesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateUserDAMPesonalizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserCatalogerPreferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback StampDAMJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProcessJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSecurityPolicyOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSecurityPolicyOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSecurityPolicyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllFileWatcherMountPointsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddFileNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback AssociateUserWithFileNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFileNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogErrorOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCatalogJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCatalogJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNewCatalogerJobsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllFileFormatsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTenantwiseXMPFacetConfigXMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelCatalogJobsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCatalogJobsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteJobDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSectionConfigurationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCartContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCartContentCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCollectionAssetsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMaxAccessRightExOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkAsSourceAssetForLinkOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnMarkAsSourceAssetForLinkOperationCompleted;
        
        private System.Threading.SendOrPostCallback LinkAssetsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnLinkAssetsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLinkedAssetsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearFromCartOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkAllForPermanentDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkForPermanentDeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback RollUpAssetCountForSectionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RestoreContentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkDigitalAssetAsExpiredOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReviveAssetsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFileNotificationJobsOperationCompleted;
        
        private System.Threading.SendOrPostCallback PrepareTotalUsedDiskSpaceXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUnProcessedJobsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMaxAccessRightBySectionPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback DynmaicRenderingOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateLowResolutionFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DynmaicRenderingWithProcessingRulesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public ALDAMWS() {
            this.Url = global::Welbeza.WebServices.Properties.Settings.Default.AL_WSReferences_ALDAMWS_ALDAMWS;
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
        
        public event CreateVaultCompletedEventHandler CreateVaultCompleted;
        
        public event UpdateVaultCompletedEventHandler UpdateVaultCompleted;
        
        public event DeleteVaultCompletedEventHandler DeleteVaultCompleted;
        
        public event CreateSectionCompletedEventHandler CreateSectionCompleted;
        
        public event CreateSectionsOnPathCompletedEventHandler CreateSectionsOnPathCompleted;
        
        public event CreateSectionsOnPathExCompletedEventHandler CreateSectionsOnPathExCompleted;
        
        public event SetAccessRightsCompletedEventHandler SetAccessRightsCompleted;
        
        public event DeleteSectionsCompletedEventHandler DeleteSectionsCompleted;
        
        public event UpdateSectionCompletedEventHandler UpdateSectionCompleted;
        
        public event UpdateSortOrderCompletedEventHandler UpdateSortOrderCompleted;
        
        public event MoveFromCartCompletedEventHandler MoveFromCartCompleted;
        
        public event SelectiveMoveFromCartCompletedEventHandler SelectiveMoveFromCartCompleted;
        
        public event MoveSectionsCompletedEventHandler MoveSectionsCompleted;
        
        public event ChangeSectionOwnerCompletedEventHandler ChangeSectionOwnerCompleted;
        
        public event MarkSectionForDeleteCompletedEventHandler MarkSectionForDeleteCompleted;
        
        public event RestoreSectionsCompletedEventHandler RestoreSectionsCompleted;
        
        public event CreateUserWorkAreaCompletedEventHandler CreateUserWorkAreaCompleted;
        
        public event GetMaxAccessRightCompletedEventHandler GetMaxAccessRightCompleted;
        
        public event IsAccessAllowedCompletedEventHandler IsAccessAllowedCompleted;
        
        public event CreateDigitalAssetCompletedEventHandler CreateDigitalAssetCompleted;
        
        public event DeleteDigitalAssetCompletedEventHandler DeleteDigitalAssetCompleted;
        
        public event MarkDigitalAssetForDeleteCompletedEventHandler MarkDigitalAssetForDeleteCompleted;
        
        public event RestoreDigitalAssetsCompletedEventHandler RestoreDigitalAssetsCompleted;
        
        public event UpdateDigitalAssetCompletedEventHandler UpdateDigitalAssetCompleted;
        
        public event ChangeDigitalAssetOwnerCompletedEventHandler ChangeDigitalAssetOwnerCompleted;
        
        public event IncrementDownloadCountsCompletedEventHandler IncrementDownloadCountsCompleted;
        
        public event MoveCompletedEventHandler MoveCompleted;
        
        public event CopyCompletedEventHandler CopyCompleted;
        
        public event LockCompletedEventHandler LockCompleted;
        
        public event UnLockCompletedEventHandler UnLockCompleted;
        
        public event FreezeCompletedEventHandler FreezeCompleted;
        
        public event UnFreezeCompletedEventHandler UnFreezeCompleted;
        
        public event DisAssociateParentChildCompletedEventHandler DisAssociateParentChildCompleted;
        
        public event CreateContentRevisionCompletedEventHandler CreateContentRevisionCompleted;
        
        public event UpdateContentRevisionCompletedEventHandler UpdateContentRevisionCompleted;
        
        public event DeleteContentRevisionCompletedEventHandler DeleteContentRevisionCompleted;
        
        public event SetAsCurrentContentRevisionCompletedEventHandler SetAsCurrentContentRevisionCompleted;
        
        public event CreateAssetRenditionCompletedEventHandler CreateAssetRenditionCompleted;
        
        public event UpdateAssetRenditionCompletedEventHandler UpdateAssetRenditionCompleted;
        
        public event DynamicRenderingCompletedEventHandler DynamicRenderingCompleted;
        
        public event ConvertPPTToPDFCompletedEventHandler ConvertPPTToPDFCompleted;
        
        public event CreateCollectionCompletedEventHandler CreateCollectionCompleted;
        
        public event AddToCollectionCompletedEventHandler AddToCollectionCompleted;
        
        public event RemoveFromCollectionCompletedEventHandler RemoveFromCollectionCompleted;
        
        public event UpdateCollectionCompletedEventHandler UpdateCollectionCompleted;
        
        public event DeleteCollectionCompletedEventHandler DeleteCollectionCompleted;
        
        public event ChangeCollectionOwnerCompletedEventHandler ChangeCollectionOwnerCompleted;
        
        public event MarkCollectionForDeleteCompletedEventHandler MarkCollectionForDeleteCompleted;
        
        public event RestoreCollectionsCompletedEventHandler RestoreCollectionsCompleted;
        
        public event MoveCollectionCompletedEventHandler MoveCollectionCompleted;
        
        public event PasteSelectedContentsFromCartForSectionCompletedEventHandler PasteSelectedContentsFromCartForSectionCompleted;
        
        public event PasteFromCartForSectionCompletedEventHandler PasteFromCartForSectionCompleted;
        
        public event PasteSelectiveAssetsFromCartForCollectionCompletedEventHandler PasteSelectiveAssetsFromCartForCollectionCompleted;
        
        public event PasteFromCartForCollectionCompletedEventHandler PasteFromCartForCollectionCompleted;
        
        public event CreateProcessesCompletedEventHandler CreateProcessesCompleted;
        
        public event UpdateProcessesCompletedEventHandler UpdateProcessesCompleted;
        
        public event DeleteProcessesCompletedEventHandler DeleteProcessesCompleted;
        
        public event UpdateUserDAMPesonalizationCompletedEventHandler UpdateUserDAMPesonalizationCompleted;
        
        public event GetUserCatalogerPreferencesCompletedEventHandler GetUserCatalogerPreferencesCompleted;
        
        public event CreateJobCompletedEventHandler CreateJobCompleted;
        
        public event StampDAMJobCompletedEventHandler StampDAMJobCompleted;
        
        public event ProcessJobCompletedEventHandler ProcessJobCompleted;
        
        public event UpdateJobCompletedEventHandler UpdateJobCompleted;
        
        public event DeleteJobCompletedEventHandler DeleteJobCompleted;
        
        public event CreateSecurityPolicyCompletedEventHandler CreateSecurityPolicyCompleted;
        
        public event UpdateSecurityPolicyCompletedEventHandler UpdateSecurityPolicyCompleted;
        
        public event DeleteSecurityPolicyCompletedEventHandler DeleteSecurityPolicyCompleted;
        
        public event GetAllFileWatcherMountPointsCompletedEventHandler GetAllFileWatcherMountPointsCompleted;
        
        public event AddFileNotificationCompletedEventHandler AddFileNotificationCompleted;
        
        public event AssociateUserWithFileNotificationCompletedEventHandler AssociateUserWithFileNotificationCompleted;
        
        public event UpdateFileNotificationCompletedEventHandler UpdateFileNotificationCompleted;
        
        public event LogErrorCompletedEventHandler LogErrorCompleted;
        
        public event CreateCatalogJobCompletedEventHandler CreateCatalogJobCompleted;
        
        public event UpdateCatalogJobCompletedEventHandler UpdateCatalogJobCompleted;
        
        public event GetNewCatalogerJobsCompletedEventHandler GetNewCatalogerJobsCompleted;
        
        public event GetAllFileFormatsCompletedEventHandler GetAllFileFormatsCompleted;
        
        public event GetTenantwiseXMPFacetConfigXMLCompletedEventHandler GetTenantwiseXMPFacetConfigXMLCompleted;
        
        public event CancelCatalogJobsCompletedEventHandler CancelCatalogJobsCompleted;
        
        public event DeleteCatalogJobsCompletedEventHandler DeleteCatalogJobsCompleted;
        
        public event DeleteJobDetailsCompletedEventHandler DeleteJobDetailsCompleted;
        
        public event SetSectionConfigurationCompletedEventHandler SetSectionConfigurationCompleted;
        
        public event GetCartContentsCompletedEventHandler GetCartContentsCompleted;
        
        public event GetCartContentCountCompletedEventHandler GetCartContentCountCompleted;
        
        public event GetCollectionAssetsCompletedEventHandler GetCollectionAssetsCompleted;
        
        public event ExecuteSearchCompletedEventHandler ExecuteSearchCompleted;
        
        public event GetMaxAccessRightExCompletedEventHandler GetMaxAccessRightExCompleted;
        
        public event MarkAsSourceAssetForLinkCompletedEventHandler MarkAsSourceAssetForLinkCompleted;
        
        public event UnMarkAsSourceAssetForLinkCompletedEventHandler UnMarkAsSourceAssetForLinkCompleted;
        
        public event LinkAssetsCompletedEventHandler LinkAssetsCompleted;
        
        public event UnLinkAssetsCompletedEventHandler UnLinkAssetsCompleted;
        
        public event GetLinkedAssetsCompletedEventHandler GetLinkedAssetsCompleted;
        
        public event ClearFromCartCompletedEventHandler ClearFromCartCompleted;
        
        public event MarkAllForPermanentDeleteCompletedEventHandler MarkAllForPermanentDeleteCompleted;
        
        public event MarkForPermanentDeleteCompletedEventHandler MarkForPermanentDeleteCompleted;
        
        public event RollUpAssetCountForSectionsCompletedEventHandler RollUpAssetCountForSectionsCompleted;
        
        public event RestoreContentsCompletedEventHandler RestoreContentsCompleted;
        
        public event MarkDigitalAssetAsExpiredCompletedEventHandler MarkDigitalAssetAsExpiredCompleted;
        
        public event ReviveAssetsCompletedEventHandler ReviveAssetsCompleted;
        
        public event DeleteFileNotificationJobsCompletedEventHandler DeleteFileNotificationJobsCompleted;
        
        public event PrepareTotalUsedDiskSpaceXmlCompletedEventHandler PrepareTotalUsedDiskSpaceXmlCompleted;
        
        public event GetUnProcessedJobsCompletedEventHandler GetUnProcessedJobsCompleted;
        
        public event GetMaxAccessRightBySectionPathCompletedEventHandler GetMaxAccessRightBySectionPathCompleted;
        
        public event DynmaicRenderingCompletedEventHandler DynmaicRenderingCompleted;
        
        public event GenerateLowResolutionFilesCompletedEventHandler GenerateLowResolutionFilesCompleted;
        
        public event DynmaicRenderingWithProcessingRulesCompletedEventHandler DynmaicRenderingWithProcessingRulesCompleted;
    }
}
