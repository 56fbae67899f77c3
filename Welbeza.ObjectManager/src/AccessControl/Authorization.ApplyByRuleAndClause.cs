/*
 * Applies access-control entries to one object instance from one of four sources: a stored rule
 * clause, a stored or supplied rule's list of clauses, the default rule, or an explicit
 * authorization XML document. The rule methods read the rule XML. They take the default-rule path
 * when the rule is named "DEFAULT RULE" or has no clauses, and otherwise pass each clause ID to
 * ApplyAuthorizationByClause. That method reads the clause XML and dispatches on the accessor type
 * to the role, group or user helpers. A public method that finds OMDataManager null creates it,
 * and only then commits on success or rolls back in its finally block; a nested call sees the
 * field already set and leaves the transaction to the outer caller. In these methods success is
 * returned as null and failure mostly as an OMError.
 */
using System;
using System.Collections.Generic;
using Welbeza.DataAccessLayer;

namespace Welbeza.ObjectManager.AccessControl
{
	internal partial class Authorization : ObjectManagerBase
	{
		#region Public Methods

		#region ApplyAuthorizationByClause

		/// <summary>
		/// Reads one access rule clause by ID and creates the authorization entries it describes
		/// for ObjectID. ROLE accessors are handed to ApplyAuthorizationForRoleAccessorType with
		/// the whole clause document. Any other accessor gets a base entry, and then group
		/// expansion for GROUP or an extra app-info record for USER. ObjectTypeID is used here only
		/// in the role call and the trace text.
		/// </summary>
		public  OMError ApplyAuthorizationByClause(ulong ClauseID, ulong ObjectTypeID, ulong ObjectID)
        {
            OMError omError = null;
            OMError lError = null;
            OMError omErrorGeneral = null;
            System.Xml.XmlDocument xmlDoc = null;

            System.Xml.XmlNode accessorTypeNode = null;

            System.Xml.XmlNode fNode = null;
            System.Xml.XmlNode accessorIDNode = null;
            System.Xml.XmlNode objectTypeNode = null;
            System.Xml.XmlNode facetNode = null;
            System.Xml.XmlNode privilegeNameNode = null;
            System.Xml.XmlNode privilegeValueNode = null;
            System.Xml.XmlNode ruleIDNode = null;
            string clauseXML = null;
            ulong accessorID;
            // Receives by ref the ID of the entry that CreateAuthorzationInfo creates. For GROUP
            // it becomes the parent entry ID passed to ApplyAuthForGroup, and for USER it is
            // passed to CreateAuthorizationAppInfo.
            ulong authorizationEntryID = 0;
            ulong groupAuthorizationEntryID;
            ulong userEntityTypeID = 0;
            ulong groupEntityTypeID = 0;
            int privilegeValue;
            System.Text.StringBuilder sb = null;
            System.Text.StringBuilder methodExecutionInfo = null;

            bool authorizationApplied = false;
            bool rollBack = false;
            // True only when this call created the DataManager. It gates both the Commit at the
            // end and the RollBack in finally, so a call nested inside another Authorization
            // method never ends the outer transaction.
            bool createConnection = false;
            AccessRuleClause accessRuleClause = null;

            try
            {
                // The new DataManager is stored in the shared OMDataManager field and this method
                // does not clear it afterwards, so later calls on the same instance find it set
                // and do not own the transaction.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    createConnection = true;
                }

                // sb keeps the formatted input parameters so the catch block can repeat them. When
                // tracing is off it stays null and the exception message carries an empty
                // parameter list.
                if (OMDataManager.TraceEnabled)
                {
                    sb = new System.Text.StringBuilder();
                    sb.AppendFormat("{0}{1}{2}{3}{4}{5}", "ObjectID: ", ObjectID.ToString()	
						, " ClauseID: ", ClauseID.ToString()
						, " ObjectTypeID: ", ObjectTypeID.ToString());
                    methodExecutionInfo = new System.Text.StringBuilder();
                    methodExecutionInfo.AppendFormat("{0}{1}", "Inside Authorization: ApplyAuthorizationByClause Function Input Parameters : ", sb.ToString());
                    Diagnostic.ExceptionTracing.TraceLog(methodExecutionInfo.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }

                accessRuleClause = new AccessRuleClause(OMDataManager);
                accessRuleClause.InternalCall = true; 
                // Read fills clauseXML through the ref argument. The result is checked below
                // before the XML is parsed.
                omError = accessRuleClause.Read(ClauseID, ref clauseXML);

                // A read error that is not of Success type is rewrapped as "Clause Not Found". The
                // original error type, exception object and error XML are kept so the caller still
                // sees the cause.
                if (omError != null && omError.ErrorType != OMErrorType.Success)
                {
                    rollBack = true;
                    lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Clause Not Found", OMErrorObjectType.Authorization, "AccessRuleClauses", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    return lError;
                }

                if (omError != null && omError.ErrorType == OMErrorType.Success)
                {
                    rollBack = true;
                    lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Clause Not Found", OMErrorObjectType.Authorization, "AccessRuleClauses", OMErrorType.Success, null, null);
                    return lError;
                }
                // When the clause read gives null or empty XML, nothing is created. Control falls
                // through to the commit and the method returns null, so an empty clause counts as
                // success here.
                if (clauseXML != null && clauseXML != "")
                {
                    xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.LoadXml(clauseXML);

                    // The expected shape is a root ACCESSRULECLAUSES element with OBJECTTYPE,
                    // PRIVILEGENAME, PRIVILEGEVALUE, ACCESSRULEID, ACCESSORTYPE and ACCESSORID
                    // children. A missing child makes the later InnerText access throw
                    // NullReferenceException, which the catch block turns into an exception-type
                    // OMError with rollback.
                    fNode = xmlDoc.SelectSingleNode("ACCESSRULECLAUSES");
                    objectTypeNode = fNode.SelectSingleNode("OBJECTTYPE");
                    privilegeNameNode = fNode.SelectSingleNode("PRIVILEGENAME");
                    privilegeValueNode = fNode.SelectSingleNode("PRIVILEGEVALUE");
                    // Convert.ToInt32 throws FormatException for non-numeric text and
                    // OverflowException for values outside the int range; both end in the catch
                    // block.
                    privilegeValue = Convert.ToInt32(privilegeValueNode.InnerText);
                    ruleIDNode = fNode.SelectSingleNode("ACCESSRULEID");

                    accessorTypeNode = fNode.SelectSingleNode("ACCESSORTYPE");
                    // The comparison is exact and case-sensitive. Only the literal "ROLE" takes
                    // the role path, and every other value, including a lower-case "role", goes to
                    // the group/user branch.
                    if (accessorTypeNode.InnerText == "ROLE")
                    {
                        accessorIDNode = fNode.SelectSingleNode("ACCESSORID");
                        accessorID = Convert.ToUInt64(accessorIDNode.InnerText);

                        // A non-null result from the role helper is returned as is, without
                        // rewrapping, after marking the transaction for rollback.
                        omError = ApplyAuthorizationForRoleAccessorType(xmlDoc, ClauseID, accessorID, ObjectID, ObjectTypeID, objectTypeNode.InnerText, accessorTypeNode.InnerText, privilegeNameNode.InnerText, privilegeValue);

                        if (omError != null)
                        {
                            rollBack = true;
                            return omError;
                        }
                    }
                    else
                    {
                        #region group and user accessor types

                        // Passed as 0 when the accessor's own entry is created. Only in the GROUP
                        // case is it later set to that new entry's ID.
                        groupAuthorizationEntryID = 0;
                        facetNode = fNode.SelectSingleNode("ACCESSORID");
                        accessorID = Convert.ToUInt64(facetNode.InnerText);

                        // Runs for every accessor type except ROLE, so a type other than GROUP or
                        // USER still gets this base entry and nothing more. The new entry's ID
                        // comes back in authorizationEntryID.
                        omError = CreateAuthorzationInfo(ObjectID, accessorID, objectTypeNode.InnerText, accessorTypeNode.InnerText, ClauseID, groupAuthorizationEntryID, privilegeNameNode.InnerText, privilegeValue, ref authorizationEntryID);

                        if (omError != null)
                        {
                            rollBack = true;
                            return omError;
                        }

                        // Expanding a group needs the entity type IDs of both USER and GROUP,
                        // looked up by name. A failed lookup is rewrapped as "EntityTypeID Not
                        // Found" and stops the method before ApplyAuthForGroup runs.
                        if (accessorTypeNode.InnerText == "GROUP")
                        {
                            groupAuthorizationEntryID = authorizationEntryID;
                            omError = GetEntityTypeIDForEntity("USER", ref userEntityTypeID);
                            if (omError != null)
                            {
                                rollBack = true;
                                lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "EntityTypeID Not Found", OMErrorObjectType.Authorization, "EntityType", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                return lError;
                            }
                            omError = GetEntityTypeIDForEntity("GROUP", ref groupEntityTypeID);
                            if (omError != null)
                            {
                                rollBack = true;
                                lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "EntityTypeID Not Found", OMErrorObjectType.Authorization, "EntityType", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                return lError;
                            }

                            // ApplyAuthForGroup receives the group accessor ID, both entity type
                            // IDs and the group's own entry ID as groupAuthorizationEntryID. Its
                            // error is returned unchanged.
                            omError = ApplyAuthForGroup(ObjectID, accessorID, ClauseID, userEntityTypeID, groupEntityTypeID, objectTypeNode.InnerText, accessorTypeNode.InnerText, privilegeNameNode.InnerText, privilegeValue, groupAuthorizationEntryID, ref authorizationApplied);

                            if (omError != null)
                            {
                                rollBack = true;
                                return omError;
                            }
                        }

                        // USER accessors get a second record from CreateAuthorizationAppInfo that
                        // is tied to the entry created above through authorizationEntryID.
                        if (accessorTypeNode.InnerText == "USER")
                        {
                            omError = CreateAuthorizationAppInfo(ObjectID, accessorID, authorizationEntryID, objectTypeNode.InnerText, privilegeNameNode.InnerText, privilegeValue);
                            if (omError != null)
                            {
                                rollBack = true;
                                return omError;
                            }
                        }
                        #endregion
                    }
                }

                // Commits only when this call opened the connection. Otherwise the outer caller
                // that owns OMDataManager decides when to commit.
                if (createConnection)
                {
                    OMDataManager.DataProvider.Commit();
                }

                // The builder created at the start is cleared and reused for the closing trace
                // line.
                if (OMDataManager.TraceEnabled)
                {
                    methodExecutionInfo.Remove(0, methodExecutionInfo.Length);
                    methodExecutionInfo.AppendFormat("{0}", "End of Authorization: ApplyAuthorizationByClause Function.");
                    Diagnostic.ExceptionTracing.TraceLog(methodExecutionInfo.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                // A null return is the success signal that callers such as
                // ApplyAuthorizationByRule test for.
                return null;
            }
            catch (Exception ex)
            {
                // Reached by any exception in the try block, such as malformed clause XML from
                // LoadXml, a missing node or a failed number conversion. The error is always
                // logged through LogError, whether or not tracing is on.
                rollBack = true;
                if (methodExecutionInfo != null)
                {
                    methodExecutionInfo.Remove(0, methodExecutionInfo.Length);
                }
                else
                {
                    methodExecutionInfo = new System.Text.StringBuilder();
                }
                methodExecutionInfo.AppendFormat("{0}{1}", "Exception in Authorization: ApplyAuthorizationByClause Function Input Parameters: ", sb != null ? sb.ToString() : string.Empty);
                omErrorGeneral = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Create Failed", OMErrorObjectType.Authorization, "Authorization", OMErrorType.Exception, ex, methodExecutionInfo.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, omErrorGeneral);
                return omErrorGeneral;
            }
            finally
            {
                // Runs after every return in the try and catch blocks. Early error returns set
                // rollBack first, so an owned transaction is undone on any failure and left alone
                // after a successful commit.
                if (createConnection)
                {
                    if (rollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }
		#endregion

		#region ApplyAuthorizationByRule

		/// <summary>
		/// Reads the rule with RuleID and applies it to ObjectID. A rule named "DEFAULT RULE" goes
		/// to ApplyAuthorizationForDefaultRule. Otherwise each listed clause is applied in document
		/// order through ApplyAuthorizationByClause, and a rule without clauses falls back to the
		/// rule read by the name "Default Rule".
		/// </summary>
		public  OMError ApplyAuthorizationByRule(ulong RuleID, ulong ObjectTypeID, ulong ObjectID)
        {
            OMError omError = null;
            OMError lError = null;
            OMError omErrorGeneral = null;
            System.Xml.XmlDocument xmlDoc = null;
            System.Xml.XmlNodeList clauseIDNodeList = null;
            System.Xml.XmlNode clauseRootNode = null;
            System.Xml.XmlNode clauseIDNode = null;
            string ruleXML = null;
            ulong ClauseID;
            System.Text.StringBuilder sb = null;
            System.Text.StringBuilder methodExecutionInfo = null;

            bool rollBack = false;
            bool createConnection = false;
            AccessRule accessRule = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    createConnection = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sb = new System.Text.StringBuilder();
                    sb.AppendFormat("{0}{1}{2}{3}{4}{5}", "ObjectID: ", ObjectID.ToString()	
						, " RuleID: ", RuleID.ToString()
						, " ObjectTypeID: ", ObjectTypeID.ToString());
                    methodExecutionInfo = new System.Text.StringBuilder();
                    methodExecutionInfo.AppendFormat("{0}{1}", "Inside Authorization: ApplyAuthorizationByRule Function Input Parameters : ", sb.ToString());
                    Diagnostic.ExceptionTracing.TraceLog(methodExecutionInfo.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }

                accessRule = new AccessRule(OMDataManager);
                accessRule.InternalCall = true; 
                // The rule XML comes back through the ref argument.
                omError = accessRule.Read(RuleID, ref ruleXML);

                // Unlike the clause read, any non-null result here is treated as failure, whatever
                // its error type, and is rewrapped as "Rule Not Found".
                if (omError != null)
                {
                    rollBack = true;
                    lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Rule Not Found", OMErrorObjectType.Authorization, "AccessRule", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    return lError;
                }

                // A missing rule body is reported as "Rule Not Found" with Success type and no
                // exception object. The clause method, by contrast, treats an empty clause as
                // nothing to do.
                if (ruleXML == "" || ruleXML == null)
                {
                    rollBack = true;
                    lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Rule Not Found", OMErrorObjectType.Authorization, "AccessRule", OMErrorType.Success, null, null);
                    return lError;
                }

                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(ruleXML);

                // The expected root is ACCESSRULE with an ACCESSRULENAME child. Without that
                // child, InnerText throws and the catch block returns an exception-type error.
                clauseRootNode = xmlDoc.SelectSingleNode("ACCESSRULE/ACCESSRULENAME");

                // The match is exact and case-sensitive on the upper-case name. The full rule XML
                // is passed on unchanged.
                if (clauseRootNode.InnerText == "DEFAULT RULE")
                {
                    omError = ApplyAuthorizationForDefaultRule(ObjectTypeID, ObjectID, ruleXML);

                    if (omError != null)
                    {
                        rollBack = true;
                        lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                        return lError;
                    }
                }
                else
                {
                    // Each ACCESSRULECLAUSES element under ACCESSRULECLAUSESCOLLECTION must carry
                    // an ACCESSRULECLAUSEID. For example, a rule listing clauses 10 and 11 makes
                    // two ApplyAuthorizationByClause calls in that order.
                    clauseIDNodeList = xmlDoc.SelectNodes("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                    if (clauseIDNodeList.Count > 0)
                    {
                        // The first failing clause stops the loop. Entries written for earlier
                        // clauses are undone only through the rollback in finally, and that
                        // happens only when this call owns the connection.
                        foreach (System.Xml.XmlElement nodePointer in clauseIDNodeList)
                        {
                            clauseIDNode = nodePointer.SelectSingleNode("ACCESSRULECLAUSEID");
                            ClauseID = Convert.ToUInt64(clauseIDNode.InnerText);

                            // OMDataManager is already set at this point, so the inner call
                            // neither commits nor rolls back. Its error is wrapped again here as
                            // "Authorization Creation Failed".
                            omError = ApplyAuthorizationByClause(ClauseID, ObjectTypeID, ObjectID);

                            if (omError != null)
                            {
                                rollBack = true;
                                lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                return lError;
                            }
                        }
                    }
                    else
                    {
                        // A rule with no clauses is replaced by the rule read by the name "Default
                        // Rule". ruleXML is overwritten through the ref argument, and the
                        // default-rule helper receives that text.
                        omError = accessRule.ReadRuleByName("Default Rule", ref ruleXML);

                        if (omError != null)
                        {
                            rollBack = true;
                            lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Error in reading Default Rule", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                            return lError;
                        }

                        omError = ApplyAuthorizationForDefaultRule(ObjectTypeID, ObjectID, ruleXML);

                        if (omError != null)
                        {
                            rollBack = true;
                            lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                            return lError;
                        }
                    }
                }

                // Commits only the transaction this call opened, after every clause or the default
                // rule has succeeded.
                if (createConnection)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    methodExecutionInfo.Remove(0, methodExecutionInfo.Length);
                    methodExecutionInfo.AppendFormat("{0}", "End of Authorization: ApplyAuthorizationByRule Function.");
                    Diagnostic.ExceptionTracing.TraceLog(methodExecutionInfo.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                rollBack = true;
                if (methodExecutionInfo != null)
                {
                    methodExecutionInfo.Remove(0, methodExecutionInfo.Length);
                }
                else
                {
                    methodExecutionInfo = new System.Text.StringBuilder();
                }
                methodExecutionInfo.AppendFormat("{0}{1}", "Exception in Authorization: ApplyAuthorizationByRule Function Input Parameters: ", sb != null ? sb.ToString() : string.Empty);
                omErrorGeneral = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Create Failed", OMErrorObjectType.Authorization, "Authorization", OMErrorType.Exception, ex, methodExecutionInfo.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, omErrorGeneral);
                return omErrorGeneral;
            }
            finally
            {
                if (createConnection)
                {
                    if (rollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }


        /// <summary>
        /// Same flow as the RuleID overload, but the rule XML is supplied by the caller, so there
        /// is no read and no empty check. Empty or malformed text makes LoadXml throw, which the
        /// catch block reports as an exception-type error. The no-clause fallback reads the default
        /// rule with ObjectTypeID as an extra argument.
        /// </summary>
        public OMError ApplyAuthorizationByRule(string RuleXML, ulong ObjectTypeID, ulong ObjectID)
        {
            OMError omError = null;
            OMError lError = null;
            OMError omErrorGeneral = null;
            System.Xml.XmlDocument xmlDoc = null;
            System.Xml.XmlNodeList clauseIDNodeList = null;
            System.Xml.XmlNode clauseRootNode = null;
            System.Xml.XmlNode clauseIDNode = null;
            string ruleXML = null;
            ulong ClauseID;
            System.Text.StringBuilder sb = null;
            System.Text.StringBuilder methodExecutionInfo = null;

            bool rollBack = false;
            bool createConnection = false;
            AccessRule accessRule = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    createConnection = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sb = new System.Text.StringBuilder();
                    // The trace shows only the object parameters; the supplied rule XML is not
                    // written to the trace.
                    sb.AppendFormat("{0}{1}{2}{3}", "ObjectID: ", ObjectID.ToString()
                        , " ObjectTypeID: ", ObjectTypeID.ToString());
                    methodExecutionInfo = new System.Text.StringBuilder();
                    methodExecutionInfo.AppendFormat("{0}{1}", "Inside Authorization: ApplyAuthorizationByRule Function Input Parameters : ", sb.ToString());
                    Diagnostic.ExceptionTracing.TraceLog(methodExecutionInfo.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }

                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(RuleXML);

                clauseRootNode = xmlDoc.SelectSingleNode("ACCESSRULE/ACCESSRULENAME");

                if (clauseRootNode.InnerText == "DEFAULT RULE")
                {
                    // The caller's RuleXML is passed on as given, not a reread copy.
                    omError = ApplyAuthorizationForDefaultRule(ObjectTypeID, ObjectID, RuleXML);

                    if (omError != null)
                    {
                        rollBack = true;
                        lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                        return lError;
                    }
                }
                else
                {
                    clauseIDNodeList = xmlDoc.SelectNodes("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                    if (clauseIDNodeList.Count > 0)
                    {
                        // Clauses run in document order and the first failure stops the loop, as
                        // in the RuleID overload.
                        foreach (System.Xml.XmlElement nodePointer in clauseIDNodeList)
                        {
                            clauseIDNode = nodePointer.SelectSingleNode("ACCESSRULECLAUSEID");
                            ClauseID = Convert.ToUInt64(clauseIDNode.InnerText);

                            omError = ApplyAuthorizationByClause(ClauseID, ObjectTypeID, ObjectID);

                            if (omError != null)
                            {
                                rollBack = true;
                                lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                return lError;
                            }
                        }
                    }
                    else
                    {
                        // A new AccessRule is created here because this overload has not needed
                        // one before. It uses the ReadRuleByName overload that also takes
                        // ObjectTypeID, while the RuleID overload reads the default rule by name
                        // alone.
                        accessRule = new AccessRule(OMDataManager);
                        omError = accessRule.ReadRuleByName("Default Rule", ObjectTypeID, ref ruleXML);

                        if (omError != null)
                        {
                            rollBack = true;
                            lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Error in reading Default Rule", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                            return lError;
                        }

                        omError = ApplyAuthorizationForDefaultRule(ObjectTypeID, ObjectID, ruleXML);

                        if (omError != null)
                        {
                            rollBack = true;
                            lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                            return lError;
                        }
                    }
                }

                // Commit happens only when this call created OMDataManager. Nested clause calls
                // have already left the commit to this point.
                if (createConnection)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    methodExecutionInfo.Remove(0, methodExecutionInfo.Length);
                    methodExecutionInfo.AppendFormat("{0}", "End of Authorization: ApplyAuthorizationByRule Function.");
                    Diagnostic.ExceptionTracing.TraceLog(methodExecutionInfo.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                rollBack = true;
                if (methodExecutionInfo != null)
                {
                    methodExecutionInfo.Remove(0, methodExecutionInfo.Length);
                }
                else
                {
                    methodExecutionInfo = new System.Text.StringBuilder();
                }
                methodExecutionInfo.AppendFormat("{0}{1}", "Exception in Authorization: ApplyAuthorizationByRule Function Input Parameters: ", sb != null ? sb.ToString() : string.Empty);
                omErrorGeneral = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Create Failed", OMErrorObjectType.Authorization, "Authorization", OMErrorType.Exception, ex, methodExecutionInfo.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, omErrorGeneral);
                return omErrorGeneral;
            }
            finally
            {
                if (createConnection)
                {
                    if (rollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }
		#endregion

		#region ApplyDefaultAuthorization



		/// <summary>
		/// Applies the first clause collection of the rule named "Default Rule" to the object
		/// through ApplyAuthorizationForEveryOne. It uses OMDataManager as it stands: it creates no
		/// DataManager, writes no trace, and neither commits nor rolls back, so the caller is
		/// expected to supply and finish the transaction. Exceptions are rethrown rather than
		/// turned into an OMError.
		/// </summary>
		public OMError ApplyDefaultAuthorization(ulong ObjectTypeID, ulong ObjectID)
        {
            OMError omError = null;
            OMError lError = null;

            string ruleXML = null;
            string clauseXML = null;
            System.Xml.XmlDocument xmlDoc = null;

            System.Xml.XmlNodeList clauseNodeList = null;

            System.Xml.XmlNode clauseNode = null;
            AccessRule accessRule = null;

            try
            {
                accessRule = new AccessRule(OMDataManager);

                // A read error is returned as is, without rewrapping.
                lError = accessRule.ReadRuleByName("Default Rule", ref ruleXML);

                if (lError != null)
                {
                    return lError;
                }

                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(ruleXML);

                // The rule XML here is expected under an ACCESSRULECOLLECTION root. The node list
                // only tests whether any clause collection exists, and when at least one does, the
                // OuterXml of the first, including its own element, is what gets applied.
                clauseNode = xmlDoc.SelectSingleNode("ACCESSRULECOLLECTION/ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");
                clauseNodeList = xmlDoc.SelectNodes("ACCESSRULECOLLECTION/ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");

                if (clauseNodeList.Count > 0)
                {
                    clauseXML = clauseNode.OuterXml;
                }
                // No clause collection means nothing is applied and the method returns null.
                if (clauseXML != null && clauseXML != "")
                {
                    // The helper takes ObjectID before ObjectTypeID, the reverse of this method's
                    // own parameter order.
                    omError = ApplyAuthorizationForEveryOne(clauseXML, ObjectID, ObjectTypeID);
                    if (omError != null)
                    {
                        lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                        return lError;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		/// <summary>
		/// Like ApplyDefaultAuthorization, but the rule XML comes from
		/// ReadDefaultAndOtherRuleForEntity for the given object type. An empty result means no
		/// default applies and returns null before any parsing. It also relies on the caller's
		/// OMDataManager and transaction and rethrows exceptions.
		/// </summary>
		public OMError ApplyDefaultAuthorizationIfRequired(ulong ObjectTypeID, ulong ObjectID)
        {
            OMError omError = null;
            OMError lError = null;

            string ruleXML = null;
            string clauseXML = null;
            System.Xml.XmlDocument xmlDoc = null;

            System.Xml.XmlNodeList clauseNodeList = null;

            System.Xml.XmlNode clauseNode = null;
            AccessRule accessRule = null;

            try
            {
                accessRule = new AccessRule(OMDataManager);
                lError = accessRule.ReadDefaultAndOtherRuleForEntity(ObjectTypeID, ref ruleXML);

                if (lError != null)
                {
                    return lError;
                }

                // This early return lets callers use the method when the object type may have no
                // default rule; ApplyDefaultAuthorization has no such check.
                if (ruleXML == null || ruleXML == string.Empty)
                {
                    return null;             
                }

                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(ruleXML);

                // Only the first ACCESSRULECLAUSESCOLLECTION found is applied, even when the read
                // returns several ACCESSRULE elements.
                clauseNode = xmlDoc.SelectSingleNode("ACCESSRULECOLLECTION/ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");
                clauseNodeList = xmlDoc.SelectNodes("ACCESSRULECOLLECTION/ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");

                if (clauseNodeList.Count > 0)
                {
                    clauseXML = clauseNode.OuterXml;
                }
                if (clauseXML != null && clauseXML != "")
                {
                    omError = ApplyAuthorizationForEveryOne(clauseXML, ObjectID, ObjectTypeID);
                    if (omError != null)
                    {
                        lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                        return lError;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
		#region AddAuthorization

		/// <summary>
		/// Creates authorization records from an explicit document. The expected shape is an
		/// AUTHORIZATION root holding OBJECTINSTANCE elements, each with OBJECTID, OBJECTTYPE, at
		/// least one of OBJECTTYPEID or OBJECTTYPENAME, and one or more
		/// ACCESSCONTROLLIST/ACCESSCONTROLENTRY elements. Each entry becomes one record built by
		/// CreateAuthorizationInputXML and stored by CreateAuthorizationRecord.
		/// </summary>
		public  OMError AddAuthorization(string InputXML)
        {
            System.Xml.XmlDocument xmlDoc = null;
            System.Xml.XmlNode rootNode = null;
            System.Xml.XmlNode objectIDNode = null;
            System.Xml.XmlNode objectTypeNode = null;
            System.Xml.XmlNode objectTypeIDNode = null;
            System.Xml.XmlNode objectTypeNameNode = null;
            System.Xml.XmlNode privilegeNode = null;
            System.Xml.XmlNode accessorTypeNodePointer = null;
            System.Xml.XmlNode accessorIDNodePointer = null;
            System.Xml.XmlNode accessorClauseIDNodePointer = null;
            System.Xml.XmlNode parentAccessorIDNodePointer = null;
            System.Xml.XmlNodeList AccessControlEntryNodeList = null;
            System.Xml.XmlNodeList objectsNodeList = null;
            ulong objectID;
            ulong objectTypeID = 0;
            ulong accessorID;
            ulong accessorClauseID;
            ulong parentAccessorID = 0;
            ulong authorizationID = 0;
            string privilegeName = null;
            string accessorType = null;
            string objectType = null;
            string objectTypeName = null;
            string errorXML = null;
            int privilegeValue = 0;
            OMError omError = null;
            OMError lError = null;
            bool rollBack = false;
            System.Text.StringBuilder methodExecutionInfo = null;
            bool createConnection = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    createConnection = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    methodExecutionInfo = new System.Text.StringBuilder();
                    // When tracing is on, the full input document is written to the trace log.
                    methodExecutionInfo.AppendFormat("{0}{1}", "Inside Authorization: Create Function Input Parameters InputXML: ", InputXML);
                    Diagnostic.ExceptionTracing.TraceLog(methodExecutionInfo.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }

                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(InputXML);

                rootNode = xmlDoc.SelectSingleNode("AUTHORIZATION");
                objectsNodeList = rootNode.SelectNodes("OBJECTINSTANCE");
                // All instances share one transaction when this call owns it. A failure in any
                // instance returns early, and the rollback in finally also discards records
                // already written for earlier instances.
                foreach (System.Xml.XmlNode objectsRootNode in objectsNodeList)
                {
                    objectIDNode = objectsRootNode.SelectSingleNode("OBJECTID");
                    objectID = Convert.ToUInt64(objectIDNode.InnerText);
                    objectIDNode = null;

                    objectTypeNode = objectsRootNode.SelectSingleNode("OBJECTTYPE");
                    objectType = objectTypeNode.InnerText;
                    objectTypeNode = null;

                    objectTypeNameNode = objectsRootNode.SelectSingleNode("OBJECTTYPENAME");

                    if (objectTypeNameNode != null)
                    {
                        objectTypeName = objectTypeNameNode.InnerText;
                    }

                    objectTypeIDNode = objectsRootNode.SelectSingleNode("OBJECTTYPEID");
                    if (objectTypeIDNode != null)
                    {
                        objectTypeID = Convert.ToUInt64(objectTypeIDNode.InnerText);
                    }

                    // An instance must name its type either by ID or by name; with neither, the
                    // method fails with "ObjectType Not Found".
                    if (objectTypeIDNode == null && objectTypeNameNode == null)
                    {
                        rollBack = true;
                        lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "ObjectType Not Found", OMErrorObjectType.Authorization, "Authorization", OMErrorType.Success, null, null);
                        return lError;
                    }

                    // A non-zero type ID takes priority. The name is resolved from the ID and
                    // OBJECTTYPE through GetObjectTypeName, replacing any OBJECTTYPENAME text, and
                    // a null result fails the call.
                    if (objectTypeID != 0)
                    {
                        objectTypeName = GetObjectTypeName(objectTypeID, objectType);

                        if (objectTypeName == null)
                        {
                            rollBack = true;
                            lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "ObjectType Not Found", OMErrorObjectType.Authorization, "Authorization", OMErrorType.Success, null, null);
                            return lError;
                        }
                    }
                    else if (objectType == "ENTITY")
                    {
                        // Without a type ID, an ENTITY name is checked by reading the entity type.
                        // Only the error result and a null output XML are tested; the XML content
                        // itself is not used.
                        ETFTManagement.EntityType entityType = new ETFTManagement.EntityType(OMDataManager);
                        lError = entityType.Read(objectTypeName, ref errorXML);
                        if (lError != null || errorXML == null)
                        {
                            rollBack = true;
                            return lError;
                        }
                    }
                    else if (objectType == "FACET")
                    {
                        // Same check for FACET names through FacetType.Read. An OBJECTTYPE other
                        // than ENTITY or FACET with no type ID goes on without any name check.
                        ETFTManagement.FacetType facetType = new ETFTManagement.FacetType(OMDataManager);
                        lError = facetType.Read(objectTypeName, ref errorXML);
                        if (lError != null || errorXML == null)
                        {
                            rollBack = true;
                            return lError;
                        }
                    }

                    // An instance with no access control entries is rejected as invalid input.
                    AccessControlEntryNodeList = objectsRootNode.SelectNodes("ACCESSCONTROLLIST/ACCESSCONTROLENTRY");
                    if (AccessControlEntryNodeList.Count == 0)
                    {
                        rollBack = true;
                        lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Invalid InputXML for adding entries to ALOM_Authorization table", OMErrorObjectType.Authorization, "Authorization", OMErrorType.Success, null, null);
                        return lError;
                    }

                    foreach (System.Xml.XmlNode priNode in AccessControlEntryNodeList)
                    {
                        // A privilege may be given by value or by name, and the value wins when
                        // both are present. The missing half is filled in by the lookup so that
                        // each record carries both.
                        privilegeNode = priNode.SelectSingleNode("PRIVILEGEVALUE");
                        if (privilegeNode == null)
                        {
                            privilegeNode = priNode.SelectSingleNode("PRIVILEGENAME");
                            privilegeName = privilegeNode.InnerText;
                            GetPrivilegeValueFromName(privilegeName, ref privilegeValue);
                        }
                        else
                        {
                            privilegeValue = Convert.ToInt32(privilegeNode.InnerText);
                            GetPrivilegeNameFromValue(privilegeValue, ref privilegeName);
                        }

                        accessorTypeNodePointer = priNode.SelectSingleNode("ACCESSORTYPE");
                        accessorType = accessorTypeNodePointer.InnerText;

                        accessorIDNodePointer = priNode.SelectSingleNode("ACCESSORID");
                        accessorID = Convert.ToUInt64(accessorIDNodePointer.InnerText);

                        accessorClauseIDNodePointer = priNode.SelectSingleNode("ACCESSORCLAUSEID");
                        // A missing ACCESSORCLAUSEID is stored as 0. The ID reaches the record
                        // builder as a string, so it becomes the text "0".
                        if (accessorClauseIDNodePointer == null)
                        {
                            accessorClauseID = 0;
                        }
                        else
                        {
                            accessorClauseID = Convert.ToUInt64(accessorClauseIDNodePointer.InnerText);
                        }

                        // A missing PARENTACCESSORID is likewise stored as 0.
                        parentAccessorIDNodePointer = priNode.SelectSingleNode("PARENTACCESSORID");
                        if (parentAccessorIDNodePointer == null)
                        {
                            parentAccessorID = 0;
                        }
                        else
                        {
                            parentAccessorID = Convert.ToUInt64(parentAccessorIDNodePointer.InnerText);
                        }

                        // A fresh ID from UniqueID.Read is taken for each entry before its record
                        // XML is built.
                        UniqueID.Read(ref authorizationID);
                        // The record XML is written back into the InputXML parameter through ref.
                        // The input document has already been parsed, so the loops are unaffected,
                        // but after the first entry the catch block logs the latest record XML
                        // instead of the caller's input.
                        CreateAuthorizationInputXML(authorizationID, objectID, accessorID, objectType, accessorType, accessorClauseID.ToString(), parentAccessorID, privilegeName, privilegeValue, ref InputXML);
                        // One record is stored per access control entry. A failure is rewrapped as
                        // "Authorization Creation Failed" with the original type, exception and
                        // error XML.
                        lError = CreateAuthorizationRecord(InputXML);
                        if (lError != null)
                        {
                            rollBack = true;
                            lError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", lError.ErrorType, lError.ExceptionObject, lError.ErrorXML);
                            return lError;
                        }
                    }
                }
                // Commits only when this call created OMDataManager, and only after every instance
                // and entry has been stored.
                if (createConnection)
                {
                    OMDataManager.DataProvider.Commit();
                }
                return null;
            }
            catch (Exception ex)
            {
                // Any exception, including an XML parse failure or a bad number conversion, marks
                // rollback and is logged. It is returned as an exception-type OMError rather than
                // rethrown.
                rollBack = true;
                if (methodExecutionInfo != null)
                {
                    methodExecutionInfo.Remove(0, methodExecutionInfo.Length);
                }
                else
                {
                    methodExecutionInfo = new System.Text.StringBuilder();
                }
                methodExecutionInfo.AppendFormat("{0}{1}", "Exception in Authorization: AddAuthorization Function Input Parameters: ", InputXML);
                omError = new OMError(OMErrorCodes.AL_ERROR_ACCCONTROL_AUTHZ_CREATE_FAILED, "Authorization Create Failed", OMErrorObjectType.Authorization, "Authorization", OMErrorType.Exception, ex, methodExecutionInfo.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, omError);
                return omError;
            }
            finally
            {
                // The owned transaction is rolled back after any failure path; a caller-supplied
                // transaction is left for the caller to finish.
                if (createConnection)
                {
                    if (rollBack)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }


		#endregion
		#endregion
		#endregion
	}
}
