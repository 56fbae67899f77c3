namespace Welbeza.WebServices.ALDAMWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class ALDAMWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public void DynmaicRenderingAsync(string FilePath, int TargetHeight, int TargetWidth, int TargetDPI, string TargetFormat, bool UseLongest, string ActionListXML) {
            this.DynmaicRenderingAsync(FilePath, TargetHeight, TargetWidth, TargetDPI, TargetFormat, UseLongest, ActionListXML, null);
        }
        
        /// <remarks/>
        public void DynmaicRenderingAsync(string FilePath, int TargetHeight, int TargetWidth, int TargetDPI, string TargetFormat, bool UseLongest, string ActionListXML, object userState) {
            if ((this.DynmaicRenderingOperationCompleted == null)) {
                this.DynmaicRenderingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDynmaicRenderingOperationCompleted);
            }
            this.InvokeAsync("DynmaicRendering", new object[] {
                        FilePath,
                        TargetHeight,
                        TargetWidth,
                        TargetDPI,
                        TargetFormat,
                        UseLongest,
                        ActionListXML}, this.DynmaicRenderingOperationCompleted, userState);
        }
        
        private void OnDynmaicRenderingOperationCompleted(object arg) {
            if ((this.DynmaicRenderingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DynmaicRenderingCompleted(this, new DynmaicRenderingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GenerateLowResolutionFiles", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GenerateLowResolutionFiles(string HighResFileDetails, ref string generatedLowResFileDetails) {
            object[] results = this.Invoke("GenerateLowResolutionFiles", new object[] {
                        HighResFileDetails,
                        generatedLowResFileDetails});
            generatedLowResFileDetails = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GenerateLowResolutionFilesAsync(string HighResFileDetails, string generatedLowResFileDetails) {
            this.GenerateLowResolutionFilesAsync(HighResFileDetails, generatedLowResFileDetails, null);
        }
        
        /// <remarks/>
        public void GenerateLowResolutionFilesAsync(string HighResFileDetails, string generatedLowResFileDetails, object userState) {
            if ((this.GenerateLowResolutionFilesOperationCompleted == null)) {
                this.GenerateLowResolutionFilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateLowResolutionFilesOperationCompleted);
            }
            this.InvokeAsync("GenerateLowResolutionFiles", new object[] {
                        HighResFileDetails,
                        generatedLowResFileDetails}, this.GenerateLowResolutionFilesOperationCompleted, userState);
        }
        
        private void OnGenerateLowResolutionFilesOperationCompleted(object arg) {
            if ((this.GenerateLowResolutionFilesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateLowResolutionFilesCompleted(this, new GenerateLowResolutionFilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/DynmaicRenderingWithProcessingRules", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DynmaicRenderingWithProcessingRules(string FilePath, int TargetHeight, int TargetWidth, int TargetDPI, string TargetFormat, string ActionListXML, bool UseLongest, string ProcessingRules, out string RenderedFilePath) {
            object[] results = this.Invoke("DynmaicRenderingWithProcessingRules", new object[] {
                        FilePath,
                        TargetHeight,
                        TargetWidth,
                        TargetDPI,
                        TargetFormat,
                        ActionListXML,
                        UseLongest,
                        ProcessingRules});
            RenderedFilePath = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DynmaicRenderingWithProcessingRulesAsync(string FilePath, int TargetHeight, int TargetWidth, int TargetDPI, string TargetFormat, string ActionListXML, bool UseLongest, string ProcessingRules) {
            this.DynmaicRenderingWithProcessingRulesAsync(FilePath, TargetHeight, TargetWidth, TargetDPI, TargetFormat, ActionListXML, UseLongest, ProcessingRules, null);
        }
        
        /// <remarks/>
        public void DynmaicRenderingWithProcessingRulesAsync(string FilePath, int TargetHeight, int TargetWidth, int TargetDPI, string TargetFormat, string ActionListXML, bool UseLongest, string ProcessingRules, object userState) {
            if ((this.DynmaicRenderingWithProcessingRulesOperationCompleted == null)) {
                this.DynmaicRenderingWithProcessingRulesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDynmaicRenderingWithProcessingRulesOperationCompleted);
            }
            this.InvokeAsync("DynmaicRenderingWithProcessingRules", new object[] {
                        FilePath,
                        TargetHeight,
                        TargetWidth,
                        TargetDPI,
                        TargetFormat,
                        ActionListXML,
                        UseLongest,
                        ProcessingRules}, this.DynmaicRenderingWithProcessingRulesOperationCompleted, userState);
        }
        
        private void OnDynmaicRenderingWithProcessingRulesOperationCompleted(object arg) {
            if ((this.DynmaicRenderingWithProcessingRulesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DynmaicRenderingWithProcessingRulesCompleted(this, new DynmaicRenderingWithProcessingRulesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        // Check whether the service is a local web service on a port of 1024 or above.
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Welbeza.WebServices")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="Welbeza.WebServices", IsNullable=false)]
    public partial class ALServiceHeader : System.Web.Services.Protocols.SoapHeader {
        
        private ulong userIDField;
        
        private ulong sessionIDField;
        
        private string tenantNameField;
        
        private string languageField;
        
        private string solutionNameField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        public ulong UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        /// <remarks/>
        public ulong SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        /// <remarks/>
        public string TenantName {
            get {
                return this.tenantNameField;
            }
            set {
                this.tenantNameField = value;
            }
        }
        
        /// <remarks/>
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        /// <remarks/>
        public string SolutionName {
            get {
                return this.solutionNameField;
            }
            set {
                this.solutionNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
