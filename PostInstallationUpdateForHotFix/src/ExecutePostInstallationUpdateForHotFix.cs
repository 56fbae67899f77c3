/*
 * Rewrites the installed configuration files after the product's post-installation step.
 * ExcuteUpdates is the entry point and calls ExecuteUpdatesForHotFix. That method first runs
 * CheckForInstalledComponents to set the instance's component flags, then gathers addresses and
 * share roots from the migration configuration. It then patches files block by block, mostly by
 * plain text replacement of placeholder tokens and sometimes through the XML DOM. A later block
 * sees what earlier blocks left in the same file, so block order decides which value a shared
 * token receives. Values kept across the upgrade come from the backup copy of the previous
 * installation. A failure in one file is logged and skipped, while a failure in the surrounding
 * setup aborts the installer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HotFixCommonWorkSpace;
using System.Xml;
using System.Net;
using System.Reflection;
using System.IO;
using System.Xml.XPath;




namespace PostInstallationUpdateForHotFix
{
    /// <summary>
    /// One instance carries the eleven component flags and four version parts as fields. The
    /// constructor fills the version parts, CheckForInstalledComponents fills the flags, and
    /// ExecuteUpdatesForHotFix reads the flags to choose which files to patch. AddImpersonationTag
    /// does not use these fields. It reads its own copies of the flags from the registry, so the
    /// two sets can differ if the registry and GetComponentsInstalled disagree.
    /// </summary>
    class ExecutePostInstallationUpdateForHotFix
    {

        /// <summary>
        /// Component flags held as strings. Code tests them against "1", and in a few places
        /// against "0". Until CheckForInstalledComponents runs they are null, and null equals
        /// neither string, so a block guarded by == "0" is skipped just like one guarded by == "1".
        /// Any value other than those exact strings, such as "True" or " 1", behaves like null.
        /// </summary>
        string IsBussinessEventsServerInstalled = null;
        string IsCatalogerInstalled = null;
        string IsFLVGeneratorInstalled = null;
        string IsIllustratorMediaProcessorInstalled = null;
        string IsImageProcessorMediaPRocessorInstalled = null;
        string IsIndesignMediaProcessorInstalled = null;
        string IsMediaServerInstalled = null;
        string IsMediaStreamingInstalled = null;
        string IsMSOfficeProcessorInstalled = null;
        string IsSolutionInstalled = null;
        string IsWebServiceInstalled = null;
        /// <summary>
        /// Version parts, filled through ref by getInstallationVersion in the constructor and then
        /// copied to the HotFixCommon static fields of the same names.
        /// </summary>
        string MajorNumber = null;
        string MinorNumber = null;
        string UpdateNumber = null;
        string HotFixNumber = null;

        


		#region Constructor
		/// <summary>
		/// Reads the installed version once and publishes it through HotFixCommon's static fields,
		/// so the shared helpers see the same values as this instance.
		/// </summary>
		public ExecutePostInstallationUpdateForHotFix()
		{
            // The four fields are passed by ref, so whatever getInstallationVersion leaves in
            // them, null included, is what gets copied next. The copies go to static fields, which
            // are shared across the process, so creating a second instance would overwrite them
            // with that instance's reading.
            HotFixCommon.getInstallationVersion(ref MajorNumber, ref MinorNumber, ref UpdateNumber, ref HotFixNumber);
            HotFixCommon.MajorNumber = MajorNumber;
            HotFixCommon.MinorNumber = MinorNumber;
            HotFixCommon.UpdateNumber = UpdateNumber;
            HotFixCommon.HotFixNumber = HotFixNumber;
			
		}
		#endregion

		#region Public functions
        /// <summary>
        /// This is the calling function. All the function calls are invoked from here. 
        /// This function will abort the Installer is there is an exception. 
        /// </summary>
        public void ExcuteUpdates()
        {
            // Covers the start-up log lines, the two path lookups and the call into
            // ExecuteUpdatesForHotFix. That method has its own outer catch, which logs and calls
            // AbortInstaller. Errors raised inside it are therefore handled there, and this catch
            // only sees errors raised around the call.
            try
            {
                // Start messages go to two places. One is the global log shared with the other
                // installer steps. The other is 1_PostInstallationUpdateLog, the step log name
                // that every WriteLog call in this class uses.
                HotFixCommon.WriteToGlobalLog("**************************Execute Post Installation Updates for HotFix****************************");

                HotFixCommon.WriteToGlobalLog("Execution of Post Installation updates for HotFixes started.");
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Execution of HotFixes started.");

                // Called for their effect on HotFixCommon before the updates start. The returned
                // values are read again where they are needed.
                HotFixCommon.GetInstallationDir();
                HotFixCommon.GetBasePath();
                // Does the real work. The component flags are set at the start of this call, not
                // in the constructor, so anything that reads them before this call sees null.
                ExecuteUpdatesForHotFix();

                // Written once ExecuteUpdatesForHotFix returns. Files that failed inside it were
                // already logged one by one, and those failures do not stop these completion
                // lines.
                HotFixCommon.WriteToGlobalLog("Execution of Post Installation updates for HotFixes completed.");
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Execution of Post Installation updates for HotFixes completed.");

            }
            catch (Exception ex)
            {

                // This catch records the failure in three steps: a line in the global log, then an
                // error XML through WriteErrorToNTFS, and finally the message handed to
                // AbortInstaller.
                HotFixCommon.WriteToGlobalLog("Exception occured while Executing Post Installation updates for HotFixes." +
                    "Hence, aborting installer.");

                // Inside this catch GetCurrentMethod names ExcuteUpdates, so the error XML points
                // at the entry point rather than at the inner step. The middle argument is null
                // because an exception is passed. getIdentityTag shows the opposite use, with a
                // null exception and a message.
                string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                HotFixCommon.WriteErrorToNTFS(errorXML);

                // AbortInstaller receives only the message text. The exception object itself went
                // to PrepareErrorXML just before.
                HotFixCommon.AbortInstaller(ex.Message);
            }

        }



        /// <summary>
        /// Fills the placeholders in each installed component's configuration files, restores the
        /// tenant list from the backup, copies shared configuration to the shared drives and
        /// finally adds the impersonation identity. Each file has its own try/catch, so one failed
        /// file is logged and the rest still run. Steps outside those inner blocks, such as loading
        /// the backup Welbeza.xml or the shared-drive copies, abort the installer when they fail.
        /// </summary>
        public void ExecuteUpdatesForHotFix()
        {
            // One reader variable and one writer variable are reused by all text-patching blocks.
            // Each block closes the reader before it opens the writer on the same path. The reader
            // shares the file for reading only, so the writer could not open it for writing while
            // the reader is still open.
            StreamReader sr = null;
            StreamWriter sw = null;
            // Addresses resolved for the local host name. They are used once, to pick
            // BusinessEventServerPathIPAddress.
            IPAddress[] ips = null;
            // Out target for the IPAddress.TryParse tests. The parsed address itself is not read.
            // The true or false result alone chooses between the TCP and OS protocols, or between
            // a configured queue path and a local one.
            IPAddress IPAddressParameter;
            // Full text of the file being patched. Each block reads it fresh from disk, so a block
            // works on what earlier blocks wrote to the file, never on text held in memory from
            // another block.
            string XMLContents = null;
            // Path of the file in progress. It is set at the start of each try so that the catch
            // can name the file. After the last config block it keeps that path, and some later
            // console messages reuse it.
            string FilePath = null;
            // Result of GetInstallationDir, used as a prefix by plain string concatenation, so it
            // must end with a separator. Example: "D:\App\" plus "Binaries\DAMJobCopy.exe.Config"
            // gives "D:\App\Binaries\DAMJobCopy.exe.Config". Without the trailing backslash the
            // result would start with "D:\AppBinaries".
            string InstallationPath = null;
            // Despite its name, this holds an IPv4 address of the local host. It stands for this
            // machine in local queue paths and in the SANSUI address on an InDesign processor. It
            // is also used wherever the business events server is installed here.
            string BusinessEventServerPathIPAddress = null;
            string CatalogerMachineIPAddress = null;
            // Replaces the literal "localhost" in many files, and fills $WSMACHINEIP$ and
            // $AL$WEBSERVICEIP$AL$ in several of them. It holds either the web service virtual IP
            // or the web services entry, depending on whether the installation directory and the
            // base path match.
            string WSVirtualIP = null;
            string MediaServerMachineIPAddress = null;

            // Share roots for the load-balance layout and the multi-machine layout. When an entry
            // is absent, the reads below leave "" rather than null. The String.IsNullOrEmpty tests
            // then treat a missing entry as no share, and the replacements simply remove
            // $SHAREDRIVEROOT$.
            string SharedDriveRootForLoadBalance = null;
            string SharedDriveRootForMultiMachine = null;
            // Set from SolutionMachineIP below. It fills $ASPNETSTATESERVICEIP$ in
            // ClientTemplate\Web.Config and in Welbeza.xml.
            string ASPSessionForLoadBalance = null;

            // Business events address from the migration configuration. It is used in place of the
            // local address wherever IsBussinessEventsServerInstalled is not "1", null included.
            string BusinessEventsServerIP = null;
            string SolutionMachineIP = null;
            string IllustratorMediaProcessor = null;
            string FLVGeneratorMediaProcessor = null;
            string MediaGeneratorMediaProcessor = null;
            string InDesignMediaProcessor = null;
            string MSOfficeProcessor = null;
            string SecondaryCataloger = null;
            // Filled from the IsPrimaryCataloger registry value at the start of the cataloger
            // block, and compared with "1" for the FileWatcher and Cataloger files.
            string Mode = null;

            // The DNS lookups and migration configuration reads at the top of this try are not
            // wrapped individually. A failure in them reaches the outer catch and aborts the run
            // before any file has been touched.
            try
            {
                // Must run first, because every branch below tests the Is…Installed fields it
                // sets.
                CheckForInstalledComponents();

                // Most file paths below start from this value. Welbeza.xml in the solution block
                // and Welbeza Queue Manager Config.xml use GetBasePath instead, and the router
                // blocks call GetInstallationDir again directly.
                InstallationPath = HotFixCommon.GetInstallationDir();

                //Get the Host Name.
                string HostName = Dns.GetHostName();
                //Get the Host IPs
                ips = Dns.GetHostAddresses(HostName);
                //Get the local machine IP
                BusinessEventServerPathIPAddress = HotFixCommon.GetHostIPInIPv4Format(ips);

                //Get SharedDriveRoot for LoadBalance Mode
                if (HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SharedDriveRoot_Solutions") != null)
                {
                     // The entry is read twice, once for the null test and once for its value. An
                     // absent entry takes the branch below and becomes "", which later turns off
                     // the load-balance share copies and the share folder creation near the end of
                     // this method.
                     SharedDriveRootForLoadBalance = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SharedDriveRoot_Solutions");
                }
                else
                {
                     // With "" here, the load-balance branches below pick their no-share values:
                     // the loopback address for the state service, an empty share HTTP path, and
                     // the backup WEBDAVLOCATION in Welbeza.xml.
                     SharedDriveRootForLoadBalance = "";
                }

                //Get SharedDriveRoot for MultiMachine Mode

                if (HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SharedDriveRoot_WebServices") != null)
                {
                     // Same pattern for the web services share root, which feeds the web service
                     // files and the multi-machine share copies.
                     SharedDriveRootForMultiMachine = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SharedDriveRoot_WebServices");
                }
                else
                {
                     // With "" here, the web service files lose their $SHAREDRIVEROOT$ token
                     // entirely, and no multi-machine share copy is made.
                     SharedDriveRootForMultiMachine = "";
                }


                // The entries read from here on may be null. String.Replace with a null value
                // deletes the placeholder, so a missing entry leaves an empty value in the written
                // file instead of failing.
                BusinessEventsServerIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/BusinessEventsServer");
                // Primary cataloger address. It fills $AL$CatalogerMachineIP$AL$ when the Mode
                // registry value is "1".
                CatalogerMachineIPAddress = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/Cataloger");

                SecondaryCataloger = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SecondaryCataloger");
                // The processor entries are read here for direct substitution. The router blocks
                // read the same entries again and test, with IPAddress.TryParse, whether each is a
                // literal address or a host name. They choose protocols or queue paths from that
                // result.
                FLVGeneratorMediaProcessor = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/FLVGenerator");
                IllustratorMediaProcessor = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/Illustrator");
                MediaGeneratorMediaProcessor = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaGenerator");
                InDesignMediaProcessor = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/InDesign");
                // Fills $AL$MEDIASERVERIP$AL$ in many files and $MEDIASERVERIP$ in the router. The
                // value is the configured entry, whether or not a media server runs on this
                // machine.
                MediaServerMachineIPAddress = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaServer");

                // The return values of this call and the two at 179 and 180 are discarded.
                HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MediaStreaming");

                // Used for $AL$MSOfficeProcessorIP$AL$. When it parses as an address, it also
                // becomes the MS Office queue path in the router.
                MSOfficeProcessor = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/MSOfficeProcessor");
                // Solutions machine address. It fills $AL$SOLUTIONMACHINEIP$AL$ and
                // $SOLUTIONMACHINEIP$ and, through ASPSessionForLoadBalance, the state service
                // placeholders.
                SolutionMachineIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/Solutions");
                // The ASP.NET state service runs on the solutions machine, which accepts remote connections.
                ASPSessionForLoadBalance = SolutionMachineIP;

                // When the installation directory differs from the base path, this machine is one
                // node of a shared layout and files should point at the web service virtual IP.
                // Otherwise they use the web service machine's own entry.
                if (!HotFixCommon.GetInstallationDir().Equals(HotFixCommon.GetBasePath()))
                {
                    // String.Equals here is ordinal and case-sensitive. Example: "D:\App\" against
                    // "D:\App\" takes the WebServices entry below. "D:\App\" against "d:\app\", or
                    // against "D:\App", counts as different and takes WebServiceVirtualIP.
                    WSVirtualIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServiceVirtualIP");
                }
                else
                {
                    // The router's $WSMACHINEIP$ in the solution and web service variant reads the
                    // WebServices entry again on its own, whichever branch is taken here.
                    WSVirtualIP = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServices");
                }

                HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/SolutionVirtualIP");
                HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/CommunicationProtocol");

                // Solution-only files. Several of them (ALServices\Web.Config,
                // ALCleanup.exe.config) are patched again in later blocks. Whichever block runs
                // first replaces a placeholder, and later replacements of the same placeholder
                // find nothing.
                if (IsSolutionInstalled == "1")
                {
                    // Files patched on solution machines. Each block follows one pattern. It skips
                    // the file unless IsFileDroppedByInstaller approves the path, reads the whole
                    // text, applies String.Replace calls, writes the text back and logs. A
                    // rejected file is skipped with no log entry.
                    try
                    {
                        //For DAMJobCopy.exe.Config
                        FilePath = InstallationPath + "Binaries\\DAMJobCopy.exe.Config";
                        // Only the NTFS monitoring config further down also checks File.Exists. If
                        // the helper approves a path that does not exist, StreamReader throws and
                        // the catch logs the file as not updated.
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            // StreamReader detects a byte order mark and otherwise decodes the
                            // file as UTF-8. ReadToEnd returns the file as one string.
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // Replaces every "localhost" in the file text, including inside longer
                            // values, not just in endpoint addresses.
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            // Example: InstallationPath "D:\App\" gives
                            // "D:\App\Binaries\ALCommonExtension.dll". The same expression fills
                            // this token in each later file that carries it.
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            // With no load-balance share configured this removes the placeholder
                            // entirely, leaving paths relative to whatever precedes it.
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);

                            // Opening a StreamWriter on a path truncates the file and writes UTF-8
                            // without a byte order mark. The rewritten file can therefore differ
                            // in encoding from the one the installer dropped, even where no token
                            // changed.
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            // A successful update is reported to the step log and to the console.
                            // A file skipped by the dropped-file check produces neither.
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The path logged is the one set at the top of this try. Nothing restores
                        // a file already rewritten earlier in this method. The next try simply
                        // starts on its own file.
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        // Inside this catch GetCurrentMethod names ExecuteUpdatesForHotFix. The
                        // per-file catches in this method therefore write error XML with the same
                        // method name, and only the log line before it shows which file failed.
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }


                    try
                    {
                        // ReplicationAgent takes the web service address, the assembly path, the
                        // installation directory and a deployment mode.
                        FilePath = InstallationPath + "Binaries\\ReplicationAgent.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            // $AL$INSTALLDIR$AL$ keeps the trailing separator. $INSTALLATIONDIR$
                            // in the router and queue manager files is written with its last
                            // character cut off.
                            XMLContents = XMLContents.Replace("$AL$INSTALLDIR$AL$", InstallationPath);

                            //Condition added to resolve multiple cataloger issue
                            if (IsSolutionInstalled == "1" && IsCatalogerInstalled == "1" && IsWebServiceInstalled == "1")
                            {
                                // Example: solution, cataloger and web services flags all "1" give
                                // SINGLE. A solution and web services machine without the
                                // cataloger, or any of the three flags null, gives MULTI.
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");
                            }
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // The color migration config takes the web service address and
                        // $AL$ALINSTALLATIONPATH$AL$, filled with the path including its trailing
                        // separator.
                        FilePath = InstallationPath + "Binaries\\Color Configuration Migration.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // FormatWatcher uses the same three-flag SINGLE rule as ReplicationAgent
                        // and, like DAMJobCopy, the load-balance share root.
                        FilePath = InstallationPath + "Binaries\\FormatWatcher.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");

                            //Condition added to resolve the multiple cataloger issue
                            if (IsSolutionInstalled == "1" && IsCatalogerInstalled == "1" && IsWebServiceInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");

                            }
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // This path comes from GetBasePath, while the later Welbeza.xml steps and
                        // the share copies use InstallationPath. Both name the same file only when
                        // the two directories are equal.
                        FilePath = HotFixCommon.GetBasePath() + "Configuration\\XML\\Welbeza.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            // The WEBDAVLOCATION placeholder is restored from the backup only when
                            // there is no load-balance share. With a share the placeholder is kept
                            // and written back unchanged.
                            if (string.IsNullOrEmpty(SharedDriveRootForLoadBalance))
                            {
                                // The XPath picks the Settings add element whose name attribute is
                                // WEBDAVLOCATION. The value attribute of that element in the
                                // backup copy replaces the token.
                                XMLContents = XMLContents.Replace("$WEBDAVLOCATION$", HotFixCommon.getValueFromBackupFile(FilePath, "Welbeza/Settings/add [@name='WEBDAVLOCATION']", "value"));
                            }

                            // The file is rewritten even when nothing was replaced, so with a
                            // load-balance share this block writes back the same text it read.
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // The WebDAV service config needs only "localhost" pointed at the web
                        // service address.
                        FilePath = InstallationPath + "Binaries\\ALWebDAVService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // ClientTemplate\Web.Config receives the business events address, the
                        // load-balance share root, the media server address, the state service
                        // address and the share HTTP path.
                        FilePath = InstallationPath + "ClientTemplate\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            // A local business events server uses this machine's IPv4 address.
                            // Otherwise the address comes from the migration configuration.
                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventServerPathIPAddress);
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventsServerIP);
                            }
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);

                            // Filled with the configured media server entry whether or not a media
                            // server runs on this machine.
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);

                            //Condition added to pick ASPSessionState value properly
                            if (!string.IsNullOrEmpty(SharedDriveRootForLoadBalance))
                            {
                                // Example: with a load-balance share and a Solutions entry
                                // "sol01", $ASPNETSTATESERVICEIP$ becomes "sol01". Without a share
                                // it becomes the loopback address in the branch below.
                                XMLContents = XMLContents.Replace("$ASPNETSTATESERVICEIP$", ASPSessionForLoadBalance);
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$ASPNETSTATESERVICEIP$", "127.0.0.1");
                            }


                            // "ALDATA" is written only for load-balanced installs. Otherwise the
                            // placeholder is emptied.
                            if (!string.IsNullOrEmpty(SharedDriveRootForLoadBalance))
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEHTTPPATH$", "ALDATA");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEHTTPPATH$", "");
                            }

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // First of several text passes over ALServices\Web.Config. Later blocks
                        // for web services, the cataloger, business events and media streaming
                        // reopen the same file and can only change the tokens this pass leaves
                        // behind.
                        FilePath = InstallationPath + "ALServices\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventServerPathIPAddress);
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventsServerIP);
                            }
                            // This replacement consumes $SHAREDRIVEROOT$ in ALServices\Web.Config.
                            // The later blocks for web services, the cataloger and media streaming
                            // then find nothing left to replace for this token.
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);

                            // Media server entry again, as in ClientTemplate.
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);

                            // For solution-only machines the session-validation module is removed
                            // here. With web services installed the placeholder is left for the
                            // block near line 1890 to fill.
                            if (IsWebServiceInstalled == "0")
                            {
                                XMLContents = XMLContents.Replace("$AL$SESSIONVALIDATION$AL$", "");
                            }
                            // The file is written back with $AL$SESSIONVALIDATION$AL$ still
                            // present when the web services flag is "1" or null, because only "0"
                            // empties it in this pass.
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }



                    try
                    {
                        // TenantCreation.exe.config follows the same business events, share root
                        // and media server rules as the two web configs above.
                        FilePath = InstallationPath + "Tenant Creation\\TenantCreation.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventServerPathIPAddress);
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventsServerIP);
                            }
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // ALIntegrationServices uses the $WSMACHINEIP$ token instead of
                        // "localhost", filled with the same WSVirtualIP.
                        FilePath = InstallationPath + "ALIntegrationServices\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {

                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("$WSMACHINEIP$", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }


                    try
                    {
                        // First ALCleanup pass. The web service and cataloger blocks open the same
                        // file again and can only change the tokens this pass leaves behind.
                        FilePath = InstallationPath + "Binaries\\ALCleanup.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // Both branches write the same value. A flag other than "0" or "1"
                            // leaves the placeholder for the later ALCleanup blocks.
                            if (IsWebServiceInstalled == "0")
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);
                            }
                            else if (IsWebServiceInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);
                            }
                            // After this no "localhost" is left in ALCleanup. The later passes'
                            // "localhost" replacements find nothing, unless WSVirtualIP itself
                            // contains that text.
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    // The outer try guards the two log calls around the inner try. File failures
                    // are caught by the inner catch.
                    try
                    {
                        // The logged method name is ExecuteUpdatesForHotFix, because
                        // GetCurrentMethod reports the enclosing method.
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Method (" + System.Reflection.MethodInfo.GetCurrentMethod().Name + ") started.");
                        try
                        {
                            // NTFS monitoring service config. Unlike the other files, neither
                            // success nor failure is printed to the console, and the failure log
                            // line includes the exception message.
                            FilePath = InstallationPath + "Binaries\\ALNTFSMonitoringService.exe.config";
                            // Also checks File.Exists, so a file reported as dropped but absent is
                            // skipped silently instead of being logged as a failure.
                            if (HotFixCommon.IsFileDroppedByInstaller(FilePath) && File.Exists(FilePath))
                            {
                                sr = new System.IO.StreamReader(FilePath);
                                XMLContents = sr.ReadToEnd();
                                sr.Close();
                                XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                                XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                                sw = new System.IO.StreamWriter(FilePath);
                                sw.Write(XMLContents);
                                sw.Close();

                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Exception Occured while updating " + "ALNTFSMonitoringService" + " exe config file. Exception -> " + ex.Message);
                            string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                            HotFixCommon.WriteErrorToNTFS(errorXML);
                        }
                        // Logged as completed even when the inner catch has just recorded a
                        // failure.
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Method (" + System.Reflection.MethodInfo.GetCurrentMethod().Name + ") completed.");
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Exception Occured while updating " + "ALNTFSMonitoringService" + " exe config file. Exception-> " + ex.Message);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                    }
                } 

                // Web-service files. These use the multi-machine share root, not the load-balance
                // one.
                if (IsWebServiceInstalled == "1")
                {
                    // Web service files. The two service configs below fill
                    // $AL$INSTALLATIONMODE$AL$ with the mixed-case "Single" or "Multi".
                    // $AL$DEPLOYMENTMODE$AL$ elsewhere gets the upper-case "SINGLE" or "MULTI".
                    try
                    {
                        FilePath = InstallationPath + "Binaries\\DashboardService.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // IsWebServiceInstalled is already "1" inside this block, so the mode
                            // depends only on the solution flag.
                            if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$INSTALLATIONMODE$AL$", "Single");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$INSTALLATIONMODE$AL$", "Multi");
                            }
                            // The installation path keeps its trailing separator, and the assembly
                            // path is built from it.
                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);
                            // The multi-machine root is used here. On a machine with both solution
                            // and web services, the solution files and these files can hold
                            // different share roots when the two entries differ.
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // ALNotificationService mirrors DashboardService: the same mode rule,
                        // paths, media server address and multi-machine share root.
                        FilePath = InstallationPath + "Binaries\\ALNotificationService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$INSTALLATIONMODE$AL$", "Single");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$INSTALLATIONMODE$AL$", "Multi");
                            }
                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);

                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // ALBackOfficeService takes the web service address, the multi-machine
                        // root and the installation path.
                        FilePath = InstallationPath + "Binaries\\ALBackOfficeService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);

                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // Only "localhost" is replaced in the background request handler config.
                        FilePath = InstallationPath + "Binaries\\AL_DAMBackGroundRequestHandler.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                    try
                    {
                        // This file lives under MigrationBinaries rather than Binaries. It also
                        // takes the business events rule used by the solution files.
                        FilePath = InstallationPath + "MigrationBinaries\\XMPDataPoplulationUtility.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);

                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventServerPathIPAddress);
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventsServerIP);
                            }
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // PelneVan.exe.config takes the assembly path, the installation path, the
                        // media server address and the multi-machine root, with no "localhost"
                        // replacement.
                        FilePath = InstallationPath + "Binaries\\PelneVan.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // Only the web service address is filled in the migration utility config.
                        FilePath = InstallationPath + "Binaries\\AP_MigrationUtility.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // Second pass over ALServices\Web.Config. On a machine with both solution
                        // and web services, $SHAREDRIVEROOT$ and $BUSINESSEVENTSSERVERIP$ were
                        // already replaced in the solution block, so only the processor and IP
                        // tokens still change here.
                        FilePath = InstallationPath + "ALServices\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            if (IsBussinessEventsServerInstalled == "1")
                            {

                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventServerPathIPAddress);

                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventsServerIP);

                            }
                            // The web service machine always reports both processors as on the
                            // same network.
                            XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");

                            // On a web-services-only machine the solution pass did not run. This
                            // is therefore where $SHAREDRIVEROOT$ in ALServices\Web.Config is
                            // first replaced, with the multi-machine root.
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);

                            // Within ALServices\Web.Config, these two tokens are filled only by
                            // this pass. On a machine without web services they stay in the file.
                            XMLContents = XMLContents.Replace("$AL$SOLUTIONMACHINEIP$AL$", SolutionMachineIP);
                            XMLContents = XMLContents.Replace("$AL$MSOfficeProcessorIP$AL$", MSOfficeProcessor);


                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        FilePath = InstallationPath + "Binaries\\ALCleanup.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // The share choice follows the solution flag. With both components
                            // installed, the solution block has already filled this token with the
                            // load-balance root.
                            if (IsSolutionInstalled == "0")
                            {
                                // Example: web services with solution "0" take the multi-machine
                                // root. With solution "1", the solution block has already replaced
                                // the token. With a null solution flag, neither test matches and
                                // the token waits for the cataloger pass.
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);
                            }
                            else if (IsSolutionInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);
                            }
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // SecurityPolicyService, ALImportInvoiceUtility and DamVaultUserAccess
                        // each take the web service address and the multi-machine root through the
                        // same empty-or-value test.
                        FilePath = InstallationPath + "Binaries\\SecurityPolicyService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);

                            // Both branches have the same effect. Null and "" both remove the
                            // placeholder.
                            if (String.IsNullOrEmpty(SharedDriveRootForMultiMachine))
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", "");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);
                            }

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        FilePath = InstallationPath + "Binaries\\ALImportInvoiceUtility.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);

                            if (String.IsNullOrEmpty(SharedDriveRootForMultiMachine))
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", "");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);
                            }

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                    try
                    {
                        // ALReportScheduler has no "localhost" replacement. It takes the media
                        // server address, the assembly and installation paths, the multi-machine
                        // root and the MS Office processor entry.
                        FilePath = InstallationPath + "Binaries\\ALReportScheduler.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);

                            if (string.IsNullOrEmpty(SharedDriveRootForMultiMachine))
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", "");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);
                            }


                            XMLContents = XMLContents.Replace("$AL$MSOfficeProcessorIP$AL$", MSOfficeProcessor);

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                    try
                    {
                        // InDesign configuration on the web service machine points at the
                        // configured InDesign processor. On an InDesign processor machine the
                        // block near line 1941 uses the local address instead, and whichever runs
                        // first wins.
                        FilePath = InstallationPath + "Configuration\\XML\\InDesignCS3_Config.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // The untrimmed path is used here, while the router and queue manager
                            // files fill their $INSTALLATIONDIR$ with the last character removed.
                            XMLContents = XMLContents.Replace("$INSTALLATIONDIR$", InstallationPath);
                            XMLContents = XMLContents.Replace("$SANSUI_WS_IP$", InDesignMediaProcessor);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        FilePath = InstallationPath + "Binaries\\DamVaultUserAccess.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);

                            if (string.IsNullOrEmpty(SharedDriveRootForMultiMachine))
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", "");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);
                            }
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }


                // Full MediaRequestRouter.xml fill for machines running the solution or web
                // services. Cataloger-only and media-server-only machines use the other two
                // variants further down.
                if (IsSolutionInstalled == "1" || IsWebServiceInstalled == "1")
                {
                    // Router patching for solution or web service machines. Two queue nodes are
                    // edited through the DOM first, then the saved file is patched as text.
                    try
                    {
                        XmlDocument MediaProcessorConfigDocument = null;

                        FilePath = HotFixCommon.GetInstallationDir() + "Configuration\\XML\\MediaRequestRouter.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            MediaProcessorConfigDocument = new XmlDocument();
                            // Load parses the whole file. Malformed XML throws, and the catch
                            // skips this file before either the DOM pass or the text pass has
                            // written anything.
                            MediaProcessorConfigDocument.Load(FilePath);

                            // The queue nodes are edited through the DOM and saved before the same
                            // file is reopened as text. The text pass below therefore sees the
                            // already-filled UNDELIVEREDQPATH. SelectSingleNode returns null when
                            // the node is missing, and the resulting exception skips the whole
                            // file through the catch.
                            MediaProcessorConfigDocument.SelectSingleNode("MEDIAPROCESSORS/UNDELIVEREDQPATH").InnerText = "FormatName:DIRECT=TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\UndeliveredQ";
                            // Only the text of MEDIAOUTPUTQPATH is patched here. All other
                            // "$LOCALMACHINEIP$" occurrences are handled by the textual pass after
                            // the save.
                            XMLContents = MediaProcessorConfigDocument.SelectSingleNode("MEDIAPROCESSORS/MEDIAOUTPUTQPATH").InnerText;
                            // Each $LOCALMACHINEIP$ in the MEDIAOUTPUTQPATH text becomes the local
                            // IPv4 address before the node is written back, so the text pass later
                            // finds none there.
                            XMLContents = XMLContents.Replace("$LOCALMACHINEIP$", BusinessEventServerPathIPAddress);
                            // Writes the patched text back into MEDIAOUTPUTQPATH. UNDELIVEREDQPATH
                            // was set outright just before, with no token involved.
                            MediaProcessorConfigDocument.SelectSingleNode("MEDIAPROCESSORS/MEDIAOUTPUTQPATH").InnerText = XMLContents;
                            MediaProcessorConfigDocument.Save(FilePath);

                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // The raw "WebServices" entry is used here, not WSVirtualIP. So even
                            // in a load-balanced layout this file points at the web service
                            // machine's own address.
                            XMLContents = XMLContents.Replace("$WSMACHINEIP$", HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/WebServices"));
                            // Fills each remaining $LOCALMACHINEIP$ in the file. The protocol
                            // tokens such as $LOCALMACHINEIP_PROTOCOL$ are not touched, because
                            // the closing "$" makes $LOCALMACHINEIP$ a different string.
                            XMLContents = XMLContents.Replace("$LOCALMACHINEIP$", BusinessEventServerPathIPAddress);
                            // Example: a WebServices entry that is a literal IPv4 or IPv6 address
                            // gives TCP. A host name such as "ws01", or a missing entry, gives OS,
                            // because TryParse returns false for null. This one test decides both
                            // the web service protocol token and the local protocol token.
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/WebServices"), out IPAddressParameter))
                            {
                                XMLContents = XMLContents.Replace("$WSMACHINEIP_PROTOCOL$", "OS");
                                XMLContents = XMLContents.Replace("$LOCALMACHINEIP_PROTOCOL$", "OS");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$WSMACHINEIP_PROTOCOL$", "TCP");
                                XMLContents = XMLContents.Replace("$LOCALMACHINEIP_PROTOCOL$", "TCP");
                            }
                            // The Illustrator, InDesign and FLV machine tokens take the configured
                            // entries as written, host names included.
                            XMLContents = XMLContents.Replace("$WS_ILLUSTRATOR_MACHINEIP$", IllustratorMediaProcessor);
                            XMLContents = XMLContents.Replace("$WS_INDESIGN_MACHINEIP$", InDesignMediaProcessor);
                            XMLContents = XMLContents.Replace("$WS_FLVGENERATOR_MACHINEIP$", FLVGeneratorMediaProcessor);
                            // $MEDIASERVERIP$ here is a different token from $AL$MEDIASERVERIP$AL$
                            // in the other files, but it takes the same entry.
                            XMLContents = XMLContents.Replace("$MEDIASERVERIP$", MediaServerMachineIPAddress);


                            // The media server protocol follows the same OS-or-TCP rule. The next
                            // four tests apply it to the Illustrator, InDesign, FLVGenerator and
                            // Solutions entries.
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/MediaServer"), out IPAddressParameter))
                            {
                                XMLContents = XMLContents.Replace("$MEDIASERVERIP_PROTOCOL$", "OS");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$MEDIASERVERIP_PROTOCOL$", "TCP");
                            }
                            // The Illustrator protocol token carries the MP_ prefix, while its
                            // machine token carries WS_. Both come from the same Illustrator
                            // entry.
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/Illustrator"), out IPAddressParameter))
                            {
                                XMLContents = XMLContents.Replace("$MP_ILLUSTRATOR_MACHINEIP_PROTOCOL$", "OS");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$MP_ILLUSTRATOR_MACHINEIP_PROTOCOL$", "TCP");
                            }

                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/InDesign"), out IPAddressParameter))
                            {
                                XMLContents = XMLContents.Replace("$MP_INDESIGN_MACHINEIP_PROTOCOL$", "OS");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$MP_INDESIGN_MACHINEIP_PROTOCOL$", "TCP");
                            }

                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/FLVGenerator"), out IPAddressParameter))
                            {
                                XMLContents = XMLContents.Replace("$MP_FLVGENERATOR_MACHINEIP_PROTOCOL$", "OS");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$MP_FLVGENERATOR_MACHINEIP_PROTOCOL$", "TCP");
                            }

                            // Same trailing-separator trim as elsewhere: "D:\App\" is written as
                            // "D:\App".
                            XMLContents = XMLContents.Replace("$INSTALLATIONDIR$", InstallationPath.Substring(0, InstallationPath.Length - 1));
                            // The Illustrator queue path has no local fallback, unlike the three
                            // queue paths below. Example: entry "mp01" gives "TCP:mp01\Private$\".
                            // A missing entry gives "TCP:\Private$\".
                            XMLContents = XMLContents.Replace("$MP_ILLUSTRATOR_QPATH$", "TCP:" + IllustratorMediaProcessor + "\\Private$\\");
                            XMLContents = XMLContents.Replace("$SOLUTIONMACHINEIP$", SolutionMachineIP);
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/Solutions"), out IPAddressParameter))
                            {
                                XMLContents = XMLContents.Replace("$SOLUTIONMACHINEIP_PROTOCOL$", "OS");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$SOLUTIONMACHINEIP_PROTOCOL$", "TCP");
                            }


                            // When the configured media generator is not a literal IP, its queue
                            // path falls back to this machine's own IPv4 address, not to the
                            // configured name.
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/MediaGenerator"), out IPAddressParameter))
                            {
                                // Example: a MediaGenerator entry "mp02" does not parse, so the
                                // path becomes "TCP:" followed by the local IPv4 address and
                                // "\Private$\". An entry that parses is used as written.
                                XMLContents = XMLContents.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + MediaGeneratorMediaProcessor + "\\Private$\\");
                            }

                            // Same fallback as for the media generator: a non-IP MSOfficeProcessor
                            // entry routes to the local machine.
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/MSOfficeProcessor"), out IPAddressParameter))
                            {
                                XMLContents = XMLContents.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + MSOfficeProcessor + "\\Private$\\");
                            }

                            // Same fallback again for the FLV generator queue path.
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/FLVGenerator"), out IPAddressParameter))
                            {
                                // In this variant a host-name FLV entry falls back to the local
                                // address. The cataloger variant further down writes the
                                // configured name in both of its branches.
                                XMLContents = XMLContents.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + FLVGeneratorMediaProcessor + "\\Private$\\");
                            }
                            // The text result overwrites the file the DOM step saved moments
                            // before.
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
				 }
                //Update file : %Installationdir%/Binaries/PluginService.exe.config
                if (IsWebServiceInstalled == "1" || IsMediaServerInstalled == "1")
                {
                    // PluginService is patched on web service or media server machines. The values
                    // in its else branches come from the backup of this same file.
                    try
                    {
                        FilePath = InstallationPath + "Binaries\\PluginService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            // Installed web services or a local image processor means "TRUE".
                            // Otherwise the previous value is recovered from the backup of this
                            // same file.
                            if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                            {
                                // Example: a media server without web services but with a local
                                // image processor writes TRUE. With neither, the backup's
                                // IMAGEPROCESSOR_ISONSAMENETWORK value is copied in as found.
                                XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value"));
                            }
                            if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='MSOFFICEPROCESSOR_ISONSAMENETWORK']", "value"));
                            }
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    // The media server needs the queue-based answers from the backup
                    // MediaRequestRouter.xml, since these files take no value from their own
                    // backups.
                    if (IsMediaServerInstalled == "1")
                    {
                        // Processor types looked up in the backup router. Each must match the TYPE
                        // attribute of an APPLICATION node under the DAM processor entry.
                        string[] MediaProcessors = { "IMAGEPROCESSOR", "MSOFFICEPROCESSOR" };
                        // Passed by ref and replaced inside the callee, so the table created here
                        // is discarded by the call.
                        Hashtable MediaProcessorOnSameNetwork = new Hashtable();
                        // Computed only when the media server is installed, because only the two
                        // files in this block use the map.
                        IsMediaProcessorOnSameNetwork(MediaProcessors, ref MediaProcessorOnSameNetwork);
                        try
                        {
                            // First AL_MSMQManagerService pass, on media servers. Another block
                            // opens the same file again on any machine with a server component.
                            FilePath = InstallationPath + "Binaries\\AL_MSMQManagerService.exe.config";
                            if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                            {
                                sr = new System.IO.StreamReader(FilePath);
                                XMLContents = sr.ReadToEnd();
                                sr.Close();
                                // The virtual IP replaces "localhost" here without a web services
                                // test. The media services web config below keeps "localhost" on a
                                // standalone media server.
                                XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                                XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                                if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    // The value comes from the backup MediaRequestRouter.xml. If
                                    // the image processor had no recognised queue format there,
                                    // this is null and the placeholder is simply removed.
                                    XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", (string)MediaProcessorOnSameNetwork["IMAGEPROCESSOR"]);
                                }
                                if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    // Example: a backup queue path containing
                                    // "FormatName:DIRECT=HTTP:" gives FALSE here. A missing backup
                                    // file gives TRUE through the callee's catch.
                                    XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", (string)MediaProcessorOnSameNetwork["MSOFFICEPROCESSOR"]);
                                }
                                sw = new System.IO.StreamWriter(FilePath);
                                sw.Write(XMLContents);
                                sw.Close();

                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                                Console.WriteLine("Updated file " + FilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                            string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                            HotFixCommon.WriteErrorToNTFS(errorXML);
                            Console.WriteLine("\n Unable to update file " + FilePath);
                        }

                        try
                        {
                            // Windows paths ignore case, so "Web.config" here and "Web.Config" in
                            // the media server block below name the same file, which is patched
                            // twice.
                            FilePath = InstallationPath + "ALMediaServices\\Web.config";
                            if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                            {
                                sr = new System.IO.StreamReader(FilePath);
                                XMLContents = sr.ReadToEnd();
                                sr.Close();
                                // "localhost" is kept on a standalone media server. Only when web
                                // services run here is it pointed at the virtual IP.
                                if (IsWebServiceInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                                }
                                XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                                if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", (string)MediaProcessorOnSameNetwork["IMAGEPROCESSOR"]);
                                }
                                if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", (string)MediaProcessorOnSameNetwork["MSOFFICEPROCESSOR"]);
                                }
                                sw = new System.IO.StreamWriter(FilePath);
                                sw.Write(XMLContents);
                                sw.Close();

                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                                Console.WriteLine("Updated file " + FilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                            string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                            HotFixCommon.WriteErrorToNTFS(errorXML);
                            Console.WriteLine("\n Unable to update file " + FilePath);
                        }
                    }
                }

                // Cataloger machine files. The registry value read next decides which cataloger
                // address they receive.
                if (IsCatalogerInstalled == "1")
                {
                    // Mode "1" marks the primary cataloger and selects the Cataloger address. Any
                    // other value, including null, selects SecondaryCataloger.
                    HotFixCommon.ReadWelbezaRegistry("IsPrimaryCataloger", ref Mode);
                    try
                    {
                        FilePath = InstallationPath + "Binaries\\FileWatcher.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            // The same Mode value is tested again for Cataloger.exe.Config below.
                            // The registry is read once for both files.
                            if (Mode == "1")
                                XMLContents = XMLContents.Replace("$AL$CatalogerMachineIP$AL$", CatalogerMachineIPAddress);
                            else
                                XMLContents = XMLContents.Replace("$AL$CatalogerMachineIP$AL$", SecondaryCataloger);

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // Cataloger.exe.Config receives the deployment mode, four same-network
                        // flags, a cataloger address and the FLV flag. Later blocks read its
                        // backup copy for the same flags.
                        FilePath = InstallationPath + "Binaries\\Cataloger.exe.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");

                            //Condition added to resolve multiple cataloger issue                            
                            if (IsSolutionInstalled == "1" && IsCatalogerInstalled == "1" && IsWebServiceInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");

                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");
                            }
                            // ISMEDIAPROCESSORONSAMENETWORK follows the Illustrator flag, not a
                            // general media processor flag.
                            if (IsWebServiceInstalled == "1" || IsIllustratorMediaProcessorInstalled == "1")
                            {
                                // Example: a cataloger with a local Illustrator processor writes
                                // TRUE. Without that processor or web services, the backup's
                                // ISMEDIAPROCESSORONSAMENETWORK value is copied in as found.
                                XMLContents = XMLContents.Replace("$AL$ISMEDIAPROCESSORONSAMENETWORK$AL$", "TRUE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$ISMEDIAPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='ISMEDIAPROCESSORONSAMENETWORK']", "value"));
                            }
                            if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value"));
                            }
                            if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='MSOFFICEPROCESSOR_ISONSAMENETWORK']", "value"));
                            }
                            // The Illustrator flag uses the same test as
                            // ISMEDIAPROCESSORONSAMENETWORK but reads ILLUSTRATOR_ISONSAMENETWORK
                            // from the backup.
                            if (IsWebServiceInstalled == "1" || IsIllustratorMediaProcessorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$ILLUSTRATOR_PROCESSORONSAMENETWORK$AL$", "TRUE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$ILLUSTRATOR_PROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='ILLUSTRATOR_ISONSAMENETWORK']", "value"));
                            }
                            if (Mode == "1")
                                XMLContents = XMLContents.Replace("$AL$CatalogerMachineIP$AL$", CatalogerMachineIPAddress);
                            else
                                XMLContents = XMLContents.Replace("$AL$CatalogerMachineIP$AL$", SecondaryCataloger);

                            // The FLV flag depends on the local FLV generator alone. Unlike the
                            // four flags above, the web services flag does not force TRUE.
                            if (IsFLVGeneratorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", "TRUE");
                            }
                            else
                            {
                                // An empty backup value falls back to "TRUE", unlike the other
                                // flags here, which copy the backup value as is, even when empty.
                                string flvgeneratorOnSameNetworkValue = HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='FLVGENERATOR_ISONSAMENETWORK']", "value");
                                if (!(string.IsNullOrEmpty(flvgeneratorOnSameNetworkValue)))
                                {
                                    XMLContents = XMLContents.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", flvgeneratorOnSameNetworkValue);
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", "TRUE");
                                }
                            }
                            

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                    try
                    {
                        FilePath = InstallationPath + "Binaries\\ALCleanup.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // Clears the share placeholder only on a cataloger with neither
                            // solution nor web services. Otherwise an earlier block has already
                            // filled it.
                            if (IsSolutionInstalled == "0" && IsWebServiceInstalled == "0")
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", "");
                            }
                            // After an earlier ALCleanup pass this finds no "localhost" left.
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        FilePath = InstallationPath + "ALServices\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // Any share placeholder still left in ALServices\Web.Config on a
                            // cataloger machine is removed unconditionally.
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", "");
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // CatalogerPlugins.xml needs only the installation directory, with its
                        // trailing separator kept.
                        FilePath = InstallationPath + "Binaries\\CatalogerPlugins.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("$AL$INSTALATIONDIR$AL$", InstallationPath);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }
                if (IsMediaServerInstalled == "1")
                {
                    try
                    {
                        // Second pass over the media services web config. $AL$WEBSERVICEIP$AL$
                        // gets WSVirtualIP even on a standalone media server, which kept its
                        // "localhost" text in the first pass.
                        FilePath = InstallationPath + "ALMediaServices\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            XMLContents = XMLContents.Replace("$AL$WEBSERVICEIP$AL$", WSVirtualIP);

                            // A standalone media server keeps its previous share root, read from
                            // the backup of this same file.
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='SHAREDDRIVEROOT']", "value"));

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }

                // AL_MSMQManagerService.exe.config is patched on any machine with a server
                // component. On a media server, the block near line 1246 has already filled the
                // processor flags, so the Cataloger-based values here only reach a file that still
                // has them.
                if (IsWebServiceInstalled == "1" || IsIllustratorMediaProcessorInstalled == "1" || IsIndesignMediaProcessorInstalled == "1" || IsFLVGeneratorInstalled == "1" || IsCatalogerInstalled == "1" || IsSolutionInstalled == "1" || IsMediaServerInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                {
                    // Second AL_MSMQManagerService pass. The business events and media streaming
                    // flags are not in this list, so a machine with only those components skips
                    // it.
                    try
                    {
                        FilePath = InstallationPath + "Binaries\\AL_MSMQManagerService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("localhost", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            // Unlike the other DEPLOYMENTMODE tests, the cataloger flag is not
                            // part of this condition.
                            if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");
                            }
                            // The installation path and the media server address were not replaced
                            // in the media server pass, so this pass fills them on media servers
                            // too.
                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);
                            // The business events address follows the same local-or-configured
                            // rule as the solution files.
                            if (IsBussinessEventsServerInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventServerPathIPAddress);
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventsServerIP);
                            }

                            // The share root comes from this file's backup rather than from the
                            // migration configuration, so it matches what the previous
                            // installation had in this file.
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", HotFixCommon.getValueFromBackupFile(FilePath, @"configuration/appSettings/add [@key='SHAREDDRIVEROOT']", "value"));
                            XMLContents = XMLContents.Replace("$AL$MSOfficeProcessorIP$AL$", MSOfficeProcessor);

                            // The five flag tokens are filled here only on a cataloger machine.
                            // Elsewhere they stay in the file, except the two that the media
                            // server pass may already have replaced.
                            if (IsCatalogerInstalled == "1")
                            {
                                // The flag values come from the backup Cataloger.exe.Config,
                                // because the installed one was already filled in the cataloger
                                // block.
                                string sFilePath = InstallationPath + "Binaries\\Cataloger.exe.Config";
                                if (IsWebServiceInstalled == "1" || IsIllustratorMediaProcessorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$ISMEDIAPROCESSORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$AL$ISMEDIAPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sFilePath, @"configuration/appSettings/add [@key='ISMEDIAPROCESSORONSAMENETWORK']", "value"));
                                }
                                if (IsWebServiceInstalled == "1" || IsImageProcessorMediaPRocessorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$AL$IMAGEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sFilePath, @"configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value"));
                                }
                                if (IsWebServiceInstalled == "1" || IsMSOfficeProcessorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$AL$MSOFFICEPROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sFilePath, @"configuration/appSettings/add [@key='MSOFFICEPROCESSOR_ISONSAMENETWORK']", "value"));
                                }
                                if (IsWebServiceInstalled == "1" || IsIllustratorMediaProcessorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$ILLUSTRATOR_PROCESSORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$AL$ILLUSTRATOR_PROCESSORONSAMENETWORK$AL$", HotFixCommon.getValueFromBackupFile(sFilePath, @"configuration/appSettings/add [@key='ILLUSTRATOR_ISONSAMENETWORK']", "value"));
                                }
                                if (IsFLVGeneratorInstalled == "1")
                                {
                                    XMLContents = XMLContents.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", "TRUE");
                                }
                                else
                                {
                                    string flvgeneratorOnSameNetworkValue = HotFixCommon.getValueFromBackupFile(sFilePath, @"configuration/appSettings/add [@key='FLVGENERATOR_ISONSAMENETWORK']", "value");
                                    if (!(string.IsNullOrEmpty(flvgeneratorOnSameNetworkValue)))
                                    {
                                        XMLContents = XMLContents.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", flvgeneratorOnSameNetworkValue);
                                    }
                                    else
                                    {
                                        XMLContents = XMLContents.Replace("$AL$FLVGENERATORONSAMENETWORK$AL$", "TRUE");
                                    }
                                }
                            }

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }

                // Cataloger without web services. Queue paths are chosen per processor type: local
                // TCP when the processor is installed here, otherwise TCP or HTTP according to the
                // cataloger backup.
                if (IsCatalogerInstalled == "1" && IsWebServiceInstalled == "0")
                {
                    // DOM step, then text pass, as in the web service variant. Here, though, the
                    // queue paths depend on which processors run locally and on the flags in the
                    // backup Cataloger.exe.Config.
                    try
                    {
                        XmlDocument MediaProcessorConfigDocument = null;

                        // On a machine with solution and cataloger but web services "0", the
                        // solution variant has already filled this file. There only
                        // UNDELIVEREDQPATH is set again, to the same value, and the text
                        // replacements here find no tokens left.
                        FilePath = HotFixCommon.GetInstallationDir() + "Configuration\\XML\\MediaRequestRouter.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            MediaProcessorConfigDocument = new XmlDocument();

                            MediaProcessorConfigDocument.Load(FilePath);

                            // Same DOM-then-text sequence as the web service variant. The
                            // UNDELIVEREDQPATH node must exist, or the file is skipped through the
                            // catch.
                            MediaProcessorConfigDocument.SelectSingleNode("MEDIAPROCESSORS/UNDELIVEREDQPATH").InnerText = "FormatName:DIRECT=TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\UndeliveredQ";
                            // Saved at once, so the text read next includes the new
                            // UNDELIVEREDQPATH. The XmlDocument is not used after this.
                            MediaProcessorConfigDocument.Save(FilePath);

                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            if (IsIllustratorMediaProcessorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$MP_ILLUSTRATOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                            }
                            else
                            {
                                // The "same network" answer comes from the backup cataloger
                                // configuration, because the installed one has already had its
                                // placeholders overwritten earlier in this method.
                                string isMediaProcessorOnSameNetwork = HotFixCommon.getValueFromBackupFile(InstallationPath + "Binaries\\Cataloger.exe.Config", @"configuration/appSettings/add [@key='ISMEDIAPROCESSORONSAMENETWORK']", "value");
                                // ToUpper makes the test case-insensitive, so "True" or "true"
                                // count too. A null or empty backup value falls to the HTTP branch
                                // for this processor, whereas the FLV test further down treats
                                // empty as TRUE.
                                if (!string.IsNullOrEmpty(isMediaProcessorOnSameNetwork) && isMediaProcessorOnSameNetwork.ToUpper() == "TRUE")
                                {
                                    // Example: with the backup saying TRUE, a literal address
                                    // entry gives "TCP:" plus that address and "\Private$\". A
                                    // host-name entry falls back to the local IPv4 address.
                                    if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/Illustrator"), out IPAddressParameter))
                                    {
                                        XMLContents = XMLContents.Replace("$MP_ILLUSTRATOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                                    }
                                    else
                                    {
                                        XMLContents = XMLContents.Replace("$MP_ILLUSTRATOR_QPATH$", "TCP:" + IllustratorMediaProcessor + "\\Private$\\");
                                    }
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$MP_ILLUSTRATOR_QPATH$", "HTTP://" + IllustratorMediaProcessor + "/msmq/Private$/");
                                }
                            }

                            if (IsImageProcessorMediaPRocessorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                            }
                            else
                            {
                                string isMediaProcessorOnSameNetwork = null;
                                isMediaProcessorOnSameNetwork = HotFixCommon.getValueFromBackupFile(InstallationPath + "Binaries\\Cataloger.exe.Config", @"configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value");
                                if (!string.IsNullOrEmpty(isMediaProcessorOnSameNetwork) && isMediaProcessorOnSameNetwork.ToUpper() == "TRUE")
                                {
                                    if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/MediaGenerator"), out IPAddressParameter))
                                    {
                                        XMLContents = XMLContents.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                                    }
                                    else
                                    {
                                        XMLContents = XMLContents.Replace("$MP_MEDIAGENERATOR_QPATH$", "TCP:" + MediaGeneratorMediaProcessor + "\\Private$\\");
                                    }
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$MP_MEDIAGENERATOR_QPATH$", "HTTP://" + MediaGeneratorMediaProcessor + "/msmq/Private$/");
                                }
                            }
                            // The FLV machine token is filled as written. Its protocol is OS for a
                            // host name or a missing entry, and TCP for a literal address.
                            XMLContents = XMLContents.Replace("$WS_FLVGENERATOR_MACHINEIP$", FLVGeneratorMediaProcessor);
                            if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/FLVGenerator"), out IPAddressParameter))
                            {
                                XMLContents = XMLContents.Replace("$MP_FLVGENERATOR_MACHINEIP_PROTOCOL$", "OS");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$MP_FLVGENERATOR_MACHINEIP_PROTOCOL$", "TCP");
                            }
                            if (IsFLVGeneratorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                            }
                            else
                            {
                                string isMediaProcessorOnSameNetwork = null;
                                // The FLV decision reads the IMAGEPROCESSOR_ISONSAMENETWORK key
                                // from the cataloger backup, not an FLV-specific key.
                                isMediaProcessorOnSameNetwork = HotFixCommon.getValueFromBackupFile(InstallationPath + "Binaries\\Cataloger.exe.Config", @"configuration/appSettings/add [@key='IMAGEPROCESSOR_ISONSAMENETWORK']", "value");
                                // An absent or empty backup value counts as "TRUE". The HTTP form
                                // below is therefore only written when the backup explicitly holds
                                // something other than TRUE.
                                if (string.IsNullOrEmpty(isMediaProcessorOnSameNetwork))
                                    isMediaProcessorOnSameNetwork = "TRUE";

                                if (!string.IsNullOrEmpty(isMediaProcessorOnSameNetwork) && isMediaProcessorOnSameNetwork.ToUpper() == "TRUE")
                                {
                                    // Both branches write the same TCP path, so here the
                                    // IP/host-name test does not change the result.
                                    if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/FLVGenerator"), out IPAddressParameter))
                                    {
                                        XMLContents = XMLContents.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + FLVGeneratorMediaProcessor + "\\Private$\\");
                                    }
                                    else
                                    {
                                        XMLContents = XMLContents.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "TCP:" + FLVGeneratorMediaProcessor + "\\Private$\\");
                                    }
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$MP_FLVGENERATORPROCESSOR_QPATH$", "HTTP://" + FLVGeneratorMediaProcessor + "/msmq/Private$/");
                                }
                            }
                            // The MS Office queue path follows the same local, TCP or HTTP choice,
                            // using the MSOFFICEPROCESSOR_ISONSAMENETWORK key from the cataloger
                            // backup.
                            if (IsMSOfficeProcessorInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                            }
                            else
                            {
                                string isMediaProcessorOnSameNetwork = null;
                                isMediaProcessorOnSameNetwork = HotFixCommon.getValueFromBackupFile(InstallationPath + "Binaries\\Cataloger.exe.Config", @"configuration/appSettings/add [@key='MSOFFICEPROCESSOR_ISONSAMENETWORK']", "value");
                                if (!string.IsNullOrEmpty(isMediaProcessorOnSameNetwork) && isMediaProcessorOnSameNetwork.ToUpper() == "TRUE")
                                {
                                    if (!IPAddress.TryParse(HotFixCommon.ReadMigrationConfiguration(@"MigrationConfiguration/DeploymentDetails/MSOfficeProcessor"), out IPAddressParameter))
                                    {
                                        XMLContents = XMLContents.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + BusinessEventServerPathIPAddress + "\\Private$\\");
                                    }
                                    else
                                    {
                                        XMLContents = XMLContents.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "TCP:" + MSOfficeProcessor + "\\Private$\\");
                                    }
                                }
                                else
                                {
                                    XMLContents = XMLContents.Replace("$MP_MSOFFICEPROCESSOR_QPATH$", "HTTP://" + MSOfficeProcessor + "/msmq/Private$/");
                                }
                            }

                            // Decides the protocol for both the web service and the local queue
                            // tokens in one place. TRUE keeps the direct TCP form, and anything
                            // else switches both to HTTP.
                            string isMediaProcessorOnSameMachineLocal = HotFixCommon.getValueFromBackupFile(InstallationPath + "Binaries\\Cataloger.exe.Config", @"configuration/appSettings/add [@key='ISMEDIAPROCESSORONSAMENETWORK']", "value");
                            if (!string.IsNullOrEmpty(isMediaProcessorOnSameMachineLocal) && isMediaProcessorOnSameMachineLocal.ToUpper() == "TRUE")
                            {
                                XMLContents = XMLContents.Replace("$WSMACHINEIP_PROTOCOL$", "TCP");
                                XMLContents = XMLContents.Replace("$LOCALMACHINEIP_PROTOCOL$", "TCP");
                            }
                            else
                            {
                                // These two replacements must run before the general
                                // "$WSMACHINEIP$" and "$LOCALMACHINEIP$" replacements further
                                // down. Those would otherwise consume the token, and the
                                // "…\Private$\" form would never be turned into the HTTP queue
                                // form "//ip/msmq/Private$/".
                                XMLContents = XMLContents.Replace("$WSMACHINEIP$\\Private$\\", "//" + BusinessEventServerPathIPAddress + "/msmq/Private$/");
                                XMLContents = XMLContents.Replace("$WSMACHINEIP_PROTOCOL$", "HTTP");
                                XMLContents = XMLContents.Replace("$LOCALMACHINEIP$\\Private$\\", "//" + BusinessEventServerPathIPAddress + "/msmq/Private$/");
                                XMLContents = XMLContents.Replace("$LOCALMACHINEIP_PROTOCOL$", "HTTP");
                            }
                            // Drops the last character, which is taken to be the trailing
                            // separator. Example: "D:\App\" becomes "D:\App". An empty
                            // installation path would make Substring throw, and the catch below
                            // records it as a failed update of this file.
                            XMLContents = XMLContents.Replace("$INSTALLATIONDIR$", InstallationPath.Substring(0, InstallationPath.Length - 1));
                            // Runs after the HTTP rewrite above, so only the tokens not followed
                            // by "\Private$\" are still left to fill here.
                            XMLContents = XMLContents.Replace("$WSMACHINEIP$", WSVirtualIP);
                            XMLContents = XMLContents.Replace("$LOCALMACHINEIP$", BusinessEventServerPathIPAddress);

                            // Written once after all replacements. A token not named above stays
                            // in the file as shipped.
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }

                // Media server alone takes its queue layout from the backup instead of filling
                // placeholders.
                if (IsMediaServerInstalled == "1" && IsWebServiceInstalled != "1" && IsCatalogerInstalled != "1")
                {
                    try
                    {
                        FilePath = HotFixCommon.GetInstallationDir() + "Configuration\\XML\\MediaRequestRouter.xml";
                        // FilePath is used here only for the dropped-file check and the log.
                        // processMediaRequestRouterXMLForMediaServer builds both the backup path
                        // and the installed path itself.
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            // Failures inside this call are rethrown and logged here as a failed
                            // update of MediaRequestRouter.xml.
                            processMediaRequestRouterXMLForMediaServer();
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }

                // Queue manager config for machines with any of these seven flags. The image
                // processor and MS Office processor flags, which open the second
                // AL_MSMQManagerService block, are not in this list.
                if (IsWebServiceInstalled == "1" || IsIllustratorMediaProcessorInstalled == "1" || IsIndesignMediaProcessorInstalled == "1" || IsFLVGeneratorInstalled == "1" || IsCatalogerInstalled == "1" || IsSolutionInstalled == "1" || IsMediaServerInstalled == "1")
                {
                    try
                    {
                        // GetBasePath again, like the first Welbeza.xml step. The share copies
                        // read this file from InstallationPath.
                        FilePath = HotFixCommon.GetBasePath() + "Configuration\\XML\\Welbeza Queue Manager Config.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            // Example: "D:\App\" becomes "D:\App". An empty InstallationPath makes
                            // Substring throw, and the catch logs this file as not updated.
                            XMLContents = XMLContents.Replace("$INSTALLATIONDIR$", InstallationPath.Substring(0, InstallationPath.Length - 1));
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }

                // ALServices pass for web service, cataloger or media server machines.
                // Solution-only machines skip it, and on them the session token was emptied in the
                // solution pass.
                if (IsWebServiceInstalled == "1" || IsCatalogerInstalled == "1" || IsMediaServerInstalled == "1")
                {
                    try
                    {
                        FilePath = InstallationPath + "ALServices\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                            // 3600000 milliseconds is one hour.
                            XMLContents = XMLContents.Replace("$AL$DEFAULTPATH$AL$", "C:\\Temp");
                            XMLContents = XMLContents.Replace("$AL$MEDIAPROCESSINGTIMEOUT$AL$", "3600000");
                            XMLContents = XMLContents.Replace("$AL$UPLOADASSEMBLYNAME$AL$", InstallationPath + "Binaries\\ALCommonExtension.dll");
                            // Same three-flag SINGLE rule as ReplicationAgent and
                            // Cataloger.exe.Config.
                            if (IsSolutionInstalled == "1" && IsCatalogerInstalled == "1" && IsWebServiceInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "SINGLE");
                            }
                            else
                            {
                                XMLContents = XMLContents.Replace("$AL$DEPLOYMENTMODE$AL$", "MULTI");
                            }
                            XMLContents = XMLContents.Replace("$AL$MEDIASERVERIP$AL$", MediaServerMachineIPAddress);
                            //Condition added to resolve multiple cataloger issue
                            if (IsWebServiceInstalled == "1")
                            {
                                // Web services get the SessionValidation HTTP module inserted as
                                // raw XML text.
                                XMLContents = XMLContents.Replace("$AL$SESSIONVALIDATION$AL$", "<httpModules><add name=\"SessionValidation\" type=\"SessionValidation.SessionValidation, SessionValidation\" /></httpModules>");
                            }
                            else
                            {
                                // A single space, not "", so the element position keeps a
                                // whitespace text node. On solution-only machines the placeholder
                                // was already emptied near line 450.
                                XMLContents = XMLContents.Replace("$AL$SESSIONVALIDATION$AL$", " ");
                            }

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }


                if (IsIndesignMediaProcessorInstalled == "1")
                {
                    try
                    {
                        FilePath = InstallationPath + "Configuration\\XML\\InDesignCS3_Config.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // Untrimmed installation directory, as in the web service pass over
                            // this file.
                            XMLContents = XMLContents.Replace("$INSTALLATIONDIR$", InstallationPath);
                            // An InDesign processor machine points the SANSUI address at itself.
                            XMLContents = XMLContents.Replace("$SANSUI_WS_IP$", BusinessEventServerPathIPAddress);

                            // The server path is restored from the backup only when no share root
                            // of either kind is configured. Otherwise the placeholder is written
                            // back unchanged.
                            if (String.IsNullOrEmpty(SharedDriveRootForLoadBalance) && String.IsNullOrEmpty(SharedDriveRootForMultiMachine))
                            {
                                // The attribute argument is null here, unlike the other backup
                                // lookups, which name an attribute such as "value".
                                XMLContents = XMLContents.Replace("$INDESIGNSERVERPATH$", HotFixCommon.getValueFromBackupFile(FilePath, "INDESIGNCS3/SERVERCONFIGURATION/SERVERPATH", null));
                            }

                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }
                // Business events server files: its own service config and one more pass over
                // ALServices\Web.Config.
                if (IsBussinessEventsServerInstalled == "1")
                {
                    try
                    {
                        FilePath = InstallationPath + "Binaries\\BusinessEventsService.exe.config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            XMLContents = XMLContents.Replace("$INSTALLATIONDIR$", InstallationPath);
                            // The load-balance root is used even where only the multi-machine root
                            // is configured. With no load-balance entry the token is removed.
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);

                            XMLContents = XMLContents.Replace("$WSMACHINEIP$", WSVirtualIP);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }

                    try
                    {
                        // On a web services machine the session token was already replaced in the
                        // earlier ALServices pass, so the module insert in this pass changes
                        // nothing there.
                        FilePath = InstallationPath + "ALServices\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();

                            XMLContents = XMLContents.Replace("$INSTALLATIONDIR$", InstallationPath);
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);

                            // On a business events server the session module and this machine's
                            // address are written into ALServices\Web.Config, if those tokens are
                            // still present.
                            XMLContents = XMLContents.Replace("$AL$SESSIONVALIDATION$AL$", "<httpModules><add name=\"SessionValidation\" type=\"SessionValidation.SessionValidation, SessionValidation\" /></httpModules>");
                            XMLContents = XMLContents.Replace("$AL$ALINSTALLATIONPATH$AL$", InstallationPath);
                            // On a solution or web services machine this token was already
                            // replaced in an earlier pass, so this line changes nothing there.
                            XMLContents = XMLContents.Replace("$BUSINESSEVENTSSERVERIP$", BusinessEventServerPathIPAddress);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }

                if (IsIllustratorMediaProcessorInstalled == "1")
                {
                    try
                    {
                        string receivedFileName = null;
                        FileInfo varFileinfo = null;
                        string IllustratorCS3Path = "";
                        string IllustratorCS4Path = "";

                        // Two dropped interop copies in versioned subfolders of Binaries. The
                        // registered version decides which one becomes
                        // Binaries\Interop.Illustrator.dll.
                        IllustratorCS3Path = InstallationPath + "Binaries\\Illustrator CS3\\Interop.Illustrator.dll";
                        IllustratorCS4Path = InstallationPath + "Binaries\\Illustrator CS4\\Interop.Illustrator.dll";

                        // Runs only if at least one versioned interop assembly was dropped. The
                        // registered Illustrator version picks which copy becomes
                        // Binaries\Interop.Illustrator.dll.
                        if (HotFixCommon.IsFileDroppedByInstaller(IllustratorCS3Path) || HotFixCommon.IsFileDroppedByInstaller(IllustratorCS4Path))
                        {
                            // The value name passed is empty. If receivedFileName is still null or
                            // empty afterwards, neither copy runs.
                            HotFixCommon.ReadNonMirarexRegistry(@"SOFTWARE\Classes\Adobe.Illustrator\CurVer", @"", ref receivedFileName);
                            if (!string.IsNullOrEmpty(receivedFileName))
                            {
                                // "Adobe.Illustrator.13" selects the copy from the "Illustrator
                                // CS3" folder, and ".14" the one from "Illustrator CS4". Any other
                                // version copies nothing.
                                if (receivedFileName == "Adobe.Illustrator.13")
                                {
                                    try
                                    {
                                        if (File.Exists(InstallationPath + "Binaries\\Interop.Illustrator.dll"))
                                        {
                                            // File.Copy with overwrite fails on a read-only
                                            // target, so the attribute is cleared first.
                                            varFileinfo = new FileInfo(InstallationPath + "Binaries\\Interop.Illustrator.dll");
                                            varFileinfo.IsReadOnly = false;
                                        }

                                        // The third argument allows an existing
                                        // Binaries\Interop.Illustrator.dll to be overwritten.
                                        File.Copy(InstallationPath + "Binaries\\Illustrator CS3\\Interop.Illustrator.dll", InstallationPath + "Binaries\\Interop.Illustrator.dll", true);
                                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied file " + InstallationPath + "Binaries\\Illustrator CS3\\Interop.Illustrator.dll to " + InstallationPath + "Binaries\\Interop.Illustrator.dll");
                                        // FilePath still holds the path of the last configuration
                                        // file processed, so this message names that file, not the
                                        // copied assembly.
                                        Console.WriteLine("Updated file " + FilePath);

                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed copy is logged, and the second version test
                                        // below still runs, though it cannot match the same
                                        // string.
                                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to copy file" + InstallationPath + "Binaries\\Illustrator CS3\\Interop.Illustrator.dll");
                                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                                        HotFixCommon.WriteErrorToNTFS(errorXML);
                                    }

                                }
                                // A plain if rather than else if. The two version strings differ,
                                // so at most one copy runs.
                                if (receivedFileName == "Adobe.Illustrator.14")
                                {
                                    try
                                    {
                                        if (File.Exists(InstallationPath + "Binaries\\Interop.Illustrator.dll"))
                                        {
                                            varFileinfo = new FileInfo(InstallationPath + "Binaries\\Interop.Illustrator.dll");
                                            varFileinfo.IsReadOnly = false;
                                        }

                                        File.Copy(InstallationPath + "Binaries\\Illustrator CS4\\Interop.Illustrator.dll", InstallationPath + "Binaries\\Interop.Illustrator.dll", true);
                                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied file " + InstallationPath + "Binaries\\Illustrator CS4\\Interop.Illustrator.dll to " + InstallationPath + "Binaries\\Interop.Illustrator.dll");
                                        Console.WriteLine("Updated file " + FilePath);

                                    }
                                    catch (Exception ex)
                                    {
                                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to copy file" + InstallationPath + "Binaries\\Illustrator CS4\\Interop.Illustrator.dll");
                                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                                        HotFixCommon.WriteErrorToNTFS(errorXML);
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Reached by failures outside the two copy blocks, such as the
                        // dropped-file checks or the registry read.
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to copy Interop.Illustrator.dll to binaries folder");
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                    }
                }

                //Update file : %Installationdir%/Configuration/XML/Welbeza.xml
                if ((IsWebServiceInstalled == "1" && IsSolutionInstalled == "1") || (IsWebServiceInstalled == "1" && IsSolutionInstalled == "0") || IsSolutionInstalled == "1")
                {

                    // The condition reduces to solution "1", or web services "1" with solution
                    // exactly "0". Web services with a null solution flag do not enter.
                    FilePath = InstallationPath + "Configuration\\XML\\Welbeza.xml";
                    // The dropped-file check also gates the tenant restore further down, which
                    // sits outside the inner try.
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        try
                        {
                            FilePath = InstallationPath + "Configuration\\XML\\Welbeza.xml";
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            // Only the two uniform cases set DEPLOYMENTMODE. With just one share
                            // root configured, the placeholder is written back unchanged.
                            if (String.IsNullOrEmpty(SharedDriveRootForMultiMachine) && String.IsNullOrEmpty(SharedDriveRootForLoadBalance))
                            {
                                // Example: both roots "" give "Not LoadBalance", and both roots
                                // non-empty give "LoadBalance".
                                XMLContents = XMLContents.Replace("$DEPLOYMENTMODE$", "Not LoadBalance");
                            }
                            else if (!String.IsNullOrEmpty(SharedDriveRootForMultiMachine) && !String.IsNullOrEmpty(SharedDriveRootForLoadBalance))
                            {
                                XMLContents = XMLContents.Replace("$DEPLOYMENTMODE$", "LoadBalance");
                            }

                            // Example: solution, with or without web services, takes the
                            // load-balance root. Web services with solution "0" take the
                            // multi-machine root.
                            if (IsWebServiceInstalled == "1" && IsSolutionInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);
                            }
                            else if (IsWebServiceInstalled == "0" && IsSolutionInstalled == "1")
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForLoadBalance);
                            }
                            else if (IsWebServiceInstalled == "1" && IsSolutionInstalled == "0")
                            {
                                XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", SharedDriveRootForMultiMachine);
                            }
                            // The state service placeholder takes the solutions machine's address.
                            XMLContents = XMLContents.Replace("$ASPNETSTATESERVICEIP$", ASPSessionForLoadBalance);
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                        catch (Exception ex)
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                            string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                            HotFixCommon.WriteErrorToNTFS(errorXML);
                            Console.WriteLine("\n Unable to update file " + FilePath);
                        }

                        XmlDocument backupDocument = null;
                        XmlDocument installedDocument = null;
                        XPathNodeIterator tenantIterator = null;
                        string tenantList = null;

                        //Read file from previous installation
                        FilePath = HotFixCommon.CreateBackupFolderPath() + "\\Configuration\\XML\\Welbeza.xml";
                        // The backup path inserts a separator after CreateBackupFolderPath, as the
                        // other backup reads in this class do.
                        backupDocument = new XmlDocument();
                        backupDocument.Load(FilePath);
                        // Selects the Tenant children of Welbeza/TenantList in the backup. Tenant
                        // elements elsewhere in the file are not read.
                        tenantIterator = backupDocument.CreateNavigator().Select("Welbeza/TenantList/Tenant");
                        // Starts null. C# treats null as empty in string concatenation, so the
                        // first append needs no special case, and an empty TenantList leaves the
                        // value null.
                        tenantList = null;
                        // Example: backup tenants named A and B build "<Tenant Name="A" /><Tenant
                        // Name="B" />". Only the Name attribute is carried over.
                        while (tenantIterator.MoveNext())
                        {
                            // Tenant names are inserted into markup text unescaped. A quote or '<'
                            // in a name makes the InnerXml assignment below throw, which also
                            // aborts the installer.
                            tenantList = tenantList + "<Tenant Name=\"" + tenantIterator.Current.GetAttribute("Name", "") + "\" />";
                        }

                        // An empty TenantList in the backup leaves the installed list as shipped.
                        if (!string.IsNullOrEmpty(tenantList))
                        {
                            //Auto generated Tenant list added to Welbeza.xml;
                            installedDocument = new XmlDocument();
                            // InstallationPath already ends in a separator, so this path has a
                            // doubled backslash, which Windows accepts.
                            installedDocument.Load(InstallationPath + "\\Configuration\\XML\\Welbeza.xml");
                            // Replaces the whole contents of TenantList, so any tenant entries
                            // shipped in the new file are dropped in favour of the backup list.
                            installedDocument.SelectSingleNode("Welbeza/TenantList").InnerXml = tenantList;
                            // XmlDocument.Save writes the whole document again. It includes the
                            // text changes made in the inner try above, because the document was
                            // loaded after those changes were saved.
                            installedDocument.Save(InstallationPath + "\\Configuration\\XML\\Welbeza.xml");
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Following Tenants are added in Welbeza.xml \n" + tenantList);
                            Console.WriteLine("Following Tenants are added in Welbeza.xml \n" + tenantList);
                        }
                        else
                        {
                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "No Tenants were created in previous system, hence unable to populate Tenant list.");
                            Console.WriteLine("No Tenants were created in previous system, hence unable to populate Tenant list.");
                        }
                    }

                }
				
				//Create the Dashboard & Temp folder
                if (!string.IsNullOrEmpty(SharedDriveRootForLoadBalance))
                {
                    // The share root is concatenated directly, so it must end with a separator, as
                    // in "\\\\srv\\share\\".
                    if (!Directory.Exists(SharedDriveRootForLoadBalance + "DashboardImages"))
                        Directory.CreateDirectory(SharedDriveRootForLoadBalance + "DashboardImages");


                    if (!Directory.Exists(SharedDriveRootForLoadBalance + "Configuration"))
                        Directory.CreateDirectory(SharedDriveRootForLoadBalance + "Configuration");

                    if (!Directory.Exists(SharedDriveRootForLoadBalance + "Configuration\\XML"))
                        Directory.CreateDirectory(SharedDriveRootForLoadBalance + "Configuration\\XML");

                    if (!Directory.Exists(SharedDriveRootForLoadBalance + "Temp"))
                        Directory.CreateDirectory(SharedDriveRootForLoadBalance + "Temp");

                    // The dropped-file check is made on the installed copy, so a file the
                    // installer did not report is not published to the share.
                    FilePath = InstallationPath + "Configuration\\XML\\Welbeza.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        // File.Copy overwrites a file that already exists on the share, so a
                        // rerun against the same share replaces it.
                        File.Copy(InstallationPath + "Configuration\\XML\\Welbeza.xml", SharedDriveRootForLoadBalance + "Configuration\\XML\\Welbeza.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'Welbeza.xml' to " + SharedDriveRootForLoadBalance + "Configuration\\XML\\Welbeza.xml");
                    }

                    FilePath = InstallationPath + "Configuration\\XML\\ALCleanUp.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\ALCleanUp.xml", SharedDriveRootForLoadBalance + "Configuration\\XML\\ALCleanUp.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'ALCleanUp.xml' to " + SharedDriveRootForLoadBalance + "Configuration\\XML\\ALCleanUp.xml");
                    }

                    // These copies run after every placeholder pass above, so the share receives
                    // the filled files. Moving them earlier would publish unfilled templates.
                    FilePath = InstallationPath + "Configuration\\XML\\Welbeza Queue Manager Config.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\Welbeza Queue Manager Config.xml", SharedDriveRootForLoadBalance + "Configuration\\XML\\Welbeza Queue Manager Config.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'Welbeza Queue Manager Config.xml' to " + SharedDriveRootForLoadBalance + "Configuration\\XML\\Welbeza Queue Manager Config.xml");
                    }

                    // MediaRequestRouter.xml is copied as patched on this machine, so the share
                    // receives this node's queue paths.
                    FilePath = InstallationPath + "Configuration\\XML\\MediaRequestRouter.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\MediaRequestRouter.xml", SharedDriveRootForLoadBalance + "Configuration\\XML\\MediaRequestRouter.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'MediaRequestRouter.xml' to " + SharedDriveRootForLoadBalance + "Configuration\\XML\\MediaRequestRouter.xml");
                    }

                    FilePath = InstallationPath + "Configuration\\XML\\FrameWork_Tree.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\FrameWork_Tree.xml", SharedDriveRootForLoadBalance + "Configuration\\XML\\FrameWork_Tree.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'FrameWork_Tree.xml' to " + SharedDriveRootForLoadBalance + "Configuration\\XML\\FrameWork_Tree.xml");
                    }
                }

                // The same set of files is copied to the multi-machine share, overwriting
                // existing copies as above.
                if (!string.IsNullOrEmpty(SharedDriveRootForMultiMachine))
                {
                    // The multi-machine share gets Configuration, Configuration\XML and Temp, but
                    // no DashboardImages folder.
                    if (!Directory.Exists(SharedDriveRootForMultiMachine + "Configuration"))
                        Directory.CreateDirectory(SharedDriveRootForMultiMachine + "Configuration");

                    if (!Directory.Exists(SharedDriveRootForMultiMachine + "Configuration\\XML"))
                        Directory.CreateDirectory(SharedDriveRootForMultiMachine + "Configuration\\XML");


                    //Copy the XML from the Installation directories to the shared drives
                    if (!Directory.Exists(SharedDriveRootForMultiMachine + "Temp"))
                        Directory.CreateDirectory(SharedDriveRootForMultiMachine + "Temp");

                    FilePath = InstallationPath + "Configuration\\XML\\Welbeza.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\Welbeza.xml", SharedDriveRootForMultiMachine + "Configuration\\XML\\Welbeza.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'Welbeza.xml' to " + SharedDriveRootForMultiMachine + "Configuration\\XML\\Welbeza.xml");
                    }

                    FilePath = InstallationPath + "Configuration\\XML\\ALCleanUp.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\ALCleanUp.xml", SharedDriveRootForMultiMachine + "Configuration\\XML\\ALCleanUp.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'ALCleanUp.xml' to " + SharedDriveRootForMultiMachine + "Configuration\\XML\\ALCleanUp.xml");
                    }

                    FilePath = InstallationPath + "Configuration\\XML\\Welbeza Queue Manager Config.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\Welbeza Queue Manager Config.xml", SharedDriveRootForMultiMachine + "Configuration\\XML\\Welbeza Queue Manager Config.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'Welbeza Queue Manager Config.xml' to " + SharedDriveRootForMultiMachine + "Configuration\\XML\\Welbeza Queue Manager Config.xml");
                    }

                    FilePath = InstallationPath + "Configuration\\XML\\MediaRequestRouter.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\MediaRequestRouter.xml", SharedDriveRootForMultiMachine + "Configuration\\XML\\MediaRequestRouter.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'MediaRequestRouter.xml' to " + SharedDriveRootForMultiMachine + "Configuration\\XML\\MediaRequestRouter.xml");
                    }

                    FilePath = InstallationPath + "Configuration\\XML\\FrameWork_Tree.xml";
                    if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                    {
                        File.Copy(InstallationPath + "Configuration\\XML\\FrameWork_Tree.xml", SharedDriveRootForMultiMachine + "Configuration\\XML\\FrameWork_Tree.xml", true);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Copied 'FrameWork_Tree.xml' to " + SharedDriveRootForMultiMachine + "Configuration\\XML\\FrameWork_Tree.xml");
                    }
                }


                if (string.IsNullOrEmpty(SharedDriveRootForLoadBalance))
                {
                    try
                    {
                        // Without a load-balance share, a solution-only machine keeps
                        // DashboardImages under its own installation directory.
                        if (IsSolutionInstalled == "1" && IsWebServiceInstalled == "0")
                        {
                            if (!(Directory.Exists(InstallationPath + "DashboardImages")))
                            {
                                Directory.CreateDirectory(InstallationPath + "DashboardImages");
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Created directory DashboardImages");
                                Console.WriteLine("Created directory DashboardImages");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to create directory DashboardImages");
                        Console.WriteLine("Unable to create directory DashboardImages");
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                    }
                }

                if (IsSolutionInstalled == "1")
                {
                    string WebDAVLocation = null;

                    try
                    {
                        // Checks the InstallationPath copy. Where the base path and the
                        // installation directory differ, the earlier WEBDAVLOCATION restore wrote
                        // the base-path copy instead.
                        FilePath = InstallationPath + "Configuration\\XML\\Welbeza.xml";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            // This reads the installed Welbeza.xml through the backup helper,
                            // which by this point holds the restored WEBDAVLOCATION.
                            WebDAVLocation = HotFixCommon.getValueFromBackupFile(InstallationPath + "Configuration\\XML\\Welbeza.xml", @"Welbeza/Settings/add [@name='WEBDAVLOCATION']", "value");
                            // If the lookup returns null, Directory.Exists reports false and the
                            // placeholder test passes. CreateDirectory then throws
                            // ArgumentNullException, which the catch logs with an empty directory
                            // name.
                            if (!Directory.Exists(WebDAVLocation))
                            {
                                // A value still equal to the literal placeholder means it was
                                // never filled, so no directory by that name is created.
                                if (WebDAVLocation != "$WEBDAVLOCATION$")
                                {
                                    // CreateDirectory also creates any missing parent folders of
                                    // the path.
                                    Directory.CreateDirectory(WebDAVLocation);
                                    HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Created directory " + WebDAVLocation);
                                    Console.WriteLine("Created directory " + WebDAVLocation);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to create directory " + WebDAVLocation);
                        Console.WriteLine("Unable to create directory " + WebDAVLocation);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                    }


                }

                // Media streaming never uses a share root here, so any remaining placeholder is
                // removed.
                if (IsMediaStreamingInstalled == "1")
                {
                    try
                    {
                        // Earlier passes may already have filled $SHAREDRIVEROOT$ in this file, in
                        // which case this Replace changes nothing.
                        FilePath = InstallationPath + "ALServices\\Web.Config";
                        if (HotFixCommon.IsFileDroppedByInstaller(FilePath))
                        {
                            sr = new System.IO.StreamReader(FilePath);
                            XMLContents = sr.ReadToEnd();
                            sr.Close();
                            XMLContents = XMLContents.Replace("$SHAREDRIVEROOT$", "");
                            sw = new System.IO.StreamWriter(FilePath);
                            sw.Write(XMLContents);
                            sw.Close();

                            HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Updated file " + FilePath);
                            Console.WriteLine("Updated file " + FilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Unable to update file " + FilePath);
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        Console.WriteLine("\n Unable to update file " + FilePath);
                    }
                }

                // Runs last, after all text passes. The identity element is added through the DOM,
                // and an earlier text pass writing the whole file would not know about it.
                AddImpersonationTag();

            }
            catch (Exception ex)
            {

                // GetCurrentMethod names ExecuteUpdatesForHotFix in both this message and the
                // error XML.
                HotFixCommon.WriteToGlobalLog("Exception occured while Executing " +
                    System.Reflection.MethodInfo.GetCurrentMethod().Name + ".Hence, aborting installer.");
                string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                HotFixCommon.WriteErrorToNTFS(errorXML);
                // The step log gets only the message. The exception object went to
                // PrepareErrorXML.
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);

                HotFixCommon.AbortInstaller(ex.Message);
            }
        }

        /// <summary>
        /// Copies the component flags from HotFixCommon.GetComponentsInstalled into the fields used
        /// throughout this class. Each key must match exactly, including spaces, such as
        /// "MediaServer Installed" versus "MediaStreamingInstalled". A key absent from the table
        /// makes ToString throw on null and aborts the installer.
        /// </summary>
        public void CheckForInstalledComponents()
        {
            // Table of installation flags. Values are turned into strings with ToString, so a
            // stored number 1 and a stored string "1" both compare equal to "1" later.
            Hashtable InstalledComponents = null;
            string keyList = null;
            string[] keys = null;

            try
            {
                InstalledComponents = HotFixCommon.GetComponentsInstalled();
                // Every name here also needs a matching case below. A name without one is silently
                // ignored, and its flag stays null, which every "== \"1\"" test treats as not
                // installed.
                keyList = "BusinessEventsServer Installed;" +
                    "CatalogerInstalled;" +
                    "FLVGenerator MediaProcessor Installed;" +
                    "Illustrator MediaProcessor Installed;" +
                    "ImageProcessor MediaProcessor Installed;" +
                    "InDesign MediaProcessor Installed;" +
                    "MediaServer Installed;" +
                    "MediaStreamingInstalled;" +
                    "MSOfficeProcessor MediaProcessor Installed;" +
                    "SolutionsInstalled;" +
                    "WebServicesInstalled";

                string[] delimiterArray = { ";" };
                // RemoveEmptyEntries drops any empty segment produced by a doubled or trailing ";"
                // in keyList.
                keys = keyList.Split(delimiterArray, StringSplitOptions.RemoveEmptyEntries);
                // keyList has eleven names and no trailing ";", so the split yields eleven keys
                // and RemoveEmptyEntries removes nothing here.
                for (int i = 0; i < keys.Length; i++)
                {
                    switch (keys[i])
                    {
                        case "BusinessEventsServer Installed":
                            // Example: a boxed integer 1 gives "1", while a boolean true would
                            // give "True" and fail every == "1" test.
                            IsBussinessEventsServerInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "CatalogerInstalled":
                            IsCatalogerInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "FLVGenerator MediaProcessor Installed":
                            IsFLVGeneratorInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "Illustrator MediaProcessor Installed":
                            IsIllustratorMediaProcessorInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "ImageProcessor MediaProcessor Installed":
                            IsImageProcessorMediaPRocessorInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "InDesign MediaProcessor Installed":
                            IsIndesignMediaProcessorInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "MediaServer Installed":
                            IsMediaServerInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "MediaStreamingInstalled":
                            IsMediaStreamingInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "MSOfficeProcessor MediaProcessor Installed":
                            IsMSOfficeProcessorInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "SolutionsInstalled":
                            IsSolutionInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        case "WebServicesInstalled":
                            IsWebServiceInstalled = InstalledComponents[keys[i]].ToString();
                            break;
                        // Each of the eleven names in keyList has a case above, so this default is
                        // not reached with the current list.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {

                HotFixCommon.WriteToGlobalLog("Exception occured while Executing " +
                    System.Reflection.MethodInfo.GetCurrentMethod().Name +
                    ".Hence, aborting installer. \n Exception: " + ex.Message);
                string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                HotFixCommon.WriteErrorToNTFS(errorXML);
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);
                // A failure here ends the run, because every later step depends on these flags.
                HotFixCommon.AbortInstaller(ex.Message);
            }
        }

        /// <summary>
        /// Fills MediaProcessorOnSameNetwork with "TRUE" or "FALSE" per processor type, read from
        /// the queue paths in the backup MediaRequestRouter.xml. Direct TCP or OS queues count as
        /// the same network, and HTTP queues do not.
        /// </summary>
        private void IsMediaProcessorOnSameNetwork(string[] MediaProcessors, ref Hashtable MediaProcessorOnSameNetwork)
        {
            string EngineConfigFilePath = null;
            XPathDocument xpathDoc = null;
            XPathNavigator navigator = null;
            XPathNavigator subnav = null;
            string mediaProcessorQueueValue = null;
            try
            {
                // The incoming table is replaced, so callers always get a fresh map. The ref
                // parameter is only how the new table is handed back.
                MediaProcessorOnSameNetwork = new Hashtable();
                // Example: backup folder "E:\Bk" gives
                // "E:\Bk\Configuration\XML\MediaRequestRouter.xml".
                EngineConfigFilePath = string.Format(@"{0}\Configuration\XML\MediaRequestRouter.xml", HotFixCommon.CreateBackupFolderPath());
                // XPathDocument is read-only, which is enough because this method only reads the
                // backup.
                xpathDoc = new XPathDocument(EngineConfigFilePath);
                navigator = xpathDoc.CreateNavigator();
                foreach (string mediaProcessor in MediaProcessors)
                {
                    // Guards against duplicate names in MediaProcessors, since Hashtable.Add
                    // throws on an existing key.
                    if (!MediaProcessorOnSameNetwork.ContainsKey(mediaProcessor))
                    {
                        // Example: "IMAGEPROCESSOR" selects
                        // MEDIAPROCESSORS/MEDIAPROCESSOR[@SOLUTIONNAME='DAM']/APPLICATION[@TYPE='IMAGEPROCESSOR'].
                        // Processors listed under other SOLUTIONNAME values are not considered.
                        subnav = navigator.SelectSingleNode("MEDIAPROCESSORS/MEDIAPROCESSOR[@SOLUTIONNAME='DAM']/APPLICATION[@TYPE='" + mediaProcessor + "']");
                        // With no such APPLICATION node, the processor is left out of the table
                        // rather than defaulted to TRUE as it would be after an exception.
                        if (subnav != null)
                        {
                            // The entry must have a MEDIAPROCESSORQPATH child. Without one this
                            // throws, and the catch below marks every still-unset processor as
                            // "TRUE".
                            mediaProcessorQueueValue = subnav.SelectSingleNode("MEDIAPROCESSORQPATH").Value;

                            // A queue path matching none of the three formats leaves the processor
                            // out of the table. Callers then cast null, and String.Replace with a
                            // null value deletes the placeholder instead of filling it.
                            if (mediaProcessorQueueValue.Contains("FormatName:DIRECT=TCP:"))
                            {
                                MediaProcessorOnSameNetwork.Add(mediaProcessor, "TRUE");
                            }
                            else if (mediaProcessorQueueValue.Contains("FormatName:DIRECT=OS:"))
                            {
                                MediaProcessorOnSameNetwork.Add(mediaProcessor, "TRUE");
                            }
                            else if (mediaProcessorQueueValue.Contains("FormatName:DIRECT=HTTP:"))
                            {
                                MediaProcessorOnSameNetwork.Add(mediaProcessor, "FALSE");
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
                // On any failure, such as a missing or unreadable backup file, every processor not
                // yet decided defaults to "TRUE". Entries already set before the failure are kept.
                foreach (string mediaProcessor in MediaProcessors)
                {
                    if (!MediaProcessorOnSameNetwork.ContainsKey(mediaProcessor))
                    {
                        MediaProcessorOnSameNetwork.Add(mediaProcessor, "TRUE");
                    }
                }
            }
        }

        /// <summary>
        /// Restores the installed MediaRequestRouter.xml on a standalone media server from the
        /// previous installation. It loads the backup copy and the installed copy, then copies the
        /// two queue path values and the children of each MEDIAPROCESSOR found in both. It saves
        /// the installed file. Exceptions go back to the caller's per-file catch.
        /// </summary>
        private void processMediaRequestRouterXMLForMediaServer()
        {
            XmlDocument backupSettingsDoc = null;
            XmlDocument settingsDoc = null;
            XPathNavigator backupSettingsNav = null;
            XPathNavigator settingsNav = null;
            XPathNodeIterator enumerator = null;
            XPathNavigator currentNodeInEnumeration = null;
            string backupSettingsFile = null;
            string settingsFile = null;
            string installationDir = null;
            string settingsFileALMediaServices = null;
            string installationDirFromConfigFile = null;
            string mediaProcessorName = null;

            try
            {
                //get the installation dir for Media Server
                installationDir = HotFixCommon.GetInstallationDir();
                settingsFileALMediaServices = installationDir + "ALMediaServices\\Web.Config";
                installationDirFromConfigFile = HotFixCommon.getValueFromBackupFile(settingsFileALMediaServices, "configuration/appSettings/add [@key='SHAREDDRIVEROOT']", "value");
                if (!(string.IsNullOrEmpty(installationDirFromConfigFile)))
                {
                    installationDir = installationDirFromConfigFile;
                }

                // The backup path needs a separator after CreateBackupFolderPath, while
                // GetInstallationDir already ends in one.
                backupSettingsFile = HotFixCommon.CreateBackupFolderPath() + "\\Configuration\\XML\\MediaRequestRouter.xml";
                settingsFile = HotFixCommon.GetInstallationDir() + "Configuration\\XML\\MediaRequestRouter.xml";

                backupSettingsDoc = new XmlDocument();
                settingsDoc = new XmlDocument();

                // Note which file goes where: backupSettingsDoc is loaded from the backup copy and
                // settingsDoc from the installed copy. Values flow from the backup into the
                // installed file, which is what gets saved at the end.
                backupSettingsDoc.Load(backupSettingsFile);
                settingsDoc.Load(settingsFile);

                backupSettingsNav = backupSettingsDoc.CreateNavigator();
                settingsNav = settingsDoc.CreateNavigator();

                // A node is copied only when it exists in both documents. If it is missing on
                // either side, the installed value is left as it is.
                if (backupSettingsNav.SelectSingleNode("MEDIAPROCESSORS/UNDELIVEREDQPATH") != null
                   && settingsNav.SelectSingleNode("MEDIAPROCESSORS/UNDELIVEREDQPATH") != null)
                {
                    // SetValue works because a navigator over an XmlDocument is editable. It
                    // replaces the text content of UNDELIVEREDQPATH with the backup's.
                    settingsNav.SelectSingleNode("MEDIAPROCESSORS/UNDELIVEREDQPATH").SetValue(backupSettingsNav.SelectSingleNode("MEDIAPROCESSORS/UNDELIVEREDQPATH").Value);
                }

                //set media output queue path
                if (backupSettingsNav.SelectSingleNode("MEDIAPROCESSORS/MEDIAOUTPUTQPATH") != null
                    && settingsNav.SelectSingleNode("MEDIAPROCESSORS/MEDIAOUTPUTQPATH") != null)
                {
                    settingsNav.SelectSingleNode("MEDIAPROCESSORS/MEDIAOUTPUTQPATH").SetValue(backupSettingsNav.SelectSingleNode("MEDIAPROCESSORS/MEDIAOUTPUTQPATH").Value);
                }

                //set rest of the processors
                enumerator = backupSettingsNav.Select("MEDIAPROCESSORS/MEDIAPROCESSOR");

                // Iterates the backup's processors, so a processor present only in the installed
                // file keeps the content it was installed with.
                while (enumerator.MoveNext())
                {
                    mediaProcessorName = enumerator.Current.GetAttribute("SOLUTIONNAME", "");
                    // The SOLUTIONNAME value is spliced into the XPath, so a name containing an
                    // apostrophe would make this expression invalid and abort the whole method.
                    currentNodeInEnumeration = settingsNav.SelectSingleNode("MEDIAPROCESSORS/MEDIAPROCESSOR [@SOLUTIONNAME='" + mediaProcessorName + "']");

                    // Processors present only in the backup are not added. Only matching entries
                    // have their inner XML replaced wholesale.
                    if (currentNodeInEnumeration != null)
                    {
                        // Replaces the children of the installed entry with the backup's children,
                        // so any new child elements the hotfix shipped for that processor are
                        // lost.
                        currentNodeInEnumeration.InnerXml = enumerator.Current.InnerXml;
                    }
                }
                // Saved over the installed MediaRequestRouter.xml, not over the backup.
                settingsDoc.Save(settingsFile);
            }
            catch (Exception ex)
            {

                // The caller's catch logs the failure as an update error for
                // MediaRequestRouter.xml and carries on with the next step.
                throw ex;
            }
        }

        /// <summary>
        /// Adds an impersonation identity to each installed component's Web.Config when none
        /// exists. The flags come from the registry rather than the fields set by
        /// CheckForInstalledComponents. Each file fails on its own and never aborts the installer.
        /// </summary>
        private void AddImpersonationTag()
        {

            // Flags read fresh from the same registry value names that CheckForInstalledComponents
            // uses as keys. These locals, not the fields, decide which web configs get an identity
            // element.
            string isSolutionInstalled = null;
            string isWebServicesInstalled = null;
            string isCatalogerInstalled = null;
            string isMediaServerInstalled = null;
            string isMediaStreamingInstalled = null;

            string installationDir = null;
            string configFilePath = null;
            string impersonationTag = null;
            XmlDocument oDocument = null;
            XPathNavigator oXPathNavigator = null;
            XmlNode oXmlNode = null;

            string basePath = null;

            try
            {
                HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", ref isSolutionInstalled);
                HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", ref isWebServicesInstalled);
                HotFixCommon.ReadWelbezaRegistry("CatalogerInstalled", ref isCatalogerInstalled);
                HotFixCommon.ReadWelbezaRegistry("MediaServer Installed", ref isMediaServerInstalled);
                HotFixCommon.ReadWelbezaRegistry("MediaStreamingInstalled", ref isMediaStreamingInstalled);

                installationDir = HotFixCommon.GetInstallationDir();
                basePath = HotFixCommon.GetBasePath();
                
                // The return value of this call is discarded.
                HotFixCommon.IsInstalledOSWin2008();

                if (isWebServicesInstalled == "1")
                {                   
                    try
                    {
                        // Web services config. It is loaded through XmlDocument so the identity
                        // element is inserted as markup, and the file is saved only when an
                        // element is added.
                        configFilePath = installationDir + "ALServices\\Web.Config";

                        if ((HotFixCommon.IsFileDroppedByInstaller(configFilePath)))
                        {
                            oDocument = new XmlDocument();
                            oDocument.Load(configFilePath);

                            // The path selects a system.web directly under the configuration root.
                            // One inside a location element is not found, so a new system.web is
                            // created below.
                            oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");

                            // The tag is built before checking for an existing identity. When a
                            // password is missing, the missing-password error is logged even for a
                            // file that already has one.
                            impersonationTag = this.getIdentityTag(configFilePath);
                            // Creates an empty system.web element when the file lacks one. A file
                            // without a configuration root makes AppendChild fail on null, and the
                            // catch below logs it.
                            if (oXPathNavigator == null)
                            {
                                // CreateNode with an empty namespace gives a plain system.web
                                // element. It is appended as the last child of configuration and
                                // then selected again as a navigator.
                                oXmlNode = oDocument.CreateNode(XmlNodeType.Element, "system.web", "");

                                oDocument.SelectSingleNode("configuration").AppendChild(oXmlNode);
                                oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            // An existing identity element of any kind is left untouched, so
                            // rerunning the step never adds a second one.
                            if (oXPathNavigator.SelectSingleNode("identity") == null)
                            {
                                // Example: a system.web holding "<compilation debug="false" />",
                                // with password "pw", becomes "<identity impersonate="true"
                                // userName="ALUser" password="pw"/><compilation debug="false" />".
                                string innerXML = oXPathNavigator.InnerXml;
                                // The identity goes first inside system.web, ahead of the existing
                                // children.
                                innerXML = impersonationTag + innerXML;
                                // Setting InnerXml parses the combined text. A malformed fragment
                                // throws, and the catch logs it before anything is saved.
                                oXPathNavigator.InnerXml = innerXML;
                                // Save rewrites the whole file from the DOM. A file that already
                                // has an identity element is not saved at all.
                                oDocument.Save(configFilePath);

                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" added in " + configFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" already present in " + configFilePath);
                                Console.WriteLine("Impersonation tag for \"ALUser\" already present in " + configFilePath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);
                    }
                }

                if (isSolutionInstalled == "1")
                {
                    try
                    {
                        // Solution machines get two files, ClientTemplate and
                        // ALIntegrationServices, each in its own try with the same steps as the
                        // web services file.
                        configFilePath = installationDir + "ClientTemplate\\Web.Config";

                        if ((HotFixCommon.IsFileDroppedByInstaller(configFilePath)))
                        {
                            oDocument = new XmlDocument();
                            oDocument.Load(configFilePath);

                            oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");

                            impersonationTag = this.getIdentityTag(configFilePath);

                            if (oXPathNavigator == null)
                            {
                                oXmlNode = oDocument.CreateNode(XmlNodeType.Element, "system.web", "");

                                oDocument.SelectSingleNode("configuration").AppendChild(oXmlNode);
                                oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            if (oXPathNavigator.SelectSingleNode("identity") == null)
                            {
                                string innerXML = oXPathNavigator.InnerXml;
                                innerXML = impersonationTag + innerXML;
                                oXPathNavigator.InnerXml = innerXML;
                                oDocument.Save(configFilePath);
                                
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" added in " + configFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" already present in " + configFilePath);
                                Console.WriteLine("Impersonation tag for \"ALUser\" already present in " + configFilePath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);
                    }

                    try
                    {
                        configFilePath = installationDir + "ALIntegrationServices\\Web.Config";

                        if ((HotFixCommon.IsFileDroppedByInstaller(configFilePath)))
                        {
                            oDocument = new XmlDocument();
                            oDocument.Load(configFilePath);

                            oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");

                            impersonationTag = this.getIdentityTag(configFilePath);

                            if (oXPathNavigator == null)
                            {
                                oXmlNode = oDocument.CreateNode(XmlNodeType.Element, "system.web", "");

                                oDocument.SelectSingleNode("configuration").AppendChild(oXmlNode);
                                oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            if (oXPathNavigator.SelectSingleNode("identity") == null)
                            {
                                string innerXML = oXPathNavigator.InnerXml;
                                innerXML = impersonationTag + innerXML;
                                oXPathNavigator.InnerXml = innerXML;
                                oDocument.Save(configFilePath);

                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" added in " + configFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" already present in " + configFilePath);
                                Console.WriteLine("Impersonation tag for \"ALUser\" already present in " + configFilePath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);
                    }
                }

                if (isCatalogerInstalled == "1")
                {                    
                    try
                    {
                        // ADCataloger\Web.Config is changed only by this DOM step. No text pass in
                        // this class opens it.
                        configFilePath = installationDir + "ADCataloger\\Web.Config";

                        if ((HotFixCommon.IsFileDroppedByInstaller(configFilePath)))
                        {
                            oDocument = new XmlDocument();
                            oDocument.Load(configFilePath);

                            oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");


                            impersonationTag = this.getIdentityTag(configFilePath);
                            if (oXPathNavigator == null)
                            {
                                oXmlNode = oDocument.CreateNode(XmlNodeType.Element, "system.web", "");

                                oDocument.SelectSingleNode("configuration").AppendChild(oXmlNode);
                                oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            if (oXPathNavigator.SelectSingleNode("identity") == null)
                            {
                                string innerXML = oXPathNavigator.InnerXml;
                                innerXML = impersonationTag + innerXML;
                                oXPathNavigator.InnerXml = innerXML;
                                oDocument.Save(configFilePath);


                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" added in " + configFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" already present in " + configFilePath);
                                Console.WriteLine("Impersonation tag for \"ALUser\" already present in " + configFilePath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);
                    }
                }

                if (isMediaServerInstalled == "1")
                {
                    try
                    {
                        // This is the same media services web config that the text passes patched
                        // twice on media servers.
                        configFilePath = installationDir + "ALMediaServices\\Web.Config";

                        if ((HotFixCommon.IsFileDroppedByInstaller(configFilePath)))
                        {
                            oDocument = new XmlDocument();
                            oDocument.Load(configFilePath);

                            oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");

                            impersonationTag = this.getIdentityTag(configFilePath);
                            if (oXPathNavigator == null)
                            {
                                oXmlNode = oDocument.CreateNode(XmlNodeType.Element, "system.web", "");

                                oDocument.SelectSingleNode("configuration").AppendChild(oXmlNode);
                                oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            if (oXPathNavigator.SelectSingleNode("identity") == null)
                            {
                                string innerXML = oXPathNavigator.InnerXml;
                                innerXML = impersonationTag + innerXML;
                                oXPathNavigator.InnerXml = innerXML;
                                oDocument.Save(configFilePath);

                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" added in " + configFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" already present in " + configFilePath);
                                Console.WriteLine("Impersonation tag for \"ALUser\" already present in " + configFilePath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);
                    }
                }

                if (isMediaStreamingInstalled == "1")
                {
                    try
                    {
                        // Media streaming shares ALServices\Web.Config with web services. When
                        // both are installed, the web service pass has already added the identity,
                        // and this pass only logs that it is present.
                        configFilePath = installationDir + "ALServices\\Web.Config";

                        if ((HotFixCommon.IsFileDroppedByInstaller(configFilePath)))
                        {
                            oDocument = new XmlDocument();
                            oDocument.Load(configFilePath);

                            oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");


                            impersonationTag = this.getIdentityTag(configFilePath);
                            if (oXPathNavigator == null)
                            {
                                oXmlNode = oDocument.CreateNode(XmlNodeType.Element, "system.web", "");

                                oDocument.SelectSingleNode("configuration").AppendChild(oXmlNode);
                                oXPathNavigator = oDocument.CreateNavigator().SelectSingleNode("configuration/system.web");
                            }

                            if (oXPathNavigator.SelectSingleNode("identity") == null)
                            {
                                string innerXML = oXPathNavigator.InnerXml;
                                innerXML = impersonationTag + innerXML;
                                oXPathNavigator.InnerXml = innerXML;
                                oDocument.Save(configFilePath);

                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" added in " + configFilePath);
                            }
                            else
                            {
                                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Impersonation tag for \"ALUser\" already present in " + configFilePath);
                                Console.WriteLine("Impersonation tag for \"ALUser\" already present in " + configFilePath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                        HotFixCommon.WriteErrorToNTFS(errorXML);
                        HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the five per-file blocks, such as the registry
                // reads. Nothing is rethrown and the installer is not aborted here.
                string errorXML = HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                HotFixCommon.WriteErrorToNTFS(errorXML);
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", ex.Message);
            }
        }

        /// <summary>
        /// Builds the `&lt;identity&gt;` element added to each web configuration. The password
        /// comes first from the backup copy of the same file. If the backup has none, it comes from
        /// the migration configuration. The return value is always a complete tag with userName
        /// "ALUser", even when no password was found.
        /// </summary>
        private string getIdentityTag(string FilePath)
        {
            // Holds the password text, not a tag, until the return statement wraps it. Example:
            // password a"b&c is written as a&quot;b&amp;c by the escape at the end.
            string impersonationTag = null;
            string errorData = null;

            // This reads the password attribute of an identity element with impersonate='true' in
            // the backup copy of FilePath. An identity element without that attribute value yields
            // nothing here, and the migration configuration is used instead.
            impersonationTag = HotFixCommon.getValueFromBackupFile(FilePath, "configuration/system.web/identity [@impersonate='true']", "password");
            // An empty password in the backup counts as missing, the same as no matching identity
            // element.
            if (string.IsNullOrEmpty(impersonationTag))
            {
                // Read twice, once for the null test and once for the value. An entry that is
                // present but empty stores "" and still triggers the missing-password log below.
                if (HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/ALUserPassword") != null)
                {
                    impersonationTag = HotFixCommon.ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/ALUserPassword");
                }
            }

            // Reached when neither source has a password. The tag is still returned with
            // password="", so the file does get an identity element, and the logged message asks
            // for the password to be entered by hand.
            if (string.IsNullOrEmpty(impersonationTag))
            {
                // Maps the installed path onto the backup folder for the message only. Example:
                // installation dir "D:\App\", FilePath "D:\App\ALServices\Web.Config", backup
                // folder "E:\Bk" gives "E:\Bk\ALServices\Web.Config". The backup folder path is
                // used without a trailing separator elsewhere in this class, which is why "\\" is
                // appended.
                errorData = FilePath.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.CreateBackupFolderPath() + "\\");
                // Here PrepareErrorXML gets a null exception and a message text, the reverse of
                // the other calls in this class.
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Identity tag not present in backup file " + errorData + ". Please manually add the password for \"ALUser\" in the file " + FilePath, System.Reflection.MethodInfo.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("1_PostInstallationUpdateLog", "Identity tag not present in backup file " + errorData + "Please manually add the password for \"ALUser\" in the file " + FilePath);
            }

            // The password is escaped for use as an attribute value before it goes into the
            // tag.
            return "<identity impersonate=\"true\" userName=\"ALUser\" password=\"" + System.Security.SecurityElement.Escape(impersonationTag) + "\"/>";
        }
        #endregion
    }
}
