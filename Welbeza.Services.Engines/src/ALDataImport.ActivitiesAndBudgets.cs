/*
 * Handles the activity-hierarchy, forecast and budget stages of an annual-plan import, working on
 * two structures: an XML tree of activity nodes and a DataSet of plan, activity, forecast and
 * budget tables. On the XML side, FindAscentors nests waiting activity nodes under their parents
 * by dotted level key. UpdateActivityPath then rewrites each activity's level, path and
 * financial-summary children. On the DataSet side, the forecast and marketing-parameter populators
 * copy child XML elements into rows linked to an activity row.
 * Calculate_Budgets_and_perform_Rollups then sums forecast amounts bottom-up into budget rows, so
 * it depends on forecast rows already being attached. Activity_Ref_Collection, which maps level
 * keys to activity IDs, and dict_PlanFieldsValues, which holds plan header values, are shared by
 * reference between these stages.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Welbeza.Diagnostic;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using _Excel = Microsoft.Office.Interop.Excel;

namespace Welbeza.Services.Engines
{
    public partial class ALDataImport : ALBaseEngine
    {
        /// <summary>
        /// Find Parent Nodes and attach the children.
        /// </summary>
        /// <param name="ActivityNodeList_ForWaitingParent"></param>        
        /// <param name="RelatedDataRelNode"></param>
        /// <param name="Activity_Ref_Collection"></param>
        /// <param name="xpNav_RelatedInfo"></param>
        /// <param name="dict_PlanFieldsValues"></param>
        /// <returns></returns>
        private string FindAscentors(List<XmlNode> ActivityNodeList_ForWaitingParent,
                                    ref XmlNode RelatedDataRelNode,
                                    StringDictionary Activity_Ref_Collection,
                                    XPathNavigator xpNav_RelatedInfo,
                                    ref StringDictionary dict_PlanFieldsValues)
        {
            // Attaches each waiting activity node to its parent by level key, then logs a warning
            // for every node that found no parent; the returned string is the member
            // str_ImportDataError, which LogError receives by reference.
            XmlNode tmpMANode = null, ParentMANode = null;
            string str_CurrentLevel = null, str_ParentRefID = null, str_ParentActivityLevel = null;
            XmlNode tmpMANodeToDel = null;
            Dictionary<string, string> Dict_ErrorLogParams = null;
            List<XmlNode> lst_NodesToDelete = null;
            string str_RelationalFieldName = null, str_RelationalFieldDispName = null;
            // Attached nodes are collected here and removed from the waiting list only after the
            // loop, because removing them during the index-based loop would shift later entries
            // and skip them.
            lst_NodesToDelete = new List<XmlNode>();
            // Sort the List
            ActivityNodeList_ForWaitingParent.Sort(SortListAccordingToLevel);
            // Both attributes are "$"-separated lists that AddRelationalFieldNodeToCurrentNode
            // splits and pairs by position.
            str_RelationalFieldName = xpNav_RelatedInfo.GetAttribute("RelationalFieldName", "");
            str_RelationalFieldDispName = xpNav_RelatedInfo.GetAttribute("RelationalFieldDisplayName", "");
            // The list was sorted by numeric level just before this loop, so a parent is handled
            // before its children whenever the child's level extends the parent's, e.g. 1.2 and
            // 1.2.1 sort as 12 and 121. A parent attached earlier in this loop can therefore be
            // found by the lookup below.
            for (int i = 0; i < ActivityNodeList_ForWaitingParent.Count; i++)
            {
                tmpMANode = ActivityNodeList_ForWaitingParent[i];
                // Every waiting node must carry an ACTIVITYLEVEL child; its text is the key looked
                // up in Activity_Ref_Collection.
                str_CurrentLevel = tmpMANode.SelectSingleNode("ACTIVITYLEVEL").InnerText;
                str_ParentActivityLevel = GetParentActivityForCurrentSearchkey(str_CurrentLevel);
                // A parent key of "0" means the node belongs directly under the plan. Any other
                // known key means the node belongs under that parent activity.
                if (Activity_Ref_Collection.ContainsKey(str_ParentActivityLevel))
                {
                    if (str_ParentActivityLevel != "0")
                    {
                        // AddPlanRelation is false here, so PLANID is not added to a nested
                        // activity; MARKETINGACTIVITYID is filled with the parent's reference ID
                        // unless a plan field of that name exists.
                        AddRelationalFieldNodeToCurrentNode(ref tmpMANode,
                                                            str_RelationalFieldName, str_RelationalFieldDispName, str_ParentActivityLevel,
                                                            false, ref dict_PlanFieldsValues, ref Activity_Ref_Collection);
                        str_ParentRefID = Activity_Ref_Collection[str_ParentActivityLevel];
                        // The XPath begins with "//", so it searches the whole owner document
                        // rather than only below RelatedDataRelNode. The match is the ID element
                        // itself, not the activity element.
                        ParentMANode =
                            RelatedDataRelNode.SelectSingleNode("//MARKETINGACTIVITYID[text()='" + str_ParentRefID + "']");
                        if (ParentMANode != null)
                        {
                            // Steps up from the matched MARKETINGACTIVITYID element to the
                            // activity element that owns it, which becomes the new parent.
                            ParentMANode = ParentMANode.ParentNode;
                            // AppendChild moves the node if it already sits elsewhere in the same
                            // document. If the parent ID is not found, the node stays in the
                            // waiting list and is warned about later.
                            ParentMANode.AppendChild(tmpMANode);
                            lst_NodesToDelete.Add(tmpMANode);
                        }
                    }
                    else
                    {
                        // A top-level node passes AddPlanRelation true and no parent level, so it
                        // gets PLANID and any other plan-field relations but no parent
                        // MARKETINGACTIVITYID.
                        AddRelationalFieldNodeToCurrentNode(ref tmpMANode,
                                                            str_RelationalFieldName, str_RelationalFieldDispName,
                                                            null,
                                                            true, ref dict_PlanFieldsValues, ref Activity_Ref_Collection);
                        RelatedDataRelNode.AppendChild(tmpMANode);
                        lst_NodesToDelete.Add(tmpMANode);
                    }
                }
                else if (Activity_Ref_Collection.ContainsKey(str_CurrentLevel))
                {
                    // Removing the current level's key when its parent is unknown means any
                    // descendants, which sort later, also fail the parent lookup and end up in the
                    // warning list instead of attaching to an orphan.
                    Activity_Ref_Collection.Remove(str_CurrentLevel);
                }
            }
            // The nodes attached in the loop are removed from the caller's list, so the list that
            // remains holds only the activities that could not be placed.
            for (int i = 0; i < lst_NodesToDelete.Count; i++)
            {
                ActivityNodeList_ForWaitingParent.Remove(lst_NodesToDelete[i]);
            }
            if (ActivityNodeList_ForWaitingParent.Count > 0)
            {
                // Each remaining node produces one warning against the "Plan Hierarchy" sheet. The
                // error value combines level and name, e.g. "1.3 (Name: Events)".
                for (int i = 0; i < ActivityNodeList_ForWaitingParent.Count; i++)
                {
                    tmpMANode = ActivityNodeList_ForWaitingParent[i];
                    Dict_ErrorLogParams = new Dictionary<string, string>();
                    Dict_ErrorLogParams.Add("KEY", "ERR_ENGINECOMMON_INVALID_ACTIVITYHIERARCHY");
                    Dict_ErrorLogParams.Add("SHEETNAME", "Plan Hierarchy");
                    Dict_ErrorLogParams.Add("ERRORCOLUMNVALUE", tmpMANode.SelectSingleNode("ACTIVITYLEVEL").InnerText
                                                          + " (Name: " + tmpMANode.SelectSingleNode("NAME").InnerText + ")");
                    Dict_ErrorLogParams.Add("ACTIVITYNAME", tmpMANode.SelectSingleNode("NAME").InnerText);
                    LogError("WARNING", "", "", null, null, Dict_ErrorLogParams, ref str_ImportDataError);
                }
            }
            return str_ImportDataError;
        }


        /// <summary>
        /// This is Sort Method called by .NET List Sort DEL .
        /// </summary>
        /// <param name="left_Node"></param>
        /// <param name="right_Node"></param>
        /// <returns></returns>
        private static int SortListAccordingToLevel(XmlNode left_Node, XmlNode right_Node)
        {
            // Compares two activity nodes by the numeric value of their ACTIVITYLEVEL text; it is
            // used as the Comparison delegate for List.Sort in FindAscentors.
            string str_Level1 = null, str_Level2 = null;
            XmlNode leftLevelNode = null;
            XmlNode rightLevelNode = null;
            int nLevel1 = 0, nLevel2 = 0;
            // If either node is null, neither level node is read, so both stay null and the
            // comparison returns 0 (equal).
            if (left_Node != null && right_Node != null)
            {
                leftLevelNode = left_Node.SelectSingleNode("ACTIVITYLEVEL");
                rightLevelNode = right_Node.SelectSingleNode("ACTIVITYLEVEL");
            }
            // A node lacking ACTIVITYLEVEL sorts before one that has it, and two such nodes
            // compare equal.
            if (leftLevelNode == null)
            {
                if (rightLevelNode == null)
                {
                    return 0;
                }
                //if left level is null and right node is not null return -1
                return -1;
            }
            if (rightLevelNode == null)
            {
                return 1;
            }
            str_Level1 = leftLevelNode.InnerText;
            str_Level2 = rightLevelNode.InnerText;
            //Remove the special character ".".
            str_Level1 = str_Level1.Replace(".", "");
            str_Level2 = str_Level2.Replace(".", "");
            //Convert the string to integer.
            int.TryParse(str_Level1, out nLevel1);
            int.TryParse(str_Level2, out nLevel2);

            if (nLevel1 > nLevel2)
            {
                return 1;
            }
            if (nLevel1 < nLevel2)
            {
                return -1;
            }
            return 0;
        }


        /// <summary>
        /// Returns true when either date element is missing or empty, so only a complete pair is
        /// checked. With both present, the end must parse and be strictly later than the start;
        /// equal dates or an unparsable value return false.
        /// </summary>
        private bool ValidateDateRange(XmlNode RelatedDataTblNode, string StDateFieldName, string EndDateFieldName)
        {
            string str_FromDate = null, str_ToDate = null;
            DateTime StDate, EndDate;
            XmlNode startDateNode = null, endDateNode = null;

            // The field names are evaluated as relative XPath expressions below the row node.
            startDateNode = RelatedDataTblNode.SelectSingleNode(StDateFieldName);
            endDateNode = RelatedDataTblNode.SelectSingleNode(EndDateFieldName);

            if (startDateNode != null && !string.IsNullOrEmpty(startDateNode.InnerText))
            {
                str_FromDate = startDateNode.InnerText;
            }
            if (endDateNode != null && !string.IsNullOrEmpty(endDateNode.InnerText))
            {
                str_ToDate = endDateNode.InnerText;
            }
            if (string.IsNullOrEmpty(str_FromDate) || string.IsNullOrEmpty(str_ToDate))
            {
                return true;
            }
            // DateTime.TryParse uses the current culture, so the accepted date formats follow the
            // thread's culture settings.
            if (DateTime.TryParse(str_FromDate, out StDate) && DateTime.TryParse(str_ToDate, out EndDate))
            {
                // CompareTo is strictly greater: start 2024-03-01 and end 2024-03-01 gives 0 and
                // fails, while end 2024-03-02 gives a positive result and passes.
                if (EndDate.CompareTo(StDate) > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }



        /// <summary>
        /// To Add Relational field(s) to the Current Node.
        /// </summary>
        /// <param name="CurrentNode"></param>
        /// <param name="RelationFieldName"></param>
        /// <param name="RelationFieldDispName"></param>
        /// <param name="str_ParentActivityLevel"></param>
        /// <param name="AddPlanRelation"></param>
        /// <param name="dict_PlanFieldsValues"></param>
        /// <param name="Activity_Ref_Collection"></param>
        private void AddRelationalFieldNodeToCurrentNode(ref XmlNode CurrentNode,
                                                            string RelationFieldName, string RelationFieldDispName,
                                                            string str_ParentActivityLevel, bool AddPlanRelation,
                                                            ref StringDictionary dict_PlanFieldsValues,
                                                             ref StringDictionary Activity_Ref_Collection)
        {
            // Relation names and display names are "$"-separated lists matched by position. For
            // "A$B" with "X$Y", field A is written as element X and field B as element Y.
            string[] Str_Delimiter = { "$" };
            string[] FieldNameArray = null;
            string[] FieldDispNameArray = null;
            XmlNode newNode = null;
            string str_Name = null, str_DisplayName = null;
            if (!string.IsNullOrEmpty(RelationFieldName))
            {
                FieldNameArray = RelationFieldName.Split(Str_Delimiter, StringSplitOptions.RemoveEmptyEntries);
                if (!string.IsNullOrEmpty(RelationFieldDispName))
                {
                    FieldDispNameArray = RelationFieldDispName.Split(Str_Delimiter, StringSplitOptions.RemoveEmptyEntries);
                }
                for (int i = 0; i < FieldNameArray.Length; i++)
                {
                    str_Name = FieldNameArray[i];
                    // When display names are given, the list must have at least as many entries as
                    // the name list, because it is indexed with the same i.
                    if (FieldDispNameArray != null && FieldDispNameArray.Length > 0)
                    {
                        str_DisplayName = FieldDispNameArray[i];
                    }
                    else
                    {
                        str_DisplayName = str_Name;
                    }
                    // PLANID is added only when AddPlanRelation is true, i.e. only for top-level
                    // activities; the comparison ignores case.
                    if (string.Compare(str_Name, "PLANID", true) != 0 || AddPlanRelation)
                    {
                        // A value from the plan header takes priority. The parent-ID branch is
                        // reached only when no plan field has this name.
                        if (dict_PlanFieldsValues.ContainsKey(str_Name))
                        {
                            newNode = CurrentNode.OwnerDocument.CreateElement(str_DisplayName);
                            newNode.InnerText = dict_PlanFieldsValues[str_Name];
                            CurrentNode.AppendChild(newNode);
                        }
                        else if (string.Compare(str_Name, "MARKETINGACTIVITYID", true) == 0
                                && !string.IsNullOrEmpty(str_ParentActivityLevel)
                                && Activity_Ref_Collection.ContainsKey(str_ParentActivityLevel))
                        {
                            // Only MARKETINGACTIVITYID can take its value from the parent: the
                            // parent's reference ID from Activity_Ref_Collection. When no parent
                            // level is passed, this branch is skipped.
                            newNode = CurrentNode.OwnerDocument.CreateElement(str_DisplayName);
                            newNode.InnerText = Activity_Ref_Collection[str_ParentActivityLevel];
                            CurrentNode.AppendChild(newNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To create DataSet using schema.
        /// </summary>
        /// <param name="ds_Excel"></param>
        private void CreateDataSetFromXSD(DataSet ds_Excel)
        {
            string str_SchemaPath = null;
            try
            {
                // Setting SolutionName changes a member value as part of building the path
                // install-dir\tenant\ImportData\XSD\AnnualPlan_Schema.xsd.
                SolutionName = "ImportData";
                str_SchemaPath = string.Format(@"{0}\{1}\{2}\XSD\AnnualPlan_Schema.xsd",
                                                            ALCommon.GetInstallationDir(), TenantName, SolutionName);
                // ReadXmlSchema loads the table, column and relation definitions from the XSD into
                // the given DataSet.
                ds_Excel.ReadXmlSchema(str_SchemaPath);
            }
            catch (Exception oEx)
            {
                // Any failure in the path or schema load is passed on to the caller unchanged.
                throw oEx;
            }
        }


        /// <summary>
        /// This method is to identify if the str_ColumnData value passed is a valid Level or not.
        /// </summary>
        /// <param name="str_ColumnData"></param>
        /// <param name="str_LevelSeperator"></param>
        /// <returns></returns>
        private bool ValidateLevel(string str_ColumnData, string str_LevelSeperator)
        {
            // A null or empty value counts as valid. Otherwise, the value must parse as an int
            // once every separator is removed.
            int nTempValue = 0;
            if (!string.IsNullOrEmpty(str_ColumnData))
            {
                //remove special characters
                str_ColumnData = str_ColumnData.Replace(str_LevelSeperator, "");
                if (int.TryParse(str_ColumnData, out nTempValue))
                {
                    return true;
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// To Return a column Index value based on Excel columndata passed
        /// </summary>
        /// <param name="ObjWorkSheet"></param>
        /// <param name="objUsedRange"></param>
        /// <param name="CommonDataStartRow"></param>
        /// <param name="CommonDataStartColumn"></param>
        /// <param name="str_ColumnData"></param>
        /// <returns></returns>
        private int GetColumnIndexByData(_Excel.Worksheet ObjWorkSheet,
                                                Range objUsedRange,
                                                int CommonDataStartRow,
                                                int CommonDataStartColumn,
                                                string str_ColumnData)
        {
            // Returns the 1-based worksheet column index of the first header cell in
            // CommonDataStartRow whose text matches str_ColumnData, or -1 when none matches.
            object RangeValue = null;
            string str_RangeValue = null;
            int columnIndex = -1;
            // Columns are scanned from CommonDataStartColumn up to the used range's last column
            // index, so every column of the used range is checked.
            for (int FieldCounter = CommonDataStartColumn; FieldCounter <= objUsedRange.Column + objUsedRange.Columns.Count - 1; FieldCounter++)
            {
                // Each cell is read through the Excel COM object one at a time. Empty cells give
                // null and are skipped.
                RangeValue = ((Range)ObjWorkSheet.Cells[CommonDataStartRow, FieldCounter]).Value2;
                if (RangeValue != null)
                {
                    str_RangeValue = Convert.ToString(RangeValue);
                    // Line breaks inside a header cell become spaces, so a header typed as
                    // "Start", line break, "Date" matches "Start Date" before RemoveExtraSpaces is
                    // applied.
                    str_RangeValue = str_RangeValue.Replace("\n", " ");
                    str_RangeValue = RemoveExtraSpaces(str_RangeValue);
                    // The comparison ignores case, and the loop stops at the first match.
                    if (string.Compare(str_RangeValue, str_ColumnData, true) == 0)
                    {
                        columnIndex = FieldCounter;
                        break;
                    }
                }
            }
            return columnIndex;
        }

        /// <summary>
        /// Populate Forecast Data for Activity
        /// </summary>
        /// <param name="str_SearchKey"></param>
        /// <param name="AnnualPlanDataSet"></param>
        /// <param name="MA_ParentNode"></param>
        private string PopulateForecastDataForActivity(string str_SearchKey,
                    DataSet AnnualPlanDataSet, XmlNode MA_ParentNode,
                    ref StringDictionary Activity_Ref_Collection, StringCollection ForecastTables)
        {
            // Copies an activity's FORECASTINFORMATION elements into DataSet rows under the
            // activity row. It skips any pair of NHVALUE and PERIOD already present, then adds one
            // facet row and one total row per distinct NHVALUE. It returns null in every case.
            DataRow CuurentMARow = null;
            DataRow[] tmpRowArray = null;
            string str_MARefID = null;
            XmlNodeList xNodeList = null;
            DataRow tmpDataRow = null;
            XmlNodeList ChildNodeList = null;
            string str_ChildTableName = "FORECASTINFORMATION";
            DataRow tmpDataRow_Facet = null;
            DataRow tmpDataRow_Total = null;
            StringCollection arrNHValues = null;
            UInt64 nUniqueRefID = 0;
            string str_MktParamName = null, str_MktParamPeriod = null;
            bool IsUnique = true;
            // Does nothing when the search key has no reference ID. The activity row must already
            // exist in MARKETINGACTIVITY, and only the first matching row is used.
            if (Activity_Ref_Collection.ContainsKey(str_SearchKey))
            {
                arrNHValues = new StringCollection();
                str_MARefID = Activity_Ref_Collection[str_SearchKey];
                tmpRowArray = AnnualPlanDataSet.Tables["MARKETINGACTIVITY"].Select(string.Concat(" MARKETINGACTIVITYID = '", str_MARefID, "'"));
                if (tmpRowArray != null && tmpRowArray.Length > 0)
                {
                    CuurentMARow = tmpRowArray[0];
                    xNodeList = MA_ParentNode.SelectNodes(str_ChildTableName);
                    foreach (XmlNode MA_Node_Child in xNodeList)
                    {
                        tmpDataRow = AnnualPlanDataSet.Tables[str_ChildTableName].NewRow();
                        ChildNodeList = MA_Node_Child.SelectNodes("*");
                        // Both values are reset for each forecast node, so a node lacking NHVALUE
                        // or PERIOD is compared as an empty string.
                        IsUnique = true;
                        str_MktParamName = str_MktParamPeriod = string.Empty;
                        foreach (XmlNode ChildNode in ChildNodeList)
                        {
                            if (ChildNode.LocalName == "NHVALUE")
                            {
                                // StringCollection.Contains is case-sensitive, so "Leads" and
                                // "leads" are both listed. Names are collected even from nodes
                                // later skipped as duplicates, so their facet and total rows are
                                // still created.
                                if (!arrNHValues.Contains(ChildNode.InnerText))
                                {
                                    arrNHValues.Add(ChildNode.InnerText);
                                }
                                str_MktParamName = ChildNode.InnerText;
                            }
                            if (ChildNode.LocalName == "PERIOD")
                            {
                                str_MktParamPeriod = ChildNode.InnerText;
                            }
                            // Each child element is copied into the column with the same local
                            // name; DataRow throws if the FORECASTINFORMATION table has no such
                            // column.
                            tmpDataRow[ChildNode.LocalName] = ChildNode.InnerText;
                        }

                        string str_LoadedNHValue = null;
                        string str_LoadedPeriod = null;
                        // The check covers rows already attached to this activity, including rows
                        // added earlier in this loop. Adding the row before calling SetParentRow
                        // makes it visible to the next node's check.
                        DataRow[] rows_LoadedInChildTable = CuurentMARow.GetChildRows("MARKETINGACTIVITY_FORECASTINFORMATION");
                        foreach (DataRow tmp_row in rows_LoadedInChildTable)
                        {
                            // An empty column holds DBNull rather than null, and Convert.ToString
                            // turns it into an empty string.
                            object dr_col_Val_ChildTable = tmp_row["NHVALUE"];
                            if (dr_col_Val_ChildTable != null)
                            {
                                str_LoadedNHValue = Convert.ToString(dr_col_Val_ChildTable);
                            }

                            dr_col_Val_ChildTable = tmp_row["PERIOD"];
                            if (dr_col_Val_ChildTable != null)
                            {
                                str_LoadedPeriod = Convert.ToString(dr_col_Val_ChildTable);
                            }
                            // Both comparisons ignore case. A node with NHVALUE "Leads" and PERIOD
                            // "Q1" is skipped if such a row already exists under the activity.
                            if (string.Compare(str_LoadedNHValue, str_MktParamName, true) == 0
                                && string.Compare(str_LoadedPeriod, str_MktParamPeriod, true) == 0)
                            {
                                IsUnique = false;
                                break;
                            }

                        }
                        // A duplicate row is built but never added to the table, so it is simply
                        // dropped.
                        if (IsUnique)
                        {
                            AnnualPlanDataSet.Tables[str_ChildTableName].Rows.Add(tmpDataRow);
                            tmpDataRow.SetParentRow(CuurentMARow);
                        }
                    }
                    foreach (string str_MktParamAttributeName in arrNHValues)
                    {
                        //Populating Facet Data
                        tmpDataRow_Facet = AnnualPlanDataSet.Tables["FORECASTFACET"].NewRow();
                        // Each facet row gets a fresh ID from GenerateUniqueID and is linked to
                        // the activity row.
                        nUniqueRefID = 0;
                        ALCommon.GenerateUniqueID(ref nUniqueRefID);
                        tmpDataRow_Facet["FORECASTINFORMATIONID"] = nUniqueRefID.ToString();
                        tmpDataRow_Facet["NAME"] = str_MktParamAttributeName;
                        AnnualPlanDataSet.Tables["FORECASTFACET"].Rows.Add(tmpDataRow_Facet);
                        tmpDataRow_Facet.SetParentRow(CuurentMARow);
                    }
                    string str_Total = null;
                    foreach (string str_MktParamAttributeName in arrNHValues)
                    {
                        str_Total = "0";
                        //Populating Total Data
                        tmpDataRow_Total = AnnualPlanDataSet.Tables["FORECASTTOTALINFO"].NewRow();
                        nUniqueRefID = 0;
                        ALCommon.GenerateUniqueID(ref nUniqueRefID);
                        tmpDataRow_Total["FORECASTTOTALINFOID"] = nUniqueRefID.ToString();
                        tmpDataRow_Total["NHVALUE"] = str_MktParamAttributeName;
                        // The total covers every forecast row now under the activity for this
                        // name, including those just added. Only positive amounts count, and
                        // remaining and forecasted start equal.
                        str_Total = getTotal_ForecastedAmount_For_ForecastAttribute(CuurentMARow, str_MktParamAttributeName, false);
                        tmpDataRow_Total["TOTALREMAINING"] = str_Total;
                        tmpDataRow_Total["TOTALFORECASTED"] = str_Total;
                        AnnualPlanDataSet.Tables["FORECASTTOTALINFO"].Rows.Add(tmpDataRow_Total);
                        tmpDataRow_Total.SetParentRow(CuurentMARow);
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Update activity name along with the path information.
        /// </summary>
        /// <param name="ParentNode"></param>
        /// <param name="dict_PlanFieldsValues"></param>
        /// <param name="parentPath"></param>
        private string UpdateActivityPath(ref XmlNode ParentNode, ref StringDictionary dict_PlanFieldsValues, string parentPath)
        {
            // Walks the activity tree recursively. The first call has an empty parentPath, starts
            // from the plan TITLE and reads the top-level activities under
            // MARKETING_ACTIVITIES_FOR_PLAN; each deeper call reads the direct MARKETINGACTIVITY
            // children of the node it receives.
            XmlNodeList NodeList = null;
            string CurrentActivity = null, str_Path = "";
            XmlNode tmpNode = null;
            XmlNode newNode = null, newNode2 = null;
            string str_ActivityLevel = null;
            if (string.IsNullOrEmpty(parentPath))
            {
                parentPath = dict_PlanFieldsValues["TITLE"];
                NodeList = ParentNode.SelectNodes("MARKETING_ACTIVITIES_FOR_PLAN/MARKETINGACTIVITY");
            }
            else
            {
                NodeList = ParentNode.SelectNodes("MARKETINGACTIVITY");
            }
            for (short i = 0; i < NodeList.Count; i++)
            {
                tmpNode = NodeList[i];
                // Every activity node must have NAME and MARKETINGACTIVITYID children, because
                // both are read without a null check.
                CurrentActivity = tmpNode.SelectSingleNode("NAME").InnerText;
                newNode = tmpNode.SelectSingleNode("ACTIVITYLEVEL");
                if (newNode != null)
                {
                    str_ActivityLevel = newNode.InnerText;
                    //set the attribute Level
                    ((XmlElement)newNode).SetAttribute("Level", str_ActivityLevel);
                    //Replace the Actual Level with level depth.
                    char[] sepcharArray = new char[] { '.' };
                    // The original dotted level is kept in the Level attribute, and the element
                    // text becomes the depth. For example, "1.2.3" splits into 3 parts and "1"
                    // into 1; empty entries are dropped, so "1..2" gives 2.
                    string[] arr = str_ActivityLevel.Split(sepcharArray, StringSplitOptions.RemoveEmptyEntries);
                    newNode.InnerText = arr.Length.ToString();
                }
                newNode2 = tmpNode.SelectSingleNode("ACTIVITYPATH");
                if (newNode2 != null)
                {
                    // ACTIVITYPATH holds only the ancestors' path. Under plan "P", activity "A"
                    // gets "P", and its child "B" gets "P$ALP$A".
                    newNode2.InnerText = parentPath;
                }

                //Add Financial Summary details Node
                AddFinancialSummaryDetails(ref tmpNode, tmpNode.SelectSingleNode("MARKETINGACTIVITYID").InnerText);


                // Path segments are joined with "$ALP$"; the joined path becomes the parentPath
                // for this activity's children.
                str_Path = string.Format("{0}$ALP${1}", parentPath, CurrentActivity);

                //recursively check the current Node for any child nodesinside it
                if (tmpNode.SelectNodes("MARKETINGACTIVITY").Count > 0)
                {
                    // Recursion depth follows the nesting depth of the activities. The child call
                    // takes the non-empty-path branch and selects direct children only.
                    UpdateActivityPath(ref tmpNode, ref dict_PlanFieldsValues, str_Path);
                }
                str_Path = string.Empty;
            }
            return null;
        }

        /// <summary>
        /// check if a NamedHierarchy already exists with the same level name's in the same Order passed
        /// This function will check even for blank level names at the level end while comparing it with Database.
        /// </summary>
        /// <param name="xpNav_NHValueRoot"></param>
        /// <param name="ParentNHValues"></param>
        /// <returns></returns>
        private bool CheckIfNamedHierarchyExists(XPathNavigator xpNav_NHValueRoot,
                                                    string[] ParentNHValues, ref StringDictionary dt_ParentID)
        {

            // Matches ParentNHValues in order as a chain. The first name must sit under the root
            // NAMEDHIERARCHYID, and each later name must have the previous match's ID as PARENTID.
            // Matched IDs go into dt_ParentID under keys "0", "1", and so on. The result is true
            // only when every name matches, and also for an empty array.
            int i = 0;
            XPathNodeIterator NodeIter = null;
            bool IsRecordFound = false;
            string str_PrevLevelNHID = null;
            int temp_index = 0;
            bool IsRecordExists = false;
            XPathNavigator xpNav_LastNHID = null;
            string str_LastrecordNHID = null;
            // With a null navigator the method returns false without replacing dt_ParentID.
            if (xpNav_NHValueRoot == null)
            {
                return false;
            }
            // ROOT/NAMEDHIERARCHYID must exist in the document, because its Value is read without
            // a null check.
            xpNav_LastNHID = xpNav_NHValueRoot.SelectSingleNode("ROOT/NAMEDHIERARCHYID");
            str_LastrecordNHID = xpNav_LastNHID.Value;
            // The caller's dictionary is replaced here. On a false result, it holds the part of
            // the chain matched so far.
            dt_ParentID = new StringDictionary();
            foreach (string NHValue in ParentNHValues)
            {
                IsRecordExists = false;
                // XPath "=" compares the NAME text exactly and is case-sensitive; a name with no
                // node at all ends the search with false.
                NodeIter = xpNav_NHValueRoot.Select("ROOT/NAMEDHIERARCHYVALUECOLLECTION/NAMEDHIERARCHYVALUE[NAME/text()=" + ALXmlUtil.GetXpathValueString(NHValue) + "]");
                if (NodeIter.Count > 0)
                {
                    // Every miss returns at once, so i always equals the position of the current
                    // name in ParentNHValues.
                    if (i == 0)
                    {
                        foreach (XPathNavigator xpNav_Temp in NodeIter)
                        {
                            // When several values share a name, the first one whose PARENTID
                            // matches is taken. For ["A","B"], "A" under root R gives ID X at key
                            // "0", and "B" must then have PARENTID X.
                            if (xpNav_Temp.SelectSingleNode("PARENTID").Value == str_LastrecordNHID)
                            {
                                dt_ParentID.Add(Convert.ToString(i), xpNav_Temp.SelectSingleNode("NAMEDHIERARCHYID").Value);
                                IsRecordFound = true;
                                break;
                            }
                        }
                        if (!IsRecordFound)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        temp_index = i - 1;
                        // The previous level's ID is always present here, because a level that
                        // found no match would already have returned false.
                        str_PrevLevelNHID = dt_ParentID[Convert.ToString(temp_index)];
                        foreach (XPathNavigator xpNav_Temp in NodeIter)
                        {
                            if (xpNav_Temp.SelectSingleNode("PARENTID").Value == str_PrevLevelNHID)
                            {
                                dt_ParentID.Add(Convert.ToString(i), xpNav_Temp.SelectSingleNode("NAMEDHIERARCHYID").Value);
                                IsRecordExists = true;
                                break;
                            }
                        }
                        if (!IsRecordExists)
                        {
                            return false;
                        }
                    }
                    i++;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Method to Add Financial Summary details under Marketing Activity
        /// </summary>
        /// <param name="MANode"></param>
        /// <param name="Str_MAId"></param>
        private void AddFinancialSummaryDetails(ref XmlNode MANode, string Str_MAId)
        {
            // Appends a FINANCIALSUMMARY element to the activity node. It holds a back-reference
            // to the activity ID, a freshly generated FINANCIALSUMMARYID, every amount field set
            // to 0 and an empty LASTUPDATEDON.
            XmlNode FinNode = null;
            UInt64 nodeId = 0;
            string str_NodeId = null;
            string str_DummyFinNodeText = null, str_FinNodeText = null, str_FinNodeFinalText = null;
            XmlDocument xmlDoc = null;
            xmlDoc = MANode.OwnerDocument;
            str_DummyFinNodeText = @"<FINANCIALSUMMARYID>$FINANCIALSUMMARYID$</FINANCIALSUMMARYID>
			                <BUDGETED>0</BUDGETED>
			                <PLANNED>0</PLANNED>
			                <COMMITTED>0</COMMITTED>
			                <SPENT>0</SPENT>
			                <AVAILABLE>0</AVAILABLE>
			                <UNALLOCATED>0</UNALLOCATED>
			                <ALLOCATEDTOSPEND>0</ALLOCATEDTOSPEND>
                            <ACTUALS>0</ACTUALS>
			                <ALLOCATEDTOSPENDROLLUP>0</ALLOCATEDTOSPENDROLLUP>
			                <COMMITTEDROLLUP>0</COMMITTEDROLLUP>
			                <SPENTROLLUP>0</SPENTROLLUP>
			                <ACTUALSROLLUP>0</ACTUALSROLLUP>
			                <AVAILABLEROLLUP>0</AVAILABLEROLLUP>
			                <LASTUPDATEDON/>";
            str_FinNodeText = "<FINANCIALSUMMARYID>$FINANCIALSUMMARYID$</FINANCIALSUMMARYID>";
            nodeId = 0;
            ALCommon.GenerateUniqueID(ref nodeId);
            str_NodeId = "<FINANCIALSUMMARYID>" + nodeId.ToString() + "</FINANCIALSUMMARYID>";
            // Only the ID placeholder element is replaced; all other template values stay 0.
            str_FinNodeFinalText = str_DummyFinNodeText.Replace(str_FinNodeText, str_NodeId);
            FinNode = xmlDoc.CreateElement("FINANCIALSUMMARY");
            // InnerXml parses the string, so Str_MAId must contain no XML markup characters such
            // as "<" or "&".
            FinNode.InnerXml = "<MARKETINGACTIVITY_Id>" + Str_MAId + "</MARKETINGACTIVITY_Id>";
            // The += reads the current InnerXml back and reparses it together with the template,
            // so the back-reference element comes first.
            FinNode.InnerXml += str_FinNodeFinalText;
            MANode.AppendChild(FinNode);
        }

        /// <summary>
        /// Returns true only when TITLE, FISCALYEAR and BUSINESSUNIT are all present and the search
        /// returns at least one PLANID. Missing keys, a search error code or an empty result all
        /// give false.
        /// </summary>
        private bool CheckIfPlanWithSameBUAndFiscalYearAlreadyExists(StringDictionary dict_PlanFieldsValues)
        {

            string str_SearchCriteria = null, str_OutputXML = null;
            StringBuilder sb_SearchCriteria = null;
            WelbezaSearch alsearch = null;
            string sErrorCode = null;
            XPathDocument OutputXMLDoc = null;
            XPathNavigator tmpNavigator = null;
            string str_PlanName = null, str_FiscalYear = null, str_BU = null;
            alsearch = new WelbezaSearch(UserID, Language, TenantName);
            sb_SearchCriteria = new StringBuilder(200);
            if (!dict_PlanFieldsValues.ContainsKey("TITLE")
                || !dict_PlanFieldsValues.ContainsKey("FISCALYEAR")
                || !dict_PlanFieldsValues.ContainsKey("BUSINESSUNIT"))
            {
                return false;
            }
            //TrimAndReplaceSpecialChars
            str_PlanName = dict_PlanFieldsValues["TITLE"];
            str_FiscalYear = dict_PlanFieldsValues["FISCALYEAR"];
            str_BU = dict_PlanFieldsValues["BUSINESSUNIT"];
            if (!string.IsNullOrEmpty(str_BU))
            {
                // Backslashes in the business-unit path become "$" before comparison with PATH, so
                // "Corp\Sales" is searched as "Corp$Sales".
                str_BU = str_BU.Replace("\\", "$");
            }


            // The three filters match title, fiscal year and business-unit path, ignoring case.
            // Each value passes through TrimAndReplaceSpecialChars before being placed in the
            // search XML.
            sb_SearchCriteria.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <TARGETOBJECT>PLAN</TARGETOBJECT>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SESSIONINFO UserID='{0}' Language='{1}' TenantName='{2}' SessionID='{3}'/>
                                                <TARGETENTITY>                                                    
                                                    <SELECTLIST>
		                                                <EXPRESSION>
			                                                <FIELDNAME>PLANID</FIELDNAME>
			                                                <ALIAS>PLANID</ALIAS>
		                                                </EXPRESSION>                                                              
                                                    </SELECTLIST> 
                                                    <FILTERLIST>
                                                        <FILTER>
					                                        <FILTERID>1</FILTERID>
					                                        <EXPRESSION>TITLE</EXPRESSION>
					                                        <OPERATOR>EQUALTO</OPERATOR>
					                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
					                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                        </FILTER>
                                                        <FILTER>
					                                        <FILTERID>2</FILTERID>
					                                        <EXPRESSION>FISCALYEAR</EXPRESSION>
					                                        <OPERATOR>EQUALTO</OPERATOR>
					                                        <EXPRESSIONVALUE>{5}</EXPRESSIONVALUE>
					                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                        </FILTER>
                                                        <FILTER>
					                                        <FILTERID>3</FILTERID>
					                                        <EXPRESSION>PATH</EXPRESSION>
					                                        <OPERATOR>EQUALTO</OPERATOR>
					                                        <EXPRESSIONVALUE>{6}</EXPRESSIONVALUE>
					                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            <RELATIONSHIPNAME>BUSINESSUNIT_FOR_PLAN</RELATIONSHIPNAME>
				                                        </FILTER>
                                                    </FILTERLIST>                                                
                                                </TARGETENTITY>
                                            </SEARCH>", UserID.ToString(), Language, TenantName, SessionID.ToString(),
            ALCommon.TrimAndReplaceSpecialChars(str_PlanName),
            ALCommon.TrimAndReplaceSpecialChars(str_FiscalYear),
            ALCommon.TrimAndReplaceSpecialChars(str_BU)
             );
            str_SearchCriteria = sb_SearchCriteria.ToString();
            sErrorCode = alsearch.GetHierarchialData(str_SearchCriteria, ref str_OutputXML);
            // An empty error code from GetHierarchialData means success; only then is the output
            // XML parsed.
            if (string.IsNullOrEmpty(sErrorCode))
            {
                OutputXMLDoc = new XPathDocument(new System.IO.StringReader(str_OutputXML));
                tmpNavigator = OutputXMLDoc.CreateNavigator();
                // "//PLANID" matches a PLANID element at any depth of the result.
                if (tmpNavigator.Select("//PLANID").Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        //Method to Populate MarketingParameter data for Activity
        private string PopulateMarketingParamDataForActivity(string str_SearchKey,
            DataSet AnnualPlanDataSet, XmlNode MA_ParentNode,
            ref StringDictionary Activity_Ref_Collection, StringCollection MktParamTables)
        {
            // For each table name in MktParamTables, copies the activity's child elements of that
            // name into rows of the same-named table, linked to the activity row. It returns null
            // in every case.
            DataRow CuurentMARow = null;
            DataRow[] tmpRowArray = null;
            string str_MARefID = null;
            XmlNodeList xNodeList = null;
            DataRow tmpDataRow = null;
            XmlNodeList ChildNodeList = null;
            string str_ChildTableName = null;
            StringCollection arrMktNames = null;
            bool IsUnique = true;
            // Nothing happens unless the search key has a reference ID and a matching
            // MARKETINGACTIVITY row.
            if (Activity_Ref_Collection.ContainsKey(str_SearchKey))
            {
                str_MARefID = Activity_Ref_Collection[str_SearchKey];
                tmpRowArray = AnnualPlanDataSet.Tables["MARKETINGACTIVITY"].Select(" MARKETINGACTIVITYID = '" + str_MARefID + "'");
                if (tmpRowArray != null && tmpRowArray.Length > 0)
                {
                    CuurentMARow = tmpRowArray[0];
                    foreach (string str_MktTableName in MktParamTables)
                    {
                        // The seen-name list is reset for each table, so one name may appear once
                        // in each parameter table.
                        arrMktNames = new StringCollection();
                        str_ChildTableName = str_MktTableName;
                        xNodeList = MA_ParentNode.SelectNodes(str_ChildTableName);
                        foreach (XmlNode MA_Node_Child in xNodeList)
                        {
                            tmpDataRow = AnnualPlanDataSet.Tables[str_ChildTableName].NewRow();
                            ChildNodeList = MA_Node_Child.SelectNodes("*");
                            IsUnique = true;
                            foreach (XmlNode ChildNode in ChildNodeList)
                            {
                                if (ChildNode.LocalName == "NAME")
                                {
                                    // Within one table, a repeated NAME (case-sensitive) marks the
                                    // element as a duplicate. Unlike forecasts, rows loaded before
                                    // this call are not checked.
                                    if (!arrMktNames.Contains(ChildNode.InnerText))
                                    {
                                        arrMktNames.Add(ChildNode.InnerText);
                                    }
                                    else
                                    {
                                        IsUnique = false;
                                        // The break stops copying the remaining child elements,
                                        // and the partly filled row is dropped.
                                        break;
                                    }
                                }
                                // Each child element goes into the column with the same local
                                // name, which must exist in that table.
                                tmpDataRow[ChildNode.LocalName] = ChildNode.InnerText;
                            }
                            if (IsUnique)
                            {
                                AnnualPlanDataSet.Tables[str_ChildTableName].Rows.Add(tmpDataRow);
                                tmpDataRow.SetParentRow(CuurentMARow);
                            }
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// private function to get total forecasted amount throughout a named on for forecasting mapped against the parent marketing activity.
        /// </summary>
        /// <param name="ParentMARow"></param>
        /// <param name="ForecastAttributeName"></param>
        /// <param name="IsPlan">True is the ParentMARow is the PLAN Row or False if ParentMARow is NOT a PLAN Row.</param>
        /// <returns></returns>
        private string getTotal_ForecastedAmount_For_ForecastAttribute(DataRow ParentMARow, string ForecastAttributeName, bool IsPlan)
        {
            // Sums the AMOUNT of child forecast rows whose NHVALUE matches the name, ignoring
            // case; the relation used depends on IsPlan. Amounts that are unparsable, zero or
            // negative are skipped. For example, amounts "100", "-20", "abc" and "50.5" give
            // "150.5".
            DataRow[] childRows = null;
            string CurrentRow_ForecastAttribute = null;
            double temp_Amount = 0, Total_ForecastedAmount = 0;
            object dForecastAttribute = null, dCurAmt = null;
            string str_CurrentAmount = "";
            if (!IsPlan)
            {
                childRows = ParentMARow.GetChildRows("MARKETINGACTIVITY_FORECASTINFORMATION");
            }
            else
            {
                childRows = ParentMARow.GetChildRows("PLAN_FORECASTINFORMATION");
            }
            // No child rows gives "0". Child rows with no matching name also give 0, which
            // ToString renders as "0".
            if (childRows.Length > 0)
            {
                foreach (DataRow child in childRows)
                {
                    dForecastAttribute = child["NHVALUE"];
                    CurrentRow_ForecastAttribute = Convert.ToString(dForecastAttribute);
                    if (string.Compare(CurrentRow_ForecastAttribute, ForecastAttributeName, true) == 0)
                    {
                        dCurAmt = child["AMOUNT"];
                        str_CurrentAmount = Convert.ToString(dCurAmt);
                        double.TryParse(str_CurrentAmount, out temp_Amount);
                        if (temp_Amount > 0)
                        {
                            Total_ForecastedAmount += temp_Amount;
                        }
                    }
                }

            }
            else
            {
                return "0";
            }
            // ToString uses the current culture, so the decimal separator of the returned text
            // follows the thread's settings.
            return Total_ForecastedAmount.ToString();
        }


        /// <summary>
        /// To calculate budget before importing data from Excel to the database.
        /// </summary>
        private string Calculate_Budgets_and_perform_Rollups(ref DataSet AnnualPlanDataSet,
                                                            StringDictionary dict_PlanFieldsValues)
        {
            // Budgets each activity tree bottom-up and rolls forecast data up to level 1. It then
            // writes one BUDGETALLOCATION row under the plan for the sum of all level-1 budgets
            // and rolls forecasts up to the plan. It returns null or rethrows after logging.
            DataRow[] ParentActivityRows = null;
            DataRow[] ChildActivityRows = null;
            DataRow FirstLevelActivity = null;
            DataRow SecondLevelActivity = null;
            int RowCounter = 0;
            int ActivityCounter = 0;
            double dbValue_to_PopulateInBudget = 0;
            double calVal = 0;
            double TotalCalAmount = 0;
            DataRow BudgetAllocationRow = null;
            UInt64 nUniqueRefID = 0;
            DataRow[] PlanRows = null;
            DataRow PlanRow = null;
            try
            {
                AppendToClientLog("Calculate_Budgets_and_perform_Rollups Starts");
                TotalCalAmount = 0;
                // Selects rows whose ACTIVITYLEVEL text is exactly '1'. When levels hold depth as
                // UpdateActivityPath writes it, these are the top-level activities.
                ParentActivityRows = AnnualPlanDataSet.Tables["MARKETINGACTIVITY"].Select(" ACTIVITYLEVEL='1'");
                for (RowCounter = 0; RowCounter < ParentActivityRows.Length; RowCounter++)
                {
                    dbValue_to_PopulateInBudget = 0;
                    FirstLevelActivity = ParentActivityRows[RowCounter];
                    ChildActivityRows = FirstLevelActivity.GetChildRows("MARKETINGACTIVITY_MARKETINGACTIVITY");
                    for (ActivityCounter = 0; ActivityCounter < ChildActivityRows.Length; ActivityCounter++)
                    {
                        calVal = 0;
                        SecondLevelActivity = ChildActivityRows[ActivityCounter];
                        // GetCalcualatedAmount also writes budget rows for the child and its
                        // descendants. Only a positive result adds to the level-1 sum, e.g.
                        // children giving 100, 0 and 40 sum to 140.
                        calVal = GetCalcualatedAmount(AnnualPlanDataSet, SecondLevelActivity, dict_PlanFieldsValues);
                        if (calVal > 0)
                        {
                            dbValue_to_PopulateInBudget += calVal;
                        }
                    }
                    // The forecast rollup runs for every level-1 activity, even one with no
                    // children or a zero sum.
                    Rollup_ForecastData_At_HigherLevel(ref AnnualPlanDataSet, ref FirstLevelActivity, false);
                    // A level-1 budget row is written only for a positive sum, and with the level
                    // flag false.
                    if (dbValue_to_PopulateInBudget > 0)
                    {
                        Populate_Budget_Infomration(AnnualPlanDataSet, FirstLevelActivity, dbValue_to_PopulateInBudget, dict_PlanFieldsValues, false);
                    }
                    TotalCalAmount += dbValue_to_PopulateInBudget;
                }
                PlanRows = AnnualPlanDataSet.Tables["PLAN"].Select();
                // Without a PLAN row, no allocation is written and the collected total is not
                // stored; the first PLAN row is the only one used.
                if (PlanRows.Length > 0)
                {
                    PlanRow = PlanRows[0];
                    BudgetAllocationRow = AnnualPlanDataSet.Tables["BUDGETALLOCATION"].NewRow();
                    nUniqueRefID = 0;
                    ALCommon.GenerateUniqueID(ref nUniqueRefID);
                    BudgetAllocationRow["BUDGETALLOCATIONID"] = nUniqueRefID.ToString();
                    BudgetAllocationRow["COSTCENTERNAME"] = dict_PlanFieldsValues["COSTCENTERS"];
                    // Allocated and unutilised amounts both start as the grand total of the
                    // level-1 sums.
                    BudgetAllocationRow["ALLOCATEDAMOUNT"] = TotalCalAmount;
                    BudgetAllocationRow["UNUTILISEDAMOUNT"] = TotalCalAmount;
                    BudgetAllocationRow["LASTUPDATEDON"] = "";
                    AnnualPlanDataSet.Tables["BUDGETALLOCATION"].Rows.Add(BudgetAllocationRow);
                    BudgetAllocationRow.SetParentRow(PlanRow);
                    // The plan-level rollup runs after the allocation row is attached, using the
                    // plan-level flag true.
                    Rollup_ForecastData_At_HigherLevel(ref AnnualPlanDataSet, ref PlanRow, true);
                }
                AppendToClientLog("Calculate_Budgets_and_perform_Rollups Complete");
            }
            catch (Exception ex)
            {
                AppendToClientLog("Exception Occured in Calculate_Budgets_and_perform_Rollups. Exception: " + ex.Message);
                AppendToClientLog("Exception details: " + ex.StackTrace);
                // The message and stack trace go to the client log before the exception is passed
                // on.
                throw ex;
            }
            return null;
        }


        /// <summary>
        /// Method to get Calculated Amount
        /// </summary>
        /// <param name="AnnualPlanDataSet"></param>
        /// <param name="ParentActivityRow"></param>
        /// <returns></returns>
        private double GetCalcualatedAmount(DataSet AnnualPlanDataSet, DataRow ParentActivityRow,
                                            StringDictionary dict_PlanFieldsValues)
        {
            // Returns the amount for one activity and writes budget rows along the way. A leaf
            // returns its own forecast total. A non-leaf sums its children, budgeting leaf
            // children directly and recursing into the others. For example, leaf children A=100
            // and B=0 plus a non-leaf C whose leaves total 50 give 150: A is budgeted 100, and C
            // is budgeted 50 inside the recursion.
            DataRow[] ChildActivityRows = null;
            DataRow ActivityRow = null;
            DataRow[] TempActivityRows = null;
            int ActivityCounter = 0;
            double calVal = 0;
            double TotalCalAmount = 0;
            bool bRollup_Data = true;
            bool IsLevel_2 = false;
            ChildActivityRows = ParentActivityRow.GetChildRows("MARKETINGACTIVITY_MARKETINGACTIVITY");
            if (ChildActivityRows.Length == 0)
            {
                // A row without child activities takes its total from
                // getTotal_ForecastedAmount_For_Activity. It skips the rollup, and its budget is
                // written with the level flag true.
                TotalCalAmount = getTotal_ForecastedAmount_For_Activity(ParentActivityRow);
                bRollup_Data = false;
                IsLevel_2 = true;
            }
            else
            {
                bRollup_Data = true;
                IsLevel_2 = false;
                for (ActivityCounter = 0; ActivityCounter < ChildActivityRows.Length; ActivityCounter++)
                {
                    ActivityRow = ChildActivityRows[ActivityCounter];
                    TempActivityRows = ActivityRow.GetChildRows("MARKETINGACTIVITY_MARKETINGACTIVITY");
                    if (TempActivityRows.Length == 0)
                    {
                        // A leaf child is budgeted here with the level flag true when its total is
                        // positive, because the recursive call that would otherwise budget it is
                        // not made.
                        calVal = getTotal_ForecastedAmount_For_Activity(ActivityRow);
                        if (calVal > 0)
                        {
                            Populate_Budget_Infomration(AnnualPlanDataSet, ActivityRow, calVal, dict_PlanFieldsValues, true);
                        }
                    }
                    else
                    {
                        // A non-leaf child budgets itself and its subtree inside the recursive
                        // call, so this loop writes no budget row for it.
                        calVal = GetCalcualatedAmount(AnnualPlanDataSet, ActivityRow, dict_PlanFieldsValues);
                    }
                    TotalCalAmount += calVal;
                }
            }
            if (bRollup_Data)
            {
                // Forecast data is rolled up only for rows that have child activities.
                Rollup_ForecastData_At_HigherLevel(ref AnnualPlanDataSet, ref ParentActivityRow, false);
            }
            if (TotalCalAmount > 0)
            {
                // The row's own budget row is written only when the summed amount is positive.
                Populate_Budget_Infomration(AnnualPlanDataSet, ParentActivityRow, TotalCalAmount, dict_PlanFieldsValues, IsLevel_2);
            }
            return TotalCalAmount;
        }
    }
}
