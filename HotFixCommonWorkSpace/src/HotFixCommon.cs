#region "IMPORTS"

using System;
using System.Web;
using System.Data;
using System.Xml.XPath;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Xml;
using System.Net;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.Web.Services3.Security.Cryptography;

using ALINFRAWS = HotFixCommonWorkSpace.ALInfrastructureWS;

#endregion





namespace HotFixCommonWorkSpace
{
    public class HotFixCommon
    {

        //Registry Path within which Welbeza is installed on client box.
        private const string RegistryPath = "SOFTWARE\\Welbeza";

        //Deployment mode returned when the component is installed in load balance mode.
        private const string LoadBalance = "LOADBALANCE";

        //Deployment mode returned when the component is installed in non load balance mode.
        private const string NonLoadBalance = "NON-LOADBALANCE";

        //Key used for encryption and decryption.
        private const string m_HashKey = "<HASH_KEY_PLACEHOLDER>";



        //string consists of all the component's keyname in registry. Key name also reflects the component/feature name.
        public const string ComponentList = "BusinessEventsServer Installed;CatalogerInstalled;FLVGenerator MediaProcessor Installed;Illustrator MediaProcessor Installed;ImageProcessor MediaProcessor Installed;InDesign MediaProcessor Installed;MediaServer Installed;MediaStreamingInstalled;MSOfficeProcessor MediaProcessor Installed;SolutionsInstalled;WebServicesInstalled";


        //string bearing the separator of the component list.
        public const string COMPONENTSEPARATOR = ";";

        //string bearing back folder name.
        public const string BackupFoldername = "OldInstallationBackup_Before_";

        //string bearing PostInstallationUpdateLog  as Log's string.
        public const string PostInstallationUpdateLog = "1_PostInstallationUpdateLog";

        //string bearing TenantFolderUpdationLog as Log's string.
        public const string TenantFolderUpdationLog = "2_TenantFolderUpdationLog";

        //string bearing UpdateInstallationSettingsLog as Log's string .
        public const string UpdateInstallationSettingsLog = "3_UpdateInstallationSettingsLog";

        //Integer bearing Maxium errors allowed during data operation.
        public const int MaxErrorAllowed = 5;

        //Text bearing default Migration installation folder.
        public const string MigrationInstallationFolder = "Welbeza Updates";

        //Text bearing default hotfix installation folder.
        public const string HotFixInstallationFolder = "SASMOM HotFixes";

        //Text bearing default migration log folder.
        public const string MigrationLogsFolder = "MIGRATIONLOGS";

        //Text bearing default hotfix log folder.
        public const string HotFixLogsFolder = "HOTFIXLOGS";




        //Variable holding Installation Version related information.
        private static string m_MajorNumber;
        private static string m_MinorNumber;
        private static string m_UpdateNumber;
        private static string m_HotFixNumber;
        public static string MajorNumber
        {
            get { return m_MajorNumber; }
            set { m_MajorNumber = value; }
        }
        public static string MinorNumber
        {
            get { return m_MinorNumber; }
            set { m_MinorNumber = value; }
        }
        public static string UpdateNumber
        {
            get { return m_UpdateNumber; }
            set { m_UpdateNumber = value; }
        }
        public static string HotFixNumber
        {
            get { return m_HotFixNumber; }
            set { m_HotFixNumber = value; }
        }

        ////Variable holding ERROR and EXCEPTION type.
        public enum ErrorType
        {
            Error,
            Exception,
            ErrorTypeMajor,
            ErrorTypeCritical
        }
        ////Variable holding ERROR and EXCEPTION type.
        public enum ERRORTYPE
        {
            ERROR,
            EXCEPTION
        }


        #region "GET TENANT LIST"

