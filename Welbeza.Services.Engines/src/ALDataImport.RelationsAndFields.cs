/*
 * Turns the rows of an imported spreadsheet into XML fragments, following XPath configuration
 * nodes that describe relations and mapped fields. ProcessRelationAssociation links an object to
 * related IDs, either from the last ID recorded for a sheet or from a column of related rows.
 * ProcessCreateRelations wraps each related row as a child object and passes it to
 * ProcessWorksheetRow. ProcessFields walks the FIELD nodes: CREATE fields get a generated form ID
 * that is stored in the shared dictCurrentIDs, and all other fields are resolved through
 * ProcessDataforField, which can read another sheet or collect attachment entries into one
 * FILESYSTEM block. Configuration and data problems go through LogError into str_ImportDataError
 * and are signalled by a false or null return. GetDataSetforExcel loads each sheet into a
 * DataTable named after the sheet, and GetImportJob builds and runs a search for one import job
 * record.
 */
using System;
using System.Web.Services;
using System.Text;
using System.IO;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.XPath;

namespace Welbeza.Services.Engines
{
    public partial class ALDataImport:ALBaseEngine
    {
        /// <summary>
        /// Chooses how relation IDs are found. If the first mapped field has no CURRENTSHEETID
        /// node, or its value is "NO" in any case, the IDs come from the MAPPEDCOLUMN of each row
        /// in dr_Relations. Otherwise the single ID last recorded in dictCurrentIDs for the
        /// referenced sheet is used. The result is the chosen helper's success flag.
        /// </summary>
        private bool ProcessRelationAssociation(XPathNavigator xpNav_Relation, StringBuilder sbXMLFromExcel, ref Dictionary<string, string> dictCurrentIDs, System.Data.DataRow[] dr_Relations)
        {
            XPathNavigator xpNode = null;
            bool bRetVal = true;

            // SelectSingleNode returns only the first match, so only the first FIELD under
            // MAPPEDFIELDS decides the mode.
            xpNode = xpNav_Relation.SelectSingleNode("MAPPEDFIELDS/FIELD/CURRENTSHEETID");

            if (xpNode == null || (xpNode.Value.ToUpper().Equals("NO")))
            {
                //Associate not based with CureentID node
                bRetVal = ProcessAssociateRelation(dr_Relations, xpNav_Relation, sbXMLFromExcel);
            }
            else
            {
                //Associate based on CureentID node.
                //For a given Parent, get the child - we get one Chid only

                bRetVal = ProcessAssociateRelation_SheetID(xpNav_Relation, ref dictCurrentIDs, sbXMLFromExcel);
            }
            return bRetVal;
        }


        /// <summary>
        /// Writes exactly one relation element, whose text is the ID stored for SHEETNAME. For
        /// example, RELATIONNAME "OWNER", SHEETNAME "Contacts", dictCurrentIDs["CONTACTS"] = "1234"
        /// and ISPARENT "yes" produce &lt;OWNER TYPE = 'RELATION'
        /// ISPARENT='TRUE'&gt;1234&lt;/OWNER&gt;. Returns false after logging when a node or the
        /// stored ID is missing. In that case nothing has been appended to sbXMLFromExcel.
        /// </summary>
        private bool ProcessAssociateRelation_SheetID(XPathNavigator xpNav_Relation, ref Dictionary<string, string> dictCurrentIDs, StringBuilder sbXMLFromExcel)
        {
            XPathNavigator xpNode = null;
            string strRelationName = null;
            string strSheetName = null;
            string strIsParent = null;
            string strCurrentID = null;
            Dictionary<string, string> dictError = null;

            xpNode = xpNav_Relation.SelectSingleNode("RELATIONNAME");
            if (xpNode == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_RELNAMENOTFOUND");
                dictError.Add("ERRORCOLUMNNAME", "");
                dictError.Add("ERRORCOLUMNVALUE", "");
                // MoveToParent changes the navigator object the caller passed in, so after this
                // error it is left on the parent node, where OBJECTNAME is read for the row
                // identifier.
                xpNav_Relation.MoveToParent();
                dictError.Add("ROWIDENTIFIER", xpNav_Relation.SelectSingleNode("OBJECTNAME").Value);


                LogError("Configuration",
                                "",
                                "",
                                null,
                                null,
                                dictError,
                                ref str_ImportDataError);
                return false;
            }
            strRelationName = xpNode.Value;

            xpNode = xpNav_Relation.SelectSingleNode("MAPPEDFIELDS/FIELD/SHEETNAME");
            if (xpNode == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_REFSHEETNOTFOUND");
                dictError.Add("ERRORCOLUMNNAME", "");
                dictError.Add("ERRORCOLUMNVALUE", "");
                dictError.Add("ROWIDENTIFIER", strRelationName);

                LogError("Configuration",
                                "",
                                "",
                                null,
                                null,
                                dictError,
                                ref str_ImportDataError);
                return false;
            }
            strSheetName = xpNode.Value;

            // The lookup key is the upper-cased sheet name. ProcessFields stores keys exactly as
            // it receives them, so a match needs the stored key to be upper case already. It also
            // needs the sheet's CREATE field to have been processed before this relation.
            if (!dictCurrentIDs.ContainsKey(strSheetName.ToUpper()))
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_SHEETNAMENOTFOUND");
                dictError.Add("ROWIDENTIFIER", strSheetName);
                    LogError("Configuration",
                                "",
                                "",
                                null,
                                null,
                                dictError,
                                ref str_ImportDataError);
                    return false;
            }

            strCurrentID = dictCurrentIDs[strSheetName.ToUpper()];
            xpNode = xpNav_Relation.SelectSingleNode("MAPPEDFIELDS/FIELD/ISPARENT");
            // When ISPARENT is missing, the value defaults to "NO". Only "YES" in any case adds
            // the ISPARENT attribute.
            if (xpNode == null)
            {
                strIsParent = "NO";
            }
            else
            {
                //For Child
                strIsParent = xpNode.Value;
            }



            // The opening tag is left unclosed here so that the optional ISPARENT attribute can be
            // added before the ">".
            sbXMLFromExcel.AppendFormat("<{0} TYPE = 'RELATION'", strRelationName);

            if (!string.IsNullOrEmpty(strIsParent) && strIsParent.ToUpper().Equals("YES"))
            {
                sbXMLFromExcel.Append(" ISPARENT='TRUE'");
            }

