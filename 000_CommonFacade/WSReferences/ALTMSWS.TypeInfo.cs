#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALTMSWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Type information operations of the ALTMSWS client (process-manager facade).
    public partial class ALTMSWS {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAssociatedNamedHierarchy", RequestElementName="GetAssociatedNamedHierarchy", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAssociatedNamedHierarchyResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAssociatedNamedHierarchyResult")]
        public string GetAssociatedNamedHierarchy(string SchemaID, ref string NamedHierarchyXML) {
            object[] results = this.Invoke("GetAssociatedNamedHierarchy", new object[] {
                        SchemaID,
                        NamedHierarchyXML});
            NamedHierarchyXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAssociatedAdditionalFacets", RequestElementName="GetAssociatedAdditionalFacets", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAssociatedAdditionalFacetsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAssociatedAdditionalFacetsResult")]
        public string GetAssociatedAdditionalFacets(string ObjectType, string TypeName, string HierarchyLevel, out string FacetsXML) {
            object[] results = this.Invoke("GetAssociatedAdditionalFacets", new object[] {
                        ObjectType,
                        TypeName,
                        HierarchyLevel});
            FacetsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTypeInfobyName", RequestElementName="GetTypeInfobyName", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetTypeInfobyNameResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTypeInfobyNameResult")]
        public string GetTypeInfobyName(string ObjectType, string TypeName, ref string TypeInfoXML) {
            object[] results = this.Invoke("GetTypeInfobyName", new object[] {
                        ObjectType,
                        TypeName,
                        TypeInfoXML});
            TypeInfoXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
}
