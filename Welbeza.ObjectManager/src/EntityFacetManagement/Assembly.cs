/*
 * Stores, lists and removes container-to-contained links in ALOM_ASSEMBLY. Associate checks the
 * relationship type against both type IDs, confirms the contained record exists when queries run
 * immediately, writes the row and, for entities, applies access-rule clauses to both sides. Most
 * removal methods delete rows through the DeleteAssembly overloads and, unless the stored link is
 * an ASSOCIATION, delete the contained entity or facet too. Every query is built by adding clauses
 * to the shared OMDataManager.DataProvider before the read or delete that uses them. In deferred
 * mode, inserts and deletions are also recorded in the provider's deferred data, which some
 * readers consult.
 */
using System;
using System.Xml;
using System.Text;
using System.Data;
using System.Xml.Schema;
using Welbeza.Diagnostic;
using Welbeza.DataAccessLayer;
using System.Collections;
using System.Collections.Specialized;

using Welbeza.ObjectManager.ETFTManagement;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.ObjectManager.OMCommon;

namespace Welbeza.ObjectManager.EntityFacetManagement
{
    /// <summary>
    /// Manages ALOM_ASSEMBLY rows, each linking a container object to a contained object under a
    /// relationship type. Public methods return null on success or an OMError, and most catch their
    /// own exceptions. A method that finds OMDataManager null creates one and owns it: update
    /// methods commit, or roll back when ErrorHappened is set, and read methods close it in
    /// finally. With a manager already present, they add clauses to its shared DataProvider and
    /// leave commit and close to the owner.
    /// </summary>
    internal class Assembly : ObjectManagerBase
    {
        #region Constructors
        public Assembly()
        {
        }
        /// <summary>
        /// UserID, CurrentLanguage and TenantName go to the base class. TenantName is what each
        /// method here passes to new DataManager and to ExceptionTracing, and UserID and
        /// CurrentLanguage are passed on to the Entity and Facet helpers that DisassociateEx and
        /// DisassociateEntities build.
        /// </summary>
        public Assembly(ulong UserID, string CurrentLanguage, string TenantName):base(UserID,CurrentLanguage,TenantName)
        {
        }
        public Assembly(DataManager DataManagerObj):base(DataManagerObj)
        {
        }
        public Assembly(DataManagerReader OMDataReader, DataManagerWriter OMDataWriter) : base(OMDataReader, OMDataWriter) { 
        }
        public Assembly(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Creates one ALOM_ASSEMBLY link from an ASSEMBLY document. The document holds TYPE,
        /// CONTAINERID, CONTAINSID, CONTAINERTYPEID and CONTAINSTYPEID, plus either
        /// RELATIONSHIPNAME or RELATIONSHIPTYPEID. Returns null on success. Exceptions come back as
        /// ASSEMBLY_CREATION_FAILED carrying the input XML.
        /// </summary>
        public OMError Associate(string InputXML)
        {

            // The three error variables are kept apart. objOMError holds errors this method builds
            // itself, ReturnError holds what the relationship lookup or a type read returned, and
            // ErrorReturn holds what a data-provider, authorization or deferred step returned,
            // often rewrapped as ASSEMBLY_CREATION_FAILED before it goes back.
            OMError objOMError = null;
            OMError ReturnError = null;
            OMError ErrorReturn = null; ;
            // AssemblyDoc is parsed from InputXML once and then edited in place when a
            // relationship name is resolved. Its InnerXml, not InputXML, is what CreateRecord
            // stores and what the deferred data records.
            XmlDocument AssemblyDoc = null;
            string Type = null;
            string ContainsID = null;
            string ContainerID = null;
            string ContainsTypeID = null;
            string ContainerTypeID = null;
            StringBuilder sbErrorString = null;
            // DataManagerFlag is true only when this call created OMDataManager. It gates both the
            // commit near the end and the rollback in finally, so a manager supplied by a caller
            // is never committed or rolled back here.
            bool DataManagerFlag = false;

            // The four IDs are parsed once and reused. The two type IDs feed the relationship
            // check and the authorization steps, ContainsIDValue drives the existence test, and
            // ContainerIDValue and ContainsIDValue name the entities that receive access-rule
            // clauses.
            ulong ContainerIDValue = 0;
            ulong ContainerTypeIDValue = 0;
            ulong ContainsIDValue = 0;
            ulong ContainsTypeIDValue = 0;

            bool ErrorHappened = false;

            // RelationName is set only when RELATIONSHIPNAME is present. It later decides whether
            // the name is resolved to a numeric ID and the document rewritten before it is stored.
            string RelationName = null;
            bool IsValid = false;
            string outputXML = null;
            XmlDocument loadXml = null;
            // ValidRelationShipID starts at 0 and is set either from RELATIONSHIPTYPEID in the
            // input or from the name lookup further down. ApplyAuthorizationForMember uses it to
            // pick the role tied to this relationship.
            ulong ValidRelationShipID = 0;

            XmlNode NodeAssemebly = null;

            // These three nodes point into AssemblyDoc during the rewrite step: the ASSEMBLY root,
            // any RELATIONSHIPTYPEID child already present, and the RELATIONSHIPNAME child that is
            // taken out.
            XmlNode tmpRelationShipID = null;
            XmlNode tmpRelationShipName = null;
            XmlElement RelationShipElement = null;
            string XPath = null;
            // IsExists is filled by DoesRecordExist in immediate mode only. Deferred mode skips
            // that check and never reads this flag.
            bool IsExists = false;

            try
            {
                // A null OMDataManager means this call owns the transaction. It commits at the
                // end, and the finally block rolls back when ErrorHappened is set. With a caller's
                // manager, neither happens and the caller decides.
                if (OMDataManager == null)
                {
                    // The new manager is bound to this instance's TenantName and kept in
                    // OMDataManager. The EntityType, FacetType, RelationshipType, AccessorRole,
                    // AccessRule and Authorization helpers built later in this call therefore all
                    // receive this same DataManager.
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;
                }

                AssemblyDoc = new XmlDocument();
                // LoadXml throws for malformed, empty or null input. That exception reaches the
                // catch, which reports ASSEMBLY_CREATION_FAILED with the raw InputXML appended to
                // the error text.
                AssemblyDoc.LoadXml(InputXML);

                // A missing element makes SelectSingleNode return null, and InnerText then throws.
                // Empty, negative or non-numeric ID text makes Convert.ToUInt64 throw. Both cases
                // end in the catch as ASSEMBLY_CREATION_FAILED.
                Type = AssemblyDoc.SelectSingleNode("ASSEMBLY/TYPE").InnerText;
                ContainerID = AssemblyDoc.SelectSingleNode("ASSEMBLY/CONTAINERID").InnerText;
                ContainsID = AssemblyDoc.SelectSingleNode("ASSEMBLY/CONTAINSID").InnerText;

                // Both type IDs are taken from the input as given. The validity check below
                // compares these caller-supplied type IDs with the relationship type's definition,
                // not with the stored instances.
                ContainerTypeID = AssemblyDoc.SelectSingleNode("ASSEMBLY/CONTAINERTYPEID").InnerText;
                ContainsTypeID = AssemblyDoc.SelectSingleNode("ASSEMBLY/CONTAINSTYPEID").InnerText;

                // Convert.ToUInt64 also throws OverflowException for a number above
                // ulong.MaxValue, such as 18446744073709551616. That case ends in the catch as
                // well.
                ContainerIDValue = Convert.ToUInt64(ContainerID);
                ContainerTypeIDValue = Convert.ToUInt64(ContainerTypeID);
                ContainsIDValue = Convert.ToUInt64(ContainsID);
                ContainsTypeIDValue = Convert.ToUInt64(ContainsTypeID);

                // RELATIONSHIPNAME wins when both elements are present. With neither, IsValid
                // stays false and the link is refused as "Association Type Not Found".
                if (AssemblyDoc.SelectSingleNode("ASSEMBLY/RELATIONSHIPNAME") != null)
                {
                    RelationName = AssemblyDoc.SelectSingleNode("ASSEMBLY/RELATIONSHIPNAME").InnerText;
                    // IsRelationshipValid decides whether this relationship type allows a
                    // container of ContainerTypeIDValue to hold something of ContainsTypeIDValue.
                    IsAssociationValidEx(ContainerTypeIDValue, ContainsTypeIDValue, RelationName, ref IsValid);

                }
                else if (AssemblyDoc.SelectSingleNode("ASSEMBLY/RELATIONSHIPTYPEID") != null)
                {
                    // A RELATIONSHIPTYPEID given directly is used as it stands. RelationName stays
                    // null, so the rewrite step below is skipped and the stored document keeps
                    // exactly the elements the caller sent.
                    ValidRelationShipID = Convert.ToUInt64(AssemblyDoc.SelectSingleNode("ASSEMBLY/RELATIONSHIPTYPEID").InnerText);
                    IsAssociationValidEx(ContainerTypeIDValue, ContainsTypeIDValue, ValidRelationShipID, ref IsValid);
                }

                // No record has been written yet when this returns.
                if (IsValid == false)
                {
                    // The rejection is INFORMATION type with no exception or XML attached, unlike
                    // the catch, which reports ERROR and appends the input. ErrorHappened is set,
                    // so an owned manager is rolled back even though nothing has been written yet.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, "Association Type Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    ErrorHappened = true;
                    return objOMError;
                }

                // A relationship name is turned into its numeric ID, and the document is rewritten
                // so the stored row carries RELATIONSHIPTYPEID and no RELATIONSHIPNAME.
                // ValidRelationShipID is also used below by ApplyAuthorizationForMember.
                if (RelationName != null && RelationName != "")
                {
                    // The name is looked up a second time, after the validity check, to obtain the
                    // numeric RELATIONSHIPTYPEID. Both the stored row and the authorization step
                    // need that number.
                    ReturnError = getRelationShipByName(RelationName, ref outputXML);
                    if (ReturnError == null && outputXML != null && outputXML != "")
                    {
                        loadXml = new XmlDocument();
                        loadXml.LoadXml(outputXML);
                        // Only RELATIONSHIPTYPEID is taken from the RELATIONSHIPTYPE document. A
                        // lookup result without that element makes InnerText throw, and the catch
                        // reports the failure.
                        ValidRelationShipID = Convert.ToUInt64(loadXml.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID").InnerText);
                        IsValid = true;
                        // RelationShipElement is the ASSEMBLY root inside AssemblyDoc itself.
                        // Appending and removing children through it therefore changes what
                        // AssemblyDoc.InnerXml yields for CreateRecord.
                        RelationShipElement = AssemblyDoc.SelectSingleNode("ASSEMBLY") as XmlElement;
                        tmpRelationShipID = AssemblyDoc.SelectSingleNode("ASSEMBLY/RELATIONSHIPTYPEID");
                        // An existing RELATIONSHIPTYPEID element is kept as it is. One is added
                        // only when absent.
                        if (tmpRelationShipID == null)
                        {
#pragma warning disable
                            NodeAssemebly = AssemblyDoc.CreateElement("RELATIONSHIPTYPEID");
#pragma warning restore
                            // The ID is written in plain decimal, for example 12, the same form
                            // the Convert.ToUInt64 calls in this class read back.
                            NodeAssemebly.InnerText = ValidRelationShipID.ToString();
                            RelationShipElement.AppendChild(NodeAssemebly);
                        }
                        // Only the ID is stored, so the name element is taken out before
                        // CreateRecord.
                        tmpRelationShipName = AssemblyDoc.SelectSingleNode("ASSEMBLY/RELATIONSHIPNAME");
                        if (tmpRelationShipName != null)
                        {
                            // For input carrying RELATIONSHIPNAME R that resolves to ID 12, the
                            // ASSEMBLY element ends up with RELATIONSHIPTYPEID 12 appended as its
                            // last child and no RELATIONSHIPNAME. All other elements keep their
                            // order.
                            RelationShipElement.RemoveChild(tmpRelationShipName);
                        }

                    }
                    else
                    {
                        IsValid = false;
                    }

                }
                // The contained record's existence is checked only when queries run immediately.
                // In deferred mode the check is skipped, so a CONTAINSID that is not yet stored is
                // accepted.
                if (!OMDataManager.DataProvider.IsQueryExecutionDeferred)
                {
                    // TYPE is matched case-insensitively here. Any other value leaves XPath null,
                    // so LoadXml below throws and the catch reports ASSEMBLY_CREATION_FAILED.
                    switch (Type.ToUpper())
                    {
                        // The ENTITY and FACET cases differ only in the reader class. Both read
                        // ContainsTypeIDValue, the contained side's type, because only that side
                        // is checked for existence.
                        case "ENTITY":
                            EntityType objEntityType = new EntityType(OMDataManager);
                            // Read returns the contained type's definition in XPath. Its
                            // TYPE/TABLENAME and TYPE/PRIMARYKEY say where instances of that type
                            // are stored.
                            ReturnError = objEntityType.Read(ContainsTypeIDValue, ref XPath);
                            if (ReturnError != null)
                            {
                                // The type read's ErrorType, exception and XML are kept, but the
                                // code and message become ASSEMBLY_CREATION_FAILED and Association
                                // Creation Failed.
                                ErrorReturn = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, "Association Creation Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ReturnError.ErrorType, ReturnError.ExceptionObject, ReturnError.ErrorXML);
                                return ErrorReturn;
                            }

                            break;
                        case "FACET":
                            FacetType objFacetType = new FacetType(OMDataManager);
                            ReturnError = objFacetType.Read(ContainsTypeIDValue, ref XPath);
                            if (ReturnError != null)
                            {
                                ErrorReturn = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, "Association Creation Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ReturnError.ErrorType, ReturnError.ExceptionObject, ReturnError.ErrorXML);
                                return ErrorReturn;
                            }

                            break;

                    }

                    // XPath holds a whole TYPE document, not a path expression. A definition
                    // without TABLENAME or PRIMARYKEY makes SelectSingleNode return null, and the
                    // InnerText access throws into the catch.
                    XmlDocument typeXmlDoc = new XmlDocument();
                    typeXmlDoc.LoadXml(XPath);
                    String tablename = typeXmlDoc.SelectSingleNode("TYPE/TABLENAME").InnerText;
                    String primarykey = typeXmlDoc.SelectSingleNode("TYPE/PRIMARYKEY").InnerText;

                    // For example, a primary key column K and CONTAINSID 77 give the test K = 77,
                    // which DoesRecordExist runs against that type's table.
                    ErrorReturn = OMDataManager.DataProvider.AddClause(primarykey, OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsIDValue.ToString(), OMConjunction.NONE);
                    if (ErrorReturn != null)
                    {
                        // An AddClause error is returned as the provider built it, without the
                        // ASSEMBLY_CREATION_FAILED wrapping used elsewhere in this method.
                        return ErrorReturn;
                    }

                    // DoesRecordExist runs with the clause added just above as its filter. Nothing
                    // else may add clauses to the provider between these two calls.
                    ErrorReturn = OMDataManager.DataProvider.DoesRecordExist(tablename, ref IsExists);
                    if (ErrorReturn != null)
                    {
                        ErrorReturn = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, "Association Creation Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                        return ErrorReturn;
                    }
                    // Only the contained side is checked. CONTAINERID is stored without an
                    // existence check.
                    if (!IsExists)
                    {
                        // This message names the function, unlike the generic text of the other
                        // returns. A missing contained record can thus be told apart from a failed
                        // type read or provider error in the returned error.
                        ErrorReturn = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, "Association Creation Failed - Function name : Associate", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                        return ErrorReturn;
                    }
                }
                // AssemblyDoc.InnerXml is the rewritten document, so the row gets the resolved
                // RELATIONSHIPTYPEID.
                ErrorReturn = OMDataManager.DataProvider.CreateRecord("ALOM_ASSEMBLY", AssemblyDoc.InnerXml);
                if (ErrorReturn != null)
                {
                    // Setting ErrorHappened here makes the finally block roll back an owned
                    // manager when the insert fails.
                    ErrorReturn = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, "Association Creation Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    ErrorHappened = true;
                    return ErrorReturn;
                }

                // In deferred mode, the same insert is also recorded in the deferred data with the
                // exact XML passed to CreateRecord, after CreateRecord has succeeded.
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                {
                    ErrorReturn = OMDataManager.DataProvider.obj_DeferredQueryData.AddRecordInAssemblyTable(DeferredQueryDataOperationType.NEW, AssemblyDoc.InnerXml);
                    if (ErrorReturn != null)
                    {
                        return ErrorReturn;
                    }
                }

                // Access rules are applied only for entity links. ApplyAuthorizationForEntities
                // runs once per side. First the container gets those clauses of its own type's
                // rule whose accessor is a role defined for the contained type; then the contained
                // entity gets the reverse.
                if (Type.ToUpper() == "ENTITY")
                {

                    // This applies the container type's clauses for the role tied to
                    // ValidRelationShipID, and they are applied to the container.
                    ApplyAuthorizationForMember(ContainerIDValue, ContainerTypeIDValue, ValidRelationShipID, ContainsIDValue);
                    ErrorReturn = ApplyAuthorizationForEntities(ContainerIDValue, ContainerTypeIDValue, ContainsTypeIDValue);

                    if (ErrorReturn != null)
                    {
                        // The link row is already written at this point. ErrorHappened lets an
                        // owned manager roll it back, while with a caller's manager that choice
                        // stays with the caller.
                        ErrorReturn = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, ErrorReturn.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                        ErrorHappened = true;
                        return ErrorReturn;
                    }
                    // The second pass swaps the roles: the contained entity and its own type come
                    // first, and the container's type becomes the related type whose roles are
                    // matched. For example, container type 2 and contained type 4 give (container,
                    // 2, 4) first and then (contained, 4, 2).
                    ErrorReturn = ApplyAuthorizationForEntities(ContainsIDValue, ContainsTypeIDValue, ContainerTypeIDValue);
                    if (ErrorReturn != null)
                    {
                        ErrorReturn = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, ErrorReturn.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                        ErrorHappened = true;
                        return ErrorReturn;
                    }
                }


                // Commit happens only when this call created the manager. A caller's manager is
                // left for the caller to finish.
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Commit();
                }
                // Associate traces only on leaving. Unlike the other public methods here, it
                // writes no entry trace listing its inputs.
                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = null;
                    // The trace passes the message, the ASSEMBLY category, TenantName and the
                    // current local time. Every trace in this class uses this same four-argument
                    // form.
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("Leaving the Associate API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                // sbErrorString is null here unless the leaving trace itself threw, because
                // Associate creates it only for that trace. The catch therefore creates it when it
                // is missing.
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                // The whole input document is appended after the method name, so the logged error
                // shows exactly what was being linked.
                sbErrorString.AppendFormat("{0}{1}", "MethodName: public OMError Associate(String InputXML) InputXML: ", InputXML);

                // The error carries ex as its exception object and the text built above in its XML
                // field, with type ERROR.
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, "Association Creation Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());

                ErrorHappened = true;
                // LogError runs whether or not tracing is enabled, so every exception caught in
                // Associate is logged under TenantName.
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    // Rollback runs only for a manager created in this call, and only when
                    // ErrorHappened was set.
                    if (ErrorHappened == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Removes the one link of the named relationship type between ContainerID and ContainsID.
        /// When the stored RELATIONSHIPTYPE is anything but ASSOCIATION, the contained entity or
        /// facet is deleted too, as an owned part of the container.
        /// </summary>
        public OMError DisassociateEx(ulong ContainerID, ulong ContainsID, string RelationName)
        {
            // objOMError carries errors built here, ErrorReturn the lookup and ReadEx results, and
            // outErr the deferred, delete and helper results.
            OMError objOMError = null;
            OMError ErrorReturn = null;
            OMError outErr = null;
            Entity entity = null;
            Facet facet = null;
        
            String OutputXML = null;
            String ContainsType = null;
            String ContainsTypeID = null;
            String RelationshipType = null;
            String OutputXML1 = null;

            StringBuilder sbErrorString = null;
            bool ErrorHappened = false;

            // RelationShipTypeID is the resolved numeric type. ReadEx and the three-key
            // DeleteAssembly both filter on it, so links of other relationship types between the
            // same pair are left alone.
            ulong RelationShipTypeID = 0;
            string tmpstrRelationshipTypeNode = null;
            XmlDocument XMLDocOutPutXML = null;
            XmlDocument XMLDocRelationshopType = null;
            XmlNode XMLnodeRelationshipTypeID = null;

            string ContainedID_Temp, ContainerID_Temp;

            bool DataManagerFlag = false;

            try
            {
                if (OMDataManager == null)
                {
                    // A manager created here is kept in OMDataManager. ReadEx and DeleteAssembly
                    // then find it already set and leave commit, rollback and close to this
                    // method.
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}{4}",
                    "Entered the Disassociate API of Assembly class in OM. Input Parameters ContainerID: ",
                    ContainerID.ToString(),
                    " ContainsID: ",
                    ContainsID.ToString(),
                    " RelationName: ",
                    RelationName.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                // InternalCall is set on this instance and stays true after the call returns.
                InternalCall = true;

                // The relationship name must resolve. A lookup error and an empty lookup both end
                // as "Relation Name not found".
                ErrorReturn = getRelationShipByName(RelationName, ref tmpstrRelationshipTypeNode);
                if (ErrorReturn != null || tmpstrRelationshipTypeNode == null || tmpstrRelationshipTypeNode == "")
                {
                    // The lookup's own error, if any, is not passed on. The caller sees only
                    // Relation Name not found with INFORMATION type.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Relation Name not found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    ErrorHappened = true;
                    return objOMError;
                }

                XMLDocRelationshopType = new XmlDocument();
                // Only RELATIONSHIPTYPEID is read from the lookup result. A result without it
                // makes InnerText throw, and the catch reports ASSEMBLY_REMOVE_FAILED.
                XMLDocRelationshopType.LoadXml(tmpstrRelationshipTypeNode);
                XMLnodeRelationshipTypeID = XMLDocRelationshopType.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID");
                RelationShipTypeID = Convert.ToUInt64(XMLnodeRelationshipTypeID.InnerText);

                // ReadEx also returns ASSEMBLY_NOT_FOUND for a link already queued for deletion in
                // deferred mode. That error is passed on here wrapped as ASSEMBLY_REMOVE_FAILED,
                // keeping its message.
                ErrorReturn = ReadEx(ContainerID, ContainsID, RelationShipTypeID, ref OutputXML);


                if (ErrorReturn != null)
                {
                    // ReadEx's message, type, exception and XML are kept, so a missing link reads
                    // Association Not Found under the ASSEMBLY_REMOVE_FAILED code.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, ErrorReturn.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    ErrorHappened = true;
                    return objOMError;

                }

                XMLDocOutPutXML = new XmlDocument();
                // OutputXML is the row exactly as the provider returned it, because ReadEx never
                // formats its output. The ASSEMBLY element paths below therefore match the stored
                // column names.
                XMLDocOutPutXML.LoadXml(OutputXML);
                ContainsType = XMLDocOutPutXML.SelectSingleNode("ASSEMBLY/TYPE").InnerText;
                ContainsTypeID = XMLDocOutPutXML.SelectSingleNode("ASSEMBLY/CONTAINSTYPEID").InnerText;
                // RELATIONSHIPTYPE is a text column of the stored link, separate from
                // RELATIONSHIPTYPEID. Its value, compared below, decides whether the contained
                // object is deleted along with the link.
                RelationshipType = XMLDocOutPutXML.SelectSingleNode("ASSEMBLY/RELATIONSHIPTYPE").InnerText;
                // The IDs are replaced by the stored values, so the delete below uses exactly what
                // the row holds.
                ContainsID = Convert.ToUInt64(XMLDocOutPutXML.SelectSingleNode("ASSEMBLY/CONTAINSID").InnerText);
                ContainerID = Convert.ToUInt64(XMLDocOutPutXML.SelectSingleNode("ASSEMBLY/CONTAINERID").InnerText);


                // In deferred mode, the delete is recorded with the full stored row before the row
                // itself is deleted.
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                {
                    outErr = OMDataManager.DataProvider.obj_DeferredQueryData.AddRecordInAssemblyTable(DeferredQueryDataOperationType.DELETED, OutputXML);
                    if (outErr != null)
                    {
                        // A failure to record the deletion returns before DeleteAssembly runs, so
                        // the stored link is still present.
                        return outErr;
                    }
                }

                // The link row goes first. If the contained object's delete then fails and this
                // call owns the manager, the rollback covers both.
                outErr = DeleteAssembly(ContainerID, ContainsID, RelationShipTypeID);
                if (outErr != null)
                {
                    // The three-key delete's error is returned as built, already coded
                    // ASSEMBLY_REMOVE_FAILED. ErrorHappened makes an owned manager roll back.
                    ErrorHappened = true;
                    return outErr;
                }

                // RELATIONSHIPTYPE is compared case-insensitively, but TYPE must be exactly
                // "ENTITY". Every other TYPE value is deleted as a facet.
                if ((RelationshipType.ToUpper() != "ASSOCIATION"))
                {
                    if ((ContainsType == "ENTITY"))
                    {
                        // The entity is given this OMDataManager, so its delete goes through the
                        // same data provider that this method commits or rolls back.
                        entity = new Entity(UserID, CurrentLanguage, TenantName, OMDataManager);
                        entity.InternalCall = true;
                        // ContainsTypeID is still the stored text and is converted at the call. A
                        // non-numeric value throws, and the catch reports Association Deletion
                        // Failed.
                        outErr = entity.Delete(ContainsID, Convert.ToUInt64(ContainsTypeID));
                        if ((outErr != null))
                        {
                            // The helper's message, type, exception and XML are kept, and only the
                            // code changes to ASSEMBLY_REMOVE_FAILED. ErrorHappened makes an owned
                            // manager undo the link delete as well.
                            objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, outErr.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", outErr.ErrorType, outErr.ExceptionObject, outErr.ErrorXML);
                            ErrorHappened = true;
                            return objOMError;
                        }


                    }
                    else
                    {
                        facet = new Facet(UserID, CurrentLanguage, TenantName, OMDataManager);
                        facet.InternalCall = true;
                        outErr = facet.Delete(ContainsID, Convert.ToUInt64(ContainsTypeID));
                        if ((outErr != null))
                        {
                            objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, outErr.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", outErr.ErrorType, outErr.ExceptionObject, outErr.ErrorXML);
                            ErrorHappened = true;
                            return objOMError;
                        }

                    }

                }

                // Commit is reached only after the link delete and, where required, the contained
                // object's delete have both succeeded.
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled)
                {
                    // The null check lets the leaving trace work even when the entry trace did not
                    // create the builder.
                    if (sbErrorString == null)
                    {
                        sbErrorString = new StringBuilder();
                    }
                    else
                    {
                        sbErrorString.Remove(0, sbErrorString.Length);
                    }
                    sbErrorString.AppendFormat("Leaving the Disassociate API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                // ContainerID and ContainsID may already hold the values read from the stored row
                // rather than the arguments, because they are reassigned after ReadEx.
                sbErrorString.AppendFormat("{0}{1}{2}{3}{4}",
                "MethodName: public OMError DisassociateEx(ulong ContainerID, ulong ContainsID, String RelationName) ContainerID: ",
                ContainerID.ToString(),
                " ContainsID: ",
                ContainsID.ToString(),
                " RelationName: ",
                RelationName.ToString());

                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ErrorHappened = true;
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion;
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    if (ErrorHappened == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            #endregion;

        }



        /// <summary>
        /// Removes every link between ContainerID and ContainsID, whatever its relationship type.
        /// Whether the contained object is also deleted is decided from the record that Read
        /// returns.
        /// </summary>
        public OMError Disassociate(ulong ContainerID, ulong ContainsID)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            OMError outErr = null;
            Entity entity = null;
            Facet facet = null;
            String OutputXML = null;

            String ContainsType = null;
            String ContainsTypeID = null;
            String RelationshipType = null;
            StringBuilder sbErrorString = null;
            bool ErrorHappened = false;

            string tmpstrRelationshipTypeNode = null;
            XmlDocument XMLDocOutPutXML = null;

            bool DataManagerFlag = false;

            try
            {
                if (OMDataManager == null)
                {
                    // A manager created here is already set when Read and DeleteAssembly run, so
                    // neither of them closes or commits it.
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}",
                    "Entered the Disassociate API of Assembly class in OM. Input Parameters ContainerID: ",
                    ContainerID.ToString(),
                    " ContainsID: ",
                    ContainsID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                // A manager is already present, so Read's own flag stays false and it returns the
                // raw row whatever InternalCall is. The ASSEMBLY paths below depend on that raw
                // form.
                InternalCall = true;

                // A missing link comes back from Read as ASSEMBLY_NOT_FOUND and is returned as
                // ASSEMBLY_REMOVE_FAILED with the original message.
                ErrorReturn = Read(ContainerID, ContainsID, ref OutputXML);

                if (ErrorReturn != null)
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, ErrorReturn.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    ErrorHappened = true;
                    return objOMError;

                }

                XMLDocOutPutXML = new XmlDocument();
                XMLDocOutPutXML.LoadXml(OutputXML);
                // Unlike DisassociateEx, the IDs are not refreshed from the row. The arguments go
                // straight to DeleteAssembly, and the Read filter has already matched them.
                ContainsType = XMLDocOutPutXML.SelectSingleNode("ASSEMBLY/TYPE").InnerText;
                ContainsTypeID = XMLDocOutPutXML.SelectSingleNode("ASSEMBLY/CONTAINSTYPEID").InnerText;
                RelationshipType = XMLDocOutPutXML.SelectSingleNode("ASSEMBLY/RELATIONSHIPTYPE").InnerText;

                // The two-key DeleteAssembly removes the pair's links of every relationship type
                // in one call. No deferred record is added before it, unlike DisassociateEx,
                // DisassociateEntities and DisassociateFacets.
                outErr = DeleteAssembly(ContainerID, ContainsID);
                if (outErr != null)
                {
                    ErrorHappened = true;
                    return outErr;
                }

                // Same ownership rule as DisassociateEx: anything but ASSOCIATION deletes the
                // contained object. It is deleted as an entity only when TYPE is exactly "ENTITY".
                if ((RelationshipType.ToUpper() != "ASSOCIATION"))
                {
                    if ((ContainsType == "ENTITY"))
                    {
                        // This entity is given only the data manager, not the user, language and
                        // tenant that DisassociateEx passes on.
                        entity = new Entity(OMDataManager);
                        entity.InternalCall = true;
                        outErr = entity.Delete(ContainsID, Convert.ToUInt64(ContainsTypeID));
                        if ((outErr != null))
                        {
                            objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, outErr.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", outErr.ErrorType, outErr.ExceptionObject, outErr.ErrorXML);
                            ErrorHappened = true;
                            return objOMError;
                        }


                    }
                    else
                    {
                        // The facet helper likewise receives only the data manager.
                        facet = new Facet(OMDataManager);
                        facet.InternalCall = true;
                        outErr = facet.Delete(ContainsID, Convert.ToUInt64(ContainsTypeID));
                        if ((outErr != null))
                        {
                            objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, outErr.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", outErr.ErrorType, outErr.ExceptionObject, outErr.ErrorXML);
                            ErrorHappened = true;
                            return objOMError;
                        }

                    }

                }

                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled)
                {
                    if (sbErrorString == null)
                    {
                        sbErrorString = new StringBuilder();
                    }
                    else
                    {
                        sbErrorString.Remove(0, sbErrorString.Length);
                    }
                    sbErrorString.AppendFormat("Leaving the Disassociate API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}",
                "MethodName: public OMError Disassociate(ulong ContainerID, ulong ContainsID) ContainerID: ",
                ContainerID.ToString(),
                " ContainsID: ",
                ContainsID.ToString());

                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ErrorHappened = true;
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion;
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    if (ErrorHappened == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            #endregion;

        }


        /// <summary>
        /// Removes every link in which the entity is either container or contained, and cascades
        /// the delete to entities it contains through non-ASSOCIATION links.
        /// </summary>
        public OMError DisassociateEntities(ulong EntityID)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            OMError outErr = null;
            Entity entity = null;
            string OutputXML = null;
            string ContainsType = "";
            string RelationshipType;
            ulong ContainsID = 0;
            ulong ContainerID = 0;
            ulong ContainsTypeID = 0;
            XmlDocument XMLDocumentOutput = null;
            XmlNode XMLNodeAssemblyCollection = null;
            XmlNodeList XMLNodeListAssembly = null;
            StringBuilder sbErrorString = null;
            bool ErrorHappened = false;
            ulong checkEntIsContainer = 0;
            bool DataManagerFlag = false;
            // IsAlreadyDeleted is reset to true at the top of each pass, so a skipped delete for
            // one link does not carry over to the next.
            bool IsAlreadyDeleted;
            // AssemblyID holds the row's ASSEMBLYID as text and is used as given in the deferred
            // filter and in the Contains test below. tmpDeleteEntID receives the queued IDs as
            // text.
            string AssemblyID, tmpDeleteEntID;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}",
                    "Entered the DisassociateEntities API of Assembly class in OM. Input Parameters EntityID: ", EntityID);
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                InternalCall = true;

                // With no links, ReadByType returns null and leaves OutputXML empty. That case
                // skips the loop and still commits an owned manager.
                ErrorReturn = ReadByType(EntityID, "ENTITY", ref OutputXML);
                if (ErrorReturn != null)
                {
                    // The read failure's message is kept under ASSEMBLY_REMOVE_FAILED, and
                    // ErrorHappened makes an owned manager roll back.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, ErrorReturn.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    ErrorHappened = true;
                    return objOMError;
                }

                if (OutputXML != null && OutputXML != "")
                {
                    XMLDocumentOutput = new XmlDocument();
                    // OutputXML is raw provider XML, because ReadByType found a manager already
                    // present. Its root is ASSEMBLYCOLLECTION, with one ASSEMBLY child for each
                    // matching link.
                    XMLDocumentOutput.LoadXml(OutputXML);
                    XMLNodeAssemblyCollection = XMLDocumentOutput.SelectSingleNode("ASSEMBLYCOLLECTION");
                    // A document without ASSEMBLYCOLLECTION makes this SelectNodes call throw, and
                    // the catch reports Association Deletion Failed.
                    XMLNodeListAssembly = XMLNodeAssemblyCollection.SelectNodes("ASSEMBLY");

                    if (XMLNodeListAssembly.Count > 0)
                    {
                        foreach (XmlNode XMLNodeAssembly in XMLNodeListAssembly)
                        {
                            RelationshipType = "";
                            ContainsID = 0;
                            ContainerID = 0;
                            IsAlreadyDeleted = true;

                            // A link missing any of the five elements read here throws and ends
                            // the loop through the catch. An owned manager is then rolled back.
                            ContainsTypeID = Convert.ToUInt64(XMLNodeAssembly.SelectSingleNode("CONTAINSTYPEID").InnerText);
                            ContainsID = Convert.ToUInt64(XMLNodeAssembly.SelectSingleNode("CONTAINSID").InnerText);
                            ContainerID = Convert.ToUInt64(XMLNodeAssembly.SelectSingleNode("CONTAINERID").InnerText);
                            RelationshipType = XMLNodeAssembly.SelectSingleNode("RELATIONSHIPTYPE").InnerText;
                            // ASSEMBLYID is read so that, in deferred mode, the link can be
                            // matched against the deletions already queued.
                            AssemblyID = XMLNodeAssembly.SelectSingleNode("ASSEMBLYID").InnerText;

                            tmpDeleteEntID = null;

                            // In deferred mode, tmpDeleteEntID lists the links already queued for
                            // deletion. A link found there is neither queued nor deleted again.
                            if (OMDataManager.DataProvider.IsQueryExecutionDeferred)
                            {
                                // The filter is plain text, ASSEMBLYID = followed by the ID, for
                                // example ASSEMBLYID = 55. It is handed to the deferred data
                                // instead of going through AddClause.
                                ErrorReturn = OMDataManager.DataProvider.obj_DeferredQueryData.GetAssociationIdForDeletedRecords(DeferredQueryDataTableName.ASSEMBLY, "ASSEMBLYID = " + AssemblyID, ref tmpDeleteEntID);
                                if (ErrorReturn != null)
                                {
                                    return ErrorReturn;
                                }
                            }



                            if (String.IsNullOrEmpty(tmpDeleteEntID) || (!(tmpDeleteEntID.Contains(AssemblyID))))
                            {
                                // In immediate mode tmpDeleteEntID is still null, so the test
                                // above passes and every link reaches this branch.
                                if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                                {
                                    // The queued DELETE carries the whole ASSEMBLY element as
                                    // read, so it holds the same fields the stored row had.
                                    ErrorReturn = OMDataManager.DataProvider.obj_DeferredQueryData.AddRecordInAssemblyTable(DeferredQueryDataOperationType.DELETED, XMLNodeAssembly.OuterXml);
                                    if (ErrorReturn != null)
                                    {
                                        return ErrorReturn;
                                    }
                                }

                                // This two-key delete removes every link between the pair, not
                                // only this ASSEMBLYID. Other list entries for the same pair are
                                // therefore already covered by it.
                                outErr = DeleteAssembly(ContainerID, ContainsID);
                                if (outErr != null)
                                {
                                    ErrorHappened = true;
                                    return outErr;
                                }

                                // Only where this entity is the container, and the link is not an
                                // ASSOCIATION, is the contained entity deleted as well. Where this
                                // entity is the contained side, only the row goes, so removing a
                                // child never deletes its parent.
                                if (EntityID == ContainerID && (RelationshipType.ToUpper() != "ASSOCIATION"))
                                {

                                    // ReadByType filtered on TYPE = 'ENTITY', so every contained
                                    // item here is deleted as an entity without consulting TYPE.
                                    entity = new Entity(UserID, CurrentLanguage, TenantName, OMDataManager);
                                    entity.InternalCall = true;
                                    // Despite its name, IsAlreadyDeleted being true means the
                                    // delete still has to run. It turns false only in immediate
                                    // mode, when the provider reports the contained entity as
                                    // already deleted. This keeps an entity reached through
                                    // several links from being deleted twice.
                                    if (OMDataManager.DataProvider.IsQueryExecutionDeferred == false && OMDataManager.DataProvider.IsInstanceAlreadyDeleted(ContainsID, "ENTITY"))
                                    {
                                        IsAlreadyDeleted = false;
                                    }
                                    if (IsAlreadyDeleted)
                                    {
                                        // ContainsTypeID comes from this link's own
                                        // CONTAINSTYPEID, converted at the top of the pass.
                                        outErr = entity.Delete(ContainsID, ContainsTypeID);
                                        if ((outErr != null))
                                        {
                                            // The entity's message is kept and the code becomes
                                            // ASSEMBLY_REMOVE_FAILED. The first failed delete ends
                                            // the loop, and any remaining links are not processed.
                                            objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, outErr.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", outErr.ErrorType, outErr.ExceptionObject, outErr.ErrorXML);
                                            ErrorHappened = true;
                                            return objOMError;
                                        }
                                    }




                                }
                            }


                        }
                    }

                }


                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled)
                {
                    if (sbErrorString == null)
                    {
                        sbErrorString = new StringBuilder();
                    }

                    else
                    {
                        sbErrorString.Remove(0, sbErrorString.Length);
                    }

                    sbErrorString.AppendFormat("Leaving the DisassociateEntities API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}",
                "MethodName: public OMError DisassociateEntities(ulong EntityID) EntityID: ", EntityID.ToString());

                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
               
                ErrorHappened = true;
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    if (ErrorHappened == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Facet counterpart of DisassociateEntities. Every link with the facet on either side is
        /// removed, and in deferred mode queued first. The contained facet is deleted only where
        /// this facet is the container and the link is not an ASSOCIATION.
        /// </summary>
        public OMError DisassociateFacets(ulong FacetID)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            OMError outErr = null;
            Facet facet = null;
            string OutputXML = null;
            string ContainsType = "";
            string RelationshipType;
            ulong ContainsID = 0;
            ulong ContainsTypeID = 0;
            ulong ContainerID = 0;
            XmlDocument XMLDocumentOutput = null;
            XmlNode XMLNodeAssemblyCollection = null;
            XmlNodeList XMLNodeListAssembly = null;
            StringBuilder sbErrorString = null;
            bool ErrorHappened = false;

            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;

                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}",
                    "Entered the DisassociateFacets API of Assembly class in OM. Input Parameters FacetID: ", FacetID);
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                // InternalCall is set here too, though ReadByType returns raw XML anyway because
                // this call's manager is already present when it runs.
                InternalCall = true;

                // Only links whose TYPE is FACET are returned, so contained items are always
                // deleted as facets.
                ErrorReturn = ReadByType(FacetID, "FACET", ref OutputXML);
                if (ErrorReturn != null)
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, ErrorReturn.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    ErrorHappened = true;
                    return objOMError;
                }

                if (OutputXML != null && OutputXML != "")
                {
                    XMLDocumentOutput = new XmlDocument();
                    XMLDocumentOutput.LoadXml(OutputXML);
                    XMLNodeAssemblyCollection = XMLDocumentOutput.SelectSingleNode("ASSEMBLYCOLLECTION");
                    XMLNodeListAssembly = XMLNodeAssemblyCollection.SelectNodes("ASSEMBLY");

                    if (XMLNodeListAssembly.Count > 0)
                    {
                        foreach (XmlNode XMLNodeAssembly in XMLNodeListAssembly)
                        {
                            RelationshipType = "";
                            ContainsID = 0;
                            ContainerID = 0;

                            // ASSEMBLYID is not read, and no queued-deletion check is made per
                            // link, unlike DisassociateEntities. In deferred mode, ReadByType has
                            // already left out links queued for deletion through its NOT_IN clause
                            // whenever any are queued.
                            RelationshipType = XMLNodeAssembly.SelectSingleNode("RELATIONSHIPTYPE").InnerText;
                            ContainsID = Convert.ToUInt64(XMLNodeAssembly.SelectSingleNode("CONTAINSID").InnerText);
                            ContainsTypeID = Convert.ToUInt64(XMLNodeAssembly.SelectSingleNode("CONTAINSTYPEID").InnerText);
                            ContainerID = Convert.ToUInt64(XMLNodeAssembly.SelectSingleNode("CONTAINERID").InnerText);
                            if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                            {
                                ErrorReturn = OMDataManager.DataProvider.obj_DeferredQueryData.AddRecordInAssemblyTable(DeferredQueryDataOperationType.DELETED, XMLNodeAssembly.OuterXml);
                                if (ErrorReturn != null)
                                {
                                    return ErrorReturn;
                                }
                            }


                            // The two-key delete removes every link of the pair, as in
                            // DisassociateEntities.
                            outErr = DeleteAssembly(ContainerID, ContainsID);
                            if (outErr != null)
                            {
                                ErrorHappened = true;
                                return outErr;
                            }

                            // A facet that is the contained side only loses the link row. Its
                            // container is left alone.
                            if (FacetID == ContainerID && (RelationshipType.ToUpper() != "ASSOCIATION"))
                            {

                                // The facet is deleted without the already-deleted check that the
                                // entity path makes, and the helper gets only the data manager.
                                facet = new Facet(OMDataManager);
                                facet.InternalCall = true;
                                outErr = facet.Delete(ContainsID, ContainsTypeID);
                                if ((outErr != null))
                                {
                                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, outErr.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", outErr.ErrorType, outErr.ExceptionObject, outErr.ErrorXML);
                                    ErrorHappened = true;
                                    return objOMError;
                                }

                            }


                        }
                    }

                }

                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled)
                {
                    // sbErrorString was created by the entry trace under the same TraceEnabled
                    // test, so it is cleared and reused without a null check.
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the DisassociateFacets API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}",
                "MethodName: public OMError DisassociateFacets(ulong FacetID) FacetID: ", FacetID.ToString());


                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                
                ErrorHappened = true;
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion;
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    if (ErrorHappened == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }

                }
            }
            #endregion;

        }

