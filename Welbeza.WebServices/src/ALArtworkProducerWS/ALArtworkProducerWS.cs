#pragma warning disable 1591

namespace Welbeza.WebServices.ALArtworkProducerWS {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALArtworkProducerWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        private System.Threading.SendOrPostCallback GetAllFormatsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateFormatWithElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFormatOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchFormatElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFormatOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateArtworkPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateArtworkPageWODefGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateArtworkPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetArtworkPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetArtworkPagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDefaultArtworkPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteArtworkPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback ObjectReorderingOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogErrorOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogError1OperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSectionOnPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInDesignWebServiceUrlOperationCompleted;
        
        private System.Threading.SendOrPostCallback CleanUpArtwokCacheOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteTextElementValuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteBooksOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteBooksPermanentlyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBookWithDAMChangesOperationCompleted;
        
        private System.Threading.SendOrPostCallback PopulateOptionsAndGenerateBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSpreadsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSpreadsOnlyOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExcludeSpreadsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReorderSpreadsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetSpreadsAndArtworksOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSetsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSetsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSets1OperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateDesignOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDesignOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDesignOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDesignsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDesignOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDesign1OperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCampaign1OperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCampaignOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateElementGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateElementGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDefaultElementGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetElementGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetElementGroup1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllElementGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllElementGroups1OperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteElementGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetElementGroup_NSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSetElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSetElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSetElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSetElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateArtworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveArtworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateBlankArtworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateBatchArtworksOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyArtworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback CopyArtwork1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateArtworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateArtwork1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateArtwork2OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateArtworkForDAMChangesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTEGEForArtworkAndStampMediaJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteArtworksOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllArtworksOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetArtworkDetails_NSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetArtworksOperationCompleted;
        
        private System.Threading.SendOrPostCallback OpenIllustratorSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateArtwork_HTMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTagValuesForArtworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogArtworkErrorOperationCompleted;
        
        private System.Threading.SendOrPostCallback AutoPopulateOptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback PopulateOptionsAndGenerateArtworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPreviewForSectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCacheFolderPathOperationCompleted;
        
        private System.Threading.SendOrPostCallback ModifyArtworkForUpdatedTagElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateArtworksForMultipleAssetChangesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CatalogArtworkIntoDamOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateReadyToUseArtworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback PrepareArtworkCacheOperationCompleted;
        
        private System.Threading.SendOrPostCallback StampMediaJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelMediaJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMediaJobStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback InitiateMediaJobProcessOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMediaJobStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateTextElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllTextElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTextElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTextElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteTextElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteTextElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllTextAndGraphicElementsWithValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteGraphicElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteGraphicElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGraphicElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateGraphicElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateGraphicElement1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateGraphicElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSectionForGraphicElementOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateArtworkJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetArtworkJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogBatchJobErrorOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateArtworkJobOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateSetCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSetCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSetCollectionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSetCollectionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSetCollectionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSetCollections1OperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateFormatOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateFormat_HTMLOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateFormatWODefPageAndGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFormatOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFormat1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFormat_HTMLOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ALArtworkProducerWS() {
            this.Url = global::Welbeza.WebServices.Properties.Settings.Default.AL_WSReferences_ALArtworkProducerWS_ALArtworkProducerWS;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public ALServiceHeader ALServiceHeaderValue {
            get {
                return this.aLServiceHeaderValueField;
            }
            set {
                this.aLServiceHeaderValueField = value;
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
        public event GetAllFormatsCompletedEventHandler GetAllFormatsCompleted;
        
        /// <remarks/>
        public event CreateFormatWithElementsCompletedEventHandler CreateFormatWithElementsCompleted;
        
        /// <remarks/>
        public event GetFormatCompletedEventHandler GetFormatCompleted;
        
        /// <remarks/>
        public event SearchFormatElementsCompletedEventHandler SearchFormatElementsCompleted;
        
        /// <remarks/>
        public event DeleteFormatCompletedEventHandler DeleteFormatCompleted;
        
        /// <remarks/>
        public event CreateArtworkPageCompletedEventHandler CreateArtworkPageCompleted;
        
        /// <remarks/>
        public event CreateArtworkPageWODefGroupCompletedEventHandler CreateArtworkPageWODefGroupCompleted;
        
        /// <remarks/>
        public event UpdateArtworkPageCompletedEventHandler UpdateArtworkPageCompleted;
        
        /// <remarks/>
        public event GetArtworkPageCompletedEventHandler GetArtworkPageCompleted;
        
        /// <remarks/>
        public event GetArtworkPagesCompletedEventHandler GetArtworkPagesCompleted;
        
        /// <remarks/>
        public event GetDefaultArtworkPageCompletedEventHandler GetDefaultArtworkPageCompleted;
        
        /// <remarks/>
        public event DeleteArtworkPageCompletedEventHandler DeleteArtworkPageCompleted;
        
        /// <remarks/>
        public event ObjectReorderingCompletedEventHandler ObjectReorderingCompleted;
        
        /// <remarks/>
        public event LogErrorCompletedEventHandler LogErrorCompleted;
        
        /// <remarks/>
        public event LogError1CompletedEventHandler LogError1Completed;
        
        /// <remarks/>
        public event CreateSectionOnPathCompletedEventHandler CreateSectionOnPathCompleted;
        
        /// <remarks/>
        public event GetInDesignWebServiceUrlCompletedEventHandler GetInDesignWebServiceUrlCompleted;
        
        /// <remarks/>
        public event CleanUpArtwokCacheCompletedEventHandler CleanUpArtwokCacheCompleted;
        
        /// <remarks/>
        public event GetOptionCompletedEventHandler GetOptionCompleted;
        
        /// <remarks/>
        public event DeleteTextElementValuesCompletedEventHandler DeleteTextElementValuesCompleted;
        
        /// <remarks/>
        public event CopyBookCompletedEventHandler CopyBookCompleted;
        
        /// <remarks/>
        public event DeleteBooksCompletedEventHandler DeleteBooksCompleted;
        
        /// <remarks/>
        public event DeleteBooksPermanentlyCompletedEventHandler DeleteBooksPermanentlyCompleted;
        
        /// <remarks/>
        public event GenerateBookCompletedEventHandler GenerateBookCompleted;
        
        /// <remarks/>
        public event UpdateBookCompletedEventHandler UpdateBookCompleted;
        
        /// <remarks/>
        public event UpdateBookWithDAMChangesCompletedEventHandler UpdateBookWithDAMChangesCompleted;
        
        /// <remarks/>
        public event PopulateOptionsAndGenerateBookCompletedEventHandler PopulateOptionsAndGenerateBookCompleted;
        
        /// <remarks/>
        public event DeleteSpreadsCompletedEventHandler DeleteSpreadsCompleted;
    }
}

#pragma warning restore 1591
