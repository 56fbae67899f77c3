using System;
using System.Configuration;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using System.Web.Services;
using Welbeza;
using Welbeza.WebServices.ALMSOfficeProcessorWS;
using Welbeza.WebServices.ALTMSWS;
using System.IO;

namespace Welbeza.Services.Engines.InfrastructureEngine
{
    /// <summary>
    /// Summary description for FacetSeries
    /// </summary>
    public class FacetSeries : ALBaseEngine
    {
        /// <summary>
        /// Holds every error appended during a call; each failure path returns its
        /// ErrorCollectionXML, so errors from earlier steps of the same instance accumulate in that
        /// XML.
        /// </summary>
        private ALEngineError ALEngineErrorObj;
        public FacetSeries()
        {
            ALEngineErrorObj = new ALEngineError();
        }
        public FacetSeries(ulong UserID, string Language, string TenantName) : base(UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
        }

        public FacetSeries(ulong SessionID, ulong UserID, string Language, string TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
        }
        
        
        //Import Excel for Facet Series
        public string ImportExcelForFacetSeries(string FacetSeriesConfigAndListDataXML, ref string xml_FileCollection)
        {
            //Local Variables Declaration
            string sReturnOut = null;
            string sServerLocalFilePath = null;
            string sServerNetworkFilePath = null;
            string sExcelCompleteFilePath = null;

            InfrastructureEngineClass objIE = null;

            //XML Variables
            string sFacetSeriesConfigAndListDataXML = null;
            string sUniqueID = null;
            string sInnerXml = null;
            string sXML_FacetSeriesLsitData = null;
            XmlDocument objXmlDoc = null;
            XmlNode objXMLNode = null;
            XmlNodeList objXMLNodeList = null;
            string sListTargetObjectName = null;
            string sListTargetObjectDisplayState = null;
            string sFlag_DoAutoGenerate = null;
            bool flag_DoAutoGenerate = false;
            bool flag_DisplayState = true;

            //Flag to Verify Auto Generate Series
            bool Flag_AutogenerateSeries = false;

            string sSeriesID = null;
            string sSeriesValueCollection = "";
            string sNextIDInSeries = null;

            //Auto Generate & Excel Import Configuration Related XML variable
            string sAutoGenerateAndListCollectionXML = null; //Auto Generate Configuration XML, will be generated using Excel post uploaded

            int iRecordsToProcess = 0;

            try
            {
                //Assign Parameters
                sFacetSeriesConfigAndListDataXML = FacetSeriesConfigAndListDataXML;
                //SessionID, UserID, Language, TenantName are inherited from Base class

                //Get Key Value in XML
                sUniqueID = ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<FACETSERIESUNIQUEID>", "</FACETSERIESUNIQUEID>");
                // Without the unique ID there is no per-series working folder, so the import stops
                // before touching any file.
                if (String.IsNullOrEmpty(sUniqueID))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_UNIQUEIDNOTFOUND", this.GetType().ToString(), "ImportExcelForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Create File Paths for MSOfficeProcessor
                getMSOfficeProcessorFolderPath(sUniqueID, out sServerLocalFilePath, out sServerNetworkFilePath);

                // The returned error text is ignored here; only empty paths decide failure, and
                // the folder helper leaves both paths null on any error it records.
                if ((String.IsNullOrEmpty(sServerLocalFilePath)) || (String.IsNullOrEmpty(sServerNetworkFilePath)))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_MSOFFICEPROCESSORPATHNOTGENERATE", this.GetType().ToString(), "ImportExcelForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Get Complete file name for Progress file
                sExcelCompleteFilePath = CombineWithinFolder(sServerNetworkFilePath, ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<PROGRESSSTATUSFILENAME>", "</PROGRESSSTATUSFILENAME>"));

                //Ensuring MSOP files are deleted before the import process starts
                if (File.Exists(sExcelCompleteFilePath))
                {
                    // A status file left from an earlier run would otherwise be read back as the
                    // state of this import.
                    File.Delete(sExcelCompleteFilePath);

                }


                //Add Complete File Path to XML
                sInnerXml = "<STATUSCOMPLETEFILEPATH>" + sExcelCompleteFilePath + "</STATUSCOMPLETEFILEPATH>";
                // The status path is inserted before the closing config tag so the office
                // processor knows where to report progress.
                sFacetSeriesConfigAndListDataXML = ALCommon.InsertBefore(ref sFacetSeriesConfigAndListDataXML, "</FACETSERIESCONFIGFOREXCEL>", ref sInnerXml);

                //Set the Progress Status to New
                sInnerXml = "<PROGRESSSTATUSUSEDBYTHREAD><EXPORTSTATUS>NEW</EXPORTSTATUS></PROGRESSSTATUSUSEDBYTHREAD>";

                //AL-1047
                lock (typeof(FacetSeries))
                {
                    //write the statistics to the corresponding file
                System.IO.File.WriteAllText(sExcelCompleteFilePath, sInnerXml);
                }


                //Fetch Excel Filename from Config
                sInnerXml = ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<EXCELFILENAME>", "</EXCELFILENAME>");

                // Get the Excel filepath from temp file to target excel file
                string sSourceExcelFilePath = CombineWithinFolder(ALCommon.GetTempPath() + SessionID, sInnerXml);
                string sTargetExcelFilePath = CombineWithinFolder(sServerNetworkFilePath, sInnerXml);

                //Move Excel file from temp folder to networkpath foelder
                File.Move(sSourceExcelFilePath, sTargetExcelFilePath);

                //Add Excel Complete Network Path to XML
                sInnerXml = "<EXCELCOMPLETEFILEPATH>" + sTargetExcelFilePath + "</EXCELCOMPLETEFILEPATH>";
                // The office processor reads the workbook from this network path, so it is added
                // only after the move has succeeded.
                sFacetSeriesConfigAndListDataXML = ALCommon.InsertBefore(ref sFacetSeriesConfigAndListDataXML, "</FACETSERIESCONFIGFOREXCEL>", ref sInnerXml);

                // Used below to draw IDs from each series; it carries the same session, user,
                // language and tenant as this engine.
                objIE = new InfrastructureEngineClass(SessionID, UserID, Language, TenantName);


                //Fetch the XML_FacetSeriesLsitData
                sXML_FacetSeriesLsitData = ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<FACETSERIESLISTDATAXML>", "</FACETSERIESLISTDATAXML>");

                objXmlDoc = new XmlDocument();
                // Throws on malformed list XML, and the general catch then reports
                // ERR_FS_IMPORTFAILED.
                objXmlDoc.LoadXml(sXML_FacetSeriesLsitData);

                // If the document has no root List element, the next line throws on a null node.
                objXMLNode = objXmlDoc.SelectSingleNode("List");
                objXMLNodeList = objXMLNode.SelectNodes("Header/Column");

                sListTargetObjectName = ((XmlElement)objXMLNode).GetAttribute("TARGETOBJECTNAME");
                sListTargetObjectDisplayState = ((XmlElement)objXMLNode).GetAttribute("TARGETOBJECTTYPE");
                //AL-1163
                if (objXMLNodeList != null)
                {
                    // Stops at the first column that both asks for auto generation and is
                    // displayed; one such column is enough to need the record count.
                    for (int count = 0; count < objXMLNodeList.Count; count++)
                    {
                        sSeriesID = ((XmlElement)objXMLNodeList[count]).GetAttribute("Name");
                        if (!String.IsNullOrEmpty(sSeriesID))
                        {
                            //DoAutogenerate attribute is optional
                            //This is for compatibility.
                            //It is not mandatory to have the DoAutoGenerate attribute in all existing schema generated till date.
                            if (objXMLNodeList[count].Attributes["DoAutoGenerate"] != null)
                            {
                                // This value is not reset between columns, so a column without the
                                // attribute inherits the value seen on an earlier column.
                                sFlag_DoAutoGenerate = (objXMLNodeList[count]).Attributes["DoAutoGenerate"].Value;
                            }

                            // This reuses the variable that held the list's TARGETOBJECTTYPE,
                            // which is overwritten and not read again.
                            sListTargetObjectDisplayState = ((XmlElement)objXMLNodeList[count]).GetAttribute("DisplayState");
                            // Only a case-insensitive "NO" hides a column; a missing or any other
                            // value counts as displayed.
                            if (!String.IsNullOrEmpty(sListTargetObjectDisplayState) && (sListTargetObjectDisplayState.ToUpper() == "NO"))
                            {
                                flag_DisplayState = false;
                            }
                            else
                            {
                                flag_DisplayState = true;
                            }

                            if (String.IsNullOrEmpty(sFlag_DoAutoGenerate))
                            {
                                flag_DoAutoGenerate = false;
                            }
                            else
                            {
                                // Accepts only "True" or "False" in any case; any other text
                                // throws and fails the whole import.
                                flag_DoAutoGenerate = bool.Parse(sFlag_DoAutoGenerate);
                            }
                            
                            //Auto Generate only if Flag is true
                            if (flag_DoAutoGenerate)
                            {
                                if (flag_DisplayState)
                                {
                                    Flag_AutogenerateSeries = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                //Generate Auto Generate XML, only if Flag_AutogenerateSeries is true
                //Auto Generate XML contains two Sections, where Next in Series will be auto gernerated
                //IS Import Gate Number is blank
                //2. Serial Number, (Equipment Based/Currently Assigned Tool Based) is Blank
                if (Flag_AutogenerateSeries)
                {
                    //Get the Count of Records to be processed from Excel file
                    ALMSOfficeProcessorWS objProcessMsOffice = new ALMSOfficeProcessorWS();
                    // Each web service client takes its URL from configuration by service name
                    // rather than from the generated proxy default.
                    objProcessMsOffice.Url = ALCommon.GetWebServiceURL("ALMSOfficeProcessorWS");
                    //Call the GetExcelRecordCount method of ALMSOfficeProcessorWS webservice
                    sReturnOut = objProcessMsOffice.GetExcelRecordCountForFacetSeries(sFacetSeriesConfigAndListDataXML, ref sAutoGenerateAndListCollectionXML);
                    // A non-empty return from the service is error text, and it is wrapped under
                    // ERR_FS_IMPORT_AUTOGENERATEFAILED.
                    if (!String.IsNullOrEmpty(sReturnOut))
                    {
                        //Wrapup all errors and return same to calling procedure
                        ALEngineErrorObj.AppendError("ERR_FS_IMPORT_AUTOGENERATEFAILED", this.GetType().ToString(), "ImportExcelForFacetSeries", null, sReturnOut);
                        return ALEngineErrorObj.ErrorCollectionXML;
                    }
                }

                //AL-1111-001
                //Iterate through the columns to auto generate the Series required
                if (sReturnOut == null)
                {
                    // Stays empty when no column needs auto generation, so the import is then sent
                    // with no generated values.
                    if (!string.IsNullOrEmpty(sAutoGenerateAndListCollectionXML))
                    {
                        XmlDocument objXmlDocument = new XmlDocument();
                        XmlNode objGeneratedXMLNode;
                        XmlNodeList objGeneratedXMLNodeList;
                        objXmlDocument.LoadXml(sAutoGenerateAndListCollectionXML);
                        objGeneratedXMLNode = objXmlDocument.SelectSingleNode("COLUMNS");
                        objGeneratedXMLNodeList = objGeneratedXMLNode.SelectNodes("COLUMN");

                        for (int count = 0; count < objGeneratedXMLNodeList.Count; count++)
                        {

                            // Each COLUMN carries the number of rows that need a new ID; for
                            // example InnerText "3" draws three IDs from that series.
                            iRecordsToProcess = Convert.ToInt32(objGeneratedXMLNodeList[count].InnerText);
                            // Throws if a COLUMN has no SeriesID attribute.
                            sSeriesID = objGeneratedXMLNodeList[count].Attributes["SeriesID"].Value;

                            sSeriesValueCollection = "";
                            // One ID is drawn per row, so each draw advances the series even if
                            // the later import fails.
                            for (int SeriesCount = 0; SeriesCount < iRecordsToProcess; SeriesCount++)
                            {
                                //Functions to Get Next in Series
                                objIE.GetNextIDInSeriesByID(sSeriesID, out sNextIDInSeries);

                                //Add the new value into next series of single xml
                                sSeriesValueCollection = sSeriesValueCollection + sNextIDInSeries + "$AL$";
                            }
                            // Removes the trailing "$AL$" separator of four characters, so
                            // "A1$AL$A2$AL$" becomes "A1$AL$A2". With a count of zero the
                            // collection stays empty and is left as it is.
                            if (sSeriesValueCollection.Length > 0)
                            {
                                sSeriesValueCollection = sSeriesValueCollection.Substring(0,(sSeriesValueCollection.Length - 4));
                            }
                            // The generated IDs replace the row count in the same COLUMN, so the
                            // XML sent on now holds values instead of counts.
                            objGeneratedXMLNodeList[count].InnerText = sSeriesValueCollection;
                        }
                        sAutoGenerateAndListCollectionXML = objXmlDocument.OuterXml;
                    }
                }

                //Proceed with FacetSeries Import operation
                ALMSOfficeProcessorWS objProcessMsOfficeFile = new ALMSOfficeProcessorWS();
                objProcessMsOfficeFile.Url = ALCommon.GetWebServiceURL("ALMSOfficeProcessorWS");

                //Call the ImportForFacetSeries WEBSERVICE
                xml_FileCollection = null; //No Attachments currently
                // Sends both the config with the added paths and the generated ID XML;
                // xml_FileCollection is cleared first because no attachments go with the request.
                sReturnOut = objProcessMsOfficeFile.ImportExcelForFacetSeries(sFacetSeriesConfigAndListDataXML, sAutoGenerateAndListCollectionXML, ref xml_FileCollection);

                if (!String.IsNullOrEmpty(sReturnOut))
                {
                     //Wrapup all errors and return same to calling procedure
                    ALEngineErrorObj.AppendError("ERR_FS_IMPORTFAILED", this.GetType().ToString(), "ImportExcelForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                
            }
            catch (Exception e)//General Catch()
            {
                // Any exception in the steps above, including XML parse errors and failed file
                // moves, is turned into error XML instead of propagating.
                ALEngineErrorObj.AppendError("ERR_FS_IMPORTFAILED", this.GetType().ToString(), "ImportExcelForFacetSeries", e, null);
                sReturnOut = ALEngineErrorObj.ErrorCollectionXML;
            }

            // Null means success; otherwise it holds error XML.
            return sReturnOut;
        }


        //Generate empty Template for Importing the FacetSeries in the form of an XLS file
        public string GenerateImportExcelTemplateForFacetSeries(string FacetSeriesConfigXML, out string FileCollectionXML)
        {
            //Local Variables
            string sFacetSeriesConfigXML = null;
            string sInnerXML_MSOfficeProcessorNetworkPath = null;
            string sInnerXML_FacetSeriesForm = null;
            string sInnerXML_SectionOrder = null;
            string sInnerXML_ColumnOrder = null;
            string sInnerXML_FieldOrder = null;
            string sUniqueID = null;
            string sPath = null;

            //Local Variables with Access Levels
            string sServerLocalFilePath = null;
            string sServerNetworkFilePath = null;
            string sServerLocalFilePath_Config = null;
            string sTargetNetworkPath_Config = null;

            string sXPath_Search = null;

            //XML
            XPathDocument objXPathDoc = null;
            XPathNavigator objFacetSeriesFormXMLNavigator = null;
            XPathNodeIterator objConfigXMLNodeIterator = null;

            //Flags
            bool flag_UseAllColumnsForImportExport = false;

            //Output
            string sReturnOut = null;
            // Set to null first so callers see no file collection when the method returns early
            // with an error.
            FileCollectionXML = null;

            //For Naming Hierarchy

            //WebService Call
            ALMSOfficeProcessorWS objProcessMsOffice = null;
            ALTMSWS objTMS = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objALServiceHeader = null;
            string sFileResult = null;

            try
            {
                //Check for Facetseries Config
                if (String.IsNullOrEmpty(FacetSeriesConfigXML))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_LISTDATAXMLNOTNULL", this.GetType().ToString(), "GenerateImportExcelTemplateForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }


                //Get Key Value in XML
                sFacetSeriesConfigXML = FacetSeriesConfigXML;
                // The unique ID names both the working folder and the temporary config file.
                sUniqueID = ALCommon.GetInnerValue(ref sFacetSeriesConfigXML, "<FACETSERIESUNIQUEID>", "</FACETSERIESUNIQUEID>");
                if (String.IsNullOrEmpty(sUniqueID))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_UNIQUEIDNOTFOUND", this.GetType().ToString(), "GenerateImportExcelTemplateForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Create File Paths for MSOfficeProcessor
                sReturnOut = getMSOfficeProcessorFolderPath(sUniqueID, out sServerLocalFilePath, out sServerNetworkFilePath);
                if ((String.IsNullOrEmpty(sServerLocalFilePath)) || (String.IsNullOrEmpty(sServerNetworkFilePath)))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_MSOFFICEPROCESSORPATHNOTGENERATE", this.GetType().ToString(), "GenerateImportExcelTemplateForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Handle Single File Tags
                //Excel Filename
                sInnerXML_MSOfficeProcessorNetworkPath = ALCommon.GetInnerValue(ref sFacetSeriesConfigXML, "<EXCELFILENAME>", "</EXCELFILENAME>");

                //Get Key Value in XML
                //Complete File Name for Excel
                sPath = CombineWithinFolder(sServerNetworkFilePath, sInnerXML_MSOfficeProcessorNetworkPath);

                //Delete File, Perform a clean up
                if (System.IO.File.Exists(sPath))
                {
                    // Removes a workbook left from an earlier run, so the service writes a fresh
                    // template.
                    System.IO.File.Delete(sPath);
                }

                //Create File Path node for Web Services, this will be passed to ALMSOfficeProcessor.GenerateExcelForFacetSeries to generate the XLS file
                sInnerXML_MSOfficeProcessorNetworkPath = "<EXCELCOMPLETEFILEPATH>" + sPath + "</EXCELCOMPLETEFILEPATH>";

                // Both path nodes go before the closing config tag, inside the config element the
                // service reads.
                sFacetSeriesConfigXML = ALCommon.InsertBefore(ref sFacetSeriesConfigXML, "</FACETSERIESCONFIGFOREXCEL>", ref sInnerXML_MSOfficeProcessorNetworkPath);

                //Add the Field MSOFFICEPROCESSORNETWORKPATH for downloading link
                sInnerXML_MSOfficeProcessorNetworkPath = "<MSOFFICEPROCESSORNETWORKPATH>" + sServerNetworkFilePath + "</MSOFFICEPROCESSORNETWORKPATH>";
                sFacetSeriesConfigXML = ALCommon.InsertBefore(ref sFacetSeriesConfigXML, "</FACETSERIESCONFIGFOREXCEL>", ref sInnerXML_MSOfficeProcessorNetworkPath);


                //Begin:Create Temporary XML File with Section, Column & Field Order
                sInnerXML_FacetSeriesForm = ALCommon.GetInnerValue(ref sFacetSeriesConfigXML, "<FACETSERIESFORMXML>", "</FACETSERIESFORMXML>");
                sInnerXML_SectionOrder = ALCommon.GetInnerValue(ref sFacetSeriesConfigXML, "<SECTIONORDER>", "</SECTIONORDER>");
                sInnerXML_ColumnOrder = ALCommon.GetInnerValue(ref sFacetSeriesConfigXML, "<COLUMNORDER>", "</COLUMNORDER>");
                sInnerXML_FieldOrder = ALCommon.GetInnerValue(ref sFacetSeriesConfigXML, "<FIELDORDER>", "</FIELDORDER>");

                // The form XML, together with the section, column and field order, picks the one
                // field whose list layout defines the template columns.
                objXPathDoc = new XPathDocument(new StringReader(sInnerXML_FacetSeriesForm));
                objFacetSeriesFormXMLNavigator = objXPathDoc.CreateNavigator();
                objFacetSeriesFormXMLNavigator = objFacetSeriesFormXMLNavigator.SelectSingleNode("Form");
                //Exit since facet series form xml not found
                if (objFacetSeriesFormXMLNavigator == null)
                {
                    ALEngineErrorObj.AppendError("ERR_FS_EXPORTTOEXCELTEMPLATEFORMNULL", this.GetType().ToString(), "GenerateImportExcelTemplateForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                // The order values are placed straight into the XPath; a quote inside one breaks
                // the query and the exception is caught below.
                sXPath_Search = "Section [@Order='" + sInnerXML_SectionOrder + "'] / Column [@Order='" + sInnerXML_ColumnOrder + "'] / Field [@Order='" + sInnerXML_FieldOrder + "']";
                objFacetSeriesFormXMLNavigator = objFacetSeriesFormXMLNavigator.SelectSingleNode(sXPath_Search);
                //Exit since facet series field not found
                if (objFacetSeriesFormXMLNavigator == null)
                {
                    ALEngineErrorObj.AppendError("ERR_FS_EXPORTTOEXCELTEMPLATEFORMNULL", this.GetType().ToString(), "GenerateImportExcelTemplateForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Use '_ALL' Columns for Import Export
                flag_UseAllColumnsForImportExport = bool.Parse(objFacetSeriesFormXMLNavigator.GetAttribute("UseAllColumnsForImportExport", ""));

                //Fetch the Columns for Import Export
                //1. for _ALL 
                objFacetSeriesFormXMLNavigator = objFacetSeriesFormXMLNavigator.SelectSingleNode("Configuration/DisplayLayout/List");
                // If the field has no Configuration/DisplayLayout/List node, the navigator is null
                // here and this throws.
                string sListTargetObjectName = objFacetSeriesFormXMLNavigator.GetAttribute("TARGETOBJECTNAME", "");
                string sListPrimaryKeyName = objFacetSeriesFormXMLNavigator.GetAttribute("TARGETOBJECTPRIMARYKEY", "");

                // With the flag set every column is exported; otherwise only columns whose
                // DisplayState is "YES" in any case.
                if (flag_UseAllColumnsForImportExport)
                {
                    objConfigXMLNodeIterator = objFacetSeriesFormXMLNavigator.Select("DisplayColumns/TargetObject/Column");
                }
                else
                {
                    // translate upper-cases DisplayState because XPath 1.0 has no case-insensitive
                    // comparison.
                    objConfigXMLNodeIterator = objFacetSeriesFormXMLNavigator.Select("DisplayColumns/TargetObject/Column [translate(@DisplayState,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ') = 'YES']");
                }

                //Generate Named Hierarchies if any
                string sNHHierarchyId = null;
                string sSpecSource = null;

                // The hierarchy service client is built only when at least one column is selected.
                if (objConfigXMLNodeIterator.Count > 0)
                {
                    //Initialise WS
                    objALServiceHeader = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                    objALServiceHeader.UserID = UserID;
                    objALServiceHeader.Language = Language;
                    objALServiceHeader.SessionID = SessionID;
                    objALServiceHeader.TenantName = TenantName;
                    //Instantiate Object for ALTMSWS WebService
                    objTMS = new ALTMSWS();
                    objTMS.Url = ALCommon.GetWebServiceURL("ALTMSWS");
                    objTMS.ALServiceHeaderValue = objALServiceHeader;

                    while (objConfigXMLNodeIterator.MoveNext())
                    {
                        sNHHierarchyId = objConfigXMLNodeIterator.Current.GetAttribute("NAMEDHIERARCHYID", "");
                        if (!String.IsNullOrEmpty(sNHHierarchyId))
                        {
                            // sSpecSource is not cleared between columns, so a call that leaves it
                            // unchanged writes the previous hierarchy under this ID's file name.
                            objTMS.getNamedHierarchyValues(sNHHierarchyId, false, ref sSpecSource);
                            if (!String.IsNullOrEmpty(sSpecSource))
                            {
                                // Hierarchy files go to the local folder and are named after their
                                // hierarchy ID, so repeated IDs overwrite the same file.
                                sFileResult = CombineWithinFolder(sServerLocalFilePath, sNHHierarchyId + "_NHHierarchy.xml");
                                System.IO.File.WriteAllText(sFileResult, sSpecSource);
                            }
                        }
                    }
                }


                //Create XML with Complete path for Config XML and Data Xml, Pass this to the web service method, instead of XML string, whihc holds all Subsystem-LibId Combinations
                sServerLocalFilePath_Config = sServerLocalFilePath + @"\" + sUniqueID + "_Config.xml";
                // The config goes to a file, and the service gets its network path, not the XML
                // string.
                System.IO.File.WriteAllText(sServerLocalFilePath_Config, sFacetSeriesConfigXML); //write the statistics to the corresponding file


                //Create XML with Network Path, used for MSOfficeProcessor->FACETSERIEMAPGEN function
                sTargetNetworkPath_Config = sServerNetworkFilePath + @"\" + sUniqueID + "_Config.xml";

                //Call the web service method, with  source location of complete config file
                objProcessMsOffice = new ALMSOfficeProcessorWS();
                objProcessMsOffice.Url = ALCommon.GetWebServiceURL("ALMSOfficeProcessorWS");

                // The network path points at the same file written just above through the local
                // path.
                sReturnOut = objProcessMsOffice.GenerateImportExcelTemplateForFacetSeries(sTargetNetworkPath_Config, ref FileCollectionXML);

                //Clean Up the Temp Config file
                System.IO.File.Delete(sServerLocalFilePath_Config);


            }
            catch (Exception e)//General Catch()
            {
                ALEngineErrorObj.AppendError("ERR_FS_EXPORTTOEXCELFAILED", this.GetType().ToString(), "GenerateImportExcelTemplateForFacetSeries", e, null);
                sReturnOut = ALEngineErrorObj.ErrorCollectionXML;
            }

            return sReturnOut;
        }


        //Generate an Excel XLS file with existing FacetSeries Data
        public string GenerateExcelForFacetSeries(string FacetSeriesConfigAndListDataXML, string FacetSeriesResultantDataXML, out string FileCollectionXML)
        {
            //Local Variables
            string sFacetSeriesConfigAndListDataXML = null;
            string sInnerXmlResult = null;
            string sUniqueID = null;
            string sPath = null;

            //Local Variables with Access Levels
            string sServerLocalFilePath = null;
            string sServerNetworkFilePath = null;
            string sServerLocalFilePath_Config = null;
            string sServerLocalFilePath_Data = null;
            string sTargetNetworkPath_Config = null;
            string sTargetNetworkPath_Data = null;

            string sFlagUseAllCOlumns = null;

            //XML
            XPathDocument objXPathDoc = null;
            XPathNavigator objFacetSeriesXMLNavigator = null;
            XPathNodeIterator objConfigXMLNodeIterator = null;

            //Naming Hierarchy
            //WebService Call
            ALMSOfficeProcessorWS objProcessMsOffice = null;
            ALTMSWS objTMS = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objALServiceHeader = null;
            string sFileResult = null;

            //Output
            string sReturnOut = null;
            // Cleared early so no stale collection is returned on the validation exits.
            FileCollectionXML = null;

            try
            {
                //Check for Facetseries Config and Data XML, this is mandatory to Export in XLS format
                if (String.IsNullOrEmpty(FacetSeriesConfigAndListDataXML))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_LISTDATAXMLNOTNULL", this.GetType().ToString(), "GenerateExcelForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                //Check for Facetseries Data
                if (String.IsNullOrEmpty(FacetSeriesResultantDataXML))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_RESULTANTDATAXMLNOTNULL", this.GetType().ToString(), "GenerateExcelForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }


                //Get Key Value in XML
                sFacetSeriesConfigAndListDataXML = FacetSeriesConfigAndListDataXML;
                // The unique ID separates this export's working folder, config file and data file
                // from other exports.
                sUniqueID = ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<FACETSERIESUNIQUEID>", "</FACETSERIESUNIQUEID>");
                if (String.IsNullOrEmpty(sUniqueID))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_UNIQUEIDNOTFOUND", this.GetType().ToString(), "GenerateExcelForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Create File Paths for MSOfficeProcessor
                sReturnOut = getMSOfficeProcessorFolderPath(sUniqueID, out sServerLocalFilePath, out sServerNetworkFilePath);

                if ((String.IsNullOrEmpty(sServerLocalFilePath)) || (String.IsNullOrEmpty(sServerNetworkFilePath)))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_MSOFFICEPROCESSORPATHNOTGENERATE", this.GetType().ToString(), "GenerateExcelForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Handle Single File Tags
                //Progress Status Filename
                sPath = ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<PROGRESSSTATUSFILENAME>", "</PROGRESSSTATUSFILENAME>");

                //Complete File Name for Progress Status
                sPath = CombineWithinFolder(sServerNetworkFilePath, sPath);

                //Delete File, Perform a clean up
                if (System.IO.File.Exists(sPath))
                {
                    // A status file from an earlier export would otherwise be read by the status
                    // poll as the state of this run.
                    System.IO.File.Delete(sPath);
                }

                //Create Status File Path node for Web Services
                sInnerXmlResult = "<STATUSCOMPLETEFILEPATH>" + sPath + "</STATUSCOMPLETEFILEPATH>";
                //AL-1117
                sFacetSeriesConfigAndListDataXML = ALCommon.InsertBefore(ref sFacetSeriesConfigAndListDataXML, "</FACETSERIESCONFIGFOREXCEL>", ref sInnerXmlResult);

                //Set the Progress Status to New
                sInnerXmlResult = "<PROGRESSSTATUSUSEDBYTHREAD><EXPORTSTATUS>NEW</EXPORTSTATUS></PROGRESSSTATUSUSEDBYTHREAD>";
                //AL-1047
                lock (typeof(FacetSeries))
                {
                    //write the statistics to the corresponding file
                    System.IO.File.WriteAllText(sPath, sInnerXmlResult);

                }

                //Excel Filename
                sPath = ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<EXCELFILENAME>", "</EXCELFILENAME>");

                //Complete File Name for Excel
                sPath = CombineWithinFolder(sServerNetworkFilePath, sPath);

                //Delete File, Perform a clean up
                if (System.IO.File.Exists(sPath))
                {
                    // Removes an old workbook of the same name so the service creates a new one.
                    System.IO.File.Delete(sPath);
                }

                //Create File Path node for Web Services, this will be passed to ALMSOfficeProcessor.GenerateExcelForFacetSeries to generate the XLS file
                sInnerXmlResult = "<EXCELCOMPLETEFILEPATH>" + sPath + "</EXCELCOMPLETEFILEPATH>";

                sFacetSeriesConfigAndListDataXML = ALCommon.InsertBefore(ref sFacetSeriesConfigAndListDataXML, "</FACETSERIESCONFIGFOREXCEL>", ref sInnerXmlResult);

                //Add the Field MSOFFICEPROCESSORNETWORKPATH for downloading link
                sInnerXmlResult = "<MSOFFICEPROCESSORNETWORKPATH>" + sServerNetworkFilePath + "</MSOFFICEPROCESSORNETWORKPATH>";
                sFacetSeriesConfigAndListDataXML = ALCommon.InsertBefore(ref sFacetSeriesConfigAndListDataXML, "</FACETSERIESCONFIGFOREXCEL>", ref sInnerXmlResult);

                //Handle All Columns for Import Export
                //1. Init the variables
                string sXML_FacetSeriesLsitData = ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<FACETSERIESLISTDATAXML>", "</FACETSERIESLISTDATAXML>");

                objXPathDoc = new XPathDocument(new StringReader(sXML_FacetSeriesLsitData));
                objFacetSeriesXMLNavigator = objXPathDoc.CreateNavigator();
                // A missing List root leaves the navigator null; the check after the attributes
                // turns that into ERR_FS_TARGETINFOMISSING.
                objFacetSeriesXMLNavigator = objFacetSeriesXMLNavigator.SelectSingleNode("List");

                string sListTargetObjectName = null;
                string sListPrimaryKeyName = null;

                //Init the variables
                if (objFacetSeriesXMLNavigator != null)
                {
                    sListTargetObjectName = objFacetSeriesXMLNavigator.GetAttribute("TARGETOBJECTNAME", "");
                    sListPrimaryKeyName = objFacetSeriesXMLNavigator.GetAttribute("TARGETOBJECTPRIMARYKEY", "");
                }

                //Exit since target info is not found
                if (String.IsNullOrEmpty(sListTargetObjectName) || String.IsNullOrEmpty(sListPrimaryKeyName))
                {
                    // The target object name and primary key are both needed to build the column
                    // filters below.
                    ALEngineErrorObj.AppendError("ERR_FS_TARGETINFOMISSING", this.GetType().ToString(), "GenerateExcelForFacetSeries", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }


                //Fetch the Flag for AL-1163, for Generating columns based on '_ALL' or 'DisplayState' flag
                sFlagUseAllCOlumns = ALCommon.GetInnerValue(ref sFacetSeriesConfigAndListDataXML, "<FLAGUSEALLCOLUMNS>", "</FLAGUSEALLCOLUMNS>");
                // Case-insensitive, so "true" and "TRUE" both select every column of the target
                // object.
                if (String.Compare(sFlagUseAllCOlumns, "TRUE", true) == 0)
                {
                    objConfigXMLNodeIterator = objFacetSeriesXMLNavigator.Select("Header/Column [@NavigationPath='" + sListTargetObjectName + "']");
                }
                else
                {
                    // The primary key column is always exported, even when it is hidden, along
                    // with the displayed columns of the target object.
                    objConfigXMLNodeIterator = objFacetSeriesXMLNavigator.Select("Header/Column [(translate(@DisplayState, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ')='YES' or @Name='" + sListPrimaryKeyName + "') and @NavigationPath='" + sListTargetObjectName + "']");
                }


                //Generate Named Hierarchies if any
                string sNHHierarchyId = null;
                string sSpecSource = null;

                if (objConfigXMLNodeIterator.Count > 0)
                {
                    //Initialise WS
                    objALServiceHeader = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                    objALServiceHeader.UserID = UserID;
                    objALServiceHeader.Language = Language;
                    objALServiceHeader.SessionID = SessionID;
                    objALServiceHeader.TenantName = TenantName;
                    //Instantiate Object for ALTMSWS WebService
                    objTMS = new ALTMSWS();
                    objTMS.Url = ALCommon.GetWebServiceURL("ALTMSWS");
                    objTMS.ALServiceHeaderValue = objALServiceHeader;

                    while (objConfigXMLNodeIterator.MoveNext())
                    {
                        sNHHierarchyId = objConfigXMLNodeIterator.Current.GetAttribute("NAMEDHIERARCHYID", "");
                        if (!String.IsNullOrEmpty(sNHHierarchyId))
                        {
                            // sSpecSource keeps its value across columns; a column whose call
                            // leaves it unchanged can write the previous hierarchy under its own
                            // ID.
                            objTMS.getNamedHierarchyValues(sNHHierarchyId, false, ref sSpecSource);
                            if (!String.IsNullOrEmpty(sSpecSource))
                            {
                                sFileResult = CombineWithinFolder(sServerLocalFilePath, sNHHierarchyId + "_NHHierarchy.xml");
                                System.IO.File.WriteAllText(sFileResult, sSpecSource);
                            }
                        }
                    }
                }


                //Create XML with Complete path for Config XML and Data Xml, Pass this to the web service method, instead of XML string, whihc holds all Subsystem-LibId Combinations
                sServerLocalFilePath_Config = sServerLocalFilePath + @"\" + sUniqueID + "_Config.xml";
                // Config and data are passed to the service as files named from the unique ID; the
                // network paths below point at the same files.
                System.IO.File.WriteAllText(sServerLocalFilePath_Config, sFacetSeriesConfigAndListDataXML); //write the statistics to the corresponding file

                sServerLocalFilePath_Data = sServerLocalFilePath + @"\" + sUniqueID + "_Data.xml";
                System.IO.File.WriteAllText(sServerLocalFilePath_Data, FacetSeriesResultantDataXML); //write the statistics to the corresponding file

                //Create XML with Network Path, used for MSOfficeProcessor->FACETSERIEMAPGEN function
                sTargetNetworkPath_Config = sServerNetworkFilePath + @"\" + sUniqueID + "_Config.xml";
                sTargetNetworkPath_Data = sServerNetworkFilePath + @"\" + sUniqueID + "_Data.xml";

                //Call the web service method, with  source location of complete config file
                objProcessMsOffice = new ALMSOfficeProcessorWS();
                objProcessMsOffice.Url = ALCommon.GetWebServiceURL("ALMSOfficeProcessorWS");

               // The service reads both files through the network paths built from the same folder
               // and names.
               sReturnOut = objProcessMsOffice.GenerateExcelForFacetSeries(sTargetNetworkPath_Config, sTargetNetworkPath_Data, out FileCollectionXML);

                //Clean Up the Config file
                if (System.IO.File.Exists(sServerLocalFilePath_Config))
                {
                    // Reached only when the service call does not throw; the existence checks keep
                    // the clean-up from failing when the service has already removed the files.
                    System.IO.File.Delete(sServerLocalFilePath_Config);
                }

                //Clean Up the Data file
                if (System.IO.File.Exists(sServerLocalFilePath_Data))
                {
                    System.IO.File.Delete(sServerLocalFilePath_Data);
                }
            }
            catch (Exception e)//General Catch()
            {
                ALEngineErrorObj.AppendError("ERR_FS_EXPORTTOEXCELFAILED", this.GetType().ToString(), "GenerateExcelForFacetSeries", e, null);
                sReturnOut = ALEngineErrorObj.ErrorCollectionXML;
            }

            return sReturnOut;
        }


        //Get the STATUS log for the FacetSeries Generation (Export Excel) Thread
        public string GetStatusLogForFacetSeriesExcelGeneration(string FacetSeriesStatusConfigXML, out string ExcelGenerationStatusLogXML)
        {
            string sInnerXML_ExcelGenerationStatusFileCompletePath = null;
            string sUniqueID = null;

            //Log variables
            string sServerLocalFilePath = null;
            string sServerNetworkFilePath = null;

            //Output
            string sReturnOut = null;
            ExcelGenerationStatusLogXML = null;


            try
            {
                // When the ID is missing, the folder helper receives null and throws on ToString,
                // which the catch reports.
                sUniqueID = ALCommon.GetInnerValue(ref FacetSeriesStatusConfigXML, "<FACETSERIESUNIQUEID>", "</FACETSERIESUNIQUEID>");

                //Create File Paths for MSOfficeProcessor
                sReturnOut = getMSOfficeProcessorFolderPath(sUniqueID, out sServerLocalFilePath, out sServerNetworkFilePath);

                if ((String.IsNullOrEmpty(sServerLocalFilePath)) || (String.IsNullOrEmpty(sServerNetworkFilePath)))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_MSOFFICEPROCESSORPATHNOTGENERATE", this.GetType().ToString(), "GetStatusLogForFacetSeriesExcelGeneration", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                //Get the Path for Log File
                sInnerXML_ExcelGenerationStatusFileCompletePath = CombineWithinFolder(sServerNetworkFilePath, ALCommon.GetInnerValue(ref FacetSeriesStatusConfigXML, "<PROGRESSSTATUSFILENAME>", "</PROGRESSSTATUSFILENAME>"));


                // When no status file exists yet, the method returns null with a null log, the
                // same as success.
                if (File.Exists(sInnerXML_ExcelGenerationStatusFileCompletePath))
                {
                    // Shares the type-wide lock with the status writers in this class, so a read
                    // never sees a partly written status file from this process.
                    lock (typeof(FacetSeries))
                    {
                        //Get the XML from Log File
                        ExcelGenerationStatusLogXML = System.IO.File.ReadAllText(sInnerXML_ExcelGenerationStatusFileCompletePath);
                    }
                }
            }
            catch (Exception e)//General Catch()
            {
                ALEngineErrorObj.AppendError("ERR_FS_GETEXCELSTATUSFAILED", this.GetType().ToString(), "GetStatusLogForFacetSeriesExcelGeneration", e, null);
                sReturnOut = ALEngineErrorObj.ErrorCollectionXML;
            }

            return sReturnOut;
        }


        //SetStatus for the FacetSeries Generation (Export Excel) Thread
        public string SetStatusLogForFacetSeriesExcelGeneration(string FacetSeriesStatusConfigXML)
        {
            //Local Variables
            string sInnerXML_ExcelGenerationStatusFileCompletePath = null;
            string sInnerXML_ExcelGenerationStatus = null;
            string sUniqueID = null;
            string sXML_ExcelGenerationStatus = null;

            //Output
            string sReturnOut = null;

            //Log variables
            string sServerLocalFilePath = null;
            string sServerNetworkFilePath = null;


            try
            {
                sUniqueID = ALCommon.GetInnerValue(ref FacetSeriesStatusConfigXML, "<FACETSERIESUNIQUEID>", "</FACETSERIESUNIQUEID>");

                //Create File Paths for MSOfficeProcessor
                sReturnOut = getMSOfficeProcessorFolderPath(sUniqueID, out sServerLocalFilePath, out sServerNetworkFilePath);

                if ((String.IsNullOrEmpty(sServerLocalFilePath)) || (String.IsNullOrEmpty(sServerNetworkFilePath)))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_MSOFFICEPROCESSORPATHNOTGENERATE", this.GetType().ToString(), "SetStatusLogForFacetSeriesExcelGeneration", null, sReturnOut);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }


                //Get the Path for Log File
                sInnerXML_ExcelGenerationStatusFileCompletePath = CombineWithinFolder(sServerNetworkFilePath, ALCommon.GetInnerValue(ref FacetSeriesStatusConfigXML, "<PROGRESSSTATUSFILENAME>", "</PROGRESSSTATUSFILENAME>"));


                if (File.Exists(sInnerXML_ExcelGenerationStatusFileCompletePath))
                {
                    //Set Current Status
                    sInnerXML_ExcelGenerationStatus = ALCommon.GetInnerValue(ref FacetSeriesStatusConfigXML, "<FACETSERIESEXPORTSTATUS>", "</FACETSERIESEXPORTSTATUS>");

                    // The status value goes into the XML unescaped, in the same shape as the NEW
                    // status written when a run starts.
                    sXML_ExcelGenerationStatus = "<PROGRESSSTATUSUSEDBYTHREAD>" + "<EXPORTSTATUS>" + sInnerXML_ExcelGenerationStatus + "</EXPORTSTATUS>" + "</PROGRESSSTATUSUSEDBYTHREAD>";

                    // Serialises with the other status reads and writes in this process so none of
                    // them overlap on the same file.
                    lock (typeof(FacetSeries))
                    {
                        System.IO.File.WriteAllText(sInnerXML_ExcelGenerationStatusFileCompletePath, sXML_ExcelGenerationStatus);
                    }

                }
            }
            catch (Exception e)//General Catch()
            {
                ALEngineErrorObj.AppendError("ERR_FS_SETEXCELSTATUSFAILED", this.GetType().ToString(), "SetStatusLogForFacetSeriesExcelGeneration", e, null);
                sReturnOut = ALEngineErrorObj.ErrorCollectionXML;
            }

            return sReturnOut;
        }


        //Generate and return MSOfficeProcessor Folder Path
        //This function is shared by ImportExcelForFacetSeries, GenerateExcelForFacetSeries, GenerateImportExcelTemplateForFacetSeries
        public string getMSOfficeProcessorFolderPath(string PassedUniqueID, out string MSOfficeProcessorLocalPath, out string MSOfficeProcessorNetworkPath)
        {
            //Local Variables
            MediaRequestRouter objMediaRouter = null;

            //Local FacetSeries Instantiations and Declarations
            string sKeyToSearchIn_XmlDoc = null;
            string sServerLocalFilePath = null;
            string sServerNetworkFilePath = null;
            string sReturnOut = null;

            //Output
            MSOfficeProcessorLocalPath = null;
            MSOfficeProcessorNetworkPath = null;

            //Get Complete MSOfficeProcessor Local and Netork Path from C&F, using MediaRequestRouter.GetNetworkPath
            objMediaRouter = new MediaRequestRouter(TenantName, Convert.ToString(UserID), Convert.ToString(SessionID), Language, "WELBEZASYSTEM");

            sKeyToSearchIn_XmlDoc = "MSOFFICEPROCESSOR";
            // Returns error text on failure; the network path comes out before the local path, the
            // reverse of this method's out order.
            sReturnOut = objMediaRouter.GetNetworkPath(sKeyToSearchIn_XmlDoc, out sServerNetworkFilePath, out sServerLocalFilePath);
            if (!String.IsNullOrEmpty(sReturnOut))
            {
                ALEngineErrorObj.AppendError("ERR_FS_MSOFFICEPROCESSORPATHNOTGENERATE", this.GetType().ToString(), "getMSOfficeProcessorFolderPath", null, sReturnOut);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            if ((String.IsNullOrEmpty(sServerLocalFilePath)) || (String.IsNullOrEmpty(sServerNetworkFilePath)))
            {
                ALEngineErrorObj.AppendError("ERR_FS_MSOFFICEPROCESSORPATHNOTGENERATE", this.GetType().ToString(), "getMSOfficeProcessorFolderPath", null, sReturnOut);
                return ALEngineErrorObj.ErrorCollectionXML;
            }

            //Generate All folders 

            //Local FacetSeries Instantiations and Declarations
            MSOfficeProcessorLocalPath = CombineWithinFolder(sServerLocalFilePath + @"\MSOfficeProcessor\" + TenantName, PassedUniqueID.ToString());
            if (!Directory.Exists(MSOfficeProcessorLocalPath))
            {
                // CreateDirectory also creates the missing parent folders.
                Directory.CreateDirectory(MSOfficeProcessorLocalPath);
            }

            //Network FacetSeries Instantiations and Declarations
            MSOfficeProcessorNetworkPath = CombineWithinFolder(sServerNetworkFilePath + @"\MSOfficeProcessor\" + TenantName, PassedUniqueID.ToString());
            if (!Directory.Exists(MSOfficeProcessorNetworkPath))
            {
                Directory.CreateDirectory(MSOfficeProcessorNetworkPath);
            }

            return sReturnOut;
        }

        //Join a folder and a relative name, making sure the result resolves inside that folder
        private static string CombineWithinFolder(string BaseFolder, string RelativeName)
        {
            string sCombined = BaseFolder + @"\" + RelativeName;
            // The trailing separator stops a sibling such as "C:\work2" from passing as being
            // inside "C:\work".
            string sBaseFull = Path.GetFullPath(BaseFolder).TrimEnd('\\', '/') + @"\";
            string sCombinedFull = Path.GetFullPath(sCombined);
            // Windows paths are compared ignoring case.
            if (!sCombinedFull.StartsWith(sBaseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The name '" + RelativeName + "' does not resolve inside the working folder.");
            }
            return sCombined;
        }
    }
}
