/*
 * Builds version requests for an entity as XML and sends them through OMInterface, using the user,
 * language and tenant inherited from ALBaseEngine. SaveVersion wraps the caller's XML in an ENTITY
 * UPDATEDATA operation that adds a VERSIONFACET under the named relationship. DeleteVersion sends
 * one FACET DELETE operation per comma-separated id. GetVersionDetails builds a SEARCH request
 * filtered by the entity key and the version id. On an exception, each method records it in
 * ALEngineError, logs the detailed exception XML under the tenant, and returns the error
 * collection XML instead of throwing.
 */
using System;
using System.Security;
using System.Text;

using Welbeza.Framework;
using Welbeza.Diagnostic;

namespace Welbeza.Services.Engines
{
    public class ALVersion : ALBaseEngine
    {
        #region VARIABLENTENT

        /// <summary>
        /// Holds the error collector for the catch blocks of DeleteVersion and GetVersionDetails,
        /// which assign a new instance each time; SaveVersion uses its own local of the same name
        /// instead.
        /// </summary>
        ALEngineError ALEngineErrorObj;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="UserID">UserID</param>
        /// <param name="Language">Language</param>
        /// <param name="TenantName">TenantName</param>
        public ALVersion(ulong UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }

        #endregion

        #region METHODS

        #region PUBLIC


        /// <summary>
        /// By passing the inputXML we can make versions multiple facets
        /// </summary>
        /// <param name="EntityName">EntityName</param>
        /// <param name="FilterKey">FilterKey</param>
        /// <param name="FilterValue">FilterValue</param>
        /// <param name="VersionFacetRelationShip">VersionFacet Relationship</param>
        /// <param name="LoginName">User's Login </param>
        /// <param name="Firstname">Users firstname </param>
        /// <param name="Lastname">Users Lastname</param>
        /// <param name="Comment">Version Comments</param>
        /// <param name="AdditionInfo">Additional Information</param>
        /// <param name="InputXML">InputXML</param>
        /// <returns>Resultant xml if the operation is successful or return error xml </returns>
        public string SaveVersion(string EntityName,
                                    string FilterKey, string FilterValue,
                                    string VersionFacetRelationShip, string LoginName,
                                    string Firstname, string Lastname,
                                    string Comment, string AdditionInfo,
                                    ref string InputXML)
        {
            string err = null;
            ALEngineError ALEngineErrorObj = null;
            System.Text.StringBuilder VersionString = null;
            OMInterface OM = null;
            string xmlResult = null;
            try
            {
                ALEngineErrorObj = new ALEngineError();
                DateTime CurrentTime = DateTime.Now;
                VersionString = new System.Text.StringBuilder();
                // The interface gets only UserID, Language and TenantName, not SessionID.
                OM = new OMInterface(UserID, Language, TenantName);
                VersionString.Append(@"<INPUTXML><TRANSACTION>False</TRANSACTION><OPERATION>");
                VersionString.Append(@"<OBJECTNAME>ENTITY</OBJECTNAME><METHOD>UPDATEDATA</METHOD><PARAM Name=""INPUTXML"">");
                // Only element values are encoded. EntityName, FilterKey and
                // VersionFacetRelationShip are upper-cased and used as element names as they are,
                // so they must already be valid XML names.
                ALSpecialCharHandling.EncodeSpecialCharacters(ref FilterValue);
                // With EntityName "plan", FilterKey "planid" and FilterValue "42", this appends
                // <PLAN><PLANID>42</PLANID>. The elements opened here and on the next line are
                // closed in reverse order by the last two appends.
                VersionString.AppendFormat(@"<{0}><{1}>{2}</{1}>", EntityName.ToUpper(), FilterKey.ToUpper(), FilterValue);
                VersionString.AppendFormat(@"<{0} TYPE=""RELATION"">", VersionFacetRelationShip.ToUpper());
                // All six parts come from the single CurrentTime read earlier, so they belong to
                // the same instant. The numbers are not zero-padded: 5 March at 09:07 gives
                // <DAY>5</DAY><MONTH>3</MONTH><HOUR>9</HOUR><MINUTE>7</MINUTE>.
                VersionString.AppendFormat(@"<VERSIONFACET><VERSIONDATE><DAY>{0}</DAY><MONTH>{1}</MONTH><YEAR>{2}</YEAR><HOUR>{3}</HOUR><MINUTE>{4}</MINUTE><SECOND>{5}</SECOND></VERSIONDATE>",
                                        CurrentTime.Day.ToString(), CurrentTime.Month.ToString(), CurrentTime.Year.ToString(), CurrentTime.Hour.ToString(), CurrentTime.Minute.ToString(), CurrentTime.Second.ToString());
                ALSpecialCharHandling.EncodeSpecialCharacters(ref LoginName);
                VersionString.AppendFormat(@"<CREATORLOGIN>{0}</CREATORLOGIN>", LoginName);
                ALSpecialCharHandling.EncodeSpecialCharacters(ref Firstname);
                VersionString.AppendFormat(@"<CREATORFIRSTNAME>{0}</CREATORFIRSTNAME>", Firstname);
                ALSpecialCharHandling.EncodeSpecialCharacters(ref Lastname);
                VersionString.AppendFormat(@"<CREATORLASTNAME>{0}</CREATORLASTNAME>", Lastname);
                ALSpecialCharHandling.EncodeSpecialCharacters(ref Comment);
                VersionString.AppendFormat(@"<COMMENTS>{0}</COMMENTS>", Comment);
                ALSpecialCharHandling.EncodeSpecialCharacters(ref AdditionInfo);
                VersionString.AppendFormat(@"<ADDITIONALINFO>{0}</ADDITIONALINFO>", AdditionInfo);
                // InputXML is inserted without encoding, so it becomes child markup of VERSIONDATA
                // and must itself be well-formed XML.
                VersionString.AppendFormat(@"<VERSIONDATA>{0}</VERSIONDATA></VERSIONFACET>", InputXML);
                VersionString.AppendFormat(@"</{0}>", VersionFacetRelationShip.ToUpper());
                VersionString.AppendFormat(@"</{0}></PARAM></OPERATION></INPUTXML>", EntityName.ToUpper());
                // The ref parameter is overwritten with the full request before Execute runs, so
                // afterwards the caller holds the wrapped request, or whatever Execute writes back
                // through the ref, not its original version data.
                InputXML = VersionString.ToString();
                err = OM.Execute(ref InputXML);
                // A non-null result from Execute is returned at once. Otherwise control reaches
                // the final return, where xmlResult is still null.
                if (err != null)
                {
                    xmlResult = err;
                    return (xmlResult);
                }
            }
            catch (Exception ex)
            {
                // The detailed exception XML goes only to the log. The caller receives the
                // collector's ErrorCollectionXML, which holds the entry appended here under the
                // SAVEVERSIONFAILED key.
                ALEngineErrorObj.AppendError("ENGINECOMMON_VERSION_SAVEVERSIONFAILED", this.GetType().ToString(), "SaveVersion", ex, null);
                err = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, err);
                err = ALEngineErrorObj.ErrorCollectionXML;
                xmlResult = err;
            }
            return xmlResult;
        }


