#pragma warning disable 1591

namespace Welbeza.WebServices.ALArtworkProducerWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public event DeleteSpreadsOnlyCompletedEventHandler DeleteSpreadsOnlyCompleted;
        
        public event ExcludeSpreadsCompletedEventHandler ExcludeSpreadsCompleted;
        
        public event ReorderSpreadsCompletedEventHandler ReorderSpreadsCompleted;
        
        public event ResetSpreadsAndArtworksCompletedEventHandler ResetSpreadsAndArtworksCompleted;
        
        public event CreateSetCompletedEventHandler CreateSetCompleted;
        
        public event UpdateSetCompletedEventHandler UpdateSetCompleted;
        
        public event DeleteSetsCompletedEventHandler DeleteSetsCompleted;
        
        public event GetSetsCompletedEventHandler GetSetsCompleted;
        
        public event GetSets1CompletedEventHandler GetSets1Completed;
        
        public event CreateDesignCompletedEventHandler CreateDesignCompleted;
        
        public event UpdateDesignCompletedEventHandler UpdateDesignCompleted;
        
        public event DeleteDesignCompletedEventHandler DeleteDesignCompleted;
        
        public event DeleteDesignsCompletedEventHandler DeleteDesignsCompleted;
        
        public event GetDesignCompletedEventHandler GetDesignCompleted;
        
        public event GetDesign1CompletedEventHandler GetDesign1Completed;
        
        public event CreateCampaignCompletedEventHandler CreateCampaignCompleted;
        
        public event UpdateCampaignCompletedEventHandler UpdateCampaignCompleted;
        
        public event GetCampaignCompletedEventHandler GetCampaignCompleted;
        
        public event GetCampaign1CompletedEventHandler GetCampaign1Completed;
        
        public event DeleteCampaignCompletedEventHandler DeleteCampaignCompleted;
        
        public event CreateElementGroupCompletedEventHandler CreateElementGroupCompleted;
        
        public event UpdateElementGroupCompletedEventHandler UpdateElementGroupCompleted;
        
        public event GetDefaultElementGroupCompletedEventHandler GetDefaultElementGroupCompleted;
        
        public event GetElementGroupCompletedEventHandler GetElementGroupCompleted;
        
        public event GetElementGroup1CompletedEventHandler GetElementGroup1Completed;
        
        public event GetAllElementsCompletedEventHandler GetAllElementsCompleted;
        
        public event GetAllElementGroupsCompletedEventHandler GetAllElementGroupsCompleted;
        
        public event GetAllElementGroups1CompletedEventHandler GetAllElementGroups1Completed;
        
        public event DeleteElementGroupCompletedEventHandler DeleteElementGroupCompleted;
        
        public event MoveElementsCompletedEventHandler MoveElementsCompleted;
        
        public event GetElementGroup_NSearchCompletedEventHandler GetElementGroup_NSearchCompleted;
        
        public event CreateSetElementCompletedEventHandler CreateSetElementCompleted;
        
        public event UpdateSetElementCompletedEventHandler UpdateSetElementCompleted;
        
        public event GetSetElementCompletedEventHandler GetSetElementCompleted;
        
        public event GetSetElementsCompletedEventHandler GetSetElementsCompleted;
        
        public event CreateArtworkCompletedEventHandler CreateArtworkCompleted;
        
        public event SaveArtworkCompletedEventHandler SaveArtworkCompleted;
        
        public event CreateBlankArtworkCompletedEventHandler CreateBlankArtworkCompleted;
        
        public event CreateBatchArtworksCompletedEventHandler CreateBatchArtworksCompleted;
        
        public event CopyArtworkCompletedEventHandler CopyArtworkCompleted;
        
        public event CopyArtwork1CompletedEventHandler CopyArtwork1Completed;

        public event UpdateArtworkCompletedEventHandler UpdateArtworkCompleted;
        
        public event UpdateArtwork1CompletedEventHandler UpdateArtwork1Completed;
        
        public event UpdateArtwork2CompletedEventHandler UpdateArtwork2Completed;
        
        public event UpdateArtworkForDAMChangesCompletedEventHandler UpdateArtworkForDAMChangesCompleted;
        
        public event UpdateTEGEForArtworkAndStampMediaJobCompletedEventHandler UpdateTEGEForArtworkAndStampMediaJobCompleted;
        
        public event DeleteArtworksCompletedEventHandler DeleteArtworksCompleted;
        
        public event GetAllArtworksCompletedEventHandler GetAllArtworksCompleted;
        
        public event GetArtworkDetails_NSearchCompletedEventHandler GetArtworkDetails_NSearchCompleted;
        
        public event GetArtworksCompletedEventHandler GetArtworksCompleted;

        public event OpenIllustratorSessionCompletedEventHandler OpenIllustratorSessionCompleted;
        
        public event CreateArtwork_HTMLCompletedEventHandler CreateArtwork_HTMLCompleted;
        
        public event GetTagValuesForArtworkCompletedEventHandler GetTagValuesForArtworkCompleted;
        
        public event LogArtworkErrorCompletedEventHandler LogArtworkErrorCompleted;
        
        public event AutoPopulateOptionsCompletedEventHandler AutoPopulateOptionsCompleted;
        
        public event PopulateOptionsAndGenerateArtworkCompletedEventHandler PopulateOptionsAndGenerateArtworkCompleted;
        
        public event GetPreviewForSectionCompletedEventHandler GetPreviewForSectionCompleted;
        
        public event GetCacheFolderPathCompletedEventHandler GetCacheFolderPathCompleted;
        
        public event ModifyArtworkForUpdatedTagElementsCompletedEventHandler ModifyArtworkForUpdatedTagElementsCompleted;
        
        public event UpdateArtworksForMultipleAssetChangesCompletedEventHandler UpdateArtworksForMultipleAssetChangesCompleted;
        
        public event CatalogArtworkIntoDamCompletedEventHandler CatalogArtworkIntoDamCompleted;
        
        public event GenerateReadyToUseArtworkCompletedEventHandler GenerateReadyToUseArtworkCompleted;
        
        public event PrepareArtworkCacheCompletedEventHandler PrepareArtworkCacheCompleted;
        
        public event StampMediaJobCompletedEventHandler StampMediaJobCompleted;
        
        public event CancelMediaJobCompletedEventHandler CancelMediaJobCompleted;
        
        public event UpdateMediaJobStatusCompletedEventHandler UpdateMediaJobStatusCompleted;
        
        public event InitiateMediaJobProcessCompletedEventHandler InitiateMediaJobProcessCompleted;
        
        public event GetMediaJobStatusCompletedEventHandler GetMediaJobStatusCompleted;
        
        public event CreateTextElementCompletedEventHandler CreateTextElementCompleted;
        
        public event GetAllTextElementsCompletedEventHandler GetAllTextElementsCompleted;
        
        public event GetTextElementCompletedEventHandler GetTextElementCompleted;
        
        public event UpdateTextElementCompletedEventHandler UpdateTextElementCompleted;
        
        public event DeleteTextElementCompletedEventHandler DeleteTextElementCompleted;
    }
}

#pragma warning restore 1591
