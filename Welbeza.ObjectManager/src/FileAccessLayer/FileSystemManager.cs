using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Xml;
using Welbeza.DataAccessLayer;
using Welbeza.Diagnostic;

namespace Welbeza.FileAccessLayer
{
    /// <summary>
    /// Keeps the files of entity and facet instances in the tenant's file store and makes their
    /// changes follow the object manager's transaction. A FILESYSTEM node of an operation lists
    /// FILE (and BINDER) nodes with Operation CREATE, UPDATE or DELETE; ProcessFileSystem carries
    /// them out at once but keeps what it replaced or removed, and writes a journal named after
    /// TranscationId. CommitFileSystemOperations drops what was kept; RollbackFileSystemOperations
    /// puts it back. Because the journal is on disk, a new FileSystemManager given the same
    /// TranscationId can roll back a transaction that an earlier one left in doubt.
    ///
    /// A file is stored as {store}\{OBJECTTYPE}\{OBJECTID}\{NAME}; the store is the MountPoint of
    /// the FILESYSTEM node when given, else the tenant's ALDATA folder in the installation folder.
    /// </summary>
    public class FileSystemManager
    {
        private const string JOURNAL_FOLDER = "Transactions";
        private static long LastTransactionId = DateTime.UtcNow.Ticks;

        private ulong m_UserID;
        private string m_TenantName;
        private bool m_IsTransactional;
        private DataManager m_DataManager;
        private FileTransferDelegate.OnFileTransfer m_delFileTransfer;

        /// <summary>
        /// Identifies the journal of the current transaction; 0 until the first change.
        /// </summary>
        public ulong TranscationId;

        /// <summary>
        /// Store folder given by the request (FILESYSTEM MountPoint); empty means the tenant's store.
        /// </summary>
        public string UserMountPointForFileSystem;

        /// <summary>
        /// The source files of CREATE/UPDATE are copied (left in place).
        /// </summary>
        public bool CopyFiles;

        /// <summary>
        /// The source files of CREATE/UPDATE are moved: removed from their place once committed.
        /// </summary>
        public bool MoveFiles;

        public FileTransferDelegate.OnFileTransfer FileTransfer
        {
            get { return m_delFileTransfer; }
            set { m_delFileTransfer = value; }
        }

        /// <param name="UserID">Sequence number of the User who've logged-in.</param>
        /// <param name="TenantName">A unique string identifying a Tenant</param>
        /// <param name="IsTransactional">true: changes wait for Commit/Rollback; false: each change is final at once</param>
        /// <param name="DataManagerObj">The object manager's connection for this request</param>
        public FileSystemManager(ulong UserID, string TenantName, bool IsTransactional, DataManager DataManagerObj)
        {
            m_UserID = UserID;
            m_TenantName = TenantName;
            m_IsTransactional = IsTransactional;
            m_DataManager = DataManagerObj;
        }

        private string StoreRoot
        {
            get
            {
                if (!string.IsNullOrEmpty(UserMountPointForFileSystem))
                {
                    return UserMountPointForFileSystem;
                }
                return Path.Combine(ALCommon.GetInstallationDir(), m_TenantName, "ALDATA");
            }
        }

        private string JournalPath
        {
            get { return Path.Combine(Path.Combine(StoreRoot, JOURNAL_FOLDER), TranscationId.ToString() + ".xml"); }
        }

        /// <summary>
        /// Full path of a stored file.
        /// </summary>
        public string GetStoredFilePath(string ObjectType, ulong ObjectID, string FileName)
        {
            return Path.Combine(Path.Combine(Path.Combine(StoreRoot, ObjectType.ToUpper()), ObjectID.ToString()), FileName);
        }

