/*
 * Runs cataloging jobs handed over as XML job nodes: an in-progress job is resumed while its retry
 * count is within the limit and cancelled beyond it, and a released job is processed directly.
 * Both paths set the job and tenant fields and the service header, then ProcessJob bumps the retry
 * count, saves the job through UpdateCatalogJob (which connects or reconnects by impersonating the
 * job creator), raises plugin events and, in its finally block, cleans up the job folder and sends
 * notification mail. Failures are reported through LogError, which builds one reusable error XML
 * document and posts it to the web service, or are written to the NTFS log.
 */
using Welbeza.WebServices.ALDAMWS;
using Welbeza.Services.WindowsService.CatalogerHelper;

using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Configuration;

using System.Security.Cryptography;
using System.Web;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Runtime.Remoting;


namespace Welbeza.Services.WindowsService.CatalogJobProcessor
{
    using CatalogerHelper = Welbeza.Services.WindowsService.CatalogerHelper.CatalogerHelper;
    /// <summary>
    /// This class is used as a delegate for calling ProcessInprogressJob,ProcessReleasedJob functions from a different thread
    /// </summary>

    internal partial class JobHandler
    {
        #region Variables Declaration

        #region Private Variables

        /// <summary>
        /// Maps a tenant name to a StringCollection whose first entry is read as that tenant's
        /// mount point when a job is cancelled.
        /// </summary>
        private Hashtable TenantInfo;
        /// <summary>
        /// Passed to Infrastructure.ImpersonateUser in Connect to obtain a session for the job
        /// creator.
        /// </summary>
        private string ImpersonationToken;
        /// <summary>
        /// Web service proxy for job updates and error logging; it is given RequestHeader as its
        /// service header in the constructor.
        /// </summary>
        private ALDAMWS DAMWSObj;
        private ALServiceHeader RequestHeader;
        /// <summary>
        /// Set from the job creator node in ProcessJob and from the impersonation result in
        /// Connect, then sent in the service header.
        /// </summary>
        private ulong UserID;
        private string LoginName;
        /// <summary>
        /// Zero until Connect succeeds; UpdateCatalogJob treats zero as not connected and connects
        /// before calling the service.
        /// </summary>
        private ulong SessionID;
        private string TenantName;
        /// <summary>
        /// Built on the first LogError call and then reused: later calls overwrite its type, code,
        /// message, details, additional info and job ID instead of building a new document.
        /// </summary>
        private XmlDocument ErrorXMLDoc;
        /// <summary>
        /// Current job's ID, written into every logged error's CATALOGJOB_JOBERROR element and into
        /// the cleanup request.
        /// </summary>
        private string CatalogJobID;
        /// <summary>
        /// Job folder deleted by NTFSJobCleanUp; compared with NetworkFolderPath to choose which
        /// cleanup setting applies.
        /// </summary>
        private string JobPath;
        private string AssetInfoPath;
        /// <summary>
        /// In ProcessInprogressJob, holds the AssetInfo DIGITALASSET nodes that lack a Cataloged
        /// attribute, whose names are listed when a job is cancelled.
        /// </summary>
        private XmlNodeList DigitalAssetNodes;        
        private Hashtable SectionDetailsCache;
        /// <summary>
        /// Parsed from the FileFormatXML string in the constructor.
        /// </summary>
        private XmlDocument FileFormatXMLDoc;
        /// <summary>
        /// First entry of the tenant's TenantInfo collection; a value not starting with a backslash
        /// is turned into a UNC share path.
        /// </summary>
        private string MountPoint;
        private int ThreadTimeOut;        
        private bool CatalogerAndOMTogether ;

        /// <summary>
        /// Context object passed to every plugin call; ProcessJob fills its session data and job
        /// node before the JOBPROCESSINGSTART event.
        /// </summary>
        private CatalogerContext CatalogerContextObj;
        private XPathDocument PluginsXMLDoc;
        /// <summary>
        /// Read in ProcessJob's finally block: SendMailSettings decides whether mail goes out and
        /// SendMailTo where it goes.
        /// </summary>
        private UserCATNotificationPreferences UserNotificationPref;

        private const int MAX_WT_ATTRIBUTE = 1024;
        private const int MAX_HT_ATTRIBUTE = 768;
        private const int MIN_WT_ATTRIBUTE = 0;
        private const int MIN_HT_ATTRIBUTE = 0;
       /// <summary>
       /// Copied onto the SendNotification object when job completion mail is stamped.
       /// </summary>
       public string SenderName;
        public string SenderEmail;
        /// <summary>
        /// Language sent in the service header and passed to the infrastructure calls.
        /// </summary>
        const string Language = "English";
        private string TenantCatalogingPreferencesXML;
        /// <summary>
        /// Shared across calls: Connect, ProcessJob and the max-retry path add keys to it and
        /// LogError writes each entry as a child of ADDITIONALINFO. StringDictionary.Add throws if
        /// the key is already present, which is why ProcessJob clears it before adding.
        /// </summary>
        private StringDictionary strdict_AdditionalInfo=null;

        private bool EnableVersoning = true;

        /// <summary>
        /// Passed to StampNotification as the sender identifier.
        /// </summary>
        public string SenderID;

        /// <summary>
        /// Highest RETRYCOUNT that still lets ProcessInprogressJob resume a job: a stored count of
        /// 5 is resumed, 6 causes cancellation.
        /// </summary>
        private const UInt64 MaxRetryCount = 5;

        private XPathNavigator XMPFacetConfigXMLDocNav;

        private string XMPSupportRequired;

        /// <summary>
        /// Caller identity passed to ImpersonateUser.
        /// </summary>
        private const string str_CallerIdentity = "CATALOGJOBPROCESSOR";

