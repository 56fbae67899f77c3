/*
 * Builds a search request in two XML documents and hands both to OMInterface.GetData. An Init
 * overload records the target object, type, sort and paging options and builds the filter
 * document, a SEARCH root that ends in an empty FILTERLIST. Each AddFilter call then appends a
 * FILTER under that last child. Each AddFields call adds FIELD entries to a separate
 * FIELDCOLLECTION document, grouped by navigation path. DoSearch serializes both documents and
 * passes them, with the user, language and tenant from the constructor, to GetData; every public
 * method returns null on success and a message otherwise, catching exceptions instead of throwing.
 */
using System;
using System.Xml;
using Welbeza.Framework;

namespace Welbeza.Services.Engines
{
    public class SearchHelper
    {
        #region "Declaration of Private Properties"
        private ulong m_UserID;
        private string m_CurrentLanguage;
        private string m_TenantName;
        private string m_TargetObject;
        private string m_TargetObjectType;
        private string m_SortColumnName;
        /// <summary>
        /// Defaults to "ASC". The string Init overloads can overwrite it with any text, and
        /// CreateXMLForFilters writes it only together with a non-blank sort column.
        /// </summary>
        private string m_SortOrder = "ASC";
        private bool m_CaseSensitive = false;
        /// <summary>
        /// Zero, the default, or any negative value keeps MAXRESULTSIZE out of the filter XML.
        /// </summary>
        private int m_MaxResultSize = 0;
        private bool m_SearchAllFacets = false;
        /// <summary>
        /// DoSearch uses this as the field XML only when no AddFields call has created
        /// FieldXMLDocument; after any AddFields call this value is ignored.
        /// </summary>
        private string m_DisplayFieldXML;
        /// <summary>
        /// Copied into AUTHORIZATIONREQUIRED as "True" or "False" only when Init builds the filter
        /// XML, so setting the property after Init leaves the request unchanged.
        /// </summary>
        private bool m_AuthorizationRequired = true;
        /// <summary>
        /// Like AuthorizationRequired, this reaches GETALLFACETS only if it is set before the Init
        /// call.
        /// </summary>
        private bool m_GetAllFacets = false;
        #endregion

        #region "Declaration of Private Variables"
        /// <summary>
        /// Holds the SEARCH document built by CreateXMLForFilters and stays null until an Init
        /// overload reaches that call. AddFilter needs it, so AddFilter before a successful Init
        /// returns an exception message instead of adding a filter.
        /// </summary>
        private XmlDocument FilterXMLDocument;
        /// <summary>
        /// Created by the first AddFields call with a FIELDCOLLECTION root. Once it exists,
        /// DoSearch sends it in place of DisplayFieldXML.
        /// </summary>
        private XmlDocument FieldXMLDocument;
        #endregion

        #region "Declaration of Public Properties"
        /// <summary>
        /// AddFields compares each navigation target with this value to choose between
        /// TARGETENTITYFIELDS and a related group, so it needs its value, normally from Init,
        /// before fields are added.
        /// </summary>
        public string TargetObject
        {
            get { return m_TargetObject; }
            set { m_TargetObject = value; }
        }

        /// <summary>
        /// The setters here and below change only the fields. The filter XML already built by Init
        /// keeps the values it copied then.
        /// </summary>
        public string SortOrder
        {
            get { return m_SortOrder; }
            set { m_SortOrder = value; }
        }

        public string SortColumnName
        {
            get { return m_SortColumnName; }
            set { m_SortColumnName = value; }
        }

        public bool CaseSensitive
        {
            get { return m_CaseSensitive; }
            set { m_CaseSensitive = value; }
        }
        public int MaxResultSize
        {
            get { return m_MaxResultSize; }
            set { m_MaxResultSize = value; }
        }

        public bool SearchAllFacets
        {
            get { return m_SearchAllFacets; }
            set { m_SearchAllFacets = value; }
        }

        public string DisplayFieldXML
        {
            get { return m_DisplayFieldXML; }
            set { m_DisplayFieldXML = value; }
        }

        public bool AuthorizationRequired
        {
            get { return m_AuthorizationRequired; }
            set { m_AuthorizationRequired = value; }
        }

        public bool GetAllFacets
        {
            get { return m_GetAllFacets; }
            set { m_GetAllFacets = value; }
        }
        #endregion

        #region "Initialization of Core Properties"
        /// <summary>
        /// Only stores the identity values, without validating them; DoSearch later passes them to
        /// OMInterface.
        /// </summary>
        public SearchHelper(ulong UserID, string CurrentLanguage, string TenantName)
        {
            m_UserID = UserID;
            m_CurrentLanguage = CurrentLanguage;
            m_TenantName = TenantName;
        }
        #endregion

