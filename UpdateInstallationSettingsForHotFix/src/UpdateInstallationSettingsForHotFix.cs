/*
 * Runs the installation-settings steps for a hot fix, picking them from the XML hot-fix list. The
 * constructor reads the installed version into four strings and copies them into HotFixCommon's
 * static fields. ExecuteUpdateSettings loads the list and finds the entry marked Source='Yes' to
 * get its Order. It then walks every hot-fix entry sorted by numeric Order. For each entry whose
 * Order is at least that value, it builds a class name from the entry's old and new version
 * attributes and calls, by reflection, the method named "Execute" plus that name. Main builds the
 * executor and runs it, and any failure ends in HotFixCommon.AbortInstaller.
 */
using System;
using HotFixCommonWorkSpace;
using System.Xml;
using System.Reflection;
using System.Xml.XPath;

namespace UpdateInstallationSettingsForHotFix
{
    /// <summary>
    /// Found only by name through getClassName and Type.GetType, so it must stay in this namespace
    /// and keep a public parameterless constructor, since Activator.CreateInstance is called with
    /// nonPublic false.
    /// </summary>
    internal class UpdateInstallationSettings60_R14_U1_HF0_To_60_R14_U1_HF1
    {
        public UpdateInstallationSettings60_R14_U1_HF0_To_60_R14_U1_HF1()
        {
             
        }

        /// <summary>
        /// Called through GetMethod with no arguments; the name must equal "Execute" plus the class
        /// name exactly, because GetMethod matches case-sensitively by default.
        /// </summary>
        public void ExecuteUpdateInstallationSettings60_R14_U1_HF0_To_60_R14_U1_HF1()
        {
             
        }
    }

    internal class ExecuteUpdateInstallationSettingsForHotFix
    {
        /// <summary>
        /// The four version parts start as null and are filled by getInstallationVersion through
        /// ref arguments in the constructor.
        /// </summary>
        private string MajorNumber;
        private string MinorNumber;
        private string UpdateNumber;
        private string HotFixNumber;

        public ExecuteUpdateInstallationSettingsForHotFix()
        {
            HotFixCommon.getInstallationVersion(ref MajorNumber, ref MinorNumber, ref UpdateNumber, ref HotFixNumber);

            // Copied into HotFixCommon's static fields so the installed version stays on that
            // class after this constructor returns.
            HotFixCommon.MajorNumber = MajorNumber;
            HotFixCommon.MinorNumber = MinorNumber;
            HotFixCommon.UpdateNumber = UpdateNumber;
            HotFixCommon.HotFixNumber = HotFixNumber;
        }

        public void ExecuteUpdateSettings()
        {
            object classInstance = null;
            Type type = null;
            XmlDocument xmlDoc = null;
            XPathNavigator xPathNav = null;
            XPathNavigator xPathTempNav = null;
            XPathNodeIterator itrTemp = null;
            XPathExpression xpExpr = null;
            string sMigrationConfFile;
            string sClassName = null;
            string sMethodName = null;
            int tmpElementOrder = 0;
            int currentElementOrder = 0;
            try
            {
                HotFixCommon.WriteToGlobalLog("**************************Execute Update Installation Settings*****************************");
                HotFixCommon.WriteToGlobalLog("Execution of Update Installation Settings started.");
                HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Execution of HotFix Installation Settings started.");
                sMigrationConfFile = HotFixCommon.GetMigrationConfigurationFilePath("SASMOMHotFixesList");
                xmlDoc = new XmlDocument();
                xmlDoc.Load(sMigrationConfFile);
                xPathNav = xmlDoc.CreateNavigator();

                // If several entries carry Source='Yes', SelectSingleNode returns the first in
                // document order.
                xPathTempNav = xPathNav.SelectSingleNode("WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix [@Source='Yes']");

                // A missing source entry is written to the global log, the step log and an error
                // record, then the installer is aborted.
                if (xPathTempNav == null)
                {
                    HotFixCommon.WriteToGlobalLog("Unable to locate Current Node from \"SASMOMHotFixesList.xml\" hence aborting the installer.");
                    HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Unable to locate Current Node from \"SASMOMHotFixesList.xml\" hence aborting the installer.");
                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate Current Node from \"SASMOMHotFixesList.xml\" hence aborting the installer.", MethodInfo.GetCurrentMethod().Name));
                    HotFixCommon.AbortInstaller("Unable to locate Current Node from \"SASMOMHotFixesList.xml\" hence aborting the installer.");
                }

