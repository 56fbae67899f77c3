/*
 * Builds the XML fragments, lists and links that drive file review in an approvals workflow whose
 * process data is held as XML. GetActivityReviewDetails writes change fragments that set
 * unfinished activity reviews to Cancelled, and CheckForDuplicateReviewers blanks repeated NEW
 * reviewer rows in a list document. GetResourceTypeForSelectedSubGroup matches a grid row to an
 * activity resource through group ancestry, and PrepareNHItemList builds selectable items from the
 * children of the Approved and Rejected hierarchy values. GetFileForApprovalURLs picks the file to
 * review, directly or through FindApprovalsDocumentForActiveReviewer, and turns it into a media
 * viewer link, a WebDAV form link from GetWebDAVURL, or a plain download link. GetWebDAVURL relies
 * on GetFile to fetch the stored file and GetUserName to name the per-user form. The only state
 * these methods share is the session identity (SessionID, UserID, TenantName, CurrentLanguage),
 * which they pass to every facade they create.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Xml.Xsl;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza;
using System.Web;
using System.Resources;

namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass : BaseFacade
    {
        /// <summary>
        /// Returns one concatenated string of PROCESS_ACTIVITY change fragments, one for each
        /// selected activity that still needs its review for this file cancelled, or null when no
        /// activity needs one. The caller supplies a navigator positioned on the process element,
        /// because every query here is relative to it.
        /// </summary>
        public string GetActivityReviewDetails(XPathNavigator ProcessNavigator, string str_ReviewFileID, string str_ActivityID, bool bool_UseOnlyCurrent)
        {
            StringBuilder sb_ModifiedActivities = null;
            XPathNavigator nav_ActivityReviewDetails = null;
            XPathNavigator nav_Response = null;
            XPathNodeIterator itr_Activities = null;

            sb_ModifiedActivities = new StringBuilder(100);

            //Get the activity details
            if (String.IsNullOrEmpty(str_ActivityID))
            {
                // With no activity id, every activity that is neither a start nor an end activity
                // is taken. translate upper-cases the flags, so 'false' and 'False' both match.
                itr_Activities = ProcessNavigator.Select("PROCESS_ACTIVITY/ACTIVITY[(translate(STARTACTIVITY,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE') and (translate(ENDACTIVITY, 'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE')]");
            }
            else if (!bool_UseOnlyCurrent)
            {
                // The other activities are taken and the given one is left out. Example:
                // activities A (start), B, C (end) and D, with ActivityID B and UseOnlyCurrent
                // false, select only D.
                itr_Activities = ProcessNavigator.Select("PROCESS_ACTIVITY/ACTIVITY[(translate(STARTACTIVITY,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE') and (translate(ENDACTIVITY, 'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE') and ACTIVITYID != '" + str_ActivityID + "']");
            }
            else if (bool_UseOnlyCurrent)
            {
                // Only the given activity is taken, and only if it is not a start or end activity.
                // The two else-if tests cover both values of the flag, so the iterator is always
                // set before the loop.
                itr_Activities = ProcessNavigator.Select("PROCESS_ACTIVITY/ACTIVITY[(translate(STARTACTIVITY,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE') and (translate(ENDACTIVITY, 'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE') and ACTIVITYID = '" + str_ActivityID + "']");
            }

            // Each activity falls into one of three cases. It may have a response for this review
            // file with an unfinished status, which gets an update fragment. It may have no such
            // response, which gets a new-response fragment with the review file id as the relation
            // value. It may have a response that is completed or has no status, which adds
            // nothing.
            foreach (XPathNavigator nav_Activity in itr_Activities)
            {
                // Only the first response whose process review details carry this REVIEWFILEID is
                // used.
                nav_Response = nav_Activity.SelectSingleNode("ACTIVITY_RESPONSE/RESPONSE[RESPONSE_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/REVIEWFILEID='" + str_ReviewFileID + "']");
                if (nav_Response != null)
                {

                    nav_ActivityReviewDetails = nav_Response.SelectSingleNode("RESPONSE_ACTIVITYREVIEWDETAILS/ACTIVITYREVIEWDETAILS");
                    if (nav_ActivityReviewDetails != null)
                    {
                        // A status of COMPLETED, in any letter case, is left alone. A review
                        // details node with no FILEREVIEWSTATUS child is also skipped, because the
                        // first test fails.
                        if (nav_ActivityReviewDetails.SelectSingleNode("FILEREVIEWSTATUS") != null && nav_ActivityReviewDetails.SelectSingleNode("FILEREVIEWSTATUS").Value.ToUpper() != "COMPLETED")
                        {
                            // MODIFIED='TRUE' together with the existing ACTIVITYID, RESPONSEID
                            // and REVIEWDETAILSID marks this as an update of rows that already
                            // exist. The activity, response and review details therefore must each
                            // have those id children.
                            sb_ModifiedActivities.Append("<PROCESS_ACTIVITY TYPE='RELATION'>\r\n                                                        <ACTIVITY MODIFIED='TRUE'>\r\n                                                            <ACTIVITYID>" + nav_Activity.SelectSingleNode("ACTIVITYID").Value + "</ACTIVITYID>   \r\n                                                            <ACTIVITY_RESPONSE TYPE='RELATION'>\r\n                                                                <RESPONSE MODIFIED='TRUE'>\r\n                                                                    <RESPONSEID>" + nav_Response.SelectSingleNode("RESPONSEID").Value + "</RESPONSEID>  \r\n                                                                    <RESPONSE_ACTIVITYREVIEWDETAILS TYPE='RELATION'>\r\n                                                                        <ACTIVITYREVIEWDETAILS MODIFIED='TRUE'>\r\n                                                                            <REVIEWDETAILSID>" + nav_ActivityReviewDetails.SelectSingleNode("REVIEWDETAILSID").Value + "</REVIEWDETAILSID>\r\n                                                                            <FILEREVIEWSTATUS>Cancelled</FILEREVIEWSTATUS>\r\n                                                                        </ACTIVITYREVIEWDETAILS>\r\n                                                                    </RESPONSE_ACTIVITYREVIEWDETAILS>\r\n                                                                  </RESPONSE>\r\n                                                            </ACTIVITY_RESPONSE>\r\n                                                        </ACTIVITY>\r\n                                                    </PROCESS_ACTIVITY>");
                        }
                    }
                }
                else
                {
                    //No response for activity so add a response & activty review details both with review file details id.
                    sb_ModifiedActivities.Append("<PROCESS_ACTIVITY TYPE='RELATION'>\r\n                                                <ACTIVITY MODIFIED='TRUE'>\r\n                                                    <ACTIVITYID>" + nav_Activity.SelectSingleNode("ACTIVITYID").Value + "</ACTIVITYID>   \r\n                                                    <ACTIVITY_RESPONSE TYPE='RELATION'>\r\n                                                        <RESPONSE>\r\n                                                            <RESPONSE_PROCESSREVIEWDETAILS TYPE='RELATION'>" + str_ReviewFileID + "</RESPONSE_PROCESSREVIEWDETAILS> \r\n                                                            <RESPONSE_ACTIVITYREVIEWDETAILS TYPE='RELATION'>\r\n                                                                <ACTIVITYREVIEWDETAILS>\r\n                                                                    <FILEREVIEWSTATUS>Cancelled</FILEREVIEWSTATUS>\r\n                                                                </ACTIVITYREVIEWDETAILS>   \r\n                                                            </RESPONSE_ACTIVITYREVIEWDETAILS>\r\n                                                        </RESPONSE>\r\n                                                    </ACTIVITY_RESPONSE>\r\n                                                </ACTIVITY>\r\n                                            </PROCESS_ACTIVITY>");
                }
            }

            // An empty builder gives null rather than an empty string, so callers test the result
            // for null.
            if (sb_ModifiedActivities.Length > 0)
            {
                return sb_ModifiedActivities.ToString();
            }
            return null;            
        }

        /// <summary>
        /// Reports whether any login appears in more than one NEW or ACTIVE row. For each such
        /// login, every NEW row has its LOGINNAME column replaced by a blank item, and ACTIVE rows
        /// are kept. The document is written back to the ref string in every case, so the caller
        /// receives re-serialised XML even when nothing changed.
        /// </summary>
        public bool CheckForDuplicateReviewers(ref string str_ListXML)
        {
            bool bool_DuplicateFound = false;
            string str_LoginName = null;
            XmlDocument xmldoc_User = null;
            XmlNode node_Item = null;
            XmlNode node_BlankItem = null;
            XmlNodeList nodeLst_Groups = null;
            XmlNodeList nodeLst_Temp = null;

            xmldoc_User = new XmlDocument();
            xmldoc_User.LoadXml(str_ListXML);

            // Rows already holding the blank value 0 are left out of the outer pass from the
            // start.
            nodeLst_Groups = xmldoc_User.SelectNodes("List/Data/Group/Row[Column[@Name='LOGINNAME']/Item/Value != '0']");
            foreach (XmlNode node_Row in nodeLst_Groups)
            {
                node_Item = node_Row.SelectSingleNode("Column[@Name='LOGINNAME']/Item/Value");
                if (node_Item != null && node_Item.InnerText != "0")
                {
                    // The login is the text before the first marker. For example, "user1$ALGRP$7"
                    // gives "user1" and a plain "user1" stays as is, so group-qualified and plain
                    // entries for one login are compared together.
                    str_LoginName = node_Item.InnerText.Split(new string[] { "$ALGRP$" }, StringSplitOptions.RemoveEmptyEntries)[0];

                    // Rows match on the exact login, alone or followed by the "$ALGRP$" marker.
                    // Only rows whose STATUS is NEW or ACTIVE, in any letter case, are counted.
                    nodeLst_Temp = xmldoc_User.SelectNodes("List/Data/Group/Row[(Column[@Name='LOGINNAME']/Item/Value[. = '" + str_LoginName + "' or starts-with(.,'" + str_LoginName + "$ALGRP$')]) and (translate(Column[@Name='STATUS'],'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='NEW' or translate(Column[@Name='STATUS'],'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='ACTIVE')]");

                    // A login counts as duplicated only when two or more live rows match it.
                    // Example: user1 ACTIVE and user1$ALGRP$7 NEW give a count of 2, so the NEW
                    // row is blanked and the method returns true. If both rows were NEW, both
                    // would be blanked.
                    if (nodeLst_Temp.Count > 1)
                    {
                        foreach (XmlNode node_GroupRow in nodeLst_Temp)
                        {
                            // This upper-cases STATUS the same way the translate call in the query
                            // does, so 'new' and 'New' are treated as NEW.
                            if (node_GroupRow.SelectSingleNode("Column[@Name='STATUS']") != null && node_GroupRow.SelectSingleNode("Column[@Name='STATUS']").InnerText.ToUpper() == "NEW")
                            {
                                node_BlankItem = node_GroupRow.SelectSingleNode("Column[@Name='LOGINNAME']");
                                if (node_BlankItem != null)
                                {
                                    // The value 0 is what the row filter above excludes. The
                                    // outer node list was selected before any change, so the
                                    // outer loop checks for this value to skip a row blanked here.
                                    node_BlankItem.InnerXml = "<Item><DisplayValue></DisplayValue><Value>0</Value></Item>";
                                }
                            }
                        }
                        // The flag is set even when no matching row was NEW, for example with two
                        // ACTIVE rows. In that case it returns true while blanking nothing.
                        bool_DuplicateFound = true;                        
                    }
                }
            }

            // Serialising the document captures the blanked rows, since they were edited in place
            // on xmldoc_User.
            str_ListXML = xmldoc_User.OuterXml;

            return bool_DuplicateFound;
        }

        /// <summary>
        /// Sets nav_Resource to the activity RESOURCE whose RESOURCETYPE equals the name of the
        /// group linking the row to the user's selected subgroup. Every other outcome leaves it
        /// null.
        /// </summary>
        public void GetResourceTypeForSelectedSubGroup(XPathNavigator nav_Activity, string SelectedUserID, XmlNode RowNode, ref XPathNavigator nav_Resource)
        {
            string str_TempFileFullPath = null;
            string str_GroupIDFromFileName = null;
            string str_OutputXML = null;
            string str_ErrorMessage = null;
            string str_ActivityID = null;
            string str_GroupIDForRow = null;
            string str_GroupIDList = null;
            string[] str_GrpAncestorList = null;
            string[] arr_GroupIDList = null;
            Welbeza.Solutions.Facade.UGMFacade.GroupFacade ObjGroupfac = null;
            XmlDocument xdoc = null;
            XPathNavigator Resource_nav = null;
            bool match = false;

            // It is cleared first so that every early exit, such as a missing file, a failed
            // ancestor lookup or no match, returns null to the caller.
            nav_Resource = null;

            str_ActivityID = nav_Activity.SelectSingleNode("ACTIVITYID").Value;
            // The search output file lives in the session's temp folder and is named from the
            // activity id, so each activity has its own file per session.
            str_TempFileFullPath = ALSolutionCommon.GetTempPath(base.SessionID) + str_ActivityID + "_SearchOutput_UserColl.xml";

            str_GroupIDFromFileName = getSelectedGroupIDFromFileName(str_ActivityID,SelectedUserID);
            // Both the search output file and a group id for the selected user are needed. Without
            // either, the method ends with nav_Resource still null.
            if (File.Exists(str_TempFileFullPath) && !String.IsNullOrEmpty(str_GroupIDFromFileName))
            {
                ObjGroupfac = new Welbeza.Solutions.Facade.UGMFacade.GroupFacade(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);

                // The ancestor lookup takes a GROUPIDLIST holding just this one group.
                str_OutputXML = "<GROUPIDLIST><GROUPID>" + str_GroupIDFromFileName + "</GROUPID></GROUPIDLIST>";

                // The same string is passed as the input and as the ref output. After a successful
                // call it holds the ancestor ids, which the next step splits on commas.
                str_ErrorMessage = ObjGroupfac.GetGroupAncestors(str_OutputXML, ref str_OutputXML);
                if (String.IsNullOrEmpty(str_ErrorMessage))
                {
                    // RemoveEmptyEntries drops blanks, so a trailing comma or ",," adds no empty
                    // id that could match.
                    str_GrpAncestorList = str_OutputXML.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    
                    // The row's own group ids come back as one comma-separated string, and an
                    // empty result skips the matching.
                    str_GroupIDList = GetGroupIdListFromRow(RowNode);

                    if (!String.IsNullOrEmpty(str_GroupIDList))
                    {
                        arr_GroupIDList = str_GroupIDList.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                        // The first row group found among the ancestors wins, in row order.
                        // Example: row groups "5,9,12" and ancestors "12,9" pick 9, because 9
                        // comes before 12 in the row list.
                        for (int int_i = 0; int_i < arr_GroupIDList.Length; int_i++)
                        {
                            match = false;

                            for (int int_index = 0; int_index < str_GrpAncestorList.Length; int_index++)
                            {
                                // This is an exact ordinal comparison, so an id with surrounding
                                // spaces does not match its trimmed form.
                                if (arr_GroupIDList[int_i] == str_GrpAncestorList[int_index])
                                {
                                    match = true;
                                    break;
                                }
                            }

                            if (match)
                            {
                                str_GroupIDForRow = arr_GroupIDList[int_i];
                                break;
                            }
                        }

                        //Once we get the GroupID for row, we can get the resource type
                        if (!String.IsNullOrEmpty(str_GroupIDForRow))
                        {
                            // The search output file is read from disk on each call, and its first
                            // GROUP element with a matching GROUPID text supplies the group name.
                            xdoc = new XmlDocument();
                            xdoc.Load(str_TempFileFullPath);
                            Resource_nav = xdoc.CreateNavigator().SelectSingleNode("//GROUP [GROUPID/text() = '" + str_GroupIDForRow + "']");

                            // When the group is missing from the search output, nav_Resource stays
                            // null. Otherwise the group name, formed into an XPath value by the
                            // helper, selects the first matching RESOURCE under the activity.
                            if (Resource_nav != null)
                            {
                                //get the resource for the group, which will be populated in the res. type column of this row in the browse grid
                                nav_Resource = nav_Activity.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE[RESOURCETYPE =" + ALXmlUtil.GetXpathValueString(Resource_nav.SelectSingleNode("GROUPNAME").Value) + "]");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds Item elements for a selection list. The children of the Approved value under
        /// str_NH_ID come first, then the children of the Rejected value. It returns null when
        /// neither value exists or neither has children.
        /// </summary>
        private string PrepareNHItemList(XPathNavigator nav_NHCollection, string str_NH_ID, XmlNode node_Activity)
        {
            XPathNodeIterator itr_NHValues = null;
            XPathNavigator nav_NHValue = null;
            string str_NHValueID = null;
            string str_NHValueName = null;
            string str_ParentNHValueID = null;
            StringBuilder sb_ItemList = null;
            XPathExpression xpath_Exp = null;
            string str_ExistingTitleActivityComments = null;
            XmlNode node_TempXmlNode = null;
            Boolean isFirstItem = false;

            sb_ItemList = new StringBuilder(50);

            // The activity's SUMMARYVALUE is the earlier choice. If the node is absent, no item is
            // marked as selected.
            node_TempXmlNode = node_Activity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/SUMMARYVALUE");
            if (node_TempXmlNode != null)
            {
                str_ExistingTitleActivityComments = node_TempXmlNode.InnerText;
            }          

            //Get the NamedHierarchyValue with Name value 'Approved'
            xpath_Exp = XPathExpression.Compile("NAMEDHIERARCHYVALUE[translate(NAME,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='APPROVED' and PARENTID = '" + str_NH_ID + "']");
            // The Approved value is found by its upper-cased NAME under the given parent id. Only
            // the first match is used.
            nav_NHValue = nav_NHCollection.SelectSingleNode(xpath_Exp);
            if (nav_NHValue != null)            
            {
                // The Approved node's own NAMEDHIERARCHYID becomes the parent filter for its
                // children in the next query.
                str_ParentNHValueID = nav_NHValue.SelectSingleNode("NAMEDHIERARCHYID").Value;

                //Next select existing named hierarchy values for the approved Named Hierarchy
                itr_NHValues = nav_NHCollection.Select("NAMEDHIERARCHYVALUE[PARENTID = '" + str_ParentNHValueID + "']");
                // Children are appended in document order. A matched item is flagged in place and
                // is not moved to the front.
                while (itr_NHValues.MoveNext())
                {
                    str_NHValueName = itr_NHValues.Current.SelectSingleNode("NAME").Value;
                    str_NHValueID = itr_NHValues.Current.SelectSingleNode("NAMEDHIERARCHYID").Value;

                    // The comparison ignores case, and isFirstItem ensures that at most one item
                    // in the whole list, across both groups, gets Selected='Yes'. Example: with
                    // children Good and Fine under Approved, Bad under Rejected, and a summary of
                    // "fine", the output is Good, then Fine marked selected, then Bad.
                    if (!String.IsNullOrEmpty(str_ExistingTitleActivityComments) && str_ExistingTitleActivityComments.ToUpper() == str_NHValueName.ToUpper() && !isFirstItem)
                    {
                        //It should be the first option and should be selected
                        sb_ItemList.Append("<Item Selected='Yes'>");
                        isFirstItem = true;
                    }
                    else
                    {
                        sb_ItemList.Append("<Item>");
                    }

                    // The display text is passed through the special-character helper, but the
                    // value is the raw hierarchy id.
                    sb_ItemList.Append("<DisplayValue>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_NHValueName) + "</DisplayValue><Value>" + str_NHValueID + "</Value></Item>");
                }
            }

            //Get the NamedHierarchyValue with Name value 'Rejected'
            xpath_Exp = XPathExpression.Compile("NAMEDHIERARCHYVALUE[translate(NAME,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='REJECTED' and PARENTID = '" + str_NH_ID + "']");
            // The Rejected group uses the same lookup as the Approved group, and its items follow
            // all of the Approved items.
            nav_NHValue = nav_NHCollection.SelectSingleNode(xpath_Exp);
            if (nav_NHValue != null)
            {
                // The Rejected node's NAMEDHIERARCHYID becomes the parent filter for its children.
                str_ParentNHValueID = nav_NHValue.SelectSingleNode("NAMEDHIERARCHYID").Value;

                //Next select existing named hierarchy values for the rejected Named Hierarchy
                itr_NHValues = nav_NHCollection.Select("NAMEDHIERARCHYVALUE[PARENTID = '" + str_ParentNHValueID + "']");
                // isFirstItem carries over from the Approved loop, so a match already made there
                // blocks any selection here.
                while (itr_NHValues.MoveNext())
                {
                    str_NHValueName = itr_NHValues.Current.SelectSingleNode("NAME").Value;
                    str_NHValueID = itr_NHValues.Current.SelectSingleNode("NAMEDHIERARCHYID").Value;

                    // A Rejected child is selected only if its name equals the summary, ignoring
                    // case, and no Approved child was selected before it.
                    if (!String.IsNullOrEmpty(str_ExistingTitleActivityComments) && str_ExistingTitleActivityComments.ToUpper() == str_NHValueName.ToUpper() && !isFirstItem)
                    {
                        //It should be the first option and should be selected
                        sb_ItemList.Append("<Item Selected='Yes'>");
                        isFirstItem = true;
                    }
                    else
                    {
                        sb_ItemList.Append("<Item>");
                    }

                    sb_ItemList.Append("<DisplayValue>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_NHValueName) + "</DisplayValue><Value>" + str_NHValueID + "</Value></Item>");                
                }
            }

            // An empty list gives null, so callers can test for the absence of items.
            if (sb_ItemList.Length > 0)
            {
                return sb_ItemList.ToString();
            }
            return null;
        }

        /// <summary>
        /// Picks the file under review and sets its URL and type, which is "Media", "WebDAV",
        /// "Other" or null. str_FileDownloadXML is replaced only in the media branch and in the
        /// completed WebDAV case where a consolidated file exists. Everywhere else it keeps the
        /// caller's value.
        /// </summary>
        private void GetFileForApprovalURLs(XElement xEle_Process, XElement xEle_Activity, XElement xEle_ProcessReviewDetails, string PDFProcessorRequired, string str_FileReviewStatus, string str_ApprovalMode, out string str_FileForApprovalURL, out string str_ReviewFileType,out string str_DisplayFileName, ref string str_FileDownloadXML)
        {
            XElement xEle_File = null;
            string str_Extension = null;
            string str_FileName = null;
            string str_MediaFileURL = null;
            Boolean bool_IsMedia = false;
            Boolean bool_IsVideoFile = false;
            string str_ReviewerUserID = null;

            // The outputs start as null, so an unknown approval mode or a missing file leaves the
            // URL, type and display name all null.
            str_FileForApprovalURL = null;
            str_ReviewFileType = null;
            str_DisplayFileName = null;

            // In simultaneous mode every reviewer works on the same approval file. The current
            // user's id is kept so the media viewer can show that user's comments.
            if (!String.IsNullOrEmpty(str_ApprovalMode) && str_ApprovalMode.ToUpper() == "SIMULTANEOUS")
            {
                xEle_File = xEle_ProcessReviewDetails.XPathSelectElement("FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']");
                str_ReviewerUserID = UserID;
            }
            else if (!String.IsNullOrEmpty(str_ApprovalMode) && str_ApprovalMode.ToUpper() == "SEQUENTIAL")
            {
                // In sequential mode the file may come from an earlier activity in the sequence.
                // str_ReviewerUserID stays null, which passes no user id to the media viewer.
                FindApprovalsDocumentForActiveReviewer(xEle_Process, xEle_ProcessReviewDetails, xEle_Activity, ref xEle_File);
            }

            if (xEle_File != null)
            {
                // This also sets the display name, even when the branch below is skipped because
                // the extension or file name is empty.
                str_Extension = GetExtensionForFile(xEle_File, out str_FileName, out str_DisplayFileName);

                if (!String.IsNullOrEmpty(str_Extension) && !String.IsNullOrEmpty(str_FileName))
                {
                    // IsMediaFile reports through the ref flag whether the file is a video, and
                    // this flag is checked separately below.
                    bool_IsMedia = IsMediaFile(str_FileName, "Approvals", ref bool_IsVideoFile);

                    // The media viewer is used for a media file when the processor setting is the
                    // proprietary value tested here. A video file always uses it, whatever the
                    // setting.
                    if (((PDFProcessorRequired == "WELBEZA PROPRIETARY") && (bool_IsMedia != false)) || bool_IsVideoFile)
                    {
                        // A completed review gets a read-only viewer link through
                        // str_FileDownloadXML, while the main URL downloads the file itself.
                        if (!String.IsNullOrEmpty(str_FileReviewStatus) && str_FileReviewStatus.ToUpper() == "COMPLETED")
                        {
                            // The element is serialised before its FIELDNAME is changed below, so
                            // this URL still refers to the original approval file entry.
                            str_FileForApprovalURL = this.GetFileDownLoadURL(xEle_File.ToString());
                            str_MediaFileURL = GetMediaFileURL(xEle_Process, "ReadOnly", xEle_ProcessReviewDetails.XPathSelectElement("REVIEWFILEID").Value, str_ReviewerUserID, bool_IsVideoFile);
                            // XPathSelectElement returns the live element, so renaming FIELDNAME
                            // also changes it inside the review details tree that the caller
                            // passed in.
                            xEle_File.XPathSelectElement("FIELDNAME").SetValue("FILEWITHCOMMENTS");
                            str_FileDownloadXML = "<FILESYSTEM FileDownLoadURL=\"" + str_MediaFileURL + "\">" + xEle_File.ToString() + "</FILESYSTEM>";
                        }
                        else
                        {
                            // An open review gets an edit-mode viewer link. The empty FILESYSTEM
                            // means there is nothing to download.
                            str_FileForApprovalURL = GetMediaFileURL(xEle_Process, "Edit", xEle_ProcessReviewDetails.XPathSelectElement("REVIEWFILEID").Value, str_ReviewerUserID, bool_IsVideoFile);
                            str_FileDownloadXML = "<FILESYSTEM/>";
                        }

                        str_ReviewFileType = "Media";

                    }
                    else if (str_Extension.ToUpper() == ".PDF")
                    {
                        // A PDF goes through WebDAV only for the WEBDAV setting or the one other
                        // processor value listed here. Any other setting treats the PDF as a plain
                        // download.
                        if (PDFProcessorRequired == "WEBDAV" || PDFProcessorRequired == "ESKO")
                        {
                            // After completion the URL downloads the approval file, and the
                            // download XML offers the CONSOLIDATEDFILE renamed to
                            // FILEWITHCOMMENTS. Without a consolidated file, the download XML is
                            // left as passed in.
                            if (!String.IsNullOrEmpty(str_FileReviewStatus) && str_FileReviewStatus.ToUpper() == "COMPLETED")
                            {
                                str_FileForApprovalURL = this.GetFileDownLoadURL(xEle_File.ToString());

                                xEle_File = xEle_ProcessReviewDetails.XPathSelectElement("FILESYSTEM/FILE[FIELDNAME='CONSOLIDATEDFILE']");
                                if (xEle_File != null)
                                {
                                    str_FileDownloadXML = GetFileDownLoadXML(xEle_File);                                    
                                    str_FileDownloadXML = "<FILESYSTEM>" + str_FileDownloadXML + "</FILESYSTEM>";
                                }
                            }
                            else if (PDFProcessorRequired == "WEBDAV")
                            {
                                // Only the WEBDAV setting builds a live editing link for an open
                                // review. With the other processor value and an open review, no
                                // URL is set.
                                str_FileForApprovalURL = GetWebDAVURL(xEle_Process, xEle_ProcessReviewDetails);
                                str_FileDownloadXML = "<FILESYSTEM/>";
                            }

                            // The type is WebDAV in all three sub-cases: completed, open under
                            // WEBDAV, and open under the other processor value.
                            str_ReviewFileType = "WebDAV";
                        }
                        else
                        {
                            // A PDF under any other processor setting is served as a plain
                            // download.
                            str_FileForApprovalURL = this.GetFileDownLoadURL(xEle_File.ToString());
                            str_ReviewFileType = "Other";
                        }
                    }//if (str_Extension.ToUpper() == ".PDF")
                    else
                    {
                        // Non-media, non-PDF files are plain downloads.
                        str_FileForApprovalURL = this.GetFileDownLoadURL(xEle_File.ToString());
                        str_ReviewFileType = "Other";
                    }
                    
                }//if (!String.IsNullOrEmpty(str_Extension) && !String.IsNullOrEmpty(str_FileName))
            }//if (xEle_File != null)
        }

        /// <summary>
        /// Returns a JavaScript: link that opens the viewer page in a new window, passing the
        /// parameters as one encrypted query value. It returns null when no media topic of the
        /// process is tied to this review file.
        /// </summary>
        public string GetMediaFileURL(XElement xEle_Process, string str_Mode, string str_ReviewFileID, string str_ShowCommentsForUserID, Boolean isVideoFile)
        {
            StringBuilder sb_MediaFileURL = null;
            StringBuilder sb_Param = null;
            ALSolutionCommon obj_Encrypt = null;
            XElement xEle_MediaTopic = null;
            string str_ProcessID = null;

            sb_MediaFileURL = new StringBuilder(50);
            sb_Param = new StringBuilder(30);
            obj_Encrypt = new ALSolutionCommon();

            // WORKFLOWPROCESSID must exist on the process element, because its Value is read
            // without a check.
            str_ProcessID = xEle_Process.XPathSelectElement("WORKFLOWPROCESSID").Value;

            // The mode is compared ignoring case here, but it is passed on to the viewer exactly
            // as given.
            if (str_Mode.ToUpper() == "EDIT" && !isVideoFile)
            {
                //MEdia file show link without comments
                //For image files, show comments only in read only mode of media file; so that user can compare his comments with review comments of approver.
                //For video files, show comments for all modes of media file
                str_ShowCommentsForUserID = "";
            }

            //Get Media Topic ID corresponding to the ReviewFileId

            xEle_MediaTopic = xEle_Process.XPathSelectElement("WORKFLOWPROCESS_MEDIATOPIC/TOPIC[TOPIC_REVIEWDETAILS/PROCESSREVIEWDETAILS/REVIEWFILEID='" + str_ReviewFileID + "']");
            // Only the first TOPIC whose review details carry the review file id is used.
            if (xEle_MediaTopic != null)
            {
                // The values are joined as plain name=value pairs before encryption. An empty
                // ShowCommentsForUserID is still sent as an empty parameter.
                sb_Param.Append("TenantName=" + this.TenantName + "&Language=" + this.CurrentLanguage + "&SessionID=" + this.SessionID +
                                    "&UserID=" + this.UserID + "&ProcessID=" + str_ProcessID + "&ReviewFileID=" + str_ReviewFileID 
                                    + "&MediaTopicID=" + xEle_MediaTopic.XPathSelectElement("TOPICID").Value + "&Mode=" + str_Mode + "&ShowCommentsForUserID=" + str_ShowCommentsForUserID);

                // bool.ToString gives "True" or "False", and that text is what the viewer
                // receives.
                sb_Param.Append("&IsVideoOnly=" + isVideoFile.ToString());

                // Images and videos open different widget pages with the same window size and
                // options.
                if (!isVideoFile)
                {
                    sb_MediaFileURL.Append("JavaScript:OpenNewWindow('/" + this.TenantName +
                                            "/Widgets/PM_ApprovalsWidget/ASPX/ShowMediaFile.aspx?Param=" + obj_Encrypt.EncryptURL(sb_Param.ToString()) +
                                            "','','left=200,top=200,resizable=1,width=600,height=600,scrollbars=yes');");
                }
                else
                {//Video file
                    sb_MediaFileURL.Append("JavaScript:OpenNewWindow('/" + this.TenantName +
                                            "/Widgets/PM_MultipleFile_ApprovalsWidget/ASPX/ShowMediaFile.aspx?Param=" + obj_Encrypt.EncryptURL(sb_Param.ToString()) +
                                            "','','left=200,top=200,resizable=1,width=600,height=600,scrollbars=yes');");
                }
                return sb_MediaFileURL.ToString();
            }
            // Without a media topic the caller gets null, and in the completed media case that
            // null becomes the FileDownLoadURL attribute.
            return null;
        }

        /// <summary>
        /// Sets xEle_File to the approval document the active reviewer should see. It defaults to
        /// the file on the review details and is replaced by the file from the nearest earlier
        /// activity that holds one.
        /// </summary>
        private void FindApprovalsDocumentForActiveReviewer(XElement xEle_Process, XElement xEle_ProcessReviewDetails, XElement xEle_Activity, ref XElement xEle_File)
        {
            StringBuilder sb_XPathQuery = null;
            string str_Sequence = null;
            string str_ReviewFileID = null;        
            XElement xEle_Activity_Temp = null;
            XElement xEle_Response = null;
            XElement xEle_ParentActivityFile = null;
            XElement xEle_ActivityProcess = null;

            // The default is set first, so every path that finds nothing earlier still returns
            // this review's own FILEFORAPPROVAL entry, or null if there is none.
            xEle_File = xEle_ProcessReviewDetails.XPathSelectElement("FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']");

            // REVIEWFILEID must be present, because its Value is read without a check.
            str_ReviewFileID = xEle_ProcessReviewDetails.XPathSelectElement("REVIEWFILEID").Value;            

            // An activity without SEQUENCENUMBER keeps the default file.
            if (xEle_Activity.XPathSelectElement("SEQUENCENUMBER") != null)
            {
                str_Sequence = xEle_Activity.XPathSelectElement("SEQUENCENUMBER").Value;
            }            

            // An empty sequence value also keeps the default file.
            if (!String.IsNullOrEmpty(str_Sequence))
            {
                //Loop till first activity in the sequence/process to find the last completed approval document                    
                sb_XPathQuery = new StringBuilder(10);

                // Only the first PROCESS_ACTIVITY element of the process is searched.
                xEle_ActivityProcess = xEle_Process.XPathSelectElement("PROCESS_ACTIVITY");

                // The walk runs from one below the current sequence down to 2, and the activity
                // numbered 1 is never examined. Example: sequence 4 checks activities 3 and then
                // 2, while sequence 2 or lower skips the loop. The value must parse as a 16-bit
                // integer.
                for (int int_LoopNum = Convert.ToInt16(str_Sequence) - 1; int_LoopNum > 1; int_LoopNum--)
                {
                    // The builder holds a single step per pass, because it is cleared at the end
                    // of every iteration.
                    sb_XPathQuery.Append("ACTIVITY[SEQUENCENUMBER='" + int_LoopNum + "']");
                    xEle_Activity_Temp = xEle_ActivityProcess.XPathSelectElement(sb_XPathQuery.ToString());
                    if (xEle_Activity_Temp != null)
                    {
                        xEle_Response = xEle_Activity_Temp.XPathSelectElement("ACTIVITY_RESPONSE/RESPONSE[RESPONSE_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/REVIEWFILEID = '" + str_ReviewFileID + "']");
                        if (xEle_Response != null)
                        {
                            xEle_ParentActivityFile = xEle_Response.XPathSelectElement("RESPONSE_ACTIVITYREVIEWDETAILS/ACTIVITYREVIEWDETAILS/FILESYSTEM/FILE");
                            // A FILE element with no child elements does not count as a document,
                            // and the search moves on to the next lower sequence number.
                            if ((xEle_ParentActivityFile != null) && (xEle_ParentActivityFile.HasElements))
                            {
                                xEle_File = xEle_ParentActivityFile;
                                return;
                            }
                        }// if (xEle_Response != null)
                    }// if (xEle_Activity_Temp != null)
                    // Clearing here, rather than appending again, keeps the next query from
                    // chaining onto this one.
                    sb_XPathQuery.Remove(0, sb_XPathQuery.Length);
                }// for (int int_LoopNum = Convert.ToInt16(str_Sequence) - 1; int_LoopNum > 1; int_LoopNum--)
            }// if (!String.IsNullOrEmpty(str_Sequence))           
        }

        /// <summary>
        /// Renames FIELDNAME to FILEWITHCOMMENTS on the passed element itself and returns its
        /// serialised XML, so the caller's tree is changed as well.
        /// </summary>
        private string GetFileDownLoadXML(XElement xEle_File)
        {
            xEle_File.XPathSelectElement("FIELDNAME").SetValue("FILEWITHCOMMENTS");
            return xEle_File.ToString();
        }

        /// <summary>
        /// Stages the review file in a WebDAV folder, writes a per-user form file from a template,
        /// and returns the form's URL. The return value is whatever str_VirtualDirectoryName holds
        /// at the end. It is null when the ids or config file are missing, the configured directory
        /// name when the config lacks the location or the file has no PATH, and the full form URL
        /// after the form is written.
        /// </summary>
        private string GetWebDAVURL(XElement xEle_Process, XElement xEle_ProcessReviewDetails)
        {
            string str_WebDAVLocation = null;
            string str_WorkFlowProcessID = null;
            string str_ReviewFileID = null;
            StringBuilder sb_Path = null;

            string str_FilePath = null;
            string str_WebFilePath = null;
            string str_DownloadedFilePath = null;
            string str_ErrorMessage = null;
            string str_VirtualDirectoryName = null;

            string str_XSLTPath = null;
            StreamReader sr_Reader = null;
            string str_Template = null;
            string str_FDFPath = null;
            string str_OutputUsers = "";
            string str_UserName = null;

            XElement xEle_File = null;

            XPathDocument xPathDoc_ConfigXML = null;
            XPathNavigator xNav_Temp = null;
            XPathNavigator xNav_ConfigXMLNav = null;
            string str_ConfigXMLFileName = null;

            byte[] bt_Bytes = null;
            FileStream fs_Header = null;

            sb_Path = new StringBuilder(50);

            // Both ids are read without a null check, so WORKFLOWPROCESSID and REVIEWFILEID must
            // exist.
            str_WorkFlowProcessID = xEle_Process.XPathSelectElement("WORKFLOWPROCESSID").Value;

            str_ReviewFileID = xEle_ProcessReviewDetails.XPathSelectElement("REVIEWFILEID").Value;

            // This takes the first FILE of the review details, whatever its FIELDNAME.
            xEle_File = xEle_ProcessReviewDetails.XPathSelectElement("FILESYSTEM/FILE");

            // Empty ids skip all work and return null.
            if (!String.IsNullOrEmpty(str_WorkFlowProcessID) && !String.IsNullOrEmpty(str_ReviewFileID))
            {
                #region "Get WebDav Location"

                // Both settings are read from the configuration XML in the configuration folder,
                // and a missing file leads to a null return.
                str_ConfigXMLFileName = ALCommon.GetConfigurationXMLPath() + "Welbeza.xml";
                if (File.Exists(str_ConfigXMLFileName))
                {
                    xPathDoc_ConfigXML = new XPathDocument(str_ConfigXMLFileName);
                    xNav_ConfigXMLNav = xPathDoc_ConfigXML.CreateNavigator();

                    // Each setting is an add element whose name attribute is matched and whose
                    // value attribute is read.
                    xNav_Temp = xNav_ConfigXMLNav.SelectSingleNode("Welbeza/Settings/add[@name=\"WEBDAVLOCATION\"]");
                    if (xNav_Temp != null)
                    {
                        str_WebDAVLocation = xNav_Temp.GetAttribute("value", "");
                    }

                    xNav_Temp = xNav_ConfigXMLNav.SelectSingleNode("Welbeza/Settings/add[@name=\"WEBDAVVIRTUALDIRECTORYNAME\"]");
                    if (xNav_Temp != null)
                    {
                        str_VirtualDirectoryName = xNav_Temp.GetAttribute("value", "");
                    }

                    // Both the store location and the virtual directory name are needed to build
                    // the disk path and the URL.
                    if (!String.IsNullOrEmpty(str_WebDAVLocation) && !String.IsNullOrEmpty(str_VirtualDirectoryName))
                    {
                        #endregion //Get WebDav Location

                        // The folder layout is location\tenant\process id\review file id, and the
                        // URL built below follows the same layout.
                        str_FilePath = str_WebDAVLocation + @"\" + this.TenantName + @"\" + str_WorkFlowProcessID + @"\" + str_ReviewFileID;

                        // CreateDirectory does nothing when the folder already exists, so repeated
                        // calls reuse it.
                        Directory.CreateDirectory(str_FilePath);

                        // The form template comes from the tenant's installation folder.
                        sb_Path.Append(ALCommon.GetInstallationDir() + this.TenantName + "\\Widgets\\PM_MultipleFile_ApprovalsWidget\\Configuration\\Template\\Template.fdf");

                        // Without PATH the file is not staged, no form is written, and the method
                        // returns the configured directory name.
                        if (xEle_File.XPathSelectElement("PATH") != null)
                        {
                            // The file keeps its stored NAME inside the review folder.
                            str_WebFilePath = str_FilePath + @"\" + xEle_File.XPathSelectElement("NAME").Value;
                            // A NAME that resolves outside the review folder, such as
                            // ..\other.pdf, makes the method return null before any copy or write.
                            if (!IsPathInsideFolder(str_FilePath, str_WebFilePath))
                            {
                                return null;
                            }
                            // A file already staged is reused and not downloaded again.
                            if (!File.Exists(str_WebFilePath))
                            {
                                // A failed download copies nothing, but the form file is still
                                // written below.
                                str_ErrorMessage = GetFile(xEle_File, out str_DownloadedFilePath);

                                if (String.IsNullOrEmpty(str_ErrorMessage) && !String.IsNullOrEmpty(str_DownloadedFilePath))
                                {
                                    // Passing true to File.Copy overwrites any file already at the
                                    // destination.
                                    File.Copy(str_DownloadedFilePath, str_WebFilePath, true);
                                }
                            }

                            // The login name appears inside the form and also names the form file.
                            // If the lookup fails, it stays null.
                            GetUserName(UserID, ref str_UserName);

                            // The base URL joins the lower-cased protocol, the internet address
                            // and the virtual directory, and ends with a slash.
                            str_XSLTPath = ALCommon.GetCommunicationProtocol().ToLower() + ALCommon.GetInternetAddress() + @"/" + str_VirtualDirectoryName + "/";

                            string str_FileName = HttpUtility.UrlEncode(xEle_File.XPathSelectElement("NAME").Value);
                            
                            //Replace the space with %20 as HttpUtility.UrlEncode replaces space with '+'                            
                            str_FileName = str_FileName.Replace("+", "%20");

                            //Replace the explicit characters
                            str_FileName = str_FileName.Replace("(", "%28");
                            str_FileName = str_FileName.Replace(")", "%29");

                            // This is the public URL of the staged file, which takes the place of
                            // $URL$ in the template.
                            str_OutputUsers = str_XSLTPath + TenantName + "/" + str_WorkFlowProcessID + "/" + str_ReviewFileID + "/" + str_FileName;

                            // The whole template is read into memory, and its three placeholders
                            // are replaced as plain text.
                            sr_Reader = new StreamReader(sb_Path.ToString());
                            str_Template = sr_Reader.ReadToEnd();
                            sr_Reader.Close();

                            // A placeholder missing from the template is simply not replaced, and
                            // no error is raised.
                            str_Template = str_Template.Replace("$URL$", str_OutputUsers);
                            str_Template = str_Template.Replace("$WEBDAV_STORE$", str_XSLTPath);
                            str_Template = str_Template.Replace("$USER$", str_UserName);                            

                            // The form path is built as a disk path with backslashes, mirroring
                            // the staging folder.
                            str_FDFPath = str_WebDAVLocation;
                            str_FDFPath += "\\" + TenantName + "\\" + str_WorkFlowProcessID + "\\" + str_ReviewFileID;
                            // The form file is written as "<user>.fdf" inside the review folder,
                            // matching the URL built below.
                            str_FDFPath = str_FDFPath + "\\" + str_UserName + ".fdf";

                            bt_Bytes = null;
                            bt_Bytes = System.Text.Encoding.UTF8.GetBytes(str_Template);
                            // FileMode.Create overwrites an earlier form for the same user, so
                            // each call refreshes that user's form.
                            fs_Header = new FileStream(str_FDFPath, FileMode.Create);
                            fs_Header.Write(bt_Bytes, 0, bt_Bytes.Length);
                            fs_Header.Close();

                            // The variable is reused for the result URL. The user name gets %20
                            // for spaces, but its parentheses are not encoded the way the file
                            // name's are.
                            str_VirtualDirectoryName = str_XSLTPath;
                            str_VirtualDirectoryName += TenantName + "/" + str_WorkFlowProcessID + "/" + str_ReviewFileID + "/" + HttpUtility.UrlEncode(str_UserName).Replace("+", "%20") + ".fdf";
                        }// if (xEle_File.XPathSelectElement("PATH") != null)
                    }// if (!String.IsNullOrEmpty(str_WebDAVLocation) && !String.IsNullOrEmpty(str_VirtualDirectoryName))
                }// if (File.Exists(str_ConfigXMLFileName))
            }// if(!String.IsNullOrEmpty(str_WorkFlowProcessID) && !String.IsNullOrEmpty(str_ReviewFileID))

            return str_VirtualDirectoryName;
        }

        /// <summary>
        /// Checks whether a path, once normalised, lies under a folder. Appending a separator to
        /// the base stops a sibling such as C:\a\bc\x from matching C:\a\b, and the comparison
        /// ignores case.
        /// </summary>
        private static bool IsPathInsideFolder(string str_BaseFolder, string str_Path)
        {
            // GetFullPath resolves segments such as ".." before the check. TrimEnd removes any
            // existing trailing separator so exactly one is appended.
            string str_FullBase = Path.GetFullPath(str_BaseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string str_FullPath = Path.GetFullPath(str_Path);
            return str_FullPath.StartsWith(str_FullBase, StringComparison.OrdinalIgnoreCase);
        }        

        /// <summary>
        /// Looks up the user's login name through the user facade. If the call reports an error or
        /// no LOGINNAME comes back, str_UserName keeps the value it had on entry.
        /// </summary>
        private void GetUserName(string str_UserID, ref string str_UserName)
        {
            string strMessage = null;
            Welbeza.Solutions.Facade.UGMFacade.UserFacade objUser = null;
            string strInputXML = "<USER><LOGINNAME /></USER>";
            string outputXML = null;
            XElement xEle_User = null;

            //Call GetUser method in the User facade to get user details

            objUser = new Welbeza.Solutions.Facade.UGMFacade.UserFacade(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);

            // The id is parsed as an unsigned 64-bit number, and the request asks only for
            // LOGINNAME.
            strMessage = objUser.GetUser(Convert.ToUInt64(str_UserID), strInputXML, null, out outputXML);

            if (String.IsNullOrEmpty(strMessage))
            {
                // The output is loaded with its own root element, so USER/LOGINNAME is looked up
                // beneath that root.
                xEle_User = XElement.Load(XmlReader.Create(new StringReader(outputXML)));
                //Get the login name of user from user element
                if (xEle_User.XPathSelectElement("USER/LOGINNAME") != null)
                {
                    str_UserName = xEle_User.XPathSelectElement("USER/LOGINNAME").Value;
                }
            }
        }

        /// <summary>
        /// Downloads the given file and returns the error message, if any
        /// </summary>
        private string GetFile(XElement xEle_FileNode, out string str_FilePath)
        {
            // Fetches a stored file in two stages. The file facade first resolves it to a path,
            // and a file transfer then copies that path into the tenant's download folder.
            // str_FilePath receives the copy's NEWPATH, and the return value is the error from
            // whichever stage failed.
            StringBuilder sb_FilePath = null;
            string str_InputXML = null;
            string str_ErrorMessage = null;
            string str_SourcePath = null;

            //Facade object to interact with FileFacadeClass
            Welbeza.Solutions.Facade.CommonFacade.FileFacade objFile = null;
            XPathDocument xpathDoc_InputXML = null;
            XPathNavigator xPathNav_File = null;
            Welbeza.Solutions.Facade.CommonFacade.FileTransfer objFileTranser = null;

            // These attributes are added to the caller's element itself, so it must not already
            // carry Order or FileRequired, because XElement.Add does not allow a duplicate
            // attribute.
            xEle_FileNode.Add(new XAttribute("Order", "1"), new XAttribute("FileRequired", "YES"));

            // The out path starts as null and is set only after both stages succeed and a NEWPATH
            // is present.
            str_FilePath = null;            

            sb_FilePath = new StringBuilder(250);

            objFile = new Welbeza.Solutions.Facade.CommonFacade.FileFacade(SessionID, UserID, TenantName, CurrentLanguage);

            // The request wraps the file element in a FILESYSTEM element whose ObjectID comes from
            // the file's OBJECTID child.
            sb_FilePath.Append("<FILESYSTEM ObjectID='" + xEle_FileNode.XPathSelectElement("OBJECTID").Value + "'>" + xEle_FileNode.ToString() + "</FILESYSTEM>");
                       
            str_InputXML = sb_FilePath.ToString();

            //Call the GetFile method in the FileFacade to download the file
            str_ErrorMessage = objFile.GetFile(ref str_InputXML);

            // An error from the first stage is returned at once, and no transfer is attempted.
            if (String.IsNullOrEmpty(str_ErrorMessage))
            {
                // The first stage rewrote the request string, and its FILE element now carries the
                // stored PATH.
                xpathDoc_InputXML = new XPathDocument(new StringReader(str_InputXML));
                xPathNav_File = xpathDoc_InputXML.CreateNavigator().SelectSingleNode("FILESYSTEM/FILE");

                str_SourcePath = xPathNav_File.SelectSingleNode("PATH").Value;

                // The path is encoded before it is placed as text inside the second request's XML.
                ALSolutionCommon.EncodeSpecialCharacters(ref str_SourcePath);
                str_SourcePath.Replace("''", "'");

                // The builder is cleared and reused for the transfer request, which names only the
                // source path.
                sb_FilePath.Remove(0, sb_FilePath.Length);
                sb_FilePath.Append("<FILE Order='1' FileRequired='YES'>\r\n                                            <SOURCEPATH>" + str_SourcePath + "</SOURCEPATH></FILE>");

                str_InputXML = sb_FilePath.ToString();

                //Instantiate an object of facade class to transfer selected branch files
                objFileTranser = new Welbeza.Solutions.Facade.CommonFacade.FileTransfer(SessionID, UserID, TenantName, CurrentLanguage);
                // The transfer writes into the tenant's download folder, and this must be set
                // before GetFile runs.
                objFileTranser.GetFilePath = ALSolutionCommon.GetDownloadFilePath(TenantName);

                //Call the GetFile method of FileTransfer class to move the file from ALUI to browser
                str_ErrorMessage = objFileTranser.GetFile(ref str_InputXML);

                // An error from the transfer leaves str_FilePath null and is returned to the
                // caller.
                if (String.IsNullOrEmpty(str_ErrorMessage))
                {
                    xpathDoc_InputXML = new XPathDocument(new StringReader(str_InputXML));

                    // The transfer's reply holds the copied file's location in FILE/NEWPATH. When
                    // it is absent, no path is returned even though there was no error.
                    xPathNav_File = xpathDoc_InputXML.CreateNavigator().SelectSingleNode("FILE/NEWPATH");

                    if (xPathNav_File != null)
                    {
                        str_FilePath = xPathNav_File.Value;
                    }
                }
            }

            // An empty or null message means success, and the caller still checks str_FilePath
            // before using it.
            return str_ErrorMessage;
        }
    }
}
