/*
 * Permanently deletes items that sit in the recycle bin: sections, digital assets and collections.
 * MarkAllForPermanentDelete reads every recycled item and turns the result into an ID-collection
 * XML, which it hands to MarkForPermanentDelete. MarkForPermanentDelete re-reads the named items
 * and adds the deleted descendant sections, assets and collections of any chosen section. It then
 * sends one batch update that sets MARKEDASDELETED to 2 on all of them and, when the tenant has
 * audits enabled, stamps one audit entry. Both methods return null on success or an
 * error-collection XML string on failure, and they share the engine's error object and interface
 * fields.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Text;
using System.Collections;

using Welbeza.Framework;
using Welbeza.Diagnostic;

namespace Welbeza.Services.Engines.DAMEngine
{
    /// <summary>
    /// Engine built per session from a user ID, language and tenant name, which its methods read
    /// back through this.UserID, this.Language and this.TenantName; this.SessionID is also read,
    /// for logging and auditing. Every field other than the error object and the common-functions
    /// helper is reassigned inside the methods, so values left over from an earlier call do not
    /// carry into the next one.
    /// </summary>
    public class RecycleBin : ALBaseEngine
    {

        private const ulong EveryOneID = 500;

        /// <summary>
        /// Queue built in MarkForPermanentDelete to carry the single batch-update operation; its
        /// serialized XML is what gets executed.
        /// </summary>
        private OperationQueue QMQueueObj;

        /// <summary>
        /// The ENTITY/BATCHUPDATE operation placed on the queue, with the delete XML attached as
        /// its INPUTXML parameter.
        /// </summary>
        private Operation OperObj;

        /// <summary>
        /// Re-created at the start of each public method from the session values; it runs both the
        /// hierarchical searches and the final queue execution.
        /// </summary>
        private Welbeza.Framework.OMInterface OMIObj;

        /// <summary>
        /// Holds the error XML returned by the most recent collaborator call, where null means that
        /// call succeeded. Both methods write to it, so the result of the nested
        /// MarkForPermanentDelete call replaces whatever MarkAllForPermanentDelete stored before.
        /// </summary>
        private string ErrorXML;

        // OperationXML contain the XML string for updating or inserting the records in the DB.

        private string OperationXML;

        /// <summary>
        /// Created once in the constructor and shared by both methods. On every failure path a
        /// code, the class name, the method name and either the caught exception or the inner error
        /// XML are appended to it, and its ErrorCollectionXML becomes the return value.
        /// </summary>
        private ALEngineError ALEngineErrorObj;

        /// <summary>
        /// Supplies the administrator check that guards both methods and the tenant-setting lookup
        /// that decides whether auditing happens.
        /// </summary>
        private CommonFunctions CommonFunctionsObj;

        #region         RecycleBinEngine - Constructor

        /// <summary>
        /// The default constructor with the UserID, Language and TenantName
        /// Receives the user ID, language and tenant name from Session.
        /// </summary>
        /// <param name="UserID">UserID is unsigned long type (UInt 64).</param>
        /// <param name="Language">Language is string type.</param>
        /// <param name="TenantName">TenantName is string type.</param>

        public RecycleBin(ulong UserID, string Language, string TenantName) :
            base(UserID, Language, TenantName)
        {
            // A single error object per engine instance, so a failure inside the nested
            // MarkForPermanentDelete and the wrapping error added by its caller are appended to
            // the same object.
            ALEngineErrorObj = new ALEngineError();

            // Built from the same user, language and tenant that were passed to the base
            // constructor, so the admin check and setting lookups run for the session user.
            CommonFunctionsObj = new CommonFunctions(UserID, Language, TenantName);

        }
        #endregion

        /// <summary>
        /// Permanently deletes all the contents from the REcyclebin.
        /// </summary>
        /// <returns>Returns XML string (Success: returns null. Failure: returns error XML string).</returns>
        public string MarkAllForPermanentDelete()
        {
            // Instance variable to determine whether a user is admin or belongs to the 'Administrator' group.
            bool IsAdminOrAdministratorGroup = false;
            // Stays null on the success path; the method returns null when there is nothing to
            // delete or when the deletion succeeds.
            string ErrorReturn = null;

            // String builder to build the search XML which will be used to get the list of ID's from Recyclebin.
            StringBuilder SBSearchXML = null;

            // XML string which will contain the IDCollection XML generated with the retrieved results.
            string RecyclebinData = null;
            // Reader and navigator over the recycle-bin search result, which is expected to be
            // rooted at RECYCLEBINCOLLECTION/RECYCLEBIN.
            XPathDocument IDCollectionXMLDocObj = null;
            XPathNavigator IDCollectionXMLNavigatorObj = null;

            // Instance variables required to retrieve the Id values from the resultant XML.
            XPathNodeIterator NodesObj = null;
            // Reset to an empty string before each item kind, so the first ID of that kind gets no
            // leading comma and each later ID gets one.
            string ListSeperator = null;
            StringBuilder SBPermanentDeleteXML = null;

            // Any exception thrown below, including malformed result XML, is caught at the end and
            // converted into error-collection XML rather than propagated.
            try
            {
                // A fresh interface object bound to this session's user, language and tenant.
                OMIObj = new Welbeza.Framework.OMInterface(this.UserID, this.Language, this.TenantName);

                // The following code will check whether the user is admin or belongs to the 'Administrator' user group.
                if ((ErrorXML = CommonFunctionsObj.CheckWhetherUserIsAdminOrBelongsToAdministratorGroup(ref IsAdminOrAdministratorGroup)) == null)
                {
                    // The check itself succeeded but the user is neither an admin nor in the
                    // Administrator group, so the method refuses before reading anything.
                    if (IsAdminOrAdministratorGroup == false)
                    {
                        ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_USER_NOT_ADMIN_OR_IN_ADMINISTATOR_GROUP", this.GetType().ToString(), "MarkAllForPermanentDelete", null, null);
                        return ALEngineErrorObj.ErrorCollectionXML;
                    }
                }
                else
                {
                    // The admin check returned an error; its XML is passed as the inner error of
                    // the new entry.
                    ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_CHECK_WHETHER_USER_IS_ADMIN_FAILED", this.GetType().ToString(), "MarkAllForPermanentDelete", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                // Declaring a new instance of String Builder for constructing the search XML which to be passed to the Queue.
                SBSearchXML = new StringBuilder(512);

                // Searches the RECYCLEBIN entity with authorization not required. The RECYCLEBINID
                // not-equal-to-0 filter selects the recycle-bin rows, and only RECYCLEBINID is
                // projected. The session values are formatted into the SESSIONINFO attributes.
                SBSearchXML.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>RECYCLEBIN</TARGETOBJECT>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}'/>
                                                    <TARGETENTITY>
                                                        <FILTERLIST>
	                                                        <FILTER>
	                                                            <EXPRESSION>RECYCLEBINID</EXPRESSION>
	                                                            <OPERATOR>NOTEQUALTO</OPERATOR>
	                                                            <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
	                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
		                                                    <EXPRESSION>
			                                                    <FIELDNAME>RECYCLEBINID</FIELDNAME>
			                                                    <ALIAS>RECYCLEBINID</ALIAS>
		                                                    </EXPRESSION>
	                                                    </SELECTLIST>", this.UserID, this.TenantName, this.Language);

                // Related sections are filtered to MARKEDASDELETED = 1, so only sections currently
                // sitting in the recycle bin are returned, and only their SECTIONID is selected.
                SBSearchXML.Append(@"      <RELATIONSHIP NAME='RECYCLEBIN_SECTION'>
		                                                <FILTERLIST>
			                                                <FILTER>
				                                                <EXPRESSION>MARKEDASDELETED</EXPRESSION>
				                                                <OPERATOR>EQUALTO</OPERATOR>
				                                                <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
			                                                <EXPRESSION>
				                                                <FIELDNAME>SECTIONID</FIELDNAME>
				                                                <ALIAS>SECTIONID</ALIAS>
			                                                </EXPRESSION>                                                                
		                                                </SELECTLIST>
                                                </RELATIONSHIP>
                                                            ");


                // Same filter for digital assets: only assets with MARKEDASDELETED = 1 are
                // returned, each with just its DIGITALASSETID.
                SBSearchXML.Append(@"      <RELATIONSHIP NAME='RECYCLEBIN_DIGITALASSET'>
		                                                <FILTERLIST>
			                                                <FILTER>
				                                                <EXPRESSION>MARKEDASDELETED</EXPRESSION>
				                                                <OPERATOR>EQUALTO</OPERATOR>
				                                                <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
			                                                <EXPRESSION>
				                                                <FIELDNAME>DIGITALASSETID</FIELDNAME>
				                                                <ALIAS>DIGITALASSETID</ALIAS>
			                                                </EXPRESSION>                                                               
                                                        </SELECTLIST>                                                           
                                                </RELATIONSHIP>");

                // Same filter for collections: only collections with MARKEDASDELETED = 1 are
                // returned, each with just its COLLECTIONID.
                SBSearchXML.Append(@"      <RELATIONSHIP NAME='RECYCLEBIN_COLLECTION'>
		                                                <FILTERLIST>
			                                                <FILTER>
				                                                <EXPRESSION>MARKEDASDELETED</EXPRESSION>
				                                                <OPERATOR>EQUALTO</OPERATOR>
				                                                <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
			                                                <EXPRESSION>
				                                                <FIELDNAME>COLLECTIONID</FIELDNAME>
				                                                <ALIAS>COLLECTIONID</ALIAS>
			                                                </EXPRESSION>                                                                
                                                        </SELECTLIST>                                                           
                                                </RELATIONSHIP>");

                // Closes the target entity and the search so the XML is well formed before it is
                // sent.
                SBSearchXML.Append(@"    </TARGETENTITY>
                                        </SEARCH>");

                // GetHierarchialData fills RecyclebinData through the ref argument; a non-null
                // return is an error, and the method stops without deleting anything.
                if ((ErrorXML = OMIObj.GetHierarchialData(SBSearchXML.ToString(), ref RecyclebinData)) != null)
                {
                    ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_RECYCLEBIN_READ_FAILED", this.GetType().ToString(), "MarkAllForPermanentDelete", null, ErrorXML);
                    ErrorReturn = ALEngineErrorObj.ErrorCollectionXML;
                    return ErrorReturn;
                }
                else
                {
                    // The result nests each item under
                    // RECYCLEBINCOLLECTION/RECYCLEBIN/<relationship name>/<entity>, which is the
                    // shape the XPath expressions below rely on.
                    IDCollectionXMLDocObj = new XPathDocument(new System.IO.StringReader(RecyclebinData));
                    IDCollectionXMLNavigatorObj = IDCollectionXMLDocObj.CreateNavigator();

                    // When not one section, asset or collection is in the bin, there is nothing to
                    // delete. The method returns null (success) without calling
                    // MarkForPermanentDelete.
                    if (IDCollectionXMLNavigatorObj.SelectSingleNode("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_SECTION/SECTION") == null &&
                        IDCollectionXMLNavigatorObj.SelectSingleNode("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_DIGITALASSET/DIGITALASSET") == null &&
                        IDCollectionXMLNavigatorObj.SelectSingleNode("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_COLLECTION/COLLECTION") == null)
                    {
                        return null;
                    }

                    // Builds the ID-collection shape that MarkForPermanentDelete reads, with each
                    // kind's IDs joined by commas inside a single element. For example, sections
                    // 12 and 15 plus asset 40 give
                    // <IDCOLLECTION><SECTIONIDCOLLECTION><SECTIONID>12,15</SECTIONID></SECTIONIDCOLLECTION><DIGITALASSETIDCOLLECTION><DIGITALASSETID>40</DIGITALASSETID></DIGITALASSETIDCOLLECTION></IDCOLLECTION>.
                    SBPermanentDeleteXML = new StringBuilder(500);
                    SBPermanentDeleteXML.Append(@"<IDCOLLECTION>");

                    NodesObj = IDCollectionXMLNavigatorObj.Select("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_SECTION/SECTION");
                    // A kind with no nodes is left out entirely, so MarkForPermanentDelete leaves
                    // that kind's ID builder null and skips it in every search and in the delete.
                    if (NodesObj.Count > 0)
                    {
                        ListSeperator = "";
                        SBPermanentDeleteXML.Append(@"<SECTIONIDCOLLECTION><SECTIONID>");
                        while (NodesObj.MoveNext())
                        {
                            // Each SECTION node is expected to carry a SECTIONID child; the
                            // separator is empty for the first ID and a comma afterwards.
                            SBPermanentDeleteXML.AppendFormat("{0}{1}", ListSeperator, NodesObj.Current.SelectSingleNode("SECTIONID").Value);
                            ListSeperator = ",";
                        }
                        SBPermanentDeleteXML.Append(@"</SECTIONID></SECTIONIDCOLLECTION>");
                    }

                    NodesObj = IDCollectionXMLNavigatorObj.Select("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_DIGITALASSET/DIGITALASSET");
                    if (NodesObj.Count > 0)
                    {
                        ListSeperator = "";
                        SBPermanentDeleteXML.Append(@"<DIGITALASSETIDCOLLECTION><DIGITALASSETID>");
                        while (NodesObj.MoveNext())
                        {
                            // Appends each asset ID in the same comma-joined way, so two assets 40
                            // and 41 produce "40,41".
                            SBPermanentDeleteXML.AppendFormat("{0}{1}", ListSeperator, NodesObj.Current.SelectSingleNode("DIGITALASSETID").Value);
                            ListSeperator = ",";
                        }
                        SBPermanentDeleteXML.Append(@"</DIGITALASSETID></DIGITALASSETIDCOLLECTION>");
                    }

                    NodesObj = IDCollectionXMLNavigatorObj.Select("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_COLLECTION/COLLECTION");
                    if (NodesObj.Count > 0)
                    {
                        ListSeperator = "";
                        SBPermanentDeleteXML.Append(@"<COLLECTIONIDCOLLECTION><COLLECTIONID>");
                        while (NodesObj.MoveNext())
                        {
                            // Appends each collection ID in the same comma-joined way inside the
                            // COLLECTIONID element.
                            SBPermanentDeleteXML.AppendFormat("{0}{1}", ListSeperator, NodesObj.Current.SelectSingleNode("COLLECTIONID").Value);
                            ListSeperator = ",";
                        }
                        SBPermanentDeleteXML.Append(@"</COLLECTIONID></COLLECTIONIDCOLLECTION>");
                    }

                    SBPermanentDeleteXML.Append("</IDCOLLECTION>");

                    // Hands the list to MarkForPermanentDelete, which repeats the admin check,
                    // expands section descendants, runs the batch update and writes the audit. Any
                    // error it returns is wrapped under a content-deletion-failed entry.
                    if ((ErrorXML = MarkForPermanentDelete(SBPermanentDeleteXML.ToString())) != null)
                    {
                        ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_CONTENT_DELETION_FAILED", this.GetType().ToString(), "MarkAllForPermanentDelete", null, ErrorXML);
                        ErrorReturn = ALEngineErrorObj.ErrorCollectionXML;
                        return ErrorReturn;
                    }
                    else
                    {
                        // ErrorXML is null on this branch, so this returns null to signal success.
                        return ErrorXML;
                    }
                }
            }
            catch (Exception e)
            {
                // The prepared exception XML is logged for the tenant; the returned value is the
                // error collection with the exception attached, not the logged XML.
                ErrorReturn = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, ErrorReturn);
                ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_EXCEPTION_CONTENT_DELETION_FAILED", this.GetType().ToString(), "MarkAllForPermanentDelete", e, null);
                ErrorReturn = ALEngineErrorObj.ErrorCollectionXML;
                return ErrorReturn;
            }
        }

        /// <summary>
        /// Takes XML whose root element can have any name and whose SECTIONIDCOLLECTION/SECTIONID,
        /// DIGITALASSETIDCOLLECTION/DIGITALASSETID and COLLECTIONIDCOLLECTION/COLLECTIONID elements
        /// each hold comma-separated IDs. It sets MARKEDASDELETED to 2 on those items and on
        /// deleted descendants of the listed sections, optionally stamps an audit, and returns null
        /// on success or error-collection XML on failure.
        /// </summary>
        public string MarkForPermanentDelete(string IDListXML)
        {
            // Instance variable to determine whether a user is admin or belongs to the 'Administrator' group.
            bool IsAdminOrAdministratorGroup = false;
            string ErrorReturn = null;

            // Instance variables to hold the Id to be Permanently deleted.
            StringBuilder SBSectionId = null;
            // A builder that stays null means the input named no IDs of that kind; null is checked
            // before every search fragment and delete element, and the asset and collection
            // builders may still be created later from section descendants.
            StringBuilder SBDigitalAssetId = null;
            StringBuilder SBCollectionId = null;

            // ListSeperatorObj will contain the list seperator ',' which will be put between id's, appended to the StringBuilder
            // objects.
            string ListSeperatorObj = null;

            // XPathDocument object to read and navigate through the IDLIstXML document.
            XPathDocument IDCollectionXMLDocObj = null;
            // Navigator over the caller's ID list; it is used only to seed the three ID builders.
            XPathNavigator IDCollectionXMLNavigatorObj = null;

            // String builder to build the search XML which will be used to get the list of ID's from Recyclebin.
            StringBuilder SBSearchXML = null;


            // XML string which will contain the IDCollection XML generated with the retrieved results.
            string RecyclebinData = null;

            ///String builder instances for obtaining the affected records for deletion
            XPathDocument IDParentXMLDocObj = null;
            // Navigator over the recycle-bin search result. When sections were given, it is later
            // replaced by the descendant-section search result.
            XPathNavigator IDParentXMLNavigatorObj = null;
            // Created only when audits are enabled. Every later append and the final stamp check
            // the same setting, so the builder is never touched while it is null.
            StringBuilder SBAuditXML = null;
            string AuditsEnabled = null;
            // Holds the ID of the item currently being written to the audit, whether a section,
            // asset or collection ID.
            string RecyclebinId = null;
            string DeleteXML = null;
            string EntityName = null;
            string Path = null;
            XPathNodeIterator NodesObjAudit = null;
            // Created only after the batch update succeeds and audits are enabled.
            Welbeza.Services.Engines.AuditsEngine.Audits AuditsEngineObj = null;

            XPathNodeIterator SectionCollectionIterator = null;
            XPathNodeIterator DigitalAssetCollectionIterator = null;
            XPathNodeIterator CollectionCollectionIterator = null;
            XPathNodeIterator ParentPathIterator = null;

            // The section in the child search result that contains a given asset or collection,
            // looked up to take its PATH for the audit entry.
            XPathNavigator ParentCollectionSectionNavigator = null;

            // Distinct section IDs found directly in the recycle-bin result. The descendant pass
            // uses them to skip sections that are already in SBSectionId, so no section ID is
            // appended twice.
            System.Collections.Specialized.StringCollection SIDCollection = null;

            try
            {
                // Start-of-call log entry for the tenant and session; a matching end entry is
                // written just before the success return.
                Welbeza.ALCommon.WriteLog(this.TenantName, "DAM", "DAMEngine", this.SessionID.ToString(), "MarkForPermanentDelete Call Start");
                
                // A fresh interface object for this call. It replaces any instance left by
                // MarkAllForPermanentDelete, with the same session values.
                OMIObj = new Welbeza.Framework.OMInterface(this.UserID, this.Language, this.TenantName);

                // One builder serves both the recycle-bin search and the descendant-section
                // search; it is cleared before the second is built.
                SBSearchXML = new StringBuilder(1024);
                SIDCollection = new System.Collections.Specialized.StringCollection();


                // The following code will check whether the user is admin or belongs to the 'Administrator' user group.
                if ((ErrorXML = CommonFunctionsObj.CheckWhetherUserIsAdminOrBelongsToAdministratorGroup(ref IsAdminOrAdministratorGroup)) == null)
                {
                    // Same gate as in MarkAllForPermanentDelete, repeated here because this method
                    // is public and can be called directly with any ID list.
                    if (IsAdminOrAdministratorGroup == false)
                    {
                        ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_USER_NOT_ADMIN_OR_IN_ADMINISTATOR_GROUP", this.GetType().ToString(), "MarkForPermanentDelete", null, null);
                        return ALEngineErrorObj.ErrorCollectionXML;
                    }
                }
                else
                {
                    ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_CHECK_WHETHER_USER_IS_ADMIN_FAILED", this.GetType().ToString(), "MarkForPermanentDelete", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                // Parses the caller's XML; input that is not well formed throws and ends in the
                // exception handler.
                IDCollectionXMLDocObj = new XPathDocument(new System.IO.StringReader(IDListXML));
                IDCollectionXMLNavigatorObj = IDCollectionXMLDocObj.CreateNavigator();

                // Prepare the Section, DigitalAsset and Collection Id strings by fetching the Id's from the IDListXML.
                // These will be the base string for generating the dependent Id records.
                if (IDCollectionXMLNavigatorObj.SelectSingleNode("*/SECTIONIDCOLLECTION/SECTIONID") != null)
                {
                    SBSectionId = new StringBuilder(512);
                    SBSectionId.Append(IDCollectionXMLNavigatorObj.SelectSingleNode("*/SECTIONIDCOLLECTION/SECTIONID").Value);
                }
                if (IDCollectionXMLNavigatorObj.SelectSingleNode("*/DIGITALASSETIDCOLLECTION/DIGITALASSETID") != null)
                {
                    // Starting asset list taken from the caller's XML as the full comma-joined
                    // text.
                    SBDigitalAssetId = new StringBuilder(512);
                    SBDigitalAssetId.Append(IDCollectionXMLNavigatorObj.SelectSingleNode("*/DIGITALASSETIDCOLLECTION/DIGITALASSETID").Value);
                }
                if (IDCollectionXMLNavigatorObj.SelectSingleNode("*/COLLECTIONIDCOLLECTION/COLLECTIONID") != null)
                {
                    // Starting collection list taken from the caller's XML as the full
                    // comma-joined text.
                    SBCollectionId = new StringBuilder(512);
                    SBCollectionId.Append(IDCollectionXMLNavigatorObj.SelectSingleNode("*/COLLECTIONIDCOLLECTION/COLLECTIONID").Value);
                }

                // Same recycle-bin base search as in MarkAllForPermanentDelete. Here the
                // relationships filter by the caller's IDs and project names and paths, not by
                // MARKEDASDELETED.
                SBSearchXML.AppendFormat(@"<SEARCH>
	                                                <TARGETOBJECT>RECYCLEBIN</TARGETOBJECT>
	                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}'/>
	                                                <TARGETENTITY>
                                                        <FILTERLIST>
	                                                        <FILTER>
		                                                        <EXPRESSION>RECYCLEBINID</EXPRESSION>
		                                                        <OPERATOR>NOTEQUALTO</OPERATOR>
		                                                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
		                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                        </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
			                                                <EXPRESSION>
				                                                <FIELDNAME>RECYCLEBINID</FIELDNAME>
				                                                <ALIAS>RECYCLEBINID</ALIAS>
			                                                </EXPRESSION>
		                                                </SELECTLIST>", this.UserID, this.TenantName, this.Language);

                // If the Section ID is present in the passed in IDListXML then select all the contents based on parents present in recyclebin else the part of the xml is ignored.
                if (SBSectionId != null)
                {
                    // The comma-joined list is wrapped in parentheses for the IN filter, so
                    // "12,15" becomes "(12,15)". NAME and PATH are selected for the audit items,
                    // and PATH also drives the descendant search.
                    SBSearchXML.AppendFormat(@"      <RELATIONSHIP NAME='RECYCLEBIN_SECTION'>
			                                            <FILTERLIST>
				                                            <FILTER>
					                                            <EXPRESSION>SECTIONID</EXPRESSION>
					                                            <OPERATOR>IN</OPERATOR>
					                                            <EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>SECTIONID</FIELDNAME>
					                                            <ALIAS>SECTIONID</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>NAME</FIELDNAME>
					                                            <ALIAS>NAME</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>PATH</FIELDNAME>
					                                            <ALIAS>PATH</ALIAS>
				                                            </EXPRESSION>
			                                            </SELECTLIST>
                                                        </RELATIONSHIP>
                                                            ", SBSectionId.ToString());
                }

                // If the DigitalAsset ID is present in the passed in IDListXML then select all the contents based on parents present in recyclebin else the part of the xml is ignored.
                if (SBDigitalAssetId != null)
                {
                    // Returns the listed assets with their names. The nested SECTION_DIGITALASSET
                    // relationship brings back the owning section's ID, name and path, and that
                    // path is what the audit records for each asset.
                    SBSearchXML.AppendFormat(@"      <RELATIONSHIP NAME='RECYCLEBIN_DIGITALASSET'>
			                                            <FILTERLIST>
				                                            <FILTER>
					                                            <EXPRESSION>DIGITALASSETID</EXPRESSION>
					                                            <OPERATOR>IN</OPERATOR>
					                                            <EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>DIGITALASSETID</FIELDNAME>
					                                            <ALIAS>DIGITALASSETID</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>NAME</FIELDNAME>
					                                            <ALIAS>NAME</ALIAS>
				                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        <RELATIONSHIP NAME='SECTION_DIGITALASSET'>
                                                            <SELECTLIST>
				                                                <EXPRESSION>
					                                                <FIELDNAME>SECTIONID</FIELDNAME>
					                                                <ALIAS>SECTIONID</ALIAS>
				                                                </EXPRESSION>
                                                                <EXPRESSION>
					                                                <FIELDNAME>NAME</FIELDNAME>
					                                                <ALIAS>NAME</ALIAS>
				                                                </EXPRESSION>
                                                                <EXPRESSION>
					                                                <FIELDNAME>PATH</FIELDNAME>
					                                                <ALIAS>PATH</ALIAS>
				                                                </EXPRESSION>
			                                                </SELECTLIST>
                                                        </RELATIONSHIP>
                                                        </RELATIONSHIP>", SBDigitalAssetId.ToString());
                }

                // If the Collection ID is present in the passed in IDListXML then select all the contents based on parents present in recyclebin else the part of the xml is ignored.
                if (SBCollectionId != null)
                {
                    // Same pattern for collections: the listed IDs via IN, plus the owning
                    // section's path through SECTION_COLLECTION for the audit.
                    SBSearchXML.AppendFormat(@"      <RELATIONSHIP NAME='RECYCLEBIN_COLLECTION'>
			                                            <FILTERLIST>
				                                            <FILTER>
					                                            <EXPRESSION>COLLECTIONID</EXPRESSION>
					                                            <OPERATOR>IN</OPERATOR>
					                                            <EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>COLLECTIONID</FIELDNAME>
					                                            <ALIAS>COLLECTIONID</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>NAME</FIELDNAME>
					                                            <ALIAS>NAME</ALIAS>
				                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        <RELATIONSHIP NAME='SECTION_COLLECTION'>
                                                            <SELECTLIST>
				                                                <EXPRESSION>
					                                                <FIELDNAME>SECTIONID</FIELDNAME>
					                                                <ALIAS>SECTIONID</ALIAS>
				                                                </EXPRESSION>
                                                                <EXPRESSION>
					                                                <FIELDNAME>NAME</FIELDNAME>
					                                                <ALIAS>NAME</ALIAS>
				                                                </EXPRESSION>
                                                                <EXPRESSION>
					                                                <FIELDNAME>PATH</FIELDNAME>
					                                                <ALIAS>PATH</ALIAS>
				                                                </EXPRESSION>
			                                                </SELECTLIST>
                                                        </RELATIONSHIP>
                                                        </RELATIONSHIP>", SBCollectionId.ToString());
                }

                SBSearchXML.Append(@"    </TARGETENTITY>
                                        </SEARCH>");



                // A read failure stops the method before any record is changed or any audit is
                // written.
                if ((ErrorXML = OMIObj.GetHierarchialData(SBSearchXML.ToString(), ref RecyclebinData)) != null)
                {
                    ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_RECYCLEBIN_READ_FAILED", this.GetType().ToString(), "MarkForPermanentDelete", null, ErrorXML);
                    ErrorReturn = ALEngineErrorObj.ErrorCollectionXML;
                    return ErrorReturn;
                }
                else
                {
                    // Expected to be rooted at RECYCLEBINCOLLECTION/RECYCLEBIN, as the audit XPath
                    // expressions below assume.
                    IDParentXMLDocObj = new XPathDocument(new System.IO.StringReader(RecyclebinData));
                    IDParentXMLNavigatorObj = IDParentXMLDocObj.CreateNavigator();

                    // Any error returned by the setting lookup is not checked; auditing happens
                    // only when the value, upper-cased, equals "TRUE", so "true" and "True" also
                    // enable it.
                    CommonFunctionsObj.GetTenantSetting(TenantName, "AUDITSSETTINGS/AUDITSENABLED", ref AuditsEnabled);
                    if (!String.IsNullOrEmpty(AuditsEnabled) && AuditsEnabled.ToUpper() == "TRUE")
                    {
                        // Audit header naming the acting user and session, with a fixed
                        // description.
                        SBAuditXML = new StringBuilder();
                        SBAuditXML.Append(@"<AUDITLOG>");
                        SBAuditXML.Append(@"<AUDITLOG_USER TYPE=""RELATION"">" + UserID + "</AUDITLOG_USER>");
                        SBAuditXML.Append(@"<SESSIONID>" + SessionID + "</SESSIONID>");
                        SBAuditXML.Append(@"<LOGDESCRIPTION>Delete content permanently</LOGDESCRIPTION>");

                        // The audit's ENTITY_ID is the first RECYCLEBINID in the search result.
                        XPathNavigator TempNavigator = IDParentXMLNavigatorObj.SelectSingleNode(@"RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBINID");
                        SBAuditXML.Append(@"<AUDITLOG_DAM TYPE=""RELATION"">");
                        // AUDITLOG_DAM is opened twice here (relation wrapper and record) and is
                        // closed twice at the end.
                        SBAuditXML.Append(@"<AUDITLOG_DAM>");
                        SBAuditXML.Append(@"<ENTITY_ID>" + TempNavigator.Value + "</ENTITY_ID>");
                        SBAuditXML.Append(@"<LOGDESCRIPTION>Delete content permanently</LOGDESCRIPTION>");
                        SBAuditXML.Append(@"<ENTITY_NAME>RECYCLEBIN</ENTITY_NAME>");
                        SBAuditXML.Append(@"<ADDITIONAL_INFORMATION>");
                        // AUDITDETAILS stays open while ITEM entries are added here and in the
                        // descendant loops; its closing tags are appended only after the batch
                        // update succeeds.
                        SBAuditXML.Append(@"<AUDITDETAILS>");

                        // One ITEM per directly selected section. Name and path go through
                        // TrimAndReplaceSpecialChars before they are placed in the attribute
                        // values.
                        NodesObjAudit = IDParentXMLNavigatorObj.Select("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_SECTION/SECTION");
                        while (NodesObjAudit.MoveNext())
                        {
                            RecyclebinId = NodesObjAudit.Current.SelectSingleNode("SECTIONID").Value;
                            EntityName = NodesObjAudit.Current.SelectSingleNode("NAME").Value;
                            Path = NodesObjAudit.Current.SelectSingleNode("PATH").Value;
                            SBAuditXML.AppendFormat(@"<ITEM Type=""SECTION"" ID=""{0}"" Name=""{1}"" Path=""{2}""/>", RecyclebinId, ALCommon.TrimAndReplaceSpecialChars(EntityName), ALCommon.TrimAndReplaceSpecialChars(Path));
                        }

                        // Asset items take their path from the owning section returned through
                        // SECTION_DIGITALASSET.
                        NodesObjAudit = IDParentXMLNavigatorObj.Select("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_DIGITALASSET/DIGITALASSET");
                        while (NodesObjAudit.MoveNext())
                        {
                            RecyclebinId = NodesObjAudit.Current.SelectSingleNode("DIGITALASSETID").Value;
                            EntityName = NodesObjAudit.Current.SelectSingleNode("NAME").Value;
                            Path = NodesObjAudit.Current.SelectSingleNode("SECTION_DIGITALASSET/SECTION/PATH").Value;
                            SBAuditXML.AppendFormat(@"<ITEM Type=""DIGITALASSET"" ID=""{0}"" Name=""{1}"" Path=""{2}""/>", RecyclebinId, ALCommon.TrimAndReplaceSpecialChars(EntityName), ALCommon.TrimAndReplaceSpecialChars(Path));
                        }

                        // Collection items take their path from the owning section returned
                        // through SECTION_COLLECTION.
                        NodesObjAudit = IDParentXMLNavigatorObj.Select("RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_COLLECTION/COLLECTION");
                        while (NodesObjAudit.MoveNext())
                        {
                            RecyclebinId = NodesObjAudit.Current.SelectSingleNode("COLLECTIONID").Value;
                            EntityName = NodesObjAudit.Current.SelectSingleNode("NAME").Value;
                            Path = NodesObjAudit.Current.SelectSingleNode("SECTION_COLLECTION/SECTION/PATH").Value;
                            SBAuditXML.AppendFormat(@"<ITEM Type=""COLLECTION"" ID=""{0}"" Name=""{1}"" Path=""{2}""/>", RecyclebinId, ALCommon.TrimAndReplaceSpecialChars(EntityName), ALCommon.TrimAndReplaceSpecialChars(Path));
                        }
                    }

                    // Construct the petitioner XML string for fetching the dependent childs of the section whose path is present in the 'Recyclebin'. 
                    if (SBSectionId != null)
                    {
                        // Records each directly selected section ID once, even when it appears
                        // under more than one recycle-bin row.
                        XPathNodeIterator SectionIdIterator = IDParentXMLNavigatorObj.Select(@"RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_SECTION/SECTION/SECTIONID");
                        foreach (XPathNavigator TempNav in SectionIdIterator)
                        {
                            if (!SIDCollection.Contains(TempNav.Value))
                            {
                                SIDCollection.Add(TempNav.Value);
                            }
                        }

                        // The stored path of every selected section; each path becomes a pair of
                        // filters in the descendant search.
                        ParentPathIterator = IDParentXMLNavigatorObj.Select(@"RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_SECTION/SECTION/PATH");

                        // Clears the recycle-bin search so the same builder can hold the SECTION
                        // search.
                        SBSearchXML.Remove(0, SBSearchXML.Length);
                        // Searches the SECTION entity for sections still marked MARKEDASDELETED =
                        // 1. Path filters for each selected section are added below, and the fixed
                        // relationships return those sections' deleted assets and collections.
                        SBSearchXML.AppendFormat(@"<SEARCH>
	                                                <TARGETOBJECT>SECTION</TARGETOBJECT>
	                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}'/>
	                                                <TARGETENTITY>
                                                        <FILTERLIST>	                                                       
                                                            <FILTER>
					                                            <EXPRESSION>MARKEDASDELETED</EXPRESSION>
					                                            <OPERATOR>EQUALTO</OPERATOR>
					                                            <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>", this.UserID, this.TenantName, this.Language, SBSectionId.ToString());

                        // For each selected path, one filter uses STARTSWITH on the path plus a
                        // backslash and another uses EQUALTO on the path itself. With
                        // "Root\Photos", the first filter matches "Root\Photos\Events" but not
                        // "Root\Photos2", and the second matches the section itself.
                        while (ParentPathIterator.MoveNext())
                        {
                            SBSearchXML.AppendFormat(@"      <FILTER>
					                                            <EXPRESSION>PATH</EXPRESSION>
					                                            <OPERATOR>STARTSWITH</OPERATOR>
					                                            <EXPRESSIONVALUE>{0}\</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>
                                                        ", ALCommon.TrimAndReplaceSpecialChars(ParentPathIterator.Current.Value));
                            SBSearchXML.AppendFormat(@"      <FILTER>
					                                            <EXPRESSION>PATH</EXPRESSION>
					                                            <OPERATOR>EQUALTO</OPERATOR>
					                                            <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>
                                                        ", ALCommon.TrimAndReplaceSpecialChars(ParentPathIterator.Current.Value));

                        }
                        // Projects ID, name and path so descendants can be added to the delete
                        // list and to the audit.
                        SBSearchXML.Append(@"</FILTERLIST>
                                                        <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>SECTIONID</FIELDNAME>
					                                            <ALIAS>SECTIONID</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>NAME</FIELDNAME>
					                                            <ALIAS>NAME</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>PATH</FIELDNAME>
					                                            <ALIAS>PATH</ALIAS>
				                                            </EXPRESSION>
			                                            </SELECTLIST>");

                        // Deleted assets under the matched sections; the filter keeps only those
                        // with MARKEDASDELETED = 1.
                        SBSearchXML.Append(@"      <RELATIONSHIP NAME='SECTION_DIGITALASSET'>
			                                            <FILTERLIST>
                                                            <FILTER>
					                                            <EXPRESSION>MARKEDASDELETED</EXPRESSION>
					                                            <OPERATOR>EQUALTO</OPERATOR>
					                                            <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>");
                        // Excludes assets the caller already listed, so those IDs are not appended
                        // a second time to SBDigitalAssetId below.
                        if (SBDigitalAssetId != null)
                        {
                            SBSearchXML.AppendFormat(@"      <FILTER>
				                                                <EXPRESSION>DIGITALASSETID</EXPRESSION>
				                                                <OPERATOR>NOTIN</OPERATOR>
				                                                <EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                </FILTER>", SBDigitalAssetId.ToString());
                        }

                        SBSearchXML.Append(@"            </FILTERLIST>
                                                        <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>DIGITALASSETID</FIELDNAME>
					                                            <ALIAS>DIGITALASSETID</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>NAME</FIELDNAME>
					                                            <ALIAS>NAME</ALIAS>
				                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        </RELATIONSHIP>");

                        // Deleted collections under the matched sections, filtered the same way as
                        // the assets.
                        SBSearchXML.Append(@"        <RELATIONSHIP NAME='SECTION_COLLECTION'>
			                                            <FILTERLIST>
                                                            <FILTER>
					                                            <EXPRESSION>MARKEDASDELETED</EXPRESSION>
					                                            <OPERATOR>EQUALTO</OPERATOR>
					                                            <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>");
                        // Excludes collections the caller already listed, for the same reason as
                        // the asset exclusion.
                        if (SBCollectionId != null)
                        {
                            SBSearchXML.AppendFormat(@"      <FILTER>
					                                            <EXPRESSION>COLLECTIONID</EXPRESSION>
					                                            <OPERATOR>NOTIN</OPERATOR>
					                                            <EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>
					                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                            </FILTER>", SBCollectionId.ToString());
                        }

                        SBSearchXML.Append(@"            </FILTERLIST>
                                                        <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>COLLECTIONID</FIELDNAME>
					                                            <ALIAS>COLLECTIONID</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>NAME</FIELDNAME>
					                                            <ALIAS>NAME</ALIAS>
				                                            </EXPRESSION>
                                                        </SELECTLIST>                                                        
                                                </RELATIONSHIP>");
                        SBSearchXML.Append(@"    </TARGETENTITY>
                                        </SEARCH>");

                        // RecyclebinData and the navigator are overwritten with the child search
                        // result, whose root is SECTIONCOLLECTION rather than
                        // RECYCLEBINCOLLECTION. The XPath expressions that follow depend on this.
                        // The child search runs only when a chosen folder path was found; otherwise
                        // the navigator keeps the first result, which those expressions do not match.
                        if (IDParentXMLNavigatorObj.SelectSingleNode(@"RECYCLEBINCOLLECTION/RECYCLEBIN/RECYCLEBIN_SECTION/SECTION/PATH") != null && (ErrorXML = OMIObj.GetHierarchialData(SBSearchXML.ToString(), ref RecyclebinData)) != null)
                        {
                            ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_RECYCLEBIN_READ_FAILED", this.GetType().ToString(), "MarkForPermanentDelete", null, ErrorXML);
                            ErrorReturn = ALEngineErrorObj.ErrorCollectionXML;
                            return ErrorReturn;
                        }
                        else
                        {
                            IDParentXMLDocObj = new XPathDocument(new System.IO.StringReader(RecyclebinData));
                            IDParentXMLNavigatorObj = IDParentXMLDocObj.CreateNavigator();
                        }
                    }
                    // Get the IDCollection as a string to be appended to the second search XML and to be passed into the 'DELETE'
                    // sub-engine, which will be called by calling the execute function of the queue manager.
                    if (SBSectionId != null)
                    {
                        // Appends only sections that were not selected directly. For example,
                        // input "12" whose search returns sections 12, 30 and 31 leaves
                        // SBSectionId as "12,30,31".
                        SectionCollectionIterator = IDParentXMLNavigatorObj.Select(@"SECTIONCOLLECTION/SECTION");
                        if (SectionCollectionIterator.Count > 0)
                        {
                            // A comma is correct from the first append, because SBSectionId
                            // already holds at least the caller's section IDs.
                            ListSeperatorObj = ",";
                            while (SectionCollectionIterator.MoveNext())
                            {
                                if (!SIDCollection.Contains(SectionCollectionIterator.Current.SelectSingleNode("SECTIONID").Value))
                                {
                                    SBSectionId.AppendFormat("{0}{1}", ListSeperatorObj, SectionCollectionIterator.Current.SelectSingleNode("SECTIONID").Value);

                                    // Audit entry with the child Id's information.
                                    if (!String.IsNullOrEmpty(AuditsEnabled) && AuditsEnabled.ToUpper() == "TRUE")
                                    {
                                        // Audit items here cover only descendant sections;
                                        // directly selected sections were audited from the
                                        // recycle-bin result.
                                        RecyclebinId = SectionCollectionIterator.Current.SelectSingleNode("SECTIONID").Value;
                                        EntityName = SectionCollectionIterator.Current.SelectSingleNode("NAME").Value;
                                        Path = SectionCollectionIterator.Current.SelectSingleNode("PATH").Value;
                                        SBAuditXML.AppendFormat(@"<ITEM Type=""SECTION"" ID=""{0}"" Name=""{1}"" Path=""{2}""/>", RecyclebinId, ALCommon.TrimAndReplaceSpecialChars(EntityName), ALCommon.TrimAndReplaceSpecialChars(Path));
                                    }
                                }
                            }
                        }

                        // Assets under the matched sections; the NOTIN filter in the search has
                        // already removed the ones the caller listed.
                        DigitalAssetCollectionIterator = IDParentXMLNavigatorObj.Select(@"SECTIONCOLLECTION/SECTION/SECTION_DIGITALASSET/DIGITALASSET");
                        if (DigitalAssetCollectionIterator.Count > 0)
                        {
                            // When the caller gave no assets, the builder is created here with a
                            // null separator. AppendFormat renders null as empty, so children 7
                            // and 9 give "7,9". With "40" passed in, the separator starts as a
                            // comma and the result is "40,7,9".
                            if (SBDigitalAssetId == null)
                            {
                                SBDigitalAssetId = new StringBuilder(512);
                                ListSeperatorObj = null;
                            }
                            else
                            {
                                ListSeperatorObj = ",";
                            }

                            while (DigitalAssetCollectionIterator.MoveNext())
                            {
                                SBDigitalAssetId.AppendFormat("{0}{1}", ListSeperatorObj, DigitalAssetCollectionIterator.Current.SelectSingleNode("DIGITALASSETID").Value);
                                if (ListSeperatorObj == null) ListSeperatorObj = ",";

                                // Audit entry with the child Id's information.
                                if (!String.IsNullOrEmpty(AuditsEnabled) && AuditsEnabled.ToUpper() == "TRUE")
                                {
                                    RecyclebinId = DigitalAssetCollectionIterator.Current.SelectSingleNode("DIGITALASSETID").Value;
                                    EntityName = DigitalAssetCollectionIterator.Current.SelectSingleNode("NAME").Value;
                                    // Finds the section that owns this asset in the child search
                                    // result and uses its PATH for the audit entry; the asset ID
                                    // is placed inside the XPath string literal.
                                    ParentCollectionSectionNavigator = IDParentXMLNavigatorObj.SelectSingleNode("SECTIONCOLLECTION/SECTION[SECTION_DIGITALASSET/DIGITALASSET/DIGITALASSETID='" + RecyclebinId + "']");
                                    if (ParentCollectionSectionNavigator != null)
                                    {
                                        Path = ParentCollectionSectionNavigator.SelectSingleNode("PATH").Value;
                                    }
                                    SBAuditXML.AppendFormat(@"<ITEM Type=""DIGITALASSET"" ID=""{0}"" Name=""{1}"" Path=""{2}""/>", RecyclebinId, ALCommon.TrimAndReplaceSpecialChars(EntityName), ALCommon.TrimAndReplaceSpecialChars(Path));
                                }
                            }
                        }

                        // Collections under the matched sections, handled exactly like the assets
                        // above.
                        CollectionCollectionIterator = IDParentXMLNavigatorObj.Select(@"SECTIONCOLLECTION/SECTION/SECTION_COLLECTION/COLLECTION");
                        if (CollectionCollectionIterator.Count > 0)
                        {
                            // Same seeding rule as for assets: a new builder starts without a
                            // leading comma, and an existing one is continued after a comma.
                            if (SBCollectionId == null)
                            {
                                SBCollectionId = new StringBuilder(512);
                                ListSeperatorObj = null;
                            }
                            else
                            {
                                ListSeperatorObj = ",";
                            }

                            while (CollectionCollectionIterator.MoveNext())
                            {
                                SBCollectionId.AppendFormat("{0}{1}", ListSeperatorObj, CollectionCollectionIterator.Current.SelectSingleNode("COLLECTIONID").Value);
                                if (ListSeperatorObj == null) ListSeperatorObj = ",";

                                // Audit entry with the child Id's information.
                                if (!String.IsNullOrEmpty(AuditsEnabled) && AuditsEnabled.ToUpper() == "TRUE")
                                {
                                    RecyclebinId = CollectionCollectionIterator.Current.SelectSingleNode("COLLECTIONID").Value;
                                    EntityName = CollectionCollectionIterator.Current.SelectSingleNode("NAME").Value;
                                    // Looks up the owning section of this collection to take its
                                    // PATH for the audit entry.
                                    ParentCollectionSectionNavigator = IDParentXMLNavigatorObj.SelectSingleNode("SECTIONCOLLECTION/SECTION[SECTION_COLLECTION/COLLECTION/COLLECTIONID='" + RecyclebinId + "']");
                                    if (ParentCollectionSectionNavigator != null)
                                    {
                                        Path = ParentCollectionSectionNavigator.SelectSingleNode("PATH").Value;
                                    }
                                    SBAuditXML.AppendFormat(@"<ITEM Type=""COLLECTION"" ID=""{0}"" Name=""{1}"" Path=""{2}""/>", RecyclebinId, ALCommon.TrimAndReplaceSpecialChars(EntityName), ALCommon.TrimAndReplaceSpecialChars(Path));
                                }
                            }
                        }



                    }

                    // Construct the petitioner XML for the 'DELETE' subengine.
                    StringBuilder SBDeleteXML = new StringBuilder(1024);
                    // One entity collection with partial batch updates forbidden and authorization
                    // not required. Each kind with IDs gets an element that filters by IN on the
                    // final lists and sets MARKEDASDELETED to 2, which moves the rows out of the
                    // value-1 state that the searches above use to find recycled items.
                    SBDeleteXML.Append(@"<ENTITYCOLLECTION ForbidPartialBatchUpdate='TRUE' AuthorizationRequired='FALSE'>");
                    // Each kind is added only when its builder exists, that is, when the caller
                    // listed it or the section descendant pass found some.
                    if (SBSectionId != null)
                    {
                        SBDeleteXML.Append(@"<SECTION>");
                        SBDeleteXML.Append(@"<FILTERLIST>");
                        SBDeleteXML.Append(@"<FILTER>");
                        SBDeleteXML.Append(@"<EXPRESSION>SECTIONID</EXPRESSION>");
                        SBDeleteXML.Append(@"<OPERATOR>IN</OPERATOR>");
                        SBDeleteXML.AppendFormat(@"<EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>", SBSectionId.ToString());
                        SBDeleteXML.Append(@"</FILTER>");
                        SBDeleteXML.Append(@"</FILTERLIST>");
                        SBDeleteXML.Append(@"<MARKEDASDELETED>2</MARKEDASDELETED>");
                        SBDeleteXML.Append(@"</SECTION>");
                    }

                    if (SBDigitalAssetId != null)
                    {
                        SBDeleteXML.Append(@"<DIGITALASSET>");
                        SBDeleteXML.Append(@"<FILTERLIST>");
                        SBDeleteXML.Append(@"<FILTER>");
                        SBDeleteXML.Append(@"<EXPRESSION>DIGITALASSETID</EXPRESSION>");
                        SBDeleteXML.Append(@"<OPERATOR>IN</OPERATOR>");
                        SBDeleteXML.AppendFormat(@"<EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>", SBDigitalAssetId.ToString());
                        SBDeleteXML.Append(@"</FILTER>");
                        SBDeleteXML.Append(@"</FILTERLIST>");
                        SBDeleteXML.Append(@"<MARKEDASDELETED>2</MARKEDASDELETED>");
                        SBDeleteXML.Append(@"</DIGITALASSET>");
                    }

                    if (SBCollectionId != null)
                    {
                        SBDeleteXML.Append(@"<COLLECTION>");
                        SBDeleteXML.Append(@"<FILTERLIST>");
                        SBDeleteXML.Append(@"<FILTER>");
                        SBDeleteXML.Append(@"<EXPRESSION>COLLECTIONID</EXPRESSION>");
                        SBDeleteXML.Append(@"<OPERATOR>IN</OPERATOR>");
                        SBDeleteXML.AppendFormat(@"<EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>", SBCollectionId.ToString());
                        SBDeleteXML.Append(@"</FILTER>");
                        SBDeleteXML.Append(@"</FILTERLIST>");
                        SBDeleteXML.Append(@"<MARKEDASDELETED>2</MARKEDASDELETED>");
                        SBDeleteXML.Append(@"</COLLECTION>");
                    }
                    SBDeleteXML.Append("</ENTITYCOLLECTION>");

                    // Create the Queue object instance to disable the queue behaviour in the subengine and pass in the execution steps inside the queue.
                    QMQueueObj = new OperationQueue(true);
                    // A single BATCHUPDATE operation on ENTITY; the whole delete XML is attached
                    // to it as the INPUTXML parameter.
                    OperObj = new Operation("ENTITY", "BATCHUPDATE", true);

                    OperObj.AddParameter("INPUTXML", SBDeleteXML.ToString());
                    QMQueueObj.AddOperation(OperObj);
                    // The queue is serialized to XML, and Execute receives that string by
                    // reference.
                    OperationXML = QMQueueObj.Xml;

                    Welbeza.ALCommon.WriteLog(this.TenantName, "DAM", "DAMEngine", this.SessionID.ToString(), "BatchUpdate Call for Permenant delete Start");
                    
                    // A non-null return means the batch update failed.
                    ErrorXML = OMIObj.Execute(ref OperationXML);
                    
                    Welbeza.ALCommon.WriteLog(this.TenantName, "DAM", "DAMEngine", this.SessionID.ToString(), "BatchUpdate Call for Permenant delete End");

                    // Check whether execution of XML to mark the records with MARKEDASDELETED = 2 had any error.
                    if (ErrorXML != null)
                    {
                        // On failure no audit is stamped; the audit is written only after the
                        // records have been updated.
                        ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_CONTENT_DELETION_FAILED", this.GetType().ToString(), "MarkForPermanentDelete", null, ErrorXML);
                        ErrorReturn = ALEngineErrorObj.ErrorCollectionXML;
                        return ErrorReturn;
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(AuditsEnabled) && AuditsEnabled.ToUpper() == "TRUE")
                        {
                            // Closes the AUDITDETAILS, ADDITIONAL_INFORMATION, both AUDITLOG_DAM
                            // and AUDITLOG elements opened before the searches ran.
                            SBAuditXML.Append("</AUDITDETAILS>");
                            SBAuditXML.Append("</ADDITIONAL_INFORMATION>");
                            SBAuditXML.Append(@"</AUDITLOG_DAM>");
                            SBAuditXML.Append(@"</AUDITLOG_DAM>");
                            SBAuditXML.Append(@"</AUDITLOG>");

                            // Audit engine bound to the same user, session, language and tenant as
                            // this engine.
                            AuditsEngineObj = new Welbeza.Services.Engines.AuditsEngine.Audits(this.UserID, this.SessionID, this.Language, this.TenantName);
                            DeleteXML = SBAuditXML.ToString();

                            Welbeza.ALCommon.WriteLog(this.TenantName, "DAM", "DAMEngine", this.SessionID.ToString(), "StampAudit Call for Permenant delete Start");

                            // Sends the assembled audit under the fixed category and action
                            // strings; the XML is passed by reference.
                            ErrorXML = AuditsEngineObj.StampAudit(ref DeleteXML, true, "DIGITAL LIBRARY", "DELETE CONTENT PERMANENTLY");
                            
                            Welbeza.ALCommon.WriteLog(this.TenantName, "DAM", "DAMEngine", this.SessionID.ToString(), "StampAudit Call for Permenant delete End");

                                                        
                            if (ErrorXML != null)
                            {
                                // The batch update has already run when this error is returned, so
                                // the records keep MARKEDASDELETED = 2 even though the call
                                // reports failure.
                                ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_STAMPING_AUDIT_ENTRY_FAILED", this.GetType().ToString(), "MarkForPermanentDelete", null, ErrorXML);
                                ErrorReturn = ALEngineErrorObj.ErrorCollectionXML;
                                return ErrorReturn;
                            }
                        }                        
                    }

                    Welbeza.ALCommon.WriteLog(this.TenantName, "DAM", "DAMEngine", this.SessionID.ToString(), "MarkForPermanentDelete Call End");

                    // ErrorXML is null here, from either the execute call or the audit stamp, so
                    // success returns null.
                    return ErrorXML;
                }
            }
            catch (Exception e)
            {
                // Same handling as in MarkAllForPermanentDelete: the prepared XML is logged, and
                // the error collection carrying the exception is returned.
                ErrorReturn = ALEngineError.PrepareExceptionXML(e);
                ExceptionTracing.LogError(this.TenantName, ErrorReturn);
                ALEngineErrorObj.AppendError("DAMENGINE_RECYCLEBIN_EXCEPTION_CONTENT_DELETION_FAILED", this.GetType().ToString(), "MarkForPermanentDelete", e, null);
                ErrorReturn = ALEngineErrorObj.ErrorCollectionXML;
                return ErrorReturn;
            }
        }
    }
}
