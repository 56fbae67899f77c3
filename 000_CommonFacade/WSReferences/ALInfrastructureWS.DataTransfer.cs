#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALInfrastructureWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Data-transfer operations of the ALInfrastructureWS client (marketing-workbench facade).
    public partial class ALInfrastructureWS {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/IsDataTransferConfigurationExist", RequestElementName="IsDataTransferConfigurationExist", RequestNamespace="Welbeza.WebServices", ResponseElementName="IsDataTransferConfigurationExistResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("IsDataTransferConfigurationExistResult")]
        public string IsDataTransferConfigurationExist(string ConfigName, out bool IsExist) {
            object[] results = this.Invoke("IsDataTransferConfigurationExist", new object[] {
                        ConfigName});
            IsExist = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTransferredDataXML", RequestElementName="GetTransferredDataXML", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetTransferredDataXMLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTransferredDataXMLResult")]
        public string GetTransferredDataXML(string ConfigName, string Operation, string SourceFilterXML, bool GetFilesToSolutionMachine, bool IsNLevel, out string OutputXML) {
            object[] results = this.Invoke("GetTransferredDataXML", new object[] {
                        ConfigName,
                        Operation,
                        SourceFilterXML,
                        GetFilesToSolutionMachine,
                        IsNLevel});
            OutputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
}
