// Client proxy of the ALInfrastructureWS.asmx web service, in the style of a generated
// "Web Reference"; it holds only the operations its callers use (the windows-service common part,
// ServiceCommon, and the facades: personalization, data transfer). Callers set Url from
// ALCommon.GetWebServiceURL / BaseFacade.GetWebServiceURL("ALInfrastructureWS"), so the default
// below is only a local fallback.
namespace Welbeza.WebServices.ALInfrastructureWS {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InfrastructureServiceSoap", Namespace="Welbeza.WebServices")]
    public partial class InfrastructureService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        public InfrastructureService() {
            this.Url = "http://localhost/ALServices/ALInfrastructureWS.asmx";
        }
        
        public ALServiceHeader ALServiceHeaderValue {
            get {
                return this.aLServiceHeaderValueField;
            }
            set {
                this.aLServiceHeaderValueField = value;
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SystemConnect", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SystemConnect(string SystemUserLoginName, string SystemUserPassword, ref string ImpersonationToken) {
            object[] results = this.Invoke("SystemConnect", new object[] {
                        SystemUserLoginName,
                        SystemUserPassword,
                        ImpersonationToken});
            ImpersonationToken = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ImpersonateUser", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ImpersonateUser(string LoginName, string TenantName, string ImpersonationToken, string IPAddress, string Mode, string CallerIdentity, ref ulong SessionID, ref string UserXML) {
            object[] results = this.Invoke("ImpersonateUser", new object[] {
                        LoginName,
                        TenantName,
                        ImpersonationToken,
                        IPAddress,
                        Mode,
                        CallerIdentity,
                        SessionID,
                        UserXML});
            SessionID = ((ulong)(results[1]));
            UserXML = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SignOut", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SignOut() {
            object[] results = this.Invoke("SignOut", new object[0]);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/IsSessionValid", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string IsSessionValid(ref bool IsValid) {
            object[] results = this.Invoke("IsSessionValid", new object[] {
                        IsValid});
            IsValid = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateUserPersonalizationForControl", RequestElementName="UpdateUserPersonalizationForControl", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateUserPersonalizationForControlResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateUserPersonalizationForControlResult")]
        public string UpdateUserPersonalizationForControl(string ScreenName, string ControlID, string ColumnName, ref string PersonalizationXML) {
            object[] results = this.Invoke("UpdateUserPersonalizationForControl", new object[] {
                        ScreenName,
                        ControlID,
                        ColumnName,
                        PersonalizationXML});
            PersonalizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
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
