/*
 * Runs the hot-fix data migration for every tenant, driven by an XML list of hot-fix steps that
 * keeps a separate copy of the steps for each tenant to record which ones are done. For each
 * tenant, ExecuteDataMigrationUpdatesForHotFix takes the steps whose Order is at or above the
 * Source step's Order, in numeric order. When a step targets the installed version it first
 * restores NTFS content from a backup folder. Then, for each pending step, it applies XML edits,
 * may run SQL scripts, and finally calls a step class found by reflection. Progress is kept in
 * IsProcessed, MigrationCompleted and feature flags written back into per-tenant copies of the
 * configuration files, so a rerun skips finished work. The instance fields carry state between
 * calls: the tenant log name, the two backup folder names (which NTFSMigration and XMLMigration
 * must set before their helpers run) and the tenant's set of already restored backup paths.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Reflection;
using System.Collections.Generic;
using HotFixCommonWorkSpace;

namespace DataMigrationCommonWorkSpaceForHotFix
{
    /// <summary>
    /// One instance serves a whole run. The constructor loads the installed version, and
    /// ExecuteDataMigrationUpdatesForHotFix is the entry point that drives every other method. The
    /// methods share the fields below rather than passing these values as arguments.
    /// </summary>
    class ExecuteMigrationUpdatesForHotFix
    {
          /// <summary>
          /// The installed version, filled by getInstallationVersion in the constructor. The four
          /// parts are matched as strings against the NewVersion attributes of the hot-fix list, so
          /// they must be written the same way there; for example "2" does not match "02".
          /// </summary>
          private string MajorNumber, MinorNumber, UpdateNumber, HotFixNumber;

          /// <summary>
          /// Name of the per-step backup subfolder, set by XMLMigration from the step's old and new
          /// versions, e.g. Backup52_U1_HF3_To_52_U2_HF0. TakeFileBackup inserts it after the
          /// tenant folder, so XMLMigration has to run before any XML backup is taken.
          /// </summary>
          private string XMLMigrationBackupFolder;
          /// <summary>
          /// Backup root used by the NTFS restore, set by NTFSMigration. ExecuteNTFSMigration and
          /// CreatedirectoryHierarchy swap this prefix for the base path to turn a backup path into
          /// its live path, so it must be set before they run.
          /// </summary>
          private string NTFSMigrationBackupFolder;
          /// <summary>
          /// Log file every helper writes to. The main loop reassigns it before each NTFS pass and
          /// before each step, so a helper writes to whichever name was assigned last.
          /// </summary>
          private string TenantLogFileName;

          /// <summary>
          /// Backup paths already restored for the current tenant, used as a set: only the keys are
          /// read. It is recreated for each tenant, so a backup restored once is not copied again
          /// over edits an earlier step of the same tenant's run has made.
          /// </summary>
          private Dictionary<string, string> RestoredFileList;

          /// <summary>
          /// Reads the installed version once and copies its four parts into the static fields of
          /// HotFixCommon, so code that reads them there sees the same version this instance
          /// matches against.
          /// </summary>
          public ExecuteMigrationUpdatesForHotFix()
          {
              this.XMLMigrationSuccessfull = true;
              HotFixCommon.getInstallationVersion(ref MajorNumber, ref MinorNumber, ref UpdateNumber, ref HotFixNumber);
              HotFixCommon.MajorNumber = MajorNumber;
              HotFixCommon.MinorNumber = MinorNumber;
              HotFixCommon.UpdateNumber = UpdateNumber;
              HotFixCommon.HotFixNumber = HotFixNumber;

          }

          /// <summary>
          /// Per-file outcome of ExecuteXMLMigration. It is reset to true when a File entry starts
          /// and cleared by any node error; it only chooses between the two closing log lines and
          /// never stops a step.
          /// </summary>
          private bool XMLMigrationSuccessfull;

          
          /// <summary>
          /// Entry point for the whole migration. Any exception that escapes the tenant loop
          /// reaches the outer catch, which lies outside the loop, so the remaining tenants are not
          /// processed once it is hit.
          /// </summary>
          public  void ExecuteDataMigrationUpdatesForHotFix()
          {

              object objInstance = null;
              Type clsTypeExecuteMigration = null;

              XmlDocument xdTmpDoc = null;
              XPathNavigator xpathMigrationList = null;
              XPathNavigator xpNavCurrentNode = null;
              XPathNodeIterator xpnodeSolution = null;
              XPathExpression xpathExprSolution = null;

              string XMLHotFixesListFile = null;
              string strClassName = null;
              string strMethodName = null;
              string XMLMigrationCompleted = null;
              string[] arr_TenantList = null;

              // blnContinueExecution is reset to true for each step, and only DatabaseMigration
              // can clear it. intCurrOrder holds the Order of the step marked Source='Yes', the
              // point from which steps run.
              bool blnContinueExecution = true;
              int intCurrOrder = 0;
              int intNodeOrder = 0;

              try
              {
                  
                  HotFixCommon.WriteToGlobalLog("**************************Execute Data Migration Utilities*****************************");
                  HotFixCommon.WriteToGlobalLog("Execution of Data Migration Utilities started.");

                  // GetTenantList fills the array through ref; a null or empty result takes the
                  // else branch and nothing is migrated.
                  HotFixCommon.GetTenantList(ref arr_TenantList);

                  if ((arr_TenantList != null) && (arr_TenantList.Length > 0))
                  {
                      foreach (string tenantName in arr_TenantList)
                      {
                          RestoredFileList = new Dictionary<string, string>();
                          // The list file is reloaded for each tenant, which picks up the tenant
                          // elements and marks that earlier tenants saved to disk.
                          XMLHotFixesListFile = HotFixCommon.GetMigrationConfigurationFilePath("SASMOMHotFixesList");
                          xdTmpDoc = new XmlDocument();
                          xdTmpDoc.Load(XMLHotFixesListFile);
                          xpathMigrationList = xdTmpDoc.CreateNavigator();

                          // On a tenant's first run, the template WelbezaHotFixes element is
                          // cloned as <tenant>_WelbezaHotFixes, so each tenant keeps its own
                          // MigrationCompleted flags in the shared list file. For tenant "T1" the
                          // element is named T1_WelbezaHotFixes.
                          if (xpathMigrationList.SelectSingleNode("WelbezaHotFixList/" + tenantName + "_WelbezaHotFixes") == null)
                          {
                              // The clone is built as text (start tag, the template's InnerXml,
                              // end tag) and appended to the root's InnerXml, which reparses the
                              // whole root content. A tenant name that is not valid inside an XML
                              // element name makes that parse throw, and the exception ends in the
                              // outer catch.
                              string newTenantNodeName = "<" + tenantName + "_" + xpathMigrationList.SelectSingleNode("WelbezaHotFixList/WelbezaHotFixes").Name + ">";
                              string newTenantNode = newTenantNodeName;
                              newTenantNode += xpathMigrationList.SelectSingleNode("WelbezaHotFixList/WelbezaHotFixes").InnerXml;
                              newTenantNode += "</" + tenantName + "_" + xpathMigrationList.SelectSingleNode("WelbezaHotFixList/WelbezaHotFixes").Name + ">";
                              xdTmpDoc.DocumentElement.InnerXml += newTenantNode;
                              // Saved at once, so the tenant element exists on disk before any
                              // step mark is written into it.
                              xdTmpDoc.Save(XMLHotFixesListFile);
                          }

                          // Looks up, inside this tenant's element, the step whose Source
                          // attribute is exactly 'Yes'; its Order decides which steps run below.
                          xpNavCurrentNode = xpathMigrationList.SelectSingleNode("WelbezaHotFixList/" + tenantName + "_WelbezaHotFixes/WelbezaHotFix [@Source='Yes']");

                          if (xpNavCurrentNode == null)
                          {
                              // The same message goes to the global log, the NTFS error XML and
                              // AbortInstaller.
                              HotFixCommon.WriteToGlobalLog("Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                              HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                              HotFixCommon.AbortInstaller("Unable to locate Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                          }
                          // Convert.ToInt16 throws for text that is not a number or lies outside
                          // -32768 to 32767; such an exception ends in the outer catch.
                          if (!string.IsNullOrEmpty(xpNavCurrentNode.GetAttribute("Order", "")))
                              intCurrOrder = System.Convert.ToInt16(xpNavCurrentNode.GetAttribute("Order", ""));
                          else
                          {
                              HotFixCommon.WriteToGlobalLog("Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                              HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(null, "Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.", System.Reflection.MethodBase.GetCurrentMethod().Name));
                              HotFixCommon.AbortInstaller("Unable to obtain Order of Current Node from \"BRALAVELHotFixesList.xml\" hence aborting the installer.");
                          }

                          //Order by @Order attribute value
                          xpathExprSolution = xpathMigrationList.Compile("WelbezaHotFixList/" + tenantName + "_WelbezaHotFixes/WelbezaHotFix");
                          // Sorting by Order as numbers, not text, keeps 10 after 9; a text sort
                          // would put "10" before "9".
                          xpathExprSolution.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number);
                         
                          // NTFS restoration runs only when this tenant's list holds a step whose
                          // four NewVersion attributes equal the installed version, and it runs
                          // before any XML step. The log name is built from the Source step, while
                          // NTFSMigration receives the matched step, which names the NTFS
                          // configuration file to read.
                          if (xpathMigrationList.SelectSingleNode("WelbezaHotFixList/" + tenantName + "_WelbezaHotFixes/WelbezaHotFix [@NewVersionMajorNumber='" + MajorNumber + "'] [@NewVersionMinorNumber='" + MinorNumber + "'] [@NewVersionUpdateNumber='" + UpdateNumber + "'] [@NewVersionHotFixNumber='" + HotFixNumber + "']") != null)
                          {

                              TenantLogFileName = GetNTFSRestorationLogFileName(tenantName,xpNavCurrentNode);

                              NTFSMigration(xpathMigrationList.SelectSingleNode("WelbezaHotFixList/" + tenantName + "_WelbezaHotFixes/WelbezaHotFix [@NewVersionMajorNumber='" + MajorNumber + "'] [@NewVersionMinorNumber='" + MinorNumber + "'] [@NewVersionUpdateNumber='" + UpdateNumber + "'] [@NewVersionHotFixNumber='" + HotFixNumber + "']"), tenantName);
                          }
                          // Then create the XPath navigator from compiled one
                          xpnodeSolution = xpathMigrationList.Select(xpathExprSolution);
                          // Steps arrive in ascending Order. With the Source step at Order 3 and
                          // steps 1 to 5 listed, steps 1 and 2 are passed over, step 3 runs as the
                          // starting point, and steps 4 and 5 run as follow-on steps.
                          while (xpnodeSolution.MoveNext())
                          {
                                    // Reset for each step, so a database failure in one step does
                                    // not stop the class call of the next.
                                    blnContinueExecution = true;

                                    // Every listed step needs an Order. A missing one reads as an
                                    // empty string, which Convert.ToInt16 rejects, and the whole
                                    // run then ends in the outer catch.
                                    intNodeOrder = System.Convert.ToInt16(xpnodeSolution.Current.GetAttribute("Order", ""));
                                    if (intCurrOrder <= intNodeOrder)
                                    {

                                        // Each step writes to its own tenant log, named by
                                        // getTenantLogFileName from the step node.
                                        TenantLogFileName = HotFixCommon.getTenantLogFileName(tenantName, xpnodeSolution.Current);

                                        XMLMigrationCompleted = xpnodeSolution.Current.GetAttribute("MigrationCompleted", "");
                                        // A step counts as finished once MigrationCompleted is
                                        // 'Yes' in any case. Only a completed class call sets it
                                        // below, so a step whose XML or database part ran but
                                        // whose class did not is entered again next time. Each
                                        // part then relies on its own IsProcessed marks to skip
                                        // finished work.
                                        if ((!string.IsNullOrEmpty(XMLMigrationCompleted)) && (XMLMigrationCompleted.ToUpper() == "YES"))
                                        {
                                            HotFixCommon.WriteToGlobalLog(getClassName(xpnodeSolution.Current) + " already completed for Tenant (" + tenantName + ").Hence, continuing with next Migration.");
                                            HotFixCommon.WriteLog(TenantLogFileName, getClassName(xpnodeSolution.Current) + " already completed for Tenant (" + tenantName + ").Hence, continuing with next Migration.");
                                            continue;
                                        }

                                        HotFixCommon.WriteToGlobalLog("Data Migration for Tenant (" + tenantName + ") started.");
                                        HotFixCommon.WriteLog(TenantLogFileName, "Data Migration for Tenant (" + tenantName + ") started.");
                                        // Only the step whose Order equals the Source step's is
                                        // the starting point. There XMLMigration restores every
                                        // file from backup before editing and takes no new
                                        // backups. Later steps back up each file first and restore
                                        // a path only if no earlier step of this tenant has
                                        // restored it.
                                        if (intCurrOrder == intNodeOrder)
                                        {
                                            XMLMigration(true, xpnodeSolution.Current, tenantName);                                        
                                        }
                                        else
                                        {
                                            XMLMigration(false, xpnodeSolution.Current, tenantName);
                                        }

                                        // Database Migration
                                        if (!string.IsNullOrEmpty(xpnodeSolution.Current.GetAttribute("DBScriptsExecutionMode", "")))
                                        {
                                            if (xpnodeSolution.Current.GetAttribute("DBScriptsExecutionMode", "").ToUpper() == "AUTOMATIC")
                                            {
                                                // False here means a script file was missing, a
                                                // script failed or the database step threw; the
                                                // class call and the MigrationCompleted mark are
                                                // then skipped for this step.
                                                blnContinueExecution = DatabaseMigration(xpnodeSolution.Current, tenantName);
                                            }
                                            else
                                            {
                                                HotFixCommon.WriteToGlobalLog("Database scripte were not executed for Tenant (" + tenantName + ") as the Database execution Mode is not set to \"Automatic\" for " + getDBMigrationFolderName(xpnodeSolution.Current));
                                                HotFixCommon.WriteLog(TenantLogFileName, "Database scripte were not executed for Tenant (" + tenantName + ") as the Database execution Mode is not set to \"Automatic\" for " + getDBMigrationFolderName(xpnodeSolution.Current));
                                            }
                                        }
                                        else
                                        {
                                            HotFixCommon.WriteToGlobalLog("Database scripte were not executed for Tenant (" + tenantName + ") as the Database execution Mode is not set to \"Automatic\" for " + getDBMigrationFolderName(xpnodeSolution.Current));
                                            HotFixCommon.WriteLog(TenantLogFileName, "Database scripte were not executed for Tenant (" + tenantName + ") as the Database execution Mode is not set to \"Automatic\" for " + getDBMigrationFolderName(xpnodeSolution.Current));
                                        }

                                        if (blnContinueExecution)
                                        {
                                            // IIS on this machine is reset before each step's
                                            // class call.
                                            HotFixCommon.ResetIISOnLocalMachine();
                                       
                                            // Call method from relative class
                                            strClassName = getClassName(xpnodeSolution.Current);
                                            // The class and method names come from the step's
                                            // versions. For Old 5.2 U1 HF3 and New 5.2 U2 HF0 the
                                            // class is DataMigration52_U1_HF3_To_52_U2_HF0 and the
                                            // method is
                                            // ExecuteDataMigration52_U1_HF3_To_52_U2_HF0.
                                            strMethodName = "Execute" + strClassName;

                                            HotFixCommon.WriteToGlobalLog("Data Migration started for class " + strClassName);

                                            try
                                            {

                                                Assembly.GetCallingAssembly();
                                                // Type.GetType with a name that carries no assembly
                                                // finds only types in the executing assembly or the
                                                // core library, so the step class must live in this
                                                // assembly under this namespace. Otherwise the
                                                // lookup yields null and CreateInstance throws into
                                                // the catch below.
                                                clsTypeExecuteMigration = Type.GetType("DataMigrationCommonWorkSpaceForHotFix." + strClassName);
                                                // The false argument allows only a public
                                                // parameterless constructor.
                                                objInstance = Activator.CreateInstance(clsTypeExecuteMigration, false);

                                                // GetMethod finds only a public method with exactly
                                                // this name, and it must accept the two arguments
                                                // passed. An exception thrown inside the step method
                                                // arrives wrapped in TargetInvocationException and
                                                // is handled by the catch below, which calls
                                                // AbortInstaller.
                                                MethodInfo miCurrMethod = objInstance.GetType().GetMethod(strMethodName);
                                                // The step class receives the tenant name and the
                                                // step node itself, so it can read the step's
                                                // attributes and children.
                                                miCurrMethod.Invoke(objInstance, new object[] { tenantName, xpnodeSolution.Current });

                                                HotFixCommon.WriteToGlobalLog("Data Migration completed for class " + strClassName);

                                            }
                                            catch (Exception ex)
                                            {
                                                HotFixCommon.WriteToGlobalLog("Exception occured while executing method '" + strMethodName + "' from class '" + strClassName + "'. Hence, aborting the installer.");
                                                HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                                                HotFixCommon.AbortInstaller("Exception occured while executing method '" + strMethodName + "' from class '" + strClassName + "'. Hence, aborting the installer.");
                                            }

                                            // The mark is written into the in-memory list document
                                            // and saved at once, so a rerun skips this step for
                                            // this tenant. When the attribute already exists, the
                                            // navigator steps onto it and back to the element,
                                            // leaving the iterator's Current on the step.
                                            if (string.IsNullOrEmpty(xpnodeSolution.Current.GetAttribute("MigrationCompleted", "")))
                                            {
                                                xpnodeSolution.Current.CreateAttribute("", "MigrationCompleted", "", "Yes");
                                            }
                                            else
                                            {
                                                if (xpnodeSolution.Current.MoveToAttribute("MigrationCompleted", ""))
                                                {
                                                    xpnodeSolution.Current.SetValue("Yes");
                                                    xpnodeSolution.Current.MoveToParent();
                                                }
                                            }
                                            xdTmpDoc.Save(XMLHotFixesListFile);
                                        }
                                        else
                                        {
                                            // Reached only when DatabaseMigration returned false.
                                            HotFixCommon.WriteLog(TenantLogFileName, "Data Migration for Tenant (" + tenantName + ") was not executed as error occured in Database Script Migration.");
                                            HotFixCommon.WriteToGlobalLog("Data Migration for Tenant (" + tenantName + ") was not executed as error occured in Database Script Migration.");
                                        }

                                        HotFixCommon.WriteLog(TenantLogFileName, "Data Migration for Tenant (" + tenantName + ") completed.");
                                        HotFixCommon.WriteToGlobalLog("Data Migration for Tenant (" + tenantName + ") completed.");
                                    }
                                }
                            }                      
                      // One more IIS reset once every tenant has been processed.
                      HotFixCommon.ResetIISOnLocalMachine();
                  }
                  else
                  {
                      HotFixCommon.WriteToGlobalLog("Data Migration was not executed as no Tenant is created for current installation.");
                  }
                  HotFixCommon.WriteToGlobalLog("Execution of Data Migration Utilities completed.");
              }
              catch (Exception ex)
              {
                  HotFixCommon.WriteToGlobalLog("Exception occured while Executing Updates for Data Migration.Hence, aborting installer.");
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex,null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                  // AbortInstaller receives only the exception message; the full exception goes
                  // into the NTFS error XML just above.
                  HotFixCommon.AbortInstaller(ex.Message);
              }
          }
          /// <summary>
          /// Builds the NTFS restoration log name. When the installed update number is "0", the
          /// name spans the given step's old version to the installed one: tenant T1, old 5,1,0,2
          /// and installed 5.2 U0 HF1 give T1_51_U0_HF2_To_52_U0_HF1_NTFSRestorationLog.txt.
          /// Otherwise only the installed version is used, e.g. T1_52_U3_HF1_NTFSRestorationLog.
          /// </summary>
          private string GetNTFSRestorationLogFileName(string TenantName, XPathNavigator xpTmpNav)
          {
              string filename = null;

              if (UpdateNumber == "0")
              {
                  filename = TenantName + "_" + xpTmpNav.GetAttribute("OldVersionMajorNumber", "") + xpTmpNav.GetAttribute("OldVersionMinorNumber", "") + "_U" + xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("OldVersionHotFixNumber", "") + "_To_" + MajorNumber + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + "_NTFSRestorationLog.txt";
              }
              else
              {
                  filename = TenantName + "_" + MajorNumber + MinorNumber + "_U" + UpdateNumber + "_HF" + HotFixNumber + "_NTFSRestorationLog";
              }
              return filename;

          }
          /// <summary>
          /// Restores files and folders from the backup root for one tenant, following the NTFS
          /// configuration that the step names. It works on a tenant copy of that configuration, so
          /// the IsProcessed marks that ExecuteNTFSMigration leaves belong to this tenant. Errors
          /// are logged and reported through DumpDataMigrationError but not rethrown, so the caller
          /// goes on with the XML steps.
          /// </summary>
          public void NTFSMigration(XPathNavigator xpNavCurrentNode, string TenantName)
          {


              XmlDocument xdDoc = null;
              XPathNavigator xpNavConfig = null;

              FileInfo fiTempNTFSConfig = null;

              string SourceFile = null;
              string DestinationFile = null;
              string SolutionVal = null;
              string WebservicesVal = null;

             
              try
              {

                  HotFixCommon.WriteLog(TenantLogFileName, "NTFS Migration for Tenant (" + TenantName + ") started.");

                  // Both values come back through ref; any value other than "1" skips that
                  // component.
                  HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", ref SolutionVal);
                  HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", ref WebservicesVal);

                  // Must be set before ExecuteNTFSMigration, which reads it through the field.
                  NTFSMigrationBackupFolder = getNTFSMigrationBackupFolderName(xpNavCurrentNode);

                  SourceFile = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + HotFixCommon.getNTFSMigrationConfigXMLName(xpNavCurrentNode);

                  // The tenant copy sits in the same MigrationBinaries folder, named with the
                  // tenant as prefix, e.g. T1_ followed by the configuration file name.
                  DestinationFile = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + TenantName + "_" + HotFixCommon.getNTFSMigrationConfigXMLName(xpNavCurrentNode);

                  // Copied only on first use, so later runs reload the copy together with its
                  // marks. The read-only flag is cleared because File.Copy carries over the
                  // source's attributes, and a read-only copy could not be saved.
                  if (!File.Exists(DestinationFile))
                  {
                      File.Copy(SourceFile, DestinationFile);
                      fiTempNTFSConfig = new FileInfo(DestinationFile);
                      fiTempNTFSConfig.IsReadOnly = false;
                  }

                  xdDoc = new XmlDocument();
                  xdDoc.Load(DestinationFile);

                  // Web services are processed before the solution when both are installed.
                  if (WebservicesVal == "1")
                  {
                      xpNavConfig = xdDoc.CreateNavigator().SelectSingleNode("NTFSConfiguration/Component [@Name='Welbeza WebServices']");
                      if (xpNavConfig != null)
                      {
                          ExecuteNTFSMigration(TenantName, xpNavConfig);
                          // Saved after each component, so its IsProcessed marks and the resolved
                          // ExcludeFile values persist. ExecuteNTFSMigration catches its own
                          // errors and returns normally, so any marks it set are saved too.
                          xdDoc.Save(DestinationFile);
                      }
                      else
                      {
                          HotFixCommon.WriteLog(TenantLogFileName, "Unable to find node on Xpath \"NTFSConfiguration/Component [@Name='Welbeza WebServices']\" from " + DestinationFile);
                          HotFixCommon.WriteToGlobalLog("Unable to find node on Xpath \"NTFSConfiguration/Component [@Name='Welbeza WebServices']\" from " + DestinationFile);
                          HotFixCommon.DumpDataMigrationError("Unable to find node on Xpath \"NTFSConfiguration/Component [@Name='Welbeza WebServices']\" from " + DestinationFile, null, TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                      }
                  }
                  if (SolutionVal == "1")
                  {
                      xpNavConfig = xdDoc.CreateNavigator().SelectSingleNode("NTFSConfiguration/Component [@Name='Welbeza Solution']");

                      if (xpNavConfig != null)
                      {
                          ExecuteNTFSMigration(TenantName, xpNavConfig);
                          xdDoc.Save(DestinationFile);
                      }
                      else
                      {
                          HotFixCommon.WriteLog(TenantLogFileName, "Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza Solution']\" from " + DestinationFile);
                          HotFixCommon.WriteToGlobalLog("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza Solution']\" from " + DestinationFile);
                          HotFixCommon.DumpDataMigrationError("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza Solution']\" from " + DestinationFile, null, TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                      }
                  }
                  HotFixCommon.WriteLog(TenantLogFileName, "NTFS Migration for Tenant (" + TenantName + ") completed.");
              }
              catch (Exception ex)
              {
                  // Any exception here is logged to the tenant log, the NTFS error XML and the
                  // global log and reported as major; the method then returns normally.
                  HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while executing NTFS Migration for Tenant (" + TenantName + "). Exception -> " + ex.Message);
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex,null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                  //Write to installer error log file as well
                  HotFixCommon.WriteToGlobalLog("Exception occured while executing NTFS Migration for Tenant (" + TenantName + "). Exception -> "+ex.Message);
                  HotFixCommon.DumpDataMigrationError("Exception occured while executing NTFS Migration for Tenant " + TenantName + ".Exception -> " + ex.Message, null, TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);

              }
          }
          /// <summary>
          /// The NTFS restore uses the common backup root from CreateBackupFolderPath, not the
          /// per-step subfolder that XML backups go into.
          /// </summary>
          private string getNTFSMigrationBackupFolderName(XPathNavigator xpNavCurr)
          {
              string strTmpVar = null;

              strTmpVar = HotFixCommon.CreateBackupFolderPath();

              return strTmpVar;
          }
          /// <summary>
          /// Walks every Solution/FileList/File entry of one component and copies its item from the
          /// backup root back to the live tree. Each entry's Path is resolved twice:
          /// $INSTALLATIONDIR$ becomes the base path for the live location (held in SourcePath) and
          /// the backup root for the backup location (held in attributeVal), and $TENANTFOLDER$
          /// becomes the tenant in both. A handled entry is marked IsProcessed=YES and skipped on
          /// later runs; a failing entry is logged, left unmarked and retried next time.
          /// </summary>
          private void ExecuteNTFSMigration(string str_TenantName, XPathNavigator xpNav_Component)
          {

              XPathNodeIterator xpnodeSolution = null;
              XPathNodeIterator xpnodeFile = null;
              XPathNodeIterator xpnodeExcludeFile = null;

              FileInfo fiSourceFile = null;

              string attributeVal = null;
              string SourcePath = null;
              string DestinationPath = null;
              string solutionName = null;

              string FileName = null;
              string OnSharedFolder = null;
              string Type = null;
              string IsNameRegularExpression = null;
              string strExcludeFileList = null;
              string[] FilesInDirectory = null;
              string[] SubDirectories = null;
              string currentFileName = null;


              try
              {
                  // Component children named Solution, each with FileList/File entries, drive the
                  // walk.
                  xpnodeSolution = xpNav_Component.Select("Solution");
                  
                  foreach (XPathNavigator xpnavSol in xpnodeSolution)
                  {
                      solutionName = xpnavSol.GetAttribute("Name", "");
                      xpnodeFile = xpnavSol.Select("FileList/File");
                      foreach (XPathNavigator xpnavFile in xpnodeFile)
                      {
                          try
                          {
                              // Only the exact upper-case YES counts here, unlike the
                              // case-insensitive checks elsewhere.
                              if (!string.IsNullOrEmpty(xpnavFile.GetAttribute("IsProcessed", "")) && (xpnavFile.GetAttribute("IsProcessed", "").ToString() == "YES"))
                              {
                                  continue;
                              }

                              FileName = xpnavFile.GetAttribute("Name", "");
                              SourcePath = xpnavFile.GetAttribute("Path", "");
                              OnSharedFolder = xpnavFile.GetAttribute("OnSharedFolder", "");
                              Type = xpnavFile.GetAttribute("Type", "");
                              IsNameRegularExpression = xpnavFile.GetAttribute("IsNameRegularExpression", "");

                              xpnodeExcludeFile = xpnavFile.Select("ExcludeList/ExcludeFile");
                             

                              // Example: Path $INSTALLATIONDIR$Tenants\$TENANTFOLDER$\Config with
                              // tenant T1 resolves to <base>Tenants\T1\Config here and to <backup
                              // root>Tenants\T1\Config below, so the two paths differ only in
                              // their prefix.
                              SourcePath = SourcePath.Replace("$INSTALLATIONDIR$", HotFixCommon.GetBasePath());
                              SourcePath = SourcePath.Replace("$TENANTFOLDER$", str_TenantName);

                              attributeVal = xpnavFile.GetAttribute("Path", "");
                              attributeVal = attributeVal.Replace("$INSTALLATIONDIR$", NTFSMigrationBackupFolder);
                              attributeVal = attributeVal.Replace("$TENANTFOLDER$", str_TenantName);

                              // A missing backup folder skips the entry without marking it, so it
                              // is tried again on the next run.
                              if (!Directory.Exists(attributeVal))
                              {
                                  HotFixCommon.WriteLog(TenantLogFileName, "File '" + FileName + "' was not processed as path " + attributeVal + " does not exists.");
                                  continue;
                              }
                              switch (Type.ToUpper())
                              {
                                  case "FILE":
                                      // For an exact name, a missing backup file is skipped the
                                      // same way. If IsNameRegularExpression holds anything other
                                      // than YES or NO, the copy below still runs, and a missing
                                      // file throws into the per-entry catch.
                                      if ((!File.Exists(attributeVal + "\\" + FileName)) && (IsNameRegularExpression.ToUpper() == "NO"))
                                      {
                                          HotFixCommon.WriteLog(TenantLogFileName, "File '" + FileName + "' was not processed as path " + attributeVal + " does not exists.");
                                          continue;
                                      }
                                      if (IsNameRegularExpression.ToUpper() == "YES")
                                      {

                                          // FileName is passed to Directory.GetFiles as a wildcard
                                          // pattern, such as *.config, and only the top level of
                                          // the backup folder is searched.
                                          FilesInDirectory = Directory.GetFiles(attributeVal, FileName);
                                          strExcludeFileList = "";
                                          while (xpnodeExcludeFile.MoveNext())
                                          {
                                              // Exclusions are joined as $AL$name$AL$ pairs and
                                              // tested with Contains against the bare file name,
                                              // so a file is skipped when its name appears
                                              // anywhere inside an excluded entry. For example,
                                              // ExcludeFile a.config.bak also skips a file named
                                              // a.config.
                                              strExcludeFileList = strExcludeFileList + "$AL$" + xpnodeExcludeFile.Current.Value + "$AL$";
                                          }
                                          for (int i = 0; i < FilesInDirectory.Length; i++)
                                          {
                                              DestinationPath = FilesInDirectory[i];
                                              // The live target is the found path with the backup
                                              // root swapped for the base path. An existing target
                                              // is made writable first, because File.Copy with
                                              // overwrite fails on a read-only destination.
                                              DestinationPath = DestinationPath.Replace(NTFSMigrationBackupFolder, HotFixCommon.GetBasePath());
                                              currentFileName = FilesInDirectory[i].Substring(FilesInDirectory[i].LastIndexOf('\\') + 1);
                                              if (!strExcludeFileList.Contains(currentFileName))
                                              {
                                                  if (File.Exists(DestinationPath))
                                                  {
                                                      fiSourceFile = new FileInfo(DestinationPath);
                                                      fiSourceFile.IsReadOnly = false;
                                                  }

                                                  File.Copy(FilesInDirectory[i], DestinationPath, true);
                                                  HotFixCommon.WriteLog(TenantLogFileName, "File " + FilesInDirectory[i] + " is restored successfully at " + DestinationPath);
                                              }
                                          }
                                      }
                                      else
                                      {
                                          // In the exact-name case the copy runs from the backup
                                          // folder to the live folder held in SourcePath. The
                                          // parts are joined with '/', which Windows path handling
                                          // accepts alongside '\'.
                                          if (File.Exists(SourcePath + "/" + FileName))
                                          {
                                              fiSourceFile = new FileInfo(SourcePath + "/" + FileName);
                                              fiSourceFile.IsReadOnly = false;
                                          }
                                          File.Copy(attributeVal + "/" + FileName, SourcePath + "/" + FileName, true);
                                          HotFixCommon.WriteLog(TenantLogFileName, "File " + attributeVal + "/" + FileName + " is restored successfully at " + SourcePath + "/" + FileName);
                                        
                                      }
                                      break;
                                  case "FOLDER":

                                      // With the flag set to YES, folders matching the FileName
                                      // pattern are found at any depth under the backup folder;
                                      // otherwise only direct children are searched. Each match is
                                      // mirrored into the live tree by CreatedirectoryHierarchy.
                                      if (IsNameRegularExpression.ToUpper() == "YES")
                                      {
                                          SubDirectories = Directory.GetDirectories(attributeVal, FileName, System.IO.SearchOption.AllDirectories);
                                      }
                                      else
                                      {
                                          SubDirectories = Directory.GetDirectories(attributeVal, FileName);
                                      }
                                      for (int i = 0; i < SubDirectories.Length; i++)
                                      {
                                          CreatedirectoryHierarchy(SubDirectories[i], OnSharedFolder, xpnavFile, str_TenantName);
                                      }
                                      break;
                              }
                              // The mark goes into the tenant configuration copy held in memory
                              // and reaches disk only when NTFSMigration saves after this
                              // component. Moving to the attribute and back keeps the navigator on
                              // the File element. Types other than FILE and FOLDER copy nothing
                              // but are still marked.
                              if (xpnavFile.MoveToAttribute("IsProcessed", ""))
                              {
                                  xpnavFile.SetValue("YES");
                                  xpnavFile.MoveToParent();
                              }
                              else
                              {
                                  xpnavFile.CreateAttribute("", "IsProcessed", "", "YES");
                              }
                          }
                          catch (Exception ex)
                          {
                              // A failing entry is reported as critical, and processing moves on
                              // to the next entry.
                              HotFixCommon.DumpDataMigrationError("Exception occured while processing File " + FileName + System.Environment.NewLine + "Exception -> " + ex.Message, null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                              HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing File " + FileName + System.Environment.NewLine + "Exception -> " + ex.Message);
                              HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                          }
                      }
                  }
              }
              catch (Exception ex)
              {
                  // Only failures outside an entry's own try land here, for example while
                  // selecting Solution or FileList nodes; the remaining solutions of the component
                  // are then not processed.
                  HotFixCommon.DumpDataMigrationError("Exception occured while processing Solution " + solutionName + System.Environment.NewLine + "Exception -> " + ex.Message, null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);
                  HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing Solution " + solutionName + System.Environment.NewLine + "Exception -> " + ex.Message);
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
              }
          }
          /// <summary>
          /// Recursively copies one backup folder into the live tree. It first handles each
          /// subfolder that no ExcludeFile entry matches, then creates the folder itself under the
          /// base path and copies its files. Live paths are the backup paths with
          /// NTFSMigrationBackupFolder replaced by the base path, so that field must already be
          /// set.
          /// </summary>
          private void CreatedirectoryHierarchy(string DirectoryName, string OnSharedDrive, XPathNavigator xpnavFile, string str_TenantName)
          {

              XPathNodeIterator xpnodeFile = null;
              FileInfo fiSourceFile = null;
              


              string[] SubDirectories = null;
              string[] Files = null;
              string DestinationFile = null;
              string NewDirectory = null;
              string strExcludeItem = null;
              bool blnExcludeIteration = false;

              try
              {

                  // Only direct subfolders are listed here; depth comes from the recursion.
                  SubDirectories = Directory.GetDirectories(DirectoryName, "*", System.IO.SearchOption.TopDirectoryOnly);

                  for (int i = 0; i < SubDirectories.Length; i++)
                  {
                      blnExcludeIteration = false;
                      // The exclude list is selected again for each subfolder because MoveNext
                      // uses up the iterator.
                      xpnodeFile = xpnavFile.Select("ExcludeList/ExcludeFile");
                      DirectoryName = DirectoryName.Replace("/", "\\");
                      SubDirectories[i] = SubDirectories[i].Replace("/", "\\");
                      while (xpnodeFile.MoveNext())
                      {
                          // The placeholders are resolved and written back into the ExcludeFile
                          // nodes themselves, so the resolved paths are saved with the tenant
                          // configuration. Running the Replace again on a resolved value changes
                          // nothing.
                          xpnodeFile.Current.SetValue(xpnodeFile.Current.Value.Replace("$INSTALLATIONDIR$", NTFSMigrationBackupFolder));
                          xpnodeFile.Current.SetValue(xpnodeFile.Current.Value.Replace("$TENANTFOLDER$", str_TenantName));

                          strExcludeItem = xpnodeFile.Current.Value;

                          strExcludeItem = strExcludeItem.Replace("/", "\\");
                          // A subfolder is skipped when an exclude entry equals its path or merely
                          // contains it. So an entry naming a file inside the subfolder, or a
                          // longer path that begins with the same text, also skips the whole
                          // subfolder.
                          if (strExcludeItem == SubDirectories[i])
                          {
                              blnExcludeIteration = true;
                              break;
                          }
                          
                          if (strExcludeItem.Contains(SubDirectories[i]))
                          {
                              blnExcludeIteration = true;
                              break;
                          }
                      }
                      if (!blnExcludeIteration)
                      {
                          CreatedirectoryHierarchy(SubDirectories[i], OnSharedDrive, xpnavFile, str_TenantName);
                      }
                  }

                  blnExcludeIteration = false;
                  // Directory.CreateDirectory also creates any missing parents, and the recursion
                  // above may already have created this folder, hence the Exists check.
                  NewDirectory = DirectoryName.Replace(NTFSMigrationBackupFolder, HotFixCommon.GetBasePath());
                  if ((!blnExcludeIteration) && (!Directory.Exists(NewDirectory)))
                  {
                      Directory.CreateDirectory(NewDirectory);
                  }

                  //Get Files in this folder and copy
                  Files = Directory.GetFiles(DirectoryName, "*", System.IO.SearchOption.TopDirectoryOnly);
                  HotFixCommon.WriteLog(TenantLogFileName, "Starting file copy from folder " + DirectoryName);
                  for (int j = 0; j < Files.Length; j++)
                  {
                      try
                      {
                          // Each file's live target is its backup path with the backup root
                          // swapped for the base path; the same equals-or-contains test used for
                          // subfolders decides whether the file is excluded.
                          DestinationFile = Files[j];
                          DestinationFile = DestinationFile.Replace(NTFSMigrationBackupFolder, HotFixCommon.GetBasePath());
                          blnExcludeIteration = false;
                          xpnodeFile = xpnavFile.Select("ExcludeList/ExcludeFile");
                          while (xpnodeFile.MoveNext())
                          {
                              xpnodeFile.Current.SetValue(xpnodeFile.Current.Value.Replace("$INSTALLATIONDIR$", NTFSMigrationBackupFolder));
                              xpnodeFile.Current.SetValue(xpnodeFile.Current.Value.Replace("$TENANTFOLDER$", str_TenantName));
                              strExcludeItem = xpnodeFile.Current.Value;
                              strExcludeItem = strExcludeItem.Replace("/", "\\");
                              Files[j] = Files[j].Replace("/", "\\");
                              if (strExcludeItem == Files[j])
                              {
                                  blnExcludeIteration = true;
                                  break;
                              }
                              if (strExcludeItem.Contains(Files[j]))
                              {
                                  blnExcludeIteration = true;
                                  break;
                              }
                          }
                          if (!blnExcludeIteration)
                          {
                              // Cleared for the same reason as in ExecuteNTFSMigration: an
                              // overwrite onto a read-only file would fail.
                              if (File.Exists(DestinationFile))
                              {
                                  fiSourceFile = new FileInfo(DestinationFile);
                                  fiSourceFile.IsReadOnly = false;
                              }
                              File.Copy(Files[j], DestinationFile, true);
                              HotFixCommon.WriteLog(TenantLogFileName, "File " + Files[j] + " copied successfully at " + DestinationFile);
                          }
                          else
                          {
                              HotFixCommon.WriteLog(TenantLogFileName, "File " + Files[j] + " was not copied as it is present in exclude file list.");
                          }
                      }
                      catch (Exception ex)
                      {
                          // A file that fails to copy is reported as major, and the remaining
                          // files are still copied.
                          HotFixCommon.WriteLog(TenantLogFileName, "Unable to copy file " + Files[j] + " to " + DestinationFile + " as following exception occured. Exception -> " + ex.Message);
                          HotFixCommon.DumpDataMigrationError("Unable to copy file " + Files[j] + " to " + DestinationFile + " as following exception occured. Exception -> " + ex.Message, null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);
                      }
                  }
                  HotFixCommon.WriteLog(TenantLogFileName, "Files copied successfully from folder " + DirectoryName);
              }
              catch (Exception ex)
              {
                  // Reached for failures outside the per-file try, such as listing the folder; the
                  // parent call's loop then goes on with its next subfolder.
                  HotFixCommon.DumpDataMigrationError("Exception occured while processing NTFS Migration for Tenant (" + str_TenantName + ") for Directory (" + DirectoryName + ")." + System.Environment.NewLine + "Exception -> " + ex.Message, null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);
                  HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing NTFS Migration for Tenant (" + str_TenantName + ") for Directory (" + DirectoryName + ")." + System.Environment.NewLine + "Exception -> " + ex.Message);
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
              }
          }
          /// <summary>
          /// Concatenates the eight version attributes with no separator between major and minor.
          /// Empty attributes simply drop out, so a step without Old attributes yields a name such
          /// as DataMigration_U_HF_To_52_U2_HF0.
          /// </summary>
          private string getClassName(XPathNavigator xpTmpNav)
          {
              string strClassName = null;

              strClassName = "DataMigration" + xpTmpNav.GetAttribute("OldVersionMajorNumber", "") + xpTmpNav.GetAttribute("OldVersionMinorNumber", "") + "_U" + xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");
              strClassName = strClassName + "_To_" + xpTmpNav.GetAttribute("NewVersionMajorNumber", "") + xpTmpNav.GetAttribute("NewVersionMinorNumber", "") + "_U" + xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("NewVersionHotFixNumber", "");

              return strClassName;
          }
          /// <summary>
          /// Applies the XML edits that a step's configuration describes for one tenant. It sets
          /// XMLMigrationBackupFolder from the step and makes a tenant copy of the XML
          /// configuration on first use. It then runs ExecuteXMLMigration for each component whose
          /// registry value is "1", saving the copy after each, and passes IsStartingPoint through
          /// unchanged. Failures are logged and reported, never rethrown.
          /// </summary>
          public  void XMLMigration(bool IsStartingPoint, XPathNavigator xpNavCurrentNode, string TenantName)
          {

              XmlDocument xdDoc = null;
              XPathNavigator xpNavConfig = null;
              FileInfo fiTempXMLConfig = null;

              string SourceFile = null;
              string DestinationFile = null;
              string SolutionVal = null;
              string WebservicesVal = null;

              try
              {
                  HotFixCommon.WriteLog(TenantLogFileName, "XML Migration for Tenant (" + TenantName + ") started.");

                  HotFixCommon.ReadWelbezaRegistry("SolutionsInstalled", ref SolutionVal);
                  HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", ref WebservicesVal);

                  // Must be set before ExecuteXMLMigration, whose TakeFileBackup reads this field.
                  XMLMigrationBackupFolder = getXMLMigrationBackupFolderName(xpNavCurrentNode);

                  SourceFile = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + HotFixCommon.getXMLMigrationConfigXMLName(xpNavCurrentNode);

                  DestinationFile = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + TenantName + "_" + HotFixCommon.getXMLMigrationConfigXMLName(xpNavCurrentNode);

                  // Same copy-on-first-use as for the NTFS configuration, with read-only cleared
                  // so the marks can be saved.
                  if (!File.Exists(DestinationFile))
                  {
                      File.Copy(SourceFile, DestinationFile);
                      fiTempXMLConfig = new FileInfo(DestinationFile);
                      fiTempXMLConfig.IsReadOnly = false;
                  }

                  xdDoc = new XmlDocument();
                  xdDoc.Load(DestinationFile);

                  // Web services come before the solution, so when both components edit the same
                  // file, the solution's edits are applied second.
                  if (WebservicesVal == "1")
                  {
                      xpNavConfig = xdDoc.CreateNavigator().SelectSingleNode("XMLConfiguration/Component [@Name='Welbeza WebServices']");
                      if (xpNavConfig != null)
                      {
                          ExecuteXMLMigration(TenantName, xpNavConfig, IsStartingPoint);
                          xdDoc.Save(DestinationFile);
                      }
                      else
                      {
                          HotFixCommon.WriteLog(TenantLogFileName, "Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza WebServices']\" from " + DestinationFile);
                          HotFixCommon.WriteToGlobalLog("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza WebServices']\" from " + DestinationFile);
                          HotFixCommon.DumpDataMigrationError("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza WebServices']\" from " + DestinationFile, null, TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                      }
                  }
                  if (SolutionVal == "1")
                  {
                      xpNavConfig = xdDoc.CreateNavigator().SelectSingleNode("XMLConfiguration/Component [@Name='Welbeza Solution']");

                      if (xpNavConfig != null)
                      {
                          ExecuteXMLMigration(TenantName, xpNavConfig, IsStartingPoint);
                          // Saving here persists the IsProcessed marks and the per-file edits'
                          // completion state for this component.
                          xdDoc.Save(DestinationFile);
                      }
                      else
                      {
                          HotFixCommon.WriteLog(TenantLogFileName, "Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza Solution']\" from " + DestinationFile);
                          HotFixCommon.WriteToGlobalLog("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza Solution']\" from " + DestinationFile);
                          HotFixCommon.DumpDataMigrationError("Unable to find node on Xpath \"XMLConfiguration/Component [@Name='Welbeza Solution']\" from " + DestinationFile, null, TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                      }
                  }
                  HotFixCommon.WriteLog(TenantLogFileName, "XML Migration for Tenant (" + TenantName + ") completed.");
              }
              catch (Exception ex)
              {
                  HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while executing XML Migration for Tenant (" + TenantName + "). Exception -> " + ex.Message);
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex,null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                  //Write to installer error log file as well
                  HotFixCommon.WriteToGlobalLog("Exception occured while executing XML Migration for Tenant (" + TenantName + "). Exception -> " + ex.Message);
                  HotFixCommon.DumpDataMigrationError("Exception occured while executing XML Migration for Tenant " + TenantName + ".Exception -> " + ex.Message, null, TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);

              }
          }
          /// <summary>
          /// Example: Old 5,2,1,3 and New 5,2,2,0 give Backup52_U1_HF3_To_52_U2_HF0.
          /// </summary>
          private string getXMLMigrationBackupFolderName(XPathNavigator xpTmpNav)
          {
              string strTmpVar = null;

              strTmpVar = "Backup" + xpTmpNav.GetAttribute("OldVersionMajorNumber", "") + xpTmpNav.GetAttribute("OldVersionMinorNumber", "") + "_U" + xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");
              strTmpVar = strTmpVar + "_To_" + xpTmpNav.GetAttribute("NewVersionMajorNumber", "") + xpTmpNav.GetAttribute("NewVersionMinorNumber", "") + "_U" + xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("NewVersionHotFixNumber", "");

              return strTmpVar;
          }
          /// <summary>
          /// For every File entry of a component, it restores the target from backup as the
          /// starting-point rules require and finds the live files the entry names. For each file
          /// it takes a backup on follow-on steps, applies the NodeList edits in document order and
          /// saves the file, then marks the entry IsProcessed=YES. The marks go into the
          /// configuration copy in memory and are saved by XMLMigration.
          /// </summary>
          private  void ExecuteXMLMigration(string str_TenantName,XPathNavigator xpNav_Component, bool IsStartingPoint)
          {

              XmlDocument xdTmpDoc = null;
              XPathNavigator xpTmpNav = null;
              XPathNodeIterator xpnodeSolution = null;
              XPathNodeIterator xpnodeFile = null;
              XPathNodeIterator xpnodeNode = null;
              XPathNodeIterator xpnodeAttribute = null;

              string solutionName = null;

              string FileName = null;
              string OnSharedFolder = null;
              string Type = null;
              string NodeOperation = null;
              string NodePath = null;
              string NodeName = null;
              string strValueToReplace = null;
              string strValueToReplaceWith = null;
              string IsNameRegularExpression = null;
              string UseFromBackUp = null;
              string[] arr_FilesInDir = null;
              string attributeVal = null;
              string FilePath = null;
              string strTmpVal = null;



              try
              {
                  xpnodeSolution = xpNav_Component.Select("Solution");
                  foreach (XPathNavigator xpnavSol in xpnodeSolution)
                  {
                      solutionName = xpnavSol.GetAttribute("Name", "");
                      xpnodeFile = xpnavSol.Select("FileList/File");
                      foreach (XPathNavigator xpnavFile in xpnodeFile)
                      {
                          try
                          {

                              FileName = xpnavFile.GetAttribute("Name", "");
                              // $TENANTFOLDER$ is resolved in the name as well, so
                              // $TENANTFOLDER$.xml becomes T1.xml for tenant T1.
                              FileName = FileName.Replace("$TENANTFOLDER$", str_TenantName);
                              FilePath = xpnavFile.GetAttribute("Path", "");
                              OnSharedFolder = xpnavFile.GetAttribute("OnSharedFolder", "");
                              Type = xpnavFile.GetAttribute("Type", "");
                              IsNameRegularExpression = xpnavFile.GetAttribute("IsNameRegularExpression", "");

                              UseFromBackUp = xpnavFile.GetAttribute("UseFromBackUp", "");

                              attributeVal = null;
                              strTmpVal = null;
                              // Backup location of the entry, also the key in RestoredFileList.
                              // Here $INSTALLATIONDIR$ becomes the backup root plus a backslash,
                              // so $INSTALLATIONDIR$Tenants\$TENANTFOLDER$\a.xml becomes <backup
                              // root>\Tenants\T1\a.xml.
                              attributeVal = FilePath.Replace("$INSTALLATIONDIR$", HotFixCommon.CreateBackupFolderPath()+"\\");
                              attributeVal = attributeVal.Replace("$TENANTFOLDER$", str_TenantName);

                              // An entry that is already processed still registers its backup
                              // path, so a later step of the same tenant that edits the same file
                              // does not restore it over this entry's edits.
                              if (!String.IsNullOrEmpty(xpnavFile.GetAttribute("IsProcessed", "")) && (xpnavFile.GetAttribute("IsProcessed", "").ToString() == "YES"))
                              {
                                  if (!RestoredFileList.TryGetValue(attributeVal, out strTmpVal))
                                  {
                                      RestoredFileList.Add(attributeVal, "1");
                                  }
                                  continue;
                              }

                              XMLMigrationSuccessfull = true;

                              // An empty UseFromBackUp counts as Yes; any other value skips the
                              // restore and edits the live file as it stands.
                              if (String.IsNullOrEmpty(UseFromBackUp) || UseFromBackUp.Equals("Yes", StringComparison.CurrentCultureIgnoreCase))
                              {
                                  if (IsStartingPoint)
                                  {
                                      // On the starting point the entry is restored even when
                                      // another entry of the same run already restored that path.
                                      RestorefromBackup(FilePath, str_TenantName, IsNameRegularExpression, FileName);
                                      if (!RestoredFileList.TryGetValue(attributeVal, out strTmpVal))
                                      {
                                          RestoredFileList.Add(attributeVal, "1");
                                      }
                                  }
                                  else if (!RestoredFileList.TryGetValue(attributeVal, out strTmpVal))
                                  {
                                      //Since all XMLs are taken from the last released version, we must restore again in the starting point.
                                      RestorefromBackup(FilePath, str_TenantName, IsNameRegularExpression, FileName);
                                      RestoredFileList.Add(attributeVal, "1");
                                  }
                              }
                              
                              // From here on FilePath is the live path; its directory, not the
                              // path itself, is searched below.
                              FilePath = FilePath.Replace("$INSTALLATIONDIR$", HotFixCommon.GetBasePath());
                              FilePath = FilePath.Replace("$TENANTFOLDER$", str_TenantName);
                              if (String.IsNullOrEmpty(IsNameRegularExpression))
                              {
                                  IsNameRegularExpression = "NO";
                              }

                              FileInfo fiFilePath = new FileInfo(FilePath);
                              // FileInfo.DirectoryName drops the last segment, so Path must end in
                              // a file name or a separator. <base>Tenants\T1\a.xml and
                              // <base>Tenants\T1\ both search <base>Tenants\T1, while
                              // <base>Tenants\T1 searches <base>Tenants.
                              string strDiectory = fiFilePath.DirectoryName;
                              if (IsNameRegularExpression.ToUpper() == "YES")
                              {
                                  // With the flag set to YES, the pattern is * followed by
                                  // FileName, so web.config matches both web.config and
                                  // site.web.config in that folder. If no file matches, no edits
                                  // are made, but the entry is still marked processed.
                                  arr_FilesInDir = Directory.GetFiles(strDiectory, "*" + FileName, System.IO.SearchOption.TopDirectoryOnly);
                              }
                              else
                              {
                                  arr_FilesInDir = Directory.GetFiles(strDiectory, FileName, System.IO.SearchOption.TopDirectoryOnly);
                              }
                              for (int i = 0; i < arr_FilesInDir.Length; i++)
                              {
                                      xdTmpDoc = new XmlDocument();
                                      xdTmpDoc.Load(arr_FilesInDir[i]);
                                      // On follow-on steps the file is copied into the per-step
                                      // backup folder before any edit, so each step's input is
                                      // kept. The starting point skips this because it has just
                                      // restored from backup.
                                      if (!IsStartingPoint)
                                      {
                                          TakeFileBackup(arr_FilesInDir[i], str_TenantName);
                                      }

                                      // Each Node's Path is an XPath into the target file,
                                      // evaluated from its root against the loaded document.
                                      xpnodeNode = xpnavFile.Select("NodeList/Node");

                                      foreach (XPathNavigator xpnavNode in xpnodeNode)
                                      {
                                          try
                                          {
                                              NodeName = xpnavNode.GetAttribute("Type", "");
                                              NodeOperation = xpnavNode.GetAttribute("Operation", "");
                                              NodePath = xpnavNode.GetAttribute("Path", "");
                                              xpTmpNav = xdTmpDoc.CreateNavigator();
                                              xpTmpNav = xpTmpNav.SelectSingleNode(NodePath);
                                              if (xpTmpNav != null)
                                              {
                                                  switch (NodeName.ToUpper())
                                                  {
                                                      // NODE Create appends the Value element's inner XML
                                                      // to the target's children, but only when the
                                                      // NodeName XPath finds nothing under the target; an
                                                      // empty NodeName does nothing. For example, NodeName
                                                      // Item with Value <Item a="1"/> adds that element
                                                      // once and reports a duplicate on the next attempt.
                                                      case "NODE":
                                                          switch (NodeOperation.ToUpper())
                                                          {
                                                              case "CREATE":
                                                                  strTmpVal = xpnavNode.GetAttribute("NodeName", "");
                                                                  if (!string.IsNullOrEmpty(strTmpVal))
                                                                  {
                                                                      if (xpTmpNav.SelectSingleNode(strTmpVal) == null)
                                                                      {
                                                                          strValueToReplace = xpnavNode.SelectSingleNode("Value").InnerXml;
                                                                          strValueToReplaceWith = xpTmpNav.InnerXml;
                                                                          strValueToReplaceWith += strValueToReplace;
                                                                          xpTmpNav.InnerXml = strValueToReplaceWith;
                                                                      }
                                                                      else
                                                                      {
                                                                          HotFixCommon.DumpDataMigrationError("Cannot add duplicate Node as node with same name exists. NodeName :- " + strTmpVal, null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                                                                          HotFixCommon.WriteLog(TenantLogFileName, "Cannot add duplicate Node as node with same name exists. NodeName :- " + strTmpVal);
                                                                          XMLMigrationSuccessfull = false;
                                                                      }
                                                                  }
                                                                  break;
                                                              // Modify replaces all of the target's content with
                                                              // the Value element's inner XML; Delete removes the
                                                              // target together with its subtree.
                                                              case "MODIFY":
                                                                  xpTmpNav.InnerXml = xpnavNode.SelectSingleNode("Value").InnerXml;
                                                                  break;

                                                              case "DELETE":
                                                                  if (xpTmpNav != null)
                                                                  {
                                                                      xpTmpNav.DeleteSelf();
                                                                  }
                                                                  break;
                                                          }
                                                          break;
                                                      // ATTRIBUTE edits apply each
                                                      // Value/AttributeList/Attribute to the target
                                                      // element by name, using the Attribute element's
                                                      // text as the value.
                                                      case "ATTRIBUTE":
                                                          xpnodeAttribute = xpnavNode.Select("Value/AttributeList/Attribute");
                                                          foreach (XPathNavigator xpnavAttrib in xpnodeAttribute)
                                                          {
                                                              switch (NodeOperation.ToUpper())
                                                              {
                                                                  case "CREATE":
                                                                      // A failed MoveToAttribute leaves the navigator on
                                                                      // the element, so CreateAttribute can run there.
                                                                      // After a successful move it must go back to the
                                                                      // parent before the next attribute.
                                                                      if (!xpTmpNav.MoveToAttribute(xpnavAttrib.GetAttribute("Name", ""), ""))
                                                                      {
                                                                          xpTmpNav.CreateAttribute("", xpnavAttrib.GetAttribute("Name", ""), "", xpnavAttrib.Value);
                                                                      }
                                                                      else
                                                                      {
                                                                          xpTmpNav.MoveToParent();
                                                                          HotFixCommon.DumpDataMigrationError("Cannot add duplicate attribute as attribute with same name exists. AttributeName :- " + xpnavAttrib.GetAttribute("Name", ""), null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                                                                          HotFixCommon.WriteLog(TenantLogFileName, "Cannot add duplicate attribute as attribute with same name exists. AttributeName :- " + xpnavAttrib.GetAttribute("Name", ""));
                                                                          XMLMigrationSuccessfull = false;
                                                                      }
                                                                      break;
                                                                  case "MODIFY":
                                                                      if (xpTmpNav.MoveToAttribute(xpnavAttrib.GetAttribute("Name", ""), ""))
                                                                      {
                                                                          xpTmpNav.SetValue(xpnavAttrib.Value);
                                                                          xpTmpNav.MoveToParent();
                                                                      }
                                                                      break;
                                                                  case "DELETE":
                                                                      // DeleteSelf on an attribute leaves the navigator on
                                                                      // its owner element, ready for the next attribute.
                                                                      if (xpTmpNav.MoveToAttribute(xpnavAttrib.GetAttribute("Name", ""), ""))
                                                                      {
                                                                          xpTmpNav.DeleteSelf();
                                                                      }
                                                                      break;
                                                              }
                                                          }
                                                          break;
                                                  }
                                              }
                                              else
                                              {
                                                  // A Path that finds nothing is only logged; it does
                                                  // not clear XMLMigrationSuccessfull.
                                                  HotFixCommon.WriteLog(TenantLogFileName, "Could not find Node : " + NodePath + " in xml file " + arr_FilesInDir[i]);
                                              }
                                          }
                                          catch (Exception ex)
                                          {
                                              // A failing node is reported and clears the flag,
                                              // and the remaining nodes still run.
                                              HotFixCommon.DumpDataMigrationError("Exception occured while processing node. NodeType: " + NodeName + " NodeOperation:" + NodeOperation + " NodePath: " + NodePath, null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);
                                              HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing node. NodeType: " + NodeName + " NodeOperation:" + NodeOperation + " NodePath: " + NodePath);
                                              HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex,null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                                              XMLMigrationSuccessfull = false;
                                          }
                                      }
                                      // The file is saved even when some nodes failed; the flag
                                      // only picks the log line.
                                      xdTmpDoc.Save(arr_FilesInDir[i]);
                                      if (XMLMigrationSuccessfull)
                                      {
                                          HotFixCommon.WriteLog(TenantLogFileName, "XML Merging for File (" + arr_FilesInDir[i] + ") completed successfully.");
                                      }
                                      else
                                      {
                                          HotFixCommon.WriteLog(TenantLogFileName, "XML Merging for File (" + arr_FilesInDir[i] + ") completed with error(s).");
                                      }
                                  }
                              // The entry is marked even when some node edits failed; only an
                              // exception outside the node loop leaves it unmarked.
                              if (String.IsNullOrEmpty(xpnavFile.GetAttribute("IsProcessed", "")))
                              {
                                  xpnavFile.CreateAttribute("", "IsProcessed", "", "YES");
                              }
                              else
                              {
                                  if (xpnavFile.MoveToAttribute("IsProcessed", ""))
                                  {
                                      xpnavFile.SetValue("YES");
                                      xpnavFile.MoveToParent();
                                  }
                              }
                          }
                          catch (Exception ex)
                          {
                              // A failing entry is reported as critical, stays unmarked, and the
                              // next entry is processed.
                              HotFixCommon.DumpDataMigrationError("Exception occured while processing File " + FileName + System.Environment.NewLine + "Exception -> " + ex.Message, null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                              HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing File " + FileName + System.Environment.NewLine + "Exception -> " + ex.Message);
                              HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                          }
                      }
                  }
              }
              catch (Exception ex)
              {
                  HotFixCommon.DumpDataMigrationError("Exception occured while processing Solution " + solutionName + System.Environment.NewLine + "Exception -> " + ex.Message, null, str_TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);
                  HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while processing Solution " + solutionName + System.Environment.NewLine + "Exception -> " + ex.Message);
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
              }
          }
          /// <summary>
          /// Copies backups of the files an entry names back into the live tree. The backup file at
          /// the entry's resolved Path must exist; if it does not, nothing is restored and the
          /// later edits run on the live file. When it exists, every match found in its folder and
          /// in all folders below is copied to the same relative place under the base path. Errors
          /// are logged and reported, not thrown.
          /// </summary>
          public  void RestorefromBackup(string FilePath, string TenantName, string IsNameRegularExpression, string FileName)
          {

              string attributeVal = null;
              string destinationFilePath = null;
              string DirectoryName = null;
              FileInfo restoredFile = null;
              string[] FilesToRestore = null;
              int intCount = 0;

              try
              {

                  attributeVal = FilePath.Replace("$INSTALLATIONDIR$", HotFixCommon.CreateBackupFolderPath() + "\\");
                  attributeVal = attributeVal.Replace("$TENANTFOLDER$", TenantName);

                  if (!File.Exists(attributeVal))
                  {
                      HotFixCommon.WriteLog(TenantLogFileName, "File (" + attributeVal + ") not present to restore, so migrating on actual file.");
                      return;
                  }

                  restoredFile = new FileInfo(attributeVal);
                  DirectoryName = restoredFile.DirectoryName;
                  // An empty flag takes the exact-name branch, since only YES selects the wildcard
                  // form.
                  if (IsNameRegularExpression.ToUpper() == "YES")
                  {
                      // The search covers the backup file's folder and every folder beneath it, so
                      // matches in subfolders are restored into the matching subfolders under the
                      // base path.
                      FilesToRestore = Directory.GetFiles(DirectoryName, "*" + FileName, System.IO.SearchOption.AllDirectories);
                  }
                  else
                  {
                      FilesToRestore = Directory.GetFiles(DirectoryName, FileName, System.IO.SearchOption.AllDirectories);
                  }

                  intCount = 0;
                  for (; intCount < FilesToRestore.Length; intCount++)
                  {
                      destinationFilePath = FilesToRestore[intCount];
                      // The backup root plus \, in the separators the found paths have, is swapped
                      // for the base path. For example, <backup>\T1\a.xml becomes <base>T1\a.xml, so
                      // GetBasePath is expected to end in \.
                      destinationFilePath = destinationFilePath.Replace((HotFixCommon.CreateBackupFolderPath() + "\\").Replace('\\', Path.DirectorySeparatorChar), HotFixCommon.GetBasePath());

                      attributeVal = FilesToRestore[intCount];

                      restoredFile = new FileInfo(destinationFilePath);
                      // A read-only target is made writable first, because File.Copy with
                      // overwrite fails on a read-only destination.
                      if (restoredFile.Exists)
                      {
                          restoredFile.IsReadOnly = false;
                      }

                      File.Copy(attributeVal, destinationFilePath, true);
                      HotFixCommon.WriteLog(TenantLogFileName, "File (" + attributeVal + ") restored at " + destinationFilePath);
                  }
              }
              catch (Exception ex)
              {
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex,null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                  HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while restoring backup for file " + FilePath + System.Environment.NewLine + "Exception -> " + ex.Message);
                  HotFixCommon.DumpDataMigrationError("Exception occured while restoring backup for file " + FilePath + System.Environment.NewLine + "Exception -> " + ex.Message, null, TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);
              }
          }
          /// <summary>
          /// Copies a live file into the backup tree, under the per-step folder placed after the
          /// tenant segment. For &lt;base&gt;Tenants\T1\a.xml with tenant T1 and step folder
          /// Backup52_U1_HF3_To_52_U2_HF0, the copy goes to &lt;backup
          /// root&gt;\Tenants\T1\Backup52_U1_HF3_To_52_U2_HF0\a.xml. If the path has no \T1\
          /// segment, the copy lands in the mirrored path without the step folder.
          /// </summary>
          public  void TakeFileBackup(string FilePath, string TenantName)
          {

              string attributeVal = null;

              string DirectoryName = null;

              FileInfo fi_File = null;

              try
              {

                  attributeVal = FilePath.Replace(HotFixCommon.GetBasePath(), HotFixCommon.CreateBackupFolderPath() + "\\");

                  attributeVal = attributeVal.Replace("\\" + TenantName + "\\", "\\" + TenantName + "\\" + XMLMigrationBackupFolder + "\\");

                  fi_File = new FileInfo(attributeVal);
                  DirectoryName = fi_File.DirectoryName;
                  // Missing folders are created, including their parents.
                  if (!Directory.Exists(DirectoryName))
                  {
                      Directory.CreateDirectory(DirectoryName);
                  }
                  // Overwrite is on, so a rerun of the same step replaces its earlier backup of
                  // this file.
                  File.Copy(FilePath, attributeVal, true);
                  HotFixCommon.WriteLog(TenantLogFileName, "Backup of file (" + FilePath + ") is taken at " + attributeVal);
              }
              catch (Exception ex)
              {
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex,null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                  HotFixCommon.WriteLog(TenantLogFileName, "Exception occured while taking backup for file " + FilePath + System.Environment.NewLine+ "Exception -> " + ex.Message);
                  HotFixCommon.DumpDataMigrationError("Exception occured while taking backup of file (" + attributeVal + ") Exception -> " + ex.Message, null, TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);
              }
          }
          public  bool DatabaseMigration(XPathNavigator xpNavCurrentNode, string TenantName)
          {

              XmlDocument xmldoc = null;


              XPathNodeIterator xpNodeScript = null;
              XPathExpression xpathExprScript = null;

              XPathNavigator xpTmpNav = null;
              XPathNavigator xpTmpNav2 = null;

              string SolutionsValue = null;
              string SqlScriptFolderName = null;
              string strConnectionString = null;
              string strConnectionStringOnODS = null;
              string ScriptFile = null;
              string strScriptString = null;
              string OnODS = null;
              string SourceScriptFilesForTenant = null;
              string TenantScriptConfigFile = null;
              string strDBName = null;


              SqlConnection conn = null;

              FileInfo script = null;
              int Errors = 0;

              Server server = null;

              try
              {
                  HotFixCommon.WriteToGlobalLog("Database Migration for Tenant (" + TenantName + ") started.");
                  HotFixCommon.WriteLog(TenantLogFileName, "Database Migration for Tenant (" + TenantName + ") started.");

                  HotFixCommon.ReadWelbezaRegistry("WebServicesInstalled", ref SolutionsValue);

                  // Scripts run only when WebServicesInstalled reads "1", even though the value is
                  // held in SolutionsValue.
                  if (SolutionsValue == "1")// Check if Webservices = True
                  {
                      SourceScriptFilesForTenant = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + "\\" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpNavCurrentNode);

                      TenantScriptConfigFile = HotFixCommon.GetBasePath() + "MigrationBinaries\\" + "\\" + TenantName + "_" + HotFixCommon.getDataMigrationSolutionListConfigXMLName(xpNavCurrentNode);
                      // Same copy-on-first-use as the other tenant configuration copies, with
                      // read-only cleared so the mark can be saved.
                      if (!File.Exists(TenantScriptConfigFile))
                      {
                          File.Copy(SourceScriptFilesForTenant, TenantScriptConfigFile);
                          script = new FileInfo(TenantScriptConfigFile);
                          script.IsReadOnly = false;
                      }

                      xmldoc = new XmlDocument();
                      xmldoc.Load(TenantScriptConfigFile);

                      xpTmpNav = xmldoc.CreateNavigator().SelectSingleNode("MigrationConfiguration/Solution [@Name='DatabaseMigration']");
                      if (xpTmpNav == null)
                      {
                          HotFixCommon.WriteLog(TenantLogFileName, "Node does not exists at xpath \"MigrationConfiguration/Solution [@Name='DatabaseMigration']\" in file " + TenantScriptConfigFile + System.Environment.NewLine + ".Hence, database script(s) were not executed for Tenant (" + TenantName + ")");
                          HotFixCommon.DumpDataMigrationError("Node does not exists at xpath \"MigrationConfiguration/Solution [@Name='DatabaseMigration']\" in file " + TenantScriptConfigFile + System.Environment.NewLine + ".Hence, database script(s) were not executed for Tenant (" + TenantName + ")", null, TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                          return true;
                      }

                      // An existing Yes mark (in any case) skips all scripts. If the Solution has
                      // no Feature[@Name='DatabaseMigration'] child, this lookup throws and the
                      // catch returns false.
                      if ((!string.IsNullOrEmpty(xpTmpNav.SelectSingleNode("Feature [@Name='DatabaseMigration']").GetAttribute("IsProcessed", ""))) && (xpTmpNav.SelectSingleNode("Feature [@Name='DatabaseMigration']").GetAttribute("IsProcessed", "").ToUpper() == "YES"))
                      {
                          HotFixCommon.WriteLog(TenantLogFileName, "Database migration scripts for Tenant (" + TenantName + ") were not executed as Database Migration is already completed for this Tenant.");
                          HotFixCommon.WriteToGlobalLog("Database migration scripts for Tenant (" + TenantName + ") were not executed as Database Migration is already completed for this Tenant.");
                          return true;
                      }

                      
                      SqlScriptFolderName = getDBMigrationFolderName(xpNavCurrentNode);
                      // Example: for Old 5,2,1,3 and New 5,2,2,0, scripts are read from
                      // <installation dir>Database\SQL Server\52_U1_HF3_To_52_U2_HF0 Migration\.
                      SqlScriptFolderName = HotFixCommon.GetInstallationDir() + "Database\\SQL Server\\" + SqlScriptFolderName + "\\";

                      // The scripts are the step node's Scripts/Script children, run in numeric
                      // Order; each element's text is a file name inside that folder.
                      xpathExprScript = xpNavCurrentNode.Compile("Scripts/Script");
                      xpathExprScript.AddSort("@Order", XmlSortOrder.Ascending, XmlCaseOrder.UpperFirst, null, XmlDataType.Number);

                      xpNodeScript = xpNavCurrentNode.Select(xpathExprScript);

                      HotFixCommon.GetTenantSettings(TenantName, "DATABASE/CONNECTIONSTRING", ref strConnectionString);

                      // Both connection strings are stored encrypted in the tenant settings and
                      // decrypted before use.
                      strConnectionString = HotFixCommon.decryptStringUsingAES256(strConnectionString);

                      HotFixCommon.GetTenantSettings(TenantName, "DATABASE/CONNECTIONSTRINGFORODSSP", ref strConnectionStringOnODS);

                      strConnectionStringOnODS = HotFixCommon.decryptStringUsingAES256(strConnectionStringOnODS);

                      // The ODS string may carry an OLE DB Provider keyword, which SqlConnection
                      // rejects, so that exact text, semicolon included, is removed.
                      strConnectionStringOnODS = strConnectionStringOnODS.Replace("Provider=SQLOLEDB;", "");

                      while (xpNodeScript.MoveNext())
                      {
                          ScriptFile = SqlScriptFolderName + xpNodeScript.Current.Value;
                          OnODS = xpNodeScript.Current.GetAttribute("OnODS", "");

                          // A missing file returns false at once. The scripts before it have
                          // already run and the feature stays unmarked, so a rerun starts again
                          // from the first script.
                          if (!File.Exists(ScriptFile))
                          {
                              HotFixCommon.WriteLog(TenantLogFileName, "File does not exists at " + ScriptFile + ".Hence, database migration for Tenant (" + TenantName + ") will not be executed.");
                              HotFixCommon.DumpDataMigrationError("File does not exists at " + ScriptFile + ".Hence, database migration for Tenant (" + TenantName + ") will not be executed.", null, TenantName, HotFixCommon.ErrorType.ErrorTypeCritical);
                              return false;
                          }


                          // OnODS equal to TRUE in any case runs the script on the ODS connection;
                          // any other value, including none, uses the main connection.
                          if (string.Compare(OnODS, "TRUE", true) == 0)
                          {
                              conn = new SqlConnection(strConnectionStringOnODS);
                          }
                          else
                          {
                              conn = new SqlConnection(strConnectionString);
                          }

                          script = new FileInfo(ScriptFile);
                          strScriptString = script.OpenText().ReadToEnd();
                          // SMO's ServerConnection.ExecuteNonQuery accepts a whole script file
                          // with GO batch separators, which a plain SqlCommand would not.
                          server = new Server(new ServerConnection(conn));
                          try
                          {
                              // A failing script returns false at once; the scripts after it do
                              // not run and the feature stays unmarked.
                              server.ConnectionContext.ExecuteNonQuery(strScriptString);
                              strDBName = server.ConnectionContext.DatabaseName;
                          }
                          catch(Exception ex)
                          {
                              HotFixCommon.WriteLog(TenantLogFileName, "Exception occured during Database Migration Script (" + ScriptFile + ") for Tenant (" + TenantName + ").Hence, aborting the installer. " + System.Environment.NewLine + "Exception -> " + ex.Message);
                              HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                              HotFixCommon.WriteToGlobalLog("Exception occured during Database Migration Script (" + ScriptFile + ") for Tenant (" + TenantName + ").Hence, aborting the installer. " + System.Environment.NewLine + "Exception -> " + ex.Message);
                              HotFixCommon.DumpDataMigrationError("Exception occured during Database Migration Script (" + ScriptFile + ") for Tenant (" + TenantName + ").Hence, aborting the installer. " + System.Environment.NewLine + "Exception -> " + ex.Message, null, TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);

                              Errors++;
                              return false;
                          }
                          conn.Close();
                          HotFixCommon.WriteLog(TenantLogFileName, "Script (" + ScriptFile + ") executed successfully on database (" + strDBName + ") for Tenant (" + TenantName + ").");
                      }
                      // Only after every script has succeeded is the feature marked Yes and the
                      // copy saved, so the whole set runs again only if an earlier run stopped
                      // before this point.
                      if (xpTmpNav.SelectSingleNode("Feature [@Name='DatabaseMigration']").MoveToAttribute("IsProcessed", ""))
                      {
                          xpTmpNav2 = xpTmpNav.SelectSingleNode("Feature [@Name='DatabaseMigration']");
                          xpTmpNav2.MoveToAttribute("IsProcessed", "");
                          xpTmpNav2.SetValue("Yes");
                          xmldoc.Save(TenantScriptConfigFile);
                      }
                      else
                      {
                          xpTmpNav.SelectSingleNode("Feature [@Name='DatabaseMigration']").CreateAttribute("", "IsProcessed", "", "Yes");
                          xpTmpNav.MoveToParent();
                          xpTmpNav.MoveToParent();
                          xmldoc.Save(TenantScriptConfigFile);
                      }
                      HotFixCommon.WriteLog(TenantLogFileName, "Database Migration for Tenant (" + TenantName + ") completed with (" + Errors + ") error(s).");
                      HotFixCommon.WriteToGlobalLog("Database Migration for Tenant (" + TenantName + ") completed with (" + Errors + ") error(s).");
                  }
                  else
                  {
                      // Without web services no script runs and true is returned, so the step's
                      // class call still happens.
                      HotFixCommon.WriteToGlobalLog("Database scripts were not executed as \"Welbeza Web Services\" component is not installed on the machine.");
                      HotFixCommon.WriteLog(TenantLogFileName, "Database scripts were not executed as \"Welbeza Web Services\" component is not installed on the machine.");

                  }
                  return true;
              }
              catch (Exception ex)
              {
                  HotFixCommon.WriteLog(TenantLogFileName, "Exception occured during Database Migration for Tenant (" + TenantName + ").Hence, aborting the installer." + System.Environment.NewLine + " Exception -> " + ex.Message);
                  HotFixCommon.WriteErrorToNTFS(HotFixCommon.PrepareErrorXML(ex, null, System.Reflection.MethodBase.GetCurrentMethod().Name));
                  HotFixCommon.WriteToGlobalLog("Exception occured during Database Migration for Tenant (" + TenantName + ").Hence, aborting the installer." + System.Environment.NewLine + " Exception -> " + ex.Message);
                  HotFixCommon.DumpDataMigrationError("Exception occured during Database Migration for Tenant (" + TenantName + ").Hence, aborting the installer." + System.Environment.NewLine + " Exception -> " + ex.Message, null, TenantName, HotFixCommon.ErrorType.ErrorTypeMajor);
                  return false;
              }
          }
          /// <summary>
          /// Builds the script folder name from the step's versions: Old 5,2,1,3 and New 5,2,2,0
          /// give 52_U1_HF3_To_52_U2_HF0 Migration, with a space before Migration.
          /// </summary>
          private string getDBMigrationFolderName(XPathNavigator xpTmpNav)
          {
              string str_TmpVar = null;

              str_TmpVar = xpTmpNav.GetAttribute("OldVersionMajorNumber", "") + xpTmpNav.GetAttribute("OldVersionMinorNumber", "") + "_U" + xpTmpNav.GetAttribute("OldVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("OldVersionHotFixNumber", "");
              str_TmpVar = str_TmpVar + "_To_" + xpTmpNav.GetAttribute("NewVersionMajorNumber", "") + xpTmpNav.GetAttribute("NewVersionMinorNumber", "") + "_U" + xpTmpNav.GetAttribute("NewVersionUpdateNumber", "") + "_HF" + xpTmpNav.GetAttribute("NewVersionHotFixNumber", "") + " Migration";

              return str_TmpVar;
          }

    }
}
