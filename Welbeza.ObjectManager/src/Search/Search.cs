/*
 * Turns a legacy search request XML, plus an optional field list XML, into the request that
 * NSearch.GetHierarchialData takes, then runs it through NSearch. GetData copies the top-level
 * options, sort, target fields and filters into a string builder kept in an instance field. It
 * also records, in a sorted list, each related entity that a filter navigates to.
 * ProcessSelectList then writes a RELATIONSHIP element for each related field group, pulls that
 * name's filters in through ProcessFilterList and strikes the name from the list. GetData writes
 * the names still left at the end. The helpers read the parsed request and the builder from fields
 * that GetData sets, so they only work inside a GetData call.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.Data;
using System.Data.SqlClient;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.ObjectManager.Search;
using Welbeza.ObjectManager.OMCommon;
using Welbeza.DataAccessLayer;
using Welbeza.FileAccessLayer;
using Welbeza.Diagnostic;


namespace Welbeza.ObjectManager.Search
{
	/// <summary>
	/// Converts legacy search requests into hierarchical search requests.
	/// </summary>
    internal class Search : ObjectManagerBase
    {
        #region Variables
        /// <summary>
        /// Callback passed on to the NSearch instance in GetData. It is set only through the
        /// write-only FileTransfer property and is null until then.
        /// </summary>
        private FileTransferDelegate.OnFileTransfer m_delFileTransfer;
        //
        private XPathDocument XpDocSearchXML;
        /// <summary>
        /// Parsed field list, created only when GetData receives a non-empty FieldListXML.
        /// </summary>
        private XPathDocument XpDocFieldCollXML;
        /// <summary>
        /// Navigator over the legacy request. ProcessFilterList reads it again to look up filters,
        /// so it must be set before either helper runs.
        /// </summary>
        private XPathNavigator XPNav_SearchXML;
        /// <summary>
        /// Navigator over the field list. It stays null until a field list has been given to this
        /// instance, and while it is null the related field groups are skipped.
        /// </summary>
        private XPathNavigator XPNav_FieldXML;
        /// <summary>
        /// Scratch navigator shared by GetData and ProcessFilterList. Each lookup overwrites it, so
        /// its value holds only until the next SelectSingleNode.
        /// </summary>
        private XPathNavigator XPNav_Temp;
        /// <summary>
        /// Reused in turn for the target fields, the filters and the related field groups.
        /// </summary>
        private XPathNodeIterator XPNode_Iterator;
        /// <summary>
        /// Relationship names that some filter navigates to, keyed by the text after the first dot
        /// of NAVIGATIONPATH. A name leaves the list once a RELATIONSHIP element has carried its
        /// filters; whatever remains gets its own RELATIONSHIP at the end of GetData.
        /// </summary>
        private SortedList FilteronRelatedTypes;
        /// <summary>
        /// The request being built. Both helpers append to this same builder, so the order of calls
        /// in GetData is the order of the elements in the output.
        /// </summary>
        private StringBuilder GetHierarchialData_InputXML;
        //
        public FileTransferDelegate.OnFileTransfer FileTransfer
        {
            set
            {
                m_delFileTransfer = value;
            }
        }

        /// <summary>
        /// Error result of the latest step of GetData; ProcessFilterList also sets it when it
        /// fails.
        /// </summary>
        OMError ReturnErrorObj;
        #endregion Variables

        #region Class constructors
        /// <summary>
        /// Class constructor
        /// </summary>
        public Search() : base() { }
        /// <summary>
        /// Class constructor
        /// </summary>
        public Search(UInt64 UserID, String CurrentLanguage, String TenantName) : base(UserID, CurrentLanguage, TenantName) { }
        /// <summary>
        /// Class constructor
        /// </summary>
        public Search(DataManager DataManagerObj) : base(DataManagerObj) { }
        /// <summary>
        /// Class constructor
        /// </summary>
        public Search(UInt64 UserID, String CurrentLanguage, String TenantName, DataManager DataManagerObj) : base(UserID, CurrentLanguage, TenantName, DataManagerObj) { }
        #endregion Class constructors

        #region Enums
        private enum EnumSchemaFields { ISPRIMARYKEY = 1, ISSEARCHFIELD = 2 }
        #endregion Enums
        #region GetData()
        /// <summary>
        /// Obsolete Method. Please use GetHierarchialData for all future developments.
        /// </summary>
        /// <param name="SearchQueryXML"></param>
        /// <param name="FieldListXML"></param>
        /// <param name="OutputSearchResult"></param>
        /// <returns></returns>
        [Obsolete("GetData method is Depricated. Please use GetHierarchialData for future developments", false)]
        public OMError GetData(string SearchQueryXML, string FieldListXML, ref string OutputSearchResult)
        {
            string strRelationship = null;
            NSearch objSearch = null;
            string XMLAtribute;
            // Declared outside the loop but set and appended only when a filter has
            // ISCASESENSITIVE, so no value carries from one filter to the next.
            bool bIsCaseSensitive = false;
            string strHierarchy = null;
            try
            {
                // A malformed request throws here and ends in the catch below, which returns the
                // error instead of throwing.
                XpDocSearchXML = new XPathDocument(new StringReader(SearchQueryXML));
                XPNav_SearchXML = XpDocSearchXML.CreateNavigator();
                GetHierarchialData_InputXML = new StringBuilder();
                // TARGETOBJECT and TARGETOBJECTTYPE are required: if either is missing, Value
                // throws a NullReferenceException, which the catch turns into an error result.
                // Their text is inserted as it is, without escaping.
                GetHierarchialData_InputXML.AppendFormat(" <SEARCH>\r\n                                                            <TARGETOBJECT>{0}</TARGETOBJECT>\r\n\t                                                        <TARGETOBJECTTYPE>{1}</TARGETOBJECTTYPE>\r\n                                                            ",XPNav_SearchXML.SelectSingleNode("SEARCH/TARGETOBJECT").Value,XPNav_SearchXML.SelectSingleNode("SEARCH/TARGETOBJECTTYPE").Value);
                XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/MAXRESULTSIZE");
                if (XPNav_Temp!=null)
                {
                    GetHierarchialData_InputXML.AppendFormat("<MAXRESULTSIZE>{0}</MAXRESULTSIZE>",XPNav_Temp.Value);
                }
                // The legacy SEARCHALLFACETS becomes SEARCH_IN_ALL_FACETS, and GETALLFACETS below
                // becomes SEARCHALLFACETS, so the two names cross over between the formats.
                XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/SEARCHALLFACETS");
                if (XPNav_Temp != null)
                {
                    GetHierarchialData_InputXML.AppendFormat("<SEARCH_IN_ALL_FACETS>{0}</SEARCH_IN_ALL_FACETS>", XPNav_Temp.Value);
                }
                XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/GETALLFACETS");
                if (XPNav_Temp!=null)
                {
                    GetHierarchialData_InputXML.AppendFormat("<SEARCHALLFACETS>{0}</SEARCHALLFACETS>",XPNav_Temp.Value );
                }            
                // Authorization is requested unless the request says otherwise: a missing
                // AUTHORIZATIONREQUIRED is written as TRUE.
                XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/AUTHORIZATIONREQUIRED");
                if (XPNav_Temp!=null)
                {
                    GetHierarchialData_InputXML.AppendFormat("<AUTHORIZATIONREQUIRED>{0}</AUTHORIZATIONREQUIRED>",XPNav_Temp.Value);
                }
                else
                {
                    GetHierarchialData_InputXML.Append("<AUTHORIZATIONREQUIRED>TRUE</AUTHORIZATIONREQUIRED>");
                }
                // Case sensitivity, file search and search paths are tied to the search string.
                // They are copied only when SEARCHSTRING is present and are ignored otherwise.
                XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/SEARCHSTRING");
                if (XPNav_Temp!=null)
                {
                    // The search string is trimmed and its XML special characters are replaced by
                    // entities, so it can sit inside the element.
                    GetHierarchialData_InputXML.AppendFormat("<SEARCHSTRING>{0}</SEARCHSTRING>",ALSpecialCharHandling.TrimAndReplaceSpecialChars(XPNav_Temp.Value));
                    XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/ISCASESENSITIVE");
                    if (XPNav_Temp!=null)
                    {
                        GetHierarchialData_InputXML.AppendFormat("<ISCASESENSITIVE>{0}</ISCASESENSITIVE>",XPNav_Temp.Value );
                    }
                    XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/SEARCHINFILES");
                    if (XPNav_Temp!=null)
                    {
                        GetHierarchialData_InputXML.AppendFormat("<SEARCHINFILES>{0}</SEARCHINFILES>",XPNav_Temp.Value );
                    }
                    XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/SEARCHPATHS");
                    if (XPNav_Temp!=null)
                    {
                        // The whole SEARCHPATHS element is copied through unchanged, tags
                        // included.
                        GetHierarchialData_InputXML.AppendFormat(XPNav_Temp.OuterXml,new object[0]);
                    }
                }
                // Opens TARGETENTITY with READ as the privilege. It stays open to the end of
                // GetData, so the select list, filters and relationships all land inside it.
                GetHierarchialData_InputXML.Append("<TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME>");
                XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/SORTCOLUMN");
                if (XPNav_Temp!=null)
                {
                    // Only one sort column is carried over, and SORTORDER is read only together
                    // with SORTCOLUMN.
                    GetHierarchialData_InputXML.AppendFormat("<SORTLIST>\r\n\t\t\t                                                        <SORTEXPRESSION>\r\n                                                                        <COLUMNNAME>{0}</COLUMNNAME> ",XPNav_Temp.Value);
                    XPNav_Temp = XPNav_SearchXML.SelectSingleNode("SEARCH/SORTORDER");
                    if (XPNav_Temp != null)
                    {
                        GetHierarchialData_InputXML.AppendFormat("<SORTORDER>{0}</SORTORDER>",XPNav_Temp.Value);
                    }
                    GetHierarchialData_InputXML.Append("</SORTEXPRESSION></SORTLIST>");
                }
                // When no field list is given, XPNav_Temp keeps the node from the last lookup
                // above, and the next block lists that node's FIELD children, if it has any.
                if (!string.IsNullOrEmpty(FieldListXML))
                {
                    XpDocFieldCollXML = new XPathDocument(new StringReader(FieldListXML));
                    XPNav_FieldXML = XpDocFieldCollXML.CreateNavigator();
                    XPNav_Temp = XPNav_FieldXML.SelectSingleNode("FIELDCOLLECTION/TARGETENTITYFIELDS");
                }
                if (XPNav_Temp!=null)
                {
                    // Each FIELD's text serves as both ALIAS and FIELDNAME, e.g. <FIELD
                    // FileRequired='Yes'>Title</FIELD> gives
                    // <EXPRESSION><ALIAS>Title</ALIAS><FIELDNAME
                    // FileRequired='Yes'>Title</FIELDNAME></EXPRESSION>. The text is not escaped.
                    XPNode_Iterator = XPNav_Temp.SelectChildren("FIELD","");
                    if (XPNode_Iterator.Count>0)
                    {
                        GetHierarchialData_InputXML.Append("<SELECTLIST>");
                        while (XPNode_Iterator.MoveNext())
                        {
                            GetHierarchialData_InputXML.AppendFormat("<EXPRESSION><ALIAS>{0}</ALIAS>",XPNode_Iterator.Current.Value );
                            XMLAtribute = null;
                            XMLAtribute = XPNode_Iterator.Current.GetAttribute("FileRequired","");
                            if (!string.IsNullOrEmpty(XMLAtribute))
                            {
                                GetHierarchialData_InputXML.AppendFormat("<FIELDNAME FileRequired='{0}'>{1}</FIELDNAME></EXPRESSION>",XMLAtribute,XPNode_Iterator.Current.Value);
                            }
                            else
                            {
                                GetHierarchialData_InputXML.AppendFormat("<FIELDNAME>{1}</FIELDNAME></EXPRESSION>",XMLAtribute,XPNode_Iterator.Current.Value);
                            }
                        }
                        GetHierarchialData_InputXML.Append("</SELECTLIST>");
                    }
                }
                // Recreated on each call, so names from an earlier request on this instance do not
                // carry over.
                FilteronRelatedTypes =  new SortedList();
                XPNode_Iterator = XPNav_SearchXML.Select("SEARCH/FILTERLIST/FILTER");
                // FILTERLIST is written only when there is at least one filter. Count gives the
                // total whatever the iterator's position, so the same test closes the list after
                // the loop.
                if (XPNode_Iterator.Count>0)
                {
                    GetHierarchialData_InputXML.Append("<FILTERLIST>");
                }
                while (XPNode_Iterator.MoveNext())
                {
                    strRelationship = null;
                    strHierarchy = null;
                    XPNav_Temp = XPNode_Iterator.Current.SelectSingleNode("NAVIGATIONPATH");
                    if (XPNav_Temp!=null)
                    {
                        strRelationship = XPNav_Temp.Value;
                        // Only a dotted path points at a related entity. For "Asset.Owner" the
                        // name becomes "Owner", and for "Asset.Owner.Dept" it becomes
                        // "Owner.Dept". A path without a dot leaves the filter on the target
                        // entity itself.
                        if (strRelationship.Contains("."))
                        {
                            strRelationship = strRelationship.Substring(strRelationship.IndexOf('.', 0) + 1);
                            strHierarchy = XPNav_Temp.GetAttribute("Hierarchy", "");
                            // ContainsKey guards the Add, since SortedList.Add throws on a
                            // duplicate key; two filters on the same relationship keep one entry.
                            if (!string.IsNullOrEmpty(strRelationship) && !FilteronRelatedTypes.ContainsKey(strRelationship))
                            {
                                FilteronRelatedTypes.Add(strRelationship, "NotProcessed");
                            }
                        }
                        else
                        {
                            strRelationship = null;
                        }
                    }
                    // FIELDNAME and OPERATOR are required in each filter, and their text is copied
                    // without escaping.
                    GetHierarchialData_InputXML.AppendFormat("<FILTER><EXPRESSION>{0}</EXPRESSION>\r\n                                                            \t\t\t    <OPERATOR>{1}</OPERATOR>\r\n                                                                       ",XPNode_Iterator.Current.SelectSingleNode("FIELDNAME").Value,XPNode_Iterator.Current.SelectSingleNode("OPERATOR").Value);
                    // A FIELDVALUE that holds VALUE children is copied as inner XML, while plain
                    // text is trimmed and escaped instead. A filter without FIELDVALUE throws, and
                    // GetData ends in the catch.
                    XPNav_Temp = XPNode_Iterator.Current.SelectSingleNode("FIELDVALUE").SelectSingleNode("VALUE");
                    if (XPNav_Temp!=null)
                    {
                        XPNav_Temp = XPNode_Iterator.Current.SelectSingleNode("FIELDVALUE");
                        GetHierarchialData_InputXML.AppendFormat("<EXPRESSIONVALUE>\r\n                                                                        {0}\r\n                                                                        </EXPRESSIONVALUE>"
                            ,XPNav_Temp.InnerXml);    
                    }
                    else
                    {
                        XPNav_Temp = XPNode_Iterator.Current.SelectSingleNode("FIELDVALUE");
                        GetHierarchialData_InputXML.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(XPNav_Temp.Value));
                    }
                    XPNav_Temp = XPNode_Iterator.Current.SelectSingleNode("ISCASESENSITIVE");
                    if (XPNav_Temp!=null)
                    {
                        // YES and NO map to true and false. Any other text goes to
                        // Convert.ToBoolean, which accepts TRUE or FALSE and throws a
                        // FormatException on anything else, failing the whole call. The value is
                        // written as True or False.
                        switch (XPNav_Temp.Value.ToUpper())
                        {
                            case "YES":
                                bIsCaseSensitive = true;
                                break;
                            case "NO":
                                bIsCaseSensitive = false;
                                break;
                            default:
                                bIsCaseSensitive = Convert.ToBoolean(XPNav_Temp.Value.ToUpper());
                                break;
                        }
                        GetHierarchialData_InputXML.AppendFormat("<ISCASESENSITIVE>{0}</ISCASESENSITIVE>",bIsCaseSensitive );

                    }
                    // A filter on a related entity names it in RELATIONSHIPNAME, and the Hierarchy
                    // attribute of its NAVIGATIONPATH is passed on as IsParent.
                    if (!string.IsNullOrEmpty(strRelationship))
                    {
                        if (!string.IsNullOrEmpty(strHierarchy))
                        {
                            GetHierarchialData_InputXML.AppendFormat("<RELATIONSHIPNAME IsParent='{0}'>{1}</RELATIONSHIPNAME>", strHierarchy, strRelationship);
                        }
                        else
                        {
                            GetHierarchialData_InputXML.AppendFormat("<RELATIONSHIPNAME>{0}</RELATIONSHIPNAME>", strRelationship);
                        }
                    }
                    GetHierarchialData_InputXML.Append("</FILTER>");
                }
                if (XPNode_Iterator.Count > 0)
                {
                    GetHierarchialData_InputXML.Append("</FILTERLIST>");
                }
                // Related field groups are written after the filters. ProcessSelectList removes
                // from FilteronRelatedTypes each name it has written a RELATIONSHIP for.
                if (XPNav_FieldXML!=null)
                {
                    XPNode_Iterator = XPNav_FieldXML.Select("FIELDCOLLECTION/RELATEDENTITYFIELDS");
                    // Each assignment replaces the previous result. ProcessSelectList logs its own
                    // exceptions, and only the result of GetHierarchialData decides what GetData
                    // returns.
                    ReturnErrorObj = ProcessSelectList(ref XPNode_Iterator, ref GetHierarchialData_InputXML);
                    XPNode_Iterator = XPNav_FieldXML.Select("FIELDCOLLECTION/RELATEDFACETFIELDS");
                    ReturnErrorObj = ProcessSelectList(ref XPNode_Iterator, ref GetHierarchialData_InputXML);      
                }
                // Names that no related field group took get a RELATIONSHIP of their own here.
                // Called with false, ProcessFilterList removes no keys, which matters because
                // removing from the SortedList while enumerating it would throw.
                foreach (System.Collections.DictionaryEntry ObjDicEntry in FilteronRelatedTypes)
                {
                    ProcessFilterList(ObjDicEntry.Key.ToString(), false,null);  
                }
                GetHierarchialData_InputXML.AppendFormat("</TARGETENTITY></SEARCH>", new object[0]);
                // NSearch runs with the same user, language, tenant and data manager as this
                // instance and fills OutputSearchResult.
                objSearch = new NSearch(base.UserID, base.CurrentLanguage, base.TenantName,OMDataManager);
                objSearch.FileTransfer = m_delFileTransfer;
                ReturnErrorObj = objSearch.GetHierarchialData(GetHierarchialData_InputXML.ToString(), ref OutputSearchResult);
                if (ReturnErrorObj!=null)
                {
                    return ReturnErrorObj;
                }
                return null;
            }
            catch (Exception e)
            {
                // Any exception, from bad XML to a missing required node, is logged for the tenant
                // and returned as a fatal OMError rather than thrown.
                ReturnErrorObj = new OMError(OMErrorCodes.UnExpectedError, "Exception in Get Data", OMErrorObjectType.Base, "", OMErrorType.Fatal, e, "");
                ExceptionTracing.LogError(TenantName, ReturnErrorObj);
                return ReturnErrorObj;
            }
        }//End of GetData()
        #endregion GetData()
        /// <summary>
        /// Writes one RELATIONSHIP element per node of the iterator, each with its select list,
        /// sort, pending filters and, for facet groups, nested facet groups. Returns null, or the
        /// logged error when an exception occurs in this call.
        /// </summary>
        private OMError ProcessSelectList(ref XPathNodeIterator XPIterator_Relationship, ref StringBuilder GetHierarchialData_InputXML)
        {
            string strRelationship = null;
            string ActualRelationshipName = null;
            string XMLAtribute;
            XPathNodeIterator XPIterator_InnerRelationship = null;
            XPathNavigator XPNav_RelationshipNavigator = null;
            OMError ReturnErrorObj = null;
            bool IsFilteronRelatedRelationshipPresent = false;
            string XMLAtributeValue = null;
            // Set only when a node carries an ApplyFilter attribute and never reset, so a later
            // node without the attribute inherits the value of an earlier one in the same call.
            string strIsFilterOnRelatedRelationship = null;
            XPathNodeIterator XPIterator_InnerRelatedRelationship = null;
            XPathNavigator XPitterator_Temp = null;
            
            try
            {
                while (XPIterator_Relationship.MoveNext())
                {
                    strRelationship = XPIterator_Relationship.Current.GetAttribute("NavigationPath", string.Empty);
                    if (!string.IsNullOrEmpty(XPIterator_Relationship.Current.GetAttribute("ApplyFilter", string.Empty)))
                    {
                        strIsFilterOnRelatedRelationship = XPIterator_Relationship.Current.GetAttribute("ApplyFilter", string.Empty);
                    }                  
                    // The name is the text after the last dot. "Asset.Owner.Dept" gives "Dept", a
                    // path without a dot gives the whole text, and a missing NavigationPath gives
                    // an empty name. Filter keys use the text after the first dot, so the two
                    // agree only for single-level paths such as "Asset.Owner".
                    ActualRelationshipName = strRelationship.Substring(strRelationship.LastIndexOf('.') + 1);
                    XMLAtribute = XPIterator_Relationship.Current.GetAttribute("Hierarchy", string.Empty);
                    if (!string.IsNullOrEmpty(XMLAtribute))
                    {
                        // this.GetHierarchialData_InputXML is the field, and the bare name is the
                        // parameter. GetData passes that field by reference, so both name one
                        // builder and every append stays in order.
                        this.GetHierarchialData_InputXML.AppendFormat("<RELATIONSHIP NAME='{0}' HIERARCHY='{1}'>", ActualRelationshipName, XMLAtribute.ToUpper());
                    }
                    else
                    {
                        this.GetHierarchialData_InputXML.AppendFormat("<RELATIONSHIP NAME='{0}'>", ActualRelationshipName);
                    }
                    XPNav_RelationshipNavigator = XPIterator_Relationship.Current;
                    XPIterator_InnerRelationship = XPNav_RelationshipNavigator.SelectChildren("FIELD", "");
                    if (XPIterator_InnerRelationship.Count>0)
                    {
                        GetHierarchialData_InputXML.Append("<SELECTLIST>");
                        while (XPIterator_InnerRelationship.MoveNext())
                        {
                            GetHierarchialData_InputXML.AppendFormat("<EXPRESSION><ALIAS>{0}</ALIAS>",XPIterator_InnerRelationship.Current.Value );
                            XMLAtributeValue = null;
                            XMLAtributeValue = XPIterator_InnerRelationship.Current.GetAttribute("FileRequired","");
                            if (!string.IsNullOrEmpty(XMLAtributeValue))
                            {
                                GetHierarchialData_InputXML.AppendFormat("<FIELDNAME FileRequired='{0}'>{1}</FIELDNAME></EXPRESSION>",XMLAtributeValue,XPIterator_InnerRelationship.Current.Value);
                            }
                            else
                            {
                                GetHierarchialData_InputXML.AppendFormat("<FIELDNAME>{1}</FIELDNAME></EXPRESSION>",XMLAtributeValue,XPIterator_InnerRelationship.Current.Value);
                            }
                        }
                        GetHierarchialData_InputXML.Append("</SELECTLIST>");                        
                    }
                    // Sort settings apply within this relationship; as for the target, SORTORDER
                    // is read only when SORTCOLUMN exists.
                    XPitterator_Temp = XPNav_RelationshipNavigator.SelectSingleNode("SORTCOLUMN");
                    if (XPitterator_Temp != null)
                    {
                        GetHierarchialData_InputXML.AppendFormat("<SORTLIST>\r\n\t\t\t                                                        <SORTEXPRESSION>\r\n                                                                        <COLUMNNAME>{0}</COLUMNNAME> ",XPitterator_Temp.Value);
                        XPitterator_Temp = XPNav_RelationshipNavigator.SelectSingleNode("SORTORDER");
                        if (XPitterator_Temp != null)
                        {
                            GetHierarchialData_InputXML.AppendFormat("<SORTORDER>{0}</SORTORDER>",XPitterator_Temp.Value);
                        }
                        GetHierarchialData_InputXML.Append("</SORTEXPRESSION></SORTLIST>");
                    }
                    // Filters waiting for this name are written inside the open RELATIONSHIP, and
                    // the name is then struck from the list, so the final loop in GetData does not
                    // write them a second time.
                    IsFilteronRelatedRelationshipPresent = FilteronRelatedTypes.ContainsKey(ActualRelationshipName);
                    if (IsFilteronRelatedRelationshipPresent)
                    {
                        ProcessFilterList(ActualRelationshipName, true,strIsFilterOnRelatedRelationship);
                        FilteronRelatedTypes.Remove(ActualRelationshipName);
                    }
                    // Only facet groups nest. Their RELATEDFACETFIELDS children go through a
                    // recursive call, which writes their RELATIONSHIP elements inside this one
                    // before it closes.
                    if (string.Compare(XPIterator_Relationship.Current.Name, "RELATEDFACETFIELDS", true) == 0)
                    {
                        XPIterator_InnerRelatedRelationship = XPIterator_Relationship.Current.Select("RELATEDFACETFIELDS");
                        if (XPIterator_InnerRelatedRelationship.Count > 0)
                        {
                            // The recursive result is kept in a local. This method's own return
                            // reflects only exceptions caught in this call.
                            ReturnErrorObj = ProcessSelectList(ref XPIterator_InnerRelatedRelationship, ref GetHierarchialData_InputXML);
                        }
                    }
                    this.GetHierarchialData_InputXML.Append("</RELATIONSHIP>");
                }
                return null;
            }
            catch (Exception e)
            {
                ReturnErrorObj = new OMError(OMErrorCodes.UnExpectedError, "Exception in ProcessSelectList", OMErrorObjectType.Base, "", OMErrorType.Fatal, e, "");
                ExceptionTracing.LogError(TenantName, ReturnErrorObj);
                return ReturnErrorObj;
            }
        }
        /// <summary>
        /// Appends the filters for one relationship name. Called from GetData with
        /// IsSelectListProvided false, it wraps them in a RELATIONSHIP of their own. Called from
        /// ProcessSelectList, it writes inside the RELATIONSHIP already open there and removes the
        /// name from FilteronRelatedTypes.
        /// </summary>
        private OMError ProcessFilterList(string ActualRelationshipName,bool IsSelectListProvided,string IsFilterOnRelatedObject)
        {
            string RelationshipPath;
            bool IsOpeneningTagPresent = false;
            XPathNodeIterator XPIterator_FilterList = null;
            try
            {
                // This first pass takes only filters marked ApplyFilter='Yes', so an unmarked
                // related filter is not written here.
                XPIterator_FilterList = XPNav_SearchXML.Select("SEARCH/FILTERLIST/FILTER[@ApplyFilter='Yes']");
                // The wrapper depends on whether any marked filter exists, not on whether one
                // matches this name. It can therefore come out empty, e.g. <RELATIONSHIP
                // NAME='Owner'></RELATIONSHIP> when the only marked filter is on Dept.
                if (!IsSelectListProvided && XPIterator_FilterList.Count>0)
                {
                    GetHierarchialData_InputXML.AppendFormat("<RELATIONSHIP NAME='{0}'>",ActualRelationshipName );
                }
                while (XPIterator_FilterList.MoveNext())
                {
                    RelationshipPath = XPIterator_FilterList.Current.SelectSingleNode("NAVIGATIONPATH").Value;
                    // As in GetData, the text after the first dot is compared; without a dot,
                    // IndexOf gives -1 and the whole text is compared. A marked filter without
                    // NAVIGATIONPATH throws here, and the method returns an error.
                    RelationshipPath = RelationshipPath.Substring(RelationshipPath.IndexOf('.', 0) + 1);
                    if (!string.IsNullOrEmpty(RelationshipPath) && RelationshipPath == ActualRelationshipName)
                    {
                        // FILTERLIST opens only at the first match, so this pass never writes an
                        // empty FILTERLIST.
                        if (!IsOpeneningTagPresent)
                        {
                            GetHierarchialData_InputXML.Append("<FILTERLIST>");
                            IsOpeneningTagPresent = true;
                            if (IsSelectListProvided)
                            {
                                // Reached only from ProcessSelectList. GetData's enumeration of
                                // the list passes false, so the list is not changed while it is
                                // being enumerated.
                                FilteronRelatedTypes.Remove(ActualRelationshipName);
                            }
                        }
                        GetHierarchialData_InputXML.AppendFormat("<FILTER><EXPRESSION>{0}</EXPRESSION>\r\n                                                        \t\t\t<OPERATOR>{1}</OPERATOR>",XPIterator_FilterList.Current.SelectSingleNode("FIELDNAME").Value,XPIterator_FilterList.Current.SelectSingleNode("OPERATOR").Value);
                        XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("FIELDVALUE").SelectSingleNode("VALUE");
                        if (XPNav_Temp!=null)
                        {
                            XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("FIELDVALUE");
                            GetHierarchialData_InputXML.AppendFormat("<EXPRESSIONVALUE>\r\n                                                                        {0}\r\n                                                                        </EXPRESSIONVALUE>",XPNav_Temp.InnerXml);
                        }
                        else
                        {
                            XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("FIELDVALUE");
                            GetHierarchialData_InputXML.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(XPNav_Temp.Value));
                        }
                        // Unlike GetData's own filters, the case flag is copied as given, so YES
                        // stays YES rather than becoming True.
                        XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("ISCASESENSITIVE");
                        if (XPNav_Temp!=null)
                        {
                            GetHierarchialData_InputXML.AppendFormat("<ISCASESENSITIVE>{0}</ISCASESENSITIVE>",XPNav_Temp.Value );
                        }
                        GetHierarchialData_InputXML.Append("</FILTER>");
                    }
                }
                if (IsOpeneningTagPresent)
                {
                    GetHierarchialData_InputXML.Append("</FILTERLIST>");
                }
                if (!IsSelectListProvided && XPIterator_FilterList.Count > 0)
                {
                    GetHierarchialData_InputXML.Append("</RELATIONSHIP>");
                }
                // GetData passes null, so this second pass runs only from ProcessSelectList, when
                // the group's ApplyFilter reads YES in any letter case. It writes a further
                // FILTERLIST inside the open RELATIONSHIP.
                if (!string.IsNullOrEmpty(IsFilterOnRelatedObject) && IsFilterOnRelatedObject.ToUpper() == "YES")
                {
                    GetHierarchialData_InputXML.Append("<FILTERLIST>");
                    IsOpeneningTagPresent = false;
                    if (IsSelectListProvided)
                    {
                        FilteronRelatedTypes.Remove(ActualRelationshipName);
                    }
                    // This pass takes every filter whose path names the relationship, marked or
                    // not, so a marked filter appears in both lists. This FILTERLIST is written
                    // even when no filter matches.
                    XPIterator_FilterList = XPNav_SearchXML.Select("SEARCH/FILTERLIST/FILTER");
                    while (XPIterator_FilterList.MoveNext())
                    {
                        // In this pass a filter without NAVIGATIONPATH is skipped instead of
                        // throwing.
                        XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("NAVIGATIONPATH");
                        if (XPNav_Temp != null)
                        {
                            RelationshipPath = XPNav_Temp.Value;
                            RelationshipPath = RelationshipPath.Substring(RelationshipPath.IndexOf('.', 0) + 1);
                            if (RelationshipPath == ActualRelationshipName)
                            {
                                GetHierarchialData_InputXML.AppendFormat("<FILTER><EXPRESSION>{0}</EXPRESSION>\r\n                                                        \t\t\t<OPERATOR>{1}</OPERATOR>", XPIterator_FilterList.Current.SelectSingleNode("FIELDNAME").Value, XPIterator_FilterList.Current.SelectSingleNode("OPERATOR").Value);
                                XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("FIELDVALUE").SelectSingleNode("VALUE");
                                if (XPNav_Temp != null)
                                {
                                    XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("FIELDVALUE");
                                    GetHierarchialData_InputXML.AppendFormat("<EXPRESSIONVALUE>\r\n                                                                        {0}\r\n                                                                        </EXPRESSIONVALUE>", XPNav_Temp.InnerXml);
                                }
                                else
                                {
                                    XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("FIELDVALUE");
                                    GetHierarchialData_InputXML.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(XPNav_Temp.Value));
                                }
                                XPNav_Temp = XPIterator_FilterList.Current.SelectSingleNode("ISCASESENSITIVE");
                                if (XPNav_Temp != null)
                                {
                                    GetHierarchialData_InputXML.AppendFormat("<ISCASESENSITIVE>{0}</ISCASESENSITIVE>", XPNav_Temp.Value);
                                }
                                GetHierarchialData_InputXML.Append("</FILTER>");
                            }
                        }
                    }
                    GetHierarchialData_InputXML.Append("</FILTERLIST>");
                }
                return null;
            }
            catch (Exception e)
            {
                // Whatever was appended before the exception stays in the builder. The error goes
                // to the ReturnErrorObj field and to the tenant's log.
                ReturnErrorObj = new OMError(OMErrorCodes.UnExpectedError, "Exception in ProcessFilterList", OMErrorObjectType.Base, "", OMErrorType.Fatal, e, "");
                ExceptionTracing.LogError(TenantName, ReturnErrorObj);
                return ReturnErrorObj;
            }
        }
    }
}
