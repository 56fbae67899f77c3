using System;
using System.Text;
using System.Xml;
using Welbeza.Services.Engines;

namespace Welbeza.Services.Plugins.PluginManger
{
    /// <summary>
    /// The media plug-in manager (the type DynamicRendering loads by name from "PluginManager"):
    /// it holds the caller's user, session, language and tenant and whether the tenant's media
    /// server is used, for the plug-ins it runs. Only the members callers use are here.
    /// </summary>
    public class MangerPlugns
    {
        public ulong UserID;
        public ulong SessionID;
        public string Language;
        public string TenantName;
        public bool UseMediaServer;

        public MangerPlugns(ulong UserID, ulong SessionID, string Language, string TenantName, bool UseMediaServer)
        {
            this.UserID = UserID;
            this.SessionID = SessionID;
            this.Language = Language;
            this.TenantName = TenantName;
            this.UseMediaServer = UseMediaServer;
        }

        /// <summary>
        /// Hands a rendering request (the file attributes of the generator) on to the DAM media
        /// processor through MediaRequestRouter: the processor is the APPLICATION whose TYPE is the
        /// APPLICATIONTYPE in ExtraInformation. The generator runs in the media processor, not
        /// here. Returns null (or empty) when the request is queued, or error XML.
        /// </summary>
        public string InvokeMediaProcessor(string GeneratorName, int ThreadTimeOut, bool IsGeneratorTypeNET, string SourceFileExtension,
            string SourceFilePath, string DataForkName, string DestinationFilePath, string TargetFormat, string DestGenerationType,
            int TargetHeight, int TargetWidth, int DestDepth, int TargetDPI, int DestQuality, string ActualFileName, string ExtraInformation)
        {
            MediaRequestRouter RouterObj;
            StringBuilder InputXML;
            XmlDocument ExtraInformationDoc;
            XmlNode ApplicationTypeNode = null;

            try
            {
                if (!String.IsNullOrEmpty(ExtraInformation))
                {
                    ExtraInformationDoc = new XmlDocument();
                    ExtraInformationDoc.XmlResolver = null;
                    ExtraInformationDoc.LoadXml(ExtraInformation);
                    ApplicationTypeNode = ExtraInformationDoc.SelectSingleNode("EXTRAINFORMATION/APPLICATIONTYPE");
                }

                InputXML = new StringBuilder();
                InputXML.AppendFormat("<FILEATTRIBUTES><GENERATOR>{0}</GENERATOR><ISGENERATORTYPENET>{1}</ISGENERATORTYPENET><THREADTIMEOUT>{2}</THREADTIMEOUT><USEMEDIASERVER>{3}</USEMEDIASERVER>",
                    Escape(GeneratorName), IsGeneratorTypeNET, ThreadTimeOut, UseMediaServer);
                InputXML.AppendFormat("<SOURCEFILEEXTENSION>{0}</SOURCEFILEEXTENSION><CURRENTFILENAME>{1}</CURRENTFILENAME><DATAFORKNAME>{2}</DATAFORKNAME><ACTUALFILENAME>{3}</ACTUALFILENAME>",
                    Escape(SourceFileExtension), Escape(SourceFilePath), Escape(DataForkName), Escape(ActualFileName));
                InputXML.AppendFormat("<DSTNAME>{0}</DSTNAME><DSTFORMAT>{1}</DSTFORMAT><DSTGENERATIONTYPE>{2}</DSTGENERATIONTYPE>",
                    Escape(DestinationFilePath), Escape(TargetFormat), Escape(DestGenerationType));
                InputXML.AppendFormat("<DSTHEIGHT>{0}</DSTHEIGHT><DSTWIDTH>{1}</DSTWIDTH><DSTDEPTH>{2}</DSTDEPTH><DSTDPI>{3}</DSTDPI><DSTQUALITY>{4}</DSTQUALITY></FILEATTRIBUTES>",
                    TargetHeight, TargetWidth, DestDepth, TargetDPI, DestQuality);

                RouterObj = new MediaRequestRouter(TenantName, UserID.ToString(), SessionID.ToString(), Language, "DAM");
                return RouterObj.SendRequestToMediaProcessor(InputXML.ToString(), ApplicationTypeNode == null ? null : ApplicationTypeNode.InnerText,
                    Guid.NewGuid().ToString("N"), ExtraInformation);
            }
            catch (Exception e)
            {
                return ALEngineError.PrepareExceptionXML(e);
            }
        }

        private static string Escape(string Value)
        {
            return Value == null ? null : System.Security.SecurityElement.Escape(Value);
        }
    }
}