        /// <summary>
        /// Removes all links of one relationship type under ContainerID, and deletes each contained
        /// object unless its link is an ASSOCIATION. When this call created the manager, it commits
        /// on success and closes the manager in finally.
        /// </summary>
        public OMError DisassociateByRelationshipType(ulong ContainerID, ulong RelationshipTypeID)
        {
            OMError objOMError = null;
            OMError outErr = null;
            OMError ErrorReturn = null;
            Entity entity = null;
            Facet facet = null;
            string OutputXML = null;
            string ContainsType = null;
            string ContainsIDText = null;
            string ContainsTypeIDText = null;
            string RelationshipType = null;
            ulong ContainsID = 0;
            ulong ContainsTypeID = 0;
            XmlDocument XMLDocumentOutput = null;
            XmlNode XMLNodeAssemblyCollection = null;
            XmlNodeList XMLNodeListAssembly = null;
            StringBuilder sbErrorString = null;
            // This method keeps no ErrorHappened flag and calls no RollBack. An owned manager is
            // committed on success and closed in finally on every path.
            bool DataManagerFlag = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}",
                    "Entered the DisassociateByRelationshipType API of Assembly class in OM. Input Parameters ContainerID: ",
                    ContainerID.ToString(),
                    " RelationshipTypeID: ",
                    RelationshipTypeID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                InternalCall = true;

