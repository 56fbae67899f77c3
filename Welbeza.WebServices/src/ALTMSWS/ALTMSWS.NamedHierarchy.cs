#pragma warning disable 1591

namespace Welbeza.WebServices.ALTMSWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Schema and named-hierarchy operations of the ALTMSWS client that the facades' TMFacade and
    // NHFacade (Welbeza.Solutions.Facade.CommonFacade) call, beside the operations in ALTMSWS.cs.
    public partial class ALTMSWS {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAssociatedSchemaByName", RequestElementName="GetAssociatedSchemaByName", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAssociatedSchemaByNameResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAssociatedSchemaByNameResult")]
        public string GetAssociatedSchemaByName(string ObjectType, string TypeName, string AssociatedObjectType, string HierarchyLevel, ref string SchemaXML) {
            object[] results = this.Invoke("GetAssociatedSchemaByName", new object[] {
                        ObjectType,
                        TypeName,
                        AssociatedObjectType,
                        HierarchyLevel,
                        SchemaXML});
            SchemaXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetNamedHierarchyValues", RequestElementName="GetNamedHierarchyValues", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetNamedHierarchyValuesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNamedHierarchyValuesResult")]
        public string GetNamedHierarchyValues(string NamedHierarchyName, bool IncludeInactive, bool FlatList, out string NamedHierarchyValuesXML) {
            object[] results = this.Invoke("GetNamedHierarchyValues", new object[] {
                        NamedHierarchyName,
                        IncludeInactive,
                        FlatList});
            NamedHierarchyValuesXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.WebMethodAttribute(MessageName="GetNamedHierarchyValuesByID")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetNamedHierarchyValuesByID", RequestElementName="GetNamedHierarchyValuesByID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetNamedHierarchyValuesByIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNamedHierarchyValuesByIDResult")]
        public string GetNamedHierarchyValues(string NamedHierarchyID, bool IncludeInactive, ref string NamedHierarchyValuesXML) {
            object[] results = this.Invoke("GetNamedHierarchyValuesByID", new object[] {
                        NamedHierarchyID,
                        IncludeInactive,
                        NamedHierarchyValuesXML});
            NamedHierarchyValuesXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetFlattenedNamedHierarchyValues", RequestElementName="GetFlattenedNamedHierarchyValues", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetFlattenedNamedHierarchyValuesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFlattenedNamedHierarchyValuesResult")]
        public string GetFlattenedNamedHierarchyValues(string NamedHierarchyRequestXML, ref string QueryString) {
            object[] results = this.Invoke("GetFlattenedNamedHierarchyValues", new object[] {
                        NamedHierarchyRequestXML,
                        QueryString});
            QueryString = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/prepareTreeXMLFromNamedHierarchy", RequestElementName="prepareTreeXMLFromNamedHierarchy", RequestNamespace="Welbeza.WebServices", ResponseElementName="prepareTreeXMLFromNamedHierarchyResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("prepareTreeXMLFromNamedHierarchyResult")]
        public string prepareTreeXMLFromNamedHierarchy(string NamedHierarchyValuesXML, string SelectedValues, out string TreeXML) {
            object[] results = this.Invoke("prepareTreeXMLFromNamedHierarchy", new object[] {
                        NamedHierarchyValuesXML,
                        SelectedValues});
            TreeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
}
