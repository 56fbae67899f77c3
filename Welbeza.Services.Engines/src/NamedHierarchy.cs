/*
 * Reads, creates, updates and deletes named hierarchies (lookup lists) by building a one-operation
 * request with Operation and OperationQueue and sending it through a new OMInterface made from the
 * UserID, Language and TenantName inherited from ALBaseEngine. The public lookup and edit methods
 * report failure through their return value: a non-null string is error XML, either from
 * OMInterface, built locally, or made by ALEngineError from a caught exception. Null means
 * success, and the data comes back through an out or ref string. The lookup readers chain two
 * calls: they read a collection of hierarchies, find the ROOT whose NAME equals the requested
 * name, take that ROOT's NAMEDHIERARCHYID and issue a READBYID for it. CreateNamedHierarchy first
 * runs setNamedHierarchyIDs so the root and every value carry an ID before the CREATE request is
 * built.
 */
using System;


using Welbeza.Framework;
using System.Xml;
using Welbeza.Diagnostic;
namespace Welbeza.Services.Engines
{
    // This class will be used for Lookup
    public class NamedHierarchy : ALBaseEngine
    {
        #region Constructors

        /// <summary>
        /// Leaves UserID at 0 and Language and TenantName null, as the base constructor sets them;
        /// every OMInterface below is built from these properties at call time, so it uses whatever
        /// values are set afterwards.
        /// </summary>
        public NamedHierarchy()
            : base()
        {
        }
        /// <summary>
        /// SessionID and SolutionName keep their defaults; nothing in this class reads them.
        /// </summary>
        public NamedHierarchy(ulong UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }

        #endregion Constructors