        /// <summary>
        /// Restored from NOOFPROCESSEDASSETS when an in-progress job is resumed.
        /// </summary>
        private int NoOfProcessedAssets;
        private int iTotalAssets;
        /// <summary>
        /// Reset to false at the start of ProcessJob and set true in its catch; the finally block
        /// does cleanup and notification only when it is true.
        /// </summary>
        private bool IsProcessingComplete;
        /// <summary>
        /// Read in ProcessJob's finally block to choose between the success path with folder
        /// cleanup and the failure path that flags the mail as failed.
        /// </summary>
        private bool isJobSuccessed;
        /// <summary>
        /// Cleared at the start of each LogError and set to the ERRORID the service returns when
        /// logging succeeds.
        /// </summary>
        private string LoggedERRORID;
        private bool IsBusinessInfoValid = true;

        #endregion

        #region Public Variables

        /// <summary>
        /// UNC form of MountPoint, built when an in-progress job is cancelled.
        /// </summary>
        public string CatalogerMountPointUNCPath;
        /// <summary>
        /// When JobPath starts with this folder, ignoring case, cleanup is governed by
        /// SharedNetworkFolder_Cleanup_Required instead of CatalogerJob_Cleanup_Required.
        /// </summary>
        private string NetworkFolderPath;

        /// <summary>
        /// To Get Feature thumbnail call is triggered from preview call. If not handiling through triger it will result in infinite loop, therefore flag is introduced.
        /// </summary>
        private bool Is_GenerateThb_From_Preview_Call;
        #endregion

        #endregion

        /// <summary>
        /// Stores the tenant map, plugin document and impersonation token, parses the file format
        /// XML, and sets up the web service proxy with the shared header, a configured timeout and
        /// the DAMWSURL app setting. It also subscribes CurrentDomain_UnhandledException to the
        /// AppDomain, and each new instance adds one more subscription.
        /// </summary>
        public JobHandler(string ImpersonationToken, Hashtable TenantInfo, XPathDocument PluginsXMLDoc, string FileFormatXML, XPathDocument XMPFacetConfigXMLDoc)
        {

            //Delegate catching unhandled exceptions
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            this.TenantInfo = TenantInfo;
            this.PluginsXMLDoc = PluginsXMLDoc;
            this.ImpersonationToken = ImpersonationToken;
            // The XMP facet document is optional; when it is null the navigator field stays null.
            if (XMPFacetConfigXMLDoc != null)
            {
                this.XMPFacetConfigXMLDocNav = XMPFacetConfigXMLDoc.CreateNavigator();
            }

            this.RequestHeader = new ALServiceHeader();
            this.SectionDetailsCache = new Hashtable();
            this.FileFormatXMLDoc = new XmlDocument();
            // LoadXml throws on malformed or empty input, so a bad file format string stops
            // construction.
            this.FileFormatXMLDoc.LoadXml(FileFormatXML);

            this.DAMWSObj = new ALDAMWS();
            // The proxy holds this header object, so later SetALServiceHeaderValue calls change
            // the session, user and tenant it sends.
            DAMWSObj.ALServiceHeaderValue = RequestHeader;
            DAMWSObj.Timeout = GetWebServiceTimeout();
            DAMWSObj.Url = ConfigurationManager.AppSettings["DAMWSURL"];

            CatalogerContextObj = new CatalogerContext();
            UserNotificationPref = new UserCATNotificationPreferences();
            strdict_AdditionalInfo = new StringDictionary();
            
        }


        /// <summary>
        /// Runs for an exception no code catches: logs whether the runtime is terminating together
        /// with the exception text, then asks CatalogerHelper to restart the cataloger service.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            string Error_Msg = "Is terminating: " + e.IsTerminating;
            // ExceptionObject.ToString includes the exception type, message and stack trace.
            Error_Msg = Error_Msg + Environment.NewLine + "Stack Trace: " + e.ExceptionObject.ToString();
            CatalogerHelper.WriteLogToNTFS(Error_Msg, new StackTrace(true));
            Error_Msg = string.Format("Restarting Cataloger Service... ");
            CatalogerHelper.WriteLogToNTFS(Error_Msg, null);
            CatalogerHelper.Restart("SAS MOM Cataloger Service");
        }


