/*
 * A SOAP client proxy for the Welbeza strategic planner web service: each remote operation gets a
 * blocking method that returns the response, plus an Async pair that returns at once and raises a
 * Completed event when the reply arrives. Blocking calls go through Invoke, which serializes the
 * argument array in declared order and gives back a results array. Slot 0 is the returned string;
 * a ref parameter comes back in slot 1. Async calls go through InvokeAsync with a callback that is
 * created once per operation and then reused. The matching On…OperationCompleted method unpacks
 * the outcome into typed event args for any subscribers.
 */
namespace Welbeza.WebServices.ALStrategicPlannerWS {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ALStrategicPlannerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each event here is raised, with this proxy as sender, only after the matching Async
        /// method's reply arrives. A caller gets nothing back from an Async method unless it has
        /// subscribed to the event before the reply comes.
        /// </summary>
        public event DeleteEstimateCompletedEventHandler DeleteEstimateCompleted;
        
        public event CreateEstimateVersionCompletedEventHandler CreateEstimateVersionCompleted;
        
        public event CopyEstimatesCompletedEventHandler CopyEstimatesCompleted;
        
        public event GetApprovalTypesCompletedEventHandler GetApprovalTypesCompleted;
        
        public event AssociateProcessWithParentCompletedEventHandler AssociateProcessWithParentCompleted;
        
        public event ApplyNewRateCardCompletedEventHandler ApplyNewRateCardCompleted;
        
        public event setExpireEstimatesCompletedEventHandler setExpireEstimatesCompleted;
        
        public event SendNotificationForRevisedEstimatesCompletedEventHandler SendNotificationForRevisedEstimatesCompleted;
        
        /// <summary>
        /// The work item events come in plain and AndCalculateEstimate pairs, each with its own
        /// event, so a handler on one variant is not told about the other.
        /// </summary>
        public event CreateWorkItemCompletedEventHandler CreateWorkItemCompleted;
        
        public event CreateWorkItemAndCalculateEstimateCompletedEventHandler CreateWorkItemAndCalculateEstimateCompleted;
        
        public event UpdateWorkItemCompletedEventHandler UpdateWorkItemCompleted;
        
        public event UpdateWorkItemAndCalculateEstimateCompletedEventHandler UpdateWorkItemAndCalculateEstimateCompleted;
        
        public event DeleteWorkItemsCompletedEventHandler DeleteWorkItemsCompleted;
        
        public event DeleteWorkItemCompletedEventHandler DeleteWorkItemCompleted;
        
        public event DeleteWorkItemsAndCalculateEstimateCompletedEventHandler DeleteWorkItemsAndCalculateEstimateCompleted;
        
        public event CopyWorkItemWithNewRatesCompletedEventHandler CopyWorkItemWithNewRatesCompleted;
        
        public event CopyWorkItemWithNewRatesAndCalculateEstimateCompletedEventHandler CopyWorkItemWithNewRatesAndCalculateEstimateCompleted;
        
        public event LockWorkItemsCompletedEventHandler LockWorkItemsCompleted;
        
        public event UnlockWorkItemsCompletedEventHandler UnlockWorkItemsCompleted;
        
        /// <summary>
        /// User and role events follow the same pattern; subscribe to the event named after the
        /// exact operation invoked.
        /// </summary>
        public event CloneUserCompletedEventHandler CloneUserCompleted;
        
        public event ReplaceUserCompletedEventHandler ReplaceUserCompleted;
        
        public event FetchUserRolesOfUserOnPlanCompletedEventHandler FetchUserRolesOfUserOnPlanCompleted;
        
        public event DeleteUserAtLowerLevel_ForPlanCompletedEventHandler DeleteUserAtLowerLevel_ForPlanCompleted;
        
        public event DeleteUserAtLowerLevel_ForMarketingActivityCompletedEventHandler DeleteUserAtLowerLevel_ForMarketingActivityCompleted;
        
        public event UserRolesBatchUpdatesCompletedEventHandler UserRolesBatchUpdatesCompleted;
        
        public event CreateRateCardItemTypeCompletedEventHandler CreateRateCardItemTypeCompleted;
        
        public event DeleteRateCardItemTypeCompletedEventHandler DeleteRateCardItemTypeCompleted;
        
        public event UpdateRateCardItemTypeCompletedEventHandler UpdateRateCardItemTypeCompleted;
        
        /// <summary>
        /// Actuals, invoice log, commitment and entity update events likewise map one to one onto
        /// operations with the same name.
        /// </summary>
        public event ImportActualsCompletedEventHandler ImportActualsCompleted;
        
        public event GetActualsJobsCompletedEventHandler GetActualsJobsCompleted;
        
