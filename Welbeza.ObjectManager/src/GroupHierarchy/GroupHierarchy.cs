/*
 * Keeps a table, ALOM_GROUPHIERARCHY, of stored ancestry paths for groups. Each row holds a
 * GROUPHIERARCHYID, a GROUPID and a GROUPPATH of dot-delimited IDs such as ".1.2.5.", running from
 * an ancestor down to the row's own group. AddMembership, RemoveMembership and DeleteGroup change
 * these rows through private helpers: the helpers query paths with LIKE patterns, append or cut
 * path segments, and then insert, update or delete rows. The read methods turn matching paths into
 * comma-separated ID lists. Database work goes through the shared OMDataManager.DataProvider,
 * where AddClause calls come before the filtered read, update or delete they apply to.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

using Welbeza.DataAccessLayer;
using Welbeza.Diagnostic;

namespace Welbeza.ObjectManager.GroupHierarchy
{
    /// <summary>
    /// Derives from ObjectManagerBase, which supplies OMDataManager and TenantName; the
    /// constructors only forward to the base. Every public method returns an OMError, null on
    /// success. Each one turns an unexpected exception into a logged SystemError OMError instead of
    /// throwing it. If no DataManager is set, a public method creates one for the tenant and closes
    /// its provider at the end, so nested calls reuse the caller's connection.
    /// </summary>
    internal class GroupHierarchy : ObjectManagerBase
    {
        /// <summary>
        /// Public Default Constructor
        /// </summary>
        public GroupHierarchy()
        {
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        public GroupHierarchy(UInt64 UserID, string CurrentLanguage, string TenantName) : base(UserID, CurrentLanguage, TenantName)
        {
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        public GroupHierarchy(DataManager DataManagerObj) : base(DataManagerObj)
        {
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        public GroupHierarchy(UInt64 UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj) : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }

        /// <summary>
        /// To check if the group is looping.
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="Path"></param>
        /// <returns></returns>
        private bool CheckIfCircularPath(string GroupID, string Path)
        {
            // A path two characters longer than GroupID, such as ".3." for "3", holds a single ID
            // of that length and returns false. The test compares lengths only.
            if (GroupID.Length == Path.Length - 2)
            {
                // make sure path contains only one Group ID
                return false;
            }
            // The surrounding dots stop an ID from matching inside a longer ID. For GroupID "3",
            // ".1.3." gives true and ".1.13." gives false, so AddPathForParent and AddPathForChild
            // refuse a path that already passes through the group.
            return (Path.Contains("." + GroupID + "."));
        }

        /// <summary>
        /// Checks if the passed Path already Exists
        /// </summary>
        /// <param name="string GroupID"></param>
        /// <param name="string Path"></param>
        /// <returns></returns>
        private OMError CheckIfPathExist(string GroupID, string Path, ref bool PathExist)
        {
            // Builds the column list
            // <FIELDCOLLECTION><FIELD><FIELDNAME>GROUPPATH</FIELDNAME></FIELD></FIELDCOLLECTION>,
            // filters on an exact GROUPPATH match and reports through PathExist whether a row came
            // back.
            OMError omError = null;
            XmlElement FieldCollection = null;
            XmlElement Field = null;
            XmlElement FieldName = null;
            XmlDocument ColumnDoc = null;
            string ColumnString = null;
            string QueryResultXML = null;
            try
            {
                ColumnDoc = new XmlDocument();

                // form the FieldCollection string
                FieldCollection = ColumnDoc.CreateElement("FIELDCOLLECTION");
                Field = ColumnDoc.CreateElement("FIELD");
                FieldName = ColumnDoc.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPPATH";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                ColumnString = FieldCollection.OuterXml;

                //Terminate the OM Query
                omError = OMDataManager.DataProvider.AddClause("GROUPPATH", OMFieldDataType.String, OMOperator.Equal, Path, OMConjunction.And);
                // The clause is set before ReadRecord so that the read applies to rows whose
                // GROUPPATH equals Path. If the clause or the read fails, the error is returned
                // and PathExist keeps the value the caller passed in.
                if (omError != null)
                    return omError;

                //Read the OM Query
                omError = OMDataManager.DataProvider.ReadRecord("PATHCOLLECTION", "ALOM_GROUPHIERARCHY", ColumnString, ref QueryResultXML);
                // After a successful read, a null QueryResultXML means no row matched; any other
                // result counts as an existing path.
                if (omError != null)
                    return omError;

                //if no rows found then set the out parameter to false
                if (QueryResultXML == null)
                    PathExist = false;
                else
                    PathExist = true;
                return omError;
            }
            catch (Exception exception)
            {
                // Exceptions go on to the caller; the public methods catch them and wrap them in
                // an OMError.
                throw exception;
            }
        }

        /// <summary>
        /// Tries to  fetch the paths in which the passed group id is present
        /// </summary>
        /// <param name="string GroupID"></param>
        /// <returns></returns>
        private OMError GetPathContainingGroup(string GroupID, ref string PathList)
        {
            // Returns, as XML, the GROUPPATH and GROUPHIERARCHYID of every row whose path contains
            // the group anywhere; DeleteGroup uses this to find the paths that must lose the ID.
            OMError omError = null;
            XmlElement FieldCollection = null;
            XmlElement Field = null;
            XmlElement FieldName = null;
            XmlDocument ColumnDoc = null;
            string ColumnString = null;
            StringBuilder Path = new StringBuilder();

            try
            {
                ColumnDoc = new XmlDocument();
                // form the FieldCollection string
                FieldCollection = ColumnDoc.CreateElement("FIELDCOLLECTION");
                Field = ColumnDoc.CreateElement("FIELD");
                FieldName = ColumnDoc.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPPATH";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                // GROUPHIERARCHYID is read too, because RemovePathForGroups needs each row's own
                // ID to update or delete exactly that row.
                Field = ColumnDoc.CreateElement("FIELD");
                FieldName = ColumnDoc.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPHIERARCHYID";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                ColumnString = FieldCollection.OuterXml;

                // "%.G.%" matches a path holding G at any position. For 5 it matches both ".5."
                // and ".1.5.7.", but not ".15.", since the dots keep IDs whole.
                Path.AppendFormat("{0}{1}{2}", "%.", GroupID, ".%");
                //Terminate the OM Query
                omError = OMDataManager.DataProvider.AddClause("GROUPPATH", OMFieldDataType.String, OMOperator.Like, Path.ToString(), OMConjunction.And);
                if (omError != null)
                    return omError;

                //Read the OM Query
                omError = OMDataManager.DataProvider.ReadAllRecord("PATH", "ALOM_GROUPHIERARCHY", ColumnString, ref PathList);
                if (omError != null)
                    return omError;

                return omError;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Tries to  fetch the paths in which the passed group id is present
        /// </summary>
        /// <param name="string GroupID"></param>
        /// <returns></returns>
        private OMError GetChildPathForGroup(string GroupID, ref string PathList)
        {
            // Returns the paths of rows that are rooted at the group and go below it;
            // PrapogateChangeToChild rewrites these when the group gains a new path.
            OMError omError = null;
            XmlElement FieldCollection = null;
            XmlElement Field = null;
            XmlElement FieldName = null;
            XmlDocument ColumnDoc = null;
            string ColumnString = null;
            StringBuilder Path = new StringBuilder();

            try
            {
                ColumnDoc = new XmlDocument();
                // form the FieldCollection string
                FieldCollection = ColumnDoc.CreateElement("FIELDCOLLECTION");
                Field = ColumnDoc.CreateElement("FIELD");
                FieldName = ColumnDoc.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPPATH";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                ColumnString = FieldCollection.OuterXml;

                // ".G.%." has no leading wildcard, so it matches only paths that start at G and go
                // on to at least one more ID. For 5 it matches ".5.7." and ".5.7.9." but not ".5."
                // itself or ".1.5.7.".
                Path.AppendFormat("{0}{1}{2}", ".", GroupID, ".%.");
                //Terminate the OM Query
                omError = OMDataManager.DataProvider.AddClause("GROUPPATH", OMFieldDataType.String, OMOperator.Like, Path.ToString(), OMConjunction.And);
                if (omError != null)
                    return omError;

                //Read the OM Query
                omError = OMDataManager.DataProvider.ReadAllRecord("PATH", "ALOM_GROUPHIERARCHY", ColumnString, ref PathList);
                if (omError != null)
                    return omError;

                return omError;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// To propagate the change in value of group path to the childs
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="FinalPath"></param>
        /// <returns></returns>
        private OMError PrapogateChangeToChild(string GroupID, string FinalPath)
        {
            // Called after a new path for GroupID has been stored. It copies that path onto every
            // row rooted at the group, so descendants gain the same new ancestry.
            OMError omError = null;
            string PathList = null;
            XmlDocument doc = null;
            string InitialPath = null;

            // TempPath is the leading ".G." that each path from GetChildPathForGroup starts with;
            // it is swapped for FinalPath, the path just stored for G.
            string TempPath = "." + GroupID + ".";
            ArrayList PathArrayList = new ArrayList();

            // A failed query returns its error straight away, and no child path is changed.
            omError = this.GetChildPathForGroup(GroupID, ref PathList);
            if (omError == null)
            {
                // A null or empty result means the group has no rooted descendant rows, so nothing
                // is propagated and null comes back.
                if (PathList != null && PathList != "")
                {
                    doc = new XmlDocument();
                    doc.LoadXml(PathList);
                    XmlNodeList Nodes = doc.SelectNodes("PATHCOLLECTION/PATH/GROUPPATH");

                    foreach (XmlNode Node in Nodes)
                    {
                        // Each node is one rooted path such as ".5.7.9."; surrounding whitespace
                        // is trimmed before splitting and replacing.
                        InitialPath = Node.InnerText.Trim();
                        // The path's IDs in order; only the last one, the group that owns the row,
                        // is used below.
                        string[] lvPathArray = InitialPath.Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);

                        // Example: G=5, FinalPath ".2.5." and stored path ".5.7.9." give
                        // ".2.5.7.9.", since FinalPath already ends with ".5.".
                        InitialPath = InitialPath.Replace(TempPath, FinalPath);
                        int lvCounter = 1;
                        foreach (string lvGroupID in lvPathArray)
                        {
                            // True only at the last position, so the new path is added for the
                            // path's final ID, 9 in the example. AddPathForGroup then propagates
                            // again from that group, and its existence check stops a path reached
                            // twice from being stored twice.
                            if (lvCounter == lvPathArray.Length)
                                omError = this.AddPathForGroup(lvGroupID, InitialPath);
                            lvCounter++;
                        }
                    }
                }

                // Only the result of the last AddPathForGroup call reaches the caller; earlier
                // results are overwritten within the loop.
                return omError;
            }
            else
                return omError;
        }

        /// <summary>
        /// Tries to  fetch the paths in which the passed group id is present
        /// </summary>
        /// <param name="string GroupID"></param>
        /// <returns></returns>
        private OMError GetPathsForGroup(string GroupID, ref string PathList)
        {
            // Returns every stored path of one group; AddMembership appends to these paths to
            // place a group under a parent, or a child under this group.
            OMError omError = null;
            XmlElement FieldCollection = null;
            XmlElement Field = null;
            XmlElement FieldName = null;
            XmlDocument ColumnDoc = null;
            string ColumnString = null;

            try
            {
                ColumnDoc = new XmlDocument();
                // form the FieldCollection string
                FieldCollection = ColumnDoc.CreateElement("FIELDCOLLECTION");
                Field = ColumnDoc.CreateElement("FIELD");
                FieldName = ColumnDoc.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPPATH";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                ColumnString = FieldCollection.OuterXml;

                //Terminate the OM Query
                omError = OMDataManager.DataProvider.AddClause("GROUPID", OMFieldDataType.Integer, OMOperator.Equal, GroupID, OMConjunction.And);
                if (omError != null)
                    return omError;

                //Read the OM Query
                omError = OMDataManager.DataProvider.ReadAllRecord("PATH", "ALOM_GROUPHIERARCHY", ColumnString, ref PathList);
                if (omError != null)
                    return omError;

                return omError;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Adds the specified path to the list of paths to which the passed group is a child .
        /// </summary>
        /// <param name="string GroupID"></param>
        /// <param name="string InsertPath"></param>
        /// <returns></returns>
        private OMError AddPathForGroup(string GroupID, string Path)
        {
            // Inserts one row for GroupID with the given path unless that exact path is already
            // stored, then extends the group's rooted descendant rows to match.
            OMError omError = null;
            UInt64 GroupIDPath = 0;
            XmlDocument ColumnsXML = null;

            ColumnsXML = new XmlDocument();

            bool PathExistStatus = false;
            // If the path already exists, the method returns null without inserting or
            // propagating. Repeated calls with the same path therefore add nothing, and this also
            // ends the propagation recursion.
            this.CheckIfPathExist(GroupID, Path, ref PathExistStatus);
            if (!PathExistStatus)
            {
                XmlElement Root = ColumnsXML.CreateElement("ROOT");
                //we need to set the root element so that we can use the it for later use
                XmlElement ColumnName = ColumnsXML.CreateElement("GROUPHIERARCHYID");

                // Each row gets a fresh GROUPHIERARCHYID from UniqueID; if that read fails, its
                // error returns before anything is written.
                omError = UniqueID.Read(ref GroupIDPath);
                if (omError == null)
                    ColumnName.InnerText = GroupIDPath.ToString();
                else
                    return omError;

                XmlElement GroupIdElement = ColumnsXML.CreateElement("GROUPID");
                GroupIdElement.InnerText = GroupID;
                XmlElement HierStatusElement = ColumnsXML.CreateElement("GROUPPATH");
                HierStatusElement.InnerText = Path.ToString();
                // The row is sent as <ROOT><GROUPHIERARCHYID/><GROUPID/><GROUPPATH/></ROOT>, with
                // the same element names that the queries in this class filter and read.
                Root.AppendChild(ColumnName);
                Root.AppendChild(GroupIdElement);
                Root.AppendChild(HierStatusElement);
                omError = OMDataManager.DataProvider.CreateRecord("ALOM_GROUPHIERARCHY", Root.OuterXml);

                // A failed insert is replaced by a new OMError that keeps the original error type,
                // exception and error XML; nothing is propagated in that case.
                if (omError != null)
                {
                    //Change over error
                    omError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "NamedHierarchy Creation Failed", OMErrorObjectType.SPECIALIZED_CLASS, "NamedHierarchy", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    return omError;
                }
                else
                {
                    //Adding below method to maintain the proper paths (prvsly the group id wud overwrite all child paths)
                    this.PrapogateChangeToChild(GroupID, Path.ToString());
                }
            }

            // Null when the path was stored and propagated, or when it was already present.
            return omError;
        }

        /// <summary>
        /// To add the parent group id to each of the path in which the child group id is present
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="PathList"></param>
        /// <returns></returns>
        private OMError AddPathForParent(string GroupID, string PathList)
        {
            // Places a group under a parent: each of the parent's paths, extended by the group's
            // ID, becomes a new path for the group.
            OMError omError = null;
            StringBuilder MyPath = null;
            XmlDocument doc = null;

            doc = new XmlDocument();
            try
            {
                doc.LoadXml(PathList);
                // PathList holds the parent's paths from GetPathsForGroup, as
                // PATHCOLLECTION/PATH/GROUPPATH nodes.
                XmlNodeList Nodes = doc.SelectNodes("/PATHCOLLECTION/PATH/GROUPPATH");
                if (Nodes != null)
                {
                    foreach (XmlNode Node in Nodes)
                    {
                        MyPath = new StringBuilder();
                        // If the group already appears in a parent path, that parent lies below
                        // the group, and linking them would close a loop.
                        if (this.CheckIfCircularPath(GroupID, Node.InnerText.Trim()))
                        {
                            // The error returns at once, and paths added for earlier parent paths
                            // in this loop stay stored.
                            omError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "GROUPPATH_ALREADY_EXIST", OMErrorObjectType.SPECIALIZED_CLASS, "GROUPHIERARCHY", OMErrorType.UserError, null, "");
                            return omError;
                        }
                        // Example: group 5 and parent path ".1.2." give ".1.2.5.". The parent path
                        // already ends with a dot, so only the ID and a closing dot are appended.
                        MyPath.AppendFormat("{0}{1}{2}", Node.InnerText.Trim(), GroupID, ".");
                        // AddPathForGroup also carries the new path down to the rows that start at
                        // this group, so the group's descendants come under the parent as well.
                        AddPathForGroup(GroupID, MyPath.ToString());
                    }
                }
                // Null when the list had no GROUPPATH nodes or when every path was handled.
                return omError;
            }
            catch (Exception exception)
            {
                throw exception;
            }

        }

        /// <summary>
        /// To add the parent path to each path of the child group
        /// </summary>
        /// <param name="ChildGroupID"></param>
        /// <param name="GroupPathList"></param>
        /// <returns></returns>
        private OMError AddPathForChild(string ChildGroupID, string GroupPathList)
        {
            // Places a child under a group by extending each of the group's paths with the child's
            // ID.
            OMError omError = null;
            StringBuilder MyPath = null;
            XmlDocument doc = null;


            doc = new XmlDocument();
            try
            {
                // GroupPathList holds the paths of the group the child is being placed under, as
                // read by GetPathsForGroup.
                doc.LoadXml(GroupPathList);
                XmlNodeList Nodes = doc.SelectNodes("/PATHCOLLECTION/PATH/GROUPPATH");
                if (Nodes != null)
                {
                    foreach (XmlNode Node in Nodes)
                    {
                        MyPath = new StringBuilder();
                        // Same form as for parents: each path of the parent gets "ChildID."
                        // appended, after the same circular check.
                        if (this.CheckIfCircularPath(ChildGroupID, Node.InnerText.Trim()))
                        {
                            omError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "GROUPPATH_ALREADY_EXIST", OMErrorObjectType.SPECIALIZED_CLASS, "GROUPHIERARCHY", OMErrorType.UserError, null, "");
                            return omError;
                        }
                        // Example: child 7 and group path ".1.2.5." give ".1.2.5.7.".
                        // AddPathForGroup then extends rows that start at 7, such as ".7.9.", to
                        // ".1.2.5.7.9.".
                        MyPath.AppendFormat("{0}{1}{2}", Node.InnerText.Trim(), ChildGroupID, ".");
                        AddPathForGroup(ChildGroupID, MyPath.ToString());
                    }
                }
                // Null unless a loop was found.
                return omError;
            }
            catch (Exception exception)
            {
                throw exception;
            }

        }

        /// <summary>
        /// To Read all the paths of the groupID which contains the parent group in it
        /// </summary>
        /// <param name="ChildGroupID"></param>
        /// <param name="ParentGroupID"></param>
        /// <param name="PathList"></param>
        /// <returns></returns>
        private OMError GetPathsFromParent(string ChildGroupID, string ParentGroupID, ref string PathList)
        {
            // Reads the rows whose path holds a direct link from ParentGroupID to ChildGroupID;
            // both RemoveMembership branches use it to find the paths to cut.
            OMError omError = null;
            XmlElement FieldCollection = null;
            XmlElement Field = null;
            XmlElement FieldName = null;
            XmlDocument ColumnDoc = null;
            string ColumnString = null;
            StringBuilder Path;

            try
            {
                ColumnDoc = new XmlDocument();
                // form the FieldCollection string
                FieldCollection = ColumnDoc.CreateElement("FIELDCOLLECTION");
                Field = ColumnDoc.CreateElement("FIELD");
                FieldName = ColumnDoc.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPPATH";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                // GROUPHIERARCHYID is read alongside the path so that each matching row can be
                // updated or deleted by its own ID.
                Field = ColumnDoc.CreateElement("FIELD");
                FieldName = ColumnDoc.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPHIERARCHYID";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                ColumnString = FieldCollection.OuterXml;

                Path = new StringBuilder();
                // Example: parent 2 and child 5 give "%.2.5.%". This matches ".1.2.5." and
                // ".2.5.7.", wherever the direct 2-then-5 link occurs, but not ".2.6.5.".
                Path.AppendFormat("{0}{1}{2}{3}{4}", "%.", ParentGroupID, ".", ChildGroupID, ".%");
                //Terminate the OM Query
                omError = OMDataManager.DataProvider.AddClause("GROUPPATH", OMFieldDataType.String, OMOperator.Like, Path.ToString(), OMConjunction.And);
                if (omError != null)
                    return omError;

                //Read the OM Query
                omError = OMDataManager.DataProvider.ReadAllRecord("PATH", "ALOM_GROUPHIERARCHY", ColumnString, ref PathList);
                if (omError != null)
                    return omError;

                return omError;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// To Remove Path from Parent
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="ParentID"></param>
        /// <param name="Path"></param>
        /// <returns></returns>
        private OMError RemovePathFromParent(string GroupID, string ParentID, string Path)
        {
            OMError omError = null;
            // Calls RemovePathForGroups with IsDelete false, exactly as RemovePathToChild does;
            // each path is cut at the ParentID-to-GroupID link.
            omError = this.RemovePathForGroups(GroupID, ParentID, Path, false);
            if (omError != null)
                return omError;
            // Passes on the error from RemovePathForGroups, or null.
            return omError;
        }

        /// <summary>
        /// To Remove Path to Child
        /// </summary>
        /// <param name="ChildGroupID"></param>
        /// <param name="ParentGroupID"></param>
        /// <param name="Path"></param>
        /// <returns></returns>
        private OMError RemovePathToChild(string ChildGroupID, string ParentGroupID, string Path)
        {
            OMError omError = null;
            // Same call as RemovePathFromParent, here used for a link from this group down to a
            // child.
            omError = this.RemovePathForGroups(ChildGroupID, ParentGroupID, Path, false);
            if (omError != null)
                return omError;
            // Passes on the error from RemovePathForGroups, or null.
            return omError;
        }

        /// <summary>
        /// To Remove Path For Group
        /// </summary>
        /// <param name="ChildGroupID"></param>
        /// <param name="ParentGroupID"></param>
        /// <param name="Path"></param>
        /// <param name="IsDelete"></param>
        /// <returns></returns>
        private OMError RemovePathForGroups(string ChildGroupID, string ParentGroupID, string Path, bool IsDelete)
        {
            // Rewrites each row in the PATHCOLLECTION XML in Path, then updates or deletes that
            // row by its GROUPHIERARCHYID.
            OMError omError = null;
            StringBuilder FinalPath = null;
            XmlDocument doc = null;
            UInt64 PathID = 0;
            bool PathExist = false;
            string OldPath = null;
            string RemovablePath = null;
            string NewPath = null;

            // There are two modes. With IsDelete, the single ID ".Child." is cut out of each path.
            // Otherwise, everything up to and including the ".Parent.Child." link is dropped, and
            // the path restarts at Child.
            if (IsDelete)
            {
                RemovablePath = "." + ChildGroupID + ".";
            }
            else
            {
                // ParentGroupID is used only in this branch; DeleteGroup passes an empty string
                // with IsDelete true.
                RemovablePath = "." + ParentGroupID + "." + ChildGroupID + ".";
                NewPath = "." + ChildGroupID + ".";
            }

            doc = new XmlDocument();
            try
            {
                // Path must be well-formed XML; a parse error goes to the caller's catch block.
                doc.LoadXml(Path);
                XmlNodeList Nodes = doc.SelectNodes("/PATHCOLLECTION/PATH");
                if (Nodes != null)
                {
                    foreach (XmlNode Node in Nodes)
                    {
                        // Each PATH node carries GROUPHIERARCHYID and GROUPPATH, as
                        // GetPathContainingGroup and GetPathsFromParent read them; the ID must
                        // parse as UInt64.
                        PathID = Convert.ToUInt64(Node.SelectSingleNode("GROUPHIERARCHYID").InnerText);
                        OldPath = Node.SelectSingleNode("GROUPPATH").InnerText;
                        // The paths were fetched with a LIKE on the same dotted pattern, so the
                        // pattern occurs in each, and lvStart is its first position.
                        int lvStart = OldPath.IndexOf(RemovablePath);

                        FinalPath = new StringBuilder();

                        if (IsDelete)
                        {
                            // A path that equals ".Child." alone is kept unchanged.
                            if (lvStart == 0 && OldPath.CompareTo(RemovablePath) == 0)
                            {
                                FinalPath.AppendFormat("{0}", RemovablePath);
                            }
                            else
                            {
                                // Removes RemovablePath.Length - 1 characters, i.e. ".Child"
                                // without its closing dot, so the following dot stays. Deleting 5
                                // from ".1.5.7." gives ".1.7.".
                                OldPath = OldPath.Remove(lvStart, (RemovablePath.Length - 1));
                                FinalPath.AppendFormat("{0}", OldPath.Trim());
                            }
                        }
                        else
                        {
                            // Drops everything up to and including the link, then puts ".Child."
                            // in front. Cutting 2-to-5 from ".1.2.5.7." removes ".1.2.5." and
                            // gives ".5." + "7." = ".5.7.". The row of 5 itself, ".1.2.5.",
                            // becomes ".5.".
                            OldPath = OldPath.Remove(0, lvStart + RemovablePath.Length);
                            FinalPath.AppendFormat("{0}{1}", NewPath, OldPath);
                        }

                        // The node is edited in place so that its OuterXml, with the new path, can
                        // be sent to UpdateRecord below.
                        Node.SelectSingleNode("GROUPPATH").InnerText = FinalPath.ToString();

                        // A rewritten path may equal one already stored, such as ".5." or ".5.7."
                        // in the example above, which is what the check below detects.
                        CheckIfPathExist(ChildGroupID, FinalPath.ToString(), ref PathExist);

                        // The update or delete is keyed on the row's own GROUPHIERARCHYID, so only
                        // that row changes and other paths of the same group remain. A row whose
                        // rewritten path is already stored goes; any other row keeps the new path.
                        omError = OMDataManager.DataProvider.AddClause("GROUPHIERARCHYID", OMFieldDataType.Integer, OMOperator.Equal, PathID.ToString(), OMConjunction.And);
                        if (omError != null)
                            return omError;
                        if (PathExist)
                            omError = OMDataManager.DataProvider.DeleteRecord("ALOM_GROUPHIERARCHY");
                        else
                            omError = OMDataManager.DataProvider.UpdateRecord("ALOM_GROUPHIERARCHY", Node.OuterXml);
                        if (omError != null)
                            return omError;
                    }
                }
                return omError;
            }
            catch (Exception exception)
            {
                throw exception;
            }

        }

        /// <summary>
        /// To make an array of groupID's from paths
        /// </summary>
        /// <param name="PathList"></param>
        /// <param name="AncestorIDList"></param>
        /// <returns></returns>
        private OMError GetIDListFromPaths(string PathList, ref string AncestorIDList)
        {
            // Turns a PATHCOLLECTION of paths into a comma-separated list of the distinct group
            // IDs they contain.
            OMError omError = null;
            XmlDocument doc = null;
            string Path = null;
            ArrayList AncestorIDs = new ArrayList();
            AncestorIDList = null;
            // Null or empty input leaves AncestorIDList null.
            if (PathList != null && PathList != "")
            {
                doc = new XmlDocument();
                doc.LoadXml(PathList);
                XmlNodeList Nodes = doc.SelectNodes("PATHCOLLECTION/PATH/GROUPPATH");
                foreach (XmlNode Node in Nodes)
                {
                    Path = Node.InnerText.Trim();
                    // Splitting ".1.2.5." on dots gives "", "1", "2", "5" and ""; the empty pieces
                    // are skipped below.
                    string[] AncestorIDCollection = Path.Split('.');
                    foreach (string AncestorID in AncestorIDCollection)
                    {
                        // The Contains check keeps each ID only once, in the order it is first
                        // seen.
                        if (AncestorID != "" && !(AncestorIDs.Contains(AncestorID)))
                            AncestorIDs.Add(AncestorID);
                    }
                }
                AncestorIDList = null;
                // IDs are joined with a trailing comma, which is then removed. Paths ".1.2.5." and
                // ".1.3." give "1,2,5,3".
                foreach (Object AncestorIDObject in AncestorIDs)
                {
                    AncestorIDList = AncestorIDList + AncestorIDObject.ToString();
                    AncestorIDList = AncestorIDList + ",";
                }
                AncestorIDList = AncestorIDList.Remove(AncestorIDList.Length - 1, 1);
            }
            // Always null; problems such as malformed XML surface as exceptions.
            return omError;
        }

        /// <summary>
        /// Method to Write Groups Membership
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="ParentIDList"></param>
        /// <param name="ChildIDList"></param>
        /// <returns></returns>
        public OMError AddMembership(UInt64 GroupID, string ParentIDList, string ChildIDList)
        {
            // Adds a group to the hierarchy with optional parents and children, each given as an
            // XML ID list, and writes all the resulting paths.
            OMError omError = null;
            OMError tempError = null;
            bool blDataProvider = false;
            XmlDocument ColumnsXML = null;
            StringBuilder tempStrBuilder = null;
            string GroupPathList = null;

            try
            {
                // When no DataManager was supplied, one is created for the tenant and
                // blDataProvider records this. The finally block then closes only a provider that
                // this call opened.
                if (this.OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blDataProvider = true;
                }

                // Inputs are written to the trace log only when the DataManager has tracing on.
                if (OMDataManager.TraceEnabled == true)
                {
                    tempStrBuilder = new StringBuilder();
                    tempStrBuilder.AppendFormat("Entered AddMembership Method of Group Hierarchy : Input Parameters : GroupID = {0},ParentIDList = {1}, ChildIDList = {2}", GroupID, ParentIDList, ChildIDList);
                    ExceptionTracing.TraceLog(tempStrBuilder.ToString(), "GROUPHIERARCHY", this.TenantName, DateTime.Now);
                }
                //Add the first level Group to the Group Hierarchy
                this.AddPathForGroup(GroupID.ToString(), "." + GroupID.ToString() + ".");

                // The call just above stores the group's own path ".G." unless it exists, so the
                // group has a root row that its descendants hang from. ParentIDList has the form
                // <PARENTCOLLECTION><PARENTID>..</PARENTID></PARENTCOLLECTION>.
                if (ParentIDList != null)
                {
                    ColumnsXML = new XmlDocument();
                    ColumnsXML.LoadXml(ParentIDList);
                    XmlNodeList Nodes = ColumnsXML.SelectNodes("PARENTCOLLECTION/PARENTID");
                    if (Nodes.Count != 0)
                    {
                        foreach (XmlNode PNode in Nodes)
                        {
                            //Get Paths from Parent
                            omError = this.GetPathsForGroup(PNode.InnerText, ref GroupPathList);
                            if (omError != null)
                                return omError;
                            //Add Paths to Parent Group
                            omError = this.AddPathForParent(GroupID.ToString(), GroupPathList);
                            if (omError != null)
                                return omError;
                        }
                    }
                }
                // Children are handled after parents, so the paths read below already include
                // those just added through the new parents, and each child goes under all of them.
                // ChildIDList has the form
                // <CHILDCOLLECTION><CHILDID>..</CHILDID></CHILDCOLLECTION>.
                if (ChildIDList != null)
                {
                    //Build the child list XML
                    ColumnsXML = null;
                    ColumnsXML = new XmlDocument();
                    ColumnsXML.LoadXml(ChildIDList);
                    XmlNodeList Nodes = ColumnsXML.SelectNodes("CHILDCOLLECTION/CHILDID");
                    if (Nodes.Count != 0)
                    {
                        foreach (XmlNode CNode in Nodes)
                        {
                            //Get the group path from this groupid
                            omError = this.GetPathsForGroup(GroupID.ToString(), ref GroupPathList);
                            if (omError != null)
                                return omError;
                            // write group id path for each child and its childs also
                            omError = this.AddPathForChild(CNode.InnerText, GroupPathList);
                            if (omError != null)
                                return omError;
                        }
                    }
                }
                // Null means every step succeeded; a failing helper returns its own OMError
                // earlier.
                return null;
            }
            catch (Exception exception)
            {
                // Any exception, including a parse error in the ID lists, is logged and returned
                // as a SystemError OMError instead of being thrown.
                tempStrBuilder = new StringBuilder();
                tempStrBuilder.AppendFormat("MethodName: public OMError AddMembership(ulong GroupID, string ParentIDList, string ChildIDList) : GroupID = {0},ParentIDList = {1},ChildIDList = {2}", GroupID, ParentIDList, ChildIDList);
                tempError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "AddMembership for GroupHierarchy Failed", OMErrorObjectType.SPECIALIZED_CLASS, "GroupHierarchy", OMErrorType.SystemError, exception, tempStrBuilder.ToString());
                ExceptionTracing.LogError(TenantName, tempError);
                return tempError;
            }
            finally
            {
                // Closes the provider only if this call created the DataManager.
                if (blDataProvider)
                    OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// Method to Remove Group Membership
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="ParentIDList"></param>
        /// <param name="ChildIDList"></param>
        /// <returns></returns>
        public OMError RemoveMembership(UInt64 GroupID, string ParentIDList, string ChildIDList)
        {
            // Detaches a group from the given parents and children by cutting every path at the
            // removed links; the ID lists use the same XML forms as AddMembership.
            OMError omError = null;
            OMError tempError = null;
            bool blDataProvider = false;
            XmlDocument ColumnsXML = null;
            StringBuilder tempStrBuilder = null;
            string GroupPathList = null;

            try
            {
                if (this.OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blDataProvider = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    tempStrBuilder = new StringBuilder();
                    tempStrBuilder.AppendFormat("Entered RemoveMembership Method of Group Hierarchy : Input Parameters : GroupID = {0},ParentIDList = {1}, ChildIDList = {2}", GroupID, ParentIDList, ChildIDList);
                    ExceptionTracing.TraceLog(tempStrBuilder.ToString(), "GROUPHIERARCHY", this.TenantName, DateTime.Now);
                }

                // A null list is skipped; each listed parent is handled on its own and stops at
                // its first error.
                if (ParentIDList != null)
                {
                    ColumnsXML = new XmlDocument();
                    ColumnsXML.LoadXml(ParentIDList);
                    XmlNodeList Nodes = ColumnsXML.SelectNodes("PARENTCOLLECTION/PARENTID");
                    if (Nodes.Count != 0)
                    {
                        foreach (XmlNode PNode in Nodes)
                        {
                            // For each parent P, the rows whose path holds the direct link ".P.G."
                            // are fetched and then cut so they restart at this group.
                            omError = this.GetPathsFromParent(GroupID.ToString(), PNode.InnerText, ref GroupPathList);
                            if (omError != null)
                                return omError;
                            omError = this.RemovePathFromParent(GroupID.ToString(), PNode.InnerText, GroupPathList);
                            if (omError != null)
                                return omError;
                        }
                    }
                }
                if (ChildIDList != null)
                {
                    ColumnsXML = new XmlDocument();
                    ColumnsXML.LoadXml(ChildIDList);
                    XmlNodeList Nodes = ColumnsXML.SelectNodes("CHILDCOLLECTION/CHILDID");
                    if (Nodes.Count != 0)
                    {
                        foreach (XmlNode CNode in Nodes)
                        {
                            // For each child C, the same is done for the link from this group to
                            // C, so those paths restart at C.
                            omError = this.GetPathsFromParent(CNode.InnerText, GroupID.ToString(), ref GroupPathList);
                            if (omError != null)
                                return omError;
                            omError = this.RemovePathToChild(CNode.InnerText, GroupID.ToString(), GroupPathList);
                            if (omError != null)
                                return omError;
                        }
                    }
                }
                // Null when all links were processed.
                return null;
            }
            catch (Exception exception)
            {
                tempStrBuilder = new StringBuilder();
                tempStrBuilder.AppendFormat("MethodName: public OMError RemoveMembership(ulong GroupID, string ParentIDList, string ChildIDList) : GroupID = {0},ParentIDList = {1},ChildIDList = {2}", GroupID, ParentIDList, ChildIDList);
                tempError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "RemoveMembership for GroupHierarchy Failed", OMErrorObjectType.SPECIALIZED_CLASS, "GroupHierarchy", OMErrorType.SystemError, exception, tempStrBuilder.ToString());
                ExceptionTracing.LogError(TenantName, tempError);
                return tempError;
            }
            finally
            {
                // Closes the provider only if this call created the DataManager.
                if (blDataProvider)
                    OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// Method to Delete a Group from Group Hierarchy
        /// </summary>
        /// <param name="GroupIDListXML"></param>
        /// <returns></returns>
        public OMError DeleteGroup(string GroupIDListXML)
        {
            // Removes each listed group from the hierarchy, first its own rows and then its ID
            // from every other row's path.
            OMError omError = null;
            OMError tempError = null;
            bool blDataProvider = false;
            XmlDocument ColumnsXML = null;
            StringBuilder tempStrBuilder = null;
            UInt64 GroupID = 0;
            string PathList = null;

            try
            {
                if (this.OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blDataProvider = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    tempStrBuilder = new StringBuilder();
                    tempStrBuilder.AppendFormat("Entered DeleteGroup Method of Group Hierarchy : Input Parameters : GroupIDList = {0}", GroupIDListXML);
                    ExceptionTracing.TraceLog(tempStrBuilder.ToString(), "GROUPHIERARCHY", TenantName, DateTime.Now);
                }
                ColumnsXML = new XmlDocument();

                ColumnsXML.LoadXml(GroupIDListXML);
                // GroupIDListXML has the form <GROUPIDLIST><GROUPID>..</GROUPID></GROUPIDLIST>;
                // each GROUPID must parse as UInt64, or the catch block returns an error.
                XmlNodeList Nodes = ColumnsXML.SelectNodes("/GROUPIDLIST/GROUPID");
                foreach (XmlNode IDNode in Nodes)
                {
                    GroupID = Convert.ToUInt64(IDNode.InnerText.ToString());

                    // First pass: every row owned by the group, i.e. every path ending at it, is
                    // deleted.
                    omError = OMDataManager.DataProvider.AddClause("GROUPID", OMFieldDataType.Integer, OMOperator.Equal, GroupID.ToString(), OMConjunction.And);
                    if (omError == null)
                    {
                        omError = OMDataManager.DataProvider.DeleteRecord("ALOM_GROUPHIERARCHY");
                        if (omError != null)
                            return omError;
                    }
                }
                Nodes = null;
                // Second pass, run after all owned rows are gone: rows of other groups whose paths
                // pass through a deleted group have that ID cut out, so descendants keep a path
                // that skips it.
                Nodes = ColumnsXML.SelectNodes("/GROUPIDLIST/GROUPID");
                foreach (XmlNode IDNode in Nodes)
                {
                    GroupID = Convert.ToUInt64(IDNode.InnerText.ToString());
                    //Fetch all path that contain the passed group id
                    omError = this.GetPathContainingGroup(GroupID.ToString(), ref PathList);
                    if (omError != null)
                        return omError;
                    if (PathList != null)
                    {
                        // Example: deleting 5 turns ".1.5.7." into ".1.7."; if ".1.7." is already
                        // stored, the row is deleted instead, as RemovePathForGroups decides.
                        omError = this.RemovePathForGroups(GroupID.ToString(), "", PathList, true);
                        if (omError != null)
                            return omError;
                    }
                }
                // Null when every listed group was processed.
                return null;
            }
            catch (Exception exception)
            {
                tempStrBuilder = new StringBuilder();
                tempStrBuilder.AppendFormat("MethodName: public OMError DeleteGroup(ulong GroupIDList): GroupIDListXML = {0}", GroupIDListXML);
                tempError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "DeleteGroup for GroupHierarchy Failed", OMErrorObjectType.SPECIALIZED_CLASS, "GroupHierarchy", OMErrorType.SystemError, exception, tempStrBuilder.ToString());
                ExceptionTracing.LogError(TenantName, tempError);
                return tempError;
            }
            finally
            {
                if (blDataProvider)
                    OMDataManager.DataProvider.Close();
            }

        }

        /// <summary>
        /// Method to fetch Ancestor Hierarchy
        /// </summary>
        /// <param name="GroupIDListXML"></param>
        /// <param name="AncestorIDList"></param>
        /// <returns></returns>
        public OMError ReadAncestorHierarchy(string GroupIDListXML, ref string AncestorIDList)
        {
            // Returns, as a comma-separated list, each listed group together with every group that
            // appears above it on any of its paths.
            OMError omError = null;
            OMError tempError = null;
            bool blDataProvider = false;
            XmlDocument ColumnsXML = null;
            XmlDocument DescArgsXML = null;
            XmlNodeList Nodes = null;
            StringBuilder tempStrBuilder = null;
            AncestorIDList = null;
            XmlElement FieldCollection = null;
            XmlElement Field = null;
            XmlElement FieldName = null;
            string ColumnString = null;
            string QueryResultXML = null;

            try
            {
                // A null or empty list returns null at once with AncestorIDList null, before any
                // DataManager is created.
                if (GroupIDListXML == null || GroupIDListXML == "")
                    return omError;
                if (this.OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blDataProvider = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    tempStrBuilder = new StringBuilder();
                    tempStrBuilder.AppendFormat("Entered ReadAncestors Method of Group Hierarchy : Input Parameters : GroupIDListXML = {0}", GroupIDListXML);
                    ExceptionTracing.TraceLog(tempStrBuilder.ToString(), "GROUPHIERARCHY", this.TenantName, DateTime.Now);
                }
                ColumnsXML = new XmlDocument();
                // form the FieldCollection string
                FieldCollection = ColumnsXML.CreateElement("FIELDCOLLECTION");
                Field = ColumnsXML.CreateElement("FIELD");
                FieldName = ColumnsXML.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPPATH";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                // Only GROUPPATH is read, since the IDs are taken from the path text itself.
                ColumnString = FieldCollection.OuterXml;

                DescArgsXML = new XmlDocument();

                DescArgsXML.LoadXml(GroupIDListXML);
                Nodes = DescArgsXML.SelectNodes("/GROUPIDLIST/GROUPID");
                int count = 1;
                foreach (XmlNode MyNode in Nodes)
                {
                    StringBuilder SB;
                    SB = new StringBuilder();
                    // "%.G." matches paths that end at G, which are G's own rows, e.g. ".1.2.3."
                    // for 3; their IDs are 3 and its ancestors.
                    SB.AppendFormat("{0}{1}{2}", "%.", MyNode.InnerText, ".");
                    // All clauses but the last are added with Or and the last with And; for IDs 3
                    // and 8 this gives "%.3." with Or, then "%.8." with And.
                    if (count == Nodes.Count)
                        omError = OMDataManager.DataProvider.AddClause("GROUPPATH", OMFieldDataType.String, OMOperator.Like, SB.ToString(), OMConjunction.And);
                    else
                        omError = OMDataManager.DataProvider.AddClause("GROUPPATH", OMFieldDataType.String, OMOperator.Like, SB.ToString(), OMConjunction.Or);

                    if (omError != null)
                        return omError;
                    count++;
                }

                // A failed read returns its error, and AncestorIDList stays null.
                omError = OMDataManager.DataProvider.ReadAllRecord("PATH", "ALOM_GROUPHIERARCHY", ColumnString, ref QueryResultXML);
                if (omError == null)
                {
                    // The queried groups also appear in the list, as the last ID of each of their
                    // paths, with duplicates removed.
                    this.GetIDListFromPaths(QueryResultXML, ref AncestorIDList);

                    return omError;
                }
                return omError;

            }
            catch (Exception exception)
            {
                tempStrBuilder = new StringBuilder();
                tempStrBuilder.AppendFormat("MethodName: public OMError ReadAncestors(ulong GroupID,ref string GroupAncestorIDList): GroupIDListXML = {0}", GroupIDListXML);
                tempError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "ReadAncestors for GroupHierarchy Failed", OMErrorObjectType.SPECIALIZED_CLASS, "GroupHierarchy", OMErrorType.SystemError, exception, tempStrBuilder.ToString());
                ExceptionTracing.LogError(TenantName, tempError);
                return tempError;
            }
            finally
            {
                if (blDataProvider)
                {
                    OMDataManager.DataProvider.Close();
                }
            }

        }

        /// <summary>
        /// Method to fetch Descendent Hierarchy
        /// </summary>
        /// <param name="GroupIDListXML"></param>
        /// <param name="DescendentIDList"></param>
        /// <returns></returns>
        public OMError ReadDescendentHierarchy(string GroupIDListXML, ref string DescendentIDList)
        {
            // Returns, as a comma-separated list, each listed group together with every group
            // found below it on paths rooted at it.
            OMError omError = null;
            OMError tempError = null;
            bool blDataProvider = false;
            XmlDocument ColumnsXML = null;
            XmlDocument DescArgsXML = null;
            XmlNodeList Nodes = null;
            StringBuilder tempStrBuilder = null;
            DescendentIDList = null;
            XmlElement FieldCollection = null;
            XmlElement Field = null;
            XmlElement FieldName = null;
            string ColumnString = null;
            string QueryResultXML = null;

            try
            {
                // A null or empty list returns null at once with DescendentIDList null.
                if (GroupIDListXML == null || GroupIDListXML == "")
                    return omError;
                if (this.OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blDataProvider = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    tempStrBuilder = new StringBuilder();
                    tempStrBuilder.AppendFormat("Entered ReadDescendents Method of Group Hierarchy : Input Parameters : GroupIDListXML = {0}", GroupIDListXML);
                    ExceptionTracing.TraceLog(tempStrBuilder.ToString(), "GROUPHIERARCHY", this.TenantName, DateTime.Now);
                }
                ColumnsXML = new XmlDocument();
                // form the FieldCollection string
                FieldCollection = ColumnsXML.CreateElement("FIELDCOLLECTION");
                Field = ColumnsXML.CreateElement("FIELD");
                FieldName = ColumnsXML.CreateElement("FIELDNAME");
                FieldName.InnerText = "GROUPPATH";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                ColumnString = FieldCollection.OuterXml;

                DescArgsXML = new XmlDocument();

                DescArgsXML.LoadXml(GroupIDListXML);
                Nodes = DescArgsXML.SelectNodes("/GROUPIDLIST/GROUPID");
                int count = 1;
                foreach (XmlNode MyNode in Nodes)
                {
                    StringBuilder SB;
                    SB = new StringBuilder();
                    // ".G.%" matches paths that start at G: the group's own ".G." row and every
                    // row rooted at it, such as ".3.7.9.". AddMembership and AddPathForGroup's
                    // propagation write such rooted rows.
                    SB.AppendFormat("{0}{1}{2}", ".", MyNode.InnerText, ".%");
                    // Clauses are joined the same way as in ReadAncestorHierarchy: Or for each but
                    // the last, And for the last.
                    if (count == Nodes.Count)
                        omError = OMDataManager.DataProvider.AddClause("GROUPPATH", OMFieldDataType.String, OMOperator.Like, SB.ToString(), OMConjunction.And);
                    else
                        omError = OMDataManager.DataProvider.AddClause("GROUPPATH", OMFieldDataType.String, OMOperator.Like, SB.ToString(), OMConjunction.Or);

                    if (omError != null)
                        return omError;
                    count++;
                }

                omError = OMDataManager.DataProvider.ReadAllRecord("PATH", "ALOM_GROUPHIERARCHY", ColumnString, ref QueryResultXML);
                if (omError == null)
                {
                    // Example: paths ".3." and ".3.7.9." give "3,7,9".
                    this.GetIDListFromPaths(QueryResultXML, ref DescendentIDList);

                    return omError;
                }
                return omError;

            }
            catch (Exception exception)
            {
                tempStrBuilder = new StringBuilder();
                tempStrBuilder.AppendFormat("MethodName: public OMError ReadDescendents(ulong GroupID,ref string GroupDescendentIDList): GroupIDListXML = {0}", GroupIDListXML);
                tempError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "ReadDescendents for GroupHierarchy Failed", OMErrorObjectType.SPECIALIZED_CLASS, "GroupHierarchy", OMErrorType.SystemError, exception, tempStrBuilder.ToString());
                ExceptionTracing.LogError(TenantName, tempError);
                return tempError;
            }
            finally
            {
                if (blDataProvider)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// To read first level group
        /// </summary>
        /// <param name="FirstLevelGroupIDList"></param>
        /// <returns></returns>
        public OMError ReadFirstLevelGroup(ref string FirstLevelGroupIDList)
        {
            // Lists the groups that have no ancestor path, as a comma-separated string, or null
            // when there are none.
            OMError omError = null;
            StringBuilder tempStrBuilder = null;
            QueryProcessor QueryProcessorObj = null;
            string QueryResultXML = null;
            bool blDataProvider = false;
            System.Text.StringBuilder QueryText = null;
            XmlDocument doc = null;

            QueryText = new System.Text.StringBuilder();
            try
            {
                if (this.OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blDataProvider = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    tempStrBuilder = new StringBuilder();
                    tempStrBuilder.AppendFormat("Entered ReadFirstLevelGroup Method of Group Hierarchy : ");
                    ExceptionTracing.TraceLog(tempStrBuilder.ToString(), "GROUPHIERARCHY", this.TenantName, DateTime.Now);
                }
                // Counts rows per GROUPID and keeps groups with exactly one row. AddMembership
                // stores ".G." for each group and each parent adds more paths, so a count of one
                // marks a group with no stored ancestor path.
                QueryText.AppendFormat("{0}", "SELECT GROUPID, COUNT (GROUPID)AS MYCOUNT FROM ALOM_GROUPHIERARCHY GROUP BY GROUPID HAVING COUNT (GROUPID) = 1");
                // The raw SQL goes straight to ExecuteQuery without AddClause filters; an error is
                // returned with FirstLevelGroupIDList unchanged.
                omError = OMDataManager.DataProvider.ExecuteQuery(QueryText.ToString(), "ALOM_GROUPHIERARCHY", ref QueryResultXML);
                if (omError != null) 
                    return omError; 
                
                doc = new XmlDocument();
                doc.LoadXml(QueryResultXML);
                // Result rows are read under ALOM_GROUPHIERARCHYCOLLECTION/ALOM_GROUPHIERARCHY,
                // the names formed from the table argument.
                XmlNodeList Nodes = doc.SelectNodes("/ALOM_GROUPHIERARCHYCOLLECTION/ALOM_GROUPHIERARCHY");
                FirstLevelGroupIDList = null;
                foreach (XmlNode Node in Nodes)
                {
                    string GroupID = Node.SelectSingleNode("GROUPID").InnerText;
                    FirstLevelGroupIDList = FirstLevelGroupIDList + GroupID + ",";
                }
                // The trailing comma is removed; with no rows the list stays null. Example: groups
                // 1 and 4 give "1,4".
                if (FirstLevelGroupIDList != null)
                    FirstLevelGroupIDList = FirstLevelGroupIDList.Remove(FirstLevelGroupIDList.Length - 1);
            }
            catch (Exception exception)
            {
                tempStrBuilder = new StringBuilder();
                tempStrBuilder.AppendFormat("MethodName: public OMError ReadFirstLevelGroup");
                omError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "ReadAncestors for GroupHierarchy Failed", OMErrorObjectType.SPECIALIZED_CLASS, "GroupHierarchy", OMErrorType.SystemError, exception, tempStrBuilder.ToString());
                ExceptionTracing.LogError(TenantName, omError);
                return omError;
            }
            finally
            {
                if (blDataProvider)
                    OMDataManager.DataProvider.Close();
            }
            // Null on success; the catch block returns a logged OMError instead.
            return null;
        }

        /// <summary>
        ///Read Group For User(s)
        /// </summary>
        /// <param name="string UserID"></param>
        /// <param name="Return"></param>
        public OMError ReadHierarchyGroupForUser(string UserID, ref string GroupXML)
        {
            // Finds the groups a user belongs to through ALOM_ASSEMBLY, then widens them with all
            // their ancestors, and returns the result as
            // <GROUPCOLLECTION><GROUP><GROUPID>..</GROUPID></GROUP>...</GROUPCOLLECTION>.
            OMError omError = null;
            OMError tempError = null;
            bool blDataProvider = false;
            XmlDocument ColumnsXML = null;
            string RowXML = null;
            string RelTypeXML = null;

            // RelationID stays "0" unless the lookup below finds exactly one relationship type
            // named GROUP_MEMBERUSER. If the lookup fails, the value also stays "0" and the later
            // query still runs with it.
            string RelationID = "0";
            StringBuilder tempStrBuilder = null;

            XmlElement FieldCollection;
            XmlElement Field;
            XmlElement FieldName;

            string SelectListReadGroup = "GROUP_MEMBERUSER";
            string ColumnStringForRelType = null;


            try
            {
                if (this.OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blDataProvider = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    tempStrBuilder = new StringBuilder();
                    tempStrBuilder.AppendFormat("Entered ReadAncestors Method of Group Hierarchy : Input Parameters : UserID= {0}", UserID);
                    ExceptionTracing.TraceLog(tempStrBuilder.ToString(), "GROUPHIERARCHY", this.TenantName, DateTime.Now);
                }
                //Build the Columns XML for specifying the column names
                ColumnsXML = new XmlDocument();
                //FieldCollection element
                FieldCollection = ColumnsXML.CreateElement("FIELDCOLLECTION");
                Field = ColumnsXML.CreateElement("FIELD");
                FieldName = ColumnsXML.CreateElement("FIELDNAME");
                FieldName.InnerText = "RELATIONSHIPTYPEID";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                ColumnStringForRelType = FieldCollection.OuterXml;

                // Selects RELATIONSHIPTYPEID from ALOM_RELATIONSHIPTYPES for the name held in
                // SelectListReadGroup.
                omError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.String, OMOperator.Equal, SelectListReadGroup.ToString(), OMConjunction.And);
                if (omError == null)
                {
                    omError = OMDataManager.DataProvider.ReadAllRecord("RELATIONTYPE", "ALOM_RELATIONSHIPTYPES", ColumnStringForRelType, ref RelTypeXML);
                    if (omError == null)
                    {
                        ColumnsXML = null;
                        ColumnsXML = new XmlDocument();
                        System.Text.StringBuilder SBuff = new StringBuilder();
                        ColumnsXML.LoadXml(RelTypeXML);
                        XmlNodeList lvRelNodes = ColumnsXML.SelectNodes("/RELATIONTYPECOLLECTION/RELATIONTYPE");

                        // With zero or several matching types, RelationID is left at "0".
                        if (lvRelNodes.Count == 1)
                        {
                            foreach (XmlNode lvNodeRel in lvRelNodes)
                            {
                                RelationID = lvNodeRel.SelectSingleNode("RELATIONSHIPTYPEID").InnerText.ToString();
                            }
                        }
                    }

                }


                //Build the Columns XML for specifying the column names
                ColumnsXML = null;
                FieldCollection = null;
                Field = null;
                FieldName = null;
                ColumnStringForRelType = null;
                ColumnsXML = new XmlDocument();
                //FieldCollection element
                FieldCollection = ColumnsXML.CreateElement("FIELDCOLLECTION");
                Field = ColumnsXML.CreateElement("FIELD");
                FieldName = ColumnsXML.CreateElement("FIELDNAME");
                FieldName.InnerText = "CONTAINERID";
                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
                ColumnStringForRelType = FieldCollection.OuterXml;



                // The first clause uses OMConjunction.None and the second uses And; the read
                // returns CONTAINERID from each ALOM_ASSEMBLY row whose CONTAINSID is the user and
                // whose RELATIONSHIPTYPEID is RelationID.
                omError = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.Integer, OMOperator.Equal, UserID.ToString(), OMConjunction.None);
                if (omError == null)
                {

                    omError = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.Integer, OMOperator.Equal, RelationID.ToString(), OMConjunction.And);
                    if (omError == null)
                    {
                        omError = OMDataManager.DataProvider.ReadAllRecord("GROUP", "ALOM_ASSEMBLY", ColumnStringForRelType, ref RowXML);
                        if (omError == null)
                        {
                            string DominantGroupIDList = null;

                            ColumnsXML = null;
                            ColumnsXML = new XmlDocument();
                            System.Text.StringBuilder SBuff = new StringBuilder();
                           

                            // With no rows, GroupXML becomes an empty <GROUPCOLLECTION/>. That
                            // document has no GROUP nodes, so the method returns null.
                            if (string.IsNullOrEmpty(RowXML))
                            {
                                GroupXML = RowXML = "<GROUPCOLLECTION/>";
                            }

                            ColumnsXML.LoadXml(RowXML);
                            XmlNodeList lvNodes = ColumnsXML.SelectNodes("/GROUPCOLLECTION/GROUP");

                            // Only when there is at least one group is GroupXML rebuilt; a
                            // non-empty result without GROUP elements leaves GroupXML as it was
                            // passed in.
                            if (lvNodes.Count > 0)
                            {
                                // The CONTAINERIDs are wrapped as
                                // <GROUPIDLIST><GROUPID>..</GROUPID></GROUPIDLIST>, the input form
                                // that ReadAncestorHierarchy parses.
                                SBuff.AppendFormat("{0}", "<GROUPIDLIST>");
                                foreach (XmlNode lvNode in lvNodes)
                                {
                                    SBuff.AppendFormat("{0}{1}{2}", "<GROUPID>", lvNode.SelectSingleNode("CONTAINERID").InnerText.ToString(), "</GROUPID>");
                                }


                                SBuff.AppendFormat("{0}", "</GROUPIDLIST>");

                                // This nested call finds OMDataManager already set, so it reuses
                                // it and does not close the provider. Its result lists the user's
                                // groups along with all their ancestors.
                                omError = this.ReadAncestorHierarchy(SBuff.ToString(), ref DominantGroupIDList);
                                if (omError != null)
                                {
                                    return omError;
                                }

                                string[] TempArray;

                                // The comma list is split back into IDs. Example: "4,1,2" yields
                                // three GROUP elements with GROUPID 4, 1 and 2, in that order.
                                TempArray = DominantGroupIDList.Split(Convert.ToChar(','));

                                SBuff = null;
                                SBuff = new StringBuilder();

                                //StartElement of Group Collection
                                SBuff.AppendFormat("{0}", "<GROUPCOLLECTION>");

                                for (int lvCounter = 0; lvCounter < TempArray.Length; lvCounter++)
                                {
                                    SBuff.AppendFormat("{0}{1}{2}", "<GROUP><GROUPID>", TempArray.GetValue(lvCounter).ToString(), "</GROUPID></GROUP>");
                                }

                                SBuff.AppendFormat("{0}", "</GROUPCOLLECTION>");

                                // GroupXML is replaced only here or in the empty case above.
                                GroupXML = SBuff.ToString();
                            }
                            return omError;
                        }
                        else
                            return omError;
                    }
                    else
                        return omError;
                }
                else
                    return omError;
            }
            catch (Exception exception)
            {
                // Exceptions are logged and returned as a SystemError OMError, tagged with the
                // UserID.
                tempStrBuilder = new StringBuilder();
                tempStrBuilder.AppendFormat("MethodName: public OMError ReadAncestors(ulong GroupID,ref string GroupAncestorIDList): UserID = {0}", UserID);
                tempError = new OMError(OMErrorCodes.NAMEDHIERARCHYSTATUS_DELETION_FAILED, "ReadAncestors for GroupHierarchy Failed", OMErrorObjectType.SPECIALIZED_CLASS, "GroupHierarchy", OMErrorType.SystemError, exception, tempStrBuilder.ToString());
                ExceptionTracing.LogError(TenantName, tempError);
                return tempError;
            }
            finally
            {
                // Closes the provider only if this call created the DataManager.
                if (blDataProvider)
                {
                    OMDataManager.DataProvider.Close();
                }
            }


        }
    }
}
