/*
 * Builds and patches the XML that the process manager works with: new process definitions,
 * related-facet lists for forms, web-service and subflow data blocks, and package exports of
 * chosen processes. Calls to remote components (the vault search, the schema lookup and the
 * process-manager web service) are built from the facade's SessionID, UserID, TenantName and
 * CurrentLanguage. Other helpers rewrite files under the tenant's installation directory, such as
 * the file-upload configuration and FormBuilder forms. A validator checks a component's stored
 * unique-identifier fields against the facet's current field list, fixing the XML in place and
 * reporting warnings. Caller values that go into XPath queries pass through ToXPathStringLiteral
 * so that quotes in them cannot break the expression.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml.XPath;
using System.Text;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.WebServices.ALProcessManagerWS;

namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass : BaseFacade
    {
        /// <summary>Builds the XPDL for AddProcess.</summary>
        /// <param name="str_ProcessID">Destination process's PROCESSID.</param>
        /// <param name="str_ProcessName">Destination process's PROCESSNAME.</param>
        /// <param name="str_Author">Destination process's PROCESSINFORMATION > AUTHOR.</param>
        /// <param name="str_Created">Destination process's PROCESSINFORMATION > CREATED.</param>
        /// <param name="str_LastModified">Destination process's PROCESSINFORMATION > LASTMODIFIED.</param>
        /// <param name="str_DurationUnit">Destination process's PROCESSINFORMATION > DURATIONUNIT.</param>
        /// <returns>String with XPDL for processes.</returns>
        public string GetAddNewProcessXml(string str_ProcessID, string str_ProcessName, string str_Author, string str_Created, string str_LastModified, string str_DurationUnit)
        {
            // The three ids start at zero and are filled by GetUniqueID before any XML is written,
            // so each one is set before it is used in the template.
            StringBuilder stringbuilder_PMAddNew = null;
            ulong ulong_ActivityIdForStartProc = 0;
            ulong ulong_ActivityIdForEndProc = 0;
            ulong ulong_TransitionId = 0;
            try
            {
                stringbuilder_PMAddNew = new StringBuilder(500);
                // The ids are drawn in order: the start activity, then the end activity, then the
                // transition. The transition's FROMACTIVITY and TOACTIVITY reuse the same two
                // variables, so the new process starts out as one start activity joined directly
                // to one end activity.
                GetUniqueID(ref ulong_ActivityIdForStartProc);
                GetUniqueID(ref ulong_ActivityIdForEndProc);
                GetUniqueID(ref ulong_TransitionId);
                // The caller's values are XML-escaped before they are concatenated. A name such as
                // A&B then comes out as A&amp;B and the document still parses.
                str_ProcessID = System.Security.SecurityElement.Escape(str_ProcessID);
                str_ProcessName = System.Security.SecurityElement.Escape(str_ProcessName);
                str_Author = System.Security.SecurityElement.Escape(str_Author);
                str_Created = System.Security.SecurityElement.Escape(str_Created);
                str_LastModified = System.Security.SecurityElement.Escape(str_LastModified);
                str_DurationUnit = System.Security.SecurityElement.Escape(str_DurationUnit);
                // The template fixes the version at 1 and marks it current. It sets the canvas
                // size and places the two activities and the connector at fixed coordinates. Only
                // the six escaped caller values, the three generated ids and the two activity
                // names looked up in the tenant's ALResource strings are inserted.
                stringbuilder_PMAddNew.Append(
                                            @"<WORKFLOWPROCESS>
	                                            <WORKFLOWPROCESSID>" + str_ProcessID + @"</WORKFLOWPROCESSID>
	                                            <PROCESSNAME> " + str_ProcessName + @"</PROCESSNAME>
												<DESCRIPTION/>
	                                            <CURRENTVERSION>Yes</CURRENTVERSION>
	                                            <PROCESS_INFORMATION>
		                                            <WORKFLOWPROCESSINFO>
			                                            <VERSION>1</VERSION>
			                                            <FINISHMODE>Manual</FINISHMODE>
                                                        <AUTHOR>" + str_Author + @"</AUTHOR>
                                                        <CREATED>" + str_Created + @"</CREATED>
                                                        <LASTMODIFIED>" + str_LastModified + @"</LASTMODIFIED>
                                                        <DURATIONUNIT>" + str_DurationUnit + @"</DURATIONUNIT>
		                                            </WORKFLOWPROCESSINFO>
	                                            </PROCESS_INFORMATION>
	                                            <PROCESS_EXTENDEDATTRIBUTE>
		                                            <EXTENDEDATTRIBUTE>
			                                            <EXTENDEDATTRIBUTENAME>ProcessType</EXTENDEDATTRIBUTENAME>
			                                            <VALUE>None</VALUE>
		                                            </EXTENDEDATTRIBUTE>
		                                            <EXTENDEDATTRIBUTE>
			                                            <EXTENDEDATTRIBUTENAME>CANVASWIDTH</EXTENDEDATTRIBUTENAME>
			                                            <VALUE>1200</VALUE>
		                                            </EXTENDEDATTRIBUTE>
		                                            <EXTENDEDATTRIBUTE>
			                                            <EXTENDEDATTRIBUTENAME>CANVASHEIGHT</EXTENDEDATTRIBUTENAME>
			                                            <VALUE>1000</VALUE>
		                                            </EXTENDEDATTRIBUTE>
	                                            </PROCESS_EXTENDEDATTRIBUTE>                                                
	                                            <PROCESS_ACTIVITY>
		                                            <ACTIVITY>
			                                            <ACTIVITYID>" + ulong_ActivityIdForStartProc.ToString() + @"</ACTIVITYID>
			                                            <ACTIVITYNAME>" + Localization.GetString("ALResource", TenantName, "PD_StartActivity_Shared") + @"</ACTIVITYNAME>
			                                            <STARTACTIVITY>True</STARTACTIVITY>
			                                            <ENDACTIVITY>False</ENDACTIVITY>
			                                            <DESCRIPTION/>
			                                            <ACTIVITY_SIMULATIONINFORMATION>
				                                            <SIMULATIONINFORMATION>
					                                            <INSTANTIATION>Once</INSTANTIATION>
					                                            <COST/>
					                                            <COSTUNIT/>
					                                            <DURATION>0</DURATION>
					                                            <SLACKTIME>0</SLACKTIME>
				                                            </SIMULATIONINFORMATION>
			                                            </ACTIVITY_SIMULATIONINFORMATION>
			                                            <ACTIVITYTYPE>None</ACTIVITYTYPE>
			                                            <ACTIVITY_INFORMATION>
				                                            <ACTIVITYINFORMATION>
					                                            <STARTMODE>Automatic</STARTMODE>
					                                            <FINISHMODE>Automatic</FINISHMODE>
				                                            </ACTIVITYINFORMATION>
			                                            </ACTIVITY_INFORMATION>
			                                            <ACTIVITY_EXTENDEDATTRIBUTE>
				                                            <EXTENDEDATTRIBUTE>
					                                            <EXTENDEDATTRIBUTENAME>Instructions</EXTENDEDATTRIBUTENAME>
					                                            <VALUE/>
				                                            </EXTENDEDATTRIBUTE>
				                                            <EXTENDEDATTRIBUTE>
					                                            <EXTENDEDATTRIBUTENAME>ZORDER</EXTENDEDATTRIBUTENAME>
					                                            <VALUE>0</VALUE>
				                                            </EXTENDEDATTRIBUTE>
			                                            </ACTIVITY_EXTENDEDATTRIBUTE>
                                                        <NodeGraphicsInfos>
                                                            <NodeGraphicsInfo>
                                                                <Coordinates XCoordinate='300' YCoordinate='300'/>
                                                            </NodeGraphicsInfo>
                                                        </NodeGraphicsInfos>
		                                            </ACTIVITY>
		                                            <ACTIVITY>
			                                            <ACTIVITYID>" + ulong_ActivityIdForEndProc.ToString() + @"</ACTIVITYID>
			                                            <ACTIVITYNAME>" + Localization.GetString("ALResource", TenantName, "PD_EndActivity_Shared") + @"</ACTIVITYNAME>
			                                            <STARTACTIVITY>False</STARTACTIVITY>
			                                            <ENDACTIVITY>True</ENDACTIVITY>
			                                            <DESCRIPTION/>
			                                            <ACTIVITY_SIMULATIONINFORMATION>
				                                            <SIMULATIONINFORMATION>
					                                            <INSTANTIATION>Once</INSTANTIATION>
					                                            <COST/>
					                                            <COSTUNIT/>
					                                            <DURATION>0</DURATION>
					                                            <SLACKTIME>0</SLACKTIME>
				                                            </SIMULATIONINFORMATION>
			                                            </ACTIVITY_SIMULATIONINFORMATION>
			                                            <ACTIVITYTYPE>None</ACTIVITYTYPE>
			                                            <ACTIVITY_INFORMATION>
				                                            <ACTIVITYINFORMATION>
					                                            <STARTMODE>Manual</STARTMODE>
					                                            <FINISHMODE>Automatic</FINISHMODE>
				                                            </ACTIVITYINFORMATION>
			                                            </ACTIVITY_INFORMATION>
			                                            <ACTIVITY_EXTENDEDATTRIBUTE>
				                                            <EXTENDEDATTRIBUTE>
					                                            <EXTENDEDATTRIBUTENAME>Instructions</EXTENDEDATTRIBUTENAME>
					                                            <VALUE/>
				                                            </EXTENDEDATTRIBUTE>
                                                            <EXTENDEDATTRIBUTE>
					                                            <EXTENDEDATTRIBUTENAME>ZORDER</EXTENDEDATTRIBUTENAME>
					                                            <VALUE>1</VALUE>
				                                            </EXTENDEDATTRIBUTE>
			                                            </ACTIVITY_EXTENDEDATTRIBUTE>
                                                        <NodeGraphicsInfos>
                                                            <NodeGraphicsInfo>
                                                                <Coordinates XCoordinate='450' YCoordinate='300'/>
                                                            </NodeGraphicsInfo>
                                                        </NodeGraphicsInfos>
		                                            </ACTIVITY>
	                                            </PROCESS_ACTIVITY>
	                                            <PROCESS_TRANSITION>
		                                            <TRANSITION>
			                                            <FROMACTIVITY>
				                                            <ACTIVITYID>" + ulong_ActivityIdForStartProc.ToString() + @"</ACTIVITYID>
			                                            </FROMACTIVITY>
			                                            <TOACTIVITY>
				                                            <ACTIVITYID>" + ulong_ActivityIdForEndProc.ToString() + @"</ACTIVITYID>
			                                            </TOACTIVITY>
			                                            <TRANSITIONID>" + ulong_TransitionId.ToString() + @"</TRANSITIONID>
			                                            <TRANSITIONNAME></TRANSITIONNAME>
                                                        <TRANSITION_EXTENDEDATTRIBUTE>				                                          
                                                            <EXTENDEDATTRIBUTE>
					                                            <EXTENDEDATTRIBUTENAME>ZORDER</EXTENDEDATTRIBUTENAME>
					                                            <VALUE>0</VALUE>
				                                            </EXTENDEDATTRIBUTE>
			                                            </TRANSITION_EXTENDEDATTRIBUTE>
                                                        <ConnectorGraphicsInfos>
                                                            <ConnectorGraphicsInfo>
                                                                <Coordinates XCoordinate='330' YCoordinate='315'/>
                                                                <Coordinates XCoordinate='450' YCoordinate='315'/>
                                                            </ConnectorGraphicsInfo>
                                                        </ConnectorGraphicsInfos>
		                                            </TRANSITION>                                                    
	                                            </PROCESS_TRANSITION>
                                                <PROCESS_DATAFIELDS/>
                                            </WORKFLOWPROCESS>");

                // The result is XML text only; this method does not save or send anything.
                return stringbuilder_PMAddNew.ToString();
            }
            catch (Exception exc)
            {
                throw exc; ;
            }
        }

        /// <summary>Method to check if process mapped vault is present in the database.</summary>
        /// <param name="str_VaultName">Mapped vault name</param>
        /// <returns>True if vault is present in the database; otherwise false.</returns>
        public bool IsVaultPresent(string str_VaultName)
        {
            // The search request is built as text and run through SearchConfiguration under the
            // current session's identity.
            StringBuilder stringbuilder_SearchXml = null;
            SearchConfiguration sc_SearchConfig = null;
            string str_GeneratedYielded = null;
            string str_ErrorXml = null;
            try
            {
                stringbuilder_SearchXml = new StringBuilder(300);
                // The vault name is matched on NAME with EQUALTO and case-insensitively, and only
                // VAULTID is selected. Authorization is switched off, so the answer depends only
                // on whether a vault with that name exists.
                stringbuilder_SearchXml.Append(@"<SEARCH>
                                                <SESSIONINFO SessionID='" + SessionID + "' TenantName='" + TenantName + "' Language='" + CurrentLanguage + "' UserID='" + UserID + @"' />
                                                <TARGETOBJECT>VAULT</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SEARCHALLFACETS>FALSE</SEARCHALLFACETS>
                                                <TARGETENTITY>
	                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>NAME</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>" + ALSolutionCommon.TrimAndReplaceSpecialChars(str_VaultName) + @"</EXPRESSIONVALUE>" +
                                                            "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +
                                                        @"
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>VAULTID</FIELDNAME>
                                                            <ALIAS>VAULTID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </TARGETENTITY>
                                            </SEARCH>");

                // The search runs with the same session, user, tenant and language that are
                // embedded in the SESSIONINFO element.
                sc_SearchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // GetHierarchialData returns a status string and fills str_ErrorXml through the
                // ref parameter. The branches below read the search result from that ref value,
                // not from the return value.
                str_GeneratedYielded = sc_SearchConfig.GetHierarchialData(stringbuilder_SearchXml.ToString(), ref str_ErrorXml);
                // An empty status is the only case that inspects the returned XML. A non-empty
                // status returns false right away.
                if (string.IsNullOrEmpty(str_GeneratedYielded))
                {
                    // True requires a <VAULTID> tag that does not sit at the very start of the
                    // returned text. If the status is empty and no such tag is found, control
                    // falls through to the final return false.
                    if (str_ErrorXml.IndexOf("<VAULTID>") > 0)
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return false;
        }

        /// <summary>
        /// Asks TMFacade for the FACET schemas related to the DIGITALASSET entity as DESCENDENT and
        /// writes one FACET element per type into the form's RELATEDFACETS node. The form document
        /// is changed in place. The returned status is empty on success.
        /// </summary>
        public string CreateComponentSearchForm(ref XmlDocument xmlDoc_StdFormDoc)
        {
            StringBuilder stringbuilder_RelatedFacets = null;
            XmlNode xmlNode_Form = null;
            XmlNode xmlNode_RelatedFacets = null;
            TMFacade tmf_Facade = null;
            string str_ErrorsXML = null;
            string str_Status = null;
            XPathDocument xpathdoc_DescriptorsXml = null;
            XPathNavigator xpathnav_DescriptorsXmlNav = null;
            XPathNodeIterator xpathnavi_DescriptorsSubNav = null;
            string str_FacetTypeName = null;
            string str_FacetPrimaryKey = null;
            string str_RelationshipName = null;
            string str_RelationshipType = null;
            try
            {
                stringbuilder_RelatedFacets = new StringBuilder(100);
                tmf_Facade = new TMFacade(SessionID, UserID, TenantName, CurrentLanguage);
                // An empty status means the call worked, and str_ErrorsXML then holds the
                // TYPEINFOCOLLECTION document, not error text.
                str_Status = tmf_Facade.GetAssociatedSchemaByName("ENTITY", "DIGITALASSET", "FACET", "DESCENDENT", ref str_ErrorsXML);

                // When the status is non-empty the form is left untouched and the status is
                // returned for the caller to handle.
                if (string.IsNullOrEmpty(str_Status))
                {
                    xpathdoc_DescriptorsXml = new XPathDocument(new StringReader(str_ErrorsXML));
                    xpathnav_DescriptorsXmlNav = xpathdoc_DescriptorsXml.CreateNavigator();
                    if (xpathnav_DescriptorsXmlNav != null)
                    {
                        // Each TYPE record must have TYPENAME and PRIMARYKEY children. The
                        // relationship name and type are read from attributes and become empty
                        // strings when those attributes are absent.
                        xpathnavi_DescriptorsSubNav = xpathnav_DescriptorsXmlNav.Select("TYPEINFOCOLLECTION/TYPE");
                        foreach (XPathNavigator xpathnav_TypeRecord in xpathnavi_DescriptorsSubNav)
                        {
                            str_FacetTypeName = xpathnav_TypeRecord.SelectSingleNode("TYPENAME").Value;
                            str_FacetPrimaryKey = xpathnav_TypeRecord.SelectSingleNode("PRIMARYKEY").Value;
                            str_RelationshipName = xpathnav_TypeRecord.GetAttribute("RelationshipName", "");
                            str_RelationshipType = xpathnav_TypeRecord.GetAttribute("RelationshipType", "");
                            // The three AppendFormat calls together build one self-closing FACET
                            // element. For example, TYPENAME Color, PRIMARYKEY COLORID,
                            // RelationshipName R1 and RelationshipType OneToMany give <FACET
                            // TYPENAME="Color" ... RELATIONSHIPTYPE="OneToMany"/>.
                            stringbuilder_RelatedFacets.AppendFormat("<FACET TYPENAME=\"{0}\" TYPEDESCRIPTION=\"\" OBJECTTYPE=\"FACET\" PRIMARYKEY=\"{1}\" ", str_FacetTypeName, str_FacetPrimaryKey);
                            stringbuilder_RelatedFacets.AppendFormat(" RELATIONSHIPNAME=\"{0}\" RELATEDOBJECTTYPE=\"ENTITY\" RELATEDOBJECTNAME=\"DIGITALASSET\" ", str_RelationshipName);
                            stringbuilder_RelatedFacets.AppendFormat(" RELATIONSHIPTYPE=\"{0}\"/>", str_RelationshipType);
                        }
                    }

                    // With a null form document, or one whose root is not Form, the facets are
                    // built and then dropped. The status is still returned.
                    if (xmlDoc_StdFormDoc != null)
                    {
                        xmlNode_Form = xmlDoc_StdFormDoc.SelectSingleNode("Form");
                        if (xmlNode_Form != null)
                        {
                            xmlNode_RelatedFacets = xmlNode_Form.SelectSingleNode("RELATEDFACETS");
                            if (xmlNode_RelatedFacets != null)
                            {
                                // The new FACET elements are appended after any children that are
                                // already there, so calling this twice on the same form lists each
                                // facet twice.
                                xmlNode_RelatedFacets.InnerXml += stringbuilder_RelatedFacets.ToString();
                            }
                            else
                            {
                                // The new element is created through the same document, which lets
                                // AppendChild attach it to the Form root.
                                xmlNode_RelatedFacets = xmlDoc_StdFormDoc.CreateElement("RELATEDFACETS");
                                xmlNode_RelatedFacets.InnerXml = stringbuilder_RelatedFacets.ToString();
                                xmlNode_Form.AppendChild(xmlNode_RelatedFacets);
                            }
                        }
                    }
                }
                // The status is returned in every case, including the empty success value.
                return str_Status;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Forwards to the process-manager web service. The endpoint is read from GetWebServiceURL
        /// before the call, and the four out values come straight from the service's reply.
        /// </summary>
        public string GetPredefinedSectionForProcess(string str_ProcessID, string str_PackageDefID, string str_ProcessDefID, out string str_FixedSectionPath, out string str_FixedSectionID, out string str_FinalSectionPath, out string str_FinalSectionID)
        {
            string str_XmlResult = null;

            try
            {
                // The proxy URL is reset on every call, so each request goes to the endpoint
                // configured under ALProcessManagerWS at that moment.
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                str_XmlResult = PMServiceObj.GetPredefinedSectionForProcess(str_ProcessID,str_PackageDefID,str_ProcessDefID,out str_FixedSectionPath,out str_FixedSectionID,out str_FinalSectionPath,out str_FinalSectionID);
                return str_XmlResult;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Passes the object XML by reference to the service's IsObjectsReferenced. The node the
        /// caller holds afterwards is whatever the proxy hands back, and the returned string is the
        /// service's reply.
        /// </summary>
        public string IsObjectReferanced(ref XmlNode xmlNode_ObjectXml)
        {
            string str_XmlResult = null;

            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // The facade method is named IsObjectReferanced, but the service operation it
                // calls is IsObjectsReferenced.
                str_XmlResult = PMServiceObj.IsObjectsReferenced(ref xmlNode_ObjectXml);
                return str_XmlResult;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Sends the subflow activity id and a status to the service and returns its XML reply
        /// unchanged.
        /// </summary>
        public string TransferDataOnProcessInitialisation(string str_SubflowActID, string str_Status)
        {
            string str_XmlResult = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                str_XmlResult = PMServiceObj.TransferDataOnProcessInitialisation(str_SubflowActID,str_Status);
                return str_XmlResult;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Merges an ACTIVITY_WEBSERVICE block into a Data document. An existing block has its
        /// contents replaced, and a missing block is added before &lt;/Data&gt;. With no Data, a
        /// new Data wrapper is made around the web-service text.
        /// </summary>
        public string GetSObjectData_WebService(string Data, string WebServiceData)
        {
            XmlDocument ObjectDataDoc;
            if (!string.IsNullOrEmpty(Data))
            {
                ObjectDataDoc = new XmlDocument();
                ObjectDataDoc.LoadXml(Data);
                if (!string.IsNullOrEmpty(WebServiceData))
                {
                    // Data must be well-formed XML with a Data root for LoadXml and this path to
                    // work. A non-empty Data that fails to parse throws before this point.
                    if (ObjectDataDoc.SelectSingleNode("Data/ACTIVITY_WEBSERVICE") != null)
                    {
                        // Only the inner value taken from between the ACTIVITY_WEBSERVICE tags
                        // replaces the existing node's contents, so the node keeps its own start
                        // and end tags. The result is reserialized through the DOM.
                        ObjectDataDoc.SelectSingleNode("Data/ACTIVITY_WEBSERVICE").InnerXml = Welbeza.ALCommon.GetInnerValue(ref WebServiceData, "<ACTIVITY_WEBSERVICE>", "</ACTIVITY_WEBSERVICE>");
                        return ObjectDataDoc.OuterXml;
                    }
                    else
                    {
                        // Here WebServiceData is inserted as given, with its own
                        // ACTIVITY_WEBSERVICE tags, and Data is edited as text, not through the
                        // loaded document.
                        return ALCommon.InsertBefore(ref Data, "</Data>", ref WebServiceData);
                    }
                }
            }
            else
            {
                // An empty Data with web-service text gives <Data> followed by that text and
                // </Data>. When both are empty, control falls through and the original empty or
                // null Data is returned.
                if (!string.IsNullOrEmpty(WebServiceData))
                {
                    return "<Data>" + WebServiceData + "</Data>";
                }
            }
            // This is also the path when Data is present but WebServiceData is empty, so Data
            // comes back unchanged.
            return Data;
        }

        /// <summary>
        /// Merges subflow actual parameters into a Data document. The caller passes the inner
        /// content only, and this method supplies the ACTUALPARAMETERS wrapper whenever it has to
        /// create the element.
        /// </summary>
        public string GetSObjectData_Subflow(string Data, string ActualParamData)
        {
            XmlDocument ObjectDataDoc;

            if (!string.IsNullOrEmpty(Data))
            {
                ObjectDataDoc = new XmlDocument();
                ObjectDataDoc.LoadXml(Data);
                // Unlike the web-service variant, a non-empty Data is always rewritten here, even
                // when ActualParamData is empty.
                if (ObjectDataDoc.SelectSingleNode("Data/ACTUALPARAMETERS") != null)
                {
                    // The existing ACTUALPARAMETERS contents are replaced outright, not merged.
                    // For example, <Data><ACTUALPARAMETERS><P/></ACTUALPARAMETERS></Data> with Q
                    // as the new content gives an ACTUALPARAMETERS element holding only Q.
                    ObjectDataDoc.SelectSingleNode("Data/ACTUALPARAMETERS").InnerXml = ActualParamData;
                    return ObjectDataDoc.OuterXml;
                }
                else
                {
                    // The wrapper is added before inserting, because ActualParamData holds only
                    // the parameter elements.
                    ActualParamData = "<ACTUALPARAMETERS>" + ActualParamData + "</ACTUALPARAMETERS>";
                    return ALCommon.InsertBefore(ref Data, "</Data>", ref ActualParamData);
                }
            }
            else
            {
                // With empty Data and empty parameters there is nothing to build, so Data is
                // returned as it came in.
                if (!string.IsNullOrEmpty(ActualParamData))
                {
                    ActualParamData = "<ACTUALPARAMETERS>" + ActualParamData + "</ACTUALPARAMETERS>";
                    return "<Data>" + ActualParamData + "</Data>";
                }
            }
            // This is reached only when Data is null or empty and ActualParamData is empty as
            // well.
            return Data;
        }

        /// <summary>
        /// Export Process Functionality
        /// </summary>
        /// <param name="PackageXPDL">Package XPDL containing selected processes</param>
        /// <param name="ProcessDefIds">List of Process definition Id comma separated</param>
        /// <returns>Exported Package XML</returns>
        private string ExportProcess(string PackageXPDL, string ProcessDefIds)
        {
            // The export is assembled as text. The package's Id and Name are written into a new
            // Package element, and PackageHeader and each selected WorkflowProcess are copied as
            // their outer XML.
            XmlDocument PackageXpdl = null;
            XmlNode Package = null;
            XmlNode Process = null;
            XmlNode PackageHeader = null;
            string[] sProcessDefId = null;
            int iLoop = 0;
            StringBuilder sbPackageXpdl = null;

            try
            {
                PackageXpdl = new XmlDocument();
                sbPackageXpdl = new StringBuilder();

                // The ids are used exactly as Split returns them, so spaces stay part of an id.
                // For example, "P1, P2" looks up P1 and " P2", and the second id matches nothing.
                sProcessDefId=ProcessDefIds.Split(',');
                iLoop=sProcessDefId.Length;

                // PackageXPDL must parse, and its Package element needs both Id and Name
                // attributes, or the GetNamedItem calls below throw.
                PackageXpdl.LoadXml(PackageXPDL);
                Package = PackageXpdl.SelectSingleNode("Package");
                // If the root is not Package, nothing is appended and an empty string is returned.
                if (Package != null)
                {
                    PackageHeader = Package.SelectSingleNode("PackageHeader");

                    // The Id is copied as it stands, while the Name goes through
                    // ALSpecialCharHandling.TrimAndReplaceSpecialChars before it is put inside the
                    // single-quoted attribute.
                    sbPackageXpdl.AppendFormat("<Package Id='{0}' Name='{1}'>", Package.Attributes.GetNamedItem("Id").InnerText, ALSpecialCharHandling.TrimAndReplaceSpecialChars(Package.Attributes.GetNamedItem("Name").InnerText));
                    // A package without a PackageHeader is still exported, just without a header.
                    if (PackageHeader != null)
                    {
                        sbPackageXpdl.Append(PackageHeader.OuterXml);
                    }

                    sbPackageXpdl.Append("<WorkflowProcesses>");
                    for (int iCount = 0; iCount < iLoop; iCount++)
                    {
                        // Only the version marked CurrentVersion='Yes' is picked. Ids with no
                        // current version are skipped without notice, and an id listed twice is
                        // exported twice, in the order the ids were given.
                        Process = Package.SelectSingleNode("WorkflowProcesses/WorkflowProcess[@Id = " + ToXPathStringLiteral(sProcessDefId[iCount]) + " and @CurrentVersion='Yes']");
                        if (Process != null)
                        {
                            sbPackageXpdl.Append(Process.OuterXml);
                        }
                    }	
                    sbPackageXpdl.Append(@"</WorkflowProcesses>
                                          </Package>");
                }

                // The result is the selected processes wrapped in a single WorkflowProcesses
                // element inside the new Package.
                return sbPackageXpdl.ToString();

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Makes sure the solution's file-upload configuration exists and has the BINDER FILEUPLOAD
        /// entry. A missing file is copied whole from the tenant's template, and an existing one
        /// gets only the BINDER node added. Running it again changes nothing once the entry is
        /// there.
        /// </summary>
        private void prepareFileUploadConfiguration(string SolutionName)
        {
            XmlDocument xmlDocFuc=null;
            XPathDocument xpathdocFuc = null;
            XPathNavigator xpathNavFuc = null;
            StringBuilder sb = null;
            string fileUploadConfigurationPath = null;

            try
            {
                sb = new StringBuilder(50);

                String strSolutionPath;
                // A configured path, when one is returned, takes priority over the default file
                // name under the solution's configuration directory.
                strSolutionPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, null, "FileUploadConfiguration");
                if (!String.IsNullOrEmpty(strSolutionPath))
                {
                    fileUploadConfigurationPath = strSolutionPath;
                }
                else
                {
                    fileUploadConfigurationPath = ALSolutionCommon.GetConfigurationPath(TenantName, SolutionName) + @"\FileUploadConfiguration.xml";
                }

                sb = sb.Remove(0, sb.Length);
                // The template path is the installation directory followed by the tenant name and
                // a fixed path, with no separator added between the first two parts.
                sb.Append(ALSolutionCommon.GetInstallationDir() + TenantName + @"\Framework\SolutionFramework\Configuration\Xml\FileUploadConfiguration_Template.xml");
                // Without the template there is nothing to copy from, so the method returns
                // without creating or changing the solution file.
                if (!File.Exists(sb.ToString()))
                {
                    return;
                }
                // File.Copy here does not overwrite, and it runs only when the target does not
                // exist. The whole template, not just its BINDER entry, becomes the new
                // configuration.
                if (!File.Exists(fileUploadConfigurationPath))
                {
                    File.Copy(sb.ToString(), fileUploadConfigurationPath);
                    return;
                }
                xpathdocFuc = new XPathDocument(sb.ToString());
                // Only the BINDER entry is taken from the template. If the template has none, the
                // existing configuration is left as it is.
                xpathNavFuc = xpathdocFuc.CreateNavigator().SelectSingleNode("FILEUPLOADCONFIGURATION/FILEUPLOAD[@INSTANCENAME='BINDER']");

                if (xpathNavFuc == null)
                    return;

                xmlDocFuc = new XmlDocument();
                xmlDocFuc.Load(fileUploadConfigurationPath);

                // An existing BINDER entry is kept as is and never replaced by the template's
                // version, which keeps repeated calls from adding duplicates.
                if (xmlDocFuc.SelectSingleNode("FILEUPLOADCONFIGURATION/FILEUPLOAD[@INSTANCENAME='BINDER']") != null)
                    return;

                // The template node's XML is appended as the last child of the
                // FILEUPLOADCONFIGURATION root, and the file is saved back to the same path.
                xmlDocFuc.SelectSingleNode("FILEUPLOADCONFIGURATION").InnerXml += xpathNavFuc.OuterXml;
                xmlDocFuc.Save(fileUploadConfigurationPath);

                return;

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Copies the FormBuilder form files and FormConfiguration entries that belong to the old
        /// id so they appear under the new id. With DisplayText given, each copy's display text
        /// becomes the tenant's localized CopyOf_Object string built from it. Nothing is done if
        /// FormConfiguration.xml does not exist.
        /// </summary>
        private void CopyProcessandActivityForms(string str_SolutionName, string str_OldID, string str_NewID, string DisplayText, string str_Category)
        {
            string str_InstallationDir = null;
            StringBuilder stringbuilder_FormDir = null;
            XmlDocument xmldoc_FormConfig = null;
            XPathNodeIterator xpathnav_FormNodes = null;
            string str_FormNodeOuterXml = null;
            string str_FormNodeOuterXmls = null;
            StringBuilder stringbuilder_FormConfigPath = null;
            string[] str_FileNames = null;
            string strformcontent = null;
            string strformconfigcontent = null;
            StringDictionary sdReplaceDisplayText = new StringDictionary();

            try
            {
                str_InstallationDir = ALSolutionCommon.GetInstallationDir();
                stringbuilder_FormDir = new StringBuilder(50);
                // The folder is the installation directory followed by tenant, solution and the
                // fixed Configuration\XML\FormBuilder path, and it ends with a backslash so that
                // file names can be appended directly.
                stringbuilder_FormDir.AppendFormat("{0}{1}\\{2}\\Configuration\\XML\\FormBuilder\\", str_InstallationDir, TenantName, str_SolutionName);
                stringbuilder_FormConfigPath = new StringBuilder(50);
                stringbuilder_FormConfigPath.AppendFormat("{0}FormConfiguration.xml", stringbuilder_FormDir.ToString());
                if (File.Exists(stringbuilder_FormConfigPath.ToString()))
                {
                    xmldoc_FormConfig = new XmlDocument();
                    xmldoc_FormConfig.Load(stringbuilder_FormConfigPath.ToString());
                    // Only forms that are not built in, belong to the given category and have a
                    // Name starting with the old id are copied. Both values go through
                    // ToXPathStringLiteral so that quotes in them keep the expression valid.
                    xpathnav_FormNodes = xmldoc_FormConfig.CreateNavigator().Select("FormConfiguration/Form[@IsBuiltIn='FALSE' and @Category=" + ToXPathStringLiteral(str_Category) + " and starts-with(@Name," + ToXPathStringLiteral(str_OldID) + ")]");
                    // The loop walks the configuration as it was loaded into memory. Entries
                    // appended to the file inside the loop are not seen again and are not copied a
                    // second time.
                    while (xpathnav_FormNodes.MoveNext())
                    {
                        // The file scan runs once for each matching form node, so with two
                        // matching nodes each file whose name starts with the old id is rewritten
                        // twice to the same target.
                        str_FileNames = Directory.GetFiles(stringbuilder_FormDir.ToString(), str_OldID + "*", SearchOption.TopDirectoryOnly);
                        for (int i = 0; i < str_FileNames.Length; i++)
                        {
                            if (File.Exists(str_FileNames[i]))
                            {
                                str_FormNodeOuterXmls = str_FileNames[i];
                                strformcontent = File.ReadAllText(str_FormNodeOuterXmls);
                                if (strformcontent.Contains(str_OldID))
                                {
                                    // Every occurrence of the old id in the file text is replaced,
                                    // not just whole tokens. For example, with old id P1 and new
                                    // id P2, the text P10 also becomes P20.
                                    strformcontent = strformcontent.Replace(str_OldID, str_NewID);
                                    if (!string.IsNullOrEmpty(DisplayText))
                                    {
                                        // StringDictionary.Add throws on a key that already
                                        // exists, so the earlier ObjectName value is removed
                                        // before the new one is added.
                                        if (sdReplaceDisplayText.ContainsKey("ObjectName"))
                                            sdReplaceDisplayText.Remove("ObjectName");
                                        sdReplaceDisplayText.Add("ObjectName", DisplayText);
                                        // Every occurrence of DisplayText in the content is
                                        // replaced by the localized CopyOf_Object text, with
                                        // ObjectName filled in from DisplayText.
                                        strformcontent = strformcontent.Replace(DisplayText, Localization.GetString("ALResource", TenantName, "CopyOf_Object", sdReplaceDisplayText));
                                    }
                                }

                                // The target file name is the source path with the old id replaced
                                // by the new one. If the content did not contain the old id, it is
                                // written unchanged under the new name.
                                str_FormNodeOuterXml = str_FormNodeOuterXmls.Replace(str_OldID, str_NewID);
                                File.WriteAllText(str_FormNodeOuterXml, strformcontent);
                            }
                            strformcontent = null;
                        }
                        // The form node's XML gets the same id and display-text replacement as the
                        // files, so the new entry points to the new form.
                        str_FormNodeOuterXmls = xpathnav_FormNodes.Current.OuterXml;
                        str_FormNodeOuterXml = str_FormNodeOuterXmls.Replace(str_OldID, str_NewID);
                        if (!string.IsNullOrEmpty(DisplayText))
                        {
                            if (sdReplaceDisplayText.ContainsKey("ObjectName"))
                                sdReplaceDisplayText.Remove("ObjectName");
                            sdReplaceDisplayText.Add("ObjectName", DisplayText);
                            str_FormNodeOuterXml = str_FormNodeOuterXml.Replace(DisplayText, Localization.GetString("ALResource", TenantName, "CopyOf_Object", sdReplaceDisplayText));
                        }
                        // The configuration file is reread from disk on each pass, so entries
                        // appended in earlier passes are kept.
                        strformconfigcontent = File.ReadAllText(stringbuilder_FormConfigPath.ToString());
                        // Each new entry is added by replacing the closing root tag as text, which
                        // places it just before </FormConfiguration>.
                        strformconfigcontent = strformconfigcontent.Replace("</FormConfiguration>", str_FormNodeOuterXml + "</FormConfiguration>");
                        File.WriteAllText(stringbuilder_FormConfigPath.ToString(), strformconfigcontent);
                        strformconfigcontent = null;

                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        

        /// <summary>
        /// Checks each Field under the component's UniqueIdentifier against the facet's
        /// FIELDCOLLECTION. Fields that no longer exist are removed, kept fields are renumbered and
        /// their SchemaId is updated, and each change is reported through FoundWarning with
        /// IsWarning set to true. The component XML is changed in place.
        /// </summary>
        private void ValidateComponentUniqueIdentifier(XmlNode xmlNode_ComponentFacet, XPathNavigator xpathNav_FacetTypeInfo, ref bool IsError, ref bool IsWarning, string str_ProcessName)
        {
            XPathNavigator xpathNav_Field = null;
            XmlNode xmlnode_UniqueIdentifier = null;
            XmlNodeList nodelist_Fields = null;
            string str_FacetTypeName = null;
            string str_FieldName = null;

            string str_SchemaID = null;
            StringBuilder stringbuilder = null;
            StringDictionary sdReplaceTokens = null;
            int arrangement_order = 0;

            try
            {

                // The cast assumes the facet node is an element. The facet type name is used only
                // in the removed-field warning text.
                str_FacetTypeName = ((XmlElement)xmlNode_ComponentFacet).GetAttribute("FacetTypeName");
                xmlnode_UniqueIdentifier = xmlNode_ComponentFacet.SelectSingleNode("UniqueIdentifier");
                sdReplaceTokens = new System.Collections.Specialized.StringDictionary();
                if (xmlnode_UniqueIdentifier != null) //unique identifier is null if No fields currently in the decsriptor, so skip the iteration for ditto
                {
                    stringbuilder = new StringBuilder(100);
                    nodelist_Fields = xmlnode_UniqueIdentifier.SelectNodes("Field"); //one ore many FIELD nodes from the saved descriptor
                    foreach (XmlNode xmlnode_Field in nodelist_Fields)
                    {
                        // The tokens are cleared for each field because StringDictionary.Add
                        // throws when a key such as FIELDNAME is added twice.
                        sdReplaceTokens.Clear();
                        str_FieldName = xmlnode_Field.InnerText;
                        str_SchemaID = ((XmlElement)xmlnode_Field).GetAttribute("SchemaId");
                        //Search the fields from the actual descriptor
                        xpathNav_Field = xpathNav_FacetTypeInfo.SelectSingleNode("FIELDCOLLECTION/FIELD[FIELDNAME=" + ToXPathStringLiteral(str_FieldName) + "]");
                        // A field name missing from the current descriptor is dropped from the
                        // component XML and does not take up an Order number.
                        if (xpathNav_Field == null)
                        {
                            //Remove the FIEDL node from the form element XML
                            xmlnode_Field.ParentNode.RemoveChild(xmlnode_Field);
                            
                            // The builder is emptied so that each warning carries only its own
                            // message.
                            stringbuilder.Remove(0, stringbuilder.Length);
                            sdReplaceTokens.Add("FIELDNAME", str_FieldName);
                            sdReplaceTokens.Add("FACETNAME", str_FacetTypeName);
                            stringbuilder.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ComponentUIFieldRemoved", sdReplaceTokens));
                            FoundWarning(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ComponentUI"), stringbuilder.ToString(), str_ProcessName);
                            IsWarning = true;
                        }
                        else
                        {
                            // Order numbers run from 1 over the kept fields only. For example,
                            // with fields A, B and C where B is missing, A gets Order 1 and C gets
                            // Order 2.
                            arrangement_order++;
                            ((XmlElement)xmlnode_Field).SetAttribute("Order", arrangement_order.ToString());
                            // The SchemaId comparison ignores case, so ABC and abc count as equal
                            // and no warning is raised for them.
                            if (string.Compare(str_SchemaID, xpathNav_Field.SelectSingleNode("SCHEMAID").Value, true) != 0)
                            {
                                ((XmlElement)xmlnode_Field).SetAttribute("SchemaId", xpathNav_Field.SelectSingleNode("SCHEMAID").Value);
                                stringbuilder.Remove(0, stringbuilder.Length);
                                sdReplaceTokens.Add("FIELDNAME", str_FieldName);
                                stringbuilder.Append(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ComponentUISchemaIdChaged", sdReplaceTokens));

                                FoundWarning(Localization.GetString("ALErrorResource", TenantName, "ERR_PD_ValidateXPDL_ComponentUI"), stringbuilder.ToString(), str_ProcessName);
                                IsWarning = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Wraps a value as an XPath 1.0 string literal, which has no escape character, by choosing
        /// quotes the value does not contain.
        /// </summary>
        private static string ToXPathStringLiteral(string value)
        {
            // Null is treated as an empty string, giving ''.
            if (value == null)
                value = string.Empty;
            // A value with no apostrophe goes in single quotes. For example, abc gives 'abc'.
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            // A value with apostrophes but no double quotes goes in double quotes. For example,
            // O'Brien gives "O'Brien".
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            // A value with both kinds of quote is split at each apostrophe and rebuilt with
            // concat. For example, a'b"c gives concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

    }
}
