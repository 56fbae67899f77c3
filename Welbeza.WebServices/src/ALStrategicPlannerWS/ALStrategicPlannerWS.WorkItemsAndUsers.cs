#pragma warning disable 1591

namespace Welbeza.WebServices.ALStrategicPlannerWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class ALStrategicPlannerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion handler for the CreateWorkItem asynchronous call, reached through its cached
        /// callback delegate once the base class finishes the request. The base class passes an
        /// InvokeCompletedEventArgs as arg, so the cast holds for calls routed here. With no
        /// subscriber, the result, error and cancellation flag are silently dropped.
        /// </summary>
        private void OnCreateWorkItemOperationCompleted(object arg) {
            if ((this.CreateWorkItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results holds the raw response array, Error any exception from the call (a
                // SoapException or transport failure) instead of a throw, Cancelled whether the
                // call was cancelled, and UserState the caller's token, so handlers must check
                // Error before reading results.
                this.CreateWorkItemCompleted(this, new CreateWorkItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateWorkItemAndCalculateEstimate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateWorkItemAndCalculateEstimate(ulong EstimateID, ref string WorkItemXML) {
            // Invoke looks up this method's SOAP metadata by the name string, so the string must
            // stay equal to the C# method name, and the array must list arguments in parameter
            // order. Because WorkItemXML is ref, it is sent in the request and the server's copy
            // comes back in the response; exceptions from the call propagate to the caller.
            object[] results = this.Invoke("CreateWorkItemAndCalculateEstimate", new object[] {
                        EstimateID,
                        WorkItemXML});
            // Slot 1 holds the ref value, since the return value always takes slot 0 and ref or
            // out values follow in declaration order. Overwriting the caller's variable here is
            // the only way the server's edited XML reaches them in the blocking form.
            WorkItemXML = ((string)(results[1]));
            // Slot 0 is the operation's string return, cast directly; a null element yields a null
            // string rather than an exception.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateWorkItemAndCalculateEstimateAsync(ulong EstimateID, string WorkItemXML) {
            // Convenience overload that passes a null user state, so completed events for
            // overlapping calls made this way cannot be told apart by UserState.
            this.CreateWorkItemAndCalculateEstimateAsync(EstimateID, WorkItemXML, null);
        }
        
        /// <remarks/>
        public void CreateWorkItemAndCalculateEstimateAsync(ulong EstimateID, string WorkItemXML, object userState) {
            // The delegate is built on first use and kept in the field, so later calls reuse one
            // instance that points at the private handler raising
            // CreateWorkItemAndCalculateEstimateCompleted.
            if ((this.CreateWorkItemAndCalculateEstimateOperationCompleted == null)) {
                this.CreateWorkItemAndCalculateEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateWorkItemAndCalculateEstimateOperationCompleted);
            }
            // Returns at once without waiting. WorkItemXML is a plain value here, so the server's
            // updated XML is not written to any caller variable and only appears in the completed
            // event args built from the response array.
            this.InvokeAsync("CreateWorkItemAndCalculateEstimate", new object[] {
                        EstimateID,
                        WorkItemXML}, this.CreateWorkItemAndCalculateEstimateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the asynchronous estimate call ends; it wraps the base class arguments in the
        /// operation-specific args type so subscribers can read the string return and the updated
        /// XML.
        /// </summary>
        private void OnCreateWorkItemAndCalculateEstimateOperationCompleted(object arg) {
            if ((this.CreateWorkItemAndCalculateEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The response array is passed through unchanged, so slot 0 is the return string
                // and slot 1 the returned XML, as in the blocking form.
                this.CreateWorkItemAndCalculateEstimateCompleted(this, new CreateWorkItemAndCalculateEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateWorkItem", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateWorkItem(string WorkItemXML) {
            // One plain input, so the response array holds only the string return in slot 0;
            // unlike the estimate variant, the XML sent is not written back to the caller.
            object[] results = this.Invoke("UpdateWorkItem", new object[] {
                        WorkItemXML});
            // The server's string result is returned as is; this proxy does not interpret it as
            // success or failure.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateWorkItemAsync(string WorkItemXML) {
            // Forwards with a null user state to the full overload below.
            this.UpdateWorkItemAsync(WorkItemXML, null);
        }
        
        /// <remarks/>
        public void UpdateWorkItemAsync(string WorkItemXML, object userState) {
            // Lazily creates the shared callback so repeated UpdateWorkItemAsync calls allocate
            // only one delegate.
            if ((this.UpdateWorkItemOperationCompleted == null)) {
                this.UpdateWorkItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateWorkItemOperationCompleted);
            }
            // The single-element array must match the one parameter of the remote operation; the
            // result arrives only through UpdateWorkItemCompleted.
            this.InvokeAsync("UpdateWorkItem", new object[] {
                        WorkItemXML}, this.UpdateWorkItemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UpdateWorkItemCompleted with the typed args; nothing happens when no handler is
        /// attached.
        /// </summary>
        private void OnUpdateWorkItemOperationCompleted(object arg) {
            if ((this.UpdateWorkItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateWorkItemCompleted(this, new UpdateWorkItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateWorkItemAndCalculateEstimate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateWorkItemAndCalculateEstimate(ulong EstimateID, ulong WorkItemID, ref string WorkItemXML) {
            // Sends three values in the order EstimateID, WorkItemID, WorkItemXML, which must
            // match the declared parameters; both IDs are unsigned 64-bit, so negative identifiers
            // cannot be expressed.
            object[] results = this.Invoke("UpdateWorkItemAndCalculateEstimate", new object[] {
                        EstimateID,
                        WorkItemID,
                        WorkItemXML});
            // Writes the server's version of the XML back into the caller's ref variable from slot
            // 1.
            WorkItemXML = ((string)(results[1]));
            // The string return comes from slot 0, after the ref value has been written back.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateWorkItemAndCalculateEstimateAsync(ulong EstimateID, ulong WorkItemID, string WorkItemXML) {
            // Null user state overload; forwards all three values unchanged.
            this.UpdateWorkItemAndCalculateEstimateAsync(EstimateID, WorkItemID, WorkItemXML, null);
        }
        
        /// <remarks/>
        public void UpdateWorkItemAndCalculateEstimateAsync(ulong EstimateID, ulong WorkItemID, string WorkItemXML, object userState) {
            // Creates the cached callback once; later calls reuse it.
            if ((this.UpdateWorkItemAndCalculateEstimateOperationCompleted == null)) {
                this.UpdateWorkItemAndCalculateEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateWorkItemAndCalculateEstimateOperationCompleted);
            }
            // Starts the request without blocking; any change the server makes to WorkItemXML is
            // visible only through the completed event args.
            this.InvokeAsync("UpdateWorkItemAndCalculateEstimate", new object[] {
                        EstimateID,
                        WorkItemID,
                        WorkItemXML}, this.UpdateWorkItemAndCalculateEstimateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the update-with-estimate call; it converts the base class
        /// arguments into the typed args for subscribers.
        /// </summary>
        private void OnUpdateWorkItemAndCalculateEstimateOperationCompleted(object arg) {
            if ((this.UpdateWorkItemAndCalculateEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are copied from the base class arguments, so
                // subscribers get the same failure and token information as the other operations
                // here.
                this.UpdateWorkItemAndCalculateEstimateCompleted(this, new UpdateWorkItemAndCalculateEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteWorkItems", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteWorkItems(string CommaSeparatedWorkItemIDs) {
            // The IDs travel as one string; the proxy does no splitting, trimming or validation,
            // so an empty or badly formed list is passed unchanged and any check is left to the
            // service.
            object[] results = this.Invoke("DeleteWorkItems", new object[] {
                        CommaSeparatedWorkItemIDs});
            // Only a string return comes back, with no per-item detail in another slot.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteWorkItemsAsync(string CommaSeparatedWorkItemIDs) {
            // Forwards with a null user state.
            this.DeleteWorkItemsAsync(CommaSeparatedWorkItemIDs, null);
        }
        
        /// <remarks/>
        public void DeleteWorkItemsAsync(string CommaSeparatedWorkItemIDs, object userState) {
            // Lazily creates and caches the DeleteWorkItems callback.
            if ((this.DeleteWorkItemsOperationCompleted == null)) {
                this.DeleteWorkItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteWorkItemsOperationCompleted);
            }
            // Passes the same comma-separated string unchanged; the result arrives through
            // DeleteWorkItemsCompleted.
            this.InvokeAsync("DeleteWorkItems", new object[] {
                        CommaSeparatedWorkItemIDs}, this.DeleteWorkItemsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DeleteWorkItemsCompleted if subscribed; otherwise the outcome, including any
        /// error, is discarded.
        /// </summary>
        private void OnDeleteWorkItemsOperationCompleted(object arg) {
            if ((this.DeleteWorkItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteWorkItemsCompleted(this, new DeleteWorkItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteWorkItem", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteWorkItem(ulong WorkItemID) {
            // Single-item delete keyed by an unsigned 64-bit ID; the response array holds just the
            // string return.
            object[] results = this.Invoke("DeleteWorkItem", new object[] {
                        WorkItemID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteWorkItemAsync(ulong WorkItemID) {
            // Null user state overload for the single-item delete.
            this.DeleteWorkItemAsync(WorkItemID, null);
        }
        
        /// <remarks/>
        public void DeleteWorkItemAsync(ulong WorkItemID, object userState) {
            // Creates the DeleteWorkItem callback on first use and reuses it after that.
            if ((this.DeleteWorkItemOperationCompleted == null)) {
                this.DeleteWorkItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteWorkItemOperationCompleted);
            }
            // Starts the delete without blocking; the caller learns the outcome only through
            // DeleteWorkItemCompleted.
            this.InvokeAsync("DeleteWorkItem", new object[] {
                        WorkItemID}, this.DeleteWorkItemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the generic completion arguments into DeleteWorkItemCompletedEventArgs for
        /// subscribers.
        /// </summary>
        private void OnDeleteWorkItemOperationCompleted(object arg) {
            if ((this.DeleteWorkItemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteWorkItemCompleted(this, new DeleteWorkItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteWorkItemsAndCalculateEstimate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteWorkItemsAndCalculateEstimate(ulong EstimateID, string CommaSeparatedWorkItemIDs, out decimal EstimateTotalCost, out decimal EstimateTotalQuantity) {
            // Only the two inputs are sent, because out parameters get no request slot. The
            // response is laid out as slot 0 string, slot 1 total cost, slot 2 total quantity; for
            // example a reply of status, 150.00 and 3 leaves the cost at 150.00 and the quantity
            // at 3.
            object[] results = this.Invoke("DeleteWorkItemsAndCalculateEstimate", new object[] {
                        EstimateID,
                        CommaSeparatedWorkItemIDs});
            // These are unboxing casts, so each slot must hold a boxed decimal; the indices, not
            // the order of these assignments, decide which out parameter gets which total.
            EstimateTotalCost = ((decimal)(results[1]));
            EstimateTotalQuantity = ((decimal)(results[2]));
            // Both out parameters are assigned before the return, as C# requires for every path
            // that returns normally.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteWorkItemsAndCalculateEstimateAsync(ulong EstimateID, string CommaSeparatedWorkItemIDs) {
            // Null user state overload; there is no out-parameter form for the asynchronous call.
            this.DeleteWorkItemsAndCalculateEstimateAsync(EstimateID, CommaSeparatedWorkItemIDs, null);
        }
        
        /// <remarks/>
        public void DeleteWorkItemsAndCalculateEstimateAsync(ulong EstimateID, string CommaSeparatedWorkItemIDs, object userState) {
            // Creates the callback once and caches it for this operation.
            if ((this.DeleteWorkItemsAndCalculateEstimateOperationCompleted == null)) {
                this.DeleteWorkItemsAndCalculateEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteWorkItemsAndCalculateEstimateOperationCompleted);
            }
            // The out totals cannot be delivered here; subscribers read them from the completed
            // event args, which wrap the same three-slot response array.
            this.InvokeAsync("DeleteWorkItemsAndCalculateEstimate", new object[] {
                        EstimateID,
                        CommaSeparatedWorkItemIDs}, this.DeleteWorkItemsAndCalculateEstimateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the delete-with-estimate call; it forwards the raw results so the
        /// typed args can expose the string, cost and quantity.
        /// </summary>
        private void OnDeleteWorkItemsAndCalculateEstimateOperationCompleted(object arg) {
            if ((this.DeleteWorkItemsAndCalculateEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteWorkItemsAndCalculateEstimateCompleted(this, new DeleteWorkItemsAndCalculateEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyWorkItemWithNewRates", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CopyWorkItemWithNewRates(string VendorRateCardDetails, ref string WorkItemXML) {
            // Sends the rate card details and the work item XML in that order; because the XML is
            // ref, the server's copy with new rates replaces the caller's value.
            object[] results = this.Invoke("CopyWorkItemWithNewRates", new object[] {
                        VendorRateCardDetails,
                        WorkItemXML});
            // Slot 1 carries the returned work item XML, written back to the caller's ref
            // variable.
            WorkItemXML = ((string)(results[1]));
            // The string return is read from slot 0.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CopyWorkItemWithNewRatesAsync(string VendorRateCardDetails, string WorkItemXML) {
            // Forwards to the full overload with a null user state.
            this.CopyWorkItemWithNewRatesAsync(VendorRateCardDetails, WorkItemXML, null);
        }
        
        /// <remarks/>
        public void CopyWorkItemWithNewRatesAsync(string VendorRateCardDetails, string WorkItemXML, object userState) {
            // Lazily creates the CopyWorkItemWithNewRates callback and reuses it afterwards.
            if ((this.CopyWorkItemWithNewRatesOperationCompleted == null)) {
                this.CopyWorkItemWithNewRatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyWorkItemWithNewRatesOperationCompleted);
            }
            // The copied XML comes back only inside the completed event args, since the
            // asynchronous signature has no ref parameter.
            this.InvokeAsync("CopyWorkItemWithNewRates", new object[] {
                        VendorRateCardDetails,
                        WorkItemXML}, this.CopyWorkItemWithNewRatesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises CopyWorkItemWithNewRatesCompleted with the wrapped response when a handler is
        /// attached.
        /// </summary>
        private void OnCopyWorkItemWithNewRatesOperationCompleted(object arg) {
            if ((this.CopyWorkItemWithNewRatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyWorkItemWithNewRatesCompleted(this, new CopyWorkItemWithNewRatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CopyWorkItemWithNewRatesAndCalculateEstimate", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CopyWorkItemWithNewRatesAndCalculateEstimate(ulong EstimateID, string VendorRateCardDetails, ref string WorkItemXML) {
            // Three inputs in the order EstimateID, VendorRateCardDetails, WorkItemXML; the XML is
            // both sent and returned, as in the version without an estimate.
            object[] results = this.Invoke("CopyWorkItemWithNewRatesAndCalculateEstimate", new object[] {
                        EstimateID,
                        VendorRateCardDetails,
                        WorkItemXML});
            // Replaces the caller's XML with the server's version from slot 1.
            WorkItemXML = ((string)(results[1]));
            // The string return is taken from slot 0.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CopyWorkItemWithNewRatesAndCalculateEstimateAsync(ulong EstimateID, string VendorRateCardDetails, string WorkItemXML) {
            // Null user state overload for the copy-and-estimate call.
            this.CopyWorkItemWithNewRatesAndCalculateEstimateAsync(EstimateID, VendorRateCardDetails, WorkItemXML, null);
        }
        
        /// <remarks/>
        public void CopyWorkItemWithNewRatesAndCalculateEstimateAsync(ulong EstimateID, string VendorRateCardDetails, string WorkItemXML, object userState) {
            // Creates the callback for this operation once and caches it.
            if ((this.CopyWorkItemWithNewRatesAndCalculateEstimateOperationCompleted == null)) {
                this.CopyWorkItemWithNewRatesAndCalculateEstimateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCopyWorkItemWithNewRatesAndCalculateEstimateOperationCompleted);
            }
            // Starts the request; the updated XML and the return value are reachable only through
            // CopyWorkItemWithNewRatesAndCalculateEstimateCompleted.
            this.InvokeAsync("CopyWorkItemWithNewRatesAndCalculateEstimate", new object[] {
                        EstimateID,
                        VendorRateCardDetails,
                        WorkItemXML}, this.CopyWorkItemWithNewRatesAndCalculateEstimateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base class arguments into the copy-and-estimate args type for subscribers.
        /// </summary>
        private void OnCopyWorkItemWithNewRatesAndCalculateEstimateOperationCompleted(object arg) {
            if ((this.CopyWorkItemWithNewRatesAndCalculateEstimateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CopyWorkItemWithNewRatesAndCalculateEstimateCompleted(this, new CopyWorkItemWithNewRatesAndCalculateEstimateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/LockWorkItems", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LockWorkItems(string CommaSeparatedWorkItemIDs) {
            // Sends the ID list unchanged as one string; the response holds only the string return
            // in slot 0.
            object[] results = this.Invoke("LockWorkItems", new object[] {
                        CommaSeparatedWorkItemIDs});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LockWorkItemsAsync(string CommaSeparatedWorkItemIDs) {
            // Null user state overload for locking.
            this.LockWorkItemsAsync(CommaSeparatedWorkItemIDs, null);
        }
        
        /// <remarks/>
        public void LockWorkItemsAsync(string CommaSeparatedWorkItemIDs, object userState) {
            // Lazily creates and caches the LockWorkItems callback.
            if ((this.LockWorkItemsOperationCompleted == null)) {
                this.LockWorkItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLockWorkItemsOperationCompleted);
            }
            // Starts the lock request without blocking; the outcome arrives through
            // LockWorkItemsCompleted.
            this.InvokeAsync("LockWorkItems", new object[] {
                        CommaSeparatedWorkItemIDs}, this.LockWorkItemsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises LockWorkItemsCompleted if subscribed; otherwise the result and any error are
        /// dropped.
        /// </summary>
        private void OnLockWorkItemsOperationCompleted(object arg) {
            if ((this.LockWorkItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LockWorkItemsCompleted(this, new LockWorkItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UnlockWorkItems", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UnlockWorkItems(string CommaSeparatedWorkItemIDs) {
            // Same request shape as LockWorkItems: one comma-separated string in and one string
            // back.
            object[] results = this.Invoke("UnlockWorkItems", new object[] {
                        CommaSeparatedWorkItemIDs});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UnlockWorkItemsAsync(string CommaSeparatedWorkItemIDs) {
            // Null user state overload for unlocking.
            this.UnlockWorkItemsAsync(CommaSeparatedWorkItemIDs, null);
        }
        
        /// <remarks/>
        public void UnlockWorkItemsAsync(string CommaSeparatedWorkItemIDs, object userState) {
            // Creates the UnlockWorkItems callback on first use.
            if ((this.UnlockWorkItemsOperationCompleted == null)) {
                this.UnlockWorkItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnlockWorkItemsOperationCompleted);
            }
            // Starts the unlock request; the outcome arrives only through
            // UnlockWorkItemsCompleted.
            this.InvokeAsync("UnlockWorkItems", new object[] {
                        CommaSeparatedWorkItemIDs}, this.UnlockWorkItemsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the completion data in UnlockWorkItemsCompletedEventArgs for subscribers.
        /// </summary>
        private void OnUnlockWorkItemsOperationCompleted(object arg) {
            if ((this.UnlockWorkItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UnlockWorkItemsCompleted(this, new UnlockWorkItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CloneUser", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CloneUser(string str_OldUserID, string str_NewUserID, string str_SearchXML, ref string str_AuditInfoCloneUser) {
            // Four values are sent in declaration order; the audit string is ref, so whatever the
            // caller puts in it is sent and the server's version replaces it.
            object[] results = this.Invoke("CloneUser", new object[] {
                        str_OldUserID,
                        str_NewUserID,
                        str_SearchXML,
                        str_AuditInfoCloneUser});
            // Slot 1 is the returned audit information, written back to the caller's variable.
            str_AuditInfoCloneUser = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CloneUserAsync(string str_OldUserID, string str_NewUserID, string str_SearchXML, string str_AuditInfoCloneUser) {
            // Null user state overload for cloning a user.
            this.CloneUserAsync(str_OldUserID, str_NewUserID, str_SearchXML, str_AuditInfoCloneUser, null);
        }
        
        /// <remarks/>
        public void CloneUserAsync(string str_OldUserID, string str_NewUserID, string str_SearchXML, string str_AuditInfoCloneUser, object userState) {
            // Lazily creates and caches the CloneUser callback.
            if ((this.CloneUserOperationCompleted == null)) {
                this.CloneUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCloneUserOperationCompleted);
            }
            // The audit string is sent as a plain value; its returned version appears only in
            // CloneUserCompletedEventArgs.
            this.InvokeAsync("CloneUser", new object[] {
                        str_OldUserID,
                        str_NewUserID,
                        str_SearchXML,
                        str_AuditInfoCloneUser}, this.CloneUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises CloneUserCompleted when subscribed, passing the raw response array with the
        /// return value in slot 0 and the audit text in slot 1.
        /// </summary>
        private void OnCloneUserOperationCompleted(object arg) {
            if ((this.CloneUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CloneUserCompleted(this, new CloneUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ReplaceUser", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReplaceUser(string str_OldUserID, string str_NewUserID, string str_SearchXML, ref string str_AuditInfoReplaceUser) {
            // Same four-value request shape as CloneUser, in the same order, with the audit string
            // sent and returned.
            object[] results = this.Invoke("ReplaceUser", new object[] {
                        str_OldUserID,
                        str_NewUserID,
                        str_SearchXML,
                        str_AuditInfoReplaceUser});
            // Writes the returned audit text from slot 1 into the caller's ref variable.
            str_AuditInfoReplaceUser = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReplaceUserAsync(string str_OldUserID, string str_NewUserID, string str_SearchXML, string str_AuditInfoReplaceUser) {
            // Null user state overload for replacing a user.
            this.ReplaceUserAsync(str_OldUserID, str_NewUserID, str_SearchXML, str_AuditInfoReplaceUser, null);
        }
        
        /// <remarks/>
        public void ReplaceUserAsync(string str_OldUserID, string str_NewUserID, string str_SearchXML, string str_AuditInfoReplaceUser, object userState) {
            // Creates the ReplaceUser callback once and reuses it.
            if ((this.ReplaceUserOperationCompleted == null)) {
                this.ReplaceUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReplaceUserOperationCompleted);
            }
            // Starts the replace request without blocking; the audit text comes back only through
            // ReplaceUserCompleted.
            this.InvokeAsync("ReplaceUser", new object[] {
                        str_OldUserID,
                        str_NewUserID,
                        str_SearchXML,
                        str_AuditInfoReplaceUser}, this.ReplaceUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the completion data into ReplaceUserCompletedEventArgs for subscribers.
        /// </summary>
        private void OnReplaceUserOperationCompleted(object arg) {
            if ((this.ReplaceUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReplaceUserCompleted(this, new ReplaceUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/FetchUserRolesOfUserOnPlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string FetchUserRolesOfUserOnPlan(string str_SearchXML, ref string str_OutputXML) {
            // The output XML is ref, so the caller's current value is also sent in the request;
            // the roles come back in it from slot 1 and the status in slot 0.
            object[] results = this.Invoke("FetchUserRolesOfUserOnPlan", new object[] {
                        str_SearchXML,
                        str_OutputXML});
            // Overwrites the caller's output variable with the XML returned in slot 1.
            str_OutputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void FetchUserRolesOfUserOnPlanAsync(string str_SearchXML, string str_OutputXML) {
            // Null user state overload; the output XML argument is sent as a plain input.
            this.FetchUserRolesOfUserOnPlanAsync(str_SearchXML, str_OutputXML, null);
        }
        
        /// <remarks/>
        public void FetchUserRolesOfUserOnPlanAsync(string str_SearchXML, string str_OutputXML, object userState) {
            // Lazily creates and caches the role lookup callback.
            if ((this.FetchUserRolesOfUserOnPlanOperationCompleted == null)) {
                this.FetchUserRolesOfUserOnPlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFetchUserRolesOfUserOnPlanOperationCompleted);
            }
            // The roles XML returned by the server is readable only through
            // FetchUserRolesOfUserOnPlanCompleted.
            this.InvokeAsync("FetchUserRolesOfUserOnPlan", new object[] {
                        str_SearchXML,
                        str_OutputXML}, this.FetchUserRolesOfUserOnPlanOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the role lookup Completed event with the wrapped response when a handler is
        /// attached.
        /// </summary>
        private void OnFetchUserRolesOfUserOnPlanOperationCompleted(object arg) {
            if ((this.FetchUserRolesOfUserOnPlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FetchUserRolesOfUserOnPlanCompleted(this, new FetchUserRolesOfUserOnPlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteUserAtLowerLevel_ForPlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteUserAtLowerLevel_ForPlan(string str_UserList, string str_OperationName, string str_SearchXML, bool b_DeleteAccessPlan, string DefaultAuthorList, string DefaultReaderList, ref string str_NonDeletedUsers, ref string str_AuditInfo, out string[] arr_PlanActivities) {
            // Eight inputs are sent in declaration order, including the two ref strings;
            // arr_PlanActivities is out, so it has no request slot. The response is laid out as
            // slot 0 return, slot 1 non-deleted users, slot 2 audit info, slot 3 the string array.
            object[] results = this.Invoke("DeleteUserAtLowerLevel_ForPlan", new object[] {
                        str_UserList,
                        str_OperationName,
                        str_SearchXML,
                        b_DeleteAccessPlan,
                        DefaultAuthorList,
                        DefaultReaderList,
                        str_NonDeletedUsers,
                        str_AuditInfo});
            // The ref values follow the return in declaration order, so non-deleted users take
            // slot 1 and audit info slot 2.
            str_NonDeletedUsers = ((string)(results[1]));
            str_AuditInfo = ((string)(results[2]));
            // The out array comes last, in slot 3; the cast passes a null element through as a
            // null array.
            arr_PlanActivities = ((string[])(results[3]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteUserAtLowerLevel_ForPlanAsync(string str_UserList, string str_OperationName, string str_SearchXML, bool b_DeleteAccessPlan, string DefaultAuthorList, string DefaultReaderList, string str_NonDeletedUsers, string str_AuditInfo) {
            // Null user state overload; the two ref strings are passed as plain inputs and the out
            // array is omitted.
            this.DeleteUserAtLowerLevel_ForPlanAsync(str_UserList, str_OperationName, str_SearchXML, b_DeleteAccessPlan, DefaultAuthorList, DefaultReaderList, str_NonDeletedUsers, str_AuditInfo, null);
        }
        
        /// <remarks/>
        public void DeleteUserAtLowerLevel_ForPlanAsync(string str_UserList, string str_OperationName, string str_SearchXML, bool b_DeleteAccessPlan, string DefaultAuthorList, string DefaultReaderList, string str_NonDeletedUsers, string str_AuditInfo, object userState) {
            // Creates the callback for this operation once and caches it.
            if ((this.DeleteUserAtLowerLevel_ForPlanOperationCompleted == null)) {
                this.DeleteUserAtLowerLevel_ForPlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteUserAtLowerLevel_ForPlanOperationCompleted);
            }
            // The same eight values go in the same order as in the blocking call; the returned
            // strings and the array are reachable only through
            // DeleteUserAtLowerLevel_ForPlanCompleted.
            this.InvokeAsync("DeleteUserAtLowerLevel_ForPlan", new object[] {
                        str_UserList,
                        str_OperationName,
                        str_SearchXML,
                        b_DeleteAccessPlan,
                        DefaultAuthorList,
                        DefaultReaderList,
                        str_NonDeletedUsers,
                        str_AuditInfo}, this.DeleteUserAtLowerLevel_ForPlanOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the lower-level user removal; it hands the four-slot response
        /// array to the typed args.
        /// </summary>
        private void OnDeleteUserAtLowerLevel_ForPlanOperationCompleted(object arg) {
            if ((this.DeleteUserAtLowerLevel_ForPlanCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are forwarded, so subscribers must check Error
                // before reading the response slots.
                this.DeleteUserAtLowerLevel_ForPlanCompleted(this, new DeleteUserAtLowerLevel_ForPlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}

#pragma warning restore 1591
