/*
 * Creates, aborts and updates sandbox records by sending ENTITY operations through OMInterface,
 * with start and end log lines written for each public operation. CreateSandbox wraps caller XML
 * in a new SANDBOX document that starts as Draft and unlocked. AbortSandbox and UpdateSandbox
 * stamp LASTUPDATEDON on an existing SANDBOX document before sending UPDATEDATA. CreateDate
 * supplies the timestamp fragment that all three use. UpdateSandbox runs CheckForSandBoxLock
 * before its update unless the request is itself a LOCK operation, and refuses the update when
 * that check returns an error. Every public method returns null on success and error-collection
 * XML otherwise, collected in the instance's shared ALEngineError.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Text; 
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.InfrastructureEngine
{
    public class SandboxEngine : ALBaseEngine
    {

        /// <summary>
        /// Shared by all methods of one instance; every failure path appends to it and returns its
        /// ErrorCollectionXML.
        /// </summary>
        private ALEngineError ALEngineErrorObj;

        /// <summary>
        /// Leaves the session fields at 0 and null. These are the values later passed to every
        /// OMInterface, search and log call.
        /// </summary>
        public SandboxEngine()
        {
            UserID = 0;
            Language = null;
            TenantName = null;
            SessionID = 0;

            ALEngineErrorObj=new ALEngineError();
        }

        public SandboxEngine(ulong SessionID, ulong UserID, string Language, string TenantName): base(SessionID,UserID,Language,TenantName) {
            ALEngineErrorObj=new ALEngineError();
        }

        /// <summary>
        /// Returns null on success and error XML otherwise. SandboxXML is passed by ref and ends up
        /// holding the SANDBOX document that was built, or the executed version of it.
        /// </summary>
        public string CreateSandbox(string SandboxType, ref string SandboxXML, string AdditionalInformationXML, string RelationshipXML) {
            OperationQueue optQueue=null;
            Operation opt=null;
            OMInterface om=null;

            string inputxml=null;
            string outputxml=null;
            string errorxml=null;

            XPathDocument sandboxDoc = null;
            XPathDocument RelationshipDs = null;
            XPathNavigator RelationshipNav=null;
            XPathNavigator RelationshipDetailsNav=null;

            StringBuilder strBuf=null;
            string CurrentTimeStamp=null;

            XPathDocument outputDS = null;
            XPathNavigator outputNav = null;

            try
            {
                Welbeza.ALCommon.WriteLog(TenantName, "StrategicPlanner", "Sandbox.cs", this.SessionID.ToString(),"Engine CreateSandbox Starts");

                // SandboxXML must be a well-formed XML document. Otherwise parsing throws here and
                // the failure is reported by the catch block.
                sandboxDoc = new XPathDocument(new StringReader (SandboxXML));
                XPathNavigator nav = sandboxDoc.CreateNavigator();
                
                RelationshipDs=new XPathDocument(new StringReader (RelationshipXML));
                RelationshipNav = RelationshipDs.CreateNavigator();
                // Only the children of a RELATIONSHIPXML root are used. Any other root, or a
                // missing one, leaves no relationship elements in the sandbox, while null
                // RelationshipXML throws.
                RelationshipDetailsNav=RelationshipNav.SelectSingleNode("RELATIONSHIPXML");

                strBuf=new StringBuilder(50);
                // Computed once so that CREATIONTIME and LASTUPDATEDON hold the same value.
                CurrentTimeStamp=CreateDate();

                strBuf.Append("<SANDBOX>");
                // SandboxXML and AdditionalInformationXML are inserted as raw markup, not escaped,
                // so they are nested as XML inside SANDBOX_XML and ADDITIONALINFORMATION.
                strBuf.AppendFormat(@"<CREATIONTIME>{0}</CREATIONTIME>
                                             <LASTUPDATEDON>{1}</LASTUPDATEDON>
                                             <STATUS>Draft</STATUS>
                                             <SANDBOXTYPE>{2}</SANDBOXTYPE>
                                             <SANDBOX_XML>{3}</SANDBOX_XML>
                                             <ADDITIONALINFORMATION>{4}</ADDITIONALINFORMATION>",CurrentTimeStamp,CurrentTimeStamp,SandboxType,SandboxXML,AdditionalInformationXML);
                // Records the current UserID as the creator, tagged as a relation.
                strBuf.Append("<SANDBOX_CREATOR TYPE='RELATION'>"+UserID+"</SANDBOX_CREATOR>");

                if(RelationshipDetailsNav!=null) {
                    strBuf.Append(RelationshipDetailsNav.InnerXml);
                }
                // A new sandbox always starts with ISSANDBOXLOCKED set to 0. The administrator
                // branch of CheckForSandBoxLock later tests this flag for 1.
                strBuf.Append("<ISSANDBOXLOCKED>0</ISSANDBOXLOCKED>");
                strBuf.Append("</SANDBOX>");

                // The caller's ref string is overwritten before the create is sent, so it holds
                // the wrapped SANDBOX document even if the create then fails.
                SandboxXML=strBuf.ToString();

                optQueue = new OperationQueue(true);
                opt = new Operation ("ENTITY","CREATEDATA");
                opt.AddParameter ("INPUTXML",SandboxXML);
                optQueue.AddOperation(opt);

                inputxml = optQueue.Xml;
                om = new OMInterface(UserID,Language,TenantName);
                // Here the value returned by Execute is treated as an error whenever it is not
                // null; it is converted and wrapped before being returned.
                outputxml= om.Execute (ref inputxml);
                
                if(outputxml!=null) {
                    errorxml=ALEngineError.PrepareErrorXML(outputxml);
                    ALEngineErrorObj.AppendError("INFRASTRUCTUREENGINE_SANDBOX_CREATE_FAILED",this.GetType().ToString(),"CreateSandbox",null,errorxml);
                    errorxml=ALEngineErrorObj.ErrorCollectionXML;
                    return errorxml;
                }

                outputDS = new XPathDocument(new StringReader (inputxml));
                outputNav = outputDS.CreateNavigator();
                // On success, SandboxXML is replaced with the INPUTXML parameter content from the
                // queue that Execute rewrote, so the caller sees the stored version.
                if(outputNav.SelectSingleNode("INPUTXML/OPERATION/PARAM")!=null) {
                    SandboxXML=outputNav.SelectSingleNode("INPUTXML/OPERATION/PARAM[@Name='INPUTXML']").InnerXml;
                }

                // The end log line is written only on the success path.
                Welbeza.ALCommon.WriteLog(TenantName, "StrategicPlanner", "Sandbox.cs",this.SessionID.ToString() ,"Engine CreateSandbox Ends");
            }
            catch (Exception e ) {
                ALEngineErrorObj.AppendError ("INFRASTRUCTUREENGINE_SANDBOX_CREATE_EXCEPTION",this.GetType().ToString(),"CreateSandbox",e,errorxml);
                errorxml=ALEngineErrorObj.ErrorCollectionXML;
                return errorxml;
            }
            return null;
        }

        /// <summary>
        /// Marks an existing sandbox as aborted and saves it. Returns null on success and error XML
        /// otherwise.
        /// </summary>
        public string AbortSandbox(string SandboxXML) {
            OperationQueue optQueue=null;
            Operation opt=null;
            OMInterface om=null;

            string inputxml=null;
            string outputxml=null;
            string errorxml=null;

            XmlDocument sandboxDoc = null;
            XmlElement statusNode=null;
            XmlElement lastupdatedonNode=null;
            string sandboxStatus=null;
            
            try {
                Welbeza.ALCommon.WriteLog(TenantName, "StrategicPlanner", "Sandbox.cs",this.SessionID.ToString() ,"Engine AbortSandbox Starts");

                sandboxDoc = new XmlDocument();
                sandboxDoc.Load(new StringReader (SandboxXML));

                // The path is relative to the document, so it only finds LASTUPDATEDON under a
                // SANDBOX root. Any other root gets a new LASTUPDATEDON appended.
                lastupdatedonNode=(XmlElement)sandboxDoc.SelectSingleNode("SANDBOX/LASTUPDATEDON");
                if(lastupdatedonNode==null) {
                    lastupdatedonNode=sandboxDoc.CreateElement("LASTUPDATEDON");
                    // InnerXml is given the markup from CreateDate, so the element holds DAY
                    // through SECOND as child elements, not as text.
                    lastupdatedonNode.InnerXml=CreateDate();
                    sandboxDoc.DocumentElement.AppendChild(lastupdatedonNode);
                }
                else {
                    lastupdatedonNode.InnerXml=CreateDate();
                }

                statusNode=(XmlElement)sandboxDoc.SelectSingleNode("SANDBOX/STATUS");
                if(statusNode==null) {
                    statusNode=sandboxDoc.CreateElement("STATUS");
                    statusNode.InnerXml="Aborted";
                    sandboxDoc.DocumentElement.AppendChild(statusNode);
                }
                else {
                    sandboxStatus=statusNode.InnerXml;
                    if(sandboxStatus!=null) {
                        // The status is compared without regard to case. A STATUS already reading
                        // "aborted" is left untouched, and any other value is replaced with
                        // "Aborted".
                        if(!sandboxStatus.ToUpper().Equals("ABORTED")) {
                            statusNode.InnerXml="Aborted";
                        }
                    }
                }
                SandboxXML=sandboxDoc.InnerXml;
                optQueue = new OperationQueue(true);
                opt = new Operation ("ENTITY","UPDATEDATA");
                opt.AddParameter ("INPUTXML",SandboxXML);
                optQueue.AddOperation(opt);

                inputxml = optQueue.Xml;
                om = new OMInterface(UserID,Language,TenantName);
                // As in CreateSandbox, any value returned by Execute is treated as failure.
                outputxml= om.Execute (ref inputxml);
                
                if(outputxml!=null) {
                    errorxml=ALEngineError.PrepareErrorXML(outputxml);
                    ALEngineErrorObj.AppendError("INFRASTRUCTUREENGINE_SANDBOX_ABORT_FAILED",this.GetType().ToString(),"AbortSandbox",null,errorxml);
                    errorxml=ALEngineErrorObj.ErrorCollectionXML;
                    return errorxml;
                }
                Welbeza.ALCommon.WriteLog(TenantName, "StrategicPlanner", "Sandbox.cs",this.SessionID.ToString() ,"Engine AbortSandbox Ends");
            }
            catch (Exception e ) {
                ALEngineErrorObj.AppendError ("INFRASTRUCTUREENGINE_SANDBOX_ABORT_EXCEPTION",this.GetType().ToString(),"AbortSandbox",e,errorxml);
                errorxml=ALEngineErrorObj.ErrorCollectionXML;
                return errorxml;
            }
            return null;
        }


        /// <summary>
        /// Stamps LASTUPDATEDON and saves the sandbox. Unless the request is a LOCK operation, the
        /// save only goes ahead when CheckForSandBoxLock finds a matching sandbox.
        /// </summary>
        public string UpdateSandbox(string SandboxXML) {
            OperationQueue optQueue=null;
            Operation opt=null;
            OMInterface om=null;

            string inputxml=null;
            string outputxml=null;
            string errorxml=null;

            XmlDocument sandboxDoc = null;
            XmlElement lastupdatedonNode=null;

            string sandboxID=null;
            XmlElement operationElement=null;
            
            try {
                Welbeza.ALCommon.WriteLog(TenantName, "StrategicPlanner", "Sandbox.cs",this.SessionID.ToString() ,"Engine UpdateSandbox Starts");
                
                sandboxDoc = new XmlDocument();
                sandboxDoc.Load(new StringReader (SandboxXML));

                // Read before the document changes. Its text decides whether the lock check runs
                // below.
                operationElement=(XmlElement)sandboxDoc.DocumentElement.SelectSingleNode("SANDBOX_SANDBOXLOGINFO/SANDBOXLOGINFO/OPERATION");

                lastupdatedonNode=(XmlElement)sandboxDoc.SelectSingleNode("SANDBOX/LASTUPDATEDON");
                if(lastupdatedonNode==null) {
                    lastupdatedonNode=sandboxDoc.CreateElement("LASTUPDATEDON");
                    lastupdatedonNode.InnerXml=CreateDate();
                    sandboxDoc.DocumentElement.AppendChild(lastupdatedonNode);
                }
                else {
                    lastupdatedonNode.InnerXml=CreateDate();
                }
                
                // Serialized after the timestamp update, so both the SANDBOXID lookup and the
                // UPDATEDATA call see the new LASTUPDATEDON.
                SandboxXML=sandboxDoc.InnerXml;

                // A LOCK operation, matched in any case, skips the check so that the lock request
                // itself can be saved. A missing OPERATION element, or any other value, is
                // checked.
                if(operationElement==null || !operationElement.InnerText.ToUpper().Equals("LOCK")) {
                    // The ID is taken from the serialized string by searching for its start and
                    // end tags, not by an XPath query.
                    sandboxID=Welbeza.ALCommon.GetInnerValue(ref SandboxXML, "<SANDBOXID>", "</SANDBOXID>");
                    // A non-empty result means the lock search failed or found no qualifying
                    // sandbox. That error is returned and no update is sent.
                    errorxml=CheckForSandBoxLock(sandboxID);
                    if(!String.IsNullOrEmpty(errorxml)) {
                        return errorxml;
                    }
                }

                optQueue = new OperationQueue(true);
                opt = new Operation ("ENTITY","UPDATEDATA");
                opt.AddParameter ("INPUTXML",SandboxXML);
                optQueue.AddOperation(opt);

                inputxml = optQueue.Xml;
                om = new OMInterface(UserID,Language,TenantName);
                errorxml=om.Execute (ref inputxml);
                
                // In this method, Execute's return goes into errorxml, and outputxml holds the
                // prepared error.
                if(errorxml!=null) {
                    outputxml=ALEngineError.PrepareErrorXML(errorxml);
                    ALEngineErrorObj.AppendError("INFRASTRUCTUREENGINE_SANDBOX_UPDATE_FAILED",this.GetType().ToString(),"UpdateSandbox",null,outputxml);
                    outputxml=ALEngineErrorObj.ErrorCollectionXML;
                    return outputxml;
                }
                Welbeza.ALCommon.WriteLog(TenantName, "StrategicPlanner", "Sandbox.cs",this.SessionID.ToString() ,"Engine AbortSandbox Ends");
            }
            catch (Exception e ) {
                // outputxml is passed as the prior error. It is null unless the failure came after
                // the update error had already been prepared.
                ALEngineErrorObj.AppendError ("INFRASTRUCTUREENGINE_SANDBOX_UPDATE_EXCEPTION",this.GetType().ToString(),"UpdateSandbox",e,outputxml);
                outputxml=ALEngineErrorObj.ErrorCollectionXML;
                return outputxml;
            }
            return null;
        }


        /// <summary>
        /// Returns an element fragment, not a full document, built from the local clock without
        /// padding. For example, day 5 and month 3 give
        /// &lt;DAY&gt;5&lt;/DAY&gt;&lt;MONTH&gt;3&lt;/MONTH&gt;, and HOUR runs from 0 to 23.
        /// </summary>
        private string CreateDate() {
            StringBuilder strDate=null;
            strDate=new StringBuilder(40);
            strDate.AppendFormat(@"<DAY>{0}</DAY>
                                       <MONTH>{1}</MONTH>
                                       <YEAR>{2}</YEAR>
                                       <HOUR>{3}</HOUR>
                                       <MINUTE>{4}</MINUTE>
                                       <SECOND>{5}</SECOND>",DateTime.Now.Day,DateTime.Now.Month,DateTime.Now.Year,DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second);
            return strDate.ToString();
        }

        /// <summary>
        /// Returns null or empty when the sandbox passes the check. Otherwise it returns error XML:
        /// either the search's own error, or an appended error when no row matched. It has no catch
        /// block, so exceptions reach the caller's catch.
        /// </summary>
        private string CheckForSandBoxLock(string SandboxID) {

            StringBuilder strbuf=null;
            WelbezaSearch searchQueue=null;
            string errorXML=null;
            string outputXML=null;

            XPathDocument outputDS=null;
            XPathNavigator outputNav=null;

            strbuf=new StringBuilder(500);
            strbuf.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>SANDBOX</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}'/>
                                                <TARGETENTITY>",UserID,TenantName,Language);

            // For a non-administrator, the filters need the given SandboxID and the current user
            // linked through SANDBOX_LOCKEDBY. A row comes back only when this user holds the
            // lock.
            if(!InfrastructureEngine.IsUserAdmin(this.UserID.ToString())){
                strbuf.AppendFormat(@"<FILTERLIST>
                                                        <FILTER>
                                                            <EXPRESSION>SANDBOXID</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                         <FILTER>
                                                            <EXPRESSION>USERID</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            <RELATIONSHIPNAME>SANDBOX_LOCKEDBY</RELATIONSHIPNAME>
                                                        </FILTER>
                                                    </FILTERLIST>",System.Security.SecurityElement.Escape(SandboxID),UserID);
            }
            else {
                // For an administrator, the filters need the given SandboxID and ISSANDBOXLOCKED
                // equal to 1. Any locked sandbox passes, whoever holds it, while an unlocked
                // sandbox fails the check.
                strbuf.AppendFormat(@"<FILTERLIST>
                                                <FILTER>
                                                    <EXPRESSION>SANDBOXID</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                </FILTER>
                                                 <FILTER>
                                                    <EXPRESSION>ISSANDBOXLOCKED</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                   
                                                </FILTER>
                                            </FILTERLIST>",System.Security.SecurityElement.Escape(SandboxID));
            }
            // Only SANDBOXID is selected, because the check needs just to know whether any row
            // exists.
            strbuf.Append(@"     <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>SANDBOXID</FIELDNAME>
                                                        <ALIAS>SANDBOXID</ALIAS>
                                                    </EXPRESSION>    
                                                </SELECTLIST>      
                                            </TARGETENTITY>                                              
                                        </SEARCH>");

            searchQueue=new WelbezaSearch(UserID,Language,TenantName);
            // Goes through WelbezaSearch rather than OMInterface. The returned string is the
            // error, and the results arrive through the ref parameter.
            errorXML =searchQueue.GetHierarchialData(strbuf.ToString(),ref outputXML);
            if(String.IsNullOrEmpty(errorXML)) {
                outputDS=new XPathDocument(new System.IO.StringReader(outputXML));
                outputNav=outputDS.CreateNavigator();
                outputNav=outputNav.SelectSingleNode("SANDBOXCOLLECTION/SANDBOX");
                // No matching SANDBOX row is turned into an appended error, which makes
                // UpdateSandbox stop before saving.
                if(outputNav==null) {
                    ALEngineErrorObj.AppendError("ASSOCIATION_DELETION_FAILED",this.GetType().ToString(),"EditBottomUpForPlan",null,errorXML);
                    errorXML=ALEngineErrorObj.ErrorCollectionXML;
                }
            }
            return errorXML;
        }
    }
}
