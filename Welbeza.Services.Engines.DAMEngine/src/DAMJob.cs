/*
 * Manages DAM job records through the object manager, and runs a job by staging its asset
 * rendition files into a per-job folder and handing an XML request to a media processor.
 * CreateJob, UpdateJob and DeleteJob each wrap ENTITY operations in an OperationQueue and execute
 * them through OMInterface. They report failure as error-collection XML, and null means success.
 * CreateAndProcessJob creates the job and then runs ProcessJobHelper on a new thread under the
 * caller's Windows identity, while ProcessJob runs the same helper synchronously. ProcessJobHelper
 * reads the job and its process, marks it In-Progress, moves each rendition's file into the job's
 * INPUT folder, adds session and job details to the input XML and sends it through
 * SendRequestForJobProcessing, setting the job's status to Error when errors were recorded. The
 * queue, operation, XML and error-collector fields are instance state that these operations
 * overwrite, so calls on one instance depend on the order in which they run.
 */
#region Using Directives

using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Text;
using System.Security.Principal;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;
using Welbeza;
using System.Xml;
using System.Xml.XPath;
using System.Diagnostics;
using Welbeza.Diagnostic;
using Welbeza.Framework;
using Welbeza.Services.Engines.DirectoryEngine;
using Welbeza.Services.Plugins.PluginManger;

#endregion Using Directives

namespace Welbeza.Services.Engines.DAMEngine
{
    /// <summary>
    /// Class having the logic to perform the DAMJob request for DAMEngine.
    /// </summary>
    public class DAMJob : ALBaseEngine
    {
        #region Members

