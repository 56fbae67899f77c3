#pragma warning disable 1591

namespace Welbeza.WebServices.ALSearchWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ALSearchWS web service (class Search), in the style wsdl.exe generates, with only
    // the operations callers use (GetHierarchialData for the campaign-manager facade); other
    // parts add the operations they call beside it (the class is partial).
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SearchSoap", Namespace="Welbeza.WebServices")]
    public partial class Search : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public Search() {
            this.Url = "http://localhost/ALSearchWS/ALSearchWS.asmx";
        }
        
        public ALServiceHeader ALServiceHeaderValue {
            get {
                return this.aLServiceHeaderValueField;
            }
            set {
                this.aLServiceHeaderValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetHierarchialData", RequestElementName="GetHierarchialData", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetHierarchialDataResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetHierarchialDataResult")]
        public string GetHierarchialData(string SearchXML, ref string ResultXML) {
            object[] results = this.Invoke("GetHierarchialData", new object[] {
                        SearchXML,
                        ResultXML});
            ResultXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetHierarchialDataEx", RequestElementName="GetHierarchialDataEx", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetHierarchialDataExResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetHierarchialDataExResult")]
        public string GetHierarchialDataEx(string SearchXML, out string ResultXML) {
            object[] results = this.Invoke("GetHierarchialDataEx", new object[] {
                        SearchXML});
            ResultXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
}