        /// <summary>
        /// This method is used to fetch the lookup data
        /// </summary>
        /// <param name="TypeName">Load Option</param>
        /// <param name="LookupName">Lookup name for which the values has to be fetched</param>
        /// <param name="LookUpXML">Fetched Lookup as Resultant Parameter</param>
        /// <returns>LookUpXML</returns>
        public string GetLookupData(string TypeName, string LookupName, out string LookUpXML)
        {
            OperationQueue OPQueueObj = null;
            Operation OperationObj = null;
            string inputXML = null;
            Welbeza.Framework.OMInterface OMInterfaceObj = null;
            string Xml = null;
            string errorXML = null;
            XmlDocument XMLDocumentObj = null;
            bool isEntity = false;
            bool isFacet = false;
            ulong TypeID = 0;

            string NamedHierarchyXML = null;
            XmlDocument NHXMLDoc = null;
            XmlNode NamedHierarchyNode = null;
            ulong NamedHierarchyID = 0;

            // An out parameter must be assigned before any return, including the early error
            // returns below, so it starts as null.
            LookUpXML = null;

            try
            {

                // TypeName is first tried as an entity type; an error from this attempt is not
                // returned but taken as the cue to try it as a facet type instead.
                OPQueueObj = new OperationQueue(false);
                OperationObj = new Operation("ENTITYTYPE", "READBYNAME");
                OperationObj.AddParameter("ENTITYTYPENAME", TypeName);
                OPQueueObj.AddOperation(OperationObj);
                inputXML = OPQueueObj.Xml;
                OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                errorXML = OMInterfaceObj.GetTypeData(inputXML, ref Xml);
                if (errorXML != null)
                {
                    // Facet-type fallback; if this also fails, its error is returned and the
                    // entity-type error is discarded.
                    OPQueueObj = new OperationQueue(false);
                    OperationObj = new Operation("FACETTYPE", "READBYNAME");
                    OperationObj.AddParameter("FACETTYPENAME", TypeName);
                    OPQueueObj.AddOperation(OperationObj);
                    inputXML = OPQueueObj.Xml;
                    OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                    errorXML = OMInterfaceObj.GetTypeData(inputXML, ref Xml);

                    if (errorXML != null)
                    {
                        return errorXML;
                    }
                    // The flags record which lookup succeeded and pick the READALLFOR operation
                    // below; each path that reaches here sets exactly one of them.
                    isFacet = true;

                }
                else
                {
                    isEntity = true;
                }
                // Xml holds the response of whichever read succeeded; it must have a TYPE root
                // with a TYPEID child, or the resulting NullReferenceException is turned into
                // error XML by the catch below.
                XMLDocumentObj = new XmlDocument();
                XMLDocumentObj.LoadXml(Xml);
                TypeID = Convert.ToUInt64(XMLDocumentObj.SelectSingleNode(@"TYPE/TYPEID").InnerText);

                OPQueueObj = new OperationQueue(false);

                if (isEntity)
                {
                    OperationObj = new Operation("NAMEDHIERARCHY", "READALLFORENTITYTYPE");
                    OperationObj.AddParameter("ENTITYTYPEID", TypeID.ToString());
                }
                else if (isFacet)
                {
                    OperationObj = new Operation("NAMEDHIERARCHY", "READALLFORFACETTYPE");
                    OperationObj.AddParameter("FACETTYPEID", TypeID.ToString());
                }

                OPQueueObj.AddOperation(OperationObj);
                inputXML = OPQueueObj.Xml;
                OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                // NamedHierarchyXML receives the collection of hierarchies tied to the entity or
                // facet type, which is then searched by name.
                errorXML = OMInterfaceObj.GetTypeData(inputXML, ref NamedHierarchyXML);
                if (errorXML != null)
                {
                    return errorXML;
                }

                if (errorXML == null)
                {
                    NHXMLDoc = new XmlDocument();
                    NHXMLDoc.LoadXml(NamedHierarchyXML);
                    // Matches a ROOT whose NAME text equals LookupName exactly; if several ROOTs
                    // share the name, SelectSingleNode takes the first one in document order.
                    NamedHierarchyNode = NHXMLDoc.SelectSingleNode(@"NAMEDHIERARCHYCOLLECTION/ROOT/NAME[text()='" + LookupName + "']");

                    if (NamedHierarchyNode != null)
                    {
                        // The ID is read from the NAMEDHIERARCHYID sibling under the same ROOT as
                        // the matched NAME.
                        NamedHierarchyID = Convert.ToUInt64(NamedHierarchyNode.ParentNode.SelectSingleNode(@"NAMEDHIERARCHYID").InnerText);
                        OPQueueObj = new OperationQueue(false);
                        OperationObj = new Operation("NAMEDHIERARCHY", "READBYID");
                        OperationObj.AddParameter("NAMEDHIERARCHYID", NamedHierarchyID.ToString());
                        // This overload always asks for obsolete values too; GetLookupDataEx lets
                        // the caller choose.
                        OperationObj.AddParameter("OBSOLETE", "TRUE");
                        OPQueueObj.AddOperation(OperationObj);
                        inputXML = OPQueueObj.Xml;
                        OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                        // On success LookUpXML is filled through the ref argument and the method
                        // falls through to return null.
                        errorXML = OMInterfaceObj.GetTypeData(inputXML, ref LookUpXML);

                        if (errorXML != null)
                        {
                            return errorXML;
                        }
                    }
                    else
                    {
                        // A missing name is reported with locally built error XML that quotes the
                        // lookup name, and no data is returned.
                        LookUpXML = null;
                        return "<ERROR><MESSAGE>LookUp named " + LookupName + " does not exist.</MESSAGE></ERROR>";
                    }
                }

                return null;

            }
            catch (Exception exc)
            {
                // Catches parse failures, missing nodes and failed ID conversions alike and turns
                // them into error XML, so no exception reaches the caller.
                errorXML = ALEngineError.PrepareExceptionXML(exc);
                return errorXML;
            }

        }

