/*
 * Manages access rule clause records in the ALOM_ACCESSRULECLAUSES table: creating, reading,
 * updating and deleting them, while keeping the authorization records tied to each clause in step.
 * Every operation follows one pattern: it registers where conditions with AddClause on the shared
 * OMDataManager.DataProvider, then calls the read, create, update or delete that uses them. Most
 * public methods that find OMDataManager null create a DataManager for the tenant and store it in
 * that field. Such a method owns it: writers commit on success or roll back in their finally
 * block, and readers close the provider. A method that finds one already set leaves commit,
 * rollback and close to whoever set it, which is how Delete runs inside the two bulk deletes and
 * Read runs inside Update. Public methods return failures as OMError values, with null meaning
 * success, while the private helpers let exceptions rise into their caller's catch block.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections.Specialized;

using Welbeza.DataAccessLayer;
using Welbeza.Diagnostic;

using CDEF = Welbeza;

namespace Welbeza.ObjectManager.AccessControl
{
    /// <summary>
    /// Acts as a controller for operations performed on AccessRuleClauses Object
    /// </summary>
    internal class AccessRuleClause:ObjectManagerBase
    {
        /// <summary>
        /// Parameterless constructor. OMDataManager is whatever the base leaves it as, so when it
        /// is null every public method except Read creates its own DataManager from TenantName on
        /// first use and keeps it in that field.
        /// </summary>
        public AccessRuleClause():base()
        {
        }

        /// <summary>
        /// Contructor that takes in an existing OMDataManager  object.
        /// </summary>
        /// <param name="OMDataManagerReader">DataManager object that is to be attached.</param>
        /// 
        public AccessRuleClause(DataManagerReader OMDataManagerReader, DataManagerWriter OMDataManagerWriter)
            : base(OMDataManagerReader, OMDataManagerWriter)
        {
        }

        /// <summary>
        /// Contructor that takes in an existing DataManager  object.
        /// </summary>
        /// <param name="DataManagerObj">DataManager object that is to be attached.</param>
        /// 

        public AccessRuleClause(DataManager DataManagerObj)
            : base(DataManagerObj)
        {
        }
        /// <summary>
        /// Base Contructor that passes along the userID, UserLanguage
        /// </summary>
        /// <param name="UserID">ID of the User who is executing the operation.</param>
        /// <param name="CurrentLanguage">Information of the User Language.</param>
        public AccessRuleClause(ulong UserID, string CurrentLanguage, string TenantName) : base(UserID, CurrentLanguage, TenantName)
        {
        }
        /// <summary>
        /// Base Contructor that passes along the userID, UserLanguage
        /// </summary>
        /// <param name="UserID">ID of the User who is executing the operation.</param>
        /// <param name="CurrentLanguage">Information of the User Language.</param>

        public AccessRuleClause(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj) : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }

        /// <summary>
        /// Creates AccessRuleClauses with the supplied input values
        /// </summary>
        /// <param name="InputXML">XML input string. the elements for that input XML are AccessRuleClauseID,OperationType, AccessRuleID, AccessorType, AccessorID, ObjectTypeID</param>
        /// <returns>OMError object with Error details</returns>
        public OMError Create(string InputXML)
        {
            XmlDocument XmlDoc = null;
            XmlNode XmlNode = null;
            XmlNode XmlAccessType = null;
            XmlNode XmlNdOpertyTyp = null;

            OMError OMError = null;
            OMError ReturnOMErr = null;
            OMError ReadOMError = null;
            string AccessRuleID = null;
            string AccessorRoleID = null;
            string EntityTypeID = null;
            string OperationType = null;
            bool bExists = false;

            StringBuilder TextToLog = null;
            // bRollBack is set on every failure path, but the finally block acts on it only when
            // bIsLocalDMCreation shows that this call created the DataManager and therefore owns
            // its transaction.
            bool bRollBack = false;
            bool bIsLocalDMCreation = false;
            try
            {
                //To roll back unrelated createdrecords if there is any error while saving clause
                if (OMDataManager == null)
                {
                    // The new DataManager is kept in the shared OMDataManager field, so
                    // IsObjectTypeExists and the create below run on the same provider and in the
                    // same transaction that this method later commits or rolls back.
                    OMDataManager = new DataManager(TenantName);
                    bIsLocalDMCreation = true;
                }

                // Trace text is built only when tracing is on; TextToLog stays null otherwise, and
                // the end-of-method trace reuses this builder only under the same TraceEnabled
                // check.
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: Create Function Input Parameters InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);
                }

                XmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // input. Malformed XML throws, and the catch block reports it as a CreationFailed
                // system error.
                XmlDoc.XmlResolver = null;
                XmlDoc.LoadXml(InputXML);
                // The root must be ACCESSRULECLAUSES and must carry an OperationType attribute; if
                // either is absent, the dereference on the next step throws and the catch block
                // turns it into an error.
                XmlNdOpertyTyp = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES");//select Root element node

                OperationType = XmlNdOpertyTyp.Attributes.GetNamedItem("OperationType").InnerText;
                // Only OperationType NEW does any work. Any other value goes straight to return
                // null, which reports success although nothing was validated or written and
                // nothing is committed.
                if (OperationType == "NEW")
                {
                    //Check for Access Rule Exists
                    XmlNode = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES/ACCESSRULEID");
                    AccessRuleID = XmlNode.InnerText;
                    // IsObjectTypeExists looks the ID up as the ACCESSRULEID key of
                    // ALOM_ACCESSRULE. A failed condition, a failed read or an empty result all
                    // count as not existing, so each yields the same error here.
                    bExists = IsObjectTypeExists(AccessRuleID, "ACCESSRULEID", "AccessRule", "ALOM_ACCESSRULE");
                    if (!bExists)
                    {
                        // At this point no row has been written by this call, yet rollback is
                        // still flagged so that every failure path leaves a locally owned
                        // transaction in the same rolled-back state.
                        bRollBack = true;
                        ReturnOMErr = new OMError(CDEF.OMErrorCodes.CreationFailed, "ClauseCreation Failed: Access Rule Does Not Exist", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses");
                        return ReturnOMErr;
                    }

                    //Checks for Accessor Role Exists
                    XmlNode = null;
                    XmlAccessType = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES/ACCESSORTYPE");
                    // Only the exact text ROLE triggers the accessor check. Any other accessor
                    // type is stored without validating ACCESSORID, and the test is
                    // case-sensitive, so role in lower case also skips it. Update uses a different
                    // test and checks every type except EVERYONE.
                    if (XmlAccessType.InnerText == "ROLE")//If accesstype is "Everyone", No need to check for accosserroleID. So accessorType has to be checked first.
                    {

                        XmlNode = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES/ACCESSORID");
                        AccessorRoleID = XmlNode.InnerText;
                        // The accessor ID is validated against the ACCESSORROLEID key of
                        // ALOM_ACCESSORROLE.
                        bExists = IsObjectTypeExists(AccessorRoleID, "ACCESSORROLEID", "AccessorRole", "ALOM_ACCESSORROLE");
                        if (!bExists)
                        {
                            bRollBack = true;
                            ReturnOMErr = new OMError(CDEF.OMErrorCodes.CreationFailed, "Clause Creation Failed: Accessor Role Does Not Exist", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses");
                            return ReturnOMErr;
                        }
                        XmlNode = null;
                    }

                    //Check for Object Type Exists
                    XmlNode = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES/OBJECTTYPEID");
                    // The input element is named OBJECTTYPEID, but its value is looked up as the
                    // ENTITYTYPEID key of ALOM_ENTITYTYPE.
                    EntityTypeID = XmlNode.InnerText;
                    bExists = IsObjectTypeExists(EntityTypeID, "ENTITYTYPEID", "EntityType", "ALOM_ENTITYTYPE");
                    if (!bExists)
                    {
                        bRollBack = true;
                        ReturnOMErr = new OMError(CDEF.OMErrorCodes.CreationFailed, "Clause Creation Failed: Entity Type Does Not Exist", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses");
                        return ReturnOMErr;
                    }
                    XmlNode = null;

                    // The whole input document, root OperationType attribute included, is handed
                    // to the provider as the data for the new ALOM_ACCESSRULECLAUSES row. This
                    // runs only after all three existence checks have passed.
                    OMError = OMDataManager.DataProvider.CreateRecord("ALOM_ACCESSRULECLAUSES", InputXML);

                    if (OMError != null)
                    {
                        bRollBack = true;
                        // The provider's error type, exception and error XML are carried into the
                        // CreationFailed error, so the caller sees the underlying cause and not
                        // only the generic message.
                        ReturnOMErr = new OMError(CDEF.OMErrorCodes.CreationFailed, "Clause Creation Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMError.ErrorType, OMError.ExceptionObject, OMError.ErrorXML);
                        return ReturnOMErr; //Error occured while Creating AccessRighClause
                    }

                    // Commit happens only when this call created the DataManager. With a
                    // caller-supplied one, the new row stays in the caller's transaction until
                    // that caller commits.
                    if (bIsLocalDMCreation)
                        OMDataManager.DataProvider.Commit();
                    if (OMDataManager.TraceEnabled)
                    {
                        // TextToLog is non-null here only because the same TraceEnabled check
                        // created it at the start of the method.
                        TextToLog.Remove(0, TextToLog.Length);
                        TextToLog.AppendFormat("End of AccessRuleClauses: Create Function." );
                        ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                    }
                }
                // Also reached when OperationType is anything other than NEW, in which case
                // nothing has been done.
                return null;//Create Successful
            }
            catch (System.Exception Ex)
            {
                // Any exception lands here, including a NullReferenceException from a missing
                // element and one rethrown from IsObjectTypeExists. Flagging rollback lets the
                // finally block undo a locally owned transaction.
                bRollBack = true;
                // TextToLog is null when tracing was off, so a new builder is made just for the
                // error text.
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: Create Function Input Parameters InputXML: ", InputXML);
                // The returned error carries the exception and the input XML as its text, and it
                // is written through ExceptionTracing.LogError before being returned.
                ReadOMError = new OMError(CDEF.OMErrorCodes.CreationFailed, "Clause Creation Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, ReadOMError);//Log Database error in Audit Trail table
                return ReadOMError;
            }
            finally
            {
                // Rollback runs only for a DataManager this call created. One passed in from
                // outside is left untouched for its owner to commit or roll back.
                if (bIsLocalDMCreation)
                {
                    if (bRollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }
        /// <summary>
        /// Deletes an existing ClauseInfo with the supplied supplied clauseID
        /// </summary>
        /// <param name="ClauseID">ClauseID of the AccessRuleClauses to be deleted</param>
        /// <returns>OMError object with Error details</returns>

        public OMError Delete(ulong ClauseID)
        {
            OMError OmReturn = null;
            OMError OmErrRetn = null;
            OMError OMError = null;
            Authorization Authorize = null;
            StringBuilder TextToLog = null;
            bool bRollBack = false;
            bool bIsLocalDMCreation = false;

            try
            {
                // When Delete runs inside DeleteAllByRule or DeleteAllByRole, those callers have
                // already set OMDataManager. This branch is then skipped, so Delete neither
                // commits nor rolls back, and the caller does so once after its whole loop.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsLocalDMCreation = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: Delete Function Input Parameters ClauseID: ", ClauseID.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }


                // Authorizations tied to the clause are revoked first, through the same
                // DataManager. They are therefore removed in the same transaction as the clause
                // row, and a failure in either step can roll both back together.
                Authorize = new Authorization(OMDataManager);
                OmReturn = Authorize.RevokeAuthorizationByClause(ClauseID);
                if (OmReturn != null)
                {
                    bRollBack = true;
                    // A failed revoke stops the delete before the clause row is touched. The error
                    // is wrapped as AssignmentDeletionFailed with the inner type, exception and
                    // XML kept.
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Authorization Deletion Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OmReturn.ErrorType, OmReturn.ExceptionObject, OmReturn.ErrorXML);

                    return OmErrRetn;
                }

                Authorize = null;
                // The ACCESSRULECLAUSEID condition is registered on the provider for the
                // DeleteRecord call that follows. The clause ID is passed as its decimal text, so
                // 42 becomes "42".
                OmReturn = OMDataManager.DataProvider.AddClause("ACCESSRULECLAUSEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, ClauseID.ToString(), CDEF.OMConjunction.None);

                // A failing AddClause is returned as it is, without the AssignmentDeletionFailed
                // wrapper used for the other failures in this method.
                if (OmReturn != null)
                {
                    bRollBack = true;
                    return OmReturn;
                }

                OmReturn = OMDataManager.DataProvider.DeleteRecord("ALOM_ACCESSRULECLAUSES");

                if (OmReturn != null)
                {
                    bRollBack = true;
                    // The delete has failed after the revoke succeeded. Rollback is flagged so
                    // that a locally owned transaction restores the revoked authorizations too.
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Access RuleClause Deletion Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OmReturn.ErrorType, OmReturn.ExceptionObject, OmReturn.ErrorXML);

                    return OmErrRetn;
                }

                // Commit only for a locally created DataManager; otherwise both the revoke and the
                // row delete wait for the owning caller's commit.
                if (bIsLocalDMCreation)
                    OMDataManager.DataProvider.Commit();
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: Delete Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;//Record Deletion Successful
            }
            catch (System.Exception Ex)
            {
                // Exceptions from the revoke or the provider land here, and rollback is flagged so
                // a locally owned transaction is undone in the finally block.
                bRollBack = true;
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: Delete Function Input Parameters ClauseID: ", ClauseID.ToString());
                // Like the other failure paths in Delete, this uses AssignmentDeletionFailed, with
                // the exception and the clause ID text attached.
                OMError = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Clause Deletion Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, OMError);//Log Database error in Audit Trail table
                return OMError;
            }
            finally
            {
                // Rollback is limited to a DataManager this call created; when Delete is nested in
                // a bulk delete, the outer method's finally block handles rollback instead.
                if (bIsLocalDMCreation)
                {
                    if (bRollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }

            }
        }

        /// <summary>
        /// Deletes all existing ClauseInfo with the supplied supplied RuleID
        /// </summary>
        /// <param name="RuleID">RuleID of the AccessRuleClauses to be deleted</param>
        /// <returns>OMError object with Error details</returns>

        public OMError DeleteAllByRule(ulong RuleID)
        {
            OMError OMReturn = null;
            OMError OmErrRetn = null;
            OMError OMError = null;
            OMError OmRead = null;
            XmlDocument XmlDoc = null;
            XmlNodeList XmlNdList = null;
            XmlNode XmlNd = null;
            string strOutputXML = null;
            string ClauseID = null;
            StringBuilder TextToLog = null;
            bool bRollBack = false;
            bool bIsLocalDMCreation = false;

            try
            {
                // Creating the DataManager here, before the loop, is what makes each nested Delete
                // call share it and skip its own commit.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsLocalDMCreation = true;
                }
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: DeleteAllByRule Function Input Parameters AccessRuleID: ", RuleID.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }

                // Selects every clause whose ACCESSRULEID equals RuleID; this single condition
                // carries None because no other condition follows it.
                OmRead = OMDataManager.DataProvider.AddClause("ACCESSRULEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, RuleID.ToString(), CDEF.OMConjunction.None);
                if (OmRead != null)
                {
                    bRollBack = true;
                    return OmRead;
                }

                // ReadAllRecord returns all matches as one XML string. It is parsed below as an
                // ACCESSRULECLAUSESCOLLECTION root holding one ACCESSRULECLAUSES element per
                // clause.
                OmRead = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref strOutputXML);


                // A provider failure is wrapped with the message Access Rule Not Found, even
                // though the cause is a failed read; the inner details are kept.
                if (OmRead != null)
                {
                    bRollBack = true;
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Access Rule Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OmRead.ErrorType, OmRead.ExceptionObject, OmRead.ErrorXML);
                    return OmErrRetn;
                }
                // An empty result is treated as failure. A rule with no clauses therefore makes
                // this method return an error and roll back, rather than succeed with nothing to
                // delete.
                if (strOutputXML == null || strOutputXML == "")
                {
                    bRollBack = true;
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Access Rule Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }
                XmlDoc = new XmlDocument();

                XmlDoc.LoadXml(strOutputXML);
                XmlNdList = XmlDoc.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                // With a non-empty string but no matching elements the loop is skipped and the
                // method commits and returns success.
                if (XmlNdList.Count > 0)
                {
                    foreach (XmlNode Nd in XmlNdList)
                    {
                        XmlNd = Nd.SelectSingleNode("ACCESSRULECLAUSEID");
                        // The ID text must parse as an unsigned 64-bit number; Convert.ToUInt64
                        // throws on non-numeric or negative text, and the catch block below
                        // reports it.
                        ClauseID = XmlNd.InnerText;
                        // Each clause goes through Delete, so its authorizations are revoked
                        // before its row is removed. Delete finds OMDataManager already set and
                        // leaves committing to this method. The first failure returns at once, and
                        // when this method owns the DataManager the finally block rolls back every
                        // delete done so far.
                        OMReturn = this.Delete(System.Convert.ToUInt64(ClauseID));
                        if (OMReturn != null)
                        {
                            bRollBack = true;
                            OmErrRetn = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Clause Deletion Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                            return OmErrRetn;
                        }
                    }
                }
                // Reached only after every clause was deleted, so one commit covers all revokes
                // and row deletes made in the loop.
                if (bIsLocalDMCreation)
                    OMDataManager.DataProvider.Commit();
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: DeleteAllByRule Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;//Record Deletion Successful
            }
            catch (System.Exception Ex)
            {
                // Any exception, including a failed parse of a clause ID or one from a nested
                // Delete that escaped its own catch, flags rollback of the whole batch.
                bRollBack = true;
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: DeleteAllByRule Function Input Parameters AccessRuleID: ", RuleID.ToString());
                OMError = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Clause Deletion Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, OMError);//Log Database error in Audit Trail table
                return OMError;
            }
            finally
            {
                // Rollback applies to a DataManager this call created, which covers the nested
                // Delete calls as well, since they ran on the same one.
                if (bIsLocalDMCreation)
                {
                    if (bRollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }

            }
        }

        /// <summary>
        /// Deletes all existing ClauseInfo with the supplied supplied AccessorRoleID
        /// </summary>
        /// <param name="RoleID">AccessRole of the AccessRuleClauses to be deleted</param>
        /// <returns>OMError object with Error details</returns>

        public OMError DeleteAllByRole(ulong RoleID)
        {
            OMError OMReturn = null;
            OMError OmErrRetn = null;
            OMError OMError = null;
            OMError OmRead = null;
            XmlDocument XmlDoc = null;
            XmlNodeList XmlNdList = null;
            XmlNode XmlNd = null;
            XmlNode XmlAccessType = null;
            string strOutputXML = null;
            string ClauseID = null;
            StringBuilder TextToLog = null;

            bool bRollBack = false;
            bool bIsLocalDMCreation = false;


            try
            {
                // As in DeleteAllByRule, a DataManager created here is shared by every nested
                // Delete, so the whole batch commits or rolls back once.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsLocalDMCreation = true;
                }
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: DeleteAllByRole Function Input Parameters AccessorRoleID: ", RoleID.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }

                // Two conditions are registered: ACCESSORID equal to RoleID, joined by And to
                // ACCESSORTYPE equal to ROLE. A clause whose ACCESSORID matches but whose accessor
                // type is anything else is not selected.
                OmRead = OMDataManager.DataProvider.AddClause("ACCESSORID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, RoleID.ToString(), CDEF.OMConjunction.And);
                if (OmRead != null)
                {
                    bRollBack = true;
                    return OmRead;
                }

                // ACCESSORTYPE is compared as a Char field against the literal ROLE, and this last
                // condition carries None because nothing follows it.
                OmRead = OMDataManager.DataProvider.AddClause("ACCESSORTYPE", CDEF.OMFieldDataType.Char, CDEF.OMOperator.Equal, "ROLE", CDEF.OMConjunction.None);
                if (OmRead != null)
                {
                    bRollBack = true;
                    return OmRead;
                }

                OmRead = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref strOutputXML);

                // A failed read is wrapped with the message Access Rule Not Found, although this
                // method selects by role; the inner error details are kept.
                if (OmRead != null)
                {
                    bRollBack = true;
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Access Rule Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OmRead.ErrorType, OmRead.ExceptionObject, OmRead.ErrorXML);
                    return OmErrRetn;
                }

                // No matching clause is reported as an error, so deleting a role that no clause
                // uses fails here and rolls back a locally owned transaction.
                if (strOutputXML == null || strOutputXML == "")
                {
                    bRollBack = true;
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Accessor Role Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }
                XmlDoc = new XmlDocument();

                XmlDoc.LoadXml(strOutputXML);
                // The read result has the same shape as in DeleteAllByRule: one ACCESSRULECLAUSES
                // element per clause under ACCESSRULECLAUSESCOLLECTION.
                XmlNdList = XmlDoc.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                if (XmlNdList.Count > 0)
                {
                    foreach (XmlNode Nd in XmlNdList)
                    {
                        XmlNd = Nd.SelectSingleNode("ACCESSRULECLAUSEID");
                        XmlAccessType = Nd.SelectSingleNode("ACCESSORTYPE");
                        ClauseID = XmlNd.InnerText;

                        // The accessor type is checked again on each row, so only ROLE clauses
                        // reach Delete even if the read returned others; the comparison is exact
                        // and case-sensitive.
                        if (XmlAccessType.InnerText == "ROLE")
                        {
                            // Delete shares this method's DataManager, so nothing is committed
                            // until every matching clause has been processed, and the first
                            // failure stops the loop.
                            OMReturn = this.Delete(System.Convert.ToUInt64(ClauseID));
                            if (OMReturn != null)
                            {
                                bRollBack = true;
                                OmErrRetn = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Clause Deletion Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                                return OmErrRetn;
                            }
                        }
                    }
                }
                // One commit covers every revoke and delete from the loop, and only when this call
                // created the DataManager.
                if (bIsLocalDMCreation)
                    OMDataManager.DataProvider.Commit();
                if (OMDataManager.TraceEnabled)
                {
                    bRollBack = false;
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: DeleteAllByRole Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;//Record Deletion Successful
            }
            catch (System.Exception Ex)
            {
                // Any exception flags rollback of the whole batch, including deletes that had
                // already succeeded inside the loop.
                bRollBack = true;
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: DeleteAllByRole Function Input Parameters AccessRoleID: ", RoleID.ToString());
                OMError = new OMError(CDEF.OMErrorCodes.AssignmentDeletionFailed, "Clause Deletion Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, OMError);//Log Database error in Audit Trail table
                return OMError;
            }
            finally
            {
                if (bIsLocalDMCreation)
                {
                    if (bRollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }

            }
        }

        /// <summary>
        /// Retrieves the information about the AccessRuleClauses with the the supplied 
        /// ClauseID.
        /// </summary>
        /// <param name="ClauseID"> The ClauseID of the 
        /// AccessRuleClauses whose Access Rule Clauses information is to be returned.</param>
        /// <param name="OutputXML">[OUT] XML parameter, which holds XML containing AccessRuleClauses details.
        ///  Element names are CreatedByUserID,CreatedDateTime,ModifiedByUserID,
        /// ModifiedDateTime, RecordStatus, AccessRuleClauseID,AccessRuleID, AccessorType, AccessorID, ObjectTypeID </param>
        /// <returns>OMError object with Error details</returns>
        /// 

        public OMError Read(ulong ClauseID, ref string OutputXML)
        {
            OMError OMReturn = null;
            OMError OmErrRetn = null;
            OMError OMError = null;
            StringCollection SCurrentOutput = null;
            string strModXml = null;
            OMCommon.OMCommon OMCommonObj = null;
            StringBuilder TextToLog = null;
            bool bIsLocalDMCreation = false;


            try
            {
                // Read dereferences OMDataManager immediately, so it must already be set before
                // Read is called, as it is when Update calls it. Unlike the other public methods,
                // it never creates a DataManager of its own.
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: Read Function Input Parameters ClauseID: ", ClauseID.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }
                //Add the primary key column in the Where clauses
                OMReturn = OMDataManager.DataProvider.AddClause("ACCESSRULECLAUSEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, ClauseID.ToString(), CDEF.OMConjunction.None);
                // A failing AddClause is returned unwrapped.
                if (OMReturn != null)
                {
                    return OMReturn;
                }


                //Read the record from database based on the clauses
                OMReturn = OMDataManager.DataProvider.ReadRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref OutputXML);


                // A provider failure becomes AccessRuleClauseReadFailed. The provider's error type
                // and exception are kept, but its error XML is not passed on.
                if (OMReturn != null)
                {
                    OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseReadFailed, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject);
                    return OMError;
                }
                // An empty result with no provider error means no clause has that ID. It is
                // reported with the separate code AccessRuleClauseNotFound, which callers can tell
                // apart from a failed read.
                if (OutputXML == null || OutputXML == "")
                {
                    OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseNotFound, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OMError;
                }
                if (bIsLocalDMCreation) //Translation Not provided for any objects under AccessRole object, So translated xml will be same as output xml.
                {
                    OMCommonObj = new OMCommon.OMCommon(OMDataManager);
                    OMCommonObj.InternalCall = true;
                    SCurrentOutput = new StringCollection();
                    SCurrentOutput.Add("ALOM_ACCESSRULECLAUSES");
                    StringCollection SModifiedOutput = new StringCollection();
                    OMCommonObj.GenerateOutputXML(SCurrentOutput, "", OutputXML, ref strModXml);
                    OutputXML = "";
                    OutputXML = strModXml;
                }

                if (bIsLocalDMCreation)
                    OMDataManager.DataProvider.Close();

                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: Read Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;//Read Successful
            }
            catch (System.Exception Ex)
            {
                // Read writes nothing, so there is no rollback flag; the exception is wrapped as
                // AccessRuleClauseReadFailed and logged.
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: Read Function Input Parameters ClauseID: ", ClauseID.ToString());
                OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseReadFailed, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, OMError);//Log Database error in Audit Trail table
                return OMError;
            }
            finally
            {
                if (bIsLocalDMCreation)
                {
                    OMDataManager.DataProvider.Close();
                }
            }

        }

        /// <summary>
        /// Retrieves the information about the AccessRuleClauses with the the supplied 
        /// AccessorRoleID.
        /// </summary>
        /// <param name="AccesorRoleID"> The AccessorRoleID of the 
        /// AccessRuleClauses whose Access Rule Clauses information are to be returned.</param>
        /// <param name="OutputXML">[OUT] XML parameter, which holds XML containing AccessRuleClauses details.
        ///  Element names are CreatedByUserID,CreatedDateTime,ModifiedByUserID,
        /// ModifiedDateTime, RecordStatus, AccessRuleClauseID,AccessRuleID, AccessorType, AccessorID, ObjectTypeID </param>
        /// <returns>OMError object with Error details</returns>
        /// 
        public OMError ReadAllClausesByRole(ulong AccesorRoleID, ref string OutputXML)
        {
            OMError OMReturn = null;
            OMError OmErrRetn = null;
            OMError OMError = null;
            StringCollection SCurrentOutput = null;
            string strModXml = null;
            OMCommon.OMCommon OMCommonObj = null;
            StringBuilder TextToLog = null;
            bool bIsLocalDMCreation = false;


            try
            {
                // When this call creates the DataManager it owns it and closes its provider on
                // every path through the finally block. There is no commit, because nothing is
                // written.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsLocalDMCreation = true;
                }
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: ReadAllClausesByRole Function Input Parameters AccesorRoleID: ", AccesorRoleID.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }
                // Only clauses whose ACCESSORID equals the role ID and whose ACCESSORTYPE is ROLE
                // are selected; the And on the first condition joins it to the second.
                OMReturn = OMDataManager.DataProvider.AddClause("ACCESSORID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, AccesorRoleID.ToString(), CDEF.OMConjunction.And);
                if (OMReturn != null)
                {
                    // A failure to register either condition is returned as the provider gave it.
                    return OMReturn;
                }
                OMReturn = OMDataManager.DataProvider.AddClause("ACCESSORTYPE", CDEF.OMFieldDataType.Char, CDEF.OMOperator.Equal, "ROLE", CDEF.OMConjunction.None);
                if (OMReturn != null)
                {
                    return OMReturn;
                }

                //Read the record from database based on the clauses
                OMReturn = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref OutputXML);


                // A provider failure is reported with error type NONE and without the provider's
                // exception or error XML, so the returned error does not carry the cause.
                if (OMReturn != null)
                {
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseReadFailed, "Clause not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }
                // An empty string means the role appears in no ROLE clause, and it is reported as
                // AccessRuleClauseNotFound.
                if (OutputXML == null || OutputXML == "")
                {
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseNotFound, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }
                if (bIsLocalDMCreation) //Translation Not provided for any objects under AccessRole object, So translated xml will be same as output xml.
                {
                    // Only a locally created DataManager gets this pass. With InternalCall set,
                    // OMCommon.GenerateOutputXML rewrites the raw read for the
                    // ALOM_ACCESSRULECLAUSES table into strModXml, which then replaces OutputXML.
                    // With a caller-supplied DataManager, the raw provider XML is returned.
                    OMCommonObj = new OMCommon.OMCommon(OMDataManager);
                    OMCommonObj.InternalCall = true;
                    SCurrentOutput = new StringCollection();
                    SCurrentOutput.Add("ALOM_ACCESSRULECLAUSES");
                    StringCollection SModifiedOutput = new StringCollection();
                    OMCommonObj.GenerateOutputXML(SCurrentOutput, "", OutputXML, ref strModXml);
                    OutputXML = "";
                    OutputXML = strModXml;
                }
                // The provider is closed here on success and again by the finally block. The
                // finally call is the one that closes it on early returns and on exceptions.
                if (bIsLocalDMCreation)
                    OMDataManager.DataProvider.Close();
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: ReadAllClausesByRole Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;//Read Successful
            }
            catch (System.Exception Ex)
            {
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: ReadAllClausesByRole Function Input Parameters AccesorRoleID: ", AccesorRoleID.ToString());
                // The exception is wrapped as AccessRuleClauseReadFailed with the role ID in the
                // text, and it is logged before being returned.
                OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseReadFailed, "Clause not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, OMError);//Log Database error in Audit Trail table
                return OMError;
            }
            finally
            {
                if (bIsLocalDMCreation)
                {
                    OMDataManager.DataProvider.Close();
                }
            }

        }

        /// <summary>
        /// Retrieves the information about the AccessRuleClauses with the the supplied 
        /// RuleID.
        /// </summary>
        /// <param name="AccessRuleID"> The RuleID of the 
        /// AccessRuleClauses whose Access Rule Clauses information are to be returned.</param>
        /// <param name="OutputXML">[OUT] XML parameter, which holds XML containing AccessRuleClauses details.
        ///  Element names are CreatedByUserID,CreatedDateTime,ModifiedByUserID,
        /// ModifiedDateTime, RecordStatus, AccessRuleClauseID,AccessRuleID, AccessorType, AccessorID, ObjectTypeID </param>
        /// <returns>OMError object with Error details</returns>
        /// 
        public OMError ReadAllClausesByRule(ulong AccessRuleID, ref string OutputXML)
        {
            OMError OMReturn = null;
            OMError OmErrRetn = null;
            OMError OMError = null;
            StringCollection SCurrentOutput = null;
            string strModXml = null;
            OMCommon.OMCommon OMCommonObj = null;
            StringBuilder TextToLog = null;
            bool bIsLocalDMCreation = false;


            try
            {
                // Same ownership rule as ReadAllClausesByRole: a DataManager created here is
                // closed on every exit and never committed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsLocalDMCreation = true;
                }
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: ReadAllClausesByRule Function Input Parameters AccessRuleID: ", AccessRuleID.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }
                // One condition, ACCESSRULEID equal to the rule ID, so every clause of the rule is
                // returned whatever its accessor type.
                OMReturn = OMDataManager.DataProvider.AddClause("ACCESSRULEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, AccessRuleID.ToString(), CDEF.OMConjunction.None);
                if (OMReturn != null)
                {
                    return OMReturn;
                }

                //Read the record from database based on the clauses
                OMReturn = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref OutputXML);


                // The read failure is reported with type NONE, so the provider's own error details
                // do not reach the caller.
                if (OMReturn != null)
                {
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseReadFailed, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }
                // A rule with no clauses yields AccessRuleClauseNotFound rather than an empty
                // success.
                if (OutputXML == null || OutputXML == "")
                {
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseNotFound, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }
                if (bIsLocalDMCreation)//Translation Not provided for any objects under AccessRole object, So translated xml will be same as output xml.
                {
                    // The output pass through GenerateOutputXML runs only for a locally created
                    // DataManager; a caller-supplied one gets the raw provider XML.
                    OMCommonObj = new OMCommon.OMCommon(OMDataManager);
                    OMCommonObj.InternalCall = true;
                    SCurrentOutput = new StringCollection();
                    SCurrentOutput.Add("ALOM_ACCESSRULECLAUSES");
                    StringCollection SModifiedOutput = new StringCollection();
                    OMCommonObj.GenerateOutputXML(SCurrentOutput, "", OutputXML, ref strModXml);
                    OutputXML = "";
                    OutputXML = strModXml;
                }
                // Closed here on success; the finally block closes it again and covers every other
                // exit.
                if (bIsLocalDMCreation)
                    OMDataManager.DataProvider.Close();
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: ReadAllClausesByRule Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;//Read Successful
            }
            catch (System.Exception Ex)
            {
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: ReadAllClausesByRule Function Input Parameters AccessRuleID: ", AccessRuleID.ToString());
                OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseReadFailed, "Clause not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, OMError);//Log Database error in Audit Trail table
                return OMError;
            }
            finally
            {
                if (bIsLocalDMCreation)
                {
                    OMDataManager.DataProvider.Close();
                }
            }

        }

        /// <summary>
        /// Reads every clause that belongs to the given access rule and object type and returns
        /// them in OutputXML. It uses the same error codes, the same not-found handling and the
        /// same local DataManager ownership as ReadAllClausesByRule.
        /// </summary>
        public OMError ReadDefaultRuleClausesForEntity(ulong AccessRuleID,ulong ObjectTypeID, ref string OutputXML)
        {
            OMError OMReturn = null;
            OMError OmErrRetn = null;
            OMError OMError = null;
            StringCollection SCurrentOutput = null;
            string strModXml = null;
            OMCommon.OMCommon OMCommonObj = null;
            StringBuilder TextToLog = null;
            bool bIsLocalDMCreation = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsLocalDMCreation = true;
                }
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: ReadAllClausesByRule Function Input Parameters AccessRuleID: ", AccessRuleID.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }
                // The rule condition is joined by And to the OBJECTTYPEID condition that follows,
                // so a row must match both IDs to be returned.
                OMReturn = OMDataManager.DataProvider.AddClause("ACCESSRULEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, AccessRuleID.ToString(), CDEF.OMConjunction.And);
                if (OMReturn != null)
                {
                    return OMReturn;
                }
                OMReturn = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, ObjectTypeID.ToString(), CDEF.OMConjunction.None);
                //Read the record from database based on the clauses
                OMReturn = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref OutputXML);

                if (OMReturn != null)
                {
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseReadFailed, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }
                // No clause for this rule and object type pair is reported as
                // AccessRuleClauseNotFound.
                if (OutputXML == null || OutputXML == "")
                {
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseNotFound, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }
                if (bIsLocalDMCreation)//Translation Not provided for any objects under AccessRole object, So translated xml will be same as output xml.
                {
                    // As in the other list reads, the GenerateOutputXML pass and the close apply
                    // only when this call created the DataManager.
                    OMCommonObj = new OMCommon.OMCommon(OMDataManager);
                    OMCommonObj.InternalCall = true;
                    SCurrentOutput = new StringCollection();
                    SCurrentOutput.Add("ALOM_ACCESSRULECLAUSES");
                    StringCollection SModifiedOutput = new StringCollection();
                    OMCommonObj.GenerateOutputXML(SCurrentOutput, "", OutputXML, ref strModXml);
                    OutputXML = "";
                    OutputXML = strModXml;
                }
                if (bIsLocalDMCreation)
                    OMDataManager.DataProvider.Close();
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: ReadAllClausesByRule Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;//Read Successful
            }
            catch (System.Exception Ex)
            {
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: ReadAllClausesByRule Function Input Parameters AccessRuleID: ", AccessRuleID.ToString());
                // The exception is wrapped as AccessRuleClauseReadFailed and logged; since this is
                // a read, no rollback takes place.
                OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseReadFailed, "Clause not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, OMError);//Log Database error in Audit Trail table
                return OMError;
            }
            finally
            {
                if (bIsLocalDMCreation)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Checks for Existense of an Object Type or Object with the supplied object ID.
        /// </summary>
        /// <param name="ObjectTypeID">The ObjectID of the Object to be validated</param>
        /// <param name="ColumnName">Primary Key Column of the Object.</param>
        /// <param name="ObjectTypeName">Object Name in the XML definition</param>
        /// <param name="TableName">Database tableName the Object is mapped to.</param>
        /// <returns>Boolean Exists or not</returns>
        private Boolean IsObjectTypeExists(string ObjectTypeID, string ColumnName, string ObjectTypeName, string TableName)
        {
            OMError RetnError = null;
            string strOutputXML = null;
            StringBuilder TextToLog = null;
            StringBuilder strIdentifier = null;

            try
            {
                // The identifier text lists all four inputs and is used only in the trace line.
                strIdentifier = new StringBuilder();
                strIdentifier.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}", "ObjectTypeID: ", ObjectTypeID, " ColumnName: ", ColumnName, " ObjectTypeName: ", ObjectTypeName, " TableName: ", TableName);
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: IsObjectTypeExists Function Input Parameters : ", strIdentifier.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }
                //Add the primary key column in the Where clauses
                RetnError = OMDataManager.DataProvider.AddClause(ColumnName, CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, ObjectTypeID, CDEF.OMConjunction.None);

                // A failing AddClause is read as not found rather than reported. Callers therefore
                // give the same does-not-exist error whether the ID is absent or the condition
                // could not be built.
                if (RetnError != null)
                {
                    return false;
                }

                //Read the record from database based on the clauses
                RetnError = OMDataManager.DataProvider.ReadRecord(ObjectTypeName, TableName, null, ref strOutputXML);
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: IsObjectTypeExists Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                // An ID counts as existing only when the read succeeds and returns non-empty XML.
                // For example, ObjectTypeID "5" with table ALOM_ACCESSRULE is true only if a row
                // with ACCESSRULEID 5 comes back.
                if (RetnError != null || strOutputXML == null || strOutputXML == "")
                {
                    return false;
                }
                return true;////Read successful means Object type exists.
            }
            catch (System.Exception ex)
            {
                // Exceptions, such as one from a null OMDataManager, rise to the calling public
                // method's catch block, which turns them into an OMError and flags rollback.
                throw ex;
            }
        }
        /// <summary>
        /// Update an existing AccessRuleClauses with the supplied  values
        /// </summary>
        /// <param name="InputXML">XML input string. the elements for that input XML are AccessRuleClauseID,OperationType, AccessRuleID, AccessorType, AccessorID, ObjectTypeID
        /// PrivilegeID,CreatedByUserID,CreatedDateTime,ModifiedByUserID, ModifiedDateTime, RecordStatus, PrivilegeValues</param>
        /// <returns>OMError object with Error details</returns>
        /// 
        public OMError Update(string InputXML)
        {
            OMError OmErrRetn = null;
            OMError OMError = null;
            OMError OMReturn = null;
            XmlDocument XmlDoc = null;
            XmlDocument XmlDoc1 = null;
            XmlDocument XmlDocAssmby = null;
            XmlNode XmlNode = null;
            XmlNode XmlClauseID = null;
            XmlNode XmlAccesorRoleID = null;
            XmlNode XmlEntityTypID = null;
            XmlNode XmlAccessType = null;
            XmlNode XmlNewPrivNm = null;
            XmlNode XmlPrivNm = null;
            XmlNode XmlAssmblyID = null;
            XmlNode XmlRoletypeID = null;
            XmlNodeList XmlAssnNdList = null;
            string OperationType = null;

            string InputDocString = null;
            string PrivNm = null;
            string StoredPrivNm = null;
            string OutputXML = null;
            string StoredClauseXML = null;
            string AssemblyListXML = null;
            string RoletypeID = null;

            ulong ClauseID = 0;
            ulong StoredAccessorRoleID = 0;
            ulong NewAccessorRoleID = 0;
            ulong NewEntityTypeID = 0;
            ulong StoredEntityTypeID = 0;
            ulong ContainerID = 0;

            Authorization AuthorObj = null;
            AccessorRole AccessorRObj = null;
            bool bExists = false;
            bool bRevokeAuthorStatus = false;
            bool bApplyAuthorStatus = false;
            StringBuilder TextToLog = null;
            bool bRollBack = false;
            bool bIsLocalDMCreation = false;

            try
            {
                // A DataManager created here is shared by the nested Read, Authorization and
                // AccessorRole calls. The record update, the revokes, the reapply and the
                // privilege change therefore commit or roll back together.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsLocalDMCreation = true;
                }
                if (OMDataManager.TraceEnabled)
                {
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: Update Function Input Parameters InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }
                XmlDoc1 = new XmlDocument();
                // With no resolver, the input's external DTDs or entities are not fetched;
                // malformed input throws and is reported by the catch block.
                XmlDoc1.XmlResolver = null;
                XmlDoc1.LoadXml(InputXML);
                XmlNode = XmlDoc1.SelectSingleNode("ACCESSRULECLAUSES");
                OperationType = XmlNode.Attributes.GetNamedItem("OperationType").InnerText;
                // Only MODIFY does work. Any other OperationType falls through to the commit and
                // returns null with nothing changed.
                if (OperationType == "MODIFY")
                {
                    //Checks for Access Rule Exists
                    XmlNode = XmlDoc1.SelectSingleNode("ACCESSRULECLAUSES/ACCESSRULEID");
                    // Each existence check runs IsObjectTypeExists on the shared provider. A
                    // missing rule, role or entity type is reported as
                    // AccessRuleClauseUpdateFailed with error type SystemError.
                    bExists = IsObjectTypeExists(XmlNode.InnerText, "ACCESSRULEID", "AccessRule", "ALOM_ACCESSRULE");
                    if (!bExists)
                    {
                        bRollBack = true;
                        OMReturn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Access Rule Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError);
                        return OMReturn;
                    }

                    //Checks for Accessor Role Exists
                    XmlAccessType = XmlDoc1.SelectSingleNode("ACCESSRULECLAUSES/ACCESSORTYPE");
                    if (XmlAccessType.InnerText != "EVERYONE")//If accesstype is "Everyone", No need to check for accosserroleID. So accessorType has to be checked first.
                    {
                        XmlNode = XmlDoc1.SelectSingleNode("ACCESSRULECLAUSES/ACCESSORID");
                        bExists = IsObjectTypeExists(XmlNode.InnerText, "ACCESSORROLEID", "AccessorRole", "ALOM_ACCESSORROLE");
                        if (!bExists)
                        {
                            bRollBack = true;
                            OMReturn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Accessor Role Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError);
                            return OMReturn;
                        }
                        // NewAccessorRoleID is set only for non-EVERYONE accessors. Otherwise it
                        // stays 0, and later steps read 0 as no role to compare or reapply.
                        NewAccessorRoleID = System.Convert.ToUInt64(XmlNode.InnerText);
                    }
                    //Check for Object Type Exists
                    XmlNode = XmlDoc1.SelectSingleNode("ACCESSRULECLAUSES/OBJECTTYPEID");
                    bExists = IsObjectTypeExists(XmlNode.InnerText, "ENTITYTYPEID", "EntityType", "ALOM_ENTITYTYPE");
                    if (!bExists)
                    {
                        bRollBack = true;
                        OMReturn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Entity Type Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError);
                        return OMReturn;
                    }
                    NewEntityTypeID = System.Convert.ToUInt64(XmlNode.InnerText);

                    XmlClauseID = XmlDoc1.SelectSingleNode("ACCESSRULECLAUSES/ACCESSRULECLAUSEID");

                    // The clause ID from the input selects both the stored clause read next and
                    // the row updated later; non-numeric text throws into the catch block.
                    ClauseID = System.Convert.ToUInt64(XmlClauseID.InnerText);

                    // Read runs on the DataManager already set above. It returns the stored row as
                    // the provider gives it, without the GenerateOutputXML pass, and it does not
                    // close the provider.
                    InternalCall = true;
                    OmErrRetn = this.Read(ClauseID, ref StoredClauseXML);
                    if (OmErrRetn != null)
                    {
                        bRollBack = true;
                        // A failed read of the stored clause aborts the update before any
                        // authorization is revoked, and the inner error details are kept.
                        OMReturn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OmErrRetn.ErrorType, OmErrRetn.ExceptionObject, OmErrRetn.ErrorXML);
                        return OMReturn;
                    }
                    if (StoredClauseXML == null || StoredClauseXML == "")
                    {
                        bRollBack = true;
                        OMReturn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                        return OMReturn;
                    }
                    XmlDoc = new XmlDocument();
                    XmlDoc.LoadXml(StoredClauseXML);
                    // The stored privilege name is kept so that the privilege step at the end can
                    // tell whether the input changes it; a stored clause with no PRIVILEGENAME
                    // element throws into the catch block.
                    XmlPrivNm = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES/PRIVILEGENAME");
                    StoredPrivNm = XmlPrivNm.InnerText;
                    // One Authorization object on the shared DataManager handles every revoke and
                    // reapply in this update.
                    AuthorObj = new Authorization(OMDataManager);
                    AuthorObj.InternalCall = true;
                    XmlAccessType = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES/ACCESSORTYPE");
                    // The role comparison runs only when the stored clause is not EVERYONE and the
                    // input names a role. A change from or to EVERYONE skips it.
                    if (XmlAccessType.InnerText != "EVERYONE" && NewAccessorRoleID != 0)
                    {
                        XmlAccesorRoleID = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES/ACCESSORID");

                        StoredAccessorRoleID = System.Convert.ToUInt64(XmlAccesorRoleID.InnerText);

                        if (NewAccessorRoleID != StoredAccessorRoleID)//revoke assemblies not part of current accrole 
                        {
                            // Authorizations are revoked by clause ID alone. bRevokeAuthorStatus
                            // then tells the entity-type step not to revoke a second time, and it
                            // tells the reapply step to run.
                            OMReturn = AuthorObj.RevokeAuthorizationByClause(ClauseID);
                            if (OMReturn != null)
                            {
                                bRollBack = true;
                                OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update:Error in Revoke authorization", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                                return OmErrRetn;
                            }
                            bRevokeAuthorStatus = true;
                        }
                    }
                    XmlEntityTypID = XmlDoc.SelectSingleNode("ACCESSRULECLAUSES/OBJECTTYPEID");
                    StoredEntityTypeID = System.Convert.ToUInt64(XmlEntityTypID.InnerText);
                    // Worked cases, with stored role 7 and entity 3. Input role 9 with entity 3
                    // revokes once, above, and not here. Input role 7 with entity 4 revokes here
                    // and sets bApplyAuthorStatus. Input role 9 with entity 4 revokes once, above,
                    // because bRevokeAuthorStatus is already true. At most one revoke ever runs.
                    if (NewEntityTypeID != StoredEntityTypeID && bRevokeAuthorStatus == false)
                    {
                        OMReturn = AuthorObj.RevokeAuthorizationByClause(ClauseID);
                        if (OMReturn != null)
                        {
                            bRollBack = true;
                            OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update:Error in Revoke authorization", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                            return OmErrRetn;
                        }
                        bApplyAuthorStatus = true;
                    }
                    // InnerXml re-serializes the parsed input, so the provider receives the whole
                    // input document, OperationType attribute included, as the new values.
                    InputDocString = XmlDoc1.InnerXml;

                    // The clause ID condition is registered only after the existence checks and
                    // the stored read, which register their own conditions. This keeps the
                    // condition next to the UpdateRecord call that uses it.
                    OMReturn = OMDataManager.DataProvider.AddClause("ACCESSRULECLAUSEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, XmlClauseID.InnerText, CDEF.OMConjunction.None);
                    if (OMReturn != null)
                    {
                        bRollBack = true;
                        return OMReturn;
                    }

                    // The record update runs after any revoke and before any reapply, so
                    // authorizations are rebuilt only once the clause row holds its new values.
                    OMReturn = OMDataManager.DataProvider.UpdateRecord("ALOM_ACCESSRULECLAUSES", InputDocString);

                    if (OMReturn != null)
                    {
                        bRollBack = true;
                        OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                        return OMError;
                    }
                    // NewAccessorRoleID stays 0 for EVERYONE clauses. Authorizations are reapplied
                    // only for a role accessor, and only when one of the revokes above has run.
                    if (NewAccessorRoleID != 0)//check for roleid
                    {
                        if (bApplyAuthorStatus == true || bRevokeAuthorStatus == true)
                        {
                            // The new accessor role is read through AccessorRole on the same
                            // DataManager, because its RELATIONSHIPTYPEID decides which assemblies
                            // receive authorizations.
                            AccessorRObj = new AccessorRole(OMDataManager);
                            AccessorRObj.InternalCall = true;
                            OMReturn = AccessorRObj.Read(NewAccessorRoleID, ref OutputXML);
                            if (OMReturn != null)
                            {
                                bRollBack = true;
                                OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update:Error in Read Role Details", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                                return OMError;
                            }
                            // A role that passed the existence check above but reads back empty
                            // still aborts the update and flags rollback.
                            if (OutputXML == null || OutputXML == "")
                            {
                                bRollBack = true;
                                OMReturn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update:Error in Read Role Details", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                                return OMReturn;
                            }
                            XmlDoc = new XmlDocument();
                            XmlDoc.LoadXml(OutputXML);
                            XmlRoletypeID = XmlDoc.SelectSingleNode("ACCESSORROLE/RELATIONSHIPTYPEID");
                            RoletypeID = XmlRoletypeID.InnerText;
                            // XmlNode still holds the OBJECTTYPEID element. Assemblies are
                            // therefore looked up by CONTAINERTYPEID equal to the new object type
                            // ID and RELATIONSHIPTYPEID equal to the role's relationship type.
                            OMReturn = GetAccessorIDList(XmlNode.InnerText, RoletypeID, ref AssemblyListXML);
                            if (OMReturn != null)
                            {
                                bRollBack = true;
                                OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update:Error in Get ObjectID", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                                return OMError;
                            }
                            // An empty string is rejected here, as it already is inside
                            // GetAccessorIDList. A collection with no ASSEMBLY elements still
                            // passes and applies nothing.
                            if (AssemblyListXML == null || AssemblyListXML == "")
                            {
                                bRollBack = true;
                                OMReturn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update:ObjectID not found", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.NONE);
                                return OMReturn;
                            }
                            XmlDocAssmby = new XmlDocument();
                            XmlDocAssmby.LoadXml(AssemblyListXML);
                            XmlAssnNdList = XmlDocAssmby.SelectNodes("ASSEMBLYCOLLECTION/ASSEMBLY");
                            if (XmlAssnNdList.Count > 0)
                            {
                                foreach (XmlNode AssnNd in XmlAssnNdList)
                                {

                                    XmlAssmblyID = AssnNd.SelectSingleNode("CONTAINERID");
                                    string AssmblyID = XmlAssmblyID.InnerText;

                                    // Each assembly's CONTAINERID must parse as an unsigned 64-bit
                                    // number; otherwise Convert.ToUInt64 throws into the catch
                                    // block.
                                    ContainerID = System.Convert.ToUInt64(AssmblyID);
                                    // Each assembly gets the clause's authorizations for the new
                                    // entity type. The first failure stops the loop, and when this
                                    // call owns the DataManager, the finally block rolls back the
                                    // revoke and the record update with it.
                                    OMReturn = AuthorObj.ApplyAuthorizationByClause(ClauseID, NewEntityTypeID, ContainerID);
                                    if (OMReturn != null)
                                    {
                                        bRollBack = true;
                                        OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update:Error in Apply authorization", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                                        return OmErrRetn;
                                    }
                                }
                            }
                        }
                    }
                    XmlNewPrivNm = XmlDoc1.SelectSingleNode("ACCESSRULECLAUSES/PRIVILEGENAME");
                    PrivNm = XmlNewPrivNm.InnerText;
                    // StoredPrivNm was taken from the stored clause before the update. The
                    // authorization privileges are rewritten only when the privilege name in the
                    // input differs from it. This step runs after any reapply above.
                    if (PrivNm != StoredPrivNm)
                    {
                        // UpdateClauseforPrivilege rewrites the privilege of this clause's
                        // authorizations through Authorization.Update on the shared DataManager;
                        // its exceptions rise into the catch block below.
                        OmErrRetn = UpdateClauseforPrivilege(ClauseID, PrivNm);
                        if (OmErrRetn != null)
                        {
                            bRollBack = true;
                            OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", OmErrRetn.ErrorType, OmErrRetn.ExceptionObject, OmErrRetn.ErrorXML);
                            return OMError;
                        }
                    }
                }
                // When this call created the DataManager, one commit covers the record update and
                // any revoke, reapply and privilege change. Unlike the other methods, no
                // end-of-method trace line is written here.
                if (bIsLocalDMCreation)
                    OMDataManager.DataProvider.Commit();
                return null;//Update Successful
            }
            catch (System.Exception Ex)
            {
                // Any exception, including those rethrown by the private helpers, flags rollback
                // of everything done so far in a locally owned transaction.
                bRollBack = true;
                if (TextToLog != null)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                }
                else
                {
                    TextToLog = new StringBuilder();
                }
                TextToLog.AppendFormat("{0}{1}", "Exception in AccessRuleClauses: Update Function Input Parameters InputXML: ", InputXML);
                OMReturn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Clause Update Failed", CDEF.OMErrorObjectType.AccessRuleClause, "AccessRuleClauses", CDEF.OMErrorType.SystemError, Ex, TextToLog.ToString());
                ExceptionTracing.LogError(TenantName, OMReturn);//Log Database error in Audit Trail table
                return OMReturn;
            }
            finally
            {
                if (bIsLocalDMCreation)
                {
                    if (bRollBack)
                    {
                        // Only a DataManager created by this call is rolled back; with a
                        // caller-supplied one, the partial work stays in the caller's transaction.
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// Update the Privileges of an existing AccessRuleClauses with the supplied ClauseID and Privilidge Name
        /// </summary>
        /// <param name="ClauseID">ClauseID of the AccessClause whose privileges are to be updated</param>
        /// <param name="PrivilegeName">Privilegename of the AccessClause whose privileges are to be updated</param>
        /// <returns>OMError object with Error details</returns>
        /// 
        private OMError UpdateClauseforPrivilege(ulong ClauseID, string PrivilegeName)
        {
            OMError OmErrRetn = null;
            OMError OMError = null;
            Authorization AuthorObj = null;
            StringBuilder TextToLog = null;
            StringBuilder strIdentifier = null;

            try
            {

                if (OMDataManager.TraceEnabled)
                {
                    strIdentifier = new StringBuilder();
                    strIdentifier.AppendFormat("{0}{1}{2}{3}", "ClauseID: ", ClauseID.ToString(), " PrivilegeName; ", PrivilegeName);
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: UpdateClauseforPrivilege Function Input Parameters : ", strIdentifier.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }


                // A fresh Authorization on the shared DataManager, so the privilege change joins
                // the caller's transaction. Nothing here commits, rolls back or closes.
                AuthorObj = new Authorization(OMDataManager);
                AuthorObj.InternalCall = true;

                OmErrRetn = AuthorObj.Update(ClauseID, PrivilegeName);

                if (OmErrRetn != null)// error in update we send our error response to the caller
                {
                    // The wrapped error names Authorization as its source and keeps the inner
                    // error type, exception and XML, so Update can pass them on.
                    OMError = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "Authorization Update Failed", CDEF.OMErrorObjectType.AccessRuleClause, "Authorization", OmErrRetn.ErrorType, OmErrRetn.ExceptionObject, OmErrRetn.ErrorXML);
                    return OMError;
                }

                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: UpdateClauseforPrivilege Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;

            }
            catch (System.Exception ex)
            {
                // Exceptions rise to Update's catch block, which wraps them and flags rollback.
                throw ex;
            }

        }


        /// <summary>
        /// Reads the ALOM_ASSEMBLY rows whose CONTAINERTYPEID and RELATIONSHIPTYPEID both equal the
        /// given values, and returns them in OutputXML, which Update parses as
        /// ASSEMBLYCOLLECTION/ASSEMBLY elements. It works on the caller's DataManager and neither
        /// commits nor closes. Empty output is returned as an error rather than as an empty
        /// success.
        /// </summary>
        private OMError GetAccessorIDList(string ContainerTypeID, string RelationshipTypeID, ref string OutputXML)
        {
            OMError OMReturn = null;
            OMError OmErrRetn = null;
            StringBuilder TextToLog = null;
            StringBuilder strIdentifier = null;

            try
            {
                if (OMDataManager.TraceEnabled)
                {
                    strIdentifier = new StringBuilder();
                    strIdentifier.AppendFormat("{0}{1}{2}{3}", "ContainerTypeID: ", ContainerTypeID, " RelationshipName; ", RelationshipTypeID);
                    TextToLog = new StringBuilder();
                    TextToLog.AppendFormat("{0}{1}", "Inside AccessRuleClauses: GetAccessorIDList Function Input Parameters : ", strIdentifier.ToString());
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, System.DateTime.Now);
                }
                // The two IDs arrive as text and are passed as they are to AddClause as Int64
                // conditions, joined by And so that a row must match both.
                OMReturn = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, ContainerTypeID, CDEF.OMConjunction.And);
                if (OMReturn != null)
                {
                    return OMReturn;
                }
                OMReturn = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", CDEF.OMFieldDataType.Int64, CDEF.OMOperator.Equal, RelationshipTypeID, CDEF.OMConjunction.None);
                if (OMReturn != null)
                {
                    return OMReturn;
                }

                OMReturn = OMDataManager.DataProvider.ReadAllRecord("Assembly", "ALOM_ASSEMBLY", null, ref OutputXML);


                if (OMReturn != null)
                {
                    // A failed read is wrapped with Assembly named as the source and with the
                    // inner error type, exception and XML kept.
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "AccessorID Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "Assembly", OMReturn.ErrorType, OMReturn.ExceptionObject, OMReturn.ErrorXML);
                    return OmErrRetn;
                }
                // No assembly for this container type and relationship type pair is an error,
                // which makes Update abort and roll back its reapply.
                if (OutputXML == "" || OutputXML == null)
                {
                    OmErrRetn = new OMError(CDEF.OMErrorCodes.AccessRuleClauseUpdateFailed, "AccessorID Not Found", CDEF.OMErrorObjectType.AccessRuleClause, "Assembly", CDEF.OMErrorType.NONE);
                    return OmErrRetn;
                }

                if (OMDataManager.TraceEnabled)
                {
                    TextToLog.Remove(0, TextToLog.Length);
                    TextToLog.AppendFormat("End of AccessRuleClauses: GetAccessorIDList Function.");
                    ExceptionTracing.TraceLog(TextToLog.ToString(), "AccessRuleClauses", TenantName, DateTime.Now);

                }
                return null;
            }
            catch (System.Exception ex)
            {
                // Exceptions rise to Update's catch block, where they become an
                // AccessRuleClauseUpdateFailed error.
                throw ex;
            }

        }
    }
}
