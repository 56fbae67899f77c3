using System;
using System.IO;
using System.Net;
using System.Management;
using System.Reflection;
using System.Diagnostics;
using System.Configuration;
using System.DirectoryServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Resources;
using ServiceProcess = System.ServiceProcess;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Win32;
using System.EnterpriseServices.Internal;
using System.Security;
using System.Text;
using System.Collections.Generic;





namespace Welbeza.InstallationSettings
{
    

    
    /// <summary>
    /// Post-install configuration for the product: service account, shares, folder and registry
    /// ACLs, IIS, Windows services and XML config files. Most steps log a failure and carry on;
    /// only user creation, shared-drive creation and the folder-deletion check call AbortInstaller.
    /// </summary>
    public class InstallationHelper
    {
        /// <summary>
        /// Name of the log file, joined directly onto the install directory by WriteLog and
        /// DeleteLogFileIfAlreadyExists. It therefore lands beside the installed folders only when
        /// the registry path ends with a backslash. A second copy in the installer subfolder is
        /// deleted by a literal of the same text.
        /// </summary>
        private const String LogFileName = "InstallationSettingsLog.txt";
        /// <summary>
        /// ReadRegistry returns these sentinel strings instead of null, so callers compare against
        /// "1" and never see null from a missing key.
        /// </summary>
        private const String REGISTRYPATHNOTFOUND = "Registry path not found.";
        private const String REGISTRYKEYNOTFOUND = "Registry key not found.";
        /// <summary>
        /// Local account name used by every step that creates the service account, looks it up,
        /// grants it rights or authenticates as it. Several literals in this class spell "ALUser"
        /// directly, in impersonation tags, sc commands and log text, so renaming the account means
        /// changing those strings as well as this constant.
        /// </summary>
        private const string USERNAME = "ALUser";
        /// <summary>
        /// Marker file name. CreateWelbezaVersionFile writes it into a freshly created shared
        /// folder and IsCreatedBySameVersionInstaller reads it back, which is how a rerun
        /// recognises a folder this installer made.
        /// </summary>
        private const string WELBEZAVERSIONFILENAME = "Welbeza_Version.xml";
        private const string ChangeServiceLogOn = "ChangeServiceLogOn.bat";
        /// <summary>
        /// Holds "true", "false" or null. SetWebServiceExtension reads it, so
        /// CreateWebDavVirtualDirectory or SetLogOnUserOfWindowsServices must run first for the
        /// WEBDAV extension to be enabled.
        /// </summary>
        private string WebDAVSelectedDuringInstallation;

        /// <summary>
        /// Clear-text ALUser password, assigned only by the constructor and read by later steps. It
        /// is used for account creation and reset, WMI connections to other machines, IIS anonymous
        /// and UNC credentials, impersonation tags and the service log-on batch file. Nothing in
        /// the class clears it after use.
        /// </summary>
        public string USERPASSWORD;
        /// <summary>
        /// Read only by SetAppPoolIdentity, to decide whether to change the pipeline mode. Nothing
        /// in this class assigns it, so the caller must set it, for example from
        /// GetOpertatingSystemName, before that method runs.
        /// </summary>
        public bool IsWindows2008 = false;