        public event CreateImportInvoiceLogCompletedEventHandler CreateImportInvoiceLogCompleted;
        
        public event GetCommitmentProcessCompletedEventHandler GetCommitmentProcessCompleted;
        
        public event PropagateBUUniverseCompletedEventHandler PropagateBUUniverseCompleted;
        
        public event UpdateEntitiesCompletedEventHandler UpdateEntitiesCompleted;
        
        public event BatchUpdateMarketingActivityFieldCompletedEventHandler BatchUpdateMarketingActivityFieldCompleted;
        
        public event CreateForecastConfigurationCompletedEventHandler CreateForecastConfigurationCompleted;
        
        /// <summary>
        /// Wrapped literal style places the single string inside a request element named after the
        /// method, in the given namespace. The action string must match what the server expects or
        /// the request is rejected.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateForecastConfiguration", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateForecastConfiguration(string ForecastConfigurationXML) {
            // Invoke blocks until the reply arrives and throws a SoapException if the server
            // returns a fault, so a failure never reaches the return statement.
            object[] results = this.Invoke("UpdateForecastConfiguration", new object[] {
                        ForecastConfigurationXML});
            // The response has no out or ref values, so the array holds only the return string at
            // index 0.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passing a null userState means the completion event args carry null in UserState, so
        /// overlapping calls cannot be told apart by state.
        /// </summary>
        public void UpdateForecastConfigurationAsync(string ForecastConfigurationXML) {
            this.UpdateForecastConfigurationAsync(ForecastConfigurationXML, null);
        }
        