        /// <summary>
        /// This method is used to fetch the lookup data
        /// </summary>
        /// <param name="LookupName">Lookup name for which the values has to be fetched</param>
        /// <param name="LookUpXML">Fetched Lookup as Resultant Parameter</param>
        /// <returns></returns>
        public string GetLookupData(string LookupName, out string LookUpXML)
        {
            OperationQueue OPQueueObj = null;
            Operation OperationObj = null;
            string inputXML = null;
            Welbeza.Framework.OMInterface OMInterfaceObj = null;
            string errorXML = null;
            string NamedHierarchyXML = null;
            XmlDocument NHXMLDoc = null;
            XmlNode NamedHierarchyNode = null;
            ulong NamedHierarchyID = 0;

            LookUpXML = null;

            try
            {
                // Reads all named hierarchies, not just those of one type, including obsolete
                // ones, so the name search below covers the whole set.
                OPQueueObj = new OperationQueue(false);
                OperationObj = new Operation("NAMEDHIERARCHY", "READALL");
                OperationObj.AddParameter("OBSOLETE", "TRUE");
                OPQueueObj.AddOperation(OperationObj);
                inputXML = OPQueueObj.Xml;
                OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                errorXML = OMInterfaceObj.GetTypeData(inputXML, ref NamedHierarchyXML);

                // When READALL fails, the search is skipped and its error falls through to the
                // final return.
                if (errorXML == null)
                {
                    NHXMLDoc = new XmlDocument();
                    NHXMLDoc.LoadXml(NamedHierarchyXML);
                    NamedHierarchyNode = NHXMLDoc.SelectSingleNode(@"NAMEDHIERARCHYCOLLECTION/ROOT/NAME[text()='" + LookupName + "']");

                    if (NamedHierarchyNode != null)
                    {
                        NamedHierarchyID = Convert.ToUInt64(NamedHierarchyNode.ParentNode.SelectSingleNode(@"NAMEDHIERARCHYID").InnerText);
                        OPQueueObj = new OperationQueue(false);
                        OperationObj = new Operation("NAMEDHIERARCHY", "READBYID");
                        OperationObj.AddParameter("NAMEDHIERARCHYID", NamedHierarchyID.ToString());
                        OperationObj.AddParameter("OBSOLETE", "TRUE");
                        OPQueueObj.AddOperation(OperationObj);
                        inputXML = OPQueueObj.Xml;
                        OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                        errorXML = OMInterfaceObj.GetTypeData(inputXML, ref LookUpXML);

                        if (errorXML != null)
                        {
                            return errorXML;
                        }

                    }
                    else
                    {
                        LookUpXML = null;
                        return "<ERROR><MESSAGE>LookUp named " + LookupName + " does not exist.</MESSAGE></ERROR>";
                    }

                }

                // errorXML is null here when READBYID succeeded, since its own error returns
                // earlier, so this returns null on success and the READALL error otherwise.
                return errorXML;

            }
            catch (Exception exc)
            {
                errorXML = ALEngineError.PrepareExceptionXML(exc);
                return errorXML;
            }

        }

        /// <summary>
        /// This method is used to fetch the lookup data
        /// </summary>
        /// <param name="LookupName">Lookup name for which the values has to be fetched</param>
        /// <param name="GetObsoleteValues">Send all Obsolete also or not</param>
        /// <param name="LookUpXML">Fetched Lookup as Resultant Parameter</param>
        /// <returns></returns>
        public string GetLookupDataEx(string LookupName, bool GetObsoleteValues, out string LookUpXML)
        {
            OperationQueue OPQueueObj = null;
            Operation OperationObj = null;
            string inputXML = null;
            Welbeza.Framework.OMInterface OMInterfaceObj = null;
            string errorXML = null;
            string NamedHierarchyXML = null;
            XmlDocument NHXMLDoc = null;
            XmlNode NamedHierarchyNode = null;
            ulong NamedHierarchyID = 0;

            LookUpXML = null;

            try
            {
                // The search read still includes obsolete hierarchies; GetObsoleteValues only
                // affects which values the READBYID call returns.
                OPQueueObj = new OperationQueue(false);
                OperationObj = new Operation("NAMEDHIERARCHY", "READALL");
                OperationObj.AddParameter("OBSOLETE", "TRUE");
                OPQueueObj.AddOperation(OperationObj);
                inputXML = OPQueueObj.Xml;
                OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                errorXML = OMInterfaceObj.GetTypeData(inputXML, ref NamedHierarchyXML);
                if (errorXML != null)
                {
                    return errorXML;
                }

                if (errorXML == null)
                {

                    NHXMLDoc = new XmlDocument();

                    NHXMLDoc.LoadXml(NamedHierarchyXML);

                    NamedHierarchyNode = NHXMLDoc.SelectSingleNode(@"NAMEDHIERARCHYCOLLECTION/ROOT/NAME[text()='" + LookupName + "']");

                    if (NamedHierarchyNode != null)
                    {
                        NamedHierarchyID = Convert.ToUInt64(NamedHierarchyNode.ParentNode.SelectSingleNode(@"NAMEDHIERARCHYID").InnerText);

                        OPQueueObj = new OperationQueue(false);

                        OperationObj = new Operation("NAMEDHIERARCHY", "READBYID");
                        OperationObj.AddParameter("NAMEDHIERARCHYID", NamedHierarchyID.ToString());
                        // bool.ToString gives "True" or "False"; upper-casing turns these into the
                        // "TRUE"/"FALSE" literals used by the other requests in this class.
                        OperationObj.AddParameter("OBSOLETE", GetObsoleteValues.ToString().ToUpper());
                        OPQueueObj.AddOperation(OperationObj);
                        inputXML = OPQueueObj.Xml;
                        OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);
                        errorXML = OMInterfaceObj.GetTypeData(inputXML, ref LookUpXML);

                        if (errorXML != null)
                        {
                            return errorXML;
                        }
                    }
                    else
                    {
                        LookUpXML = null;
                        return "<ERROR><MESSAGE>LookUp named " + LookupName + " does not exist.</MESSAGE></ERROR>";
                    }
                }

                return null;

            }
            catch (Exception exc)
            {
                errorXML = ALEngineError.PrepareExceptionXML(exc);
                return errorXML;
            }

        }
        /// <summary>
        /// This method is used to create the lookup
        /// </summary>
        /// <param name="NamedHierarchyXML">Contain 'Named Hierarchy' to be created</param>
        /// <returns nullable="true">Output XML containing newly created named hierarchy or  Error Xml if operation is not successful</returns>
        public string CreateNamedHierarchy(ref string NamedHierarchyXML)
        {
            OperationQueue OPQueueObj = null;
            Operation OperationObj = null;
            string inputXML = null;
            Welbeza.Framework.OMInterface OMInterfaceObj = null;
            string errorXML = null;

            try
            {

                //Prepare the input XML using OperationQueue
                OPQueueObj = new OperationQueue(false);
                OperationObj = new Operation("NAMEDHIERARCHY", "CREATE");
                // IDs are added before the XML is copied into the request, so the created
                // hierarchy carries them; because the argument is passed by ref, the caller's
                // string already holds the added IDs even if the CREATE later fails.
                this.setNamedHierarchyIDs(ref NamedHierarchyXML);
                // Operation.AddParameter inserts the value as inner XML, so the hierarchy is
                // embedded as elements; it falls back to escaped text only when the value does not
                // parse as XML.
                OperationObj.AddParameter("INPUTXML", NamedHierarchyXML);

                OPQueueObj.AddOperation(OperationObj);
                inputXML = OPQueueObj.Xml;
                OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                // Execute takes the request by ref; on success the code uses the string it leaves
                // behind as the result and hands it back to the caller through NamedHierarchyXML.
                errorXML = OMInterfaceObj.Execute(ref inputXML);

                if (errorXML == null)
                {
                    NamedHierarchyXML = inputXML;
                }

                return errorXML;

            }
            catch (Exception exc)
            {
                errorXML = ALEngineError.PrepareExceptionXML(exc);
                return errorXML;
            }
        }


