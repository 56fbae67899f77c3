namespace Welbeza.WebServices.ALDAMWS {
    
    
    public partial class ALDAMWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void CreateVaultAsync(string VaultXML, object userState) {
            if ((this.CreateVaultOperationCompleted == null)) {
                this.CreateVaultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateVaultOperationCompleted);
            }
            this.InvokeAsync("CreateVault", new object[] {
                        VaultXML}, this.CreateVaultOperationCompleted, userState);
        }
        
        /// <remarks/>
        public void PasteFromCartForSectionAsync(ulong SectionID, object userState) {
            if ((this.PasteFromCartForSectionOperationCompleted == null)) {
                this.PasteFromCartForSectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPasteFromCartForSectionOperationCompleted);
            }
            this.InvokeAsync("PasteFromCartForSection", new object[] {
                        SectionID}, this.PasteFromCartForSectionOperationCompleted, userState);
        }
        
        private void OnCreateVaultOperationCompleted(object arg) {
            if ((this.CreateVaultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateVaultCompleted(this, new CreateVaultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        private void OnPasteFromCartForSectionOperationCompleted(object arg) {
            if ((this.PasteFromCartForSectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PasteFromCartForSectionCompleted(this, new PasteFromCartForSectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
