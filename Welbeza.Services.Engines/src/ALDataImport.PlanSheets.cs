using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Office.Interop.Excel;

namespace Welbeza.Services.Engines
{
    /// <summary>
    /// The steps of ALDataImport that the other pieces call and no piece defined: writing one field
    /// value into the OM XML, and reading the attribute and budget sheets of an annual plan
    /// workbook into the plan DataSet. They are made of the existing helpers only
    /// (GetFieldXML, ValidateFieldAndExtractData, PopulateMarketingParamDataForActivity,
    /// PopulateForecastDataForActivity).
    /// </summary>
    public partial class ALDataImport : ALBaseEngine
    {
        #region private void AppendValueToOMXML(string str_DataType, string str_FieldName, string str_Value, string str_Currency, ref StringBuilder sb_OMXML)
        /// <summary>
        /// Appends &lt;FIELDNAME&gt;value&lt;/FIELDNAME&gt; to the OM XML, the value written for its
        /// data type by GetFieldXML (currency and amount, date parts, escaped text...).
        /// </summary>
        private void AppendValueToOMXML(string str_DataType, string str_FieldName, string str_Value, string str_Currency, ref StringBuilder sb_OMXML)
        {
            sb_OMXML.Append("<" + str_FieldName + ">");
            sb_OMXML.Append(GetFieldXML(str_DataType, str_Value, str_Currency));
            sb_OMXML.Append("</" + str_FieldName + ">");
        }
        #endregion

        #region private string Extract_Marketing_Parameters(...)
        /// <summary>
        /// Reads the ATTRIBUTES sheet: each configured table of the sheet is read row by row and
        /// the rows are added to the DataSet under the activity their search key names.
        /// </summary>
        private string Extract_Marketing_Parameters(XPathNavigator xpNav_Sheet, ref DataSet dSetPlanHierarchy, ref Worksheet ObjWorkSheet,
            ref StringDictionary Activity_Ref_Collection, ref StringDictionary dict_PlanFieldsValues, ref XmlNode ParentNode,
            ref StringDictionary parentColumnCollection, Dictionary<string, string> dt_settings)
        {
            return ExtractActivityRows(xpNav_Sheet, dSetPlanHierarchy, ObjWorkSheet, ref Activity_Ref_Collection, ref dict_PlanFieldsValues,
                ParentNode, ref parentColumnCollection, dt_settings, true);
        }
        #endregion

        #region private string Extract_Budget_And_DTCode_Data(...)
        /// <summary>
        /// Reads a budget sheet (PRODUCTION, MEDIA, EVENTS...): each configured table of the sheet
        /// is read row by row and the rows are added as forecast rows of the activity their search
        /// key names.
        /// </summary>
        private string Extract_Budget_And_DTCode_Data(XPathNavigator xpNav_Sheet, ref DataSet dSetPlanHierarchy, ref Worksheet ObjWorkSheet,
            ref StringDictionary Activity_Ref_Collection, ref StringDictionary dict_PlanFieldsValues, ref XmlNode ParentNode,
            ref StringDictionary parentColumnCollection, Dictionary<string, string> dt_settings)
        {
            return ExtractActivityRows(xpNav_Sheet, dSetPlanHierarchy, ObjWorkSheet, ref Activity_Ref_Collection, ref dict_PlanFieldsValues,
                ParentNode, ref parentColumnCollection, dt_settings, false);
        }
        #endregion

        #region private string ExtractActivityRows(...)
        /// <summary>
        /// For each table element of the sheet configuration (its name is the DataSet table, its
        /// StartRow attribute the first data row, its children the fields): reads every used row
        /// with ValidateFieldAndExtractData, takes the field marked IsRefKey='true' as the activity
        /// search key, and hands the row to PopulateMarketingParamDataForActivity or
        /// PopulateForecastDataForActivity. Returns the first error, or null.
        /// </summary>
        private string ExtractActivityRows(XPathNavigator xpNav_Sheet, DataSet dSetPlanHierarchy, Worksheet ObjWorkSheet,
            ref StringDictionary Activity_Ref_Collection, ref StringDictionary dict_PlanFieldsValues, XmlNode ParentNode,
            ref StringDictionary parentColumnCollection, Dictionary<string, string> dt_settings, bool IsMarketingParameters)
        {
            string strError = null;
            Range currentRange = null;
            int iStartRow = 0;

            GetActualUsedRange(ObjWorkSheet, ref currentRange);
            if (currentRange == null)
            {
                return null;
            }

            foreach (XPathNavigator xpNav_Table in xpNav_Sheet.Select("*"))
            {
                string strTableName = xpNav_Table.LocalName;
                StringCollection Tables = new StringCollection();
                Tables.Add(strTableName);
                int.TryParse(xpNav_Table.GetAttribute("StartRow", ""), out iStartRow);

                for (int i = iStartRow; i <= currentRange.Rows.Count; i++)
                {
                    XmlNode xNode_Activity = ParentNode.OwnerDocument.CreateElement("MARKETINGACTIVITY");
                    XmlNode xNode_Row = ParentNode.OwnerDocument.CreateElement(strTableName);
                    xNode_Activity.AppendChild(xNode_Row);
                    string str_SearchKey = "";
                    string strCellValue = null;

                    foreach (XPathNavigator xpNav_Field in xpNav_Table.Select("*"))
                    {
                        strCellValue = null;
                        strError = ValidateFieldAndExtractData(xpNav_Field, ObjWorkSheet, i.ToString(), "", str_SearchKey, ref xNode_Row, ref strCellValue,
                            ref parentColumnCollection, ref Activity_Ref_Collection, ref dict_PlanFieldsValues, null, dt_settings, null);
                        if (!string.IsNullOrEmpty(strError))
                        {
                            return strError;
                        }
                        if (string.Compare(xpNav_Field.GetAttribute("IsRefKey", ""), "true", true) == 0)
                        {
                            str_SearchKey = strCellValue;
                        }
                    }

                    if (string.IsNullOrEmpty(str_SearchKey))
                    {
                        continue;
                    }

                    if (IsMarketingParameters)
                    {
                        strError = PopulateMarketingParamDataForActivity(str_SearchKey, dSetPlanHierarchy, xNode_Activity, ref Activity_Ref_Collection, Tables);
                    }
                    else
                    {
                        strError = PopulateForecastDataForActivity(str_SearchKey, dSetPlanHierarchy, xNode_Activity, ref Activity_Ref_Collection, Tables);
                    }
                    if (!string.IsNullOrEmpty(strError))
                    {
                        return strError;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
