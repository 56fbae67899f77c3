#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALUGMWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Group operations of the ALUGMWS client (process-manager and marketing-workbench facades).
    public partial class ALUGMWS {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetGroupAncestors", RequestElementName="GetGroupAncestors", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetGroupAncestorsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetGroupAncestorsResult")]
        public string GetGroupAncestors(string GroupIDListXML, ref string AncestorsXML) {
            object[] results = this.Invoke("GetGroupAncestors", new object[] {
                        GroupIDListXML,
                        AncestorsXML});
            AncestorsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/IsGroupExists", RequestElementName="IsGroupExists", RequestNamespace="Welbeza.WebServices", ResponseElementName="IsGroupExistsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsGroupExistsResult")]
        public string IsGroupExists(string GroupName, ref bool GroupExists) {
            object[] results = this.Invoke("IsGroupExists", new object[] {
                        GroupName,
                        GroupExists});
            GroupExists = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateGroup", RequestElementName="CreateGroup", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateGroupResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateGroupResult")]
        public string CreateGroup(ref string GroupXML) {
            object[] results = this.Invoke("CreateGroup", new object[] {
                        GroupXML});
            GroupXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
}