        /// <summary>
        /// Rebuilt by CreateJob, UpdateJob and DeleteJob before each object-manager call, so it
        /// only reflects the most recent request built on this instance.
        /// </summary>
        private OperationQueue QMQueueObj;
        private Operation OperObj;
        private OMInterface OMIObj;
        /// <summary>
        /// Holds the last error string returned by the object manager, a search, a file step or a
        /// nested call, where null means that step succeeded; many methods overwrite it, including
        /// the worker thread.
        /// </summary>
        private String ErrorXML;
        /// <summary>
        /// Serves as both request and response, because OMInterface.Execute and DoSearch take it by
        /// ref; ProcessJobHelper also reuses it for the job's input XML, an XPath expression and
        /// the processor request.
        /// </summary>
        private String OperationXML;
        /// <summary>
        /// The error collector whose ErrorCollectionXML is returned as a result; CreateJob,
        /// UpdateJob, DeleteJob and ProcessJob each assign a new one, while CreateAndProcessJob and
        /// ProcessJobHelper use whichever one is current.
        /// </summary>
        private ALEngineError ALEngineErrorObj;
        private SearchHelper SearchObj;
        /// <summary>
        /// Recreated at the start of each ProcessJobHelper run and filled only in its catch block;
        /// LogError's parameter of the same name shadows this field, so LogError only sees what is
        /// passed to it.
        /// </summary>
        private StringDictionary strdict_AdditionalInfo = null;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="SessionID">Session ID</param>
        /// <param name="UserID">User ID</param>
        /// <param name="Language">Language</param>
        /// <param name="TenantName">Tenant Name</param>
        public DAMJob(ulong SessionID, ulong UserID, String Language, String TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {

        }

        #endregion Constructor

        #region Operations Part

        /// <summary>
        /// Creates DamJob Object
        /// </summary>
        /// <param name="DAMJobXML">DamJobXML input.</param>
        /// <returns>Empty String if success otherwise failure</returns>
        public String CreateJob(ref String DAMJobXML)
        {
            String ExceptionXML = null;

            // The error collector is created first inside the try, so the catch block can always
            // append to it; any later failure is written to ExceptionTracing and returned as
            // error-collection XML instead of being thrown.
            try
            {
                // Initialize the ALEngineError class object
                ALEngineErrorObj = new ALEngineError();

                // Identify operation
                QMQueueObj = new OperationQueue(false);

                // Create an Operation Object and add to Operation Queue
                OperObj = new Operation("ENTITY", "CREATEDATA");
                // The caller's job XML is sent unchanged as the INPUTXML parameter of a single
                // CREATEDATA operation; this queue is built with false, whereas UpdateJob and
                // DeleteJob pass true.
                OperObj.AddParameter("INPUTXML", DAMJobXML);
                QMQueueObj.AddOperation(OperObj);

                // Form XML from the operation
                OperationXML = QMQueueObj.Xml;

                //Call ObjectManager method
                OMIObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);
                // Execute writes the object manager's response back into OperationXML through the
                // ref argument and returns error XML, or null when the create succeeded, which the
                // processReturnXML step below relies on.
                ErrorXML = OMIObj.Execute(ref OperationXML);

                // check for error..
                if (ErrorXML != null)
                {
                    // The object manager's error is nested under a job-creation error code, and
                    // the early return leaves the caller's DAMJobXML unchanged.
                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_JOBCREATIONFAILED", GetType().ToString(), "CreateJob", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Get the Id from the OperationXml
                DAMJobXML = CommonFunctions.processReturnXML(OperationXML, "CREATEDATA");
            }
            catch (Exception ex)
            {
                ExceptionXML = ALEngineError.PrepareExceptionXML(ex);

                ExceptionTracing.LogError(TenantName, ExceptionXML);

                // On an exception the exception object is passed instead of inner error XML;
                // DAMJobXML is not reassigned on this path, because that assignment is the last
                // step of the try block.
                ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_JOBCREATIONFAILED", GetType().ToString(), "CreateJob", ex, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            // Return success
            return null;
        }

        /// <summary>
        /// Creates & Processes the DamJob object.
        /// </summary>
        /// <param name="DAMJobXML">DamJob XML.</param>
        /// <returns>Success String is no Error otherwise returns error XML.</returns>
        public String CreateAndProcessJob(ref String DAMJobXML)
        {
            String ExceptionXML = null;
            XPathDocument Doc;
            XPathNavigator Nav;
            String DamJobID;

            // CreateJob replaces the shared error collector, and this method appends to that same
            // collector without creating its own, so the result holds whatever CreateJob recorded
            // plus any outer error added here.
            try
            {
                // Create Job
                ErrorXML = CreateJob(ref DAMJobXML);

                // check for error..
                if (ErrorXML == null)
                {
                    // After a successful create, DAMJobXML holds the object manager's returned XML
                    // rather than the submitted input, and the new job's id is read from
                    // DAMJOB/DAMJOBID; if that node is absent, reading Value throws and the catch
                    // block reports a creation failure.
                    Doc = new XPathDocument(new StringReader(DAMJobXML));
                    Nav = Doc.CreateNavigator();
                    DamJobID = Nav.SelectSingleNode("DAMJOB/DAMJOBID").Value;

                    // The id travels to the worker as a string, and ProcessJob_Thread converts it
                    // back with Convert.ToUInt64.
                    ProcessJobInput inp = new ProcessJobInput();
                    inp.JobID = DamJobID;
                    // The identity is captured on the calling thread so that ProcessJob_Thread can
                    // impersonate it while the job runs on the worker thread.
                    inp.User = WindowsIdentity.GetCurrent();

                    ParameterizedThreadStart pt = new ParameterizedThreadStart(this.ProcessJob_Thread);
                    Thread t = new System.Threading.Thread(pt);
                    // Setting Thread Currentculture in case of Chinese and Japanese Languages
                    t.CurrentUICulture = new System.Globalization.CultureInfo(Welbeza.Localization.GetCultureName(Language, TenantName));
                    // The thread is started and not joined, so this method returns without waiting
                    // for processing; errors raised by the worker are reported through LogError
                    // and the job's Error status, not through this return value.
                    t.Start(inp);
                }

                // check for error..
                if (ErrorXML != null)
                {
                    // The collector already holds CreateJob's own error, so this adds a second,
                    // outer error that carries CreateJob's returned XML as its inner detail.
                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_JOBCREATIONANDPROCESSINGFAILED", GetType().ToString(), "CreateAndProcessJob", null, ErrorXML);
                }
            }
            catch (Exception ex)
            {
                ExceptionXML = ALEngineError.PrepareExceptionXML(ex);

                ExceptionTracing.LogError(TenantName, ExceptionXML);

                ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_JOBCREATIONFAILED", GetType().ToString(), "CreateAndProcessJob", ex, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            // The same property is returned after a successful start and after a failed create;
            // ProcessJobHelper's finally block also treats a null ErrorCollectionXML as meaning no
            // errors were recorded.
            return ALEngineErrorObj.ErrorCollectionXML;
        }

        /// <summary>
        /// Updates the DamJob's status.
        /// </summary>
        /// <param name="DAMJobXML">DamJob XML.</param>
        /// <returns>Success String is no Error otherwise returns error XML.</returns>
        public String UpdateJob(String DAMJobXML)
        {
            String ExceptionXML = null;

            // Assigning a new collector here means that any error appended to ALEngineErrorObj
            // before a call to UpdateJob is no longer in that field afterwards; ProcessJobHelper
            // calls this mid-run and in its finally block.
            try
            {
                // Initialize the ALEngineError class object
                ALEngineErrorObj = new ALEngineError();

                // Identify operation
                QMQueueObj = new OperationQueue(true);

                // Create an Operation Object and add to Operation Queue
                OperObj = new Operation("ENTITY", "UPDATEDATA");
                // Same pattern as CreateJob, but with one UPDATEDATA operation and a queue built
                // with true; the response that Execute leaves in OperationXML is not returned to
                // the caller.
                OperObj.AddParameter("INPUTXML", DAMJobXML);
                QMQueueObj.AddOperation(OperObj);

                // Form XML from the operation
                OperationXML = QMQueueObj.Xml;

                //Call ObjectManager method
                OMIObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);
                ErrorXML = OMIObj.Execute(ref OperationXML);

                // check for error..
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_UPDATEJOBFAILED", GetType().ToString(), "UpdateJob", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
            }
            catch (Exception ex)
            {
                ExceptionXML = ALEngineError.PrepareExceptionXML(ex);

                ExceptionTracing.LogError(TenantName, ExceptionXML);

                ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_UPDATEJOBFAILED", GetType().ToString(), "UpdateJob", ex, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            // Return success
            return null;
        }

        /// <summary>
        /// Deletes the specified DamJobs.
        /// </summary>
        /// <param name="DAMJobIDListXML">DamJob id list XML.</param>
        /// <returns>Success String is no Error otherwise returns error XML.</returns>
        public String DeleteJob(String DAMJobIDListXML)
        {
            String ExceptionXML = null;
            XmlDocument DamJobIDList;

            XmlNodeList DamJobCol;
            string DamJob;

            try
            {
                // Initialize the ALEngineError class object
                ALEngineErrorObj = new ALEngineError();

                // Identify operation
                QMQueueObj = new OperationQueue(true);

                DamJobIDList = new XmlDocument();
                // The resolver is set to null so the id list is parsed without loading external
                // resources such as DTDs.
                DamJobIDList.XmlResolver = null;
                DamJobIDList.LoadXml(DAMJobIDListXML);
                // Only DAMJOBID elements at exactly DAMJOBCOLLECTION/DAMJOB/DAMJOBID are deleted,
                // and ids elsewhere are ignored; with an empty collection the queue still reaches
                // Execute with no operations.
                DamJobCol = DamJobIDList.SelectNodes("DAMJOBCOLLECTION/DAMJOB/DAMJOBID");

                // One DELETE operation is added per id, all in one queue sent by a single Execute
                // call; ids 7 and 9, for example, give two DELETE operations with ENTITYTYPENAME
                // DAMJOB, and a duplicated id is added twice.
                foreach (XmlNode DamJobNod in DamJobCol)
                {
                    OperObj = new Operation("ENTITY", "DELETE");
                    DamJob = DamJobNod.InnerText;
                    OperObj.AddParameter("ENTITYID", DamJob);
                    OperObj.AddParameter("ENTITYTYPENAME", "DAMJOB");
                    QMQueueObj.AddOperation(OperObj);
                }
                // Form XML from the operation
                OperationXML = QMQueueObj.Xml;

                //Call ObjectManager method
                OMIObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);
                ErrorXML = OMIObj.Execute(ref OperationXML);

                // check for error..
                if (ErrorXML != null)
                {
                    // The whole batch gets one deletion error, which wraps whatever the object
                    // manager returned for all the ids together.
                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_DELETEJOBFAILED", GetType().ToString(), "DeleteJob", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
            }
            catch (Exception ex)
            {
                ExceptionXML = ALEngineError.PrepareExceptionXML(ex);

                ExceptionTracing.LogError(TenantName, ExceptionXML);

                ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_DELETEJOBFAILED", GetType().ToString(), "DeleteJob", ex, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            // Return success
            return null;
        }

        /// <summary>
        /// Process's the specified DamJob.
        /// </summary>
        /// <param name="JobID">DamJob id.</param>
        /// <returns>Success String is no Error otherwise returns error XML.</returns>
        public String ProcessJob(ulong JobID)
        {
            String ExceptionXML = null;

            try
            {
                // Initialize the ALEngineError class object
                ALEngineErrorObj = new ALEngineError();

                // This runs the helper on the calling thread under the caller's own identity. If
                // the helper called UpdateJob, ALEngineErrorObj is now the collector created there
                // rather than the one above, and the outer error below is appended to it.
                ErrorXML = ProcessJobHelper(JobID);

                // check for error..
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_PROCESSJOBFAILED", GetType().ToString(), "ProcessJob", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML; ;
                }
            }
            catch (Exception ex)
            {
                ExceptionXML = ALEngineError.PrepareExceptionXML(ex);

                ExceptionTracing.LogError(TenantName, ExceptionXML);

                ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_PROCESSJOBFAILED", GetType().ToString(), "ProcessJob", ex, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            // Return success
            return ErrorXML;
        }

        #endregion Operations Part

        #region Thread Execute a part of the Work
        /// <summary>
        /// Entry point of the worker thread started by CreateAndProcessJob. The argument must be a
        /// ProcessJobInput, because the cast otherwise throws and the failure is only logged.
        /// </summary>
        private void ProcessJob_Thread(object ProcessJob)
        {
            String JobID = null;
            String xml = null;
            WindowsIdentity IdentityInfo = null;
            WindowsImpersonationContext WindowsUser = null;

            try
            {
                ProcessJobInput inp = (ProcessJobInput)ProcessJob;
                JobID = inp.JobID;
                IdentityInfo = inp.User;
                // The job runs under the identity captured on the caller's thread, and the context
                // is kept so that the finally block can revert it even when the helper throws.
                WindowsUser = IdentityInfo.Impersonate();
                // The helper's result is stored in the shared ErrorXML field and is not passed
                // back to whoever started the thread; by this point the helper has already logged
                // its errors and updated the job status.
                ErrorXML = ProcessJobHelper(Convert.ToUInt64(JobID));
            }
            catch (Exception ex)
            {
                xml = ALEngineError.PrepareExceptionXML(ex);

                ExceptionTracing.LogError(TenantName, xml);

                // Exceptions that escape the helper are written as a job error; concatenating with
                // an empty string gives an empty job id when the failure happened before JobID was
                // read.
                LogError("DAMENGINE_DAMJOB_PROCESSJOB_THREADFAILED",
                    "" + JobID, xml, null, null, ErrorType.Error);
            }
            finally
            {
                if (WindowsUser != null)
                {
                    // Undo restores the thread's own identity, and it is skipped when Impersonate
                    // was never reached, for example when the cast failed.
                    WindowsUser.Undo();
                }
            }
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Runs one DAM job end to end and returns the collector's error XML. It needs
        /// ALEngineErrorObj to exist already, which ProcessJob provides directly and CreateJob
        /// provides on the thread path.
        /// </summary>
        private string ProcessJobHelper(ulong JobID)
        {
            XmlDocument XMLDOMMyDataSource;
            XmlNode DataSourceNode = null;
            XmlDocument BatchDownloadDOM;
            String UpdatedString = null;
            XmlNodeList BatchDownloadNode;
            StringBuilder AssetRenditionID = new System.Text.StringBuilder();
            String FilePath;
            String ConfigXML;
            string ProcessName;
            XmlDocument AssetRenditionDOM;
            XmlNodeList AssetRenditionNodeList;
            String DefaultPath;
            StringBuilder JobPath = new StringBuilder();
            StringBuilder PluginDetail = new StringBuilder();
            String MoveFilePath = null;
            StringBuilder NewDownloadFilePath = new StringBuilder();
            StringBuilder SourceFilePath = new StringBuilder();
            String xmlOut = null;
            bool IsMediaServer;
            bool IsMediaServerActivated;
            XmlNode RootNode;
            XmlNode FileSystemNode;
            XmlNode GeneralNode;
            XmlNode TempNode;
            XmlNode JobInfoNode;
            CommonFunctions CFObj;
            DirectoryOperations DirOpsObj;
            // Counts, for each upper-cased download file name, how many distinct digital assets
            // resolved to it, so that the count can be passed to GetDigitalAssetDownloadFileName.
            HybridDictionary hDictCounter = new HybridDictionary();
            // Set only by Int32.TryParse, which leaves 0 when parsing fails; between those calls
            // it keeps the value from the previous lookup.
            int extCounter = 0;
            // Stays null unless the input root carries a METADATAREQUIRED attribute; it is passed
            // to SendRequestForJobProcessing, where only a case-insensitive TRUE selects
            // sequential download.
            string xmpParam = null;
            List<string> FileNameList = null;
            XmlNodeList AssetRenditionIDNodeList = null;
            string strXMLData = null;
            #region Try Block
            try
            {
                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Method Start. JobID: " + JobID.ToString());

                strdict_AdditionalInfo = new StringDictionary();

                // A missing DefaultPath app setting gives null, so ToString throws and the catch
                // block reports a processing failure; with DefaultPath C:\Data and job 42, for
                // example, the job folder is C:\Data\Plugins\42.
                DefaultPath = ConfigurationManager.AppSettings["DefaultPath"].ToString();

                // Folder of the job
                JobPath.AppendFormat(@"{0}\Plugins\{1}", DefaultPath, JobID);

                IsMediaServerActivated = ALCommon.IsMediaServerActivated(TenantName);

                CFObj = new CommonFunctions(UserID, Language, TenantName);

                DirOpsObj = new DirectoryOperations(UserID, Language, TenantName, IsMediaServerActivated);

                new MangerPlugns(UserID, SessionID, Language, TenantName, IsMediaServerActivated);

                // The search is limited to one DAMJOB whose DAMJOBID equals JobID, and it returns
                // the job entity together with its related DAMASSETPROCESS, which names the
                // processor to run.
                SearchObj = new SearchHelper(UserID, Language, TenantName);
                SearchObj.SearchAllFacets = false;
                SearchObj.SortColumnName = "DAMJOBID";
                SearchObj.SortOrder = "ASC";
                SearchObj.MaxResultSize = 1;
                SearchObj.Init("DAMJOB", "ENTITY");
                SearchObj.AddFilter("DAMJOBID", "EQUALTO", JobID.ToString(), false, "DAMJOB");
                SearchObj.AddFields("ENTITY", null, "DAMJOB");
                SearchObj.AddFields("ENTITY", null, "DAMJOB.DAMJOB_DAMASSETPROCESS");

                // DoSearch writes its result into OperationXML through the ref argument, so the
                // field is cleared first to keep a leftover value from an earlier call from being
                // passed in.
                OperationXML = null;

                #region Get Job and its associated Processor
                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Start Get Job and its associated Processor");

                ErrorXML = SearchObj.DoSearch(ref OperationXML);

                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper End Get Job and its associated Processor ErrorXML: " + ErrorXML);
                #endregion

                // A failed job search returns before any job record is loaded, so the finally
                // block cannot set the job's status to Error in this case.
                if (ErrorXML != null)
                {
                    LogError("DAMENGINE_DAMJOB_JOBREADFAILED", JobID.ToString(), "Getting DAMJOB details have failed.", null, null, ErrorType.Error);
                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_JOBREADFAILED", GetType().ToString(), "SetAccessRights", null, ErrorXML);
                    xmlOut = ALEngineErrorObj.ErrorCollectionXML;
                    return xmlOut;
                }
                XMLDOMMyDataSource = new XmlDocument();
                XMLDOMMyDataSource.LoadXml(OperationXML);

                // When the search found no job, DataSourceNode is null and the next line throws
                // into the catch block; the status update in finally is then skipped as well.
                DataSourceNode = XMLDOMMyDataSource.SelectSingleNode("DAMJOBCOLLECTION/DAMJOB");
                // A job without a related asset process is reported as having no processor, and
                // nothing else is done to it apart from the Error status set in finally.
                if (DataSourceNode.SelectSingleNode("DAMJOB_DAMASSETPROCESS/DAMASSETPROCESS") != null)
                {
                    // The status becomes In-Progress and JOBPATH is created or overwritten with
                    // the job folder, and the job is saved with UpdateJob before any file is
                    // staged.
                    DataSourceNode.SelectSingleNode("STATUS").InnerText = "In-Progress";
                    if (DataSourceNode.SelectSingleNode("JOBPATH") == null)
                    {
                        TempNode = XMLDOMMyDataSource.CreateElement("JOBPATH");
                        TempNode.InnerText = JobPath.ToString();
                        DataSourceNode.AppendChild(TempNode);
                    }
                    else
                    {
                        DataSourceNode.SelectSingleNode("JOBPATH").InnerText = JobPath.ToString();
                    }
                    OperationXML = DataSourceNode.OuterXml;

                    // UpdateJob replaces ALEngineErrorObj, so every error appended after this line
                    // goes to the collector created there.
                    ErrorXML = UpdateJob(OperationXML);

                    if (ErrorXML == null)
                    {
                        // Get the process name
                        ProcessName = DataSourceNode.SelectSingleNode("DAMJOB_DAMASSETPROCESS/DAMASSETPROCESS/PROCESSNAME").InnerText.ToUpper();

                        string blocking = DataSourceNode.SelectSingleNode("DAMJOB_DAMASSETPROCESS/DAMASSETPROCESS/BLOCKING").InnerText;

                        // Get Input & Configuration XML
                        OperationXML = DataSourceNode.SelectSingleNode("INPUTXML").InnerXml;

                        // INPUTXML and CONFIGXML are both read as inner XML, so their child markup
                        // is used rather than escaped text; a missing node makes this line throw.
                        ConfigXML = DataSourceNode.SelectSingleNode("CONFIGXML").InnerXml;
                        #region Move Rendition's File to Job Folder Location & Update Input XML

                        // Check whether input xml exists or not..
                        if (OperationXML != null)
                        {
                            // Open Input XML
                            BatchDownloadDOM = new XmlDocument();
                            // The resolver is set to null so the job's input XML is parsed without
                            // loading external resources.
                            BatchDownloadDOM.XmlResolver = null;
                            BatchDownloadDOM.LoadXml(OperationXML);

                            // ASSETRENDITIONID values are joined into a parenthesised list for the
                            // IN filter below, so 11, 12 and 13 become (11,12,13); with no ids, no
                            // parentheses are added and the filter receives an empty string.
                            BatchDownloadNode = BatchDownloadDOM.SelectNodes("BATCHDOWNLOAD/ASSET/ASSETRENDITIONID");

                            if (BatchDownloadNode.Count > 0)
                            {
                                AssetRenditionID.Append("(");
                            }
                            foreach (XmlNode TempNode1 in BatchDownloadNode)
                            {
                                // UpdatedString starts as null, so the first id is written without
                                // a separator and every later id gets a comma; the same variable
                                // is reassigned further down to hold the download file name.
                                AssetRenditionID.AppendFormat("{0}{1}", UpdatedString, TempNode1.InnerText);

                                if (UpdatedString == null)
                                {
                                    UpdatedString = ",";
                                }
                            }
                            if (BatchDownloadNode.Count > 0)
                            {
                                AssetRenditionID.Append(")");
                            }

                            // Form the Search XML to search Renditions..
                            SearchHelper objSearchHelper = new SearchHelper(UserID, Language, TenantName);
                            // The rendition search asks for each rendition's id, its actual file
                            // entity, its name, rendition type and file format; unlike the job
                            // search, it sets no MaxResultSize.
                            objSearchHelper.SearchAllFacets = false;
                            objSearchHelper.SortColumnName = "ASSETRENDITIONID";
                            objSearchHelper.SortOrder = "ASC";
                            objSearchHelper.Init("ASSETRENDITION", "ENTITY");
                            objSearchHelper.AddFilter("ASSETRENDITIONID", "IN", AssetRenditionID.ToString(), false, "ASSETRENDITION");
                            objSearchHelper.AddFields("ASSETRENDITIONID", "ASSETRENDITION");
                            objSearchHelper.AddFields("ENTITY", "ACTUALFILE", "ASSETRENDITION", true, false, true, OMFileTransferMode.NOTUSED);

                            objSearchHelper.AddFields("NAME", "ASSETRENDITION");
                            objSearchHelper.AddFields("RENDITIONTYPE", "ASSETRENDITION");
                            objSearchHelper.AddFields("FILEFORMAT", "ASSETRENDITION");

                            strXMLData = null;
                            #region Search Rendition.
                            // Get the Search Object to search Renditions..
                            WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Start Get AssetRenditions ");

                            ErrorXML = objSearchHelper.DoSearch(ref strXMLData);

                            WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper End Get AssetRenditions ErrorXML: " + ErrorXML);

                            // check for error..
                            if (ErrorXML != null)
                            {
                                // A failed rendition search returns here; the job record is
                                // already loaded by then, so the finally block sets its status to
                                // Error.
                                LogError("DAMENGINE_DAMJOB_ASSETRENDITIONREADFAILED", JobID.ToString(), "Getting Asset Rendition details have failed.", null, null, ErrorType.Error);
                                ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_ASSETRENDITIONREADFAILED", GetType().ToString(), "SetAccessRights", null, ErrorXML);
                                xmlOut = ALEngineErrorObj.ErrorCollectionXML;
                                return xmlOut;
                            }

                            // Open Input XML
                            AssetRenditionDOM = new XmlDocument();
                            AssetRenditionDOM.LoadXml(strXMLData);

                            AssetRenditionNodeList = AssetRenditionDOM.SelectNodes("ASSETRENDITIONCOLLECTION/ASSETRENDITION");

                            // When the search returns no renditions, the whole staging and
                            // dispatch block is skipped, no error is recorded and the job's status
                            // stays In-Progress.
                            if (AssetRenditionNodeList.Count > 0)
                            {
                                // Check whether the folder exists or not..
                                MoveFilePath = String.Format(@"{0}\INPUT", JobPath);

                                // JobPath\INPUT is created only when it is missing, and an
                                // existing folder is reused.
                                if (!DirOpsObj.IsFolderExists(MoveFilePath))
                                {
                                    ErrorXML = DirOpsObj.CreateFolder(MoveFilePath);

                                    if (ErrorXML != null)
                                    {
                                        LogError("DAMENGINE_DAMJOB_CREATEFOLDER", JobID.ToString(), "Failed to create job folder", null, null, ErrorType.Error);
                                        ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_CREATEFOLDER", GetType().ToString(), "PROCESSJOB", null, ErrorXML);
                                        xmlOut = ALEngineErrorObj.ErrorCollectionXML;
                                        return xmlOut;
                                    }
                                }

                                StringBuilder assetIDXpathExpr = new StringBuilder();

                                // FileNameList holds the digital asset ids already handled, so an
                                // asset listed under several ASSET entries is named and counted
                                // once, while the inner loop still stages every one of its
                                // renditions.
                                FileNameList = new List<string>();

                                AssetRenditionIDNodeList = BatchDownloadDOM.SelectNodes("BATCHDOWNLOAD/ASSET/DIGITALASSETID");

                                foreach (XmlNode DigitalAssetIdNode in AssetRenditionIDNodeList)
                                {
                                    // The XPath builder is cleared at the top of every iteration
                                    // because the inner loop reuses it too.
                                    assetIDXpathExpr.Remove(0, assetIDXpathExpr.Length);
                                    if (!FileNameList.Contains(DigitalAssetIdNode.InnerText))
                                    {
                                        FileNameList.Add(DigitalAssetIdNode.InnerText);

                                        XmlNode digitalAssetNodeCollection = DigitalAssetIdNode.ParentNode;

                                        // The file name comes from the asset's NAME, and the
                                        // expected extension comes from ORGFILEFORMAT, which is
                                        // held in FilePath.
                                        UpdatedString = digitalAssetNodeCollection.SelectSingleNode("NAME").InnerText;

                                        FilePath = digitalAssetNodeCollection.SelectSingleNode("ORGFILEFORMAT").InnerText;

                                        string extension = null;

                                        string fileNameWithoutExt = null;

                                        // The name is split at its last dot, so photo.final.png
                                        // gives the base photo.final and the extension png; a name
                                        // without a dot keeps extension null.
                                        if (UpdatedString.IndexOf(".") != -1)
                                        {
                                            fileNameWithoutExt = UpdatedString.Substring(0, UpdatedString.LastIndexOf("."));

                                            extension = UpdatedString.Substring(UpdatedString.LastIndexOf(".") + 1);
                                        }
                                        else
                                        {
                                            fileNameWithoutExt = UpdatedString;
                                        }
                                        // Added for handling invalid files comes without ext.
                                        if ((String.Compare(UpdatedString, fileNameWithoutExt, true) == 0) && (!String.IsNullOrEmpty(FilePath)))
                                        {
                                            UpdatedString = String.Format("{0}.{1}", UpdatedString, FilePath);
                                        }
                                        else
                                        {
                                            if (String.Compare(UpdatedString, fileNameWithoutExt, true) != 0 && !String.IsNullOrEmpty(FilePath) && !String.IsNullOrEmpty(extension))
                                            {
                                                // The switch is case-sensitive on the format, while
                                                // the extension checks ignore case. JPEG accepts
                                                // jpg, jpeg or jpe, HTM accepts htm or html, TEXT
                                                // accepts txt or text, and any other format must
                                                // equal the extension. A mismatch appends the
                                                // format, so logo.png with JPEG becomes
                                                // logo.png.JPEG.
                                                switch (FilePath)
                                                {
                                                    case "JPEG":
                                                        if (!(String.Compare(extension, "jpg", true) == 0 || String.Compare(extension, "jpeg", true) == 0 || String.Compare(extension, "jpe", true) == 0))
                                                        {
                                                            UpdatedString = String.Format("{0}.{1}", UpdatedString, FilePath);
                                                        }
                                                        break;
                                                    case "HTM":
                                                        if (!(String.Compare(extension, "htm", true) == 0 || String.Compare(extension, "html", true) == 0))
                                                        {
                                                            UpdatedString = String.Format("{0}.{1}", UpdatedString, FilePath);
                                                        }
                                                        break;
                                                    case "TEXT":
                                                        if (!(String.Compare(extension, "txt", true) == 0 || String.Compare(extension, "text", true) == 0))
                                                        {
                                                            UpdatedString = String.Format("{0}.{1}", UpdatedString, FilePath);
                                                        }
                                                        break;
                                                    default:
                                                        if (String.Compare(extension, FilePath, true) != 0)
                                                        {
                                                            UpdatedString = String.Format("{0}.{1}", UpdatedString, FilePath);
                                                        }
                                                        break;
                                                }
                                            }
                                        }

                                        // The count is kept per upper-cased name, so Logo.PNG and
                                        // logo.png share one entry: the first asset with that name
                                        // stores 1, the next stores 2, and so on.
                                        if (hDictCounter.Contains(UpdatedString.ToUpper()) == true)
                                        {
                                            if (hDictCounter[UpdatedString.ToUpper()] != null)
                                            {
                                                Int32.TryParse(hDictCounter[UpdatedString.ToUpper()].ToString(), out extCounter);
                                            }
                                            hDictCounter[UpdatedString.ToUpper()] = extCounter + 1;
                                        }
                                        else
                                        {
                                            hDictCounter.Add(UpdatedString.ToUpper(), 1);
                                        }
                                        // All ASSET entries carrying this digital asset id are
                                        // selected so that each of its renditions is staged; the
                                        // id is placed between single quotes in the XPath
                                        // expression.
                                        assetIDXpathExpr.AppendFormat("BATCHDOWNLOAD/ASSET/DIGITALASSETID[text()='{0}']", DigitalAssetIdNode.InnerText);
                                        XmlNodeList AssetNodeList = BatchDownloadDOM.SelectNodes(assetIDXpathExpr.ToString());

                                        foreach (XmlNode AssetNode in AssetNodeList)
                                        {
                                            assetIDXpathExpr.Remove(0, assetIDXpathExpr.Length);
                                            XmlNode AssetRendition = AssetNode.ParentNode;
                                            // Each ASSET's rendition id is looked up in the
                                            // rendition search result, and an id that is not found
                                            // there is skipped without any error.
                                            String AssetRenditionIDValue = AssetRendition.SelectSingleNode("ASSETRENDITIONID").InnerText;

                                            assetIDXpathExpr.AppendFormat("ASSETRENDITIONCOLLECTION/ASSETRENDITION/ASSETRENDITIONID[text()='{0}']", AssetRenditionIDValue);

                                            XmlNode AssetRenditionInfo = AssetRenditionDOM.SelectSingleNode(assetIDXpathExpr.ToString());

                                            if (AssetRenditionInfo != null)
                                            {
                                                SourceFilePath.Remove(0, SourceFilePath.Length);
                                                NewDownloadFilePath.Remove(0, NewDownloadFilePath.Length);

                                                // The match is the ASSETRENDITIONID element itself,
                                                // so its parent is taken to reach the whole
                                                // ASSETRENDITION record.
                                                AssetRenditionInfo = AssetRenditionInfo.ParentNode;

                                                String AssetRenditionType = AssetRenditionInfo.SelectSingleNode("RENDITIONTYPE").InnerText;

                                                String RenditionID = AssetRenditionInfo.SelectSingleNode("ASSETRENDITIONID").InnerText;
                                                String AssetRenditionFormat = AssetRenditionInfo.SelectSingleNode("FILEFORMAT").InnerText;

                                                FileSystemNode = AssetRenditionInfo.SelectSingleNode("FILESYSTEM/descendant::FILE");

                                                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Start CopyFileToMediaServer ");
                                                // The FILE node is passed by ref, so the call can
                                                // hand back a different node, and the PATH of that
                                                // node is what gets checked and used as the move
                                                // source; a copy failure stops the job.
                                                ErrorXML = CFObj.CopyFileToMediaServer(ref FileSystemNode);
                                                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper End CopyFileToMediaServer ErrorXML: " + ErrorXML);

                                                if (ErrorXML != null)
                                                {
                                                    LogError("DAMENGINE_DAMJOB_COPYFILE", JobID.ToString(), "Failed to Copy files to Media Server", null, null, ErrorType.Error);
                                                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_COPYFILE", GetType().ToString(), "PROCESSJOB", null, ErrorXML);
                                                    xmlOut = ALEngineErrorObj.ErrorCollectionXML;
                                                    return xmlOut;
                                                }

                                                // When no file exists at PATH, the job stops with a
                                                // rendition-not-found error instead of skipping the
                                                // rendition.
                                                if (DirOpsObj.IsFileExists(FileSystemNode.SelectSingleNode("PATH").InnerText))
                                                {
                                                    SourceFilePath.Append(FileSystemNode.SelectSingleNode("PATH").InnerText);

                                                    // Create the filename with extension
                                                    string newFileName = String.Empty;
                                                    // OperationXML is borrowed here as an XPath string;
                                                    // descendant:: finds the first ASSETRENDITIONID with
                                                    // this value anywhere in the input, and the
                                                    // DOWNLOADFILENAME element is added to that
                                                    // element's parent ASSET.
                                                    OperationXML = String.Format("descendant::ASSETRENDITIONID[text()='{0}']", RenditionID);

                                                    XmlNode vDownloadNode = BatchDownloadDOM.SelectSingleNode(OperationXML);
                                                    digitalAssetNodeCollection = vDownloadNode.ParentNode;

                                                    // The count is read again for the current name, so
                                                    // every rendition of this asset uses the count
                                                    // reached when the asset itself was counted.
                                                    if (hDictCounter[UpdatedString.ToUpper()] != null)
                                                    {
                                                        Int32.TryParse(hDictCounter[UpdatedString.ToUpper()].ToString(), out extCounter);
                                                    }

                                                    // The final name is built from the adjusted asset
                                                    // name, the rendition's own format and type, and the
                                                    // count for that name.
                                                    newFileName = ALCommon.GetDigitalAssetDownloadFileName(UpdatedString, AssetRenditionFormat, extCounter, AssetRenditionType, TenantName);

                                                    // Change the download node portion
                                                    TempNode = BatchDownloadDOM.CreateElement("DOWNLOADFILENAME");
                                                    TempNode.InnerText = newFileName;
                                                    // Writing the name into the input XML tells the
                                                    // processor, for each ASSET, which file name to look
                                                    // for in the job's INPUT folder.
                                                    digitalAssetNodeCollection.AppendChild(TempNode);

                                                    #region Prepare the Move File command.

                                                    // The destination is the job's INPUT folder followed
                                                    // by the generated name, for example
                                                    // C:\Data\Plugins\42\INPUT\ plus that name for job
                                                    // 42.
                                                    NewDownloadFilePath.AppendFormat(@"{0}\INPUT\{1}", JobPath, newFileName);

                                                    // Move the file to JOBFOLDER under INPUT
                                                    WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Start MoveFile SourceFile: " + SourceFilePath.ToString() + " Destination Path: " + NewDownloadFilePath.ToString());

                                                    // The file is moved rather than copied, from the
                                                    // path that the media-server copy produced; a move
                                                    // failure stops the job, and finally then marks it
                                                    // Error.
                                                    ErrorXML = DirOpsObj.MoveFile(SourceFilePath.ToString(), NewDownloadFilePath.ToString());

                                                    WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper End MoveFile ErrorXML: " + ErrorXML);

                                                    if (ErrorXML != null)
                                                    {
                                                        LogError("DAMENGINE_DAMJOB_MOVEFILE", JobID.ToString(), "Failed to move files to job folder", null, null, ErrorType.Error);
                                                        ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_MOVEFILE", GetType().ToString(), "ProcessJob", null, ErrorXML);
                                                        xmlOut = ALEngineErrorObj.ErrorCollectionXML;
                                                        return xmlOut;
                                                    }
                                                    #endregion
                                                }
                                                else
                                                {
                                                    LogError("DAMENGINE_DAMJOB_ASSETRENDITIONNOTFOUND", JobID.ToString(), "AssetRendition file not found.", null, null, ErrorType.Error);
                                                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_ASSETRENDITIONNOTFOUND", GetType().ToString(), "ProcessJob", null, null);
                                                    xmlOut = ALEngineErrorObj.ErrorCollectionXML;
                                                    return xmlOut;
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                                #region  Prepare XML for Plugin

                                // The input XML itself becomes the processor request: SESSIONINFO
                                // and JOBINFO are appended under its root, after the
                                // DOWNLOADFILENAME elements added above.
                                RootNode = BatchDownloadDOM.DocumentElement;

                                // SESSIONID
                                TempNode = BatchDownloadDOM.CreateElement("SESSIONINFO");

                                GeneralNode = BatchDownloadDOM.CreateElement("USERID");
                                GeneralNode.InnerText = UserID.ToString();
                                TempNode.AppendChild(GeneralNode);

                                GeneralNode = BatchDownloadDOM.CreateElement("LANGUAGE");
                                GeneralNode.InnerText = Language;
                                TempNode.AppendChild(GeneralNode);

                                GeneralNode = BatchDownloadDOM.CreateElement("TENANTNAME");
                                GeneralNode.InnerText = TenantName;
                                TempNode.AppendChild(GeneralNode);

                                GeneralNode = BatchDownloadDOM.CreateElement("SESSIONID");
                                GeneralNode.InnerText = SessionID.ToString();
                                TempNode.AppendChild(GeneralNode);

                                RootNode.AppendChild(TempNode);

                                // JOBID
                                JobInfoNode = BatchDownloadDOM.CreateElement("JOBINFO");

                                GeneralNode = BatchDownloadDOM.CreateElement("DAMJOBID");
                                GeneralNode.InnerText = DataSourceNode.SelectSingleNode("DAMJOBID").InnerText;
                                JobInfoNode.AppendChild(GeneralNode);

                                GeneralNode = BatchDownloadDOM.CreateElement("JOBNAME");
                                GeneralNode.InnerText = DataSourceNode.SelectSingleNode("JOBNAME").InnerText;
                                JobInfoNode.AppendChild(GeneralNode);

                                GeneralNode = BatchDownloadDOM.CreateElement("SUBMISSIONTIME");
                                // SUBMISSIONTIME is copied with InnerXml, so any markup inside it
                                // is kept as it is.
                                GeneralNode.InnerXml = DataSourceNode.SelectSingleNode("SUBMISSIONTIME").InnerXml;
                                JobInfoNode.AppendChild(GeneralNode);

                                RootNode.AppendChild(JobInfoNode);

                                // METADATAREQUIRED is read as an attribute of the input root, and
                                // only TRUE in any letter case embeds the tenant's DAM
                                // metadata-facet mapping; a missing file or a missing Solution
                                // entry adds nothing and raises no error.
                                XmlNode xmpReqdNode = RootNode.Attributes.GetNamedItem("METADATAREQUIRED");
                                string xmpDataPath = string.Empty;
                                if (xmpReqdNode != null)
                                {
                                    xmpParam = xmpReqdNode.InnerText.ToUpper();
                                    if (xmpParam == "TRUE")
                                    {
                                        // The path is built by plain concatenation of the
                                        // installation directory, the tenant name and
                                        // Configuration\XML\MetadataFacetMapping.xml.
                                        xmpDataPath = ALCommon.GetInstallationDir() + TenantName + @"\Configuration\XML\MetadataFacetMapping.xml";

                                        if (File.Exists(xmpDataPath))
                                        {
                                            XPathDocument metadatamappingDoc = new XPathDocument(xmpDataPath);
                                            XPathNavigator metadatamappingNav = metadatamappingDoc.CreateNavigator();

                                            metadatamappingNav = metadatamappingNav.SelectSingleNode(@"MetadataFacetMapping/Solution[@Name='DAM']");
                                            if (metadatamappingNav != null)
                                            {
                                                GeneralNode = BatchDownloadDOM.CreateElement("MetadataFacetMapping");
                                                // The whole Solution element, together with its Name
                                                // attribute, is copied under a new
                                                // MetadataFacetMapping element.
                                                GeneralNode.InnerXml = metadatamappingNav.OuterXml;
                                                RootNode.AppendChild(GeneralNode);
                                            }
                                        }
                                    }
                                }
                                #endregion

                                // JOB
                                OperationXML = BatchDownloadDOM.OuterXml;

                                // A BLOCKING value of exactly 1 makes the request a blocking call,
                                // and any other value, including an empty one, makes it
                                // non-blocking; IsMediaServer carries this choice into the
                                // DoBlockingCall argument.
                                if (blocking == "1")
                                {
                                    IsMediaServer = true;
                                }
                                else
                                {
                                    IsMediaServer = false;
                                }

                                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Start SendRequestForJobProcessing: ProcessName " + ProcessName);
                                // The request is sent with the enriched input XML, the job's
                                // config XML and the job folder; a non-empty return is treated as
                                // error XML, while an exception from the call falls through to the
                                // catch block.
                                ErrorXML = SendRequestForJobProcessing(JobID.ToString(), ProcessName, JobPath.ToString(), ref OperationXML, ref ConfigXML, IsMediaServer, xmpParam);
                                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper End SendRequestForJobProcessing ErrorXML: " + ErrorXML);

                                // A processor failure is recorded without returning early, so the
                                // collector XML below becomes the result, and finally marks the
                                // job Error.
                                if (!String.IsNullOrEmpty(ErrorXML))
                                {
                                    LogError("DAMENGINE_DAMJOB_PROCESSINGDAMJOBFAILED", JobID.ToString(), "Error in Plugin Manger: InvokePlugin()", ErrorXML, null, ErrorType.Error);
                                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_PROCESSINGDAMJOBFAILED", GetType().ToString(), "ProcessJob", null, ErrorXML);
                                }
                            }
                        }
                        else
                        {
                            // Here too the error is only recorded, and the finally block marks the
                            // job Error.
                            LogError("DAMENGINE_DAMJOB_INPUTXMLDOESNOTEXISTS", JobID.ToString(), "DamJob InputXml doesnot exists.", null, null, ErrorType.Error);
                            ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_INPUTXMLDOESNOTEXISTS", GetType().ToString(), "ProcessJob", null, null);
                        }
                        #endregion
                    }
                    else
                    {
                        LogError("DAMENGINE_DAMJOB_DAMJOBUPDATIONFAILED", JobID.ToString(), "DamJob status updation failed.", ErrorXML, null, ErrorType.Error);
                        ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_DAMJOBUPDATIONFAILED", GetType().ToString(), "ProcessJob", null, ErrorXML);
                    }
                }
                else
                {
                    LogError("DAMENGINE_DAMJOB_PROCESSORDOESNOTEXISTS", JobID.ToString(), "DamJob processor doesnot exists.", null, null, ErrorType.Error);
                    ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_PROCESSORDOESNOTEXISTS", GetType().ToString(), "ProcessJob", null, null);
                }

                // On the success path this is the collector created by the earlier UpdateJob call,
                // with nothing appended to it.
                xmlOut = ALEngineErrorObj.ErrorCollectionXML;
            }
            catch (Exception ex)
            {
                // The exception message goes into ADDITIONALINFO through the dictionary, and the
                // error is logged with ErrorType.Exception, so LogError writes EXCEPTION as its
                // type.
                strdict_AdditionalInfo.Clear();
                strdict_AdditionalInfo.Add("EXCEPTIONMESSAGE", ex.Message);

                PluginDetail.Remove(0, PluginDetail.Length);
                PluginDetail.AppendFormat("DamJob processing failed. Message : {0}", ex.Message);

                LogError("DAMENGINE_DAMJOB_PROCESSINGDAMJOBFAILED", JobID.ToString(), PluginDetail.ToString(), null, strdict_AdditionalInfo, ErrorType.Exception);

                // xmlOut first holds the prepared exception XML for the trace log and is then
                // replaced by the collector XML, which is what the method returns.
                xmlOut = ALEngineError.PrepareExceptionXML(ex);

                ExceptionTracing.LogError(TenantName, xmlOut);

                ALEngineErrorObj.AppendError("DAMENGINE_DAMJOB_PROCESSINGDAMJOBFAILED", GetType().ToString(), "ProcessJob", ex, null);
                xmlOut = ALEngineErrorObj.ErrorCollectionXML;

                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Exception: " + ex.Message);

                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Exception: " + ex.StackTrace);
            }
            #endregion
            #region Finally Block
            finally
            {
                // This also runs after each return above, but the return value has already been
                // taken, so nothing here changes it. When errors were recorded and the job record
                // was loaded, STATUS is set to Error on the same node and saved, which also
                // replaces the collector through UpdateJob.
                if (ALEngineErrorObj.ErrorCollectionXML != null)
                {
                    if (DataSourceNode != null)
                    {
                        DataSourceNode.SelectSingleNode("STATUS").InnerText = "Error";
                        OperationXML = DataSourceNode.OuterXml;

                        ErrorXML = UpdateJob(OperationXML);
                    }
                }

                // The end marker is written on every path, including early returns and exceptions.
                WriteLog(TenantName, "DAMEngine", JobID.ToString(), SessionID.ToString(), "ProcessJobHelper Method End. JobID: " + JobID.ToString());

            }
            #endregion
            return xmlOut;
        }
        /// <summary>
        /// Builds a JOBERROR entity XML for the given job and passes it to
        /// CommonFunctions.LogError, returning that call's result; the callers in this class ignore
        /// the return value.
        /// </summary>
        private string LogError(string ErrorCode, string DAMJobID,
                    string ErrorMessage, string InnerError,StringDictionary strdict_AdditionalInfo, ErrorType ErrorTypeValue)
        {
            // Using local variables
            XmlDocument XMLDomErrorDetails;
            String ReturnString  = null;
            XmlNode XNJobErrNode;
            XmlNode XNAttrNode;
            String ErrorXML;
            CommonFunctions CFObj;

            XmlDocument InnerErrorDOM = null;

            XmlNode ErrorCollectionNode;
            XmlNode ErrorNode, MessageNode, TempNode, AddIN, ChildNode;

            XmlNode ErrorCodeNode;

            // InnerError must be well-formed XML with a single root, because LoadXml throws
            // otherwise; a root other than ERRORCOLLECTION is wrapped in one, so a non-null
            // InnerError always reaches ERRORDETAILS inside an ERRORCOLLECTION.
            if (InnerError != null)
            {
                // Create Document and set XML..
                InnerErrorDOM = new XmlDocument();
                InnerErrorDOM.LoadXml(InnerError);

                // Selecting from the document node matches only when the root element itself is
                // named ERRORCOLLECTION.
                if (InnerErrorDOM.SelectSingleNode("ERRORCOLLECTION") == null)
                {
                    ErrorCollectionNode = InnerErrorDOM.CreateElement("ERRORCOLLECTION");
                    ErrorCollectionNode.InnerXml = InnerError;
                    InnerError = ErrorCollectionNode.OuterXml;
                }
            }
            // Create Document
            XMLDomErrorDetails = new XmlDocument();

            // Create the document and append root node and its parts
            XNJobErrNode = XMLDomErrorDetails.CreateElement("JOBERROR");

            XNAttrNode = XMLDomErrorDetails.CreateElement("APPLICATIONNAME");
            XNAttrNode.InnerText = "DAMEngine";
            XNJobErrNode.AppendChild(XNAttrNode);

            XNAttrNode = XMLDomErrorDetails.CreateElement("ERRORTYPE");

            if (ErrorTypeValue == ErrorType.Error)
            {
                XNAttrNode.InnerText = "ERROR";
            }
            else
            {
                XNAttrNode.InnerText = "EXCEPTION";
            }

            XNJobErrNode.AppendChild(XNAttrNode);

            XNAttrNode = XMLDomErrorDetails.CreateElement("ERRORMESSAGE");

            // Add MESSAGE
            ErrorNode = XMLDomErrorDetails.CreateElement("ERROR");
            MessageNode = XMLDomErrorDetails.CreateElement("MESSAGE");

            ErrorCodeNode = XMLDomErrorDetails.CreateElement("ERRORCODE");
            // An empty or null error code still produces an ERRORCODE element, which is then left
            // empty.
            if (!string.IsNullOrEmpty(ErrorCode))
            {
                ErrorCodeNode.InnerText = ErrorCode;
            }
            ErrorNode.AppendChild(ErrorCodeNode);

            // MESSAGE is set as text, so markup characters in the message are escaped.
            MessageNode.InnerText = ErrorMessage;
            ErrorNode.AppendChild(MessageNode);

            if (InnerError != null)
            {
                TempNode = XMLDomErrorDetails.CreateElement("ERRORDETAILS");
                TempNode.InnerXml = InnerError;

                ErrorNode.AppendChild(TempNode);
            }

            if (strdict_AdditionalInfo != null)
            {
                AddIN = XMLDomErrorDetails.CreateElement("ADDITIONALINFO");
                // StringDictionary stores its keys in lower case, so each key is upper-cased again
                // to form the element name, such as EXCEPTIONMESSAGE; a key that is not a valid
                // XML name makes CreateElement throw.
                foreach (System.Collections.DictionaryEntry tmp in strdict_AdditionalInfo)
                {
                    ChildNode = XMLDomErrorDetails.CreateElement(tmp.Key.ToString().ToUpper());
                    if(tmp.Value != null)
                    {
                        // Values are set as text, so markup characters are escaped.
                        ChildNode.InnerText = tmp.Value.ToString();
                    }
                    AddIN.AppendChild(ChildNode);
                }
                ErrorNode.AppendChild(AddIN);
            }

            XNAttrNode.AppendChild(ErrorNode);

            XNJobErrNode.AppendChild(XNAttrNode);

            //DAMJOB
            XNAttrNode = XMLDomErrorDetails.CreateElement("DAMJOB_JOBERROR");
            ((XmlElement)XNAttrNode).SetAttribute("TYPE", "RELATION");
            ((XmlElement)XNAttrNode).SetAttribute("PARENTID", "TRUE");

            // The job id is the text of the DAMJOB_JOBERROR element, whose TYPE RELATION and
            // PARENTID TRUE attributes are set above; a null or empty id gives an empty element.
            XNAttrNode.InnerText = DAMJobID;
            XNJobErrNode.AppendChild(XNAttrNode);
            
            XMLDomErrorDetails.AppendChild(XNJobErrNode);

            // The document's InnerXml is the serialized JOBERROR element alone, with no XML
            // declaration, since none was added.
            ErrorXML = XMLDomErrorDetails.InnerXml;

            CFObj = new CommonFunctions(UserID, Language, TenantName);

            ReturnString = CFObj.LogError(ref ErrorXML);
            return ReturnString;

        }
        /// <summary>
        /// Returns the asset name with the file format appended as an extension, unless the name's
        /// extension already matches the format. JPEG and JPG, HTML and HTM, and TEXT and TXT count
        /// as matching each other, but the case labels only match those exact upper-case format
        /// strings.
        /// </summary>
        private string GetOriginalFileName(string str_AssetName, string str_FileFomat)
        {
            string fileExtension = null;
            StringBuilder sbFileName = null;
            sbFileName = new StringBuilder();
            // An extension is taken only after a dot at index 1 or later, so .profile counts as
            // having none, and a name ending in a dot yields an empty extension.
            if (str_AssetName.LastIndexOf(".") > 0)
                fileExtension = str_AssetName.Substring(str_AssetName.LastIndexOf(".") + 1);
            else
                fileExtension = "";


            sbFileName.Append(str_AssetName);
            // When both values are present, the switch decides; when only the format is present,
            // it is appended, so report with PDF gives report.PDF; when there is no format, the
            // name is returned unchanged.
            if (!string.IsNullOrEmpty(str_FileFomat) && !string.IsNullOrEmpty(fileExtension))
            {
                switch (str_FileFomat)
                {
                    case "JPEG": 
                    case "JPG":
                        // For example, photo.jpg with JPEG or photo.jpeg with JPG stays unchanged,
                        // while photo.png with JPEG becomes photo.png.JPEG.
                        if (!((String.Compare(fileExtension, "jpg", true) == 0 && String.Compare(str_FileFomat, "jpeg", true) == 0) ||
                            (String.Compare(fileExtension, "jpeg", true) == 0 && String.Compare(str_FileFomat, "jpg", true) == 0) ||
                            (String.Compare(fileExtension, str_FileFomat, true) == 0)))
                        {
                            sbFileName.AppendFormat(".{0}", str_FileFomat);
                        }
                        break;
                    case "HTML":
                    case "HTM":
                        if (!((String.Compare(fileExtension, "htm", true) == 0 && String.Compare(str_FileFomat, "html", true) == 0) ||
                            (String.Compare(fileExtension, "html", true) == 0 && String.Compare(str_FileFomat, "htm", true) == 0) ||
                            (String.Compare(fileExtension, str_FileFomat, true) == 0)))
                        {
                            sbFileName.AppendFormat(".{0}", str_FileFomat);
                        }
                        break;
                    case "TEXT":
                    case "TXT":
                        if (!((String.Compare(fileExtension, "txt", true) == 0 && String.Compare(str_FileFomat, "text", true) == 0) ||
                            (String.Compare(fileExtension, "text", true) == 0 && String.Compare(str_FileFomat, "txt", true) == 0) ||
                            (String.Compare(fileExtension, str_FileFomat, true) == 0)))
                        {
                            sbFileName.AppendFormat(".{0}", str_FileFomat);
                        }
                        break;
                    default:                       
                        // Other formats are compared with the extension while ignoring case, so
                        // data.csv with CSV stays unchanged.
                        if (String.Compare(fileExtension, str_FileFomat, true) != 0)
                        {
                            sbFileName.AppendFormat(".{0}", str_FileFomat);
                        }
                        break;                    
                }
            }
            else if (!string.IsNullOrEmpty(str_FileFomat))
            {
                sbFileName.AppendFormat(".{0}", str_FileFomat);
            }

            return sbFileName.ToString();
        }

        #region SendRequestForJobProcessing
        /// <summary>
        /// Sends the request for processing the job to the media processor
        /// </summary>
        /// <param name="DAMJobID">The job id.</param>
        /// <param name="ProcessorName">Name of the processor.</param>
        /// <param name="JobPath">The job folder path.</param>
        /// <param name="InputXml">The input XML.</param>
        /// <param name="ConfigurationXML">The configuration XML.</param>
        /// <param name="DoBlockingCall">Whether the call is blocking.</param>
        /// <param name="XMPDataRequired">Whether metadata is required.</param>
        /// <returns>Null on success, and Error XML if failed.</returns>
        private String SendRequestForJobProcessing(string DAMJobID, string ProcessorName, string JobPath, ref string InputXml, ref string ConfigurationXML, bool DoBlockingCall, string XMPDataRequired)
        {
            // Variables
            MediaRequestRouter AppRouter;


            String ReturnString = null;

            String szMediaServerID = null;

            string requirementType = null, mediaProcessInput;

            bool IsMediaServerActivated;

            try
            {
                // A new router is created on each call, for the DAM solution, with this instance's
                // tenant, user, session and language.
                AppRouter = new MediaRequestRouter(TenantName, UserID.ToString(), SessionID.ToString(), Language, "DAM");

                // Media-server activation is read again here rather than taken from
                // ProcessJobHelper, and together with the processor name and the metadata flag it
                // selects the requirement type.
                IsMediaServerActivated = ALCommon.IsMediaServerActivated(TenantName);

                // DAMCOPY and DAMFTP choose SEQUENTIALDOWNLOAD when metadata is required and
                // SIMULTANEOUSDOWNLOAD otherwise, and DAMCOMPRESSION always chooses
                // SEQUENTIALDOWNLOAD; each gets the _APP suffix when the media server is not
                // activated. Any other processor leaves requirementType null.
                switch (ProcessorName.ToUpper())
                {
                    case "DAMCOPY":
                    case "DAMFTP":

                        if (!IsMediaServerActivated)
                        {
                            // XMPDataRequired may be null, in which case String.Compare returns
                            // non-zero, so null is handled like any value other than TRUE.
                            if (String.Compare(XMPDataRequired, "TRUE", true) == 0)
                            {
                                requirementType = "SEQUENTIALDOWNLOAD_APP";
                            }
                            else
                            {
                                requirementType = "SIMULTANEOUSDOWNLOAD_APP";
                            }
                        }
                        else
                        {
                            if (String.Compare(XMPDataRequired, "TRUE", true) == 0)
                            {
                                requirementType = "SEQUENTIALDOWNLOAD";
                            }
                            else
                            {
                                requirementType = "SIMULTANEOUSDOWNLOAD";
                            }
                        }

                        break;

                    case "DAMCOMPRESSION":

                        if (IsMediaServerActivated)
                        {
                            requirementType = "SEQUENTIALDOWNLOAD";
                        }
                        else
                        {
                            requirementType = "SEQUENTIALDOWNLOAD_APP";
                        }
                        break;

                    default:
                        break;
                }
                // The input and configuration XML are inserted raw as siblings of JOBPATH,
                // DOBLOCKINGCALL and PROCESSORNAME inside DAMJOBINFO, so both must be well-formed
                // fragments for the result to be valid XML.
                mediaProcessInput = @"<DAMJOBINFO>
                                                {0}{1}
                                                <JOBPATH>{2}</JOBPATH>
                                                <DOBLOCKINGCALL>{3}</DOBLOCKINGCALL>
                                                <PROCESSORNAME>{4}</PROCESSORNAME>
                                             </DAMJOBINFO>";

                // Braces inside the inserted XML cause no trouble, because String.Format only
                // parses the template; DOBLOCKINGCALL becomes True or False through
                // Boolean.ToString, and the job path goes through TrimAndReplaceSpecialChars.
                mediaProcessInput = String.Format(mediaProcessInput, InputXml, ConfigurationXML, ALCommon.TrimAndReplaceSpecialChars(JobPath), DoBlockingCall.ToString(), ProcessorName);

                // A non-empty return from the router is passed back to ProcessJobHelper, which
                // treats it as error XML; an empty or null return is reported as success by
                // returning null.
                szMediaServerID = AppRouter.SendRequestToMediaProcessor(mediaProcessInput, requirementType, DAMJobID, ReturnString);

                if (!String.IsNullOrEmpty(szMediaServerID))
                {
                    return szMediaServerID;
                }

                return null;
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown to ProcessJobHelper, whose catch block logs them and
                // whose finally block marks the job Error.
                throw ex;
            }
        }
        #endregion

        #region WriteLog
        /// <summary>
        /// Write Log
        /// </summary>
        /// <param name="TenantName"></param>
        /// <param name="SolutionName"></param>
        /// <param name="PageName"></param>
        /// <param name="SessionID"></param>
        /// <param name="ContentToWrite"></param>
        public void WriteLog(string TenantName, string SolutionName, string PageName, string SessionID, string ContentToWrite)
        {
            // Logging is on only when the EnableLog value under SOFTWARE\WELBEZA equals 1; any
            // other value makes the call do nothing.
            string FlgToEnableLog = Welbeza.RegistrySettings.ReadValue("SOFTWARE\\WELBEZA", "EnableLog");
            if (FlgToEnableLog == "1")
            {
                // Locking on the instance serializes writes from the calling thread and the worker
                // thread of the same DAMJob, which write to the same per-job file.
                lock (this)
                {
                    //Create Directory and Text File
                    string installationDir = ALBaseEngine.GetInstallationDir();

                    // A page path is reduced to its file name without the extension, so pages/job
                    // list.aspx becomes job_list; a job id such as 42 contains neither character
                    // and is used as it is.
                    int li_Index = PageName.LastIndexOf('/');
                    int li_ExtIndex = PageName.LastIndexOf('.');
                    if (li_Index > 0 && li_ExtIndex > 0)
                    {
                        PageName = PageName.Substring(li_Index + 1, li_ExtIndex - (li_Index + 1));
                        PageName = PageName.Replace(' ', '_');
                    }

                    // The log goes to installation dir\Tenant\Logs\SolutionName\PageName.txt, for
                    // example ...\Logs\DAMEngine\42.txt for job 42, and the folder is created when
                    // it is missing.
                    string dirName = installationDir + @"\" + TenantName + @"\Logs\" + SolutionName;

                    string FileName = installationDir + @"\" + TenantName + @"\Logs\" + SolutionName + @"\" + PageName + ".txt";

                    FileStream txtFileOpen = null;
                    StreamWriter txtFileWrite = null;

                    try
                    {
                        DirectoryInfo logFolder = new DirectoryInfo(dirName);
                        if (!logFolder.Exists)
                        {
                            logFolder.Create();
                        }

                        // Existing files are appended to, so each call adds one entry to the job's
                        // log.
                        if (System.IO.File.Exists(FileName))
                        {
                            txtFileOpen  = new FileStream(FileName, System.IO.FileMode.Append);
                        }
                        else
                        {
                            txtFileOpen = new FileStream(FileName, System.IO.FileMode.Create);
                        }

                        txtFileWrite = new StreamWriter(txtFileOpen);

                        StringBuilder strBuilder = new StringBuilder();
                        // The timestamp is day/month/year hour:minute:second:millisecond without
                        // zero padding; it is written after the content on the same line, between
                        // a separator line and a blank line.
                        strBuilder.AppendFormat
                            (" Date: {0}/{1}/{2} Time: {3}:{4}:{5}:{6}", System.DateTime.Now.Day, System.DateTime.Now.Month,
                                    System.DateTime.Now.Year, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second,
                                System.DateTime.Now.Millisecond);

                        txtFileWrite.WriteLine("=====================================================================");
                        txtFileWrite.WriteLine(ContentToWrite + strBuilder.ToString());
                        txtFileWrite.WriteLine("");
                    }
                    finally
                    {
                        // The writer and stream are closed in finally so the file handle is
                        // released even when a write fails; the exception itself is not caught and
                        // surfaces in the caller.
                        if (txtFileWrite != null)
                        {
                            txtFileWrite.Close();
                        }

                        if (txtFileOpen != null)
                        {
                            txtFileOpen.Close();
                        }
                        txtFileWrite = null;
                        txtFileOpen = null;
                    }
                }
            }
        }
        #endregion

        #endregion Helper Methods
    }

}