            // Format item {1} is the current ID and {0} repeats the relation name for the closing
            // tag.
            sbXMLFromExcel.AppendFormat(">{1}</{0}>", strRelationName, strCurrentID);
            return true;
        }

        /// <summary>
        /// Writes one relation element per row of dr_Relations, using the row's MAPPEDCOLUMN value
        /// passed through TrimAndReplaceSpecialChars. For example, two rows with ParentID "7" and
        /// "9" and relation "MEMBER" give &lt;MEMBER TYPE =
        /// 'RELATION'&gt;7&lt;/MEMBER&gt;&lt;MEMBER TYPE = 'RELATION'&gt;9&lt;/MEMBER&gt;. An empty
        /// array appends nothing and returns true. If a later row fails, the elements already
        /// written for earlier rows remain in sbXMLFromExcel.
        /// </summary>
        private bool ProcessAssociateRelation(System.Data.DataRow[] dr_Relations, XPathNavigator xpNav_Relation, StringBuilder sbXMLFromExcel)
        {
            XPathNavigator xpNode = null;
            string strRelationName = null;
            XPathNavigator xpNavMappedColumn = null;
            string strMappedColumn = null;
            string strIDValue = null;
            Dictionary<string, string> dictError = null;

            xpNode = xpNav_Relation.SelectSingleNode("RELATIONNAME");
            if (xpNode == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_RELNAMENOTFOUND");
                dictError.Add("ERRORCOLUMNNAME", "");
                dictError.Add("ERRORCOLUMNVALUE", "");
                xpNav_Relation.MoveToParent();
                dictError.Add("ROWIDENTIFIER", xpNav_Relation.SelectSingleNode("OBJECTNAME").Value);


                LogError("Configuration",
                                "",
                                "",
                                null,
                                null,
                                dictError,
                                ref str_ImportDataError);
                return false;
            }
            strRelationName = xpNode.Value;

            xpNavMappedColumn = xpNav_Relation.SelectSingleNode("MAPPEDFIELDS/FIELD/MAPPEDCOLUMN");
            if (xpNavMappedColumn == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_MAPPEDCOLUMNNOTFOUND");
                dictError.Add("ROWIDENTIFIER", strRelationName);
                // This error entry reads the NAME of the first mapped field to identify which
                // field is missing its MAPPEDCOLUMN.
                dictError.Add("ERRORCOLUMNNAME", xpNav_Relation.SelectSingleNode("MAPPEDFIELDS/FIELD/NAME").Value);

                LogError("Configuration",
                                "",
                                "",
                                null,
                                null,
                                dictError,
                                ref str_ImportDataError);
                return false;
            }
            strMappedColumn = xpNavMappedColumn.Value;

            foreach (System.Data.DataRow drIDValue in dr_Relations)
            {
                // An empty spreadsheet cell holds DBNull.Value, not null, so it passes this check,
                // and ToString turns it into an empty string.
                if (drIDValue[strMappedColumn] == null)
                {
                    dictError = new Dictionary<string, string>();
                    dictError.Add("KEY", "ERR_ID_DATA_MAPPEDCOLUMNNOTFOUND");
                    dictError.Add("ERRORCOLUMNNAME", strMappedColumn);
                    dictError.Add("ROWIDENTIFIER", strRelationName);

                    LogError("Configuration",
                                    "",
                                    "",
                                    null,
                                    null,
                                    dictError,
                                    ref str_ImportDataError);
                    return false;
                }
                strIDValue = drIDValue[strMappedColumn].ToString();
                sbXMLFromExcel.AppendFormat("<{0} TYPE = 'RELATION'>", strRelationName);
                sbXMLFromExcel.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(strIDValue));
                sbXMLFromExcel.AppendFormat("</{0}>", strRelationName);
            }
            return true;
        }
        /// <summary>
        /// Builds one relation element containing a child object element for each row of
        /// dr_Relations. The fields and relations of each child are filled by ProcessWorksheetRow,
        /// keyed through REFERENCECOLUMN and WORKSHEETNAME. All output is built in a separate
        /// builder and copied to sbXMLFromExcel only after every row succeeds, so a failure leaves
        /// the caller's XML unchanged. An empty dr_Relations array writes nothing and returns true.
        /// </summary>
        private bool ProcessCreateRelations(System.Data.DataRow[] dr_Relations, XPathNavigator xpNav_Relation,
                                        Dictionary<string, string> dictCurrentIDs, StringBuilder sbXMLFromExcel)
        {
            string strWorksheetName = null;
            XPathNavigator xpNode = null;
            string strLinkedColumnName = null;
            XPathNodeIterator xpMappedFields = null;
            XPathNodeIterator xPMappedRelations = null;
            string strCreateRelation = null;
            bool bRetVal = true;
            StringBuilder strbld_Common = null;
            Dictionary<string, string> dictError = null;
            if (dr_Relations.Length > 0)
            {
                xpNode = xpNav_Relation.SelectSingleNode("RELATIONNAME");
                if (xpNode == null)
                {
                    dictError = new Dictionary<string, string>();
                    dictError.Add("KEY", "ERR_ID_CONFIG_RELNAMENOTFOUND");
                    dictError.Add("ERRORCOLUMNNAME", "");
                    dictError.Add("ERRORCOLUMNVALUE", "");
                    xpNav_Relation.MoveToParent();
                    dictError.Add("ROWIDENTIFIER", xpNav_Relation.SelectSingleNode("OBJECTNAME").Value);


                    LogError("Configuration",
                                    "",
                                    "",
                                    null,
                                    null,
                                    dictError,
                                    ref str_ImportDataError);
                    return false;
                }
                strCreateRelation = xpNode.Value;

                // WORKSHEETNAME, REFERENCECOLUMN and OBJECTNAME must all be present. Each missing
                // node is logged with its own key, and the method stops at the first one that is
                // missing.
                xpNode = xpNav_Relation.SelectSingleNode("WORKSHEETNAME");
                if (xpNode == null)
                {
                    dictError = new Dictionary<string, string>();
                    dictError.Add("KEY", "ERR_ID_CONFIG_RELSHEETNAMENOTFOUND");
                    dictError.Add("ERRORCOLUMNNAME", strCreateRelation);

                    LogError("Configuration",
                                    "",
                                    "",
                                    null,
                                    null,
                                    dictError,
                                    ref str_ImportDataError);
                    return false;
                }
                strWorksheetName = xpNode.Value;

                xpNode = xpNav_Relation.SelectSingleNode("REFERENCECOLUMN");
                if (xpNode == null)
                {
                    dictError = new Dictionary<string, string>();
                    dictError.Add("KEY", "ERR_ID_CONFIG_REFCOLUMNNOTFOUND");
                    dictError.Add("ROWIDENTIFIER", strCreateRelation);

                    LogError("Configuration",
                                    "",
                                    "",
                                    null,
                                    null,
                                    dictError,
                                    ref str_ImportDataError);
                    return false;
                }
                strLinkedColumnName = xpNode.Value;

                xpNode = xpNav_Relation.SelectSingleNode("OBJECTNAME");
                if (xpNode == null)
                {
                    dictError = new Dictionary<string, string>();
                    dictError.Add("KEY", "ERR_ID_CONFIG_CONFIGNOTFOUND");
                    dictError.Add("ROWIDENTIFIER", "OBJECTNAME");

                    LogError("Configuration",
                                    "",
                                    "",
                                    null,
                                    null,
                                    dictError,
                                    ref str_ImportDataError);
                    return false;
                }
                // The builder starts with a capacity of 1000 characters and grows as needed. It is
                // created only after every configuration check has passed.
                strbld_Common = new StringBuilder(1000);

                string strObjectName = xpNode.Value;
                // The resulting shape is <REL TYPE = 'RELATION'><OBJ>…</OBJ><OBJ>…</OBJ></REL>,
                // with REL taken from RELATIONNAME and OBJ from OBJECTNAME.
                strbld_Common.Append("<" + strCreateRelation + " TYPE = 'RELATION'>");
                foreach (System.Data.DataRow drIDValue in dr_Relations)
                {
                    strbld_Common.Append("<" + strObjectName + ">");
                    // Fresh iterators are selected for every row because an XPathNodeIterator only
                    // moves forward and cannot be rewound once it has been read.
                    xpMappedFields = xpNav_Relation.Select("MAPPEDFIELDS/FIELD");
                    xPMappedRelations = xpNav_Relation.Select("MAPPEDRELATIONS/RELATIONSHIP");
                    bRetVal = ProcessWorksheetRow(strLinkedColumnName, strWorksheetName, xpMappedFields, xPMappedRelations,
                                                    drIDValue, dictCurrentIDs, strbld_Common);
                    // On the first failed row the method returns at once. The partly built
                    // strbld_Common is discarded without being copied to sbXMLFromExcel.
                    if ((!bRetVal))
                    {

                        return bRetVal;

                    }
                    // Defaults are appended inside the current object element, after the row's own
                    // fields and before its closing tag.
                    AddDefaults(xpNav_Relation, strbld_Common);
                    strbld_Common.Append("</" + strObjectName + ">");
                }

                strbld_Common.Append("</" + strCreateRelation + ">");

                sbXMLFromExcel.Append(strbld_Common.ToString());
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns the rows of the WORKSHEETNAME table whose PARENREFCOLUMN column equals strRefID
        /// as a string. For example, column "OrderNo" and strRefID "A17" give the filter "[OrderNo]
        /// = 'A17'". A null return means a configuration or sheet error was logged. An empty array
        /// means the lookup worked but no row matched, so callers must treat the two cases
        /// differently.
        /// </summary>
        private System.Data.DataRow[] GetRelatedRow(string strRefID, XPathNavigator xpNav_Relation, System.Data.DataSet ds_Excel)
        {
            XPathNavigator xpNode = null;
            string strWorkSheetName = null;
            System.Data.DataTable dt_CurSheet = null;
            string strFilterKey = null;
            string strLookupColumn = null;
            Dictionary<string, string> dictError = null;

            xpNode = xpNav_Relation.SelectSingleNode("WORKSHEETNAME");
            if (xpNode == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_SHEETNAMENOTFOUND");
                // The row identifier for this error is read from RELATIONNAME on the same relation
                // node.
                dictError.Add("ROWIDENTIFIER", xpNav_Relation.SelectSingleNode("RELATIONNAME").Value);
                LogError("Configuration",
                            "",
                            "",
                            null,
                            null,
                            dictError,
                            ref str_ImportDataError);
                return null;
            }
            strWorkSheetName = xpNode.Value;
            // DataSet.Tables returns null for an unknown name. GetDataSetforExcel strips "$" and
            // "'" from sheet names, so WORKSHEETNAME must be written in that stripped form.
            dt_CurSheet = ds_Excel.Tables[strWorkSheetName];
            if (dt_CurSheet == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_DATA_WORKSHEETNOTFOUND");
                dictError.Add("SHEETNAME", strWorkSheetName);
                LogError("Configuration",
                            "",
                            "",
                            null,
                            null,
                            dictError,
                            ref str_ImportDataError);
                return null;
            }

            // The element name is "PARENREFCOLUMN" as spelled here, so the configuration must use
            // exactly that name.
            xpNode = xpNav_Relation.SelectSingleNode("PARENREFCOLUMN");
            if (xpNode == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_PARENTREFNOTFOUND");
                dictError.Add("ROWIDENTIFIER", strWorkSheetName);
                LogError("Configuration",
                            "",
                            "",
                            null,
                            null,
                            dictError,
                            ref str_ImportDataError);
                return null;
            }
            strLookupColumn = xpNode.Value;


            // The value is put in quotes, so the DataTable expression compares it as a string. The
            // column name is put in brackets so that names with spaces still work.
            strFilterKey = "[" + strLookupColumn + "] = '" + strRefID + "'";

            return dt_CurSheet.Select(strFilterKey);
        }

        /// <summary>
        /// Writes one &lt;NAME&gt;value&lt;/NAME&gt; element for each mapped FIELD of the worksheet
        /// row, in iterator order. When CREATE is "YES", a new form ID is generated and recorded in
        /// dictCurrentIDs under strSheetName, replacing any ID from an earlier row. Relations
        /// processed later therefore see the latest ID. Every other field is resolved by
        /// ProcessDataforField. Attachment entries from any field collect in sbFileSystem and are
        /// written once, after all fields, as a single FILESYSTEM element.
        /// </summary>
        private bool ProcessFields(string strSheetName, XPathNodeIterator xpItr_MappedFields, System.Data.DataRow dr_Worksheet,
                                    StringBuilder sbXMLFromExcel, ref Dictionary<string, string> dictCurrentIDs, string strRefID)
        {
            XPathNavigator xpNode = null;
            string strFieldName = null;
            string strFieldXML = null;
            string strFormID = null;
            bool bRetVal = true;
            StringBuilder sbFileSystem = null;
            StringBuilder sbXMLFromExcel_Field = null;
            Dictionary<string, string> dictError = null;

            // One shared attachment buffer serves all fields of the row, so the attachments of
            // several attachment fields end up in the same FILESYSTEM element.
            sbFileSystem = new StringBuilder(200);

            while (xpItr_MappedFields.MoveNext())
            {
                // The flag is reset for every field so that the result of the previous field
                // cannot affect this one.
                bRetVal = true;
                xpNode = xpItr_MappedFields.Current.SelectSingleNode("NAME");
                if (xpNode == null)
                {
                    dictError = new Dictionary<string, string>();
                    dictError.Add("KEY", "ERR_ID_CONFIG_FIELDNAMENOTFOUND");
                    dictError.Add("ROWIDENTIFIER", strSheetName);
                    LogError("Configuration",
                       "",
                       "",
                       null,
                       null,
                       dictError,
                       ref str_ImportDataError);
                    return false;
                }

                if (xpNode != null)
                {
                    strFieldName = xpNode.Value;
                    // Each field is built in its own builder and copied to sbXMLFromExcel only
                    // when it is complete. A failing field therefore leaves no half-written tag,
                    // although fields written before it remain.
                    sbXMLFromExcel_Field = new StringBuilder(100);
                    sbXMLFromExcel_Field.Append("<" + strFieldName + ">");

                    //Check the Create attribute for FormID
                    xpNode = xpItr_MappedFields.Current.SelectSingleNode("CREATE");
                    // The CREATE check accepts "YES" in any case. Any other value, or no CREATE
                    // node at all, sends the field to the normal data path.
                    if (xpNode != null && xpNode.Value.ToUpper().Equals("YES"))
                    {
                        strFormID = MappedField_FormID(strSheetName, dr_Worksheet, xpItr_MappedFields.Current);
                        sbXMLFromExcel_Field.Append(strFormID);

                        // An existing entry is overwritten, not duplicated, so the dictionary
                        // holds at most one current ID per sheet name.
                        if (dictCurrentIDs.ContainsKey(strSheetName))
                        {
                            dictCurrentIDs[strSheetName] = strFormID;
                        }
                        else
                        {
                            dictCurrentIDs.Add(strSheetName, strFormID);
                        }
                    }
                    else
                    {
                        // strFieldXML is passed by ref and receives this field's converted value.
                        // sbFileSystem gains FILE or BINDER entries when the field is an
                        // attachment field.
                        bRetVal = ProcessDataforField(xpItr_MappedFields.Current, strRefID, dr_Worksheet, ref strFieldXML, sbFileSystem);
                        if (bRetVal)
                        {
                            sbXMLFromExcel_Field.Append(strFieldXML);
                        }
                        else
                        {
                            return bRetVal;
                        }

                    }
                    sbXMLFromExcel_Field.Append("</" + strFieldName + ">");
                    sbXMLFromExcel.Append(sbXMLFromExcel_Field.ToString());
                }
            }

            // The FILESYSTEM wrapper is written only when at least one attachment entry was
            // collected for this row.
            if (sbFileSystem != null && sbFileSystem.Length > 0)
            {
                sbXMLFromExcel.Append("<FILESYSTEM>");
                sbXMLFromExcel.Append(sbFileSystem.ToString());
                sbXMLFromExcel.Append("</FILESYSTEM>");
            }

            return true;
        }
        /// <summary>
        /// Produces the XML text for one non-CREATE field. The DATATYPE is upper-cased and defaults
        /// to STRING. The source row depends on SHEETNAME: if it is absent or equals the current
        /// table name, the current row is used; otherwise a row is looked up in the named sheet by
        /// PARENTREFID, and ATTACHMENTS fields on another sheet are handed to ProcessAttachments.
        /// The cell value is then checked by ValidateField and converted by GetFieldXML. On
        /// validation failure the error key is taken from the field's own ERRORS configuration.
        /// </summary>
        private bool ProcessDataforField(XPathNavigator xpNav_Field, string strRefID, System.Data.DataRow dr_Worksheet,
            ref string strFieldXML, StringBuilder sbFileSystem)
        {
            XPathNavigator xpNode = null;
            System.Data.DataRow dr_CurrentRow = null;
            string strFieldValue = null;
            string strCurrency = null;
            string strDataType = null;
            string strFieldDataSize = null;
            bool isMandatory = false;
            Dictionary<string, string> dictError = null;
            //Get the Current Row from current Sheet or specified Sheet based on 
            //PARENTREFID attribute
            xpNode = xpNav_Field.SelectSingleNode("DATATYPE");
            if (xpNode != null)
            {
                strDataType = xpNode.Value.ToUpper();
            }
            else
            {
                strDataType = "STRING";
            }

            xpNode = xpNav_Field.SelectSingleNode("SHEETNAME");
            // String.Equals here is ordinal and case-sensitive, so SHEETNAME must match the table
            // name exactly to count as the current sheet. An ATTACHMENTS field that names its own
            // sheet takes the normal value path.
            if (xpNode == null || (xpNode.Value.Equals(dr_Worksheet.Table.TableName)))
            {
                dr_CurrentRow = dr_Worksheet;
            }
            else if (!strDataType.ToUpper().Equals("ATTACHMENTS"))
            {
                dr_CurrentRow = GetDataRowForField(xpNav_Field, strRefID, dr_Worksheet.Table.TableName, dr_Worksheet.Table.DataSet);
            }
            else
            {
                return ProcessAttachments(xpNav_Field, strRefID, dr_Worksheet.Table.TableName,
                    dr_Worksheet.Table.DataSet, ref strFieldXML, sbFileSystem);
            }



            // When no row is found in the other sheet, this is not treated as an error: the method
            // returns true without writing strFieldXML.
            if (dr_CurrentRow != null)
            {
                // A CURRENCY field needs a second column, MAPPEDCURRENCYCOLUMN, for the currency
                // code. GetFieldXML writes that code next to the amount.
                if (strDataType.Equals("CURRENCY"))
                {
                    xpNode = xpNav_Field.SelectSingleNode("MAPPEDCURRENCYCOLUMN");
                    if (xpNode == null)
                    {
                        dictError = new Dictionary<string, string>();
                        dictError.Add("KEY", "ERR_ID_CONFIG_CURRENCYCOLUMNNOTFOUND");
                        dictError.Add("ROWIDENTIFIER", dr_Worksheet.Table.TableName);
                        dictError.Add("ERRORCOLUMNNAME", xpNav_Field.SelectSingleNode("NAME").Value);
                        LogError("Configuration",
                                    "",
                                    "",
                                    null,
                                    null,
                                    dictError,
                                    ref str_ImportDataError);
                        return false;
                    }
                    if (dr_CurrentRow[xpNode.Value] == null)
                    {
                        dictError = new Dictionary<string, string>();
                        dictError.Add("KEY", "ERR_ID_DATA_MAPPEDCOLUMNNOTFOUND");
                        dictError.Add("ROWIDENTIFIER", dr_Worksheet.Table.TableName);
                        dictError.Add("ERRORCOLUMNNAME", xpNode.Value);
                        LogError("Configuration",
                                    "",
                                    "",
                                    null,
                                    null,
                                    dictError,
                                    ref str_ImportDataError);
                        return false;
                    }
                    strCurrency = dr_CurrentRow[xpNode.Value].ToString();
                }
                xpNode = xpNav_Field.SelectSingleNode("MAPPEDCOLUMN");
                if (xpNode == null)
                {
                    dictError = new Dictionary<string, string>();
                    dictError.Add("KEY", "ERR_ID_CONFIG_MAPPEDCOLUMNNOTFOUND");
                    dictError.Add("ROWIDENTIFIER", dr_Worksheet.Table.TableName);
                    dictError.Add("ERRORCOLUMNNAME", xpNav_Field.SelectSingleNode("NAME").Value);
                    LogError("Configuration",
                                "",
                                "",
                                null,
                                null,
                                dictError,
                                ref str_ImportDataError);
                    return false;
                }
                if (dr_CurrentRow[xpNode.Value] == null)
                {
                    dictError = new Dictionary<string, string>();
                    dictError.Add("KEY", "ERR_ID_DATA_MAPPEDCOLUMNNOTFOUND");
                    dictError.Add("ROWIDENTIFIER", dr_Worksheet.Table.TableName);
                    dictError.Add("ERRORCOLUMNNAME", xpNode.Value);
                    LogError("Configuration",
                                "",
                                "",
                                null,
                                null,
                                dictError,
                                ref str_ImportDataError);
                    return false;
                }
                strFieldValue = dr_CurrentRow[xpNode.Value].ToString();
                // MANDATORY counts only as "YES" in any case. DATASIZE stays null when it is not
                // configured, and both values are passed on to ValidateField.
                xpNode = xpNav_Field.SelectSingleNode("MANDATORY");
                if (xpNode != null && (xpNode.Value.ToUpper().Equals("YES")))
                {
                    isMandatory = true;
                }

                xpNode = xpNav_Field.SelectSingleNode("DATASIZE");
                if (xpNode != null)
                {
                    strFieldDataSize = xpNode.Value;
                }

                if (ValidateField(strDataType, strFieldValue, strFieldDataSize, strCurrency, isMandatory))
                {
                    strFieldXML = GetFieldXML(strDataType, strFieldValue, strCurrency);
                }
                else
                {
                    dictError = new Dictionary<string, string>();
                    // An empty value in a mandatory field is reported with MANDATORYERRORSTRING.
                    // Every other validation failure uses VALIDATIONFAILED, and both keys come
                    // from the field's ERRORS node.
                    if (isMandatory && string.IsNullOrEmpty(strFieldValue))
                    {
                        dictError.Add("KEY", xpNav_Field.SelectSingleNode("ERRORS/MANDATORYERRORSTRING").Value);
                    }
                    else
                    {
                        dictError.Add("KEY", xpNav_Field.SelectSingleNode("ERRORS/VALIDATIONFAILED").Value);
                    }
                    dictError.Add("ROWIDENTIFIER", dr_Worksheet.Table.TableName);
                    dictError.Add("ERRORCOLUMNNAME", xpNav_Field.SelectSingleNode("NAME").Value);
                    // ERRORCOLUMNVALUE carries the row reference strRefID, not the rejected cell
                    // value.
                    dictError.Add("ERRORCOLUMNVALUE", strRefID);
                    LogError("Configuration",
                                "",
                                "",
                                null,
                                null,
                                dictError,
                                ref str_ImportDataError);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Collects the files listed for one attachment field. It selects rows of the SHEETNAME
        /// sheet where the PARENTREFID column equals strRefID, optionally where SHEETREFCOLUMN
        /// equals the current worksheet name, and where FIELDNAMECOLUMN equals the field NAME. Each
        /// row's MAPPEDCOLUMN value names a file under strFolderPath. Every file that exists inside
        /// that folder becomes a FILE entry in sbFileSystem, and each missing file is logged as
        /// InvalidData without stopping the loop. Returns false only when the attachment sheet is
        /// missing.
        /// </summary>
        private bool ProcessAttachments(XPathNavigator xpNav_Field, string strRefID, string strWorkSheetName,
            System.Data.DataSet ds_Excel, ref string strFieldXML, StringBuilder sbFileSystem)
        {
            XPathNavigator xpNode = null;
            System.Data.DataTable dt_Attachments = null;
            string strLookupColumn = null;
            string strFilter_tableKey = null;
            string strFieldName = null;
            string strIsBinderField = null;
            string strMappedColumn = null;
            System.Data.DataRow[] drAttatchments = null;
            int intAttachmentCount = 0;
            string strAttachment = null;
            string strAttachmentPath = null;
            string strFileSize = null;
            bool bFileExists = true;
            int nFileCount = 0;
            string binderconfigname = null;
            Dictionary<string, string> dictError = null;

            xpNode = xpNav_Field.SelectSingleNode("SHEETNAME");
            dt_Attachments = ds_Excel.Tables[xpNode.Value];
            if (dt_Attachments == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_DATA_WORKSHEETNOTFOUND");
                dictError.Add("SHEETNAME", xpNode.Value);
                LogError("Configuration",
                            "",
                            "",
                            null,
                            null,
                            dictError,
                            ref str_ImportDataError);
                return false;
            }
            xpNode = xpNav_Field.SelectSingleNode("PARENTREFID");
            // strRefID is inserted without quotes, so it must be a valid literal in DataTable
            // expression syntax, such as a number. For example, PARENTREFID "RefID",
            // SHEETREFCOLUMN "Sheet", worksheet "Orders", FIELDNAMECOLUMN "Field" and NAME "DOCS"
            // give "[RefID] = 42 and [Sheet] = 'Orders' and [Field] = 'DOCS'".
            strFilter_tableKey = "[" + xpNode.Value + "] = " + strRefID;
            if (xpNode == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_PARENTREFNOTFOUND");
                dictError.Add("ROWIDENTIFIER", dt_Attachments.TableName);
                dictError.Add("ERRORCOLUMNNAME", xpNode.Value);
                LogError("Configuration",
                            "",
                            "",
                            null,
                            null,
                            dictError,
                            ref str_ImportDataError);
                return false;
            }

            // When USESHEETFORREF is "YES", the rows are also narrowed to the worksheet currently
            // being imported. This lets one attachment sheet serve several data sheets.
            xpNode = xpNav_Field.SelectSingleNode("USESHEETFORREF");
            if (xpNode != null && xpNode.Value.ToUpper().Equals("YES"))
            {
                xpNode = xpNav_Field.SelectSingleNode("SHEETREFCOLUMN");
                strFilter_tableKey = strFilter_tableKey + " and [" + xpNode.Value + "] = '" + strWorkSheetName + "'";
            }

            strIsBinderField = "NO";
            xpNode = xpNav_Field.SelectSingleNode("NAME");
            strFieldName = xpNode.Value;

            xpNode = xpNav_Field.SelectSingleNode("FIELDNAMECOLUMN");
            strLookupColumn = xpNode.Value;
            // The field-name condition is always appended, so the attachment sheet holds the rows
            // of every attachment field, told apart by the FIELDNAMECOLUMN value.
            strFilter_tableKey = strFilter_tableKey + " and [" + strLookupColumn + "] = '" + strFieldName + "'";

            xpNode = xpNav_Field.SelectSingleNode("ISBINDER");
            if (xpNode != null && xpNode.Value.ToUpper().Equals("YES"))
            {
                strIsBinderField = "YES";
            }

            xpNode = xpNav_Field.SelectSingleNode("MAPPEDCOLUMN");
            strMappedColumn = xpNode.Value;

            //Currently for attachments, having only filter criteria
            drAttatchments = dt_Attachments.Select(strFilter_tableKey);
            if (drAttatchments != null && drAttatchments.Length > 0)
            {
                // For binder fields, the FILE entries are wrapped in a BINDER element that is
                // opened here and closed after the loop.
                if (strIsBinderField.ToUpper().Equals("YES"))
                {
                    xpNode = xpNav_Field.SelectSingleNode("BINDERCONFIGNAME");
                    if (xpNode != null && !string.IsNullOrEmpty(xpNode.Value))
                    {

                        binderconfigname = xpNode.Value;
                    }

                    if (binderconfigname != null)
                    {
                        // The configured binder name is written as a NAME element just before the
                        // BINDER element, not inside it.
                        sbFileSystem.Append("<NAME>" + binderconfigname + "</NAME>");
                    }

                    sbFileSystem.AppendFormat("<BINDER Operation='Create'>\r\n" +
                                                    "                                                    <NAME>{0}</NAME>\r\n" +
                                                    "                                                    <FIELDNAME>{0}</FIELDNAME>", strFieldName);
                }

                foreach (System.Data.DataRow drCurrent_attachment in drAttatchments)
                {
                    bFileExists = true;
                    strAttachment = drCurrent_attachment[strMappedColumn].ToString();
                    strAttachment = ALCommon.ReplaceSpecialChars(strAttachment);
                    strAttachmentPath = strFolderPath + "\\" + strAttachment;
                    // A file name such as "..\other\a.pdf" resolves outside strFolderPath, so it
                    // is treated exactly like a file that does not exist.
                    if (!IsPathInFolder(strFolderPath, strAttachmentPath) || !File.Exists(strAttachmentPath))
                    {
                        bFileExists = false;

                    }
                    if (bFileExists)
                    {
                        nFileCount++;
                        // The order number is a post-increment that counts only files that exist.
                        // The first file found gets Order='0' and the next Order='1', with no gaps
                        // left by missing files.
                        sbFileSystem.AppendFormat("<FILE Operation='Create' Order='{0}'><FIELDNAME>{1}</FIELDNAME><NAME>",
                            intAttachmentCount++, strFieldName); //intAttachmentCount is sequence 

                        sbFileSystem.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(strAttachment));

                        sbFileSystem.AppendFormat("</NAME><DISPLAYNAME>");
                        sbFileSystem.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(strAttachment));
                        sbFileSystem.AppendFormat("</DISPLAYNAME><PATH>");
                        sbFileSystem.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(strAttachmentPath));
                        sbFileSystem.AppendFormat("</PATH><NEWPATH>");
                        sbFileSystem.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(strAttachmentPath));
                        sbFileSystem.AppendFormat("</NEWPATH>");
                        // FileInfo.Length gives the file size in bytes, written as a decimal
                        // string.
                        strFileSize = ((new FileInfo(strAttachmentPath)).Length).ToString();
                        sbFileSystem.AppendFormat("<FILESIZE>{0}</FILESIZE></FILE>", strFileSize);
                        strFileSize = null;
                    }
                    else
                    {
                        // A missing file is logged but does not make the method fail. Valid files
                        // of the same field are still written, and the method returns true.
                        dictError = new Dictionary<string, string>();
                        dictError.Add("KEY", "ERR_ID_FILENOTSPECIFIED");
                        dictError.Add("ERRORCOLUMNVALUE", strAttachment);
                        dictError.Add("ERRORCOLUMNNAME", strFieldName);
                        dictError.Add("ROWIDENTIFIER", strRefID);
                        dictError.Add("SHEETNAME", strWorkSheetName);
                        LogError("InvalidData",
                                    "",
                                    "",
                                    null,
                                    null,
                                    dictError,
                                    ref str_ImportDataError);
                    }
                }



                if (strIsBinderField.ToUpper().Equals("YES"))
                {
                    sbFileSystem.Append("</BINDER>");
                }
            }
            else
            {
                // When no attachment rows match, an empty BINDER element with only NAME and
                // FIELDNAME is written, whether or not the field is configured as a binder.
                sbFileSystem.AppendFormat("<BINDER Operation='Create'>\r\n" +
                                                "                                                    <NAME>{0}</NAME>\r\n" +
                                                "                                                    <FIELDNAME>{0}</FIELDNAME>\r\n" +
                                        "                                            </BINDER>", strFieldName);
            }
            return true;

        }
        /// <summary>
        /// Tests whether strPath resolves to a location inside strFolder. Both paths are made
        /// absolute and compared as prefixes, ignoring case. A trailing separator is added to the
        /// base, so a folder "files" does not match a path in "files2". A null folder is treated as
        /// an empty string. Any exception from Path.GetFullPath, for example on invalid characters,
        /// returns false.
        /// </summary>
        private static bool IsPathInFolder(string strFolder, string strPath)
        {
            try
            {
                string strBase = Path.GetFullPath((strFolder ?? string.Empty).TrimEnd('\\', '/') + "\\");
                string strFull = Path.GetFullPath(strPath);
                return strFull.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Converts a validated cell value into XML text for its DATATYPE. An empty or null value
        /// gives an empty string for every type. Numbers are parsed with the culture named by
        /// getCurrentCulture, after removing that culture's group separator, and are written back
        /// with ToString in the thread's current culture. Parse failures and overflow are not
        /// caught here and reach the caller as exceptions.
        /// </summary>
        private string GetFieldXML(string strDataType, string strValue, string strCurrency)
        {
            DateTime dtCurrentDateTime = DateTime.Now;
            CultureInfo currentCulture = null;
            if (!string.IsNullOrEmpty(strValue))
            {
                currentCulture = new CultureInfo(getCurrentCulture());

                switch (strDataType.ToUpper())
                {
                    case "CURRENCY":
                        // Remove group separator and format to the culture format.
                        strValue = strValue.Replace(currentCulture.NumberFormat.CurrencyGroupSeparator, "");
                        // For example, with an en-US culture, "1,234.50" becomes "1234.50", is
                        // parsed as a decimal, and is written as the AMOUNT element, preceded by
                        // the currency code taken from the currency column.
                        return "<CURRENCY>" + strCurrency + "</CURRENCY><AMOUNT>" + Convert.ChangeType(strValue, typeof(decimal), currentCulture).ToString() + "</AMOUNT>";

                    case "DATETIME":
                        // DateTime.Parse uses the thread's current culture, not currentCulture.
                        // Each component is then written as a plain integer with no zero padding,
                        // so minute 5 becomes <MINUTE>5</MINUTE>.
                        dtCurrentDateTime = DateTime.Parse(strValue);
                        return "<DAY>" + dtCurrentDateTime.Day + "</DAY>" +
                            "<MONTH>" + dtCurrentDateTime.Month + "</MONTH>" +
                            "<YEAR>" + dtCurrentDateTime.Year + "</YEAR>" +
                            "<HOUR>" + dtCurrentDateTime.Hour + "</HOUR>" +
                            "<MINUTE>" + dtCurrentDateTime.Minute + "</MINUTE>" +
                            "<SECOND>" + dtCurrentDateTime.Second + "</SECOND>";

                    case "XML":
                        // An XML value is returned as it is, so the cell must already hold
                        // well-formed markup.
                        return strValue;

                    case "INTEGER":
                        // Remove group separator and format to the culture format.
                        strValue = strValue.Replace(currentCulture.NumberFormat.NumberGroupSeparator, "");
                        // Int64 parsing accepts only whole numbers: a value such as "12.5" throws
                        // a FormatException, and a value beyond the Int64 range throws an
                        // OverflowException.
                        return Convert.ChangeType(strValue, typeof(Int64), currentCulture).ToString();

                    case "FLOAT":
                        // Remove group separator and format to the culture format.
                        strValue = strValue.Replace(currentCulture.NumberFormat.NumberGroupSeparator, "");
                        return Convert.ChangeType(strValue, typeof(Decimal), currentCulture).ToString();

                    default:
                        // Trim and replace char for uanble to translate chars
                        return ALSpecialCharHandling.TrimAndReplaceSpecialChars(strValue);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the row in the SHEETNAME sheet that belongs to the current reference. The filter
        /// is the PARENTREFID column equal to strRefID, optionally also SHEETREFCOLUMN equal to the
        /// current worksheet name, as in "RefID = 42 and [Sheet] = 'Orders'". Returns the first
        /// matching row, null when nothing matches, or null after logging when the sheet is
        /// missing.
        /// </summary>
        private System.Data.DataRow GetDataRowForField(XPathNavigator xpNav_Field, string strRefID, string strWorkSheetName,
            System.Data.DataSet ds_Excel)
        {
            XPathNavigator xpNode = null;
            System.Data.DataTable dt_CurWorksheet = null;
            string strFilter_tableKey = null;
            System.Data.DataRow[] drCurRows = null;
            Dictionary<string, string> dictError = null;

            xpNode = xpNav_Field.SelectSingleNode("SHEETNAME");
            dt_CurWorksheet = ds_Excel.Tables[xpNode.Value];
            if (dt_CurWorksheet == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_PARENTREFNOTFOUND");
                dictError.Add("ROWIDENTIFIER", xpNode.Value);
                LogError("Configuration",
                            "",
                            "",
                            null,
                            null,
                            dictError,
                            ref str_ImportDataError);
                return null;
            }
            xpNode = xpNav_Field.SelectSingleNode("PARENTREFID");
            // The column name is not bracketed and the value is not quoted. The PARENTREFID column
            // must therefore be a plain identifier, and strRefID must be a valid expression
            // literal.
            strFilter_tableKey = xpNode.Value + " = " + strRefID;
            if (dt_CurWorksheet == null)
            {
                dictError = new Dictionary<string, string>();
                dictError.Add("KEY", "ERR_ID_CONFIG_PARENTREFNOTFOUND");
                dictError.Add("SHEETNAME", dt_CurWorksheet.TableName);
                dictError.Add("ERRORCOLUMNNAME", xpNode.Value);
                LogError("Configuration",
                            "",
                            "",
                            null,
                            null,
                            dictError,
                            ref str_ImportDataError);
                return null;
            }

            xpNode = xpNav_Field.SelectSingleNode("USESHEETFORREF");
            if (xpNode != null && xpNode.Value.ToUpper().Equals("YES"))
            {
                xpNode = xpNav_Field.SelectSingleNode("SHEETREFCOLUMN");
                strFilter_tableKey = strFilter_tableKey + " and [" + xpNode.Value + "] = '" + strWorkSheetName + "'";
            }

            drCurRows = dt_CurWorksheet.Select(strFilter_tableKey);
            if (drCurRows.Length == 0)
            {
                return null;
            }
            // When several rows match, only the first is used and the rest are ignored.
            return (drCurRows[0]);
        }

        /// <summary>
        /// The form ID comes only from ALCommon.GenerateUniqueID, which fills a ulong through ref.
        /// The ID is returned as its decimal string.
        /// </summary>
        private string MappedField_FormID(string strSheetName, System.Data.DataRow dr_Worksheet, XPathNavigator xpNav_Field)
        {
            string strFormID = null;
            ulong ulFormID = 0;

            ALCommon.GenerateUniqueID(ref ulFormID);
            strFormID = ulFormID.ToString();

            return strFormID;
        }

        /// <summary>
        /// Runs a search for the IMPORTJOB entity whose IMPORTJOBID equals ImportJobID, asking for
        /// IMPORTJOBID, FOLDERNAME, IMPORTFILE and TYPE. The session attributes are filled from the
        /// UserID, Language, TenantName and SessionID members. The search result is returned
        /// through SearchResult, and the method's return value is the error string from
        /// GetHierarchialData.
        /// </summary>
        private string GetImportJob(string ImportJobID, ref string SearchResult)
        {
            StringBuilder       strbld_Search;
            WelbezaSearch     objALSearchEng;
            string              strError = null;

            strbld_Search = new StringBuilder(500);

            // Format items {0} to {3} fill the SESSIONINFO attributes and {4} fills the filter
            // value. AUTHORIZATIONREQUIRED is set to FALSE in the request.
            strbld_Search.AppendFormat("<SEARCH>\r\n" +
                                                "                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>\r\n" +
                                                "                                                <TARGETOBJECT>IMPORTJOB</TARGETOBJECT>\r\n" +
                                                "                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>\r\n" +
                                                "                                                <SESSIONINFO UserID='{0}' Language='{1}' TenantName='{2}' SessionID='{3}'/>\r\n" +
                                                "                                                <TARGETENTITY>\r\n" +
                                                "\t                                                <FILTERLIST>\r\n" +
                                                "\t\t                                                <FILTER>\r\n" +
                                                "\t\t\t                                                <FILTERID>1</FILTERID>\r\n" +
                                                "\t\t\t                                                <EXPRESSION>IMPORTJOBID</EXPRESSION>\r\n" +
                                                "\t\t\t                                                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>\r\n" +
                                                "\t\t\t                                                <OPERATOR>EQUALTO</OPERATOR>\r\n" +
                                                "\t\t\t                                                <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>\r\n" +
                                                "\t\t                                                </FILTER>\r\n" +
                                                "\t                                                </FILTERLIST>\r\n" +
                                                "\t                                                <SELECTLIST>\r\n" +
                                                "\t\t                                                <EXPRESSION>\r\n" +
                                                "\t\t\t                                                <FIELDNAME>IMPORTJOBID</FIELDNAME>\r\n" +
                                                "\t\t\t                                                <ALIAS>IMPORTJOBID</ALIAS>\r\n" +
                                                "\t\t                                                </EXPRESSION>\r\n" +
                                                "                                                        <EXPRESSION>\r\n" +
                                                "\t\t\t                                                <FIELDNAME>FOLDERNAME</FIELDNAME>\r\n" +
                                                "\t\t\t                                                <ALIAS>FOLDERNAME</ALIAS>\r\n" +
                                                "\t\t                                                </EXPRESSION>\r\n" +
                                                "\t\t                                                <EXPRESSION>\r\n" +
                                                "\t\t\t                                                <FIELDNAME>IMPORTFILE</FIELDNAME>\r\n" +
                                                "\t\t\t                                                <ALIAS>IMPORTFILE</ALIAS>\r\n" +
                                                "\t\t                                                </EXPRESSION>\t\r\n" +
                                                "                                                         <EXPRESSION>\r\n" +
                                                "\t\t\t                                                <FIELDNAME>TYPE</FIELDNAME>\r\n" +
                                                "\t\t\t                                                <ALIAS>TYPE</ALIAS>\r\n" +
                                                "\t\t                                                </EXPRESSION>\t\t                                        \r\n" +
                                                "\t                                                </SELECTLIST>\r\n" +
                                                "                                                </TARGETENTITY>\r\n" +
                                            "                                            </SEARCH>"
                                            , UserID, Language, TenantName, SessionID, ImportJobID);

            objALSearchEng = new WelbezaSearch(UserID, Language, TenantName);

            strError = objALSearchEng.GetHierarchialData(strbld_Search.ToString(), ref SearchResult);
            return strError;

        }

        /// <summary>
        /// Loads every entry the OLE DB provider lists in its Tables schema into ds_Excel, one
        /// DataTable per entry. That list can include named ranges as well as sheets. Column names
        /// come from the first row, which is the provider's default header setting. Each table is
        /// named after its entry with "$" and "'" removed, so two entries that reduce to the same
        /// name make Tables.Add throw.
        /// </summary>
        private void GetDataSetforExcel(System.Data.DataSet ds_Excel, string strExcelFilePath)
        {
            OleDbConnection connection = null;
            OleDbCommand selectcommand = null;
            DataTable dataSheetNames = null;
            DataTable dataTable = null;
            OleDbDataAdapter adapter = null;

            connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Extended Properties=Excel 8.0;" +
                               "Data Source=" + strExcelFilePath);
            connection.Open();
            // GetOleDbSchemaTable with OleDbSchemaGuid.Tables returns one row per table, and its
            // TABLE_NAME column holds names such as "Orders$" or "'My Sheet$'".
            dataSheetNames = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

            // for each worksheet, get it into a DataTable
            foreach (DataRow workSheetRow in dataSheetNames.Rows)
            {
                // The table name is bracketed so that names with spaces or a "$" can be used in
                // the SELECT statement.
                selectcommand = new OleDbCommand("select * from [" + workSheetRow["TABLE_NAME"] + "]", connection);
                adapter = new OleDbDataAdapter(selectcommand);
                // For example, "'My Sheet$'" becomes "My Sheet". Configuration nodes such as
                // WORKSHEETNAME and SHEETNAME must use this stripped form.
                dataTable = new DataTable(((string)workSheetRow["TABLE_NAME"]).Replace("$", "").Replace("'", ""));
                adapter.Fill(dataTable);
                ds_Excel.Tables.Add(dataTable);
            }
            // The connection is closed only after every sheet has been read. All tables are
            // already filled in memory at that point.
            connection.Close();
        }
    }
}
