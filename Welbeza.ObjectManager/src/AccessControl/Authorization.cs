/*
 * Reads and writes authorization rows for a tenant through the DataProvider of the shared
 * OMDataManager. Builders turn field values into flat AUTHORIZATION XML, record helpers pass that
 * XML to CreateRecord or UpdateRecord on ALOM_AUTHORIZATION or ALOM_AUTHORIZATIONAPPLIED, and
 * query and delete helpers add filter clauses with AddClause before calling ReadAllRecord,
 * ReadRecord or DeleteRecord on the same provider, so those calls must stay together in that
 * order. Lookup helpers resolve a rule name, an entity type name or an accessor role through
 * AccessRule, EntityType and AccessorRole objects marked InternalCall, and IsAccessorValid checks
 * that a user, group or role exists. RevokeAuthorization, the public entry point here, walks a
 * REVOKELIST document and deletes matching rows per object, accessor and privilege. Failures come
 * back as OMError values, with null meaning success, while exceptions reach the caller except in
 * IsAccessorValid.
 */
using System;
using System.Xml;
using System.Data;
using Welbeza.Diagnostic;
using Welbeza.DataAccessLayer;

namespace Welbeza.ObjectManager.AccessControl
{

//#################################################################
//############   Authorization Class   ############################
//#################################################################

    internal partial class Authorization :ObjectManagerBase
    {
		#region "--Functions--"
		#region "Create Authorization XML Functions"
		
		/// <summary>
		/// Builds the input XML for one ALOM_AUTHORIZATION row and returns it through InputXML for
		/// CreateAuthorizationRecord or UpdateAuthorizationRecord to send on. Numbers are written
		/// with ToString and strings as given, so AuthorizationID 5, ObjectID 10 and PrivilegeValue
		/// 1 yield
		/// &lt;AUTHORIZATION&gt;&lt;AUTHORIZATIONID&gt;5&lt;/AUTHORIZATIONID&gt;&lt;OBJECTID&gt;10&lt;/OBJECTID&gt;…
		/// with the children in the fixed order appended below.
		/// </summary>
		private void CreateAuthorizationInputXML(ulong AuthorizationID,
												 ulong ObjectID,
												 ulong AccessorID,
												 string ObjectType,
												 string AccessorType,
												 string ClauseID, 
												 ulong ParentAuthID,
												 string Privilege,
												 int PrivilegeValue,
												 ref string InputXML)
		{
			XmlDocument xmlDoc;
			string str;
			XmlNode xmlAuthorizationIDNode =null;
			XmlNode xmlObjectIDNode = null;
			XmlNode xmlObjectType = null;
			XmlNode xmlAccessorType = null;
			XmlNode xmlAccessorID = null;
			XmlNode xmlClauseIDNode = null;
			XmlNode xmlParentAuthIDNode = null;
			XmlNode xmlPrivilegeNode = null;
			XmlNode xmlPrivilegeValueNode = null;
			XmlNode xmlAuthorizationNode = null;

			str = "Inside Authorization: CreateAuthorizationInputXML Function.";
			// Tracing is read from OMDataManager, so these helpers expect it to be set before they
			// run; in this class only RevokeAuthorization creates a DataManager when none is
			// attached.
			if(OMDataManager.TraceEnabled)
			{
				ExceptionTracing.TraceLog(str,"Authorization",this.TenantName,System.DateTime.Now);
			}
			// A fresh document is made on each call; AUTHORIZATION is its single root and every
			// field becomes a direct child of it, giving one flat level.
			xmlDoc = new XmlDocument();
			xmlAuthorizationNode = xmlDoc.CreateElement("AUTHORIZATION");
			xmlDoc.AppendChild(xmlAuthorizationNode);
			xmlAuthorizationIDNode = xmlDoc.CreateElement("AUTHORIZATIONID");
			xmlAuthorizationIDNode.InnerText = AuthorizationID.ToString();
			xmlAuthorizationNode.AppendChild(xmlAuthorizationIDNode);
			xmlObjectIDNode = xmlDoc.CreateElement("OBJECTID");
			xmlObjectIDNode.InnerText = ObjectID.ToString();
			xmlAuthorizationNode.AppendChild(xmlObjectIDNode);
			xmlObjectType = xmlDoc.CreateElement("OBJECTTYPE");
			xmlObjectType.InnerText = ObjectType;
			xmlAuthorizationNode.AppendChild(xmlObjectType);
			xmlAccessorID = xmlDoc.CreateElement("ACCESSORID");
			xmlAccessorID.InnerText = AccessorID.ToString();
			xmlAuthorizationNode.AppendChild(xmlAccessorID);
			xmlClauseIDNode = xmlDoc.CreateElement("ACCESSRULECLAUSEID");
			// ClauseID is already a string, so ToString returns it unchanged; it must not be null,
			// because calling ToString on null throws NullReferenceException.
			xmlClauseIDNode.InnerText = ClauseID.ToString();
			xmlAuthorizationNode.AppendChild(xmlClauseIDNode);
			xmlAccessorType = xmlDoc.CreateElement("ACCESSORTYPE");
			xmlAccessorType.InnerText = AccessorType;
			xmlAuthorizationNode.AppendChild(xmlAccessorType);
			// The ParentAuthID argument is stored under PARENTACCESSORID, the same column that
			// GetAuthorizationRecordForParentAuthID filters on.
			xmlParentAuthIDNode = xmlDoc.CreateElement("PARENTACCESSORID");
			xmlParentAuthIDNode.InnerText = ParentAuthID.ToString();
			xmlAuthorizationNode.AppendChild(xmlParentAuthIDNode);
			xmlPrivilegeNode = xmlDoc.CreateElement("PRIVILEGENAME");
			xmlPrivilegeNode.InnerText = Privilege;
			xmlAuthorizationNode.AppendChild(xmlPrivilegeNode);
			xmlPrivilegeValueNode = xmlDoc.CreateElement("PRIVILEGEVALUE");
			xmlPrivilegeValueNode.InnerText = PrivilegeValue.ToString();
			xmlAuthorizationNode.AppendChild(xmlPrivilegeValueNode);
			// InnerXml gives the markup without any XML declaration, since none was added; the
			// InnerText assignments above escape characters such as < and & in the string fields.
			InputXML = xmlDoc.InnerXml;
			str = "End of Authorization: CreateAuthorizationInputXML Function.";
			if(OMDataManager.TraceEnabled)
			{
				ExceptionTracing.TraceLog(str,"Authorization",this.TenantName,System.DateTime.Now);
			}
		}