                // A container with no links of this type comes back from ReadByRelationshipType as
                // ASSEMBLY_NOT_FOUND. It is returned here as ASSEMBLY_REMOVE_FAILED, so an empty
                // container is reported as an error.
                ErrorReturn = ReadByRelationshipType(ContainerID, RelationshipTypeID, ref OutputXML);
                if (ErrorReturn != null)
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, ErrorReturn.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    return objOMError;
                }

                XMLDocumentOutput = new XmlDocument();
                // OutputXML is set only when the read succeeds, so reaching this line means a
                // non-empty collection came back.
                XMLDocumentOutput.LoadXml(OutputXML);
                XMLNodeAssemblyCollection = XMLDocumentOutput.SelectSingleNode("ASSEMBLYCOLLECTION");
                XMLNodeListAssembly = XMLNodeAssemblyCollection.SelectNodes("ASSEMBLY");

                if (XMLNodeListAssembly.Count > 0)
                {
                    foreach (XmlNode XMLNodeAssembly in XMLNodeListAssembly)
                    {
                        RelationshipType = null;
                        ContainsTypeIDText = null;
                        ContainsIDText = null;
                        ContainsType = null;
                        ContainsID = 0;
                        ContainsTypeID = 0;

                        // Only the contained side is read from each element. ContainerID is the
                        // parameter, which the ReadByRelationshipType filter already matched.
                        ContainsTypeIDText = XMLNodeAssembly.SelectSingleNode("CONTAINSTYPEID").InnerText;
                        ContainsIDText = XMLNodeAssembly.SelectSingleNode("CONTAINSID").InnerText;
                        ContainsType = XMLNodeAssembly.SelectSingleNode("TYPE").InnerText;
                        RelationshipType = XMLNodeAssembly.SelectSingleNode("RELATIONSHIPTYPE").InnerText;
                        ContainsID = Convert.ToUInt64(ContainsIDText);
                        ContainsTypeID = Convert.ToUInt64(ContainsTypeIDText);

                        // The two-key delete removes every link between this container and
                        // contained pair, not only those of RelationshipTypeID. Links of other
                        // types between the same two objects are deleted as well.
                        outErr = DeleteAssembly(ContainerID, ContainsID);
                        if (outErr != null)
                        {
                            // Errors from the row delete are returned as DeleteAssembly built
                            // them, without rewrapping.
                            return outErr;
                        }

                        if (RelationshipType.ToUpper() != "ASSOCIATION")
                        {
                            // TYPE must be exactly "ENTITY" for an entity delete. Any other value
                            // is deleted as a facet.
                            if (ContainsType == "ENTITY")
                            {
                                entity = new Entity(OMDataManager);
                                entity.InternalCall = true;
                                outErr = entity.Delete(ContainsID, ContainsTypeID);
                                if (outErr != null)
                                {
                                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, outErr.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", outErr.ErrorType, outErr.ExceptionObject, outErr.ErrorXML);
                                    return objOMError;
                                }
                            }
                            else
                            {
                                facet = new Facet(OMDataManager);
                                facet.InternalCall = true;
                                outErr = facet.Delete(ContainsID, ContainsTypeID);
                                if (outErr != null)
                                {
                                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, outErr.ErrorMessage, OMErrorObjectType.ASSOCIATION, "ASSOCIATION", outErr.ErrorType, outErr.ExceptionObject, outErr.ErrorXML);
                                    return objOMError;
                                }
                            }
                        }
                    }
                }

                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the DisassociateByRelationshipType API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}",
                "MethodName: public OMError DisassociateByRelationshipType(ulong ContainerID, ulong RelationshipTypeID) ContainerID: ",
                ContainerID.ToString(),
                " RelationshipTypeID: ",
                RelationshipTypeID.ToString());

                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    // Close runs for an owned manager after success and failure alike, and a
                    // caller's manager is left open.
                    OMDataManager.DataProvider.Close();
                }
            }
            #endregion
        }


        /// <summary>
        /// Lists the links of one TYPE in which ObjectID is container or contained. Callers read
        /// the result as ASSEMBLYCOLLECTION/ASSEMBLY elements.
        /// </summary>
        public OMError ReadByType(ulong ObjectID, String Type, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;
            StringCollection objField = null;
            OMCommon.OMCommon objOMCommon = null;
            bool DataManagerFlag = false;
            // tmpAssoceltionID receives the ASSEMBLYIDs already queued for deletion, as text
            // passed unchanged to the NOT_IN clause.
            string tmpAssoceltionID = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    // When this call creates the manager, it closes it in finally. A read has
                    // nothing to commit.
                    DataManagerFlag = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}",
                    "Entered the ReadByType API of Assembly class in OM. Input Parameter ObjectID: ",
                     ObjectID.ToString(),
                     " Type: ", Type);

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                // The brackets keep the OR from binding against the TYPE test. For id 42 the
                // filter starts ( CONTAINERID = 42 OR CONTAINSID = 42 ) AND ..., which matches
                // links where the object is on either side.
                ErrorReturn = OMDataManager.DataProvider.AddBracket("(");
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }
                // The OR passed with this clause joins it to the CONTAINSID clause. That clause
                // takes NONE because the closing bracket follows it.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ObjectID.ToString(), OMConjunction.OR);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }


                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ObjectID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddBracket(")");
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                // This AND joins the closing bracket to whichever TYPE clause is added below.
                ErrorReturn = OMDataManager.DataProvider.AddConjuction(OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }
                // In deferred mode, links already queued for deletion must not be returned.
                // GetAssociationIdForDeletedRecords gets the clause text built so far plus a TYPE
                // test, and returns those ASSEMBLYIDs in tmpAssoceltionID. They are then excluded
                // with NOT_IN. Single quotes in Type are doubled for that text, so O'X becomes
                // TYPE='O''X'.
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred)
                {
                    ErrorReturn = OMDataManager.DataProvider.obj_DeferredQueryData.GetAssociationIdForDeletedRecords(DeferredQueryDataTableName.ASSEMBLY, OMDataManager.DataProvider.GetClauseForDataTables() + " TYPE='" + (Type == null ? null : Type.Replace("'", "''")) + "'", ref tmpAssoceltionID);
                    if (ErrorReturn != null)
                    {
                        return ErrorReturn;
                    }
                    // With no pending deletions, TYPE ends the clause with NONE. Otherwise it
                    // takes AND so the NOT_IN test can follow. The full filter reads ( CONTAINERID
                    // = id OR CONTAINSID = id ) AND TYPE = t, plus AND ASSEMBLYID NOT IN list when
                    // that list is not empty.
                    if (String.IsNullOrEmpty(tmpAssoceltionID))
                    {
                        ErrorReturn = OMDataManager.DataProvider.AddClause("TYPE", OMFieldDataType.ENGLISH_TEXT, OMOperator.EQUAL_TO, Type, OMConjunction.NONE);
                        if (ErrorReturn != null)
                        {
                            return ErrorReturn;
                        }
                    }
                    else
                    {

                        ErrorReturn = OMDataManager.DataProvider.AddClause("TYPE", OMFieldDataType.ENGLISH_TEXT, OMOperator.EQUAL_TO, Type, OMConjunction.AND);
                        if (ErrorReturn != null)
                        {
                            return ErrorReturn;
                        }
                        ErrorReturn = OMDataManager.DataProvider.AddClause("ASSEMBLYID", OMFieldDataType.BIG_INT, OMOperator.NOT_IN, tmpAssoceltionID, OMConjunction.NONE);

                        if (ErrorReturn != null)
                        {
                            return ErrorReturn;
                        }
                    }
                }
                else
                {
                    // In immediate mode the chain ends here as ( CONTAINERID = id OR CONTAINSID =
                    // id ) AND TYPE = t, with no check on queued deletions.
                    ErrorReturn = OMDataManager.DataProvider.AddClause("TYPE", OMFieldDataType.ENGLISH_TEXT, OMOperator.EQUAL_TO, Type, OMConjunction.NONE);
                    if (ErrorReturn != null)
                    {
                        return ErrorReturn;
                    }
                }

                // ReadAllRecord fetches every matching row, whereas Read and ReadEx use ReadRecord
                // for a single one.
                ErrorReturn = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                if (ErrorReturn != null)
                {
                    // Here the provider's ErrorXML is dropped and the code is
                    // ASSEMBLY_READ_FAILED, while Read passes the ErrorXML on.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_READ_FAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, null);
                    return objOMError;
                }

                // Unlike the other read methods, an empty result here is not an error. OutputXML
                // is left as passed in and null is returned, which is why DisassociateEntities and
                // DisassociateFacets check OutputXML themselves.
                if (OutputXML1 != null && OutputXML1 != "")
                {
                    // Output goes through GenerateOutputXML only when this call created its own
                    // DataManager and the call is not internal. Otherwise the raw provider XML is
                    // returned.
                    if (DataManagerFlag == true && InternalCall == false)
                    {
                        // GenerateOutputXML gets a one-entry field set holding the table name and
                        // an empty second argument, and it writes the formatted result straight
                        // into OutputXML.
                        objOMCommon = new OMCommon.OMCommon(OMDataManager);
                        objOMCommon.InternalCall = true;
                        objField = new StringCollection();
                        objField.Add("ALOM_ASSEMBLY");
                        objOMCommon.GenerateOutputXML(objField, "", OutputXML1, ref OutputXML);


                    }
                    else
                    {
                        OutputXML = OutputXML1;
                    }
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the ReadByType API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}",
               "MethodName: public OMError ReadByType(ulong ObjectID, String Type, ref String OutputXML) ObjectID: ",
                ObjectID.ToString(),
                " Type: ", Type);


                objOMError = new OMError(OMErrorCodes.ASSEMBLY_READ_FAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
            #endregion
        }

        /// <summary>
        /// Reads the link between ContainerID and ContainsID with ReadRecord, ignoring the
        /// relationship type. An empty result gives ASSEMBLY_NOT_FOUND as INFORMATION. An exception
        /// gives the same code as ERROR.
        /// </summary>
        public OMError Read(ulong ContainerID, ulong ContainsID, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;
            StringCollection objField = null;
            OMCommon.OMCommon objOMCommon = null;
            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;

                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}",
                    "Entered the Read API of Assembly class in OM. Input Parameter ContainerID: ",
                     ContainerID.ToString(),
                     " ContainsID: ",
                     ContainsID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                // The conjunction given with a clause joins it to the next one, so the last clause
                // always takes NONE. Here the filter is CONTAINERID = 10 AND CONTAINSID = 20.
                // Clauses build up on the shared DataProvider, so no other query may be built on
                // it between these calls and the read.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }


                // Read does not filter on relationship type, so any link between the pair can
                // match, and ReadRecord returns one row.
                ErrorReturn = OMDataManager.DataProvider.ReadRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                if (ErrorReturn != null)
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_READ_FAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    return objOMError;
                }

                // An empty result is INFORMATION, not ERROR. Disassociate passes its message on as
                // ASSEMBLY_REMOVE_FAILED.
                if (OutputXML1 == null || OutputXML1 == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    return objOMError;

                }


                // Formatted output needs both conditions: a manager created by this call and
                // InternalCall false. A caller that supplied its own manager always gets raw XML.
                if (DataManagerFlag == true && InternalCall == false)
                {
                    objOMCommon = new OMCommon.OMCommon(OMDataManager);
                    objOMCommon.InternalCall = true;
                    objField = new StringCollection();
                    objField.Add("ALOM_ASSEMBLY");
                    objOMCommon.GenerateOutputXML(objField, "", OutputXML1, ref OutputXML);

                }
                else
                {
                    OutputXML = OutputXML1;
                }
                if (OMDataManager.TraceEnabled)
                {
                    if (sbErrorString == null)
                    {
                        sbErrorString = new StringBuilder();
                    }
                    else
                    {
                        sbErrorString.Remove(0, sbErrorString.Length);
                    }

                    sbErrorString.AppendFormat("Leaving the Read API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Read(ulong ContainerID, ulong ContainsID, ref String OutputXML) ContainerID: ",
                ContainerID.ToString(),
                " ContainsID: ",
                ContainsID.ToString());


                // A thrown exception is reported as ASSEMBLY_NOT_FOUND of type ERROR, not
                // ASSEMBLY_READ_FAILED. The code alone therefore does not separate absence from
                // failure, but ErrorType does.
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();

                }

            }
            #endregion;
        }

        /// <summary>
        /// Reads the single link of a given relationship type between two objects, using the
        /// pending deferred deletions when execution is deferred.
        /// </summary>
        public OMError ReadEx(ulong ContainerID, ulong ContainsID, ulong RelationshipTypeID, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;


            bool DataManagerFlag = false;
            // assoAlreadyDeleted stays false in immediate mode, so ReadRecord always runs there.
            bool assoAlreadyDeleted = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;

                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}{4}{5}",
                    "Entered the ReadEx API of Assembly class in OM. Input Parameter ContainerID: ",
                     ContainerID.ToString(),
                     " ContainsID: ",
                     ContainsID.ToString(),
                     " RelationshipTypeID: ",
                     RelationshipTypeID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                // All three conditions are joined with AND, so only the link of this one
                // relationship type between the pair is matched. Read, by contrast, ignores the
                // relationship type.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }


                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }
                // In deferred mode, a link already queued for deletion counts as absent. The read
                // is skipped, OutputXML1 stays null, and the method returns ASSEMBLY_NOT_FOUND. A
                // second DisassociateEx on the same link in the same deferred batch therefore
                // fails.
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred)
                {
                    // GetClauseForDataTables passes the three conditions just added. The deferred
                    // check therefore asks about this exact container, contained object and
                    // relationship type.
                    ErrorReturn = OMDataManager.DataProvider.obj_DeferredQueryData.IsAssociationDeleted(DeferredQueryDataTableName.ASSEMBLY, OMDataManager.DataProvider.GetClauseForDataTables(), ref assoAlreadyDeleted);
                    if (ErrorReturn != null)
                    {
                        return ErrorReturn;
                    }
                }
                if (assoAlreadyDeleted == false)
                {
                    ErrorReturn = OMDataManager.DataProvider.ReadRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                    if (ErrorReturn != null)
                    {
                        // A provider error here keeps the provider's ErrorXML, as in Read.
                        objOMError = new OMError(OMErrorCodes.ASSEMBLY_READ_FAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                        return objOMError;
                    }
                }
                if (OutputXML1 == null || OutputXML1 == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    return objOMError;

                }

                // ReadEx always returns the raw provider XML, whatever InternalCall is, and never
                // runs GenerateOutputXML.
                OutputXML = OutputXML1;


                if (OMDataManager.TraceEnabled)
                {
                    if (sbErrorString == null)
                    {
                        sbErrorString = new StringBuilder();
                    }
                    else
                    {
                        sbErrorString.Remove(0, sbErrorString.Length);
                    }

                    sbErrorString.AppendFormat("Leaving the ReadEx API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}{4}{5}",
                "MethodName: public OMError ReadEx(ulong ContainerID, ulong ContainsID, String RelationName, ref String OutputXML) ContainerID: ",
                ContainerID.ToString(),
                " ContainsID: ",
                ContainsID.ToString(),
                " RelationshipTypeID: ",
                RelationshipTypeID.ToString());

                // Exceptions follow Read's convention: ASSEMBLY_NOT_FOUND with ERROR type, and the
                // input IDs in the error text.
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();

                }

            }
            #endregion;
        }

        /// <summary>
        /// Overload taking two type IDs. It lists every link from ContainerTypeID to
        /// ConatinsTypeID. Unlike the ID-and-Type overload, an empty result is returned as
        /// ASSEMBLY_NOT_FOUND.
        /// </summary>
        public OMError ReadByType(ulong ContainerTypeID, ulong ConatinsTypeID, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;
            StringCollection objField = null;
            OMCommon.OMCommon objOMCommon = null;
            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;

                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}",
                    "Entered the ReadByType API of Assembly class in OM. Input Parameter ContainerTypeID: ",
                     ContainerTypeID.ToString(),
                     " ConatinsTypeID: ",
                     ConatinsTypeID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                // Filter: CONTAINERTYPEID = a AND CONTAINSTYPEID = b, for example CONTAINERTYPEID
                // = 2 AND CONTAINSTYPEID = 4.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerTypeID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ConatinsTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                // This reads ALOM_ASSEMBLY in deferred mode as well, and links queued for deletion
                // are not excluded.
                ErrorReturn = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                if (ErrorReturn != null)
                {
                    // A provider error is reported as ASSEMBLY_NOT_FOUND with the provider's
                    // ErrorType and no ErrorXML, unlike the ObjectID overload, which uses
                    // ASSEMBLY_READ_FAILED.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, null);
                    return objOMError;
                }

                if (OutputXML1 == null || OutputXML1 == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    return objOMError;

                }


                // Formatting follows the same rule as Read: it happens only with a manager created
                // here and InternalCall false.
                if (DataManagerFlag == true && InternalCall == false)
                {
                    objOMCommon = new OMCommon.OMCommon(OMDataManager);
                    objOMCommon.InternalCall = true;
                    objField = new StringCollection();
                    objField.Add("ALOM_ASSEMBLY");
                    objOMCommon.GenerateOutputXML(objField, "", OutputXML1, ref OutputXML);
                }
                else
                {
                    OutputXML = OutputXML1;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the ReadByType API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}",
                "MethodName: public OMError Read(ulong ContainerID, ulong ContainsID, ref String OutputXML) ContainerTypeID: ",
                ContainerTypeID.ToString(),
                " ConatinsTypeID: ",
                ConatinsTypeID.ToString());


                objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();

                }

            }
            #endregion;
        }

        /// <summary>
        /// Lists every link of one relationship type held by ContainerID. An empty result is
        /// ASSEMBLY_NOT_FOUND as INFORMATION.
        /// </summary>
        public OMError ReadByRelationshipType(ulong ContainerID, ulong RelationshipTypeID, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;
            StringCollection objField = null;
            OMCommon.OMCommon objOMCommon = null;
            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}",
                    "Entered the ReadByRelationshipType API of Assembly class in OM. Input Parameter ContainerID: ",
                     ContainerID.ToString(),
                     " RelationshipTypeID: ",
                     RelationshipTypeID);

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                // For example, container 10 and relationship type 5 give CONTAINERID = 10 AND
                // RELATIONSHIPTYPEID = 5, which matches every link of that type the container
                // holds.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                // No deferred-data check is made, so in deferred mode links already queued for
                // deletion are still returned.
                ErrorReturn = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                if (ErrorReturn != null)
                {
                    // Provider errors become ASSEMBLY_READ_FAILED here, while
                    // ReadContainerTypeByRelationshipType and the readers after it report
                    // ASSEMBLY_NOT_FOUND.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_READ_FAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, null);
                    return objOMError;
                }

                // DisassociateByRelationshipType turns this INFORMATION result into
                // ASSEMBLY_REMOVE_FAILED and keeps its message.
                if (OutputXML1 == null || OutputXML1 == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    return objOMError;
                }

                if (DataManagerFlag == true && InternalCall == false)
                {
                    objOMCommon = new OMCommon.OMCommon(OMDataManager);
                    objOMCommon.InternalCall = true;
                    objField = new StringCollection();
                    objField.Add("ALOM_ASSEMBLY");
                    objOMCommon.GenerateOutputXML(objField, "", OutputXML1, ref OutputXML);
                }
                else
                {
                    OutputXML = OutputXML1;
                }
                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the ReadByRelationshipType API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}",
                "MethodName: public OMError ReadByRelationshipType(ulong ContainerID, ulong RelationshipTypeID, ref String OutputXML) ContainerID: ",
                ContainerID.ToString(),
                " RelationshipTypeID: ",
                RelationshipTypeID.ToString());

                // Exceptions keep ASSEMBLY_READ_FAILED here, matching the provider-error case
                // above.
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_READ_FAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
            #endregion;
        }

        /// <summary>
        /// Lists every link of one relationship type whose container is of ContainerTypeID, across
        /// all container instances.
        /// </summary>
        public OMError ReadContainerTypeByRelationshipType(ulong ContainerTypeID,ulong RelationshipTypeID, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;
            StringCollection objField = null;
            OMCommon.OMCommon objOMCommon = null;
            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;

                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}",
                    "Entered the ReadContainerTypeByRelationShipType API of Assembly class in OM. Input Parameter ContainerTypeID: ",
                     ContainerTypeID.ToString(),
                     " RelationshipTypeID: ",
                     RelationshipTypeID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                // For example, CONTAINERTYPEID = 2 AND RELATIONSHIPTYPEID = 5 lists every type-5
                // link from any container of type 2.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerTypeID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                if (ErrorReturn != null)
                {
                    // ASSEMBLY_NOT_FOUND is used for provider errors too. Only ErrorType, taken
                    // from the provider, separates this from the empty case, which is INFORMATION.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, null);
                    return objOMError;
                }

                if (OutputXML1 == null || OutputXML1 == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    return objOMError;

                }


                if (DataManagerFlag == true && InternalCall == false)
                {
                    objOMCommon = new OMCommon.OMCommon(OMDataManager);
                    objOMCommon.InternalCall = true;
                    objField = new StringCollection();
                    objField.Add("ALOM_ASSEMBLY");
                    objOMCommon.GenerateOutputXML(objField, "", OutputXML1, ref OutputXML);


                }
                else
                {
                    OutputXML = OutputXML1;
                }
                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the ReadContainerTypeByRelationShipType API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}",
                "MethodName: public OMError ReadContainerTypeByRelationShipType(ulong ContainerTypeID, ulong RelationshipTypeID, ref String OutputXML) ContainerTypeID: ",
                ContainerTypeID.ToString(),
                " RelationshipTypeID: ",
                RelationshipTypeID.ToString());


                objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();

                }

            }
            #endregion;
        }

        /// <summary>
        /// Lists every link of one relationship type whose contained side is of ContainsTypeID,
        /// across all instances.
        /// </summary>
        public OMError ReadContainsTypeByRelationshipType(ulong ContainsTypeID, ulong RelationshipTypeID, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;
            StringCollection objField = null;
            OMCommon.OMCommon objOMCommon = null;
            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;

                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}",
                    "Entered the ReadContainsTypeByRelationShipType API of Assembly class in OM. Input Parameter ContainsTypeID: ",
                     ContainsTypeID.ToString(),
                     " RelationshipTypeID: ",
                     RelationshipTypeID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                // This mirrors the reader above on the contained side: CONTAINSTYPEID = 4 AND
                // RELATIONSHIPTYPEID = 5 lists every type-5 link to any object of type 4.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsTypeID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                // ALOM_ASSEMBLY is read directly here, even in deferred mode. Only
                // ReadContainerIDByRelationShipType switches its source to the deferred data.
                ErrorReturn = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                if (ErrorReturn != null)
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, null);
                    return objOMError;
                }

                if (OutputXML1 == null || OutputXML1 == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    return objOMError;

                }


                if (DataManagerFlag == true && InternalCall == false)
                {
                    objOMCommon = new OMCommon.OMCommon(OMDataManager);
                    objOMCommon.InternalCall = true;
                    objField = new StringCollection();
                    objField.Add("ALOM_ASSEMBLY");
                    objOMCommon.GenerateOutputXML(objField, "", OutputXML1, ref OutputXML);


                }
                else
                {
                    OutputXML = OutputXML1;
                }
                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the ReadContainsTypeByRelationShipType API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}",
                "MethodName: public OMError ReadContainsTypeByRelationShipType(ulong ContainsTypeID, ulong RelationshipTypeID, ref String OutputXML) ContainsTypeID: ",
                ContainsTypeID.ToString(),
                " RelationshipTypeID: ",
                RelationshipTypeID.ToString());


                objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();
                }

            }
            #endregion;
        }

        /// <summary>
        /// Lists the links of one relationship type held by one container of a given type. This is
        /// the only list read here that takes its rows from the deferred data when execution is
        /// deferred.
        /// </summary>
        public OMError ReadContainerIDByRelationShipType(ulong ContainerTypeID,ulong ContainerID,ulong RelationshipTypeID, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;
            StringCollection objField = null;
            OMCommon.OMCommon objOMCommon = null;
            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}{4}{5}",
                    "Entered the ReadContainerIDByRelationShipType API of Assembly class in OM. Input Parameter ContainerTypeID: ",
                     ContainerTypeID.ToString(),
                     " ContainerID: ",
                     ContainerID.ToString(),
                     " RelationshipTypeID: ",
                     RelationshipTypeID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                // The three conditions are joined by AND. For example, container type 2, container
                // 10 and relationship type 5 give CONTAINERTYPEID = 2 AND CONTAINERID = 10 AND
                // RELATIONSHIPTYPEID = 5.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerTypeID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }
                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                // In deferred mode the links come from the deferred data's assembly table,
                // filtered by the clause text built above, instead of from ALOM_ASSEMBLY.
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                {
                    ErrorReturn = OMDataManager.DataProvider.obj_DeferredQueryData.GetCreatedRecordsFromAssemblyTable(OMDataManager.DataProvider.GetClauseForDataTables(), true, ref OutputXML1);
                    // m_Clause is cleared after the deferred lookup so that these three conditions
                    // do not carry into the next query built on this provider.
                    OMDataManager.DataProvider.m_Clause = "";
                }
                else
                {
                    // In immediate mode the same three clauses filter ALOM_ASSEMBLY through
                    // ReadAllRecord.
                    ErrorReturn = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                }
                // Errors from either source are reported the same way, as ASSEMBLY_NOT_FOUND with
                // the source's ErrorType.
                if (ErrorReturn != null)
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, null);
                    return objOMError;
                }

                // Both sources end at this same empty check, so an empty deferred result is also
                // ASSEMBLY_NOT_FOUND.
                if (OutputXML1 == null || OutputXML1 == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    return objOMError;

                }


                if (DataManagerFlag == true && InternalCall == false)
                {
                    objOMCommon = new OMCommon.OMCommon(OMDataManager);
                    objOMCommon.InternalCall = true;
                    objField = new StringCollection();
                    objField.Add("ALOM_ASSEMBLY");
                    objOMCommon.GenerateOutputXML(objField, "", OutputXML1, ref OutputXML);


                }
                else
                {
                    OutputXML = OutputXML1;
                }
                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the ReadContainerIDByRelationShipType API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}{4}{5}",
                "MethodName: public OMError ReadContainerIDByRelationShipType(ulong ContainerTypeID, ulong ContainerID, ulong RelationshipTypeID,  ref String OutputXML) ContainerTypeID: ",
                ContainerTypeID.ToString(),
                " ContainerID: ",
                ContainerID.ToString(),
                " RelationshipTypeID: ",
                RelationshipTypeID.ToString());


                objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();

                }

            }
            #endregion;
        }

        /// <summary>
        /// Lists the links of one relationship type for one contained object. For example, the
        /// filter CONTAINSTYPEID = 3 AND CONTAINSID = 77 AND RELATIONSHIPTYPEID = 5 returns its
        /// containers.
        /// </summary>
        public OMError ReadContainsIDByRelationShipType(ulong ContainsTypeID, ulong ContainsID, ulong RelationshipTypeID, ref String OutputXML)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            String OutputXML1 = null;
            StringBuilder sbErrorString = null;
            StringCollection objField = null;
            OMCommon.OMCommon objOMCommon = null;
            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}{4}{5}",
                    "Entered the ReadContainsIDByRelationShipType API of Assembly class in OM. Input Parameter ContainsTypeID: ",
                     ContainsTypeID.ToString(),
                     " ContainsID: ",
                     ContainsID.ToString(),
                     " RelationshipTypeID: ",
                     RelationshipTypeID.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsTypeID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }
                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                // ALOM_ASSEMBLY is always read here, in deferred mode too, unlike the
                // container-side counterpart above.
                ErrorReturn = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref OutputXML1);
                if (ErrorReturn != null)
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, null);
                    return objOMError;
                }

                if (OutputXML1 == null || OutputXML1 == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    return objOMError;

                }


                if (DataManagerFlag == true && InternalCall == false)
                {
                    objOMCommon = new OMCommon.OMCommon(OMDataManager);
                    objOMCommon.InternalCall = true;
                    objField = new StringCollection();
                    objField.Add("ALOM_ASSEMBLY");
                    objOMCommon.GenerateOutputXML(objField, "", OutputXML1, ref OutputXML);


                }
                else
                {
                    OutputXML = OutputXML1;
                }
                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the ReadContainerIDByRelationShipType API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}{4}{5}",
                "MethodName: public OMError ReadContainsIDByRelationShipType(ulong ContainsTypeID, ulong ContainsID, ulong RelationshipTypeID, ref String OutputXML) ContainsTypeID: ",
                ContainsTypeID.ToString(),
                " ContainsID: ",
                ContainsID.ToString(),
                " RelationshipTypeID: ",
                RelationshipTypeID.ToString());


                objOMError = new OMError(OMErrorCodes.ASSEMBLY_NOT_FOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Close();

                }

            }
            #endregion;
        }

        /// <summary>
        /// Deletes every ALOM_ASSEMBLY row for this container and contained pair, whatever its
        /// relationship type. It uses the existing OMDataManager and never creates, commits or
        /// closes one.
        /// </summary>
        public OMError DeleteAssembly(ulong ContainerID, ulong ContainsID)
        {
            OMError ErrorReturn = null;
            OMError objOMError = null;


            try
            {
                // OMDataManager must already be set, because there is no null check. On an
                // instance with no manager, this access throws NullReferenceException, which the
                // catch returns as ASSEMBLY_REMOVE_FAILED.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    // Clause errors are returned unwrapped, with the provider's own code.
                    return ErrorReturn;
                }
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }
                ErrorReturn = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSEMBLY");
                if (ErrorReturn != null)
                {
                    // Every DeleteRecord error is wrapped and returned, whatever its ErrorType,
                    // unlike the one-key and type-scoped overloads below.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    return objOMError;
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {

                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, null);
                
                return objOMError;

            }
        }

        /// <summary>
        /// Deletes every row in which ContainsID is the contained side. An ERROR-type result from
        /// DeleteRecord is returned as null. Only other error types are passed on, wrapped as
        /// ASSEMBLY_REMOVE_FAILED.
        /// </summary>
        public OMError DeleteAssembly(ulong ContainsID)
        {
            OMError ErrorReturn = null;
            OMError objOMError = null;

            try
            {
                // With NONE, CONTAINSID = 77 is the whole filter, so links to 77 from every
                // container and of every relationship type are deleted.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSEMBLY");
                if (ErrorReturn != null)
                {
                    // ErrorType is compared by its enum member name, so this test depends on that
                    // member being named ERROR.
                    if (ErrorReturn.ErrorType.ToString() != "ERROR")
                    {
                        objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                        return objOMError;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, null);

                return objOMError;
            }
        }
        /// <summary>
        /// Deletes every row for ContainsID under one relationship type. It follows the same error
        /// rule: an ERROR-type result counts as success.
        /// </summary>
        public OMError DeleteAssemblyEx(ulong ContainsID, ulong RelationshipTypeID)
        {
            OMError ErrorReturn = null;
            OMError objOMError = null;


            try
            {
                // For example, the filter is CONTAINSID = 77 AND RELATIONSHIPTYPEID = 5.
                // DisassociateAllInstancesEx uses this overload for the contained side of a
                // relationship type.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSEMBLY");
                if (ErrorReturn != null)
                {
                    if (ErrorReturn.ErrorType.ToString() != "ERROR")
                    {
                        objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                        return objOMError;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, null);
                return objOMError;
            }
        }
        /// <summary>
        /// Deletes every row held by ContainerID under one relationship type. It follows the same
        /// ERROR-type rule as the overloads above.
        /// </summary>
        public OMError DeleteAssemblyByContainerID(ulong ContainerID, ulong RelationshipTypeID)
        {
            OMError ErrorReturn = null;
            OMError objOMError = null;


            try
            {
                // For example, the filter is CONTAINERID = 10 AND RELATIONSHIPTYPEID = 5.
                // DisassociateAllInstancesEx uses this overload for the container side.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSEMBLY");
                if (ErrorReturn != null)
                {
                    if (ErrorReturn.ErrorType.ToString() != "ERROR")
                    {
                        objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                        return objOMError;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, null);
                return objOMError;
            }
        }


        /// <summary>
        /// The narrowest delete: container, contained and relationship type must all match. Any
        /// DeleteRecord error is passed on.
        /// </summary>
        public OMError DeleteAssembly(ulong ContainerID,ulong ContainsID, ulong RelationshipTypeID)
        {
            OMError ErrorReturn = null;
            OMError objOMError = null;


            try
            {
                // For example, the filter is CONTAINERID = 10 AND CONTAINSID = 20 AND
                // RELATIONSHIPTYPEID = 5. DisassociateEx and RemoveAssociations use this form, so
                // other relationship types between the same pair remain.
                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainerID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, ContainsID.ToString(), OMConjunction.AND);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL_TO, RelationshipTypeID.ToString(), OMConjunction.NONE);
                if (ErrorReturn != null)
                {
                    return ErrorReturn;
                }

                ErrorReturn = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSEMBLY");
                if (ErrorReturn != null)
                {
                    // As in the two-key overload, every DeleteRecord error is wrapped, with no
                    // exception for ERROR type.
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                    return objOMError;
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {

                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, null);
                return objOMError;

            }
        }

        /// <summary>
        /// Removes every link of the named relationship type that touches ObjectID: as container
        /// when IsContainer is set, and as contained when IsContains is set. Only link rows are
        /// deleted, never a contained object. It runs on the existing OMDataManager and does no
        /// commit, rollback or close.
        /// </summary>
        public OMError DisassociateAllInstancesEx(ulong ObjectID, string ObjectType, string Relationshipname, bool IsContainer, bool IsContains)
        {
            OMError objOMError = null;
            string OutputXml = null;
            XmlDocument xmlDoc = null;
            XmlNode xmlNodeContainertype = null;
            XmlNode xmlnodeContaintype = null;
            XmlNode tmpConatinertypeID = null;
            XmlNode tmpContainstypeID = null;
            ulong RealtionshipTypeID = 0;
            // AssocObj is created only for entity-to-facet relationship types.
            EFAssociation AssocObj = null;

            try
            {
                // No OMDataManager null check is made. The lookup, the deletes and EFAssociation
                // all run in the manager this instance already holds.
                objOMError = getRelationShipByName(Relationshipname, ref OutputXml);
                // A failed lookup returns its error. A lookup with no error but empty output
                // returns null, so nothing is deleted and success is reported.
                if (objOMError != null || OutputXml == null || OutputXml == "")
                {
                    return objOMError;
                }

                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(OutputXml);
                // RELATIONSHIPTYPEID, CONTAINERTYPE and CONTAINSTYPE all come from the
                // relationship type definition. A definition missing either kind element throws at
                // the comparisons below, and the catch reports it.
                RealtionshipTypeID = Convert.ToUInt64(xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID").InnerText);
                xmlNodeContainertype = xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPE");
                xmlnodeContaintype = xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPE");

                // Container and contained kinds are compared case-insensitively. ENTITY-ENTITY and
                // FACET-FACET links are removed from ALOM_ASSEMBLY here. ENTITY-FACET links go to
                // EFAssociation, which is not given IsContainer or IsContains. Any other pairing,
                // such as FACET to ENTITY, falls through and returns null.
                if ((xmlNodeContainertype.InnerText.ToUpper().CompareTo("ENTITY") == 0) && (xmlnodeContaintype.InnerText.ToUpper().CompareTo("ENTITY") == 0))
                {
                    if (IsContainer)
                    {
                        // On the container side, every link of this type with ObjectID as
                        // CONTAINERID is deleted, for example CONTAINERID = 10 AND
                        // RELATIONSHIPTYPEID = 5.
                        objOMError = DeleteAssemblyByContainerID(ObjectID, RealtionshipTypeID);
                        if (objOMError != null)
                        {
                            return objOMError;
                        }
                    }
                    // When both flags are set, the container-side delete runs first, and its
                    // failure stops the contained-side one.
                    if (IsContains)
                    {
                        // On the contained side, the same relationship type is used with ObjectID
                        // as CONTAINSID.
                        objOMError = DeleteAssemblyEx(ObjectID, RealtionshipTypeID);
                        if (objOMError != null)
                        {
                            return objOMError;
                        }
                    }
                }
                else if ((xmlNodeContainertype.InnerText.ToUpper().CompareTo("FACET") == 0) && (xmlnodeContaintype.InnerText.ToUpper().CompareTo("FACET") == 0))
                {
                    // The facet-to-facet branch runs the same two deletes against ALOM_ASSEMBLY.
                    if (IsContainer)
                    {
                        objOMError = DeleteAssemblyByContainerID(ObjectID, RealtionshipTypeID);
                        if (objOMError != null)
                        {
                            return objOMError;
                        }
                    }
                    if (IsContains)
                    {
                        objOMError = DeleteAssemblyEx(ObjectID, RealtionshipTypeID);
                        if (objOMError != null)
                        {
                            return objOMError;
                        }
                    }

                }
                else if ((xmlNodeContainertype.InnerText.ToUpper().CompareTo("ENTITY") == 0) && (xmlnodeContaintype.InnerText.ToUpper().CompareTo("FACET") == 0))
                {
                    // EFAssociation is built on the same manager, so its delete runs in the
                    // caller's data manager.
                    AssocObj = new EFAssociation(OMDataManager);
                    AssocObj.InternalCall = true;
                    tmpConatinertypeID = xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
                    tmpContainstypeID = xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");
                    // The type IDs passed on come from the relationship type definition, not from
                    // any stored link.
                    objOMError = AssocObj.DisassociateEx(ObjectID, Convert.ToUInt64(tmpConatinertypeID.InnerText),Convert.ToUInt64(tmpContainstypeID.InnerText), RealtionshipTypeID);
                    if (objOMError != null)
                    {
                        return objOMError;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions become ASSEMBLY_REMOVE_FAILED with no error text. Nothing is logged
                // here, unlike the methods that log through ExceptionTracing.
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex,null);
                return objOMError;
            }
            return null;
        }

        /// <summary>
        /// Removes the link rows of the named relationship type between ContainerID and ContainsID.
        /// Unlike DisassociateEx, it never deletes the contained object.
        /// </summary>
        public OMError RemoveAssociations(ulong ContainerID, ulong ContainsID, String RelationName)
        {
            OMError objOMError = null;
            OMError ErrorReturn = null;
            OMError outErr = null;
            EFAssociation eFAssociation = null;
            string tmpstrRelationshipTypeNode = null;
            String ContainsType = null;
            String RelationshipType = null;
            XmlDocument XMLDocRelationName = null;
            XmlNode XMLnodeRelationshipTypeID = null;
            ulong RelationShipTypeID = 0;
            String ContainerType;
            String ContainsTypeID;

            StringBuilder sbErrorString = null;
            bool ErrorHappened = false;


            bool DataManagerFlag = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    DataManagerFlag = true;

                }

                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString = new StringBuilder();
                    sbErrorString.AppendFormat("{0}{1}{2}{3}{4}",
                    "Entered the RemoveAssociations API of Assembly class in OM. Input Parameters ContainerID: ",
                    ContainerID.ToString(),
                    " ContainsID: ",
                    ContainsID.ToString(),
                    " RelationName: ",
                    RelationName.ToString());

                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                InternalCall = true;

                // An unresolved name gives INFORMATION-type ASSEMBLY_REMOVE_FAILED, as in
                // DisassociateEx.
                ErrorReturn = getRelationShipByName(RelationName, ref tmpstrRelationshipTypeNode);
                if (ErrorReturn != null || tmpstrRelationshipTypeNode == null || tmpstrRelationshipTypeNode == "")
                {
                    objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Relation Name not found", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.INFORMATION, null, null);
                    ErrorHappened = true;
                    return objOMError;
                }

                XMLDocRelationName = new XmlDocument();
                XMLDocRelationName.LoadXml(tmpstrRelationshipTypeNode);
                XMLnodeRelationshipTypeID = XMLDocRelationName.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID");
                // A definition without RELATIONSHIPTYPEID throws here, and the catch reports it.
                RelationShipTypeID = Convert.ToUInt64(XMLnodeRelationshipTypeID.InnerText);

                // RelationshipType here holds the relationship type's CONTAINERTYPE, not a link
                // kind.
                RelationshipType = XMLDocRelationName.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPE").InnerText;
                ContainsType = XMLDocRelationName.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPE").InnerText;

                // && binds tighter than ||, so this reads (ENTITY and ENTITY) or (FACET and
                // FACET). These comparisons are case-sensitive, unlike those in
                // DisassociateAllInstancesEx.
                if ((ContainsType.CompareTo("ENTITY") == 0) && (RelationshipType.CompareTo("ENTITY") == 0) ||
                    (ContainsType.CompareTo("FACET") == 0) && (RelationshipType.CompareTo("FACET") == 0))
                {
                    #region ENTITY-ENTITY & FACET-FACET
                    // Only the row with this exact container, contained object and relationship
                    // type is deleted, and the contained object is kept.
                    outErr = DeleteAssembly(ContainerID, ContainsID, RelationShipTypeID);
                    if (outErr != null)
                    {
                        ErrorHappened = true;
                        return outErr;
                    }
                    #endregion
                }
                else if ((RelationshipType.CompareTo("ENTITY") == 0) && (ContainsType.CompareTo("FACET") == 0))
                {
                    #region ENTITY-FACET
                    // EFAssociation is given the shared manager, so its delete is part of what
                    // this method commits or rolls back when it owns the manager.
                    eFAssociation = new EFAssociation(OMDataManager);

                    // Only the two IDs are passed to EFAssociation. RelationShipTypeID is not
                    // passed.
                    outErr = eFAssociation.Disassociate(ContainerID,ContainsID);
                    // ASSOCIATION_NOT_FOUND from EFAssociation counts as success, so removing an
                    // entity-facet link that is already gone does not fail. Any pairing not
                    // handled above deletes nothing and still commits an owned manager.
                    if (outErr != null && ((outErr.ErrorCode).ToString()).CompareTo("ASSOCIATION_NOT_FOUND") != 0)
                    {
                        // Any other EFAssociation error sets ErrorHappened, so an owned manager
                        // rolls back.
                        ErrorHappened = true;
                        return outErr;
                    }

                    #endregion

                }

                if (DataManagerFlag == true)
                {
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                    sbErrorString.AppendFormat("Leaving the RemoveAssociations API of Assembly class in OM");
                    ExceptionTracing.TraceLog(sbErrorString.ToString(), "ASSEMBLY", TenantName, DateTime.Now);
                }
                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                if (sbErrorString != null)
                {
                    sbErrorString.Remove(0, sbErrorString.Length);
                }
                else
                {
                    sbErrorString = new StringBuilder();
                }

                sbErrorString.AppendFormat("{0}{1}{2}{3}{4}",
                "MethodName: public OMError RemoveAssociations(ulong ContainerID, ulong ContainsID, String RelationName) ContainerID: ",
                ContainerID.ToString(),
                " ContainsID: ",
                ContainsID.ToString(),
                " RelationName: ",
                RelationName.ToString());

                objOMError = new OMError(OMErrorCodes.ASSEMBLY_REMOVE_FAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, sbErrorString.ToString());
                
                ErrorHappened = true;
                ExceptionTracing.LogError(TenantName, objOMError);

                return objOMError;
            }
            #endregion;
            #region FinallyTag
            finally
            {
                if (DataManagerFlag == true)
                {
                    if (ErrorHappened == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }

                }
            }
            #endregion;

        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Looks up a relationship type by name and returns a RELATIONSHIPTYPE document in
        /// OutputXML. Callers treat a null error with empty output as not found.
        /// </summary>
        private OMError getRelationShipByName(string RelationshipName, ref string OutputXML)
        {
            RelationshipType objRT = null;
            OMError objOMError = null;

            // The helper is built on OMDataManager as it stands, so the lookup runs in the
            // caller's manager, and this method creates none.
            objRT = new RelationshipType(OMDataManager);
            objRT.InternalCall = true;
            // Errors from ReadByRelationShipName are returned unchanged, without ASSEMBLY codes.
            objOMError = objRT.ReadByRelationShipName(RelationshipName, ref OutputXML);

            return objOMError;
        }

        /// <summary>
        /// Valid only when the named relationship type's CONTAINERTYPEID and CONTAINSTYPEID equal
        /// the given IDs. Direction matters: swapping container and contained gives false. A failed
        /// or empty lookup also gives false.
        /// </summary>
        private void IsAssociationValid(ulong ContainerTypeID, ulong ContainsTypeID, string RelationshipName, ref bool AssoValidFlag)
        {

            OMError objError = null;
            string OutputXML = null;
            XmlDocument xmlDoc = null;
            RelationshipType objRS = null;
            ulong RelTypeContainerID = 0;
            ulong RelTypeContainsID = 0;
            XmlNode xmlNodeContainerID = null;
            XmlNode xmlNodeContainsID = null;


            objRS = new RelationshipType(OMDataManager);
            objRS.InternalCall = true;
            objError = objRS.ReadByRelationShipName(RelationshipName, ref OutputXML);
            if (objError != null || OutputXML == null || OutputXML == "")
            {
                AssoValidFlag = false;
                return;
            }
            xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(OutputXML);
            xmlNodeContainerID = xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
            xmlNodeContainsID = xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");
            // Empty or non-numeric type IDs in the definition throw here. This method has no
            // catch, so the exception reaches its caller.
            RelTypeContainerID = Convert.ToUInt64(xmlNodeContainerID.InnerText);
            RelTypeContainsID = Convert.ToUInt64(xmlNodeContainsID.InnerText);
            // For example, a definition with CONTAINERTYPEID 2 and CONTAINSTYPEID 4 accepts (2, 4)
            // and rejects (4, 2) and (2, 5).
            if (RelTypeContainerID == ContainerTypeID && ContainsTypeID == RelTypeContainsID)
            {
                AssoValidFlag = true;
            }
            else
            {
                AssoValidFlag = false;
            }


        }

        /// <summary>
        /// Same test as the name overload, but looks the relationship type up by its ID.
        /// </summary>
        private void IsAssociationValid(ulong ContainerTypeID, ulong ContainsTypeID, ulong RelationshipTypeID, ref bool AssoValidFlag)
        {

            OMError objError = null;
            string OutputXML = null;
            XmlDocument xmlDoc = null;
            RelationshipType objRS = null;
            ulong RelTypeContainerID = 0;
            ulong RelTypeContainsID = 0;
            XmlNode xmlNodeContainerID = null;
            XmlNode xmlNodeContainsID = null;


            objRS = new RelationshipType(OMDataManager);
            objRS.InternalCall = true;
            // ReadByID replaces the name lookup. Everything after it matches the name overload,
            // including the lack of a catch.
            objError = objRS.ReadByID(RelationshipTypeID, ref OutputXML);
            if (objError != null || OutputXML == null || OutputXML == "")
            {
                AssoValidFlag = false;
                return;
            }
            xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(OutputXML);
            xmlNodeContainerID = xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
            xmlNodeContainsID = xmlDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");
            RelTypeContainerID = Convert.ToUInt64(xmlNodeContainerID.InnerText);
            RelTypeContainsID = Convert.ToUInt64(xmlNodeContainsID.InnerText);
            if (RelTypeContainerID == ContainerTypeID && ContainsTypeID == RelTypeContainsID)
            {
                AssoValidFlag = true;
            }
            else
            {
                AssoValidFlag = false;
            }


        }

        /// <summary>
        /// Delegates the decision to RelationshipType.IsRelationshipValid. AssoValidFlag is always
        /// overwritten with its result.
        /// </summary>
        private void IsAssociationValidEx(ulong ContainerTypeID, ulong ContainsTypeID, ulong RelationshipTypeID, ref bool AssoValidFlag)
        {

            RelationshipType objRS = null;


            objRS = new RelationshipType(OMDataManager);
            objRS.InternalCall = true;

            // No XML is parsed here. An exception from IsRelationshipValid propagates to the
            // caller, which for Associate is its catch.
            AssoValidFlag = objRS.IsRelationshipValid(ContainerTypeID, ContainsTypeID, RelationshipTypeID);

        }

        /// <summary>
        /// This is the name overload, which Associate uses when the input carries RELATIONSHIPNAME.
        /// AssoValidFlag is always overwritten with IsRelationshipValid's result.
        /// </summary>
        private void IsAssociationValidEx(ulong ContainerTypeID, ulong ContainsTypeID, string RelationshipName, ref bool AssoValidFlag)
        {


            RelationshipType objRS = null;



            objRS = new RelationshipType(OMDataManager);
            objRS.InternalCall = true;
            AssoValidFlag = objRS.IsRelationshipValid(ContainerTypeID, ContainsTypeID, RelationshipName);




        }





        /// <summary>
        /// Builds an ENTITYFACETASSOCIATION document with a fresh ASSOCIATIONID. For entity 10 of
        /// type 2, facet 30 of type 4 and parent 0, the result is ENTITYFACETASSOCIATION holding
        /// ASSOCIATIONID n, ENTITYID 10, ENTITYTYPEID 2, FACETID 30, FACETTYPEID 4 and PARENTID 0,
        /// in that order.
        /// </summary>
        private string PrepareInputXMLForEFAssociation(ulong EntityID, ulong EntityTypeID, ulong FacetID, ulong FacetTypeID, ulong ParentID)
        {
            XmlDocument XmlDOcinput = null;
            XmlNode rootNode;
            XmlNode AssociationIDNode;
            XmlNode EntityIDNode;
            XmlNode EntityTypeIDNode;
            XmlNode FacetIDNode;
            XmlNode FacetTypeIDNode;
            XmlNode ParentIDNode;



            // tmpId receives the new ASSOCIATIONID from UniqueID.Read.
            ulong tmpId = 0;

            // Every call draws a new ID, so two calls for the same entity and facet give documents
            // that differ in ASSOCIATIONID.
            UniqueID.Read(ref tmpId);



            XmlDOcinput = new XmlDocument();

            // Each element is created with an empty namespace URI, so the names appear unprefixed
            // and without xmlns attributes.
            rootNode = XmlDOcinput.CreateNode(XmlNodeType.Element, "ENTITYFACETASSOCIATION", "");
            XmlDOcinput.AppendChild(rootNode);

            AssociationIDNode = XmlDOcinput.CreateNode(XmlNodeType.Element, "ASSOCIATIONID", "");
            AssociationIDNode.InnerText = tmpId.ToString();
            rootNode.AppendChild(AssociationIDNode);



            EntityIDNode = XmlDOcinput.CreateNode(XmlNodeType.Element, "ENTITYID", "");
            EntityIDNode.InnerText = EntityID.ToString();
            rootNode.AppendChild(EntityIDNode);

            EntityTypeIDNode = XmlDOcinput.CreateNode(XmlNodeType.Element, "ENTITYTYPEID", "");
            EntityTypeIDNode.InnerText = EntityTypeID.ToString();
            rootNode.AppendChild(EntityTypeIDNode);

            FacetIDNode = XmlDOcinput.CreateNode(XmlNodeType.Element, "FACETID", "");
            FacetIDNode.InnerText = FacetID.ToString();
            rootNode.AppendChild(FacetIDNode);

            FacetTypeIDNode = XmlDOcinput.CreateNode(XmlNodeType.Element, "FACETTYPEID", "");
            FacetTypeIDNode.InnerText = FacetTypeID.ToString();
            rootNode.AppendChild(FacetTypeIDNode);

            ParentIDNode = XmlDOcinput.CreateNode(XmlNodeType.Element, "PARENTID", "");
            ParentIDNode.InnerText = ParentID.ToString();
            rootNode.AppendChild(ParentIDNode);


            // InnerXml carries no XML declaration, only the root element with its six children.
            return XmlDOcinput.InnerXml;

        }



        /// <summary>
        /// Applies to EntityID those clauses of its own type's access rule whose accessor is a role
        /// defined for RelatedEntityTypeID. For example, with roles 5 and 9 for the related type,
        /// and clauses for accessors 9 and 12, only the clause for 9 is applied.
        /// </summary>
        private OMError ApplyAuthorizationForEntities(ulong EntityID, ulong EntityTypeID, ulong RelatedEntityTypeID)
        {
            OMError outError = null;
            OMError objOMError = null;
            OMError ErrorReturn = null;
            string OutputXML = null;
            string AccessRuleOutputXML = null;
            string AccessRuleName = null;
            XmlNode objOMNode = null;
            XmlNodeList objOMNodeList = null;
            XmlNodeList objOMNodeListRole = null;
            XmlDocument objOMXMLDoc = null;
            XmlDocument objOMXMLDoc1 = null;
            AccessRule objOMAccessRule = null;
            AccessorRole objOMAccessorRole = null;
            Authorization objOMAuthorization = null;
            ulong tempAccessorRoleID = 0;
            ulong tempAccessRuleClauseID = 0;
            // AccessorRoleList collects the related type's role IDs as boxed ulong values.
            ArrayList AccessorRoleList = null;

            try
            {
                objOMAccessorRole = new AccessorRole(OMDataManager);
                objOMAccessorRole.InternalCall = true;
                objOMAccessorRole.ReadAllRolesForEntityType(RelatedEntityTypeID, ref OutputXML);
                if (outError != null && outError.ErrorType != OMErrorType.INFORMATION)
                {
                    objOMError = new OMError(outError.ErrorCode, "Read Roles For EntityType Failed", outError.ObjectType, outError.ObjectTypeName, outError.ErrorType, outError.ExceptionObject, outError.ErrorXML);
                    return objOMError;
                }
                else if (OutputXML == "" || OutputXML == null)
                {
                    // No roles, or no role output, means there is nothing to apply, and success is
                    // returned.
                    return null;
                }
                objOMXMLDoc = new XmlDocument();
                objOMXMLDoc.LoadXml(OutputXML);
                // Roles are listed as ACCESSORROLECOLLECTION/ACCESSORROLE. An empty list returns
                // success below without reading the rule.
                objOMNodeList = objOMXMLDoc.SelectNodes("ACCESSORROLECOLLECTION/ACCESSORROLE");
                if (objOMNodeList.Count > 0)
                {
                    AccessorRoleList = new ArrayList();
                    foreach (XmlNode objOMNodeIn in objOMNodeList)
                    {
                        // A role without ACCESSORROLEID, or with non-numeric text, throws, and the
                        // catch reports AUTHORIZATION_CREATION_FAILED.
                        tempAccessorRoleID = Convert.ToUInt64(objOMNodeIn.SelectSingleNode("ACCESSORROLEID").InnerText);

                        AccessorRoleList.Add(tempAccessorRoleID);


                    }
                }
                else
                {
                    return null;

                }
                objOMAccessRule = new AccessRule(OMDataManager);
                objOMAccessRule.InternalCall = true;
                // The rule is read for EntityTypeID, the entity's own type, while the roles came
                // from the related type.
                outError = objOMAccessRule.ReadRuleForEntityType(EntityTypeID, ref AccessRuleOutputXML);
                if (outError != null)
                {
                    // Any error from the rule read stops the method, whatever its ErrorType. Its
                    // code and type are kept under a new message.
                    objOMError = new OMError(outError.ErrorCode, "Read Rule For EntityType Failed", outError.ObjectType, outError.ObjectTypeName, outError.ErrorType, outError.ExceptionObject, outError.ErrorXML);
                    return objOMError;
                }
                // An empty rule result applies nothing and returns success.
                if (AccessRuleOutputXML != "" && AccessRuleOutputXML != null)
                {
                    objOMXMLDoc1 = new XmlDocument();
                    objOMXMLDoc1.LoadXml(AccessRuleOutputXML);

                    AccessRuleName = objOMXMLDoc1.SelectSingleNode("ACCESSRULE/ACCESSRULENAME").InnerText;
                    // A rule named DEFAULT RULE, in any case, is skipped entirely and no clauses
                    // are applied.
                    if (AccessRuleName.ToUpper() == "DEFAULT RULE")
                    {
                        return null;
                    }
                    // A rule without ACCESSRULECLAUSESCOLLECTION, or with no clauses in it, also
                    // applies nothing.
                    objOMNode = objOMXMLDoc1.SelectSingleNode("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");
                    if (objOMNode != null)
                    {
                        objOMNodeListRole = objOMNode.SelectNodes("ACCESSRULECLAUSES");
                        if (objOMNodeListRole.Count > 0)
                        {
                            foreach (XmlNode objOMNodeInRole in objOMNodeListRole)
                            {
                                tempAccessorRoleID = 0;

                                // Every clause must carry a numeric ACCESSORID, even one that will
                                // not match. Otherwise the catch ends the method.
                                tempAccessorRoleID = Convert.ToUInt64(objOMNodeInRole.SelectSingleNode("ACCESSORID").InnerText);


                                // AccessorRoleList holds boxed ulong values, and
                                // ArrayList.Contains compares with Equals. It matches here only
                                // because tempAccessorRoleID is also a ulong. If either side were
                                // stored as another numeric type, every lookup would miss and no
                                // clause would be applied.
                                if (AccessorRoleList.Contains(tempAccessorRoleID))
                                {
                                    objOMAuthorization = new Authorization(OMDataManager);
                                    objOMAuthorization.InternalCall = true;
                                    // ACCESSRULECLAUSEID is read only for matching clauses, so a
                                    // non-matching clause that lacks it does not throw.
                                    tempAccessRuleClauseID = Convert.ToUInt64(objOMNodeInRole.SelectSingleNode("ACCESSRULECLAUSEID").InnerText);
                                    // Each matching clause is applied on its own. The first
                                    // failure stops the rest, and clauses already applied stay in
                                    // place unless the enclosing transaction is rolled back.
                                    ErrorReturn = objOMAuthorization.ApplyAuthorizationByClause(tempAccessRuleClauseID, EntityTypeID, EntityID);
                                    if (ErrorReturn != null)
                                    {
                                        // The authorization error's code, object type and
                                        // ErrorType are kept, and only the message changes.
                                        objOMError = new OMError(ErrorReturn.ErrorCode, "Apply Authorization For EntityType Failed", ErrorReturn.ObjectType, ErrorReturn.ObjectTypeName, ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                                        return objOMError;
                                    }
                                }

                            }

                        }

                    }
                }

                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                // Exceptions are reported as AUTHORIZATION_CREATION_FAILED. Associate rewraps them
                // as ASSEMBLY_CREATION_FAILED, keeping the message.
                objOMError = new OMError(OMErrorCodes.AUTHORIZATION_CREATION_FAILED, "Authorization Creation Failed", OMErrorObjectType.AUTHORIZATION_CREATION, "AUTHORIZATION", OMErrorType.ERROR, ex, null);
                return objOMError;
            }
            #endregion
        }

        /// <summary>
        /// Applies to EntityID those clauses of its type's access rule whose accessor is the role
        /// tied to RelationShipID. The roles are read for the same entity type.
        /// </summary>
        private OMError ApplyAuthorizationForMember(ulong EntityID, ulong EntityTypeID,ulong RelationShipID, ulong MemberID)
        {
            OMError outError = null;
            String AccessRuleOutputXML = null;
            AccessRule objOMAccessRule = null;
            OMError objOMError = null;
            OMError ErrorReturn = null;
            XmlDocument objOMXMLDoc = null;
            XmlDocument objOMXMLDoc1 = null;
            XmlNode objOMNode = null;
            String AccessRuleName = null;
            XmlNodeList objOMNodeList = null;
            String OutputXML = null;
            XmlNodeList objOMNodeListRole = null;
            AccessorRole objOMAccessorRole = null;
            Authorization objOMAuthorization = null;
            ulong tempAccessorRoleID = 0;
            ulong tempAccessRuleClauseID = 0;
            ulong RelationShipID_Temp = 0;
            ulong AccessorRoleID = 0;
            try
            {
                objOMAccessorRole = new AccessorRole(OMDataManager);
                objOMAccessorRole.InternalCall = true;
                objOMAccessorRole.ReadAllRolesForEntityType(EntityTypeID, ref OutputXML);
                if (outError != null && outError.ErrorType != OMErrorType.INFORMATION)
                {
                    objOMError = new OMError(outError.ErrorCode, "Read Roles For EntityType Failed", outError.ObjectType, outError.ObjectTypeName, outError.ErrorType, outError.ExceptionObject, outError.ErrorXML);
                    return objOMError;
                }
                else if (OutputXML == "" || OutputXML == null)
                {
                    return null;
                }
                objOMXMLDoc = new XmlDocument();
                objOMXMLDoc.LoadXml(OutputXML);

                objOMNodeListRole = objOMXMLDoc.SelectNodes("ACCESSORROLECOLLECTION/ACCESSORROLE");

                // An empty role list returns success before the rule is read.
                if (objOMNodeListRole.Count > 0)
                {
                    var tempAccessorRole = new ArrayList();
                    foreach (XmlNode objOMNodeInRole in objOMNodeListRole)
                    {
                        // Every role examined must carry a numeric RELATIONSHIPTYPEID. A role
                        // without it throws before a match is found, and the catch reports
                        // ASSEMBLY_CREATION_FAILED.
                        RelationShipID_Temp = Convert.ToUInt64(objOMNodeInRole.SelectSingleNode("RELATIONSHIPTYPEID").InnerText);
                        // The first role with a matching RELATIONSHIPTYPEID wins. AccessorRoleID
                        // stays 0 when no role matches.
                        if (RelationShipID == RelationShipID_Temp)
                        {
                            AccessorRoleID = Convert.ToUInt64(objOMNodeInRole.SelectSingleNode("ACCESSORROLEID").InnerText);
                            break;
                        }

                    }

                }
                else
                {
                    return null;
                }

                objOMAccessRule = new AccessRule(OMDataManager);
                objOMAccessRule.InternalCall = true;
                // The rule comes from the same EntityTypeID as the roles.
                outError = objOMAccessRule.ReadRuleForEntityType(EntityTypeID, ref AccessRuleOutputXML);
                if (outError != null)
                {
                    objOMError = new OMError(outError.ErrorCode, "Read Rule For EntityType Failed", outError.ObjectType, outError.ObjectTypeName, outError.ErrorType, outError.ExceptionObject, outError.ErrorXML);
                    return objOMError;
                }
                if (AccessRuleOutputXML != "" && AccessRuleOutputXML != null)
                {
                    objOMXMLDoc1 = new XmlDocument();
                    objOMXMLDoc1.LoadXml(AccessRuleOutputXML);
                }

                AccessRuleName = objOMXMLDoc1.SelectSingleNode("ACCESSRULE/ACCESSRULENAME").InnerText;
                if (AccessRuleName.ToUpper() == "DEFAULT RULE")
                {
                    return null;
                }
                objOMNode = objOMXMLDoc1.SelectSingleNode("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");
                if (objOMNode != null)
                {
                    objOMNodeList = objOMNode.SelectNodes("ACCESSRULECLAUSES");
                    if (objOMNodeList.Count > 0)
                    {
                        foreach (XmlNode objOMNodeIn in objOMNodeList)
                        {
                            tempAccessorRoleID = 0;

                            // As in ApplyAuthorizationForEntities, every clause must carry a
                            // numeric ACCESSORID.
                            tempAccessorRoleID = Convert.ToUInt64(objOMNodeIn.SelectSingleNode("ACCESSORID").InnerText);


                            // Only clauses for that single role are applied, unlike
                            // ApplyAuthorizationForEntities, which accepts any role of the related
                            // type.
                            if (tempAccessorRoleID == AccessorRoleID)
                            {
                                // For example, if the role tied to relationship type 5 is 9, only
                                // clauses with ACCESSORID 9 are applied, each to EntityID.
                                objOMAuthorization = new Authorization(OMDataManager);
                                objOMAuthorization.InternalCall = true;
                                tempAccessRuleClauseID = Convert.ToUInt64(objOMNodeIn.SelectSingleNode("ACCESSRULECLAUSEID").InnerText);
                                ErrorReturn = objOMAuthorization.ApplyAuthorizationByClause(tempAccessRuleClauseID, EntityTypeID, EntityID);

                                if (ErrorReturn != null)
                                {
                                    // The first failing clause stops the loop. Its code and type
                                    // are kept under a new message.
                                    objOMError = new OMError(ErrorReturn.ErrorCode, "Apply Authorization For EntityType Failed", ErrorReturn.ObjectType, ErrorReturn.ObjectTypeName, ErrorReturn.ErrorType, ErrorReturn.ExceptionObject, ErrorReturn.ErrorXML);
                                    return objOMError;
                                }
                            }

                        }

                    }

                }

                return null;
            }
            #region Exception Handling
            catch (Exception ex)
            {
                // Exceptions here are reported as ASSEMBLY_CREATION_FAILED rather than an
                // authorization code.
                objOMError = new OMError(OMErrorCodes.ASSEMBLY_CREATION_FAILED, "Association Creation Failed", OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.ERROR, ex, null);
                return objOMError;
            }
            #endregion
        }


        #endregion


    }
}
