#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALNotificationWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // The StampNotification operation of the ALNotificationWS client (campaign-manager facade).
    public partial class ALNotificationWS {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/StampNotification", RequestElementName="StampNotification", RequestNamespace="Welbeza.WebServices", ResponseElementName="StampNotificationResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StampNotificationResult")]
        public string StampNotification(string NotificationXML) {
            object[] results = this.Invoke("StampNotification", new object[] {
                        NotificationXML});
            return ((string)(results[0]));
        }
    }
}