        /// <summary>
        ///Delete the Version
        /// </summary>        
        /// <param name="CommaSeperatedVersionIDList">Comma seperated version id list</param>
        /// <returns>Resultant xml if the operation is successful or return error xml </returns>
        public string DeleteVersion(string CommaSeperatedVersionIDList)
        {
            OperationQueue OPQueueObj = null;
            Operation OperationObj = null;
            OMInterface OM = null;
            string[] VersionID = null;
            string InputXML = null;
            string err = null;
            string exceptionXml = null;

            try
            {
                OM = new OMInterface(UserID, Language, TenantName);
                // Splits on commas only, with no trimming or skipping of empty parts. "12,13"
                // gives "12" and "13", "12, 13" gives " 13" as the second id, and an empty string
                // still gives one empty id.
                VersionID = CommaSeperatedVersionIDList.Split(new char[] { ',' });

                foreach (string ID in VersionID)
                {
                    // A separate Operation and OperationQueue are built for each id, with the
                    // queue constructed with false. This sends one request per id rather than one
                    // request for the whole list.
                    OperationObj = new Operation("FACET", "DELETE");
                    OperationObj.AddParameter("FACETID", ID);
                    OperationObj.AddParameter("FACETTYPENAME","VERSIONFACET");
                    OPQueueObj = new OperationQueue(false);
                    OPQueueObj.AddOperation(OperationObj);
                    InputXML = OPQueueObj.Xml;
                    // err is overwritten on every pass, so only the result of the last id's
                    // Execute is returned. An exception partway through leaves the earlier ids
                    // already sent and returns the error XML instead.
                    err = OM.Execute(ref InputXML);
                }
            }
            catch (Exception ex)
            {
                // A new collector is assigned to the instance field on each failure, so the
                // returned collection holds only this failure.
                ALEngineErrorObj = new ALEngineError();
                ALEngineErrorObj.AppendError("ENGINECOMMON_VERSION_DELETEVERSIONFAILED", this.GetType().ToString(), "DeleteVersion", ex, null);
                exceptionXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName,exceptionXml);
                exceptionXml = ALEngineErrorObj.ErrorCollectionXML;
                return (exceptionXml);
            }
            return err;
        }

        /// <summary>
        /// Get the version details
        /// </summary>
        /// <param name="EntityTypeName"> EntityTypeName</param>
        /// <param name="FilterKey"> FilterKey </param>
        /// <param name="FilterValue">FilterValue </param>
        /// <param name="VersionFacetRelationShip">VersionFacet Relationship</param>
        /// <param name="VersionID">VersionID</param>
        /// <param name="VersionXML">Version XML to be retrived</param>
        /// <returns>Resultant xml if the operation is successful or return error xml </returns>
        public string GetVersionDetails(string EntityTypeName ,string FilterKey,string FilterValue,
                                                  string VersionFacetRelationShip,
                                                  string VersionID,ref string VersionXML)
        {

            string err = null;
            try
            {

                OMInterface OM = null;
                System.Text.StringBuilder GetVersionDetailsXML = null;
                GetVersionDetailsXML = new System.Text.StringBuilder();
                // Text and attribute values are passed through SecurityElement.Escape because they
                // are placed directly into the markup. SessionID and UserID are numbers and are
                // inserted as they are. The search asks for at most 1000 results, with
                // authorization not required. It selects the field PLAID under the alias PLANID,
                // filters the entity by FilterKey equal to FilterValue, and filters the
                // relationship by VERSIONID equal to VersionID, all case-insensitive.
                GetVersionDetailsXML.AppendFormat(@"<SEARCH>
										<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>
										<TARGETOBJECT>{4}</TARGETOBJECT>
										<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
										<MAXRESULTSIZE>1000</MAXRESULTSIZE>
										<AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
										<TARGETENTITY>
											<PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>PLAID</FIELDNAME>
                                                    <ALIAS>PLANID</ALIAS>
                                                </EXPRESSION>
                                            </SELECTLIST>
											<FILTERLIST>
												<FILTER>
													<EXPRESSION>{5}</EXPRESSION>
													<OPERATOR>EQUALTO</OPERATOR>
													<EXPRESSIONVALUE>{6}</EXPRESSIONVALUE>
													<ISCASESENSITIVE>False</ISCASESENSITIVE>
												</FILTER>
											</FILTERLIST>
                                            <RELATIONSHIP NAME='{7}'>
                                                                <FILTERLIST>
			                                                        <FILTER>
				                                                        <EXPRESSION>VERSIONID</EXPRESSION>
				                                                        <OPERATOR>EQUALTO</OPERATOR>
				                                                        <EXPRESSIONVALUE>{8}</EXPRESSIONVALUE>
				                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                        </FILTER>
		                                                        </FILTERLIST>
		                                                    </RELATIONSHIP>
											</TARGETENTITY>
									</SEARCH>
									",
                                                            SessionID, UserID, SecurityElement.Escape(TenantName), SecurityElement.Escape(Language),
                                                            SecurityElement.Escape(EntityTypeName), SecurityElement.Escape(FilterKey), SecurityElement.Escape(FilterValue),
                                                            SecurityElement.Escape(VersionFacetRelationShip), SecurityElement.Escape(VersionID));
                OM = new OMInterface(UserID, Language, TenantName);
                // GetHierarchialData fills VersionXML through the ref parameter. Its string result
                // is passed back unchanged.
                err = OM.GetHierarchialData(GetVersionDetailsXML.ToString(), ref VersionXML);
                return err;
            }
            catch (Exception ex)
            {
                // Follows the same pattern as the other methods: it appends an error entry, logs
                // the detailed exception XML under the tenant, and returns the collection XML
                // instead of rethrowing.
                ALEngineErrorObj = new ALEngineError();
                ALEngineErrorObj.AppendError("ENGINECOMMON_VERSION_DELETEVERSIONFAILED", this.GetType().ToString(), "DeleteVersion", ex, null);
                string exceptionXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, exceptionXml);
                exceptionXml = ALEngineErrorObj.ErrorCollectionXML;
                return (exceptionXml);
            }

        }


        #endregion

        #endregion METHODS

    }
}
