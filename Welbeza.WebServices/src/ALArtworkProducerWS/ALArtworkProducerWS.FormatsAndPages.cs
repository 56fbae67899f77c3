/*
 * A SOAP client proxy that calls format, element and artwork-page operations on a remote web
 * service, with a blocking form and an event-based asynchronous form for each one. Each blocking
 * method packs its input parameters into an object array in declaration order, sends it through
 * Invoke and unpacks the returned array. Element 0 is the return string, and the later elements
 * are the ref and out parameters in declaration order. Each asynchronous method lazily creates a
 * SendOrPostCallback, starts InvokeAsync with it, and that callback raises the matching Completed
 * event. Every SOAP operation here also sends the ALServiceHeaderValue member as a SOAP header.
 */
namespace Welbeza.WebServices.ALArtworkProducerWS {

    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event DeleteTextElementsCompletedEventHandler DeleteTextElementsCompleted;
        
        /// <remarks/>
        public event GetAllTextAndGraphicElementsWithValueCompletedEventHandler GetAllTextAndGraphicElementsWithValueCompleted;
        
        /// <remarks/>
        public event DeleteGraphicElementCompletedEventHandler DeleteGraphicElementCompleted;
        
        /// <remarks/>
        public event DeleteGraphicElementsCompletedEventHandler DeleteGraphicElementsCompleted;
        
        /// <remarks/>
        public event GetGraphicElementCompletedEventHandler GetGraphicElementCompleted;
        
        /// <remarks/>
        public event CreateGraphicElementCompletedEventHandler CreateGraphicElementCompleted;
        
        /// <remarks/>
        public event CreateGraphicElement1CompletedEventHandler CreateGraphicElement1Completed;
        
        /// <remarks/>
        public event UpdateGraphicElementCompletedEventHandler UpdateGraphicElementCompleted;
        
        /// <remarks/>
        public event CreateSectionForGraphicElementCompletedEventHandler CreateSectionForGraphicElementCompleted;
        
        /// <remarks/>
        public event CreateArtworkJobCompletedEventHandler CreateArtworkJobCompleted;
        
        /// <remarks/>
        public event GetArtworkJobCompletedEventHandler GetArtworkJobCompleted;
        
        /// <remarks/>
        public event LogBatchJobErrorCompletedEventHandler LogBatchJobErrorCompleted;
        
        /// <remarks/>
        public event UpdateArtworkJobCompletedEventHandler UpdateArtworkJobCompleted;
        
        /// <remarks/>
        public event CreateSetCollectionCompletedEventHandler CreateSetCollectionCompleted;
        
        /// <remarks/>
        public event UpdateSetCollectionCompletedEventHandler UpdateSetCollectionCompleted;
        
        /// <remarks/>
        public event DeleteSetCollectionsCompletedEventHandler DeleteSetCollectionsCompleted;
        
        /// <remarks/>
        public event GetSetCollectionCompletedEventHandler GetSetCollectionCompleted;
        
        /// <remarks/>
        public event GetSetCollectionsCompletedEventHandler GetSetCollectionsCompleted;
        
        /// <remarks/>
        public event GetSetCollections1CompletedEventHandler GetSetCollections1Completed;
        
        /// <remarks/>
        public event CreateFormatCompletedEventHandler CreateFormatCompleted;
        
        /// <remarks/>
        public event CreateFormat_HTMLCompletedEventHandler CreateFormat_HTMLCompleted;
        
        /// <remarks/>
        public event CreateFormatWODefPageAndGroupCompletedEventHandler CreateFormatWODefPageAndGroupCompleted;
        
        /// <remarks/>
        public event UpdateFormatCompletedEventHandler UpdateFormatCompleted;
        
        /// <remarks/>
        public event UpdateFormat1CompletedEventHandler UpdateFormat1Completed;
        
