/*
 * Imports spreadsheet rows loaded into a DataSet as entity instances. ProcessDataSet turns the
 * DataSet into XML and walks the rows of the primary entity. For each accepted row it gathers
 * matching facet rows and related-entity IDs from the other tables and places them under that
 * row's node. ValidateFieldData checks a row's cells against the schema XML: it trims values,
 * converts dates and drops bad optional cells. It marks rows to skip with an ImportRecord="False"
 * attribute, which ProcessDataSet reads. It relies on IsValidNamedHierarchyValue, which caches
 * upper-cased hierarchy values per tenant and ID. Each accepted row is sent as one CREATEDATA
 * operation; with change tracking on, SetPrimaryKeyandTrackChangesForAllRelationshipNodes marks a
 * copy before a change record is appended. Problems are collected through LogError into the error
 * XML, which is passed by reference and also returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Data;
using System.Web;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Excel;
using Welbeza.Framework;

namespace Welbeza.Services.Engines
{
    public partial class ALDataImport : ALBaseEngine
    {
        #region Private Functions
        /// <summary>
        /// This function imports the rows of the primary entity in the data set, attaching their facets and related entities, and creates the entity instances
        /// </summary>
        /// <param name="DataSetObj">Data Set containing the entities data to be imported. Each Sheet name will be in the format of EntityName$</param>
        /// <param name="xpNav_AssociationXmlRoot">This XML provides the information about the Entities participating in the Entity Import. This information includes the data type, Length Of a Field etc. This also providers the association information between the entities.</param>
        /// <param name="EntityName">Entity Name of the primary entity for the entity import</param>
        /// <param name="DataSetTables">List of all the Entities present in the Dataset. This is formed by reading the sheet names of the data set.</param>
        /// <param name="xpNav_ImportSettings">This XML provides the information which is used to customize the entity import process.This XmL provides the information about primary entity sheet name, Fields to be ignored/Skipped for a specific entity, Auto Populated Fields and Relationships, Association between the entities and the related sheets names</param>
        /// <param name="str_ImportEntityError">Error XML for the entity import</param>
        /// <returns>Error XML for the entity import</returns>
        private string ProcessDataSet(DataSet DataSetObj,
                                      XPathNavigator xpNav_AssociationXmlRoot,
                                      string EntityName,
                                      StringCollection DataSetTables,
                                      XPathNavigator xpNav_ImportSettings,
                                      ref string str_ImportEntityError)
        {
            string str_TypeName = null;
            XPathNavigator xpNav_EntityNode = null;
            string TEPKField = null;
            string str_TEIDValue = null;
            string str_RowPKField = null;
            string str_DataSetXML = null;
            XmlDocument xDoc_TargetEntityXMLDoc = null;
            XmlNode xNode_TEInstanceNode = null, XN_RootNode = null;
            XmlNode xNode_FacetInstanceNode = null;
            XmlNode xNode_AutoPopulatedParent = null;
            XmlNodeList XMNL_TENodeList;
            XmlNodeList XMNL_RelNodeList;
            XmlNodeList XMNL_FacetsList;
            string xpath = null;
            XmlNode xNode_NewNode = null;
            XmlNode xNode_DeleteNode = null;
            string str_Output = null;
            OperationQueue ocOperationQueue = null;
            Operation ocOperationobj = null;
            OMInterface ocAPIObj = null;
            string strOutputXml = null;
            string[] arrDelimiters = { ";" };
            string str_ObjIDBucket = null;
            // Caches, per related table name, the column holding its related IDs, so the schema
            // lookup runs once per table rather than once per row; StringDictionary compares keys
            // without regard to case.
            StringDictionary strdic_Buckets = null;
            string[] strArr_ObjectIDs = null;
            string str_NewObjectID = null;
            XPathNodeIterator xItr_AutoPopulatedRelations = null;
            XPathNodeIterator xItr_AutoPopulatedFields = null;
            Dictionary<string, string> dicErrorAttributes = null;
            string str_DataType = null;
            string str_Value = null;
            // Counts rows of the primary table only; every path through the loop advances it
            // exactly once, so the first data row is reported as 4, the next as 5, and so on.
            Int32 iDocElements = 4; //For Excel Import as the First 3 rows are reserved for Other Information
            XmlDocument xdoc_InputXML = null;
            XPathNodeIterator xpnavNodeIter_TrackChangesRels = null;
            string str_OutputXML = null;
            XPathNavigator xpnav_TrackChangesSolutionName = null;
            ulong ulng_UniqueID = 0;
            try
            {
                AppendToClientLog("Process DataSet Function - Start");
                // GetXml writes the DataSet as one root element with one child element per table
                // row, named after its table, and each column as a child element of that row; all
                // XPath below works on that shape.
                str_DataSetXML = DataSetObj.GetXml();
                xDoc_TargetEntityXMLDoc = new XmlDocument();

                strdic_Buckets = new StringDictionary();
                dicErrorAttributes = new Dictionary<string, string>();

                // Name of the primary entity's key field, read from the schema; if the schema has
                // no such field the lookup yields null, the Value call throws, and the catch block
                // ends the whole import.
                TEPKField = xpNav_AssociationXmlRoot.SelectSingleNode("SCHEMAXML/ENTITYINFO/TYPE" + "[TYPENAME='" + EntityName + "']" + "/FIELDCOLLECTION/FIELD[ISPRIMARYKEY='TRUE']/FIELDNAME").Value;
                xDoc_TargetEntityXMLDoc.LoadXml(str_DataSetXML);
                XN_RootNode = xDoc_TargetEntityXMLDoc.DocumentElement;
                // Only rows of the primary entity's table drive the loop; rows of the other tables
                // are reached through the key lookups below.
                XMNL_TENodeList = XN_RootNode.SelectNodes(EntityName);

                // Both settings are attributes of the settings node; the flag is compared to
                // "true" without regard to case, so "TRUE" also turns on import without IDs.
                string boolIsImportWithoutIDs = xpNav_ImportSettings.GetAttribute("IsImportWithoutIDs", "");
                string str_DummyPKFieldName = xpNav_ImportSettings.GetAttribute("DummyPKFieldName", "");

                foreach (XmlNode xNode_TENode in XMNL_TENodeList)
                {
                    // A row is processed when it has a non-empty primary key, or when import
                    // without IDs is on and its dummy key cell is non-empty; otherwise it falls to
                    // the mandatory-field error at the end of the loop.
                    if (xNode_TENode.SelectSingleNode(TEPKField) != null && !string.IsNullOrEmpty(xNode_TENode.SelectSingleNode(TEPKField).InnerText) || (string.Compare(boolIsImportWithoutIDs, "true", true) == 0 && xNode_TENode.SelectSingleNode(str_DummyPKFieldName) != null && !string.IsNullOrEmpty(xNode_TENode.SelectSingleNode(str_DummyPKFieldName).InnerText)))
                    {
                        // When import without IDs is on and both keys are filled, the dummy key
                        // wins; str_RowPKField then names the column that facet and related sheets
                        // must use to point at this row.
                        if (string.Compare(boolIsImportWithoutIDs, "true", true) == 0 && xNode_TENode.SelectSingleNode(str_DummyPKFieldName) != null && !string.IsNullOrEmpty(xNode_TENode.SelectSingleNode(str_DummyPKFieldName).InnerText))
                        {
                            str_TEIDValue = xNode_TENode.SelectSingleNode(str_DummyPKFieldName).InnerText;
                            str_RowPKField = str_DummyPKFieldName;
                        }
                        else if (xNode_TENode.SelectSingleNode(TEPKField) != null && !string.IsNullOrEmpty(xNode_TENode.SelectSingleNode(TEPKField).InnerText))
                        {
                            str_TEIDValue = xNode_TENode.SelectSingleNode(TEPKField).InnerText;
                            str_RowPKField = TEPKField;
                        }
                        // The row's own node becomes the instance XML, so facets and relations
                        // below are appended inside the DataSet document itself.
                        xNode_TEInstanceNode = xNode_TENode;
                        // Validation may trim, convert or remove cells of the row and sets
                        // ImportRecord="False" when the row must be skipped; it runs before any
                        // child rows are attached, so only the row's own cells are checked.
                        ValidateFieldData("TARGETENTITY", EntityName, ref xNode_TEInstanceNode, xpNav_AssociationXmlRoot, xpNav_ImportSettings, ref str_ImportEntityError, iDocElements, EntityName, str_RowPKField);
                        // A rejected row advances the row counter before skipping, keeping the
                        // numbers of later rows right.
                        if (((XmlElement)xNode_TEInstanceNode).GetAttribute("ImportRecord", "") == "False")
                        {
                            iDocElements++;
                            continue;
                        }

                        AppendToClientLog("Process DataSet Function: Read Each Sheet data, Validate Data and associate it with Entity - Start for Entity at Row" + iDocElements.ToString() + " for " + str_RowPKField + " : " + str_TEIDValue);
                        // Every other table is a possible child of this row; a table with no TYPE
                        // entry whose RelationshipName equals its name is ignored.
                        foreach (string str_EntityName in DataSetTables)
                        {
                            if (string.Compare(str_EntityName, EntityName, true) != 0)
                            {
                                xpNav_EntityNode = xpNav_AssociationXmlRoot.SelectSingleNode("SCHEMAXML/TYPEINFOCOLLECTION/TYPE[@RelationshipName='" + str_EntityName + "']");
                                if (xpNav_EntityNode != null)
                                {
                                    str_TypeName = xpNav_EntityNode.SelectSingleNode("TYPENAME").Value;
                                    // Selects this table's rows whose link column, named like the
                                    // primary row's key column, holds this row's ID; e.g. table
                                    // Addr, key column ID and value 7 give Addr[ID='7'].
                                    xpath = string.Format("{0}[{1}='{2}']", str_EntityName, str_RowPKField, str_TEIDValue);
                                    str_Output = xpNav_EntityNode.SelectSingleNode("OBJECTTYPE").Value;

                                    // OBJECTTYPE decides how matched rows are attached: FACET rows
                                    // are nested as child records, ENTITY rows supply IDs of
                                    // existing instances, and any other value attaches nothing.
                                    switch (str_Output.ToUpper())
                                    {
                                        case "FACET":
                                            XMNL_FacetsList = XN_RootNode.SelectNodes(xpath);
                                            // The matches are copied into a list first, because
                                            // each accepted facet node is moved out of its place
                                            // in the document inside this loop.
                                            foreach (XmlNode xNode_FacetNode in XMNL_FacetsList.Cast<XmlNode>().ToList())
                                            {
                                                // Check for Mandatory fields
                                                xNode_FacetInstanceNode = xNode_FacetNode;
                                                // Facet validation reports empty mandatory cells as
                                                // warnings and, when it rejects, drops only this
                                                // facet row, not the primary row.
                                                ValidateFieldData("FACET", str_EntityName, ref xNode_FacetInstanceNode, xpNav_AssociationXmlRoot, xpNav_ImportSettings, ref str_ImportEntityError, iDocElements, EntityName, str_RowPKField);

                                                if (((XmlElement)xNode_FacetInstanceNode).GetAttribute("ImportRecord", "") != "False")
                                                {
                                                    ((XmlElement)xNode_FacetNode).SetAttribute("TYPE", "RELATION");
                                                    // The link column is taken out so it does not travel
                                                    // into the nested record.
                                                    xNode_DeleteNode = xNode_FacetNode.SelectSingleNode(str_RowPKField);
                                                    if (xNode_DeleteNode != null)
                                                    {
                                                        xNode_FacetNode.RemoveChild(xNode_DeleteNode);
                                                    }
                                                    // Wraps the facet's cells in an element named after
                                                    // its TYPENAME, giving <Sheet
                                                    // TYPE="RELATION"><TypeName>cells</TypeName></Sheet>,
                                                    // then moves the facet node under the primary row;
                                                    // AppendChild of a node already in the document
                                                    // removes it from its old place.
                                                    xNode_NewNode = xDoc_TargetEntityXMLDoc.CreateElement(str_TypeName);
                                                    xNode_NewNode.InnerXml = xNode_FacetNode.InnerXml;
                                                    xNode_FacetNode.InnerXml = "";
                                                    xNode_FacetNode.AppendChild(xNode_NewNode);
                                                    xNode_TEInstanceNode.AppendChild(xNode_FacetNode);
                                                }
                                            }
                                            break;
                                        case "ENTITY":
                                            XMNL_RelNodeList = XN_RootNode.SelectNodes(xpath);
                                            foreach (XmlNode xNode_RelNode in XMNL_RelNodeList)
                                            {
                                                // The ID column name for a table is read from
                                                // PRIMARYKEY the first time the table is met and
                                                // reused for later rows.
                                                if (strdic_Buckets.ContainsKey(str_EntityName))
                                                    str_ObjIDBucket = strdic_Buckets[str_EntityName];
                                                else
                                                {
                                                    str_ObjIDBucket = xpNav_EntityNode.SelectSingleNode("PRIMARYKEY").Value;
                                                    strdic_Buckets.Add(str_EntityName, str_ObjIDBucket);
                                                }

                                                XmlNode xn_NewRelNode = xNode_RelNode.SelectSingleNode(str_ObjIDBucket);
                                                // Rows whose ID column is absent or empty add no
                                                // relation and log nothing.
                                                if (xn_NewRelNode != null && !string.IsNullOrEmpty(xn_NewRelNode.InnerText))
                                                {
                                                    str_NewObjectID = xNode_RelNode.SelectSingleNode(str_ObjIDBucket).InnerText;
                                                    // Several IDs may share one cell: "12;;abc;15"
                                                    // splits, with empty parts dropped, into 12, abc and
                                                    // 15; 12 and 15 become relations and abc is logged
                                                    // and skipped.
                                                    strArr_ObjectIDs = str_NewObjectID.Split(arrDelimiters, StringSplitOptions.RemoveEmptyEntries);

                                                    foreach (string strObjectID in strArr_ObjectIDs)
                                                    {
                                                        if (IsValidRelatedEntityID(strObjectID))
                                                        {
                                                            // Each valid ID becomes its own <Table
                                                            // TYPE="RELATION">id</Table> child of the primary
                                                            // row; the related row itself stays where it was.
                                                            xNode_NewNode = xDoc_TargetEntityXMLDoc.CreateElement(str_EntityName);
                                                            ((XmlElement)xNode_NewNode).SetAttribute("TYPE", "RELATION");
                                                            xNode_NewNode.InnerText = strObjectID;
                                                            xNode_TEInstanceNode.AppendChild(xNode_NewNode);
                                                        }
                                                        else
                                                        {
                                                            // The dictionary is shared by every error report and
                                                            // Add throws on a duplicate key, so it is cleared
                                                            // before each new set of attributes.
                                                            dicErrorAttributes.Clear();
                                                            dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_INVALID_RELATED_ENTITYID_SPECIFIED_DATA_REMOVED");
                                                            dicErrorAttributes.Add("SHEETNAME", str_EntityName);
                                                            dicErrorAttributes.Add("ERRORCOLUMNNAME", str_ObjIDBucket);
                                                            dicErrorAttributes.Add("ROWIDENTIFIER", iDocElements.ToString());
                                                            dicErrorAttributes.Add("ERRORCOLUMNVALUE", strObjectID);
                                                            LogError("ERROR", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                        }

                        AppendToClientLog("Process DataSet Function: Read Each Sheet data, Validate Data and associate it with Entity - End ");

                        // With import without IDs on, the sheet key is replaced by a generated
                        // one: the row's key cell, dummy or real, is removed, and a cell named
                        // after the schema key is added with the new ID; str_TEIDValue keeps the
                        // sheet value for error messages.
                        if (string.Compare(boolIsImportWithoutIDs, "true", true) == 0)
                        {
                            ulng_UniqueID = 0;
                            ALCommon.GenerateUniqueID(ref ulng_UniqueID);
                            xNode_DeleteNode = xNode_TEInstanceNode.SelectSingleNode(str_RowPKField);
                            if (xNode_DeleteNode != null)
                            {
                                xNode_TEInstanceNode.RemoveChild(xNode_DeleteNode);
                            }
                            xNode_NewNode = xDoc_TargetEntityXMLDoc.CreateElement(TEPKField);
                            xNode_NewNode.InnerText = ulng_UniqueID.ToString();
                            xNode_TEInstanceNode.AppendChild(xNode_NewNode);
                        }

                        // Each configured relation is added to every imported row, with the
                        // current user's ID as the related instance.
                        xItr_AutoPopulatedRelations = xpNav_ImportSettings.Select("AUTOPOPULATEDRELATIONS/RELATIONSHIP");
                        foreach (XPathNavigator xpNav_AutoRelation in xItr_AutoPopulatedRelations)
                        {
                            xNode_NewNode = xDoc_TargetEntityXMLDoc.CreateElement(xpNav_AutoRelation.GetAttribute("Name", ""));
                            ((XmlElement)xNode_NewNode).SetAttribute("TYPE", "RELATION");
                            xNode_NewNode.InnerText = UserID.ToString();
                            xNode_TEInstanceNode.AppendChild(xNode_NewNode);
                        }

                        xItr_AutoPopulatedFields = xpNav_ImportSettings.Select("AUTOPOPULATEDFIELDS/FIELD");
                        foreach (XPathNavigator xpNav_AutoField in xItr_AutoPopulatedFields)
                        {
                            str_Value = "";
                            // The parent is the primary row when TableName equals EntityName
                            // (compared with case), otherwise the row's first child named by
                            // RelationShipName, such as a nested facet; with no such child the
                            // AppendChild below throws and the catch block ends the import.
                            if (xpNav_AutoField.GetAttribute("TableName", "") == EntityName)
                                xNode_AutoPopulatedParent = xNode_TEInstanceNode;
                            else
                                xNode_AutoPopulatedParent = xNode_TEInstanceNode.SelectSingleNode(xpNav_AutoField.GetAttribute("RelationShipName", ""));

                            str_DataType = xpNav_AutoField.GetAttribute("DataType", "");
                            // DATETIME fields get the current date from GetCurrentDate;
                            // OBJECTIDSERIES and any other type get an empty element.
                            switch (str_DataType)
                            {
                                case "DATETIME":
                                    str_Value = GetCurrentDate();
                                    break;
                                case "OBJECTIDSERIES":
                                    str_Value = "";
                                    break;
                            }

                            xNode_NewNode = xDoc_TargetEntityXMLDoc.CreateElement(xpNav_AutoField.GetAttribute("Name", ""));
                            // InnerXml parses the value as markup rather than storing it as
                            // escaped text.
                            xNode_NewNode.InnerXml = str_Value;
                            xNode_AutoPopulatedParent.AppendChild(xNode_NewNode);
                        }

                        AppendToClientLog("Process DataSet Function: Execute OM Call InputXml - ");
                        AppendToClientLog(xNode_TEInstanceNode.OuterXml);

                        // Each row gets its own queue with one ENTITY/CREATEDATA operation whose
                        // input is the row node's XML, so a failure only affects that row.
                        ocOperationQueue = new OperationQueue(false);
                        ocOperationobj = new Operation("ENTITY", "CREATEDATA");
                        ocOperationobj.AddParameter("INPUTXML", xNode_TEInstanceNode.OuterXml);
                        ocOperationQueue.AddOperation(ocOperationobj);

                        // strOutputXml holds the queue XML and is passed by reference; whatever
                        // Execute leaves in it is later handed to the track-changes step as the
                        // source of missing key values.
                        strOutputXml = ocOperationQueue.Xml;
                        ocAPIObj = new OMInterface(UserID, Language, TenantName);
                        str_OutputXML = ocAPIObj.Execute(ref strOutputXml);

                        // A non-empty return from Execute is treated as failure: the row is logged
                        // with the inner error XML and skipped, and no change tracking runs for
                        // it.
                        if (!string.IsNullOrEmpty(str_OutputXML))
                        {
                            dicErrorAttributes.Clear();
                            dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMOM_CREATEENTITYINSTANCE_ENETITYCREATIONFAILED");
                            dicErrorAttributes.Add("SHEETNAME", EntityName);

                            dicErrorAttributes.Add("ENTITYNAME", EntityName);
                            dicErrorAttributes.Add("ENTITYID", str_TEIDValue);
                            dicErrorAttributes.Add("PRIMARYKEY", TEPKField);
                            dicErrorAttributes.Add("ROWIDENTIFIER", iDocElements.ToString());
                            dicErrorAttributes.Add("FAILEDMESSAGEDETAILS", "Error while Creating Entity Instance for " + EntityName + " at Row: " + iDocElements.ToString());
                            dicErrorAttributes.Add("INNERERRORXML", str_OutputXML);
                            LogError("ERROR", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);

                            iDocElements++;
                            AppendToClientLog("Process DataSet Function: Execute OM Call ErrorXml - ");
                            AppendToClientLog(str_OutputXML);
                            continue;
                        }
                        else
                        {
                            AppendToClientLog("Process DataSet Function: Execute OM Call - end ");

                            AppendToClientLog("Process DataSet Function: Invoke Change management infrastructure - Start ");
                            xpNav_TrackChangesSolutionName = xpNav_ImportSettings.SelectSingleNode("TRACKCHANGES");
                            // Change tracking runs only when the TRACKCHANGES node's value is
                            // "YES", ignoring case.
                            if (xpNav_TrackChangesSolutionName != null && (string.Compare(xpNav_TrackChangesSolutionName.Value, "YES", true) == 0))
                            {
                                // The iterator is created here for each row, because the marking
                                // step uses it up with MoveNext.
                                xpnavNodeIter_TrackChangesRels = xpNav_AssociationXmlRoot.Select("SCHEMAXML/TYPEINFOCOLLECTION/TYPE");
                                xpnav_TrackChangesSolutionName = xpNav_ImportSettings.SelectSingleNode("SOLUTIONNAME_FOR_CHANGEMGMT");

                                // A separate document copy is marked, so the TrackChanges
                                // attributes and added keys do not touch the XML already sent to
                                // CREATEDATA.
                                xdoc_InputXML = new XmlDocument();
                                xdoc_InputXML.LoadXml(xNode_TEInstanceNode.OuterXml);
                                SetPrimaryKeyandTrackChangesForAllRelationshipNodes(xpnavNodeIter_TrackChangesRels, xdoc_InputXML, null, strOutputXml);
                                // Failures from appending the change are written to the client log
                                // only and never enter the import error XML.
                                str_OutputXML = BusinessEvent.AppendChangeByRelationship(SessionID.ToString(), UserID.ToString(), TenantName, Language, xpnav_TrackChangesSolutionName.Value, null, null, null, UserID.ToString(), DateTime.Now, xdoc_InputXML.InnerXml, null, "INNERXML", null, false, null);
                                if (!string.IsNullOrEmpty(str_OutputXML))
                                {
                                    AppendToClientLog("Process DataSet Function: Invoke Change management infrastructure ErrorXml - ");
                                    AppendToClientLog(str_OutputXML);
                                }
                            }
                            AppendToClientLog("Process DataSet Function: nvoke Change management infrastructure - End ");
                        }
                    }
                    else
                    {
                        // Reached when the row has neither a usable key nor, with import without
                        // IDs, a usable dummy key; the row is not imported.
                        dicErrorAttributes.Clear();
                        dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_ENTITYIMPORT_MANDATORY_FIELD_ERROR_DATA_NOTIMPORTED");
                        dicErrorAttributes.Add("SHEETNAME", EntityName);
                        dicErrorAttributes.Add("ERRORCOLUMNNAME", TEPKField);
                        dicErrorAttributes.Add("ROWIDENTIFIER", iDocElements.ToString());
                        dicErrorAttributes.Add("FAILEDMESSAGEDETAILS", "Value not specified for mandatory field " + TEPKField + " at Row: " + iDocElements.ToString() + " in Sheet: " + EntityName);
                        LogError("ERROR", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                    }

                    // The one advance for rows that were imported or rejected here; the skip and
                    // failure paths advance before their own continue.
                    iDocElements++;
                } // for each Node List in Dataset
            }
            catch (Exception excep)
            {
                // Any exception stops all remaining rows; its message and stack trace are logged
                // as an EXCEPTION entry.
                dicErrorAttributes.Clear();
                dicErrorAttributes.Add("FAILEDMESSAGE", excep.Message);
                dicErrorAttributes.Add("FAILEDMESSAGEDETAILS", excep.StackTrace);
                dicErrorAttributes.Add("ENTITYNAME", EntityName);
                dicErrorAttributes.Add("KEY", "ERR_EXCEPTION_ENGINECOMMON_IMPORT_ENTITY_PROCESSDATA");
                LogError("EXCEPTION", null, "", null, null, dicErrorAttributes, ref str_ImportEntityError);
            }
            finally
            {
                // The error XML is both updated through the ref parameter and returned, also after
                // an exception.
                strOutputXml = str_ImportEntityError;
                xDoc_TargetEntityXMLDoc = null;
                AppendToClientLog("Process DataSet Function - End");
            }
            return strOutputXml;
        }
        /// <summary>
        /// This function builds the XML used to update the status of an Import Job, including the error XML and the processed date
        /// </summary>
        /// <param name="str_ImportJobID">Identifier of the Import Job. This is required to Indentify and Update the appropriate Import Job being executed, while updating the Status of the Import Job</param>
        /// <param name="str_Status">Status of the Import Job to update</param>
        /// <param name="str_ImportJobError">Error raised by OM while executing previous OM Call</param>
        /// <returns>Err_UpdateXML</returns>
        private string GetUpdateXMLForImportJob(string str_ImportJobID, string str_Status, string str_ImportJobError)
        {
            string Err_UpdateXML = null;
            XmlDocument xmldoc = null;
            XmlElement TempNode = null;

            // TempNode is filled by AppendCurrentDateNode and written as the PROCESSEDON element
            // just before the closing tag.
            xmldoc = new XmlDocument();
            TempNode = xmldoc.CreateElement("PROCESSEDON");
            AppendCurrentDateNode(ref xmldoc, ref TempNode);

            // Values are inserted without escaping, so the job ID, status and error text must
            // already be valid XML content; the error XML is embedded as markup.
            Err_UpdateXML = string.Format(@"<IMPORTJOB>
                                                <IMPORTJOBID>{0}</IMPORTJOBID>
                                                <STATUS>{1}</STATUS>", str_ImportJobID, str_Status);
            // Resulting shape: IMPORTJOBID and STATUS, then ERRORXML only when there is error
            // text, then PROCESSEDON, then the closing IMPORTJOB tag.
            if (!string.IsNullOrEmpty(str_ImportJobError))
            {
                Err_UpdateXML = string.Format(@"{0}
                                                <ERRORXML>{1}</ERRORXML>
                                                {2}
                                            </IMPORTJOB>", Err_UpdateXML, str_ImportJobError, TempNode.OuterXml);
            }
            else
            {
                Err_UpdateXML = string.Format("{0}{1}</IMPORTJOB>", Err_UpdateXML, TempNode.OuterXml);
            }
            return Err_UpdateXML;
        }
        /// <summary>
        /// This function implements the validations for a field by comparing it against the schemaInfo xml
        /// </summary>
        /// <param name="ObjectType">Type of the Object to validate</param>
        /// <param name="SheetName">Sheet Name through which data for the field is being validated</param>
        /// <param name="DataNode">Data Node to validate</param>
        /// <param name="xpNav_SchemaXmlRoot">Schema Information.</param>
        /// <param name="xpNav_ImportSettings">Specific Configuration setting for the ImportProcess </param>
        /// <param name="str_ImportEntityError">Error XML wrt the Entity Import</param>
        /// <param name="RowNumber">Row Number in the sheet for which the data is being imported</param>
        /// <param name="EntityName">Name of the primary entity</param>
        /// <param name="str_TEPrimaryKey">Primary Key for the Entity</param>
        private void ValidateFieldData(string ObjectType, string SheetName, ref XmlNode DataNode, XPathNavigator xpNav_SchemaXmlRoot, XPathNavigator xpNav_ImportSettings, ref string str_ImportEntityError, int RowNumber, string EntityName, string str_TEPrimaryKey)
        {
            XmlNodeList _XNodeList;
            XPathNavigator xpNav_Schema;
            XPathNavigator xpNav_FieldInfo;
            string str_FieldValue = null;
            string str_FieldMandatory = null;
            string str_FieldType = null;
            string str_IsNamedHierarchy = null;
            string str_IsPrimaryKey = null;
            string str_NHID = null;
            Dictionary<string, string> dicErrorAttributes = null;
            bool blnIsRecordValidated = false;
            Boolean boolIsValid = true;
            string str_NHType = null;
            DateTime resultDT;
            List<XmlNode> lstRemovableNodes = null;
            string str_DisplayName = null;
            XPathNodeIterator xItr_Mandatory = null;
            XmlNode xNode_Mandatory = null;

            dicErrorAttributes = new Dictionary<string, string>();
            lstRemovableNodes = new List<XmlNode>();

            // The target entity's schema is found by TYPENAME, a facet's by RelationshipName, i.e.
            // the sheet name; with no match no check runs and the node is left as it was.
            if (string.Compare(ObjectType, "TARGETENTITY", true) == 0)
                xpNav_Schema = xpNav_SchemaXmlRoot.SelectSingleNode("SCHEMAXML/ENTITYINFO/TYPE" + "[TYPENAME='" + SheetName + "']");
            else
                xpNav_Schema = xpNav_SchemaXmlRoot.SelectSingleNode("SCHEMAXML/TYPEINFOCOLLECTION/TYPE" + "[@RelationshipName='" + SheetName + "']");

            if (xpNav_Schema != null)
            {
                // Only direct child elements, that is the row's cells, are checked.
                _XNodeList = DataNode.SelectNodes("*");
                foreach (XmlNode _XNode in _XNodeList)
                {
                    // Cells are matched to schema fields by element name; cells with no matching
                    // field go to the else branch below.
                    xpNav_FieldInfo = xpNav_Schema.SelectSingleNode("FIELDCOLLECTION/FIELD" + "[FIELDNAME='" + _XNode.LocalName + "']");
                    if (xpNav_FieldInfo != null)
                    {
                        blnIsRecordValidated = false;
                        str_FieldValue = _XNode.InnerText;

                        if (!string.IsNullOrEmpty(str_FieldValue))
                        {
                            // Trim the value before importing it into the Dataset
                            str_FieldValue = str_FieldValue.Trim();
                            // Written back so the node itself carries the trimmed value into the
                            // instance XML.
                            _XNode.InnerText = str_FieldValue;
                        }

                        // These lookups need every FIELD to have these child elements; a missing
                        // one throws and ends the import in the caller's catch block.
                        str_DisplayName = xpNav_FieldInfo.SelectSingleNode("DISPLAYNAME").Value;
                        str_IsPrimaryKey = xpNav_FieldInfo.SelectSingleNode("ISPRIMARYKEY").Value;

                        str_FieldMandatory = xpNav_FieldInfo.SelectSingleNode("ISMANDATORY").Value;
                        str_FieldType = xpNav_FieldInfo.SelectSingleNode("FIELDTYPE").Value; ;
                        string str_FieldUIType = xpNav_FieldInfo.SelectSingleNode("FIELDUITYPE").Value; ;
                        str_IsNamedHierarchy = xpNav_FieldInfo.SelectSingleNode("ISNAMEDHIERARCHY").Value; ;
                        // Hierarchy ID and value type are read only for hierarchy fields and used
                        // only under the same condition below.
                        if (string.Compare(str_IsNamedHierarchy, "TRUE", true) == 0)
                        {
                            str_NHID = xpNav_FieldInfo.SelectSingleNode("NAMEDHIERARCHYID").Value;
                            str_NHType = xpNav_FieldInfo.SelectSingleNode("NHVALUETYPE").Value;
                        }

                        // Check for mandatory fields
                        if (string.Compare(str_FieldMandatory, "TRUE", true) == 0 || (string.Compare(str_IsPrimaryKey, "TRUE", true) == 0 && string.Compare(ObjectType, "TARGETENTITY", true) == 0))
                        {
                            // The key counts as mandatory only on the target entity; an empty
                            // required cell rejects the whole record at once, as ERROR for the
                            // target entity and WARNING for facets, and skips all further checks.
                            if (string.IsNullOrEmpty(str_FieldValue))
                            {
                                dicErrorAttributes.Clear();
                                dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_ENTITYIMPORT_MANDATORY_FIELD_ERROR_DATA_NOTIMPORTED");
                                dicErrorAttributes.Add("SHEETNAME", SheetName);

                                if (!string.IsNullOrEmpty(str_DisplayName))
                                    dicErrorAttributes.Add("ERRORCOLUMNNAME", str_DisplayName);
                                else
                                    dicErrorAttributes.Add("ERRORCOLUMNNAME", _XNode.LocalName);

                                dicErrorAttributes.Add("ROWIDENTIFIER", RowNumber.ToString());
                                dicErrorAttributes.Add("FAILEDMESSAGEDETAILS", "Value not specified for mandatory field " + _XNode.LocalName + " at Row: " + RowNumber.ToString() + " in Sheet: " + SheetName);
                                if (string.Compare(ObjectType, "TARGETENTITY", true) == 0)
                                {
                                    LogError("ERROR", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                                }
                                else
                                {
                                    LogError("WARNING", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                                }
                                ((XmlElement)DataNode).SetAttribute("ImportRecord", "False");
                                return;
                            }
                        }

                        // ValidateField checks the value against the schema FIELDTYPE; on failure
                        // a mandatory field rejects the record, while an optional one is blanked
                        // and queued for removal.
                        boolIsValid = ValidateField(str_FieldType, str_FieldValue, "", "", blnIsRecordValidated);

                        if (!boolIsValid)
                        {
                            dicErrorAttributes.Clear();
                            dicErrorAttributes.Add("SHEETNAME", SheetName);
                            dicErrorAttributes.Add("ERRORCOLUMNVALUE", str_FieldValue);
                            dicErrorAttributes.Add("EXPECTEDDATATYPE", str_FieldType);
                            dicErrorAttributes.Add("ROWIDENTIFIER", RowNumber.ToString());
                            if (!string.IsNullOrEmpty(str_DisplayName))
                                dicErrorAttributes.Add("ERRORCOLUMNNAME", str_DisplayName);
                            else
                                dicErrorAttributes.Add("ERRORCOLUMNNAME", _XNode.LocalName);

                            dicErrorAttributes.Add("FAILEDMESSAGEDETAILS", "Invalid data specified for " + _XNode.LocalName + " at Row: " + RowNumber.ToString() + " in Sheet: " + SheetName);

                            if (string.Compare(str_FieldMandatory, "TRUE", true) == 0)
                            {
                                dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_INVALID_DATATYPE_DATA_NOTIMPORTED");
                                LogError("ERROR", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                                ((XmlElement)DataNode).SetAttribute("ImportRecord", "False");
                                return;
                            }
                            else
                            {
                                dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_INVALID_DATATYPE_DATA_REMOVED");
                                LogError("WARNING", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                                _XNode.InnerText = "";
                                lstRemovableNodes.Add(_XNode);
                            }
                        }

                        // DATETIME cells are rewritten in the form ALCommon.DateTimeToXml
                        // produces; if parsing fails, TryParse leaves resultDT at
                        // DateTime.MinValue and that value is written.
                        if (string.Compare(str_FieldType, "DATETIME", true) == 0)
                        {
                            DateTime.TryParse(str_FieldValue, out resultDT);
                            _XNode.InnerXml = ALCommon.DateTimeToXml(resultDT);
                        }

                        // Hierarchy values are checked against the named hierarchy, with failures
                        // handled the same way as the data-type check above.
                        if (string.Compare(str_IsNamedHierarchy, "TRUE", true) == 0)
                        {
                            boolIsValid = IsValidNamedHierarchyValue(str_NHID, str_FieldValue, str_NHType);
                            if (!boolIsValid)
                            {
                                dicErrorAttributes.Clear();
                                dicErrorAttributes.Add("SHEETNAME", SheetName);
                                if (!string.IsNullOrEmpty(str_DisplayName))
                                    dicErrorAttributes.Add("ERRORCOLUMNNAME", str_DisplayName);
                                else
                                    dicErrorAttributes.Add("ERRORCOLUMNNAME", _XNode.LocalName);

                                dicErrorAttributes.Add("ROWIDENTIFIER", RowNumber.ToString());
                                dicErrorAttributes.Add("ERRORCOLUMNVALUE", str_FieldValue);

                                if (string.Compare(str_FieldMandatory, "TRUE", true) == 0)
                                {
                                    dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_INVALID_NHVALUE_DATA_NOTIMPORTED");
                                    LogError("ERROR", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                                    ((XmlElement)DataNode).SetAttribute("ImportRecord", "False");
                                    return;
                                }
                                else
                                {
                                    dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_INVALID_NHVALUE_DATA_REMOVED");
                                    LogError("WARNING", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                                    _XNode.InnerText = "";
                                    lstRemovableNodes.Add(_XNode);
                                }
                            }
                        }
                    }
                    else
                    {
                        // To skip the validation for fields which are specified for Auto Population in relational fields
                        // As these are relational fields they will not be found in the schema information and hence a error object gets populated
                        // To Avoid this check wheter the fields specified are auto populated fields as in the import settings. Then skip the validation wt these fields
                        if (string.Compare(ObjectType, "TARGETENTITY", true) == 0 || string.Compare(_XNode.LocalName, str_TEPrimaryKey, true) != 0)
                        {
                            // If IsImportWithoutIDs is true and ObjectType is the Target Entity, skip the check for the primary key field, as it is
                            // specified with the DummyPKFieldName.
                            if (!((string.Compare(xpNav_ImportSettings.GetAttribute("IsImportWithoutIDs", ""), "true", true) == 0) && (string.Compare(ObjectType, "TARGETENTITY", true) == 0)))
                            {
                                // Cells with no schema field are logged and removed, except a
                                // facet's link column (named like the row key) and, on the target
                                // entity with import without IDs on, every unknown cell, the dummy
                                // key included.
                                dicErrorAttributes.Clear();
                                dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_INVALID_FIELD_SPECIFIED_DATA_REMOVED");
                                dicErrorAttributes.Add("SHEETNAME", SheetName);
                                dicErrorAttributes.Add("ERRORCOLUMNNAME", _XNode.LocalName);
                                dicErrorAttributes.Add("ROWIDENTIFIER", RowNumber.ToString());
                                dicErrorAttributes.Add("ERRORCOLUMNVALUE", _XNode.InnerText);
                                LogError("ERROR", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                                lstRemovableNodes.Add(_XNode);
                            }
                        }
                    }
                }

                // Check whether for the entity insted of relationships - there are any mandatory fields which are not specified in the data sheet
                xItr_Mandatory = xpNav_Schema.Select("FIELDCOLLECTION/FIELD[ISPRIMARYKEY='FALSE' and ISMANDATORY='TRUE']");
                foreach (XPathNavigator xpnav_MandatoryNode in xItr_Mandatory)
                {
                    str_DisplayName = xpnav_MandatoryNode.SelectSingleNode("DISPLAYNAME").Value;
                    xNode_Mandatory = DataNode.SelectSingleNode(xpnav_MandatoryNode.SelectSingleNode("FIELDNAME").Value);
                    if (xNode_Mandatory == null || (xNode_Mandatory != null && string.IsNullOrEmpty(xNode_Mandatory.InnerText)))
                    {
                        dicErrorAttributes.Clear();
                        dicErrorAttributes.Add("KEY", "ERR_ENGINECOMMON_ENTITYIMPORT_MANDATORY_FIELD_ERROR_DATA_NOTIMPORTED");
                        dicErrorAttributes.Add("SHEETNAME", SheetName);

                        if (!string.IsNullOrEmpty(str_DisplayName))
                            dicErrorAttributes.Add("ERRORCOLUMNNAME", str_DisplayName);
                        else
                            dicErrorAttributes.Add("ERRORCOLUMNNAME", xpnav_MandatoryNode.SelectSingleNode("FIELDNAME").Value);

                        dicErrorAttributes.Add("ROWIDENTIFIER", RowNumber.ToString());
                        dicErrorAttributes.Add("FAILEDMESSAGEDETAILS", "Value not specified for mandatory field " + xpnav_MandatoryNode.SelectSingleNode("FIELDNAME").Value + " at Row: " + RowNumber.ToString() + " in Sheet: " + SheetName);
                        if (string.Compare(ObjectType, "TARGETENTITY", true) == 0)
                        {
                            LogError("ERROR", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                        }
                        else
                        {
                            LogError("WARNING", "", "", null, null, dicErrorAttributes, ref str_ImportEntityError);
                        }
                        ((XmlElement)DataNode).SetAttribute("ImportRecord", "False");
                        return;
                    }
                }

                // Removal waits until every check has passed, so the node list walked above is not
                // changed during iteration; a rejected record returns earlier and keeps its cells.
                foreach (XmlNode _XNode in lstRemovableNodes)
                {
                    _XNode.ParentNode.RemoveChild(_XNode);
                }
            }
        }
        /// <summary>
        /// This function gets the NameHierarchyValueItems from OM and validates if the entity Import Value is present in the NamedHierarchy collection
        /// </summary>
        /// <param name="NHID">NameHierarchyID for which the values need to be validated</param>
        /// <param name="Value">Value to be validated</param>
        /// <param name="NHType">Type of the NamedHierarchy value: ByPath or by name</param>
        /// <returns>True if the value is present in the NamedHierarchy</returns>
        private bool IsValidNamedHierarchyValue(string NHID, string Value, string NHType)
        {
            NamedHierarchy objNamedHierarchy = null;
            XmlDocument xNHValuesCollection = null;
            XmlNodeList xnlNHValue = null;
            XPathNavigator xpnavNHValueCollection = null, xpnav_ValuesNode = null;
            string strNHValuesXML = null;
            bool boolIsValid = true;
            StringDictionary dicErrorAttributes = null;
            string strErrorID = null;
            string strOutputXml = null;

            objNamedHierarchy = new NamedHierarchy(UserID, Language, TenantName);
            dicErrorAttributes = new StringDictionary();

            // The cache key joins tenant and hierarchy ID, e.g. tenant T1 and ID 42 give "T1_42",
            // so tenants never share cached hierarchy values.
            string str_CacheKey = string.Format("{0}_{1}", TenantName, NHID);
            if (CacheManager.IsCached(str_CacheKey))
                xpnavNHValueCollection = (XPathNavigator)CacheManager.GetCacheItem(str_CacheKey);
            else
            {
                // On a cache miss the values are fetched; a non-empty return is an error ID, and
                // then the value counts as invalid and nothing is cached, so the next call fetches
                // again.
                strErrorID = objNamedHierarchy.GetNamedHierarchyValues(NHID, false, ref strNHValuesXML);

                if (string.IsNullOrEmpty(strErrorID))
                {
                    strNHValuesXML = @"<?xml version=""1.0"" encoding=""utf-8"" ?>" + strNHValuesXML;
                    xNHValuesCollection = new XmlDocument();
                    xNHValuesCollection.LoadXml(strNHValuesXML);
                    xnlNHValue = xNHValuesCollection.SelectNodes("ROOT/NAMEDHIERARCHYVALUECOLLECTION/NAMEDHIERARCHYVALUE/NAME");

                    // Names are upper-cased once before caching; lookups upper-case the input too,
                    // so matching ignores case.
                    foreach (XmlNode xnExcelValue in xnlNHValue)
                    {
                        xnExcelValue.InnerText = xnExcelValue.InnerText.ToUpper();
                    }

                    xpnavNHValueCollection = xNHValuesCollection.CreateNavigator();
                    // The key is also recorded in CachedNHKeys so ClearNHCache can later remove
                    // the entries added here.
                    CacheManager.AddCacheItem(str_CacheKey, xpnavNHValueCollection);
                    if (!CachedNHKeys.Contains(str_CacheKey))
                        CachedNHKeys.Add(str_CacheKey);
                }
                else
                {
                    strOutputXml = strErrorID;
                    return false;
                }
            }

            if (xpnavNHValueCollection != null)
            {
                // ByPath values are hierarchy paths: "a\b\" is upper-cased and split on
                // backslashes, with empty parts dropped, into A and B, which
                // CheckIfNamedHierarchyExists checks against the cached collection.
                if (string.Compare(NHType, "ByPath", true) == 0)
                {
                    Value = Value.ToUpper();
                    string[] strArr_CodeHierarchyValues = Value.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                    boolIsValid = CheckIfNamedHierarchyExists(xpnavNHValueCollection, strArr_CodeHierarchyValues, ref dicErrorAttributes);
                }
                else
                {
                    // Otherwise the upper-cased value must equal one cached NAME exactly;
                    // ALXmlUtil.GetXpathValueString builds the XPath literal for it.
                    xpnav_ValuesNode = xpnavNHValueCollection.SelectSingleNode("ROOT/NAMEDHIERARCHYVALUECOLLECTION/NAMEDHIERARCHYVALUE/NAME[text()=" + ALXmlUtil.GetXpathValueString(Value.ToUpper()) + "]");
                    if (xpnav_ValuesNode == null)
                        boolIsValid = false;
                }
            }

            return boolIsValid;
        }
        /// <summary>
        /// Check whether the related entity id while importing is valid.
        /// </summary>
        /// <param name="EntityID">EntityID to be validated for its Data Type</param>
        /// <returns>True if the EntityID is a valid integer</returns>
        private bool IsValidRelatedEntityID(string EntityID)
        {
            bool boolIsValid = true;
            // Related IDs must pass the INTEGER check of ValidateField.
            boolIsValid = ValidateField("INTEGER", EntityID, "", "", true);
            return boolIsValid;
        }
        /// <summary>
        /// Sets the TrackChanges attribute on the relationship nodes of the Input Xml and adds their missing PrimaryKey values while Track Changes for EntityImport is ON
        /// </summary>
        /// <param name="XPItr_RelatedObjectList">XPathNodeIterator containing the Related Objects</param>
        /// <param name="InputXMLDocument">Input Xml</param>
        /// <param name="DA_FacetRelXPath">Facet Relation Schema XPath</param>
        /// <param name="OMXML">OutputOM Xml generated while Import</param>
        /// <returns>Always null</returns>
        private string SetPrimaryKeyandTrackChangesForAllRelationshipNodes(XPathNodeIterator XPItr_RelatedObjectList, XmlDocument InputXMLDocument, string DA_FacetRelXPath, string OMXML)
        {
            XPathNavigator xpNav_PK = null;
            XmlNodeList XMNL_FacetList, XMNL_Keylist;
            XmlNode xNodePK;
            string strEntName = null, strXPath = null, strPKValue = null;

            // The iterator is forward-only, so one call walks it to the end and a used iterator
            // does nothing.
            while (XPItr_RelatedObjectList.MoveNext())
            {
                strEntName = XPItr_RelatedObjectList.Current.GetAttribute("RelationshipName", "");
                // PRIMARYKEY gives the name of the key element each nested facet record must
                // carry.
                xpNav_PK = XPItr_RelatedObjectList.Current.SelectSingleNode("PRIMARYKEY");
                strXPath = DA_FacetRelXPath + @"*/" + strEntName;
                XMNL_FacetList = InputXMLDocument.SelectNodes(strXPath);
                foreach (XmlNode xn in XMNL_FacetList)
                {
                    ((XmlElement)xn).SetAttribute("TrackChanges", "TRUE");
                    // Inside each relationship node, children named by the type's TYPENAME (the
                    // facet wrappers) get the key element if it is missing; relationship nodes
                    // holding only an ID have no such children and are only marked.
                    XMNL_Keylist = xn.SelectNodes(XPItr_RelatedObjectList.Current.SelectSingleNode("TYPENAME").Value);
                    foreach (XmlNode xnKey in XMNL_Keylist)
                    {
                        if (xnKey.SelectSingleNode(xpNav_PK.Value) == null)
                        {
                            strPKValue = xpNav_PK.Value;
                            xNodePK = InputXMLDocument.CreateElement(xpNav_PK.Value);
                            // The key value is the text ALCommon.GetInnerValue finds between the
                            // key's opening and closing tags in the OM XML.
                            xNodePK.InnerText = ALCommon.GetInnerValue(ref OMXML, "<" + strPKValue + ">", "</" + strPKValue + ">");
                            xnKey.AppendChild(xNodePK);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes from CacheManager each entry whose key is listed in CachedNHKeys; the list
        /// itself is kept, and any exception is ignored.
        /// </summary>
        private void ClearNHCache()
        {
            try
            {
                if (CachedNHKeys != null)
                {
                    foreach (string strNHKeys in CachedNHKeys)
                    {
                        CacheManager.RemoveCacheItem(strNHKeys);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion Private Functions
    }
}
