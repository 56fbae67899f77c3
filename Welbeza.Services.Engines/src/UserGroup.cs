/*
 * Provides two user queries built on the search helpers. IsUserAdmin searches the USER entity by
 * ID, reads the first LOGINNAME and reports whether it equals "ADMIN" in any letter case. GetUser
 * merges caller-supplied attribute and association XML into one USER request and runs it through
 * ServiceOperations.NSearch. Both report failures as error XML instead of throwing.
 */
using System;
using System.Xml;
using Welbeza.Framework;
using System.IO;
using System.Xml.XPath;
using Welbeza.Diagnostic;

namespace Welbeza.Services.Engines
{
    public class UserGroup : ALBaseEngine
    {
        #region "DEFAULT CONSTRUCTOR"
        public UserGroup(ulong UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }

        #endregion

        #region "FUNCTION TO CHECK IF USER IS ADMIN"

        /// <summary>
        /// The search runs with the checked UserID as the searching user and asks only for
        /// LOGINNAME. IsAdmin is assigned only after a successful search and parse, so on error it
        /// keeps the caller's value. ErrorCollectionXML is returned on every path, including
        /// success.
        /// </summary>
        public string IsUserAdmin(ulong UserID, ref Boolean IsAdmin)
        {
            SearchHelper objSearchDO = null;
            XmlDocument objXMLDocument = null;
            string errAppendError = null;
            string strErrorDescription = null;
            ALEngineError objALEngineError = null;
            string strUserDetailXML = null;

            try
            {
                objALEngineError = new ALEngineError();
                objSearchDO = new SearchHelper(UserID, this.Language, this.TenantName);

                objSearchDO.Init("USER", "ENTITY");
                objSearchDO.AddFilter("USERID", "EQUALTO", UserID.ToString(), false, "USER");
                objSearchDO.AddFields("LOGINNAME", "USER");
                objSearchDO.SearchAllFacets = false;
                objSearchDO.MaxResultSize = 1;

                errAppendError = objSearchDO.DoSearch(ref strUserDetailXML);
                if (errAppendError != null)
                {
                    objALEngineError.AppendError("ENGINECOMMON_USERGROUP_USERREADFAILED", this.GetType().ToString(), "IsUserAdmin", null, errAppendError);
                    strErrorDescription = objALEngineError.ErrorCollectionXML;
                    return strErrorDescription;
                }

                objXMLDocument = new XmlDocument();
                objXMLDocument.LoadXml(strUserDetailXML);

                // The "//LOGINNAME" query takes the first LOGINNAME anywhere in the result, and
                // ToUpper makes "admin" and "Admin" both match. A result with no LOGINNAME throws
                // and is reported as ISUSERADMINFAILED.
                if (objXMLDocument.SelectSingleNode("//LOGINNAME").InnerText.ToUpper() == "ADMIN")
                {
                    IsAdmin = true;
                }
                else
                {
                    IsAdmin = false;
                }

            }
            catch (System.Exception ex)
            {
                objALEngineError.AppendError("ENGINECOMMON_USERGROUP_ISUSERADMINFAILED", this.GetType().ToString(), "IsUserAdmin", ex, null);
                strErrorDescription = objALEngineError.ErrorCollectionXML;
                return strErrorDescription;
            }

            return objALEngineError.ErrorCollectionXML;
        }

        #endregion

        #region "FUNCTION TO GET USER INFORMATION"

        /// <summary>
        /// Builds a USER element with Type "TARGETENTITY" and TargetEntityType "ENTITY" and fills
        /// it with the children of UserAttXML's USER root, followed by those of AssociationXML's
        /// ASSOCIATION root. Its XML goes to NSearch with a USERID filter. A null return means
        /// success; a non-null NSearch result is wrapped by PrepareErrorXML.
        /// </summary>
        public String GetUser(ulong UserID, string UserAttXML, string AssociationXML, out string returnUserXML)
        {
            StringReader strReader = null;
            XPathDocument XPDoc = null;
            XPathNavigator Navigator = null;
            XPathNavigator TempNav = null;
            string strRetVal = null;
            string strFilterXML = null;
            ServiceOperations objSrvcOpr = null;
            XmlDocument objRetXML = null;
            XmlNode objNode = null;

            try
            {
                // Assigned first because an out parameter must be definitely assigned before it is
                // passed by ref to NSearch.
                returnUserXML = null;

                objSrvcOpr = new ServiceOperations(UserID, Language, this.TenantName);
                strFilterXML = objSrvcOpr.CreateFilterXML("USERID", Convert.ToString(UserID), "USER");

                //Form the retun collection XML.
                objRetXML = new XmlDocument();
                objNode = objRetXML.CreateElement("USER");
                ((XmlElement)objNode).SetAttribute("Type", "TARGETENTITY");
                ((XmlElement)objNode).SetAttribute("TargetEntityType", "ENTITY");

                //Replace unwanted tags from the Attribute and Association XML
                if (UserAttXML != "" && UserAttXML != null)
                {
                    strReader = new StringReader(UserAttXML);
                    XPDoc = new XPathDocument(strReader);
                    Navigator = XPDoc.CreateNavigator();
                    // Input whose root is not USER leaves TempNav null, so the next line throws
                    // and the catch returns exception XML.
                    TempNav = Navigator.SelectSingleNode("USER");
                    objNode.InnerXml = TempNav.InnerXml;
                }

                if (AssociationXML != "" && AssociationXML != null)
                {
                    strReader = new StringReader(AssociationXML);
                    XPDoc = new XPathDocument(strReader);
                    Navigator = XPDoc.CreateNavigator();
                    TempNav = Navigator.SelectSingleNode("ASSOCIATION");
                    // Concatenating the InnerXml strings places the association children after the
                    // attribute children, as siblings inside USER.
                    objNode.InnerXml = objNode.InnerXml + TempNav.InnerXml;
                }

                //Get the input XML for all related branches
                objRetXML.AppendChild(objNode);


                strRetVal = objSrvcOpr.NSearch(strFilterXML, objRetXML.InnerXml, ref returnUserXML);
                if (strRetVal != null)
                {
                    strRetVal = ALEngineError.PrepareErrorXML(strRetVal);
                }

                return strRetVal;

            }
            catch (System.Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in GetUser", "EngineCommon", this.TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "UGMEngine", this.TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in GetUser", "EngineCommon", this.TenantName, DateTime.Now);

                returnUserXML = null;
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }
        #endregion
    }
}
