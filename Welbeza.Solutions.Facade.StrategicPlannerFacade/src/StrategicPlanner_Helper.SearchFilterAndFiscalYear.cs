/*
 * Builds query filter XML from a predefined search's metadata, copies filter selections from one
 * filter XML into another, and works out fiscal years and fiscal date ranges.
 * GetNSearchFilterXML_InputXML walks the Filter nodes of one PredefinedFilter and writes a FILTER
 * element for each filter that has a value. It passes the FILTERLIST through
 * UpdateFilterXML_AddActivityNoFilters and hands the result back by ref. UpdatePSInputXML edits a
 * loaded copy of one filter document using the matching filters of a second.
 * CalculateFisalYear_Dates asks CalculateFisalYear_Year for the fiscal year, which tries a
 * forecast-period search first and falls back to the FISCALMONTH settings read by
 * GetFiscalYesrSettings; the string form emits StartDate and EndDate elements in the Day, Month,
 * Year shape that the DATERANGE case reads.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Web.Services.Protocols;
using System.Xml.XPath;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// StrategicPlanner_Helper Class Is The Helper Class of StrategicPlannerFacade Which Implements Methods Which are Invoked by Other Classes
    /// </summary>
    public partial class StrategicPlanner_Helper : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        /// <summary>
        /// This method forms the inputxml according to what filters are selected in the predefined search
        /// </summary>
        /// <param name="SearchControlObj">Object which contains predefined search</param>
        /// <param name="PredefinedFilterID">ID of the predefined filter chosen</param>
        /// <param name="FilterXML">returns filter input xml</param>
        /// <returns>returns inputxml of the selected predefined search</returns>
        public string GetNSearchFilterXML_InputXML(CustomControls.PredefinedSearch SearchControlObj, string PredefinedFilterID, ref string FilterXML)
        {
            // Walks the Filter children of the chosen PredefinedFilter. FilterValueNodeIterator
            // below walks the values of the current filter and is reassigned on each pass.
            XPathNodeIterator FilterNodeIterator = null;
            XPathNodeIterator FilterValueNodeIterator = null;
            XPathNavigator FilterValueNav = null;
            XPathDocument MetadataXDoc = null;
            // PredefinedFilterNav stays on the chosen PredefinedFilter for the whole loop and is
            // used to look up each filter's settings by name.
            XPathNavigator MetadataXNav = null, PredefinedFilterNav = null;
            // Set only when a NAMEDHIERARCHY filter's temp file exists. It is not cleared between
            // filters, so a later filter can still see a hierarchy loaded for an earlier one.
            XPathNavigator NamedHierarchyXNav = null;
            string FilterOperator = null;
            StringBuilder Temp_FilterXML = null;
            StringBuilder sbFilterXML = null;
            // These four are read from the looked-up filter node and are not cleared at the start
            // of each pass, so they keep the last values read until a later filter sets them
            // again.
            string UIType = null, FilterFieldType = null, SearchValue = null;            
            // Set to false only when a listbox filter's selected value is NONE. A FILTER built in
            // that pass is then dropped instead of being appended to the list.
            bool IsInputXMLPopulated = true;


            // Created once for the call with the same session, user, tenant and language as this
            // helper, and used only to resolve ACTIVITYTYPE values through GetNHPath.
            MarketingActivityFacade MarACtivityFacad = null;
            MarACtivityFacad = new MarketingActivityFacade(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);

            try
            {
                // Temp_FilterXML holds one FILTER at a time and is emptied at the top of each
                // pass, while sbFilterXML accumulates the whole FILTERLIST.
                Temp_FilterXML = new StringBuilder(100);
                sbFilterXML = new StringBuilder(100);

                try
                {
                    // XMLDataSource is first parsed as XML text. If that throws, the catch treats
                    // the same string as a file path or URI and loads from there; a failure there
                    // is not caught locally.
                    MetadataXDoc = new XPathDocument(new System.IO.StringReader(SearchControlObj.XMLDataSource));
                }
                catch
                {
                    MetadataXDoc = new XPathDocument(SearchControlObj.XMLDataSource);
                }

                MetadataXNav = MetadataXDoc.CreateNavigator();
                // The ID is placed between double quotes inside the XPath, so it must not itself
                // contain a double quote. If no PredefinedFilter has this ID, PredefinedFilterNav
                // is null and the loop below finds no filters, giving an empty FILTERLIST.
                PredefinedFilterNav = MetadataXNav.SelectSingleNode(@"//PredefinedSearch/PredefinedFilters/PredefinedFilter[@ID=""" + PredefinedFilterID + @"""]");
                FilterNodeIterator = MetadataXNav.Select(@"//PredefinedSearch/PredefinedFilters/PredefinedFilter[@ID=""" + PredefinedFilterID + @"""]/Filter");
                sbFilterXML.Append("<FILTERLIST>");
                while (FilterNodeIterator.MoveNext())
                {
                    // Each filter starts out as includable; only the NONE check below can exclude
                    // it.
                    IsInputXMLPopulated = true;
                    Temp_FilterXML.Remove(0, Temp_FilterXML.Length);
                    FilterValueNav = null;
                    // For listboxes only the values flagged as selected count. translate
                    // upper-cases IsSelected, so TRUE, True and true all match. Other UI types
                    // take every FilterValue.
                    if (FilterNodeIterator.Current.GetAttribute("UIType", "").ToUpper().Equals("LISTBOX"))
                    {                        
                        FilterValueNodeIterator = FilterNodeIterator.Current.Select("FilterValueList/FilterValue[translate(@IsSelected,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='TRUE']");
                    }
                    else
                    {
                        FilterValueNodeIterator = FilterNodeIterator.Current.Select("FilterValueList/FilterValue");
                    }
                    // Probes for the first child element of the first counted value to decide
                    // whether the filter has any value at all. FilterValueNodeIterator above is
                    // still unmoved and is walked later.
                    if (FilterNodeIterator.Current.GetAttribute("UIType", "").ToUpper().Equals("LISTBOX"))
                    {
                        FilterValueNav = FilterNodeIterator.Current.SelectSingleNode("FilterValueList/FilterValue[translate(@IsSelected,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='TRUE']/*");
                    }
                    else
                    {
                        FilterValueNav = FilterNodeIterator.Current.SelectSingleNode("FilterValueList/FilterValue/*");
                    }
                    // A value held as plain text with no child element is accepted through the
                    // first FilterValue itself, without the IsSelected condition. An empty
                    // FilterValue means the filter has no value and is skipped.
                    if (FilterValueNav == null)
                    {
                        FilterValueNav = FilterNodeIterator.Current.SelectSingleNode("FilterValueList/FilterValue");
                        if (FilterValueNav != null && string.IsNullOrEmpty(FilterValueNav.InnerXml))
                        {
                            FilterValueNav = null;
                        }
                    }
                    // Filters with no value write nothing into Temp_FilterXML, so the later append
                    // adds an empty string for them.
                    if (FilterValueNav != null)
                    {
                        Temp_FilterXML.Append("<FILTER>");
                        // FILTERID is copied unchanged from the Filter's FilterID attribute.
                        Temp_FilterXML.AppendFormat("<FILTERID>{0}</FILTERID>", FilterNodeIterator.Current.GetAttribute("FilterID", ""));
                        if (PredefinedFilterNav != null)
                        {
                            // Looks up the first Filter of the same PredefinedFilter whose Name
                            // equals the current filter's Name. Its attributes supply the field
                            // name, relationship, case flag, UI type, operator, field type and
                            // search-value flag. FilterValueNav is reused here, so from this point
                            // on it no longer points at a value.
                            FilterValueNav = PredefinedFilterNav.SelectSingleNode(@"Filter[@Name=""" + FilterNodeIterator.Current.GetAttribute("Name", "") + @"""]");

                            if (FilterValueNav != null)
                            {
                                // Each of these three elements is written only when its attribute
                                // is non-empty.
                                if (!string.IsNullOrEmpty(FilterValueNav.GetAttribute("FIELDNAME", "")))
                                {
                                    Temp_FilterXML.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", FilterValueNav.GetAttribute("FIELDNAME", ""));
                                }
                                if (!string.IsNullOrEmpty(FilterValueNav.GetAttribute("RELATIONSHIPNAME", "")))
                                {
                                    Temp_FilterXML.AppendFormat("<RELATIONSHIPNAME>{0}</RELATIONSHIPNAME>", FilterValueNav.GetAttribute("RELATIONSHIPNAME", ""));
                                }
                                if (!string.IsNullOrEmpty(FilterValueNav.GetAttribute("ISCASESENSITIVE", "")))
                                {
                                    Temp_FilterXML.AppendFormat("<ISCASESENSITIVE>{0}</ISCASESENSITIVE>", FilterValueNav.GetAttribute("ISCASESENSITIVE", ""));
                                }

                                // All four are stored even when empty. An empty UIType later
                                // selects the default case, and an empty Operator or FieldType
                                // simply fails the IN and STRING tests.
                                UIType = FilterValueNav.GetAttribute("UIType", "");
                                FilterOperator = FilterValueNav.GetAttribute("Operator", "");
                                FilterFieldType = FilterValueNav.GetAttribute("FieldType", "");
                                SearchValue = FilterValueNav.GetAttribute("SEARCHVALUE", "");

                                // A listbox whose chosen value is the text NONE, in any case,
                                // still builds its FILTER, but the flag makes the loop drop it, so
                                // no condition is sent for that filter.
                                if (!string.IsNullOrEmpty(UIType) && UIType.ToUpper().Equals("LISTBOX"))
                                {
                                    XPathNavigator NoneNav = FilterNodeIterator.Current.SelectSingleNode("FilterValueList/FilterValue/Value");
                                    if (FilterNodeIterator.Current.GetAttribute("UIType", "").ToUpper().Equals("LISTBOX"))
                                    {
                                        NoneNav = FilterNodeIterator.Current.SelectSingleNode("FilterValueList/FilterValue[translate(@IsSelected,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='TRUE']/Value");
                                    }
                                    else
                                    {
                                        NoneNav = FilterNodeIterator.Current.SelectSingleNode("FilterValueList/FilterValue/Value");
                                    }
                                    // The test reads the InnerXml of the Value element, so it
                                    // matches only when Value holds exactly NONE, with no markup
                                    // or surrounding spaces.
                                    if (NoneNav != null && NoneNav.InnerXml.ToUpper().Equals("NONE"))
                                    {
                                        IsInputXMLPopulated = false;
                                    }
                                }
                                // For a named hierarchy, a per-session temp file named
                                // ObjectName_Name_NamedHierarchyID.xml is loaded if it exists. For
                                // example, ObjectName A, Name B and ID 7 give TempPath\A_B_7.xml.
                                // When the file is absent, the navigator keeps whatever it held
                                // before.
                                if (!string.IsNullOrEmpty(UIType) && UIType.ToUpper().Equals("NAMEDHIERARCHY"))
                                {
                                    StringBuilder sbNameHierachySharedDataPath = new StringBuilder(50);
                                    sbNameHierachySharedDataPath.AppendFormat("{0}\\{1}_{2}_{3}.xml", ALSolutionCommon.GetTempPath(this.SessionID), FilterValueNav.GetAttribute("ObjectName", ""), FilterValueNav.GetAttribute("Name", ""), FilterValueNav.GetAttribute("NamedHierarchyID", ""));
                                    XPathDocument NamedHierarchyXDoc = null;
                                    if (System.IO.File.Exists(sbNameHierachySharedDataPath.ToString()))
                                    {
                                        NamedHierarchyXDoc = new XPathDocument(sbNameHierachySharedDataPath.ToString());
                                        NamedHierarchyXNav = NamedHierarchyXDoc.CreateNavigator();
                                    }
                                   
                                }
                            }
                        }
                        // The IN case turns every counted value into one comma-separated list in
                        // parentheses. The operator text written comes from the current Filter's
                        // own Operator attribute.
                        if (!string.IsNullOrEmpty(FilterOperator) && FilterOperator.ToUpper().Equals("IN"))
                        {
                            Temp_FilterXML.AppendFormat("<OPERATOR>{0}</OPERATOR>", FilterNodeIterator.Current.GetAttribute("Operator", ""));
                            Temp_FilterXML.Append("<EXPRESSIONVALUE>(");
                            // Value nodes without a Value child are passed over. Each remaining
                            // value is decoded by DecodeSpecialCharacters before any formatting.
                            while (FilterValueNodeIterator.MoveNext())
                            {
                                FilterValueNav = FilterValueNodeIterator.Current.SelectSingleNode("Value");
                                if (FilterValueNav != null)
                                {
                                    string FilterValue = FilterValueNav.Value;
                                    Welbeza.ALSpecialCharHandling.DecodeSpecialCharacters(ref FilterValue);
                                    // CurrentPosition counts from 1, so the first value gets no
                                    // leading comma and each later value is preceded by one. Both
                                    // halves of this if repeat the same three-way choice and
                                    // differ only in that comma.
                                    if (FilterValueNodeIterator.CurrentPosition != 1)
                                    {
                                        // String fields are wrapped in single quotes, and any
                                        // single quote inside a value is doubled first. For
                                        // example, values a'b and c give ('a''b','c'), apart from
                                        // whatever TrimAndReplaceSpecialChars changes in each.
                                        if (!string.IsNullOrEmpty(FilterFieldType) && FilterFieldType.ToUpper().Equals("STRING"))
                                        {
                                            // For an ACTIVITYTYPE filter the value is first
                                            // offered to GetNHPath under MARKETINGACTIVITYTYPE. A
                                            // non-empty path it returns is written in place of the
                                            // value; otherwise the value itself is used.
                                            if (FilterNodeIterator.Current.GetAttribute("Name", "").ToUpper().Equals("ACTIVITYTYPE"))
                                            {
                                                string NHPath = null;
                                                MarACtivityFacad.GetNHPath("MARKETINGACTIVITYTYPE", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue), ref NHPath);

                                                if (!string.IsNullOrEmpty(NHPath))
                                                {
                                                    Temp_FilterXML.AppendFormat(",'{0}'", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(NHPath.Replace("'", "''")));
                                                }
                                                else
                                                {
                                                    Temp_FilterXML.AppendFormat(",'{0}'", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue.Replace("'", "''")));
                                                }
                                            }
                                            else
                                            {
                                                Temp_FilterXML.AppendFormat(",'{0}'", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue.Replace("'", "''")));
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(SearchValue) && SearchValue.ToUpper().Equals("TRUE"))
                                        {
                                            // This branch runs when FieldType is not STRING but
                                            // SEARCHVALUE is TRUE in any case. Values are written
                                            // bare, without quotes, though single quotes inside
                                            // them are still doubled. ACTIVITYTYPE values go
                                            // through GetNHPath as in the string case.
                                            if (FilterNodeIterator.Current.GetAttribute("Name", "").ToUpper().Equals("ACTIVITYTYPE"))
                                            {
                                                string NHPath = null;
                                                MarACtivityFacad.GetNHPath("MARKETINGACTIVITYTYPE", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue), ref NHPath);

                                                if (!string.IsNullOrEmpty(NHPath))
                                                {
                                                    Temp_FilterXML.AppendFormat(",{0}", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(NHPath.Replace("'", "''")));
                                                }
                                                else
                                                {
                                                    Temp_FilterXML.AppendFormat(",{0}", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue.Replace("'", "''")));
                                                }
                                            }
                                            else
                                            {
                                                Temp_FilterXML.AppendFormat(",{0}", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue.Replace("'", "''")));
                                            }
                                        }
                                        else
                                        {
                                            // In all other cases the value's ID attribute is
                                            // written, not its text. A non-empty ChildValues
                                            // element is appended unchanged after a comma; without
                                            // one, the loaded named hierarchy, if any, is asked
                                            // for the children of that ID. For example, IDs 5 and
                                            // 9 with no children and no hierarchy give (5,9).
                                            Temp_FilterXML.AppendFormat(",{0}", FilterValueNodeIterator.Current.GetAttribute("ID", ""));
                                            XPathNavigator Temp_NoneNav = FilterValueNodeIterator.Current.SelectSingleNode("ChildValues");
                                            if (Temp_NoneNav != null && !string.IsNullOrEmpty(Temp_NoneNav.InnerXml))
                                            {
                                                Temp_FilterXML.AppendFormat(",{0}", Temp_NoneNav.InnerXml);
                                            }
                                            else if (NamedHierarchyXNav != null)
                                            {
                                                // AddChildFilterValues writes into the same buffer
                                                // through ref, so anything it appends lands inside
                                                // the parentheses of this EXPRESSIONVALUE.
                                                AddChildFilterValues(FilterValueNodeIterator.Current.GetAttribute("ID", ""), NamedHierarchyXNav, ref Temp_FilterXML);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // The first value goes through the same three choices as
                                        // above, only without a leading comma.
                                        if (!string.IsNullOrEmpty(FilterFieldType) && FilterFieldType.ToUpper().Equals("STRING"))
                                        {
                                            if (FilterNodeIterator.Current.GetAttribute("Name", "").ToUpper().Equals("ACTIVITYTYPE"))
                                            {
                                                string NHPath = null;
                                                MarACtivityFacad.GetNHPath("MARKETINGACTIVITYTYPE", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue), ref NHPath);

                                                if (!string.IsNullOrEmpty(NHPath))
                                                {
                                                    Temp_FilterXML.AppendFormat("'{0}'", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(NHPath.Replace("'", "''")));
                                                }
                                                else
                                                {
                                                    Temp_FilterXML.AppendFormat("'{0}'", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue.Replace("'", "''")));
                                                }
                                            }
                                            else
                                            {
                                                Temp_FilterXML.AppendFormat("'{0}'", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue.Replace("'", "''")));
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(SearchValue) && SearchValue.ToUpper().Equals("TRUE"))
                                        {
                                            if (FilterNodeIterator.Current.GetAttribute("Name", "").ToUpper().Equals("ACTIVITYTYPE"))
                                            {
                                                string NHPath = null;
                                                MarACtivityFacad.GetNHPath("MARKETINGACTIVITYTYPE", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue), ref NHPath);

                                                if (!string.IsNullOrEmpty(NHPath))
                                                {
                                                    Temp_FilterXML.AppendFormat("{0}", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(NHPath.Replace("'", "''")));
                                                }
                                                else
                                                {
                                                    Temp_FilterXML.AppendFormat("{0}", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue.Replace("'", "''")));
                                                }
                                            }
                                            else
                                            {
                                                Temp_FilterXML.AppendFormat("{0}", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValue.Replace("'", "''")));
                                            }
                                        }
                                        else
                                        {
                                            // The first ID has no comma before it, but its
                                            // ChildValues still do. So ID 5 with ChildValues 6,7
                                            // gives 5,6,7 at the start of the list.
                                            Temp_FilterXML.AppendFormat("{0}", FilterValueNodeIterator.Current.GetAttribute("ID", ""));
                                            XPathNavigator Temp_NoneNav = FilterValueNodeIterator.Current.SelectSingleNode("ChildValues");
                                            if (Temp_NoneNav != null && !string.IsNullOrEmpty(Temp_NoneNav.InnerXml))
                                            {
                                                Temp_FilterXML.AppendFormat(",{0}", Temp_NoneNav.InnerXml);
                                            }
                                            else if (NamedHierarchyXNav != null)
                                            {
                                                AddChildFilterValues(FilterValueNodeIterator.Current.GetAttribute("ID", ""), NamedHierarchyXNav, ref Temp_FilterXML);
                                            }
                                            
                                        }
                                    }
                                }
                            }
                            Temp_FilterXML.Append(")</EXPRESSIONVALUE>");
                        }
                        else
                        {
                            // A filter whose looked-up node has no UIType falls to the default
                            // case.
                            if (string.IsNullOrEmpty(UIType))
                            {
                                UIType = "default";
                            }
                            switch (UIType.ToUpper())
                            {
                                case "DATERANGE":
                                    // Date filters use only the first counted value; any further
                                    // values are ignored.
                                    if (FilterValueNodeIterator.MoveNext())
                                    {
                                        FilterValueNav = FilterValueNodeIterator.Current;
                                        if (FilterValueNav != null)
                                        {
                                            XPathNavigator StartDateNav = FilterValueNav.SelectSingleNode("StartDate");
                                            XPathNavigator EndDateNav = FilterValueNav.SelectSingleNode("EndDate");
                                            // Both bounds give INRANGE, with the end date in a
                                            // second VALUE marked Order='2'. Only an end date
                                            // gives LESSTHANEQUALTO, and only a start date gives
                                            // GREATERTHANEQUALTO. If neither exists, the FILTER
                                            // holds no operator or value.
                                            if (StartDateNav != null && EndDateNav != null)
                                            {
                                                Temp_FilterXML.AppendFormat("<OPERATOR>INRANGE</OPERATOR>", FilterOperator);
                                                Temp_FilterXML.Append("<EXPRESSIONVALUE>");
                                                // Day, Month and Year must all exist under
                                                // StartDate, because SelectSingleNode returns null
                                                // for a missing child and reading InnerXml from null
                                                // throws.
                                                Temp_FilterXML.AppendFormat(@"<VALUE>
                                                                            <DAY>{0}</DAY>
                                                                            <MONTH>{1}</MONTH>
                                                                            <YEAR>{2}</YEAR>
                                                                        </VALUE>", StartDateNav.SelectSingleNode("Day").InnerXml, StartDateNav.SelectSingleNode("Month").InnerXml, StartDateNav.SelectSingleNode("Year").InnerXml);
                                                Temp_FilterXML.AppendFormat(@"<VALUE Order='2'>
                                                                            <DAY>{0}</DAY>
                                                                            <MONTH>{1}</MONTH>
                                                                            <YEAR>{2}</YEAR>
                                                                        </VALUE>", EndDateNav.SelectSingleNode("Day").InnerXml, EndDateNav.SelectSingleNode("Month").InnerXml, EndDateNav.SelectSingleNode("Year").InnerXml);
                                                Temp_FilterXML.Append("</EXPRESSIONVALUE>");
                                            }
                                            else if (EndDateNav != null)
                                            {
                                                Temp_FilterXML.AppendFormat("<OPERATOR>LESSTHANEQUALTO</OPERATOR>", FilterOperator);
                                                Temp_FilterXML.Append("<EXPRESSIONVALUE>");
                                                Temp_FilterXML.AppendFormat(@"<VALUE>
                                                                            <DAY>{0}</DAY>
                                                                            <MONTH>{1}</MONTH>
                                                                            <YEAR>{2}</YEAR>
                                                                        </VALUE>", EndDateNav.SelectSingleNode("Day").InnerXml, EndDateNav.SelectSingleNode("Month").InnerXml, EndDateNav.SelectSingleNode("Year").InnerXml);
                                                Temp_FilterXML.Append("</EXPRESSIONVALUE>");
                                            }
                                            else if (StartDateNav != null)
                                            {
                                                Temp_FilterXML.AppendFormat("<OPERATOR>GREATERTHANEQUALTO</OPERATOR>", FilterOperator);
                                                Temp_FilterXML.Append("<EXPRESSIONVALUE>");
                                                Temp_FilterXML.AppendFormat(@"<VALUE>
                                                                            <DAY>{0}</DAY>
                                                                            <MONTH>{1}</MONTH>
                                                                            <YEAR>{2}</YEAR>
                                                                        </VALUE>", StartDateNav.SelectSingleNode("Day").InnerXml, StartDateNav.SelectSingleNode("Month").InnerXml, StartDateNav.SelectSingleNode("Year").InnerXml);
                                                Temp_FilterXML.Append("</EXPRESSIONVALUE>");
                                            }
                                        }
                                    }
                                    break;
                                case "DATE":
                                    // A DATE filter writes the looked-up Operator and one VALUE
                                    // taken from the first counted value's Date element. That Date
                                    // and its Day, Month and Year children must exist.
                                    if (FilterValueNodeIterator.MoveNext())
                                    {
                                        XPathNavigator DateNav = FilterValueNodeIterator.Current.SelectSingleNode("Date");
                                        Temp_FilterXML.AppendFormat("<OPERATOR>{0}</OPERATOR>", FilterOperator);
                                        Temp_FilterXML.Append("<EXPRESSIONVALUE>");
                                        Temp_FilterXML.AppendFormat(@"<VALUE>
                                                                        <DAY>{0}</DAY>
                                                                        <MONTH>{1}</MONTH>
                                                                        <YEAR>{2}</YEAR>
                                                                    </VALUE>", DateNav.SelectSingleNode("Day").InnerXml, DateNav.SelectSingleNode("Month").InnerXml, DateNav.SelectSingleNode("Year").InnerXml);
                                        Temp_FilterXML.Append("</EXPRESSIONVALUE>");
                                    }
                                    break;
                                default:
                                    // The default case writes the operator even when no value
                                    // follows. It takes the first counted value's Value child, or
                                    // the FilterValue's whole text when there is none, and unlike
                                    // the IN list it does not run DecodeSpecialCharacters.
                                    Temp_FilterXML.AppendFormat("<OPERATOR>{0}</OPERATOR>", FilterNodeIterator.Current.GetAttribute("Operator", ""));
                                    if (FilterValueNodeIterator.MoveNext())
                                    {
                                        FilterValueNav = FilterValueNodeIterator.Current.SelectSingleNode("Value");
                                        if (FilterValueNav != null)
                                        {
                                            Temp_FilterXML.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValueNav.Value));
                                        }
                                        else
                                        {
                                            Temp_FilterXML.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilterValueNodeIterator.Current.Value));
                                        }
                                    }
                                    break;
                            }
                        }
                        Temp_FilterXML.Append("</FILTER>");
                    }
                    // The finished FILTER is appended unless the NONE check excluded it.
                    if (IsInputXMLPopulated)
                    {
                        sbFilterXML.Append(Temp_FilterXML.ToString());
                    }
                }
                sbFilterXML.Append("</FILTERLIST>");
                FilterXML = sbFilterXML.ToString();

                // The closed FILTERLIST is replaced by what UpdateFilterXML_AddActivityNoFilters
                // returns, and the caller receives that text in FilterXML. The method's own return
                // value is null.
                FilterXML = UpdateFilterXML_AddActivityNoFilters(FilterXML);
                return null;
            }
            catch (Exception Error)
            {
                throw Error;
            }
        }
        /// <summary>
        /// This method update the value of a field with the value of same field in a Database retrived xml
        /// </summary>
        /// <param name="InputXML">InputXML from Database</param>
        /// <param name="OutputXML">xml in which certain field value is to be updated</param>
        /// <returns>returns xml after updation</returns>
        public string UpdatePSInputXML(string InputXML, string OutputXML)
        {
            // InputXML is loaded as an editable XmlDocument because its IsSelected flags and
            // filter contents are changed in place. OutputXML is only read, so a read-only
            // XPathDocument is enough for it.
            System.Xml.XmlDocument InputXDoc = null;
            XPathNavigator InputXNav = null;
            XPathNodeIterator InputFilterIterator = null;
            XPathNavigator InputFilterValueNav = null;
            XPathDocument OutputXDoc = null;
            XPathNavigator OutputXNav = null;
            XPathNavigator OutputFilterNav = null;
            XPathNavigator OutputFilterValueChildNav = null;

            try
            {
                InputXDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external resources, such as DTDs,
                // referenced by InputXML.
                InputXDoc.XmlResolver = null;
                InputXDoc.LoadXml(InputXML);
                InputXNav = InputXDoc.CreateNavigator();
                // Every Filter anywhere in InputXML is visited. A filter with no same-named Filter
                // in OutputXML is left as it is.
                InputFilterIterator = InputXNav.Select("//Filter");
                OutputXDoc = new XPathDocument(new System.IO.StringReader(OutputXML));
                OutputXNav = OutputXDoc.CreateNavigator();
                while (InputFilterIterator.MoveNext())
                {
                    // The Name is placed between double quotes, and only the first matching Filter
                    // in OutputXML is used.
                    OutputFilterNav = OutputXNav.SelectSingleNode("//Filter[@Name=\"" + InputFilterIterator.Current.GetAttribute("Name", "") + "\"]");
                    if (OutputFilterNav != null)
                    {
                        // Here LISTBOX is compared exactly, so a listbox written in lower case
                        // takes the whole-content copy in the else branch.
                        if (InputFilterIterator.Current.GetAttribute("UIType", "").Equals("LISTBOX"))
                        {
                            // The output's choice is the Value of its first FilterValue, whether
                            // or not IsSelected is set there.
                            OutputFilterValueChildNav = OutputFilterNav.SelectSingleNode("FilterValueList/FilterValue/Value");
                            if (OutputFilterValueChildNav != null)
                            {
                                // Only an input value whose IsSelected is exactly TRUE is found.
                                // When none is flagged, or the flagged one already equals the
                                // output's value, the filter is left unchanged.
                                InputFilterValueNav = InputFilterIterator.Current.SelectSingleNode("FilterValueList/FilterValue[@IsSelected='TRUE']/Value");
                                if (InputFilterValueNav != null && !InputFilterValueNav.Value.Equals(OutputFilterValueChildNav.Value))
                                {
                                    // Moves from Value up to its FilterValue and sets IsSelected
                                    // to FALSE there. The attribute is sure to exist because this
                                    // node was matched by it.
                                    InputFilterValueNav.MoveToParent();

                                    if (InputFilterValueNav != null)
                                    {
                                        InputFilterValueNav.MoveToAttribute("IsSelected", "");
                                        InputFilterValueNav.SetValue("FALSE");
                                        InputFilterValueNav.MoveToParent();
                                    }
                                    // Finds the input FilterValue whose Value equals the output's.
                                    // GetXpathValueString turns that text into the literal used in
                                    // the predicate. For example, an input with A selected and an
                                    // output choosing B ends with A marked FALSE and B marked
                                    // TRUE.
                                    InputFilterValueNav = InputFilterIterator.Current.SelectSingleNode("FilterValueList/FilterValue[Value=" + Welbeza.ALXmlUtil.GetXpathValueString(OutputFilterValueChildNav.Value) + "]");
                                    if (InputFilterValueNav != null)
                                    {
                                        // When the matched FilterValue has no IsSelected
                                        // attribute, one is added with TRUE; otherwise the
                                        // existing one is set to TRUE. If no input value matches,
                                        // the old one stays FALSE and nothing is selected.
                                        if (!InputFilterValueNav.MoveToAttribute("IsSelected", ""))
                                        {
                                            InputFilterValueNav.CreateAttribute("", "IsSelected", "", "TRUE");
                                        }
                                        else
                                        {
                                            InputFilterValueNav.SetValue("TRUE");
                                            InputFilterValueNav.MoveToParent();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For every other UI type, the input filter's children are replaced
                            // wholesale with the output filter's children. The input Filter
                            // element and its own attributes stay.
                            InputFilterIterator.Current.InnerXml = OutputFilterNav.InnerXml;
                        }
                    }
                }
                // The modified input document is returned, including filters that had no match.
                return InputXDoc.OuterXml;
            }
            catch (Exception Error)
            {
                throw Error;
            }
        }
        /// <summary>
        /// This method Calculates Fiscal year with the given date
        /// </summary>
        /// <param name="SolutionConfigNav">Solution Config Navigator</param>
        /// <param name="DateObj">Date Object used to Calculate Fiscal Year</param>
        /// <returns>String Value of Fiscal Year</returns>
        public string CalculateFisalYear_Year(XPathNavigator SolutionConfigNav, DateTime DateObj)
        {
            string FiscalMonth = null, FiscalYear = null, FiscalYearNode = null, FiscalYearID = null;
            StringBuilder ForCastSearchXml = null;
            Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration ConfigFacade = null;
            bool CurrfYear_PrevYear = false, SetFisacalYear = false;
            int Month = 0, FiscalYearInt = 0;
            try
            {
                // Starts from the calendar year, which is returned unchanged unless one of the
                // steps below alters it.
                FiscalYearInt = DateObj.Year;

                ForCastSearchXml = new StringBuilder(1024);
                // The search asks FORECASTCONFIGURATION for the FISCALYEAR of a forecast period of
                // type PERIOD whose start is on or before DateObj and whose end is on or after it.
                // Only the date part is used, with hour, minute and second fixed at 0;
                // placeholders 4 to 6 fill both date filters.
                ForCastSearchXml.AppendFormat(@"<SEARCH>
                                            <TARGETOBJECT>FORECASTCONFIGURATION</TARGETOBJECT>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>FISCALYEAR</FIELDNAME>
	                                                    <ALIAS>FISCALYEAR</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>STARTDATE</EXPRESSION>
                                                        <OPERATOR>LESSTHANEQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>
                                                            <VALUE>
														        <DAY>{4}</DAY>
														        <MONTH>{5}</MONTH>
														        <YEAR>{6}</YEAR>
                                                                <HOUR>0</HOUR>
                                                                <MINUTE>0</MINUTE>
                                                                <SECOND>0</SECOND>
													        </VALUE>
                                                        </EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>FORECASTCONFIGURATION_FORECASTPERIODS</RELATIONSHIPNAME>
                                                    </FILTER>
                                                    <FILTER>
                                                        <FILTERID>2</FILTERID>
                                                        <EXPRESSION>ENDDATE</EXPRESSION>
                                                        <OPERATOR>GREATERTHANEQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE Order='2'>
													        <VALUE>
														        <DAY>{4}</DAY>
														        <MONTH>{5}</MONTH>
														        <YEAR>{6}</YEAR>
                                                                <HOUR>0</HOUR>
                                                                <MINUTE>0</MINUTE>
                                                                <SECOND>0</SECOND>
													        </VALUE>
                                                        </EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>FORECASTCONFIGURATION_FORECASTPERIODS</RELATIONSHIPNAME>
                                                    </FILTER>
                                                    <FILTER>
                                                        <FILTERID>3</FILTERID>
                                                        <EXPRESSION>DURATIONTYPE</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>PERIOD</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </TARGETENTITY>
                                        </SEARCH>", this.CurrentLanguage, this.TenantName, this.UserID, this.SessionID, DateObj.Day, DateObj.Month, DateObj.Year);

                ConfigFacade = new Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                // GetHierarchialData returns a string and also fills FiscalYearID by ref. The
                // fiscal year is then read from the FISCALYEAR element in FiscalYearID.
                FiscalYear = ConfigFacade.GetHierarchialData(ForCastSearchXml.ToString(), ref FiscalYearID);
                // Everything below runs only when the returned string is empty. A non-empty one
                // leaves the calendar year as the answer.
                if (string.IsNullOrEmpty(FiscalYear))
                {
                    // GetInnerValue takes the text between the FISCALYEAR tags in FiscalYearID.
                    FiscalYearNode = ALCommon.GetInnerValue(ref FiscalYearID, "<FISCALYEAR>", "</FISCALYEAR>");
                    if (string.IsNullOrEmpty(FiscalYearNode))
                    {
                        // With no matching forecast period, the year comes from configuration. A
                        // missing FISCALMONTH, or one set to January, leaves the calendar year as
                        // the fiscal year.
                        GetFiscalYesrSettings(SolutionConfigNav, ref FiscalMonth, ref CurrfYear_PrevYear, ref SetFisacalYear);
                        if (!string.IsNullOrEmpty(FiscalMonth) && !FiscalMonth.ToUpper().Equals("JANUARY"))
                        {
                            Month = GetMonthNumeric(FiscalMonth);
                            // When years are named by the year they end in, dates from the start
                            // month onward belong to the next year. With an April start, 15 May
                            // 2020 gives 2021, and 10 February 2021 also gives 2021.
                            if (CurrfYear_PrevYear)
                            {
                                if (DateObj.Month >= Month)
                                {
                                    FiscalYearInt++;
                                }
                            }
                            else
                            {
                                // When years are named by the year they start in, dates before the
                                // start month belong to the previous year. With an April start, 10
                                // February 2021 gives 2020, and 15 May 2020 also gives 2020.
                                if (DateObj.Month < Month)
                                {
                                    FiscalYearInt--;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A value found in the search must be a whole number, since
                        // Convert.ToInt32 throws on other text.
                        FiscalYearInt = System.Convert.ToInt32(FiscalYearNode);
                    }
                }
                return FiscalYearInt.ToString();
            }
            catch (Exception Error)
            {
                throw Error;
            }
        }
        /// <summary>
        /// This method Calculates Fiscal Dates
        /// </summary>
        /// <param name="SolutionConfigNav">Solution Config Navigator</param>
        /// <param name="DateObj">Date Object used to Calculate Fiscal Year</param>
        /// <returns>String Value Represents Fiscal Dates</returns>
        public string CalculateFisalYear_Dates(XPathNavigator SolutionConfigNav, DateTime DateObj)
        {
            // Both are overwritten by the call below, so the DateTime.Now values never reach the
            // output.
            DateTime StartDate = DateTime.Now;
            DateTime EndDate = DateTime.Now;
            StringBuilder sbFiscalDates = null;
            try
            {
                sbFiscalDates = new StringBuilder();
                CalculateFisalYear_Dates(SolutionConfigNav, DateObj, ref StartDate, ref EndDate);
                // Produces two sibling elements with no common root, so a caller must place the
                // text inside a parent element before parsing it as XML. For example, the range 1
                // April 2020 to 31 March 2021 gives Day 1, Month 4, Year 2020 and Day 31, Month 3,
                // Year 2021.
                sbFiscalDates.AppendFormat(@"<StartDate>
                                            <Day>{0}</Day>
                                            <Month>{1}</Month>
                                            <Year>{2}</Year>
                                         </StartDate>
                                         <EndDate>
                                            <Day>{3}</Day>
                                            <Month>{4}</Month>
                                            <Year>{5}</Year>
                                         </EndDate>", StartDate.Day, StartDate.Month, StartDate.Year, EndDate.Day, EndDate.Month, EndDate.Year);
                return sbFiscalDates.ToString();
            }
            catch (Exception Error)
            {
                throw Error;
            }
        }
        /// <summary>
        /// This method Calculates Fiscal Dates
        /// </summary>
        /// <param name="SolutionConfigNav">Solution Config Navigator</param>
        /// <param name="DateObj">Date Object used to Calculate Fiscal Year</param>
        /// <param name="StartDate">It is outValue of Fiscal Start date</param>
        /// <param name="EndDate">It is outValue of Fiscal End date</param>
        public void CalculateFisalYear_Dates(XPathNavigator SolutionConfigNav, DateTime DateObj, ref DateTime StartDate, ref DateTime EndDate)
        {
            string FiscalMonth = null;
            bool CurrfYear_PrevYear = false, SetFisacalYear = false;
            string CurrentFiscalYear = null;
            int FiscalYear = 0;
            int Month = 0;
            try
            {
                // The settings are read here for FiscalMonth and the naming rule.
                // CalculateFisalYear_Year reads the same settings again on its own when it falls
                // back to configuration.
                GetFiscalYesrSettings(SolutionConfigNav, ref FiscalMonth, ref CurrfYear_PrevYear, ref SetFisacalYear);
                CurrentFiscalYear = CalculateFisalYear_Year(SolutionConfigNav, DateObj);
                FiscalYear = int.Parse(CurrentFiscalYear);
                // FiscalMonth is passed even when the setting is missing and therefore null; what
                // month results then depends on ALSolutionCommon.GetMonthNumeric.
                Month = GetMonthNumeric(FiscalMonth);
                // When years are named by their end year, one is subtracted to get the start year.
                // For example, fiscal year 2021 with an April start begins on 1 April 2020. Year 1
                // is not decreased, because DateTime has no year 0, nor is a year from January,
                // which starts in the year it is named after.
                if (CurrfYear_PrevYear)
                {
                    if (FiscalYear != 1 && !string.IsNullOrEmpty(FiscalMonth) && !FiscalMonth.ToUpper().Equals("JANUARY"))
                    {
                        FiscalYear--;
                    }                    
                    // Tracing the earlier example: 15 May 2020 with an April start and end-year
                    // naming gives fiscal year 2021, which is reduced to 2020, so StartDate is 1
                    // April 2020.
                    StartDate = new DateTime(FiscalYear, Month, 1);
                    // Adding one year and subtracting a day gives the last day of the fiscal year,
                    // so 1 April 2020 becomes 31 March 2021. For a January start, the end is 31
                    // December of the same year.
                    EndDate = StartDate.AddYears(1).AddDays(-1);
                }
                else
                {
                    // With start-year naming the fiscal year is already the start year. For
                    // example, 10 February 2021 gives 2020, so the range is 1 April 2020 to 31
                    // March 2021.
                    StartDate = new DateTime(FiscalYear, Month, 1);
                    EndDate = StartDate.AddYears(1).AddDays(-1);
                }
            }
            catch (Exception Error)
            {
                throw Error;
            }
        }
        /// <summary>
        /// This method Fetches the Values of Fiscal Year Values From the given navigator
        /// </summary>
        /// <param name="SolutionConfigNav">Solution Config Navigator</param>
        /// <param name="FiscalMonth">It is outValue of Fiscal Month</param>
        /// <param name="PreviousYear">It is outValue of Previous Year's End Date of Fiscal Year</param>
        /// <param name="FiscalYearReq">It is outValue of Fiscal Year Required Or Not</param>
        public void GetFiscalYesrSettings(XPathNavigator SolutionConfigNav, ref string FiscalMonth, ref bool PreviousYear, ref bool FiscalYearReq)
        {
            XPathNavigator tempNav = null;
            try
            {
                // The // paths search the whole document the navigator belongs to, not only below
                // its current node, and the first match wins.
                tempNav = SolutionConfigNav.SelectSingleNode("//FISCALMONTH");
                if (tempNav != null)
                {
                    // The month is taken as raw InnerXml, so any surrounding spaces stay and are
                    // passed on to the January test and to GetMonthNumeric.
                    FiscalMonth = tempNav.InnerXml;
                }
                else
                {
                    FiscalMonth = null;
                }
                tempNav = SolutionConfigNav.SelectSingleNode("//FISCALMONTHFORPREVIOUSYEAR");
                // Any value present other than NO, in any case, means years are named by their end
                // year, so even an empty element turns this on. Only a missing node or NO turns it
                // off.
                if (tempNav != null && !tempNav.InnerXml.ToUpper().Equals("NO"))
                {
                    PreviousYear = true;
                }
                else
                {
                    PreviousYear = false;
                }
                tempNav = SolutionConfigNav.SelectSingleNode("//FISCALYEARREQUIRED");
                // Unlike the previous setting, this one is on only for YES in any case. A missing
                // node or any other text gives false.
                if (tempNav != null && tempNav.InnerXml.ToUpper().Equals("YES"))
                {

                    FiscalYearReq = true;
                }
                else
                {
                    FiscalYearReq = false;
                }
            }
            catch (Exception Error)
            {
                throw Error;
            }


        }
        /// <summary>
        /// This method returns month number corrsponding to month name
        /// </summary>
        /// <param name="Month">month name</param>
        /// <returns>month number</returns>
        public int GetMonthNumeric(string Month)
        {
  
            try
            {
                // Passes the month name straight to ALSolutionCommon.GetMonthNumeric.
                // CalculateFisalYear_Dates uses the number as the month of a DateTime, so it must
                // be from 1 to 12 there.
                return ALSolutionCommon.GetMonthNumeric(Month);
            }
            catch (Exception Error)
            {
                throw Error;
            }
        }
        
    }
}
