namespace Welbeza.WebServices.ALArtworkProducerWS {
    
    
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void GetDefaultArtworkPageAsync(ulong SourceEntityID, string SourceEntityName, string SourceEntityFieldName, string RelationshipName, string FieldCollectionXML, object userState) {
            if ((this.GetDefaultArtworkPageOperationCompleted == null)) {
                this.GetDefaultArtworkPageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDefaultArtworkPageOperationCompleted);
            }
            this.InvokeAsync("GetDefaultArtworkPage", new object[] {
                        SourceEntityID,
                        SourceEntityName,
                        SourceEntityFieldName,
                        RelationshipName,
                        FieldCollectionXML}, this.GetDefaultArtworkPageOperationCompleted, userState);
        }
        
        private void OnGetDefaultArtworkPageOperationCompleted(object arg) {
            if ((this.GetDefaultArtworkPageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDefaultArtworkPageCompleted(this, new GetDefaultArtworkPageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
