/*
 * Reads and writes a user's personalization settings, which are stored as XML in one column of the
 * current user's USER_PERSONALIZATION relation. Each method fetches that column with the search
 * built by GetSearchXMLForUserPersonalization, then parses the result with XmlDocument or
 * XPathDocument. It navigates a tree keyed by screen: SEARCHCONFIGCOLLECTION holds predefined
 * filters per list and filter lists per control, and SCREENCONFIGCOLLECTION holds free-form screen
 * settings. Updates edit the tree in memory and send it through an OperationQueue. The update is a
 * facet update when a personalization row already exists, or an entity data update that creates
 * the row.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;


namespace Welbeza.Services.Engines.InfrastructureEngine
{
    /// <summary>
    /// This class handles the Get and Update User Personalization.
    /// </summary>
    public class UserPersonalization : ALBaseEngine
    {
        /// <summary>
        /// The framework handle, queue, operation, operation XML and ErrorXML are instance fields
        /// that each call overwrites. ErrorXML is what the methods return, so it carries the result
        /// of the last fetch or Execute made on this instance.
        /// </summary>
        private Welbeza.Framework.OMInterface OMInterFaceObj;
        private OperationQueue QMQueueObj;
        private Operation OperObj;
        private string OperationXML;
        private string ErrorXML;
        private ALEngineError ALEngineErrorObj;
        /// <summary>
        /// This is constructor to UserPersonalization.
        /// </summary>
        /// <param name="SessionID">This is SessionID.</param>
        /// <param name="UserID">This is UserID</param>
        public UserPersonalization(ulong SessionID, ulong UserID, string Language, string TenantName) : base(UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
        }

        /// <summary>
        /// This Methods Update the Predefined Filters for the give Screen, ListName and ColumnName.
        /// </summary>
        /// <param name="ScreenName"></param>
        /// <param name="ListName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="PredefinedFilterXML"></param>
        /// <returns></returns>
        public string UpdateUserPersonalization(string ScreenName, string ListName, string ColumnName, string PredefinedFilterID,ref string PredefinedFilterXML)
        {

            string UserPersonalizationXML = null;
            XmlDocument XMLDocUserPreference = null;
            XmlNode XMLNodeToUpdate = null;
            XmlNode XMLNodePredefinedFilter = null;
            XmlNode XmlNodeSearchConfigCollection = null;
            XmlNode XmlNodeListName = null;
            XmlNode XmlNodeScreenName = null;
            XmlNode XmlNodePersonalization=null;
            StringBuilder StringBXML = null;
            string nodeSelectPath = null;
            string UserPersonalizationID = null;
            bool IsExist = false;
            try
            {
                StringBXML = new StringBuilder();
                // Nothing is fetched or saved when the filter XML is null or empty.
                if (!string.IsNullOrEmpty(PredefinedFilterXML))
                {
                    // Fetches the whole stored column. ColumnName is used as the search field here
                    // and, uppercased, as the element name looked up below.
                    ErrorXML = GetUserPersonalization(ColumnName, out UserPersonalizationXML);
                    if (ErrorXML == null)
                    {
                        XMLDocUserPreference = new XmlDocument();
                        XMLDocUserPreference.LoadXml(UserPersonalizationXML);

                        nodeSelectPath = "USERCOLLECTION/USER/USER_PERSONALIZATION/USERPERSONALIZATION/" +  ColumnName.ToUpper(); 
                        XMLNodeToUpdate = XMLDocUserPreference.SelectSingleNode(nodeSelectPath);
                        // No element for this column yet, so the full
                        // COLUMN/PERSONALIZATION/SEARCHCONFIGCOLLECTION/SCREEN/LIST/PREDEFINEDFILTERS
                        // chain is built. These nodes are created from the document but not
                        // attached to it; they are serialized on their own later. IsExist stays
                        // false, so the save creates the personalization row.
                        if (XMLNodeToUpdate == null)
                        {
                            XMLNodeToUpdate = XMLDocUserPreference.CreateElement(ColumnName.ToUpper());
                            XmlNodePersonalization = XMLDocUserPreference.CreateElement("PERSONALIZATION");
                            XmlNodeSearchConfigCollection = XMLDocUserPreference.CreateElement("SEARCHCONFIGCOLLECTION");
                            XmlNodePersonalization.AppendChild(XmlNodeSearchConfigCollection);
                            XMLNodeToUpdate.AppendChild(XmlNodePersonalization);

                            // Screen names become element names, so they must be valid XML names
                            // once uppercased or CreateElement throws.
                            XmlNodeScreenName = XMLDocUserPreference.CreateElement(ScreenName.ToUpper());
                            XmlNodeSearchConfigCollection.AppendChild(XmlNodeScreenName);

                            XmlNodeListName = XMLDocUserPreference.CreateElement("LIST");
                            ((XmlElement)XmlNodeListName).SetAttribute("Name", ListName);
                            XmlNodeScreenName.AppendChild(XmlNodeListName);

                            XMLNodePredefinedFilter = XMLDocUserPreference.CreateElement("PREDEFINEDFILTERS");
                            XmlNodeListName.AppendChild(XMLNodePredefinedFilter);
                        }
                        else
                        {
                            // When the column element exists, a USERPERSONALIZATIONID element is
                            // expected beside it; its text identifies the row for the facet
                            // update.
                            UserPersonalizationID = XMLDocUserPreference.SelectSingleNode("USERCOLLECTION/USER/USER_PERSONALIZATION/USERPERSONALIZATION/USERPERSONALIZATIONID").InnerText;

                            // Screens are matched by uppercased element name and lists by their
                            // Name attribute exactly as given, so list names are case-sensitive
                            // while screen names are not.
                            XmlNodeScreenName = XMLNodeToUpdate.SelectSingleNode("PERSONALIZATION/SEARCHCONFIGCOLLECTION/*[name()=" + ToXPathLiteral(ScreenName.ToUpper()) + "]");
                            if (XmlNodeScreenName != null)
                            {
                                XmlNodeListName = XmlNodeScreenName.SelectSingleNode("LIST[@Name=" + ToXPathLiteral(ListName) + "]");
                                if (XmlNodeListName != null)
                                {
                                    XMLNodePredefinedFilter = XmlNodeListName.SelectSingleNode("PREDEFINEDFILTERS");
                                }
                                else
                                {
                                    XmlNodeListName = XMLDocUserPreference.CreateElement("LIST");
                                    ((XmlElement)XmlNodeListName).SetAttribute("Name", ListName);
                                    XmlNodeScreenName.AppendChild(XmlNodeListName);

                                    XMLNodePredefinedFilter = XMLDocUserPreference.CreateElement("PREDEFINEDFILTERS");
                                    XmlNodeListName.AppendChild(XMLNodePredefinedFilter);
                                }

                            }
                            else //case of existing USERPERSONALIZATION BUT not of such (SCREENNAME) node.
                            {
                                // Screen missing under an existing column: reuse or create
                                // PERSONALIZATION and SEARCHCONFIGCOLLECTION, then add the screen,
                                // the list and an empty PREDEFINEDFILTERS.
                                XmlNodePersonalization = XMLNodeToUpdate.SelectSingleNode("PERSONALIZATION");
                                if (XmlNodePersonalization == null)
                                {
                                    XmlNodePersonalization = XMLDocUserPreference.CreateElement("PERSONALIZATION");
                                    XMLNodeToUpdate.AppendChild(XmlNodePersonalization);
                                }

                                XmlNodeSearchConfigCollection = XmlNodePersonalization.SelectSingleNode("SEARCHCONFIGCOLLECTION");
                                if (XmlNodeSearchConfigCollection == null)
                                {
                                    XmlNodeSearchConfigCollection = XMLDocUserPreference.CreateElement("SEARCHCONFIGCOLLECTION");
                                    XmlNodePersonalization.AppendChild(XmlNodeSearchConfigCollection);
                                }
                                
                                XmlNodeScreenName = XMLDocUserPreference.CreateElement(ScreenName.ToUpper());
                                XmlNodeSearchConfigCollection.AppendChild(XmlNodeScreenName);

                                XmlNodeListName = XMLDocUserPreference.CreateElement("LIST");
                                ((XmlElement)XmlNodeListName).SetAttribute("Name", ListName);
                                XmlNodeScreenName.AppendChild(XmlNodeListName);

                                XMLNodePredefinedFilter = XMLDocUserPreference.CreateElement("PREDEFINEDFILTERS");
                                XmlNodeListName.AppendChild(XMLNodePredefinedFilter);

                            }
                            IsExist = true;
                        }



                        // A filter with the same FilterID is replaced, not duplicated: the old one
                        // is removed and a new PREDEFINEDFILTER is appended last with the caller's
                        // XML as its content, so that XML must be a well-formed fragment.
                        XmlNode NodePredefinedFilter = XMLNodePredefinedFilter.SelectSingleNode("descendant::PREDEFINEDFILTER[@FilterID=" + ToXPathLiteral(PredefinedFilterID) + "]");
                        if (NodePredefinedFilter != null)
                        {
                            XMLNodePredefinedFilter.RemoveChild(NodePredefinedFilter);
                        }
                        NodePredefinedFilter = XMLDocUserPreference.CreateElement("PREDEFINEDFILTER");
                        ((XmlElement)NodePredefinedFilter).SetAttribute("FilterID",PredefinedFilterID);
                        NodePredefinedFilter.InnerXml = PredefinedFilterXML;
                        XMLNodePredefinedFilter.AppendChild(NodePredefinedFilter);
                        // The search for the previous current filter runs before the new filter is
                        // flagged, and the new element has no IsCurrent yet, so only an older
                        // filter can match. Example: with F1 (Yes) and F2 (No), saving F3 leaves
                        // F1 No, F2 No, F3 Yes. Saving F1 again instead removes F1, finds no Yes,
                        // and appends F1 last as Yes.
                        XmlNode XMLNodeFilterCurrent = XMLNodePredefinedFilter.SelectSingleNode("PREDEFINEDFILTER[@IsCurrent='Yes']");
                        if (XMLNodeFilterCurrent != null)
                        {
                            ((XmlElement)XMLNodeFilterCurrent).SetAttribute("IsCurrent", "No");
                        }
                        ((XmlElement)NodePredefinedFilter).SetAttribute("IsCurrent", "Yes");

                        OMInterFaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);
                        QMQueueObj = new OperationQueue(true);

                        // Existing row: send only the column element, marked MODIFIED='TRUE' with
                        // the row ID, as a FACET UPDATE. New row: nest it under USER and
                        // USER_PERSONALIZATION and send an ENTITY UPDATEDATA. nodeSelectPath is
                        // set to where the column element sits inside each request shape.
                        if (IsExist)
                        {
                            StringBXML.Append("<USERPERSONALIZATION MODIFIED='TRUE'>");
                            StringBXML.AppendFormat("<USERPERSONALIZATIONID>{0}</USERPERSONALIZATIONID>", UserPersonalizationID);
                            StringBXML.Append(XMLNodeToUpdate.OuterXml);
                            StringBXML.Append("</USERPERSONALIZATION>");
                            UserPersonalizationXML = StringBXML.ToString();
                            OperObj = new Operation("FACET", "UPDATE");
                            nodeSelectPath = "INPUTXML/OPERATION/PARAM/USERPERSONALIZATION/" + ColumnName.ToUpper(); 
                        }
                        else
                        {

                            StringBXML.Append("<USERPERSONALIZATION>");
                            StringBXML.Append(XMLNodeToUpdate.OuterXml);
                            StringBXML.Append("</USERPERSONALIZATION>");
                            // The new row is sent inside a USER element keyed by this engine's
                            // UserID, with the relation marked TYPE="RELATION".
                            UserPersonalizationXML = string.Concat("<USER><USERID>", UserID, "</USERID><USER_PERSONALIZATION TYPE=\"RELATION\">", StringBXML.ToString(), "</USER_PERSONALIZATION></USER>");
                            OperObj = new Operation("ENTITY", "UPDATEDATA");
                            nodeSelectPath = "INPUTXML/OPERATION/PARAM/USER/USER_PERSONALIZATION/USERPERSONALIZATION/" + ColumnName.ToUpper();
                        }

                        OperObj.AddParameter("INPUTXML", UserPersonalizationXML);
                        QMQueueObj.AddOperation(OperObj);

                        OperationXML = QMQueueObj.Xml;
                        // Execute takes the queue XML by ref. After success that XML is reparsed
                        // and the column element is read from it at nodeSelectPath. The ref
                        // parameter then holds the whole column element's outer XML, not just the
                        // saved filter.
                        ErrorXML = OMInterFaceObj.Execute(ref OperationXML);
                        if (ErrorXML == null)
                        {
                            XMLDocUserPreference.LoadXml(OperationXML);
                            PredefinedFilterXML = XMLDocUserPreference.SelectSingleNode(nodeSelectPath).OuterXml;
                        }
                    }
                }

                return ErrorXML;
            }
            catch (Exception ex)
            {
                // Exceptions go back to the caller as exceptions; no error XML is built here.
                throw ex;
            }
        }

        public string UpdateUserPersonalizationForControl(string ScreenName, string ControlID, string ColumnName, ref string FilterXML)
        {

            string UserPersonalizationXML = null;
            XmlDocument XMLDocUserPreference = null;
            XmlNode XMLNodeToUpdate = null;
            XmlNode XMLNodeFilterList = null;
            XmlNode XmlNodeSearchConfigCollection = null;
            XmlNode XmlNodeScreenName = null;
            XmlNode XmlNodeControl = null;
            XmlNode XmlNodePersonalization = null;
            StringBuilder StringBXML = null;
            string nodeSelectPath = null;
            string UserPersonalizationID = null;
            bool IsExist = false;
            try
            {
                StringBXML = new StringBuilder();
                if (!string.IsNullOrEmpty(FilterXML))
                {
                    ErrorXML = GetUserPersonalization(ColumnName, out UserPersonalizationXML);
                    if (ErrorXML == null)
                    {
                        XMLDocUserPreference = new XmlDocument();
                        XMLDocUserPreference.LoadXml(UserPersonalizationXML);

                        nodeSelectPath = "USERCOLLECTION/USER/USER_PERSONALIZATION/USERPERSONALIZATION/" + ColumnName.ToUpper();
                        XMLNodeToUpdate = XMLDocUserPreference.SelectSingleNode(nodeSelectPath);
                        if (XMLNodeToUpdate == null)
                        {
                            XMLNodeToUpdate = XMLDocUserPreference.CreateElement(ColumnName.ToUpper());
                            XmlNodePersonalization = XMLDocUserPreference.CreateElement("PERSONALIZATION");
                            XmlNodeSearchConfigCollection = XMLDocUserPreference.CreateElement("SEARCHCONFIGCOLLECTION");
                            XmlNodePersonalization.AppendChild(XmlNodeSearchConfigCollection);
                            XMLNodeToUpdate.AppendChild(XmlNodePersonalization);

                            XmlNodeScreenName = XMLDocUserPreference.CreateElement(ScreenName.ToUpper());
                            XmlNodeSearchConfigCollection.AppendChild(XmlNodeScreenName);

                            XmlNodeControl = XMLDocUserPreference.CreateElement("CONTROL");
                            ((XmlElement)XmlNodeControl).SetAttribute("ID", ControlID.ToUpper());
                            XmlNodeScreenName.AppendChild(XmlNodeControl);

                            XMLNodeFilterList = XMLDocUserPreference.CreateElement("FILTERLIST");
                            XmlNodeControl.AppendChild(XMLNodeFilterList);
                        }
                        else
                        {
                            // As in the list variant, an existing column element implies a
                            // USERPERSONALIZATIONID, whose text keys the facet update.
                            UserPersonalizationID = XMLDocUserPreference.SelectSingleNode("USERCOLLECTION/USER/USER_PERSONALIZATION/USERPERSONALIZATION/USERPERSONALIZATIONID").InnerText;
                            
                            XmlNodeScreenName = XMLNodeToUpdate.SelectSingleNode("PERSONALIZATION/SEARCHCONFIGCOLLECTION/*[name()=" + ToXPathLiteral(ScreenName.ToUpper()) + "]");
                            if (XmlNodeScreenName != null)
                            {
                                XmlNodeControl = XmlNodeScreenName.SelectSingleNode("CONTROL[@ID=" + ToXPathLiteral(ControlID.ToUpper()) + "]");
                                if (XmlNodeControl != null)
                                {
                                    XMLNodeFilterList = XmlNodeControl.SelectSingleNode("FILTERLIST");
                                }
                                else
                                {
                                    XmlNodeControl = XMLDocUserPreference.CreateElement("CONTROL");
                                    ((XmlElement)XmlNodeControl).SetAttribute("ID", ControlID.ToUpper());
                                    XmlNodeScreenName.AppendChild(XmlNodeControl);

                                    XMLNodeFilterList = XMLDocUserPreference.CreateElement("FILTERLIST");
                                    XmlNodeControl.AppendChild(XMLNodeFilterList);
                                }

                            }
                            else //case of existing USERPERSONALIZATION BUT not of such (SCREENNAME) node.
                            {
                                // Screen missing under an existing column: SEARCHCONFIGCOLLECTION
                                // is looked up through PERSONALIZATION; if it is absent, a new
                                // PERSONALIZATION holding a new SEARCHCONFIGCOLLECTION is
                                // appended.
                                XmlNodeSearchConfigCollection = XMLNodeToUpdate.SelectSingleNode("PERSONALIZATION/SEARCHCONFIGCOLLECTION");
                                if (XmlNodeSearchConfigCollection == null)
                                {
                                    XmlNodePersonalization = XMLDocUserPreference.CreateElement("PERSONALIZATION");
                                    XmlNodeSearchConfigCollection = XMLDocUserPreference.CreateElement("SEARCHCONFIGCOLLECTION");
                                    XmlNodePersonalization.AppendChild(XmlNodeSearchConfigCollection);
                                    XMLNodeToUpdate.AppendChild(XmlNodePersonalization);
                                }

                                XmlNodeScreenName = XMLDocUserPreference.CreateElement(ScreenName.ToUpper());
                                XmlNodeSearchConfigCollection.AppendChild(XmlNodeScreenName);

                                XmlNodeControl = XMLDocUserPreference.CreateElement("CONTROL");
                                ((XmlElement)XmlNodeControl).SetAttribute("ID", ControlID.ToUpper());
                                XmlNodeScreenName.AppendChild(XmlNodeControl);

                                XMLNodeFilterList = XMLDocUserPreference.CreateElement("FILTERLIST");
                                XmlNodeControl.AppendChild(XMLNodeFilterList);

                            }
                            IsExist = true;
                        }

                        // The whole filter list is replaced, not merged: the text GetInnerValue
                        // returns between the FILTERLIST tags of FilterXML becomes the node's
                        // inner XML. Example: <FILTERLIST><FILTER>A</FILTER></FILTERLIST> leaves
                        // exactly one FILTER A under the control.
                        XMLNodeFilterList.InnerXml = ALCommon.GetInnerValue(ref FilterXML, "<FILTERLIST>", "</FILTERLIST>");

                        OMInterFaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);
                        QMQueueObj = new OperationQueue(true);

                        // The request shape follows IsExist as in the predefined filter update;
                        // the result of Execute is returned, but the XML it hands back is not
                        // read.
                        if (IsExist)
                        {
                            StringBXML.Append("<USERPERSONALIZATION MODIFIED='TRUE'>");
                            StringBXML.AppendFormat("<USERPERSONALIZATIONID>{0}</USERPERSONALIZATIONID>", UserPersonalizationID);
                            StringBXML.Append(XMLNodeToUpdate.OuterXml);
                            StringBXML.Append("</USERPERSONALIZATION>");
                            UserPersonalizationXML = StringBXML.ToString();
                            OperObj = new Operation("FACET", "UPDATE");
                            nodeSelectPath = "INPUTXML/OPERATION/PARAM/USERPERSONALIZATION/" + ColumnName.ToUpper();
                        }
                        else
                        {

                            StringBXML.Append("<USERPERSONALIZATION>");
                            StringBXML.Append(XMLNodeToUpdate.OuterXml);
                            StringBXML.Append("</USERPERSONALIZATION>");
                            UserPersonalizationXML = string.Concat("<USER><USERID>", UserID, "</USERID><USER_PERSONALIZATION TYPE=\"RELATION\">", StringBXML.ToString(), "</USER_PERSONALIZATION></USER>");
                            OperObj = new Operation("ENTITY", "UPDATEDATA");
                            nodeSelectPath = "INPUTXML/OPERATION/PARAM/USER/USER_PERSONALIZATION/USERPERSONALIZATION/" + ColumnName.ToUpper();
                        }

                        OperObj.AddParameter("INPUTXML", UserPersonalizationXML);
                        QMQueueObj.AddOperation(OperObj);

                        OperationXML = QMQueueObj.Xml;
                        ErrorXML = OMInterFaceObj.Execute(ref OperationXML);
                    }
                }
                return ErrorXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads back what UpdateUserPersonalizationForControl saved. The out parameter gets the
        /// control's FILTERLIST element, or null when the screen name is null, ControlID is empty,
        /// or the screen or control is not found.
        /// </summary>
        public string GetUserPersonalizationForControl(string ScreenName, string ControlID, string ColumnName, out string UserPersonalizationXML)
        {
            XPathDocument XPathDocumentUserPersonalization = null;
            System.IO.StringReader StringReaderObj = null;
            XPathNavigator XPathNavigatorScreenName = null;
            XPathNavigator XPathNavigatorControl = null;
            XPathNavigator XPathNavigatorObj = null;
            try
            {
                // The read starts from the same raw column fetch the updates use.
                ErrorXML = GetUserPersonalization(ColumnName, out UserPersonalizationXML);//get User Personalization
                if (ErrorXML == null)
                {
                    StringReaderObj = new System.IO.StringReader(UserPersonalizationXML);
                    XPathDocumentUserPersonalization = new XPathDocument(StringReaderObj);
                    XPathNavigatorObj = XPathDocumentUserPersonalization.CreateNavigator();
                            if (ScreenName != null)
                            {
                                // The screen is found with the descendant axis over the whole
                                // fetched document, not only under SEARCHCONFIGCOLLECTION, so the
                                // first element anywhere with that uppercased name is used.
                                XPathNavigatorScreenName = XPathNavigatorObj.SelectSingleNode("descendant::*[name()=" + ToXPathLiteral(ScreenName.ToUpper()) + "]");
                                if (XPathNavigatorScreenName != null)
                                {
                                    if (!string.IsNullOrEmpty(ControlID))
                                    {
                                        // Control IDs are uppercased to match the form in which
                                        // they are stored.
                                        XPathNavigatorControl = XPathNavigatorScreenName.SelectSingleNode("descendant::CONTROL[@ID=" + ToXPathLiteral(ControlID.ToUpper()) + "]");
                                        if (XPathNavigatorControl != null)
                                        {
                                            XPathNavigator FilterList = XPathNavigatorControl.SelectSingleNode("FILTERLIST");
                                            if (FilterList != null)
                                                UserPersonalizationXML = FilterList.OuterXml;
                                        }
                                        else
                                            UserPersonalizationXML = null;
                                    }
                                    else
                                        UserPersonalizationXML = null;
                                }
                                else
                                    UserPersonalizationXML = null;
                            }
                            else
                                UserPersonalizationXML = null;
                }
                return ErrorXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This Methods Get the User Personalization for a Given Screen, Listname and ColumnName.
        /// UserPersonalizationXML contains only predefined filter xml.
        /// </summary>
        /// <param name="ScreenName"></param>
        /// <param name="ListName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="UserPersonalizationXML"></param>
        /// <returns></returns>
        public string GetUserPersonalization(string ScreenName, string ListName, string ColumnName, out string UserPersonalizationXML)
        {

            string SearchXMLForGetUserPersonalization = null;
            XPathDocument XPathDocumentUserPersonalization = null;
            System.IO.StringReader StringReaderObj = null;
            XPathNavigator XPathNavigatorListName = null;
            XPathNavigator XPathNavigatorObj = null;
            try
            {
                UserPersonalizationXML = null;
                // GET XML FOR SEARCH (To get UserPersonalization).
                SearchXMLForGetUserPersonalization = GetSearchXMLForUserPersonalization(ColumnName);
                // Process Data 
                OMInterFaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                // The fetch is done here directly rather than through the single-column overload;
                // the result is the raw document for the column.
                ErrorXML = OMInterFaceObj.GetHierarchialData(SearchXMLForGetUserPersonalization, ref UserPersonalizationXML);
                if (ErrorXML == null)
                {
                    StringReaderObj = new System.IO.StringReader(UserPersonalizationXML);
                    XPathDocumentUserPersonalization = new XPathDocument(StringReaderObj);
                    XPathNavigatorObj = XPathDocumentUserPersonalization.CreateNavigator();
                    // Navigation: the element named by uppercased ScreenName anywhere, then the
                    // LIST with that exact Name, then its PREDEFINEDFILTER marked IsCurrent='Yes'.
                    // The output is that filter's inner XML, the same content the predefined
                    // filter update stored, so a save followed by this read gives back the saved
                    // fragment.
                    if (ScreenName != null)
                    {
                        XPathNavigatorObj = XPathNavigatorObj.SelectSingleNode("descendant::*[name()=" + ToXPathLiteral(ScreenName.ToUpper()) + "]");
                        if (XPathNavigatorObj != null)
                        {
                            if (!string.IsNullOrEmpty(ListName))
                            {
                                XPathNavigatorListName = XPathNavigatorObj.SelectSingleNode("descendant::LIST[@Name=" + ToXPathLiteral(ListName) + "]");
                                if (XPathNavigatorListName != null)
                                {
                                    XPathNavigator XPathNavigatorListPrefilterCurrent = XPathNavigatorListName.SelectSingleNode("PREDEFINEDFILTERS/PREDEFINEDFILTER[@IsCurrent='Yes']");
                                    if(XPathNavigatorListPrefilterCurrent != null)
                                        UserPersonalizationXML = XPathNavigatorListPrefilterCurrent.InnerXml;
                                }
                                else
                                    UserPersonalizationXML = null;
                            }
                            else
                                UserPersonalizationXML = null;
                        }
                        else
                            UserPersonalizationXML = null;
                    }
                    else
                        UserPersonalizationXML = null;
                }
                return ErrorXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// This Methods Get the User Personalization for a Given Screen and ColumnName.
        /// </summary>
        /// <param name="ScreenName"></param>
        /// <param name="ColumnName"></param>
        /// <param name="UserPersonalizationXML"></param>
        /// <returns></returns>
        public string GetUserPersonalization(string ColumnName, string ScreenName, out string UserPersonalizationXML)
        {

            string SearchXMLForGetUserPersonalization = null;
            XPathDocument XPathDocumentUserPersonalization = null;
            System.IO.StringReader StringReaderObj = null;
            XPathNavigator XPathNavigatorScreenName = null;
            XPathNavigator XPathNavigatorObj = null;
            try
            {
                UserPersonalizationXML = null;
                // GET XML FOR SEARCH (To get UserPersonalization).
                SearchXMLForGetUserPersonalization = GetSearchXMLForUserPersonalization(ColumnName);
                // Process Data 
                OMInterFaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                ErrorXML = OMInterFaceObj.GetHierarchialData(SearchXMLForGetUserPersonalization, ref UserPersonalizationXML);
                if (ErrorXML == null)
                {
                    StringReaderObj = new System.IO.StringReader(UserPersonalizationXML);
                    XPathDocumentUserPersonalization = new XPathDocument(StringReaderObj);
                    XPathNavigatorObj = XPathDocumentUserPersonalization.CreateNavigator();
                    // Parameter order is ColumnName first here, unlike the list overload. With a
                    // null ScreenName the output stays the full fetched document. Otherwise it
                    // becomes null, unless the column element has a SCREENCONFIGCOLLECTION child
                    // named exactly ScreenName; then it is that screen element's outer XML.
                    if (ScreenName != null)
                    {
                        UserPersonalizationXML = null;
                        XPathNavigatorObj = XPathNavigatorObj.SelectSingleNode("USERCOLLECTION/USER/USER_PERSONALIZATION/USERPERSONALIZATION/" + ColumnName.ToUpper());
                        if (XPathNavigatorObj != null)
                        {
                            // The screen name is not uppercased here, matching how the
                            // ColumnName/ScreenName update stores it, so case must agree with what
                            // was saved.
                            XPathNavigatorScreenName = XPathNavigatorObj.SelectSingleNode("descendant::SCREENCONFIGCOLLECTION/*[name()=" + ToXPathLiteral(ScreenName) + "]");
                            if (XPathNavigatorScreenName != null)
                                UserPersonalizationXML = XPathNavigatorScreenName.OuterXml;
                        }
                    }
                }
                return ErrorXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Base fetch used by the updates and the control read. It builds the search for this
        /// column and hands back whatever GetHierarchialData writes into the out parameter, with
        /// that call's error XML as the result.
        /// </summary>
        public string GetUserPersonalization(string ColumnName, out string UserPersonalizationXML)
        {

            string SearchXMLForGetUserPersonalization = null;
            try
            {
                UserPersonalizationXML = null;
                // GET XML FOR SEARCH (To get UserPersonalization).
                SearchXMLForGetUserPersonalization = GetSearchXMLForUserPersonalization(ColumnName);
                // Process Data 
                OMInterFaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);
                ErrorXML = OMInterFaceObj.GetHierarchialData(SearchXMLForGetUserPersonalization, ref UserPersonalizationXML);
                return ErrorXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Merges one settings fragment into a screen under SCREENCONFIGCOLLECTION for the column
        /// and saves it. Nothing happens when the fetch fails or returns an empty document. There
        /// is no catch here, so parse errors in the stored or supplied XML reach the caller as
        /// exceptions.
        /// </summary>
        public string UpdateUserPersonalization(string ColumnName, string ScreenName, ref string UpdatePersonlizationXML)
        {
            string GetPersonlizationXML = null, UserPersonalizationID=null;
            XmlDocument UPXML = null;
            XmlDocument UpdateXML = null;
            XmlNode XmlNodeColumnName = null;
            XmlNode XmlNodeScreenName = null;
            XmlNode XmlNode_SearchConfigCollection=null;
            XmlNode XmlNodePersonalization = null;
            bool IsExist = false;
            StringBuilder StringBXML = null;

            StringBXML = new StringBuilder(100);

            ErrorXML = GetUserPersonalization(ColumnName, out GetPersonlizationXML);
            if (!string.IsNullOrEmpty(GetPersonlizationXML) && ErrorXML == null)
            {

                UPXML = new XmlDocument();
                UPXML.LoadXml(GetPersonlizationXML);

                // Existence is decided by the USERPERSONALIZATION row element, not the column. If
                // the row exists, its ID is read (and must be present) and the save is a facet
                // update, even when the column element is created below.
                XmlNodeColumnName = UPXML.SelectSingleNode("USERCOLLECTION/USER/USER_PERSONALIZATION/USERPERSONALIZATION");
                if (XmlNodeColumnName != null)
                {
                    IsExist = true;
                    UserPersonalizationID = UPXML.SelectSingleNode("USERCOLLECTION/USER/USER_PERSONALIZATION/USERPERSONALIZATION/USERPERSONALIZATIONID").InnerText;
                }
                else
                {
                    XmlNodeColumnName = UPXML.CreateElement("USERPERSONALIZATION");
                }

                // Three cases for the column element: missing, so it is created with an empty
                // PERSONALIZATION/SCREENCONFIGCOLLECTION skeleton; present but empty, so it gets
                // that skeleton; present with content, so missing children are added. Afterwards
                // PERSONALIZATION/SCREENCONFIGCOLLECTION exists, which the screen append below
                // depends on.
                XmlNodePersonalization = XmlNodeColumnName.SelectSingleNode(ColumnName.ToUpper());
                if (XmlNodePersonalization == null)
                {
                    XmlNodePersonalization = UPXML.CreateElement(ColumnName.ToUpper());
                    XmlNodeColumnName.AppendChild(XmlNodePersonalization);
                    XmlNodePersonalization.InnerXml = "<PERSONALIZATION><SCREENCONFIGCOLLECTION></SCREENCONFIGCOLLECTION></PERSONALIZATION>";
                }
                else if (string.IsNullOrEmpty(XmlNodePersonalization.InnerXml))
                {
                    XmlNodePersonalization.InnerXml = "<PERSONALIZATION><SCREENCONFIGCOLLECTION></SCREENCONFIGCOLLECTION></PERSONALIZATION>";
                }
                else
                {
                    XmlNode XmlNodePersonalizationChild = XmlNodePersonalization.SelectSingleNode("PERSONALIZATION");
                    if (XmlNodePersonalizationChild == null)
                    {
                        XmlNodePersonalizationChild = UPXML.CreateElement("PERSONALIZATION");
                        XmlNodePersonalization.AppendChild(XmlNodePersonalizationChild);
                    }
                    XmlNode_SearchConfigCollection = XmlNodePersonalizationChild.SelectSingleNode("SCREENCONFIGCOLLECTION");
                    if (XmlNode_SearchConfigCollection == null)
                    {
                        XmlNode_SearchConfigCollection = UPXML.CreateElement("SCREENCONFIGCOLLECTION");
                        XmlNodePersonalizationChild.AppendChild(XmlNode_SearchConfigCollection);
                    }
                }


                // Screen element names are used exactly as given, not uppercased, and must be
                // valid XML names.
                XmlNodeScreenName = XmlNodePersonalization.SelectSingleNode("PERSONALIZATION/SCREENCONFIGCOLLECTION/*[name()=" + ToXPathLiteral(ScreenName) + "]");
                if (XmlNodeScreenName == null)
                {
                    XmlNodeScreenName = UPXML.CreateElement(ScreenName);
                    XmlNodePersonalization.SelectSingleNode("PERSONALIZATION/SCREENCONFIGCOLLECTION").AppendChild(XmlNodeScreenName);
                }

                // The update's root element name selects which child of the screen to replace.
                // Example: with <GRID><COL>A</COL></GRID>, an existing GRID under the screen gets
                // inner XML <COL>A</COL>; if there is none, the whole GRID element is appended
                // after the screen's current children.
                UpdateXML = new XmlDocument();
                UpdateXML.LoadXml(UpdatePersonlizationXML);
                XmlNode xnode = XmlNodeScreenName.SelectSingleNode(UpdateXML.DocumentElement.Name);
                if (xnode != null)
                {
                    xnode.InnerXml = UpdateXML.DocumentElement.InnerXml;
                }
                else
                {
                    // Setting InnerXml with += reserializes the existing children and reparses
                    // them together with the new string.
                    XmlNodeScreenName.InnerXml += UpdatePersonlizationXML;
                }

                OMInterFaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);
                QMQueueObj = new OperationQueue(true);

                // The request shape follows IsExist as in the other updates; the ref parameter is
                // left unchanged.
                if (IsExist)
                {
                    StringBXML.Append("<USERPERSONALIZATION MODIFIED='TRUE'>");
                    StringBXML.AppendFormat("<USERPERSONALIZATIONID>{0}</USERPERSONALIZATIONID>", UserPersonalizationID);
                    StringBXML.Append(XmlNodePersonalization.OuterXml);
                    StringBXML.Append("</USERPERSONALIZATION>");
                    GetPersonlizationXML = StringBXML.ToString();
                    OperObj = new Operation("FACET", "UPDATE");

                }
                else
                {
                    StringBXML.Append("<USERPERSONALIZATION>");
                    StringBXML.Append(XmlNodePersonalization.OuterXml);
                    StringBXML.Append("</USERPERSONALIZATION>");
                    GetPersonlizationXML = string.Concat("<USER><USERID>", UserID, "</USERID><USER_PERSONALIZATION TYPE=\"RELATION\">",StringBXML.ToString(),"</USER_PERSONALIZATION></USER>");
                    OperObj = new Operation("ENTITY", "UPDATEDATA");
                }

                OperObj.AddParameter("INPUTXML", GetPersonlizationXML);
                QMQueueObj.AddOperation(OperObj);

                OperationXML = QMQueueObj.Xml;
                ErrorXML = OMInterFaceObj.Execute(ref OperationXML);

            }
            return ErrorXML;
        }

        /// <summary>
        /// Builds the hierarchical search: target the USER entity and select USERID. Through the
        /// USER_PERSONALIZATION relationship it selects the field named by Column, under the same
        /// alias, filtered to USERID equal to this engine's UserID. Column is placed into the XML
        /// unescaped, so it must be a plain field name.
        /// </summary>
        private string GetSearchXMLForUserPersonalization(string Column)
        {
            StringBuilder SearchXML = null;
            try
            {
                SearchXML = new StringBuilder();
                SearchXML.AppendFormat(@"<SEARCH>
	                                            <TARGETOBJECT>USER</TARGETOBJECT>
	                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
	                                            <TARGETENTITY>
		                                            <SELECTLIST>
			                                            <EXPRESSION>
				                                            <FIELDNAME>USERID</FIELDNAME>
				                                            <ALIAS>USERID</ALIAS>
			                                            </EXPRESSION>
		                                            </SELECTLIST>
		                                            <RELATIONSHIP NAME='USER_PERSONALIZATION'>
			                                            <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>{0}</FIELDNAME>
					                                            <ALIAS>{0}</ALIAS>
				                                            </EXPRESSION>
			                                            </SELECTLIST>
		                                            </RELATIONSHIP>
		                                            <FILTERLIST>
			                                            <FILTER>
				                                            <EXPRESSION>USERID</EXPRESSION>
				                                            <OPERATOR>EQUALTO</OPERATOR>
				                                            <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
				                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                            </FILTER>
		                                            </FILTERLIST>
	                                            </TARGETENTITY>
                                            </SEARCH>", 
                                             Column, UserID);

                return SearchXML.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Turns a value into an XPath string literal for every name and ID placed in a query. Null
        /// becomes ''. Without an apostrophe the value is wrapped in single quotes (AB gives 'AB').
        /// With an apostrophe but no double quote, double quotes are used (O'K gives "O'K"). With
        /// both, it is split at each apostrophe into concat parts, so a'b"c gives
        /// concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            value = value ?? string.Empty;
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

    }
}