        /// <summary>
        /// Carries out the FILE and BINDER nodes of a FILESYSTEM node for one object instance.
        /// </summary>
        public OMError ProcessFileSystem(ulong ObjectID, string ObjectType, ulong ObjectTypeID, string FileSystemXML)
        {
            OMError ErrorObj = null;
            XmlDocument FileSystemDoc = new XmlDocument();
            XmlDocument Journal = null;
            try
            {
                FileSystemDoc.LoadXml(FileSystemXML);
                XmlNode MountPoint = FileSystemDoc.DocumentElement.Attributes.GetNamedItem("MountPoint");
                if (MountPoint != null && !string.IsNullOrEmpty(MountPoint.Value))
                {
                    UserMountPointForFileSystem = MountPoint.Value;
                }
                Journal = LoadJournal();

                foreach (XmlNode ItemNode in FileSystemDoc.DocumentElement.ChildNodes)
                {
                    if (ItemNode.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    string Operation = GetAttribute(ItemNode, "Operation").ToUpper();
                    string Name = GetChildText(ItemNode, "NAME");
                    if (string.IsNullOrEmpty(Name))
                    {
                        continue;
                    }
                    string Target = GetStoredFilePath(ObjectType, ObjectID, Name);

                    if (ItemNode.Name.ToUpper() == "BINDER")
                    {
                        if (Operation == "DELETE")
                        {
                            RemoveEntry(Journal, Target, true);
                        }
                        else if (!Directory.Exists(Target))
                        {
                            Directory.CreateDirectory(Target);
                            AddJournalEntry(Journal, "CREATED", Target, null, null, true);
                        }
                    }
                    else if (Operation == "DELETE")
                    {
                        RemoveEntry(Journal, Target, false);
                    }
                    else
                    {
                        string Source = GetChildText(ItemNode, "PATH");
                        if (string.IsNullOrEmpty(Source))
                        {
                            Source = GetChildText(ItemNode, "SOURCEPATH");
                        }
                        if (string.IsNullOrEmpty(Source) || !File.Exists(Source))
                        {
                            return new OMError(OMErrorCodes.OM_FAILED_EXTERNAL_SYSTEM, "File to store not found: " + Source,
                                OMErrorObjectType.FILESYSTEM, "FileSystemManager", OMErrorType.ERROR, null, TransactionErrorXML());
                        }
                        if (string.Equals(Path.GetFullPath(Source), Path.GetFullPath(Target), StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        string Backup = null;
                        if (File.Exists(Target))
                        {
                            Backup = Target + "." + TranscationId + ".bak";
                            File.Move(Target, Backup);
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(Target));
                        File.Copy(Source, Target);
                        AddJournalEntry(Journal, "CREATED", Target, Backup, MoveFiles ? Source : null, false);
                        ErrorObj = RecordFile(ItemNode, ObjectID, ObjectTypeID, Name, Target);
                        if (ErrorObj != null)
                        {
                            return ErrorObj;
                        }
                    }
                    SaveJournal(Journal);
                }

                if (!m_IsTransactional)
                {
                    ErrorObj = CommitFileSystemOperations();
                }
            }
            catch (Exception ex)
            {
                ErrorObj = new OMError(OMErrorCodes.OM_FAILED_EXTERNAL_SYSTEM, "File system operation failed",
                    OMErrorObjectType.FILESYSTEM, "FileSystemManager", OMErrorType.ERROR, ex, TransactionErrorXML());
            }
            return ErrorObj;
        }

        /// <summary>
        /// Records a stored FILE in ALFS_FILE under the object and its FILE field (the node's
        /// SCHEMAID, else the schema field its FIELDNAME names), where the search reads it; a store
        /// used without the object manager's connection records nothing.
        /// </summary>
        private OMError RecordFile(XmlNode FileNode, ulong ObjectID, ulong ObjectTypeID, string Name, string Target)
        {
            OMError ErrorObj = null;
            if (m_DataManager == null)
            {
                return null;
            }
            string SchemaID = GetChildText(FileNode, "SCHEMAID");
            if (string.IsNullOrEmpty(SchemaID))
            {
                string SchemaXML = null;
                m_DataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.Numeric, OMOperator.Equal, ObjectTypeID.ToString(), OMConjunction.And);
                m_DataManager.DataProvider.AddClause("FIELDNAME", OMFieldDataType.Text, OMOperator.Equal, GetChildText(FileNode, "FIELDNAME") ?? "", OMConjunction.None);
                ErrorObj = m_DataManager.DataProvider.ReadRecord("SCHEMA", "ALOM_SCHEMA", null, ref SchemaXML);
                if (ErrorObj != null || string.IsNullOrEmpty(SchemaXML))
                {
                    return ErrorObj;
                }
                SchemaID = ALCommon.GetInnerValue(ref SchemaXML, "<SCHEMAID>", "</SCHEMAID>");
            }
            ulong FileID = 0;
            UniqueID.Read(ref FileID);
            return m_DataManager.DataProvider.CreateRecord("ALFS_FILE", string.Format("<FILE><FILEID>{0}</FILEID><OBJECTID>{1}</OBJECTID><SCHEMAID>{2}</SCHEMAID><NAME>{3}</NAME><PATH>{4}</PATH></FILE>",
                FileID, ObjectID, SchemaID, System.Security.SecurityElement.Escape(Name), System.Security.SecurityElement.Escape(Target)));
        }

        /// <summary>
        /// Makes the changes of TranscationId final: drops what they replaced or removed, and the
        /// source files of moved files.
        /// </summary>
        public OMError CommitFileSystemOperations()
        {
            try
            {
                XmlDocument Journal = ReadJournal();
                if (Journal == null)
                {
                    return null;
                }
                foreach (XmlElement Entry in Journal.DocumentElement.SelectNodes("ENTRY"))
                {
                    DeletePath(Entry.GetAttribute("Backup"));
                    DeletePath(Entry.GetAttribute("MovedFrom"));
                }
                File.Delete(JournalPath);
                TranscationId = 0;
            }
            catch (Exception ex)
            {
                return new OMError(OMErrorCodes.OM_FAILED_EXTERNAL_SYSTEM, "Commit of file system operations failed",
                    OMErrorObjectType.FILESYSTEM, "FileSystemManager", OMErrorType.ERROR, ex, TransactionErrorXML());
            }
            return null;
        }

        /// <summary>
        /// Undoes the changes of TranscationId, last first.
        /// </summary>
        public OMError RollbackFileSystemOperations()
        {
            try
            {
                XmlDocument Journal = ReadJournal();
                if (Journal == null)
                {
                    return null;
                }
                XmlNodeList Entries = Journal.DocumentElement.SelectNodes("ENTRY");
                for (int Index = Entries.Count - 1; Index >= 0; Index--)
                {
                    XmlElement Entry = (XmlElement)Entries[Index];
                    string Target = Entry.GetAttribute("Target");
                    string Backup = Entry.GetAttribute("Backup");
                    bool IsFolder = Entry.GetAttribute("Folder") == "true";
                    if (Entry.GetAttribute("Action") == "CREATED")
                    {
                        DeletePath(Target);
                    }
                    if (!string.IsNullOrEmpty(Backup))
                    {
                        if (IsFolder && Directory.Exists(Backup))
                        {
                            Directory.Move(Backup, Target);
                        }
                        else if (File.Exists(Backup))
                        {
                            File.Move(Backup, Target);
                        }
                    }
                }
                File.Delete(JournalPath);
                TranscationId = 0;
            }
            catch (Exception ex)
            {
                return new OMError(OMErrorCodes.OM_FAILED_EXTERNAL_SYSTEM, "Rollback of file system operations failed",
                    OMErrorObjectType.FILESYSTEM, "FileSystemManager", OMErrorType.ERROR, ex, TransactionErrorXML());
            }
            return null;
        }

        /// <summary>
        /// Called when the outcome of the database transaction is not known: the file changes are
        /// rolled back and the reason is logged.
        /// </summary>
        public OMError HandleInDoubtTransactions(string Reason)
        {
            ExceptionTracing.TraceLog("In-doubt file system transaction " + TranscationId + " rolled back: " + Reason,
                "FileSystemManager", m_TenantName, DateTime.Now);
            return RollbackFileSystemOperations();
        }

        /// <summary>
        /// Completes the FILE nodes of a result: a FILE whose SCHEMAID (or FIELDNAME) is in
        /// LogicalFilePaths gets a PATH child with the stored file's full path; one in
        /// PhysicalFilePaths is handed to FileTransfer.
        /// </summary>
        public OMError RetriveFileSystem(StringCollection PhysicalFilePaths, StringCollection LogicalFilePaths, ref string OutputXML)
        {
            try
            {
                if (string.IsNullOrEmpty(OutputXML))
                {
                    return null;
                }
                XmlDocument OutputDoc = new XmlDocument();
                OutputDoc.LoadXml(OutputXML);
                foreach (XmlNode FileNode in OutputDoc.SelectNodes("//FILE"))
                {
                    string SchemaID = GetChildText(FileNode, "SCHEMAID");
                    if (string.IsNullOrEmpty(SchemaID))
                    {
                        SchemaID = GetChildText(FileNode, "FIELDNAME");
                    }
                    string Name = GetChildText(FileNode, "NAME");
                    string ObjectType = GetChildText(FileNode, "OBJECTTYPE");
                    string ObjectID = GetChildText(FileNode, "OBJECTID");
                    if (string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(ObjectType) || string.IsNullOrEmpty(ObjectID))
                    {
                        continue;
                    }
                    string StoredPath = GetStoredFilePath(ObjectType, Convert.ToUInt64(ObjectID), Name);

                    if (PhysicalFilePaths != null && PhysicalFilePaths.Contains(SchemaID))
                    {
                        if (m_delFileTransfer != null)
                        {
                            m_delFileTransfer(StoredPath, SchemaID);
                        }
                    }
                    else if (LogicalFilePaths != null && LogicalFilePaths.Contains(SchemaID))
                    {
                        XmlNode PathNode = FileNode.SelectSingleNode("PATH");
                        if (PathNode == null)
                        {
                            PathNode = FileNode.AppendChild(OutputDoc.CreateElement("PATH"));
                        }
                        PathNode.InnerText = StoredPath;
                    }
                }
                OutputXML = OutputDoc.OuterXml;
            }
            catch (Exception ex)
            {
                return new OMError(OMErrorCodes.OM_FAILED_EXTERNAL_SYSTEM, "Retrieving files failed",
                    OMErrorObjectType.FILESYSTEM, "FileSystemManager", OMErrorType.ERROR, ex, null);
            }
            return null;
        }

        /// <summary>
        /// The file store uses the object manager's connection and opens none of its own, so only
        /// the reference to it is released.
        /// </summary>
        public void CloseDatabaseConnection()
        {
            m_DataManager = null;
        }

        #region journal

        private XmlDocument LoadJournal()
        {
            if (TranscationId == 0)
            {
                TranscationId = (ulong)Interlocked.Increment(ref LastTransactionId);
            }
            XmlDocument Journal = ReadJournal();
            if (Journal == null)
            {
                Journal = new XmlDocument();
                Journal.LoadXml("<FILETRANSACTION USERID='" + m_UserID + "'/>");
            }
            return Journal;
        }

        private XmlDocument ReadJournal()
        {
            if (TranscationId == 0 || !File.Exists(JournalPath))
            {
                return null;
            }
            XmlDocument Journal = new XmlDocument();
            Journal.Load(JournalPath);
            return Journal;
        }

        private void SaveJournal(XmlDocument Journal)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(JournalPath));
            Journal.Save(JournalPath);
        }

