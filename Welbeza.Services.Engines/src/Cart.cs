using System;
using Welbeza.Framework;


namespace Welbeza.Services.Engines
{
    /// <summary>
    /// Public methods report failure through the returned string rather than by throwing; only
    /// getRelationshipByName rethrows, and CopyToCart catches that.
    /// </summary>
    public class Cart : ALBaseEngine 
    {
        /// <summary>
        /// Rebuilt at the start of ClearFromCart and CopyToCart, so each call sends only its own
        /// operations.
        /// </summary>
        private OperationQueue QMQueueObj;
        private Operation OperObj;
        /// <summary>
        /// Replaced inside getRelationshipByName, so during CopyToCart the Execute call at the end
        /// runs on the instance created by the helper's last call, built with the same user,
        /// language and tenant.
        /// </summary>
        private OMInterface OMIObj;
        /// <summary>
        /// Holds the last error string returned by a search, read or execute call; null (or empty,
        /// for GetHierarchialData) means that step succeeded.
        /// </summary>
        private string ErrorXML;
        private string OperationXML;

        private SearchHelper SearchObj;
        /// <summary>
        /// Created once in the constructor and not cleared anywhere in this class, so errors
        /// appended by one call stay in ErrorCollectionXML for later calls on the same instance.
        /// </summary>
        private ALEngineError ALEngineErrorObj;
       

        public Cart(UInt64 UserID, string Language,string TenantName)
            : base(UserID, Language,TenantName) { ALEngineErrorObj = new ALEngineError(); }

