/*
 * Turns a caller's authorization XML into the request formats of four AUTHORIZATION operations
 * (CREATE, REVOKE, UPDATE, READALLPRIVILEGE) and runs each through OMInterface with this
 * instance's UserID, Language and TenantName. The input is read from three sections:
 * USERPRIVILEGES/USER, GROUPPRIVILEGES/GROUP and EVERYONE. Each private Prepare method parses that
 * input with an XPathDocument and builds a new XmlDocument, whose InnerXml a public method places
 * in the INPUTXML parameter of a single Operation in a fresh OperationQueue. The Prepare methods
 * rethrow, so every failure ends in the public method's catch, which writes three trace lines and
 * returns exception XML. A null result from OMInterface is passed back as null; any other result
 * is wrapped as error XML.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.InfrastructureEngine
{
    /// <summary>
    /// The session context used by every method here (UserID, Language, TenantName, SessionID)
    /// comes from the InfrastructureEngine base, so an instance must be built with the
    /// four-argument constructor before its operations mean anything.
    /// </summary>
    public class AuthorizationHelperClass : InfrastructureEngine   
    {
        /// <summary>
        /// Leaves the context at zero and null. An OMInterface created from an instance built this
        /// way gets a zero UserID and null Language and TenantName.
        /// </summary>
        public AuthorizationHelperClass()
        {
            UserID = 0;
            Language = null;
            TenantName = null;
            SessionID = 0;
        }

        /// <summary>
        /// The session values are handed to the base constructor unchanged, and every OMInterface
        /// built later in this class reads them back from there.
        /// </summary>
        public AuthorizationHelperClass(ulong SessionID, ulong UserID, string Language, string TenantName)
            : base(SessionID,UserID, Language, TenantName)
        {
        }

        /// <summary>
        /// Builds the access control list first, so malformed AuthorizationXML throws before any
        /// OMInterface is created. The list is then wrapped with the object identity and sent as
        /// one CREATE operation. For example, ObjectID "42", ObjectType "ENTITY" and ObjectTypeName
        /// "PAGE" give
        /// &lt;AUTHORIZATION&gt;&lt;OBJECTINSTANCE&gt;&lt;OBJECTID&gt;42&lt;/OBJECTID&gt;&lt;OBJECTTYPE&gt;ENTITY&lt;/OBJECTTYPE&gt;&lt;OBJECTTYPENAME&gt;PAGE&lt;/OBJECTTYPENAME&gt;&lt;ACCESSCONTROLLIST&gt;…&lt;/ACCESSCONTROLLIST&gt;&lt;/OBJECTINSTANCE&gt;&lt;/AUTHORIZATION&gt;.
        /// </summary>
        public string AddAuthorizationEntries(string AuthorizationXML, string ObjectID, string ObjectType, string ObjectTypeName)
        {
            OMInterface objOMInterface = null;
            string strOMOutputXML = null;
            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            string strOMInputXML = null;
            StringBuilder strInputXML = null;

            string strAccessControlList = null;

            try
            {
                /// Prepare accesscontrollist from authorizationxml
                PrepareAccessControlList(AuthorizationXML, ref strAccessControlList);

                /// Instance OM Interface object
                objOMInterface = new OMInterface(this.UserID, this.Language, TenantName);

                /// Instance OperationQueue and Operation objects
                objOperationQueue = new OperationQueue(false);
                // The object and action names passed to the Operation select what OMInterface does
                // with the queue. This method relies on the CREATE action.
                objOperation = new Operation("AUTHORIZATION", "CREATE");

                /// Set input xml for Operation object
                strInputXML = new StringBuilder(); 
                strInputXML.Append("<AUTHORIZATION>");
                strInputXML.Append("<OBJECTINSTANCE>");
                // The three identity arguments are inserted as element text exactly as given. A
                // null argument formats as an empty element.
                strInputXML.AppendFormat("<OBJECTID>{0}</OBJECTID>", ObjectID);
                strInputXML.AppendFormat("<OBJECTTYPE>{0}</OBJECTTYPE>", ObjectType);
                strInputXML.AppendFormat("<OBJECTTYPENAME>{0}</OBJECTTYPENAME>", ObjectTypeName);
                // strAccessControlList is the InnerXml of a document with no XML declaration, so
                // it can be spliced inside OBJECTINSTANCE as a child element.
                strInputXML.Append(strAccessControlList);
                strInputXML.Append("</OBJECTINSTANCE>");
                strInputXML.Append("</AUTHORIZATION>");

                // The whole request travels in this one INPUTXML parameter, and the queue holds
                // only this operation.
                objOperation.AddParameter("INPUTXML", strInputXML.ToString());

                /// Add operation to operation queue
                objOperationQueue.AddOperation(objOperation);

                ///Execute operation 
                strOMInputXML = objOperationQueue.Xml;
                // The queue's Xml is the request handed to Execute. Only a non-null return is
                // treated as a failure here; a null return is what reaches the caller on success.
                strOMOutputXML = objOMInterface.Execute(ref strOMInputXML);
                if (strOMOutputXML != null)
                {
                    // Raw output from OMInterface is never returned directly; it is first passed
                    // through PrepareErrorXML so callers get the engine's error format.
                    strOMOutputXML = ALEngineError.PrepareErrorXML(strOMOutputXML);
                }
                return strOMOutputXML;
            }
            catch (Exception ex)
            {
                // The begin and end markers bracket the message so the three lines can be found
                // together in the trace. Only ex.Message is logged, so the exception type and
                // stack appear only in what PrepareExceptionXML returns.
                Diagnostic.ExceptionTracing.TraceLog("Begin Exception in AddAuthorizationEntries", "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog("End Exception in AddAuthorizationEntries", "InfrastructureEngine", TenantName, DateTime.Now);
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Unlike AddAuthorizationEntries, ObjectID is not wrapped around the list.
        /// PrepareRevokeList copies it into every OBJECT entry instead, and the resulting
        /// REVOKELIST is sent as the operation input without further wrapping.
        /// </summary>
        public string DeleteAuthorizationEntries(string AuthorizationXML, string ObjectID)
        {
            OMInterface objOMInterface = null;
            string strOMOutputXML = null;
            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            string strOMInputXML = null;
            string strRevokeList = null;

            try
            {
                /// Prepare revoke list from input authorizationxml
                PrepareRevokeList(AuthorizationXML, ObjectID, ref strRevokeList);

                /// Instance OM Interface object
                objOMInterface = new OMInterface(this.UserID, this.Language, this.TenantName);

                /// Instance OperationQueue and Operation objects
                objOperationQueue = new OperationQueue(false);
                // Uses the REVOKE action. The rest of the flow is the same as the CREATE path: one
                // operation in a new queue, then Execute.
                objOperation = new Operation("AUTHORIZATION", "REVOKE");

                /// Set input xml for Operation object
                objOperation.AddParameter("INPUTXML", strRevokeList);

                /// Add operation to operation queue
                objOperationQueue.AddOperation(objOperation);

                ///Execute operation 
                strOMInputXML = objOperationQueue.Xml;
                strOMOutputXML = objOMInterface.Execute(ref strOMInputXML);
                if (strOMOutputXML != null)
                {
                    strOMOutputXML = ALEngineError.PrepareErrorXML(strOMOutputXML);
                }
                return strOMOutputXML;
            }
            catch (Exception ex)
            {
                Diagnostic.ExceptionTracing.TraceLog("Begin Exception in DeleteAuthorizationEntries", "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog("End Exception in DeleteAuthorizationEntries", "InfrastructureEngine", TenantName, DateTime.Now);
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// No object id is taken here, because each entry of the update list is identified by the
        /// AUTHORIZATIONID carried in the input. Entries without one are still sent, containing
        /// only PRIVILEGENAME.
        /// </summary>
        public string UpdateAuthorizationEntries(string AuthorizationXML)
        {
            OMInterface objOMInterface = null;
            string strOMOutputXML = null;
            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            string strOMInputXML = null;
            string strUpdateList = null;

            try
            {
                /// Prepare authorization list from input authorizationxml
                PrepareAuthorizationList(AuthorizationXML, ref strUpdateList);

                /// Instance OM Interface object
                objOMInterface = new OMInterface(this.UserID, this.Language, this.TenantName);

                /// Instance OperationQueue and Operation objects
                objOperationQueue = new OperationQueue(false);
                objOperation = new Operation("AUTHORIZATION", "UPDATE");

                /// Set input xml for Operation object
                objOperation.AddParameter("INPUTXML", strUpdateList);

                /// Add operation to operation queue
                objOperationQueue.AddOperation(objOperation);

                ///Execute operation 
                strOMInputXML = objOperationQueue.Xml;
                strOMOutputXML = objOMInterface.Execute(ref strOMInputXML);
                if (strOMOutputXML != null)
                {
                    strOMOutputXML = ALEngineError.PrepareErrorXML(strOMOutputXML);
                }
                return strOMOutputXML;
            }
            catch (Exception ex)
            {
                Diagnostic.ExceptionTracing.TraceLog("Begin Exception in UpdateAuthorizationEntries", "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog("End Exception in UpdateAuthorizationEntries", "InfrastructureEngine", TenantName, DateTime.Now);
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }


        /// <summary>
        /// ObjectList is passed through as INPUTXML untouched, with no Prepare step, so its format
        /// must already be what READALLPRIVILEGE expects.
        /// </summary>
        public string ReadAllAuthorizationEntries(string ObjectList, ref string AuthorizationEntries)
        {
            OMInterface objOMInterface = null;
            string strOMOutputXML = null;
            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            string strOMInputXML = null;

            try
            {
                /// Instance OM Interface object
                objOMInterface = new OMInterface(this.UserID, this.Language, this.TenantName);

                /// Instance OperationQueue and Operation objects
                objOperationQueue = new OperationQueue(false);
                objOperation = new Operation("AUTHORIZATION", "READALLPRIVILEGE");

                /// Set input xml for Operation object
                objOperation.AddParameter("INPUTXML", ObjectList);

                /// Add operation to operation queue
                objOperationQueue.AddOperation(objOperation);

                ///Execute operation 
                strOMInputXML = objOperationQueue.Xml;
                // The data comes back through the AuthorizationEntries reference rather than the
                // return value. The return value follows the same rule as Execute: null on
                // success, otherwise error text that is wrapped below.
                strOMOutputXML = objOMInterface.GetTypeData(strOMInputXML, ref AuthorizationEntries);
                if (strOMOutputXML != null)
                {
                    strOMOutputXML = ALEngineError.PrepareErrorXML(strOMOutputXML);
                }
                return strOMOutputXML;
            }
            catch (Exception ex)
            {
                Diagnostic.ExceptionTracing.TraceLog("Begin Exception in ReadAllAuthorizationEntries", "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog("End Exception in ReadAllAuthorizationEntries", "InfrastructureEngine", TenantName, DateTime.Now);
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Produces &lt;ACCESSCONTROLLIST&gt; with one ACCESSCONTROLENTRY per USER, then one per
        /// GROUP, then at most one for EVERYONE, in that order. For example, a USER with USERID 7
        /// and PRIVILEGENAME READ becomes
        /// &lt;ACCESSCONTROLENTRY&gt;&lt;PRIVILEGENAME&gt;READ&lt;/PRIVILEGENAME&gt;&lt;ACCESSORTYPE&gt;USER&lt;/ACCESSORTYPE&gt;&lt;ACCESSORID&gt;7&lt;/ACCESSORID&gt;&lt;/ACCESSCONTROLENTRY&gt;.
        /// An input with none of the three sections yields an empty &lt;ACCESSCONTROLLIST /&gt;.
        /// </summary>
        private void PrepareAccessControlList(string AuthorizationXML, ref string AccessControlList)
        {
            XPathDocument objXPathDocument = null;
            XPathNavigator objInputNavigator = null;
            XPathNodeIterator objNodeIterator = null;
            XPathNodeIterator objGroupNodeIterator = null;
            XPathNavigator objPrivilegeNode = null;
            XPathNavigator objChildNavigator = null;
            XmlDocument objXmlOutDoc = null;
            XmlNode objRootElement = null; 
            XmlNode objElement = null;
            XmlNode objChildElement = null;
            XmlNode objNewElement = null;
            XmlNode objChildNewElement = null;

            try
            {
                /// Create naviagor for authorization with input authorizationxml
                objXPathDocument = new XPathDocument(new StringReader(AuthorizationXML));
                
                // Every element is created from this document, because XmlNode.AppendChild needs
                // nodes owned by the same document.
                objXmlOutDoc = new XmlDocument();
                objRootElement = objXmlOutDoc.CreateElement("ACCESSCONTROLLIST");
                
                /// Append root element to output document
                objXmlOutDoc.AppendChild(objRootElement);

                objInputNavigator = objXPathDocument.CreateNavigator();

                /// Select child nodes of node USER
                objNodeIterator = objInputNavigator.Select("AUTHORIZATION/USERPRIVILEGES/USER");

                /// Iterate child nodes of node USER
                while (objNodeIterator.MoveNext())
                {
                    // An entry is added for every USER node, even one with neither PRIVILEGENAME
                    // nor USERID. Such a node still produces an entry holding only ACCESSORTYPE.
                    objElement = objXmlOutDoc.CreateElement("ACCESSCONTROLENTRY");

                    /// Append element to document
                    objRootElement.AppendChild(objElement);

                     // The path is relative to the current USER node. Only the first PRIVILEGENAME
                     // child is used if several exist.
                     objPrivilegeNode = objNodeIterator.Current.SelectSingleNode("PRIVILEGENAME");
                    if (objPrivilegeNode != null)
                    {
                        objChildElement = objXmlOutDoc.CreateElement("PRIVILEGENAME");
                        objChildElement.InnerText = objPrivilegeNode.Value;
                        objElement.AppendChild(objChildElement);
                    }

                    // The accessor type is fixed by which section the node came from. It is
                    // written between PRIVILEGENAME and ACCESSORID, so child order is the same for
                    // every entry.
                    objChildElement = objXmlOutDoc.CreateElement("ACCESSORTYPE");
                    objChildElement.InnerText = "USER";
                    objElement.AppendChild(objChildElement);

                    // If USERID is missing, the entry is emitted without ACCESSORID rather than
                    // skipped.
                    objChildNavigator = objNodeIterator.Current.SelectSingleNode("USERID");
                    if (objChildNavigator != null)
                    {
                        objChildElement = objXmlOutDoc.CreateElement("ACCESSORID");
                        objChildElement.InnerText = objChildNavigator.Value;
                        objElement.AppendChild(objChildElement);
                    }
                }
                objInputNavigator = null;

                // A fresh navigator is positioned at the document root, so the absolute GROUP path
                // resolves the same way the USER path did.
                objInputNavigator = objXPathDocument.CreateNavigator();
                objGroupNodeIterator = objInputNavigator.Select("AUTHORIZATION/GROUPPRIVILEGES/GROUP");
                while (objGroupNodeIterator.MoveNext())
                {
                    objElement = objXmlOutDoc.CreateElement("ACCESSCONTROLENTRY");
                    objRootElement.AppendChild(objElement);

                    objPrivilegeNode = objGroupNodeIterator.Current.SelectSingleNode("PRIVILEGENAME"); 
                    if (objPrivilegeNode != null)
                    {
                        objChildElement = objXmlOutDoc.CreateElement("PRIVILEGENAME");
                        objChildElement.InnerText = objPrivilegeNode.Value;
                        objElement.AppendChild(objChildElement);
                    }

                    objChildElement = objXmlOutDoc.CreateElement("ACCESSORTYPE");
                    objChildElement.InnerText = "GROUP";
                    objElement.AppendChild(objChildElement);

                    objChildNavigator = objGroupNodeIterator.Current.SelectSingleNode("GROUPID");
                    if (objChildNavigator != null)
                    {
                        objChildElement = objXmlOutDoc.CreateElement("ACCESSORID");
                        objChildElement.InnerText = objChildNavigator.Value;
                        objElement.AppendChild(objChildElement);
                    }
                }
                objGroupNodeIterator = null;
                objInputNavigator = null;

                objInputNavigator = objXPathDocument.CreateNavigator();

                // An EVERYONE entry is produced only when EVERYONE has a PRIVILEGENAME child. Only
                // the first EVERYONE element in the input is considered.
                objPrivilegeNode = objInputNavigator.SelectSingleNode("AUTHORIZATION/EVERYONE/PRIVILEGENAME"); 
                if (objPrivilegeNode != null)
                {
                    objElement = objXmlOutDoc.CreateElement("ACCESSCONTROLENTRY");
                    objRootElement.AppendChild(objElement);

                    objChildElement = objXmlOutDoc.CreateElement("PRIVILEGENAME");
                    objChildElement.InnerText = objPrivilegeNode.Value;
                    objElement.AppendChild(objChildElement);

                    objNewElement = objXmlOutDoc.CreateElement("ACCESSORTYPE");
                    objNewElement.InnerText = "EVERYONE";
                    objElement.AppendChild(objNewElement);

                    objChildNewElement = objXmlOutDoc.CreateElement("ACCESSORID");
                    // The accessor id for EVERYONE is this fixed literal, not a value read from
                    // the input. PrepareRevokeList writes the same literal, so both must stay in
                    // step.
                    objChildNewElement.InnerText = "500";
                    objElement.AppendChild(objChildNewElement);
                }
                 
                // Only the root element's markup is returned, with no declaration, which is what
                // lets AddAuthorizationEntries append it inside a larger string.
                AccessControlList = objXmlOutDoc.InnerXml;
            }
            catch (Exception ex)
            {
                // Failures are passed up to the public caller, which does the logging and error
                // XML.
                throw ex;
            }
        }

        /// <summary>
        /// Produces &lt;REVOKELIST&gt; with one OBJECT per USER, then per GROUP, then one for
        /// EVERYONE. Each entry has the shape
        /// &lt;OBJECT&gt;&lt;ID&gt;ObjectID&lt;/ID&gt;&lt;ACCESSOR&gt;&lt;ID&gt;accessor&lt;/ID&gt;&lt;PRIVILEGE&gt;&lt;NAME&gt;privilege&lt;/NAME&gt;&lt;/PRIVILEGE&gt;&lt;/ACCESSOR&gt;&lt;/OBJECT&gt;.
        /// For example, ObjectID "42" with a GROUP of GROUPID 3 and PRIVILEGENAME EDIT gives
        /// &lt;OBJECT&gt;&lt;ID&gt;42&lt;/ID&gt;&lt;ACCESSOR&gt;&lt;ID&gt;3&lt;/ID&gt;&lt;PRIVILEGE&gt;&lt;NAME&gt;EDIT&lt;/NAME&gt;&lt;/PRIVILEGE&gt;&lt;/ACCESSOR&gt;&lt;/OBJECT&gt;.
        /// </summary>
        private void PrepareRevokeList(string AuthorizationXML, string ObjectID, ref string RevokeList)
        {
            XPathDocument objXPathDocument = null;
            XPathNavigator objInputNavigator = null;
            XPathNodeIterator objContextNodes = null;
            XPathNavigator objAuthorizationNavigator = null;
            XPathNodeIterator objGroupNodeIterator = null;
            XPathNavigator objEveryOneNavigator = null;
            XmlDocument objXmlOutDoc = null;
            XmlNode objRootElement = null;
            XmlNode objElement = null;
            XmlNode objChildElement = null;
            XmlNode objSubElement = null;
            XmlNode objChildSubElement = null;
            XmlNode objSubSubElement = null;
            XmlNode objChildSubSubElement = null;

            XPathNavigator objContext = null;
            XPathNavigator objUpdateContext = null;

            try
            {
                /// Create naviagor for authorization person with input authorizationxml
                objXPathDocument = new XPathDocument(new StringReader(AuthorizationXML));

                /// Create output xml
                objXmlOutDoc = new XmlDocument();
                objRootElement = objXmlOutDoc.CreateElement("REVOKELIST");
                objXmlOutDoc.AppendChild(objRootElement);
                objInputNavigator = objXPathDocument.CreateNavigator();
                // Same absolute path as the other two Prepare methods, so the three accept the
                // same input layout.
                objContextNodes = objInputNavigator.Select("AUTHORIZATION/USERPRIVILEGES/USER");

                while (objContextNodes.MoveNext())
                {
                    // OBJECT and an empty ACCESSOR are appended before USERID is checked. A USER
                    // without USERID therefore leaves an OBJECT whose ACCESSOR has no children.
                    objElement = objXmlOutDoc.CreateElement("OBJECT");
                    objRootElement.AppendChild(objElement);

                    objChildElement = objXmlOutDoc.CreateElement("ID");
                    objChildElement.InnerText = ObjectID;
                    objElement.AppendChild(objChildElement);

                    objChildElement = objXmlOutDoc.CreateElement("ACCESSOR");
                    objElement.AppendChild(objChildElement);

                    // PRIVILEGE is looked up only inside this branch, so a privilege name is
                    // dropped when its USERID is missing.
                    objAuthorizationNavigator = objContextNodes.Current.SelectSingleNode("USERID");
                    if (objAuthorizationNavigator != null)
                    {
                        objSubElement = objXmlOutDoc.CreateElement("ID");
                        objSubElement.InnerText = objAuthorizationNavigator.Value;
                        objChildElement.AppendChild(objSubElement);

                        /// Preparing update context 
                        objContext = objContextNodes.Current.SelectSingleNode("PRIVILEGENAME");
                        // Without PRIVILEGENAME the accessor is listed with only its ID.
                        if (objContext != null)
                        {
                            objSubElement = objXmlOutDoc.CreateElement("PRIVILEGE");
                            objChildSubElement = objXmlOutDoc.CreateElement("NAME");
                            objChildSubElement.InnerText = objContext.Value;
                            objSubElement.AppendChild(objChildSubElement);
                            objChildElement.AppendChild(objSubElement);
                        }
                    }
                }

                /// Reset the navigarors
                objInputNavigator = null;
                objContextNodes = null;
                objAuthorizationNavigator = null;

                /// Create input navigators
                objInputNavigator = objXPathDocument.CreateNavigator();
                // A new navigator from the root is needed because the previous iterator was
                // consumed by the USER loop.
                objContextNodes = objInputNavigator.Select("AUTHORIZATION/GROUPPRIVILEGES/GROUP");

                while (objContextNodes.MoveNext())
                {
                    objElement = objXmlOutDoc.CreateElement("OBJECT");
                    objRootElement.AppendChild(objElement);

                    objChildElement = objXmlOutDoc.CreateElement("ID");
                    objChildElement.InnerText = ObjectID;
                    objElement.AppendChild(objChildElement);

                    objChildElement = objXmlOutDoc.CreateElement("ACCESSOR");
                    objElement.AppendChild(objChildElement);

                    // Groups use GROUPID where users use USERID, but both end up as ACCESSOR/ID,
                    // so the revoke list carries no accessor type.
                    objAuthorizationNavigator = objContextNodes.Current.SelectSingleNode("GROUPID");
                    if (objAuthorizationNavigator != null)
                    {
                        objSubElement = objXmlOutDoc.CreateElement("ID");
                        objSubElement.InnerText = objAuthorizationNavigator.Value;
                        objChildElement.AppendChild(objSubElement);

                        /// Preparing update context 
                        objContext = objContextNodes.Current.SelectSingleNode("PRIVILEGENAME");
                        if (objContext != null)
                        {
                            objSubElement = objXmlOutDoc.CreateElement("PRIVILEGE");
                            objChildSubElement = objXmlOutDoc.CreateElement("NAME");
                            objChildSubElement.InnerText = objContext.Value;
                            objSubElement.AppendChild(objChildSubElement);
                            objChildElement.AppendChild(objSubElement);
                        }
                    }
                }

                /// Reset the navigarors
                objInputNavigator = null;
                objContextNodes = null;
                objAuthorizationNavigator = null;

                /// Create input navigators
                objInputNavigator = objXPathDocument.CreateNavigator();
                // Here the mere presence of EVERYONE is enough. Unlike PrepareAccessControlList,
                // no PRIVILEGENAME is required and none is copied into the entry.
                objEveryOneNavigator = objInputNavigator.SelectSingleNode("AUTHORIZATION/EVERYONE");

                if (objEveryOneNavigator != null)
                {
                    objElement = objXmlOutDoc.CreateElement("OBJECT");
                    objRootElement.AppendChild(objElement);

                    objChildElement = objXmlOutDoc.CreateElement("ID");
                    objChildElement.InnerText = ObjectID;
                    objElement.AppendChild(objChildElement);

                    objChildElement = objXmlOutDoc.CreateElement("ACCESSOR");
                    objElement.AppendChild(objChildElement);

                    objSubElement = objXmlOutDoc.CreateElement("ID");
                    // The same fixed accessor literal that PrepareAccessControlList writes for
                    // EVERYONE.
                    objSubElement.InnerText = "500";
                    objChildElement.AppendChild(objSubElement);
                }
                // The REVOKELIST markup becomes the whole INPUTXML of the REVOKE operation.
                RevokeList = objXmlOutDoc.InnerXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Produces &lt;AUTHORIZATIONLIST&gt; with one AUTHORIZATION element per USER, per GROUP
        /// and for EVERYONE, each holding the optional AUTHORIZATIONID and PRIVILEGENAME copied
        /// from the input. For example, a USER with AUTHORIZATIONID 15 and PRIVILEGENAME READ
        /// becomes
        /// &lt;AUTHORIZATION&gt;&lt;AUTHORIZATIONID&gt;15&lt;/AUTHORIZATIONID&gt;&lt;PRIVILEGENAME&gt;READ&lt;/PRIVILEGENAME&gt;&lt;/AUTHORIZATION&gt;.
        /// User and group ids are not copied, so entries are told apart only by AUTHORIZATIONID.
        /// </summary>
        private void PrepareAuthorizationList(string UpdateAuthorizationXML, ref string AuthorizationList)
        {
            XPathDocument objXPathDocument = null;
            XPathNavigator objInputNavigator = null;
            XPathNodeIterator objContextNodes = null;
            XPathNodeIterator objGroupContextNodes = null;
            XPathNavigator objAuthorizationNavigator = null;
            XmlDocument objXmlOutDoc = null;
            XmlNode objRootElement = null;
            XmlNode objElement = null;
            XmlNode objChildElement = null;
            XPathNavigator objChildNavigator = null;
            XmlNode objChildSubElement = null;
            XPathNavigator objEveryOneNavigator = null;

            try
            {
                /// Create naviagor for authorization person with input authorizationxml
                objXPathDocument = new XPathDocument(new StringReader(UpdateAuthorizationXML));

                /// Create output xml
                objXmlOutDoc = new XmlDocument();
                objRootElement = objXmlOutDoc.CreateElement("AUTHORIZATIONLIST");

                objXmlOutDoc.AppendChild(objRootElement);

                objInputNavigator = objXPathDocument.CreateNavigator();
                objContextNodes = objInputNavigator.Select("AUTHORIZATION/USERPRIVILEGES/USER");

                while (objContextNodes.MoveNext())
                {
                    objElement = objXmlOutDoc.CreateElement("AUTHORIZATION");
                    objRootElement.AppendChild(objElement);

                    // A missing AUTHORIZATIONID produces an entry without it rather than skipping
                    // the node.
                    objChildNavigator = objContextNodes.Current.SelectSingleNode("AUTHORIZATIONID");
                    if (objChildNavigator != null)
                    {
                        objChildElement = objXmlOutDoc.CreateElement("AUTHORIZATIONID");
                        objChildElement.InnerText = objChildNavigator.Value;
                        objElement.AppendChild(objChildElement);
                    }

                    objAuthorizationNavigator = objContextNodes.Current.SelectSingleNode("PRIVILEGENAME");
                    if (objAuthorizationNavigator != null)
                    {
                        objChildSubElement = objXmlOutDoc.CreateElement("PRIVILEGENAME");
                        objChildSubElement.InnerText = objAuthorizationNavigator.Value;
                        objElement.AppendChild(objChildSubElement);
                    }
                }

                // Reset to the root so the absolute GROUP path resolves; groups are emitted in the
                // same form as users.
                objInputNavigator = objXPathDocument.CreateNavigator();
                objGroupContextNodes = objInputNavigator.Select("AUTHORIZATION/GROUPPRIVILEGES/GROUP");
                while (objGroupContextNodes.MoveNext())
                {
                    objElement = objXmlOutDoc.CreateElement("AUTHORIZATION");
                    objRootElement.AppendChild(objElement);

                    objChildNavigator = objGroupContextNodes.Current.SelectSingleNode("AUTHORIZATIONID");
                    if (objChildNavigator != null)
                    {
                        objChildElement = objXmlOutDoc.CreateElement("AUTHORIZATIONID");
                        objChildElement.InnerText = objChildNavigator.Value;
                        objElement.AppendChild(objChildElement);
                    }

                    objAuthorizationNavigator = objGroupContextNodes.Current.SelectSingleNode("PRIVILEGENAME");
                    if (objAuthorizationNavigator != null)
                    {
                        objChildSubElement = objXmlOutDoc.CreateElement("PRIVILEGENAME");
                        objChildSubElement.InnerText = objAuthorizationNavigator.Value;
                        objElement.AppendChild(objChildSubElement);
                    }
                }

                objInputNavigator = objXPathDocument.CreateNavigator();
                // Unlike the other two Prepare methods, the EVERYONE children are read relative to
                // the selected EVERYONE node, not through an absolute path.
                objEveryOneNavigator = objInputNavigator.SelectSingleNode("AUTHORIZATION/EVERYONE");
                if (objEveryOneNavigator != null)
                {
                    objElement = objXmlOutDoc.CreateElement("AUTHORIZATION");
                    objRootElement.AppendChild(objElement);

                    // An empty EVERYONE element still yields an empty AUTHORIZATION entry.
                    objChildNavigator = objEveryOneNavigator.SelectSingleNode("AUTHORIZATIONID");
                    if (objChildNavigator != null)
                    {
                        objChildElement = objXmlOutDoc.CreateElement("AUTHORIZATIONID");
                        objChildElement.InnerText = objChildNavigator.Value;
                        objElement.AppendChild(objChildElement);
                    }

                    objAuthorizationNavigator = objEveryOneNavigator.SelectSingleNode("PRIVILEGENAME");
                    if (objAuthorizationNavigator != null)
                    {
                        objChildSubElement = objXmlOutDoc.CreateElement("PRIVILEGENAME");
                        objChildSubElement.InnerText = objAuthorizationNavigator.Value;
                        objElement.AppendChild(objChildSubElement);
                    }
                }

                // The AUTHORIZATIONLIST markup is sent as-is as the UPDATE operation's INPUTXML.
                AuthorizationList = objXmlOutDoc.InnerXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
