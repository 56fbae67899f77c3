/*
 * Works out which users get plan role notifications when users or groups are added to or removed
 * from a plan's readers or authors. It also provides XML helpers for date formatting, a
 * configuration flag, user-name lookup, list sorting and patching an XML file on disk. Each
 * notification method parses the user and group lists with XPath and fetches group members through
 * CF.SearchConfiguration, using the current session's tenant, language, user and session IDs. It
 * keeps a dictionary of user IDs already accounted for, and only IDs first met in the method's
 * final pass are written as relation elements inside a PLAN element returned through the ref
 * parameter. The exclusion passes must therefore run before that final pass.
 * UpdateNodes_OfTempXML_Using_OutputXml relies on the private UpdateNodes to add nodes that the
 * file lacks.
 */
namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    using CF = Welbeza.Solutions.Facade.CommonFacade;

    using System;
    using System.Xml.XPath;
    using System.IO;
    using System.Data;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;
    using System.Globalization;
    public partial class StrategicPlanner_Helper : CF.BaseFacade
    {

        #region NotifyUsers_Methods
        //added to notify users in case of assigning/unassigning planner to users/group directly.
        public void NotifiableUsersAddROPlanDetailsGroup(string ListofUsers, string ListofGroups, string Role, ref string NotifyAddUser)
        {
            // Builds the notification XML for users who gain plan access only through groups
            // marked NEW='TRUE'. Listed users and members of NEW='FALSE' and disassociated groups
            // go into a seen-set first, and only members of new groups outside that set are
            // written. With no such members the result is still a PLAN element holding just the
            // additional info.
            string strOutput = null;
            CF.SearchConfiguration objSearchConfig = null;
            StringBuilder strInput = null;
            string groupId = null;
            XPathDocument xDocUsers = null, xDocGroups, xDocOutput;
            XPathNavigator xNavUsers = null, xNavGroups, xNavOutput;
            XPathNodeIterator xIterAddUsers = null, xIterUnassigned = null, xIterDeassociateGroup = null;
            XPathNodeIterator nodeiterator = null, outputnodeiterator = null;

            // Used purely as a set of user IDs already accounted for; every Add in this method
            // stores 0 and the values are never read. Checking ContainsKey before Add keeps a
            // repeated ID from making Add throw.
            Dictionary<string, int> dictNotifyAddUsers = new Dictionary<string, int>();
            StringBuilder strNotifyAddUser = null;
            string relation = null;
            try
            {
                // The incoming value of NotifyAddUser is passed to PlanNotificationAdditionalInfo
                // before the parameter is overwritten at the end, so the ref parameter is both
                // input and output.
                strNotifyAddUser = new StringBuilder();
                strNotifyAddUser.Append("<PLAN>");
                strNotifyAddUser.Append(PlanNotificationAdditionalInfo(NotifyAddUser));
                // Role is compared in upper case, so 'readers' and 'Readers' both map to the
                // PLAN_READERS element name used for each written user.
                if (Role.ToUpper().Equals("READERS"))
                {
                    relation = "PLAN_READERS";
                }
                else if (Role.ToUpper().Equals("AUTHORS"))
                {
                    relation = "PLAN_AUTHORS";
                }

                // ListofGroups is parsed once and split three ways by attribute: NEW='FALSE',
                // NEW='TRUE' and DISASSOCIATE='TRUE'.
                xDocGroups = new XPathDocument(new StringReader(ListofGroups));
                xNavGroups = xDocGroups.CreateNavigator();
                // A GROUP carrying both NEW='FALSE' and DISASSOCIATE='TRUE' matches two iterators,
                // so its members are searched twice; the seen-set absorbs the repeat.
                xIterAddUsers = xNavGroups.Select("//GROUP[@NEW='FALSE']/GROUPID");
                xIterUnassigned = xNavGroups.Select("//GROUP[@NEW='TRUE']/GROUPID");
                xIterDeassociateGroup = xNavGroups.Select("//GROUP[@DISASSOCIATE='TRUE']/GROUPID");


                xDocUsers = new XPathDocument(new StringReader(ListofUsers));
                xNavUsers = xDocUsers.CreateNavigator();
                // Directly listed users enter the seen-set first, so none of them is later
                // reported as reached through a new group.
                nodeiterator = xNavUsers.Select("//USER/USERID");
                // Count works on a clone of the iterator, so the MoveNext loop that follows still
                // starts at the first node.
                if (nodeiterator.Count > 0)
                {
                    while (nodeiterator.MoveNext())
                    {
                        if (!dictNotifyAddUsers.ContainsKey(nodeiterator.Current.InnerXml))
                        {
                            dictNotifyAddUsers.Add(nodeiterator.Current.InnerXml, 0);
                        }
                    }
                }

                // Members of NEW='FALSE' groups are only marked as seen and are never written out.
                if (xIterAddUsers.Count > 0)
                {

                    strInput = new StringBuilder();
                    strInput.Append("<INPUTXML>");
                    // The session attributes are the same four values passed to the
                    // SearchConfiguration constructor below.
                    strInput.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", this.TenantName, this.CurrentLanguage, this.UserID, this.SessionID);
                    strInput.Append("<SEARCHCOLLECTION>");
                    strInput.Append("<SEARCH>");
                    strInput.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    strInput.Append("<FILTERLIST>");
                    // Each group ID becomes its own FILTER in one FILTERLIST, so a single search
                    // request covers every group of this kind. For example, groups G1 and G2 give
                    // two FILTER elements.
                    while (xIterAddUsers.MoveNext())
                    {

                        groupId = xIterAddUsers.Current.InnerXml;
                        strInput.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", groupId);
                    }
                    strInput.Append("</FILTERLIST>");
                    strInput.Append("<FIELDCOLLECTION>");
                    // Requesting the GROUP.GROUP_MEMBERUSER related fields is what puts the
                    // GROUP_MEMBERUSER/USER/USERID nodes into the result read below.
                    strInput.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    strInput.Append("</FIELDCOLLECTION>");
                    strInput.Append("</SEARCH>");
                    strInput.Append("</SEARCHCOLLECTION>");
                    strInput.Append("</INPUTXML>");
                    objSearchConfig = new CF.SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    // strOutput is shared by the three searches; each DoSearch call replaces it
                    // through the ref parameter before it is parsed.
                    objSearchConfig.DoSearch(strInput.ToString(), ref strOutput);

                    xDocOutput = new XPathDocument(new StringReader(strOutput));
                    xNavOutput = xDocOutput.CreateNavigator();
                    // The path is evaluated from the document root, so it matches only when
                    // SEARCHOUTPUTXML is the top element of the search result.
                    outputnodeiterator = xNavOutput.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (outputnodeiterator.Count > 0)
                    {
                        while (outputnodeiterator.MoveNext())
                        {
                            if (!dictNotifyAddUsers.ContainsKey(outputnodeiterator.Current.InnerXml))
                            {
                                dictNotifyAddUsers.Add(outputnodeiterator.Current.InnerXml, 0);
                            }
                        }

                    }
                }
                // Members of disassociated groups are also only marked as seen, which keeps them
                // out of the new-group notifications that follow.
                if (xIterDeassociateGroup.Count > 0)
                {

                    strInput = new StringBuilder();
                    strInput.Append("<INPUTXML>");
                    strInput.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", this.TenantName, this.CurrentLanguage, this.UserID, this.SessionID);
                    strInput.Append("<SEARCHCOLLECTION>");
                    strInput.Append("<SEARCH>");
                    strInput.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    strInput.Append("<FILTERLIST>");
                    while (xIterDeassociateGroup.MoveNext())
                    {

                        groupId = xIterDeassociateGroup.Current.InnerXml;
                        strInput.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", groupId);
                    }
                    strInput.Append("</FILTERLIST>");
                    strInput.Append("<FIELDCOLLECTION>");
                    strInput.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    strInput.Append("</FIELDCOLLECTION>");
                    strInput.Append("</SEARCH>");
                    strInput.Append("</SEARCHCOLLECTION>");
                    strInput.Append("</INPUTXML>");
                    objSearchConfig = new CF.SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    objSearchConfig.DoSearch(strInput.ToString(), ref strOutput);

                    xDocOutput = new XPathDocument(new StringReader(strOutput));
                    xNavOutput = xDocOutput.CreateNavigator();
                    outputnodeiterator = xNavOutput.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (outputnodeiterator.Count > 0)
                    {
                        while (outputnodeiterator.MoveNext())
                        {
                            if (!dictNotifyAddUsers.ContainsKey(outputnodeiterator.Current.InnerXml))
                            {
                                dictNotifyAddUsers.Add(outputnodeiterator.Current.InnerXml, 0);
                            }
                        }

                    }
                }
                //if there are users of the unassigned group, but not explicitly assigned user
                if (xIterUnassigned.Count > 0)
                {

                    // This is the only pass that writes output, so it must stay after the three
                    // passes that fill the seen-set.
                    strInput = new StringBuilder();
                    strInput.Append("<INPUTXML>");
                    strInput.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", this.TenantName, this.CurrentLanguage, this.UserID, this.SessionID);
                    strInput.Append("<SEARCHCOLLECTION>");
                    strInput.Append("<SEARCH>");
                    strInput.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    strInput.Append("<FILTERLIST>");
                    while (xIterUnassigned.MoveNext())
                    {

                        // The filters are built exactly as in the earlier searches, differing only
                        // in which group IDs are fed in.
                        groupId = xIterUnassigned.Current.InnerXml;
                        strInput.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", groupId);
                    }
                    strInput.Append("</FILTERLIST>");
                    strInput.Append("<FIELDCOLLECTION>");
                    strInput.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    strInput.Append("</FIELDCOLLECTION>");
                    strInput.Append("</SEARCH>");
                    strInput.Append("</SEARCHCOLLECTION>");
                    strInput.Append("</INPUTXML>");
                    objSearchConfig = new CF.SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    objSearchConfig.DoSearch(strInput.ToString(), ref strOutput);

                    xDocOutput = new XPathDocument(new StringReader(strOutput));
                    xNavOutput = xDocOutput.CreateNavigator();
                    outputnodeiterator = xNavOutput.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (outputnodeiterator.Count > 0)
                    {
                        while (outputnodeiterator.MoveNext())
                        {
                            // Worked example: listed user U1, a NEW='FALSE' group holding U1 and
                            // U2, and a new group holding U2 and U3, where U3 is returned twice.
                            // The set holds U1 and U2 before this loop, so only U3 is written, and
                            // only once, as <PLAN_READERS TYPE='RELATION'>U3</PLAN_READERS> for
                            // the READERS role.
                            if (!dictNotifyAddUsers.ContainsKey(outputnodeiterator.Current.InnerXml))
                            {
                                dictNotifyAddUsers.Add(outputnodeiterator.Current.InnerXml, 0);
                                strNotifyAddUser.AppendFormat("<{0} TYPE='RELATION'>{1}</{2}>", relation, outputnodeiterator.Current.InnerXml, relation);
                            }
                        }

                    }
                }
                // The closing tag is appended even when nothing was written, so the caller always
                // receives a complete PLAN element.
                strNotifyAddUser.AppendFormat("</PLAN>");
                NotifyAddUser = strNotifyAddUser.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Reports users removed from a plan role who are not still members of a NEW='FALSE' group.
        /// Unlike the two group methods, ListofUsers is read here for PLAN_READERS or PLAN_AUTHORS
        /// elements matching the role rather than for USER/USERID. Each reported user is tagged
        /// DISASSOCIATE='TRUE'.
        /// </summary>
        public void NotifiableUsersRemoveROPlanDetailsUser(string ListofUsers, string ListofGroups, string Role, ref string NotifyRemoveUser)
        {

            string strOutput = null;
            CF.SearchConfiguration objSearchConfig = null;
            StringBuilder strInput = null;
            string groupId = null;
            XPathDocument xDocUsers = null, xDocGroups, xDocOutput;
            XPathNavigator xNavUsers = null, xNavGroups, xNavOutput;
            XPathNodeIterator xIterRemoveUsers = null, outputnodeiterator = null, xIterRemoveNotifyUsers = null;

            Dictionary<string, int> dictNotifyRemoveUsers = new Dictionary<string, int>();
            StringBuilder strNotifyRemoveUser = null;
            string relation = null;

            try
            {
                strNotifyRemoveUser = new StringBuilder();
                strNotifyRemoveUser.Append("<PLAN>");
                // As in the add method, the current NotifyRemoveUser value feeds the additional
                // info before the parameter is replaced.
                strNotifyRemoveUser.Append(PlanNotificationAdditionalInfo(NotifyRemoveUser));

                if (Role.ToUpper().Equals("READERS"))
                {
                    relation = "PLAN_READERS";
                }
                else if (Role.ToUpper().Equals("AUTHORS"))
                {
                    relation = "PLAN_AUTHORS";
                }
                xDocGroups = new XPathDocument(new StringReader(ListofGroups));
                xNavGroups = xDocGroups.CreateNavigator();
                // Only NEW='FALSE' groups are read here; new or disassociated groups in
                // ListofGroups have no effect on this method.
                xIterRemoveUsers = xNavGroups.Select("//GROUP[@NEW='FALSE']/GROUPID");

                xDocUsers = new XPathDocument(new StringReader(ListofUsers));
                xNavUsers = xDocUsers.CreateNavigator();
                // The selected element name comes from relation, so the role decides which entries
                // of ListofUsers count. For AUTHORS, only //PLAN_AUTHORS elements are read.
                xIterRemoveNotifyUsers = xNavUsers.Select("//" + relation);


                // Members of the NEW='FALSE' groups fill the seen-set first, which keeps a user
                // who is still in one of those groups out of the removal list.
                if (xIterRemoveUsers.Count > 0)
                {

                    strInput = new StringBuilder();
                    strInput.Append("<INPUTXML>");
                    strInput.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", this.TenantName, this.CurrentLanguage, this.UserID, this.SessionID);
                    strInput.Append("<SEARCHCOLLECTION>");
                    strInput.Append("<SEARCH>");
                    strInput.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    strInput.Append("<FILTERLIST>");
                    while (xIterRemoveUsers.MoveNext())
                    {

                        groupId = xIterRemoveUsers.Current.InnerXml;
                        strInput.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", groupId);
                    }
                    strInput.Append("</FILTERLIST>");
                    strInput.Append("<FIELDCOLLECTION>");
                    strInput.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    strInput.Append("</FIELDCOLLECTION>");
                    strInput.Append("</SEARCH>");
                    strInput.Append("</SEARCHCOLLECTION>");
                    strInput.Append("</INPUTXML>");
                    // One search request covers all NEW='FALSE' groups, with one GROUPID filter
                    // each.
                    objSearchConfig = new CF.SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    objSearchConfig.DoSearch(strInput.ToString(), ref strOutput);

                    xDocOutput = new XPathDocument(new StringReader(strOutput));
                    xNavOutput = xDocOutput.CreateNavigator();
                    outputnodeiterator = xNavOutput.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (outputnodeiterator.Count > 0)
                    {
                        while (outputnodeiterator.MoveNext())
                        {
                            if (!dictNotifyRemoveUsers.ContainsKey(outputnodeiterator.Current.InnerXml))
                            {
                                dictNotifyRemoveUsers.Add(outputnodeiterator.Current.InnerXml, 0);
                            }
                        }

                    }
                }
                // Each relation value not yet seen is written once. For example, with group member
                // U2 and removed entries U2, U5 and U5, only U5 is written, and a single time.
                if (xIterRemoveNotifyUsers.Count > 0)
                {
                    while (xIterRemoveNotifyUsers.MoveNext())
                    {
                        if (!dictNotifyRemoveUsers.ContainsKey(xIterRemoveNotifyUsers.Current.InnerXml))
                        {
                            dictNotifyRemoveUsers.Add(xIterRemoveNotifyUsers.Current.InnerXml, 0);
                            // The DISASSOCIATE='TRUE' attribute is what separates these entries
                            // from the ones the add method produces.
                            strNotifyRemoveUser.AppendFormat("<{0} TYPE='RELATION' DISASSOCIATE='TRUE'>{1}</{2}>", relation, xIterRemoveNotifyUsers.Current.InnerXml, relation);
                        }
                    }
                }
                // As in the add method, an empty result still yields a PLAN element with the
                // additional info.
                strNotifyRemoveUser.AppendFormat("</PLAN>");
                NotifyRemoveUser = strNotifyRemoveUser.ToString();
                }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Reports users who lose plan access through disassociated groups. Listed users and
        /// members of NEW='FALSE' and NEW='TRUE' groups are marked as seen, and only
        /// disassociated-group members outside that set are written, tagged DISASSOCIATE='TRUE'. It
        /// mirrors the add method, with the roles of the new-group and disassociated passes
        /// swapped.
        /// </summary>
        public void NotifiableUsersRemoveROPlanDetailsGroup(string ListofUsers, string ListofGroups, string Role, ref string NotifyRemoveUser)
        {
            string strOutput = null;
            CF.SearchConfiguration objSearchConfig = null;
            StringBuilder strInput = null;
            string groupId = null;
            XPathDocument xDocUsers = null, xDocGroups, xDocOutput;
            XPathNavigator xNavUsers = null, xNavGroups, xNavOutput;
            XPathNodeIterator xIterAddUsers = null, xIterUnassigned = null, xIterDeassociateGroup = null;
            XPathNodeIterator nodeiterator = null, outputnodeiterator = null;

            Dictionary<string, int> dictNotifyRemoveUsers = new Dictionary<string, int>();
            StringBuilder strNotifyRemoveUser = null;
            string relation = null;

            try
            {
                strNotifyRemoveUser = new StringBuilder();
                strNotifyRemoveUser.Append("<PLAN>");
                strNotifyRemoveUser.Append(PlanNotificationAdditionalInfo(NotifyRemoveUser));

                if (Role.ToUpper().Equals("READERS"))
                {
                    relation = "PLAN_READERS";
                }
                else if (Role.ToUpper().Equals("AUTHORS"))
                {
                    relation = "PLAN_AUTHORS";
                }

                // The same three attribute-based selections as in the add method, evaluated
                // against one parse of ListofGroups.
                xDocGroups = new XPathDocument(new StringReader(ListofGroups));
                xNavGroups = xDocGroups.CreateNavigator();
                xIterAddUsers = xNavGroups.Select("//GROUP[@NEW='FALSE']/GROUPID");
                xIterUnassigned = xNavGroups.Select("//GROUP[@NEW='TRUE']/GROUPID");
                xIterDeassociateGroup = xNavGroups.Select("//GROUP[@DISASSOCIATE='TRUE']/GROUPID");

                xDocUsers = new XPathDocument(new StringReader(ListofUsers));
                xNavUsers = xDocUsers.CreateNavigator();

                // Listed users are taken from USER/USERID, as in the add method, and are never
                // reported here.
                nodeiterator = xNavUsers.Select("//USER/USERID");
                if (nodeiterator.Count > 0)
                {
                    while (nodeiterator.MoveNext())
                    {
                        if (!dictNotifyRemoveUsers.ContainsKey(nodeiterator.Current.InnerXml))
                        {
                            dictNotifyRemoveUsers.Add(nodeiterator.Current.InnerXml, 0);
                        }
                    }
                }

                // Members of NEW='FALSE' groups are only added to the seen-set.
                if (xIterAddUsers.Count > 0)
                {

                    strInput = new StringBuilder();
                    strInput.Append("<INPUTXML>");
                    strInput.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", this.TenantName, this.CurrentLanguage, this.UserID, this.SessionID);
                    strInput.Append("<SEARCHCOLLECTION>");
                    strInput.Append("<SEARCH>");
                    strInput.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    strInput.Append("<FILTERLIST>");
                    while (xIterAddUsers.MoveNext())
                    {

                        groupId = xIterAddUsers.Current.InnerXml;
                        strInput.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", groupId);
                    }
                    strInput.Append("</FILTERLIST>");
                    strInput.Append("<FIELDCOLLECTION>");
                    strInput.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    strInput.Append("</FIELDCOLLECTION>");
                    strInput.Append("</SEARCH>");
                    strInput.Append("</SEARCHCOLLECTION>");
                    strInput.Append("</INPUTXML>");
                    objSearchConfig = new CF.SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    objSearchConfig.DoSearch(strInput.ToString(), ref strOutput);

                    xDocOutput = new XPathDocument(new StringReader(strOutput));
                    xNavOutput = xDocOutput.CreateNavigator();
                    outputnodeiterator = xNavOutput.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (outputnodeiterator.Count > 0)
                    {
                        while (outputnodeiterator.MoveNext())
                        {
                            if (!dictNotifyRemoveUsers.ContainsKey(outputnodeiterator.Current.InnerXml))
                            {
                                dictNotifyRemoveUsers.Add(outputnodeiterator.Current.InnerXml, 0);
                            }
                        }

                    }
                }
                // Members of NEW='TRUE' groups are handled like those of NEW='FALSE' groups: they
                // enter the seen-set and are not written.
                if (xIterUnassigned.Count > 0)
                {

                    strInput = new StringBuilder();
                    strInput.Append("<INPUTXML>");
                    strInput.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", this.TenantName, this.CurrentLanguage, this.UserID, this.SessionID);
                    strInput.Append("<SEARCHCOLLECTION>");
                    strInput.Append("<SEARCH>");
                    strInput.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    strInput.Append("<FILTERLIST>");
                    while (xIterUnassigned.MoveNext())
                    {

                        groupId = xIterUnassigned.Current.InnerXml;
                        strInput.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", groupId);
                    }
                    strInput.Append("</FILTERLIST>");
                    strInput.Append("<FIELDCOLLECTION>");
                    strInput.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    strInput.Append("</FIELDCOLLECTION>");
                    strInput.Append("</SEARCH>");
                    strInput.Append("</SEARCHCOLLECTION>");
                    strInput.Append("</INPUTXML>");
                    objSearchConfig = new CF.SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    objSearchConfig.DoSearch(strInput.ToString(), ref strOutput);

                    xDocOutput = new XPathDocument(new StringReader(strOutput));
                    xNavOutput = xDocOutput.CreateNavigator();
                    outputnodeiterator = xNavOutput.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (outputnodeiterator.Count > 0)
                    {
                        while (outputnodeiterator.MoveNext())
                        {
                            if (!dictNotifyRemoveUsers.ContainsKey(outputnodeiterator.Current.InnerXml))
                            {
                                dictNotifyRemoveUsers.Add(outputnodeiterator.Current.InnerXml, 0);
                            }
                        }

                    }
                }
                // This writing pass has to come last, after all three exclusion sources have
                // filled the seen-set. Moving it earlier would report users who are still reached
                // through another listed group.
                if (xIterDeassociateGroup.Count > 0)
                {
                    strInput = new StringBuilder();
                    strInput.Append("<INPUTXML>");
                    strInput.AppendFormat("<SESSIONINFO TenantName=\"{0}\" Language=\"{1}\" UserID=\"{2}\" SessionID=\"{3}\"/>", this.TenantName, this.CurrentLanguage, this.UserID, this.SessionID);
                    strInput.Append("<SEARCHCOLLECTION>");
                    strInput.Append("<SEARCH>");
                    strInput.Append("<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                    strInput.Append("<FILTERLIST>");
                    while (xIterDeassociateGroup.MoveNext())
                    {

                        groupId = xIterDeassociateGroup.Current.InnerXml;
                        strInput.AppendFormat("<FILTER><FIELDNAME>GROUPID</FIELDNAME><OPERATOR>EQUALTO</OPERATOR><FIELDVALUE>{0}</FIELDVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><NAVIGATIONPATH>GROUP</NAVIGATIONPATH></FILTER>", groupId);
                    }
                    strInput.Append("</FILTERLIST>");
                    strInput.Append("<FIELDCOLLECTION>");
                    strInput.Append("<RELATEDENTITYFIELDS NavigationPath='GROUP.GROUP_MEMBERUSER'/>");
                    strInput.Append("</FIELDCOLLECTION>");
                    strInput.Append("</SEARCH>");
                    strInput.Append("</SEARCHCOLLECTION>");
                    strInput.Append("</INPUTXML>");
                    objSearchConfig = new CF.SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    objSearchConfig.DoSearch(strInput.ToString(), ref strOutput);

                    xDocOutput = new XPathDocument(new StringReader(strOutput));
                    xNavOutput = xDocOutput.CreateNavigator();
                    outputnodeiterator = xNavOutput.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER/USERID");
                    if (outputnodeiterator.Count > 0)
                    {
                        while (outputnodeiterator.MoveNext())
                        {
                            // Example: group member U7 is also in a NEW='TRUE' group, while U8 is
                            // not. Only U8 is written, as <PLAN_AUTHORS TYPE='RELATION'
                            // DISASSOCIATE='TRUE'>U8</PLAN_AUTHORS> for the AUTHORS role.
                            if (!dictNotifyRemoveUsers.ContainsKey(outputnodeiterator.Current.InnerXml))
                            {
                                dictNotifyRemoveUsers.Add(outputnodeiterator.Current.InnerXml, 0);
                                strNotifyRemoveUser.AppendFormat("<{0} TYPE='RELATION' DISASSOCIATE='TRUE'>{1}</{2}>", relation, outputnodeiterator.Current.InnerXml, relation);
                            }
                        }

                    }
                }
                // The wrapper is closed whether or not any user was written.
                strNotifyRemoveUser.AppendFormat("</PLAN>");
                NotifyRemoveUser = strNotifyRemoveUser.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion 

        #region Utility
        /// <summary>
        /// Formats a date-time string with the tenant's format settings and locale. Nothing here
        /// catches exceptions, so a failure in the lookup, culture creation or formatting reaches
        /// the caller.
        /// </summary>
        public string CallMethod_FormatDateTimeField(string str_Value)
        {
            Formats format = null;
            CultureInfo culture = null;
            string strLocale = null;
            string str_FormattedValue;

            // GetFormatDetails returns the format details and fills strLocale through its ref
            // parameter, so it must run before the CultureInfo is built on the next line. An
            // unknown locale name makes the CultureInfo constructor throw.
            format = new Formats(ALCommon.GetFormatDetails(TenantName, ref strLocale));
            culture = new CultureInfo(strLocale);

            // The culture built from the tenant locale is passed to the formatter together with
            // the raw value.
            str_FormattedValue = format.FormatDateTimeField(str_Value, culture);
            return str_FormattedValue;
        }


        /// <summary>
        /// Reads the ALLOWIMPORTACTUALSFORUNBUDGETEDPLANS setting from the tenant's
        /// StrategicPlanner solution configuration into the ref flag. It returns null on success
        /// and error XML on failure. On failure the flag keeps whatever value the caller passed in.
        /// </summary>
        public string GetActualsSettings(ref bool bool_AllowImportActualsForUnbudgetedPlans)
        {
            string str_AllowImportActualsForUnbudgetedPlans = null;

            string strConfigurationXMLPath = null;
            XPathDocument xPathDoc_ConfigXML = null;
            string strError = null;

            try
            {
                strConfigurationXMLPath = ALCommon.GetSolutionConfigurationXMLPath(TenantName, "StrategicPlanner", "SolutionConfiguration");
                xPathDoc_ConfigXML = new XPathDocument(strConfigurationXMLPath);

                // If the element is missing, SelectSingleNode gives null and reading Value throws.
                // That lands in the catch and produces error XML rather than a false flag.
                str_AllowImportActualsForUnbudgetedPlans = xPathDoc_ConfigXML.CreateNavigator().SelectSingleNode("SolutionConfiguration/ESTIMATECONFIGURATION/ALLOWIMPORTACTUALSFORUNBUDGETEDPLANS").Value;

                // The comparison ignores case, so 'YES' and 'yes' both set the flag; any other
                // text clears it.
                if (string.Compare(str_AllowImportActualsForUnbudgetedPlans, "Yes", true) == 0)
                {
                    bool_AllowImportActualsForUnbudgetedPlans = true;
                }
                else
                {
                    bool_AllowImportActualsForUnbudgetedPlans = false;
                }
            }
            catch (Exception ex)
            {
                // Callers tell success from failure by whether the returned string is null.
                return strError = ALSolutionCommon.PrepareErrorXML(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Looks up one user by ID through a hierarchical search and returns what GetUserDetails
        /// extracts from the result. It returns null when the search reports an error.
        /// </summary>
        public string GetUserName_FromUserID(string str_UserID)
        {
            StringBuilder strb_SearchXml = null;
            CF.SearchConfiguration objBODataset = null;
            string str_SearchOutputXml = null;
            string strError = null;
            string strUserName = null;

            //Create Search tags
            strb_SearchXml = new StringBuilder(100);
            // The user ID is XML-escaped with SecurityElement.Escape before it goes into the
            // filter, so characters such as < or & in it do not break the request. The request
            // selects ID, first name, last name and login name, with AUTHORIZATIONREQUIRED set to
            // FALSE.
            strb_SearchXml.AppendFormat(@"<SEARCH>
                                            <TARGETOBJECT>USER</TARGETOBJECT>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                            <TARGETENTITY>
                                               <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                 <FILTERLIST>			                                            
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <EXPRESSION>USERID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                    </FILTER>
                                                </FILTERLIST> 
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>USERID</FIELDNAME>
                                                        <ALIAS>USERID</ALIAS>
                                                    </EXPRESSION>	
                                                    <EXPRESSION>
                                                        <FIELDNAME>FIRSTNAME</FIELDNAME>
                                                        <ALIAS>FIRSTNAME</ALIAS>
                                                    </EXPRESSION>	
                                                    <EXPRESSION>
                                                        <FIELDNAME>LASTNAME</FIELDNAME>
                                                        <ALIAS>LASTNAME</ALIAS>
                                                    </EXPRESSION>	
                                                    <EXPRESSION>
                                                        <FIELDNAME>LOGINNAME</FIELDNAME>
                                                        <ALIAS>LOGINNAME</ALIAS>
                                                    </EXPRESSION>	
                                                </SELECTLIST>
                                            </TARGETENTITY>
                                        </SEARCH>", this.CurrentLanguage, this.TenantName, this.UserID, this.SessionID, System.Security.SecurityElement.Escape(str_UserID));

            objBODataset = new CF.SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            // GetHierarchialData returns null on success; any non-null string is treated as an
            // error, and the output is then not parsed.
            strError = objBODataset.GetHierarchialData(strb_SearchXml.ToString(), ref str_SearchOutputXml);

            if (strError == null)
            {
                // The raw search output goes to GetUserDetails, and its result is returned as is.
                strUserName = GetUserDetails(str_SearchOutputXml);
            }
            return strUserName;
        }

        /// <summary>
        /// Sorts the Row elements under List/Data/Group in ascending text order of the Column whose
        /// Name equals ColumnNameToSort. The result is written back through ResultXML, with a
        /// 1-based Order attribute on each row. Any exception is swallowed, and because ResultXML
        /// is assigned only as the final step, a failure leaves it unchanged.
        /// </summary>
        public void List_Sort(ref string ResultXML, string ColumnNameToSort)
        {
            XmlDocument xmldoc_ResultXML = null;
            XmlDocument xmldoc_SortedDoc = null;
            XmlNodeList Nodes = null;
            StringBuilder stringbuild_Nodes = null;

            string strSortedNewDocument = null;
            int order = 0;
            try
            {
                xmldoc_ResultXML = new XmlDocument();
                // With XmlResolver set to null, LoadXml does not fetch external resources
                // referenced by the input.
                xmldoc_ResultXML.XmlResolver = null;
                xmldoc_ResultXML.LoadXml(ResultXML);

                // With no rows, the document is left alone and ResultXML is not reassigned.
                if (xmldoc_ResultXML.SelectNodes("List/Data/Group/Row").Count > 0)
                {
                    // The sort helper writes a separate document into strSortedNewDocument, whose
                    // rows are read below under SORTCOLLECTION.
                    ALSolutionCommon.SortHierarchicalXml(xmldoc_ResultXML.CreateNavigator(), //Context of the XML
                                "List/Data/Group/Row", //Collection of elements to be sorted
                                "Column[@Name=\"" + ColumnNameToSort + "\"]", //Column whose value it to be used for sorting
                                "TEXT", //Datatype of the column used for sorting. ASUtils.DataModel.FieldType 
                                "ASCENDING", //Order of sorting. ASUtils.DataModel.SortOrder 
                                ref strSortedNewDocument); //return value


                    //Reposition the sorted Rows to the Main doc
                    xmldoc_SortedDoc = new XmlDocument();
                    xmldoc_SortedDoc.XmlResolver = null;
                    xmldoc_SortedDoc.LoadXml(strSortedNewDocument);//We have a sorted document

                    // Rows are taken in the order the sort helper produced them; that order is
                    // what the Order attribute records.
                    Nodes = xmldoc_SortedDoc.SelectNodes("SORTCOLLECTION/Row"); // List nodes from sorted document
                    stringbuild_Nodes = new StringBuilder(2000);

                    //Save the inner xml and store in string builder
                    foreach (XmlNode varNode in Nodes)
                    {
                        // Order counts from 1 in sorted sequence. Rows holding B, A and C in the
                        // sort column come out as A with Order 1, B with 2 and C with 3.
                        order = order + 1;
                        //Add attribute 'Order' to each <Row>  
                        ((XmlElement)varNode).SetAttribute("Order", order.ToString());//modify the sorted doc by assigning order
                        stringbuild_Nodes.Append(varNode.OuterXml);
                    }

                    //Replace the rows in the main document by Sorted Rows , also provide 'order' with each row
                    xmldoc_ResultXML.SelectSingleNode("List/Data/Group").InnerXml = stringbuild_Nodes.ToString();
                    // The whole updated document, not just the rows, is returned to the caller.
                    ResultXML = xmldoc_ResultXML.OuterXml;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Synchronises an XML file on disk with an output XML string, one XPath at a time. A node
        /// present in both documents has its content copied from the output, a node only in the
        /// file is removed, and a node only in the output is grafted in through UpdateNodes. The
        /// file is rewritten at the end even when nothing changed. If the file does not exist or
        /// the XPath array is null, nothing happens.
        /// </summary>
        public void UpdateNodes_OfTempXML_Using_OutputXml(string str_OutputXML, string[] str_FieldsXpath, string str_NTFSFilePath, string str_EntityName)
        {
            XPathDocument xpDoc_Entity = null;
            XPathNavigator xpNav_Entity = null;
            XPathNavigator xpNav_Output = null;

            XmlDocument xmlDoc_Entity = null;
            XmlNode xmlNode_Entity = null;
            XmlNode xmlNode_Output = null;

            if (File.Exists(str_NTFSFilePath) && str_FieldsXpath != null)
            {
                xmlDoc_Entity = new XmlDocument();
                xmlDoc_Entity.XmlResolver = null;
                xmlDoc_Entity.Load(str_NTFSFilePath);

                // Despite its name, xpDoc_Entity holds str_OutputXML, while xmlDoc_Entity holds
                // the file contents.
                xpDoc_Entity = new XPathDocument(new StringReader(str_OutputXML));
                xpNav_Entity = xpDoc_Entity.CreateNavigator();
                foreach (string xPath in str_FieldsXpath)
                {
                    // Null or empty entries are skipped. A path missing from both documents falls
                    // through every branch and changes nothing.
                    if (!(string.IsNullOrEmpty(xPath)))
                    {
                        xpNav_Output = xpNav_Entity.SelectSingleNode(xPath);
                        xmlNode_Entity = xmlDoc_Entity.SelectSingleNode(xPath);
                        if (xpNav_Output != null && xmlNode_Entity != null)
                        {
                            // Assigning InnerXml replaces the node's children but keeps its
                            // attributes as they are in the file.
                            xmlNode_Entity.InnerXml = xpNav_Output.InnerXml;
                        }
                        else if (xpNav_Output == null && xmlNode_Entity != null)
                        {
                            // The node is detached from its parent, so later XPaths in the array
                            // are evaluated against the already modified document.
                            xmlNode_Output = xmlNode_Entity.ParentNode;
                            xmlNode_Output.RemoveChild(xmlNode_Entity);
                        }
                        else if (xpNav_Output != null && xmlNode_Entity == null)
                        {
                            // The output document is passed along so UpdateNodes can find the
                            // subtree to copy.
                            UpdateNodes(xPath, xmlDoc_Entity, xpNav_Entity, str_EntityName);
                        }
                    }
                }
                // Changes are kept only in memory until this save, so an exception earlier in the
                // loop leaves the file untouched.
                xmlDoc_Entity.Save(str_NTFSFilePath);
            }
        }

        /// <summary>
        /// Walks the path up one segment at a time until it finds an ancestor that exists in the
        /// file document while the path one level deeper exists in the output. It then appends that
        /// deeper output node's markup under the ancestor. Example with entity name ENTITY and path
        /// ENTITY/A/B/C: if the file lacks ENTITY/A/B but has ENTITY/A, the second pass appends the
        /// whole ENTITY/A/B subtree from the output. Reaching a path whose last segment equals
        /// str_EntityName returns without any change.
        /// </summary>
        private void UpdateNodes(string str_XpathNTFS, XmlDocument xmlDoc_Entity, XPathNavigator xpNav_Entity, string str_EntityName)
        {
            XPathNavigator xpNav_EntityExists = null;
            XmlNode xpNav_NTFSExists = null;
            string str_OriginalStr_XpathNTFS = null;

            do
            {
                str_OriginalStr_XpathNTFS = str_XpathNTFS;
                // The entity name is checked against the last segment of the current path before
                // trimming, so the climb stops at the entity's own element.
                if (str_XpathNTFS.Substring(str_XpathNTFS.LastIndexOf(@"/") + 1).Equals(str_EntityName))
                {
                    return;
                }

                // Trimming at the last slash drops one segment, so ENTITY/A/B/C becomes
                // ENTITY/A/B.
                str_XpathNTFS = str_XpathNTFS.Substring(0, str_XpathNTFS.LastIndexOf(@"/"));
                xpNav_NTFSExists = xmlDoc_Entity.SelectSingleNode(str_XpathNTFS);
                // The output node is looked up by the untrimmed path, so the copied node always
                // sits exactly one level below the file node that was found.
                xpNav_EntityExists = xpNav_Entity.SelectSingleNode(str_OriginalStr_XpathNTFS);

            } while (xpNav_NTFSExists == null || xpNav_EntityExists == null);

            // Concatenating onto InnerXml re-parses the ancestor's content, with the output node
            // added as its last child.
            xpNav_NTFSExists.InnerXml += xpNav_EntityExists.OuterXml;
        }

        #endregion
    }
}
