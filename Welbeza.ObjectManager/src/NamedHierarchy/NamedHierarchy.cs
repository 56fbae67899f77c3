/*
 * Keeps a tree of rows in ALOM_NAMEDHIERARCHY: top-level rows have PARENTID 0, and each row holds
 * a PATH of ancestor IDs joined by dots, such as 25.27.28, plus a child count, an order and flags.
 * Create turns input XML into rows after working out every PATH and count, the read methods fetch
 * subtrees with PATH LIKE 'path.%', Delete removes a node with its subtree and lowers the parent's
 * count, and Update rewrites rows. Public methods open a data manager only when none is set, and
 * then close it themselves. Filters are added with AddClause right before the call they govern,
 * which takes no filter argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Welbeza.DataAccessLayer;
using System.Transactions;

namespace Welbeza.ObjectManager.NamedHierarchy
{
    /// <summary>
    /// Declares no fields of its own: every method reads and writes the inherited OMDataManager and
    /// TenantName. A method that finds OMDataManager null assigns a new manager to it, so later
    /// calls on the same instance find that manager already set and treat it as one they do not
    /// own.
    /// </summary>
    class NamedHierarchy : ObjectManagerBase
    {
        public NamedHierarchy()
            : base()
        { }
        public NamedHierarchy(UInt64 UserID, String CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        { }

        /// <summary>
        /// When the base stores this manager as OMDataManager, the methods find it non-null, so
        /// they skip their own Commit, RollBack and Close and leave those to whoever created the
        /// manager. Several calls can then share one connection.
        /// </summary>
        public NamedHierarchy(DataManager DataManagerObj)
            : base(DataManagerObj)
        { }

        public NamedHierarchy(UInt64 UserID, String CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        { }

        #region Private Methods

        #region AppendPathNodes
        ///<summary>
        /// Appends Path Nodes
        ///</summary>
        ///<param name="InputXMLDocument">NamedHierarchy XML document</param>
        ///<param name="RootNode">RootNode of NamedHierarchy XML</param>
        ///<param name="NodeList">All The Children Nodes of a Node</param>
        ///<param name="Path">The Path of the parent node, separated with dots</param>

        private OMError AppendPathNodes(XmlDocument InputXMLDocument, XmlElement RootNode, ref XmlNodeList NodeList, StringBuilder Path)
        {
            XmlNodeList NextnodeList = null;
            XmlElement newnode;
            string strid = null;
            StringBuilder tracebuilder = null;

            // When TraceEnabled is false the builder is never created; the exit block further down
            // creates it or clears it, depending on whether the entry block ran.
            if (OMDataManager.TraceEnabled)
            {
                tracebuilder = new StringBuilder();
                tracebuilder.AppendFormat("Entered AppendPathNodes Private Method of Named Hierarchy");
                Diagnostic.ExceptionTracing.TraceLog(tracebuilder.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
            }
            // Depth-first walk: each node in NodeList gets a PATH child made of the parent's path,
            // a dot and its own NAMEDHIERARCHYID, and then its children are handled the same way.
            // Starting from the root path 25, child 27 gets 25.27 and grandchild 28 gets 25.27.28.
            // An empty list ends a branch, because the Count check skips the loop.
            if (NodeList.Count > 0)
            {
                StringBuilder NewPath;
                foreach (XmlNode node in NodeList)
                {
                    // A new PATH element is created for every node, because one XmlElement can
                    // only sit at one place in the tree.
                    newnode = InputXMLDocument.CreateElement("PATH");
                    strid = node.SelectSingleNode("NAMEDHIERARCHYID").InnerText;
                    // A new builder for each sibling keeps every path built from the parent path
                    // alone. Reusing one builder would chain the sibling IDs onto each other.
                    NewPath = new StringBuilder();
                    NewPath.AppendFormat("{0}.{1}", Path, strid);
                    (newnode).InnerText = NewPath.ToString();
                    node.AppendChild(newnode);
                    // The // axis searches the whole document, not just the part below node, so a
                    // child is found wherever it is nested as long as its PARENTID text matches
                    // strid. The ID is spliced into the XPath unquoted, so the comparison is
                    // numeric.
                    NextnodeList = RootNode.SelectNodes("//NAMEDHIERARCHYVALUE[PARENTID=" + strid + "]");
                    // The recursion depth equals the depth of the tree. The result is not checked,
                    // since this method never reports an error.
                    AppendPathNodes(InputXMLDocument, RootNode, ref NextnodeList, NewPath);
                }
            }
            if (OMDataManager.TraceEnabled)
            {
                if (tracebuilder == null)
                {
                    tracebuilder = new StringBuilder();
                }
                else
                {
                    tracebuilder.Remove(0, tracebuilder.Length);
                }
                tracebuilder.AppendFormat("Exiting AppendPathNodes Method of Named Hierarchy");
                Diagnostic.ExceptionTracing.TraceLog(tracebuilder.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
            }
            // Always returns null, and Create does not look at the result.
            return null;
        }
        #endregion

        #region ModifyNamedHierarchy
        ///<summary>
        /// Modifies The NamedHierarchy in the DataBase
        ///</summary>
        ///<param name="NamedHierarchyNode">The Named Hierarchy node which has to be modified</param>

        private OMError ModifyNamedHierarchy(XmlNode NamedHierarchyNode)
        {
            OMError OMErrorObj = null;
            OMError returnError = null;

            XmlNode tempNode = null;
            XmlNode ParentNode = null;
            XmlNode IsBuiltIn = null;
            StringBuilder strbld = null;
            String ReadResult = null;
            XmlDocument ReadResultDOM = null;
            String ExistingbuiltIn = null;
            String NewbuiltIn = null;
            Boolean IsbuiltInChanged = false;
            StringBuilder NodePath;
            
            if (OMDataManager.TraceEnabled)
            {
                strbld = new StringBuilder();
                strbld.AppendFormat("Entered ModifyNamedHierarchy Private Method of Named Hierarchy : Input Parameters : NamedHierarchyNode = {0}", NamedHierarchyNode.OuterXml);
                Diagnostic.ExceptionTracing.TraceLog(strbld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
            }
            // PARENTID and NAMEDHIERARCHYID are dereferenced without null checks, so the node must
            // carry both. The ID text feeds both clauses below.
            tempNode = NamedHierarchyNode.SelectSingleNode("NAMEDHIERARCHYID");
            ParentNode = NamedHierarchyNode.SelectSingleNode("PARENTID");
            IsBuiltIn = NamedHierarchyNode.SelectSingleNode("ISBUILTIN");
            // Only a top-level row (PARENTID 0) that arrives with an ISBUILTIN element can change
            // the flag for its whole hierarchy. Value rows skip the comparison, and
            // IsbuiltInChanged stays false for them.
            if ((ParentNode.InnerText == "0") && (IsBuiltIn != null) && (ParentNode.InnerText != ""))
            {
                // The stored row is read first, so that its current ISBUILTIN can be compared with
                // the incoming one before the update overwrites it.
                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, tempNode.InnerText, OMConjunction.AND)) == null)
                {
                    if ((OMErrorObj = OMDataManager.DataProvider.ReadRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", "", ref ReadResult)) != null)
                    {
                        return OMErrorObj;
                    }
                }
                // A failed AddClause skips the read but leaves OMErrorObj set, so this check
                // returns that error. A failed read has already been returned inside the branch.
                if (OMErrorObj != null)
                    return OMErrorObj;
                // A missing or empty stored row leaves the flag unchanged, so no propagation
                // happens. The comparison is on text, so 0 against 00 counts as a change.
                if (ReadResult != null && ReadResult != "")
                {
                    ReadResultDOM = new XmlDocument();
                    ReadResultDOM.LoadXml(ReadResult);
                    ExistingbuiltIn = ReadResultDOM.SelectSingleNode("NAMEDHIERARCHYVALUE/ISBUILTIN").InnerText;
                    NewbuiltIn = IsBuiltIn.InnerText;
                    if (ExistingbuiltIn != NewbuiltIn)
                    {
                        // Need to apply builtIn to all children
                        IsbuiltInChanged = true;
                    }
                }
            }
           
            // NAMEDHIERARCHYID is removed before UpdateRecord, so the XML sent holds only the
            // columns to set, while the ID travels in the clause. This edits the caller's node in
            // place: after the call, the node passed in no longer has that element.
            if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, tempNode.InnerText, OMConjunction.AND)) == null)
            {
                NamedHierarchyNode.RemoveChild(NamedHierarchyNode.SelectSingleNode("NAMEDHIERARCHYID"));
                if ((OMErrorObj = OMDataManager.DataProvider.UpdateRecord("ALOM_NAMEDHIERARCHY", NamedHierarchyNode.OuterXml)) != null)
                {
                    return OMErrorObj;
                }
            }

           
            // Catches an AddClause failure, which skipped the update.
            if (OMErrorObj != null)
                return OMErrorObj;

            // Propagation finds the subtree by PATH. Create gives a root the PATH of its own ID,
            // so for ID 25 the statement hits PATH 25 and every PATH that starts with 25., such as
            // 25.27.28, but not 250. Single quotes in the ID are doubled so the text stays inside
            // the SQL literal. Convert.ToUInt32 needs a numeric ISBUILTIN such as 1; text such as
            // TRUE throws FormatException, which reaches the caller's catch.
            if (IsbuiltInChanged == true)
            {
                NodePath = new StringBuilder();
                NodePath.Remove(0, NodePath.Length);
                NodePath.AppendFormat("Update ALOM_NAMEDHIERARCHY set ISBUILTIN = {0} where (PATH = '{1}' OR PATH LIKE '{1}.%')", Convert.ToUInt32(NewbuiltIn), tempNode.InnerText.Replace("'", "''"));
                if ((OMErrorObj = OMDataManager.DataProvider.Execute(NodePath.ToString())) != null)
                {
                    // The provider's error is wrapped with code INSERT, keeping its type,
                    // exception and XML.
                    returnError = new OMError(OMErrorCodes.INSERT, "Modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return returnError;
                }
            }
            if (OMDataManager.TraceEnabled)
            {
                if (strbld == null)
                {
                    strbld = new StringBuilder();
                }
                else
                {
                    strbld.Remove(0, strbld.Length);
                }
                strbld.AppendFormat("Entered ModifyNamedHierarchy Private Method of Named Hierarchy");
                Diagnostic.ExceptionTracing.TraceLog(strbld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
            }
            // Returns null on success, including when nothing needed propagating.
            return null;
        }
        #endregion

        #region GenerateFieldCollectionXML
        ///<summary>
        /// Generates the field collection XML which has to be passed when a read is issued to the data base
        ///</summary>
        ///<param name="FieldNames">FieldNames</param>
        ///<param name="FieldCollectionXML">FieldCollectionXML</param>  

        private OMError GenerateFieldCollectionXML(string FieldNames, ref string FieldCollectionXML)
        {
            XmlElement FieldCollection = null, Field = null, FieldName = null;
            XmlDocument FieldCollectionDOM = null;
            string[] FieldArray = null;
            StringBuilder strbld = null;

            if (OMDataManager.TraceEnabled)
            {
                strbld = new StringBuilder();
                strbld.AppendFormat("Entered GenerateFieldCollectionXML Private Method of Named Hierarchy : Input Parameters : FieldNames = {0}", FieldNames);
                Diagnostic.ExceptionTracing.TraceLog(strbld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
            }
            // Turns a semicolon-separated list of column names into the field-collection XML that
            // the read calls take as their column list. An empty string passed there instead of
            // this XML, as some reads do, means no column list is given.
            FieldCollectionDOM = new XmlDocument();

            // Split keeps empty entries: an empty FieldNames gives one FIELD with an empty
            // FIELDNAME, and a trailing semicolon adds an empty one at the end.
            FieldArray = FieldNames.Split(';');

            // The element is never appended to FieldCollectionDOM. OuterXml still serialises it,
            // so the document only serves to create elements.
            FieldCollection = FieldCollectionDOM.CreateElement("FIELDCOLLECTION");

            for (int i = 0; i < FieldArray.Length; i++)
            {
                Field = FieldCollectionDOM.CreateElement("FIELD");
                FieldName = FieldCollectionDOM.CreateElement("FIELDNAME");
                // Order is kept: PATH;NOOFCHILDREN gives a FIELDCOLLECTION with two FIELD children
                // whose FIELDNAME texts are PATH and NOOFCHILDREN, in that order.
                FieldName.InnerText = FieldArray.GetValue(i).ToString();

                Field.AppendChild(FieldName);
                FieldCollection.AppendChild(Field);
            }

            // The result is written to the ref parameter. The FieldCollectionXML value passed in
            // is ignored.
            FieldCollectionXML = FieldCollection.OuterXml;
            if (OMDataManager.TraceEnabled)
            {
                if (strbld == null)
                {
                    strbld = new StringBuilder();
                }
                else
                {
                    strbld.Remove(0, strbld.Length);
                }
                strbld.AppendFormat("Exiting GenerateFieldCollectionXML Private Method of Named Hierarchy : Output Parameters : FieldCollectionXML = {0}", FieldCollectionXML);
                Diagnostic.ExceptionTracing.TraceLog(strbld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
            }
            // Always returns null. Callers ignore the result and use only the ref string.
            return null;
        }
        #endregion

        #region UpdateInstances
        ///<summary>
        /// Updates the NamedHierarchy Values wherever it has been instantiated
        ///</summary>
        ///<param name="ModifiedNamedHierarchyRoot">The dom of the modified Named Hierarchy</param>
        ///<param name="CurrentNamedHierarchyRoot">The dom of the Current Named Hierarchy</param>

        private OMError UpdateInstances(XmlElement ModifiedNamedHierarchyRoot, XmlElement CurrentNamedHierarchyRoot)
        {
            // Rows under CurrentNamedHierarchyRoot are the stored values, read by Update before
            // anything is changed. ModifiedNamedHierarchyRoot is the incoming XML. For each stored
            // row whose NAME differs from the incoming one, the method finds the schema fields
            // associated with that value or one of its ancestors, and passes both names to the
            // provider's Replace for those fields' tables.
            OMError OMErrorObj = null;
            OMError returnError = null;

            XmlNodeList NamedHierarchyList;
            String ID ;
            XmlNode ModifiedNamedHierarchy ;
            StringBuilder StrBld;
            String ModiFiedName = null;
            String CurrentName = null;
            String ReadAllSelectResult = null;
            XmlDocument xmlDoc;
            XmlElement RootEl;
            XmlNodeList xmlNodelist;
            String ReadResult = null;
            XmlDocument ReadResultDOM = null;
            StringBuilder SchemaIDSB;
            String Table = null;
            String Field = null;
            String FieldUIType = null;
            XmlNodeList FieldNodeList;
            StringBuilder MultiSelectTables;
            StringBuilder ListBoxTables;
            StringBuilder OldName = null,NewName = null;
            StringBuilder strbld = null;
            if (OMDataManager.TraceEnabled)
            {
                strbld = new StringBuilder();
                // The two XmlElement arguments are formatted through ToString, so the trace shows
                // their type name, not their XML.
                strbld.AppendFormat("Entered UpdateInstances Private Method of Named Hierarchy : Input Parameters : ModifiedNamedHierarchyRoot = {0} : CurrentNamedHierarchyRoot = {1}", ModifiedNamedHierarchyRoot, CurrentNamedHierarchyRoot);
                Diagnostic.ExceptionTracing.TraceLog(strbld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
            }

            // These builders are created once and cleared inside the loop, so each renamed value
            // starts from empty text.
            MultiSelectTables = new StringBuilder();
            ListBoxTables = new StringBuilder();
            NamedHierarchyList = CurrentNamedHierarchyRoot.SelectNodes("//NAMEDHIERARCHY");
            ID = "";
            ModifiedNamedHierarchy= null;
            StrBld = new StringBuilder();
            OldName = new StringBuilder();
            NewName = new StringBuilder();
            foreach (XmlNode Node in NamedHierarchyList)
            {
                // The ID goes into the next XPath as quoted text, so it must match the incoming
                // NAMEDHIERARCHYID text exactly, including any leading zeros.
                ID = Node.SelectSingleNode("NAMEDHIERARCHYID").InnerText;

                // The .// search looks below the incoming root at any depth. A stored row with no
                // incoming match leaves ModifiedNamedHierarchy null, the next line then throws
                // NullReferenceException, and Update's catch turns that into an error.
                ModifiedNamedHierarchy = ModifiedNamedHierarchyRoot.SelectSingleNode(".//NAMEDHIERARCHYVALUE[NAMEDHIERARCHYID ='" + ID + "']");

                ModiFiedName = ModifiedNamedHierarchy.SelectSingleNode("NAME").InnerText;
                CurrentName = Node.SelectSingleNode("NAME").InnerText;
                // Equals is ordinal and case-sensitive, so changing Red to red counts as a rename.
                // Values whose names are unchanged cause no database work.
                if (!ModiFiedName.Equals(CurrentName))
                {
                    // Create a Clause for Select
                    StrBld.Remove(0, StrBld.Length);
                    // The stored PATH lists the value and all its ancestors, so swapping dots for
                    // commas gives an IN list. PATH 25.27.28 becomes (25,27,28), which finds
                    // associations made at the value itself or at any level above it.
                    StrBld.Append("(");
                    StrBld.Append(Node.SelectSingleNode("PATH").InnerText);
                    StrBld.Replace('.', ',');
                    StrBld.Append(")");
                    if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.IN, StrBld.ToString(), OMConjunction.AND)) == null)
                    {
                        // Read From Association Table
                        if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("ASSOFIELDNAMEDHIERARCHY", "ALOM_ASSOFIELDNAMEDHIERARCHY", "", ref ReadAllSelectResult)) != null)
                        {
                            // A failed read is wrapped with code UPDATE. A failed AddClause skips
                            // the read and is returned unwrapped by the check that follows.
                            returnError = new OMError(OMErrorCodes.UPDATE, "Association Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                            return returnError;
                        }
                    }

                    if (OMErrorObj != null)
                        return OMErrorObj;
                    // A null result means no field is associated along this path, so the value is
                    // skipped.
                    if (ReadAllSelectResult != null)
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(ReadAllSelectResult);

                        RootEl = xmlDoc.DocumentElement;
                        // Every SCHEMAID element in the association result is collected; //
                        // searches the whole document.
                        xmlNodelist = RootEl.SelectNodes("//SCHEMAID");

                        if (xmlNodelist.Count > 0)
                        {
                            // Read from proper schema table
                            SchemaIDSB = new StringBuilder();
                            String Seperator = null;

                            // Create a cluase to read all schemas which have the aforesaid fields

                            SchemaIDSB.Append("(");

                            // Seperator is null for the first ID, which formats as nothing, and a
                            // comma after that: IDs 4 and 9 give (4,9). Repeated IDs stay in the
                            // list, which an IN test accepts.
                            foreach (XmlNode schemaIDNode in xmlNodelist)
                            {
                                SchemaIDSB.AppendFormat("{0}{1}", Seperator, schemaIDNode.InnerText);
                                if (Seperator == null)
                                {
                                    Seperator = ",";
                                }
                            }
                            SchemaIDSB.Append(")");

                            //Read From Schema Table
                            if ((OMErrorObj = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.INT, OMOperator.IN, SchemaIDSB.ToString(), OMConjunction.AND)) == null)
                            {
                                // Reads the FIELD rows of those schemas. Each row must carry
                                // TABLENAME, FIELDNAME and FIELDUITYPE, because all three are
                                // dereferenced without checks.
                                if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", "", ref ReadResult)) != null)
                                {
                                    returnError = new OMError(OMErrorCodes.UPDATE, "Read on ALOM_SHEMA Table Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return returnError;
                                }
                            }
                            if (OMErrorObj != null)
                                return OMErrorObj;
                            if (ReadResult != null)
                            {
                                ReadResultDOM = new XmlDocument();
                                ReadResultDOM.LoadXml(ReadResult);

                                FieldNodeList = ReadResultDOM.DocumentElement.SelectNodes("FIELD");

                                // Both builders are emptied for each renamed value, so tables
                                // found for an earlier value are not sent again.
                                MultiSelectTables.Remove(0, MultiSelectTables.Length);
                                ListBoxTables.Remove(0, ListBoxTables.Length);
                                foreach (XmlNode FieldNode in FieldNodeList)
                                {
                                    // form Table clause
                                    Table =   FieldNode.SelectSingleNode("TABLENAME").InnerText;
                                    Field = FieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                    FieldUIType  = FieldNode.SelectSingleNode("FIELDUITYPE").InnerText;

                                    // ToUpper makes the UI type test case-insensitive. Fields of
                                    // any other UI type are left out of both collections.
                                    if (FieldUIType.ToUpper() == "MULTISELECT")
                                    {
                                        // The opening TABLECOLLECTION tag is written only while
                                        // the builder is empty, that is, for the first matching
                                        // field. The closing tag is added after the loop.
                                        if (string.IsNullOrEmpty(MultiSelectTables.ToString()))
                                        {
                                            MultiSelectTables.Append("<TABLECOLLECTION>");
                                        }

                                        // Each field adds a TABLE element with the table name in
                                        // its Name attribute and the field name as FIELD text. The
                                        // long runs of spaces are only whitespace between
                                        // elements.
                                        MultiSelectTables.AppendFormat("<TABLE Name='{0}'>\r\n                                                                                                            <FIELD>{1}</FIELD>\r\n                                                                                                     </TABLE>", Table, Field);
                                    }
                                    if (FieldUIType.ToUpper() == "LISTBOX")
                                    {
                                        if (string.IsNullOrEmpty(ListBoxTables.ToString()))
                                        {
                                            ListBoxTables.Append("<TABLECOLLECTION>");
                                        }

                                        ListBoxTables.AppendFormat("<TABLE Name='{0}'>\r\n                                                                                                            <FIELD>{1}</FIELD>\r\n                                                                                                     </TABLE>", Table, Field);
                                    }
                                }
                                         
                                // For multi-select fields both names are wrapped as $AL$name$AL$
                                // before Replace, so Red is passed as $AL$Red$AL$. The builder
                                // named NewName holds CurrentName, the stored name, and OldName
                                // holds ModiFiedName, the incoming one. They are passed to Replace
                                // in that order.
                                if (!string.IsNullOrEmpty( MultiSelectTables.ToString()))
                                {
                                    MultiSelectTables.Append("</TABLECOLLECTION>");
                                    OldName.Remove(0, OldName.Length);
                                    NewName.Remove(0, NewName.Length);
                                    OldName.AppendFormat("$AL${0}$AL$", ModiFiedName);
                                    NewName.AppendFormat("$AL${0}$AL$", CurrentName);

                                    // replace the data in the table
                                    if ((OMErrorObj = OMDataManager.DataProvider.Replace(NewName.ToString(), OldName.ToString(), MultiSelectTables.ToString())) != null)
                                    {
                                        returnError = new OMError(OMErrorCodes.UPDATE, "Failed to modify the Entity/Facet Instances", OMErrorObjectType.CLASS, "NAMEDHIERARCHY", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                        return returnError;
                                    }
                                }
                                // List-box fields pass the bare names: the stored name first, then
                                // the incoming name, with the same table-collection text.
                                if (!string.IsNullOrEmpty(ListBoxTables.ToString()))
                                {
                                    ListBoxTables.Append("</TABLECOLLECTION>");
                                    // replace the data in the table
                                    if ((OMErrorObj = OMDataManager.DataProvider.Replace( CurrentName, ModiFiedName, ListBoxTables.ToString())) != null)
                                    {
                                        returnError = new OMError(OMErrorCodes.UPDATE, "Failed to modify the Entity/Facet Instances", OMErrorObjectType.CLASS, "NAMEDHIERARCHY", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                        return returnError;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (OMDataManager.TraceEnabled)
            {
                if (strbld == null)
                {
                    strbld = new StringBuilder();
                }
                else
                {
                    strbld.Remove(0, strbld.Length);
                }
                strbld.AppendFormat("Exiting UpdateInstances Private Method of Named Hierarchy");
                Diagnostic.ExceptionTracing.TraceLog(strbld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
            }
            // Returns null when every renamed value was handled, or when nothing was renamed.
            return null;
        }
        #endregion

        #region GetFinalParentChild
        /// <summary>
        /// Climbs the pending child-to-parent map: ParentID becomes the mapped parent of ChildID,
        /// and while that parent is itself a key the pair moves up one level. With the map {28:27,
        /// 27:25} and ChildID 28, the result is ChildID 27 and ParentID 25, the topmost pending
        /// node and a parent that is not pending. The map must not contain a cycle, because the
        /// walk has no other stop.
        /// </summary>
        private void GetFinalParentChild(Hashtable ParentChildRelationship, ref string ChildID, ref String ParentID)
        {
            // If ChildID is not a key, both refs are left as the caller set them.
            if (ParentChildRelationship.ContainsKey(ChildID))
            {
                ParentID = ParentChildRelationship[ChildID].ToString();
                if (ParentChildRelationship.ContainsKey(ParentID))
                {
                    ChildID = ParentID;
                    ParentID = ParentChildRelationship[ParentID].ToString();
                    GetFinalParentChild(ParentChildRelationship, ref ChildID, ref ParentID);
                }
            }
        }
        #endregion

        #region CheckWhetherNamedHierarchyAlreadyExsists
        /// <summary>
        /// Sets NamedHierarchyExsists when another top-level row (PARENTID 0, different ID) already
        /// has this NAME. The three clauses are registered before the single read that uses them.
        /// Comparing against other IDs lets a rename keep its own name.
        /// </summary>
        private OMError CheckWhetherNamedHierarchyAlreadyExsists(String NamedHierarchyID, String NamedHierarchyName, ref Boolean NamedHierarchyExsists)
        {
            OMError OMErrorObj;
            String ReadResult = null;

            if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.NOTEQUAL, NamedHierarchyID, OMConjunction.NONE)) == null)
            {
                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAME", OMFieldDataType.STRING, OMOperator.EQUAL, NamedHierarchyName, OMConjunction.NONE)) == null)
                {
                    if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.INT, OMOperator.EQUAL, "0", OMConjunction.AND)) == null)
                    {
                        if ((OMErrorObj = OMDataManager.DataProvider.ReadRecord("NAMEDHIERARCHY", "ALOM_NAMEDHIERARCHY", "", ref ReadResult)) == null)
                        {
                            // A null result means no other top-level row has the name. Any
                            // returned row counts as a clash.
                            if (ReadResult != null)
                            {
                                NamedHierarchyExsists = true;
                            }
                            else
                            {
                                NamedHierarchyExsists = false;
                            }
                        }
                    }
                }
            }

            // After a failed AddClause or read, NamedHierarchyExsists is left as the caller set
            // it, so callers must check the error before the flag.
            if (OMErrorObj != null)
                return OMErrorObj;

            return null;
        }
        #endregion

        #endregion Private Methods

        #region Create
        /// <summary>
        /// Create a new Named Hierarchy. 
        /// </summary>
        /// <param name="NamedHierarchyXML">XML containing the Named Hierarchy which has to be created</param>
        /// <returns>Returns OMError if operation fails, else NULL is returned</returns>
        /// <example>
        /// <code>OMError Error = Create("<?xml version=\"1.0\"?>
        /// <NAMEDHIERARCHY>
        ///		<NAMEDHIERARCHYID>25</NAMEDHIERARCHYID>
        ///		<NAME>Named Hierarchy</NAME>
        ///		<DESCRIPCION>NamedHierarchy Object</DESCRIPCION>
        ///		<PARENTID>0</PARENTID>
        ///		<NOOFCHILDREN>5</NOOFCHILDREN>
        ///		<DEFAULTORDER>1</DEFAULTORDER>
        ///		<ISBUILTIN>0</ISBUILTIN>
        ///		<OBSOLETE>FALSE</OBSOLETE>
        ///         <NAMEDHIERARCHYVALUECOLLECTION>
        ///             <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>26</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value</NAME>
        ///		            <DESCRIPCION>NamedHierarchy Value Object</DESCRIPCION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		          <DEFAULTORDER>1</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///		          <OBSOLETE>FALSE</OBSOLETE>
        ///              </NAMEDHIERARCHYVALUE>
        ///             <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>27</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value1</NAME>
        ///		            <DESCRIPCION>NamedHierarchyValue Object with Named Hierarchy for 25 as parent</DESCRIPCION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>1</NOOFCHILDREN>
        ///		          <DEFAULTORDER>1</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///		          <OBSOLETE>FALSE</OBSOLETE>
        ///                     <NAMEDHIERARCHYVALUECOLLECTION>
        ///                      <NAMEDHIERARCHYVALUE>
        ///                    <NAMEDHIERARCHYID>28</NAMEDHIERARCHYID>
        ///                      <NAME>Named Hierarchy Value Parent</NAME>
        ///		                <DESCRIPCION>NamedHierarchyValue Object with Named Hierarchy for 27 as parent</DESCRIPCION>
        ///		              <PARENTID>27</PARENTID>
        ///		              <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		              <DEFAULTORDER>1</DEFAULTORDER>
        ///		              <ISBUILTIN>0</ISBUILTIN>
        ///                  </NAMEDHIERARCHYVALUE>
        ///                     </NAMEDHIERARCHYVALUECOLLECTION>
        ///                 </NAMEDHIERARCHYVALUE>
        ///             <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>29</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value1</NAME>
        ///		            <DESCRIPCION>NamedHierarchyValue Object with Named Hierarchy for 25 as parent</DESCRIPCION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		          <DEFAULTORDER>2</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///                  </NAMEDHIERARCHYVALUE>
        ///            <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>30</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value1</NAME>
        ///		            <DESCRIPCION>NamedHierarchyValue Object with Named Hierarchy for 25 as parent</DESCRIPCION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		          <DEFAULTORDER>3</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///              </NAMEDHIERARCHYVALUE>
        ///        <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>31</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value1</NAME>
        ///		            <DESCRIPCION>NamedHierarchyValue Object with Named Hierarchy for 25 as parent</DESCRIPCION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		          <DEFAULTORDER>4</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///          </NAMEDHIERARCHYVALUE>"
        /// </NAMEDHIERARCHYVALUECOLLECTION>
        /// </NAMEDHIERARCHY>
        ///");
        ///
        ///if (Error != null)
        ///      return;
        ///</code>
        /// </example>
        public OMError Create(String NamedHierarchyXML)
        {
            // Builds the rows of a hierarchy from one XML tree in stages: give a PATH to every
            // node chained to the root, resolve the other nodes against the input and the
            // database, insert the rows, then write the final child counts. PathNumberOfChildHT is
            // the ledger keyed by ID string, holding each known node's path and child count.
            // ParentChildrelationship holds the nodes still waiting for a path, child to parent.
            OMError objError = null;
            OMError returnError = null;

            bool bCreatedConn = false;
            XmlDocument InputXMLDocument = null;
            XmlElement RootNode = null;
            XmlNode NamedHierarchyIDNode = null;
            XmlNode IsBuiltInNode = null;
            XmlElement PathNode = null;
            StringBuilder StrBld;
            String NodeID;
            XmlNodeList listNodes = null;
            XmlDocument ReadResultDOM = null;
            XmlElement ReadResultEl = null;
            String NextPath;
            Path_Noofchildren PathNumberChild;
            Hashtable PathNumberOfChildHT = null;
            String ParentID = null;
            String Fields = null;
            String ReadResult = null;
            Hashtable ParentChildrelationship = null;
            StringBuilder Nodepath = null;
            String ChildID = null;
            string operationType =null;
            string ISBuiltIN = null;
            bool nhalreadyexsists =true;

            try
            {
                // Ownership rule shared by the public methods: only when OMDataManager is null
                // does the method create one, set bCreatedConn, commit at the end and close in
                // finally. A manager supplied by the caller is used but neither committed nor
                // closed.
                if (OMDataManager == null)
                    {
                        OMDataManager = new DataManager(TenantName);
                        bCreatedConn = true;
                    }

                if (OMDataManager.TraceEnabled)
                {
                    Nodepath = new StringBuilder();
                    Nodepath.AppendFormat("Entered Create Method of Named Hierarchy : Input Parameters : NamedHierarchyXML = {0}", NamedHierarchyXML);
                    Diagnostic.ExceptionTracing.TraceLog(Nodepath.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                    //We need to traverse thro the Named Hierarchy Value Nodes and update the path Column
                    InputXMLDocument = new XmlDocument();
                    // LoadXml throws on malformed input, and a missing NAMEDHIERARCHYID or
                    // PARENTID throws NullReferenceException. Both reach the catch below and come
                    // back as a creation error.
                    InputXMLDocument.LoadXml(NamedHierarchyXML);
                    RootNode = InputXMLDocument.DocumentElement;
                    NamedHierarchyIDNode = RootNode.SelectSingleNode("NAMEDHIERARCHYID");
                    NodeID = NamedHierarchyIDNode.InnerText;
                    StrBld = new StringBuilder();
                    PathNode = InputXMLDocument.CreateElement("PATH");
                    // GetAttribute returns an empty string when OperationType is absent. Anything
                    // other than exactly NEW is then handled as adding values under a root that
                    // already exists.
                    operationType = RootNode.GetAttribute("OperationType");
                    ParentID = RootNode.SelectSingleNode("PARENTID").InnerText;

                // A root without ISBUILTIN gets the value 0 added to its XML. The value held in
                // ISBuiltIN is later stamped on every value node and written with the final
                // counts.
                IsBuiltInNode = RootNode.SelectSingleNode("ISBUILTIN");
                if (IsBuiltInNode == null)
                {
                    ISBuiltIN = "0";
                    XmlNode newnode = InputXMLDocument.CreateElement("ISBUILTIN");
                    newnode.InnerText = ISBuiltIN;
                    RootNode.AppendChild(newnode);
                }
                else
                {
                    ISBuiltIN = IsBuiltInNode.InnerText;
                }
                     // The document element must describe a top-level hierarchy (PARENTID 0). Any
                     // other root is rejected before anything is written.
                     if (ParentID.Equals("0"))
                      {
                           // The duplicate-name check runs only for NEW. When values are added to
                           // an existing root, its name is already stored and is not checked
                           // again.
                           if (operationType.Equals("NEW"))
                             {
                                 String NamedHierarchyName = RootNode.SelectSingleNode("NAME").InnerText;
                                 if((objError = CheckWhetherNamedHierarchyAlreadyExsists(NodeID, NamedHierarchyName ,ref nhalreadyexsists)) ==null)
                                  {
                                     if (nhalreadyexsists == true)
                                     {
                                         returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy with this name already exsists", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                                         return returnError;
                                     }
                                  }
                                  else
                                  {
                                      returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy creation Failed", OMErrorObjectType.CLASS, "NamedHierarchy", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                                      return returnError;
                                  }
                             }
                            // A root's PATH is its own ID, for example 25. This is the prefix
                            // every descendant path, and every LIKE query in the reads and
                            // deletes, is built on.
                            PathNode.InnerText = NodeID;
                            RootNode.AppendChild(PathNode);

                            // Traverse Thro All the Children
                            listNodes = RootNode.SelectNodes("//NAMEDHIERARCHYVALUE[PARENTID=" + NodeID + "]");
                             
                            StrBld.Append(NodeID);
                          
                            //This will recursively traverse thro all the child Nodes and generate path Colimns
                            AppendPathNodes(InputXMLDocument, RootNode, ref listNodes, StrBld);
                        }
                      else
                       {
                           returnError = new OMError(OMErrorCodes.INSERT, "Root node is not a NamedHierarchy node", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                           return returnError;
                       }

                    // Input IDs must be unique: Hashtable.Add throws ArgumentException on a
                    // repeated key, and the catch reports that as a creation failure.
                    PathNumberOfChildHT = new Hashtable();
                    
                    //This is to calculate and store the number of children that each node has
                    PathNumberChild = new Path_Noofchildren();

                    ReadResultDOM = new XmlDocument();

                    NodeID = RootNode.SelectSingleNode("NAMEDHIERARCHYID").InnerText;

                    // This will excute if the nodes aree being created  
                    if (operationType.Equals("NEW"))
                    {
                       XmlNode NewClonedRoot = RootNode.CloneNode(true);
                       NewClonedRoot.RemoveChild(NewClonedRoot.SelectSingleNode("//NAMEDHIERARCHYVALUECOLLECTION"));
                        
                       PathNumberChild.Path = RootNode.SelectSingleNode("PATH").InnerText;
                       // The count of matching nodes is converted to UInt64 through its text. In
                       // the example input, values 26, 27, 29, 30 and 31 name 25 as parent, giving
                       // 5.
                       PathNumberChild.NoOfChildren = UInt64.Parse(RootNode.SelectNodes("//NAMEDHIERARCHYVALUE[PARENTID=" + NodeID + "]").Count.ToString());
                       PathNumberOfChildHT.Add(NodeID, PathNumberChild);
                        
                       // Create the root node
                       if ((objError = OMDataManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", NewClonedRoot.OuterXml)) != null)
                       {
                           returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Creation Failed", OMErrorObjectType.CLASS, "NamedHierarchy", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                           return returnError;
                       }
                     }
                       //this is to insert all the values in the list of nodes stating from the second node
                     else if (RootNode.SelectNodes("//NAMEDHIERARCHYVALUE[PARENTID=" + NodeID + "]").Count > 0)
                     {
                        GenerateFieldCollectionXML("PATH;NOOFCHILDREN", ref Fields);
                        ReadResult = "";

                        if ((objError = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, NodeID, OMConjunction.AND)) == null)
                        {
                            if ((objError = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_NAMEDHIERARCHY", Fields, ref ReadResult)) == null)
                            {
                               if (ReadResult != null)
                               {
                                   ReadResultDOM.LoadXml(ReadResult);
                                   ReadResultEl = ReadResultDOM.DocumentElement;

                                   PathNumberChild.Path = ReadResultEl.SelectSingleNode("PATH").InnerText;
                                   // The stored child count is raised by the number of new direct
                                   // children: 3 stored plus 2 in the input gives 5.
                                   PathNumberChild.NoOfChildren = (UInt64.Parse(ReadResultEl.SelectSingleNode("NOOFCHILDREN").InnerText.ToString())) + UInt64.Parse(RootNode.SelectNodes("//NAMEDHIERARCHYVALUE[PARENTID=" + NodeID + "]").Count.ToString());
                                   PathNumberOfChildHT.Add(NodeID, PathNumberChild);

                                }
                                else
                               {
                                        returnError = new OMError(OMErrorCodes.INSERT, "Root node does not exsists in database", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                                        return returnError;
                               }
                            }
                          else
                            {
                                returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, objError.ExceptionObject, objError.ErrorXML);
                                return returnError;
                            }
                        }
                        // Catches an AddClause failure, which skipped the read.
                        if (objError != null)
                            return objError;
                    }
                    // Without a value collection under the root, only the root row is handled.
                    if (RootNode.SelectNodes("NAMEDHIERARCHYVALUECOLLECTION").Count > 0)
                    {
                       // Nodes that received a PATH from AppendPathNodes are those chained to the
                       // root through PARENTID inside the input. Each is entered with the number
                       // of its own direct children in the input.
                       listNodes = RootNode.SelectNodes("//NAMEDHIERARCHYVALUE[PATH]");
                       foreach (XmlNode node in listNodes)
                       {
                          NodeID = node.SelectSingleNode("NAMEDHIERARCHYID").InnerText;
                          PathNumberChild.Path = node.SelectSingleNode("PATH").InnerText;
                          PathNumberChild.NoOfChildren = UInt64.Parse(RootNode.SelectNodes("//NAMEDHIERARCHYVALUE[PARENTID = " + NodeID + "]").Count.ToString());
                          PathNumberOfChildHT.Add(NodeID, PathNumberChild);
                       }

                      // This is to get the parent and the Child for Rest of the nodes
                      listNodes = RootNode.SelectNodes("//NAMEDHIERARCHYVALUE");

                      // ParentChildrelationship is to hold the parent and child relationship for Rest of the nodes(Child is the key in parentChild relationship)
                      ParentChildrelationship = new Hashtable();

                      // Only nodes without a PATH go into the map, keyed by their own ID. These
                      // are nodes whose parent is an existing database row, or another such node.
                      foreach (XmlNode node in listNodes)
                      {
                          if (node.SelectNodes("PATH").Count == 0)
                          {
                              NodeID = node.SelectSingleNode("NAMEDHIERARCHYID").InnerText;
                              ParentID = node.SelectSingleNode("PARENTID").InnerText;

                              ParentChildrelationship.Add(NodeID, ParentID);
                          }
                      }
                      while (ParentChildrelationship.Count > 0)
                      {
                          //This is to get the parentID from  the ChildParent Collection recursively
                          foreach (string childID in ParentChildrelationship.Keys)
                          {
                              ChildID = childID;
                              // GetFinalParentChild changes ChildID to the topmost pending
                              // ancestor of the key, so parents always get their paths before
                              // their children. With {40:12, 41:40}, picking 41 resolves 40 first.
                              GetFinalParentChild(ParentChildrelationship, ref ChildID, ref ParentID);

                              // When the parent already has an entry, from the input chain or from
                              // an earlier pass, its path is used without a database read.
                              if (PathNumberOfChildHT.ContainsKey(ParentID))
                              {
                                  // Increment the number of children
                                  PathNumberChild = (Path_Noofchildren)PathNumberOfChildHT[ParentID];
                                  PathNumberChild.NoOfChildren = PathNumberChild.NoOfChildren + 1;
                                  // Hashtable.Add throws on an existing key, so the parent's entry
                                  // is removed and added again with the raised count.
                                  PathNumberOfChildHT.Remove(ParentID);
                                  PathNumberOfChildHT.Add(ParentID, PathNumberChild);
                                  StrBld.Remove(0, StrBld.Length);
                                  // The child's path extends the parent's: parent path 10.12 and
                                  // child 40 give 10.12.40. Its count starts at 0 and rises when
                                  // its own pending children are resolved.
                                  StrBld.AppendFormat("{0}.{1}", PathNumberChild.Path, ChildID);
                                  PathNumberChild.Path = StrBld.ToString();
                                  PathNumberChild.NoOfChildren = 0;
                                  PathNumberOfChildHT.Add(ChildID, PathNumberChild);
                              }
                              else
                              {
                                  // Otherwise the parent must be a stored row. Its PATH and
                                  // NOOFCHILDREN are read, and the parent is entered in the ledger
                                  // so that later pending siblings find it without another read.
                                  GenerateFieldCollectionXML("PATH;NOOFCHILDREN", ref Fields);
                                  ReadResult = "";

                                  if ((objError = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, ParentID, OMConjunction.AND)) == null)
                                  {
                                      if ((objError = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_NAMEDHIERARCHY", Fields, ref ReadResult)) == null)
                                      {

                                          if (ReadResult != null)
                                          {
                                              ReadResultDOM.LoadXml(ReadResult);
                                              ReadResultEl = ReadResultDOM.DocumentElement;

                                              PathNumberChild.Path = ReadResultEl.SelectSingleNode("PATH").InnerText;
                                              // The stored count plus one accounts for this child.
                                              // For example, a stored parent with 3 children
                                              // becomes 4, and each further pending child of the
                                              // same parent adds one through the branch above.
                                              PathNumberChild.NoOfChildren = (UInt64.Parse(ReadResultEl.SelectSingleNode("NOOFCHILDREN").InnerText)) + 1;
                                              PathNumberOfChildHT.Add(ParentID, PathNumberChild);
                                              StrBld.Remove(0, StrBld.Length);
                                              StrBld.AppendFormat("{0}.{1}", PathNumberChild.Path, ChildID);
                                              PathNumberChild.Path = StrBld.ToString();
                                              PathNumberChild.NoOfChildren = 0;
                                              PathNumberOfChildHT.Add(ChildID, PathNumberChild);
                                         }
                                          else
                                          {
                                              // A pending node whose parent is neither in the
                                              // input nor in the table cannot get a path, so the
                                              // whole create stops here.
                                              returnError = new OMError(OMErrorCodes.INSERT, "InputXml contains a NamedHierarchyValue node whose parent exits neither in InputXML nor in database", OMErrorObjectType.CLASS,"NamedHierarchy", OMErrorType.NORMAL, null, null);
                                              return returnError;
                                          }
                                       }
                                       else
                                       {
                                           returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, objError.ExceptionObject, objError.ErrorXML);
                                           return returnError;
                                       }
                                   }
                                   if (objError != null)
                                       return objError;
                              }
                              // Removing the resolved node lets the next pass find its pending
                              // children with a parent that now has an entry.
                              ParentChildrelationship.Remove(ChildID);
                              break;
                          }
                      }
                      //This is to commit the all the values to the database
                      foreach (XmlNode node in listNodes)
                      {
                          if (node.SelectNodes("PATH").Count == 0)
                          {
                              NodeID = node.SelectSingleNode("NAMEDHIERARCHYID").InnerText;
                              PathNumberChild = (Path_Noofchildren) PathNumberOfChildHT[NodeID];
                              NextPath = PathNumberChild.Path;
                              PathNode = InputXMLDocument.CreateElement("PATH");
                              (PathNode).InnerText = NextPath;
                              node.AppendChild(PathNode);
                          }
                          // Every value node gets the root's ISBUILTIN, replacing any value it
                          // came with, so a whole hierarchy is either built-in or not.
                          if (node.SelectSingleNode("ISBUILTIN") == null)
                           {
                               XmlNode Isbuiltin = InputXMLDocument.CreateElement("ISBUILTIN");
                               Isbuiltin.InnerText = ISBuiltIN;
                               node.AppendChild(Isbuiltin);
                           }
                           else
                           {
                               node.SelectSingleNode("ISBUILTIN").InnerText = ISBuiltIN; 
                           }
                           // OuterXml of a value includes any nested value collection below it.
                           // Nodes are inserted in document order, so a parent is inserted before
                           // the children nested inside it.
                           if ((objError = OMDataManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", node.OuterXml)) != null)
                           {
                               returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Creation Failed", OMErrorObjectType.CLASS, "NamedHierarchy", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                               return returnError;
                           }
                       }
                      // Final pass over the ledger: each node with at least one child gets its
                      // computed NOOFCHILDREN and the root's ISBUILTIN written by ID. Root 25 with
                      // 5 children and value 27 with 1 give two statements.
                      StrBld = new StringBuilder();
                      foreach (string nodeID in PathNumberOfChildHT.Keys)
                       {
                           PathNumberChild = (Path_Noofchildren)PathNumberOfChildHT[nodeID];
                           // Entries with a count of 0 are skipped, so those rows keep whatever
                           // NOOFCHILDREN text the insert wrote.
                           if (PathNumberChild.NoOfChildren > 0)
                           {
                               StrBld.Remove(0, StrBld.Length);
                               StrBld.AppendFormat("Update ALOM_NAMEDHIERARCHY set NOOFCHILDREN = {0}, ISBUILTIN = {1} where NAMEDHIERARCHYID = {2}", PathNumberChild.NoOfChildren, Convert.ToUInt32(ISBuiltIN), Convert.ToUInt64(nodeID));
                               if ((objError = OMDataManager.DataProvider.Execute(StrBld.ToString())) != null)
                               {
                                   returnError = new OMError(OMErrorCodes.INSERT, "Modif Failed", OMErrorObjectType.CLASS, "NamedHierarchy", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                                   return returnError;
                               }
                           }
                       }
                   }

                // Commits only when this call created the manager. A caller's manager is left for
                // the caller to commit.
                if (bCreatedConn) { OMDataManager.DataProvider.Commit(); }

                if (OMDataManager.TraceEnabled)
                {
                    if (Nodepath == null)
                    {
                        Nodepath = new StringBuilder();
                    }
                    else
                    {
                        Nodepath.Remove(0, Nodepath.Length);
                    }
                    Nodepath.AppendFormat("Exiting Create Method of Named Hierarchy");
                    Diagnostic.ExceptionTracing.TraceLog(Nodepath.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }

                return null;
            }
            catch (Exception appError)
            {
                // Any exception, from XML parsing to numeric conversion, is logged with the input
                // XML and returned as an INSERT error.
                Nodepath = new StringBuilder();
                Nodepath.AppendFormat("MethodName: public OMError Create(string NamedHierarchyXML) : InputXML = {0}", NamedHierarchyXML);
                returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Creation Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, appError, Nodepath.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                 return returnError;
            }
            finally
            {
                // Closes only a manager this call created. This catch does not roll back; RollBack
                // appears only in Update and Delete.
                if (bCreatedConn) { OMDataManager.DataProvider.Close(); }
            }
        }
        #endregion

        #region Read
        /// <summary>
        /// Reads a Named Hierarchy with the Specified ID and returns the Named Hierarchy Read as xml
        /// </summary>
        /// <param name="NamedHierarchyID">NamedHierarchy to be read from Database</param>
        /// <param name="NamedHierarchyXML">The Named Hierarchy Returned as xml</param>
        /// <returns>Returns OMError if operation fails, else NULL is returned</returns>
        /// <example>
        /// <code>
        /// string NamedHierarchyXML = null;
        ///OMError Error = NamedHierarchyObj.Read(25, true, ref NamedHierarchyXML); //where 25 indicates the NamedHierarchyID of the Named Hierarchy to be read from the database
        ///if (Error != null)
        ///      return;
        ///</code>
        /// </example>
        ///
        public OMError Read(UInt64 NamedHierarchyID, Boolean ObsoleteFlag, ref string NamedHierarchyXML)
        {
            OMError OMErrorObj;
            OMError returnError;
            bool bCreatedConn = false;
            XmlDocument FirstPassDOM = null;
            XmlElement FirstPassElement;
            String FirstPassPath;
            String Fields = null;
            String SecondPassResult = null;
            XmlNodeList SecondPassNodeList;
            String SecondPassPath;
            String ThirdPassResult = null;
            XmlDocument ThirdPassDOM;
            XmlElement ThirdPass;
            StringBuilder StrBld = null;

            try
            {
                // Read never commits; it only closes a manager it created itself.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bCreatedConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrBld = new StringBuilder();
                    StrBld.AppendFormat("Entered Read Method of Named Hierarchy : Input Parameters : NamedHierarchyID = {0} : ObsoleteFlag = {1}", NamedHierarchyID, ObsoleteFlag);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                //Check For Existance of the NamedHierarchy
                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                {
                    // The provider fills NamedHierarchyXML directly. It stays null when no row has
                    // this ID, which leads to the NOTFOUND branch.
                    if ((OMErrorObj = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_NAMEDHIERARCHY", "", ref NamedHierarchyXML)) != null)
                    {
                        returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                        return returnError;
                    }
                }

                if (OMErrorObj != null)
                    return OMErrorObj;
 
                if (NamedHierarchyXML != null)
                {
                    FirstPassDOM = new XmlDocument();
                    FirstPassDOM.LoadXml(NamedHierarchyXML);

                    FirstPassElement = FirstPassDOM.DocumentElement;
                    // The row must have a PATH. Appending .% turns 25 into the pattern 25.%, which
                    // matches descendants only, not the row itself and not a row such as 250.
                    FirstPassPath = FirstPassElement.SelectSingleNode("PATH").InnerText;
                    FirstPassPath = FirstPassPath + ".%";

                    // PATH is removed before the XML is handed back, so callers never see it.
                    FirstPassElement.RemoveChild(FirstPassElement.SelectSingleNode("PATH"));

                    NamedHierarchyXML = FirstPassElement.OuterXml;

                    if (!ObsoleteFlag)
                    {
                        //This is for fetching the OBSOLETE nodes,so that all those untill reaching the first
                        //non obsolete node are not disblayed.

                        GenerateFieldCollectionXML("PATH", ref Fields);

                        // Collects the PATH of every obsolete descendant. The row itself is
                        // excluded by ID, so an obsolete root still returns its values.
                        if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.STRING, OMOperator.LIKE, FirstPassPath, OMConjunction.NONE)) == null)
                        {
                            if ((OMErrorObj = OMDataManager.DataProvider.AddClause("OBSOLETE", OMFieldDataType.STRING, OMOperator.EQUAL, "TRUE", OMConjunction.NONE)) == null)
                            {
                                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.NOTEQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                                {
                                    if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("OBSOLETEPATHS", "ALOM_NAMEDHIERARCHY", Fields, ref SecondPassResult)) != null)
                                    {
                                        returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                        return returnError;
                                    }
                                }
                            }
                        }

                        if (OMErrorObj != null)
                            return OMErrorObj;
                    }
                    // SecondPassResult stays null when ObsoleteFlag is true, so obsolete rows are
                    // then kept.
                    if (SecondPassResult != null)
                    {
                        // FirstPassDOM is reused for the list of obsolete paths. The root XML
                        // survives in the NamedHierarchyXML string and is parsed again below.
                        FirstPassDOM.LoadXml(SecondPassResult);
                        FirstPassElement = FirstPassDOM.DocumentElement;

                        SecondPassNodeList = FirstPassElement.SelectNodes("//PATH");
                        foreach (XmlNode newids in SecondPassNodeList)
                        {
                            // Each obsolete path adds two clauses that stay registered until the
                            // final read: PATH <> 25.27 and PATH NOT LIKE 25.27.%. Together they
                            // drop the obsolete node and its whole subtree, such as 25.27.28.
                            SecondPassPath = newids.InnerText + ".%";
                            if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.STRING, OMOperator.NOTEQUAL, newids.InnerText, OMConjunction.NONE)) == null)
                            {
                                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.STRING, OMOperator.NOTLIKE, SecondPassPath, OMConjunction.NONE)) != null)
                                {
                                    returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return returnError;
                                }
                            }
                            if (OMErrorObj != null)
                                return OMErrorObj;
                        }
                    }

                    // The final read takes every descendant of the root, minus the excluded
                    // subtrees, sorted by DEFAULTORDER, with PATH left out of the columns.
                    GenerateFieldCollectionXML("NAMEDHIERARCHYID;NAME;DESCRIPTION;PARENTID;NOOFCHILDREN;DEFAULTORDER;OBSOLETE;ISBUILTIN", ref Fields);
                    if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.STRING, OMOperator.LIKE, FirstPassPath, OMConjunction.AND)) == null)
                    {
                        if ((OMErrorObj = OMDataManager.DataProvider.AddSortClause("DEFAULTORDER","ALOM_NAMEDHIERARCHY", "ASC",null)) == null)
                        {
                            if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", Fields, ref ThirdPassResult)) != null)
                            {
                                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                return returnError;
                            }
                        }
                    }
                    if (OMErrorObj != null)
                        return OMErrorObj;
                    // With no descendants ThirdPassResult stays null, and the root alone is
                    // returned.
                    if (ThirdPassResult != null)
                    {
                        ThirdPassDOM = new XmlDocument();
                        ThirdPassDOM.LoadXml(ThirdPassResult);
                        ThirdPass = ThirdPassDOM.DocumentElement;
                        FirstPassDOM.LoadXml(NamedHierarchyXML);
                        FirstPassElement = FirstPassDOM.DocumentElement;

                        // ImportNode copies the result into this document. The descendants arrive
                        // as one flat list, each carrying its PARENTID, not nested under their
                        // parents.
                        FirstPassElement.AppendChild(FirstPassDOM.ImportNode(ThirdPass, true));
                        NamedHierarchyXML = FirstPassElement.OuterXml;
                    }
                }
                else
                {
                    returnError = new OMError(OMErrorCodes.NOTFOUND, "NamedHierarchy Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                    return returnError;
                }

                if (OMDataManager.TraceEnabled)
                {
                    if (StrBld == null)
                    {
                        StrBld = new StringBuilder();
                    }
                    else
                    {
                        StrBld.Remove(0, StrBld.Length);
                    }
                    StrBld.AppendFormat("Exiting Read Method of Named Hierarchy : OutPut Parameters : NamedHierarchyXML = {0} ", NamedHierarchyXML);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                return null;
            }
            catch (Exception AppError)
            {
                // Any exception is logged with the ID and flag, and returned as a SELECT error.
                StrBld = new StringBuilder();
                StrBld.AppendFormat("public OMError Read(ulong NamedHierarchyID, Boolean ObsoleteFlag, ref string NamedHierarchyXML) : NamedHierarchyID = {0} : ObsoleteFlag = {1}", NamedHierarchyID, ObsoleteFlag);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, StrBld.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (bCreatedConn) { OMDataManager.DataProvider.Close(); }
            }
        }

        /// <summary>
        /// Reads a Named Hierarchy with the Specified Name and returns the Named Hierarchy Read as xml
        /// </summary>
        /// <param name="NamedHierarchyName">Name of the NamedHierarchy to be read from Database</param>
        /// <param name="NamedHierarchyXML">The Named Hierarchy Returned as xml</param>
        /// <returns>Returns OMError if operation fails, else NULL is returned</returns>
        /// <example>
        /// <code>
        /// string NamedHierarchyXML = null;
        ///OMError Error = NamedHierarchyObj.Read("NamedHierarchy", true, false, ref NamedHierarchyXML); //where "NamedHierarchy" is the name of the Named Hierarchy to be read from the database
        ///if (Error != null)
        ///      return;
        ///</code>
        /// </example>
        ///
        public OMError Read(String NamedHierarchyName, Boolean ObsoleteFlag, bool IsOneLevel, ref string NamedHierarchyXML)
        {
            OMError objError;
            OMError returnError;
            StringBuilder strBld = null;
            String RootResult = null;
            Boolean createdConn = false;
            UInt64 NHIndex = 0;
            XmlDocument RootResultDOM = null;
            XmlNode RootNode = null;


            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    createdConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    strBld = new StringBuilder();
                    strBld.AppendFormat("Entered Read Method of Named Hierarchy : Input Parameters : NamedHierarchyName = {0} : ObsoleteFlag = {1}", NamedHierarchyName, ObsoleteFlag);
                    Diagnostic.ExceptionTracing.TraceLog(strBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                // The name is matched only among top-level rows (PARENTID 0), so a value with the
                // same name is never picked.
                if ((objError = OMDataManager.DataProvider.AddClause("NAME", OMFieldDataType.STRING, OMOperator.EQUAL, NamedHierarchyName, OMConjunction.NONE)) == null)
                {
                    if ((objError = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.INT, OMOperator.EQUAL, "0", OMConjunction.AND)) == null)
                    {
                        if ((objError = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_NAMEDHIERARCHY", "", ref RootResult)) != null)
                        {
                            returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, objError.ExceptionObject, objError.ErrorXML);
                            return returnError;
                        }
                    }
                }

                if (objError != null)
                    return objError;

                // When no row has the name, the method returns null and leaves NamedHierarchyXML
                // as it was, without a NOTFOUND error.
                if ((RootResult != null) && (RootResult != ""))
                {
                    RootResultDOM = new XmlDocument();
                    RootResultDOM.LoadXml(RootResult);
                    RootNode = RootResultDOM.DocumentElement;
                    // The root's ID is taken from the stored row and passed on. Its text must be
                    // numeric for Convert.ToUInt64.
                    NHIndex = Convert.ToUInt64(RootNode.SelectSingleNode("NAMEDHIERARCHYID").InnerText);

                    // The nested read finds OMDataManager already set, so it neither creates nor
                    // closes a manager; this method's finally closes it.
                    if (!IsOneLevel)
                    {
                        returnError = Read(NHIndex, ObsoleteFlag, ref NamedHierarchyXML);
                    }
                    else
                    {
                        returnError = ReadByIDwithOneLevel(NHIndex, ObsoleteFlag, ref NamedHierarchyXML);
                    }
                    // Errors from the nested read are returned as they are, without being wrapped
                    // again.
                    if (returnError != null)
                    {
                        return returnError;
                    }
                }

                if (OMDataManager.TraceEnabled)
                {
                    if (strBld == null)
                    {
                        strBld = new StringBuilder();
                    }
                    else
                    {
                        strBld.Remove(0, strBld.Length);
                    }
                    strBld.AppendFormat("Exiting Read Method of Named Hierarchy : OutPut Parameters : NamedHierarchyXML = {0} ", NamedHierarchyXML);
                    Diagnostic.ExceptionTracing.TraceLog(strBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }

                return null;
            }
            catch (Exception AppError)
            {
                strBld = new StringBuilder();
                strBld.AppendFormat("public OMError Read(String NamedHierarchyName, Boolean ObsoleteFlag, ref string NamedHierarchyXML) : NamedHierarchyName = {0} : ObsoleteFlag = {1}", NamedHierarchyName, ObsoleteFlag);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, strBld.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (createdConn)
                {
                    OMDataManager.DataProvider.Close();
                }
            }


        }

        #region ReadByIDwithOneLevel
        /// <summary>
        /// Reads a Named Hierarchy with the Specified ID and returns the Named Hierarchy  one level down Read as xml
        /// </summary>
        /// <param name="NamedHierarchyID">NamedHierarchy ID to be read from Database</param>
        /// <param name="NamedHierarchyXML">The Named Hierarchy Returned as xml</param>
        /// <returns>Returns OMError if operation fails, else NULL is returned</returns>
        /// <example>
        /// <code>
        /// string NamedHierarchyXML = null;
        ///OMError Error = NamedHierarchyObj.ReadByIDwithOneLevel(25, true, ref NamedHierarchyXML); //where 25 indicates the NamedHierarchyID of the Named Hierarchy to be read from the database
        ///if (Error != null)
        ///      return;
        ///</code>
        /// </example>
        ///
        public OMError ReadByIDwithOneLevel(UInt64 NamedHierarchyID, bool IsObsolete, ref string NamedHierarchyXML)
        {
            // Same stages as Read by ID, except that the final read returns only the direct
            // children of the row rather than every descendant.
            OMError OMErrorObj;
            OMError returnError;
            bool bCreatedConn = false;
            XmlDocument FirstPassDOM = null;
            XmlElement FirstPassElement;
            String FirstPassPath;
            String Fields = null;
            String SecondPassResult = null;
            XmlNodeList SecondPassNodeList;
            String SecondPassPath;
            String ThirdPassResult = null;
            XmlDocument ThirdPassDOM;
            XmlElement ThirdPass;
            StringBuilder StrBld = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bCreatedConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrBld = new StringBuilder();
                    StrBld.AppendFormat("Entered ReadByIDwithOneLevel Method of Named Hierarchy : Input Parameters : NamedHierarchyID = {0} : ObsoleteFlag = {1}", NamedHierarchyID, IsObsolete);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                //Check For Existance of the NamedHierarchy
                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                {
                    if ((OMErrorObj = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_NAMEDHIERARCHY", "", ref NamedHierarchyXML)) != null)
                    {
                        returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                        return returnError;
                    }
                }

                if (OMErrorObj != null)
                    return OMErrorObj;

                if (NamedHierarchyXML != null)
                {
                    FirstPassDOM = new XmlDocument();
                    FirstPassDOM.LoadXml(NamedHierarchyXML);

                    FirstPassElement = FirstPassDOM.DocumentElement;
                    FirstPassPath = FirstPassElement.SelectSingleNode("PATH").InnerText;
                    FirstPassPath = FirstPassPath + ".%";

                    FirstPassElement.RemoveChild(FirstPassElement.SelectSingleNode("PATH"));

                    NamedHierarchyXML = FirstPassElement.OuterXml;

                    if (!IsObsolete)
                    {
                        //This is for fetching the OBSOLETE nodes,so that all those untill reaching the first
                        //non obsolete node are not disblayed.

                        GenerateFieldCollectionXML("PATH", ref Fields);

                        if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.STRING, OMOperator.LIKE, FirstPassPath, OMConjunction.NONE)) == null)
                        {
                            if ((OMErrorObj = OMDataManager.DataProvider.AddClause("OBSOLETE", OMFieldDataType.STRING, OMOperator.EQUAL, "TRUE", OMConjunction.NONE)) == null)
                            {
                                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.NOTEQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                                {
                                    // Unlike Read, the obsolete paths are requested sorted by
                                    // DEFAULTORDER. The order does not change which paths are
                                    // excluded.
                                    if ((OMErrorObj = OMDataManager.DataProvider.AddSortClause("DEFAULTORDER", "ALOM_NAMEDHIERARCHY", "ASC", null)) == null)
                                    {
                                        if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("OBSOLETEPATHS", "ALOM_NAMEDHIERARCHY", Fields, ref SecondPassResult)) != null)
                                        {
                                            returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                            return returnError;
                                        }
                                    }
                                }
                            }
                        }

                        if (OMErrorObj != null)
                            return OMErrorObj;
                    }
                    if (SecondPassResult != null)
                    {
                        FirstPassDOM.LoadXml(SecondPassResult);
                        FirstPassElement = FirstPassDOM.DocumentElement;

                        SecondPassNodeList = FirstPassElement.SelectNodes("//PATH");
                        foreach (XmlNode newids in SecondPassNodeList)
                        {
                            SecondPassPath = newids.InnerText + ".%";
                            // As in Read, each obsolete path excludes itself and its subtree from
                            // the read that follows.
                            if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.STRING, OMOperator.NOTEQUAL, newids.InnerText, OMConjunction.NONE)) == null)
                            {
                                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.STRING, OMOperator.NOTLIKE, SecondPassPath, OMConjunction.NONE)) != null)
                                {
                                    returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return returnError;
                                }
                            }
                            if (OMErrorObj != null)
                                return OMErrorObj;
                        }
                    }

                    GenerateFieldCollectionXML("NAMEDHIERARCHYID;NAME;DESCRIPTION;PARENTID;NOOFCHILDREN;DEFAULTORDER;OBSOLETE;ISBUILTIN", ref Fields);
                    // Only direct children are fetched, those whose PARENTID equals this ID, here
                    // typed UINT. The obsolete exclusions registered above still apply, so an
                    // obsolete child is dropped.
                    if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.UINT, OMOperator.EQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                    {
                        if ((OMErrorObj = OMDataManager.DataProvider.AddSortClause("DEFAULTORDER", "ALOM_NAMEDHIERARCHY", "ASC", null)) == null)
                        {
                            if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", Fields, ref ThirdPassResult)) != null)
                            {
                                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                return returnError;
                            }
                        }
                    }

                    if (OMErrorObj != null)
                        return OMErrorObj;
                    if (ThirdPassResult != null)
                    {
                        ThirdPassDOM = new XmlDocument();
                        ThirdPassDOM.LoadXml(ThirdPassResult);
                        ThirdPass = ThirdPassDOM.DocumentElement;
                        FirstPassDOM.LoadXml(NamedHierarchyXML);
                        FirstPassElement = FirstPassDOM.DocumentElement;

                        FirstPassElement.AppendChild(FirstPassDOM.ImportNode(ThirdPass, true));
                        // The children are appended as one collection under the root element, in
                        // DEFAULTORDER order.
                        NamedHierarchyXML = FirstPassElement.OuterXml;
                    }

                }
                else
                {
                    returnError = new OMError(OMErrorCodes.NOTFOUND, "NamedHierarchy Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                    return returnError;
                }

                if (OMDataManager.TraceEnabled)
                {
                    if (StrBld == null)
                    {
                        StrBld = new StringBuilder();
                    }
                    else
                    {
                        StrBld.Remove(0, StrBld.Length);
                    }
                    StrBld.AppendFormat("Exiting Read Method of Named Hierarchy : OutPut Parameters : NamedHierarchyXML = {0} ", NamedHierarchyXML);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                return null;
            }
            catch (Exception AppError)
            {
                StrBld = new StringBuilder();
                // The trace text names this method; the error is logged and returned as SELECT.
                StrBld.AppendFormat("public OMError ReadByIDwithOneLevel(ulong NamedHierarchyID, ref string NamedHierarchyXML) : NamedHierarchyID = {0} : ObsoleteFlag = {1}", NamedHierarchyID, IsObsolete);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, StrBld.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (bCreatedConn) { OMDataManager.DataProvider.Close(); }
            }
        }
        #endregion


        /// <summary>
        /// Reads Named Hierarchy Nodes with the Specified IDs and returns them as XML
        /// </summary>
        /// <param name="IDListXML">ID List XML </param>
        /// <param name="NamedHierarchyCollectionXML">Returns the List of Named Hierarchies as XML</param>
        /// <returns>Returns OMError if operation fails, else NULL is returned</returns>
        /// <example>
        /// Example : <ID_LIST><ID>12792</ID><ID>12800</ID></ID_LIST>
        /// </example>
        ///
        public OMError ReadByIDList(String IDListXML, ref String NamedHierarchyCollectionXML)
        {
            OMError returnError = null;
            OMError objError = null;
            XmlDocument IDListDOM = null;
            XmlElement IDList = null;
            XmlNodeList IDs = null;
            StringBuilder StrBld = null;
            String ID = null;
            bool bCreatedConn = false;
            String Fields = null;
            StringBuilder LogBuilder = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bCreatedConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    LogBuilder = new StringBuilder();
                    LogBuilder.AppendFormat("Entered ReadByIDList Method of Named Hierarchy : Input Parameters : IDListXML = {0}", IDListXML);
                    Diagnostic.ExceptionTracing.TraceLog(LogBuilder.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                // Every ID element anywhere in the document is used, whatever the root is called,
                // in document order.
                IDListDOM = new XmlDocument();
                IDListDOM.LoadXml(IDListXML);
                IDList = IDListDOM.DocumentElement;
                IDs = IDList.SelectNodes("//ID");
                ID = "";

                StrBld = new StringBuilder();

                StrBld.AppendFormat("(");

                // ID starts empty and becomes a comma after the first entry: IDs 12792 and 12800
                // give (12792,12800). A list with no ID elements gives ().
                foreach (XmlNode nodeID in IDs)
                {
                    StrBld.AppendFormat("{0}{1}", ID, nodeID.InnerText);
                    ID = ",";
                }
                StrBld.AppendFormat(")");

                GenerateFieldCollectionXML("NAMEDHIERARCHYID;NAME;DESCRIPTION;PARENTID;NOOFCHILDREN;DEFAULTORDER;OBSOLETE;ISBUILTIN", ref Fields);

                // One IN read fetches all the rows with the standard column list. The order of the
                // result is whatever the provider returns, not the order of the input.
                if ((objError = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.IN, StrBld.ToString(), OMConjunction.AND)) == null)
                {
                    if ((objError = OMDataManager.DataProvider.ReadAllRecord("ROOT", "ALOM_NAMEDHIERARCHY", Fields, ref NamedHierarchyCollectionXML)) != null)
                    {
                        returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, objError.ExceptionObject, objError.ErrorXML);
                        return returnError;
                    }
                }

                if (objError != null)
                    return objError;

                // A null result, meaning none of the IDs exist, is reported as NOTFOUND.
                if (NamedHierarchyCollectionXML == null)
                {
                    returnError = new OMError(OMErrorCodes.NOTFOUND, "NamedHierarchy Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                    return returnError;
                }
                // The provider's collection element for a read named ROOT is renamed
                // NAMEDHIERARCHYCOLLECTION. Replace is a plain text substitution over the whole
                // string.
                NamedHierarchyCollectionXML = NamedHierarchyCollectionXML.Replace("ROOTCOLLECTION", "NAMEDHIERARCHYCOLLECTION");

                if (OMDataManager.TraceEnabled)
                {
                    if (LogBuilder == null)
                    {
                        LogBuilder = new StringBuilder();
                    }
                    else
                    {
                        LogBuilder.Remove(0, LogBuilder.Length);
                    }
                    LogBuilder.AppendFormat("Exiting ReadByIDList Method of Named Hierarchy : Output Parameters : NamedHierarchyCollectionXML = {0} ", NamedHierarchyCollectionXML);
                    Diagnostic.ExceptionTracing.TraceLog(LogBuilder.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }

                return null;
            }
            catch (Exception AppError)
            {
                LogBuilder = new StringBuilder();
                LogBuilder.AppendFormat("public OMError ReadByIDList(string IDListXML, Boolean ObsoleteFlag, ref string NamedHierarchyCollectionXML) : IDListXML = {0}", IDListXML);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, LogBuilder.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (bCreatedConn) { OMDataManager.DataProvider.Close(); }
            }
        }

        /// <summary>
        /// Reads all the Named Hierarchies present in the database (Ordered by name) and returns them as XML
        /// </summary>
        /// <param name="NamedHierarchyCollectionXML">Returns the List of Named Hierarchies as XML</param>
        /// <returns>Returns OMError if operation fails, else NULL is returned</returns>
        ///
        public OMError ReadAll(Boolean ObsoleteFlag, ref string NamedHierarchyCollectionXML)
        {
            OMError objError = null;
            OMError returnError = null;
            bool bCreatedConn = false;
            String Fields = null;
            StringBuilder strBld = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bCreatedConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    strBld = new StringBuilder();
                    strBld.AppendFormat("Entered ReadAll Method of Named Hierarchy : Input Parameters : ObsoleteFlag = {0} ", ObsoleteFlag.ToString());
                    Diagnostic.ExceptionTracing.TraceLog(strBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                // When obsolete hierarchies are not wanted, only rows whose OBSOLETE text is FALSE
                // are kept. UpdateNamedHierarchyValue writes exactly TRUE or FALSE.
                if (!ObsoleteFlag)
                {
                    if ((objError = OMDataManager.DataProvider.AddClause("OBSOLETE", OMFieldDataType.STRING, OMOperator.EQUAL, "FALSE", OMConjunction.NONE)) != null)
                    {
                        returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, objError.ExceptionObject, objError.ErrorXML);
                        return returnError;
                    }
                    if (objError != null)
                        return objError;
                }

                GenerateFieldCollectionXML("NAMEDHIERARCHYID;NAME;DESCRIPTION;PARENTID;NOOFCHILDREN;DEFAULTORDER;OBSOLETE;ISBUILTIN", ref Fields);
                // Only top-level rows (PARENTID 0) are read, sorted by NAME, so the result lists
                // hierarchies without their values.
                if ((objError = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.INT, OMOperator.EQUAL, "0", OMConjunction.AND)) == null)
                {
                    objError = OMDataManager.DataProvider.AddSortClause("NAME","ALOM_NAMEDHIERARCHY", "ASC",null);
                    if ((objError) == null)
                    {
                        if ((objError = OMDataManager.DataProvider.ReadAllRecord("ROOT", "ALOM_NAMEDHIERARCHY", Fields, ref NamedHierarchyCollectionXML)) != null)
                        {
                            returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, objError.ExceptionObject, objError.ErrorXML);
                            return returnError;
                        }
                    }
                }
                if (objError != null)
                    return objError;
                // An empty table, or one with only obsolete hierarchies when those are excluded,
                // gives NOTFOUND.
                if (NamedHierarchyCollectionXML == null)
                {
                    returnError = new OMError(OMErrorCodes.NOTFOUND, "NamedHierarchy Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                    return returnError;
                }
                NamedHierarchyCollectionXML = NamedHierarchyCollectionXML.Replace("ROOTCOLLECTION", "NAMEDHIERARCHYCOLLECTION");

                if (OMDataManager.TraceEnabled)
                {
                    if (strBld == null)
                    {
                        strBld = new StringBuilder();
                    }
                    else
                    {
                        strBld.Remove(0, strBld.Length);
                    }
                    strBld.AppendFormat("Exiting ReadAll Method of Named Hierarchy ");
                    Diagnostic.ExceptionTracing.TraceLog(strBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                return null;
            }
            catch (Exception AppError)
            {
                strBld = new StringBuilder();
                strBld.AppendFormat(" public OMError ReadAll(Boolean ObsoleteFlag, ref string NamedHierarchyCollectionXML) : ObsoleteFlag = {0}", ObsoleteFlag);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, strBld.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (bCreatedConn) { OMDataManager.DataProvider.Close(); }
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Update a Named Hierarchy
        /// </summary>
        /// <param name="NamedHierarchyXML">XML containg the Named Hierarchy which has to be Updated</param>
        /// <param name="ModifyInstances">specify if you want to modify the named hierarchy Instances also</param>
        /// <returns>Returns OMError if operation fails, else NULL is returned</returns>
        /// <example>
        /// <code>OMError Error = Update("<?xml version=\"1.0\"?>
        /// <NAMEDHIERARCHY>
        ///		<NAMEDHIERARCHYID>25</NAMEDHIERARCHYID>
        ///		<NAME>Named Hierarchy</NAME>
        ///		<DESCRIPTION>NamedHierarchy Object</DESCRIPTION>
        ///		<PARENTID>0</PARENTID>
        ///		<NOOFCHILDREN>5</NOOFCHILDREN>
        ///		<DEFAULTORDER>1</DEFAULTORDER>
        ///		<ISBUILTIN>0</ISBUILTIN>
        ///		<OBSOLETE>FALSE</OBSOLETE>
        ///         <NAMEDHIERARCHYVALUECOLLECTION>
        ///             <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>26</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value</NAME>
        ///		            <DESCRIPTION>NamedHierarchy Value Object</DESCRIPTION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		          <DEFAULTORDER>1</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///		          <OBSOLETE>FALSE</OBSOLETE>
        ///              </NAMEDHIERARCHYVALUE>		
        ///             <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>27</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value1</NAME>
        ///		            <DESCRIPTION>NamedHierarchyValue Object with Named Hierarchy for 25 as parent</DESCRIPTION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>1</NOOFCHILDREN>
        ///		          <DEFAULTORDER>1</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///		          <OBSOLETE>FALSE</OBSOLETE>
        ///                     <NAMEDHIERARCHYVALUECOLLECTION>
        ///                      <NAMEDHIERARCHYVALUE>
        ///                    <NAMEDHIERARCHYID>28</NAMEDHIERARCHYID>
        ///                      <NAME>Named Hierarchy Value Parent</NAME>
        ///		                <DESCRIPTION>NamedHierarchyValue Object with Named Hierarchy for 27 as parent</DESCRIPTION>
        ///		              <PARENTID>27</PARENTID>
        ///		              <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		              <DEFAULTORDER>1</DEFAULTORDER>
        ///		              <ISBUILTIN>0</ISBUILTIN>
        ///                  </NAMEDHIERARCHYVALUE>
        ///                     </NAMEDHIERARCHYVALUECOLLECTION>
        ///                 </NAMEDHIERARCHYVALUE>		
        ///             <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>29</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value1</NAME>
        ///		            <DESCRIPTION>NamedHierarchyValue Object with Named Hierarchy for 25 as parent</DESCRIPTION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		          <DEFAULTORDER>2</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///                  </NAMEDHIERARCHYVALUE>		
        ///            <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>30</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value1</NAME>
        ///		            <DESCRIPTION>NamedHierarchyValue Object with Named Hierarchy for 25 as parent</DESCRIPTION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		          <DEFAULTORDER>3</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///              </NAMEDHIERARCHYVALUE>		
        ///        <NAMEDHIERARCHYVALUE>
        ///                <NAMEDHIERARCHYID>31</NAMEDHIERARCHYID>
        ///                  <NAME>Named Hierarchy Value1</NAME>
        ///		            <DESCRIPTION>NamedHierarchyValue Object with Named Hierarchy for 25 as parent</DESCRIPTION>
        ///		          <PARENTID>25</PARENTID>
        ///		          <NOOFCHILDREN>0</NOOFCHILDREN>
        ///		          <DEFAULTORDER>4</DEFAULTORDER>
        ///		          <ISBUILTIN>0</ISBUILTIN>
        ///          </NAMEDHIERARCHYVALUE>"
        ///          </NAMEDHIERARCHYVALUECOLLECTION>
        /// </NAMEDHIERARCHY>
        ///")
        ///
        ///if (Error != null) 
        ///      return;
        ///</code>
        /// </example>
        public OMError Update(String NamedHierarchyXML, Boolean ModifyInstances)
        {
            OMError returnError = null;
            OMError OMErrorObj = null;
            XmlNode CurrentNamedHierarchyRootNode = null;
            XmlNodeList NamedHierarchyNodeList = null;
            XmlDocument NamedHierarchyDOM = null;
            XmlElement NamedHierarchyRoot = null;
            Boolean createdConn = false;
            String operationType;
            StringBuilder StrBld = null;
            String RootResult = null;
            XmlDocument RootResultDOM = null;
            XmlElement ReadResultDocEl = null;
            XmlNodeList RootNodeList = null;
            String ID = null;
            Boolean transactionfailed = false;

            String ModifiedName = null;
            Boolean NamedHierarchyExsists = true;
            try
            {
                // Update opens a DataManagerWriter when it owns the connection. On success it
                // commits; on failure transactionfailed makes finally roll back.
                if (OMDataManager== null)
                {
                    OMDataManager= new DataManagerWriter(TenantName);
                    createdConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrBld = new StringBuilder();
                    StrBld.AppendFormat("Entered Update Method of Named Hierarchy : Inutput Parameters : NamedHierarchyXML = {0} : ModifyInstances = {1}", NamedHierarchyXML, ModifyInstances);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                NamedHierarchyDOM = new XmlDocument();
                NamedHierarchyDOM.LoadXml(NamedHierarchyXML);
                NamedHierarchyRoot = NamedHierarchyDOM.DocumentElement;
   
                // Instance renaming runs before any row is changed and before the value collection
                // is detached, so UpdateInstances compares the stored names with all incoming
                // values, nested ones included.
                if(ModifyInstances == true)
                {
                    // Every NAMEDHIERARCHYID in the input is collected, the root's included. The
                    // stored root is left out below by PARENTID <> 0.
                    NamedHierarchyNodeList = NamedHierarchyRoot.SelectNodes("//NAMEDHIERARCHYID");
                    ID = "";
                    StrBld = new StringBuilder();

                    StrBld.AppendFormat("(");

                    foreach (XmlNode nodeID in NamedHierarchyNodeList)
                    {
                        StrBld.AppendFormat("{0}{1}", ID, nodeID.InnerText);
                        ID = ",";
                    }
                    StrBld.AppendFormat(")");

                    // A length above 2 means the list holds at least one ID, because an empty list
                    // is the two characters ().
                    if (StrBld.Length > 2)
                    {
                        // Create a XML where format for the Read
                        if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.IN, StrBld.ToString(), OMConjunction.NONE)) == null)
                        {
                            if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.INT, OMOperator.NOTEQUAL, "0", OMConjunction.AND)) == null)
                            {
                                if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("NAMEDHIERARCHY", "ALOM_NAMEDHIERARCHY", "", ref RootResult)) != null)
                                {
                                    returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return returnError;
                                }
                            }
                        }

                        if (OMErrorObj != null)
                            return OMErrorObj;
                        if (RootResult != null)
                        {
                            RootResultDOM = new XmlDocument();
                            RootResultDOM.LoadXml(RootResult);
                            ReadResultDocEl = RootResultDOM.DocumentElement;
                            // A failure here leaves the rows unchanged, but transactionfailed
                            // still rolls back anything the provider already replaced.
                            if ((returnError = UpdateInstances(NamedHierarchyRoot, ReadResultDocEl)) != null)
                            {
                                transactionfailed = true;
                                return returnError;
                            }
                        }
                    }
                }
                if (NamedHierarchyRoot.SelectNodes("NAMEDHIERARCHYVALUECOLLECTION").Count > 0)
                {
                    // Clone is a deep copy, so the values stay available after the original
                    // collection is removed from the root. Removing it leaves the root XML with
                    // only the root's own columns for ModifyNamedHierarchy.
                    CurrentNamedHierarchyRootNode = NamedHierarchyRoot.SelectSingleNode("NAMEDHIERARCHYVALUECOLLECTION").Clone();
                    NamedHierarchyRoot.RemoveChild(NamedHierarchyRoot.SelectSingleNode("NAMEDHIERARCHYVALUECOLLECTION"));

                    // This is Named Hierarchy Modify
                    operationType = NamedHierarchyRoot.GetAttribute("OperationType");
                    // The root row is rewritten only when OperationType is MODIFY in any letter
                    // case. Otherwise only the values are updated.
                    if (operationType.ToUpper().Equals("MODIFY")) //Named Hierarchny Modify
                    {
                        ID = NamedHierarchyRoot.SelectSingleNode("NAMEDHIERARCHYID").InnerText;
                        ModifiedName = NamedHierarchyRoot.SelectSingleNode("NAME").InnerText;
                        // The new root name must not belong to another top-level row. The current
                        // row is excluded by its ID, so keeping the old name passes.
                        if ((OMErrorObj = CheckWhetherNamedHierarchyAlreadyExsists(ID, ModifiedName, ref NamedHierarchyExsists)) == null)
                        {
                            if (NamedHierarchyExsists == false)
                            {
                                if ((OMErrorObj = (ModifyNamedHierarchy(NamedHierarchyRoot))) != null)
                                {
                                    transactionfailed = true;
                                    returnError = new OMError(OMErrorCodes.UPDATE, "NamedHierarchy Modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return returnError;
                                }
                            }
                            else
                            {
                                transactionfailed = true;
                                returnError = new OMError(OMErrorCodes.UPDATE, "NamedHierarchy with this name already exsists", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                                return returnError;
                            }
                        }
                        else
                        {
                            transactionfailed = true;
                            returnError = new OMError(OMErrorCodes.UPDATE, "NamedHierarchy Modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                            return returnError;
                        }
                    }
                    // Only the direct children of the collection are modified one by one. Each is
                    // passed whole, so its nested collection is part of the XML sent with its row.
                    if (CurrentNamedHierarchyRootNode.SelectNodes("NAMEDHIERARCHYVALUE").Count > 0)
                    {
                        RootNodeList = CurrentNamedHierarchyRootNode.SelectNodes("NAMEDHIERARCHYVALUE");

                        foreach (XmlNode NamedHierarchyNode in RootNodeList)
                        {
                            // For value rows PARENTID is not 0, so ModifyNamedHierarchy writes the
                            // row without touching ISBUILTIN on other rows.
                            if ((OMErrorObj = ModifyNamedHierarchy(NamedHierarchyNode)) != null)
                            {
                                transactionfailed = true;
                                returnError = new OMError(OMErrorCodes.UPDATE, "NamedHierarchy Modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                return returnError;
                            }
                        }
                    }
                }
                //This is for Modifying only the Named Hierarchy without its values
                else
                {
                    // Without a value collection, only a MODIFY on the root itself has any effect.
                    operationType = NamedHierarchyRoot.GetAttribute("OperationType");
                    if (operationType.ToUpper().Equals("MODIFY")) //Named Hierarchny Modify
                    {
                        ID = NamedHierarchyRoot.SelectSingleNode("NAMEDHIERARCHYID").InnerText;
                        ModifiedName = NamedHierarchyRoot.SelectSingleNode("NAME").InnerText;
                        if ((OMErrorObj = CheckWhetherNamedHierarchyAlreadyExsists(ID, ModifiedName, ref NamedHierarchyExsists)) == null)
                        {
                            if (NamedHierarchyExsists == false)
                            {
                                if ((OMErrorObj = (ModifyNamedHierarchy(NamedHierarchyRoot))) != null)
                                {
                                    transactionfailed = true;
                                    returnError = new OMError(OMErrorCodes.UPDATE, "NamedHierarchy Modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return returnError;
                                }
                            }
                            else
                            {
                                transactionfailed = true;
                                returnError = new OMError(OMErrorCodes.UPDATE, "NamedHierarchy with this name already exsists", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                                return returnError;
                            }
                        }
                        else
                        {
                            transactionfailed = true;
                            returnError = new OMError(OMErrorCodes.UPDATE, "NamedHierarchy Modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                            return returnError;
                        }
                    }
                }
                // Commits only a manager this call created.
                if (createdConn) { OMDataManager.DataProvider.Commit(); }

                if (OMDataManager.TraceEnabled)
                {
                    if (StrBld == null)
                    {
                        StrBld = new StringBuilder();
                    }
                    else
                    {
                        StrBld.Remove(0, StrBld.Length);
                    }
                    StrBld.AppendFormat("Exiting Update Method of Named Hierarchy");
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                
                return null;
            }
            catch (Exception AppError)
            {
                // Any exception marks the transaction failed, so an owned manager is rolled back
                // in finally.
                transactionfailed = true;
                StrBld = new StringBuilder();
                StrBld.AppendFormat(" public OMError Update(string NamedHierarchyXML,Boolean ModifyInstances) : NamedHierarchyXML = {0} : ModifyInstances = {1}", NamedHierarchyXML, ModifyInstances);
                returnError = new OMError(OMErrorCodes.UPDATE, "NamedHierarchy modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, StrBld.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                // Both steps apply only to a manager this call created. RollBack runs only when a
                // step failed or threw.
                if (createdConn)
                {
                    OMDataManager.DataProvider.Close();
                }
                if (createdConn)
                {
                    if (transactionfailed)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }

            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes a Named Hierarchy. 
        /// </summary>
        /// <param name="NamedHierarchyID">NamedHierarchyID of the NamedHierarchy which has to be deleted</param>
        /// <returns>Returns OMError if operation fails, else NULL is returned</returns>
        /// <remarks>When a Named Hierarchy is deleted, all the Named Hierarchy Values below it are deleted as well.
        /// </remarks>
        /// <example>
        /// <code>
        /// OMError Error = NamedHierarchyObj.Delete(25)   //where 25 indicates the NamedHierarchyID of the Named Hierarchy to be deleted from the database
        ///if (Error != null) 
        ///      return;
        ///</code>
        /// </example>
        public OMError Delete(UInt64 NamedHierarchyID)
        {
            OMError OMErrorObj = null;
            OMError returnError = null;
            bool bCreatedConn = false;
            String Fields = null;
            StringBuilder StrBld = null;
            XmlDocument NamedHierarchyDOM = null;
            XmlElement NamedHierarchyElement = null;
            String Path = null;
            String Seperator = null;
            XmlNodeList IDList = null;
            String ReadAll = null;
            String ReadResult = null;
            String ParentID = null;
            String DefaultOrder = null;
            string deleteFilter = null;
            bool transactionfailed = false;

            try
            {
                // Delete uses a DataManagerWriter when it owns the connection, so that its several
                // statements can be committed or rolled back together.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManagerWriter(TenantName);
                    bCreatedConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrBld = new StringBuilder();
                    StrBld.AppendFormat("Entered Update Method of Named Hierarchy : Input Parameters : NamedHierarchyID = {0}", NamedHierarchyID);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                // Only ID, PATH, PARENTID and DEFAULTORDER are read: enough to find the subtree,
                // fix the sibling order and update the parent.
                GenerateFieldCollectionXML("NAMEDHIERARCHYID;PATH;PARENTID;DEFAULTORDER", ref Fields);
                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                {
                    if ((OMErrorObj = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_NAMEDHIERARCHY", Fields, ref ReadResult)) != null)
                    {
                        returnError = new OMError(OMErrorCodes.DELETE, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                        return returnError;
                    }
                }
                if (OMErrorObj != null)
                    return OMErrorObj;
                if (ReadResult != null)
                {
                    NamedHierarchyDOM = new XmlDocument();
                    NamedHierarchyDOM.LoadXml(ReadResult);
                    NamedHierarchyElement = NamedHierarchyDOM.DocumentElement;
                    ParentID = NamedHierarchyElement.SelectSingleNode("PARENTID").InnerText;
                    DefaultOrder =  NamedHierarchyElement.SelectSingleNode("DEFAULTORDER").InnerText;
                    Path = NamedHierarchyElement.SelectSingleNode("PATH").InnerText;
                    // The pattern matches descendants only; the row itself is added by ID to the
                    // same read.
                    Path = Path + ".%";
                     StrBld = new StringBuilder();
                     // The IN list starts with the row's own ID, so the row is deleted with its
                     // subtree even if the read returns only descendants.
                     StrBld.AppendFormat("(");
                     StrBld.AppendFormat(NamedHierarchyElement.SelectSingleNode("NAMEDHIERARCHYID").InnerText);

                     GenerateFieldCollectionXML("NAMEDHIERARCHYID", ref Fields);

                     // Reads the IDs of every descendant, plus the row itself by ID, to build the
                     // list of rows to delete.
                     if ((OMErrorObj = OMDataManager.DataProvider.AddClause("PATH", OMFieldDataType.STRING, OMOperator.LIKE, Path, OMConjunction.OR)) == null)
                     {
                         if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                         {
                             if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", Fields, ref ReadAll)) != null)
                             {
                                 returnError = new OMError(OMErrorCodes.DELETE, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                 return returnError;
                             }
                         }
                     }
                     if (OMErrorObj != null)
                         return OMErrorObj;
                     if (ReadAll != null)
                     {
                         NamedHierarchyDOM.LoadXml(ReadAll);
                         NamedHierarchyElement = NamedHierarchyDOM.DocumentElement;
                         IDList = NamedHierarchyElement.SelectNodes("//NAMEDHIERARCHYID");
                         Seperator = ",";

                         // Each returned ID is appended after a comma: own ID 25 with returned 26
                         // and 27 gives (25,26,27). A repeated ID does no harm in an IN test.
                         foreach (XmlNode IDNode in IDList)
                         {
                             StrBld.AppendFormat("{0}{1}", Seperator, IDNode.InnerText);
                         }
                         StrBld.AppendFormat(")");

                         //We have to check whether any fields are associated with the NamedHierarchy and the NamedHierarchy Values. If so the delete shoud not be allowed.
                         if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.IN, StrBld.ToString(), OMConjunction.AND)) == null)
                         {
                             // ReadResult is reused here. A non-null result means some field is
                             // still associated with a node in the subtree.
                             if ((OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("ASSOFIELDNAMEDHIERARCHY", "ALOM_ASSOFIELDNAMEDHIERARCHY", "", ref ReadResult)) != null)
                             {
                                 returnError = new OMError(OMErrorCodes.DELETE, "Association Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                 return returnError;
                             }
                         }
                         if (OMErrorObj != null)
                             return OMErrorObj;
                         // Any association blocks the delete before anything is written, so
                         // transactionfailed stays false.
                         if (ReadResult != null)
                         {
                             returnError = new OMError(OMErrorCodes.DELETE, "Field-NamedHierarchy Association exsists", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                             return returnError;
                         }

                         // All rows in the IN list are deleted in one statement.
                         if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.IN, StrBld.ToString(), OMConjunction.AND)) == null)
                         {
                             if ((OMErrorObj = OMDataManager.DataProvider.DeleteRecord("ALOM_NAMEDHIERARCHY")) != null)
                             {
                                 transactionfailed = true;
                                 returnError = new OMError(OMErrorCodes.DELETE, "NamedHierarchy Deletion Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                 return returnError;
                             }
                         }
                         if (OMErrorObj != null)
                             return OMErrorObj;
                         // Closes the gap in sibling order under the same parent. Deleting order 2
                         // among 1 to 4 turns 3 into 2 and 4 into 3. The numeric conversions make
                         // sure only numbers go into the statement, and throw on anything else.
                         deleteFilter = "update ALOM_NAMEDHIERARCHY set DEFAULTORDER = DEFAULTORDER - 1 where DEFAULTORDER > " + Convert.ToInt64(DefaultOrder) + " AND PARENTID = " + Convert.ToUInt64(ParentID) ;
                         if ((OMErrorObj = OMDataManager.DataProvider.Execute(deleteFilter)) != null)
                         {
                             transactionfailed = true;
                             returnError = new OMError(OMErrorCodes.DELETE, "Default Order updation for Named Hierarchy values failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                             return returnError;
                         }
                     }
                     else
                     {
                         // Reached when the subtree read returns nothing. The row is then deleted
                         // by ID alone, without the association check or the order shift done in
                         // the branch above.
                         if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                         {
                             if ((OMErrorObj = OMDataManager.DataProvider.DeleteRecord("ALOM_NAMEDHIERARCHY")) != null)
                             {
                                 transactionfailed = true;
                                 returnError = new OMError(OMErrorCodes.DELETE, "NamedHierarchy Deletion Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                 return returnError;
                             }
                         }
                         if (OMErrorObj != null)
                             return OMErrorObj;
                     }
                     // ParentID is compared as text, so only the exact string 0 marks a top-level
                     // row. For any other row, the parent's NOOFCHILDREN is lowered by one.
                     if (ParentID != "0")
                     {
                         deleteFilter = "update ALOM_NAMEDHIERARCHY set NOOFCHILDREN = NOOFCHILDREN - 1 where NAMEDHIERARCHYID = " + Convert.ToUInt64(ParentID) ;
                         if ((OMErrorObj = OMDataManager.DataProvider.Execute(deleteFilter)) != null)
                         {
                             transactionfailed = true;
                             returnError = new OMError(OMErrorCodes.DELETE, "Parent updation failed Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                             return returnError;
                         }
                     }
                }
                else
                {
                    // A missing row counts as a failure, so an owned manager is rolled back.
                    transactionfailed = true;
                    returnError = new OMError(OMErrorCodes.DELETE, "NamedHierarchy Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                    return returnError;
                }

                // Commits only a manager this call created.
                if (bCreatedConn) { OMDataManager.DataProvider.Commit();  }

                if (OMDataManager.TraceEnabled)
                {
                    if (StrBld == null)
                    {
                        StrBld = new StringBuilder();
                    }
                    else
                    {
                        StrBld.Remove(0, StrBld.Length);
                    }
                    StrBld.AppendFormat("Exiting Update Method of Named Hierarchy");
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }

                return null;
            }
            catch (Exception AppError)
            {
                transactionfailed = true;
                StrBld = new StringBuilder();
                StrBld.AppendFormat("public OMError Delete(ulong NamedHierarchyID) : NamedHierarchyID = {0}", NamedHierarchyID);
                returnError = new OMError(OMErrorCodes.DELETE, "NamedHierarchy deletion Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, StrBld.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                // RollBack runs only for an owned manager after a failure, and Close runs for
                // every owned manager.
                if (bCreatedConn)
                {
                    if (transactionfailed)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
                if (bCreatedConn) { OMDataManager.DataProvider.Close();  }

            }
        }
        #endregion

        #region ReadBySchemaID
        /// <summary>
        /// To Read a Named Hierarchy given with the Field associated with a particular Schema 
        /// This function will return an error if the Named Hierarchy to be read doesn't exsist/ field is not assocaited with the given schema
        /// </summary>
        /// <param name="SchemaID">ID of the Schema to which the field is associated with</param>
        /// <param name="NamedHierarchyXML">The NamedHierarchy read would be returned in this string</param>
        /// <returns>Returns OMError if operation fails, else returns null</returns>

        public OMError ReadBySchemaID(UInt64 SchemaID, ref string NamedHierarchyXML)
        {
            OMError returnError = null;
            OMError objError = null;
            bool bCreatedConn = false;
            String NamedHierarchyID = null;
            UInt64 ID = 0;
            XmlDocument IDDOM;
            XmlNode IDNode;
            AssoFieldNamedHierarchy assoobj = null;
            StringBuilder StrBld = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bCreatedConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrBld = new StringBuilder();
                    StrBld.AppendFormat("Entered ReadBySchemaID Method of Named Hierarchy : Input Parameters : SchemaID = {0}", SchemaID);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                // The association object gets this call's manager, so its reads share the same
                // connection.
                assoobj = new AssoFieldNamedHierarchy(OMDataManager);

                if ((objError = assoobj.ReadBySchemaID(SchemaID, ref NamedHierarchyID)) == null)
                {
                    if (NamedHierarchyID != null)
                    {
                        IDDOM = new XmlDocument();
                        IDDOM.LoadXml(NamedHierarchyID);
                        // Only the first NAMEDHIERARCHYID in the association result is used, even
                        // if several are returned.
                        IDNode = IDDOM.SelectSingleNode("//NAMEDHIERARCHYID");

                        ID = UInt64.Parse(IDNode.InnerText);

                        // Read is called with ObsoleteFlag true, so obsolete values are included.
                        // Any failure of that read is reported as NOTFOUND, keeping its details.
                        if ((objError = Read(ID, true, ref NamedHierarchyXML)) != null)
                        {
                            returnError = new OMError(OMErrorCodes.NOTFOUND, "NamedHierarchy Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                            return returnError;
                        }
                    }
                    else
                    {
                        returnError = new OMError(OMErrorCodes.NOTFOUND, "Association Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                        return returnError;
                    }
                }
                else
                {
                    returnError = new OMError(OMErrorCodes.SELECT, "Association Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                    return returnError;
                }

                if (OMDataManager.TraceEnabled)
                {
                    if (StrBld == null)
                    {
                        StrBld = new StringBuilder();
                    }
                    else
                    {
                        StrBld.Remove(0, StrBld.Length);
                    }
                    StrBld.AppendFormat("Exiting ReadBySchemaID Method of Named Hierarchy : Output Parameters : NamedHierarchyXML = {0}", NamedHierarchyXML);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }

                return null;
            }
            catch (Exception AppError)
            {
                StrBld = new StringBuilder();
                StrBld.AppendFormat(" public OMError ReadBySchemaID(ulong SchemaID, ref string NamedHierarchyXML) : SchemaID = {0}", SchemaID);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, StrBld.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (bCreatedConn) { OMDataManager.DataProvider.Close(); }
            }
        }
        #endregion

        #region ReadByObjectTypeID
        /// <summary>
        /// To Read a Named Hierarchy given with the ObjectTypeID.
        /// This function will return an error if the Named Hierarchy to be read doesn't exsist/ header is not assocaited With the given ObjectTypeID
        /// </summary>
        /// <param name="ObjectTypeID">ObjectTypeID of the NHeader</param>
        /// <param name="NamedHierarchyCollectionXML">The NamedHierarchyCollectionXML read would be returned in this string</param>
        public OMError ReadByObjectTypeID(UInt64 ObjectTypeID, ref String NamedHierarchyCollectionXML)
        {
            OMError returnError = null;
            OMError objError = null;
            bool bCreatedConn = false;
            XmlDocument NamedHierarchyIDCollectionDom = null;
            XmlDocument IDDocument = null;
            XmlElement IDCollectionElement = null;
            XmlElement IDElement = null;
            XmlNodeList NamedHierarchyIDNodes = null;
            String NamedHierarchyIDCollectionXML = null;
            AssoFieldNamedHierarchy assoobj=null;
            StringBuilder StrBld = null;

            try
            {
                if (OMDataManager== null)
                {
                    OMDataManager= new DataManager(TenantName);
                    bCreatedConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    StrBld = new StringBuilder();
                    StrBld.AppendFormat("Entered ReadByObjectTypeID Method of Named Hierarchy : Input Parameters : ObjectTypeID = {0}", ObjectTypeID);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                // Resolves all hierarchy IDs associated with the object type, then reads those
                // rows through ReadByIDList on the same manager.
                assoobj = new AssoFieldNamedHierarchy(OMDataManager);
                if ((objError = assoobj.ReadByObectTypeID(ObjectTypeID,ref NamedHierarchyIDCollectionXML)) == null)
                {
                    if (NamedHierarchyIDCollectionXML != null)
                    {
                        IDDocument = new XmlDocument();
                        IDDocument.LoadXml(NamedHierarchyIDCollectionXML);
                        // Every NAMEDHIERARCHYID found in the association result is copied into an
                        // ID element. ReadByIDList selects ID elements anywhere in the document,
                        // so the IDCOLLECTION name does not matter to it.
                        NamedHierarchyIDNodes = IDDocument.SelectNodes("//NAMEDHIERARCHYID");

                        NamedHierarchyIDCollectionDom = new XmlDocument();
                        IDCollectionElement = NamedHierarchyIDCollectionDom.CreateElement("IDCOLLECTION");

                        NamedHierarchyIDCollectionDom.AppendChild(IDCollectionElement);

                        foreach (XmlNode NamedHierarchyIDNode in NamedHierarchyIDNodes)
                        {
                            IDElement = NamedHierarchyIDCollectionDom.CreateElement("ID");

                            IDElement.InnerText = NamedHierarchyIDNode.InnerText;

                            IDCollectionElement.AppendChild(IDElement);
                        }

                        // ReadByIDList finds OMDataManager set and leaves the closing to this
                        // method.
                        if ((objError = ReadByIDList(IDCollectionElement.OuterXml, ref NamedHierarchyCollectionXML)) != null)
                        {
                            returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                            return returnError;
                        }
                        if (NamedHierarchyCollectionXML == null)
                        {
                            returnError = new OMError(OMErrorCodes.NOTFOUND, "NamedHierarchy Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                            return returnError;
                        }
                    }
                    else
                    {
                        returnError = new OMError(OMErrorCodes.NOTFOUND, "Association Not Found", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                        return returnError;
                    }
                }
                else
                {
                    returnError = new OMError(OMErrorCodes.SELECT, "Association Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                    return returnError;
                }

                if (OMDataManager.TraceEnabled)
                {
                    if (StrBld == null)
                    {
                        StrBld = new StringBuilder();
                    }
                    else
                    {
                        StrBld.Remove(0, StrBld.Length);
                    }
                    StrBld.Remove(0, StrBld.Length);
                    StrBld.AppendFormat("Exiting ReadByObjectTypeID Method of Named Hierarchy : Output Parameters : NamedHierarchyCollectionXML = {0}", NamedHierarchyCollectionXML);
                    Diagnostic.ExceptionTracing.TraceLog(StrBld.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
              
                return null;
            }
            catch (Exception AppError)
            {
                StrBld = new StringBuilder();
                StrBld.AppendFormat("public OMError ReadByObjectTypeID(ulong ObjectTypeID, ref string NamedHierarchyCollectionXML) : ObjectTypeID = {0}", ObjectTypeID);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, StrBld.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (bCreatedConn) { OMDataManager.DataProvider.Close(); }
            }
        }
        #endregion

        /// <summary>
        /// Adds a new NamedHierarchyValue node to the database
        /// </summary>
        /// <param name="ParentNamedHierarchyID">Specify the parent nhv to which the newly created node has to be attached to</param>
        /// <param name="NamedHierarchyID">The ID of the NamedHierarchyValue node</param>
        /// <param name="NHValue">The Value associated with the named hierarchy id</param>
        /// <param name="NHDescription">The Description associated with the named hierarchy id</param>
        /// <returns>returns an OMError is the function fails</returns>
        public OMError AddNamedHierarchyValue(UInt64 ParentNamedHierarchyID, UInt64 NamedHierarchyID, String NHValue, string NHDescription)
        {
            StringBuilder sbNamedHierarchy = null;
            XmlDocument readResultDoc = null;
            string readResult = null;
            XmlNode xmlnodeNoOfChild = null;
            XmlNode xmlnodeNamedHierarchyPath = null;
            string parentNamedHierarchyPath = null;
            long iNoOfChild = 0;
            StringBuilder strBuild = null;
            bool createConn = false;
            OMError OMErrorObj =null;
            OMError returnError = null;
            StringBuilder objTrace = null;
            String BuiltIn = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    createConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    objTrace = new StringBuilder();
                    objTrace.AppendFormat("Entered AddNamedHieararchyValue Method of Named Hierarchy : Input Parameters : ParentNamedHierarchyID = {0} : NamedHierarchyID = {1} : NHValue = {2} : NHDescription = {3}", ParentNamedHierarchyID, NamedHierarchyID, NHValue, NHDescription);
                    Diagnostic.ExceptionTracing.TraceLog(objTrace.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                // Parent 0 creates a top-level row. No read happens, so iNoOfChild stays 0 and
                // BuiltIn stays null.
                if (ParentNamedHierarchyID == 0)
                {
                    parentNamedHierarchyPath = NamedHierarchyID.ToString();             
                }
                else
                {
                    if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, ParentNamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                    {
                        // The whole parent row is read for its PATH, NOOFCHILDREN and ISBUILTIN.
                        if ((OMErrorObj = OMDataManager.DataProvider.ReadRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", "", ref readResult)) != null)
                        {
                            returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                            return returnError;
                        }
                    }
                }


                readResultDoc = new XmlDocument();

                if (readResult != null && readResult != "")
                {
                    readResultDoc.LoadXml(readResult);
                    xmlnodeNoOfChild = readResultDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/NOOFCHILDREN");
                    // The parent's count plus one becomes both the new row's DEFAULTORDER and the
                    // parent's new NOOFCHILDREN. A parent with 3 children gives order 4 and a
                    // count of 4.
                    iNoOfChild = long.Parse(xmlnodeNoOfChild.InnerText);
                    iNoOfChild++;
                    xmlnodeNoOfChild.InnerText = iNoOfChild.ToString();

                    xmlnodeNamedHierarchyPath = readResultDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/PATH");

                    parentNamedHierarchyPath = xmlnodeNamedHierarchyPath.InnerText;
                    // The new value inherits the parent's ISBUILTIN, so a flag set on a hierarchy
                    // reaches values added later.
                    BuiltIn = readResultDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/ISBUILTIN").InnerText;
                    if (BuiltIn == null)
                    {
                        BuiltIn = "0";
                    }
                }


                // The record is assembled as text, with PATH, ISBUILTIN and the counts filled in
                // from the parent.
                sbNamedHierarchy = new StringBuilder();
                sbNamedHierarchy.Append("<NAMEDHIERARCHYVALUE>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<NAMEDHIERARCHYID>", NamedHierarchyID.ToString(), "</NAMEDHIERARCHYID>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<NAME>", NHValue, "</NAME>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<DESCRIPTION>", NHDescription, "</DESCRIPTION>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<PARENTID>", ParentNamedHierarchyID.ToString(), "</PARENTID>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<OBSOLETE>", "FALSE", "</OBSOLETE>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<NOOFCHILDREN>","0","</NOOFCHILDREN>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<DEFAULTORDER>", iNoOfChild.ToString(), "</DEFAULTORDER>");
                // A top-level row's path is its own ID. A child's path extends the parent's: 25.27
                // and ID 40 give 25.27.40.
                if (parentNamedHierarchyPath == "" || ParentNamedHierarchyID == 0)
                {
                    parentNamedHierarchyPath = NamedHierarchyID.ToString();
                }
                else
                {
                    parentNamedHierarchyPath = parentNamedHierarchyPath + "." + NamedHierarchyID.ToString();
                }
                // A null BuiltIn formats as empty text, so a top-level row created here has an
                // empty ISBUILTIN element.
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<ISBUILTIN>", BuiltIn, "</ISBUILTIN>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<PATH>", parentNamedHierarchyPath, "</PATH>");
                sbNamedHierarchy.Append("</NAMEDHIERARCHYVALUE>");

                if ((OMErrorObj = OMDataManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", sbNamedHierarchy.ToString())) != null)
                {
                    returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Creation Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return returnError;
                }

                // The parent's child count is written as the incremented value. When the parent is
                // 0, this statement names ID 0 with a count of 0.
                strBuild = new StringBuilder();
                strBuild.Remove(0, strBuild.Length);
                strBuild.AppendFormat("Update ALOM_NAMEDHIERARCHY set NOOFCHILDREN = {0} where NAMEDHIERARCHYID = {1}", iNoOfChild.ToString(), ParentNamedHierarchyID.ToString());
                if ((OMErrorObj = OMDataManager.DataProvider.Execute(strBuild.ToString())) != null)
                {
                    returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return returnError;
                }
                return null;
            }
            catch (Exception AppError)
            {
                objTrace = new StringBuilder();
                objTrace.AppendFormat("Entered AddNamedHieararchyValue Method of Named Hierarchy : Input Parameters : ParentNamedHierarchyID = {0} : NamedHierarchyID = {1} : NHValue = {2} : NHDescription = {3}", ParentNamedHierarchyID, NamedHierarchyID, NHValue, NHDescription);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, objTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (createConn)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Adds a new NamedHierarchyValue node to the database with the given display order
        /// </summary>
        /// <param name="ParentNamedHierarchyID">Specify the parent nhv to which the newly created node has to be attached to</param>
        /// <param name="NamedHierarchyID">The ID of the NamedHierarchyValue node</param>
        /// <param name="NHValue">The Value associated with the named hierarchy id</param>
        /// <param name="NHDescription">The Description associated with the named hierarchy id</param>
        /// <param name="DisplayOrder">The default order of the new node</param>
        /// <returns>returns an OMError is the function fails</returns>
        public OMError AddNamedHierarchyValueEx(UInt64 ParentNamedHierarchyID, UInt64 NamedHierarchyID, String NHValue, string NHDescription,string DisplayOrder)
        {
            StringBuilder sbNamedHierarchy = null;
            XmlDocument readResultDoc = null;
            string readResult = null;
            XmlNode xmlnodeNoOfChild = null;
            XmlNode xmlnodeNamedHierarchyPath = null;
            string parentNamedHierarchyPath = null;
            long iNoOfChild = 0;
            StringBuilder strBuild = null;
            bool createConn = false;
            OMError OMErrorObj = null;
            OMError returnError = null;
            StringBuilder objTrace = null;
            string BuiltIn = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    createConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    objTrace = new StringBuilder();
                    objTrace.AppendFormat("Entered AddNamedHierarchyValueEx Method of Named Hierarchy : Input Parameters : ParentNamedHierarchyID = {0} : NamedHierarchyID = {1} : NHValue = {2} : NHDescription = {3} : DisplayOrder = {4}", ParentNamedHierarchyID, NamedHierarchyID, NHValue, NHDescription, DisplayOrder);
                    Diagnostic.ExceptionTracing.TraceLog(objTrace.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }
                // Same flow as AddNamedHierarchyValue, except that DEFAULTORDER comes from
                // DisplayOrder, not from the parent's count.
                if (ParentNamedHierarchyID == 0)
                {
                    parentNamedHierarchyPath = NamedHierarchyID.ToString();
                }
                else
                {
                    if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, ParentNamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                    {
                        if ((OMErrorObj = OMDataManager.DataProvider.ReadRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", "", ref readResult)) != null)
                        {
                            returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                            return returnError;
                        }
                    }
                }

                readResultDoc = new XmlDocument();

                if (readResult != null && readResult != "")
                {
                    readResultDoc.LoadXml(readResult);
                    xmlnodeNoOfChild = readResultDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/NOOFCHILDREN");
                    // The parent's count is still raised by one and written back below, whatever
                    // DisplayOrder says.
                    iNoOfChild = long.Parse(xmlnodeNoOfChild.InnerText);
                    iNoOfChild++;
                    xmlnodeNoOfChild.InnerText = iNoOfChild.ToString();

                    xmlnodeNamedHierarchyPath = readResultDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/PATH");

                    parentNamedHierarchyPath = xmlnodeNamedHierarchyPath.InnerText;
                    BuiltIn = readResultDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/ISBUILTIN").InnerText;
                    if (BuiltIn == null)
                    {
                        BuiltIn = "0";
                    }
                }


                sbNamedHierarchy = new StringBuilder();
                sbNamedHierarchy.Append("<NAMEDHIERARCHYVALUE>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<NAMEDHIERARCHYID>", NamedHierarchyID.ToString(), "</NAMEDHIERARCHYID>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<NAME>", NHValue, "</NAME>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<DESCRIPTION>", NHDescription, "</DESCRIPTION>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<PARENTID>", ParentNamedHierarchyID.ToString(), "</PARENTID>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<OBSOLETE>", "FALSE", "</OBSOLETE>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<NOOFCHILDREN>", "0", "</NOOFCHILDREN>");
                // DisplayOrder is written as given. Siblings with the same or a later order are
                // not shifted.
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<DEFAULTORDER>", DisplayOrder, "</DEFAULTORDER>");
                if (parentNamedHierarchyPath == "" || ParentNamedHierarchyID == 0)
                {
                    parentNamedHierarchyPath = NamedHierarchyID.ToString();
                }
                else
                {
                    parentNamedHierarchyPath = parentNamedHierarchyPath + "." + NamedHierarchyID.ToString();
                }
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<ISBUILTIN>", BuiltIn, "</ISBUILTIN>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<PATH>", parentNamedHierarchyPath, "</PATH>");
                sbNamedHierarchy.Append("</NAMEDHIERARCHYVALUE>");

                if ((OMErrorObj = OMDataManager.DataProvider.CreateRecord("ALOM_NAMEDHIERARCHY", sbNamedHierarchy.ToString())) != null)
                {
                    returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Creation Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return returnError;
                }

                strBuild = new StringBuilder();
                strBuild.Remove(0, strBuild.Length);
                // Only NOOFCHILDREN of the parent changes; its other columns are left as they are.
                strBuild.AppendFormat("Update ALOM_NAMEDHIERARCHY set NOOFCHILDREN = {0} where NAMEDHIERARCHYID = {1}", iNoOfChild.ToString(), ParentNamedHierarchyID.ToString());
                if ((OMErrorObj = OMDataManager.DataProvider.Execute(strBuild.ToString())) != null)
                {
                    returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Modification Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return returnError;
                }
                return null;
            }
            catch (Exception AppError)
            {
                objTrace = new StringBuilder();
                objTrace.AppendFormat("Entered AddNamedHierarchyValueEx Method of Named Hierarchy : Input Parameters : ParentNamedHierarchyID = {0} : NamedHierarchyID = {1} : NHValue = {2} : NHDescription = {3} : DisplayOrder = {4}", ParentNamedHierarchyID, NamedHierarchyID, NHValue, NHDescription,DisplayOrder);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, objTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (createConn)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// This function takes in the parameters and updates the Named Hierarchy Node
        /// </summary>
        /// <param name="NamedHierarchyID">The ID of the NamedHierarchyValue ndoe</param>
        /// <param name="NHValue">The Value associated with the named hierarchy id</param>
        /// <param name="NHDescription">The Description associated with the named hierarchy id</param>
        /// <param name="IsObselete">Specify the IsObselete flag</param>
        /// <returns>Retruns an OMError is the function fails</returns>
        public OMError UpdateNamedHierarchyValue(UInt64 NamedHierarchyID, String NHValue, string NHDescription, Boolean IsObselete)
        {
            StringBuilder sbNamedHierarchy = null;
            XmlDocument readResultDoc = null;
            String readResult = null;
            bool createConn = false;
            OMError OMErrorObj = null;
            OMError returnError = null;
            UInt64 parentid = 0;
            String OBSELETE = null;
            Boolean NamedHierarchyExsists = false;
            StringBuilder objTrace = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    createConn = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    objTrace = new StringBuilder();
                    objTrace.AppendFormat("Entered UpdateNamedHierarchyValue Method of Named Hierarchy : Input Parameters : ParentNamedHierarchyID = {0} : NHValue = {1} : NHDescription = {2}", NamedHierarchyID, NHValue, NHDescription);
                    Diagnostic.ExceptionTracing.TraceLog(objTrace.ToString(), "NAMEDHIERARCHY", TenantName, System.DateTime.Now);
                }

                // The row is read only to learn its PARENTID. A missing row leaves parentid at 0.
                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                {
                    if ((OMErrorObj = OMDataManager.DataProvider.ReadRecord("NAMEDHIERARCHYVALUE", "ALOM_NAMEDHIERARCHY", "", ref readResult)) != null)
                    {
                        returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy Read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                        return returnError;
                    }
                }
                readResultDoc = new XmlDocument();

                if (readResult != null && readResult != "")
                {
                    readResultDoc.LoadXml(readResult);
                    parentid = Convert.ToUInt64(readResultDoc.SelectSingleNode("NAMEDHIERARCHYVALUE/PARENTID").InnerText);
                }
                // Top-level rows, and rows that were not found, must keep a name no other
                // top-level row uses. The current ID is excluded, so an unchanged name passes.
                if (parentid == 0)
                {
                    if ((OMErrorObj = CheckWhetherNamedHierarchyAlreadyExsists(NamedHierarchyID.ToString(), NHValue, ref NamedHierarchyExsists)) == null)
                    {
                        if (NamedHierarchyExsists == true)
                        {
                            returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy with this name already exsists", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.NORMAL, null, null);
                            return returnError;
                        }
                    }
                }



                // Boolean.ToString gives True or False, and ToUpper turns these into TRUE and
                // FALSE, the values Read and ReadAll filter on.
                OBSELETE = IsObselete.ToString();
                sbNamedHierarchy = new StringBuilder();
                sbNamedHierarchy.Append("<NAMEDHIERARCHYVALUE>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<NAMEDHIERARCHYID>", NamedHierarchyID.ToString(), "</NAMEDHIERARCHYID>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<NAME>", NHValue, "</NAME>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<DESCRIPTION>", NHDescription, "</DESCRIPTION>");
                sbNamedHierarchy.AppendFormat("{0}{1}{2}", "<OBSOLETE>", OBSELETE.ToUpper(), "</OBSOLETE>");
                sbNamedHierarchy.Append("</NAMEDHIERARCHYVALUE>");
                // The provider's m_Clause is set to empty text before the clause for the update is
                // added.
                OMDataManager.DataProvider.m_Clause = "";
                // Only NAME, DESCRIPTION and OBSOLETE are sent, so PARENTID, PATH, order, counts
                // and ISBUILTIN stay as stored.
                if ((OMErrorObj = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.INT, OMOperator.EQUAL, NamedHierarchyID.ToString(), OMConjunction.AND)) == null)
                {
                    if ((OMErrorObj = OMDataManager.DataProvider.UpdateRecord("ALOM_NAMEDHIERARCHY", sbNamedHierarchy.ToString())) != null)
                    {
                        returnError = new OMError(OMErrorCodes.INSERT, "NamedHierarchy Creation Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                        return returnError;
                    }
                }

                return null;
            }
            catch (Exception AppError)
            {
                objTrace = new StringBuilder();
                objTrace.AppendFormat("public OMError UpdateNamedHierarchyValue Method of Named Hierarchy : Input Parameters : ParentNamedHierarchyID = {0} : NHValue = {1} : NHDescription = {2}", NamedHierarchyID, NHValue, NHDescription);
                returnError = new OMError(OMErrorCodes.SELECT, "NamedHierarchy read Failed", OMErrorObjectType.CLASS, "NamedHierarchy", OMErrorType.APP, AppError, objTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, returnError);
                return returnError;
            }
            finally
            {
                if (createConn)
                {
                    OMDataManager.DataProvider.Close();
                }
            }


        }
    }
}