        private void AddJournalEntry(XmlDocument Journal, string Action, string Target, string Backup, string MovedFrom, bool IsFolder)
        {
            XmlElement Entry = Journal.CreateElement("ENTRY");
            Entry.SetAttribute("Action", Action);
            Entry.SetAttribute("Target", Target);
            Entry.SetAttribute("Backup", Backup ?? "");
            Entry.SetAttribute("MovedFrom", MovedFrom ?? "");
            Entry.SetAttribute("Folder", IsFolder ? "true" : "false");
            Journal.DocumentElement.AppendChild(Entry);
        }

        private void RemoveEntry(XmlDocument Journal, string Target, bool IsFolder)
        {
            string Backup = Target + "." + TranscationId + ".bak";
            if (IsFolder && Directory.Exists(Target))
            {
                Directory.Move(Target, Backup);
            }
            else if (!IsFolder && File.Exists(Target))
            {
                File.Move(Target, Backup);
            }
            else
            {
                return;
            }
            AddJournalEntry(Journal, "DELETED", Target, Backup, null, IsFolder);
        }

        private static void DeletePath(string FilePath)
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                return;
            }
            if (Directory.Exists(FilePath))
            {
                Directory.Delete(FilePath, true);
            }
            else if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        private string TransactionErrorXML()
        {
            return "<TRANSACTIONID>" + TranscationId + "</TRANSACTIONID>";
        }

        private static string GetAttribute(XmlNode Node, string Name)
        {
            XmlNode Attribute = Node.Attributes == null ? null : Node.Attributes.GetNamedItem(Name);
            return Attribute == null ? "" : Attribute.Value;
        }

        private static string GetChildText(XmlNode Node, string Name)
        {
            XmlNode Child = Node.SelectSingleNode(Name);
            return Child == null ? null : Child.InnerText.Trim();
        }

        #endregion
    }
}
