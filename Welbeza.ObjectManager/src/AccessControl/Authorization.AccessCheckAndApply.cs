/*
 * Decides whether an accessor may use an object at a given privilege, and records new
 * authorization grants. It works through the tenant's data provider, either by queueing filter
 * clauses or by running raw SQL, and then reads the XML that comes back. IsAccessValid filters the
 * authorization table by the object and by a bracketed set of accessor clauses; any DENY row then
 * refuses access before rows are tested for a grant. IsAccessValidQuery reads aggregate privilege
 * values for the exact accessor and, only when there are none, for the EveryOne role.
 * ApplyAuthorization saves one record and, for a group accessor, passes on to the per-group step.
 * Each public method opens its own DataManager when none is set, then closes it or, in
 * ApplyAuthorization, commits it or rolls it back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using Welbeza.Diagnostic;
using Welbeza.DataAccessLayer ;
using Common;


namespace Welbeza.ObjectManager.AccessControl
{
    internal partial class Authorization : ObjectManagerBase
    {
        #region Private Methods

        /// <summary>
        /// Method For Getting ObjectType Name When ObjectTypeID will be passed.
        /// </summary>
        /// <param name="ObjectTypeID">Unsigned Integer.</param>
        /// <param name="ObjectType">String.</param>
        /// <returns>String.</returns>
        private string GetObjectTypeName(ulong ObjectTypeID, string ObjectType)
        {
            //Declarations Of XML Document .
            XmlDocument XObjectTypeDoc = null;
            // Looks up the name of an entity or facet type. ObjectType is compared upper-cased, so
            // "Entity" and "entity" both match, and it picks the table and the ID column. One
            // equality clause on the ID is queued on the shared provider, and ReadRecord returns a
            // ROOT document whose name element is read. Null is returned for any other ObjectType,
            // a failed clause or read, or empty output. Exceptions are not turned into OMError
            // here but passed on to the caller.
            XmlNode XObjectTypeNode = null;
            XmlNode XObjectTypeNameNode = null;

            //Declaration Of String Variable
            string OutputXml = null;
            string ObjectTypeName = null;

            // Declaration Of OMerror Object
            OMError OMErrorObj = null;

            //Tracing
            StringBuilder TraceLogString = null;
            StringBuilder TraceLogStringParam = null;

            //Tracing..
			if ( OMDataManager.TraceEnabled )
			{
                // The builders are created only when tracing is on. The later "End Of" traces
                // reuse TraceLogString under the same flag check, so they depend on this block
                // having run.
                TraceLogStringParam = new StringBuilder();
                TraceLogStringParam.AppendFormat("{0}{1}", "ObjectTypeID: ",
                                        ObjectTypeID.ToString(), " ObjectType: ", ObjectType);
                TraceLogString = new StringBuilder();
                TraceLogString.AppendFormat("{0}{1}", 
                    "Inside Authorization: GetObjectTypeName Function Input Parameters ObjectTypeID: ", 
                    TraceLogStringParam.ToString());
				ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
			}
			 
            try
            {
                XObjectTypeDoc = new XmlDocument();
                // A null ObjectType throws here from ToUpper, and the catch passes that exception
                // straight on, so callers must supply a value.
                if (ObjectType.ToUpper().CompareTo("ENTITY") == 0)
                {
                    // The clause is queued on the provider before the read so that ReadRecord is
                    // filtered by it. If AddClause reports an error, the read is skipped and null
                    // is returned.
                    OMErrorObj = OMDataManager.DataProvider.AddClause(
                                                                "ENTITYTYPEID",
                                                                OMFieldDataType.Object_Identifier,
                                                                OMOperator.Equal,
                                                                ObjectTypeID.ToString(),
                                                                OMConjunction.And);
                    if (OMErrorObj != null)
                        return null;
                    OMErrorObj = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_ENTITYTYPE", null, ref OutputXml);

                    //Tracing..
					if ( OMDataManager.TraceEnabled )
					{
                        TraceLogString.Remove(0, TraceLogString.Length);
                        TraceLogString.AppendFormat("End Of Authorization: GetObjectTypeName Function.");
						ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
					}
					
                    // On success this branch does nothing and falls through to the parsing after
                    // the if chain. A provider error or a null or empty result returns null at
                    // once.
                    if (OMErrorObj == null && OutputXml != null && OutputXml != "")
                    {
                        
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (ObjectType.ToUpper().CompareTo("FACET") == 0)
                {
                    OMErrorObj = OMDataManager.DataProvider.AddClause(
                                                               "FACETTYPEID",
                                                               OMFieldDataType.Object_Identifier,
                                                               OMOperator.Equal,
                                                               ObjectTypeID.ToString(),
                                                               OMConjunction.And);
                    if (OMErrorObj != null)
                        return null;
                    // Same steps as the entity path, but against the facet-type table and
                    // FACETTYPEID.
                    OMErrorObj = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_FACETTYPE", null, ref OutputXml);

                    // Tracing
					if ( OMDataManager.TraceEnabled )
					{
                        TraceLogString.Remove(0, TraceLogString.Length);
                        TraceLogString.AppendFormat("End Of Authorization: GetObjectTypeName Function.");
						ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
					}
					
                    if (OMErrorObj == null && OutputXml != null && OutputXml != "")
                    {

                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // Any type other than ENTITY or FACET yields null without touching the
                    // provider.
                    return null;
                }

                if (OutputXml != null && OutputXml != "")
                {
                    XObjectTypeDoc.LoadXml(OutputXml);
                    XObjectTypeNode = XObjectTypeDoc.SelectSingleNode("ROOT");
                    // The name element is chosen again from ObjectType: ENTITYTYPENAME for
                    // entities, otherwise FACETTYPENAME, since at this point the type can only be
                    // FACET.
                    if (ObjectType.ToUpper() == "ENTITY")
                    {
                        XObjectTypeNameNode = XObjectTypeNode.SelectSingleNode("ENTITYTYPENAME");
                    }
                    else
                    {
                        XObjectTypeNameNode = XObjectTypeNode.SelectSingleNode("FACETTYPENAME");
                    }
                    // If the ROOT node or the name element is missing, a NullReferenceException is
                    // thrown and passed to the caller instead of null being returned.
                    ObjectTypeName = XObjectTypeNameNode.InnerText;
                    XObjectTypeNameNode = null;
                    XObjectTypeNode = null;
                    XObjectTypeDoc = null;
                    if (ObjectTypeName == null)
                        return null;
                    else
                        return ObjectTypeName;
                }
                return null;
            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
        }     

        #endregion  

        #region Constructors          
        public Authorization(){}

        /// <summary>
        /// The user, language and tenant go to the base. TenantName is later used to create a
        /// DataManager when none is set, and it tags every trace and logged error.
        /// </summary>
        public Authorization(ulong UserID, string CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="UserID">unsigned Integer</param>
        /// <param name="CurrentLanguage">String</param>
        /// <param name="TenantName">String.</param>
        /// <param name="DataManagerObject">DataManagerLayer.DataManager</param>
        public Authorization(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DataManagerReaderObject">Welbeza.DataAccessLayer.DataManagerReader</param>
        /// <param name="DataManagerWriterObject">Welbeza.DataAccessLayer.DataManagerWriter</param>
        public Authorization(DataManagerReader OMDataManagerReader, DataManagerWriter OMDataManagerWriter)
            : base(OMDataManagerReader, OMDataManagerWriter) 
        { }

         /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DataManagerObject">Welbeza.DataAccessLayer.DataManager</param>      
        public Authorization(DataManager DataManagerObj)
            : base(DataManagerObj) 
        {}

        #endregion  

        #region Public Methods
        /// <summary>
        /// Method.
        /// </summary>
        /// <param name="ObjectID"></param>
        /// <param name="AccessorID"></param>
        /// <param name="Privilege"></param>
        /// <param name="IsAccessVal"></param>
        /// <returns></returns>
        public OMError IsAccessValid(ulong ObjectID, ulong AccessorID, string Privilege, ref Boolean IsAccessVal)
        {
            // Sets IsAccessVal by reading authorization rows, filtered by the object and by a
            // bracketed group of accessor clauses built from the accessor's groups, the fixed ID
            // 500 and the accessor itself. DENY rows are applied first and the privilege order
            // second. The returned OMError is null on success whether or not access is granted, so
            // callers must read both the return value and the flag.
            OMError CustomErrorObj = null;
            OMError OMErrorObj = null;
            int PrivilegeValue = 0;
            string OutputXml = null;
            StringBuilder TraceLogString = null;

            string GroupIDList = null;
            string[] GroupIDListArray;
            // GetGroupIDList yields a comma-separated list. With RemoveEmptyEntries, a list such
            // as "12,15," gives two IDs and no empty clause.
            char[] splitter = { ',' };
            // Tracks whether the opening bracket has been queued, so exactly one "(" comes before
            // the accessor clauses and the ")" is added only after it.
            bool IsBracket = false;

            XmlNodeList XMLAuthorizationList = null;
            XmlDocument XMLAuthorizationDoc = null;
            XmlNode XMLAuthorizationNodeDeny = null;
            // True only when this call created its own DataManager. The finally block then closes
            // that provider, while a manager supplied through a constructor is left open for its
            // owner.
            bool IsDataMangerObjNull = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    IsDataMangerObjNull = true;
                }
                // When the data provider says no access-control check is needed, access is granted
                // at once, before any tracing.
                if (OMDataManager.DataProvider.IsAccessControlCheckRequired == false)
                {
                    IsAccessVal = true;
                    return null;
                }
                // Tracing starts only after the shortcut above, so a grant made because no check
                // is required leaves no trace entry.
                if (OMDataManager.TraceEnabled)
				{
                    TraceLogString = new StringBuilder();
                    TraceLogString.AppendFormat(" Inside Authorization: IsAccessValid Function Input Parameters : ");
                    TraceLogString.AppendFormat(" ObjectID: {0}, AccessorID: {1}, Privilege: {2}",
												ObjectID.ToString(),
                                                AccessorID.ToString(), Privilege);
					ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
				}
                // From here on, every return that is not a grant leaves the flag false, including
                // provider errors and the caught exception.
                IsAccessVal = false;
                // The requested privilege name becomes the number compared with each row's
                // PRIVILEGEVALUE below.
                PrivilegeValue = NSearchCommon.GetPrivilegeValueFromName(Privilege);
                // An error while fetching the groups stops the check before any clause is queued
                // on the provider.
                OMErrorObj = GetGroupIDList(ref GroupIDList, AccessorID);

                if (OMErrorObj != null)
                    return OMErrorObj;

                // The object clause is queued first, with no conjunction. Each later clause is
                // added to the same provider state, so the order of these calls fixes the filter
                // that ReadAllRecord applies.
                OMErrorObj = OMDataManager.DataProvider.AddClause(
                                                    "OBJECTID",
                                                    OMFieldDataType.Object_Identifier,
                                                    OMOperator.Equal,
                                                    ObjectID.ToString(),
                                                    OMConjunction.NotSet);
                if (OMErrorObj != null)
                    return OMErrorObj;
                if (GroupIDList != null)
                {
                    GroupIDListArray = GroupIDList.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string val in GroupIDListArray)
                    {
                        // The bracket is opened inside the loop, on the first group ID, so the
                        // group clauses sit within it. With no groups, the check after the loop
                        // opens it instead.
                        if (IsBracket == false)
                        {
                            OMErrorObj = OMDataManager.DataProvider.AddBracket("(");
                            IsBracket = true;
                        }
                        OMErrorObj = OMDataManager.DataProvider.AddClause(
                                                   "ACCESSORID",
                                                   OMFieldDataType.Object_Identifier,
                                                   OMOperator.Equal,
                                                   val,
                                                   OMConjunction.Or);
                        if (OMErrorObj != null)
                            return OMErrorObj;
                    }
                }

                // With a null or empty group list this opens the bracket, so IsBracket is always
                // true by the time the closing bracket is added.
                if (IsBracket == false)
                {
                    OMErrorObj = OMDataManager.DataProvider.AddBracket("(");
                    IsBracket = true;
                }
                // Adds the literal accessor ID "500" to the bracketed clauses, then the caller's
                // own AccessorID with the And conjunction, before the bracket is closed.
                OMErrorObj = OMDataManager.DataProvider.AddClause(
                                                  "ACCESSORID",
                                                  OMFieldDataType.Object_Identifier,
                                                  OMOperator.Equal,
                                                  "500",
                                                  OMConjunction.Or);
                OMErrorObj = OMDataManager.DataProvider.AddClause(
                                                   "ACCESSORID",
                                                   OMFieldDataType.Object_Identifier,
                                                   OMOperator.Equal,
                                                   AccessorID.ToString(),
                                                   OMConjunction.And);
              
                if (IsBracket == true)
                {
                    OMErrorObj = OMDataManager.DataProvider.AddBracket(")");
                }
                if (OMErrorObj != null)
                    return OMErrorObj;

                // Runs the queued filter against ALOM_AUTHORIZATION. The XPath below expects an
                // AUTHORIZATIONCOLLECTION of AUTHORIZATION elements.
                OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("Authorization", "ALOM_AUTHORIZATION", null, ref OutputXml);
                if (OMErrorObj != null)
                {
                    // A read error is wrapped in a new OMError that keeps the provider's error
                    // type, exception and XML. Access stays refused.
                    CustomErrorObj = new OMError((OMErrorCodes)52, "Access Deined:  Authorization Entry Not Found",
                                                 OMErrorObjectType.Other, "Authorization", OMErrorObj.ErrorType,
                                                 OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return CustomErrorObj;
                }
                // A null or empty result means no matching rows, and access stays refused without
                // an error.
                if (OutputXml != null && OutputXml != "")
                {
                    XMLAuthorizationDoc = new XmlDocument();
                    XMLAuthorizationDoc.LoadXml(OutputXml);
                    //if any one privilege name is DENY, send Access Denied  ....
                    XMLAuthorizationNodeDeny = XMLAuthorizationDoc.SelectSingleNode("AUTHORIZATIONCOLLECTION/AUTHORIZATION[PRIVILEGENAME/text()='DENY']");
                    // This check must come before the loop, because the loop returns on the first
                    // granting row; without it, a grant listed ahead of a DENY row would win. The
                    // XPath match is case-sensitive, so a row spelled "deny" is not caught here,
                    // although the loop still refuses to let it grant.
                    if (XMLAuthorizationNodeDeny != null)
                    {
                        IsAccessVal = false;
                        return null;
                    }
                    XMLAuthorizationList = XMLAuthorizationDoc.SelectNodes("AUTHORIZATIONCOLLECTION/AUTHORIZATION");
                    foreach (XmlNode XNode in XMLAuthorizationList)
                    {
                        // A row missing PRIVILEGENAME or PRIVILEGEVALUE throws, and a non-numeric
                        // value makes Convert.ToInt32 throw. Both land in the catch and come back
                        // as an error, with access refused.
                        string PrivilegeName = XNode.SelectSingleNode("PRIVILEGENAME").InnerText;
                        int intPrivilegeValue = Convert.ToInt32(XNode.SelectSingleNode("PRIVILEGEVALUE").InnerText);

                        // A row grants when its stored value is at most the requested value (a
                        // lower value is a wider privilege); for example, a request worth 2 is met
                        // by a row holding 1 or 2, not 3. NOACCESS and DENY rows never grant.
                        if ((PrivilegeName.ToUpper() != "NOACCESS") && (PrivilegeName.ToUpper() != "DENY") && (intPrivilegeValue <= PrivilegeValue))
                        {
                            // Any one qualifying row is enough, so the order of the rows does not
                            // change the outcome once DENY has been ruled out.
                            IsAccessVal = true;
                            return null;
                        }
                    }
                    // No row met the request, so the flag set false earlier is returned unchanged.
                    return null;
                }

                return null;
            }
            catch (Exception ex)
            {
                // Any exception during the check is logged for the tenant and returned as an
                // OMError instead of being thrown.
                CustomErrorObj = new OMError((OMErrorCodes)60, "Exception in PrepareDynamicSQL", OMErrorObjectType.SQL, "", OMErrorType.Exception, ex, "");
                ExceptionTracing.LogError(TenantName, CustomErrorObj);
                return CustomErrorObj;
            }
            finally
            {
                // The finally block runs for every return above, including the early grant when no
                // check is required. It closes only a provider that this call created.
                if (IsDataMangerObjNull == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }

        }
        /// <summary>
        /// Performance Enhancement for Authorization Method
        /// </summary>
        /// <param name="ObjectID"></param>
        /// <param name="AccessorID"></param>
        /// <param name="Privilege"></param>
        /// <param name="IsAccessVal"></param>
        /// <returns></returns>
        public OMError IsAccessValidQuery(ulong ObjectID,
                                          ulong AccessorID,
                                          string Privilege,
                                          ref bool IsAccessVal)
        {
            // Answers the same question as IsAccessValid with raw SQL. It reads the minimum and
            // maximum PRIVILEGEVALUE of ALOM_AUTHORIZATIONAPPLIED rows for this exact object and
            // accessor. Only when no such rows exist does it fall back to the highest value held
            // by the EveryOne role on the object. The accessor's groups are not consulted, and
            // null is returned for both a grant and a refusal.
            OMError OMErrorObj = null;
            OMError CustomErrorObj = null;
            
            string OutputXml = null;
            XmlDocument MyDataSet = null;
            XmlNode MyMaxPrivilegeNode = null;
            XmlNode MyMinPrivilegeNode = null;
            XmlNode MyAuthorizationNode = null;
            bool IsDataMangerObjNull = false;
            int PrivilegeValue = 0;

            //Tracing
            StringBuilder TraceLogString = null;
            StringBuilder TraceLogStringParam = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    IsDataMangerObjNull = true;
                }

                //Tracing
                if (OMDataManager.TraceEnabled)
                {
                    TraceLogStringParam = new StringBuilder();
                    TraceLogStringParam.AppendFormat("{0}{1}{2}{3}{4}{5}", "ObjectID: ",
                                                        ObjectID.ToString(), " AccessorID: ",
                                                        AccessorID.ToString(), " PrivilegeName: ",
                                                        Privilege);
                    TraceLogString = new StringBuilder();
                    TraceLogString.AppendFormat("{0}{1}",
                    "Inside Authorization: IsAccessValidQuery Function Input Parameters : ",
                    TraceLogStringParam.ToString());
                    ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
                }

                string strQuery;
                strQuery = "SELECT     min(PRIVILEGEVALUE) as minPRIVILEGEVALUE,  max(PRIVILEGEVALUE) as maxPRIVILEGEVALUE";
                strQuery += " FROM       ALOM_AUTHORIZATIONAPPLIED";
                // Both IDs are ulong values appended as decimal digits. For example, object 42 and
                // accessor 7 give the filter OBJECTID=42 and ACCESSORID=7.
                strQuery += " where      OBJECTID=" + ObjectID + " and ACCESSORID="+ AccessorID;
                
                // A provider error returns at once with access refused and the error wrapped in a
                // new OMError; the finally block still closes an owned provider.
                OMErrorObj = OMDataManager.DataProvider.ExecuteQuery(strQuery, "AUTHORIZATION", ref OutputXml);
                string Output = OutputXml;

                if (OMErrorObj != null)
                {
                    IsAccessVal = false;
                    CustomErrorObj = new OMError((OMErrorCodes)52, "Authorization Records not Found", OMErrorObjectType.Other, "Authorization", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return CustomErrorObj;
                }

                MyDataSet = new XmlDocument();
                // Output holds the first query's result. OutputXml is reused for the EveryOne
                // query below.
                MyDataSet.LoadXml(Output);
                // If the document lacks an AUTHORIZATION element or either value element, the
                // following lines throw, and the catch returns an error instead of a decision.
                MyAuthorizationNode = MyDataSet.SelectSingleNode("AUTHORIZATIONCOLLECTION/AUTHORIZATION");
                MyMinPrivilegeNode = MyAuthorizationNode.SelectSingleNode("MINPRIVILEGEVALUE");
                MyMaxPrivilegeNode = MyAuthorizationNode.SelectSingleNode("MAXPRIVILEGEVALUE");

                ////If authorization exists

                    if (MyMinPrivilegeNode.InnerText != "" && MyMaxPrivilegeNode.InnerText != "")
                    {
                       // The value comes from this class's GetPrivilegeValueFromName, not from the
                       // NSearchCommon helper that IsAccessValid uses.
                       GetPrivilegeValueFromName(Privilege, ref PrivilegeValue);

                        // Access is granted when the requested value is at least the highest stored
                        // value (a lower value is a wider privilege). For example, a row holding 1
                        // meets a request worth 1, 2 or 3. A value of 4 is always refused here.
                        if ((PrivilegeValue >= Convert.ToInt32(MyMaxPrivilegeNode.InnerText)) &&
                            PrivilegeValue != (int)OMPrivileges.NOACCESS
                           )
                        {
                            IsAccessVal = true;
                            //Tracing..
                            if (OMDataManager.TraceEnabled)
                            {
                                TraceLogString.Remove(0, TraceLogString.Length);
                                TraceLogString.AppendFormat("End of Authorization: IsAccessValidQuery Function.");
                                ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
                            }
                            if (IsDataMangerObjNull == true)
                            {
                                OMDataManager.DataProvider.Close();
                            }
                            return null;
                        }
                        else
                        {
                            // A direct record that fails the comparison ends the check; the
                            // EveryOne fallback below is not tried.
                            IsAccessVal = false;
                            if (IsDataMangerObjNull == true)
                            {
                                OMDataManager.DataProvider.Close();
                            }
                            //Tracing..
                            if (OMDataManager.TraceEnabled)
                            {
                                TraceLogString.Remove(0, TraceLogString.Length);
                                TraceLogString.AppendFormat("End of Authorization: IsAccessValidQuery Function.");
                                ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
                            }
                            return null;


                        }
                    
                    
                }
                    
                //If authorization exists for exact target but for user/group not identified
                //check for EveryOne group
                strQuery = " SELECT MAX(PRIVILEGEVALUE) as maxPRIVILEGEVALUE FROM ALOM_AUTHORIZATIONAPPLIED";
                // The fallback keeps the object filter but swaps the accessor for any role named
                // exactly "EveryOne" in alom_accessorrole, taking the highest value among those
                // rows.
                strQuery += " WHERE (OBJECTID =" + ObjectID + ") AND (ACCESSORID IN";
                strQuery += " (SELECT Accessorroleid FROM alom_accessorrole";
                strQuery += " WHERE accessorrolename = 'EveryOne'))";

                OMErrorObj = OMDataManager.DataProvider.ExecuteQuery(strQuery, "AUTHORIZATION", ref OutputXml);

                
                if (OMErrorObj != null)
                {
                    IsAccessVal = false;
                    CustomErrorObj = new OMError((OMErrorCodes)52, "Authorization Records not Found", OMErrorObjectType.Other, "Authorization", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return CustomErrorObj;
                }
                //If authorization does not exist for EveryOne group
                if ((OutputXml == null) || (OutputXml == ""))
                {
                    // A null or empty result counts as no EveryOne grant, and access is refused
                    // without an error.
                    IsAccessVal = false;
                    if (IsDataMangerObjNull == true)
                    {
                        OMDataManager.DataProvider.Close();
                    }

                    //Tracing..
                    if (OMDataManager.TraceEnabled)
                    {
                        TraceLogString.Remove(0, TraceLogString.Length);
                        TraceLogString.AppendFormat("End of Authorization: IsAccessValidQuery Function.");
                        ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
                    }
                    return null;
                }
                else //authorization exists for EveryOne group
                {
                    MyDataSet = new XmlDocument();
                    MyDataSet.LoadXml(OutputXml);
                    MyAuthorizationNode = MyDataSet.SelectSingleNode("AUTHORIZATIONCOLLECTION/AUTHORIZATION");
                    MyMaxPrivilegeNode = MyAuthorizationNode.SelectSingleNode("MAXPRIVILEGEVALUE");
                    // Same test as in the direct case. For example, an EveryOne maximum of 2
                    // grants a request worth 2 and refuses one worth 1, unless the request equals
                    // NOACCESS.
                    GetPrivilegeValueFromName(Privilege, ref PrivilegeValue);

                    if ((PrivilegeValue  >= Convert.ToInt32(MyMaxPrivilegeNode.InnerText)) &&
                        PrivilegeValue != (int)OMPrivileges.NOACCESS
                       )
                    {
                        IsAccessVal = true;
                        if (IsDataMangerObjNull == true)
                        {
                            OMDataManager.DataProvider.Close();
                        }
                        //Tracing..
                        if (OMDataManager.TraceEnabled)
                        {
                            TraceLogString.Remove(0, TraceLogString.Length);
                            TraceLogString.AppendFormat("End of Authorization: IsAccessValidQuery Function.");
                            ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
                        }
                        return null;
                    }
                    else
                    {
                        IsAccessVal = false;
                        if (IsDataMangerObjNull == true)
                        {
                            OMDataManager.DataProvider.Close();
                        }
                        //Tracing..
                        if (OMDataManager.TraceEnabled)
                        {
                            TraceLogString.Remove(0, TraceLogString.Length);
                            TraceLogString.AppendFormat("End of Authorization: IsAccessValidQuery Function.");
                            ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
                        }
                        return null;

                    }
                }
               
               
            }
            catch (Exception ex)
            {
                // The catch reuses or creates the trace builder, so the error XML carries the
                // input parameters when tracing recorded them and an empty suffix otherwise.
                if (TraceLogString != null)
                {
                    TraceLogString.Remove(0, TraceLogString.Length);
                }
                else
                {
                    TraceLogString = new StringBuilder();
                }
                TraceLogString.AppendFormat("{0}{1}", "Exception in Authorization: IsAccessValidOuery Function Input Parameters: ",
                    TraceLogStringParam != null ? TraceLogStringParam.ToString() : "");
                CustomErrorObj = new OMError((OMErrorCodes)52, "Access Denied: Authorization Entry Not Found",
                                                 OMErrorObjectType.Other, "Authorization", OMErrorType.Exception,
                                                 ex, TraceLogString.ToString());
                ExceptionTracing.LogError(TenantName, CustomErrorObj);
                return CustomErrorObj;
            }
            finally
            {
                // On every exit, including error returns that do not close it themselves, this
                // closes a provider created by this call.
                if (IsDataMangerObjNull == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }      

        /// <summary>
        /// This function creates and saves a new Authorization record.
        /// </summary>
        /// <param name="ObjectID">Unsigned Integer</param>
        /// <param name="AccessorID">Unsigned Integer</param>
        /// <param name="AccessorType">String</param>
        /// <param name="Privilege">String.</param>
        /// <returns>OMError.</returns>
        public OMError ApplyAuthorization(ulong ObjectID, 
                                          ulong AccessorID, 
                                          string AccessorType, 
                                          string Privilege)
        {
            // Creates one authorization record for the object and accessor inside the provider's
            // transaction. It reads the object's type from its assembly information, converts the
            // privilege name to its value, takes a new unique ID, builds the input XML and saves
            // it. A GROUP accessor then triggers ApplyAuthForGroup with the new record's ID. When
            // this call owns the DataManager, it commits on success and rolls back on a flagged
            // failure.
            XmlDocument XMLAssemblyDocument = null;
            XmlNode XMLNode = null;
            string AssemblyInfo = null;
            string AuthorizationInputXml = null;

            string ObjectTypeName = null;

            // UniqueIDUser receives the new record's ID. UniqueIDGroup keeps its initial value for
            // the first record and, for a group accessor, later takes that same ID for the group
            // step.
            ulong UniqueIDUser = 0ul;
            ulong UniqueIDGroup = 0ul;

            int PrivilegeValue = 0;
            // These entity-type IDs are filled only in the GROUP branch. The first record is built
            // while UserEntityTypeID still holds its initial value, and EntityTypeID is passed to
            // the group step unchanged.
            ulong UserEntityTypeID = 0ul;
            ulong GroupEntityTypeID = 0ul;
            ulong EntityTypeID = 0ul;

            //* ErrorObj and CustomErrorObj are
            //* used to save two different error
            //* conditions
            OMError ErrorObj = null;            
            OMError CustomErrorObj = null;

            bool IsUserApplied = false;

            //Tel:4637 --  Issue : Record Lock:
            //Datamanager is null => Locking wil happening
            //Added a boolean veriable => is it a new deta manager or exists
            bool IsDataMangerObjNull = false;
            // Set on every failing return and in the catch. Together with IsDataMangerObjNull it
            // decides the rollback in finally, so a new failure path that does not set it would
            // leave an owned transaction neither committed nor rolled back.
            bool IsException = false;

            //Tracing
            StringBuilder TraceLogString = null;
            StringBuilder TraceLogStringParam = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    IsDataMangerObjNull = true;
                }

                //Tracing
                if (OMDataManager.TraceEnabled)
                {
                    TraceLogStringParam = new StringBuilder();
                    TraceLogStringParam.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}", "ObjectID: ",
                                                        ObjectID.ToString(), " AccessorID: ",
                                                        AccessorID.ToString(), " AccessorType: ",
                                                        AccessorType, " PrivilegeName: ", Privilege);
                    TraceLogString = new StringBuilder();
                    TraceLogString.AppendFormat("{0}{1}",
                    "Inside Authorization: ApplyAuthorization Function Input Parameters : ",
                    TraceLogStringParam.ToString());
                    ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
                }


                // The object must have assembly information. A lookup error and an empty result
                // both return "Entity Not Found", and only the first carries the provider's error
                // details.
                ErrorObj = GetAssemblyInfo(ObjectID, AccessorID, ref AssemblyInfo);

                if (ErrorObj != null)
                {
                    IsException = true;
                    CustomErrorObj = new OMError((OMErrorCodes)49, "Entity Not Found", OMErrorObjectType.Other, "Entity", ErrorObj.ErrorType, ErrorObj.ExceptionObject, null);
                    return CustomErrorObj;
                }

                if (AssemblyInfo == "" || AssemblyInfo == null)
                {
                    IsException = true;
                    CustomErrorObj = new OMError((OMErrorCodes)49, "Entity Not Found", OMErrorObjectType.Other, "Entity", OMErrorType.NotSet, null, null);
                    return CustomErrorObj;
                }

                XMLAssemblyDocument = new XmlDocument();
                XMLAssemblyDocument.LoadXml(AssemblyInfo);
                // The type name is the TYPE element of the first ASSEMBLY. If that path is
                // missing, InnerText throws and the catch returns an error, which triggers the
                // rollback.
                XMLNode = XMLAssemblyDocument.SelectSingleNode("ASSEMBLYCOLLECTION/ASSEMBLY/TYPE");
                ObjectTypeName = XMLNode.InnerText;

                UniqueIDUser = 0ul;
                GetPrivilegeValueFromName(Privilege, ref PrivilegeValue);



                // The ID is read before the record is built because it goes into the input XML. A
                // failure returns the reader's own error unchanged.
                ErrorObj = UniqueID.Read(ref UniqueIDUser);
                if(ErrorObj != null)
                {
                    IsException = true;
                    return ErrorObj;
                }

                CreateAuthorizationInputXML(UniqueIDUser,
                                            ObjectID, AccessorID,
                                            XMLNode.InnerText,
                                            AccessorType,
                                            UserEntityTypeID.ToString(),
                                            UniqueIDGroup,
                                            Privilege,
                                            PrivilegeValue, ref AuthorizationInputXml);

                // A save failure is wrapped as "Authorization Creation Failed", keeping the
                // provider's error type, exception and XML.
                ErrorObj = CreateAuthorizationRecord(AuthorizationInputXml);
                if (ErrorObj != null)
                {
                    IsException = true;
                    CustomErrorObj = new OMError((OMErrorCodes)49, "Authorization Creation Failed", 
                                                 OMErrorObjectType.Other, "Authorization", 
                                                 ErrorObj.ErrorType,
                                                 ErrorObj.ExceptionObject, 
                                                 ErrorObj.ErrorXML);
                    return CustomErrorObj;
                }

                //If User is a Group then apply authorization for all the users in the group.....
                if (AccessorType == "GROUP")
                {
                    // The comparisons with "GROUP" and "USER" are case-sensitive, so any other
                    // spelling creates only the single record above. The group step receives the
                    // new record's ID and the two entity-type IDs looked up here; a failed lookup
                    // returns before ApplyAuthForGroup runs.
                    AssemblyInfo = "";
                    UniqueIDGroup = UniqueIDUser;
                    ErrorObj = GetEntityTypeIDForEntity("USER", ref UserEntityTypeID);
                    if (ErrorObj != null)
                    {
                        IsException = true;
                        CustomErrorObj = new OMError((OMErrorCodes)49, "EntityTypeID Not Found", 
                                                     OMErrorObjectType.Other, 
                                                     "EntityType", ErrorObj.ErrorType,
                                                     ErrorObj.ExceptionObject, 
                                                     ErrorObj.ErrorXML);
                        return CustomErrorObj;
                    }
                    ErrorObj = GetEntityTypeIDForEntity("GROUP", ref GroupEntityTypeID);
                    if (ErrorObj != null)
                    {
                        IsException = true;
                        CustomErrorObj = new OMError((OMErrorCodes)49, "EntityTypeID Not Found", 
                                                     OMErrorObjectType.Other, 
                                                     "EntityType", ErrorObj.ErrorType, 
                                                     ErrorObj.ExceptionObject, 
                                                     ErrorObj.ErrorXML);
                        return CustomErrorObj;
                    }

                    ErrorObj = ApplyAuthForGroup(ObjectID, 
                                                 AccessorID, 
                                                 EntityTypeID,
                                                 UserEntityTypeID, 
                                                 GroupEntityTypeID,
                                                 ObjectTypeName, 
                                                 AccessorType, 
                                                 Privilege, 
                                                 PrivilegeValue,
                                                 UniqueIDGroup, 
                                                 ref IsUserApplied);

                    // A group-step failure returns its error unchanged, and with IsException set
                    // an owned transaction is rolled back.
                    if (ErrorObj != null)
                    {
                        IsException = true;
                        IsUserApplied = false;
                        return ErrorObj;
                    }
                }

                if (AccessorType == "USER")
                {
                    // For a USER accessor, one more unique ID is read after the save. A failure
                    // here also marks the call as failed and rolls back an owned transaction.
                    ErrorObj = UniqueID.Read(ref UniqueIDGroup);
                    if(ErrorObj != null)
                    {
                        IsException = true;
                        return ErrorObj;
                    }
                    IsUserApplied = false;
                }

                
                // Only a DataManager created by this call is committed; with a supplied manager,
                // the caller decides when to commit.
                if (IsDataMangerObjNull == true)
                {
                    OMDataManager.DataProvider.Commit();
                }									
                
                //Tracing
                if (OMDataManager.TraceEnabled)
                {
                    TraceLogString.Remove(0, TraceLogString.Length);
                    TraceLogString.AppendFormat("End of Authorization: ApplyAuthorization Function.");
                    ExceptionTracing.TraceLog(TraceLogString.ToString(), "Authorization", TenantName, DateTime.Now);
                }
				
                return null;

            }
            catch (Exception ex)
            {
                // Exceptions from any step are logged for the tenant and returned as an error, and
                // setting IsException makes the finally block roll back an owned transaction.
                IsException = true;
                if (TraceLogString != null)
                {
                    TraceLogString.Remove(0, TraceLogString.Length);
                }
                else
                {
                    TraceLogString = new StringBuilder();
                }
                TraceLogString.AppendFormat("{0}{1}", "Exception in Authorization: ApplyAuthorization Function Input Parameters: ",
                    TraceLogStringParam != null ? TraceLogStringParam.ToString() : "");
                
                //Tracing..
                ErrorObj = new OMError((OMErrorCodes)49, "Authorization Create Failed", 
                                                 OMErrorObjectType.Other, "Authorization", OMErrorType.Exception, ex, TraceLogString.ToString());
                ExceptionTracing.LogError(TenantName, ErrorObj);
                return ErrorObj;
            }
            finally
            {
                // Success needs no work here because the commit has already happened. An owned
                // provider is rolled back only when a failure was flagged.
                if (IsDataMangerObjNull == true)
                {
                    if (IsException == true)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }       

        #endregion 
    }
}
