using System;
using System.Xml;

namespace Welbeza.Services.WindowsService.CatalogerHelper
{
    /// <summary>
    /// What a cataloger plug-in is given at each code point: the session the job runs under and
    /// the job with its AssetInfo document.
    /// </summary>
    public class CatalogerContext
    {
        public SessionInformation SessionInformationObj = new SessionInformation();
        public JobInformation JobInformationObj = new JobInformation();

        public class SessionInformation
        {
            public string LoginName;
            public ulong SessionID;
            public ulong UserID;
            public string TenantName;
        }

        public class JobInformation
        {
            public XmlNode JobNode;
            public XmlDocument AssetInfoDocument;
        }
    }
}
