/*
 * Records authorization rows that tie access-rule clauses to entities and facets, updates the
 * privilege stored on those rows, and reads back the applied rows for a clause list. The two
 * association methods look up a type's access rules, fall back to the rule named "Default Rule"
 * when the type returns none, turn each clause XML into clause IDs and pass every ID to
 * ApplyAuthorizationByClause. Each public method shares the OMDataManager field: when it is null
 * the method creates one and acts as owner. In that case the writing methods commit on success and
 * roll back in finally after a failure, and the reader closes the provider. Public methods report
 * failure as an OMError and success as null, while IsObjectExist rethrows exceptions to its
 * caller.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using Welbeza.DataAccessLayer;
using Welbeza.Diagnostic;
using Welbeza.ObjectManager;
using Welbeza.ObjectManager.EntityFacetManagement;
using System.Collections;
using System.Text;
using System.Transactions;

namespace Welbeza.ObjectManager.AccessControl
{
    partial class Authorization : ObjectManagerBase
    {
        #region Public Function
        /// <summary>
        /// Create Authorization record
        /// </summary>
        /// <param name="EntityID">EntityID</param>
        /// <param name="EntityTypeID">EntityTypeID</param>
        /// <param name="FacetID">FacetID</param>
        /// <param name="FacetTypeID">FacetTypeID</param>
        /// <returns>OMError Object</returns>
        public OMError ApplyAuthorizationForAssociateEntityFacet(ulong EntityID, ulong EntityTypeID, ulong FacetID,
            ulong FacetTypeID)
        {
            // The entity type's rules are tried first: each rule's clauses for FacetTypeID are
            // read, and every clause ID is applied to the facet. Only when the type lookup returns
            // no rule XML does the default rule supply the clauses instead.
            XmlDocument XMLDoc_AccessRule = null;
            XmlDocument XMLDoc_Clause = null;
            XmlNode XMLNode_ClauseID = null;
            XmlNode Node_ROOT = null;
            XmlNodeList Node_LIST_Rules = null;
            XmlNodeList Node_LIST_Clauses = null;
            XmlNode Node_Rule = null;
            string strAccessRuleXML = null;
            string strClauseXML = null;
            ulong RuleID = 0;
            OMError omError = null;
            OMError returnValue = null;
            OMError omErrorProcessed = null;
            // IsErrorProcessed is set on every failing exit, including the catch block. The
            // finally block rolls back only when this call also owns the transaction, as recorded
            // in IsSelfTransaction.
            bool IsErrorProcessed = false;
            bool IsSelfTransaction = false;

            //Start of code to be added for trace functionality.
            StringBuilder sbInputParamTrace = null;
            StringBuilder sbTrace = null;
            //End of code to be added for trace functionality.


            try
            {
                //Start of code to be added for trace functionality.
                sbTrace = new StringBuilder();

                // sbTrace is filled even when tracing is off, because the catch block reuses this
                // parameter text as the ErrorXML of the returned error.
                sbTrace.Append("EntityTypeID: " + EntityTypeID.ToString()
                    + " EntityID: " + EntityID.ToString()
                    + " FacetTypeID: " + FacetTypeID.ToString()
                    + " FacetID: " + FacetID.ToString());

                // A null data manager means no caller transaction exists, so the method creates
                // one for the tenant and becomes responsible for committing or rolling it back.
                // The new manager is stored in the shared field and is not cleared by this method.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    IsSelfTransaction = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    // sbInputParamTrace is created only here. The closing trace is guarded by the
                    // same TraceEnabled check, and the catch block creates the builder itself when
                    // it is still null.
                    sbInputParamTrace = new StringBuilder();
                    sbInputParamTrace.AppendFormat("{0}{1}", "Inside Authorization: ApplyAuthorizationForAssociateEntityFacet Function Input Parameters : ", sbTrace.ToString());
                    ExceptionTracing.TraceLog(sbInputParamTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.
                // A returned error means the lookup failed. An empty result with no error means
                // the entity type has no rule, and the default-rule branch is taken.
                omError = GetRuleForObjectTypeID(EntityTypeID.ToString(), ref strAccessRuleXML);

                //If Entity AccessRule Type based AccessRule is not found.
                if (omError != null)
                {
                    IsErrorProcessed = true;
                    // This wrapper keeps the inner error type and exception but passes null in
                    // place of the inner ErrorXML.
                    omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                        "Access Rule Not Found", OMErrorObjectType.ACCESSRULE, "AccessRule",
                        omError.ErrorType, omError.ExceptionObject, null);
                    return omErrorProcessed;
                }

                // Null and empty are treated alike and lead to the default rule. Any other text is
                // parsed as an ACCESSRULECOLLECTION document in the else branch.
                if (strAccessRuleXML == null || strAccessRuleXML == "")
                {
                    //Get DefaultRuleID
                    omError = GetRuleByName("Default Rule", ref RuleID);

                    //If Default AccessRule Type based AccessRule is not found.
                    if (omError != null)
                    {
                        IsErrorProcessed = true;
                        // Unlike the type-lookup failure above, this wrapper carries no inner
                        // details: its type is NONE and it holds no exception.
                        omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                            "Access Rule Not Found", OMErrorObjectType.ACCESSRULE, "AccessRule",
                            OMErrorType.NONE, null, null);
                        return omErrorProcessed;
                    }

                    //Get all the AccessRuleClause associated with the Default rule for a particular ObjectType
                    omError = GetClauseForRule(RuleID.ToString(), FacetTypeID.ToString(), ref strClauseXML);

                    //If Clause is not found
                    if (omError != null)
                    {
                        IsErrorProcessed = true;
                        // A failed clause read keeps the inner error type, exception and ErrorXML.
                        omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                            "Clause Not Found", OMErrorObjectType.ACCESSRULE, "AccessRuleClauses",
                            omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                        return omErrorProcessed;
                    }

                    // An empty clause result counts as a failure. A default rule with no clause
                    // for this facet type therefore stops the association, and the finally block
                    // rolls back if the call owns the transaction.
                    if (strClauseXML == null || strClauseXML == "")
                    {
                        IsErrorProcessed = true;
                        omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                            "Clause Not Found", OMErrorObjectType.ACCESSRULE, "AccessRuleClauses",
                            OMErrorType.NONE, null, null);
                        return omErrorProcessed;
                    }

                    //Loading clause Xml string to Xml Document Node
                    XMLDoc_Clause = new XmlDocument();
                    // LoadXml throws on malformed text. The catch block turns that exception into
                    // an OMError of type EXCEPTION.
                    XMLDoc_Clause.LoadXml(strClauseXML);

                    // SelectSingleNode returns null when the root element has another name. The
                    // following SelectNodes call then throws, and that case also ends in the catch
                    // block.
                    Node_ROOT = XMLDoc_Clause.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                    Node_LIST_Clauses = Node_ROOT.SelectNodes("ACCESSRULECLAUSES");

                    //If Clause exists apply authorization to enitity based on the clause
                    if (Node_LIST_Clauses.Count > 0)
                    {
                        // Clauses are applied in document order, and the loop returns at the first
                        // failure. Rows written for earlier clauses are undone only by the
                        // rollback of a self-owned transaction.
                        foreach (XmlNode Node in Node_LIST_Clauses)
                        {
                            XMLNode_ClauseID = Node.SelectSingleNode("ACCESSRULECLAUSEID");
                            // A missing ACCESSRULECLAUSEID element leaves XMLNode_ClauseID null,
                            // and non-numeric text makes Convert.ToUInt64 throw. Both cases end in
                            // the catch block. Example: the text "42" applies clause 42 to facet
                            // FacetID of type FacetTypeID.
                            omError = ApplyAuthorizationByClause(Convert.ToUInt64(XMLNode_ClauseID.InnerText),
                               FacetTypeID, FacetID);

                            //If Authorization creation faile
                            if (omError != null)
                            {
                                IsErrorProcessed = true;
                                omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                    "Authorization Creation Failed", OMErrorObjectType.ACCESSRULE, "Authorization",
                                    omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                return omErrorProcessed;
                            }
                        }
                    }
                }
                else
                {
                    // If Entity has Entity Type Based AccessRule associated
                    XMLDoc_AccessRule = new XmlDocument();
                    // A non-empty rule string is parsed as an ACCESSRULECOLLECTION whose
                    // ACCESSRULE children each name one rule.
                    XMLDoc_AccessRule.LoadXml(strAccessRuleXML);

                    Node_ROOT = XMLDoc_AccessRule.SelectSingleNode("ACCESSRULECOLLECTION");
                    Node_LIST_Rules = Node_ROOT.SelectNodes("ACCESSRULE");

                    //If AccessRules exists, For each access rule, get the clauses
                    if (Node_LIST_Rules.Count > 0)
                    {
                        // Rules are processed in document order. A failure on any rule ends the
                        // call, and writes from earlier rules are left to the rollback.
                        foreach (XmlNode Node in Node_LIST_Rules)
                        {
                            Node_Rule = Node;
                            // This variable holds the ACCESSRULEID node here. Its text is passed
                            // to GetClauseForRule without being parsed.
                            XMLNode_ClauseID = Node_Rule.SelectSingleNode("ACCESSRULEID");
                            // strClauseXML is reused across rules, so each iteration reads
                            // whatever this lookup leaves in it.
                            omError = GetClauseForRule(XMLNode_ClauseID.InnerText, FacetTypeID.ToString(), ref strClauseXML);

                            //If Clause is not found
                            if (omError != null)
                            {
                                IsErrorProcessed = true;
                                omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                    "Clause Not Found", OMErrorObjectType.ACCESSRULE, "AccessRuleClauses",
                                    omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                return omErrorProcessed;
                            }

                            // As in the default branch, a rule with no clauses for this facet type
                            // fails the whole call rather than being skipped.
                            if (strClauseXML == null || strClauseXML == "")
                            {
                                IsErrorProcessed = true;
                                omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                    "Clause Not Found", OMErrorObjectType.ACCESSRULE, "AccessRuleClauses",
                                    OMErrorType.NONE, null, null);
                                return omErrorProcessed;
                            }

                            //Clause XmLstring was loaded to xml documnet
                            XMLDoc_Clause = new XmlDocument();
                            // Every rule gets a fresh document. A malformed clause string for any
                            // rule ends the call in the catch block.
                            XMLDoc_Clause.LoadXml(strClauseXML);

                            Node_ROOT = XMLDoc_Clause.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                            Node_LIST_Clauses = Node_ROOT.SelectNodes("ACCESSRULECLAUSES");

                            //if clauses exists apply authorization to entity based on the claiuse
                            if (Node_LIST_Clauses.Count > 0)
                            {
                                // Each clause of the current rule is applied to the same facet.
                                // Example: rules 1 and 2 with clauses 5 and 8 apply 5, 8, then the
                                // clauses of rule 2, all to FacetID.
                                foreach (XmlNode NodeClause in Node_LIST_Clauses)
                                {
                                    XMLNode_ClauseID = NodeClause.SelectSingleNode("ACCESSRULECLAUSEID");
                                    omError = ApplyAuthorizationByClause(Convert.ToUInt64(XMLNode_ClauseID.InnerText),
                                        FacetTypeID, FacetID);

                                    //If Authorization creation fails
                                    if (omError != null)
                                    {
                                        IsErrorProcessed = true;
                                        omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                            "Authorization Creation Failed", OMErrorObjectType.ACCESSRULE, "Authorization",
                                            omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        return omErrorProcessed;
                                    }
                                }
                            }

                        }
                    }
                }

                // The commit runs only after every rule and clause has succeeded. When a caller
                // supplied the data manager, the writes stay in the caller's transaction and this
                // method neither commits nor rolls them back.
                if (IsSelfTransaction)
                {
                    OMDataManager.DataProvider.Commit();

                }

                //Start of code to be added for trace functionality.
                if (OMDataManager.TraceEnabled)
                {
                    // The builder is cleared and reused for the closing trace. It exists here
                    // because it was created under the same TraceEnabled check at the start.
                    sbInputParamTrace.Remove(0, sbInputParamTrace.Length);
                    sbInputParamTrace.AppendFormat("End of Authorization: ApplyAuthorizationForAssociateEntityFacet Function.");
                    ExceptionTracing.TraceLog(sbInputParamTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.
                return null;
            }
            catch (Exception e)
            {
                // Any exception lands here, including XML parsing errors, missing nodes and bad
                // clause IDs. Setting the flag makes finally roll back a self-owned transaction.
                IsErrorProcessed = true;
                if (sbInputParamTrace != null)
                {
                    sbInputParamTrace.Remove(0, sbInputParamTrace.Length);
                }
                else
                {
                    sbInputParamTrace = new StringBuilder();
                }
                // The returned ErrorXML is the prefix plus the parameter text. Example:
                // EntityTypeID 3, EntityID 10, FacetTypeID 7 and FacetID 55 give "... Input
                // Parameters: EntityTypeID: 3 EntityID: 10 FacetTypeID: 7 FacetID: 55".
                sbInputParamTrace.AppendFormat("{0}{1}", "Exception in Authorization: ApplyAuthorizationForAssociateEntityFacet Function Input Parameters: ", sbTrace.ToString());
                returnValue = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                    "Authorization Create Failed", OMErrorObjectType.ACCESSRULE, "Authorization", OMErrorType.EXCEPTION,
                    e, sbInputParamTrace.ToString());
                // The error is logged for the tenant before it is returned, so callers get the
                // same object that was logged.
                ExceptionTracing.LogError(TenantName, returnValue);
                return returnValue;
            }
            finally
            {
                // This block runs after every return in the try and catch blocks. A failing exit
                // with an owned transaction is therefore rolled back after the return value has
                // already been chosen. A successful owned call was committed above and leaves the
                // flag false.
                if (IsSelfTransaction)
                {
                    if (IsErrorProcessed == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// Create Authorization record based on the ContainerEntity and ContainsObject
        /// </summary>
        /// <param name="ContainerID">ContainerID</param>
        /// <param name="ContainerTypeID">ContainerEntityTypeID</param>
        /// <param name="ContainsID">ContainsID</param>
        /// <param name="ContainsTypeID">ContainsEntityTypeID</param>
        /// <returns>OMError Object</returns>
        public OMError ApplyAuthorizationForAssociateEntityEntity(ulong ContainerID, ulong ContainerTypeID,
            ulong ContainsID, ulong ContainsTypeID)
        {
            // Links a contained entity into a container and records authorizations for both.
            // Clauses from the contained type's rules, or, when that type has none, from the rule
            // named "Default Rule" for the contained type, are each applied to the container and
            // to the contained object, in that order. The transaction rules match
            // ApplyAuthorizationForAssociateEntityFacet.
            XmlDocument XMLDoc_AccessRule = null;
            XmlDocument XMLDoc_Clause = null;
            XmlNode XMLNode_ClauseID = null;
            XmlNode Node_ROOT = null;
            XmlNodeList Node_LIST_Rules = null;
            XmlNodeList Node_LIST_Clauses = null;
            XmlNode Node_Rule = null;
            string strAccessRuleXML = null;
            string strClauseXML = null;
            // ClauseXML, not strClauseXML, carries the clause text on both the contained-type path
            // and the default path.
            string ClauseXML = null;
            ulong RuleID = 0;
            // This object is created only when the contained type has rules, and it works through
            // this call's data manager.
            AccessRuleClause AccessRuleClauseBLL = null;
            OMError omError = null;
            OMError returnValue = null;
            OMError omErrorProcessed = null;
            bool IsErrorProcessed = false;
            bool IsSelfTransaction = false;

            //Start of code to be added for trace functionality.
            StringBuilder sbInputParamTrace = null;
            StringBuilder sbTrace = null;
            //End of code to be added for trace functionality.

            try
            {
                //Start of code to be added for trace functionality.
                sbTrace = new StringBuilder();
                // As in the facet method, the parameter text is always built because the catch
                // block reports it.
                sbTrace.Append("ContainerTypeID: " + ContainerTypeID.ToString()
                    + " ContainerID: " + ContainerID.ToString()
                    + " ContainsTypeID: " + ContainsTypeID.ToString()
                    + " ContainsID: " + ContainsID.ToString());

                // Transaction ownership follows the same rule as
                // ApplyAuthorizationForAssociateEntityFacet, and the created manager is likewise
                // kept in the shared field.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    IsSelfTransaction = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbInputParamTrace = new StringBuilder();
                    sbInputParamTrace.AppendFormat("{0}{1}", "Inside Authorization: ApplyAuthorizationForAssociateEntityEntity Function Input Parameters : ", sbTrace.ToString());
                    ExceptionTracing.TraceLog(sbInputParamTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.
                // The container type's rules are looked up first. A lookup error stops the call
                // before anything is written.
                omError = GetRuleForObjectTypeID(ContainerTypeID.ToString(), ref strAccessRuleXML);

                //Validate the existance of ContainerEntity AccessRule Type Based AccessRule
                if (omError != null)
                {
                    IsErrorProcessed = true;
                    omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                        "Access Rule Not Found", OMErrorObjectType.ACCESSRULE, "AccessRule",
                                        omError.ErrorType, omError.ExceptionObject, null);
                    return omErrorProcessed;
                }

                if (strAccessRuleXML != null && strAccessRuleXML != "")
                {
                    XMLDoc_AccessRule = new XmlDocument();
                    XMLDoc_AccessRule.LoadXml(strAccessRuleXML);

                    Node_ROOT = XMLDoc_AccessRule.SelectSingleNode("ACCESSRULECOLLECTION");
                    Node_LIST_Rules = Node_ROOT.SelectNodes("ACCESSRULE");

                    //Access Rule Object ID Based Access Rule exists
                    if (Node_LIST_Rules.Count > 0)
                    {
                        foreach (XmlNode Node in Node_LIST_Rules)
                        {
                            XmlNode  AccessRuleID = Node.SelectSingleNode("ACCESSRULEID");


                        }
                    }
                }


                //Validate the existance of ContainsEntity AccessRule Type Based AccessRule
                omError = GetRuleForObjectTypeID(ContainsTypeID.ToString(), ref strAccessRuleXML);

                // The contained type's lookup has overwritten strAccessRuleXML. From here on, only
                // that result decides between the contained type's rules and the default rule.
                if (omError != null)
                {
                    IsErrorProcessed = true;
                    omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                        "Access Rule Not Found", OMErrorObjectType.ACCESSRULE, "AccessRule",
                        omError.ErrorType, omError.ExceptionObject, null);
                    return omErrorProcessed;
                }

                // A non-empty result with no ACCESSRULE nodes applies nothing. Because the string
                // is still non-empty, the default branch below is skipped as well.
                if (strAccessRuleXML != null && strAccessRuleXML != "")
                {
                    XMLDoc_AccessRule = new XmlDocument();
                    XMLDoc_AccessRule.LoadXml(strAccessRuleXML);

                    Node_ROOT = XMLDoc_AccessRule.SelectSingleNode("ACCESSRULECOLLECTION");
                    Node_LIST_Rules = Node_ROOT.SelectNodes("ACCESSRULE");

                    //Access Rule Object ID Based Access Rule exists
                    if (Node_LIST_Rules.Count > 0)
                    {

                       // This object is built once and reused for every rule of the contained
                       // type.
                       AccessRuleClauseBLL = new AccessRuleClause(OMDataManager);

                        //AccessRule was validated, Access Rule Clauses are validated
                        foreach (XmlNode Node in Node_LIST_Rules)
                        {
                            Node_Rule = Node;
                            XMLNode_ClauseID = Node_Rule.SelectSingleNode("ACCESSRULEID");
                            // Unlike the facet path, clauses are read per rule by
                            // ReadAllClausesByRule without an object type. The ACCESSRULEID text
                            // is parsed to a number first, so non-numeric text throws into the
                            // catch block.
                            omError = AccessRuleClauseBLL.ReadAllClausesByRule(Convert.ToUInt64(XMLNode_ClauseID.InnerText),  ref ClauseXML);

                            //If Clause Not found
                            if (omError != null)
                            {
                                IsErrorProcessed = true;
                                // This wrapper keeps the inner error type and exception but drops
                                // the inner ErrorXML.
                                omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                    "Clause Not Found", OMErrorObjectType.ACCESSRULE, "Authorization",
                                    omError.ErrorType, omError.ExceptionObject, null);
                                return omErrorProcessed;
                            }
                            else
                            {
                                // An empty clause result for one rule is skipped silently here.
                                // The default branch below treats the same case as a failure.
                                if (ClauseXML != null && ClauseXML != "")
                                {
                                    //Clause was validated, Authorization was created
                                    XMLDoc_Clause = new XmlDocument();
                                    XMLDoc_Clause.LoadXml(ClauseXML);
                                    // A single path expression selects the clause nodes, so a
                                    // differently named root gives an empty list instead of an
                                    // exception.
                                    Node_LIST_Clauses = XMLDoc_Clause.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");

                                    if (Node_LIST_Clauses.Count > 0)
                                    {
                                        foreach (XmlNode NodeClause in Node_LIST_Clauses)
                                        {
                                            XMLNode_ClauseID = NodeClause.SelectSingleNode("ACCESSRULECLAUSEID");
                                            // For each clause the container is written first and
                                            // the contained object second. A failure on the
                                            // container skips the contained write for that clause.
                                            // Example: clauses 5 and 8 run container/5,
                                            // contained/5, container/8, contained/8.
                                            omError = ApplyAuthorizationByClause(Convert.ToUInt64(XMLNode_ClauseID.InnerText),
                                                ContainerTypeID, ContainerID);

                                            //If Authorization creation fails for containerenity and clause
                                            if (omError != null)
                                            {
                                                IsErrorProcessed = true;
                                                omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                                    "Authorization Creation Failed", OMErrorObjectType.ACCESSRULE, "Authorization",
                                                    omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                                return omErrorProcessed;
                                            }
                                            else
                                            {
                                                //Create Authorization for ContainsEntity and Clause
                                                omError = ApplyAuthorizationByClause(Convert.ToUInt64(XMLNode_ClauseID.InnerText),
                                                    ContainsTypeID, ContainsID);

                                                //If Authorization creation faile
                                                if (omError != null)
                                                {
                                                    IsErrorProcessed = true;
                                                    omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                                        "Authorization Creation Failed", OMErrorObjectType.ACCESSRULE, "Authorization",
                                                        omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                                    return omErrorProcessed;
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

                // An empty string reaches this branch only when the contained type has no rules.
                // The container type's lookup plays no part in this choice.
                if (strAccessRuleXML == null || strAccessRuleXML == "")
                {
                    // Unlike the facet method, a failure here keeps the inner error type and
                    // exception in the wrapper.
                    omError = GetRuleByName("Default Rule", ref RuleID);

                    //If Default AccessRule Type based AccessRule is not found.
                    if (omError != null)
                    {
                        IsErrorProcessed = true;
                        omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                            "Access Rule Not Found", OMErrorObjectType.ACCESSRULE, "AccessRule",
                            omError.ErrorType, omError.ExceptionObject, null);
                        return omErrorProcessed;
                    }

                    //Get all the AccessRuleClause associated with the Default rule for a particular ObjectType
                    omError = GetClauseForRule(RuleID.ToString(), ContainsTypeID.ToString(), ref ClauseXML);

                    //If Clause is not found
                    if (omError != null)
                    {
                        IsErrorProcessed = true;
                        omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                            "Clause Not Found", OMErrorObjectType.ACCESSRULE, "AccessRuleClauses",
                            omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                        return omErrorProcessed;
                    }

                    // Missing default clauses fail the call.
                    if (ClauseXML == null || ClauseXML == "")
                    {
                        // Here the wrapper has type NONE and carries no inner error, matching the
                        // facet method's empty-clause case.
                        IsErrorProcessed = true;
                        omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                            "Clause Not Found", OMErrorObjectType.ACCESSRULE, "AccessRuleClauses",
                            OMErrorType.NONE, null, null);
                        return omErrorProcessed;
                    }

                    //Loading clause Xml string to Xml Document Node
                    XMLDoc_Clause = new XmlDocument();
                    XMLDoc_Clause.LoadXml(ClauseXML);

                    // The root is selected separately here. A wrong root name makes SelectNodes
                    // run on null and ends the call in the catch block.
                    Node_ROOT = XMLDoc_Clause.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
                    Node_LIST_Clauses = Node_ROOT.SelectNodes("ACCESSRULECLAUSES");

                    //If Clause exists apply authorization to enitity based on the clause
                    if (Node_LIST_Clauses.Count > 0)
                    {
                        // Default clauses are read for the contained type but applied to both
                        // objects, container first. A failure on either object returns at once,
                        // leaving earlier writes to the rollback.
                        foreach (XmlNode Node in Node_LIST_Clauses)
                        {
                            XMLNode_ClauseID = Node.SelectSingleNode("ACCESSRULECLAUSEID");

                            //Create Authorization for ContainerEntity and Clause
                            omError = ApplyAuthorizationByClause(Convert.ToUInt64(XMLNode_ClauseID.InnerText),
                                ContainerTypeID, ContainerID);

                            //If Authorization creation faile
                            if (omError != null)
                            {
                                IsErrorProcessed = true;
                                omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                    "Authorization Creation Failed", OMErrorObjectType.ACCESSRULE, "Authorization",
                                    omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                return omErrorProcessed;
                            }
                            else
                            {
                                //Create Authorization for ContainsEntity and Clause
                                omError = ApplyAuthorizationByClause(Convert.ToUInt64(XMLNode_ClauseID.InnerText),
                                    ContainsTypeID, ContainsID);

                                //If Authorization creation faile
                                if (omError != null)
                                {
                                    IsErrorProcessed = true;
                                    omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                                        "Authorization Creation Failed", OMErrorObjectType.ACCESSRULE, "Authorization",
                                        omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                    return omErrorProcessed;
                                }
                            }
                        }

                    }

                }

                // Commit happens only when this call created the data manager and every write
                // above succeeded.
                if (IsSelfTransaction)
                {
                    OMDataManager.DataProvider.Commit();

                }
                //Start of code to be added for trace functionality.
                if (OMDataManager.TraceEnabled)
                {
                    sbInputParamTrace.Remove(0, sbInputParamTrace.Length);
                    sbInputParamTrace.AppendFormat("End of Authorization: ApplyAuthorizationForAssociateEntityEntity Function.");
                    ExceptionTracing.TraceLog(sbInputParamTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.
                return null;
            }
            catch (Exception e)
            {
                // Any exception marks the call as failed so that finally rolls back an owned
                // transaction. The parameter text built at the start becomes the ErrorXML.
                IsErrorProcessed = true;
                if (sbInputParamTrace != null)
                {
                    sbInputParamTrace.Remove(0, sbInputParamTrace.Length);
                }
                else
                {
                    sbInputParamTrace = new StringBuilder();
                }
                sbInputParamTrace.AppendFormat("{0}{1}", "Exception in Authorization: ApplyAuthorizationForAssociateEntityEntity Function Input Parameters: ", sbTrace.ToString());
                returnValue = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_CREATION_EXCEPTION,
                    "Authorization Create Failed", OMErrorObjectType.ACCESSRULE, "Authorization", OMErrorType.EXCEPTION,
                    e, sbInputParamTrace.ToString());
                ExceptionTracing.LogError(TenantName, returnValue);
                return returnValue;
            }
            finally
            {
                // Failing exits with an owned transaction roll back here, after the return value
                // has been chosen. Successful owned calls were committed above.
                if (IsSelfTransaction)
                {
                    if (IsErrorProcessed == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// Update an Authorization record
        /// </summary>
        /// <param name="ClauseID">ClauseID</param>
        /// <param name="Privilege">Privilege</param>
        /// <returns>OMError Object</returns>
        public OMError Update(ulong ClauseID, string Privilege)
        {
            // ObjectsDS first receives the authorization IDs from the join query and is then
            // passed again as the ref target of both updates.
            ArrayList ObjectsDS;
            OMError omError = null;
            OMError omErrorProcessed = null;
            OMError returnValue = null;
            bool IsSelfTransaction = false;
            bool IsErrorProcessed = false;
            // PrivilegeValue starts at 0 and is filled through ref by the name lookup below, whose
            // returned error is not checked.
            int PrivilegeValue = 0;
            string sqlCommand = null;
            string ObjectID = null;
            string ObjectIDList = null;
            string sqlCommand_1 = null;
            string PrivilegeText = null;
            int i;

            //Start of code to be added for trace functionality.
            StringBuilder sbTrace = null;
            //End of code to be added for trace functionality.

            try
            {
                //Start of code to be added for trace functionality.
                if (OMDataManager == null)
                {
                    // When the data manager is created here, this call owns the transaction and
                    // must commit or roll it back.
                    OMDataManager = new DataManager(TenantName);
                    IsSelfTransaction = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    // The trace text records the clause ID and the privilege name as given.
                    sbTrace.AppendFormat("{0}{1}", "Inside Authorization: Update Function Input Parameters ClauseID: ",
                    ClauseID + " PrivilegeName: " + Privilege);
                    ExceptionTracing.TraceLog(sbTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.

                ObjectsDS = new ArrayList(); 
                //Get PrivilegeValue by Name
                GetPrivilegeValueFromName(Privilege, ref PrivilegeValue);

                //Quotes in the privilege name are doubled before it goes into the statement
                PrivilegeText = (Privilege == null) ? null : Privilege.Replace("'", "''");

                sqlCommand = "Update ALOM_AUTHORIZATION set privilegename = '";
                // Every ALOM_AUTHORIZATION row of the clause gets the new name and value. Example:
                // Privilege "Read'Write" with value 4 and ClauseID 9 gives "... set privilegename
                // = 'Read''Write' ,PrivilegeValue =4 where ACCESSRULECLAUSEID=9".
                sqlCommand = sqlCommand + PrivilegeText + "' ,PrivilegeValue =" + PrivilegeValue + " where ACCESSRULECLAUSEID=" + ClauseID;

                // This query is built and run before either update. It collects the IDs of this
                // clause's authorizations that have applied rows, and the second update targets
                // those IDs.
                sqlCommand_1 = " select auth.AUTHORIZATIONID from ALOM_AUTHORIZATION as auth";
                sqlCommand_1 += " inner join ALOM_AUTHORIZATIONAPPLIED as authapp";
                sqlCommand_1 += " on (auth.AUTHORIZATIONID = authapp.AUTHORIZATIONID)";
                sqlCommand_1 += " where auth.ACCESSRULECLAUSEID =" + ClauseID;

                // ExecuteQuery fills ObjectsDS through ref, and each entry's ToString gives one
                // AUTHORIZATIONID.
                omErrorProcessed = OMDataManager.DataProvider.ExecuteQuery(sqlCommand_1, ref ObjectsDS);

                if (omErrorProcessed != null)
                {
                    IsErrorProcessed = true;
                    returnValue = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_READ_FAILED_EXCEPTION,
                        "Error in Getting Authorization Records", OMErrorObjectType.ACCESSRULE, "Authorization",
                        omErrorProcessed.ErrorType, omErrorProcessed.ExceptionObject, omErrorProcessed.ErrorXML);
                    return returnValue;
                }
                else
                {
                    ObjectID = "";
                    // Example: IDs 12 and 15 build "12,15,", and TrimEnd removes the trailing
                    // comma to give "12,15". No rows leave an empty string.
                    for (i = 0; i < ObjectsDS.Count; i++)
                    {
                        ObjectIDList = ObjectsDS[i].ToString();

                        ObjectID = ObjectID + ObjectIDList + ",";

                    }
                    ObjectID = ObjectID.TrimEnd(',');

                    // The same name and value are written to the applied rows, selected by the
                    // collected authorization IDs rather than by clause.
                    sqlCommand_1 = "Update ALOM_AUTHORIZATIONAPPLIED set privilegename = '";
                    sqlCommand_1 = sqlCommand_1 + PrivilegeText + "' ,PrivilegeValue =" + PrivilegeValue + " where AUTHORIZATIONID in (" + ObjectID + ")";

                    // The authorization table is updated first, with sqlCommand. ObjectID was
                    // built beforehand, so reusing ObjectsDS as the ref target does not lose the
                    // collected IDs.
                    omErrorProcessed = OMDataManager.DataProvider.ExecuteQuery(sqlCommand, ref ObjectsDS);

                    if (omErrorProcessed != null)
                    {
                        IsErrorProcessed = true;
                        returnValue = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_UPDATE_FAILED_EXCEPTION,
                            "Error in Update Authorization Records", OMErrorObjectType.ACCESSRULE, "Authorization",
                            omErrorProcessed.ErrorType, omErrorProcessed.ExceptionObject, omErrorProcessed.ErrorXML);
                        return returnValue;
                    }

                    // Without applied rows there are none to update.
                    if (ObjectID != "")
                    {
                        // Example: "12,15" gives "... where AUTHORIZATIONID in (12,15)".
                        omErrorProcessed = OMDataManager.DataProvider.ExecuteQuery(sqlCommand_1, ref ObjectsDS);

                        if (omErrorProcessed != null)
                        {
                            IsErrorProcessed = true;
                            returnValue = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_UPDATE_FAILED_EXCEPTION,
                                "Error in Update Authorization Records", OMErrorObjectType.ACCESSRULE, "Authorization",
                                omErrorProcessed.ErrorType, omErrorProcessed.ExceptionObject, omErrorProcessed.ErrorXML);
                            return returnValue;
                        }
                    }


                    //Commit only if Update initiated the transaction
                    if (IsSelfTransaction)
                    {
                        OMDataManager.DataProvider.Commit();
                    }

                }
                //Start of code to be added for trace functionality.
                if (OMDataManager.TraceEnabled)
                {
                    // sbTrace is non-null here because it was created under the same TraceEnabled
                    // check at the start.
                    sbTrace.Remove(0, sbTrace.Length);
                    sbTrace.AppendFormat("End of Authorization: Update Function.");
                    ExceptionTracing.TraceLog(sbTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.
                return null;

            }
            catch (Exception e)
            {
                // The flag makes finally roll back an owned transaction after an exception in any
                // of the three statements.
                IsErrorProcessed = true;
                if (sbTrace != null)
                {
                    sbTrace.Remove(0, sbTrace.Length);
                }
                else
                {
                    sbTrace = new StringBuilder();
                }
                sbTrace.AppendFormat("{0}{1}", "Exception in Authorization: Update Function Input Parameters",
                   "ClauseID: " + ClauseID + " PrivilegeName: " + Privilege);

                // Exceptions use the update-exception code. Failures returned by the provider
                // above use the read-failed or update-failed codes instead.
                omError = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_UPDATE_EXCEPTION,
                    "Authorization Update Failed", OMErrorObjectType.ACCESSRULE, "Authorization",
                    OMErrorType.EXCEPTION, e, sbTrace.ToString());

                ExceptionTracing.LogError(TenantName, omError);
                return omError;

            }
            finally
            {
                // Returns from the failed-query branches and from the catch block all pass through
                // here, so an owned transaction is rolled back on each of them.
                if (IsSelfTransaction)
                {
                    if (IsErrorProcessed == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }

            }
        }

        /// <summary>
        /// Read all authorized objects and send to caller as XML
        /// </summary>
        /// <param name="ClauseIDList">ClauseIDList</param>
        /// <param name="OutputXML">OutputXML</param>
        /// <returns>OMError Object</returns>

        public OMError ReadAllObjectsByClauses(string ClauseIDList, ref string OutputXML)
        {
            // The first list holds authorization IDs for the clauses. The second holds the object
            // IDs those authorizations were applied to.
            ArrayList AuthorizationDSObject;
            ArrayList AuthorizationObjectDSObject;
            string AuthID = null;
            string AuthIDList = null;
            string ObjectID = null;
            string ObjectIDList = null;
            string sqlQuery = null;
            string sqlCommand = null;
            string sqlCommand1 = null;
            string sqlQuery_1 = null;
            char[] comma;
            OMError omError = null;
            OMError omErrorProcessed = null;
            OMError returnValue = null;
            // Here IsSelfTransaction only decides whether this call closes the provider. The
            // method only reads, so there is no commit or rollback.
            bool IsSelfTransaction = false;
            StringBuilder sbClauseIDs = null;

            //Start of code to be added for trace functionality.
            StringBuilder sbTrace = null;
            //End of code to be added for trace functionality.

            try
            {
                //Start of code to be added for trace functionality.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    IsSelfTransaction = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("{0}{1}", "Inside Authorization: ReadAllObjectsByClauses Function Input Parameters ClauseIDList: ",
                        ClauseIDList);
                    ExceptionTracing.TraceLog(sbTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.
                AuthorizationDSObject = new ArrayList();
                AuthorizationObjectDSObject = new ArrayList();

                //Only digits and separators of the clause id list go into the query
                sbClauseIDs = new StringBuilder();
                // A null list leaves the filter empty. Dropped separators join neighbouring
                // digits: "3, 7;x9" keeps "3,79".
                if (ClauseIDList != null)
                {
                    foreach (char IDChar in ClauseIDList)
                    {
                        if ((IDChar >= '0' && IDChar <= '9') || IDChar == ',')
                        {
                            sbClauseIDs.Append(IDChar);
                        }
                    }
                }

                sqlQuery = " select auth.AUTHORIZATIONID from ALOM_AUTHORIZATION as auth";
                // Example: a filtered list "3,7" gives "... where auth.ACCESSRULECLAUSEID in(3,7
                // )".
                sqlQuery = sqlQuery + " where auth.ACCESSRULECLAUSEID in(" + sbClauseIDs.ToString() + " )";

                // The authorization IDs come back as list entries whose ToString text is joined
                // below.
                omError = OMDataManager.DataProvider.ExecuteQuery(sqlQuery, ref AuthorizationDSObject);

                if (omError != null)
                {
                    omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_NOT_FOUND_EXCEPTION,
                        "Authorization Records not Found", OMErrorObjectType.ACCESSRULE, "Authorization",
                        omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    return omErrorProcessed;
                }

                AuthID = "";
                // The IDs are joined with commas, and the trailing comma is trimmed. Example: 20
                // and 21 give "20,21".
                for (int i = 0; i < AuthorizationDSObject.Count; i++)
                {
                    AuthIDList = AuthorizationDSObject[i].ToString();

                    AuthID = AuthID + AuthIDList + ",";
                }
                AuthIDList = AuthID;
                comma = new char[] { ',' };
                AuthIDList = AuthIDList.TrimEnd(comma);

                // The second stage maps authorizations to the objects they were applied to.
                sqlCommand1 = "Select OBJECTID from ALOM_AUTHORIZATIONAPPLIED";
                sqlCommand1 = sqlCommand1 + " where AUTHORIZATIONID in (" + AuthIDList + ")";


                omError = OMDataManager.DataProvider.ExecuteQuery(sqlCommand1, ref AuthorizationObjectDSObject);

                if (omError != null)
                {
                    omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_NOT_FOUND_EXCEPTION,
                        "Authorization Records not Found", OMErrorObjectType.ACCESSRULE, "Authorization",
                        omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    return omErrorProcessed;
                }

                ObjectID = "";
                // Object IDs are joined the same way. An object reached through several
                // authorizations appears once per row.
                for (int j = 0; j < AuthorizationObjectDSObject.Count; j++)
                {
                    ObjectIDList = AuthorizationObjectDSObject[j].ToString();

                    ObjectID = ObjectID + ObjectIDList + ",";

                }
                ObjectIDList = ObjectID;
                comma = new char[] { ',' };
                ObjectIDList = ObjectIDList.TrimEnd(comma);

                sqlQuery_1 = "select * from ALOM_AUTHORIZATIONAPPLIED";
                // The third stage selects whole applied rows by object and by the UserID value as
                // accessor, not by authorization. Any applied row of those objects for that
                // accessor is returned, including rows reached from authorizations outside the
                // clause list.
                sqlQuery_1 = sqlQuery_1 + " where ObjectID in (" + ObjectIDList + ") and AccessorID =" + UserID;

                //Get the Result Data Set
                omError = OMDataManager.DataProvider.ExecuteQuery(sqlQuery_1, "Authorization",
                    ref OutputXML);

                //Omerror Handling
                if (omError != null)
                {
                    // A failed final read leaves OutputXML as the provider left it and returns the
                    // wrapped error.
                    omErrorProcessed = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_NOT_FOUND_EXCEPTION,
                        "Authorization Records not Found", OMErrorObjectType.ACCESSRULE, "Authorization",
                        omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    return omErrorProcessed;
                }
                // The finally block also closes the provider on every exit, covering the early
                // error returns that skip this line.
                if (IsSelfTransaction)
                {
                    OMDataManager.DataProvider.Close();
                }
                //Start of code to be added for trace functionality.
                if (OMDataManager.TraceEnabled)
                {
                    // sbTrace exists here because it was created under the same TraceEnabled check
                    // at the start.
                    sbTrace.Remove(0, sbTrace.Length);
                    sbTrace.AppendFormat("End of Authorization: ReadAllObjectsByClauses Function.");
                    ExceptionTracing.TraceLog(sbTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.
                return null;
            }
            catch (Exception e)
            {
                // No failure flag is kept because nothing needs rolling back. The builder is
                // created if tracing was off.
                if (sbTrace != null)
                {
                    sbTrace.Remove(0, sbTrace.Length);
                }
                else
                {
                    sbTrace = new StringBuilder();
                }
                sbTrace.AppendFormat("{0}{1}", "Exception in Authorization: ReadAllObjectsByClauses Function Input Parameters ClauseIDList: ",
                    ClauseIDList);
                // Exceptions use the same not-found code as the provider failures above, but with
                // type EXCEPTION and the clause list as ErrorXML.
                returnValue = new OMError(OMErrorCodes.OM_AUTUHORIZATION_CONTROL_NOT_FOUND_EXCEPTION,
                    "Authorization Entry Not Found", OMErrorObjectType.ACCESSRULE, "Authorization", OMErrorType.EXCEPTION, e, 
                    sbTrace.ToString());
                ExceptionTracing.LogError(TenantName, returnValue);
                return returnValue;
            }
            finally
            {
                // This runs on every exit, so a provider opened by this call is closed even after
                // an error.
                if (IsSelfTransaction)
                {
                    OMDataManager.DataProvider.Close();
                }

            }
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Check the existance of Object
        /// </summary>
        /// <param name="ObjectID">ObjectID</param>
        /// <param name="ObjectType">Object Type (Entity/Facet)</param>
        /// <param name="ObjectTypeName">ObjectTypeName (Ex. MeterEntity/MeterFacet )</param>
        /// <returns>True/False</returns>
        private bool IsObjectExist(ulong ObjectID, string ObjectType, string ObjectTypeName)
        {
            // The method returns true when the type's table holds a row whose primary key equals
            // ObjectID. The type details supply the table and key column, a where clause is added
            // to the shared data provider, and ReadRecord then reads with it. A returned error or
            // a missing detail document gives false, but exceptions reach the caller.
            // OMDataManager must already be set, because this method does not create one.
            OMError omError = null;
            string RecordXML = null;
            XmlDocument XMLDoc_TypesDetail = null;
            string TempTable = null;
            string PrimaryKeyField = null;

            //Start of code to be added for trace functionality.
            StringBuilder sbTrace = null;
            //End of code to be added for trace functionality.

            try
            {
                //Start of code to be added for trace functionality.
                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Inside Authorization: IsObjectExist Function Input Parameters ObjectID: {0},{1}", ObjectID.ToString(), ObjectType, ObjectTypeName);
                    ExceptionTracing.TraceLog(sbTrace.ToString(), "Authorization", TenantName, System.DateTime.Now);
                }
                //End of code to be added for trace functionality.
                if (omError != null)
                {
                    return false;
                }

                // ToUpper makes the comparison case-insensitive, so "entity" and "Entity" both
                // match. A null ObjectType throws, and the exception is rethrown to the caller.
                if (ObjectType.ToUpper() == "ENTITY")
                {
                    Entity EntityBLL = new Entity(OMDataManager);

                    //GetEntityTypeDetails
                    omError = EntityBLL.getEntityTypeDetailsFromDB(ObjectTypeName, ref XMLDoc_TypesDetail);
                    // The detail document is checked before omError, so a document returned
                    // together with an error is still read and then rejected by the error check
                    // below.
                    if (XMLDoc_TypesDetail != null)
                    {
                        // SelectSingleNode returns null when TABLENAME or PRIMARYKEY is missing,
                        // and reading InnerText then throws.
                        TempTable = XMLDoc_TypesDetail.SelectSingleNode("ENTITYTYPE/TABLENAME").InnerText;
                        PrimaryKeyField = XMLDoc_TypesDetail.SelectSingleNode("ENTITYTYPE/PRIMARYKEY").InnerText;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (ObjectType.ToUpper() == "FACET")
                {
                    Facet FacetBLL = new Facet(OMDataManager);

                    //GetFacetTypeDetails
                    omError = FacetBLL.getFacetTypeDetailsFromDB(ObjectTypeName, ref XMLDoc_TypesDetail);
                    if (XMLDoc_TypesDetail != null)
                    {
                        // Facet details use a FACETTYPE root, but the table and key are read the
                        // same way as for entities.
                        TempTable = XMLDoc_TypesDetail.SelectSingleNode("FACETTYPE/TABLENAME").InnerText;
                        PrimaryKeyField = XMLDoc_TypesDetail.SelectSingleNode("FACETTYPE/PRIMARYKEY").InnerText;
                    }
                    else
                    {
                        return false;
                    }
                }

                //Validate Error
                if (omError != null)
                {
                    return false;
                }

                //Add where clause to get the Object
                omError = OMDataManager.DataProvider.AddClause(PrimaryKeyField, OMFieldDataType.LONG,
                    OMOperator.EQUALTO, ObjectID.ToString(), OMConjunction.AND);

                //Validate error on adding where clause
                if (omError != null)
                {
                    return false;
                }

                // AddClause and ReadRecord both act on OMDataManager.DataProvider, and this read
                // follows the key condition added just above. Example: key field ID and ObjectID
                // 17 match the row whose ID equals 17.
                omError = OMDataManager.DataProvider.ReadRecord("TYPEXML", TempTable, null, ref RecordXML);

                //Validate error while reading the record
                if (omError != null)
                {
                    return false;
                }
                else
                {
                    // Existence is judged by the returned text alone: any non-empty record XML
                    // counts as found.
                    if (RecordXML != null && RecordXML != "")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {

                // Exceptions are not turned into false here. They propagate to the caller, unlike
                // the public methods, which return an OMError.
                throw e;
            }
        }
        #endregion
    }
}
