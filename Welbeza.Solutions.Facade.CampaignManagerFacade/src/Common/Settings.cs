/*
 * Builds Campaign Manager web service addresses from per-tenant configuration XML and reads the
 * query timeout from application settings. GetCampaignManagerWebserviceUrl loads the
 * CAMPAIGNMANAGERSETTINGS node of the tenant file. It keeps the protocol, host and virtual
 * directory in static fields for the most recently loaded tenant and joins them with the .asmx
 * page chosen by ServiceName. Calls are synchronized because every caller shares those static
 * fields.
 */
namespace Welbeza.Solutions.Facade.CampaignManagerFacade.Common
{
    using System;
    using System.Configuration;
    using System.Runtime.CompilerServices;
    using System.Xml;

    internal class Settings
    {
        // Fields
        private static string CampaignManagerWebserviceUrl;
        private static string Protocol;
        private static string WebServiceIP;
        private static string VirtualDirName;
        private static string CacheTenantName;

        /// <summary>
        /// Read on every access: a missing key gives 60, and a non-numeric value makes
        /// Convert.ToInt32 throw a FormatException.
        /// </summary>
        public static int QueryTimeOut
        {
            get
            {
                if (ConfigurationManager.AppSettings["CampaignManagerQueryTimeout"] != null)
                {
                    return Convert.ToInt32(ConfigurationManager.AppSettings["CampaignManagerQueryTimeout"]);
                }
                return 60;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static string GetCampaignManagerWebserviceUrl(string TenantName, ServiceName ServiceName)
        {
            string tenantXMLPath = null;
            XmlDocument document = null;
            XmlNode node = null;
            try
            {
                // Only one tenant is cached. A different tenant clears every part first, so a
                // failed load cannot leave the previous tenant's values in place.
                if (CacheTenantName != TenantName)
                {
                    CacheTenantName = null;
                    Protocol = null;
                    WebServiceIP = null;
                    VirtualDirName = null;
                    tenantXMLPath = ALCommon.GetTenantXMLPath(TenantName);
                    document = new XmlDocument();
                    document.Load(tenantXMLPath);
                    // If this node is missing, node is null and the next line throws; the catch
                    // turns that into the settings error.
                    node = document.SelectSingleNode("CONFIGURATION/CAMPAIGNMANAGERSETTINGS");
                    if (node.SelectSingleNode("PROTOCOL") != null)
                    {
                        Protocol = node.SelectSingleNode("PROTOCOL").InnerText.Trim();
                    }
                    if (node.SelectSingleNode("WEBSERIVCEIP") != null)
                    {
                        WebServiceIP = node.SelectSingleNode("WEBSERIVCEIP").InnerText.Trim();
                    }
                    if (node.SelectSingleNode("WEBSERIVCENAME") != null)
                    {
                        VirtualDirName = node.SelectSingleNode("WEBSERIVCENAME").InnerText.Trim();
                    }
                    if ((string.IsNullOrEmpty(Protocol) || string.IsNullOrEmpty(WebServiceIP)) || string.IsNullOrEmpty(VirtualDirName))
                    {
                        throw new Exception("Campaign Manager Seetings not defined in the system");
                    }
                    // Recorded only after validation, so a tenant whose settings failed is
                    // reloaded on its next call.
                    CacheTenantName = TenantName;
                }
                switch (ServiceName)
                {
                    case ServiceName.CognitoWebService:
                        CampaignManagerWebserviceUrl = Protocol + "://" + WebServiceIP + "/" + VirtualDirName + "/ALICMService.asmx";
                        break;

                    case ServiceName.CognitoMTOMService:
                        CampaignManagerWebserviceUrl = Protocol + "://" + WebServiceIP + "/" + VirtualDirName + "/ALMTOMWS.asmx";
                        break;
                }
            }
            catch (Exception)
            {
                // Every failure, from an unreadable file to absent elements, surfaces as this one
                // message, and the original exception is not attached.
                throw new Exception("Campaign Manager Seetings not defined in the system");
            }
            return CampaignManagerWebserviceUrl;
        }

        public enum ServiceName
        {
            CognitoWebService = 0,
            CognitoMTOMService = 1
        }
    }
}