        /// <summary>
        /// Looks up the user's cart ID, then queues one disassociation per listed item, or one
        /// "remove all" per empty relationship element, and executes the batch. Example: for
        /// &lt;R&gt;&lt;A&gt;&lt;X&gt;&lt;ID&gt;7&lt;/ID&gt;&lt;/X&gt;&lt;/A&gt;&lt;B/&gt;&lt;/R&gt;
        /// it queues DISASSOCIATEINSTANCEEX for ID 7 under relationship A, and
        /// DISASSOCIATEALLINSTANCESEX for relationship B.
        /// </summary>
        public string ClearFromCart(string CartContentXML)
        {
            string strResult = null;
            System.Xml.XmlDocument cartContentXMLDoc = null;
            string CartID = null;
            System.Xml.XmlNode CartNode = null;
            System.Xml.XmlNode cartContentNode = null;
            string xmlCartReadData = null;
            System.Xml.XmlDocument xmlCartDataDoc = null;
            System.Xml.XmlNodeList cartChildNodeList = null;
            
            try
            {        
                QMQueueObj = new OperationQueue(true);                        
                
                // The search is restricted to carts linked to the current user through
                // CART.USER_CART, and only CARTID is requested.
                SearchObj = null;
                SearchObj = new SearchHelper(UserID, Language, TenantName);
                SearchObj.Init("CART", "ENTITY");
                SearchObj.AddFilter("USERID", "EQUALTO", UserID.ToString(), false, "CART.USER_CART");
                SearchObj.SearchAllFacets = false;
                SearchObj.SortColumnName = "CARTID";
                SearchObj.SortOrder = "ASC";
                // With ascending sort and a result size of 1, a user with several carts gets the
                // one with the lowest CARTID.
                SearchObj.MaxResultSize = 1;
                SearchObj.AddFields("CARTID", "CART");

                xmlCartReadData = null;
                ErrorXML = SearchObj.DoSearch(ref xmlCartReadData);
                // A failed search stops the method before any operation is queued or executed.
                if (ErrorXML != null)
                {                  
                    ALEngineErrorObj.AppendError("ENGINECOMMON_CART_CARTREADFAILED", this.GetType().ToString(), "ClearFromCart", null, ErrorXML);
                    strResult = ALEngineErrorObj.ErrorCollectionXML;
                    goto Result;
                }

                xmlCartDataDoc = new System.Xml.XmlDocument();
                xmlCartDataDoc.LoadXml(xmlCartReadData);

                // The result must have the shape CARTCOLLECTION/CART/CARTID; if that node is
                // missing, the user has no cart and the method returns an error without reading
                // CartContentXML.
                CartNode = xmlCartDataDoc.SelectSingleNode("CARTCOLLECTION/CART/CARTID");
                if (CartNode != null)
                {
                    CartID = CartNode.InnerText;
                }
                else
                {
                    ALEngineErrorObj.AppendError("ENGINECOMMON_CART_CARTFORUSERDOESNOTEXISTS", this.GetType().ToString(), "ClearFromCart", null, null);
                    strResult = ALEngineErrorObj.ErrorCollectionXML;
                    goto Result;
                }

                cartContentXMLDoc = new System.Xml.XmlDocument();
                // Malformed input XML throws here, and the catch block turns it into an error
                // result.
                cartContentXMLDoc.LoadXml(CartContentXML);
                cartContentNode = cartContentXMLDoc.DocumentElement;

                foreach (System.Xml.XmlNode XNode in cartContentNode.ChildNodes)
                {
                    if (XNode.HasChildNodes == true)
                    {
                        cartChildNodeList = XNode.SelectNodes("*/*");
                        foreach (System.Xml.XmlNode childNode in cartChildNodeList)
                        {
                            // The cart is the container and the item ID is the contained instance.
                            // The child element's name is passed as the relationship name exactly
                            // as written, without case change.
                            OperObj = new Operation("RELATION", "DISASSOCIATEINSTANCEEX");
                            OperObj.AddParameter("CONTAINERID", CartID);
                            OperObj.AddParameter("CONTAINSID", childNode.InnerText);
                            OperObj.AddParameter("RELATIONSHIPNAME", XNode.Name);
                            QMQueueObj.AddOperation(OperObj);
                        }
                    }
                    else
                    {
                        // An empty relationship element clears every instance of that relationship
                        // where the cart is on the container side (ISCONTAINER true, ISCONTAINS
                        // false).
                        OperObj = new Operation("RELATION", "DISASSOCIATEALLINSTANCESEX");
                        OperObj.AddParameter("OBJECTID",CartID);
                        OperObj.AddParameter("OBJECTTYPE", "ENTITY");
                        OperObj.AddParameter("RELATIONSHIPNAME", XNode.Name);
                        OperObj.AddParameter("ISCONTAINER", "true");
                        OperObj.AddParameter("ISCONTAINS", "false");
                        QMQueueObj.AddOperation(OperObj);
                    }
                }
                OperationXML = QMQueueObj.Xml;
            
                OMIObj = new OMInterface(UserID, Language,TenantName);
                // All queued operations go in one Execute call; OperationXML is passed by
                // reference, so the call may replace its contents.
                ErrorXML = OMIObj.Execute(ref OperationXML);
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("ENGINECOMMON_CART_CLEARFORMCARTFAILED", this.GetType().ToString(), "ClearFromCart", null, ErrorXML);
                    strResult = ALEngineErrorObj.ErrorCollectionXML;
                    goto Result;
                }                
            }
            catch (System.Exception ex)
            {
                // The exception XML is built only so it can be logged for the tenant; the value
                // returned is the collected error XML, which now includes this exception.
                ALEngineErrorObj.AppendError("ENGINECOMMON_CART_CLEARFORMCARTFAILED", this.GetType().ToString(), "ClearFromCart", ex, null);
                strResult = ALEngineError.PrepareExceptionXML(ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, strResult);
                strResult = ALEngineErrorObj.ErrorCollectionXML;
                goto Result;
            }
            // Reached only when no step jumped to Result; a success returns null, and callers
            // treat a non-null result as an error.
            return null;
        Result:
            return strResult;
        }       

