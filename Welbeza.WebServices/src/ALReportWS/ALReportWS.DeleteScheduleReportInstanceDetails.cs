#pragma warning disable 1591

namespace Welbeza.WebServices.ALReportWS {
    
    
    public partial class ALReportWS {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteScheduleReportInstanceDetails", RequestElementName="DeleteScheduleReportInstanceDetails", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteScheduleReportInstanceDetailsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteScheduleReportInstanceDetailsResult")]
        public string DeleteScheduleReportInstanceDetails() {
            object[] results = this.Invoke("DeleteScheduleReportInstanceDetails", new object[0]);
            return ((string)(results[0]));
        }
    }
}
