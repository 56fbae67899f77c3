#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALTMSWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ALTMSWS web service, in the style wsdl.exe generates, with only the operations the facades call.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALTMSWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALTMSWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ALTMSWS() {
            this.Url = "http://localhost/ALTMSWS/ALTMSWS.asmx";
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetNamedHierarchyValues", RequestElementName="GetNamedHierarchyValues", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetNamedHierarchyValuesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNamedHierarchyValuesResult")]
        public string GetNamedHierarchyValues(string NamedHierarchyName, bool IncludeInactive, bool FlatList, out string NamedHierarchyValuesXML) {
            object[] results = this.Invoke("GetNamedHierarchyValues", new object[] {
                        NamedHierarchyName,
                        IncludeInactive,
                        FlatList});
            NamedHierarchyValuesXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.WebMethodAttribute(MessageName="GetNamedHierarchyValuesByID")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetNamedHierarchyValuesByID", RequestElementName="GetNamedHierarchyValuesByID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetNamedHierarchyValuesByIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetNamedHierarchyValuesByIDResult")]
        public string GetNamedHierarchyValues(string NamedHierarchyID, bool IncludeInactive, ref string NamedHierarchyValuesXML) {
            object[] results = this.Invoke("GetNamedHierarchyValuesByID", new object[] {
                        NamedHierarchyID,
                        IncludeInactive,
                        NamedHierarchyValuesXML});
            NamedHierarchyValuesXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetFlattenedNamedHierarchyValues", RequestElementName="GetFlattenedNamedHierarchyValues", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetFlattenedNamedHierarchyValuesResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFlattenedNamedHierarchyValuesResult")]
        public string GetFlattenedNamedHierarchyValues(string NamedHierarchyRequestXML, ref string QueryString) {
            object[] results = this.Invoke("GetFlattenedNamedHierarchyValues", new object[] {
                        NamedHierarchyRequestXML,
                        QueryString});
            QueryString = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/prepareTreeXMLFromNamedHierarchy", RequestElementName="prepareTreeXMLFromNamedHierarchy", RequestNamespace="Welbeza.WebServices", ResponseElementName="prepareTreeXMLFromNamedHierarchyResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("prepareTreeXMLFromNamedHierarchyResult")]
        public string prepareTreeXMLFromNamedHierarchy(string NamedHierarchyValuesXML, string SelectedValues, out string TreeXML) {
            object[] results = this.Invoke("prepareTreeXMLFromNamedHierarchy", new object[] {
                        NamedHierarchyValuesXML,
                        SelectedValues});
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