		/// <summary>
		/// Builds the XML for an ALOM_AUTHORIZATIONAPPLIED row: AUTHORIZATIONAPPLIEDID first, then
		/// the AUTHORIZATIONID it points to, followed by the object, accessor and privilege fields.
		/// The root is still named AUTHORIZATION, and no clause, accessor type or parent ID element
		/// is written. CreateAuthorizationAppRecord can pass the result on unchanged.
		/// </summary>
		private void CreateAuthorizationAppInputXML(ulong AuthorizationAppID,
												 ulong AuthorizationID,
												 ulong ObjectID,
												 ulong AccessorID,
												 string ObjectType,
												 string Privilege,
												 int PrivilegeValue,
												 ref string InputXML)
		{
			XmlDocument xmlDoc;
			string str;
			XmlNode xmlAuthAppliedIDNode = null;
			XmlNode xmlAuthorizationIDNode = null;
			XmlNode xmlObjectIDNode = null;
			XmlNode xmlObjectType = null;
			XmlNode xmlAccessorID = null;
			XmlNode xmlPrivilegeNode = null;
			XmlNode xmlPrivilegeValueNode = null;
			XmlNode xmlAuthorizationNode = null;

			str = "Inside Authorization: CreateAuthorizationAppInputXML Function.";
			if(OMDataManager.TraceEnabled)
			{
				ExceptionTracing.TraceLog(str,"Authorization",this.TenantName,System.DateTime.Now);
			}
			xmlDoc = new XmlDocument();
			xmlAuthorizationNode = xmlDoc.CreateElement("AUTHORIZATION");
			xmlDoc.AppendChild(xmlAuthorizationNode);
			xmlAuthAppliedIDNode = xmlDoc.CreateElement("AUTHORIZATIONAPPLIEDID");
			xmlAuthAppliedIDNode.InnerText = AuthorizationAppID.ToString();
			xmlAuthorizationNode.AppendChild(xmlAuthAppliedIDNode);
			xmlAuthorizationIDNode = xmlDoc.CreateElement("AUTHORIZATIONID");
			xmlAuthorizationIDNode.InnerText = AuthorizationID.ToString();
			xmlAuthorizationNode.AppendChild(xmlAuthorizationIDNode);
			xmlObjectIDNode = xmlDoc.CreateElement("OBJECTID");
			xmlObjectIDNode.InnerText = ObjectID.ToString();
			xmlAuthorizationNode.AppendChild(xmlObjectIDNode);
			xmlObjectType = xmlDoc.CreateElement("OBJECTTYPE");
			xmlObjectType.InnerText = ObjectType;
			xmlAuthorizationNode.AppendChild(xmlObjectType);
			xmlAccessorID = xmlDoc.CreateElement("ACCESSORID");
			xmlAccessorID.InnerText = AccessorID.ToString();
			xmlAuthorizationNode.AppendChild(xmlAccessorID);
			xmlPrivilegeNode = xmlDoc.CreateElement("PRIVILEGENAME");
			xmlPrivilegeNode.InnerText = Privilege;
			xmlAuthorizationNode.AppendChild(xmlPrivilegeNode);
			xmlPrivilegeValueNode = xmlDoc.CreateElement("PRIVILEGEVALUE");
			xmlPrivilegeValueNode.InnerText = PrivilegeValue.ToString();
			xmlAuthorizationNode.AppendChild(xmlPrivilegeValueNode);
			InputXML = xmlDoc.InnerXml;
			str = "End of Authorization: CreateAuthorizationAppInputXML Function.";
			if(OMDataManager.TraceEnabled)
			{
				ExceptionTracing.TraceLog(str,"Authorization",this.TenantName,System.DateTime.Now);
			}
		}
		#endregion
		#region "Create Authorization  and Authorization Applied Function"
		/// <summary>
		/// Inserts one ALOM_AUTHORIZATION row from XML such as CreateAuthorizationInputXML
		/// produces. A provider error is wrapped as AuthorizationCreationFailed, keeping its
		/// ErrorType, exception and ErrorXML; null means CreateRecord reported no error. Exceptions
		/// are rethrown to the caller.
		/// </summary>
		private OMError CreateAuthorizationRecord(string InputXML)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc =null;
			string strLogMsg = null;
			try
			{
				// The whole input XML goes into the trace text, so trace logs hold every field of
				// the record.
				strLogMsg = "InputXML: "+InputXML;
				strTrc = "Inside Authorization: CreateAuthorizationRecord Function Input Parameters: "+strLogMsg;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				// Only the table name picks the target; InputXML is handed to the provider
				// unchanged and no AddClause is made first.
				objError = OMDataManager.DataProvider.CreateRecord("ALOM_AUTHORIZATION",InputXML);
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationCreationFailed,"Authorization Creation Failed",OMErrorObjectType.Authorization,
						"Authorization",objError.ErrorType,objError.ExceptionObject,objError.ErrorXML);
					return objError2;
				}
				strTrc = "End of Authorization: CreateAuthorizationRecord Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
			return null;
		}

		/// <summary>
		/// Same flow as CreateAuthorizationRecord but through UpdateRecord, with no AddClause
		/// beforehand, so the call relies only on the table name and InputXML; a failure becomes
		/// AuthorizationUpdationFailed.
		/// </summary>
		private OMError UpdateAuthorizationRecord(string InputXML)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc =null;
			string strLogMsg = null;
			try
			{
				strLogMsg = "InputXML: "+InputXML;
				strTrc = "Inside Authorization: UpdateAuthorizationRecord Function Input Parameters: "+strLogMsg;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				objError = OMDataManager.DataProvider.UpdateRecord("ALOM_AUTHORIZATION",InputXML);
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationUpdationFailed,"Authorization Updation Failed",OMErrorObjectType.Authorization,
						"Authorization",objError.ErrorType,objError.ExceptionObject,objError.ErrorXML);
					return objError2;
				}
				strTrc = "End of Authorization: UpdateAuthorizationRecord Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
			return null;
		}

		/// <summary>
		/// Inserts into ALOM_AUTHORIZATIONAPPLIED instead; failures carry the same
		/// AuthorizationCreationFailed code as the ALOM_AUTHORIZATION insert, so the code alone
		/// does not tell the two tables apart.
		/// </summary>
		private OMError CreateAuthorizationAppRecord(string InputXML)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc =null;
			string strLogMsg = null;
			try
			{
				strLogMsg = "InputXML: "+InputXML;
				strTrc = "Inside Authorization: CreateAuthorizationAppRecord Function Input Parameters: "+strLogMsg;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				objError = OMDataManager.DataProvider.CreateRecord("ALOM_AUTHORIZATIONAPPLIED",InputXML);
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationCreationFailed,"Authorization Creation Failed",OMErrorObjectType.Authorization,
						"Authorization",objError.ErrorType,objError.ExceptionObject,objError.ErrorXML);
					return objError2;
				}
				strTrc = "End of Authorization: CreateAuthorizationAppRecord Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
			return null;
		}
		#endregion
		#region "Get Authorization and Authorization Applied Function"
		
		/// <summary>
		/// Reads every ALOM_AUTHORIZATION row whose PARENTACCESSORID equals ParentAuthID into
		/// strOutputXML, comparing as Varchar. An AddClause error is returned as is; a read error
		/// is wrapped as AuthorizationEntryNotFound without ErrorXML. Null comes back both on
		/// success and when nothing was read, so callers must test strOutputXML for null or empty
		/// to detect no match.
		/// </summary>
		private OMError GetAuthorizationRecordForParentAuthID(string ParentAuthID,ref string strOutputXML)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc = null;
			string strLogMsg1 = null;
			try
			{
				strLogMsg1 = "ParentAuthID: "+ParentAuthID;
				strTrc = "Inside Authorization: GetAuthorizationRecordForParentAuthID Function Input Parameters: "+strLogMsg1;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				// The clause is added on the shared DataProvider ahead of the ReadAllRecord call
				// on the same provider, so the two calls must stay together with no other provider
				// call between them.
				objError = OMDataManager.DataProvider.AddClause("PARENTACCESSORID",OMFieldDataType.Varchar,OMOperator.EqualTo,ParentAuthID,OMConjunction.And);
				if(objError != null)
				{
					return objError;
				}
				objError = OMDataManager.DataProvider.ReadAllRecord("Authorization","ALOM_AUTHORIZATION",null,ref strOutputXML);
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationEntryNotFound,"Authorization Entry Not Found",OMErrorObjectType.Authorization,
									"Authorization",objError.ErrorType,objError.ExceptionObject,null);
					return objError2;
				}
				else
				{
					// On this branch objError is null, so returning it returns null: an empty
					// result is not reported as an error.
					if(strOutputXML == "" || strOutputXML == null)
					{
						return objError;
					}
				}
				strTrc = "End of Authorization: GetAuthorizationRecordForParentAuthID Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}

		/// <summary>
		/// Works like GetAuthorizationRecordForParentAuthID but filters on ACCESSORID, passing the
		/// ulong as its decimal string (42 becomes "42"), and returns the authorizations of that
		/// accessor across all objects.
		/// </summary>
		private OMError GetAuthorizationForAccessorID(ulong AccessorID,ref string strOutputXML)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc = null;
			string strLogMsg1 = null;
			try
			{
				strLogMsg1 = "AccessorID: "+AccessorID;
				strTrc = "Inside Authorization: GetAuthorizationForAccessorID Function Input Parameters: "+strLogMsg1;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				objError = OMDataManager.DataProvider.AddClause("ACCESSORID",OMFieldDataType.Varchar,OMOperator.EqualTo,AccessorID.ToString(),OMConjunction.And);
				if(objError != null)
				{
					return objError;
				}
				objError = OMDataManager.DataProvider.ReadAllRecord("Authorization","ALOM_AUTHORIZATION",null,ref strOutputXML);
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationEntryNotFound,"Authorization Entry Not Found",OMErrorObjectType.Authorization,
						"Authorization",objError.ErrorType,objError.ExceptionObject,null);
					return objError2;
				}
				else
				{
					if(strOutputXML == "" || strOutputXML == null)
					{
						return objError;
					}
				}
				strTrc = "End of Authorization: GetAuthorizationForAccessorID Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}

        /// <summary>
        /// Reads ALOM_AUTHORIZATIONAPPLIED rows for one accessor and one object. Two clauses are
        /// added before ReadAllRecord: first ACCESSORID with OMConjunction.Nill, then OBJECTID with
        /// OMConjunction.And. Empty output returns null, as in the other readers.
        /// </summary>
        private OMError GetAuthorizationAppRecordForAccessorID(ulong AccessorID, ulong ObjectID, ref string strOutputXML)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc = null;
			string strLogMsg1 = null;
			try
			{
				strLogMsg1 = "AccessorID: "+AccessorID+" ObjectID :"+ObjectID;
				strTrc = "Inside Authorization: GetAuthorizationAppRecordForAccessorID Function Input Parameters: "+strLogMsg1;
                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(strTrc, "Authorization", this.TenantName, System.DateTime.Now);
                }
				objError = OMDataManager.DataProvider.AddClause("ACCESSORID",OMFieldDataType.Varchar,OMOperator.EqualTo,AccessorID.ToString(),OMConjunction.Nill);
				if(objError != null)
				{
					return objError;
				}
                objError = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.Varchar, OMOperator.EqualTo, ObjectID.ToString(), OMConjunction.And);
                if (objError != null)
                {
                    return objError;
                }
				objError = OMDataManager.DataProvider.ReadAllRecord("Authorization","ALOM_AUTHORIZATIONAPPLIED",null,ref strOutputXML);
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationEntryNotFound,"Authorization Entry Not Found",OMErrorObjectType.Authorization,
						"Authorization",objError.ErrorType,objError.ExceptionObject,null);
					return objError2;
				}
				else
				{
					// objError is null on this branch, so no match also returns null and leaves
					// strOutputXML null or empty.
					if(strOutputXML == "" || strOutputXML == null)
					{
						return objError;
					}
				}
				strTrc = "End of Authorization: GetAuthorizationAppRecordForAccessorID Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}

        /// <summary>
        /// Applies the same two-clause filter as GetAuthorizationAppRecordForAccessorID to
        /// ALOM_AUTHORIZATION instead. For accessor 42 and object 7 it adds ACCESSORID = "42"
        /// (Nill), then OBJECTID = "7" (And), and then reads.
        /// </summary>
        private OMError GetAuthorizationRecordForAccessorID(ulong AccessorID, ulong ObjectID, ref string strOutputXML)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc = null;
			string strLogMsg1 = null;
			try
			{
				strLogMsg1 = "AccessorID: "+AccessorID+" ObjectID :"+ObjectID;
				strTrc = "Inside Authorization: GetAuthorizationRecordForAccessorID Function Input Parameters: "+strLogMsg1;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				objError = OMDataManager.DataProvider.AddClause("ACCESSORID",OMFieldDataType.Varchar,OMOperator.EqualTo,AccessorID.ToString(),OMConjunction.Nill);
				if(objError != null)
				{
					return objError;
				}
				objError = OMDataManager.DataProvider.AddClause("OBJECTID",OMFieldDataType.Varchar,OMOperator.EqualTo,ObjectID.ToString(),OMConjunction.And);
				if(objError != null)
				{
					return objError;
				}
				objError = OMDataManager.DataProvider.ReadAllRecord("Authorization","ALOM_AUTHORIZATION",null,ref strOutputXML);
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationEntryNotFound,"Authorization Entry Not Found",OMErrorObjectType.Authorization,
						"Authorization",objError.ErrorType,objError.ExceptionObject,null);
					return objError2;
				}
				else
				{
					if(strOutputXML == "" || strOutputXML == null)
					{
						return objError;
					}
				}
				strTrc = "End of Authorization: GetAuthorizationRecordForAccessorID Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}

		#endregion

		#region "Delete Authorization and Authorization Applied Function"
		/// <summary>
		/// Deletes ALOM_AUTHORIZATION rows by ACCESSORID, taking the ID already as a string. An
		/// AddClause error is returned unchanged, and a DeleteRecord error is wrapped as
		/// AuthorizationDeletionFailed. No rollback is issued here.
		/// </summary>
		private OMError DeleteAuthorizationForAccessorID(string AccessorID)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc = null;
			string strLogMsg1 = null;
			try
			{
				strLogMsg1 = "AccessorID: "+AccessorID;
				strTrc = "Inside Authorization: DeleteAuthorizationForAccessorID Function Input Parameters: "+strLogMsg1;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
			    objError = OMDataManager.DataProvider.AddClause("ACCESSORID",OMFieldDataType.Varchar,OMOperator.EqualTo, AccessorID,OMConjunction.And);
				if(objError != null)
				{
					return objError;
				}
				objError = OMDataManager.DataProvider.DeleteRecord("ALOM_AUTHORIZATION");
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationDeletionFailed,"Authorization Deletion Failed",OMErrorObjectType.Authorization,
						  "Authorization",objError.ErrorType,objError.ExceptionObject,null);
					return objError2;
				}
				strTrc = "End of Authorization: DeleteAuthorizationForAccessorID Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}

		/// <summary>
		/// Deletes ALOM_AUTHORIZATIONAPPLIED rows whose AUTHORIZATIONID matches, which is the link
		/// written by CreateAuthorizationAppInputXML. Errors are handled as in
		/// DeleteAuthorizationForAccessorID.
		/// </summary>
		private OMError DeleteAuthorizationAppRecord(string AuthorizationID)
		{
			OMError objError = null;
			OMError objError2 = null;
			string strTrc = null;
			string strLogMsg1 = null;
			try
			{
				strLogMsg1 = "AuthorizationID: "+AuthorizationID;
				strTrc = "Inside Authorization: DeleteAuthorizationForAccessorID Function Input Parameters: "+strLogMsg1;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				objError = OMDataManager.DataProvider.AddClause("AUTHORIZATIONID",OMFieldDataType.Varchar,OMOperator.EqualTo, AuthorizationID, OMConjunction.And);
				if(objError != null)
				{
					return objError;
				}
				objError = OMDataManager.DataProvider.DeleteRecord("ALOM_AUTHORIZATIONAPPLIED");
				if(objError != null)
				{
					objError2 = new OMError(OMErrorCodes.AuthorizationDeletionFailed,"Authorization Deletion Failed",OMErrorObjectType.Authorization,
						"Authorization",objError.ErrorType,objError.ExceptionObject,null);
					return objError2;
				}
				strTrc = "End of Authorization: DeleteAuthorizationAppRecord Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strTrc,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}

		#endregion
		#region "Common Functions for Authorization"
		/// <summary>
		/// Resolves a rule name to its numeric ID through an AccessRule marked InternalCall. Any
		/// error from ReadRuleByName is replaced by AccessRuleNotFound with NoError type, so the
		/// original details are dropped. On success, the ACCESSRULEID text of the first
		/// ACCESSRULECOLLECTION/ACCESSRULE element is parsed, so output holding
		/// &lt;ACCESSRULEID&gt;12&lt;/ACCESSRULEID&gt; sets DefRuleID to 12.
		/// </summary>
		private OMError GetRuleByName(string RuleName, ref ulong DefRuleID)
		{
			OMError objError = null;
			OMError objError1 = null;
			string strOutputXML = null;
			string strLogMsg1 = null;
			string strLogMsg = null;
			XmlDocument xmlDoc;
			XmlNode xmlNode;
			XmlNode xmlChildNode;
			AccessRule objAccessRule = null;
			
			try
			{
				strLogMsg1 = "RuleName: "+RuleName;
				strLogMsg = "Inside Authorization: GetRuleByName Function Input Parameters: "+strLogMsg1;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strLogMsg,"Authorization",this.TenantName,System.DateTime.Now);
				}

				objAccessRule = new AccessRule(OMDataManager);
				objAccessRule.InternalCall = true;
				objError = objAccessRule.ReadRuleByName(RuleName,ref strOutputXML);
				if(objError != null)
				{
					objError1 = new OMError(OMErrorCodes.AccessRuleNotFound,"Access Rule Not Found",OMErrorObjectType.AccessRule,
						"AccessRule",OMErrorType.NoError,null,null);
					return objError1;
				}		    
				xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(strOutputXML);
				// If the output lacks these elements, SelectSingleNode returns null and the next
				// line throws NullReferenceException; non-numeric text makes Convert.ToUInt64
				// throw FormatException. Both reach the catch and are rethrown.
				xmlNode = xmlDoc.SelectSingleNode("ACCESSRULECOLLECTION/ACCESSRULE");
				xmlChildNode = xmlNode.SelectSingleNode("ACCESSRULEID");
				DefRuleID = System.Convert.ToUInt64(xmlChildNode.InnerText);
				strLogMsg = "End of Authorization: GetRuleByName Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strLogMsg,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}

		/// <summary>
		/// Checks that an accessor exists by reading one record for its type: USER by USERID from
		/// ALENT_USER, GROUP by GROUPID and ROLE by ACCESSORROLEID, both from ALOM_ACCESSORROLE.
		/// IsValid is only ever set to true, so callers must set it to false first. No match, an
		/// unlisted type or a read error leaves IsValid untouched, and any exception is turned into
		/// an AuthorizationEntryNotFound SysError rather than rethrown.
		/// </summary>
		private OMError IsAccessorValid(ulong AccessorID,string AccessorType, ref Boolean IsValid)
		{
			OMError objError = null;
			string strOutputXML = null;
			XmlDocument xmlDoc;
			XmlNode xmlNode;
			try
			{
				// ToUpper makes the match case-insensitive, so "user" and "User" both reach USER;
				// a null AccessorType throws here and lands in the catch.
				switch(AccessorType.ToUpper())
				{
					case "USER":
						objError = OMDataManager.DataProvider.AddClause("USERID",OMFieldDataType.Varchar,OMOperator.EqualTo,AccessorID.ToString(),OMConjunction.And);
						if(objError == null)
						{
							objError = OMDataManager.DataProvider.ReadRecord("USER","ALENT_USER",null,ref strOutputXML);
							// Null and empty output both count as no record; only a parsed
							// document that holds a USERID element counts as found.
							if(objError == null && strOutputXML != null && strOutputXML != "")
							{
								xmlDoc = new XmlDocument();
								xmlDoc.LoadXml(strOutputXML);
								// The // XPath searches at any depth, so the check does not depend
								// on the names of the elements that wrap the record.
								xmlNode = xmlDoc.SelectSingleNode("//USERID");
								if(xmlNode != null)
								{
									IsValid = true;
									return null;
								}
							}
						}
						break;
					case "GROUP":
						objError = OMDataManager.DataProvider.AddClause("GROUPID",OMFieldDataType.Varchar,OMOperator.EqualTo,AccessorID.ToString(),OMConjunction.And);
						if(objError == null)
						{
							objError = OMDataManager.DataProvider.ReadRecord("GROUP","ALOM_ACCESSORROLE",null,ref strOutputXML);
							if(objError == null && strOutputXML != null && strOutputXML != "")
							{
								xmlDoc = new XmlDocument();
								xmlDoc.LoadXml(strOutputXML);
								xmlNode = xmlDoc.SelectSingleNode("//GROUPID");
								if(xmlNode != null)
								{
									IsValid = true;
									return null;
								}
							}
						}
						break;
					case "ROLE":
						objError = OMDataManager.DataProvider.AddClause("ACCESSORROLEID",OMFieldDataType.Varchar,OMOperator.EqualTo,AccessorID.ToString(),OMConjunction.And);
						if(objError == null)
						{
							objError = OMDataManager.DataProvider.ReadRecord("ACCESSORROLE","ALOM_ACCESSORROLE",null,ref strOutputXML);
							if(objError == null && strOutputXML != null && strOutputXML != "")
							{
								xmlDoc = new XmlDocument();
								xmlDoc.LoadXml(strOutputXML);
								xmlNode = xmlDoc.SelectSingleNode("//ACCESSORROLEID");
								if(xmlNode != null)
								{
									IsValid = true;
									return null;
								}
							}
						}
						break;
				}
				// Reached on no match and on any unlisted type; objError is null here unless
				// AddClause or ReadRecord failed.
				return objError;
			}
			catch(System.Exception Ex)
			{
				objError = new OMError(OMErrorCodes.AuthorizationEntryNotFound,"Invalid AccessorID",OMErrorObjectType.Authorization,"AUTHORIZATION",
					OMErrorType.SysError,Ex,"private OMError IsAccessorValid(ulong AccessorID,String AccessorType, ref Boolean IsValid)");
				return objError;
			}
		}
        
        /// <summary>
        /// Reads the XML of one accessor role into strRoleXML through an AccessorRole marked
        /// InternalCall. An error whose ErrorType is NoError is ignored, and null is returned with
        /// strRoleXML as Read left it; any other error is returned as received from Read.
        /// </summary>
        private OMError GetAccessorRoleDetails(ulong RoleID, ref string strRoleXML)
		{
			OMError objError = null;
			string strLogMsg = null;
			string strLogMsg1 = null;
			AccessorRole objAccessorRole = null;
			try
			{
				strLogMsg1 = "RoleID: "+RoleID;
				strLogMsg = "Inside Authorization: GetAccessorRoleDetails Function Input Parameters: "+strLogMsg1;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strLogMsg,"Authorization",this.TenantName,System.DateTime.Now);
				}
				objAccessorRole = new AccessorRole(OMDataManager);
				objAccessorRole.InternalCall = true;
				objError = objAccessorRole.Read(RoleID,ref strRoleXML);
				if(objError != null)
				{
                    if (objError.ErrorType != OMErrorType.NoError)
                    {
                        OMError newerr = new OMError(OMErrorCodes.AccessorRoleNotFound, "Accessor Role not found", OMErrorObjectType.AccessorRole, "AccessorRole", 
                                                     objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
                        return objError;
                    }                    
				}
				strLogMsg = "End of Authorization: GetAccessorRoleDetails Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strLogMsg,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}
        
        /// <summary>
        /// Resolves an entity type name to its numeric TYPEID by reading the type through
        /// ETFTManagement.EntityType. Errors with a real ErrorType are wrapped as
        /// EntityTypeIDNotFound. An error with NoError falls through to parsing, so strOutputXML
        /// must still hold a TYPE root with a TYPEID child; for example,
        /// &lt;TYPE&gt;&lt;TYPEID&gt;3&lt;/TYPEID&gt;&lt;/TYPE&gt; sets EntityTypeID to 3.
        /// </summary>
        private OMError GetEntityTypeIDForEntity(string EntityTypeName, ref ulong EntityTypeID)
		{
			OMError objError = null;
			OMError objError1 = null;
			string strOutputXML = null;
			XmlDocument xmlDoc;
			XmlNode xmlNode;
			XmlNode xmlChildNode;
			string strLogMsg;
			string strLogMsg1;
			ETFTManagement.EntityType objEntityType = null;
			
			try
			{
				strLogMsg1 = "EntityTypeName: "+EntityTypeName;
				strLogMsg = "Inside Authorization: GetEntityTypeIDForEntity Function Input Parameters: "+strLogMsg1;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strLogMsg,"Authorization",this.TenantName,System.DateTime.Now);
				}
				objEntityType = new ETFTManagement.EntityType(OMDataManager);
				objEntityType.InternalCall = true;
				objError = objEntityType.Read(EntityTypeName,ref strOutputXML);
				if(objError != null)
				{
					if (objError.ErrorType != OMErrorType.NoError)
					{
						objError1 = new OMError(OMErrorCodes.EntityTypeIDNotFound, "Entity Type not found", OMErrorObjectType.EntityType, 
							"EntityType", objError.ErrorType, objError.ExceptionObject, objError.ErrorXML);
						return objError1;
					}
				}
				
				// LoadXml throws on null or empty output, and a missing TYPE or TYPEID makes the
				// following lines throw; each of these is rethrown from the catch.
				xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(strOutputXML);
				xmlNode = xmlDoc.SelectSingleNode("TYPE");
				xmlChildNode = xmlNode.SelectSingleNode("TYPEID");
				EntityTypeID = System.Convert.ToUInt64(xmlChildNode.InnerText);
				strLogMsg = "End of Authorization: GetEntityTypeIDForEntity Function.";
				if(OMDataManager.TraceEnabled)
				{
					ExceptionTracing.TraceLog(strLogMsg,"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(System.Exception Ex)
			{
				throw Ex;
			}
		}
		#endregion

		/// <summary>
		/// Deletes ALOM_AUTHORIZATION rows described by a REVOKELIST document: each OBJECT needs an
		/// ID, may hold ACCESSOR elements with an ID, and each ACCESSOR may hold PRIVILEGE elements
		/// with a NAME. An OBJECT without accessors gets one delete filtered only by OBJECTID; an
		/// ACCESSOR without privileges adds OBJECTID and ACCESSORID clauses; otherwise each
		/// privilege adds its own clause group. The first missing or empty ID or NAME, or the first
		/// failed delete, stops the walk and returns an error.
		/// </summary>
		public OMError RevokeAuthorization(string InputXML)
		{            
            OMError objError1 = null;
            OMError objError = null;
            string strTrc = null;
            string strLogMsg1 = null;
            XmlNodeList xmlObjectList = null;
            XmlNodeList xmlAccessorList = null;
            XmlNodeList xmlPrivilegeList = null;
            XmlDocument xmlInputDoc = null;
            XmlNode xmlObjectNode = null;
            XmlNode xmlObjectIDNode = null;
            XmlNode xmlPriNode = null;
            XmlNode xmlPriNameNode = null;
            XmlNode xmlAccessorNode = null;
            XmlNode xmlAccessorIDNode = null;
            int iPriListColCount = 0;
            int iAccessorListCount = 0;
            int iObjectListCount = 0;
            int i = 0;
            int j = 0;
            int k = 0;
            bool bOMDataManager = false;
            bool bRollBack = false;
            try
            {
                strLogMsg1 = "InputXML: " + InputXML;
                strTrc = "Inside Authorization: RevokeAuthorization Function Input Parameters: " + strLogMsg1;
                // When no DataManager is attached, one is created for the tenant and
                // bOMDataManager records that this call owns it; only in that case does the
                // finally block roll back.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                    bOMDataManager = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(strTrc, "Authorization", this.TenantName, System.DateTime.Now);
                }
               
                // LoadXml throws on malformed input; the exception is rethrown, and because
                // bRollBack is still false no rollback follows.
                xmlInputDoc = new XmlDocument();
                xmlInputDoc.LoadXml(InputXML);
                xmlObjectList = xmlInputDoc.SelectNodes("REVOKELIST/OBJECT");
                // A REVOKELIST with no OBJECT children skips all the work, and the method returns
                // null without deleting anything.
                if (xmlObjectList.Count >= 1)
                {
                    iObjectListCount = xmlObjectList.Count;
                    for (i = 0; i < iObjectListCount; ++i)
                    {
                        xmlObjectNode = xmlObjectList.Item(i);
                        xmlObjectIDNode = xmlObjectNode.SelectSingleNode("ID");
                        // Validation happens per object inside the loop, so a bad ID in a later
                        // object is found only after the earlier objects were already deleted.
                        if (xmlObjectIDNode == null || xmlObjectIDNode.InnerText.CompareTo("") == 0)
                        {
                            bRollBack = true;
                            objError1 = new OMError(OMErrorCodes.InvalidInputXML,"Failed to delete Authorization Entry : Invalid InputXML",
                                OMErrorObjectType.Authorization,"Authorization",
                                OMErrorType.NoError, null, null);
                            return objError1;
                        }
                        xmlAccessorList = xmlObjectNode.SelectNodes("ACCESSOR");
                        if (xmlAccessorList.Count > 0)
                        {
                            iAccessorListCount = xmlAccessorList.Count;
                            for (j = 0; j < iAccessorListCount; ++j)
                            {
                                xmlAccessorNode = xmlAccessorList.Item(j);
                                xmlAccessorIDNode = xmlAccessorNode.SelectSingleNode("ID");
                                if (xmlAccessorIDNode == null || xmlAccessorIDNode.InnerText.CompareTo("") == 0)
                                {
                                    bRollBack = true;
                                    objError1 = new OMError(OMErrorCodes.InvalidInputXML,"Failed to delete Authorization Entry : Invalid InputXML",
                                        OMErrorObjectType.Authorization, "Authorization",
                                        OMErrorType.NoError, null, null);
                                    return objError1;
                                }
                                // The first OBJECTID clause for this accessor is added before the
                                // privilege loop; for k = 0 it opens the first group, and in the
                                // no-privilege branch it pairs with the ACCESSORID clause.
                                objError = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.Varchar, OMOperator.EqualTo, xmlObjectIDNode.InnerText, OMConjunction.Nill);                                
                                xmlPrivilegeList = xmlAccessorNode.SelectNodes("PRIVILEGE");
                                if (xmlPrivilegeList.Count > 0)
                                {
                                    iPriListColCount = xmlPrivilegeList.Count;
                                    for (k = 0; k < iPriListColCount; ++k)
                                    {
                                        xmlPriNode = xmlPrivilegeList.Item(k);
                                        xmlPriNameNode = xmlPriNode.SelectSingleNode("NAME");
                                        if (xmlPriNameNode == null || xmlPriNameNode.InnerText.CompareTo("") == 0)
                                        {
                                            bRollBack = true;
                                            objError1 = new OMError(OMErrorCodes.InvalidInputXML,"Failed to delete Authorization Entry : Invalid InputXML",
                                                OMErrorObjectType.Authorization, "Authorization",
                                                OMErrorType.NoError, null, null);
                                            return objError1;
                                        }
                                        // Every privilege after the first repeats the OBJECTID
                                        // clause, so each privilege gets its own OBJECTID,
                                        // ACCESSORID and PRIVILEGENAME group. For object 10,
                                        // accessor 20 and privileges READ and WRITE, the clauses
                                        // are OBJECTID 10 (Nill), ACCESSORID 20 (Nill),
                                        // PRIVILEGENAME READ (Or), then OBJECTID 10 (Nill),
                                        // ACCESSORID 20 (Nill), PRIVILEGENAME WRITE (And),
                                        // followed by one DeleteRecord.
                                        if (k > 0)
                                        {
                                            objError = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.Varchar, OMOperator.EqualTo, xmlObjectIDNode.InnerText, OMConjunction.Nill);
                                        } 
                                        objError = OMDataManager.DataProvider.AddClause("ACCESSORID", OMFieldDataType.Varchar, OMOperator.EqualTo, xmlAccessorIDNode.InnerText, OMConjunction.Nill);                                        
                                        // The last privilege's name clause takes OMConjunction.And
                                        // and the earlier ones take OMConjunction.Or;
                                        // PRIVILEGENAME is passed with OMFieldDataType.Nil, unlike
                                        // the Varchar ID clauses.
                                        if (k == (iPriListColCount - 1))
                                        {
                                            objError = OMDataManager.DataProvider.AddClause("PRIVILEGENAME", OMFieldDataType.Nil, OMOperator.EqualTo, xmlPriNameNode.InnerText, OMConjunction.And);
                                        }
                                        else
                                        {
                                            objError = OMDataManager.DataProvider.AddClause("PRIVILEGENAME", OMFieldDataType.Nil, OMOperator.EqualTo, xmlPriNameNode.InnerText,OMConjunction.Or);
                                        }                                        
                                    }
                                    // One delete covers all privileges of this accessor; on
                                    // success, continue moves to the next accessor.
                                    objError = OMDataManager.DataProvider.DeleteRecord("ALOM_AUTHORIZATION");                                    
                                    if (objError == null)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        bRollBack = true;
                                        objError1 = new OMError(OMErrorCodes.AuthorizationEntryNotFound, "Failed to delete Authorization Entry", OMErrorObjectType.Authorization,
                                            "Authorization", objError.ErrorType, objError.ExceptionObject, null);
                                        return objError1;
                                    }
                                }
                                else
                                {
                                    // With no PRIVILEGE elements, the OBJECTID clause added above
                                    // plus this ACCESSORID clause with And form the filter for a
                                    // single delete.
                                    objError = OMDataManager.DataProvider.AddClause("ACCESSORID", OMFieldDataType.Varchar, OMOperator.EqualTo, xmlAccessorIDNode.InnerText, OMConjunction.And);
                                    objError = OMDataManager.DataProvider.DeleteRecord("ALOM_AUTHORIZATION");
                                    if (objError != null)
                                    {
                                        bRollBack = true;
                                        objError1 = new OMError(OMErrorCodes.AuthorizationEntryNotFound, "Failed to delete Authorization Entry", OMErrorObjectType.Authorization,
                                            "Authorization", objError.ErrorType, objError.ExceptionObject, null);
                                        return objError1;
                                    }
                                }
                            }                            
                        }
                        else
                        {
                            // With no ACCESSOR elements, a single delete is issued carrying only
                            // the OBJECTID clause for this object.
                            objError = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.Varchar, OMOperator.EqualTo, xmlObjectIDNode.InnerText, OMConjunction.And);
                            objError = OMDataManager.DataProvider.DeleteRecord("ALOM_AUTHORIZATION");
                            if (objError != null)
                            {
                                bRollBack = true;
                                objError1 = new OMError(OMErrorCodes.AuthorizationEntryNotFound, "Failed to delete Authorization Entry", OMErrorObjectType.Authorization,
                                    "Authorization", objError.ErrorType, objError.ExceptionObject, null);
                                return objError1;
                            }
                        }
                    }
                }
                strTrc = "End of Authorization: RevokeAuthorization Function.";
                if (OMDataManager.TraceEnabled)
                {
                    ExceptionTracing.TraceLog(strTrc, "Authorization", this.TenantName, System.DateTime.Now);
                }
                return null;
            }
            catch (System.Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // The rollback runs only when this call created the DataManager and a validation
                // or delete error set bRollBack. A successful run and a thrown exception both
                // leave bRollBack unset, and a DataManager supplied by the caller is never rolled
                // back here.
                if(bOMDataManager)
                {
                    if(bRollBack)
                    {
                        this.OMDataManager.DataProvider.RollBack();
                    }
                }
            }
		}
        #endregion
	}
}
