/*
 * Gathers configuration and lookup data for strategic plans. It trims plan XML down to a few
 * fields for notifications and reads per-activity-type settings from a tenant XML configuration
 * file. It converts activity types between path, name and ID through a flattened named hierarchy
 * cached in the session temp folder, and filters a saved user-selection file against an invitee
 * list. It also queries forecast configuration records by fiscal year. The two
 * getPathForSelectedActivityType overloads depend on getFlatNamedHierarchyValue writing the cache
 * file, which they trigger themselves when the file is absent. The forecast methods each build a
 * SEARCH request carrying CurrentLanguage, TenantName, UserID and SessionID for
 * SearchConfiguration.GetHierarchialData; a blank fiscal year yields error XML from
 * PrepareErrorXML instead of a query.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        /// <summary>
        /// Builds a notification fragment by copying the outer XML of up to seven plan children,
        /// always in the order PLANID, TITLE, DESCRIPTION, FISCALYEAR, FROMDATE, TODATE,
        /// BUSINESSUNIT_FOR_PLAN, whatever their order in the input. The result has no wrapping
        /// root, and a missing child is simply left out. For example, a plan holding only TITLE and
        /// PLANID yields "&lt;PLANID&gt;..&lt;/PLANID&gt;&lt;TITLE&gt;..&lt;/TITLE&gt;". Only the
        /// first match of each name is copied.
        /// </summary>
        private string PlanNotificationAdditionalInfo(string str_PlanDetailsXML)
        {
            XPathDocument xPathDoc_PlanDetails = null;
            XPathNavigator xPathNav_PlanDetails = null;
            XPathNavigator xPathNav_PlanElement = null;
            XPathNavigator xPathNav_PlanDetail = null;
            StringBuilder strBuilder_PlanDetails = null;

            // The input must be well-formed XML; XPathDocument parses it here and throws on bad
            // markup.
            xPathDoc_PlanDetails = new XPathDocument(new StringReader(str_PlanDetailsXML));
            xPathNav_PlanDetails = xPathDoc_PlanDetails.CreateNavigator();
            strBuilder_PlanDetails = new StringBuilder(100);

            // Accepts either a PLANCOLLECTION root wrapping the plan or a bare PLAN root; when a
            // collection holds several plans, only the first is used.
            xPathNav_PlanElement = xPathNav_PlanDetails.SelectSingleNode("PLANCOLLECTION/PLAN");
            if (xPathNav_PlanElement == null)
            {
                // Precondition: the input has a PLAN element in one of these two places, since the
                // lookups below are made on this navigator with no null check.
                xPathNav_PlanElement = xPathNav_PlanDetails.SelectSingleNode("PLAN");
            }

            // Each block below copies one child's full element markup, tags included, so the
            // caller receives XML rather than bare values.
            xPathNav_PlanDetail = xPathNav_PlanElement.SelectSingleNode("PLANID");
            if (xPathNav_PlanDetail != null)
            {
                strBuilder_PlanDetails.Append(xPathNav_PlanDetail.OuterXml);
            }

            xPathNav_PlanDetail = xPathNav_PlanElement.SelectSingleNode("TITLE");
            if (xPathNav_PlanDetail != null)
            {
                strBuilder_PlanDetails.Append(xPathNav_PlanDetail.OuterXml);
            }

            xPathNav_PlanDetail = xPathNav_PlanElement.SelectSingleNode("DESCRIPTION");
            if (xPathNav_PlanDetail != null)
            {
                strBuilder_PlanDetails.Append(xPathNav_PlanDetail.OuterXml);
            }

            xPathNav_PlanDetail = xPathNav_PlanElement.SelectSingleNode("FISCALYEAR");
            if (xPathNav_PlanDetail != null)
            {
                strBuilder_PlanDetails.Append(xPathNav_PlanDetail.OuterXml);
            }

            xPathNav_PlanDetail = xPathNav_PlanElement.SelectSingleNode("FROMDATE");
            if (xPathNav_PlanDetail != null)
            {
                strBuilder_PlanDetails.Append(xPathNav_PlanDetail.OuterXml);
            }

            xPathNav_PlanDetail = xPathNav_PlanElement.SelectSingleNode("TODATE");
            if (xPathNav_PlanDetail != null)
            {
                strBuilder_PlanDetails.Append(xPathNav_PlanDetail.OuterXml);
            }

            xPathNav_PlanDetail = xPathNav_PlanElement.SelectSingleNode("BUSINESSUNIT_FOR_PLAN");
            if (xPathNav_PlanDetail != null)
            {
                strBuilder_PlanDetails.Append(xPathNav_PlanDetail.OuterXml);
            }

            // An empty string comes back when the plan has none of the seven children.
            return strBuilder_PlanDetails.ToString();
        }

        /// <summary>
        /// Reads the tenant's ICMConfiguration file and picks the CONFIGURATION whose ACTIVITYTYPES
        /// list contains an NHVALUE equal to str_ActivityTypeName. It returns, through
        /// str_ReturnData, one kind of data chosen by str_FetchValueFor. str_ReturnData is set to
        /// null when the file path is empty or no configuration matches. It keeps the caller's
        /// value when str_FetchValueFor matches none of the four cases, or when the FORMS,
        /// BRIEFTYPES or PROJECTTYPES case finds nothing, so callers should initialize it.
        /// </summary>
        public void FetchDataFromICMConfig(string str_ICMConfigName, string str_ActivityTypeName, string str_FetchValueFor, ref string str_ReturnData)
        {
            string str_ICMConfigPath = null;
            XPathDocument Icm_Config_OBject = null;
            XPathNavigator Nav_ActivityType = null;
            XPathNodeIterator xni_FetchValueFor = null;

            try
            {
                // The path comes from the common configuration lookup for this tenant and the
                // StrategicPlanner module; an empty result ends the method with null before any
                // file is opened.
                str_ICMConfigPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, "StrategicPlanner", "", "ICMConfiguration");

                if (!string.IsNullOrEmpty(str_ICMConfigPath))
                {
                    Icm_Config_OBject = new XPathDocument(str_ICMConfigPath);

                    // The predicate matches a CONFIGURATION if any NHVALUE under
                    // ACTIVITYTYPES/ACTIVITYTYPE equals the name, since XPath compares a node-set
                    // with a string node by node; only the first such CONFIGURATION is used.
                    Nav_ActivityType = Icm_Config_OBject.CreateNavigator().SelectSingleNode("ICMCONFIGURATION/CONFIGURATION[ACTIVITYTYPES/ACTIVITYTYPE/NHVALUE=" + Welbeza.ALXmlUtil.GetXpathValueString(str_ActivityTypeName) + "]");
                }
                else
                {
                    str_ReturnData = null;
                    return;
                }

                if (Nav_ActivityType != null)
                {
                    switch (str_FetchValueFor)
                    {
                        case "FACETTYPES":
                            {
                                // descendant:: picks FACETTYPE elements at any depth below the
                                // configuration, in document order; each becomes one RELATIONSHIPS
                                // entry holding its whole text value after
                                // TrimAndReplaceSpecialChars.
                                xni_FetchValueFor = Nav_ActivityType.Select("descendant::FACETTYPE");

                                StringBuilder strBuilder_RelationshipData = new StringBuilder(100);
                                // This case always writes str_ReturnData: with no FACETTYPE
                                // elements the result is the empty
                                // "<RELATIONSHIPCOLLECTION></RELATIONSHIPCOLLECTION>".
                                strBuilder_RelationshipData.Append("<RELATIONSHIPCOLLECTION>");

                                while (xni_FetchValueFor.MoveNext())
                                {
                                    strBuilder_RelationshipData.Append("<RELATIONSHIPS>");
                                    strBuilder_RelationshipData.AppendFormat("<RELATIONSHIPNAME>{0}</RELATIONSHIPNAME>", ALSolutionCommon.TrimAndReplaceSpecialChars(xni_FetchValueFor.Current.Value));
                                    strBuilder_RelationshipData.Append("</RELATIONSHIPS>");
                                }

                                strBuilder_RelationshipData.Append("</RELATIONSHIPCOLLECTION>");
                                str_ReturnData = strBuilder_RelationshipData.ToString();
                            }
                            break;
                        case "FORMS":
                            {
                                XPathNavigator xpn_FormName = null;

                                // Returns the text of the first FORMS/FORM/FORMNAME only, as a
                                // plain string rather than XML; str_ReturnData is untouched when
                                // the element is missing.
                                xpn_FormName = Nav_ActivityType.SelectSingleNode("FORMS/FORM/FORMNAME");
                                if (xpn_FormName != null && xpn_FormName.Value != null)
                                {
                                    str_ReturnData = xpn_FormName.Value;
                                }
                            }
                            break;
                        case "BRIEFTYPES":
                            {
                                xni_FetchValueFor = Nav_ActivityType.Select("descendant::BRIEFTYPE");
                                StringBuilder strBuilder_RelationshipData = new StringBuilder(100);

                                // Unlike FACETTYPES, an empty match set produces no collection at
                                // all and leaves str_ReturnData as it was.
                                if (xni_FetchValueFor.Count > 0)
                                {
                                    strBuilder_RelationshipData.Append("<BRIEFCOLLECTION>");

                                    while (xni_FetchValueFor.MoveNext())
                                    {
                                        strBuilder_RelationshipData.Append("<BRIEFTYPE>");
                                        // Each BRIEFTYPE is expected to carry BRIEFTYPENAME and
                                        // BRIEFTYPEID children, as their values are read directly;
                                        // the name passes through TrimAndReplaceSpecialChars but
                                        // the ID is written as it stands.
                                        strBuilder_RelationshipData.AppendFormat("<BRIEFTYPENAME>{0}</BRIEFTYPENAME>", ALSolutionCommon.TrimAndReplaceSpecialChars(xni_FetchValueFor.Current.SelectSingleNode("BRIEFTYPENAME").Value));
                                        strBuilder_RelationshipData.AppendFormat("<BRIEFTYPEID>{0}</BRIEFTYPEID>", xni_FetchValueFor.Current.SelectSingleNode("BRIEFTYPEID").Value);
                                        strBuilder_RelationshipData.Append("</BRIEFTYPE>");
                                    }

                                    strBuilder_RelationshipData.Append("</BRIEFCOLLECTION>");
                                    str_ReturnData = strBuilder_RelationshipData.ToString();
                                }
                            }
                            break;
                        case "PROJECTTYPES":
                            {
                                xni_FetchValueFor = Nav_ActivityType.Select("descendant::PROJECTTYPE");
                                StringBuilder strBuilder_RelationshipData = new StringBuilder(100);

                                if (xni_FetchValueFor.Count > 0)
                                {
                                    strBuilder_RelationshipData.Append("<PROJECTTYPECOLLECTION>");

                                    while (xni_FetchValueFor.MoveNext())
                                    {
                                        strBuilder_RelationshipData.Append("<PROJECTTYPE>");
                                        // The configuration's PROJECTTYPENAME and PROJECTTYPEID
                                        // are written out under the tags PROCESSNAME and
                                        // WORKFLOWPROCESSID, so callers read those names. As with
                                        // briefs, only the name is passed through
                                        // TrimAndReplaceSpecialChars.
                                        strBuilder_RelationshipData.AppendFormat("<PROCESSNAME>{0}</PROCESSNAME>", ALSolutionCommon.TrimAndReplaceSpecialChars(xni_FetchValueFor.Current.SelectSingleNode("PROJECTTYPENAME").Value));
                                        strBuilder_RelationshipData.AppendFormat("<WORKFLOWPROCESSID>{0}</WORKFLOWPROCESSID>", xni_FetchValueFor.Current.SelectSingleNode("PROJECTTYPEID").Value);
                                        strBuilder_RelationshipData.Append("</PROJECTTYPE>");
                                    }
                                    strBuilder_RelationshipData.Append("</PROJECTTYPECOLLECTION>");
                                    str_ReturnData = strBuilder_RelationshipData.ToString();
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // No CONFIGURATION lists this activity type, so the caller gets null whatever
                    // str_FetchValueFor asked for.
                    str_ReturnData = null;
                    return;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Asks NHFacade for the flattened values of one named hierarchy, each value described by
        /// its path (VALUETYPE PATH). It caches the returned XML as
        /// &lt;id&gt;_MarketingActivityTypeFlattenedValues.XML in the session temp folder. The two
        /// getPathForSelectedActivityType overloads read that same file name, so the naming pattern
        /// must stay identical in all three places.
        /// </summary>
        public void getFlatNamedHierarchyValue(string str_namedHierarchyID)
        {
            StringBuilder strBuilder_NamedHierarchyRequestXML = null;
            string str_QueryString = null;
            string str_NamedHierarchyFlattenedValues = null;
            NHFacade objNHFacade = null;
            StringBuilder strBuilder_FilePath = null;
            strBuilder_NamedHierarchyRequestXML = new StringBuilder(100);

            strBuilder_FilePath = new StringBuilder(100);

            objNHFacade = new Welbeza.Solutions.Facade.TMSFacade.NHFacade(SessionID, UserID, TenantName, CurrentLanguage);
            strBuilder_NamedHierarchyRequestXML.Append("<NAMEDHIERARCHYCOLLECTION>");
            strBuilder_NamedHierarchyRequestXML.Append("<NAMEDHIERARCHY>");
            strBuilder_NamedHierarchyRequestXML.AppendFormat("<ID>{0}</ID>", str_namedHierarchyID);
            strBuilder_NamedHierarchyRequestXML.Append("<VALUETYPE>PATH</VALUETYPE>");
            // FetchObsoleteValues is read when the cache is built, so the cached file reflects the
            // flag at that moment; later lookups that find the file on disk reuse it whatever the
            // flag is then.
            if (FetchObsoleteValues)
            {
                strBuilder_NamedHierarchyRequestXML.Append("<FETCHOBSOLETEVALUES>TRUE</FETCHOBSOLETEVALUES>");
            }
            else
            {
                strBuilder_NamedHierarchyRequestXML.Append("<FETCHOBSOLETEVALUES>FALSE</FETCHOBSOLETEVALUES>");
            }
            strBuilder_NamedHierarchyRequestXML.Append("</NAMEDHIERARCHY>");
            strBuilder_NamedHierarchyRequestXML.Append("</NAMEDHIERARCHYCOLLECTION>");

            // The file is written only when this return is null or empty, with the hierarchy XML
            // taken from str_QueryString. A non-empty return leaves no file and raises nothing
            // here.
            str_NamedHierarchyFlattenedValues = objNHFacade.GetFlattenedNamedHierarchyValues(strBuilder_NamedHierarchyRequestXML.ToString(), ref str_QueryString);

            if (string.IsNullOrEmpty(str_NamedHierarchyFlattenedValues))
            {
                string str_FlattenedValuesFileName = str_namedHierarchyID + "_MarketingActivityTypeFlattenedValues.XML";
                // Path.GetFileName keeps only the part after the last directory separator, so the
                // name differs from itself whenever the ID carries one. For example, ID "a\b"
                // gives "b_MarketingActivityTypeFlattenedValues.XML" and is refused before
                // anything is written.
                if (Path.GetFileName(str_FlattenedValuesFileName) != str_FlattenedValuesFileName)
                {
                    throw new ArgumentException("Invalid named hierarchy ID.", "str_namedHierarchyID");
                }
                // The temp path is joined to the file name with no separator added, exactly as in
                // the getPathForSelectedActivityType overloads, so writer and readers resolve to
                // the same file.
                strBuilder_FilePath.AppendFormat("{0}{1}", ALSolutionCommon.GetTempPath(SessionID), str_FlattenedValuesFileName);
                // WriteAllText replaces any earlier file of the same name.
                System.IO.File.WriteAllText(strBuilder_FilePath.ToString(), str_QueryString);
            }
        }

        /// <summary>
        /// Converts an activity type path into its name and ID using the cached flattened hierarchy
        /// file. The path arrives with $ALP$ standing for each backslash; for example
        /// "Events$ALP$Webinar" is searched as "Events\Webinar". The ref outputs change only when a
        /// VALUE with exactly that Path attribute exists, and an empty path leaves them as passed.
        /// </summary>
        public void getPathForSelectedActivityType(string str_ActivityTypePath, ref string str_ActivityTypeID, ref string str_ActivityTypeName)
        {
            XPathDocument xPathdoc_NH = null;
            XPathNavigator xPathnav_NH = null;
            XPathNavigator xPathNav = null;
            string str_ActivityTypesNamedHierachyID = null;
            StringBuilder strBuilder_FilePath = null;

            try
            {
                // Both overloads work on this one fixed hierarchy ID, which names the cache file
                // and is handed to getFlatNamedHierarchyValue when the file must be built.
                str_ActivityTypesNamedHierachyID = "857819057";
                strBuilder_FilePath = new StringBuilder(100);

                strBuilder_FilePath.AppendFormat("{0}{1}", ALSolutionCommon.GetTempPath(SessionID), str_ActivityTypesNamedHierachyID + "_MarketingActivityTypeFlattenedValues.XML");

                // The file is built only when missing; once present it is reused as is, with no
                // check of its age or contents.
                if (!System.IO.File.Exists(strBuilder_FilePath.ToString()))
                {
                    getFlatNamedHierarchyValue(str_ActivityTypesNamedHierachyID);
                }

                // If getFlatNamedHierarchyValue returned without writing the file, loading it here
                // fails and the exception is rethrown from the catch below.
                xPathdoc_NH = new XPathDocument(strBuilder_FilePath.ToString());

                if (xPathdoc_NH != null)
                {
                    xPathnav_NH = xPathdoc_NH.CreateNavigator();
                }

                if (!string.IsNullOrEmpty(str_ActivityTypePath))
                {
                    str_ActivityTypePath = str_ActivityTypePath.Replace("$ALP$", "\\");
                    // The // steps find VALUE elements at any depth under any VALUELIST, and the
                    // first whose Path equals the decoded path is used.
                    xPathNav = xPathnav_NH.SelectSingleNode("NAMEDHIERARCHYCOLLECTION//VALUELIST//VALUE[@Path=" + Welbeza.ALXmlUtil.GetXpathValueString(str_ActivityTypePath) + "]");

                    if (xPathNav != null)
                    {
                        // The element's Value is its full text content, taken as the display name,
                        // while the ID comes from its ID attribute; GetAttribute gives an empty
                        // string when that attribute is absent.
                        str_ActivityTypeName = xPathNav.Value;
                        str_ActivityTypeID = xPathNav.GetAttribute("ID", "");
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Finds the $ALP$-encoded path of an activity type, by ID when str_ActivityTypeID is
        /// non-empty and otherwise by str_ActivityTypeName. The ID wins whenever both are given.
        /// str_ActivityTypePath keeps its passed value when nothing matches or both inputs are
        /// empty.
        /// </summary>
        public void getPathForSelectedActivityType(string str_ActivityTypeID, string str_ActivityTypeName, ref string str_ActivityTypePath)
        {
            XPathDocument xPathdoc_NH = null;
            XPathNavigator xPathnav_NH = null;
            XPathNavigator xPathNav = null;
            string str_ActivityTypesNamedHierachyID = null;
            StringBuilder strBuilder_FilePath = null;

            try
            {
                str_ActivityTypesNamedHierachyID = "857819057";
                strBuilder_FilePath = new StringBuilder(100);

                strBuilder_FilePath.AppendFormat("{0}{1}", ALSolutionCommon.GetTempPath(SessionID), str_ActivityTypesNamedHierachyID + "_MarketingActivityTypeFlattenedValues.XML");

                if (!System.IO.File.Exists(strBuilder_FilePath.ToString()))
                {
                    getFlatNamedHierarchyValue(str_ActivityTypesNamedHierachyID);
                }

                xPathdoc_NH = new XPathDocument(strBuilder_FilePath.ToString());

                if (xPathdoc_NH != null)
                {
                    xPathnav_NH = xPathdoc_NH.CreateNavigator();
                }

                if (!string.IsNullOrEmpty(str_ActivityTypeID))
                {
                    // Matches on the ID attribute; in this branch only the path is sent back.
                    xPathNav = xPathnav_NH.SelectSingleNode("NAMEDHIERARCHYCOLLECTION//VALUELIST//VALUE[@ID=" + Welbeza.ALXmlUtil.GetXpathValueString(str_ActivityTypeID) + "]");
                    if (xPathNav != null)
                    {
                        str_ActivityTypePath = xPathNav.GetAttribute("Path", "");
                        // Turns each backslash back into $ALP$, the same encoded form the first
                        // overload accepts; "Events\Webinar" becomes "Events$ALP$Webinar".
                        str_ActivityTypePath = str_ActivityTypePath.Replace("\\", "$ALP$");
                    }
                }
                else if (!string.IsNullOrEmpty(str_ActivityTypeName))
                {

                    // This branch compares str_ActivityTypeName with the Path attribute after the
                    // same $ALP$ decoding, so the caller must pass a path here; the decoded string
                    // stays local because the parameter is not ref.
                    str_ActivityTypeName = str_ActivityTypeName.Replace("$ALP$", "\\");
                    xPathNav = xPathnav_NH.SelectSingleNode("NAMEDHIERARCHYCOLLECTION//VALUELIST//VALUE[@Path=" + Welbeza.ALXmlUtil.GetXpathValueString(str_ActivityTypeName) + "]");
                    if (xPathNav != null)
                    {
                        str_ActivityTypePath = xPathNav.GetAttribute("Path", "");
                        str_ActivityTypePath = str_ActivityTypePath.Replace("\\", "$ALP$");
                        // Only this branch also fills str_ActivityTypeID, since here the ID was
                        // not the input.
                        str_ActivityTypeID = xPathNav.GetAttribute("ID", "");
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Rewrites a saved user-selection file in the session temp folder, taking
        /// str_PermittedGroupsAndUsersXML as the new document. Its SelectedUsersList is replaced
        /// with the USER entries from the file's current list whose USERID appears in the current
        /// user's invitee file. The result is then saved over the same file.
        /// </summary>
        public void SetSelectedUsersXML(string str_PermittedGroupsAndUsersXML, string str_PermittedGroupsAndUsersFile, string str_InviteeUsersFile)
        {
            XPathDocument Doc_PermittedUsersAndGroups = null;
            XPathNavigator Nav_PermittedUsersAndGroups = null;
            StringBuilder Str_PermittedUsersAndGroups = null;
            XmlDocument Xml_Doc_UsersAndGroups = null;
            XmlElement Xml_Ele_SelectedUsers = null;
            StringBuilder Str_InviteeUsers = null;
            string File_InviteeUsers_Data = string.Empty;
            XPathNodeIterator xni_SelectedUsers = null;

            Str_PermittedUsersAndGroups = new StringBuilder(50);
            Str_InviteeUsers = new StringBuilder(50);

            // The invitee file is per user, under a UserID subfolder of the session temp folder,
            // and is read as raw text rather than parsed; when it does not exist the text stays
            // empty.
            Str_InviteeUsers.AppendFormat("{0}\\{1}\\MessageBoard_TopicWidget_InviteeGroupsUsers.xml", ALSolutionCommon.GetTempPath(SessionID), UserID);
            if (System.IO.File.Exists(Str_InviteeUsers.ToString()))
            {
                File_InviteeUsers_Data = System.IO.File.ReadAllText(Str_InviteeUsers.ToString());
            }

            Str_PermittedUsersAndGroups.AppendFormat("{0}\\{1}.xml", ALSolutionCommon.GetTempPath(SessionID), str_PermittedGroupsAndUsersFile);
            // The temp folder with a trailing backslash is the root the file must resolve into, so
            // a file name whose ".." segments climb out of it is refused before anything is read
            // or written.
            if (!IsPathUnderFolder(ALSolutionCommon.GetTempPath(SessionID) + "\\", Str_PermittedUsersAndGroups.ToString()))
            {
                throw new ArgumentException("Invalid file name.", "str_PermittedGroupsAndUsersFile");
            }
            // The current file is loaded before the save at the end overwrites it, so the USER
            // entries copied below come from the old selection, not from
            // str_PermittedGroupsAndUsersXML.
            Doc_PermittedUsersAndGroups = new XPathDocument(Str_PermittedUsersAndGroups.ToString());
            Nav_PermittedUsersAndGroups = Doc_PermittedUsersAndGroups.CreateNavigator();

            Xml_Doc_UsersAndGroups = new XmlDocument();

            Xml_Doc_UsersAndGroups.LoadXml(str_PermittedGroupsAndUsersXML);
            Xml_Ele_SelectedUsers = (XmlElement)Xml_Doc_UsersAndGroups.SelectSingleNode(@"UserSelectionXML/SelectedUsersList");

            if (Xml_Ele_SelectedUsers != null)
            {
                // Clearing first discards the incoming XML's own list entries; only the filtered
                // entries from the file survive.
                Xml_Ele_SelectedUsers.InnerXml = "";
                xni_SelectedUsers = Nav_PermittedUsersAndGroups.Select(@"UserSelectionXML/SelectedUsersList/USER");

                foreach (XPathNavigator xpn_SelectedUsers in xni_SelectedUsers)
                {
                    // The test is a plain substring search over the whole invitee text, not tied
                    // to any element: USERID "12" passes if "123" appears anywhere in the file.
                    // With no invitee file the text is empty, and every USER with a non-empty
                    // USERID is dropped.
                    if (File_InviteeUsers_Data.Contains(xpn_SelectedUsers.SelectSingleNode(@"USERID").Value))
                    {
                        // Each kept USER is appended as its full element, so the list keeps the
                        // file's order.
                        Xml_Ele_SelectedUsers.InnerXml += xpn_SelectedUsers.OuterXml;
                    }
                }
            }

            // Saved even when the incoming XML has no SelectedUsersList, in which case it is
            // written unchanged.
            Xml_Doc_UsersAndGroups.Save(Str_PermittedUsersAndGroups.ToString());

        }

        /// <summary>
        /// Reports whether str_FilePath, once made absolute and normalized by Path.GetFullPath,
        /// lies inside str_FolderPath. A separator is appended to the folder when missing, so a
        /// sibling sharing a prefix fails: with folder "C:\T", "C:\T2\x.xml" is compared against
        /// "C:\T\" and returns false. The comparison ignores case, and "C:\T\..\x.xml" normalizes
        /// to "C:\x.xml" and also returns false.
        /// </summary>
        private static bool IsPathUnderFolder(string str_FolderPath, string str_FilePath)
        {
            string str_FullFolder = Path.GetFullPath(str_FolderPath);
            if (!str_FullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                str_FullFolder += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(str_FilePath).StartsWith(str_FullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fetches the full forecast configuration for one fiscal year. This includes its
        /// FORECASTPERIODS, read through the FORECASTCONFIGURATION_FORECASTPERIODS relationship and
        /// sorted by PERIODNUMBER ascending. The return is the result string from
        /// GetHierarchialData, or error XML when str_FiscalYear is null or empty. The data comes
        /// back in str_ForecastConfiguration, which is null in the blank-year case because no
        /// response was requested.
        /// </summary>
        public string GetForecastConfiguration(string str_FiscalYear, out string str_ForecastConfiguration)
        {
            string str_Result = null;
            string str_ResponseXML = null;
            StringBuilder strBuilder_ForecastConfigRequestXML = null;
            SearchConfiguration objsearchConfig = null;

            try
            {
                if (!string.IsNullOrEmpty(str_FiscalYear))
                {
                    strBuilder_ForecastConfigRequestXML = new StringBuilder(1024);
                    // Placeholders {0} to {4} map to CurrentLanguage, TenantName, UserID,
                    // SessionID and str_FiscalYear in that order, so adding a field means
                    // renumbering both; any literal brace in this template would have to be
                    // doubled for AppendFormat.
                    strBuilder_ForecastConfigRequestXML.AppendFormat(@"<SEARCH>
                            <TARGETOBJECT>FORECASTCONFIGURATION</TARGETOBJECT>
                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                            <TARGETENTITY>
                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                <SELECTLIST>
                                    <EXPRESSION>
                                        <FIELDNAME>FISCALYEAR</FIELDNAME>
                                        <ALIAS>FISCALYEAR</ALIAS>
                                    </EXPRESSION>
                                    <EXPRESSION>
                                        <FIELDNAME>DURATIONTYPE</FIELDNAME>
                                        <ALIAS>DURATIONTYPE</ALIAS>
                                    </EXPRESSION>
                                    <EXPRESSION>
                                        <FIELDNAME>PLANFORECASTDURATION</FIELDNAME>
                                        <ALIAS>PLANFORECASTDURATION</ALIAS>
                                    </EXPRESSION>
                                    <EXPRESSION>
                                        <FIELDNAME>MALEVEL1FORECASTDURATION</FIELDNAME>
                                        <ALIAS>MALEVEL1FORECASTDURATION</ALIAS>
                                    </EXPRESSION>
                                    <EXPRESSION>
                                        <FIELDNAME>MALEVEL2FORECASTDURATION</FIELDNAME>
                                        <ALIAS>MALEVEL2FORECASTDURATION</ALIAS>
                                    </EXPRESSION>
                                </SELECTLIST>
                                <FILTERLIST>
                                    <FILTER>
                                        <FILTERID>1</FILTERID>
                                        <EXPRESSION>FISCALYEAR</EXPRESSION>
                                        <OPERATOR>EQUALTO</OPERATOR>
                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                    </FILTER>
                                </FILTERLIST>
                                <RELATIONSHIP NAME='FORECASTCONFIGURATION_FORECASTPERIODS'>
                                    <SELECTLIST>
                                        <EXPRESSION>
                                            <FIELDNAME>PERIODNUMBER</FIELDNAME>
                                            <ALIAS>PERIODNUMBER</ALIAS>
                                        </EXPRESSION>
                                        <EXPRESSION>
                                            <FIELDNAME>PERIODABBREVIATION</FIELDNAME>
                                            <ALIAS>PERIODABBREVIATION</ALIAS>
                                        </EXPRESSION>
                                         <EXPRESSION>
                                            <FIELDNAME>PERIODNAME</FIELDNAME>
                                            <ALIAS>PERIODNAME</ALIAS>
                                        </EXPRESSION>
                                         <EXPRESSION>
                                            <FIELDNAME>STARTDATE</FIELDNAME>
                                            <ALIAS>STARTDATE</ALIAS>
                                        </EXPRESSION>
                                        <EXPRESSION>
                                            <FIELDNAME>ENDDATE</FIELDNAME>
                                            <ALIAS>ENDDATE</ALIAS>
                                        </EXPRESSION>
                                        <EXPRESSION>
                                            <FIELDNAME>QUARTER</FIELDNAME>
                                            <ALIAS>QUARTER</ALIAS>
                                        </EXPRESSION>
                                    </SELECTLIST>
                                    <SORTLIST>
                                        <SORTEXPRESSION>
                                            <SORTSEQUENCE>1</SORTSEQUENCE>
                                            <SORTORDER>ASC</SORTORDER>
                                            <COLUMNNAME>PERIODNUMBER</COLUMNNAME>
                                        </SORTEXPRESSION>
                                    </SORTLIST>
                                </RELATIONSHIP>
                            </TARGETENTITY>
                        </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, str_FiscalYear);

                    objsearchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    str_Result = objsearchConfig.GetHierarchialData(strBuilder_ForecastConfigRequestXML.ToString(), ref str_ResponseXML);
                }
                else
                {
                    str_Result = ALSolutionCommon.PrepareErrorXML("ERR_SP_FiscalYearCannotbeNull", Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_SP_FiscalYearCannotbeNull"));
                }

                // An out parameter must be assigned on every returning path, so it is set once
                // here after both branches.
                str_ForecastConfiguration = str_ResponseXML;

                return str_Result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads only the plan and the two activity-level forecast durations for a fiscal year. The
        /// ref outputs are written only when the search returns a null or empty result. On a blank
        /// fiscal year or a failed search they keep the caller's values, and the error comes back
        /// as the return.
        /// </summary>
        public string GetForecastDurations(string str_FiscalYear, ref string str_PlanDuration, ref string str_ActivityLevel1Duration, ref string str_ActivityLevel2Duration)
        {
            string str_Result = null;
            string str_ResponseXML = null;
            StringBuilder strBuilder_ForecastConfigRequestXML = null;
            SearchConfiguration objsearchConfig = null;

            try
            {
                if (!string.IsNullOrEmpty(str_FiscalYear))
                {
                    strBuilder_ForecastConfigRequestXML = new StringBuilder(1024);
                    strBuilder_ForecastConfigRequestXML.AppendFormat(@"<SEARCH>
                                            <TARGETOBJECT>FORECASTCONFIGURATION</TARGETOBJECT>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>PLANFORECASTDURATION</FIELDNAME>
	                                                    <ALIAS>PLANFORECASTDURATION</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>MALEVEL1FORECASTDURATION</FIELDNAME>
	                                                    <ALIAS>MALEVEL1FORECASTDURATION</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>MALEVEL2FORECASTDURATION</FIELDNAME>
	                                                    <ALIAS>MALEVEL2FORECASTDURATION</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>FISCALYEAR</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </TARGETENTITY>
                                        </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, str_FiscalYear);
                    objsearchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    str_Result = objsearchConfig.GetHierarchialData(strBuilder_ForecastConfigRequestXML.ToString(), ref str_ResponseXML);

                    // A null or empty result is taken as success; each value is then pulled from
                    // the response text by its opening and closing tag strings.
                    if (string.IsNullOrEmpty(str_Result))
                    {
                        str_PlanDuration = Welbeza.ALCommon.GetInnerValue(ref str_ResponseXML, "<PLANFORECASTDURATION>", "</PLANFORECASTDURATION>");
                        str_ActivityLevel1Duration = Welbeza.ALCommon.GetInnerValue(ref str_ResponseXML, "<MALEVEL1FORECASTDURATION>", "</MALEVEL1FORECASTDURATION>");
                        str_ActivityLevel2Duration = Welbeza.ALCommon.GetInnerValue(ref str_ResponseXML, "<MALEVEL2FORECASTDURATION>", "</MALEVEL2FORECASTDURATION>");
                    }
                }
                else
                {
                    str_Result = ALSolutionCommon.PrepareErrorXML("ERR_SP_FiscalYearCannotbeNull", Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_SP_FiscalYearCannotbeNull"));
                }

                return str_Result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Counts the forecast periods for a fiscal year by requesting only PERIODNUMBER through
        /// the periods relationship and counting those nodes in the response; a year with 12
        /// periods sets int_PeriodCount to 12. The count stays 0 on a blank fiscal year, a failed
        /// search or a response with no periods.
        /// </summary>
        public string GetForecastPeriodCount(string str_FiscalYear, out int int_PeriodCount)
        {
            string str_Result = null;
            string str_ResponseXML = null;
            StringBuilder strBuilder_ForecastConfigRequestXML = null;
            SearchConfiguration objsearchConfig = null;

            XPathDocument Doc_Forecast = null;
            XPathNavigator Nav_ForecastConfigs = null;
            XPathNodeIterator Nodes_Forecast = null;
            // Assigned before the try so the out parameter has a value on every return path,
            // including the error branches.
            int_PeriodCount = 0;

            try
            {
                if (!string.IsNullOrEmpty(str_FiscalYear))
                {
                    strBuilder_ForecastConfigRequestXML = new StringBuilder(1024);
                    strBuilder_ForecastConfigRequestXML.AppendFormat(@"<SEARCH>
                                            <TARGETOBJECT>FORECASTCONFIGURATION</TARGETOBJECT>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>FISCALYEAR</FIELDNAME>
	                                                    <ALIAS>FISCALYEAR</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>FISCALYEAR</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                                <RELATIONSHIP NAME='FORECASTCONFIGURATION_FORECASTPERIODS'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>PERIODNUMBER</FIELDNAME>
	                                                        <ALIAS>PERIODNUMBER</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, str_FiscalYear);
                    objsearchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    str_Result = objsearchConfig.GetHierarchialData(strBuilder_ForecastConfigRequestXML.ToString(), ref str_ResponseXML);

                    if (string.IsNullOrEmpty(str_Result))
                    {
                        Doc_Forecast = new XPathDocument(new StringReader(str_ResponseXML));
                        Nav_ForecastConfigs = Doc_Forecast.CreateNavigator();
                        // The path follows the response shape collection, configuration,
                        // relationship element, FORECASTPERIODS, PERIODNUMBER. If several
                        // configurations match the year, their periods are counted together.
                        Nodes_Forecast = Nav_ForecastConfigs.Select("FORECASTCONFIGURATIONCOLLECTION/FORECASTCONFIGURATION/FORECASTCONFIGURATION_FORECASTPERIODS/FORECASTPERIODS/PERIODNUMBER");

                        if (Nodes_Forecast != null)
                        {
                            int_PeriodCount = Nodes_Forecast.Count;
                        }
                    }
                }
                else
                {
                    str_Result = ALSolutionCommon.PrepareErrorXML("ERR_SP_FiscalYearCannotbeNull", Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_SP_FiscalYearCannotbeNull"));
                }

                return str_Result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns true only when the search succeeds and the response carries a non-empty
        /// FISCALYEAR value. The error XML placed in str_Result is never returned, so false covers
        /// a blank fiscal year, a failed search and a missing configuration alike.
        /// </summary>
        public bool IsForecastConfiguarationExists(string str_FiscalYear)
        {
            bool IsExists = false;
            StringBuilder strBuilder_ForecastConfigRequestXML = null;
            string str_Result = null;
            string str_ResponseXML = null;
            string str_ResFiscalYear = null;
            SearchConfiguration objsearchConfig = null;

            try
            {
                if (!string.IsNullOrEmpty(str_FiscalYear))
                {
                    strBuilder_ForecastConfigRequestXML = new StringBuilder(1024);
                    strBuilder_ForecastConfigRequestXML.AppendFormat(@"<SEARCH>
                            <TARGETOBJECT>FORECASTCONFIGURATION</TARGETOBJECT>
                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                            <TARGETENTITY>
                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                <SELECTLIST>
                                    <EXPRESSION>
                                        <FIELDNAME>FISCALYEAR</FIELDNAME>
                                        <ALIAS>FISCALYEAR</ALIAS>
                                    </EXPRESSION>
                                </SELECTLIST>
                                <FILTERLIST>
                                    <FILTER>
                                        <FILTERID>1</FILTERID>
                                        <EXPRESSION>FISCALYEAR</EXPRESSION>
                                        <OPERATOR>EQUALTO</OPERATOR>
                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                    </FILTER>
                                </FILTERLIST>
                            </TARGETENTITY>
                        </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, str_FiscalYear);

                    objsearchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    str_Result = objsearchConfig.GetHierarchialData(strBuilder_ForecastConfigRequestXML.ToString(), ref str_ResponseXML);

                    if (string.IsNullOrEmpty(str_Result))
                    {
                        // Only FISCALYEAR is requested, so a non-empty FISCALYEAR in the response
                        // is what marks a configuration as existing.
                        str_ResFiscalYear = Welbeza.ALCommon.GetInnerValue(ref str_ResponseXML, "<FISCALYEAR>", "</FISCALYEAR>");

                        if (!string.IsNullOrEmpty(str_ResFiscalYear))
                        {
                            IsExists = true;
                        }
                    }
                    else
                    {
                        str_Result = ALSolutionCommon.PrepareErrorXML("ERR_SP_ErrorWhileFetchingForecastConfig", Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_SP_ErrorWhileFetchingForecastConfig"));
                    }
                }
                else
                {
                    str_Result = ALSolutionCommon.PrepareErrorXML("ERR_SP_FiscalYearCannotbeNull", Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_SP_FiscalYearCannotbeNull"));
                }

                return IsExists;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
