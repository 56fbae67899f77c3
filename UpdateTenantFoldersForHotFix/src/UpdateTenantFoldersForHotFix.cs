/*
 * Copies hot-fix files from the ClientTemplate folder into the folder of each tenant returned by
 * the tenant list. The constructor reads the four installation version parts and publishes them to
 * HotFixCommon. UpdateTenants waits, checks those parts, then hands over to
 * CopyFilesToTenantFolders, which fetches the tenant list and calls ExecuteCopy once per tenant
 * after resetting the shared ErrorCount. ExecuteCopy reads a file list named after the version.
 * For each listed template path it backs up matching tenant files, clears their read-only flag and
 * overwrites them from the template. A failing file only raises ErrorCount, while any failure
 * outside the per-file step logs and aborts the installer.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Reflection;
using HotFixCommonWorkSpace;

namespace UpdateTenantFoldersForHotFix
{
    /// <summary>
    /// Holds the version parts and the per-tenant error count shared by its methods. Construct it
    /// before calling UpdateTenants, since the version is read only in the constructor.
    /// </summary>
    class UpdateTenantFoldersForHotFix
    {
        /// <summary>
        /// Version parts filled by the constructor. All four form the file-list name built in
        /// ExecuteCopy and must be non-empty for UpdateTenants to proceed.
        /// </summary>
        private string MajorNumber = null;
        private string MinorNumber = null;
        private string UpdateNumber = null;
        private string HotFixNumber = null;

        /// <summary>
        /// Counts files that failed to copy for the tenant being processed.
        /// CopyFilesToTenantFolders zeroes it before each ExecuteCopy call and reports it
        /// afterwards.
        /// </summary>
        private int ErrorCount = 0;

        public UpdateTenantFoldersForHotFix()
        {
            // Fills the four fields through ref parameters and mirrors them into HotFixCommon's
            // static members. If a part comes back null or empty, UpdateTenants aborts later
            // rather than here.
            HotFixCommon.getInstallationVersion(ref MajorNumber, ref MinorNumber, ref UpdateNumber, ref HotFixNumber);
            HotFixCommon.MajorNumber = MajorNumber;
            HotFixCommon.MinorNumber = MinorNumber;
            HotFixCommon.UpdateNumber = UpdateNumber;
            HotFixCommon.HotFixNumber = HotFixNumber;
        }
        
        /// <summary>
        /// Runs the whole update: it logs the start, waits, validates the version and then copies
        /// files for the tenants. Any exception reaching its catch is written to the error XML and
        /// both logs, then turned into an installer abort.
        /// </summary>
        public void UpdateTenants()
        {
            try
            {
                HotFixCommon.WriteToGlobalLog("**************************Tenant Folder Updation*****************************");
                HotFixCommon.WriteToGlobalLog("Tenant Folder updation for HotFix started.");
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Tenant Folder updation for HotFix started.");                
                Console.WriteLine("Tenant Folder updation started." + 
                                    System.Environment.NewLine + "This may take several minutes...");
                // Blocks for 120000 ms (two minutes) before any check, so every run pays this
                // delay, including one that then aborts on a missing version.
                System.Threading.Thread.Sleep(120000);
                
                // All four parts are needed because they are concatenated into the file-list name;
                // a single empty part would produce a different file name.
                if (String.IsNullOrEmpty(MajorNumber) || String.IsNullOrEmpty(MinorNumber) 
                    || String.IsNullOrEmpty(UpdateNumber) || String.IsNullOrEmpty(HotFixNumber))
                {
                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to Obtain Installation Version hence, aborting installer.",
                                                                System.Reflection.MethodBase.GetCurrentMethod().Name));
                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Unable to Obtain Installation Version hence, aborting installer.");
                    HotFixCommon.WriteToGlobalLog("Unable to Obtain Installation Version hence, aborting installer.");
                    HotFixCommon.AbortInstaller("Unable to Obtain Installation Version hence, aborting installer.");
                }
                else
                {
                    HotFixCommon.MajorNumber = MajorNumber;
                    HotFixCommon.MinorNumber = MinorNumber;
                    HotFixCommon.UpdateNumber = UpdateNumber;
                    HotFixCommon.HotFixNumber = HotFixNumber;
                    
                    // Reached only with a complete version. Failures inside it either abort on
                    // their own or, for single files, just add to ErrorCount.
                    CopyFilesToTenantFolders();
                    
                    HotFixCommon.WriteToGlobalLog("Tenant Folder updation for hotFix completed.");
                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Tenant Folder updation for HotFix completed.");
                }
            }
            catch(Exception ex)
            {
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Exception occured while updating Tenants." +
                                           "Exception ->" + ex.Message + System.Environment.NewLine +
                                           "Hence, aborting the installer.");
                HotFixCommon.WriteToGlobalLog("Exception occured while updating Tenants." +
                                           "Exception ->" + ex.Message + System.Environment.NewLine +
                                           "Hence, aborting the installer.");
                HotFixCommon.AbortInstaller("Exception occured while updating Tenants." +
                                           "Exception ->" + ex.Message + System.Environment.NewLine +
                                           "Hence, aborting the installer.");
            }
        }
        
        /// <summary>
        /// Gets the tenant list and runs ExecuteCopy for each tenant in list order. It logs to the
        /// global log, the shared updation log and a per-tenant log named with the tenant as
        /// suffix.
        /// </summary>
        private void CopyFilesToTenantFolders()
        {
            string ErrorMessage = null;
            string[] TenantList = null;
            
            try
            {
                // Returns an error text and fills TenantList by reference. Any non-empty text is
                // treated as failure and aborts, while an empty text with a null or zero-length
                // list just ends with nothing to do.
                ErrorMessage = HotFixCommon.GetTenantList(ref TenantList);
                
                if(String.IsNullOrEmpty(ErrorMessage))
                {
                    if((TenantList == null) || (TenantList.Length == 0))
                    {
                        Console.WriteLine("Tenant folder updation is not needed as no Tenant is created for current installation.");
                        HotFixCommon.WriteToGlobalLog("Tenant folder updation is not needed as no Tenant is created for current installation.");
                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Tenant folder updation is not needed as no Tenant is created for current installation.");
                        return;
                    }
                    
                    foreach(string Tenant in TenantList)
                    {
                        HotFixCommon.WriteToGlobalLog("Starting folder updation for Tenant: " + Tenant);
                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Starting folder updation for Tenant: " + Tenant);
                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + Tenant, "Starting folder updation for Tenant: " + Tenant);
                        Console.WriteLine("Starting folder updation for Tenant: " + Tenant); 
                        // Reset per tenant so each completion message counts only that tenant's
                        // failed files; for example, 2 failures for the first tenant and 0 for the
                        // second are reported separately.
                        ErrorCount = 0;
                        // Per-file failures are caught inside ExecuteCopy, so one bad file does
                        // not stop the loop; only a failure to read or parse the file list aborts.
                        ExecuteCopy(Tenant);
                        Console.WriteLine("Folder updation for Tenant: " + Tenant + " completed with " + ErrorCount + " error(s).");
                        HotFixCommon.WriteToGlobalLog("Folder updation for Tenant: " + Tenant + " completed with " + ErrorCount + " error(s).");
                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Folder updation for Tenant: " + Tenant + " completed with " + ErrorCount + " error(s).");
                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog_" + Tenant, "Folder updation for Tenant: " + Tenant + " completed with " + ErrorCount + " error(s).");
                    }
                }
                else
                {
                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, ErrorMessage,
                                                                System.Reflection.MethodBase.GetCurrentMethod().Name));
                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", 
                                            "Error occured in method \"CopyFilesToTenantFolders\" while getting Tenant list. Error -> " + ErrorMessage + Environment.NewLine +
                                            "Hence, aborting the installer.");
                    HotFixCommon.WriteToGlobalLog(
                                            "Error occured in method \"CopyFilesToTenantFolders\" while getting Tenant list. Error -> " + ErrorMessage + Environment.NewLine +
                                            "Hence, aborting the installer.");
                    HotFixCommon.AbortInstaller(
                                            "Error occured in method \"CopyFilesToTenantFolders\" while getting Tenant list. Error -> " + ErrorMessage + Environment.NewLine +
                                            "Hence, aborting the installer.");
                }
            }
            catch(Exception ex)
            {
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", 
                                       "Exception occured in method \"CopyFilesToTenantFolders\". Exception -> " + ex.Message + 
                                       Environment.NewLine + "Hence, aborting the installer.");
                HotFixCommon.WriteToGlobalLog(
                                       "Exception occured in method \"CopyFilesToTenantFolders\". Exception -> " + ex.Message + 
                                       Environment.NewLine + "Hence, aborting the installer.");
                HotFixCommon.AbortInstaller(
                                       "Exception occured in method \"CopyFilesToTenantFolders\". Exception -> " + ex.Message + 
                                       Environment.NewLine + "Hence, aborting the installer.");
            }
        }
        
        /// <summary>
        /// For one tenant, walks every File entry of the version's file list. For entries under a
        /// ClientTemplate folder, it backs up existing tenant copies and overwrites or creates them
        /// from the template file.
        /// </summary>
        private void ExecuteCopy(string TenantName)
        {
            XmlDocument xmldoc = null;
            
            string TenantLogFilePath = null;
            
            string SourcePath = null;
            string DestinationPath = null;
            string BackupPath = null;
            string xmlPath = null;
            
            string SourcefLocation = null;
            
            StreamReader objStreamReader = null;
            
            FileInfo ObjFileInfo = null;
            
            string[] FoundFileList = null;
            
            StringBuilder sb = null;
            string XmlStr = null;
            
            try
            {
                string strInstallationPath = HotFixCommon.GetInstallationDir();
                
                // Per-tenant log file name, the same one CopyFilesToTenantFolders writes to.
                TenantLogFilePath = "2_TenantFolderUpdationLog_" + TenantName;
                
                // Joins the installation dir and the name with no separator, so the dir string
                // must end in one. For example, version parts 5, 2, 3 and 7 give
                // ALBackupFileList_5_2_U3_HF7.xml in that directory.
                xmlPath = strInstallationPath + "ALBackupFileList_" + MajorNumber + "_" + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + ".xml";
                objStreamReader = new StreamReader(xmlPath);
                XmlStr = objStreamReader.ReadToEnd();
                objStreamReader.Close();
                // Wrapping the text in a FileList root lets a run of sibling elements parse as one
                // document and matches the FileList/File path selected below.
                XmlStr = ("<FileList>" + XmlStr + "</FileList>");
                
                sb = new StringBuilder(XmlStr);
                HotFixCommon.ReplaceSpecialCharacters(ref sb);
                XmlStr = sb.ToString();
                
                xmldoc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the text are not
                // fetched during LoadXml.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(XmlStr);
                System.Xml.XPath.XPathNavigator nav1 = xmldoc.CreateNavigator();
                System.Xml.XPath.XPathNodeIterator iter= nav1.Select("FileList/File");
                
                //--Iterate Files
                while (iter.MoveNext()) 
                {
                    
                    // The element's text is the full source path of one template file.
                    SourcefLocation = iter.Current.Value;
                    
                    // The test upper-cases the path, so it matches \ClientTemplate in any casing,
                    // but the Replace calls below are case-sensitive and rewrite only the exact
                    // spelling ClientTemplate; entries that fail the test are skipped.
                    if (SourcefLocation.ToUpper().Contains("\\CLIENTTEMPLATE"))
                    {
                            
                        SourcePath = SourcefLocation;
                       
                        DestinationPath = SourcePath;
                        // Every occurrence of ClientTemplate in the path becomes the tenant name;
                        // for tenant T1, C:\App\ClientTemplate\web.config becomes
                        // C:\App\T1\web.config.
                        DestinationPath = DestinationPath.Replace("ClientTemplate", TenantName);
                        BackupPath = DestinationPath.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.CreateBackupFolderPath() + @"\");
                        
                        try
                        {
                           ObjFileInfo = new FileInfo(DestinationPath);
                           // The extension is compared exactly here, so only lower-case .xml files
                           // move from the installation dir to the base path; all other files stay
                           // under the installation dir.
                           if(ObjFileInfo.Extension == ".xml")
                           {
                                DestinationPath = DestinationPath.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.GetBasePath());
                                ObjFileInfo = new FileInfo(DestinationPath);
                           }
                           
                           // Creating the folder first keeps GetFiles from throwing on a tenant
                           // folder that does not exist yet.
                           if (!Directory.Exists(ObjFileInfo.DirectoryName))
                           {
                             Directory.CreateDirectory(ObjFileInfo.DirectoryName);
                           }
                                    
                                    // The leading wildcard matches any name ending with the target
                                    // name, so for web.config both web.config and oldweb.config
                                    // are found. Each found file is backed up, but only one whose
                                    // mapped template path equals the source is overwritten.
                                    FoundFileList = Directory.GetFiles(ObjFileInfo.DirectoryName, "*" + ObjFileInfo.Name, SearchOption.TopDirectoryOnly);
                                    // With nothing found, the template is copied straight in, and
                                    // the loop below then has no entries to visit.
                                    if((FoundFileList == null) || (FoundFileList.Length == 0))
                                    {
                                        File.Copy(SourcePath, DestinationPath, true);
                                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "File copied at " + DestinationPath);                                        
                                        HotFixCommon.WriteLog(TenantLogFilePath, "File copied at " + DestinationPath);
                                        Console.WriteLine("\n File copied at " + DestinationPath);
                                    }
                                    foreach(string Filename in FoundFileList)
                                    {
                                        DestinationPath = Filename;
                                            // A backup is taken only for files still present when
                                            // they are reached.
                                            if(File.Exists(DestinationPath))
                                            {
                                                // The backup path replaces the base path prefix, or
                                                // failing that the installation dir prefix, with the
                                                // backup folder and keeps the rest of the relative
                                                // path.
                                                if(DestinationPath.Contains(HotFixCommon.GetBasePath().Replace('\\', Path.DirectorySeparatorChar)))
                                                {
                                                    BackupPath = DestinationPath.Replace(HotFixCommon.GetBasePath().Replace('\\', Path.DirectorySeparatorChar), HotFixCommon.CreateBackupFolderPath() + @"\");
                                                }
                                                else
                                                {
                                                    BackupPath = DestinationPath.Replace(HotFixCommon.GetInstallationDir().Replace('\\', Path.DirectorySeparatorChar), HotFixCommon.CreateBackupFolderPath() + @"\");
                                                }
                                                
                                                ObjFileInfo = new FileInfo(BackupPath);
                                                if(!Directory.Exists(ObjFileInfo.DirectoryName))
                                                {
                                                    Directory.CreateDirectory(ObjFileInfo.DirectoryName);
                                                }
                                                
                                                // An existing backup is never overwritten, so a
                                                // rerun keeps the copy made first rather than a copy
                                                // of the already-patched file.
                                                if(!File.Exists(BackupPath))
                                                {
                                                    File.Copy(DestinationPath, BackupPath);
                                                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Backup of File is taken at " + BackupPath);                                                    
                                                    HotFixCommon.WriteLog(TenantLogFilePath, "Backup of File is taken at " + BackupPath);
                                                }
                                                
                                                ObjFileInfo = new FileInfo(DestinationPath);
                                                // Clearing read-only lets the File.Copy overwrites
                                                // below replace the file.
                                                ObjFileInfo.IsReadOnly = false;                                                
                                                
                                            }
                                        
                                            // This block runs only when the base path and the
                                            // installation dir differ, and only for non-.xml
                                            // files, which live under the installation dir.
                                            if (!HotFixCommon.GetBasePath().Equals(HotFixCommon.GetInstallationDir()))
                                            {
                                                ObjFileInfo = new FileInfo(DestinationPath);
                                                if (!ObjFileInfo.Extension.Equals(".xml", StringComparison.CurrentCultureIgnoreCase))
                                                {
                                                    string strFilePath = "";
                                                    // Maps the tenant file back to its template path by
                                                    // cutting off the installation dir prefix and
                                                    // putting ClientTemplate in place of each occurrence
                                                    // of the tenant name. For tenant T1 under C:\App\,
                                                    // C:\App\T1\web.config maps to
                                                    // C:\App\ClientTemplate\web.config, which equals the
                                                    // source, while C:\App\T1\oldweb.config does not
                                                    // match.
                                                    strFilePath = DestinationPath.Substring(HotFixCommon.GetInstallationDir().Length);
                                                    strFilePath = HotFixCommon.GetInstallationDir() + strFilePath.Replace(TenantName, "ClientTemplate");
                                                    
                                                    // Equality here is case-sensitive once separators
                                                    // are normalised.
                                                    if (SourcefLocation.Replace('\\', Path.DirectorySeparatorChar) == strFilePath.Replace('\\', Path.DirectorySeparatorChar))
                                                    {
                                                        ObjFileInfo = new FileInfo(DestinationPath);
                                                        if(!Directory.Exists(ObjFileInfo.DirectoryName)) 
                                                        {
                                                            Directory.CreateDirectory(ObjFileInfo.DirectoryName);
                                                        }
                                                        
                                                        File.Copy(SourcePath, DestinationPath, true);
                                                        HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "File copied at " + DestinationPath);
                                                        HotFixCommon.WriteLog(TenantLogFilePath, "File copied at "+ DestinationPath);
                                                        Console.WriteLine("\n File copied at " + DestinationPath);
                                                    }
                                                }
                                            }
                                            
                                             // Second mapping, done for every found file. The root
                                             // is the base path when the file lies under it,
                                             // otherwise the installation dir, and the source is
                                             // converted to its base-path form so that .xml files
                                             // kept under the base path can be matched.
                                             string strTemplateFilePath = "";
                                             string strTemplateRoot = DestinationPath.Contains(HotFixCommon.GetBasePath().Replace('\\', Path.DirectorySeparatorChar)) ? HotFixCommon.GetBasePath() : HotFixCommon.GetInstallationDir();
                                             strTemplateFilePath = DestinationPath.Substring(strTemplateRoot.Length);
                                             strTemplateFilePath = strTemplateRoot + strTemplateFilePath.Replace(TenantName, "ClientTemplate");
                                             string strToBeCmp = SourcefLocation.Replace(HotFixCommon.GetInstallationDir(), HotFixCommon.GetBasePath());
                                             // The comparison ignores case. When the base path
                                             // equals the installation dir, this is also how
                                             // non-.xml files are matched.
                                             if(string.Compare(strToBeCmp.Replace('\\', Path.DirectorySeparatorChar), strTemplateFilePath.Replace('\\', Path.DirectorySeparatorChar), true) == 0)
                                             {
                                                ObjFileInfo = new FileInfo(DestinationPath);
                                                if (!Directory.Exists(ObjFileInfo.DirectoryName))
                                                {
                                                    Directory.CreateDirectory(ObjFileInfo.DirectoryName);
                                                }
                                                
                                                File.Copy(SourcePath, DestinationPath, true);
                                                
                                                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "File copied at " + DestinationPath);
                                                HotFixCommon.WriteLog(TenantLogFilePath, "File copied at "+ DestinationPath);
                                                Console.WriteLine("\n File copied at " + DestinationPath);
                                            }
                                    }
                                    // Whatever was found, the installation-dir form of the tenant
                                    // path is recomputed and created from the template when
                                    // absent. This also places a copy of an .xml file there when
                                    // it was sent to the base path above.
                                    DestinationPath = SourcefLocation;
                                    DestinationPath = DestinationPath.Replace("ClientTemplate", TenantName);
                                    if (!File.Exists(DestinationPath))
                                    {
                                    ObjFileInfo = new FileInfo(DestinationPath);
                                    if (!Directory.Exists(ObjFileInfo.DirectoryName))
                                    {
                                        Directory.CreateDirectory(ObjFileInfo.DirectoryName);
                                    }
                                    
                                    File.Copy(SourcePath, DestinationPath, true);
                                    HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "File copied at " + DestinationPath);
                                    HotFixCommon.WriteLog(TenantLogFilePath, "File copied at "+ DestinationPath);
                                    Console.WriteLine("\n File copied at " + DestinationPath);
                                    }                                
                        }
                        catch (Exception ex)
                        {   
                            //--Logging errors
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name)); 
                            // On a per-file failure, the error is logged with the last destination
                            // tried and counted in ErrorCount, and the loop moves on to the next
                            // entry instead of aborting.
                            HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Failed to copy file at " + DestinationPath + " as following exception occured.Exception -> " + ex.Message);
                            HotFixCommon.WriteLog(TenantLogFilePath, "Failed to copy file at " + DestinationPath + " as following exception occured.Exception -> " + ex.Message);
                            ErrorCount++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {   
                //--Logging errors
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name)); 
                HotFixCommon.WriteLog("2_TenantFolderUpdationLog", "Exception occured in function \"ExecuteCopy\" while updating Tenant:" + TenantName + System.Environment.NewLine + "Exception -> " + ex.Message);
                HotFixCommon.WriteLog(TenantLogFilePath, "Exception occured in function \"ExecuteCopy\" while updating Tenant:" + TenantName + System.Environment.NewLine + "Exception -> " + ex.Message);
                // Reached when the file list cannot be read or parsed, or when a call outside the
                // per-file try fails. The count is raised, then AbortInstaller is called with the
                // tenant name and the exception message.
                ErrorCount++;
                HotFixCommon.AbortInstaller("Exception occured in function \"ExecuteCopy\" while updating Tenant:" + TenantName + 
                                        System.Environment.NewLine + "Exception -> " + ex.Message +
                                        System.Environment.NewLine + "Hence, installer is being aborted.");
            }            
        }        
    }
}
