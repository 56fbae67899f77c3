#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFormWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ALFormWS web service, in the style wsdl.exe generates, with only the operations the facades call.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALFormWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALFormWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ALFormWS() {
            this.Url = "http://localhost/ALFormWS/ALFormWS.asmx";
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetHierarchicalSearchXML", RequestElementName="GetHierarchicalSearchXML", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetHierarchicalSearchXMLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetHierarchicalSearchXMLResult")]
        public string GetHierarchicalSearchXML(string FormName, string ConfigurationXML, string Mode, ref string HierarchicalSearchXML) {
            object[] results = this.Invoke("GetHierarchicalSearchXML", new object[] {
                        FormName,
                        ConfigurationXML,
                        Mode,
                        HierarchicalSearchXML});
            HierarchicalSearchXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetFormInputXML", RequestElementName="GetFormInputXML", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetFormInputXMLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFormInputXMLResult")]
        public string GetFormInputXML(string FormName, string ConfigurationXML, string Mode, string HierarchicalXML, out string FormInputXML, out Welbeza.Solutions.Facade.CommonFacade.ObjectInfo[] RelatedObjects) {
            object[] results = this.Invoke("GetFormInputXML", new object[] {
                        FormName,
                        ConfigurationXML,
                        Mode,
                        HierarchicalXML});
            FormInputXML = ((string)(results[1]));
            RelatedObjects = ((Welbeza.Solutions.Facade.CommonFacade.ObjectInfo[])(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetSearchAndFieldCollectionXML", RequestElementName="GetSearchAndFieldCollectionXML", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetSearchAndFieldCollectionXMLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetSearchAndFieldCollectionXMLResult")]
        public string GetSearchAndFieldCollectionXML(string FormName, string ConfigurationXML, bool ShowConfiguredFields, out string SearchAndFieldCollectionXML, out string ConfigSearchAndFieldCollectionXML) {
            object[] results = this.Invoke("GetSearchAndFieldCollectionXML", new object[] {
                        FormName,
                        ConfigurationXML,
                        ShowConfiguredFields});
            SearchAndFieldCollectionXML = ((string)(results[1]));
            ConfigSearchAndFieldCollectionXML = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateDataXML", RequestElementName="CreateDataXML", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateDataXMLResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateDataXMLResult")]
        public string CreateDataXML(string FormName, string ConfigSearchAndFieldCollectionXML, out string DataXML) {
            object[] results = this.Invoke("CreateDataXML", new object[] {
                        FormName,
                        ConfigSearchAndFieldCollectionXML});
            DataXML = ((string)(results[1]));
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
