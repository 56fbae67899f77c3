/*
 * Creates, updates, deletes and looks up configuration records by wrapping each request as XML and
 * passing it to OMInterface. The write methods walk every CONFIGURATION under
 * CONFIGURATIONCOLLECTION in the caller's XML, queue one ENTITY operation per node, execute it,
 * and stop at the first failure. Create and Update first call ReadConfiguration to look for an
 * existing record with the same name and category. They then copy the data the OM returns,
 * extracted by ProcessReturnXML, back into the node and the caller's string. Reads build a SEARCH
 * document with filters and a sort order and send it to GetHierarchialData; every method returns
 * null on success or an error-collection XML string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using Welbeza.Framework;
using Welbeza.Diagnostic;

namespace Welbeza.Services.Engines
{
    /// <summary>
    /// Description : ALConfiguration inherites from ALBaseEngine . 
    /// Called By : ALConfigurationAsmx
    /// </summary>
    public class ALConfiguration : ALBaseEngine
    {
        /// <summary>
        /// The queue, operation, OM interface and operation XML are instance fields that the write
        /// methods rebuild on each loop pass. They hold only the values of the last processed node
        /// and are shared by every call on the same instance.
        /// </summary>
        private OperationQueue QMQueueObj;
        private Operation OperObj;
        private Welbeza.Framework.OMInterface OMIObj;        
        /// <summary>
        /// Error XML from the most recent OMInterface.Execute call, where null means success; the
        /// catch blocks hand its current value to AppendError as detail.
        /// </summary>
        private string errorXML;
        private string returnErrorXML;
        /// <summary>
        /// Serialized queue passed to Execute by reference; after a successful call it holds the
        /// XML the OM hands back, which ProcessReturnXML then reads.
        /// </summary>
        private string OperationXML;
        private ALEngineError aLEngineErrorObj;

        /// <summary>
        /// Constructor : Creates an instance of ALConfiguration
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Language"></param>
        /// <param name="TenantName"></param>
        public ALConfiguration(UInt64 UserID, string Language, string TenantName) :
            base(UserID, Language, TenantName)
        {
            // Created once per instance, so every method appends its errors to this same object
            // and returns that object's ErrorCollectionXML.
            aLEngineErrorObj = new ALEngineError();
        }

        /// <summary>
        /// This method parses the input node and calls the OM to CREATE the configuration object 
        /// </summary>
        /// <param name="ConfigurationCollectionXml">Input XML string for the configuration object </param>
        /// <returns>Error</returns> 
        public string CreateConfiguration(ref string ConfigurationCollectionXml)
        {
            XmlDocument XmlDocObj = null;
            string strConfigName = null;
            string strConfigNameCategory = null;
            string Value = null;

            try
            {

                // Parsing sits inside the try so malformed input comes back as error XML instead
                // of an exception, and the finally block still serializes this document to the
                // caller.
                XmlDocObj = new XmlDocument();
                XmlDocObj.LoadXml(ConfigurationCollectionXml);

                // Each CONFIGURATION child of the root CONFIGURATIONCOLLECTION is created in
                // document order; a collection with no such nodes makes no OM call and returns
                // null.
                foreach (XmlNode NodeConfig in XmlDocObj.SelectNodes("CONFIGURATIONCOLLECTION/CONFIGURATION"))
                {
                    // CONFIGNAME and CONFIGCATEGORY are required, because a missing element makes
                    // SelectSingleNode return null and the resulting exception ends the loop
                    // through the catch block.
                    strConfigName = NodeConfig.SelectSingleNode("CONFIGNAME").InnerXml;
                    strConfigNameCategory = NodeConfig.SelectSingleNode("CONFIGCATEGORY").InnerXml;

                    // With DoReturnXml false, Value receives the CONFIGVALUE of the first record
                    // matching this name and category, or stays null when none matches; a non-null
                    // Value is treated as a duplicate.
                    ReadConfiguration(ref strConfigName, ref strConfigNameCategory, false, out Value);

                    // A duplicate aborts the whole call, but nodes created earlier in the loop
                    // stay created and keep their returned content in the output XML.
                    if (Value != null)
                    {
                        aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONWITHTHISNAMEEXISTS", this.GetType().ToString(), "CreateSection",
                      null, NodeConfig.OuterXml);
                        returnErrorXML = aLEngineErrorObj.ErrorCollectionXML;
                        return returnErrorXML;
                    }

                    // A fresh queue and operation are built for each node, so each record goes to
                    // the OM as its own Execute call, with the whole CONFIGURATION element as the
                    // INPUTXML parameter.
                    QMQueueObj = new OperationQueue(true);
                    OperObj = new Operation("ENTITY", "CREATEDATA");


                    OperObj.AddParameter("INPUTXML", NodeConfig.OuterXml);

                    QMQueueObj.AddOperation(OperObj);
                    OperationXML = QMQueueObj.Xml;

                    OMIObj = new OMInterface(this.UserID, this.Language, this.TenantName);
                    // Execute returns null on success and rewrites OperationXML through the ref
                    // argument; that rewritten XML is what ProcessReturnXML parses below.
                    errorXML = OMIObj.Execute(ref OperationXML);

                    // Unlike the duplicate check, an OM failure is also logged under the tenant
                    // before the method returns.
                    if (errorXML != null)
                    {
                        aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "CreateConfiguration",
                      null, errorXML);
                        returnErrorXML = aLEngineErrorObj.ErrorCollectionXML;
                        ExceptionTracing.LogError(this.TenantName, returnErrorXML);
                        return returnErrorXML;
                    }
                    // Replaces the node's children with the INPUTXML parameter content returned by
                    // the OM, so the caller sees the CONFIGURATION content as the OM returned it
                    // rather than as it was sent.
                    NodeConfig.InnerXml = ProcessReturnXML(OperationXML);
                }

            }
            catch (Exception e)
            {
                aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "CreateConfiguration",
                      null, errorXML);
                // The exception detail built here is only logged; the string returned to the
                // caller is replaced by the error collection two lines later.
                returnErrorXML = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, returnErrorXML);
                returnErrorXML = aLEngineErrorObj.ErrorCollectionXML;
                return returnErrorXML;
            }
            finally
            {
                // Runs on every exit, including the early error returns, so the ref parameter
                // receives the document as it stands at that point, with updated nodes for each
                // record processed before the stop.
                ConfigurationCollectionXml = XmlDocObj.OuterXml;
            }

            // Null tells the caller that every node was created.
            return null;
        }
        /// <summary>
        /// This method parses the input node and calls the OM to UPDATE the configuration object 
        /// </summary>
        /// <param name="ConfigurationCollectionXml">Input XML string for the configuration object </param>
        /// <returns>Error</returns> 
        public string UpdateConfiguration(ref string ConfigurationCollectionXml)
        {
            XmlDocument XmlDocObj = null;
            string strConfigID = null;
            string strConfigName = null;
            string strConfigNameCategory = null;
            string Value = null;

            try
            {

                XmlDocObj = new XmlDocument();
                XmlDocObj.LoadXml(ConfigurationCollectionXml);

                foreach (XmlNode NodeConfig in XmlDocObj.SelectNodes("CONFIGURATIONCOLLECTION/CONFIGURATION"))
                {
                    // CONFIGURATIONID is required here as well, because it is compared against the
                    // lookup result to tell this record apart from others with the same name.
                    strConfigID = NodeConfig.SelectSingleNode("CONFIGURATIONID").InnerXml;
                    strConfigName = NodeConfig.SelectSingleNode("CONFIGNAME").InnerXml;
                    strConfigNameCategory = NodeConfig.SelectSingleNode("CONFIGCATEGORY").InnerXml;

                    // With DoReturnXml true, Value receives the full search result XML for records
                    // sharing this name and category, not a single value.
                    ReadConfiguration(ref strConfigName, ref strConfigNameCategory, true, out Value);

                    // A conflict is reported only when the result names some record but does not
                    // contain this node's ID text. For example, when updating ID 12, a result
                    // holding only record 12 contains "12" and the update proceeds. If the name
                    // belongs only to record 30, "12" is absent and the update is refused. The
                    // test is a plain substring search over the XML text.
                    if (Value != null && Value.Contains("CONFIGURATIONID") && !Value.Contains( strConfigID))
                    {
                        aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONWITHTHISNAMEEXISTS", this.GetType().ToString(), "CreateSection",
                      null, NodeConfig.OuterXml);
                        returnErrorXML = aLEngineErrorObj.ErrorCollectionXML;
                        return returnErrorXML;
                    }

                    QMQueueObj = new OperationQueue(true);
                    // UPDATEDATA takes the place of CREATEDATA; the rest of the sequence matches
                    // CreateConfiguration, including writing the returned content back into the
                    // node.
                    OperObj = new Operation("ENTITY", "UPDATEDATA");


                    OperObj.AddParameter("INPUTXML", NodeConfig.OuterXml);

                    QMQueueObj.AddOperation(OperObj);
                    OperationXML = QMQueueObj.Xml;

                    OMIObj = new OMInterface(this.UserID, this.Language, this.TenantName);
                    errorXML = OMIObj.Execute(ref OperationXML);

                    if (errorXML != null)
                    {
                        aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "UpdateConfiguration",
                      null, errorXML);
                        returnErrorXML = aLEngineErrorObj.ErrorCollectionXML;
                        ExceptionTracing.LogError(this.TenantName, returnErrorXML);
                        return returnErrorXML;
                    }
                    NodeConfig.InnerXml = ProcessReturnXML(OperationXML);
                }

            }
            catch (Exception e)
            {
                aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "UpdateConfiguration",
                      null, errorXML);
                returnErrorXML = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, returnErrorXML);
                returnErrorXML = aLEngineErrorObj.ErrorCollectionXML;
                return returnErrorXML;
            }
            finally
            {
                // As in CreateConfiguration, the document processed so far is returned through the
                // ref parameter on every exit.
                ConfigurationCollectionXml = XmlDocObj.OuterXml;
            }

            return null;
        }

        /// <summary>
        /// This method parses the input node and calls the OM to DELETE the configuration object 
        /// </summary>
        /// <param name="ConfigurationCollectionXml">Input XML string for the configuration object </param>
        /// <returns>Error</returns> 
        public string DeleteConfiguration(ref string ConfigurationCollectionXml)
        {
            XmlDocument XmlDocObj = null;

            try
            {

                XmlDocObj = new XmlDocument();
                XmlDocObj.LoadXml(ConfigurationCollectionXml);

                // Deletion needs no duplicate lookup and has no finally block, so the caller's
                // string is left exactly as passed.
                foreach (XmlNode NodeConfig in XmlDocObj.SelectNodes("CONFIGURATIONCOLLECTION/CONFIGURATION"))
                {
                    QMQueueObj = new OperationQueue(true);
                    OperObj = new Operation("ENTITY", "DELETE");


                    // Only the ID and the element name are sent. ENTITYTYPENAME is always
                    // CONFIGURATION because the XPath selects only elements of that name, and
                    // InnerText drops any markup inside CONFIGURATIONID.
                    OperObj.AddParameter("ENTITYID", NodeConfig.SelectSingleNode("CONFIGURATIONID").InnerText);
                    OperObj.AddParameter("ENTITYTYPENAME", NodeConfig.Name);

                    QMQueueObj.AddOperation(OperObj);
                    OperationXML = QMQueueObj.Xml;

                    OMIObj = new OMInterface(this.UserID, this.Language, this.TenantName);
                    errorXML = OMIObj.Execute(ref OperationXML);

                    // The first failed delete stops the loop, and nodes deleted before it stay
                    // deleted.
                    if (errorXML != null)
                    {
                        aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "DeleteConfiguration",
                      null, errorXML);
                        returnErrorXML = aLEngineErrorObj.ErrorCollectionXML;
                        ExceptionTracing.LogError(this.TenantName, returnErrorXML);
                        return returnErrorXML;
                    }

                }

            }
            catch (Exception e)
            {
                aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "DeleteConfiguration",
                      null, errorXML);
                returnErrorXML = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, returnErrorXML);
                returnErrorXML = aLEngineErrorObj.ErrorCollectionXML;
                return returnErrorXML;
            }

            return null;
        }

        /// <summary>
        /// This method calls the OM to READ the configuration object 
        /// </summary>
        /// <param name="Name">Configuration Name to be Read</param>
        /// <param name="Category">Configuration Type to be read</param>
        /// <param name="DoReturnXml">Boolean switch Return XML</param>
        /// <param name="Value">Reference to retrieved Configuration Value (NULL if XML has to be returned!)</param>
        /// <returns>Returns the result XML , if xml option selected, empty if not found<br></br>
        /// Returns Result as Failure XML or System Failure XML.</returns>
        /// <remarks>RESTRICTION: If more than one configuration value is fetched
        /// for a given configuration name, then, error will be thrown.</remarks> 
        public string ReadConfiguration(ref string Name, ref string Category, bool DoReturnXml, out string Value)
        {
            string strErrorXML = null;
            string Returnerrorxml = null;
            OMInterface OMIObj;
            string returnxml;
            XmlDocument NameCollectionXmlObject;

            // Value is cleared before the try so that every error return leaves it null.
            Value = null;

            StringBuilder SbInputScript;

            try
            {

                OMIObj = new OMInterface(this.UserID, this.Language, this.TenantName);
                SbInputScript = new StringBuilder(256);

                SbInputScript = new StringBuilder();
                SbInputScript.Append("<SEARCH>");

                //Return value parameters
                SbInputScript.Append("<TARGETOBJECT>CONFIGURATION</TARGETOBJECT>");
                // The search targets the CONFIGURATION entity with authorization switched off and
                // carries the instance's user, tenant and language as SESSIONINFO attributes.
                SbInputScript.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                SbInputScript.Append("<AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>");
                SbInputScript.AppendFormat("<SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}' />",
                                            this.UserID, this.TenantName, this.Language);
                //------------

                SbInputScript.Append("<TARGETENTITY>");
                SbInputScript.Append("<PRIVILEGENAME>READ</PRIVILEGENAME>");
                
                //Filter Collection
                SbInputScript.Append("<FILTERLIST>");

                SbInputScript.Append("<FILTER>");
                SbInputScript.Append("<FILTERID>1</FILTERID>");
                SbInputScript.Append("<EXPRESSION>CONFIGCATEGORY</EXPRESSION>");
                SbInputScript.Append("<OPERATOR>EQUALTO</OPERATOR>");
                // Category, and Name below, are written into the XML without escaping, so they
                // must already be valid as XML element content.
                SbInputScript.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", Category);
                SbInputScript.Append("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                SbInputScript.Append("</FILTER>");


                // A null, empty or "*" name leaves out the name filter, so only the category
                // filter applies; for example, Name "*" with Category "MAIL" matches every
                // configuration in that category.
                if (!String.IsNullOrEmpty(Name) && Name != "*")
                {
                    SbInputScript.Append("<FILTER>");
                    SbInputScript.Append("<FILTERID>2</FILTERID>");
                    SbInputScript.Append("<EXPRESSION>CONFIGNAME</EXPRESSION>");
                    SbInputScript.Append("<OPERATOR>EQUALTO</OPERATOR>");
                    SbInputScript.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>", Name);
                    SbInputScript.Append("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                    SbInputScript.Append("</FILTER>");
                }
 
                SbInputScript.Append("</FILTERLIST>");

                if (!DoReturnXml)
                {
                    //The below fields are requested only when Only Config Value is requested.
                    //Otherwise operation does not need this much information.

                    //Select List
                    SbInputScript.Append("<SELECTLIST>");
                    SbInputScript.Append("<EXPRESSION>");
                    SbInputScript.Append("<FIELDNAME>CONFIGURATIONID</FIELDNAME>");
                    SbInputScript.Append("<ALIAS>CONFIGURATIONID</ALIAS>");
                    SbInputScript.Append("</EXPRESSION>");

                    SbInputScript.Append("<EXPRESSION>");
                    SbInputScript.Append("<FIELDNAME>CONFIGNAME</FIELDNAME>");
                    SbInputScript.Append("<ALIAS>CONFIGNAME</ALIAS>");
                    SbInputScript.Append("</EXPRESSION>");

                    SbInputScript.Append("<EXPRESSION>");
                    SbInputScript.Append("<FIELDNAME>CONFIGVALUE</FIELDNAME>");
                    SbInputScript.Append("<ALIAS>CONFIGVALUE</ALIAS>");
                    SbInputScript.Append("</EXPRESSION>");

                    SbInputScript.Append("<EXPRESSION>");
                    SbInputScript.Append("<FIELDNAME>CONFIGCATEGORY</FIELDNAME>");
                    SbInputScript.Append("<ALIAS>CONFIGCATEGORY</ALIAS>");
                    SbInputScript.Append("</EXPRESSION>");

                    SbInputScript.Append("</SELECTLIST>");
                    //-------
                }

                //Sort List
                SbInputScript.Append("<SORTLIST>");

                // Results are ordered by CONFIGURATIONORDER and then CONFIGNAME. When several
                // records match, the first CONFIGURATION node read below is the lowest in that
                // order.
                SbInputScript.Append("<SORTEXPRESSION>");
                SbInputScript.Append("<SORTORDER>ASC</SORTORDER>");
                SbInputScript.Append("<COLUMNNAME>CONFIGURATIONORDER</COLUMNNAME>");
                SbInputScript.Append("</SORTEXPRESSION>");

                SbInputScript.Append("<SORTEXPRESSION>");
                SbInputScript.Append("<SORTORDER>ASC</SORTORDER>");
                SbInputScript.Append("<COLUMNNAME>CONFIGNAME</COLUMNNAME>");
                SbInputScript.Append("</SORTEXPRESSION>");

                SbInputScript.Append("</SORTLIST>");
                //-------

                SbInputScript.Append("</TARGETENTITY>");

                SbInputScript.Append("</SEARCH>");

                returnxml = null;

                // GetHierarchialData fills returnxml through the ref argument and returns null on
                // success.
                strErrorXML = OMIObj.GetHierarchialData(SbInputScript.ToString(), ref returnxml);

                if (strErrorXML != null)
                {
                    aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "ReadConfigurations",
                      null, strErrorXML);
                    Returnerrorxml = aLEngineErrorObj.ErrorCollectionXML;
                    ExceptionTracing.LogError(this.TenantName, Returnerrorxml);
                    return Returnerrorxml;
                }


                // Only the first CONFIGURATION's CONFIGVALUE is taken and any further matches are
                // ignored; a result with no CONFIGVALUE leaves Value null, which
                // CreateConfiguration reads as "not found".
                if (!DoReturnXml)
                {
                    NameCollectionXmlObject = new XmlDocument();
                    NameCollectionXmlObject.LoadXml(returnxml);

                    if (NameCollectionXmlObject.SelectSingleNode("CONFIGURATIONCOLLECTION/CONFIGURATION/CONFIGVALUE") != null)
                    {
                        Value = NameCollectionXmlObject.SelectSingleNode("CONFIGURATIONCOLLECTION/CONFIGURATION/CONFIGVALUE").InnerXml;
                    }
                }
                else
                {
                    // In XML mode, Value is the whole result document as text, which
                    // UpdateConfiguration searches for IDs.
                    Value = returnxml;
                }
            }
            catch (Exception e)
            {
                aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "ReadConfiguration",
                      null, strErrorXML);
                Returnerrorxml = ALEngineError.PrepareExceptionXML(e);

                ExceptionTracing.LogError(this.TenantName, Returnerrorxml);
                Returnerrorxml = aLEngineErrorObj.ErrorCollectionXML;
                return Returnerrorxml;
            }

            // strErrorXML is always null at this point, because any non-null value returned
            // earlier.
            return strErrorXML;
        }

        /// <summary>
        /// This method calls the OM to READ the configuration objects
        /// </summary>
        /// <param name="NameCollectionXml">Configuration Names collection XMl to be Read</param>
        /// <param name="ValueXml">Value of the sections XML (NULL if XML has to be returned!)</param>
        /// <returns>Returns the result XML , if xml option selected, empty if not found<br></br>
        /// Returns Result as Failure XML or System Failure XML.</returns>
        /// <remarks>RESTRICTION: If more than one configuration value is fetched
        /// for a given configuration name, then, error will be thrown.</remarks> 
        public string ReadConfigurations(ref string NameCollectionXml, out string ValueXml)
        {
           
            string strErrorXML = null;
            string Returnerrorxml = null;
            OMInterface OMIObj;
            string returnxml;
            XmlDocument InputNameCollectionXMLObject;
            
            ValueXml = null;
            
            StringBuilder SbInputScript;

            Int32 IntFilter = 0;
            
            try
            {
                InputNameCollectionXMLObject = new XmlDocument();
                // The input lists the wanted configurations as
                // CONFIGURATIONCOLLECTION/CONFIGURATION nodes, each of which needs CONFIGCATEGORY
                // and CONFIGNAME children.
                InputNameCollectionXMLObject.LoadXml(NameCollectionXml);
                
                OMIObj = new OMInterface(this.UserID, this.Language, this.TenantName);
                SbInputScript = new StringBuilder(256);

                SbInputScript = new StringBuilder();
                SbInputScript.Append("<SEARCH>");

                //Return value parameters
                SbInputScript.Append("<TARGETOBJECT>CONFIGURATION</TARGETOBJECT>");
                SbInputScript.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                SbInputScript.Append("<AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>");
                SbInputScript.AppendFormat("<SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}' />",
                                            this.UserID, this.TenantName, this.Language);
                //------------

                SbInputScript.Append("<TARGETENTITY>");
                SbInputScript.Append("<PRIVILEGENAME>READ</PRIVILEGENAME>");

                //Filter Collection
                SbInputScript.Append("<FILTERLIST>");

                // Each input node adds two filters with consecutive IDs, category first and name
                // second, so two input nodes yield FILTERIDs 1, 2, 3 and 4. How the OM combines
                // them is decided inside GetHierarchialData, and an empty collection sends an
                // empty FILTERLIST.
                foreach (XmlNode ConfigurationSectionNode in InputNameCollectionXMLObject.SelectNodes("CONFIGURATIONCOLLECTION/CONFIGURATION"))
                {
                    IntFilter ++;

                    SbInputScript.Append("<FILTER>");
                    SbInputScript.AppendFormat("<FILTERID>{0}</FILTERID>", IntFilter.ToString());
                    SbInputScript.Append("<EXPRESSION>CONFIGCATEGORY</EXPRESSION>");
                    SbInputScript.Append("<OPERATOR>EQUALTO</OPERATOR>");
                    // SecurityElement.Escape turns characters such as < and & into entities, so
                    // the value stays text inside EXPRESSIONVALUE.
                    SbInputScript.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>",
                        System.Security.SecurityElement.Escape(ConfigurationSectionNode.SelectSingleNode("CONFIGCATEGORY").InnerText));
                    SbInputScript.Append("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                    SbInputScript.Append("</FILTER>");

                    IntFilter ++;

                    SbInputScript.Append("<FILTER>");
                    SbInputScript.AppendFormat("<FILTERID>{0}</FILTERID>", IntFilter .ToString());
                    SbInputScript.Append("<EXPRESSION>CONFIGNAME</EXPRESSION>");
                    SbInputScript.Append("<OPERATOR>EQUALTO</OPERATOR>");
                    SbInputScript.AppendFormat("<EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>",
                        System.Security.SecurityElement.Escape(ConfigurationSectionNode.SelectSingleNode("CONFIGNAME").InnerText));
                    SbInputScript.Append("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                    SbInputScript.Append("</FILTER>");
                }

               SbInputScript.Append("</FILTERLIST>");

                
                //Sort List
                SbInputScript.Append("<SORTLIST>");

                // Only CONFIGNAME sorting is requested, and no SELECTLIST is sent, so the OM
                // decides which fields to return.
                SbInputScript.Append("<SORTEXPRESSION>");
                SbInputScript.Append("<SORTORDER>ASC</SORTORDER>");
                SbInputScript.Append("<COLUMNNAME>CONFIGNAME</COLUMNNAME>");
                SbInputScript.Append("</SORTEXPRESSION>");

                SbInputScript.Append("</SORTLIST>");
                //-------

                SbInputScript.Append("</TARGETENTITY>");

                SbInputScript.Append("</SEARCH>");

                returnxml = null;

                // ValueXml is set only after this call succeeds, so it stays null on every error
                // path.
                strErrorXML = OMIObj.GetHierarchialData(SbInputScript.ToString(), ref returnxml);

                if (strErrorXML != null)
                {
                    aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "ReadConfigurations",
                      null, strErrorXML);
                    Returnerrorxml = aLEngineErrorObj.ErrorCollectionXML;
                    ExceptionTracing.LogError(this.TenantName, Returnerrorxml);
                    return Returnerrorxml;
                }

                //Returned Configuration Collection
                ValueXml = returnxml;
                
            }
            catch (Exception e)
            {
                aLEngineErrorObj.AppendError("ENGINECOMMON_CONFIGURATION_CONFIGURATIONCREATION_FAILED", this.GetType().ToString(), "ReadConfigurations",
                      null, strErrorXML);
                Returnerrorxml = ALEngineError.PrepareExceptionXML(e);

                ExceptionTracing.LogError(this.TenantName, Returnerrorxml);
                Returnerrorxml = aLEngineErrorObj.ErrorCollectionXML;
                return Returnerrorxml;
            }

            return strErrorXML;
        }

        /// <summary>
        /// Pulls the configuration content back out of an executed operation queue: the inner XML
        /// of the PARAM named INPUTXML under INPUTXML/OPERATION. If that path is absent, the null
        /// node throws, and the exception is rethrown to Create or Update, whose catch turns it
        /// into error XML.
        /// </summary>
        public static string ProcessReturnXML(string InputXML)
        {
            System.Xml.XPath.XPathDocument xDoc = null;
            System.Xml.XPath.XPathNavigator xNav = null;
          
            try
            {
                xDoc = new System.Xml.XPath.XPathDocument(new System.IO.StringReader(InputXML));
                xNav = xDoc.CreateNavigator();
                return xNav.SelectSingleNode("INPUTXML/OPERATION/PARAM[@Name='INPUTXML']").InnerXml;
                
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
