using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Welbeza.Services.Engines
{
    /// <summary>
    /// Change management: records who changed what, when, for a solution. Each element of the
    /// changed XML marked TrackChanges='TRUE' (one per relationship) becomes one CHANGE entry,
    /// appended to the tenant's change journal {Installed Path}{TenantName}\Logs\ChangeManagement\{SolutionName}.xml.
    /// </summary>
    public static class BusinessEvent
    {
        private static readonly object m_JournalLock = new object();

        /// <summary>
        /// Appends the changes of the given XML (InputXMLMode "INNERXML": ChangeXML is the changed
        /// record itself). Returns null on success, else error XML.
        /// </summary>
        public static string AppendChangeByRelationship(string SessionID, string UserID, string TenantName, string Language,
            string SolutionName, string ObjectType, string ObjectID, string ObjectName, string ChangedBy, DateTime ChangedOn,
            string ChangeXML, string ChangeComment, string InputXMLMode, string ParentObjectID, bool IsDeleted, string ExtraInformation)
        {
            try
            {
                XmlDocument ChangeDoc = new XmlDocument();
                ChangeDoc.XmlResolver = null;
                ChangeDoc.LoadXml(ChangeXML);

                StringBuilder sbEntries = new StringBuilder();
                foreach (XmlElement RelationNode in ChangeDoc.SelectNodes("//*[@TrackChanges='TRUE']"))
                {
                    sbEntries.AppendFormat("<CHANGE SessionID='{0}' UserID='{1}' Language='{2}' ChangedBy='{3}' IsDeleted='{4}'>",
                        Escape(SessionID), Escape(UserID), Escape(Language), Escape(ChangedBy), IsDeleted ? "TRUE" : "FALSE");
                    sbEntries.AppendFormat("<RELATIONSHIPNAME>{0}</RELATIONSHIPNAME>", Escape(RelationNode.LocalName));
                    sbEntries.AppendFormat("<OBJECTTYPE>{0}</OBJECTTYPE><OBJECTID>{1}</OBJECTID><OBJECTNAME>{2}</OBJECTNAME><PARENTOBJECTID>{3}</PARENTOBJECTID>",
                        Escape(ObjectType ?? ChangeDoc.DocumentElement.LocalName), Escape(ObjectID), Escape(ObjectName), Escape(ParentObjectID));
                    sbEntries.AppendFormat("<CHANGEDON>{0}</CHANGEDON>", ALCommon.DateTimeToXml(ChangedOn));
                    sbEntries.AppendFormat("<COMMENT>{0}</COMMENT>", Escape(ChangeComment));
                    sbEntries.AppendFormat("<DATA>{0}</DATA>", string.Compare(InputXMLMode, "INNERXML", true) == 0 ? RelationNode.InnerXml : RelationNode.OuterXml);
                    sbEntries.Append("</CHANGE>");
                }
                if (sbEntries.Length == 0)
                {
                    return null;
                }

                string JournalFolder = Path.Combine(ALCommon.GetInstallationDir(), TenantName, "Logs", "ChangeManagement");
                lock (m_JournalLock)
                {
                    Directory.CreateDirectory(JournalFolder);
                    File.AppendAllText(Path.Combine(JournalFolder, SolutionName + ".xml"), sbEntries.ToString() + Environment.NewLine);
                }
                return null;
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        private static string Escape(string Value)
        {
            return ALSpecialCharHandling.TrimAndReplaceSpecialChars(Value) ?? string.Empty;
        }
    }
}
