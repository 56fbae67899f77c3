#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFileSystemWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ALFileSystemWS web service, in the style wsdl.exe generates, with only the operations the facades call.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALFileSystemWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALFileSystemWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ALFileSystemWS() {
            this.Url = "http://localhost/ALFileSystemWS/ALFileSystemWS.asmx";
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetFile", RequestElementName="GetFile", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetFileResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFileResult")]
        public string GetFile(ref string FileSystemXML) {
            object[] results = this.Invoke("GetFile", new object[] {
                        FileSystemXML});
            FileSystemXML = ((string)(results[1]));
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
        
        private ulong sessionIDField;
        
        private string tenantNameField;
        
        private string languageField;
        
        private string solutionNameField;
        
        /// <remarks/>
        public ulong UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        /// <remarks/>
        public ulong SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        /// <remarks/>
        public string TenantName {
            get {
                return this.tenantNameField;
            }
            set {
                this.tenantNameField = value;
            }
        }
        
        /// <remarks/>
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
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
