#pragma warning disable 1591

namespace Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALUGMWS {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    // Client for the ALUGMWS web service, in the style wsdl.exe generates, with only the operations the facades call.
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALUGMWSSoap", Namespace="Welbeza.WebServices")]
    public partial class ALUGMWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private ALServiceHeader aLServiceHeaderValueField;
        
        /// <remarks/>
        public ALUGMWS() {
            this.Url = "http://localhost/ALUGMWS/ALUGMWS.asmx";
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
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetUser", RequestElementName="GetUser", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetUserResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserResult")]
        public string GetUser(ulong UserID, string RestrictionsXML, string AssociationsXML, out string UserXML) {
            object[] results = this.Invoke("GetUser", new object[] {
                        UserID,
                        RestrictionsXML,
                        AssociationsXML});
            UserXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllUsersFromGroupHierarchyByGroupID", RequestElementName="GetAllUsersFromGroupHierarchyByGroupID", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetAllUsersFromGroupHierarchyByGroupIDResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAllUsersFromGroupHierarchyByGroupIDResult")]
        public string GetAllUsersFromGroupHierarchyByGroupID(string GroupIDList, bool IncludeInactiveUsers, ref string UserListXML) {
            object[] results = this.Invoke("GetAllUsersFromGroupHierarchyByGroupID", new object[] {
                        GroupIDList,
                        IncludeInactiveUsers,
                        UserListXML});
            UserListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetUserList", RequestElementName="GetUserList", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetUserListResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserListResult")]
        public string GetUserList(string GroupXML, ref string UserListXML) {
            object[] results = this.Invoke("GetUserList", new object[] {
                        GroupXML,
                        UserListXML});
            UserListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetUserProfilePictureThumbnailPath", RequestElementName="GetUserProfilePictureThumbnailPath", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetUserProfilePictureThumbnailPathResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserProfilePictureThumbnailPathResult")]
        public string GetUserProfilePictureThumbnailPath(string UserID) {
            object[] results = this.Invoke("GetUserProfilePictureThumbnailPath", new object[] {
                        UserID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetHierarchyForUser", RequestElementName="GetHierarchyForUser", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetHierarchyForUserResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetHierarchyForUserResult")]
        public string GetHierarchyForUser(string UserID, out string HierarchyXML) {
            object[] results = this.Invoke("GetHierarchyForUser", new object[] {
                        UserID});
            HierarchyXML = ((string)(results[1]));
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