        #region "This function is used to initialize search helper"
        /// <summary>
        /// Maps the enums to the strings used in the filter XML, for example Entity and DESC become
        /// "ENTITY" and "DESC", and builds the filter document only when both map. The two switches
        /// run in order and each default overwrites displayError, so if both enums are out of range
        /// the sort-order message is returned. The target type may already be stored when the sort
        /// order then fails.
        /// </summary>
        public String Init(string SearchTargetObject, OMErrorObjectType SearchTargetObjectType, string SearchSortColumnName, OMSortOrder SearchSortOrder, bool SearchCaseSensitive, int SearchMaxResultSize, bool SearchFacets)
        {
            String displayError = null;

            try
            {
                switch (SearchTargetObjectType)
                {
                    case OMErrorObjectType.Entity:
                        m_TargetObjectType = "ENTITY";
                        break;

                    case OMErrorObjectType.Facet:
                        m_TargetObjectType = "FACET";
                        break;

                    default:
                        displayError = "INVALID TARGET OBJECT TYPE";
                        break;
                }

                switch (SearchSortOrder)
                {
                    case OMSortOrder.ASC:
                        m_SortOrder = "ASC";
                        break;

                    case OMSortOrder.DESC:
                        m_SortOrder = "DESC";
                        break;

                    default:
                        displayError = "INVALID SORT ORDER TYPE";
                        break;
                }

                // On a mapping error the remaining options are not stored and CreateXMLForFilters
                // is not called. FilterXMLDocument therefore stays null, and later AddFilter calls
                // return an exception message.
                if (displayError == null)
                {
                    m_TargetObject = SearchTargetObject;
                    m_SortColumnName = SearchSortColumnName;
                    m_CaseSensitive = SearchCaseSensitive;
                    m_MaxResultSize = SearchMaxResultSize;
                    m_SearchAllFacets = SearchFacets;

                    // Runs after the assignments above because CreateXMLForFilters copies the
                    // current field values into the XML at this moment.
                    displayError = CreateXMLForFilters();
                }
            }
            catch (System.Exception ex)
            {
                // ToString on a string returns the same text, so the caller receives the exception
                // message itself.
                displayError = ex.Message.ToString();
            }

            return displayError;
        }


