#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALTreeWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ALTreeWS web service, in the style wsdl.exe generates, with only the operations the facades call.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALTreeWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALTreeWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ALTreeWS() {
            this.Url = "http://localhost/ALTreeWS/ALTreeWS.asmx";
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTree", RequestElementName="GetTree", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetTreeResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetTreeResult")]
        public string GetTree(string SolutionName, string WidgetName, string TreeName, out string TreeXML) {
            object[] results = this.Invoke("GetTree", new object[] {
                        SolutionName,
                        WidgetName,
                        TreeName});
            TreeXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welbeza.WebServices")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="Welbeza.WebServices", IsNullable=false)]
    public partial class ALServiceHeader : System.Web.Services.Protocols.SoapHeader {
        
        private ulong userIDField;
        
        /// <remarks/>
        public ulong UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        private ulong sessionIDField;
        
        /// <remarks/>
        public ulong SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        private string tenantNameField;
        
        /// <remarks/>
        public string TenantName {
            get {
                return this.tenantNameField;
            }
            set {
                this.tenantNameField = value;
            }
        }
        
        private string languageField;
        
        /// <remarks/>
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        private string solutionNameField;
        
        /// <remarks/>
        public string SolutionName {
            get {
                return this.solutionNameField;
            }
            set {
                this.solutionNameField = value;
            }
        }
    }
}

#pragma warning restore 1591