        /// <summary>
        /// Adds the input items to a cart. The cart ID is taken from the root's CARTID attribute or
        /// found through the user, and a new cart is created if none exists. Unless
        /// CheckForDuplicateContentInCart disables it, items already in the cart are dropped from
        /// the input first. One ASSOCIATEINSTANCE per remaining item is then queued, and the batch
        /// is executed.
        /// </summary>
        public string CopyToCart(string CartContentXML)
        {
            string strResult = null;
            System.Xml.XmlDocument cartContentXMLDoc = null;
            UInt64 CartID = 0;
            System.Xml.XmlNode CartNode = null;
            System.Xml.XmlNode cartContentNode = null;
            string xmlCartReadData = null;
            System.Xml.XmlDocument xmlCartDataDoc = null;
            System.Xml.XmlDocument xmlRelationshipDoc = null;
            System.Xml.XmlNodeList cartChildNodeList = null;
            UserGroup userGrpObj = null;
            System.Xml.XmlNode cartDataNode = null;
            Boolean isCartIDEmpty = false;
            string xmlUserData = null;
            System.Xml.XmlDocument xmlUserDataDoc = null;
            System.Xml.XmlNode loginNameNode = null;
            System.Xml.XmlNode childXNode = null;
            System.Xml.XmlNode cartIDChildNode = null;
            System.Xml.XmlDocument assemblyXMLDoc = null;
            System.Xml.XmlNode assemblyNode = null;
            System.Xml.XmlNode assemblyIDNode = null;
            System.Xml.XmlNode containerTypeIDNode = null;
            System.Xml.XmlNode containsTypeIDNode = null;
            System.Xml.XmlNode relationshipTypeIDNode = null;
            System.Xml.XmlNode relationshipTypeNode = null;
            System.Xml.XmlNode typeNode = null;
            System.Xml.XmlNode containsIDNode = null;
            System.Xml.XmlNode containerIDNode = null;
            string strRelationshipXML = null;
            System.Xml.XmlNode rootNode = null;
            UInt64 AssemblyID = 0;
            System.Xml.XmlNodeList assemblyChildNodeList = null;
            System.Text.StringBuilder sbGetRelatedData = null;
            System.Xml.XmlNode childNode = null;
            System.Xml.XmlNode childIDNode = null;
            System.Text.StringBuilder duplicateChildIDXPath = null;
            string duplicateChildID = null;
            string strCheckForDuplicateContentInCart = null;
            string CartContentID = null;
            System.Xml.XmlNodeList cartContChildNodeList = null;
            System.Xml.XmlNode contentNode = null;
            try
            {
                QMQueueObj = new OperationQueue(true);
                userGrpObj = new UserGroup(UserID, Language,TenantName);
                sbGetRelatedData = new System.Text.StringBuilder(1000);
                OMIObj = new OMInterface(UserID, Language,TenantName);
                duplicateChildIDXPath = new System.Text.StringBuilder(200);

                cartContentXMLDoc = new System.Xml.XmlDocument();
                cartContentXMLDoc.LoadXml(CartContentXML);
                cartContentNode = cartContentXMLDoc.DocumentElement;
                // GetAttribute returns an empty string when the attribute is absent, so a missing
                // CARTID means "find the cart through the user".
                CartContentID = cartContentXMLDoc.DocumentElement.GetAttribute("CARTID", "");

                strCheckForDuplicateContentInCart = cartContentXMLDoc.DocumentElement.GetAttribute("CheckForDuplicateContentInCart", "");
                // A missing or empty attribute means the duplicate check is on; any value other
                // than a case-insensitive "true" turns it off.
                if (String.IsNullOrEmpty(strCheckForDuplicateContentInCart))
                {
                    strCheckForDuplicateContentInCart = "true";
                }

                // The search runs unless a cart ID is given and the duplicate check is off.
                // Example: CARTID="42" with CheckForDuplicateContentInCart="false" skips to the
                // conversion in the else branch, so cart 42 is used with no lookup and no
                // duplicate removal.
                if (String.IsNullOrEmpty(CartContentID) || ((!String.IsNullOrEmpty(CartContentID)) && (String.Compare(strCheckForDuplicateContentInCart, "true", true)==0)))
                {
                    // Starts the raw SEARCH request for the CART entity, with authorization turned
                    // off. The filter list and the optional RELATIONSHIP blocks are appended
                    // below, and the TARGETENTITY and SEARCH elements are closed at the end.
                    sbGetRelatedData.AppendFormat(@"<SEARCH>
                                                    <SESSIONINFO TenantName='{0}' Language='{1}' UserID='{2}' SessionID='{3}'/>
                                                    <TARGETOBJECT>CART</TARGETOBJECT>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETENTITY>
                                                        <FILTERLIST>", TenantName, Language, UserID, SessionID);
                    if (!String.IsNullOrEmpty(CartContentID))
                    {
                        // The caller's cart ID is escaped with SecurityElement.Escape so that XML
                        // special characters cannot break the request.
                        sbGetRelatedData.AppendFormat(@"<FILTER>
                                                                <FILTERID>1</FILTERID>
                                                                <EXPRESSION>CARTID</EXPRESSION>
                                                                <OPERATOR>EQUALTO</OPERATOR>
                                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                                  
                                                            </FILTER>", System.Security.SecurityElement.Escape(CartContentID));
                    }
                    else
                    {
                        // Without an explicit ID, the cart is found through the USER_CART
                        // relationship to the current user.
                        sbGetRelatedData.AppendFormat(@"<FILTER>
                                                                <FILTERID>2</FILTERID>
				                                                <EXPRESSION>USERID</EXPRESSION>
				                                                <OPERATOR>EQUALTO</OPERATOR>
				                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                <RELATIONSHIPNAME>USER_CART</RELATIONSHIPNAME>
			                                                </FILTER>", UserID);
                    }

                    sbGetRelatedData.AppendFormat(@"</FILTERLIST>");

                    // The RELATIONSHIP blocks are added only when the duplicate check is on, so
                    // otherwise the search returns just the cart row.
                    if (String.Compare(strCheckForDuplicateContentInCart, "true", true) == 0)
                    {
                        foreach (System.Xml.XmlNode childCartContentNode in cartContentNode.ChildNodes)
                        {
                            // The builder is reused, so it is emptied for each relationship
                            // element before that element's ID list is collected.
                            duplicateChildIDXPath.Remove(0, duplicateChildIDXPath.Length);
                            // The first grandchild decides whether this relationship is searched
                            // at all and supplies the field name used for every ID under it.
                            childIDNode = childCartContentNode.SelectSingleNode("*/*");
                            duplicateChildID = "";
                            if (childIDNode != null)
                            {
                                cartContChildNodeList = childCartContentNode.SelectNodes("*/*");
                                foreach (System.Xml.XmlNode node in cartContChildNodeList)
                                {
                                    // duplicateChildID starts empty and becomes a comma after the
                                    // first ID, giving a comma-separated list. Example: IDs 7 and
                                    // 9 give "7,9", which becomes "(7,9)" in the IN filter.
                                    duplicateChildIDXPath.AppendFormat("{0}{1}", duplicateChildID, System.Security.SecurityElement.Escape(node.InnerText));
                                    duplicateChildID = ",";
                                }

                                // The relationship name is upper-cased in the request, and the ID
                                // field is both selected and aliased under its own name.
                                sbGetRelatedData.AppendFormat(@"<RELATIONSHIP NAME='{0}'>
                                                              <SELECTLIST>
                                                                 <EXPRESSION>
                                                                     <FIELDNAME>{1}</FIELDNAME>
                                                                     <ALIAS>{1}</ALIAS>
                                                                 </EXPRESSION>
                                                              </SELECTLIST>", childCartContentNode.Name.ToUpper(), childIDNode.LocalName);

                                sbGetRelatedData.AppendFormat(@"<FILTERLIST>
                                                                <FILTER>
                                                                    <FILTERID>1</FILTERID>
                                                                    <EXPRESSION>{0}</EXPRESSION>
                                                                    <OPERATOR>IN</OPERATOR>
                                                                    <EXPRESSIONVALUE>({1})</EXPRESSIONVALUE>
                                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                                 
                                                                </FILTER>
                                                            </FILTERLIST>", childIDNode.LocalName, duplicateChildIDXPath.ToString());
                                sbGetRelatedData.Append("</RELATIONSHIP>");
                            }
                        }
                    }
                    sbGetRelatedData.Append(@"</TARGETENTITY>
                                        </SEARCH>");

                    // The request asks only for stored items whose IDs appear in the input, so the
                    // response lists the candidates for duplicates.
                    ErrorXML = OMIObj.GetHierarchialData(sbGetRelatedData.ToString(), ref xmlCartReadData);

                    // Here an empty error string also counts as success, not only null.
                    if (!String.IsNullOrEmpty(ErrorXML))
                    {
                        ALEngineErrorObj.AppendError("ENGINECOMMON_CART_CARTCONTENTREADFAILED", this.GetType().ToString(), "CopyToCart", null, ErrorXML);
                        strResult = ALEngineErrorObj.ErrorCollectionXML;
                        goto Result;
                    }
                    xmlCartDataDoc = new System.Xml.XmlDocument();
                    xmlCartDataDoc.LoadXml(xmlCartReadData);

                    CartNode = xmlCartDataDoc.SelectSingleNode("CARTCOLLECTION/CART/CARTID");
                    if (CartNode != null)
                    {
                        // A non-numeric CARTID in the response throws, and the catch block turns
                        // that into an error result.
                        CartID = System.Convert.ToUInt64(CartNode.InnerText);

                    }
                    else
                    {
                        // No cart was found, so a new one is built. Its name comes from the user's
                        // LOGINNAME; if the user XML has no USER node, this throws and is handled
                        // by the catch block.
                        userGrpObj.GetUser(UserID, null, null, out xmlUserData);
                        xmlUserDataDoc = new System.Xml.XmlDocument();
                        xmlUserDataDoc.LoadXml(xmlUserData);
                        loginNameNode = xmlUserDataDoc.SelectSingleNode("USERCOLLECTION/USER");

                        // These elements belong to xmlCartDataDoc but are never attached to it;
                        // only their OuterXml is passed to the operation.
                        cartDataNode = xmlCartDataDoc.CreateElement("CART");

                        CartNode = xmlCartDataDoc.CreateElement("CARTID");
                        // The new cart ID is taken here so the association operations queued later
                        // can refer to it. The CREATEDATA operation is queued ahead of them in the
                        // same batch.
                        UniqueID.Read(ref CartID);
                        CartNode.InnerText = CartID.ToString();
                        cartDataNode.AppendChild(CartNode);

                        childXNode = xmlCartDataDoc.CreateElement("CARTNAME");
                        childXNode.InnerText = loginNameNode.SelectSingleNode("LOGINNAME").InnerText;
                        cartDataNode.AppendChild(childXNode);

                        // The USER_CART element links the new cart to the current user; its
                        // attributes mark it as a relation whose text is the parent ID.
                        cartIDChildNode = xmlCartDataDoc.CreateElement("USER_CART");
                        ((System.Xml.XmlElement)cartIDChildNode).SetAttribute("TYPE", "RELATION");
                        ((System.Xml.XmlElement)cartIDChildNode).SetAttribute("PARENTID", "TRUE");
                        cartIDChildNode.InnerText = UserID.ToString();
                        cartDataNode.AppendChild(cartIDChildNode);
                        OperObj = new Operation("ENTITY", "CREATEDATA");
                        OperObj.AddParameter("INPUTXML", cartDataNode.OuterXml);
                        QMQueueObj.AddOperation(OperObj);
                    }

                    // When the cart was just created, the search found no CART content, so every
                    // lookup below returns null and nothing is removed.
                    if (!String.IsNullOrEmpty(CartID.ToString()) && String.Compare(strCheckForDuplicateContentInCart, "true", true) == 0)
                    {
                        foreach (System.Xml.XmlNode childCartContentNode in cartContentNode.ChildNodes)
                        {
                            // The input element's name is used as written to find the matching
                            // relationship in the search result.
                            contentNode = xmlCartDataDoc.SelectSingleNode("CARTCOLLECTION/CART/" + childCartContentNode.Name);
                            if (contentNode != null)
                            {
                                assemblyChildNodeList = contentNode.SelectNodes("*/*");
                                //delete list items that already exist in db
                                foreach (System.Xml.XmlNode node in assemblyChildNodeList)
                                {
                                    duplicateChildID = node.InnerText;
                                    // The stored ID is placed inside single quotes in the XPath to
                                    // find an input grandchild with the same text. Its parent
                                    // wrapper is then removed, so that item is not associated
                                    // again. Example: stored 7 with input 7 and 9 leaves only 9.
                                    // If the same ID appears twice in the input, only the first
                                    // copy is removed.
                                    childNode = childCartContentNode.SelectSingleNode("*/*[text()='" + duplicateChildID + "']");
                                    if (childNode != null)
                                    {
                                        childNode = childNode.ParentNode;
                                        childCartContentNode.RemoveChild(childNode);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With a caller-supplied ID and the check off, the ID is trusted as given; a
                    // non-numeric value throws and becomes an error result.
                    CartID = System.Convert.ToUInt64(CartContentID);
                }

                // One ASSEMBLY template is built and rewritten for every item. OuterXml is copied
                // as a string when each operation is queued, so later rewrites do not change
                // operations already in the queue.
                xmlRelationshipDoc = new System.Xml.XmlDocument();
                assemblyNode = xmlRelationshipDoc.CreateElement("ASSEMBLY");
                assemblyIDNode = xmlRelationshipDoc.CreateElement("ASSEMBLYID");
                assemblyNode.AppendChild(assemblyIDNode);

                containerTypeIDNode = xmlRelationshipDoc.CreateElement("CONTAINERTYPEID");
                assemblyNode.AppendChild(containerTypeIDNode);

                containsTypeIDNode = xmlRelationshipDoc.CreateElement("CONTAINSTYPEID");
                assemblyNode.AppendChild(containsTypeIDNode);

                relationshipTypeIDNode = xmlRelationshipDoc.CreateElement("RELATIONSHIPTYPEID");
                assemblyNode.AppendChild(relationshipTypeIDNode);

                relationshipTypeNode = xmlRelationshipDoc.CreateElement("RELATIONSHIPTYPE");
                assemblyNode.AppendChild(relationshipTypeNode);

                typeNode = xmlRelationshipDoc.CreateElement("TYPE");
                typeNode.InnerText = "ENTITY";
                assemblyNode.AppendChild(typeNode);

                containsIDNode = xmlRelationshipDoc.CreateElement("CONTAINSID");
                assemblyNode.AppendChild(containsIDNode);

                containerIDNode = xmlRelationshipDoc.CreateElement("CONTAINERID");
                assemblyNode.AppendChild(containerIDNode);

                foreach (System.Xml.XmlNode XNode in cartContentNode.ChildNodes)
                {
                    // Each relationship element needs its type data. On failure, the error is
                    // recorded and the element's items are skipped, but the method still executes
                    // the rest and can return null.
                    ErrorXML = getRelationshipByName(XNode.Name.ToUpper(), out strRelationshipXML);

                    if (ErrorXML == null)
                    {

                        // LoadXml replaces the document's children. The template nodes were never
                        // attached to this document, so they survive each reload as detached
                        // nodes.
                        xmlRelationshipDoc.LoadXml(strRelationshipXML);
                        rootNode = xmlRelationshipDoc.SelectSingleNode("RELATIONSHIPTYPE");
                        if (rootNode != null)
                        {

                            // If any of these four fields is missing from the relationship XML,
                            // SelectSingleNode returns null and the access throws, which ends up
                            // in the catch block.
                            containerTypeIDNode.InnerText = rootNode.SelectSingleNode("CONTAINERTYPEID").InnerText;
                            containsTypeIDNode.InnerText = rootNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                            relationshipTypeIDNode.InnerText = rootNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText;
                            relationshipTypeNode.InnerText = rootNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText;
                            containerIDNode.InnerText = CartID.ToString();

                            assemblyChildNodeList = XNode.SelectNodes("*/*");
                            foreach (System.Xml.XmlNode childNodes in assemblyChildNodeList)
                            {
                                // Each association gets its own freshly read ASSEMBLYID, while the
                                // container is always the cart.
                                UniqueID.Read(ref AssemblyID);
                                assemblyIDNode.InnerText = AssemblyID.ToString();
                                containsIDNode.InnerText = childNodes.InnerText;

                                OperObj = new Operation("RELATION", "ASSOCIATEINSTANCE");
                                OperObj.AddParameter("INPUTXML", assemblyNode.OuterXml);
                                QMQueueObj.AddOperation(OperObj);
                            }
                        }
                    }
                    else
                    {
                        ALEngineErrorObj.AppendError("ENGINECOMMON_CART_RELATIONSHIPREADFAILED", this.GetType().ToString(), "CopyToCart", null, null);
                    }
                }
                OperationXML = QMQueueObj.Xml;
                // The batch holds the optional cart creation followed by all associations. A
                // failure here discards the batch result and returns the error collection.
                ErrorXML = OMIObj.Execute(ref OperationXML);
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("ENGINECOMMON_CART_COPYTOCARTFAILED", this.GetType().ToString(), "CopyToCart", null, ErrorXML);
                    strResult = ALEngineErrorObj.ErrorCollectionXML;
                    goto Result;
                }                
            }
            catch (System.Exception ex)
            {
                ALEngineErrorObj.AppendError("ENGINECOMMON_CART_CLEARFORMCARTFAILED", this.GetType().ToString(), "CopyToCart", ex, null);
                // As in ClearFromCart, the exception XML is used only for the tenant log, and the
                // accumulated collection is returned.
                strResult = ALEngineError.PrepareExceptionXML(ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, strResult);
                strResult = ALEngineErrorObj.ErrorCollectionXML;
                goto Result;
            }
            return null;
        Result:
            return strResult;
        }

        /// <summary>
        /// Reads the user's cart with one search whose fields come from the input's structure. The
        /// found data is returned through CartXML, and the return value carries errors only. Item
        /// ID values in the input are ignored; only element names are used.
        /// </summary>
        public string PasteFromCart(string CartContentXML, out string CartXML)
        {
            string strResult = null;
            System.Text.StringBuilder xPath = null;
            System.Xml.XmlDocument cartContentXMLDoc = null;
            System.Xml.XmlNode cartContentNode = null;
            System.Xml.XmlNodeList cartChildNodeList = null;
            try
            {
                xPath = new System.Text.StringBuilder();
                SearchObj = null;
                SearchObj = new SearchHelper(UserID, Language,TenantName);                
                SearchObj.Init("CART", "ENTITY");
                SearchObj.AddFilter("USERID", "EQUALTO", UserID.ToString(), false, "CART.USER_CART");
                SearchObj.SearchAllFacets = false;
                SearchObj.SortColumnName = "CARTID";
                SearchObj.SortOrder = "ASC";
                SearchObj.MaxResultSize = 1;
                SearchObj.AddFields("CARTID", "CART");

                cartContentXMLDoc = new System.Xml.XmlDocument();
                cartContentXMLDoc.LoadXml(CartContentXML);
                cartContentNode = cartContentXMLDoc.DocumentElement;

                foreach (System.Xml.XmlNode XNode in cartContentNode.ChildNodes)
                {
                    xPath.Remove(0, xPath.Length);
                    // The field path joins CART and the upper-cased relationship name. Example: an
                    // element named docs gives "CART.DOCS".
                    xPath.AppendFormat("{0}.{1}","CART",XNode.Name.ToUpper());
                    if (XNode.HasChildNodes == true)
                    {
                        cartChildNodeList = null;
                        cartChildNodeList = XNode.SelectNodes("*/*");
                        foreach (System.Xml.XmlNode childNode in cartChildNodeList)
                        {
                            // Each grandchild's upper-cased element name becomes a requested field
                            // under that relationship path.
                            SearchObj.AddFields(childNode.Name.ToUpper(),xPath.ToString());
                        }
                    }
                    else
                    {
                        // An empty relationship element requests the whole related entity through
                        // this overload, instead of named fields.
                        SearchObj.AddFields("ENTITY", null, xPath.ToString());
                    }
                }

                CartXML = null;
                // CartXML is cleared before the search, and the search fills it by reference.
                ErrorXML = SearchObj.DoSearch(ref CartXML);
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("ENGINECOMMON_CART_PASTEFORMCARTFAILED", this.GetType().ToString(), "PasteFromCart", null, ErrorXML);
                    strResult = ALEngineErrorObj.ErrorCollectionXML;
                    goto Result;
                }
            }
            catch (System.Exception ex)
            {
                // The out parameter must be assigned on every path, so the catch block clears it
                // before building the error result.
                CartXML = null;
                ALEngineErrorObj.AppendError("ENGINECOMMON_CART_PASTEFORMCARTFAILED", this.GetType().ToString(), "PasteFromCart", ex, null);
                strResult = ALEngineError.PrepareExceptionXML(ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, strResult);
                strResult = ALEngineErrorObj.ErrorCollectionXML;
                goto Result;
            }
            return null;
        Result:
            return strResult;
        }

        #region "Private Functions"
        /// <summary>
        /// Reads the type data of one relationship by name. On success it returns null and sets
        /// RelationshipXML; on error it returns the PrepareErrorXML result and leaves
        /// RelationshipXML null. It overwrites the shared OperObj, OperationXML, OMIObj and
        /// ErrorXML fields, which CopyToCart reads after each call.
        /// </summary>
        private string getRelationshipByName(string RelName, out string RelationshipXML)
        {
            string strResult = null;
            OperationQueue relationshipQMObj = null;

            try
            {
                // A separate queue is used so this read does not add anything to QMQueueObj, which
                // CopyToCart is still filling.
                relationshipQMObj = new OperationQueue(false);
                // The out parameter is assigned first so the early return on error leaves it null.
                RelationshipXML = null;

                //Get relationship data 
                OperObj = new Operation("RELATION", "READRELATIONSHIPBYNAME");
                OperObj.AddParameter("RELATIONSHIPNAME", RelName);
                relationshipQMObj.AddOperation(OperObj);
                OperationXML = relationshipQMObj.Xml;

                OMIObj = new OMInterface(UserID,Language,TenantName);
                // strResult is first the buffer for the returned data; on error it is replaced by
                // the prepared error XML.
                ErrorXML = OMIObj.GetTypeData(OperationXML, ref strResult);

                if (ErrorXML != null)
                {
                    strResult = ALEngineError.PrepareErrorXML(ErrorXML);
                    return strResult;
                }

                RelationshipXML = strResult;
            }
            catch (System.Exception ex)
            {
                // Exceptions are passed on to the caller, whose own catch block turns them into an
                // error result.
                throw ex;
            }
            return null;
        }

        #endregion  
    }    
}