        /// <summary>
        /// An empty password calls AbortInstaller, which shows a dialog and kills processes; if
        /// that fails, the object is left with a null USERPASSWORD.
        /// </summary>
        public InstallationHelper(string ALUserPswd)
        {
            // IsNullOrEmpty rejects both a null and an empty password before the field is set; a
            // password made only of spaces still passes.
            if(string.IsNullOrEmpty(ALUserPswd))
            {
                AbortInstaller("Colud not proceed with the Installation Settings as password for ALUser is NULL or empty." +
                    "Hence, aborting the installation process.");
                return;
            }
            // This field is the only copy of the password. Every method that needs it reads
            // USERPASSWORD, except CreateWebConfigFileOnMSOfficeProcessor, which takes its own
            // argument.
            this.USERPASSWORD = ALUserPswd;
        }
        #region Functions
        /// <summary>
        /// Points machine-level TEMP and TMP at C:\TEMP only when a C: drive exists. On a machine
        /// without C: it only logs a message asking for a manual fix.
        /// </summary>
        public void SetEnvironmentVariables()
        {
            string[] types = null;
            bool CDriveChecked = false;
            // Each entry is a drive root such as "C:\". The match below is on that text, not on
            // the drive where Windows itself is installed.
            types = Environment.GetLogicalDrives();
            foreach (string s in types)
            {
                // GetLogicalDrives returns entries such as "C:\", so at most one entry matches.
                if (s.Contains(@"C:\"))
                {
                    CDriveChecked = true;
                    // The folder is created as "C:\Temp" while the variables say "C:\TEMP".
                    // Windows paths are case-insensitive, so both name the same directory.
                    if (!Directory.Exists(@"C:\Temp"))
                    {
                        Directory.CreateDirectory(@"C:\Temp");
                    }
                    
                   // Machine-scope values are stored in the system environment in the registry and
                   // need administrator rights. Processes that are already running keep their old
                   // TEMP and TMP until they restart.
                   Environment.SetEnvironmentVariable("TEMP", @"C:\TEMP", System.EnvironmentVariableTarget.Machine);
                   Environment.SetEnvironmentVariable("TMP", @"C:\TEMP", System.EnvironmentVariableTarget.Machine);
                   WriteLog(null,@"Environment variables ""TEMP"" and ""TMP"" set to C:\Temp", MethodBase.GetCurrentMethod().Name);
                }
            }
            // Still false only when no drive root contained "C:\". In that case nothing was
            // changed, and the log asks for a manual setting.
            if(CDriveChecked == false)
            {
                WriteLog(null, @"Unable to set Environment variables ""TEMP"" and ""TMP"" as ""C:"" drive was abscent." +
                    "Please set them manually to <OSInstallationDir>:\\Temp", MethodBase.GetCurrentMethod().Name);                
            }
         }

        /// <summary>
        /// Appends the Acrobat folder to the machine Path on Web Services machines only. The OS
        /// drive letter comes from windir, so "D:\Windows" gives "D:\Program Files\Adobe\Acrobat
        /// 8.0\Acrobat\".
        /// </summary>
        public void SetPathEnvironmentVariableOnWS()
        {
            string isWebServicesInstalled = null;
            
            string orgEnvPath;
            string osDrive;
            string[] txtArray;
            try
            {
                // Only the exact string "1" counts as installed. A missing key or value yields a
                // sentinel string, so an absent component is simply skipped.
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                if (isWebServicesInstalled == "1")
                {
                    // The current machine Path is read first so the new folder is appended to the
                    // existing entries instead of replacing them.
                    orgEnvPath = Environment.GetEnvironmentVariable("Path", EnvironmentVariableTarget.Machine);

                    osDrive = Environment.GetEnvironmentVariable("windir",EnvironmentVariableTarget.Machine);

                    // Element 0 is everything before the first colon. For "C:\Windows" it is "C",
                    // which becomes the drive letter of the appended folder.
                    txtArray = osDrive.Split(':');

                    // The substring check stops the entry being appended again when the tool runs
                    // twice.
                    if (!orgEnvPath.Contains(@"Program Files\Adobe\Acrobat 8.0\Acrobat\"))
                    {
                        // Worked example: Path "X;Y" on drive C becomes "X;Y;C:\Program
                        // Files\...", with one ";" inserted before the new entry.
                        orgEnvPath = orgEnvPath + ";" + txtArray[0] + @":\Program Files\Adobe\Acrobat 8.0\Acrobat\";
                        
                        Environment.SetEnvironmentVariable("Path",orgEnvPath, EnvironmentVariableTarget.Machine);

                        WriteLog(null, @"Environment variable  ""Path"" is set to value : " + orgEnvPath, MethodBase.GetCurrentMethod().Name);
                    }
                    else
                    {
                        WriteLog(null, @"Environment variable 'Path' is not set as '<OSdrive>:\Program Files\Adobe\Acrobat 8.0\Acrobat\' " + 
                                " already present in the variable value.", MethodBase.GetCurrentMethod().Name);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here, including a null Path or windir reaching Contains or Split,
                // is logged with a request to set the variable by hand. The method then returns
                // normally.
                WriteLog(ex,@"Unable to set ""Path"" Environmet variable. Please set it manually", MethodBase.GetCurrentMethod().Name);
            }
          }

        /// <summary>
        /// Creates or updates the local ALUser account on this machine, or on RemoteMachineName
        /// when one is given, and makes sure it is in Administrators. Any uncaught failure aborts
        /// the whole install.
        /// </summary>
        public void CreateALUserAndAddToGroup(string RemoteMachineName)
        {
            string Query = null;
            string[] userInfo = null;
            DirectoryEntry computer = null;
            DirectoryEntry newUser = null;
            DirectoryEntry grp = null;
            DirectoryEntry existingUserEntry = null;
            ObjectQuery oQuery;
            ManagementScope scope;
            ManagementPath mPath;
            ConnectionOptions options;
            ManagementObjectSearcher searcher;
            bool flagALUseralredyExistsinAdmingrp = false;
            System.Net.IPAddress ipObjRes;
            System.Net.IPHostEntry hostInfo;
            string hostname =null;

            try
            {

                // A null or empty name binds the WinNT provider to this computer. Otherwise the
                // given text is used as is, and it may be a host name or an IP address.
                if (string.IsNullOrEmpty(RemoteMachineName))
                {
                    computer = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
                }
                else
                {
                    computer = new DirectoryEntry("WinNT://" + RemoteMachineName + ",computer");
                }
               
                    // Find throws when the user is missing, so the exception is used as the "not
                    // found" signal.
                    try
                {
                    existingUserEntry = computer.Children.Find(USERNAME, "user");
                }
                catch (Exception)
                {
                    existingUserEntry = null;
                }
                // existingUserEntry is null only when Find threw. In that case this branch creates
                // the account, and the else branch updates an account that already exists.
                if (existingUserEntry == null)
                {
                    // Children.Add only builds the entry in memory. The account exists on the
                    // target machine once CommitChanges below succeeds.
                    newUser = computer.Children.Add(USERNAME, "user");

                    // Put and SetPassword are late-bound ADSI calls made through Invoke. A
                    // rejected value surfaces as an exception whose InnerException carries the COM
                    // error text, which the outer catch reads.
                    newUser.Invoke("Put", new object[] { "Description", "Welbeza User" });
                    newUser.Invoke("SetPassword", new object[] { USERPASSWORD });

                    // 65600 is 0x10040: UF_DONT_EXPIRE_PASSWD (0x10000) plus UF_PASSWD_CANT_CHANGE
                    // (0x40).
                    newUser.Properties["UserFlags"].AddRange(new object[] { 65600 });
                    // One CommitChanges writes the new account together with its description,
                    // password and flags. If it fails, the outer catch aborts the install.
                    newUser.CommitChanges();

                    if (string.IsNullOrEmpty(RemoteMachineName))
                    {
                        WriteLog(null, "User with name ALUser created on the machine " +
                        Environment.MachineName, MethodBase.GetCurrentMethod().Name);
                    }
                    else
                    {
                        WriteLog(null, "User with name ALUser created on the machine " +
                        RemoteMachineName, MethodBase.GetCurrentMethod().Name);
                    }

                        // An IP address is resolved to a machine name before the WinNT path is
                        // rebuilt. If it matches the first local address, the local host name is
                        // used; otherwise WMI is asked using ALUser's credentials.
                        if (!string.IsNullOrEmpty(RemoteMachineName)
                            && System.Net.IPAddress.TryParse(RemoteMachineName, out ipObjRes))
                        {
                            // Only the first address of this host is compared. An IP bound to
                            // another adapter of this machine therefore takes the WMI lookup
                            // branch instead of the local-name branch.
                            hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                            if (RemoteMachineName == hostInfo.AddressList[0].ToString())
                            {
                                RemoteMachineName = System.Net.Dns.GetHostName();
                                WriteLog(null, "Retrived name of shared drive machine as " + RemoteMachineName +
                                    " from IP Address " + hostInfo.AddressList[0].ToString(),
                              MethodBase.GetCurrentMethod().Name);
                            }
                            else
                            {
                                // GetRemoteMachineNameFromIP connects as ALUser, the account just
                                // created on that machine. On failure it returns null, and the
                                // IsNullOrEmpty test below then binds to this computer.
                                RemoteMachineName = GetRemoteMachineNameFromIP(RemoteMachineName);
                                WriteLog(null, "Retrived name of shared drive machine as " + RemoteMachineName +
                                    " from IP Address " + ipObjRes,
                                    MethodBase.GetCurrentMethod().Name);
                            }
                        }


                        // The directory entry is rebuilt because RemoteMachineName may have
                        // changed from an IP address to a host name.
                        if (string.IsNullOrEmpty(RemoteMachineName))
                        {
                            computer = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
                        }
                        else
                        {
                            computer = new DirectoryEntry("WinNT://" + RemoteMachineName + ",computer");
                        }
                        // The user is looked up again through the rebuilt entry, so its ADSI path
                        // names the same machine as the group it is added to.
                        newUser = computer.Children.Find(USERNAME,
                                                "user");
                    try
                        {
                            // The group is looked up by the name "Administrators". If Find throws,
                            // the account stays created but outside the group, and the method
                            // returns after logging.
                            grp = computer.Children.Find("Administrators",
                                                "group");
                        }
                        catch (Exception ex)
                        {
                            WriteLog(ex, "ALUser was not added to \"Administrators\" group as execption occured.",
                                MethodBase.GetCurrentMethod().Name);
                            return;
                        }

                        // The group Add call takes the ADSI path of the user, not the bare name.
                        grp.Invoke("Add",
                                        new object[] { newUser.Path.ToString() });
                        WriteLog(null, "ALUser added to group \"Administrators\" on the machine.",
                            MethodBase.GetCurrentMethod().Name);

                }
                else
                {
                    // This branch runs when the user already exists. It checks Administrators
                    // membership over WMI, resets the password, and adds the user to the group
                    // only when it is missing.
                    options = new ConnectionOptions();
                    options.EnablePrivileges = true;
                    options.Username = USERNAME;
                    options.Password = USERPASSWORD;

                    // No credentials are passed for the local machine, because WMI rejects
                    // explicit credentials on local connections. Only a genuinely remote scope
                    // gets ALUser's credentials.
                    if (string.IsNullOrEmpty(RemoteMachineName))
                    {
                        scope = new ManagementScope("\\\\" +
                       Environment.MachineName + "\\root\\cimv2", null);
                    }
                    else if (RemoteMachineName.ToUpper() == Environment.MachineName.ToUpper())
                    {
                        // A remote name equal to this computer's name, in any case, is treated as
                        // local and also gets a scope without credentials.
                        scope = new ManagementScope("\\\\" +
                            RemoteMachineName + "\\root\\cimv2", null);
                    }
                    else
                    {
                        // An IP address is turned into a host name here, so an IP that points back
                        // at this computer is also recognised as local. hostname stays null for
                        // any name that is not an IP.
                        if (System.Net.IPAddress.TryParse(RemoteMachineName, out ipObjRes))
                        {
                            hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                            if (RemoteMachineName == hostInfo.AddressList[0].ToString())
                            {
                                hostname = System.Net.Dns.GetHostName();
                            }
                            else
                            {
                                hostname = GetRemoteMachineNameFromIP(RemoteMachineName);
                            }
                        }
                        // A remote name that is not an IP never sets hostname. Every named remote
                        // machine that differs from this one therefore reaches the credentialed
                        // scope.
                        if (!string.IsNullOrEmpty(hostname)
                               && (hostname.ToUpper() == Environment.MachineName.ToUpper()))
                        {
                            scope = new ManagementScope("\\\\" +
                                RemoteMachineName + "\\root\\cimv2", null);
                        }
                        else
                        {
                            // The credentialed scope authenticates as ALUser with USERPASSWORD,
                            // the account that already exists on that machine.
                            scope = new ManagementScope("\\\\" +
                            RemoteMachineName + "\\root\\cimv2",
                            options);
                        }
                    }

                    // A failed Connect throws and reaches the outer catch, which aborts the
                    // install even though the account already exists.
                    scope.Connect();

                    // If the scope reports that it is not connected, the membership scan is
                    // skipped and the flag stays false, so the code below tries to add the user to
                    // the group.
                    if (scope.IsConnected)
                    {
                        if (string.IsNullOrEmpty(RemoteMachineName))
                        {
                            // Example: on machine SRV01 the filter is
                            // GroupComponent="Win32_Group.Domain='SRV01',Name='administrators'",
                            // which lists every member of that machine's local Administrators
                            // group.
                            Query = "Select PartComponent from Win32_GroupUser Where GroupComponent=" +
                                "\"Win32_Group.Domain='" + Environment.MachineName +
                                "',Name='administrators'\"";
                        }
                        else if(System.Net.IPAddress.TryParse(RemoteMachineName,out ipObjRes))
                        {
                            // For an IP target the WMI domain must be the resolved host name, not
                            // the IP address.
                            Query = "Select PartComponent from Win32_GroupUser Where GroupComponent=" +
                                "\"Win32_Group.Domain='" + hostname +
                              "',Name='administrators'\"";
                        }
                        else
                        {
                            // For a named remote machine the same query uses that name as the
                            // group's domain, because a local group carries its machine name as
                            // its domain.
                            Query = "Select PartComponent from Win32_GroupUser Where GroupComponent=" +
                               "\"Win32_Group.Domain='" + RemoteMachineName +
                             "',Name='administrators'\"";

                        }

                    

                        oQuery = new ObjectQuery(Query);
                        searcher = new ManagementObjectSearcher(scope, oQuery);

                        // Each result's PartComponent is a WMI object path to one member, which
                        // can be a local user, a domain user or a nested group.
                        foreach (ManagementObject di in searcher.Get())
                        {
                            mPath = new ManagementPath(di["PartComponent"].ToString());
                            // RelativePath looks like Win32_UserAccount.Domain="X",Name="Y", so
                            // element 1 holds the Name part.
                            userInfo = mPath.RelativePath.Split(new char[] { ',' });

                            // Contains, not equality, so any account whose name includes "ALUSER"
                            // also counts as a member.
                            if (userInfo[1].ToUpper().Contains(USERNAME.ToUpper()))
                            {
                                flagALUseralredyExistsinAdmingrp = true;
                                break;
                            }
                        }
                    }
                    // This entry is the one bound before the WMI block, by the name or IP as
                    // given. Find throws if the account has gone, and that aborts the install
                    // through the outer catch.
                    newUser = computer.Children.Find(USERNAME,
                                                "user");

                    // The existing account gets the new password, so every later connection,
                    // service log-on and impersonation setting that uses USERPASSWORD matches the
                    // account.
                    newUser.Invoke("SetPassword", new object[] { USERPASSWORD });
                    newUser.CommitChanges();

                    if (string.IsNullOrEmpty(RemoteMachineName))
                    {
                        WriteLog(null, "User ALUser already exists on the machine \"" + Environment.MachineName +
                            "\".Hence, overwritting the old password with the new password.",
                        MethodBase.GetCurrentMethod().Name);
                    }
                    else
                    {
                        WriteLog(null, "User ALUser already exists on the machine \"" + RemoteMachineName +
                            "\".Hence, overwritting the old password with the new password.",
                        MethodBase.GetCurrentMethod().Name);

                    }


                    // ALUser is added to the group only when the WMI scan did not find it. ADSI
                    // rejects adding a member that is already present, so the scan lets reruns
                    // pass without an error.
                    if (flagALUseralredyExistsinAdmingrp == false)
                    {

                        try
                        {
                            // Same IP-to-name step as in the new-user branch, so the group and
                            // user entries below are bound by host name rather than by IP.
                            if (System.Net.IPAddress.TryParse(RemoteMachineName, out ipObjRes))
                            {
                                hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                                if (RemoteMachineName == hostInfo.AddressList[0].ToString())
                                {
                                    RemoteMachineName = System.Net.Dns.GetHostName();
                                    WriteLog(null, "Retrived name of shared drive machine as " + RemoteMachineName +
                                        " from IP Address " + hostInfo.AddressList[0].ToString(),
                                  MethodBase.GetCurrentMethod().Name);
                                }
                                else
                                {
                                    RemoteMachineName = GetRemoteMachineNameFromIP(RemoteMachineName);
                                    WriteLog(null, "Retrived name of shared drive machine as " + RemoteMachineName +
                                        " from IP Address " + ipObjRes,
                                        MethodBase.GetCurrentMethod().Name);
                                }
                            }


                            if (string.IsNullOrEmpty(RemoteMachineName))
                            {
                                computer = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
                            }
                            else
                            {
                                computer = new DirectoryEntry("WinNT://" + RemoteMachineName + ",computer");
                            }

                            newUser = computer.Children.Find(USERNAME,
                                                    "user");

                            try
                            {
                                grp = computer.Children.Find("Administrators",
                                                    "group");
                            }
                            catch (Exception ex)
                            {
                                WriteLog(ex, "ALUser was not added to \"Administrators\" group as execption occured.",
                              MethodBase.GetCurrentMethod().Name);
                                return;
                    }


                            grp.Invoke("Add",
                                            new object[] { newUser.Path.ToString() });
                            WriteLog(null, "ALUser added to group \"Administrators\" on the machine.",
                                              MethodBase.GetCurrentMethod().Name);
                        }
                        catch (Exception ex)
                        {
                            // A failure here is only logged. Unlike the outer catch it does not
                            // abort, so the install goes on with the account present but possibly
                            // outside Administrators.
                            WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                        }
                    }
                    else
                    {
                        WriteLog(null, "User ALUser already present in 'Administrators' group.",
                            MethodBase.GetCurrentMethod().Name);
                    }
                }

            }
            catch (Exception ex)
            {
                WriteLog(ex, null,
                    MethodBase.GetCurrentMethod().Name);
                // The inner exception carries the COM error text. The password-policy text gets
                // its own abort message so the user knows to pick another password.
                if(ex.InnerException == null)
                {
                    AbortInstaller("Exception occured during user creation. \r\n Exception: " + ex.Message);
                }
                else if (ex.InnerException.Message.Contains("The password does not meet the password policy requirements"))
                {
                    // The match is on the inner message text, so this branch applies only when
                    // Windows reports the policy error with exactly this English wording.
                    AbortInstaller("The password set for the ALUser account does not match the password policy for this environment.");
                }
                else
                {
                    AbortInstaller("Exception occured during user creation. \r\n Exception: " + ex.InnerException.Message);
                }

            }
        }

        /// <summary>
        /// Installs two optional assemblies into the GAC, one after the other. Each flag is passed
        /// unchanged to InstallDLLToGAC, which acts only when the flag equals "YES" in any case.
        /// </summary>
        public void InstallFilesToGAC(string ISFLUORINEFXREQ, string ISITEXTSHARPREQ)
        {
            // The DLL names are fixed. A null flag makes InstallDLLToGAC throw before anything is
            // installed, and the exception reaches this method's caller, so the second DLL is not
            // tried either.
            InstallDLLToGAC( "fluorinefx.dll", ISFLUORINEFXREQ);
            InstallDLLToGAC("itextsharp.dll", ISITEXTSHARPREQ);
         }

        /// <summary>
        /// Installs a DLL from the SASMOMTools folder next to the install directory into the GAC,
        /// only when IsDllReq is "YES" in any case. Failures are logged and do not stop the
        /// install.
        /// </summary>
        public void InstallDLLToGAC(string DLLName, string IsDllReq)
        {
            string Installationdir = null;
            string sasmomDir = null;
            Installationdir = GetInstallationDir();
            // The install path from the registry ends with a backslash, so "..\SASMOMTools"
            // resolves to a sibling folder.
            sasmomDir = Installationdir + @"..\SASMOMTools";

            // IsDllReq must not be null; ToUpper would throw and this method has no catch around
            // it.
            if (IsDllReq.ToUpper() == "YES")
            {
                // The same folder and name build the path for both the existence check and the
                // install call, for example "<install>\..\SASMOMTools\<DLLName>".
                if (File.Exists(sasmomDir + "\\" + DLLName))
                {
                    try
                    {
                        WriteLog(null, "DLL " + DLLName + " installation to GAC Started.", MethodBase.GetCurrentMethod().Name);

                        // Publish.GacInstall from System.EnterpriseServices.Internal adds the file
                        // to the global assembly cache. That needs administrator rights and a
                        // strong-named assembly.
                        Publish p = new Publish();
                        p.GacInstall(sasmomDir + @"\" + DLLName);
                        WriteLog(null, "DLL " + DLLName + " installation to GAC Successful.", MethodBase.GetCurrentMethod().Name);

                    }
                    catch (SecurityException ex)
                    {
                        WriteLog(null, "Unable to install Dll " + DLLName + " to GAC." +
                           " Action: " + ex.Action + " Data: " + ex.Data +
                           " Failed Assembly Info: " + ex.FailedAssemblyInfo +
                           " GrantedSet: " + ex.GrantedSet, MethodBase.GetCurrentMethod().Name);
                    }
                    catch (Exception ex)
                    {
                        WriteLog(null, "Unable to install Dll " + DLLName + " to GAC. Please refer" +
                            " troubleshooting section of installation guide to install it manually." +
                            "Message: " + ex.Message + " Source: " + ex.Source.ToString(), MethodBase.GetCurrentMethod().Name);

                    }

                }
                else
                {
                    // A missing DLL is logged as severe but not fatal. The method returns and the
                    // install continues with its next step.
                    WriteLog(null, "Severe Error. Installer is probably corrupt and Installation will be unusable. " +
                        "Unable to find DLL " + DLLName +
                        " at the following location: " + sasmomDir + @"\" + DLLName, MethodBase.GetCurrentMethod().Name);

                }
            }
        }

        /// <summary>
        /// Same logic as GiveAccessToFolders except the local grant target is the SASMOMTools
        /// folder. Changes to one usually need to be mirrored in the other.
        /// </summary>
        public void GiveAccessToSASMOMToolsFolders(string SharedDriveRoot, string RemotemachineName, 
            string PhysicalPathOfSharedDrive, string SharedDriveName)
        {
            string Installationdir = null;
            string userList = null;
            string aspUserName = null;
            string[] arrUsers = null;
            SelectQuery oQuery;
            ManagementObjectSearcher searcher;
            ManagementScope scope;
            ConnectionOptions SMUserConne;
            System.Net.IPAddress ipObjRes;
            System.Net.IPHostEntry hostInfo;
            string hostname = null;

            Installationdir = GetInstallationDir();
            // The registry path ends with a backslash, so this gives "<install>\..\SASMOMTools".
            // That sibling folder receives the local grants in place of the install directory.
            Installationdir = Installationdir + @"..\SASMOMTools";

            // USERNAMES is a "$AL$"-separated list of accounts; empty entries are dropped.
            userList = System.Configuration.ConfigurationManager.AppSettings["USERNAMES"];
            if (!string.IsNullOrEmpty(userList))
            {
                // Example: "IUSR_X$AL$ALUser$AL$" gives the two names "IUSR_X" and "ALUser"; the
                // empty piece after the last separator is dropped.
                arrUsers = userList.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                // These credentials are used only for a remote share machine. Every scope that
                // targets this computer is built with null options.
                SMUserConne = new ConnectionOptions();
                SMUserConne.Username = USERNAME;
				SMUserConne.Password = USERPASSWORD;
                SMUserConne.EnablePrivileges = true;

                if (!string.IsNullOrEmpty(RemotemachineName))
                {
                    // A remote name that equals this computer's name in any case gets a local
                    // scope without credentials.
                    if (RemotemachineName.ToUpper() == Environment.MachineName.ToUpper())
                    {
                        scope = new ManagementScope("\\\\" +
                    RemotemachineName + "\\root\\cimv2", null);
                    }
                    else
                    {
                        // For an IP target the host name is resolved and kept, because the account
                        // query below uses it as its Domain filter.
                        if (System.Net.IPAddress.TryParse(RemotemachineName, out ipObjRes))
                        {
                            hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                            if (RemotemachineName == hostInfo.AddressList[0].ToString())
                            {
                                hostname = System.Net.Dns.GetHostName();
                            }
                            else
                            {
                                hostname = GetRemoteMachineNameFromIP(RemotemachineName);
                            }
                        }
                        // hostname is still null for a name that is not an IP, so any named remote
                        // machine other than this one gets the credentialed scope.
                        if (!string.IsNullOrEmpty(hostname)
                               && (hostname.ToUpper() == Environment.MachineName.ToUpper()))
                        {
                            scope = new ManagementScope("\\\\" +
                                RemotemachineName + "\\root\\cimv2", null);
                        }
                        else
                        {
                            scope = new ManagementScope("\\\\" +
                            RemotemachineName + "\\root\\cimv2",
                            SMUserConne);
                        }
                    }
                }
                else
                {
                    // Without a remote machine name the scope is this computer, even when
                    // SharedDriveRoot is set.
                    scope = new ManagementScope("\\\\" +
                               Environment.MachineName + "\\root\\CIMV2", null);
                }


                // Without a shared drive root, the IIS anonymous account is looked up in the
                // current user's domain. With one, it is looked up on the share machine, using the
                // resolved host name when the share was given by IP address.
                if (string.IsNullOrEmpty(SharedDriveRoot))
                {
                    // Example without a share: for an installer run by a local administrator,
                    // UserDomainName is this machine's name, so the local accounts are listed.
                    oQuery = new SelectQuery(
                          "Win32_UserAccount", "Domain='" + Environment.UserDomainName + "'");
                }
                else if (System.Net.IPAddress.TryParse(RemotemachineName, out ipObjRes))
                {
                    oQuery = new SelectQuery(
                             "Win32_UserAccount", "Domain='" + hostname + "'");
                }
                else
                {
                    oQuery = new SelectQuery(
                        "Win32_UserAccount", "Domain='" + RemotemachineName + "'");
                }

                // This method has no try block. A failed Connect or query throws to the caller
                // instead of being logged here.
                scope.Connect();

                if (scope.IsConnected)
                {
                    searcher = new ManagementObjectSearcher(scope, oQuery);

                    string UserDomain = null;

                    // The first account whose Domain\Name contains "IUSR_" becomes the real IIS
                    // anonymous user. A config entry containing "IUSR_" is only a placeholder for
                    // that account.
                    foreach (ManagementObject di in searcher.Get())
                    {
                        UserDomain = di["Domain"].ToString() + @"\" + di["Name"].ToString();
                        if (UserDomain.ToUpper().Contains("IUSR_"))
                        {
                            aspUserName = di["Name"].ToString();
                            break;
                        }

                    }
                    // Every configured name is processed. AddAccessToDirectory and
                    // AddAccessToSharedFolder catch and log their own errors, so one failed grant
                    // does not stop the rest.
                    foreach (string UserName in arrUsers)
                    {
                        if (UserName.ToUpper().Contains("IUSR_"))
                        {
                            // Without a shared drive, grants go to local folders, including the
                            // .NET 2.0 Temporary ASP.NET Files folder. With one, the grant goes on
                            // the share's folder on the remote machine.
                            if (string.IsNullOrEmpty(SharedDriveRoot))
                            {
                                // If no IUSR_ account was found, aspUserName is null. The grant
                                // inside AddAccessToDirectory then throws and is only logged.
                                AddAccessToDirectory("C:\\Temp", aspUserName);
                                AddAccessToDirectory(Installationdir, aspUserName);
                                // The path uses the machine windir value, for example
                                // "C:\Windows\Microsoft.NET\Framework\v2.0.50727\Temporary ASP.NET
                                // Files", the folder where ASP.NET 2.0 compiles pages.
                                AddAccessToDirectory(Environment.GetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine)
                                    + @"\Microsoft.NET\Framework\v2.0.50727\Temporary ASP.NET Files", aspUserName);
                            }
                            else
                            {
                                // The share grant goes on the folder's physical path on the share
                                // machine. The SASMOMTools folder is not involved in this branch.
                                AddAccessToSharedFolder(PhysicalPathOfSharedDrive, SharedDriveName, RemotemachineName, aspUserName);

                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(SharedDriveRoot))
                            {
                                // Names without IUSR_ are granted exactly as written in the
                                // configuration, for example "ALUser".
                                AddAccessToDirectory("C:\\Temp", UserName);
                                AddAccessToDirectory(Installationdir, UserName);
                                AddAccessToDirectory(Environment.GetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine)
                                    + @"\Microsoft.NET\Framework\v2.0.50727\Temporary ASP.NET Files", UserName);
                            }
                            else
                            {

                                AddAccessToSharedFolder(PhysicalPathOfSharedDrive, SharedDriveName, RemotemachineName, UserName);

                            }

                        }
                    }
                }
                else
                {
                    WriteLog(null, "Unable to give access to (SASMOMTools)folders as no connection was made.", MethodBase.GetCurrentMethod().Name);
                }
            } 
            else
            {
                // An empty or missing USERNAMES setting skips every grant, leaving only this log
                // line.
                WriteLog(null, "Security Access was not given to any of the (SASMOMTools)folder as user" +
                    " list from the configuration file was empty.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Appends to InstallationSettingsLog.txt under the install directory. If writing fails, it
        /// falls back to the Application event log so logging itself never throws.
        /// </summary>
        public void WriteLog(Exception excepobj, string Message, string MethodName)
        {
            string installationDir = null;
            string logFile = null;


            try
            {
                // The install directory is read from the registry on every call, so the log file
                // location follows the current registry value.
                installationDir = GetInstallationDir();
                // If the install path registry value is missing, GetInstallationDir returns null
                // and this becomes a relative file name in the working directory.
                logFile = installationDir + LogFileName;

                if (excepobj != null)
                {
                    // Each AppendAllText call opens, appends and closes the file. An entry is
                    // therefore written piece by piece, and the pieces already written survive a
                    // later failure.
                    File.AppendAllText(logFile, "\r\n ************************EXCEPTION**************************************** \r\n");

                    if (string.IsNullOrEmpty(Message))
                    {
                        File.AppendAllText(logFile, "Exception while executing method -> " + MethodName + "\r\n" +
                            " Exception ->" + excepobj.Message);
    }
                    else
                    {
                        // Example entry: "Exception while executing method -> Foo", then "
                        // Exception ->" with the exception message, then the extra message on its
                        // own line.
                        File.AppendAllText(logFile, "Exception while executing method -> " + MethodName + "\r\n" +
                            " Exception ->" + excepobj.Message);
                        File.AppendAllText(logFile, "\r\n " + Message);
                    }


                    File.AppendAllText(logFile, "\r\n ************************************************************************** \r\n");
}
                else
                {
                    // Entries without an exception are framed by dashed lines and carry only the
                    // message text; the method name is not written for them.
                    File.AppendAllText(logFile, "\r\n -------------------------------------------------------------------------- \r\n");
                    File.AppendAllText(logFile, Message);
                    File.AppendAllText(logFile, "\r\n -------------------------------------------------------------------------- \r\n");
}

}
            catch (Exception ex)
            {
                // The event source name is fixed text. WriteEntry with a source that is not yet
                // registered tries to create it, which needs administrator rights.
                EventLog.WriteEntry("GARRETRA MOM Installation Settings Utility", "Following exception occured while writting log file. \r\n Exception: " + ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns the "Installed Path" value, which callers assume ends with a backslash, or null
        /// when the key or value is missing.
        /// </summary>
        public string GetInstallationDir()
        {
            string installedPath = null;
            // Example: a value of "C:\App\" is returned unchanged, and callers append names such
            // as "Temp" or "ALServices\Web.Config" directly to it.
            installedPath = ReadRegistry(@"SOFTWARE\Welbeza", "Installed Path");

            // Both sentinel strings become null. Any other value, including an empty string, is
            // returned as read.
            if (installedPath != REGISTRYKEYNOTFOUND && installedPath != REGISTRYPATHNOTFOUND)
            {
                return installedPath;
            }
            else
            {
                return null;
            }

        }


        /// <summary>
        /// Grants FullControl to each configured user, either on local temp, install and ASP.NET
        /// temp folders or on the shared folder. Errors on one folder are logged per folder and the
        /// loop continues.
        /// </summary>
        public void GiveAccessToFolders(string SharedDriveRoot, string RemotemachineName, string PhysicalPathOfSharedDrive, string SharedDriveName)
        {
            string Installationdir = null;
            string userList = null;
            string aspUserName = null;
            string[] arrUsers = null;
            SelectQuery oQuery;
            ManagementObjectSearcher searcher;
            ManagementScope scope;
            ConnectionOptions SSUserConne;
            System.Net.IPAddress ipObjRes;
            System.Net.IPHostEntry hostInfo;
            string hostname = null;

            // Here the local grant target is the install directory itself, where the SASMOMTools
            // variant uses the sibling folder.
            Installationdir = GetInstallationDir();
            // The same USERNAMES list feeds both grant methods, so a name added there receives
            // rights in both places.
            userList = System.Configuration.ConfigurationManager.AppSettings["USERNAMES"];
            if (!string.IsNullOrEmpty(userList))
            {
                arrUsers = userList.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                SSUserConne = new ConnectionOptions();
                SSUserConne.Username = USERNAME;
                SSUserConne.Password = USERPASSWORD;
                SSUserConne.EnablePrivileges = true;

                if (!string.IsNullOrEmpty(RemotemachineName))
                {
                    if (RemotemachineName.ToUpper() == Environment.MachineName.ToUpper())
                    {
                        scope = new ManagementScope("\\\\" +
                    RemotemachineName + "\\root\\cimv2", null);
                    }
                    else
                    {
                        if (System.Net.IPAddress.TryParse(RemotemachineName, out ipObjRes))
                        {
                            hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                            if (RemotemachineName == hostInfo.AddressList[0].ToString())
                            {
                                hostname = System.Net.Dns.GetHostName();
                            }
                            else
                            {
                                hostname = GetRemoteMachineNameFromIP(RemotemachineName);
                            }
                        }
                        if (!string.IsNullOrEmpty(hostname)
                               && (hostname.ToUpper() == Environment.MachineName.ToUpper()))
                        {
                            scope = new ManagementScope("\\\\" +
                                RemotemachineName + "\\root\\cimv2", null);
                        }
                        else
                        {
                            scope = new ManagementScope("\\\\" +
                            RemotemachineName + "\\root\\cimv2",
                            SSUserConne);
                        }
                    }
                }
                else
                {
                    scope = new ManagementScope("\\\\" +
                               Environment.MachineName + "\\root\\CIMV2", null);
                }


                // Example with a share: SharedDriveRoot "\\srv\ALShare" and RemotemachineName
                // "srv" list the accounts with Domain='srv', that is, the local accounts of the
                // share machine.
                if (string.IsNullOrEmpty(SharedDriveRoot))
                {
                    oQuery = new SelectQuery(
                          "Win32_UserAccount", "Domain='" + Environment.UserDomainName + "'");
                }
                else if (System.Net.IPAddress.TryParse(RemotemachineName, out ipObjRes))
                {
                    oQuery = new SelectQuery(
                             "Win32_UserAccount", "Domain='" + hostname + "'");
                }
                else
                {
                    oQuery = new SelectQuery(
                        "Win32_UserAccount", "Domain='" + RemotemachineName + "'");
                }

                // This method has no try block, so a connection error propagates. When the call
                // comes from CreateSharedDrive, its catch turns the error into an abort.
                scope.Connect();

                if (scope.IsConnected)
                {
                    searcher = new ManagementObjectSearcher(scope, oQuery);

                    string UserDomain = null;

                    // Only the first account whose domain-qualified name contains IUSR_ is kept,
                    // and the search stops there.
                    foreach (ManagementObject di in searcher.Get())
                    {
                        UserDomain = di["Domain"].ToString() + @"\" + di["Name"].ToString();
                        if (UserDomain.ToUpper().Contains("IUSR_"))
                        {
                            aspUserName = di["Name"].ToString();
                            break;
                        }

                    }
                    foreach (string UserName in arrUsers)
                    {
                        // A configured name containing IUSR_ stands for the IIS anonymous account
                        // found above, not for an account with that exact name.
                        if (UserName.ToUpper().Contains("IUSR_"))
                        {
                            if (string.IsNullOrEmpty(SharedDriveRoot))
                            {
                                AddAccessToDirectory("C:\\Temp", aspUserName);
                                AddAccessToDirectory(Installationdir, aspUserName);
                                AddAccessToDirectory(Environment.GetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine)
                                    + @"\Microsoft.NET\Framework\v2.0.50727\Temporary ASP.NET Files", aspUserName);
                            }
                            else
                            {
                                // With a share, the physical path arrives as "D$\ALShare" and is
                                // turned back into a local drive path inside
                                // AddAccessToSharedFolder.
                                AddAccessToSharedFolder(PhysicalPathOfSharedDrive, SharedDriveName, RemotemachineName, aspUserName);

                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(SharedDriveRoot))
                            {
                                AddAccessToDirectory("C:\\Temp", UserName);
                                AddAccessToDirectory(Installationdir, UserName);
                                AddAccessToDirectory(Environment.GetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine)
                                    + @"\Microsoft.NET\Framework\v2.0.50727\Temporary ASP.NET Files", UserName);
                            }
                            else
                            {

                                AddAccessToSharedFolder(PhysicalPathOfSharedDrive, SharedDriveName, RemotemachineName, UserName);

                            }

                        }
                    }
                }
                else
                {
                    WriteLog(null, "Unable to give access to folders as no connection was made.", MethodBase.GetCurrentMethod().Name);
                }
            }
            else
            {
                WriteLog(null, "Security Access was not given to any of the folder as user" +
                    " list from the configuration file was empty.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Sets every configured service of each installed component to Automatic start. The WebDAV
        /// service is skipped unless Welbeza.xml names a real WebDAV location.
        /// </summary>
        public void ChangeStartUpTypeOfWelbezaServices(string SharedDriveRoot)
        {
            try
            {
                string orgEnvPath = null;
                // Each flag counts only when it equals "1". A sentinel for a missing value means
                // that component's services are left alone.
                string isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                string isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                string isCatalogerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "CatalogerInstalled");
                string isMediaServerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaServer Installed");
                string isBESInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "BusinessEventsServer Installed");
                string isMSOfficeProcessorInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MSOfficeProcessor MediaProcessor Installed");
                string isMediaGeneratorInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaGenerator MediaProcessor Installed");

                bool isWebDAVCompSelectedForInstallation = false;
                XPathDocument configDoc = null;
                if (isSolutionsInstalled == "1")
                {

                    // A missing appSettings key leaves this null, so Split throws and the catch
                    // below skips all remaining components.
                    orgEnvPath = System.Configuration.ConfigurationManager.AppSettings["SERVICESON_SOLUTIONMACHINE"];
                    // Example: "SvcA$AL$SvcB$AL$" splits into "SvcA" and "SvcB";
                    // RemoveEmptyEntries drops the empty piece after the trailing separator.
                    string[] serviceNames = orgEnvPath.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                    if (string.IsNullOrEmpty(SharedDriveRoot))
                    {
                        // With no share the local configuration XML is read; with a share, the
                        // copy on the share is read, so every machine sees the same WebDAV
                        // setting.
                        configDoc = new XPathDocument(GetInstallationDir() + @"Configuration\XML\Welbeza.xml");
                    }
                    else
                    {
                        configDoc = new XPathDocument(SharedDriveRoot + @"Configuration\XML\Welbeza.xml");
                    }

                    // If the WEBDAVLOCATION entry is missing, SelectSingleNode returns null and
                    // GetAttribute throws. Control then goes to the catch, and every component
                    // after solutions is skipped.
                    string WebDAVSite = configDoc.CreateNavigator().SelectSingleNode("Welbeza/Settings/add[@name='WEBDAVLOCATION']").GetAttribute("value", "");

                    // "$WEBDAVLOCATION$" is the unreplaced template placeholder, meaning WebDAV
                    // was not chosen.
                    if (!string.IsNullOrEmpty(WebDAVSite) && WebDAVSite != "$WEBDAVLOCATION$")
                    {
                        isWebDAVCompSelectedForInstallation = true;
                    }

                    foreach (string serviceName in serviceNames)
                    {
                        // The WebDAV service is found by an upper-case substring match, so the
                        // configured name may differ in case or carry extra text.
                        if (serviceName.ToUpper().Contains("GARRETRA MOM WEBDAV SERVICE"))
                        {

                            if (isWebDAVCompSelectedForInstallation)
                            {
                                ChangeServiceStartupType(serviceName, "Automatic");

                            }
                            else
                            {
                                WriteLog(null, "WebDAV was not selected for this installation so can not set service startup.", MethodBase.GetCurrentMethod().Name);
                            }
                        }
                        else
                        {
                            ChangeServiceStartupType(serviceName, "Automatic");
                        }
                    }


                }
                // The component checks are independent, so a machine with several components gets
                // every one of their lists. A service listed twice is simply set twice.
                if (isWebServicesInstalled == "1")
                {
                    orgEnvPath = System.Configuration.ConfigurationManager.AppSettings["SERVICESON_WEBSERVICEMACHINE"];
                    string[] serviceNames = orgEnvPath.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string serviceName in serviceNames)
                    {
                        ChangeServiceStartupType(serviceName, "Automatic");
                    }
                }
                if (isCatalogerInstalled == "1")
                {
                    orgEnvPath = System.Configuration.ConfigurationManager.AppSettings["SERVICESON_CATALOGERMACHINE"];
                    string[] serviceNames = orgEnvPath.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string serviceName in serviceNames)
                    {
                        ChangeServiceStartupType(serviceName, "Automatic");
                    }
                }
                if (isBESInstalled == "1")
                {
                    orgEnvPath = System.Configuration.ConfigurationManager.AppSettings["SERVICESON_BUSINESSEVENTSSERVERMACHINE"];
                    string[] serviceNames = orgEnvPath.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string serviceName in serviceNames)
                    {
                            ChangeServiceStartupType(serviceName, "Automatic");
                    }
                }

                if (isMediaServerInstalled == "1")
                {
                    orgEnvPath = System.Configuration.ConfigurationManager.AppSettings["SERVICESON_MEDIASERVERMACHINE"];
                    string[] serviceNames = orgEnvPath.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string serviceName in serviceNames)
                    {
                        ChangeServiceStartupType(serviceName, "Automatic");
                    }
                }

                if (isMSOfficeProcessorInstalled == "1")
                {
                    orgEnvPath = System.Configuration.ConfigurationManager.AppSettings["SERVICESON_MSOFFICEPROCESSORMACHINE"];
                    string[] serviceNames = orgEnvPath.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string serviceName in serviceNames)
                    {
                        ChangeServiceStartupType(serviceName, "Automatic");
                    }
                }

                if (isMediaGeneratorInstalled == "1")
                {
                    orgEnvPath = System.Configuration.ConfigurationManager.AppSettings["SERVICESON_MEDIAGENERATOR"];
                    string[] serviceNames = orgEnvPath.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string serviceName in serviceNames)
                    {
                        ChangeServiceStartupType(serviceName, "Automatic");
                    }
                }
            }
            catch(Exception ex)
            {
                // ChangeServiceStartupType logs its own per-service failures, so this catch sees
                // only configuration or XML errors.
                WriteLog(ex, "Exception while changing the startup type of services.", MethodBase.GetCurrentMethod().Name);
            }

        }



        /// <summary>
        /// SharedDriveRoot is a UNC path such as \\server\share\ with a trailing backslash. Parts
        /// [0] and [1] are the machine and share name. The folder is created through the admin
        /// share and then shared over WMI.
        /// </summary>
        public void CreateSharedDrive(string SharedDriveRoot, string SharedDrive_DriveLetter, string MajorNumber, string MinorNumber, string WelbezaLabelNumber)
        {
            string RemoteMachine = null;
            string AL_SHARE = null;
            string AL_SHARE_Name = null;
            string[] values = null;
            string[] drivesplit = null;

            ConnectionOptions options;
            ManagementPath mPath;
            ManagementScope scope;
            ManagementClass wmiClass;
            ManagementBaseObject inParams;
            System.Net.IPAddress ipObjRes;
            System.Net.IPHostEntry hostInfo;
            string hostname = null;

            try
            {
                // Example: "\\srv\ALShare\" splits into "srv" and "ALShare". A root with fewer
                // than two parts throws here, and the catch aborts the install.
                values = SharedDriveRoot.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                RemoteMachine = values[0];
                AL_SHARE_Name = values[1];

                drivesplit = SharedDrive_DriveLetter.Split(':');
                // "D:" or "D:\" both become "D:\", so the admin share path below becomes "D$\".
                SharedDrive_DriveLetter = drivesplit[0] + @":\";
                // First check is on the UNC share path; if it already exists the user must delete
                // it or cancel.
                WatchForFolderDeletionEvent(SharedDriveRoot, AL_SHARE_Name, RemoteMachine, false,
                    MajorNumber, MinorNumber, WelbezaLabelNumber);

                // ALUser must exist on the share machine before the WMI connections below, which
                // authenticate as that account.
                CreateALUserAndAddToGroup(RemoteMachine);

                // Example: machine "srv", drive "D:\", share "ALShare" gives \\srv\D$\ALShare.
                AL_SHARE = @"\\" + RemoteMachine + @"\" + SharedDrive_DriveLetter.Replace(":", "$") + AL_SHARE_Name;

                // Only a folder created now gets the version marker file. That marker later lets a
                // rerun with the same label reuse the folder without a prompt.
                if (!Directory.Exists(AL_SHARE))
                {
                    Directory.CreateDirectory(AL_SHARE);
                    WriteLog(null, "Created Shared folder: " + AL_SHARE, MethodBase.GetCurrentMethod().Name);
                    CreateWelbezaVersionFile(AL_SHARE, MajorNumber, MinorNumber, WelbezaLabelNumber);

                }
                else
                {
                    WriteLog(null, "Shared drive " + AL_SHARE + " already exists.",MethodBase.GetCurrentMethod().Name);
                    // Second check is on the admin-share path, which can exist even when nothing
                    // shares it yet.
                    WatchForFolderDeletionEvent(AL_SHARE, AL_SHARE_Name, RemoteMachine, true,
                        MajorNumber, MinorNumber, WelbezaLabelNumber);

                    // After the prompt loop the folder is still present only if its marker matched
                    // the label. It is then reused rather than recreated, and no new marker is
                    // written.
                    if(!Directory.Exists(AL_SHARE))
                    {
                        Directory.CreateDirectory(AL_SHARE);
                        WriteLog(null, "Created Shared folder: " + AL_SHARE, MethodBase.GetCurrentMethod().Name);
                        CreateWelbezaVersionFile(AL_SHARE, MajorNumber, MinorNumber, WelbezaLabelNumber);
                    }
                }

                // The connection below runs as ALUser, which CreateALUserAndAddToGroup has just
                // created or reset on the share machine.
                options = new ConnectionOptions();
                options.Username = USERNAME;
                options.Password = USERPASSWORD;
                options.EnablePrivileges = true;
                mPath = new ManagementPath("Win32_Share");


                // A share machine with this computer's name, in any case, is reached locally
                // without credentials.
                if (RemoteMachine.ToUpper() == Environment.MachineName.ToUpper())
                {
                    scope = new ManagementScope(@"\\" +
                        RemoteMachine + @"\root\CIMV2", null);
                }
                else
                {
                    // An IP is resolved first, so an IP that points back at this computer is also
                    // treated as local.
                    if (System.Net.IPAddress.TryParse(RemoteMachine, out ipObjRes))
                    {
                        hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                        if (RemoteMachine == hostInfo.AddressList[0].ToString())
                        {
                            hostname = System.Net.Dns.GetHostName();
                        }
                        else
                        {
                            hostname = GetRemoteMachineNameFromIP(RemoteMachine);
                        }
                    }
                    if (!string.IsNullOrEmpty(hostname)
                           && (hostname.ToUpper() == Environment.MachineName.ToUpper()))
                    {
                        scope = new ManagementScope(@"\\" +
                            RemoteMachine + @"\root\cimv2", null);
                    }
                    else
                    {
                        scope = new ManagementScope(@"\\" +
                        RemoteMachine + @"\root\cimv2", options);
                    }
                }

                // A failed Connect throws and is caught below, which aborts the install. A scope
                // that connects but reports not connected reaches the explicit abort in the else
                // branch.
                scope.Connect();

                if (scope.IsConnected)
                {
                    ObjectGetOptions opts = new ObjectGetOptions();
                    wmiClass = new ManagementClass(scope, mPath, opts);
                    // Win32_Share.Create is a static method, so its parameters are taken from the
                    // class rather than from an instance.
                    inParams = wmiClass.GetMethodParameters("Create");

                    inParams["Name"] = AL_SHARE_Name;
                    // Example: drive "D:\" and share "ALShare" give the local path "D:\ALShare",
                    // the same folder just created as \\srv\D$\ALShare.
                    inParams["Path"] = SharedDrive_DriveLetter + AL_SHARE_Name;
                    // Type 0 is a disk-drive share. The return value of Create is not read, so an
                    // existing share with this name passes silently.
                    inParams["Type"] = 0; //Disk Drive

                    wmiClass.InvokeMethod("Create", inParams, null);
                    inParams.Dispose();
                    wmiClass.Dispose();

                    WriteLog(null, "Folder " + AL_SHARE +
                        " shared", MethodBase.GetCurrentMethod().Name);
                                                
                }
                else
                {
                    WriteLog(null, "Unable to connect to machine " + RemoteMachine +
                        " with credentials User: " + USERNAME, MethodBase.GetCurrentMethod().Name);

                    // AbortInstaller ends the process once the user confirms. If it fails
                    // internally it only logs, and execution reaches the existence check below.
                    AbortInstaller("Unable to connect to machine " + RemoteMachine + " with User: " + USERNAME);
                }
                // The UNC root must now be reachable. Otherwise the install is aborted.
                if (!Directory.Exists(SharedDriveRoot))
                {
                    // Reaching this line means the UNC root cannot be seen from this machine, for
                    // example because the share was not created.
                    WriteLog(null, "Unable to create shared folder " + AL_SHARE_Name, MethodBase.GetCurrentMethod().Name);
                    AbortInstaller("Unable to create shared folder" + AL_SHARE_Name + ". Hence, aborting the installation process");
                }
                else
                {
                    // The trailing backslash is removed from the root. The physical path passed on
                    // is "D$\ALShare", which AddAccessToSharedFolder turns back into "D:\ALShare".
                    GiveAccessToFolders(SharedDriveRoot.Substring(0, SharedDriveRoot.Length - 1), RemoteMachine,
                        AL_SHARE.Replace(@"\\" + RemoteMachine + @"\", ""), AL_SHARE_Name);
                }

            }
            catch (Exception ex)
            {
                WriteLog(ex, "Exception while creating shared drive " + SharedDriveRoot, MethodBase.GetCurrentMethod().Name);
                AbortInstaller(ex.Message);
            }

        }


        /// <summary>
        /// FileSystemWatcher handler; only records the deletion in the log and on the console.
        /// </summary>
        public void watcher_Deleted(System.Object sender,
                      System.IO.FileSystemEventArgs e)
        {
            Console.WriteLine("Deleted the folder " + e.FullPath);
            WriteLog(null, "Folder " + e.FullPath + " deleted.", MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Adds an identity impersonation element for ALUser to each installed web app's
        /// Web.Config. An existing identity element is left untouched, so running it again changes
        /// nothing.
        /// </summary>
        public void AddImpersonationTag(string SharedDriveRoot)
        {
            string isSolutionsInstalled = null;
            string isWebServicesInstalled = null;
            string isCatalogerInstalled = null;
            string isMediaServerInstalled = null;
            string isMediaStreamingInstalled = null;
            string installationDir = null;
            string FilePath = null;
            string impersonateTag = null;
            string impersonateTagForLog = null;
            string newXmlContent = null;

            XmlDocument xmlDoc = null;
            XPathNavigator nav = null;
            XmlNode newNode = null;

            try
            {
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                isCatalogerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "CatalogerInstalled");
                isMediaServerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaServer Installed");
                isMediaStreamingInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaStreamingInstalled");

                // The registry path ends with a backslash, so each Web.Config path below is in a
                // direct subfolder of the install directory.
                installationDir = GetInstallationDir();
                // This tag holds the password in clear text and goes into the config files; the
                // masked copy below is the only one written to the log.
                impersonateTag = "<identity impersonate=\"true\" userName=\"ALUser\" password=\"" + USERPASSWORD + "\"/>";
                impersonateTagForLog = "<identity impersonate=\"true\" userName=\"ALUser\" password=\"****\"/>";

                if (isWebServicesInstalled == "1")
                {
                    FilePath = installationDir + @"ALServices\Web.Config";
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);
                    nav = xmlDoc.CreateNavigator();
                    // Creates system.web if it is absent, then takes a new navigator so the next
                    // query sees the new node.
                    if (nav.SelectSingleNode(@"configuration/system.web") == null)
                    {
                        newNode = xmlDoc.CreateNode(XmlNodeType.Element, "system.web", "");
                        // The root element must be named configuration. Otherwise SelectSingleNode
                        // returns null and AppendChild throws.
                        xmlDoc.SelectSingleNode(@"configuration").AppendChild(newNode);
                        nav = xmlDoc.CreateNavigator();
                    }
                    if (nav.SelectSingleNode(@"configuration/system.web/identity") == null)
                    {

                        newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                        // The identity element is put first inside system.web by rewriting its
                        // inner XML.
                        newXmlContent = impersonateTag + newXmlContent;
                        // Assigning InnerXml reparses the combined text, so a password containing
                        // a double quote, < or & makes the markup invalid and the assignment
                        // throws.
                        nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                        // The file is saved only when the identity element was added, so a file
                        // that needed no change is not rewritten.
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "Impersonation tag \"" + impersonateTagForLog + "\" added in " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                // A solution machine edits three applications in turn: ClientTemplate, ALServices
                // and ALIntegrationServices.
                if (isSolutionsInstalled == "1")
                {
                    FilePath = installationDir + @"ClientTemplate\Web.Config";
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);
                    nav = xmlDoc.CreateNavigator();
                    if (nav.SelectSingleNode(@"configuration/system.web") == null)
                    {
                        newNode = xmlDoc.CreateNode(XmlNodeType.Element, "system.web", "");
                        xmlDoc.SelectSingleNode(@"configuration").AppendChild(newNode);
                        nav = xmlDoc.CreateNavigator();
                    }
                    if (nav.SelectSingleNode(@"configuration/system.web/identity") == null)
                    {
                        newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                        newXmlContent = impersonateTag + newXmlContent;
                        nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "Impersonation tag \"" + impersonateTagForLog + "\" added in " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }

                    // ALServices is also handled in the web services block. When both components
                    // are installed, this pass finds the identity element already there and skips
                    // the file.
                    FilePath = installationDir + @"ALServices\Web.Config";
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);
                    nav = xmlDoc.CreateNavigator();
                    if (nav.SelectSingleNode(@"configuration/system.web") == null)
                    {
                        newNode = xmlDoc.CreateNode(XmlNodeType.Element, "system.web", "");
                        xmlDoc.SelectSingleNode(@"configuration").AppendChild(newNode);
                        nav = xmlDoc.CreateNavigator();
                    }
                    if (nav.SelectSingleNode(@"configuration/system.web/identity") == null)
                    {
                        newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                        newXmlContent = impersonateTag + newXmlContent;
                        nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "Impersonation tag \"" + impersonateTagForLog + "\" added in " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }

                    FilePath = installationDir + @"ALIntegrationServices\Web.Config";
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);
                    nav = xmlDoc.CreateNavigator();
                    if (nav.SelectSingleNode(@"configuration/system.web") == null)
                    {
                        newNode = xmlDoc.CreateNode(XmlNodeType.Element, "system.web", "");
                        xmlDoc.SelectSingleNode(@"configuration").AppendChild(newNode);
                        nav = xmlDoc.CreateNavigator();
                    }
                    if (nav.SelectSingleNode(@"configuration/system.web/identity") == null)
                    {
                        newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                        newXmlContent = impersonateTag + newXmlContent;
                        nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "Impersonation tag \"" + impersonateTagForLog + "\" added in " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }

                }

                if (isCatalogerInstalled == "1")
                {


                    FilePath = installationDir + @"ADCataloger\Web.Config";
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);
                    nav = xmlDoc.CreateNavigator();
                    if (nav.SelectSingleNode(@"configuration/system.web") == null)
                    {
                        newNode = xmlDoc.CreateNode(XmlNodeType.Element, "system.web", "");
                        xmlDoc.SelectSingleNode(@"configuration").AppendChild(newNode);
                        nav = xmlDoc.CreateNavigator();
                    }
                    if (nav.SelectSingleNode(@"configuration/system.web/identity") == null)
                    {
                        newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                        newXmlContent = impersonateTag + newXmlContent;
                        nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "Impersonation tag \"" + impersonateTagForLog + "\" added in " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }

                    FilePath = installationDir + @"ALServices\Web.Config";
                    // On cataloger-only machines ALServices may have no Web.Config, so a minimal
                    // one with identity and a 1200-second timeout is written.
                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);
                        nav = xmlDoc.CreateNavigator();
                        if (nav.SelectSingleNode(@"configuration/system.web") == null)
                        {
                            newNode = xmlDoc.CreateNode(XmlNodeType.Element, "system.web", "");
                            xmlDoc.SelectSingleNode(@"configuration").AppendChild(newNode);
                            nav = xmlDoc.CreateNavigator();
                        }
                        if (nav.SelectSingleNode(@"configuration/system.web/identity") == null)
                        {
                            newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                            newXmlContent = impersonateTag + newXmlContent;
                            nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                            xmlDoc.Save(FilePath);
                            WriteLog(null, "Impersonation tag \"" + impersonateTagForLog + "\" added in " + FilePath, MethodBase.GetCurrentMethod().Name);
                        }
                    }

                    else
                    {
                        try
                        {
                            newXmlContent = @"<?xml version=""1.0""?><configuration><system.web>" + impersonateTag +
                              @"<httpRuntime executionTimeout=""1200"" /><compilation><assemblies><add assembly=""System.Management, Version=2.0.0.0, Culture=neutral, PublicKeyToken=B03F5F7F11D50A3A"" /></assemblies></compilation></system.web></configuration>";
                            // WriteAllText fails if the ALServices folder itself is missing. That
                            // error is caught and logged here, and the remaining blocks still run.
                            File.WriteAllText(FilePath, newXmlContent);
                            WriteLog(null, "Created file " + FilePath + " and following contents are added in it.", MethodBase.GetCurrentMethod().Name);
                        }
                        catch (Exception ex)
                        {
                            WriteLog(null, "File " + FilePath + " was not created as following exception occured. Exception -> " + ex.Message,
                                MethodBase.GetCurrentMethod().Name);
                        }
                    }

                }

                if (isMediaServerInstalled == "1")
                {

                    FilePath = installationDir + @"ALMediaServices\Web.Config";
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);
                    nav = xmlDoc.CreateNavigator();
                    if (nav.SelectSingleNode(@"configuration/system.web") == null)
                    {
                        newNode = xmlDoc.CreateNode(XmlNodeType.Element, "system.web", "");
                        xmlDoc.SelectSingleNode(@"configuration").AppendChild(newNode);
                        nav = xmlDoc.CreateNavigator();
                    }
                    if (nav.SelectSingleNode(@"configuration/system.web/identity") == null)
                    {
                        newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                        newXmlContent = impersonateTag + newXmlContent;
                        nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "Impersonation tag \"" + impersonateTagForLog + "\" added in " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                // Media streaming also uses the ALServices configuration, so the identity check
                // again prevents a second element.
                if (isMediaStreamingInstalled == "1")
                {
                    FilePath = installationDir + @"ALServices\Web.Config";
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);
                    nav = xmlDoc.CreateNavigator();
                    if(nav.SelectSingleNode(@"configuration/system.web") == null)
                    {
                        newNode = xmlDoc.CreateNode(XmlNodeType.Element, "system.web", "");
                        xmlDoc.SelectSingleNode(@"configuration").AppendChild(newNode);
                        nav = xmlDoc.CreateNavigator();
                    }
                    if (nav.SelectSingleNode(@"configuration/system.web/identity") == null)
                    {
                        newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                        newXmlContent = impersonateTag + newXmlContent;
                        nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "Impersonation tag \"" + impersonateTagForLog + "\" added in " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

            }
            catch (Exception ex)
            {
                // One exception stops every later file edit; the message lists the files to fix by
                // hand.
                WriteLog(ex, "Exception while adding impersonation tag." +
                    "Please add them manually in \\r\\n \r\n\t\t\t\t\t\t<installation_dir>\\ALServices\\\\Web.Config,<installation_dir>\\ALMediaServices\\\\Web.Config.\\r\\n \r\n\t\t\t\t\t\t" +
                    "If setup is load balance then add in <installation_dir>\\ClientTemplate\\\\Web.Config, \r\n\t\t\t\t\t\t<installation_dir>\\ADCataloger\\\\Web.Config,",
                        MethodBase.GetCurrentMethod().Name);

            }
        }

        /// <summary>
        /// Creates the ALDocShare IIS virtual directory pointing at the WebDAV location from
        /// Welbeza.xml and records whether WebDAV was selected for SetWebServiceExtension.
        /// </summary>
        public void CreateWebDavVirtualDirectory(string SharedDriveRoot)
        {
            string isSolutionsInstalled = null;
            string installationDir = null;
            string WebDAVLocation = null;
            try
            {
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");

                installationDir = GetInstallationDir();

                // On machines without the solution component the WebDAV flag is not assigned here.
                // It stays null unless SetLogOnUserOfWindowsServices sets it.
                if (isSolutionsInstalled == "1")
                {
                    if (string.IsNullOrEmpty(SharedDriveRoot))
                    {
                        // If the WEBDAVLOCATION entry is missing, GetAttribute throws and the
                        // catch logs. WebDAVSelectedDuringInstallation then keeps whatever value
                        // it had before.
                        WebDAVLocation = new XPathDocument(installationDir + @"Configuration\XML\Welbeza.xml").
                            CreateNavigator().SelectSingleNode("Welbeza/Settings/add[@name='WEBDAVLOCATION']").GetAttribute("value", "");
                    }
                    else
                    {
                        WebDAVLocation = new XPathDocument(SharedDriveRoot + @"Configuration\XML\Welbeza.xml").
                            CreateNavigator().SelectSingleNode("Welbeza/Settings/add[@name='WEBDAVLOCATION']").GetAttribute("value", "");
                    }


                    // Same test as in the service start-up step: an empty value or the unreplaced
                    // placeholder means WebDAV was not chosen.
                    if (!string.IsNullOrEmpty(WebDAVLocation) && WebDAVLocation != "$WEBDAVLOCATION$")
                    {
                        WebDAVSelectedDuringInstallation = "true";
                        // The configured location string becomes the physical path of the
                        // ALDocShare virtual directory. SharedDriveRoot only decides whether
                        // ALUser is set as its anonymous and UNC account.
                        CreateVirtualDirectory(WebDAVLocation, "ALDocShare", SharedDriveRoot, false);
                    }
                    else
                    {
                        // Recording "false" makes SetWebServiceExtension leave the WEBDAV
                        // extension unchanged later.
                        WebDAVSelectedDuringInstallation = "false";
                        WriteLog(null, "Virtual directory for WebDAV was not created as WebDAV was not selected for this installation.", MethodBase.GetCurrentMethod().Name);
                    }


                }


            }
            catch (Exception ex)
            {
                WriteLog(ex, "Unable to create Virtual directory ALDOCShare. Please create it manually.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Grants rights on the EventLog service key to ALUser and/or ASPNET and NETWORK SERVICE,
        /// depending on which components are installed.
        /// </summary>
        public void GiveRegistryAccessToUsers()
        {
            string isWebServicesInstalled = null;
            string isIllustratorMPInstalled = null;
            string isIndesignMPInstalled = null;
            string isSolutionsInstalled = null;
            string isCatalogerInstalled = null;
            RegistryAccessRule rRuleALUser = null;
            RegistryAccessRule rRuleASPNET = null;
            RegistryAccessRule rRuleNetworkService = null;
            RegistrySecurity rSecurity = null;
            RegistryKey HKLMreg = null;


            try
            {
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                isIllustratorMPInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "Illustrator MediaProcessor Installed");
                isIndesignMPInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "InDesign MediaProcessor Installed");
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                isCatalogerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "CatalogerInstalled");
                
               
                // All three rules allow FullControl and are marked to be inherited by subkeys.
                // Which of them are applied depends on the component flags below.
                rRuleALUser = new RegistryAccessRule( USERNAME, RegistryRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                        PropagationFlags.None, AccessControlType.Allow );

                rRuleASPNET = new RegistryAccessRule( "ASPNET", RegistryRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                        PropagationFlags.None, AccessControlType.Allow );

                rRuleNetworkService = new RegistryAccessRule("NETWORK SERVICE", RegistryRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                        PropagationFlags.None, AccessControlType.Allow);

                // A new, empty RegistrySecurity holds only the rules added below. SetAccessControl
                // writes that as the key's access list, so the existing entries on the key are not
                // merged with it.
                rSecurity = new RegistrySecurity();

                // ALUser is added when web services or either of the two graphics media processors
                // is installed.
                if (isWebServicesInstalled == "1" || isIllustratorMPInstalled == "1" || isIndesignMPInstalled == "1")
                {                    
                    rSecurity.AddAccessRule(rRuleALUser);
                    WriteLog(null, "Given registry access to user ALUser on key 'SYSTEM\\ControlSet001\\Services\\Eventlog'", MethodBase.GetCurrentMethod().Name);
                }

                // ASPNET and NETWORK SERVICE are added for web services, solutions or cataloger,
                // so a web services machine gets all three rules.
                if (isWebServicesInstalled == "1" || isSolutionsInstalled == "1" || isCatalogerInstalled == "1")
                {
                    rSecurity.AddAccessRule(rRuleASPNET);
                    rSecurity.AddAccessRule(rRuleNetworkService);
                    WriteLog(null, "Given registry access to user 'ASPNET' and " +
                        " 'NETWORK SERVICE' on key 'SYSTEM\\ControlSet001\\Services\\Eventlog'", MethodBase.GetCurrentMethod().Name);
                }

                // ControlSet001 is written directly, not CurrentControlSet.
                HKLMreg = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Services\Eventlog", true);
                // A missing Eventlog key makes OpenSubKey return null and this call throw. The
                // catch logs it, and the key is left as it was.
                HKLMreg.SetAccessControl(rSecurity);
                HKLMreg.Close();
            }
            catch (Exception ex)
            {
                WriteLog(ex, @"Unable to give registry access to user ALUser on registry key 'HKEY_LOCAL_MACHINE\SYSTEM\ControlSet001\Services\Eventlog'. Please do it manually.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// On solution machines, enables remote connections to the ASP.NET State Service and
        /// restarts it through a generated batch file so the setting takes effect.
        /// </summary>
        public void SetAllowRemoteConnectionKey()
        {
            RegistryKey HKLMreg = null;
            string isSolutionsInstalled = null;
            string cmdPath = null;
            string installationDir = null;
            Process p = null;
            string output = null;

            try
            {
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                if (isSolutionsInstalled == "1")
                {
                    // A missing Parameters key makes OpenSubKey return null and SetValue throw.
                    // The catch logs it, and the restart below is skipped.
                    HKLMreg = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Services\aspnet_state\Parameters", true);
                    // The value is stored as a DWORD of 1, the form the ASP.NET State Service
                    // reads for this setting.
                    HKLMreg.SetValue("AllowRemoteConnection", 1, RegistryValueKind.DWord);
                    HKLMreg.Close();
                    WriteLog(null, @"Value for key 'AllowRemoteConnection' from " +
                        @"'SYSTEM\ControlSet001\Services\aspnet_state\Parameters' is set to 1.", MethodBase.GetCurrentMethod().Name);

                    // Example batch: the PATH line, then "net stop" and "net start" on the service
                    // display name, each on its own line.
                    cmdPath = "set path=%PATH%;%SYSTEMROOT%\\Microsoft.NET\\Framework\\v2.0.50727;";
                    cmdPath = cmdPath + Environment.NewLine + "net stop \"ASP.NET State Service\"";
                    cmdPath = cmdPath + Environment.NewLine + "net start \"ASP.NET State Service\"";
                    installationDir = GetInstallationDir();
                    installationDir = installationDir + @"Welbeza Installation\RestartASPNETStateService.bat";
                    // The batch file goes into the installer subfolder of the install directory
                    // and overwrites any copy from an earlier run. The folder must already exist
                    // or this call throws.
                    File.WriteAllText(installationDir, cmdPath);


                    p = new Process();
                    p.StartInfo.FileName = installationDir;

                    p.StartInfo.CreateNoWindow = true;
                    // UseShellExecute must be false for output redirection. Windows then runs the
                    // .bat file through the command processor.
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;

                    p.Start();

                    // Output is read to the end before WaitForExit; waiting first can deadlock
                    // once the redirected pipe buffer is full.
                    output = p.StandardOutput.ReadToEnd();

                    p.WaitForExit();

                    // Only the text the commands printed is kept; the process exit code is not
                    // read.
                    WriteLog(null, output, MethodBase.GetCurrentMethod().Name);
                }

            }
            catch (Exception ex)
            {
                WriteLog(ex, "Unable to set the value(1) for 'AllowRemoteConnection' from " +
                    @"'SYSTEM\ControlSet001\Services\aspnet_state\Parameters'", MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Sets ManagedPipelineMode 1 on Windows 2008, and AppPoolIdentityType 0 (LocalSystem) for
        /// web services or solutions. SetInfo is called only when one of them was changed.
        /// </summary>
        public void SetAppPoolIdentity()
        {
            string isWebServicesInstalled = null;
            string isSolutionsInstalled = null;
            string isCatalogerInstalled = null;
            string isMediaServerInstalled = null;
            bool isAppPooldentityBesetAlreadyOnWin2008 = false;
            DirectoryEntry IIS;

            try
            {
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                isCatalogerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "CatalogerInstalled");
                isMediaServerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaServer Installed");

                if (isWebServicesInstalled == "1" || isSolutionsInstalled == "1" || isCatalogerInstalled == "1" || isMediaServerInstalled == "1")
                {
                    IIS = new DirectoryEntry("IIS://Localhost/W3SVC/AppPools/DefaultAppPool");

                    //Call this method only on Win 2008
                    if (IsWindows2008)
                    {
                        // InvokeSet stages the value through ADSI. Nothing reaches IIS until
                        // SetInfo and CommitChanges below.
                        IIS.InvokeSet("ManagedPipelineMode", new object[] { 1 });
                        isAppPooldentityBesetAlreadyOnWin2008 = true;
                    }

                    //Run this block for both web services and solution
                    if (isWebServicesInstalled == "1" || isSolutionsInstalled == "1")
                    {                        
                        IIS.InvokeSet("AppPoolIdentityType", new object[] { 0 });
                        isAppPooldentityBesetAlreadyOnWin2008 = true;
                    }

                    if (isAppPooldentityBesetAlreadyOnWin2008)
                    {
                        // SetInfo writes the staged ADSI values, and CommitChanges flushes the
                        // DirectoryEntry cache. Both act on the same app pool node.
                        IIS.Invoke("SetInfo", null);
                        IIS.CommitChanges();
                    }

                    IIS.Close();

                    WriteLog(null, "AppPoolIdentityType set to 'Local System' user account.", MethodBase.GetCurrentMethod().Name);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex, "Unable to set the AppPool identity.PLease do it manually.", MethodBase.GetCurrentMethod().Name);
            }

        }

        /// <summary>
        /// Sets IsLoadBalanceSetup to "true" in ALServices\Web.Config, but only on a web services
        /// machine that is part of a shared-drive setup; on any other machine nothing changes.
        /// </summary>
        public void SetValueInConfigFile(string SharedDriveRoot)
        {
            string isWebServicesInstalled = null;
            string isSolutionsInstalled = null;
            try
            {
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");

                if (isWebServicesInstalled == "1" && !string.IsNullOrEmpty(SharedDriveRoot))
                {
                    // SetValueForKeyInConfigFile changes only the value attribute of an add
                    // element that already exists. If the key is missing it logs and does not
                    // create it.
                    SetValueForKeyInConfigFile(GetInstallationDir() + @"ALServices\Web.Config", "configuration/appSettings/add [@key='IsLoadBalanceSetup']", "value", "true");

                }
                
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Shares the MediaProcessor folder with FullControl for ALUser and Everyone. If the
        /// descriptor cannot be built, the share is still created with default permissions.
        /// </summary>
        public void ShareMediaProcessorFolder()
        {
            string isWebServicesInstalled = null;
            string isMediaServerInstalled = null;
            ManagementPath mPath;
            ManagementScope scope;
            ManagementClass wmiClass;
            ManagementBaseObject inParams;
            ManagementBaseObject secDesc;

            try
            {
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                isMediaServerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaServer Installed");

                if (isWebServicesInstalled == "1" || isMediaServerInstalled == "1")
                {
                    mPath = new ManagementPath(@"\\" + Environment.MachineName
                    + @"\root\CIMV2");
                    scope = new ManagementScope(mPath, null);

                    // This Connect confirms that WMI on this computer is reachable. A failure
                    // throws, and the share is not created.
                    scope.Connect();

                    ObjectGetOptions opts = new ObjectGetOptions();
                    mPath = new ManagementPath(@"\\" + Environment.MachineName
                    + @"\root\CIMV2");
                    scope = new ManagementScope(mPath, null);
                    opts = new ObjectGetOptions();
                    // The class is bound through its own path string to root\CIMV2 on this
                    // computer.
                    wmiClass = new ManagementClass(@"\\"
                            + Environment.MachineName + @"\root\CIMV2", "Win32_Share",
                                                                null);
                    inParams = wmiClass.GetMethodParameters("Create");
                    inParams["Name"] = "MediaProcessor";
                    // Example: install directory "C:\App\" gives "C:\App\MediaProcessor" as the
                    // shared path.
                    inParams["Path"] = GetInstallationDir() + @"MediaProcessor";
                    inParams["Type"] = 0; //Disk Drive
                    // GetSecurityDescriptor returns null on any failure, for example when ALUser
                    // cannot be resolved to a SID, and the share is then created without an Access
                    // value.
                    secDesc = GetSecurityDescriptor();
                    if (secDesc != null)
                    {
                        inParams["Access"] = secDesc;
                    }
                    else
                    {
                        WriteLog(null, "Could not set Sharing Permission for 'ALUser' and 'Everyone' user on" +
                            " 'MediaProcessor' folder. Please do it manually.", MethodBase.GetCurrentMethod().Name);
                    }

                    wmiClass.InvokeMethod("Create", inParams, null);
                    inParams.Dispose();
                    wmiClass.Dispose();

                    WriteLog(null, "\"MediaProcessor\" folder shared.", MethodBase.GetCurrentMethod().Name);
                }

            }
            catch (Exception ex)
            {
                WriteLog(ex, "Unable to make \"MediaProcessor\" folder shared.", MethodBase.GetCurrentMethod().Name);
            }

        }

        /// <summary>
        /// Allows the ASP.NET 2.0 extension, and WEBDAV only when WebDAV was chosen and this is a
        /// solution machine. Requires the IIS 6 metabase ADSI provider.
        /// </summary>
        public void SetWebServiceExtension()
        {
            DirectoryEntry IIS;
            string isSolutionsInstalled = null;
            try
            {
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");


                // Web service extensions are listed and enabled on the W3SVC node through IIS ADSI
                // methods.
                IIS = new DirectoryEntry("IIS://localhost/W3SVC");
                object AllowedWebExtensions = IIS.Invoke("ListWebServiceExtensions", null);
                // The method returns the names as an object array. The cast throws if IIS returns
                // anything else, and the catch logs it.
                object[] extensions = (object[])AllowedWebExtensions;

                foreach (object extension in extensions)
                {
                    // Names are compared exactly, so only these two entries are touched and every
                    // other extension keeps its status.
                    if (extension.ToString() == "ASP.NET v2.0.50727")
                    {
                        IIS.Invoke("EnableWebServiceExtension", new object[] { "ASP.NET v2.0.50727" });
                        WriteLog(null, "Changes the status for Web Service Extension \"ASP.NET v2.0.50727\" to \"Allowed\"", MethodBase.GetCurrentMethod().Name);
                    }
                    else if (extension.ToString() == "WEBDAV" && isSolutionsInstalled == "1")
                    {

                        // "true" in any case enables WEBDAV. A null or "false" value leaves it as
                        // it is.
                        if (!string.IsNullOrEmpty(WebDAVSelectedDuringInstallation) && WebDAVSelectedDuringInstallation.ToUpper() == "TRUE")
                        {
                            IIS.Invoke("EnableWebServiceExtension", new object[] { "WEBDAV" });
                            WriteLog(null, "Changes the status for Web Service Extension \"WEBDAV\" to \"Allowed\"", MethodBase.GetCurrentMethod().Name);
                        }
                        else
                        {
                            WriteLog(null, "Status for Web Service Extension \"WEBDAV\" not changed as \"WEBDAV\"" +
                                " was not selected during installation.", MethodBase.GetCurrentMethod().Name);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                WriteLog(ex, "unable to set Web Service Extensions for IIS. Please set them manually.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Builds a batch file of "sc config" commands that make the installed services run as
        /// .\ALUser, then grants ALUser the service log-on right and runs the file.
        /// </summary>
        public void SetLogOnUserOfWindowsServices(string SharedDriveRoot)
        {
            string orgEnvPath = "";
            string cmdPath = null;
            string installationDir = null;
            Process p = null;
            string output = null;
            string isSolutionsInstalled = null;
            string isWebServicesInstalled = null;
            string isCatalogerInstalled = null;
            string isMediaServerInstalled = null;
            string isBESInstalled = null;
            string isIllustratorInstalled = null;
            string isIndesignInstalled = null;
            string IsMsoImagingInstalled = null;
            string[] serviceNames = null;
            ServiceProcess.ServiceController sc = null;
            string isMediaGeneratorInstalled = null;
            XPathDocument configDoc = null;

            string RUNONALUSERACCOUNT_NONLOADBALANCE = null;


            try
            {
                // The batch starts by adding the .NET 2.0 framework folder to PATH, for the
                // batch's own session only.
                cmdPath = "set path=%PATH%;%SYSTEMROOT%\\Microsoft.NET\\Framework\\v2.0.50727;";
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");

                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                isCatalogerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "CatalogerInstalled");
                isMediaServerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaServer Installed");
                isBESInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "BusinessEventsServer Installed");
                isIllustratorInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "Illustrator MediaProcessor Installed");
                isIndesignInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "InDesign MediaProcessor Installed");
                IsMsoImagingInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MSOfficeProcessor MediaProcessor Installed");
                isMediaGeneratorInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaGenerator MediaProcessor Installed");

                // Read once here. It matters only when no shared drive is given.
                RUNONALUSERACCOUNT_NONLOADBALANCE = ConfigurationManager.AppSettings["RUNONALUSERACCOUNT_NONLOADBALANCE"];

                if (isSolutionsInstalled == "1")
                {
                    // Each list is appended without a separator, so every config value must end
                    // with "$AL$" or two names fuse into one.
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_SOLUTIONMACHINE"];
                }
                if (isWebServicesInstalled == "1")
                {
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_WEBSERVICEMACHINE"];
                }
                if (isCatalogerInstalled == "1")
                {
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_CATALOGERMACHINE"];
                }
                if (isMediaServerInstalled == "1")
                {
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_MEDIASERVERMACHINE"];
                }

                if (isBESInstalled == "1")
                {
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_BUSINESSEVENTSSERVERMACHINE"];
                }

                if (isIllustratorInstalled == "1")
                {
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_ILLUSTRATORMACHINE"];
                }

                if (isIndesignInstalled == "1")
                {
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_INDESIGNMACHINE"];
                }

                if (IsMsoImagingInstalled == "1")
                {
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_MSOFFICEPROCESSORMACHINE"];
                }

                if (isMediaGeneratorInstalled == "1")
                {
                    orgEnvPath = orgEnvPath + System.Configuration.ConfigurationManager.AppSettings["SERVICESON_MEDIAGENERATOR"];
                }


                // Example: solution list "A$AL$B$AL$" plus web list "C$AL$" gives
                // "A$AL$B$AL$C$AL$", which splits into A, B and C.
                serviceNames = orgEnvPath.Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);


                foreach (string serviceName in serviceNames)
                {
                    // Creating the controller does not contact the service manager. The
                    // ServiceName read below is the first call that can fail.
                    sc = new ServiceProcess.ServiceController(serviceName);
                    try
                    {


                        // Reading ServiceName throws for a service that is not installed; the
                        // catch treats a missing WebDAV service as normal.
                        if (!string.IsNullOrEmpty(sc.ServiceName))
                        {
                            if (!string.IsNullOrEmpty(SharedDriveRoot))
                            {
                                // With a shared drive, every listed service runs as ALUser.
                                // Without one, only services named in
                                // RUNONALUSERACCOUNT_NONLOADBALANCE do, and a missing key makes
                                // the Contains call throw.
                                cmdPath = cmdPath + Environment.NewLine + @"sc \\" + Environment.MachineName + " config " + "\"" + serviceName +
                                    "\" obj= .\\ALUser password= " + USERPASSWORD;
                            }
                            else if (RUNONALUSERACCOUNT_NONLOADBALANCE.Contains(serviceName))
                            {
                                // Example line: sc \\SRV01 config "SvcA" obj= .\ALUser password=
                                // <password>; sc needs the space after each "=". The Contains test
                                // above is a substring match on the raw setting, so a name that
                                // appears inside a longer listed name also qualifies.
                                cmdPath = cmdPath + Environment.NewLine + @"sc \\" + Environment.MachineName + " config " + "\"" + serviceName +
                                    "\" obj= .\\ALUser password= " + USERPASSWORD;
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the WebDAV service is expected to be missing. For it no sc line is
                        // written, and the configuration decides the WebDAV flag that
                        // SetWebServiceExtension reads later.
                        if (serviceName.ToUpper().Contains("GARRETRA MOM WEBDAV SERVICE"))
                        {
                            if (string.IsNullOrEmpty(SharedDriveRoot))
                            {
                                configDoc = new XPathDocument(GetInstallationDir() + @"Configuration\XML\Welbeza.xml");
                            }
                            else
                            {
                                configDoc = new XPathDocument(SharedDriveRoot + @"Configuration\XML\Welbeza.xml");
                            }
                            // If the WEBDAVLOCATION entry is missing, this throws inside the
                            // catch. That leaves the loop, the outer catch logs it, and no batch
                            // is run.
                            string WebDAVSite = configDoc.CreateNavigator().SelectSingleNode("Welbeza/Settings/add[@name='WEBDAVLOCATION']").GetAttribute("value", "");

                            if (!string.IsNullOrEmpty(WebDAVSite) && WebDAVSite != "$WEBDAVLOCATION$")
                            {
                                WebDAVSelectedDuringInstallation = "true";
                            }
                            else
                            {
                                WebDAVSelectedDuringInstallation = "false";
                                WriteLog(null, "Could not set Log on user to service '" + serviceName +
                                    "' as WEBDAV was not selected dring installation.", MethodBase.GetCurrentMethod().Name);
                            }
                        }
                        else
                        {
                            // Any other missing or unreadable service is logged and skipped, and
                            // the loop moves on to the next name.
                            WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                        }
                    }
                }

                // The last line grants ALUser the right to log on as a service, which a service
                // account needs before it can start.
                cmdPath = cmdPath + Environment.NewLine + @"ntrights -u ALUser +r SeServiceLogonRight";


                installationDir = GetInstallationDir();
                installationDir = installationDir + @"Welbeza Installation\ChangeServiceLogOn.bat";
                // The generated batch file contains ALUser's password in plain text.
                File.WriteAllText(installationDir, cmdPath);


                p = new Process();
                // The batch runs once, after all lines are gathered, with the same hidden-window
                // and output-capture settings as the state-service restart.
                p.StartInfo.FileName = installationDir;

                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;

                p.Start();

                output = p.StandardOutput.ReadToEnd();

                p.WaitForExit();

                WriteLog(null, output, MethodBase.GetCurrentMethod().Name);
            }
            catch(Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Registers this machine as a cache-refresh peer in Welbeza.xml. It skips machines
        /// already listed, matching on the first resolved address of the host.
        /// </summary>
        public void CacheSynchronizationForLoadBalance(string SharedDriveRoot)
        {
            string isWebServicesInstalled = null;
            string FilePath = null;
            XmlDocument xmlDoc = null;
            string hostIP = "";
            XPathNavigator nav;
            XmlNode peerServersNode = null;
            XmlNode node = null;
            System.Net.IPAddress[] hostAddresses = null;
            XPathNodeIterator iterator;
            bool IsHostIPPresent = false;
           

            try
            {
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                if (isWebServicesInstalled == "1")
                {
                    if (!string.IsNullOrEmpty(SharedDriveRoot))
                    {
                        // In a shared-drive setup every machine edits the single file on the
                        // share, so each one adds its own peer entry there.
                        FilePath = SharedDriveRoot + @"Configuration\XML\Welbeza.xml";
                    }
                    else
                    {
                        FilePath = GetInstallationDir() + @"Configuration\XML\Welbeza.xml";
                    }

                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);
                    nav = xmlDoc.CreateNavigator().SelectSingleNode(@"Welbeza/PeerServers");

                    if (nav == null)
                    {
                        // Only the first address returned for this computer's name goes into the
                        // URL.
                        hostAddresses = Dns.GetHostAddresses(Environment.MachineName);
                        hostIP = hostAddresses[0].ToString();
                        peerServersNode = xmlDoc.CreateNode(XmlNodeType.Element, "PeerServers", "");
                        node = xmlDoc.CreateNode(XmlNodeType.Element, "Peer", "");
                        node.InnerXml = "<Url>http://" + hostIP + "/ALServices/CacheRefresh.aspx?Refresh=True</Url>";
                        peerServersNode.AppendChild(node);
                        // PeerServers is appended under the document's root element, which must
                        // carry the name used in the XPath. Otherwise SelectSingleNode returns
                        // null and AppendChild throws.
                        xmlDoc.SelectSingleNode(@"Welbeza").AppendChild(peerServersNode);
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "Peer node added with Url : " + node.InnerXml,
                            MethodBase.GetCurrentMethod().Name);
                    }
                    else
                    {
                        iterator = nav.Select("Peer");
                        hostAddresses = Dns.GetHostAddresses(Environment.MachineName);
                        hostIP = hostAddresses[0].ToString();

                        while (iterator.MoveNext())
                        {
                            // The test is a substring match on the URL text, so a listed address
                            // that contains this one, such as one ending in 15 when this one ends
                            // in 1, also counts as present. A Peer without a Url child throws
                            // here, and the catch leaves the file unchanged.
                            if(iterator.Current.SelectSingleNode("Url").Value.Contains(hostIP))
                            {
                                IsHostIPPresent = true;
                                break;
                            }
                        }

                        if (!IsHostIPPresent)
                        {
                            node = xmlDoc.CreateNode(XmlNodeType.Element, "Peer", "");
                            node.InnerXml = "<Url>http://" + hostIP + "/ALServices/CacheRefresh.aspx?Refresh=True</Url>";
                            xmlDoc.SelectSingleNode(@"Welbeza/PeerServers").AppendChild(node);
                            xmlDoc.Save(FilePath);
                            WriteLog(null, "Peer node added with Url : " + node.InnerXml,
                                  MethodBase.GetCurrentMethod().Name);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// On solution machines only, sets PeriodicRestartTime and IdleTimeout of DefaultAppPool to
        /// 0, which the log lines describe as turning off timed recycling and idle shutdown.
        /// </summary>
        public void IISPerformanceTunningSettings()
        {
            string isSolutionsInstalled = null;

            DirectoryEntry entry;
            try
            {
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                if (isSolutionsInstalled == "1")
                {

                    entry = new DirectoryEntry("IIS://localhost/W3SVC/AppPools/DefaultAppPool");
                    // Each property is written through its own entry and CommitChanges, so the
                    // first change stays saved even if the second one fails.
                    entry.Properties["PeriodicRestartTime"].Value = "0";
                    entry.CommitChanges();
                    entry.Close();
                    WriteLog(null, "Unchecked 'Recycle Worker Process' from DefaultAppPool", MethodBase.GetCurrentMethod().Name);


                    entry = new DirectoryEntry("IIS://localhost/W3SVC/AppPools/DefaultAppPool");
                    entry.Properties["IdleTimeout"].Value = "0";
                    entry.CommitChanges();
                    entry.Close();
                    WriteLog(null, "Unchecked 'Shutdown Worker Process after being idle for' from DefaultAppPool", MethodBase.GetCurrentMethod().Name);



                }
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Adds a TempFolder cleanup entry (files older than 1, all extensions, FileConverter
        /// excluded) for the install or share Temp folder. One shared iterator is used for all
        /// three component checks, so after the first check has walked it, the later loops see no
        /// nodes.
        /// </summary>
        public void ConfigureALCleanUpUtilitySettings(string SharedDriveRoot)
        {
            string isSolutionsInstalled = null;
            string isWebServicesInstalled = null;
            // The initial "1" is always overwritten by the registry read below.
            string isCatalogerInstalled = "1";
            string FilePath = null;
            string currentFilePathAttribute = null;
            string currentFilePathAttributeValue = null;
            bool isTempFolderNodePresent = false;

            XmlNode newNode = null;
            XmlDocument xmlDoc = null;
            XmlAttribute xmlAttr = null;
            XPathNodeIterator iterator;

            try
            {
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                isCatalogerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "CatalogerInstalled");

                // Nothing is done unless one of the three components is installed. A missing
                // cleanup file then throws at Load and is logged.
                if (isSolutionsInstalled == "1" || isWebServicesInstalled == "1" || isCatalogerInstalled == "1")
                {
                    if (!string.IsNullOrEmpty(SharedDriveRoot))
                    {
                        // With a share, the cleanup XML on the share is edited, so all machines
                        // add their entries to one list.
                        FilePath = SharedDriveRoot + @"Configuration\XML\ALCleanUp.xml";
                    }
                    else
                    {
                        FilePath = GetInstallationDir() + @"Configuration\XML\ALCleanUp.xml";
                    }
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(FilePath);

                    iterator = xmlDoc.CreateNavigator().Select(@"ALCleanUp/WelbeZaFolders/TempFolder");
                    if (isCatalogerInstalled == "1")
                    {
                        while (iterator.MoveNext())
                        {
                            currentFilePathAttributeValue = iterator.Current.GetAttribute("Location", "");
                            // The cataloger entry always points at the local install Temp folder,
                            // even in a shared-drive setup.
                            currentFilePathAttribute = GetInstallationDir() + @"Temp";

                            // Compared in upper case, so "c:\app\temp" matches "C:\App\Temp".
                            if (currentFilePathAttributeValue.ToUpper() == currentFilePathAttribute.ToUpper())
                            {
                                isTempFolderNodePresent = true;
                                break;
                            }
                        }



                        if (!(isTempFolderNodePresent))
                        {
                            newNode = xmlDoc.CreateNode(XmlNodeType.Element, "TempFolder", "");
                            xmlAttr = xmlDoc.CreateAttribute("Location");
                            xmlAttr.Value = currentFilePathAttribute;
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("DeleteOlderThan");
                            xmlAttr.Value = "1";
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("FileExtList");
                            xmlAttr.Value = "*.*";
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("Comments");
                            xmlAttr.Value = "";
                            newNode.Attributes.Append(xmlAttr);
                            // Example: Location "C:\App\Temp" gives the excluded folder
                            // "C:\App\Temp\FileConverter".
                            newNode.InnerXml = "<AVIODFOLDERLIST>\r\n\t\t\t\t\t\t\t\t\t\t\t\t<AVOIDFOLDER>" + currentFilePathAttribute +
                                "\\FileConverter</AVOIDFOLDER>\r\n\t\t\t\t\t\t\t\t\t\t\t</AVIODFOLDERLIST>";
                            xmlDoc.SelectSingleNode("ALCleanUp/WelbeZaFolders").AppendChild(newNode);
                            // The file is saved after each added node, so an error in a later
                            // block keeps the earlier addition.
                            xmlDoc.Save(FilePath);
                            WriteLog(null, "Added node : " + newNode.OuterXml + " in file " + FilePath,
                                MethodBase.GetCurrentMethod().Name);
                        }


                    }

                    if (isWebServicesInstalled == "1")
                    {
                        while (iterator.MoveNext())
                        {
                            currentFilePathAttributeValue = iterator.Current.GetAttribute("Location", "");

                            if (string.IsNullOrEmpty(SharedDriveRoot))
                            {
                                currentFilePathAttribute = GetInstallationDir() + @"Temp";
                            }
                            else
                            {
                                // SharedDriveRoot ends with a backslash, so "\\srv\ALShare\" gives
                                // "\\srv\ALShare\Temp".
                                currentFilePathAttribute = SharedDriveRoot + @"Temp";
                            }

                            if (currentFilePathAttributeValue.ToUpper() == currentFilePathAttribute.ToUpper())
                            {
                                isTempFolderNodePresent = true;
                                break;
                            }
                        }

                        if (!(isTempFolderNodePresent))
                        {
                            newNode = xmlDoc.CreateNode(XmlNodeType.Element, "TempFolder", "");
                            xmlAttr = xmlDoc.CreateAttribute("Location");
                            xmlAttr.Value = currentFilePathAttribute;
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("DeleteOlderThan");
                            xmlAttr.Value = "1";
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("FileExtList");
                            xmlAttr.Value = "*.*";
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("Comments");
                            xmlAttr.Value = "";
                            newNode.Attributes.Append(xmlAttr);
                            newNode.InnerXml = "<AVIODFOLDERLIST>\r\n\t\t\t\t\t\t\t\t\t\t\t\t<AVOIDFOLDER>" + currentFilePathAttribute +
                                "\\FileConverter</AVOIDFOLDER>\r\n\t\t\t\t\t\t\t\t\t\t\t</AVIODFOLDERLIST>";
                            xmlDoc.SelectSingleNode("ALCleanUp/WelbeZaFolders").AppendChild(newNode);
                            xmlDoc.Save(FilePath);
                            WriteLog(null, "Added node : " + newNode.OuterXml + " in file " + FilePath, 
                                MethodBase.GetCurrentMethod().Name);
                        }
                    }

                    if (isSolutionsInstalled == "1")
                    {
                        while (iterator.MoveNext())
                        {
                            currentFilePathAttributeValue = iterator.Current.GetAttribute("Location", "");

                            if (string.IsNullOrEmpty(SharedDriveRoot))
                            {
                                currentFilePathAttribute = GetInstallationDir() + @"Temp";
                            }
                            else
                            {
                                currentFilePathAttribute = SharedDriveRoot + @"Temp";
                            }

                            if (currentFilePathAttributeValue.ToUpper() == currentFilePathAttribute.ToUpper())
                            {
                                isTempFolderNodePresent = true;
                                break;
                            }
                        }

                        if (!(isTempFolderNodePresent))
                        {

                            newNode = xmlDoc.CreateNode(XmlNodeType.Element, "TempFolder", "");
                            xmlAttr = xmlDoc.CreateAttribute("Location");
                            xmlAttr.Value = currentFilePathAttribute;
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("DeleteOlderThan");
                            xmlAttr.Value = "1";
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("FileExtList");
                            xmlAttr.Value = "*.*";
                            newNode.Attributes.Append(xmlAttr);
                            xmlAttr = xmlDoc.CreateAttribute("Comments");
                            xmlAttr.Value = "";
                            newNode.Attributes.Append(xmlAttr);
                            newNode.InnerXml = "<AVIODFOLDERLIST>\r\n\t\t\t\t\t\t\t\t\t\t\t\t<AVOIDFOLDER>" + currentFilePathAttribute +
                                "\\FileConverter</AVOIDFOLDER>\r\n\t\t\t\t\t\t\t\t\t\t\t</AVIODFOLDERLIST>";
                            xmlDoc.SelectSingleNode("ALCleanUp/WelbeZaFolders").AppendChild(newNode);
                            xmlDoc.Save(FilePath);
                            WriteLog(null, "Added node : " + newNode.OuterXml + " in file " + FilePath,
                                MethodBase.GetCurrentMethod().Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Maps ALDATA to the share root without its trailing backslash and sets its MIME types. A
        /// null SharedDriveRoot throws and is only logged.
        /// </summary>
        public void CreateALDATAVirtualDirectory(string SharedDriveRoot)
        {
            string isSolutionsInstalled = null;
            try
            {
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");

                if (isSolutionsInstalled == "1")
                {
                    // Example: "\\srv\ALShare\" becomes the physical path "\\srv\ALShare". Because
                    // SharedDriveRoot is not empty, CreateVirtualDirectory also sets ALUser as the
                    // anonymous and UNC account.
                    CreateVirtualDirectory(SharedDriveRoot.Substring(0, SharedDriveRoot.Length - 1),
                        "ALDATA", SharedDriveRoot, true);
                }
            }
            catch(Exception ex)
            {
                WriteLog(ex, "Unable to create 'ALDATA' virtual directory.Please create it manually.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Removes the log files of an earlier run, both in the install directory and in its
        /// installer subfolder. Each deletion is followed by a WriteLog call, and the first of
        /// these recreates the root log file holding just that entry.
        /// </summary>
        public void DeleteLogFileIfAlreadyExists()
        {
            string installationDir = null;
            
            try
            {
                installationDir = GetInstallationDir();

                // The root log name comes from LogFileName, and the subfolder copy is named by a
                // literal of the same text.
                if (File.Exists(installationDir + LogFileName))
                {
                    File.Delete(installationDir + LogFileName);
                    WriteLog(null, "Deleted file " + installationDir + LogFileName, MethodBase.GetCurrentMethod().Name);
                }

                if (File.Exists(installationDir + @"Welbeza Installation\InstallationSettingsLog.txt"))
                {
                    File.Delete(installationDir + @"Welbeza Installation\InstallationSettingsLog.txt");
                    WriteLog(null, "Deleted file " + installationDir + @"Welbeza Installation\InstallationSettingsLog.txt", MethodBase.GetCurrentMethod().Name);
                }
            }
            catch(Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Copies crossdomain.xml into the IIS wwwroot from ClientTemplate, or from ALMediaServices
        /// when no solution is installed.
        /// </summary>
        public void CopySecurityXMLToInetpubroot()
        {
            string iisvirtualinetpub = null;
            StringBuilder strSource = null;            
            string isSolutionsInstalled = null;
            string isMediaServerInstalled = null;
            string srcPath = null;
            StringBuilder strDestination = null;
            try
            {
                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                isMediaServerInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MediaServer Installed");

                if (isSolutionsInstalled == "1" || isMediaServerInstalled == "1")
                {
                    strSource = new StringBuilder(100);
                    // A missing IIS root value comes back as a sentinel string, not null. This
                    // test therefore passes, and the Directory.Exists check below is what catches
                    // that case.
                    iisvirtualinetpub = ReadRegistry(@"SOFTWARE\Microsoft\InetStp", "PathWWWRoot");

                    if (!string.IsNullOrEmpty(iisvirtualinetpub))
                    {
                        strSource = new StringBuilder(100);
                        strDestination = new StringBuilder(100);

                        // When both components are installed, the solution's copy is the one used.
                        if (isSolutionsInstalled == "1")
                        {
                            // The install dir already ends with a backslash, so this path has a
                            // doubled separator, which Windows accepts.
                            strSource.AppendFormat(@"{0}\ClientTemplate\crossdomain.xml", GetInstallationDir());
                        }
                        else if (isMediaServerInstalled == "1")
                        {
                            strSource.AppendFormat(@"{0}\ALMediaServices\crossdomain.xml", GetInstallationDir());
                        }

                        // Example: web root "C:\Inetpub\wwwroot" gives
                        // "C:\Inetpub\wwwroot\crossdomain.xml"; an existing file there is
                        // overwritten.
                        strDestination.AppendFormat(@"{0}\crossdomain.xml", iisvirtualinetpub);

                        if (Directory.Exists(iisvirtualinetpub))
                        {
                            // File.Copy throws if the source file is missing, and the catch logs
                            // it.
                            File.Copy(strSource.ToString(), strDestination.ToString(), true);
                        }
                        else
                        {
                            srcPath = string.Format(@"InetPub root directory dose not exists. please copy {0} file to InetPub root manually.", strSource.ToString());
                            WriteLog(null, srcPath, "CopySecurityXMLToInetpubroot");
                        }
                    }
                    else
                    {
                        // The format string has no placeholder, so the source path is not part of
                        // this message.
                        srcPath = string.Format(@"InetPub root directory dose not exists. IIS is not installed.", strSource.ToString());
                        WriteLog(null, srcPath, "CopySecurityXMLToInetpubroot");
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, "CopySecurityXMLToInetpubroot");
            }
        }

        /// <summary>
        /// Creates the systemprofile Desktop folders under SysWOW64 and System32 when they are
        /// missing.
        /// </summary>
        public void CreateSystemFolderRequiredForWin2008()
        {
            string windowsDir = null;
            string path = null;

            try
            {
                // WINDIR comes from this process's environment, for example "C:\Windows".
                windowsDir = Environment.GetEnvironmentVariable("WINDIR");

                //Create the directory 'SysWOW64\config\systemprofile\Desktop' under windows Directory
                path = windowsDir + @"\SysWOW64\config\systemprofile\Desktop";
                // Directory.CreateDirectory builds every missing parent, so on a system without
                // SysWOW64 this creates the whole chain.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                //Create the directory 'System32\config\systemprofile\Desktop' under windows Directory
                path = windowsDir + @"\System32\config\systemprofile\Desktop";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, "CreateSystemFolderRequiredForWin2008");
            }
        }
        /// <summary>
        /// Maps NT major.minor to a name: 5.0, 5.1 and 5.2 map to 2000, XP and 2003; 6.0 and 6.1
        /// both map to "WINDOWSSERVER2008". Any other version returns null.
        /// </summary>
        public static string GetOpertatingSystemName()
        {
            
            string osName = null;
            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            switch (pid)
            {
                case PlatformID.Win32NT:
                    {
                        switch (os.Version.Major)
                        {
                            case 5:
                                {
                                    switch (os.Version.Minor)
                                    {
                                        case 0:osName = "WINDOWS2000"; break;
                                        case 1:osName = "WINDOWSXP"; break;
                                        case 2:osName = "WINDOWSSERVER2003"; break;
                                        default: break;
                                    }
                                    break;
                                }
                            case 6:
                                {
                                    switch (os.Version.Minor)
                                    {
                                        // Only the version numbers are checked, so client editions
                                        // that share 6.0 or 6.1 get the same name.
                                        case 0:osName = "WINDOWSSERVER2008"; break;
                                        case 1:osName = "WINDOWSSERVER2008"; break;
                                        default:break;
                                    }
                                    break;
                                }
                            default: break;
                        }
                        break;
                    }
                default: break;
            }

            return osName;
        }

        /// <summary>
        /// Picks the XML edit set from IsCampaignManagerSupported: "0" runs the CMS-removal edits
        /// and "1" runs the offer-removal edits.
        /// </summary>
        public void ProcessFilesForInstallation(string SharedDriveRoot)
        {
            try
            {
                string StandardSolution = null;
                string isSolutionsInstalled = null;

                isSolutionsInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "SolutionsInstalled");
                if (isSolutionsInstalled == "1")
                {
                    // A missing value comes back as a sentinel string, which matches neither "0"
                    // nor "1" and is only logged.
                    StandardSolution = ReadRegistry(@"SOFTWARE\Welbeza", "IsCampaignManagerSupported");

                    if (StandardSolution == "0")
                    {
                        ProcessXMLFileChangesForGARRETRAAndTeradata(SharedDriveRoot);
                    }
                    else if (StandardSolution == "1")
                    {
                        ProcessXMLFileForStandardInstallation(SharedDriveRoot);
                    }
                    else
                    {
                        WriteLog(null, @"Value of key ""IsCampaignManagerSupported"" is " + StandardSolution,
                            "ProcessFilesForInstallation");
                    }

                }
                else
                {
                    WriteLog(null, @"XML Files Changes were not performed as they are required only on solution machine and " +
                        @"""Welbeza Solution"" component is not installed on local machine.", "ProcessFilesForInstallation");
                }

            }
            catch (Exception ex)
            {
                WriteLog(ex, null, "ProcessFilesForInstallation");
            }
        }

        /// <summary>
        /// On an MS Office processor machine without Web Services, makes sure ALServices\Web.Config
        /// impersonates ALUser. The file is created when it is missing.
        /// </summary>
        public void CreateWebConfigFileOnMSOfficeProcessor(string ALUserPswd)
        {

            string isWebServicesInstalled = null;
            string isMediaProcessorInstalled = null;
            string installationDir = null;
            string FilePath = null;
            string newXmlContent = null;
            FileInfo fileInfo;
            XmlDocument xmlDoc = null;
            XPathNavigator nav = null;

            try
            {
                isWebServicesInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "WebServicesInstalled");
                isMediaProcessorInstalled = ReadRegistry(@"SOFTWARE\Welbeza", "MSOfficeProcessor MediaProcessor Installed");
                installationDir = GetInstallationDir();
                FilePath = installationDir + @"ALServices\Web.Config";

                // WebServicesInstalled must be exactly "0". A missing flag returns a sentinel,
                // matches neither branch, and nothing is logged.
                if (isMediaProcessorInstalled == "1" && isWebServicesInstalled == "0")
                {
                    if (File.Exists(FilePath))
                    {
                        fileInfo = new FileInfo(FilePath);
                        // Clears read-only so the Save calls below do not fail.
                        fileInfo.IsReadOnly = false;

                        //Creating identity node and it could be same as we are creating for Web services
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);
                        nav = xmlDoc.CreateNavigator();

                        if (nav.SelectSingleNode(@"configuration/system.web") == null)
                        {
                            // The appended system.web carries the identity element, a 1200-second
                            // execution timeout and a System.Management assembly reference, the
                            // same content AddImpersonationTag writes into a new file.
                            newXmlContent = @"<system.web><identity impersonate=""true"" userName=""ALUser"" password=""" + ALUserPswd + @""" /><httpRuntime executionTimeout=""1200"" /><compilation><assemblies><add assembly=""System.Management, Version=2.0.0.0, Culture=neutral, PublicKeyToken=B03F5F7F11D50A3A"" /></assemblies></compilation></system.web>";
                            // The += reads the configuration element's inner XML, appends the new
                            // text and reparses the whole of it, so the password must not contain
                            // a double quote, < or &.
                            nav.SelectSingleNode(@"configuration").InnerXml += newXmlContent;
                            xmlDoc.Save(FilePath);
                            WriteLog(null, "Updated file " + FilePath + " added node \"<identity impersonate=\"true\" userName=\"ALUser\" password=\"" +
                                "****" + "\" />\" at XPath \"configuration/system.web\"", MethodBase.GetCurrentMethod().Name);
                            Console.WriteLine("Updated file " + FilePath + " added node \"<identity impersonate=\"true\" userName=\"ALUser\" password=\"" +
                                "****" + "\" />\" at XPath \"configuration/system.web\"");
                        }
                        else
                        {
                            // Inserts a new identity element when none is present or the existing
                            // one lacks impersonate='true'. In the second case the file ends up
                            // with two identity elements.
                            if (nav.SelectSingleNode(@"configuration/system.web/identity") == null ||
                                nav.SelectSingleNode(@"configuration/system.web/identity [@impersonate = 'true']") == null)
                            {
                                newXmlContent = nav.SelectSingleNode(@"configuration/system.web").InnerXml;
                                // This method writes the ALUserPswd argument rather than
                                // USERPASSWORD, so the caller must pass the password the account
                                // actually has.
                                newXmlContent = @"<identity impersonate=""true"" userName=""ALUser"" password=""" + ALUserPswd + @""" />" + newXmlContent;
                                nav.SelectSingleNode(@"configuration/system.web").InnerXml = newXmlContent;
                                xmlDoc.Save(FilePath);
                                WriteLog(null, "Updated file " + FilePath + " added node \"<identity impersonate=\"true\" userName=\"ALUser\" password=\"" +
                                "****" + "\" />\" at XPath \"configuration/system.web\"", MethodBase.GetCurrentMethod().Name);

                                Console.WriteLine("Updated file " + FilePath + " added node \"<identity impersonate=\"true\" userName=\"ALUser\" password=\"" +
                                "****" + "\" />\" at XPath \"configuration/system.web\"");
                            }
                            else
                            {
                                WriteLog(null, "Impersonation tag was not added in file " + FilePath + " as node already exists at" +
                                    " XPath \"configuration/system.web/identity [@impersonate = 'true']\"", MethodBase.GetCurrentMethod().Name);


                                Console.WriteLine("Impersonation tag was not added in file " + FilePath + " as node already exists at" +
                                   " XPath \"configuration/system.web/identity [@impersonate = 'true']\"");
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // A missing file is replaced by a complete minimal Web.Config. If the
                            // ALServices folder is missing too, WriteAllText throws and the catch
                            // logs it.
                            newXmlContent = @"<?xml version=""1.0""?><configuration><system.web><identity impersonate=""true"" userName=""ALUser"" password=""" + ALUserPswd + @""" />" +
                                @"<httpRuntime executionTimeout=""1200"" /><compilation><assemblies><add assembly=""System.Management, Version=2.0.0.0, Culture=neutral, PublicKeyToken=B03F5F7F11D50A3A"" /></assemblies></compilation></system.web></configuration>";
                            File.WriteAllText(FilePath, newXmlContent);
                            WriteLog(null, "Created file " + FilePath + " and impersonation settings for user ALUser are added in it.", MethodBase.GetCurrentMethod().Name);
                            Console.WriteLine("Created file " + FilePath + " and impersonation settings for user ALUser are added in it.");
                        }
                        catch (Exception ex)
                        {
                            WriteLog(ex, "File " + FilePath + " was not created as following exception occured. Exception -> " + ex.Message,
                                MethodBase.GetCurrentMethod().Name);
                        }
                    }

                }
                else if (isMediaProcessorInstalled == "1" && isWebServicesInstalled == "1")
                {
                    WriteLog(null, @"""" + FilePath + @""" was not created as ""MSOfficeProcessor"" as well as ""Web Services"" components are installed on the machine.", MethodBase.GetCurrentMethod().Name);
                }
                
            }

            catch (Exception ex)
            {
                WriteLog(ex, null, "CreateWebConfigFileOnMSOfficeProcessor");
            }
        }
        #region Internal Functions

        /// <summary>
        /// Changes one service's start mode on this computer through WMI. Errors, including a
        /// service that does not exist, are logged and never thrown, so callers can loop over a
        /// list of names.
        /// </summary>
        private void ChangeServiceStartupType(string ServiceName, string StartupType)
        {
            ManagementObject service = null;
            object[] oParams = null;

            try
            {
                // The service name is put inside a WMI object path, so a name containing a quote
                // breaks the path.
                service = new ManagementObject(
                   new ManagementPath("Win32_Service.Name='" + ServiceName + "'"));

                oParams = new object[1];

                //Startup Types : 'Manual' - 'Automatic' - 'Disabled'
                oParams[0] = StartupType;

                // With no scope given, the object is bound to root\cimv2 on this computer.
                // ChangeStartMode reports failure through its return value, which this call does
                // not read, so only thrown errors reach the catch.
                service.InvokeMethod("ChangeStartMode", oParams);
                WriteLog(null, "Startup type of service " + ServiceName + " Changed to " + StartupType, MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                WriteLog(ex, "Unable to change startup type of service " + ServiceName, MethodBase.GetCurrentMethod().Name);
            }


        }

        /// <summary>
        /// Adds an inheritable FullControl entry for the user to the folder. The log warns that
        /// applying it can take minutes on large folders.
        /// </summary>
        private void AddAccessToDirectory(string dirPath, string UserName)
        {
            DirectoryInfo folderName = null;
            DirectorySecurity folderSecurity = null;


            try
            {
                WriteLog(null, "Security access on Directory \"" + dirPath + "\" for User " + UserName
                    + " started. It may take several minutes depending on data present in the directory.", MethodBase.GetCurrentMethod().Name);

                // The same notice is also printed on the console.
                Console.WriteLine("\nSecurity access on Directory \"" + dirPath + "\" for User " + UserName
                    + " started. It may take several minutes depending on data present in the directory.");

                folderName = new DirectoryInfo(dirPath);
                folderSecurity = new DirectorySecurity(dirPath, AccessControlSections.All);
                // AddAccessRule merges the entry with a compatible one already present for the
                // same user, so repeated runs do not pile up duplicate entries.
                folderSecurity.AddAccessRule(new FileSystemAccessRule(UserName,
                    FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None, AccessControlType.Allow));
                // During this call Windows pushes the new inheritable entry down to every existing
                // file and subfolder.
                folderName.SetAccessControl(folderSecurity);

               
                
                WriteLog(null, "Added Security access on Directory \"" + dirPath + "\" for User " + UserName, MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                // A null user, an unknown account name or a missing folder all end here and are
                // only logged.
                WriteLog(ex, "Unable to give access to Directory " + dirPath + " for user " + UserName, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Reads a string value from HKLM. Returns a sentinel for a missing key or value. A value
        /// that is not a string makes the cast throw, and the exception is rethrown to the caller.
        /// </summary>
        private string ReadRegistry(string RegistryPath, string KeyName)
        {
            RegistryKey HKLMreg = null;
            string ReturnValue = null;

            try
            {
                // The key is opened read-only under HKLM. A 32-bit process on 64-bit Windows reads
                // the WOW6432Node view.
                HKLMreg = Registry.LocalMachine.OpenSubKey(RegistryPath);

                if (HKLMreg == null)
                {
                    return REGISTRYPATHNOTFOUND;
                }
                ReturnValue = (string)HKLMreg.GetValue(KeyName);
                if (ReturnValue == null)
                {
                    return REGISTRYKEYNOTFOUND;
                }
                else
                {
                    return ReturnValue;
                }

            }
            catch (Exception ex)
            {
                // throw ex restarts the exception's stack trace at this line, so callers see this
                // method as the origin.
                throw ex;
            }
        }

        /// <summary>
        /// Creates a virtual directory under IIS site 1 with browsing, execute and write enabled.
        /// On a shared drive it uses ALUser as both the anonymous and UNC account. An existing
        /// directory is left unchanged.
        /// </summary>
        private void CreateVirtualDirectory(string DirectoryPath, string DirectoryName, string SharedDriveRoot, bool SetMimeTypes)
        {
            DirectoryEntry newVDir = null;
            DirectoryEntry websiteRoot = null;
            string MIMETYPES_FORALDATAVIRTUALDIRECTORY = null;
            string[] mimeTypesArr = null;
            string[] mimeType = null;

            try
            {
               
                // Site 1 under W3SVC is used as the parent web site.
                websiteRoot = new DirectoryEntry("IIS://localhost/W3SVC/1/Root");
                websiteRoot.RefreshCache();


                if (!DirectoryEntry.Exists("IIS://localhost/W3SVC/1/Root/" + DirectoryName)) 
                {
                    
                    newVDir = websiteRoot.Children.Add(DirectoryName, "IIsWebVirtualDir");
                    // Insert at index 0 stores the physical path, which may be a UNC path such as
                    // "\\srv\ALShare".
                    newVDir.Properties["Path"].Insert(0, DirectoryPath);
                    newVDir.Properties["AuthFlags"].Value = 1;
                    newVDir.Properties["DefaultDoc"].Value = "Default.aspx,Default.asp,Default.htm,index.htm,iisstart.htm";
                    newVDir.Properties["AppPoolId"].Value = "DefaultAppPool";
                    newVDir.Properties["AppFriendlyName"].Value = DirectoryName;
                    newVDir.Properties["EnableDirBrowsing"][0] = true;
                    newVDir.Properties["AccessExecute"][0] = true;
                    newVDir.Properties["AccessWrite"][0] = true;

                    if (!string.IsNullOrEmpty(SharedDriveRoot))
                    {
                        // Anonymous credentials are changed only in a shared-drive setup.
                        // Otherwise the site's defaults are kept.
                        newVDir.Properties["AnonymousUserName"].Value = USERNAME;
                        newVDir.Properties["AnonymousUserPass"].Value = USERPASSWORD;

                        if (DirectoryName.ToUpper() == "ALDATA" || DirectoryName.ToUpper() == "ALDOCSHARE")
                        {                            
                            newVDir.Properties["UNCUserName"].Value = USERNAME;
                            newVDir.Properties["UNCPassword"].Value = USERPASSWORD;
                        }
                    }
                    

                    
                    // AppCreate must run before CommitChanges so the directory becomes an
                    // application in DefaultAppPool.
                    newVDir.Invoke("AppCreate", true);
                    newVDir.CommitChanges();


                    websiteRoot.CommitChanges();

                    newVDir.Close();
                    websiteRoot.Close();


                    WriteLog(null, "Virtual directory " + DirectoryName + " created.", MethodBase.GetCurrentMethod().Name);


                    // MIME types are added only for ALDATA and only when the caller asks for them.
                    // A missing setting skips them with no log line.
                    if (SetMimeTypes && DirectoryName.ToUpper() == "ALDATA")
                    {
                        MIMETYPES_FORALDATAVIRTUALDIRECTORY = ConfigurationManager.AppSettings["MIMETYPES_FORALDATAVIRTUALDIRECTORY"];
                        if (MIMETYPES_FORALDATAVIRTUALDIRECTORY != null)
                        {
                            
                            mimeTypesArr = MIMETYPES_FORALDATAVIRTUALDIRECTORY.
                                Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                            // An entry that breaks the "extension,type" format throws out of this
                            // loop, so the entries after it are not applied either.
                            foreach (string str in mimeTypesArr)
                            {
                                // Each MIME entry is "extension,type"; an entry without a comma
                                // causes an index error that is caught and only logged.
                                mimeType = str.Split(new char[] { ',' }); 
                                
                                // Example: ".pdf,application/pdf" gives the extension ".pdf" and
                                // the type "application/pdf".
                                SetMimeTypeProperty("IIS://localhost/W3SVC/1/Root/" + DirectoryName, mimeType[0], mimeType[1]);
                            }
                        }
                    }
                    
                }
                else
                {
                    WriteLog(null, "Virtual directory " + DirectoryName + " already exists.", MethodBase.GetCurrentMethod().Name);
                }
            }
            catch(Exception ex)
            {
                WriteLog(ex, "Unable to create virtual directory " + DirectoryName + ". Please create it manually.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Replaces any existing MimeMap entry for the extension, so setting the same extension
        /// again leaves one entry, not two.
        /// </summary>
        private void SetMimeTypeProperty(string metabasePath, string newExtension, string newMimeType)
        {
            WriteLog(null, "\nAdding " + newExtension + "-> " + newMimeType +
                " to the MimeMap property at " + metabasePath, MethodBase.GetCurrentMethod().Name);

            DirectoryEntry folder;

            PropertyValueCollection MmProperty;
            object MmArrayItem;

            IISOle.IISMimeType mm;
            IISOle.MimeMapClass newMm;
            try
            {
                folder = new DirectoryEntry(metabasePath);

                //Get the MimeMap Property
                MmProperty = folder.Properties["MimeMap"];

                //Loop through each item in the MimeMap
                MmArrayItem = null;
                // The scan keeps the last matching entry. The comparison is exact, so ".PDF" and
                // ".pdf" count as different extensions.
                foreach (object MimeTypes in MmProperty)
                {
                    mm = (IISOle.IISMimeType)MimeTypes;
                    if (newExtension == mm.Extension)
                    {
                        //set the Item 
                        MmArrayItem = MimeTypes;
                    }
                }

                //Remove the MimeItem
                if (MmArrayItem != null)
                {
                    MmProperty.Remove(MmArrayItem);
                    WriteLog(null, " Found an entry for " + newExtension + "; removing it before adding the new one.", 
                        MethodBase.GetCurrentMethod().Name);
                }
                //Add the new Item

                newMm = new IISOle.MimeMapClass();
                newMm.Extension = newExtension;
                newMm.MimeType = newMimeType;

                // The new entry is added to the property's value list, and CommitChanges then
                // writes this node's whole MimeMap back.
                MmProperty.Add(newMm);
                folder.CommitChanges();

                WriteLog(null, "\nAdded " + newExtension + "-> " + newMimeType + 
                    " to the MimeMap property at " + metabasePath, MethodBase.GetCurrentMethod().Name);
            }
            catch(Exception ex)
            {
                WriteLog(ex, "Unable to set mine type " + newExtension + " to virtual directory " + metabasePath, MethodBase.GetCurrentMethod().Name);
            }
        }


        /// <summary>
        /// Adds an Everyone FullControl access entry (mask 2032127 = 0x1F01FF) to the end of the
        /// share's access list.
        /// </summary>
        private void SetAccessToEveryOneUserOnSharedFodler(string SharedDriveRoot, string SharedDriveName, string RemoteMachineName)
        {


            ManagementObject Share = null;
            ManagementScope scope;
            ManagementObjectSearcher objSearcherAccount;
            ManagementObjectCollection objectsAccount;
            ManagementBaseObject SecurityDescriptor;
            ManagementBaseObject Win32SecDesc;
            ManagementBaseObject[] Dacl;
            ManagementObject everyOnealcountObject = null;
            ManagementObject everyOnesidStringObject;
            ManagementObject everyOneTrusteeObject;
            ManagementObject everyOneAceObject;
            ManagementBaseObject securityDescriptorInParams;
            int iAceEveryone = 0;
            try
            {
                SelectQuery Query = new SelectQuery(
                      "Win32_LogicalShareSecuritySetting", "Name='" + SharedDriveName + "'");

                scope = new ManagementScope("\\\\" +
                    RemoteMachineName + "\\root\\cimv2");
                objSearcherAccount = new ManagementObjectSearcher(scope, Query);

                objectsAccount = objSearcherAccount.Get();

                foreach (ManagementObject objAccount in objectsAccount)
                {
                    Share = objAccount;
                    break;
                }

                SecurityDescriptor = Share.InvokeMethod("GetSecurityDescriptor", null, null);
                Win32SecDesc = SecurityDescriptor.Properties["Descriptor"].Value as ManagementBaseObject;
                Dacl = Win32SecDesc.Properties["DACL"].Value as ManagementBaseObject[];

                // When the list is null the new entry goes at index 0. Otherwise the array grows
                // by one and the entry goes at the old length.
                if (Dacl == null)
                {
                    Dacl = new ManagementBaseObject[1];
                }
                else
                {
                    iAceEveryone = Dacl.Length;
                    Array.Resize<ManagementBaseObject>(ref Dacl, Dacl.Length + 1);
                }

                Query = new SelectQuery(
                      "Win32_Account", "Name='Everyone'");

                scope = new ManagementScope("\\\\" +
                    RemoteMachineName + "\\root\\cimv2");
                objSearcherAccount = new ManagementObjectSearcher(scope, Query);

                objectsAccount = objSearcherAccount.Get();

                foreach (ManagementObject objAccount in objectsAccount)
                {
                    everyOnealcountObject = objAccount;
                    break;
                }

                everyOnesidStringObject = new ManagementObject(string.Format(
                    "Win32_SID.SID='{0}'", (string)everyOnealcountObject.Properties["SID"].Value));
                everyOnesidStringObject.Get();

                everyOneTrusteeObject = new ManagementClass("Win32_Trustee").CreateInstance();
                everyOneTrusteeObject.Properties["Domain"].Value = RemoteMachineName;
                everyOneTrusteeObject.Properties["Name"].Value = "Everyone";
                everyOneTrusteeObject.Properties["SID"].Value = everyOnesidStringObject.Properties["BinaryRepresentation"].Value;
                everyOneTrusteeObject.Properties["SidLength"].Value =
                    everyOnesidStringObject.Properties["SidLength"].Value;
                everyOneTrusteeObject.Properties["SIDString"].Value =
                    everyOnesidStringObject.Properties["SID"].Value;

                everyOneAceObject = new ManagementClass("Win32_ACE").CreateInstance();
                everyOneAceObject.Properties["AccessMask"].Value = 2032127u;

                everyOneAceObject.Properties["AceFlags"].Value = 0u;

                everyOneAceObject.Properties["AceType"].Value = 0;//ACCESS_ALLOWED_ACE_TYPE
                everyOneAceObject.Properties["Trustee"].Value = everyOneTrusteeObject;
                Dacl[iAceEveryone] = everyOneAceObject;

                Win32SecDesc.Properties["DACL"].Value = Dacl;
                securityDescriptorInParams = Share.GetMethodParameters("SetSecurityDescriptor");
                securityDescriptorInParams["Descriptor"] = Win32SecDesc;
                // return status code
                // Value Description
                //0     Successful completion.
                //2     Access denied.
                //8     Unknown failure.
                //9     Invalid name.
                //21    Invalid parameter.
                //22    Duplicate share.
                //23    Restricted path.
                //24    Unknown device or directory.
                //25    Net name not found.

                Share.InvokeMethod("SetSecurityDescriptor", securityDescriptorInParams, null);
            }
            catch (Exception ex)
            {
                WriteLog(ex,"Unable to set 'FullControl' to 'Everyone' user on folder " + SharedDriveRoot, MethodBase.GetCurrentMethod().Name);
            }
        }


        /// <summary>
        /// Adds an inherited FullControl access entry for a user to the folder's NTFS list on the
        /// share machine. The path's "$" is turned back into ":" so WMI sees "D:\ALShare".
        /// </summary>
        private void AddAccessToSharedFolder(string PhysicalPathofFolder, string SharedDriveName, string RemoteMachineName, string UserName)
        {
            SelectQuery oQuery;
            ManagementScope scope;
            ManagementPath mPath;
            ManagementObject oMethods;
            ManagementBaseObject SecurityDescriptor;
            ManagementBaseObject Win32SecDesc;
            ManagementBaseObject[] Dacl;
            ManagementObject mUserObject = null;
            ManagementObjectSearcher searcher;
            ManagementObjectCollection oReturn;
            ManagementObject sidStringObject;
            ManagementObject TrusteeObject;
            ManagementObject fileACEObject;
            ManagementBaseObject secDesscLists;
            ConnectionOptions options;

            int iAceUser = 0;

            try
            {
                PhysicalPathofFolder = PhysicalPathofFolder.Replace('$', ':');

                options = new ConnectionOptions();
                options.Username = USERNAME;
                options.Password = USERPASSWORD;
                options.EnablePrivileges = true;

                // A share machine with this computer's name is reached locally without
                // credentials.
                if (RemoteMachineName.ToUpper() == Environment.MachineName.ToUpper())
                {
                    scope = new ManagementScope("\\\\" +
                    RemoteMachineName + "\\root\\cimv2", null);
                }
                else
                {
                    System.Net.IPAddress ipObjRes;
                    System.Net.IPHostEntry hostInfo;
                    string hostname = null;

                    // An IP that points back at this computer is recognised by comparing it with
                    // this host's first address.
                    if (System.Net.IPAddress.TryParse(RemoteMachineName, out ipObjRes))
                    {
                        hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                        if (RemoteMachineName == hostInfo.AddressList[0].ToString())
                        {
                            hostname = System.Net.Dns.GetHostName();
                        }
                        else
                        {
                            hostname = GetRemoteMachineNameFromIP(RemoteMachineName);
                        }
                    }
                    if (!string.IsNullOrEmpty(hostname)
                           && (hostname.ToUpper() == Environment.MachineName.ToUpper()))
                    {
                        scope = new ManagementScope("\\\\" +
                            RemoteMachineName + "\\root\\cimv2", null);
                    }
                    else
                    {
                        scope = new ManagementScope("\\\\" +
                        RemoteMachineName + "\\root\\cimv2",
                        options);
                    }

                }

                scope.Connect();

                if (scope.IsConnected)
                {
                    mPath = new ManagementPath("Win32_LogicalFileSecuritySetting");
                    // The WMI key path holds single backslashes here; WMI object paths normally
                    // need them doubled.
                    mPath.Path = @"Win32_LogicalFileSecuritySetting.Path='" + PhysicalPathofFolder + "'";
                    oMethods = new ManagementObject(scope, mPath, null);

                    // get security settings of the object
                    SecurityDescriptor = oMethods.InvokeMethod("GetSecurityDescriptor", null, null);
                    // The Descriptor holds the DACL as an array of Win32_ACE objects, or null when
                    // the folder has no list.
                    Win32SecDesc = SecurityDescriptor.Properties["Descriptor"].Value as ManagementBaseObject;
                    Dacl = Win32SecDesc.Properties["DACL"].Value as ManagementBaseObject[];

                    // Example: an existing list of 3 entries grows to 4, and the new entry goes
                    // into slot 3. A null list becomes a one-slot array filled at index 0.
                    if (Dacl == null)
                    {
                        Dacl = new ManagementBaseObject[1];
                    }
                    else
                    {
                        iAceUser = Dacl.Length;
                        Array.Resize<ManagementBaseObject>(ref Dacl, Dacl.Length + 1);
                    }

                    // Only the name is matched, so the first Win32_Account with that name is used,
                    // whatever its domain.
                    oQuery = new SelectQuery(
                          "Win32_Account", "Name='" + UserName + "'");

                    options = new ConnectionOptions();
                    options.Username = USERNAME;
                    options.Password = USERPASSWORD;
                    options.EnablePrivileges = true;

                    if (RemoteMachineName.ToUpper() == Environment.MachineName.ToUpper())
                    {
                        scope = new ManagementScope("\\\\" +
                        RemoteMachineName + "\\root\\cimv2", null);
                    }
                    else
                    {
                        System.Net.IPAddress ipObjRes;
                        System.Net.IPHostEntry hostInfo;
                        string hostname = null;

                        if (System.Net.IPAddress.TryParse(RemoteMachineName, out ipObjRes))
                        {
                            hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                            if (RemoteMachineName == hostInfo.AddressList[0].ToString())
                            {
                                hostname = System.Net.Dns.GetHostName();
                            }
                            else
                            {
                                hostname = GetRemoteMachineNameFromIP(RemoteMachineName);
                            }
                        }
                        if (!string.IsNullOrEmpty(hostname)
                               && (hostname.ToUpper() == Environment.MachineName.ToUpper()))
                        {
                            scope = new ManagementScope("\\\\" +
                                RemoteMachineName + "\\root\\cimv2", null);
                        }
                        else
                        {
                            scope = new ManagementScope("\\\\" +
                            RemoteMachineName + "\\root\\cimv2",
                            options);
                        }

                    }


                    // A second Connect is made on the freshly built scope used for the account
                    // lookup.
                    scope.Connect();

                    searcher = new ManagementObjectSearcher(scope, oQuery);

                    oReturn = searcher.Get();

                    // If no account matched, mUserObject stays null and reading its SID throws;
                    // the catch logs the failure.
                    foreach (ManagementObject mObject in oReturn)
                    {
                        mUserObject = mObject;
                        break;
                    }

                    sidStringObject = new ManagementObject(string.Format(
                    "Win32_SID.SID='{0}'", (string)mUserObject.Properties["SID"].Value));
                    sidStringObject.Get();

                    TrusteeObject = new ManagementClass(scope,
                    new ManagementPath("Win32_Trustee"),
                     null);

                    // The trustee carries the machine name as its domain and the binary SID read
                    // from Win32_SID.
                    TrusteeObject.Properties["Domain"].Value = RemoteMachineName;
                    TrusteeObject.Properties["Name"].Value = UserName;
                    TrusteeObject.Properties["SID"].Value = sidStringObject.Properties["BinaryRepresentation"].Value;
                    TrusteeObject.Properties["SidLength"].Value =
                        sidStringObject.Properties["SidLength"].Value;
                    TrusteeObject.Properties["SIDString"].Value =
                        sidStringObject.Properties["SID"].Value;

                    fileACEObject = new ManagementClass(scope,
                   new ManagementPath("Win32_ACE"),
                     null);

                    fileACEObject.Properties["AccessMask"].Value = 2032127u;

                    //OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE | NO_PROPAGATE_INHERIT_ACE
                    fileACEObject.Properties["AceFlags"].Value = 0x1 | 0x2 | 0x4;

                    fileACEObject.Properties["AceType"].Value = 0;//ACCESS_ALLOWED_ACE_TYPE
                    fileACEObject.Properties["Trustee"].Value = TrusteeObject;
                    Dacl[iAceUser] = fileACEObject;

                    Win32SecDesc.Properties["DACL"].Value = Dacl;
                    secDesscLists = oMethods.GetMethodParameters("SetSecurityDescriptor");
                    secDesscLists["Descriptor"] = Win32SecDesc;

                    // SetSecurityDescriptor writes the folder's NTFS list on the share machine.
                    // Its status code is not read.
                    oMethods.InvokeMethod("SetSecurityDescriptor", secDesscLists, null);
                }
                else
                {
                    WriteLog(null, "Unable to give access on shared folder " + SharedDriveName + " ot user " + UserName, MethodBase.GetCurrentMethod().Name);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex, "Unable to add access to shared folder " + SharedDriveName + " on machine " + RemoteMachineName +
                    " for user " + UserName, MethodBase.GetCurrentMethod().Name);
            }

        }

        /// <summary>
        /// Returns the name of the parent folder of the share's local path, such as "D:\" for
        /// "D:\ALShare". It returns null when the share is missing or the lookup fails;
        /// WatchForFolderDeletionEvent treats null as fatal.
        /// </summary>
        private string GetPhysicalPathofSharedDrive(string RemoteMachine, string SharedDriveName)
        {
            string sharePath = null;
            SelectQuery oQuery;
            DirectoryInfo shareFolder;
            ManagementScope scope;
            ManagementObjectSearcher searcher;
            ConnectionOptions options;

            System.Net.IPAddress ipObjRes;
            System.Net.IPHostEntry hostInfo;
            string hostname = null;

            try
            {
                // Example: share name "ALShare" gives the filter Name='ALShare'.
                oQuery = new SelectQuery(
                          "Win32_Share", "Name='" + SharedDriveName + "'");
                ManagementPath MPForWMIConnection;

                MPForWMIConnection = new ManagementPath(@"\\"
                    + RemoteMachine + @"\root\CIMV2");

                options = new ConnectionOptions();
                options.EnablePrivileges = true;
                options.Username = USERNAME;
                options.Password = USERPASSWORD;

                if (System.Net.IPAddress.TryParse(RemoteMachine, out ipObjRes))
                {
                    hostInfo = Dns.GetHostEntry(Dns.GetHostName());
                    if (RemoteMachine == hostInfo.AddressList[0].ToString())
                    {
                        hostname = System.Net.Dns.GetHostName();
                    }
                    else
                    {
                        hostname = GetRemoteMachineNameFromIP(RemoteMachine);
                    }
                }
                if (!string.IsNullOrEmpty(hostname)
                       && (hostname.ToUpper() == Environment.MachineName.ToUpper()))
                {
                    scope = new ManagementScope("\\\\" +
                        RemoteMachine + "\\root\\cimv2", null);
                }
                else
                {
                    scope = new ManagementScope("\\\\" +
                    RemoteMachine + "\\root\\cimv2",
                    options);
                }

                scope.Connect();

                if (scope.IsConnected)
                {
                    searcher = new ManagementObjectSearcher(scope, oQuery);
                    // Only the first share returned is used. If there is none the loop does not
                    // run, and null is returned.
                    foreach (ManagementObject FoundDrives in searcher.Get())
                    {
                        sharePath = FoundDrives.Properties["Path"].Value.ToString();
                        shareFolder = new DirectoryInfo(sharePath);
                        // Example: share path "D:\ALShare" gives the Parent "D:\", whose Name is
                        // also "D:\".
                        return shareFolder.Parent.Name;

                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// Finds the parent process through the "Creating Process ID" counter. If that parent looks
        /// like a setup program, it is killed after the user clicks OK. The install is rolled back
        /// first and this process is then ended.
        /// </summary>
        private void AbortInstaller(string Message)
        {
            PerformanceCounter perfCounter = null;
            Process javaProc = null;
            Process currentProcess = null;
            int parentPID = -1;

            try
            {
                // The counter's value is the ID of the process that started this one. It is read
                // as a float and cast back to an int.
                perfCounter = new PerformanceCounter("Process", "Creating Process ID", Process.GetCurrentProcess().ProcessName);
                javaProc = Process.GetProcessById((int)perfCounter.NextValue());
                parentPID = javaProc.Id;


                currentProcess = Process.GetProcessById(parentPID);

                // The parent counts as the setup program when its process name or window title
                // contains "SETUP" in any case.
                if (currentProcess.ProcessName.ToUpper().Contains("SETUP") || currentProcess.MainWindowTitle.ToUpper().Contains("SETUP"))
                {

                    System.Windows.Forms.DialogResult dgR;
                    // A MessageBox given only a message has just an OK button, so closing it
                    // returns OK.
                    dgR = System.Windows.Forms.MessageBox.Show("Aborting installation process due to following reason :" + Message);
                    if (dgR == System.Windows.Forms.DialogResult.OK)
                    {
                        Console.WriteLine("Aborting installation process. Please wait...");
                        // Rollback runs before the kills because it needs the registry install
                        // path, which it deletes last.
                        RemoveInstallation();
                        WriteLog(null, "Aborting installation process due to following reason :" + Message, MethodBase.GetCurrentMethod().Name);
                        // The setup process is killed before this one so it cannot go on to later
                        // steps.
                        currentProcess.Kill();
                        javaProc = Process.GetCurrentProcess();
                        javaProc.Kill();
                        WriteLog(null, "Current Process Aborted" + Message, MethodBase.GetCurrentMethod().Name);
                    }
                }
                else
                {
                    System.Windows.Forms.DialogResult dgR;
                    dgR = System.Windows.Forms.MessageBox.Show("Aborting the process due to following reason :" + Message);
                    if (dgR == System.Windows.Forms.DialogResult.OK)
                    {
                        Console.WriteLine("Aborting installation process. Please wait...");
                        RemoveInstallation();
                        WriteLog(null, "Aborting installation process due to following reason :" + Message, MethodBase.GetCurrentMethod().Name);
                        javaProc = Process.GetCurrentProcess();
                        javaProc.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                // If the counter or process lookup throws, nothing is rolled back. Control returns
                // to the caller, which continues after its AbortInstaller call.
                WriteLog(ex, "Unable to abort installer", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// When the folder exists and was not made by an installer with the same label, the user is
        /// asked in a loop to delete it by hand or cancel. Cancelling aborts the install.
        /// </summary>
        private void WatchForFolderDeletionEvent(string Folderpath, string FolderName,
            string RemoteMachine, bool PhysicalPathGiven, string MajorNumber,
            string MinorNumber, string WelbezaLabel)
        {
            string PhysicalPath = null;

            try
            {
                if (Directory.Exists(Folderpath))
                {
                    // A folder that carries a marker with the same label is accepted at once,
                    // without any prompt.
                    if(IsCreatedBySameVersionInstaller(Folderpath,MajorNumber,MinorNumber, WelbezaLabel))
                    {
                        WriteLog(null, "Folder " + Folderpath + " is created by the same installer version : "
                            + "Welbeza_" + MajorNumber + MinorNumber, MethodBase.GetCurrentMethod().Name);
                        return;
                    }

                    if (!PhysicalPathGiven)
                    {
                        // For the UNC path the share is first looked up on the share machine, and
                        // a failed lookup is treated as fatal.
                        PhysicalPath = GetPhysicalPathofSharedDrive(RemoteMachine, FolderName);

                        if (string.IsNullOrEmpty(PhysicalPath))
                        {
                            WriteLog(null, "Installer will be aborted as unable to retrive the physical path of folder " + Folderpath,
                                MethodBase.GetCurrentMethod().Name);

                            AbortInstaller("Installer will be aborted as unable to retrive the physical path of folder " + Folderpath);
                        }
                    }

                    // The loop continues until the folder is gone, so OK without deleting it just
                    // shows the prompt again.
                    while ((Directory.Exists(Folderpath)))
                    {
                        // Substring drops the last character, the trailing backslash, so
                        // "\\srv\ALShare\" is shown as "\\srv\ALShare".
                        if (System.Windows.Forms.DialogResult.OK == System.Windows.Forms.MessageBox.Show("Shared drive " +
                            Folderpath.Substring(0, Folderpath.Length - 1) +
                            " already exists. Please delete the folder manually and click OK \r\n or click Cancel to abort installation. ",
                            "", System.Windows.Forms.MessageBoxButtons.OKCancel))
                        {
                            Console.WriteLine("Shared drive " +
                            Folderpath.Substring(0, Folderpath.Length - 1) +
                            " already exists. Please delete the folder manually and click OK \r\n" +
                            " or click Cancel to abort installation.");
                        }
                        else
                        {
                            AbortInstaller("Aborting installation as folder(" + Folderpath.Substring(0, Folderpath.Length - 1) +
                            ") already exists and you have selected to cancel the setup");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception in the check or in the prompt loop aborts the install.
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                AbortInstaller("Aborting installer as following exception accored in " + MethodBase.GetCurrentMethod().Name +
                    ". \r\n Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Compares only WelbezaLabel, case-insensitively; the major and minor numbers are not
        /// checked.
        /// </summary>
        private bool IsCreatedBySameVersionInstaller(string directoryPath, string MajorNumber, string MinorNumber, string WelbezaLabel)
        {
            XmlDocument xmlDocument = null;
            string FilePath = null;
            string versionInfo = null;

            try
            {
                // Example: "\\srv\D$\ALShare" gives "\\srv\D$\ALShare\" followed by the marker
                // file name.
                FilePath = directoryPath + @"\" + WELBEZAVERSIONFILENAME;

                if (File.Exists(FilePath))
                {
                    xmlDocument = new XmlDocument();
                    xmlDocument.Load(FilePath);
                    // A marker without the label element makes InnerText throw. The catch returns
                    // false, so the folder is treated as made by another installer.
                    versionInfo = xmlDocument.SelectSingleNode(@"WelbezaVersion/WelbezaLabel").InnerText;

                    if (versionInfo.ToUpper() == WelbezaLabel.ToUpper())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        /// <summary>
        /// Writes the version marker file into a folder that CreateSharedDrive has just created. It
        /// is a small XML document holding the major number, minor number and label, and
        /// IsCreatedBySameVersionInstaller later reads only the label. Failures are logged and do
        /// not stop the install.
        /// </summary>
        private void CreateWelbezaVersionFile(string directoryPath, string MajorNumber, string MinorNumber, string WelbezaLabel)
        {
            string xmlContent = null;
            string FilePath = null;
            XmlDocument xmlDocument = null;
            
            try
            {
                FilePath = directoryPath + @"\" + WELBEZAVERSIONFILENAME;

                xmlContent = "<WelbezaVersion>\r\n\t\t\t\t\t\t\t\t\t<MajorNumber>" + MajorNumber +
                    "</MajorNumber>\r\n\t\t\t\t\t\t\t\t\t<MinorNumber>" + MinorNumber +
                    "</MinorNumber>\r\n\t\t\t\t\t\t\t\t\t<WelbezaLabel>" + WelbezaLabel +
                    "</WelbezaLabel>\r\n\t\t\t\t\t\t\t\t</WelbezaVersion>";

                xmlDocument = new XmlDocument();
                // LoadXml parses the built text, so a value containing < or & throws and no marker
                // is written.
                xmlDocument.LoadXml(xmlContent);
                // Save overwrites an existing marker of the same name.
                xmlDocument.Save(FilePath);

                WriteLog(null, "Create file " + FilePath, MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Loads an XML file, selects one element by XPath and overwrites one of its existing
        /// attributes. It saves only when both the element and the attribute are found, and logs
        /// each miss with the path or attribute name.
        /// </summary>
        private void SetValueForKeyInConfigFile(string FilePath, string KeyPath, string AttributeName, string AttributeValue)
        {
            XmlDocument xmlDoc = null;
            XPathNavigator nav = null;



            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.Load(FilePath);
                nav = xmlDoc.CreateNavigator();

                nav = nav.SelectSingleNode(KeyPath);
                if (nav != null)
                {
                    // MoveToAttribute moves the navigator onto the attribute, so SetValue changes
                    // its text, for example value="false" becomes value="true".
                    if (nav.MoveToAttribute(AttributeName, string.Empty))
                    {
                        nav.SetValue(AttributeValue);
                        xmlDoc.Save(FilePath);
                        WriteLog(null, "'" + AttributeValue + "' is set as the value for attribute " + AttributeName +
                            " from file " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                    else
                    {
                        WriteLog(null, "Unable to set the value (" + AttributeValue + ") for attribute " + AttributeName + " from file " +
                           FilePath + " as attribute not found.", MethodBase.GetCurrentMethod().Name);
                    }
                }
                else
                {
                    WriteLog(null, "Unable to set the value (" + AttributeValue + ") for key " + AttributeName + " from file " +
                         FilePath + " as key path " + KeyPath + " not found.", MethodBase.GetCurrentMethod().Name);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex, "Unable to set the value (" + AttributeValue + ") for key " + AttributeName + " from file " +
                                             FilePath, MethodBase.GetCurrentMethod().Name);
            }
        }


        /// <summary>
        /// Runs the queue, scheduled-task and service uninstall scripts if they are present,
        /// deletes every subfolder of the install directory, and finally deletes the product
        /// registry key.
        /// </summary>
        private void RemoveInstallation()
        {
            Process p = null; 
            string output = null;
            string[] subdirs = null;
            try
            {
                // Each script runs only if it is present. They run one after another, and each one
                // is waited for before the next starts.
                if (File.Exists(GetInstallationDir() + @"Binaries\DeleteQueues.bat"))
                {
                    p = new Process();
                    p.StartInfo.FileName = GetInstallationDir() + @"Binaries\DeleteQueues.bat";

                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;

                    p.Start();

                    output = p.StandardOutput.ReadToEnd();

                    p.WaitForExit();
                    WriteLog(null, output, MethodBase.GetCurrentMethod().Name);
                }

                if (File.Exists(GetInstallationDir() + @"Binaries\UninstallScheduleTasks.bat"))
                {
                    p = new Process();
                    p.StartInfo.FileName = GetInstallationDir() + @"Binaries\UninstallScheduleTasks.bat";

                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;

                    p.Start();

                    output = p.StandardOutput.ReadToEnd();

                    p.WaitForExit();
                    WriteLog(null, output, MethodBase.GetCurrentMethod().Name);
                }

                if (File.Exists(GetInstallationDir() + @"Binaries\UninstallServices.bat"))
                {
                    p = new Process();
                    p.StartInfo.FileName = GetInstallationDir() + @"Binaries\UninstallServices.bat";

                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;

                    p.Start();

                    output = p.StandardOutput.ReadToEnd();

                    p.WaitForExit();
                    WriteLog(null, output, MethodBase.GetCurrentMethod().Name);
                }

                // Only subfolders are deleted. Files directly in the install directory, such as
                // the log, remain.
                subdirs = Directory.GetDirectories(GetInstallationDir(), "*.*", SearchOption.TopDirectoryOnly);

                foreach (string dir in subdirs)
                {
                    try
                    {
                        // A folder that is locked or already gone is skipped so the remaining
                        // folders are still removed.
                        Directory.Delete(dir, true);
                    }
                    catch (Exception)
                    {
                    }

                }
                // After this deletion GetInstallationDir returns null for the rest of the run.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Welbeza");

                WriteLog(null, "Deleted registry key 'SOFTWARE\\Welbeza'", MethodBase.GetCurrentMethod().Name);

            }
            catch (Exception ex)
            {
                WriteLog(ex, "Unable to remove installation. Please do it manually.", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Asks the remote machine at IPAddress for its computer name over WMI, connecting as
        /// ALUser. Returns null on failure.
        /// </summary>
        private string GetRemoteMachineNameFromIP(string IPAddress)
        {
            ConnectionOptions options;
            ManagementScope scopeIP; 
            ObjectQuery query;
            ManagementObjectSearcher searcherIP;
            try
            {
                options = new ConnectionOptions();
                options.EnablePrivileges = true;
                options.Username = USERNAME;
                options.Password = USERPASSWORD;

                // The scope path is built from the IP text, such as "\\<ip>\root\cimv2", and
                // always uses ALUser's credentials.
                scopeIP = new ManagementScope("\\\\" + IPAddress + "\\root\\cimv2", options);

                scopeIP.Connect();
                query = new ObjectQuery("Select * from Win32_ComputerSystem");
                searcherIP = new ManagementObjectSearcher(scopeIP, query);

                foreach (ManagementObject share in searcherIP.Get())
                {
                    // Win32_ComputerSystem has one instance per machine, so the first result's
                    // Name is that machine's computer name.
                    return share["Name"].ToString();
                }
                return null;
            }
            catch (Exception ex)
            {
                
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// Builds a share security descriptor with inheritable FullControl entries for the local
        /// ALUser and Everyone. ControlFlags 4 is SE_DACL_PRESENT, so the list is applied.
        /// </summary>
        private ManagementBaseObject GetSecurityDescriptor()
        {
            try
            {
                // Translate resolves the local ALUser name to its SID and throws if the account
                // does not exist. The catch then returns null.
                NTAccount account = new NTAccount(System.Environment.MachineName, USERNAME);
                SecurityIdentifier sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
                // GetBinaryForm fills the byte array in the form that Win32_Trustee.SID expects.
                byte[] sidArray = new byte[sid.BinaryLength];
                sid.GetBinaryForm(sidArray, 0);
                ManagementObject trustee = new ManagementClass(
                    new ManagementPath("Win32_Trustee"), null);
                trustee["Domain"] = System.Environment.MachineName;
                trustee["Name"] = USERNAME;
                trustee["SID"] = sidArray;

                ManagementObject ace = new ManagementClass(new ManagementPath("Win32_Ace"), null);
                ace["AccessMask"] = 2032127;
                // 1 | 2 marks the entry to be inherited by files and subfolders, like the folder
                // entries elsewhere but without the no-propagate flag.
                ace["AceFlags"] = 1 | 2; 
                ace["AceType"] = 0;
                ace["Trustee"] = trustee;

                // The Everyone account is found by name through WMI on this computer, and the
                // first match is used.
                ManagementObjectSearcher searcherAccount = new ManagementObjectSearcher(new ManagementScope("\\\\" + System.Environment.MachineName + "\\root\\cimv2"), new SelectQuery("Win32_Account", "Name='Everyone'"));
                ManagementObjectCollection objectsAccount = searcherAccount.Get();
                ManagementObject everyOnealcountObject = null;
                foreach (ManagementObject objAccount in objectsAccount)
                {
                    everyOnealcountObject = objAccount;
                    break;
                }
                ManagementObject everyOnesidStringObject = new ManagementObject(string.Format(
                    "Win32_SID.SID='{0}'", (string)everyOnealcountObject.Properties["SID"].Value));
                everyOnesidStringObject.Get();
                // The binary SID comes from Win32_SID's BinaryRepresentation, the same source the
                // shared-folder entries use.
                sidArray = (byte[])everyOnesidStringObject.Properties["BinaryRepresentation"].Value;

                ManagementObject everyOneTrusteeObject = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
                everyOneTrusteeObject["Domain"] = System.Environment.MachineName;

                everyOneTrusteeObject["Name"] = "EveryOne";
                everyOneTrusteeObject["SID"] = sidArray;

                ManagementObject everyOneAceObject = new ManagementClass(new ManagementPath("Win32_Ace"), null);
                everyOneAceObject["AccessMask"] = 2032127;

                everyOneAceObject["AceFlags"] = 1 | 2;

                everyOneAceObject["AceType"] = 0;//ACCESS_ALLOWED_ACE_TYPE
                everyOneAceObject["Trustee"] = everyOneTrusteeObject;

                ManagementObject securityDescriptor = new ManagementClass(
                    new ManagementPath("Win32_SecurityDescriptor"), null);
                securityDescriptor["ControlFlags"] = 4; //SE_DACL_PRESENT
                // The list holds two allow entries, ALUser first and Everyone second.
                securityDescriptor["DACL"] = new object[] { ace, everyOneAceObject };
                return securityDescriptor;
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// Hides CMS and Campaign Manager entries in the client UI XML and shifts the Order values
        /// of later siblings down by one. Each file edit has its own try block, so one failure does
        /// not stop the others.
        /// </summary>
        private void ProcessXMLFileChangesForGARRETRAAndTeradata(string SharedDriveRoot)
        {
            string FilePath = null;
            string installationDir = null;
            XmlDocument xmlDoc = null;
            XPathNavigator nav = null;
            XPathNavigator subNav = null;
            XPathNavigator tempNav = null;
            XPathExpression exp;
            XPathNodeIterator results;
            string deletedSectionOrder = null;
            int currentSectionOrder = 0;
            int order = 0;

            try
            {

                installationDir = GetInstallationDir();


                #region Code for Offer manager settings

                try
                {
                    FilePath = installationDir + @"ClientTemplate\CampaignManager\Configuration\XML\SolutionConfiguration.xml";

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        // The node's text is set to "No" when the node is present. A missing node
                        // is logged and the file is not saved.
                        if (nav.SelectSingleNode(@"SolutionConfiguration/SETTINGS/SHOWTREATMENTLISTONOFFERSCREEN") != null)
                        {
                            nav.SelectSingleNode(@"SolutionConfiguration/SETTINGS/SHOWTREATMENTLISTONOFFERSCREEN").SetValue("No");

                            xmlDoc.Save(FilePath);
                        }
                        else
                        {
                            WriteLog(null, "Node does not exists for Xpath \"SolutionConfiguration/SETTINGS/SHOWTREATMENTLISTONOFFERSCREEN\"" +
                                " from file : " + FilePath, MethodBase.GetCurrentMethod().Name);
                        }

                    }

                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for Remove Offers node and Create Teradata in Offer creation mode

                try
                {
                    FilePath = installationDir + @"ClientTemplate\Configuration\XML\TenantName_TaskPane.xml";

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        //Remove CMS Node
                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']"
                            + @"/Section [@SectionName='CMS']") != null)
                        {
                            subNav = nav.SelectSingleNode(@"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']"
                                    + @"/Section [@SectionName='Offer Management']/URLParamList/Param [@Name='CreateInCognito']");

                            // The CreateInCognito param must exist; a null navigator throws and
                            // the catch skips this file.
                            if (subNav.MoveToAttribute("Value", ""))
                            {
                                subNav.SetValue("False");
                                subNav.MoveToParent();
                            }
                            else
                            {
                                WriteLog(null, "Node does not exists on Xpath \"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']" +
                                    "/Section [@SectionName='Offer Management']/URLParamList/Param [@Name='CreateInCognito']\"" + " from file : " + FilePath, MethodBase.GetCurrentMethod().Name);
                            }

                            subNav = nav.SelectSingleNode(@"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']"
                                        + @"/Section [@SectionName='CMS']");
                            // currentSectionOrder is shared by every block in this method, so an
                            // empty Order keeps the value left by an earlier block.
                            deletedSectionOrder = subNav.GetAttribute("Order", "");

                            //Delete Node
                            if (!string.IsNullOrEmpty(deletedSectionOrder))
                            {
                                // Convert.ToInt16 limits Order values to the short range and
                                // throws on text that is not a number.
                                currentSectionOrder = Convert.ToInt16(deletedSectionOrder);
                            }
                            // DeleteSelf removes the element from the document and leaves the
                            // navigator on its parent.
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            subNav = nav.SelectSingleNode(@"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']"
                                        + @"/Section [@SectionName='Offer Management']");
                            if (subNav != null)
                            {
                                //Create Booelan Flag to "Yes" to indicate Standard Solution
                                if (string.IsNullOrEmpty(subNav.GetAttribute("IsStandardSolution", "")))
                                {
                                    // CreateAttribute adds IsStandardSolution="Yes" to the Offer
                                    // Management element. If the attribute already has a non-empty
                                    // value, that value is overwritten instead.
                                    subNav.CreateAttribute("", "IsStandardSolution", "", "Yes");
                                    WriteLog(null, @"Value for Attribute IsStandardSolution is set to Yes on Xpath ""TaskPanes/TaskPane " +
                                        @"[@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']/Section [@SectionName='Offer Management']""" +
                                        " from file : " + FilePath, MethodBase.GetCurrentMethod().Name);
                                }
                                else if (subNav.MoveToAttribute("IsStandardSolution", ""))
                                {
                                    subNav.SetValue("Yes");
                                    subNav.MoveToParent();
                                    WriteLog(null, @"Value for Attribute IsStandardSolution is set to Yes on Xpath ""TaskPanes/TaskPane " +
                                        @"[@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']/Section [@SectionName='Offer Management']""" +
                                        " from file : " + FilePath, MethodBase.GetCurrentMethod().Name);
                                }
                                
                            }
                            else
                            {
                                WriteLog(null, "Node does not exists on Xpath \"TaskPanes/TaskPane [@TaskPaneName='Solutions']/"
                                + "TaskPaneDetails [@TaskPaneTitle='MOM']/Section [@SectionName='Offer Management']" +
                                "\" from file : " + FilePath, MethodBase.GetCurrentMethod().Name);
                            }
                            exp = nav.Compile(@"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']/Section");
                            // Sorting by number is only needed for a stable walk; each section
                            // after the deleted one drops by one. With orders 1,2,3,4 and 2
                            // deleted, the result is 1,2,3.
                            exp.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number); //Adding Sorting

                            results = nav.Select(exp);
                            while (results.MoveNext())
                            {
                                // GetAttribute returns an empty string for a missing Order, and
                                // Convert.ToInt16 of an empty string throws, so every section
                                // needs an Order.
                                order = Convert.ToInt16(results.Current.GetAttribute("Order", ""));

                                if (order > currentSectionOrder)
                                {

                                    // Assumes every shifted section has a Text child with an Order
                                    // attribute, or a null navigator throws.
                                    tempNav = results.Current.SelectSingleNode("Text");
                                    if (tempNav.MoveToAttribute("Order", ""))
                                    {
                                        tempNav.SetValue((order - 1).ToString());
                                        tempNav.MoveToParent();
                                    }

                                    // The section's own Order is rewritten, and the navigator
                                    // returns to the element so the iterator can continue.
                                    results.Current.MoveToAttribute("Order", "");
                                    results.Current.SetValue((order - 1).ToString());
                                    results.Current.MoveToParent();

                                }
                            }

                            // The file is saved once after all changes, so an error part-way
                            // leaves the file on disk unchanged.
                            xmlDoc.Save(FilePath);
                        }
                        else
                        {
                            WriteLog(null, "Node does not exists on Xpath \"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails "
                                + "[@TaskPaneTitle='MOM']/Section [@SectionName='CMS']\" from file : " + FilePath, MethodBase.GetCurrentMethod().Name);
                        }


                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }

                }
                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for Remove Campaign Manager Node From Administration
                try
                {
                    FilePath = installationDir + @"ClientTemplate\Configuration\XML\TenantName_TaskPane.xml";

                    if (File.Exists(FilePath))
                    {
                        // The file is loaded again, so this block sees the CMS removal already
                        // saved by the previous block.
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        //Remove Configure Campaign Manager Node
                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Administration']/Section [@SectionName='ConfigureCamapignManager']") != null)
                        {
                            subNav = nav.SelectSingleNode(@"TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                                    + @"[@TaskPaneTitle='Administration']/Section [@SectionName='ConfigureOfferManager']/URLParamList/"
                                    + @"Param [@Name='CreateInCognito']");

                            if (subNav.MoveToAttribute("Value", ""))
                            {
                                subNav.SetValue("False");
                                subNav.MoveToParent();
                            }
                            else
                            {
                                WriteLog(null, @"Node does not exists on Xpath ""TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                                    + @"[@TaskPaneTitle='Administration']/Section [@SectionName='ConfigureCamapignManager']/URLParamList/"
                                    + @"Param [@Name='CreateInCognito']"" from file : " + FilePath, MethodBase.GetCurrentMethod().Name);
                            }


                            subNav = nav.SelectSingleNode(@"TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                                    + @"[@TaskPaneTitle='Administration']/Section [@SectionName='ConfigureCamapignManager']");
                            deletedSectionOrder = subNav.GetAttribute("Order", "");

                            //Delete Node
                            if (!string.IsNullOrEmpty(deletedSectionOrder))
                            {
                                currentSectionOrder = Convert.ToInt16(deletedSectionOrder);
                            }
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            exp = nav.Compile(@"TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                                    + @"[@TaskPaneTitle='Administration']/Section");
                            exp.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number); //Adding Sorting

                            results = nav.Select(exp);
                            while (results.MoveNext())
                            {
                                order = Convert.ToInt16(results.Current.GetAttribute("Order", ""));

                                if (order > currentSectionOrder)
                                {

                                    results.Current.MoveToAttribute("Order", "");
                                    results.Current.SetValue((order - 1).ToString());
                                    results.Current.MoveToParent();

                                }
                            }

                            xmlDoc.Save(FilePath);


                        }
                        else
                        {
                            WriteLog(null, @"Node does not exists in Xpath ""TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                                + @"[@TaskPaneTitle='Administration']/Section [@SectionName='ConfigureCamapignManager']"" from file : " 
                                + FilePath, MethodBase.GetCurrentMethod().Name);
                        }

                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for hide CMS tab in administration settings

                try
                {
                    FilePath = installationDir + @"ClientTemplate\Administration\Configuration\XML\FormBuilder"
                             + @"\frmWelbezaSettings_FormConfiguration.xml";

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        if (nav.SelectSingleNode("Form/Section [@Name='CAMPAIGNMANAGERSETTINGS']") != null)
                        {
                            subNav = nav.SelectSingleNode("Form/Section [@Name='CAMPAIGNMANAGERSETTINGS']");
                            // Here the Order is converted with no empty check, so a section
                            // without an Order throws and the file is not saved.
                            currentSectionOrder = Convert.ToInt16(subNav.GetAttribute("Order", ""));

                            //Delete Node
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            // Sections are visited in document order with no sort. Only values
                            // above the deleted one drop by one, so the visiting order does not
                            // change the result.
                            results = nav.Select(@"Form/Section");
                            while (results.MoveNext())
                            {
                                order = Convert.ToInt16(results.Current.GetAttribute("Order", ""));

                                if (order > currentSectionOrder)
                                {
                                    tempNav = results.Current;
                                    if (tempNav.MoveToAttribute("Order", ""))
                                    {
                                        tempNav.SetValue((order - 1).ToString());
                                        tempNav.MoveToParent();
                                    }

                                }
                            }

                            xmlDoc.Save(FilePath);
                        }
                        else
                        {
                            WriteLog(null, "Node does not exists in Xpath \"Form/Section [@Name='CAMPAIGNMANAGERSETTINGS']\" from file : "
                                + FilePath, MethodBase.GetCurrentMethod().Name);
                        }


                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for Remove Offers node in Level Bar

                try
                {
                    FilePath = installationDir + @"ClientTemplate\Configuration\XML\LeftBarConfiguration_Hierarchy.xml";

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        // Left bar pages are nested PAGE elements, and only the child named
                        // CampaignManager under the MOM page is removed.
                        if (nav.SelectSingleNode("TASKPANELIST/PAGE [@DisplayName='MOM']/PAGE [@Name='CampaignManager']") != null)
                        {
                            subNav = nav.SelectSingleNode("TASKPANELIST/PAGE [@DisplayName='MOM']/PAGE [@Name='CampaignManager']");
                            deletedSectionOrder = subNav.GetAttribute("Order", "");

                            //Delete Node
                            if (!string.IsNullOrEmpty(deletedSectionOrder))
                            {
                                currentSectionOrder = Convert.ToInt16(deletedSectionOrder);
                            }
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            // Example: with sibling Orders 1, 2 and 3 and the page with 2 removed,
                            // the remaining pages become 1 and 2.
                            exp = nav.Compile(@"TASKPANELIST/PAGE [@DisplayName='MOM']/PAGE");
                            exp.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number); //Adding Sorting

                            results = nav.Select(exp);
                            while (results.MoveNext())
                            {
                                order = Convert.ToInt16(results.Current.GetAttribute("Order",""));

                                if (order > currentSectionOrder)
                                {

                                    results.Current.MoveToAttribute("Order", "");
                                    results.Current.SetValue((order-1).ToString());
                                    results.Current.MoveToParent();

                                }
                            }


                            xmlDoc.Save(FilePath);


                        }
                        else
                        {
                            WriteLog(null, "Node does not exists in Xpath \"TASKPANELIST/PAGE [@DisplayName='MOM']/PAGE [@Name='CampaignManager']\" from file : "
                                + FilePath, MethodBase.GetCurrentMethod().Name);
                        }


                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for Remove Campaign Manager Node from Administration in Level Bar          

                try
                {
                    FilePath = installationDir + @"ClientTemplate\Configuration\XML\LeftBarConfiguration_Hierarchy.xml";

                    if (File.Exists(FilePath))
                    {
                        // The file is loaded afresh, so it includes the page removal saved just
                        // before.
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        if (nav.SelectSingleNode("TASKPANELIST/PAGE [@DisplayName='Administration']/PAGE [@Name='Campaign Manager Admin']") != null)
                        {
                            subNav = nav.SelectSingleNode("TASKPANELIST/PAGE [@DisplayName='Administration']/PAGE [@Name='Campaign Manager Admin']");
                            deletedSectionOrder = subNav.GetAttribute("Order", "");

                            //Delete Node
                            if (!string.IsNullOrEmpty(deletedSectionOrder))
                            {
                                currentSectionOrder = Convert.ToInt16(deletedSectionOrder);
                            }
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            exp = nav.Compile(@"TASKPANELIST/PAGE [@DisplayName='Administration']/PAGE");
                            exp.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number); //Adding Sorting

                            results = nav.Select(exp);
                            while (results.MoveNext())
                            {
                                order = Convert.ToInt16(results.Current.GetAttribute("Order", ""));

                                if (order > currentSectionOrder)
                                {

                                    results.Current.MoveToAttribute("Order", "");
                                    results.Current.SetValue((order - 1).ToString());
                                    results.Current.MoveToParent();

                                }
                            }


                            xmlDoc.Save(FilePath);


                        }
                        else
                        {
                            WriteLog(null, "Node does not exists in Xpath \"TASKPANELIST/PAGE [@DisplayName='Administration']/PAGE [@Name='Campaign Manager Admin']\" from file : "
                                + FilePath, MethodBase.GetCurrentMethod().Name);
                        }


                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for Change Name of Offer in Campaign Manager in Level Bar

                try
                {
                    FilePath = installationDir + @"ClientTemplate\CampaignManager\Configuration\XML\CampaignManager_TaskPane.xml";

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManager']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager']") != null)
                        {
                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManager']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager']");
                            // IsHeaderPresent is changed only if it already exists; it is never
                            // created.
                            if (subNav.MoveToAttribute("IsHeaderPresent", ""))
                            {
                                subNav.SetValue("False");
                                subNav.MoveToParent();
                            }

                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManager']/TaskPaneDetails "
                                + @"[@TaskPaneTitle='Campaign Manager']");
                            // Every section under this pane is hidden, either by creating
                            // Visible="False" or by overwriting an existing Visible value.
                            results = subNav.Select(@"Section");
                            
                            while (results.MoveNext())
                            {
                                if (string.IsNullOrEmpty(results.Current.GetAttribute("Visible", "")))
                                {
                                    results.Current.CreateAttribute("", "Visible", "", "False");
                                }
                                else
                                {
                                    tempNav = results.Current;
                                    if (tempNav.MoveToAttribute("Visible", ""))
                                    {
                                        tempNav.SetValue("False");
                                        tempNav.MoveToParent();
                                    }

                                }
                            }
                            
                        }

                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignSetup_Pane']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Setup']") != null)
                        {

                            //Changes for Campaign Setup Node
                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignSetup_Pane']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Setup']");
                            if (subNav.MoveToAttribute("DisplayTextID", ""))
                            {
                                subNav.SetValue("CampaignManager_OfferManager_Shared");
                                subNav.MoveToParent();
                            }

                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignSetup_Pane']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Setup']/Section [@SectionName='Offers']");
                            // The Offers section is moved to position 1, and the loop below hides
                            // every other section of the pane.
                            if (subNav.MoveToAttribute("Order", ""))
                            {
                                subNav.SetValue("1");
                                subNav.MoveToParent();
                            }

                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignSetup_Pane']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Setup']/Section [@SectionName='Offers']/URLParamList/Param [@Name='CreateInCognito']");
                            if (subNav.MoveToAttribute("Value", ""))
                            {
                                subNav.SetValue("False");
                                subNav.MoveToParent();
                            }

                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignSetup_Pane']/TaskPaneDetails "
                                        + @"[@TaskPaneTitle='Campaign Setup']");
                            results = subNav.Select(@"Section");
                            while (results.MoveNext())
                            {
                                // GetAttribute returns an empty string rather than null when the
                                // attribute is missing, so sections without a SectionName are
                                // hidden too.
                                if (results.Current.GetAttribute("SectionName", "") != null &&
                                   results.Current.GetAttribute("SectionName","").ToUpper() != "OFFERS")
                                {
                                    if (string.IsNullOrEmpty(results.Current.GetAttribute("Visible", "")))
                                    {
                                        results.Current.CreateAttribute("", "Visible", "", "False");
                                    }
                                    else
                                    {
                                        tempNav = results.Current;
                                        if (tempNav.MoveToAttribute("Visible", ""))
                                        {
                                            tempNav.SetValue("False");
                                            tempNav.MoveToParent();
                                        }

                                    }
                                }
                            }

                        }
                        //Changes for Campaign Manager Admin Node
                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager Admin']") != null)
                        {

                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager Admin']");
                            if (subNav.MoveToAttribute("DisplayTextID", ""))
                            {
                                subNav.SetValue("CampaignManager_OfferManagerAdmin_Shared");
                                subNav.MoveToParent();
                            }
                        }
                        else
                        {
                            WriteLog(null, "Node does not exists on xpath \"TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails"
                                + " [@TaskPaneTitle='Campaign Manager Admin']\" in file " + FilePath,  MethodBase.GetCurrentMethod().Name);
                        }

                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager Admin']") != null)
                        {
                            // A missing ExtractTemplates section leaves subNav null, and
                            // GetAttribute throws, so none of this file's changes are saved.
                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager Admin']/Section [@SectionName='ExtractTemplates']");
                            if (string.IsNullOrEmpty(subNav.GetAttribute("Visible", "")))
                            {
                                subNav.CreateAttribute("", "Visible", "", "False");
                            }
                            else if (subNav.MoveToAttribute("Visible", ""))
                            {
                                subNav.SetValue("False");
                                subNav.MoveToParent();
                            }
                        }
                        // One save covers the edits to all panes of this file.
                        xmlDoc.Save(FilePath);
                    }

                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }


                    // The planner file is handled inside the same try block, so an error in the
                    // previous file skips it too.
                    FilePath = installationDir + @"ClientTemplate\StrategicPlanner\Configuration\XML\StrategicPlanner_TaskPane.xml";

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();
                        //Changes for Campaign Manager Admin Node in Strategic Planner

                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager Admin']") != null)
                        {
                            if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager Admin']") != null)
                            {

                                subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails "
                                + @"[@TaskPaneTitle='Campaign Manager Admin']");
                                if (subNav.MoveToAttribute("DisplayTextID", ""))
                                {
                                    subNav.SetValue("CampaignManager_OfferManagerAdmin_Shared");
                                    subNav.MoveToParent();
                                }
                            }
                            else
                            {
                                WriteLog(null, "Node does not exists on xpath \"TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails"
                                    + " [@TaskPaneTitle='Campaign Manager Admin']\" in file " + FilePath,  MethodBase.GetCurrentMethod().Name);
                            }
                            subNav = nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='CampaignManagerAdmin']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Campaign Manager Admin']/Section [@SectionName='ExtractTemplates']");
                            if (string.IsNullOrEmpty(subNav.GetAttribute("Visible", "")))
                            {
                                subNav.CreateAttribute("", "Visible", "", "False");
                            }
                            else if (subNav.MoveToAttribute("Visible", ""))
                            {
                                subNav.SetValue("False");
                                subNav.MoveToParent();
                            }
                        }
                        xmlDoc.Save(FilePath);
                    }

                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }

                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion

                #region code to modify Campaign Management settings form
                XmlNodeList subSections;

                try
                {
                    FilePath = installationDir + @"ClientTemplate\CampaignManager\Configuration\XML\FormBuilder\CampaignManagementSettings_FormConfiguration.xml";                    

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();
                       
                        subSections = xmlDoc.SelectNodes("Form/Section");


                        // Removing nodes while walking a SelectNodes result is allowed here
                        // because that list is a snapshot. Only the Offer and Access Control
                        // sections remain, with Order set to 1 and 2.
                        foreach (XmlNode node in subSections)
                        {

                            // Each Section needs a Heading attribute. A missing one throws, and
                            // nothing is saved.
                            string sectionName = node.Attributes["Heading"].Value;

                            //File to be modifed to retain sections for Offers and Access Control as part of Standard Changes
                            if(sectionName.ToUpper() != "OFFER MANAGEMENT SETTINGS" && sectionName.ToUpper() != "ACCESS CONTROL")
                            {

                                // RemoveChild on the root element needs each Section to be its
                                // direct child, which the Form/Section query already ensures.
                                xmlDoc.DocumentElement.RemoveChild(node);                              
                            }

                            //change made to update the display order of section
                            if(sectionName.ToUpper() == "OFFER MANAGEMENT SETTINGS")
                            {
                                node.Attributes["Order"].Value = "1";
                            }
                            else if(sectionName.ToUpper() == "ACCESS CONTROL")
                            {
                                node.Attributes["Order"].Value = "2";
                            }
                        }
                        xmlDoc.Save(FilePath);
                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }
                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion
            }
            catch (Exception ex)
            {
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Removes the Offer Management entries from the task pane and left bar files, and shifts
        /// the Order values of later siblings down by one.
        /// </summary>
        private void ProcessXMLFileForStandardInstallation(string SharedDriveRoot)
        {
            string FilePath = null;
            string installationDir = null;
            XmlDocument xmlDoc = null;
            XPathNavigator nav = null;
            XPathNavigator subNav = null;
            XPathNavigator tempNav = null;
            XPathExpression exp;
            XPathNodeIterator results;
            string deletedSectionOrder = null;
            int currentSectionOrder = 0;
            int order = 0;

            try
            {

                installationDir = GetInstallationDir();

                #region Code for Remove Offers node and Create Teradata in Offer creation mode

                try
                {
                    FilePath = installationDir + @"ClientTemplate\Configuration\XML\TenantName_TaskPane.xml";

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        //Remove Offer Node
                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']"
                            + @"/Section [@SectionName='Offer Management']") != null)
                        {
                            subNav = nav.SelectSingleNode(@"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']"
                                        + @"/Section [@SectionName='Offer Management']");
                            // Example: removing Offer Management with Order 2 from sections 1 to 4
                            // leaves the other sections numbered 1, 2 and 3.
                            deletedSectionOrder = subNav.GetAttribute("Order", "");

                            //Delete Node
                            if (!string.IsNullOrEmpty(deletedSectionOrder))
                            {
                                currentSectionOrder = Convert.ToInt16(deletedSectionOrder);
                            }
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            exp = nav.Compile(@"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails [@TaskPaneTitle='MOM']/Section");
                            exp.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number); //Adding Sorting

                            results = nav.Select(exp);
                            while (results.MoveNext())
                            {
                                order = Convert.ToInt16(results.Current.GetAttribute("Order", ""));

                                if (order > currentSectionOrder)
                                {

                                    // Each shifted section must have a Text child, as in the CMS
                                    // removal. A missing one throws, and the file is not saved.
                                    tempNav = results.Current.SelectSingleNode("Text");
                                    if (tempNav.MoveToAttribute("Order", ""))
                                    {
                                        tempNav.SetValue((order - 1).ToString());
                                        tempNav.MoveToParent();
                                    }

                                    results.Current.MoveToAttribute("Order", "");
                                    results.Current.SetValue((order - 1).ToString());
                                    results.Current.MoveToParent();

                                }
                            }

                            xmlDoc.Save(FilePath);
                        }
                        else
                        {
                            WriteLog(null, "Node does not exists on Xpath \"TaskPanes/TaskPane [@TaskPaneName='Solutions']/TaskPaneDetails "
                                + "[@TaskPaneTitle='MOM']/Section [@SectionName='Offer Management']\" from file : " + FilePath, 
                                MethodBase.GetCurrentMethod().Name);
                        }


                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }

                }
                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for Remove Offers Configuration Node From Administration

                try
                {
                    FilePath = installationDir + @"ClientTemplate\Configuration\XML\TenantName_TaskPane.xml";

                    if (File.Exists(FilePath))
                    {
                        // The file is loaded afresh, so it contains the Offer Management removal
                        // saved by the previous block.
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        //Remove Configure Offer Manager Node
                        if (nav.SelectSingleNode("TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                            + @"[@TaskPaneTitle='Administration']/Section [@SectionName='ConfigureOfferManager']") != null)
                        {
                            subNav = nav.SelectSingleNode(@"TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                                    + @"[@TaskPaneTitle='Administration']/Section [@SectionName='ConfigureOfferManager']");
                            // currentSectionOrder carries over from the previous block when this
                            // Order is empty.
                            deletedSectionOrder = subNav.GetAttribute("Order", "");

                            //Delete Node
                            if (!string.IsNullOrEmpty(deletedSectionOrder))
                            {
                                currentSectionOrder = Convert.ToInt16(deletedSectionOrder);
                            }
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            exp = nav.Compile(@"TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                                    + @"[@TaskPaneTitle='Administration']/Section");
                            exp.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number); //Adding Sorting

                            results = nav.Select(exp);
                            while (results.MoveNext())
                            {
                                order = Convert.ToInt16(results.Current.GetAttribute("Order", ""));

                                if (order > currentSectionOrder)
                                {

                                    results.Current.MoveToAttribute("Order", "");
                                    results.Current.SetValue((order - 1).ToString());
                                    results.Current.MoveToParent();

                                }
                            }

                            xmlDoc.Save(FilePath);

                        }
                        else
                        {
                            WriteLog(null, @"Node does not exists in Xpath ""TaskPanes/TaskPane [@TaskPaneName='AdminTools']/TaskPaneDetails "
                                + @"[@TaskPaneTitle='Administration']/Section [@SectionName='ConfigureOfferManager']"" from file : "
                                + FilePath, MethodBase.GetCurrentMethod().Name);
                        }

                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for Remove Offers node in Level Bar

                try
                {
                    FilePath = installationDir + @"ClientTemplate\Configuration\XML\LeftBarConfiguration_Hierarchy.xml";

                    if (File.Exists(FilePath))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        // Removes the Offer Management page under MOM in the left bar and
                        // renumbers its siblings.
                        if (nav.SelectSingleNode("TASKPANELIST/PAGE [@DisplayName='MOM']/PAGE [@Name='Offer Management']") != null)
                        {
                            subNav = nav.SelectSingleNode("TASKPANELIST/PAGE [@DisplayName='MOM']/PAGE [@Name='Offer Management']");
                            deletedSectionOrder = subNav.GetAttribute("Order", "");

                            //Delete Node
                            if (!string.IsNullOrEmpty(deletedSectionOrder))
                            {
                                currentSectionOrder = Convert.ToInt16(deletedSectionOrder);
                            }
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            exp = nav.Compile(@"TASKPANELIST/PAGE [@DisplayName='MOM']/PAGE");
                            exp.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number); //Adding Sorting

                            results = nav.Select(exp);
                            while (results.MoveNext())
                            {
                                order = Convert.ToInt16(results.Current.GetAttribute("Order", ""));

                                if (order > currentSectionOrder)
                                {

                                    results.Current.MoveToAttribute("Order", "");
                                    results.Current.SetValue((order - 1).ToString());
                                    results.Current.MoveToParent();

                                }
                            }


                            xmlDoc.Save(FilePath);


                        }
                        else
                        {
                            WriteLog(null, "Node does not exists in Xpath \"TASKPANELIST/PAGE [@DisplayName='MOM']/PAGE [@Name='Offer Management']\" from file : "
                                + FilePath, MethodBase.GetCurrentMethod().Name);
                        }


                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion


                #region Code for Remove Offers Admin node in Level Bar          

                try
                {
                    FilePath = installationDir + @"ClientTemplate\Configuration\XML\LeftBarConfiguration_Hierarchy.xml";

                    if (File.Exists(FilePath))
                    {
                        // The file is loaded afresh, including the page removal saved by the
                        // previous block.
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(FilePath);

                        nav = xmlDoc.CreateNavigator();

                        if (nav.SelectSingleNode("TASKPANELIST/PAGE [@DisplayName='Administration']/PAGE [@Name='Offer Management Admin']") != null)
                        {
                            subNav = nav.SelectSingleNode("TASKPANELIST/PAGE [@DisplayName='Administration']/PAGE [@Name='Offer Management Admin']");
                            deletedSectionOrder = subNav.GetAttribute("Order", "");

                            //Delete Node
                            if (!string.IsNullOrEmpty(deletedSectionOrder))
                            {
                                currentSectionOrder = Convert.ToInt16(deletedSectionOrder);
                            }
                            subNav.DeleteSelf();
                            nav.MoveToRoot();

                            exp = nav.Compile(@"TASKPANELIST/PAGE [@DisplayName='Administration']/PAGE");
                            exp.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number); //Adding Sorting

                            results = nav.Select(exp);
                            while (results.MoveNext())
                            {
                                order = Convert.ToInt16(results.Current.GetAttribute("Order", ""));

                                if (order > currentSectionOrder)
                                {

                                    results.Current.MoveToAttribute("Order", "");
                                    results.Current.SetValue((order - 1).ToString());
                                    results.Current.MoveToParent();

                                }
                            }


                            xmlDoc.Save(FilePath);


                        }
                        else
                        {
                            WriteLog(null, "Node does not exists in Xpath \"TASKPANELIST/PAGE [@DisplayName='Administration']/PAGE [@Name='Offer Management Admin']\" from file : "
                                + FilePath, MethodBase.GetCurrentMethod().Name);
                        }


                    }
                    else
                    {
                        WriteLog(null, "File does not exists at location : " + FilePath, MethodBase.GetCurrentMethod().Name);
                    }
                }

                catch (Exception ex)
                {
                    WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Each block has its own catch, so this outer catch sees only errors from reading
                // the install directory.
                WriteLog(ex, null, MethodBase.GetCurrentMethod().Name);
            }
        }


        #endregion
      }
    #endregion
}
