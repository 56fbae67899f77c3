/*
 * Client-side SOAP proxy calls for a book's spreads, sets and designs, each offered as a blocking
 * call and as an event-based asynchronous call. Blocking methods pass their arguments to Invoke as
 * an object array in declared order. They cast results[0] to the string return value and, where a
 * ref or out parameter exists, take its returned value from results[1]. Asynchronous methods
 * create a SendOrPostCallback once per operation, store it in a field and hand it to InvokeAsync
 * with the caller's userState. When the call ends, that callback wraps the
 * InvokeCompletedEventArgs in an operation-specific event args object and raises the matching
 * public Completed event. Every blocking method here carries the ALServiceHeaderValue SOAP header,
 * so that member must be set before calling.
 */
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Welbeza.WebServices.ALArtworkProducerWS {
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Convenience overload that starts the asynchronous call with a null userState. The caller
        /// then cannot tell apart several pending calls of this operation by their state object.
        /// </summary>
        public void PopulateOptionsAndGenerateBookAsync(string BookID, string TaxonomyDataXML, string OptionMode) {
            this.PopulateOptionsAndGenerateBookAsync(BookID, TaxonomyDataXML, OptionMode, null);
        }
        
        /// <summary>
        /// Starts the request without blocking and returns at once. The outcome, including any
        /// error or cancellation, arrives only through PopulateOptionsAndGenerateBookCompleted, so
        /// the caller must subscribe before calling if it needs the result.
        /// </summary>
        public void PopulateOptionsAndGenerateBookAsync(string BookID, string TaxonomyDataXML, string OptionMode, object userState) {
            // The callback delegate is created on first use and kept in the field, so every later
            // asynchronous call of this operation reuses the same delegate.
            if ((this.PopulateOptionsAndGenerateBookOperationCompleted == null)) {
                this.PopulateOptionsAndGenerateBookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPopulateOptionsAndGenerateBookOperationCompleted);
            }
            // The operation name string must match the server's method exactly. The array order
            // BookID, TaxonomyDataXML, OptionMode must follow the server's parameter order,
            // because the values are mapped by position. userState is returned unchanged on the
            // completion event args.
            this.InvokeAsync("PopulateOptionsAndGenerateBook", new object[] {
                        BookID,
                        TaxonomyDataXML,
                        OptionMode}, this.PopulateOptionsAndGenerateBookOperationCompleted, userState);
        }

        /// <summary>
        /// Completion callback passed to InvokeAsync, which invokes it with an
        /// InvokeCompletedEventArgs once the request finishes. It converts that object into the
        /// operation-specific event args that subscribers expect.
        /// </summary>
        private void OnPopulateOptionsAndGenerateBookOperationCompleted(object arg) {
            // With no subscriber the result is dropped silently, including any Error, because
            // nothing else in this class keeps it.
            if ((this.PopulateOptionsAndGenerateBookCompleted != null)) {
                // The cast holds because this handler is only registered through InvokeAsync,
                // which always passes an InvokeCompletedEventArgs here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed through unchanged. A server
                // fault therefore reaches subscribers as Error instead of being thrown on the
                // caller's thread.
                this.PopulateOptionsAndGenerateBookCompleted(this, new PopulateOptionsAndGenerateBookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The SoapHeader attribute makes the proxy send the ALServiceHeaderValue member as a SOAP
        /// header on this call. The SoapDocumentMethod attribute fixes the SOAPAction and the
        /// namespaces of the wrapped literal request and response elements, and these must match
        /// the service's contract.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteSpreads", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteSpreads(string BookID, string SpreadCollectionXML) {
            // Invoke blocks until the response arrives. A SOAP fault is raised here as an
            // exception rather than being returned as a value.
            object[] results = this.Invoke("DeleteSpreads", new object[] {
                        BookID,
                        SpreadCollectionXML});
            // With no ref or out parameters, the response array holds only the return value at
            // index 0. A null return element gives a null string, because the cast does not throw
            // on null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Same as the three-argument overload with a null userState.
        /// </summary>
        public void DeleteSpreadsAsync(string BookID, string SpreadCollectionXML) {
            this.DeleteSpreadsAsync(BookID, SpreadCollectionXML, null);
        }
        
        /// <summary>
        /// Follows the same lazy-callback pattern as the other asynchronous methods. BookID and
        /// SpreadCollectionXML are sent in that order, and the result reaches
        /// DeleteSpreadsCompleted.
        /// </summary>
        public void DeleteSpreadsAsync(string BookID, string SpreadCollectionXML, object userState) {
            if ((this.DeleteSpreadsOperationCompleted == null)) {
                this.DeleteSpreadsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSpreadsOperationCompleted);
            }
            this.InvokeAsync("DeleteSpreads", new object[] {
                        BookID,
                        SpreadCollectionXML}, this.DeleteSpreadsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DeleteSpreadsCompleted with the raw result array, so the returned string sits at
        /// Results[0] inside DeleteSpreadsCompletedEventArgs.
        /// </summary>
        private void OnDeleteSpreadsOperationCompleted(object arg) {
            if ((this.DeleteSpreadsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSpreadsCompleted(this, new DeleteSpreadsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends only the spread collection, with no book ID, as a separate SOAP action from
        /// DeleteSpreads. The two operations are independent server methods, not overloads of one
        /// method.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteSpreadsOnly", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteSpreadsOnly(string SpreadCollectionXML) {
            // The single-element argument array matches the server's one-parameter signature.
            // Adding a parameter here means changing both the array and the server contract.
            object[] results = this.Invoke("DeleteSpreadsOnly", new object[] {
                        SpreadCollectionXML});
            return ((string)(results[0]));
        }
        
        public void DeleteSpreadsOnlyAsync(string SpreadCollectionXML) {
            this.DeleteSpreadsOnlyAsync(SpreadCollectionXML, null);
        }
        
        /// <summary>
        /// Starts DeleteSpreadsOnly without blocking. The outcome is delivered only through
        /// DeleteSpreadsOnlyCompleted, with userState echoed back.
        /// </summary>
        public void DeleteSpreadsOnlyAsync(string SpreadCollectionXML, object userState) {
            if ((this.DeleteSpreadsOnlyOperationCompleted == null)) {
                this.DeleteSpreadsOnlyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSpreadsOnlyOperationCompleted);
            }
            this.InvokeAsync("DeleteSpreadsOnly", new object[] {
                        SpreadCollectionXML}, this.DeleteSpreadsOnlyOperationCompleted, userState);
        }
        
        private void OnDeleteSpreadsOnlyOperationCompleted(object arg) {
            if ((this.DeleteSpreadsOnlyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSpreadsOnlyCompleted(this, new DeleteSpreadsOnlyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// SpreadList is sent as one opaque string. The client neither parses nor checks its
        /// format, so any list syntax the server expects is entirely up to the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ExcludeSpreads", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ExcludeSpreads(string SpreadList) {
            // Blocks for the ExcludeSpreads response. Faults surface as exceptions and the string
            // result is read from index 0.
            object[] results = this.Invoke("ExcludeSpreads", new object[] {
                        SpreadList});
            return ((string)(results[0]));
        }
        
        public void ExcludeSpreadsAsync(string SpreadList) {
            this.ExcludeSpreadsAsync(SpreadList, null);
        }
        
        /// <summary>
        /// Asynchronous form of ExcludeSpreads. Like the other asynchronous methods, it caches its
        /// callback in ExcludeSpreadsOperationCompleted on first use.
        /// </summary>
        public void ExcludeSpreadsAsync(string SpreadList, object userState) {
            if ((this.ExcludeSpreadsOperationCompleted == null)) {
                this.ExcludeSpreadsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExcludeSpreadsOperationCompleted);
            }
            this.InvokeAsync("ExcludeSpreads", new object[] {
                        SpreadList}, this.ExcludeSpreadsOperationCompleted, userState);
        }
        
        /// <summary>
        /// If nobody subscribes to ExcludeSpreadsCompleted, the completed result is discarded.
        /// </summary>
        private void OnExcludeSpreadsOperationCompleted(object arg) {
            if ((this.ExcludeSpreadsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExcludeSpreadsCompleted(this, new ExcludeSpreadsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// ReorderSpreads sends BookID and the spread ID string as they stand. The client does not
        /// split, trim or check CommaSepratedSpreadIDs, so a value such as "7,3,5" reaches the
        /// server as the single string "7,3,5".
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ReorderSpreads", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReorderSpreads(string BookID, string CommaSepratedSpreadIDs) {
            // The argument order BookID then CommaSepratedSpreadIDs must match the server's
            // parameter order, because the values are mapped by position.
            object[] results = this.Invoke("ReorderSpreads", new object[] {
                        BookID,
                        CommaSepratedSpreadIDs});
            return ((string)(results[0]));
        }
        
        public void ReorderSpreadsAsync(string BookID, string CommaSepratedSpreadIDs) {
            this.ReorderSpreadsAsync(BookID, CommaSepratedSpreadIDs, null);
        }
        
        /// <summary>
        /// Asynchronous form of ReorderSpreads, with the result delivered through
        /// ReorderSpreadsCompleted.
        /// </summary>
        public void ReorderSpreadsAsync(string BookID, string CommaSepratedSpreadIDs, object userState) {
            if ((this.ReorderSpreadsOperationCompleted == null)) {
                this.ReorderSpreadsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReorderSpreadsOperationCompleted);
            }
            this.InvokeAsync("ReorderSpreads", new object[] {
                        BookID,
                        CommaSepratedSpreadIDs}, this.ReorderSpreadsOperationCompleted, userState);
        }
        
        private void OnReorderSpreadsOperationCompleted(object arg) {
            if ((this.ReorderSpreadsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReorderSpreadsCompleted(this, new ReorderSpreadsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes two independent list strings, one for spreads and one for artworks, and sends both
        /// in a single request.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ResetSpreadsAndArtworks", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ResetSpreadsAndArtworks(string SpreadList, string ArtworkList) {
            // SpreadList is placed before ArtworkList. Swapping them in this array would silently
            // send each list as the other parameter.
            object[] results = this.Invoke("ResetSpreadsAndArtworks", new object[] {
                        SpreadList,
                        ArtworkList});
            return ((string)(results[0]));
        }
        
        public void ResetSpreadsAndArtworksAsync(string SpreadList, string ArtworkList) {
            this.ResetSpreadsAndArtworksAsync(SpreadList, ArtworkList, null);
        }
        
        public void ResetSpreadsAndArtworksAsync(string SpreadList, string ArtworkList, object userState) {
            if ((this.ResetSpreadsAndArtworksOperationCompleted == null)) {
                this.ResetSpreadsAndArtworksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetSpreadsAndArtworksOperationCompleted);
            }
            this.InvokeAsync("ResetSpreadsAndArtworks", new object[] {
                        SpreadList,
                        ArtworkList}, this.ResetSpreadsAndArtworksOperationCompleted, userState);
        }
        
        private void OnResetSpreadsAndArtworksOperationCompleted(object arg) {
            if ((this.ResetSpreadsAndArtworksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ResetSpreadsAndArtworksCompleted(this, new ResetSpreadsAndArtworksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// SetXML is passed by reference. The service receives it, and on return the caller's
        /// variable is replaced with the server's version, so any original value the caller still
        /// needs must be copied first.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateSet", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateSet(ref string SetXML) {
            // The request carries SetXML as an input value. The response array then holds the
            // return value at index 0 and the returned SetXML at index 1.
            object[] results = this.Invoke("CreateSet", new object[] {
                        SetXML});
            // Overwrites the caller's SetXML with index 1 of the response. If the server returns
            // no element there, the caller's variable becomes null.
            SetXML = ((string)(results[1]));
            // The string return value is read only after the ref parameter has been updated. Both
            // values come from the same results array, so this order has no effect on them.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The asynchronous form takes SetXML by value, because a ref parameter cannot outlive the
        /// call. The returned SetXML can only be found in the Results array carried by
        /// CreateSetCompletedEventArgs.
        /// </summary>
        public void CreateSetAsync(string SetXML) {
            this.CreateSetAsync(SetXML, null);
        }
        
        public void CreateSetAsync(string SetXML, object userState) {
            if ((this.CreateSetOperationCompleted == null)) {
                this.CreateSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateSetOperationCompleted);
            }
            this.InvokeAsync("CreateSet", new object[] {
                        SetXML}, this.CreateSetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the whole Results array to CreateSetCompletedEventArgs, including index 1, which
        /// holds the updated SetXML.
        /// </summary>
        private void OnCreateSetOperationCompleted(object arg) {
            if ((this.CreateSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateSetCompleted(this, new CreateSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses the same ref round trip as CreateSet. The attribute order differs from CreateSet,
        /// which has no effect on the request sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateSet", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateSet(ref string SetXML) {
            // Sends the current SetXML, and UpdateSet's response uses the same two-slot layout as
            // CreateSet.
            object[] results = this.Invoke("UpdateSet", new object[] {
                        SetXML});
            // Replaces the caller's SetXML with the server's returned version from index 1.
            SetXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateSetAsync(string SetXML) {
            this.UpdateSetAsync(SetXML, null);
        }
        
        public void UpdateSetAsync(string SetXML, object userState) {
            if ((this.UpdateSetOperationCompleted == null)) {
                this.UpdateSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSetOperationCompleted);
            }
            this.InvokeAsync("UpdateSet", new object[] {
                        SetXML}, this.UpdateSetOperationCompleted, userState);
        }
        
        private void OnUpdateSetOperationCompleted(object arg) {
            if ((this.UpdateSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSetCompleted(this, new UpdateSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// SetIDList is one string sent unchanged, so one call can carry any list format the server
        /// accepts.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteSets", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteSets(string SetIDList) {
            object[] results = this.Invoke("DeleteSets", new object[] {
                        SetIDList});
            return ((string)(results[0]));
        }
        
        public void DeleteSetsAsync(string SetIDList) {
            this.DeleteSetsAsync(SetIDList, null);
        }
        
        public void DeleteSetsAsync(string SetIDList, object userState) {
            if ((this.DeleteSetsOperationCompleted == null)) {
                this.DeleteSetsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteSetsOperationCompleted);
            }
            this.InvokeAsync("DeleteSets", new object[] {
                        SetIDList}, this.DeleteSetsOperationCompleted, userState);
        }
        
        private void OnDeleteSetsOperationCompleted(object arg) {
            if ((this.DeleteSetsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteSetsCompleted(this, new DeleteSetsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The SOAPAction and the request and response element names given here differ from the C#
        /// method name. Renaming the method does not change the request, but editing these strings
        /// does, and they must match the server exactly.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/Get Sets for a specific SetCollection", RequestElementName="Get Sets for a specific SetCollection", RequestNamespace="Welbeza.WebServices", ResponseElementName="Get Sets for a specific SetCollectionResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("Get Sets for a specific SetCollectionResult")]
        public string GetSets(string SourceFieldName, ulong SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML, out string SetXML) {
            // The operation name "GetSets" selects this overload. The five arguments are sent in
            // declared order, with SourceFieldValue serialized as an unsigned 64-bit value.
            object[] results = this.Invoke("GetSets", new object[] {
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName,
                        FilterXML,
                        FieldCollectionXML});
            // The out parameter SetXML is filled from index 1 of the response. It is assigned on
            // every successful return, but the value may be null if the server omits it.
            SetXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of the five-filter GetSets overload, with the out value delivered only
        /// inside GetSetsCompleted's Results.
        /// </summary>
        public void GetSetsAsync(string SourceFieldName, ulong SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML) {
            this.GetSetsAsync(SourceFieldName, SourceFieldValue, RelationshipName, FilterXML, FieldCollectionXML, null);
        }
        
        /// <summary>
        /// Uses the same argument order as the blocking GetSets overload. Changing one without the
        /// other makes the two forms send different requests.
        /// </summary>
        public void GetSetsAsync(string SourceFieldName, ulong SourceFieldValue, string RelationshipName, string FilterXML, string FieldCollectionXML, object userState) {
            if ((this.GetSetsOperationCompleted == null)) {
                this.GetSetsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSetsOperationCompleted);
            }
            this.InvokeAsync("GetSets", new object[] {
                        SourceFieldName,
                        SourceFieldValue,
                        RelationshipName,
                        FilterXML,
                        FieldCollectionXML}, this.GetSetsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetSetsCompleted with both the return value and the SetXML output from the
        /// results array.
        /// </summary>
        private void OnGetSetsOperationCompleted(object arg) {
            if ((this.GetSetsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSetsCompleted(this, new GetSetsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// MessageName GetSets1 gives this overload its own operation name, because both GetSets
        /// methods share one C# name. Its asynchronous members and events are therefore named
        /// GetSets1.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/Get any Sets", RequestElementName="Get any Sets", RequestNamespace="Welbeza.WebServices", ResponseElementName="Get any SetsResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.WebMethodAttribute(MessageName="GetSets1")]
        [return: System.Xml.Serialization.XmlElementAttribute("Get any SetsResult")]
        public string GetSets(string FilterXML, string FieldCollectionXML, out string SetXML) {
            // Invokes "GetSets1", the MessageName, rather than "GetSets". Passing "GetSets" here
            // would select the five-argument operation and send a mismatched argument array.
            object[] results = this.Invoke("GetSets1", new object[] {
                        FilterXML,
                        FieldCollectionXML});
            SetXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Named GetSets1Async rather than GetSetsAsync because of the GetSets1 message name. Its
        /// completion arrives on GetSets1Completed, not GetSetsCompleted.
        /// </summary>
        public void GetSets1Async(string FilterXML, string FieldCollectionXML) {
            this.GetSets1Async(FilterXML, FieldCollectionXML, null);
        }
        
        public void GetSets1Async(string FilterXML, string FieldCollectionXML, object userState) {
            if ((this.GetSets1OperationCompleted == null)) {
                this.GetSets1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSets1OperationCompleted);
            }
            this.InvokeAsync("GetSets1", new object[] {
                        FilterXML,
                        FieldCollectionXML}, this.GetSets1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Uses its own event, GetSets1Completed, so subscribers to GetSetsCompleted never receive
        /// results from this overload.
        /// </summary>
        private void OnGetSets1OperationCompleted(object arg) {
            if ((this.GetSets1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSets1Completed(this, new GetSets1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// DesignXML follows the ref round trip used by CreateSet. The value sent is replaced by
        /// the server's returned design XML.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateDesign", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateDesign(ref string DesignXML) {
            object[] results = this.Invoke("CreateDesign", new object[] {
                        DesignXML});
            // Index 1 holds the returned DesignXML, which overwrites the caller's variable. Index
            // 0 is the status string returned below.
            DesignXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void CreateDesignAsync(string DesignXML) {
            this.CreateDesignAsync(DesignXML, null);
        }
        
        /// <summary>
        /// Asynchronous form of CreateDesign. DesignXML is taken by value, and its returned version
        /// can be read only from Results in CreateDesignCompletedEventArgs.
        /// </summary>
        public void CreateDesignAsync(string DesignXML, object userState) {
            if ((this.CreateDesignOperationCompleted == null)) {
                this.CreateDesignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateDesignOperationCompleted);
            }
            this.InvokeAsync("CreateDesign", new object[] {
                        DesignXML}, this.CreateDesignOperationCompleted, userState);
        }
        
        private void OnCreateDesignOperationCompleted(object arg) {
            if ((this.CreateDesignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateDesignCompleted(this, new CreateDesignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same shape as CreateDesign: DesignXML is sent, then replaced with the server's returned
        /// version at index 1, with the return string at index 0.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateDesign", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateDesign(ref string DesignXML) {
            object[] results = this.Invoke("UpdateDesign", new object[] {
                        DesignXML});
            DesignXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateDesignAsync(string DesignXML) {
            this.UpdateDesignAsync(DesignXML, null);
        }
        
        public void UpdateDesignAsync(string DesignXML, object userState) {
            if ((this.UpdateDesignOperationCompleted == null)) {
                this.UpdateDesignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDesignOperationCompleted);
            }
            this.InvokeAsync("UpdateDesign", new object[] {
                        DesignXML}, this.UpdateDesignOperationCompleted, userState);
        }
        
        private void OnUpdateDesignOperationCompleted(object arg) {
            if ((this.UpdateDesignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDesignCompleted(this, new UpdateDesignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a single numeric DesignID, serialized as an unsigned 64-bit value. DeleteDesigns,
        /// by contrast, takes its DesignID as a string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteDesign", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteDesign(ulong DesignID) {
            // The ulong is boxed into the argument array. XML serialization then writes it as an
            // unsigned number, so values above the signed 64-bit range still go through unchanged.
            object[] results = this.Invoke("DeleteDesign", new object[] {
                        DesignID});
            return ((string)(results[0]));
        }
        
        public void DeleteDesignAsync(ulong DesignID) {
            this.DeleteDesignAsync(DesignID, null);
        }
        
        /// <summary>
        /// Asynchronous form of DeleteDesign, with the result delivered through
        /// DeleteDesignCompleted.
        /// </summary>
        public void DeleteDesignAsync(ulong DesignID, object userState) {
            if ((this.DeleteDesignOperationCompleted == null)) {
                this.DeleteDesignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDesignOperationCompleted);
            }
            this.InvokeAsync("DeleteDesign", new object[] {
                        DesignID}, this.DeleteDesignOperationCompleted, userState);
        }
        
        private void OnDeleteDesignOperationCompleted(object arg) {
            if ((this.DeleteDesignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDesignCompleted(this, new DeleteDesignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Separate operation from DeleteDesign. Its DesignID parameter is a string, passed to the
        /// server as text without any client-side parsing.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteDesigns", RequestNamespace = "Welbeza.WebServices", ResponseNamespace = "Welbeza.WebServices", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteDesigns(string DesignID) {
            // The single string argument is sent unchanged, so no conversion to a number takes
            // place on the client.
            object[] results = this.Invoke("DeleteDesigns", new object[] {
                        DesignID});
            return ((string)(results[0]));
        }
        
        public void DeleteDesignsAsync(string DesignID) {
            this.DeleteDesignsAsync(DesignID, null);
        }
        
        public void DeleteDesignsAsync(string DesignID, object userState) {
            if ((this.DeleteDesignsOperationCompleted == null)) {
                this.DeleteDesignsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDesignsOperationCompleted);
            }
            this.InvokeAsync("DeleteDesigns", new object[] {
                        DesignID}, this.DeleteDesignsOperationCompleted, userState);
        }
        
        private void OnDeleteDesignsOperationCompleted(object arg) {
            if ((this.DeleteDesignsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDesignsCompleted(this, new DeleteDesignsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This GetDesign overload keeps the plain operation name, while its sibling is renamed to
        /// GetDesign1. The element names set here must match the server's contract exactly.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDesign using NSearch", RequestElementName="GetDesign using NSearch", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetDesign using NSearchResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDesign using NSearchResult")]
        public string GetDesign(ulong DesignID, string AttributesXML, string AssociationXML, out string ReturnDesignDetailsXML) {
            // Sends DesignID, AttributesXML and AssociationXML in that order, and the server maps
            // them by position.
            object[] results = this.Invoke("GetDesign", new object[] {
                        DesignID,
                        AttributesXML,
                        AssociationXML});
            // The out parameter ReturnDesignDetailsXML comes from index 1 of the response, and the
            // status string from index 0.
            ReturnDesignDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void GetDesignAsync(ulong DesignID, string AttributesXML, string AssociationXML) {
            this.GetDesignAsync(DesignID, AttributesXML, AssociationXML, null);
        }
        
        public void GetDesignAsync(ulong DesignID, string AttributesXML, string AssociationXML, object userState) {
            if ((this.GetDesignOperationCompleted == null)) {
                this.GetDesignOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDesignOperationCompleted);
            }
            this.InvokeAsync("GetDesign", new object[] {
                        DesignID,
                        AttributesXML,
                        AssociationXML}, this.GetDesignOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetDesignCompleted, whose event args carry both the return string and the
        /// returned design details in Results.
        /// </summary>
        private void OnGetDesignOperationCompleted(object arg) {
            if ((this.GetDesignCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDesignCompleted(this, new GetDesignCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// MessageName GetDesign1 separates this two-argument overload from the three-argument
        /// GetDesign. The name is used both on the wire and in the asynchronous member names.
        /// </summary>
        [System.Web.Services.WebMethodAttribute(MessageName="GetDesign1")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetDesign using GetData", RequestElementName="GetDesign using GetData", RequestNamespace="Welbeza.WebServices", ResponseElementName="GetDesign using GetDataResponse", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("GetDesign using GetDataResult")]
        public string GetDesign(ulong DesignID, string FieldCollectionXML, out string ReturnDesignDetailsXML) {
            // Must invoke "GetDesign1". Using "GetDesign" would pair this two-element argument
            // array with the three-parameter operation.
            object[] results = this.Invoke("GetDesign1", new object[] {
                        DesignID,
                        FieldCollectionXML});
            ReturnDesignDetailsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Named GetDesign1Async because of the message name, and it reports through
        /// GetDesign1Completed.
        /// </summary>
        public void GetDesign1Async(ulong DesignID, string FieldCollectionXML) {
            this.GetDesign1Async(DesignID, FieldCollectionXML, null);
        }
        
        public void GetDesign1Async(ulong DesignID, string FieldCollectionXML, object userState) {
            if ((this.GetDesign1OperationCompleted == null)) {
                this.GetDesign1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDesign1OperationCompleted);
            }
            this.InvokeAsync("GetDesign1", new object[] {
                        DesignID,
                        FieldCollectionXML}, this.GetDesign1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetDesign1Completed, which is separate from GetDesignCompleted, so each
        /// overload's subscribers receive only their own results.
        /// </summary>
        private void OnGetDesign1OperationCompleted(object arg) {
            if ((this.GetDesign1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDesign1Completed(this, new GetDesign1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
