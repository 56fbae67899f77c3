#region "Using Directives"
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Xml;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.EntityFacetManagement;
using Welbeza.Diagnostic;
using Welbeza.ObjectManager.OMCommon;

#endregion
namespace Welbeza.ObjectManager.AccessControl
{
    /// <summary>
    /// This Class exposes methods for doing various operations with <c>AccessorRole</c>
    /// </summary>
    /// <remarks>
    /// Access Rule Clause can be included in this class for completing the transactions.
    /// For Example: When you create an accessor role, assume there are no clauses created, it is perfectly fine; but the functionality of the accessor role is not complete without the access rule clauses.
    /// Similarly, when you read all access rule clauses associated with a accessor role, include the clause information in the output message.
    /// Such is the case with all other transactions.
    /// SEE ALSO:  AccessorRole.cs and 
    /// AccessRuleClause.cs and Authorization.cs
    /// </remarks>
    internal class AccessorRole : ObjectManagerBase
    {
        #region "AccessorRole Methods"    
        #region "Constructors"      
        /// <summary>
        /// This Class provides the basic constructor for DataManager.
        /// </summary>
        public AccessorRole()
        {
        }
        /// <summary>
        /// This Class provides the basic constructor for DataManager.
        /// </summary>
        /// <param name="UserID">UserID of the User</param>
        /// <param name="CurrentLanguage">CurrentLanguage of the User</param>
        public AccessorRole(ulong UserID, string CurrentLanguage, string TenantName) : base(UserID, CurrentLanguage, TenantName)
        {
        }
        /// <summary>
        /// This Class provides the basic constructor for DataManager.
        /// </summary>
        /// <param name="OMDataManagerReader">DataManagerReader</param>
        /// <param name="OMDataManagerWriter">DataManagerWriter</param>
        public AccessorRole(DataManagerReader OMDataManagerReader, DataManagerWriter OMDataManagerWriter) : base(OMDataManagerReader, OMDataManagerWriter)
        {
        }
        /// <summary>
        /// This Class provides the basic constructor for DataManager.
        /// </summary>
        /// <param name="UserID">UserID of the User</param>
        /// <param name="CurrentLanguage">CurrentLanguage of the User</param>
        /// /// <param name="DataManagerObj"></param>
        public AccessorRole(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj) : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }
        /// <summary>
        /// This Class provides the basic constructor for DataManager.
        /// </summary>
        public AccessorRole(DataManager DataManagerObj) : base(DataManagerObj)
        {
        }
        #endregion
        #region "Public Methods"        
        #region "Create"
        /// <summary>
        /// This method Creates a <c>AccessorRole</c>. It Accepts a parameter for input - InputXML. It extracts the values from the input and calls the sp_CreateRecord Stored Procedure. 
        /// </summary>
        /// <param name="InputXML">Contains the all the data necessary for creating a accessor role.</param>
        /// <list type="table">  
        /// <listheader> 
        /// <term>Sample Input XML</term>
        ///  </listheader>
        ///   <item> 
        ///     <term> SampleInputXML 
        /// <code>
        ///&lt?xml version="1.0" encoding="utf-16"?&gt;
		///	&lt;ACCESSORROLE xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema"&gt;
		///  &lt;ACCESSORROLEID&gt;57&lt;/ACCESSORROLEID&gt;
		///  &lt;ACCESSORROLENAME&gt;Object under Root&lt;/ACCESSORROLENAME&gt;
		///  &lt;ENTITYTYPEID&gt;4&lt;/ENTITYTYPEID&gt;
		///  &lt;ACCESSORROLEDESC&gt;Object under Root and Container Asset Model&lt;/ACCESSORROLEDESC&gt;
		///  &lt;ACCESSORTYPE&gt;3&lt;/ACCESSORTYPE&gt;
		///  &lt;RELATIONSHIPTYPEID&gt;1&lt;/RELATIONSHIPTYPEID&gt;
		///&lt;/ACCESSORROLE&gt;
		///</code>
        /// </term>
        ///  </item>
        ///  <listheader> 
        /// <term>Node Description</term>
        ///  </listheader>
        ///  <item> 
        ///     <term> This table explains all the nodes used in the above XML. 
        ///    </term>
        ///  </item>
        ///   <list type="table"> 
        /// <listheader> 
        /// <term>Node</term>
        /// <description>			
        ///  Description</description>
        ///  </listheader>
        ///  <item> 
        ///     <term>ACCESSORROLE
        ///    </term>
        ///  <description> This node represetns the starting node for the input.
        ///    </description>
        ///  </item>
        ///  <item> 
        ///     <term>ACCESSORROLEID
        ///    </term>
        ///  <description> This node uniquely represents the access id.
        ///    </description>
        ///  </item>
        ///  <item> 
        ///     <term>ACCESSORROLENAME
        ///    </term>
        ///  <description> This node represents the name for the access id.
        ///    </description>
        ///  </item>
        ///  <item> 
        ///     <term>ACCESSORROLEDESC
        ///    </term>
        ///  <description> This node represents the description for the access id.
        ///    </description>
        ///  </item>
        ///  <item> 
        ///     <term>ACCESSORTYPE
        ///    </term>
        ///  <description> This node represents the type for the access role. It uniquely identifies the type of the instance.
        ///    </description>
        ///  </item>
        ///  <item> 
        ///     <term>ENTITYTYPEID
        ///    </term>
        ///  <description> This node represents the reference key for the type of the instance.
        ///    </description>
        ///  </item>
        ///  <item> 
        ///     <term> RELATIONSHIPTYPEID    
        ///    </term>
        ///  <description>This node represents the reference key for the type of the relationship.
        ///    </description>
        ///  </item>
        ///   </list>
        /// </list>		
        /// <returns>OMError</returns>
        public OMError Create(string InputXML)
        {
            // Inserts a role from InputXML after checking that the entity type and relationship
            // type exist, that the name is not reserved, and that it is not a duplicate. Returns
            // null on success and an OMError on any failure.
            const string TAGNAME = "AccessorRole";

            // Local XmlDocument Object for extracting data from the InputXML.
            XmlDocument LocalXmlDocument;

            // Xml node to point to ACCESSORROLE node.
            XmlNode LocalXmlNode;

            // Xml node to point to ACCESSORROLENAME node.
            XmlNode LocalXmlNodeAccessRelationName;

            // ErrorObject to pass to the calling object.
            OMError OutputErrorObj;

            // Generic ErrorObject to pass within the local code.
            OMError LocalErrorObj;

            // Relationship type ID.
            ulong RelationshipTypeID = 0;

            // Entity Type ID.
            ulong EntityTypeID = 0;

            // Access ID.
            ulong AccessorID = 0;

            StringBuilder lstrbldMessage=null;
            
            bool blnIsException = false;

            bool inputLocal = false;

            OMCommon.OMCommon OMCommonObj = null;


            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {

                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    // Creating the DataManager here makes this call the owner of the transaction.
                    // It commits on success below, and the finally rolls back when blnIsException
                    // is set. When a DataManager was supplied, neither happens here and the caller
                    // decides.
                    inputLocal = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: Create Function Input Parameters InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }

                // Create a XmlDocument to Load the input.
                LocalXmlDocument = new XmlDocument();
                LocalXmlDocument.LoadXml(InputXML);

                // Extract the XmlNode of Root node, GroupID and ObjectTypeID nodes.
                AccessorID = Convert.ToUInt64(LocalXmlDocument.SelectSingleNode("ACCESSORROLE/ACCESSORROLEID").InnerText);
                // ACCESSORROLEID, ENTITYTYPEID and RELATIONSHIPTYPEID must all be present and hold
                // unsigned integers. A missing node makes InnerText throw, and text such as "-1"
                // or "abc" makes Convert.ToUInt64 throw; both end in the catch as
                // CreateAccessorRoleFailed. The parsed values only drive the checks, because
                // CreateRecord is given InputXML as it arrived.
                LocalXmlNode = LocalXmlDocument.SelectSingleNode("ACCESSORROLE/ENTITYTYPEID");
                EntityTypeID = Convert.ToUInt64(LocalXmlNode.InnerText);
                LocalXmlNode = null;
                LocalXmlNode = LocalXmlDocument.SelectSingleNode("ACCESSORROLE/RELATIONSHIPTYPEID");
                RelationshipTypeID = Convert.ToUInt64(LocalXmlNode.InnerText);
                LocalXmlNode = null;

                // The entity and relationship type checks run before any name check, so an input
                // with both a bad type and a reserved name reports the type error.
                if (!isEntityTypeExists(EntityTypeID))
                {
                    OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Entity Type Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    // Every failure return sets blnIsException first, so the finally rolls back a
                    // transaction this call owns. Any new return path needs the same.
                    blnIsException = true;   
                    return OutputErrorObj;
                }

                if (!isRelationshipTypeExists(RelationshipTypeID))
                {
                    OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Relationship Type Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    blnIsException = true;
                    return OutputErrorObj;
                }

                // ACCESSORROLENAME is required. The reserved-name tests compare the upper-cased
                // text, so "Everyone", "everyone" and "EVERYONE" are all refused, as is any casing
                // of "System Administrator". The text is not trimmed, so " Everyone" with a
                // leading space is not caught by these tests.
                LocalXmlNodeAccessRelationName = LocalXmlDocument.SelectSingleNode("ACCESSORROLE/ACCESSORROLENAME");
                
                //which implies Everyone is standard system role and will be defined at the start of the system.
                if (LocalXmlNodeAccessRelationName.InnerText.ToUpper() == "EVERYONE")
                {
                    OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Accessor Role Name cannot be EveryOne", OMErrorObjectType.AccessorRole, TAGNAME);
                    blnIsException = true;
                    return OutputErrorObj;
                }

                if (LocalXmlNodeAccessRelationName.InnerText.ToUpper() == "SYSTEM ADMINISTRATOR")
                {
                    OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Accessor Role Name cannot be System Administrator", OMErrorObjectType.AccessorRole, TAGNAME);
                    blnIsException = true;
                    return OutputErrorObj;                    
                }

                OMCommonObj = new OMCommon.OMCommon(OMDataManager);

                // The name is passed upper-cased together with the role's own ID. Update passes
                // the same pair, so both paths test duplicates the same way.
                if (OMCommonObj.IsDuplicate("ALOM_ACCESSORROLE", "ACCESSORROLEID", AccessorID.ToString(), OMFieldDataType.UnsignedLongInt, "ACCESSORROLENAME", LocalXmlNodeAccessRelationName.InnerText.ToUpper(), OMFieldDataType.VarChar))
                {
                    OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Accessor Role Name cannot be Duplicated", OMErrorObjectType.AccessorRole, TAGNAME);
                    blnIsException = true;
                    return OutputErrorObj;
                }                    
                

                LocalXmlDocument = null;                
                // Call the Insert Query.
                LocalErrorObj = OMDataManager.DataProvider.CreateRecord("ALOM_ACCESSORROLE", InputXML);

                // If the Query returns an Error Object then pass the Error Object to the main class with appropriate values.
                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Accessor Role Creation Failed", OMErrorObjectType.AccessorRole, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }

                // Commit the transaction.
                if (inputLocal)
                {
                    // Reached only after every check and the insert have succeeded, and only when
                    // this call created the DataManager.
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled)
                {
                    // This builder exists only if TraceEnabled was already true at entry. The end
                    // trace relies on that setting not changing during the call.
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: Create Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                 // The builder is null here when tracing was off at entry, so it is created on
                 // demand. Exceptions from the body, including the XML and conversion failures
                 // above, reach the caller as a logged OMError rather than as an exception.
                 if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("{0}{1}", "Exception in Accessor Role Create Function. Input Parameter InputXML: ", InputXML);
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Accessor Role Creation Failed", OMErrorObjectType.AccessorRole, "AccessoRole", OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,OutputErrorObj);
                return OutputErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (inputLocal)
                {
                    // Rollback only when this call owns the transaction and a failure was flagged.
                    // The success path has already committed above.
                    if (blnIsException)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            //End of procedure
        }//End of Method.
        #endregion	
        #region "Delete"
        /// <summary>
        /// This method Deletes a <c>AccessorRole</c>. It Accepts a parameter for input - AccessorRoleID. It extracts the values from the input and calls the sp_DeleteRecord Stored Procedure. 
        /// </summary>
        /// <param name="AccessorRoleID">Contains the accessor role id to be deleted.</param>
        /// <remarks>
        /// The delete method does not return any <c>OutputXML</c> because after the Delete method is fired, 
        /// the element is deleted. So there is no Xml to return. Hence error should be checked carefully.
        ///</remarks>     
        /// <returns>OMError</returns>
        public OMError Delete(ulong AccessorRoleID)
        {
            // Removes one role row, its non-Everyone access rule clauses and the authorizations
            // under those clauses with a single batched Execute. The statements are built inline
            // for this one ID rather than through DeleteAssociatedRecords, so a change to the
            // delete rules has to be made in both places.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError LocalErrorObj;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            StringBuilder lstrbldMessage=null;
            bool blnIsException = false;
            ArrayList RoleValues;
            ArrayList ClauseValues;
            StringBuilder sql;
            string LocalQuery = null;
            string AccessorRoleIDs = null;
            string AccessRuleClauseIDs = null;
            string SelectQuery;
            string LocalClauseIDs;
            string LocalRoleIDs;
            char[] cStr;
            bool isLocalTransaction = false;


            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {

                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    // The same ownership rule as in Create: only a DataManager created here is
                    // committed below or rolled back in the finally.
                    isLocalTransaction = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: Delete Function Input Parameters AccessRoleID: ", AccessorRoleID.ToString());
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }

                // StringBuilder for Query formation
                sql = new StringBuilder();
                
                // Create an Arraylist to hold all the Role IDs of the accessor role
                RoleValues = new ArrayList();

                //Add the condition to filter the accessor role id.
                LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORROLEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, AccessorRoleID.ToString(), OMConjunction.And);

                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    return LocalErrorObj; //Don't wrap this error it is being unwrapped and handled specifically.
                }
                // Generate the query.
                LocalErrorObj = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_ACCESSORROLE", ref LocalQuery);

                // If the query returns an error then return the error object to the calling function.
                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Accessor Role Deletion Failed", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }
                //Append query for AccessorRole
                sql.AppendFormat("{0}", LocalQuery);

                //SQL for fetching AccessRuleClauseID's
                SelectQuery = "SELECT ACCESSRULECLAUSEID FROM ALOM_ACCESSRULECLAUSES WHERE ACCESSORID = " + AccessorRoleID + " AND ACCESSORTYPE <> 'EVERYONE'";
                
                // Fetch all the AccessRuleClause ID's found for a accessorRoleID
                LocalErrorObj = OMDataManager.DataProvider.ExecuteQuery(SelectQuery, ref RoleValues);
               
                // If the Query returns an Error Object then pass the Error Object to the main class with appropriate values.
                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Authorization Records not Found", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }
                
                // The select above and the clause delete built below use the same two conditions:
                // this accessor ID, and ACCESSORTYPE not 'EVERYONE'. So the IDs collected here are
                // the clauses that get removed, and Everyone clauses and their authorizations
                // stay. With no matching clauses, the batch holds only the role-row delete.
                if (RoleValues.Count > 0)
                {
                    for (int i = 0; i < RoleValues.Count; i++)
                    {
                        LocalClauseIDs = RoleValues[i].ToString();
                        AccessRuleClauseIDs = AccessRuleClauseIDs + LocalClauseIDs + ",";
                    }
                    LocalClauseIDs = AccessRuleClauseIDs;
                    cStr = new char[1];
                    cStr[0] = Convert.ToChar(",");
                    // Count > 0 means the loop ran at least once, so AccessRuleClauseIDs is never
                    // null inside this branch; the check only guards the wrap below.
                    if (LocalClauseIDs != null)
                    {
                        // Worked example: clause IDs 40 and 41 build "40,41,". TrimEnd drops the
                        // trailing comma and the wrap gives " ( 40,41 )". That exact text is used
                        // both in the authorization select and as the IN value for the
                        // authorization delete.
                        LocalClauseIDs = LocalClauseIDs.TrimEnd(cStr);
                        LocalClauseIDs = " ( " + LocalClauseIDs + " )";
                    }

                    //Add the accessorType clause to filter out accessroles                                           
                    LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, AccessorRoleID.ToString(), OMConjunction.None);

                    if ((LocalErrorObj != null))
                    {
                        blnIsException = true;
                        return LocalErrorObj; //Don't wrap this error it is being unwrapped and handled specifically.
                    }

                    //Add the accessorType clause to filter out accessroles                                           
                    LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORTYPE", OMFieldDataType.VarChar, OMOperator.NotEqual, "EVERYONE", OMConjunction.And);

                    if ((LocalErrorObj != null))
                    {
                        blnIsException = true;
                        return LocalErrorObj; //Don't wrap this error it is being unwrapped and handled specifically.
                    }

                    // Generate the query.
                    LocalErrorObj = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_ACCESSRULECLAUSES", ref LocalQuery);

                    // If the query returns an error then return the error object to the calling function.
                    if ((LocalErrorObj != null))
                    {
                        blnIsException = true;
                        OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Clause Deletion Failed", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                        return OutputErrorObj;
                    }
                    //Append Query for ClauseDeletion
                    sql.AppendFormat(";{0}", LocalQuery);

                    // Create an Arraylist to hold all the Role IDs of the accessor role
                    ClauseValues = new ArrayList();

                    //SQL for fetching AccessRuleClauseID's
                    SelectQuery = "Select AuthorizationID from ALOM_AUTHORIZATION where ACCESSRULECLAUSEID in " + LocalClauseIDs;
                    
                    // Fetch all the AccessRuleClause ID's found for a accessorRoleID
                    LocalErrorObj = OMDataManager.DataProvider.ExecuteQuery(SelectQuery, ref ClauseValues);

                    // If the Query returns an Error Object then pass the Error Object to the main class with appropriate values.
                    if ((LocalErrorObj != null))
                    {
                        blnIsException = true;
                        OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Authorization Records not Found", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                        return OutputErrorObj;
                    }
                    
                    // Authorization IDs are read to learn whether any exist under these clauses;
                    // with none, no ALOM_AUTHORIZATION delete is appended. The delete that is
                    // appended is filtered by ACCESSRULECLAUSEID in the clause list built above.
                    if (ClauseValues.Count > 0)
                    {
                        for (int i = 0; i < ClauseValues.Count; i++)
                        {
                            LocalRoleIDs = ClauseValues[i].ToString();
                            AccessorRoleIDs = AccessorRoleIDs + LocalRoleIDs + ",";
                        }
                        LocalRoleIDs = AccessorRoleIDs;
                        cStr = new char[1];
                        cStr[0] = Convert.ToChar(",");
                        if (LocalRoleIDs != null)
                        {
                            LocalRoleIDs = LocalRoleIDs.TrimEnd(cStr);
                            LocalRoleIDs = " ( " + LocalRoleIDs + " )";
                        
                        

                            // Add a condition to check for the Accessor Role Id in the Clauses being deleted.
                            LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSRULECLAUSEID", OMFieldDataType.UnsignedLongInt, OMOperator.In, LocalClauseIDs, OMConjunction.And);
                           

                            if ((LocalErrorObj != null))
                            {
                                blnIsException = true;
                                return LocalErrorObj; //Don't wrap this error it is being unwrapped and handled specifically.
                            }

                            // Prepare deletion query.
                            LocalErrorObj = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_AUTHORIZATION", ref LocalQuery);

                            if ((LocalErrorObj != null))
                            {
                                blnIsException = true;
                                OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Authorization Deletion Failed", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                                return OutputErrorObj;
                            }
                            //Append Query for Authorization Deletion
                            sql.AppendFormat(";{0}", LocalQuery);
                        }
                    }
                }

