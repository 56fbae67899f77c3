/*
 * Builds per-tenant data-access objects from the settings in each tenant's XML configuration file.
 * The settings are parsed once into a Tenant object, kept in CacheManager under an upper-cased
 * "<TENANT>_CONFIG" key, and copied into each new DataManager. Each DataManager constructor then
 * loads the query-processor assembly named in those settings from the installation's Binaries
 * folder, and opens its database setup with the chosen connection string. It also asks the
 * processor to load any configured cache tables not yet cached, and finally loads an XML
 * repository assembly the same way. The static CanRetry overloads decide whether a failed database
 * call should run again by finding known connection-drop messages in an error XML, counting
 * attempts through a ref counter, sleeping and writing a warning to the Windows event log.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using System.Reflection;
using System.Collections.Generic;
using XMLRepository = Welbeza.DataAccessLayer;

namespace Welbeza.DataAccessLayer
{
    public class DataManager
    {
        private string m_DataBaseType;
        private string m_ConnectionString;
        /// <summary>
        /// Filled from the CONNECTIONSTRINGFORSP node, decrypted.
        /// </summary>
        private string m_ConnectionStringForRead;
        private bool m_TraceEnabled;
        private string m_NameOfTenant;
        /// <summary>
        /// Installation folder read from the registry; InitQueryProcessor appends "Binaries\"
        /// straight after it, so the value must already end with a path separator.
        /// </summary>
        private string m_InstalledPath;
        private long m_SessionTimeOut;
        /// <summary>
        /// Serves both as the DLL file name and as the type name inside namespace
        /// Welbeza.DataAccessLayer when the query processor is loaded.
        /// </summary>
        private string m_AssemblyName;
        /// <summary>
        /// Set by InitQueryProcessor; stays null after the parameterless constructor, so Close
        /// would then throw NullReferenceException.
        /// </summary>
        public QueryProcessor DataProvider;
        private string m_FTSLogicalOperator;
        private string m_ODSConnectionStringForRead;
        /// <summary>
        /// Filled only from Tenant.Init (node CONNECTIONSTRINGFORODS) and used by the
        /// three-argument constructor when queries go to the ODS database; null when that node is
        /// absent.
        /// </summary>
        private string m_ODSConnectionString;

        /// <summary>
        /// Zero means no value was configured; the property getter then supplies the default.
        /// </summary>
        private int m_RetrySleepDuration;
        private object m_FileSystemManager;
        /// <summary>
        /// Assigned as the last step of each tenant constructor; null for the parameterless
        /// constructor.
        /// </summary>
        private XMLRepository.IXMLRepository m_XMLManager;

        public string TenantName
        {
            get { return m_NameOfTenant; }
            set { m_NameOfTenant = value; }
        }

        public bool TraceEnabled
        {
            get { return m_TraceEnabled; }
            set { m_TraceEnabled = value; }
        }


        public string ConnectionString
        {
            get { return m_ConnectionString; }
            set { m_ConnectionString = value; }
        }

        public string DataBaseType
        {
            get { return m_DataBaseType; }
            set { m_DataBaseType = value; }
        }
        public long SessionTimeOut
        {
            get { return m_SessionTimeOut; }
            set { m_SessionTimeOut = value; }
        }
        public string ConnectionStringForRead
        {
            get { return m_ConnectionStringForRead; }
            set { m_ConnectionStringForRead = value; }
        }


        public string ODSConnectionStringForRead
        {
            get { return m_ODSConnectionStringForRead; }
            set { m_ODSConnectionStringForRead = value; }
        }

        public string ODSConnectionString
        {
            get { return m_ODSConnectionString; }
            set { m_ODSConnectionString = value; }
        }

        public int RetrySleepDuration
        {
            get
            {
                // Zero stands for "not configured", so callers get 1000 ms instead of a
                // zero-length sleep between retries.
                if (m_RetrySleepDuration == 0)
                {
                    return 1000;
                }
                else
                {
                    return m_RetrySleepDuration;
                }
            }
            set { m_RetrySleepDuration = value; }
        }

        public object FileSystemManager
        {
            get { return m_FileSystemManager; }
            set { m_FileSystemManager = value; }
        }

        /// <summary>
        /// Read-only; the instance comes from GetXMLManagerInstance during construction.
        /// </summary>
        public XMLRepository.IXMLRepository XMLRepository
        {
            get
            {
                return m_XMLManager;
            }
        }

        public List<string> CacheItemsToRemove = new List<string>();

        //------------------------------------------------------
        // DataManager
        //------------------------------------------------------
        public DataManager()
        {
        }

        //------------------------------------------------------
        // DataManager
        //------------------------------------------------------
        public DataManager(string TenantName)
        {
            // Gets or creates the cached Tenant settings, copies them into this object, and
            // creates the query processor. It then hands the processor the FTS operator, tenant
            // name and database type before the one-argument database setup, and loads missing
            // cache tables and the XML repository. A null TenantName throws at ToUpper; any
            // failure is rethrown to the caller.
            Tenant objTenant = null;
            bool bUseCache = false;
            string sCacheKey = null;
            try
            {
                bUseCache = true;
                if (bUseCache)
                {
                    // Example: "t1" gives the key "T1_CONFIG"; the extra ToUpper calls below
                    // change nothing, so the lookup, store and fetch all use the same key for any
                    // casing of the name.
                    sCacheKey = TenantName.ToUpper() + "_CONFIG";

                    if (!CacheManager.IsCached(sCacheKey.ToUpper()))
                    {
                        objTenant = new Tenant(TenantName);
                        // First construction for a tenant parses the XML file; later constructions
                        // with the same key reuse the cached Tenant. The configuration file path
                        // goes along with the entry.
                        CacheManager.AddCacheItem(sCacheKey.ToUpper(), objTenant, objTenant.ConfigurationPath);
                    }
                    else
                    {
                        objTenant = CacheManager.GetCacheItem(sCacheKey.ToUpper()) as Tenant;
                    }
                    // Must run before InitQueryProcessor, because it supplies m_InstalledPath and
                    // m_AssemblyName, which locate the processor assembly.
                    initMembers(objTenant);
                }
                else
                {
                    InitTenantConfiguration(TenantName);
                }

                InitQueryProcessor();
                if (DataProvider != null)
                {
                    DataProvider.OMDataManager = this;
                    DataProvider.FTSLogicalOperator = m_FTSLogicalOperator;
                    DataProvider.TenantName = TenantName;
                    DataProvider.DatabaseType = DataBaseType;
                    // Of the three tenant constructors, only this one sets FTSLogicalOperator and
                    // DatabaseType on the provider and calls the one-argument setup.
                    DataProvider.InitializeDatabaseSetup(ConnectionString);
                    // Cache tables are loaded with the tenant's own ConnectionString, read from
                    // the Tenant object rather than from this instance.
                    initializeCache(objTenant);
                }
                else
                {
                    throw new ApplicationException("Unable to create DataManager Object.");
                }
                //Instantiate XMLFileManager Object
                m_XMLManager = GetXMLManagerInstance();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //--------------------------------------------------------------
        // DataManager
        //---------------------------------------------------------------
        public DataManager(string TenantName, bool TransactionFlag)
        {
            // Same steps as the one-argument constructor, but the transaction flag goes to the
            // two-argument database setup, and the provider's FTSLogicalOperator and DatabaseType
            // are not assigned here.
            bool bUseCache = false;
            Tenant objTenant = null;
            string sCacheKey = null;
            try
            {
                bUseCache = true;
                if (bUseCache)
                {
                    sCacheKey = TenantName.ToUpper() + "_CONFIG";

                    if (!CacheManager.IsCached(sCacheKey.ToUpper()))
                    {
                        objTenant = new Tenant(TenantName);
                        CacheManager.AddCacheItem(sCacheKey.ToUpper(), objTenant, objTenant.ConfigurationPath);
                    }
                    else
                    {
                        objTenant = CacheManager.GetCacheItem(sCacheKey.ToUpper()) as Tenant;
                    }
                    initMembers(objTenant);
                }
                else
                {
                    InitTenantConfiguration(TenantName);
                }


                InitQueryProcessor();
                if (DataProvider != null)
                {
                    DataProvider.OMDataManager = this;
                    DataProvider.TenantName = TenantName;                    
                    // TransactionFlag is passed through unchanged; what it does is decided by the
                    // provider's setup method.
                    DataProvider.InitializeDatabaseSetup(ConnectionString, TransactionFlag);
                    initializeCache(objTenant);
                }
                else
                {
                    throw new ApplicationException("Unable to create DataManager Object.");
                }
                //Instantiate XMLFileManager Object
                m_XMLManager = GetXMLManagerInstance();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //------------------------------------------------------
        // InitializeCache
        //------------------------------------------------------
        private void initializeCache(Tenant client)
        {
            // Despite its name, this becomes true as soon as at least one configured table is not
            // yet cached.
            bool bCacheListEmpty = false;
            string sCacheName = null;
            string sCacheItmesList = null;
            string[] strCacheItems = null;

            // CacheTableList is null when the configuration has no CACHE/TABLE nodes, so nothing
            // is loaded.
            if (client.CacheTableList == null)
            {
                return;
            }

            foreach (string sTableName in client.CacheTableList)
            {
                // Example: tenant "t1" and table "Orders" give the cache key "T1_ORDERS".
                sCacheName = m_NameOfTenant.ToUpper() + "_" + sTableName.ToUpper();
                if (!CacheManager.IsCached(sCacheName.ToUpper()))
                {
                    // Builds a comma-separated list of only the uncached tables, each followed by
                    // a comma.
                    sCacheItmesList = sCacheItmesList + sTableName.ToUpper() + ",";
                    bCacheListEmpty = true;
                }
            }

            if (bCacheListEmpty)
            {
                // Drops the trailing comma before splitting. Example: with ORDERS already cached
                // and USERS missing, "USERS," becomes "USERS" and then the array {"USERS"}.
                sCacheItmesList = sCacheItmesList.Substring(0, sCacheItmesList.Length - 1);
                strCacheItems = sCacheItmesList.Split(',');
                // The provider is asked to load only the missing tables, so tables another
                // DataManager already cached are not loaded again.
                DataProvider.InitializeCache(client.ConnectionString, strCacheItems);
            }
        }
        //---------------------------------------------
        // InitQueryProcessor
        //---------------------------------------------
        private void InitQueryProcessor()
        {
            // Loads the processor assembly at runtime. Example: installed path "C:\App\" and
            // assembly name "SqlProcessor" give "C:\App\Binaries\SqlProcessor.dll" and the type
            // "Welbeza.DataAccessLayer.SqlProcessor".
            Assembly objAssembly = null;
            Type objType = null;
            System.Text.StringBuilder sbInstalledPath = null;
            try
            {
                sbInstalledPath = new System.Text.StringBuilder();
                sbInstalledPath.AppendFormat("{0}Binaries\\{1}.dll", m_InstalledPath, m_AssemblyName);

                objAssembly = Assembly.LoadFrom(sbInstalledPath.ToString());
                // The true argument makes a missing type throw TypeLoadException instead of
                // returning null.
                objType = objAssembly.GetType("Welbeza.DataAccessLayer." + m_AssemblyName, true);
                // The type needs a public parameterless constructor and must derive from
                // QueryProcessor, or the creation or the cast throws.
                DataProvider = (QueryProcessor)Activator.CreateInstance(objType);
                DataProvider.OMDataManager = this;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //---------------------------------------------
        // InitTenantConfiguration
        //---------------------------------------------
        private void InitTenantConfiguration(string TenantName)
        {
            // Reads the tenant file straight into this object's fields, without a Tenant object.
            // Unlike Tenant.Init it reads neither CONNECTIONSTRINGFORODS nor the cache table list,
            // and it leaves the retry duration at zero when the node is missing, so the property
            // getter returns 1000.
            XmlDocument objXMLDoc = null;
            XmlNode objNode = null;
            XmlNode objDataBaseTypeNode = null;
            System.Text.StringBuilder sbTenantFilePath = null;
            XmlNode objTracingNode = null;
            XmlNode objSessionNode = null;
            XmlNode objRetrySleepDuration = null;
            XmlNode objFTSLogicalOperator = null;

            m_NameOfTenant = TenantName;
            // Registry key under the local software hive; the value is later used as a path
            // prefix.
            m_InstalledPath = RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "Installed Path");

            sbTenantFilePath = new System.Text.StringBuilder();
            sbTenantFilePath.AppendFormat("{0}", ALCommon.GetTenantXMLPath(TenantName));
            objXMLDoc = new XmlDocument();
            // A null resolver stops the loader from fetching external DTDs or entities referenced
            // by the file.
            objXMLDoc.XmlResolver = null;
            objXMLDoc.Load(sbTenantFilePath.ToString());

            //Connection String for Normal

            objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRING");
            // The node must exist; a missing node makes InnerText throw NullReferenceException.
            // Stored values are encrypted and decrypted here.
            ConnectionString = ALCommon.Decrypt(objNode.InnerText);
            objNode = null;

            //Connection String for Store Procedure
            objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRINGFORSP");
            // The CONNECTIONSTRINGFORSP node is stored as the read connection string.
            m_ConnectionStringForRead = ALCommon.Decrypt(objNode.InnerText);
            
            //Retrieve the connection string for ODS
            objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRINGFORODSSP");
            // This node is required here, while Tenant.Init treats it as optional.
            m_ODSConnectionStringForRead = ALCommon.Decrypt(objNode.InnerText);

            //Retrieve the sleep time in milliseconds from XML
            objRetrySleepDuration = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/RETRYSLEEPDURATION");
            if (objRetrySleepDuration != null && objRetrySleepDuration.InnerText != "")
            {
                // Parsed as a 16-bit integer, so values above 32767 ms throw OverflowException and
                // non-numeric text throws FormatException.
                m_RetrySleepDuration = Convert.ToInt16(objRetrySleepDuration.InnerText);
            }

            //SessionTimeOut
            objSessionNode = objXMLDoc.SelectSingleNode("CONFIGURATION/SESSION");
            if (objSessionNode == null)
            {
                // 43200 is the default used when the file has no SESSION element.
                SessionTimeOut = 43200;
            }
            else
            {
                // A SESSION element without a Timeout attribute makes GetNamedItem return null and
                // the InnerText access throw.
                SessionTimeOut = Convert.ToInt64(objSessionNode.Attributes.GetNamedItem("Timeout").InnerText);

            }
            objSessionNode = null;

            //DataBaseType
            objDataBaseTypeNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/DATABASETYPE");
            m_DataBaseType = objDataBaseTypeNode.InnerText;
            objDataBaseTypeNode = null;

            //Tracing
            objTracingNode = objXMLDoc.SelectSingleNode("CONFIGURATION/TRACING");
            if (objTracingNode != null)
            {
                // Only the text "true" in any casing turns tracing on; any other text turns it
                // off.
                if (objTracingNode.InnerText.ToUpper() == "TRUE")
                {
                    SetTracing(true);
                }
                else
                {
                    SetTracing(false);
                }
                objTracingNode = null;
            }
            else
            {
                SetTracing(false);
            }

            //FTSLogicalOperator
            objFTSLogicalOperator = objXMLDoc.SelectSingleNode("CONFIGURATION/FULLTEXTSEARCH/LOGICALOPERATOR");
            if (objFTSLogicalOperator != null)
            {
                // When the node is absent the field keeps its previous value, which is null for a
                // new instance.
                m_FTSLogicalOperator = objFTSLogicalOperator.InnerText;
            }


            //Assembly name
            objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/ASSEMBLYNAME");
            // Required node; it names the processor DLL and type loaded by InitQueryProcessor.
            m_AssemblyName = objNode.InnerText;
            objNode = null;

        }

        //--------------------------------------------------------------
        // DataManager
        //---------------------------------------------------------------
        public DataManager(string TenantName, bool TransactionFlag, bool ExecuteQueriesOnODSDB)
        {
            // Same steps as the two-argument constructor, except that the database setup uses
            // ODSConnectionString when ExecuteQueriesOnODSDB is true. That value is null if the
            // tenant file lacks CONNECTIONSTRINGFORODS.
            bool bUseCache = false;
            Tenant objTenant = null;
            string sCacheKey = null;
            try
            {
                bUseCache = true;
                if (bUseCache)
                {
                    sCacheKey = TenantName.ToUpper() + "_CONFIG";

                    if (!CacheManager.IsCached(sCacheKey.ToUpper()))
                    {
                        objTenant = new Tenant(TenantName);
                        CacheManager.AddCacheItem(sCacheKey.ToUpper(), objTenant, objTenant.ConfigurationPath);
                    }
                    else
                    {
                        objTenant = CacheManager.GetCacheItem(sCacheKey.ToUpper()) as Tenant;
                    }
                    initMembers(objTenant);
                }
                else
                {
                    InitTenantConfiguration(TenantName);
                }


                InitQueryProcessor();
                if (DataProvider != null)
                {
                    DataProvider.OMDataManager = this;
                    DataProvider.TenantName = TenantName;
                    if (ExecuteQueriesOnODSDB)
                    {
                        DataProvider.InitializeDatabaseSetup(ODSConnectionString, TransactionFlag);
                    }
                    else
                    {
                        DataProvider.InitializeDatabaseSetup(ConnectionString, TransactionFlag);
                    }
                    
                    // Cache tables still load through the tenant's main connection string, even
                    // when the provider was set up on the ODS database.
                    initializeCache(objTenant);
                }
                else
                {
                    throw new ApplicationException("Unable to create DataManager Object.");
                }

                //Instantiate XMLFileManager Object
                m_XMLManager = GetXMLManagerInstance();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetTracing(bool bTraceEnabled)
        {
            m_TraceEnabled = bTraceEnabled;
        }

        public void Close()
        {
            // Requires a provider created by one of the tenant constructors.
            DataProvider.Close();
        }
        /// <summary>
        /// Copies every setting from the cached Tenant except ConfigurationPath and CacheTableList;
        /// initializeCache reads the table list from the Tenant directly.
        /// </summary>
        private void initMembers(Tenant client)
        {
            ConnectionString = client.ConnectionString;
            ConnectionStringForRead = client.ConnectionStringForRead;
            DataBaseType = client.DataBaseType;
            SessionTimeOut = client.SessionTimeOut;
            m_AssemblyName = client.AssemblyName;
            m_InstalledPath = client.InstalledPath;
            m_NameOfTenant = client.Name;
            m_FTSLogicalOperator = client.FTSLogicalOperator;
            m_ODSConnectionStringForRead = client.ODSConnectionStringForRead;
            m_ODSConnectionString = client.ODSConnectionString;
            m_RetrySleepDuration = client.RetrySleepDuration;
            SetTracing(client.TraceEnabled);
        }

        private void CacheError(Exception ex)
        {
        }

        /// <summary>
        /// Turns an exception into a one-error XML of type EXCEPTION and applies the shared retry
        /// rule. A null exception returns false without counting or sleeping.
        /// </summary>
        public static bool CanRetry(Exception ExceptionObj, int RetryCount, ref int IterationCount, int RetrySleepDuration)
        {
            bool bError = false;
            string sErrorXML = null;
            string sMethodName = "";
            string sStackTraceText = "";
            if (ExceptionObj != null)
            {
                try
                {
                    // Frame 1 is the method that called CanRetry. Cutting at the first line break
                    // drops this method's own frame from the logged stack text. Any failure here
                    // only leaves both strings empty.
                    System.Diagnostics.StackTrace tStack = new System.Diagnostics.StackTrace(false);
                    if (tStack != null)
                    {
                        sMethodName = tStack.GetFrame(1).GetMethod().ToString();
                        sStackTraceText = tStack.ToString().Substring(tStack.ToString().IndexOf("\r\n") + 2);
                    }
                }
                catch
                {
                }

                // The message is inserted without escaping. A message containing markup characters
                // such as "<" or "&" makes LoadXml fail, and the core overload then logs that
                // failure and returns false.
                sErrorXML = "<ERROR><ERRORTYPE>EXCEPTION</ERRORTYPE><MESSAGE>" + ExceptionObj.Message + "</MESSAGE></ERROR>";
                bError = CanRetry(sErrorXML, RetryCount, ref IterationCount, RetrySleepDuration, sMethodName, sStackTraceText);
            }
            return bError;
        }

        /// <summary>
        /// Applies the retry rule to error XML supplied by the caller, adding the caller's method
        /// name and stack for the event log entry; the counter is advanced by the core overload.
        /// </summary>
        public static bool CanRetry(string ErrorXml, int RetryCount, ref int IterationCount, int RetrySleepDuration)
        {
            string sMethodName = "";
            string sStackTraceText = "";
            try
            {
                System.Diagnostics.StackTrace tStack = new System.Diagnostics.StackTrace(false);
                if (tStack != null)
                {
                    sMethodName = tStack.GetFrame(1).GetMethod().ToString();
                    sStackTraceText = tStack.ToString().Substring(tStack.ToString().IndexOf("\r\n") + 2);
                }
            }
            catch
            {
            }
            return CanRetry(ErrorXml, RetryCount, ref IterationCount, RetrySleepDuration, sMethodName, sStackTraceText);
        }

        /// <summary>
        /// Core retry rule. It returns true only when an ERROR of type EXCEPTION carries one of the
        /// two connection-drop messages and IterationCount, after being raised by one, is still not
        /// equal to RetryCount.
        /// </summary>
        private static bool CanRetry(string ErrorXml, int RetryCount, ref int IterationCount, int RetrySleepDuration, string MethodName, string StackTraceTextObj)
        {
            XmlDocument objDoc = null;
            string sErrorType = null;
            string sErrorMessage = null;
            bool bError = false;
            string sSelectNode = null;

            // Null or empty XML returns false without sleeping.
            if (!String.IsNullOrEmpty(ErrorXml))
            {
                try
                {
                    objDoc = new XmlDocument();
                    objDoc.XmlResolver = null;
                    objDoc.LoadXml(ErrorXml);

                    // Accepts two shapes: a single root ERROR element, or an ERRORCOLLECTION root
                    // holding several ERROR elements.
                    if (objDoc.SelectSingleNode("ERROR/ERRORTYPE") != null)
                    {
                        sSelectNode = "ERROR";
                    }
                    else
                    {
                        sSelectNode = "ERRORCOLLECTION/ERROR";
                    }

                    foreach (XmlNode objErrorNode in objDoc.SelectNodes(sSelectNode))
                    {
                        // Each ERROR must have an ERRORTYPE child; a missing one throws, and the
                        // catch below returns false.
                        sErrorType = objErrorNode.SelectSingleNode("ERRORTYPE").InnerText.ToUpper();

                        // A nested EXCEPTION/MESSAGE takes precedence over a direct MESSAGE child.
                        if (objErrorNode.SelectSingleNode("EXCEPTION/MESSAGE") != null)
                        {
                            sErrorMessage = objErrorNode.SelectSingleNode("EXCEPTION/MESSAGE").InnerText.Trim();
                        }
                        else
                        {
                            sErrorMessage = objErrorNode.SelectSingleNode("MESSAGE").InnerText.Trim();
                        }

                        if (sErrorType == "EXCEPTION")
                        {
                            // Matching is case-insensitive because the message is upper-cased
                            // before the substring tests.
                            if (sErrorMessage.ToUpper().Contains("CONNECTION WAS FORCIBLY CLOSED") || sErrorMessage.ToUpper().Contains("A TRANSPORT-LEVEL ERROR HAS OCCURRED"))
                            {
                                // The counter lives with the caller through ref, so it grows
                                // across calls for one operation and is logged with the attempt
                                // number.
                                IterationCount = IterationCount + 1;
                                bError = true;
                                ErrorXml = null;
                                WriteToEventLog("Thread ID :" + System.Threading.Thread.CurrentThread.GetHashCode() + "\r\nMethod : " + MethodName + ", " + IterationCount.ToString() + " Execution Failed\r\nError Message : " + sErrorMessage + "\r\nStack :" + StackTraceTextObj, System.Diagnostics.EventLogEntryType.Warning);
                            }
                        }
                        //Sleep only if the iteration is has not yet completed all retry attempts
                        if (bError && RetryCount == IterationCount)
                        {
                            // Example with RetryCount 3 and IterationCount starting at 0: the
                            // first two transient errors raise the count to 1 and 2 and return
                            // true, and the third raises it to 3, equal to RetryCount, so the
                            // result turns false and the error reaches the caller.
                            bError = false; //It is ok to get error after n retries, we should get this exception irrespective of the Query execution                            
                        }
                        else
                        {
                            // A granted retry waits RetrySleepDuration milliseconds here before
                            // true is returned.
                            System.Threading.Thread.Sleep(RetrySleepDuration);
                        }
                        if (bError)
                        {
                            // A granted retry ends the scan; any later ERROR nodes are not
                            // examined.
                            break;
                        }
                    }

                }
                catch (Exception exp)
                {
                    // Malformed XML or missing elements give false, so the caller stops retrying,
                    // and the failure is written as a warning.
                    bError = false;
                    WriteToEventLog("Thread ID :" + System.Threading.Thread.CurrentThread.GetHashCode() + "\r\nMethod : CanRetry Execution Failed\r\nError Message : " + exp.Message + "\r\nStack :" + StackTraceTextObj, System.Diagnostics.EventLogEntryType.Warning);
                }


            }
            return bError;
        }


        /// <summary>
        /// Writes an entry under the source "DataAccessLayer" on the local machine ("."), first
        /// making sure the source is registered to the fixed log name. Creating or deleting sources
        /// needs administrative rights; any failure, including that one, is swallowed and nothing
        /// is written.
        /// </summary>
        public static void WriteToEventLog(string EventMessage, System.Diagnostics.EventLogEntryType EventLogType)
        {
            string sSource = "DataAccessLayer";
            string sLog = "Contoso Operations";
            string sEvent = ".";
            string sLogFormat = null;
            System.Diagnostics.EventLog oEventLog = null;

            try
            {

                if (System.Diagnostics.EventLog.SourceExists(sSource, sEvent))
                {
                    sLogFormat = System.Diagnostics.EventLog.LogNameFromSourceName(sSource, sEvent);
                    // Case-insensitive comparison; a source registered under any other log is
                    // removed and registered again under the fixed log.
                    if (String.Compare(sLog, sLogFormat, true) != 0)
                    {
                        System.Diagnostics.EventLog.DeleteEventSource(sSource);
                        System.Diagnostics.EventLog.CreateEventSource(sSource, sLog);
                    }
                }
                else
                {
                    System.Diagnostics.EventLog.CreateEventSource(sSource, sLog);
                }

                // The log, machine and source given here must match the registration above for
                // WriteEntry to succeed.
                oEventLog = new System.Diagnostics.EventLog(sLog, sEvent, sSource);
                oEventLog.WriteEntry(EventMessage, EventLogType);

            }
            catch { }
        }

        //---------------------------------------------
        // GetXMLManagerInstance
        //---------------------------------------------
        private XMLRepository.IXMLRepository GetXMLManagerInstance()
        {
            // Loads XMLManager.dll from the directory given by ALCommon.GetInstallationDir rather
            // than from m_InstalledPath. The type Welbeza.XMLManager must have a constructor
            // taking one string, the tenant name, and must implement IXMLRepository, or creation
            // or the cast throws.
            try
            {
                Assembly objAssembly = null;
                Type objType = null;
                System.Text.StringBuilder sbInstalledPath = null;

                string sInstalledPath = ALCommon.GetInstallationDir();
                string sAssemblyName = "XMLManager";
                sbInstalledPath = new System.Text.StringBuilder();
                sbInstalledPath.AppendFormat("{0}Binaries\\{1}.dll", sInstalledPath, sAssemblyName);

                objAssembly = Assembly.LoadFrom(sbInstalledPath.ToString());
                objType = objAssembly.GetType("Welbeza.XMLManager", true);
                XMLRepository.IXMLRepository objXMLManager = (XMLRepository.IXMLRepository)Activator.CreateInstance(objType, new object[] { TenantName });
                return (objXMLManager);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Holds one tenant's settings parsed from its XML file; instances are kept in CacheManager and
    /// copied into DataManager objects by initMembers.
    /// </summary>
    public class Tenant
    {
        public string ConnectionString;
        public string ConnectionStringForRead;
        public string ODSConnectionStringForRead;
        public string ODSConnectionString;
        public long SessionTimeOut;
        public bool TraceEnabled;
        public string DataBaseType;
        public string Name;
        public string InstalledPath;
        public string AssemblyName;
        public string ConfigurationPath;
        /// <summary>
        /// Upper-cased table names to preload into the cache; null when the file lists none.
        /// </summary>
        public string[] CacheTableList;
        public string FTSLogicalOperator;
        public int RetrySleepDuration;
        //-----------------------------------------------
        // Tenant
        //-----------------------------------------------
        public Tenant(string tenantName)
        {
            // All parsing happens during construction, so a missing file or required node makes
            // the constructor throw.
            Init(tenantName);
        }
        //-----------------------------------------------
        // Init
        //-----------------------------------------------
        public void Init(string tenantName)
        {
            XmlDocument objXMLDoc = null;
            XmlNode objNode = null;
            XmlNodeList objCacheNodes = null;
            int iCount = 0;
            XmlNode objSessionNode = null;
            XmlNode objRetrySleepDuration = null;
            try
            {
                Name = tenantName;
                // Same registry value that InitTenantConfiguration reads; used as the prefix for
                // the processor DLL path.
                InstalledPath = RegistrySettings.ReadValue("SOFTWARE\\WELBEZA", "Installed Path");

                ConfigurationPath = ALCommon.GetTenantXMLPath(tenantName);
                objXMLDoc = new XmlDocument();
                objXMLDoc.XmlResolver = null;
                // Resolving is disabled above, so the file is loaded without fetching any external
                // DTDs or entities.
                objXMLDoc.Load(ConfigurationPath);

                //Connection string for Normal
                objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRING");
                ConnectionString = ALCommon.Decrypt(objNode.InnerText);
                objNode = null;

                //Connection string for stored procedure
                objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRINGFORSP");
                ConnectionStringForRead = ALCommon.Decrypt(objNode.InnerText);
                objNode = null;

                //Connection string for stored procedure(On ODS DB)
                objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRINGFORODSSP");
                if (objNode != null)
                {
                    // Optional node; when it is absent the field stays null.
                    ODSConnectionStringForRead = ALCommon.Decrypt(objNode.InnerText);
                }
                objNode = null;
                
                //Connection string for Normal(On ODS DB)
                objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRINGFORODS");
                if (objNode != null)
                {
                    // Optional node; when it is absent the field stays null, and the
                    // three-argument DataManager constructor would then receive null for ODS
                    // setup.
                    ODSConnectionString = ALCommon.Decrypt(objNode.InnerText);
                }
                objNode = null;

                //Retry sleep duration in mill sec
                objRetrySleepDuration = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/RETRYSLEEPDURATION");
                if (objRetrySleepDuration != null && objRetrySleepDuration.InnerText != "")
                {
                    // Values above 32767 throw OverflowException; a missing or empty node falls
                    // back to 1000 ms below.
                    RetrySleepDuration = Convert.ToInt16(objRetrySleepDuration.InnerText);
                }
                else
                {
                    RetrySleepDuration = 1000;
                }

                //SessionTimeOut
                objSessionNode = objXMLDoc.SelectSingleNode("CONFIGURATION/SESSION");
                if (objSessionNode == null)
                {
                    SessionTimeOut = 43200;
                }
                else
                {
                    // GetAttribute returns an empty string when Timeout is missing, and
                    // Convert.ToInt64 then throws FormatException.
                    SessionTimeOut = Convert.ToInt64(((XmlElement)objSessionNode).GetAttribute("Timeout")); 
                }
                objSessionNode = null;

                //DataBaseType
                objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/DATABASETYPE");
                DataBaseType = objNode.InnerText;
                objNode = null;

                //Tracing
                objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/TRACING");
                if (objNode != null)
                {
                    // Only "true" in any casing enables tracing.
                    if (objNode.InnerText.ToUpper() == "TRUE")
                    {
                        TraceEnabled = true;
                    }
                    else
                    {
                        TraceEnabled = false;
                    }
                }
                else
                {
                    TraceEnabled = false;
                }
                objNode = null;

                //Assembly name
                objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/DATABASE/ASSEMBLYNAME");
                AssemblyName = objNode.InnerText;
                objNode = null;

                //Retrieve the list of tables to be cached
                objCacheNodes = objXMLDoc.SelectNodes("CONFIGURATION/CACHE/TABLE");
                // Example: three TABLE nodes "Orders", "Users" and "Codes" give {"ORDERS",
                // "USERS", "CODES"}; with no nodes the list stays null and initializeCache returns
                // at once.
                if (objCacheNodes.Count > 0)
                {
                    CacheTableList = new string[objCacheNodes.Count];
                    foreach (XmlNode tmpNode in objCacheNodes)
                    {
                        CacheTableList[iCount++] = tmpNode.InnerText.ToUpper();
                    }
                    objCacheNodes = null;
                }

                //FTSLogicalOperator
                objNode = objXMLDoc.SelectSingleNode("CONFIGURATION/FULLTEXTSEARCH/LOGICALOPERATOR");
                if (objNode != null)
                {
                    FTSLogicalOperator = objNode.InnerText;
                }
                else
                {
                    // Null means no operator was configured; initMembers copies it as is.
                    FTSLogicalOperator = null; 
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Carries a parameter's name, value and data-type name, all as strings; nothing here converts
    /// or checks them.
    /// </summary>
    public class DynamicSQLParameter
    {
        public string m_ParameterName;
        public string m_ParameterValue;
        public string m_ParameterDataType;

        public DynamicSQLParameter(string sParametename, string sParameterValue, string sParameterDataType)
        {
            m_ParameterName = sParametename;
            m_ParameterValue = sParameterValue;
            m_ParameterDataType = sParameterDataType;       

        }

        public DynamicSQLParameter()
        {

        }
    }
}
