/*
 * Reconciles the reader users or reader groups of a workflow process or of a brief with a
 * selection, then writes the changes back as relation XML. When the selection file exists, each
 * public method makes two passes. The first compares the caller's list XML with the file and adds
 * a DISASSOCIATE entry for every listed id that is no longer selected. The second adds an
 * association for every selected id missing from the list. When the file is absent, the
 * comma-separated suffixed ids are all disassociated. After a successful update, a search re-reads
 * the entity's readers. ToXPathLiteral quotes every caller value placed into an XPath expression.
 */
#region Using Directives

using System;
using System.IO;
using System.Security;
using System.Text;
using System.Xml.XPath;
using System.Collections.Generic;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.PMFacade;

#endregion

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {        
        /// <summary>
        /// Returns the first error text from the update, notification or search step, or null when
        /// nothing was built. xml_ProcessXML stays null unless a later step fills it.
        /// str_UserOrGroupSelected chooses user or group mode through a case-insensitive "GROUP"
        /// test. It must not be null when the selection file exists, because ToUpper is called on
        /// it. It is also inserted unchanged into the first list query, so that query only finds
        /// rows whose USERGROUPTYPE text equals it exactly.
        /// </summary>
        public string UpdateReaders(string str_ProcessID, string str_ProcessDefID, string str_ReaderUserGroupFilePath, string str_UserGroupIDs, string xml_ListSourceXML, bool bool_SendNotification, string str_UserGroupSelectedFor, string str_UserOrGroupSelected, out string xml_ProcessXML)
        {            
            string str_Error = null;
            string str_Key = null;
            string str_UGId = null;
            StringBuilder str_Sb = null;
            StringBuilder stb_SearchXML = null;
            XPathDocument xpdoc_Source = null;
            XPathDocument xpdoc_ListSourceXml = null;
            XPathNodeIterator xi_Nodes = null;
            PMFacadeClass cls_PMFacadeClass = null;

            // bool_UpdateReader is set only by the association pass. bool_UpdateGroupReader is set
            // by every disassociation entry, for users as well as groups. Either flag being true
            // is what sends the built XML to the update.
            bool bool_UpdateReader = false;
            bool bool_UpdateGroupReader = false;

            xml_ProcessXML = null;
            try
            {
                // 100 is only the starting capacity; the builder grows as relation entries are
                // appended.
                str_Sb = new StringBuilder(100);                

                // File.Exists returns false for a null, empty or missing path, so those cases fall
                // through to the comma-separated id branch.
                if (File.Exists(str_ReaderUserGroupFilePath))
                {
                    /*	Evaluate the process's readers list against the selection file
                     *  If a listed User/Group is not selected any more then disassociate it,
                     *  if a selected User/Group is not listed yet then associate it
                     */
                    xpdoc_ListSourceXml = new XPathDocument(new StringReader(xml_ListSourceXML));
                    // The file's root must match the mode: GroupSelectionXML in group mode,
                    // UserSelectionXML otherwise. With the wrong root every lookup returns null,
                    // so each listed id is disassociated and nothing is associated.
                    xpdoc_Source = new XPathDocument(str_ReaderUserGroupFilePath);
                    // Opens the root element that both passes append to. The process id is
                    // XML-escaped because it is written as element text.
                    str_Sb.Append(@"<WORKFLOWPROCESS>
                                                            <WORKFLOWPROCESSID>" + SecurityElement.Escape(str_ProcessID) + "</WORKFLOWPROCESSID>");

                    // Only rows whose USERGROUPTYPE column text equals the selected type take part
                    // in the disassociation pass.
                    xi_Nodes = xpdoc_ListSourceXml.CreateNavigator().Select("List/Data/Group/Row[Column[@Name='USERGROUPTYPE' and text()=" + ToXPathLiteral(str_UserOrGroupSelected) + "]]");
                    if (xi_Nodes.Count > 0)
                    {
                        while (xi_Nodes.MoveNext())
                        {                            
                            // SelectSingleNode returns null for a row without a USERGROUPID
                            // column, so reading Value throws, and the exception is rethrown to
                            // the caller.
                            str_Key = xi_Nodes.Current.SelectSingleNode("Column[@Name='USERGROUPID']").Value;
                            // Group example: a listed id 42_G becomes key 42. If the file has no
                            // GROUP whose GROUPID is 42, a disassociate entry for 42 is appended.
                            if (str_UserOrGroupSelected.ToUpper() == "GROUP")
                            {

                                /** remove suffix '_G' 
                                  * if Group selected is not available in Group selection XML then remove reader*/
                                str_Key = str_Key.Replace("_G", "");
                                // The GROUPID child's string value is compared with the quoted
                                // key, so the match is exact text and "042" does not match "42".
                                if (xpdoc_Source.CreateNavigator().SelectSingleNode("GroupSelectionXML/SelectedGroupsList/GROUP[GROUPID=" + ToXPathLiteral(str_Key) + "]") == null)
                                {
                                    str_Sb.Append("<PROCESSREADER_GROUPS TYPE='RELATION' DISASSOCIATE='TRUE'>" + SecurityElement.Escape(str_Key) + "</PROCESSREADER_GROUPS>");
                                    bool_UpdateGroupReader = true;
                                }


                            }
                            else
                            {
                                // Re-reads the same column already held in str_Key. Replace then
                                // removes every "_U" occurrence from it, not only a trailing one.
                                str_Key = xi_Nodes.Current.SelectSingleNode("Column[@Name='USERGROUPID']").Value;
                                //** remove suffix '_U'
                                str_Key = str_Key.Replace("_U", "");
                                //  if User selected is not available in User selection XML
                                if (xpdoc_Source.CreateNavigator().SelectSingleNode("UserSelectionXML/SelectedUsersList/USER[USERID=" + ToXPathLiteral(str_Key) + "]") == null)
                                {
                                    // The user id goes out without its suffix, the same form the
                                    // association pass writes.
                                    str_Sb.Append("<READERS TYPE='RELATION' DISASSOCIATE='TRUE'>" + SecurityElement.Escape(str_Key) + "</READERS>");
                                    bool_UpdateGroupReader = true;
                                }                                
                            }
                        }
                    }

                    // Releases the first pass's iterator before the variable is reused for the
                    // selection-file pass.
                    xi_Nodes = null;

                    if (str_UserOrGroupSelected.ToUpper() == "GROUP")
                    {
                        // Second pass: walks every selected group so that any group not yet on the
                        // list can be associated.
                        xi_Nodes = xpdoc_Source.CreateNavigator().Select("GroupSelectionXML/SelectedGroupsList/GROUP");
                        if (xi_Nodes.Count > 0)
                        {
                            while (xi_Nodes.MoveNext())
                            {
                                // The list id still has its suffix here, so a plain selected
                                // GROUPID such as 42 is matched exactly against the listed 42_G. Only
                                // groups not found in the list are added as new relations.
                                if (xpdoc_ListSourceXml.CreateNavigator().SelectSingleNode("List/Data/Group/Row[Column[@Name='USERGROUPTYPE' and text()='Group']]/Column[@Name='USERGROUPID' and (text()=" + ToXPathLiteral(xi_Nodes.Current.SelectSingleNode("GROUPID").Value) + " or text()=" + ToXPathLiteral(xi_Nodes.Current.SelectSingleNode("GROUPID").Value + "_G") + ")]") == null)
                                {
                                    // The plain GROUPID from the file is sent, never the "_G" form
                                    // used in the list.
                                    str_Sb.Append("<PROCESSREADER_GROUPS TYPE='RELATION'>" + SecurityElement.Escape(xi_Nodes.Current.SelectSingleNode("GROUPID").Value) + "</PROCESSREADER_GROUPS>");
                                    bool_UpdateReader = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // There is no Count check here; on an empty selection MoveNext returns
                        // false at once and no entry is added.
                        xi_Nodes = xpdoc_Source.CreateNavigator().Select("UserSelectionXML/SelectedUsersList/USER");
                        while (xi_Nodes.MoveNext())
                        {
                            // if User selected is not available in List
                            if (xpdoc_ListSourceXml.CreateNavigator().SelectSingleNode("List/Data/Group/Row[Column[@Name='USERGROUPTYPE' and text()='User']]/Column[@Name='USERGROUPID' and (text()=" + ToXPathLiteral(xi_Nodes.Current.SelectSingleNode("USERID").Value) + " or text()=" + ToXPathLiteral(xi_Nodes.Current.SelectSingleNode("USERID").Value + "_U") + ")]") == null)
                            {
                                // Example: USERID 7, with the list holding neither 7 nor 7_U,
                                // appends <READERS TYPE='RELATION'>7</READERS>.
                                str_Sb.Append("<READERS TYPE='RELATION'>" + SecurityElement.Escape(xi_Nodes.Current.SelectSingleNode("USERID").Value) + "</READERS>");
                                bool_UpdateReader = true;
                            }
                        }
                    }

                    // The root is closed even when neither pass appended anything. The flags then
                    // stay false and the XML is never sent.
                    str_Sb.Append("</WORKFLOWPROCESS>");
                }
                //** else remove the given users/groups from the readers of the process
                else if (!string.IsNullOrEmpty(str_UserGroupIDs))
                {
                    // Example: "5_U,,9_G,12" splits into 5_U, 9_G and 12; the empty slot is
                    // dropped, and 12 has no suffix so the loop ignores it.
                    string[] arr_UserGroupId = str_UserGroupIDs.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    // An input of only commas yields no entries, so no XML is started and both
                    // flags stay false.
                    if (arr_UserGroupId.Length > 0)
                    {
                        str_Sb.Append(@"<WORKFLOWPROCESS>
                                                            <WORKFLOWPROCESSID>"+SecurityElement.Escape(str_ProcessID)+"</WORKFLOWPROCESSID>");
                        foreach (string arr_UGId in arr_UserGroupId)
                        {
                            // "_U" is tested first, so an id containing both suffixes is treated
                            // as a user. Each branch removes every occurrence of its suffix.
                            if (arr_UGId.Contains("_U"))
                            {
                                str_UGId = arr_UGId.Replace("_U", "");
                                str_Sb.Append("<READERS TYPE='RELATION' DISASSOCIATE='TRUE'>" + SecurityElement.Escape(str_UGId) + "</READERS>");
                                // The flag is set for user ids too; here it only records that
                                // something must be disassociated.
                                bool_UpdateGroupReader = true;
                            }
                            else if (arr_UGId.Contains("_G"))
                            {
                                str_UGId = arr_UGId.Replace("_G", "");
                                str_Sb.Append("<PROCESSREADER_GROUPS TYPE='RELATION' DISASSOCIATE='TRUE'>" + SecurityElement.Escape(str_UGId) + "</PROCESSREADER_GROUPS>");
                                bool_UpdateGroupReader = true;
                            }
                        }
                        // Closes the root. If no id carried a suffix, the flags are still false
                        // and the update is skipped.
                        str_Sb.Append("</WORKFLOWPROCESS>");
                    }                      
                }
                // With neither flag set, no service is called, the method returns null and
                // xml_ProcessXML stays null.
                if (bool_UpdateReader || bool_UpdateGroupReader)
                {
                    // str_UGId is reused to hold the built XML and is passed by ref. Whatever the
                    // update leaves in it is what xml_ProcessXML receives on the notification
                    // path.
                    str_UGId = str_Sb.ToString();
                    // The process facade is built with this instance's session, user, tenant and
                    // language, so the update runs in the same context.
                    cls_PMFacadeClass = new PMFacadeClass(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    str_Error = cls_PMFacadeClass.UpdateProcess(false, false, ref str_UGId);
                    // The notification path only runs when the update returned no error text.
                    if (string.IsNullOrEmpty(str_Error) && bool_SendNotification != false)
                    {
                        // Notifications are stamped only when the target is "PROJECT", compared
                        // without case. Their result replaces str_Error.
                        if (!string.IsNullOrEmpty(str_UserGroupSelectedFor) && str_UserGroupSelectedFor.ToUpper() == "PROJECT")
                        {
                            // sending teams mail
                            str_Error = StampNotificationForProjectReaders(ref str_UGId, str_ProcessID, str_ProcessDefID, str_UserOrGroupSelected.ToUpper(), str_UserGroupSelectedFor, bool_UpdateReader, bool_UpdateGroupReader);
                        }
                        // This assignment happens even when stamping returned an error, so the
                        // caller can get both an error and the process XML.
                        xml_ProcessXML = str_UGId;
                    }
                    else if (string.IsNullOrEmpty(str_Error) && bool_SendNotification == false) // PE-349
                    {
                        // Without notification, the process is re-read after the update so the
                        // caller gets the current reader and reader-group lists.
                        stb_SearchXML = new StringBuilder(200);
                        /* PE-349 
                           TECH-312  Advanced search when reader list is updated in productivity (NEW PROCESS) then not refresh Reader list it shows only old and new readerlist not appended each other*/
                        stb_SearchXML.Append(@"<SEARCH>
				                            <SESSIONINFO SessionID='" + this.SessionID + @"' UserID='" + this.UserID + @"' TenantName='" + this.TenantName + @"' Language='" + this.CurrentLanguage + @"'/>
				                            <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
				                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <SEARCHALLFACETS>False</SEARCHALLFACETS>
				                            <TARGETENTITY>
				                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <FILTERLIST>
					                            <FILTER>
						                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
						                            <OPERATOR>EQUALTO</OPERATOR>
						                            <EXPRESSIONVALUE>" + SecurityElement.Escape(str_ProcessID) + @"</EXPRESSIONVALUE>
						                            <FILTERID>1</FILTERID>
						                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                            </FILTER>
				                            </FILTERLIST>
                                            <RELATIONSHIP NAME='READERS'>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>FIRSTNAME</FIELDNAME>
                                                        <ALIAS>FIRSTNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>LASTNAME</FIELDNAME>
                                                        <ALIAS>LASTNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
                                                        <ALIAS>MIDDLEINITIAL</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>LOGINNAME</FIELDNAME>
                                                        <ALIAS>LOGINNAME</ALIAS>
                                                    </EXPRESSION> 
                                                    <EXPRESSION>
                                                        <FIELDNAME>EMAILID</FIELDNAME>
                                                        <ALIAS>EMAILID</ALIAS>
                                                    </EXPRESSION>                                                   
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>STATUS</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>Active</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </RELATIONSHIP>
                                            <RELATIONSHIP NAME='PROCESSREADER_GROUPS'>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>GROUPID</FIELDNAME>
                                                        <ALIAS>GROUPID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>GROUPNAME</FIELDNAME>
                                                        <ALIAS>GROUPNAME</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>ISDELETED</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </RELATIONSHIP>                                            
                                        </TARGETENTITY>
                                    </SEARCH>");

                        // The search asks for the process with the given id, its active READERS
                        // and its non-deleted PROCESSREADER_GROUPS. Only the id is escaped; the
                        // session values go in as they are.
                        SearchConfiguration SC = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                        // The search result comes back through the ref argument directly into
                        // xml_ProcessXML.
                        str_Error = SC.GetHierarchialData(stb_SearchXML.ToString(), ref xml_ProcessXML);
                        if (string.IsNullOrEmpty(str_Error))
                        {
                            // Removes the collection wrapper tags so the caller receives the
                            // process content without them; the filter on the id limits the result
                            // to that one process.
                            xml_ProcessXML = xml_ProcessXML.Replace("<WORKFLOWPROCESSCOLLECTION>", string.Empty);
                            xml_ProcessXML = xml_ProcessXML.Replace("</WORKFLOWPROCESSCOLLECTION>", string.Empty);

                        }
                    }
                }
                // Returns null when nothing changed, otherwise the last error text assigned, which
                // may be from the update, notification stamping or search.
                return str_Error;
            }
            catch (Exception o_Exp)
            {
                // Any failure, including a missing list column or unreadable XML, reaches the
                // caller as an exception rather than as error text.
                throw o_Exp;
            }
        }

        /// <summary>
        /// To update readers for brief readers
        /// </summary>
        /// <param name="str_BriefID"></param>
        /// <param name="str_ReaderUserGroupFilePath"></param>
        /// <param name="str_UserGroupIDs"></param>
        /// <param name="xml_ListSourceXML"></param>
        /// <param name="str_UserOrGroupSelected"></param>
        /// <param name="xml_BriefXML"></param>
        /// <returns></returns>
        public string UpdateBriefReaders(string str_BriefID, string str_ReaderUserGroupFilePath, string str_UserGroupIDs, string xml_ListSourceXML, string str_UserOrGroupSelected, out string xml_BriefXML)
        {            
            // Follows the same two-pass reconciliation as UpdateReaders, but for a brief: it uses
            // BRIEF_READERS and BRIEF_READER_GROUPS and updates through this class's UpdateBrief.
            // There is no notification option, so every successful update is followed by the
            // refreshing search.
            string str_Error = null;
            string str_Key = null;            
            StringBuilder str_Sb = null;
            StringBuilder stb_SearchXML = null;
            XPathDocument xpdoc_Source = null;
            XPathDocument xpdoc_ListSourceXml = null;
            XPathNodeIterator xi_Nodes = null;
            // bool_UpdateReader marks associations and bool_UpdateGroupReader marks any
            // disassociation; either one triggers UpdateBrief.
            bool bool_UpdateReader = false;
            bool bool_UpdateGroupReader = false;

            xml_BriefXML = null;
            try
            {
                str_Sb = new StringBuilder(100);

                // A null, empty or missing path falls through to disassociating the
                // comma-separated ids.
                if (File.Exists(str_ReaderUserGroupFilePath))
                {
                    /*	Evaluate the brief's readers list against the selection file
                     *  If a listed User/Group is not selected any more then disassociate it,
                     *  if a selected User/Group is not listed yet then associate it
                     */
                    xpdoc_ListSourceXml = new XPathDocument(new StringReader(xml_ListSourceXML));
                    // The selection file's root has to match the mode. Otherwise every listed
                    // reader is disassociated and nothing is associated.
                    xpdoc_Source = new XPathDocument(str_ReaderUserGroupFilePath);
                    // The brief id is XML-escaped because it is written as element text inside the
                    // BRIEF root.
                    str_Sb.Append(@"<BRIEF>
                                                    <BRIEFID>" + SecurityElement.Escape(str_BriefID) + "</BRIEFID>");

                    // The type is quoted by ToXPathLiteral, so an apostrophe in it cannot break
                    // the expression. It still has to equal the row text exactly.
                    xi_Nodes = xpdoc_ListSourceXml.CreateNavigator().Select("List/Data/Group/Row[Column[@Name='USERGROUPTYPE' and text()=" + ToXPathLiteral(str_UserOrGroupSelected) + "]]");
                    if (xi_Nodes.Count > 0)
                    {
                        while (xi_Nodes.MoveNext())
                        {
                            str_Key = xi_Nodes.Current.SelectSingleNode("Column[@Name='USERGROUPID']").Value;
                            // Example: listed 15_G becomes key 15. It is disassociated when no
                            // GROUP in the file has GROUPID 15.
                            if (str_UserOrGroupSelected.ToUpper() == "GROUP")
                            {
                                /** remove suffix '_G' 
                                  * if Group selected is not available in Group selection XML then remove reader*/
                                str_Key = str_Key.Replace("_G", "");
                                if (xpdoc_Source.CreateNavigator().SelectSingleNode("GroupSelectionXML/SelectedGroupsList/GROUP[GROUPID=" + ToXPathLiteral(str_Key) + "]") == null)
                                {
                                    str_Sb.Append("<BRIEF_READER_GROUPS TYPE='RELATION' DISASSOCIATE='TRUE'>" + SecurityElement.Escape(str_Key) + "</BRIEF_READER_GROUPS>");
                                    bool_UpdateGroupReader = true;
                                }
                            }
                            else
                            {
                                // Every "_U" in the id is removed before it is looked up as a
                                // USERID in the selection file.
                                str_Key = xi_Nodes.Current.SelectSingleNode("Column[@Name='USERGROUPID']").Value;
                                //** remove suffix '_U'
                                str_Key = str_Key.Replace("_U", "");
                                //  if User selected is not available in User selection XML
                                if (xpdoc_Source.CreateNavigator().SelectSingleNode("UserSelectionXML/SelectedUsersList/USER[USERID=" + ToXPathLiteral(str_Key) + "]") == null)
                                {
                                    // User disassociations also set bool_UpdateGroupReader, which
                                    // in this method just means some removal is pending.
                                    str_Sb.Append("<BRIEF_READERS TYPE='RELATION' DISASSOCIATE='TRUE'>" + SecurityElement.Escape(str_Key) + "</BRIEF_READERS>");
                                    bool_UpdateGroupReader = true;
                                }
                            }
                        }
                    }

                    // Clears the iterator before the association pass reuses the variable.
                    xi_Nodes = null;

                    if (str_UserOrGroupSelected.ToUpper() == "GROUP")
                    {
                        // Walks each selected group. A group whose id appears in the list in
                        // either plain or "_G" form is left unchanged.
                        xi_Nodes = xpdoc_Source.CreateNavigator().Select("GroupSelectionXML/SelectedGroupsList/GROUP");
                        if (xi_Nodes.Count > 0)
                        {
                            while (xi_Nodes.MoveNext())
                            {
                                // A plain selected GROUPID is matched exactly against the suffixed list
                                // id. Only groups missing from the list are associated.
                                if (xpdoc_ListSourceXml.CreateNavigator().SelectSingleNode("List/Data/Group/Row[Column[@Name='USERGROUPTYPE' and text()='Group']]/Column[@Name='USERGROUPID' and (text()=" + ToXPathLiteral(xi_Nodes.Current.SelectSingleNode("GROUPID").Value) + " or text()=" + ToXPathLiteral(xi_Nodes.Current.SelectSingleNode("GROUPID").Value + "_G") + ")]") == null)
                                {
                                    str_Sb.Append("<BRIEF_READER_GROUPS TYPE='RELATION'>" + SecurityElement.Escape(xi_Nodes.Current.SelectSingleNode("GROUPID").Value) + "</BRIEF_READER_GROUPS>");
                                    bool_UpdateReader = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no USER elements, MoveNext returns false immediately and no
                        // association is added.
                        xi_Nodes = xpdoc_Source.CreateNavigator().Select("UserSelectionXML/SelectedUsersList/USER");
                        while (xi_Nodes.MoveNext())
                        {
                            // if User selected is not available in List
                            if (xpdoc_ListSourceXml.CreateNavigator().SelectSingleNode("List/Data/Group/Row[Column[@Name='USERGROUPTYPE' and text()='User']]/Column[@Name='USERGROUPID' and (text()=" + ToXPathLiteral(xi_Nodes.Current.SelectSingleNode("USERID").Value) + " or text()=" + ToXPathLiteral(xi_Nodes.Current.SelectSingleNode("USERID").Value + "_U") + ")]") == null)
                            {
                                // Example: USERID 7, with neither 7 nor 7_U listed, appends
                                // <BRIEF_READERS TYPE='RELATION'>7</BRIEF_READERS>.
                                str_Sb.Append("<BRIEF_READERS TYPE='RELATION'>" + SecurityElement.Escape(xi_Nodes.Current.SelectSingleNode("USERID").Value) + "</BRIEF_READERS>");
                                bool_UpdateReader = true;
                            }
                        }
                    }

                    // The root is closed regardless; without any flag set the XML is discarded.
                    str_Sb.Append("</BRIEF>");
                }
                //** else remove the given users/groups from the readers of the brief
                else if (!string.IsNullOrEmpty(str_UserGroupIDs))
                {
                    // Empty slots between commas are dropped, and ids without "_U" or "_G" are
                    // ignored by the loop.
                    string[] arr_UserGroupId = str_UserGroupIDs.Split(new string[1] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    if (arr_UserGroupId.Length > 0)
                    {
                        str_Sb.Append(@"<BRIEF>
                                                            <BRIEFID>" + SecurityElement.Escape(str_BriefID) + "</BRIEFID>");
                        foreach (string str_UserGroupId in arr_UserGroupId)
                        {
                            // "_U" is checked before "_G", so an id containing both is handled as
                            // a user.
                            if (str_UserGroupId.Contains("_U"))
                            {
                                str_Key = str_UserGroupId.Replace("_U", "");
                                str_Sb.Append("<BRIEF_READERS TYPE='RELATION' DISASSOCIATE='TRUE'>" + SecurityElement.Escape(str_Key) + "</BRIEF_READERS>");
                                bool_UpdateGroupReader = true;
                            }
                            else if (str_UserGroupId.Contains("_G"))
                            {
                                str_Key = str_UserGroupId.Replace("_G", "");
                                str_Sb.Append("<BRIEF_READER_GROUPS TYPE='RELATION' DISASSOCIATE='TRUE'>" + SecurityElement.Escape(str_Key) + "</BRIEF_READER_GROUPS>");
                                bool_UpdateGroupReader = true;
                            }
                        }
                        // If every id lacked a suffix, the closed XML is still not sent because
                        // both flags are false.
                        str_Sb.Append("</BRIEF>");
                    }
                }
                if (bool_UpdateReader || bool_UpdateGroupReader)
                {
                    // str_Key is reused for the built XML, which UpdateBrief receives by ref.
                    str_Key = str_Sb.ToString();
                    str_Error = UpdateBrief(ref str_Key);
                    // The brief is only re-read when UpdateBrief returned no error text; otherwise
                    // that error is returned and xml_BriefXML stays null.
                    if (string.IsNullOrEmpty(str_Error))
                    {
                        stb_SearchXML = new StringBuilder(200);
                        // Requests the brief by id with its active BRIEF_READERS and non-deleted
                        // BRIEF_READER_GROUPS, so the caller sees the lists as they stand after
                        // the update.
                        stb_SearchXML.Append(@"<SEARCH>
				                                <SESSIONINFO SessionID='" + this.SessionID + @"' UserID='" + this.UserID + @"' TenantName='" + this.TenantName + @"' Language='" + this.CurrentLanguage + @"'/>
				                                <TARGETOBJECT>BRIEF</TARGETOBJECT>
				                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SEARCHALLFACETS>False</SEARCHALLFACETS>
				                                <TARGETENTITY>
				                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <FILTERLIST>
					                                <FILTER>
						                                <EXPRESSION>BRIEFID</EXPRESSION>
						                                <OPERATOR>EQUALTO</OPERATOR>
						                                <EXPRESSIONVALUE>" + SecurityElement.Escape(str_BriefID) + @"</EXPRESSIONVALUE>
						                                <FILTERID>1</FILTERID>
						                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                                </FILTER>
				                                </FILTERLIST>
                                                <RELATIONSHIP NAME='BRIEF_READERS'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
                                                            <ALIAS>FIRSTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LASTNAME</FIELDNAME>
                                                            <ALIAS>LASTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
                                                            <ALIAS>MIDDLEINITIAL</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LOGINNAME</FIELDNAME>
                                                            <ALIAS>LOGINNAME</ALIAS>
                                                        </EXPRESSION> 
                                                        <EXPRESSION>
                                                            <FIELDNAME>EMAILID</FIELDNAME>
                                                            <ALIAS>EMAILID</ALIAS>
                                                        </EXPRESSION>                                                   
                                                    </SELECTLIST>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <EXPRESSION>STATUS</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>Active</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='BRIEF_READER_GROUPS'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>GROUPID</FIELDNAME>
                                                            <ALIAS>GROUPID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>GROUPNAME</FIELDNAME>
                                                            <ALIAS>GROUPNAME</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <EXPRESSION>ISDELETED</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                </RELATIONSHIP>                                            
                                            </TARGETENTITY>
                                        </SEARCH>");

                        // Built with this instance's session values, the same context UpdateBrief
                        // used.
                        SearchConfiguration SC = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                        // The search writes its result straight into the out parameter through the
                        // ref argument.
                        str_Error = SC.GetHierarchialData(stb_SearchXML.ToString(), ref xml_BriefXML);
                        if (string.IsNullOrEmpty(str_Error))
                        {
                            // Strips the collection wrapper so the caller gets the brief content
                            // for the single filtered id.
                            xml_BriefXML = xml_BriefXML.Replace("<BRIEFCOLLECTION>", string.Empty);
                            xml_BriefXML = xml_BriefXML.Replace("</BRIEFCOLLECTION>", string.Empty);
                        }
                        
                    }
                }
                // Null means either that nothing needed changing or that the update and search
                // both succeeded.
                return str_Error;
            }
            catch (Exception o_Exp)
            {
                throw o_Exp;
            }
        }

        /// <summary>
        /// Turns any string into an XPath string literal, picking the quoting that the string's own
        /// quote characters allow.
        /// </summary>
        private static string ToXPathLiteral(string str_Value)
        {
            // Null is treated as empty and yields '', which matches only empty text.
            str_Value = str_Value ?? string.Empty;
            // Example: 42 becomes '42'.
            if (!str_Value.Contains("'"))
                return "'" + str_Value + "'";
            // Example: O'Brien contains an apostrophe but no double quote, so it becomes
            // "O'Brien".
            if (!str_Value.Contains("\""))
                return "\"" + str_Value + "\"";
            // For text holding both quote kinds, each apostrophe is split out as a double-quoted
            // piece. Example: a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + str_Value.Replace("'", "',\"'\",'") + "')";
        }
    }
}
