#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALInfrastructureWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Session operation of the ALInfrastructureWS client (marketing-workbench facade).
    public partial class ALInfrastructureWS {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/IsSessionValid", RequestElementName="IsSessionValid", RequestNamespace="Welbeza.WebServices", ResponseElementName="IsSessionValidResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsSessionValidResult")]
        public string IsSessionValid(ref bool IsValid) {
            object[] results = this.Invoke("IsSessionValid", new object[] {
                        IsValid});
            IsValid = ((bool)(results[1]));
            return ((string)(results[0]));
        }
    }
}