                if (!string.IsNullOrEmpty(xPathTempNav.GetAttribute("Order", "")))
                {
                    // Convert.ToInt16 throws on text that is not a whole number or lies outside
                    // -32768..32767; the outer catch then aborts.
                    tmpElementOrder = Convert.ToInt16(xPathTempNav.GetAttribute("Order", ""));
                }
                else
                {
                    HotFixCommon.WriteToGlobalLog("Unable to obtain Order of Current Node from \"SASMOMHotFixesList.xml\" hence aborting the installer.");
                    HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Unable to obtain Order of Current Node from \"SASMOMHotFixesList.xml\" hence aborting the installer.");
                    HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to obtain Order of Current Node from \"SASMOMHotFixesList.xml\" hence aborting the installer.", MethodInfo.GetCurrentMethod().Name));
                    HotFixCommon.AbortInstaller("Unable to obtain Order of Current Node from \"WelbezaUpdatesList.xml\" hence aborting the installer.");                   
                }
                // The Number data type makes the sort numeric, so Order "10" comes after "9"
                // rather than between "1" and "2"; the case order has no effect on numbers.
                xpExpr = xPathNav.Compile("WelbezaHotFixList/WelbezaHotFixes/WelbezaHotFix");
                xpExpr.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number);
                itrTemp = xPathNav.Select(xpExpr);
                while (itrTemp.MoveNext())
                {
                    // An entry with no Order attribute yields "", which Convert.ToInt16 rejects
                    // with a FormatException that is handled by the outer catch.
                    currentElementOrder = Convert.ToInt16(itrTemp.Current.GetAttribute("Order",""));
                    // Example: if the source Order is 3 and entries have Orders 1 to 5, the steps
                    // for 3, 4 and 5 run in that order, including the source entry itself.
                    if (tmpElementOrder <= currentElementOrder)
                    {
                        sClassName = getClassName(itrTemp.Current);
                        sMethodName = "Execute" + sClassName;
                        HotFixCommon.WriteToGlobalLog("Update Installation Settings for Class (" + sClassName + ") started.");
                        HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Update Installation Settings for Class (" + sClassName + ") started." + "Execution method name is " + sMethodName);

                        try
                        {
                            Assembly currentAssembly = Assembly.GetCallingAssembly();
                            // Without an assembly name, Type.GetType searches only the calling
                            // assembly and the core library. An unknown name returns null, so
                            // CreateInstance throws and the inner catch aborts; a missing method
                            // makes Invoke throw in the same way.
                            type = Type.GetType("UpdateInstallationSettingsForHotFix." + sClassName);
                            classInstance = Activator.CreateInstance(type, false);
                            classInstance.GetType().GetMethod(sMethodName).Invoke(classInstance, null);
                            HotFixCommon.WriteToGlobalLog("Update Installation Settings for Class (" + sClassName + ") completed.");
                        }
                        catch (Exception ex)
                        {
                            // An exception thrown inside the invoked step arrives wrapped in a
                            // TargetInvocationException, and its details go to the error record.
                            HotFixCommon.WriteToGlobalLog("Exception occured while executing method '" + sMethodName + "' from class '" + sClassName + "'. Hence, aborting the installer.");
                            HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodInfo.GetCurrentMethod().Name));
                            HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Exception occured while executing method '" + sMethodName + "' from class '" + sClassName + "'. Hence, aborting the installer.");
                            HotFixCommon.AbortInstaller("Exception occured while executing method '" + sMethodName + "' from class '" + sClassName + "'. Hence, aborting the installer.");
                        }
                        HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Update Installation Settings HotFix for Class (" + sClassName + ") completed.");       
                    }
                }
                HotFixCommon.WriteToGlobalLog("Execution of Update Installation Settings for HotFix completed.");
                HotFixCommon.WriteLog("3_UpdateInstallationSettingsLog", "Execution of Update Installation Settings for HotFix completed.");
            }
            catch (Exception ex)
            {
                // Handles failures outside a single step, such as loading the XML file, evaluating
                // the XPath expressions or converting the source Order.
                HotFixCommon.WriteToGlobalLog("Exception occured while Executing Update Installation Settings for HotFix." + "Hence, aborting installer.");
                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, MethodInfo.GetCurrentMethod().Name));
                HotFixCommon.AbortInstaller(ex.Message);
            }
        }

        /// <summary>
        /// Example: old attributes 7, 2, 3, 0 and new 7, 2, 3, 1 give
        /// "UpdateInstallationSettings72_U3_HF0_To_72_U3_HF1". Major and minor are joined with no
        /// separator, and a missing attribute adds an empty string.
        /// </summary>
        private string getClassName(XPathNavigator xpTmpNav)
        {
            string strClassName = null;
            strClassName = "UpdateInstallationSettings" +
                                xpTmpNav.GetAttribute("OldVersionMajorNumber", "") + xpTmpNav.GetAttribute("OldVersionMinorNumber", "") + "_U" +
                                xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");
            strClassName += "_To_" + xpTmpNav.GetAttribute("NewVersionMajorNumber", "") + xpTmpNav.GetAttribute("NewVersionMinorNumber", "") + "_U" +
                                xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("NewVersionHotFixNumber", "");
            return strClassName;
        }
    }

    class Program
    {
        /// <summary>
        /// Exceptions from the constructor's version lookup are caught here too, and the installer
        /// is aborted with the exception message.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                ExecuteUpdateInstallationSettingsForHotFix objEUISHF = null;
                objEUISHF = new ExecuteUpdateInstallationSettingsForHotFix();
                objEUISHF.ExecuteUpdateSettings();
            }
            catch (Exception ex)
            {
                HotFixCommon.AbortInstaller("Aborting installer as exception occured." + "Exception - > " + ex.Message);
            } 
        }
    }
}
