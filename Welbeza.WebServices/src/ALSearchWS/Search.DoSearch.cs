#pragma warning disable 1591

namespace Welbeza.WebServices.ALSearchWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // DoSearch operation of the ALSearchWS client (marketing-workbench facade).
    public partial class Search {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DoSearch", RequestElementName="DoSearch", RequestNamespace="Welbeza.WebServices", ResponseElementName="DoSearchResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DoSearchResult")]
        public string DoSearch(string SearchXML, ref string ResultXML) {
            object[] results = this.Invoke("DoSearch", new object[] {
                        SearchXML,
                        ResultXML});
            ResultXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
}
