using System;
using System.IO;
using System.Xml;

namespace Welbeza.Services.Engines.DashboardEngine
{
    /// <summary>
    /// A user's personalization of one dashboard channel, kept as an OBJECTPERSONALIZATION
    /// document (CHANNELID attribute; CHANNEL_PERSONALIZATION, USER_CHANNEL_PERSONALIZATION and the
    /// channel's own settings) in the tenant folder:
    /// {Installed Path}{Tenant}\Personalization\Channels\{ChannelID}_{UserID}.xml.
    /// Methods return null on success, else error XML.
    /// </summary>
    public class Channel : ALBaseEngine
    {
        public Channel(ulong UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }

        private string GetPersonalizationPath(string ChannelID)
        {
            string strFolder = Path.Combine(ALCommon.GetTenantPath(TenantName), "Personalization", "Channels");
            Directory.CreateDirectory(strFolder);
            return Path.Combine(strFolder, ChannelID + "_" + UserID + ".xml");
        }

        /// <summary>
        /// The user's personalization of the channel; NewFlag tells that the user has none yet,
        /// and the document then holds an empty CHANNEL_PERSONALIZATION.
        /// </summary>
        public string GetChannelUserPersonalization(string ChannelID, string PersonalizationID, ref XmlDocument PersonalizationXMLDoc, ref bool NewFlag)
        {
            try
            {
                string strPath = GetPersonalizationPath(ChannelID);
                PersonalizationXMLDoc = new XmlDocument();
                PersonalizationXMLDoc.XmlResolver = null;
                NewFlag = !File.Exists(strPath);
                if (NewFlag)
                    PersonalizationXMLDoc.LoadXml("<OBJECTPERSONALIZATION CHANNELID=\"" + System.Security.SecurityElement.Escape(ChannelID) + "\"><CHANNEL_PERSONALIZATION /></OBJECTPERSONALIZATION>");
                else
                    PersonalizationXMLDoc.Load(strPath);
                return null;
            }
            catch (Exception ex)
            {
                return ALSolutionCommon.PrepareErrorXML(ex.Message);
            }
        }

        /// <summary>
        /// Stores the personalization contents for the user; on return the XML is the whole
        /// stored document.
        /// </summary>
        public string CreateChannelUserPersonalization(string ChannelID, ref string PersonalizationXML)
        {
            PersonalizationXML = "<OBJECTPERSONALIZATION CHANNELID=\"" + System.Security.SecurityElement.Escape(ChannelID) + "\">" + PersonalizationXML + "<USER_CHANNEL_PERSONALIZATION USERID=\"" + UserID + "\" /></OBJECTPERSONALIZATION>";
            return UpdateChannelUserPersonalization(ref PersonalizationXML);
        }

        /// <summary>
        /// Replaces the stored personalization with the document, which names its channel in
        /// CHANNELID.
        /// </summary>
        public string UpdateChannelUserPersonalization(ref string PersonalizationXML)
        {
            try
            {
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.LoadXml(PersonalizationXML);
                string strChannelID = objDoc.DocumentElement.GetAttribute("CHANNELID");
                if (string.IsNullOrEmpty(strChannelID))
                    return ALSolutionCommon.PrepareErrorXML("Personalization XML names no CHANNELID");
                objDoc.Save(GetPersonalizationPath(strChannelID));
                return null;
            }
            catch (Exception ex)
            {
                return ALSolutionCommon.PrepareErrorXML(ex.Message);
            }
        }
    }
}
