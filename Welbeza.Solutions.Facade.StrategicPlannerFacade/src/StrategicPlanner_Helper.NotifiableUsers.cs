/*
 * Works out which user IDs a plan notification should name after reader or author membership
 * changes, and writes them as a PLAN XML fragment into a ref string. Each of the three methods
 * parses caller-supplied USER and GROUP lists with XPath, turns group IDs into member user IDs
 * through SearchConfiguration.DoSearch, and uses a dictionary as a set of IDs already seen. IDs
 * that must not be notified are put into that set first, so the later loops emit only IDs not
 * already covered; the order of the blocks therefore decides who is notified. The ref argument is
 * read as input for PlanNotificationAdditionalInfo and is overwritten with the finished XML only
 * on success.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using Welbeza.Solutions.Facade.CommonFacade;

using System.Xml.XPath;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        /// <summary>
        /// This method will find out Notifiables to notify
        /// </summary>
        /// <param name="ListofUsers">List of Users</param>
        /// <param name="ListofGroups">List of  Groups</param>
        /// <param name="Role">Readers/Author</param>
        /// <param name="NotifyAddUser">Notify Users</param>
        public void NotifiableUsers(string ListofUsers, string ListofGroups, string Role, ref string NotifyAddUser)
        {
            string strResponseXML = null;
            SearchConfiguration objSearch = null;
            StringBuilder sbSearch = null;
            string strGroup = null;

            XPathDocument xmlUserInfoDoc = null;
            XPathDocument xmlGroupInfoDoc = null;
            XPathDocument xmlSearchResult = null;

            XPathNavigator xnNavigator = null;
            XPathNavigator xnNavigator_Group = null;
            XPathNavigator xnNavigator_Search = null;

            XPathNodeIterator xnDisAssociatedUser = null;
            XPathNodeIterator xnUserNew = null;
            XPathNodeIterator xnUser = null;

            XPathNodeIterator xnDisAssociatedGroup = null;
            XPathNodeIterator xnGroupNew = null;
            XPathNodeIterator xnGroup = null;

            XPathNodeIterator xnGroupMember = null;

            // Used only as a set of user IDs already accounted for; the int value is never read.
            // Each ID enters once, so a user reached both directly and through a group, or listed
            // twice, produces at most one output element.
            Dictionary<string, int> userIds = new Dictionary<string, int>();

            StringBuilder strNotifyAddUser = null;
            string roletype = null;

            try
            {
                // The incoming NotifyAddUser value is passed to PlanNotificationAdditionalInfo,
                // and its result sits directly after the opening PLAN tag. The parameter itself is
                // overwritten only at the end of the try block, so on any exception the caller
                // keeps its original string.
                strNotifyAddUser = new StringBuilder();
                strNotifyAddUser.Append("<PLAN>");
                strNotifyAddUser.Append(PlanNotificationAdditionalInfo(NotifyAddUser));

                // Role is matched case-insensitively through ToUpper, so "readers" and "Readers"
                // both select PLAN_READERS. A null Role throws here, and any other text leaves
                // roletype null.
                if (Role.ToUpper().Equals("READERS"))
                {
                    roletype = "PLAN_READERS";
                }
                else if (Role.ToUpper().Equals("AUTHORS"))
                {
                    roletype = "PLAN_AUTHORS";
                }

                // ListofUsers must be well-formed XML; XPathDocument throws on malformed or null
                // input before any search runs. The three queries can overlap: a USER element with
                // both NEW='FALSE' and DISASSOCIATE='TRUE' is matched by the first and the third
                // query.
                xmlUserInfoDoc = new XPathDocument(new System.IO.StringReader(ListofUsers));
                xnNavigator = xmlUserInfoDoc.CreateNavigator();

                // all associated users
                xnUser = xnNavigator.Select("//USER[@NEW='FALSE']/USERID");
                // all new users
                xnUserNew = xnNavigator.Select("//USER[@NEW='TRUE']/USERID");
                // all disassociated users
                xnDisAssociatedUser = xnNavigator.Select("//USER[@DISASSOCIATE='TRUE']/USERID");

                xmlGroupInfoDoc = new XPathDocument(new System.IO.StringReader(ListofGroups));
                xnNavigator_Group = xmlGroupInfoDoc.CreateNavigator();

                // all associated groups
                xnGroup = xnNavigator_Group.Select("//GROUP[@NEW='FALSE']/GROUPID");
                // all new groups
                xnGroupNew = xnNavigator_Group.Select("//GROUP[@NEW='TRUE']/GROUPID");
                // all disassociated groups
                xnDisAssociatedGroup = xnNavigator_Group.Select("//GROUP[@DISASSOCIATE='TRUE']/GROUPID");


                // Step 1 seeds users who are already associated (NEW='FALSE'), so they are never
                // reported as additions. Reading XPathNodeIterator.Count does not move the
                // iterator, so the loop still starts before the first node.
                if (xnUser.Count > 0)
                {
                    while (xnUser.MoveNext())
                    {
                        if (!(userIds.ContainsKey(xnUser.Current.InnerXml)))
                        {
                            userIds.Add(xnUser.Current.InnerXml, 0);
                        }
                    }
                }

                // Step 2 expands already associated groups into their member users and seeds those
                // too, because a user who already belongs through an existing group is not new.
                // The Count check avoids sending a search with an empty FILTERLIST.
                if (xnGroup.Count > 0)
                {
                    sbSearch = new StringBuilder();
                    sbSearch.Append("<INPUTXML>");
                    // The session attributes come from this instance's BaseFacade properties, so
                    // the search runs in the caller's tenant, language and session.
                    sbSearch.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", TenantName, CurrentLanguage, UserID, SessionID);
                    sbSearch.Append("<SEARCHCOLLECTION>");
                    sbSearch.Append("<SEARCH>");
                    sbSearch.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    sbSearch.Append("<FILTERLIST>");
                    while (xnGroup.MoveNext())
                    {
                        strGroup = xnGroup.Current.InnerXml;
                        // Adds one case-insensitive EQUALTO filter on GROUPID for each group ID.
                        // For example, groups g1 and g2 produce two FILTER elements in the same
                        // FILTERLIST.
                        sbSearch.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", strGroup);
                    }
                    sbSearch.Append("</FILTERLIST>");
                    sbSearch.Append("<FIELDCOLLECTION>");
                    // Asks the search to return each matched group's GROUP_MEMBERUSER relation,
                    // which is where the XPath below reads the member USERIDs from.
                    sbSearch.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    sbSearch.Append("</FIELDCOLLECTION>");
                    sbSearch.Append("</SEARCH>");
                    sbSearch.Append("</SEARCHCOLLECTION>");
                    sbSearch.Append("</INPUTXML>");
                    objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    // DoSearch writes its result into strResponseXML. If it leaves the string
                    // null, the StringReader constructor below throws ArgumentNullException, which
                    // propagates out of the method.
                    objSearch.DoSearch(sbSearch.ToString(), ref strResponseXML);

                    xmlSearchResult = new XPathDocument(new System.IO.StringReader(strResponseXML));
                    xnNavigator_Search = xmlSearchResult.CreateNavigator();
                    // The path is relative to the document root, so the response's root element
                    // must be SEARCHOUTPUTXML. Any other root yields no members, and nothing is
                    // seeded.
                    xnGroupMember = xnNavigator_Search.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (xnGroupMember.Count > 0)
                    {
                        while (xnGroupMember.MoveNext())
                        {
                            if (!(userIds.ContainsKey(xnGroupMember.Current.InnerXml)))
                            {
                                userIds.Add(xnGroupMember.Current.InnerXml, 0);
                            }
                        }
                    }
                }

                // Step 3 seeds the members of groups being disassociated. As a result, such a
                // member is not emitted below even if it also belongs to a new group.
                if (xnDisAssociatedGroup.Count > 0)
                {
                    sbSearch = new StringBuilder();
                    sbSearch.Append("<INPUTXML>");
                    sbSearch.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", TenantName, CurrentLanguage, UserID, SessionID);
                    sbSearch.Append("<SEARCHCOLLECTION>");
                    sbSearch.Append("<SEARCH>");
                    sbSearch.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    sbSearch.Append("<FILTERLIST>");
                    while (xnDisAssociatedGroup.MoveNext())
                    {
                        strGroup = xnDisAssociatedGroup.Current.InnerXml;
                        sbSearch.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", strGroup);
                    }
                    sbSearch.Append("</FILTERLIST>");
                    sbSearch.Append("<FIELDCOLLECTION>");
                    sbSearch.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    sbSearch.Append("</FIELDCOLLECTION>");
                    sbSearch.Append("</SEARCH>");
                    sbSearch.Append("</SEARCHCOLLECTION>");
                    sbSearch.Append("</INPUTXML>");
                    objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    // Uses the same search shape as the associated-group block; only the iterator
                    // that supplies the group IDs differs.
                    objSearch.DoSearch(sbSearch.ToString(), ref strResponseXML);

                    xmlSearchResult = new XPathDocument(new System.IO.StringReader(strResponseXML));
                    xnNavigator_Search = xmlSearchResult.CreateNavigator();
                    xnGroupMember = xnNavigator_Search.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (xnGroupMember.Count > 0)
                    {
                        while (xnGroupMember.MoveNext())
                        {
                            if (!(userIds.ContainsKey(xnGroupMember.Current.InnerXml)))
                            {
                                userIds.Add(xnGroupMember.Current.InnerXml, 0);
                            }
                        }
                    }
                }

                // Step 4 seeds directly disassociated users for the same reason, and it runs
                // before either emitting pass.
                if (xnDisAssociatedUser.Count > 0)
                {
                    while (xnDisAssociatedUser.MoveNext())
                    {
                        if (!(userIds.ContainsKey(xnDisAssociatedUser.Current.InnerXml)))
                        {
                            userIds.Add(xnDisAssociatedUser.Current.InnerXml, 0);
                        }
                    }
                }

                // Step 5 is the first emitting pass: members of new groups not seen in steps 1 to
                // 4 are added to the set and written out. Example: with existing user u1, existing
                // group g1 holding u2 and u3, and new group g2 holding u3 and u4, u1, u2 and u3
                // are seeded, so only u4 is emitted here.
                if (xnGroupNew.Count > 0)
                {
                    sbSearch = new StringBuilder();
                    sbSearch.Append("<INPUTXML>");
                    sbSearch.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", TenantName, CurrentLanguage, UserID, SessionID);
                    sbSearch.Append("<SEARCHCOLLECTION>");
                    sbSearch.Append("<SEARCH>");
                    sbSearch.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    sbSearch.Append("<FILTERLIST>");
                    while (xnGroupNew.MoveNext())
                    {
                        strGroup = xnGroupNew.Current.InnerXml;
                        sbSearch.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", strGroup);
                    }
                    sbSearch.Append("</FILTERLIST>");
                    sbSearch.Append("<FIELDCOLLECTION>");
                    sbSearch.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    sbSearch.Append("</FIELDCOLLECTION>");
                    sbSearch.Append("</SEARCH>");
                    sbSearch.Append("</SEARCHCOLLECTION>");
                    sbSearch.Append("</INPUTXML>");
                    objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    // Each search block builds its own SearchConfiguration, and every DoSearch
                    // call overwrites strResponseXML.
                    objSearch.DoSearch(sbSearch.ToString(), ref strResponseXML);

                    xmlSearchResult = new XPathDocument(new System.IO.StringReader(strResponseXML));
                    xnNavigator_Search = xmlSearchResult.CreateNavigator();
                    xnGroupMember = xnNavigator_Search.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (xnGroupMember.Count > 0)
                    {
                        while (xnGroupMember.MoveNext())
                        {
                            if (!(userIds.ContainsKey(xnGroupMember.Current.InnerXml)))
                            {
                                userIds.Add(xnGroupMember.Current.InnerXml, 0);
                                // For example, with Role "Readers" this writes <PLAN_READERS
                                // TYPE='RELATION'>u4</PLAN_READERS>.
                                strNotifyAddUser.AppendFormat("<{0} TYPE='RELATION'>{1}</{2}>", roletype, xnGroupMember.Current.InnerXml, roletype);
                            }
                        }
                    }
                }

                // Step 6 handles new direct users last, so one who is also a member of an existing
                // or new group is skipped. In the example, new user u2 is already seeded through
                // g1 and produces nothing, while a new user u5 would be emitted.
                if (xnUserNew.Count > 0)
                {
                    while (xnUserNew.MoveNext())
                    {
                        if (!(userIds.ContainsKey(xnUserNew.Current.InnerXml)))
                        {
                            userIds.Add(xnUserNew.Current.InnerXml, 0);
                            strNotifyAddUser.AppendFormat("<{0} TYPE='RELATION'>{1}</{2}>", roletype, xnUserNew.Current.InnerXml, roletype);
                        }
                    }
                }

                // Once reached, the output is closed with </PLAN> even when no role element was
                // emitted, leaving just the opening tag and the additional info.
                strNotifyAddUser.AppendFormat("</PLAN>");

                NotifyAddUser = strNotifyAddUser.ToString();
            }
            catch (Exception ex)
            {
                // Parse, search and formatting exceptions reach the caller, and NotifyAddUser has
                // not been assigned at this point.
                throw ex;
            }
        }

        
        /// <summary>
        /// Works as the removal counterpart of NotifiableUsers. Every associated user, every member
        /// of an associated or new group and every new user is seeded first. Only members of
        /// disassociated groups and directly disassociated users who were not seeded are then
        /// emitted, each tagged DISASSOCIATE='TRUE'. The incoming NotifyRemoveUser feeds
        /// PlanNotificationAdditionalInfo and is replaced with the finished XML only if no
        /// exception occurs.
        /// </summary>
        public void NotifiableUsersRemove(string ListofUsers, string ListofGroups, string Role, ref string NotifyRemoveUser)
        {
            string strResponseXML = null;
            SearchConfiguration objSearch = null;
            StringBuilder sbSearch = null;
            string strGroup = null;

            XPathDocument xmlUserInfoDoc = null;
            XPathDocument xmlGroupInfoDoc = null;
            XPathDocument xmlSearchResult = null;

            XPathNavigator xnNavigator = null;
            XPathNavigator xnNavigator_Group = null;
            XPathNavigator xnNavigator_Search = null;

            XPathNodeIterator xnDisAssociatedUser = null;
            XPathNodeIterator xnUserNew = null;
            XPathNodeIterator xnUser = null;

            XPathNodeIterator xnDisAssociatedGroup = null;
            XPathNodeIterator xnGroupNew = null;
            XPathNodeIterator xnGroup = null;

            XPathNodeIterator xnGroupMember = null;

            // A set of IDs already seen. A user still covered by any associated or new membership
            // is seeded before the emitting passes and so is never reported as removed.
            Dictionary<string, int> userIds = new Dictionary<string, int>();

            StringBuilder strNotifyRemoveUser = null;
            string roletype = null;

            try
            {
                strNotifyRemoveUser = new StringBuilder();
                strNotifyRemoveUser.Append("<PLAN>");
                strNotifyRemoveUser.Append(PlanNotificationAdditionalInfo(NotifyRemoveUser));

                // Uses the same case-insensitive role mapping as NotifiableUsers; roletype becomes
                // the element name of every removal entry.
                if (Role.ToUpper().Equals("READERS"))
                {
                    roletype = "PLAN_READERS";
                }
                else if (Role.ToUpper().Equals("AUTHORS"))
                {
                    roletype = "PLAN_AUTHORS";
                }

                xmlUserInfoDoc = new XPathDocument(new System.IO.StringReader(ListofUsers));
                xnNavigator = xmlUserInfoDoc.CreateNavigator();

                // all associated users
                xnUser = xnNavigator.Select("//USER[@NEW='FALSE']/USERID");
                // all new users
                xnUserNew = xnNavigator.Select("//USER[@NEW='TRUE']/USERID");
                // all disassociated users
                xnDisAssociatedUser = xnNavigator.Select("//USER[@DISASSOCIATE='TRUE']/USERID");

                xmlGroupInfoDoc = new XPathDocument(new System.IO.StringReader(ListofGroups));
                xnNavigator_Group = xmlGroupInfoDoc.CreateNavigator();

                // all associated groups
                xnGroup = xnNavigator_Group.Select("//GROUP[@NEW='FALSE']/GROUPID");
                // all new groups
                xnGroupNew = xnNavigator_Group.Select("//GROUP[@NEW='TRUE']/GROUPID");
                // all disassociated groups
                xnDisAssociatedGroup = xnNavigator_Group.Select("//GROUP[@DISASSOCIATE='TRUE']/GROUPID");


                // Seeding pass 1 covers associated direct users. Unlike the add path, new users
                // and new-group members are also seeded below, so a user being added is not
                // reported as removed.
                if (xnUser.Count > 0)
                {
                    while (xnUser.MoveNext())
                    {
                        if (!(userIds.ContainsKey(xnUser.Current.InnerXml)))
                        {
                            userIds.Add(xnUser.Current.InnerXml, 0);
                        }
                    }
                }

                // Seeding pass 2 covers members of associated groups, fetched with the same GROUP
                // search shape as in NotifiableUsers.
                if (xnGroup.Count > 0)
                {
                    sbSearch = new StringBuilder();
                    sbSearch.Append("<INPUTXML>");
                    sbSearch.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", TenantName, CurrentLanguage, UserID, SessionID);
                    sbSearch.Append("<SEARCHCOLLECTION>");
                    sbSearch.Append("<SEARCH>");
                    sbSearch.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    sbSearch.Append("<FILTERLIST>");
                    while (xnGroup.MoveNext())
                    {
                        strGroup = xnGroup.Current.InnerXml;
                        sbSearch.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", strGroup);
                    }
                    sbSearch.Append("</FILTERLIST>");
                    sbSearch.Append("<FIELDCOLLECTION>");
                    sbSearch.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    sbSearch.Append("</FIELDCOLLECTION>");
                    sbSearch.Append("</SEARCH>");
                    sbSearch.Append("</SEARCHCOLLECTION>");
                    sbSearch.Append("</INPUTXML>");
                    objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    objSearch.DoSearch(sbSearch.ToString(), ref strResponseXML);

                    xmlSearchResult = new XPathDocument(new System.IO.StringReader(strResponseXML));
                    xnNavigator_Search = xmlSearchResult.CreateNavigator();
                    xnGroupMember = xnNavigator_Search.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (xnGroupMember.Count > 0)
                    {
                        while (xnGroupMember.MoveNext())
                        {
                            if (!(userIds.ContainsKey(xnGroupMember.Current.InnerXml)))
                            {
                                userIds.Add(xnGroupMember.Current.InnerXml, 0);
                            }
                        }
                    }
                }
                // Seeding pass 3 covers members of new groups. It must run before the
                // disassociated-group pass; otherwise a user leaving one group while joining a new
                // one would be reported as removed.
                if (xnGroupNew.Count > 0)
                {
                    sbSearch = new StringBuilder();
                    sbSearch.Append("<INPUTXML>");
                    sbSearch.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", TenantName, CurrentLanguage, UserID, SessionID);
                    sbSearch.Append("<SEARCHCOLLECTION>");
                    sbSearch.Append("<SEARCH>");
                    sbSearch.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    sbSearch.Append("<FILTERLIST>");
                    while (xnGroupNew.MoveNext())
                    {
                        strGroup = xnGroupNew.Current.InnerXml;
                        sbSearch.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", strGroup);
                    }
                    sbSearch.Append("</FILTERLIST>");
                    sbSearch.Append("<FIELDCOLLECTION>");
                    sbSearch.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    sbSearch.Append("</FIELDCOLLECTION>");
                    sbSearch.Append("</SEARCH>");
                    sbSearch.Append("</SEARCHCOLLECTION>");
                    sbSearch.Append("</INPUTXML>");
                    objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    objSearch.DoSearch(sbSearch.ToString(), ref strResponseXML);

                    xmlSearchResult = new XPathDocument(new System.IO.StringReader(strResponseXML));
                    xnNavigator_Search = xmlSearchResult.CreateNavigator();
                    xnGroupMember = xnNavigator_Search.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (xnGroupMember.Count > 0)
                    {
                        while (xnGroupMember.MoveNext())
                        {
                            if (!(userIds.ContainsKey(xnGroupMember.Current.InnerXml)))
                            {
                                userIds.Add(xnGroupMember.Current.InnerXml, 0);
                            }
                        }
                    }
                }
                // Seeding pass 4 covers new direct users, for the same reason.
                if (xnUserNew.Count > 0)
                {
                    while (xnUserNew.MoveNext())
                    {
                        if (!(userIds.ContainsKey(xnUserNew.Current.InnerXml)))
                        {
                            userIds.Add(xnUserNew.Current.InnerXml, 0);
                        }
                    }
                }

                // The first emitting pass writes members of disassociated groups who were not
                // seeded above. Example: with associated user u1 and disassociated group g3
                // holding u1 and u5, u1 is already seeded, so only u5 is emitted.
                if (xnDisAssociatedGroup.Count > 0)
                {
                    sbSearch = new StringBuilder();
                    sbSearch.Append("<INPUTXML>");
                    sbSearch.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", TenantName, CurrentLanguage, UserID, SessionID);
                    sbSearch.Append("<SEARCHCOLLECTION>");
                    sbSearch.Append("<SEARCH>");
                    sbSearch.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    sbSearch.Append("<FILTERLIST>");
                    while (xnDisAssociatedGroup.MoveNext())
                    {
                        strGroup = xnDisAssociatedGroup.Current.InnerXml;
                        sbSearch.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", strGroup);
                    }
                    sbSearch.Append("</FILTERLIST>");
                    sbSearch.Append("<FIELDCOLLECTION>");
                    sbSearch.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    sbSearch.Append("</FIELDCOLLECTION>");
                    sbSearch.Append("</SEARCH>");
                    sbSearch.Append("</SEARCHCOLLECTION>");
                    sbSearch.Append("</INPUTXML>");
                    objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    objSearch.DoSearch(sbSearch.ToString(), ref strResponseXML);

                    xmlSearchResult = new XPathDocument(new System.IO.StringReader(strResponseXML));
                    xnNavigator_Search = xmlSearchResult.CreateNavigator();
                    xnGroupMember = xnNavigator_Search.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (xnGroupMember.Count > 0)
                    {
                        while (xnGroupMember.MoveNext())
                        {
                            if (!(userIds.ContainsKey(xnGroupMember.Current.InnerXml)))
                            {
                                userIds.Add(xnGroupMember.Current.InnerXml, 0);
                                // DISASSOCIATE='TRUE' marks the entry as a removal. For example,
                                // with Role "Authors" this writes <PLAN_AUTHORS TYPE='RELATION'
                                // DISASSOCIATE='TRUE'>u5</PLAN_AUTHORS>.
                                strNotifyRemoveUser.AppendFormat("<{0} TYPE='RELATION' DISASSOCIATE='TRUE'>{1}</{2}>", roletype, xnGroupMember.Current.InnerXml, roletype);
                            }
                        }
                    }
                }

                // The last emitting pass writes directly disassociated users. Because it runs
                // after the group pass, a user removed both directly and through a group appears
                // once. A USER element with both NEW='FALSE' and DISASSOCIATE='TRUE' was already
                // seeded in pass 1, so it is not emitted.
                if (xnDisAssociatedUser.Count > 0)
                {
                    while (xnDisAssociatedUser.MoveNext())
                    {
                        if (!(userIds.ContainsKey(xnDisAssociatedUser.Current.InnerXml)))
                        {
                            userIds.Add(xnDisAssociatedUser.Current.InnerXml, 0);
                            strNotifyRemoveUser.AppendFormat("<{0} TYPE='RELATION' DISASSOCIATE='TRUE'>{1}</{2}>", roletype, xnDisAssociatedUser.Current.InnerXml, roletype);
                        }
                    }
                }

                strNotifyRemoveUser.AppendFormat("</PLAN>");

                // This is reached only when every step succeeds; otherwise the catch leaves the
                // caller's NotifyRemoveUser unchanged.
                NotifyRemoveUser = strNotifyRemoveUser.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        

        /// <summary>
        /// This method will find out Notifiables to notify
        /// this function is used in case of add RO/ plan detail user
        /// </summary>
        /// <param name="ListofUsers">List of Users</param>
        /// <param name="ListofGroups">List of  Groups</param>
        /// <param name="Role">Readers/Author</param>
        /// <param name="NotifyAddUser">Notify Users</param>
        public void NotifiableUsersAddROPlanDetailsUser(string ListofUsers, string ListofGroups, string Role, ref string NotifyAddUser)
        {
            string strResponseXML = null;
            SearchConfiguration objSearch = null;
            StringBuilder sbSearch = null;
            string strGroup = null;

            XPathDocument xmlUserInfoDoc = null;
            XPathDocument xmlGroupInfoDoc = null;
            XPathDocument xmlSearchResult = null;

            XPathNavigator xnNavigator = null;
            XPathNavigator xnNavigator_Group = null;
            XPathNavigator xnNavigator_Search = null;

            XPathNodeIterator xnUser = null;
            XPathNodeIterator xnGroup = null;

            XPathNodeIterator xnGroupMember = null;

            // Only members of associated groups are seeded here. The method therefore reports
            // every listed user not already reached through an associated group, whatever that
            // user's NEW or DISASSOCIATE attribute says.
            Dictionary<string, int> userIds = new Dictionary<string, int>();

            StringBuilder strNotifyAddUser = null;
            string roletype = null;

            try
            {
                strNotifyAddUser = new StringBuilder();
                strNotifyAddUser.Append("<PLAN>");
                // As in the other methods, the incoming NotifyAddUser feeds the header, and the
                // parameter is replaced only at the end.
                strNotifyAddUser.Append(PlanNotificationAdditionalInfo(NotifyAddUser));

                if (Role.ToUpper().Equals("READERS"))
                {
                    roletype = "PLAN_READERS";
                }
                else if (Role.ToUpper().Equals("AUTHORS"))
                {
                    roletype = "PLAN_AUTHORS";
                }

                // Groups are parsed before users here, so a malformed ListofGroups throws first;
                // both documents are parsed before any search runs. Only GROUP elements with
                // NEW='FALSE' are read, so new and disassociated groups have no effect on the
                // result.
                xmlGroupInfoDoc = new XPathDocument(new System.IO.StringReader(ListofGroups));
                xnNavigator_Group = xmlGroupInfoDoc.CreateNavigator();

                // all associated groups
                xnGroup = xnNavigator_Group.Select("//GROUP[@NEW='FALSE']/GROUPID");

                // The query below selects every USERID under any USER element, regardless of its
                // attributes.
                xmlUserInfoDoc = new XPathDocument(new System.IO.StringReader(ListofUsers));
                xnNavigator = xmlUserInfoDoc.CreateNavigator();

                // all users
                xnUser = xnNavigator.Select("//USER/USERID");



                // Seeds members of associated groups. When there are no such groups, no search is
                // made and every distinct listed user is emitted.
                if (xnGroup.Count > 0)
                {
                    sbSearch = new StringBuilder();
                    sbSearch.Append("<INPUTXML>");
                    sbSearch.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", TenantName, CurrentLanguage, UserID, SessionID);
                    sbSearch.Append("<SEARCHCOLLECTION>");
                    sbSearch.Append("<SEARCH>");
                    sbSearch.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    sbSearch.Append("<FILTERLIST>");
                    while (xnGroup.MoveNext())
                    {
                        strGroup = xnGroup.Current.InnerXml;
                        sbSearch.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", strGroup);
                    }
                    sbSearch.Append("</FILTERLIST>");
                    sbSearch.Append("<FIELDCOLLECTION>");
                    sbSearch.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    sbSearch.Append("</FIELDCOLLECTION>");
                    sbSearch.Append("</SEARCH>");
                    sbSearch.Append("</SEARCHCOLLECTION>");
                    sbSearch.Append("</INPUTXML>");
                    objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    // The response is handled as in the other methods: a null result makes the
                    // StringReader below throw, and a root other than SEARCHOUTPUTXML seeds
                    // nothing.
                    objSearch.DoSearch(sbSearch.ToString(), ref strResponseXML);

                    xmlSearchResult = new XPathDocument(new System.IO.StringReader(strResponseXML));
                    xnNavigator_Search = xmlSearchResult.CreateNavigator();
                    xnGroupMember = xnNavigator_Search.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (xnGroupMember.Count > 0)
                    {
                        while (xnGroupMember.MoveNext())
                        {
                            if (!(userIds.ContainsKey(xnGroupMember.Current.InnerXml)))
                            {
                                userIds.Add(xnGroupMember.Current.InnerXml, 0);
                            }
                        }
                    }
                }
                // The only emitting pass writes each distinct listed user who is not already a
                // member of an associated group. Example: with existing group g1 holding u1 and
                // u2, and users u2, u3 and u3, u2 is skipped and u3 is emitted once.
                if (xnUser.Count > 0)
                {
                    while (xnUser.MoveNext())
                    {
                        if (!(userIds.ContainsKey(xnUser.Current.InnerXml)))
                        {
                            userIds.Add(xnUser.Current.InnerXml, 0);
                            strNotifyAddUser.AppendFormat("<{0} TYPE='RELATION'>{1}</{2}>", roletype, xnUser.Current.InnerXml, roletype);
                        }
                    }
                }

                strNotifyAddUser.AppendFormat("</PLAN>");

                // Assigned last, so the ref parameter changes only when every earlier step has
                // succeeded.
                NotifyAddUser = strNotifyAddUser.ToString();
            }
            catch (Exception ex)
            {
                // Exceptions from parsing or from the search reach the caller with their original
                // type, and NotifyAddUser keeps its incoming value.
                throw ex;
            }
        }
    }
}
