/*
 * Runs the catalog worker behind the Windows service. Start puts ProcessReadyJobs on its own
 * thread, which signs in as the system user and reads each catalog tenant's mount point and
 * settings from the ALDAMWS web service. It then loads the file formats, the optional plugin
 * document and the XMP mapping, and alternates between waiting on an MSMQ queue and running a
 * JobProcessor over the Ready jobs. ServiceName and EventLogObj must be set before Start, because
 * the worker uses them on its error paths. Each failure path writes an event-log error and asks
 * the service controller to stop this service, while an unhandled exception in the domain ends in
 * a restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using Welbeza.Services.WindowsService.CatalogerHelper;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.Configuration;
using Welbeza.WebServices.ALDAMWS;
using System.Diagnostics;
using Welbeza.Services.WindowsService.CatalogJobProcessor;
using System.Xml.XPath;

namespace Welbeza.Services.WindowsService.CatalogerService
{
    /// <summary>
    /// One instance serves the whole service; its fields carry the web-service proxy, its header
    /// and the tenant settings between Start, the worker thread and the unhandled-exception
    /// handler.
    /// </summary>
    public class Cataloger
    {
        #region Private Member Variables

        /// <summary>
        /// Placed in the request header as the user ID once SystemConnect succeeds.
        /// </summary>
        private const ulong SystemUserID = 111111122211111;
        /// <summary>
        /// The plain credentials are encrypted with ALCommon.Encrypt at the start of the worker,
        /// and only the encrypted copies are passed to SystemConnect.
        /// </summary>
        private const string SystemUserName = "<system-user-name>";
        private const string SystemUserPwd = "<system-user-password>";
        /// <summary>
        /// Never changed in this class, so the header carries a SessionID of 0.
        /// </summary>
        private ulong SessionID = 0;
        private string EncryptedSystemUserName;
        private string EncryptedSystemUserPwd;

        /// <summary>
        /// Filled by SystemConnect through its ref parameter.
        /// </summary>
        private string ImpersonationToken;
        private ALDAMWS DAMWSObj;
        /// <summary>
        /// One header object is shared with DAMWSObj, so values written into it by
        /// SetALServiceHeaderValue travel with every later web-service call.
        /// </summary>
        private ALServiceHeader RequestHeader;

        /// <summary>
        /// Set to true by the host's OnStop. The queue loop reads it only at the top of each pass,
        /// so a stop takes effect only after the current queue wait and job run have finished.
        /// </summary>
        public bool IsStopped = false;
        /// <summary>
        /// Replaced with a new collection for each catalog tenant, so each Hashtable value is its
        /// own list even though this field ends up pointing only at the last one.
        /// </summary>
        private StringCollection TenantSettings;
        /// <summary>
        /// Built in Start for this service's own name; the worker calls Stop on it to shut the
        /// service down from inside after an error.
        /// </summary>
        private ServiceController ServiceControllerObj;

        #endregion Private Member Variables

        #region Public Member Variables
        public string ServiceName;
        /// <summary>
        /// Every error path in the worker writes to this log, so it has to be assigned before
        /// Start.
        /// </summary>
        public EventLog EventLogObj;
        /// <summary>
        /// Overwritten from the EnableTraceLogs app setting when the worker starts.
        /// </summary>
        public string EnableTraceLog;

        #endregion Public Member Variables

        #region methods
        /// <summary>
        /// Returns as soon as the worker thread is running, so the host's OnStart does not block on
        /// the long-running queue loop.
        /// </summary>
        public void Start()
        {
            Thread mainThread = null;
            try
            {
                // Each trace call passes the declaring type and method name, e.g.
                // Welbeza.Services.WindowsService.CatalogerService.Cataloger.Start, as its source
                // tag.
                CatalogerHelper.CatalogerHelper.WriteTraceLogs("In Cataloger Start Method",null
                                                              ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name); 
                mainThread = new Thread(new ThreadStart(ProcessReadyJobs));
                mainThread.Name = "MainThread";
                // Created before the thread starts because the worker's error paths call Stop on
                // it, possibly right away.
                ServiceControllerObj = new ServiceController(this.ServiceName);
                mainThread.Start();               
            }
            catch (Exception e)
            {
                // Logs the stack trace, then rethrows so the host's OnStart writes the message to
                // the event log and stops the service.
                CatalogerHelper.CatalogerHelper.WriteTraceLogs("Exception In Cataloger Start Method" + e.StackTrace.ToString(), null
                                                              ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name); 
                throw e;
            }
        }

        #endregion methods

        #region constructor
        public Cataloger()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // The handler fires for unhandled exceptions on any thread in this domain, including
            // the worker and the job-processor threads.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            RequestHeader = new ALServiceHeader();
            DAMWSObj = new ALDAMWS();
            // The proxy keeps a reference to RequestHeader rather than its values, which is what
            // lets later header changes reach it.
            DAMWSObj.ALServiceHeaderValue = RequestHeader;
            // Read from appSettings, not from the Settings class; a missing key leaves the URL
            // null.
            DAMWSObj.Url = ConfigurationManager.AppSettings["DAMWSURL"];
        }
        #endregion constructor

        #region Private methods

        /// <summary>
        /// Event handler for handling the unhandled exception
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            CatalogerHelper.CatalogerHelper. WriteTraceLogs("In CurrentDomain_UnhandledException Method", null
                                                           ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name); 
            // IsTerminating tells whether the runtime will end the process after this handler
            // returns; it is logged together with the exception's full text, which includes its
            // stack trace.
            string logMessage = string.Format("Is terminating: {0}", e.IsTerminating);
            logMessage += Environment.NewLine + "Stack Trace: " + e.ExceptionObject.ToString();
            // The same text goes to the NTFS log, with the current stack, and to the trace log.
            CatalogerHelper.CatalogerHelper.WriteLogToNTFS(logMessage, new StackTrace(true));
            CatalogerHelper.CatalogerHelper.WriteTraceLogs(logMessage,null
                                                          ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name); 
            // The name passed to Restart below must match the ServiceName set in both designer
            // files, GARRETRA MOM Cataloger Service.
            logMessage = "Restarting Cataloger Service... ";
            CatalogerHelper.CatalogerHelper.WriteLogToNTFS(logMessage, null);
            CatalogerHelper.CatalogerHelper.WriteTraceLogs(logMessage, null
                                                          ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name); 

            //restart the service
            CatalogerHelper.CatalogerHelper.Restart("GARRETRA MOM Cataloger Service");
        }
  
        /// <summary>
        /// Process all the jobs which are in "Ready" status (i.e. waiting to be catalogued)
        /// </summary>
        private void ProcessReadyJobs()
        {
            Hashtable TenantInfo = null;
            XmlDocument xmlDoc = null;
            string mountPointsXML = null;
            string TenantInfoResult = null;
            XmlNodeList TenantNodeList = null;
            string TenantName = null;
            string mountPoint = null;
            JobProcessor JobProcessorObj = null;
            Thread ProcessThread = null;
            string queuePath = null;
            string xmpFacetMappingXML = null;
            XmlDocument catalogerPluginsDoc = null;
            string timeOutVal = null;
            StringBuilder messageBuilder = null;
            string fileFormatsResult = null;
            XPathDocument catalogerPluginXPD = null;
            StringBuilder pluginsXMLAbsPathBuf = null;
            string enablePreview = null;
            string webServicesInstalled = null;
            XPathDocument xmpFacetMappingXPD = null;
            string xmpSupportRequired = null;
            string secCatalMountPoint = null;
            bool isXMPRequired = false;
            bool hasMountPoint = false;
            string tenantProperties = null;
            MSMQWrapper msmqlib = null;
            string msmqException = null;
            string messageBody = null;
            // Minutes to wait on the queue once the first wait has timed out; replaced by the
            // WaitOnQueue setting when that key is present.
            int waitOnQueue = 60;
            // The first receive waits only 0 h 0 min 10 s, so a second pass over Ready jobs comes
            // shortly after start; the catch below switches these to waitOnQueue minutes after the
            // first timeout.
            int timeout_hr = 0;
            int timeout_min=0;
            int timeout_seconds=10;
            string regValue;


            // Any exception escaping the steps below lands in the outer catch, which logs it and
            // stops the service. Examples are malformed XML in a reply, a FILEWATCHER node without
            // APPLICATION or TENANTNAME, a duplicate tenant name or a non-numeric WaitOnQueue.
            try
            {
                EnableTraceLog = ConfigurationManager.AppSettings["EnableTraceLogs"];
                CatalogerHelper.CatalogerHelper.WriteTraceLogs("Service Started...", null
                                                              ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                
                //Remarks
                //*********
                //Cataloger Service will get the mount-points from all the databases which have
                //cataloger component locally installed.
                
                //TenantInfo will be a hashtable containing TenantName and the mount-point for that tenant
                
                //Retrieve the mount-points for all the tenants which has cataloger component locally installed
                TenantInfo = new Hashtable();
                
                //Construct a string builders to handle the concatenation when building message string or
                //writing the Windows event log
                messageBuilder = new StringBuilder();
                pluginsXMLAbsPathBuf = new StringBuilder();

                //Encrypt username and password
                EncryptedSystemUserName = ALCommon.Encrypt(SystemUserName);
                EncryptedSystemUserPwd = ALCommon.Encrypt(SystemUserPwd);
                
                //Session creation logic start
                //1. Authenticate the system user with on-premise authenticator. Do not talk to cloud authenticator.
                //2. Get the Primary Session ID. 
                //3. Session creation is not needed here. Session-creation logic is available in the method "HandleRequest()"
                TenantInfoResult = Infrastructure.SystemConnect(EncryptedSystemUserName, EncryptedSystemUserPwd, ref ImpersonationToken);
                // SystemConnect and the web-service calls below report success with a null result
                // string and failure with a non-null one; each else branch further down logs and
                // stops the service.
                if (TenantInfoResult == null)
                {
                    // Only a system header is set here: SessionID is still 0, the tenant name is
                    // fixed and the language is English.
                    SetALServiceHeaderValue(SessionID, SystemUserID, "Welbeza", "English");
                    //We want to retrieve the filewatcher mount-point for all the tenants
                    //instead of specifying one method of retrieving the mount-point for cataloger service,
                    //a new method is added into the ALDAMWS web-service to get the filewatcher mount-point
                    TenantInfoResult = DAMWSObj.GetAllFileWatcherMountPoints(out mountPointsXML);
                    if (TenantInfoResult == null)
                    {
                        CatalogerHelper.CatalogerHelper.WriteTraceLogs("FileWatcher Mountpoints for all the tenants were obtained.",null
                                                                      ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                        //Loop thru all the records and construct a hashtable containing TenantName and MountPoint
                        xmlDoc = new XmlDocument();
                        // mountPointsXML is the out value of GetAllFileWatcherMountPoints;
                        // malformed XML makes LoadXml throw into the outer catch.
                        xmlDoc.LoadXml(mountPointsXML);
                        // The // prefix matches FILEWATCHER elements at any depth of the reply.
                        TenantNodeList = xmlDoc.SelectNodes("//FILEWATCHER");
                        foreach (XmlNode TenantNode in TenantNodeList)
                        {
                            // Only watchers whose APPLICATION text is CATALOGER, in any letter
                            // case, are used; others are skipped without logging.
                            if (TenantNode.SelectSingleNode("APPLICATION").InnerText.ToUpper() == "CATALOGER")
                            {
                                //Retrieve all the tenant settings
                                TenantSettings = new StringCollection();

                                //Set the tenantname as 'key' in the hashtable
                                TenantName = TenantNode.SelectSingleNode("TENANTNAME").InnerText;
                                CatalogerHelper.CatalogerHelper.WriteTraceLogs("Start: Retriving Tenant settings for Tenant(" + TenantName + ").",null
                                                                              ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                               // Read again for each tenant. Null, empty or 1 marks this machine
                               // as the primary cataloger, which uses MOUNTPOINT, and any other
                               // value uses SECONDARYCATALOGERMOUNTPOINT. A tenant that lacks the
                               // element for its role is skipped.
                               regValue = ALCommon.ReadRegistryValue("SOFTWARE\\WELBEZA", "IsPrimaryCataloger");

                               if (string.IsNullOrEmpty(regValue) || regValue == "1")
                               {
                                   //Set the Mount point of the Tenant, from the XML received from the ALDAMWS web-service
                                   if (TenantNode.SelectSingleNode("MOUNTPOINT") != null)
                                   {
                                       mountPoint = TenantNode.SelectSingleNode("MOUNTPOINT").InnerText;
                                   }
                                   else
                                       continue;
                               }
                               else
                               {
                                   if (TenantNode.SelectSingleNode("SECONDARYCATALOGERMOUNTPOINT") != null)
                                   {
                                       mountPoint = TenantNode.SelectSingleNode("SECONDARYCATALOGERMOUNTPOINT").InnerText;
                                   }
                                   else
                                       continue;
                               }
                               
                               // An element that is present but empty also skips the tenant.
                               // hasMountPoint turns true as soon as one tenant qualifies and is
                               // never reset.
                               if (!string.IsNullOrEmpty(mountPoint))
                               {
                                   hasMountPoint = true;
                                   // TenantSettings is positional with no keys: 0 mount point, 1
                                   // ENABLEVERSONING (default TRUE), 2 thread timeout (default
                                   // 10000), 3 the WebServicesInstalled registry value, 4 the
                                   // CATALOGINGPREFERENCES outer XML (default empty), 5 XMP flag
                                   // (default NO), 6 NETWORKFOLDERPATH (default empty). Any reader
                                   // by index depends on this order.
                                   TenantSettings.Add(mountPoint);

                                   //Set versioning value
                                   //Default is true
                                   if (TenantNode.SelectSingleNode("ENABLEVERSONING") != null)
                                       enablePreview = TenantNode.SelectSingleNode("ENABLEVERSONING").InnerText;
                                   else
                                       enablePreview = "TRUE";
                                   //Set XMP check value
                                   if (TenantNode.SelectSingleNode("XMPSUPPORTREQUIRED") != null)
                                   {
                                       // One tenant answering YES, in any case, is enough to keep
                                       // isXMPRequired true for the rest of the run.
                                       xmpSupportRequired = TenantNode.SelectSingleNode("XMPSUPPORTREQUIRED").InnerText;
                                       if (xmpSupportRequired.ToUpper() == "YES")
                                           isXMPRequired = true;
                                   }
                                   else
                                       xmpSupportRequired = "NO";
                                 
                                   //Set Threadtimeout value
                                   if (TenantNode.SelectSingleNode("THREADTIMEOUT") != null)
                                       timeOutVal = TenantNode.SelectSingleNode("THREADTIMEOUT").InnerText;
                                   else
                                       timeOutVal = "10000";

                                   //Set DAM WS installation dependency value
                                   webServicesInstalled = ALCommon.ReadRegistryValue("SOFTWARE\\WELBEZA", "WebServicesInstalled");

                                   //Set tenant specific cataloging preferences
                                   if (TenantNode.SelectSingleNode("CATALOGINGPREFERENCES") != null)
                                       tenantProperties = TenantNode.SelectSingleNode("CATALOGINGPREFERENCES").OuterXml;
                                   else
                                       tenantProperties = "";

                                   //Set network folder path value
                                   if (TenantNode.SelectSingleNode("NETWORKFOLDERPATH") != null)
                                       secCatalMountPoint = TenantNode.SelectSingleNode("NETWORKFOLDERPATH").InnerText;
                                   else
                                       secCatalMountPoint = "";

                                   //In the hashtable, Tenant Name will be the Key and the tenant settings will be the value

                                   TenantSettings.Add(enablePreview);
                                   TenantSettings.Add(timeOutVal);
                                   TenantSettings.Add(webServicesInstalled);
                                   TenantSettings.Add(tenantProperties);
                                   TenantSettings.Add(xmpSupportRequired);
                                   TenantSettings.Add(secCatalMountPoint);



                                   // Hashtable.Add throws when the tenant name is already a key,
                                   // so two CATALOGER watchers for one tenant end in the outer
                                   // catch.
                                   TenantInfo.Add(TenantName, TenantSettings);
                                   CatalogerHelper.CatalogerHelper.WriteTraceLogs("Completed: Retriving Tenant settings for Tenant(" + TenantName + ").",null
                                                                             ,System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                               }
                            }
                        }
                        //If none of the tenant has respective filewatchers installed with Folder path key properly entered
                        //log error message and stop the service
                        if (!hasMountPoint)
                        {
                            // The builder is reused for each event-log entry in this method, so it
                            // is cleared before every message.
                            messageBuilder.Remove(0, messageBuilder.Length);
                            messageBuilder.Append("FileWatcher mount point is not configured for any of the Tenants. Hence the service is stopped.");
                            EventLogObj.WriteEntry(messageBuilder.ToString(), System.Diagnostics.EventLogEntryType.Error);

                            // Asking the controller to stop and then returning ends the worker
                            // thread; no queue has been opened at this point.
                            ServiceControllerObj.Stop();
                            return;
                        }

                        if (isXMPRequired)
                        {
                            // Fetched once for all tenants, and only when some tenant wants XMP;
                            // otherwise xmpFacetMappingXPD stays null and each JobProcessor
                            // receives null.
                            TenantInfoResult = DAMWSObj.GetTenantwiseXMPFacetConfigXML(out xmpFacetMappingXML);
                            if (TenantInfoResult != null)
                            {
                                messageBuilder.Remove(0, messageBuilder.Length);
                                messageBuilder.Append("System failed to retrive XMP-Facet mapping XML.");
                                EventLogObj.WriteEntry(messageBuilder.ToString(), System.Diagnostics.EventLogEntryType.Error);

                                ServiceControllerObj.Stop();
                                return;
                            }
                            // Parsed into a read-only XPathDocument, the form in which it is
                            // handed to every JobProcessor built later.
                            xmpFacetMappingXPD = new XPathDocument(new System.IO.StringReader(xmpFacetMappingXML));
                            CatalogerHelper.CatalogerHelper.WriteTraceLogs("Get Tenant wise XML facet configuration completed."
                                                                          , null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                        }

                        //Retrieve the file extensions supported
                        TenantInfoResult = DAMWSObj.GetAllFileFormats(out fileFormatsResult);
                        // TenantInfo.Count > 0 holds whenever hasMountPoint is true, so in
                        // practice this branch turns on GetAllFileFormats succeeding.
                        if (TenantInfoResult == null && TenantInfo.Count > 0)
                        {
                                catalogerPluginsDoc = new XmlDocument();
                                // The path is the installation directory plus
                                // Binaries\CatalogerPlugins.xml, e.g. C:\App gives
                                // C:\App\Binaries\CatalogerPlugins.xml; this buffer is appended to
                                // only once.
                                pluginsXMLAbsPathBuf.AppendFormat("{0}\\Binaries\\CatalogerPlugins.xml"
                                                                    , ALCommon.GetInstallationDir());
                                // The plugins file is optional; when it is absent,
                                // catalogerPluginXPD stays null and is passed on as null.
                                if (System.IO.File.Exists(pluginsXMLAbsPathBuf.ToString()))
                                {
                                    catalogerPluginXPD = new XPathDocument(pluginsXMLAbsPathBuf.ToString());
                                }
                                // catalogerPluginsDoc holds the file-format XML returned by
                                // GetAllFileFormats, not the plugins file.
                                catalogerPluginsDoc.LoadXml(fileFormatsResult);
                                queuePath = ConfigurationManager.AppSettings["CatalogerJobQueue"];
                                // A missing or empty CatalogerJobQueue setting stops the service
                                // before any queue is opened.
                                if (string.IsNullOrEmpty(queuePath))
                                {
                                    messageBuilder.Remove(0, messageBuilder.Length);
                                    messageBuilder.Append("Queue path cannot be empty.");
                                    EventLogObj.WriteEntry(messageBuilder.ToString(), System.Diagnostics.EventLogEntryType.Error);

                                    ServiceControllerObj.Stop();
                                    return;
                                }

                                //Initialize MSMQ wrapper object.
                                msmqlib = new MSMQWrapper(queuePath, QueueAccessMode.SharedReceive);

                                //Read timeout duration.
                                if (System.Configuration.ConfigurationManager.AppSettings["WaitOnQueue"] != null)
                                {
                                    //convert the timeout duration to number
                                    waitOnQueue = Convert.ToInt16(System.Configuration.ConfigurationManager.AppSettings["WaitOnQueue"]);

                                }

                                //Irrespective of jobs in the MSMQ, all the "Ready" jobs in the database needs to be processed.
                                //As part of that, JobProcessor thread will be spawned once before receiving the messages from the queue
                                CatalogerHelper.CatalogerHelper.WriteTraceLogs("Start Processing Jobs on Cataloger service start"
                                                                              ,null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                                // A new JobProcessor is built for every pass, each given the same
                                // TenantInfo and the same parsed documents.
                                JobProcessorObj = new JobProcessor(TenantInfo
                                                                   , catalogerPluginsDoc
                                                                   , catalogerPluginXPD
                                                                   , xmpFacetMappingXPD);
                                ProcessThread = new Thread(new ThreadStart(JobProcessorObj.ProcessReadyJobs));
                                ProcessThread.Start();
                                // Start followed directly by Join runs the processor on its own
                                // thread but blocks this worker until it ends, so at most one
                                // JobProcessor runs at a time and IsStopped is not checked
                                // meanwhile.
                                ProcessThread.Join();

                                CatalogerHelper.CatalogerHelper.WriteTraceLogs("Start Processing Jobs on Cataloger service start is completed."
                                                                               ,null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                                
                                //Begin processing jobs (i.e. message model objects) from the queue
                                //as and when jobs occur in the MSMQ.
                                while (IsStopped == false)
                                {
                                    // The inner try keeps a receive timeout from leaving the loop;
                                    // any other exception here is logged and stops the service.
                                    try
                                    {
                                        // ReceiveMessage below blocks for the current timeout
                                        // span. A timeout surfaces as a thrown
                                        // MSMQReadTimeoutException, and other failures come back
                                        // as a non-null string.
                                        CatalogerHelper.CatalogerHelper.WriteTraceLogs("START: Waiting on queue(" + queuePath + ")."
                                                                                       , null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                                        //Since, we are reading the message onto an object there is no need to purge the messages from
                                        //the queue. The Receive method picks message and removes the message from the queue.
                                       
                                        msmqException = msmqlib.ReceiveMessage(new TimeSpan(timeout_hr,timeout_min,timeout_seconds), ref messageBody);
                                        // Reached only when ReceiveMessage returns rather than
                                        // throws.
                                        CatalogerHelper.CatalogerHelper.WriteTraceLogs("Completed: Waiting on queue(" + queuePath + ") completed as job occured in queue."
                                                                                       , null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                                        
                                        // The wrapper's non-null string is a failure text and is
                                        // written unchanged to the event log.
                                        if (msmqException != null)
                                        {
                                            messageBuilder.Remove(0, messageBuilder.Length);
                                            messageBuilder.Append(msmqException);
                                            EventLogObj.WriteEntry(messageBuilder.ToString(), EventLogEntryType.Error);

                                            ServiceControllerObj.Stop();
                                            return;
                                        }

                                        //Before starting the JobProcessorObj.ProcessReadyJobs, flush all the remaining jobs from the queue.
                                        //This is done because once the operation is still in process by the previous thread, then if any
                                        //new operations are in MSMQ start that thread.

                                        CatalogerHelper.CatalogerHelper.WriteTraceLogs("Start: Deleting all the jobs from the queue."
                                                                                       , null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                                        // Discards every message still queued, since the single
                                        // pass below handles all Ready jobs however many messages
                                        // announced them.
                                        msmqException = msmqlib.EmptyQueue();

                                        if (msmqException != null)
                                        {
                                            messageBuilder.Remove(0, messageBuilder.Length);
                                            messageBuilder.Append(msmqException);
                                            EventLogObj.WriteEntry(messageBuilder.ToString(), EventLogEntryType.Error);

                                            ServiceControllerObj.Stop();
                                            return;
                                        }

                                        CatalogerHelper.CatalogerHelper.WriteTraceLogs("Completed: Deleting all the jobs from the queue."
                                                                                       , null
                                                                                       , System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);


                                        JobProcessorObj = new JobProcessor(TenantInfo, catalogerPluginsDoc
                                                                                    , catalogerPluginXPD
                                                                                    , xmpFacetMappingXPD);

                                        // Blocks again until this pass finishes before the loop
                                        // goes back to the queue.
                                        ProcessThread = new Thread(new ThreadStart(JobProcessorObj.ProcessReadyJobs));
                                        ProcessThread.Start();
                                        ProcessThread.Join();

                                        CatalogerHelper.CatalogerHelper.WriteTraceLogs("Thread invoked for processing job completed."
                                                                                       ,null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                                    }
                                    catch (Exception exception)
                                    {
                                        // Matched by exact type, so only MSMQReadTimeoutException
                                        // itself, not a subclass, takes the timeout branch.
                                        if (exception.GetType() == typeof(MSMQReadTimeoutException))
                                        {
                                            CatalogerHelper.CatalogerHelper.WriteTraceLogs("\"MSMQReadTimeoutException\" exception occured as no job occured in queue in the given timespan."
                                                                                           ,null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);

                                            // A timeout still triggers a full pass, so Ready jobs
                                            // are processed once per wait period even when no
                                            // message arrives.
                                            JobProcessorObj = new JobProcessor(TenantInfo
                                                                       , catalogerPluginsDoc
                                                                       , catalogerPluginXPD
                                                                       , xmpFacetMappingXPD);
                                            ProcessThread = new Thread(new ThreadStart(JobProcessorObj.ProcessReadyJobs));
                                            ProcessThread.Start();
                                            ProcessThread.Join();

                                            CatalogerHelper.CatalogerHelper.WriteTraceLogs("Thread invoked for processing job after \"MSMQReadTimeoutException\" was thrown is completed.", null, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                                            //If the MSMQReadTimeoutException is thrown, then wait on the queue for the configured number of minutes.
                                            timeout_hr = 0;
                                            timeout_min = waitOnQueue;//This value is read from the "WaitOnQueue" setting. Default value is 60 minutes
                                            // From here on each wait lasts waitOnQueue minutes,
                                            // e.g. WaitOnQueue 30 gives TimeSpan(0, 30, 0); the
                                            // span never returns to 10 seconds, not even after a
                                            // message arrives.
                                            timeout_seconds = 0;

                                        }
                                        else
                                        {
                                            // Any other exception ends the loop: it is logged and
                                            // the service is stopped.
                                            messageBuilder.Remove(0, messageBuilder.Length);
                                            messageBuilder.AppendFormat("Exception thrown by Cataloger service. Message : {0}.", exception.Message);
                                            EventLogObj.WriteEntry(messageBuilder.ToString(), EventLogEntryType.Error);

                                            ServiceControllerObj.Stop();
                                            return;
                                        }
                                    }
                                }
                        }
                        else
                        {
                            // Reached when GetAllFileFormats reports a failure.
                            messageBuilder.Remove(0, messageBuilder.Length);
                            messageBuilder.Append("System failed to retrive FileFormats.");
                            EventLogObj.WriteEntry(messageBuilder.ToString(), EventLogEntryType.Error);

                            ServiceControllerObj.Stop();
                            return;
                        }
                    }
                    else
                    {
                        //Log error message and stop the service.
                        messageBuilder.Remove(0, messageBuilder.Length);
                        // Reached when GetAllFileWatcherMountPoints reports a failure.
                        messageBuilder.Append("Failed to retrive FileWatcher mount points.");
                        EventLogObj.WriteEntry(messageBuilder.ToString(), EventLogEntryType.Error);

                        ServiceControllerObj.Stop();
                        return;
                    }
                }
                else
                {
                    //Log error message and stop the service.
                    messageBuilder.Remove(0, messageBuilder.Length);
                    // Reached when SystemConnect reports a failure; no web-service call has been
                    // made yet.
                    messageBuilder.Append("System connect failed.");
                    EventLogObj.WriteEntry(messageBuilder.ToString(), EventLogEntryType.Error);

                    ServiceControllerObj.Stop();
                    return;
                }
            }
            catch (Exception exception)
            {
                //Exceptions which are thrown (e.g. Sql-Exceptions, Webservice-Exceptions etc.) from outside of the Thread
                //will be caught here
                messageBuilder.Remove(0, messageBuilder.Length);
                // Only the exception message is recorded, not its stack trace.
                messageBuilder.AppendFormat("Exception thrown by Cataloger service. Message : {0}.", exception.Message);
                EventLogObj.WriteEntry(messageBuilder.ToString(), EventLogEntryType.Error);

                // The method ends here, so the worker thread exits after asking for the stop.
                ServiceControllerObj.Stop();
            }
        }

        /// <summary>
        /// Set the ALServiceHeader values for the web-service
        /// </summary>
        /// <param name="SessionID"></param>
        /// <param name="UserID"></param>
        /// <param name="TenantName"></param>
        /// <param name="Language"></param>
        /// <returns></returns>
        private string SetALServiceHeaderValue(ulong SessionID, ulong UserID, string TenantName, string Language)
        {
            // Writes the four values into the shared header and assigns it to the proxy again; the
            // return value is always null.
            RequestHeader.SessionID = SessionID;
            RequestHeader.UserID = UserID;
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = Language;
            DAMWSObj.ALServiceHeaderValue = RequestHeader;

            return null;
        }
        #endregion Private methods
    }
}