        /// <summary>
        /// Set the IDs for NamedHierarchy and NamedHierarchyValue if not set already
        /// </summary>
        /// <param name="NamedHierarchyXML">Reference parameter of NamedHierarchy XML </param>
        private void setNamedHierarchyIDs(ref string NamedHierarchyXML)
        {
            XmlDocument doc = null;
            XmlNode NamedHierarchyNode = null;
            XmlNode namedHierarchyIDNode = null;
            XmlNodeList allNamedHierarchyValueNodes = null;
            ulong Id=0;
            
            try
            {
                doc = new XmlDocument();
                doc.LoadXml(NamedHierarchyXML);

                // The document element is taken as the hierarchy itself, and only its direct
                // NAMEDHIERARCHYID child is checked; an existing ID is kept.
                NamedHierarchyNode = doc.DocumentElement;

                if (NamedHierarchyNode.SelectNodes("NAMEDHIERARCHYID").Count == 0)
                {
                    // Welbeza.UniqueID.Read supplies the new ID through its ref argument; the same
                    // variable is reused for each ID generated below.
                    Welbeza.UniqueID.Read(ref Id);
                    namedHierarchyIDNode = doc.CreateElement("NAMEDHIERARCHYID");
                    namedHierarchyIDNode.InnerText = Id.ToString();
                    NamedHierarchyNode.AppendChild(namedHierarchyIDNode);
                }
                // The descendant axis finds NAMEDHIERARCHYVALUE elements at any depth, so nested
                // values get IDs too. For example, a root that has an ID and two values, one of
                // them without an ID, gains exactly one new element, on that value.
                allNamedHierarchyValueNodes = doc.SelectNodes("//NAMEDHIERARCHYVALUE");

                foreach (XmlNode cNode in allNamedHierarchyValueNodes)
                {
                    if (cNode.SelectNodes("NAMEDHIERARCHYID").Count == 0)
                    {
                        Welbeza.UniqueID.Read(ref Id);
                        namedHierarchyIDNode = doc.CreateElement("NAMEDHIERARCHYID");
                        namedHierarchyIDNode.InnerText = Id.ToString();
                        cNode.AppendChild(namedHierarchyIDNode);
                    }
                }

                // The updated document is written back into the ref string so the caller sees the
                // added IDs.
                NamedHierarchyXML = doc.InnerXml;

            }
            catch (Exception exc)
            {
                // Exceptions go on to the caller; CreateNamedHierarchy, the only caller here,
                // turns them into error XML.
                throw exc;
            }

        }

