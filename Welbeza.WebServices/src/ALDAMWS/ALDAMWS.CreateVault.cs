namespace Welbeza.WebServices.ALDAMWS {
    /// <remarks/>
    public partial class ALDAMWS : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateVault", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateVault(ref string VaultXML) {
            object[] results = this.Invoke("CreateVault", new object[] {
                        VaultXML});
            VaultXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateVaultAsync(string VaultXML) {
            this.CreateVaultAsync(VaultXML, null);
        }
    }
}
