/*
 * Builds the SEARCH request XML for an entity query: session details, target object, an optional
 * result limit and sort, then one FILTERLIST merged from three sources and closed with a
 * FILTERCOMBINATION expression. PrepareFilterXML drives the work. It finds the highest FILTERID
 * among the personalized filters and numbers the page filters after it. It passes that counter to
 * GetStandardFilterList, which keeps numbering the role-based filters. It then hands the closed
 * list to PrepareSearchFilterCombination, which parses it and appends the combination node. Filter
 * ids must stay unique across the sources, so these steps must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.IO;
using System.Security;
using System.Xml;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    public class EntitySearchHelper:Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {

        #region "Constructor"

        public EntitySearchHelper(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName)
        {
        }

        #endregion

        #region "Prepare filter list"

        /// <summary>
        /// PersonalizedFilterList must be well-formed XML with a FILTERLIST root, even when it
        /// holds no filters, because that root's InnerXml is copied unconditionally.
        /// FilterList_FrmPage and RelationShipXML may be empty. RelationShipXML is inserted
        /// unescaped, so it must be a valid XML fragment.
        /// </summary>
        public string PrepareFilterXML(string TargetObject, string ColumnName, string SortOrder, string MaxCount, string FilterList_FrmPage, string PersonalizedFilterList,bool AppendStandardFilters,string GroupIdList,string RelationShipXML)
        {
            XPathDocument objXPathDocument = null;
            XPathNavigator objXPathNavigator = null;
            XPathNodeIterator objXPathNodeIterator = null;
            StringBuilder objSearchXML = null;
            StringBuilder objPersonalizedFilterXmlBuiler = null;
            string strPersonalizedFilterXml = null;
            XPathDocument objFilterListDoc = null;
            XPathNavigator objXPathNavigator_Filter = null;
            Int16 intFilterId = 0;
            string strDescendingFilters = null;
            try
            {

                objSearchXML = new StringBuilder(100);
                objPersonalizedFilterXmlBuiler = new StringBuilder(100);
                // Every caller- and session-supplied value is passed through
                // SecurityElement.Escape, so characters such as '<' or '&' cannot break the
                // element structure.
                objSearchXML.AppendFormat("<SEARCH>\r\n" +
                                        "<SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>\r\n" +
				                        "<TARGETOBJECT>{4}</TARGETOBJECT>\r\n" +
				                        "<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>",
                                        SecurityElement.Escape(CurrentLanguage), SecurityElement.Escape(TenantName),
                                        SecurityElement.Escape(UserID), SecurityElement.Escape(SessionID),
                                        SecurityElement.Escape(TargetObject));

                // MAXRESULTSIZE is emitted only when a limit is given; otherwise the element is
                // absent.
                if (!String.IsNullOrEmpty(MaxCount))
                {
                    objSearchXML.Append("<MAXRESULTSIZE>" + SecurityElement.Escape(MaxCount) + "</MAXRESULTSIZE>");
                }
                // TARGETENTITY is opened here and closed only in the final AppendFormat, together
                // with SEARCH. Everything appended in between ends up inside it.
                objSearchXML.AppendFormat("<TARGETENTITY>");



                // The sort list is written only when both the order and the column are present; a
                // half-specified sort is dropped.
                if (!String.IsNullOrEmpty(SortOrder) && !String.IsNullOrEmpty(ColumnName))
                {
                    objSearchXML.AppendFormat("<SORTLIST>\r\n" +
					                                    "<SORTEXPRESSION>\r\n" +
						                                    "<SORTORDER>{0}</SORTORDER>\r\n" +
						                                    "<COLUMNNAME>{1}</COLUMNNAME>\r\n" +
					                                    "</SORTEXPRESSION>\r\n" +
				                                    "</SORTLIST>",SecurityElement.Escape(SortOrder),SecurityElement.Escape(ColumnName));
                }


                // A null PersonalizedFilterList makes the StringReader constructor throw, and the
                // exception reaches the rethrowing catch below.
                objXPathDocument = new XPathDocument(new StringReader(PersonalizedFilterList));
                objXPathNavigator = objXPathDocument.CreateNavigator();
                //to find the highest filter id in the personalized list
                if (objXPathNavigator != null && objXPathNavigator.Select("FILTERLIST/FILTER").Count > 0)
                {
                    // The filters are sorted descending by FILTERID text, but the loop that
                    // follows still compares every id. The result is the maximum whatever order
                    // the sort gives, e.g. ids 3, 7, 5 give 7.
                    ALSolutionCommon.SortHierarchicalXml(objXPathNavigator, "FILTERLIST/FILTER", "FILTERID", "Text", "DESCENDING", ref strDescendingFilters);

                    objFilterListDoc = new XPathDocument(new StringReader(strDescendingFilters));
                    objXPathNodeIterator = objFilterListDoc.CreateNavigator().Select(@"SORTCOLLECTION/FILTER/FILTERID");
                    while (objXPathNodeIterator.MoveNext())
                    {
                        objXPathNavigator_Filter = objXPathNodeIterator.Current;
                        // Convert.ToInt16 throws on a non-numeric id or on one outside
                        // -32768..32767. When there are no personalized filters, the counter stays
                        // 0.
                        if (Convert.ToInt16(objXPathNavigator_Filter.Value) > intFilterId)
                        {
                            intFilterId = Convert.ToInt16(objXPathNavigator_Filter.Value);
                        }
                    }
                }


                objPersonalizedFilterXmlBuiler.Append("<FILTERLIST>");
                // The personalized filters are copied as they stand, keeping their own ids, before
                // any page or standard filter is added.
                objPersonalizedFilterXmlBuiler.Append(objXPathNavigator.SelectSingleNode("FILTERLIST").InnerXml);
                


               //to copy page filters to personalized list and arrange filters in sequence.
                if (!String.IsNullOrEmpty(FilterList_FrmPage))
                {
                    // The navigator variable is reused for the page document. After this point it
                    // no longer refers to the personalized list.
                    objXPathDocument = new XPathDocument(new StringReader(FilterList_FrmPage));
                    objXPathNavigator = objXPathDocument.CreateNavigator();

                    if (objXPathNavigator != null && objXPathNavigator.Select("FILTERLIST/FILTER").Count > 0)
                    {

                        objXPathNodeIterator = objXPathNavigator.Select("FILTERLIST/FILTER");
                        while (objXPathNodeIterator.MoveNext())
                        {
                            // Page filters without a FILTERID element are skipped entirely and not
                            // copied into the list.
                            if (objXPathNodeIterator.Current.SelectSingleNode("FILTERID") != null && objXPathNodeIterator.Current.SelectSingleNode("FILTERID").Value != null)
                            {
                                intFilterId = ++intFilterId;
                                // Each copied page filter gets the next id in place of every
                                // $FILTERID$ placeholder in its XML. Example: personalized maximum
                                // 7, two page filters, ids 8 and 9.
                                objPersonalizedFilterXmlBuiler.Append(objXPathNodeIterator.Current.OuterXml.Replace("$FILTERID$", intFilterId.ToString()));
                            }
                        }
                    }
                }

                //to arrange filters in sequence in this method and to append the xml to standard filters
                if (AppendStandardFilters)
                {
                    // The counter is passed by value, and GetStandardFilterList pre-increments it.
                    // Continuing the example, standard filters become 10, 11 and so on.
                    objPersonalizedFilterXmlBuiler.Append(GetStandardFilterList(intFilterId, GroupIdList, TargetObject));
                    objPersonalizedFilterXmlBuiler.Append("</FILTERLIST>");
                    strPersonalizedFilterXml = objPersonalizedFilterXmlBuiler.ToString();

                    // Both branches close the list and build the combination. The screen name is
                    // the target object plus "LIST", so a target of "OFFER" selects the OFFERLIST
                    // grouping rule.
                    PrepareSearchFilterCombination(ref strPersonalizedFilterXml, TargetObject+"LIST");
                }
                else
                {
                    objPersonalizedFilterXmlBuiler.Append("</FILTERLIST>");
                    strPersonalizedFilterXml = objPersonalizedFilterXmlBuiler.ToString();

                    PrepareSearchFilterCombination(ref strPersonalizedFilterXml, TargetObject + "LIST");
                }

                if (!String.IsNullOrEmpty(RelationShipXML))
                {
                    // Relationship XML is placed after the filter list and before the closing
                    // TARGETENTITY.
                    objSearchXML.AppendFormat("{0}{1}</TARGETENTITY></SEARCH>",
                                            strPersonalizedFilterXml, RelationShipXML);
                }
                else
                {
                    objSearchXML.AppendFormat("{0}</TARGETENTITY></SEARCH>",
                                            strPersonalizedFilterXml);
                }

            }
            catch
            {
                // The exception is rethrown with its original stack, so a caller never receives a
                // partly built request.
                strPersonalizedFilterXml = null;
                throw;
            }

            return objSearchXML.ToString();
        }
        #endregion

        #region "Get Standard filter xml"

        /// <summary>
        /// Builds one standard FILTER per relation returned by EntityAccessControl.GetEntityRoles
        /// for the target object. An empty relation list yields an empty string. MaxFilterCount is
        /// a copy, so the caller's counter does not advance.
        /// </summary>
        public string GetStandardFilterList(Int16 MaxFilterCount, string GroupIdList, string TargetObjectname)
        {
            List<EntityRelationShip> lstEntityRelations = null;
            StringBuilder StandardFilter = null;
            StandardFilter = new StringBuilder(100);

            lstEntityRelations = EntityAccessControl.GetEntityRoles(TenantName, SolutionName, TargetObjectname);

            foreach (EntityRelationShip item in lstEntityRelations)
            {
                // Group relations produce a GROUPID IN filter only when a group id list is
                // supplied. Without one they add nothing and consume no id.
                if (item.IsGroupRelation && !String.IsNullOrEmpty(GroupIdList))
                {
                    // Placeholder {1} is the pre-incremented counter, so the first filter gets
                    // MaxFilterCount+1. {0} is the escaped group list and {2} the relation name.
                    StandardFilter.AppendFormat("<FILTER>\r\n" +
			                                                "<FILTERID>{1}</FILTERID>\r\n" +
			                                                "<EXPRESSION>GROUPID</EXPRESSION>\r\n" +
			                                                "<OPERATOR>IN</OPERATOR>\r\n" +
			                                                "<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>\r\n" +
			                                                "<ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n" +
			                                                "<RELATIONSHIPNAME>{2}</RELATIONSHIPNAME>\r\n" +
		                                                "</FILTER>", SecurityElement.Escape(GroupIdList), ++MaxFilterCount, SecurityElement.Escape(item.RelationShipName));

                }
                else if (!item.IsGroupRelation)
                {
                    // User relations always produce a USERID EQUALTO filter for the current
                    // session's user id.
                    StandardFilter.AppendFormat("<FILTER>\r\n" +
			                                                "<FILTERID>{1}</FILTERID>\r\n" +
			                                                "<EXPRESSION>USERID</EXPRESSION>\r\n" +
			                                                "<OPERATOR>EQUALTO</OPERATOR>\r\n" +
			                                                "<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>\r\n" +
			                                                "<ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n" +
			                                                "<RELATIONSHIPNAME>{2}</RELATIONSHIPNAME>\r\n" +
		                                                "</FILTER>", SecurityElement.Escape(UserID), ++MaxFilterCount, SecurityElement.Escape(item.RelationShipName));
                }
            }

            return StandardFilter.ToString();
        }
        #endregion

        #region "Prepare the filter combination string from the filter id's present in the filterlist"

        /// <summary>
        /// Rewrites SearchInputXML in place. The combination is built only when the root has more
        /// than one direct FILTER child. Outside OFFERLIST, every id is ANDed: 1, 2, 3 give
        /// ((1)AND(2)AND(3)). In OFFERLIST, GROUPID/USERID filters are ORed in their own group and
        /// ANDed onto the rest: common 1, 2 and standard 3, 4 give ((1)AND(2)AND((3)OR(4))).
        /// </summary>
        public void PrepareSearchFilterCombination(ref string SearchInputXML, string EntityListScreenName)
        {
            XmlDocument objXMLDoc = null;//define to hold the new xml document node
            XmlNode objXMLNode = null;//define to hold the filter list root node
            XmlNode objFilterCombinationNode = null;//define to hold the filter combination node
            XmlNodeList objFilterNodelist = null;//define to hold the filter xml nodes.
            StringBuilder objCommonFiltersString = null;
            StringBuilder objStandardFiltersString = null;

            try
            {

                objCommonFiltersString = new StringBuilder();
                objStandardFiltersString = new StringBuilder();
                objXMLDoc = new XmlDocument();
                // The input must be well-formed XML; LoadXml throws otherwise.
                objXMLDoc.LoadXml(SearchInputXML);//load the input xml

                objXMLNode = objXMLDoc.DocumentElement;//Get the root node
                //Get all the filter nodes which are needed to form the combination string
                objFilterNodelist = objXMLNode.SelectNodes(@"FILTER");

                //Check for any filter node and create combination string which will be added as a new node to the xml
                if (objFilterNodelist.Count > 1)
                {
                    foreach (XmlNode objFilterNode in objFilterNodelist)
                    {
                        // In OFFERLIST mode, every FILTER must have an EXPRESSION child, or the
                        // InnerText access fails.
                        if (EntityListScreenName.ToUpper() == "OFFERLIST")
                        {
                            if (objFilterNode.SelectSingleNode(@"EXPRESSION").InnerText.ToUpper() != "GROUPID"
                                && objFilterNode.SelectSingleNode(@"EXPRESSION").InnerText.ToUpper() != "USERID")
                            {
                                if (objCommonFiltersString.Length > 0)
                                {
                                    objCommonFiltersString.AppendFormat("AND({0})", objFilterNode.SelectSingleNode(@"FILTERID").InnerText);
                                }
                                else
                                {
                                    // The first id opens two parentheses. The outer one is closed
                                    // after all ids are joined, so a single common id still gives
                                    // a balanced ((1)).
                                    objCommonFiltersString.AppendFormat("(({0})", objFilterNode.SelectSingleNode(@"FILTERID").InnerText);
                                }



                            }
                            else
                            {
                                if (objStandardFiltersString.Length > 0)
                                {
                                    objStandardFiltersString.AppendFormat("OR({0})", objFilterNode.SelectSingleNode(@"FILTERID").InnerText);
                                }
                                else
                                {
                                    objStandardFiltersString.AppendFormat("(({0})", objFilterNode.SelectSingleNode(@"FILTERID").InnerText);
                                }
                            }
                        }
                        else
                        {
                            if (objCommonFiltersString.Length > 0)
                            {
                                objCommonFiltersString.AppendFormat("AND({0})", objFilterNode.SelectSingleNode(@"FILTERID").InnerText);
                            }
                            else
                            {
                                objCommonFiltersString.AppendFormat("(({0})", objFilterNode.SelectSingleNode(@"FILTERID").InnerText);
                            }
                        }

                    }

                    // Closing the standard group here makes it a complete parenthesized unit
                    // before it is joined to, or used instead of, the common group.
                    if (objStandardFiltersString.Length > 0)
                    {
                        objStandardFiltersString.Append(")");
                    }

                    if (objCommonFiltersString.Length > 0)
                    {
                        if (objStandardFiltersString.Length > 0)
                        {
                            // Common filters are ANDed with the whole OR group, so at least one
                            // role filter and every common filter must match.
                            objCommonFiltersString.AppendFormat("AND{0}", objStandardFiltersString.ToString());
                        }
                        objCommonFiltersString.Append(")");

                        //Create the new FILTERCOMBINATION node
                        objFilterCombinationNode = objXMLDoc.CreateElement("FILTERCOMBINATION");
                        objFilterCombinationNode.InnerText = objCommonFiltersString.ToString();

                        //Add the combination node
                        objXMLNode.AppendChild(objFilterCombinationNode);
                    }
                    else if (objStandardFiltersString.Length > 0)
                    {
                        // With only role filters present, the OR group alone becomes the
                        // combination, e.g. ((3)OR(4)).
                        objCommonFiltersString.AppendFormat("{0}", objStandardFiltersString.ToString());

                        //Create the new FILTERCOMBINATION node
                        objFilterCombinationNode = objXMLDoc.CreateElement("FILTERCOMBINATION");
                        objFilterCombinationNode.InnerText = objCommonFiltersString.ToString();

                        //Add the combination node
                        objXMLNode.AppendChild(objFilterCombinationNode);
                          
                    }

                }

                // The document is reserialized even when no combination node was added, so the
                // output's formatting may differ from the input text.
                SearchInputXML = objXMLDoc.OuterXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

    }
}
