using System;
using System.Collections.Specialized;
using System.IO;
using System.Data;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Data.SqlClient;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager;
using Welbeza.ObjectManager.Search;
using Welbeza.ObjectManager.ETFTManagement;
using Welbeza.ObjectManager.EntityFacetManagement;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.FileAccessLayer;

namespace Welbeza
{
    /// <summary>
    /// Relies on UserID, CurrentLanguage, TenantName, OMDataManager, OMODSDataManager and
    /// IsOperationInTransaction, which are not declared in this class. Every entry point reassigns
    /// or reuses the shared OMDataManager and closes its provider in a finally block, so two calls
    /// on one instance work on the same data-manager reference.
    /// </summary>
    public class ObjectManagerClass : ObjectManager.ObjectManagerBase
    {
        #region members
        /// <summary>
        /// Callback set through the write-only FileTransfer property. GetData, the string overload
        /// of GetHierarchialData and GetFiles hand it to the search or file-system object they
        /// create; it stays null unless a caller assigns it.
        /// </summary>
        private FileTransferDelegate.OnFileTransfer m_delFileTransfer;
        /// <summary>
        /// Attempt limit passed to DataManager.CanRetry by every retry loop here: Execute's
        /// transactional path, each operation in executeTransactionlessOperation, GetData,
        /// GetTypeData and both GetHierarchialData overloads.
        /// </summary>
        private int RetryCount = 3;
        /// <summary>
        /// Pause value handed to DataManager.CanRetry between attempts. It is read fresh on every
        /// call, so it follows whichever DataManager the current attempt created.
        /// </summary>
        private int RetrySleepDuration
        {
            get
            {
                // Before any entry point has created or received a data manager, the fixed value
                // 1000 is used instead of the data manager's setting.
                if (OMDataManager == null)
                {
                    return 1000;
                }
                else
                {
                    return OMDataManager.RetrySleepDuration;
                }
            }
        }

