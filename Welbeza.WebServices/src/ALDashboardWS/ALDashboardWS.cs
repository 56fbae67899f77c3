namespace Welbeza.WebServices.ALDashboardWS {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ALDashboardWSSoap", Namespace="Welbeza.WebServices")]
    public class ALDashboardWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private ALServiceHeader aLServiceHeaderValueField;
        
        private System.Threading.SendOrPostCallback CreateChannelOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateChannelOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteChannelOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateChannelUserPersonalizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateChannelUserPersonalizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteChannelUserPersonalizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCalendarTaskPanePersonalizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChannelUserPersonalizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreatePageOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePageOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePageOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateDashboardOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDashboardOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDashboardOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDashboardUserPersonalizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateDashboardOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateDashboardPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GenerateDashboardChannelOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsDashboardServiceActiveOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateAuthorizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback RevokeAuthorizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetObjectPrivilegesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public ALDashboardWS() {
            this.Url = global::Welbeza.WebServices.Properties.Settings.Default.CaltaLio_ALDashboardWS_ALDashboardWS;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public ALServiceHeader ALServiceHeaderValue {
            get {
                return this.aLServiceHeaderValueField;
            }
            set {
                this.aLServiceHeaderValueField = value;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event CreateChannelCompletedEventHandler CreateChannelCompleted;
        
        public event UpdateChannelCompletedEventHandler UpdateChannelCompleted;
        
        public event DeleteChannelCompletedEventHandler DeleteChannelCompleted;
        
        public event CreateChannelUserPersonalizationCompletedEventHandler CreateChannelUserPersonalizationCompleted;
        
        public event UpdateChannelUserPersonalizationCompletedEventHandler UpdateChannelUserPersonalizationCompleted;
        
        public event DeleteChannelUserPersonalizationCompletedEventHandler DeleteChannelUserPersonalizationCompleted;
        
        public event DeleteCalendarTaskPanePersonalizationCompletedEventHandler DeleteCalendarTaskPanePersonalizationCompleted;
        
        public event GetChannelUserPersonalizationCompletedEventHandler GetChannelUserPersonalizationCompleted;
        
        public event CreatePageCompletedEventHandler CreatePageCompleted;
        
        public event UpdatePageCompletedEventHandler UpdatePageCompleted;
        
        public event DeletePageCompletedEventHandler DeletePageCompleted;
        
        public event CreateDashboardCompletedEventHandler CreateDashboardCompleted;
        
        public event UpdateDashboardCompletedEventHandler UpdateDashboardCompleted;
        
        public event DeleteDashboardCompletedEventHandler DeleteDashboardCompleted;
        
        public event UpdateDashboardUserPersonalizationCompletedEventHandler UpdateDashboardUserPersonalizationCompleted;
        
        public event GenerateDashboardCompletedEventHandler GenerateDashboardCompleted;
        
        public event GenerateDashboardPageCompletedEventHandler GenerateDashboardPageCompleted;
        
        public event GenerateDashboardChannelCompletedEventHandler GenerateDashboardChannelCompleted;
        
        public event IsDashboardServiceActiveCompletedEventHandler IsDashboardServiceActiveCompleted;
        
        public event CreateAuthorizationCompletedEventHandler CreateAuthorizationCompleted;
        
        public event RevokeAuthorizationCompletedEventHandler RevokeAuthorizationCompleted;
        
        public event GetObjectPrivilegesCompletedEventHandler GetObjectPrivilegesCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateChannel", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateChannel(ref string ChannelXML) {
            object[] results = this.Invoke("CreateChannel", new object[] {
                        ChannelXML});
            ChannelXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void CreateChannelAsync(string ChannelXML) {
            this.CreateChannelAsync(ChannelXML, null);
        }
        
        public void CreateChannelAsync(string ChannelXML, object userState) {
            if ((this.CreateChannelOperationCompleted == null)) {
                this.CreateChannelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateChannelOperationCompleted);
            }
            this.InvokeAsync("CreateChannel", new object[] {
                        ChannelXML}, this.CreateChannelOperationCompleted, userState);
        }
        
        private void OnCreateChannelOperationCompleted(object arg) {
            if ((this.CreateChannelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateChannelCompleted(this, new CreateChannelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateChannel", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateChannel(ref string ChannelXML) {
            object[] results = this.Invoke("UpdateChannel", new object[] {
                        ChannelXML});
            ChannelXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateChannelAsync(string ChannelXML) {
            this.UpdateChannelAsync(ChannelXML, null);
        }
        
        public void UpdateChannelAsync(string ChannelXML, object userState) {
            if ((this.UpdateChannelOperationCompleted == null)) {
                this.UpdateChannelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateChannelOperationCompleted);
            }
            this.InvokeAsync("UpdateChannel", new object[] {
                        ChannelXML}, this.UpdateChannelOperationCompleted, userState);
        }
        
        private void OnUpdateChannelOperationCompleted(object arg) {
            if ((this.UpdateChannelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateChannelCompleted(this, new UpdateChannelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteChannel", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteChannel(ref string ChannelXML) {
            object[] results = this.Invoke("DeleteChannel", new object[] {
                        ChannelXML});
            ChannelXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteChannelAsync(string ChannelXML) {
            this.DeleteChannelAsync(ChannelXML, null);
        }
        
        public void DeleteChannelAsync(string ChannelXML, object userState) {
            if ((this.DeleteChannelOperationCompleted == null)) {
                this.DeleteChannelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteChannelOperationCompleted);
            }
            this.InvokeAsync("DeleteChannel", new object[] {
                        ChannelXML}, this.DeleteChannelOperationCompleted, userState);
        }
        
        private void OnDeleteChannelOperationCompleted(object arg) {
            if ((this.DeleteChannelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteChannelCompleted(this, new DeleteChannelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateChannelUserPersonalization", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateChannelUserPersonalization(string ChannelID, ref string ChannelPersonalizationXML) {
            object[] results = this.Invoke("CreateChannelUserPersonalization", new object[] {
                        ChannelID,
                        ChannelPersonalizationXML});
            ChannelPersonalizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void CreateChannelUserPersonalizationAsync(string ChannelID, string ChannelPersonalizationXML) {
            this.CreateChannelUserPersonalizationAsync(ChannelID, ChannelPersonalizationXML, null);
        }
        
        public void CreateChannelUserPersonalizationAsync(string ChannelID, string ChannelPersonalizationXML, object userState) {
            if ((this.CreateChannelUserPersonalizationOperationCompleted == null)) {
                this.CreateChannelUserPersonalizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateChannelUserPersonalizationOperationCompleted);
            }
            this.InvokeAsync("CreateChannelUserPersonalization", new object[] {
                        ChannelID,
                        ChannelPersonalizationXML}, this.CreateChannelUserPersonalizationOperationCompleted, userState);
        }
        
        private void OnCreateChannelUserPersonalizationOperationCompleted(object arg) {
            if ((this.CreateChannelUserPersonalizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateChannelUserPersonalizationCompleted(this, new CreateChannelUserPersonalizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateChannelUserPersonalization", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateChannelUserPersonalization(ref string ChannelPersonalizationXML) {
            object[] results = this.Invoke("UpdateChannelUserPersonalization", new object[] {
                        ChannelPersonalizationXML});
            ChannelPersonalizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateChannelUserPersonalizationAsync(string ChannelPersonalizationXML) {
            this.UpdateChannelUserPersonalizationAsync(ChannelPersonalizationXML, null);
        }
        
        public void UpdateChannelUserPersonalizationAsync(string ChannelPersonalizationXML, object userState) {
            if ((this.UpdateChannelUserPersonalizationOperationCompleted == null)) {
                this.UpdateChannelUserPersonalizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateChannelUserPersonalizationOperationCompleted);
            }
            this.InvokeAsync("UpdateChannelUserPersonalization", new object[] {
                        ChannelPersonalizationXML}, this.UpdateChannelUserPersonalizationOperationCompleted, userState);
        }
        
        private void OnUpdateChannelUserPersonalizationOperationCompleted(object arg) {
            if ((this.UpdateChannelUserPersonalizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateChannelUserPersonalizationCompleted(this, new UpdateChannelUserPersonalizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteChannelUserPersonalization", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteChannelUserPersonalization(ref string ChannelPersonalizationXML) {
            object[] results = this.Invoke("DeleteChannelUserPersonalization", new object[] {
                        ChannelPersonalizationXML});
            ChannelPersonalizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteChannelUserPersonalizationAsync(string ChannelPersonalizationXML) {
            this.DeleteChannelUserPersonalizationAsync(ChannelPersonalizationXML, null);
        }
        
        public void DeleteChannelUserPersonalizationAsync(string ChannelPersonalizationXML, object userState) {
            if ((this.DeleteChannelUserPersonalizationOperationCompleted == null)) {
                this.DeleteChannelUserPersonalizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteChannelUserPersonalizationOperationCompleted);
            }
            this.InvokeAsync("DeleteChannelUserPersonalization", new object[] {
                        ChannelPersonalizationXML}, this.DeleteChannelUserPersonalizationOperationCompleted, userState);
        }
        
        private void OnDeleteChannelUserPersonalizationOperationCompleted(object arg) {
            if ((this.DeleteChannelUserPersonalizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteChannelUserPersonalizationCompleted(this, new DeleteChannelUserPersonalizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteCalendarTaskPanePersonalization", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteCalendarTaskPanePersonalization(string CalendarPersonalizationID) {
            object[] results = this.Invoke("DeleteCalendarTaskPanePersonalization", new object[] {
                        CalendarPersonalizationID});
            return ((string)(results[0]));
        }
        
        public void DeleteCalendarTaskPanePersonalizationAsync(string CalendarPersonalizationID) {
            this.DeleteCalendarTaskPanePersonalizationAsync(CalendarPersonalizationID, null);
        }
        
        public void DeleteCalendarTaskPanePersonalizationAsync(string CalendarPersonalizationID, object userState) {
            if ((this.DeleteCalendarTaskPanePersonalizationOperationCompleted == null)) {
                this.DeleteCalendarTaskPanePersonalizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteCalendarTaskPanePersonalizationOperationCompleted);
            }
            this.InvokeAsync("DeleteCalendarTaskPanePersonalization", new object[] {
                        CalendarPersonalizationID}, this.DeleteCalendarTaskPanePersonalizationOperationCompleted, userState);
        }
        
        private void OnDeleteCalendarTaskPanePersonalizationOperationCompleted(object arg) {
            if ((this.DeleteCalendarTaskPanePersonalizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCalendarTaskPanePersonalizationCompleted(this, new DeleteCalendarTaskPanePersonalizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetChannelUserPersonalization", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetChannelUserPersonalization(string ChannelID, out string ChannelUserPersonalizationXml, out bool IsDefaultDefinition) {
            object[] results = this.Invoke("GetChannelUserPersonalization", new object[] {
                        ChannelID});
            ChannelUserPersonalizationXml = ((string)(results[1]));
            IsDefaultDefinition = ((bool)(results[2]));
            return ((string)(results[0]));
        }
        
        public void GetChannelUserPersonalizationAsync(string ChannelID) {
            this.GetChannelUserPersonalizationAsync(ChannelID, null);
        }
        
        public void GetChannelUserPersonalizationAsync(string ChannelID, object userState) {
            if ((this.GetChannelUserPersonalizationOperationCompleted == null)) {
                this.GetChannelUserPersonalizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetChannelUserPersonalizationOperationCompleted);
            }
            this.InvokeAsync("GetChannelUserPersonalization", new object[] {
                        ChannelID}, this.GetChannelUserPersonalizationOperationCompleted, userState);
        }
        
        private void OnGetChannelUserPersonalizationOperationCompleted(object arg) {
            if ((this.GetChannelUserPersonalizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetChannelUserPersonalizationCompleted(this, new GetChannelUserPersonalizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreatePage", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreatePage(ref string PageXML) {
            object[] results = this.Invoke("CreatePage", new object[] {
                        PageXML});
            PageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void CreatePageAsync(string PageXML) {
            this.CreatePageAsync(PageXML, null);
        }
        
        public void CreatePageAsync(string PageXML, object userState) {
            if ((this.CreatePageOperationCompleted == null)) {
                this.CreatePageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreatePageOperationCompleted);
            }
            this.InvokeAsync("CreatePage", new object[] {
                        PageXML}, this.CreatePageOperationCompleted, userState);
        }
        
        private void OnCreatePageOperationCompleted(object arg) {
            if ((this.CreatePageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreatePageCompleted(this, new CreatePageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdatePage", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdatePage(ref string PageXML) {
            object[] results = this.Invoke("UpdatePage", new object[] {
                        PageXML});
            PageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdatePageAsync(string PageXML) {
            this.UpdatePageAsync(PageXML, null);
        }
        
        public void UpdatePageAsync(string PageXML, object userState) {
            if ((this.UpdatePageOperationCompleted == null)) {
                this.UpdatePageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdatePageOperationCompleted);
            }
            this.InvokeAsync("UpdatePage", new object[] {
                        PageXML}, this.UpdatePageOperationCompleted, userState);
        }
        
        private void OnUpdatePageOperationCompleted(object arg) {
            if ((this.UpdatePageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdatePageCompleted(this, new UpdatePageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeletePage", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeletePage(ref string PageXML) {
            object[] results = this.Invoke("DeletePage", new object[] {
                        PageXML});
            PageXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeletePageAsync(string PageXML) {
            this.DeletePageAsync(PageXML, null);
        }
        
        public void DeletePageAsync(string PageXML, object userState) {
            if ((this.DeletePageOperationCompleted == null)) {
                this.DeletePageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePageOperationCompleted);
            }
            this.InvokeAsync("DeletePage", new object[] {
                        PageXML}, this.DeletePageOperationCompleted, userState);
        }
        
        private void OnDeletePageOperationCompleted(object arg) {
            if ((this.DeletePageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeletePageCompleted(this, new DeletePageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateDashboard", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateDashboard(ref string DashboardXML) {
            object[] results = this.Invoke("CreateDashboard", new object[] {
                        DashboardXML});
            DashboardXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void CreateDashboardAsync(string DashboardXML) {
            this.CreateDashboardAsync(DashboardXML, null);
        }
        
        public void CreateDashboardAsync(string DashboardXML, object userState) {
            if ((this.CreateDashboardOperationCompleted == null)) {
                this.CreateDashboardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateDashboardOperationCompleted);
            }
            this.InvokeAsync("CreateDashboard", new object[] {
                        DashboardXML}, this.CreateDashboardOperationCompleted, userState);
        }
        
        private void OnCreateDashboardOperationCompleted(object arg) {
            if ((this.CreateDashboardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateDashboardCompleted(this, new CreateDashboardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateDashboard", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateDashboard(ref string DashboardXML) {
            object[] results = this.Invoke("UpdateDashboard", new object[] {
                        DashboardXML});
            DashboardXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateDashboardAsync(string DashboardXML) {
            this.UpdateDashboardAsync(DashboardXML, null);
        }
        
        public void UpdateDashboardAsync(string DashboardXML, object userState) {
            if ((this.UpdateDashboardOperationCompleted == null)) {
                this.UpdateDashboardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDashboardOperationCompleted);
            }
            this.InvokeAsync("UpdateDashboard", new object[] {
                        DashboardXML}, this.UpdateDashboardOperationCompleted, userState);
        }
        
        private void OnUpdateDashboardOperationCompleted(object arg) {
            if ((this.UpdateDashboardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDashboardCompleted(this, new UpdateDashboardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DeleteDashboard", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteDashboard(ref string DashboardXML) {
            object[] results = this.Invoke("DeleteDashboard", new object[] {
                        DashboardXML});
            DashboardXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void DeleteDashboardAsync(string DashboardXML) {
            this.DeleteDashboardAsync(DashboardXML, null);
        }
        
        public void DeleteDashboardAsync(string DashboardXML, object userState) {
            if ((this.DeleteDashboardOperationCompleted == null)) {
                this.DeleteDashboardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteDashboardOperationCompleted);
            }
            this.InvokeAsync("DeleteDashboard", new object[] {
                        DashboardXML}, this.DeleteDashboardOperationCompleted, userState);
        }
        
        private void OnDeleteDashboardOperationCompleted(object arg) {
            if ((this.DeleteDashboardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteDashboardCompleted(this, new DeleteDashboardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateDashboardUserPersonalization", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateDashboardUserPersonalization(ref string UserDashboardPersonalizationXML) {
            object[] results = this.Invoke("UpdateDashboardUserPersonalization", new object[] {
                        UserDashboardPersonalizationXML});
            UserDashboardPersonalizationXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void UpdateDashboardUserPersonalizationAsync(string UserDashboardPersonalizationXML) {
            this.UpdateDashboardUserPersonalizationAsync(UserDashboardPersonalizationXML, null);
        }
        
        public void UpdateDashboardUserPersonalizationAsync(string UserDashboardPersonalizationXML, object userState) {
            if ((this.UpdateDashboardUserPersonalizationOperationCompleted == null)) {
                this.UpdateDashboardUserPersonalizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDashboardUserPersonalizationOperationCompleted);
            }
            this.InvokeAsync("UpdateDashboardUserPersonalization", new object[] {
                        UserDashboardPersonalizationXML}, this.UpdateDashboardUserPersonalizationOperationCompleted, userState);
        }
        
        private void OnUpdateDashboardUserPersonalizationOperationCompleted(object arg) {
            if ((this.UpdateDashboardUserPersonalizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateDashboardUserPersonalizationCompleted(this, new UpdateDashboardUserPersonalizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GenerateDashboard", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateDashboard(string DashboardName, string PageToGenerate, string AdditionalInfo, string AppThemeName, string CultureName, ref string DashboardHTML, out string DashboardID) {
            object[] results = this.Invoke("GenerateDashboard", new object[] {
                        DashboardName,
                        PageToGenerate,
                        AdditionalInfo,
                        AppThemeName,
                        CultureName,
                        DashboardHTML});
            DashboardHTML = ((string)(results[1]));
            DashboardID = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void GenerateDashboardAsync(string DashboardName, string PageToGenerate, string AdditionalInfo, string AppThemeName, string CultureName, string DashboardHTML) {
            this.GenerateDashboardAsync(DashboardName, PageToGenerate, AdditionalInfo, AppThemeName, CultureName, DashboardHTML, null);
        }
        
        public void GenerateDashboardAsync(string DashboardName, string PageToGenerate, string AdditionalInfo, string AppThemeName, string CultureName, string DashboardHTML, object userState) {
            if ((this.GenerateDashboardOperationCompleted == null)) {
                this.GenerateDashboardOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateDashboardOperationCompleted);
            }
            this.InvokeAsync("GenerateDashboard", new object[] {
                        DashboardName,
                        PageToGenerate,
                        AdditionalInfo,
                        AppThemeName,
                        CultureName,
                        DashboardHTML}, this.GenerateDashboardOperationCompleted, userState);
        }
        
        private void OnGenerateDashboardOperationCompleted(object arg) {
            if ((this.GenerateDashboardCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateDashboardCompleted(this, new GenerateDashboardCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GenerateDashboardPage", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateDashboardPage(string DashboardID, string PageID, string AdditionalInfo, string AppThemeName, string CultureName, ref string PageHTML, out string PageName) {
            object[] results = this.Invoke("GenerateDashboardPage", new object[] {
                        DashboardID,
                        PageID,
                        AdditionalInfo,
                        AppThemeName,
                        CultureName,
                        PageHTML});
            PageHTML = ((string)(results[1]));
            PageName = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void GenerateDashboardPageAsync(string DashboardID, string PageID, string AdditionalInfo, string AppThemeName, string CultureName, string PageHTML) {
            this.GenerateDashboardPageAsync(DashboardID, PageID, AdditionalInfo, AppThemeName, CultureName, PageHTML, null);
        }
        
        public void GenerateDashboardPageAsync(string DashboardID, string PageID, string AdditionalInfo, string AppThemeName, string CultureName, string PageHTML, object userState) {
            if ((this.GenerateDashboardPageOperationCompleted == null)) {
                this.GenerateDashboardPageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateDashboardPageOperationCompleted);
            }
            this.InvokeAsync("GenerateDashboardPage", new object[] {
                        DashboardID,
                        PageID,
                        AdditionalInfo,
                        AppThemeName,
                        CultureName,
                        PageHTML}, this.GenerateDashboardPageOperationCompleted, userState);
        }
        
        private void OnGenerateDashboardPageOperationCompleted(object arg) {
            if ((this.GenerateDashboardPageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateDashboardPageCompleted(this, new GenerateDashboardPageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GenerateDashboardChannel", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateDashboardChannel(string DashboardID, string PageID, string ChannelID, string AdditionalInfo, string AppThemeName, string CultureName, bool DoExplicitGenerate, ref string ChannelHTML, out string ChannelName) {
            object[] results = this.Invoke("GenerateDashboardChannel", new object[] {
                        DashboardID,
                        PageID,
                        ChannelID,
                        AdditionalInfo,
                        AppThemeName,
                        CultureName,
                        DoExplicitGenerate,
                        ChannelHTML});
            ChannelHTML = ((string)(results[1]));
            ChannelName = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void GenerateDashboardChannelAsync(string DashboardID, string PageID, string ChannelID, string AdditionalInfo, string AppThemeName, string CultureName, bool DoExplicitGenerate, string ChannelHTML) {
            this.GenerateDashboardChannelAsync(DashboardID, PageID, ChannelID, AdditionalInfo, AppThemeName, CultureName, DoExplicitGenerate, ChannelHTML, null);
        }
        
        public void GenerateDashboardChannelAsync(string DashboardID, string PageID, string ChannelID, string AdditionalInfo, string AppThemeName, string CultureName, bool DoExplicitGenerate, string ChannelHTML, object userState) {
            if ((this.GenerateDashboardChannelOperationCompleted == null)) {
                this.GenerateDashboardChannelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateDashboardChannelOperationCompleted);
            }
            this.InvokeAsync("GenerateDashboardChannel", new object[] {
                        DashboardID,
                        PageID,
                        ChannelID,
                        AdditionalInfo,
                        AppThemeName,
                        CultureName,
                        DoExplicitGenerate,
                        ChannelHTML}, this.GenerateDashboardChannelOperationCompleted, userState);
        }
        
        private void OnGenerateDashboardChannelOperationCompleted(object arg) {
            if ((this.GenerateDashboardChannelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateDashboardChannelCompleted(this, new GenerateDashboardChannelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/IsDashboardServiceActive", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string IsDashboardServiceActive(out bool IsActive) {
            object[] results = this.Invoke("IsDashboardServiceActive", new object[0]);
            IsActive = ((bool)(results[1]));
            return ((string)(results[0]));
        }
        
        public void IsDashboardServiceActiveAsync() {
            this.IsDashboardServiceActiveAsync(null);
        }
        
        public void IsDashboardServiceActiveAsync(object userState) {
            if ((this.IsDashboardServiceActiveOperationCompleted == null)) {
                this.IsDashboardServiceActiveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsDashboardServiceActiveOperationCompleted);
            }
            this.InvokeAsync("IsDashboardServiceActive", new object[0], this.IsDashboardServiceActiveOperationCompleted, userState);
        }
        
        private void OnIsDashboardServiceActiveOperationCompleted(object arg) {
            if ((this.IsDashboardServiceActiveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsDashboardServiceActiveCompleted(this, new IsDashboardServiceActiveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateAuthorization", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateAuthorization(ref string InputXml, string EntityTypeName) {
            object[] results = this.Invoke("CreateAuthorization", new object[] {
                        InputXml,
                        EntityTypeName});
            InputXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void CreateAuthorizationAsync(string InputXml, string EntityTypeName) {
            this.CreateAuthorizationAsync(InputXml, EntityTypeName, null);
        }
        
        public void CreateAuthorizationAsync(string InputXml, string EntityTypeName, object userState) {
            if ((this.CreateAuthorizationOperationCompleted == null)) {
                this.CreateAuthorizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateAuthorizationOperationCompleted);
            }
            this.InvokeAsync("CreateAuthorization", new object[] {
                        InputXml,
                        EntityTypeName}, this.CreateAuthorizationOperationCompleted, userState);
        }
        
        private void OnCreateAuthorizationOperationCompleted(object arg) {
            if ((this.CreateAuthorizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateAuthorizationCompleted(this, new CreateAuthorizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/RevokeAuthorization", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RevokeAuthorization(ref string InputXml, string EntityTypeName) {
            object[] results = this.Invoke("RevokeAuthorization", new object[] {
                        InputXml,
                        EntityTypeName});
            InputXml = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        public void RevokeAuthorizationAsync(string InputXml, string EntityTypeName) {
            this.RevokeAuthorizationAsync(InputXml, EntityTypeName, null);
        }
        
        public void RevokeAuthorizationAsync(string InputXml, string EntityTypeName, object userState) {
            if ((this.RevokeAuthorizationOperationCompleted == null)) {
                this.RevokeAuthorizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRevokeAuthorizationOperationCompleted);
            }
            this.InvokeAsync("RevokeAuthorization", new object[] {
                        InputXml,
                        EntityTypeName}, this.RevokeAuthorizationOperationCompleted, userState);
        }
        
        private void OnRevokeAuthorizationOperationCompleted(object arg) {
            if ((this.RevokeAuthorizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RevokeAuthorizationCompleted(this, new RevokeAuthorizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetObjectPrivileges", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetObjectPrivileges(ref string ObjectIDInputXml, out string OutputXml) {
            object[] results = this.Invoke("GetObjectPrivileges", new object[] {
                        ObjectIDInputXml});
            ObjectIDInputXml = ((string)(results[1]));
            OutputXml = ((string)(results[2]));
            return ((string)(results[0]));
        }
        
        public void GetObjectPrivilegesAsync(string ObjectIDInputXml) {
            this.GetObjectPrivilegesAsync(ObjectIDInputXml, null);
        }
        
        public void GetObjectPrivilegesAsync(string ObjectIDInputXml, object userState) {
            if ((this.GetObjectPrivilegesOperationCompleted == null)) {
                this.GetObjectPrivilegesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetObjectPrivilegesOperationCompleted);
            }
            this.InvokeAsync("GetObjectPrivileges", new object[] {
                        ObjectIDInputXml}, this.GetObjectPrivilegesOperationCompleted, userState);
        }
        
        private void OnGetObjectPrivilegesOperationCompleted(object arg) {
            if ((this.GetObjectPrivilegesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetObjectPrivilegesCompleted(this, new GetObjectPrivilegesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
