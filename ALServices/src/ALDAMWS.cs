/*
 * Exposes SOAP web methods that each build a new engine object from the fields of the incoming
 * service header and pass the call straight on, returning the engine's string result. XML travels
 * in out and ref string parameters; ref ones go both ways, so the engine's version of the XML
 * reaches the client. No state is kept between calls besides the header field that ASP.NET fills
 * for each request.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;
using Welbeza.Services.Engines.DAMEngine;

namespace ALServices
{
    /// <summary>
    /// ALDAMWS.asmx: the DAM operations the Cataloger calls, handed on to the DAM engine:
    /// file watchers, file formats and XMP facet configuration of the tenants, catalog jobs, digital
    /// assets and job errors. The ALServiceHeader gives the engine's session, user, language and
    /// tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALDAMWS : WebService
    {
        /// <summary>
        /// Filled by ASP.NET from the SOAP header for each method whose SoapHeader attribute names
        /// this field, so the name string must match and the field must stay public.
        /// </summary>
        public ALServiceHeader ALServiceHeaderValue;

        /// <summary>
        /// Shared by the five catalog-job methods, so each call gets a fresh engine bound to the
        /// caller's session, user, language and tenant.
        /// </summary>
        private CatalogJob CatalogJobEngine()
        {
            // Assumes the header was sent, since its fields are read without a null check.
            ALServiceHeader H = ALServiceHeaderValue;
            return new CatalogJob(H.SessionID, H.UserID, H.Language, H.TenantName);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetAllFileWatcherMountPoints(out string MountPointsXML)
        {
            return CatalogJobEngine().GetAllFileWatcherMountPoints(out MountPointsXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetTenantwiseXMPFacetConfigXML(out string XMPFacetConfigXML)
        {
            return CatalogJobEngine().GetTenantwiseXMPFacetConfigXML(out XMPFacetConfigXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetAllFileFormats(out string FileFormatsXML)
        {
            return CatalogJobEngine().GetAllFileFormats(out FileFormatsXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetUnProcessedJobs(out string CatalogJobsXML)
        {
            return CatalogJobEngine().GetUnProcessedJobs(out CatalogJobsXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string UpdateCatalogJob(string CatalogJobXML)
        {
            return CatalogJobEngine().UpdateCatalogJob(CatalogJobXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string CreateDigitalAsset(bool EnableVersioning, ref string DigitalAssetXML)
        {
            ALServiceHeader H = ALServiceHeaderValue;
            // Takes the same header fields as the helper but builds a DigitalAsset engine, and the
            // XML is ref so the engine's changes return to the client.
            return new DigitalAsset(H.SessionID, H.UserID, H.Language, H.TenantName).CreateDigitalAsset(EnableVersioning, ref DigitalAssetXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string LogError(ref string LogErrorXML)
        {
            ALServiceHeader H = ALServiceHeaderValue;
            // Unlike the other engines, error logging is given no session ID.
            return new CommonFunctions(H.UserID, H.Language, H.TenantName).LogError(ref LogErrorXML);
        }
    }
}