        /// <summary>
        /// Write-only; there is no getter, so the stored delegate is reachable only through the
        /// calls that pass it on.
        /// </summary>
        public FileTransferDelegate.OnFileTransfer FileTransfer
        {
            set
            {
                m_delFileTransfer = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Parameterless constructor; identity, language and tenant come from the base class
        /// defaults.
        /// </summary>
        public ObjectManagerClass() : base()
        {
        }

        /// <summary>
        /// Passes only the tenant to the base; TraceEnabled is not forwarded or stored.
        /// </summary>
        public ObjectManagerClass(string TenantName, bool TraceEnabled) : base(TenantName)
        {

        }

        /// <summary>
        /// Forwards user, language and tenant to the base; TraceEnabled is not forwarded or stored.
        /// </summary>
        public ObjectManagerClass(ulong UserID, string CurrentLanguage, string TenantName, bool TraceEnabled) : base(UserID, CurrentLanguage, TenantName)
        {
        }

        /// <summary>
        /// Accepts a DataManager built by the caller. GetFiles reuses an existing OMDataManager,
        /// but Execute, GetData, GetHierarchialData and the read path replace it with new instances
        /// when they run.
        /// </summary>
        public ObjectManagerClass(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj) : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Executes an operation queue. The root INPUTXML or InputXML element carries an optional
        /// Transaction flag (default true), a Tracing flag and ExecuteOperationOnMomDB and
        /// IsSchemaUpdateForODS attributes. Each attempt reloads the caller's original text, so a
        /// retry never sees nodes added by a failed attempt. On the transactional path every early
        /// return exits through the finally block, which still closes providers and calls CanRetry,
        /// but that result is ignored once a return value has been chosen. The input is handed back
        /// through InputXML in its modified form, including any primary-key elements appended
        /// during file processing.
        /// </summary>
        public string Execute(ref string InputXML)
        {
            OMError ErrorObj = null;
            string ResponseXML = null;
            StringBuilder ErrorCollectionXML = null;
            XmlDocument InputXmlDoc = null;
            XmlNodeList Operations = null;
            XmlNode TracingNode = null;
            XmlNode IsAllWithinTransactionNode = null;
            bool Tracing = false;
            bool bIsAllWithinTransaction = true;
            string OutputXML = null;
            XmlNodeList FileNodes = null;
            FileSystemManager FileSystemManagerObj = null;
            XmlNode FileNode = null;
            XPathDocument XPathDoc;
            XPathNavigator XPathNav;
            bool bIsFileSystemNodeProcessedSuccessfully = false;
            bool canRetry = true;
            string errorType = null;
            string inputXML = null;
            int retryAttempts = 0;
            string executeOperationOnOM = "FALSE";
            bool isODSUpdated = true;
            string strExecuteOperationOnOM = null;
            ulong transactionID = 0;
            bool isFSOperationDone = false;
            // Keeps the caller's text untouched so each pass of the loop below can restore
            // InputXML from it. InputXML is overwritten with the modified document before the
            // method returns.
            inputXML = InputXML;
            // The loop repeats only when the finally block's CanRetry call says so. The
            // transactionless branch sets canRetry to false because that method retries each
            // operation itself.
            while (canRetry)
            {
                try
                {
                    // Restores the original input before every attempt. InputXML is passed by
                    // reference and may hold a reserialized document from a previous attempt.
                    InputXML = inputXML;
                    ResponseXML = null;
                    ErrorCollectionXML = new StringBuilder();
                    InputXmlDoc = new XmlDocument();
                    // Malformed XML throws here. The outer catch turns the exception into an
                    // ExecError response, and CanRetry then decides whether to try again.
                    InputXmlDoc.LoadXml(InputXML);

                    // GetAttribute returns an empty string when the attribute is missing. If the
                    // root is not upper-case INPUTXML, the variable keeps its previous value,
                    // which is null on the first attempt.
                    if (InputXmlDoc.SelectSingleNode("INPUTXML") != null)
                    {
                        strExecuteOperationOnOM = ((XmlElement)InputXmlDoc.SelectSingleNode("INPUTXML")).GetAttribute("ExecuteOperationOnMomDB", "");
                    }

                    // Only a case-insensitive "FALSE" disables the main execution step. An empty
                    // or null value compares as unequal, so isODSUpdated stays true. With
                    // isODSUpdated false, file nodes and operations are skipped and only the ODS
                    // step below can run.
                    if (string.Compare(strExecuteOperationOnOM, "FALSE", true) == 0)
                    {
                        isODSUpdated = false;
                    }
                    else
                    {
                        isODSUpdated = true;
                    }

                    // Each setting is looked up first in the mixed-case layout and then in the
                    // upper-case layout; the two layouts are never mixed within one lookup.
                    // Convert.ToBoolean accepts only "true" or "false" in any casing and throws on
                    // anything else, which lands in the outer catch.
                    TracingNode = InputXmlDoc.SelectSingleNode("InputXML/Tracing");
                    if (TracingNode == null)
                    {
                        TracingNode = InputXmlDoc.SelectSingleNode("INPUTXML/TRACING");
                    }
                    if (TracingNode != null)
                    {
                        // The Tracing value is consumed only by the transactionless path, which
                        // passes it to each operation's DataManager.SetTracing.
                        Tracing = Convert.ToBoolean(TracingNode.InnerText);
                    }
                    else
                    {
                        Tracing = false;
                    }

                    // With no Transaction element the whole queue runs in one scope (default true
                    // below).
                    IsAllWithinTransactionNode = InputXmlDoc.SelectSingleNode("InputXML/Transaction");
                    if (IsAllWithinTransactionNode == null)
                    {
                        IsAllWithinTransactionNode = InputXmlDoc.SelectSingleNode("INPUTXML/TRANSACTION");
                    }
                    if (IsAllWithinTransactionNode != null)
                    {
                        bIsAllWithinTransaction = Convert.ToBoolean(IsAllWithinTransactionNode.InnerText);
                    }
                    else
                    {
                        bIsAllWithinTransaction = true;
                    }

                    // A queue-level transaction cannot contain an operation that opts out. The
                    // check happens before any data manager or file system manager is created, so
                    // nothing has to be rolled back.
                    if (bIsAllWithinTransaction)
                    {
                        // translate() upper-cases the element text, so "false", "False" and
                        // "FALSE" all match. Both casings of the element layout are checked.
                        if (InputXmlDoc.SelectSingleNode("InputXML/Operation[Transaction[translate(text(), 'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE']]") != null ||
                            InputXmlDoc.SelectSingleNode("INPUTXML/OPERATION[TRANSACTION[translate(text(), 'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE']]") != null)
                        {

                            ErrorObj = new OMError(OMErrorCodes.ExecError, "Cannot set Transaction = False at Operation level when Transaction is set to True at OperationQueue level",
                        OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Warning);

                            // The warning is returned at once and not retried; the finally block
                            // still runs and closes any data manager left on the instance from an
                            // earlier call.
                            ResponseXML = "<ERRORCOLLECTION> " + ErrorObj.Serialize() + "</ERRORCOLLECTION>";
                            return ResponseXML;
                        }
                    }

                    // Operations are taken in document order. If the mixed-case layout yields
                    // none, the upper-case list is used, and that list may also be empty.
                    Operations = InputXmlDoc.SelectNodes("InputXML/Operation");
                    if (Operations.Count == 0)
                    {
                        Operations = InputXmlDoc.SelectNodes("INPUTXML/OPERATION");
                    }

                    // "descendant::" from the document node finds FileSystem elements anywhere in
                    // the input, not only under operations. The upper-case name is tried only when
                    // the mixed-case search finds none.
                    FileNodes = InputXmlDoc.SelectNodes("descendant::FileSystem");
                    if (FileNodes.Count == 0)
                    {
                        FileNodes = InputXmlDoc.SelectNodes("descendant::FILESYSTEM");
                    }

                    if (bIsAllWithinTransaction)
                    {
                        // Stored on the instance so the BATCHUPDATE dispatchers can pass it to
                        // Entity and Facet constructors.
                        IsOperationInTransaction = bIsAllWithinTransaction;

                        // RequiresNew starts an ambient transaction independent of any transaction
                        // the caller holds, with a one-hour timeout. Leaving the scope without
                        // Complete rolls back everything that enlisted in it.
                        using (System.Transactions.TransactionScope executeTransactionScope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.RequiresNew, new System.TimeSpan(1, 0, 0)))
                        {
                            string tempErrorXML = null;
                            try
                            {
                                // A fresh data manager per attempt, created inside the scope. This
                                // replaces any OMDataManager passed to a constructor or left by an
                                // earlier call.
                                OMDataManager = new DataManager(TenantName, true);

                                transactionID = 0;
                                FileSystemManagerObj = null;
                                // The file system manager shares the attempt's data manager. It
                                // stages file operations that are committed or rolled back only
                                // after the database outcome is known.
                                FileSystemManagerObj = new FileSystemManager(UserID, TenantName, true, OMDataManager);

                                // Attached before any operation runs, so code holding
                                // OMDataManager reaches the same FileSystemManager that this
                                // method later commits or rolls back.
                                OMDataManager.FileSystemManager = FileSystemManagerObj;
                                // The XML repository is initialised against the same data manager;
                                // its staged work is committed or rolled back together with the
                                // file system work.
                                OMDataManager.XMLRepository.Init(OMDataManager);

                                // When ExecuteOperationOnMomDB is FALSE, this whole block is
                                // skipped and ResponseXML stays null, so execution goes straight
                                // to the ODS decision.
                                if (isODSUpdated == true)
                                {
                                    // File nodes are processed before any operation so that
                                    // generated primary keys are already written into the input
                                    // document when the operations read their PARAM contents.
                                    if (FileNodes.Count > 0)
                                    {
                                        try
                                        {
                                            foreach (XmlNode TempNode in FileNodes)
                                            {
                                                FileNode = TempNode;
                                                // ProcessFileSystemNode returns null on success. The
                                                // node is passed by reference, but only its document
                                                // is changed, by appending a primary-key element
                                                // when one is missing.
                                                ResponseXML = ProcessFileSystemNode(FileSystemManagerObj, ref FileNode);
                                                if (ResponseXML != null)
                                                {
                                                    // The first failure is wrapped in ERRORCOLLECTION
                                                    // and stops the loop. For example, with three
                                                    // FileSystem nodes where the second fails, the third
                                                    // is never processed and the success flag below
                                                    // stays false.
                                                    ResponseXML = "<ERRORCOLLECTION>" + ResponseXML + "</ERRORCOLLECTION>";
                                                    break;
                                                }
                                            }
                                            // Set only when every file node went through without a
                                            // response, so the commit gate below can tell a clean
                                            // file pass from an error.
                                            if (String.IsNullOrEmpty(ResponseXML))
                                                bIsFileSystemNodeProcessedSuccessfully = true;
                                        }
                                        catch
                                        {
                                            throw;
                                        }
                                    }

                                    if (ResponseXML == null)
                                    {
                                        // Runs only when file processing produced no response;
                                        // otherwise the file error is what gets reported.
                                        ResponseXML = executeTransactionOperation(OMDataManager, ref Operations);
                                    }
                                    if (!string.IsNullOrEmpty(ResponseXML))
                                    {
                                        // The ERRORTYPE text decides whether a non-empty response
                                        // is only a warning, which still allows the commit, or a
                                        // real error.
                                        errorType = ALCommon.GetInnerValue(ref ResponseXML, "<ERRORTYPE>", "</ERRORTYPE>");
                                    }
                                }

                                // Continues to the ODS step and the commit when there is no
                                // response or only a warning. Any other error type falls through
                                // to the rollback handling further down.
                                if (String.IsNullOrEmpty(ResponseXML) || (!String.IsNullOrEmpty(errorType) && errorType.ToUpper().Equals("WARNING")))
                                {
                                    // IsSchemaUpdateForODS is read only from the upper-case
                                    // INPUTXML root. When the attribute is missing, GetAttribute
                                    // yields an empty string, which fails the test below.
                                    if (InputXmlDoc.SelectSingleNode("INPUTXML") != null)
                                    {
                                        executeOperationOnOM = ((XmlElement)InputXmlDoc.SelectSingleNode("INPUTXML")).GetAttribute("IsSchemaUpdateForODS", "");
                                    }

                                    // A case-insensitive "TRUE" sends the same input to the ODS
                                    // object manager using a second data manager created inside
                                    // this scope.
                                    if (executeOperationOnOM.ToUpper() == "TRUE")
                                    {
                                        OMODSDataManager = new DataManager(TenantName, true, true);
                                        // The ODS result replaces ResponseXML, so a warning from
                                        // the main step is dropped when this branch runs. InputXML
                                        // here is the text as received, without the key elements
                                        // appended to InputXmlDoc.
                                        ResponseXML = ExecuteOperationsOnODS(InputXML);
                                    }
                                    else if (InputXmlDoc.SelectSingleNode("INPUTXML") != null && InputXmlDoc.SelectSingleNode("INPUTXML/OPERATION/OBJECTNAME") != null && InputXmlDoc.SelectSingleNode("INPUTXML/OPERATION/OBJECTNAME").InnerText == "FACETTYPE" && InputXmlDoc.SelectSingleNode("INPUTXML/OPERATION/METHOD") != null && InputXmlDoc.SelectSingleNode("INPUTXML/OPERATION/METHOD").InnerText == "DELETE")
                                    {
                                        // Also reached when the first upper-case operation is an
                                        // exact "FACETTYPE" "DELETE". The comparison is
                                        // case-sensitive and looks only at the first OPERATION
                                        // element.
                                        OMODSDataManager = new DataManager(TenantName, true, true);
                                        ResponseXML = ExecuteOperationsOnODS(InputXML);
                                    }

                                    if (!String.IsNullOrEmpty(ResponseXML))
                                    {
                                        // Re-reads the error type because the ODS call may have
                                        // replaced the response.
                                        errorType = ALCommon.GetInnerValue(ref ResponseXML, "<ERRORTYPE>", "</ERRORTYPE>");
                                    }

                                    // Second gate: only an empty response or a warning after the
                                    // ODS step leads to the commit block, which always returns
                                    // from the method.
                                    if (String.IsNullOrEmpty(ResponseXML) || (!String.IsNullOrEmpty(errorType) && errorType.ToUpper().Equals("WARNING")))
                                    {
                                        // && binds tighter than ||, so this reads as "no file
                                        // nodes, or all file nodes succeeded". When
                                        // ExecuteOperationOnMomDB is FALSE and file nodes exist,
                                        // the flag stays false, the commit is skipped and the
                                        // staged file work is rolled back below.
                                        if (!(FileNodes.Count > 0) || FileNodes.Count > 0 && bIsFileSystemNodeProcessedSuccessfully != false)
                                        {
                                            try
                                            {
                                                // Commit order matters: the main SQL transaction,
                                                // then the ODS one, then Complete on the scope.
                                                // isFSOperationDone is set only after all three have
                                                // succeeded, and it decides whether the staged file
                                                // and XML work is kept.
                                                OMDataManager.DataProvider.TransactionObj.Commit();
                                                if (OMODSDataManager != null)
                                                {
                                                    OMODSDataManager.DataProvider.TransactionObj.Commit();
                                                }

                                                executeTransactionScope.Complete();
                                                // From here on, the staged file system and XML
                                                // repository operations are committed, in this block
                                                // or in the outer catch if a later step throws.
                                                isFSOperationDone = true;
                                            }
                                            catch (Exception ex)
                                            {
                                                // Log records are comma-separated quoted fields with
                                                // embedded quotes doubled. The thread id is used as
                                                // the session id, so each managed thread writes to
                                                // its own file.
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"Exception in Execute_OM() while committing transaction or completing scope:" + ex.Message.Replace("\"", "\"\"") + "\"");
                                                ErrorObj = new OMError(OMErrorCodes.ExecError, "Error in Executing Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Error, ex);
                                                ResponseXML = ErrorObj.Serialize();

                                                // Only this exact exception text is treated as the
                                                // in-doubt case. Any other commit failure is
                                                // rethrown, and the outer catch then rolls back the
                                                // staged file work because isFSOperationDone is
                                                // still false.
                                                if (ex.Message.Contains("This SqlTransaction has completed; it is no longer usable"))
                                                {
                                                    if (FileSystemManagerObj != null)
                                                    {
                                                        // The reason string is passed through as a label.
                                                        // The results of both in-doubt calls are only logged
                                                        // and do not change the response.
                                                        ErrorObj = FileSystemManagerObj.HandleInDoubtTransactions("ZOMBIE EXCEPTION");
                                                        if (ErrorObj != null)
                                                        {
                                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"HandleInDoubtTransactions returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                                        }

                                                        ErrorObj = OMDataManager.XMLRepository.HandleInDoubtTransactions("ZOMBIE EXCEPTION");
                                                        if (ErrorObj != null)
                                                        {
                                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"HandleInDoubtTransactions for XML returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                                        }

                                                        tempErrorXML = OMDataManager.DataProvider.DisposeDeferredQueryDataTablesIfAny();
                                                        if (!string.IsNullOrEmpty(tempErrorXML))
                                                        {
                                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"DisposeDeferredQueryDataTablesIfAny() returned TempErrorXML:" + tempErrorXML.Replace("\"", "\"\"") + "\"");
                                                        }

                                                        // Returns the commit error directly. The retry loop
                                                        // is not re-entered, and the scope is disposed
                                                        // without Complete.
                                                        return ResponseXML;
                                                    }
                                                }
                                                else
                                                {
                                                    throw ex;
                                                }
                                            }
                                        }
                                        // Staged file work is committed before XML repository
                                        // work. Each call's error is only logged, and ErrorObj
                                        // ends up holding the XML commit's result, so only that
                                        // result can replace the response below.
                                        if (isFSOperationDone)
                                        {
                                            ErrorObj = FileSystemManagerObj.CommitFileSystemOperations();
                                            if (ErrorObj != null)
                                            {
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"CommitFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                            }

                                            ErrorObj = OMDataManager.XMLRepository.CommitXMLOperations();
                                            if (ErrorObj != null)
                                            {
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"CommitXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                            }

                                            // Cache entries are evicted only after the database
                                            // commit and the staged commits, so readers do not
                                            // reload stale data before the change is durable.
                                            RemoveCahcedItems();
                                        }
                                        else
                                        {
                                            // Reached when the commit gate failed. The scope will
                                            // be disposed without Complete, so the database work
                                            // is rolled back together with the staged work.
                                            ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                            if (ErrorObj != null)
                                            {
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                            }

                                            ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                            if (ErrorObj != null)
                                            {
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                            }
                                        }

                                        // Whatever the last commit or rollback call returned
                                        // replaces the response, including any earlier warning.
                                        if (ErrorObj != null)
                                        {
                                            ResponseXML = ErrorObj.Serialize(true);
                                        }

                                        // Deferred query tables are released on every path through
                                        // the commit block; a problem here is only logged.
                                        tempErrorXML = OMDataManager.DataProvider.DisposeDeferredQueryDataTablesIfAny();
                                        if (!string.IsNullOrEmpty(tempErrorXML))
                                        {
                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"DisposeDeferredQueryDataTablesIfAny() returned TempErrorXML:" + tempErrorXML.Replace("\"", "\"\"") + "\"");
                                        }

                                        // The caller receives the document with any appended
                                        // primary-key elements, which the ODS step did not see.
                                        InputXML = InputXmlDoc.OuterXml;

                                        return ResponseXML;
                                    }
                                }

                                // Reached with an error that was not a warning: from file
                                // processing, from the operations, or from the ODS step.
                                if (!string.IsNullOrEmpty(ResponseXML))
                                {
                                    try
                                    {
                                        transactionID = 0;
                                        // The response may be an ERRORCOLLECTION with several
                                        // errors; the descendant search finds an ERROR or
                                        // EXCEPTION entry anywhere in it.
                                        XPathDoc = new XPathDocument(new StringReader(ResponseXML));
                                        XPathNav = XPathDoc.CreateNavigator();
                                        if (XPathNav.SelectSingleNode("//ERROR/ERRORTYPE[text()='ERROR' or text()='EXCEPTION']") != null)
                                        {
                                            XmlDocument ErrorXmlDoc = new XmlDocument();
                                            ErrorXmlDoc.LoadXml(ResponseXML);
                                            // Takes the first TRANSACTIONID in the response. A
                                            // non-numeric value makes ulong.Parse throw into the
                                            // outer catch.
                                            XmlNode transactionIDNode = ErrorXmlDoc.SelectSingleNode("//ERROR/TRANSACTIONID");
                                            if (transactionIDNode != null && !string.IsNullOrEmpty(transactionIDNode.InnerText))
                                            {
                                                transactionID = ulong.Parse(transactionIDNode.InnerText);
                                            }

                                            // Cancel the outstanding file system operations queued during this execution
                                            try
                                            {
                                                // Rollback rules: with no id, roll back the
                                                // manager's own staged work; with the manager's own
                                                // id, roll back once; with a different id, roll back
                                                // the manager's work, switch both the file and XML
                                                // managers to the reported id, and roll back again.
                                                if (FileSystemManagerObj != null)
                                                {
                                                    if (transactionID != 0)
                                                    {
                                                        // Matching id: a single rollback of the file and XML
                                                        // work staged under this manager's transaction.
                                                        if (FileSystemManagerObj.TranscationId == transactionID)
                                                        {
                                                            ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                                            if (ErrorObj != null)
                                                            {
                                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                                            }

                                                            ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                                            if (ErrorObj != null)
                                                            {
                                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Mismatch example: the manager holds 101 and the
                                                            // error reports 205. Work staged under 101 is rolled
                                                            // back first, then under 205.
                                                            ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                                            if (ErrorObj != null)
                                                            {
                                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                                            }
                                                            ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                                            if (ErrorObj != null)
                                                            {
                                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                                            }
                                                            // Both managers are switched to the failing id so
                                                            // the second pair of rollbacks targets the work
                                                            // recorded under it. The results of that pair are
                                                            // not checked.
                                                            FileSystemManagerObj.TranscationId = transactionID;
                                                            OMDataManager.XMLRepository.TranscationId = transactionID;
                                                            FileSystemManagerObj.RollbackFileSystemOperations();
                                                            OMDataManager.XMLRepository.RollbackXMLOperations();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No id in the error: roll back only what this
                                                        // manager staged.
                                                        ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                                        if (ErrorObj != null)
                                                        {
                                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                                        }
                                                        ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                                        if (ErrorObj != null)
                                                        {
                                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                throw;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        throw;
                                    }
                                }


                                // Falling through to here means the scope is disposed without
                                // Complete, so the database work rolls back. ResponseXML keeps the
                                // error, and CanRetry may start another attempt.
                                tempErrorXML = OMDataManager.DataProvider.DisposeDeferredQueryDataTablesIfAny();
                                if (!string.IsNullOrEmpty(tempErrorXML))
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"DisposeDeferredQueryDataTablesIfAny() returned TempErrorXML:" + tempErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                            }
                            finally
                            {
                                // Disposing the scope without Complete rolls back its ambient
                                // transaction.
                                if (executeTransactionScope != null)
                                {
                                    executeTransactionScope.Dispose();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each operation gets its own scope and retries. Its OutputXML is not
                        // returned to the caller, and the false passed as bTransaction is replaced
                        // by each operation's own setting.
                        ResponseXML = executeTransactionlessOperation(ref Operations, Tracing, false, ref OutputXML);
                    }

                    // Reached after the transactional fall-through or the transactionless run; the
                    // caller gets the document as modified by file processing and parameter
                    // write-back.
                    InputXML = InputXmlDoc.OuterXml;
                }
                catch (Exception ex)
                {

                    // Any exception escaping an attempt becomes an ExecError response. CanRetry in
                    // the finally block then decides whether to try again with a fresh copy of the
                    // input.
                    ErrorObj = new OMError(OMErrorCodes.ExecError, "Error in Executing Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Error, ex);
                    ResponseXML = ErrorObj.Serialize();
                    transactionID = 0;
                    XmlDocument ErrorXmlDoc = new XmlDocument();
                    ErrorXmlDoc.LoadXml(ResponseXML);
                    // The serialized error is searched for a transaction id so the matching staged
                    // file work can be rolled back even without a file system manager.
                    XmlNode transactionIDNode = ErrorXmlDoc.SelectSingleNode("//ERROR/TRANSACTIONID");
                    if (transactionIDNode != null && !string.IsNullOrEmpty(transactionIDNode.InnerText))
                    {
                        transactionID = ulong.Parse(transactionIDNode.InnerText);
                    }

                    // FileSystemManagerObj is declared outside the loop, so it may come from this
                    // attempt or from an earlier one.
                    if (FileSystemManagerObj != null)
                    {
                        try
                        {
                            // If the database commit had already succeeded before the exception,
                            // the staged file and XML work is kept rather than rolled back, so
                            // files stay consistent with the committed data.
                            if (isFSOperationDone)
                            {
                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"CommitFileSystemOperations called with in catch block of Execute_OM() with ErrorXML:" + ResponseXML.Replace("\"", "\"\"") + "\"");

                                // Committing staged file work inside the error handler; failures
                                // of these calls go to the in-doubt handling below.
                                ErrorObj = FileSystemManagerObj.CommitFileSystemOperations();
                                if (ErrorObj != null)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"CommitFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                                ErrorObj = OMDataManager.XMLRepository.CommitXMLOperations();
                                if (ErrorObj != null)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"CommitXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                                //execute the caching functions here
                                RemoveCahcedItems();
                            }
                            else
                            {
                                // Database work did not commit, so the staged file and XML work is
                                // rolled back to match it.
                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackFileSystemOperations called with in catch block of Execute_OM() with ErrorXML:" + ResponseXML.Replace("\"", "\"\"") + "\"");
                                ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                if (ErrorObj != null)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                                ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                if (ErrorObj != null)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                            }
                        }
                        catch
                        {
                            // A failed commit or rollback of staged work leaves it in doubt.
                            // HandleInDoubtTransactions is called on both the file and XML
                            // managers with a label naming which step failed.
                            if (isFSOperationDone)
                            {
                                ErrorObj = FileSystemManagerObj.HandleInDoubtTransactions("ERROR while calling CommitFileSystemOperations()");
                                if (ErrorObj != null)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"HandleInDoubtTransactions returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                                ErrorObj = OMDataManager.XMLRepository.HandleInDoubtTransactions("ERROR while calling CommitFileSystemOperations()");
                                if (ErrorObj != null)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"HandleInDoubtTransactions for XML returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                            }
                            else
                            {
                                // Same in-doubt handling, labelled as a failed rollback.
                                ErrorObj = FileSystemManagerObj.HandleInDoubtTransactions("ERROR while calling RollbackFileSystemOperations()");
                                if (ErrorObj != null)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"HandleInDoubtTransactions returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                                ErrorObj = OMDataManager.XMLRepository.HandleInDoubtTransactions("ERROR while calling RollbackFileSystemOperations()");
                                if (ErrorObj != null)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"Execute_OM()\",\"HandleInDoubtTransactions for XML returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no file system manager but a known transaction id, a temporary
                        // manager is created only to roll back work recorded under that id.
                        if (transactionID != 0)
                        {
                            FileSystemManager fsm = new FileSystemManager(UserID, TenantName, true, OMDataManager);
                            fsm.TranscationId = transactionID;
                            fsm.RollbackFileSystemOperations();
                        }
                    }
                }
                finally
                {
                    // Providers are closed on every attempt, including early returns.
                    // OMODSDataManager is closed only if some attempt created it.
                    if (OMDataManager != null)
                    {
                        OMDataManager.DataProvider.Close();
                    }
                    if (OMODSDataManager != null)
                    {
                        OMODSDataManager.DataProvider.Close();
                    }
                    if (FileSystemManagerObj != null)
                    {
                        FileSystemManagerObj.CloseDatabaseConnection();
                    }

                    if (bIsAllWithinTransaction)
                    {
                        // Only the transactional path repeats here. CanRetry reads ResponseXML,
                        // counts attempts through retryAttempts and is given RetryCount and
                        // RetrySleepDuration.
                        canRetry = DataManager.CanRetry(ResponseXML, RetryCount, ref retryAttempts, this.RetrySleepDuration);
                    }
                    else
                    {
                        canRetry = false;
                    }

                }
            }

            // Reached after the final attempt, or when the transactionless path ran once.
            return ResponseXML;
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Runs every operation of the queue in order on the one data manager owned by Execute's
        /// scope. An ERROR or EXCEPTION stops the queue at once. Any other non-null response, such
        /// as a warning, is recorded and the queue continues. Returns an ERRORCOLLECTION with each
        /// recorded error carrying a copy of its operation, or null when every operation returned
        /// null.
        /// </summary>
        private string executeTransactionOperation(DataManager DataMangerObj, ref XmlNodeList OperationNodes)
        {
            XmlNodeList ParamNodes = null;
            XmlNode ObjectNameNode = null;
            XmlNode MethodNode = null;
            string MethodName = null;
            string ObjectName = null;
            string ResponseXML = null;
            string OutputXML = null;
            StringBuilder ErrorCollectionXML = null;
            bool bErrorOccurred = false;
            XPathDocument XPathDoc = null;
            XPathNavigator XPathNav = null;
            bool bIsError = false;
            XmlNode AccessControlNode = null;

            // The collection is returned only if something was appended, so the builder never
            // leaves the method half-closed.
            ErrorCollectionXML = new StringBuilder();
            ErrorCollectionXML.Append("<ERRORCOLLECTION>");
            foreach (XmlNode OperationNode in OperationNodes)
            {
                bIsError = false;
                // Mixed-case child names are tried before upper-case ones for ObjectName, Method
                // and Param.
                ObjectNameNode = OperationNode.SelectSingleNode("ObjectName");
                if (ObjectNameNode == null)
                {
                    ObjectNameNode = OperationNode.SelectSingleNode("OBJECTNAME");
                }
                if (ObjectNameNode != null)
                {
                    ObjectName = ObjectNameNode.InnerText;
                }
                else
                {
                    // "Unknown" matches no dispatcher case, so an operation without a name
                    // executes nothing and counts as success.
                    ObjectName = "Unknown";
                }

                MethodNode = OperationNode.SelectSingleNode("Method");
                if (MethodNode == null)
                {
                    MethodNode = OperationNode.SelectSingleNode("METHOD");
                }
                if (MethodNode != null)
                {
                    MethodName = MethodNode.InnerText;
                }
                else
                {
                    MethodName = "Unknown";
                }

                // The access-control override applies only to ENTITY CREATEDATA and UPDATEDATA
                // operations, compared case-insensitively.
                if (ObjectName.ToUpper().CompareTo("ENTITY") == 0)
                {
                    if (MethodName.ToUpper().CompareTo("CREATEDATA") == 0 || MethodName.ToUpper().CompareTo("UPDATEDATA") == 0)
                    {
                        AccessControlNode = OperationNode.SelectSingleNode("ACCESSCONTROLCHECKREQUIRED");
                        if (AccessControlNode != null)
                        {
                            // A non-boolean value throws here, before the operation runs, and the
                            // exception goes to Execute's catch.
                            DataMangerObj.DataProvider.IsAccessControlCheckRequired = Convert.ToBoolean(AccessControlNode.InnerText);
                        }
                    }
                }

                ParamNodes = OperationNode.SelectNodes("Param");
                if (ParamNodes.Count == 0)
                {
                    ParamNodes = OperationNode.SelectNodes("PARAM");
                }

                // Returns null on success or a serialized OMError; read results land in OutputXML,
                // which this method discards.
                ResponseXML = executeOperations(DataMangerObj, ObjectName, MethodName, ref ParamNodes, ref OutputXML);
                if (ResponseXML != null)
                {
                    // The XPath is relative to the document, so it matches only when the
                    // response's root is ERROR.
                    XPathDoc = new XPathDocument(new StringReader(ResponseXML));
                    XPathNav = XPathDoc.CreateNavigator();
                    if (XPathNav.SelectSingleNode("ERROR/ERRORTYPE[text()='ERROR' or text()='EXCEPTION']") != null)
                    {
                        bIsError = true;
                    }
                }

                // ERROR or EXCEPTION: the error is recorded with its operation and the loop stops,
                // so later operations are not run inside a transaction that will roll back.
                if (bIsError)
                {
                    ResponseXML = prepareErrorXML(OperationNode, ResponseXML);
                    ErrorCollectionXML.Append(ResponseXML);
                    bErrorOccurred = true;
                    break;
                }

                // Any other response, such as a warning, is recorded but the queue continues.
                if (ResponseXML != null)
                {
                    ResponseXML = prepareErrorXML(OperationNode, ResponseXML);
                    ErrorCollectionXML.Append(ResponseXML);
                    bErrorOccurred = true;
                }
                // Restores the default after each operation so an override from one ENTITY
                // operation does not carry over to the next.
                DataMangerObj.DataProvider.IsAccessControlCheckRequired = true;
            }

            if (bErrorOccurred)
            {
                ErrorCollectionXML.Append("</ERRORCOLLECTION>");
                return ErrorCollectionXML.ToString();
            }
            return null;
        }

        /// <summary>
        /// Runs each operation separately: its own retry loop, TransactionScope, DataManager and
        /// FileSystemManager. One operation's failure therefore never undoes another's committed
        /// work. Per-operation errors are gathered into one ERRORCOLLECTION. The result is null
        /// only when no ERROR element was appended, so warnings also produce a non-null result.
        /// bTransaction is replaced by each operation's own Transaction element.
        /// </summary>
        private string executeTransactionlessOperation(ref XmlNodeList OperationNodes, bool bTracing, bool bTransaction, ref string OutputXML)
        {
            XmlDocument ErrorCollectionDoc = null;
            XmlNode ObjectNameNode = null;
            XmlNode MethodNode = null;
            XmlNodeList ParamNodes = null;
            XmlNodeList ErrorNodes = null;
            string ObjectName = null;
            string MethodName = null;
            string ResponseXML = null;
            StringBuilder ErrorCollectionXML = null;
            XmlNodeList FileNodes = null;
            FileSystemManager FileSystemManagerObj = null;
            XmlNode FileNode = null;
            XmlNode TransactionNode = null;
            XPathDocument XPathDoc = null;
            XPathNavigator XPathNav = null;
            XmlNode AccessControlNode = null;
            OMError ErrorObj = null;
            StringBuilder OperationErrorXML = null;
            ulong transactionID = 0;
            // In-doubt flag for the current attempt; it keeps the normal commit or rollback of
            // staged work from running after HandleInDoubtTransactions has already been called.
            bool bInDoubtHandled = false;
            bool bScopeCompleted = false;
            bool bHasError = false;

            ErrorCollectionXML = new StringBuilder();
            ErrorCollectionXML.Append("<ERRORCOLLECTION>");
            // Operations run strictly in document order, and each finishes all its attempts before
            // the next begins.
            foreach (XmlNode OperationNode in OperationNodes)
            {
                // Retry state is local to each operation, so one operation's attempts do not use
                // up another's.
                bool canRetry = true;
                int retryAttempts = 0;
                // Snapshot of the operation's content before any attempt changes it, for example
                // through appended primary-key elements or rewritten PARAM values.
                string operationXML = OperationNode.InnerXml;
                while (canRetry)
                {
                    // Restores the snapshot each attempt. Replacing InnerXml rebuilds the child
                    // nodes, so all node lookups below are repeated on every attempt.
                    OperationNode.InnerXml = operationXML;
                    // Holds only this attempt's errors; it is recreated each attempt, so only the
                    // final attempt's errors reach the collection.
                    OperationErrorXML = new StringBuilder(1024);
                    ResponseXML = null;
                    FileNodes = null;
                    ErrorObj = null;
                    bInDoubtHandled = false;
                    bScopeCompleted = false;

                    // A missing Transaction element means the operation runs transactionally
                    // (true).
                    TransactionNode = OperationNode.SelectSingleNode("Transaction");
                    if (TransactionNode == null)
                    {
                        TransactionNode = OperationNode.SelectSingleNode("TRANSACTION");
                    }
                    if (TransactionNode != null)
                    {
                        bTransaction = Convert.ToBoolean(TransactionNode.InnerText);
                    }
                    else
                    {
                        bTransaction = true;
                    }
                    // Shared with the BATCHUPDATE dispatchers, and it decides below whether the
                    // SQL transaction is committed explicitly.
                    IsOperationInTransaction = bTransaction;

                    // RequiresNew with a one-hour timeout gives each attempt its own ambient
                    // transaction; disposing it without Complete rolls the attempt back.
                    using (System.Transactions.TransactionScope operationScope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.RequiresNew, new System.TimeSpan(1, 0, 0)))
                    {
                        try
                        {
                            // The second argument follows the operation's Transaction flag.
                            // OMDataManager is replaced on every attempt.
                            OMDataManager = new DataManager(TenantName, bTransaction);
                            FileSystemManagerObj = null;
                            FileSystemManagerObj = new FileSystemManager(UserID, TenantName, true, OMDataManager);
                            OMDataManager.FileSystemManager = FileSystemManagerObj;
                            OMDataManager.XMLRepository.Init(OMDataManager);
                            // Tracing from the queue root applies to every operation's data
                            // manager.
                            OMDataManager.SetTracing(bTracing);

                            // Only FILESYSTEM nodes under this operation's PARAM children count.
                            // Here the upper-case layout is tried first, the opposite of Execute.
                            FileNodes = OperationNode.SelectNodes("PARAM/descendant::FILESYSTEM");
                            if (FileNodes.Count == 0)
                            {
                                FileNodes = OperationNode.SelectNodes("Param/descendant::FileSystem");
                            }

                            if (FileNodes.Count > 0)
                            {
                                foreach (XmlNode TempNode in FileNodes)
                                {
                                    FileNode = TempNode;
                                    // Each file node may append a generated primary-key element to
                                    // its parent before the operation reads its parameters.
                                    ResponseXML = ProcessFileSystemNode(FileSystemManagerObj, ref FileNode);
                                    if (!string.IsNullOrEmpty(ResponseXML))
                                    {
                                        // The first file failure is recorded with the operation
                                        // and stops file processing; the operation itself is then
                                        // skipped.
                                        ResponseXML = prepareErrorXML(OperationNode, ResponseXML);
                                        OperationErrorXML.Append(ResponseXML);
                                        break;
                                    }
                                }
                            }

                            // Null means every file node succeeded (or there were none), so the
                            // operation can run.
                            if (ResponseXML == null)
                            {
                                ObjectNameNode = OperationNode.SelectSingleNode("ObjectName");
                                if (ObjectNameNode == null)
                                {
                                    ObjectNameNode = OperationNode.SelectSingleNode("OBJECTNAME");
                                }
                                if (ObjectNameNode != null)
                                {
                                    ObjectName = ObjectNameNode.InnerText;
                                }
                                else
                                {
                                    ObjectName = "Unknown";
                                }

                                MethodNode = OperationNode.SelectSingleNode("Method");
                                if (MethodNode == null)
                                {
                                    MethodNode = OperationNode.SelectSingleNode("METHOD");
                                }
                                if (MethodNode != null)
                                {
                                    MethodName = MethodNode.InnerText;
                                }
                                else
                                {
                                    MethodName = "Unknown";
                                }

                                // Parameters are read after file processing so that appended key
                                // elements are part of the PARAM contents.
                                ParamNodes = OperationNode.SelectNodes("Param");
                                if (ParamNodes.Count == 0)
                                {
                                    ParamNodes = OperationNode.SelectNodes("PARAM");
                                }

                                if (ObjectName.ToUpper().CompareTo("ENTITY") == 0)
                                {
                                    if (MethodName.ToUpper().CompareTo("CREATEDATA") == 0 || MethodName.ToUpper().CompareTo("UPDATEDATA") == 0)
                                    {
                                        AccessControlNode = OperationNode.SelectSingleNode("ACCESSCONTROLCHECKREQUIRED");
                                        if (AccessControlNode != null)
                                        {
                                            OMDataManager.DataProvider.IsAccessControlCheckRequired = Convert.ToBoolean(AccessControlNode.InnerText);
                                        }
                                    }
                                }

                                // Non-null means a serialized OMError of any type; it is recorded
                                // with a copy of the operation.
                                ResponseXML = executeOperations(OMDataManager, ObjectName, MethodName, ref ParamNodes, ref OutputXML);
                                if (ResponseXML != null)
                                {
                                    ResponseXML = prepareErrorXML(OperationNode, ResponseXML);
                                    OperationErrorXML.Append(ResponseXML);
                                }
                                // Resets the access-control default after the operation, whether
                                // or not it was overridden.
                                OMDataManager.DataProvider.IsAccessControlCheckRequired = true;
                            }

                            // Only ERROR or EXCEPTION blocks the commit. Warnings and an empty
                            // response both let the operation commit.
                            bHasError = false;
                            if (!string.IsNullOrEmpty(ResponseXML))
                            {
                                XPathDoc = new XPathDocument(new StringReader(ResponseXML));
                                XPathNav = XPathDoc.CreateNavigator();
                                // The response here came from prepareErrorXML, so its root is
                                // ERROR and this relative path applies.
                                bHasError = XPathNav.SelectSingleNode("ERROR/ERRORTYPE[text()='ERROR' or text()='EXCEPTION']") != null;
                            }

                            if (!bHasError)
                            {
                                try
                                {
                                    // The SQL transaction is committed explicitly only for
                                    // transactional operations; the scope is completed in both
                                    // cases.
                                    if (IsOperationInTransaction)
                                    {
                                        OMDataManager.DataProvider.TransactionObj.Commit();
                                    }
                                    operationScope.Complete();
                                    // Recorded so the catch block below knows the database work is
                                    // durable and the staged file work must be committed, not
                                    // rolled back.
                                    bScopeCompleted = true;
                                }
                                catch (Exception ex)
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"Exception in executeTransactionlessOperation() while calling Scope.Complete()" + (IsOperationInTransaction ? ":" : " in else:") + ex.Message.Replace("\"", "\"\"") + "\"");
                                    // Only this exact exception text is treated as in doubt; any
                                    // other failure is rethrown to this attempt's catch block.
                                    if (ex.Message.Contains("This SqlTransaction has completed; it is no longer usable"))
                                    {
                                        if (FileSystemManagerObj != null)
                                        {
                                            ErrorObj = FileSystemManagerObj.HandleInDoubtTransactions("ZOMBIE EXCEPTION");
                                            if (ErrorObj != null)
                                            {
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"HandleInDoubtTransactions returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                            }
                                            ErrorObj = OMDataManager.XMLRepository.HandleInDoubtTransactions("ZOMBIE EXCEPTION");
                                            if (ErrorObj != null)
                                            {
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"HandleInDoubtTransactions for XML returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                            }
                                            // Prevents the normal commit or rollback of staged
                                            // work below from running after the in-doubt handling.
                                            bInDoubtHandled = true;
                                        }
                                    }
                                    else
                                    {
                                        throw ex;
                                    }
                                }
                            }

                            // Rollback on error uses the same id rules as Execute: no id rolls
                            // back this manager's work, a matching id rolls back once, and a
                            // different id rolls back this manager's work and then the work under
                            // the reported id.
                            if (bHasError)
                            {
                                transactionID = 0;
                                XmlDocument ErrorXmlDoc = new XmlDocument();
                                ErrorXmlDoc.LoadXml(ResponseXML);
                                XmlNode transactionIDNode = ErrorXmlDoc.SelectSingleNode("//ERROR/TRANSACTIONID");
                                if (transactionIDNode != null && !string.IsNullOrEmpty(transactionIDNode.InnerText))
                                {
                                    transactionID = ulong.Parse(transactionIDNode.InnerText);
                                }

                                if (FileSystemManagerObj != null)
                                {
                                    if (transactionID != 0)
                                    {
                                        if (FileSystemManagerObj.TranscationId == transactionID)
                                        {
                                            ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                            if (ErrorObj != null)
                                            {
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                            }
                                            ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                            if (ErrorObj != null)
                                            {
                                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                            }
                                        }
                                        else
                                        {
                                            // Mismatch case: this manager's staged work is rolled
                                            // back first, then both managers are switched to the
                                            // reported id and rolled back again. None of these
                                            // results are kept.
                                            FileSystemManagerObj.RollbackFileSystemOperations();
                                            OMDataManager.XMLRepository.RollbackXMLOperations();
                                            FileSystemManagerObj.TranscationId = transactionID;
                                            OMDataManager.XMLRepository.TranscationId = transactionID;
                                            FileSystemManagerObj.RollbackFileSystemOperations();
                                            OMDataManager.XMLRepository.RollbackXMLOperations();
                                        }
                                    }
                                    else
                                    {
                                        ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                        if (ErrorObj != null)
                                        {
                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                        }
                                        ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                        if (ErrorObj != null)
                                        {
                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                        }
                                    }
                                }
                            }
                            else if (FileSystemManagerObj != null && !bInDoubtHandled)
                            {
                                // No error and no in-doubt state: staged work follows the database
                                // outcome, committed if the scope completed and rolled back
                                // otherwise.
                                if (bScopeCompleted)
                                {
                                    ErrorObj = FileSystemManagerObj.CommitFileSystemOperations();
                                    if (ErrorObj != null)
                                    {
                                        WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"CommitFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                    }
                                    ErrorObj = OMDataManager.XMLRepository.CommitXMLOperations();
                                    if (ErrorObj != null)
                                    {
                                        WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"CommitXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                    }
                                    // Cache entries are evicted only after this operation's
                                    // database and staged commits.
                                    RemoveCahcedItems();
                                }
                                else
                                {
                                    ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                    if (ErrorObj != null)
                                    {
                                        WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                    }
                                    ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                    if (ErrorObj != null)
                                    {
                                        WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                    }
                                }
                            }

                            // A non-null ErrorObj at this point comes from the last commit,
                            // rollback or in-doubt call and is recorded as an error of this
                            // operation.
                            if (ErrorObj != null)
                            {
                                string OperationError = prepareErrorXML(OperationNode, ErrorObj.Serialize());
                                OperationErrorXML.Append(OperationError);
                            }

                            // The return value is reused: anything returned here is recorded as
                            // another error for this operation.
                            ResponseXML = OMDataManager.DataProvider.DisposeDeferredQueryDataTablesIfAny();
                            if (ResponseXML != null)
                            {
                                ResponseXML = prepareErrorXML(OperationNode, ResponseXML);
                                OperationErrorXML.Append(ResponseXML);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception inside the attempt becomes an ExecError entry for this
                            // operation; CanRetry then decides whether to run it again.
                            ErrorObj = new OMError(OMErrorCodes.ExecError, "Error in Executing Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Error, ex);
                            ResponseXML = ErrorObj.Serialize();
                            OperationErrorXML.Append(ResponseXML);

                            if (FileSystemManagerObj != null)
                            {
                                // The transaction id is searched in this exception's serialized
                                // error.
                                transactionID = 0;
                                XmlDocument ErrorXmlDoc = new XmlDocument();
                                ErrorXmlDoc.LoadXml(ResponseXML);
                                XmlNode transactionIDNode = ErrorXmlDoc.SelectSingleNode("//ERROR/TRANSACTIONID");
                                if (transactionIDNode != null && !string.IsNullOrEmpty(transactionIDNode.InnerText))
                                {
                                    transactionID = ulong.Parse(transactionIDNode.InnerText);
                                }

                                try
                                {
                                    // If the scope had completed before the exception, the
                                    // database work is durable, so the staged file and XML work is
                                    // committed to match it.
                                    if (bScopeCompleted)
                                    {
                                        WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"CommitFileSystemOperations called with in catch block of Execute_OM() with ErrorXML:" + ResponseXML.Replace("\"", "\"\"") + "\"");
                                        ErrorObj = FileSystemManagerObj.CommitFileSystemOperations();
                                        if (ErrorObj != null)
                                        {
                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"CommitFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                        }
                                        ErrorObj = OMDataManager.XMLRepository.CommitXMLOperations();
                                        if (ErrorObj != null)
                                        {
                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"CommitXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                        }
                                        RemoveCahcedItems();
                                    }
                                    else
                                    {
                                        WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackFileSystemOperations called with in catch block of Execute_OM() with ErrorXML:" + ResponseXML.Replace("\"", "\"\"") + "\"");
                                        // Otherwise the database work rolls back with the scope,
                                        // so the staged work is rolled back too.
                                        ErrorObj = FileSystemManagerObj.RollbackFileSystemOperations();
                                        if (ErrorObj != null)
                                        {
                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackFileSystemOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                        }
                                        ErrorObj = OMDataManager.XMLRepository.RollbackXMLOperations();
                                        if (ErrorObj != null)
                                        {
                                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"executeTransactionlessOperation()\",\"RollbackXMLOperations returned ErrorXML:" + ErrorObj.ErrorXML.Replace("\"", "\"\"") + "\"");
                                        }
                                    }
                                }
                                catch
                                {
                                    // Failure while committing or rolling back staged work:
                                    // HandleInDoubtTransactions is called with a label naming the
                                    // failing step, and its results are discarded.
                                    if (bScopeCompleted)
                                    {
                                        FileSystemManagerObj.HandleInDoubtTransactions("ERROR while calling CommitFileSystemOperations()");
                                        OMDataManager.XMLRepository.HandleInDoubtTransactions("ERROR while calling CommitFileSystemOperations()");
                                    }
                                    else
                                    {
                                        FileSystemManagerObj.HandleInDoubtTransactions("ERROR while calling RollbackFileSystemOperations()");
                                        OMDataManager.XMLRepository.HandleInDoubtTransactions("ERROR while calling RollbackFileSystemOperations()");
                                    }
                                }
                            }
                            else if (transactionID != 0)
                            {
                                // With no file system manager, a temporary one is created only to
                                // roll back work recorded under the known id.
                                FileSystemManager fsm = new FileSystemManager(UserID, TenantName, true, OMDataManager);
                                fsm.TranscationId = transactionID;
                                fsm.RollbackFileSystemOperations();
                            }
                        }
                        finally
                        {
                            // Providers are closed after every attempt, successful or not.
                            if (OMDataManager != null)
                            {
                                OMDataManager.DataProvider.Close();
                            }
                            if (FileSystemManagerObj != null)
                            {
                                FileSystemManagerObj.CloseDatabaseConnection();
                            }
                            // This operation's own error text decides whether to retry it; the
                            // loop stops once CanRetry returns false.
                            canRetry = DataManager.CanRetry(OperationErrorXML.ToString(), RetryCount, ref retryAttempts, this.RetrySleepDuration);
                        }
                    }
                }
                // Only the final attempt's errors for this operation are added.
                ErrorCollectionXML.Append(OperationErrorXML);
            }

            // Reparsing checks whether anything was appended. Each recorded entry has root ERROR,
            // so warnings count as well.
            ErrorCollectionXML.Append("</ERRORCOLLECTION>");
            ErrorCollectionDoc = new XmlDocument();
            ErrorCollectionDoc.LoadXml(ErrorCollectionXML.ToString());
            ErrorNodes = ErrorCollectionDoc.SelectNodes("ERRORCOLLECTION/ERROR");
            if (ErrorNodes.Count > 0)
            {
                // An XmlDocument's InnerXml is the whole ERRORCOLLECTION element, markup included.
                return ErrorCollectionDoc.InnerXml;
            }
            return null;
        }

        /// <summary>
        /// Runs a single read operation on a non-transactional DataManager, with no
        /// TransactionScope and no file processing. Returns an ERRORCOLLECTION with one entry, or
        /// null. Read data goes into OutputXML. Exceptions are not caught here; they reach
        /// GetTypeData, and the finally block still closes the provider.
        /// </summary>
        private string executeReadOperation(XmlNode OperationNode, bool bTracing, bool bTransaction, ref string OutputXML)
        {
            XmlNode ObjectNameNode = null;
            XmlNode MethodNode = null;
            XmlNodeList ParamNodes = null;
            string ObjectName = null;
            string MethodName = null;
            string ResponseXML = null;
            StringBuilder ErrorCollectionXML = null;
            bool bErrorOccurred = false;

            try
            {
                ErrorCollectionXML = new StringBuilder();
                ErrorCollectionXML.Append("<ERRORCOLLECTION>");
                // Replaces the shared OMDataManager on each call; the finally block below closes
                // its provider.
                OMDataManager = new DataManager(TenantName, false);

                ObjectNameNode = OperationNode.SelectSingleNode("ObjectName");
                if (ObjectNameNode == null)
                {
                    ObjectNameNode = OperationNode.SelectSingleNode("OBJECTNAME");
                }
                if (ObjectNameNode != null)
                {
                    ObjectName = ObjectNameNode.InnerText;
                }
                else
                {
                    ObjectName = "Unknown";
                }

                MethodNode = OperationNode.SelectSingleNode("Method");
                if (MethodNode == null)
                {
                    MethodNode = OperationNode.SelectSingleNode("METHOD");
                }
                if (MethodNode != null)
                {
                    MethodName = MethodNode.InnerText;
                }
                else
                {
                    MethodName = "Unknown";
                }

                ParamNodes = OperationNode.SelectNodes("Param");
                if (ParamNodes.Count == 0)
                {
                    ParamNodes = OperationNode.SelectNodes("PARAM");
                }

                // The same dispatch as the write paths, so any object or method name routed by
                // executeOperations can be run through GetTypeData.
                ResponseXML = executeOperations(OMDataManager, ObjectName, MethodName, ref ParamNodes, ref OutputXML);
                if (ResponseXML != null)
                {
                    ResponseXML = prepareErrorXML(OperationNode, ResponseXML);
                    ErrorCollectionXML.Append(ResponseXML);
                    bErrorOccurred = true;
                }
                // The closing tag is appended on both outcomes, but the text is returned only when
                // an error was added.
                ErrorCollectionXML.Append("</ERRORCOLLECTION>");

                if (bErrorOccurred)
                {
                    return ErrorCollectionXML.ToString();
                }
                return null;
            }
            finally
            {
                if (OMDataManager != null)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Attaches the failing operation to an error. The error text must have an ERROR root
        /// element; otherwise ErrorNode is null and AppendChild throws. For example, an ERROR
        /// element with an ERRORTYPE child gains a copy of the OPERATION element as its last child.
        /// The caller's operation node is copied, not moved.
        /// </summary>
        private string prepareErrorXML(XmlNode OperNode, string ErrorXML)
        {
            XmlDocument ErrorDoc = null;
            XmlNode ErrorNode = null;
            XmlNode ImportedNode = null;

            ErrorDoc = new XmlDocument();
            ErrorDoc.LoadXml(ErrorXML);
            ErrorNode = ErrorDoc.SelectSingleNode("ERROR");
            ImportedNode = ErrorDoc.ImportNode(OperNode, true);
            ErrorNode.AppendChild(ImportedNode);
            // Returns the enriched error as a string, ready to be appended to an ERRORCOLLECTION.
            return ErrorDoc.OuterXml;
        }

        /// <summary>
        /// Dispatches ENTITY methods, matched after upper-casing. Methods that can rewrite their
        /// input (CREATEHIERARCHY, CREATEDATA, UPDATEDATA, BATCHUPDATE) write the result back into
        /// the PARAM nodes on success, so the caller's document carries generated content. An
        /// unknown method returns null and is treated as success.
        /// </summary>
        private OMError executeEntityOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            Entity EntityObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            string InputXML = null;
            string EntityTypeName = null;
            ulong EntityID = 0;
            ulong EntityTypeID = 0;

            // Builds a case-insensitive dictionary from PARAM Name attributes; a missing key reads
            // as null.
            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    InputXML = Params["INPUTXML"];
                    EntityObj = new Entity(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityObj.Create(ref InputXML);
                    break;
                case "CREATEHIERARCHY":
                    InputXML = Params["INPUTXML"];
                    EntityObj = new Entity(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityObj.CreateHierarchy(ref InputXML);
                    if (ErrorObj == null)
                    {
                        // Written back only on success, so a failed call leaves the PARAM nodes as
                        // they were.
                        Params["INPUTXML"] = InputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
                case "CREATEDATA":
                    InputXML = Params["INPUTXML"];
                    EntityObj = new Entity(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityObj.CreateAndUpdateData(true, ref InputXML);
                    if (ErrorObj == null)
                    {
                        Params["INPUTXML"] = InputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
                case "UPDATE":
                    InputXML = Params["INPUTXML"];
                    EntityObj = new Entity(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityObj.Update(InputXML);
                    break;
                case "UPDATEDATA":
                    InputXML = Params["INPUTXML"];
                    EntityObj = new Entity(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityObj.CreateAndUpdateData(false, ref InputXML);
                    if (ErrorObj == null)
                    {
                        Params["INPUTXML"] = InputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
                case "BATCHUPDATE":
                    InputXML = Params["INPUTXML"];
                    // Only BATCHUPDATE tells Entity whether the operation runs inside a
                    // transaction.
                    EntityObj = new Entity(UserID, CurrentLanguage, TenantName, IsOperationInTransaction, DataMangerObj);
                    ErrorObj = EntityObj.BatchUpdate(ref InputXML);
                    if (ErrorObj == null)
                    {
                        Params["INPUTXML"] = InputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
                case "DELETE":
                    // Convert.ToUInt64 turns a missing (null) parameter into 0, so an absent
                    // ENTITYTYPEID gives 0 rather than an exception.
                    EntityID = Convert.ToUInt64(Params["ENTITYID"]);
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    EntityTypeName = Params["ENTITYTYPENAME"];
                    EntityObj = new Entity(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    // The type name wins over the id. With neither a name nor an id above 0, no
                    // delete is attempted and null, meaning success, is returned.
                    if (EntityTypeName != null)
                    {
                        ErrorObj = EntityObj.Delete(EntityID, EntityTypeName);
                    }
                    else if (EntityTypeID > 0)
                    {
                        ErrorObj = EntityObj.Delete(EntityID, EntityTypeID);
                    }
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches FACET methods the same way as entities. Only CREATEDATA and UPDATEDATA write
        /// their rewritten input back into the PARAM nodes; CREATE and BATCHUPDATE results are not
        /// written back.
        /// </summary>
        private OMError executeFacetOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            Facet FacetObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            string InputXML = null;
            string FacetTypeName = null;
            ulong FacetID = 0;
            ulong FacetTypeID = 0;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    InputXML = Params["INPUTXML"];
                    FacetObj = new Facet(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetObj.Create(ref InputXML);
                    break;
                case "UPDATE":
                    InputXML = Params["INPUTXML"];
                    FacetObj = new Facet(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetObj.Update(InputXML);
                    break;
                case "BATCHUPDATE":
                    InputXML = Params["INPUTXML"];
                    // Only BATCHUPDATE receives the transaction flag.
                    FacetObj = new Facet(UserID, CurrentLanguage, TenantName, IsOperationInTransaction, DataMangerObj);
                    ErrorObj = FacetObj.BatchUpdate(ref InputXML);
                    break;
                // A name takes priority over an id; with neither, nothing is deleted and null is
                // returned.
                case "DELETE":
                    FacetID = Convert.ToUInt64(Params["FACETID"]);
                    FacetTypeID = Convert.ToUInt64(Params["FACETTYPEID"]);
                    FacetTypeName = Params["FACETTYPENAME"];
                    FacetObj = new Facet(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    if (FacetTypeName != null)
                    {
                        ErrorObj = FacetObj.Delete(FacetID, FacetTypeName);
                    }
                    else if (FacetTypeID > 0)
                    {
                        ErrorObj = FacetObj.Delete(FacetID, FacetTypeID);
                    }
                    break;
                case "CREATEDATA":
                    InputXML = Params["INPUTXML"];
                    FacetObj = new Facet(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetObj.CreateAndUpdateData(true, ref InputXML);
                    if (ErrorObj == null)
                    {
                        Params["INPUTXML"] = InputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
                case "UPDATEDATA":
                    InputXML = Params["INPUTXML"];
                    FacetObj = new Facet(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetObj.CreateAndUpdateData(false, ref InputXML);
                    if (ErrorObj == null)
                    {
                        Params["INPUTXML"] = InputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches relationship methods. They use the OMDataManager field rather than the
        /// DataMangerObj parameter; these are the same object for every caller in this class, since
        /// each passes OMDataManager.
        /// </summary>
        private OMError executeRelationOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            StringDictionary Params = null;
            RelationshipType RelationshipTypeObj = null;
            EFAssociation EFAssociationObj = null;
            Assembly AssemblyObj = null;
            OMError ErrorObj = null;
            string InputXML = null;
            string ObjectType = null;
            string RelationshipName = null;
            ulong ContainerTypeID = 0;
            ulong ContainsTypeID = 0;
            ulong ObjectID = 0;
            ulong EntityID = 0;
            ulong FacetID = 0;
            ulong ContainerID = 0;
            ulong ContainsID = 0;
            ulong TypeID = 0;
            string TypeName = null;
            string HierarchyLevel = null;
            string EntityTypeName = null;
            bool IsContainer = false;
            bool IsContains = false;

            // Parameter names are matched case-insensitively; missing ids convert to 0 and missing
            // strings are null.
            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "ASSOCIATETYPE":
                    InputXML = Params["INPUTXML"];
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.Associate(InputXML);
                    break;
                case "ASSOCIATEENTITYFACET":
                    InputXML = Params["INPUTXML"];
                    EFAssociationObj = new EFAssociation(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = EFAssociationObj.Associate(InputXML);
                    break;
                case "ASSOCIATEINSTANCE":
                    InputXML = Params["INPUTXML"];
                    AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = AssemblyObj.Associate(InputXML);
                    break;
                case "DISASSOCIATETYPE":
                    ContainerTypeID = Convert.ToUInt64(Params["CONTAINERTYPEID"]);
                    ContainsTypeID = Convert.ToUInt64(Params["CONTAINSTYPEID"]);
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.Delete(ContainerTypeID, ContainsTypeID);
                    break;
                case "DISASSOCIATETYPEBYRELATIONSHIPNAME":
                    RelationshipName = Params["RELATIONSHIPNAME"];
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.DeleteByRelationShipName(RelationshipName);
                    break;
                case "DISASSOCIATEENTITYFACET":
                    EntityID = Convert.ToUInt64(Params["ENTITYID"]);
                    FacetID = Convert.ToUInt64(Params["FACETID"]);
                    EFAssociationObj = new EFAssociation(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = EFAssociationObj.Disassociate(EntityID, FacetID);
                    break;
                case "DISASSOCIATEINSTANCE":
                    ContainerID = Convert.ToUInt64(Params["CONTAINERID"]);
                    ContainsID = Convert.ToUInt64(Params["CONTAINSID"]);
                    AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = AssemblyObj.Disassociate(ContainerID, ContainsID);
                    break;
                case "DISASSOCIATEINSTANCEEX":
                    ContainerID = Convert.ToUInt64(Params["CONTAINERID"]);
                    ContainsID = Convert.ToUInt64(Params["CONTAINSID"]);
                    RelationshipName = Params["RELATIONSHIPNAME"];
                    AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = AssemblyObj.DisassociateEx(ContainerID, ContainsID, RelationshipName);
                    break;
                case "DISASSOCIATEALLINSTANCES":
                    ObjectID = Convert.ToUInt64(Params["OBJECTID"]);
                    ObjectType = Params["OBJECTTYPE"];
                    AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                    // OBJECTTYPE must be present: a missing value is null and ToUpper throws. Any
                    // value other than ENTITY, such as FACET, disassociates facets.
                    if (ObjectType.ToUpper() == "ENTITY")
                    {
                        ErrorObj = AssemblyObj.DisassociateEntities(ObjectID);
                    }
                    else
                    {
                        ErrorObj = AssemblyObj.DisassociateFacets(ObjectID);
                    }
                    break;
                case "DISASSOCIATEALLINSTANCESEX":
                    ObjectID = Convert.ToUInt64(Params["OBJECTID"]);
                    ObjectType = Params["OBJECTTYPE"];
                    // Convert.ToBoolean maps a missing parameter to false and throws on text other
                    // than true or false.
                    IsContainer = Convert.ToBoolean(Params["ISCONTAINER"]);
                    IsContains = Convert.ToBoolean(Params["ISCONTAINS"]);
                    RelationshipName = Params["RELATIONSHIPNAME"];
                    AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = AssemblyObj.DisassociateAllInstancesEx(ObjectID, ObjectType, RelationshipName, IsContainer, IsContains);
                    break;
                case "READASSOCIATEDFACETTYPE":
                    TypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    // The two literal strings give the container and contained object kinds for
                    // the lookup; the Name variant below passes the same pair with a type name
                    // instead of an id.
                    ErrorObj = RelationshipTypeObj.ReadAllByContainerType(TypeID, "ENTITY", "FACET", ref OutputXML);
                    break;
                case "READASSOCIATEDFACETTYPEBYNAME":
                    EntityTypeName = Params["ENTITYTYPENAME"];
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.ReadAllByContainerType(EntityTypeName, "ENTITY", "FACET", ref OutputXML);
                    break;
                case "READASSOCIATEDENTITYTYPE":
                    TypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.ReadAllByContainerType(TypeID, "ENTITY", "ENTITY", ref OutputXML);
                    break;
                case "READASSOCIATEDENTITYTYPEEX":
                    TypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.ReadAllAncestorsandChildren(TypeID, "ENTITY", ref OutputXML);
                    break;
                case "READRELATIONSHIPBYNAME":
                    RelationshipName = Params["RELATIONSHIPNAME"];
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.ReadByRelationShipName(RelationshipName, ref OutputXML);
                    break;
                case "READTYPEHIERARCHY":
                    TypeName = Params["TYPENAME"];
                    ObjectType = Params["OBJECTTYPE"];
                    HierarchyLevel = Params["HIERARCHYLEVEL"];
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.ReadHierarchy(TypeName, ObjectType, HierarchyLevel, ref OutputXML);
                    break;
                case "READALLENTITYRELATIONSHIP":
                    TypeName = Params["TYPENAME"];
                    ObjectType = Params["OBJECTTYPE"];
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    // Null as the third argument leaves the contained kind unrestricted, unlike
                    // the FACET- and ENTITY-specific reads above.
                    ErrorObj = RelationshipTypeObj.ReadAllByContainerType(TypeName, ObjectType, null, ref OutputXML);
                    break;
                case "READALLASSOCIATEDFACETTYPE":
                    TypeID = Convert.ToUInt64(Params["FACETTYPEID"]);
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.ReadAllAncestorsandChildren(TypeID, "FACET", ref OutputXML);
                    break;
                case "REMOVEASSOCIATIONS":
                    ContainerID = Convert.ToUInt64(Params["CONTAINERID"]);
                    ContainsID = Convert.ToUInt64(Params["CONTAINSID"]);
                    RelationshipName = Params["RELATIONSHIPNAME"];
                    AssemblyObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = AssemblyObj.RemoveAssociations(ContainerID, ContainsID, RelationshipName);
                    break;
                case "UPDATERELATIONSHIPTYPE":
                    InputXML = Params["INPUTXML"];
                    RelationshipTypeObj = new RelationshipType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    ErrorObj = RelationshipTypeObj.UpdateRelationshipType(InputXML);
                    break;
            }
            // Null means success, or a method name that matched no case.
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches ENTITYTYPE methods. Reads put their result in OutputXML, which only
        /// GetTypeData passes back to its caller.
        /// </summary>
        private OMError executeEntityTypeOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            EntityType EntityTypeObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            string InputXML = null;
            string EntityTypeName = null;
            ulong EntityTypeID = 0;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    InputXML = Params["INPUTXML"];
                    EntityTypeObj = new EntityType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityTypeObj.Create(InputXML);
                    break;
                case "UPDATE":
                    InputXML = Params["INPUTXML"];
                    EntityTypeObj = new EntityType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityTypeObj.Update(InputXML);
                    break;
                case "DELETE":
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    EntityTypeName = Params["ENTITYTYPENAME"];
                    EntityTypeObj = new EntityType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    // A name takes priority over an id; with neither, nothing is deleted.
                    if (EntityTypeName != null)
                    {
                        ErrorObj = EntityTypeObj.Delete(EntityTypeName);
                    }
                    else if (EntityTypeID > 0)
                    {
                        ErrorObj = EntityTypeObj.Delete(EntityTypeID);
                    }
                    break;
                case "READBYID":
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    EntityTypeObj = new EntityType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityTypeObj.Read(EntityTypeID, ref OutputXML);
                    break;
                case "READBYNAME":
                    EntityTypeName = Params["ENTITYTYPENAME"];
                    EntityTypeObj = new EntityType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityTypeObj.Read(EntityTypeName, ref OutputXML);
                    break;
                case "READALL":
                    EntityTypeObj = new EntityType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = EntityTypeObj.ReadAll(ref OutputXML);
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches FACETTYPE methods with the same cases and name-over-id delete rule as entity
        /// types.
        /// </summary>
        private OMError executeFacetTypeOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            FacetType FacetTypeObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            string InputXML = null;
            string FacetTypeName = null;
            ulong FacetTypeID = 0;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    InputXML = Params["INPUTXML"];
                    FacetTypeObj = new FacetType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetTypeObj.Create(InputXML);
                    break;
                case "UPDATE":
                    InputXML = Params["INPUTXML"];
                    FacetTypeObj = new FacetType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetTypeObj.Update(InputXML);
                    break;
                case "DELETE":
                    FacetTypeID = Convert.ToUInt64(Params["FACETTYPEID"]);
                    FacetTypeName = Params["FACETTYPENAME"];
                    FacetTypeObj = new FacetType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    if (FacetTypeName != null)
                    {
                        ErrorObj = FacetTypeObj.Delete(FacetTypeName);
                    }
                    else if (FacetTypeID > 0)
                    {
                        ErrorObj = FacetTypeObj.Delete(FacetTypeID);
                    }
                    break;
                case "READBYID":
                    FacetTypeID = Convert.ToUInt64(Params["FACETTYPEID"]);
                    FacetTypeObj = new FacetType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetTypeObj.Read(FacetTypeID, ref OutputXML);
                    break;
                case "READBYNAME":
                    FacetTypeName = Params["FACETTYPENAME"];
                    FacetTypeObj = new FacetType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetTypeObj.Read(FacetTypeName, ref OutputXML);
                    break;
                case "READALL":
                    FacetTypeObj = new FacetType(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = FacetTypeObj.ReadAll(ref OutputXML);
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches ACCESSORROLE methods; reads go to OutputXML, and DELETEALL takes no
        /// parameters.
        /// </summary>
        private OMError executeAccessRoleOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            AccessorRole AccessorRoleObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            string InputXML = null;
            ulong AccessorRoleID = 0;
            string AccessorRoleName = null;
            ulong EntityTypeID = 0;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    InputXML = Params["INPUTXML"];
                    AccessorRoleObj = new AccessorRole(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessorRoleObj.Create(InputXML);
                    break;
                case "UPDATE":
                    InputXML = Params["INPUTXML"];
                    AccessorRoleObj = new AccessorRole(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessorRoleObj.Update(InputXML);
                    break;
                case "DELETE":
                    AccessorRoleID = Convert.ToUInt64(Params["ACCESSORROLEID"]);
                    AccessorRoleObj = new AccessorRole(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessorRoleObj.Delete(AccessorRoleID);
                    break;
                case "DELETEALL":
                    AccessorRoleObj = new AccessorRole(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessorRoleObj.DeleteAll();
                    break;
                case "READBYID":
                    AccessorRoleID = Convert.ToUInt64(Params["ACCESSORROLEID"]);
                    AccessorRoleObj = new AccessorRole(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessorRoleObj.Read(AccessorRoleID, ref OutputXML);
                    break;
                case "READBYNAME":
                    AccessorRoleName = Params["ACCESSORROLENAME"];
                    AccessorRoleObj = new AccessorRole(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessorRoleObj.ReadRoleByName(AccessorRoleName, ref OutputXML);
                    break;
                case "READALLFORENTITYTYPE":
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    AccessorRoleObj = new AccessorRole(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessorRoleObj.ReadAllRolesForEntityType(EntityTypeID, ref OutputXML);
                    break;
                case "READALL":
                    AccessorRoleObj = new AccessorRole(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessorRoleObj.ReadAll(ref OutputXML);
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches ACCESSRULE methods; ids missing from the parameters convert to 0.
        /// </summary>
        private OMError executeAccessRuleOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            AccessRule AccessRuleObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            string InputXML = null;
            ulong AccessRuleID = 0;
            ulong EntityTypeID = 0;
            string AccessRuleName = null;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    InputXML = Params["INPUTXML"];
                    AccessRuleObj = new AccessRule(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessRuleObj.Create(InputXML);
                    break;
                case "UPDATE":
                    InputXML = Params["INPUTXML"];
                    AccessRuleObj = new AccessRule(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessRuleObj.Update(InputXML);
                    break;
                case "DELETE":
                    AccessRuleID = Convert.ToUInt64(Params["ACCESSRULEID"]);
                    AccessRuleObj = new AccessRule(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessRuleObj.Delete(AccessRuleID);
                    break;
                case "DELETEFORENTITYTYPE":
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    AccessRuleObj = new AccessRule(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessRuleObj.DeleteAllForEntityType(EntityTypeID);
                    break;
                case "READBYID":
                    AccessRuleID = Convert.ToUInt64(Params["ACCESSRULEID"]);
                    AccessRuleObj = new AccessRule(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessRuleObj.Read(AccessRuleID, ref OutputXML);
                    break;
                case "READBYNAME":
                    AccessRuleName = Params["ACCESSRULENAME"];
                    AccessRuleObj = new AccessRule(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessRuleObj.ReadRuleByName(AccessRuleName, ref OutputXML);
                    break;
                case "READALLFORENTITYTYPE":
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    AccessRuleObj = new AccessRule(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessRuleObj.ReadRuleForEntityType(EntityTypeID, ref OutputXML);
                    break;
                case "READALL":
                    AccessRuleObj = new AccessRule(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AccessRuleObj.ReadAll(ref OutputXML);
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches AUTHORIZATION methods; create, update and revoke each take the whole INPUTXML
        /// parameter.
        /// </summary>
        private OMError executeAuthorizationOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            Authorization AuthorizationObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            string InputXML = null;
            string ObjectType = null;
            ulong ObjectID = 0;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    InputXML = Params["INPUTXML"];
                    AuthorizationObj = new Authorization(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    // The Authorization object exposes these as AddAuthorization and
                    // UpdateAuthorization rather than Create and Update.
                    ErrorObj = AuthorizationObj.AddAuthorization(InputXML);
                    break;
                case "UPDATE":
                    InputXML = Params["INPUTXML"];
                    AuthorizationObj = new Authorization(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AuthorizationObj.UpdateAuthorization(InputXML);
                    break;
                case "REVOKE":
                    InputXML = Params["INPUTXML"];
                    AuthorizationObj = new Authorization(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AuthorizationObj.RevokeAuthorization(InputXML);
                    break;
                case "READEVERYONEPRIVILEGE":
                    ObjectID = Convert.ToUInt64(Params["OBJECTID"]);
                    ObjectType = Params["OBJECTTYPE"];
                    AuthorizationObj = new Authorization(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AuthorizationObj.ReadObjectPrivilege(500, "ROLE", ObjectID, ObjectType, ref OutputXML);
                    break;
                case "READALLPRIVILEGE":
                    InputXML = Params["INPUTXML"];
                    AuthorizationObj = new Authorization(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AuthorizationObj.ReadAllPrivilege(InputXML, ref OutputXML);
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches NAMEDHIERARCHY methods. Boolean flags that are missing read as false, and
        /// missing ids as 0.
        /// </summary>
        private OMError executeNamedHierarchyOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy NamedHierarchyObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            string InputXML = null;
            string NamedHierarchyName = null;
            ulong NamedHierarchyID = 0;
            bool ModifyInstances = false;
            bool Obsolete = false;
            bool IsOneLevel = false;
            ulong EntityTypeID = 0;
            ulong FacetTypeID = 0;
            ulong ParentNamedHierarchyID = 0;
            string NamedHierarchyDescription = null;
            string NamedHierarchyValue = null;
            string DisplayOrder = null;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    InputXML = Params["INPUTXML"];
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.Create(InputXML);
                    break;
                case "UPDATE":
                    InputXML = Params["INPUTXML"];
                    ModifyInstances = Convert.ToBoolean(Params["MODIFYINSTANCES"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.Update(InputXML, ModifyInstances);
                    break;
                case "DELETE":
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.Delete(NamedHierarchyID);
                    break;
                case "READBYID":
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    Obsolete = Convert.ToBoolean(Params["OBSOLETE"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.Read(NamedHierarchyID, Obsolete, ref OutputXML);
                    break;
                case "READBYNAME":
                    // The mixed-case key still finds the upper-cased entry because
                    // StringDictionary compares keys without regard to case.
                    NamedHierarchyName = Params["NamedHierarchyName"];
                    Obsolete = Convert.ToBoolean(Params["OBSOLETE"]);
                    IsOneLevel = Convert.ToBoolean(Params["ISONELEVEL"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.Read(NamedHierarchyName, Obsolete, IsOneLevel, ref OutputXML);
                    break;
                case "READALLFORFACETTYPE":
                    FacetTypeID = Convert.ToUInt64(Params["FACETTYPEID"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    // The facet-type and entity-type variants call the same reader; only the
                    // parameter name differs.
                    ErrorObj = NamedHierarchyObj.ReadByObjectTypeID(FacetTypeID, ref OutputXML);
                    break;
                case "READALLFORENTITYTYPE":
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.ReadByObjectTypeID(EntityTypeID, ref OutputXML);
                    break;
                case "READALL":
                    Obsolete = Convert.ToBoolean(Params["OBSOLETE"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.ReadAll(Obsolete, ref OutputXML);
                    break;
                case "READBYIDWITHONELEVEL":
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    Obsolete = Convert.ToBoolean(Params["OBSOLETE"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.ReadByIDwithOneLevel(NamedHierarchyID, Obsolete, ref OutputXML);
                    break;
                case "ADDNAMEDHIERARCHYVALUE":
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    NamedHierarchyDescription = Params["NAMEDHIERARCHYDESCRIPTION"];
                    NamedHierarchyValue = Params["NAMEDHIERARCHYVALUE"];
                    ParentNamedHierarchyID = Convert.ToUInt64(Params["PARENTNAMEDHIERARCHYID"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.AddNamedHierarchyValue(ParentNamedHierarchyID, NamedHierarchyID, NamedHierarchyValue, NamedHierarchyDescription);
                    break;
                case "ADDNAMEDHIERARCHYVALUEEX":
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    NamedHierarchyDescription = Params["NAMEDHIERARCHYDESCRIPTION"];
                    NamedHierarchyValue = Params["NAMEDHIERARCHYVALUE"];
                    ParentNamedHierarchyID = Convert.ToUInt64(Params["PARENTNAMEDHIERARCHYID"]);
                    DisplayOrder = Params["DISPLAYORDER"];
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.AddNamedHierarchyValueEx(ParentNamedHierarchyID, NamedHierarchyID, NamedHierarchyValue, NamedHierarchyDescription, DisplayOrder);
                    break;
                case "UPDATENAMEDHIERARCHYVALUE":
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    NamedHierarchyDescription = Params["NAMEDHIERARCHYDESCRIPTION"];
                    NamedHierarchyValue = Params["NAMEDHIERARCHYVALUE"];
                    Obsolete = Convert.ToBoolean(Params["OBSOLETE"]);
                    NamedHierarchyObj = new Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = NamedHierarchyObj.UpdateNamedHierarchyValue(NamedHierarchyID, NamedHierarchyValue, NamedHierarchyDescription, Obsolete);
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches NAMEDHIERARCHYASSOCIATION methods. The entity-type and facet-type variants
        /// share the same object-type-id methods.
        /// </summary>
        private OMError executeAssoFieldNamedHierarchyOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy AssoFieldObj = null;
            StringDictionary Params = null;
            OMError ErrorObj = null;
            ulong AssociationID = 0;
            ulong NamedHierarchyID = 0;
            ulong SchemaID = 0;
            ulong EntityTypeID = 0;
            ulong FacetTypeID = 0;
            int NHLevel = 0;
            string SortOrder = null;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "CREATE":
                    AssociationID = Convert.ToUInt64(Params["ASSOCIATIONID"]);
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    SchemaID = Convert.ToUInt64(Params["SCHEMAID"]);
                    SortOrder = Params["SORTORDER"];
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.Create(AssociationID, NamedHierarchyID, SchemaID, SortOrder);
                    break;
                case "UPDATE":
                    AssociationID = Convert.ToUInt64(Params["ASSOCIATIONID"]);
                    SortOrder = Params["SORTORDER"];
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.Update(AssociationID, SortOrder);
                    break;
                case "DELETE":
                    AssociationID = Convert.ToUInt64(Params["ASSOCIATIONID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.Delete(AssociationID);
                    break;
                case "DELETEALLFORNAMEDHIERARCHY":
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.DeleteAllUsingNamedHierarchyID(NamedHierarchyID);
                    break;
                case "DELETEALLFORENTITYTYPE":
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.DeleteAllUsingObjectTypeID(EntityTypeID);
                    break;
                case "DELETEALLFORFACETTYPE":
                    FacetTypeID = Convert.ToUInt64(Params["FACETTYPEID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.DeleteAllUsingObjectTypeID(FacetTypeID);
                    break;
                case "DELETEFORSCHEMA":
                    SchemaID = Convert.ToUInt64(Params["SCHEMAID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.DeleteUsingSchemaID(SchemaID);
                    break;
                case "READALLFORNAMEDHIERARCHY":
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.ReadAllByNamedHierarchyID(NamedHierarchyID, ref OutputXML);
                    break;
                case "READFORENTITYTYPE":
                    EntityTypeID = Convert.ToUInt64(Params["ENTITYTYPEID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.ReadByObectTypeID(EntityTypeID, ref OutputXML);
                    break;
                case "READFORFACETTYPE":
                    FacetTypeID = Convert.ToUInt64(Params["FACETTYPEID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.ReadByObectTypeID(FacetTypeID, ref OutputXML);
                    break;
                case "READFORSCHEMA":
                    SchemaID = Convert.ToUInt64(Params["SCHEMAID"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.ReadBySchemaID(SchemaID, ref OutputXML);
                    break;
                case "CREATEANDUPDATENHLEVEL":
                    AssociationID = Convert.ToUInt64(Params["ASSOCIATIONID"]);
                    NamedHierarchyID = Convert.ToUInt64(Params["NAMEDHIERARCHYID"]);
                    SchemaID = Convert.ToUInt64(Params["SCHEMAID"]);
                    SortOrder = Params["SORTORDER"];
                    // Convert.ToInt32 turns a missing level into 0 and throws on non-numeric text.
                    NHLevel = Convert.ToInt32(Params["NHLEVEL"]);
                    AssoFieldObj = new Welbeza.ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = AssoFieldObj.CreateAndUpdateNHLevel(AssociationID, NamedHierarchyID, SchemaID, SortOrder, NHLevel);
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Dispatches GROUPHIERARCHY methods, most of which parse the INPUTXML parameter as a
        /// document. Reads that succeed write their output back into the PARAM nodes, so the
        /// caller's input document carries the result.
        /// </summary>
        private OMError executeGroupHierarchyOperations(DataManager DataMangerObj, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            StringDictionary Params = null;
            OMError ErrorObj = null;
            Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy GroupHierarchyObj = null;
            XmlDocument InputDoc = null;
            XmlNode GroupNode = null;
            XmlNode ParentCollectionNode = null;
            XmlNode ChildCollectionNode = null;
            string InputXML = null;
            ulong GroupID = 0;
            string ParentCollectionXML = null;
            string ChildCollectionXML = null;
            string GroupUserID = null;

            processMethodParam(ParamNodes, ref Params);
            switch (MethodName.ToUpper())
            {
                case "ADDMEMBERSHIP":
                    InputXML = Params["INPUTXML"];
                    GroupHierarchyObj = new Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    InputDoc = new XmlDocument();
                    InputDoc.LoadXml(InputXML);
                    // The GROUP element may sit anywhere in the parameter; without one the method
                    // does nothing and returns null.
                    GroupNode = InputDoc.SelectSingleNode("//GROUP");
                    if (GroupNode != null)
                    {
                        // GROUPID is required once a GROUP exists: without it SelectSingleNode
                        // returns null and reading InnerText throws. The parent and child
                        // collections are optional and passed as null when absent.
                        GroupID = Convert.ToUInt64(GroupNode.SelectSingleNode("GROUPID").InnerText);
                        ParentCollectionNode = GroupNode.SelectSingleNode("PARENTCOLLECTION");
                        ChildCollectionNode = GroupNode.SelectSingleNode("CHILDCOLLECTION");
                        if (ParentCollectionNode != null)
                        {
                            ParentCollectionXML = ParentCollectionNode.OuterXml;
                        }
                        if (ChildCollectionNode != null)
                        {
                            ChildCollectionXML = ChildCollectionNode.OuterXml;
                        }
                        ErrorObj = GroupHierarchyObj.AddMembership(GroupID, ParentCollectionXML, ChildCollectionXML);
                    }
                    break;
                case "REMOVEMEMBERSHIP":
                    InputXML = Params["INPUTXML"];
                    GroupHierarchyObj = new Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    InputDoc = new XmlDocument();
                    InputDoc.LoadXml(InputXML);
                    GroupNode = InputDoc.SelectSingleNode("//GROUP");
                    if (GroupNode != null)
                    {
                        GroupID = Convert.ToUInt64(GroupNode.SelectSingleNode("GROUPID").InnerText);
                        ParentCollectionNode = GroupNode.SelectSingleNode("PARENTCOLLECTION");
                        ChildCollectionNode = GroupNode.SelectSingleNode("CHILDCOLLECTION");
                        if (ParentCollectionNode != null)
                        {
                            ParentCollectionXML = ParentCollectionNode.OuterXml;
                        }
                        if (ChildCollectionNode != null)
                        {
                            ChildCollectionXML = ChildCollectionNode.OuterXml;
                        }
                        ErrorObj = GroupHierarchyObj.RemoveMembership(GroupID, ParentCollectionXML, ChildCollectionXML);
                    }
                    break;
                case "DELETEGROUP":
                    InputXML = Params["INPUTXML"];
                    GroupHierarchyObj = new Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    InputDoc = new XmlDocument();
                    InputDoc.LoadXml(InputXML);
                    // Deletion is driven by a GROUPIDLIST element, passed on as markup.
                    GroupNode = InputDoc.SelectSingleNode("//GROUPIDLIST");
                    if (GroupNode != null)
                    {
                        ErrorObj = GroupHierarchyObj.DeleteGroup(GroupNode.OuterXml);
                    }
                    break;
                case "READANCESTORHIERARCHY":
                    InputXML = Params["INPUTXML"];
                    GroupHierarchyObj = new Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    InputDoc = new XmlDocument();
                    InputDoc.LoadXml(InputXML);
                    GroupNode = InputDoc.SelectSingleNode("//GROUPIDLIST");
                    if (GroupNode != null)
                    {
                        ErrorObj = GroupHierarchyObj.ReadAncestorHierarchy(GroupNode.OuterXml, ref OutputXML);
                    }
                    // On success the INPUTXML parameter is replaced with the ancestor hierarchy.
                    if (ErrorObj == null)
                    {
                        Params["INPUTXML"] = OutputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
                case "READDESCENDENTHIERARCHY":
                    InputXML = Params["INPUTXML"];
                    GroupHierarchyObj = new Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    InputDoc = new XmlDocument();
                    InputDoc.LoadXml(InputXML);
                    GroupNode = InputDoc.SelectSingleNode("//GROUPIDLIST");
                    if (GroupNode != null)
                    {
                        ErrorObj = GroupHierarchyObj.ReadDescendentHierarchy(GroupNode.OuterXml, ref OutputXML);
                    }
                    if (ErrorObj == null)
                    {
                        // A null result is stored as an empty string, so the INPUTXML parameter is
                        // emptied rather than set to null.
                        if (OutputXML == null)
                        {
                            Params["INPUTXML"] = "";
                        }
                        else
                        {
                            Params["INPUTXML"] = OutputXML;
                        }
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
                case "READFIRSTLEVELGROUP":
                    GroupHierarchyObj = new Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = GroupHierarchyObj.ReadFirstLevelGroup(ref OutputXML);
                    if (ErrorObj == null)
                    {
                        // A new key is added. deProcessMethodParam writes only to existing PARAM
                        // nodes, so the result lands only where a PARAM named FIRSTLEVELGROUPS
                        // exists.
                        Params["FIRSTLEVELGROUPS"] = OutputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
                case "READHIERARCHYGROUPFORUSER":
                    GroupUserID = Params["USERID"];
                    GroupHierarchyObj = new Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy(UserID, CurrentLanguage, TenantName, DataMangerObj);
                    ErrorObj = GroupHierarchyObj.ReadHierarchyGroupForUser(GroupUserID, ref OutputXML);
                    if (ErrorObj == null)
                    {
                        // Same rule: the group list appears only in a PARAM named GROUPLISTXML.
                        Params["GROUPLISTXML"] = OutputXML;
                        deProcessMethodParam(ref ParamNodes, Params);
                    }
                    break;
            }
            return ErrorObj;
        }

        /// <summary>
        /// Routes one operation by upper-cased object name to its dispatcher. An unrecognised name
        /// or method runs nothing and returns null. Otherwise returns the serialized OMError, or
        /// null when the dispatcher reports no error.
        /// </summary>
        private string executeOperations(DataManager DataMangerObj, string ObjectName, string MethodName, ref XmlNodeList ParamNodes, ref string OutputXML)
        {
            string ErrorXML = null;
            string ResponseXML = null;
            OMError ErrorObj = null;

            switch (ObjectName.ToUpper())
            {
                case "ENTITY":
                    ErrorObj = executeEntityOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "FACET":
                    ErrorObj = executeFacetOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "RELATION":
                    ErrorObj = executeRelationOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "ENTITYTYPE":
                    ErrorObj = executeEntityTypeOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "FACETTYPE":
                    ErrorObj = executeFacetTypeOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "NAMEDHIERARCHY":
                    ErrorObj = executeNamedHierarchyOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "NAMEDHIERARCHYASSOCIATION":
                    ErrorObj = executeAssoFieldNamedHierarchyOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "ACCESSORROLE":
                    ErrorObj = executeAccessRoleOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "ACCESSRULE":
                    ErrorObj = executeAccessRuleOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "GROUPHIERARCHY":
                    ErrorObj = executeGroupHierarchyOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
                case "AUTHORIZATION":
                    ErrorObj = executeAuthorizationOperations(DataMangerObj, MethodName, ref ParamNodes, ref OutputXML);
                    break;
            }

            // ResponseXML starts as null, and concatenating onto null yields just the error text.
            if (ErrorObj != null)
            {
                ErrorXML = ErrorObj.Serialize();
                ResponseXML += ErrorXML;
            }
            return ResponseXML;
        }

        /// <summary>
        /// Converts PARAM nodes into a case-insensitive dictionary keyed by the trimmed,
        /// upper-cased Name attribute, with each node's inner markup as the value. A PARAM without
        /// a Name attribute throws, and two names that differ only in case or surrounding spaces
        /// make Add throw.
        /// </summary>
        private void processMethodParam(XmlNodeList ParamNodes, ref StringDictionary ParamArray)
        {
            string ParamName = null;
            string ParamValue = null;

            ParamArray = new StringDictionary();
            foreach (XmlNode ParamNode in ParamNodes)
            {
                ParamName = ParamNode.Attributes["Name"].InnerText.Trim().ToUpper();
                ParamValue = ParamNode.InnerXml;
                // The value is the raw inner markup, so nested XML such as an INPUTXML document
                // reaches the dispatcher intact.
                ParamArray.Add(ParamName, ParamValue);
            }
        }

        /// <summary>
        /// Positional variant: collects inner markup in document order and ignores Name attributes.
        /// </summary>
        private void processMethodParam(XmlNodeList ParamNodes, ref string[] ParamArray)
        {
            string ParamValue = null;
            int Index = 0;

            // Sized to the node count, so every slot is filled exactly once.
            ParamArray = new string[ParamNodes.Count];
            foreach (XmlNode ParamNode in ParamNodes)
            {
                ParamValue = ParamNode.InnerXml;
                ParamArray[Index++] = ParamValue;
            }
        }

        /// <summary>
        /// Writes dictionary values back into the PARAM nodes by their original Name attribute.
        /// Lookup works despite the upper-cased keys because StringDictionary matching ignores
        /// case. A node whose name has no entry gets a null value.
        /// </summary>
        private void deProcessMethodParam(ref XmlNodeList ParamNodes, StringDictionary ParamArray)
        {
            string ParamName = null;
            foreach (XmlNode ParamNode in ParamNodes)
            {
                ParamName = ParamNode.Attributes["Name"].InnerText;
                // Setting InnerXml reparses the value, so changes to the dictionary appear in the
                // caller's input document.
                ParamNode.InnerXml = ParamArray[ParamName];
            }
        }

        /// <summary>
        /// Maps an exact upper-case class key to a fully qualified type name; any other key,
        /// including lower case, gives null.
        /// </summary>
        private string getQualifiedClassName(string ClassName)
        {
            string QualifiedClassName = null;
            switch (ClassName)
            {
                case "ENTITYTYPE":
                    QualifiedClassName = "Welbeza.ObjectManager.ETFTManagement.EntityType";
                    break;
                case "FACETTYPE":
                    QualifiedClassName = "Welbeza.ObjectManager.ETFTManagement.FacetType";
                    break;
                case "ACCESSROLE":
                    QualifiedClassName = "Welbeza.ObjectManager.AccessControl.AccessorRole";
                    break;
                case "ACCESSRULE":
                    QualifiedClassName = "Welbeza.ObjectManager.AccessControl.AccessRule";
                    break;
                case "NAMEDHIERARCHY":
                    QualifiedClassName = "Welbeza.ObjectManager.NamedHierarchy.NamedHierarchy";
                    break;
            }
            return QualifiedClassName;
        }

        /// <summary>
        /// Process FileSystemNode to filter any Filesystem nodes and process them
        /// accordingly
        /// </summary>
        private string ProcessFileSystemNode(FileSystemManager FileSystemManagerObj, ref XmlNode FileSystemNode)
        {
            OMError ErrorObj = null;
            XmlNode xmlNodeSchemaOrField;
            XmlNode xmlNodeFileTypeOrTypeName;
            XmlNode xmlNodeTypeOrTypeNameID;
            string strTypeName = null;
            string strNodeName = null;
            ulong TypeID = 0;
            ulong ID = 0;
            string PKName = null;
            string objectXML = null;
            XmlNode FileSystemObjectNode;
            RelationshipType RelationshipTypeObj;
            XPathDocument XPathDoc;
            XPathNavigator XPathNav;
            XmlNode copyFiles = null;
            XmlNode moveFiles = null;
            XmlNode operationNode = null;
            bool boolCopyFiles = false;
            bool boolMoveFiles = false;

            // The FILESYSTEM node's parent is a schema or field element, whose name is the type
            // name looked up below. Its grandparent is either PARAM or an element named after a
            // relationship. Example: OPERATION with OBJECTNAME ENTITY and a PARAM containing
            // Order, which contains FILESYSTEM. The type name is "Order", the kind "ENTITY" comes
            // from the operation, and Order gets the primary key used as the file system owner id.
            xmlNodeSchemaOrField = FileSystemNode.ParentNode;
            strNodeName = xmlNodeSchemaOrField.Name;
            xmlNodeFileTypeOrTypeName = xmlNodeSchemaOrField.ParentNode;
            xmlNodeTypeOrTypeNameID = xmlNodeFileTypeOrTypeName.ParentNode;
            // Under a relationship element, the kind of object (entity or facet) comes from the
            // relationship's CONTAINSTYPE instead of the operation.
            if (xmlNodeFileTypeOrTypeName.Name.ToUpper() != "PARAM")
            {
                // This RelationshipType constructor receives only the shared data manager.
                RelationshipTypeObj = new RelationshipType(OMDataManager);
                ErrorObj = RelationshipTypeObj.ReadByRelationShipName(xmlNodeFileTypeOrTypeName.Name, ref objectXML);
                if (ErrorObj != null)
                {
                    // This path returns the error's message text, not its serialized XML, unlike
                    // the other failure returns in this method.
                    return ErrorObj.ErrorMessage;
                }

                XPathDoc = new XPathDocument(new StringReader(objectXML));
                XPathNav = XPathDoc.CreateNavigator();
                XPathNav = XPathNav.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPE");
                strTypeName = XPathNav.Value;
            }
            else
            {
                // Under PARAM, the grandparent is taken as the operation, and its OBJECTNAME gives
                // the kind; a missing OBJECTNAME throws.
                strTypeName = xmlNodeTypeOrTypeNameID.SelectSingleNode("OBJECTNAME").InnerText;
            }

            // Resolves the type's id and the name of its primary-key element, which must exist
            // before the owner id can be read or created.
            ErrorObj = getObjectDetails(strNodeName, strTypeName, ref TypeID, ref PKName);

            if (ErrorObj != null)
            {
                return ErrorObj.Serialize();
            }
            // An existing key element is reused so repeated processing refers to the same object
            // id.
            if (xmlNodeSchemaOrField.SelectNodes(PKName).Count > 0)
            {
                ID = Convert.ToUInt64(xmlNodeSchemaOrField.SelectSingleNode(PKName).InnerText);
            }
            else
            {
                // No key yet: a new id is obtained and appended as a key element, so later
                // operations reading this PARAM get the same id.
                UniqueID.Read(ref ID);
                FileSystemObjectNode = xmlNodeSchemaOrField.OwnerDocument.CreateElement(PKName);
                FileSystemObjectNode.InnerText = ID.ToString();
                xmlNodeSchemaOrField.AppendChild(FileSystemObjectNode);
            }

            // The operation node supplies the COPYFILES and MOVEFILES flags; it is the grandparent
            // in the PARAM layout, or else the nearest OPERATION ancestor.
            if (xmlNodeTypeOrTypeNameID != null && xmlNodeTypeOrTypeNameID.Name.ToUpper().CompareTo("OPERATION") == 0)
            {
                operationNode = xmlNodeTypeOrTypeNameID;
            }
            if (operationNode == null)
            {
                operationNode = GetOperationNodeForFileSystem(FileSystemNode);
            }
            if (operationNode != null)
            {
                copyFiles = operationNode.SelectSingleNode("COPYFILES");
                if (copyFiles != null)
                {
                    // TryParse leaves the flag false for missing or non-boolean text, so copying
                    // and moving are opt-in.
                    Boolean.TryParse(copyFiles.InnerText, out boolCopyFiles);
                }
                moveFiles = operationNode.SelectSingleNode("MOVEFILES");
                if (moveFiles != null)
                {
                    Boolean.TryParse(moveFiles.InnerText, out boolMoveFiles);
                }
            }

            // An optional MountPoint attribute on the FILESYSTEM element overrides the manager's
            // mount point for this and later nodes it processes.
            if (FileSystemNode.Attributes.GetNamedItem("MountPoint") != null) {
                FileSystemManagerObj.UserMountPointForFileSystem = FileSystemNode.Attributes.GetNamedItem("MountPoint").Value;
            }

            // The flags are set on the shared manager just before the call that uses them.
            FileSystemManagerObj.CopyFiles = boolCopyFiles;
            FileSystemManagerObj.MoveFiles = boolMoveFiles;
            // Handles the node's full markup under the resolved owner id and type; the work is
            // staged until Execute commits or rolls it back.
            ErrorObj = FileSystemManagerObj.ProcessFileSystem(ID, strTypeName, TypeID, FileSystemNode.OuterXml);
            if (ErrorObj != null)
            {
                return ErrorObj.Serialize();
            }

            // Cleared after a successful call so the next node's flags start from false.
            FileSystemManagerObj.CopyFiles = false;
            FileSystemManagerObj.MoveFiles = false;

            return null;
        }

        /// <summary>
        /// Looks up an entity type (when ObjectType is ENTITY, in any casing) or otherwise a facet
        /// type by name on the shared data provider. It returns the type's id and primary-key
        /// element name through the ref parameters. Lookup failures become TypeNotFound or
        /// FacetTypeNotFound errors carrying the provider's error type. Any exception, such as a
        /// missing ID or PRIMARYKEY element, becomes a TypeNotFound error.
        /// </summary>
        private OMError getObjectDetails(string ObjectTypeName, string ObjectType, ref ulong TypeID, ref string PrimaryKeyName)
        {
            OMError ErrorObj = null;
            OMError OMErrorObj = null;
            string xmlString = null;
            XmlDocument xmlDoc = null;

            try
            {
                xmlDoc = new XmlDocument();
                if (ObjectType.ToUpper() == "ENTITY")
                {
                    // AddClause stages an equality filter on the shared provider; ReadRecord below
                    // is the call that runs the query.
                    ErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.String, OMOperator.Equals,
                        ObjectTypeName, OMConjunction.And);
                    if (ErrorObj != null) return ErrorObj;

                    // Reads one ENTITYTYPE record as XML into xmlString.
                    ErrorObj = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref xmlString);
                    if (ErrorObj != null)
                    {
                        // A failed read is reported as a missing type, keeping the original error
                        // type and exception.
                        OMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "EntityType Not Found",
                        OMErrorObjectType.EntityType, "EntityType", ErrorObj.ErrorType, ErrorObj.ExceptionObject);
                        return OMErrorObj;
                    }
                    xmlDoc.LoadXml(xmlString);
                    // Both values are required: a missing element makes InnerText throw into the
                    // catch below.
                    TypeID = Convert.ToUInt64(xmlDoc.SelectSingleNode("ENTITYTYPE/ENTITYTYPEID").InnerText);
                    PrimaryKeyName = xmlDoc.SelectSingleNode("ENTITYTYPE/PRIMARYKEY").InnerText;
                }
                else
                {
                    // Same lookup on the facet type table by FACETTYPENAME.
                    ErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPENAME", OMFieldDataType.String, OMOperator.Equals,
                                            ObjectTypeName, OMConjunction.And);
                    if (ErrorObj != null) return ErrorObj;

                    ErrorObj = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref xmlString);
                    if (ErrorObj != null)
                    {
                        OMErrorObj = new OMError(OMErrorCodes.FacetTypeNotFound, "FacetType Not Found",
                        OMErrorObjectType.FacetType, "FacetType", ErrorObj.ErrorType, ErrorObj.ExceptionObject);
                        return OMErrorObj;
                    }
                    xmlDoc.LoadXml(xmlString);
                    TypeID = Convert.ToUInt64(xmlDoc.SelectSingleNode("FACETTYPE/FACETTYPEID").InnerText);
                    PrimaryKeyName = xmlDoc.SelectSingleNode("FACETTYPE/PRIMARYKEY").InnerText;
                }

                return null;
            }
            catch (Exception ex)
            {
                // The catch always reports an entity-type error, even when a facet type was being
                // resolved.
                OMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "Type Not Found",
                        OMErrorObjectType.EntityType, "Type", OMErrorType.Error, ex);
                return OMErrorObj;
            }
        }

        /// <summary>
        /// Walks up from a node to the nearest ancestor whose name is OPERATION in any casing.
        /// Returns null when none exists, for example for a FileSystem element outside any
        /// operation.
        /// </summary>
        private XmlNode GetOperationNodeForFileSystem(XmlNode xmlNodeFileSystemNode)
        {
            if (xmlNodeFileSystemNode != null)
            {
                // The walk ends at the document node, whose ParentNode is null.
                while (xmlNodeFileSystemNode.ParentNode != null)
                {
                    if (xmlNodeFileSystemNode.ParentNode.Name.ToUpper().CompareTo("OPERATION") == 0)
                    {
                        return xmlNodeFileSystemNode.ParentNode;
                    }
                    xmlNodeFileSystemNode = xmlNodeFileSystemNode.ParentNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the same input on the ODS object manager, giving it both the main and ODS data
        /// managers so its work stays in the caller's scope and transactions. Returns its response
        /// unchanged.
        /// </summary>
        private string ExecuteOperationsOnODS(string InputXML)
        {
            string ResponseXML = null;
            ObjectManagerODSClass OMODSInstance = null;

            OMODSInstance = new ObjectManagerODSClass(UserID, CurrentLanguage, TenantName, OMDataManager, OMODSDataManager);
            // InputXML is passed by reference but is local here, so changes made by the ODS
            // execution do not reach Execute's caller.
            ResponseXML = OMODSInstance.Execute(ref InputXML);

            return ResponseXML;
        }

        /// <summary>
        /// Runs a search with retries. Each attempt uses a new DataManager and Search object and
        /// starts from a null OutputXML, so partial output from a failed attempt is not returned.
        /// Returns null on success or the serialized error; the result rows come back in OutputXML.
        /// </summary>
        public string GetData(string SearchQueryXML, string FieldListXML, ref string OutputXML)
        {
            Search Search = null;
            OMError OMErrorObj = null;
            string ResponseXML = null;
            int retryAttempts = 0;
            bool canRetry = true;
            while (canRetry)
            {
                try
                {
                    ResponseXML = null;
                    OutputXML = null;
                    // The single-argument constructor is used for reads; this replaces the shared
                    // OMDataManager each attempt.
                    OMDataManager = new DataManager(TenantName);
                    Search = new Search(UserID, CurrentLanguage, TenantName, OMDataManager);
                    // The FileTransfer callback, if set, is handed to the search.
                    Search.FileTransfer = m_delFileTransfer;
                    OMErrorObj = Search.GetData(SearchQueryXML, FieldListXML, ref OutputXML);
                    if (OMErrorObj != null)
                    {
                        ResponseXML = OMErrorObj.Serialize();
                    }

                }
                catch (Exception ex)
                {
                    OMErrorObj = new OMError(OMErrorCodes.SearchError, "Error in Getdata Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Error, ex);
                    ResponseXML = OMErrorObj.Serialize();
                }
                finally
                {
                    if (OMDataManager != null)
                    {
                        OMDataManager.DataProvider.Close();
                    }

                    // The attempt's response decides whether to retry; the provider is already
                    // closed at this point.
                    canRetry = DataManager.CanRetry(ResponseXML, RetryCount, ref retryAttempts, this.RetrySleepDuration);
                }
            }
            return ResponseXML;
        }

        /// <summary>
        /// Gathers FILE elements and passes two key lists to RetriveFileSystem. Logical:
        /// FileRequired missing or "NO". Physical: FileRequired with another value and TransferMode
        /// "ASYNCRONOUS". FileRequired with another value and any other or no TransferMode lands in
        /// neither list. Each key is the SCHEMAID text, or FIELDNAME when SCHEMAID is absent. There
        /// is no retry loop; returns null on success or a serialized error.
        /// </summary>
        public string GetFiles(ref string InputXML)
        {
            OMError ErrorObj = null;
            string ResponseXML = null;
            XmlDocument InputXmlDoc = null;
            XmlNodeList PathNodesList = null;
            XmlNode PathNode = null;
            StringCollection PhysicalFilePaths = null;
            StringCollection LogicalFilePaths = null;
            FileSystemManager FileSystemManagerObj = null;
            string strfileSystemSchemaID = null;
            string strfileSystemRequired = null;
            XmlNode fileSystemRequiredNode = null;
            string strTransferMode = null;
            XmlNode transferModeNode = null;
            XmlNode fileSystemRelationNode = null;

            try
            {
                // Reuses an existing OMDataManager, such as one given to the constructor; a new
                // non-transactional one is created only when none exists. The finally block closes
                // its provider either way.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName, false);
                }
                // false here and in the DataManager above: the retrieval does not run in a
                // transaction.
                FileSystemManagerObj = new FileSystemManager(UserID, TenantName, false, OMDataManager);
                InputXmlDoc = new XmlDocument();
                PhysicalFilePaths = new StringCollection();
                LogicalFilePaths = new StringCollection();
                InputXmlDoc.LoadXml(InputXML);
                // FILE elements are searched at any depth of the input.
                PathNodesList = InputXmlDoc.SelectNodes("//FILE");
                foreach (XmlNode TempNode in PathNodesList)
                {
                    fileSystemRequiredNode = null;
                    // Reset on each pass so one element's attributes never carry over to the next.
                    fileSystemRequiredNode = TempNode.Attributes.GetNamedItem("FileRequired");

                    // SCHEMAID is preferred; without it, a missing FIELDNAME throws into the
                    // catch.
                    if ((fileSystemRelationNode = TempNode.SelectSingleNode("SCHEMAID")) != null) {
                        strfileSystemSchemaID = fileSystemRelationNode.InnerText;
                    } else {
                        strfileSystemSchemaID = TempNode.SelectSingleNode("FIELDNAME").InnerText;
                    }
                    

                    if (fileSystemRequiredNode != null)
                    {
                        strfileSystemRequired = fileSystemRequiredNode.InnerText;
                        // A case-insensitive "NO" marks a logical-only entry.
                        if (strfileSystemRequired.ToUpper() == "NO")
                        {
                            LogicalFilePaths.Add(strfileSystemSchemaID);
                        }
                        else
                        {
                            // A required file goes to the physical list only with an ASYNCRONOUS
                            // transfer mode, compared case-insensitively.
                            transferModeNode = TempNode.Attributes.GetNamedItem("TransferMode");
                            if (transferModeNode != null)
                            {
                                strTransferMode = transferModeNode.InnerText;
                                if (strTransferMode.ToUpper() == "ASYNCRONOUS")
                                {
                                    PhysicalFilePaths.Add(strfileSystemSchemaID);
                                    continue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No FileRequired attribute at all also counts as logical-only.
                        LogicalFilePaths.Add(strfileSystemSchemaID);
                    }
                }
                // InputXML is reserialized before the call, which receives it by reference and may
                // rewrite it for the caller.
                InputXML = InputXmlDoc.OuterXml;
                FileSystemManagerObj.FileTransfer = m_delFileTransfer;
                // The FileTransfer callback is attached just before retrieval, so the manager can
                // report transfers through it.
                ErrorObj = FileSystemManagerObj.RetriveFileSystem(PhysicalFilePaths, LogicalFilePaths, ref InputXML);
                if (ErrorObj != null)
                {
                    ResponseXML = ErrorObj.Serialize();
                    return ResponseXML;
                }
            }
            catch (Exception ex)
            {
                ErrorObj = new OMError(OMErrorCodes.GetFiles, "Error in GetFiles Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Error, ex);
                ResponseXML = ErrorObj.Serialize();
                return ResponseXML;
            }
            finally
            {
                if (OMDataManager != null)
                {
                    OMDataManager.DataProvider.Close();
                }
                if (FileSystemManagerObj != null)
                {
                    FileSystemManagerObj.CloseDatabaseConnection();
                }
            }

            return null;
        }

        /// <summary>
        /// Runs a single read operation with retries and returns null on success or serialized
        /// error XML; the data comes back in OutputXML. The input is parsed afresh and OutputXML
        /// cleared on each attempt.
        /// </summary>
        public string GetTypeData(string InputXML, ref string OutputXML)
        {
            OMError ErrorObj = null;
            XmlDocument InputXML_XmlDoc = null;
            XmlNodeList Operations = null;
            XmlNode TracingNode = null;
            bool Tracing = false;
            string ResponseXML = null;
            int retryAttempts = 0;
            bool canRetry = true;

            while (canRetry)
            {
                try
                {
                    OutputXML = null;
                    ResponseXML = null;
                    InputXML_XmlDoc = new XmlDocument();
                    // A malformed input throws; the catch turns it into a ReadError response, and
                    // CanRetry decides whether to try again.
                    InputXML_XmlDoc.LoadXml(InputXML);
                    TracingNode = InputXML_XmlDoc.SelectSingleNode("InputXML/Tracing");
                    if (TracingNode == null)
                    {
                        TracingNode = InputXML_XmlDoc.SelectSingleNode("INPUTXML/TRACING");
                    }
                    if (TracingNode != null)
                    {
                        Tracing = Convert.ToBoolean(TracingNode.InnerText);
                    }
                    else
                    {
                        Tracing = false;
                    }

                    // Mixed-case operations are preferred, with the upper-case layout as the
                    // fallback.
                    Operations = InputXML_XmlDoc.SelectNodes("InputXML/Operation");
                    if (Operations.Count == 0)
                    {
                        Operations = InputXML_XmlDoc.SelectNodes("INPUTXML/OPERATION");
                    }
                    if (Operations.Count == 0 || Operations.Count > 1)
                    {
                        ErrorObj = new OMError(OMErrorCodes.ReadError, "Error in GetTypeData Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Warning);
                        ResponseXML = ErrorObj.Serialize();

                    }
                    // executeReadOperation creates and closes its own non-transactional
                    // DataManager, so this method needs no cleanup of its own.
                    ResponseXML = executeReadOperation(Operations.Item(0), Tracing, false, ref OutputXML);
                }
                catch (Exception ex)
                {
                    ErrorObj = new OMError(OMErrorCodes.ReadError, "Error in GetTypeData Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Error, ex);
                    ResponseXML = ErrorObj.Serialize();
                }
                finally
                {
                    // The response is checked against RetryCount; OutputXML is cleared again at
                    // the start of the next attempt.
                    canRetry = DataManager.CanRetry(ResponseXML, RetryCount, ref retryAttempts, this.RetrySleepDuration);
                }
            }
            return ResponseXML;
        }

        /// <summary>
        /// Hierarchical search returning XML in OutputXML, with the same retry pattern as GetData:
        /// new DataManager and NSearch each attempt, provider closed in finally.
        /// </summary>
        public string GetHierarchialData(string SearchInputXML, ref string OutputXML)
        {
            NSearch NSearch = null;
            OMError OMErrorObj = null;
            string ResponseXML = null;
            int retryAttempts = 0;
            bool canRetry = true;
            while (canRetry)
            {
                try
                {
                    OutputXML = null;
                    ResponseXML = null;
                    OMDataManager = new DataManager(TenantName);
                    NSearch = new NSearch(UserID, CurrentLanguage, TenantName, OMDataManager);
                    // This overload passes the FileTransfer callback to the search.
                    NSearch.FileTransfer = m_delFileTransfer;
                    OMErrorObj = NSearch.GetHierarchialData(SearchInputXML, ref OutputXML);
                    if (OMErrorObj != null)
                    {
                        ResponseXML = OMErrorObj.Serialize();
                    }
                }
                catch (Exception ex)
                {
                    OMErrorObj = new OMError(OMErrorCodes.SearchError, "Error in GetHierarchialData Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Error, ex);
                    ResponseXML = OMErrorObj.Serialize();
                }
                finally
                {
                    if (OMDataManager != null)
                    {
                        OMDataManager.DataProvider.Close();
                    }
                    canRetry = DataManager.CanRetry(ResponseXML, RetryCount, ref retryAttempts, this.RetrySleepDuration);
                }
            }

            return ResponseXML;
        }

        /// <summary>
        /// DataSet overload of the hierarchical search. The NSearch object here gets no
        /// FileTransfer callback, and results are written into DS_Result by reference.
        /// </summary>
        public string GetHierarchialData(string SearchInputXML, ref DataSet DS_Result)
        {
            NSearch NSearch = null;
            OMError OMErrorObj = null;
            string ResponseXML = null;
            int retryAttempts = 0;
            bool canRetry = true;
            while (canRetry)
            {
                try
                {
                    ResponseXML = null;
                    OMDataManager = new DataManager(TenantName);
                    NSearch = new NSearch(UserID, CurrentLanguage, TenantName, OMDataManager);
                    // DS_Result is passed to every attempt by reference as it stands.
                    OMErrorObj = NSearch.GetHierarchialData(SearchInputXML, ref DS_Result);
                    if (OMErrorObj != null)
                    {
                        ResponseXML = OMErrorObj.Serialize();
                    }
                }
                catch (Exception ex)
                {
                    OMErrorObj = new OMError(OMErrorCodes.SearchError, "Error in GetHierarchialData Operation", OMErrorObjectType.ObjectManager, "ObjectManagerClass", OMErrorType.Error, ex);
                    ResponseXML = OMErrorObj.Serialize();
                }
                finally
                {
                    if (OMDataManager != null)
                    {
                        OMDataManager.DataProvider.Close();
                    }
                    canRetry = DataManager.CanRetry(ResponseXML, RetryCount, ref retryAttempts, this.RetrySleepDuration);
                }
            }
            return ResponseXML;
        }

        /// <summary>
        /// Appends a record plus a blank line to a per-thread trace file for the tenant and
        /// solution, creating the folder and the file when needed. If writing fails, the exception
        /// message is logged to a WriteLogError file for the same session id. Any failure there is
        /// swallowed, so logging never throws to callers.
        /// </summary>
        public void WriteLog(string TenantName, string SolutionName, string PageName, string SessionID, string ContentToWrite)
        {
            // Locking on the instance makes concurrent WriteLog calls on the same object write one
            // after another; calls on different instances are not coordinated.
            lock (this)
            {
                // PageName is always replaced with "Thread". "Thread" has no slash or dot, so the
                // trimming below never changes it.
                PageName = "Thread";
                // For Trace File 
                string strInstallationDir = ALCommon.GetInstallationDir();
                int lastSlashIndex = PageName.LastIndexOf('/');
                int lastDotIndex = PageName.LastIndexOf('.');
                if (lastSlashIndex > 0 && lastDotIndex > 0)
                { // for Removing the Directory structure
                    PageName = PageName.Substring(lastSlashIndex + 1, lastDotIndex - (lastSlashIndex + 1));
                    PageName = PageName.Replace(' ', '_');
                }
                // The folder is built from the installation directory, the tenant name, a Logs
                // folder and the solution name, in that order.
                string strTraceDirectoryPath = strInstallationDir + "\\" + TenantName + "\\Logs\\" + SolutionName;
                string strExactTraceFilePath = strInstallationDir + "\\" + TenantName + "\\Logs\\" + SolutionName + " \\" + PageName + "_" + SessionID + ".txt";
                FileStream fileStream = null;
                StreamWriter streamWriter = null;
                try
                {
                    DirectoryInfo dir = new DirectoryInfo(strTraceDirectoryPath);
                    if (!dir.Exists)
                    {
                        dir.Create();
                    }
                    // The file is appended to if it exists and created otherwise, so one thread's
                    // records build up in one file.
                    if (File.Exists(strExactTraceFilePath))
                    {
                        fileStream = new FileStream(strExactTraceFilePath, FileMode.Append);
                        streamWriter = new StreamWriter(fileStream);
                    }
                    else
                    {
                        fileStream = new FileStream(strExactTraceFilePath, FileMode.Create);
                        streamWriter = new StreamWriter(fileStream);
                    }
                    StringBuilder strBuilder = new StringBuilder();
                    // The caller's content is written as given, without adding a time stamp.
                    streamWriter.WriteLine(ContentToWrite);
                    streamWriter.WriteLine();
                }
                catch (Exception ex)
                {
                    // Fallback logging targets a separate file per session id and records the id,
                    // the time and the exception message.
                    PageName = "WriteLogError";
                    // For Trace File
                    strInstallationDir = ALCommon.GetInstallationDir();
                    lastSlashIndex = PageName.LastIndexOf('/');
                    lastDotIndex = PageName.LastIndexOf('.');
                    if (lastSlashIndex > 0 && lastDotIndex > 0)
                    { // for Removing the Directory structure
                        PageName = PageName.Substring(lastSlashIndex + 1, lastDotIndex - (lastSlashIndex + 1));
                        PageName = PageName.Replace(' ', '_');
                    }
                    strTraceDirectoryPath = strInstallationDir + "\\" + TenantName + "\\Logs\\" + SolutionName;
                    strExactTraceFilePath = strInstallationDir + "\\" + TenantName + "\\Logs\\" + SolutionName + " \\" + PageName + "_" + SessionID + ".txt";
                    fileStream = null;
                    streamWriter = null;
                    // Errors while writing the fallback are ignored so that logging never throws
                    // to the caller.
                    try
                    {
                        DirectoryInfo dir = new DirectoryInfo(strTraceDirectoryPath);
                        if (!dir.Exists)
                        {
                            dir.Create();
                        }
                        if (File.Exists(strExactTraceFilePath))
                        {
                            fileStream = new FileStream(strExactTraceFilePath, FileMode.Append);
                        }
                        else
                        {
                            fileStream = new FileStream(strExactTraceFilePath, FileMode.Create);
                        }
                        // The fallback record holds only the session id, a time stamp and the
                        // exception message; the original content is lost.
                        string errorContent = SessionID + "," + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "," + ex.Message;
                        streamWriter = new StreamWriter(fileStream);
                        StringBuilder strBuilder = new StringBuilder();
                        streamWriter.WriteLine(errorContent);
                        streamWriter.WriteLine();

                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (streamWriter != null) streamWriter.Close();
                        if (fileStream != null) fileStream.Close();
                        streamWriter = null;
                        fileStream = null;
                    }
                }
                finally
                {
                    // The writer is closed before its stream; both are closed on success and after
                    // the fallback path.
                    if (streamWriter != null) streamWriter.Close();
                    if (fileStream != null) fileStream.Close();
                    streamWriter = null;
                    fileStream = null;
                }
            }
        }

        /// <summary>
        /// Checks whether the database reflects the file operation logged for a transaction id. The
        /// first DeleteFile entry found decides: true if its file record is gone. Otherwise the
        /// first CreateFile entry decides: true if its record exists. Otherwise the first MoveFile
        /// entry decides: true if a record exists with that id in the destination folder. Failed
        /// lookups, exceptions and an empty log all give true.
        /// </summary>
        private bool TestDBOperationStatus(ulong TransactionId)
        {
            OMError ErrorObj = null;
            string responseXML = null;
            string FileRecordXML = null;
            try
            {
                // The transaction-id filter applies to the durable log read right after it.
                ErrorObj = OMDataManager.DataProvider.AddClause("TRANSACTIONID", OMFieldDataType.Number, 
                    OMOperator.Equals, TransactionId.ToString(), OMConjunction.And);
                if (ErrorObj != null)
                {
                    return true;
                }

                // All durable log rows for the transaction are read as one collection document.
                ErrorObj = OMDataManager.DataProvider.ReadAllRecord("DURABLELOG", "ALFS_DURABLELOG", null, ref responseXML);
                if (ErrorObj != null)
                {
                    return true;
                }

                if (!string.IsNullOrEmpty(responseXML))
                {
                    XmlDocument LogDocument = new XmlDocument();
                    LogDocument.LoadXml(responseXML);
                   
                    // The delete check is tried first; if its file query cannot be completed,
                    // control falls through to the create and move checks.
                    XmlNode DeleteNode = LogDocument.SelectSingleNode("DURABLELOGCOLLECTION/DURABLELOG[OPERATION='DeleteFile']");
                    if (DeleteNode != null)
                    {

                        XmlDocument DeleteParamDocument = new XmlDocument();
                        DeleteParamDocument.LoadXml(DeleteNode.SelectSingleNode("PARAMETERINFO").InnerText);

                        XmlNodeList DeleteNodeList = DeleteParamDocument.SelectNodes("PARAMETERS/PARAM");
                       
                        // For a delete, the first PARAM holds the file path.
                        string filePath = DeleteNodeList[0].InnerText;
                        // The file id is the text after the last backslash; for "C:\files\9001" it
                        // is "9001". A path with no backslash is used whole, because LastIndexOf
                        // returns -1.
                        string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);

                        ErrorObj = OMDataManager.DataProvider.AddClause("FILEID", OMFieldDataType.Number, OMOperator.Equals, fileName, OMConjunction.And);
                        if (ErrorObj == null)
                        {
                            ErrorObj = OMDataManager.DataProvider.ReadAllRecord("FILE", "ALFS_FILE", null, ref FileRecordXML);
                            if (ErrorObj == null)
                            {
                                // No record left means the delete is reflected in the database, so
                                // the result is true.
                                if (string.IsNullOrEmpty(FileRecordXML))
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"TestDBOperationStatus()\",\" DeleteFile - ALFS_FILE Entry not found for File ID: " + fileName + "\",\"" + TransactionId.ToString() + "\"");
                                    return true;
                                }
                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"TestDBOperationStatus()\",\" DeleteFile - ALFS_FILE Entry found for File ID: " + fileName + "\",\"" + TransactionId.ToString() + "\"");
                                return false;
                            }
                        }
                    }

                    // Only reached when there was no delete entry or its lookup failed.
                    XmlNode CreateNode = LogDocument.SelectSingleNode("DURABLELOGCOLLECTION/DURABLELOG[OPERATION='CreateFile']");
                    if (CreateNode != null)
                    {
                        XmlDocument CreateParamDocument = new XmlDocument();
                        CreateParamDocument.LoadXml(CreateNode.SelectSingleNode("PARAMETERINFO").InnerText);

                        XmlNodeList CreateNodeList = CreateParamDocument.SelectNodes("PARAMETERS/PARAM");
                       
                        // For a create, the second PARAM holds the path; a create entry with fewer
                        // than two PARAM elements throws, and the catch below returns true.
                        string filePath = CreateNodeList[1].InnerText;
                        string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);

                        ErrorObj = OMDataManager.DataProvider.AddClause("FILEID", OMFieldDataType.Number, OMOperator.Equals,  fileName, OMConjunction.And);
                        if (ErrorObj == null)
                        {
                            ErrorObj = OMDataManager.DataProvider.ReadAllRecord("FILE", "ALFS_FILE", null, ref FileRecordXML);
                            if (ErrorObj == null)
                            {
                                // No record after a create means the create did not take effect in
                                // the database, so the result is false.
                                if (string.IsNullOrEmpty(FileRecordXML))
                                {
                                    WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"TestDBOperationStatus()\",\" CreateFile - ALFS_FILE Entry not found for File ID: " + fileName + "\",\"" + TransactionId.ToString() + "\"");
                                    return false;
                                }
                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"TestDBOperationStatus()\",\" CreateFile - ALFS_FILE Entry found for File ID: " + fileName + "\",\"" + TransactionId.ToString() + "\"");
                                return true;
                            }
                        }
                    }

                    // The move check is last and decides for moves only when neither a delete nor
                    // a create entry settled the result.
                    XmlNode MoveNode = LogDocument.SelectSingleNode("DURABLELOGCOLLECTION/DURABLELOG[OPERATION='MoveFile']");
                    if (MoveNode != null)
                    {
                        XmlDocument MoveParamDocument = new XmlDocument();
                        MoveParamDocument.LoadXml(MoveNode.SelectSingleNode("PARAMETERINFO").InnerText);

                        XmlNodeList MoveNodeList = MoveParamDocument.SelectNodes("PARAMETERS/PARAM");

                        string filePath = MoveNodeList[1].InnerText;
                        string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                        // Destination folder: for "C:\files\9001" the last backslash is at index
                        // 8, so the folder is the first 8 characters, "C:\files".
                        string destFolder = filePath.Substring(0, filePath.Substring(0, filePath.LastIndexOf("\\")).Length);

                        // The first clause is added with no conjunction and the folder clause with
                        // And, so the lookup needs both the id and the destination path to match.
                        ErrorObj = OMDataManager.DataProvider.AddClause("FILEID", OMFieldDataType.Number, OMOperator.Equals, fileName, OMConjunction.None);
                        if (ErrorObj != null)
                        {
                            return true;
                        }

                        ErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.String, OMOperator.Equals, destFolder, OMConjunction.And);
                        if (ErrorObj != null)
                        {
                            return true;
                        }

                        // Any error in the move lookup gives true, matching the method's default.
                        ErrorObj = OMDataManager.DataProvider.ReadAllRecord("FILE", "ALFS_FILE", null, ref FileRecordXML);
                        if (ErrorObj != null)
                            return true;
                        else
                        {
                            if (string.IsNullOrEmpty(FileRecordXML))
                            {
                                WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(),
                                    Thread.CurrentThread.ManagedThreadId.ToString(),
                                    "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" +
                                    System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") +
                                    "\",\"TestDBOperationStatus()\",\" MoveFile - ALFS_FILE Entry not found for Destination File ID: " +
                                    fileName + "\",\"" + TransactionId.ToString() + "\"");
                                return false;
                            }
                            WriteLog(TenantName, "INSTR", Thread.CurrentThread.ManagedThreadId.ToString(), Thread.CurrentThread.ManagedThreadId.ToString(), "\"" + Thread.CurrentThread.ManagedThreadId + "\",\"" + System.DateTime.Now.ToString("MM/dd/yyyy HH:MM:ss.fff") + "\",\"TestDBOperationStatus()\",\" MoveFile - ALFS_FILE Entry found for Destination File ID: " + fileName + "\",\"" + TransactionId.ToString() + "\"");
                            return true;
                        }
                    }
                    // Log rows exist, but none of them settled the result, so the default applies.
                    return true;
                }
            }
            catch (Exception)
            {
            }
            
            // Reached after an exception, when the log is empty, or when the first clause could
            // not be added.
            return true;
        }

        /// <summary>
        /// Evicts every cache key the current data manager recorded in CacheItemsToRemove. It is
        /// called only after a database commit and the commit of staged work, so readers reload the
        /// changed data. The list is not cleared here.
        /// </summary>
        private void RemoveCahcedItems()
        {
            // Iterates the list on the current OMDataManager, so it must run before another entry
            // point replaces that data manager.
            foreach (string item in OMDataManager.CacheItemsToRemove)
            {
                CacheManager.RemoveCacheItem(item);
            }
        }
        #endregion
    }
}
