// Client proxy of the ALInfrastructureWS.asmx web service, in the style of a generated
// "Web Reference"; it holds only the operations HotFixCommon calls. HotFixCommon sets Url from
// MigrationConfiguration.xml (GetWSURL), so the default below is only a local fallback.
namespace HotFixCommonWorkSpace.ALInfrastructureWS {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InfrastructureServiceSoap", Namespace="Welbeza.WebServices")]
    public partial class InfrastructureService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public InfrastructureService() {
            this.Url = "http://localhost/ALServices/ALInfrastructureWS.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllTenants", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllTenants(ref string TenantListXml) {
            object[] results = this.Invoke("GetAllTenants", new object[] {
                        TenantListXml});
            TenantListXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTenantXml", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTenantXml(string TenantName, ref string TenantXml) {
            object[] results = this.Invoke("GetTenantXml", new object[] {
                        TenantName,
                        TenantXml});
            TenantXml = ((string)(results[1]));
            return ((string)(results[0]));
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
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetWebServiceSharedDrivePath", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetWebServiceSharedDrivePath() {
            object[] results = this.Invoke("GetWebServiceSharedDrivePath", new object[0]);
            return ((string)(results[0]));
        }
    }
}