        /// <remarks/>
        public event UpdateFormat_HTMLCompletedEventHandler UpdateFormat_HTMLCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllFormats", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetAllFormats(string FilterXML, string FieldCollectionXML, out string FormatListXML) {
            // Invoke serialises the two filter and field strings as the request body and blocks
            // until the reply arrives. A SOAP fault surfaces here as an exception, so nothing
            // below runs.
            object[] results = this.Invoke("GetAllFormats", new object[] {
                        FilterXML,
                        FieldCollectionXML});
            // An out parameter is never sent and is only read back. The reply array is [return,
            // FormatListXML], so index 1 fills it, and a missing element casts to null.
            FormatListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllFormatsAsync(string FilterXML, string FieldCollectionXML) {
            // This convenience overload passes a null userState, so completion handlers cannot
            // tell this call apart from others started the same way.
            this.GetAllFormatsAsync(FilterXML, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetAllFormatsAsync(string FilterXML, string FieldCollectionXML, object userState) {
            // The callback delegate is built only on the first asynchronous call, and every later
            // GetAllFormatsAsync call reuses that same instance.
            if ((this.GetAllFormatsOperationCompleted == null)) {
                this.GetAllFormatsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllFormatsOperationCompleted);
            }
            // This returns at once without a result or exception. The outcome, including any
            // fault, reaches callers only through the callback registered above.
            this.InvokeAsync("GetAllFormats", new object[] {
                        FilterXML,
                        FieldCollectionXML}, this.GetAllFormatsOperationCompleted, userState);
        }
        
        /// <summary>
        /// The callback runs when the asynchronous request finishes, and the event-based pattern
        /// posts it to the synchronisation context captured when the call started.
        /// </summary>
        private void OnGetAllFormatsOperationCompleted(object arg) {
            // With no subscribers the whole outcome is dropped, including any Error, so an
            // asynchronous call with no handler fails silently.
            if ((this.GetAllFormatsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results holds the same array the blocking form unpacks, and Error, Cancelled and
                // UserState pass through unchanged to the typed event arguments.
                this.GetAllFormatsCompleted(this, new GetAllFormatsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateFormatWithElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateFormatWithElements(ref string FormatXML) {
            // A ref parameter is both sent and returned. The current FormatXML goes out as the
            // only request argument.
            object[] results = this.Invoke("CreateFormatWithElements", new object[] {
                        FormatXML});
            // The server's version of FormatXML replaces the caller's string. For example, if the
            // caller passes a format without elements, it gets back whatever XML the service put
            // in results[1].
            FormatXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateFormatWithElementsAsync(string FormatXML) {
            // This forwards with a null userState and sends only the FormatXML value. The
            // asynchronous form cannot hand back the updated ref value except through the event's
            // results.
            this.CreateFormatWithElementsAsync(FormatXML, null);
        }
        
        /// <remarks/>
        public void CreateFormatWithElementsAsync(string FormatXML, object userState) {
            // Same lazy, once-only delegate creation as the other asynchronous methods, kept in a
            // field of its own for this operation.
            if ((this.CreateFormatWithElementsOperationCompleted == null)) {
                this.CreateFormatWithElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateFormatWithElementsOperationCompleted);
            }
            // The single-element array mirrors the blocking call's request, so both forms send
            // identical SOAP bodies.
            this.InvokeAsync("CreateFormatWithElements", new object[] {
                        FormatXML}, this.CreateFormatWithElementsOperationCompleted, userState);
        }
        
        /// <summary>
        /// This raises CreateFormatWithElementsCompleted with the raw results and status. Any error
        /// reaches the caller only if a handler is attached.
        /// </summary>
        private void OnCreateFormatWithElementsOperationCompleted(object arg) {
            if ((this.CreateFormatWithElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateFormatWithElementsCompleted(this, new CreateFormatWithElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetFormat", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetFormat(string FormatID, ref string FieldCollectionXML, out string FormaDetailstXML) {
            // FormatID goes out as text even though it names an ID, and the ref FieldCollectionXML
            // is sent as well. The out FormaDetailstXML is not sent, so the request carries two
            // values.
            object[] results = this.Invoke("GetFormat", new object[] {
                        FormatID,
                        FieldCollectionXML});
            // The reply has three entries in declaration order. With a reply of [status, fields,
            // details], results[1] goes to the ref FieldCollectionXML and results[2] to
            // FormaDetailstXML.
            FieldCollectionXML = ((string)(results[1]));
            // Swapping these two indices would silently put the details XML into the field
            // collection, because both are plain strings and the cast cannot catch the mix-up.
            FormaDetailstXML = ((string)(results[2]));
            // The return value is always at index 0, whatever number of ref or out parameters
            // follow.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetFormatAsync(string FormatID, string FieldCollectionXML) {
            // Forwards with a null userState. Only the initial FieldCollectionXML is sent, because
            // an asynchronous call cannot update a ref argument in place.
            this.GetFormatAsync(FormatID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetFormatAsync(string FormatID, string FieldCollectionXML, object userState) {
            // Lazily builds the GetFormat completion delegate once and keeps it for reuse.
            if ((this.GetFormatOperationCompleted == null)) {
                this.GetFormatOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFormatOperationCompleted);
            }
            this.InvokeAsync("GetFormat", new object[] {
                        FormatID,
                        FieldCollectionXML}, this.GetFormatOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the raw completion object into GetFormatCompletedEventArgs, whose Results array
        /// has the same three-entry layout as the blocking reply.
        /// </summary>
        private void OnGetFormatOperationCompleted(object arg) {
            if ((this.GetFormatCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetFormatCompleted(this, new GetFormatCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/SearchFormatElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string SearchFormatElements(string NSearchInputXML, out string FormatDetailsXML) {
            // The request carries only the search input XML, and the matching details come back as
            // an out value.
            object[] results = this.Invoke("SearchFormatElements", new object[] {
                        NSearchInputXML});
            // Index 1 holds FormatDetailsXML, because this operation has no ref parameter before
            // it.
            FormatDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SearchFormatElementsAsync(string NSearchInputXML) {
            // Starts the search with a null userState, which means no correlation object reaches
            // the completion handler.
            this.SearchFormatElementsAsync(NSearchInputXML, null);
        }
        
        /// <remarks/>
        public void SearchFormatElementsAsync(string NSearchInputXML, object userState) {
            // The callback field is set only when null, so repeated searches share a single
            // delegate.
            if ((this.SearchFormatElementsOperationCompleted == null)) {
                this.SearchFormatElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchFormatElementsOperationCompleted);
            }
            // The request array matches the blocking SearchFormatElements call. The result arrives
            // later through the callback, not as a return value.
            this.InvokeAsync("SearchFormatElements", new object[] {
                        NSearchInputXML}, this.SearchFormatElementsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Search results, errors and cancellation all flow through SearchFormatElementsCompleted,
        /// and they are discarded when nobody has subscribed.
        /// </summary>
        private void OnSearchFormatElementsOperationCompleted(object arg) {
            if ((this.SearchFormatElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchFormatElementsCompleted(this, new SearchFormatElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteFormat", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteFormat(string FormatIDList) {
            // FormatIDList is a single string, however many IDs it holds. The reply has no ref or
            // out values, so the array only needs its first element.
            object[] results = this.Invoke("DeleteFormat", new object[] {
                        FormatIDList});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteFormatAsync(string FormatIDList) {
            // Forwards the ID list with a null userState.
            this.DeleteFormatAsync(FormatIDList, null);
        }
        
        /// <remarks/>
        public void DeleteFormatAsync(string FormatIDList, object userState) {
            // Creates the DeleteFormat completion delegate on first use only.
            if ((this.DeleteFormatOperationCompleted == null)) {
                this.DeleteFormatOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteFormatOperationCompleted);
            }
            // Sends the same one-element request as the blocking form. Failures show up in the
            // event's Error, not as an exception from this call.
            this.InvokeAsync("DeleteFormat", new object[] {
                        FormatIDList}, this.DeleteFormatOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DeleteFormatCompleted with the service's reply wrapped in typed arguments, but
        /// only when a handler is attached.
        /// </summary>
        private void OnDeleteFormatOperationCompleted(object arg) {
            if ((this.DeleteFormatCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteFormatCompleted(this, new DeleteFormatCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateArtworkPage", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateArtworkPage(ref string ArtworkPageXML) {
            // The page XML goes out as the only argument, and its ref binding means the service's
            // reply will overwrite it.
            object[] results = this.Invoke("CreateArtworkPage", new object[] {
                        ArtworkPageXML});
            // After the call, ArtworkPageXML holds the server's version from results[1], and the
            // caller's original string is no longer referenced here.
            ArtworkPageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateArtworkPageAsync(string ArtworkPageXML) {
            // Forwards with a null userState. The caller's variable will not be updated, so the
            // created page must be read from the event's results.
            this.CreateArtworkPageAsync(ArtworkPageXML, null);
        }
        
        /// <remarks/>
        public void CreateArtworkPageAsync(string ArtworkPageXML, object userState) {
            // Lazily creates and caches the CreateArtworkPage callback.
            if ((this.CreateArtworkPageOperationCompleted == null)) {
                this.CreateArtworkPageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateArtworkPageOperationCompleted);
            }
            // Starts the asynchronous create with the same payload shape as the blocking call.
            this.InvokeAsync("CreateArtworkPage", new object[] {
                        ArtworkPageXML}, this.CreateArtworkPageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the completed create's results and status to CreateArtworkPageCompleted
        /// subscribers.
        /// </summary>
        private void OnCreateArtworkPageOperationCompleted(object arg) {
            if ((this.CreateArtworkPageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateArtworkPageCompleted(this, new CreateArtworkPageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateArtworkPageWODefGroup", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateArtworkPageWODefGroup(ref string ArtworkPageXML) {
            // Same request and reply shape as CreateArtworkPage but a different SOAP action, so
            // the server runs a different operation on the identical page XML.
            object[] results = this.Invoke("CreateArtworkPageWODefGroup", new object[] {
                        ArtworkPageXML});
            // The returned page XML replaces the caller's value from results[1].
            ArtworkPageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateArtworkPageWODefGroupAsync(string ArtworkPageXML) {
            // Forwards with a null userState.
            this.CreateArtworkPageWODefGroupAsync(ArtworkPageXML, null);
        }
        
        /// <remarks/>
        public void CreateArtworkPageWODefGroupAsync(string ArtworkPageXML, object userState) {
            // Creates this operation's completion delegate only once.
            if ((this.CreateArtworkPageWODefGroupOperationCompleted == null)) {
                this.CreateArtworkPageWODefGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateArtworkPageWODefGroupOperationCompleted);
            }
            // Sends the page XML under the CreateArtworkPageWODefGroup action, with the result
            // delivered through the cached callback.
            this.InvokeAsync("CreateArtworkPageWODefGroup", new object[] {
                        ArtworkPageXML}, this.CreateArtworkPageWODefGroupOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises CreateArtworkPageWODefGroupCompleted only when subscribed, so otherwise the
        /// outcome is lost.
        /// </summary>
        private void OnCreateArtworkPageWODefGroupOperationCompleted(object arg) {
            if ((this.CreateArtworkPageWODefGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateArtworkPageWODefGroupCompleted(this, new CreateArtworkPageWODefGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateArtworkPage", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateArtworkPage(ref string ArtworkPageXML) {
            // The page XML is sent by ref, and the reply overwrites it with the server's version.
            object[] results = this.Invoke("UpdateArtworkPage", new object[] {
                        ArtworkPageXML});
            // Index 1 carries the updated page, and index 0 the return string read next.
            ArtworkPageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateArtworkPageAsync(string ArtworkPageXML) {
            // Forwards with a null userState.
            this.UpdateArtworkPageAsync(ArtworkPageXML, null);
        }
        
        /// <remarks/>
        public void UpdateArtworkPageAsync(string ArtworkPageXML, object userState) {
            // Caches the UpdateArtworkPage callback on first use.
            if ((this.UpdateArtworkPageOperationCompleted == null)) {
                this.UpdateArtworkPageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateArtworkPageOperationCompleted);
            }
            // Starts the asynchronous update with the single page XML argument.
            this.InvokeAsync("UpdateArtworkPage", new object[] {
                        ArtworkPageXML}, this.UpdateArtworkPageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Sends the update's completion to UpdateArtworkPageCompleted handlers, if any are
        /// attached.
        /// </summary>
        private void OnUpdateArtworkPageOperationCompleted(object arg) {
            if ((this.UpdateArtworkPageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateArtworkPageCompleted(this, new UpdateArtworkPageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetArtworkPage", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetArtworkPage(ulong ArtworkPageID, string FieldCollectionXML, out string ArtworkPageXML) {
            // ArtworkPageID is a ulong, so it is serialised as an unsigned 64-bit value, unlike
            // the string FormatID used by GetFormat.
            object[] results = this.Invoke("GetArtworkPage", new object[] {
                        ArtworkPageID,
                        FieldCollectionXML});
            // The page comes back as an out value at index 1, because FieldCollectionXML is input
            // only here.
            ArtworkPageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetArtworkPageAsync(ulong ArtworkPageID, string FieldCollectionXML) {
            // Forwards the numeric ID and field list with a null userState.
            this.GetArtworkPageAsync(ArtworkPageID, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetArtworkPageAsync(ulong ArtworkPageID, string FieldCollectionXML, object userState) {
            // Lazily builds the GetArtworkPage completion delegate.
            if ((this.GetArtworkPageOperationCompleted == null)) {
                this.GetArtworkPageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetArtworkPageOperationCompleted);
            }
            // The ID and field collection go out in the same order as the blocking call, and order
            // matters because the array is positional.
            this.InvokeAsync("GetArtworkPage", new object[] {
                        ArtworkPageID,
                        FieldCollectionXML}, this.GetArtworkPageOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetArtworkPageCompleted with the two-entry results array, but only if a handler
        /// exists.
        /// </summary>
        private void OnGetArtworkPageOperationCompleted(object arg) {
            if ((this.GetArtworkPageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetArtworkPageCompleted(this, new GetArtworkPageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetArtworkPages", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetArtworkPages(ulong SourceEntityID, string SourceEntityFieldName, string RelationshipName, string FilterXML, string FieldCollectionXML, out string ArtworkPagesCollectionXML) {
            // The five inputs are sent positionally in declaration order. Reordering this array
            // would bind values to the wrong request elements.
            object[] results = this.Invoke("GetArtworkPages", new object[] {
                        SourceEntityID,
                        SourceEntityFieldName,
                        RelationshipName,
                        FilterXML,
                        FieldCollectionXML});
            // The page collection arrives as one XML string at index 1.
            ArtworkPagesCollectionXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetArtworkPagesAsync(ulong SourceEntityID, string SourceEntityFieldName, string RelationshipName, string FilterXML, string FieldCollectionXML) {
            // Forwards all five inputs with a null userState.
            this.GetArtworkPagesAsync(SourceEntityID, SourceEntityFieldName, RelationshipName, FilterXML, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetArtworkPagesAsync(ulong SourceEntityID, string SourceEntityFieldName, string RelationshipName, string FilterXML, string FieldCollectionXML, object userState) {
            // Creates the GetArtworkPages callback once and reuses it on later calls.
            if ((this.GetArtworkPagesOperationCompleted == null)) {
                this.GetArtworkPagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetArtworkPagesOperationCompleted);
            }
            // Sends the same five-element request as the blocking call and returns immediately.
            this.InvokeAsync("GetArtworkPages", new object[] {
                        SourceEntityID,
                        SourceEntityFieldName,
                        RelationshipName,
                        FilterXML,
                        FieldCollectionXML}, this.GetArtworkPagesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the page collection results to GetArtworkPagesCompleted subscribers, and drops
        /// them if there are none.
        /// </summary>
        private void OnGetArtworkPagesOperationCompleted(object arg) {
            if ((this.GetArtworkPagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetArtworkPagesCompleted(this, new GetArtworkPagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDefaultArtworkPage", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetDefaultArtworkPage(ulong SourceEntityID, string SourceEntityName, string SourceEntityFieldName, string RelationshipName, string FieldCollectionXML, out string ArtworkPageXML) {
            // Unlike GetArtworkPages, this request also carries SourceEntityName and sends no
            // FilterXML, giving five inputs in declaration order.
            object[] results = this.Invoke("GetDefaultArtworkPage", new object[] {
                        SourceEntityID,
                        SourceEntityName,
                        SourceEntityFieldName,
                        RelationshipName,
                        FieldCollectionXML});
            // The single default page comes back at index 1 as an out value.
            ArtworkPageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetDefaultArtworkPageAsync(ulong SourceEntityID, string SourceEntityName, string SourceEntityFieldName, string RelationshipName, string FieldCollectionXML) {
            // Forwards all five inputs with a null userState to the overload that takes a
            // userState.
            this.GetDefaultArtworkPageAsync(SourceEntityID, SourceEntityName, SourceEntityFieldName, RelationshipName, FieldCollectionXML, null);
        }
    }
}