        public void UpdateForecastConfigurationAsync(string ForecastConfigurationXML, object userState) {
            // The delegate is built on first use and kept, so later calls reuse one
            // SendOrPostCallback instead of allocating a new one per request.
            if ((this.UpdateForecastConfigurationOperationCompleted == null)) {
                this.UpdateForecastConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateForecastConfigurationOperationCompleted);
            }
            // InvokeAsync returns at once and later posts the callback through the synchronization
            // context captured at call time, so handlers run on the caller's context, such as a UI
            // thread.
            this.InvokeAsync("UpdateForecastConfiguration", new object[] {
                        ForecastConfigurationXML}, this.UpdateForecastConfigurationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs as the posted callback for every async completion of this operation, whether it
        /// succeeded, failed or was cancelled.
        /// </summary>
        private void OnUpdateForecastConfigurationOperationCompleted(object arg) {
			// With no subscribers the reply, including any error, is dropped without notice.
			if ((this.UpdateForecastConfigurationCompleted != null)) {
				// The posted argument is always the InvokeCompletedEventArgs built by InvokeAsync,
				// so this cast holds for callbacks wired by the Async method above.
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				// Error and Cancelled are passed along unchanged, so a failure arrives here as
				// Error rather than as an exception. Handlers should check Error and Cancelled
				// before reading the result.
				this.UpdateForecastConfigurationCompleted(this, new UpdateForecastConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
        
        /// <summary>
        /// Same wrapped literal binding and header as the update operation, with the configuration
        /// identifier sent as a string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteForecastConfiguration", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteForecastConfiguration(string ForecastConfigID) {
            // The identifier travels as the only element of the argument array; the server's
            // string reply comes back at index 0.
            object[] results = this.Invoke("DeleteForecastConfiguration", new object[] {
                        ForecastConfigID});
            return ((string)(results[0]));
        }
        
        public void DeleteForecastConfigurationAsync(string ForecastConfigID) {
            this.DeleteForecastConfigurationAsync(ForecastConfigID, null);
        }
        
        public void DeleteForecastConfigurationAsync(string ForecastConfigID, object userState) {
            if ((this.DeleteForecastConfigurationOperationCompleted == null)) {
                this.DeleteForecastConfigurationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteForecastConfigurationOperationCompleted);
            }
            this.InvokeAsync("DeleteForecastConfiguration", new object[] {
                        ForecastConfigID}, this.DeleteForecastConfigurationOperationCompleted, userState);
        }
        
        private void OnDeleteForecastConfigurationOperationCompleted(object arg) {
			if ((this.DeleteForecastConfigurationCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.DeleteForecastConfigurationCompleted(this, new DeleteForecastConfigurationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
        
        /// <summary>
        /// The XML is passed by ref because the service returns a possibly altered copy alongside
        /// the status string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateBudgetForecastForPlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateBudgetForecastForPlan(ref string BudgetForecastingXML) {
            // The caller's current XML is sent as input; its variable is not touched until the
            // reply has been read.
            object[] results = this.Invoke("UpdateBudgetForecastForPlan", new object[] {
                        BudgetForecastingXML});
            // Index 1 holds the returned XML and overwrites the caller's variable. If Invoke
            // throws, this line never runs and the caller keeps the original value.
            BudgetForecastingXML = ((string)(results[1]));
            // Index 0 is still the method's own return string, separate from the ref value written
            // back just above.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The async form takes the XML by value because no ref argument can be updated after the
        /// method returns; the updated copy is found in the completion results.
        /// </summary>
        public void UpdateBudgetForecastForPlanAsync(string BudgetForecastingXML) {
            this.UpdateBudgetForecastForPlanAsync(BudgetForecastingXML, null);
        }
        
        public void UpdateBudgetForecastForPlanAsync(string BudgetForecastingXML, object userState) {
            // Each operation keeps its own callback field, so callbacks for different operations
            // never cross.
            if ((this.UpdateBudgetForecastForPlanOperationCompleted == null)) {
                this.UpdateBudgetForecastForPlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateBudgetForecastForPlanOperationCompleted);
            }
            this.InvokeAsync("UpdateBudgetForecastForPlan", new object[] {
                        BudgetForecastingXML}, this.UpdateBudgetForecastForPlanOperationCompleted, userState);
        }
        
        /// <summary>
        /// invokeArgs.Results carries the same two-slot array that the blocking version indexes,
        /// return string first and then the returned XML.
        /// </summary>
        private void OnUpdateBudgetForecastForPlanOperationCompleted(object arg) {
			if ((this.UpdateBudgetForecastForPlanCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.UpdateBudgetForecastForPlanCompleted(this, new UpdateBudgetForecastForPlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
        
        /// <summary>
        /// Mirrors the plan version for a marketing activity: the XML is sent and replaced in place
        /// by the server's returned copy.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateBudgetForecastForMarketingActivity", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string UpdateBudgetForecastForMarketingActivity(ref string BudgetForecastingXML) {
            object[] results = this.Invoke("UpdateBudgetForecastForMarketingActivity", new object[] {
                        BudgetForecastingXML});
            // As with the plan call, results[1] is written back before returning, so a successful
            // call leaves BudgetForecastingXML holding the server's version.
            BudgetForecastingXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateBudgetForecastForMarketingActivityAsync(string BudgetForecastingXML) {
            this.UpdateBudgetForecastForMarketingActivityAsync(BudgetForecastingXML, null);
        }
        
        public void UpdateBudgetForecastForMarketingActivityAsync(string BudgetForecastingXML, object userState) {
            if ((this.UpdateBudgetForecastForMarketingActivityOperationCompleted == null)) {
                this.UpdateBudgetForecastForMarketingActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateBudgetForecastForMarketingActivityOperationCompleted);
            }
            this.InvokeAsync("UpdateBudgetForecastForMarketingActivity", new object[] {
                        BudgetForecastingXML}, this.UpdateBudgetForecastForMarketingActivityOperationCompleted, userState);
        }
        
        private void OnUpdateBudgetForecastForMarketingActivityOperationCompleted(object arg) {
			if ((this.UpdateBudgetForecastForMarketingActivityCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.UpdateBudgetForecastForMarketingActivityCompleted(this, new UpdateBudgetForecastForMarketingActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
        
        /// <summary>
        /// Two XML strings are sent; their order in the argument array must match the order of the
        /// method's parameters, because the serializer maps them by position.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ValidateVerticalForecastsForSandBox", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string ValidateVerticalForecastsForSandBox(string SandBoxXML, string AdditionalInfoXML) {
            // SandBoxXML fills position 0 and AdditionalInfoXML position 1 of the request;
            // swapping them would send each under the other's element name.
            object[] results = this.Invoke("ValidateVerticalForecastsForSandBox", new object[] {
                        SandBoxXML,
                        AdditionalInfoXML});
            return ((string)(results[0]));
        }
        
        public void ValidateVerticalForecastsForSandBoxAsync(string SandBoxXML, string AdditionalInfoXML) {
            this.ValidateVerticalForecastsForSandBoxAsync(SandBoxXML, AdditionalInfoXML, null);
        }
        
        /// <summary>
        /// userState is not sent to the server; it only comes back unchanged in the completion
        /// event args.
        /// </summary>
        public void ValidateVerticalForecastsForSandBoxAsync(string SandBoxXML, string AdditionalInfoXML, object userState) {
            if ((this.ValidateVerticalForecastsForSandBoxOperationCompleted == null)) {
                this.ValidateVerticalForecastsForSandBoxOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateVerticalForecastsForSandBoxOperationCompleted);
            }
            this.InvokeAsync("ValidateVerticalForecastsForSandBox", new object[] {
                        SandBoxXML,
                        AdditionalInfoXML}, this.ValidateVerticalForecastsForSandBoxOperationCompleted, userState);
        }
        
        private void OnValidateVerticalForecastsForSandBoxOperationCompleted(object arg) {
			if ((this.ValidateVerticalForecastsForSandBoxCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.ValidateVerticalForecastsForSandBoxCompleted(this, new ValidateVerticalForecastsForSandBoxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
        
        /// <summary>
        /// Four string arguments, three identifiers and one XML block, are sent by position in this
        /// declared order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ValidateVerticalForecastsForMoveActivity", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string ValidateVerticalForecastsForMoveActivity(string PassedMarketingActivityID, string OldSourceParentActivityID, string NewDestinationParentActivityID, string ForecastDurationInfoXML) {
            // The array order here must track the parameter list exactly; reordering the signature
            // without reordering this array would misplace identifiers in the request.
            object[] results = this.Invoke("ValidateVerticalForecastsForMoveActivity", new object[] {
                        PassedMarketingActivityID,
                        OldSourceParentActivityID,
                        NewDestinationParentActivityID,
                        ForecastDurationInfoXML});
            return ((string)(results[0]));
        }
        
        public void ValidateVerticalForecastsForMoveActivityAsync(string PassedMarketingActivityID, string OldSourceParentActivityID, string NewDestinationParentActivityID, string ForecastDurationInfoXML) {
            this.ValidateVerticalForecastsForMoveActivityAsync(PassedMarketingActivityID, OldSourceParentActivityID, NewDestinationParentActivityID, ForecastDurationInfoXML, null);
        }
        
        public void ValidateVerticalForecastsForMoveActivityAsync(string PassedMarketingActivityID, string OldSourceParentActivityID, string NewDestinationParentActivityID, string ForecastDurationInfoXML, object userState) {
            if ((this.ValidateVerticalForecastsForMoveActivityOperationCompleted == null)) {
                this.ValidateVerticalForecastsForMoveActivityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateVerticalForecastsForMoveActivityOperationCompleted);
            }
            // The async path builds the same four-element array in the same order as the blocking
            // call.
            this.InvokeAsync("ValidateVerticalForecastsForMoveActivity", new object[] {
                        PassedMarketingActivityID,
                        OldSourceParentActivityID,
                        NewDestinationParentActivityID,
                        ForecastDurationInfoXML}, this.ValidateVerticalForecastsForMoveActivityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Like the other completion methods, this only forwards the reply; any validation result
        /// is left for the handler to read.
        /// </summary>
        private void OnValidateVerticalForecastsForMoveActivityOperationCompleted(object arg) {
			if ((this.ValidateVerticalForecastsForMoveActivityCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.ValidateVerticalForecastsForMoveActivityCompleted(this, new ValidateVerticalForecastsForMoveActivityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
        
        /// <summary>
        /// Creating a plan also returns the plan XML by ref, which lets the server send back its
        /// own version of the plan.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreatePlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreatePlan(ref string PlanXML) {
            object[] results = this.Invoke("CreatePlan", new object[] {
                        PlanXML});
            // For example, if a caller passes XML with no identifier, then after a successful call
            // PlanXML holds whatever XML the server put in slot 1, and the return value is
            // whatever it put in slot 0.
            PlanXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void CreatePlanAsync(string PlanXML) {
            this.CreatePlanAsync(PlanXML, null);
        }
        
        public void CreatePlanAsync(string PlanXML, object userState) {
            if ((this.CreatePlanOperationCompleted == null)) {
                this.CreatePlanOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreatePlanOperationCompleted);
            }
            // The async form sends only the input XML; the returned plan XML must be read from the
            // completion results.
            this.InvokeAsync("CreatePlan", new object[] {
                        PlanXML}, this.CreatePlanOperationCompleted, userState);
        }
        
        private void OnCreatePlanOperationCompleted(object arg) {
			if ((this.CreatePlanCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.CreatePlanCompleted(this, new CreatePlanCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
        
        /// <summary>
        /// The identifier is a ulong, so the serializer writes it as an unsigned 64-bit value;
        /// negative identifiers cannot be passed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeletePlan", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeletePlan(ulong PlanID) {
            // The ulong is boxed into the object array; the serializer reads its runtime type to
            // write the element.
            object[] results = this.Invoke("DeletePlan", new object[] {
                        PlanID});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState to the overload that takes one, following the same
        /// pattern as the other operations.
        /// </summary>
        public void DeletePlanAsync(ulong PlanID) {
            this.DeletePlanAsync(PlanID, null);
        }
    }
}
