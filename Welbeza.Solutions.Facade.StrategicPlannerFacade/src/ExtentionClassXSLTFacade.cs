/*
 * Helper routines that read XPath node sets and return strings or a boolean, the value shapes an
 * XSLT extension object trades with a stylesheet. They pick the latest change log ID from a node's
 * change log entries, sum amounts matched against a list of NH values, check whether an option
 * appears in a saved selection file, and report whether a changed total cell was selected. The
 * constructor stores session details in an ALParam, and only its session ID is read here, to find
 * the temp folder GetChckedValue reads from. The other methods depend only on their arguments, and
 * every method rethrows whatever exception it meets.
 */
namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    using System;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Represents an Provider of ExtentionClassXSLTFacade form where all the operations on usertasks will be performed.
    /// </summary>
    public class ExtentionClassXSLTFacade
    {
        /// <summary>
        /// Class member declaration
        /// </summary>
        private ALParam m_ALParamObj;

        /// <summary>
        /// Initializes a new instance of the ExtentionClassXSLTFacade class
        /// </summary>
        /// <param name="strSessionID">string Session ID</param>
        /// <param name="strTenantName">string Tenant Name </param>
        /// <param name="strLanguage">string Language </param>
        /// <param name="strUserID">string User ID </param>
        /// <param name="strSolutionName">string Solution Name</param>
        public ExtentionClassXSLTFacade(string strSessionID, string strUserID, string strTenantName, string strLanguage, string strSolutionName)
        {
            // GetChckedValue reads SessionID from this object to resolve the temp path; the user,
            // tenant, language and solution values are stored but not read by the methods in this
            // class.
            m_ALParamObj = new ALParam();
            m_ALParamObj.SessionID = strSessionID;
            m_ALParamObj.UserID = strUserID;
            m_ALParamObj.TenantName = strTenantName;
            m_ALParamObj.Language = strLanguage;
            m_ALParamObj.SolutionName = strSolutionName;
        }

        /// <summary>
        /// Get Latest changelog id or forecast change log id
        /// </summary>
        /// <param name="xpathNodeIteratorObj">xmlNodeList of curIDs</param>
        /// <param name="b_IsForecast">bool for ForecastCheck</param>
        /// <param name="b_IsDeletedForecast">bool if the forecast amount is deleted or not</param>
        /// <returns>The latest change log id</returns>
        public string GetLatestChangeLogID(XPathNodeIterator xpathNodeIteratorObj, bool b_IsForecast, bool b_IsDeletedForecast)
        {
            string str_ReturnVal = "";
            try
            {
                // dt_ToCompare starts at default(DateTime), so the first qualifying entry with any
                // later timestamp becomes the candidate, and an entry stamped exactly
                // DateTime.MinValue can never win.
                int int_CompareValues = -1;
                DateTime dt_ToCompare = default(DateTime);
                string str_ChangelogNode = null;
                string str_ID_ChangelogNode = null;
                XPathNavigator xPathNavigatorObj = null;
                XPathNodeIterator xpathNodeIteratorTempObj = null;

                // The forecast flag picks both the child element to scan and the ID element read
                // from it, so forecast and plain change logs are never mixed in one call.
                if (b_IsForecast)
                {
                    str_ChangelogNode = "FORECASTCHANGELOG";
                    str_ID_ChangelogNode = "FORECASTCHANGELOGID";
                }
                else
                {
                    str_ChangelogNode = "CHANGELOG";
                    str_ID_ChangelogNode = "CHANGELOGID";
                }

                // Only the first node of the iterator is examined; further nodes are ignored, and
                // an empty iterator or one with no change log children yields the empty string.
                if (xpathNodeIteratorObj.Count > 0)
                {
                    if (xpathNodeIteratorObj.MoveNext())
                    {
                        xPathNavigatorObj = xpathNodeIteratorObj.Current;
                        dt_ToCompare = default(DateTime);
                        xpathNodeIteratorTempObj = xPathNavigatorObj.Select(str_ChangelogNode);

                        if (xpathNodeIteratorTempObj.Count > 0)
                        {
                            while (xpathNodeIteratorTempObj.MoveNext())
                            {
                                xPathNavigatorObj = xpathNodeIteratorTempObj.Current;
                                // Convert.ToDateTime parses with the current culture, so an
                                // unparsable TIMESTAMP throws FormatException and a missing
                                // TIMESTAMP node throws NullReferenceException, both passed on to
                                // the caller.
                                DateTime dt_Date = Convert.ToDateTime(xPathNavigatorObj.SelectSingleNode("TIMESTAMP").Value);
                                int_CompareValues = dt_Date.CompareTo(dt_ToCompare);

                                // The comparison is strictly greater, so on equal timestamps the
                                // entry met first in document order is kept: entries A at T1, B at
                                // a later T2 and C also at T2 return B's ID.
                                if (int_CompareValues > 0)
                                {
                                    // The ID text decides eligibility: deleted-forecast mode
                                    // accepts only IDs containing FORECAST, non-forecast mode
                                    // accepts only IDs without it, and forecast mode accepts any;
                                    // a rejected entry does not raise dt_ToCompare, so an older
                                    // accepted entry can still win.
                                    if (b_IsDeletedForecast)
                                    {
                                        if (xPathNavigatorObj.SelectSingleNode(str_ID_ChangelogNode).Value.ToString().Contains("FORECAST"))
                                        {
                                            dt_ToCompare = dt_Date;
                                            str_ReturnVal = xPathNavigatorObj.SelectSingleNode(str_ID_ChangelogNode).Value;
                                        }
                                    }
                                    else if (!b_IsForecast)
                                    {
                                        if (!xPathNavigatorObj.SelectSingleNode(str_ID_ChangelogNode).Value.ToString().Contains("FORECAST"))
                                        {
                                            dt_ToCompare = dt_Date;
                                            str_ReturnVal = xPathNavigatorObj.SelectSingleNode(str_ID_ChangelogNode).Value;
                                        }
                                    }
                                    else
                                    {
                                        dt_ToCompare = dt_Date;
                                        str_ReturnVal = xPathNavigatorObj.SelectSingleNode(str_ID_ChangelogNode).Value;
                                    }
                                }
                            }
                        }
                    }
                }

                // Returns the empty string when no entry passed both the timestamp and ID checks.
                return str_ReturnVal;
            }
            catch (System.Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// To Calculate Total for rows and columns
        /// </summary>
        /// <returns>The total</returns>
        public string Calculate_Total(XPathNodeIterator xpathNodeIterator_NHValues, XPathNodeIterator xpathNodeIteratorObj, bool b_IsForecastTotal)
        {
            decimal dec_AmountValue = new decimal(0);
            try
            {
                string str_GetNodeValue = null;
                XPathNavigator xpathNavigator = null;
                XPathNavigator xpathNavigatorGetNHValues = null;
                XPathNodeIterator xpathNodeIteratorTemp = null;

                // Forecast totals sum the TOTALFORECASTED element of each matched item, otherwise
                // AMOUNT is summed.
                if (b_IsForecastTotal)
                {
                    str_GetNodeValue = "TOTALFORECASTED";
                }
                else
                {
                    str_GetNodeValue = "AMOUNT";
                }

                // The outer loop advances the caller's NH value iterator to its end, so the same
                // iterator yields nothing if passed again.
                if (xpathNodeIterator_NHValues.Count > 0)
                {
                    while (xpathNodeIterator_NHValues.MoveNext())
                    {
                        xpathNavigatorGetNHValues = xpathNodeIterator_NHValues.Current;
                        if (xpathNodeIteratorObj.Count > 0)
                        {
                            // Cloning restarts the item scan from the beginning for every NH value
                            // without moving the caller's item iterator.
                            xpathNodeIteratorTemp = xpathNodeIteratorObj.Clone();
                            while (xpathNodeIteratorTemp.MoveNext())
                            {
                                xpathNavigator = xpathNodeIteratorTemp.Current;
                                // An item counts as live when DELETEDFLAG is absent or equals
                                // FALSE in any letter case; any other value, such as TRUE,
                                // excludes it.
                                if ((xpathNavigator.SelectSingleNode("DELETEDFLAG") != null && xpathNavigator.SelectSingleNode("DELETEDFLAG").InnerXml.ToUpper().Equals(Boolean.FalseString.ToUpper())) || xpathNavigator.SelectSingleNode("DELETEDFLAG") == null)
                                {
                                    // NH values compare case-insensitively, and only the first
                                    // live match is added before the break, so each NH value
                                    // contributes at most once and an NH value listed twice is
                                    // added twice. Example: NH values X and Y with items (X, 10),
                                    // (X, 5) and (Y, 2.5, DELETEDFLAG TRUE) give 10.
                                    if (xpathNavigatorGetNHValues.InnerXml.ToUpper().Equals(xpathNavigator.SelectSingleNode("NHVALUE").InnerXml.ToUpper()))
                                    {
                                        // Convert.ToDecimal uses the current culture; a
                                        // non-numeric or missing amount element throws and is
                                        // rethrown.
                                        dec_AmountValue += Convert.ToDecimal(xpathNavigator.SelectSingleNode(str_GetNodeValue).InnerXml);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception exceptionObj)
            {
                throw exceptionObj;
            }

            // The sum is formatted with the current culture, giving "0" when nothing matched or
            // either iterator was empty.
            return dec_AmountValue.ToString();
        }

        /// <summary>
        /// Get Checked Value
        /// </summary>
        /// <param name="xpathNodeIteratorObj">x path node iterator</param>
        /// <param name="str_SelectedUserID">value of selected User Id</param>
        /// <param name="str_ParentEntityID">parent entity id</param>
        /// <param name="str_Type">Group or Manage Hierarchy</param>
        /// <returns>Check value for Checkbox</returns>
        public bool GetChckedValue(XPathNavigator xpathNodeIteratorObj, string str_SelectedUserID, string str_ParentEntityID, string str_Type)
        {
            string str_PathFileName = null;
            XPathDocument xpathDocumentObj = null;
            XPathNavigator xpathNodeIteratorObjTemp = null;
            XPathNavigator xpathServerNavigator = null;
            string str_NodeKey = null;
            string[] str_TypeSplit = null;
            try
            {
                // str_Type is split on '$'; for a Group type the second segment goes into the file
                // name, so a Group value without a '$' throws IndexOutOfRangeException there.
                char[] Tokens = { '$' };
                str_TypeSplit = str_Type.Split(Tokens);
                StringBuilder strbuilderFilePath = new StringBuilder(40);
                str_PathFileName = ALSolutionCommon.GetTempPath(m_ALParamObj.SessionID);
                // If the temp path or parent entity ID is null the builder stays empty,
                // File.Exists returns false for it, and the method returns false.
                if ((null != str_PathFileName) && (null != str_ParentEntityID))
                {
                    if (str_TypeSplit[0] != "Group")
                    {
                        // With parent 11 and selected user 7 this names the file
                        // 11_SelectedUser_SelectedHierarchy_7.XML in the temp folder; a Group type
                        // whose second segment is Team names
                        // 11_SelectedTeamGroup_SelectedHierarchy_7.XML instead.
                        strbuilderFilePath.AppendFormat(@"{0}{1}_SelectedUser_SelectedHierarchy_{2}.XML", str_PathFileName, str_ParentEntityID, str_SelectedUserID);
                    }
                    else if ((null != str_PathFileName) && (null != str_ParentEntityID) && (str_TypeSplit[0] == "Group"))
                    {
                        strbuilderFilePath.AppendFormat(@"{0}{1}_Selected{3}Group_SelectedHierarchy_{2}.XML", str_PathFileName, str_ParentEntityID, str_SelectedUserID, str_TypeSplit[1]);
                    }
                }

                if (File.Exists(strbuilderFilePath.ToString()))
                {
                    xpathDocumentObj = new XPathDocument(strbuilderFilePath.ToString());
                    xpathServerNavigator = xpathDocumentObj.CreateNavigator();
                    if (str_TypeSplit[0] != "Group")
                    {
                        // The saved option is found by its FORUSERID attribute; when no option
                        // carries that ID, control falls through to the final false.
                        xpathNodeIteratorObjTemp = xpathServerNavigator.SelectSingleNode("PARTIALHIERARCHYOPTIONS/SELECTEDOPTION[@FORUSERID='" + str_SelectedUserID + "']");
                        if (xpathNodeIteratorObjTemp != null)
                        {
                            str_NodeKey = xpathNodeIteratorObjTemp.Value;
                            // XPathNavigator.ToString returns the node's string value, and the
                            // check is a substring test on the saved option text, so option text
                            // 101,205 with node value 205 returns true.
                            if (str_NodeKey.Contains(xpathNodeIteratorObj.ToString()))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else if (str_TypeSplit[0] == "Group")
                    {
                        // For groups the same selected ID is matched against the FORGROUPID
                        // attribute instead, with the same substring test on the option text.
                        xpathNodeIteratorObjTemp = xpathServerNavigator.SelectSingleNode("PARTIALHIERARCHYOPTIONS/SELECTEDOPTION[@FORGROUPID='" + str_SelectedUserID + "']");
                        if (xpathNodeIteratorObjTemp != null)
                        {
                            str_NodeKey = xpathNodeIteratorObjTemp.Value;
                            if (str_NodeKey.Contains(xpathNodeIteratorObj.ToString()))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }

                return false;
            }
            catch (System.Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// To Calculate Total for rows and columns and get changed flag as TRUE or FALSE
        /// </summary>
        /// <param name="xpathNodeIterator_NHValues">xml node iterator for valid nhvalues in MT</param>
        /// <param name="xpathNodeIteratorObj">Xml node iterator for check link amounts</param>
        /// <param name="xpNav_SelectedCellIDs">xpathNavigator for data to be exported</param>
        /// <param name="b_IsForecastTotal">To check if it is forecast or amount data</param>
        /// <returns>Whether it is true or false</returns>
        public string Calculate_TotalChangedFlag(XPathNodeIterator xpathNodeIterator_NHValues, XPathNodeIterator xpathNodeIteratorObj, XPathNavigator xpNav_SelectedCellIDs, bool b_IsForecastTotal)
        {
            XPathNavigator xpathNavigator = null;
            XPathNavigator xpathNavigatorGetNHValues = null;
            XPathNodeIterator xpathNodeIteratorTemp = null;
            XPathNavigator xpathNavigatorChangeFlag = null;
            string str_GetNodeValue = null;
            string str_PrefixValueSelectedCells = string.Empty;
            XPathNavigator xpathNavigatorGetNHInfoID = null;
            try
            {
                if (b_IsForecastTotal)
                {
                    // Forecast totals match FORECASTTOTALINFOID against cell IDs prefixed with
                    // $TOTAL$FORECASTTOTAL$, while other cells use FORECASTINFORMATIONID with no
                    // prefix: an ID of 42 is looked up as $TOTAL$FORECASTTOTAL$42 or as 42.
                    str_GetNodeValue = "FORECASTTOTALINFOID";
                    str_PrefixValueSelectedCells = "$TOTAL$FORECASTTOTAL$";
                }
                else
                {
                    str_GetNodeValue = "FORECASTINFORMATIONID";
                }

                if (xpathNodeIterator_NHValues.Count > 0)
                {
                    while (xpathNodeIterator_NHValues.MoveNext())
                    {
                        xpathNavigatorGetNHValues = xpathNodeIterator_NHValues.Current;
                        if (xpathNodeIteratorObj.Count > 0)
                        {
                            // Cloning restarts the item scan for each NH value without moving the
                            // caller's item iterator.
                            xpathNodeIteratorTemp = xpathNodeIteratorObj.Clone();
                            while (xpathNodeIteratorTemp.MoveNext())
                            {
                                xpathNavigator = xpathNodeIteratorTemp.Current;
                                if ((xpathNavigator.SelectSingleNode("DELETEDFLAG") != null && xpathNavigator.SelectSingleNode("DELETEDFLAG").InnerXml.ToUpper().Equals(Boolean.FalseString.ToUpper())) || xpathNavigator.SelectSingleNode("DELETEDFLAG") == null)
                                {
                                    if (xpathNavigatorGetNHValues.InnerXml.ToUpper().Equals(xpathNavigator.SelectSingleNode("NHVALUE").InnerXml.ToUpper()))
                                    {
                                        // With no selected cell list, the first live item matching
                                        // any NH value ends the method with FALSE; with a list,
                                        // scanning carries on past matched items, since there is
                                        // no break as in Calculate_Total.
                                        if (xpNav_SelectedCellIDs != null)
                                        {
                                            xpathNavigatorChangeFlag = xpathNavigator.SelectSingleNode("CHANGEDFLAG");
                                            xpathNavigatorGetNHInfoID = xpathNavigator.SelectSingleNode(str_GetNodeValue);

                                            // CHANGEDFLAG must equal TRUE exactly, in upper case,
                                            // unlike the case-insensitive DELETEDFLAG test, and
                                            // the info ID element must exist, otherwise the item
                                            // is skipped.
                                            if ((xpathNavigatorChangeFlag != null && xpathNavigatorGetNHInfoID != null) && (xpathNavigatorChangeFlag.Value.Equals("TRUE")))
                                            {
                                                // The first changed item whose prefixed ID equals
                                                // the text of some SelectedCellID child returns TRUE
                                                // at once.
                                                if (xpNav_SelectedCellIDs.SelectSingleNode("SelectedCellID[text() = '" + str_PrefixValueSelectedCells + xpathNavigatorGetNHInfoID.Value + "']") != null)
                                                {
                                                    return "TRUE";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return Boolean.FalseString.ToUpper();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception exceptionObj)
            {
                throw exceptionObj;
            }

            // FALSE results when either iterator is empty, no live item matches an NH value, or no
            // changed item's ID is among the selected cells.
            return Boolean.FalseString.ToUpper();
        }
    }
}