        /// <summary>
        /// Function to Process the Cataloging job which is In-progress before Cataloger shut down  
        /// </summary>
        /// <param name="InProgressJob"></param>
        internal void ProcessInprogressJob(XmlNode InProgressJob)
        {
            // Exceptions end here: they are written to the NTFS log and not passed back to the
            // calling thread.
            try
            {

                // A node without RETRYCOUNT is skipped entirely.
                if (InProgressJob.SelectSingleNode("RETRYCOUNT") != null)
                {
                    // CATALOGJOBID and the TenantName attribute must exist; a missing one throws
                    // and the job is abandoned through the catch.
                    CatalogJobID = InProgressJob.SelectSingleNode("CATALOGJOBID").InnerText;
                    TenantName = InProgressJob.Attributes.GetNamedItem("TenantName").Value;
                    // Errors logged before Connect go to the job's tenant.
                    SetALServiceHeaderValue(SessionID, UserID, TenantName, Language);
                    XmlNode retryCountXMLNode = InProgressJob.SelectSingleNode("RETRYCOUNT");
                    // Convert.ToUInt64 throws on non-numeric or negative text, which ends the
                    // method through the catch.
                    ulong retryCount = Convert.ToUInt64(retryCountXMLNode.InnerText);
                    XmlNode xmlNodeTotalProcessedAssets = InProgressJob.SelectSingleNode("NOOFPROCESSEDASSETS");
                    if (xmlNodeTotalProcessedAssets != null && !string.IsNullOrEmpty(xmlNodeTotalProcessedAssets.InnerText))
                    {
                        // TryParse assigns the field directly; text that does not parse sets it to
                        // 0.
                        int.TryParse(xmlNodeTotalProcessedAssets.InnerText, out this.NoOfProcessedAssets);
                    }

                    // Example: a stored count of 3 is resumed through ProcessJob; a count of 6
                    // exceeds MaxRetryCount and the job is cancelled below.
                    if (retryCount <= MaxRetryCount)
                    {
                        ProcessJob(InProgressJob);
                    }
                    else
                    {
                        StringBuilder pathBuilder = new StringBuilder();
                        StringBuilder strNotProcessedFiles = new StringBuilder();
                        StringCollection tenanStringCollection = new StringCollection();
                        StringBuilder strFilesNotCaptured = new StringBuilder();
                        string delim = null;
                        string JobName = null;

                        // LoginName and JobName are read only when the creator node exists;
                        // otherwise JobName stays null and LoginName keeps its earlier value, and
                        // both feed the fallback AssetInfo path.
                        if (InProgressJob.SelectSingleNode("CATALOGJOB_CREATOR/USER/LOGINNAME") != null)
                        {
                            LoginName = InProgressJob.SelectSingleNode("CATALOGJOB_CREATOR/USER/LOGINNAME").InnerText;
                            JobName = InProgressJob.SelectSingleNode("JOBNAME").InnerText;
                        }
                        // The cast assumes TenantInfo holds a StringCollection for this tenant;
                        // its first entry is the mount point.
                        tenanStringCollection = (StringCollection)TenantInfo[TenantName];
                        MountPoint = tenanStringCollection[0];

                        #region Building the UNCPath of the CatalogerMountPoint

                        // Example: a local mount point D:\Jobs\Mount becomes \\<cataloger
                        // IP>\Mount, keeping only the last folder name as the share name; a value
                        // already starting with a backslash is used as is.
                        if (!MountPoint.StartsWith(@"\"))
                        {
                            StringBuilder targetFolderPath = new StringBuilder(100);
                            //localhost name can be used instead of the Machine IP address .It's just for better performance
                            targetFolderPath.AppendFormat(@"\\{0}\{1}", GetCatlogerMachineIPAddress(), System.IO.Path.GetFileName(MountPoint));
                            CatalogerMountPointUNCPath = targetFolderPath.ToString();
                        }
                        else
                        {
                            CatalogerMountPointUNCPath = MountPoint;
                        }
                        #endregion

                        // The job's own JOBPATH wins when present and non-empty; otherwise the
                        // path is built as mount point\login\job name. Either way the file read is
                        // named AssetInfo.
                        if (InProgressJob.SelectSingleNode("JOBPATH") != null && !string.IsNullOrEmpty(InProgressJob.SelectSingleNode("JOBPATH").InnerText))
                        {
                            pathBuilder.AppendFormat("{0}\\AssetInfo", InProgressJob.SelectSingleNode("JOBPATH").InnerText);
                        }
                        else
                        {
                            pathBuilder.AppendFormat("{0}\\{1}\\{2}\\AssetInfo", MountPoint, LoginName, JobName);
                        }

                        // When the AssetInfo file is missing, no file list is logged, but the job
                        // is still marked Cancelled below.
                        if (File.Exists(pathBuilder.ToString()))
                        {
                            CatalogerContextObj.JobInformationObj.AssetInfoDocument = new XmlDocument();
                            CatalogerContextObj.JobInformationObj.AssetInfoDocument.Load(pathBuilder.ToString());
                            // The document is loaded into the shared context object; only assets
                            // without a Cataloged attribute are selected.
                            DigitalAssetNodes = CatalogerContextObj.JobInformationObj.AssetInfoDocument.SelectNodes("//DIGITALASSET[not(@Cataloged)]"); //SELECT DIGITALASSETS WHICH ARE NOT CATALOGED
                            strNotProcessedFiles.Append("Max retry count reached for the job,marking the job as Cancelled. Following files did not get Cataloged : ");

                            // delim starts null, so the first name gets no prefix and later ones
                            // get a comma: assets A and B give "A,B". The same list goes into both
                            // the message and the DIGITALASSETFILENAMELIST entry.
                            foreach (XmlNode digitalassetnode in DigitalAssetNodes)
                            {
                                strNotProcessedFiles.AppendFormat("{0}{1}", delim, digitalassetnode.SelectSingleNode("NAME").InnerText); ; 

                                strFilesNotCaptured.AppendFormat("{0}{1}", delim, digitalassetnode.SelectSingleNode("NAME").InnerText);

                                if (delim == null)
                                {
                                    delim = ",";
                                }
                            }

                            strdict_AdditionalInfo.Add("DIGITALASSETFILENAMELIST", strFilesNotCaptured.ToString());
                            LogError("CATALOGJOBPROCESSOR_JOBHANDLER_MAXRETRYCOUNTREACHED", strNotProcessedFiles.ToString(), null, strdict_AdditionalInfo,JobHandler.ErrorType.ERROR);
                        }

                        // STATUS must exist. The change is saved through UpdateCatalogJob, which
                        // connects as LoginName first if there is no session yet.
                        InProgressJob.SelectSingleNode("STATUS").InnerText = "Cancelled";

                        CatalogerHelper.WriteTraceLogs("Marking Job as Cancelled as max retry count reached - Start", null, MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + MethodBase.GetCurrentMethod().Name);
                        if (!UpdateCatalogJob(InProgressJob))
                        {
                            // The builder is emptied and reused for the failure message.
                            strNotProcessedFiles.Remove(0, strNotProcessedFiles.Length);
                            strNotProcessedFiles.Append("Marking job status as Cancelled failed.");
                            LogError("CATALOGJOBPROCESSOR_JOBHANDLER_MARKINGJOBSTATUSASCANCELEDFAILED", strNotProcessedFiles.ToString(), null, null, JobHandler.ErrorType.ERROR);
                            CatalogerHelper.WriteTraceLogs("Marking Job as Cancelled as max retry count reached - Error", null, MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + MethodBase.GetCurrentMethod().Name);
                        }
                        CatalogerHelper.WriteTraceLogs("Marking Job as Cancelled as max retry count reached - End", null, MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + MethodBase.GetCurrentMethod().Name);
                    }
                }
            }
            catch (Exception SysException)
            {
                CatalogerHelper.WriteLogToNTFS(SysException.Message, new StackTrace(true));
            }
        }

        /// <summary>
        /// Function to Process the Cataloging job which is Released from Cataloger before Cataloger shut down
        /// </summary>
        /// <param name="ReleasedJob"></param>
        internal void ProcessReleasedJob(XmlNode ReleasedJob)
        {
            // Released jobs skip the retry-limit check and go straight to ProcessJob; exceptions
            // are only written to the NTFS log.
            try
            {
                CatalogJobID = ReleasedJob.SelectSingleNode("CATALOGJOBID").InnerText;
                TenantName = ReleasedJob.Attributes.GetNamedItem("TenantName").Value;
                SetALServiceHeaderValue(SessionID, UserID, TenantName, Language);
                ProcessJob(ReleasedJob);
            }
            catch (Exception SysException)
            {
                CatalogerHelper.WriteLogToNTFS(SysException.Message, new StackTrace(true));
            }
        }

        #region Private Functions

        /// <summary>
        /// Function to Logon to the Session using datastore direct API
        /// </summary>
        /// <param name="UserLoginName">Login name of the User</param>
        /// <returns>true if connection is successful else false</returns> 
        private bool Connect(string UserLoginName)
        {
            string strImpersonateUserState = null;
            string strImpersonationResult = null;
            XmlDocument xmld_ImpersonateResult = null;
            StringBuilder strErrorMsg = null;
            try
            {
                 strErrorMsg = new StringBuilder();
                // A null return is treated as success; SessionID is filled through the ref
                // argument and the impersonation result XML comes back through
                // strImpersonationResult.
                strImpersonateUserState = Infrastructure.ImpersonateUser(UserLoginName, TenantName, ImpersonationToken, str_CallerIdentity, ref this.SessionID, ref strImpersonationResult);
                if (strImpersonateUserState == null)
                {
                    xmld_ImpersonateResult = new XmlDocument();
                    xmld_ImpersonateResult.LoadXml(strImpersonationResult);
                    //if user id found in impersonation result - Impersonation successful
                    if (xmld_ImpersonateResult.SelectSingleNode("//USERID") != null)
                    {
                        // A USERID anywhere in the result marks success; session, user and tenant
                        // are then copied into the service header for later web calls.
                        this.UserID = Convert.ToUInt64(xmld_ImpersonateResult.SelectSingleNode("//USERID").InnerText);
                        SetALServiceHeaderValue(this.SessionID, this.UserID, this.TenantName, Language);
                    }
                    else
                    {
                        // If USERLOGINNAME is already in the shared dictionary, Add throws and the
                        // catch below returns false without logging FAILEDTOCONNECT.
                        strdict_AdditionalInfo.Add("USERLOGINNAME", UserLoginName);
                        //else impersonation failed - sendout mail w/ error in impersonation results
                        strErrorMsg.AppendFormat("Failed to connect as : {0}", UserLoginName);
                        this.LogError("CATALOGJOBPROCESSOR_JOBHANDLER_FAILEDTOCONNECT", strErrorMsg.ToString(), null, strdict_AdditionalInfo, JobHandler.ErrorType.ERROR);
                        return false;
                    }
                }
                else
                {
                    // A non-null return from ImpersonateUser is treated as failure; the returned
                    // text itself is not logged.
                    strdict_AdditionalInfo.Add("USERLOGINNAME", UserLoginName);
                    //else impersonation failed - sendout mail w/ error in impersonation results
                    strErrorMsg.AppendFormat("Failed to connect as : {0}", UserLoginName);
                    this.LogError("CATALOGJOBPROCESSOR_JOBHANDLER_FAILEDTOCONNECT", strErrorMsg.ToString(), null, strdict_AdditionalInfo, JobHandler.ErrorType.ERROR);
                    return false;
                }


                return true;
            }
            catch (Exception SysException)
            {
                // Any exception, including malformed result XML, is written to the NTFS log and
                // reported as a failed connection.
                CatalogerHelper.WriteLogToNTFS(SysException.Message, new StackTrace(true));
                return false;
            }
        }

        /// <summary>
        /// Function to Process Cataloging Job
        /// </summary>
        /// <param name="JobNode">Job XmlNode which need to be processed</param>
        /// <returns>true if the job was processed else false</returns>
        private bool ProcessJob(XmlNode JobNode)
        {
            string strErrorCode = null;
            ulong ui_RetryCount = 0;
            XmlNode XmlNode_RetryCount;
            StringBuilder strErrorMessage = null;
            string JobName = null;
            string strMessage = null;
            string strMessageSource = null;
            string strCatalogerJobType = null;  
            string strDeleteCatalogerJob = null;
            bool boolIsFailed;
            SendNotification objSendNotification;
            try
            {
                strErrorMessage = new StringBuilder();
                // JOBNAME must exist; without it the catch logs PROCESSJOBFAILED and marks
                // processing complete and failed.
                JobName = JobNode.SelectSingleNode("JOBNAME").InnerText;
                // Reset per job so the finally block does not act on a previous job's completion.
                IsProcessingComplete = false;               

                //Update the Job status to "In-progress" and increment the retry count
                if (IsIncrementRetryCountRequired(JobNode))
                {
                    // Example: RETRYCOUNT 2 becomes 3. A job without the element gets RETRYCOUNT 0
                    // appended instead, so its first run is counted as 0.
                    if (JobNode.SelectSingleNode("RETRYCOUNT") != null)
                    {
                        XmlNode_RetryCount = JobNode.SelectSingleNode("RETRYCOUNT");
                        ui_RetryCount = Convert.ToUInt64(XmlNode_RetryCount.InnerText);
                        ui_RetryCount++;
                        XmlNode_RetryCount.InnerText = ui_RetryCount.ToString();                
                    }
                    else
                    {
                        XmlNode_RetryCount = JobNode.OwnerDocument.CreateElement("RETRYCOUNT");
                        XmlNode_RetryCount.InnerText = "0";
                        JobNode.AppendChild(XmlNode_RetryCount);
                    }
                    JobNode.SelectSingleNode("STATUS").InnerText = "In-Progress";

                    // Both creator LOGINNAME and USERID are required; the creator element is
                    // removed so it is not part of the job XML sent in the update below.
                    if (JobNode.SelectSingleNode("CATALOGJOB_CREATOR/USER/LOGINNAME") != null && JobNode.SelectSingleNode("CATALOGJOB_CREATOR/USER/USERID")!=null)
                    {
                        UserID = Convert.ToUInt64(JobNode.SelectSingleNode("CATALOGJOB_CREATOR/USER/USERID").InnerText);
                        LoginName = JobNode.SelectSingleNode("CATALOGJOB_CREATOR/USER/LOGINNAME").InnerText;
                        JobNode.RemoveChild(JobNode.SelectSingleNode("CATALOGJOB_CREATOR"));
                    }
                    else
                    {
                        // Without a creator the error is logged, but processing continues with
                        // whatever LoginName and UserID the fields already hold.
                        strErrorMessage.Remove(0, strErrorMessage.Length);
                        strErrorMessage.Append("Job creator not found");
                        LogError("CATALOGJOBPROCESSOR_JOBHANDLER_JOBCREATORNOTFOUND", strErrorMessage.ToString(), null, null, JobHandler.ErrorType.ERROR);
                    }
               

                    CatalogerHelper.WriteTraceLogs("Update Job Retry count - Start RetryCount: " + ui_RetryCount.ToString(), null, MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + MethodBase.GetCurrentMethod().Name);
                    // If saving the retry count fails, the job is abandoned here; the finally
                    // block still runs, but IsProcessingComplete is false so it does nothing.
                    if (!UpdateCatalogJob(JobNode))
                    {
                        return false;
                    }
                    CatalogerHelper.WriteTraceLogs("Update Job Retry count - End", null, MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + MethodBase.GetCurrentMethod().Name);

                    // Plugins receive the session data as it stands after UpdateCatalogJob, which
                    // may have connected and set SessionID and UserID.
                    CatalogerContextObj.SessionInformationObj.LoginName = LoginName;
                    CatalogerContextObj.SessionInformationObj.SessionID = SessionID;
                    CatalogerContextObj.SessionInformationObj.UserID = UserID;
                    CatalogerContextObj.SessionInformationObj.TenantName = TenantName;
                    CatalogerContextObj.JobInformationObj.JobNode = JobNode;
                    InvokePlugin("JOBPROCESSINGSTART", CatalogerContextObj);

                    #region Read Cataloger Job type
                    //Read store level flag of move or delete cataloged or copy cataloged

                    if (CatalogerContextObj.JobInformationObj.JobNode.SelectSingleNode("TYPEOFJOB") != null)
                    {
                        // A missing TYPEOFJOB is treated as CATALOGING; only COPY, in any case,
                        // changes what the finally block does.
                        strCatalogerJobType = CatalogerContextObj.JobInformationObj.JobNode.SelectSingleNode("TYPEOFJOB").InnerText;
                    }
                    else
                    {
                        strCatalogerJobType="CATALOGING";
                    }
                    strCatalogerJobType.ToUpper();
                    #endregion
                    //Check whether job has been properly created
                    if (ProcessAssetInfoFile(CatalogerContextObj.JobInformationObj.JobNode))
                    {
                        // Plugins get BEFOREASSETLISTPROCESSING only when ProcessAssetInfoFile
                        // accepted the job, right before the asset list is processed.
                        InvokePlugin("BEFOREASSETLISTPROCESSING", CatalogerContextObj);
                        //Process the asset list file, process each file for MetaData
                        ProcessDigitalAssetList(CatalogerContextObj.JobInformationObj.JobNode);
                    }
                }
                // Returns true whenever no exception escaped, including when the retry step was
                // skipped or the asset info check failed.
                return true;
            }
            catch (Exception ex)
            {
                // Cleared first so the Add cannot hit a key left by an earlier call;
                // EXCEPTIONMESSAGE is then the only extra info logged.
                strdict_AdditionalInfo.Clear();
                strdict_AdditionalInfo.Add("EXCEPTIONMESSAGE", ex.Message);
                strErrorMessage.Remove(0, strErrorMessage.Length);
                strErrorMessage.AppendFormat("Exception thrown in ProcessJob : Message : {0} : StackTrace : {1}", ex.Message, ex.StackTrace);
                LogError("CATALOGJOBPROCESSOR_JOBHANDLER_PROCESSJOBFAILED", strErrorMessage.ToString(), null, strdict_AdditionalInfo, JobHandler.ErrorType.EXCEPTION);
                // Marking processing complete and failed lets the finally block raise
                // JOBPROCESSINGEND and send failure mail to users set to ONERROR or ALWAYS.
                IsProcessingComplete = true;
                isJobSuccessed = false;
                return false;
            }
            finally 
            {
                try
                {
                    // strCatalogerJobType is set only after the retry-count step runs; if
                    // ProcessJob returns or throws before that, it is still null and the job
                    // is handled as a non-copy job.
                    if (strCatalogerJobType == null || strCatalogerJobType.ToUpper() != "COPY")
                    {
                        // COPY jobs reach none of this: no end plugin event, cleanup or
                        // notification. boolIsFailed becomes true only on the failure path below.
                        strMessage = "";
                        strMessageSource = "";//For on-error email only
                        boolIsFailed = false;

                        // Clean up only if processing is complete
                        if (IsProcessingComplete)
                        {
                            if (isJobSuccessed)
                            {
                                // The end plugin event is raised before the job folder is deleted.
                                InvokePlugin("JOBPROCESSINGEND", CatalogerContextObj);
                                try
                                {
                                    //If Cataloger job path is configured using shared network folder path then do the cleanup specified by SharedNetworkFolder_Cleanup_Required appsettings
                                    //else the cataloger job cleanup will be carried out specified by CatalogerJob_Cleanup_Required  appsettings of Cataloger config file 
                                    if (!string.IsNullOrEmpty(NetworkFolderPath) && JobPath.StartsWith(NetworkFolderPath, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        // Example: with NetworkFolderPath \\share\jobs and JobPath
                                        // \\SHARE\jobs\j1 the prefix matches ignoring case, so
                                        // SharedNetworkFolder_Cleanup_Required decides; only a
                                        // value equal to YES in any case deletes the folder.
                                        strDeleteCatalogerJob = ConfigurationManager.AppSettings["SharedNetworkFolder_Cleanup_Required"];
                                        if (!string.IsNullOrEmpty(strDeleteCatalogerJob) && strDeleteCatalogerJob.ToUpper() == "YES")
                                        {
                                            NTFSJobCleanUp();
                                        }
                                    }
                                    else
                                    {
                                        strDeleteCatalogerJob = ConfigurationManager.AppSettings["CatalogerJob_Cleanup_Required"];
                                        if (!string.IsNullOrEmpty(strDeleteCatalogerJob) && strDeleteCatalogerJob.ToUpper() == "YES")
                                        {
                                            NTFSJobCleanUp();
                                        }
                                    }
                                }
                                catch (Exception SysExce)
                                {
                                    // Cleanup failures are logged but change neither the job's
                                    // success state nor the notification step.
                                    strdict_AdditionalInfo.Clear();
                                    strdict_AdditionalInfo.Add("EXCEPTIONMESSAGE", SysExce.Message);
                                    strErrorMessage.Remove(0, strErrorMessage.Length);
                                    strErrorMessage.AppendFormat("Exception thrown during Job clean up. Message : {0}, StackTrace : {1}", SysExce.Message, SysExce.StackTrace);
                                    LogError("CATALOGJOBPROCESSOR_JOBHANDLER_JOBCLEANUPFAILED", strErrorMessage.ToString(), null, strdict_AdditionalInfo, JobHandler.ErrorType.EXCEPTION);
                                }
                            }
                            if (!isJobSuccessed)
                            {

                                // Failed jobs also get the end plugin event, but no folder
                                // cleanup.
                                boolIsFailed = true;
                                
                                InvokePlugin("JOBPROCESSINGEND", CatalogerContextObj);
                            }


                            //Send Email if User has the preference set for sucess or failure or always
                            if ((UserNotificationPref.SendMailSettings).ToString().CompareTo("ALWAYS") == 0 ||
                                (UserNotificationPref.SendMailSettings).ToString().CompareTo("ONERROR") == 0 && boolIsFailed == true)
                            {
                                // Mail goes out when SendMailSettings is ALWAYS, or ONERROR and
                                // the job failed; && binds tighter than ||, so the failure check
                                // applies only to ONERROR. A blank SendMailTo suppresses mail in
                                // both cases.
                                if (!string.IsNullOrEmpty(UserNotificationPref.SendMailTo))
                                {
                                    objSendNotification = new SendNotification();
                                    objSendNotification.SenderName = SenderName;
                                    objSendNotification.SenderEmail = SenderEmail;
                                    objSendNotification.TenantName = TenantName;
                                    strMessageSource = JobName;
                                    strMessage = JobName;
                                    // The job name serves as both source and message. A non-empty
                                    // return is treated as an error and passed to LogError as
                                    // inner error XML.
                                    strErrorCode = objSendNotification.StampNotification(SenderID, strMessageSource, strMessage, UserNotificationPref.SendMailTo, JobName, boolIsFailed);
                                    if (!string.IsNullOrEmpty(strErrorCode))
                                    {
                                        // strErrorMessage is appended to, not cleared, so any
                                        // earlier text in it comes before this message.
                                        strErrorMessage.Append("Error in stamping notification");
                                        LogError("CATALOGJOBPROCESSOR_JOBHANDLER_STAMPNOTIFICATIONFAILED", strErrorMessage.ToString(), strErrorCode, null, JobHandler.ErrorType.ERROR);
                                    }
                                }
                            }
                        }

                    }

                }

                catch (Exception SysException)
                {
                    // Errors in cleanup or notification are written to the NTFS log and never
                    // change ProcessJob's return value.
                    CatalogerHelper.WriteLogToNTFS(SysException.Message, new StackTrace(true));
                }
                
               

            }
        }

        /// <summary>
        /// This function will clean up the cataloger job path specified by the TenantCatJobPath element of Cataloger config file
        /// </summary>
       private void NTFSJobCleanUp()
       {
            StringBuilder strAdditionalInfo = new StringBuilder(200);
            // Placeholders map as {0} thread ID, {1} user, {2} session, {3} language, {4} tenant,
            // {5} job ID, {6} job path; their numbers need not follow the order in which they
            // appear in the text.
            strAdditionalInfo.AppendFormat(@"<ADDITIONALINFO UserID='{1}' SessionID='{2}' Language='{3}' TenantName='{4}'>
                                                    <THREADID>{0}</THREADID>
                                                    <METHODNAME>Cataloger.CatalogJobProcessor.NTFSJobCleanUp()</METHODNAME>    
                                                    <CATALOGJOBID>{5}</CATALOGJOBID>                                           
                                                    <JOBPATH>{6}</JOBPATH>    
                                              </ADDITIONALINFO>", 
           Thread.CurrentThread.ManagedThreadId.ToString(), this.UserID, this.SessionID , Language, this.TenantName,CatalogJobID,Welbeza.ALCommon.TrimAndReplaceSpecialChars(JobPath));
            // Deletes JobPath under the current user and session, sending the additional-info XML
            // with the request.
            Infrastructure.DeleteFolder(JobPath, true, UserID, SessionID, Language, TenantName, strAdditionalInfo.ToString(),"DAM");
       }
        /// <summary>
        /// Function to update the datastore/Cataloger job
        /// </summary>
        /// <param name="JobNode">Job Xml node</param>
        /// <returns>true if successful else false</returns>
        private bool UpdateCatalogJob(XmlNode JobNode)
        {
            string strWSFailure = null;
            bool boolIsValid = false;

            try
            {
                // Zero SessionID means no connection yet, so the creator is impersonated first; a
                // failed Connect returns false without calling the service.
                if (SessionID == 0)
                {
                    if (!Connect(LoginName))
                    {
                        return false;
                    }
                }
                else
                {
                    // With a session, IsSessionValid reports through boolIsValid; an invalid
                    // session triggers a reconnect as LoginName.
                    strWSFailure = Infrastructure.IsSessionValid(UserID, SessionID, Language, TenantName, ref boolIsValid);
                    if (!boolIsValid)
                    {
                        if (!Connect(LoginName))
                        {
                            return false;
                        }
                    }
                }

                // The whole job node, including any RETRYCOUNT and STATUS changes, is sent as XML;
                // a non-null return means the update failed.
                strWSFailure = DAMWSObj.UpdateCatalogJob(JobNode.OuterXml);
                if (strWSFailure != null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception SysException)
            {
                CatalogerHelper.WriteLogToNTFS(SysException.Message, new StackTrace(true));
                return false;
            }
        }

        /// <summary>
        /// Function to log errors
        /// </summary>
        /// <param name="ErrorCode">ErrorCode</param>
        /// <param name="ErrorMessage">ErrorMessage</param>
        /// <param name="InnerError">InnerError</param>
        /// <param name="strdict_AdditionalInfo">Additional information</param>
        /// <param name="ErrorTypeValue">Error type</param>
        /// <returns>null upon succes else returns error message</returns>
        private string LogError(string ErrorCode, string ErrorMessage, string InnerError, StringDictionary strdict_AdditionalInfo, ErrorType ErrorTypeValue)
        {
            string strWSFailure = null;

            XmlNode JobErrorXMLNode;
            XmlNode ApplicationNameXMLNode;
            XmlNode ErrorDetailsXMLNode;
            string LogErrorXML;
            XmlNode ErrorMessageXMLNode;
            XmlNode ErrorXMLNode;
            XmlDocument InnerErrorDoc; XmlNode ErrorCollectionXML;

            XmlNode AdditionalInfo;
            XmlNode AdditionalInfoElement;
            XmlNode ErrorCodeXMLNode;
            // Cleared first so a failed log leaves no stale error ID.
            LoggedERRORID = null;
            try
            {
                // Inner error text must be well-formed XML; it is wrapped in ERRORCOLLECTION
                // unless its root already is that element. Example: <ERROR>x</ERROR> becomes
                // <ERRORCOLLECTION><ERROR>x</ERROR></ERRORCOLLECTION>.
                if (InnerError != null)
                {
                  InnerErrorDoc = new XmlDocument();
                     InnerErrorDoc.LoadXml(InnerError);
                     if (InnerErrorDoc.SelectSingleNode("ERRORCOLLECTION")==null)
                     {
                         ErrorCollectionXML = InnerErrorDoc.CreateElement("ERRORCOLLECTION");
                         ErrorCollectionXML.InnerXml = InnerError;
                         InnerError = ErrorCollectionXML.OuterXml;
                     }
                }
                else
                {
                       // A null inner error becomes empty, so ERRORDETAILS is always created and
                       // later calls can rely on finding it.
                       InnerError = string.Empty; 
                }
                // The first call builds JOBERROR with APPLICATIONNAME, ERRORTYPE,
                // ERRORMESSAGE/ERROR holding code, message, details and additional info, and the
                // CATALOGJOB_JOBERROR element carrying the job ID.
                if (ErrorXMLDoc == null)
                {
                    ErrorXMLDoc = new XmlDocument();
                    JobErrorXMLNode = ErrorXMLDoc.CreateElement("JOBERROR");

                    ApplicationNameXMLNode = ErrorXMLDoc.CreateElement("APPLICATIONNAME");
                    ApplicationNameXMLNode.InnerText = "Cataloger";
                    JobErrorXMLNode.AppendChild(ApplicationNameXMLNode);

                    ApplicationNameXMLNode = ErrorXMLDoc.CreateElement("ERRORTYPE");
                    if ((ErrorTypeValue) == ErrorType.ERROR)
                    {                    
                        ApplicationNameXMLNode.InnerText = "ERROR";
                    }
                    else
                    {
                        ApplicationNameXMLNode.InnerText = "EXCEPTION";
                    }
              
                    JobErrorXMLNode.AppendChild(ApplicationNameXMLNode);

                    ApplicationNameXMLNode = ErrorXMLDoc.CreateElement("ERRORMESSAGE");
                    ErrorXMLNode = ErrorXMLDoc.CreateElement("ERROR");

                    ErrorMessageXMLNode = ErrorXMLDoc.CreateElement("MESSAGE");

                    ErrorCodeXMLNode = ErrorXMLDoc.CreateElement("ERRORCODE");
                    // An empty code leaves ERRORCODE empty but present, so the reuse path can find
                    // it.
                    if (!string.IsNullOrEmpty(ErrorCode))
                    {
                        ErrorCodeXMLNode.InnerText = ErrorCode;
                    }
                    ErrorXMLNode.AppendChild(ErrorCodeXMLNode);

                    ErrorMessageXMLNode.InnerText = ErrorMessage;
                    ErrorXMLNode.AppendChild(ErrorMessageXMLNode);

                    if (InnerError != null)
                    {
                        ErrorDetailsXMLNode = ErrorXMLDoc.CreateElement("ERRORDETAILS");
                        ErrorDetailsXMLNode.InnerXml = InnerError;
                        ErrorXMLNode.AppendChild(ErrorDetailsXMLNode);
                    }
                    if (strdict_AdditionalInfo != null)
                    {
                        AdditionalInfo = ErrorXMLDoc.CreateElement("ADDITIONALINFO");
                        strdict_AdditionalInfo.GetEnumerator();
                        foreach (System.Collections.DictionaryEntry de in strdict_AdditionalInfo)
                        {
                            // StringDictionary keeps keys in lower case, so they are upper-cased
                            // to form element names such as USERLOGINNAME.
                            AdditionalInfoElement = ErrorXMLDoc.CreateElement(de.Key.ToString().ToUpper());
                            if (de.Value != null)
                            {
                                // Values go through TrimAndReplaceSpecialChars and are set as
                                // InnerXml, so the result must parse as XML content.
                                AdditionalInfoElement.InnerXml = Welbeza.ALCommon.TrimAndReplaceSpecialChars(de.Value.ToString());
                            }
                            AdditionalInfo.AppendChild(AdditionalInfoElement);
                        }
                        ErrorXMLNode.AppendChild(AdditionalInfo);
                    }
                    ApplicationNameXMLNode.AppendChild(ErrorXMLNode);
                    JobErrorXMLNode.AppendChild(ApplicationNameXMLNode);

                    ApplicationNameXMLNode = ErrorXMLDoc.CreateElement("CATALOGJOB_JOBERROR");
                    ((XmlElement)ApplicationNameXMLNode).SetAttribute("TYPE", "RELATION");
                    ((XmlElement)ApplicationNameXMLNode).SetAttribute("PARENTID", "TRUE");
                    ApplicationNameXMLNode.InnerText = CatalogJobID;

                    JobErrorXMLNode.AppendChild(ApplicationNameXMLNode);

                    ErrorXMLDoc.AppendChild(JobErrorXMLNode);
                }
                else
                {
                    // Later calls reuse the document and overwrite every variable field with this
                    // call's values, so no earlier error's data is sent again.
                    if((ErrorTypeValue) == ErrorType.ERROR)
                    {                         
                       ErrorXMLDoc.SelectSingleNode("//ERRORTYPE").InnerText = "ERROR";
                    }
                    else
                    {
                        ErrorXMLDoc.SelectSingleNode("//ERRORTYPE").InnerText = "EXCEPTION";
                    }

                    if (strdict_AdditionalInfo != null)
                    {
                        AdditionalInfo = ErrorXMLDoc.SelectSingleNode("//ADDITIONALINFO");
                        if (AdditionalInfo == null)
                        {
                            ErrorXMLNode = ErrorXMLDoc.SelectSingleNode("//ERROR");
                            AdditionalInfo = ErrorXMLDoc.CreateElement("ADDITIONALINFO");
                            ErrorXMLNode.AppendChild(AdditionalInfo);
                        }
                        else
                        {
                            // Existing entries are removed so only this call's additional info is
                            // sent.
                            AdditionalInfo.RemoveAll();
                        }
                        strdict_AdditionalInfo.GetEnumerator();
                        foreach (System.Collections.DictionaryEntry de in strdict_AdditionalInfo)
                        {
                            AdditionalInfoElement = ErrorXMLDoc.CreateElement(de.Key.ToString().ToUpper());
                            if (de.Value != null)
                            {
                                AdditionalInfoElement.InnerXml = Welbeza.ALCommon.TrimAndReplaceSpecialChars(de.Value.ToString());
                            }
                            AdditionalInfo.AppendChild(AdditionalInfoElement);
                        }
                    }
                    else
                    {
                        // Without additional info, any ADDITIONALINFO left from an earlier call is
                        // removed.
                        AdditionalInfo = ErrorXMLDoc.SelectSingleNode("//ADDITIONALINFO");
                        if (AdditionalInfo != null)
                        {
                            ErrorXMLNode = ErrorXMLDoc.SelectSingleNode("//ERROR");
                            ErrorXMLNode.RemoveChild(AdditionalInfo);
                        }
                    }
                    ErrorXMLDoc.SelectSingleNode("//ERRORCODE").InnerText = ErrorCode;
                    ErrorXMLDoc.SelectSingleNode("//MESSAGE").InnerText = ErrorMessage;


                    ErrorXMLDoc.SelectSingleNode("//ERRORDETAILS").InnerXml = InnerError;


                    ErrorXMLDoc.SelectSingleNode("//CATALOGJOB_JOBERROR").InnerText = CatalogJobID;
                }


                // The XML is passed by ref; on success the service's returned XML is read for an
                // ERRORID.
                LogErrorXML = ErrorXMLDoc.InnerXml;

                strWSFailure = DAMWSObj.LogError(ref LogErrorXML);

                if(string.IsNullOrEmpty(strWSFailure) && !string.IsNullOrEmpty(LogErrorXML))
                {
                    // GetInnerValue takes the text between the ERRORID tags of the returned XML.
                    LoggedERRORID = Welbeza.ALCommon.GetInnerValue(ref LogErrorXML, "<ERRORID>", "</ERRORID>");
                }

                // Null or empty means the error was logged; every caller in this class ignores the
                // return value.
                return strWSFailure;
            }
            catch (Exception e)
            {
                // Exceptions, such as malformed inner error or additional info XML, are logged to
                // NTFS and their message is returned instead of thrown.
                CatalogerHelper.WriteLogToNTFS(e.Message, new StackTrace(true));
                return e.Message;
            }
        }


        /// <summary>
        /// Sets all of ALServiceHeader members
        /// </summary>
        /// <param name="SessionID">Session ID</param>
        /// <param name="UserID">User ID</param>
        /// <param name="TenantName">Tenant name</param>
        /// <param name="Language">Language in which result is to be sent back</param>
        /// <returns>string indicating error: null upon success, string indicating errorline upon failure</returns>
        private string SetALServiceHeaderValue(ulong SessionID, ulong UserID, string TenantName, string Language)
        {
            try
            {
                // Values come from the arguments, so callers choose what to send; SessionID is
                // zero before the first successful Connect.
                RequestHeader.SessionID = SessionID;
                RequestHeader.UserID = UserID;
                RequestHeader.TenantName = TenantName;
                RequestHeader.Language = Language;

                return null;
            }
            catch (Exception SysException)
            {
                // Any exception is logged and rethrown, so the method only ever returns null.
                CatalogerHelper.WriteLogToNTFS(SysException.Message, new StackTrace(true));
                throw SysException;
            }
        }


        #endregion
    }
}
