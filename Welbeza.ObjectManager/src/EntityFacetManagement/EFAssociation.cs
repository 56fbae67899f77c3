/*
 * Keeps the ALOM_ASSOENTITYFACET rows that link entities to facets, working through an
 * OMDataManager whose DataProvider is given filter clauses with AddClause ahead of each read or
 * delete on that table. Associate validates the relationship type and the facet, writes the row,
 * and adds one row per allowed part when the facet is an assembly, with the assembly facet as
 * PARENTID. The disassociation methods read rows before deleting them, then remove facets that no
 * other entity still uses, recursing through parts. A method that finds OMDataManager null creates
 * one, commits on success and closes it in finally; nested calls on the same instance reuse it.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Specialized;
using System.IO;
using System.Data;
using System.Reflection;
using System.Text;
using Welbeza.Diagnostic;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.ETFTManagement;
using Welbeza.ObjectManager.OMCommon;

namespace Welbeza.ObjectManager.EntityFacetManagement 
{
    /// <summary>
    /// Uses OMDataManager, TenantName and InternalCall from ObjectManagerBase. Every public method
    /// returns null on success and an OMError otherwise, and hands results back through ref string
    /// parameters rather than return values.
    /// </summary>
    class EFAssociation: ObjectManagerBase
    {
        public EFAssociation()
        {
        }

        public EFAssociation(UInt64 UserID, String CurrentLanguage, String TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        {
        }

        /// <summary>
        /// When OMDataManager is already set at call time, the methods below neither create, commit
        /// nor close it, so the caller that owns it decides when its work is committed.
        /// </summary>
        public EFAssociation(DataManager DataManagerObj)
            : base(DataManagerObj)
        {
        }

        public EFAssociation(UInt64 UserID, String CurrentLanguage, String TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }

        /// This function is used to create an association between an Entity type and a Facet type .
        /// Input being passed to this function
        ///InputXML for Associate (EntityFacetAssociation Permited):
        ///<ENTITYFACETASSOCIATION>
        ///		<ENTITYID> Entity ID</ENTITYID>
        ///		<ENTITYTYPEID> EntityType ID</ENTITYTYPEID>
        ///		<FACETID> Facet ID </FACETID>
        ///		<FACETTYPEID> FacetType ID</FACETTYPEID>
        ///		<RELATIONSHIPTYPEID> Relationship Type ID</RELATIONSHIPTYPEID>
        ///	</ENTITYFACETASSOCIATION>

        /// Output returned by DBUtility
        /// Null  OR An Error object in all error cases.
        public OMError Associate(String InputXML)
        {

            //Variables
            OMError loOMErrorlocal = null;
            // Associate runs four steps on one data manager. It checks that the relationship type
            // is allowed between the entity type and the facet type, and verifies that the facet
            // row exists in its facet type's table. It then inserts the caller's XML as a row of
            // ALOM_ASSOENTITYFACET. When the facet is an assembly, it inserts one extra row for
            // each part whose type may also be linked to the entity type. Any failure returns an
            // OMError, and nothing is committed unless this call created the data manager.
            OMError loOMErrorlocal1 = null;
            OMError loOMErrorLocalRes = null;
            XmlDocument loXMLDoc = null;			//Input XML document
            XmlDocument loXMLDocAssem = null;		//Used to store Single assembly document XML		
            XmlDocument loXMLDocAssemAssociation = null;		//Preparing assembly xml to create association
            XmlNode loXMLNodeTemp = null;
            XmlNodeList loXMLNodeListTemp = null;
            XmlNode eachNode = null;
            Assembly loobjAssembly = null;
            string lsOutPutXML = null;
            string lsFacetXML = null;
            string lsContainingID = null;
            string lsContainingTypeID = null;
            string lsFacetID = null;
            string lsFacetTypeID = null;
            string lsContainsID = null;
            string lsContainsTypeID = null;
            string lsFacetTypeTableName = null;
            string lsFacetTypeTableKey = null;
            UInt64 llFacetID = 0;
            // llEntityID is filled from ENTITYTYPEID, not ENTITYID, because both validity checks
            // compare types. The entity's own ID stays as text in lsContainingID and is only
            // copied into the part rows.
            UInt64 llEntityID = 0;
            UInt64 llFacetTypeID = 0;
            UInt64 llRelationshipTypeID = 0;
            StringBuilder loMessage = null;
            // lbNeedToCommit marks that this call owns OMDataManager. Only then does it commit on
            // success and close in finally.
            bool lbNeedToCommit = false;
            bool lbValidAssociation = false;
            bool lbValidAssociationEx = false;

            try
            {
                // A null OMDataManager means no caller has opened a unit of work, so one is
                // created for TenantName. Any nested call made later on this instance sees it set
                // and leaves commit and close to this method.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                // loMessage is built only when tracing is on. The exit trace further down reuses
                // the same builder under the same TraceEnabled check.
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}", "Entered the Associate API of EFAssociation class in OM. Input Parameters InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                loXMLDoc = new XmlDocument();
                // LoadXml throws on malformed input. The exception is caught below and turned into
                // a logged ServerError OMError rather than propagating to the caller.
                loXMLDoc.LoadXml(InputXML);

                //Read data into variables for further usage
                loXMLNodeTemp = loXMLDoc.SelectSingleNode("ENTITYFACETASSOCIATION");
                // SelectSingleNode returns null for a missing element, so the InnerText access
                // throws and the catch returns an error. The root and all five child elements
                // ENTITYID, ENTITYTYPEID, FACETID, FACETTYPEID and RELATIONSHIPTYPEID are
                // therefore required.
                lsContainingID = loXMLNodeTemp.SelectSingleNode("ENTITYID").InnerText;
                lsContainingTypeID = loXMLNodeTemp.SelectSingleNode("ENTITYTYPEID").InnerText;
                lsFacetID = loXMLNodeTemp.SelectSingleNode("FACETID").InnerText;
                lsFacetTypeID = loXMLNodeTemp.SelectSingleNode("FACETTYPEID").InnerText;
                // Convert.ToUInt64 throws on empty text, on text that is not a whole number, and
                // on values outside the UInt64 range such as "-1" or "18446744073709551616". Each
                // of these ends in the catch as a ServerError.
                llRelationshipTypeID = Convert.ToUInt64(loXMLNodeTemp.SelectSingleNode("RELATIONSHIPTYPEID").InnerText);
                llFacetID = Convert.ToUInt64(lsFacetID);
                llEntityID = Convert.ToUInt64(lsContainingTypeID);
                llFacetTypeID = Convert.ToUInt64(lsFacetTypeID);
                //I. Check if the association is a valid association:
                //ContainingTypeID is the Containing EntityTypeID
                //ContainsTypeID is the FacetTypeID that needs to be linked with an EntityType
                //llRelationshipTypeID is the RelationshipTypeID
                IsAssociationValidEx(llEntityID, llFacetTypeID, llRelationshipTypeID, ref lbValidAssociation);
                // The relationship check runs before any database access for the row. An unknown
                // combination of entity type, facet type and relationship type therefore fails
                // with a ClientError and leaves the table untouched.
                if (lbValidAssociation == false)
                {
                    loOMErrorlocal = new OMError(OMErrorCodes.EntityFacet_Association_Creation_Failed, "Association Type Not Found", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ClientError);
                    return loOMErrorlocal;
                }
                //II. We need to verify if the FacetType is linked with either user defined entity (or) userdefined entity relationship type.
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred == false)
                {
                    // The facet existence check runs only when queries execute immediately; in a
                    // deferred batch it is skipped and the row is written without it.
                    // FacetType.Read returns the facet type's XML. TYPE/TABLENAME and
                    // TYPE/PRIMARYKEY in that XML name the table and key column that hold the
                    // facet records.
                    FacetType loFacetType = new FacetType(OMDataManager);
                    loOMErrorLocalRes = loFacetType.Read(llFacetTypeID, ref lsFacetXML);
                    if (loOMErrorLocalRes != null)
                    {
                        loOMErrorlocal = new OMError(OMErrorCodes.EntityFacet_Association_Creation_Failed, "Association Creation Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", loOMErrorLocalRes.ErrorType, loOMErrorLocalRes.ExceptionObject, loOMErrorLocalRes.ErrorXML);
                        return loOMErrorlocal;
                    }
                    XmlDocument loxmldocTemp = new XmlDocument();
                    loxmldocTemp.LoadXml(lsFacetXML);
                    lsFacetTypeTableName = loxmldocTemp.SelectSingleNode("TYPE/TABLENAME").InnerText;
                    lsFacetTypeTableKey = loxmldocTemp.SelectSingleNode("TYPE/PRIMARYKEY").InnerText;
                    // A single clause, key column equal to the facet ID, is added with
                    // OMConjunction.None because it is the whole filter for DoesRecordExist. For
                    // facet 42 the check passes only if that table has a row whose key is 42.
                    loOMErrorlocal = OMDataManager.DataProvider.AddClause(lsFacetTypeTableKey, OMFieldDataType.UInt64, OMOperator.Equal, lsFacetID.ToString(), OMConjunction.None);
                    if (loOMErrorlocal != null)
                    {
                        return loOMErrorlocal;
                    }
                    // lbValidAssociation is reused here and now reports whether the facet row
                    // exists. If it is false, a ClientError is returned before anything is
                    // inserted.
                    loOMErrorlocal = OMDataManager.DataProvider.DoesRecordExist(lsFacetTypeTableName, ref lbValidAssociation);
                    if (loOMErrorlocal != null)
                    {
                        loOMErrorlocal1 = new OMError(OMErrorCodes.EntityFacet_Association_Creation_Failed, "Association Creation Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", loOMErrorlocal.ErrorType, loOMErrorlocal.ExceptionObject, loOMErrorlocal.ErrorXML);
                        return loOMErrorlocal1;
                    }
                    if (lbValidAssociation == false)
                    {
                        loOMErrorlocal1 = new OMError(OMErrorCodes.EntityFacet_Association_Creation_Failed, "Association Creation Failed - Function name : Associate", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ClientError);
                        return loOMErrorlocal1;
                    }
                }
                //III. Create an association between Entity & Facet with the External Entity Type & Facet Type
                loOMErrorlocal = OMDataManager.DataProvider.CreateRecord("ALOM_ASSOENTITYFACET", loXMLDoc.InnerXml);
                // CreateRecord receives the caller's input document unchanged as the top-level
                // row. A failed insert is wrapped as an Association Creation Failed error that
                // keeps the provider's error type, exception and error XML, and the assembly step
                // is skipped.
                if (loOMErrorlocal != null)
                {
                    loOMErrorlocal1 = new OMError(OMErrorCodes.EntityFacet_Association_Creation_Failed, "Association Creation Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", loOMErrorlocal.ErrorType, loOMErrorlocal.ExceptionObject, loOMErrorlocal.ErrorXML);
                    return loOMErrorlocal1;
                }
                //IV. An internal entity could be an assembly with a containing entity.
                //Then all the associations linked down to that assembly has to be associated with the external entity i.e containing entity.
                loobjAssembly = new Assembly(OMDataManager);
                // The Assembly helper shares this data manager so its reads join the same unit of
                // work, and InternalCall is set on it as on every helper object this class builds.
                // ReadByType is asked for the assembly records of this facet under the kind
                // "FACET".
                loobjAssembly.InternalCall = true;
                loOMErrorlocal = loobjAssembly.ReadByType(llFacetID, "FACET", ref lsOutPutXML);
                if (loOMErrorlocal != null)				//Error Occurred
                {
                    // Only a ServerError stops the association. Any other error from ReadByType is
                    // ignored, and the method continues with whatever output it received.
                    if (loOMErrorlocal.ErrorType == OMErrorType.ServerError)
                    {
                        loOMErrorlocal1 = new OMError(OMErrorCodes.EntityFacet_Association_Creation_Failed, loOMErrorlocal.ErrorMessage, OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", loOMErrorlocal.ErrorType, loOMErrorlocal.ExceptionObject, loOMErrorlocal.ErrorXML);
                        return loOMErrorlocal1;
                    }
                }
                // A null or empty result means the facet has no parts, so only the top-level row
                // is written.
                if ((lsOutPutXML != "") && (lsOutPutXML != null))
                {
                    //Reading the required details out of the Containing XML
                    loXMLDocAssem = new XmlDocument();
                    loXMLDocAssem.LoadXml(lsOutPutXML);
                    loXMLNodeTemp = loXMLDocAssem.SelectSingleNode("ASSEMBLYCOLLECTION");
                    loXMLNodeListTemp = loXMLNodeTemp.SelectNodes("ASSEMBLY");
                    // Example: facet 500 is an assembly whose ASSEMBLY nodes list CONTAINSID 501
                    // with CONTAINSTYPEID 20 and RELATIONSHIPTYPEID 3. If the entity type may
                    // contain type 20 under relationship 3, a row is created with the containing
                    // entity's ENTITYID and ENTITYTYPEID, FACETID 501, FACETTYPEID 20 and PARENTID
                    // 500. Parts that fail the check are skipped without error.
                    if (loXMLNodeListTemp.Count > 0)
                    { //AssemblyId is present.
                        foreach (XmlNode eachNode_loopVariable in loXMLNodeListTemp)
                        {
                            eachNode = eachNode_loopVariable;
                            lsContainsTypeID = null;
                            lsContainsID = null;
                            lsContainsTypeID = eachNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                            lsContainsID = eachNode.SelectSingleNode("CONTAINSID").InnerText;

                            // Each part carries its own relationship type, which replaces
                            // llRelationshipTypeID. The top-level value has already been used by
                            // this point.
                            llRelationshipTypeID = Convert.ToUInt64(eachNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText);
                            //Check if the assembly facet type is an allowed association
                            //to the Entity Type by using the relationship type id
                            IsAssociationValidEx(llEntityID, Convert.ToUInt64(lsContainsTypeID), llRelationshipTypeID, ref lbValidAssociationEx);
                            // lbValidAssociationEx is overwritten by every IsAssociationValidEx
                            // call, so each part is judged on its own and an earlier result cannot
                            // leak into the next node.
                            if (lbValidAssociationEx == true)
                            {
                                //Preparing InputXML for ConatinerTypeXML
                                PrepareInputXMLForAssociation(lsContainingID, lsContainingTypeID, lsContainsID, lsContainsTypeID, lsFacetID, ref loXMLDocAssemAssociation);
                                //Then ready to verify the Assembly associations.
                                loOMErrorlocal = OMDataManager.DataProvider.CreateRecord("ALOM_ASSOENTITYFACET", loXMLDocAssemAssociation.InnerXml);
                                // The first failed part insert returns at once. Rows already
                                // created in this call, the top-level one included, stay
                                // uncommitted, because this early return skips the commit; finally
                                // still closes a data manager created here.
                                if (loOMErrorlocal != null)
                                {
                                    loOMErrorlocal1 = new OMError(OMErrorCodes.EntityFacet_Association_Creation_Failed, "Association Creation Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", loOMErrorlocal.ErrorType, loOMErrorlocal.ExceptionObject, loOMErrorlocal.ErrorXML);
                                    return loOMErrorlocal1;
                                }
                            }
                        }
                    }
                }

                // Commit happens only after every insert has succeeded, and only when this call
                // created the data manager. A caller that supplied one keeps control of its
                // commit.
                if (lbNeedToCommit == true)
                    OMDataManager.DataProvider.Commit();

                if (OMDataManager.TraceEnabled == true)
                {
                    // The builder created at entry under the same TraceEnabled check is cleared
                    // and reused for the exit trace.
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the Associate API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception loException)
            {
                // The builder may be null if tracing is off or if the exception came before it was
                // made, so it is created here when needed. The message records the method
                // signature and the raw input for the error log.
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}", "MethodName: public OMError Associate(String InputXML) InputXML: ", InputXML);
                // Every exception, whether from XML parsing, number conversion or a helper,
                // becomes a ServerError OMError that carries the exception. It is logged with
                // ExceptionTracing.LogError and returned instead of being rethrown.
                loOMErrorlocal = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorlocal);
                return loOMErrorlocal;
            }
            finally
            {
                // Close runs on every exit path, including early returns and the catch, but only
                // for a data manager this call created. A shared one stays open for its owner.
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// This function is used to disassociate a specific entity from all the association present.

        ///input is the EntityID
        ///output xml : In a success case, you will not get any xml document.
        ///Output :
        ///In error cases we will return an error object as we do in other functions with proper error ids and xml.        
        public OMError DisassociateFacets(UInt64 EntityID)
        {
            // Removes every top-level association of an entity, one facet at a time.
            // ReadByEntityID lists the rows, and Disassociate(EntityID, FacetID) deletes each one,
            // which may also delete facets left unused. Because this method sets OMDataManager
            // first when needed, the nested reads and deletes find it set and neither commit nor
            // close it, so the single commit happens here.
            OMError loOMErrorlocal = null;
            OMError loOMErrorlocalRes = null;
            XmlDocument loXMLDoc = null;
            XmlNodeList loXMLNodeTemp = null;
            string lsOutputXML = null;
            string lsFacetID = null;
            UInt64 llFacetID = 0;
            StringBuilder loMessage = null;
            bool lbNeedToCommit = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}", "Entered the DisassociateFacets API of EFAssociation class in OM. Input Parameters EntityID: ", EntityID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                // ReadByEntityID returns only rows whose PARENTID is 0, so the part rows that
                // Associate writes under an assembly are not among those listed here.
                loOMErrorlocalRes = ReadByEntityID(EntityID, ref lsOutputXML);
                // Any error from the read ends the method, ClientError included. ReadByEntityID
                // does not report an empty result as an error, so an entity with no associations
                // succeeds with nothing to do.
                if (loOMErrorlocalRes != null)
                { //Error Occurred
                    loOMErrorlocal = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, loOMErrorlocalRes.ErrorMessage, OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", loOMErrorlocalRes.ErrorType, loOMErrorlocalRes.ExceptionObject, loOMErrorlocalRes.ErrorXML);
                    return loOMErrorlocal;
                }
                else
                {
                    // Because OMDataManager is already set during this call, ReadByEntityID hands
                    // back the provider's XML as read rather than GenerateOutputXML output, and
                    // the collection path below is applied to that.
                    if ((lsOutputXML != "") && (lsOutputXML != null))
                    {
                        loXMLDoc = new XmlDocument();
                        loXMLDoc.LoadXml(lsOutputXML);
                        loXMLNodeTemp = loXMLDoc.SelectNodes("ENTITYFACETASSOCIATIONCOLLECTION/ENTITYFACETASSOCIATION");
                        //We have the Node List.. we need to go through all the nodes in for loop to
                        //disassociate all the nodes from this entity association
                        foreach (XmlNode eachNode in loXMLNodeTemp)
                        {
                            // Example: rows with FACETID 7 and 9 lead to Disassociate(EntityID, 7)
                            // and then Disassociate(EntityID, 9). If the second call fails, the
                            // first deletion stays in the uncommitted unit of work and the error
                            // is returned unchanged.
                            lsFacetID = eachNode.SelectSingleNode("FACETID").InnerText;
                            llFacetID = Convert.ToUInt64(lsFacetID);
                            loOMErrorlocal = Disassociate(EntityID, llFacetID);
                            if (loOMErrorlocal != null)
                            {
                                return loOMErrorlocal;
                            }
                        }
                    }
                }
                // Commit happens only when this call created the data manager and every
                // Disassociate call succeeded.
                if (lbNeedToCommit == true)
                    OMDataManager.DataProvider.Commit();

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the DisassociateFacets API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception loException)
            {
                // Any exception during reading or per-facet deletion becomes a logged ServerError
                // OMError. Finally then closes a data manager this call opened, without committing
                // it.
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}", "MethodName: public OMError DisassociateFacets(ulong EntityID) EntityID: ", EntityID.ToString());
                loOMErrorlocal = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorlocal);
                return loOMErrorlocal;
            }
            finally
            {
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// This function is used to disassociate a particular Facet from all the entities it is associated with.

        /// Input using which we do disassociate association:
        ///FacetID 
        ///Output returned by this function:  In a success case, you will not get any xml document.
        ///No new xml document is generated in OM.
        ///Output :
        ///In error cases we will return an error object as we do in other functions with proper error ids and xml.
        ///If there is no Facet data in the database system, we will return presently an error saying that no record present.
        public OMError DisassociateEnitites(UInt64 FacetID)
        {

            // Detaches a facet from every entity that uses it, following assembly parts downward
            // through DisassociateEntitiesAssociation, which does the reading and deleting
            // recursively. Both flags are passed by reference through the whole recursion.
            // lbReturnFlag ends true once the walk completes, and
            // lbDeleteIndividualAssociationFlag tells each level whether to delete its row.
            OMError loOMError = null;
            OMError loOMErrorLocal = null;
            bool lbReturnFlag = false;
            bool lbDeleteIndividualAssociationFlag = false;
            StringBuilder loMessage = null;
            bool lbNeedToCommit = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}", "Entered the DisassociateEnitites API of EFAssociation class in OM. Input Parameters FacetID: ", FacetID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                //1.Method used to disassociate Entities linked to this Facet.
                //Each Time we will call the ReadByParentID 
                //2.Call the ReadByFacetID to know all the children.
                //3.Then call the ReadByParentID again with Child as a facet id    until we get all the children.
                loOMError = DisassociateEntitiesAssociation(FacetID, ref lbReturnFlag, ref lbDeleteIndividualAssociationFlag);
                // An error from the recursion is returned unchanged. The walk may already have
                // deleted some rows before it failed, and those are not committed here.
                if (loOMError != null)
                {
                    return loOMError;
                }
                else
                {
                    // The commit needs both conditions: this call owns the data manager, and the
                    // recursion reported completion through lbReturnFlag.
                    if (lbNeedToCommit == true)
                    {
                        if (lbReturnFlag == true)
                            OMDataManager.DataProvider.Commit();
                    }
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the DisassociateEnitites API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                // Exceptions are logged as a ServerError with the facet ID in the message. Finally
                // closes an owned data manager without a commit.
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}", "MethodName: public OMError DisassociateEnitites(ulong FacetID) FacetID: ", FacetID.ToString());
                loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorLocal);
                return loOMErrorLocal;
            }
            finally
            {
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// Overloaded function.
        /// This function is used to disassociate a specific entity from a specific facet association.

        /// Input using which we do disassociation:
        ///EntityID ,FacetID 

        /// Output returned by this function:
        ///In a success case, you will not get any xml document.
        ///No new xml document is generated in OM.

        ///Output :
        ///In error cases we will return an error object as we do in other functions with proper error ids and xml.
        ///
        public OMError Disassociate(UInt64 EntityID, UInt64 FacetID)
        {

            // Wraps DisassociateAssociation, adding ownership of the data manager, tracing and the
            // commit. DisassociateAssociation deletes the row for this entity and facet and may
            // delete the facet itself. The AssemblyFacetID argument is passed as 0.
            // lbDeleteFacetFlag reports whether the facet was removed, but this method does not
            // pass that back to its caller.
            OMError loOMError = null;
            OMError loOMErrorLocal = null;
            bool lbReturnFlag = false;
            bool lbDeleteFacetFlag = false;
            StringBuilder loMessage = null;
            bool lbNeedToCommit = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}{2}{3}", "Entered the Disassociate API of EFAssociation class in OM. Input Parameters EntityID: ", EntityID.ToString(), "FacetID: ", FacetID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                loOMError = DisassociateAssociation(EntityID, FacetID, 0, ref lbReturnFlag, ref lbDeleteFacetFlag);
                if (loOMError != null)
                {
                    return loOMError;
                }
                else
                {
                    // Commit requires that this call created the data manager and that
                    // DisassociateAssociation finished, which it signals by setting lbReturnFlag.
                    if (lbNeedToCommit == true)
                    {
                        if (lbReturnFlag == true)
                            OMDataManager.DataProvider.Commit();
                    }
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the Disassociate API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                // The catch records the entity and facet IDs in the logged ServerError, and
                // finally closes an owned data manager uncommitted.
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError DisassociateEnitites(ulong EntityID, ulong FacetID) EntityID: ", EntityID.ToString(), "FacetID: ", FacetID.ToString());
                loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorLocal);
                return loOMErrorLocal;
            }
            finally
            {
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// Overloaded function.
        /// This function is used to disassociate a specific entity from a specific facet association.

        /// Input using which we do disassociation:
        ///EntityID,EntityTypeID,FacetTypeID

        /// Output returned by this function:
        ///In a success case, you will not get any xml document.
        ///No new xml document is generated in OM.

        ///Output :
        ///In error cases we will return an error object as we do in other functions with proper error ids and xml.
        ///
        public OMError Disassociate(UInt64 EntityID, UInt64 EntityTypeID, UInt64 FacetTypeID)
        {

            // Deletes the association rows matching an entity, its entity type and a facet type in
            // one DeleteRecord call. It leaves facets and assembly parts alone and records nothing
            // for deferred batches. Three clauses are chained with And and closed with None, so a
            // row must match all three values. For entity 10, type 4 and facet type 20, only rows
            // with exactly those values are removed, whatever their FACETID.
            OMError loOMErrorlocalRes = null;
            OMError loOMErrorlocal = null;
            StringBuilder loMessage = null;
            bool lbNeedToCommit = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}{2}{3}", "Entered the Disassociate API of EFAssociation class in OM. Input Parameters EntityID: ", EntityID.ToString(), "EntityTypeID: ", EntityTypeID.ToString(), "FacetTypeID: ", FacetTypeID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                //Set the ENTITYID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Set the ENTITYTYPEID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.UInt64, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.And);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Set the FACETTYPEID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.UInt64, OMOperator.Equal, FacetTypeID.ToString(), OMConjunction.None);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Call dal to delete the ASSOCIATIONID
                loOMErrorlocal = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSOENTITYFACET");
                // A failed delete returns a ServerError that carries only the provider's
                // exception, whereas clause errors above are returned as the provider gives them.
                if (loOMErrorlocal != null)
                {
                    loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Entity Facet Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loOMErrorlocal.ExceptionObject, null);
                    return loOMErrorlocalRes;
                }
                // Commit is limited to a data manager this call created.
                if (lbNeedToCommit == true && loOMErrorlocal == null)
                {
                    OMDataManager.DataProvider.Commit();
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the Disassociate API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Disassociate(ulong EntityID, ulong EntityTypeID, ulong FacetTypeID) EntityID: ", EntityID.ToString(), "EntityTypeID: ", EntityTypeID.ToString(), "FacetTypeID: ", FacetTypeID.ToString());
                loOMErrorlocal = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorlocal);
                return loOMErrorlocal;
            }
            finally
            {
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// Overloaded function.
        /// This function is used to disassociate a specific association based on the relationshitype with the facets

        /// Input using which we do disassociation:
        ///EntityID,EntityTypeID, FacetTypeID

        /// Output returned by this function:
        ///In a success case, you will not get any xml document.
        ///No new xml document is generated in OM.

        ///Output :
        ///In error cases we will return an error object as we do in other functions with proper error ids and xml.
        ///
        public OMError DisassociateEx(UInt64 EntityID, UInt64 EntityTypeID, UInt64 FacetTypeID, UInt64 RelationshipTypeID)
        {

            // Removes an entity's associations of one relationship type, then deletes each facet
            // they pointed to that no other entity still links to under the same facet type. It
            // does not check, create, commit or close OMDataManager. It therefore expects an
            // instance whose data manager is already set; otherwise the first access throws and
            // comes back as an error. The caller owns the commit, and exceptions are returned
            // without being logged.
            OMError loOMErrorlocalRes = null;
            OMError loOMErrorlocal = null;
            StringBuilder loMessage = null;
            string lsAssociationsXML = null;
            XPathDocument xmldoc;
            XPathNavigator nav;
            XPathNodeIterator myNodeIter;
            UInt64 llFacetId = 0;
            bool lbIsFacetAssociated = false;
            Facet loFacet = null;

            try
            {
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}{2}{3}", "Entered the Disassociate API of EFAssociation class in OM. Input Parameters EntityID: ", EntityID.ToString(), "EntityTypeID: ", EntityTypeID.ToString(), "FacetTypeID: ", FacetTypeID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                //Read the row associated with an entity 
                loOMErrorlocal = ReadByEntityIDEx(EntityID, RelationshipTypeID, ref lsAssociationsXML);
                // The rows are read before the delete because their FACETID values are still
                // needed after the rows are gone, to decide which facets to remove.
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Delete the association record
                loOMErrorlocal = DeleteAssociations(EntityID, RelationshipTypeID);
                // DeleteAssociations uses the same entity and relationship type filter as the read
                // just done.
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Check if this facet is associated with any entity
                if ((!string.IsNullOrEmpty(lsAssociationsXML)))
                {
                    // XPathDocument gives a read-only navigator. The path with a leading // finds
                    // ENTITYFACETASSOCIATION rows under the collection element wherever that
                    // element sits.
                    xmldoc = new XPathDocument(new StringReader(lsAssociationsXML));
                    nav = xmldoc.CreateNavigator();
                    myNodeIter = nav.Select("//ENTITYFACETASSOCIATIONCOLLECTION/ENTITYFACETASSOCIATION");
                    // The Facet helper is created only when at least one row exists, which is also
                    // the only case in which the loop body runs and uses it.
                    if (myNodeIter.Count > 0)
                    {
                        loFacet = new Facet(OMDataManager);
                    }
                    while (myNodeIter.MoveNext())
                    {
                        //Get the FacetId
                        llFacetId = Convert.ToUInt64(myNodeIter.Current.SelectSingleNode("FACETID").Value);

                        //Check if there are other entities associated with this facet id by the same facet
                        //type then skip else the facet record also will be deleted
                        lbIsFacetAssociated = false;
                        // The flag is reset before each call because CheckAssociations only ever
                        // sets it to true. Example: if facet 55 of type 20 is still linked to
                        // entity 11, the flag becomes true and the facet is kept. If no row with
                        // FACETID 55, FACETTYPEID 20 and a different ENTITYID remains,
                        // Facet.Delete(55, 20) runs.
                        loOMErrorlocal = CheckAssociations(EntityID, llFacetId, FacetTypeID, ref lbIsFacetAssociated);
                        if (loOMErrorlocal != null)
                        {
                            return loOMErrorlocal;
                        }
                        if (!lbIsFacetAssociated)
                        {
                            loOMErrorlocal = loFacet.Delete(llFacetId, FacetTypeID);
                            if (loOMErrorlocal != null)
                            {
                                return loOMErrorlocal;
                            }
                        }
                    }
                }
                // Every non-null result above has already returned early, so this return passes
                // back the null left by the last successful step.
                return loOMErrorlocal;
            }
            catch (Exception loException)
            {
                // Exceptions become a ServerError whose error XML is simply the exception message.
                loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loException.Message);
                return loOMErrorlocalRes;
            }
        }

        private OMError DeleteAssociations(UInt64 EntityID, UInt64 RelationshipTypeID)
        {
            // Deletes every ALOM_ASSOENTITYFACET row for the entity and relationship type, with no
            // trace, commit or deferred-batch tracking; the caller supplies the data manager and
            // the transaction. The ENTITYID clause is joined with And to the RELATIONSHIPTYPEID
            // clause, which closes the filter. Errors from a clause or from the delete are
            // returned as the provider gives them.
            OMError loOMErrorlocal;
            OMError loOMErrorlocalRes = null;

            try
            {
                //Set the ENTITYID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Set the RELATIONSHIPTYPEID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.UInt64, OMOperator.Equal, RelationshipTypeID.ToString(), OMConjunction.None);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Call dal to delete the ASSOCIATIONID
                loOMErrorlocal = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSOENTITYFACET");
                return loOMErrorlocal;
            }
            catch (Exception loException)
            {
                loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loException.Message.ToString());
                return loOMErrorlocalRes;
            }
        }

        private OMError CheckAssociations(UInt64 EntityID, UInt64 FacetID, UInt64 FacetTypeID, ref bool IsFacetAssociated)
        {

            // Sets IsFacetAssociated to true when any row links FacetID under FacetTypeID to an
            // entity other than EntityID, and never sets it to false, so the caller initialises
            // it. Example: with EntityID 10 and rows (entity 10, facet 55, type 20) and (entity
            // 11, facet 55, type 20), one row matches and the flag becomes true. With only the
            // first row, the flag stays as the caller set it.
            OMError loOMErrorlocal = null;
            XPathDocument xmldoc;
            XPathNavigator nav;
            XPathNodeIterator myNodeIter;
            string lsAssociationsXML = null;
            try
            {
                //Set the ENTITYID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.NotEqual, EntityID.ToString(), OMConjunction.And);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Set the FACETID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("FACETID", OMFieldDataType.UInt64, OMOperator.Equal, FacetID.ToString(), OMConjunction.And);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Set the FACETTYPEID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.UInt64, OMOperator.Equal, FacetTypeID.ToString(), OMConjunction.None);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Call dal to read the records
                loOMErrorlocal = OMDataManager.DataProvider.ReadAllRecord("ENTITYFACETASSOCIATION", "ALOM_ASSOENTITYFACET", null, ref lsAssociationsXML);
                // The result of ReadAllRecord stays in loOMErrorlocal, and that is what both
                // return statements below hand back.
                if (!string.IsNullOrEmpty(lsAssociationsXML))
                {
                    xmldoc = new XPathDocument(new StringReader(lsAssociationsXML));
                    nav = xmldoc.CreateNavigator();
                    myNodeIter = nav.Select("//ENTITYFACETASSOCIATIONCOLLECTION/ENTITYFACETASSOCIATION");
                    // XPathNodeIterator.Count covers every match, so a single remaining row is
                    // enough to mark the facet as still associated.
                    if (myNodeIter.Count > 0)
                    {
                        IsFacetAssociated = true;
                        return loOMErrorlocal;
                    }
                }
                return loOMErrorlocal;
            }
            catch (Exception loException)
            {
                loOMErrorlocal = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Check Association Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loException.Message);
                return loOMErrorlocal;
            }
        }
        #region DB_FUNCTIONS

        /// This function is used to read all the associations with the a specific parent ID.

        /// Input being passed to this function

        ///OUTPUT                       
        ///Output XML returned by the function.
        ///InputXML for Read function :
        ///<ENTITYFACETASSOCIATION>             
        ///		<ENTITYID></ENTITYID>
        ///		<PARENTID></PARENTID>	
        ///</ENTITYFACETASSOCIATION>       
        ///Null  OR    An Error object in all error cases.
        public OMError ReadByParentID(UInt64 EntityID, UInt64 ParentID, ref String OutputXML)
        {
            //Variables
            OMError loOMError = null;
            // Lists one entity's rows whose PARENTID equals the given facet, which are the part
            // rows Associate writes under an assembly facet. An empty result is reported as an
            // EntityFacet_Association_NotFound ClientError. DisassociateEntitiesAssociation
            // tolerates that error because it stops only on a ServerError.
            OMError loOMErrorLocal = null;
            StringBuilder loMessage = null;
            StringCollection loColNames = null;
            OMCommon.OMCommon loOMCommonObj = null;
            string lsValuesXML = null;
            bool lbNeedToCommit = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}{2}{3}", "Entered the ReadByParentID API of EFAssociation class in OM. Input Parameters EntityID: ", EntityID.ToString(), "ParentID: ", ParentID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                //Set the EntityID field
                loOMError = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
                // ENTITYID is joined with And to the PARENTID clause, which ends the filter with
                // None, so both must match.
                if (loOMError != null)
                {
                    return loOMError;
                }
                //Set the PARENTID field
                loOMError = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.UInt64, OMOperator.Equal, ParentID.ToString(), OMConjunction.None);
                if (loOMError != null)
                {
                    return loOMError;
                }
                //Call dal to read the records
                loOMError = OMDataManager.DataProvider.ReadAllRecord("ENTITYFACETASSOCIATION", "ALOM_ASSOENTITYFACET", null, ref lsValuesXML);
                if (loOMError != null)
                {
                    // A read failure is wrapped as a read-failed error that keeps the provider's
                    // error type and exception but no error XML.
                    loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", loOMError.ErrorType, loOMError.ExceptionObject, null);
                    return loOMErrorLocal;
                }
                else
                {
                    // On an empty result OutputXML is left untouched, so a caller that reuses a
                    // variable across calls must clear it first, as
                    // DisassociateEntitiesAssociation does.
                    if (lsValuesXML == null || lsValuesXML == "")
                    {
                        loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_NotFound, "Entity Facet Association Not Found", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", OMErrorType.ClientError);
                        return loOMErrorLocal;
                    }
                    else
                    {
                        // GenerateOutputXML, with ALOM_ASSOENTITYFACET as the only name, reshapes
                        // the result only for a top-level call that owns the data manager and is
                        // not marked InternalCall. Nested and internal callers get the provider's
                        // XML unchanged, which is the form the collection paths elsewhere in this
                        // class are applied to.
                        if (lbNeedToCommit == true && InternalCall == false)
                        {
                            loOMCommonObj = new OMCommon.OMCommon(OMDataManager);
                            loOMCommonObj.InternalCall = true;									//For not disposing the Transaction this is used
                            loColNames = new StringCollection();
                            loColNames.Add("ALOM_ASSOENTITYFACET");
                            loOMCommonObj.GenerateOutputXML(loColNames, "", lsValuesXML, ref OutputXML);
                        }
                        else
                        {
                            OutputXML = lsValuesXML;
                        }
                    }
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the ReadByParentID API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError ReadByParentID(ulong EntityID, ulong ParentID, ref String OutputXML) EntityID: ", EntityID.ToString(), "ParentID: ", ParentID.ToString());
                loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorLocal);
                return loOMErrorLocal;
            }
            finally
            {
                // Close only a data manager this call created, on every exit path including the
                // NotFound return.
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// This function is used to read all the associations for a particular facet id.
        /// Input being passed to this function
        ///Inputxml :
        ///<ENTITYFACETASSOCIATION>             
        ///		<FACETID></FACETID>
        ///</ENTITYFACETASSOCIATION>
        ///OUTPUT
        ///Output XML returned 
        ///Null  OR    An Error object in all error cases.
        public OMError ReadByFacetID(UInt64 FacetID, ref String OutputXML)
        {
            //Variables
            OMError loOMError = null;
            // Lists every row that points at a facet, across all entities and parent levels. In a
            // deferred batch, rows already recorded as deleted are left out.
            // GetAssociationIdForDeletedRecords returns their ASSOCIATIONID values for this
            // FACETID, and a NotIn clause excludes them, so a batch that deletes rows and then
            // reads again does not see the rows it has already deleted.
            OMError loOMErrorLocal = null;
            StringBuilder loMessage = null;
            StringCollection loColNames = null;
            OMCommon.OMCommon loOMCommonObj = null;
            string lsValuesXML = null;
            bool lbNeedToCommit = false;
            string lsAssocIds = null;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}", "Entered the ReadByFacetID API of EFAssociation class in OM. Input Parameters FacetID: ", FacetID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                {
                    // The lookup filter is the text "FACETID=" followed by the number, for example
                    // "FACETID=7".
                    loOMError = OMDataManager.DataProvider.obj_DeferredQueryData.GetAssociationIdForDeletedRecords(DeferredQueryDataTableName.ASSOCIATION, "FACETID=" + FacetID, ref lsAssocIds);
                    if (loOMError != null)
                        return loOMError;
                    // With no deleted IDs, the FACETID clause ends the chain with None. Otherwise
                    // it is joined with And to the NotIn clause on ASSOCIATIONID, which then ends
                    // the chain.
                    if (string.IsNullOrEmpty(lsAssocIds) == true)
                    {
                        //Set the FacetID field
                        loOMError = OMDataManager.DataProvider.AddClause("FACETID", OMFieldDataType.UInt64, OMOperator.Equal, FacetID.ToString(), OMConjunction.None);
                        if (loOMError != null)
                        {
                            return loOMError;
                        }
                    }
                    else
                    {
                        //Set the FacetID field
                        loOMError = OMDataManager.DataProvider.AddClause("FACETID", OMFieldDataType.UInt64, OMOperator.Equal, FacetID.ToString(), OMConjunction.And);
                        if (loOMError != null)
                        {
                            return loOMError;
                        }
                        loOMError = OMDataManager.DataProvider.AddClause("ASSOCIATIONID", OMFieldDataType.UInt64, OMOperator.NotIn, lsAssocIds, OMConjunction.None);
                        if (loOMError != null)
                        {
                            return loOMError;
                        }
                    }
                }
                else
                {
                    //Set the FacetID field
                    loOMError = OMDataManager.DataProvider.AddClause("FACETID", OMFieldDataType.UInt64, OMOperator.Equal, FacetID.ToString(), OMConjunction.None);
                    if (loOMError != null)
                    {
                        return loOMError;
                    }
                }

                //Call dal to read the records
                loOMError = OMDataManager.DataProvider.ReadAllRecord("ENTITYFACETASSOCIATION", "ALOM_ASSOENTITYFACET", null, ref lsValuesXML);
                if (loOMError != null)
                {
                    // Read failures keep the provider's error type, so a ServerError here still
                    // stops the callers that check only for that type.
                    loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", loOMError.ErrorType, loOMError.ExceptionObject, null);
                    return loOMErrorLocal;
                }
                else
                {
                    // An empty read is a ClientError here. DisassociateAssociation and
                    // DisassociateEntitiesAssociation ignore it and treat the facet as having no
                    // rows.
                    if (lsValuesXML == "" || lsValuesXML == null)
                    {
                        loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_NotFound, "Entity Facet Association Not Found", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", OMErrorType.ClientError);
                        return loOMErrorLocal;
                    }
                    else
                    {
                        if (lbNeedToCommit == true && InternalCall == false)
                        {
                            loOMCommonObj = new OMCommon.OMCommon(OMDataManager);
                            loOMCommonObj.InternalCall = true;									//For not disposing the Transaction this is used
                            loColNames = new StringCollection();
                            loColNames.Add("ALOM_ASSOENTITYFACET");
                            loOMCommonObj.GenerateOutputXML(loColNames, "", lsValuesXML, ref OutputXML);
                        }
                        else
                        {
                            OutputXML = lsValuesXML;
                        }
                    }
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the ReadByFacetID API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}", "MethodName: public OMError ReadByFacetID(ulong FacetID, ref String OutputXML) FacetID: ", FacetID.ToString());
                loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorLocal);
                return loOMErrorLocal;
            }
            finally
            {
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// This function is used to read all the associations for a particular entity id.

        /// Input being passed to this function
        ///InputXML for 
        ///<ENTITYFACETASSOCIATION>             
        ///		<ENTITYID></ENTITYID>
        ///</ENTITYFACETASSOCIATION>

        /// Output returned by this function
        ///Null  OR    An Error object in all error cases.
        public OMError ReadByEntityID(UInt64 EntityID, ref String OutputXML)
        {
            // Lists an entity's top-level associations, those with PARENTID 0, and in a deferred
            // batch excludes the ones already recorded as deleted. It never reports an empty
            // result as an error, so callers test OutputXML for null or empty themselves, as
            // DisassociateFacets does.
            OMError loOMError = null;
            OMError loOMErrorLocal = null;
            StringBuilder loMessage = null;
            StringCollection loColNames = null;
            OMCommon.OMCommon loOMCommonObj = null;
            string lsValuesXML = null;
            bool lbNeedToCommit = false;
            string lsAssocIds = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}", "Entered the ReadByEntityID API of EFAssociation class in OM. Input Parameters EntityID: ", EntityID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                //Set the EntityID field
                loOMError = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
                if (loOMError != null)
                {
                    return loOMError;
                }
                // The ENTITYID clause was added with And, so each branch must add at least one
                // more clause. The PARENTID clause ends the chain with None, unless the NotIn
                // clause on ASSOCIATIONID follows it and ends the chain instead.
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                {
                    // The deleted-record lookup uses "ENTITYID=" followed by the number, for
                    // example "ENTITYID=10", in the same form as the facet filter in
                    // ReadByFacetID.
                    loOMError = OMDataManager.DataProvider.obj_DeferredQueryData.GetAssociationIdForDeletedRecords(DeferredQueryDataTableName.ASSOCIATION, "ENTITYID=" + EntityID, ref lsAssocIds);
                    if (loOMError != null)
                        return loOMError;
                    if (string.IsNullOrEmpty(lsAssocIds) == false)
                    {
                        //Set the PARENTID field
                        loOMError = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.UInt64, OMOperator.Equal, "0", OMConjunction.And);
                        if (loOMError != null)
                        {
                            return loOMError;
                        }
                        loOMError = OMDataManager.DataProvider.AddClause("ASSOCIATIONID", OMFieldDataType.UInt64, OMOperator.NotIn, lsAssocIds, OMConjunction.None);
                        if (loOMError != null)
                        {
                            return loOMError;
                        }
                    }
                    else
                    {
                        //Set the PARENTID field
                        loOMError = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.UInt64, OMOperator.Equal, "0", OMConjunction.None);
                        if (loOMError != null)
                        {
                            return loOMError;
                        }
                    }
                }
                else
                {
                    //Set the PARENTID field
                    loOMError = OMDataManager.DataProvider.AddClause("PARENTID", OMFieldDataType.UInt64, OMOperator.Equal, "0", OMConjunction.None);
                    if (loOMError != null)
                    {
                        return loOMError;
                    }
                }

                //Call dal to read the records
                loOMError = OMDataManager.DataProvider.ReadAllRecord("ENTITYFACETASSOCIATION", "ALOM_ASSOENTITYFACET", null, ref lsValuesXML);
                if (loOMError != null)
                {
                    loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", loOMError.ErrorType, loOMError.ExceptionObject, null);
                    return loOMErrorLocal;
                }
                else
                {
                    // No empty check comes first, so an empty read still goes through the same
                    // choice between formatting and passing the XML through.
                    if (lbNeedToCommit == true && InternalCall == false)
                    {
                        loOMCommonObj = new OMCommon.OMCommon(OMDataManager);
                        loOMCommonObj.InternalCall = true;								//For not disposing the Transaction this is used
                        loColNames = new StringCollection();
                        loColNames.Add("ALOM_ASSOENTITYFACET");
                        loOMCommonObj.GenerateOutputXML(loColNames, "", lsValuesXML, ref OutputXML);
                    }
                    else
                    {
                        OutputXML = lsValuesXML;
                    }
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the ReadByEntityID API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}", "MethodName: public OMError ReadByEntityID(ulong EntityID, ref String OutputXML) EntityID: ", EntityID.ToString());
                loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorLocal);
                return loOMErrorLocal;
            }
            finally
            {
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// This function is used to read all the associations for a particular EntityID.
        /// Input being passed to this function
        ///<ENTITYFACETASSOCIATION>             
        ///		<ENTITYID></ENTITYID>
        ///</ENTITYFACETASSOCIATION>
        /// Output is a XML document containg details of the association
        ///Null  OR    An Error object in all error cases.
        public OMError ReadByEntityIDEx(UInt64 EntityID, UInt64 RelationshipTypeId, ref String AssociationXML)
        {
            // Reads all rows for an entity and relationship type into AssociationXML. It does no
            // formatting, no empty check and no commit or close, and it relies on OMDataManager
            // already being set; it serves as the read step of DisassociateEx. Errors from the
            // clauses or the read are returned as the provider gives them, and exceptions become
            // an unlogged ServerError.
            OMError loOMErrorlocal = null;
            OMError loOMErrorlocalRes = null;
            StringBuilder loMessage = null;

            try
            {
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}", "Entered the ReadByEntityIDEx API of EFAssociation class in OM. Input Parameters EntityID: ", EntityID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                //Set the EntityID field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Set the RelationshipTypeId field
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.UInt64, OMOperator.Equal, RelationshipTypeId.ToString(), OMConjunction.None);
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                //Call dal to read the records
                loOMErrorlocal = OMDataManager.DataProvider.ReadAllRecord("ENTITYFACETASSOCIATION", "ALOM_ASSOENTITYFACET", null, ref AssociationXML);
                // On success AssociationXML holds the provider's XML, which may be empty when the
                // entity has no rows of that relationship type.
                if (loOMErrorlocal != null)
                {
                    return loOMErrorlocal;
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the ReadByEntityIDEx API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", OMErrorType.ServerError, loException, loException.Message);
                return loOMErrorlocalRes;
            }
        }

        /// This function is used to read all the associations for a particular association type.

        /// Input being passed to this function
        ///<ENTITYFACETASSOCIATION>             
        ///		<ENTITYTYPEID></ENTITYTYPEID>
        ///		<FACETTYPEID></FACETTYPEID>        
        ///</ENTITYFACETASSOCIATION>

        /// OUTPUT                                
        ///Null  OR    An Error object in all error cases.
        public OMError ReadAssociationByType(UInt64 EntityTypeID, UInt64 FacetTypeID, ref String OutputXML)
        {
            //Variables
            OMError loOMError = null;
            // Lists every row linking any entity of one type to any facet of another, for example
            // all rows with ENTITYTYPEID 4 and FACETTYPEID 20. It follows the same ownership,
            // empty-result and formatting rules as ReadByParentID.
            OMError loOMErrorLocal = null;
            StringBuilder loMessage = null;
            StringCollection loColNames = null;
            OMCommon.OMCommon loOMCommonObj = null;
            string lsValuesXML = null;
            bool lbNeedToCommit = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}{2}{3}", "Entered the ReadAssociationByType API of EFAssociation class in OM. Input Parameters EntityTypeID: ", EntityTypeID.ToString(), " FacetTypeID: ", FacetTypeID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                //Set the ENTITYTYPEID field
                loOMError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.UInt64, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.And);
                if (loOMError != null)
                {
                    return loOMError;
                }
                //Set the FACETTYPEID field
                loOMError = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.UInt64, OMOperator.Equal, FacetTypeID.ToString(), OMConjunction.None);
                if (loOMError != null)
                {
                    return loOMError;
                }
                //Call dal to read the records
                loOMError = OMDataManager.DataProvider.ReadAllRecord("ENTITYFACETASSOCIATION", "ALOM_ASSOENTITYFACET", null, ref lsValuesXML);
                if (loOMError != null)
                {
                    loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", loOMError.ErrorType, loOMError.ExceptionObject, null);
                    return loOMErrorLocal;
                }
                else
                {
                    // An empty result is a NotFound ClientError rather than success with empty
                    // output.
                    if (lsValuesXML == "" || lsValuesXML == null)
                    {
                        loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_NotFound, "Entity Facet Association Not Found", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", OMErrorType.ClientError);
                        return loOMErrorLocal;
                    }
                    else
                    {
                        if (lbNeedToCommit == true && InternalCall == false)
                        {
                            loOMCommonObj = new OMCommon.OMCommon(OMDataManager);
                            loOMCommonObj.InternalCall = true;								//For not disposing the Transaction this is used
                            loColNames = new StringCollection();
                            loColNames.Add("ALOM_ASSOENTITYFACET");
                            loOMCommonObj.GenerateOutputXML(loColNames, "", lsValuesXML, ref OutputXML);
                        }
                        else
                        {
                            OutputXML = lsValuesXML;
                        }
                    }
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the ReadAssociationByType API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError ReadAssociationByType(ulong EntityTypeID, ulong FacetTypeID, ref String OutputXML) EntityTypeID: ", EntityTypeID.ToString(), " FacetTypeID: ", FacetTypeID.ToString());
                loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "EntityFacetAssociaiton", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorLocal);
                return loOMErrorLocal;
            }
            finally
            {
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// This function is used to read the complete entity facet association made so far. It returns all the complete association.
        /// Input being passed to this function
        ///Inputxml :
        ///<ENTITYFACETASSOCIATION>             
        ///		<ENTITYID></ENTITYID>
        ///		<FACETID></FACETID>
        ///</ENTITYFACETASSOCIATION>
        /// OUTPUT                                
        ///Null  OR    An Error object in all error cases.
        public OMError Read(UInt64 EntityID, UInt64 FacetID, ref String OutputXML)
        {
            //Variables
            OMError loOMError = null;
            // Reads the association between one entity and one facet with ReadRecord rather than
            // ReadAllRecord. DisassociateAssociation selects ENTITYFACETASSOCIATION/FACETTYPEID
            // directly from this output. An empty result is a ClientError, so a missing pair stops
            // DisassociateAssociation before anything is deleted.
            OMError loOMErrorLocal = null;
            StringBuilder loMessage = null;
            StringCollection loColNames = null;
            OMCommon.OMCommon loOMCommonObj = null;
            string lsValuesXML = null;
            bool lbNeedToCommit = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    lbNeedToCommit = true;
                }

                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage = new StringBuilder();
                    loMessage.AppendFormat("{0}{1}" + "{2}{3}", "Entered the Read API of EFAssociation class in OM. Input Parameters EntityID: ", EntityID.ToString(), " FacetID: ", FacetID.ToString());
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                //Set the EntityID field
                loOMError = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
                if (loOMError != null)
                {
                    return loOMError;
                }
                //Set the FacetID field
                loOMError = OMDataManager.DataProvider.AddClause("FACETID", OMFieldDataType.UInt64, OMOperator.Equal, FacetID.ToString(), OMConjunction.None);
                if (loOMError != null)
                {
                    return loOMError;
                }
                //Call dal to read the records
                loOMError = OMDataManager.DataProvider.ReadRecord("ENTITYFACETASSOCIATION", "ALOM_ASSOENTITYFACET", null, ref lsValuesXML);
                // Read failures are wrapped with the provider's error type and exception. The
                // NotFound case below is kept separate, so callers can tell the two apart by error
                // code.
                if (loOMError != null)
                {
                    loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", loOMError.ErrorType, loOMError.ExceptionObject, null);
                    return loOMErrorLocal;
                }
                else
                {
                    if (lsValuesXML == null || lsValuesXML == "")
                    {
                        loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_NotFound, "Entity Facet Association Not Found", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ClientError);
                        return loOMErrorLocal;
                    }
                    else
                    {
                        if (lbNeedToCommit == true && InternalCall == false)
                        {
                            loOMCommonObj = new OMCommon.OMCommon(OMDataManager);
                            loOMCommonObj.InternalCall = true;								//For not disposing the Transaction this is used
                            loColNames = new StringCollection();
                            loColNames.Add("ALOM_ASSOENTITYFACET");
                            loOMCommonObj.GenerateOutputXML(loColNames, "", lsValuesXML, ref OutputXML);
                        }
                        else
                        {
                            OutputXML = lsValuesXML;
                        }
                    }
                }
                if (OMDataManager.TraceEnabled == true)
                {
                    loMessage.Remove(0, loMessage.Length);
                    loMessage.AppendFormat("Leaving the Read API of EFAssociation class in OM");
                    ExceptionTracing.TraceLog(loMessage.ToString(), "EFASSOCIATION", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception loException)
            {
                if (loMessage != null)
                    loMessage.Remove(0, loMessage.Length);
                else
                    loMessage = new StringBuilder();
                loMessage.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Read(ulong EntityID, ulong FacetID, ref String OutputXML) EntityID: ", EntityID.ToString(), " FacetID: ", FacetID.ToString());
                loOMErrorLocal = new OMError(OMErrorCodes.EntityFacet_Association_Read_Failed, "Entity Facet Association Read Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, loMessage.ToString());
                ExceptionTracing.LogError(TenantName, loOMErrorLocal);
                return loOMErrorLocal;
            }
            finally
            {
                if (lbNeedToCommit == true)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        #endregion

        #region "Special APIs- Internal"

        /// This function is used to disassociate a specific Facet from all the entities it is associated with.

        /// Input using which we do disassociate association:
        ///FacetID 
        ///Output returned by this function:  In a success case, you will not get any xml document.
        ///No new xml document is generated in OM.
        private OMError DisassociateEntitiesAssociation(UInt64 FacetID, ref bool ReturnFlag, ref bool DeleteAssociationFlag)
        {

            //Variables
            OMError loOMErrorlocalRes = null;
            // Walks depth first from one facet. For every row linking FacetID to an entity, it
            // reads that entity's part rows whose PARENTID is FacetID, recurses into each part's
            // facet, and then deletes the row for the entity and FacetID, so parts are removed
            // before the assembly row that holds them. ReturnFlag and DeleteAssociationFlag are
            // shared by reference across all levels.
            OMError loOMErrorlocal = null;
            OMError loOMError = null;
            string lsAssocOutputXML = null;
            string lsAssocOutputXMLInner = null;
            string lsEntityID = null;
            string lsInnerFacetID = null;
            UInt64 llEntityID = 0;
            UInt64 llInnerFacetID = 0;
            UInt64 llRecordCount = 0;
            XmlDocument loXMLDoc = null;
            XmlDocument loXMLDocInner = null;
            XmlNodeList loXMLNodeList = null;
            XmlNodeList loXMLNodeListInner = null;
            string lsAssociationID = null;

            try
            {
                // Only a ServerError stops the walk. A NotFound ClientError from ReadByFacetID
                // leaves the output null, so the facet is treated as having no rows.
                loOMError = ReadByFacetID(FacetID, ref lsAssocOutputXML);
                //Check if the facet has associations & Checking the error returned
                if (loOMError != null)
                {
                    if (loOMError.ErrorType == OMErrorType.ServerError)
                    {
                        return loOMError;
                    }
                }
                if (lsAssocOutputXML != "" && lsAssocOutputXML != null)
                {
                    loXMLDoc = new XmlDocument();
                    loXMLDoc.LoadXml(lsAssocOutputXML);
                    loXMLNodeList = loXMLDoc.SelectNodes("ENTITYFACETASSOCIATIONCOLLECTION/ENTITYFACETASSOCIATION");
                    foreach (XmlNode childNode in loXMLNodeList)
                    {
                        lsEntityID = childNode.SelectSingleNode("ENTITYID").InnerText;
                        llEntityID = Convert.ToUInt64(lsEntityID);
                        // The whole row XML is kept, not just an ID, because
                        // AddRecordInAssoEntityFacetTable takes the row when a deferred batch
                        // records the deletion.
                        lsAssociationID = childNode.OuterXml;
                        // Reset before each read because ReadByParentID leaves its output
                        // untouched when it finds nothing. Otherwise the previous entity's part
                        // list would be reused.
                        lsAssocOutputXMLInner = null;
                        // Example: facet 500 is linked to entity 10, with part rows (entity 10,
                        // facet 501, parent 500) and (entity 10, facet 502, parent 500). The walk
                        // recurses into 501 and 502, deleting their rows for every entity, and
                        // then deletes the row (10, 500).
                        loOMError = ReadByParentID(llEntityID, FacetID, ref lsAssocOutputXMLInner);
                        if (loOMError != null)
                        {
                            if (loOMError.ErrorType == OMErrorType.ServerError)
                            {
                                return loOMError;
                            }
                        }
                        if (lsAssocOutputXMLInner != "" && lsAssocOutputXMLInner != null)
                        {
                            loXMLDocInner = new XmlDocument();
                            loXMLDocInner.LoadXml(lsAssocOutputXMLInner);
                            //Just Read the facet association & we need to get the facet id & take those facets and disassociate
                            loXMLNodeListInner = loXMLDocInner.SelectNodes("ENTITYFACETASSOCIATIONCOLLECTION/ENTITYFACETASSOCIATION");
                            foreach (XmlNode childNodeInner in loXMLNodeListInner)
                            {
                                // llRecordCount counts part rows across every entity handled in
                                // this call, not per entity, and it is not reset between entities.
                                llRecordCount = llRecordCount + 1;
                                lsInnerFacetID = childNodeInner.SelectSingleNode("FACETID").InnerText;
                                llInnerFacetID = Convert.ToUInt64(lsInnerFacetID);
                                // The recursive call receives the same flag references, so
                                // whatever a deeper level sets is what this level sees when it
                                // decides whether to delete its own row.
                                loOMErrorlocal = DisassociateEntitiesAssociation(llInnerFacetID, ref ReturnFlag, ref DeleteAssociationFlag);
                                if (loOMErrorlocal != null)
                                {
                                    return loOMErrorlocal;
                                }
                                if (DeleteAssociationFlag == true && llRecordCount == 1)
                                {
                                    DeleteAssociationFlag = true;
                                }
                            }
                        }
                        else
                        {
                            // No part rows means the row can be deleted directly.
                            // DeleteAssociationFlag then stays true for every later row and deeper
                            // level in this walk, until a delete fails.
                            DeleteAssociationFlag = true;
                        }
                        // The ENTITYID and FACETID clauses are added only after the nested reads
                        // and the recursion have finished, because those calls add and use clauses
                        // on the same DataProvider.
                        if (DeleteAssociationFlag == true)
                        {
                            //Set the EntityId
                            loOMErrorlocal = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.Equal, lsEntityID.ToString(), OMConjunction.And);
                            if (loOMErrorlocal != null)
                                return loOMErrorlocal;
                            //Set the FacetId
                            loOMErrorlocal = OMDataManager.DataProvider.AddClause("FACETID", OMFieldDataType.UInt64, OMOperator.Equal, FacetID.ToString(), OMConjunction.None);
                            if (loOMErrorlocal != null)
                                return loOMErrorlocal;
                            //if query execution is deferred in batch operation then\\
                            //Add record in ALOM_DEL_ASSOENTITYFACET to track deleting records\\
                            if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                            {
                                // In a deferred batch, the row is registered as deleted before
                                // DeleteRecord is issued. Later ReadByFacetID and ReadByEntityID
                                // calls in the same batch then exclude its ASSOCIATIONID, which
                                // keeps the recursion from revisiting it.
                                loOMErrorlocal = OMDataManager.DataProvider.obj_DeferredQueryData.AddRecordInAssoEntityFacetTable(lsAssociationID);
                                if (loOMErrorlocal != null)
                                    return loOMErrorlocal;
                            }
                            // The delete filters only on ENTITYID and FACETID, so any rows
                            // repeating that pair are removed together, whatever their PARENTID.
                            loOMErrorlocal = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSOENTITYFACET");
                            if (loOMErrorlocal != null)
                            {
                                //Unable to delete an facet association
                                loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Entity Facet Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loOMErrorlocal.ExceptionObject, null);
                                // A failed delete clears the shared flag before returning, so no
                                // level still on the call stack sees it set.
                                DeleteAssociationFlag = false;
                                return loOMErrorlocalRes;
                            }
                        }
                    }
                }
                // ReturnFlag is set at each level that finishes, including a facet with no rows at
                // all.
                ReturnFlag = true;
                return null;
            }
            catch (Exception loException)
            {
                // An exception at any level becomes a ServerError and clears the shared delete
                // flag.
                loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Entity Facet Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, null);
                DeleteAssociationFlag = false;
                return loOMErrorlocalRes;
            }
        }

        /// This function does the disassociation process with the entity.

        /// Input using which we do disassociate association:
        ///EntityID and FacetID 
        ///Output returned by this function:  In a success case, you will not get any xml document.
        ///No new xml document is generated in OM.
        private OMError DisassociateAssociation(UInt64 EntityID, UInt64 FacetID, UInt64 AssemblyFacetID, ref bool ReturnFlag, ref bool DeleteFacetFlag)
        {

            //Variables
            OMError loOMErrorlocalRes = null;
            // Deletes the row linking EntityID to FacetID. When no other entity still uses the
            // facet, it also removes the facet: first the part associations through
            // Assembly.DisassociateFacets when the facet has parts, then the facet record through
            // Facet.DeleteFacetFromSystem. The facet type needed for that last call comes from the
            // row itself, which is read before it is deleted.
            OMError loOMErrorlocal = null;
            OMError loOMError = null;
            Assembly loassemblyobj = null;
            Facet loFacetobj = null;
            string lsAssocOutputXML = null;
            string lsChildFacetOutputXML = null;
            string lsFacetTypeID = null;
            UInt64 llFacetTypeID = 0;
            Int64 liChildCount = 0;
            bool lbIsAssemblyFacetType = false;
            bool lbNoChildFacets = false;
            XmlDocument loXMLDoc = null;
            XmlNode loXMLNodeTemp = null;
            XmlNodeList loXMLNodeListTemp = null;
            string lsClientString = null;

            try
            {
                // Read returns an error, NotFound included, when the pair has no row, so nothing
                // is deleted for an unknown pair. The row's XML is kept in lsClientString for
                // deferred-batch tracking.
                loOMError = Read(EntityID, FacetID, ref lsAssocOutputXML);
                if (loOMError != null)
                {
                    return loOMError;
                }
                loXMLDoc = new XmlDocument();
                loXMLDoc.LoadXml(lsAssocOutputXML);
                if (lsAssocOutputXML != "" && lsAssocOutputXML != null)
                {
                    //Reading FacetTypeID
                    lsFacetTypeID = loXMLDoc.SelectSingleNode("ENTITYFACETASSOCIATION/FACETTYPEID").InnerText;
                    llFacetTypeID = Convert.ToUInt64(lsFacetTypeID);
                    lsClientString = lsAssocOutputXML;
                }
                // Cleared so that a NotFound from the next read, which leaves the output
                // untouched, is not mistaken for the row just read.
                lsAssocOutputXML = null;

                //Check how many other entities are associated with this facet
                loOMError = ReadByFacetID(FacetID, ref lsAssocOutputXML);
                if (loOMError != null)
                {
                    if (loOMError.ErrorType == OMErrorType.ServerError)
                    {
                        return loOMError;
                    }
                }
                if (lsAssocOutputXML != "" && lsAssocOutputXML != null)
                {
                    loXMLDoc = new XmlDocument();
                    loXMLDoc.LoadXml(lsAssocOutputXML);
                    loXMLNodeTemp = loXMLDoc.SelectSingleNode("ENTITYFACETASSOCIATIONCOLLECTION");
                    // Example: for facet 7 with rows for ENTITYID 10, 10 and 11, and EntityID 10,
                    // the predicate ENTITYID != '10' keeps one node, so liChildCount is 1 and the
                    // facet survives. With only entity 10's rows the count is 0, and with no rows
                    // at all the read is empty; either way lbIsAssemblyFacetType becomes true.
                    loXMLNodeListTemp = loXMLNodeTemp.SelectNodes("ENTITYFACETASSOCIATION[ENTITYID !='" + EntityID + "']");
                    liChildCount = loXMLNodeListTemp.Count;
                }
                if (lsAssocOutputXML == "" || lsAssocOutputXML == null || liChildCount == 0)
                {
                    // lbIsAssemblyFacetType is true exactly when no other entity links to this
                    // facet, and it decides below whether the facet is deleted.
                    lbIsAssemblyFacetType = true;
                }
                //Check if this type is the Assemblyfacet type
                loassemblyobj = new Assembly(OMDataManager);
                loassemblyobj.InternalCall = true;
                // ReadByType is used only to find out whether the facet has parts. Only a
                // ServerError stops the method, and an empty result sets lbNoChildFacets; the same
                // Assembly object later removes the parts.
                loOMError = loassemblyobj.ReadByType(FacetID, "FACET", ref lsChildFacetOutputXML);
                if (loOMError != null)
                { //Error Occurred
                    if (loOMError.ErrorType == OMErrorType.ServerError)
                    {
                        return loOMError;
                    }
                }
                if (lsChildFacetOutputXML == "" || lsChildFacetOutputXML == null)
                {
                    //wE DON'T HAVE CHILD ASSEMBLY FACETS
                    lbNoChildFacets = true;
                }
                //Set the EntityID field

                loOMErrorlocal = OMDataManager.DataProvider.AddClause("ENTITYID", OMFieldDataType.UInt64, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
                // As in DisassociateEntitiesAssociation, the clauses are added only after the
                // three reads above, which use the same DataProvider. ENTITYID is joined with And
                // to FACETID, which closes the filter.
                if (loOMErrorlocal != null)
                    return loOMErrorlocal;

                //Set the FacetId
                loOMErrorlocal = OMDataManager.DataProvider.AddClause("FACETID", OMFieldDataType.UInt64, OMOperator.Equal, FacetID.ToString(), OMConjunction.None);
                if (loOMErrorlocal != null)
                    return loOMErrorlocal;
                //if query execution is deferred in batch operation then
                //Add record in ALOM_DEL_ASSOENTITYFACET to track deleting records
                if (OMDataManager.DataProvider.IsQueryExecutionDeferred == true)
                {
                    // In a deferred batch, the row read at the start is registered as deleted, so
                    // later reads in the batch leave out its ASSOCIATIONID.
                    loOMErrorlocal = OMDataManager.DataProvider.obj_DeferredQueryData.AddRecordInAssoEntityFacetTable(lsClientString);
                    if (loOMErrorlocal != null)
                        return loOMErrorlocal;
                }
                // The row for this pair is deleted whether or not the facet survives, and the
                // other entities' rows for the facet are left in place.
                loOMErrorlocal = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSOENTITYFACET");
                if (loOMErrorlocal != null)
                {
                    //Unable to delete an facet association
                    loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Entity Facet Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loOMErrorlocal.ExceptionObject, null);
                    return loOMErrorlocalRes;
                }
                if (lbIsAssemblyFacetType == true)
                {//No other entity uses this facet & Need to Disassociate all the children & Delete the facet
                    // Parts are detached before the facet is deleted. A facet without parts goes
                    // straight to deletion.
                    if (lbIsAssemblyFacetType == true && lbNoChildFacets == false)
                    {
                        //First calling the API to delete all the children associations
                        loOMErrorlocal = loassemblyobj.DisassociateFacets(FacetID);
                        if (loOMErrorlocal != null)
                        {
                            loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Entity Facet Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loOMErrorlocal.ExceptionObject, null);
                            return loOMErrorlocalRes;
                        }
                    }
                    //Second calling facet to delete the facet
                    loFacetobj = new Facet(OMDataManager);
                    loFacetobj.InternalCall = true;
                    // llFacetTypeID comes from the row read at the start, and
                    // DeleteFacetFromSystem receives it together with the facet ID.
                    loOMErrorlocal = loFacetobj.DeleteFacetFromSystem(FacetID, llFacetTypeID);
                    if (loOMErrorlocal != null)
                    {
                        loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Entity Facet Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loOMErrorlocal.ExceptionObject, null);
                        return loOMErrorlocalRes;
                    }
                    // DeleteFacetFlag is set only when the facet itself was removed, while
                    // ReturnFlag marks that the whole method finished.
                    DeleteFacetFlag = true;
                }
                ReturnFlag = true;
                return null;
            }
            catch (Exception loException)
            {
                //Unable to delete an facet association
                loOMErrorlocalRes = new OMError(OMErrorCodes.EntityFacet_Association_Deletion_Failed, "Entity Facet Association Deletion Failed", OMErrorObjectType.EntityFacetAssociaiton, "ASSOCIATION", OMErrorType.ServerError, loException, null);
                return loOMErrorlocalRes;
            }
        }

        /// This function prepares the input xml to do the requried association.
        private void PrepareInputXMLForAssociation(string EntityID, string EntityTypeID, string FacetID, string FacetTypeID, string ParentID, ref XmlDocument AssociationXMLDocument)
        {
            // This function is exclusively used when we do an Associate with multiple parts
            // We will be calling this function to prepare the XMLDocuments with parent type id from the top level
            // So that we can get all the associations linked with the Assembly Facet id

            //Variables
            XmlNode loRootXMLNode = null;
            // Builds an ENTITYFACETASSOCIATION document with ASSOCIATIONID, ENTITYID,
            // ENTITYTYPEID, FACETID, FACETTYPEID and PARENTID children in that order. Associate
            // passes the containing entity as EntityID and EntityTypeID, the part as FacetID and
            // FacetTypeID, and the assembly facet as ParentID. That ParentID is how ReadByParentID
            // later finds these rows.
            XmlNode loAssociationId = null;
            XmlNode loEntityId = null;
            XmlNode loEntityTypeId = null;
            XmlNode loFacetId = null;
            XmlNode loFacetTypeId = null;
            XmlNode loParentId = null;
            UInt64 llAssociationId = 0;

            try
            {
                //Creating Root
                AssociationXMLDocument = new XmlDocument();
                loRootXMLNode = AssociationXMLDocument.CreateNode(XmlNodeType.Element, "ENTITYFACETASSOCIATION", "");
                loAssociationId = AssociationXMLDocument.CreateNode(XmlNodeType.Element, "ASSOCIATIONID", "");
                loEntityId = AssociationXMLDocument.CreateNode(XmlNodeType.Element, "ENTITYID", "");
                loEntityTypeId = AssociationXMLDocument.CreateNode(XmlNodeType.Element, "ENTITYTYPEID", "");
                loFacetId = AssociationXMLDocument.CreateNode(XmlNodeType.Element, "FACETID", "");
                loFacetTypeId = AssociationXMLDocument.CreateNode(XmlNodeType.Element, "FACETTYPEID", "");
                loParentId = AssociationXMLDocument.CreateNode(XmlNodeType.Element, "PARENTID", "");
                // A new ASSOCIATIONID is taken from UniqueID.Read for each document, so every part
                // row gets its own key.
                UniqueID.Read(ref llAssociationId);
                loAssociationId.InnerText = llAssociationId.ToString();
                loEntityId.InnerText = EntityID;
                loEntityTypeId.InnerText = EntityTypeID;
                loFacetId.InnerText = FacetID;
                loFacetTypeId.InnerText = FacetTypeID;
                loParentId.InnerText = ParentID;
                AssociationXMLDocument.AppendChild(loRootXMLNode);
                loRootXMLNode.AppendChild(loAssociationId);
                loRootXMLNode.AppendChild(loEntityId);
                loRootXMLNode.AppendChild(loEntityTypeId);
                loRootXMLNode.AppendChild(loFacetId);
                loRootXMLNode.AppendChild(loFacetTypeId);
                loRootXMLNode.AppendChild(loParentId);
            }
            catch (Exception loException)
            {
                // Exceptions are rethrown, so a failure here ends up in Associate's catch as a
                // ServerError.
                throw loException;
            }
        }

        /// This function verifies if the association specifed between Entity Type & Facet type is valid or not.
        private void IsAssociationValid(UInt64 ContainerTypeID, UInt64 ContainsTypeID, ref bool AssoValidFlag)
        {
            // Treats the container and contained types as linked when RelationshipType.Read
            // returns non-empty XML for them with no error, whatever the relationship type. Any
            // error or empty result sets the flag to false.
            OMError loOMError = null;
            string lsOutputXML = null;
            RelationshipType loRelationshipTypeObj = null;

            loRelationshipTypeObj = new RelationshipType(OMDataManager);
            loRelationshipTypeObj.InternalCall = true;
            loOMError = loRelationshipTypeObj.Read(ContainerTypeID, ContainsTypeID, ref lsOutputXML);
            if (loOMError != null || lsOutputXML == null || lsOutputXML == "")
            {
                AssoValidFlag = false;
                return;
            }
            AssoValidFlag = true;
        }

        /// Check whether relationship exists for the mentioned 2 entity types and the relationship type.
        private void IsAssociationValidEx(UInt64 ContainerTypeID, UInt64 ContainsTypeID, UInt64 RelationshipTypeID, ref bool AssoValidFlag)
        {
            // Also matches the relationship type: the flag is set from
            // RelationshipType.IsRelationshipValid for the container type, contained type and
            // relationship type, in that order. Associate calls it with the entity type first and
            // the facet type or part type second.
            RelationshipType loRelationshipTypeObj = new RelationshipType(OMDataManager);
            loRelationshipTypeObj.InternalCall = true;
            AssoValidFlag = loRelationshipTypeObj.IsRelationshipValid(ContainerTypeID, ContainsTypeID, RelationshipTypeID);
            return;
        }

        #endregion

    }
}
