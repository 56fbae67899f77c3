#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALUGMWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // First-level group operation of the ALUGMWS client (marketing-workbench facade).
    public partial class ALUGMWS {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetFirstLevelgroups", RequestElementName="GetFirstLevelgroups", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetFirstLevelgroupsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFirstLevelgroupsResult")]
        public string GetFirstLevelgroups(ref string GroupIDList) {
            object[] results = this.Invoke("GetFirstLevelgroups", new object[] {
                        GroupIDList});
            GroupIDList = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
}
