/*
 * Turns the rows of an Excel workbook into object-model XML and checks cell values against their
 * configured data types. One path builds XML for a single DataTable row:
 * AppendRelatedEntityFacetNodes walks the related-object nodes of a configuration, and
 * AppendFieldsToOMXML adds one element per mapped field. Both find cells by header name through
 * GetSpecificColumnValue and report problems through the shared m_ALEngineErrorObj. A second path
 * starts at GetXMLFromExcel, which loads the configuration named by a type, fills a DataSet from
 * the workbook and passes each configured worksheet to ProcessWorkSheet; that method sends every
 * row through ProcessWorksheetRow, then ProcessFields and ProcessRelations, sharing a dictionary
 * that holds each sheet's current reference ID. The Validate helpers read their separators from
 * the culture that getCurrentCulture names.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Welbeza.Framework;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace Welbeza.Services.Engines
{
    #region public class ALDataImport : ALBaseEngine
     
    public partial class ALDataImport : ALBaseEngine
    {
        #region private members
        // State shared by the import steps of one ALDataImport instance.
        private string str_ImportDataError = null;
        /// <summary>
        /// Collects errors across calls. After each AppendError its ErrorCollectionXML is copied
        /// into the caller's ErrorXML, so ErrorXML holds every error recorded so far, not only the
        /// latest one.
        /// </summary>
        private ALEngineError m_ALEngineErrorObj = new ALEngineError();
        private string ClientLogPath = null;
        private string str_CurrentCulture = null;
        /// <summary>
        /// The Validate helpers pass this navigator to GetSeperatorsforType as its formats
        /// argument.
        /// </summary>
        private XPathNavigator xpNav_FormatDtls = null;
        private XPathNavigator xpNav_TrackChangesSolutionName = null;
        private StringCollection CachedNHKeys = new StringCollection();
        private int AnnualPlan_CurrentRow = 0;
        private string str_AllowPlanWithSameFiscalYearAndBU = null;
        /// <summary>
        /// GetXMLFromExcel creates this builder again on every call, opens it with
        /// &lt;ERRORCOLLECTION&gt; and closes it before returning.
        /// </summary>
        private StringBuilder sb_Error = null;
        private string strFolderPath = null;
        /// <summary>
        /// Used when reporting row numbers: it is added, together with 3, to the zero-based
        /// DataTable row index to give the line number shown in error messages.
        /// </summary>
        private int m_i_NoOfDeletedRows = 0;
        #endregion

        #region private bool AppendRelatedEntityFacetNodes(int i_RowNo, int i_ColCnt, string[] arr_str_ExcelFieldNames, XPathNodeIterator xpNodeItr_RelatedObjects, string str_ObjectType, DataTable dt, string SpecificFormatsXML, ref StringBuilder sb_OMXML, ref string ErrorXML)
        /// <summary>
        /// For each related entity or facet, appends its relation and field nodes to the given OM XML
        /// </summary>
        /// <returns>true if any error was found</returns>
        private bool AppendRelatedEntityFacetNodes(int i_RowNo, int i_ColCnt, string[] arr_str_ExcelFieldNames, XPathNodeIterator xpNodeItr_RelatedObjects, string str_ObjectType, DataTable dt, string SpecificFormatsXML, ref StringBuilder sb_OMXML, ref string ErrorXML)
        {
            // Spreadsheet line number reported for a missing primary key, worked out only when an
            // error is logged.
            int i_ErrLineNo = 0;
            // bExcelError is set when an ASSOCIATE node has no key value. IsError is the combined
            // result from AppendFieldsToOMXML. Either one makes the method return true.
            bool bExcelError = false;
            bool IsError = false;
            string str_ExceLFieldValue = null;
            string str_Relation = null;
            string str_EntityName = null;
            string str_PrimaryKeyName = null;
            string str_IgnoreIfPrimaryKeyEmpty = null;
            StringDictionary dictValues = null;
            XPathNavigator xpNav_Operation;
            XPathNavigator xpNav_IgnoreIfPrimKeyEmpty;
            // With no related objects nothing is appended and the method returns false.
            if (xpNodeItr_RelatedObjects.Count > 0)
            {
                // One dictionary serves every error in the loop. It is cleared after each
                // AppendError because StringDictionary.Add throws when a key already exists.
                dictValues = new StringDictionary();
                while (xpNodeItr_RelatedObjects.MoveNext())
                {
                    // A related-object node with no OPERATIONMODE child adds nothing to the XML
                    // and cannot cause an error.
                    xpNav_Operation = xpNodeItr_RelatedObjects.Current.SelectSingleNode("OPERATIONMODE");
                    if (xpNav_Operation != null)
                    {
                        // Every node that has an operation must also have RELATIONSHIPNAME,
                        // because InnerXml is read straight from the result. The upper-cased name
                        // becomes the element name of the relation.
                        str_Relation = xpNodeItr_RelatedObjects.Current.SelectSingleNode("RELATIONSHIPNAME").InnerXml.ToUpper();

                        // ASSOCIATE is matched ignoring case. It links to an existing record by
                        // its key value alone and writes no entity element and no fields.
                        if (string.Compare(xpNav_Operation.Value, "ASSOCIATE", true) == 0)
                        {
                            // If IGNOREIFPRIMARYKEYEMPTY is absent it counts as "No". The
                            // comparison further down ignores case, so "NO" and "No" act the same,
                            // and any other value lets an empty key pass without an error.
                            xpNav_IgnoreIfPrimKeyEmpty = xpNodeItr_RelatedObjects.Current.SelectSingleNode("IGNOREIFPRIMARYKEYEMPTY");
                            if (xpNav_IgnoreIfPrimKeyEmpty != null)
                            {
                                str_IgnoreIfPrimaryKeyEmpty = xpNav_IgnoreIfPrimKeyEmpty.InnerXml.ToUpper();
                            }
                            else
                            {
                                str_IgnoreIfPrimaryKeyEmpty = "No";
                            }
                            str_PrimaryKeyName = xpNodeItr_RelatedObjects.Current.SelectSingleNode("PRIMARYKEYFIELD").InnerXml.ToUpper();
                            // Reads the key from the column whose header matches PRIMARYKEYFIELD.
                            // The header match ignores case, so upper-casing the configured name
                            // does no harm.
                            str_ExceLFieldValue = GetSpecificColumnValue(i_RowNo, i_ColCnt, str_PrimaryKeyName, arr_str_ExcelFieldNames, dt);
                            if (!string.IsNullOrEmpty(str_ExceLFieldValue))
                            {
                                // Example: relation OWNER with cell value A&B gives <OWNER
                                // TYPE='RELATION'>A&amp;B</OWNER>. SecurityElement.Escape turns &,
                                // <, >, quotes and apostrophes into entities so the cell text
                                // cannot break the XML.
                                sb_OMXML.Append("<" + str_Relation + " TYPE='RELATION'>");
                                sb_OMXML.Append(SecurityElement.Escape(str_ExceLFieldValue));
                                sb_OMXML.Append("</" + str_Relation + ">");
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(str_ExceLFieldValue))
                                {
                                    if (string.Compare(str_IgnoreIfPrimaryKeyEmpty, "no", true) == 0)
                                    {
                                        i_ErrLineNo = i_RowNo + m_i_NoOfDeletedRows + 3;
                                        dictValues.Add("RELATIONSHIPNAME", str_Relation);
                                        dictValues.Add("ROWNO", i_ErrLineNo.ToString());
                                        // Logs the missing key for this relation, with the
                                        // relation name and line number filled into the message.
                                        m_ALEngineErrorObj.AppendError("ERR_ENGINECOMMON_PRIMARY_KEY_ID_NOT_FOUND", GetType().ToString(), "AppendRelatedEntityFacetNodes", null, dictValues, null, null);
                                        ErrorXML = m_ALEngineErrorObj.ErrorCollectionXML;
                                        dictValues.Clear();
                                        bExcelError = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For operations other than ASSOCIATE, the relation wraps a full
                            // entity or facet element whose children are the mapped fields.
                            sb_OMXML.Append("<" + str_Relation + " TYPE='RELATION'>");
                            // The object type is compared case-sensitively, so only the exact
                            // values ENTITY and FACET choose which child holds the element name.
                            if (str_ObjectType.Equals("ENTITY"))
                            {
                                str_EntityName = xpNodeItr_RelatedObjects.Current.SelectSingleNode("ENTITYNAME").InnerXml.ToUpper();
                            }
                            else if (str_ObjectType.Equals("FACET"))
                            {
                                str_EntityName = xpNodeItr_RelatedObjects.Current.SelectSingleNode("FACETNAME").InnerXml.ToUpper();
                            }
                            // UPDATE is matched case-sensitively here, unlike ASSOCIATE above. Any
                            // other operation, or UPDATE with an empty key, writes a plain opening
                            // element.
                            if (string.Compare(xpNav_Operation.Value, "UPDATE") == 0)
                            {
                                str_PrimaryKeyName = xpNodeItr_RelatedObjects.Current.SelectSingleNode("PRIMARYKEYFIELD").InnerXml.ToUpper();
                                str_ExceLFieldValue = GetSpecificColumnValue(i_RowNo, i_ColCnt, str_PrimaryKeyName, arr_str_ExcelFieldNames, dt);

                                if (!string.IsNullOrEmpty(str_ExceLFieldValue))
                                {
                                    // Example: entity CONTACT with key CONTACTID = 42 opens
                                    // <CONTACT MODIFIED='TRUE'><CONTACTID>42</CONTACTID>. The key
                                    // comes first, before the mapped fields are appended.
                                    sb_OMXML.Append("<" + str_EntityName + " MODIFIED='TRUE'>" + "<" + str_PrimaryKeyName + ">" + SecurityElement.Escape(str_ExceLFieldValue) + "</" + str_PrimaryKeyName + ">");
                                }
                                else sb_OMXML.Append("<" + str_EntityName + ">");
                            }
                            else sb_OMXML.Append("<" + str_EntityName + ">");

                            // This keeps the combined result of every node processed, so an
                            // earlier node error is not lost.
                            IsError = AppendFieldsToOMXML(xpNodeItr_RelatedObjects.Current, i_RowNo, i_ColCnt, arr_str_ExcelFieldNames, dt, SpecificFormatsXML, ref sb_OMXML, ref ErrorXML) || IsError;

                            // Closes the entity element and then the relation, the reverse of the
                            // order in which they were opened.
                            sb_OMXML.Append("</" + str_EntityName + ">" + "</" + str_Relation + ">");
                        }
                    }

                }
            }
            // True means at least one key or field error was recorded for this row.
            if (bExcelError || IsError)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Private bool AppendFieldsToOMXML(XPathNavigator xpNav_RelatedObject, int i_RowNo, int i_ColCnt, string[] arr_str_ExcelFieldNames, DataTable dt, string SpecificFormatsXML, ref StringBuilder sb_OMXML, ref string ErrorXML)
        /// <summary>
        /// For given tag name, value and data type includes it to given OM XML
        /// </summary>
        /// <param name="xpNav_RelatedObject">XPathNavigator to the gvien node</param>
        /// <param name="i_RowNo">The current processing row</param>
        /// <param name="i_ColCnt">Column number to be processed</param>
        /// <param name="arr_str_ExcelFieldNames">array of excel header names</param>
        /// <param name="dt">datatable whose contents are to be read</param>
        /// <param name="sb_OMXML">OMXML should be appended later</param>
        /// <param name="ErrorXML">XML containing the errors</param>
        /// <returns>true or false based on no of errors</returns>
        private bool AppendFieldsToOMXML(XPathNavigator xpNav_RelatedObject, int i_RowNo, int i_ColCnt, string[] arr_str_ExcelFieldNames, DataTable dt, string SpecificFormatsXML, ref StringBuilder sb_OMXML, ref string ErrorXML)
        {
            int i_ErrLineNo = 0;
            bool bExcelError = false;
            bool IsError = false;
            string str_ExceLFieldValue = null;
            string str_DataType = null;
            string str_Currency = null;
            StringDictionary dictValues = null;
            XPathNodeIterator xpNodeItr_ObjectFields = null;
            XPathNavigator xpNav_ExcelFieldName = null;
            XPathNavigator spNav_IgnoreForValidation = null;
            // Created once and cleared after every use, so the same keys can be added again for
            // the next field.
            dictValues = new StringDictionary();
            // Fields are read from FIELDLIST/FIELD under the given related-object node. With no
            // fields the method returns false and appends nothing.
            xpNodeItr_ObjectFields = xpNav_RelatedObject.Select("FIELDLIST/FIELD");
            if (xpNodeItr_ObjectFields.Count > 0)
            {
                while (xpNodeItr_ObjectFields.MoveNext())
                {
                    // Reset for each field, so it holds only the ValidateData result of the
                    // current field.
                    IsError = false;
                    str_Currency = null;
                    // DATATYPE is required for each field and is upper-cased before the
                    // comparisons below.
                    str_DataType = xpNodeItr_ObjectFields.Current.SelectSingleNode("DATATYPE").InnerXml.ToUpper();

                    // A CURRENCY field uses two columns: EXCELFIELDNAME/CURRENCYFIELD holds the
                    // currency code and EXCELFIELDNAME/AMOUNTFIELD holds the amount.
                    if (str_DataType.Equals("CURRENCY"))
                    {
                        str_Currency = GetSpecificColumnValue(i_RowNo, i_ColCnt, xpNodeItr_ObjectFields.Current.SelectSingleNode("EXCELFIELDNAME/CURRENCYFIELD").InnerXml.ToUpper(), arr_str_ExcelFieldNames, dt);
                        // An empty currency code is logged whatever ISMANDATORY says, but the
                        // field is still validated and appended below.
                        if (string.IsNullOrEmpty(str_Currency))
                        {
                            dictValues.Add("EXCELFIELDNAME", xpNodeItr_ObjectFields.Current.SelectSingleNode("EXCELFIELDNAME/AMOUNTFIELD").InnerXml);
                            dictValues.Add("EXCELFIELDVALUE", str_Currency);
                            dictValues.Add("DATATYPE", str_DataType);
                            m_ALEngineErrorObj.AppendError("ERR_ENGINECOMMON_EXCEL_CURRENCY_TYPE_NOT_SPECIFIED_FOR_AMOUNT", GetType().ToString(), "ImportExcelToDatabase", null, dictValues, null, null);
                            ErrorXML = m_ALEngineErrorObj.ErrorCollectionXML;
                            dictValues.Clear();
                            bExcelError = true;
                        }
                        // The amount, not the currency code, is the value that gets validated and
                        // written.
                        str_ExceLFieldValue = GetSpecificColumnValue(i_RowNo, i_ColCnt, xpNodeItr_ObjectFields.Current.SelectSingleNode("EXCELFIELDNAME/AMOUNTFIELD").InnerXml.ToUpper(), arr_str_ExcelFieldNames, dt);
                    }
                    else
                    {
                        str_ExceLFieldValue = GetSpecificColumnValue(i_RowNo, i_ColCnt, xpNodeItr_ObjectFields.Current.SelectSingleNode("EXCELFIELDNAME").InnerXml.ToUpper(), arr_str_ExcelFieldNames, dt);
                    }

                    xpNav_ExcelFieldName = xpNodeItr_ObjectFields.Current.SelectSingleNode("ISMANDATORY");
                    spNav_IgnoreForValidation = xpNodeItr_ObjectFields.Current.SelectSingleNode("IGNOREFORVALIDATION");
                    // ValidateData returns true when the value parses for its type, and false when
                    // it is empty or does not parse. It may also rewrite the value, removing group
                    // separators and turning the decimal separator into ".". That normalized text
                    // is what gets appended.
                    IsError = ValidateData(str_DataType, ref str_ExceLFieldValue, SpecificFormatsXML);

                    if (!IsError)
                    {
                        // True when ISMANDATORY is missing or is anything other than "NO"
                        // (ignoring case). A field marked NO never causes an error here, even if
                        // its value is empty or does not parse.
                        if ((xpNav_ExcelFieldName != null && string.Compare(xpNav_ExcelFieldName.Value, "NO", true) != 0) || xpNav_ExcelFieldName == null)
                        {
                            i_ErrLineNo = i_RowNo + m_i_NoOfDeletedRows + 3;
                            // If IGNOREFORVALIDATION is present, whatever its value, no message is
                            // logged, but bExcelError is still set below, so the row still counts
                            // as having an error.
                            if (spNav_IgnoreForValidation == null)
                            {
                                // For currency fields the message names the amount column, because
                                // that is the value that failed.
                                if (str_DataType.Equals("CURRENCY"))
                                {
                                    dictValues.Add("EXCELFIELDNAME", xpNodeItr_ObjectFields.Current.SelectSingleNode("EXCELFIELDNAME/AMOUNTFIELD").InnerXml);
                                }
                                else
                                {
                                    dictValues.Add("EXCELFIELDNAME", xpNodeItr_ObjectFields.Current.SelectSingleNode("EXCELFIELDNAME").InnerXml);
                                }
                                dictValues.Add("EXCELFIELDVALUE", str_ExceLFieldValue);
                                dictValues.Add("DATATYPE", str_DataType);
                                dictValues.Add("ROWNO", i_ErrLineNo.ToString());
                                m_ALEngineErrorObj.AppendError("ERR_ENGINECOMMON_EXCEL_INVALID_DATA", GetType().ToString(), "ImportExcelToDatabase", null, dictValues, null, null);
                                ErrorXML = m_ALEngineErrorObj.ErrorCollectionXML;
                                dictValues.Clear();
                            }
                            bExcelError = true;
                        }
                    }
                    // Every field is appended, valid or not. The element name is the upper-cased
                    // DATEBASEFIELDNAME, and the currency code is passed along for currency
                    // fields.
                    AppendValueToOMXML(str_DataType, xpNodeItr_ObjectFields.Current.SelectSingleNode("DATEBASEFIELDNAME").InnerXml.ToUpper(), str_ExceLFieldValue, str_Currency, ref sb_OMXML);
                }
            }
            // True when a currency code was missing or a mandatory field failed validation.
            return bExcelError;
        }
        #endregion

        #region private void GetActualUsedRange(Worksheet obj_WorkSheet, ref Range obj_UsedRange)
        /// <summary>
        /// Unless you unload the workbook, Right click and do select all, the used range property still shows all the sheet to be 255 columns/one worksheet.
        /// Get the used Range of the given worksheet
        /// </summary>
        /// <param name="obj_WorkSheet"></param>
        /// <param name="obj_UsedRange"></param>
        private void GetActualUsedRange(Worksheet obj_WorkSheet, ref Range obj_UsedRange)
        {
            string str_StratCell = null;
            string str_EndCell = null;
            Range objRangeGetfirstValue = null;
            Range objRangeGetLastValue = null;
            Range objRangeCellLastRowLastColumn = null;

            // Starts from the sheet's UsedRange. If no cell with a value is found, the caller gets
            // this range back unchanged.
            obj_UsedRange = obj_WorkSheet.UsedRange;
            // Searching "*" by columns from the end finds the rightmost column that holds a value.
            // The next search, by rows, finds the lowest row that holds one. Example: values in
            // C10 and F4 give column F and row 10.
            objRangeGetfirstValue = obj_UsedRange.Find("*", System.Type.Missing, XlFindLookIn.xlValues, XlLookAt.xlPart, XlSearchOrder.xlByColumns, XlSearchDirection.xlPrevious, false, System.Type.Missing, System.Type.Missing);
            objRangeGetLastValue = obj_UsedRange.Find("*", System.Type.Missing, XlFindLookIn.xlValues, XlLookAt.xlPart, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious, false, System.Type.Missing, System.Type.Missing);
            // Both searches return null on a sheet with no values.
            if (objRangeGetfirstValue == null || objRangeGetLastValue == null)
            {
                return;
            }
            // Combines the lowest row with the rightmost column to get the bottom-right corner. In
            // the example above that is F10.
            objRangeCellLastRowLastColumn = (Range)obj_WorkSheet.Cells[objRangeGetLastValue.Row, objRangeGetfirstValue.Column];
            // The range always starts at A1, so positions inside it match sheet positions even
            // when the data starts further down or to the right.
            str_StratCell = "A1";
            // Without the $ signs the address is a plain reference such as "F10", ready to pass to
            // get_Range.
            str_EndCell = objRangeCellLastRowLastColumn.get_Address(false, false, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
            obj_UsedRange = obj_WorkSheet.get_Range(str_StratCell, str_EndCell);
            // Releases the helper ranges through FinalReleaseComObject so their COM references do
            // not outlive the call. The returned obj_UsedRange is left for the caller to release.
            if (objRangeGetfirstValue != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(objRangeGetfirstValue);
                objRangeGetfirstValue = null;
            }
            if (objRangeGetLastValue != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(objRangeGetLastValue);
                objRangeGetLastValue = null;
            }
            if (objRangeCellLastRowLastColumn != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(objRangeCellLastRowLastColumn);
                objRangeCellLastRowLastColumn = null;
            }
        }
        #endregion

        #region private string GetSpecificColumnValue(int i_RowNo, int i_ColCnt, string str_ExcelFieldName, string[] arr_str_ExcelFieldNames, DataTable dt)
        /// <summary>
        /// Read the value for given excel header name from the given row no
        /// </summary>
        /// <param name="i_RowNo">current index of excel</param>
        /// <param name="i_ColCnt">Number of columns</param>
        /// <param name="str_ExcelFieldName">Excel fiels name </param>
        /// <param name="arr_str_ExcelFieldNames">array of excel header names</param>
        /// <param name="dt">datatable whose contents are to be read</param>
        /// <returns>value for given header name</returns>
        private string GetSpecificColumnValue(int i_RowNo, int i_ColCnt, string str_ExcelFieldName, string[] arr_str_ExcelFieldNames, DataTable dt)
        {
            object objValue = null;
            // Checks only the first i_ColCnt headers. That count must not be larger than the
            // header array or the table's column count.
            for (int iCnt = 0; iCnt < i_ColCnt; iCnt++)
            {
                // Headers are matched ignoring case. The first matching column with a non-null
                // value decides the result.
                if (string.Compare(arr_str_ExcelFieldNames[iCnt], str_ExcelFieldName, true) == 0)
                {
                    objValue = dt.Rows[i_RowNo].ItemArray[iCnt];
                    // An empty cell holds DBNull, which is not null and converts to "". So an
                    // empty cell gives "" while an unknown header gives null, and callers use
                    // IsNullOrEmpty to handle both.
                    if (objValue != null)
                    {
                        return objValue.ToString();
                    }
                }
            }
            return null;
        }
        #endregion

        #region private bool ValidateData(string str_DataType, ref string str_value, string SpecificFormatsXML)
        /// <summary>
        /// To validate the data based on corresponding data type
        /// </summary>
        /// <param name="str_DataType">Data type in which the data is to be validated</param>
        /// <param name="str_value">input value</param>
        /// <param name="SpecificFormatsXML">Number formats for float and currency types/</param>
        /// <returns>Is data valid or not</returns>
        private bool ValidateData(string str_DataType, ref string str_value, string SpecificFormatsXML)
        {
            decimal decDummy = 0;
            string strDecimalSep;
            string strGroupSep;
            CultureInfo objcultureinfo = null;
            // A null or empty value returns false for every data type.
            if (!string.IsNullOrEmpty(str_value))
            {
                // The culture name comes from getCurrentCulture. The CultureInfo constructor
                // throws if the name is not a valid culture.
                objcultureinfo = new CultureInfo(getCurrentCulture());

                switch (str_DataType.ToUpper())
                {
                    case "BIGINT":
                    case "INTEGER":
                        // Integers: group separators are removed and the rest goes to
                        // long.TryParse with the thread culture. Example with en-US: "1,234"
                        // becomes "1234" and passes, while "12.5" fails.
                        strGroupSep = objcultureinfo.NumberFormat.NumberGroupSeparator;
                        str_value = str_value.Replace(strGroupSep, "");
                        long lngDummy = 0;
                        return long.TryParse(str_value, out lngDummy);
                    case "FLOAT":
                    case "DECIMAL":

                        strDecimalSep = objcultureinfo.NumberFormat.NumberDecimalSeparator;
                        strGroupSep = objcultureinfo.NumberFormat.NumberGroupSeparator;
                        // The group separator has to be removed before the decimal separator is
                        // swapped. Example with de-DE: "1.234,5" becomes "1234,5" and then
                        // "1234.5". In the other order the new "." would be removed as a group
                        // separator.
                        str_value = str_value.Replace(strGroupSep, "");
                        if (strDecimalSep != ".")
                        {
                            str_value = str_value.Replace(strDecimalSep, ".");
                        }
                        // The normalized text is parsed with the invariant culture, where "." is
                        // the decimal point. Because str_value is passed by ref, the caller keeps
                        // the normalized text.
                        return decimal.TryParse(str_value, NumberStyles.Number, CultureInfo.InvariantCulture, out decDummy);
                    case "DATETIME":
                        DateTime dtDummy;

                        // Dates use the thread's current culture, not the culture built above, and
                        // the value is left as it was.
                        return DateTime.TryParse(str_value, out dtDummy);
                    case "CURRENCY":
                        // Currency uses the culture's currency separators, which can differ from
                        // the number separators used for FLOAT and DECIMAL.
                        strDecimalSep = objcultureinfo.NumberFormat.CurrencyDecimalSeparator;
                        strGroupSep = objcultureinfo.NumberFormat.CurrencyGroupSeparator;
                        str_value = str_value.Replace(strGroupSep, "");
                        if (strDecimalSep != ".")
                        {
                            str_value = str_value.Replace(strDecimalSep, ".");
                        }

                        return decimal.TryParse(str_value, NumberStyles.Number, CultureInfo.InvariantCulture, out decDummy);
                    // Any other type, STRING for example, passes as long as the value is not
                    // empty.
                    default:
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region private void AppendCurrentDateNode(ref XmlDocument XMLDoc, ref XmlElement ParentNode)
        /// <summary>
        ///  Appends the CurrentDate node in ImportJobStatus.xml and if the CurrentDate node is present, modifies the entries for current date
        /// </summary>
        /// <param name="XMLDoc">ImportJobStaus.xml XMLDoc</param>
        /// <param name="ParentNode">ROOT node element in ImportJobStatus.xml</param>
        private void AppendCurrentDateNode(ref XmlDocument XMLDoc, ref XmlElement ParentNode)
        {
            DateTime dtSystemTime;
            XmlElement xeChildDay = null;
            XmlElement xeChildMonth = null;
            XmlElement xeChildYear = null;
            XmlElement xeChildHour = null;
            XmlElement xeChildMinute = null;
            XmlElement xeChildSecond = null;
            try
            {
                dtSystemTime = new DateTime();
                // The time is read once, so all six nodes come from the same moment.
                dtSystemTime = DateTime.Now;

                //The following few lines code is for importjob status xml
                //For the day entry

                xeChildDay = ((XmlElement)ParentNode.SelectSingleNode("DAY"));
                // Each part is found or created, then overwritten. Repeated calls update the
                // existing children and add no duplicates. XMLDoc must be the document that owns
                // ParentNode, or AppendChild throws.
                if (xeChildDay == null)
                {
                    xeChildDay = XMLDoc.CreateElement("DAY");
                    ParentNode.AppendChild(xeChildDay);
                }


                xeChildDay.InnerText = dtSystemTime.Day.ToString();

                //Month entry checking

                xeChildMonth = ((XmlElement)ParentNode.SelectSingleNode("MONTH"));
                if (xeChildMonth == null)
                {
                    xeChildMonth = XMLDoc.CreateElement("MONTH");
                    ParentNode.AppendChild(xeChildMonth);
                }


                xeChildMonth.InnerText = dtSystemTime.Month.ToString();

                //Year entry checking

                xeChildYear = ((XmlElement)ParentNode.SelectSingleNode("YEAR"));
                if (xeChildYear == null)
                {
                    xeChildYear = XMLDoc.CreateElement("YEAR");
                    ParentNode.AppendChild(xeChildYear);
                }


                xeChildYear.InnerText = dtSystemTime.Year.ToString();

                //Hour entry checking

                xeChildHour = ((XmlElement)ParentNode.SelectSingleNode("HOUR"));
                if (xeChildHour == null)
                {
                    xeChildHour = XMLDoc.CreateElement("HOUR");
                    ParentNode.AppendChild(xeChildHour);
                }


                // Numbers are written without zero padding. Example: 2:05:09 PM gives HOUR 14,
                // MINUTE 5 and SECOND 9.
                xeChildHour.InnerText = dtSystemTime.Hour.ToString();

                //Minute entry checking

                xeChildMinute = ((XmlElement)ParentNode.SelectSingleNode("MINUTE"));
                if (xeChildMinute == null)
                {
                    xeChildMinute = XMLDoc.CreateElement("MINUTE");
                    ParentNode.AppendChild(xeChildMinute);
                }


                xeChildMinute.InnerText = dtSystemTime.Minute.ToString();

                //Second entry checking

                xeChildSecond = ((XmlElement)ParentNode.SelectSingleNode("SECOND"));
                if (xeChildSecond == null)
                {
                    xeChildSecond = XMLDoc.CreateElement("SECOND");
                    ParentNode.AppendChild(xeChildSecond);
                }


                xeChildSecond.InnerText = dtSystemTime.Second.ToString();

            }
            catch (Exception ex)
            {
                // Any exception is passed on to the caller.
                throw ex;
            }
        }
        #endregion

        #region Private bool ValidateField(string str_DataType, string str_Value, string str_DataSize, string str_Currency, bool bMandatory)
        /// <summary>
        /// For the given data and data type, validates whether the data is valid for data type.
        /// </summary>
        /// <param name="str_DataType">DataType of the Excel Field</param>
        /// <param name="str_Value">Value to be validated</param>
        /// <param name="str_DataSize">DataSize</param>
        /// <param name="str_Currency">Currency value, it is used for currency type field</param>
        /// <param name="bMandatory">If it true, the value can not be empty</param>
        /// <returns>True if the given value is valid, otherwise return false</returns>
        private bool ValidateField(string str_DataType, string str_Value, string str_DataSize, string str_Currency, bool bMandatory)
        {
            // An empty value passes at once when the field is not mandatory. A mandatory empty
            // value goes on to the type check, where every typed validator rejects it.
            if (!bMandatory)
            {
                if (string.IsNullOrEmpty(str_Value))
                {
                    return true;
                }
            }
            // An empty data type makes the value invalid. An unknown type accepts anything,
            // including a mandatory empty value.
            if (!string.IsNullOrEmpty(str_DataType))
            {
                switch (str_DataType.ToUpper())
                {
                    case "BIGINT":
                    case "INTEGER":
                        return ValidateInt(str_Value);
                    case "FLOAT":
                    case "DECIMAL":
                    // DOUBLE is accepted here as well as FLOAT and DECIMAL, and all three use the
                    // same check.
                    case "DOUBLE":
                        return ValidateFloatDecimal(str_Value);
                    case "DATETIME":
                        return ValidateDateTime(str_Value);
                    case "CURRENCY":
                        return ValidateCurrency(str_Value, str_Currency);
                    case "STRING":
                        return ValidateString(str_Value, str_DataSize);
                    default:
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region Private bool ValidateInt(string str_Value)
        /// <summary>
        /// For given value validates whether it is valid integer,
        /// based on the format
        /// </summary>
        /// <param name="str_Value">Value need to check whether it is valid integer. The value format should be same as FormatXML</param>
        /// <returns>Is given value is integer or not</returns>
        private bool ValidateInt(string str_Value)
        {
            long dummy = 0;
            string strDecimalSep = null;
            string strGroupSep = null;
            if (string.IsNullOrEmpty(str_Value))
            {
                return false;
            }

            // For NumericField only the culture's number group separator is returned, and the
            // decimal separator comes back as "".
            GetSeperatorsforType("NumericField", xpNav_FormatDtls, ref strGroupSep, ref strDecimalSep);

            if (!string.IsNullOrEmpty(strGroupSep))
            {
                str_Value = str_Value.Replace(strGroupSep, "");
            }

            // After the group separators are removed, the text must be a whole number that fits in
            // a long. A decimal part makes it fail.
            return long.TryParse(str_Value, out dummy);
        }
        #endregion

        #region Private bool ValidateFloatDecimal(string str_Value)
        /// <summary>
        /// For the given value validates whether it is float or decimal
        /// based on the format
        /// </summary>
        /// <param name="str_Value">Value  which need to be checked it is valid float or not.</param>
        /// <returns>Is given value is float/decimal or not</returns>
        private bool ValidateFloatDecimal(string str_Value)
        {
            decimal dummy = 0;
            string strDecimalSep = null;
            string strGroupSep = null;
            if (string.IsNullOrEmpty(str_Value))
            {
                return false;
            }
            // Uses the culture's number group and decimal separators.
            GetSeperatorsforType("FloatField", xpNav_FormatDtls, ref strGroupSep, ref strDecimalSep);

            if (!string.IsNullOrEmpty(strGroupSep))
            {
                str_Value = str_Value.Replace(strGroupSep, "");
            }
            // The decimal separator becomes "." and the value is then parsed with the thread's
            // current culture, not the invariant culture that ValidateData uses.
            if (strDecimalSep != ".")
            {
                if (!string.IsNullOrEmpty(strDecimalSep))
                {
                    str_Value = str_Value.Replace(strDecimalSep, ".");
                }
            }

            return decimal.TryParse(str_Value, out dummy);
        }
        #endregion

        #region Private bool ValidateDateTime(string str_Value)
        /// <summary>
        /// For the given value validates the given value is valid date time or not
        /// </summary>
        /// <param name="str_Value">Value which need to be checked whether it is valid date time</param>
        /// <returns>Is given value is valid date time or not</returns>
        private bool ValidateDateTime(string str_Value)
        {
            DateTime dtDateTime;
            // Uses DateTime.TryParse with the thread culture. An empty or null value returns
            // false.
            return DateTime.TryParse(str_Value, out dtDateTime);
        }
        #endregion

        #region Private bool ValidateCurrency(string str_Value, string str_Currency)
        /// <summary>
        /// For the given value, currency type validates whether currency type exist in system or not.
        /// </summary>
        /// <param name="str_Value">Value which need to be checked.</param>
        /// <param name="str_Currency">Currency type name which need to be checked, whether it exist in system or not.</param>
        /// <returns>returns true or false based on the validation results.</returns>
        private bool ValidateCurrency(string str_Value, string str_Currency)
        {
            string strOutputXML = null;
            string strNHID = null;
            bool bisObsolete = false;
            string strCurrencyXMLPath = null;
            XPathDocument XPDoc = null;
            XPathNavigator XPNav = null;
            string strDecimalSep = null;
            string strGroupSep = null;
            decimal decDummy = 0;
            // A currency amount is valid only when both the amount and the currency code are
            // present.
            if ((string.IsNullOrEmpty(str_Value)) || (string.IsNullOrEmpty(str_Currency)))
            {
                return false;
            }
            // The currency list is cached in CurrencyTypeValues.xml in the temp folder. The first
            // call fetches it and writes the file, and later calls read an existing file as it is.
            strCurrencyXMLPath = ALCommon.GetTempPath() + @"\CurrencyTypeValues.xml";
            if (File.Exists(strCurrencyXMLPath))
            {
                XPDoc = new XPathDocument((strCurrencyXMLPath));
            }
            else
            {
                // The hierarchy is requested with its fixed ID and the Obsolete parameter set to
                // FALSE.
                strNHID = "1170781974";
                GetCurrencyNamedHierarchyValues(strNHID, bisObsolete, ref strOutputXML);
                // The output is parsed before it is written, so output that is not XML throws and
                // leaves no cache file.
                XPDoc = new XPathDocument((new StringReader(strOutputXML)));
                File.WriteAllText((strCurrencyXMLPath), strOutputXML);
            }

            // The currency code must match the text of a NAME element exactly, since XPath text
            // comparison is case-sensitive. The code goes into the query through
            // ALXmlUtil.GetXpathValueString.
            XPNav = XPDoc.CreateNavigator().SelectSingleNode("ROOT/NAMEDHIERARCHYVALUECOLLECTION/NAMEDHIERARCHYVALUE/NAME[text()=" + ALXmlUtil.GetXpathValueString(str_Currency) + "]");
            if (XPNav == null)
            {
                return false;
            }
            //Currency Value Format Added                    
            GetSeperatorsforType("CurrencyField", xpNav_FormatDtls, ref strGroupSep, ref strDecimalSep);
            str_Value = str_Value.Replace(strGroupSep, "");
            if (strDecimalSep != ".")
            {
                str_Value = str_Value.Replace(strDecimalSep, ".");
            }

            return decimal.TryParse(str_Value, out decDummy);
        }
        #endregion

        #region Private bool ValidateString(string str_Value, string str_DataSize)
        /// <summary>
        /// For the given value, datasize the validation has been performed whether the data is within the data size or not.
        /// </summary>
        /// <param name="str_Value">Value which need to be checked.</param>
        /// <param name="str_DataSize">Data size.</param>
        /// <returns>returns true or false based on the validation results.</returns>
        private bool ValidateString(string str_Value, string str_DataSize)
        {
            // An empty string is invalid even when no size limit is set.
            if (string.IsNullOrEmpty(str_Value))
            {
                return false;
            }
            if (string.IsNullOrEmpty(str_DataSize))
            {
                return true;
            }
            // Example: with size "5", "ABCDE" passes and "ABCDEF" fails. A size that is not a
            // whole number makes int.Parse throw.
            return str_Value.Length <= int.Parse(str_DataSize);
        }
        #endregion

        #region Private void GetSeperatorsforType(string str_TypeField, XPathNavigator xpNav_FormatsXML, ref string str_GroupSep, ref string str_DecimalSep)
        /// <summary>
        /// Sets the group and decimal separators for a type name, ignoring case. A new culture is
        /// built on each call, and xpNav_FormatsXML is not read. For an empty or unknown type both
        /// ref values are left as they were, which is null in the callers shown.
        /// </summary>
        private void GetSeperatorsforType(string str_TypeField, XPathNavigator xpNav_FormatsXML, ref string str_GroupSep, ref string str_DecimalSep)
        {
            CultureInfo objCI = null;
            if (!string.IsNullOrEmpty(str_TypeField))
            {
                objCI = new CultureInfo(getCurrentCulture());
                switch (str_TypeField.ToUpper())
                {
                    case "NUMERICFIELD":
                        str_GroupSep = objCI.NumberFormat.NumberGroupSeparator;
                        str_DecimalSep = "";
                        break;
                    case "CURRENCYFIELD":
                        str_GroupSep = objCI.NumberFormat.CurrencyGroupSeparator;
                        str_DecimalSep = objCI.NumberFormat.CurrencyDecimalSeparator;
                        break;
                    case "FLOATFIELD":
                        str_GroupSep = objCI.NumberFormat.NumberGroupSeparator;
                        str_DecimalSep = objCI.NumberFormat.NumberDecimalSeparator;
                        break;
                }
            }
        }
        #endregion

        #region Private void GetCurrencyNamedHierarchyValues(string str_NHID, bool b_isObsolete, ref string str_OutputXML)
        /// <summary>
        /// For given Named Hierarchy Id, the function returns the value in the named hierarchy
        /// </summary>
        /// <param name="str_NHID">named hierarchy Id</param>
        /// <param name="b_isObsolete">isObsolete</param>
        /// <param name="str_OutputXML">Values in the Named Hierarchy</param>
        private void GetCurrencyNamedHierarchyValues(string str_NHID, bool b_isObsolete, ref string str_OutputXML)
        {
            OMInterface objOMInterface = null;
            Operation objOperationItem = null;
            OperationQueue objReadOperations = null;
            string str_OperationsXML;
            // Builds a queue with one NAMEDHIERARCHY READBYID operation for the given ID and
            // serializes it to XML. GetTypeData then fills str_OutputXML, using the user, language
            // and tenant of this engine.
            objOMInterface = new OMInterface(UserID, Language, TenantName);
            objReadOperations = new OperationQueue(true);
            objOperationItem = new Operation("NAMEDHIERARCHY", "READBYID");
            objOperationItem.AddParameter("NamedHierarchyID", str_NHID);
            // The flag is sent as the text "TRUE" or "FALSE".
            if (b_isObsolete)
            {
                objOperationItem.AddParameter("Obsolete", "TRUE");
            }
            else
            {
                objOperationItem.AddParameter("Obsolete", "FALSE");
            }
            objReadOperations.AddOperation(objOperationItem);
            str_OperationsXML = objReadOperations.Xml;
            objOMInterface.GetTypeData(str_OperationsXML, ref str_OutputXML);
        }
        #endregion

        #region Private string GetXMLFromExcel(string strType, string strExcelFilePath, ref string ConvertedXML)
        /// <summary>
        /// For given input file (excel) converts to OMXML, based on the configXML
        /// </summary>
        /// <param name="strType">Represents the tag name in config XML</param>
        /// <param name="strExcelFilePath">Excel file path</param>
        /// <param name="ConvertedXML">returns Converted OMXML</param>
        /// <returns>Returns the Outputpath where it stored all the outputs</returns>
        private string GetXMLFromExcel(string strType, string strExcelFilePath, ref string ConvertedXML)
        {
            string strConfgXMLFilePath = null;
            XPathDocument XPDocConfgXML = null;
            XPathNavigator XPNavConfgXML = null;
            XPathNodeIterator XPItr_WorkSheets = null;
            StringBuilder sbXMLFromExcel = null;
            string strErrorPath = null;
            DataSet ds_Excel = null;
            Dictionary<string, string> dictCurrentIDs;
            Dictionary<string, string> dictErrorFields;
            // Each call starts a fresh error collection, so errors from an earlier import are not
            // carried over.
            sb_Error = new StringBuilder(1000);
            sb_Error.Append("<ERRORCOLLECTION>");

            // The configuration file is found by tenant and solution. XPathDocument throws if the
            // file cannot be loaded.
            strConfgXMLFilePath = ALCommon.GetSolutionConfigurationXMLPath(TenantName, SolutionName, "ImportDataConfiguration");
            XPDocConfgXML = new XPathDocument(strConfgXMLFilePath);
            XPNavConfgXML = XPDocConfgXML.CreateNavigator();
            // Selects the CONFIGNAME element whose Name attribute equals strType.
            XPNavConfgXML = XPNavConfgXML.SelectSingleNode("EXCELTODATABASECONFIG/CONFIGNAME[@Name=" + ALXmlUtil.GetXpathValueString(strType) + "]");
            if (XPNavConfgXML != null)
            {
                // Worksheets are processed in the order of their WORKSHEETNAME nodes, and all of
                // them share one dictionary of current IDs. If there are none, ConvertedXML is
                // left as it was.
                XPItr_WorkSheets = XPNavConfgXML.Select("WORKSHEETNAME");
                if (XPItr_WorkSheets.Count > 0)
                {
                    dictCurrentIDs = new Dictionary<string, string>();
                    ds_Excel = new DataSet();
                    // Loads the workbook into the DataSet. ProcessWorkSheet looks up each table by
                    // the sheet's Name attribute.
                    GetDataSetforExcel(ds_Excel, strExcelFilePath);
                    sbXMLFromExcel = new StringBuilder();
                    sbXMLFromExcel.Append("<IMPORTJOBXML>");
                    while (XPItr_WorkSheets.MoveNext())
                    {
                        // Each sheet appends its rows to the same builder. strErrorPath keeps only
                        // the value returned for the last sheet.
                        strErrorPath = ProcessWorkSheet(ds_Excel, XPItr_WorkSheets.Current, dictCurrentIDs, sbXMLFromExcel);
                    }
                    sbXMLFromExcel.Append("</IMPORTJOBXML>");
                    // Example: two rows of a CONTACT sheet give
                    // <IMPORTJOBXML><CONTACT>...</CONTACT><CONTACT>...</CONTACT></IMPORTJOBXML>.
                    ConvertedXML = sbXMLFromExcel.ToString();
                }
            }
            else
            {
                // If the configuration name is not found, the error is logged with the type as the
                // row identifier and ConvertedXML is left unchanged.
                dictErrorFields = new Dictionary<string, string>();
                dictErrorFields.Add("ERRORCOLUMNNAME", "");
                dictErrorFields.Add("ERRORCOLUMNVALUE", "");
                dictErrorFields.Add("ROWIDENTIFIER", strType);
                dictErrorFields.Add("SHEETNAME", "");
                dictErrorFields.Add("KEY", "ERR_ID_CONFIG_CONFIGNOTFOUND");
                LogError("Configuration", "", "", null, null, dictErrorFields, ref str_ImportDataError);
            }
            // The collection is closed on both paths, so sb_Error ends up as well-formed XML even
            // when nothing was imported.
            sb_Error.Append("</ERRORCOLLECTION>");
            return strErrorPath;
        }
        #endregion

        #region private string ProcessWorkSheet(DataSet ds_Excel, XPathNavigator xpNav_WorkSheet, Dictionary<string, string> dictCurrentIDs, StringBuilder sbXMLFromExcel)
        private string ProcessWorkSheet(DataSet ds_Excel, XPathNavigator xpNav_WorkSheet, Dictionary<string, string> dictCurrentIDs, StringBuilder sbXMLFromExcel)
        {
            XPathNavigator xpNav_TempNode = null;
            XPathNodeIterator xpItr_MappedFields = null;
            XPathNodeIterator xpItr_MappedRelations = null;
            DataTable dt_WorkSheet = null;
            string strObjectName = null;
            string strRefName = null;
            bool bProcessed = true;
            StringBuilder sbTempXML = null;
            string strError = null;
            Dictionary<string, string> dictErrorFields;

            // Each of the next three checks logs a configuration error and returns before any row
            // is read. The checks are a missing OBJECTNAME, a missing REFERENCECOLUMN and a sheet
            // absent from the workbook.
            xpNav_TempNode = xpNav_WorkSheet.SelectSingleNode("OBJECTNAME");
            if (xpNav_TempNode == null)
            {
                dictErrorFields = new Dictionary<string, string>();
                dictErrorFields.Add("KEY", "ERR_ID_CONFIG_OBJECTNAMENOTFOUND");
                dictErrorFields.Add("SHEETNAME", xpNav_WorkSheet.GetAttribute("Name", ""));
                dictErrorFields.Add("ERRORCOLUMNNAME", "");
                dictErrorFields.Add("ERRORCOLUMNVALUE", "");
                dictErrorFields.Add("ROWIDENTIFIER", "");
                LogError("Configuration", "", "", null, null, dictErrorFields, ref str_ImportDataError);
                return strError;
            }
            strObjectName = xpNav_TempNode.Value;
            xpNav_TempNode = xpNav_WorkSheet.SelectSingleNode("REFERENCECOLUMN");

            if (xpNav_TempNode == null)
            {
                dictErrorFields = new Dictionary<string, string>();
                dictErrorFields.Add("KEY", "ERR_ID_CONFIG_REFCOLUMNNOTFOUND");
                dictErrorFields.Add("SHEETNAME", xpNav_WorkSheet.GetAttribute("Name", ""));
                dictErrorFields.Add("ERRORCOLUMNNAME", "");
                dictErrorFields.Add("ERRORCOLUMNVALUE", "");
                dictErrorFields.Add("ROWIDENTIFIER", strObjectName);
                LogError("Configuration", "", "", null, null, dictErrorFields, ref str_ImportDataError);
                return strError;
            }
            strRefName = xpNav_TempNode.Value;
            sbTempXML = new StringBuilder(500);
            // The DataSet table is chosen by the worksheet's Name attribute. A null result means
            // the workbook has no sheet with that name.
            dt_WorkSheet = ds_Excel.Tables[xpNav_WorkSheet.GetAttribute("Name", "")];
            if (dt_WorkSheet == null)
            {
                dictErrorFields = new Dictionary<string, string>();
                dictErrorFields.Add("KEY", "ERR_ID_DATA_WORKSHEETNOTFOUND");
                dictErrorFields.Add("SHEETNAME", xpNav_WorkSheet.GetAttribute("Name", ""));
                dictErrorFields.Add("ERRORCOLUMNNAME", "");
                dictErrorFields.Add("ERRORCOLUMNVALUE", "");
                dictErrorFields.Add("ROWIDENTIFIER", strObjectName);
                LogError("Configuration", "", "", null, null, dictErrorFields, ref str_ImportDataError);
                return strError;
            }

            foreach (DataRow dr_Worksheet in dt_WorkSheet.Rows)
            {
                // The builder is reused for every row and emptied first, so an unfinished row
                // never carries into the next one.
                sbTempXML.Remove(0, sbTempXML.Length);
                sbTempXML.AppendFormat("<{0}>", strObjectName);
                // The iterators are selected again for each row because XPathNodeIterator only
                // moves forward and the row processing uses them up.
                xpItr_MappedFields = xpNav_WorkSheet.Select("MAPPEDFIELDS/FIELD");
                xpItr_MappedRelations = xpNav_WorkSheet.Select("MAPPEDRELATIONS/RELATIONSHIP");
                bProcessed = ProcessWorksheetRow(strRefName, xpNav_WorkSheet.GetAttribute("Name", ""), xpItr_MappedFields, xpItr_MappedRelations, dr_Worksheet, dictCurrentIDs, sbTempXML);
                // A row that fails, or that has an empty reference value, is dropped whole,
                // because its XML only reaches the shared builder after it succeeds.
                if (bProcessed)
                {
                    // Defaults go after the mapped fields and relations and before the closing
                    // tag. Example: <CONTACT>fields, relations, defaults</CONTACT>.
                    AddDefaults(xpNav_WorkSheet, sbTempXML);
                    sbTempXML.AppendFormat("</{0}>", strObjectName);
                    sbXMLFromExcel.Append(sbTempXML.ToString());
                }
            }
            return null;
        }
        #endregion

        #region private void AddDefaults(XPathNavigator xpNav_Entity, StringBuilder sbXMLFromExcel)
        private void AddDefaults(XPathNavigator xpNav_Entity, StringBuilder sbXMLFromExcel)
        {
            XPathNavigator xpNav_Defaults;

            // The inner XML of DEFAULTFIELDS/FIELDLIST and DEFAULTRELATIONS/RELATIONLIST is copied
            // as it is, so every row gets the same default nodes. Either part may be missing.
            xpNav_Defaults = xpNav_Entity.SelectSingleNode("DEFAULTFIELDS/FIELDLIST");
            if (xpNav_Defaults != null)
            {
                sbXMLFromExcel.Append(xpNav_Defaults.InnerXml);
            }
            xpNav_Defaults = xpNav_Entity.SelectSingleNode("DEFAULTRELATIONS/RELATIONLIST");
            if (xpNav_Defaults != null)
            {
                sbXMLFromExcel.Append(xpNav_Defaults.InnerXml);
            }

        }
        #endregion

        #region private bool ProcessWorksheetRow(string strRefName, string strSheetName, XPathNodeIterator xpItr_MappedFields, XPathNodeIterator xpItr_MappedRelations, DataRow dr_Worksheet, Dictionary<string, string> dictCurrentIDs, StringBuilder sbXMLFromExcel)
        private bool ProcessWorksheetRow(string strRefName, string strSheetName, XPathNodeIterator xpItr_MappedFields, XPathNodeIterator xpItr_MappedRelations, DataRow dr_Worksheet, Dictionary<string, string> dictCurrentIDs, StringBuilder sbXMLFromExcel)
        {
            string strID = null;
            bool bProcessed = true;
            Dictionary<string, string> dictErrorFields;
            // With no reference column name there is no check, and the sheet's current ID is
            // recorded as null.
            if (!string.IsNullOrEmpty(strRefName))
            {
                // A missing reference column is logged for each row, because every row of the
                // sheet reaches this check.
                if (!dr_Worksheet.Table.Columns.Contains(strRefName))
                {
                    dictErrorFields = new Dictionary<string, string>();
                    dictErrorFields.Add("KEY", "ERR_ID_DATA_REFCOLUMNNOTFOUND");
                    dictErrorFields.Add("SHEETNAME", strSheetName);
                    dictErrorFields.Add("ERRORCOLUMNNAME", strRefName);
                    dictErrorFields.Add("ERRORCOLUMNVALUE", "");
                    dictErrorFields.Add("ROWIDENTIFIER", strSheetName);
                    LogError("Configuration", "", "", null, null, dictErrorFields, ref str_ImportDataError);
                    return false;
                }
                strID = dr_Worksheet[strRefName].ToString();
                // A row with an empty reference value, including an empty cell, is skipped without
                // an error.
                if (string.IsNullOrEmpty(strID))
                {
                    return false;
                }
            }

            // Records this row's ID as the sheet's current ID, replacing the previous row's value.
            // Field and relation processing receive the dictionary by ref.
            if (!dictCurrentIDs.ContainsKey(strSheetName))
            {
                dictCurrentIDs.Add(strSheetName, strID);
            }
            else
            {
                dictCurrentIDs[strSheetName] = strID;
            }

            // Fields are processed before relations. If the fields fail, the relations are not
            // processed and the row is dropped.
            bProcessed = ProcessFields(strSheetName, xpItr_MappedFields, dr_Worksheet, sbXMLFromExcel, ref dictCurrentIDs, strID);
            if (!bProcessed)
            {
                return bProcessed;
            }
            bProcessed = ProcessRelations(strSheetName, xpItr_MappedRelations, dr_Worksheet, sbXMLFromExcel, ref dictCurrentIDs, strID);
            if (!bProcessed)
            {
                return bProcessed;
            }
            return bProcessed;
        }
        #endregion

        #region private bool ProcessRelations(string strSheetName, XPathNodeIterator xpItr_MappedRelations, DataRow dr_Worksheet, StringBuilder sbXMLFromExcel, ref Dictionary<string, string> dictCurrentIDs, string strRefID)
        private bool ProcessRelations(string strSheetName, XPathNodeIterator xpItr_MappedRelations, DataRow dr_Worksheet, StringBuilder sbXMLFromExcel, ref Dictionary<string, string> dictCurrentIDs, string strRefID)
        {
            XPathNavigator xpNav_TempNode = null;
            string strRelColumName = null;
            DataRow[] arr_ChildDataRows = null;
            string str_ChildSheetName = null;
            string strRelOperation = null;
            bool bProcessed = true;
            Dictionary<string, string> dictErrorFields;
            // Uses up the relation iterator. ProcessWorkSheet selects a new one for each row.
            while (xpItr_MappedRelations.MoveNext())
            {
                xpNav_TempNode = xpItr_MappedRelations.Current.SelectSingleNode("WORKSHEETNAME");
                // When WORKSHEETNAME names a different sheet (ignoring case), the child rows are
                // looked up across the DataSet using the parent row's ID. Otherwise, including
                // when WORKSHEETNAME is missing, the current row is the only child.
                if ((xpNav_TempNode != null) && !xpNav_TempNode.Value.ToUpper().Equals(strSheetName.ToUpper()))
                {
                    str_ChildSheetName = xpNav_TempNode.Value;
                    // The related rows are looked up before REFERENCECOLUMN is checked. A missing
                    // REFERENCECOLUMN then fails the whole row.
                    arr_ChildDataRows = GetRelatedRow(strRefID, xpItr_MappedRelations.Current, dr_Worksheet.Table.DataSet);
                    xpNav_TempNode = xpItr_MappedRelations.Current.SelectSingleNode("REFERENCECOLUMN");
                    if (xpNav_TempNode == null)
                    {
                        dictErrorFields = new Dictionary<string, string>();
                        dictErrorFields.Add("KEY", "ERR_ID_CONFIG_REFCOLUMNNOTFOUND");
                        dictErrorFields.Add("SHEETNAME", str_ChildSheetName);
                        dictErrorFields.Add("ERRORCOLUMNNAME", strRelColumName);
                        dictErrorFields.Add("ERRORCOLUMNVALUE", "");
                        dictErrorFields.Add("ROWIDENTIFIER", strSheetName);
                        LogError("Configuration", "", "", null, null, dictErrorFields, ref str_ImportDataError);
                        return false;
                    }
                    strRelColumName = xpNav_TempNode.Value;
                }
                else
                {
                    str_ChildSheetName = strSheetName;
                    arr_ChildDataRows = new DataRow[1];
                    arr_ChildDataRows[0] = dr_Worksheet;
                }
                // If GetRelatedRow returns null, the relation is skipped without an error.
                if (arr_ChildDataRows != null)
                {
                    xpNav_TempNode = xpItr_MappedRelations.Current.SelectSingleNode("OPERATION");
                    if (xpNav_TempNode == null)
                    {
                        // OPERATION is optional and defaults to CREATE. It is compared ignoring
                        // case.
                        strRelOperation = "CREATE";
                    }
                    else
                    {
                        strRelOperation = xpNav_TempNode.Value;
                    }
                    // A missing RELATIONNAME fails the row and stops the rest of its relations.
                    xpNav_TempNode = xpItr_MappedRelations.Current.SelectSingleNode("RELATIONNAME");
                    if (xpNav_TempNode == null)
                    {
                        dictErrorFields = new Dictionary<string, string>();
                        dictErrorFields.Add("KEY", "ERR_ID_CONFIG_RELNAMENOTFOUND");
                        dictErrorFields.Add("SHEETNAME", str_ChildSheetName);
                        dictErrorFields.Add("ERRORCOLUMNNAME", strRelColumName);
                        dictErrorFields.Add("ERRORCOLUMNVALUE", "");
                        dictErrorFields.Add("ROWIDENTIFIER", strSheetName);
                        LogError("Configuration", "", "", null, null, dictErrorFields, ref str_ImportDataError);
                        return false;
                    }
                    // CREATE builds new related records from the child rows. Any other operation
                    // value is treated as an association with existing records.
                    if (strRelOperation.ToUpper().Equals("CREATE"))
                    {
                        // The call comes before "&& bProcessed", so it still runs after an earlier
                        // relation failed. One failure makes the result false while the later
                        // relations are still processed.
                        bProcessed = ProcessCreateRelations(arr_ChildDataRows, xpItr_MappedRelations.Current, dictCurrentIDs, sbXMLFromExcel) && bProcessed;
                    }
                    else
                    {
                        bProcessed = ProcessRelationAssociation(xpItr_MappedRelations.Current, sbXMLFromExcel, ref dictCurrentIDs, arr_ChildDataRows) && bProcessed;
                    }
                }
            }
            // False if any relation failed. A row with no mapped relations returns true.
            return bProcessed;
        }
        #endregion
    }
    #endregion
}
