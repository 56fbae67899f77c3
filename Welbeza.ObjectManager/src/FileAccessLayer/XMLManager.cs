using System;
using System.Collections.Generic;
using System.IO;
using Welbeza.DataAccessLayer;

namespace Welbeza
{
    /// <summary>
    /// The XML repository: keeps the XML instance of an XML field of an object as a file,
    /// {Installed Path}{Tenant}\XMLRepository\{TypeName}\{ObjectID}\{FieldName}.xml, and the schema
    /// of such a field as {Installed Path}{Tenant}\XMLRepository\XSD\{TypeName}\{FieldName}.xsd.
    /// Changes are made at once; what they replace or remove is kept until CommitXMLOperations
    /// drops it or RollbackXMLOperations puts it back.
    /// </summary>
    public class XMLManager : IXMLRepository
    {
        private string m_TenantName;
        private ulong m_TranscationId;
        private DataManager m_DataManager;

        // Changes of the current transaction, in order: the changed path and the copy of what it
        // held before (null when it did not exist).
        private List<KeyValuePair<string, string>> m_Changes = new List<KeyValuePair<string, string>>();

        public XMLManager(string TenantName)
        {
            m_TenantName = TenantName;
        }

        public ulong TranscationId
        {
            get { return m_TranscationId; }
            set { m_TranscationId = value; }
        }

        public void Init(DataManager OMDataManager)
        {
            m_DataManager = OMDataManager;
        }

        private string RepositoryRoot
        {
            get { return Path.Combine(Path.Combine(ALCommon.GetInstallationDir(), m_TenantName), "XMLRepository"); }
        }

        private string TypeFolder(string TypeName)
        {
            return Path.Combine(RepositoryRoot, TypeName.ToUpper());
        }

        private string XMLPath(string TypeName, ulong ObjectID, string FieldName)
        {
            return Path.Combine(Path.Combine(TypeFolder(TypeName), ObjectID.ToString()), FieldName.ToUpper() + ".xml");
        }

        private string XSDPath(string TypeName, string FieldName)
        {
            return Path.Combine(Path.Combine(Path.Combine(RepositoryRoot, "XSD"), TypeName.ToUpper()), FieldName.ToUpper() + ".xsd");
        }

        public OMError Save(string TypeName, ulong ObjectID, string FieldName, string FileData)
        {
            return Run("Save", delegate
            {
                string sPath = XMLPath(TypeName, ObjectID, FieldName);
                KeepForRollback(sPath);
                File.WriteAllText(sPath, FileData);
            });
        }

        public OMError Load(string TypeName, ulong ObjectID, string FieldName, out string FileData)
        {
            string sData = null;
            OMError objError = Run("Load", delegate
            {
                string sPath = XMLPath(TypeName, ObjectID, FieldName);
                sData = File.Exists(sPath) ? File.ReadAllText(sPath) : null;
            });
            FileData = sData;
            return objError;
        }

        public OMError DeleteXML(string TypeName, ulong ObjectID, string FieldName)
        {
            return Run("DeleteXML", delegate { Remove(XMLPath(TypeName, ObjectID, FieldName)); });
        }

        public OMError DeleteXML(string TypeName, string[] ArrObjectID, string FieldName)
        {
            return Run("DeleteXML", delegate
            {
                foreach (string sObjectID in ArrObjectID)
                {
                    Remove(XMLPath(TypeName, Convert.ToUInt64(sObjectID), FieldName));
                }
            });
        }

        public OMError DeleteXML(string TypeName, ulong ObjectID)
        {
            return Run("DeleteXML", delegate { Remove(Path.Combine(TypeFolder(TypeName), ObjectID.ToString())); });
        }

        public OMError DeleteXML(string TypeName)
        {
            return Run("DeleteXML", delegate { Remove(TypeFolder(TypeName)); });
        }

        public OMError CopyXSD(string TypeName, string FieldName, string SourceXSDPath)
        {
            return Run("CopyXSD", delegate
            {
                string sPath = XSDPath(TypeName, FieldName);
                KeepForRollback(sPath);
                File.Copy(SourceXSDPath, sPath, true);
            });
        }

        public OMError RetrieveXSDPath(string TypeName, string FieldName, out string XSDFilePath)
        {
            string sPath = XSDPath(TypeName, FieldName);
            XSDFilePath = File.Exists(sPath) ? sPath : null;
            return null;
        }

        public OMError DeleteXSD(string TypeName, string FieldName)
        {
            return Run("DeleteXSD", delegate { Remove(XSDPath(TypeName, FieldName)); });
        }

        public OMError DeleteXSD(string TypeName, string[] ArrFieldName)
        {
            return Run("DeleteXSD", delegate
            {
                foreach (string sFieldName in ArrFieldName)
                {
                    Remove(XSDPath(TypeName, sFieldName));
                }
            });
        }

        public OMError CommitXMLOperations()
        {
            return Run("CommitXMLOperations", delegate
            {
                foreach (KeyValuePair<string, string> objChange in m_Changes)
                {
                    DeletePath(objChange.Value);
                }
                m_Changes.Clear();
            });
        }

        public OMError RollbackXMLOperations()
        {
            return Run("RollbackXMLOperations", delegate
            {
                for (int i = m_Changes.Count - 1; i >= 0; i--)
                {
                    string sPath = m_Changes[i].Key;
                    string sBackup = m_Changes[i].Value;
                    DeletePath(sPath);
                    if (sBackup != null && Directory.Exists(sBackup))
                    {
                        Directory.Move(sBackup, sPath);
                    }
                    else if (sBackup != null && File.Exists(sBackup))
                    {
                        File.Move(sBackup, sPath);
                    }
                }
                m_Changes.Clear();
            });
        }

        public OMError HandleInDoubtTransactions(string Info)
        {
            Welbeza.Diagnostic.ExceptionTracing.TraceLog("In-doubt XML repository operations rolled back: " + Info, "XMLManager", m_TenantName, DateTime.Now);
            return RollbackXMLOperations();
        }

        private void KeepForRollback(string Target)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Target));
            string sBackup = null;
            if (File.Exists(Target))
            {
                sBackup = Target + "." + Guid.NewGuid().ToString("N") + ".bak";
                File.Copy(Target, sBackup);
            }
            m_Changes.Add(new KeyValuePair<string, string>(Target, sBackup));
        }

        private void Remove(string Target)
        {
            string sBackup = Target + "." + Guid.NewGuid().ToString("N") + ".bak";
            if (Directory.Exists(Target))
            {
                Directory.Move(Target, sBackup);
            }
            else if (File.Exists(Target))
            {
                File.Move(Target, sBackup);
            }
            else
            {
                return;
            }
            m_Changes.Add(new KeyValuePair<string, string>(Target, sBackup));
        }

        private static void DeletePath(string sPath)
        {
            if (sPath == null)
            {
                return;
            }
            if (Directory.Exists(sPath))
            {
                Directory.Delete(sPath, true);
            }
            else if (File.Exists(sPath))
            {
                File.Delete(sPath);
            }
        }

        private OMError Run(string Operation, Action Work)
        {
            try
            {
                Work();
                return null;
            }
            catch (Exception ex)
            {
                return new OMError(OMErrorCodes.OM_FAILED_EXTERNAL_SYSTEM, "XML repository " + Operation + " failed",
                    OMErrorObjectType.FILESYSTEM, "XMLManager", OMErrorType.ERROR, ex, null);
            }
        }
    }
}
