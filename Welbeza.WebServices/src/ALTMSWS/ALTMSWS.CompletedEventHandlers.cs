namespace Welbeza.WebServices.ALTMSWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void DeleteRelationshipFromODSCompletedEventHandler(object sender, DeleteRelationshipFromODSCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void AddODSSupportForExistingRelationsCompletedEventHandler(object sender, AddODSSupportForExistingRelationsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetAssociatedObjectTypesCompletedEventHandler(object sender, GetAssociatedObjectTypesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetAssociatedAdditionalFacetsCompletedEventHandler(object sender, GetAssociatedAdditionalFacetsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetAssociatedNHListForObjectTypesCompletedEventHandler(object sender, GetAssociatedNHListForObjectTypesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void ValidateFacetInformationCompletedEventHandler(object sender, ValidateFacetInformationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetAssociatedSchemaByNameCompletedEventHandler(object sender, GetAssociatedSchemaByNameCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetAssociatedNamedHierarchyCompletedEventHandler(object sender, GetAssociatedNamedHierarchyCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void addRelationshipCompletedEventHandler(object sender, addRelationshipCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void associateNamedHierarchyCompletedEventHandler(object sender, associateNamedHierarchyCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void disassociateNamedHierarchyCompletedEventHandler(object sender, disassociateNamedHierarchyCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void createNamedHierarchyCompletedEventHandler(object sender, createNamedHierarchyCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void deleteNamedHierarchesCompletedEventHandler(object sender, deleteNamedHierarchesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void deleteNamedHierarchyValueCompletedEventHandler(object sender, deleteNamedHierarchyValueCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void addNamedHierarchyValueCompletedEventHandler(object sender, addNamedHierarchyValueCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void ValidateNamedHierarchyValueCompletedEventHandler(object sender, ValidateNamedHierarchyValueCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void AssociateAndUpdateNHLevelCompletedEventHandler(object sender, AssociateAndUpdateNHLevelCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void addRelationshipWithDisplayNameCompletedEventHandler(object sender, addRelationshipWithDisplayNameCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void addNamedHierarchyValueExCompletedEventHandler(object sender, addNamedHierarchyValueExCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void UpdateNamedHierarchyDetailsCompletedEventHandler(object sender, UpdateNamedHierarchyDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetFlattenedNamedHierarchyValuesCompletedEventHandler(object sender, GetFlattenedNamedHierarchyValuesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void GetTypeInfobyNameCompletedEventHandler(object sender, GetTypeInfobyNameCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void createObjectCompletedEventHandler(object sender, createObjectCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void deleteObjectsCompletedEventHandler(object sender, deleteObjectsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void deleteRelationshipCompletedEventHandler(object sender, deleteRelationshipCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void addRelationshipWithIsSeriesCompletedEventHandler(object sender, addRelationshipWithIsSeriesCompletedEventArgs e);
}
