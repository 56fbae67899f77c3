/*
 * Builds the SpreadsheetML stylesheet for report workbooks and creates, rebuilds or updates report
 * schedules through the platform's search and operation-queue services. CreateStylesheet is static
 * and keeps no state: it returns five cell formats, and their positions are the style indexes that
 * cells refer to. The schedule methods do not use locals for ErrorXML, ReturnErrorXML, the error
 * collector, the queue, the operation or the interface object; these are instance members, so each
 * call overwrites what the last one left. On failure the public methods return the error
 * collection XML; on success they return ErrorXML, which is null at that point.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Welbeza.Services.Engines.InfrastructureEngine;
using Welbeza.Framework;
using Welbeza.Diagnostic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Welbeza.Services.Engines.ReportEngine
{
    public partial class Report_Engine : ALBaseEngine
    {
        #region CreateStylesheet

        // Create the Stylesheet. 
        private static Stylesheet CreateStylesheet(CultureInfo CultureInfoObj)
        {
            // Declare all varibles
            Stylesheet stylesheetObj = null;
            // Every part is built separately and appended to the stylesheet only at the end, so
            // the append order can follow the schema.
            Fonts fontsObj = null;
            DocumentFormat.OpenXml.Spreadsheet.Font fontObj = null;
            FontName fontNameObj = null;
            FontSize fontSizeObj = null;
            CellFormats cellFormatsObj = null;
            CellFormat cellFormatObj = null;
            Bold boldObj = null;
            CellStyles cellStylesObj = null;
            CellStyle cellStyleObj = null;
            Fills fillsObj = null;
            Fill fillObj = null;
            Borders bordersObj = null;
            DocumentFormat.OpenXml.Spreadsheet.Border borderObj = null;
            PatternFill patternFillObj = null;
            Alignment AlignmentObj = null;
            FontFamily fontFamilyObj = null;
            NumberingFormats numberingFormatsObj = null;
            NumberingFormat numberingFormatObj = null;
            String formatCode = null;


            stylesheetObj = new Stylesheet();

            // Calibri with Bold Font

            // Create the two fonts
            fontsObj = new Fonts();

            //--Font-0
            DocumentFormat.OpenXml.Spreadsheet.Font font0 = new DocumentFormat.OpenXml.Spreadsheet.Font();  // Default font
            FontFamily FontFamily0 = new FontFamily();
            FontFamily0.Val = 3;
            font0.Append(FontFamily0);

            // Default font
            fontNameObj = new FontName();
            // Font 0 is Calibri 11 with Bold on, and cell format 0 points at it.
            fontNameObj.Val = "Calibri";
            fontSizeObj = new FontSize();
            fontSizeObj.Val = 11;
            boldObj = new Bold();
            boldObj.Val = true;
            font0.Bold = boldObj;
            font0.FontName = fontNameObj;
            font0.FontSize = fontSizeObj;
            fontsObj.Append(font0);

            //--Font-1
            DocumentFormat.OpenXml.Spreadsheet.Font font1 = (DocumentFormat.OpenXml.Spreadsheet.Font)font0.CloneNode(true);  // Default font
            font1.Bold.Val = false;
            fontsObj.Append(font1);

            // Set the font count to restrict the sttributes to the OfFice Open XML standard
            fontsObj.Count = (System.UInt32)fontsObj.ChildElements.Count;

            //--Fill
            fillsObj = new Fills();
            // A single fill with no pattern. Every cell format below refers to it as FillId 0.
            fillObj = new Fill();
            patternFillObj = new PatternFill();
            patternFillObj.PatternType = PatternValues.None;
            fillObj.PatternFill = patternFillObj;

            //-Fils-None implies nothing
            fillsObj.Append(fillObj);

            // Each Count attribute is set from the children actually appended, so it cannot drift
            // from the list. Here it is 1.
            fillsObj.Count = UInt32Value.FromUInt32((uint)fillsObj.ChildElements.Count);

            //-- Border
            bordersObj = new Borders();
            // A single border whose sides are all empty elements. Every cell format refers to it
            // as BorderId 0.
            borderObj = new DocumentFormat.OpenXml.Spreadsheet.Border();
            borderObj.LeftBorder = new LeftBorder();
            borderObj.RightBorder = new RightBorder();
            borderObj.TopBorder = new TopBorder();
            borderObj.BottomBorder = new BottomBorder();
            borderObj.DiagonalBorder = new DiagonalBorder();
            bordersObj.Append(borderObj);

            bordersObj.Count = UInt32Value.FromUInt32((uint)bordersObj.ChildElements.Count);

            //-- Set Formatting
            numberingFormatsObj = new NumberingFormats();
            numberingFormatObj = new NumberingFormat();

            //-- Always Format as Text. The Real Data Type Processing is DOne by Excel Formatting
            numberingFormatObj.FormatCode = "";
            // Custom number format ids start at 164 because SpreadsheetML reserves 0 to 163 for
            // built-in formats. The ids 164 to 167 added here are the values the cell formats
            // below use in NumberFormatId.
            numberingFormatObj.NumberFormatId = 164;
            numberingFormatsObj.Append(numberingFormatObj);

            numberingFormatObj = new NumberingFormat();

            //-- Set Date Time Format
            numberingFormatObj.NumberFormatId = 165;
            numberingFormatObj.FormatCode = "dd/mm/yyyy hh:mm:ss";
            numberingFormatsObj.Append(numberingFormatObj);

            numberingFormatObj = new NumberingFormat();
            numberingFormatObj.NumberFormatId = 166;
            // Id 166 shows integers with no grouping and no decimals, so 12345.6 is displayed as
            // 12346.
            numberingFormatObj.FormatCode = "#0";
            numberingFormatsObj.Append(numberingFormatObj);

            //-- Set System Defaults for Number Digits and Grouping
            numberingFormatObj = new NumberingFormat();
            numberingFormatObj.NumberFormatId = 167;
            // The pattern starts with one decimal place and gets one more "0" for each digit the
            // culture wants beyond the first. For NumberDecimalDigits of 2, the loop runs once and
            // gives "#,##0.00". For 0 or 1, the loop does not run and one decimal place stays. A
            // null culture throws here.
            formatCode = "#,##0.0";
            for (int Index = 1; Index < CultureInfoObj.NumberFormat.NumberDecimalDigits; Index++)
            {
                formatCode = formatCode + "0";
            }
            numberingFormatObj.FormatCode = formatCode;
            numberingFormatsObj.Append(numberingFormatObj);
            //-- Numbering Format Attribute To
            numberingFormatsObj.Count = (System.UInt32)numberingFormatsObj.ChildElements.Count;

            // Create the CellFormats
            cellFormatsObj = new CellFormats();

            // Style for Type 'System.String'
            cellFormatObj = new CellFormat();
            // Cell format index 0 uses the text format, the bold font 0 and wrapping.
            cellFormatObj.NumberFormatId = 164; // Text Format
            cellFormatObj.FontId = 0;
            cellFormatObj.FillId = 0;
            cellFormatObj.BorderId = 0;

            //-- Wrap Text Issue Fix 2020-04-15
            AlignmentObj = new Alignment();
            // Wrapping lets long strings grow the row height instead of spilling into the cells
            // next to them.
            AlignmentObj.WrapText = true;
            cellFormatObj.Alignment = AlignmentObj;

            cellFormatObj.ApplyNumberFormat = true;
            cellFormatsObj.Append(cellFormatObj);

            // Style for Type 'System.String' with Bold Font
            cellFormatObj = new CellFormat();
            cellFormatObj.NumberFormatId = 164;
            // Cell format index 1 uses the same text format and wrapping but font 1, whose Bold is
            // off.
            cellFormatObj.FontId = 1;
            cellFormatObj.FillId = 0;
            cellFormatObj.BorderId = 0;

            //-- Wrap Text Issue Fix 2020-04-15
            AlignmentObj = new Alignment();
            AlignmentObj.WrapText = true;
            cellFormatObj.Alignment = AlignmentObj;

            cellFormatObj.ApplyNumberFormat = true;
            cellFormatsObj.Append(cellFormatObj);

            // Style for Type 'System.DateTime'
            cellFormatObj = new CellFormat();
            // Index 2 uses built-in format 22, the standard short date-and-time format, with font
            // 1.
            cellFormatObj.NumberFormatId = 22;
            cellFormatObj.FontId = 1;
            cellFormatObj.FillId = 0;
            cellFormatObj.BorderId = 0;
            cellFormatObj.ApplyNumberFormat = true;
            cellFormatsObj.Append(cellFormatObj);

            // Style for Type  'System.Int'
            cellFormatObj = new CellFormat();
            // Index 3 uses the whole-number format 166 with font 1.
            cellFormatObj.NumberFormatId = 166;
            cellFormatObj.FontId = 1;
            cellFormatObj.FillId = 0;
            cellFormatObj.BorderId = 0;
            cellFormatObj.ApplyNumberFormat = true;
            cellFormatsObj.Append(cellFormatObj);

            // Style for Type 'System.Decimal'
            cellFormatObj = new CellFormat();
            // Index 4 uses the culture-dependent grouped decimal format 167 with font 1.
            cellFormatObj.NumberFormatId = 167;
            cellFormatObj.FontId = 1;
            cellFormatObj.FillId = 0;
            cellFormatObj.BorderId = 0;
            cellFormatObj.ApplyNumberFormat = true;

            cellFormatsObj.Append(cellFormatObj);

            // Five cell formats in all. Their position in this list is the style index a cell must
            // use to get them.
            cellFormatsObj.Count = (System.UInt32)cellFormatsObj.ChildElements.Count;

            // Create the cellStyles
            cellStylesObj = new CellStyles();
            cellStyleObj = new CellStyle();
            // The one named cell style, the built-in Normal style (BuiltinId 0).
            cellStyleObj.Name = "Normal";
            cellStyleObj.FormatId = 0;
            cellStyleObj.BuiltinId = 0;
            cellStylesObj.Append(cellStyleObj);

            cellStylesObj.Count = (System.UInt32)cellStylesObj.ChildElements.Count;

            // SpreadsheetML fixes the order of stylesheet children: number formats, fonts, fills,
            // borders, cell formats, then cell styles. Appending them in any other order makes the
            // part invalid against the schema.
            stylesheetObj.Append(numberingFormatsObj);
            stylesheetObj.Append(fontsObj);
            stylesheetObj.Append(fillsObj);
            stylesheetObj.Append(bordersObj);
            stylesheetObj.Append(cellFormatsObj);
            stylesheetObj.Append(cellStylesObj);

            // Returns the Stylesheet
            return stylesheetObj;
        }

        #endregion

        #region Methods Entry Point to Welbeza For Access Autorized areas

        /// <summary>
        /// Looks up the stored filter XML of the schedule that owns the given instance. On success
        /// it places that XML in the ref parameter and returns ErrorXML from the search. If the
        /// search finds nothing, the ref parameter keeps whatever the caller passed in. If an
        /// exception is thrown, the ref parameter is set to null and the exception is not passed
        /// on.
        /// </summary>
        private string GetFilterPersonalizationXMLForScheduleInstance(string ReportSchedulerInstanceID, ref string FilterPersonalizationXML)
        {
            StringBuilder sessioninfoXMLTxt = null;
            StringBuilder SearchTxt = null;
            string SearchResultJSON = null;
            System.Xml.XPath.XPathDocument SearchResultDoc = null;
            System.Xml.XPath.XPathNavigator SearchResultNav = null;
            System.Xml.XPath.XPathNavigator PropNav = null;
            WelbezaSearch WelbezaSearchObj = null;

            try
            {
                // The search runs under this engine's user, language and tenant.
                WelbezaSearchObj = new WelbezaSearch(UserID, Language, TenantName);

                //*** Header
                sessioninfoXMLTxt = new StringBuilder(16);

                // The session header is put into the search request at placeholder {0}, after
                // TARGETENTITY.
                sessioninfoXMLTxt.AppendFormat("<SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'></SESSIONINFO>",
                    Language, TenantName, UserID, SessionID);

                //*** Prepare the Search Text With DynamicFilter  
                SearchTxt = new StringBuilder(16);
                // The search asks for schedule details that are related through
                // SCHEDULEDREPORT_INSTANCES to the instance id, compared without regard to case.
                // It selects only the schedule id and its filter XML. SecurityElement.Escape turns
                // <, >, &, quotes and apostrophes in the id into entities, so the id cannot break
                // the XML structure around it.
                SearchTxt.AppendFormat(@"<SEARCH>
	                                        <TARGETOBJECT>SCHEDULEDREPORTDETAILS</TARGETOBJECT>
	                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                        <TARGETENTITY>
		                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>SCHEDREPORTINSTANCEID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>		                                                        
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>SCHEDULEDREPORT_INSTANCES</RELATIONSHIPNAME>
                                                    </FILTER>                                            
                                                </FILTERLIST> 
                                                <SELECTLIST>
	                                                <EXPRESSION>
		                                                <FIELDNAME>SCHEDREPORTID</FIELDNAME>
		                                                <ALIAS>SCHEDREPORTID</ALIAS>
	                                                </EXPRESSION>	
                                                    <EXPRESSION>
		                                                <FIELDNAME>SCHEDULEREPORTFILTERXML</FIELDNAME>
		                                                <ALIAS>SCHEDULEREPORTFILTERXML</ALIAS>
	                                                </EXPRESSION>	
                                                </SELECTLIST>	                                                                                                                                                                             
                                            </TARGETENTITY>{0}
                                        </SEARCH>", sessioninfoXMLTxt.ToString(), System.Security.SecurityElement.Escape(ReportSchedulerInstanceID));


                // The result string is loaded as XML below, and ErrorXML gets the search's error
                // text.
                ErrorXML = WelbezaSearchObj.GetHierarchialData(SearchTxt.ToString(), ref SearchResultJSON);

                // The result is parsed only when the search reported no error; both null and empty
                // count as success.
                if (string.IsNullOrEmpty(ErrorXML))
                {
                    //-- Typecast
                    SearchResultDoc = new System.Xml.XPath.XPathDocument(new System.IO.StringReader(SearchResultJSON));

                    //-- Create Navigator
                    SearchResultNav = SearchResultDoc.CreateNavigator();

                    //- Evaluate Properties for XML Rowset
                    PropNav = SearchResultNav.SelectSingleNode(@"SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS/SCHEDULEREPORTFILTERXML");

                    // Only the first matching details row is used. A missing node or an empty
                    // filter leaves the ref parameter as it was.
                    if (PropNav != null && !string.IsNullOrEmpty(PropNav.InnerXml))
                    {
                        FilterPersonalizationXML = PropNav.InnerXml;
                    }
                }
            }
            catch (System.Exception)
            {
                // Every exception in parsing or searching ends up here: the output is cleared and
                // ErrorXML is returned as it stands.
                FilterPersonalizationXML = null;
            }

            // Returns the search's error text. The result is null or empty when the search
            // succeeded.
            return ErrorXML;
        }

        /// <summary>
        /// Creates a new schedule and its instances from the filter XML and the input data. It
        /// passes no schedule id and true as the final flag to SaveScheduleReportInstanceDetails.
        /// </summary>
        public string CreateReportSchedule(string FilterXML, string InputDataXML)
        {
            try
            {
                // All of the work is done by SaveScheduleReportInstanceDetails; this method only
                // turns its result into the engine's error format.
                ErrorXML = SaveScheduleReportInstanceDetails(null, FilterXML, InputDataXML, true);

                // Any non-null result counts as failure here, including an empty string. The
                // result goes into the error collection as inner detail.
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_CREATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                       this.GetType().ToString(), "CreateReportSchedule", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    return ReturnErrorXML;
                }
            }
            catch (Exception Ex)
            {
                // The exception is written to the tenant's error trace before it is added to the
                // collection. The caller receives the collection and does not see the exception.
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("REPORTENGINE_CREATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                       this.GetType().ToString(), "CreateReportSchedule", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }

            return ErrorXML;
        }

        /// <summary>
        /// Rebuilds an existing schedule. It marks the current instances as deleted and detaches
        /// the next-run links in a single queued execution, then creates the instances again from
        /// the new filter and input. If any step fails, the later steps are skipped and the error
        /// collection is returned.
        /// </summary>
        public string UpdateReportSchedule(string ScheduleReportID, string FilterXML, string InputDataXML)
        {
            string DefaultEmailRecipientsXML = null;
            String ReportSchedulerDataXML = null;
            StringBuilder DataXMLTxt = null;

            try
            {
                // Both out values come from the existing schedule. The first is used below as the
                // id list of instances to delete, and the second as the items to detach from
                // SCHRPT_NEXTRUN.
                ErrorXML = GetAllScheduledInstances(ScheduleReportID, out DefaultEmailRecipientsXML,
                    out ReportSchedulerDataXML);

                if (ErrorXML == null)
                {
                    // If there are no instances to delete, the queue is not built and the method
                    // goes straight to re-creation, with ErrorXML still null.
                    if (!string.IsNullOrEmpty(DefaultEmailRecipientsXML))
                    {
                        DataXMLTxt = new StringBuilder(16);
                        // A batch update that sets MARKEDASDELETED to 1 on every instance whose id
                        // is in the list. With ForbidPartialBatchUpdate set to FALSE, the batch
                        // does not have to succeed as a whole. The list is inserted as it is,
                        // without escaping.
                        DataXMLTxt.AppendFormat(@"<ENTITYCOLLECTION>
                                                                <SCHEDULEDREPORTINSTANCES ForbidPartialBatchUpdate='FALSE'>
                                                                    <FILTERLIST>
									                                                <FILTER>
										                                                <EXPRESSION>SCHEDREPORTINSTANCEID</EXPRESSION>
										                                                <OPERATOR>IN</OPERATOR>
										                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                        </FILTER>
                                                                    </FILTERLIST>
                                                                    <MARKEDASDELETED>1</MARKEDASDELETED>
                                                                </SCHEDULEDREPORTINSTANCES>
                                                            </ENTITYCOLLECTION>", DefaultEmailRecipientsXML);

                        //-- CreateOperationQueueObject
                        QMQueueObj = new OperationQueue(false);

                        //-- Create Operation Object
                        OperObj = new Operation("ENTITY", "BATCHUPDATE");

                        //-- Add Parameters
                        OperObj.AddParameter("INPUTXML", DataXMLTxt.ToString());

                        //-- Add Operation to Queue
                        QMQueueObj.AddOperation(OperObj);

                        // The detach step is queued only when there is something to detach. It is
                        // never queued without the delete, because it sits inside the same block.
                        if (!string.IsNullOrEmpty(ReportSchedulerDataXML))
                        {
                            OperObj = new Operation("RELATION", "DISASSOCIATEINSTANCEEX");
                            OperObj.AddParameter("CONTAINERID", ScheduleReportID);
                            OperObj.AddParameter("CONTAINSID", ReportSchedulerDataXML);
                            OperObj.AddParameter("RELATIONSHIPNAME", "SCHRPT_NEXTRUN");
                            QMQueueObj.AddOperation(OperObj);
                        }

                        //-- Execute Queue to Perform Operation
                        OperationXML = QMQueueObj.Xml;

                        // Both queued operations go to the interface in one Execute call.
                        // OperationXML is passed by reference, so Execute can change it.
                        OMIObj = new OMInterface(UserID, Language, TenantName);

                        ErrorXML = OMIObj.Execute(ref OperationXML);
                    }

                    // Instances are created again only after the old ones were removed without
                    // error. Without this order, old and new instances of the same schedule could
                    // exist side by side.
                    if (ErrorXML == null)
                    {
                        //Recreate Schedules
                        ErrorXML = SaveScheduleReportInstanceDetails(ScheduleReportID, FilterXML, InputDataXML, true);

                        if (ErrorXML != null)
                        {
                            ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                               this.GetType().ToString(), "UpdateReportSchedule", null, ErrorXML);
                            ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                            return ReturnErrorXML;
                        }
                    }
                    else
                    {
                        // The deletion or detach failed. Re-creation is skipped and that error is
                        // returned inside the collection.
                        ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                            this.GetType().ToString(), "UpdateReportSchedule", null, ErrorXML);
                        ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                        return ReturnErrorXML;
                    }
                }
                else
                {
                    // Reading the existing instances failed. Nothing has been changed at this
                    // point.
                    ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                        this.GetType().ToString(), "UpdateReportSchedule", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    return ReturnErrorXML;
                }
            }
            catch (Exception Ex)
            {
                // An exception in any step is logged for the tenant and returned as the error
                // collection. Steps that already ran are not undone here.
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                       this.GetType().ToString(), "UpdateReportSchedule", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }

            return ErrorXML;
        }

        /// <summary>
        /// Updates a schedule using only the input XML. For a reschedule it creates the instances
        /// again from the FILTERVALUES in that XML. Otherwise it saves the input as a plain entity
        /// update.
        /// </summary>
        public string UpdateReportSchedule(string InputDataXML, bool IsReschedule)
        {
            // The schedule id is read as the inner text of SCHEDREPORTID in the input, before
            // either branch runs.
            string ScheduleReportID = ALCommon.GetInnerValue(ref InputDataXML, "<SCHEDREPORTID>", "</SCHEDREPORTID>");

            try
            {
                if (IsReschedule)
                {
                    // Only the text inside FILTERVALUES is passed on as the filter. The full input
                    // XML is still passed as the input data.
                    string FilterXML = ALCommon.GetInnerValue(ref InputDataXML, "<FILTERVALUES>", "</FILTERVALUES>");
                    // Unlike the other overload, this one does not delete the old instances first,
                    // and it passes false as the final flag.
                    ErrorXML = SaveScheduleReportInstanceDetails(ScheduleReportID, FilterXML, InputDataXML, false);

                    if (ErrorXML != null)
                    {
                        ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                           this.GetType().ToString(), "UpdateReportSchedule", null, ErrorXML);
                        ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                        return ReturnErrorXML;
                    }
                }
                else
                {
                    //-- CreateOperationQueueObject
                    QMQueueObj = new OperationQueue(false);

                    //-- Create Operation Object
                    OperObj = new Operation("ENTITY", "UPDATEDATA");

                    //-- Add Parameters
                    OperObj.AddParameter("INPUTXML", InputDataXML);

                    //-- Add Operation to Queue
                    QMQueueObj.AddOperation(OperObj);

                    //-- Execute Queue to Perform Operation
                    OperationXML = QMQueueObj.Xml;

                    // The input XML is sent unchanged as the UPDATEDATA payload.
                    OMIObj = new OMInterface(UserID, Language, TenantName);

                    ErrorXML = OMIObj.Execute(ref OperationXML);
                }

                // The reschedule branch has already returned on its own errors, so in practice
                // this check catches failures of the plain UPDATEDATA execution.
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                        this.GetType().ToString(), "UpdateReportSchedule", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    return ReturnErrorXML;
                }

            }
            catch (Exception Ex)
            {
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORTSCHEDULE_SCHEDULEREPORTCREATIONFAILED",
                       this.GetType().ToString(), "UpdateReportSchedule", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }

            return ErrorXML;
        }
        #endregion Methods Entry Point to Welbeza For Access Autorized areas
    }
}
