/*
 * Builds tree nodes of groups, subgroups and member users for choosing an activity's contributor,
 * and writes the chosen contributor back to the activity. InitializeDDTreeData reads the
 * activity's resources and asks getResourceGroups for the matching groups. It then returns one
 * root node per group, whose children are expandable subgroup nodes and leaf nodes for member
 * users. InitializeExpandCollapseTreeData fills one subgroup when it is opened, and
 * ContributorSelectedFromGrid applies a picked user through UpdateStep. Every child node's Value
 * packs context fields joined by "$AL$", and the later two methods read those fields by position,
 * so all three methods depend on one field order. Each method catches exceptions and hands
 * failures back as error-collection XML in its return value.
 */
using System;
using System.Collections;
using System.IO;
using System.Security;
using System.Text;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        /// <summary>
        /// Fills obj_TreeNodeCollection with one root node per group returned by getResourceGroups,
        /// each holding subgroup children and member-user leaves. It returns null or empty when
        /// nothing failed and error-collection XML otherwise. The activity's resources decide which
        /// groups are requested: their resource types when the activity has RESOURCE entries,
        /// otherwise the single type "EVERYONE". On any exception the collection is replaced by an
        /// empty one, so a caller never receives a partly built tree.
        /// </summary>
        public string InitializeDDTreeData(string str_ActivityID, out TreeNodeCollection obj_TreeNodeCollection)
        {
            // Stays null unless getActivityResources or getResourceGroups reports an error; it is
            // both the signal checked before each step and the method's return value.
            string str_ErrXML = null;
            TreeNode obj_TreeNode;
            TreeNode obj_SubItem;
            string str_GroupsXML;
            string str_GroupMembershipXML;
            string str_GroupName;
            // These stay null when the activity XML lacks the matching elements or has no RESOURCE
            // entries. StringBuilder.Append of a null string adds nothing, so such a field is
            // empty in a node value while its "$AL$" separators still keep every later field at
            // its index.
            string str_ActualResourceType = null;
            string str_ActualResourceId = null;
            string str_Contributor = null;
            string str_ActiveResourceID;
            string str_ActiveResourceType;
            string str_ResourceId = null;
            string str_ResourceType = null;
            string str_WorkflowStatus = null;
            StringBuilder sb_TreeData;
            XPathDocument obj_XPathDoc;
            XPathDocument obj_XPathDocGroup;
            XPathNavigator obj_XPathNav;
            XPathNodeIterator obj_XPathNodeIterGroup;
            XPathNodeIterator obj_XPathNodeIterActiveRes;
            // Ends up true only when the resource loop finishes without meeting an Everyone
            // resource. It decides whether each group's contributor is looked up by the group's
            // own name or under the key "EVERYONE".
            bool blnIndvidualFound = false;
            Hashtable ht_ActiveResources;
            MWB_Helper obj_MWBHelper;

            //Changes made for getting activity resources list in case of multiple ADHOC
            string[] strarr_ResourceType;
            // Next free slot in strarr_ResourceType; it advances for every resource visited,
            // Everyone included.
            int intCount = 0;
            string strResourceType;

            ALErrorCommon obj_ErrCommon = new ALErrorCommon();
            // The activity ID used for the lookup and written into every node value; it differs
            // from str_ActivityID only when the "PA" split below applies.
            string str_ActivityIDNew = "";

            //PRP_HOTFIX CHANGES STARTS HERE
            string[] strArr = new string[] { "PA" };
            //PRP_HOTFIX CHANGES ENDS HERE

            try
            {
                // Assigned first so that the out parameter holds an empty collection on every path
                // that returns without building groups.
                obj_TreeNodeCollection = new TreeNodeCollection();
                //PRP_HOTFIX CHANGES STARTS HERE
                if (str_ActivityID.Contains("PA"))
                {
                    // Split cuts at every "PA" and drops empty pieces, and element [1] is the
                    // second remaining piece: "7PA42" gives {"7","42"}, so "42" is used.
                    string[] strArrTemp = str_ActivityID.Split(strArr, StringSplitOptions.RemoveEmptyEntries);
                    str_ActivityIDNew = strArrTemp[1];
                }
                else
                //PRP_HOTFIX CHANGES END HERE
                {
                    str_ActivityIDNew = str_ActivityID;
                }

                // Reads the activity XML that every later XPath in this method queries; a
                // non-empty str_ErrXML skips the whole tree build and goes straight to the error
                // wrapping at the end.
                str_ErrXML = getActivityResources(str_ActivityIDNew, out str_GroupsXML, false, "", "");

                // When no error came back but the XML is empty, neither branch runs and the method
                // returns the empty collection with no error.
                if (string.IsNullOrEmpty(str_ErrXML) && !string.IsNullOrEmpty(str_GroupsXML))
                {
                    obj_XPathDoc = new XPathDocument(new StringReader(str_GroupsXML));
                    // Each matched RESOURCE is one resource assigned to the activity; the count
                    // chooses between building from these resource types and the fallback that
                    // lists the groups for "EVERYONE".
                    obj_XPathNodeIterActiveRes = obj_XPathDoc.CreateNavigator().Select("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE");
                    if (obj_XPathNodeIterActiveRes.Count > 0)
                    {
                        // Maps resource type to resource ID, so that further down a group whose
                        // name equals a resource type can find the ID stored in its contributor
                        // field.
                        ht_ActiveResources = new Hashtable();
                        //Copy all resource Types 
                        strarr_ResourceType = new string[obj_XPathNodeIterActiveRes.Count];
                        // The Hashtable is keyed by resource type, so for two resources of the
                        // same type the later resource ID replaces the earlier one.
                        while (obj_XPathNodeIterActiveRes.MoveNext())
                        {
                            // SelectSingleNode gives null when a RESOURCE has no RESOURCEID or
                            // RESOURCETYPE child, and reading Value then throws into the catch.
                            str_ActiveResourceID = obj_XPathNodeIterActiveRes.Current.SelectSingleNode("RESOURCEID").Value;
                            str_ActiveResourceType = obj_XPathNodeIterActiveRes.Current.SelectSingleNode("RESOURCETYPE").Value;
                            // The comparison ignores case, so "Everyone", "EVERYONE" and
                            // "everyone" all take the else branch.
                            if (string.Compare(str_ActiveResourceType, "Everyone", true) != 0)
                            {
                                blnIndvidualFound = true;//Individual resource found.
                                // The type array keeps every occurrence of a type, even though the
                                // table keeps only one ID per type.
                                strarr_ResourceType[intCount++] = str_ActiveResourceType;
                                ht_ActiveResources[str_ActiveResourceType] = str_ActiveResourceID;
                            }
                            else
                            {
                                // An Everyone resource ends the scan: later RESOURCE nodes are not
                                // read, and the flag is reset to false even if individual
                                // resources came first. Because the array was sized to the full
                                // count, unused trailing slots stay null. For example, resources
                                // Manager, Everyone, Editor give {"Manager","Everyone",null}, two
                                // table entries and a false flag. Add meets no duplicate key,
                                // because the loop exits right after and the other branch only
                                // stores types that differ from Everyone.
                                strarr_ResourceType[intCount++] = str_ActiveResourceType;
                                blnIndvidualFound = false;
                                ht_ActiveResources.Add(str_ActiveResourceType, str_ActiveResourceID);
                                break;
                            }
                        }
                        // Turns the collected types, including any null trailing slots, into the
                        // single filter string that getResourceGroups takes.
                        strResourceType = ALCommon.PrepareFilterValueForINClause(strarr_ResourceType);
                        //If the resource assigned to activitiy is simple resource.
                        str_ErrXML = getResourceGroups(strResourceType, out str_GroupMembershipXML);
                        // Only on success are the status, resource IDs and contributor read and
                        // the tree built; otherwise the error from getResourceGroups is wrapped at
                        // the end of the method.
                        if(string.IsNullOrEmpty(str_ErrXML))
                        {
                            //Getting the group to which resource is actually assigned.
                            if(obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/STATUS")!=null)
                            {
                                // The status is optional; when it is absent, the last field of
                                // every node value is empty.
                                str_WorkflowStatus = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/STATUS").Value;
                            }

                            // SelectSingleNode returns the first match in document order, so with
                            // several resources only the first RESOURCE that has an
                            // ACTUAL_RESOURCE supplies this ID and type.
                            obj_XPathNav = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE");
                            if (obj_XPathNav != null)
                            {
                                str_ResourceId = obj_XPathNav.SelectSingleNode("RESOURCEID").Value;
                                str_ResourceType = obj_XPathNav.SelectSingleNode("RESOURCETYPE").Value;
                            }
                            obj_XPathNav = null;
                            // The predicate selects the outer RESOURCE that owns an
                            // ACTUAL_RESOURCE/RESOURCE child. As a result, str_ActualResourceId
                            // holds the outer assignment resource's ID, while str_ResourceId above
                            // holds the nested actual resource's ID.
                            obj_XPathNav = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE[ACTUAL_RESOURCE/RESOURCE]");
                            if (obj_XPathNav != null)
                            {
                                str_ActualResourceId = obj_XPathNav.SelectSingleNode("RESOURCEID").Value;
                            }
                            obj_XPathNav = null;
                            obj_XPathNav = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_CONTRIBUTOR");
                            if (obj_XPathNav != null)
                            {
                                // str_ActualResourceType receives the current contributor's
                                // USERID, not a resource type, and travels in every child value in
                                // the field after str_ResourceId.
                                str_ActualResourceType = obj_XPathNav.SelectSingleNode("USER/USERID").Value;
                            }
                            sb_TreeData = new StringBuilder(50);
                            // The helper is built from the caller's session, user, tenant and
                            // language. Here it only turns each member USER node into the display
                            // name used as the leaf text and as field 1 of its value.
                            obj_MWBHelper = new MWB_Helper(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                            //If resource assigned to group
                            obj_XPathDocGroup = new XPathDocument(new StringReader(str_GroupMembershipXML));
                            // Each GROUP becomes one root node, in the order getResourceGroups
                            // returned them.
                            obj_XPathNodeIterGroup = obj_XPathDocGroup.CreateNavigator().Select("GROUPCOLLECTION/GROUP");

                            while (obj_XPathNodeIterGroup.MoveNext())
                            {
                                {
                                    str_GroupName = obj_XPathNodeIterGroup.Current.SelectSingleNode("GROUPNAME").Value;
                                    obj_TreeNode = new TreeNode();
                                    obj_TreeNode.Text = str_GroupName;
                                    // Value "Resource" marks a group row. PopulateOnDemand is
                                    // false because its children are filled right here.
                                    obj_TreeNode.Value = "Resource";
                                    obj_TreeNode.PopulateOnDemand = false;
                                    obj_TreeNode.NavigateUrl = "disable";
                                    if (blnIndvidualFound)
                                    {
                                        // Looking up by group name means each group name must
                                        // equal a stored resource type, with case mattering
                                        // because Hashtable keys compare exactly. A group with no
                                        // matching type yields null, and ToString then throws into
                                        // the catch.
                                        str_Contributor = ht_ActiveResources[str_GroupName].ToString();
                                    }
                                    else
                                    {
                                        // When an Everyone resource was seen, every group gets the
                                        // ID stored under the exact key "EVERYONE", so the stored
                                        // type must carry that spelling and case.
                                        str_Contributor = ht_ActiveResources["EVERYONE"].ToString();
                                    }

                                    //Filling level 2
                                    XPathNodeIterator obj_XPathSubGroup = obj_XPathNodeIterGroup.Current.Select("GROUP_SUBGROUP/GROUP");
                                    // Each subgroup child carries an 11-field value. The fields
                                    // are "Resource", GROUPID, subgroup name, parent group name,
                                    // contributor, activity ID, str_ActualResourceId,
                                    // str_ResourceId, str_ActualResourceType, str_ResourceType and
                                    // workflow status. InitializeExpandCollapseTreeData reads
                                    // fields 4 to 10 of this value by position, so any added or
                                    // reordered field must change in both places.
                                    while (obj_XPathSubGroup.MoveNext())
                                    {
                                        obj_SubItem = new TreeNode();
                                        obj_SubItem.Text = obj_XPathSubGroup.Current.SelectSingleNode("GROUPNAME").Value;
                                        sb_TreeData.Append("Resource");
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(obj_XPathSubGroup.Current.SelectSingleNode("GROUPID").Value);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(obj_SubItem.Text);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_GroupName);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_Contributor);
                                        sb_TreeData.Append("$AL$");
                                        // The ID after the "PA" split is written here, not the ID
                                        // the caller passed.
                                        sb_TreeData.Append(str_ActivityIDNew);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActualResourceId);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ResourceId);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActualResourceType);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ResourceType);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_WorkflowStatus);
                                        obj_SubItem.Value = sb_TreeData.ToString();
                                        // Subgroups are left unfilled with PopulateOnDemand, so
                                        // their contents are fetched only when opened, and the
                                        // value above supplies the context at that time.
                                        obj_SubItem.PopulateOnDemand = true;
                                        obj_SubItem.NavigateUrl = "disable";
                                        obj_TreeNode.ChildNodes.Add(obj_SubItem);
                                        // The shared builder must be emptied before the next node;
                                        // otherwise each value would begin with the previous
                                        // node's text.
                                        sb_TreeData.Remove(0, sb_TreeData.Length);
                                    }
                                    // Each member user becomes a leaf with a 10-field value:
                                    // USERID, display name, group name, contributor, activity ID,
                                    // str_ActualResourceId, str_ResourceId,
                                    // str_ActualResourceType, str_ResourceType and workflow
                                    // status. ContributorSelectedFromGrid reads fields 0 to 4 and
                                    // 9 as contributor ID, name, new resource type, new resource
                                    // ID, activity ID and version stamp. So the group name, the
                                    // group's contributor ID and the workflow status fill those
                                    // roles.
                                    XPathNodeIterator obj_XPathGroupMemberUsers = obj_XPathNodeIterGroup.Current.Select("GROUP_MEMBERUSER/USER");
                                    //Fill up user details.
                                    while (obj_XPathGroupMemberUsers.MoveNext())
                                    {
                                        obj_SubItem = new TreeNode();
                                        obj_SubItem.Text = obj_MWBHelper.getUserName(obj_XPathGroupMemberUsers.Current);
                                        sb_TreeData.Append(obj_XPathGroupMemberUsers.Current.SelectSingleNode("USERID").Value);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(obj_SubItem.Text);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_GroupName);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_Contributor);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActivityIDNew);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActualResourceId);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ResourceId);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActualResourceType);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ResourceType);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_WorkflowStatus);
                                        obj_SubItem.Value = sb_TreeData.ToString();
                                        // User leaves get no NavigateUrl, unlike group and
                                        // subgroup nodes.
                                        obj_SubItem.PopulateOnDemand = false;
                                        obj_TreeNode.ChildNodes.Add(obj_SubItem);
                                        sb_TreeData.Remove(0, sb_TreeData.Length);
                                    }
                                    obj_TreeNodeCollection.Add(obj_TreeNode);
                                }
                            }
                        }
                    }
                    else
                    {
                        //If the resource assigned to activitiy is group assigned resource.
                        //Fill resource Everyone to retrive resources
                        strarr_ResourceType = new string[1];
                        // With no RESOURCE entries, the groups for "EVERYONE" are listed instead.
                        // The contributor, resource IDs, contributor user ID and status were never
                        // read on this path, so those fields are empty in every child value while
                        // the separators keep the positions.
                        strarr_ResourceType[0] = "EVERYONE";
                        strResourceType = ALCommon.PrepareFilterValueForINClause(strarr_ResourceType);
                        str_ErrXML = getResourceGroups(strResourceType, out str_GroupMembershipXML);

                        if (string.IsNullOrEmpty(str_ErrXML))
                        {
                          
                            sb_TreeData = new StringBuilder(50);
                            obj_MWBHelper = new MWB_Helper(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                            //If resource assigned to group
                            obj_XPathDocGroup = new XPathDocument(new StringReader(str_GroupMembershipXML));
                            obj_XPathNodeIterGroup = obj_XPathDocGroup.CreateNavigator().Select("GROUPCOLLECTION/GROUP");

                            // Builds the same three-level tree as the branch above but with no
                            // contributor lookup. A user leaf's value here looks like
                            // "u1$AL$Name$AL$GroupA$AL$$AL$42$AL$$AL$$AL$$AL$$AL$", with field 3
                            // and fields 5 to 9 empty.
                            while (obj_XPathNodeIterGroup.MoveNext())
                            {
                                    str_GroupName = obj_XPathNodeIterGroup.Current.SelectSingleNode("GROUPNAME").Value;
                                    obj_TreeNode = new TreeNode();
                                    obj_TreeNode.Text = str_GroupName;
                                    obj_TreeNode.Value = "Resource";
                                    obj_TreeNode.PopulateOnDemand = false;
                                    obj_TreeNode.NavigateUrl = "disable";


                                    //Filling level 2
                                    XPathNodeIterator obj_XPathSubGroup = obj_XPathNodeIterGroup.Current.Select("GROUP_SUBGROUP/GROUP");
                                    while (obj_XPathSubGroup.MoveNext())
                                    {
                                        obj_SubItem = new TreeNode();
                                        obj_SubItem.Text = obj_XPathSubGroup.Current.SelectSingleNode("GROUPNAME").Value;
                                        sb_TreeData.Append("Resource");
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(obj_XPathSubGroup.Current.SelectSingleNode("GROUPID").Value);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(obj_SubItem.Text);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_GroupName);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_Contributor);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActivityIDNew);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActualResourceId);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ResourceId);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActualResourceType);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ResourceType);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_WorkflowStatus);
                                        obj_SubItem.Value = sb_TreeData.ToString();
                                        obj_SubItem.PopulateOnDemand = true;
                                        obj_SubItem.NavigateUrl = "disable";
                                        obj_TreeNode.ChildNodes.Add(obj_SubItem);
                                        sb_TreeData.Remove(0, sb_TreeData.Length);
                                    }
                                    XPathNodeIterator obj_XPathGroupMemberUsers = obj_XPathNodeIterGroup.Current.Select("GROUP_MEMBERUSER/USER");
                                    //Fill up user details.
                                    while (obj_XPathGroupMemberUsers.MoveNext())
                                    {
                                        obj_SubItem = new TreeNode();
                                        obj_SubItem.Text = obj_MWBHelper.getUserName(obj_XPathGroupMemberUsers.Current);
                                        sb_TreeData.Append(obj_XPathGroupMemberUsers.Current.SelectSingleNode("USERID").Value);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(obj_SubItem.Text);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_GroupName);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_Contributor);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActivityIDNew);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActualResourceId);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ResourceId);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ActualResourceType);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_ResourceType);
                                        sb_TreeData.Append("$AL$");
                                        sb_TreeData.Append(str_WorkflowStatus);
                                        obj_SubItem.Value = sb_TreeData.ToString();
                                        obj_SubItem.PopulateOnDemand = false;
                                        obj_TreeNode.ChildNodes.Add(obj_SubItem);
                                        sb_TreeData.Remove(0, sb_TreeData.Length);
                                    }
                                    obj_TreeNodeCollection.Add(obj_TreeNode);
                            }
                        }
                    }
                }
                // A non-empty str_ErrXML from getActivityResources or getResourceGroups is wrapped
                // as the inner detail of one entry under this method's error code, and that
                // collection XML is returned in its place.
                if (!string.IsNullOrEmpty(str_ErrXML))
                {
                    //Code to throw specific error messages added on 28/03/2006
                    obj_ErrCommon.AppendError("ERR_MWB_TASK_MWBFACADE_STEP_INITIALIZEDDTREEDATAFAILED",
                        null, "InitializeDDTreeData", null, str_ErrXML);
                    str_ErrXML = obj_ErrCommon.ErrorCollectionXML;
                }
                return str_ErrXML;
            }
            catch (Exception exp)
            {
                //Throw specific exception
                obj_ErrCommon.AppendError("ERR_MWB_TASK_MWBFACADE_STEP_INITIALIZEDDTREEDATAFAILED",
                        null, "InitializeDDTreeData", exp, exp.Message);
                // The exception message becomes the detail and the exception object is attached,
                // so the failure reaches the caller as XML instead of propagating.
                str_ErrXML = obj_ErrCommon.ErrorCollectionXML;
                // Replaces any partly filled collection, so the caller gets an empty tree together
                // with the error.
                obj_TreeNodeCollection = new TreeNodeCollection();
                return str_ErrXML;
            }
        }

        /// <summary>
        /// Builds the node for one subgroup when it is opened. The group name is requested from
        /// getResourceGroups, and str_ParentValue, the opened node's own "$AL$" value, supplies the
        /// context fields copied into each new child. It returns error XML on failure, and
        /// obj_TreeNode stays null when no GROUP comes back or anything throws.
        /// </summary>
        public string InitializeExpandCollapseTreeData(string str_GroupName, string str_ParentValue,
            out TreeNode obj_TreeNode)
        {
            string str_ErrXML = null;
            TreeNode obj_SubItem;
            string str_GroupsXML;
            string str_ResourceId;
            string str_ResourceType;
            string str_ContributorName;
            string str_ActivityID;
            string str_ActualResourceType;
            string str_ActualResourceId;
            string str_WorkflowStatus;
            StringBuilder sb_TreeData;
            XPathDocument obj_XPathDoc;
            XPathNodeIterator obj_XPathNodeIterGroup;
            string[] strArray;
            MWB_Helper obj_MWBHelper;
            // The split below uses StringSplitOptions.None, which keeps empty fields, so an unread
            // status or contributor still holds its index.
            string[] strParentValue = new string[] { "$AL$" };
            string[] strarr_ResourceType;
            ALErrorCommon obj_ErrCommon = new ALErrorCommon();

            try
            {
                // The out parameter must be assigned before any return; it stays null if
                // getResourceGroups fails or returns no GROUP.
                obj_TreeNode=null;
                //Added on 2-1-08 to handle the special characters like '&'.
                ALSolutionCommon.DecodeSpecialCharacters(ref str_GroupName);

                //get the group members from group table

                strarr_ResourceType = new string[1];
                // The decoded name is the only entry of the filter array. str_GroupName is then
                // overwritten by the prepared filter string and no longer holds the plain name.
                strarr_ResourceType[0] = str_GroupName;

                str_GroupName = ALCommon.PrepareFilterValueForINClause(strarr_ResourceType);
                str_ErrXML = getResourceGroups(str_GroupName, out str_GroupsXML);
                //fill from value passed to this method
                if(string.IsNullOrEmpty(str_ErrXML))
                {
                    //parsing ParentValue sent from Ajax Call.
                    strArray = str_ParentValue.Split(strParentValue, StringSplitOptions.None);
                    // Indices 4 to 10 match the 11-field subgroup value written in
                    // InitializeDDTreeData: contributor, activity ID, str_ActualResourceId,
                    // str_ResourceId, str_ActualResourceType, str_ResourceType and workflow
                    // status. A value with fewer than 11 fields, such as a user leaf's 10-field
                    // value, makes index 10 throw into the catch.
                    str_ContributorName = strArray[4];
                    str_ActivityID = strArray[5];
                    str_ActualResourceId = strArray[6];
                    str_ResourceId = strArray[7];
                    str_ActualResourceType = strArray[8];
                    str_ResourceType = strArray[9];
                    str_WorkflowStatus = strArray[10];
                    sb_TreeData = new StringBuilder(50);
                    obj_MWBHelper = new MWB_Helper(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    //For filling the users.
                    obj_XPathDoc = new XPathDocument(new StringReader(str_GroupsXML));
                    obj_XPathNodeIterGroup = obj_XPathDoc.CreateNavigator().Select("GROUPCOLLECTION/GROUP");

                    // Each GROUP replaces obj_TreeNode, so when several groups match, only the
                    // node built from the last one is returned.
                    while (obj_XPathNodeIterGroup.MoveNext())
                    {
                        obj_TreeNode = new TreeNode();
                        obj_TreeNode.Text = obj_XPathNodeIterGroup.Current.SelectSingleNode("GROUPNAME").Value;
                        obj_TreeNode.Value = "Resource";
                        // Starts as expandable and is reset below when the group turns out to be
                        // empty.
                        obj_TreeNode.PopulateOnDemand = true;
                        obj_TreeNode.NavigateUrl = "disable";
                        //Filling level 2
                        XPathNodeIterator obj_XPathSubGroup = obj_XPathNodeIterGroup.Current.Select("GROUP_SUBGROUP/GROUP");
                        while (obj_XPathSubGroup.MoveNext())
                        {
                            obj_SubItem = new TreeNode();
                            obj_SubItem.Text = obj_XPathSubGroup.Current.SelectSingleNode("GROUPNAME").Value;
                            sb_TreeData.Append("Resource");
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(obj_XPathSubGroup.Current.SelectSingleNode("GROUPID").Value);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(obj_SubItem.Text);
                            sb_TreeData.Append("$AL$");
                            // Field 3 takes the name from the returned XML rather than the
                            // str_GroupName argument, which by now holds the filter string.
                            sb_TreeData.Append(obj_TreeNode.Text);
                            sb_TreeData.Append("$AL$");
                            // Context fields are copied through unchanged, so nested subgroups
                            // carry the same contributor, activity, resource IDs and status as the
                            // node first opened.
                            sb_TreeData.Append(str_ContributorName);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ActivityID);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ActualResourceId);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ResourceId);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ActualResourceType);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ResourceType);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_WorkflowStatus);
                            obj_SubItem.Value = sb_TreeData.ToString();
                            obj_SubItem.PopulateOnDemand = true;
                            obj_SubItem.NavigateUrl = "disable";
                            obj_TreeNode.ChildNodes.Add(obj_SubItem);
                            sb_TreeData.Remove(0, sb_TreeData.Length);
                        }
                        // User leaves use the same 10-field layout as in InitializeDDTreeData,
                        // which ContributorSelectedFromGrid reads by position.
                        XPathNodeIterator obj_XPathGroupMemberUsers = obj_XPathNodeIterGroup.Current.Select("GROUP_MEMBERUSER/USER");
                        //Fill up user details.
                        while (obj_XPathGroupMemberUsers.MoveNext())
                        {
                            obj_SubItem = new TreeNode();
                            obj_SubItem.Text = obj_MWBHelper.getUserName(obj_XPathGroupMemberUsers.Current);
                            sb_TreeData.Append(obj_XPathGroupMemberUsers.Current.SelectSingleNode("USERID").Value);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(obj_SubItem.Text);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(obj_TreeNode.Text);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ContributorName);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ActivityID);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ActualResourceId);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ResourceId);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ActualResourceType);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_ResourceType);
                            sb_TreeData.Append("$AL$");
                            sb_TreeData.Append(str_WorkflowStatus);
                            obj_SubItem.Value = sb_TreeData.ToString();
                            obj_SubItem.PopulateOnDemand = false;
                            obj_TreeNode.ChildNodes.Add(obj_SubItem);
                            sb_TreeData.Remove(0, sb_TreeData.Length);
                        }
                        // The Select calls run again only to count. A group with neither member
                        // users nor subgroups loses PopulateOnDemand, so opening it starts no
                        // further load.
                        if (obj_XPathNodeIterGroup.Current.Select("GROUP_MEMBERUSER/USER").Count == 0
                            && obj_XPathNodeIterGroup.Current.Select("GROUP_SUBGROUP/GROUP").Count == 0)
                        {
                            obj_TreeNode.PopulateOnDemand = false;
                        }
                    }
                }
                //Added on 08/01/07
                if (!string.IsNullOrEmpty(str_ErrXML))
                {
                    //Code to throw specific error messages added on 28/03/2006
                    obj_ErrCommon.AppendError("ERR_MWB_TASK_MWBFACADE_STEP_INITIALIZEDDTREEDATAFAILED", 
                        null, "InitializeExpandCollapseTreeData", null, str_ErrXML);
                    // Wraps a getResourceGroups error under the shared tree-data error code, with
                    // this method's name as the source.
                    str_ErrXML = obj_ErrCommon.ErrorCollectionXML;
                }
                return str_ErrXML;
            }
            catch (Exception exp)
            {
                //Throw specific exception
                obj_ErrCommon.AppendError("ERR_MWB_TASK_MWBFACADE_STEP_INITIALIZEDDTREEDATAFAILED", 
                        null, "InitializeExpandCollapseTreeData", exp, exp.Message);
                str_ErrXML = obj_ErrCommon.ErrorCollectionXML;
                // Drops any node built before the failure.
                obj_TreeNode = null;
                return str_ErrXML;
            }
        }

        /// <summary>
        /// Applies a chosen contributor. It splits str_EventArg on "$AL$", reads the activity
        /// again, and builds an ACTIVITY XML that marks the old contributor and resource links for
        /// disassociation and adds the new ones, saved through UpdateStep. It returns null or empty
        /// on success or when nothing changes, "NONE" when the choice is turned away without error,
        /// and error-collection XML on failure.
        /// </summary>
        public string ContributorSelectedFromGrid(string str_EventArg, out string str_ActivityID, 
            out string str_NewContributorName, out string str_ActivityName, out string str_ProcessType)
        {
            string str_ErrXML = null;
            string str_ActualResourceID = null;
            string str_ActualResourceType = null; 
            string str_AssignmentResourceID = null; 
            string str_OldContributorID = null; 
            string str_ContributorID = null;
            string str_NewResourceType = null;
            string str_NewResourceID = null;
            string str_RouteMethod = null;
            string[] strArray = null;
            string str_UpdatedXML;
            string str_Versionstamp;
            StringBuilder sb_OutXml;
            XPathDocument obj_XPathDoc;
            XPathNodeIterator obj_XPathNodeIter;
            XPathNavigator obj_XPathNav;
            // Cleared only when the choice matches the current contributor, assignment resource ID
            // and resource type; in that case no XML is sent and nothing is updated.
            bool blnChangeResources = true;
            string str_OldContributorName = null;


    
            MWB_Helper obj_MWBHelper;

            string[] strArarr_Temp = new string[] { "$AL$" };

            ALErrorCommon obj_ErrCommon = new ALErrorCommon();

            try
            {
                //Retrieve the Contributor ID and New Contributor Name 
                strArray = str_EventArg.Split(strArarr_Temp, StringSplitOptions.None);
                // Only fields 0 to 4 and 9 are read: contributor ID, display name, new resource
                // type, new resource ID, activity ID and version stamp. For a user leaf built in
                // this class, those are the USERID, its name, the group name, the group's
                // contributor ID, the activity ID and the workflow status. Fewer than 10 fields
                // make index 9 throw, and the catch then nulls every out parameter.
                str_ContributorID = strArray[0];
                str_NewContributorName = strArray[1];
                str_NewResourceType = strArray[2];
                str_NewResourceID = strArray[3];
                str_ActivityID = strArray[4];
                str_Versionstamp = strArray[9];
                // Assigned before any early return because out parameters must be set on every
                // path; the "NONE" returns below pass back whatever these hold at that point.
                str_ActivityName = "";
                str_ProcessType = "";
                // Reads the activity again with the chosen contributor ID and version stamp. The
                // returned XML supplies both the current assignment and the workflow details
                // checked below.
                str_ErrXML = getActivityResources(str_ActivityID, out str_UpdatedXML, true, str_ContributorID, str_Versionstamp);

                //if get activity resources successful
                if (string.IsNullOrEmpty(str_ErrXML))
                {
                    // Parsed once and reused for every later query, including the workflow XML
                    // used for the notification after the update.
                    obj_XPathDoc = new XPathDocument(new StringReader(str_UpdatedXML));
                    obj_XPathNodeIter = obj_XPathDoc.CreateNavigator().Select("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE");

                    //check if the activity has active resources assigned or group resources are assigned.
                    if (obj_XPathNodeIter.Count > 0)
                    {
                        // As in InitializeDDTreeData, several values are read from this XML, each
                        // taken from the first match. The first ACTUAL_RESOURCE/RESOURCE gives the
                        // current actual resource ID and type, and the RESOURCE owning it gives
                        // the assignment resource ID. ACTIVITY_CONTRIBUTOR gives the old
                        // contributor ID. Any missing one stays null, which skips the
                        // disassociation below.
                        obj_XPathNav = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE");
                        if (obj_XPathNav != null)
                        {
                            str_ActualResourceID = obj_XPathNav.SelectSingleNode("RESOURCEID").Value;
                            str_ActualResourceType = obj_XPathNav.SelectSingleNode("RESOURCETYPE").Value;
                        }
                        obj_XPathNav = null;
                        obj_XPathNav = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE[ACTUAL_RESOURCE/RESOURCE]");
                        if (obj_XPathNav != null)
                        {
                            str_AssignmentResourceID = obj_XPathNav.SelectSingleNode("RESOURCEID").Value;
                        }
                        obj_XPathNav = null;
                        obj_XPathNav = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_CONTRIBUTOR");
                        if (obj_XPathNav != null)
                        {
                            str_OldContributorID = obj_XPathNav.SelectSingleNode("USER/USERID").Value;
                        }
                    }

                    // Process type and route method are optional. When absent they stay "" and
                    // null, which match none of the comparisons below.
                    if (obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWSUBCATEGORY") != null)
                    {
                        str_ProcessType = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWSUBCATEGORY").Value;
                    }

                    if (obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD") != null)
                    {
                        str_RouteMethod = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD").Value;
                    }

                    //Return if the selected person already contributed to the Simultaneous Route

                    if ((string.Compare(str_ProcessType, "Route", true) == 0 ||
                        (string.Compare(str_ProcessType, "Multi-FileRoute", true) == 0)) &&
                        string.Compare(str_RouteMethod, "Simultaneous", true) == 0 ||
                        string.Compare(str_ProcessType, "Discussion", true) == 0)
                    {
                        // && binds tighter than ||, so the check above reads as (Route or
                        // Multi-FileRoute with Simultaneous routing) or Discussion. In those cases
                        // the contributors of all activities in the workflow process are scanned.
                        // A case-sensitive match with the chosen contributor ID ends the method
                        // with "NONE" and no update.
                        XPathNodeIterator obj_XPathContributorIter = obj_XPathDoc.CreateNavigator().Select("ACTIVITYCOLLECTION/ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/ACTIVITY_CONTRIBUTOR/USER/USERID");
                        while (obj_XPathContributorIter.MoveNext())
                        {
                            if (string.Equals(obj_XPathContributorIter.Current.Value, str_ContributorID, StringComparison.Ordinal))
                            {
                                //Refresh..
                                return "NONE";
                            }
                        }

                    }
                    //Added on 06.03.08 to resolve the issue of not allowing reassignment of "ADHOC" Task to the assigner.
                    if (string.Compare(str_ProcessType, "Discussion", true) == 0 && string.Compare(str_ContributorID, this.UserID, true) == 0)
                    {
                        // For a Discussion, choosing the current user, compared ignoring case, is
                        // also answered with "NONE".
                        return "NONE";
                    }
                    //Build XML to update Contributor and Resource
                    sb_OutXml = new StringBuilder(200);
                    // The activity ID passes through SecurityElement.Escape before going into the
                    // XML, as do the new resource ID and contributor ID further down.
                    sb_OutXml.Append("<ACTIVITY>\r\n                                            <ACTIVITYID>" + SecurityElement.Escape(str_ActivityID) + "</ACTIVITYID>");
                    if (string.Compare(str_ProcessType, "Discussion", true) == 0)
                    {
                        // For a Discussion, the activity is renamed to the new contributor's name
                        // after TrimAndReplaceSpecialChars, and that name is also returned through
                        // str_ActivityName.
                        str_ActivityName = ALSolutionCommon.TrimAndReplaceSpecialChars(str_NewContributorName);
                        sb_OutXml.Append("<ACTIVITYNAME>" + str_ActivityName + "</ACTIVITYNAME>");
                    }
                    if (string.Compare(str_ProcessType, "Route", true) == 0 || string.Compare(str_ProcessType, "Multi-FileRoute", true) == 0)
                    {
                        //Added on 31.03.2008 for changing activty name in workflow activity when contributor is assigned from MktgWorkbench. 
                        obj_MWBHelper = new MWB_Helper(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                        // On this path ACTIVITYNAME must exist, since a missing element makes
                        // Value throw into the catch.
                        str_ActivityName = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITYNAME").Value;
                        str_ActivityName= ALSpecialCharHandling.DecodeSpecialCharacters(str_ActivityName);

                        if (obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_CONTRIBUTOR/USER") != null)
                        {
                            str_OldContributorName = obj_MWBHelper.getUserName(obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_CONTRIBUTOR/USER"));
                            // The old contributor's display name is replaced wherever it occurs in
                            // the decoded activity name: "Review by Old User" becomes "Review by
                            // New User" when the old name is "Old User". When the old name is not
                            // found, no ACTIVITYNAME element is written and str_ActivityName
                            // returns the decoded current name.
                            if (str_ActivityName.Contains(str_OldContributorName))
                            {
                                str_ActivityName = str_ActivityName.Replace(str_OldContributorName, str_NewContributorName);
                                str_ActivityName = ALSolutionCommon.TrimAndReplaceSpecialChars(str_ActivityName);
                                sb_OutXml.Append("<ACTIVITYNAME>" + str_ActivityName + "</ACTIVITYNAME>");
                            }
                        }
                        
                    }
                    //Changes Ends

                    if (!string.IsNullOrEmpty(str_OldContributorID) && !string.IsNullOrEmpty(str_ActualResourceID) &&
                        !string.IsNullOrEmpty(str_AssignmentResourceID) && !string.IsNullOrEmpty(str_ActualResourceType))
                    {

                        // Disassociation needs all four current values, so an activity with no
                        // resource or contributor yet only receives the new association. A choice
                        // equal to the current contributor, assignment resource ID and resource
                        // type, each compared ignoring case, changes nothing.
                        if (string.Compare(str_OldContributorID,str_ContributorID,true)==0
                            && string.Compare(str_AssignmentResourceID,str_NewResourceID,true)==0 && string.Compare(str_ActualResourceType,str_NewResourceType,true)==0)
                        {
                            // Nothing is written or updated, and the method returns the null or
                            // empty result of getActivityResources.
                            blnChangeResources = false;
                        }
                        else
                        {
                            // The old links are marked DISASSOCIATE='TRUE': the old contributor
                            // under the current actual resource, the actual resource under the
                            // assignment resource, and the activity's old contributor. The new
                            // links follow in the same ACTIVITY element.
                            sb_OutXml.Append("<ACTIVITY_RESOURCE TYPE='RELATION'>\r\n                                                    <RESOURCE MODIFIED='TRUE'>\r\n                                                        <RESOURCEID>" + str_AssignmentResourceID + "</RESOURCEID>\r\n                                                        <ACTUAL_RESOURCE TYPE='RELATION'>\r\n                                                            <RESOURCE MODIFIED='TRUE'>\r\n                                                                <RESOURCEID>" + str_ActualResourceID + "</RESOURCEID>\r\n                                                                <RESOURCE_USER TYPE='RELATION' DISASSOCIATE='TRUE'>" + str_OldContributorID + "</RESOURCE_USER>\r\n                                                             </RESOURCE>\r\n                                                        </ACTUAL_RESOURCE>\r\n                                                        <ACTUAL_RESOURCE TYPE='RELATION' DISASSOCIATE='TRUE'>" + str_ActualResourceID + "</ACTUAL_RESOURCE>\r\n                                                    </RESOURCE>\r\n                                                 </ACTIVITY_RESOURCE>\r\n                                                 <ACTIVITY_CONTRIBUTOR TYPE='RELATION' DISASSOCIATE='TRUE'>" + str_OldContributorID + "</ACTIVITY_CONTRIBUTOR>");
                        }
                        
                    }

                    if (blnChangeResources)
                    {
                        // Opens the new assignment under the chosen resource ID with a
                        // RESOURCECOUNT of 1. The RESOURCETYPE element starts here and is closed
                        // after the branch below picks its text.
                        sb_OutXml.Append("<ACTIVITY_RESOURCE TYPE='RELATION'>\r\n                                                <RESOURCE MODIFIED='TRUE'>\r\n                                                    <RESOURCEID>" + SecurityElement.Escape(str_NewResourceID) + "</RESOURCEID>\r\n                                                    <ACTUAL_RESOURCE TYPE='RELATION'>\r\n                                                        <RESOURCE>\r\n                                                            <RESOURCECOUNT>1</RESOURCECOUNT>");
                        // A Discussion always gets EVERYONE. Route and Multi-FileRoute keep
                        // EVERYONE only when the current actual resource type is EVERYONE;
                        // otherwise they, like any other process type, take the chosen type after
                        // TrimAndReplaceSpecialChars. For example, Route with current type
                        // "Everyone" and chosen type "GroupA" writes EVERYONE.
                        if (string.Compare(str_ProcessType, "Discussion", true) == 0)
                        {
                            sb_OutXml.Append("<RESOURCETYPE>EVERYONE");
                        }
                        else if (string.Compare(str_ProcessType, "Route", true) == 0 || string.Compare(str_ProcessType, "Multi-FileRoute", true) == 0)
                        {
                            if (string.Compare(str_ActualResourceType, "EVERYONE", true) == 0)
                            {
                                sb_OutXml.Append("<RESOURCETYPE>EVERYONE");
                            }
                            else
                            {
                                sb_OutXml.Append("<RESOURCETYPE>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_NewResourceType));
                            }
                        }
                        else
                        {
                            sb_OutXml.Append("<RESOURCETYPE>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_NewResourceType));
                        }
                        // Marks the new actual resource as user-assigned to the chosen contributor
                        // and links that contributor to the activity.
                        sb_OutXml.Append("</RESOURCETYPE>\r\n                                                            <USERASSIGNED>True</USERASSIGNED>\r\n                                                            <RESOURCE_USER TYPE='RELATION'>" + SecurityElement.Escape(str_ContributorID) + "</RESOURCE_USER>\r\n                                                        </RESOURCE>\r\n                                                    </ACTUAL_RESOURCE>\r\n                                                </RESOURCE>\r\n                                            </ACTIVITY_RESOURCE>\r\n                                            <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>" + SecurityElement.Escape(str_ContributorID) + "</ACTIVITY_CONTRIBUTOR>");
                        // ACTIVITY is closed only on this path, since the XML is only sent when
                        // resources change.
                        sb_OutXml.Append("</ACTIVITY>");
                        str_UpdatedXML = sb_OutXml.ToString();

                        //Added on 11/10/06 to stamp the step for notification.
                        str_ErrXML = UpdateStep(false, false, false, ref str_UpdatedXML);
                        // After a successful UpdateStep, and only when the version stamp is
                        // "ACTIVE" after ToUpper, a notification is stamped for the new
                        // contributor.
                        if (string.IsNullOrEmpty(str_ErrXML))
                        {
                            //let us store the old activity xml in a string to use in stamping the notification
                            if (str_Versionstamp.ToUpper() == "ACTIVE")
                            {
                                // obj_XPathDoc still holds the activity as read before UpdateStep,
                                // so this is the workflow process XML from before the change.
                                string strOldActivityXml = obj_XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS").OuterXml;
                                //change for reassigning to everyone calls to stamp notification should be output the notification for the reassigned contributor only.
                                //Stamping notification is made conditional.
                                StampNotificationForChangedContributor(strOldActivityXml, str_NewContributorName, str_ContributorID);
                            }
                            
                        }
                    }                   
                }
                
                //Added on 11/10/06 to format the error messages.
                if (!string.IsNullOrEmpty(str_ErrXML))
                {
                    //Code to throw specific error messages added on 28/03/2006
                    obj_ErrCommon.AppendError("MWBFACADE_STEP_CONTRIBUTORSELCTIONFAILED", 
                        null, "ContributorSelectedFromGrid", null, str_ErrXML);
                    // Wraps any getActivityResources or UpdateStep error under this method's error
                    // code. "NONE" is returned earlier and never reaches this wrapping.
                    str_ErrXML = obj_ErrCommon.ErrorCollectionXML;
                }

                return str_ErrXML;
            }
            catch(Exception exp)
            {
                //Added on 11/10/06 to format the error messages.
                //Throw specific exception
                obj_ErrCommon.AppendError("MWBFACADE_STEP_CONTRIBUTORSELCTIONFAILED", null,
                    "ContributorSelectedFromGrid", exp, exp.Message);
                str_ErrXML = obj_ErrCommon.ErrorCollectionXML;
                // Every out parameter is reset to null, so the caller sees no leftover values
                // alongside the error.
                str_ActivityID = null;
                str_ActivityName = null;
                str_NewContributorName = null;
                str_ProcessType = null;                
                return str_ErrXML;
            }
        }
    }
}
