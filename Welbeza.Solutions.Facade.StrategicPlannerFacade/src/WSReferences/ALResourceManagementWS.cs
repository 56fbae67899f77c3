#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALResourceManagementWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ALResourceManagementWS web service, in the style wsdl.exe generates, with only the operations the facades call.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALResourceManagementWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALResourceManagementWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ALResourceManagementWS() {
            this.Url = "http://localhost/ALResourceManagementWS/ALResourceManagementWS.asmx";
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteAllocations", RequestElementName="DeleteAllocations", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteAllocationsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteAllocationsResult")]
        public string DeleteAllocations(string AllocationIDList) {
            object[] results = this.Invoke("DeleteAllocations", new object[] {
                        AllocationIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateAllocations", RequestElementName="UpdateAllocations", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateAllocationsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateAllocationsResult")]
        public string UpdateAllocations(string AllocationXML) {
            object[] results = this.Invoke("UpdateAllocations", new object[] {
                        AllocationXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateResourceRequests", RequestElementName="CreateResourceRequests", RequestNamespace="Welbeza.WebServices", ResponseElementName="CreateResourceRequestsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateResourceRequestsResult")]
        public string CreateResourceRequests(ref string ResourceRequestXML) {
            object[] results = this.Invoke("CreateResourceRequests", new object[] {
                        ResourceRequestXML});
            ResourceRequestXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteResourceRequests", RequestElementName="DeleteResourceRequests", RequestNamespace="Welbeza.WebServices", ResponseElementName="DeleteResourceRequestsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteResourceRequestsResult")]
        public string DeleteResourceRequests(string ResourceRequestXML) {
            object[] results = this.Invoke("DeleteResourceRequests", new object[] {
                        ResourceRequestXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateResourceRequests", RequestElementName="UpdateResourceRequests", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateResourceRequestsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateResourceRequestsResult")]
        public string UpdateResourceRequests(ref string ResourceRequestXML) {
            object[] results = this.Invoke("UpdateResourceRequests", new object[] {
                        ResourceRequestXML});
            ResourceRequestXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateResource", RequestElementName="UpdateResource", RequestNamespace="Welbeza.WebServices", ResponseElementName="UpdateResourceResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateResourceResult")]
        public string UpdateResource(ref string ResourceXML) {
            object[] results = this.Invoke("UpdateResource", new object[] {
                        ResourceXML});
            ResourceXML = ((string)(results[1]));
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
