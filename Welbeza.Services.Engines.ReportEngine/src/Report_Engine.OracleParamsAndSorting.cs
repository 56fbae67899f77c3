/*
 * Builds Oracle command input from report parameters and reorders report result XML. The first
 * method reads a PARAMLIST string and adds each PARAM to a supplied Oracle command as an NVarchar2
 * input parameter. Along the way it moves any ORDER BY tail of a value into the class field
 * strOrderByClause and logs each parameter to the file at LogRptPath. The second method builds
 * XPath sort keys from a SortFields list and uses them to reorder the DIGITALASSET elements of a
 * search result. It returns the rebuilt collection string, or the untouched input if anything
 * throws.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Linq;

namespace Welbeza.Services.Engines.ReportEngine
{
    public partial class Report_Engine : ALBaseEngine
    {

        /// <summary>
        /// Parameters are added to OracleCmdObj in document order, and a null or empty
        /// SPDynamicParams adds nothing. The expected shape is a PARAMLIST root with PARAM
        /// children, each holding NAME and VALUE. Any exception is rethrown to the caller.
        /// </summary>
        private void AssignDynamicParamsforOracle(string SPDynamicParams, ref Oracle.DataAccess.Client.OracleCommand OracleCmdObj)
        {
            System.Xml.XPath.XPathDocument objXpathDoc = null;
            System.Xml.XPath.XPathNavigator objXPathNavigator = null;
            System.Xml.XPath.XPathNodeIterator objXPathNodeIterator = null;

            string strParamName = null;
            string strParamValue = null;
            try
            {
                if (!string.IsNullOrEmpty(SPDynamicParams))
                {
                    // DTD processing is prohibited and no resolver is set, so input that contains
                    // a DTD makes the reader throw.
                    objXpathDoc = new System.Xml.XPath.XPathDocument(XmlReader.Create(new StringReader(SPDynamicParams), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));

                    objXPathNavigator = objXpathDoc.CreateNavigator();
                    objXPathNodeIterator = objXPathNavigator.Select("PARAMLIST/PARAM");
                    while (objXPathNodeIterator.MoveNext())
                    {
                        // If a PARAM lacks NAME or VALUE, SelectSingleNode returns null and
                        // reading Value throws, which ends the whole call.
                        strParamName = objXPathNodeIterator.Current.SelectSingleNode("NAME").Value;
                        strParamValue = objXPathNodeIterator.Current.SelectSingleNode("VALUE").Value;

                        // The match ignores case through ToUpper, and only the first occurrence
                        // counts. For example, "x = 1 order by y" sets strOrderByClause to "order
                        // by y" and leaves "x = 1 " as the value. The field is overwritten by each
                        // later value that contains ORDER BY and is left as it was otherwise.
                        if (strParamValue.ToUpper().Contains("ORDER BY"))
                        {
                            //Split the order by clause
                            strOrderByClause = strParamValue.Substring(strParamValue.ToUpper().IndexOf("ORDER BY"));

                            //Remove the order by clause from the Where Clause
                            strParamValue = strParamValue.Remove(strParamValue.ToUpper().IndexOf("ORDER BY"));

                        }
                        // A PARAM with an empty name is skipped, but any ORDER BY clause in its
                        // value has already been captured above.
                        if (!string.IsNullOrEmpty(strParamName))
                        {
                            Oracle.DataAccess.Client.OracleParameter objParameter = OracleCmdObj.CreateParameter();

                            // Every "@" is removed, not only a leading one, and the name is then
                            // upper-cased, so "@userId" is bound as "USERID".
                            if (strParamName.Contains("@"))
                            {
                                strParamName = strParamName.Replace("@", "");
                            }
                            objParameter.ParameterName = strParamName.ToUpper();
                            File.AppendAllText(LogRptPath, "Parameter Name:" + strParamName.ToUpper() + Environment.NewLine);
                            // Strips the quote before to_timestamp and the extra quote after the
                            // format mask. For example, "'to_timestamp(...,'DD-MON-YY
                            // HH24.MI.SSXFF')'" becomes "to_timestamp(...,'DD-MON-YY
                            // HH24.MI.SSXFF')".
                            if (strParamValue.Contains("to_timestamp"))
                            {
                                strParamValue = strParamValue.Replace("'to_timestamp", "to_timestamp");
                                strParamValue = strParamValue.Replace("DD-MON-YY HH24.MI.SSXFF')'", "DD-MON-YY HH24.MI.SSXFF')");
                            }
                            // Each log write appends to the file, so a failure to write the log
                            // throws and stops the remaining parameters from being added.
                            File.AppendAllText(LogRptPath, "Parameter Value:" + strParamValue + Environment.NewLine);
                            File.AppendAllText(LogRptPath, "Parameter DataType:" + Oracle.DataAccess.Client.OracleDbType.NVarchar2.ToString() + Environment.NewLine);
                            File.AppendAllText(LogRptPath, "------------------------------------------------------------------------" + Environment.NewLine);

                            // Every value is bound as NVarchar2 input text, whatever it holds.
                            objParameter.Value = strParamValue;
                            objParameter.OracleDbType = Oracle.DataAccess.Client.OracleDbType.NVarchar2;
                            objParameter.Direction = ParameterDirection.Input;

                            OracleCmdObj.Parameters.Add(objParameter);
                        }
                    }

                }
            }
            #region catch
            catch (System.Exception ex)
            {
                throw ex;
            }
            #endregion
        }

        /// <summary>
        /// When SortType is 1, only the first FIELD is used. Any other value uses every field in
        /// listed order, with earlier fields taking priority. On any exception, including malformed
        /// XML in either argument, the unsorted SearchResultXml is returned.
        /// </summary>
        private string sortResultXml(string SearchResultXml, string SortFieldListXml, int SortType)
        {
            System.Xml.XPath.XPathDocument objXpathDoc = null;
            System.Xml.XPath.XPathNavigator objNavigator = null;
            System.Xml.XPath.XPathExpression objXPathExpr = null;
            // The data type and order are declared once, outside the loop. The data type is
            // reset for each field, so only DATETIME, INTEGER, FLOAT or CURRENCY keys sort
            // numerically. Every key sorts ascending.
            System.Xml.XPath.XmlDataType objSortDataType = System.Xml.XPath.XmlDataType.Text;
            System.Xml.XPath.XmlSortOrder objXmlSortOrder = System.Xml.XPath.XmlSortOrder.Ascending;
            System.Xml.XPath.XPathNodeIterator objXpNodeIterator = null;
            System.Text.StringBuilder sbTempSortPath = null;
            System.Text.StringBuilder sbTemp = null;
            string strObjectName = null;
            string strRelation = null;
            string strFieldName = null;
            string strFieldDataType = null;
            System.Xml.XPath.XPathDocument objXpathDocSort = null;
            System.Xml.XPath.XPathNavigator objNavigatorSort = null;
            try
            {
                objXpathDocSort = new System.Xml.XPath.XPathDocument(XmlReader.Create(new StringReader(SortFieldListXml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                objNavigatorSort = objXpathDocSort.CreateNavigator();
                objXpathDoc = new System.Xml.XPath.XPathDocument(XmlReader.Create(new StringReader(SearchResultXml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                objNavigator = objXpathDoc.CreateNavigator();
                // The expression is compiled once so that the sort keys of every field attach to
                // it through AddSort before it is evaluated.
                objXPathExpr = objNavigator.Compile("DIGITALASSETCOLLECTION/DIGITALASSET");
                sbTempSortPath = new System.Text.StringBuilder(10);
                foreach (System.Xml.XPath.XPathNavigator selectedNav in objNavigatorSort.Select("SortFields/FIELD"))
                {
                    selectedNav.GetAttribute("Name", "");
                    // Clears the path builder so each field's path starts empty.
                    sbTempSortPath.Remove(0, sbTempSortPath.Length);
                    strRelation = selectedNav.GetAttribute("Relation", "");
                    strFieldName = selectedNav.GetAttribute("FieldName", "");
                    strFieldDataType = selectedNav.GetAttribute("DataType", "").ToUpper();
                    strObjectName = selectedNav.GetAttribute("ObjectName", "");

                    objSortDataType = System.Xml.XPath.XmlDataType.Text;
                    if (!string.IsNullOrEmpty(strFieldDataType))
                    {
                        if (string.Compare(strFieldDataType, "DATETIME") == 0 || string.Compare(strFieldDataType, "INTEGER") == 0 || string.Compare(strFieldDataType, "FLOAT") == 0 || string.Compare(strFieldDataType, "CURRENCY") == 0)
                        {
                            objSortDataType = System.Xml.XPath.XmlDataType.Number;
                        }
                    }

                    // This comparison ignores case. A field on the asset itself uses FieldName
                    // directly. Any other relation is reached through Relation and ObjectName, so
                    // Relation "Owner", ObjectName "Person" and FieldName "NAME" give
                    // "Owner/Person/NAME".
                    if (string.Compare(strRelation, "DIGITALASSET", true) != 0)
                    {
                        sbTempSortPath.AppendFormat("{0}/{1}/", strRelation, strObjectName);
                    }
                    sbTempSortPath.Append(strFieldName);
                    // The switch is case sensitive, but strFieldDataType was upper-cased, so
                    // "datetime" still matches. DATETIME adds six keys, YEAR through SECOND, so
                    // dates compare component by component. CURRENCY sorts on its AMOUNT child.
                    switch (strFieldDataType)
                    {
                        case "DATETIME":
                            objXPathExpr.AddSort(sbTempSortPath.ToString() + "/YEAR", objXmlSortOrder, System.Xml.XPath.XmlCaseOrder.None, "", objSortDataType);
                            objXPathExpr.AddSort(sbTempSortPath.ToString() + "/MONTH", objXmlSortOrder, System.Xml.XPath.XmlCaseOrder.None, "", objSortDataType);
                            objXPathExpr.AddSort(sbTempSortPath.ToString() + "/DAY", objXmlSortOrder, System.Xml.XPath.XmlCaseOrder.None, "", objSortDataType);
                            objXPathExpr.AddSort(sbTempSortPath.ToString() + "/HOUR", objXmlSortOrder, System.Xml.XPath.XmlCaseOrder.None, "", objSortDataType);
                            objXPathExpr.AddSort(sbTempSortPath.ToString() + "/MINUTE", objXmlSortOrder, System.Xml.XPath.XmlCaseOrder.None, "", objSortDataType);
                            objXPathExpr.AddSort(sbTempSortPath.ToString() + "/SECOND", objXmlSortOrder, System.Xml.XPath.XmlCaseOrder.None, "", objSortDataType);
                            break;
                        case "CURRENCY":
                            objXPathExpr.AddSort(sbTempSortPath.ToString() + "/AMOUNT", objXmlSortOrder, System.Xml.XPath.XmlCaseOrder.None, "", objSortDataType);
                            break;
                        default: //STRING,INTEGER and FLOAT 
                            objXPathExpr.AddSort(sbTempSortPath.ToString(), objXmlSortOrder, System.Xml.XPath.XmlCaseOrder.None, "", objSortDataType);
                            break;
                    }
                    // Leaving the loop here means only the first field's keys are on the
                    // expression.
                    if (SortType == 1)//First Level Sort
                    {
                        break;
                    }
                }
                // Evaluating the expression applies all the keys added above, so the iterator
                // yields the assets in sorted order.
                objXpNodeIterator = objNavigator.Select(objXPathExpr);
                sbTemp = new System.Text.StringBuilder(100);
                sbTemp.Append("<DIGITALASSETCOLLECTION>");
                while (objXpNodeIterator.MoveNext())
                {
                    // Each asset's OuterXml is appended inside a fresh root element. The original
                    // root's attributes and any children other than DIGITALASSET are not carried
                    // over.
                    sbTemp.Append(objXpNodeIterator.Current.OuterXml);
                }
                sbTemp.Append("</DIGITALASSETCOLLECTION>");
                return sbTemp.ToString();
            }
            catch (System.Exception)
            {
                return SearchResultXml;
            }
        }
    }
}
