/*
 * Runs one tenant's data migration for this hotfix step. It writes start lines to the global and
 * tenant logs and reads two install flags from the registry. It makes sure a tenant-specific copy
 * of the migration solution-list XML exists next to the shared one, then loads that copy. After
 * impersonating a user for the tenant and building the TMS request header from the session, it
 * walks every Solution and Feature node. Features already marked IsProcessed are skipped, and the
 * others are logged and marked in the loaded document. Any exception is written as error XML and
 * to both logs before the installer is aborted.
 */
using System;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using HotFixCommonWorkSpace;

#region "Inject Web Services Here"
using Welbeza.WebServices.ALTMSWS;
using Welbeza.WebServices.ALUtilityWS;
using Welbeza.WebServices.ALDashboardWS;

#endregion


namespace DataMigrationCommonWorkSpaceForHotFix
{
    class DataMigration60_R14_U1_HF0_To_60_R14_U1_HF1
    {
        #region "Declarations"
         private const int MAX_OPERATION_COUNT = 50;
        /// <summary>
        /// Set first in the run from the tenant name and update node. All tenant log lines in this
        /// class, including those in the catch block, go to this file.
        /// </summary>
        private string TenantLogFileName;
        /// <summary>
        /// Written only by SetRequestHeader, so it stays 0 until impersonation succeeds.
        /// </summary>
        private UInt64 Global_SessionID;

        #region "Injection Web Services"

        private ALTMSWS ObjTMSWS;
        private Welbeza.WebServices.ALUtilityWS.Utility ObjUtility;
        private ALDashboardWS objALDashboardWS;

        #endregion

        #region "RequestHeader"
        /// <summary>
        /// Only this header is built in this class, by SetRequestHeader; the utility and dashboard
        /// headers are never assigned here.
        /// </summary>
        private Welbeza.WebServices.ALTMSWS.ALServiceHeader TMSRequestHeader;
        private Welbeza.WebServices.ALUtilityWS.ALServiceHeader UtilityRequestHeader;
        private Welbeza.WebServices.ALDashboardWS.ALServiceHeader DASHBOARDRequestHeader;
        #endregion


        #endregion

        public DataMigration60_R14_U1_HF0_To_60_R14_U1_HF1()
        {
        }

        /// <summary>
        /// xpCurrentUpdateNode supplies both the tenant log file name and the config XML file name,
        /// so it must describe this hotfix step.
        /// </summary>
        public void ExecuteDataMigration60_R14_U1_HF0_To_60_R14_U1_HF1(string TenantName, XPathNavigator xpCurrentUpdateNode)
        {
            XmlDocument oxdBase = null;
            XPathNavigator oxpBase = null;
            XPathNavigator oxpTempNode = null;
            XPathNodeIterator oxpSolutionNodeIterator = null;
            XPathNodeIterator oxpFeatureNodeIterator = null;
            FileInfo oTempFileInfo;
            string strMigrationConfigFilePathOld = null;
            string strMigrationConfigFilePathNew = null;
            string strSolutionName = null;
            string strFeatureDisplayName = null;
            #region "SessionID Variables"

            // Stays 0 unless ImpersonateUser fills it through its ref parameter.
            UInt64 nSessionID = 0;
            string strLoggedInUserID = null;
            string strErrorCode;

            #endregion

            #region "Welbeza Registry Variables"

            string strSolutionsInstalled = null;
            string strWebServicesInstalled = null;


            #endregion



            try
            {
                //variable assignment
                TenantLogFileName = HotFixCommon.getTenantLogFileName(TenantName, xpCurrentUpdateNode);
                HotFixCommon.WriteToGlobalLog("Data Migration started for HotFix \"60_R14_U1_HF0_To_60_R14_U1_HF1\"");
                HotFixCommon.WriteLog(TenantLogFileName, "Data Migration started for HotFix \"60_R14_U1_HF0_To_60_R14_U1_HF1\"");

                //read the welbeza registry
                HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", ref strSolutionsInstalled);
                HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", ref strWebServicesInstalled);
              

                //load the xml
                strMigrationConfigFilePathOld = HotFixCommon.GetBasePath() + "MigrationBinaries\\\\" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpCurrentUpdateNode);
                strMigrationConfigFilePathNew = HotFixCommon.GetBasePath() + "MigrationBinaries\\\\" + TenantName + "_" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpCurrentUpdateNode);

                // The copy is made only when the tenant file is missing, so a rerun loads the
                // existing tenant copy rather than starting again from the shared file.
                if (!File.Exists(strMigrationConfigFilePathNew))
                {
                    File.Copy(strMigrationConfigFilePathOld, strMigrationConfigFilePathNew);

                    //for chaging the attribute in copied file
                    oTempFileInfo = new FileInfo(strMigrationConfigFilePathNew);
                    // File.Copy carries the source file's attributes over, so a read-only shared
                    // file would give a read-only tenant copy; clearing the flag lets the copy be
                    // changed.
                    oTempFileInfo.IsReadOnly = false;
                }

                oxdBase = new XmlDocument();
                oxdBase.Load(strMigrationConfigFilePathNew);

                oxpBase = oxdBase.CreateNavigator();
                oxpSolutionNodeIterator = oxpBase.Select("MigrationConfiguration/Solution");


