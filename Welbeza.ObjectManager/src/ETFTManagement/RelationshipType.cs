/*
 * Manages rows of the ALOM_RELATIONSHIPTYPES table. Each row links a container type to a contained
 * type by id, kind (ENTITY or FACET) and relationship name. Most public methods follow one
 * pattern: open a data manager if none was supplied, add filter clauses to
 * OMDataManager.DataProvider, run one record operation, and report the outcome as an OMError,
 * where null means success and not-found comes back as an error whose ErrorType is NONE. Read
 * results come back through a ref string and pass through FormatRelationshipTypeXML, which adds
 * the type names of both ends. Deletes first clear the assembly or entity-facet associations that
 * match the relationship's kinds, and ReadHierarchy builds a nested tree of types by walking
 * relationships. Nested helper objects are given this object's data manager, so their work runs on
 * the same provider.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using System.Transactions;
using Welbeza.ObjectManager.OMCommon;
using Welbeza.Diagnostic;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.EntityFacetManagement;


namespace Welbeza.ObjectManager.ETFTManagement
{
    /// <summary>
    /// RelationshipType takes OMDataManager, TenantName, UserID, CurrentLanguage and the
    /// InternalCall flag from ObjectManagerBase. The methods below read and assign these shared
    /// members rather than keeping state of their own, so what one call sets, such as InternalCall
    /// in Delete, is seen by later calls on the same instance.
    /// </summary>
    internal class RelationshipType : ObjectManagerBase
    {
        #region constructor

        /// <summary>
        /// The overloads only forward to ObjectManagerBase. Methods below test OMDataManager for
        /// null, and only then open, commit and close a manager of their own. An instance built
        /// with a DataManager, or with a reader and writer, therefore leaves transaction control to
        /// whoever supplied them.
        /// </summary>
        public RelationshipType() : base() { }
        public RelationshipType(ulong UserID, string CurrentLanguage, string TenantName) : base(UserID, CurrentLanguage, TenantName) { }
        public RelationshipType(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj) : base(UserID, CurrentLanguage, TenantName, DataManagerObj) { }
        public RelationshipType(DataManager DataManagerObj) : base(DataManagerObj) { }
        public RelationshipType(DataManagerReader OMDataReader, DataManagerWriter OMDataWriter) : base(OMDataReader, OMDataWriter) { }

        #endregion

        #region private functions
        /// <summary>
        /// Removes every entity-facet association stored for one container type and contained type
        /// pair. It reads the pairs through EFAssociation.ReadAssociationByType, parses the
        /// ENTITYFACETASSOCIATIONCOLLECTION it returns, and calls Disassociate once per
        /// ENTITYID/FACETID pair. It returns null when there was nothing to remove or every pair
        /// was removed, the first non-NONE error from Disassociate otherwise, and
        /// ASSOCIATIONDELETIONFAILED for any exception.
        /// </summary>
        private OMError DeleteEFAssociations(ulong ContainerTypeID, ulong ContainsTypeID)
        {
            OMError omError = null;
            OMError omError1 = null;
            OMError omError2 = null;
            string outputXML = null;
            string containerID = null;
            string containsID = null;
            ulong containerid = 0;
            ulong containsid = 0;
            EFAssociation Efass = null;
            System.Xml.XmlDocument xmlDocument = null;
            System.Xml.XmlNodeList xmlNodeList = null;
            System.Xml.XmlNode xmlNode = null;
            try
            {
                // Efass is built on this object's data manager, so its reads and disassociations
                // go through the same provider as the relationship delete that follows in Delete.
                Efass = new EFAssociation(this.OMDataManager);
                Efass.InternalCall = true;
                omError = Efass.ReadAssociationByType(ContainerTypeID, ContainsTypeID, ref outputXML);
                // Parsing starts when the read gave no error, or an error that isn't of type ERROR
                // such as a NONE-type not-found, and only if XML came back. Otherwise there is
                // nothing to remove and the method falls through to return null.
                if ((omError == null || omError.ErrorType != OMErrorType.ERROR) && outputXML != null)
                {
                    xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(outputXML);
                    xmlNode = xmlDocument.SelectSingleNode("ENTITYFACETASSOCIATIONCOLLECTION");
                    xmlNodeList = xmlNode.SelectNodes("ENTITYFACETASSOCIATION");
                    // With no ENTITYFACETASSOCIATION elements the loop is skipped and success is
                    // reported.
                    if (xmlNodeList.Count > 0)
                    {
                        foreach (System.Xml.XmlNode node in xmlNodeList)
                        {
                            // Each element names one entity and one facet. A missing ENTITYID or
                            // FACETID element, or text that isn't an unsigned number, throws, and
                            // the catch reports it as ASSOCIATIONDELETIONFAILED.
                            containerID = node.SelectSingleNode("ENTITYID").InnerText;
                            containsID = node.SelectSingleNode("FACETID").InnerText;
                            containerid = System.Convert.ToUInt64(containerID);
                            containsid = System.Convert.ToUInt64(containsID);
                            omError1 = Efass.Disassociate(containerid, containsid);
                            // The loop stops at the first pair whose disassociation reports a
                            // non-NONE error, and pairs earlier in the list have already been
                            // removed. Example: with three pairs and a failure on the second, the
                            // first is gone and the third is never attempted.
                            if (omError1 != null && omError1.ErrorType != OMErrorType.NONE)
                            {
                                return omError1;
                            }
                        }
                    }
                }
                return null;
            }
            catch (System.Exception ex)
            {
                // Any exception, from XML parsing or number conversion included, becomes one
                // ASSOCIATIONDELETIONFAILED error of type ERROR that carries the exception.
                omError2 = new OMError(OMErrorCodes.ASSOCIATIONDELETIONFAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, null);
                return omError2;
            }

        }

        /// <summary>
        /// Removes every assembly link stored for one container type and contained type pair.
        /// Assembly.ReadByType lists them as an ASSEMBLYCOLLECTION, and Disassociate is called for
        /// each CONTAINERID/CONTAINSID pair. Delete and DeleteByRelationShipName use this for
        /// ENTITY-ENTITY and FACET-FACET relationships.
        /// </summary>
        private OMError DeleteAssemblyAssociations(ulong ContainerTypeID, ulong ContainsTypeID)
        {
            OMError omError = null;
            OMError omError1 = null;
            OMError omError2 = null;
            string outputXML = null;
            Assembly assembly = null;
            string containerID = null;
            string containsID = null;
            ulong containerid = 0;
            ulong containsid = 0;
            System.Xml.XmlDocument xmlDocument = null;
            System.Xml.XmlNodeList xmlNodeList = null;
            System.Xml.XmlNode xmlNode = null;
            try
            {
                // The Assembly object is created on this object's data manager and flagged
                // InternalCall before it is used.
                assembly = new Assembly(this.OMDataManager);
                assembly.InternalCall = true;
                omError = assembly.ReadByType(ContainerTypeID, ContainsTypeID, ref outputXML);
                // The read's not-found reply, an ERROR with exactly the message Association Not
                // Found and no XML, means there are no assembly rows for this pair and counts as
                // success. The test compares the message text, so a different wording would fall
                // through to the else branch below.
                if (omError != null && omError.ErrorType.ToString() == "ERROR" && omError.ErrorMessage == "Association Not Found" && outputXML == null)
                {
                    return null;
                }
                // Only a read with no error at all is parsed. Any other error from ReadByType is
                // handed back unchanged by the else branch.
                if (omError == null)
                {
                    xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(outputXML);
                    xmlNode = xmlDocument.SelectSingleNode("ASSEMBLYCOLLECTION");
                    xmlNodeList = xmlNode.SelectNodes("ASSEMBLY");
                    if (xmlNodeList.Count > 0)
                    {
                        foreach (System.Xml.XmlNode node in xmlNodeList)
                        {
                            // Assembly rows carry their ids in CONTAINERID and CONTAINSID. Both
                            // are converted to ulong, and a missing element or bad number throws
                            // into the catch.
                            containerID = node.SelectSingleNode("CONTAINERID").InnerText;
                            containsID = node.SelectSingleNode("CONTAINSID").InnerText;
                            containerid = System.Convert.ToUInt64(containerID);
                            containsid = System.Convert.ToUInt64(containsID);
                            omError1 = assembly.Disassociate(containerid, containsid);
                            // Unlike DeleteEFAssociations, any returned error stops the loop here,
                            // including one of type NONE. Delete and DeleteByRelationShipName then
                            // ignore a NONE-type error and carry on with the relationship delete.
                            if (omError1 != null)
                            {
                                return omError1;
                            }
                        }
                    }
                }
                else
                {
                    return omError;
                }
                return null;
            }
            catch (System.Exception ex)
            {
                omError2 = new OMError(OMErrorCodes.ASSOCIATIONDELETIONFAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, null);
                return omError2;
            }
        }

        /// <summary>
        /// Answers whether a row with exactly this RELATIONSHIPNAME is already stored. A failure to
        /// add the clause, a read error and an empty result all give false, and Associate then goes
        /// on to create the row. Exceptions propagate to the caller, whose catch reports them.
        /// </summary>
        private bool IsRelationshipNameExists(string RelationshipName)
        {
            OMError omError = null;
            string outputXML = null;

            try
            {
                // The clause filters the ReadRecord call that follows on the same DataProvider.
                omError = this.OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.STRING, OMOperator.EQUALS, RelationshipName, OMConjunction.AND);
                if (omError != null) return false;
                omError = this.OMDataManager.DataProvider.ReadRecord("RELATIONSHIPTYPE", "ALOM_RELATIONSHIPTYPES", null, ref outputXML);
                if ((omError != null) || (outputXML == null) || (outputXML == ""))
                    return false;

                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks that a type id is present in ALOM_ENTITYTYPE when TypeName is ENTITY, or in
        /// ALOM_FACETTYPE when it is FACET. The comparison is exact, so any other TypeName, such as
        /// Entity or an empty string, performs no read. outputXML then stays null and the answer is
        /// false.
        /// </summary>
        private bool IsTypeIdExists(ulong TypeID, string TypeName)
        {
            OMError omError = null;
            string outputXML = null;

            try
            {
                if (TypeName == "ENTITY")
                {
                    omError = this.OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, TypeID.ToString(), OMConjunction.AND);
                    if (omError != null) return false;
                    omError = this.OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref outputXML);
                }
                else if (TypeName == "FACET")
                {
                    omError = this.OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, TypeID.ToString(), OMConjunction.AND);
                    if (omError != null) return false;
                    omError = this.OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref outputXML);
                }
                // Clause errors, read errors, and an empty or null result all mean the id was not
                // found.
                if ((omError != null) || (outputXML == null) || (outputXML == ""))
                    return false;
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists relationship rows in which ObjectTypeID is the contained type, narrowed to rows
        /// whose CONTAINSTYPE equals ObjectType when that is given. ReadAllAncestorsandChildren
        /// uses it for the contained side of its result. A read error becomes ASSOCIATIONNOTFOUND
        /// carrying the read's ErrorType, and an empty string becomes ASSOCIATIONNOTFOUND of type
        /// NONE.
        /// </summary>
        private OMError GetAllContainsEntityTypes(ulong ObjectTypeID, string ObjectType, ref string OutputXML)
        {
            OMError omError = null;
            OMError omError1 = null;
            string outputXML = null;
            System.Text.StringBuilder str = null;
            StringCollection strCollection = null;
            OMCommon.OMCommon common = null;
            bool flag = false;
            // ContainerTypeID is never assigned in this method. It stays 0 and is only written
            // into the error text built in the catch.
            ulong ContainerTypeID = 0;
            try
            {
                // When no data manager was supplied, one is opened here and flag records that this
                // call owns it. The finally block closes only a manager this call opened.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    flag = true;
                }
                // The contained id is always filtered. ObjectType adds a second clause only when
                // it is non-empty.
                omError = this.OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ObjectTypeID.ToString(), OMConjunction.NONE);
                if (omError != null)
                    return omError;
                // An empty or null ObjectType skips the CONTAINSTYPE filter, so rows are matched
                // on the contained id alone, whatever their kinds.
                if ((ObjectType != "") && (ObjectType != null))
                {
                    omError = this.OMDataManager.DataProvider.AddClause("CONTAINSTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ObjectType, OMConjunction.AND);
                    if (omError != null)
                        return omError;
                }


                // ReadAllRecord returns the matching rows as one collection, the
                // RELATIONSHIPTYPECOLLECTION form that ReadAllAncestorsandChildren merges.
                omError = this.OMDataManager.DataProvider.ReadAllRecord(IMConstants.RELATIONSHIP_TYPE, "ALOM_RELATIONSHIPTYPES", null, ref outputXML);

                if (omError != null)
                {
                    omError1 = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", omError.ErrorType, omError.ExceptionObject);
                    return omError1;
                }
                // A null result is not caught by this test. When this call did not open its own
                // manager, a null result reaches the assignment below and comes back as a null
                // OutputXML with success.
                if (outputXML == "")
                {
                    omError1 = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError1;
                }
                // The rows are wrapped by OMCommon.GenerateOutputXML only when this call opened
                // its own manager and the instance isn't marked InternalCall. Callers that share a
                // manager get the provider's XML as is, which is the form
                // ReadAllAncestorsandChildren parses.
                if (flag && !this.InternalCall)
                {
                    common = new OMCommon.OMCommon(this.OMDataManager);
                    common.InternalCall = true;
                    strCollection = new System.Collections.Specialized.StringCollection();
                    strCollection.Add("ALOM_RELATIONSHIPTYPES");
                    common.GenerateOutputXML(strCollection, "", outputXML, ref OutputXML);
                }
                else
                {
                    OutputXML = outputXML;
                }
                return null;
            }
            catch (System.Exception ex)
            {
                if (str != null)
                    str.Remove(0, str.Length);
                else
                    str = new StringBuilder();

                str.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError GetAllContainsEntityTypes(ulong ObjectTypeID, String ObjectType) ContainerTypeID: ", ContainerTypeID, " ObjectTypeID: ", ObjectTypeID, " ObjectType: ", ObjectType);
                omError1 = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, str.ToString());
                ExceptionTracing.LogError(this.TenantName, omError1);
                return omError1;
            }
            finally
            {
                // Only a manager opened by this call is closed. A caller's manager stays open for
                // its later steps.
                if (flag)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// Adds under ParentNode a RELATEDFACETTYPECOLLECTION holding one TYPE element per row of
        /// RelationshipXML, then descends into each contained facet type's own facet relationships.
        /// ParentNode must be a TYPE node of XMLDoc with a TYPEID child. RelationshipXML is a
        /// RELATIONSHIPTYPECOLLECTION as ReadAllByContainerType returns it. The tree is built in
        /// place in XMLDoc, the normal path returns null, and exceptions are rethrown.
        /// </summary>
        private OMError prepareFacetHierarchy(System.Xml.XmlDocument XMLDoc, ref System.Xml.XmlNode ParentNode, string RelationshipXML)
        {
            System.Xml.XmlDocument relationshipTypeCollection = null;
            System.Xml.XmlNode childNode = null;
            System.Xml.XmlNodeList relationshipTypes = null;
            RelationshipType relationshipType = null;
            FacetType endTypeFacet = null;

            string facetTypes = null;
            System.Xml.XmlDocument xmlDoc = null;
            System.Xml.XmlNode nodeType = null;
            ulong containsTypeId = 0;
            OMError omErr = null;
            string relationshipName = null;
            string outPutXML = null;
            System.Xml.XmlAttribute newAttribute = null;
            System.Xml.XmlAttribute newIsSeriesAttribute = null;
            System.Xml.XmlNode importedNode = null;
            ulong ParentTypeID = 0;
            try
            {
                // The parent's own id is kept so that a row in which a facet type contains itself
                // can be recognised below.
                ParentTypeID = System.Convert.ToUInt64(ParentNode.SelectSingleNode("TYPEID").InnerText);
                // The collection element is created in XMLDoc and attached to the parent even when
                // RelationshipXML has no rows, so an empty RELATIONSHIPTYPECOLLECTION still leaves
                // an empty RELATEDFACETTYPECOLLECTION.
                childNode = XMLDoc.CreateElement("RELATEDFACETTYPECOLLECTION");
                ParentNode.AppendChild(childNode);
                relationshipTypeCollection = new XmlDocument();
                relationshipTypeCollection.LoadXml(RelationshipXML);
                relationshipTypes = relationshipTypeCollection.SelectNodes("RELATIONSHIPTYPECOLLECTION/RELATIONSHIPTYPE");
                foreach (System.Xml.XmlNode relationshipTypeNode in relationshipTypes)
                {
                    // Each row yields the contained type's id and the relationship's name. A
                    // missing element or non-numeric id throws and is rethrown to the caller.
                    containsTypeId = System.Convert.ToUInt64(relationshipTypeNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                    relationshipName = relationshipTypeNode.SelectSingleNode("RELATIONSHIPNAME").InnerText;

                    // Each contained facet type is read in full so that its TYPE element can be
                    // copied into the tree. If that read returns an error, the method stops and
                    // returns null, and the TYPE nodes already appended stay in XMLDoc.
                    endTypeFacet = new FacetType(this.OMDataManager);
                    omErr = endTypeFacet.Read(containsTypeId, ref facetTypes);
                    if (omErr != null)
                        return null;

                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(facetTypes);
                    nodeType = xmlDoc.SelectSingleNode(IMConstants.TYPE);
                    // RelationshipName records which row led to this copy, so the same facet type
                    // reached through two rows appears twice with different names.
                    newAttribute = xmlDoc.CreateAttribute("RelationshipName");
                    newAttribute.InnerText = relationshipName;
                    nodeType.Attributes.Append(newAttribute);

                    newIsSeriesAttribute = xmlDoc.CreateAttribute("IsSeries");
                    // IsSeries is normalised to TRUE or FALSE. The ISSERIES text is upper-cased,
                    // so true or True gives TRUE, while a missing element or any other text, such
                    // as 1 or yes, gives FALSE.
                    if (relationshipTypeNode.SelectSingleNode("ISSERIES") != null)
                    {
                        switch (relationshipTypeNode.SelectSingleNode("ISSERIES").InnerText.ToUpper())
                        {
                            case "FALSE":
                                newIsSeriesAttribute.InnerText = "FALSE";
                                break;
                            case "TRUE":
                                newIsSeriesAttribute.InnerText = "TRUE";
                                break;
                            default:
                                newIsSeriesAttribute.InnerText = "FALSE";
                                break;
                        }; ;
                    }
                    else
                    {
                        newIsSeriesAttribute.InnerText = "FALSE";
                    }
                    nodeType.Attributes.Append(newIsSeriesAttribute);
                    // The TYPE node belongs to the per-row xmlDoc, so it must be imported into
                    // XMLDoc before it can be appended. The imported copy, not nodeType, is what
                    // the recursion below uses as its parent.
                    importedNode = XMLDoc.ImportNode(nodeType, true);
                    childNode.AppendChild(importedNode);
                    // Recursion happens only when the contained id differs from the parent's. A
                    // facet type related to itself would otherwise read its own rows again and
                    // descend into them without end. Example: parent 9 with rows containing 9 and
                    // 14 appends both but descends only into 14.
                    if (ParentTypeID != containsTypeId)
                    {
                        relationshipType = new RelationshipType(this.OMDataManager);
                        // outPutXML is reset before each nested read because
                        // ReadAllByContainerType returns early on errors without touching its ref
                        // argument. Without the reset, the previous row's XML could be walked
                        // again.
                        outPutXML = null;
                        // The nested instance shares this data manager and asks only for
                        // FACET-contains-FACET rows, so everything below a facet in the tree is a
                        // facet type.
                        omErr = relationshipType.ReadAllByContainerType(containsTypeId, "FACET", "FACET", ref outPutXML);
                        if (outPutXML != null && outPutXML != "")
                        {
                            // The imported node becomes the parent of the next level. Its TYPEID
                            // is read again on entry as that level's ParentTypeID.
                            prepareFacetHierarchy(XMLDoc, ref importedNode, outPutXML);
                        }
                    }
                }

                return null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds under ParentNode a RELATEDENTITYTYPECOLLECTION holding a copy of each contained
        /// entity type's TYPE element, tagged with the relationship name from its row. It takes the
        /// same inputs as prepareFacetHierarchy, returns null early on a failed type read in the
        /// same way, and rethrows exceptions.
        /// </summary>
        private OMError prepareEntityHierarchy(System.Xml.XmlDocument XMLDoc, ref System.Xml.XmlNode ParentNode, string RelationshipXML)
        {
            System.Xml.XmlDocument relationshipTypeCollection = null;
            System.Xml.XmlNode childNode = null;
            System.Xml.XmlNodeList relationshipTypes = null;
            RelationshipType relationshipType = null;
            EntityType endTypeEntity = null;

            string entityTypes = null;
            System.Xml.XmlDocument xmlDoc = null;
            System.Xml.XmlNode nodeType = null;
            ulong containsTypeId = 0;
            OMError omErr = null;
            string relationshipName = null;
            string outPutXML = null;
            System.Xml.XmlAttribute newAttribute = null;
            System.Xml.XmlAttribute newIsSeriesAttribute = null;
            System.Xml.XmlNode importedNode = null;
            ulong ParentTypeID = 0;
            try
            {
                ParentTypeID = System.Convert.ToUInt64(ParentNode.SelectSingleNode("TYPEID").InnerText);
                childNode = XMLDoc.CreateElement("RELATEDENTITYTYPECOLLECTION");
                ParentNode.AppendChild(childNode);
                relationshipTypeCollection = new XmlDocument();
                relationshipTypeCollection.LoadXml(RelationshipXML);
                relationshipTypes = relationshipTypeCollection.SelectNodes("RELATIONSHIPTYPECOLLECTION/RELATIONSHIPTYPE");
                foreach (System.Xml.XmlNode relationshipTypeNode in relationshipTypes)
                {
                    containsTypeId = System.Convert.ToUInt64(relationshipTypeNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                    relationshipName = relationshipTypeNode.SelectSingleNode("RELATIONSHIPNAME").InnerText;

                    // EntityType is created on this object's data manager and reads the contained
                    // type by id into entityTypes, which is then parsed for its TYPE element.
                    endTypeEntity = new EntityType(this.OMDataManager);
                    omErr = endTypeEntity.Read(containsTypeId, ref entityTypes);
                    if (omErr != null)
                        return null;

                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(entityTypes);
                    nodeType = xmlDoc.SelectSingleNode(IMConstants.TYPE);
                    newAttribute = xmlDoc.CreateAttribute("RelationshipName");
                    newAttribute.InnerText = relationshipName;
                    nodeType.Attributes.Append(newAttribute);

                    newIsSeriesAttribute = xmlDoc.CreateAttribute("IsSeries");
                    // Every entity TYPE copy gets IsSeries set to FALSE. Unlike the facet version,
                    // the row's ISSERIES element is not consulted.
                    newIsSeriesAttribute.InnerText = "FALSE";
                    nodeType.Attributes.Append(newIsSeriesAttribute);
                    importedNode = XMLDoc.ImportNode(nodeType, true);

                    childNode.AppendChild(importedNode);
                    if (ParentTypeID != containsTypeId)
                    {
                        relationshipType = new RelationshipType(this.OMDataManager);
                        omErr = relationshipType.ReadAllByContainerType(containsTypeId, "ENTITY", "ENTITY", ref outPutXML);

                    }
                }

                return null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds CONTAINERTYPENAME and CONTAINSTYPENAME elements to each RELATIONSHIPTYPE row in
        /// OutputXML, taking each name from the full lists of entity types and facet types. The
        /// reads in this class call it as their last step. If it fails, they clear their output and
        /// return its error.
        /// </summary>
        private OMError FormatRelationshipTypeXML(bool IsCollection, ref string OutputXML) 
        {
            XmlDocument xmlEntityCollection = null;
            XmlDocument xmlFacetCollection = null;
            XmlDocument xmlInputDoc = null;
            string entityXml = null;
            string facetXml = null;
            EntityType _entity = null;
            FacetType _facet = null;
            bool IsInternalCall = false;
            StringBuilder omError = null;
            OMError omErr = null;
            XmlNodeList  xmlNodeList = null;

            try  
            {
                // A reader is opened only when none is set. IsInternalCall, a local unrelated to
                // the InternalCall property, then makes the finally block close it.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManagerReader(TenantName);
                    IsInternalCall = true;
                }

                // All entity types and all facet types are loaded up front as lookup documents of
                // TYPECOLLECTION/TYPE elements with TYPEID and TYPENAME. An empty result leaves
                // the matching lookup document null, and any later lookup against it throws into
                // the catch.
                _entity = new EntityType(this.UserID, this.CurrentLanguage, this.TenantName, this.OMDataManager);
                _entity.ReadAll(ref entityXml);

                _facet = new FacetType(this.UserID, this.CurrentLanguage, this.TenantName, this.OMDataManager);
                _facet.ReadAll(ref facetXml);

                if (entityXml != null && entityXml != "")
                {
                    xmlEntityCollection = new XmlDocument();
                    xmlEntityCollection.LoadXml(entityXml);
                }

                if (facetXml != null && facetXml != "")
                {
                    xmlFacetCollection = new XmlDocument();
                    xmlFacetCollection.LoadXml(facetXml);
                }

                // With nothing to format, OutputXML is left as it was and success is returned,
                // although the two type lists have already been read.
                if (OutputXML == null || OutputXML == "")
                {
                    return null;
                }

                xmlInputDoc = new XmlDocument();
                xmlInputDoc.LoadXml(OutputXML);

                // IsCollection selects the shape of OutputXML. True means a
                // RELATIONSHIPTYPECOLLECTION of RELATIONSHIPTYPE rows, as the ReadAll methods
                // produce. False means a single RELATIONSHIPTYPE root, as Read,
                // ReadByRelationShipName and ReadByID produce.
                if (IsCollection)
                {
                    xmlNodeList = xmlInputDoc.SelectNodes("RELATIONSHIPTYPECOLLECTION/RELATIONSHIPTYPE");

                    foreach (System.Xml.XmlNode xmlNode in xmlNodeList)
                    {
                        string containerType = null;
                        containerType = xmlNode.SelectSingleNode("CONTAINERTYPE").InnerText;

                        string containerTypeId = null;
                        containerTypeId = xmlNode.SelectSingleNode("CONTAINERTYPEID").InnerText;

                        string containerTypeName = null;
                        System.Xml.XmlNode entityTypeNode = null;

                        // On the container side, an ENTITY container is looked up among the entity
                        // types and any other value among the facet types. A name element already
                        // present is kept, so formatting XML that was already formatted adds
                        // nothing. Example: CONTAINERTYPE ENTITY with CONTAINERTYPEID 7 gets the
                        // TYPENAME of the entity TYPE whose TYPEID is 7.
                        if (containerType == IMConstants.ENTITY)
                        {
                            if (xmlNode.SelectSingleNode("CONTAINERTYPENAME") == null)
                            {
                                System.Xml.XmlNode containerTypeNameNode = xmlInputDoc.CreateElement(IMConstants.CONTAINERTYPENAME);
                                // The id text is placed inside the XPath quotes as it stands. If
                                // no TYPE has that id, entityTypeNode is null, the next line
                                // throws, and the catch returns ASSOCIATIONNOTFOUND.
                                entityTypeNode = xmlEntityCollection.SelectSingleNode("TYPECOLLECTION/TYPE[TYPEID/text()='" + containerTypeId + "']");
                                containerTypeName = entityTypeNode.SelectSingleNode("TYPENAME").InnerText;
                                containerTypeNameNode.InnerText = containerTypeName;
                                xmlNode.AppendChild(containerTypeNameNode);
                            }
                        }
                        else
                        {
                            if (xmlNode.SelectSingleNode("CONTAINERTYPENAME") == null)
                            {
                                System.Xml.XmlNode containerTypeNameNode = xmlInputDoc.CreateElement(IMConstants.CONTAINERTYPENAME);
                                entityTypeNode = xmlFacetCollection.SelectSingleNode("TYPECOLLECTION/TYPE[TYPEID/text() ='" + containerTypeId + "']");
                                containerTypeName = entityTypeNode.SelectSingleNode("TYPENAME").InnerText;
                                containerTypeNameNode.InnerText = containerTypeName;
                                xmlNode.AppendChild(containerTypeNameNode);
                            }
                        }

                        // The contained side follows the same rule and writes CONTAINSTYPENAME.
                        // Example: CONTAINSTYPE FACET with CONTAINSTYPEID 12 gets the TYPENAME of
                        // the facet TYPE whose TYPEID is 12.
                        string containsType = null;
                        containsType = xmlNode.SelectSingleNode("CONTAINSTYPE").InnerText;

                        string containsTypeId = null;
                        containsTypeId = xmlNode.SelectSingleNode("CONTAINSTYPEID").InnerText;

                        // containerTypeName is cleared and reused to carry the contained type's
                        // name.
                        containerTypeName = null;
                        if (containsType == IMConstants.ENTITY)
                        {
                            if (xmlNode.SelectSingleNode("CONTAINSTYPENAME") == null)
                            {
                                System.Xml.XmlNode containsTypeNameNode = xmlInputDoc.CreateElement(IMConstants.CONTAINSTYPENAME);
                                entityTypeNode = xmlEntityCollection.SelectSingleNode("TYPECOLLECTION/TYPE[TYPEID/text()='" + containsTypeId + "']");
                                containerTypeName = entityTypeNode.SelectSingleNode("TYPENAME").InnerText;
                                containsTypeNameNode.InnerText = containerTypeName;
                                xmlNode.AppendChild(containsTypeNameNode);
                            }
                        }
                        else
                        {
                            if (xmlNode.SelectSingleNode("CONTAINSTYPENAME") == null)
                            {
                                System.Xml.XmlNode containsTypeNameNode = xmlInputDoc.CreateElement(IMConstants.CONTAINSTYPENAME);
                                entityTypeNode = xmlFacetCollection.SelectSingleNode("TYPECOLLECTION/TYPE[TYPEID/text() ='" + containsTypeId + "']");
                                containerTypeName = entityTypeNode.SelectSingleNode("TYPENAME").InnerText;
                                containsTypeNameNode.InnerText = containerTypeName;
                                xmlNode.AppendChild(containsTypeNameNode);
                            }
                        }
                    }
                }
                else
                {
                    // In single-row form the document root itself is the RELATIONSHIPTYPE element,
                    // so at most one node is processed, with the same lookups as the collection
                    // branch.
                    xmlNodeList = xmlInputDoc.SelectNodes("RELATIONSHIPTYPE");
                    foreach (System.Xml.XmlNode xmlNode in xmlNodeList)
                    {
                        string containerType = null;
                        containerType = xmlNode.SelectSingleNode("CONTAINERTYPE").InnerText;

                        string containerTypeId = null;
                        containerTypeId = xmlNode.SelectSingleNode("CONTAINERTYPEID").InnerText;

                        string containerTypeName = null;
                        System.Xml.XmlNode entityTypeNode = null;

                        if (containerType == IMConstants.ENTITY)
                        {
                            if (xmlNode.SelectSingleNode("CONTAINERTYPENAME") == null)
                            {
                                System.Xml.XmlNode containerTypeNameNode = xmlInputDoc.CreateElement(IMConstants.CONTAINERTYPENAME);
                                entityTypeNode = xmlEntityCollection.SelectSingleNode("TYPECOLLECTION/TYPE[TYPEID/text()='" + containerTypeId + "']");
                                containerTypeName = entityTypeNode.SelectSingleNode("TYPENAME").InnerText;
                                containerTypeNameNode.InnerText = containerTypeName;
                                xmlNode.AppendChild(containerTypeNameNode);
                            }
                        }
                        else
                        {
                            if (xmlNode.SelectSingleNode("CONTAINERTYPENAME") == null)
                            {
                                System.Xml.XmlNode containerTypeNameNode = xmlInputDoc.CreateElement(IMConstants.CONTAINERTYPENAME);
                                entityTypeNode = xmlFacetCollection.SelectSingleNode("TYPECOLLECTION/TYPE[TYPEID/text() ='" + containerTypeId + "']");
                                containerTypeName = entityTypeNode.SelectSingleNode("TYPENAME").InnerText;
                                containerTypeNameNode.InnerText = containerTypeName;
                                xmlNode.AppendChild(containerTypeNameNode);
                            }
                        }

                        string containsType = null;
                        containsType = xmlNode.SelectSingleNode("CONTAINSTYPE").InnerText;

                        string containsTypeId = null;
                        containsTypeId = xmlNode.SelectSingleNode("CONTAINSTYPEID").InnerText;

                        containerTypeName = null;
                        if (containsType == IMConstants.ENTITY)
                        {
                            if (xmlNode.SelectSingleNode("CONTAINSTYPENAME") == null)
                            {
                                System.Xml.XmlNode containsTypeNameNode = xmlInputDoc.CreateElement(IMConstants.CONTAINSTYPENAME);
                                entityTypeNode = xmlEntityCollection.SelectSingleNode("TYPECOLLECTION/TYPE[TYPEID/text()='" + containsTypeId + "']");
                                containerTypeName = entityTypeNode.SelectSingleNode("TYPENAME").InnerText;
                                containsTypeNameNode.InnerText = containerTypeName;
                                xmlNode.AppendChild(containsTypeNameNode);
                            }
                        }
                        else
                        {
                            if (xmlNode.SelectSingleNode("CONTAINSTYPENAME") == null)
                            {
                                System.Xml.XmlNode containsTypeNameNode = xmlInputDoc.CreateElement(IMConstants.CONTAINSTYPENAME);
                                entityTypeNode = xmlFacetCollection.SelectSingleNode("TYPECOLLECTION/TYPE[TYPEID/text() ='" + containsTypeId + "']");
                                containerTypeName = entityTypeNode.SelectSingleNode("TYPENAME").InnerText;
                                containsTypeNameNode.InnerText = containerTypeName;
                                xmlNode.AppendChild(containsTypeNameNode);
                            }
                        }
                    }

                }

                // The modified document replaces the caller's string, so the added name elements
                // reach the caller through the ref argument. On any failure before this point,
                // OutputXML keeps its input value.
                OutputXML = xmlInputDoc.OuterXml;
                return null;
            }
            catch (System.Exception ex)
            {
                if (omError != null)
                    omError.Remove(0, omError.Length);
                else
                    omError = new StringBuilder();

                omError.AppendFormat("{0}", "Entered the FormatRelationshipTypeXML API of RelationshipType class in OM.");
                // Every failure, a lookup miss included, is reported as ASSOCIATIONNOTFOUND of
                // type ERROR and logged. Each caller in this class then sets its OutputXML to
                // null.
                omErr = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omError.ToString());
                ExceptionTracing.LogError(this.TenantName, omErr);
                return omErr;
            }
            finally
            {
                // Only the reader opened by this method is closed. When called from a read that
                // shares a caller's manager, that manager stays open.
                if (IsInternalCall)
                    this.OMDataManager.DataProvider.Close();
            }
        }
        
        #endregion

        #region public functions
        /// <summary>
        /// Associate() function associates two nodes i.e., entities/facets.
        /// TableName = ALOM_RELATIONSHIPTYPES;
        /// </summary>
        /// <param name="InputXML">InputXML to specify the details of the ETF association.</param>
        /// <returns>OMError</returns>
        public OMError Associate(string InputXML)
        {
            // Creates one ALOM_RELATIONSHIPTYPES row from InputXML, whose RELATIONSHIP_TYPE root
            // must carry RELATIONSHIPNAME, CONTAINERTYPEID, CONTAINERTYPE, CONTAINSTYPEID and
            // CONTAINSTYPE. The checks run in this order, and the first failure returns: name
            // present, name unused, container type exists, contained type exists. These come back
            // as ASSOCIATIONCREATIONFAILED of type NONE, while a failed insert keeps the
            // provider's ErrorType. The change is committed here only when this call opened the
            // manager.
            OMError omError = null;
            OMError omError1 = null;
            XmlDocument inputXML = null;
            XmlNode relationshipTypeNode = null;
            ulong typeID = 0;
            string typeName = null;
            string relationshipName = null;
            StringBuilder str = null;
            bool createTransaction = false;

            try
            {
                // createTransaction marks that this call owns the manager. Only then does it
                // commit after the insert and close in finally. Otherwise the caller decides both.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    createTransaction = true;
                }

                // Tracing goes through ExceptionTracing.TraceLog only when the manager has
                // TraceEnabled. str is created here and reused for the leaving message.
                if (this.OMDataManager.TraceEnabled)
                {
                    str = new StringBuilder();
                    str.AppendFormat("{0}{1}", "Entered the Associate API of RelationshipType class in OM. Input Parameter InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(str.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                inputXML = new XmlDocument();
                inputXML.LoadXml(InputXML);

                relationshipTypeNode = inputXML.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE);

                // A missing RELATIONSHIPNAME element throws and ends in the catch as Association
                // Creation Failed. An empty one is rejected here with a NONE-type error.
                relationshipName = relationshipTypeNode.SelectSingleNode("RELATIONSHIPNAME").InnerText;
                if ((relationshipName == "") || (relationshipName == null))
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONCREATIONFAILED, "RelationshipName Not Provided", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }

                // Names must be unique across the table. The check runs a read on the same
                // provider before anything is written.
                if (IsRelationshipNameExists(relationshipName))
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONCREATIONFAILED, "RelationshipName Already Exists", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }

                // CONTAINERTYPE must be exactly ENTITY or FACET for IsTypeIdExists to find the id.
                // Any other spelling fails with the error below.
                typeID = System.Convert.ToUInt64(inputXML.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINERTYPEID").InnerText);
                typeName = inputXML.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINERTYPE").InnerText;

                if (!IsTypeIdExists(typeID, typeName))
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONCREATIONFAILED, "EntityType Not Exists", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }
                // The same check is repeated for the contained side, reusing typeID and typeName.
                // Example: CONTAINERTYPE ENTITY with id 3 and CONTAINSTYPE FACET with id 8 require
                // entity type 3 and facet type 8 to exist before anything is written.
                typeID = System.Convert.ToUInt64(inputXML.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINSTYPEID").InnerText);
                typeName = inputXML.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINSTYPE").InnerText;

                if (!IsTypeIdExists(typeID, typeName))
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONCREATIONFAILED, "FacetType Not Exists", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }

                // The document's InnerXml is the whole input, root element included, so
                // CreateRecord receives the RELATIONSHIP_TYPE element as supplied, with any extra
                // child elements the caller put in it.
                omError = this.OMDataManager.DataProvider.CreateRecord("ALOM_RELATIONSHIPTYPES", inputXML.InnerXml);
                if (omError != null)
                {
                    omError1 = new OMError(OMErrorCodes.ASSOCIATIONCREATIONFAILED, "Association Creation Failed", OMErrorObjectType.ASSOCIATION, "Association", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    return omError1;
                }

                // A caller that passed its own manager must commit itself. This method only
                // inserts on that manager.
                if (createTransaction)
                    this.OMDataManager.DataProvider.Commit();

                if (this.OMDataManager.TraceEnabled)
                {
                    // str is non-null here only because TraceEnabled was also true on entry, when
                    // it was created. Both checks read the same manager.
                    str.Remove(0, str.Length);
                    str.AppendFormat("{0}", "Leaving the Associate API of RelationshipType class in OM");
                    ExceptionTracing.TraceLog(str.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (str != null)
                    str.Remove(0, str.Length);
                else
                    str = new StringBuilder();

                str.AppendFormat("{0}{1}", "MethodName: public OMError Associate(String InputXML) InputXML: ", InputXML);
                omError1 = new OMError(OMErrorCodes.ASSOCIATIONCREATIONFAILED, "Association Creation Failed", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, str.ToString());
                ExceptionTracing.LogError(this.TenantName, omError1);
                return omError1;
            }
            finally
            {
                if (createTransaction)
                    this.OMDataManager.DataProvider.Close();
            }


        }

        /// <summary>
        /// Delete() function deletes a given relationship.
        /// TableName = ALOM_RELATIONSHIPTYPES;
        /// </summary>
        /// <param name="ContainerTypeID">ContainerTypeID contains the TypeID in which text needs to be searched.</param>
        /// <param name="ContainsTypeID">ContainsTypeID contains the TypeID of the type whose id is to be found.</param>
        /// <returns>OMError</returns>
        public OMError Delete(ulong ContainerTypeID, ulong ContainsTypeID)
        {
            // Removes the relationship row for one container and contained type id pair, after
            // clearing the associations that match its kinds. Read fetches the row first, so an
            // unknown pair returns Read's not-found error and nothing is deleted. The row's kinds
            // choose the cleanup: ENTITY-ENTITY and FACET-FACET remove assembly links,
            // ENTITY-FACET removes entity-facet links, and FACET-ENTITY removes neither. Failure
            // paths set bRollBack for the finally block, and success commits when this call owns
            // the manager.
            OMError omErr = null;
            OMError omError = null;
            OMError omException = null;

            StringBuilder omErrors = null;
            XmlDocument outputXml = null;
            bool bRollBack = false;
            bool isinternal = false;
            string outputXML = null;
            string ContainerType = null;
            string ContainsType = null;

            bool bMakeTransaction = false;

            try
            {
                // Owning the manager also marks the instance InternalCall. bMakeTransaction drives
                // the commit below and the close and rollback in finally.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    bMakeTransaction = true;
                    this.InternalCall = true;
                }

                // omErrors is created only when tracing is on. The leaving trace reuses it under
                // the same TraceEnabled test.
                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}{2}{3}", "Entered the Delete API of RelationshipType class in OM. Input Parameter ContainerTypeID: ", ContainerTypeID, " ContainsTypeID: ", ContainsTypeID);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                // The manager is set by now, so Read returns the provider's unwrapped row with the
                // type names added, and the RELATIONSHIP_TYPE paths below can address it directly.
                omError = Read(ContainerTypeID, ContainsTypeID, ref outputXML);
                if (omError != null)
                {
                    bRollBack = true;
                    return omError;
                }
                outputXml = new XmlDocument();
                outputXml.LoadXml(outputXML);

                // A missing CONTAINERTYPE or CONTAINSTYPE element throws here, and the catch
                // returns a deletion error with rollback requested.
                ContainerType = outputXml.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINERTYPE").InnerText;
                ContainsType = outputXml.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINSTYPE").InnerText;

                // && binds tighter than ||, so the test reads as (ENTITY and ENTITY) or (FACET and
                // FACET). Same-kind relationships are sent to DeleteAssemblyAssociations below.
                if (ContainerType == IMConstants.ENTITY && ContainsType == IMConstants.ENTITY
                    || ContainerType == IMConstants.FACET && ContainsType == IMConstants.FACET)
                {
                    isinternal = true;
                }
                else if (ContainerType == IMConstants.ENTITY && ContainsType == IMConstants.FACET)
                {
                    omErr = DeleteEFAssociations(ContainerTypeID, ContainsTypeID);
                    // Cleanup errors of type NONE, such as not-found, don't stop the delete. Any
                    // other type aborts the delete and requests rollback.
                    if (omErr != null && omErr.ErrorType != OMErrorType.NONE)
                    {
                        bRollBack = true;
                        return omErr;
                    }
                }

                // isinternal is set only in the same-kind branch, so this cleanup never runs for
                // an ENTITY-FACET or FACET-ENTITY row.
                if (isinternal)
                {
                    omErr = DeleteAssemblyAssociations(ContainerTypeID, ContainsTypeID);
                    if (omErr != null && omErr.ErrorType != OMErrorType.NONE)
                    {
                        bRollBack = true;
                        return omErr;
                    }
                }

                // The delete filter uses both ids, so it targets the row read above. The kind
                // columns are not part of the filter.
                omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainerTypeID.ToString(), OMConjunction.NONE);
                if (omErr != null)
                {
                    bRollBack = true;
                    return omErr;
                }

                omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainsTypeID.ToString(), OMConjunction.AND);
                if (omErr != null)
                {
                    bRollBack = true;
                    return omErr;
                }

                // A failed delete is rewrapped as ASSOCIATIONDELETIONFAILED, keeping the
                // provider's ErrorType, exception and error XML.
                omError = OMDataManager.DataProvider.DeleteRecord("ALOM_RELATIONSHIPTYPES");
                if (omError != null)
                {
                    omException = new OMError(OMErrorCodes.ASSOCIATIONDELETIONFAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "Association", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    bRollBack = true;
                    return omException;
                }

                // Commit happens only for a manager this call opened. With a caller's manager, the
                // association cleanups and the row delete stay pending for the caller.
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Commit();

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the Delete API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }


                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();
                omErrors.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Delete(ulong ContainerTypeID, ulong ContainsTypeID) ContainerTypeID: ", ContainerTypeID, " ContainsTypeID: ", ContainsTypeID);
                omException = new OMError(OMErrorCodes.ASSOCIATIONDELETIONFAILED, "Association Deletion Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                bRollBack = true;
                ExceptionTracing.LogError(this.TenantName, omException);
                return omException;
            }
            finally
            {
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Close();
                if (bMakeTransaction)
                {
                    if (bRollBack)
                        this.OMDataManager.DataProvider.RollBack();
                }
            }
        }

        /// <summary>
        /// DeleteByRelationShipName() functions deletes the relationship by using the RelationShipName.
        /// </summary>
        /// <param name="RelationShipName">RelationShipName holds the name of the Relationship.</param>
        /// <returns>OMError</returns>
        public OMError DeleteByRelationShipName(string RelationShipName)
        {
            // Follows the same flow as Delete, but finds the row by RelationShipName through
            // ReadByRelationShipName. The row's CONTAINERTYPEID and CONTAINSTYPEID drive both the
            // association cleanup and the final delete, which filters on both ids and the name.
            OMError omErr = null;
            OMError omError = null;
            OMError omException = null;
            string outputXML = null;
            StringBuilder omErrors = null;
            XmlDocument outputXml = null;
            string ContainerType = null;
            string ContainsType = null;
            ulong ContainerTypeID = 0;
            ulong ContainsTypeID = 0;
            bool bRollBack = false;
            bool isinternal = false;
            bool bMakeTransaction = false;

            try
            {
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    bMakeTransaction = true;
                    this.InternalCall = true;
                }

                // The two ids written to the entry trace are still 0 at this point. They are read
                // from the row further down.
                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}{2}{3}{4}{5}", "Entered the DeleteByRelationShipName API of RelationshipType class in OM. Input Parameter ContainerTypeID: ", ContainerTypeID, " ContainsTypeID: ", ContainsTypeID, "RelationShipName: ", RelationShipName);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }
                // The manager is set by now, so ReadByRelationShipName neither opens nor closes
                // one and returns the unwrapped row that the XPath lookups below parse. A missing
                // name comes back as its not-found error and ends the method with rollback
                // requested.
                omError = ReadByRelationShipName(RelationShipName, ref outputXML);
                if (omError != null)
                {
                    bRollBack = true;
                    return omError;
                }

                outputXml = new XmlDocument();
                outputXml.LoadXml(outputXML);

                // Both ids are parsed with Convert.ToUInt64. A missing element or non-numeric text
                // throws, and the catch returns a deletion error with rollback requested.
                ContainerType = outputXml.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINERTYPE").InnerText;
                ContainerTypeID = System.Convert.ToUInt64(outputXml.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINERTYPEID").InnerText);
                ContainsType = outputXml.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINSTYPE").InnerText;
                ContainsTypeID = System.Convert.ToUInt64(outputXml.SelectSingleNode(IMConstants.RELATIONSHIP_TYPE + "/CONTAINSTYPEID").InnerText);


                // The same kind test as in Delete: same-kind rows clear assembly links,
                // ENTITY-FACET rows clear entity-facet links, and FACET-ENTITY rows clear neither.
                if (ContainerType == IMConstants.ENTITY && ContainsType == IMConstants.ENTITY
                    || ContainerType == IMConstants.FACET && ContainsType == IMConstants.FACET)
                {
                    isinternal = true;
                }
                else if (ContainerType == IMConstants.ENTITY && ContainsType == IMConstants.FACET)
                {
                    omErr = DeleteEFAssociations(ContainerTypeID, ContainsTypeID);
                    if (omErr != null && omErr.ErrorType != OMErrorType.NONE)
                    {
                        bRollBack = true;
                        return omErr;
                    }
                }

                if (isinternal)
                {
                    omErr = DeleteAssemblyAssociations(ContainerTypeID, ContainsTypeID);
                    if (omErr != null && omErr.ErrorType != OMErrorType.NONE)
                    {
                        bRollBack = true;
                        return omErr;
                    }
                }

                omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainerTypeID.ToString(), OMConjunction.NONE);
                if (omErr != null)
                {
                    bRollBack = true;
                    return omErr;
                }

                omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainsTypeID.ToString(), OMConjunction.NONE);
                if (omErr != null)
                {
                    bRollBack = true;
                    return omErr;
                }

                // Adding the name narrows the delete to the row that was read, even when other
                // rows share the same pair of ids.
                omErr = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.STRING, OMOperator.EQUALS, RelationShipName, OMConjunction.AND);
                if (omErr != null)
                {
                    bRollBack = true;
                    return omErr;
                }

                // The delete runs on the filters added above, and a failure is rewrapped with the
                // provider's ErrorType, exception and error XML.
                omError = OMDataManager.DataProvider.DeleteRecord("ALOM_RELATIONSHIPTYPES");
                if (omError != null)
                {
                    omException = new OMError(OMErrorCodes.ASSOCIATIONDELETIONFAILED, "Association Deletion Failed", OMErrorObjectType.ASSOCIATION, "Association", omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                    bRollBack = true;
                    return omException;
                }

                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Commit();

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the DeleteByRelationShipName API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();
                omErrors.AppendFormat("{0}{1}{2}{3}{4}{5}", "MethodName: public OMError DeleteByRelationShipName(ulong ContainerTypeID, ulong ContainsTypeID, String RelationShipName) ContainerTypeID: ", ContainerTypeID, " ContainsTypeID: ", ContainsTypeID, "RelationShipName: ", RelationShipName);
                omException = new OMError(OMErrorCodes.ASSOCIATIONDELETIONFAILED, "Association Deletion Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                bRollBack = true;
                ExceptionTracing.LogError(this.TenantName, omException);
                return omException;
            }

            finally
            {
                // RollBack is called only when this call owns the manager and some path set
                // bRollBack. With a caller's manager, undoing the work is left to the caller.
                if (bMakeTransaction)
                {
                    if (bRollBack)
                        this.OMDataManager.DataProvider.RollBack();
                }
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// Read() function reads the relationship by using 
        /// </summary>
        /// <param name="ContainerTypeID">ContainerTypeID contains the TypeID in which text needs to be searched.</param>
        /// <param name="ContainsTypeID">ContainsTypeID contains the TypeID of the type whose id is to be found.</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError Read(ulong ContainerTypeID, ulong ContainsTypeID, ref string OutputXML)
        {
            // Fetches the single row for a container and contained type id pair. A provider error
            // becomes ASSOCIATIONREADFAILED with the provider's ErrorType. An empty or null result
            // becomes ASSOCIATIONNOTFOUND of type NONE, which Delete passes straight back to its
            // caller.
            OMError omErr = null;
            OMError omError = null;
            string outputXML = null;
            StringBuilder omErrors = null;
            StringCollection strCollection = null;
            OMCommon.OMCommon common = null;
            bool bMakeTransaction = false;

            try
            {
                // Reads never commit. Owning the manager only means this call closes it in
                // finally.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    bMakeTransaction = true;
                }

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}{2}{3}", "Entered the Read API of RelationshipType class in OM. Input Parameter ContainerTypeID: ", ContainerTypeID, " ContainsTypeID: ", ContainsTypeID);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                // Both ids must match. The first clause uses OMConjunction.NONE and the second
                // AND, the same pairing Delete uses for its delete filter.
                omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainerTypeID.ToString(), OMConjunction.NONE);
                if (omErr != null)
                    return omErr;

                omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainsTypeID.ToString(), OMConjunction.AND);
                if (omErr != null)
                    return omErr;

                // ReadRecord yields one row with a RELATIONSHIP_TYPE root, the single-row shape
                // that Delete and FormatRelationshipTypeXML(false) expect.
                omErr = OMDataManager.DataProvider.ReadRecord(IMConstants.RELATIONSHIP_TYPE, "ALOM_RELATIONSHIPTYPES", null, ref outputXML);

                if (omErr != null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONREADFAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "Association", omErr.ErrorType, omErr.ExceptionObject);
                    return omError;
                }
                // Null and empty are both treated as not found here, with ErrorType NONE rather
                // than ERROR.
                if (outputXML == "" || outputXML == null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }

                // With its own manager and InternalCall false, the row goes through
                // OMCommon.GenerateOutputXML limited to ALOM_RELATIONSHIPTYPES. When the manager
                // came from a caller, the raw provider XML is returned so nested callers can parse
                // it directly.
                if (bMakeTransaction && !this.InternalCall)
                {
                    common = new OMCommon.OMCommon(this.OMDataManager);
                    common.InternalCall = true;
                    strCollection = new System.Collections.Specialized.StringCollection();
                    strCollection.Add("ALOM_RELATIONSHIPTYPES");
                    common.GenerateOutputXML(strCollection, "", outputXML, ref OutputXML);
                }
                else
                {
                    OutputXML = outputXML;
                }

                // Names of both type ends are added in single-row mode. If that fails, OutputXML
                // is cleared so an error is never returned together with unformatted XML.
                if (!string.IsNullOrEmpty(OutputXML))
                {
                    omErr = FormatRelationshipTypeXML(false, ref OutputXML);
                    if (omErr != null)
                    {
                        OutputXML = null;
                        return omErr;
                    }
                }


                // omErrors exists here only because TraceEnabled was true on entry on the same
                // manager.
                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the Read API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Read(ulong ContainerTypeID, ulong ContainsTypeID, ref String OutputXML) ContainerTypeID: ", ContainerTypeID, " ContainsTypeID: ", ContainsTypeID);
                omError = new OMError(OMErrorCodes.ASSOCIATIONREADFAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
            finally
            {
                // Only a manager opened by this call is closed, after either outcome.
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// ReadAllByContainerType() function fetches all the relationships.
        /// </summary>
        /// <param name="ContainerTypeID">ContainerTypeID holds the Type ID of the container.</param>
        /// <param name="ContainerType">ContainerType holds the Type Name of the container.</param>
        /// <param name="ContainsType">ContainsType holds the Type Name of the Type that is contained.</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError ReadAllByContainerType(ulong ContainerTypeID, string ContainerType, string ContainsType, ref string OutputXML)
        {
            // Lists the relationships in which ContainerTypeID is the container, filtered by kind.
            // It is the reader prepareFacetHierarchy, prepareEntityHierarchy, ReadHierarchy and
            // ReadAllAncestorsandChildren call, each on a shared manager, so they get the
            // provider's collection XML with names added.
            OMError omErr = null;
            OMError omError = null;
            string outputXML = null;
            StringBuilder omErrors = null;
            StringCollection strCollection = null;
            OMCommon.OMCommon common = null;
            bool bMakeTransaction = false;

            try
            {
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    bMakeTransaction = true;
                }

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}{2}{3}{4}{5}", "Entered the ReadAllByContainerType API of RelationshipType class in OM. Input Parameters ContainerTypeID: ", ContainerTypeID, " ContainerType: ", ContainerType, " ContainsType: ", ContainsType);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainerTypeID.ToString(), OMConjunction.NONE);
                if (omErr != null)
                    return omErr;

                // With ContainsType given, rows must match the container id, the container kind
                // and the contained kind. Otherwise only the container id and kind are matched.
                // Example: (5, ENTITY, FACET) returns the facet relationships of entity type 5,
                // and (5, ENTITY, empty) returns all of its relationships. ContainerType is added
                // as a filter even when it is empty.
                if ((ContainsType != "") && (ContainsType != null))
                {
                    omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainerType, OMConjunction.NONE);
                    if (omErr != null)
                        return omErr;

                    omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainsType, OMConjunction.AND);
                    if (omErr != null)
                        return omErr;
                }
                else
                {
                    omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainerType, OMConjunction.AND);
                    if (omErr != null)
                        return omErr;
                }

                // ReadAllRecord returns the matching rows inside one RELATIONSHIPTYPECOLLECTION.
                omErr = OMDataManager.DataProvider.ReadAllRecord(IMConstants.RELATIONSHIP_TYPE, "ALOM_RELATIONSHIPTYPES", null, ref outputXML);

                if (omErr != null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", omErr.ErrorType, omErr.ExceptionObject);
                    return omError;
                }
                // Only an empty string counts as not found here. A null result is assigned to
                // OutputXML below, formatting is skipped, and the method returns success with
                // OutputXML null, which is why prepareFacetHierarchy and ReadHierarchy test the
                // XML for null.
                if (outputXML == "")
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }

                // The wrapping rule is the same as in Read: only a call that opened its own
                // manager, on an instance not marked InternalCall, gets GenerateOutputXML output.
                if (bMakeTransaction && !this.InternalCall)
                {
                    common = new OMCommon.OMCommon(this.OMDataManager);
                    common.InternalCall = true;
                    strCollection = new System.Collections.Specialized.StringCollection();
                    strCollection.Add("ALOM_RELATIONSHIPTYPES");
                    common.GenerateOutputXML(strCollection, "", outputXML, ref OutputXML);
                }
                else
                {
                    OutputXML = outputXML;
                }

                if (!string.IsNullOrEmpty(OutputXML))
                {
                    // In collection mode each RELATIONSHIPTYPE row gets CONTAINERTYPENAME and
                    // CONTAINSTYPENAME.
                    omErr = FormatRelationshipTypeXML(true, ref OutputXML);
                    if (omErr != null)
                    {
                        OutputXML = null;
                        return omErr;
                    }
                }


                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the ReadAllByContainerType API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}{2}{3}{4}{5}", "MethodName: public OMError ReadAllByContainerType(ulong ContainerTypeID, String ContainerType, String ContainsType, ref String OutputXML) ContainerTypeID: ", ContainerTypeID, " ContainerType: ", ContainerType, " ContainsType: ", ContainsType);
                omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
            finally
            {
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// ReadAllByContainerType() function fetches all the relationships.
        /// </summary>
        /// <param name="ContainerTypeName">ContainerTypeName holds the Type Name of the container.</param>
        /// <param name="ContainerType">ContainerType holds the Type of the container.</param>
        /// <param name="ContainsType">ContainsType holds the Type Name of the Type that is contained.</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError ReadAllByContainerType(string ContainerTypeName, string ContainerType, string ContainsType, ref string OutputXML)
        {
            // This variant is keyed by a type name. The name is first resolved to an id through
            // ALOM_ENTITYTYPE on ENTITYTYPENAME. The same filters, read, wrapping and formatting
            // as the id overload then follow. If no entity type has that name, ContainerTypeID
            // stays 0 and the relationship query runs with id 0.
            OMError omErr = null;
            OMError omError = null;
            string outputXML = null;
            StringBuilder omErrors = null;
            StringCollection strCollection = null;
            OMCommon.OMCommon common = null;
            bool bMakeTransaction = false;
            ulong ContainerTypeID = 0;
            XmlDocument xmlDocument = null;
            XmlNode xmlNode = null;
            string entityTypeFilter = null;

            try
            {
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    bMakeTransaction = true;
                }

                // This clause filters the entity type lookup, not the relationship read. The
                // clauses for the relationship read are added after the lookup.
                omErr = OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.STRING, OMOperator.EQUALS, ContainerTypeName, OMConjunction.AND);
                if (omErr != null)
                    return omErr;
                omErr = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref entityTypeFilter);
                // An empty lookup result skips the block, leaving ContainerTypeID at 0.
                if (entityTypeFilter != null && entityTypeFilter != "")
                {
                    xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(entityTypeFilter);
                    // ENTITYTYPE/ENTITYTYPEID is the provider's raw row shape for an entity type,
                    // and the id is read from it.
                    xmlNode = xmlDocument.SelectSingleNode("ENTITYTYPE/ENTITYTYPEID");
                    ContainerTypeID = System.Convert.ToUInt64(xmlNode.InnerText);
                }

                // From here on the method matches the id overload: container id, then kind
                // filters, then ReadAllRecord.
                omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainerTypeID.ToString(), OMConjunction.NONE);
                if (omErr != null)
                    return omErr;

                if ((ContainsType != "") && (ContainsType != null))
                {
                    omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainerType, OMConjunction.NONE);
                    if (omErr != null)
                        return omErr;

                    omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainsType, OMConjunction.AND);
                    if (omErr != null)
                        return omErr;
                }
                else
                {
                    omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainerType, OMConjunction.AND);
                    if (omErr != null)
                        return omErr;
                }

                omErr = OMDataManager.DataProvider.ReadAllRecord(IMConstants.RELATIONSHIP_TYPE, "ALOM_RELATIONSHIPTYPES", null, ref outputXML);

                if (omErr != null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", omErr.ErrorType, omErr.ExceptionObject);
                    return omError;
                }
                if (outputXML == "")
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }

                if (bMakeTransaction && !this.InternalCall)
                {
                    common = new OMCommon.OMCommon(this.OMDataManager);
                    common.InternalCall = true;
                    strCollection = new System.Collections.Specialized.StringCollection();
                    strCollection.Add("ALOM_RELATIONSHIPTYPES");
                    common.GenerateOutputXML(strCollection, "", outputXML, ref OutputXML);
                }
                else
                {
                    OutputXML = outputXML;
                }

                if (!string.IsNullOrEmpty(OutputXML))
                {
                    omErr = FormatRelationshipTypeXML(true, ref OutputXML);
                    if (omErr != null)
                    {
                        OutputXML = null;
                        return omErr;
                    }
                }

                // Unlike the other readers, this method writes no entry trace, and the builder for
                // the leaving trace is created here.
                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}", "Leaving the ReadAllByContainerType API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}{2}{3}{4}{5}", "MethodName: public OMError ReadAllByContainerType(ulong ContainerTypeID, String ContainerType, String ContainsType, ref String OutputXML) ContainerTypeID: ", ContainerTypeID, " ContainerType: ", ContainerType, " ContainsType: ", ContainsType);
                omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
            finally
            {
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// ReadAllByContainsType() function fetches all the relationships.
        /// </summary>
        /// <param name="ContainsTypeID">ContainsTypeID holds the Type ID of the Type that is contained.</param>
        /// <param name="ContainsType">ContainsType holds the Type Name of the Type that is contained.</param>
        /// <param name="ContainerType">ContainerType holds the Type Name of the container.</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError ReadAllByContainsType(ulong ContainsTypeID, string ContainsType, string ContainerType, ref string OutputXML)
        {
            // Mirrors ReadAllByContainerType from the contained side. It returns rows whose
            // CONTAINSTYPEID equals ContainsTypeID and whose CONTAINSTYPE equals ContainsType,
            // narrowed by CONTAINERTYPE when ContainerType is non-empty. Example: (8, FACET,
            // ENTITY) lists the relationships in which an entity type contains facet type 8.
            OMError omErr = null;
            OMError omError = null;
            string outputXML = null;
            StringBuilder omErrors = null;
            StringCollection strCollection = null;
            OMCommon.OMCommon common = null;
            bool bMakeTransaction = false;

            try
            {
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    bMakeTransaction = true;
                }

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}{2}{3}{4}{5}", "Entered the ReadAllByContainsType API of RelationshipType class in OM. Input Parameters ContainsTypeID: ", ContainsTypeID, " ContainsType: ", ContainsType, " ContainerType: ", ContainerType);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainsTypeID.ToString(), OMConjunction.NONE);
                if (omErr != null)
                    return omErr;

                // A non-empty ContainerType adds a third filter on the container kind. Otherwise
                // only the contained id and kind are matched.
                if ((ContainerType != "") && (ContainerType != null))
                {
                    omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainsType, OMConjunction.NONE);
                    if (omErr != null)
                        return omErr;

                    omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainerType, OMConjunction.AND);
                    if (omErr != null)
                        return omErr;
                }
                else
                {
                    omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPE", OMFieldDataType.STRING, OMOperator.EQUALS, ContainsType, OMConjunction.AND);
                    if (omErr != null)
                        return omErr;
                }

                omErr = OMDataManager.DataProvider.ReadAllRecord(IMConstants.RELATIONSHIP_TYPE, "ALOM_RELATIONSHIPTYPES", null, ref outputXML);

                if (omErr != null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", omErr.ErrorType, omErr.ExceptionObject);
                    return omError;
                }
                // Here a null result, as well as an empty one, is reported as ASSOCIATIONNOTFOUND
                // of type NONE.
                if (outputXML == "" || outputXML == null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }

                if (bMakeTransaction && !this.InternalCall)
                {
                    common = new OMCommon.OMCommon(this.OMDataManager);
                    common.InternalCall = true;
                    strCollection = new System.Collections.Specialized.StringCollection();
                    strCollection.Add("ALOM_RELATIONSHIPTYPES");
                    common.GenerateOutputXML(strCollection, "", outputXML, ref OutputXML);
                }
                else
                {
                    OutputXML = outputXML;
                }
                if (!string.IsNullOrEmpty(OutputXML))
                {
                    omErr = FormatRelationshipTypeXML(true, ref OutputXML);
                    if (omErr != null)
                    {
                        OutputXML = null;
                        return omErr;
                    }
                }

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the ReadAllByContainsType API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}{2}{3}{4}{5}", "MethodName: ReadAllByContainsType(ulong ContainsTypeID, String ContainsType, String ContainerType, ref String OutputXML) ContainsTypeID: ", ContainsTypeID, " ContainsType: ", ContainsType, " ContainerType: ", ContainerType);
                omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
            finally
            {
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// ReadByRelationShipName() function fetches data based on RelationShipName.
        /// </summary>
        /// <param name="RelationShipName">RelationShipName holds the name of the Relationship .</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError ReadByRelationShipName(string RelationShipName, ref string OutputXML)
        {
            // Fetches the single row whose RELATIONSHIPNAME equals RelationShipName, formatted
            // with type names. Read failures and a missing row both use ASSOCIATIONNOTFOUND with
            // the name embedded in the message, for example Relationship Name { Owns } Not Found.
            // The type is NONE for a missing row and the provider's type otherwise.
            OMError omErr = null;
            OMError omError = null;
            string outputXML = null;
            StringBuilder omErrors = null;
            StringCollection strCollection = null;
            OMCommon.OMCommon common = null;
            bool bMakeTransaction = false;

            try
            {
                // With no manager supplied, this reader opens a DataManagerReader rather than a
                // DataManager, and it never commits.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManagerReader(TenantName);
                    bMakeTransaction = true;
                }
                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}", "Entered the ReadByRelationShipName API of RelationshipType class in OM. Input Parameter RelationShipName: ", RelationShipName);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                // Only the name is filtered, so the result is whatever single row ReadRecord
                // returns for that name.
                omErr = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.STRING, OMOperator.EQUALS, RelationShipName, OMConjunction.AND);
                if (omErr != null)
                    return omErr;

                omErr = OMDataManager.DataProvider.ReadRecord(IMConstants.RELATIONSHIP_TYPE, "ALOM_RELATIONSHIPTYPES", null, ref outputXML);

                if (omErr != null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Relationship Name { " + RelationShipName + " } Not Found", OMErrorObjectType.ASSOCIATION, "Association", omErr.ErrorType, omErr.ExceptionObject);
                    return omError;
                }
                if (outputXML == "" || outputXML == null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Relationship Name { " + RelationShipName + " } Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }


                if (bMakeTransaction && !this.InternalCall)
                {
                    common = new OMCommon.OMCommon(this.OMDataManager);
                    common.InternalCall = true;
                    strCollection = new System.Collections.Specialized.StringCollection();
                    strCollection.Add("ALOM_RELATIONSHIPTYPES");
                    common.GenerateOutputXML(strCollection, "", outputXML, ref OutputXML);
                }
                else
                {
                    OutputXML = outputXML;
                }

                // Single-row formatting adds the two type names, and a failure clears OutputXML
                // before the error is returned.
                if (!string.IsNullOrEmpty(OutputXML))
                {
                    omErr = FormatRelationshipTypeXML(false, ref OutputXML);
                    if (omErr != null)
                    {
                        OutputXML = null;
                        return omErr;
                    }
                }


                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the ReadByRelationShipName API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}", "MethodName: public OMError ReadByRelationShipName(String RelationShipName, ref String OutputXML) RelationShipName: ", RelationShipName);
                omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Relationship Name { " + RelationShipName + " } Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
            finally
            {
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// ReadByID() function fetches data based on RelationShipTypeID.
        /// </summary>
        /// <param name="RelationShipTypeID">RelationShipTypeID holds the ID of the Relationship .</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError ReadByID(ulong RelationShipTypeID, ref string OutputXML)
        {
            // Fetches the single row by RELATIONSHIPTYPEID. It uses the same reader ownership,
            // error codes, wrapping and single-row formatting as ReadByRelationShipName, with the
            // id in place of the name.
            OMError omErr = null;
            OMError omError = null;
            string outputXML = null;
            StringBuilder omErrors = null;
            StringCollection strCollection = null;
            OMCommon.OMCommon common = null;
            bool bMakeTransaction = false;

            try
            {
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManagerReader(TenantName);
                    bMakeTransaction = true;
                }
                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}", "Entered the ReadByRelationShipName API of RelationshipType class in OM. Input Parameter RelationShipTypeID: ", RelationShipTypeID);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                // The id is written into the clause as decimal text with OMFieldDataType.ULONG.
                omErr = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, RelationShipTypeID.ToString(), OMConjunction.AND);
                if (omErr != null)
                    return omErr;

                omErr = OMDataManager.DataProvider.ReadRecord(IMConstants.RELATIONSHIP_TYPE, "ALOM_RELATIONSHIPTYPES", null, ref outputXML);

                if (omErr != null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", omErr.ErrorType, omErr.ExceptionObject);
                    return omError;
                }
                if (outputXML == "" || outputXML == null)
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.NONE, null, null);
                    return omError;
                }

                if (bMakeTransaction && !this.InternalCall)
                {
                    common = new OMCommon.OMCommon(this.OMDataManager);
                    common.InternalCall = true;
                    strCollection = new System.Collections.Specialized.StringCollection();
                    strCollection.Add("ALOM_RELATIONSHIPTYPES");
                    common.GenerateOutputXML(strCollection, "", outputXML, ref OutputXML);
                }
                else
                {
                    OutputXML = outputXML;
                }
                // As in the other single-row reads, the type names are added last, and a
                // formatting error leaves OutputXML null.
                if (!string.IsNullOrEmpty(OutputXML))
                {
                    omErr = FormatRelationshipTypeXML(false, ref OutputXML);
                    if (omErr != null)
                    {
                        OutputXML = null;
                        return omErr;
                    }
                }


                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the ReadByRelationShipName API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}", "MethodName: public OMError ReadByRelationShipName(String RelationShipName, ref String OutputXML) RelationShipTypeID: ", RelationShipTypeID);
                omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
            finally
            {
                if (bMakeTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// ReadHierarchy() function fetches all the hierarchy of the association.
        /// TableName = ALOM_RELATIONSHIPTYPES;
        /// </summary>
        /// <param name="TypeName">TypeName holds the Type Name of the type.</param>
        /// <param name="ObjectType">ObjectType holds the Type of the type(FACET/ ENTITY).</param>
        /// <param name="HierarchyLevel">HierarchyLevel holds the HierarchyLevel (ENTITY /FACET /ALL/ NONE)</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError ReadHierarchy(string TypeName, string ObjectType, string HierarchyLevel, ref string OutputXML)
        {
            // Builds a tree rooted at one entity or facet type, named by TypeName. The root's TYPE
            // element is read first. Related types are then attached beneath it by
            // prepareEntityHierarchy and prepareFacetHierarchy, according to HierarchyLevel. The
            // tree is returned as the root document's XML. All nested objects use this object's
            // manager, and nothing is opened or closed here.
            EntityType entityType = null;
            OMError omError = null;
            RelationshipType relationshipType = null;
            XmlDocument parentXmlDocument = null;
            XmlNode parentNode = null;
            XmlNode typeIdNode = null;
            string outPutXML = null;
            string viewFilter = null;
            ulong parentTypeId = 0;
            FacetType facetType = null;
            try
            {
                // ObjectType is compared upper-cased, so entity reads the root through EntityType.
                // Any value other than ENTITY or FACET leaves viewFilter null, LoadXml then
                // throws, and the catch rethrows the exception to the caller.
                switch (ObjectType.ToUpper())
                {
                    case IMConstants.ENTITY:
                        // A failed root read returns that error at once, before any document is
                        // built.
                        entityType = new EntityType(this.OMDataManager);
                        omError = entityType.Read(TypeName, ref viewFilter);
                        if (omError != null)
                            return omError;
                        break;
                    case IMConstants.FACET:
                        facetType = new FacetType(this.OMDataManager);
                        omError = facetType.Read(TypeName, ref viewFilter);
                        if (omError != null)
                            return omError;
                        break;
                }

                parentXmlDocument = new XmlDocument();
                parentXmlDocument.LoadXml(viewFilter);
                // The root TYPE node becomes parentNode. The prepare methods append their
                // collections to it in place, so the document's OuterXml below is the whole tree.
                parentNode = parentXmlDocument.SelectSingleNode(IMConstants.TYPE);
                typeIdNode = parentNode.SelectSingleNode(IMConstants.TYPEID);
                // With no TYPEID child, the root id falls back to 0 for the relationship reads
                // below.
                if (typeIdNode != null)
                {
                    parentTypeId = System.Convert.ToUInt64(typeIdNode.InnerText);
                }
                else
                {
                    parentTypeId = 0;
                }

                // HierarchyLevel is compared upper-cased. ENTITY attaches contained entity types.
                // FACET attaches contained facet types, from ENTITY-FACET rows for an entity root
                // and from FACET-FACET rows for a facet root. ALL attaches both as sibling
                // collections, and NONE returns only the root TYPE. Any other value leaves
                // OutputXML unchanged.
                switch (HierarchyLevel.ToUpper())
                {
                    case IMConstants.ENTITY:
                        relationshipType = new RelationshipType(this.OMDataManager);
                        omError = relationshipType.ReadAllByContainerType(parentTypeId, IMConstants.ENTITY, IMConstants.ENTITY, ref outPutXML);
                        // The prepare step runs only after a read with no error that produced XML.
                        // A not-found read skips it, and the root is returned without a related
                        // collection.
                        if (omError == null && outPutXML != null)
                            omError = prepareEntityHierarchy(parentXmlDocument, ref parentNode, outPutXML);
                        OutputXML = parentXmlDocument.OuterXml;
                        break;
                    case IMConstants.FACET:
                        // The root's kind picks the container kind for the facet read, so an
                        // entity root lists facets it contains and a facet root lists facets
                        // contained by that facet.
                        if (ObjectType.ToUpper() == IMConstants.ENTITY)
                        {
                            relationshipType = new RelationshipType(this.OMDataManager);
                            omError = relationshipType.ReadAllByContainerType(parentTypeId, IMConstants.ENTITY, IMConstants.FACET, ref outPutXML);
                        }
                        else
                        {
                            relationshipType = new RelationshipType(this.OMDataManager);
                            omError = relationshipType.ReadAllByContainerType(parentTypeId, IMConstants.FACET, IMConstants.FACET, ref outPutXML);
                        }
                        if (omError == null && outPutXML != null)
                            omError = prepareFacetHierarchy(parentXmlDocument, ref parentNode, outPutXML);
                        OutputXML = parentXmlDocument.OuterXml;
                        break;
                    case IMConstants.ALL:
                        relationshipType = new RelationshipType(this.OMDataManager);
                        // ALL runs the entity read and then the facet read, reusing outPutXML and
                        // omError. The facet step's guard looks only at the second read's outcome.
                        omError = relationshipType.ReadAllByContainerType(parentTypeId, IMConstants.ENTITY, IMConstants.ENTITY, ref outPutXML);
                        if (omError == null && outPutXML != null)
                            omError = prepareEntityHierarchy(parentXmlDocument, ref parentNode, outPutXML);
                        if (ObjectType.ToUpper() == IMConstants.ENTITY)
                        {
                            relationshipType = new RelationshipType(this.OMDataManager);
                            omError = relationshipType.ReadAllByContainerType(parentTypeId, IMConstants.ENTITY, IMConstants.FACET, ref outPutXML);
                        }
                        else
                        {
                            relationshipType = new RelationshipType(this.OMDataManager);
                            omError = relationshipType.ReadAllByContainerType(parentTypeId, IMConstants.FACET, IMConstants.FACET, ref outPutXML);
                        }
                        if (omError == null && outPutXML != null)
                            omError = prepareFacetHierarchy(parentXmlDocument, ref parentNode, outPutXML);
                        OutputXML = parentXmlDocument.OuterXml;
                        break;
                    // NONE returns the root type alone, without reading any relationships.
                    case IMConstants.NONE:
                        OutputXML = parentXmlDocument.OuterXml;
                        break;

                }


                // Errors from the hierarchy reads only decide whether a prepare step runs. After
                // the switch the method returns null.
                return null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// ReadAllAncestorsandChildren() function fetches all the hierarchy of the Entity/Facet association.
        /// </summary>
        /// <param name="ObjectTypeID">ObjectTypeID holds the Type ID of the Object.</param>
        /// <param name="ObjectType">ObjectType is the Type of the Object(FACET/ ENTITY).</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError ReadAllAncestorsandChildren(ulong ObjectTypeID, string ObjectType, ref string OutputXML)
        {
            // Returns, in one collection, the relationships in which the type is the container and
            // those in which it is the contained one, with type names added. A not-found of type
            // NONE on either side leaves that side empty; any other error is returned.
            OMError omErr = null;
            OMError omError = null;
            StringBuilder omErrors = null;
            string relationshipXml = null;
            string containsRelationshipXml = null;
            XmlDocument xmlDocument = null;
            XmlDocument containsXmlDocument = null;
            RelationshipType _relationshipType = null;
            StringBuilder sb = null;
            XmlNode relationshipTypeCollectionNode = null;

            XmlNode containsRelationshipTypeCollectionNode = null;
            bool isTransaction = false;

            try
            {
                // Opens a DataManagerReader if none was given. The nested reads below then share
                // it, so both halves come back as unwrapped provider XML that can be merged by
                // inner XML.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManagerReader(TenantName);
                    isTransaction = true;
                }

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}{2}{3}", "Entered the ReadAllAncestorsandChildren API of RelationshipType class in OM. Input Parameters ObjectTypeID: ", ObjectTypeID, " ObjectType: ", ObjectType);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                // ObjectType is passed as both container and contained kind, so this half holds
                // same-kind rows in which ObjectTypeID is the container. Example: id 4 with ENTITY
                // gives rows with CONTAINERTYPEID 4, CONTAINERTYPE ENTITY and CONTAINSTYPE ENTITY.
                // The second half gives every row with CONTAINSTYPEID 4 and CONTAINSTYPE ENTITY.
                _relationshipType = new RelationshipType(this.OMDataManager);
                // When the container-side read yields an empty string, ReadAllByContainerType
                // returns a non-null "Association Not Found" error with ErrorType NONE, which
                // leaves the container side empty.
                omErr = _relationshipType.ReadAllByContainerType(ObjectTypeID, ObjectType, ObjectType, ref relationshipXml);

                if (omErr != null && omErr.ErrorType != OMErrorType.NONE)
                    return omErr;
                // These are the relationships in which this type is the contained one. An empty
                // result again comes back as an error of type NONE and leaves this side empty.
                omErr = GetAllContainsEntityTypes(ObjectTypeID, ObjectType, ref containsRelationshipXml);

                if (omErr != null && omErr.ErrorType != OMErrorType.NONE)
                    return omErr;

                sb = new StringBuilder();

                // When the container half has rows, the contained half is merged into it.
                // Otherwise the contained half alone, or an empty collection, is returned.
                if (relationshipXml != null && relationshipXml != "")
                {
                    xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(relationshipXml);
                    relationshipTypeCollectionNode = xmlDocument.SelectSingleNode("RELATIONSHIPTYPECOLLECTION");
                    if (containsRelationshipXml != null && containsRelationshipXml != "")
                    {
                        containsXmlDocument = new XmlDocument();
                        containsXmlDocument.LoadXml(containsRelationshipXml);
                        containsRelationshipTypeCollectionNode = containsXmlDocument.SelectSingleNode("RELATIONSHIPTYPECOLLECTION");
                        // Rows whose CONTAINERTYPEID text equals their CONTAINSTYPEID text are
                        // dropped from the contained half, since such a row can also be among the
                        // container half's results and would then be listed twice. The ids are
                        // compared as strings.
                        System.Xml.XmlNodeList xmlNodeList = containsRelationshipTypeCollectionNode.SelectNodes("RELATIONSHIPTYPE");
                        // The matches are copied to a List first, so that RemoveChild doesn't
                        // change the node list while it is being enumerated.
                        List<System.Xml.XmlNode> nodes = new List<System.Xml.XmlNode>();
                        foreach (System.Xml.XmlNode listNode in xmlNodeList)
                            nodes.Add(listNode);
                        foreach (System.Xml.XmlNode node in nodes)
                        {
                            System.Xml.XmlNode containerTypeIdNode = node.SelectSingleNode("CONTAINERTYPEID");
                            System.Xml.XmlNode containsTypeIdNode = node.SelectSingleNode("CONTAINSTYPEID");
                            if (containerTypeIdNode.InnerText.CompareTo(containsTypeIdNode.InnerText) == 0)
                            {
                                containsRelationshipTypeCollectionNode.RemoveChild(node);
                            }
                        }
                    }
                    // The merged collection is built as text from both InnerXml strings: container
                    // rows first, then the remaining contained rows.
                    sb.Append("<RELATIONSHIPTYPECOLLECTION>");
                    if (relationshipTypeCollectionNode != null)
                    {
                        sb.Append(relationshipTypeCollectionNode.InnerXml);
                    }
                    if (containsRelationshipTypeCollectionNode != null)
                    {
                        sb.Append(containsRelationshipTypeCollectionNode.InnerXml);
                    }
                    sb.Append("</RELATIONSHIPTYPECOLLECTION>");

                    OutputXML = sb.ToString();

                    if (!string.IsNullOrEmpty(OutputXML))
                    {
                        // Names are added once for the merged collection. Rows that already carry
                        // name elements keep them.
                        omErr = FormatRelationshipTypeXML(true, ref OutputXML);
                        if (omErr != null)
                        {
                            OutputXML = null;
                            return omErr;
                        }
                    }
                }else if (containsRelationshipXml != null && containsRelationshipXml != "")
                {
                    // With no container rows, the contained half is used whole. The self-row
                    // filtering above is skipped, since nothing could be duplicated.
                    OutputXML = containsRelationshipXml;
                    if (!string.IsNullOrEmpty(OutputXML))
                    {
                        omErr = FormatRelationshipTypeXML(true, ref OutputXML);
                        if (omErr != null)
                        {
                            OutputXML = null;
                            return omErr;
                        }
                    }
                }
                else
                {
                    // With no rows on either side, the result is an empty
                    // RELATIONSHIPTYPECOLLECTION element rather than null, and no formatting is
                    // done.
                    sb.Append("<RELATIONSHIPTYPECOLLECTION>");
                    sb.Append("</RELATIONSHIPTYPECOLLECTION>");
                    OutputXML = sb.ToString();
                }



                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the ReadAllByContainsType API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}{2}{3}", "Entered the ReadAllAncestorsandChildren API of RelationshipType class in OM. Input Parameters ObjectTypeID: ", ObjectTypeID, " ObjectType: ", ObjectType);
                omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Association Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
            finally
            {
                if (isTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// IsRelationshipValid() returns the status whether link type is valid or not.
        /// </summary>
        /// <param name="ContainerTypeID">ContainerTypeID holds the type id of the container.</param>
        /// <param name="ContainsTypeID">ContainsTypeID holds the type id of the type that is contained.</param>
        /// <param name="RelationshipTypeID">RelationshipTypeID holds the relationship type id of the relationship.</param>
        /// <returns>bool</returns>
        public bool IsRelationshipValid(ulong ContainerTypeID, ulong ContainsTypeID, ulong RelationshipTypeID)
        {
            // Reports whether a relationship row exists with all three given ids. Any clause or
            // lookup error returns false, and an exception is logged and also gives false, so
            // false does not tell an absent row from a failed check. There is no null check on
            // OMDataManager. Without a manager the first call throws into the catch and false is
            // returned.
            OMError omErr = null;
            System.Text.StringBuilder omErrors = null;
            bool isRelationshipValid = false;
            try
            {

                // Each clause is added and tested in one expression. The first failure returns
                // false before DoesRecordExist runs.
                if ((omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainerTypeID.ToString(), OMConjunction.NONE)) != null)
                {
                    return false;
                }
                if ((omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainsTypeID.ToString(), OMConjunction.NONE)) != null)
                {
                    return false;
                }
                if ((omErr = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, RelationshipTypeID.ToString(), OMConjunction.AND)) != null)
                {
                    return false;
                }
                // DoesRecordExist writes its answer into isRelationshipValid, which starts false,
                // so the result is false unless the provider reports a match.
                omErr = OMDataManager.DataProvider.DoesRecordExist("ALOM_RELATIONSHIPTYPES", ref isRelationshipValid);
                if (omErr != null)
                {
                    return false;
                }
                return isRelationshipValid;
            }
            catch (System.Exception ex)
            {
                omErrors = new StringBuilder();
                omErrors.AppendFormat("{0}{1}{2}{3}", "MethodName: public bool IsRelationshipValid(ulong ContainerTypeID, ulong ContainsTypeID, ulong RelationshipTypeID) ContainerTypeID: ", ContainerTypeID, " ContainsTypeID: ", ContainsTypeID, " RelationshipTypeID:", RelationshipTypeID);
                omErr = new OMError(OMErrorCodes.ASSOCIATIONREADFAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omErr);
                return false;

            }

        }


        /// <summary>
        /// IsRelationshipValid() returns the status whether link type is valid or not.
        /// </summary>
        /// <param name="ContainerTypeID">ContainerTypeID holds the type id of the container.</param>
        /// <param name="ContainsTypeID">ContainsTypeID holds the type id of the type that is contained.</param>
        /// <param name="RelationshipName">RelationshipName holds the relationship name.</param>
        /// <returns>bool</returns>
        public bool IsRelationshipValid(ulong ContainerTypeID, ulong ContainsTypeID, string RelationshipName)
        {
            // Runs the same existence test as the id overload, with the relationship name in place
            // of the relationship type id, and the same false-on-any-failure rule.
            OMError omErr = null;
            System.Text.StringBuilder omErrors = null;
            bool isRelationshipValid = false;
            try
            {

                if ((omErr = OMDataManager.DataProvider.AddClause("CONTAINERTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainerTypeID.ToString(), OMConjunction.NONE)) != null)
                {
                    return false;
                }
                if ((omErr = OMDataManager.DataProvider.AddClause("CONTAINSTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, ContainsTypeID.ToString(), OMConjunction.NONE)) != null)
                {
                    return false;
                }
                // The name is matched exactly as given, as a STRING field.
                if ((omErr = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.STRING, OMOperator.EQUALS, RelationshipName, OMConjunction.AND)) != null)
                {
                    return false;
                }
                omErr = OMDataManager.DataProvider.DoesRecordExist("ALOM_RELATIONSHIPTYPES", ref isRelationshipValid);
                if (omErr != null)
                {
                    return false;
                }
                return isRelationshipValid;
            }
            catch (System.Exception ex)
            {
                omErrors = new StringBuilder();
                omErrors.AppendFormat("{0}{1}{2}{3}", "MethodName: public bool IsRelationshipValid(ulong ContainerTypeID, ulong ContainsTypeID, ulong RelationshipTypeID) ContainerTypeID: ", ContainerTypeID, " ContainsTypeID: ", ContainsTypeID, " RelationshipName:", RelationshipName);
                omErr = new OMError(OMErrorCodes.ASSOCIATIONREADFAILED, "Association Read Failed", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omErr);
                return false;

            }

        }
        /// <summary>
        /// ReadByRelationShipName() function fetches data based on RelationShipName.
        /// </summary>
        /// <param name="RelationShipName">RelationShipName holds the name of the Relationship .</param>
        /// <param name="OutputXML">OutputXML holds the result of the operation.</param>
        /// <returns>OMError</returns>
        public OMError ReadByRelationShipNameEx(string RelationShipName, ref string OutputXML)
        {
            // A lean form of ReadByRelationShipName for callers that already hold a manager. It
            // opens, wraps and formats nothing, and returns the provider's row as it is, without
            // CONTAINERTYPENAME or CONTAINSTYPENAME. OMDataManager must be set. Otherwise the
            // trace check throws, and the catch returns a not-found error of type ERROR.
            OMError omErr = null;
            OMError omError = null;
            string outputXML = null;
            StringBuilder omErrors = null;
            try
            {
                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}", "Entered the ReadByRelationShipNameEx API of RelationshipType class in OM. Input Parameter RelationShipName: ", RelationShipName);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                omErr = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.STRING, OMOperator.EQUALS, RelationShipName, OMConjunction.AND);
                if (omErr != null)
                    return omErr;

                omErr = OMDataManager.DataProvider.ReadRecord(IMConstants.RELATIONSHIP_TYPE, "ALOM_RELATIONSHIPTYPES", null, ref outputXML);

                // A provider error and an empty row are folded into one not-found error. Its
                // ErrorType and exception come from the provider error when there is one, and are
                // NONE and null otherwise.
                if ((omErr != null) || string.IsNullOrEmpty(outputXML))
                {
                    omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Relationship Name { " + RelationShipName + " } Not Found", OMErrorObjectType.ASSOCIATION, "Association", omErr != null ? omErr.ErrorType : OMErrorType.NONE, omErr != null ? omErr.ExceptionObject : null);
                    return omError;
                }
                // OutputXML is assigned only on success. On any error it keeps the value the
                // caller passed in.
                OutputXML = outputXML;

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the ReadByRelationShipNameEx API of RelationshipType class in OM.");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}", "MethodName: public OMError ReadByRelationShipNameEx(String RelationShipName, ref String OutputXML) RelationShipName: ", RelationShipName);
                omError = new OMError(OMErrorCodes.ASSOCIATIONNOTFOUND, "Relationship Name { " + RelationShipName + " } Not Found", OMErrorObjectType.ASSOCIATION, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
        }

        /// <summary>
        /// UpdateRelationshipType() function updates the Type.
        /// </summary>
        /// <param name="InputXML">InputXML to specify the details of the Type.</param>
        /// <returns>OMError</returns>
        public OMError UpdateRelationshipType(string InputXML)
        {

            // Rewrites the ALOM_RELATIONSHIPTYPES row whose RELATIONSHIPTYPEID is given in
            // InputXML, passing the whole RELATIONSHIPTYPE document to UpdateRecord. Commit and
            // close happen only when this call opened the manager. Every failure here carries the
            // RELATIONSHIPNAMENOTPROVIDED code and the UPDATERELATIONSHIPTYPE object type, and
            // failures differ only in message, ErrorType and detail text.
            OMError omError = null;
            OMError omErr = null;
            XmlDocument xmlDocument = null;
            XmlNode xmlNode = null;
            string relationshipID = null;
            StringBuilder omErrors = null;
            bool isTransaction = false;
            try
            {
                // isTransaction marks ownership of the manager: commit after the update and close
                // in finally happen only then.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(TenantName);
                    isTransaction = true;
                }
                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors = new StringBuilder();
                    omErrors.AppendFormat("{0}{1}", "Entered the UpdateRelationshipType API of RelationshipType class in OM. Input Parameter InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(InputXML);

                //Update new Details into the Type table
                xmlNode = xmlDocument.SelectSingleNode("RELATIONSHIPTYPE");
                // A missing RELATIONSHIPTYPE root or RELATIONSHIPTYPEID element throws here and is
                // reported through the catch. An empty id returns the NONE-type error below
                // without touching the table.
                relationshipID = xmlNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText;
                if (relationshipID == "" || relationshipID == null)
                {
                    omError = new OMError(OMErrorCodes.RELATIONSHIPNAMENOTPROVIDED, "RelationshipID Not Provided", OMErrorObjectType.UPDATERELATIONSHIPTYPE, "UpdateRelationshipType", OMErrorType.NONE, null, null);
                    return omError;
                }

                // The id text goes into the clause as given, and the update filter is the id
                // alone.
                omError = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.ULONG, OMOperator.EQUALS, relationshipID, OMConjunction.AND);
                if (omError != null)
                    return omError;

                // A failed update is rewrapped with the provider's ErrorType, exception and error
                // XML, and nothing is committed.
                omErr = this.OMDataManager.DataProvider.UpdateRecord("ALOM_RELATIONSHIPTYPES", xmlDocument.InnerXml);
                if (omErr != null)
                {
                    omError = new OMError(OMErrorCodes.RELATIONSHIPNAMENOTPROVIDED, "Association Creation Failed", OMErrorObjectType.UPDATERELATIONSHIPTYPE, "Association", omErr.ErrorType, omErr.ExceptionObject, omErr.ErrorXML);
                    return omError;
                }

                // With a caller's manager, the update stays uncommitted until the caller commits.
                if (isTransaction)
                    this.OMDataManager.DataProvider.Commit();

                if (this.OMDataManager.TraceEnabled)
                {
                    omErrors.Remove(0, omErrors.Length);
                    omErrors.AppendFormat("{0}", "Leaving the UpdateRelationshipType API of RelationshipType class in OM");
                    ExceptionTracing.TraceLog(omErrors.ToString(), IMConstants.RELATIONSHIP_TYPE, TenantName, DateTime.Now);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                if (omErrors != null)
                    omErrors.Remove(0, omErrors.Length);
                else
                    omErrors = new StringBuilder();

                omErrors.AppendFormat("{0}{1}", "MethodName: public OMError UpdateRelationshipType(String InputXML) InputXML: ", InputXML);
                omError = new OMError(OMErrorCodes.RELATIONSHIPNAMENOTPROVIDED, "Association Creation Failed", OMErrorObjectType.UPDATERELATIONSHIPTYPE, "Association", OMErrorType.ERROR, ex, omErrors.ToString());
                ExceptionTracing.LogError(this.TenantName, omError);
                return omError;
            }
            finally
            {
                if (isTransaction)
                    this.OMDataManager.DataProvider.Close();
            }
        }


        #endregion

    }
}
