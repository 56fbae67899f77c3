// Client proxy of the file transfer web service (ALFileTransferWS.asmx), in the style of a
// generated "Web Reference"; it holds only the operation the Cataloger calls. The constructor
// that takes the session fills the service header, as the callers expect.
namespace Welbeza.WebServices.ALFILETRANSFERWS {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALFILETRANSFERWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALFILETRANSFERWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        public ALFILETRANSFERWS() {
            string configuredUrl = System.Configuration.ConfigurationManager.AppSettings["ALFILETRANSFERWSURL"];
            this.Url = string.IsNullOrEmpty(configuredUrl) ? "http://localhost/ALServices/ALFileTransferWS.asmx" : configuredUrl;
        }
        
        public ALFILETRANSFERWS(string SessionID, string UserID, string TenantName, string Language) : this() {
            this.ALServiceHeaderValue = new ALServiceHeader();
            this.ALServiceHeaderValue.SessionID = ulong.Parse(SessionID);
            this.ALServiceHeaderValue.UserID = ulong.Parse(UserID);
            this.ALServiceHeaderValue.TenantName = TenantName;
            this.ALServiceHeaderValue.Language = Language;
        }
        
        public ALServiceHeader ALServiceHeaderValue {
            get {
                return this.aLServiceHeaderValueField;
            }
            set {
                this.aLServiceHeaderValueField = value;
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SaveFile", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SaveFile(ref string FileCollectionXML) {
            object[] results = this.Invoke("SaveFile", new object[] {
                        FileCollectionXML});
            FileCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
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
    }
}
