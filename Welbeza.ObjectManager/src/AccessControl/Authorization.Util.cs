/*
 * Looks up access-control records through the shared OMDataManager.DataProvider and turns them
 * into raw XML or yes/no access answers for the Authorization class. Each query method first adds
 * filter clauses with AddClause and then calls ReadAllRecord or DeleteRecord, so the clauses must
 * be in place before the read or delete that follows them. Several methods load the returned XML
 * into XmlDocument and follow IDs from one table to the next, such as authorization to rule clause
 * to accessor role. Provider failures come back as OMError values, usually rewrapped with an
 * entity-specific code, while exceptions are rethrown; entry and exit messages are traced when
 * tracing is enabled.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using Welbeza.DataAccessLayer;
using Welbeza.Diagnostic;

namespace Welbeza.ObjectManager.AccessControl
{
    /// <summary>
    /// Entity Name : Authorization
    /// User Story: A-02
    /// Task: T-07
    /// </summary>
    internal partial class
Authorization :
ObjectManagerBase
    {
        #region Util
        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09
        /// Creation Date: 26 Nov 2008
        /// </summary>
        private OMError GetMembersForGroup(UInt64 AccessorID, ref string OutputXML)
        {
            // Reads the ALOM_ASSEMBLY rows whose CONTAINERID equals AccessorID, with a second
            // clause on RELATIONSHIPTYPE equal to "COMPOSITION", and hands the raw XML back
            // through OutputXML. A null return means no provider error; it does not mean rows were
            // found, so callers must still test OutputXML.
            OMError Err = null;
            OMError NewErr = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;

            try
            {
                // The message is always built, but it is written to the trace only when
                // OMDataManager.TraceEnabled is set.
                strInParameters = "AccessorID: " + AccessorID;
                strFuncEnterMsg = "Inside Authorization: GetMembersForGroup Function Input Parameters: " + strInParameters;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

                // AccessorID is passed as its decimal text, since AddClause takes the value as a
                // string even for INTEGER fields. A failure here is returned as it is, without the
                // wrapping used for the read below.
                Err = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.INTEGER, OMOperator.EQUAL, AccessorID.ToString(), OMConjunction.AND);
                if ((Err != null)) return Err;

                Err = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPE", OMFieldDataType.STRING, OMOperator.EQUAL, "COMPOSITION", OMConjunction.OR);
                if ((Err != null)) return Err;

                // The filter comes from the two AddClause calls made just before, so they must
                // precede this read; the third argument is left null.
                Err = OMDataManager.DataProvider.ReadAllRecord("Assembly", "ALOM_ASSEMBLY", null, ref OutputXML);
                if ((Err != null))
                {
                    // A read failure is rewrapped as AccessNONEXISTENT for an ACCESSOR object,
                    // keeping the provider's error type, exception and error XML so the cause is
                    // not lost.
                    NewErr = new OMError(OMErrorCodes.AccessNONEXISTENT, "Accessor Role not found", OMErrorObjectType.ACCESSOR, "AccessorRole", Err.ErrorType, Err.ExceptionObject, Err.ErrorXML);
                    return NewErr;
                }

                // Err is null at this point, so an empty or null result returns success with an
                // empty OutputXML and skips the exit trace.
                if (OutputXML == "" || OutputXML == null) return Err;

                strFuncEnterMsg = "End of Authorization: GetMembersForGroup Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return null;
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the try are passed on to the caller; only errors the
                // provider reports come back as OMError values.
                throw ex;
            }
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-1
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private OMError GetRuleForObjectTypeID(string ObjectTypeID, ref string ObjDetailsXML)
        {
            // Fetches the ALOM_ACCESSRULE rows whose ENTITYTYPEID matches ObjectTypeID and returns
            // them as XML in ObjDetailsXML. ObjectTypeID arrives as text and is passed through as
            // given, with no numeric check here.
            OMError Err = null;
            OMError NewErr = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;

            try
            {
                strInParameters = "ObjectTypeID: " + ObjectTypeID;
                strFuncEnterMsg = "Inside Authorization: GetRuleForObjectTypeID Function Input Parameters: " + strInParameters;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

                // A single clause is added, and the read below depends on it being in place.
                Err = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.INTEGER, OMOperator.EQUAL, ObjectTypeID, OMConjunction.OR);
                if ((Err != null)) return Err;

                Err = OMDataManager.DataProvider.ReadAllRecord("AccessRule", "ALOM_ACCESSRULE", null, ref ObjDetailsXML);
                if ((Err != null))
                {
                    // Unlike GetMembersForGroup, the wrapped RULENONEXISTENT error carries no
                    // error XML; only the provider's error type and exception are kept.
                    NewErr = new OMError(OMErrorCodes.RULENONEXISTENT, "Access Rule Not Found", OMErrorObjectType.RULE, "AccessRule", Err.ErrorType, Err.ExceptionObject, null);
                    return NewErr;
                }

                // As in the other lookups, an empty result is not an error: the method returns
                // null and the caller sees an empty ObjDetailsXML.
                if (ObjDetailsXML == "" || ObjDetailsXML == null) return Err;

                strFuncEnterMsg = "End of Authorization: GetRuleForObjectTypeID Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-2
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private OMError GetClauseForRule(string RuleID, string EntityTypeID, ref string ClauseListXML)
        {
            // Reads ALOM_ACCESSRULECLAUSES filtered on ACCESSRULEID equal to RuleID and
            // OBJECTTYPEID equal to EntityTypeID, returning the rows as XML in ClauseListXML. Both
            // IDs arrive as strings and are handed to AddClause without parsing.
            OMError Err = null;
            OMError NewErr = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;

            try
            {
                strInParameters = "RuleID: " + RuleID + " EntityTypeID: " + EntityTypeID;
                strFuncEnterMsg = "Inside Authorization: GetClauseForRule Function Input Parameters: " + strInParameters;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

                Err = OMDataManager.DataProvider.AddClause("ACCESSRULEID", OMFieldDataType.INTEGER, OMOperator.EQUAL, RuleID, OMConjunction.AND);
                if ((Err != null)) return Err;

                Err = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.INTEGER, OMOperator.EQUAL, EntityTypeID, OMConjunction.OR);
                if ((Err != null)) return Err;

                // Both clauses must be added before this read; if the first AddClause fails, the
                // method returns before the second one is added.
                Err = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref ClauseListXML);
                if ((Err != null))
                {
                    NewErr = new OMError(OMErrorCodes.CLAUSENONEXISTENT, "Clause Not Found", OMErrorObjectType.CLAUSE, "Authorization", Err.ErrorType, Err.ExceptionObject, null);
                    return NewErr;
                }

                // An empty clause list returns null, the same as success, so the caller tells the
                // two apart only by the contents of ClauseListXML.
                if (ClauseListXML == "" || ClauseListXML == null) return Err;

                strFuncEnterMsg = "End of Authorization: GetClauseForRule Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-3
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private OMError CheckAccessForEveryOne(UInt64 ObjectID, UInt64 AccessorRoleID, ref bool IsAccessVal)
        {
            // Answers whether any ALOM_AUTHORIZATIONAPPLIED row exists for ObjectID and
            // AccessorRoleID: IsAccessVal becomes true when the read returns non-empty XML and
            // false otherwise. The privilege values of the rows are not examined here;
            // GetAuthForAccessorObj reads the same table and compares them.
            string AppOutputXML = null;
            OMError ERR = null;
            OMError NewErr = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;
            try
            {
                strInParameters = "ObjectID: " + ObjectID.ToString() + " AccessorRoleID; " + AccessorRoleID.ToString();
                strFuncEnterMsg = "Inside Authorization: CheckAccessForEveryOne Function Input Parameters: " + strInParameters;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                ERR = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.INTEGER, OMOperator.EQUAL, ObjectID.ToString(), OMConjunction.AND);
                // Every return path sets IsAccessVal before leaving: false for clause failures,
                // read failures and empty results, true only on the final path.
                if ((ERR != null)) { IsAccessVal = false; return ERR; }

                ERR = OMDataManager.DataProvider.AddClause("ACCESSORID", OMFieldDataType.INTEGER, OMOperator.EQUAL, AccessorRoleID.ToString(), OMConjunction.OR);
                if ((ERR != null)) { IsAccessVal = false; return ERR; }

                // Same table and clause pair as GetAuthForAccessorObj; here only whether the
                // result is empty matters.
                ERR = OMDataManager.DataProvider.ReadAllRecord("Authorization", "ALOM_AUTHORIZATIONAPPLIED", null, ref AppOutputXML);
                if ((ERR != null))
                {
                    NewErr = new OMError(OMErrorCodes.AUTHORIZATIONNONEXISTENT, "Authorization Entry Not Found", OMErrorObjectType.AUTHORIZE, "Authorization", ERR.ErrorType, ERR.ExceptionObject, null);
                    IsAccessVal = false;
                    return NewErr;
                }

                // No matching row means no access, and ERR is null here, so the caller gets
                // success with IsAccessVal false. Example: object 10 with no applied entry for
                // role 3 yields false and a null error.
                if (AppOutputXML == "" || AppOutputXML == null)
                {
                    IsAccessVal = false;
                    strFuncEnterMsg = "End of Authorization: CheckAccessForEveryOne Function.";
                    if (OMDataManager.TraceEnabled)
                        ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                    return ERR;
                }

                // Any non-empty result counts as access; the XML is not parsed.
                IsAccessVal = true;
                strFuncEnterMsg = "End of Authorization: CheckAccessForEveryOne Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return ERR;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-4
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private OMError GetAuthForAccessorObj(UInt64 ObjectID, UInt64 AccessorID, int ReqPrivilegeValue, ref bool IsAccessVal)
        {
            // Reads the applied authorization entries for ObjectID and AccessorID and decides
            // access by comparing each entry's PRIVILEGEVALUE with ReqPrivilegeValue. Lookup
            // failures and an empty result set IsAccessVal to false; when rows exist but none of
            // them decides, IsAccessVal keeps the value the caller passed in.
            XmlDocument AppXmlDOC = null;
            XmlNodeList AppNodeList = null;
            XmlNode AppNodeElmnt = null;
            string AppOutputXML = null;
            int CheckPrivilegeValue = 0;
            OMError ERR = null;
            OMError NewErr = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;

            try
            {
                strInParameters = "AccessorID: " + AccessorID.ToString() + " ObjectID: " + ObjectID.ToString() + " ReqPrivilegeValue: " + ReqPrivilegeValue.ToString();
                strFuncEnterMsg = "Inside Authorization: GetAuthForAccessorObj Function Input Parameters: " + strInParameters;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

                // Filters on ObjectID and AccessorID with the same clause pair that
                // CheckAccessForEveryOne uses.
                ERR = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.INTEGER, OMOperator.EQUAL, ObjectID.ToString(), OMConjunction.AND);
                if ((ERR != null)) { IsAccessVal = false; return ERR; }

                ERR = OMDataManager.DataProvider.AddClause("ACCESSORID", OMFieldDataType.INTEGER, OMOperator.EQUAL, AccessorID.ToString(), OMConjunction.OR);
                if ((ERR != null)) { IsAccessVal = false; return ERR; }

                ERR = OMDataManager.DataProvider.ReadAllRecord("Authorization", "ALOM_AUTHORIZATIONAPPLIED", null, ref AppOutputXML);
                if ((ERR != null))
                {
                    NewErr = new OMError(OMErrorCodes.AUTHORIZATIONNONEXISTENT, "Authorization Entry Not Found", OMErrorObjectType.AUTHORIZE, "Authorization", ERR.ErrorType, ERR.ExceptionObject, null);
                    IsAccessVal = false;
                    return NewErr;
                }

                // An empty result sets IsAccessVal to false and returns the null ERR, which the
                // caller sees as success.
                if (AppOutputXML == "" || AppOutputXML == null)
                {
                    IsAccessVal = false;
                    return ERR;
                }

                // LoadXml throws XmlException on malformed text; the catch below rethrows it to
                // the caller.
                AppXmlDOC = new XmlDocument();
                AppXmlDOC.LoadXml(AppOutputXML);
                // Only AUTHORIZATION elements directly under a root AUTHORIZATIONCOLLECTION are
                // matched; a result with a different root gives an empty list and no decision.
                AppNodeList = AppXmlDOC.SelectNodes("AUTHORIZATIONCOLLECTION/AUTHORIZATION");

                if (AppNodeList.Count > 0)
                {
                    foreach (XmlElement Itr in AppNodeList)
                    {
                        AppNodeElmnt = Itr.SelectSingleNode("PRIVILEGEVALUE");
                        // A missing PRIVILEGEVALUE child leaves AppNodeElmnt null and throws on
                        // InnerText, and non-numeric text makes Convert.ToInt32 throw; both reach
                        // the catch and are rethrown.
                        CheckPrivilegeValue = System.Convert.ToInt32(AppNodeElmnt.InnerText);
                        // Entries are checked in document order and the first one that decides
                        // wins. DENY is tested before the comparison, so an entry holding it
                        // denies access even when its value would pass the test. With a request of
                        // 3, an entry of 2 or 3 grants access and an entry of 4 is passed over for
                        // the next entry.
                        if (CheckPrivilegeValue == (int)OMPrivileges.DENY)
                        {
                            IsAccessVal = false;
                            break;
                        }
                        else if (CheckPrivilegeValue <= ReqPrivilegeValue)
                        {
                            IsAccessVal = true;
                            break;
                        }

                    }
                }
                // This exit also covers the case where no entry decided, and it returns success
                // either way.
                strFuncEnterMsg = "End of Authorization: GetAuthForAccessorObj Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return null;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-6
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private OMError CheckForAdminAccess(string strAthorizationXML, ref bool IsAccessVal)
        {
            // For each AUTHORIZATION element in strAthorizationXML, follows its AUTHORIZATIONID to
            // the ALOM_AUTHORIZATION row, then that row's ACCESSRULECLAUSEID to
            // ALOM_ACCESSRULECLAUSES, then the clause's ACCESSORROLEID to ALOM_ACCESSORROLE, and
            // grants access as soon as a role is named "ADMIN". Each hop runs one AddClause and
            // one ReadAllRecord, and only the first node of each result is used. If no element
            // leads to ADMIN, IsAccessVal is left as the caller set it.
            XmlDocument AppXmlDOC = null;
            XmlDocument ClauseXmlDoc = null;
            XmlDocument RoleXmlDoc = null;
            XmlNode AppNodeElmntChild = null;
            XmlNodeList AppNodeList = null;
            XmlNode ClauseIDNode = null;
            XmlNode AccessorRoleIDNode = null;
            XmlNode AccessorRoleNameNode = null;
            string AppOutputXML = null;
            OMError ERR = null;
            OMError NewErr = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;

            try
            {
                strInParameters = "strAthorizationXML: " + strAthorizationXML;
                strFuncEnterMsg = "Inside Authorization: CheckForAdminAccess Function Input Parameters: " + strInParameters;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

                // The input is parsed before any query runs, so malformed input throws before the
                // provider is touched.
                AppXmlDOC = new XmlDocument();
                AppXmlDOC.LoadXml(strAthorizationXML);
                // The loop walks nodes of this input document; reassigning AppXmlDOC inside the
                // loop changes the variable only, not the list being iterated.
                AppNodeList = AppXmlDOC.SelectNodes("AUTHORIZATIONCOLLECTION/AUTHORIZATION");
                if (AppNodeList.Count > 0)
                {
                    foreach (XmlElement AuthorizationElement in AppNodeList)
                    {
                        // Cleared before each read so that, if the read leaves it unchanged, the
                        // empty check sees an empty string rather than XML from the previous hop
                        // or element.
                        AppOutputXML = "";
                        AppNodeElmntChild = AuthorizationElement.SelectSingleNode("AUTHORIZATIONID");
                        // A missing AUTHORIZATIONID child throws on InnerText; its text goes to
                        // AddClause unparsed.
                        ERR = OMDataManager.DataProvider.AddClause("AUTHORIZATIONID", OMFieldDataType.INTEGER, OMOperator.EQUAL, AppNodeElmntChild.InnerText, OMConjunction.OR);
                        if ((ERR != null)) { IsAccessVal = false; return ERR; }
                        ERR = OMDataManager.DataProvider.ReadAllRecord("Authorization", "ALOM_AUTHORIZATION", null, ref AppOutputXML);
                        if ((ERR != null))
                        {
                            NewErr = new OMError(OMErrorCodes.AUTHORIZATIONNONEXISTENT, "Authorization Entry Not Found", OMErrorObjectType.AUTHORIZE, "Authorization", ERR.ErrorType, ERR.ExceptionObject, null);
                            IsAccessVal = false;
                            return NewErr;
                        }
                        // An empty lookup for any element ends the whole check with IsAccessVal
                        // false and no error, so later elements, even one that would lead to
                        // ADMIN, are not examined.
                        if (AppOutputXML == "" || AppOutputXML == null)
                        {
                            IsAccessVal = false;
                            return ERR;
                        }
                        AppXmlDOC = new XmlDocument();
                        AppXmlDOC.LoadXml(AppOutputXML);
                        // SelectSingleNode takes the first matching row only; if the authorization
                        // read returned several rows, the rest are ignored.
                        ClauseIDNode = AppXmlDOC.SelectSingleNode("AUTHORIZATIONCOLLECTION/AUTHORIZATION/ACCESSRULECLAUSEID");
                        AppOutputXML = "";
                        ERR = OMDataManager.DataProvider.AddClause("ACCESSRULECLAUSEID", OMFieldDataType.INTEGER, OMOperator.EQUAL, ClauseIDNode.InnerText, OMConjunction.OR);
                        if ((ERR != null)) { IsAccessVal = false; return ERR; }
                        ERR = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref AppOutputXML);
                        if ((ERR != null))
                        {
                            NewErr = new OMError(OMErrorCodes.CLAUSENONEXISTENT, "Clause Entry Not Found", OMErrorObjectType.CLAUSE, "AccessRuleClauses", ERR.ErrorType, ERR.ExceptionObject, null);
                            IsAccessVal = false;
                            return NewErr;
                        }
                        if (AppOutputXML == "" || AppOutputXML == null)
                        {
                            IsAccessVal = false;
                            return ERR;
                        }

                        ClauseXmlDoc = new XmlDocument();
                        ClauseXmlDoc.LoadXml(AppOutputXML);
                        // Same pattern as the previous hop: the first clause row's ACCESSORROLEID
                        // becomes the key for the role lookup.
                        AccessorRoleIDNode = ClauseXmlDoc.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES/ACCESSORROLEID");
                        AppOutputXML = "";
                        ERR = OMDataManager.DataProvider.AddClause("ACCESSORROLEID", OMFieldDataType.INTEGER, OMOperator.EQUAL, AccessorRoleIDNode.InnerText, OMConjunction.OR);
                        if ((ERR != null)) { IsAccessVal = false; return ERR; }

                        ERR = OMDataManager.DataProvider.ReadAllRecord("AccessorRole", "ALOM_ACCESSORROLE", null, ref AppOutputXML);
                        if ((ERR != null))
                        {
                            // This wrap keeps ERR.ErrorXML, while the authorization and clause
                            // wraps above pass null.
                            NewErr = new OMError(OMErrorCodes.ACCESSORROLENONEXISTENT, "Accessor Role Not Found", OMErrorObjectType.ACCESSORROLE, "AccessorRole", ERR.ErrorType, ERR.ExceptionObject, ERR.ErrorXML);
                            IsAccessVal = false;
                            return NewErr;
                        }
                        if (AppOutputXML == "" || AppOutputXML == null)
                        {
                            IsAccessVal = false;
                            return ERR;
                        }
                        RoleXmlDoc = new XmlDocument();
                        RoleXmlDoc.LoadXml(AppOutputXML);
                        AccessorRoleNameNode = RoleXmlDoc.SelectSingleNode("ACCESSORROLECOLLECTION/ACCESSORROLE/ACCESSORROLENAME");

                        // The comparison is exact and case-sensitive, so a role named "Admin" does
                        // not match. The first ADMIN match returns at once, without the exit
                        // trace.
                        if (AccessorRoleNameNode.InnerText == "ADMIN")
                        {
                            IsAccessVal = true;
                            return null;
                        }
                    }
                }
                strFuncEnterMsg = "End of Authorization: CheckForAdminAccess Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-7
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private OMError GetRoleIDForEveryOne(ref UInt64 AccessorRoleID)
        {
            // Finds the accessor role named "EveryOne" and writes its ACCESSORROLEID into
            // AccessorRoleID. The ref value changes only when a row is found; on an error or an
            // empty result the caller's value stays.
            OMError Err = null;
            OMError NewErr = null;
            XmlDocument AppXmlDOC = null;
            string AppOutputXML = null;
            XmlNode AppNodeElmnt = null;
            string strFuncEnterMsg = null;

            try
            {
                strFuncEnterMsg = "Inside Authorization: GetRoleIDForEveryOne Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

                Err = OMDataManager.DataProvider.AddClause("ACCESSORROLENAME", OMFieldDataType.STRING, OMOperator.EQUAL, "EveryOne", OMConjunction.OR);
                if ((Err != null)) return Err;

                Err = OMDataManager.DataProvider.ReadAllRecord("AccessorRole", "ALOM_ACCESSORROLE", null, ref AppOutputXML);
                if ((Err != null))
                {
                    NewErr = new OMError(OMErrorCodes.ACCESSORROLENONEXISTENT, "Accessor Role Not Found", OMErrorObjectType.ACCESSORROLE, "AccessorRole", Err.ErrorType, Err.ExceptionObject, Err.ErrorXML);
                    return NewErr;
                }

                // Err is null here, so an empty result reports success without touching
                // AccessorRoleID; a caller that passed 0 still holds 0 afterwards.
                if (AppOutputXML == "" || AppOutputXML == null) return Err;

                AppXmlDOC = new XmlDocument();
                AppXmlDOC.LoadXml(AppOutputXML);
                // Only the first ACCESSORROLE in the result is used; if several rows are named
                // "EveryOne", the first one returned wins.
                AppNodeElmnt = AppXmlDOC.SelectSingleNode("ACCESSORROLECOLLECTION/ACCESSORROLE/ACCESSORROLEID");
                // Convert.ToUInt64 throws on empty, negative or non-numeric text, and a missing
                // node throws on InnerText; the catch rethrows either one.
                AccessorRoleID = System.Convert.ToUInt64(AppNodeElmnt.InnerText);

                strFuncEnterMsg = "End of Authorization: GetRoleIDForEveryOne Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-8
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private OMError GetAuthorizationRecord(string strAuthorizationID, ulong AccessorRoleID, ref bool IsAccessVal)
        {
            // Checks whether authorization strAuthorizationID is tied, through its rule clause, to
            // AccessorRoleID. It reads the ALOM_AUTHORIZATION row, takes its ACCESSRULECLAUSEID,
            // reads that clause and compares the clause's ACCESSORROLEID with AccessorRoleID. A
            // match sets IsAccessVal to true; a mismatch leaves it unchanged, while errors and
            // empty reads set it to false.
            XmlDocument AppXmlDOC = null;
            XmlDocument ClauseXmlDoc = null;
            XmlNode AppNodeElmntChild = null;
            XmlNode ClauseIDNode = null;
            UInt64 AppAccessorRoleID = 0;
            string AppOutputXML = null;
            OMError ERR = null;
            OMError NewErr = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;

            try
            {
                strInParameters = "AuthorizationID: " + strAuthorizationID + " AccessorRoleID: " + AccessorRoleID.ToString();
                strFuncEnterMsg = "Inside Authorization: GetAuthorizationRecord Function Input Parameters: " + strInParameters;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

                ERR = OMDataManager.DataProvider.AddClause("AUTHORIZATIONID", OMFieldDataType.INTEGER, OMOperator.EQUAL, strAuthorizationID, OMConjunction.OR);
                if ((ERR != null)) { IsAccessVal = false; return ERR; }

                ERR = OMDataManager.DataProvider.ReadAllRecord("Authorization", "ALOM_AUTHORIZATION", null, ref AppOutputXML);
                if ((ERR != null))
                {
                    NewErr = new OMError(OMErrorCodes.AUTHORIZATIONNONEXISTENT, "Authorization Entry Not Found", OMErrorObjectType.AUTHORIZE, "Authorization", ERR.ErrorType, ERR.ExceptionObject, null);
                    IsAccessVal = false;
                    return NewErr;
                }

                if (AppOutputXML == "" || AppOutputXML == null)
                {
                    IsAccessVal = false;
                    return ERR;
                }

                AppXmlDOC = new XmlDocument();
                AppXmlDOC.LoadXml(AppOutputXML);
                // Only the first AUTHORIZATION row's clause ID is followed.
                ClauseIDNode = AppXmlDOC.SelectSingleNode("AUTHORIZATIONCOLLECTION/AUTHORIZATION/ACCESSRULECLAUSEID");
                // Cleared before the clause read, so an unchanged string after the read shows up
                // as empty instead of holding the authorization XML.
                AppOutputXML = "";
                ERR = OMDataManager.DataProvider.AddClause("ACCESSRULECLAUSEID", OMFieldDataType.INTEGER, OMOperator.EQUAL, ClauseIDNode.InnerText, OMConjunction.OR);
                if ((ERR != null)) { IsAccessVal = false; return ERR; }

                ERR = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref AppOutputXML);
                if ((ERR != null))
                {
                    NewErr = new OMError(OMErrorCodes.CLAUSENONEXISTENT, "Clause Not Found", OMErrorObjectType.CLAUSE, "AccessRuleClauses", ERR.ErrorType, ERR.ExceptionObject, null);
                    IsAccessVal = false;
                    return NewErr;
                }

                if (AppOutputXML == "" || AppOutputXML == null)
                {
                    IsAccessVal = false;
                    return ERR;
                }

                ClauseXmlDoc = new XmlDocument();
                ClauseXmlDoc.LoadXml(AppOutputXML);
                AppNodeElmntChild = ClauseXmlDoc.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES/ACCESSORROLEID");
                // The clause's role ID is parsed to UInt64 so it compares numerically with
                // AccessorRoleID; text such as "007" still matches 7.
                AppAccessorRoleID = System.Convert.ToUInt64(AppNodeElmntChild.InnerText);

                // Example: AccessorRoleID 7 against a clause role of 7 grants access; against 9
                // the method falls through, returns null and leaves IsAccessVal as passed in.
                if (AccessorRoleID == AppAccessorRoleID)
                {
                    IsAccessVal = true;
                    return null;
                }
                strFuncEnterMsg = "End of Authorization: GetAuthorizationRecord Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-9
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private void GetPrivilegeValueFromName(string PrivilegeName, ref int PrivilegeValue)
        {
            // Maps a privilege name to its OMPrivileges number, ignoring case through ToUpper.
            // Names other than DELETE, WRITE, READ, NOACCESS and DENY leave PrivilegeValue
            // unchanged, and a null PrivilegeName throws at ToUpper, since this method has no try
            // block.
            string AppPrivilegeName = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;

            strInParameters = "PrivilegeName: " + PrivilegeName;
            strFuncEnterMsg = "Inside Authorization: GetPrivilegeValueFromName Function Input Parameters: " + strInParameters;
            if (OMDataManager.TraceEnabled)
                ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

            AppPrivilegeName = PrivilegeName.ToUpper();
            // The tests are separate ifs, but the names are distinct, so at most one assigns.
            // Example: "Write" becomes "WRITE", and PrivilegeValue gets the GetHashCode result of
            // OMPrivileges.WRITE.
            if (AppPrivilegeName == "DELETE") PrivilegeValue = OMPrivileges.DELETE.GetHashCode();
            if (AppPrivilegeName == "WRITE") PrivilegeValue = OMPrivileges.WRITE.GetHashCode();
            if (AppPrivilegeName == "READ") PrivilegeValue = OMPrivileges.READ.GetHashCode();
            if (AppPrivilegeName == "NOACCESS") PrivilegeValue = OMPrivileges.NOACCESS.GetHashCode();
            if (AppPrivilegeName == "DENY") PrivilegeValue = OMPrivileges.DENY.GetHashCode();


            strFuncEnterMsg = "End of Authorization: GetPrivilegeValueFromName Function.";
            if (OMDataManager.TraceEnabled)
                ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-10
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private void GetPrivilegeNameFromValue(int PrivilegeValue, ref string PrivilegeName)
        {
            // Turns a number back into the OMPrivileges member name with Enum.GetName. A number
            // that no member has gives null, so PrivilegeName is overwritten with null rather than
            // kept.
            string strFuncEnterMsg = null;
            string strInParameters = null;

            strInParameters = "PrivilegeName: " + PrivilegeValue.ToString();
            strFuncEnterMsg = "Inside Authorization: GetPrivilegeNameFromValue Function Input Parameters: " + strInParameters;
            if (OMDataManager.TraceEnabled)
                ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

            PrivilegeName = System.Enum.GetName(typeof(OMPrivileges), PrivilegeValue);	/// Enum Conversion

            strFuncEnterMsg = "End of Authorization: GetPrivilegeNameFromValue Function.";
            if (OMDataManager.TraceEnabled)
                ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
        }

        /// <summary>
        /// Entity Name : Authorization
        /// User Story: A-02
        /// Task: T-09-12
        /// Creation Date: 28 Nov 2008
        /// </summary>
        private OMError DeleteAuthorizationAppRecords(ArrayList AuthIDList)
        {
            // Deletes the ALOM_AUTHORIZATIONAPPLIED rows whose AUTHORIZATIONID is in AuthIDList,
            // using one IN clause and one DeleteRecord call. Entries that do not parse as integers
            // are skipped; if none parse, no clause is added and nothing is deleted.
            string strCondition = null;
            string strAppObjID = null;
            string strAppTempObjID = null;
            char[] trimChars = null;
            OMError ERR = null;
            OMError NewErr = null;
            string strFuncEnterMsg = null;
            string strInParameters = null;

            try
            {
                // A null AuthIDList throws here, and the catch rethrows it; the traced text is the
                // list's type name, not its items.
                strInParameters = "AuthIDList: " + AuthIDList.ToString();
                strFuncEnterMsg = "Inside Authorization: DeleteAuthorizationAppRecords Function Input Parameters: " + strInParameters;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);

                for (int Index = 0; Index < AuthIDList.Count; Index++)
                {
                    // A null item in the list throws on ToString.
                    strAppTempObjID = AuthIDList[Index].ToString();
                    decimal AuthID;
                    // NumberStyles.Integer accepts surrounding whitespace and a leading sign but
                    // no decimal point or thousands separator; any other text is skipped without
                    // an error.
                    if (!decimal.TryParse(strAppTempObjID, NumberStyles.Integer, CultureInfo.InvariantCulture, out AuthID)) continue;
                    // Each ID is written back in invariant form followed by a comma. Example:
                    // items 12, " 7 " and "abc" give "12,7,".
                    strAppObjID = strAppObjID + AuthID.ToString(CultureInfo.InvariantCulture) + ",";
                }

                strCondition = strAppObjID;
                trimChars = new char[1];
                trimChars[0] = ',';

                // strAppObjID stays null until at least one ID parses, so an empty list, or one
                // with no numeric items, skips the delete and returns success.
                if (strCondition != null)
                {
                    // Trimming the trailing comma and wrapping the rest in parentheses turns
                    // "12,7," into " ( 12,7 )", the text passed as the IN value.
                    strCondition = strCondition.TrimEnd(trimChars);
                    strCondition = " ( " + strCondition + " )";
                    ERR = OMDataManager.DataProvider.AddClause("AUTHORIZATIONID", OMFieldDataType.INTEGER, OMOperator.IN, strCondition, OMConjunction.OR);
                    if ((ERR != null)) return ERR;

                    // DeleteRecord receives only the table name; the IN clause added just before
                    // picks the rows, so it must come first.
                    ERR = OMDataManager.DataProvider.DeleteRecord("ALOM_AUTHORIZATIONAPPLIED");
                    if ((ERR != null))
                    {
                        // A delete failure becomes AUTHORIZATIONDELETECONFLICT, keeping the
                        // provider's error type and exception.
                        NewErr = new OMError(OMErrorCodes.AUTHORIZATIONDELETECONFLICT, "Authorization Deletion failed", OMErrorObjectType.AUTHORIZE, "Authorization", ERR.ErrorType, ERR.ExceptionObject, null);
                        return NewErr;
                    }
                }

                strFuncEnterMsg = "End of Authorization: DeleteAuthorizationAppRecords Function.";
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog(strFuncEnterMsg, "Authorization", this.TenantName, DateTime.Now);
                return null;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
