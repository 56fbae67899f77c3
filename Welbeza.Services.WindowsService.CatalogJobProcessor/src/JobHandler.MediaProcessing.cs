/*
 * Supports the job handler's media work: it runs the plugins configured for a code point, looks up
 * file formats and preview generators in the file-formats XML, and builds the EXTRAINFORMATION XML
 * and the source and destination paths handed to media processor wrappers. It also merges
 * extracted XMP metadata into a cloned asset node. Paths pass through
 * IsFilePathContainsSpecialCharacters, which decides whether temp folders under MountPoint or
 * intermediate copies are used. They also pass through GetUNCPath, which swaps MountPoint for
 * CatalogerMountPointUNCPath when the registry says the processor is not installed here and config
 * says it shares the network. These methods read class fields such as MountPoint,
 * NetworkFolderPath, LoginName, JobPath, PluginsXMLDoc and FileFormatXMLDoc but never assign them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Configuration;
using System.Diagnostics;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Data;
using System.IO;
using System.Reflection;
using Welbeza;
using Welbeza.Metadata;
using Welbeza.Services.WindowsService.CatalogerHelper;
using MEDIAPROCESSORWRAPPERLib;


namespace Welbeza.Services.WindowsService.CatalogJobProcessor
{
    /// <summary>
    /// This class encapsulates the functionalities for the thread creation for a job.
    /// </summary>
    partial class JobHandler
    {
        #region InvokePlugin()
        /// <summary>
        /// This method invokes the method exposed by the plugins available in the plugins XML.
        /// <param name="CodePoint">The method will be invoked matching this code point code.</param>
        /// </summary>
        private bool InvokePlugin(string CodePoint, CatalogerContext CatalogerContextObj)
        {
            // Finds the CODEPOINT element whose Name attribute matches CodePoint. For each PLUGIN
            // child, in document order, it loads the assembly at DLLPATH, finds the type named
            // TYPENAME, creates an instance and calls METHODTOINVOKE with (CodePoint,
            // CatalogerContextObj), discarding the return value. The result is true whenever
            // nothing throws, including when PluginsXMLDoc is null or no code point matches. Any
            // failure is logged and rethrown, so plugins listed after a failing one do not run.
            Assembly PluginAssembly = null;
            Type[] PluginAssemblyTypes = null;
            Type PluginDLLType = null;
            Object PluginObject = null;
            XPathNavigator PluginsXMLDocNav = null;
            XPathNodeIterator PluginsXMLDocNodeIter = null;
            XPathNavigator CurrentNavigator = null;
            StringBuilder CodePointExpressionString = null;
            XPathExpression CodePointExpression;
            XPathNavigator CodePointNode = null;
            string MethodToBeInvoked = null;
            string TypeName = null;

            try
            {
                CodePointExpressionString = new StringBuilder();
                if (PluginsXMLDoc != null)
                {
                    PluginsXMLDocNav = PluginsXMLDoc.CreateNavigator();
                    // translate folds only the ASCII letters a to z, while CodePoint.ToUpper uses
                    // the current culture. For example, a CodePoint of 'PreSave' and an attribute
                    // Name='presave' both become 'PRESAVE' and match.
                    CodePointExpressionString.AppendFormat("CODEPOINTCOLLECTION/CODEPOINT[(translate(@Name, 'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='{0}')]", CodePoint.ToUpper());
                    CodePointExpression = XPathExpression.Compile(CodePointExpressionString.ToString());
                    // SelectSingleNode returns only the first matching CODEPOINT, so plugins
                    // listed under a second element with the same name are not run.
                    if ((CodePointNode = PluginsXMLDocNav.SelectSingleNode(CodePointExpression)) != null)
                    {
                        PluginsXMLDocNodeIter = CodePointNode.Select("PLUGIN");

                        while (PluginsXMLDocNodeIter.MoveNext())
                        {
                            CurrentNavigator = PluginsXMLDocNodeIter.Current;
                            // DLLPATH, METHODTOINVOKE and TYPENAME must each be present under
                            // PLUGIN. If one is missing, SelectSingleNode returns null, the .Value
                            // access throws, and the loop ends through the catch block.
                            PluginAssembly = Assembly.LoadFrom(CurrentNavigator.SelectSingleNode("DLLPATH").Value);
                            MethodToBeInvoked = CurrentNavigator.SelectSingleNode("METHODTOINVOKE").Value;
                            // GetTypes loads every type in the assembly and throws
                            // ReflectionTypeLoadException if any of them cannot be loaded, even
                            // when the wanted type could be.
                            PluginAssemblyTypes = PluginAssembly.GetTypes();
                            TypeName = CurrentNavigator.SelectSingleNode("TYPENAME").Value;
                            // Type names are compared without regard to case, and the first match
                            // wins. PluginDLLType is reset for each plugin, so a plugin with no
                            // matching type is skipped.
                            PluginDLLType = null;
                            foreach (Type Type in PluginAssemblyTypes)
                            {
                                if (Type.Name.ToUpper() == TypeName.ToUpper())
                                {
                                    PluginDLLType = Type;
                                    break;
                                }
                            }

                            if (PluginDLLType != null)
                            {
                                // Activator.CreateInstance needs a parameterless constructor on
                                // the type. A new instance is created for each PLUGIN entry, so no
                                // instance state carries from one call to the next.
                                PluginObject = Activator.CreateInstance(PluginDLLType);
                                // The invoked method must accept a string and a CatalogerContext
                                // in that order. An exception it throws arrives wrapped in
                                // TargetInvocationException, so the logged message is the
                                // wrapper's rather than the plugin's own.
                                PluginDLLType.InvokeMember(MethodToBeInvoked, BindingFlags.InvokeMethod, null, PluginObject, new object[] { CodePoint, CatalogerContextObj });
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception Ex)
            {
                // The error is logged with the current stack trace and then rethrown with a bare
                // throw, so the caller receives the original exception object with its stack
                // intact.
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(Ex.Message, new StackTrace(true));
                throw;
            }

        }
        #endregion

       
        
        #region GetPreviewFormatFromID()
        /// <summary>
        /// This method is used to get the preview format extension from the format id.
        /// </summary>
        /// <param name="PreviewFormatID">The ID of the preview format.</param>
        /// <param name="PreviewFormat">The out parameter in which the preview format extension will be returned.</param>
        /// <returns>Returns true if successful. Returns false otherwise.</returns>
        private bool GetPreviewFormatFromID(string PreviewFormatID, ref string PreviewFormat)
        { 
            // Looks up the FILEFORMAT element whose FILEFORMATID equals PreviewFormatID and copies
            // its FILEEXTENSION text into PreviewFormat. PreviewFormat changes only on success. It
            // returns false when no format matches, when FILEEXTENSION is missing (caught as an
            // exception) or on any other failure.
            StringBuilder PreviewFormatIDString = null;

            XmlNode PreviewFormatNode = null;

            // The ID is placed in the XPath without quotes, so a numeric ID is compared as a
            // number. For example, 7 matches an element whose FILEFORMATID text is '07'.
            try
            {
                // Instantiate the stringbuilder object.
                PreviewFormatIDString = new StringBuilder();

                // Prepare the string builder object to use it as XPath.
                PreviewFormatIDString.AppendFormat("//FILEFORMAT[FILEFORMATID={0}]", PreviewFormatID);

                // Select the node with the specified xpath.
                if ((PreviewFormatNode = FileFormatXMLDoc.SelectSingleNode(PreviewFormatIDString.ToString())) != null)
                {
                    // Extract the file ext.
                    PreviewFormat = PreviewFormatNode.SelectSingleNode("FILEEXTENSION").InnerText;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception Ex)
            {
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(Ex.Message, new StackTrace(true));
                return false;
            }

            return true;

        }
        #endregion

        #region GetWebServiceTimeout()
        /// <summary>
        /// This method is used to get the web service timeout value from the config file or return 
        /// the default 3600000 (1 hour).
        /// </summary>
        /// <returns>Returns the timeout value.</returns>
        public static int GetWebServiceTimeout()
        {
            // The setting is taken in milliseconds. When WebServiceTimeout is missing or not a
            // valid Int32, TryParse fails and 60 × 60 × 1000 ms is returned. A parsed value is
            // returned unchecked, so a setting of 0 or a negative number passes through as it is.
            int Interval = 0;
            if (Int32.TryParse(ConfigurationManager.AppSettings["WebServiceTimeout"], out Interval))            
                return Interval;           
            return 3600000; // 1 hour
        }
        #endregion

        #region GenerateExtraInformationForMedaiProcessor
        /// <summary>
        /// Builds the EXTRAINFORMATION XML string handed to the managed media processor wrapper.
        /// Only the generator names in the two case groups produce content; any other name, or a
        /// null or empty GeneratorName, yields an empty string. The temp output folder is created
        /// on disk as a side effect. An exception is logged, and the text appended before the
        /// failure is returned, so a caller can receive an unclosed fragment.
        /// </summary>
        private string GenerateExtraInformationForMediaProcessor(ThreadContext ThreadContextObj, RenditionType enum_RenditionType, string GeneratorName, string DestinationName)
        {
            StringBuilder sbExtraInformation_External = null;
            string strTempFolderPath = null;
            string strApplicationType = null;
            string strJobProcessingDetails = null;
            string strHeightWidthOrDepth = null;
            string MandatoryFolderName = null;

            sbExtraInformation_External = new StringBuilder(500);
            try
            {
                MandatoryFolderName = ConfigurationManager.AppSettings["MandatoryFolderName"];
                // GetJobDetails runs before the generator check, so it is called even when the
                // method ends up returning an empty string.
                strJobProcessingDetails = GetJobDetails(ThreadContextObj);
                if (!string.IsNullOrEmpty(GeneratorName))
                {
                    switch (GeneratorName)
                    {
                        case "MSOfficeProcessorWrapper.dll":
                        case "CatalogerGenericQWrapper.dll":
                        case "FLVWrapper.dll":
                            if (IsFilePathContainsSpecialCharacters(JobPath))
                            {
                                if (!string.IsNullOrEmpty(NetworkFolderPath) && JobPath.StartsWith(NetworkFolderPath, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    strTempFolderPath = string.Format(@"{0}\{1}\{2}\Temp", NetworkFolderPath, LoginName, MandatoryFolderName);
                                }
                                else
                                {
                                    strTempFolderPath = MountPoint + @"\Temp";
                                }							 
                            }
                            else
                            {
                                strTempFolderPath = JobPath + @"\Temp";
                            }

                            // Directory.CreateDirectory also creates any missing parent folders
                            // and does nothing for an existing folder, so the Exists check only
                            // skips a call that would not change anything.
                            if (!Directory.Exists(strTempFolderPath))
                            {
                                Directory.CreateDirectory(strTempFolderPath);
                            }

                            // Populate the extra information.
                            sbExtraInformation_External.Append("<EXTRAINFORMATION>");
                            sbExtraInformation_External.Append("<REQUESTGENERATOR>CATALOGER</REQUESTGENERATOR>");
                            sbExtraInformation_External.AppendFormat("<OUTPUTFOLDERPATH>{0}</OUTPUTFOLDERPATH>", ALCommon.TrimAndReplaceSpecialChars(strTempFolderPath));

                            // This switch maps each wrapper to the application type used for the
                            // same-network lookup. For FLVWrapper.dll, the encoder name is also
                            // chosen from ThreadContextObj.MediaProcessor, compared ignoring case,
                            // and kept for APPLICATIONTYPE.
                            switch (GeneratorName)
                            {
                                case "MSOfficeProcessorWrapper.dll":
                                    strApplicationType = "MSOFFICEPROCESSOR";
                                    break;
                                case "CatalogerGenericQWrapper.dll":
                                    strApplicationType = "IMAGEPROCESSOR";
                                    break;
                                case "FLVWrapper.dll":
                                    strApplicationType = "FLVGENERATOR";
                                    if (string.Compare(ThreadContextObj.MediaProcessor, "ffmpeg.exe", true) == 0)
                                    {
                                        strHeightWidthOrDepth = "ffmpeg";
                                    }
                                    else
                                    {
                                        strHeightWidthOrDepth = "mencoder";
                                    }
                                    break;
                            }

                            // The bool is written as 'True' or 'False'. The lookup key comes from
                            // the mapped type; for example, CatalogerGenericQWrapper.dll reads the
                            // setting IMAGEPROCESSOR_ISONSAMENETWORK.
                            sbExtraInformation_External.AppendFormat("<ISMEDIAPROCESSORONSAMENETWORK>{0}</ISMEDIAPROCESSORONSAMENETWORK>", IsMediaProcessorOnSameNetwork(strApplicationType));
                            // For the FLV generator, APPLICATIONTYPE carries the chosen encoder
                            // name rather than FLVGENERATOR. The other two wrappers get their
                            // mapped type.
                            if (string.Compare(strApplicationType, "FLVGENERATOR",true)==0)
                            {
                                sbExtraInformation_External.AppendFormat("<APPLICATIONTYPE>{0}</APPLICATIONTYPE>", ALCommon.TrimAndReplaceSpecialChars(strHeightWidthOrDepth));
                            }
                            else
                            {
                                sbExtraInformation_External.AppendFormat("<APPLICATIONTYPE>{0}</APPLICATIONTYPE>", ALCommon.TrimAndReplaceSpecialChars(strApplicationType));
                            }
                            sbExtraInformation_External.AppendFormat("<JOBID>{0}</JOBID>", CatalogJobID);
                            // On the network folder, CATALOGERUNCPATH is
                            // NetworkFolderPath\LoginName\MandatoryFolderName, and the
                            // _WITHJOBNAME form adds \JOBNAME. Otherwise, CATALOGERUNCPATH is
                            // CatalogerMountPointUNCPath and the _WITHJOBNAME form is
                            // CatalogerMountPointUNCPath\LoginName\JOBNAME. The _WITHJOBNAME
                            // element is omitted when the job node has no JOBNAME child.
                            if (!string.IsNullOrEmpty(NetworkFolderPath) && JobPath.StartsWith(NetworkFolderPath, StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (ThreadContextObj.JobNode.SelectSingleNode("JOBNAME") != null)
                                {
                                    sbExtraInformation_External.AppendFormat("<CATALOGERUNCPATH_WITHJOBNAME>{0}\\{1}\\{2}\\{3}</CATALOGERUNCPATH_WITHJOBNAME>", ALCommon.TrimAndReplaceSpecialChars(NetworkFolderPath), LoginName, MandatoryFolderName, ALCommon.TrimAndReplaceSpecialChars(ThreadContextObj.JobNode.SelectSingleNode("JOBNAME").InnerText));
                                }
                                sbExtraInformation_External.AppendFormat("<CATALOGERUNCPATH>{0}\\{1}\\{2}</CATALOGERUNCPATH>", ALCommon.TrimAndReplaceSpecialChars(NetworkFolderPath), LoginName, MandatoryFolderName);
                            }
                            else
                            {
                                if (ThreadContextObj.JobNode.SelectSingleNode("JOBNAME") != null)
                                {
                                    sbExtraInformation_External.AppendFormat("<CATALOGERUNCPATH_WITHJOBNAME>{0}\\{1}\\{2}</CATALOGERUNCPATH_WITHJOBNAME>", ALCommon.TrimAndReplaceSpecialChars(CatalogerMountPointUNCPath), LoginName, ALCommon.TrimAndReplaceSpecialChars(ThreadContextObj.JobNode.SelectSingleNode("JOBNAME").InnerText));
                                }
                                sbExtraInformation_External.AppendFormat("<CATALOGERUNCPATH>{0}</CATALOGERUNCPATH>", ALCommon.TrimAndReplaceSpecialChars(CatalogerMountPointUNCPath));
                            }
                            // Path and name values pass through
                            // ALCommon.TrimAndReplaceSpecialChars before going into element text.
                            // LoginName, NetworkFolderPath, the IDs and the job details are
                            // written as they are.
                            sbExtraInformation_External.AppendFormat("<JOBPATH>{0}</JOBPATH>", ALCommon.TrimAndReplaceSpecialChars(JobPath));
                            sbExtraInformation_External.AppendFormat("<DIGITALASSETID>{0}</DIGITALASSETID>", ThreadContextObj.DigitalAssetID.ToString());
                            // Class-level flags and the rendition type are written with ToString,
                            // so booleans appear as 'True' or 'False' and the enum appears as its
                            // member name, such as ORIGINAL.
                            sbExtraInformation_External.AppendFormat("<CATALOGERANDOMTOGETHER>{0}</CATALOGERANDOMTOGETHER>", CatalogerAndOMTogether.ToString());
                            sbExtraInformation_External.AppendFormat("<RENDITIONTYPE>{0}</RENDITIONTYPE>", enum_RenditionType.ToString());
                            sbExtraInformation_External.AppendFormat("<GEN_THB_FRM_PRV_CALL>{0}</GEN_THB_FRM_PRV_CALL>", Is_GenerateThb_From_Preview_Call.ToString());
                            sbExtraInformation_External.AppendFormat("<MOUNTPOINT>{0}</MOUNTPOINT>", ALCommon.TrimAndReplaceSpecialChars(MountPoint));
                            sbExtraInformation_External.AppendFormat("<JOBPROCESSINGDETAILS>{0}</JOBPROCESSINGDETAILS>", strJobProcessingDetails);
                            sbExtraInformation_External.AppendFormat("<LOGINNAME>{0}</LOGINNAME>", LoginName);
                            sbExtraInformation_External.AppendFormat("<NETWORKFOLDERPATH>{0}</NETWORKFOLDERPATH>", NetworkFolderPath);
                            sbExtraInformation_External.AppendFormat("<DESTINATIONFILEPATH>{0}</DESTINATIONFILEPATH>", ALCommon.TrimAndReplaceSpecialChars(DestinationName));
                            sbExtraInformation_External.Append("</EXTRAINFORMATION>");

                            break;

                        // The Illustrator wrapper gets a different set of elements. Its temp
                        // folder ignores NetworkFolderPath, and it adds registry and config flags
                        // and THUMBNAILEXISTS. It has no JOBID, APPLICATIONTYPE, UNC path, JOBPATH
                        // or DESTINATIONFILEPATH elements.
                        case "IllustratorCS3Wrapper.dll":
                            if (IsFilePathContainsSpecialCharacters(JobPath))
                            {
                                strTempFolderPath = MountPoint + @"\Temp";
                            }
                            else
                            {
                                strTempFolderPath = JobPath + @"\Temp";
                            }
                            if (!Directory.Exists(strTempFolderPath))
                            {
                                Directory.CreateDirectory(strTempFolderPath);
                            }

                            // Populate the extra information.
                            sbExtraInformation_External.Append("<EXTRAINFORMATION>");
                            sbExtraInformation_External.Append("<REQUESTGENERATOR>CATALOGER</REQUESTGENERATOR>");
                            sbExtraInformation_External.AppendFormat("<OUTPUTFOLDERPATH>{0}</OUTPUTFOLDERPATH>", ALCommon.TrimAndReplaceSpecialChars(strTempFolderPath));
                            // The registry strings are inserted exactly as ReadRegistryValue
                            // returns them, with no conversion.
                            sbExtraInformation_External.AppendFormat("<CATALOGERINSTALLED>{0}</CATALOGERINSTALLED>", ALCommon.ReadRegistryValue(@"SOFTWARE\WELBEZA", "CatalogerInstalled"));

                            // Get the web services configuration.
                            sbExtraInformation_External.AppendFormat("<WEBSERVICESINSTALLED>{0}</WEBSERVICESINSTALLED>", ALCommon.ReadRegistryValue(@"SOFTWARE\WELBEZA", "WebServicesInstalled"));
                            // Unlike the other branch, this flag is the raw
                            // ISMEDIAPROCESSORONSAMENETWORK app setting text, not the result of
                            // IsMediaProcessorOnSameNetwork. A missing setting is formatted as an
                            // empty element.
                            sbExtraInformation_External.AppendFormat("<ISMEDIAPROCESSORONSAMENETWORK>{0}</ISMEDIAPROCESSORONSAMENETWORK>", ConfigurationManager.AppSettings["ISMEDIAPROCESSORONSAMENETWORK"]);
                            // ToLower writes 'true' or 'false' in lower case, unlike the
                            // capitalised booleans elsewhere in this XML.
                            sbExtraInformation_External.AppendFormat("<THUMBNAILEXISTS>{0}</THUMBNAILEXISTS>", ThreadContextObj.ThumbnailExists.ToString().ToLower());
                            sbExtraInformation_External.AppendFormat("<MOUNTPOINT>{0}</MOUNTPOINT>", ALCommon.TrimAndReplaceSpecialChars(MountPoint));
                            sbExtraInformation_External.AppendFormat("<DIGITALASSETID>{0}</DIGITALASSETID>", ThreadContextObj.DigitalAssetID.ToString());
                            sbExtraInformation_External.AppendFormat("<CATALOGERANDOMTOGETHER>{0}</CATALOGERANDOMTOGETHER>", CatalogerAndOMTogether.ToString());
                            sbExtraInformation_External.AppendFormat("<RENDITIONTYPE>{0}</RENDITIONTYPE>", enum_RenditionType.ToString());
                            sbExtraInformation_External.AppendFormat("<GEN_THB_FRM_PRV_CALL>{0}</GEN_THB_FRM_PRV_CALL>", Is_GenerateThb_From_Preview_Call.ToString());
                            sbExtraInformation_External.AppendFormat("<JOBPROCESSINGDETAILS>{0}</JOBPROCESSINGDETAILS>", strJobProcessingDetails);
                            sbExtraInformation_External.AppendFormat("<LOGINNAME>{0}</LOGINNAME>", LoginName);
                            sbExtraInformation_External.AppendFormat("<NETWORKFOLDERPATH>{0}</NETWORKFOLDERPATH>", NetworkFolderPath);
                            // Close the extra information.
                            sbExtraInformation_External.Append("</EXTRAINFORMATION>");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(ex.Message, new StackTrace(true));
            }

            return sbExtraInformation_External.ToString();
        }
        #endregion
        /// <summary>
        /// This method returns the destination file name for the rendition that needs to be generated or the intermediate file to be
        /// generated.
        /// </summary>
        /// <param name="ThreadContextObj">The object containing original attributes or preview attributes.</param>
        /// <param name="DestinationFormat">The destination format.</param>
        /// <param name="enum_RenditionType">The enum specifying whether it is preview or the original file generation.</param>
        /// <param name="GeneratorName">The name of the generator.</param>
        /// <param name="CurrentFileName">The output parameter for returning the current file name.</param>
        /// <param name="DestinationFileName">The output parameter for returning the destination file name.</param>
        internal void GetDestinationFileName(ThreadContext ThreadContextObj, string DestinationFormat, RenditionType enum_RenditionType, string GeneratorName, ref string CurrentFileName, ref string DestinationFileName)
        {
            // Sets DestinationFileName, where the generator writes, and CurrentFileName, the
            // source it reads. For the listed wrappers, the incoming DestinationFileName is also
            // an input. With a null or empty GeneratorName, both ref values are left untouched. An
            // exception is logged, and the values keep whatever had been assigned before it.
            ulong UniqueValue = 0;
            StringBuilder DestinationFileNameSB = null;
            string strApplicationType = null;

            DestinationFileNameSB = new StringBuilder();

            try
            {
                // Generate id for temp destination file name.
                ALCommon.GenerateUniqueID(ref UniqueValue);
                // UniqueValue from the call above is used only by the special-character case. The
                // default branch generates a new one and uses that.
                if (!string.IsNullOrEmpty(GeneratorName))
                {
                    switch (GeneratorName)
                    {
                        case "MSOfficeProcessorWrapper.dll":
                        case "CatalogerGenericQWrapper.dll":
                        case "IllustratorCS3Wrapper.dll":
                        case "FLVWrapper.dll":
                            // 7.11.3 release NFR#6 - Fix to handle file names or folder names with special characters.
                            if (IsFilePathContainsSpecialCharacters(DestinationFileName))
                            {
                                // A caller's destination name that matches the special-character
                                // pattern is discarded and rebuilt under MountPoint\Temp. For
                                // example, UniqueValue 123 and format 'jpg' give
                                // MountPoint\Temp\123.jpg. A name without such characters is kept
                                // as it is.
                                DestinationFileNameSB.AppendFormat(@"{0}\Temp\{1}.{2}", MountPoint, UniqueValue, DestinationFormat);
                                DestinationFileName = DestinationFileNameSB.ToString();                            
                            }

                            // IllustratorCS3Wrapper.dll has no case here, so it falls to default
                            // and uses ThreadContextObj.MediaProcessor as its application type for
                            // the registry and config lookups in GetUNCPath.
                            switch (GeneratorName)
                            {
                                case "MSOfficeProcessorWrapper.dll":
                                    strApplicationType = "MSOFFICEPROCESSOR";
                                    break;
                                case "CatalogerGenericQWrapper.dll":
                                    strApplicationType = "IMAGEPROCESSOR";
                                    break;
                                case "FLVWrapper.dll":
                                    strApplicationType = "FLVGENERATOR";
                                    break;
                                default:
                                    strApplicationType = ThreadContextObj.MediaProcessor;
                                    break;
                            }
                            
                            // The destination, including a name just built under MountPoint\Temp,
                            // goes through GetUNCPath. That method swaps MountPoint for
                            // CatalogerMountPointUNCPath only under the installation and network
                            // conditions it checks.
                            DestinationFileName = GetUNCPath(DestinationFileName, strApplicationType);

                            // The source is the intermediate copy when the original or preview
                            // path matches the special-character pattern; otherwise it is that
                            // path itself. Either way, it is converted by GetUNCPath. A
                            // RenditionType other than ORIGINAL or PREVIEW leaves CurrentFileName
                            // unchanged.
                            switch (enum_RenditionType)
                            {
                                case RenditionType.ORIGINAL:
                                    if (IsFilePathContainsSpecialCharacters(ThreadContextObj.OriginalAttrObj.OriginalFilePath))
                                    {
                                        CurrentFileName = GetUNCPath(ThreadContextObj.OriginalAttrObj.IntermidiateOrgFilePath, strApplicationType);
                                    }
                                    else
                                    {
                                        CurrentFileName = GetUNCPath(ThreadContextObj.OriginalAttrObj.OriginalFilePath, strApplicationType);
                                    }
                                    break;
                                case RenditionType.PREVIEW:
                                    if (IsFilePathContainsSpecialCharacters(ThreadContextObj.PreviewAttrObj.PreviewFilePath))
                                    {
                                        CurrentFileName = GetUNCPath(ThreadContextObj.PreviewAttrObj.IntermidiatePrvFilePath, strApplicationType);
                                    }
                                    else
                                    {
                                        CurrentFileName = GetUNCPath(ThreadContextObj.PreviewAttrObj.PreviewFilePath, strApplicationType);
                                    }
                                    break;
                            }
                            break;
                        // Any other generator writes to
                        // ThreadContextObj.TempFolderPath\{UniqueValue}.{DestinationFormat},
                        // ignoring the incoming DestinationFileName. It reads the intermediate
                        // file with no UNC conversion.
                        default:
                            // Generate id for temp destination file name.
                            ALCommon.GenerateUniqueID(ref UniqueValue);

                            DestinationFileNameSB.AppendFormat(@"{0}\{1}.{2}", ThreadContextObj.TempFolderPath, UniqueValue, DestinationFormat);
                            DestinationFileName = DestinationFileNameSB.ToString();
                            switch (enum_RenditionType)
                            {
                                case RenditionType.PREVIEW:
                                    CurrentFileName = ThreadContextObj.PreviewAttrObj.IntermidiatePrvFilePath;
                                    break;
                                // Every rendition type except PREVIEW reads the intermediate copy
                                // of the original.
                                case RenditionType.ORIGINAL:
                                default:
                                    CurrentFileName = ThreadContextObj.OriginalAttrObj.IntermidiateOrgFilePath;
                                    break;
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(ex.Message, new StackTrace(true));
            }
        }

        /// <summary>
        /// Reads the registry value named '{ApplicationName} MediaProcessor Installed', for example
        /// 'IMAGEPROCESSOR MediaProcessor Installed'. It returns true only when the value is
        /// exactly '1'; a missing or empty value, or any other text such as 'true' or ' 1', gives
        /// false.
        /// </summary>
        private bool IsMediaProcessorInstalled(string ApplicationName)
        {
            string RegistryValue = null;
            StringBuilder MediaProcessorInstalledValueName = new StringBuilder(100);
            MediaProcessorInstalledValueName.AppendFormat("{0} MediaProcessor Installed", ApplicationName);
            RegistryValue = ALCommon.ReadRegistryValue(@"SOFTWARE\WELBEZA", MediaProcessorInstalledValueName.ToString());
            if (!string.IsNullOrEmpty(RegistryValue))
            {
                if (RegistryValue == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Reads the app setting '{ApplicationName}_ISONSAMENETWORK' and returns true only when it
        /// equals 'TRUE', ignoring case. A missing or empty setting, or any other text, gives
        /// false. A null ApplicationName is formatted as empty, giving the key '_ISONSAMENETWORK'.
        /// </summary>
        private bool IsMediaProcessorOnSameNetwork(string ApplicationName)
        {
            string ConfigValue= null;
            StringBuilder MediaProcessorOnSameNetworkValueName = new StringBuilder(100);
            MediaProcessorOnSameNetworkValueName.AppendFormat("{0}_ISONSAMENETWORK", ApplicationName);
            ConfigValue = ConfigurationManager.AppSettings[MediaProcessorOnSameNetworkValueName.ToString()];
            if (!string.IsNullOrEmpty(ConfigValue))
            {
                if (string.Compare(ConfigValue, "TRUE", true) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the CatalogerMachineIP registry value exactly as read, with no parsing or
        /// checking of its format.
        /// </summary>
        private string GetCatlogerMachineIPAddress()
        {
            string RegistryValue = null;
            RegistryValue = ALCommon.ReadRegistryValue(@"SOFTWARE\WELBEZA", "CatalogerMachineIP");
            return RegistryValue;
        }
        /// <summary>
        /// This method checks whether the file path matches the pattern specified in AppSettings - node:FileNameValidatorRegexString.
        /// </summary>
        /// <param name="SourceFilePath">Full path of file</param>
        
        private bool IsFilePathContainsSpecialCharacters(string SourceFilePath)
        {
            // The pattern is read from FileNameValidatorRegexString and applied on every call. The
            // result is true only when the first match is non-empty. A pattern that can match zero
            // characters at the start, such as '[#%]*', therefore returns false even for a path
            // containing '#' later on.
            string Pattern = ConfigurationManager.AppSettings["FileNameValidatorRegexString"];

            Match m = Regex.Match(SourceFilePath, Pattern);
            if (!string.IsNullOrEmpty(m.Value))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Converts a local path to UNC form only when the processor is not installed here, is on
        /// the same network, and the path does not already start with NetworkFolderPath (compared
        /// ignoring case). Replace is case-sensitive and swaps every occurrence of MountPoint, not
        /// only the prefix. For example, with MountPoint 'M:', 'M:\Jobs\a.tif' becomes
        /// CatalogerMountPointUNCPath followed by '\Jobs\a.tif'. In every other case, the path is
        /// returned unchanged.
        /// </summary>
        private string GetUNCPath(string FilePath, string ApplicationType)
        {
            //Remove mount point
            if (!IsMediaProcessorInstalled(ApplicationType) && IsMediaProcessorOnSameNetwork(ApplicationType))
            {
                if (string.IsNullOrEmpty(NetworkFolderPath) || (!string.IsNullOrEmpty(NetworkFolderPath) && !FilePath.StartsWith(NetworkFolderPath, StringComparison.CurrentCultureIgnoreCase)))
                {
                    FilePath = FilePath.Replace(MountPoint, CatalogerMountPointUNCPath);
                }
            }
            return FilePath;
        }

        /// <summary>
        /// Reverses the GetUNCPath replacement unconditionally: every occurrence of
        /// CatalogerMountPointUNCPath, matched case-sensitively, becomes MountPoint.
        /// </summary>
        private string GetPhysicalfilePath(string FilePath)
        {
           
                // Replace server name with mount point path.
                FilePath = FilePath.Replace(CatalogerMountPointUNCPath, MountPoint);
         
            return FilePath;
        }

        /// <summary>
        /// Extracts XMP metadata for one child asset using the tenant's facet configuration and
        /// merges it into ClonedDigitalAssetNode. It returns true when the tenant has no
        /// configuration, when nothing is extracted, or when the merge succeeds. Extraction errors,
        /// merge errors and exceptions are logged through LogError and give false.
        /// </summary>
        private bool ExtractXMP(ThreadContext ThreadContextObjForEachChildAsset, XPathNavigator XMPFacetConfigXMLDocNav)
        {
            StringBuilder ErrorString = null;
            string ErrorMessage = null;
            XPathNavigator SelectedTenantXPathNav = null;
            string ExtractedText = null;
            string TenantNodeName = null;
            XPathDocument XMPMetadataXMLDoc = null;

            try
            {
                ErrorString = new StringBuilder(100);

                TenantNodeName = "*/" + TenantName.ToUpper();

                SelectedTenantXPathNav = XMPFacetConfigXMLDocNav.SelectSingleNode(TenantNodeName);

                // Only the tenant element's inner XML is passed as the facet configuration. An
                // empty ErrorMessage means success, and ExtractedText then holds XML, or nothing
                // when there is nothing to merge.
                if (SelectedTenantXPathNav != null)
                {
                    // Extract the metadata from the file using the adobe XMP SDK.
                    ErrorMessage = MetadataHandler.ExtractXMPFromFile(ThreadContextObjForEachChildAsset.OriginalAttrObj.MetadataProcessor, ThreadContextObjForEachChildAsset.OriginalAttrObj.OriginalFilePath, SelectedTenantXPathNav.InnerXml, ref ExtractedText);

                    // Check the error message string.
                    if (string.IsNullOrEmpty(ErrorMessage))
                    {
                        if (!string.IsNullOrEmpty(ExtractedText))
                        {
                            // Prepare the XMP metadata XPathDocument object.
                            XMPMetadataXMLDoc = new XPathDocument(new StringReader(ExtractedText));

                            // Prepare the XMP metadata XPathNavigator object.
                            SelectedTenantXPathNav = XMPMetadataXMLDoc.CreateNavigator();

                            // The extracted XML needs a top-level Root element. Without one the
                            // navigator becomes null, the merge fails inside its own try block and
                            // returns the exception message, and that leads to the error log
                            // below.
                            SelectedTenantXPathNav = SelectedTenantXPathNav.SelectSingleNode("Root");
                            // Merge the metadata with the standard facet for which it is extracted from the xmp.
                            ErrorMessage = MergeStandardFacetAndXMPFields(SelectedTenantXPathNav, ThreadContextObjForEachChildAsset.ClonedDigitalAssetNode);
                            if (!string.IsNullOrEmpty(ErrorMessage))
                            {
                                // The builder is cleared before each message, so one StringBuilder
                                // serves all three error paths.
                                ErrorString.Remove(0, ErrorString.Length);

                                ErrorString.AppendFormat("XMP extraction for \"{0}\" succedded, but failed to update Assetinfo. Error Message: {1}", ThreadContextObjForEachChildAsset.OriginalAttrObj.OriginalFilePath, ErrorMessage);
                                LogError(null, ErrorString.ToString(), null, null, ErrorType.ERROR);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        ErrorString.Remove(0, ErrorString.Length);

                       ErrorString.AppendFormat("Failed to extract XMP from \"{0}\". Error Message: {1}", ThreadContextObjForEachChildAsset.OriginalAttrObj.OriginalFilePath, ErrorMessage);
                        LogError(null, ErrorString.ToString(), null, null, ErrorType.ERROR);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded twice: through LogError with the stack trace text, and
                // through WriteLogToNTFS.
                ErrorString.Remove(0, ErrorString.Length);

               ErrorString.AppendFormat("Failed to extract XMP from \"{0}\". Exception: {1}, StackTrace : {2}", ThreadContextObjForEachChildAsset.OriginalAttrObj.OriginalFilePath, ex.Message, ex.StackTrace);
                LogError(null, ErrorString.ToString(), null, null, ErrorType.EXCEPTION);
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(ex.Message, new StackTrace(true));
                return false;
            }
            return true;
        }

        #region MergeStandardFacetAndXMPFields
        /// <summary>
        /// This method merges the standard facet and XMP string.
        /// </summary>
        /// <returns>Returns null if successful, otherwise the error message.</returns>
        private string MergeStandardFacetAndXMPFields(XPathNavigator XMPFacetCollectionNav, XmlNode DigitalAssetNode)
        {
            // Each child element of XMPFacetCollectionNav is a facet collection, matched by name
            // to the first descendant of DigitalAssetNode with that name. Each element two levels
            // below the collection is then matched by name to a descendant of that destination
            // facet. Matched fields are overwritten, missing fields are created, and a collection
            // with no match is appended whole. DigitalAssetNode is changed in place, and changes
            // made before an exception remain.
            XPathNodeIterator StandardFacetNodeIter = null;
            XPathNodeIterator StandardFacetCollectionNodeIter = null;
            XPathNavigator CurrentStandardFacetCollectionNav = null;
            XPathNavigator CurrentStandardFacetNode = null;
            StringBuilder XPathString = null;
            XmlNode CurrentDestinationStandardFacetNode = null;
            XmlNode CurrentDestinationChildNode = null;


            try
            {
                XPathString = new StringBuilder(20);
                // Iterate through the children of the xmp metadata.
                StandardFacetNodeIter = XMPFacetCollectionNav.SelectChildren(XPathNodeType.Element);

                while (StandardFacetNodeIter.MoveNext())
                {
                    CurrentStandardFacetCollectionNav = StandardFacetNodeIter.Current;

                    XPathString.Remove(0, XPathString.Length);

                    // Names are used unqualified in 'descendant::' paths, so the first element
                    // with that name anywhere below the asset node is taken. For example, a
                    // collection named Facet1 is looked up with 'descendant::Facet1'.
                    XPathString.Append("descendant::" + CurrentStandardFacetCollectionNav.Name);

                    // Get the child of digital asset node matching the namespace.
                    if ((CurrentDestinationStandardFacetNode = DigitalAssetNode.SelectSingleNode(XPathString.ToString())) != null)
                    {
                        StandardFacetCollectionNodeIter = CurrentStandardFacetCollectionNav.Select("*/*");

                        while (StandardFacetCollectionNodeIter.MoveNext())
                        {
                            CurrentStandardFacetNode = StandardFacetCollectionNodeIter.Current;

                            XPathString.Remove(0, XPathString.Length);

                            XPathString.Append("descendant::" + CurrentStandardFacetNode.Name);

                            // A source field that has element children is copied as inner XML. A
                            // plain field's string value is set as text, which replaces any
                            // existing content of the destination field.
                            if ((CurrentDestinationChildNode = CurrentDestinationStandardFacetNode.SelectSingleNode(XPathString.ToString())) != null)
                            {
                                // Check the tenant matching node has any child nodes.
                                if (CurrentStandardFacetNode.SelectSingleNode("*") != null)
                                {
                                    // Merge the inner xml.
                                    CurrentDestinationChildNode.InnerXml = CurrentStandardFacetNode.InnerXml;
                                }
                                else
                                {
                                    CurrentDestinationChildNode.InnerText = CurrentStandardFacetNode.Value;
                                }
                            }
                            else
                            {
                                // The new element is created in the asset's owner document under
                                // the field's name. CreateElement throws for a name that is not a
                                // valid XML name, which ends the merge through the catch block.
                                CurrentDestinationChildNode = CurrentDestinationStandardFacetNode.OwnerDocument.CreateElement(CurrentStandardFacetNode.Name);

                                // Check the tenant matching node has any child nodes.
                                if (CurrentStandardFacetNode.SelectSingleNode("*") != null)
                                {
                                    // Merge the inner xml.
                                    CurrentDestinationChildNode.InnerXml = CurrentStandardFacetNode.InnerXml;
                                }
                                else
                                {
                                    CurrentDestinationChildNode.InnerText = CurrentStandardFacetNode.Value;
                                }

                                CurrentDestinationStandardFacetNode.LastChild.AppendChild(CurrentDestinationChildNode);
                            }
                        }
                    }
                    else
                    {
                        // Assigning to InnerXml reparses the whole concatenated string. The
                        // asset's existing children are replaced by parsed copies, followed by the
                        // new collection.
                        DigitalAssetNode.InnerXml += CurrentStandardFacetCollectionNav.OuterXml;
                    }
                }

            }
            catch (Exception ex)
            {
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(ex.Message, new StackTrace(true));
                // Returning the message instead of throwing lets ExtractXMP log it together with
                // the file path.
                return ex.Message;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Reads the height, width, depth and DPI of the file at DestinationName through a media
        /// processor wrapper and stores them in ThreadContextObj.PreviewAttrObj. The generator and
        /// the wrapper kind come from the FILEFORMAT entry whose FILEEXTENSION matches the file's
        /// extension. It returns false when the file-formats document has no FILEFORMAT element or
        /// when anything throws (after logging it); otherwise it returns true.
        /// </summary>
        private bool GetPreviewAttributes(string DestinationName,ThreadContext ThreadContextObj)
        {
            StringBuilder XPathString = null;
            XmlNode FileFormatNode = null;
            StringBuilder ExceptionDetails = null;
            string FileFormatExpression = null;
            InvokeMediaProcessorClass MediaProcessorObj = null;
            MediaProcessor.ManagedMediaProcessorWrapper.MediaProcessorWrapper ManagedMediaProcessorObj = null;
            bool IsDotNet = false;
            string ExtraInformation = null;
            string FileExtension = null;
            string GeneratorName = null;

            try
            {
                XPathString = new StringBuilder();
                ExceptionDetails = new StringBuilder();
                // The extension is the text after the last '.', so 'a.b.JPG' gives 'JPG'. A name
                // with no dot gives the whole name, because LastIndexOf returns -1 and the
                // substring starts at 0.
                FileExtension = DestinationName.Substring(DestinationName.LastIndexOf(".") + 1);
                // First validate the filedormats xml.
                if (FileFormatXMLDoc.SelectSingleNode("//FILEFORMAT") == null)
                {
                    ExceptionDetails.Append("FileFormats not found.");
                    LogError("CATALOGJOBPROCESSOR_JOBHANDLER_FILEFORMATSNOTFOUND", ExceptionDetails.ToString(), null, null, ErrorType.ERROR);
                    return false;
                }

                // Prepare the file format node xpath string.
                FileFormatExpression = @"//FILEFORMAT[FILEEXTENSION[translate(text(), 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')=";
                // Both sides are lower-cased: the element text by translate over A to Z, and the
                // extension by ToLower. So 'JPG' matches a FILEEXTENSION of 'jpg' or 'Jpg'.
                XPathString.AppendFormat(FileFormatExpression + "'{0}']]", FileExtension.ToLower());

                // Get the file format needed node.
                if ((FileFormatNode = FileFormatXMLDoc.SelectSingleNode(XPathString.ToString())) != null)
                {
                    // PREVIEWGENERATOR must exist in the matched entry, or the InnerText access
                    // throws and the method returns false. GENERATORTYPE is optional, and only
                    // '.NET', in any case, selects the managed wrapper.
                    GeneratorName = FileFormatNode.SelectSingleNode("PREVIEWGENERATOR").InnerText;
                    if(FileFormatNode != null && FileFormatNode.SelectSingleNode("GENERATORTYPE") != null)
                    {
                        if((FileFormatNode.SelectSingleNode("GENERATORTYPE").InnerText).ToUpper() == ".NET")
                        {
                            IsDotNet = true;
                        }
                        else
                        {
                            IsDotNet = false;
                        }
                    }
                }
                // When no format matches, GeneratorName stays null and IsDotNet stays false, so
                // the COM wrapper is still used, with a null generator name.
                if (! IsDotNet)
                {
                    // SetFileAttributes gets only the file path, with every other argument null or
                    // zero. GeneratorName and ThreadTimeout are set before GetInfo, and Height,
                    // Width, Depth and DPI are read only after it.
                    MediaProcessorObj = new InvokeMediaProcessorClass();
                    //Release 7.10.3 NFR #8 - Pass Null instead of GetFileNameWithoutExtensionFromPath(path)
                    MediaProcessorObj.SetFileAttributes(DestinationName, null, null, null, null, 0, 0, 0, 0, 0, null);
                    MediaProcessorObj.GeneratorName = GeneratorName;
                    MediaProcessorObj.ThreadTimeout = ThreadTimeOut;

                    // Fire the info.
                    MediaProcessorObj.GetInfo();

                    // Get the attributes.
                    ThreadContextObj.PreviewAttrObj.PreviewHeight = MediaProcessorObj.Height;
                    ThreadContextObj.PreviewAttrObj.PreviewWidth = MediaProcessorObj.Width;
                    ThreadContextObj.PreviewAttrObj.PreviewDepth = MediaProcessorObj.Depth;
                    ThreadContextObj.PreviewAttrObj.PreviewDPI = MediaProcessorObj.DPI;
                }
                else
                {
                    switch (GeneratorName)
                    {
                        case "IllustratorCS3Wrapper.dll":
                        case "MSOfficeProcessorWrapper.dll":
                        case "CatalogerGenericQWrapper.dll":
                        case "FLVWrapper.dll":
                            // Extra information is built only for the four listed wrappers, always
                            // with RenditionType.ORIGINAL. Any other .NET generator gets a null
                            // ExtraInformation.
                            ExtraInformation = GenerateExtraInformationForMediaProcessor(ThreadContextObj, RenditionType.ORIGINAL, GeneratorName, DestinationName);
                            break;
                    }

                    // The managed wrapper is constructed with the handler's session, user, tenant
                    // and language values. It takes ExtraInformation as the extra last argument of
                    // SetFileAttributes.
                    ManagedMediaProcessorObj = new MediaProcessor.ManagedMediaProcessorWrapper.MediaProcessorWrapper(SessionID, UserID, TenantName, Language);
                    ManagedMediaProcessorObj.SetFileAttributes(DestinationName, null, null, null, null, 0, 0, 0, 0, 0, null, ExtraInformation);
                    ManagedMediaProcessorObj.GeneratorName = GeneratorName;
                    ManagedMediaProcessorObj.ThreadTimeout = ThreadTimeOut;

                    // Fire the info.
                    ManagedMediaProcessorObj.GetInfo();

                    // Get the attributes.
                    ThreadContextObj.PreviewAttrObj.PreviewHeight = ManagedMediaProcessorObj.Height;
                    ThreadContextObj.PreviewAttrObj.PreviewWidth = ManagedMediaProcessorObj.Width;
                    ThreadContextObj.PreviewAttrObj.PreviewDepth = ManagedMediaProcessorObj.Depth;
                    ThreadContextObj.PreviewAttrObj.PreviewDPI = ManagedMediaProcessorObj.DPI;
                }
                    return true;
            }
            catch (Exception ex)
            {
                // Failures in either wrapper, including in GetInfo, are logged and reported as
                // false. When GetInfo throws, none of the preview attributes is changed.
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(ex.Message, new StackTrace(true));
                return false;
            }
        }
    }
}
