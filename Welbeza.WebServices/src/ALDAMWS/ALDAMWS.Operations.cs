namespace Welbeza.WebServices.ALDAMWS {
    
    
    public partial class ALDAMWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateDigitalAsset", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateDigitalAsset(bool EnableVersioning, ref string DigitalAssetXML) {
            object[] results = this.Invoke("CreateDigitalAsset", new object[] {
                        EnableVersioning,
                        DigitalAssetXML});
            DigitalAssetXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/CreateSectionsOnPath", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateSectionsOnPath(string SectionPath, out ulong SectionID) {
            object[] results = this.Invoke("CreateSectionsOnPath", new object[] {
                        SectionPath});
            SectionID = ((ulong)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllFileFormats", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllFileFormats(out string FileFormatsXML) {
            object[] results = this.Invoke("GetAllFileFormats", new object[0]);
            FileFormatsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetAllFileWatcherMountPoints", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAllFileWatcherMountPoints(out string MountPointsXML) {
            object[] results = this.Invoke("GetAllFileWatcherMountPoints", new object[0]);
            MountPointsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetTenantwiseXMPFacetConfigXML", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTenantwiseXMPFacetConfigXML(out string XMPFacetConfigXML) {
            object[] results = this.Invoke("GetTenantwiseXMPFacetConfigXML", new object[0]);
            XMPFacetConfigXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/GetUnProcessedJobs", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUnProcessedJobs(out string CatalogJobsXML) {
            object[] results = this.Invoke("GetUnProcessedJobs", new object[0]);
            CatalogJobsXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/LogError", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LogError(ref string LogErrorXML) {
            object[] results = this.Invoke("LogError", new object[] {
                        LogErrorXML});
            LogErrorXML = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("ALServiceHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("Welbeza.WebServices/UpdateCatalogJob", RequestNamespace="Welbeza.WebServices", ResponseNamespace="Welbeza.WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateCatalogJob(string CatalogJobXML) {
            object[] results = this.Invoke("UpdateCatalogJob", new object[] {
                        CatalogJobXML});
            return ((string)(results[0]));
        }
    }
}
