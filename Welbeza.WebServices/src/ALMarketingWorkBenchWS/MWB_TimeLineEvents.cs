namespace Welbeza {
    
    
    // The timeline event a marketing-workbench update reports (shared by the ALMarketingWorkBenchWS client and its callers).
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welbeza.WebServices")]
    public enum MWB_TimeLineEvents {
        
        /// <remarks/>
        StatusChange,
        
        /// <remarks/>
        TransitionChange,
        
        /// <remarks/>
        TASK_MODIFIED,
        
        /// <remarks/>
        TaskProcessUpdated,
        
        /// <remarks/>
        EditManageMerge,
        
        /// <remarks/>
        CANCEL,
        
        /// <remarks/>
        NEWROUTECONTRIBUTOR,
        
        /// <remarks/>
        NOTIFICATIONUPDATED,
        
        /// <remarks/>
        Predecessor_Relationship_Deleted,
        
        /// <remarks/>
        Predecessor_Relationship_Deleted_AddedTaskProcess,
        
        /// <remarks/>
        Successor_Relationship_Added,
    }
}