        //FUNCTION RETURNS XML STRING AS TENANTLIST
        public static string GetTenantList(ref string[] tenantList)
        {

            ALINFRAWS.InfrastructureService objWelbezaWS = null;
            XPathNodeIterator TmpCurNavigator = null;
            XPathDocument TmpXPathDocument = null;
            string tenantXML = null;
            string SystemConnectResult = null;
            int i = 0;

            tenantList = null;

            try
            {
                //CREATING WEBSERVICE OBJECT.
                objWelbezaWS = new ALINFRAWS.InfrastructureService();

                //SETTING WEBSERVICE URL.
                objWelbezaWS.Url = GetWSURL("ALInfrastructureWS.asmx");


                //setting timeout to 5 mins.
                objWelbezaWS.Timeout = 300000;

                //CALLING WEBSERVICE FUNCTION TO GET TENANT LIST.
                SystemConnectResult = objWelbezaWS.GetAllTenants(ref tenantXML);
                if (SystemConnectResult == null)
                {

                    //LOAD TENANT LIST XML.
                    TmpXPathDocument = new XPathDocument(new System.IO.StringReader(tenantXML));
                    TmpCurNavigator = TmpXPathDocument.CreateNavigator().Select("TenantList/Tenant");
                    tenantList = new string[TmpCurNavigator.Count];
                    while (TmpCurNavigator.MoveNext())
                    {
                        tenantList[i++] = TmpCurNavigator.Current.GetAttribute("Name", "");
                    }
                    return SystemConnectResult;
                }
                return SystemConnectResult;
            }
            catch (Exception ex)
            {
                return PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        #endregion

        #region "GET TENANT SETTINGS"
        public static string GetTenantSettings(string TenantName, string SettingName, ref string SettingValue)
        {
            ALINFRAWS.InfrastructureService objWelbezaWS = null;
            string Result = null;
            string TenantXML = null;
            XPathDocument TmpXPathDocument = null;
            SettingValue = null;

            //creating webservice object.
            objWelbezaWS = new ALINFRAWS.InfrastructureService();
            objWelbezaWS.Url = GetWSURL("ALInfrastructureWS.asmx");

            //calling webservice method.
            Result = objWelbezaWS.GetTenantXml(TenantName, ref TenantXML);
            if (Result == null)
            {
                TmpXPathDocument = new XPathDocument(new System.IO.StringReader(TenantXML));
                XPathNavigator SettingNode = TmpXPathDocument.CreateNavigator().SelectSingleNode("CONFIGURATION/" + SettingName);
                if (SettingNode == null)
                {
                    return PrepareErrorXML(null, "Setting " + SettingName + " not found.", System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                SettingValue = SettingNode.Value;
            }
            return Result;
        }
        #endregion

        #region "WRITELOG"
        public static void WriteLog(string LogFileName, string Data)
        {
            string FilePath = null;
            string InstallDir = null;
            try
            {
                //GET THE INSTALLATION DIRECTORY.
                InstallDir = GetInstallationDir();

                //CHECKING IF LOGS FOLDER EXISTS .
                if (!Directory.Exists(InstallDir + prepareLogsFolderPath()))
                {
                    //IF LOGS FOLDER DOESNT EXIST , CREATE LOGS FOLDER.
                    Directory.CreateDirectory(InstallDir + prepareLogsFolderPath());
                }

                //GET THE FILE PATH.
                FilePath = InstallDir + prepareLogsFolderPath() + LogFileName + ".txt";

                //WRITE NOTHING INTO THE LOG FILE FIRST, AS IT WILL HELP IN FORMATTING WHILE ADDING THE EXCEPTION MESSAGE OR ANY OTHER MESSAGE
                File.AppendAllText(FilePath, System.Environment.NewLine);
                File.AppendAllText(FilePath, "-------------------------------------------------------------------");
                File.AppendAllText(FilePath, System.Environment.NewLine);
                File.AppendAllText(FilePath, Data);
                File.AppendAllText(FilePath, System.Environment.NewLine);
                File.AppendAllText(FilePath, "-------------------------------------------------------------------");
                File.AppendAllText(FilePath, System.Environment.NewLine);

            }
            catch (Exception exp)
            {
                //WRITING THE ERROR INTO THE ERROR FILE.
                WriteErrorToNTFS(PrepareErrorXML(exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }
        #endregion

        #region "READ WELBEZA REGISTRY"
        //GIVEN A SPECIFIC REGISTRY KEY,RETRIVES THE REGISTRY VALUE FROM THE REGISTRY UNDER 
        //THE REGISTRY PATH "SOFTWARE\\Welbeza" AND SETS THE VALUE INTO THE OUT PARAM.RETURNS THE ERROR MESSAGE.
        public static string ReadWelbezaRegistry(string KeyName, ref string KeyValue)
        {
            //local variable which holds the reference of Microsoft Registry DLL in order to access Registry Keys.
            RegistryKey objRegistry = null;

            //setting the out parameter to null;
            KeyValue = null;

            try
            {
                
               //get the subkey reference.
               objRegistry = Registry.LocalMachine.OpenSubKey(RegistryPath);

               //if subkey does not exist , return the errormessage
               if (objRegistry == null)
               {
                   return "Registry path not found.";
               }

               //if the subkey exists , then read the value from registry.
                KeyValue = (string)objRegistry.GetValue(KeyName);

                //if value not found , return the errormessage.
               if (KeyValue == null)
               {
                   return "Registry key not found.";
               }

                return null;
            }

            //on any unhandled exception , throw the exception to catcher.
            catch (Exception exp)
            {
                throw exp;
            }

        }
        #endregion

        #region "READ NONWELBEZA REGISTRY"
        //GIVEN A SPECIFIC REGISTRY PATH,KEY NAME , RETRIVES THE REGISTRY VALUE FROM THE REGISTRY UNDER 
        //THE GIVEN REGISTRY PATH AND SETS THE VALUE INTO THE OUT PARAM. RETURNS THE ERROR MESSAGE.
        public static string ReadNonMirarexRegistry(string RegistryPath, string KeyName, ref string KeyValue)
        {
            //local variable which holds the reference of Microsoft Registry DLL in order to access Registry Keys.
            RegistryKey objRegistry = null;

            //setting the out parameter to null;
            KeyValue = null;

            try
            {
                //get the subkey reference.
                objRegistry = Registry.LocalMachine.OpenSubKey(RegistryPath);

                //if subkey does not exist , return the errormessage
                if (objRegistry == null)
                {
                    return "Registry path not found.";
                }

                //if the subkey exists , then read the value from registry.
                KeyValue = (string)objRegistry.GetValue(KeyName);

                //if value not found , return the errormessage.
                if (KeyValue == null)
                {
                    return "Registry key not found.";
                }

                return null;
            }

            //on any unhandled exception , throw the exception to catcher.
            catch (Exception exp)
            {
                throw exp;
            }

        }
        #endregion

        #region "GET INSTALLATION DIR"

        //READ THE INSTALLATION DIR FROM REGISTRY AND RETURNS IT. IN CASE OF ERROR , IT RETURNS NULL.
        public static string GetInstallationDir()
        {
            //error message.
            string ResultString = null;

            //registry value of installed path.
            string InstalledPath = null;

            //local variable that holds the result string passed, by the functions when called.
            ResultString = ReadWelbezaRegistry("Installed Path", ref InstalledPath);
            if (!string.IsNullOrEmpty(ResultString))
            {
                return null;
            }
            return InstalledPath;
        }

        #endregion

        #region "GET DEPLOYMENT MODE"

        //CHECKS THE DEPLOYMENT MODE OF THE COMPONENT AND RETURNS LOADBALANCE , NONLOADBALANCE ACCORDINGLY.
        public static string GetDeploymentMode(string InstallationDir)
        {
            string FilePath = null;

            //creating file path.
            FilePath = InstallationDir + "Configuration\\XML\\Welbeza.xml";

            //CHECKING IF INSTALLED COMPONENT IS IN LOADBALANCE MODE OR NONLOADBALANCE MODE.
            if (File.Exists(FilePath) == false)
            {
                return LoadBalance;
            }
            else
            {
                return NonLoadBalance;
            }
        }
        #endregion

        #region "GET COMPONENTS INSTALLED"

        //READ COMPONENT LIST FROM REGISTRY AND STORE IN HASHTABLE.
        public static Hashtable GetComponentsInstalled()
        {
            Hashtable ComponentsInstalled = null;
            string[] ComponentList_Array = null;
            string ComponentName = null;
            string ResultString = null; 

            try
            {
                //if component's list is empty , dont process the HashTable.
                if (!string.IsNullOrEmpty(ComponentList))
                {
                    ComponentList_Array = ComponentList.Split(new string[] { COMPONENTSEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries);

                    //Initialize the memory of hashtable to the no of components listed in assembly , so as to increase search performance.
                    ComponentsInstalled = new Hashtable(ComponentList_Array.Length);
                    foreach (string Component in ComponentList_Array)
                    {
                        ResultString = ReadWelbezaRegistry(Component, ref ComponentName);
                        if (string.IsNullOrEmpty(ResultString))
                        {
                            ComponentsInstalled.Add(Component, ComponentName);
                        }
 
                    }
                }
                return ComponentsInstalled;

            }
            catch (Exception exp)
            {
                throw exp;
            }

        }

        #endregion

        #region GET MIGRATION CONFIGURATION

        //FUNCTION RETURNS FILENAME OF MIGRATION CONFIGURATION FILES.
        public static string GetMigrationConfigurationFilePath(string FileName)
        {
            if (FileName == "MigrationConfiguration")
            {
                return GetBasePath() + "Welbeza Updates\\" + FileName + ".xml";
            }
            else
            {
                return GetInstallationDir() + "SASMOM HotFixes\\" + FileName + ".xml";
            }
        }
        #endregion

        #region "ENCRYPT"

        //ENCRYPTS THE CURRENT SPECIFIED STRING USING THE HASH KEY AND RETURNS THE ENCRYPTED STRING.
        public static string Encrypt(string StringToEncrypt)
        {
            //local encrypted string that will be returned at the end of
            //function call. This variable will hold the encrypted string.
            string EncryptedString = null;

            try
            {
                //Instantiating the Encode class of ALENCODELib namespace. The methods in this
                //class takes in the string to be encrypted and the key with which the encryption
                //has to be done. The predefined hashkey is passed to the function for encryption below.
                ALENCODELib.EncodeClass clsALEncodeDecode = new ALENCODELib.EncodeClass();
                EncryptedString = clsALEncodeDecode.EncodeString(StringToEncrypt, m_HashKey);

                //returning the string which is encrypted.
                return EncryptedString;
            }
            //on any unhandled exception , throw the exception to catcher.
            catch (Exception exp)
            {
               throw exp;
            }
        }
        #endregion

        #region "DECRYPT"

        //DECRYPTS THE CURRENT STRING USING THE HASH KEY AND RETURNS THE DECRYPTED STRING.
        public static string Decrypt(string StringToDecrypt)
        {
            //local decrypted string that will be returned at the end of
            //function call. This variable will hold the decrypted string.
            string DecryptedString = null;

            try
            {

                //Instantiating the Encode class of ALENCODELib namespace. The methods in this
                //class takes in the string to be decrypted and the key with which the decryption
                //has to be done.
                ALENCODELib.EncodeClass clsALEncodeDecode = new ALENCODELib.EncodeClass();
                DecryptedString = clsALEncodeDecode.DecodeString(StringToDecrypt, m_HashKey);

                //returning the decrypted string.
                return DecryptedString;
            }
            //on any unhandled exception , throw the exception to catcher.
            catch (Exception exp)
            {
                throw exp;
            }


        }
        #endregion

        #region "READ MIGRATION CONFIGURATION"

        //READ MIGRATION CONFIGURATION
        public static string ReadMigrationConfiguration(string Xpath)
        {
            XPathDocument TmpXPathDocument = null;
            string MigrationConfigurationPath = null;


            try
            {
                //GET MIGRATION CONFIGURATION PATH.
                MigrationConfigurationPath = GetMigrationConfigurationFilePath("MigrationConfiguration");

                //CREATING XPATH DOCUMENT.
                TmpXPathDocument = new XPathDocument(MigrationConfigurationPath);

                //CHECKING IF SETTING EXISTS; IF NOT RETURN NULL.
                if (TmpXPathDocument.CreateNavigator().SelectSingleNode(Xpath) == null)
                {
                    return null;
                }

                //RETURNS THE VALUE.
                return TmpXPathDocument.CreateNavigator().SelectSingleNode(Xpath).Value;
            }

            //on any unhandled exception , throw the exception to catcher.
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region "ABORT INSTALLER"

        //THIS FUNCTION DISPLAYS THE FINAL MESSAGE TO THE MIGRATION UTILITY AND ABORTS IT.
        public static void AbortInstaller(string Message)
        {
            PerformanceCounter performanceCounter = null;
            Process processObj = null;
            Process parentProcessObj = null;
            int parentProcessID = -1;
            DialogResult Result;

            try
            {
                performanceCounter = new PerformanceCounter(
                           "Process", "Creating Process ID", Process.GetCurrentProcess().ProcessName);
                processObj = Process.GetProcessById((int)performanceCounter.NextValue());
                parentProcessID = processObj.Id;

                parentProcessObj = Process.GetProcessById(parentProcessID);

                if (parentProcessObj.ProcessName.ToUpper().Contains("SETUP"))
                {
                    Result = MessageBox.Show("Aborting migration process as following execption occured. \r\n Exception :" + Message);
                    if (Result == DialogResult.OK)
                    {
                        parentProcessObj.Kill();

                        processObj = Process.GetCurrentProcess();
                        processObj.Kill();
                    }
                }
                else
                {
                    Result = MessageBox.Show("Aborting the process as following execption occured. \r\n Exception :" + Message);
                    if (Result == DialogResult.OK)
                    {
                        processObj = Process.GetCurrentProcess();
                        processObj.Kill();
                    }
                }



            }
            //on any unhandled expection , write the error into the error file.
            catch (Exception ex)
            {
                WriteErrorToNTFS(PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }

        #endregion

        #region "PREPARE ERROR XML"

        //THIS FUNCTION PREPARES THE ERROR XML
        public static string PrepareErrorXML(Exception ExcepObj, string message, string StackTrace)
        {
            StringBuilder ErrorXML = null;
            ErrorXML = new StringBuilder(200);
            ErrorXML.Append("<ERROR>");
            if (ExcepObj == null)
            {
                ErrorXML.Append("<MESSAGE>" + message + "</MESSAGE>");
                ErrorXML.Append("<FUNCTIONNAME>" + StackTrace + "</FUNCTIONNAME>");
            }
            else
            {
                ErrorXML.Append("<MESSAGE>" + ExcepObj.Message + "</MESSAGE>");
                ErrorXML.Append("<STACKTRACE>" + ExcepObj.StackTrace + "</STACKTRACE>");
                ErrorXML.Append("<SOURCE>" + ExcepObj.Source + "</SOURCE>");
                ErrorXML.Append("<INNEREXCEPTION>" + ExcepObj.InnerException + "</INNEREXCEPTION>");
            }


            ErrorXML.Append("<DATEOFERROR>");
            ErrorXML.Append("<DAY>" + DateTime.Now.Day.ToString() + "</DAY>");
            ErrorXML.Append("<MONTH>" + DateTime.Now.Month.ToString() + "</MONTH>");
            ErrorXML.Append("<YEAR>" + DateTime.Now.Year.ToString() + "</YEAR>");
            ErrorXML.Append("<HOUR>" + DateTime.Now.Hour.ToString() + "</HOUR>");
            ErrorXML.Append("<MINUTE>" + DateTime.Now.Minute.ToString() + "</MINUTE>");
            ErrorXML.Append("<SECOND>" + DateTime.Now.Second.ToString() + "</SECOND>");
            ErrorXML.Append("</DATEOFERROR>");

            ErrorXML.Append("</ERROR>");

            return ErrorXML.ToString();

        }

        #endregion

        #region "WRITE ERROR TO NTFS"
        //THIS FUNCTION WRITES THE XML PASSED TO IT AS A STRING INTO THE ERROR FILE.
        public static void WriteErrorToNTFS(string ErrorXML)
        {
            string FileName = null;
            string Installeddir = null;


            try
            {
                //READ INSTALLATION DIR.
                Installeddir = GetInstallationDir();

                FileName = Installeddir + prepareErrorLogsFolderPath() + "Error_" + getFileName() + ".xml";

                if (System.IO.Directory.Exists(Installeddir + prepareErrorLogsFolderPath()))
                {

                    System.IO.File.WriteAllText(FileName, ErrorXML);

                }
                else
                {
                    System.IO.Directory.CreateDirectory(Installeddir + prepareErrorLogsFolderPath());
                    System.IO.File.WriteAllText(FileName, ErrorXML);
                }


            }
            catch (Exception objException)
            {
                //on any unhandled expection , throw the exception.
                throw objException;
            }
        }

        #endregion

        #region "WRITE TO GLOBAL LOG"

        //THIS FUNCTION CREATES A LOGFILE CONTAINING GENERAL INFORMATION/LOG.
        public static void WriteToGlobalLog(string Message)
        {
            string Installeddir = null;


            string LogFilePath = null;

            try
            {

                //GET THE INSTALLATION DIRECTORY.
                Installeddir = GetInstallationDir();

                //GETTING PATH OF THE LOG FILE.
                LogFilePath = Installeddir + prepareLogsFolderPath() + "WelbezaHotFixLog" + getBuildFormatting() + ".txt";

                //CHECKING IF LOGS FOLDER EXISTS .
                if (!System.IO.Directory.Exists(Installeddir + prepareLogsFolderPath()))
                {
                    //IF LOGS FOLDER DOESNT EXIST , CREATE LOGS FOLDER.
                    System.IO.Directory.CreateDirectory(Installeddir + prepareLogsFolderPath());
                }


                //WRITE NOTHING INTO THE LOG FILE FIRST, AS IT WILL HELP IN FORMATTING WHILE ADDING THE EXCEPTION MESSAGE OR ANY OTHER MESSAGE
                File.AppendAllText(LogFilePath, System.Environment.NewLine);
                File.AppendAllText(LogFilePath, "-------------------------------------------------------------------");
                File.AppendAllText(LogFilePath, System.Environment.NewLine);
                File.AppendAllText(LogFilePath, Message);
                File.AppendAllText(LogFilePath, System.Environment.NewLine);
                File.AppendAllText(LogFilePath, "-------------------------------------------------------------------");
                File.AppendAllText(LogFilePath, System.Environment.NewLine);


            }

            catch (Exception objException)
            {
                //WRITING THE ERROR INTO THE ERROR FILE.
                WriteErrorToNTFS(PrepareErrorXML(objException, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }

        }

        #endregion

        #region "GET INSTALLATIONVERSION"
        public static void getInstallationVersion(ref string MajorNum, ref string MinorNum, ref string UpdateNum, ref string HotFixNum)
        {
            string Installeddir = null;
            string sSASMOMHotFixesList = null;
            XmlDocument XmlDocObject = null;
            XPathNavigator XmlPathNavigator = null;
            XPathNodeIterator XmlCursor = null;
            int Order = -1;

            //setting the values to null.
            MajorNum = null;
            MinorNum = null;
            UpdateNum = null;
            HotFixNum = null;
            try
            {

                Installeddir = GetInstallationDir();
                sSASMOMHotFixesList = GetMigrationConfigurationFilePath("SASMOMHotFixesList");

                XmlDocObject = new XmlDocument();
                XmlDocObject.Load(sSASMOMHotFixesList);
                XmlPathNavigator = XmlDocObject.CreateNavigator();
                XmlCursor = XmlPathNavigator.Select("WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix");

                if (XmlCursor.Count == 0)
                {

                    AbortInstaller("No HotFix entry is present in \"SASMOMHotFixesList.xml\" hence, aborting installer.");

                }
                //below is iteration on WelbezaHotFix node to get the XML based on the order.
                while (XmlCursor.MoveNext())
                {
                    Order = System.Convert.ToInt16(XmlCursor.Current.GetAttribute("Order", ""));
                    if (Order == XmlCursor.Count)
                    {
                        MajorNum = XmlCursor.Current.GetAttribute("NewVersionMajorNumber", "");
                        MinorNum = XmlCursor.Current.GetAttribute("NewVersionMinorNumber", "");
                        UpdateNum = XmlCursor.Current.GetAttribute("NewVersionUpdateNumber", "");
                        HotFixNum = XmlCursor.Current.GetAttribute("NewVersionHotFixNumber", "");

                    }

                }


            }
            //on any unhandled expection , abort the installer.
            catch (Exception ex)
            {
                AbortInstaller("Unable to obtain the Installation Version as following exception occured." +
                               "Exception ->" + ex.Message +
                               System.Environment.NewLine + "Hence, aborting the installer.");

            }
        }
        #endregion

        #region "GET VALUE FROM BACKUP FILE"

        //THIS FUNCTION RETURNS THE VALUE OF THE GIVEN KEY OR ATTRIBUTE FROM THE BACKUP OF THE GIVEN FILE.
        public static string getValueFromBackupFile(string FilePath, string KeyName, string AttributeName)
        {

            XPathDocument TmpXPathDocument = null;


            try
            {
                FilePath = FilePath.Replace(GetInstallationDir(), CreateBackupFolderPath() + "\\");

                TmpXPathDocument = new XPathDocument(FilePath);


                if (TmpXPathDocument.CreateNavigator().SelectSingleNode(KeyName) != null)
                {
                    if (!string.IsNullOrEmpty(AttributeName))
                    {
                        return TmpXPathDocument.CreateNavigator().SelectSingleNode(KeyName).GetAttribute(AttributeName, "");
                    }
                    else
                    {
                        return TmpXPathDocument.CreateNavigator().SelectSingleNode(KeyName).Value;
                    }

                }
                return "";

            }

            //on any unhandled exception , write the error into the error file and return empty string.
            catch (Exception ex)
            {
                WriteErrorToNTFS(PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));

                return "";
            }

        }

        #endregion

        #region "DUMP DATA MIGRATION ERROR"
        public static void DumpDataMigrationError(string Message, string ClassName, string TenantName, HotFixCommon.ErrorType Error_Type)
        {
            string LogFilePath = null;
            string Installeddir = null;
            string LogMessage = null;

            try
            {
                //CONSTRUCTING TENANT SPECIFIC LOG FILE NAME.
                LogFilePath = TenantName + "_DataMigrationErrorLog.txt";

                //GETTING INSTALLATION DIRECTORY AND CONSTRUCTING FOLDER WHERE LOG FILE WILL BE CREATED.
                Installeddir = GetInstallationDir() + prepareErrorLogsFolderPath();

                //IF LOG FOLDER DOES NOT EXIST THEN CREATE
                if (!Directory.Exists(Installeddir))
                {
                    Directory.CreateDirectory(Installeddir);
                }

                //ADDING NEW LINE.

                LogMessage += System.Environment.NewLine;
                //ADDING UNDERLINE.
                LogMessage = "**************************************************************************";
                LogMessage += System.Environment.NewLine;
                //ADDING XML START TAG.
                LogMessage += "<ERROR>";
                //ADDING ERROR MESSAGE.
                LogMessage += "<ERROR_MESSAGE>" + Message + "</ERROR_MESSAGE>";
                //ADDING CLASS NAME
                if (!string.IsNullOrEmpty(ClassName))
                {
                    LogMessage += "<CLASSNAME>" + ClassName + "</CLASSNAME>";
                }
                //ADDING ERROR TYPE.
                LogMessage += "<ERROR_TYPE>" + Error_Type + "</ERROR_TYPE>";
                //ADDING XML CLOSE TAG.
                LogMessage += "</ERROR>";
                //ADDING NEW LINE.
                LogMessage += System.Environment.NewLine;
                //ADDING UNDERLINE.
                LogMessage += "**************************************************************************";
                //ADDING NEW LINE.
                LogMessage += System.Environment.NewLine;

                //WRITING ERROR LOG INTO THE TENANT SPECIFIC LOG FILE.
                File.AppendAllText(Installeddir + LogFilePath, System.Environment.NewLine + LogMessage + System.Environment.NewLine);

            }


            //on any unhandled exception , write the error into the error file.
            catch (Exception exp)
            {
                //WRITING ERROR INTO ERROR LOG.
                WriteErrorToNTFS(PrepareErrorXML(exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }
        #endregion

        #region "PREPARE LOG RELATED FUNCTIONS - LOGS / ERRORS / BACKUP FOLDER."

        //THIS FUNCTION RETURNS THE LOG PATH WHERE ALL GLOBAL & TENANT LOGS ARE STORED.
        public static string prepareLogsFolderPath()
        {
            return "Logs" + "\\" + HotFixLogsFolder + "_" + getBuildFormatting() + "\\" + "Logs" + "\\";
        }



        //THIS FUNCTION RETURNS THE LOG PATH WHERE ALL ERRORS ARE STORED.
        public static string prepareErrorLogsFolderPath()
        {
            return "Logs" + "\\" + HotFixLogsFolder + "_" + getBuildFormatting() + "\\" + "Errors" + "\\";
        }

        //THIS FUNCTION RETURNS THE BACK UP FOLDER PATH.
        public static string CreateBackupFolderPath()
        {
            return GetInstallationDir() + BackupFoldername + MajorNumber + "_" + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber;
        }

        #endregion

        #region "GET MIGRATION FILE NAMES"

        //GENERATING TENANTLOGFILENAME.
        public static string getTenantLogFileName(string TenantName, XPathNavigator xpNavCurrentNode)
        {
            string TenantLogFileName = null;
            //CREATING TENANT LOGFILE
            TenantLogFileName = TenantName + "_" + xpNavCurrentNode.GetAttribute("OldVersionMajorNumber", "") +
                                    xpNavCurrentNode.GetAttribute("OldVersionMinorNumber", "") + "_U" +
                                    xpNavCurrentNode.GetAttribute("OldVersionUpdateNumber", "") + "_HF" +
                                    xpNavCurrentNode.GetAttribute("OldVersionHotFixNumber", "") + "_To_" +
                                    xpNavCurrentNode.GetAttribute("NewVersionMajorNumber", "") +
                                    xpNavCurrentNode.GetAttribute("NewVersionMinorNumber", "") + "_U" +
                                    xpNavCurrentNode.GetAttribute("NewVersionUpdateNumber", "") + "_HF" +
                                    xpNavCurrentNode.GetAttribute("NewVersionHotFixNumber", "") + "_MigrationLog";
            return TenantLogFileName;
        }
        //GENERATING DataMigrationSolutionListConfig FILE NAME.
        public static string getDataMigrationSolutionListConfigXMLName(XPathNavigator xpNavCurrentNode)
        {
            string DataConfigXMLName = null;
            DataConfigXMLName = "MigrationSolutionListConfiguration_From_" +
                                xpNavCurrentNode.GetAttribute("OldVersionMajorNumber", "") +
                                xpNavCurrentNode.GetAttribute("OldVersionMinorNumber", "") + "_U" +
                                xpNavCurrentNode.GetAttribute("OldVersionUpdateNumber", "") + "_HF" +
                                xpNavCurrentNode.GetAttribute("OldVersionHotFixNumber", "") + "_To_" +
                                xpNavCurrentNode.GetAttribute("NewVersionMajorNumber", "") +
                                xpNavCurrentNode.GetAttribute("NewVersionMinorNumber", "") + "_U" +
                                xpNavCurrentNode.GetAttribute("NewVersionUpdateNumber", "") + "_HF" +
                                xpNavCurrentNode.GetAttribute("NewVersionHotFixNumber", "") + ".xml";
            return DataConfigXMLName;
        }
        //GENERATING XMLMigrationUtility CONFIG FILE NAME.
        public static string getXMLMigrationConfigXMLName(XPathNavigator xpTmpNav)
        {
            string XMLMigrationFileName = null;
            XMLMigrationFileName = "XMLMigrationUtility_From_" +
                                xpTmpNav.GetAttribute("OldVersionMajorNumber", "") +
                                xpTmpNav.GetAttribute("OldVersionMinorNumber", "") + "_U" +
                                xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") + "_HF" +
                                xpTmpNav.GetAttribute("OldVersionHotFixNumber", "") + "_To_" +
                                xpTmpNav.GetAttribute("NewVersionMajorNumber", "") +
                                xpTmpNav.GetAttribute("NewVersionMinorNumber", "") + "_U" +
                                xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") + "_HF" +
                                xpTmpNav.GetAttribute("NewVersionHotFixNumber", "") + ".xml";
            return XMLMigrationFileName;
        }
        //GENERATING NTFSRestorationConfig FILE NAME.
        public static string getNTFSMigrationConfigXMLName(XPathNavigator xpTmpNav)
        {
            string NTFSMigrationFileName = null;
            NTFSMigrationFileName = "NTFSRestorationConfiguration_" + MajorNumber + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + ".xml";
            return NTFSMigrationFileName;
        }
        #endregion

        #region "GET WEBSERVICE MACHINE SHARED DRIVE PATH"

        //THIS FUNCTION RETURNS THE SHARED DRIVE PATH OF THE WEBSERVICE MACHINE.
        public static string GetWebServiceMachineSharedDrivePath()
        {
            ALINFRAWS.InfrastructureService objInfraService = null;

            //creating webservice object.
            objInfraService = new ALINFRAWS.InfrastructureService();
            objInfraService.Url = GetWSURL("ALInfrastructureWS.asmx");

            //calling webservice method.
            return objInfraService.GetWebServiceSharedDrivePath();
        }

        //THIS FUNCTION RETURNS THE SHARED DRIVE PATH OF THE WEBSERVICE MACHINE WITH THE GIVEN IP ADDRESS.
        public static string GetWebServiceMachineSharedDrivePath(string WSMachineIP)
        {
            ALINFRAWS.InfrastructureService objInfraService = null;

            //creating webservice object.
            objInfraService = new ALINFRAWS.InfrastructureService();
            objInfraService.Url = GetWSURL("ALInfrastructureWS.asmx", WSMachineIP);

            //calling webservice method.
            return objInfraService.GetWebServiceSharedDrivePath();
        }

        #endregion

        #region "GET BASE PATH"

        //THIS FUNCTION RETURNS THE SHARED DRIVE ROOT OF THE INSTALLATION, BASED ON THE INSTALLED COMPONENTS.
        //IF NO SHARED DRIVE ROOT IS CONFIGURED , IT RETURNS THE INSTALLATION DIRECTORY.
        public static string GetBasePath()
        {
            string SolutionsInstalled = null;
            string WebServicesInstalled = null;
            string MediaServerInstalled = null;
            string BusinessEventsInstalled = null;
            string SharedDriveRoot = null;

            try
            {
                //READING THE INSTALLED COMPONENTS FROM REGISTRY.
                ReadWelbezaRegistry("WebServicesInstalled", ref WebServicesInstalled);
                ReadWelbezaRegistry("SolutionsInstalled", ref SolutionsInstalled);
                ReadWelbezaRegistry("BusinessEventsServer Installed", ref BusinessEventsInstalled);
                ReadWelbezaRegistry("MediaServer Installed", ref MediaServerInstalled);

                //ONLY WEBSERVICES ARE INSTALLED.
                if (WebServicesInstalled == "1" && SolutionsInstalled == "0" && BusinessEventsInstalled == "0" && MediaServerInstalled == "0")
                {
                    if (ReadSharedDriveRoot("ALServices\\Web.Config", out SharedDriveRoot))
                    {
                        return SharedDriveRoot;
                    }
                }

                //WEBSERVICES ARE NOT INSTALLED , BUT ANY OTHER COMPONENT IS.
                if (WebServicesInstalled == "0")
                {
                    if (SolutionsInstalled == "1" || BusinessEventsInstalled == "1" || MediaServerInstalled == "1")
                    {
                        if (SolutionsInstalled == "1")
                        {
                            if (ReadSharedDriveRoot("ClientTemplate\\Web.Config", out SharedDriveRoot))
                            {
                                return SharedDriveRoot;
                            }
                        }
                        if (BusinessEventsInstalled == "1")
                        {
                            if (ReadSharedDriveRoot("Binaries\\BusinessEventsService.exe.config", out SharedDriveRoot))
                            {
                                return SharedDriveRoot;
                            }
                        }
                        if (MediaServerInstalled == "1")
                        {
                            if (ReadSharedDriveRoot("ALMediaServices\\Web.Config", out SharedDriveRoot))
                            {
                                return SharedDriveRoot;
                            }
                        }
                    }
                }

                //WEBSERVICES ARE INSTALLED ALONG WITH ANY OTHER COMPONENT.
                if (WebServicesInstalled == "1")
                {
                    if (SolutionsInstalled == "1" || BusinessEventsInstalled == "1" || MediaServerInstalled == "1")
                    {
                        if (ReadSharedDriveRoot("ALServices\\Web.Config", out SharedDriveRoot))
                        {
                            return SharedDriveRoot;
                        }
                    }
                }

                return GetInstallationDir();
            }
            catch (Exception exp)
            {
                //WRITING ERROR INTO ERROR LOG.
                WriteErrorToNTFS(PrepareErrorXML(exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                throw exp;
            }
        }

        //THIS FUNCTION READS THE SHAREDDRIVEROOT SETTING FROM THE GIVEN CONFIG FILE OF THE INSTALLATION.
        //IF THE SETTING STILL HOLDS THE PLACEHOLDER , IT IS READ FROM THE BACKUP OF THE OLD INSTALLATION.
        //RETURNS FALSE IF THE SETTING IS NOT PRESENT.
        private static bool ReadSharedDriveRoot(string ConfigFile, out string SharedDriveRoot)
        {
            string ConfigFilePath = null;
            XmlDocument XmlDocObject = null;
            XPathNavigator SettingNode = null;
            string SettingXPath = "configuration/appSettings/add [@key='SHAREDDRIVEROOT']";

            SharedDriveRoot = null;

            //LOADING THE CONFIG FILE OF THE INSTALLATION.
            ConfigFilePath = GetInstallationDir() + ConfigFile;
            XmlDocObject = new XmlDocument();
            XmlDocObject.Load(ConfigFilePath);

            SettingNode = XmlDocObject.CreateNavigator().SelectSingleNode(SettingXPath);
            if (SettingNode == null)
            {
                return false;
            }

            SharedDriveRoot = SettingNode.GetAttribute("value", "");
            if (string.IsNullOrEmpty(SharedDriveRoot))
            {
                SharedDriveRoot = GetInstallationDir();
                return true;
            }
            if (SharedDriveRoot != "$SHAREDRIVEROOT$")
            {
                return true;
            }

            //SETTING NOT YET REPLACED , READING IT FROM THE BACKUP OF THE OLD INSTALLATION.
            ConfigFilePath = CreateBackupFolderPath() + "\\" + ConfigFile;
            if (!File.Exists(ConfigFilePath))
            {
                SharedDriveRoot = GetInstallationDir();
                return true;
            }

            XmlDocObject = new XmlDocument();
            XmlDocObject.Load(ConfigFilePath);

            SettingNode = XmlDocObject.CreateNavigator().SelectSingleNode(SettingXPath);
            if (SettingNode == null)
            {
                SharedDriveRoot = null;
                return false;
            }

            SharedDriveRoot = SettingNode.GetAttribute("value", "");
            if (string.IsNullOrEmpty(SharedDriveRoot))
            {
                SharedDriveRoot = GetInstallationDir();
            }
            return true;
        }

        #endregion

        #region "GET HOST IP IN IPV4 FORMAT"

        //THIS FUNCTION RETURNS THE IPV4 ADDRESS OF THE GIVEN HOST.
        public static string GetHostIPInIPv4Format(IPAddress IpAddress)
        {
            string HostIP = null;
            IPAddress[] arrHostIPAddress = null;

            try
            {
                arrHostIPAddress = Dns.GetHostAddresses(IpAddress.ToString());
                for (int i = 0; i < arrHostIPAddress.Length; i++)
                {
                    if (!arrHostIPAddress[i].IsIPv6LinkLocal)
                    {
                        HostIP = arrHostIPAddress[i].ToString();
                        if (HostIP.Contains("."))
                        {
                            IpAddress = arrHostIPAddress[i];
                            break;
                        }
                    }
                }
                return IpAddress.ToString();
            }
            catch (Exception exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                throw exp;
            }
        }

        //THIS FUNCTION SETS THE GIVEN ADDRESS TO THE IPV4 ADDRESS OF THE HOST.
        public static void GetHostIPInIPv4Format(ref IPAddress IpAddress)
        {
            string HostIP = null;
            IPAddress[] arrHostIPAddress = null;

            try
            {
                arrHostIPAddress = Dns.GetHostAddresses(IpAddress.ToString());
                for (int i = 0; i < arrHostIPAddress.Length; i++)
                {
                    if (!arrHostIPAddress[i].IsIPv6LinkLocal)
                    {
                        HostIP = arrHostIPAddress[i].ToString();
                        if (HostIP.Contains("."))
                        {
                            IpAddress = arrHostIPAddress[i];
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                throw exp;
            }
        }

        //THIS FUNCTION RETURNS THE FIRST IPV4 ADDRESS FROM THE GIVEN LIST , OTHERWISE THE FIRST ADDRESS.
        public static string GetHostIPInIPv4Format(IPAddress[] HostIpAddress)
        {
            string HostIP = null;

            try
            {
                for (int i = 0; i < HostIpAddress.Length; i++)
                {
                    if (!HostIpAddress[i].IsIPv6LinkLocal)
                    {
                        HostIP = HostIpAddress[i].ToString();
                        if (HostIP.Contains("."))
                        {
                            return HostIpAddress[i].ToString();
                        }
                    }
                }
                return HostIpAddress[0].ToString();
            }
            catch (Exception exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                throw exp;
            }
        }

        #endregion

        #region "RESET IIS ON LOCAL MACHINE"

        //THIS FUNCTION RESETS IIS ON LOCAL MACHINE.
        public static void ResetIISOnLocalMachine()
        {
            Process RestartIISProcess = null;

            try
            {
                //CREATING PROCESS.
                RestartIISProcess = new Process();

                //SETTING IISRESET AS TARGET WHICH HAS TO BE EXECUTE.
                RestartIISProcess.StartInfo.FileName = "iisreset.exe";

                //RUNNING THE PROCESS.
                RestartIISProcess.Start();

                //WAIT FOR IISRESET TO COMPLETE.
                RestartIISProcess.WaitForExit();


            }


            //catch any unhandled exception and write into the log.
            catch (Exception exp)
            {
                WriteErrorToNTFS(PrepareErrorXML(exp, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }
        #endregion

        #region "REPLACE SPECIAL CHARACTERS"
        public static void ReplaceSpecialCharacters(ref System.Text.StringBuilder sb_InputString)
        {
            //replacing the special characters since the modified project xml may contain it.
            sb_InputString.Replace("&", "&amp;");
            sb_InputString.Replace("\"", "&quot;");
            sb_InputString.Replace("'", "&#39;");
        }
        #endregion

        #region "IsInstalledOSWin2008"
        public static bool IsInstalledOSWin2008()
        {
            string InstalledOS = null;
            InstalledOS = GetOpertatingSystemName();

            //if the OS is win 2008 or  R2 , as both have same build number , only check for 2008
            if (!string.IsNullOrEmpty(InstalledOS) && InstalledOS == "WINDOWSSERVER2008")
            {
                return true;
            }

            return false;
        }
        #endregion

        //THIS FUNCTION DEFINED AS PRIVATE , RETURNS A STRING CONTAINING THE FILE NAME OF THE CURRENT TIME.
        private static string getFileName()
        {
            return DateTime.Now.Day.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + "_" + DateTime.Now.Second.ToString();
        }

        //THIS FUNCTION COVERTS THE CURRENT INSTALLATION NUMBER TO GIVEN FORM.
        private static string getBuildFormatting()
        {
            return MajorNumber + "_" + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber;
        }

        //THIS FUNCTION RETURNS THE URL OF THE WEBSERVICE
        public static string GetWSURL(string WSName)
        {
            string WebServiceMachineIP = null;
            try
            {

                if (GetInstallationDir().Equals(GetBasePath(), StringComparison.CurrentCultureIgnoreCase))
                {
                    WebServiceMachineIP = ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServices");
                }
                else
                {
                    WebServiceMachineIP = ReadMigrationConfiguration("MigrationConfiguration/DeploymentDetails/WebServiceVirtualIP");
                }
                if (!string.IsNullOrEmpty(WebServiceMachineIP))
                {
                    return "http://" + WebServiceMachineIP + "/ALServices/" + WSName;
                }
                else
                {
                    return "http://localhost/ALServices/" + WSName;
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        //THIS FUNCTION RETURNS THE URL OF THE WEBSERVICE FOR THE GIVEN WEBSERVICE MACHINE IP ADDRESS
        private static string GetWSURL(string WSName, string WSMachineIP)
        {
            try
            {
                if (!string.IsNullOrEmpty(WSMachineIP))
                {
                    return "http://" + WSMachineIP + "/ALServices/" + WSName;
                }
                else
                {
                    return "http://localhost/ALServices/" + WSName;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        //THIS FUNCTION RETURNS THE OPERATING SYSTEM NAME.
        private static string GetOpertatingSystemName()
        {
            OperatingSystem objOS = Environment.OSVersion;
            string osName = null;
            switch (objOS.Platform)
            {
                case PlatformID.Win32NT:
                    switch (objOS.Version.Major)
                    {
                        case 5:
                            switch (objOS.Version.Minor)
                            {
                                case 0:
                                    osName = "WINDOWS2000";
                                    break;
                                case 1:
                                    osName = "WINDOWSXP";
                                    break;
                                case 2:
                                    osName = "WINDOWSSERVER2003";
                                    break;
                            }
                            break;
                        case 6:
                            if (objOS.Version.Minor == 0)
                            {
                                osName = "WINDOWSSERVER2008";
                            }
                            else if (objOS.Version.Minor == 1)
                            {
                                osName = "WINDOWSSERVER2008";
                            }
                            break;
                    }
                    break;
            }

            return osName;
        }

        #region "IsFileDroppedByInstaller"
        public static bool IsFileDroppedByInstaller(string CompleteFilePath)
        {
            StreamReader LogFile = null;
            string InstalllPath = null;
            string XmlFile = null;
            string XmlStatement = null;
            int FilePathIndex = 0;

            InstalllPath = GetInstallationDir();
            XmlFile = InstalllPath + "ALBackupFileList_" + MajorNumber + "_" + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + ".xml";
            LogFile = new StreamReader(XmlFile);

            XmlStatement = LogFile.ReadToEnd();
            LogFile.Close();

            if (string.IsNullOrEmpty(XmlStatement))
            {
                return false;
            }
            else
            {
                XmlFile = "<File>" + CompleteFilePath + "</File>";
                FilePathIndex = XmlStatement.IndexOf(XmlFile, StringComparison.InvariantCultureIgnoreCase);

                if (FilePathIndex >= 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }



        }
        #endregion


        public static string GetLocalMachineIPAddress()
        {
            string LocalIP = null;
            System.Net.IPAddress[] arrTmpIPAddress = null;

            try
            {
                arrTmpIPAddress = Dns.GetHostAddresses(Dns.GetHostName());
                if (arrTmpIPAddress != null && arrTmpIPAddress.Length > 0)
                {
                    LocalIP = arrTmpIPAddress[0].ToString();
                }
            }
            catch
            {
                LocalIP = "";
            }

            return LocalIP;
        }

        #region "ENCRYPT STRING USING AES256"
        public static string encryptStringUsingAES256(string StringToEncrypt)
        {
            string EncryptedText = "";

            if (!string.IsNullOrEmpty(StringToEncrypt))
            {
                //Creating AES256 object.
                AES256 obj_AES256 = new AES256();

                //Setting the hashkey.
                obj_AES256.KeyBytes = System.Text.Encoding.UTF8.GetBytes(m_HashKey);

                //Creating byte array from string to bes encrypted.
                byte[] TextBytes = System.Text.Encoding.UTF8.GetBytes(StringToEncrypt);

                if (TextBytes.Length > 0)
                {
                    //encrypting the string.
                    byte[] encryptedBytes = obj_AES256.EncryptionFormatter.Encrypt(TextBytes);

                    if (encryptedBytes.Length > 0)
                    {
                        //creating encrypted string.
                        return System.Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
                    }
                }
            }

            return EncryptedText;
        }
        #endregion

        #region "DECRYPT STRING USING AES256"
        public static string decryptStringUsingAES256(string StringToDecrypt)
        {
            string DecryptedText = "";

            if (!string.IsNullOrEmpty(StringToDecrypt))
            {
                //Creating AES256 object.
                AES256 obj_AES256 = new AES256();

                //Setting the hashkey.
                obj_AES256.KeyBytes = System.Text.Encoding.UTF8.GetBytes(m_HashKey);

                //Creating byte array from string to be decrypted.
                byte[] textBytes = Convert.FromBase64String(StringToDecrypt);

                if (textBytes.Length > 0)
                {
                    //decrypting the string.
                    byte[] DecryptedBytes = obj_AES256.EncryptionFormatter.Decrypt(textBytes);

                    if (DecryptedBytes.Length > 0)
                    {
                        //creating decrypted string.
                        return System.Text.Encoding.UTF8.GetString(DecryptedBytes, 0, DecryptedBytes.Length);
                    }
                }
            }

            return DecryptedText;
        }
        #endregion

        #region "IMPERSONATE USER FOR WEBSERICE"
        public static string ImpersonateUser(string TenantName, ref ulong SessionID, ref string UserXML)
        {
            string powerUserUserName = null;
            string powerUserPassword = null;
            string SessionKey = null;
            string Message = null;
            ALINFRAWS.InfrastructureService objInfraService = null;

            try
            {
                //Getting and encrypting the poweruser username and password.
                powerUserUserName = HotFixCommon.encryptStringUsingAES256("<POWER_USER_NAME>");
                powerUserPassword = HotFixCommon.encryptStringUsingAES256("<POWER_USER_PASSWORD>");

                objInfraService = new ALINFRAWS.InfrastructureService();
                objInfraService.Url = GetWSURL("ALInfrastructureWS.asmx");

                //Calling the systemconnect wedbservice for getting the SessionKey.
                Message = objInfraService.SystemConnect(powerUserUserName, powerUserPassword, ref SessionKey);
                if (string.IsNullOrEmpty(Message))
                {
                    Message = objInfraService.ImpersonateUser("Admin", TenantName, SessionKey, GetLocalMachineIPAddress(), "INTERNAL", "MigrationCommonWorkspace", ref SessionID, ref UserXML);
                   
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return Message;
        }
        #endregion


        #region "GET VALUE FROM FILE"

        //THIS FUNCTION RETURNS VALUE FROM THE REQUIRED FILE.
        public static string getValueFromFile(string FilePath, string KeyName, string AttributeName)
        {

            XPathDocument TmpXPathDocument = null;



            try
            {
                //CHECKING IF FILE EXISTS.
                if (File.Exists(FilePath))
                {

                    TmpXPathDocument = new XPathDocument(FilePath);


                    if (TmpXPathDocument.CreateNavigator().SelectSingleNode(KeyName) != null)
                    {
                        if (!string.IsNullOrEmpty(AttributeName))
                        {
                            return TmpXPathDocument.CreateNavigator().SelectSingleNode(KeyName).GetAttribute(AttributeName, "");
                        }
                        else
                        {
                            return TmpXPathDocument.CreateNavigator().SelectSingleNode(KeyName).Value;
                        }

                    }
                    return "";
                }
                else
                {
                    WriteToGlobalLog("File " + FilePath + " not found, hence cannot read value for the Key: " + KeyName);
                    WriteErrorToNTFS(PrepareErrorXML(null, "File " + FilePath + " not found, hence cannot read value for the Key: " + KeyName, System.Reflection.MethodBase.GetCurrentMethod().Name));
                    return "";
                }

            }

            //on any unhandled exception , write the error into the error file and return empty string.
            catch (Exception ex)
            {
                WriteErrorToNTFS(PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));

                return "";
            }

        }

        #endregion

        //GIVEN A SPECIFIC REGISTRY KEY AND KEY VALUE , CREATES THE REGISTRY KEY UNDER 
        //THE REGISTRY PATH "SOFTWARE\\Welbeza". RETURNS THE ERROR MESSAGE.
        public static string CreateRegistryKey(string KeyName, string KeyValue)
        {
            //local variable which holds the reference of Microsoft Registry DLL in order to access Registry Keys.
            RegistryKey objRegistry = null;

            try
            {
                
                
                //get the subkey reference.
                objRegistry = Registry.LocalMachine.CreateSubKey("SOFTWARE\\WELBEZA");

               //if subkey does not exist , return the errormessage
               if (objRegistry == null)
               {
                   return "Registry path not found.";
               }

               //if the subkey exists , then set the value in registry.
               objRegistry.SetValue(KeyName, KeyValue);

               objRegistry.Close();
               return null;
            }

            //on any unhandled exception , throw the exception to catcher.
            catch (Exception exp)
            {
                throw exp;
            }

        }
    }
}
