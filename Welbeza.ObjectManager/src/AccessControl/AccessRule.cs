/*
 * Manages access rules stored in ALOM_ACCESSRULE and keeps their clauses and the authorizations
 * built from them in step. Most public methods first check OMDataManager: if it is null they
 * create one and become its owner, and only the owner commits, rolls back or closes. Each database
 * step queues filter clauses on the DataProvider with AddClause and then runs one read, create,
 * update or delete that applies them. Nested calls reuse the same OMDataManager, so a Delete
 * inside DeleteAllForEntityType, or a Read inside Update, joins the outer transaction. Entity
 * types without a rule of their own fall back to the rule named DEFAULT RULE, and Create and
 * Delete move object authorizations between that rule and an entity type's own rule.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.OMCommon;
using System.Transactions;
using System.Text;
using Welbeza.Diagnostic;

namespace Welbeza.ObjectManager.AccessControl
{
	//******************************************************************************* 
	//************************* AccessRule ***************************** 
	//******************************************************************************* 
	/// <summary>
	/// The AccessRule class contains methods for Creating, Modifing, Deleting and Reading AccessRule that allows all users read/write/delete access to a instance of class
	/// </summary>
	internal class AccessRule : ObjectManagerBase
	{
        /// <summary>
        /// Name of the fallback rule for entity types that have no rule of their own. Rule names
        /// are upper-cased before they are compared with it, so "Default Rule" or "default rule"
        /// also match. Create refuses such a name, UpdateClauseForRule applies the EveryOne
        /// accessor check to it, and Delete and ReadRuleForEntityType read it as the fallback. The
        /// ReadRuleByName calls pass it unchanged as the filter value, with no case handling.
        /// </summary>
        private const string DEFAULT_RULE = "DEFAULT RULE";

        /// <summary>
        /// Deletes access control rule which was defined for given AccessRuleID
        /// </summary>
        /// <param name="AccessRuleID">AccessRuleID which was used to delete rule</param>
        /// <returns>OMError object contains error details if Deletion is not success</returns>
        /// <example>
        ///  <code>
        ///  AccessRule objAccessRule =new AccessRule(UserID,CurrentLanguage, TenantName);
        ///  OMError objOMError = objAccessRule.Delete(AccessRuleID);
        ///  </code>    
        /// </example>
        public OMError Delete(ulong AccessRuleID)
		{
			#region Variable definations

			// Delete keeps several OMError variables apart: objError holds the raw result of each
			// inner call, while objNotFoundError and objExceptionErrObj hold the wrapped errors
			// that are returned with the AccessRuleDel code.
			OMError objError = null;
			OMError objNotFoundError = null;
			OMError objExceptionErrObj = null;
			AccessRuleClause objClause = null;
			ArrayList objectIDList			= null;
			System.Xml.XmlDocument objXMLDoc = null;
            System.Xml.XmlNode objRuleNode = null;
			string strRead					= null;
            ulong entityTypeID				= 0;  
            StringBuilder trace             = null;
            ulong defaultRuleID             = 0;
            bool bRollBack                  = false;
            bool boperationOwner            = false; 

			#endregion

			// Delete runs in a fixed order: read the rule to learn its ENTITYTYPEID, collect the
			// object IDs authorized through its clauses, delete all its clauses, re-authorize
			// those objects under DEFAULT RULE, and only then delete the rule row. The object IDs
			// must be collected before the clauses go, because the lookup goes through
			// ALOM_AUTHORIZATION by clause ID. Every failure path sets bRollBack and returns an
			// OMError; exceptions are caught below and also returned as an OMError.
			try
			{
                // A null OMDataManager means no caller holds a transaction, so this call creates
                // one and takes ownership; boperationOwner then decides whether Commit at the end
                // and RollBack in finally run. When a caller such as DeleteAllForEntityType has
                // already set OMDataManager, both are left to that caller, so all the nested work
                // commits or rolls back together.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                // trace is only allocated when tracing is on; the end-of-method trace block reuses
                // the same builder, and the catch block creates one if it is still null so the
                // error XML always carries the input parameters.
                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: Delete Function Input Parameters AccessRuleID: ", AccessRuleID.ToString());
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                // Read the AccessRule Details using ID
				InternalCall = true;
                // Because OMDataManager is already set, Read is not the owner here: it neither
                // formats its output through GenerateOutputXML nor closes the connection, and it
                // returns the bare ACCESSRULE element that the path below expects. InternalCall,
                // set just above, is instance state and is not reset afterwards.
                objError = Read(AccessRuleID, ref strRead);

                //AccessRule Read Failure
                if (objError != null)
                {
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Error reading Access Rule details", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                    return objNotFoundError;
                }

                //Read returns nothing
                if (strRead == null || strRead == "")
                {
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objNotFoundError;
                }

				objXMLDoc = new System.Xml.XmlDocument();
				objXMLDoc.LoadXml(strRead);

                // Read returns the ACCESSRULE element itself rather than a collection, so the path
                // starts at ACCESSRULE. The entity type is kept because the objects that lose this
                // rule's authorizations are re-authorized under DEFAULT RULE for that same type.
                objRuleNode = objXMLDoc.SelectSingleNode("ACCESSRULE/ENTITYTYPEID");
                entityTypeID = Convert.ToUInt64(objRuleNode.InnerText);

				//Get Object ID's for which the rule is applied.
				objectIDList = new ArrayList();
				// GetObjectIDList returns a Data-type error when the rule has no clauses; that
				// case is accepted here and leaves objectIDList empty, so only non-Data errors
				// stop the delete. Example: clauses 5 and 9 authorize objects 100 and 101, so
				// objectIDList becomes [100, 101].
				objError = this.GetObjectIDList(AccessRuleID, ref objectIDList);
                if (objError != null && objError.ErrorType != OMErrorType.Data)
				{
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Error in retriving ObjectID's for ObjectType Associated with the Rule", OMErrorObjectType.AccessRule, "AccessRule",
						objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
					return objNotFoundError;
				}

				// Delete all clause for AccessRule.
                objClause = new AccessRuleClause(OMDataManager);
				// The same tolerance for Data errors applies, so a rule without clauses can still
				// be deleted. AccessRuleClause receives this OMDataManager, so the clause
				// deletions belong to the current transaction and are rolled back with the rest if
				// a later step fails and this call owns the transaction.
				objError = objClause.DeleteAllByRule(AccessRuleID);
                if (objError != null && objError.ErrorType != OMErrorType.Data)
				{
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Clause Deletion Failed", OMErrorObjectType.AccessRule, "AccessRule",
						objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
					return objNotFoundError;
				}

                objClause = null;
				// Apply Authorization on Object ID based on the Everyone Rule 
				if (objectIDList.Count > 0)
				{
					// The default rule is only looked up when some objects lost authorization;
					// otherwise defaultRuleID stays 0 and the call below walks an empty list and
					// does nothing. ReadRuleByName overwrites strRead and, below, objXMLDoc is
					// reloaded with the default rule's XML in place of the deleted rule's.
					objError = ReadRuleByName(DEFAULT_RULE, ref strRead);
					if (objError != null)
					{
						bRollBack = true;
						objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Error reading Default Rule details", OMErrorObjectType.AccessRule, "AccessRule",
							objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
						return objNotFoundError;
					}
					objXMLDoc.LoadXml(strRead);
					// ReadRuleByName wraps its result in ACCESSRULECOLLECTION, unlike Read, so the
					// path includes that root; SelectSingleNode takes the first ACCESSRULE if more
					// than one row carried the name.
					objRuleNode = objXMLDoc.SelectSingleNode("ACCESSRULECOLLECTION/ACCESSRULE/ACCESSRULEID");
					defaultRuleID = Convert.ToUInt64(objRuleNode.InnerText);
				}
				// Each object in objectIDList is handed with entityTypeID to
				// Authorization.ApplyAuthorizationByRule under the default rule's ID, and the
				// first failure stops the loop. Example: list [100, 101], default rule 1 and
				// entity type 7 give the calls (1, 7, 100) and (1, 7, 101).
				objError = this.ApplyAuthorizationForDefaultRule(defaultRuleID, objectIDList, entityTypeID);
                if (objError != null)
                {
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Addition Failed", OMErrorObjectType.AccessRule, "AccessRule",
                        objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                    return objNotFoundError;
                }

				//Add clause
                objError = OMDataManager.DataProvider.AddClause("ACCESSRULEID", OMFieldDataType.LongInteger, OMOperator.Equal, AccessRuleID.ToString(), OMConjunction.And);
                // AddClause queues the ACCESSRULEID = id filter that the DeleteRecord call below
                // applies to ALOM_ACCESSRULE; a failure to queue it is returned unwrapped. The
                // same AddClause-then-operation pairing precedes every filtered read, update and
                // delete in this class.
                if (objError != null)
                {
                    bRollBack = true;
                    return objError;
                }

				// Delete the AccessRule using ID
                objError = OMDataManager.DataProvider.DeleteRecord("ALOM_ACCESSRULE");

				//Deletion Failure
				if (objError != null)
				{
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Deletion Failed", OMErrorObjectType.AccessRule, "AccessRule", 
						objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
					return objNotFoundError;
				}

                // Commit happens only for the owner and only after every step has succeeded; when
                // Delete runs nested inside DeleteAllForEntityType the outer call commits once for
                // all rules.
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: Delete Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
			}   
				#region catch	

			catch(Exception ex)
			{
                // Any exception, such as malformed XML from LoadXml, a missing node, or a
                // non-numeric ID in Convert.ToUInt64, lands here; it is logged through
                // ExceptionTracing.LogError and returned as an Exception-type OMError, and
                // bRollBack makes finally roll back when this call owns the transaction.
                bRollBack = true;
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: Delete Function Input Parameters AccessRuleID: ", AccessRuleID.ToString());
				objExceptionErrObj = new OMError(OMErrorCodes.AccessRuleDel,"Access Rule Deletion Failed",OMErrorObjectType.AccessRule,"AccessRule",
					OMErrorType.Exception,ex, trace.ToString());
                ExceptionTracing.LogError(TenantName, objExceptionErrObj);
				return objExceptionErrObj;	 
			}

				#endregion
            finally
            {
                // finally runs after each return above, so every path that set bRollBack is rolled
                // back here, but only by the owner; a nested call just returns its error and
                // leaves the decision to its caller.
                if (boperationOwner)
                {
                    if (bRollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
		}

        /// <summary>
        /// To Delete all rules configurd for an entity
        /// </summary>
        /// <param name="EntityTypeID">EntityTypeID for which rules need to delete.</param>
        /// <returns>OMError object contains error details if Deletion is not success</returns>
        /// <example>
        ///  <code>
        ///  AccessRule objAccessRule =new AccessRule(UserID,CurrentLanguage, TenantName);
        ///  OMError objOMError = objAccessRule.DeleteAllForEntityType(EntityTypeID);
        ///  </code>    
        /// </example>
        public OMError DeleteAllForEntityType(ulong EntityTypeID)
        {
            #region VariableDefines

            OMError objError = null;
            OMError objNotFoundError = null;
            OMError objExceptionErrObj = null;
            String strSQLQuery = null;
            string accessRuleID = null;
            ArrayList AccessRuleIDList = null;
            StringBuilder trace = null;
            bool bRollBack = false;
            bool boperationOwner = false;

            #endregion
            // Deletes every rule whose ENTITYTYPEID matches by calling Delete once per rule ID.
            // Because OMDataManager is set before the loop, each Delete runs as a non-owner inside
            // this one transaction: if the third of five deletions fails and this method created
            // OMDataManager, the first two are rolled back as well.
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: DeleteAllForEntityType Function Input Parameters EntityTypeID: ", EntityTypeID.ToString());
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                //Check Entity Type Exists.
                if (isEntityTypeExists(EntityTypeID) == false)
                {
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Entity Type Not Found", OMErrorObjectType.AccessRule, "EntityType", OMErrorType.Data, null, null);
                    return objNotFoundError;
                }

                AccessRuleIDList = new ArrayList();
                // EntityTypeID is a ulong, so the concatenated SQL holds only digits, e.g.
                // EntityTypeID 7 gives "Select AccessRuleID from ALOM_ACCESSRULE where
                // EntityTypeID=7". ExecuteQuery fills AccessRuleIDList through the ref parameter;
                // if it comes back empty the loop does nothing and the method commits and returns
                // null.
                strSQLQuery = "Select AccessRuleID from ALOM_ACCESSRULE where EntityTypeID=" + EntityTypeID;
                objError = OMDataManager.DataProvider.ExecuteQuery(strSQLQuery,ref AccessRuleIDList);

                //AccessRule ID Read Failure
                if (objError != null)
                {
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Records not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                    return objNotFoundError;
                }
                
                for (int iCount = 0; iCount < AccessRuleIDList.Count; iCount++)
                {
                    // Each entry goes through ToString and Convert.ToUInt64, so whichever numeric
                    // type ExecuteQuery stored in the ArrayList can be passed to Delete.
                    accessRuleID = AccessRuleIDList[iCount].ToString();

                    // Each nested Delete re-authorizes the objects it strips under DEFAULT RULE
                    // for this entity type, and a failure is rewrapped with the AccessRuleDel
                    // code, keeping the inner error's type, exception and XML.
                    objError = Delete(Convert.ToUInt64(accessRuleID));
                    //Deletion Failure
                    if (objError != null)
                    {
                        bRollBack = true;
                        objNotFoundError = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Deletion Failed", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                        return objNotFoundError;
                    }
                }

                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: DeleteAllForEntityType Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }
            #region catch

            catch (Exception ex)
            {
                bRollBack = true;
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: DeleteAllForEntityType Function Input Parameters EntityTypeID: ", EntityTypeID.ToString());
                objExceptionErrObj = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Deletion Failed", OMErrorObjectType.AccessRule, "AccessRule",
                    OMErrorType.Exception, ex, trace.ToString());
                ExceptionTracing.LogError(TenantName, objExceptionErrObj);
                return objExceptionErrObj;
            }

            #endregion
            finally
            {
                if (boperationOwner)
                {
                    if (bRollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }

        }

        /// <summary>
        /// To modify existing access rule
        /// </summary>
        /// <param name="InputXML">accessinformation to be modified</param>
        /// <returns>OMError object contains the OMError details if Update Fails</returns>
        /// <example>
        ///  <code>
        ///  AccessRule objAccessRule = new AccessRule(UserID,CurrentLanguage, TenantName);
        ///  OMError objOMError = objAccessRule.Update(InputXml);
        ///  </code>    
        /// </example>
        public OMError Update(string InputXML)
        {
            #region Variable definitions

            XmlDocument objInputXMLDoc = null;
            XmlDocument objReadXMLDoc = null;
            XmlNode objAccessRuleNode = null;
            XmlNode objEntityTypeNode = null;
			XmlNodeList objNodeList			    = null;
            XmlNode objClauseNode = null;
            XmlNodeList objentityTypeNode = null;
            XmlNode objRuleNameNode = null;
			OMError objError					 = null;
            OMError objNotFoundError = null;
            OMError objExceptionObj = null;
            OMError objDefaultErrObj = null;
			
			string strAccessRuleID				 = null;
			string strUpdateInputXML			 = null;
			string strRead					     = null;
            string strDefaultAccessRuleXML       = null;
            ulong accessRuleID = 0;
            ulong EntityTypeID = 0;
            StringBuilder trace = null;
            bool bRollBack = false;
            bool boperationOwner = false;
            OMCommon.OMCommon objOMCommon = null;
			#endregion

			// Update checks the name, reads the stored rule, and, if the input carries
			// ENTITYTYPEID, validates a possible move to another entity type and applies the
			// clause operations; it then writes the remaining rule fields with UpdateRecord.
			// ACCESSRULEID and ACCESSRULENAME are required in InputXML: SelectSingleNode returns
			// null when they are missing, and the resulting exception is turned into an OMError by
			// the catch.
			try
			{
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: Update Function Input Parameters InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

				objInputXMLDoc = new XmlDocument();
				objInputXMLDoc.LoadXml(InputXML);

                // Read the given AccessRuleID into an NodeObject
                objAccessRuleNode = objInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULEID");
                // strAccessRuleID is kept as the raw text and reused as the IsDuplicate argument,
                // as the Read key, as the rule whose old authorizations are revoked, and as the
                // UpdateRecord filter.
                strAccessRuleID = objAccessRuleNode.InnerText;

                objOMCommon = new OMCommon.OMCommon(OMDataManager);

                //Checking the Duplication for  AccessRulename
                if (objOMCommon.IsDuplicate("ALOM_ACCESSRULE", "ACCESSRULEID", strAccessRuleID, OMFieldDataType.LongInteger, "ACCESSRULENAME", objInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULENAME").InnerText.ToUpper(), OMFieldDataType.Text) == true)
                {
                    objDefaultErrObj = new OMError(OMErrorCodes.AccessRuleCreate, "Access Rule Name cannot be Duplicated", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    bRollBack = true;
                    return objDefaultErrObj;
                }

				// Read the AccessRule Details using ID
				InternalCall = true;

				// Read also reports an unknown ID as an error, so this is where a missing rule is
				// detected; the ENTITYTYPEID in its result is the stored value from before this
				// update.
				objError = Read(Convert.ToUInt64(strAccessRuleID), ref strRead);

				//ID not found
				if (objError != null)
				{
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleUpdate, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule",
						objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
					return objNotFoundError;
				}

				//Read returns nothing
				if (strRead == null || strRead == "")
				{
                    bRollBack = true;
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleUpdate, "Access Rule Update Failed", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
					return objNotFoundError;
				}

				objReadXMLDoc = new XmlDocument();
				objReadXMLDoc.LoadXml(strRead);

                // EntityTypeID here is the stored, old entity type; it is compared below with the
                // input's value to decide whether the rule is being moved.
                objRuleNameNode = objReadXMLDoc.SelectSingleNode("ACCESSRULE/ENTITYTYPEID");
                EntityTypeID =  Convert.ToUInt64(objRuleNameNode.InnerText);

                // ENTITYTYPEID is optional in the input: without it, the entity-type checks and
                // every clause operation are skipped, and only the rule row itself is updated.
                objentityTypeNode = objInputXMLDoc.SelectNodes("ACCESSRULE/ENTITYTYPEID");
                if (objentityTypeNode.Count > 0)
                {
                    objEntityTypeNode = objInputXMLDoc.SelectSingleNode("ACCESSRULE/ENTITYTYPEID");
                    // accessRuleID holds the ENTITYTYPEID taken from the input XML, not a rule ID;
                    // it is the target entity type that must exist and may differ from the stored
                    // one.
                    accessRuleID = Convert.ToUInt64(objEntityTypeNode.InnerText);
                    objEntityTypeNode = null;

                    if (isEntityTypeExists(accessRuleID) == false)
                    {
                        bRollBack = true;
                        objNotFoundError = new OMError(OMErrorCodes.AccessRuleUpdate, "Entity Type Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                        return objNotFoundError;
                    }



                    #region EntityType modification

                    // A rule may only move to an entity type that has no rule of its own.
                    // ReadRuleForEntityType returns the type's own rule if it has one and DEFAULT
                    // RULE otherwise, so a returned name other than DEFAULT RULE means the target
                    // is taken. Example: rule 12 moves from type 7 to 9; if type 9 already has
                    // "Rule B" the update fails, if type 9 only falls back to DEFAULT RULE the
                    // move goes on.
                    if (accessRuleID != EntityTypeID) //EntityType has been modified
                    {
                        objError = this.ReadRuleForEntityType(accessRuleID , ref strDefaultAccessRuleXML);

                        if (objError != null)
                        {
                            bRollBack = true;
                            objDefaultErrObj = new OMError(OMErrorCodes.AccessRuleCreate, "Access Rule Creation Failed", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                            return objDefaultErrObj;
                        }

                        if (strDefaultAccessRuleXML != null && strDefaultAccessRuleXML != "")
                        {
                            XmlDocument objDefaultXMLDoc = new XmlDocument();
                            objDefaultXMLDoc.LoadXml(strDefaultAccessRuleXML);

                            if (objDefaultXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULENAME") != null)
                            {
                                if (objDefaultXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULENAME").InnerText.ToUpper() != DEFAULT_RULE)
                                {
                                    bRollBack = true;
                                    objDefaultErrObj = new OMError(OMErrorCodes.AccessRuleCreate, "Access Rule Creation Failed", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                                    return objDefaultErrObj;
                                }
                            }
                        }
                        // With the move accepted, authorizations that came from this rule's
                        // clauses for the old entity type are revoked, clause by clause, before
                        // the clause operations below run.
                        objError = UpdateRuleForEntityTypeID(EntityTypeID , Convert.ToUInt64(strAccessRuleID));

                        if (objError != null)
                        {
                            bRollBack = true;
                            objExceptionObj = new OMError(OMErrorCodes.AccessRuleUpdate, "Access Rule Update Failed", OMErrorObjectType.AccessRule, "AccessRule",
                                objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                            return objExceptionObj;
                        }
                    }


                    #endregion EntityType modification

                    // For the Children tagged with XXX_COLLECTION
                    objNodeList = objInputXMLDoc.SelectNodes("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                    // validate for children and process them accordingly
                    if (objNodeList.Count > 0)
                    {
                        // UpdateClauseForRule works on the whole input document and dispatches
                        // each clause by its OperationType attribute. Its Data-type errors are
                        // validation failures with their own message and are returned unchanged
                        // below, while any other error is wrapped as an update failure.
                        objError = this.UpdateClauseForRule(objInputXMLDoc);

                        if (objError != null && objError.ErrorType != OMErrorType.Data)
                        {
                            bRollBack = true;
                            objExceptionObj = new OMError(OMErrorCodes.AccessRuleUpdate, "Access Rule Update Failed", OMErrorObjectType.AccessRule, "AccessRule",
                                objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                            return objExceptionObj;
                        }

                        if (objError != null && objError.ErrorType == OMErrorType.Data)
                        {
                            bRollBack = true;
                            return objError;
                        }
                        
                        // The clause collection has already been handled, so it is removed from
                        // the document and the XML passed to UpdateRecord carries only ACCESSRULE
                        // fields.
                        objAccessRuleNode = objInputXMLDoc.SelectSingleNode("ACCESSRULE");
			            objClauseNode = objInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");
			            objAccessRuleNode.RemoveChild(objClauseNode);
                        
                    }
                }
                // Call Modify method to Edit accessrule details
                strUpdateInputXML = objInputXMLDoc.InnerXml;

                //Add Clause
                objError = OMDataManager.DataProvider.AddClause("ACCESSRULEID",  OMFieldDataType.LongInteger, OMOperator.Equal, strAccessRuleID, OMConjunction.And);
                if (objError != null)
                {
                    bRollBack = true;
                    return objError;
                }

                // UpdateRecord applies the ACCESSRULEID filter queued just above to
                // ALOM_ACCESSRULE, using whatever rule fields remain in strUpdateInputXML.
                objError = OMDataManager.DataProvider.UpdateRecord("ALOM_ACCESSRULE", strUpdateInputXML);

                //Update Failure
                if (objError != null)
                {
                    bRollBack = true;
                    objExceptionObj = new OMError(OMErrorCodes.AccessRuleUpdate, "Access Rule Update Failed", OMErrorObjectType.AccessRule, "AccessRule",
                        objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                    return objExceptionObj;
                }

                // The owner commits only after the name check, the entity-type move, all clause
                // operations and the row update have succeeded.
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: Update Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }   
				#region catch

			catch(Exception ex)
			{
                bRollBack = true;
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: Update Function Input Parameters InputXML: ", InputXML);
				objExceptionObj =new OMError(OMErrorCodes.AccessRuleUpdate, "Access Rule Update Failed",OMErrorObjectType.AccessRule, "AccessRule", 
					OMErrorType.Exception ,ex, trace.ToString( ));
                ExceptionTracing.LogError(TenantName, objExceptionObj);
				return objExceptionObj;
			}
				#endregion

            finally
            {
                if (boperationOwner)
                {
                    if (bRollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
		}

        /// <summary>
        /// To check for Entity Type Existance
        /// </summary>
        /// <param name="EntityTypeID">entity type id</param>
        /// <returns>true or false for existance</returns>
        private bool isEntityTypeExists(UInt64 EntityTypeID)
        {
            OMError objNotFoundError = null;
            string strRead = null;
            StringBuilder trace = null;
       

            // Needs OMDataManager to be set already, which every caller in this class does first.
            // Returns false on a failed AddClause, a failed read, or an empty result, so a missing
            // entity type and a read error look the same to the caller. Exceptions are rethrown
            // and reach the caller's catch, which turns them into an OMError.
            try
            {
                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: isEntityTypeExists Function Input Parameters EntityTypeID: ", EntityTypeID.ToString());
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }


                objNotFoundError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.LongInteger , OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.And);
                if (objNotFoundError != null)
                {
                    return false;
                }

                // ReadRecord applies the ENTITYTYPEID filter queued above to ALOM_ENTITYTYPE; only
                // whether any XML came back matters, the content is not parsed.
                objNotFoundError = OMDataManager.DataProvider.ReadRecord("EntityType", "ALOM_ENTITYTYPE", null, ref strRead);

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End Of AccessRule: isEntityTypeExists Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                if (objNotFoundError != null || strRead == null || strRead == "")
                {
                    return false;
                }

                return true;
            }
            #region catch

            catch (Exception ex)
            {

                throw ex;
            }

            #endregion
        }

        /// <summary>
        /// UpdateClauseForRule used to perform updation ,Create on the processed AccessRuleClause
        /// </summary>
        /// <param name="UpdateInputXML">rule details</param>
        /// <returns>OMError object contains OMError details if updation not successful </returns>
        private OMError UpdateClauseForRule(XmlDocument UpdateInputXML)
        {
            OMError objError = null;
            OMError objErrorResult = null;
            XmlNodeList objNodeList = null;
            XmlNode objEntityNode = null;
            XmlNode objRuleNameNode = null;
            XmlNode objClauseIDNode = null;
            XmlNode objObjectTypeIDNode = null;

            XmlDocument objRoleResultXml = null;
            XmlNode objAccessorRoleIDNode = null;
            XmlNode objAccessorIDNode = null;
            
            string strClauseXML = null;
            string accessRoleResult = null;
            string strOperation = null;
            ulong entityTypeID = 0;
            StringBuilder trace = null;

            AccessRuleClause objAccessRuleClause = null;
            AccessorRole objaccessRole = null;

            ulong ClauseID = 0;
            // Validates and applies each clause of the input in document order; the first failure
            // returns its error, and changes already made by earlier clauses are left to the
            // transaction owner's rollback. Returns null when every clause succeeds, since
            // objErrorResult is only set on a failure path.
            try
            {
                
                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: UpdateClauseForRule Function Input Parameters InputXML: ", UpdateInputXML);
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }


                // The rule's ENTITYTYPEID and ACCESSRULENAME come from the input document, not
                // from the database, so they are the values being written by this update.
                objEntityNode = UpdateInputXML.SelectSingleNode("ACCESSRULE/ENTITYTYPEID");
                entityTypeID = Convert.ToUInt64(objEntityNode.InnerText);
                objEntityNode = null;

                objRuleNameNode = UpdateInputXML.SelectSingleNode("ACCESSRULE/ACCESSRULENAME");

                objNodeList = UpdateInputXML.SelectNodes("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                if (objNodeList.Count > 0)
                {

                    // One AccessRuleClause instance handles every clause and shares OMDataManager,
                    // so clause creates, updates and deletes join the caller's transaction.
                    objAccessRuleClause = new AccessRuleClause(OMDataManager);


					foreach (XmlElement xmlRuleClause in objNodeList)
					{
						// GetAttribute returns an empty string when OperationType is absent; that
						// value, or anything other than NEW, MODIFY or DELETE, matches none of the
						// branches and the clause is passed over.
						strOperation = xmlRuleClause.GetAttribute("OperationType");

                        if (strOperation == "NEW")
                        {
                            // For an ordinary rule a new clause must target the rule's entity
                            // type. Example: a rule for type 7 given a NEW clause with
                            // OBJECTTYPEID 8 is refused with a Data error.
                            if (objRuleNameNode.InnerText.ToUpper() != DEFAULT_RULE)
                            {
                                objObjectTypeIDNode = xmlRuleClause.SelectSingleNode("OBJECTTYPEID");
                                if (entityTypeID != Convert.ToUInt64(objObjectTypeIDNode.InnerText))
                                {
                                    objErrorResult  = new OMError(OMErrorCodes.AccessRuleUpdate, "EntityType Associated with Clause and Rule are different.", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                                    return objErrorResult;
                                }
                            }

                            // For DEFAULT RULE a new clause may target any object type, but its
                            // accessor must be the EveryOne role: the role is read by name and its
                            // ACCESSORROLEID is compared with the clause's ACCESSORID.
                            if (objRuleNameNode.InnerText.ToUpper() == DEFAULT_RULE)
                            {
                                // Check everyone has roleID given in the Node
                                objaccessRole = new AccessorRole(OMDataManager);
                                objaccessRole.InternalCall = true;
                                objError = objaccessRole.ReadRoleByName("EveryOne", ref accessRoleResult);
                                if (objError != null)
                                {
                                    objErrorResult = new OMError(OMErrorCodes.AccessRuleUpdate, "Error in reading role details .", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                                    return objErrorResult;
                                }
                                if (accessRoleResult == null || accessRoleResult == "")
                                {
                                    objErrorResult = new OMError(OMErrorCodes.AccessRuleUpdate, "Everyone role not present.", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                                    return objErrorResult;
                                }
                                if (accessRoleResult != null && accessRoleResult != "")
                                {
                                    objRoleResultXml = new XmlDocument();
                                    objRoleResultXml.LoadXml(accessRoleResult);
                                   
                                    // ReadRoleByName returns a collection, and the first
                                    // ACCESSORROLE in it supplies the role ID; ACCESSORID must be
                                    // present in the clause or the conversion throws.
                                    objAccessorRoleIDNode = objRoleResultXml.SelectSingleNode("ACCESSORROLECOLLECTION/ACCESSORROLE/ACCESSORROLEID");
                                    objAccessorIDNode = xmlRuleClause.SelectSingleNode("ACCESSORID");
                                    if (Convert.ToUInt64(objAccessorRoleIDNode.InnerText) != Convert.ToUInt64(objAccessorIDNode.InnerText))
                                    {
                                        objErrorResult = new OMError(OMErrorCodes.AccessRuleUpdate, "Role ID given for Clause does not belong to RoleID for everyone.", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                                        return objErrorResult;
                                    }
                                    
                                }

                            }

                                // Both checks passed, so the clause element is created as given;
                                // its OuterXml still carries the OperationType attribute.
                                strClauseXML = xmlRuleClause.OuterXml;
                                // Call Create method to add accessRuleClause
                                objError = objAccessRuleClause.Create(strClauseXML);
                                if (objError != null)
                                {
                                    objErrorResult = new OMError(OMErrorCodes.AccessRuleUpdate, "Clause Creation Failed", OMErrorObjectType.AccessRule, "AccessRuleClauses", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                                    return objErrorResult;
                                }
                            
                        }
						// This is a separate if rather than else if, but a NEW clause cannot also
						// be MODIFY or DELETE, so each clause still takes at most one branch.
						if (strOperation == "MODIFY")
						{
							
								strClauseXML            = xmlRuleClause.OuterXml;
								// Call Modify method to Edit accessRuleClause details
								objError				= objAccessRuleClause.Update(strClauseXML);
								if (objError != null)
								{
                                    objErrorResult = new OMError(OMErrorCodes.AccessRuleUpdate, "Clause Update Failed", OMErrorObjectType.AccessRule, "AccessRuleClauses", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
									return objErrorResult;
								}
						}
						else if (strOperation == "DELETE")
						{
                            
							// DELETE needs only ACCESSRULECLAUSEID from the clause element; the
							// other child elements are not read.
							objClauseIDNode			= xmlRuleClause.SelectSingleNode("ACCESSRULECLAUSEID");
                            ClauseID = Convert.ToUInt64(objClauseIDNode.InnerText);
							objError				= objAccessRuleClause.Delete(ClauseID);
							if (objError != null)
							{
                                objErrorResult = new OMError(OMErrorCodes.AccessRuleUpdate, "Clause Deletion Failed", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
								return objErrorResult;
							}
						}
					}
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: UpdateClauseForRule Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return objErrorResult;
                
            }
			#region catch

            catch (Exception ex)
            {

                throw ex;
            }

			#endregion
        }

        /// <summary>
        /// Revokes the authorizations of the rule's clauses defined for the given entity type
        /// </summary>
        /// <param name="ReadEntityTypeID">entity type id of the clauses</param>
        /// <param name="AccessRuleID">access rule id</param>
        /// <returns>OMError object contains OMError details if revoking is not successful</returns>
        private OMError UpdateRuleForEntityTypeID(UInt64 ReadEntityTypeID, UInt64 AccessRuleID)
        {
            OMError objErrorResult = null;
            OMError objError = null;

            string clauseID = null;
            XmlDocument objClauseResultXml = null;
            XmlNodeList objClausenodelist = null;
            XmlNode objClauseIDNode = null;
            XmlNode clauseCollectionNode = null;
          
            Authorization objAccessAuthorization = null;

            StringBuilder trace = null;
            // Reads the clauses of AccessRuleID whose OBJECTTYPEID equals ReadEntityTypeID and
            // revokes, clause by clause, the authorizations made from them. Example: rule 12 has
            // clause 31 for type 7 and clause 32 for type 9; called with type 7 it revokes by
            // clause 31 only.
            try
            {
                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}{2}{3}", "Inside AccessRule: UpdateRuleForEntityTypeID Function Input Parameters EntityTypeID: ", ReadEntityTypeID.ToString() ," AccessRuleID: " , AccessRuleID.ToString());
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }
                                
                // Two filters are queued, rule ID and object type, and both are consumed by
                // ReadAllRecord on ALOM_ACCESSRULECLAUSES. The variable clauseID receives the
                // whole clause collection XML, not a single ID.
                objError = OMDataManager.DataProvider.AddClause("ACCESSRULEID", OMFieldDataType.LongInteger, OMOperator.Equal, AccessRuleID.ToString(), OMConjunction.None);
                if (objError != null)
                {
                    return objError;
                }

                objError = OMDataManager.DataProvider.AddClause("OBJECTTYPEID" , OMFieldDataType.LongInteger , OMOperator.Equal, ReadEntityTypeID.ToString(), OMConjunction.And);
                if (objError != null)
                {
                    return objError;
                }
                              
                objError = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref clauseID);
              
                if (objError != null)
                {
                    // A failed clause read is reported as a Data-type "Clause Not Found" error,
                    // which Update wraps and rolls back like any other failure.
                    objErrorResult = new OMError(OMErrorCodes.AccessRuleUpdate, "Clause Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objErrorResult;
                }

                // ID not found
                // No clauses on this entity type, so there is nothing to revoke.
                if (clauseID == null || clauseID == "")
                {
                    return null;
                }

                objAccessAuthorization = new Authorization(OMDataManager);
                // A single Authorization instance shares OMDataManager, so each revoke belongs to
                // the same transaction as the rest of Update.
                objAccessAuthorization.InternalCall = true;

                objClauseResultXml = new XmlDocument();
			    objClauseResultXml.LoadXml(clauseID);
                
                clauseCollectionNode = objClauseResultXml.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                objClausenodelist = clauseCollectionNode.SelectNodes("ACCESSRULECLAUSES");
                foreach (XmlNode objNodeList in objClausenodelist)
                { 
                    objClauseIDNode = objNodeList.SelectSingleNode("ACCESSRULECLAUSEID");
                    // The first revoke that fails stops the loop; its error is rewrapped without
                    // the inner error XML.
                    objError = objAccessAuthorization.RevokeAuthorizationByClause(Convert.ToUInt64(objClauseIDNode.InnerText));
                    if (objError != null)
                    {
                        objErrorResult = new OMError(OMErrorCodes.AccessRuleUpdate, "Authorization entry could not be deleted", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, null);
                        return objErrorResult;
                    }
                }
                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: UpdateRuleForEntityTypeID Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }


                return null;
                
            }
			#region catch

            catch (Exception ex)
            {
                throw ex;
            }  
		
		#endregion 
        }

        /// <summary>
        /// This method used to get the ObjectID used for given AccessRule
        /// </summary>
        /// <param name="AccessRuleID">access rule id</param>
        /// <param name="ObjectIDList">object ids found for the rule's clauses</param>
        /// <returns>OMError object contains OMError details if reading is not successful</returns>
        private OMError GetObjectIDList(UInt64 AccessRuleID, ref ArrayList ObjectIDList)
        {
            OMError objErrorResult = null;
            OMError objError = null;
            XmlDocument objClauseResultXml = null;
            XmlNode clauseCollectionNode = null;
            XmlNodeList clauseNodesList = null;
            XmlNode clauseIDNode = null;
            XmlNode objectTypeIDNode = null;
            ulong clauseID = 0;
            ArrayList ClauseIDList = null;
            string clauseResult = null;
            string strSQLQuery = null;
            string clauseStart = null;
            string strClauseID = null;
            string strClauseIDList = null;
            char[] charArray = null;           

            AccessRuleClause objAccessRuleClause = null;

            // Finds the distinct objects authorized through any clause of the rule, whatever their
            // object type: the rule's clause IDs are read, joined into an IN list and looked up in
            // ALOM_AUTHORIZATION. A rule with no clauses returns a Data-type error, which Delete
            // treats as an empty list.
            try
            {
                objAccessRuleClause = new AccessRuleClause(OMDataManager);
                objAccessRuleClause.InternalCall = true;
                
                objError = objAccessRuleClause.ReadAllClausesByRule(AccessRuleID, ref clauseResult);
                if (objError != null)
                {
                    objErrorResult = new OMError(OMErrorCodes.AccessRuleDel, "Error in Retriving Clauses for Access Rule", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                    return objErrorResult;
                }
                if (clauseResult == "" || clauseResult == null)
                {
                    objErrorResult = new OMError(OMErrorCodes.AccessRuleDel, "Clauses Not Found for Access Rule", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objErrorResult;
                }
                else
                {
                    objClauseResultXml = new XmlDocument();
                    objClauseResultXml.LoadXml(clauseResult);
                    clauseCollectionNode = objClauseResultXml.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                    clauseNodesList = objClauseResultXml.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                    if (clauseNodesList.Count > 0)
                    {
                        ClauseIDList = new ArrayList();

                        foreach (XmlNode objClauseNode in clauseNodesList)
                        {
                            objectTypeIDNode = objClauseNode.SelectSingleNode("OBJECTTYPEID");
                            ulong readEntityTypeID = Convert.ToUInt64(objectTypeIDNode.InnerText);

                            clauseIDNode = objClauseNode.SelectSingleNode("ACCESSRULECLAUSEID");
                            clauseID = Convert.ToUInt64(clauseIDNode.InnerText);
                            ClauseIDList.Add(clauseID);
                            
                        }
                       
                    }

                    strClauseIDList = "";

                    // Example of the join: IDs [5, 9] build "5,9,", TrimEnd drops the final comma
                    // to give "5,9", and the query ends in "where ACCESSRULECLAUSEID in ( 5,9 )".
                    // The IDs are ulongs, so only digits and commas reach the SQL.
                    for (int nCount = 0; nCount < ClauseIDList.Count; nCount++)
                    {
                        strClauseID = ClauseIDList[nCount].ToString();
                        strClauseIDList = strClauseIDList + strClauseID + ",";
                    }
                    clauseStart = strClauseIDList;
                    //Read the last carater
                    charArray = new char[1];
                    charArray[0] = ',';
                    clauseStart = clauseStart.TrimEnd(charArray);
                    
                    strSQLQuery = "Select distinct (OBJECTID) from ALOM_AUTHORIZATION where ACCESSRULECLAUSEID in ( " + clauseStart + " )";
                    // Query for ObjectID's

                    objError = OMDataManager.DataProvider.ExecuteQuery(strSQLQuery, ref ObjectIDList);

                    //ObjectID Read Failure
                    if (objError != null)
                    {
                        objErrorResult = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Records not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                        return objErrorResult;
                    }
                }
                return null;
            }
			#region Catch

            catch (Exception ex)
            {
                throw ex;
            }

			#endregion
        }
        
        /// <summary>
        /// This method used to get the ObjectID for  given AccessRule and stores in an array
        /// </summary>
        /// <param name="RuleXML"> Access Rule details</param>
        /// <param name="EntityTypeID"> Entity Type ID</param>
        /// <param name="ObjectIDList"> OBJECT ID's stored </param>
        private OMError GetObjectIDListForEntityTypeID(string RuleXML , UInt64 EntityTypeID , ref ArrayList ObjectIDList)
        {
            string strClauseXML = null;
            XmlDocument objClauseResultXml = null;
            XmlNode objClauseCollectionNode = null;
            XmlNodeList objClauseNodesList = null;
            XmlDocument clauseResultXml = null;
            OMError objErrorResult = null;
            OMError objError = null;
            XmlNode clauseIDNode = null;
            XmlNode objectTypeIDNode = null;
            ulong lClauseID = 0;
            ulong objectEntityTypeID = 0;
            string clauseIDStart = null;
            string strClauseID = null;
            string strClauseIDList = null;
            char[] charArray = null;
            string strSQLQuery = null;
            ArrayList ClauseIDList = null;
            
            // Works like GetObjectIDList but starts from rule XML already in hand, an ACCESSRULE
            // element with its clause collection, and keeps only clauses whose OBJECTTYPEID equals
            // EntityTypeID before building the IN list. When no clause is left, or RuleXML has
            // none, ObjectIDList is left as passed and null is returned.
            try
            {
                clauseResultXml = new XmlDocument();
                clauseResultXml.LoadXml(RuleXML);
                objClauseCollectionNode = clauseResultXml.SelectSingleNode("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");
                objClauseNodesList = clauseResultXml.SelectNodes("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                if (objClauseNodesList.Count > 0)
                {
                    foreach (XmlNode objClauseResultNode in objClauseNodesList)
                    {
                        objectTypeIDNode = objClauseResultNode.SelectSingleNode("OBJECTTYPEID");
                        objectEntityTypeID = Convert.ToUInt64(objectTypeIDNode.InnerText);

                        // Clauses for other object types are removed from the document so that the
                        // collection serialized below holds only matching ones. Example: clauses
                        // 31 (type 7) and 32 (type 9) with EntityTypeID 7 leave only clause 31.
                        if (objectEntityTypeID != EntityTypeID)
                        {
                            objClauseCollectionNode.RemoveChild(objClauseResultNode);
                        }
                    }

                    strClauseXML = objClauseCollectionNode.OuterXml;

                    // The filtered collection is copied into a fresh document so its
                    // ACCESSRULECLAUSES can be selected again from ACCESSRULECLAUSESCOLLECTION as
                    // the root.
                    objClauseResultXml = new XmlDocument();
                    objClauseResultXml.LoadXml(strClauseXML);
                    objClauseCollectionNode = objClauseResultXml.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                    objClauseNodesList = objClauseResultXml.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                    if (objClauseNodesList.Count > 0)
                    {
                        ClauseIDList = new ArrayList();
                        foreach (XmlNode objClauseNode in objClauseNodesList)
                        {
                            objectTypeIDNode = objClauseNode.SelectSingleNode("OBJECTTYPEID");
                            EntityTypeID = Convert.ToUInt64(objectTypeIDNode.InnerText);

                            clauseIDNode = objClauseNode.SelectSingleNode("ACCESSRULECLAUSEID");
                            lClauseID = Convert.ToUInt64(clauseIDNode.InnerText);

                            ClauseIDList.Add(lClauseID);

                        }

                        strClauseIDList = "";

                        for (int nCount = 0; nCount < ClauseIDList.Count; nCount++)
                        {
                            strClauseID = ClauseIDList[nCount].ToString();
                            strClauseIDList = strClauseIDList + strClauseID + ",";
                        }
                        clauseIDStart = strClauseIDList;
                        //Read the last carater
                        charArray = new char[1];
                        charArray[0] = ',';
                        // Same trailing-comma trim as in GetObjectIDList: clause IDs [31, 40]
                        // become "31,40" inside the IN list.
                        clauseIDStart = clauseIDStart.TrimEnd(charArray);                   

                        strSQLQuery = "Select distinct (OBJECTID) from ALOM_AUTHORIZATION where ACCESSRULECLAUSEID in ( " + clauseIDStart + " )";
                        // Query for ObjectID's
                        
                        objError = OMDataManager.DataProvider.ExecuteQuery(strSQLQuery, ref ObjectIDList);
                        
                        //ObjectID Read Failure
                        if (objError != null)
                        {
                            objErrorResult = new OMError(OMErrorCodes.AccessRuleDel, "Access Rule Records not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                            return objErrorResult;
                        }
                    }

                }
                return null;
                
            }
			#region catch

            catch (Exception ex)
            {

                throw ex;
            }

			#endregion
        }

        /// <summary>
        /// This method used for apply authorization for the default rule
        /// </summary>
        /// <param name="AccessRuleID">access rule id</param>
        /// <param name="ObjectIDList">object ids to authorize</param>
        /// <param name="ObjectTypeID">object type id of the objects</param>
        /// <returns>OMError object contains OMError details if applying is not successful</returns>
        private OMError ApplyAuthorizationForDefaultRule(UInt64 AccessRuleID, ArrayList ObjectIDList, UInt64 ObjectTypeID)
        {
            OMError objError = null;
            OMError objErrorResult = null;
            UInt64 objectID = 0;
            Authorization objAuthorization = null;
            // For every object in ObjectIDList, calls Authorization.ApplyAuthorizationByRule with
            // the rule ID and ObjectTypeID; an empty list returns null at once. The first failure
            // returns a wrapped error, and authorizations already applied to earlier objects are
            // left to the transaction owner's rollback.
            try
            {
                objAuthorization = new Authorization(OMDataManager);
                objAuthorization.InternalCall = true;

                for (int iCount = 0; iCount < ObjectIDList.Count; iCount++)
                {
                    // ToString followed by ToUInt64 accepts whichever numeric type ExecuteQuery
                    // placed in the list.
                    objectID = Convert.ToUInt64(ObjectIDList[iCount].ToString());

                    objError = objAuthorization.ApplyAuthorizationByRule(AccessRuleID , ObjectTypeID , objectID);
                    //Error in applying Authorization.
                    if (objError != null)
                    {
                        objErrorResult = new OMError(OMErrorCodes.AccessRuleDel, "Error in Apply Authorization for Default Rule", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                        return objErrorResult;
                    }

                }
                return null;
            }
			#region catch

            catch (Exception ex)
            {
                throw ex;
            }

			#endregion
        }

		public AccessRule():base()
		{
		}

        public AccessRule(UInt64 UserID, string CurrentLanguage, string TenantName):base(UserID, CurrentLanguage,TenantName)
        {
        }
    
        public AccessRule(DataManagerReader OMDataManagerReader, DataManagerWriter OMDataManagerWriter):base(OMDataManagerReader, OMDataManagerWriter)
        {
        }

        public AccessRule(DataManager DataManagerObj):base(DataManagerObj)
        {
        }

        public AccessRule(UInt64 UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName,DataManagerObj)
        {
        }

	 	#region methods

		//******************************************************************************* 
		//******************** AccessRule methods ****************************** 
		//******************************************************************************* 

		#region Create
		/// <summary>
		/// Adds a new Access Rule entity parameters into the Database 
		/// </summary>
        /// <param name="InputXML">Input XML of Create Access Rule entity</param>
        /// <returns>OMError object contains the OMError details if Updation not successful</returns>
        /// <example>
        ///  <code>
        ///  AccessRule objAccessRule =new AccessRule(UserID,CurrentLanguage, TenantName);
        ///  OMError omError = objAccessRule.Create(strInputXml);
        ///  </code>    
        /// </example>
			public OMError Create(string InputXML)
		    {
			    #region Variable Definitions

				XmlDocument objInputXMLDoc			 = null;
                XmlDocument objChildInputXMLDoc      = null;
                XmlDocument objResultXmlDoc          = null;
				XmlNode objAccessRuleNode			 = null;
                XmlNode objEntityTypeNode            = null;
                XmlNode objRuleNameNode              = null;
                XmlNode objAccessRuleIDNode          = null;
                XmlNode objClause                    = null;
				XmlNodeList objNodeList				 = null;
                XmlNode objDefaultClauseList         = null;
                string strRead                       = null;
                string strClauseInputXML             = null;
                string strClauseOperType             = null;
                System.Xml.XmlNode childroot = null;
				OMError objError					 = null;
                OMError objErrorObj                  = null;
                OMError objDefaultError              = null;
                OMError objExceptionObj              = null;
                ulong accessRuleID = 0;
                ulong EntityTypeID = 0;
                ulong objAccessRuleID = 0;
                ulong objectID = 0;
                bool bParameterFound                 = false;
                bool bRollBack                       = false;
                ArrayList objObjectIDList            = null;
                AccessRuleClause objAccessRuleClause = null;
                StringBuilder trace = null;
                Authorization objAuthorization       = null;
                bool boperationOwner = false;
                OMCommon.OMCommon objOMCommon = null;
			
			#endregion Variable Definitions
			
			// Create adds a rule only for an entity type that so far falls back to DEFAULT RULE,
			// and hands that type's objects over from the default rule: it collects the objects
			// authorized through the default rule's clauses for the type, revokes the default
			// authorization, inserts the rule row, creates the NEW clauses, and applies every
			// clause to every collected object. The caller supplies ACCESSRULEID, and each
			// clause's ACCESSRULECLAUSEID, in InputXML.
			try
			{
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: Create Function Input Parameters InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

				objInputXMLDoc = new XmlDocument();
				// InputXML is parsed once; the rule node selected below is later stripped of its
				// clause collection and serialized back into InputXML for CreateRecord.
				objInputXMLDoc.LoadXml(InputXML);

                objAccessRuleNode = objInputXMLDoc.SelectSingleNode("ACCESSRULE");

                objAccessRuleIDNode = objInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULEID");

                // ACCESSRULEID must be present and numeric in the input; it is used for the
                // duplicate-name check and is then overwritten with the ID of the rule currently
                // in force for the entity type.
                objAccessRuleID = Convert.ToUInt64(objAccessRuleIDNode.InnerText);

				//Read EntityType
				objEntityTypeNode  = objInputXMLDoc.SelectSingleNode("ACCESSRULE/ENTITYTYPEID");
				EntityTypeID		= Convert.ToUInt64(objEntityTypeNode.InnerText);
                objEntityTypeNode   = null;

                // The entity type must exist before any rule lookup; otherwise a Data error is
                // returned and nothing has been written.
                if (isEntityTypeExists(EntityTypeID) == false)
                {
                    bRollBack = true;
                    objDefaultError = new OMError(OMErrorCodes.AccessRuleCreate, "Entity Type Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objDefaultError;
                }

                objRuleNameNode = objInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULENAME");
                //Check for Everyone name passed for rule
                if (objRuleNameNode.InnerText.ToUpper() == DEFAULT_RULE)
                {
                    // The comparison goes through ToUpper, so the fallback name is refused in any
                    // letter case, e.g. "Default rule".
                    bRollBack = true;
                    objDefaultError = new OMError(OMErrorCodes.AccessRuleCreate,"Access Rule Name cannot be Default Rule", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objDefaultError;
                }


                objOMCommon = new OMCommon.OMCommon(OMDataManager);
                //Checking duplication for accessrulename
                if (objOMCommon.IsDuplicate("ALOM_ACCESSRULE", "ACCESSRULEID", objAccessRuleID.ToString(), OMFieldDataType.LongInteger, "ACCESSRULENAME", objRuleNameNode.InnerText.ToUpper(), OMFieldDataType.Text) == true)
                {
                    objDefaultError = new OMError(OMErrorCodes.AccessRuleCreate, "Access Rule Name cannot be Duplicated", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    bRollBack = true;
                    return objDefaultError;
                }

                // InternalCall is set on this instance before the nested read;
                // ReadRuleForEntityType is not the owner here anyway, so it returns raw XML that
                // the paths below can parse.
                InternalCall = true;

                // ReadRuleForEntityType returns the type's own rule, or DEFAULT RULE carrying only
                // its clauses for this type; either way the result is a bare ACCESSRULE element.
                objError = ReadRuleForEntityType(EntityTypeID, ref strRead);
                if (objError != null)
                {
                    bRollBack = true;
                    objDefaultError = new OMError(OMErrorCodes.AccessRuleCreate, "Access Rule Creation Failed", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objDefaultError;
                }

                if (strRead != null && strRead != "")
                {
                    objChildInputXMLDoc = new XmlDocument();
                    objChildInputXMLDoc.LoadXml(strRead);
                   
                    objRuleNameNode = objChildInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULENAME");
                    objAccessRuleIDNode = objChildInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULEID");
                    objAccessRuleID =  Convert.ToUInt64(objAccessRuleIDNode.InnerText);
                    // Only a DEFAULT RULE result means the type has no rule of its own; any other
                    // name sends control to the else branch, which refuses with "Entity Type
                    // associated with another rule".
                    if (objRuleNameNode.InnerText.ToUpper() == DEFAULT_RULE)
                    {
                        objObjectIDList = new ArrayList();
                        // strRead already holds only the default clauses for this type, and
                        // GetObjectIDListForEntityTypeID filters by type again; only non-Data
                        // errors stop the create.
                        objError = this.GetObjectIDListForEntityTypeID(strRead, EntityTypeID, ref objObjectIDList);
                        // Error in Retriving ObjectID's for ObjectType Associated with the Rule
                        if (objError != null && objError.ErrorType != OMErrorType.Data)
                        {
                            bRollBack = true;
                            objExceptionObj = new OMError(OMErrorCodes.AccessRuleDel, "Error in retriving ObjectID's for ObjectType Associated with the Rule", OMErrorObjectType.AccessRule, "AccessRule",
                                objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                            return objExceptionObj;
                        }

                        // Only the first ACCESSRULECLAUSEID under the default rule is taken, and
                        // its authorizations are revoked by clause. objAuthorization is created
                        // here and reused below to apply the new clauses.
                        objDefaultClauseList = objChildInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES/ACCESSRULECLAUSEID");
                        if (objDefaultClauseList != null)
                        {
                            objAuthorization = new Authorization(OMDataManager);
                            objAuthorization.InternalCall = true;

                            objError = objAuthorization.RevokeAuthorizationByClause(Convert.ToUInt64( objDefaultClauseList.InnerText));
                            //Deletion of Default Authorization Fails
                            if (objError != null)
                            {
                                bRollBack = true;
                                objExceptionObj = new OMError(OMErrorCodes.AccessRuleDel, "Error in in deletion of Authorization for everyone .", OMErrorObjectType.AccessRule, "AccessRule",
                                    objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                                return objExceptionObj;
                            }
                        }

                        objNodeList = objInputXMLDoc.SelectNodes("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");

                        if(objNodeList.Count > 0)
                        {
                            // The clause collection is imported into its own document,
                            // objResultXmlDoc, and removed from the rule node, so CreateRecord
                            // receives only rule fields while the clauses stay available for the
                            // loops below; bParameterFound records that this split happened.
                            childroot = objInputXMLDoc.SelectSingleNode("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");
                            objResultXmlDoc = new System.Xml.XmlDocument();
                            objResultXmlDoc.AppendChild(objResultXmlDoc.ImportNode(childroot, true));            
                            objAccessRuleNode.RemoveChild(childroot);
                            InputXML = objAccessRuleNode.OuterXml;
                            bParameterFound = true;
                        }
                        
                        // CreateRecord inserts into ALOM_ACCESSRULE from InputXML, which no longer
                        // contains the clause collection when the input had clauses.
                        objError = OMDataManager.DataProvider.CreateRecord("ALOM_ACCESSRULE", InputXML);
                        if (objError != null)
                        {
                            bRollBack = true;
                            objExceptionObj = new OMError(OMErrorCodes.AccessRuleCreate, "Access Rule Creation Failed", OMErrorObjectType.AccessRule, "AccessRule",
                                objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                            return objExceptionObj;
                        }

                        // For the Children tagged with XXX_COLLECTION
                        if (bParameterFound)
                        {
                            // validate for children and process them accordingly
                            objNodeList = objResultXmlDoc.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                            if (objNodeList.Count > 0)
                            {
                                foreach (XmlElement xmlRuleClause in objNodeList)
                                {
                                    strClauseOperType = xmlRuleClause.GetAttribute("OperationType");

                                    // Only NEW clauses are created; each must target the rule's
                                    // entity type. Example: EntityTypeID 7 with a clause
                                    // OBJECTTYPEID of 8 fails, and the rule row just inserted is
                                    // rolled back when this call owns the transaction.
                                    if (strClauseOperType == "NEW")
                                    {
                                        objEntityTypeNode = xmlRuleClause.SelectSingleNode("OBJECTTYPEID");
                                        if (EntityTypeID != Convert.ToUInt64(objEntityTypeNode.InnerText))
                                        {
                                            bRollBack = true;
                                            objExceptionObj = new OMError(OMErrorCodes.AccessRuleCreate, "EntityType Associated with Clause and Rule are different.", OMErrorObjectType.AccessRule ,
                                                "AccessRule", OMErrorType.Data, null, null);
                                            return objExceptionObj;
                                        }
                                        strClauseInputXML = xmlRuleClause.OuterXml;
                                        // Each clause gets its own AccessRuleClause sharing
                                        // OMDataManager, so the clause insert belongs to the same
                                        // transaction as the rule row.
                                        objAccessRuleClause = new AccessRuleClause(OMDataManager);
                                        objAccessRuleClause.InternalCall = true;
                                        objErrorObj = objAccessRuleClause.Create(strClauseInputXML);
                                        if (objErrorObj != null)
                                        {
                                            bRollBack = true;
                                            objExceptionObj = new OMError(OMErrorCodes.AccessRuleClauseCreate, "Clause Creation Failed", OMErrorObjectType.AccessRuleClause,
                                                "AccessRule", objErrorObj.ErrorType, objErrorObj.ExceptionObject, objErrorObj.ErrorXML);
                                            return objExceptionObj;
                                        }
                                    }
                                }
                            }

                        }

                        // Apply authorization of the new clauses on the objects
                        if (objResultXmlDoc != null)
                        {
                            // objResultXmlDoc exists only when the input had clauses; otherwise
                            // objNodeList still holds the empty selection made earlier, and the
                            // loop below does nothing.
                            objNodeList = objResultXmlDoc.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                        }

                        if (objNodeList.Count > 0)
                        {
                            //SubChild & Attribute
                            foreach (XmlNode xmlNodeEntry in objNodeList)
                            {
                                // Every clause in the imported collection is applied, not only the
                                // NEW ones, using the ACCESSRULECLAUSEID given in the input;
                                // accessRuleID here holds that clause ID.
                                objClause = xmlNodeEntry.SelectSingleNode("ACCESSRULECLAUSEID");
                                accessRuleID = Convert.ToUInt64(objClause.InnerText);
                                // Each clause is applied to each collected object, so 2 clauses
                                // and 3 objects give 6 ApplyAuthorizationByClause calls, all with
                                // EntityTypeID as the object type.
                                for (int iCount = 0; iCount < objObjectIDList.Count; iCount++)
                                {
                                    objectID = Convert.ToUInt64(objObjectIDList[iCount].ToString());

                                    objError = objAuthorization.ApplyAuthorizationByClause(accessRuleID, EntityTypeID, objectID);
                                    //Error in applying Authorization.
                                    if (objError != null)
                                    {
                                        bRollBack = true;
                                        objExceptionObj = new OMError(OMErrorCodes.AccessRuleDel, "Error In Apply Authorization based on the New Rule Defined for EntityType.", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                                        return objExceptionObj;
                                    }

                                }

                            }
                        }
                        // The commit sits inside the DEFAULT RULE branch, after the insert, the
                        // clause creation and every authorization have succeeded.
                        if (boperationOwner)
                        {
                            OMDataManager.DataProvider.Commit();
                        }
                    }
                    else
                    {
                        bRollBack = true;
                        objError = new OMError(OMErrorCodes.AccessRuleCreate, "Entity Type associated with another rule", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                        return objError;
                    }
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: Create Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }
			#region catch

			catch(Exception ex)
			{
                bRollBack = true;
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: Create Function Input Parameters InputXML: ", InputXML);
				objExceptionObj =new OMError(OMErrorCodes.AccessRuleCreate, "Access Rule Creation Failed",OMErrorObjectType.AccessRule, "AccessRule", 
					OMErrorType.Exception ,ex, trace.ToString( ));
                ExceptionTracing.LogError(TenantName, objExceptionObj);
				return objExceptionObj;
			}	

			#endregion
            finally
            {
                if (boperationOwner)
                {
                    if (bRollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
		}

		#endregion

		#region Read 

		//******************************************************************************* 
		#region Access Rule Read methods...
		//******************************************************************************* 
		// Read single Access Rule record based on id.
        /// <summary>
        /// Reads AccessRule details for given accessRuleID
        /// </summary>
        /// <param name="AccessRuleID">AccessRuleID of the AccessRule</param>
        /// <param name="OutputXML">AccessRule details which was available only if the Read operation is success</param>
        /// <returns>OMError object contains Error details if the Read is not success</returns>
        /// <example>
        /// <code>
        /// string outputXml="";
        /// AccessRule objAccessRule=new AccessRule(UserID,CurrentLanguage, TenantName);
        /// OMError objOMError=objAccessRule.Read(AccessRuleID,ref outputXml);
        /// </code>
        /// </example>
        public OMError Read(UInt64 AccessRuleID, ref string OutputXML)
		{

			#region Variables..

			OMError objError			   = null;
			OMError objNotFoundError = null;
			OMError objExceptionErrObj = null;
			System.Collections.Specialized.StringCollection objTables = null;
			string strRead		   = null;
			string strClauseXML		   = null;
            StringBuilder trace = null;
            bool boperationOwner = false;
        
            // Declaration of Reference variable 
            OMCommon.OMCommon objMyCommon = null;

            AccessRuleClause objAccessRuleClause = null;

			System.Xml.XmlNode objNode					= null;
			System.Xml.XmlNode xmlChildNode             = null;
			#endregion

			// Read returns one ACCESSRULE element for the ID, with its ACCESSRULECLAUSESCOLLECTION
			// appended when the rule has clauses. objTables lists the tables present in that
			// output, ALOM_ACCESSRULE alone or with ALOM_ACCESSRULECLAUSES, for GenerateOutputXML.
			try
			{
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: Read Function Input Parameters AccessRuleID: ", AccessRuleID.ToString());
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

				//Add clause
				objError = OMDataManager.DataProvider.AddClause("ACCESSRULEID", OMFieldDataType.LongInteger, OMOperator.Equal, AccessRuleID.ToString(), OMConjunction.And); 
				if (objError != null)
					return objError;

				// Get Data 
				objError = OMDataManager.DataProvider.ReadRecord("AccessRule", "ALOM_ACCESSRULE", null, ref strRead);
				if (objError != null)
				{
					objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed,"Access Rule Not Found",OMErrorObjectType.AccessRule,"AccessRule",objError.ErrorType,
						objError.ExceptionObject, null);
					return objNotFoundError;
				}
				objTables = new System.Collections.Specialized.StringCollection();

				// ID not found
				if (strRead == null || strRead == "")
				{
					// An unknown ID gives a Data-type AccessRuleNotFound error, which Delete and
					// Update stop on.
					objError = new OMError(OMErrorCodes.AccessRuleNotFound,"Access Rule Not Found", OMErrorObjectType.AccessRule,"AccessRule",OMErrorType.Data, null, null);
					return objError;
				}

				objTables.Add("ALOM_ACCESSRULE");
				
				// Child details
				objAccessRuleClause = new AccessRuleClause(OMDataManager);
				objAccessRuleClause.InternalCall = true;
				// A Data-type error from ReadAllClausesByRule is taken to mean the rule has no
				// clauses; then strClauseXML is empty and the bare rule XML is returned.
				objError = objAccessRuleClause.ReadAllClausesByRule(AccessRuleID, ref strClauseXML);

				if (objError != null && objError.ErrorType != OMErrorType.Data)
				{
					objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Clause Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, null);
					return objNotFoundError;
				}
				if (strClauseXML != null && strClauseXML != "")
				{
					objTables.Add("ALOM_ACCESSRULECLAUSES");

					System.Xml.XmlDocument objParentXmlDoc = new System.Xml.XmlDocument();
					objParentXmlDoc.LoadXml(strRead);
					objNode = objParentXmlDoc.SelectSingleNode("ACCESSRULE");

					System.Xml.XmlDocument objChildXmlDoc = new System.Xml.XmlDocument();
					objChildXmlDoc.LoadXml(strClauseXML);
					xmlChildNode = objChildXmlDoc.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");

					// ImportNode copies the collection from the clause document into the rule's
					// document, since AppendChild only accepts a node owned by the same document.
					objNode.AppendChild(objParentXmlDoc.ImportNode(xmlChildNode, true));
                    OutputXML = objNode.OuterXml;
				}
				else
				{
                    OutputXML = strRead;
				}


				// Call the GenerateOutputXML to append the DataTypes
				if (boperationOwner && !InternalCall)
				{
					// Formatting runs only for a top-level call that created its own OMDataManager
					// without InternalCall set; nested reads return raw XML that their callers
					// parse with the paths used in this class. GenerateOutputXML writes into
					// strRead, which then replaces OutputXML.
					objMyCommon = new OMCommon.OMCommon(OMDataManager);
					objMyCommon.InternalCall = true;
					StringCollection objFilterList = new StringCollection();
					objMyCommon.GenerateOutputXML(objTables, "", OutputXML, ref strRead);

                    OutputXML = "";
                    OutputXML = strRead;
				}

                // Read opens no transaction, so the owner only closes the connection; the finally
                // block below closes it as well, so error paths also release it.
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: Read Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }   

			#region catch
			catch(Exception ex)
			{
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: Read Function Input Parameters AccessRuleID: ", AccessRuleID.ToString());
	            objExceptionErrObj = new OMError(OMErrorCodes.AccessRuleReadFailed,"Access Rule Not Found",OMErrorObjectType.AccessRule,"AccessRule"
					,OMErrorType.Exception,ex, trace.ToString());
                ExceptionTracing.LogError(TenantName, objExceptionErrObj);
				return objExceptionErrObj;
			}
			#endregion

            finally
            {
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
		}

        /// <summary>
        /// Reads AccessRule details of given EntityTypeID
        /// </summary>
        /// <param name="EntityTypeID">Entity type id of AccessRule</param>
        /// <param name="OutputXML">AccessRule details which was available only if the Read operation is success</param>
        /// <returns>OMError object contains Error details if the Read is not success</returns>
        /// <example>
        /// <code>
        /// string outputXml="";
        /// AccessRule objAccessRule=new AccessRule(UserID,CurrentLanguage, TenantName);
        /// OMError objOMError=objAccessRule.ReadRuleForEntityType(objectTypeID,ref outputXml);
        /// </code>
        /// </example>
        public OMError ReadRuleForEntityType(UInt64 EntityTypeID, ref string OutputXML)
        {

            #region Variables..

            OMError objError = null;
            OMError objNotFoundError = null;
            OMError objExceptionErrObj = null;
            System.Collections.Specialized.StringCollection objTables = null;
            string strRead = null;
            string strClauseXML = null;
            StringBuilder trace = null;
            bool boperationOwner = false;

            // Declaration of Reference variable 
            OMCommon.OMCommon objMyCommon = null;

            AccessRuleClause objAccessRuleClause = null;

            XmlDocument objEntityTypeXmlDoc = null;
            XmlDocument objChildXmlDoc = null;
            XmlNode objNode = null;
            XmlNode xmlChildNode = null;
            XmlNode objEntityTypeNode = null;
            XmlNode objAccIDNode = null;
            UInt64 ruleID;

            #endregion

            // Returns the entity type's own rule with all its clauses or, when the type has none,
            // DEFAULT RULE with only its clauses for this type. Both results are a bare ACCESSRULE
            // element, so Create and Update read ACCESSRULE/ACCESSRULENAME the same way whichever
            // came back. Example: type 9 without its own rule, and DEFAULT RULE clauses for types
            // 7 and 9, gives DEFAULT RULE holding only the type 9 clause.
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: ReadRulesForEntityType Function Input Parameters EntityTypeID: ", EntityTypeID.ToString());
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                // The entity type is checked first; a missing one returns a Data-type error before
                // the rule table is read.
                if (isEntityTypeExists(EntityTypeID)  == false)
                {
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Entity Type Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objNotFoundError;
                }

                //Add clause
                objError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.LongInteger, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.And);
                if (objError != null)
                    return objError;

                // Get Data 
                objError = OMDataManager.DataProvider.ReadRecord("AccessRule", "ALOM_ACCESSRULE", null, ref strRead);
                if (objError != null)
                {
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType,
                        objError.ExceptionObject, null);
                    return objNotFoundError;
                }
                objTables = new System.Collections.Specialized.StringCollection();
                objTables.Add("ALOM_ACCESSRULE");

                // ID not found
                if (strRead == null || strRead == "")
                {
                    // The nested ReadRuleByName is not the owner because OMDataManager is set, so
                    // it returns the raw ACCESSRULECOLLECTION; a failure here becomes a read error
                    // rather than an empty result.
                    objError = this.ReadRuleByName(DEFAULT_RULE, ref OutputXML);
                    if (objError != null)
                    {
                        objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType,
                            objError.ExceptionObject, null);
                        return objNotFoundError;
                    }

                    if (OutputXML != null && OutputXML != "")
                    {
                        objEntityTypeXmlDoc = new XmlDocument();
                        objEntityTypeXmlDoc.LoadXml(OutputXML);
                        XmlNode outputNode = objEntityTypeXmlDoc.SelectSingleNode("ACCESSRULECOLLECTION");
                        XmlNode objRuleNode = outputNode.SelectSingleNode("ACCESSRULE");
                        XmlNode objChildNode = outputNode.SelectSingleNode("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");
                        XmlNodeList objClauseNodes = outputNode.SelectNodes("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                        if (objClauseNodes.Count > 0)
                        {
                            objTables.Add("ALOM_ACCESSRULECLAUSES");

                            foreach (XmlNode objClauseNode in objClauseNodes)
                            {
                                objEntityTypeNode = objClauseNode.SelectSingleNode("OBJECTTYPEID");
                                // Clauses for other object types are removed from the default
                                // rule's copy, so callers only see the default clauses that apply
                                // to this entity type.
                                if (Convert.ToUInt64(objEntityTypeNode.InnerText) != EntityTypeID)
                                {
                                    objChildNode.RemoveChild(objClauseNode);
                                }
                            }
                        }
                        // The first ACCESSRULE is taken out of the collection, unwrapping it to
                        // the same shape as an own-rule result.
                        OutputXML = objRuleNode.OuterXml;

                    }

                }
                // strRead is non-empty only when the type has its own rule; then the fallback
                // branch above was skipped, and this branch attaches that rule's clauses, read by
                // its ACCESSRULEID.
                if (strRead != null && strRead != "")
                {
                    objEntityTypeXmlDoc = new XmlDocument();
                    objEntityTypeXmlDoc.LoadXml(strRead);
                    objNode = objEntityTypeXmlDoc.SelectSingleNode("ACCESSRULE");

                    // Child details
                    objAccessRuleClause = new AccessRuleClause(OMDataManager);
                    objAccessRuleClause.InternalCall = true;

                    objAccIDNode = objNode.SelectSingleNode("ACCESSRULEID");
                    ruleID = Convert.ToUInt64(objAccIDNode.InnerText);

                    objError = objAccessRuleClause.ReadAllClausesByRule(ruleID, ref strClauseXML);

                    if (objError != null && objError.ErrorType != OMErrorType.Data)
                    {
                        objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Clause Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, null);
                        return objNotFoundError;
                    }
                    if (strClauseXML != null && strClauseXML != "")
                    {
                        objTables.Add("ALOM_ACCESSRULECLAUSES");

                        objChildXmlDoc = new XmlDocument();
                        objChildXmlDoc.LoadXml(strClauseXML);
                        xmlChildNode = objChildXmlDoc.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                    
                        objNode.AppendChild(objEntityTypeXmlDoc.ImportNode(xmlChildNode, true));
                    }
                    OutputXML = objNode.OuterXml;
                }

                // Call the GenerateOutputXML to append the DataTypes
                if (boperationOwner && !InternalCall)
                {
                    objMyCommon = new OMCommon.OMCommon(OMDataManager);
                    objMyCommon.InternalCall = true;
                    StringCollection objFilterList = new StringCollection();
                    objMyCommon.GenerateOutputXML(objTables, "", OutputXML, ref strRead);

                    OutputXML = "";
                    OutputXML = strRead;

                }

                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }
            
                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: ReadRulesForEntityType Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }

            #region catch
            catch (Exception ex)
            {
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: ReadRulesForEntityType Function Input Parameters EntityTypeID: ", EntityTypeID.ToString());
                objExceptionErrObj = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule"
                    , OMErrorType.Exception, ex, trace.ToString());
                ExceptionTracing.LogError(TenantName, objExceptionErrObj);
                return objExceptionErrObj;
            }
            #endregion

            finally
            {
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
		}

        /// <summary>
        /// Reads all the accessrule in the system
        /// </summary>
        /// <param name="OutputXML">AccessRule details which was available only if the Read operation is success</param>
        /// <returns>OMError object contains Error details if the Read is not success</returns>
        /// <example>
        ///  <code>
        ///  string objectTypeXML = "AccessRule";
        ///  AccessRule objAccessRule = new AccessRule(UserID,CurrentLanguage, TenantName);
        ///  OMError objOMError = objAccessRule.ReadAll(ref objectTypeXML);
        ///  </code>
        /// </example>
        public OMError ReadAll( ref string OutputXML)
        {
            OMError objError = null;
            OMError objNotFoundObj = null;
            OMError objExceptionObj = null;
            XmlDocument objXmlDocument = null;
            XmlNode objRootNode = null;
            XmlNodeList objRuleList = null;

            StringCollection objFilterList = null;
            string strRead = null;
            StringBuilder trace = null;
            bool boperationOwner = false;
            OMCommon.OMCommon objMyCommon = null;

            // Reads every row of ALOM_ACCESSRULE with no filter and without clauses. An empty
            // result, or a collection without any ACCESSRULE, is a Data-type AccessRuleNotFound
            // error, so a successful call always returns at least one rule.
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("Inside AccessRule: ReadAll Function ");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                // Get Data 
                objError = OMDataManager.DataProvider.ReadAllRecord("AccessRule", "ALOM_ACCESSRULE", null, ref OutputXML);
                if (objError != null)
                {
                    objNotFoundObj = new OMError(OMErrorCodes.AccessRuleReadFailed,"Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType,
                        objError.ExceptionObject, null);
                    return objNotFoundObj;
                }

                // Check whether the read is successful
                if (OutputXML == null || OutputXML == "")
                {
                    objNotFoundObj = new OMError(OMErrorCodes.AccessRuleNotFound,"Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objNotFoundObj;
                }

                objXmlDocument = new XmlDocument();
                objXmlDocument.LoadXml(OutputXML);

                // select the root node first
                objRootNode = objXmlDocument.SelectSingleNode("ACCESSRULECOLLECTION");
                
                // Select the nodes
                objRuleList = objRootNode.SelectNodes("ACCESSRULE");
                
                // Check whether there is atleast one record
                if (objRuleList.Count < 1)
                {
                    objNotFoundObj = new OMError(OMErrorCodes.AccessRuleNotFound,"Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objNotFoundObj;
                }

                // Call the GenerateOutputXML to append the DataTypes
                if (boperationOwner && !InternalCall)
                {
                    objMyCommon = new OMCommon.OMCommon(OMDataManager);
                    objMyCommon.InternalCall = true;
                    objFilterList = new StringCollection();
                    // Only ALOM_ACCESSRULE is listed for GenerateOutputXML because no clause data
                    // is part of this output.
                    objFilterList.Add("ALOM_ACCESSRULE");
                    StringCollection objObjectListForTranslation = new StringCollection();
                    objMyCommon.GenerateOutputXML(objFilterList, "", OutputXML, ref strRead);

                    OutputXML = "";
                    OutputXML = strRead;
                }

                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: ReadAll Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }
			#region catch
			catch(Exception ex)
			{
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("Exception in AccessRule: ReadAll Function.");
				objExceptionObj = new OMError(OMErrorCodes.AccessRuleReadFailed,"Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Exception,ex
					,trace.ToString( ));
                ExceptionTracing.LogError(TenantName, objExceptionObj);
				return objExceptionObj;
			}
			#endregion

            finally
            {
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Reads the AccessRule Details for a given AccessRuleName
        /// </summary>
        /// <param name="RuleName"> Name ofthe access acess rule </param>
        /// <param name="OutputXML">AccessRule details which was available only if the Read operation is success</param>
        /// <returns>OMError object contains Error details if the Read is not success</returns>
        /// <example>
        ///  <code>
        ///  string objectTypeXML = "AccessRule";
        ///  AccessRule objAccessRule = new AccessRule(UserID,CurrentLanguage, TenantName);
        ///  OMError objOMErrorResult = objAccessRule.ReadRuleByName(strRule, ref objectTypeXML);
        ///  </code>
        /// </example>
        public OMError ReadRuleByName(string RuleName, ref string OutputXML)
        {

            #region Variables..

            OMError objError = null;
            OMError objNotFoundError = null;
            OMError objExceptionErrObj = null;
            System.Collections.Specialized.StringCollection objTables = null;
            string strRead = null;
            string strClauseXML = null;
            StringBuilder trace = null;
            bool boperationOwner = false;

            // Declaration of Reference variable 
            OMCommon.OMCommon objMyCommon = null;

            AccessRuleClause objAccessRuleClause = null;

            XmlDocument objNameXmlDoc = null;
            XmlDocument objChildXmlDoc = null;
            XmlNode xmlChildNode = null;
            XmlNodeList objRuleNode = null;
            XmlNode ruleIDNode = null;
            #endregion

            // Reads all rules whose ACCESSRULENAME equals RuleName and appends each one's full
            // clause collection. The result stays wrapped in ACCESSRULECOLLECTION, which is why
            // Delete reads ACCESSRULECOLLECTION/ACCESSRULE/ACCESSRULEID from it. RuleName is
            // passed to the filter exactly as given.
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: ReadRuleByName Function Input Parameters RuleName: ", RuleName);
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                //Add clause
                objError = OMDataManager.DataProvider.AddClause("ACCESSRULENAME", OMFieldDataType.Text , OMOperator.Equal, RuleName, OMConjunction.And);
                if (objError != null)
                    return objError;

                // Get Data 
                objError = OMDataManager.DataProvider.ReadAllRecord("AccessRule", "ALOM_ACCESSRULE", null, ref strRead);
                if (objError != null)
                {
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType,
                        objError.ExceptionObject, null);
                    return objNotFoundError;
                }
                objTables = new System.Collections.Specialized.StringCollection();

                // ID not found
                if (strRead == null || strRead == "")
                {
                    objError = new OMError(OMErrorCodes.AccessRuleNotFound, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objError;
                }

                
                objTables.Add("ALOM_ACCESSRULE");

                                
                objNameXmlDoc = new XmlDocument();
                objNameXmlDoc.LoadXml(strRead);
                XmlNode outputNode = objNameXmlDoc.SelectSingleNode("ACCESSRULECOLLECTION");
                objRuleNode = outputNode.SelectNodes("ACCESSRULE");

                if (objRuleNode.Count > 0)
                {
                    // Child details
                    objAccessRuleClause = new AccessRuleClause(OMDataManager);
                    objAccessRuleClause.InternalCall = true;

                    foreach (XmlNode objNameNode in objRuleNode)
                    {

                        ruleIDNode = objNameNode.SelectSingleNode("ACCESSRULEID");
                        // Each matched rule's clauses are read by its own ACCESSRULEID; a
                        // Data-type error means that rule has no clauses and the loop moves on.
                        objError = objAccessRuleClause.ReadAllClausesByRule(Convert.ToUInt64(ruleIDNode.InnerText), ref strClauseXML);

                        if (objError != null && objError.ErrorType != OMErrorType.Data)
                        {
                            objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Clause Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, null);
                            return objNotFoundError;
                        }
                        if (strClauseXML != null && strClauseXML != "")
                        {

                            objTables.Add("ALOM_ACCESSRULECLAUSES");

                            objChildXmlDoc = new XmlDocument();
                            objChildXmlDoc.LoadXml(strClauseXML);
                            xmlChildNode = objChildXmlDoc.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                            // The clause collection is imported under the matching ACCESSRULE node
                            // inside the collection document, so outputNode's OuterXml includes
                            // it.
                            objNameNode.AppendChild(objNameXmlDoc.ImportNode(xmlChildNode, true));
                    }
                    }

                    // OutputXML is assigned here only when at least one ACCESSRULE came back from
                    // the read.
                    OutputXML = outputNode.OuterXml;
                }
                
                // Call the GenerateOutputXML to append the DataTypes
                if (boperationOwner && !InternalCall)
                {
                    objMyCommon = new OMCommon.OMCommon(OMDataManager);
                    objMyCommon.InternalCall = true;
                    StringCollection objFilterList = new StringCollection();

                    objMyCommon.GenerateOutputXML(objTables, "", OutputXML, ref strRead);

                    OutputXML = "";
                    OutputXML = strRead;

                }

                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: ReadRuleByName Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }

            #region catch
            catch (Exception ex)
            {
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: ReadRuleByName Function Input Parameters RuleName: ", RuleName);
                objExceptionErrObj = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule"
                    , OMErrorType.Exception, ex, trace.ToString());
                ExceptionTracing.LogError(TenantName, objExceptionErrObj);
                return objExceptionErrObj;
            }
            #endregion

            finally
            {
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Reads default and other rule for the entity
        /// </summary>
        /// <param name="ObjectTypeID"> Object Type</param>
        /// <param name="OutputXML"> Access Rule details </param>
        /// <returns>OMError object contains Error details if the Read is not success</returns>
        public OMError ReadDefaultAndOtherRuleForEntity( UInt64 ObjectTypeID, ref string OutputXML)
        {

            #region Variables..

            OMError objError = null;
            OMError objNotFoundError = null;
            OMError objExceptionErrObj = null;
            System.Collections.Specialized.StringCollection objTables = null;
            string strRead = null;
            string strClauseXML = null;
            StringBuilder trace = null;
            bool boperationOwner = false;

            // Declaration of Reference variable 
            OMCommon.OMCommon objMyCommon = null;

            AccessRuleClause objAccessRuleClause = null;

            XmlDocument objNameXmlDoc = null;
            XmlDocument objChildXmlDoc = null;
            XmlNode xmlChildNode = null;
            XmlNodeList objRuleNode = null;
            XmlNode ruleIDNode = null;
            #endregion

            // Unlike the other public reads, this one does not create an OMDataManager and leaves
            // boperationOwner false, so it needs one set by the caller and skips both output
            // formatting and closing. It reads the rules matched by a DEFAULT RULE name filter and
            // an ENTITYTYPEID filter, then attaches to each rule the clauses
            // ReadDefaultRuleClausesForEntity returns for ObjectTypeID.
            try
            {
                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: ReadRuleByName Function Input Parameters RuleName: ", ObjectTypeID);
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                //Add clause
                objError = OMDataManager.DataProvider.AddClause("ACCESSRULENAME", OMFieldDataType.Text, OMOperator.Equal, DEFAULT_RULE, OMConjunction.Or);
                // The two filters are queued with OMConjunction.Or and OMConjunction.And; how they
                // combine is decided by the DataProvider when ReadAllRecord below consumes them.
                objError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.LongInteger, OMOperator.Equal, ObjectTypeID.ToString(), OMConjunction.And);
                
                if (objError != null)
                    return objError;

                // Get Data 
                objError = OMDataManager.DataProvider.ReadAllRecord("ACCESSRULE", "ALOM_ACCESSRULE", null, ref strRead);
                if (objError != null)
                {
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType,
                        objError.ExceptionObject, null);
                    return objNotFoundError;
                }
                objTables = new System.Collections.Specialized.StringCollection();

                // ID not found
                if (strRead == null || strRead == "")
                {
                    objError = new OMError(OMErrorCodes.AccessRuleNotFound, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objError;
                }
                                
                objTables.Add("ALOM_ACCESSRULE");
               
                objNameXmlDoc = new XmlDocument();
                objNameXmlDoc.LoadXml(strRead);
                XmlNode outputNode = objNameXmlDoc.SelectSingleNode("ACCESSRULECOLLECTION");
                objRuleNode = outputNode.SelectNodes("ACCESSRULE");

                // The default rule and the entity type's own rule, where it has one, each get
                // their clauses for the object type.
                if (objRuleNode.Count > 0)
                {
                    // Child details
                    objAccessRuleClause = new AccessRuleClause(OMDataManager);
                    objAccessRuleClause.InternalCall = true;

                    foreach (XmlNode objNameNode in objRuleNode)
                    {

                        ruleIDNode = objNameNode.SelectSingleNode("ACCESSRULEID");
                        // Clauses are read by rule ID and ObjectTypeID together and appended under
                        // their rule; a rule whose clause read comes back empty keeps no
                        // collection.
                        objError = objAccessRuleClause.ReadDefaultRuleClausesForEntity(Convert.ToUInt64(ruleIDNode.InnerText) , ObjectTypeID , ref strClauseXML);

                        if (objError != null && objError.ErrorType != OMErrorType.Data)
                        {
                            objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Clause Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, null);
                            return objNotFoundError;
                        }
                        if (strClauseXML != null && strClauseXML != "")
                        {
                            objTables.Add("ALOM_ACCESSRULECLAUSES");

                            objChildXmlDoc = new XmlDocument();
                            objChildXmlDoc.LoadXml(strClauseXML);
                            xmlChildNode = objChildXmlDoc.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                            objNameNode.AppendChild(objNameXmlDoc.ImportNode(xmlChildNode, true));
                        }
                    }

                    OutputXML = outputNode.OuterXml;
                }

                // Call the GenerateOutputXML to append the DataTypes
                if (boperationOwner && !InternalCall)
                {
                    objMyCommon = new OMCommon.OMCommon(OMDataManager);
                    objMyCommon.InternalCall = true;
                    StringCollection objFilterList = new StringCollection();

                    objMyCommon.GenerateOutputXML(objTables, "", OutputXML, ref strRead);

                    OutputXML = "";
                    OutputXML = strRead;

                }

                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: ReadRuleByName Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }

            #region catch
            catch (Exception ex)
            {
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: ReadRuleByName Function Input Parameters RuleName: ", ObjectTypeID);
                objExceptionErrObj = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule"
                    , OMErrorType.Exception, ex, trace.ToString());
                ExceptionTracing.LogError(TenantName, objExceptionErrObj);
                return objExceptionErrObj;
            }
            #endregion

            finally
            {
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

		/// <summary>
        /// Reads the AccessRule Details for the given AccessRuleName and Entitytype
		/// </summary>
        /// <param name="RuleName">Name of the accessrule</param>
        /// <param name="EntityTypeID">Entity type id</param>
		/// <returns> OutputXML - AccessRule XML </returns>
        public OMError ReadRuleByName(string RuleName, UInt64 EntityTypeID, ref string OutputXML)
        {

            #region Variables..

            OMError objError = null;
            OMError objNotFoundError = null;
            OMError objExceptionErrObj = null;
            System.Collections.Specialized.StringCollection objTables = null;
            string strRead = null;
            string strClauseXML = null;
            StringBuilder trace = null;
            bool boperationOwner = false;

            // Declaration of Reference variable 
            OMCommon.OMCommon objMyCommon = null;

            AccessRuleClause objAccessRuleClause = null;

            XmlDocument objNameXmlDoc = null;
            XmlDocument objChildXmlDoc = null;
            XmlNode xmlChildNode = null;
            XmlNodeList objRuleNode = null;
            XmlNode ruleIDNode = null;
            XmlNodeList clauseNodeList = null;
            XmlNode objEntityTypeNode = null;
            #endregion

            // Works like the two-argument ReadRuleByName, but drops from each rule's clause
            // collection the clauses whose OBJECTTYPEID differs from EntityTypeID before attaching
            // it. Example: DEFAULT RULE with clauses for types 7 and 9, called with 7, returns the
            // rule holding only the type 7 clause.
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    boperationOwner = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace = new StringBuilder();
                    trace.AppendFormat("{0}{1}", "Inside AccessRule: ReadRuleByName Function Input Parameters RuleName: ", RuleName);
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                //Add clause
                objError = OMDataManager.DataProvider.AddClause("ACCESSRULENAME", OMFieldDataType.Text, OMOperator.Equal, RuleName, OMConjunction.And);
                if (objError != null)
                    return objError;

                // Get Data 
                objError = OMDataManager.DataProvider.ReadAllRecord("AccessRule", "ALOM_ACCESSRULE", null, ref strRead);
                if (objError != null)
                {
                    objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType,
                        objError.ExceptionObject, null);
                    return objNotFoundError;
                }
                objTables = new System.Collections.Specialized.StringCollection();

                // ID not found
                if (strRead == null || strRead == "")
                {
                    objError = new OMError(OMErrorCodes.AccessRuleNotFound, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule", OMErrorType.Data, null, null);
                    return objError;
                }


                objTables.Add("ALOM_ACCESSRULE");

                objNameXmlDoc = new XmlDocument();
                objNameXmlDoc.LoadXml(strRead);
                XmlNode outputNode = objNameXmlDoc.SelectSingleNode("ACCESSRULECOLLECTION");
                objRuleNode = outputNode.SelectNodes("ACCESSRULE");

                if (objRuleNode.Count > 0)
                {
                    // Child details
                    objAccessRuleClause = new AccessRuleClause(OMDataManager);
                    objAccessRuleClause.InternalCall = true;

                    foreach (XmlNode objNameNode in objRuleNode)
                    {

                        ruleIDNode = objNameNode.SelectSingleNode("ACCESSRULEID");
                        objError = objAccessRuleClause.ReadAllClausesByRule(Convert.ToUInt64(ruleIDNode.InnerText), ref strClauseXML);

                        if (objError != null && objError.ErrorType != OMErrorType.Data)
                        {
                            objNotFoundError = new OMError(OMErrorCodes.AccessRuleReadFailed, "Clause Not Found", OMErrorObjectType.AccessRule, "AccessRule", objError.ErrorType, objError.ExceptionObject, null);
                            return objNotFoundError;
                        }
                        if (strClauseXML != null && strClauseXML != "")
                        {

                            objTables.Add("ALOM_ACCESSRULECLAUSES");

                            objChildXmlDoc = new XmlDocument();
                            objChildXmlDoc.LoadXml(strClauseXML);
                            xmlChildNode = objChildXmlDoc.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                            clauseNodeList = xmlChildNode.SelectNodes("ACCESSRULECLAUSES");
                            if (clauseNodeList.Count > 0)
                            {
                                foreach (XmlElement objClauseNode in clauseNodeList)
                                {
                                    objEntityTypeNode = objClauseNode.SelectSingleNode("OBJECTTYPEID");
                                    if (EntityTypeID != Convert.ToUInt64(objEntityTypeNode.InnerText))
                                    {
                                        // The clause is removed from the clause document before
                                        // that document's collection is imported, so the filtered
                                        // set is what gets attached.
                                        xmlChildNode.RemoveChild(objClauseNode);
                                    }
                                }
                            }
                            // The collection is imported even when every clause was removed, which
                            // leaves an empty ACCESSRULECLAUSESCOLLECTION under that rule.
                            objNameNode.AppendChild(objNameXmlDoc.ImportNode(xmlChildNode, true));
                        }
                    }

                    OutputXML = outputNode.OuterXml;
                }

                // Call the GenerateOutputXML to append the DataTypes
                if (boperationOwner && !InternalCall)
                {
                    objMyCommon = new OMCommon.OMCommon(OMDataManager);
                    objMyCommon.InternalCall = true;
                    StringCollection objFilterList = new StringCollection();

                    objMyCommon.GenerateOutputXML(objTables, "", OutputXML, ref strRead);

                    OutputXML = "";
                    OutputXML = strRead;

                }

                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }

                if (OMDataManager.TraceEnabled)
                {
                    trace.Remove(0, trace.Length);
                    trace.AppendFormat("End of AccessRule: ReadRuleByName Function.");
                    ExceptionTracing.TraceLog(trace.ToString(), "AccessRule", TenantName, DateTime.Now);
                }

                return null;
            }

            #region catch
            catch (Exception ex)
            {
                if (trace != null)
                {
                    trace.Remove(0, trace.Length);
                }
                else
                {
                    trace = new StringBuilder();
                }
                trace.AppendFormat("{0}{1}", "Exception in AccessRule: ReadRuleByName Function Input Parameters RuleName: ", RuleName);
                objExceptionErrObj = new OMError(OMErrorCodes.AccessRuleReadFailed, "Access Rule Not Found", OMErrorObjectType.AccessRule, "AccessRule"
                    , OMErrorType.Exception, ex, trace.ToString());
                ExceptionTracing.LogError(TenantName, objExceptionErrObj);
                return objExceptionErrObj;
            }
            #endregion

            finally
            {
                if (boperationOwner)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }
        #endregion

		#endregion

 	 	#endregion
	}
}