        /// <summary>
        /// Takes the type and sort order as free text and stores them unchecked. Any non-blank
        /// value, in any letter case, reaches TARGETOBJECTTYPE and SORTORDER as given.
        /// </summary>
        public String Init(string SearchTargetObject, string SearchTargetObjectType, string SearchSortColumnName, string SearchSortOrder, bool SearchCaseSensitive, int SearchMaxResultSize, bool SearchFacets)
        {
            String displayError = null;

            try
            {
                m_TargetObject = SearchTargetObject;
                m_TargetObjectType = SearchTargetObjectType;
                m_SortColumnName = SearchSortColumnName;
                m_SortOrder = SearchSortOrder;
                m_CaseSensitive = SearchCaseSensitive;
                m_MaxResultSize = SearchMaxResultSize;
                m_SearchAllFacets = SearchFacets;

                displayError = CreateXMLForFilters();
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }

        /// <summary>
        /// Sets only the target and its type; every other option keeps its current value. On a new
        /// instance that means no sort column, case sensitivity "False", size 0 and facets "False",
        /// so the XML gets no SORTCOLUMN, SORTORDER or MAXRESULTSIZE element.
        /// </summary>
        public String Init(string SearchTargetObject, OMErrorObjectType SearchTargetObjectType)
        {
            String displayError = null;

            try
            {
                switch (SearchTargetObjectType)
                {
                    case OMErrorObjectType.Entity:
                        m_TargetObjectType = "ENTITY";
                        break;

                    case OMErrorObjectType.Facet:
                        m_TargetObjectType = "FACET";
                        break;

                    default:
                        displayError = "INVALID TARGET OBJECT TYPE";
                        break;
                }

                if (displayError == null)
                {
                    m_TargetObject = SearchTargetObject;
                    displayError = CreateXMLForFilters();
                }
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }

        /// <summary>
        /// Text form of the two-argument overload: the type string is stored as given, and every
        /// other option keeps its current value as above.
        /// </summary>
        public String Init(string SearchTargetObject, string SearchTargetObjectType)
        {
            String displayError = null;

            try
            {
                m_TargetObject = SearchTargetObject;
                m_TargetObjectType = SearchTargetObjectType;
                displayError = CreateXMLForFilters();
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }
        #endregion

        #region "This function is used to set filters"
        /// <summary>
        /// Translates the operator enum to its name, then appends a FILTER with FIELDNAME,
        /// OPERATOR, FIELDVALUE, ISCASESENSITIVE and NAVIGATIONPATH children in that order. For
        /// example, ("USERID", EQUALTO, "7", false, "USER") adds a FILTER holding USERID, EQUALTO,
        /// 7, False and USER. An unlisted enum value returns "INVALID OPERATOR" and leaves the XML
        /// unchanged.
        /// </summary>
        public String AddFilter(string FilterFieldName, OMOperator FilterFieldOperator, string FilterFieldValue, bool FilterCaseSensitive, string FilterNavigationPath)
        {
            String displayError = null;
            String strFilterFieldOperator = null;

            try
            {
                switch (FilterFieldOperator)
                {
                    case OMOperator.BETWEEN:
                        strFilterFieldOperator = "BETWEEN";
                        break;

                    case OMOperator.EQUALTO:
                        strFilterFieldOperator = "EQUALTO";
                        break;

                    case OMOperator.GREATERTHAN:
                        strFilterFieldOperator = "GREATERTHAN";
                        break;

                    case OMOperator.GREATERTHANEQUALTO:
                        strFilterFieldOperator = "GREATERTHANEQUALTO";
                        break;

                    case OMOperator.IN:
                        strFilterFieldOperator = "IN";
                        break;

                    case OMOperator.LESSTHAN:
                        strFilterFieldOperator = "LESSTHAN";
                        break;

                    case OMOperator.LESSTHANEQUALTO:
                        strFilterFieldOperator = "LESSTHANEQUALTO";
                        break;

                    case OMOperator.LIKE:
                        strFilterFieldOperator = "LIKE";
                        break;

                    case OMOperator.NOTEQUALTO:
                        strFilterFieldOperator = "NOTEQUALTO";
                        break;

                    case OMOperator.NOTIN:
                        strFilterFieldOperator = "NOTIN";
                        break;

                    case OMOperator.NOTLIKE:
                        strFilterFieldOperator = "NOTLIKE";
                        break;

                    default:
                        displayError = "INVALID OPERATOR";
                        break;
                }

                if (displayError == null)
                {
                    XmlElement FilterXMLElement = null;
                    XmlElement NodeXMLElement = null;
                    XmlNode ParentXMLNode = null;

                    // LastChild of the SEARCH root is FILTERLIST because CreateXMLForFilters
                    // appends it last. Filters land in the right place only while that order
                    // holds.
                    ParentXMLNode = FilterXMLDocument.DocumentElement.LastChild;

                    FilterXMLElement = FilterXMLDocument.CreateElement("FILTER");
                    ParentXMLNode.AppendChild(FilterXMLElement);

                    NodeXMLElement = FilterXMLDocument.CreateElement("FIELDNAME");
                    // Setting InnerText stores the value as text, so characters such as < or & in
                    // a field name or value are escaped rather than parsed as markup.
                    NodeXMLElement.InnerText = FilterFieldName;
                    FilterXMLElement.AppendChild(NodeXMLElement);

                    NodeXMLElement = FilterXMLDocument.CreateElement("OPERATOR");
                    NodeXMLElement.InnerText = strFilterFieldOperator;
                    FilterXMLElement.AppendChild(NodeXMLElement);

                    NodeXMLElement = FilterXMLDocument.CreateElement("FIELDVALUE");
                    NodeXMLElement.InnerText = FilterFieldValue;
                    FilterXMLElement.AppendChild(NodeXMLElement);

                    // Written as "True" or "False" by bool.ToString. This per-filter flag is
                    // separate from the search-wide ISCASESENSITIVE directly under SEARCH.
                    NodeXMLElement = FilterXMLDocument.CreateElement("ISCASESENSITIVE");
                    NodeXMLElement.InnerText = FilterCaseSensitive.ToString();
                    FilterXMLElement.AppendChild(NodeXMLElement);

                    NodeXMLElement = FilterXMLDocument.CreateElement("NAVIGATIONPATH");
                    NodeXMLElement.InnerText = FilterNavigationPath;
                    FilterXMLElement.AppendChild(NodeXMLElement);

                    FilterXMLElement = null;
                    NodeXMLElement = null;
                    ParentXMLNode = null;
                }

            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }

        /// <summary>
        /// Same FILTER layout as the enum overload, but the operator text is written unchecked, so
        /// this method returns no error for an unknown operator name.
        /// </summary>
        public String AddFilter(string FilterFieldName, string FilterFieldOperator, string FilterFieldValue, bool FilterCaseSensitive, string FilterNavigationPath)
        {
            String displayError = null;

            try
            {
                XmlElement FilterXMLElement = null;
                XmlElement NodeXMLElement = null;
                XmlNode ParentXMLNode = null;

                ParentXMLNode = FilterXMLDocument.DocumentElement.LastChild;

                FilterXMLElement = FilterXMLDocument.CreateElement("FILTER");
                ParentXMLNode.AppendChild(FilterXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("FIELDNAME");
                NodeXMLElement.InnerText = FilterFieldName;
                FilterXMLElement.AppendChild(NodeXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("OPERATOR");
                NodeXMLElement.InnerText = FilterFieldOperator;
                FilterXMLElement.AppendChild(NodeXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("FIELDVALUE");
                NodeXMLElement.InnerText = FilterFieldValue;
                FilterXMLElement.AppendChild(NodeXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("ISCASESENSITIVE");
                NodeXMLElement.InnerText = FilterCaseSensitive.ToString();
                FilterXMLElement.AppendChild(NodeXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("NAVIGATIONPATH");
                NodeXMLElement.InnerText = FilterNavigationPath;
                FilterXMLElement.AppendChild(NodeXMLElement);

                FilterXMLElement = null;
                NodeXMLElement = null;
                ParentXMLNode = null;
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }
        #endregion

        #region "This function is used to set fields to be displayed"
        /// <summary>
        /// Calls the four-argument AddFields with SearchTopDown true and ApplyFilterOnRelatedObject
        /// false. Related groups it creates therefore carry neither a Hierarchy nor an ApplyFilter
        /// attribute.
        /// </summary>
        public String AddFields(String FieldName, String NavigationTargetType)
        {
            String displayError = null;

            try
            {
                displayError = AddFields(FieldName, NavigationTargetType, true, false);
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }

        /// <summary>
        /// Calls the five-argument AddFields with the same defaults; ObjectType chooses between
        /// entity and facet groups for related paths.
        /// </summary>
        public String AddFields(string ObjectType, String FieldName, String NavigationTargetType)
        {
            String displayError = null;

            try
            {
                displayError = AddFields(ObjectType, FieldName, NavigationTargetType, true, false);
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }

        /// <summary>
        /// Finds or creates the group a field belongs to in FieldXMLDocument, then appends a FIELD
        /// to it. A navigation target equal to TargetObject uses the single TARGETENTITYFIELDS
        /// group. Any other target uses a RELATEDENTITYFIELDS group keyed by its NavigationPath
        /// attribute, so calls with the same path share one group. With TargetObject "USER", adding
        /// "LOGINNAME" for "USER" and then "NAME" for "ROLE" gives one FIELD in TARGETENTITYFIELDS
        /// and one in the group with NavigationPath "ROLE".
        /// </summary>
        public String AddFields(String FieldName, String NavigationTargetType, bool SearchTopDown, bool ApplyFilterOnRelatedObject)
        {
            XmlElement FieldXMLElement = null;
            XmlElement FieldCollectionXMLElement = null;
            XmlNode FieldCollectionXMLNode = null;
            XmlNode EntityFieldXMLNode = null;
            String displayError = null;

            try
            {
                // Created only when fields are requested; DoSearch checks for this document to
                // decide between it and DisplayFieldXML.
                if (FieldXMLDocument == null)
                {
                    FieldXMLDocument = new XmlDocument();
                }

                //Get Root Element and Create if element is not exists.
                FieldCollectionXMLNode = FieldXMLDocument.SelectSingleNode("FIELDCOLLECTION");

                // The root is made only once. Selecting again after the append returns the element
                // now attached to the document.
                if (FieldCollectionXMLNode == null)
                {
                    FieldCollectionXMLElement = FieldXMLDocument.CreateElement("FIELDCOLLECTION");
                    FieldCollectionXMLElement.InnerText = "";
                    FieldXMLDocument.AppendChild(FieldCollectionXMLElement);
                    FieldCollectionXMLNode = FieldXMLDocument.SelectSingleNode("FIELDCOLLECTION");
                }

                //Get Target Entity Element and Create if element is not exists.
                if (NavigationTargetType == m_TargetObject)
                {
                    EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("TARGETENTITYFIELDS");

                    if (EntityFieldXMLNode == null)
                    {
                        FieldCollectionXMLElement = FieldXMLDocument.CreateElement("TARGETENTITYFIELDS");
                        FieldCollectionXMLNode.AppendChild(FieldCollectionXMLElement);
                        EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("TARGETENTITYFIELDS");
                    }
                }
                else
                {
                    // The path sits inside a single-quoted XPath literal, so a
                    // NavigationTargetType containing a single quote makes the expression invalid,
                    // and the XPath exception message is returned.
                    EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("RELATEDENTITYFIELDS[@NavigationPath='" + NavigationTargetType + "']");

                    if (EntityFieldXMLNode == null)
                    {
                        EntityFieldXMLNode = FieldXMLDocument.CreateElement("RELATEDENTITYFIELDS");
                        FieldCollectionXMLNode.AppendChild(EntityFieldXMLNode);
                        XmlAttribute NavigationPath = FieldXMLDocument.CreateAttribute("NavigationPath");
                        NavigationPath.InnerText = NavigationTargetType;
                        EntityFieldXMLNode.Attributes.Append(NavigationPath);

                        // Hierarchy and ApplyFilter are set only when the group is first created.
                        // A later call for the same path with different flags reuses the group and
                        // keeps its original attributes.
                        if (SearchTopDown == false)
                        {
                            NavigationPath = FieldXMLDocument.CreateAttribute("Hierarchy");
                            NavigationPath.InnerText = "BOTTOMUP";

                            EntityFieldXMLNode.Attributes.Append(NavigationPath);
                        }

                        if (ApplyFilterOnRelatedObject == true)
                        {
                            NavigationPath = FieldXMLDocument.CreateAttribute("ApplyFilter");
                            NavigationPath.InnerText = "Yes";

                            EntityFieldXMLNode.Attributes.Append(NavigationPath);
                        }
                    }
                }

                //Add element only when fieldName is not null or empty string
                if (FieldName != null && FieldName != "")
                {
                    // A null or empty FieldName still creates the group above but adds no FIELD,
                    // which registers a navigation path with no fields.
                    FieldXMLElement = FieldXMLDocument.CreateElement("FIELD");
                    FieldXMLElement.InnerText = FieldName;
                    EntityFieldXMLNode.AppendChild(FieldXMLElement);
                }

                FieldCollectionXMLNode = null;
                EntityFieldXMLNode = null;
                FieldCollectionXMLElement = null;
                FieldXMLElement = null;
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }

        /// <summary>
        /// Like the four-argument form, but the upper-cased ObjectType chooses the group for a
        /// related path. "ENTITY" uses RELATEDENTITYFIELDS with the Hierarchy and ApplyFilter
        /// options; "FACET" uses RELATEDFACETFIELDS with ApplyFilter only. ObjectType is read only
        /// for related paths, so it may be null when the target equals TargetObject.
        /// </summary>
        public String AddFields(string ObjectType, String FieldName, String NavigationTargetType, bool SearchTopDown, bool ApplyFilterOnRelatedObject)
        {
            XmlElement FieldXMLElement = null;
            XmlElement FieldCollectionXMLElement = null;
            XmlNode FieldCollectionXMLNode = null;
            XmlNode EntityFieldXMLNode = null;
            String displayError = null;
            XmlNode FacetFieldXMLNode = null;

            try
            {
                if (FieldXMLDocument == null)
                {
                    FieldXMLDocument = new XmlDocument();
                }

                //Get Root Element and Create if element is not exists.
                FieldCollectionXMLNode = FieldXMLDocument.SelectSingleNode("FIELDCOLLECTION");

                if (FieldCollectionXMLNode == null)
                {
                    FieldCollectionXMLElement = FieldXMLDocument.CreateElement("FIELDCOLLECTION");
                    FieldCollectionXMLElement.InnerText = "";
                    FieldXMLDocument.AppendChild(FieldCollectionXMLElement);
                    FieldCollectionXMLNode = FieldXMLDocument.SelectSingleNode("FIELDCOLLECTION");
                }

                //Get Target Entity Element and Create if element is not exists.
                if (NavigationTargetType == m_TargetObject)
                {
                    EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("TARGETENTITYFIELDS");

                    if (EntityFieldXMLNode == null)
                    {
                        FieldCollectionXMLElement = FieldXMLDocument.CreateElement("TARGETENTITYFIELDS");
                        FieldCollectionXMLNode.AppendChild(FieldCollectionXMLElement);
                        EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("TARGETENTITYFIELDS");
                    }
                }
                else
                {
                    // Any other ObjectType matches neither case and leaves the group null. A
                    // non-empty FieldName then fails with a null-reference message, while an empty
                    // one returns null with nothing added.
                    switch (ObjectType.ToUpper())
                    {
                        case "ENTITY":

                            EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("RELATEDENTITYFIELDS[@NavigationPath='" + NavigationTargetType + "']");

                            if (EntityFieldXMLNode == null)
                            {
                                EntityFieldXMLNode = FieldXMLDocument.CreateElement("RELATEDENTITYFIELDS");
                                FieldCollectionXMLNode.AppendChild(EntityFieldXMLNode);
                                XmlAttribute NavigationPath = FieldXMLDocument.CreateAttribute("NavigationPath");
                                NavigationPath.InnerText = NavigationTargetType;
                                EntityFieldXMLNode.Attributes.Append(NavigationPath);

                                if (SearchTopDown == false)
                                {
                                    NavigationPath = FieldXMLDocument.CreateAttribute("Hierarchy");
                                    NavigationPath.InnerText = "BOTTOMUP";

                                    EntityFieldXMLNode.Attributes.Append(NavigationPath);
                                }

                                if (ApplyFilterOnRelatedObject == true)
                                {
                                    NavigationPath = FieldXMLDocument.CreateAttribute("ApplyFilter");
                                    NavigationPath.InnerText = "Yes";

                                    EntityFieldXMLNode.Attributes.Append(NavigationPath);
                                }
                            }

                            break;

                        case "FACET":

                            FacetFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("RELATEDFACETFIELDS[@NavigationPath='" + NavigationTargetType + "']");

                            if (FacetFieldXMLNode == null)
                            {
                                FacetFieldXMLNode = FieldXMLDocument.CreateElement("RELATEDFACETFIELDS");
                                FieldCollectionXMLNode.AppendChild(FacetFieldXMLNode);
                                XmlAttribute NavigationPath = FieldXMLDocument.CreateAttribute("NavigationPath");
                                NavigationPath.InnerText = NavigationTargetType;
                                FacetFieldXMLNode.Attributes.Append(NavigationPath);

                                if (ApplyFilterOnRelatedObject == true)
                                {
                                    NavigationPath = FieldXMLDocument.CreateAttribute("ApplyFilter");
                                    NavigationPath.InnerText = "Yes";

                                    FacetFieldXMLNode.Attributes.Append(NavigationPath);
                                }
                            }

                            break;
                    }

                    // The FIELD below is appended to EntityFieldXMLNode, so the facet group found
                    // or created above is moved into that variable here.
                    if (FacetFieldXMLNode != null)
                    {
                        EntityFieldXMLNode = FacetFieldXMLNode;
                    }
                }

                //Add element only when fieldName is not null or empty string
                if (FieldName != null && FieldName != "")
                {
                    FieldXMLElement = FieldXMLDocument.CreateElement("FIELD");
                    FieldXMLElement.InnerText = FieldName;
                    EntityFieldXMLNode.AppendChild(FieldXMLElement);
                }

                FieldCollectionXMLNode = null;
                EntityFieldXMLNode = null;
                FieldCollectionXMLElement = null;
                FieldXMLElement = null;
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }

        /// <summary>
        /// Uses the same grouping as the five-argument form, and each FIELD also records whether a
        /// file is needed. FileRequired true gives FileRequired="YES" plus a TransferMode
        /// attribute; false gives FileRequired="NO" with no TransferMode.
        /// </summary>
        public String AddFields(string ObjectType, String FieldName, String NavigationTargetType, bool SearchTopDown, bool ApplyFilterOnRelatedObject, bool FileRequired, OMFileTransferMode FileTransferMode)
        {
            XmlElement FieldXMLElement = null;
            XmlElement FieldCollectionXMLElement = null;
            XmlNode FieldCollectionXMLNode = null;
            XmlNode EntityFieldXMLNode = null;
            String displayError = null;
            XmlNode FacetFieldXMLNode = null;


            try
            {
                if (FieldXMLDocument == null)
                {
                    FieldXMLDocument = new XmlDocument();
                }

                //Get Root Element and Create if element is not exists.
                FieldCollectionXMLNode = FieldXMLDocument.SelectSingleNode("FIELDCOLLECTION");

                if (FieldCollectionXMLNode == null)
                {
                    FieldCollectionXMLElement = FieldXMLDocument.CreateElement("FIELDCOLLECTION");
                    FieldCollectionXMLElement.InnerText = "";
                    FieldXMLDocument.AppendChild(FieldCollectionXMLElement);
                    FieldCollectionXMLNode = FieldXMLDocument.SelectSingleNode("FIELDCOLLECTION");
                }

                //Get Target Entity Element and Create if element is not exists.
                if (NavigationTargetType == m_TargetObject)
                {
                    EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("TARGETENTITYFIELDS");

                    if (EntityFieldXMLNode == null)
                    {
                        FieldCollectionXMLElement = FieldXMLDocument.CreateElement("TARGETENTITYFIELDS");
                        FieldCollectionXMLNode.AppendChild(FieldCollectionXMLElement);
                        EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("TARGETENTITYFIELDS");
                    }
                }
                else
                {

                    switch (ObjectType.ToUpper())
                    {
                        case "ENTITY":

                            EntityFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("RELATEDENTITYFIELDS[@NavigationPath='" + NavigationTargetType + "']");

                            if (EntityFieldXMLNode == null)
                            {
                                EntityFieldXMLNode = FieldXMLDocument.CreateElement("RELATEDENTITYFIELDS");
                                FieldCollectionXMLNode.AppendChild(EntityFieldXMLNode);
                                XmlAttribute NavigationPath = FieldXMLDocument.CreateAttribute("NavigationPath");
                                NavigationPath.InnerText = NavigationTargetType;
                                EntityFieldXMLNode.Attributes.Append(NavigationPath);

                                if (SearchTopDown == false)
                                {
                                    NavigationPath = FieldXMLDocument.CreateAttribute("Hierarchy");
                                    NavigationPath.InnerText = "BOTTOMUP";

                                    EntityFieldXMLNode.Attributes.Append(NavigationPath);
                                }

                                if (ApplyFilterOnRelatedObject == true)
                                {
                                    NavigationPath = FieldXMLDocument.CreateAttribute("ApplyFilter");
                                    NavigationPath.InnerText = "Yes";

                                    EntityFieldXMLNode.Attributes.Append(NavigationPath);
                                }
                            }

                            break;

                        case "FACET":

                            FacetFieldXMLNode = FieldCollectionXMLNode.SelectSingleNode("RELATEDFACETFIELDS[@NavigationPath='" + NavigationTargetType + "']");

                            if (FacetFieldXMLNode == null)
                            {
                                FacetFieldXMLNode = FieldXMLDocument.CreateElement("RELATEDFACETFIELDS");
                                FieldCollectionXMLNode.AppendChild(FacetFieldXMLNode);
                                XmlAttribute NavigationPath = FieldXMLDocument.CreateAttribute("NavigationPath");
                                NavigationPath.InnerText = NavigationTargetType;
                                FacetFieldXMLNode.Attributes.Append(NavigationPath);

                                if (ApplyFilterOnRelatedObject == true)
                                {
                                    NavigationPath = FieldXMLDocument.CreateAttribute("ApplyFilter");
                                    NavigationPath.InnerText = "Yes";

                                    FacetFieldXMLNode.Attributes.Append(NavigationPath);
                                }
                            }

                            break;
                    }



                }

                //Add element only when fieldName is not null or empty string
                if (FieldName != null && FieldName != "")
                {
                    FieldXMLElement = FieldXMLDocument.CreateElement("FIELD");
                    if (FileRequired == true)
                    {
                        FieldXMLElement.SetAttribute("FileRequired", "YES");
                        // Enum ToString writes the member name, or the number when the value
                        // matches no named member.
                        FieldXMLElement.SetAttribute("TransferMode", FileTransferMode.ToString());
                    }
                    else
                    {
                        FieldXMLElement.SetAttribute("FileRequired", "NO");
                    }
                    // The FIELD goes to the facet group when one exists, otherwise to the entity
                    // group. If ObjectType matched neither case, both are null and the append
                    // returns a null-reference message.
                    FieldXMLElement.InnerText = FieldName;
                    (FacetFieldXMLNode ?? EntityFieldXMLNode).AppendChild(FieldXMLElement);
                }

                FieldCollectionXMLNode = null;
                EntityFieldXMLNode = null;
                FieldCollectionXMLElement = null;
                FieldXMLElement = null;
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }
        #endregion


        #region "This function searches the required information"
        /// <summary>
        /// Sends the filter and field XML built so far to OMInterface.GetData, with the
        /// constructor's user, language and tenant, and returns GetData's result as the error
        /// value. OutputXML is passed by reference for GetData to fill. The builder documents are
        /// not cleared, so a second call sends the same request again.
        /// </summary>
        public String DoSearch(ref string OutputXML)
        {
            OMInterface objOMInterface = null;
            String FieldString = null;
            String FilterString = null;
            String displayError = null;

            try
            {
                objOMInterface = new OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);

                // Without a successful Init, FilterString stays null and GetData receives null as
                // the filter.
                if (FilterXMLDocument != null)
                {
                    FilterString = FilterXMLDocument.InnerXml;
                }

                // FieldXMLDocument takes priority over DisplayFieldXML; with neither set, GetData
                // receives null for the fields.
                if (FieldXMLDocument != null)
                {
                    FieldString = FieldXMLDocument.InnerXml;
                }
                else if (m_DisplayFieldXML != null)
                {
                    FieldString = m_DisplayFieldXML;
                }

                displayError = objOMInterface.GetData(FilterString, FieldString, ref OutputXML);

                objOMInterface = null;
                FieldString = null;
                FilterString = null;
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }
        #endregion

        #region "This function creates the XML which holds the filter values"
        /// <summary>
        /// Builds the SEARCH root from the current option fields in a fixed order: TARGETOBJECT,
        /// TARGETOBJECTTYPE, AUTHORIZATIONREQUIRED, then SORTCOLUMN and SORTORDER if present,
        /// ISCASESENSITIVE, MAXRESULTSIZE if present, SEARCHALLFACETS, GETALLFACETS, and FILTERLIST
        /// last. A second call on the same instance tries to add a second root, which XmlDocument
        /// rejects, so the exception message is returned.
        /// </summary>
        private String CreateXMLForFilters()
        {
            XmlElement FilterXMLElement = null;
            XmlElement NodeXMLElement = null;
            String displayError = null;

            try
            {
                if (FilterXMLDocument == null)
                {
                    FilterXMLDocument = new XmlDocument();
                }

                FilterXMLElement = FilterXMLDocument.CreateElement("SEARCH");
                FilterXMLDocument.AppendChild(FilterXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("TARGETOBJECT");
                NodeXMLElement.InnerText = m_TargetObject;
                FilterXMLElement.AppendChild(NodeXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("TARGETOBJECTTYPE");
                NodeXMLElement.InnerText = m_TargetObjectType;
                FilterXMLElement.AppendChild(NodeXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("AUTHORIZATIONREQUIRED");
                NodeXMLElement.InnerText = m_AuthorizationRequired.ToString();
                FilterXMLElement.AppendChild(NodeXMLElement);

                // Needs both a non-blank column and a non-blank order. Column "NAME" with order
                // "ASC" writes both elements, while a null or whitespace column writes neither,
                // even though the order defaults to "ASC".
                if (m_SortColumnName != null && m_SortColumnName.Trim() != "" && m_SortOrder != null && m_SortOrder.Trim() != "")
                {
                    NodeXMLElement = FilterXMLDocument.CreateElement("SORTCOLUMN");
                    NodeXMLElement.InnerText = m_SortColumnName;
                    FilterXMLElement.AppendChild(NodeXMLElement);

                    NodeXMLElement = FilterXMLDocument.CreateElement("SORTORDER");
                    NodeXMLElement.InnerText = m_SortOrder;
                    FilterXMLElement.AppendChild(NodeXMLElement);
                }

                NodeXMLElement = FilterXMLDocument.CreateElement("ISCASESENSITIVE");
                NodeXMLElement.InnerText = m_CaseSensitive.ToString();
                FilterXMLElement.AppendChild(NodeXMLElement);

                // For example, a size of 1 writes MAXRESULTSIZE with text 1, while 0 or -5 write
                // no element.
                if (m_MaxResultSize > 0)
                {
                    NodeXMLElement = FilterXMLDocument.CreateElement("MAXRESULTSIZE");
                    NodeXMLElement.InnerText = m_MaxResultSize.ToString();
                    FilterXMLElement.AppendChild(NodeXMLElement);
                }

                NodeXMLElement = FilterXMLDocument.CreateElement("SEARCHALLFACETS");
                NodeXMLElement.InnerText = m_SearchAllFacets.ToString();
                FilterXMLElement.AppendChild(NodeXMLElement);

                NodeXMLElement = FilterXMLDocument.CreateElement("GETALLFACETS");
                NodeXMLElement.InnerText = m_GetAllFacets.ToString();
                FilterXMLElement.AppendChild(NodeXMLElement);

                //Add <FILTERLIST> tag for dummy purpose.
                NodeXMLElement = FilterXMLDocument.CreateElement("FILTERLIST");
                // FILTERLIST starts empty and must stay the last child of SEARCH, because both
                // AddFilter overloads append to DocumentElement.LastChild. Any element added after
                // it would receive the filters instead.
                NodeXMLElement.InnerText = "";
                FilterXMLElement.AppendChild(NodeXMLElement);

                FilterXMLElement = null;
                NodeXMLElement = null;
            }
            catch (System.Exception ex)
            {
                displayError = ex.Message.ToString();
            }

            return displayError;
        }
        #endregion
    }
}
