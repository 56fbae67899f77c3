/*
 * Creates, deletes and reads PAGE entities through OMInterface, using the session context held by
 * the InfrastructureEngine base. Creation runs an ENTITY CREATEDATA operation, reads the new
 * PAGEID from the request string it passed by reference, and then, when privilege XML is given,
 * hands that id to AuthorizationHelperClass.AddAuthorizationEntries with type ENTITY and type name
 * PAGE. Deletion runs one ENTITY DELETE per PAGEID found and stops at the first failure. Reading
 * builds a fixed search request for one PAGEID and asks only for PAGENAME. Each method returns
 * null when nothing failed, and otherwise error or exception XML.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.InfrastructureEngine
{
    /// <summary>
    /// The same four session values are reused for every OMInterface created here and are copied
    /// into the AuthorizationHelperClass used during creation.
    /// </summary>
    public class SolutionPageHelperClass : InfrastructureEngine
    {
        /// <summary>
        /// Leaves the context at zero and null, which any OMInterface created afterwards would
        /// receive.
        /// </summary>
        public SolutionPageHelperClass()
        {
            UserID = 0;
            Language = null;
            TenantName = null;
            SessionID = 0;
        }

        /// <summary>
        /// Assigns the context through this class instead of passing it to a base constructor, so
        /// the base's parameterless constructor runs first.
        /// </summary>
        public SolutionPageHelperClass(UInt64 SessionID, UInt64 UserID, string Language, string TenantName)
        {
            this.UserID = UserID;
            this.Language = Language;
            this.TenantName = TenantName;
            this.SessionID = SessionID;
        }

        /// <summary>
        /// To Create a new solution page
        /// </summary>
        /// <param name="PageXML"></param>
        /// <param name="PrivilegeXml"></param>
        /// <returns></returns>
        public string CreateSolutionPage(ref string PageXML, string PrivilegeXml)
        {
            XPathDocument objXPathDocument = null;
            XPathNavigator objNavigator = null;
            XPathNavigator objParamNavigator = null;
            OMInterface objOMInterface = null;
            string strOMOutputXML = null;
            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            string strOMInputXML = null;
            AuthorizationHelperClass objAuthSolHelperClass = null;

            try
            {
                // Built with this instance's context, so authorization entries are created under
                // the same user, language and tenant as the page.
                objAuthSolHelperClass = new AuthorizationHelperClass(this.SessionID, this.UserID, this.Language, this.TenantName);

                /// Instance OM Interface object
                objOMInterface = new OMInterface(this.UserID, this.Language, TenantName);

                /// Instance OperationQueue and Operation objects
                objOperationQueue = new OperationQueue(false);
                // PageXML is sent unchanged as the CREATEDATA input; its content is not checked
                // here.
                objOperation = new Operation("ENTITY", "CREATEDATA");

                /// Set input xml for Operation object
                objOperation.AddParameter("INPUTXML", PageXML);

                /// Add operation to operation queue
                objOperationQueue.AddOperation(objOperation);

                ///Execute operation 
                strOMInputXML = objOperationQueue.Xml;
                // On a non-null result the method returns at once, before any authorization
                // entries are added, and PageXML is left as the caller passed it.
                strOMOutputXML = objOMInterface.Execute(ref strOMInputXML);
                if (strOMOutputXML != null)
                {
                    strOMOutputXML = ALEngineError.PrepareErrorXML(strOMOutputXML);
                    return strOMOutputXML;
                }

                // The new page id is read from strOMInputXML after Execute, so this relies on
                // Execute having rewritten the string it received by reference. If no PAGEID is
                // found, objParamNavigator is null, the call below throws and the catch returns
                // exception XML.
                objXPathDocument = new XPathDocument(new StringReader(strOMInputXML));
                objNavigator = objXPathDocument.CreateNavigator();
                // The // search takes the first PAGEID at any depth in the returned XML.
                objParamNavigator = objNavigator.SelectSingleNode("//PAGEID");

                // With null or empty PrivilegeXml no authorization call is made and strOMOutputXML
                // stays null.
                if (!string.IsNullOrEmpty(PrivilegeXml))
                {
                    // Rights are attached with type ENTITY and type name PAGE. A non-null result of
                    // this call is returned to the caller as the error.
                    strOMOutputXML = objAuthSolHelperClass.AddAuthorizationEntries(PrivilegeXml, objParamNavigator.InnerXml, "ENTITY", "PAGE");
                }
                // The rewritten request is handed back even when the authorization step returned
                // an error, so the caller always gets the page XML once the page was created.
                PageXML = strOMInputXML;
                return strOMOutputXML;
            }
            catch (Exception ex)
            {
                Diagnostic.ExceptionTracing.TraceLog("Begin Exception in CreateSolutionPage", "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog("End Exception in CreateSolutionPage", "InfrastructureEngine", TenantName, DateTime.Now);
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }      

        /// <summary>
        /// To delete the exsiting Solution-Page
        /// </summary>
        /// <param name="PageIDListXML">PageIDList from front-end</param>
        /// <returns></returns>
        public string DeleteSolutionPages(string PageIDListXML)
        {
            OMInterface objOMInterface = null;
            string strOMOutputXML = null;
            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            string strOMInputXML = null;
            XPathDocument objXPathDoc = null;
            XPathNavigator objXPathNav = null;
            XPathNodeIterator objXPathNodeIterator = null;
            string strXml = null; 

            try
            {
                // Every PAGEID anywhere in the input is deleted in document order. Input with no
                // PAGEID makes no calls and returns null.
                objXPathDoc = new XPathDocument(new StringReader(PageIDListXML));
                objXPathNav = objXPathDoc.CreateNavigator();
                objXPathNodeIterator = objXPathNav.Select("//PAGEID");
                while (objXPathNodeIterator.MoveNext())
                {
                    /// Instance OM Interface object
                    objOMInterface = new OMInterface(this.UserID, this.Language, TenantName);

                    /// Instance OperationQueue and Operation objects
                    objOperationQueue = new OperationQueue(false);
                    // Each id gets its own OMInterface and queue with a single DELETE operation,
                    // so each page is deleted by a separate Execute call. Pages deleted before a
                    // failure are not restored.
                    objOperation = new Operation("ENTITY", "DELETE");

                    /// Set input xml for Operation object
                    objOperation.AddParameter("ENTITYID", objXPathNodeIterator.Current.InnerXml);
                    // The entity is identified by the PAGEID's inner text plus this fixed type
                    // name.
                    objOperation.AddParameter("ENTITYTYPENAME", "PAGE");

                    /// Add operation to operation queue
                    objOperationQueue.AddOperation(objOperation);

                    ///Execute operation 
                    strOMInputXML = objOperationQueue.Xml;
                    // The first non-null result ends the loop and the method, so later ids are not
                    // attempted.
                    strOMOutputXML = objOMInterface.Execute(ref strOMInputXML);
                    if (strOMOutputXML != null)
                    {
                        // The result is first passed to GetErrorMessage, and only the message it
                        // returns is used in what the caller receives.
                        string strMsg = GetErrorMessage(strOMOutputXML);
                        if (!string.IsNullOrEmpty(strMsg))
                        {
                            // The upper-case comparison matches any casing of an "access denied"
                            // prefix and replaces the whole message with the fixed text "Access is
                            // denied".
                            if (strMsg.ToUpper().StartsWith("ACCESS DENIED"))
                            {
                                strXml = ALEngineError.PrepareErrorXML("Access is denied");
                            }
                            else
                            {
                                strXml = ALEngineError.PrepareErrorXML(strMsg);
                            }
                        }
                        else
                        {
                            strXml = ALEngineError.PrepareErrorXML(strMsg);
                        }

                        return strXml;
                    }
                }
            }
            catch (Exception ex)
            {
                Diagnostic.ExceptionTracing.TraceLog("Begin Exception in DeleteSolutionPage", "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog("End Exception in DeleteSolutionPage", "InfrastructureEngine", TenantName, DateTime.Now);
                return ALEngineError.PrepareExceptionXML(ex);
            }
            // Reached only when every DELETE returned null or no PAGEID was present.
            return null;
        }



        /// <summary>
        /// Get Solution Page info
        /// </summary>
        /// <param name="PageID"></param>
        /// <param name="PageXML"></param>
        /// <returns></returns>
        public string GetSolutionPage(UInt64 PageID, ref string PageXML)
        {
            OMInterface objOMInterface = null;
            string strOMOutputXML = null;
            string strSearchXML = null;
            string strSelectXml = null;
            string strOMInputXML = null;

            try
            {
                /// Instance OM Interface object
                objOMInterface = new OMInterface(this.UserID, this.Language, TenantName);

                // Filters PAGE entities on PAGEID equal to the given id, sorted ascending and
                // capped at 100 results. PageID is an unsigned integer, so its text is plain
                // digits, for example 12 gives <FIELDVALUE>12</FIELDVALUE>.
                strSearchXML = "<SEARCH><TARGETOBJECT>PAGE</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><SORTCOLUMN>PAGEID</SORTCOLUMN><SORTORDER>ASC</SORTORDER><ISCASESENSITIVE>False</ISCASESENSITIVE><MAXRESULTSIZE>100</MAXRESULTSIZE><SEARCHALLFACETS>False</SEARCHALLFACETS><FILTERLIST><FILTER><FIELDNAME>PAGEID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>" + PageID.ToString() + "</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>PAGE</NAVIGATIONPATH></FILTER></FILTERLIST></SEARCH>";
                strSelectXml = "<FIELDCOLLECTION><TARGETENTITYFIELDS><FIELD>PAGENAME</FIELD></TARGETENTITYFIELDS></FIELDCOLLECTION>";
                // Only PAGENAME is requested. The result arrives in PageXML by reference, and the
                // return value is null unless GetData reports an error.
                strOMOutputXML = objOMInterface.GetData(strSearchXML, strSelectXml, ref PageXML);
                if (strOMOutputXML != null)
                {
                    return ALEngineError.PrepareErrorXML(strOMOutputXML);
                }
            }
            catch (Exception ex)
            {
                Diagnostic.ExceptionTracing.TraceLog("Begin Exception in GetSolutionPage", "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                Diagnostic.ExceptionTracing.TraceLog("End Exception in GetSolutionPage", "InfrastructureEngine", TenantName, DateTime.Now);
                return ALEngineError.PrepareExceptionXML(ex);
            }
            // Null signals success; the page data is in PageXML.
            return null;
        }    
    }
}
