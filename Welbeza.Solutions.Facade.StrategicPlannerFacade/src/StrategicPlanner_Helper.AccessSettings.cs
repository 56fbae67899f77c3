/*
 * Reads form XML and a solution-configuration XML to build relationship fragments, relabel form
 * fields, strip attributes from a binder file, and derive access flags and group lists.
 * Configuration settings are found by fixed XPath paths, and a flag counts as on only when its
 * text, upper-cased, equals "TRUE". Each access check has a path overload, which loads the file
 * into an XPathDocument and passes its navigator on, and a navigator overload that does the work.
 * The navigator overloads search for the user's group ids through SearchConfiguration, using the
 * instance members SessionID, TenantName and CurrentLanguage, then match those ids against the
 * group list in the configuration. The group-settings readers report a requirement as on only when
 * a list node for it is also found.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Data;
using System.Xml.Schema;
using Microsoft.Win32;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        /// <summary>
        /// Writes a run of RELATIONSHIP elements into AssociationXML, taken either from a
        /// semicolon-separated FacetList or from the FACET nodes of a form file. The return value
        /// is null on every path that completes, so failures reach the caller only as exceptions.
        /// </summary>
        public string GetAssociationXMLEx(string FacetList, string FormXMLPath, ref string AssociationXML)
        {
            StringBuilder sbRelation = null;
            try
            {
                sbRelation = new StringBuilder();
                // A non-empty FacetList takes priority, and FormXMLPath is opened only when
                // FacetList is null or empty.
                if(!string.IsNullOrEmpty(FacetList))
                {
                    string[] sRelations = { ";" };
                    // RemoveEmptyEntries drops the gaps. For example, "A;B;;C" splits into A, B
                    // and C and yields <RELATIONSHIP NAME="A"/><RELATIONSHIP
                    // NAME="B"/><RELATIONSHIP NAME="C"/>.
                    string[] stringRelationships = FacetList.Split(sRelations, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string relname in stringRelationships)
                    {
                        sbRelation.AppendFormat(@"<RELATIONSHIP NAME=""{0}""/>",relname);
                    }
                    AssociationXML = sbRelation.ToString();
                }
                else
                {
                    // FormXMLPath is read as a file path or URI here, not as XML text.
                    XPathDocument xpathDoc = new XPathDocument(FormXMLPath);
                    XPathNavigator xpathNavigator = xpathDoc.CreateNavigator();
                    XPathNodeIterator nodeIterator = null;
                    // The path is relative to the root node, so it matches FACET elements under a
                    // RELATEDFACETS child of the document element.
                    nodeIterator = xpathNavigator.Select("*/RELATEDFACETS/FACET");
                    if (nodeIterator != null)
                    {
                        // FormRelationshipNodes appends into the same builder, and the builder's
                        // contents are then copied to AssociationXML.
                        FormRelationshipNodes(sbRelation, nodeIterator);
                    }
                    AssociationXML = sbRelation.ToString();
                }

                return null;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Replaces a substring in the Label attribute of each named Field element. FormXML is both
        /// the input and the output, and the method returns null when it completes.
        /// </summary>
        public string ChangeFieldLabels(ref string FormXML, string StringToReplace, string StringToReplaceWith, string[] FieldNames)
        {
            XmlDocument XMLDoc = null;
            XmlElement XMLElem = null;
            try
            {
                XMLDoc = new XmlDocument();
                // With no resolver set, external resources such as DTDs or entities referenced by
                // the XML are not fetched while loading.
                XMLDoc.XmlResolver = null;
                try
                {
                    XMLDoc.LoadXml(FormXML);
                }
                catch
                {
                    try
                    {
                        XMLDoc.Load(FormXML);
                    }
                    catch (Exception exc)
                    {
                        throw exc;
                    }
                }
                foreach (string FieldName in FieldNames)
                {
                    XMLElem = (XmlElement)XMLDoc.SelectSingleNode(@"//*/Field[@Name=""" + FieldName + @"""]");
                    if (!(XMLElem == null))
                    {
                        // String.Replace is ordinal and replaces every occurrence. For example,
                        // the label "Campaign Budget" with "Campaign" replaced by "Program"
                        // becomes "Program Budget". A missing Label reads as an empty string and
                        // is written back as an empty Label. A null or empty StringToReplace makes
                        // Replace throw.
                        XMLElem.SetAttribute("Label", XMLElem.GetAttribute("Label").Replace(StringToReplace, StringToReplaceWith));
                    }
                }
                // InnerXml serialises the whole document, including any XML declaration, back into
                // the caller's string.
                FormXML = XMLDoc.InnerXml;
                return null;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Passes the string by reference to ALSolutionCommon.DeleteFileSystemNodes, so whatever
        /// that method assigns to it is returned to the caller.
        /// </summary>
        public static void DeleteFileSystemNodes(ref string StringXML)
        {
            try
            {
                ALSolutionCommon.DeleteFileSystemNodes(ref StringXML);

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// The XmlDocument overload forwards its reference the same way, so a replaced document
        /// instance would reach the caller.
        /// </summary>
        public static void DeleteFileSystemNodes(ref XmlDocument XMLDoc)
        {
            try
            {
                ALSolutionCommon.DeleteFileSystemNodes(ref XMLDoc);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Loads the binder file, removes the Operation attribute from every FILE element, and
        /// saves the result back to the same path.
        /// </summary>
        public static void DeleteOperationFromBinder(string FileName)
        {
            XmlDocument doc = null;
            XmlNodeList xnList = null;
            try
            {
                doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(FileName);
                // Because "//FILE" is an absolute path, it searches the whole document even though
                // it is called from DocumentElement.
                xnList = doc.DocumentElement.SelectNodes("//FILE");
                foreach (XmlElement xn in xnList)
                {
                    if (xn.HasAttribute("Operation"))
                    {
                        xn.RemoveAttribute("Operation");
                    }
                }
                // The file is rewritten even when no Operation attribute was found.
                doc.Save(FileName);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Reads three access sections, each with a REQUIRED flag and a list. Every ref argument is
        /// overwritten, so incoming values are ignored. A flag stays true only if its text is
        /// "TRUE" in any case and its list node exists. The returned lists are the InnerXml of
        /// those nodes, which is markup rather than plain text.
        /// </summary>
        public static void GetGroupAcessSettings(XPathNavigator SolutionConfigNav, ref bool CompleteAccessRequired, ref bool PermittedGroupsRequired,
                                        ref bool BudgetManagerGroupRequired, ref string CompleteAccessGroupList, ref string PermittedGroupsList, ref string BudgetManagerGroupList)
        {
            XPathNavigator navCompleteAccesRequired = null;
            XPathNavigator navPermittedGroupsRequired = null;
            XPathNavigator navBudgetGroupRequired = null;
            XPathNavigator navCompleteAccessGroupList = null;
            XPathNavigator navPermittedGroupsList = null;
            XPathNavigator navBudgetGroupList = null;

            // These paths must match the configuration's element names exactly as spelled,
            // including COMPLELETEACCESS.
            navCompleteAccesRequired = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSREQUIRED");
            navPermittedGroupsRequired = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/PERMITTEDGROUPS/PERMITTEDGROUPSREQUIRED");
            navBudgetGroupRequired = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/BUDGETMANAGER/BUDGETMANAGERGROUPREQUIRED");

            // InnerXml is compared after ToUpper, so "true" and "True" match. Text with
            // surrounding whitespace or child markup does not match.
            if (navCompleteAccesRequired != null && navCompleteAccesRequired.InnerXml.ToUpper().Equals("TRUE"))
            {
                CompleteAccessRequired = true;
                navCompleteAccessGroupList = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSGROUPLIST");
                if (navCompleteAccessGroupList != null)
                {
                    CompleteAccessGroupList = navCompleteAccessGroupList.InnerXml;
                }
                else
                {
                    // A required flag is turned back off when its list node is absent, so callers
                    // never see "required" paired with no list.
                    CompleteAccessRequired = false;
                    CompleteAccessGroupList = string.Empty;
                }
            }
            else
            {
                CompleteAccessRequired = false;
                CompleteAccessGroupList = string.Empty;
            }
            if (navPermittedGroupsRequired != null && navPermittedGroupsRequired.InnerXml.ToUpper().Equals("TRUE"))
            {
                PermittedGroupsRequired = true;
                // The list node is PERMITTEDGROUPLIST, while the flag node is
                // PERMITTEDGROUPSREQUIRED.
                navPermittedGroupsList = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/PERMITTEDGROUPS/PERMITTEDGROUPLIST");
                if (navPermittedGroupsList != null)
                {
                    PermittedGroupsList = navPermittedGroupsList.InnerXml;
                }
                else
                {
                    PermittedGroupsRequired = false;
                    PermittedGroupsList = string.Empty;
                }
            }
            else
            {
                PermittedGroupsRequired = false;
                PermittedGroupsList = string.Empty;
            }
            if (navBudgetGroupRequired != null && navBudgetGroupRequired.InnerXml.ToUpper().Equals("TRUE"))
            {
                BudgetManagerGroupRequired = true;
                navBudgetGroupList = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/BUDGETMANAGER/BUDGETMANAGERGROUPLIST");
                if (navBudgetGroupList != null)
                {
                    BudgetManagerGroupList = navBudgetGroupList.InnerXml;
                }
                else
                {
                    // The fallback reuses navPermittedGroupsList, which is set only when permitted
                    // groups were required. For example, if budget is required with no budget list
                    // and permitted groups are required with a list, BudgetManagerGroupList
                    // becomes that permitted list and stays required. If permitted groups are not
                    // required, budget access is switched off, even if a PERMITTEDGROUPLIST node
                    // exists. Reordering the three sections would change this.
                    if (navPermittedGroupsList != null)
                    {
                        BudgetManagerGroupList = navPermittedGroupsList.InnerXml;
                    }
                    else
                    {
                        BudgetManagerGroupRequired = false;
                        BudgetManagerGroupList = string.Empty;
                    }
                }
            }
            else
            {
                BudgetManagerGroupRequired = false;
                BudgetManagerGroupList = string.Empty;
            }

        }

        /// <summary>
        /// Same group-access logic as the overload above, plus two out flags for the plan universe
        /// and business-unit universe settings. Every path assigns both out flags. A change to the
        /// group logic in one overload has to be repeated in the other to keep them in step.
        /// </summary>
        public static void GetGroupAcessSettings(XPathNavigator SolutionConfigNav, ref bool CompleteAccessRequired, ref bool PermittedGroupsRequired,
                                        ref bool BudgetManagerGroupRequired, ref string CompleteAccessGroupList, ref string PermittedGroupsList, ref string BudgetManagerGroupList, out bool PlanUniverseRequired, out bool BUUniverseRequired)
        {
            XPathNavigator navCompleteAccesRequired = null;
            XPathNavigator navPermittedGroupsRequired = null;
            XPathNavigator navBudgetGroupRequired = null;
            XPathNavigator navCompleteAccessGroupList = null;
            XPathNavigator navPermittedGroupsList = null;
            XPathNavigator navBudgetGroupList = null;
            XPathNavigator navPlanUniverseRequired = null;
            XPathNavigator navBUUniverseRequired = null;

            navCompleteAccesRequired = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSREQUIRED");
            navPermittedGroupsRequired = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/PERMITTEDGROUPS/PERMITTEDGROUPSREQUIRED");
            navBudgetGroupRequired = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/BUDGETMANAGER/BUDGETMANAGERGROUPREQUIRED");
            // These two paths are not anchored under GROUPACCESS, so the first matching node
            // anywhere in the configuration is used.
            navPlanUniverseRequired = SolutionConfigNav.SelectSingleNode(@"//PLANUNIVERSE/PLANUNIVERSEREQUIRED");
            navBUUniverseRequired = SolutionConfigNav.SelectSingleNode(@"//BUSINESSUNITUNIVERSE/BUSINESSUNITUNIVERSEREQUIRED");



            if (navPlanUniverseRequired != null)
            {
                // These flags use Value, the node's concatenated text, rather than InnerXml. An
                // empty or missing element gives false, and "TRUE" in any case gives true.
                if (!string.IsNullOrEmpty(navPlanUniverseRequired.Value) && navPlanUniverseRequired.Value.ToUpper() == "TRUE")
                    PlanUniverseRequired = true;
                else
                    PlanUniverseRequired = false;
            }
            else
                PlanUniverseRequired = false;

            // Same rule for the business-unit universe flag.
            if (navBUUniverseRequired != null)
            {
                if (!string.IsNullOrEmpty(navBUUniverseRequired.Value) && navBUUniverseRequired.Value.ToUpper() == "TRUE")
                    BUUniverseRequired = true;
                else
                    BUUniverseRequired = false;
            }
            else
                BUUniverseRequired = false;

            // From here on, the code repeats the first overload's handling of complete-access,
            // permitted and budget-manager groups.
            if (navCompleteAccesRequired != null && navCompleteAccesRequired.InnerXml.ToUpper().Equals("TRUE"))
            {
                CompleteAccessRequired = true;
                navCompleteAccessGroupList = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSGROUPLIST");
                if (navCompleteAccessGroupList != null)
                {
                    CompleteAccessGroupList = navCompleteAccessGroupList.InnerXml;
                }
                else
                {
                    CompleteAccessRequired = false;
                    CompleteAccessGroupList = string.Empty;
                }
            }
            else
            {
                CompleteAccessRequired = false;
                CompleteAccessGroupList = string.Empty;
            }
            if (navPermittedGroupsRequired != null && navPermittedGroupsRequired.InnerXml.ToUpper().Equals("TRUE"))
            {
                PermittedGroupsRequired = true;
                navPermittedGroupsList = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/PERMITTEDGROUPS/PERMITTEDGROUPLIST");
                if (navPermittedGroupsList != null)
                {
                    PermittedGroupsList = navPermittedGroupsList.InnerXml;
                }
                else
                {
                    PermittedGroupsRequired = false;
                    PermittedGroupsList = string.Empty;
                }
            }
            else
            {
                PermittedGroupsRequired = false;
                PermittedGroupsList = string.Empty;
            }
            if (navBudgetGroupRequired != null && navBudgetGroupRequired.InnerXml.ToUpper().Equals("TRUE"))
            {
                BudgetManagerGroupRequired = true;
                navBudgetGroupList = SolutionConfigNav.SelectSingleNode(@"//GROUPACCESS/BUDGETMANAGER/BUDGETMANAGERGROUPLIST");
                if (navBudgetGroupList != null)
                {
                    BudgetManagerGroupList = navBudgetGroupList.InnerXml;
                }
                else
                {
                    // The same fallback to the permitted list applies, and it depends on the
                    // permitted section having been processed first.
                    if (navPermittedGroupsList != null)
                    {
                        BudgetManagerGroupList = navPermittedGroupsList.InnerXml;
                    }
                    else
                    {
                        BudgetManagerGroupRequired = false;
                        BudgetManagerGroupList = string.Empty;
                    }
                }
            }
            else
            {
                BudgetManagerGroupRequired = false;
                BudgetManagerGroupList = string.Empty;
            }

        }

        /// <summary>
        /// Loads the configuration file from SolutionConfigPath and delegates to the navigator
        /// overload. A missing or malformed file throws before any flag is set.
        /// </summary>
        public string CheckForCompleteAccess(string SolutionConfigPath, string UserID, ref bool CompleteAccessRequired, ref bool CommpleteAccessFlag)
        {
            XPathDocument SolutionConfigDoc = null;
            XPathNavigator SolutionConfigNav = null;
            try
            {
                SolutionConfigDoc = new XPathDocument(SolutionConfigPath);
                SolutionConfigNav = SolutionConfigDoc.CreateNavigator();
                return CheckForCompleteAccess(SolutionConfigNav, UserID, ref  CompleteAccessRequired, ref  CommpleteAccessFlag);
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }
        /// <summary>
        /// Decides whether complete access is required and whether the user belongs to a
        /// complete-access group. It returns the search error string, or null when no search was
        /// needed or the search succeeded. The flag path here is not anchored under GROUPACCESS,
        /// unlike the one in GetGroupAcessSettings.
        /// </summary>
        public string CheckForCompleteAccess(XPathNavigator SolutionConfigNav, string UserID, ref bool CompleteAccessRequired, ref bool CommpleteAccessFlag)
        {
            SearchConfiguration objSearchConfiguration = null;
            StringBuilder Query = null;
            string strError = null;
            string strSearchResults = null;
            XPathDocument UserGrpDoc = null;
            XPathNavigator UserGrpNav = null;
            System.Xml.XPath.XPathNodeIterator UserGrpNodeIterator = null;
            XPathNavigator ConfigGrpNav = null;
            XPathNavigator CompleteAccessNav = null;
            try
            {
                // Both outputs are reset first, so a caller's earlier values cannot survive a "not
                // required" result or a failed search.
                CompleteAccessRequired = false;
                CommpleteAccessFlag = false;
                CompleteAccessNav = SolutionConfigNav.SelectSingleNode(@"//COMPLELETEACCESS/COMPLELETEACCESSREQUIRED");
                if (CompleteAccessNav != null && CompleteAccessNav.InnerXml.ToUpper().Equals("TRUE"))
                {
                    CompleteAccessRequired = true;
                }

                if (CompleteAccessRequired)
                {
                    // The search object is built from the session members and the UserID passed
                    // in, not from a separate session user.
                    objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    Query = new StringBuilder();
                    // The query asks for the user whose USERID equals UserID, with GROUPID
                    // selected through the GROUP_MEMBERUSER relationship, so the result lists that
                    // user's groups. Argument {2} fills both the SESSIONINFO UserID and the filter
                    // value.
                    Query.AppendFormat(
                                          @"<SEARCH>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECT>USER</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
				                                            <FILTERID>1</FILTERID>
				                                            <EXPRESSION>USERID</EXPRESSION>
				                                            <OPERATOR>EQUALTO</OPERATOR>
				                                            <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
				                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
			                                            </FILTER>
                                                    </FILTERLIST> 
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>USERID</FIELDNAME>
	                                                        <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <RELATIONSHIP NAME='GROUP_MEMBERUSER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>GROUPID</FIELDNAME>
	                                                            <ALIAS>GROUPID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>	  
                                                </TARGETENTITY>                                                    
                                              </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID);

                    // A non-null strError marks a failed search. The results are then not parsed,
                    // the flag stays false, and the error is returned.
                    strError = objSearchConfiguration.GetHierarchialData(Query.ToString(), ref strSearchResults);
                    if (strError == null)
                    {
                        // Every GROUPID element at any depth of the result is treated as one of
                        // the user's group ids.
                        UserGrpDoc = new XPathDocument(new StringReader(strSearchResults));
                        UserGrpNav = UserGrpDoc.CreateNavigator();

                        UserGrpNodeIterator = UserGrpNav.Select("//GROUPID");
                        while (UserGrpNodeIterator.MoveNext())
                        {
                            // Looks for a RestrictedGroupList whose GROUPID child equals the
                            // current group id. For example, if the user's groups are G1 and G2
                            // and the list holds only G2, the first pass finds nothing and the
                            // second sets the flag and stops the loop.
                            ConfigGrpNav = SolutionConfigNav.SelectSingleNode(@"//COMPLELETEACCESS/COMPLELETEACCESSGROUPLIST/FilterCollection/RestrictedGroupList[GROUPID=""" + UserGrpNodeIterator.Current.InnerXml + @"""]");
                            if (ConfigGrpNav != null)
                            {
                                CommpleteAccessFlag = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    CommpleteAccessFlag = false;
                }
                // Returns null both when complete access is not required and when the search
                // succeeded with no match.
                return strError;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Loads the configuration and delegates to the navigator overload with two outputs.
        /// </summary>
        public string CheckForBudgetManagerAccess(string SolutionConfigPath, string UserID, ref bool BudgetMangerGroupAccessRequired, ref bool BudgetMangerFlag)
        {
            XPathDocument SolutionConfigDoc = null;
            XPathNavigator SolutionConfigNav = null;
            try
            {
                SolutionConfigDoc = new XPathDocument(SolutionConfigPath);
                SolutionConfigNav = SolutionConfigDoc.CreateNavigator();
                return CheckForBudgetManagerAccess(SolutionConfigNav, UserID, ref  BudgetMangerGroupAccessRequired, ref  BudgetMangerFlag);
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Loads the configuration and delegates to the navigator overload that also reports
        /// ShowallBudgets.
        /// </summary>
        public string CheckForBudgetManagerAccess(string SolutionConfigPath, string UserID, ref bool BudgetMangerGroupAccessRequired, 
            ref bool BudgetMangerFlag, ref bool ShowallBudgets)
        {
            XPathDocument SolutionConfigDoc = null;
            XPathNavigator SolutionConfigNav = null;
            try
            {
                SolutionConfigDoc = new XPathDocument(SolutionConfigPath);
                SolutionConfigNav = SolutionConfigDoc.CreateNavigator();
                return CheckForBudgetManagerAccess(SolutionConfigNav, UserID, ref  BudgetMangerGroupAccessRequired, ref  BudgetMangerFlag, ref ShowallBudgets);
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Same flow as CheckForCompleteAccess, but it reads the BUDGETMANAGER section. Membership
        /// is checked only against BUDGETMANAGERGROUPLIST. It does not fall back to the
        /// permitted-groups list the way GetGroupAcessSettings does.
        /// </summary>
        public string CheckForBudgetManagerAccess(XPathNavigator SolutionConfigNav, string UserID, ref bool BudgetMangerGroupAccessRequired, ref bool BudgetMangerFlag)
        {
            SearchConfiguration objSearchConfiguration = null;
            StringBuilder Query = null;
            string strError = null;
            string strSearchResults = null;
            XPathDocument UserGrpDoc = null;
            XPathNavigator UserGrpNav = null;
            System.Xml.XPath.XPathNodeIterator UserGrpNodeIterator = null;
            XPathNavigator ConfigGrpNav = null;
            XPathNavigator BudgetMangerNav = null;
            try
            {
                // Outputs are reset before anything is read, so every exit path leaves them
                // defined.
                BudgetMangerGroupAccessRequired = false;
                BudgetMangerFlag = false;
                BudgetMangerNav = SolutionConfigNav.SelectSingleNode(@"//BUDGETMANAGER/BUDGETMANAGERGROUPREQUIRED");
                if (BudgetMangerNav != null && BudgetMangerNav.InnerXml.ToUpper().Equals("TRUE"))
                {
                    BudgetMangerGroupAccessRequired = true;
                }

                if (BudgetMangerGroupAccessRequired)
                {
                    objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    Query = new StringBuilder();
                    Query.AppendFormat(
                                          @"<SEARCH>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECT>USER</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}' />
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
				                                            <FILTERID>1</FILTERID>
				                                            <EXPRESSION>USERID</EXPRESSION>
				                                            <OPERATOR>EQUALTO</OPERATOR>
				                                            <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
				                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
			                                            </FILTER>
                                                    </FILTERLIST> 
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>USERID</FIELDNAME>
	                                                        <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <RELATIONSHIP NAME='GROUP_MEMBERUSER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>GROUPID</FIELDNAME>
	                                                            <ALIAS>GROUPID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>	  
                                                </TARGETENTITY>                                                    
                                              </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID);

                    // When the search reports an error, BudgetMangerFlag stays false and the error
                    // is passed back to the caller.
                    strError = objSearchConfiguration.GetHierarchialData(Query.ToString(), ref strSearchResults);
                    if (strError == null)
                    {
                        UserGrpDoc = new XPathDocument(new StringReader(strSearchResults));
                        UserGrpNav = UserGrpDoc.CreateNavigator();

                        UserGrpNodeIterator = UserGrpNav.Select("//GROUPID");
                        while (UserGrpNodeIterator.MoveNext())
                        {
                            // The first of the user's groups that appears in the budget-manager
                            // list sets the flag, and the remaining groups are not checked.
                            ConfigGrpNav = SolutionConfigNav.SelectSingleNode(@"//BUDGETMANAGER/BUDGETMANAGERGROUPLIST/FilterCollection/RestrictedGroupList[GROUPID=""" + UserGrpNodeIterator.Current.InnerXml + @"""]");
                            if (ConfigGrpNav != null)
                            {
                                BudgetMangerFlag = true;
                                break;
                            }
                        }
                    }
                }
                return strError;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Like the four-argument navigator overload, plus ShowallBudgets. ShowallBudgets can
        /// become true only for a user who matched a budget-manager group, so a non-member never
        /// gets it even when SHOWALLBUDGETS is TRUE.
        /// </summary>
        public string CheckForBudgetManagerAccess(XPathNavigator SolutionConfigNav, string UserID, ref bool BudgetMangerGroupAccessRequired, ref bool BudgetMangerFlag, ref bool ShowallBudgets)
        {
            SearchConfiguration objSearchConfiguration = null;
            StringBuilder Query = null;
            string strError = null;
            string strSearchResults = null;
            XPathDocument UserGrpDoc = null;
            XPathNavigator UserGrpNav = null;
            System.Xml.XPath.XPathNodeIterator UserGrpNodeIterator = null;
            XPathNavigator ConfigGrpNav = null;
            XPathNavigator BudgetMangerNav = null;
            XPathNavigator ShowallBudgetNav = null;
            try
            {
                BudgetMangerGroupAccessRequired = false;
                BudgetMangerFlag = false;
                // ShowallBudgets is cleared together with the other outputs, so it is false on
                // every early or failing exit.
                ShowallBudgets = false;
                BudgetMangerNav = SolutionConfigNav.SelectSingleNode(@"//BUDGETMANAGER/BUDGETMANAGERGROUPREQUIRED");
                if (BudgetMangerNav != null && BudgetMangerNav.InnerXml.ToUpper().Equals("TRUE"))
                {
                    BudgetMangerGroupAccessRequired = true;
                }

                if (BudgetMangerGroupAccessRequired)
                {
                    objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    Query = new StringBuilder();
                    Query.AppendFormat(
                                          @"<SEARCH>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECT>USER</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
				                                            <FILTERID>1</FILTERID>
				                                            <EXPRESSION>USERID</EXPRESSION>
				                                            <OPERATOR>EQUALTO</OPERATOR>
				                                            <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
				                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
			                                            </FILTER>
                                                    </FILTERLIST> 
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>USERID</FIELDNAME>
	                                                        <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <RELATIONSHIP NAME='GROUP_MEMBERUSER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>GROUPID</FIELDNAME>
	                                                            <ALIAS>GROUPID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>	  
                                                </TARGETENTITY>                                                    
                                              </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID);

                    strError = objSearchConfiguration.GetHierarchialData(Query.ToString(), ref strSearchResults);
                    if (strError == null)
                    {
                        UserGrpDoc = new XPathDocument(new StringReader(strSearchResults));
                        UserGrpNav = UserGrpDoc.CreateNavigator();

                        UserGrpNodeIterator = UserGrpNav.Select("//GROUPID");
                        while (UserGrpNodeIterator.MoveNext())
                        {
                            ConfigGrpNav = SolutionConfigNav.SelectSingleNode(@"//BUDGETMANAGER/BUDGETMANAGERGROUPLIST/FilterCollection/RestrictedGroupList[GROUPID=""" + UserGrpNodeIterator.Current.InnerXml + @"""]");
                            if (ConfigGrpNav != null)
                            {
                                BudgetMangerFlag = true;
                                // SHOWALLBUDGETS is read only after a membership match, and it
                                // must be "TRUE" in any case to turn the option on.
                                ShowallBudgetNav = SolutionConfigNav.SelectSingleNode(@"//BUDGETMANAGER/SHOWALLBUDGETS");
                                if (ShowallBudgetNav != null && ShowallBudgetNav.InnerXml.ToUpper().Equals("TRUE"))
                                {
                                    ShowallBudgets = true;
                                }
                                break;
                            }
                        }
                    }
                }
                return strError;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Sets HideField and EditField for the activity type selector from the activity level, the
        /// approval status and two configuration switches. The defaults are shown and editable, and
        /// a missing switch keeps the default. For example, level "1" with
        /// CAMPAIGNLEVELTYPESELECTION set to FALSE hides the field. Level "2" with
        /// TYPESELECTIONAFTERAPPROVAL set to FALSE and status "1" leaves the field shown but not
        /// editable.
        /// </summary>
        public void HideActivityTypeSelection(XPathNavigator SolutionConfigNav, string ActivityLevel, string ActivityApprovalStatus, ref bool HideField, ref bool EditField)
        {
            XPathNavigator NavHideCampaignTypeSelection = null;
            XPathNavigator NavCampaignTypeSelectionComplete = null;

            HideField = false;
            EditField = true;
            // The levels and statuses are compared as exact strings, so only "1" triggers each
            // rule.
            if (ActivityLevel == "1")
            {
                NavHideCampaignTypeSelection = SolutionConfigNav.SelectSingleNode(@"//CAMPAIGNLEVELTYPESELECTION");
                if (NavHideCampaignTypeSelection != null && NavHideCampaignTypeSelection.InnerXml.ToUpper().Equals("FALSE"))
                    HideField = true;
            }
            // The approval rule is skipped for a hidden field, so EditField stays true whenever
            // HideField is true.
            if (!HideField)
            {
                NavCampaignTypeSelectionComplete = SolutionConfigNav.SelectSingleNode(@"//TYPESELECTIONAFTERAPPROVAL");
                if (NavCampaignTypeSelectionComplete != null && NavCampaignTypeSelectionComplete.InnerXml.ToUpper().Equals("FALSE"))
                {
                    if (ActivityApprovalStatus == "1")
                        EditField = false;
                }

            }

        }

        /// <summary>
        /// Returns true only when an AUTOGENERATEACTIVITYNUMBER node exists and its text is "TRUE"
        /// in any case. A missing node, or any other text, gives false.
        /// </summary>
        public bool ActivityNumberAutoGenerated(XPathNavigator SolutionConfigNav)
        {
            XPathNavigator ActivityNumberAutoGeneratedSettings = SolutionConfigNav.SelectSingleNode(@"//AUTOGENERATEACTIVITYNUMBER");
            if (ActivityNumberAutoGeneratedSettings != null && ActivityNumberAutoGeneratedSettings.InnerXml.ToUpper().Equals("TRUE"))
            {
                return true;
            }
            return false;
        }

    }
}
