#pragma warning disable 1591

namespace Welbeza.WebServices.ALDAMWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ALDAMWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteContentRevision", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteContentRevision(string ContentRevisionIDListXML) {
            // Invoke finds the proxy method by the name "DeleteContentRevision" and serializes the
            // array entries, by position, as that method's parameters. The SoapHeader attribute
            // adds the ALServiceHeaderValue member as a SOAP header. A SOAP fault is thrown as a
            // SoapException and a transport failure as a WebException, so in those cases no string
            // is returned.
            object[] results = this.Invoke("DeleteContentRevision", new object[] {
                        ContentRevisionIDListXML});
            // Index 0 of the response array holds the operation's return value, and this method
            // reads no other index. If that element is null the cast gives null, not an exception,
            // because a reference cast of null succeeds.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteContentRevisionAsync(string ContentRevisionIDListXML) {
            // Passing null as userState leaves the caller no token for CancelAsync and no way to
            // tell overlapping calls apart in the completion handler; use the overload that takes
            // userState when either matters.
            this.DeleteContentRevisionAsync(ContentRevisionIDListXML, null);
        }
        
        /// <remarks/>
        public void DeleteContentRevisionAsync(string ContentRevisionIDListXML, object userState) {
            // The delegate is built only on the first asynchronous call on this instance and is
            // then kept in the field, so later calls reuse it instead of allocating a new one. The
            // check takes no lock, so two threads starting the first call together may each build
            // one; both delegates point at the same handler.
            if ((this.DeleteContentRevisionOperationCompleted == null)) {
                this.DeleteContentRevisionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteContentRevisionOperationCompleted);
            }
            // InvokeAsync returns at once. When the request finishes, the cached callback is
            // posted with an InvokeCompletedEventArgs through the synchronization context captured
            // here, so in a UI application the handler runs on the thread that started the call.
            // userState is passed through unchanged to the event arguments.
            this.InvokeAsync("DeleteContentRevision", new object[] {
                        ContentRevisionIDListXML}, this.DeleteContentRevisionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when an asynchronous DeleteContentRevision finishes, whether it succeeded, failed
        /// or was cancelled, and turns the generic completion data into the operation's own event
        /// argument type.
        /// </summary>
        private void OnDeleteContentRevisionOperationCompleted(object arg) {
            // With no subscriber, the result and any error are dropped without trace, so subscribe
            // to the event before calling the Async method.
            if ((this.DeleteContentRevisionCompleted != null)) {
                // The cast depends on InvokeAsync posting an InvokeCompletedEventArgs; this
                // private handler is reached only through the callback registered above.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed on as received. A subscriber
                // should check Error and Cancelled before using the result, because a failed or
                // cancelled call has no valid return value.
                this.DeleteContentRevisionCompleted(this, new DeleteContentRevisionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SetAsCurrentContentRevision", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SetAsCurrentContentRevision(ulong DigitalAssetID, ulong ContentRevisionID) {
            // The two identifiers are boxed as ulong and sent in this order. Invoke maps the array
            // by position, so the order must match the method's parameter list; swapping them
            // would send the revision ID as the asset ID.
            object[] results = this.Invoke("SetAsCurrentContentRevision", new object[] {
                        DigitalAssetID,
                        ContentRevisionID});
            // Only the status string at index 0 is returned; this method reads no other element of
            // the response.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SetAsCurrentContentRevisionAsync(ulong DigitalAssetID, ulong ContentRevisionID) {
            // Uses a null user state, like the other single-call overloads in this class.
            this.SetAsCurrentContentRevisionAsync(DigitalAssetID, ContentRevisionID, null);
        }
        
        /// <remarks/>
        public void SetAsCurrentContentRevisionAsync(ulong DigitalAssetID, ulong ContentRevisionID, object userState) {
            // This field belongs to SetAsCurrentContentRevision alone and is shared by all of its
            // asynchronous calls on this proxy instance.
            if ((this.SetAsCurrentContentRevisionOperationCompleted == null)) {
                this.SetAsCurrentContentRevisionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetAsCurrentContentRevisionOperationCompleted);
            }
            // The argument order must match the blocking call's order, because both paths map the
            // array onto the same parameter list.
            this.InvokeAsync("SetAsCurrentContentRevision", new object[] {
                        DigitalAssetID,
                        ContentRevisionID}, this.SetAsCurrentContentRevisionOperationCompleted, userState);
        }
        
        private void OnSetAsCurrentContentRevisionOperationCompleted(object arg) {
            if ((this.SetAsCurrentContentRevisionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Results array keeps the same layout as in the blocking call, so the status
                // string is at index 0.
                this.SetAsCurrentContentRevisionCompleted(this, new SetAsCurrentContentRevisionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateAssetRendition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateAssetRendition(ref string RenditionXML) {
            // RenditionXML is sent as input. Because the parameter is ref, the response also
            // carries a value for it, which replaces the caller's string.
            object[] results = this.Invoke("CreateAssetRendition", new object[] {
                        RenditionXML});
            // The response's second element is the server's value for the ref parameter. It is
            // assigned before the return, so after the call the caller's variable holds the XML
            // the server sent back and the return value is the status at index 0.
            RenditionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateAssetRenditionAsync(string RenditionXML) {
            // The asynchronous form takes RenditionXML by value, so the caller's variable is never
            // updated. The returned XML is available only through the Results array handed to
            // CreateAssetRenditionCompletedEventArgs, where the blocking layout puts it at index
            // 1.
            this.CreateAssetRenditionAsync(RenditionXML, null);
        }
        
        /// <remarks/>
        public void CreateAssetRenditionAsync(string RenditionXML, object userState) {
            if ((this.CreateAssetRenditionOperationCompleted == null)) {
                this.CreateAssetRenditionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateAssetRenditionOperationCompleted);
            }
            // Only the input XML is sent; the value returned for the ref parameter comes back in
            // the completion Results.
            this.InvokeAsync("CreateAssetRendition", new object[] {
                        RenditionXML}, this.CreateAssetRenditionOperationCompleted, userState);
        }
        
        private void OnCreateAssetRenditionOperationCompleted(object arg) {
            if ((this.CreateAssetRenditionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event argument object receives the whole Results array, including the
                // updated rendition XML in the second position.
                this.CreateAssetRenditionCompleted(this, new CreateAssetRenditionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateAssetRendition", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateAssetRendition(string RenditionXML) {
            // Unlike CreateAssetRendition, RenditionXML is not ref here, so the caller's string is
            // never replaced and only the status at index 0 is read.
            object[] results = this.Invoke("UpdateAssetRendition", new object[] {
                        RenditionXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateAssetRenditionAsync(string RenditionXML) {
            // Uses a null user state; the call cannot be cancelled individually through
            // CancelAsync.
            this.UpdateAssetRenditionAsync(RenditionXML, null);
        }
        
        /// <remarks/>
        public void UpdateAssetRenditionAsync(string RenditionXML, object userState) {
            if ((this.UpdateAssetRenditionOperationCompleted == null)) {
                this.UpdateAssetRenditionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAssetRenditionOperationCompleted);
            }
            this.InvokeAsync("UpdateAssetRendition", new object[] {
                        RenditionXML}, this.UpdateAssetRenditionOperationCompleted, userState);
        }
        
        private void OnUpdateAssetRenditionOperationCompleted(object arg) {
            if ((this.UpdateAssetRenditionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAssetRenditionCompleted(this, new UpdateAssetRenditionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DynamicRendering", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DynamicRendering(ulong AssetRenditionID, int TargetHeight, int TargetWidth, int TargetDPI, string TargetFormat, bool UseLongest, out string RenderedFilePath) {
            // Six values are sent in parameter order: rendition ID, height, width, DPI, format and
            // the UseLongest flag. RenderedFilePath is not in the array because out parameters are
            // not sent. For example, DynamicRendering(5, 600, 800, 300, "png", true, out path)
            // sends {5, 600, 800, 300, "png", true}.
            object[] results = this.Invoke("DynamicRendering", new object[] {
                        AssetRenditionID,
                        TargetHeight,
                        TargetWidth,
                        TargetDPI,
                        TargetFormat,
                        UseLongest});
            // An out parameter must be assigned before the method returns, so the path is taken
            // from the second response element first. If that element is null, RenderedFilePath is
            // null.
            RenderedFilePath = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DynamicRenderingAsync(ulong AssetRenditionID, int TargetHeight, int TargetWidth, int TargetDPI, string TargetFormat, bool UseLongest) {
            // The asynchronous form has no path parameter. The rendered file path reaches the
            // caller only through the completion event's Results, at index 1.
            this.DynamicRenderingAsync(AssetRenditionID, TargetHeight, TargetWidth, TargetDPI, TargetFormat, UseLongest, null);
        }
        
        /// <remarks/>
        public void DynamicRenderingAsync(ulong AssetRenditionID, int TargetHeight, int TargetWidth, int TargetDPI, string TargetFormat, bool UseLongest, object userState) {
            if ((this.DynamicRenderingOperationCompleted == null)) {
                this.DynamicRenderingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDynamicRenderingOperationCompleted);
            }
            // The six values use the same positional order as the blocking call; reordering them
            // here alone would send height and width to the wrong server parameters.
            this.InvokeAsync("DynamicRendering", new object[] {
                        AssetRenditionID,
                        TargetHeight,
                        TargetWidth,
                        TargetDPI,
                        TargetFormat,
                        UseLongest}, this.DynamicRenderingOperationCompleted, userState);
        }
        
        private void OnDynamicRenderingOperationCompleted(object arg) {
            if ((this.DynamicRenderingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event arguments carry both the status string and the rendered path from the
                // Results array.
                this.DynamicRenderingCompleted(this, new DynamicRenderingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ConvertPPTToPDF", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConvertPPTToPDF(ulong DigitalAssetID, out string PDFFilePath) {
            // Only DigitalAssetID is sent. PDFFilePath is an out parameter, so it is not part of
            // the request.
            object[] results = this.Invoke("ConvertPPTToPDF", new object[] {
                        DigitalAssetID});
            // The PDF path comes from the second response element and the status string from the
            // first.
            PDFFilePath = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ConvertPPTToPDFAsync(ulong DigitalAssetID) {
            // The asynchronous caller gets the PDF path only from the Results of
            // ConvertPPTToPDFCompletedEventArgs.
            this.ConvertPPTToPDFAsync(DigitalAssetID, null);
        }
        
        /// <remarks/>
        public void ConvertPPTToPDFAsync(ulong DigitalAssetID, object userState) {
            if ((this.ConvertPPTToPDFOperationCompleted == null)) {
                this.ConvertPPTToPDFOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConvertPPTToPDFOperationCompleted);
            }
            this.InvokeAsync("ConvertPPTToPDF", new object[] {
                        DigitalAssetID}, this.ConvertPPTToPDFOperationCompleted, userState);
        }
        
        private void OnConvertPPTToPDFOperationCompleted(object arg) {
            if ((this.ConvertPPTToPDFCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results keep the blocking layout: status first, then the PDF path.
                this.ConvertPPTToPDFCompleted(this, new ConvertPPTToPDFCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateCollection(ref string CollectionXML) {
            // Same ref round trip as CreateAssetRendition: CollectionXML is sent, and the server's
            // version of it replaces the caller's string.
            object[] results = this.Invoke("CreateCollection", new object[] {
                        CollectionXML});
            // The updated collection XML is read from the second element before the status is
            // returned from the first.
            CollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateCollectionAsync(string CollectionXML) {
            // The by-value asynchronous form leaves the caller's CollectionXML unchanged; the
            // server's version appears only in the completion Results.
            this.CreateCollectionAsync(CollectionXML, null);
        }
        
        /// <remarks/>
        public void CreateCollectionAsync(string CollectionXML, object userState) {
            if ((this.CreateCollectionOperationCompleted == null)) {
                this.CreateCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateCollectionOperationCompleted);
            }
            this.InvokeAsync("CreateCollection", new object[] {
                        CollectionXML}, this.CreateCollectionOperationCompleted, userState);
        }
        
        private void OnCreateCollectionOperationCompleted(object arg) {
            if ((this.CreateCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateCollectionCompleted(this, new CreateCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/AddToCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AddToCollection(ulong CollectionID, string DigitalAssetIDListXML) {
            // CollectionID and the asset ID list are sent in that order. The list is passed as one
            // string without being parsed or checked here, so an empty or malformed list reaches
            // the server as it is.
            object[] results = this.Invoke("AddToCollection", new object[] {
                        CollectionID,
                        DigitalAssetIDListXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AddToCollectionAsync(ulong CollectionID, string DigitalAssetIDListXML) {
            // Uses a null user state for the completion event.
            this.AddToCollectionAsync(CollectionID, DigitalAssetIDListXML, null);
        }
        
        /// <remarks/>
        public void AddToCollectionAsync(ulong CollectionID, string DigitalAssetIDListXML, object userState) {
            if ((this.AddToCollectionOperationCompleted == null)) {
                this.AddToCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddToCollectionOperationCompleted);
            }
            // The positional order matches the blocking call so that the ID and the list land on
            // the right server parameters.
            this.InvokeAsync("AddToCollection", new object[] {
                        CollectionID,
                        DigitalAssetIDListXML}, this.AddToCollectionOperationCompleted, userState);
        }
        
        private void OnAddToCollectionOperationCompleted(object arg) {
            if ((this.AddToCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddToCollectionCompleted(this, new AddToCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/RemoveFromCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RemoveFromCollection(ulong CollectionID, string DigitalAssetIDListXML) {
            // Same argument layout as AddToCollection: collection ID first, then the asset ID list
            // as one string, with a status string returned.
            object[] results = this.Invoke("RemoveFromCollection", new object[] {
                        CollectionID,
                        DigitalAssetIDListXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveFromCollectionAsync(ulong CollectionID, string DigitalAssetIDListXML) {
            // Uses a null user state, as the other single-call overloads do.
            this.RemoveFromCollectionAsync(CollectionID, DigitalAssetIDListXML, null);
        }
        
        /// <remarks/>
        public void RemoveFromCollectionAsync(ulong CollectionID, string DigitalAssetIDListXML, object userState) {
            if ((this.RemoveFromCollectionOperationCompleted == null)) {
                this.RemoveFromCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveFromCollectionOperationCompleted);
            }
            this.InvokeAsync("RemoveFromCollection", new object[] {
                        CollectionID,
                        DigitalAssetIDListXML}, this.RemoveFromCollectionOperationCompleted, userState);
        }
        
        private void OnRemoveFromCollectionOperationCompleted(object arg) {
            if ((this.RemoveFromCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event arguments wrap the status string returned for the removal.
                this.RemoveFromCollectionCompleted(this, new RemoveFromCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateCollection(string CollectionXML) {
            // Only the collection XML is sent. It is not ref, so the caller's copy stays unchanged
            // and only the status comes back.
            object[] results = this.Invoke("UpdateCollection", new object[] {
                        CollectionXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateCollectionAsync(string CollectionXML) {
            this.UpdateCollectionAsync(CollectionXML, null);
        }
        
        /// <remarks/>
        public void UpdateCollectionAsync(string CollectionXML, object userState) {
            if ((this.UpdateCollectionOperationCompleted == null)) {
                this.UpdateCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateCollectionOperationCompleted);
            }
            this.InvokeAsync("UpdateCollection", new object[] {
                        CollectionXML}, this.UpdateCollectionOperationCompleted, userState);
        }
        
        private void OnUpdateCollectionOperationCompleted(object arg) {
            if ((this.UpdateCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateCollectionCompleted(this, new UpdateCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteCollection(string CollectionIDListXML) {
            // The list of collection IDs travels as one XML string; several collections can be
            // named in a single request.
            object[] results = this.Invoke("DeleteCollection", new object[] {
                        CollectionIDListXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteCollectionAsync(string CollectionIDListXML) {
            this.DeleteCollectionAsync(CollectionIDListXML, null);
        }
        
        /// <remarks/>
        public void DeleteCollectionAsync(string CollectionIDListXML, object userState) {
            // Caches the delete callback on first use; it is separate from the
            // MarkCollectionForDelete callback, so the two operations raise different events.
            if ((this.DeleteCollectionOperationCompleted == null)) {
                this.DeleteCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCollectionOperationCompleted);
            }
            this.InvokeAsync("DeleteCollection", new object[] {
                        CollectionIDListXML}, this.DeleteCollectionOperationCompleted, userState);
        }
        
        private void OnDeleteCollectionOperationCompleted(object arg) {
            if ((this.DeleteCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCollectionCompleted(this, new DeleteCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ChangeCollectionOwner", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ChangeCollectionOwner(ulong CollectionID, ulong NewOwnerID) {
            // The collection ID comes before the new owner ID, and both are boxed as ulong; the
            // order must match the parameter list because the array is mapped by position.
            object[] results = this.Invoke("ChangeCollectionOwner", new object[] {
                        CollectionID,
                        NewOwnerID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ChangeCollectionOwnerAsync(ulong CollectionID, ulong NewOwnerID) {
            this.ChangeCollectionOwnerAsync(CollectionID, NewOwnerID, null);
        }
        
        /// <remarks/>
        public void ChangeCollectionOwnerAsync(ulong CollectionID, ulong NewOwnerID, object userState) {
            if ((this.ChangeCollectionOwnerOperationCompleted == null)) {
                this.ChangeCollectionOwnerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeCollectionOwnerOperationCompleted);
            }
            this.InvokeAsync("ChangeCollectionOwner", new object[] {
                        CollectionID,
                        NewOwnerID}, this.ChangeCollectionOwnerOperationCompleted, userState);
        }
        
        private void OnChangeCollectionOwnerOperationCompleted(object arg) {
            if ((this.ChangeCollectionOwnerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeCollectionOwnerCompleted(this, new ChangeCollectionOwnerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/MarkCollectionForDelete", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string MarkCollectionForDelete(string CollectionIDListXML) {
            // Takes the same XML ID-list string as DeleteCollection but calls a different server
            // operation, MarkCollectionForDelete.
            object[] results = this.Invoke("MarkCollectionForDelete", new object[] {
                        CollectionIDListXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void MarkCollectionForDeleteAsync(string CollectionIDListXML) {
            this.MarkCollectionForDeleteAsync(CollectionIDListXML, null);
        }
        
        /// <remarks/>
        public void MarkCollectionForDeleteAsync(string CollectionIDListXML, object userState) {
            if ((this.MarkCollectionForDeleteOperationCompleted == null)) {
                this.MarkCollectionForDeleteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMarkCollectionForDeleteOperationCompleted);
            }
            this.InvokeAsync("MarkCollectionForDelete", new object[] {
                        CollectionIDListXML}, this.MarkCollectionForDeleteOperationCompleted, userState);
        }
        
        private void OnMarkCollectionForDeleteOperationCompleted(object arg) {
            if ((this.MarkCollectionForDeleteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MarkCollectionForDeleteCompleted(this, new MarkCollectionForDeleteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/RestoreCollections", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RestoreCollections(string CollectionIDListXML) {
            // Takes the same XML ID-list format as MarkCollectionForDelete and calls the
            // RestoreCollections operation.
            object[] results = this.Invoke("RestoreCollections", new object[] {
                        CollectionIDListXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RestoreCollectionsAsync(string CollectionIDListXML) {
            this.RestoreCollectionsAsync(CollectionIDListXML, null);
        }
        
        /// <remarks/>
        public void RestoreCollectionsAsync(string CollectionIDListXML, object userState) {
            if ((this.RestoreCollectionsOperationCompleted == null)) {
                this.RestoreCollectionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRestoreCollectionsOperationCompleted);
            }
            this.InvokeAsync("RestoreCollections", new object[] {
                        CollectionIDListXML}, this.RestoreCollectionsOperationCompleted, userState);
        }
        
        private void OnRestoreCollectionsOperationCompleted(object arg) {
            if ((this.RestoreCollectionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RestoreCollectionsCompleted(this, new RestoreCollectionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/MoveCollection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string MoveCollection(ulong TargetSectionID, string CollectionIDListXML) {
            // The target section ID comes first, followed by the list of collections to move.
            object[] results = this.Invoke("MoveCollection", new object[] {
                        TargetSectionID,
                        CollectionIDListXML});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void MoveCollectionAsync(ulong TargetSectionID, string CollectionIDListXML) {
            this.MoveCollectionAsync(TargetSectionID, CollectionIDListXML, null);
        }
        
        /// <remarks/>
        public void MoveCollectionAsync(ulong TargetSectionID, string CollectionIDListXML, object userState) {
            // The move callback is cached per instance, like the callbacks of the other
            // operations.
            if ((this.MoveCollectionOperationCompleted == null)) {
                this.MoveCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMoveCollectionOperationCompleted);
            }
            this.InvokeAsync("MoveCollection", new object[] {
                        TargetSectionID,
                        CollectionIDListXML}, this.MoveCollectionOperationCompleted, userState);
        }
        
        private void OnMoveCollectionOperationCompleted(object arg) {
            if ((this.MoveCollectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MoveCollectionCompleted(this, new MoveCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/PasteSelectedContentsFromCartForSection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string PasteSelectedContentsFromCartForSection(ulong SectionID, ref string SelectedCartContentsXML, bool ValidationRequired, ref bool PartialCopyMovePossible) {
            // Four values are sent: SectionID, the cart contents XML, the validation flag and the
            // current value of PartialCopyMovePossible. Both ref parameters go out with the
            // request and are overwritten from the response.
            object[] results = this.Invoke("PasteSelectedContentsFromCartForSection", new object[] {
                        SectionID,
                        SelectedCartContentsXML,
                        ValidationRequired,
                        PartialCopyMovePossible});
            // Response elements are read at fixed positions: 1 for the XML, 2 for the flag and 0
            // for the return value. For example, a call with ValidationRequired true and
            // PartialCopyMovePossible false that receives {status, xml, true} replaces the XML and
            // sets the flag to true.
            SelectedCartContentsXML = ((string)(results[1]));
            // Unboxing needs a bool in the third element. A null or differently typed value there
            // throws, and the caller's flag is not left as it was.
            PartialCopyMovePossible = ((bool)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void PasteSelectedContentsFromCartForSectionAsync(ulong SectionID, string SelectedCartContentsXML, bool ValidationRequired, bool PartialCopyMovePossible) {
            // Both ref values are taken by value here, so the caller's variables are never
            // updated; the new XML and flag appear only in the completion Results.
            this.PasteSelectedContentsFromCartForSectionAsync(SectionID, SelectedCartContentsXML, ValidationRequired, PartialCopyMovePossible, null);
        }
        
        /// <remarks/>
        public void PasteSelectedContentsFromCartForSectionAsync(ulong SectionID, string SelectedCartContentsXML, bool ValidationRequired, bool PartialCopyMovePossible, object userState) {
            if ((this.PasteSelectedContentsFromCartForSectionOperationCompleted == null)) {
                this.PasteSelectedContentsFromCartForSectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPasteSelectedContentsFromCartForSectionOperationCompleted);
            }
            // The four values use the same order as the blocking call, including the initial flag
            // the server receives.
            this.InvokeAsync("PasteSelectedContentsFromCartForSection", new object[] {
                        SectionID,
                        SelectedCartContentsXML,
                        ValidationRequired,
                        PartialCopyMovePossible}, this.PasteSelectedContentsFromCartForSectionOperationCompleted, userState);
        }
        
        private void OnPasteSelectedContentsFromCartForSectionOperationCompleted(object arg) {
            if ((this.PasteSelectedContentsFromCartForSectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event arguments get the full Results array: status, updated cart XML and the
                // partial copy/move flag.
                this.PasteSelectedContentsFromCartForSectionCompleted(this, new PasteSelectedContentsFromCartForSectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/PasteFromCartForSection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string PasteFromCartForSection(ulong SectionID) {
            // Only the section ID is sent, and the status string at index 0 is returned.
            object[] results = this.Invoke("PasteFromCartForSection", new object[] {
                        SectionID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void PasteFromCartForSectionAsync(ulong SectionID) {
            // Passes a null user state to the two-argument overload, which starts the request.
            this.PasteFromCartForSectionAsync(SectionID, null);
        }
    }
}

#pragma warning restore 1591
