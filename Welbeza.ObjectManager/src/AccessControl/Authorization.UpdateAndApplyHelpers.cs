/*
 * Updates authorization records from XML, and creates authorization records that grant an object's
 * privileges to accessors: everyone, users and groups found through accessor roles, relationship
 * types and assembly rows. UpdateAuthorization normalizes each AUTHORIZATION element so that
 * privilege name and value agree. It then adds an AUTHORIZATIONID clause to the shared data
 * provider and passes the element to UpdateAuthorizationRecord. On the create side, role handling
 * resolves related instances through assembly rows and hands their accessors to
 * AppyAuthorizationForAccessorID, which expands group accessors member by member through the
 * recursive ApplyAuthForGroup. Record keys come from UniqueID.Read, and GetGroupIDList separately
 * reads the groups holding a user and passes them to GroupHierarchy.ReadAncestorHierarchy. The two
 * public methods catch and log exceptions and return OMError values, while the private helpers
 * rethrow theirs to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using Welbeza.ObjectManager;
using Welbeza.DataAccessLayer;
using Welbeza.Diagnostic;

namespace Welbeza.ObjectManager.AccessControl
{
    /// <summary>
    /// This Class defines the Authorization Class and its corrasponding methods.
    /// </summary>
    internal partial class Authorization : ObjectManagerBase
    {
        /// <summary>
        /// This Functions Updates Authorization Instance in Authorization Table.
        /// </summary>
        /// <param name="InputXML"></param>
        /// <returns></returns>
        public OMError UpdateAuthorization(string InputXML)
        {
            bool blnIsTransactionSuccess = false;
            bool blnIsTransactionStarted = false;

            XmlDocument objInputXML = null;
            XmlNodeList objInputListAUTHORIZATION = null;
            XmlNode objInputNodeAUTHORIZATIONID = null;
            XmlNode objInputNodeOBJECTID = null;
            XmlNode objInputNodeOBJECTTYPE = null;
            XmlNode objInputNodeACCESSORID = null;
            XmlNode objInputNodeACCESSRULECLAUSEID = null;
            XmlNode objInputNodeACCESSORTYPE = null;
            XmlNode objInputNodePARENTACCESSORID = null;
            XmlNode objInputNodePRIVILEGENAME = null;
            XmlNode objInputNodePRIVILEGEVALUE = null;

            string strAuthorizationID = null;
            string strObjectID = null;
            string strObjectType = null;
            string strAccessorID = null;
            string strClauseID = null;
            string strAccessorType = null;  
            string strParentAcessorID = null;
            string strPrivilege = "";
            string strPrivilegeValue = "";            
            int intPrivilegeValue = 0;

            OMError objError_WHILE = null;
            OMError objOMError = null;
            
            StringBuilder objStringBuilder = null;

            try
            {
                // Creating the Input XML Document
                objInputXML = new XmlDocument();
                // LoadXml throws XmlException on malformed input, and the catch block below turns
                // that into a logged AuthorizationUpdationFailed error, so the caller gets a
                // return value rather than an exception.
                objInputXML.LoadXml(InputXML);

                // The //AUTHORIZATION path matches elements at any depth, so the input may be a
                // single AUTHORIZATION root or a wrapper holding many. Each match is normalized
                // and updated on its own, in document order, and when nothing matches the method
                // returns null with nothing updated.
                objInputListAUTHORIZATION = objInputXML.SelectNodes("//AUTHORIZATION");

                // Getting each Authorization data node from the Input XML 
                foreach (XmlNode objInputNodeAUTHORIZATION in objInputListAUTHORIZATION)
                {
                    // Getting all the Attributes of Authorization from the XML and removing the empty ones
                    
                    objInputNodeAUTHORIZATIONID = objInputNodeAUTHORIZATION.SelectSingleNode("AUTHORIZATIONID");
                    // Reset for every element so that a record without AUTHORIZATIONID passes null
                    // to the clause below rather than the previous record's ID.
                    strAuthorizationID = null;
                    if (objInputNodeAUTHORIZATIONID != null)
                    {
                        strAuthorizationID = objInputNodeAUTHORIZATIONID.InnerText;
                    }
                    objInputNodeOBJECTID = objInputNodeAUTHORIZATION.SelectSingleNode("OBJECTID");
                    if (objInputNodeOBJECTID != null)
                    {
                        strObjectID = objInputNodeOBJECTID.InnerText;
                        // Dropping the text-less node means the record XML handed to
                        // UpdateAuthorizationRecord carries only fields that have a value. The
                        // same pattern repeats for the next five fields, while the two privilege
                        // tags are left for the pairing logic further down.
                        if (strObjectID == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodeOBJECTID);
                        }
                    }
                    objInputNodeOBJECTTYPE = objInputNodeAUTHORIZATION.SelectSingleNode("OBJECTTYPE");
                    if (objInputNodeOBJECTTYPE != null)
                    {
                        strObjectType = objInputNodeOBJECTTYPE.InnerText;
                        if (strObjectType == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodeOBJECTTYPE);
                        }
                    }
                    objInputNodeACCESSORID = objInputNodeAUTHORIZATION.SelectSingleNode("ACCESSORID");
                    if (objInputNodeACCESSORID != null)
                    {
                        strAccessorID = objInputNodeACCESSORID.InnerText;
                        if (strAccessorID == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodeACCESSORID);
                        }
                    }
                    objInputNodeACCESSRULECLAUSEID = objInputNodeAUTHORIZATION.SelectSingleNode("ACCESSRULECLAUSEID");
                    if (objInputNodeACCESSRULECLAUSEID != null)
                    {
                        strClauseID = objInputNodeACCESSRULECLAUSEID.InnerText;
                        if (strClauseID == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodeACCESSRULECLAUSEID);
                        }
                    }
                    objInputNodeACCESSORTYPE = objInputNodeAUTHORIZATION.SelectSingleNode("ACCESSORTYPE");
                    if (objInputNodeACCESSORTYPE != null)
                    {
                        strAccessorType = objInputNodeACCESSORTYPE.InnerText;
                        if (strAccessorType == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodeACCESSORTYPE);
                        }
                    }
                    objInputNodePARENTACCESSORID = objInputNodeAUTHORIZATION.SelectSingleNode("PARENTACCESSORID");
                    if (objInputNodePARENTACCESSORID != null)
                    {
                        strParentAcessorID = objInputNodePARENTACCESSORID.InnerText;
                        if (strParentAcessorID == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodePARENTACCESSORID);
                        }
                    }
                    objInputNodePRIVILEGENAME = objInputNodeAUTHORIZATION.SelectSingleNode("PRIVILEGENAME");
                    if (objInputNodePRIVILEGENAME != null)
                    {
                        // PRIVILEGENAME is kept here even when its text is empty, because the
                        // branches below decide whether to drop it, fill it from the value, or
                        // create a missing partner tag.
                        strPrivilege = objInputNodePRIVILEGENAME.InnerText;
                    }
                    objInputNodePRIVILEGEVALUE = objInputNodeAUTHORIZATION.SelectSingleNode("PRIVILEGEVALUE");
                    if (objInputNodePRIVILEGEVALUE != null)
                    {
                        strPrivilegeValue = objInputNodePRIVILEGEVALUE.InnerText;
                        if (strPrivilegeValue != "")
                        {
                            // Convert.ToInt32 throws FormatException for text such as "abc" and
                            // OverflowException for "3000000000". The catch block then returns a
                            // logged error, and later AUTHORIZATION elements are not processed.
                            intPrivilegeValue = Convert.ToInt32(strPrivilegeValue);
                        }
                    }

                    // Check for Both Privilege Name and Value Tags
                    if (objInputNodePRIVILEGENAME != null && objInputNodePRIVILEGEVALUE != null)
                    {
                        // With both tags present, a missing half is derived from the other. A name
                        // with an empty value asks GetPrivilegeValueFromName for the number, and a
                        // value such as "4" with an empty name asks GetPrivilegeNameFromValue for
                        // the name.
                        if (strPrivilegeValue == "" && strPrivilege != "")
                        {
                            GetPrivilegeValueFromName(strPrivilege, ref intPrivilegeValue);
                        }
                        if (strPrivilege == "" && strPrivilegeValue != "")
                        {
                            GetPrivilegeNameFromValue(intPrivilegeValue, ref strPrivilege);
                        }
                        // This test runs after the lookups, and only when both texts were empty on
                        // input is the pair removed. Otherwise both tags are rewritten from the
                        // variables so they agree; for example, value text "04" goes back out as
                        // "4" through intPrivilegeValue.ToString().
                        if (strPrivilege == "" && strPrivilegeValue == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodePRIVILEGENAME);
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodePRIVILEGEVALUE);
                        }
                        else
                        {
                            // Assigning both the XML Tags
                            objInputNodePRIVILEGENAME.InnerText = strPrivilege;
                            objInputNodePRIVILEGEVALUE.InnerText = intPrivilegeValue.ToString();
                        }
                    }
                    // Check for Only Privilege Name if Privilege Value NOT Found
                    else if (objInputNodePRIVILEGENAME != null && objInputNodePRIVILEGEVALUE == null)
                    {
                        // Removing Privilege Name Node if Privilege Value is not Given.
                        if (strPrivilege == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodePRIVILEGENAME);
                        }
                        else
                        {
                            // Privilege Name is not Null, then findout Privilege Value from the Name and setting both.

                            GetPrivilegeValueFromName(strPrivilege, ref intPrivilegeValue);
                            // The derived value is added as a new PRIVILEGEVALUE child at the end
                            // of this AUTHORIZATION element, so the XML sent on always carries
                            // both tags when a non-empty name was given.
                            objInputNodePRIVILEGEVALUE = objInputXML.CreateElement("PRIVILEGEVALUE");
                            objInputNodePRIVILEGEVALUE.InnerText = intPrivilegeValue.ToString();
                            objInputNodeAUTHORIZATION.AppendChild(objInputNodePRIVILEGEVALUE);
                        }
                    }
                    // Check only for Privilege Value, if Privilege Name is Not Found
                    else if (objInputNodePRIVILEGENAME == null && objInputNodePRIVILEGEVALUE != null)
                    {
                        // If Privilege Value is Null , Then remove the the Privilege Value Node.
                        if (strPrivilegeValue == "")
                        {
                            objInputNodeAUTHORIZATION.RemoveChild(objInputNodePRIVILEGEVALUE);
                        }
                        else
                        {
                            // Find the Privilege Value
                            GetPrivilegeNameFromValue(intPrivilegeValue, ref strPrivilege);

                            // Creating the Privilege Name Node
                            objInputNodePRIVILEGENAME = objInputXML.CreateElement("PRIVILEGENAME");
                            // Mirrors the name-only case: the looked-up name is appended as a new
                            // PRIVILEGENAME child, so the element passed to
                            // UpdateAuthorizationRecord holds both privilege tags.
                            objInputNodePRIVILEGENAME.InnerText = strPrivilege;
                            objInputNodeAUTHORIZATION.AppendChild(objInputNodePRIVILEGENAME);
                            
                        }
                    }

                    // The AUTHORIZATIONID equality clause is added to the shared data provider
                    // immediately before the update, and keeping these two calls adjacent ties the
                    // clause to this element's update.
                    objOMError = OMDataManager.DataProvider.AddClause("AUTHORIZATIONID", OMFieldDataType.Decimal, OMOperator.Equals, strAuthorizationID, OMConjunction.And);
                    if (objOMError != null)
                    {
                        // A clause failure returns before this element is updated, but elements
                        // handled earlier in the loop have already been passed to
                        // UpdateAuthorizationRecord.
                        return objOMError;
                    }
                    // OuterXml serializes the element after the removals and additions above, so
                    // the update sees the normalized record rather than the raw input.
                    objOMError = UpdateAuthorizationRecord(objInputNodeAUTHORIZATION.OuterXml);
                    if (objOMError != null)
                    {
                        blnIsTransactionSuccess = true;
                        // The inner error's type, exception object and XML are kept, while the
                        // code and message are replaced with AuthorizationUpdationFailed, so
                        // callers see one code for any record that fails.
                        objOMError = new OMError(OMErrorCodes.AuthorizationUpdationFailed, "Authorization Updation Failed", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objOMError;
                    }
                }

                // Reaching this point means every matched AUTHORIZATION element was updated
                // without an error.
                return null;
            }
            catch (System.Exception Ex)
            {
                blnIsTransactionSuccess = true;

                if (objStringBuilder != null)
                {
                    objStringBuilder.Remove(0, objStringBuilder.Length);
                }
                else
                {
                    objStringBuilder = new StringBuilder();
                }

                // The logged message includes the complete input XML, so the failing request can
                // be read back from the log entry.
                objStringBuilder.AppendFormat("{0}{1}", "Exception in Authorization: UpdateAuthorization Function Input Parameters: ", InputXML);

                objError_WHILE = new OMError(OMErrorCodes.AuthorizationUpdationFailed, "Authorization Update Failed", OMErrorObjectType.Authorization, "Authorization", OMErrorType.System, Ex, objStringBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objError_WHILE);
                // The exception is logged under TenantName and returned as an OMError of type
                // System, so this public method reports failures through its return value and does
                // not throw.
                return objError_WHILE;
            }
            finally
            {
                if (blnIsTransactionStarted)
                {
                    if (blnIsTransactionSuccess)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// Function for getting Group Id List to which the login user belongs
        /// </summary>
        /// <param name="GroupIDList"></param>
        /// <param name="LoggedInUserID"></param>
        /// <returns></returns>
        public OMError GetGroupIDList(ref string GroupIDList, ulong LoggedInUserID)
        {
            OMError objError = null;
            string strGroupList = null;
            XmlDocument objGroupListXML = null;
            XmlNodeList objAssemblyNodeList = null;
            string strGroupIDList = null;
            StringBuilder objStringBuilder = null;
            XmlDocument objOutputXML = null;
            string OutputXML = null, strRelID = null;

            try
            {
                // Cleared first so that every early return, whether an error or an empty result,
                // leaves the caller with null instead of an earlier list.
                GroupIDList = null;

                // Tracing is written only when OMDataManager.TraceEnabled is set; the builder is
                // created solely for this message.
                if (OMDataManager.TraceEnabled)
                {
                    objStringBuilder = new StringBuilder();
                    objStringBuilder.AppendFormat("{0}", "Entered GetGroupIDList Method of Search ");
                    ExceptionTracing.TraceLog(objStringBuilder.ToString(), "SEARCH", TenantName, DateTime.Now);
                }

                //Get RelationShipType ID for GROUP_MEMBERUSER
                objError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.Varchar, OMOperator.Equals, "GROUP_MEMBERUSER", OMConjunction.And);
                if (objError == null)
                {
                    // The RELATIONSHIPNAME clause added just above filters this ReadRecord on
                    // ALOM_RELATIONSHIPTYPES. Its single RELATION result supplies the
                    // RELATIONSHIPTYPEID used to find the user's memberships.
                    objError = OMDataManager.DataProvider.ReadRecord("RELATION", "ALOM_RELATIONSHIPTYPES", null, ref OutputXML);
                    if (objError == null && OutputXML != null && OutputXML != "")
                    {
                        objOutputXML = new XmlDocument();
                        objOutputXML.LoadXml(OutputXML);
                        // If RELATIONSHIPTYPEID is absent, SelectSingleNode returns null and
                        // InnerText throws, which ends in the AssociationReadFailed error from the
                        // catch block. When the read returns no text, strRelID stays null and that
                        // null becomes the clause value below.
                        strRelID = objOutputXML.SelectSingleNode("RELATION/RELATIONSHIPTYPEID").InnerText;
                    }
                }
                if (objError != null)
                {
                    return objError;
                }

                //Get the container IDs in which the login user belongs
                objError = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.Decimal, OMOperator.Equals, LoggedInUserID.ToString(), OMConjunction.None);
                if (objError == null)
                {
                    // CONTAINSID equal to the user, joined by And with the membership relationship
                    // type, makes the read below return the ALOM_ASSEMBLY rows in which the user
                    // is the contained member. Each row's CONTAINERID is a group holding the user
                    // directly.
                    objError = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.Varchar, OMOperator.Equals, strRelID, OMConjunction.And);
                    if (objError == null)
                    {
                        objError = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY", "ALOM_ASSEMBLY", null, ref strGroupList);
                        if (objError == null)
                        {
                            if (objError != null)
                            {
                                return objError;
                            }
                            if (strGroupList != null && strGroupList != "")
                            {
                                XmlNode objGroupNode;
                                XmlNode objGroupIDNode;

                                objGroupListXML = new XmlDocument();
                                objGroupListXML.LoadXml(strGroupList);
                                objAssemblyNodeList = objGroupListXML.SelectNodes("ASSEMBLYCOLLECTION/ASSEMBLY");
                                // No ASSEMBLY rows means the user is in no group, and the method
                                // returns null with GroupIDList still null.
                                if (objAssemblyNodeList.Count == 0)
                                {
                                    return null;
                                }
                                // Rows with CONTAINERID 7 and 9 yield
                                // <GROUPIDLIST><GROUPID>7</GROUPID><GROUPID>9</GROUPID></GROUPIDLIST>.
                                // The element is created by objGroupListXML but never attached to
                                // it, and only its OuterXml is used.
                                objGroupNode = objGroupListXML.CreateElement("GROUPIDLIST");

                                foreach (XmlNode objAssemNode in objAssemblyNodeList)
                                {
                                    //Create element Node for  'GROUPID'
                                    objGroupIDNode = objGroupListXML.CreateElement("GROUPID");

                                    //Set Group ID as the value of 'GROUPID' Element Node.
                                    objGroupIDNode.InnerText = objAssemNode.SelectSingleNode("CONTAINERID").InnerText;
                                    objGroupNode.AppendChild(objGroupIDNode);
                                }

                                strGroupIDList = objGroupNode.OuterXml;
                            }
                        }
                    }
                }
                if (objError != null)
                {
                    return objError;
                }
                if (strGroupIDList != null && strGroupIDList != "")
                {
                    if (strGroupIDList != null && strGroupIDList != "")
                    {
                        GroupHierarchy.GroupHierarchy objGroupHierarchy = new Welbeza.ObjectManager.GroupHierarchy.GroupHierarchy(OMDataManager);

                        // The caller's GroupIDList is written only by ReadAncestorHierarchy, from
                        // the direct group list built above. An error from it is returned as is,
                        // without being wrapped.
                        objError = objGroupHierarchy.ReadAncestorHierarchy(strGroupIDList, ref GroupIDList);
                        if (objError != null)
                        {
                            return objError;
                        }
                    }
                    return null;
                }
                else
                {
                    // With no direct groups this still reports success, leaving GroupIDList null.
                    return null;
                }
            }
            catch (System.Exception Ex)
            {
                OMError ObjectOMError;
                objStringBuilder = new StringBuilder();
                objStringBuilder.AppendFormat("{0}", "private OMError GetGroupIDList(ref String GroupIDList");
                // Any exception, including a missing CONTAINERID node in a row, is reported as
                // AssociationReadFailed with object name NamedHierarchy. The message text names
                // only the method, not the user ID.
                ObjectOMError = new OMError(OMErrorCodes.AssociationReadFailed, "Association Read Failed", OMErrorObjectType.Association, "NamedHierarchy", OMErrorType.System, Ex, objStringBuilder.ToString());

                ExceptionTracing.LogError(TenantName, ObjectOMError);
                return ObjectOMError;
            }
        }

        /// <summary>
        /// This Function Creates the Authorization Record for Accessors of Object Facet
        /// </summary>
        /// <param name="ObjectID"></param>
        /// <param name="AccessorID"></param>
        /// <param name="ClauseID"></param>
        /// <param name="UserEntityTypeID"></param>
        /// <param name="GroupEntityTypeID"></param>
        /// <param name="ObjectType"></param>
        /// <param name="AccessorType"></param>
        /// <param name="Privilege"></param>
        /// <param name="PrivilegeVal"></param>
        /// <param name="ParentAuthID"></param>
        /// <param name="ReturnFlag"></param>
        /// <returns></returns>
        private OMError ApplyAuthForGroup(ulong ObjectID, ulong AccessorID, ulong ClauseID, ulong UserEntityTypeID, ulong GroupEntityTypeID, string ObjectType, string AccessorType, string Privilege, int PrivilegeVal, ulong ParentAuthID, ref bool ReturnFlag)
        {
            XmlDocument objXML = null;
            XmlNode objAssemblyNode = null;
            XmlNode objContainerTypeIDNode = null;
            XmlNode objContainerIDNode = null;
            XmlNodeList objAssemblyNodeList = null;
            ulong ulContainerID = 0;
            ulong ulContainerTypeID = 0;
            ulong ulParentAuthID = 0;
            ulong ulAuthID = 0;
            string strOutputXML = null; 
            string strAuthorizationInputXML = null;
            OMError objOMError = null;
            OMError objApplyAuthorizationError = null;
            StringBuilder objStringBuilder = null;

            try
            {
                // Only the entry trace creates objStringBuilder; the exit trace at the end reuses
                // it.
                if (OMDataManager.TraceEnabled)
                {

                    objStringBuilder = new StringBuilder();
                    objStringBuilder.AppendFormat("{0}", "Inside Authorization: ApplyAuthForGroup Function Input Parameters : ");
                    ExceptionTracing.TraceLog(objStringBuilder.ToString(), "Authorization", TenantName, DateTime.Now);
                }

                //Step1: Initializing
                strOutputXML = "";

                // Step2: Getting the Assembly Info
                objOMError = GetMembersForGroup(AccessorID, ref strOutputXML);
                // GetMembersForGroup fills strOutputXML with the ASSEMBLY rows of AccessorID's
                // members. A failure there keeps the inner error details but is reported as
                // EntityNotFound.
                if (objOMError != null)
                {
                    objApplyAuthorizationError = new OMError(OMErrorCodes.EntityNotFound, "Entity Not Found", OMErrorObjectType.Authorization, "Entity", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                    return objApplyAuthorizationError;
                }
                // Step3: checking for null values.
                if ((strOutputXML == "") || (strOutputXML == null))
                {
                    // An empty member result is an error, unlike an ASSEMBLYCOLLECTION with no
                    // ASSEMBLY rows, which the loop below treats as success.
                    objApplyAuthorizationError = new OMError(OMErrorCodes.EntityNotFound, "Entity Not Found", OMErrorObjectType.Authorization, "Entity", OMErrorType.None, null, null);
                    return objApplyAuthorizationError;
                }
                //Createing the Dom Object
                objXML = new XmlDocument();
                objXML.LoadXml(strOutputXML);

                // The member XML must have an ASSEMBLYCOLLECTION root; otherwise objAssemblyNode
                // is null, the next line throws, and the exception leaves through the rethrowing
                // catch.
                objAssemblyNode = objXML.SelectSingleNode("ASSEMBLYCOLLECTION");
                objAssemblyNodeList = objAssemblyNode.SelectNodes("ASSEMBLY");


                // An ASSEMBLYCOLLECTION without ASSEMBLY children is a group without members, so
                // the loop is skipped and the call succeeds.
                if (objAssemblyNodeList.Count > 0)
                {
                    foreach (XmlNode objAssembly in objAssemblyNodeList)
                    {
                        //Steep4: Getting ContainerTypeID from the Output XML
                        objContainerTypeIDNode = objAssembly.SelectSingleNode("CONTAINSTYPEID");

                        //Step5: Getting ContainerID from the Output XML
                        objContainerIDNode = objAssembly.SelectSingleNode("CONTAINSID");


                        // Both IDs must be unsigned integer text. A missing node throws
                        // NullReferenceException and non-numeric text throws FormatException, and
                        // both propagate to the caller.
                        ulContainerID = Convert.ToUInt64(objContainerIDNode.InnerText);
                        ulContainerTypeID = Convert.ToUInt64(objContainerTypeIDNode.InnerText);

                        //Step6: code for the Group
                        if (ulContainerTypeID == GroupEntityTypeID)
                        {
                            // Creating the Authorization Record For the Group
                            objOMError = UniqueID.Read(ref ulAuthID);
                            // The new key is reserved before the record XML is built, so the same
                            // value can be written as this record's ID and passed down as the
                            // parent of the next level.
                            if (objOMError != null)
                            {
                                return objOMError;
                            }

                            // The subgroup's record always gets accessor type GROUP and the
                            // member's ID. Reassigning the AccessorID parameter also makes the
                            // recursive call read the subgroup's own members; for example, group
                            // 100 holding group 200 writes a record for 200, then recurses with
                            // AccessorID 200.
                            AccessorType = "GROUP";
                            AccessorID = ulContainerID;
                            CreateAuthorizationInputXML(ulAuthID, ObjectID, AccessorID, ObjectType, AccessorType, ClauseID.ToString(), ParentAuthID, Privilege, PrivilegeVal, ref strAuthorizationInputXML);
                            objOMError = CreateAuthorizationRecord(strAuthorizationInputXML);
                            if (objOMError != null)
                            {
                                return objOMError;
                            }

                            // The subgroup's record is the parent of its own members' records;
                            // ParentAuthID stays the parent of every subgroup in this loop.
                            // The recursion has no depth limit or visited set, so a group
                            // hierarchy that loops back on itself keeps recursing until the stack
                            // is exhausted.
                            objOMError = ApplyAuthForGroup(ObjectID, AccessorID, ClauseID, UserEntityTypeID, GroupEntityTypeID, ObjectType, AccessorType, Privilege, PrivilegeVal, ulAuthID, ref ReturnFlag);

                            if (objOMError != null)
                            {
                                return objOMError;
                            }
                        }


                        //step7:code for the user
                        if (ulContainerTypeID == UserEntityTypeID)
                        {
                            // For a user member, a unique ID is reserved and the accessor values
                            // are set to USER and the member's ID. AccessorType and AccessorID are
                            // by-value parameters, so these changes stay local, and a later group
                            // member resets them.
                            objOMError = UniqueID.Read(ref ulParentAuthID);
                            if (objOMError != null)
                            {
                                return objOMError;
                            }

                            AccessorType = "USER";
                            AccessorID = ulContainerID;
                        }
                    }
                }

                // ReturnFlag becomes true only when the whole member list, including every
                // recursive subgroup, finished without an error return or an exception.
                ReturnFlag = true;
                if (OMDataManager.TraceEnabled)
                {
                    objStringBuilder.Remove(0, objStringBuilder.Length);
                    objStringBuilder.AppendFormat("{0}", "End of Authorization: ApplyAuthForGroup Function.");
                    ExceptionTracing.TraceLog(objStringBuilder.ToString(), "Authorization", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (System.Exception Ex)
            {
                // Exceptions are passed on rather than turned into an OMError, so a caller of this
                // helper must handle them.
                throw Ex;
            }
        }



        /// <summary>
        /// This Function Applys Authorization For Accessor Role
        /// </summary>
        /// <param name="ClauseXMLObj"></param>
        /// <param name="ClauseID"></param>
        /// <param name="RoleID"></param>
        /// <param name="ObjectID"></param>
        /// <param name="ObjectTypeID"></param>
        /// <param name="ObjectType"></param>
        /// <param name="AccessorType"></param>
        /// <param name="PrivilegeName"></param>
        /// <param name="PrivilegeVal"></param>
        /// <returns></returns>
        private OMError ApplyAuthorizationForRoleAccessorType(XmlDocument ClauseXMLObj, ulong ClauseID, ulong RoleID, ulong ObjectID, ulong ObjectTypeID, string ObjectType, string AccessorType, string PrivilegeName, int PrivilegeVal)
        {
            OMError objOMError = null;
            OMError objOMError_WHILE = null;
            XmlDocument objAssemblyDOM = null;
            XmlDocument objRelationShipDOM = null;
            XmlDocument objXMLObj = null;
            XmlNode objRoleNode = null;
            XmlNode objEntityTypeIDNode = null;
            XmlNode objchildTypeIDNode = null;
            XmlNode objAccessorTypeNode = null;
            XmlNode objRelationShipIDNode = null;
            XmlNode ObjAccessorRoleNameNode = null;
            XmlNode objAccessRuleNode = null;
            XmlNode objAssemblyNode = null;
            XmlNode objRelnNode = null;
            XmlNode objChildInstNode = null;
            XmlNode objAccessRoleNode =null;
            XmlNodeList objAssemblyNodeList = null;
            string strOutputXML = null;
            string strRelOutputXML = null;
            string strAssOutputXML = null;
            string strAssemblyXML = null;
            ulong ulChildTypeID = 0;
            ulong ulChildInstID = 0;
            ulong ulRelationShipID = 0;
            ulong ulRelnTypeID = 0;
            ulong ulParentID = 0;
            ulong ulParentType = 0;

            try
            {
                // GetAccessorRoleDetails fills strOutputXML with the ACCESSORROLE element for
                // RoleID. Its failure and an empty result both come back as EntityNotFound with
                // the message "Accessor Role Not Found".
                objOMError = GetAccessorRoleDetails(RoleID, ref strOutputXML);
                if (objOMError != null)
                {
                    objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Accessor Role Not Found", OMErrorObjectType.Authorization, "AccessorRole", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                    return objOMError_WHILE;
                }

                // Step8: checking for null values.
                if ((strOutputXML == null) || (strOutputXML ==""))
                {
                    objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Accessor Role Not Found", OMErrorObjectType.Authorization, "AccessorRole", OMErrorType.None, null, null);
                    return objOMError_WHILE;
                }
                //Createing the Dom Object
                objXMLObj = new XmlDocument();
                objXMLObj.LoadXml(strOutputXML);

                // ACCESSORROLE and its ACCESSORROLENAME, ENTITYTYPEID, ACCESSORTYPE and
                // RELATIONSHIPTYPEID children must all exist. A missing one throws
                // NullReferenceException when its text is read, and the exception is rethrown.
                objAccessRoleNode = objXMLObj.SelectSingleNode("ACCESSORROLE");

                // Getting Reference of Accessor Rule Node
                ObjAccessorRoleNameNode = objAccessRoleNode.SelectSingleNode("ACCESSORROLENAME");

                // Getting Reference of ENTITYTYPEID Node
                objEntityTypeIDNode = objAccessRoleNode.SelectSingleNode("ENTITYTYPEID");
                // ulChildTypeID is the entity type of the role's accessors, and comparing it with
                // ObjectTypeID below picks the path.
                ulChildTypeID = Convert.ToUInt64(objEntityTypeIDNode.InnerText);

                // Getting Reference of Accessor Type Rule Node
                objAccessorTypeNode = objAccessRoleNode.SelectSingleNode("ACCESSORTYPE");

                // Getting Reference of Relationship ID  from Accessor Role Node
                objRelationShipIDNode = objAccessRoleNode.SelectSingleNode("RELATIONSHIPTYPEID");
                // Three paths follow. A role named EVERYONE applies the clause to everyone; a role
                // whose entity type differs from the object type goes through a relationship
                // lookup; otherwise the object's own assembly rows under the role's relationship
                // type are used.
                ulRelationShipID = Convert.ToUInt64(objRelationShipIDNode.InnerText);


                //Step9: Getting the Relationship Info
                if (ObjAccessorRoleNameNode.InnerText.ToUpper() == "EVERYONE")
                {
                    //if Relationship Type is set to All then Apply Authorization for ACCESSORTYPE EVERYONE
                    objAccessRuleNode = ClauseXMLObj.SelectSingleNode("ACCESSRULECLAUSES");
                    // ToUpper makes the EVERYONE test case-insensitive. SelectSingleNode on the
                    // document matches ACCESSRULECLAUSES only as its root element, and AppendChild
                    // moves that node out of ClauseXMLObj into the new wrapper, so the caller's
                    // document loses that element.
                    objAssemblyNode = ClauseXMLObj.CreateElement("ACCESSRULECLAUSESCOLLECTION");
                    objAssemblyNode.AppendChild(objAccessRuleNode);
                    // The wrapped XML has the ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES shape
                    // that ApplyAuthorizationForEveryOne selects. That method writes a record only
                    // if the clause's OBJECTTYPEID equals ObjectTypeID.
                    strOutputXML = objAssemblyNode.OuterXml;

                    objOMError = ApplyAuthorizationForEveryOne(strOutputXML, ObjectID, ObjectTypeID);
                    if (objOMError != null)
                    {
                        objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objOMError_WHILE;
                    }
                }
                else if (ulChildTypeID != ObjectTypeID)
                {
                    // Getting the Relationship Info
                    objOMError = GetRelationShipDetails(ObjectTypeID, ulChildTypeID, ref strRelOutputXML);
                    // GetRelationShipDetails looks up the relationship type linking ObjectTypeID
                    // with the role's entity type and returns it in strRelOutputXML.
                    if (objOMError != null)
                    {
                        objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Error in getting Relationship Details", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objOMError_WHILE;
                    }

                    Welbeza.ObjectManager.EntityFacetManagement.Assembly objAssemblyManageAssembly = null;

                    // An empty relationship result skips this path, and the method returns null
                    // with no record created and no error reported.
                    if ((strRelOutputXML != "") && (strRelOutputXML != null))
                    {

                        objRelationShipDOM = new XmlDocument();
                        objRelationShipDOM.LoadXml(strRelOutputXML);

                        objRelnNode = objRelationShipDOM.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
                        objChildInstNode = objRelationShipDOM.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");
                        objRelationShipIDNode = objRelationShipDOM.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID");

                        // ulParentType is the container side and ulParentID the contained side of
                        // the relationship type. For example, object type 10 and role type 20 with
                        // CONTAINERTYPEID 10 and CONTAINSTYPEID 20 make ulParentType match, so the
                        // object is read as a container and its rows yield type-20 instances
                        // through CONTAINSID.
                        ulRelnTypeID = Convert.ToUInt64(objRelationShipIDNode.InnerText);
                        ulParentType = Convert.ToUInt64(objRelnNode.InnerText);
                        ulParentID = Convert.ToUInt64(objChildInstNode.InnerText);

                        objAssemblyManageAssembly = new Welbeza.ObjectManager.EntityFacetManagement.Assembly(OMDataManager);
                        objAssemblyManageAssembly.InternalCall = true;

                        if (ulParentType == ObjectTypeID)
                        {

                            objOMError = objAssemblyManageAssembly.ReadContainerIDByRelationShipType(ulParentType, ObjectID, ulRelnTypeID, ref strAssemblyXML);
                            // Errors whose type is None are let through, so a read that reports
                            // nothing found continues with whatever strAssemblyXML holds.
                            if ((objOMError != null) && (objOMError.ErrorType != OMErrorType.None))
                            {
                                objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Associated Objects Not Found in Assembly.", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                                return objOMError_WHILE;
                            }
                        }
                        // This test is independent of the one above. If both sides of the
                        // relationship equal ObjectTypeID, both reads run, and this one's output
                        // replaces the first in strAssemblyXML.
                        if (ulParentID == ObjectTypeID)
                        {

                            objOMError = objAssemblyManageAssembly.ReadContainsIDByRelationShipType(ulParentID, ObjectID, ulRelnTypeID, ref strAssemblyXML);
                            if ((objOMError != null) && (objOMError.ErrorType != OMErrorType.None))
                            {
                                objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Associated Objects Not Found in Assembly.", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                                return objOMError_WHILE;
                            }
                        }

                       
                        if (strAssemblyXML != "" && strAssemblyXML != null)
                        {
                            objAssemblyDOM = new XmlDocument();
                            objAssemblyDOM.LoadXml(strAssemblyXML);

                            objAssemblyNodeList = objAssemblyDOM.SelectNodes("ASSEMBLYCOLLECTION/ASSEMBLY");
                           
                            // The node list belongs to objAssemblyDOM, which is already parsed, so
                            // reusing strAssemblyXML inside the loop for the next read does not
                            // change the rows being walked.
                            foreach (XmlNode objAssembly in objAssemblyNodeList)
                            {
                               
                                    // The related instance is taken from the side opposite the
                                    // object: CONTAINSID when the object type is the container,
                                    // and CONTAINERID when it is the contained type.
                                    if (ulParentType == ObjectTypeID)
                                    {
                                        objAssemblyNode = objAssembly.SelectSingleNode("CONTAINSID");
                                        ulChildInstID = Convert.ToUInt64(objAssemblyNode.InnerText);
                                    }
                                    if (ulParentID == ObjectTypeID)
                                    {
                                        objAssemblyNode = objAssembly.SelectSingleNode("CONTAINERID");
                                        ulChildInstID = Convert.ToUInt64(objAssemblyNode.InnerText);
                                    }
                    
                                    strAssemblyXML = "";
                               
                                    // Reads the related instance's rows under the role's own
                                    // relationship type. Unlike the reads above, any returned
                                    // error here, even one of type None, stops the method.
                                    objOMError = objAssemblyManageAssembly.ReadContainerIDByRelationShipType(ulChildTypeID, ulChildInstID, ulRelationShipID, ref strAssemblyXML);
                                    if (objOMError != null)
                                    {
                                        objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Associated Objects Not Found in Assembly.", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                                        return objOMError_WHILE;
                                    }

                                    // Each related instance that has rows gets its accessors
                                    // authorized. The role's ACCESSORTYPE text, not the incoming
                                    // AccessorType parameter, decides group or user handling
                                    // inside AppyAuthorizationForAccessorID.
                                    if ((strAssemblyXML != null) && (strAssemblyXML != ""))
                                    {
                                        // Program to Create Authorization Record
                                        objOMError = AppyAuthorizationForAccessorID(strAssemblyXML, ClauseID, ObjectID, ObjectTypeID, ObjectType, objAccessorTypeNode.InnerText, PrivilegeName, PrivilegeVal);
                                        if (objOMError != null)
                                        {
                                            objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Error in Apply Authorization.", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                                            return objOMError_WHILE;
                                        }
                                    }
                                }
                            }
                        }
                }
                else
                {
                    Welbeza.ObjectManager.EntityFacetManagement.Assembly objAssemblyManageAssembly = null;
                    objAssemblyManageAssembly = new Welbeza.ObjectManager.EntityFacetManagement.Assembly(OMDataManager);
                    objAssemblyManageAssembly.InternalCall = true;
                    strAssemblyXML = "";
                    // When the role's entity type equals the object type, no relationship lookup
                    // is needed, because the object's own rows under the role's relationship type
                    // give the accessors directly.
                    objOMError = objAssemblyManageAssembly.ReadContainerIDByRelationShipType(ObjectTypeID, ObjectID, ulRelationShipID, ref strAssemblyXML);
                    if (objOMError != null)
                    {
                        objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Associated Objects Not Found in Assembly.", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objOMError_WHILE;
                    }
                    if ((strAssemblyXML != null) && (strAssemblyXML != ""))
                    {
                        // Program to Create Authorization Record
                        objOMError = AppyAuthorizationForAccessorID(strAssemblyXML, ClauseID, ObjectID, ObjectTypeID, ObjectType, objAccessorTypeNode.InnerText, PrivilegeName, PrivilegeVal);
                        if (objOMError != null)
                        {
                            objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Error in Apply Authorization.", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                            return objOMError_WHILE;
                        }
                    }
                }
                // null here also covers the paths where nothing was found and no record was
                // written.
                return null;
            }
            catch (System.Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This Function Applys Authorization For Accessor ID's
        /// </summary>
        /// <param name="OutputXML"></param>
        /// <param name="ClauseID"></param>
        /// <param name="ObjectID"></param>
        /// <param name="ObjectTypeID"></param>
        /// <param name="ObjectType"></param>
        /// <param name="AccessorType"></param>
        /// <param name="PrivilegeName"></param>
        /// <param name="PrivilegeVal"></param>
        /// <returns></returns>
        private OMError AppyAuthorizationForAccessorID(string OutputXML, ulong ClauseID, ulong ObjectID, ulong ObjectTypeID, string ObjectType, string AccessorType, string PrivilegeName, int PrivilegeVal)
        {
            OMError objOMError = null;
            OMError objOMError_WHILE = null;
            XmlDocument objXML = null;
            XmlNode objAssemblyNode = null;
            XmlNode objChildInstNode = null;
            XmlNodeList objAssemblyNodeList = null;
            ulong ulChildInstID = 0;
            ulong ulParentAuthID = 0;
            ulong ulTypeID = 0;
            ulong ulAuthID = 0;
            bool blnMemberFlag = false;
            try
            {
                //Createing the Dom Object
                objXML = new XmlDocument();
                objXML.LoadXml(OutputXML);

                objAssemblyNodeList = objXML.SelectNodes("ASSEMBLYCOLLECTION/ASSEMBLY");

                // Each ASSEMBLY row's CONTAINSID names one accessor. Rows are handled in document
                // order, and the first failure returns, leaving the records of earlier rows in
                // place.
                if (objAssemblyNodeList.Count > 0)
                {
                    foreach (XmlNode objAssembly in objAssemblyNodeList)
                    {
                        objChildInstNode = objAssembly.SelectSingleNode("CONTAINSID");
                        ulChildInstID = Convert.ToUInt64(objChildInstNode.InnerText);
                        // Top-level accessor records have parent 0. CreateAuthorzationInfo
                        // reserves a new ID into ulAuthID and writes the record, and that ID is
                        // then used for the group or user step.
                        ulParentAuthID = 0;
                        objOMError = CreateAuthorzationInfo(ObjectID, ulChildInstID, ObjectType, AccessorType, ClauseID, ulParentAuthID, PrivilegeName, PrivilegeVal, ref ulAuthID);
                        if (objOMError != null)
                        {
                            return objOMError;
                        }

                        // The accessor type strings are compared exactly, so GROUP and USER must
                        // arrive in upper case. Any other value gets only the top-level record.
                        if (AccessorType == "GROUP")
                        {
                            // Clearing OutputXML does not affect the loop, which walks the node
                            // list parsed at the start.
                            OutputXML = "";
                            ulParentAuthID = ulAuthID;
                            // The entity type IDs for USER and GROUP are looked up again for every
                            // group row. They are passed to ApplyAuthForGroup so it can tell user
                            // members from subgroup members.
                            objOMError = GetEntityTypeIDForEntity("USER", ref ulTypeID);
                            if (objOMError != null)
                            {
                                objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "EntityTypeID Not Found", OMErrorObjectType.Authorization, "EntityType", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                                return objOMError_WHILE;
                            }

                            ulong GroupTypeID = 0;

                            objOMError = GetEntityTypeIDForEntity("GROUP", ref GroupTypeID);
                            if (objOMError != null)
                            {
                                objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "EntityTypeID Not Found", OMErrorObjectType.Authorization, "EntityType", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                                return objOMError_WHILE;
                            }


                            // The group's new record becomes the parent of the member records that
                            // ApplyAuthForGroup writes as it walks the group's members.
                            objOMError = ApplyAuthForGroup(ObjectID, ulChildInstID, ClauseID, ulTypeID, GroupTypeID, ObjectType, AccessorType, PrivilegeName, PrivilegeVal, ulParentAuthID,ref blnMemberFlag);
                            if (objOMError != null)
                            {
                                blnMemberFlag = false;
                                return objOMError;
                            }
                        }
                        if (AccessorType == "USER")
                        {
                            // For a user accessor, CreateAuthorizationAppInfo is called with the
                            // new record's ID. An error from it stops the loop and is returned as
                            // is.
                            objOMError = CreateAuthorizationAppInfo(ObjectID, ulChildInstID, ulAuthID, ObjectType, PrivilegeName, PrivilegeVal);
                            if (objOMError != null)
                            {
                                blnMemberFlag = false;
                                return objOMError;
                            }
                            blnMemberFlag = false;
                        }
                    }
                }
                return null;
            }
            catch (System.Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This gets Relationship Details
        /// </summary>
        /// <param name="ObjectTypeID"></param>
        /// <param name="AccessorEntityTypeID"></param>
        /// <param name="strRelnXML"></param>
        /// <returns></returns>
        private OMError GetRelationShipDetails(ulong ObjectTypeID, ulong AccessorEntityTypeID,ref string strRelnXML)
        {
            Welbeza.ObjectManager.ETFTManagement.RelationshipType objRelationshipObjectTypes = null;
            OMError objOMError = null;
            OMError objReturnError = null;

            try
            {

                // A new RelationshipType helper is created for each call on the same OMDataManager
                // and marked InternalCall before reading.
                objRelationshipObjectTypes = new Welbeza.ObjectManager.ETFTManagement.RelationshipType(OMDataManager);
                objRelationshipObjectTypes.InternalCall = true;

                // Errors of type None count as success here, so only real errors are returned,
                // wrapped as EntityNotFound with the inner details kept.
                objOMError = objRelationshipObjectTypes.Read(ObjectTypeID, AccessorEntityTypeID, ref strRelnXML);
                if ((objOMError != null) && (objOMError.ErrorType != OMErrorType.None))
                {
                    objReturnError = new OMError(OMErrorCodes.EntityNotFound, "Error in Getting RelationShip  Details", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                    return objReturnError;
                }

                // An empty result with no error, or with an error of type None, is read once more.
                if (strRelnXML == "" && (objOMError == null || objOMError.ErrorType == OMErrorType.None))
                {
                    objOMError = objRelationshipObjectTypes.Read(ObjectTypeID, AccessorEntityTypeID, ref strRelnXML);
                    if ((objOMError != null) && (objOMError.ErrorType != OMErrorType.None))
                    {
                        objReturnError = new OMError(OMErrorCodes.EntityNotFound, "Error in Getting RelationShip  Details", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objReturnError;
                    }
                }

                // strRelnXML may still be empty after both reads. A null result is not read again,
                // since only an empty string triggers the second call, so callers test for both
                // before parsing.
                return null;

            }
            catch (System.Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This Function Creates Authorization Record
        /// </summary>
        /// <param name="ObjectID"></param>
        /// <param name="AccessorID"></param>
        /// <param name="ObjectType"></param>
        /// <param name="AccessorType"></param>
        /// <param name="ClauseID"></param>
        /// <param name="ParentAuthID"></param>
        /// <param name="PrivilegeName"></param>
        /// <param name="PrivilegeVal"></param>
        /// <param name="AuthID"></param>
        /// <returns></returns>
        private OMError CreateAuthorzationInfo(ulong ObjectID, ulong AccessorID, string ObjectType, string AccessorType, ulong ClauseID, ulong ParentAuthID, string PrivilegeName, int PrivilegeVal, ref ulong AuthID)
        {
            OMError objOMError = null;
            OMError objReturnError = null;
            string strAuthorizationInputXML = null;

            try
            {
                // AuthID is written through the ref parameter before the record is created, so if
                // creation fails the caller's variable holds an ID with no record.
                objOMError = UniqueID.Read(ref AuthID);
                if (objOMError != null)
                {
                    return objOMError;
                }

                strAuthorizationInputXML = "";
                CreateAuthorizationInputXML(AuthID, ObjectID, AccessorID, ObjectType, AccessorType, ClauseID.ToString(), ParentAuthID, PrivilegeName, PrivilegeVal, ref strAuthorizationInputXML);
                // Only CreateAuthorizationRecord failures are wrapped as "Authorization Creation
                // Failed"; a UniqueID failure above is returned unchanged.
                objOMError = CreateAuthorizationRecord(strAuthorizationInputXML);
                if (objOMError != null)
                {
                    objReturnError = new OMError(OMErrorCodes.EntityNotFound, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                    return objReturnError;
                }
                return null;
            }

            catch (System.Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This Function Reserves a unique ID for the AuthApp Record
        /// </summary>
        /// <param name="ObjectID"></param>
        /// <param name="AccessorID"></param>
        /// <param name="AuthID"></param>
        /// <param name="ObjectType"></param>
        /// <param name="PrivilegeName"></param>
        /// <param name="PrivilegeVal"></param>
        /// <returns></returns>
        private OMError CreateAuthorizationAppInfo(ulong ObjectID, ulong AccessorID, ulong AuthID, string ObjectType, string PrivilegeName, int PrivilegeVal)
        {
            OMError objOMError = null;
            ulong AuthAppID = 0;

            try
            {
                // The reserved ID is held in the local AuthAppID, and the method returns the
                // UniqueID error or null.
                objOMError = UniqueID.Read(ref AuthAppID);
                if (objOMError != null)
                {
                    return objOMError;
                }

                return null;
            }
            catch (System.Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// This Function Applys Authorization For Default Accessor Rule
        /// </summary>
        /// <param name="IPObjectTypeID"></param>
        /// <param name="ObjectID"></param>
        /// <param name="RuleXML"></param>
        /// <returns></returns>
        private OMError ApplyAuthorizationForDefaultRule(ulong IPObjectTypeID,ulong ObjectID,string RuleXML)
        {
            OMError objOMError = null;
            OMError objOMError_WHILE = null;
            string RuleXMLCollection = null;
            XmlDocument objXML = null;
            XmlNodeList objAssemblyNodeList = null;
            XmlNode objAssemblyNode = null;
            try
            {
                objXML = new XmlDocument();
                // RuleXML must have an ACCESSRULE root holding ACCESSRULECLAUSESCOLLECTION; with
                // another root, both selections below find nothing and the method returns null.
                objXML.LoadXml(RuleXML);

                objAssemblyNode = objXML.SelectSingleNode("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");

                objAssemblyNodeList = objXML.SelectNodes("ACCESSRULE/ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");
                // The collection is passed on only when the rule holds at least one
                // ACCESSRULECLAUSES node. Its OuterXml keeps the ACCESSRULECLAUSESCOLLECTION root,
                // which is the path ApplyAuthorizationForEveryOne selects.
                if (objAssemblyNodeList.Count > 0)
                {
                    RuleXMLCollection = objAssemblyNode.OuterXml;
                }
                if ((RuleXMLCollection != null) && (RuleXMLCollection != ""))
                {
                    objOMError = ApplyAuthorizationForEveryOne(RuleXMLCollection, ObjectID, IPObjectTypeID);
                    if (objOMError != null)
                    {
                        objOMError_WHILE = new OMError(OMErrorCodes.EntityNotFound, "Authorization Creation Failed", OMErrorObjectType.Authorization, "Authorization", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objOMError_WHILE;
                    }
                }
                return null;
            }
            catch (System.Exception Ex)
            {
                throw Ex;
            }

        }


        /// <summary>
        /// This Function Applys Authorization For Everyone (Accessor Type)
        /// </summary>
        /// <param name="ClauseXML"></param>
        /// <param name="ObjectID"></param>
        /// <param name="ObjectTypeID"></param>
        /// <returns></returns>
        private OMError ApplyAuthorizationForEveryOne(string ClauseXML, ulong ObjectID, ulong ObjectTypeID)
        {
            OMError objOMError = null;
            XmlDocument objAuthDOM = null;
            XmlNode objAccessorIDNode = null;
            XmlNode objPrivilegeNode = null;
            XmlNode objPrivilegeValueNode = null;
            XmlNode objObjectTypeNode = null;
            XmlNode objClauseIDNode = null;
            XmlNode objObjectTypeIDNode = null;
            XmlNodeList objAuthNodeList = null;

            string strAuthorizationInputXML = null;

            ulong ulAccessorID = 0;
            ulong ulClauseID = 0;
            ulong ulParentAuthID = 0;
            ulong ulAuthID = 0;
            ulong ulObjectTypeID = 0;
            
            try
            {

                objAuthDOM = new XmlDocument();
                objAuthDOM.LoadXml(ClauseXML);

                // Each clause is checked on its own. A missing ACCESSRULECLAUSEID, ACCESSORID or
                // OBJECTTYPEID node, or non-numeric text in one, throws and is rethrown after the
                // earlier clauses' records were already created.
                objAuthNodeList = objAuthDOM.SelectNodes("ACCESSRULECLAUSESCOLLECTION/ACCESSRULECLAUSES");

                if (objAuthNodeList.Count > 0)
                {
                    foreach (XmlElement objAuth in objAuthNodeList)
                    {
                        objClauseIDNode = objAuth.SelectSingleNode("ACCESSRULECLAUSEID");
                        ulClauseID = Convert.ToUInt64(objClauseIDNode.InnerText);

                        // Getting the Accessor ID from Every XML element
                        objAccessorIDNode = objAuth.SelectSingleNode("ACCESSORID");
                        ulAccessorID = Convert.ToUInt64(objAccessorIDNode.InnerText);

                        // Getting the Privilege Name from Every XML element
                        objPrivilegeNode = objAuth.SelectSingleNode("PRIVILEGENAME");

                        // Getting the Privilege Value from Every XML element
                        objPrivilegeValueNode = objAuth.SelectSingleNode("PRIVILEGEVALUE");

                        // Getting the Object Type from Every XML element
                        objObjectTypeNode = objAuth.SelectSingleNode("OBJECTTYPE");

                        // Getting the Object Type ID from Every XML element
                        objObjectTypeIDNode = objAuth.SelectSingleNode("OBJECTTYPEID");
                        ulObjectTypeID = Convert.ToUInt64(objObjectTypeIDNode.InnerText);

                        // Only clauses whose OBJECTTYPEID equals ObjectTypeID create a record. For
                        // example, clauses with OBJECTTYPEID 5, 6 and 5 and ObjectTypeID 5 create
                        // two records, each with parent 0 and accessor type EVERYONE.
                        if (ulObjectTypeID == ObjectTypeID)
                        {
                            ulParentAuthID = 0;

                            // creating the Unique ID for Authorization Record
                            ulAuthID = 0;
                            // Each matching clause gets its own record ID from UniqueID.Read, and
                            // a failure there stops the loop.
                            objOMError = UniqueID.Read(ref ulAuthID);

                            if (objOMError != null)
                            {
                                return objOMError;
                            }

                            // PRIVILEGEVALUE must hold Int32 text, so empty or non-numeric text
                            // throws FormatException. PRIVILEGENAME and OBJECTTYPE are copied as
                            // text and must exist, or reading InnerText on null throws.
                            CreateAuthorizationInputXML(ulAuthID, ObjectID, ulAccessorID, objObjectTypeNode.InnerText, "EVERYONE", ulClauseID.ToString(), ulParentAuthID, objPrivilegeNode.InnerText, Convert.ToInt32(objPrivilegeValueNode.InnerText), ref strAuthorizationInputXML);
                            objOMError = CreateAuthorizationRecord(strAuthorizationInputXML);
                            if (objOMError != null)
                            {
                                return objOMError;
                            }
                            ulParentAuthID = ulAuthID;
                        }
                    }
                }
                return null;
            }
            catch (System.Exception Ex)
            {
                throw Ex;
            }

        }

        /// <summary>
        /// Function Gets the AssemblyInformation for ContainerID and ContainsID
        /// </summary>
        /// <param name="ObjectID"></param>
        /// <param name="AccessorID"></param>
        /// <param name="OutputXML"></param>
        /// <returns></returns>
        private OMError GetAssemblyInfo(ulong ObjectID, ulong AccessorID, ref string OutputXML)
        {
            OMError objOMError = null;

            try
            {
                string infotrace = null;
                string strObjectID = null;

                // The trace text is built before the TraceEnabled test but is written only when
                // tracing is on.
                strObjectID = "AccessorID: ";
                strObjectID += AccessorID.ToString();
                strObjectID += " ObjectID: ";
                strObjectID += ObjectID.ToString();

                infotrace = "Inside Authorization: GetAssemblyInfo Function Input Parameters: " + strObjectID;

                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(infotrace, "Authorization", TenantName, DateTime.Now);
                }

                //query the assembly table to check if already has a record
                objOMError = OMDataManager.DataProvider.AddClause("CONTAINERID", OMFieldDataType.Decimal, OMOperator.Equals, ObjectID.ToString(), OMConjunction.None);
                // The CONTAINERID clause with OMConjunction.None and the CONTAINSID clause joined
                // by And make the read below return the ALOM_ASSEMBLY rows linking ObjectID as
                // container to AccessorID as contained member.
                if (objOMError != null)
                {
                    return objOMError;
                }

                objOMError = OMDataManager.DataProvider.AddClause("CONTAINSID", OMFieldDataType.Decimal, OMOperator.Equals, AccessorID.ToString(), OMConjunction.And);
                if (objOMError != null)
                {
                    return objOMError;
                }

                // A read failure is reported as AccessorRoleNotFound, keeping the inner error's
                // type, exception object and XML.
                objOMError = OMDataManager.DataProvider.ReadAllRecord("Assembly", "ALOM_ASSEMBLY", null, ref OutputXML);
                if (objOMError != null)
                {
                    OMError objError = new OMError(OMErrorCodes.AccessorRoleNotFound, "Accessor Role not found", OMErrorObjectType.AccessorRole, "AccessorRole", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                    return objError;
                }

                // objOMError is null at this point, so an empty result returns null just like a
                // found one, and callers tell them apart by OutputXML.
                if ((OutputXML == "") || (OutputXML == null))
                {
                    return objOMError;
                }

                infotrace = null;
                infotrace = "End of Authorization: GetAssemblyInfo Function.";
                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(infotrace, "Authorization", TenantName, DateTime.Now);
                }

                return null;
            }

            catch(System.Exception Ex)
            {
                throw Ex;
            }
        }
    }
}