                // A null or empty error code means success, and only then are the session and
                // header set up. Otherwise the failure is logged and the installer is aborted.
                strErrorCode =  HotFixCommon.ImpersonateUser(TenantName, ref nSessionID, ref strLoggedInUserID);
                if (string.IsNullOrEmpty(strErrorCode))
                {
                    SetRequestHeader(TenantName, nSessionID);
                }

                else
                {

                    HotFixCommon.WriteLog(TenantLogFileName, "Error occured in ImpersonateUser while executing data migration for class \"" + System.Reflection.MethodBase.GetCurrentMethod().Name + "\"." + "Hence, aborting installer.");
                    HotFixCommon.AbortInstaller("Error occured in ImpersonateUser while executing data migration for class \"" + System.Reflection.MethodBase.GetCurrentMethod().Name + "\"." + "Hence, aborting installer.");
                }


                while (oxpSolutionNodeIterator.MoveNext())
                {
                    strSolutionName = oxpSolutionNodeIterator.Current.GetAttribute("Name", "");
                    oxpSolutionNodeIterator.Current.GetAttribute("DisplayText", "");
                    HotFixCommon.WriteLog(TenantLogFileName, "Starting Migration for Solution "+ strSolutionName );

                    oxpFeatureNodeIterator = oxpSolutionNodeIterator.Current.Select("Feature");
                    while (oxpFeatureNodeIterator.MoveNext())
                    {
                        strFeatureDisplayName = oxpFeatureNodeIterator.Current.GetAttribute("DisplayText", "");

                        // ToUpper makes the check case-insensitive, so "yes", "Yes" and "YES" all
                        // skip the feature. A missing attribute returns an empty string, so that
                        // feature is processed.
                        if (!string.IsNullOrEmpty(oxpFeatureNodeIterator.Current.GetAttribute("IsProcessed", "")) && oxpFeatureNodeIterator.Current.GetAttribute("IsProcessed", "").ToUpper() == "YES")
                        {
                            HotFixCommon.WriteLog(TenantLogFileName, "Cannot continue with data migration for feature (" + strFeatureDisplayName + ") as it is already completed.");
                            continue;
                        }
                        
                        HotFixCommon.WriteLog(TenantLogFileName, "Starting Migration for Feature:  " + strFeatureDisplayName);

                        bool blnIsSolutionSelected = strWebServicesInstalled == "1";
                        bool blnIsWebServicesSelected = strSolutionsInstalled == "1";

                        // MoveToAttribute moves this navigator onto the attribute, so MoveToParent
                        // brings it back to the Feature element. When the attribute is absent,
                        // CreateAttribute adds it and the navigator stays on the element.
                        oxpTempNode = oxpFeatureNodeIterator.Current;
                        if (oxpTempNode.MoveToAttribute("IsProcessed", ""))
                        {
                            oxpTempNode.SetValue("Yes");
                            oxpTempNode.MoveToParent();
                        }
                        else
                        {
                            // Adds IsProcessed="Yes" to the Feature element in the in-memory
                            // XmlDocument.
                            oxpTempNode.CreateAttribute("", "IsProcessed", "", "Yes");
                        }

                        HotFixCommon.WriteLog(TenantLogFileName, "Migration for Feature: " + strFeatureDisplayName + " completed.");
                    }

                    HotFixCommon.WriteLog(TenantLogFileName, "Migration for Solution " + strSolutionName + " completed.");
                }


                HotFixCommon.WriteToGlobalLog("Data Migration for HotFix \"60_R14_U1_HF0_To_60_R14_U1_HF1\" completed.");
                HotFixCommon.WriteLog(TenantLogFileName, "Data Migration for HotFix \"60_R14_U1_HF0_To_60_R14_U1_HF1\" completed.");
            }
            catch (Exception oException)
            {
                // Any failure in the try block, such as the file copy, the XML load or a registry
                // read, ends up here. It is recorded as error XML, then in the tenant and global
                // logs, and then AbortInstaller is called.
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(oException, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while executing data migration for class \"" + System.Reflection.MethodBase.GetCurrentMethod().Name + "\"." + "Hence, aborting installer.");
                HotFixCommon.WriteToGlobalLog("Exception occured while executing data migration for class \"" + System.Reflection.MethodBase.GetCurrentMethod().Name + "\"." + "Hence, aborting installer.");
                HotFixCommon.AbortInstaller("Exception occured while executing data migration for class \"" + System.Reflection.MethodBase.GetCurrentMethod().Name + "\"." + "Hence, aborting installer.");
            }
        }

        /// <summary>
        /// Builds only the TMS header, with the tenant name, a fixed UserID of 102, English as the
        /// language and the impersonated session. The session is also kept in Global_SessionID.
        /// </summary>
        private void SetRequestHeader(string TenantName, ulong SessionID)
        {

            #region TMS Request
            this.TMSRequestHeader = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
            this.TMSRequestHeader.TenantName = TenantName;
            this.TMSRequestHeader.UserID = 102;
            this.TMSRequestHeader.Language = "English";
            this.TMSRequestHeader.SessionID = SessionID;
            this.Global_SessionID = SessionID; 
            #endregion



        }
    }
}