        /// <summary>
        /// This method will be used to update the attributes of a named hierarchy and its values
        /// </summary>
        /// <param name="NamedHierarchyXML">This will contain named hierarchy full xml with updated values in moified values node</param>
        /// <returns>ErrorCollectionXML in case of error else Success XML</returns>

        public string UpdateNamedHierarchy(ref string NamedHierarchyXML, bool ModifyInstances)
        {
            OperationQueue OPQueueObj = null;
            Operation OperationObj = null;
            string inputXML = null;
            Welbeza.Framework.OMInterface OMInterfaceObj = null;
            string errorXML = null;

            try
            {

                //Prepare the input XML using OperationQueue
                OPQueueObj = new OperationQueue(false);
                OperationObj = new Operation("NAMEDHIERARCHY", "UPDATE");
                // Unlike CreateNamedHierarchy, no IDs are filled in before the update is sent.
                OperationObj.AddParameter("INPUTXML", NamedHierarchyXML);
                // ModifyInstances is sent as "True" or "False", without the upper-casing used in
                // GetLookupDataEx.
                OperationObj.AddParameter("MODIFYINSTANCES", ModifyInstances.ToString());
                OPQueueObj.AddOperation(OperationObj);
                inputXML = OPQueueObj.Xml;
                OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                errorXML = OMInterfaceObj.Execute(ref inputXML);

                if (errorXML == null)
                {
                    // As with create, a successful Execute's result string replaces the caller's
                    // XML; on error the caller's input is left unchanged.
                    NamedHierarchyXML = inputXML;
                }

                return errorXML;

            }
            catch (Exception exc)
            {
                errorXML = ALEngineError.PrepareExceptionXML(exc);
                return errorXML;
            }
        }

        /// <summary>
        /// This method will delete a named hierarchy
        /// </summary>
        /// <param name="NamedHierarchyID">NamedHierarchyID for which lookup has to be deleted</param>
        /// <returns>
        /// This method will return an ErrorCollectionXML in case of any error
        /// else returns null
        /// </returns>
        public string DeleteNamedHierarchy(ulong NamedHierarchyID)
        {

            OperationQueue OPQueueObj = null;
            Operation OperationObj = null;
            string inputXML = null;
            Welbeza.Framework.OMInterface OMInterfaceObj = null;
            string errorXML = null;

            try
            {
                // Only the ID is sent; the response string left in inputXML by Execute is not
                // passed back to the caller.
                OPQueueObj = new OperationQueue(false);
                OperationObj = new Operation("NAMEDHIERARCHY", "DELETE");
                OperationObj.AddParameter("NAMEDHIERARCHYID", NamedHierarchyID.ToString());
                OPQueueObj.AddOperation(OperationObj);
                inputXML = OPQueueObj.Xml;
                OMInterfaceObj = new Welbeza.Framework.OMInterface(UserID, Language, TenantName);

                errorXML = OMInterfaceObj.Execute(ref inputXML);

                return errorXML;
            }
            catch (Exception exc)
            {
                errorXML = ALEngineError.PrepareExceptionXML(exc);
                return errorXML;
            }
        }


