/*
 * Reads installation settings from a single command-line argument and runs either the pre-install
 * or the post-install configuration steps on a Welbeza server. The first argument is split on
 * "$AL$" into KEY=value entries, and the recognised values are kept in locals. BeforeInstallation
 * then picks the branch. "Yes" clears the log and sets up environment variables and the
 * installation user. "No" runs the long post-install sequence on one InstallationHelper built with
 * the password, which holds any state the steps share. Any other value prints usage and waits for
 * Enter.
 */
using System;
using System.Linq;
using System.IO;
using System.Management;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;

namespace Welbeza.InstallationSettings
{
    public class Program
    {
        /// <summary>
        /// Main method of InstallationSettings
        /// </summary>
        /// <param name="args">Command line arguments passed to utility</param>
        static void Main(string[] args)
        {
            // Each setting stays null unless its key appears, and the steps below are handed those
            // nulls unchanged.
            string[] arrArgdKeyValuePairs = null;
            string[] arrArgKeyValue = null;
            string strSharedDriveRoot = null;
            string strBeforeInstall = null;
            string strLabelValue = null;
            string strOperatingSystemName = null;
            string strPassword = null;
            string strIsFluorinefxRequired = null;
            string strIsItextSharpRequired = null;
            InstallationHelper objHelper = null;

            #region Argumwents processing
            if (args.Length != 0)
            {
                // Only args[0] holds settings; empty segments such as a trailing "$AL$" are
                // dropped, so "BeforeInstallation=No$AL$" yields a single entry.
                arrArgdKeyValuePairs = args[0].Split(new string[] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < arrArgdKeyValuePairs.Length; i++)
                {
                    // Keys are matched as upper-cased substrings anywhere in the entry, value
                    // included, and the first matching branch wins. So "ALUSERPSWD=xMAJORNUMBERy"
                    // lands in the MAJORNUMBER branch, and a repeated key overwrites the earlier
                    // value.
                    if (arrArgdKeyValuePairs[i].ToUpper().Contains("SHAREDDRIVEROOT"))
                    {
                        // The value is the text between the first and second '='; an entry with no
                        // '=' makes index 1 throw, and "A=b=c" yields "b".
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        strSharedDriveRoot = arrArgKeyValue[1];
                    }
                    else if (arrArgdKeyValuePairs[i].ToUpper().Contains("BEFOREINSTALLATION"))
                    {
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        strBeforeInstall = arrArgKeyValue[1];
                    }
                    else if (arrArgdKeyValuePairs[i].ToUpper().Contains("SHAREDDRIVE_DRIVELETTER"))
                    {
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        // Parsed into a local that goes out of scope at once; the same holds for
                        // the two number branches below.
                        string strSharedDriveDrive = arrArgKeyValue[1];
                    }
                    else if (arrArgdKeyValuePairs[i].ToUpper().Contains("MAJORNUMBER"))
                    {
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        string strMajorNumber = arrArgKeyValue[1];
                    }
                    else if (arrArgdKeyValuePairs[i].ToUpper().Contains("MINORNUMBER"))
                    {
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        string strMinorNumber = arrArgKeyValue[1];
                    }
                    else if (arrArgdKeyValuePairs[i].ToUpper().Contains("WELBEZALABELNUMBER"))
                    {
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        strLabelValue = arrArgKeyValue[1];
                        // A label containing a space is split by the shell, so its second half
                        // arrives as args[1]. It is joined without the space:
                        // "WELBEZALABELNUMBER=Welbeza60_R11_Release Dated30April2010" gives
                        // "Welbeza60_R11_ReleaseDated30April2010". Any words after args[1] are
                        // ignored.
                        if (args.Length > 1)
                        {
                            strLabelValue += args[1];
                        }
                    }
                    else if (arrArgdKeyValuePairs[i].ToUpper().Contains("ALUSERPSWD"))
                    {
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        strPassword = arrArgKeyValue[1];
                    }
                    else if (arrArgdKeyValuePairs[i].ToUpper().Contains("ISFLUORINEFXREQ"))
                    {
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        strIsFluorinefxRequired = arrArgKeyValue[1];
                    }
                    else if (arrArgdKeyValuePairs[i].ToUpper().Contains("ISITEXTSHARPREQ"))
                    {
                        arrArgKeyValue = arrArgdKeyValuePairs[i].Split('=');
                        strIsItextSharpRequired = arrArgKeyValue[1];
                    }
                }
            }
            #endregion

            #region Configuration for before Installation
            // The comparison ignores case, so "yes", "YES" and "Yes" all select the pre-install
            // path.
            if (!string.IsNullOrEmpty(strBeforeInstall) && strBeforeInstall.ToUpper() == "YES")
            {
                //Create new instance of InstallationHelper
                objHelper = new InstallationHelper(strPassword);

                //Delete Log file if already exists
                objHelper.DeleteLogFileIfAlreadyExists();

                //Mofify settings of Environement
                objHelper.SetEnvironmentVariables();

                //Create a AL user for Installation
                objHelper.CreateALUserAndAddToGroup(null);
            }
            #endregion

            #region Configuration for after Installation
            else if (!string.IsNullOrEmpty(strBeforeInstall) && strBeforeInstall.ToUpper() == "NO")
            {
                //Create new instance of InstallationHelper
                objHelper = new InstallationHelper(strPassword);

                //Give Registry Access to Users on these WS - MSO and Presentation
                objHelper.GiveRegistryAccessToUsers();

                //Set Path Environment variable on MSO and BP
                objHelper.SetPathEnvironmentVariableOnWS();

                //Check for Operating system 
                strOperatingSystemName = InstallationHelper.GetOpertatingSystemName();
                // Compared against the exact upper-case text returned by GetOpertatingSystemName;
                // any other result skips the Windows Server 2008 steps.
                if (strOperatingSystemName == "WINDOWSSERVER2008")
                {
                    // The flag is set on the shared helper before the folder is created and before
                    // every later step that uses the same instance.
                    objHelper.IsWindows2008 = true;
                    objHelper.CreateSystemFolderRequiredForWin2008();
                }

                //Give access for ASStartup SaveAnnotationHelper
                objHelper.GiveAccessToFolders(null, null, null, null);

                // Give access for SASMOMTools
                objHelper.GiveAccessToSASMOMToolsFolders(null, null, null, null);

                //Install files in GAC
                objHelper.InstallFilesToGAC(strIsFluorinefxRequired, strIsItextSharpRequired);

                //Add Impersonation Tag
                objHelper.AddImpersonationTag(strSharedDriveRoot);

                //Set Values in App config 
                objHelper.SetValueInConfigFile(strSharedDriveRoot);

                //Change Startup type of these services
                objHelper.ChangeStartUpTypeOfWelbezaServices(strSharedDriveRoot);

                //Create WebDAV virtual directory in IIS
                objHelper.CreateWebDavVirtualDirectory(strSharedDriveRoot);

                // Runs with no settings, between the WebDAV directory setup and the web service
                // extension setup.
                objHelper.ShareMediaProcessorFolder();

                //Set WUA_Dynamic_Folders Web Service Extension
                objHelper.SetWebServiceExtension();

                //Set logon user for these services
                objHelper.SetLogOnUserOfWindowsServices(strSharedDriveRoot);

                //IIS performance tunning settings
                objHelper.IISPerformanceTunningSettings();

                //Set app pool identity
                objHelper.SetAppPoolIdentity();

                //clean up utility configuration
                objHelper.ConfigureALCleanUpUtilitySettings(strSharedDriveRoot);

                // Copy security.xml to inetpub root.
                objHelper.CopySecurityXMLToInetpubroot();


                //Load balance settings
                if (!string.IsNullOrEmpty(strSharedDriveRoot))
                {
                    // Runs only when SHAREDDRIVEROOT has a non-empty value; "SHAREDDRIVEROOT="
                    // gives an empty string, so a single server skips these three load-balance
                    // steps.
                    objHelper.CreateALDATAVirtualDirectory(strSharedDriveRoot);
                   // Reached only in the load-balanced case.
                   objHelper.SetAllowRemoteConnectionKey();
                   // Gets the same shared root as the virtual directory above.
                   objHelper.CacheSynchronizationForLoadBalance(strSharedDriveRoot);
                }

                //Copy RSStartup and MediaProcessor_Hotfoalders
                objHelper.ProcessFilesForInstallation(strSharedDriveRoot);

                //Create web.config file on MOS
                objHelper.CreateWebConfigFileOnMSOfficeProcessor(strPassword);
            }
            #endregion

            #region Incase of wrong command line operation
            else
            {
                // Reached when there are no arguments, when BeforeInstallation is missing, or when
                // its value is neither yes nor no in any case.
                Console.WriteLine("Please pass the command line arguments.");
                Console.WriteLine("\nSyntax is:");
                // Shows the expected argument layout: one argument, with its entries separated by
                // "$AL$".
                Console.WriteLine("\\n<drive:\\Path till utility>InstallationSettings.exe BeforeInstallation=Yes/No$AL$SHAREDDRIVEROOT=<Path value or empty if non load balance>$AL$SHAREDDRIVE_DRIVELETTER=C:\\$AL$MajorNumber=<release major number>$AL$MinorNumber=0_R<release minor number>$AL$ALUSERPSWD=<password>$AL$WELBEZALABELNUMBER=Welbeza60_R11_Release Dated30April2010");
                Console.WriteLine("\nRerun the utility from command line. Press any to exit.");
                // Keeps the console open until Enter is pressed, so the message can be read before
                // the process exits.
                Console.ReadLine();
            }
            #endregion
        }
    }
}
