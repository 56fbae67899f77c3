/*
 * Manages data transfer configuration records through OMInterface: it searches for a configuration
 * by name, creates one, updates one, and deletes several in one batch. Each public method either
 * builds a SEARCH document or wraps its input in an OperationQueue of ENTITY operations. It sends
 * that request through a new OMInterface built from the session's user, language and tenant, and
 * returns error XML, which is null when the call succeeds. Any exception is turned into
 * error-collection XML through the engine's shared ALEngineError, so callers check the returned
 * string rather than catching. None of the methods needs another method to be called first.
 */
using System;
using System.Data.Common;
using System.Configuration;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.InfrastructureEngine
{
	public class DataTransferEngine: ALBaseEngine
	{
        /// <summary>
        /// One error collector per engine instance, shared by every method; each catch block
        /// appends to it and returns its ErrorCollectionXML.
        /// </summary>
        private ALEngineError ALEngineErrorObj;
        public DataTransferEngine(ulong SessionID, ulong UserID, string Language, string TenantName): base(SessionID,UserID,Language,TenantName) {
            ALEngineErrorObj=new ALEngineError();
        }
        
        /// <summary>
        /// Checks whether the Configuration exists or not.
        /// </summary>
        public string IsDataTransferConfigurationExist(string ConfigName, out bool IsExist)
        {
            StringBuilder searchXML = null;
            OMInterface om = null;
            string errorXML = null;
            string outputXML = null;

            XPathDocument xDoc = null;
            XPathNavigator nav = null;

            // IsExist stays false on every path that does not reach a successful match, including
            // a search error or an empty result.
            IsExist = false;
            try
            {
                searchXML = new StringBuilder(50);

                // ConfigName is XML-escaped before it goes into the SEARCH document, so a name
                // such as "a<b" is sent as "a&lt;b" and cannot break the request. The session
                // values are inserted as they are.
                searchXML.AppendFormat(@" <SEARCH>
	                                                <TARGETOBJECT>DATATRANSFERCONFIG</TARGETOBJECT>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
	                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                                <TARGETENTITY>
		                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
		                                                <SELECTLIST>
			                                                <EXPRESSION>
				                                                <FIELDNAME>DTCONFIGID</FIELDNAME>
				                                                <ALIAS>DTCONFIGID</ALIAS>
			                                                </EXPRESSION>
                                                            <EXPRESSION>
				                                                <FIELDNAME>DTCONFIGNAME</FIELDNAME>
				                                                <ALIAS>DTCONFIGNAME</ALIAS>
			                                                </EXPRESSION>
		                                                </SELECTLIST>
		                                                <FILTERLIST>
			                                                <FILTER>
				                                                <EXPRESSION>DTCONFIGNAME</EXPRESSION>
				                                                <OPERATOR>EQUALTO</OPERATOR>
				                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                </FILTER>
		                                                </FILTERLIST>
	                                                </TARGETENTITY>
	                                                <SESSIONINFO Language='{1}' TenantName='{2}' UserID='{3}' SessionID='{4}'></SESSIONINFO>
                                                </SEARCH>", System.Security.SecurityElement.Escape(ConfigName), this.Language, this.TenantName, this.UserID.ToString(),this.SessionID.ToString());

                om = new OMInterface(this.UserID, this.Language, this.TenantName);
                // GetHierarchialData returns error XML, or null on success, and fills outputXML
                // through the ref parameter.
                errorXML = om.GetHierarchialData(searchXML.ToString(), ref outputXML);

                if (errorXML == null && !String.IsNullOrEmpty(outputXML)) 
                {
                    xDoc = new XPathDocument(new StringReader(outputXML));
                    nav = xDoc.CreateNavigator();

                    // The search asks for a case-insensitive match, but this XPath test compares
                    // the text exactly. A returned row whose name differs only in case from
                    // ConfigName therefore leaves IsExist false.
                    nav = nav.SelectSingleNode("DATATRANSFERCONFIGCOLLECTION/DATATRANSFERCONFIG [DTCONFIGNAME/text()="+ToXPathLiteral(ConfigName)+"]");

                    if (nav == null)
                    {
                        IsExist = false;
                    }
                    else
                    {
                        IsExist = true;
                    }
                    nav = null;
                    xDoc = null;
                }
                // Returns null when the search succeeded, whether or not a match was found.
                // IsExist carries the answer.
                return errorXML;
            }
            catch (Exception exp)
            {
                ALEngineErrorObj.AppendError("INFRASTRUCTUREENGINE_DATATRANSFER_ISDATATRANSFERCONFIGURATIONEXIST_EXCEPTION", this.GetType().ToString(), "IsDataTransferConfigurationExist", exp, errorXML);
                errorXML = ALEngineErrorObj.ErrorCollectionXML;
                return errorXML;
            }
        }

        /// <summary>
        /// Builds an XPath string literal for any text. Null gives ''. Text without an apostrophe
        /// is wrapped in single quotes. Text with an apostrophe but no double quote is wrapped in
        /// double quotes, so O'Brien becomes "O'Brien".
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
                return "''";
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            // When both quote kinds appear, each apostrophe is split out as a separate "'"
            // argument to concat. For a'b"c this gives concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Creates the Data Transfer Configuration
        /// </summary>
        public string CreateDataTransferConfiguration(ref string DataTransferXML)
        {
            OMInterface om = null;
            OperationQueue queue = null;
            Operation opt = null;
            string errorXML = null;
            string createOPTXML = null;
            XPathDocument xDoc = null;
            XPathNavigator nav = null;
            XPathNavigator inputXMLNav = null;

            try
            {
                // A single CREATEDATA operation carries the whole configuration XML as its
                // INPUTXML parameter.
                queue = new OperationQueue(false);
                opt = new Operation("ENTITY", "CREATEDATA");
                opt.AddParameter("INPUTXML", DataTransferXML);
                queue.AddOperation(opt);
                createOPTXML = queue.Xml;
                om = new OMInterface(this.UserID, this.Language, this.TenantName);
                // Execute returns error XML and rewrites createOPTXML through the ref parameter.
                // On success, the rewritten queue is read back below.
                errorXML = om.Execute(ref createOPTXML);

                if (errorXML == null)
                {
                    xDoc = new XPathDocument(new StringReader(createOPTXML));
                    nav = xDoc.CreateNavigator();
                    inputXMLNav = nav.SelectSingleNode("INPUTXML/OPERATION/PARAM[@Name='INPUTXML']");
                    // Replaces the caller's DataTransferXML with the INPUTXML parameter's content
                    // from the executed queue. If that PARAM node is missing, inputXMLNav is null,
                    // and the resulting exception is reported through the catch block.
                    DataTransferXML = inputXMLNav.InnerXml;
                    inputXMLNav = null;
                    nav = null;
                    xDoc = null;
                }
                return errorXML;
            }
            catch (Exception exp)
            {
                ALEngineErrorObj.AppendError("INFRASTRUCTUREENGINE_DATATRANSFER_CREATEDATATRANSFERCONFIGURATION_EXCEPTION", this.GetType().ToString(), "CreateDataTransferConfiguration", exp, errorXML);
                errorXML = ALEngineErrorObj.ErrorCollectionXML;
                return errorXML;
            }
        }

        /// <summary>
        /// Updates the Data Transfer Configuration.
        /// </summary>
        public string UpdateDataTransferConfiguration(string DataTransferXML)
        {
            OMInterface om = null;
            OperationQueue queue = null;
            Operation opt = null;
            string errorXML = null;
            string inputXML = null;

            try
            {
                // Same shape as create, but with UPDATEDATA. The executed queue is not read back,
                // so the caller's XML is left unchanged.
                queue = new OperationQueue(false);
                opt = new Operation("ENTITY", "UPDATEDATA");
                opt.AddParameter("INPUTXML", DataTransferXML);
                queue.AddOperation(opt);
                inputXML = queue.Xml;
                om = new OMInterface(this.UserID, this.Language, this.TenantName);
                errorXML = om.Execute(ref inputXML);
                return errorXML;
            }
            catch (Exception exp)
            {
                ALEngineErrorObj.AppendError("INFRASTRUCTUREENGINE_DATATRANSFER_UPDATEDATATRANSFERCONFIGURATION_EXCEPTION", this.GetType().ToString(), "UpdateDataTransferConfiguration", exp, errorXML);
                errorXML = ALEngineErrorObj.ErrorCollectionXML;
                return errorXML;
            }
        }

        /// <summary>
        /// Takes a semicolon-separated list of IDs and deletes all of them in one queued call. A
        /// null or empty list makes no call and returns null.
        /// </summary>
        public string DeleteDataTransferConfigurations(string ConfigurationIDList) 
        {
            OperationQueue queue = null;
            string deleteOPTXML = null;
            OMInterface om = null;
            string errorXML = null;
            string[] entityIDList;
            Operation opt = null;

            try
            {
                if (!String.IsNullOrEmpty(ConfigurationIDList))
                {
                    queue = new OperationQueue(false);
                    // Each ID becomes its own DELETE operation on the DATATRANSFERCONFIG entity
                    // type in the same queue. For example, "12;15;" yields two operations.
                    entityIDList = ConfigurationIDList.Split(new char[] { ';' });
                    for (int ictr = 0; ictr < entityIDList.Length; ictr++)
                    {
                        // The first empty entry ends the loop. A trailing ';' stops cleanly, but
                        // in "12;;15" the ID 15 is never queued.
                        if (entityIDList[ictr] == null || entityIDList[ictr] == "")
                            break;
                        opt = new Operation("ENTITY", "DELETE");
                        opt.AddParameter("ENTITYID", entityIDList[ictr]);
                        opt.AddParameter("ENTITYTYPENAME", "DATATRANSFERCONFIG");
                        queue.AddOperation(opt);
                        opt = null;
                    }
                    deleteOPTXML = queue.Xml;
                    om = new OMInterface(this.UserID, this.Language, this.TenantName);
                    // All queued deletes go out in a single Execute, and its error XML is returned
                    // as it is.
                    errorXML = om.Execute(ref deleteOPTXML);
                }
                return errorXML;
            }
            catch (Exception exp)
            {
                ALEngineErrorObj.AppendError("INFRASTRUCTUREENGINE_DATATRANSFER_DELETEDATATRANSFERCONFIGURATIONS_EXCEPTION", this.GetType().ToString(), "DeleteDataTransferConfigurations", exp, errorXML);
                errorXML = ALEngineErrorObj.ErrorCollectionXML;
                return errorXML;
            }
        }
	}
}
