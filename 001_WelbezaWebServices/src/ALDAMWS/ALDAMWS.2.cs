namespace Welbeza.WebServices.ALDAMWS {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALDAMWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALDAMWS : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event DeleteContentRevisionCompletedEventHandler DeleteContentRevisionCompleted;

        /// <remarks/>
        public event SetAsCurrentContentRevisionCompletedEventHandler SetAsCurrentContentRevisionCompleted;

        /// <remarks/>
        public event CreateAssetRenditionCompletedEventHandler CreateAssetRenditionCompleted;

        /// <remarks/>
        public event UpdateAssetRenditionCompletedEventHandler UpdateAssetRenditionCompleted;

        /// <remarks/>
        public event DynamicRenderingCompletedEventHandler DynamicRenderingCompleted;

        /// <remarks/>
        public event ConvertPPTToPDFCompletedEventHandler ConvertPPTToPDFCompleted;

        /// <remarks/>
        public event CreateCollectionCompletedEventHandler CreateCollectionCompleted;

        /// <remarks/>
        public event AddToCollectionCompletedEventHandler AddToCollectionCompleted;

        /// <remarks/>
        public event RemoveFromCollectionCompletedEventHandler RemoveFromCollectionCompleted;

        /// <remarks/>
        public event UpdateCollectionCompletedEventHandler UpdateCollectionCompleted;

        /// <remarks/>
        public event DeleteCollectionCompletedEventHandler DeleteCollectionCompleted;

        /// <remarks/>
        public event ChangeCollectionOwnerCompletedEventHandler ChangeCollectionOwnerCompleted;

        /// <remarks/>
        public event MarkCollectionForDeleteCompletedEventHandler MarkCollectionForDeleteCompleted;

        /// <remarks/>
        public event RestoreCollectionsCompletedEventHandler RestoreCollectionsCompleted;

        /// <remarks/>
        public event MoveCollectionCompletedEventHandler MoveCollectionCompleted;

        /// <remarks/>
        public event PasteSelectedContentsFromCartForSectionCompletedEventHandler PasteSelectedContentsFromCartForSectionCompleted;

        /// <remarks/>
        public event PasteFromCartForSectionCompletedEventHandler PasteFromCartForSectionCompleted;

        /// <remarks/>
        public event PasteSelectiveAssetsFromCartForCollectionCompletedEventHandler PasteSelectiveAssetsFromCartForCollectionCompleted;

        /// <remarks/>
        public event PasteFromCartForCollectionCompletedEventHandler PasteFromCartForCollectionCompleted;

        /// <remarks/>
        public event CreateProcessesCompletedEventHandler CreateProcessesCompleted;

        /// <remarks/>
        public event UpdateProcessesCompletedEventHandler UpdateProcessesCompleted;

        /// <remarks/>
        public event DeleteProcessesCompletedEventHandler DeleteProcessesCompleted;

        /// <remarks/>
        public event UpdateUserDAMPesonalizationCompletedEventHandler UpdateUserDAMPesonalizationCompleted;

        /// <remarks/>
        public event GetUserCatalogerPreferencesCompletedEventHandler GetUserCatalogerPreferencesCompleted;

        /// <remarks/>
        public event CreateJobCompletedEventHandler CreateJobCompleted;

        /// <remarks/>
        public event StampDAMJobCompletedEventHandler StampDAMJobCompleted;

        /// <remarks/>
        public event ProcessJobCompletedEventHandler ProcessJobCompleted;

        /// <remarks/>
        public event UpdateJobCompletedEventHandler UpdateJobCompleted;

        /// <remarks/>
        public event DeleteJobCompletedEventHandler DeleteJobCompleted;

        /// <remarks/>
        public event CreateSecurityPolicyCompletedEventHandler CreateSecurityPolicyCompleted;

        /// <remarks/>
        public event UpdateSecurityPolicyCompletedEventHandler UpdateSecurityPolicyCompleted;

        /// <remarks/>
        public event DeleteSecurityPolicyCompletedEventHandler DeleteSecurityPolicyCompleted;

        /// <remarks/>
        public event GetAllFileWatcherMountPointsCompletedEventHandler GetAllFileWatcherMountPointsCompleted;

        /// <remarks/>
        public event AddFileNotificationCompletedEventHandler AddFileNotificationCompleted;

        /// <remarks/>
        public event AssociateUserWithFileNotificationCompletedEventHandler AssociateUserWithFileNotificationCompleted;

        /// <remarks/>
        public event UpdateFileNotificationCompletedEventHandler UpdateFileNotificationCompleted;

        /// <remarks/>
        public event LogErrorCompletedEventHandler LogErrorCompleted;

        /// <remarks/>
        public event CreateCatalogJobCompletedEventHandler CreateCatalogJobCompleted;

        /// <remarks/>
        public event UpdateCatalogJobCompletedEventHandler UpdateCatalogJobCompleted;

        /// <remarks/>
        public event GetNewCatalogerJobsCompletedEventHandler GetNewCatalogerJobsCompleted;

        /// <remarks/>
        public event GetAllFileFormatsCompletedEventHandler GetAllFileFormatsCompleted;

        /// <remarks/>
        public event GetTenantwiseXMPFacetConfigXMLCompletedEventHandler GetTenantwiseXMPFacetConfigXMLCompleted;

        /// <remarks/>
        public event CancelCatalogJobsCompletedEventHandler CancelCatalogJobsCompleted;

        /// <remarks/>
        public event DeleteCatalogJobsCompletedEventHandler DeleteCatalogJobsCompleted;

        /// <remarks/>
        public event DeleteJobDetailsCompletedEventHandler DeleteJobDetailsCompleted;

        /// <remarks/>
        public event SetSectionConfigurationCompletedEventHandler SetSectionConfigurationCompleted;

        /// <remarks/>
        public event GetCartContentsCompletedEventHandler GetCartContentsCompleted;

        /// <remarks/>
        public event GetCartContentCountCompletedEventHandler GetCartContentCountCompleted;

        /// <remarks/>
        public event GetCollectionAssetsCompletedEventHandler GetCollectionAssetsCompleted;

        /// <remarks/>
        public event ExecuteSearchCompletedEventHandler ExecuteSearchCompleted;

        /// <remarks/>
        public event GetMaxAccessRightExCompletedEventHandler GetMaxAccessRightExCompleted;

        /// <remarks/>
        public event MarkAsSourceAssetForLinkCompletedEventHandler MarkAsSourceAssetForLinkCompleted;

        /// <remarks/>
        public event UnMarkAsSourceAssetForLinkCompletedEventHandler UnMarkAsSourceAssetForLinkCompleted;

        /// <remarks/>
        public event LinkAssetsCompletedEventHandler LinkAssetsCompleted;

        /// <remarks/>
        public event UnLinkAssetsCompletedEventHandler UnLinkAssetsCompleted;

        /// <remarks/>
        public event GetLinkedAssetsCompletedEventHandler GetLinkedAssetsCompleted;

        /// <remarks/>
        public event ClearFromCartCompletedEventHandler ClearFromCartCompleted;

        /// <remarks/>
        public event MarkAllForPermanentDeleteCompletedEventHandler MarkAllForPermanentDeleteCompleted;

        /// <remarks/>
        public event MarkForPermanentDeleteCompletedEventHandler MarkForPermanentDeleteCompleted;

        /// <remarks/>
        public event RollUpAssetCountForSectionsCompletedEventHandler RollUpAssetCountForSectionsCompleted;

        /// <remarks/>
        public event RestoreContentsCompletedEventHandler RestoreContentsCompleted;

        /// <remarks/>
        public event MarkDigitalAssetAsExpiredCompletedEventHandler MarkDigitalAssetAsExpiredCompleted;

        /// <remarks/>
        public event ReviveAssetsCompletedEventHandler ReviveAssetsCompleted;

        /// <remarks/>
        public event DeleteFileNotificationJobsCompletedEventHandler DeleteFileNotificationJobsCompleted;

        /// <remarks/>
        public event PrepareTotalUsedDiskSpaceXmlCompletedEventHandler PrepareTotalUsedDiskSpaceXmlCompleted;

        /// <remarks/>
        public event GetUnProcessedJobsCompletedEventHandler GetUnProcessedJobsCompleted;

        /// <remarks/>
        public event GetMaxAccessRightBySectionPathCompletedEventHandler GetMaxAccessRightBySectionPathCompleted;

        /// <remarks/>
        public event DynmaicRenderingCompletedEventHandler DynmaicRenderingCompleted;

        /// <remarks/>
        public event GenerateLowResolutionFilesCompletedEventHandler GenerateLowResolutionFilesCompleted;

        /// <remarks/>
        public event DynmaicRenderingWithProcessingRulesCompletedEventHandler DynmaicRenderingWithProcessingRulesCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateVault", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateVault(ref string VaultXML) {
            object[] results = this.Invoke("CreateVault", new object[] {
                        VaultXML});
            VaultXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateVaultAsync(string VaultXML) {
            this.CreateVaultAsync(VaultXML, null);
        }
    }
}