                // Execute the query.
                // Supports transactions
                System.Threading.Monitor.Enter(Lock);
                // The lock is taken just before this try so the Exit in the finally always pairs
                // with a lock that is held. If Execute throws, the lock is still released and the
                // exception reaches the outer catch, which reports DeleteAccessorRoleFailed.
                try
                {
                    // Every statement prepared above runs here as one string joined by ';', in the
                    // order role row, then clauses, then authorizations. Nothing is deleted before
                    // this call, so the clause and authorization selects above saw the rows as
                    // they stood before the delete. For role 12 with clauses 40 and 41 the string
                    // holds the ALOM_ACCESSORROLE delete, the ALOM_ACCESSRULECLAUSES delete and
                    // the ALOM_AUTHORIZATION delete.
                    LocalErrorObj = OMDataManager.DataProvider.Execute(sql.ToString());
                }
                finally
                {
                    System.Threading.Monitor.Exit(Lock);
                }

                // If the query returns an error then return the error object to the calling function.
                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Deletion Failed", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }

                // Commit the transaction.
                if (isLocalTransaction)
                {
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: Delete Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                 if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("{0}{1}", "Exception in Accessor Role Delete Function. Input Parameter AccessorRoleID: ", AccessorRoleID.ToString());
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Deletion Failed", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,OutputErrorObj);
                return OutputErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (isLocalTransaction)
                {
                    if (blnIsException)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            //End of procedure
        }
        #endregion
        #region "DeleteAll"
        /// <summary>
        /// This method Deletes a <c>AccessorRole</c> for all the RoleID. It Accepts no parameter. It extracts the values from the input and calls the sp_DeleteRecord Stored Procedure with out any Where Clause. This method is used in conjation with BATCH_IMPORT
        /// </summary>
        /// <returns>OMError</returns>
        public OMError DeleteAll()
        {
            // Deletes every accessor role, with its non-Everyone clauses and their authorizations,
            // through DeleteAssociatedRecords. A commit happens only when at least one role was
            // found and this call owns the DataManager.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError LocalErrorObj;

            // Local Query.
            string LocalQuery;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            StringBuilder lstrbldMessage=null;
            bool blnIsException = false;
            ArrayList RoleValues;
            bool isLocalTransaction=false;

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {

                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    isLocalTransaction = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("Inside AccessorRole: DeleteAll Function");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                // Create an Arraylist to hold all the Role IDs of the accessor role
                RoleValues = new ArrayList();
                
                
                // Local Query for fetching all RoleIDs.
                LocalQuery = "Select AccessorRoleID from ALOM_ACCESSORROLE";
                
                // Fetch all the Role IDs found in the Accessor Role table
                LocalErrorObj = OMDataManager.DataProvider.ExecuteQuery(LocalQuery, ref RoleValues);

                // If the Query returns an Error Object then pass the Error Object to the main class with appropriate values.
                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Records not Found", OMErrorObjectType.AccessorRole, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }

                // DeleteAssociatedRecords needs a non-empty ID list to build its IN lists, hence
                // the count check.
                if (RoleValues.Count > 0)
                {
                    LocalErrorObj = DeleteAssociatedRecords(RoleValues);
                    if ((LocalErrorObj != null))
                    {
                        blnIsException = true;
                        OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Records not Found", OMErrorObjectType.AccessorRole, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                        return OutputErrorObj;
                    }
                    if (isLocalTransaction)
                    {
                        OMDataManager.DataProvider.Commit();
                    }
                }
                else 
                {
                    // With no roles nothing was written. Setting the flag makes the finally roll
                    // back a transaction this call owns, while the method still returns null as
                    // success.
                    blnIsException=true;
                }                

                // Return an OMError object for success scenario.
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: DeleteAll Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                 if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("Exception in Accessor Role DeleteAll Function");
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Deletion Failed", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,OutputErrorObj);
                return OutputErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (isLocalTransaction)
                {
                    if (blnIsException)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            //End of procedure
        }
        #endregion	
        #region "DeleteAllForEntityType"
        /// <summary>
        /// This method Deletes a <c>AccessorRole</c> for all the RoleID of the given entity type. It Accepts a parameter for input - EntityTypeID. This method is used in conjation with BATCH_IMPORT
        /// </summary>
        /// <returns>OMError</returns>
        public OMError DeleteAllForEntityType(ulong EntityTypeID)
        {
            // Like DeleteAll, but limited to the roles of one entity type, which must exist. An
            // empty result writes nothing and still returns null.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError LocalErrorObj;

            // Local Query.
            string LocalQuery;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            StringBuilder lstrbldMessage=null;
            bool blnIsException = false;

            // Error object to hold Error returned.
            ArrayList RoleValues;
            bool isLocalTransaction = false;

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {

                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    isLocalTransaction = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: DeleteAllForEntityType Function Input Parameters EntityTypeID: ", EntityTypeID.ToString());
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                if (!isEntityTypeExists(EntityTypeID))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Entity Type Not Found", OMErrorObjectType.AccessorRole, "EntityType");
                    return OutputErrorObj;
                }

                // Create an Arraylist to hold all the Role IDs of the accessor role
                RoleValues = new ArrayList();

                // EntityTypeID is a ulong, so only digits are added to the query text. For
                // example, 7 gives "Select AccessorRoleID from ALOM_ACCESSORROLE where
                // EntityTypeID=7".
                LocalQuery = "Select AccessorRoleID from ALOM_ACCESSORROLE where EntityTypeID=" + EntityTypeID;
                
                // Fetch all the Role IDs found in the Accessor Role table
                LocalErrorObj = OMDataManager.DataProvider.ExecuteQuery(LocalQuery, ref RoleValues);

                // If the Query returns an Error Object then pass the Error Object to the main class with appropriate values.
                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Records not Found", OMErrorObjectType.AccessorRole, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }

                if (RoleValues.Count > 0)
                {
                    LocalErrorObj = DeleteAssociatedRecords(RoleValues);
                    if ((LocalErrorObj != null))
                    {
                        blnIsException = true;
                        OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Records not Found", OMErrorObjectType.AccessorRole, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                        return OutputErrorObj;
                    }
                    if (isLocalTransaction)
                    {
                        OMDataManager.DataProvider.Commit();
                    }
                }
                else 
                {
                    // As in DeleteAll, no roles means nothing was written, so an owned transaction
                    // is rolled back and the method returns null.
                    blnIsException=true;
                }
                // Return an OMError object for success scenario.
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: DeleteAllForEntityType Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                 if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("{0}{1}", "Exception in Accessor Role DeleteAllForEntityType Function. Input Parameter EntityTypeID: ", EntityTypeID.ToString());
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Deletion Failed", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,OutputErrorObj);
                return OutputErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (isLocalTransaction)
                {
                    if (blnIsException)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            //End of procedure
        }
        #endregion	
        #region "Update"
        /// <summary>
        /// This method Updates a <c>AccessorRole</c>. It takes one parameters - InputXML. This method extracts the attributes from the InpuXML and calls the sp_UpdateRecord Stored Procedure.
        /// </summary>
        /// <param name="InputXML">The Xml is similar to the input xml in the create method.</param>
        /// <returns>OMError</returns>
        /// <remarks>
        /// NOTE: Input XML same as above.
        /// If the entity type or the accessor type is updated for a given role, the authorizations of the role are revoked and reassigned for the new values.
        /// </remarks>
        public OMError Update(string InputXML)
        {
            // Updates the role row from InputXML. If ENTITYTYPEID or ACCESSORTYPE differs from the
            // stored record, authorizations are first revoked on the containers found for the
            // stored entity type. After the row update they are granted again on the containers
            // for the new entity type, one grant for each of this role's clauses and each object.
            const string TAGNAME = "AccessorRole";

            // ErrorObject to pass to the calling object.
            OMError OutputErrorObj;
			OMError LocalErrorObj;

            // Local XmlDocument Object for extracting data from the InputXML.
            XmlDocument LocalXmlDocument;

            // Xml node to point to ACCESSORROLE node.
            XmlNode LocalXmlNode;

            XmlNode LocalXmlNodeID;

            // Xml node to point to ENTITYTYPEID node.
            XmlNode LocalXmlNodeEntityTypeID;

            XmlNode LocalXmlNodeAccessType;
            XmlNode LocalDBXmlNodeAccessType;

            // Entity Type ID.
            ulong EntityTypeID;
            ulong DBEntityTypeID;
            string RelationshipTypeIDString;

            // Access ID.
            ulong AccessorID;

            StringBuilder lstrbldMessage=null;			
            string LocalData = null;
            bool blnIsException = false;
            bool inputLocal = false;
            XmlDocument DBXmlDocument;
            XmlNode DBXmlNode;
            bool isRoleIDChange = false;
            bool isAccessTypeChange = false;

            ArrayList ObjectValues;
            string AccessRoleName=null;                        

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {
                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    inputLocal = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: Update Function Input Parameters InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                // Create a XmlDocument to Load the input.
                LocalXmlDocument = new XmlDocument();
                // Required nodes are ACCESSORROLE, ENTITYTYPEID, ACCESSORTYPE and ACCESSORROLEID;
                // ACCESSORROLENAME and RELATIONSHIPTYPEID are optional. Malformed XML, a missing
                // required node or a non-numeric ID throws. The catch turns it into
                // AccessorRoleUpdateFailed.
                LocalXmlDocument.LoadXml(InputXML);                                

                // Extract the XmlNode of Roleroot node
                LocalXmlNode = LocalXmlDocument.SelectSingleNode("ACCESSORROLE");

                LocalXmlNodeEntityTypeID = LocalXmlNode.SelectSingleNode("ENTITYTYPEID");
                if (!isEntityTypeExists(Convert.ToUInt64(LocalXmlNodeEntityTypeID.InnerText)))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Entity Type Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    return OutputErrorObj;
                }

                // RELATIONSHIPTYPEID is optional in an update and is checked only when present.
                // The relationship type used to find containers for the revoke and the grant is
                // always the stored one read from the database below, not this input value.
                if (LocalXmlNode.SelectSingleNode("RELATIONSHIPTYPEID") != null && !isRelationshipTypeExists(Convert.ToUInt64(LocalXmlNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText)))
                {
                    OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Relationship Type Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    blnIsException = true;
                    return OutputErrorObj;
                }

                EntityTypeID = Convert.ToUInt64(LocalXmlNodeEntityTypeID.InnerText);

                LocalXmlNodeAccessType = LocalXmlNode.SelectSingleNode("ACCESSORTYPE");

                LocalXmlNodeID = LocalXmlNode.SelectSingleNode("ACCESSORROLEID");
                AccessorID = Convert.ToUInt64(LocalXmlNodeID.InnerText);

                // The name is checked only when supplied. It is upper-cased before the duplicate
                // test, the same as in Create, so both paths compare names alike; a change to case
                // handling needs making in both.
                if (LocalXmlNode.SelectSingleNode("ACCESSORROLENAME") != null)
                {
                    AccessRoleName=LocalXmlNode.SelectSingleNode("ACCESSORROLENAME").InnerText.ToUpper();
                    OMCommon.OMCommon OMCommonObj=new OMCommon.OMCommon(OMDataManager);
                    if(OMCommonObj.IsDuplicate("ALOM_ACCESSORROLE","ACCESSORROLEID",AccessorID.ToString(),OMFieldDataType.UnsignedLongInt,"ACCESSORROLENAME",AccessRoleName,OMFieldDataType.VarChar))
                    {
                        OutputErrorObj = new OMError(OMErrorCodes.CreateAccessorRoleFailed, "Accessor Role Name cannot be Duplicated", OMErrorObjectType.AccessorRole, TAGNAME);
                        blnIsException = true;
                        return OutputErrorObj;
                    }
                }

                // Read reshapes its output only when it created its own DataManager and
                // InternalCall is false. Setting this keeps LocalData in the raw ACCESSORROLE
                // layout that the XPath expressions below expect.
                InternalCall = true;
            
                OutputErrorObj = Read(AccessorID, ref LocalData);
                // Any error from Read, whether a failed lookup or an exception inside it, is
                // reported here as "Accessor Role Not Found" under AccessorRoleUpdateFailed.
                if (OutputErrorObj != null ) //If AccessorRole Not Found.
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    return OutputErrorObj; 
                }
                else if (LocalData == null || LocalData=="")
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    return OutputErrorObj;                    
                }
                else
                {
                    DBXmlDocument = new XmlDocument();
                    DBXmlDocument.LoadXml(LocalData);

                    // The stored record must hold ENTITYTYPEID, RELATIONSHIPTYPEID and
                    // ACCESSORTYPE; a missing one throws and ends in the catch.
                    DBXmlNode = DBXmlDocument.SelectSingleNode("ACCESSORROLE/ENTITYTYPEID");
                    DBEntityTypeID = Convert.ToUInt64(DBXmlNode.InnerText);

                    DBXmlNode=null;

                    DBXmlNode = DBXmlDocument.SelectSingleNode("ACCESSORROLE/RELATIONSHIPTYPEID");
                    RelationshipTypeIDString = DBXmlNode.InnerText; 

                    DBXmlNode=null;
                    DBXmlNode = DBXmlDocument.SelectSingleNode("ACCESSORROLE/ACCESSORTYPE");
                    LocalDBXmlNodeAccessType = DBXmlNode;
                    LocalData=null;

                    // An entity type change revokes on the containers found for the stored type,
                    // DBEntityTypeID, before the row is updated. The grant step after UpdateRecord
                    // then uses the new EntityTypeID. The revoke must stay ahead of the update,
                    // because DBEntityTypeID is only known from the record read before it changes.
                    if (EntityTypeID != DBEntityTypeID)
                    {
                        // Find authorized accessable objects for the given role
                        ObjectValues = new ArrayList();
                        OutputErrorObj=GetObjectIDList(DBEntityTypeID,RelationshipTypeIDString,ref ObjectValues);
                        if (OutputErrorObj != null)
                        {
                            // GetObjectIDList reports both a failed assembly read and an empty
                            // result with the message "AccessorID Not Found". Either is taken here
                            // as "no container objects": the list stays empty and the revoke loop
                            // does nothing. The match is on the message text, so changing that
                            // text in GetObjectIDList turns these cases into update failures.
                            if (OutputErrorObj.ErrorMessage != "AccessorID Not Found")
                            {
                                blnIsException = true;
                                OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Update Failed", OMErrorObjectType.AccessorRole, TAGNAME, OutputErrorObj.ErrorType, OutputErrorObj.ExceptionObject, OutputErrorObj.ErrorXML);
                                return OutputErrorObj; 
                            }
                        }
                        OutputErrorObj = UpdateRoleforObjectID(ObjectValues);
                        if (OutputErrorObj != null)
                        {
                            blnIsException = true;
                            OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Update Failed", OMErrorObjectType.AccessorRole, TAGNAME, OutputErrorObj.ErrorType, OutputErrorObj.ExceptionObject, OutputErrorObj.ErrorXML);
                            return OutputErrorObj;
                        }
                        // The flag stops the accessor-type branch below from revoking a second
                        // time for the same call, and tells the grant step after UpdateRecord to
                        // run.
                        isRoleIDChange = true;
                    }

                    
                    // This branch runs only when the entity type is unchanged, so DBEntityTypeID
                    // equals EntityTypeID here and the revoke covers the same containers the grant
                    // step uses. The comparison is on raw InnerText, so " 3" and "3" count as a
                    // change.
                    if ((LocalXmlNodeAccessType.InnerText) != (LocalDBXmlNodeAccessType.InnerText) && (!isRoleIDChange))
                    {
                        ObjectValues = null;
                        ObjectValues = new ArrayList();
                        OutputErrorObj=GetObjectIDList(DBEntityTypeID,RelationshipTypeIDString,ref ObjectValues);
                        if (OutputErrorObj != null)
                        {
                            if (OutputErrorObj.ErrorMessage != "AccessorID Not Found")
                            {
                                blnIsException = true;
                                OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Update Failed", OMErrorObjectType.AccessorRole, TAGNAME, OutputErrorObj.ErrorType, OutputErrorObj.ExceptionObject, OutputErrorObj.ErrorXML);
                                return OutputErrorObj; 
                            }
                        }
                        OutputErrorObj = UpdateRoleforObjectID(ObjectValues);
                        if (OutputErrorObj != null)
                        {
                            blnIsException = true;
                            OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Update Failed", OMErrorObjectType.AccessorRole, TAGNAME, OutputErrorObj.ErrorType, OutputErrorObj.ExceptionObject, OutputErrorObj.ErrorXML);
                            return OutputErrorObj;
                        }
                        isAccessTypeChange = true;
                    }    
                }

                // The whole input document, not just the changed fields, is passed to
                // UpdateRecord.
                LocalData = LocalXmlDocument.InnerXml;

                // Add the condition of ObjectID for updation.
                LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORROLEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, LocalXmlNodeID.InnerText, OMConjunction.And);

                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    return LocalErrorObj;
                }

                // Update the database.
                LocalErrorObj = OMDataManager.DataProvider.UpdateRecord("ALOM_ACCESSORROLE", LocalData);

                // If the Query returns an Error Object then pass the Error Object to the main class with appropriate values.
                if ((LocalErrorObj != null))
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Update Failed", OMErrorObjectType.AccessorRole, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }

                // The grants are made after UpdateRecord so they use the new entity type. The
                // relationship type is still the stored value captured before the update.
                if (isAccessTypeChange || isRoleIDChange)
                {
                    // Find authorized accessable objects for the given role
                    ObjectValues = null;
                    ObjectValues = new ArrayList();                            
                    OutputErrorObj=GetObjectIDList(EntityTypeID,RelationshipTypeIDString,ref ObjectValues);
                    if (OutputErrorObj != null)
                    {
                        if (OutputErrorObj.ErrorMessage != "AccessorID Not Found")
                        {
                            blnIsException = true;
                            OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Update Failed", OMErrorObjectType.AccessorRole, TAGNAME, OutputErrorObj.ErrorType, OutputErrorObj.ExceptionObject, OutputErrorObj.ErrorXML);
                            return OutputErrorObj; 
                        }
                    }
                    // AddNewAuthorizationRecords fails when the role has no clauses for the new
                    // entity type. Skipping it on an empty list means a role without clauses fails
                    // an update only when there are container objects to grant on.
                    if (ObjectValues.Count > 0)
                    {
                        OutputErrorObj = AddNewAuthorizationRecords(AccessorID,EntityTypeID,RelationshipTypeIDString,ObjectValues);
                        if (OutputErrorObj != null)
                        {
                            blnIsException = true;
                            OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Update Failed", OMErrorObjectType.AccessorRole, TAGNAME, OutputErrorObj.ErrorType, OutputErrorObj.ExceptionObject, OutputErrorObj.ErrorXML);
                            return OutputErrorObj;
                        }
                    }
                }                          

                // Commit the transaction.
                if (inputLocal)
                {
                    // The Authorization and Assembly objects used above are given this same
                    // OMDataManager. When this call owns it, the revokes, the row update and the
                    // new grants are committed here together, and a failure at any stage leads to
                    // the rollback in the finally.
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: Update Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                 if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                lstrbldMessage.AppendFormat("{0}{1}", "Exception in Accessor Role Update Function. Input Parameter InputXML: ", InputXML);
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Accessor Role Update Failed", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,OutputErrorObj);
                return OutputErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (inputLocal)
                {
                    if (blnIsException)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
            //End of procedure
        }
        #endregion	
        #region "Read"
        /// <summary>
        /// This method reads a given ObjectType. It accepts a single parameter - AccessorRoleID. It extracts the values from the input and calls the sp_ReadRecord Stored Procedure. 
        /// </summary>
        /// <param name="AccessorRoleID">Containts the accessor role id of the accessor role from database.</param>
        /// <param name="OutputXML">Contains the OutputXML holding the accessor role information similar to the input xml in create method.</param>
        /// <returns>OMError</returns>
        public OMError Read(ulong AccessorRoleID, ref string OutputXML)
        {
            // Reads one role by ID into OutputXML. Empty output counts as an error with
            // AccessorRoleNotFound, not as an empty success.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError ErrorObj;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            // error Object for Output
            OMError lclOMError;

            StringBuilder lstrbldMessage=null;
            bool blnIsException = false;
            bool blnIsLocal = false;
            /////////////////////////////****** New Variables *******//////////////////////////          
            StringCollection TableCollection;
            string OpXml = null;
            StringCollection RelationCollection;
            OMCommon.OMCommon OMCommonObj;

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {
                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blnIsLocal = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: Read Function Input Parameters AccessRoleID: ", AccessorRoleID.ToString());
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                // Add the condition to read the instance for the given Account Key.
                ErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORROLEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, AccessorRoleID.ToString(), OMConjunction.And);
                if (ErrorObj != null)
                {
                    blnIsException = true;
                    return ErrorObj;
                }

                // Call the Read Query.            
                ErrorObj = OMDataManager.DataProvider.ReadRecord("AccessorRole", "ALOM_ACCESSORROLE", null, ref OutputXML);

                // If the query passes an Error Object then return the Error object.
                if (ErrorObj != null)
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, ErrorObj.ErrorType, ErrorObj.ExceptionObject, null);
                    return OutputErrorObj;
                }

                // Process the records.
                if (OutputXML == null || OutputXML=="")
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    return OutputErrorObj;
                }
                else
                {
                    // Reshaping through GenerateOutputXML happens only for a top-level call that
                    // created its own DataManager. Internal callers such as Update set
                    // InternalCall to get the raw ACCESSORROLE layout.
                    if(blnIsLocal&&!InternalCall)
                    {
                     OMCommonObj=new Welbeza.ObjectManager.OMCommon.OMCommon(this.OMDataManager);
                     OMCommonObj.InternalCall=true;                                                    
                     TableCollection=new StringCollection();                                                                        
                     TableCollection.Add("ALOM_ACCESSORROLE");                                          
                      RelationCollection=new StringCollection();                      
                     OMCommonObj.GenerateOutputXML(TableCollection,"",OutputXML,ref OpXml);
                     OutputXML="";
                     OutputXML=OpXml;
                    }
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: Read Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("{0}{1}", "Exception in Accessor Role Read Function. Input Parameter AccessorRoleID: ", AccessorRoleID.ToString());
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                lclOMError = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,lclOMError);
                return lclOMError;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (blnIsLocal)
                {
                    // Reads never commit or roll back. A DataManager created here is closed, and a
                    // supplied one is left open for the caller.
                    OMDataManager.DataProvider.Close();                          
                }
            }
            //End of procedure
        }
        #endregion	
        #region "ReadAll"
        /// <summary>
        /// This method reads all the <c>AccessorRole</c> records. It extracts the values and calls the sp_ReadAllRecord Stored Procedure. 
        /// </summary>
        /// <param name="OutputXML">Contains the OutputXML holding the accessor role information similar to the input xml in create method.</param>
        /// <returns>OMError</returns>
        public OMError ReadAll(ref string OutputXML)
        {
            // No clause is added before ReadAllRecord, so every row of ALOM_ACCESSORROLE is read.
            // An empty table returns AccessorRoleNotFound.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError ErrorObj;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            // error Object for Output
            OMError lclOMError;

            StringBuilder lstrbldMessage=null;
            bool blnIsException = false;
            bool blnIsLocal=false;
            /////////////////////////////****** New Variables *******//////////////////////////          
            StringCollection TableCollection;
            string OpXml = null;
            StringCollection RelationCollection;
            OMCommon.OMCommon OMCommonObj;

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {
                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blnIsLocal = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("Inside AccessorRole: ReadAll Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }

                // Call the Read Query.            
                ErrorObj = OMDataManager.DataProvider.ReadAllRecord("AccessorRole", "ALOM_ACCESSORROLE", null, ref OutputXML);

                // If the query passes an Error Object then return the Error object.
                if (ErrorObj != null)
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, ErrorObj.ErrorType, ErrorObj.ExceptionObject, null);
                    return OutputErrorObj;
                }

                // Process the records.
                if (OutputXML == null || OutputXML=="")
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    return OutputErrorObj;
                }

                if (blnIsLocal&&!InternalCall)
                {

                    OMCommonObj=new Welbeza.ObjectManager.OMCommon.OMCommon(this.OMDataManager);
                    OMCommonObj.InternalCall=true;                                                    
                    TableCollection=new StringCollection();
                    TableCollection.Add("ALOM_ACCESSORROLE");                                                                              
                    RelationCollection=new StringCollection();                                        
                    OMCommonObj.GenerateOutputXML(TableCollection,"",OutputXML,ref OpXml);
                    OutputXML="";
                    OutputXML=OpXml;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: ReadAll Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                 if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("Exception in Accessor Role ReadAll Function.");
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                lclOMError = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,lclOMError);
                return lclOMError;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (blnIsLocal)
                {
                    OMDataManager.DataProvider.Close();                          
                }
            }
            //End of procedure
        }
        #endregion	
        #region "ReadRoleByName"
        /// <summary>
        /// This method Reads a <c>AccessorRole</c> by its name. 
        /// </summary>
        /// <param name="RoleName">Uses the role name to read the accessor role.</param>
        /// <param name="OutputXML">Contains the Output xml</param>
        /// <returns>OMError</returns>
        public OMError ReadRoleByName(string RoleName, ref string OutputXML)
        {
            // RoleName goes to the clause as given, not trimmed or upper-cased, unlike the name
            // handling in Create and Update.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError ErrorObj;

            // Error object to hold Error returned.
            OMError lclOMError;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            StringBuilder lstrbldMessage=null;
            bool blnIsException = false;
            bool blnIsLocal=false;
            /////////////////////////////****** New Variables *******//////////////////////////          
            StringCollection TableCollection;
            string OpXml = null;
            StringCollection RelationCollection;
            OMCommon.OMCommon OMCommonObj;

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {
                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blnIsLocal = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: ReadRoleByName Function Input Parameters Role Name: ", RoleName);
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
        
// Add the condition to read the instance for the given Account Key.
                ErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORROLENAME", OMFieldDataType.VarChar, OMOperator.Equal, RoleName, OMConjunction.And);
                if ((ErrorObj != null))
                {
                    blnIsException = true;
                    return ErrorObj;
                }

                //Call the Read Query.
                ErrorObj = OMDataManager.DataProvider.ReadAllRecord("AccessorRole", "ALOM_ACCESSORROLE", null, ref OutputXML);

                //If the query passes an Error Object then return the Error object.
                if (ErrorObj != null)
                {
                    blnIsException = true;
                    lclOMError = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, ErrorObj.ErrorType, ErrorObj.ExceptionObject, null);
                    return lclOMError;
                }

                // Process the records.
                if (OutputXML == null || OutputXML=="")
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    return OutputErrorObj;
                }

                if (blnIsLocal&&!InternalCall)
                {

                    OMCommonObj=new Welbeza.ObjectManager.OMCommon.OMCommon(this.OMDataManager);
                    OMCommonObj.InternalCall=true;                                                    
                    TableCollection=new StringCollection();
                    TableCollection.Add("ALOM_ACCESSORROLE");                                                                              
                    RelationCollection=new StringCollection();                                        
                    OMCommonObj.GenerateOutputXML(TableCollection,"",OutputXML,ref OpXml);
                    OutputXML="";
                    OutputXML=OpXml;
                }

               if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: ReadRoleByName Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              

                lstrbldMessage.AppendFormat("{0}{1}", "Exception in Accessor Role ReadRoleByName Function. Input Parameter Role Name: ", RoleName);
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                OutputErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,OutputErrorObj);
                return OutputErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (blnIsLocal)
                {
                    OMDataManager.DataProvider.Close();                          
                }
            }
            //End of procedure
        }
        #endregion
        #region "ReadAllRolesForEntityType"
        /// <summary>
        /// This method  all the <c>AccessorRole</c> accroding to the ObjectTypeID passed it. It Accepts a parameter for input - EntityTypeID. It extracts the values from the input and calls the sp_ReadAllRecord Stored Procedure. 
        /// </summary>
        /// <param name="EntityTypeID">Uses the entity type to read the accessor role.</param>
        /// <param name="OutputXML">Contains the OutputXML holding the accessor role information similar to the input xml in create method.</param>
        /// <returns>OMError</returns>
        public OMError ReadAllRolesForEntityType(ulong EntityTypeID, ref string OutputXML)
        {
            // The entity type must exist; otherwise the error is tagged "EntityType" rather than
            // with this class's tag.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError ErrorObj;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            StringBuilder lstrbldMessage=null;
            bool blnIsException = false;
            bool blnIsLocal=false;
            /////////////////////////////****** New Variables *******//////////////////////////          
            StringCollection TableCollection;
            string OpXml = null;
            StringCollection RelationCollection;
            OMCommon.OMCommon OMCommonObj;

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {
                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    blnIsLocal = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: ReadAllRolesForEntityType Function Input Parameters EntityTypeID: ", EntityTypeID.ToString());
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                if (!isEntityTypeExists(EntityTypeID))
                {
                    OutputErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Entity Type Not Found", OMErrorObjectType.AccessorRole, "EntityType");
                    blnIsException = true;
                    return OutputErrorObj;
                }

                // Add the condition to read the instance for the given Account Key.
                ErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.And);
                if ((ErrorObj != null))
                {
                    blnIsException = true;
                    return ErrorObj;
                }
                // Call the Read Query.
                ErrorObj = OMDataManager.DataProvider.ReadAllRecord("AccessorRole", "ALOM_ACCESSORROLE", null, ref OutputXML);

                // If the query passes an Error Object then return the Error object.
                if (ErrorObj != null)
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, ErrorObj.ErrorType, ErrorObj.ExceptionObject, null);
                    return OutputErrorObj;
                }

                // Process the records.
                if (OutputXML == null || OutputXML=="")
                {
                    blnIsException = true;
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                    return OutputErrorObj;
                }

                if (blnIsLocal&&!InternalCall)
                {
                    OMCommonObj=new Welbeza.ObjectManager.OMCommon.OMCommon(this.OMDataManager);
                    OMCommonObj.InternalCall=true;                    
                    TableCollection=new StringCollection();
                    TableCollection.Add("ALOM_ACCESSORROLE");                    
                    RelationCollection=new StringCollection();                    
                    OMCommonObj.GenerateOutputXML(TableCollection,"",OutputXML,ref OpXml);
                    OutputXML="";
                    OutputXML=OpXml;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: ReadAllRolesForEntity Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                 if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("{0}{1}", "Exception in Accessor Role ReadAllRolesForEntityType Function. Input Parameter EntityTypeID: ", EntityTypeID.ToString());
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                OutputErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,OutputErrorObj);
                return OutputErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (blnIsLocal)
                {
                    OMDataManager.DataProvider.Close();                          
                }
            }
            //End of procedure
        }
        #endregion	
        #region "ReadObjectsForAccessorRole"
        /// <summary>
        /// This method reads a <c>AccessorRole</c> and gets all the <c>Objects found for an Accessor Role</c>.
        /// </summary>
        /// <param name="AccessorRoleName">Uses the accessor role name.</param>
        /// <param name="EntityTypeName">Uses the entity type name to read the accessor role.</param>
        /// <param name="ReturnOutputXML">Contains the output xml holding the accessor role information similar to the input xml in create method.</param>
        /// <returns>OMError</returns>
        public OMError ReadObjectsForAccessorRole(string AccessorRoleName, string EntityTypeName, ref string ReturnOutputXML)
        {
            // Walks from names to objects: the entity type name gives ENTITYTYPEID, the role name
            // and that ID give the role, the role gives its clauses, and the clause IDs give the
            // authorized objects in ReturnOutputXML. Each missing link returns an error naming
            // what was not found.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError ErrorObj;

            // Access Rule Clause Object
            AccessRuleClause ARClauseObj;

            // Authorization Object.
            Authorization AuthObj;

            // Generic error object
            OMError LocalErrorObj;

            // XmlDocument Object for extracting data from the InputXML.
            XmlDocument LocalXmlDocument;

            // XmlNode Object.
            XmlNode LocalXmlNode;

            // XmlNode Object.
            XmlNode LocalXmlNode1;

            // XmlNode Object.
            XmlNodeList LocalXmlNodeList;

            // Local variable to hold output from the Select Query.
            string OutputXML = null;

            // Local variable for Entity Type ID.
            string EntityTypeID="";

            // Local variable to hold the Role ID.
            ulong lAccessorRoleID=0;

            // Local variable to hold the ObjectType ID.
            ulong lEntityTypeID=0;

            // Char array to hold the in Clause Ids.
            char [] cInClauseIds;

            // Local variable for the Field List xml.
            string FieldListXML;

            // Local variable for the Array list passed in Field List
            string [] FieldList;            

            //Collection Object Variable
            StringCollection TableCollection;

            //String Variable Holding the Resultant Xml after Op Xml Generation
            string OpXml = null;
                                    
            //Collection Object Variable
            StringCollection RelationCollection; 

            //OMCommon Business Object Variable
            OMCommon.OMCommon OMCommonObj;

            // StringBuilder for Error Messages
            StringBuilder lstrbldMessage=null;

            // Local variable to check if Exception Occured
            bool isLocal = false;

            bool blnIsException=false;

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {
                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    isLocal = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}{2}{3}", "Inside AccessorRole: ReadObjectsForAccessorRole Function Input Parameters AccessorRoleName: ", AccessorRoleName, " EntityTypeName: ", EntityTypeName);
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                // Both names are trimmed before use. The role name is trimmed later, only once the
                // entity type has been found. A null EntityTypeName throws here and ends in the
                // catch.
                EntityTypeName = EntityTypeName.Trim();

                // Create the Array List to pass to create FieldListXML.
                FieldList = new string[1];
                FieldList[0] = "ENTITYTYPEID";
                // The entity type read is limited to the single ENTITYTYPEID column. For example,
                // the field list passed is one FIELD whose FIELDNAME is ENTITYTYPEID.
                FieldListXML = createFieldListXML(FieldList);

                // Add the condition to read the instance for the given Object Type Key.
                ErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.VarChar, OMOperator.Equal, EntityTypeName, OMConjunction.And);
                // Early returns in this method do not set blnIsException. The finally only closes
                // a DataManager created here, so there is no transaction to roll back.
                if (ErrorObj != null)
                {
                    return ErrorObj;
                }

                // Call the Read Query.            
                ErrorObj = OMDataManager.DataProvider.ReadRecord("EntityType", "ALOM_ENTITYTYPE", FieldListXML, ref OutputXML);

                // If the query passes an Error Object then return the Error object.
                if (ErrorObj != null)
                {
                    LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, string.Concat("Entity Type ", EntityTypeName, " not found."), OMErrorObjectType.AccessorRole, "EntityType", ErrorObj.ErrorType, ErrorObj.ExceptionObject, ErrorObj.ErrorXML);
                    return LocalErrorObj;
                }

                // Process the records.
                if (OutputXML == null || OutputXML=="")
                {
                    LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, string.Concat("Entity Type ", EntityTypeName, " not found."), OMErrorObjectType.AccessorRole, "EntityType");
                    return LocalErrorObj;
                }
                else
                {
                    // Create a xmldocument to load the input.
                    LocalXmlDocument =  new XmlDocument();
                    LocalXmlDocument.LoadXml(OutputXML);

                    // Processing the output xml.
                    LocalXmlNode = LocalXmlDocument.SelectSingleNode("ENTITYTYPE/ENTITYTYPEID");
                    // OutputXML is cleared so the emptiness checks after the next read reflect
                    // only that read.
                    OutputXML = "";
                    if (LocalXmlNode != null)
                    {
                        lEntityTypeID = Convert.ToUInt64(LocalXmlNode.InnerText);
                        AccessorRoleName = AccessorRoleName.Trim();
                        LocalXmlNode = null;
                        LocalXmlDocument = null;
                        // Add the condition to Read all the acess rule clauses for a given object type id and access role id.
                        ErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, lEntityTypeID.ToString(), OMConjunction.None);                    
                        if (ErrorObj != null)
                        {
                            return ErrorObj;
                        }   

                        ErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORROLENAME", OMFieldDataType.VarChar, OMOperator.Equal, AccessorRoleName, OMConjunction.And);
                        if (ErrorObj != null)
                        {
                            return ErrorObj;
                        }
                        ErrorObj = OMDataManager.DataProvider.ReadRecord("AccessorRole", "ALOM_ACCESSORROLE", null, ref OutputXML);
                        if (ErrorObj != null)
                        {
                            LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, string.Concat("AccessorRole ", AccessorRoleName, " not found."), OMErrorObjectType.AccessorRole, TAGNAME, ErrorObj.ErrorType, ErrorObj.ExceptionObject, ErrorObj.ErrorXML);
                            return LocalErrorObj;
                        }

                        // Process the records.
                        if (OutputXML == null || OutputXML=="")
                        {
                            LocalErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, string.Concat("AccessorRole ", AccessorRoleName, " not found."), OMErrorObjectType.AccessorRole, TAGNAME);
                            return LocalErrorObj;
                        }
                        else 
                        {
                            LocalXmlDocument =  new XmlDocument();
                            LocalXmlDocument.LoadXml(OutputXML);

                            // Processing the output xml
                            LocalXmlNode = LocalXmlDocument.SelectSingleNode("ACCESSORROLE/ACCESSORROLEID");
                            if (LocalXmlNode != null)
                            {
                                lAccessorRoleID = Convert.ToUInt64(LocalXmlNode.InnerText);
                                LocalXmlNode = null;
                                LocalXmlDocument = null;

                                // Add the condition to Read all the acess rule clauses for a given object type id and access role id.
                                ARClauseObj = new AccessRuleClause(OMDataManager);
                                ErrorObj = ARClauseObj.ReadAllClausesByRole(lAccessorRoleID, ref OutputXML);
                                if (ErrorObj != null)
                                {
                                    return ErrorObj;
                                }   

                                // Process the records.
                                if (OutputXML == null || OutputXML=="")
                                {
                                    LocalErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, string.Concat("AccessorRole ", AccessorRoleName, " not found."), OMErrorObjectType.AccessorRole, TAGNAME);
                                    return LocalErrorObj;
                                }
                                else
                                {
                                    LocalXmlDocument =  new XmlDocument();
                                    LocalXmlDocument.LoadXml(OutputXML);

                                    // Processing the output xml.
                                    LocalXmlNodeList = LocalXmlDocument.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSE/ACCESSRULECLAUSEID");
                                    foreach (XmlNode LocalXmlNode1Loopvariable in LocalXmlNodeList)
                                    {
                                        LocalXmlNode1 = LocalXmlNode1Loopvariable;
                                        // EntityTypeID here collects clause IDs as a comma list.
                                        // For example, clause nodes 4 and 9 give "4,9," and, after
                                        // the trim below, "4,9".
                                        EntityTypeID += LocalXmlNode1.InnerText + ",";
                                    }

                                    // Trim the last character.
                                    cInClauseIds = new char[1];
                                    cInClauseIds[0] = Convert.ToChar(",");
                                    EntityTypeID =  EntityTypeID.TrimEnd(cInClauseIds);

                                    // Call the Authorization class.
                                    AuthObj = new Authorization(OMDataManager);
                                    // return the Xmldoument of all the object type ids.
                                    ErrorObj = AuthObj.ReadAllObjectsByClauses(EntityTypeID, ref ReturnOutputXML);
                                    if (ErrorObj != null)
                                    {
                                        return ErrorObj;
                                    }
                                    else if (OutputXML == null || OutputXML=="")
                                    {
                                        LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Entity Not found.", OMErrorObjectType.AccessorRole, "Entity");
                                        return LocalErrorObj;
                                    }
                                }
                            }
                            else
                            {
                                if(OutputXML=="" || OutputXML==null)
                                {
                                    LocalErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, string.Concat("AccessorRole ", AccessorRoleName, " not found."), OMErrorObjectType.AccessorRole, TAGNAME);
								    return LocalErrorObj;
							    }
                            }
                        }                    
                    }
                    else
                    {
                        if(OutputXML=="" || OutputXML==null)
                        {
                            LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, string.Concat("Entity Type ", EntityTypeName, " not found."), OMErrorObjectType.AccessorRole, "EntityType");
						    return LocalErrorObj;
					    }
                    }
                }
           

                if(isLocal&&!InternalCall)
                {
                    OMCommonObj=new Welbeza.ObjectManager.OMCommon.OMCommon(this.OMDataManager);
                    OMCommonObj.InternalCall=true;
                    TableCollection=new StringCollection();
                    TableCollection.Add("ALOM_ACCESSORROLE");
                    RelationCollection=new StringCollection();
                    OMCommonObj.GenerateOutputXML(TableCollection,"",OutputXML,ref OpXml);			
                    OutputXML="";
                    OutputXML=OpXml;
                }

               if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: ReadObjectsForAccessorRole Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("{0}{1}{2}{3}", "Exception in AccessorRole: ReadObjectsForAccessorRole Function Input Parameters AccessorRoleName: ",AccessorRoleName , " EntityTypeName: ",EntityTypeName);
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,LocalErrorObj);
                return LocalErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (isLocal)
                {
                   OMDataManager.DataProvider.Close();                                                             
                }
            }
            //End of procedure
        }
        #endregion	
        #region "ReadObjectsForAccessorRole"
        /// <summary>
        /// This method reads a <c>AccessorRole</c> and gets all the <c>Objects found for an Accessor Role</c>.
        /// </summary>
        /// <param name="AccessorRoleNameArrList">Uses the accessor role names.</param>
        /// <param name="EntityTypeName">Uses the entity type name to read the accessor role.</param>
        /// <param name="ReturnOutputXML">Contains the output xml holding the accessor role information similar to the input xml in create method.</param>
        /// <returns>OMError</returns>
        public OMError ReadObjectsForAccessorRole(ArrayList AccessorRoleNameArrList, string EntityTypeName, ref string ReturnOutputXML)
        {
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError ErrorObj;

            // Access Rule Clause Object
            AccessRuleClause ARClauseObj;

            // Authorization Object.
            Authorization AuthObj;

            // XmlDocument Object for extracting data from the output.
            XmlDocument LocalXmlDocument;

            // Generic error object
            OMError LocalErrorObj;

            // XmlNode Object.
            XmlNode LocalXmlNode;

            // XmlNode Object.
            XmlNode LocalXmlNode1;

            // XmlNode Object.
            XmlNodeList LocalXmlNodeList;

            // Local variable to hold output from the Select Query.
            string OutputXML = null;

            // Char array where the elements are of type character.
            char [] cArr;

            // Local variable for EntityTypeID.
            string EntityTypeID="";

            string sRoleName;

            // Local variable to hold the Role ID.
            ulong lAccessorRoleID=0;

            // Local variable to hold the ObjectType ID.
            ulong lEntityTypeID=0;

            // Char array to hold the in Clause Ids.
            char [] cInClauseIds;

            // Local variable for the Field List xml.
            string FieldListXML;

            // Local variable for the Array list passed in Field List
            string [] FieldList;            

            //Collection Object Variable
            StringCollection TableCollection;

            //String Variable Holding the Resultant Xml after Op Xml Generation
            string OpXml = null;
                                    
            //Collection Object Variable
            StringCollection RelationCollection; 

            //OMCommon Business Object Variable
            OMCommon.OMCommon OMCommonObj;

            // StringBuilder for Error Messages
            StringBuilder lstrbldMessage=null;

            // Local variable to check if Exception Occured
            bool isLocal = false;

            bool blnIsException=false;

            // Begin Procedure

            // Add trace logs, if debug is enabled.
            try
            {
                //Create a new DataManager Object if null is passed.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    isLocal = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: ReadObjectsForAccessorRole Function Input Parameters AccessorRoleNameArrList: ", AccessorRoleNameArrList.ToString());
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                cArr = new char[1];
                cArr[0] = Convert.ToChar(",");
                EntityTypeName = EntityTypeName.Trim();

                // Create the Array List to pass to create FieldListXML.
                FieldList = new string[1];
                FieldList[0] = "ENTITYTYPEID";
                FieldListXML = createFieldListXML(FieldList);

                // Add the condition to read the instance for the given Object Type Key.
                ErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.VarChar, OMOperator.Equal, EntityTypeName, OMConjunction.And);
                if (ErrorObj != null)
                {
                    return ErrorObj;
                }

                // Call the Read Query.            
                ErrorObj = OMDataManager.DataProvider.ReadRecord("EntityType", "ALOM_ENTITYTYPE", FieldListXML, ref OutputXML);

                // If the query passes an Error Object then return the Error object.
                if (ErrorObj != null)
                {
                    LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, string.Concat("Entity Type ", EntityTypeName, " not found."), OMErrorObjectType.AccessorRole, "EntityType", ErrorObj.ErrorType, ErrorObj.ExceptionObject, ErrorObj.ErrorXML);
                    return LocalErrorObj;
                }

                // Process the records.
                if (OutputXML == null || OutputXML=="")
                {
                    LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, string.Concat("Entity Type ", EntityTypeName, " not found."), OMErrorObjectType.AccessorRole, "EntityType");
                    return LocalErrorObj;
                }
                else
                {
                    // Create a xmldocument to load the input.
                    LocalXmlDocument =  new XmlDocument();
                    LocalXmlDocument.LoadXml(OutputXML);

                    // Processing the output xml.
                    LocalXmlNode = LocalXmlDocument.SelectSingleNode("ENTITYTYPE/ENTITYTYPEID");
                    OutputXML = "";
                    if (LocalXmlNode != null)
                    {
                        lEntityTypeID = Convert.ToUInt64(LocalXmlNode.InnerText);
                        LocalXmlNode = null;
                        LocalXmlDocument = null;

                        sRoleName = "";
                        foreach(string strLoopVar in AccessorRoleNameArrList) 
                        {
                            // Each name is wrapped in single quotes, with any quote inside it
                            // doubled. For example, "Ops" and "Lead's" give "'Ops','Lead''s',". A
                            // null entry adds nothing between its quotes.
                            sRoleName = sRoleName + "\'" + (strLoopVar == null ? null : strLoopVar.Replace("'", "''")) + "\'" + ",";
                        }
                        // Continuing the example, the trim and wrap give "( 'Ops','Lead''s' )",
                        // which is the IN value for ACCESSORROLENAME below.
                        sRoleName = "( "+ sRoleName.TrimEnd(cArr) + " )";

                        // Add the condition to Read all the acess rule clauses for a given object type id and access role id.
                        ErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, lEntityTypeID.ToString(), OMConjunction.None);                    
                        if (ErrorObj != null)
                        {
                            return ErrorObj;
                        }   

                        ErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORROLENAME", OMFieldDataType.VarChar, OMOperator.In, sRoleName, OMConjunction.And);
                        if (ErrorObj != null)
                        {
                            return ErrorObj;
                        }
                        ErrorObj = OMDataManager.DataProvider.ReadRecord("AccessorRole", "ALOM_ACCESSORROLE", null, ref OutputXML);
                        if (ErrorObj != null)
                        {
                            LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "AccessorRole  not found.", OMErrorObjectType.AccessorRole, TAGNAME, ErrorObj.ErrorType, ErrorObj.ExceptionObject, ErrorObj.ErrorXML);
                            return LocalErrorObj;
                        }

                        // Process the records.
                        if (OutputXML == null || OutputXML=="")
                        {
                            LocalErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, "AccessorRole not found.", OMErrorObjectType.AccessorRole, TAGNAME);
                            return LocalErrorObj;
                        }
                        else 
                        {
                            LocalXmlDocument =  new XmlDocument();
                            LocalXmlDocument.LoadXml(OutputXML);

                            // Processing the output xml
                            LocalXmlNode = LocalXmlDocument.SelectSingleNode("ACCESSORROLECOLLECTION/ACCESSORROLE/ACCESSORROLEID");
                            // SelectSingleNode takes the first ACCESSORROLE in the collection, so
                            // only that role's clauses are read, even when several names matched.
                            if (LocalXmlNode != null)
                            {
                                lAccessorRoleID = Convert.ToUInt64(LocalXmlNode.InnerText);
                                LocalXmlNode = null;
                                LocalXmlDocument = null;

                                // Add the condition to Read all the acess rule clauses for a given object type id and access role id.
                                ARClauseObj = new AccessRuleClause(OMDataManager);
                                ErrorObj = ARClauseObj.ReadAllClausesByRole(lAccessorRoleID, ref OutputXML);
                                if (ErrorObj != null)
                                {
                                    return ErrorObj;
                                }   

                                // Process the records.
                                if (OutputXML == null || OutputXML=="")
                                {
                                    LocalErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, "AccessorRole not found.", OMErrorObjectType.AccessorRole, TAGNAME);
                                    return LocalErrorObj;
                                }
                                else
                                {
                                    LocalXmlDocument =  new XmlDocument();
                                    LocalXmlDocument.LoadXml(OutputXML);

                                    // Processing the output xml.
                                    LocalXmlNodeList = LocalXmlDocument.SelectNodes("ACCESSRULECLAUSECOLLECTION/ACCESSRULECLAUSE/ACCESSRULECLAUSEID");
                                    foreach (XmlNode LocalXmlNode1Loopvariable in LocalXmlNodeList)
                                    {
                                        LocalXmlNode1 = LocalXmlNode1Loopvariable;
                                        // As in the single-name overload, clause IDs are collected
                                        // here, for example "4,9" after the trim below.
                                        EntityTypeID += LocalXmlNode1.InnerText + ",";
                                    }

                                    // Trim the last character.
                                    cInClauseIds = new char[1];
                                    cInClauseIds[0] = Convert.ToChar(",");
                                    EntityTypeID =  EntityTypeID.TrimEnd(cInClauseIds);

                                    // Call the Authorization class.
                                    AuthObj = new Authorization(OMDataManager);
                                    // return the Xmldoument of all the object type ids.
                                    ErrorObj = AuthObj.ReadAllObjectsByClauses(EntityTypeID, ref ReturnOutputXML);
                                    if (ErrorObj != null)
                                    {
                                        return ErrorObj;
                                    }
                                    else if (OutputXML == null || OutputXML=="")
                                    {
                                        LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Entity Not found.", OMErrorObjectType.AccessorRole, "Entity");
                                        return LocalErrorObj;
                                    }
                                }
                            }
                            else
                            {
                                if(OutputXML=="" || OutputXML==null)
                                {
                                    LocalErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, "AccessorRole  not found.", OMErrorObjectType.AccessorRole, TAGNAME);
								    return LocalErrorObj;
							    }
                            }
                        }                    
                    }
                    else
                    {
                        if(OutputXML=="" || OutputXML==null)
                        {
                            LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, string.Concat("Entity Type ", EntityTypeName, " not found."), OMErrorObjectType.AccessorRole, "EntityType");
						    return LocalErrorObj;
					    }
                    }
                }
           

                if(isLocal&&!InternalCall)
                {
                    OMCommonObj=new Welbeza.ObjectManager.OMCommon.OMCommon(this.OMDataManager);
                    OMCommonObj.InternalCall=true;
                    TableCollection=new StringCollection();
                    TableCollection.Add("ALOM_ACCESSORROLE");
                    RelationCollection=new StringCollection();
                    OMCommonObj.GenerateOutputXML(TableCollection,"",OutputXML,ref OpXml);			
                    OutputXML="";
                    OutputXML=OpXml;
                    OMDataManager.DataProvider.Close();
                }

               if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: ReadObjectsForAccessorRole Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception e)
            {
                blnIsException = true;
                if (lstrbldMessage != null)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);  
                }
                else
                {
                    lstrbldMessage = new StringBuilder();
                }              
                
                lstrbldMessage.AppendFormat("{0}{1}", "Exception in AccessorRole: ReadObjectsForAccessorRole Function Input Parameters AccessorRoleNameArrList: ", AccessorRoleNameArrList.ToString());
                // If the Query throws an exception then create an Error object and then return it to the calling object.
                LocalErrorObj = new OMError(OMErrorCodes.ReadAccessorRoleFailed, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME, OMErrorType.InternalException, e, lstrbldMessage.ToString());

                // Log the error.
                ExceptionTracing.LogError(TenantName,LocalErrorObj);
                return LocalErrorObj;
            }
            finally
            {
                //Close the database connection only when Input is null
                if (isLocal)
                {
                   OMDataManager.DataProvider.Close();                                                             
                }
            }
            //End of procedure
        }
        #endregion	
        #endregion
        #region "Private Methods"                
        #region "createFieldListXML"
        /// <summary>
        /// This method accepts a parameter and modifies the Field List xml.
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        private string createFieldListXML(string[] FieldName)
        {
            // Builds the field list passed to ReadRecord. For example, { "ENTITYTYPEID" } gives
            // <FIELDCOLLECTION><FIELD><FIELDNAME>ENTITYTYPEID</FIELDNAME></FIELD></FIELDCOLLECTION>.
            // Exceptions are rethrown to the caller's catch.
            const string TAGNAME = "AccessorRole";

            // Helps to create Xml Document.
            XmlDocument LocalXmlDocument;

            // An Element.
            XmlElement LocalElement;

            // An Element
            XmlElement LocalElementName;

            // An Element.
            XmlElement LocalElementList;

            // Local variable to be returned to Calling Object.
            string ReturnFieldListXML;

            // Local Xml Document Object Variable to hold Exception Message
            StringBuilder lstrbldMessage=null;

            // Begin Procedure.

            try
            {
                lstrbldMessage=new StringBuilder();
                lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: createFieldListXML Function Input Parameters FieldName: ", FieldName);
                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                // Create a XmlDocument to Hold the InputXML.
                LocalXmlDocument = new XmlDocument();

                // Add the Root node by the name Roots.
                LocalElement = LocalXmlDocument.CreateElement("FIELDCOLLECTION");

                // Add the IDs to the FieldListXML.
                foreach (string strLoopVariable in FieldName)
                {
                    LocalElementList = LocalXmlDocument.CreateElement("FIELD");
                    LocalElementName = LocalXmlDocument.CreateElement("FIELDNAME");
                    LocalElementName.InnerText = strLoopVariable;
                    LocalElementList.AppendChild(LocalElementName);
                    LocalElement.AppendChild(LocalElementList);
                }
                LocalXmlDocument.AppendChild(LocalElement);

                // Store the FieldListXML to the returnfield list xml variable.
                ReturnFieldListXML = LocalXmlDocument.OuterXml;
                lstrbldMessage.Remove(0,lstrbldMessage.Length);
                lstrbldMessage.AppendFormat("End of AccessorRole: createFieldListXML Function.");
                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                // Return the Modified Field List xml.
                return ReturnFieldListXML;
            }

            // Proper exception handling is not done in this class method since calling method will take care of the exception.
            // This routes the exception back to the calling method.
            catch (Exception ex)
            {
                // Throw the Exception.
                throw ex;
            }
        }
        #endregion	
        #region "processOutputXML"
        /// <summary>
        /// This method processes the xml and modifies the xml.
        /// </summary>
        /// <param name="OutputXML">IN/OUT parameter.</param>
        /// <returns>OMError</returns>
        private OMError processOutputXML(ref string OutputXML)
        {
            // Makes sure the output has an ACCESSORROLECOLLECTION root. A lone ACCESSORROLE root
            // is moved under a new collection element. Output that already has the collection root
            // is left unchanged, and output with neither root returns AccessorRoleNotFound.
            const string TAGNAME = "AccessorRole";

            // Xml Document Object.
            XmlDocument LocalXmlDocument;

            // Xml Node Objects.
            XmlNode ROOTXMLNODE;
            XmlNode LocalXmlNode;

            // Error Object.
            OMError LocalErrorObj;

            // Local Xml Document Object Variable to hold Exception Message
            StringBuilder lstrbldMessage=null;

            // Begin Procedure.

            try
            {
				lstrbldMessage=new StringBuilder();
                lstrbldMessage.AppendFormat("Inside AccessorRole: processOutputXML Function");
                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(),TAGNAME,TenantName,DateTime.Now);
                }
			
                // Create a xmldocument to load the input.
                LocalXmlDocument = new XmlDocument();
                LocalXmlDocument.LoadXml(OutputXML);

                // Processing the output xml.
                if(LocalXmlDocument.SelectNodes("ACCESSORROLECOLLECTION").Count<=0)
                {
                    ROOTXMLNODE = LocalXmlDocument.CreateElement("ACCESSORROLECOLLECTION");
                    LocalXmlNode = LocalXmlDocument.SelectSingleNode("ACCESSORROLE");
                    if (LocalXmlNode !=  null)
                    {
                        LocalXmlNode = LocalXmlDocument.RemoveChild(LocalXmlNode);

                        // Append the node to the Parent Node.
                        ROOTXMLNODE.AppendChild(LocalXmlNode);

                        // Append the Roots node to the output xml doc.
                        LocalXmlDocument.AppendChild(ROOTXMLNODE);
                        // For example, <ACCESSORROLE>…</ACCESSORROLE> becomes
                        // <ACCESSORROLECOLLECTION><ACCESSORROLE>…</ACCESSORROLE></ACCESSORROLECOLLECTION>.
                        OutputXML = LocalXmlDocument.OuterXml;
                    }
                    else
                    {
                        LocalErrorObj = new OMError(OMErrorCodes.AccessorRoleNotFound, "Accessor Role Not Found", OMErrorObjectType.AccessorRole, TAGNAME);
                        return LocalErrorObj;
                    }
                    LocalXmlNode = null;
                    ROOTXMLNODE = null;
                }
                LocalXmlDocument=null;
                lstrbldMessage.Remove(0,lstrbldMessage.Length);               
                lstrbldMessage.AppendFormat("End of AccessorRole: processOutputXML Function.");
                if(OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(),TAGNAME,TenantName,DateTime.Now);
                }
            }

            // Proper exception handling is not done in this class method since calling method will take care of the exception.
            // This routes the exception back to the calling method.
            catch (Exception ex)
            {
                // Throw the Exception.
                throw ex;
            }
            return null;
        }
        #endregion	
        #region "isEntityTypeExists"
        /// <summary>
        /// This method to check if Entity Type  exists in the database.
        /// </summary>
        /// <param name="EntityTypeID"></param>
        /// <returns>True if record exists othewise false.</returns>
        private bool isEntityTypeExists(ulong EntityTypeID)
        {
            // Any error from AddClause or DoesRecordExist returns false, so a failed lookup is
            // reported by callers as "Entity Type Not Found". Only an exception is passed on to
            // the caller.
            OMError ErrorObj;
            bool RecordExists = false;
            try
            {

                // This clause has to be added directly before DoesRecordExist, which is the query
                // it filters.
                ErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.And);
                if (ErrorObj != null)
                {
                    return false;
                }
                ErrorObj = OMDataManager.DataProvider.DoesRecordExist("ALOM_ENTITYTYPE", ref RecordExists);
                if (ErrorObj != null)
                {
                    return false;
                }
                else
                {
                    return RecordExists;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        #region "isRelationshipTypeExists"
        /// <summary>
        /// This method to check if the given Relationship Type ID already exists in the database.
        /// </summary>
        /// <param name="RelationshipTypeID"></param>
        /// <returns>True if record exists othewise false.</returns>
        private bool isRelationshipTypeExists(ulong RelationshipTypeID)
        {
            // Same rule as isEntityTypeExists: a failed lookup reads as "Relationship Type Not
            // Found" in the callers.
            OMError ErrorObj;
            bool RecordExists = false;
            try
            {

                ErrorObj = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, RelationshipTypeID.ToString(), OMConjunction.And);
                if (ErrorObj != null)
                {
                    return false;
                }
                ErrorObj = OMDataManager.DataProvider.DoesRecordExist("ALOM_RELATIONSHIPTYPES", ref RecordExists);
                if (ErrorObj != null)
                {
                    return false;
                }
                else
                {
                    return RecordExists;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        #region "DeleteAssociatedRecords"
        /// <summary>
        /// This method deletes all the associated records for a accessor role
        /// </summary>
        /// <param name="RoleIDList">Contains all the role ids of an accessor role.</param>
        /// <returns>OMError</returns>
        private OMError DeleteAssociatedRecords(ArrayList RoleIDList)
        {
            // Precondition: RoleIDList is non-empty, and both callers check Count > 0 before
            // calling. With an empty list, RoleIDs stays null, no IN list is built, and the
            // ACCESSORROLEID clause receives null. Errors from the helpers below come back as
            // OMError; exceptions are rethrown for the caller's catch.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError LocalErrorObj;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            // Local Query
            string LocalQuery = null;

            // Local variable value
            string LQuery;

            // Delete RecordReturns
            ArrayList ClauseValues;

            // Delete RecordReturns
            ArrayList AuthValues;

            // stringbuilder for signle query
            StringBuilder lstrbldQuery;
            
            // Local Uses
            string Values;

            string LocalClauseIDs;

            // Local Uses
            string LocalAuthIDs;

            string queryStr;

            string ClauseIDs=null;
            string RoleIDs=null;
            string AuthIDs=null;
            // Local Uses
            char [] cStr;

                        
            try
            {
                
                lstrbldQuery = new StringBuilder();
               
                // Make a sting of the all the role ids.
                for (int i = 0; i < RoleIDList.Count; i++)
                {
                    Values = RoleIDList[i].ToString();
                    RoleIDs = RoleIDs + Values + ",";
                }
                LQuery = RoleIDs;
                cStr = new char[1];
                cStr[0] = Convert.ToChar(",");
                if (LQuery != null)
                {
                    LQuery =  LQuery.TrimEnd(cStr);
                    // Worked example: role IDs 3, 8 and 11 build "3,8,11,", which is trimmed and
                    // wrapped as " ( 3,8,11 )". That text is the IN list for the role delete, the
                    // clause select and the clause delete.
                    LQuery = " ( " + LQuery + " )";
                }
                // Add the accessorType clause to filter out accessroles                                           
                LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORROLEID", OMFieldDataType.UnsignedLongInt, OMOperator.In, LQuery, OMConjunction.And);
				if ((LocalErrorObj != null))
                {
                    return LocalErrorObj; //Don't wrap this error it is being unwrapped and handled specifically.
                }

                // Generate the query.
                LocalErrorObj = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_ACCESSORROLE", ref LocalQuery);

                // If the query returns an error then return the error object to the calling function.
                if ((LocalErrorObj != null))
                {
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Accessor Role Deletion Failed", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }
                lstrbldQuery.AppendFormat("{0}", LocalQuery);

                // Create an Arraylist to hold all the clause IDs of the accessor roles
                ClauseValues = new ArrayList();
                
                //SQL for fetching AccessRuleClauseID's
                queryStr = "SELECT ACCESSRULECLAUSEID FROM ALOM_ACCESSRULECLAUSES WHERE ACCESSORID IN " + LQuery + " AND ACCESSORTYPE <> 'EVERYONE'";
                
                // Fetch all the AccessRuleClause ID's found for a accessorRoleID
                LocalErrorObj = OMDataManager.DataProvider.ExecuteQuery(queryStr, ref ClauseValues);
               
                // If the Query returns an Error Object then pass the Error Object to the main class with appropriate values.
                if ((LocalErrorObj != null))
                {
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Authorization Records not Found", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }
                // The clause select and the clause delete both use ACCESSORID in the role list and
                // ACCESSORTYPE not 'EVERYONE', so exactly the selected clauses are removed.
                // Everyone clauses are kept for every role in the list.
                if (ClauseValues.Count > 0)
                {
                    for (int i = 0; i < ClauseValues.Count; i++)
                    {
                        Values = ClauseValues[i].ToString();
                        ClauseIDs = ClauseIDs + Values + ",";
                    }

                    LocalClauseIDs = ClauseIDs;
                    cStr = new char[1];
                    cStr[0] = Convert.ToChar(",");
                    if (LocalClauseIDs != null)
                    {
                        LocalClauseIDs = LocalClauseIDs.TrimEnd(cStr);
                        LocalClauseIDs = " ( " + LocalClauseIDs + " )";
                    }
                                           
                    // Add the accessorType clause to filter out accessroles                                           
                    LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORID", OMFieldDataType.UnsignedLongInt, OMOperator.In, LQuery, OMConjunction.None);
					if ((LocalErrorObj != null))
					{
						return LocalErrorObj; //Don't wrap this error it is being unwrapped and handled specifically.
					}

                    //Add the accessorType clause to filter out accessroles                                           
                    LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORTYPE", OMFieldDataType.VarChar, OMOperator.NotEqual, "EVERYONE", OMConjunction.And);
					if ((LocalErrorObj != null))
					{
						return LocalErrorObj; //Don't wrap this error it is being unwrapped and handled specifically.
					}

                    // Generate the query.
                    LocalErrorObj = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_ACCESSRULECLAUSES", ref LocalQuery);

                    // If the query returns an error then return the error object to the calling function.
                    if ((LocalErrorObj != null))
                    {
                        OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Clause Deletion Failed", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                        return OutputErrorObj;
                    }
                    lstrbldQuery.AppendFormat(";{0}", LocalQuery);

                    // Create an Arraylist to hold all the Role IDs of the accessor role
                    AuthValues = new ArrayList();

                    //SQL for fetching AccessRuleClauseID's
                    queryStr = "Select AuthorizationID from ALOM_AUTHORIZATION where ACCESSRULECLAUSEID in " + LocalClauseIDs;
                
                    // Fetch all the AccessRuleClause ID's found for a accessorRoleID
                    LocalErrorObj = OMDataManager.DataProvider.ExecuteQuery(queryStr, ref AuthValues);

                    // If the Query returns an Error Object then pass the Error Object to the main class with appropriate values.
                    if ((LocalErrorObj != null))
                    {
                        OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Authorization Records not Found", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                        return OutputErrorObj;
                    }
                
                    // Authorization IDs only decide whether an ALOM_AUTHORIZATION delete is
                    // appended. The delete itself is filtered by ACCESSRULECLAUSEID in the clause
                    // list.
                    if (AuthValues.Count > 0)
                    {
                        for (int i = 0; i < AuthValues.Count; i++)
                        {
                            Values = AuthValues[i].ToString();
                            AuthIDs = AuthIDs + Values + ",";
                        }

                        LocalAuthIDs = AuthIDs;
                        cStr = new char[1];
                        cStr[0] = Convert.ToChar(",");
                        if (LocalAuthIDs != null)
                        {
                            LocalAuthIDs = LocalAuthIDs.TrimEnd(cStr);
                            LocalAuthIDs = " ( " + LocalAuthIDs + " )";
                    
                            // Add a condition to check for the Accessor Role Id in the Clauses being deleted.
	                        LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSRULECLAUSEID", OMFieldDataType.UnsignedLongInt, OMOperator.In, LocalClauseIDs, OMConjunction.And);
		                    if ((LocalErrorObj != null))
		                    {
			                        return LocalErrorObj; //Don't wrap this error it is being unwrapped and handled specifically.
		                    }

                            // Prepare deletion query.
                            LocalErrorObj = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_AUTHORIZATION", ref LocalQuery);

                            if ((LocalErrorObj != null))
                            {
                                OutputErrorObj = new OMError(OMErrorCodes.DeleteAssociatedRecordsFailed, "Authorization Deletion Failed", OMErrorObjectType.AccessorRoleOp, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                                return OutputErrorObj;
                            }
                            lstrbldQuery.AppendFormat(";{0}", LocalQuery);
                        }
                    }
                }

                // Execute the query.
                // Supports transactions
                System.Threading.Monitor.Enter(Lock);
                try
                {
                    // The role, clause and authorization deletes for every role in the list run as
                    // one ';'-joined string under the shared lock. The selects above read the rows
                    // before any of them is removed.
                    LocalErrorObj = OMDataManager.DataProvider.Execute(lstrbldQuery.ToString());
                }
                finally
                {
                    System.Threading.Monitor.Exit(Lock);
                }
				if (LocalErrorObj != null)
				{
                    OutputErrorObj = new OMError(OMErrorCodes.DeleteAccessorRoleFailed, "Accessor Role Deletion Failed", OMErrorObjectType.EntityFacetRep, TAGNAME, OMErrorType.InternalException, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }
// Return an OMError object for success scenario.
                return null;
            }

            // Proper exception handling is not done in this class method since calling method will take care of the exception.
            // This routes the exception back to the calling method.
            catch (Exception ex)
            {
                // Throw the Exception.
                throw ex;
            }           
        }
        #endregion	
        #region "UpdateRoleforObjectID"
        /// <summary>
        /// This method Revokes the authorization on an Instance.
        /// </summary>
        /// <param name="ObjectIDList">Objects Ids to revoke the access from.</param>
        /// <returns>OMError</returns>
        private OMError UpdateRoleforObjectID(ArrayList ObjectIDList)
        {
            // Revokes authorizations object by object and stops at the first failure, returning
            // AccessorRoleUpdateFailed. Revokes already done are left to the caller's rollback.
            // The call passes only the object ID, so what is removed on each object is decided
            // inside Authorization.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError LocalErrorObj;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            // StringBuilder for Error Messages
            StringBuilder lstrbldMessage=null;
            
            // local variable to hold object id.
            ulong ObjectID=0;

            Authorization objAuth;
            try
            {
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: UpdateRoleforObjectID Function Input Parameters ObjectIDList: ", ObjectIDList.ToString());
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                objAuth=new Authorization(OMDataManager);
                objAuth.InternalCall=true;
                for (int i = 0; i < ObjectIDList.Count; i++)
                {
                    // Assign values from the array list to Object ID.
                    ObjectID = Convert.ToUInt64(ObjectIDList[i].ToString());                    

                    LocalErrorObj = objAuth.RevokeAuthorizationOnInstance(ObjectID);
                    if (LocalErrorObj != null)
                    {
                        OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Authorization Deletion failed", OMErrorObjectType.AccessorRole, "Authorization", LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, null);
                        return OutputErrorObj;
                    }
                }
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0,lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: UpdateRoleforObjectID Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }

            // Proper exception handling is not done in this class method since calling method will take care of the exception.
            // This routes the exception back to the calling method.
            catch (Exception ex)
            {
                // Throw the Exception.
                throw ex;
            }
        }
        #endregion	
        #region "AddNewAuthorizationRecords"
        /// <summary>
        /// This method adds new records for the given object id in the authorizations table.
        /// </summary>
        /// <param name="ObjectIDList"></param>
        /// <returns>OMError</returns>
        private OMError AddNewAuthorizationRecords(ulong RoleID, ulong InputObjectTypeID, string RelationshipName, ArrayList ObjectIDList)
        {
            // Reads this role's clauses for InputObjectTypeID from ALOM_ACCESSRULECLAUSES and
            // grants each of them on each object in ObjectIDList. The two AddClause calls must
            // come directly before ReadAllRecord, because that read is the one they filter.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError LocalErrorObj;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            string ClauseOutputXML = null;

            XmlDocument LOutputXml;
            XmlNodeList LocalXmlNodeList;
            XmlNode LocalXmlNode;

            // StringBuilder for Entity Type Values
            StringBuilder lstrbldValues;

            // StringBuilder for Error Messages
            StringBuilder lstrbldMessage=null;

            Authorization objAuth;
            try
            {
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldValues = new StringBuilder();
                    lstrbldValues.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}", "RoleID: ", RoleID.ToString()," ObjectTypeID: ", InputObjectTypeID.ToString(), " RelationshipName: ", RelationshipName," ObjectIDList: ", ObjectIDList.ToString());
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: AddNewAuthorizationRecords Function Input Parameters: ", lstrbldValues.ToString());
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }                

                // Add the condition to Read the Group.
                LocalErrorObj = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, InputObjectTypeID.ToString(), OMConjunction.None);
                if (LocalErrorObj != null)
                {
                    return LocalErrorObj;
                }
                LocalErrorObj = OMDataManager.DataProvider.AddClause("ACCESSORID", OMFieldDataType.UnsignedLongInt, OMOperator.Equal, RoleID.ToString(), OMConjunction.And);
                if (LocalErrorObj != null)
                {
                    return LocalErrorObj;
                }                
                // Read the data.
                LocalErrorObj = OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses", "ALOM_ACCESSRULECLAUSES", null, ref ClauseOutputXML);

                // If the query passes an Error Object then return the Error object.
                if (LocalErrorObj != null)
                {
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Clause Not Found", OMErrorObjectType.AccessorRole, TAGNAME, LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, null);
                    return OutputErrorObj;
                }

                // No clauses for this entity type and role is an error here, not an empty success.
                // The Update caller only reaches this method when there are objects to grant on.
                if (ClauseOutputXML == "" || ClauseOutputXML == null)
                {
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Clause Not Found", OMErrorObjectType.AccessorRole, "Authorization");
                    return OutputErrorObj;
                }

                LOutputXml = new XmlDocument();
                LOutputXml.LoadXml(ClauseOutputXML);
                LocalXmlNodeList = LOutputXml.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                // Every clause is applied to every object, so 2 clauses and 3 containers make 6
                // ApplyAuthorizationByClause calls. The first failure stops the loops and returns;
                // grants made before it are left to the caller's rollback. If no ACCESSRULECLAUSES
                // nodes match, no grants are made and the method returns success.
                if (LocalXmlNodeList.Count > 0)
                {
                    objAuth = new Authorization(OMDataManager);
                    objAuth.InternalCall = true;
                    foreach(XmlNode LocalXmlNodeLoop in LocalXmlNodeList) 
                    {
                        // Each ACCESSRULECLAUSES node must carry ACCESSRULECLAUSEID and each list
                        // entry must be an unsigned integer. Otherwise InnerText or
                        // Convert.ToUInt64 throws, and the exception is rethrown to Update's
                        // catch.
                        LocalXmlNode = LocalXmlNodeLoop.SelectSingleNode("ACCESSRULECLAUSEID");
                        // Calling for the region "Grant Authorization on an Object for an accessor using an access rule clause" in class libarary Authorization
                        for (int i = 0; i < ObjectIDList.Count; i++) 
                        {                            
                            // Assign values from the array list to Object ID.
                            LocalErrorObj = objAuth.ApplyAuthorizationByClause(Convert.ToUInt64(LocalXmlNode.InnerText), InputObjectTypeID, Convert.ToUInt64(ObjectIDList[i].ToString()));
                            if (LocalErrorObj != null)
                            {
                                OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "Authorization Creation Failed", OMErrorObjectType.AccessorRole, "Authorization", LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                                return OutputErrorObj;
                            }
                        }
                    }
                }                
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: AddNewAuthorizationRecords Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }

                // Return an OMError object for success scenario.
                return null;
            }

            // Proper exception handling is not done in this class method since calling method will take care of the exception.
            // This routes the exception back to the calling method.
            catch (Exception ex)
            {
                // Throw the Exception.
                throw ex;
            }          
        }
        #endregion	
        #region "GetObjectIDList"
        /// <summary>
        /// This method gets the object id list for the given object type id and relationship type id.
        /// </summary>
        /// <param name="InputObjectTypeID"></param>
        /// <param name="RelationshipTypeID"></param>
        /// <param name="ObjectIDList"></param>
        /// <returns>OMError</returns>
        private OMError GetObjectIDList(ulong InputObjectTypeID, string RelationshipTypeID, ref ArrayList ObjectIDList)
        {
            // Returns the CONTAINERID values of the assemblies that
            // Assembly.ReadContainerTypeByRelationshipType returns for the given type and
            // relationship type. These are the objects whose authorizations Update revokes and
            // grants.
            const string TAGNAME = "AccessorRole";

            // Local variable to hold Error object.
            OMError LocalErrorObj;

            // Error object to hold Error returned.
            OMError OutputErrorObj;

            // Local variable to contain the assemble xml
            string AssemblyOutputXML=null;

            // Xml Document
            XmlDocument LOutputXML;

            // Xml Node List
            XmlNodeList LocalXmlNodeList;

            // Xml Node
            XmlNode LocalXmlNode;

            // Create an object of the AssemblyDefinition.
            Welbeza.ObjectManager.EntityFacetManagement.Assembly AssemblyObj;

            // StringBuilder for Error Messages
            StringBuilder lstrbldMessage=null;

            // StringBuilder for Error Messages
            StringBuilder lstrbldValues;
            try
            {
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldValues = new StringBuilder();
                    lstrbldValues.AppendFormat("{0}{1}{2}{3}", "ObjectTypeID: ", InputObjectTypeID.ToString(), " RelationshipTypeID: ", RelationshipTypeID);
                    lstrbldMessage = new StringBuilder();
                    lstrbldMessage.AppendFormat("{0}{1}", "Inside AccessorRole: GetObjectIDList Function Input Parameters: ", lstrbldValues.ToString());
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                AssemblyObj = new Welbeza.ObjectManager.EntityFacetManagement.Assembly(OMDataManager);
                // RelationshipTypeID arrives as the text read from the stored role.
                // Convert.ToUInt64 throws on non-numeric text, and that exception is rethrown to
                // the caller.
                AssemblyObj.InternalCall=true;
                // Call the ReadContainerTypeByRelationshipType method in the Assembly Definition class.
                LocalErrorObj = AssemblyObj.ReadContainerTypeByRelationshipType(InputObjectTypeID, Convert.ToUInt64(RelationshipTypeID), ref AssemblyOutputXML);
                if (LocalErrorObj != null)
                {
                    // The message text "AccessorID Not Found" is what Update compares against to
                    // treat a failed or empty assembly read as "no objects". Both returns here use
                    // it on purpose, and changing it changes Update's behaviour.
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "AccessorID Not Found", OMErrorObjectType.AccessorRole, "Assembly", LocalErrorObj.ErrorType, LocalErrorObj.ExceptionObject, LocalErrorObj.ErrorXML);
                    return OutputErrorObj;
                }
                if (AssemblyOutputXML == "" || AssemblyOutputXML == null)
                {
                    OutputErrorObj = new OMError(OMErrorCodes.AccessorRoleUpdateFailed, "AccessorID Not Found", OMErrorObjectType.AccessorRole, "Assembly");
                    return OutputErrorObj;
                }
                LOutputXML = new XmlDocument();
                LOutputXML.LoadXml(AssemblyOutputXML);

                LocalXmlNodeList = LOutputXML.SelectNodes("ASSEMBLYCOLLECTION/ASSEMBLY");
                if (LocalXmlNodeList.Count > 0)
                {
                    foreach(XmlNode LocalXmlNodeLoop in LocalXmlNodeList) 
                    {
                        LocalXmlNode = LocalXmlNodeLoop.SelectSingleNode("CONTAINERID");
                        // IDs are added as strings and converted back with Convert.ToUInt64 by the
                        // users of the list. The list is appended to, not cleared, so Update
                        // passes a new ArrayList on every call. Each ASSEMBLY node must have
                        // CONTAINERID, or InnerText throws.
                        ObjectIDList.Add(LocalXmlNode.InnerText);
                    }
                }
                if (OMDataManager.TraceEnabled)
                {
                    lstrbldMessage.Remove(0, lstrbldMessage.Length);
                    lstrbldMessage.AppendFormat("End of AccessorRole: GetObjectIDList Function.");
                    ExceptionTracing.TraceLog(lstrbldMessage.ToString(), TAGNAME, TenantName, DateTime.Now);
                }
                return null;
            }

            // Proper exception handling is not done in this class method since calling method will take care of the exception.
            // This routes the exception back to the calling method.
            catch (Exception ex)
            {
                // Throw the Exception.
                throw ex;
            }           
        }
        #endregion	
        #endregion
        #endregion
        /// <summary>
        /// Static, so every AccessorRole instance shares this one lock. Delete and
        /// DeleteAssociatedRecords hold it only while their batched statement string runs. Two such
        /// batches from this class therefore never run Execute at the same moment within one
        /// process. The selects and string building that feed the batch happen outside it.
        /// </summary>
        private static string Lock="";
    }
}
