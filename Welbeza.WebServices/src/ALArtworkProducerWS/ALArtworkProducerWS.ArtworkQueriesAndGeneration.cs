/*
 * Gives this program a SOAP client for a remote artwork service, with operations to delete, list
 * and search artworks, create HTML artwork, read tag values, log errors, populate options, fetch
 * previews and cache folder paths, and update artworks after tag or asset changes. Each operation
 * has a blocking method that calls Invoke and unpacks the returned object array, where results[0]
 * is the string return value and later slots hold out or ref values in declared order. It also has
 * two Async overloads that start InvokeAsync, and a private callback that turns the completion
 * into an event. Every operation is marked to carry the SOAP header held in ALServiceHeaderValue.
 * Each async path keeps one callback delegate per operation in a field, created lazily on first
 * use.
 */
namespace Welbeza.WebServices.ALArtworkProducerWS {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public partial class ALArtworkProducerWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteArtworks", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string DeleteArtworks(string ArtworkIDList) {
            // Invoke blocks the calling thread until the HTTP reply arrives. The string
            // "DeleteArtworks" is looked up as a method of that name on this class to find its
            // SOAP attributes, so it must change whenever the method is renamed. A SOAP fault from
            // the service surfaces here as a thrown SoapException, not as a returned string.
            object[] results = this.Invoke("DeleteArtworks", new object[] {
                        ArtworkIDList});
            // In wrapped literal style each parameter name becomes an element name inside a
            // DeleteArtworks wrapper in the Welbeza.WebServices namespace. Values are matched to
            // parameters by their position in the array. Renaming a parameter or reordering the
            // array changes what the service receives.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteArtworksAsync(string ArtworkIDList) {
            // Passing null as userState means the completion event carries no token, so a caller
            // with several deletes in flight cannot tell their results apart in the handler.
            this.DeleteArtworksAsync(ArtworkIDList, null);
        }
        
        /// <remarks/>
        public void DeleteArtworksAsync(string ArtworkIDList, object userState) {
            // The delegate is built on the first async call and kept in the field, so later calls
            // reuse the same instance instead of wrapping the callback method again each time.
            if ((this.DeleteArtworksOperationCompleted == null)) {
                this.DeleteArtworksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteArtworksOperationCompleted);
            }
            // InvokeAsync returns at once. When the reply arrives, the stored callback is posted
            // through the SynchronizationContext captured at this call, so a call started on a UI
            // thread completes back on that thread.
            this.InvokeAsync("DeleteArtworks", new object[] {
                        ArtworkIDList}, this.DeleteArtworksOperationCompleted, userState);
        }

        /// <summary>
        /// Runs on the thread chosen by the context that InvokeAsync captured. If nothing is
        /// subscribed to DeleteArtworksCompleted, the outcome is dropped without a trace, and that
        /// includes any error.
        /// </summary>
        private void OnDeleteArtworksOperationCompleted(object arg) {
            if ((this.DeleteArtworksCompleted != null)) {
                // arg is the InvokeCompletedEventArgs that InvokeAsync builds. Its Results array
                // has the same layout as in the blocking call, and Error holds any exception
                // rather than it being thrown.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are handed over unchanged, so the
                // handler receives an event args type specific to this operation.
                this.DeleteArtworksCompleted(this, new DeleteArtworksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllArtworks", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetAllArtworks(string FilterXML, string FieldCollectionXML, out string ArtworkListXML) {
            // Two values go out and two come back. results[0] is the return string and results[1]
            // is ArtworkListXML, because the response values follow the return value and then the
            // out parameters in declared order.
            object[] results = this.Invoke("GetAllArtworks", new object[] {
                        FilterXML,
                        FieldCollectionXML});
            // C# requires out parameters to be assigned before return, so this slot is read on
            // every successful call. An absent response element leaves a null string here.
            ArtworkListXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetAllArtworksAsync(string FilterXML, string FieldCollectionXML) {
            // Forwards to the three-argument overload with a null userState, so every completion
            // from this overload looks the same to the handler.
            this.GetAllArtworksAsync(FilterXML, FieldCollectionXML, null);
        }
        
        /// <remarks/>
        public void GetAllArtworksAsync(string FilterXML, string FieldCollectionXML, object userState) {
            if ((this.GetAllArtworksOperationCompleted == null)) {
                this.GetAllArtworksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllArtworksOperationCompleted);
            }
            // Only the two inputs go in the request array. Out parameters are never sent, and
            // their values exist only in the Results of the completion args.
            this.InvokeAsync("GetAllArtworks", new object[] {
                        FilterXML,
                        FieldCollectionXML}, this.GetAllArtworksOperationCompleted, userState);
        }

        /// <summary>
        /// An async call has no out parameter to fill, so handlers can reach ArtworkListXML only
        /// through the event args raised here.
        /// </summary>
        private void OnGetAllArtworksOperationCompleted(object arg) {
            if ((this.GetAllArtworksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllArtworksCompleted(this, new GetAllArtworksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetArtworkDetails_NSearch", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetArtworkDetails_NSearch(string NSearchInputXML, out string NSearchOutputXML) {
            // The input XML travels as a string, so the serializer escapes it as text inside its
            // element; the service receives it as one string, not as nested markup.
            object[] results = this.Invoke("GetArtworkDetails_NSearch", new object[] {
                        NSearchInputXML});
            // NSearchOutputXML is the second value of the response, after the return string in
            // results[0].
            NSearchOutputXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetArtworkDetails_NSearchAsync(string NSearchInputXML) {
            this.GetArtworkDetails_NSearchAsync(NSearchInputXML, null);
        }
        
        /// <remarks/>
        public void GetArtworkDetails_NSearchAsync(string NSearchInputXML, object userState) {
            // Same lazy delegate caching as the other operations; the field belongs to this
            // operation alone, so its completions never reach another operation's event.
            if ((this.GetArtworkDetails_NSearchOperationCompleted == null)) {
                this.GetArtworkDetails_NSearchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetArtworkDetails_NSearchOperationCompleted);
            }
            this.InvokeAsync("GetArtworkDetails_NSearch", new object[] {
                        NSearchInputXML}, this.GetArtworkDetails_NSearchOperationCompleted, userState);
        }

        /// <summary>
        /// A subscriber to GetArtworkDetails_NSearchCompleted reads NSearchOutputXML from the event
        /// args, since the async call has no out parameter.
        /// </summary>
        private void OnGetArtworkDetails_NSearchOperationCompleted(object arg) {
            if ((this.GetArtworkDetails_NSearchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetArtworkDetails_NSearchCompleted(this, new GetArtworkDetails_NSearchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetArtworks", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetArtworks(string InputXML, int ResultSize, out string ArtworkList) {
            // The SoapHeaderAttribute here is listed before SoapDocumentMethodAttribute, the
            // reverse of DeleteArtworks; attribute order does not change how the call is sent.
            // ResultSize is boxed into the array and written as decimal text, for example 25
            // becomes <ResultSize>25</ResultSize>.
            object[] results = this.Invoke("GetArtworks", new object[] {
                        InputXML,
                        ResultSize});
            // ArtworkList comes from results[1], after the return string.
            ArtworkList = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetArtworksAsync(string InputXML, int ResultSize) {
            // Forwards with null userState; ResultSize is passed through without any range check
            // on this side.
            this.GetArtworksAsync(InputXML, ResultSize, null);
        }
        
        /// <remarks/>
        public void GetArtworksAsync(string InputXML, int ResultSize, object userState) {
            if ((this.GetArtworksOperationCompleted == null)) {
                this.GetArtworksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetArtworksOperationCompleted);
            }
            // The int is boxed again here for the async request, and this array's order matches
            // the blocking call exactly, so both paths send the same message.
            this.InvokeAsync("GetArtworks", new object[] {
                        InputXML,
                        ResultSize}, this.GetArtworksOperationCompleted, userState);
        }

        /// <summary>
        /// Raised only when a handler is attached. The args it builds carry both the return string
        /// and the ArtworkList value from Results.
        /// </summary>
        private void OnGetArtworksOperationCompleted(object arg) {
            if ((this.GetArtworksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetArtworksCompleted(this, new GetArtworksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/OpenIllustratorSession", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string OpenIllustratorSession(string ArtworkID, string SolutionName) {
            // The operation declares no out parameters, so the response holds just the return
            // value, and results has a single meaningful slot.
            object[] results = this.Invoke("OpenIllustratorSession", new object[] {
                        ArtworkID,
                        SolutionName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void OpenIllustratorSessionAsync(string ArtworkID, string SolutionName) {
            // Forwards to the userState overload with null.
            this.OpenIllustratorSessionAsync(ArtworkID, SolutionName, null);
        }
        
        /// <remarks/>
        public void OpenIllustratorSessionAsync(string ArtworkID, string SolutionName, object userState) {
            if ((this.OpenIllustratorSessionOperationCompleted == null)) {
                this.OpenIllustratorSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOpenIllustratorSessionOperationCompleted);
            }
            // ArtworkID and SolutionName go out in the same order as in the blocking call.
            this.InvokeAsync("OpenIllustratorSession", new object[] {
                        ArtworkID,
                        SolutionName}, this.OpenIllustratorSessionOperationCompleted, userState);
        }

        /// <summary>
        /// Without a subscriber to OpenIllustratorSessionCompleted, the returned string and any
        /// error are discarded.
        /// </summary>
        private void OnOpenIllustratorSessionOperationCompleted(object arg) {
            if ((this.OpenIllustratorSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OpenIllustratorSessionCompleted(this, new OpenIllustratorSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateArtwork_HTML", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string CreateArtwork_HTML(string ArtworkID, string ArtworkName, string FormatID, string SolutionName, string JobType, out string FilePath) {
            // All five inputs are strings, so a call site that swaps two arguments, say
            // ArtworkName and FormatID, still compiles, yet the service receives each value under
            // the other's element name.
            object[] results = this.Invoke("CreateArtwork_HTML", new object[] {
                        ArtworkID,
                        ArtworkName,
                        FormatID,
                        SolutionName,
                        JobType});
            // FilePath is whatever string the service sent back as the second response value;
            // nothing here checks that it names an existing file.
            FilePath = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateArtwork_HTMLAsync(string ArtworkID, string ArtworkName, string FormatID, string SolutionName, string JobType) {
            // Forwards all five strings unchanged with a null userState.
            this.CreateArtwork_HTMLAsync(ArtworkID, ArtworkName, FormatID, SolutionName, JobType, null);
        }
        
        /// <remarks/>
        public void CreateArtwork_HTMLAsync(string ArtworkID, string ArtworkName, string FormatID, string SolutionName, string JobType, object userState) {
            if ((this.CreateArtwork_HTMLOperationCompleted == null)) {
                this.CreateArtwork_HTMLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateArtwork_HTMLOperationCompleted);
            }
            // FilePath is not part of this array; it exists only as an output and comes back
            // through the completion args.
            this.InvokeAsync("CreateArtwork_HTML", new object[] {
                        ArtworkID,
                        ArtworkName,
                        FormatID,
                        SolutionName,
                        JobType}, this.CreateArtwork_HTMLOperationCompleted, userState);
        }

        /// <summary>
        /// Handlers of CreateArtwork_HTMLCompleted get both the return string and FilePath from the
        /// Results copied here.
        /// </summary>
        private void OnCreateArtwork_HTMLOperationCompleted(object arg) {
            if ((this.CreateArtwork_HTMLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateArtwork_HTMLCompleted(this, new CreateArtwork_HTMLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTagValuesForArtwork", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTagValuesForArtwork(string ArtworkID, out string TagValuesXML) {
            // One input is sent, and two values are read back: the return string and TagValuesXML.
            object[] results = this.Invoke("GetTagValuesForArtwork", new object[] {
                        ArtworkID});
            // TagValuesXML is taken from results[1] as a string; any XML inside it is left
            // unparsed here.
            TagValuesXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetTagValuesForArtworkAsync(string ArtworkID) {
            // Forwards with null userState.
            this.GetTagValuesForArtworkAsync(ArtworkID, null);
        }
        
        /// <remarks/>
        public void GetTagValuesForArtworkAsync(string ArtworkID, object userState) {
            if ((this.GetTagValuesForArtworkOperationCompleted == null)) {
                this.GetTagValuesForArtworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTagValuesForArtworkOperationCompleted);
            }
            // Only ArtworkID is sent; TagValuesXML is output only and is never part of the
            // request.
            this.InvokeAsync("GetTagValuesForArtwork", new object[] {
                        ArtworkID}, this.GetTagValuesForArtworkOperationCompleted, userState);
        }

        /// <summary>
        /// The tag values reach an async caller only if a handler is attached to
        /// GetTagValuesForArtworkCompleted when the reply arrives.
        /// </summary>
        private void OnGetTagValuesForArtworkOperationCompleted(object arg) {
            if ((this.GetTagValuesForArtworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTagValuesForArtworkCompleted(this, new GetTagValuesForArtworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/LogArtworkError", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LogArtworkError(string ObjectID, ErrorObjectType ObjectTpe, string ErrorCode, string ErrorDetails, string InnerError, ErrorType ErrorTypeValue, string strdict_AdditionalInfo, bool bUpdateArtwork) {
            // ObjectTpe and ErrorTypeValue are enums. XmlSerializer writes them as member names
            // rather than numbers unless the enum declares other names, so renaming an enum member
            // changes the text the service receives. bUpdateArtwork is written as true or false.
            object[] results = this.Invoke("LogArtworkError", new object[] {
                        ObjectID,
                        ObjectTpe,
                        ErrorCode,
                        ErrorDetails,
                        InnerError,
                        ErrorTypeValue,
                        strdict_AdditionalInfo,
                        bUpdateArtwork});
            // Only results[0] is read, since LogArtworkError has no out or ref parameters.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void LogArtworkErrorAsync(string ObjectID, ErrorObjectType ObjectTpe, string ErrorCode, string ErrorDetails, string InnerError, ErrorType ErrorTypeValue, string strdict_AdditionalInfo, bool bUpdateArtwork) {
            // All eight values are forwarded unchanged together with a null userState.
            this.LogArtworkErrorAsync(ObjectID, ObjectTpe, ErrorCode, ErrorDetails, InnerError, ErrorTypeValue, strdict_AdditionalInfo, bUpdateArtwork, null);
        }
        
        /// <remarks/>
        public void LogArtworkErrorAsync(string ObjectID, ErrorObjectType ObjectTpe, string ErrorCode, string ErrorDetails, string InnerError, ErrorType ErrorTypeValue, string strdict_AdditionalInfo, bool bUpdateArtwork, object userState) {
            if ((this.LogArtworkErrorOperationCompleted == null)) {
                this.LogArtworkErrorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogArtworkErrorOperationCompleted);
            }
            // The array keeps the blocking call's order of eight values, with both enums and the
            // bool boxed.
            this.InvokeAsync("LogArtworkError", new object[] {
                        ObjectID,
                        ObjectTpe,
                        ErrorCode,
                        ErrorDetails,
                        InnerError,
                        ErrorTypeValue,
                        strdict_AdditionalInfo,
                        bUpdateArtwork}, this.LogArtworkErrorOperationCompleted, userState);
        }

        /// <summary>
        /// A logging call started this way reports its own failure only through the Error of the
        /// event; with no subscriber, a failed log attempt goes unnoticed.
        /// </summary>
        private void OnLogArtworkErrorOperationCompleted(object arg) {
            if ((this.LogArtworkErrorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogArtworkErrorCompleted(this, new LogArtworkErrorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/AutoPopulateOptions", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AutoPopulateOptions(string ArtworkID, string TextElementFilterXML, string TaxonomyDataXML, bool IsRelatedToBook, string OptionMode, out bool OptionsPopulated) {
            // IsRelatedToBook is boxed and sent as the text true or false; OptionsPopulated is
            // output only and is not sent.
            object[] results = this.Invoke("AutoPopulateOptions", new object[] {
                        ArtworkID,
                        TextElementFilterXML,
                        TaxonomyDataXML,
                        IsRelatedToBook,
                        OptionMode});
            // results[1] is unboxed with a direct cast to bool, so this line succeeds only when
            // that slot holds a boxed bool.
            OptionsPopulated = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void AutoPopulateOptionsAsync(string ArtworkID, string TextElementFilterXML, string TaxonomyDataXML, bool IsRelatedToBook, string OptionMode) {
            // Forwards the five inputs with null userState.
            this.AutoPopulateOptionsAsync(ArtworkID, TextElementFilterXML, TaxonomyDataXML, IsRelatedToBook, OptionMode, null);
        }
        
        /// <remarks/>
        public void AutoPopulateOptionsAsync(string ArtworkID, string TextElementFilterXML, string TaxonomyDataXML, bool IsRelatedToBook, string OptionMode, object userState) {
            if ((this.AutoPopulateOptionsOperationCompleted == null)) {
                this.AutoPopulateOptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAutoPopulateOptionsOperationCompleted);
            }
            // Same five inputs in the same order as the blocking call; OptionsPopulated returns
            // only through the completion args.
            this.InvokeAsync("AutoPopulateOptions", new object[] {
                        ArtworkID,
                        TextElementFilterXML,
                        TaxonomyDataXML,
                        IsRelatedToBook,
                        OptionMode}, this.AutoPopulateOptionsOperationCompleted, userState);
        }

        /// <summary>
        /// Both the return string and the OptionsPopulated flag reach the handler through the
        /// Results passed on here.
        /// </summary>
        private void OnAutoPopulateOptionsOperationCompleted(object arg) {
            if ((this.AutoPopulateOptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AutoPopulateOptionsCompleted(this, new AutoPopulateOptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/PopulateOptionsAndGenerateArtwork", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string PopulateOptionsAndGenerateArtwork(string ArtworkID, string TaxonomyDataXML, bool IsRelatedToBook, string OptionMode, out bool IsJobStamped) {
            // Unlike AutoPopulateOptions, this call sends no TextElementFilterXML, so its four
            // inputs start ArtworkID, TaxonomyDataXML.
            object[] results = this.Invoke("PopulateOptionsAndGenerateArtwork", new object[] {
                        ArtworkID,
                        TaxonomyDataXML,
                        IsRelatedToBook,
                        OptionMode});
            // IsJobStamped is unboxed from the second response slot in the same way as
            // OptionsPopulated above.
            IsJobStamped = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void PopulateOptionsAndGenerateArtworkAsync(string ArtworkID, string TaxonomyDataXML, bool IsRelatedToBook, string OptionMode) {
            // Forwards with null userState.
            this.PopulateOptionsAndGenerateArtworkAsync(ArtworkID, TaxonomyDataXML, IsRelatedToBook, OptionMode, null);
        }
        
        /// <remarks/>
        public void PopulateOptionsAndGenerateArtworkAsync(string ArtworkID, string TaxonomyDataXML, bool IsRelatedToBook, string OptionMode, object userState) {
            if ((this.PopulateOptionsAndGenerateArtworkOperationCompleted == null)) {
                this.PopulateOptionsAndGenerateArtworkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPopulateOptionsAndGenerateArtworkOperationCompleted);
            }
            // The four inputs go out in the blocking call's order; IsJobStamped comes back only in
            // the completion args.
            this.InvokeAsync("PopulateOptionsAndGenerateArtwork", new object[] {
                        ArtworkID,
                        TaxonomyDataXML,
                        IsRelatedToBook,
                        OptionMode}, this.PopulateOptionsAndGenerateArtworkOperationCompleted, userState);
        }

        /// <summary>
        /// If no handler is attached, the IsJobStamped result of an async generation is lost.
        /// </summary>
        private void OnPopulateOptionsAndGenerateArtworkOperationCompleted(object arg) {
            if ((this.PopulateOptionsAndGenerateArtworkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PopulateOptionsAndGenerateArtworkCompleted(this, new PopulateOptionsAndGenerateArtworkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetPreviewForSection", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPreviewForSection(string Dimensions, string PageNumber, string IsSpreadWise, ref ResultTemplate[] croppedSection) {
            // croppedSection is a ref parameter, so its current array is serialized into the
            // request and read back from the response. It is the fourth request value and the
            // second result. Dimensions, PageNumber and IsSpreadWise are all strings, so page 3
            // must be passed as "3".
            object[] results = this.Invoke("GetPreviewForSection", new object[] {
                        Dimensions,
                        PageNumber,
                        IsSpreadWise,
                        croppedSection});
            // The caller's variable is replaced by the array the service returned, not merged with
            // the array that was sent.
            croppedSection = ((ResultTemplate[])(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetPreviewForSectionAsync(string Dimensions, string PageNumber, string IsSpreadWise, ResultTemplate[] croppedSection) {
            // The async form takes the array by value, because a ref cannot outlive the call; the
            // service's array reaches handlers only through the completion args.
            this.GetPreviewForSectionAsync(Dimensions, PageNumber, IsSpreadWise, croppedSection, null);
        }
        
        /// <remarks/>
        public void GetPreviewForSectionAsync(string Dimensions, string PageNumber, string IsSpreadWise, ResultTemplate[] croppedSection, object userState) {
            if ((this.GetPreviewForSectionOperationCompleted == null)) {
                this.GetPreviewForSectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPreviewForSectionOperationCompleted);
            }
            // croppedSection is sent as the fourth request value, as in the blocking call.
            this.InvokeAsync("GetPreviewForSection", new object[] {
                        Dimensions,
                        PageNumber,
                        IsSpreadWise,
                        croppedSection}, this.GetPreviewForSectionOperationCompleted, userState);
        }

        /// <summary>
        /// The returned ResultTemplate array travels inside Results, so handlers read it from the
        /// args raised here.
        /// </summary>
        private void OnGetPreviewForSectionOperationCompleted(object arg) {
            if ((this.GetPreviewForSectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPreviewForSectionCompleted(this, new GetPreviewForSectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetCacheFolderPath", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        public string GetCacheFolderPath(string ObjectID, string CacheType) {
            // CacheType is passed as free text; no check against known values happens before
            // sending.
            object[] results = this.Invoke("GetCacheFolderPath", new object[] {
                        ObjectID,
                        CacheType});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetCacheFolderPathAsync(string ObjectID, string CacheType) {
            // Forwards with null userState.
            this.GetCacheFolderPathAsync(ObjectID, CacheType, null);
        }
        
        /// <remarks/>
        public void GetCacheFolderPathAsync(string ObjectID, string CacheType, object userState) {
            if ((this.GetCacheFolderPathOperationCompleted == null)) {
                this.GetCacheFolderPathOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCacheFolderPathOperationCompleted);
            }
            // Same two inputs in the same order as the blocking call.
            this.InvokeAsync("GetCacheFolderPath", new object[] {
                        ObjectID,
                        CacheType}, this.GetCacheFolderPathOperationCompleted, userState);
        }

        /// <summary>
        /// The folder path string reaches the caller only through GetCacheFolderPathCompleted.
        /// </summary>
        private void OnGetCacheFolderPathOperationCompleted(object arg) {
            if ((this.GetCacheFolderPathCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCacheFolderPathCompleted(this, new GetCacheFolderPathCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/ModifyArtworkForUpdatedTagElements", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ModifyArtworkForUpdatedTagElements(string FormatID, string ArtworkID, string ArtworkName) {
            // The inputs here run FormatID, ArtworkID, ArtworkName, whereas CreateArtwork_HTML
            // takes ArtworkID first; each array follows its own method's parameter order.
            object[] results = this.Invoke("ModifyArtworkForUpdatedTagElements", new object[] {
                        FormatID,
                        ArtworkID,
                        ArtworkName});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ModifyArtworkForUpdatedTagElementsAsync(string FormatID, string ArtworkID, string ArtworkName) {
            // Forwards the three strings in this method's order with a null userState.
            this.ModifyArtworkForUpdatedTagElementsAsync(FormatID, ArtworkID, ArtworkName, null);
        }
        
        /// <remarks/>
        public void ModifyArtworkForUpdatedTagElementsAsync(string FormatID, string ArtworkID, string ArtworkName, object userState) {
            if ((this.ModifyArtworkForUpdatedTagElementsOperationCompleted == null)) {
                this.ModifyArtworkForUpdatedTagElementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnModifyArtworkForUpdatedTagElementsOperationCompleted);
            }
            // The request order matches the blocking call: FormatID, ArtworkID, ArtworkName.
            this.InvokeAsync("ModifyArtworkForUpdatedTagElements", new object[] {
                        FormatID,
                        ArtworkID,
                        ArtworkName}, this.ModifyArtworkForUpdatedTagElementsOperationCompleted, userState);
        }

        /// <summary>
        /// Dropped silently when ModifyArtworkForUpdatedTagElementsCompleted has no handler.
        /// </summary>
        private void OnModifyArtworkForUpdatedTagElementsOperationCompleted(object arg) {
            if ((this.ModifyArtworkForUpdatedTagElementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ModifyArtworkForUpdatedTagElementsCompleted(this, new ModifyArtworkForUpdatedTagElementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateArtworksForMultipleAssetChanges", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateArtworksForMultipleAssetChanges(string AssetIDList, string JobType) {
            // AssetIDList is sent as one string exactly as given; no splitting or joining of IDs
            // happens on this side.
            object[] results = this.Invoke("UpdateArtworksForMultipleAssetChanges", new object[] {
                        AssetIDList,
                        JobType});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateArtworksForMultipleAssetChangesAsync(string AssetIDList, string JobType) {
            // Forwards with null userState.
            this.UpdateArtworksForMultipleAssetChangesAsync(AssetIDList, JobType, null);
        }
        
        /// <remarks/>
        public void UpdateArtworksForMultipleAssetChangesAsync(string AssetIDList, string JobType, object userState) {
            if ((this.UpdateArtworksForMultipleAssetChangesOperationCompleted == null)) {
                this.UpdateArtworksForMultipleAssetChangesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateArtworksForMultipleAssetChangesOperationCompleted);
            }
            // Both strings are sent in the blocking call's order.
            this.InvokeAsync("UpdateArtworksForMultipleAssetChanges", new object[] {
                        AssetIDList,
                        JobType}, this.UpdateArtworksForMultipleAssetChangesOperationCompleted, userState);
        }

        /// <summary>
        /// Errors from this bulk update reach the caller only through the Error of the event raised
        /// here.
        /// </summary>
        private void OnUpdateArtworksForMultipleAssetChangesOperationCompleted(object arg) {
            if ((this.UpdateArtworksForMultipleAssetChangesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateArtworksForMultipleAssetChangesCompleted(this, new UpdateArtworksForMultipleAssetChangesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same shape as the other completion callbacks: it receives the InvokeCompletedEventArgs
        /// from an InvokeAsync call and raises UpdateTEGEForArtworkAndStampMediaJobCompleted only
        /// when a handler is attached.
        /// </summary>
        private void OnUpdateTEGEForArtworkAndStampMediaJobOperationCompleted(object arg) {
            if ((this.UpdateTEGEForArtworkAndStampMediaJobCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are handed on unchanged in that event's
                // own args type.
                this.UpdateTEGEForArtworkAndStampMediaJobCompleted(this, new UpdateTEGEForArtworkAndStampMediaJobCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
