using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Welbeza.Services.Engines
{
    /// <summary>
    /// Routes work to the media processors named in {Installed Path}Configuration\XML\
    /// MediaRequestRouter.xml: MEDIAPROCESSORS/MEDIAPROCESSOR[@SOLUTIONNAME]/APPLICATION[@TYPE]
    /// with MEDIAPROCESSORQPATH (the processor's request queue) and, for file-sharing processors
    /// such as MSOFFICEPROCESSOR, LOCALPATH and NETWORKPATH. Here a queue is a folder: a request
    /// is one XML file dropped into it. Methods return null on success or error XML.
    /// </summary>
    public class MediaRequestRouter
    {
        private string TenantName;
        private string UserID;
        private string SessionID;
        private string Language;
        private string SolutionName;

        public MediaRequestRouter(string TenantName, string UserID, string SessionID, string Language, string SolutionName)
        {
            this.TenantName = TenantName;
            this.UserID = UserID;
            this.SessionID = SessionID;
            this.Language = Language;
            this.SolutionName = SolutionName;
        }

        /// <summary>
        /// Drops a MEDIAREQUEST (session, request id, input and extra information) into the queue
        /// of the solution's processor for ApplicationType.
        /// </summary>
        public string SendRequestToMediaProcessor(string InputXML, string ApplicationType, string RequestID, string ExtraInfo)
        {
            try
            {
                XmlNode ApplicationNode = GetApplicationNode(ApplicationType);
                XmlNode QueueNode = ApplicationNode == null ? null : ApplicationNode.SelectSingleNode("MEDIAPROCESSORQPATH");
                if (QueueNode == null || String.IsNullOrEmpty(QueueNode.InnerText))
                {
                    return ALEngineError.PrepareErrorXML("No media processor queue for " + SolutionName + "/" + ApplicationType);
                }

                StringBuilder Request = new StringBuilder();
                Request.AppendFormat("<MEDIAREQUEST SOLUTIONNAME=\"{0}\" APPLICATIONTYPE=\"{1}\">", System.Security.SecurityElement.Escape(SolutionName), System.Security.SecurityElement.Escape(ApplicationType));
                Request.AppendFormat("<SESSIONINFO TenantName=\"{0}\" UserID=\"{1}\" SessionID=\"{2}\" Language=\"{3}\"/>",
                    System.Security.SecurityElement.Escape(TenantName), System.Security.SecurityElement.Escape(UserID), System.Security.SecurityElement.Escape(SessionID), System.Security.SecurityElement.Escape(Language));
                Request.AppendFormat("<REQUESTID>{0}</REQUESTID>", System.Security.SecurityElement.Escape(RequestID));
                Request.AppendFormat("<INPUTXML>{0}</INPUTXML><EXTRAINFO>{1}</EXTRAINFO></MEDIAREQUEST>", InputXML, ExtraInfo);

                Directory.CreateDirectory(QueueNode.InnerText);
                string FileName = String.Format("{0}_{1}_{2:yyyyMMddHHmmssfff}.xml", SolutionName, RequestID, DateTime.Now);
                File.WriteAllText(Path.Combine(QueueNode.InnerText, FileName), Request.ToString());
                return null;
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// The network and local folder of a file-sharing processor (e.g. MSOFFICEPROCESSOR);
        /// the network path comes out first.
        /// </summary>
        public string GetNetworkPath(string ApplicationType, out string NetworkPath, out string LocalPath)
        {
            NetworkPath = null;
            LocalPath = null;
            try
            {
                XmlNode ApplicationNode = GetApplicationNode(ApplicationType);
                if (ApplicationNode == null)
                {
                    return ALEngineError.PrepareErrorXML("No media processor for " + SolutionName + "/" + ApplicationType);
                }
                XmlNode Node = ApplicationNode.SelectSingleNode("NETWORKPATH");
                NetworkPath = Node == null ? null : Node.InnerText;
                Node = ApplicationNode.SelectSingleNode("LOCALPATH");
                LocalPath = Node == null ? null : Node.InnerText;
                return null;
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Whether a file of the given extension goes to a media processor of the solution: the
        /// APPLICATION holding a FILEFORMAT whose EXTENSION attribute matches (case ignored)
        /// gives the GENERATOR and EVENTTYPE of that FILEFORMAT and the application's JOBPATH.
        /// </summary>
        public bool IsMediaProcessorRequired(string FileExtension, out string MediaGenerator, out string EventType, out string JobPath)
        {
            MediaGenerator = null;
            EventType = null;
            JobPath = null;
            XmlDocument RouterDoc = new XmlDocument();
            RouterDoc.XmlResolver = null;
            RouterDoc.Load(Path.Combine(ALBaseEngine.GetInstallationDir(), "Configuration", "XML", "MediaRequestRouter.xml"));
            foreach (XmlNode FormatNode in RouterDoc.SelectNodes("MEDIAPROCESSORS/MEDIAPROCESSOR/APPLICATION/FILEFORMAT"))
            {
                XmlNode ApplicationNode = FormatNode.ParentNode;
                if (String.Compare(ApplicationNode.ParentNode.Attributes["SOLUTIONNAME"] == null ? null : ApplicationNode.ParentNode.Attributes["SOLUTIONNAME"].Value, SolutionName, true) == 0
                    && String.Compare(FormatNode.Attributes["EXTENSION"] == null ? null : FormatNode.Attributes["EXTENSION"].Value, FileExtension, true) == 0)
                {
                    XmlNode Node = FormatNode.SelectSingleNode("GENERATOR");
                    MediaGenerator = Node == null ? null : Node.InnerText;
                    Node = FormatNode.SelectSingleNode("EVENTTYPE");
                    EventType = Node == null ? null : Node.InnerText;
                    Node = ApplicationNode.SelectSingleNode("JOBPATH");
                    JobPath = Node == null ? null : Node.InnerText;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The JOBPATH (job folder root) of the solution's APPLICATION whose TYPE is the generator.
        /// </summary>
        public string GetJobPath(string MediaGenerator, out string JobPath)
        {
            JobPath = null;
            try
            {
                XmlNode ApplicationNode = GetApplicationNode(MediaGenerator);
                XmlNode Node = ApplicationNode == null ? null : ApplicationNode.SelectSingleNode("JOBPATH");
                if (Node == null || String.IsNullOrEmpty(Node.InnerText))
                {
                    return ALEngineError.PrepareErrorXML("No job path for " + SolutionName + "/" + MediaGenerator);
                }
                JobPath = Node.InnerText;
                return null;
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        private XmlNode GetApplicationNode(string ApplicationType)
        {
            XmlDocument RouterDoc = new XmlDocument();
            RouterDoc.XmlResolver = null;
            RouterDoc.Load(Path.Combine(ALBaseEngine.GetInstallationDir(), "Configuration", "XML", "MediaRequestRouter.xml"));
            foreach (XmlNode ApplicationNode in RouterDoc.SelectNodes("MEDIAPROCESSORS/MEDIAPROCESSOR/APPLICATION"))
            {
                if (String.Compare(ApplicationNode.ParentNode.Attributes["SOLUTIONNAME"] == null ? null : ApplicationNode.ParentNode.Attributes["SOLUTIONNAME"].Value, SolutionName, true) == 0
                    && String.Compare(ApplicationNode.Attributes["TYPE"] == null ? null : ApplicationNode.Attributes["TYPE"].Value, ApplicationType, true) == 0)
                {
                    return ApplicationNode;
                }
            }
            return null;
        }
    }
}
