/*
 * Adds web-service and target-vault support to the process-manager facade: it checks a process's
 * target vault settings and builds tree XML from registered WSDL documents. The constructor builds
 * a SOAP header from the session values and attaches it to the process-manager web-service proxy.
 * ValidateTargetVault edits the target-vault XML in place and removes or fixes every entry it
 * rejects, setting the caller's warning flag as it goes. The three public WSDL methods follow one
 * pattern: a string return holds error output, where null or empty means success, and an out
 * parameter holds the XML result or null. GetAllRegisteredWSDLs lists the WSDLs as tree nodes.
 * GetWSDLDetails and GetWebServiceMethodFormalParameters fetch one WSDL by ID and parse it; they
 * share the class fields obj_XmlSchema and str_Mode with the message-part parser they call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Web.Services;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections.Specialized;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.WebServices.ALProcessManagerWS;
using Welbeza.Solutions.Facade.UGMFacade;

namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass : BaseFacade
    {
        /*
         * set all local variables for the process manager client class instance
         * create a SOAP header and indicate the instance of process manager web service to be consumed by the client
         */
        public PMFacadeClass(string SessionID, string UserID, string TenantName, string CurrentLanguage, string PageTheme)
            : base(SessionID, UserID, TenantName, CurrentLanguage, "", PageTheme)
        {
            // The header is built first and then attached to the proxy, so every later call
            // through PMServiceObj carries this session, user, tenant and language.
            RequestHeader = new ALServiceHeader();
            // Convert.ToUInt64 turns a null string into 0 and throws FormatException on text that
            // is not a whole number, so a non-numeric session or user ID stops construction here.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;

            // One proxy is made for each facade instance, and the header object is shared by
            // reference rather than rebuilt for each call.
            PMServiceObj = new ProcessManagerWS();
            PMServiceObj.ALServiceHeaderValue = RequestHeader;
        }

        /// <summary>
        /// Checks the TargetVault node of a process definition and changes it in place. First comes
        /// the FixedPath section, which is checked and given a section ID. Then each VariablePath
        /// section is checked against the type and facet metadata. Every problem found adds a
        /// warning through FoundWarning under the process name and sets b_IsWarning. The method
        /// only ever sets b_IsWarning to true, never back to false, so one flag can collect results
        /// across several validations. A null xmlNode_TargetVault makes the method do nothing.
        /// </summary>
        private void ValidateTargetVault(XmlNode xmlNode_TargetVault, XPathNavigator xpathNav_TypeInfo, XPathNavigator xpathNav_AdditionalFacet, ref bool b_IsWarning, string str_ProcessName)
        {
            XPathNavigator xpathNav_RelatedFacetSectionInfo = null;
            XPathNavigator xpathNav_RFField = null;
            XmlNode xmlNode_FixedPath = null;
            XmlNodeList xmlNodeList_VPSection = null;
            bool b_VaultPresent = false;
            string str_SectionPath = null;
            string str_SectionId = null;
            string str_VaultName = null;
            string str_RelationName = null;
            string str_FacetType = null;
            string str_FieldName = null;
            string str_NavigationPath = null;
            string[] arr_NavigationPath = null;
            StringBuilder strbldr_Message = null;
            int i_Order = 0;
            ulong ul_SectionId = 0;
            string str_NewVaultSectionID;
            StringDictionary hashParam = null;

            try
            {
                if (xmlNode_TargetVault != null)
                {
                    // One dictionary and one message builder are reused for every warning. They
                    // are cleared before each new message so that no text or placeholder from an
                    // earlier warning carries into the next.
                    hashParam = new StringDictionary();
                    strbldr_Message = new StringBuilder(50);

                    // Nothing in the fixed-path block runs when FixedPath is missing. The
                    // variable-path check below still runs.
                    xmlNode_FixedPath = xmlNode_TargetVault.SelectSingleNode("FixedPath");
                    if (xmlNode_FixedPath != null)
                    {
                        if (xmlNode_FixedPath.SelectSingleNode("SectionPath") != null)
                        {
                            str_SectionPath = xmlNode_FixedPath.SelectSingleNode("SectionPath").InnerText;
                            if (!string.IsNullOrEmpty(str_SectionPath))
                            {
                                str_SectionPath = str_SectionPath.Trim();
                                // The vault name is everything before the first " > " separator.
                                // For "Archive > Invoices > North" it is "Archive". IndexOf > 0
                                // means a separator at position 0 does not count, and the whole
                                // trimmed path is then used as the vault name.
                                if (str_SectionPath.IndexOf(" > ") >0)
                                {
                                    str_VaultName = str_SectionPath.Substring(0, str_SectionPath.IndexOf(" > "));
                                }
                                else
                                {
                                    str_VaultName = str_SectionPath.Trim();
                                }

                                // b_VaultPresent stays false when SectionPath is missing or empty.
                                // Such a FixedPath goes to the not-present branch below and is
                                // removed, with a null vault name in the message.
                                b_VaultPresent = IsVaultPresent(str_VaultName);
                            }
                        }
                        if (b_VaultPresent)
                        {
                            // The display separators become backslashes before the path is passed
                            // on. For example, "Archive > Invoices > North" becomes
                            // "Archive\Invoices\North".
                            if (str_SectionPath.IndexOf(" > ") > 0)
                            {
                                str_SectionPath = str_SectionPath.Replace(" > ", @"\");
                            }

                            // CreateSectionOnPath gives back the section ID through ul_SectionId.
                            // The stored SectionId is reconciled only when the returned string is
                            // null or empty. A non-empty return leaves FixedPath as it is.
                            str_NewVaultSectionID = CreateSectionOnPath(str_SectionPath, ref ul_SectionId);

                            if (string.IsNullOrEmpty(str_NewVaultSectionID))
                            {
                                if (xmlNode_FixedPath.SelectSingleNode("SectionId") != null)
                                {
                                    str_SectionId = xmlNode_FixedPath.SelectSingleNode("SectionId").InnerText;
                                    // The stored ID is trimmed and compared without regard to case
                                    // with the resolved ID. Only a real difference overwrites it
                                    // and raises the "section ID changed" warning.
                                    if (string.Compare(str_SectionId.Trim(), ul_SectionId.ToString(), true) != 0)
                                    {
                                        xmlNode_FixedPath.SelectSingleNode("SectionId").InnerText = ul_SectionId.ToString();
                                        strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultFPSectionIdChanged"));
                                        FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                                        b_IsWarning = true;
                                    }
                                }
                                else
                                {
                                    // Setting InnerXml replaces every child of FixedPath, so after
                                    // this line FixedPath holds only the new SectionId element and
                                    // no longer its SectionPath child.
                                    xmlNode_FixedPath.InnerXml = "<SectionId>" + ul_SectionId.ToString() + "</SectionId>";
                                    strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultFixedPathSectionCreated"));
                                    FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                                    b_IsWarning = true;
                                }
                            }
                        }
                        else
                        {
                            // When the vault named in the path is not found, the whole FixedPath
                            // element is removed from the target vault, and the warning names the
                            // vault.
                            xmlNode_TargetVault.RemoveChild(xmlNode_FixedPath);

                            hashParam.Clear();
                            hashParam.Add("VAULTNAME", str_VaultName);
                            strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultNotPresent", hashParam));

                            FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                            b_IsWarning = true;
                        }
                    }

                    // Each VariablePath section is checked on its own. A section that fails any
                    // check is removed from its parent, so only valid sections stay in the XML.
                    xmlNodeList_VPSection = xmlNode_TargetVault.SelectNodes("VariablePath/SectionPath/Section");

                    // Each warning branch clears the shared message builder before it appends,
                    // because the builder still holds the text of the last warning.
                    foreach (XmlNode xmlNode_VPSection in xmlNodeList_VPSection)
                    {
                        str_SectionPath = xmlNode_VPSection.InnerText;
                        str_RelationName = null;
                        str_FacetType = null;
                        str_FieldName = null;
                        str_NavigationPath = null;

                        if (!string.IsNullOrEmpty(str_SectionPath))
                        {
                            // GetAttribute with an empty namespace gives back an empty string, not
                            // null, when the attribute is missing. So a missing and a blank
                            // NavigationPath are handled alike.
                            str_NavigationPath = ((XmlElement)xmlNode_VPSection).GetAttribute("NavigationPath", "");
                            if (string.IsNullOrEmpty(str_NavigationPath))
                            {
                                xmlNode_VPSection.ParentNode.RemoveChild(xmlNode_VPSection);
                                strbldr_Message.Remove(0, strbldr_Message.Length);

                                hashParam.Clear();
                                hashParam.Add("SECTIONNAME", str_SectionPath);
                                strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultInvalidNavigationPath", hashParam));
                                FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                                b_IsWarning = true;

                                continue;
                            }
                            else
                            {
                                // A valid navigation path has exactly three parts separated by
                                // '/': relation name, facet type and field name. For example,
                                // "Owner/Person/Email" gives relation "Owner", facet type "Person"
                                // and field "Email". Two or four parts go to the invalid-path
                                // branch.
                                arr_NavigationPath = str_NavigationPath.Split('/');

                                if (arr_NavigationPath.Length == 3)
                                {
                                    str_RelationName = arr_NavigationPath[0];
                                    str_FacetType = arr_NavigationPath[1];
                                    str_FieldName = arr_NavigationPath[2];

                                    // The relation must be declared as a related facet type in the
                                    // type information. Otherwise the section is removed by the
                                    // outer else branch below.
                                    xpathNav_RelatedFacetSectionInfo = xpathNav_TypeInfo.SelectSingleNode("TYPE/RELATEDFACETTYPECOLLECTION/TYPE[@RelationshipName='" + str_RelationName + "']");

                                    if (xpathNav_RelatedFacetSectionInfo != null)
                                    {
                                        if (xpathNav_AdditionalFacet != null)
                                        {
                                            // The additional-facet list must hold a Facet whose
                                            // relationship name and facet type name both match the
                                            // path. A null list is treated the same as a missing
                                            // entry.
                                            if (xpathNav_AdditionalFacet.SelectSingleNode("Facet[@RelationshipName='" + str_RelationName + "' and @FacetTypeName='" + str_FacetType + "' ]") != null)
                                            {
                                                // The section text must be a FIELDNAME of the
                                                // related facet type. The XPath match is
                                                // case-sensitive, while the check against the path's
                                                // third part below ignores case.
                                                xpathNav_RFField = xpathNav_RelatedFacetSectionInfo.SelectSingleNode("FIELDCOLLECTION/FIELD[FIELDNAME='" + str_SectionPath + "']");
                                                // A section passes only if the field exists and the
                                                // path's field name matches the section text. For
                                                // example, "Owner/Person/Email" with text "email"
                                                // passes the second test, but it still needs a
                                                // FIELDNAME of exactly "email".
                                                if (xpathNav_RFField == null ||
                                                    string.Compare(str_FieldName, str_SectionPath, true) != 0)
                                                {

                                                    xmlNode_VPSection.ParentNode.RemoveChild(xmlNode_VPSection);
                                                    strbldr_Message.Remove(0, strbldr_Message.Length);

                                                    hashParam.Clear();
                                                    hashParam.Add("FACETNAME", str_FacetType);
                                                    hashParam.Add("SECTIONNAME", str_SectionPath);
                                                    strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultVPSectionNotInRFField", hashParam));

                                                    FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                                                    b_IsWarning = true;

                                                    continue;
                                                }
                                                else
                                                {
                                                    // Order numbers count only the sections that pass,
                                                    // in document order, starting at 1. If the second of
                                                    // three sections is removed, the survivors get Order
                                                    // 1 and 2.
                                                    i_Order++;

                                                    ((XmlElement)xmlNode_VPSection).SetAttribute("Order", i_Order.ToString());
                                                    ((XmlElement)xmlNode_VPSection).SetAttribute("Type", "Relation");
                                                }
                                            }
                                            else
                                            {

                                                // The facet is missing from the additional-facet
                                                // list, so the section is removed with the same
                                                // warning used when the relation itself is missing.
                                                xmlNode_VPSection.ParentNode.RemoveChild(xmlNode_VPSection);
                                                strbldr_Message.Remove(0, strbldr_Message.Length);

                                                hashParam.Clear();
                                                hashParam.Add("FACETNAME", str_FacetType);
                                                hashParam.Add("SECTIONNAME", str_SectionPath);
                                                strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultRFofVariablePathNotPresent", hashParam));

                                                FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                                                b_IsWarning = true;
                                            }
                                        }
                                        else
                                        {
                                            // With no additional-facet list at all, no relation
                                            // section can be confirmed, so every three-part
                                            // section that reaches here is removed.
                                            xmlNode_VPSection.ParentNode.RemoveChild(xmlNode_VPSection);
                                            strbldr_Message.Remove(0, strbldr_Message.Length);

                                            hashParam.Clear();
                                            hashParam.Add("FACETNAME", str_FacetType);
                                            hashParam.Add("SECTIONNAME", str_SectionPath);
                                            strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultRFofVariablePathNotPresent", hashParam));

                                            FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                                            b_IsWarning = true;
                                        }
                                    }
                                    else
                                    {

                                        // The relation is not in the type information, so the
                                        // section is removed. The warning reports the facet type
                                        // and the section text.
                                        xmlNode_VPSection.ParentNode.RemoveChild(xmlNode_VPSection);
                                        strbldr_Message.Remove(0, strbldr_Message.Length);

                                        hashParam.Clear();
                                        hashParam.Add("FACETNAME", str_FacetType);
                                        hashParam.Add("SECTIONNAME", str_SectionPath);
                                        strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultRFofVariablePathNotPresent", hashParam));

                                        FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                                        b_IsWarning = true;
                                    }
                                }
                                else
                                {
                                    // A navigation path whose part count is not exactly three is
                                    // handled like a missing path, with the same
                                    // invalid-navigation-path warning.
                                    xmlNode_VPSection.ParentNode.RemoveChild(xmlNode_VPSection);
                                    strbldr_Message.Remove(0, strbldr_Message.Length);

                                    hashParam.Clear();
                                    hashParam.Add("SECTIONNAME", str_SectionPath);
                                    strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultInvalidNavigationPath", hashParam));

                                    FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                                    b_IsWarning = true;

                                    continue;
                                }
                            }
                        }
                        else
                        {
                            // A section with empty text is removed before its navigation path is
                            // looked at. Its warning carries no placeholder values.
                            xmlNode_VPSection.ParentNode.RemoveChild(xmlNode_VPSection);
                            strbldr_Message.Remove(0, strbldr_Message.Length);

                            strbldr_Message.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVaultInvalidSectionName"));

                            FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_TargetVault"), strbldr_Message.ToString(), str_ProcessName);
                            b_IsWarning = true;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing, lookups or helper calls goes back to the caller. The
                // XML may then be partly changed.
                throw ex;
            }
        }

        /*
         * this function returns the list of managed wsdls funciton
         * pass the session information to the GetHierarchialData function of "CommonFacade"
         * */
        public string GetAllRegisteredWSDLs(out string str_TreeInputXml)
        {
            // Builds a search request for all registered WSDL IDs and names. On success it turns
            // the result into a two-level tree XML: one fixed root node, then one child node for
            // each WSDL. The return value is the error output of the search call. str_TreeInputXml
            // is set only when that output is null or empty, and is null otherwise.
            StringBuilder strBldr_InputXml = null;
            SearchConfiguration objSearchConfiguration = null;
            string str_CompleteOutputXml = null;
            string str_OutPutXml = null;
            StringBuilder strBldr_OutputXml = null;
            StringBuilder strBldr_NodeImgUrl = null;
            XPathDocument xpathDoc_OutPut = null;
            XPathNodeIterator xpath_WSDLName = null;
            XPathNavigator Nav_WSDLName = null;
            XPathNavigator Nav_WSDLID = null;
            try
            {
                // The request carries the session as attributes, asks for the REGISTEREDWSDLID and
                // WSDLNAME fields of the REGISTEREDWSDL entity with READ privilege, sorts by
                // WSDLNAME in ascending order, and turns authorization off.
                strBldr_InputXml = new StringBuilder(600);
                strBldr_InputXml.Append("<SEARCH>");
                // Session values are placed inside single-quoted attributes without escaping.
                strBldr_InputXml.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", SessionID, UserID, TenantName, CurrentLanguage);
                strBldr_InputXml.Append(@"<TARGETOBJECT>REGISTEREDWSDL</TARGETOBJECT>
                                          <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                          <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                           <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>REGISTEREDWSDLID</FIELDNAME>
                                                        <ALIAS>REGISTEREDWSDLID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>WSDLNAME</FIELDNAME>
                                                        <ALIAS>WSDLNAME</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <SORTLIST>
							                        <SORTEXPRESSION>
								                        <SORTORDER>ASC</SORTORDER>
								                        <COLUMNNAME>WSDLNAME</COLUMNNAME>
							                        </SORTEXPRESSION>
						                        </SORTLIST>
                                        </TARGETENTITY>
                                    </SEARCH>");


                objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                ALCommon.WriteLog(base.TenantName, "PM Facade", "PM Facade", base.SessionID.ToString(), "Before GetHierarchialData - To get all wsdl names  function.");
                // GetHierarchialData returns its error output and fills str_OutPutXml by reference
                // with the data XML. This method tests the first and parses the second.
                str_CompleteOutputXml = objSearchConfiguration.GetHierarchialData(strBldr_InputXml.ToString(), ref str_OutPutXml);
                ALCommon.WriteLog(base.TenantName, "PM Facade", "PM Facade", base.SessionID.ToString(), "After GetHierarchialData - To get all wsdl names  function.");
                // Tree XML is built only when the search returned no error output. On any error
                // output the caller gets that output back and a null tree.
                if (string.IsNullOrEmpty(str_CompleteOutputXml))
                {
                    strBldr_OutputXml = new StringBuilder(1000);
                    strBldr_OutputXml.Append("<TreeNodes>");
                    // The root node has ID 1 and parent 0. Its text and tooltip come from resource
                    // IDs, not literal text, and it cannot be selected.
                    strBldr_OutputXml.Append("<TreeNode ParentNodeID=\"0\" Selected='False' ShowExpanded='True' GetDataOnDemand=\"False\" CurrentNodeID=\"1\" TooltipID=\"PD_ActivityDefinitionDetails_SelectWebServiceMethodTree_Tooltip\" SelectionMode=\"None\" DisplayTextID=\"PD_ActivityDefinitionDetails_SelectWebServiceMethodTree_DisplayText\" PostbackType=\"None\">");

                    if (!string.IsNullOrEmpty(str_OutPutXml))
                    {
                        xpathDoc_OutPut = new XPathDocument(new StringReader(str_OutPutXml));
                        // Child nodes follow the order of the REGISTEREDWSDL elements in the
                        // result, which the request asked to be sorted by name. An empty data
                        // string gives a root with no children.
                        xpath_WSDLName = xpathDoc_OutPut.CreateNavigator().Select("REGISTEREDWSDLCOLLECTION/REGISTEREDWSDL");
                        strBldr_NodeImgUrl = new StringBuilder(100);
                        // One icon URL is built once and shared by all WSDL nodes. For tenant "T1"
                        // and theme "Default" it is "/T1/App_Themes/Default/Images/icon_wsdl.gif".
                        strBldr_NodeImgUrl.AppendFormat("/{0}/App_Themes/{1}/Images/icon_wsdl.gif", TenantName, ThemeName);
                        while (xpath_WSDLName.MoveNext())
                        {
                            Nav_WSDLName = xpath_WSDLName.Current.SelectSingleNode("WSDLNAME");
                            Nav_WSDLID = xpath_WSDLName.Current.SelectSingleNode("REGISTEREDWSDLID");
                            // A record missing either its name or its ID is skipped without
                            // notice.
                            if (Nav_WSDLName != null && Nav_WSDLID != null)
                            {
                                // The WSDL ID is used as the node value, the node ID and the node
                                // data, and each node gets parent ID 1 under the root.
                                // GetDataOnDemand and PostbackType Expand are set on each child.
                                // Both values go through ALCommon.TrimAndReplaceSpecialChars
                                // before they are placed inside attributes.
                                strBldr_OutputXml.AppendFormat("<TreeNode Selected='False' ShowExpanded='False' GetDataOnDemand=\"True\" Text=\"{0}\" Value=\"{1}\" Tooltip=\"{0}\" NagivationPath=\"REGISTEREDWSDL\" PostbackType=\"Expand\" CurrentNodeID=\"{1}\" ParentNodeID=\"1\" NodeData='{1}' NodeImageUrl='{2}' >", ALCommon.TrimAndReplaceSpecialChars(Nav_WSDLName.Value), ALCommon.TrimAndReplaceSpecialChars(Nav_WSDLID.Value),strBldr_NodeImgUrl.ToString());
                                strBldr_OutputXml.Append("</TreeNode>");//Suffix 
                            }
                        }

                    }
                    // This closes the root node and the TreeNodes wrapper. They are written
                    // whether or not any child was added.
                    strBldr_OutputXml.Append(@"</TreeNode>
                                            </TreeNodes>");
                    str_TreeInputXml = strBldr_OutputXml.ToString();
                }
                else
                {
                    str_TreeInputXml = null;
                }
                return str_CompleteOutputXml;
            }
            catch (Exception ex)
            {
                // The out parameter must be assigned before the exception leaves the method, so it
                // is set to null here.
                str_TreeInputXml = null;
                throw ex;
            }
        }

        /*
         * get the webservice wsdl and parse and get the details
         * if the webservice being expanded currently is the same as the context what was selected then it should be shown expanded
         * the entire method should be parsed and the webservice methodinformation should be shown in the tree structure
         * */
        public string GetWSDLDetails(string str_WebServiceName, string str_WSDLID,
            string str_WebMethodName, string str_WebMethodOverloadedname, string str_PortName,
            out string str_TreeInputXml)
        {
            string str_WSDLContents = null;
            string str_CompleteOutputXml = null;
            ServiceDescription objServiceDescription = null;
            Binding objBinding = null;
            StringBuilder strBuilder_OutputXml = null;
            StringBuilder strBldr_ParamXmlSubTree = null;
            Message objMessage = null;
            bool b_IsExpanded = false;
            string strtempInput = null, strModifiedPath = null;
            string messageOut = null;
            string str_CurrentWebMethodOverloadedname = null;
            string str_getTreeNodeForParsedMessageParamElement = null;
            NameValueCollection m_nvc_Operation = null;
            Operation objOperation = null;
            PortType objPortType;
            int i = 0, ii = 0;
            string str_TargetNamespace = null;
            try
            {
                // Returns the error output of the WSDL fetch. It also gives the WSDL text, the
                // target namespace and a second value, messageOut. Both of these are written into
                // each service node's NodeData.
                str_CompleteOutputXml = GetRegisteredWebServiceWSDL(str_WSDLID, out str_WSDLContents,true,out str_TargetNamespace,out messageOut);
                // Parsing happens only when WSDL text came back and there is no error output.
                // Otherwise the tree is null and the fetch output is returned.
                if (!string.IsNullOrEmpty(str_WSDLContents) && string.IsNullOrEmpty(str_CompleteOutputXml))
                {
                    strBuilder_OutputXml = new StringBuilder(1000);
                    // ServiceDescription.Read parses the WSDL text into services, ports, bindings,
                    // port types and messages. Badly formed WSDL throws, and the exception is
                    // handled in the catch block below.
                    objServiceDescription = System.Web.Services.Description.ServiceDescription.Read(new StringReader(str_WSDLContents));
                    if (objServiceDescription != null)
                    {

                        StringBuilder strHtml = null;
                        // The tree nests as service, then port, then operation, then parameter
                        // nodes. Each level's TreeNode is opened here and closed after its
                        // children. The result is a series of service nodes with no wrapping root
                        // element.
                        foreach (System.Web.Services.Description.Service objService in objServiceDescription.Services)
                        {
                            strHtml = null;
                            strHtml = new StringBuilder(200);
                            strHtml.Append("<table><tr><td class='text'>" + objService.Name + "</td><td Class='SectionHeaderLevel1TitleText' style='font-style: italic; font-weight: normal;'>&nbsp;" + Localization.GetString("ALResource", base.TenantName, "PD_Service_Shared") + "</td></tr></table>");
                            // The service the caller asked for is shown expanded with its children
                            // loaded. Other services are collapsed and set to load on demand.
                            // NodeData joins the target namespace and messageOut with "$AL$".
                            if (!string.IsNullOrEmpty(str_WebServiceName) && objService.Name == str_WebServiceName)
                            {
                                b_IsExpanded = true;
                                strBuilder_OutputXml.AppendFormat("<TreeNode Text=\"{0}\" Value=\"{1}\" Tooltip=\"{1}\" DisplayMode='HTML' PostbackType=\"None\" GetDataOnDemand=\"false\" ShowExpanded='True' Selected='False' NodeData=\"{2}\" Selectionmode=\"None\">", ALCommon.TrimAndReplaceSpecialChars(strHtml.ToString()), ALCommon.TrimAndReplaceSpecialChars(objService.Name), ALCommon.TrimAndReplaceSpecialChars(str_TargetNamespace) + "$AL$" + ALCommon.TrimAndReplaceSpecialChars(messageOut));
                            }
                            else
                            {
                                b_IsExpanded = false;
                                strBuilder_OutputXml.AppendFormat("<TreeNode Text=\"{0}\" Value=\"{1}\" Tooltip=\"{1}\" DisplayMode='HTML' PostbackType=\"None\" GetDataOnDemand=\"True\" ShowExpanded='False' Selected='False' NodeData=\"{2}\" Selectionmode=\"None\">", ALCommon.TrimAndReplaceSpecialChars(strHtml.ToString()), ALCommon.TrimAndReplaceSpecialChars(objService.Name), ALCommon.TrimAndReplaceSpecialChars(str_TargetNamespace) + "$AL$" + ALCommon.TrimAndReplaceSpecialChars(messageOut));
                            }
                            // The WSDL's schemas are stored in the class field obj_XmlSchema. This
                            // happens before any message part is parsed further down, so that
                            // state is in place for the GetMessageParamaters calls.
                            obj_XmlSchema = objServiceDescription.Types.Schemas;
                            foreach (System.Web.Services.Description.Port objPort in objService.Ports)
                            {
                                strHtml = null;
                                strHtml = new StringBuilder(200);
                                strHtml.Append("<table><tr><td class='text'>" + objPort.Name + "</td><td Class='TableHeaderWarning' style='font-style: italic; font-weight: normal;'>&nbsp;" + Localization.GetString("ALResource", base.TenantName, "PD_Port_Shared") + "</td></tr></table>");
                                // This assignment overwrites the value set at service level. So
                                // when operations are checked, b_IsExpanded only says whether this
                                // port is the requested one.
                                if (!string.IsNullOrEmpty(str_PortName) && objPort.Name == str_PortName)
                                {
                                    b_IsExpanded = true;
                                    strBuilder_OutputXml.AppendFormat("<TreeNode Text=\"{0}\" DisplayMode='HTML' Value=\"{1}\" Tooltip=\"{1}\" PostbackType=\"None\" GetDataOnDemand=\"false\" ShowExpanded='True' Selected='False' Selectionmode=\"None\">", ALCommon.TrimAndReplaceSpecialChars(strHtml.ToString()), ALCommon.TrimAndReplaceSpecialChars(objPort.Name));
                                }
                                else
                                {
                                    b_IsExpanded = false;
                                    strBuilder_OutputXml.AppendFormat("<TreeNode Text=\"{0}\" DisplayMode='HTML' Value=\"{1}\" Tooltip=\"{1}\" PostbackType=\"None\" ShowExpanded='False' Selected='False' GetDataOnDemand=\"True\" Selectionmode=\"None\">", ALCommon.TrimAndReplaceSpecialChars(strHtml.ToString()), ALCommon.TrimAndReplaceSpecialChars(objPort.Name));
                                }
                                // Each port is followed to its binding, and the binding to its
                                // port type, by name. Operations are listed from the binding,
                                // while their messages come from the port type.
                                objBinding = objServiceDescription.Bindings[objPort.Binding.Name];
                                objPortType = objServiceDescription.PortTypes[objBinding.Type.Name];
                                // Maps each operation name to its index or indexes in the port
                                // type. Overloads share one name. For port-type operations [Add,
                                // Add, Sub], "Add" maps to "0" and "1", and "Sub" maps to "2".
                                m_nvc_Operation = new NameValueCollection(objPortType.Operations.Count);
                                i = 0;
                                foreach (Operation oper in objPortType.Operations)
                                {
                                    m_nvc_Operation.Add(oper.Name, Convert.ToString(i++));
                                }
                                // Each binding operation is resolved to one port-type operation.
                                // Then its node and parameter subtree are written.
                                foreach (OperationBinding objOperationBinding in objBinding.Operations)
                                {
                                    str_CurrentWebMethodOverloadedname = null;
                                    // A name with more than one index is overloaded. The binding's
                                    // input name then chooses among the candidates.
                                    if (m_nvc_Operation.GetValues(objOperationBinding.Name).Length > 1)
                                    {
                                        // The binding operation's input name is the overload name.
                                        // It also goes into the node's NodeData so the exact
                                        // overload can be found again later.
                                        str_CurrentWebMethodOverloadedname = objOperationBinding.Input.Name;
                                        foreach (string strmessage in m_nvc_Operation.GetValues(objOperationBinding.Name))
                                        {
                                            objOperation = objPortType.Operations[Convert.ToInt32(strmessage)];
                                            if (objOperation != null)
                                            {
                                                strtempInput = null;
                                                strtempInput = objOperation.Messages.Input.Name;
                                                // The loop stops at the first candidate whose input
                                                // message name equals the binding's input name, or
                                                // when both names are empty. If none matches,
                                                // objOperation keeps the last candidate examined.
                                                if (!string.IsNullOrEmpty(str_CurrentWebMethodOverloadedname) && str_CurrentWebMethodOverloadedname.Equals(strtempInput) || string.IsNullOrEmpty(strtempInput) && string.IsNullOrEmpty(str_CurrentWebMethodOverloadedname))
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A name that is not overloaded maps to one index, which
                                        // is parsed and used directly.
                                        strModifiedPath = (m_nvc_Operation.GetValues(objOperationBinding.Name).Length == 1) ? m_nvc_Operation.GetValues(objOperationBinding.Name)[0] : null;
                                        if (!string.IsNullOrEmpty(strModifiedPath))
                                        {
                                            objOperation = objPortType.Operations[Convert.ToInt32(strModifiedPath)];
                                        }
                                        else
                                        {
                                            objOperation = null;
                                        }
                                    }
                                    if (objOperation != null)
                                    {
                                        strHtml = null;
                                        strHtml = new StringBuilder(200);
                                        strHtml.Append("<table><tr><td class='text'>" + objOperationBinding.Name + "</td><td Class='SmallTextHighlighted' style='font-style: italic; font-weight: normal;'>&nbsp;" + Localization.GetString("ALResource", base.TenantName, "PD_Operation_Shared") + "</td></tr></table>");
                                        // An operation is shown selected and expanded only when
                                        // the name matches, its port is the requested one, and the
                                        // overload names match or are both empty.
                                        if (objOperation.Name.Equals(str_WebMethodName) && b_IsExpanded
                                            && (!string.IsNullOrEmpty(str_CurrentWebMethodOverloadedname) && str_CurrentWebMethodOverloadedname.Equals(str_WebMethodOverloadedname) || string.IsNullOrEmpty(str_CurrentWebMethodOverloadedname) && string.IsNullOrEmpty(str_WebMethodOverloadedname)))
                                        {
                                            // NodeData for an operation joins the service name,
                                            // port name, WSDL ID and overload name with "$AL$".
                                            // For example: "Calc$AL$CalcSoap$AL$17$AL$". The
                                            // overload part is empty for a method that is not
                                            // overloaded.
                                            strBuilder_OutputXml.AppendFormat("<TreeNode Text=\"{0}\" DisplayMode='HTML' Value=\"{1}\" Tooltip=\"{1}\" NodeCSS=\"TextWebServiceMethod\" PostbackType=\"None\" GetDataOnDemand=\"True\" Selected='True' ShowExpanded='True' NodeData='{2}' Selectionmode=\"SingleSelect\">",
                                                 ALCommon.TrimAndReplaceSpecialChars(strHtml.ToString()),
                                                 ALCommon.TrimAndReplaceSpecialChars(objOperationBinding.Name),
                                                 ALCommon.TrimAndReplaceSpecialChars(objService.Name) + "$AL$"
                                                 + ALCommon.TrimAndReplaceSpecialChars(objPort.Name) + "$AL$"
                                                 + ALCommon.TrimAndReplaceSpecialChars(str_WSDLID) + "$AL$"
                                                 + ALCommon.TrimAndReplaceSpecialChars(str_CurrentWebMethodOverloadedname));//MethodName
                                        }
                                        else
                                        {
                                            strBuilder_OutputXml.AppendFormat("<TreeNode Text=\"{0}\" Value=\"{1}\" DisplayMode='HTML' Tooltip=\"{1}\" NodeCSS=\"TextWebServiceMethod\" PostbackType=\"None\" GetDataOnDemand=\"True\" Selected='False' ShowExpanded='False' NodeData='{2}' Selectionmode=\"SingleSelect\">",
                                                ALCommon.TrimAndReplaceSpecialChars(strHtml.ToString()),
                                                ALCommon.TrimAndReplaceSpecialChars(objOperationBinding.Name),
                                                ALCommon.TrimAndReplaceSpecialChars(objService.Name) + "$AL$"
                                                + ALCommon.TrimAndReplaceSpecialChars(objPort.Name) + "$AL$"
                                                + ALCommon.TrimAndReplaceSpecialChars(str_WSDLID) + "$AL$"
                                                + ALCommon.TrimAndReplaceSpecialChars(str_CurrentWebMethodOverloadedname));//MethodName
                                        }

                                        // The input and output parts are gathered into one
                                        // PARAMETERCOLLECTION document. That document is then
                                        // turned into tree nodes under the operation node.
                                        strBldr_ParamXmlSubTree = new StringBuilder(500);
                                        strBldr_ParamXmlSubTree.Append("<PARAMETERCOLLECTION>");
                                        // Input message parts are numbered from 1. ii is reset
                                        // before the output parts, so those are also numbered from
                                        // 1.
                                        objMessage = objServiceDescription.Messages[objOperation.Messages.Input.Message.Name];

                                        // str_Mode is class state, not an argument. It must hold
                                        // the In label while input parts are parsed and the Out
                                        // label while output parts are parsed, so it is set right
                                        // before each batch.
                                        str_Mode = Localization.GetString("ALResource", base.TenantName, "PD_IN_Shared");//"In";
                                        strtempInput = null;
                                        ii = 0;
                                        foreach (MessagePart msgPart in objMessage.Parts)
                                        {
                                            strtempInput = GetMessageParamaters(msgPart, ++ii);
                                            if (!string.IsNullOrEmpty(strtempInput))
                                            {
                                                strBldr_ParamXmlSubTree.Append(strtempInput);
                                            }
                                        }

                                        // One-way operations have no output message. Their
                                        // parameter collection holds only input parts.
                                        if (objOperation.Messages.Output != null)
                                        {
                                            objMessage = objServiceDescription.Messages[objOperation.Messages.Output.Message.Name];

                                            str_Mode = Localization.GetString("ALResource", base.TenantName, "PD_OUT_Shared");//"Out";
                                            strtempInput = null;
                                            ii = 0;
                                            foreach (MessagePart msgPart in objMessage.Parts)
                                            {
                                                strtempInput = GetMessageParamaters(msgPart, ++ii);
                                                if (!string.IsNullOrEmpty(strtempInput))
                                                {
                                                    strBldr_ParamXmlSubTree.Append(strtempInput);
                                                }
                                            }
                                        }
                                        strBldr_ParamXmlSubTree.Append("</PARAMETERCOLLECTION>");

                                        // The parameter XML is turned into TreeNode markup and
                                        // added only when something comes back. An operation with
                                        // no parameters still gets its node.
                                        str_getTreeNodeForParsedMessageParamElement = GetTreeNodeForParsedMessageParamElement(strBldr_ParamXmlSubTree.ToString());

                                        if (!string.IsNullOrEmpty(str_getTreeNodeForParsedMessageParamElement))
                                        {
                                            strBuilder_OutputXml.Append(str_getTreeNodeForParsedMessageParamElement);
                                        }
                                        // This closes the operation node. It is written only when
                                        // objOperation was resolved, which keeps it paired with
                                        // the opening tag above.
                                        strBuilder_OutputXml.Append("</TreeNode>");
                                    }
                                }
                                // Each port node is closed after all its operations.
                                strBuilder_OutputXml.Append("</TreeNode>");
                            }
                            // Each service node is closed after all its ports.
                            strBuilder_OutputXml.Append("</TreeNode>");
                        }

                        // On success the tree XML is set here. The return value stays the fetch
                        // output, which is null or empty on this path.
                        str_TreeInputXml = strBuilder_OutputXml.ToString();
                    }
                    else
                    {
                        str_TreeInputXml = null;
                    }
                }
                else
                {
                    str_TreeInputXml = null;
                }
                // Callers should test this for error output before they use str_TreeInputXml.
                return str_CompleteOutputXml;
            }
            catch (Exception ex)
            {
                str_TreeInputXml = null;
                throw ex;
            }
        }

        /*
         * parse the input wsdl and get the formal parameters 
         * */
        public string GetWebServiceMethodFormalParameters(string str_WSDLID, string str_WebServiceName, string str_PortName, string str_WebMethodName, string str_WebMethodOverloadedname, out string str_OutPutXml)
        {
            string str_WSDLContents = null;
            string str_CompleteOutputXml = null;
            ServiceDescription objServiceDescription = null;
            PortType objPortType = null;
            Port objPort = null;
            System.Web.Services.Description.Service objService;
            Binding objBinding = null;
            Message objMessage = null;
            StringBuilder strBildr_InputXml = null;
            string strtempInput = null;
            int i = 0, ii = 0;

            string strModifiedPath = null;
            string messageIn = null;
            string str_CurrentWebMethodOverloadedname = null;
            Operation objOperation = null;
            NameValueCollection m_nvc_Operation = null;
            try
            {
                // The builder is created before any lookup. If the service, port, binding or
                // method is not found, str_OutPutXml ends as an empty string instead of null.
                strBildr_InputXml = new StringBuilder(500);
                // The same variable receives both extra out values, because only the WSDL text is
                // needed here.
                str_CompleteOutputXml = GetRegisteredWebServiceWSDL(str_WSDLID, out str_WSDLContents,false,out messageIn,out messageIn);
                // WSDL text is parsed only when the fetch reported no error output and returned
                // some text. Otherwise the parameter XML is null.
                if (string.IsNullOrEmpty(str_CompleteOutputXml) && !string.IsNullOrEmpty(str_WSDLContents))
                {
                    objServiceDescription = System.Web.Services.Description.ServiceDescription.Read(new StringReader(str_WSDLContents));
                    if (objServiceDescription != null)
                    {
                        // Services and ports are looked up by exact name. A missing one leaves the
                        // builder empty rather than raising an error.
                        objService = objServiceDescription.Services[str_WebServiceName];
                        // The schemas are stored in obj_XmlSchema before any GetMessageParamaters
                        // call, matching the order used by GetWSDLDetails.
                        obj_XmlSchema = objServiceDescription.Types.Schemas;
                        if (objService != null)
                        {
                            objPort = objService.Ports[str_PortName];
                            if (objPort != null)
                            {
                                // A missing binding also ends with an empty result. The port type
                                // is then looked up through the binding's type name.
                                objBinding = objServiceDescription.Bindings[objPort.Binding.Name];
                                if (objBinding != null)
                                {
                                    objPortType = objServiceDescription.PortTypes[objBinding.Type.Name];
                                    // Builds the same name-to-index map as GetWSDLDetails, so
                                    // overloaded operations are resolved the same way in both
                                    // methods.
                                    m_nvc_Operation = new NameValueCollection(objPortType.Operations.Count);
                                    i = 0;
                                    foreach (Operation oper in objPortType.Operations)
                                    {
                                        m_nvc_Operation.Add(oper.Name, Convert.ToString(i++));
                                    }
                                    // Binding operations are scanned in order until one resolves
                                    // to the requested method and overload.
                                    foreach (OperationBinding objOPB in objBinding.Operations)
                                    {
                                        str_CurrentWebMethodOverloadedname = null;
                                        if (m_nvc_Operation.GetValues(objOPB.Name).Length > 1)
                                        {
                                            // For an overloaded name the binding's input name is
                                            // the overload name. It is compared with the input
                                            // message names of the port-type candidates below.
                                            str_CurrentWebMethodOverloadedname = objOPB.Input.Name;
                                            foreach (string strmessage in m_nvc_Operation.GetValues(objOPB.Name))
                                            {
                                                objOperation = objPortType.Operations[Convert.ToInt32(strmessage)];
                                                if (objOperation != null)
                                                {
                                                    strtempInput = null;
                                                    strtempInput = objOperation.Messages.Input.Name;
                                                    if (!string.IsNullOrEmpty(str_CurrentWebMethodOverloadedname) && str_CurrentWebMethodOverloadedname.Equals(strtempInput) || string.IsNullOrEmpty(strtempInput) && string.IsNullOrEmpty(str_CurrentWebMethodOverloadedname))
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            strModifiedPath = (m_nvc_Operation.GetValues(objOPB.Name).Length == 1) ? m_nvc_Operation.GetValues(objOPB.Name)[0] : null;
                                            if (!string.IsNullOrEmpty(strModifiedPath))
                                            {
                                                objOperation = objPortType.Operations[Convert.ToInt32(strModifiedPath)];
                                            }
                                            else
                                            {
                                                objOperation = null;
                                            }
                                        }
                                        // The resolved operation's name must equal the requested
                                        // method name exactly. A null operation from an unknown
                                        // index is skipped.
                                        if (objOperation != null && objOperation.Name.Equals(str_WebMethodName))
                                        {
                                            // The overload names must match, or both be empty.
                                            // This keeps overloads of one method apart. For
                                            // example, with two "Add" overloads, only the one
                                            // whose binding input name equals
                                            // str_WebMethodOverloadedname is used.
                                            if (!string.IsNullOrEmpty(str_CurrentWebMethodOverloadedname) && str_CurrentWebMethodOverloadedname.Equals(str_WebMethodOverloadedname) || string.IsNullOrEmpty(str_CurrentWebMethodOverloadedname) && string.IsNullOrEmpty(str_WebMethodOverloadedname))
                                            {
                                                // A fresh builder holds the collection. Input parts
                                                // are numbered from 1, and output parts are numbered
                                                // from 1 again after ii is reset.
                                                strBildr_InputXml = new StringBuilder(500);
                                                strBildr_InputXml.Append("<PARAMETERCOLLECTION>");
                                                objMessage = objServiceDescription.Messages[objOperation.Messages.Input.Message.Name];

                                                // str_Mode is set to the In label before the input
                                                // parts are parsed. It is changed to the Out label
                                                // below before the output parts are parsed.
                                                str_Mode = Localization.GetString("ALResource", base.TenantName, "PD_IN_Shared"); //"In";
                                                ii = 0;
                                                foreach (MessagePart msgPart in objMessage.Parts)
                                                {
                                                    strtempInput = GetMessageParamaters(msgPart,++ii);
                                                    if (!string.IsNullOrEmpty(strtempInput))
                                                    {
                                                        strBildr_InputXml.Append(strtempInput);
                                                    }

                                                }

                                                // For a one-way operation with no output message,
                                                // the collection holds only the input parameters.
                                                if (objOperation.Messages.Output != null)
                                                {
                                                    objMessage = objServiceDescription.Messages[objOperation.Messages.Output.Message.Name];
                                                    str_Mode = Localization.GetString("ALResource", base.TenantName, "PD_OUT_Shared"); //"Out";
                                                    ii = 0;
                                                    foreach (MessagePart msgPart in objMessage.Parts)
                                                    {
                                                        strtempInput = GetMessageParamaters(msgPart,++ii);
                                                        if (!string.IsNullOrEmpty(strtempInput))
                                                        {
                                                            strBildr_InputXml.Append(strtempInput);
                                                        }
                                                    }
                                                }
                                                strBildr_InputXml.Append("</PARAMETERCOLLECTION>");
                                                // The finished collection goes through
                                                // SetParameterMode, and its result replaces the
                                                // builder's contents. So the output XML is the
                                                // changed collection.
                                                strModifiedPath = strBildr_InputXml.ToString();
                                                strModifiedPath = SetParameterMode(strModifiedPath);
                                                strBildr_InputXml.Remove(0, strBildr_InputXml.Length);
                                                strBildr_InputXml.Append(strModifiedPath);
                                                // Only the first binding operation that matches is
                                                // used. Later ones are not looked at.
                                                break;
                                            }
                                        }

                                    }
                                }
                            }
                        }

                        // An empty string here means the WSDL parsed but the service, port,
                        // binding or method was not found.
                        str_OutPutXml = strBildr_InputXml.ToString();
                    }
                    else
                    {
                        str_OutPutXml = null;
                    }
                }
                else
                {
                    str_OutPutXml = null;
                }
                // Callers must test this fetch output before they trust str_OutPutXml, which is
                // null whenever the fetch failed.
                return str_CompleteOutputXml;
            }
            catch (Exception ex)
            {
                str_OutPutXml = null;
                throw ex;
            }
        }
    }
}