        /// <summary>
        /// This engine method  is used to fetch the named hierarchy values ( lookups) from the OM cache.
        /// The named hierarchy must beloaded with the OM before fetching the data.
        /// </summary>
        /// <param name="NHName">name of the named hierarchy under which the values are stored.</param>
        /// <param name="IsObsolete">Get obsolete values also or not</param>
        /// <param name="IsOneLevel">Get values of Named Hierarchy at one level only or all the levels</param>
        /// <param name="NamedHierarchyXML">Resulting XML containing named hierarchy.</param>
        /// <returns>Error XML if operation fails.Else returns null.</returns>
        /// 
        public string GetNamedHierarchyValuesByName(string NHName, bool IsObsolete, bool IsOneLevel, ref string NamedHierarchyXML)
        {
            string err = null;
            OperationQueue queue = null;
            Operation op = null;
            OMInterface OM = null;

            try
            {
                queue = new OperationQueue(false);
                // The name is sent straight to READBYNAME, so no READALL search or ID lookup is
                // needed, unlike GetLookupData.
                op = new Operation("NAMEDHIERARCHY", "READBYNAME");
                op.AddParameter("NamedHierarchyName", NHName);
                // Both flags are sent explicitly as "TRUE" or "FALSE" rather than being left out
                // when false.
                if (IsObsolete)
                {
                    op.AddParameter("Obsolete", "TRUE");
                }
                else
                {
                    op.AddParameter("Obsolete", "FALSE");
                }
                if (IsOneLevel)
                {
                    op.AddParameter("IsOneLevel", "TRUE");
                }
                else
                {
                    op.AddParameter("IsOneLevel", "FALSE");
                }

                queue.AddOperation(op);
                OM = new OMInterface(this.UserID, this.Language, this.TenantName);
                // The result is written straight into the caller's ref string.
                err = OM.GetTypeData(queue.Xml, ref NamedHierarchyXML);

                if (err != null)
                {
                    // Unlike the other readers, an error from GetTypeData is passed through
                    // ALEngineError.PrepareErrorXML before being returned.
                    return ALEngineError.PrepareErrorXML(err);
                }

                return err; // No error
            }
            catch (Exception ex)
            {
                OM = null;
                // On an exception the ref output is cleared so the caller does not keep a partial
                // or stale result.
                NamedHierarchyXML = null;
                err = ALEngineError.PrepareExceptionXML(ex);
                return err;
            }
        }

        public string AddNamedHierarchyValue(string NHRootID, string ParentNHID, string value, ref string NHID, ref string NHXml)
        {
            string err = null;
            OperationQueue queue = null;
            Operation op = null;
            OMInterface OM = null;
            ulong id = 0;
            string Xml = null;

            try
            {
                // A null or empty value is skipped and null is returned, the same as success, with
                // NHID and NHXml left unchanged.
                if (System.String.IsNullOrEmpty(value))
                {
                    return (null);
                }

                queue = new OperationQueue(false);
                op = new Operation("NAMEDHIERARCHY", "ADDNAMEDHIERARCHYVALUE");

                // The new value's ID is generated locally and written to NHID before the request
                // is sent, so NHID holds it even when Execute then returns an error.
                Welbeza.UniqueID.Read(ref id);

                NHID = Convert.ToString(id);
                // The parent ID decides where in the hierarchy the new value is attached.
                op.AddParameter("PARENTNAMEDHIERARCHYID", ParentNHID);
                op.AddParameter("NAMEDHIERARCHYID", NHID);
                op.AddParameter("NAMEDHIERARCHYVALUE", value);

                queue.AddOperation(op);
                OM = new OMInterface(this.UserID, this.Language, this.TenantName);
                Xml = queue.Xml;
                err = OM.Execute(ref Xml);
                if (err != null)
                {
                    return err;
                }
                // NHXml is only updated on success; on an Execute error it keeps whatever the
                // caller passed in.
                NHXml = Xml;
                return err;
            }
            catch (Exception ex)
            {
                OM = null;
                // On an exception the generated ID is cleared, so a non-null NHID after a failure
                // comes only from an Execute error.
                NHID = null;
                err = ALEngineError.PrepareExceptionXML(ex);
                return err;
            }
        }

        public string GetNamedHierarchyValues(string NHID, bool IsObsolete, ref string NamedHierarchyXML)
        {
            string err = null;
            OperationQueue queue = null;
            Operation op = null;
            OMInterface OM = null;

            try
            {
                queue = new OperationQueue(false);
                op = new Operation("NAMEDHIERARCHY", "READBYID");
                // NHID is passed through as given, with no check that it converts to a number.
                op.AddParameter("NamedHierarchyID", NHID);
                if (IsObsolete)
                {
                    op.AddParameter("Obsolete", "TRUE");
                }
                else
                {
                    op.AddParameter("Obsolete", "FALSE");
                }

                queue.AddOperation(op);
                OM = new OMInterface(this.UserID, this.Language, this.TenantName);
                // The result is written straight into the caller's ref string; an error is
                // returned as is, not wrapped as in GetNamedHierarchyValuesByName.
                err = OM.GetTypeData(queue.Xml, ref NamedHierarchyXML);

                if (err != null)
                {
                    return err;
                }

                return err; // No error
            }
            catch (Exception ex)
            {
                OM = null;
                // As in GetNamedHierarchyValuesByName, the ref output is cleared on an exception.
                NamedHierarchyXML = null;
                err = ALEngineError.PrepareExceptionXML(ex);
                return err;
            }
        }

    }
}
