/*
 * Keeps campaign segments and their folders in step between the local segment/folder store and the
 * Cognito segmentation system, and turns segment folders into tree XML for display. Each create,
 * update or delete against the local store is paired with a matching Cognito call. Callers pass
 * segment criteria in NSearch XML form; the Translator converts it to Cognito criteria, which is
 * then wrapped in an INPUTXML operation envelope before the Cognito call. Every method returns
 * null on success and an error XML string otherwise, and exceptions are turned into that error
 * XML. Creates and copies go to Cognito first and undo that step when the local write fails.
 */
#region Namespaces

using System;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.Security;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;

#endregion Namespaces

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
	public class SegmentationFacade : BaseFacade
	{

		#region Constants

		/// <summary>
		/// Prepended to local-side Cognito folder IDs before they are sent to Cognito; for example
		/// a folder ID "25" is sent as "F125".
		/// </summary>
		private const string CognitoSegmentFolderPreFix			  = "F1";
		/// <summary>
		/// Folder type passed with every Cognito folder create, update and delete made from this
		/// class.
		/// </summary>
		private const string CognitoSegmentFolderType             = "1";
		/// <summary>
		/// Reference ID of the root of the Cognito segment tree; a parent with this ID (compared
		/// case-insensitively) gets no prefix. CreateSegmentFoldeRoot stores this value as the root
		/// folder's FOLDERREFERENCEENTITYID.
		/// </summary>
		private const string CognitoSegmentTreeRootFolderID       = "Criteria"; 
		private const string CognitoSegmentTreeRootFolderName     = "Criteria"; 

        /// <summary>
        /// Hierarchy type under which segment folders are created and listed in the local folder
        /// store.
        /// </summary>
        public const string SegmentFolderTreeType				= "SEGMENTTREE";
		public const string SegmentFolderRootFolderName			= "Criteria";
        public const string CognitoStartingPopulationSegmentID  = "2";

		#endregion Constants

		#region Variables

		/// <summary>
		/// Cognito-side helpers, created only when the campaign manager is supported; otherwise
		/// they stay null and any Cognito call raises an exception, which the calling method's
		/// catch returns as error XML.
		/// </summary>
		private CognitoDataAccess.Segment CognitoSegmentObject;
		private CognitoDataAccess.Folder CognitoFolderObject;

		/// <summary>
		/// Instance helper, used here only for the hierarchical search that counts the segments in
		/// a folder.
		/// </summary>
		private Helper HelperObj;
		/// <summary>
		/// Local-store accessors for segments and folders, created on every construction regardless
		/// of Cognito support.
		/// </summary>
		private DataAccess.Segment SegmentObject;
		private DataAccess.Folder FolderObject;

		#endregion Variables

		#region Constructors

		/// <summary>
		/// All six session values go to the base class; the data-access objects receive only the
		/// first four.
		/// </summary>
		public SegmentationFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName) 
			: base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
		{			
			if(Helper.IsCampaignManagerSupported())
			{			
				CognitoSegmentObject = new CognitoDataAccess.Segment(SessionID, UserID, TenantName, CurrentLanguage);
				CognitoFolderObject = new CognitoDataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);			
			}

			HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
			
			SegmentObject = new DataAccess.Segment(SessionID, UserID, TenantName, CurrentLanguage);			
			FolderObject = new DataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);			
		}

		#endregion Constructors		

		#region Private Function Definations
		
		/// <summary>
		/// Creates a Cognito folder under ParentFolderID and returns the new folder's ID through
		/// CognitoFolderID. The parent gets the "F1" prefix unless it is the "Criteria" root, so
		/// "Criteria" or "criteria" is sent unchanged while "7" becomes "F17".
		/// </summary>
		private string CreateCognitoSegmenttFolder(string CognitoSegmentFolderName, string ParentFolderID, out string CognitoFolderID) 
		{
			string sTemp = null;
			CognitoFolderID = null;

			try 
			{
				if(CognitoSegmentTreeRootFolderID.ToUpper() != ParentFolderID.ToUpper())
				{
					ParentFolderID = CognitoSegmentFolderPreFix + ParentFolderID;
				}

				sTemp = CognitoFolderObject.CreateFolder(CognitoSegmentFolderName, ParentFolderID, CognitoSegmentFolderType, out CognitoFolderID);
				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "CreateCognitoSegmentFolder");
			}
		}

		/// <summary>
		/// Renames an existing Cognito folder; CognitoFolderID is passed through as given, without
		/// the prefix added at creation.
		/// </summary>
		private string UpdateCognitoSegmentFolder(string NewCognitoSegmentFolderName, string CognitoFolderID) 
		{
			string sTemp = null;
			
			try 
			{
				sTemp = CognitoFolderObject.UpdateFolder(CognitoFolderID, NewCognitoSegmentFolderName, CognitoSegmentFolderType);
				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "UpdateCognitoSegmentFolder");
			}
		}

		/// <summary>
		/// Removes a Cognito folder by ID and returns the data-access result unchanged; a null
		/// return means success.
		/// </summary>
		private string DeleteCognitoSegmentFolder(string CognitoFolderID) 
		{
			string sTemp = null;
			
			try 
			{
				sTemp = CognitoFolderObject.DeleteFolder(CognitoFolderID, CognitoSegmentFolderType);
				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "DeleteCognitoSegmentFolder");
			}
		}

		/// <summary>
		/// Builds a Cognito SEGMENT record, translates it, sends it as a CREATEDATA operation, and
		/// reads the new segment's ID back from the response. The folder ID here always gets the
		/// prefix, with no check for the root.
		/// </summary>
		private string CreateCognitoSegment(string CognitoSegmentName, string FolderID, bool IsProtected, bool IsFollowup, string CriteriaXml, out string CognitoSegmentID) 
		{
			string sTemp = null;
			string CognitoInputXml = null;
			string NSearchSegmentCriteriaXml = null;
			CognitoSegmentID = null;

			try 
			{
				// Unlike folder creation, there is no root check here, so a folder ID of
				// "Criteria" would become "F1Criteria".
				FolderID = CognitoSegmentFolderPreFix + FolderID;

				// Only the name is XML-escaped; CriteriaXml is inserted as raw markup and must
				// already be well-formed. bool.ToString writes "True" or "False". A new segment
				// starts with a last run value of 0.
				NSearchSegmentCriteriaXml = @"<SEGMENT>
                                <NAME>" + SecurityElement.Escape(CognitoSegmentName) + @"</NAME>" + CriteriaXml + @"<FOLDERID>" + FolderID + @"</FOLDERID>
                                <LASTRUNVALUE>0</LASTRUNVALUE>
                                <USERID>" + Helper.CognitoAdminID + @"</USERID>
                                <PROTECT>" + IsProtected.ToString() + @"</PROTECT>
                                <ISFOLLOWUP>" + IsFollowup.ToString() + @"</ISFOLLOWUP>
                            </SEGMENT>";

				// The translator rewrites the XML in place through the ref parameter and returns
				// null when conversion succeeds; otherwise its error string is returned unchanged.
				sTemp = Translator.ConvertNSearchXmlToSegmentCriteria(ref NSearchSegmentCriteriaXml);

				if(sTemp == null)
				{
					// The translated SEGMENT becomes the INPUTXML parameter of one transactional
					// CREATEDATA operation on the ENTITY object.
					CognitoInputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>CREATEDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + NSearchSegmentCriteriaXml + "</PARAM>" + 
                                @"
	                            </OPERATION>
                            </INPUTXML>";

					// The call returns its response through the same ref string, so
					// CognitoInputXml holds the response after this line.
					sTemp = CognitoSegmentObject.CreateSegmentation(ref CognitoInputXml);

					if (sTemp == null)
					{                        
						// The return value of this lookup is not checked, so a response without an
						// ID element still returns null from this method.
						Helper.GetElementValue(CognitoInputXml, "ID", out CognitoSegmentID);
					}
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "CreateCognitoSegment");
			}
		}

		/// <summary>
		/// Same flow as CreateCognitoSegment, but the record carries the existing ID and the
		/// caller's LastRunCount, and it is sent as UPDATEDATA. FolderID is again always prefixed.
		/// </summary>
		private string UpdateCognitoSegment(string CognitoSegmentID, string CognitoSegmentName, string FolderID, bool IsProtected, bool IsFollowup, long LastRunCount, string CriteriaXml) 
		{
			string sTemp = null;
			string CognitoInputXml = null;
			string NSearchSegmentCriteriaXml = null;

			try 
			{
				FolderID = CognitoSegmentFolderPreFix + FolderID;

				NSearchSegmentCriteriaXml = @"<SEGMENT>
                                <ID>" + CognitoSegmentID + @"</ID>
                                <NAME>" + SecurityElement.Escape(CognitoSegmentName) + @"</NAME>" + CriteriaXml + 
							    @"<FOLDERID>" + FolderID + @"</FOLDERID>
                                <LASTRUNVALUE>" + LastRunCount + @"</LASTRUNVALUE>
                                <USERID>" + Helper.CognitoAdminID + @"</USERID>
                                <PROTECT>" + IsProtected.ToString() + @"</PROTECT>
                                <ISFOLLOWUP>" + IsFollowup.ToString() + @"</ISFOLLOWUP>
                             </SEGMENT>";

				sTemp = Translator.ConvertNSearchXmlToSegmentCriteria(ref NSearchSegmentCriteriaXml);

				if(sTemp == null)
				{
					CognitoInputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>UPDATEDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + NSearchSegmentCriteriaXml + "</PARAM>" + 
                                @"
	                            </OPERATION>
                            </INPUTXML>";

					sTemp = CognitoSegmentObject.UpdateSegmentation(ref CognitoInputXml);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "UpdateCognitoSegment");
			}
		}

		/// <summary>
		/// Deletes the Cognito segment by ID; CreateSegment and CopySegment also call it to undo a
		/// Cognito create after a failed local write, and ignore its result there.
		/// </summary>
		private string DeleteCognitoSegment(string CognitoSegmentID) 
		{
			string sTemp = null;
			
			try 
			{
				sTemp = CognitoSegmentObject.DeleteSegmentation(CognitoSegmentID);
				
				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "DeleteCognitoSegment");
			}
		}

		/// <summary>
		/// Loads a Cognito segment as an XmlDocument and passes its SEGMENT node, together with the
		/// warehouse's primary table name, to the translator for conversion back to NSearch form.
		/// </summary>
		private string GetCognitoSegmentByID(string CognitoSegmentID, out XmlDocument SegmentXmlDoc) 
		{
			string sTemp = null;
			string SegmentXmlString = null;
            string PrimaryTable = null;
            XmlNode SegmentXmlNode = null;
            SegmentXmlDoc = null;
            DataWareHouseFacade DataWareHouseFacadeObj = null;

			try 
			{
				sTemp = CognitoSegmentObject.GetSegmentByID(CognitoSegmentID, out SegmentXmlString);

                if (sTemp == null)
                {
                    SegmentXmlDoc = new XmlDocument();                 
                    SegmentXmlDoc.LoadXml(SegmentXmlString);
                    SegmentXmlNode = SegmentXmlDoc.SelectSingleNode("//SEGMENT");

                    // A separate DataWareHouseFacade is built from this instance's session values
                    // only to look up the primary table name.
                    DataWareHouseFacadeObj = new DataWareHouseFacade(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage, this.SolutionName, this.ThemeName);
                    sTemp = DataWareHouseFacadeObj.GetPrimaryTable(out PrimaryTable);

                    if (sTemp == null)
                    {
                        // The node belongs to SegmentXmlDoc, so any in-place change the translator
                        // makes is seen by the caller through the out document.
                        sTemp = Translator.ConvertSegmentCriteriaToNSearchXml(ref SegmentXmlNode, PrimaryTable);
                    }
                }
				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetCognitoSegmentByID");
			}
		}


		#endregion Private Function Definations

		#region Public Function Definations

		/// <summary>
		/// Passes straight through to the Cognito data access; OutPutXml carries whatever SQL XML
		/// it returns.
		/// </summary>
		public string GetCognitoSegmentationSQLByID(string CognitoSegmentID, out string OutPutXml)
		{
			string sTemp = null;
			OutPutXml = null;

			try 
			{
				sTemp = CognitoSegmentObject.GetSegmentationSQLByID(CognitoSegmentID, out OutPutXml);

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetCognitoSegmentationSQLByID");
			}
		}

		/// <summary>
		/// Wraps raw criteria in a bare SEGMENT element (no name, folder or timeout), translates
		/// it, and asks Cognito for the SQL through a GETDATA operation.
		/// </summary>
		public string GetCognitoSegmentationSQLBySelection(string CriteriaXml, out string OutPutXml)
		{
			string sTemp = null;
			string NSearchSegmentCriteriaXml = null;
			string CognitoInputXml = null;
			OutPutXml = null;

			try 
			{
				NSearchSegmentCriteriaXml = @"<SEGMENT>" + CriteriaXml + "</SEGMENT>";				

				sTemp = Translator.ConvertNSearchXmlToSegmentCriteria(ref NSearchSegmentCriteriaXml);

				if(sTemp == null)
				{
					CognitoInputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>GETDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + NSearchSegmentCriteriaXml + "</PARAM>" + 
						            @"
	                            </OPERATION>
                            </INPUTXML>";

					sTemp = CognitoSegmentObject.GetSegmentationSQLBySelection(ref CognitoInputXml, out OutPutXml);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetCognitoSegmentationSQLBySelection");
			}
		}

		/// <summary>
		/// Fetches the stored segment's count XML from Cognito and returns the text of its COUNT
		/// element as a string; Count stays null on failure.
		/// </summary>
		public string GetCognitoSegmentationCountByID(string CognitoSegmentID, out string Count)
		{
			string sTemp = null;
			string SegmentCountXml = null;
			Count = null;

			try 
			{
				sTemp = CognitoSegmentObject.GetSegmentationCountByID(CognitoSegmentID, out SegmentCountXml);
				
				if(sTemp == null)
				{
                    sTemp = Helper.GetElementValue(SegmentCountXml, "COUNT", out Count);			
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetCognitoSegmentationCountByID");
			}
		}

		/// <summary>
		/// Counts records for criteria that have no saved segment. A TIMEOUT element taken from
		/// Settings.QueryTimeOut is added inside SEGMENT before translation, so the count query
		/// runs under that limit.
		/// </summary>
		public string GetCognitoSegmentationCountBySelection(string CriteriaXml, out string Count)
		{
			string sTemp = null;
			string NSearchSegmentCriteriaXml = null;
			string CognitoInputXml = null;
			string CognitoSegmentCountXml = null;
			Count = null;

			try 
			{
				NSearchSegmentCriteriaXml = @"<SEGMENT>" + CriteriaXml + @"<TIMEOUT>" + Settings.QueryTimeOut.ToString() + @"</TIMEOUT>
                                </SEGMENT>";

				sTemp = Translator.ConvertNSearchXmlToSegmentCriteria(ref NSearchSegmentCriteriaXml);

				if(sTemp == null)
				{
					CognitoInputXml = @"<INPUTXML>
	                                <TRANSACTION>True</TRANSACTION>
	                                <OPERATION>
		                                <OBJECTNAME>ENTITY</OBJECTNAME>
		                                <METHOD>GETDATA</METHOD>
		                                <PARAM Name='INPUTXML'>" + NSearchSegmentCriteriaXml + "</PARAM>" + 
						                @"
	                                </OPERATION>
                                </INPUTXML>";

					sTemp = CognitoSegmentObject.GetSegmentationCountBySelection(ref CognitoInputXml, out CognitoSegmentCountXml);
                    
					if (sTemp == null)
					{                        
						sTemp = Helper.GetElementValue(CognitoSegmentCountXml, "COUNT", out Count);			
					}
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetCognitoSegmentationCountBySelection");
			}
		}
		
		/// <summary>
		/// Passes through to Cognito and returns at most MaxCount records for a saved segment.
		/// </summary>
		public string GetCognitoSegmentationSetByID(string CognitoSegmentID, int MaxCount, out string OutPutXml)
		{
			string sTemp = null;
			OutPutXml = null;

			try 
			{
				sTemp = CognitoSegmentObject.GetSegmentationSetByID(CognitoSegmentID, MaxCount, out OutPutXml);

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetCognitoSegmentationSetByID");
			}
		}
		
		/// <summary>
		/// Like the count-by-selection path, but also sends MaxCount as a MAXIMUM element, so a
		/// MaxCount of 500 puts 500 in MAXIMUM alongside the configured timeout.
		/// </summary>
		public string GetCognitoSegmentationSetBySelection(string CriteriaXml, int MaxCount, out string OutPutXml)
		{
			string sTemp = null;
			string NSearchSegmentCriteriaXml = null;
			string CognitoInputXml = null;
			OutPutXml = null;

			try 
			{
                NSearchSegmentCriteriaXml = @"<SEGMENT>" + CriteriaXml + @"<TIMEOUT>" + Settings.QueryTimeOut.ToString() + @"</TIMEOUT>
                                    <MAXIMUM>" + MaxCount.ToString() + @"</MAXIMUM>
                                </SEGMENT>";

				sTemp = Translator.ConvertNSearchXmlToSegmentCriteria(ref NSearchSegmentCriteriaXml);

				if(sTemp == null)
				{
					CognitoInputXml = @"<INPUTXML>
	                                <TRANSACTION>True</TRANSACTION>
	                                <OPERATION>
		                                <OBJECTNAME>ENTITY</OBJECTNAME>
		                                <METHOD>GETDATA</METHOD>
		                                <PARAM Name='INPUTXML'>" + NSearchSegmentCriteriaXml + "</PARAM>" + 
						                @"
	                                </OPERATION>
                                </INPUTXML>";

					sTemp = CognitoSegmentObject.GetSegmentationSetBySelection(ref CognitoInputXml, out OutPutXml);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetCognitoSegmentationSetBySelection");
			}
		}

		/// <summary>
		/// Makes no Cognito call: the criteria are translated locally and only the CONDITION
		/// element of the translated XML is returned as OutPutXml.
		/// </summary>
		public string GetCognitoIMSQLBySelection(string CriteriaXml, out string OutPutXml)
		{
			string sTemp = null;
			string NSearchSegmentCriteriaXml = null;
			OutPutXml = null;

			try 
			{
				NSearchSegmentCriteriaXml = @"<SEGMENT>" + CriteriaXml + "</SEGMENT>";				

				sTemp = Translator.ConvertNSearchXmlToSegmentCriteria(ref NSearchSegmentCriteriaXml);

				if(sTemp == null)
				{
                    // The lookup's return value is ignored, so a translation without a CONDITION
                    // element leaves OutPutXml null while the method still returns null.
                    Helper.GetElementValue(NSearchSegmentCriteriaXml, "CONDITION", out OutPutXml);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetCognitoIMSQLBySelection");
			}
		}

		/// <summary>
		/// Reads a segment from the local store, optionally with its folder details, and parses it;
		/// SegmentXmlDoc stays null if the read fails.
		/// </summary>
		public string GetSegmentByID(string SegmentID, bool GetSegmentFolderDetails, out XmlDocument SegmentXmlDoc) 
		{
			string sTemp					= null;
			string SegmentXmlString			= null;
			SegmentXmlDoc					= null;

			try 
			{
				sTemp = SegmentObject.GetSegmentByID(SegmentID, GetSegmentFolderDetails, false, out SegmentXmlString);

				if(sTemp == null)
				{
					SegmentXmlDoc = new XmlDocument();
					SegmentXmlDoc.LoadXml(SegmentXmlString);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetSegmentByID");
			}
		}

		/// <summary>
		/// Creates a segment locally and, if requested, in Cognito first. The target folder must
		/// already be linked to a Cognito folder. On success the Cognito ID and the folder relation
		/// are written into SegmentInputXml, which the caller gets back through ref, and the
		/// folder's item count is refreshed.
		/// </summary>
		public string CreateSegment(string SegmentName, string FolderID, bool IsProtected, bool IsFollowup, string CriteriaXml, ref string SegmentInputXml, bool CreateInCognitoSystem, out string SegmentID) 
		{
			string sTemp					= null;	
			string CognitoFolderID			= null;   
			string CognitoSegmentID			= null;
			SegmentID						= null;

			try 
			{            
				if (CreateInCognitoSystem)
				{
					sTemp = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

					// Fails early, before anything is created, when the lookup errors or the
					// folder has no Cognito folder ID.
					if (sTemp != null || string.IsNullOrEmpty(CognitoFolderID))
					{
						return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>","CreateSegment");
					}
				
					sTemp = CreateCognitoSegment(SegmentName, CognitoFolderID, IsProtected, IsFollowup, CriteriaXml, out CognitoSegmentID);
					
					if(sTemp == null)
					{
						// String.Replace changes every "</SEGMENT>", so SegmentInputXml is
						// expected to contain exactly one closing SEGMENT tag.
						SegmentInputXml = SegmentInputXml.Replace("</SEGMENT>", "<SEGMENTCOGNITOSEGMENTID>" + CognitoSegmentID + "</SEGMENTCOGNITOSEGMENTID></SEGMENT>");
					}
				}

				if(sTemp == null)
				{                    
                    // Adds a relation that makes FolderID the segment's parent folder, in the same
                    // way UpdateSegment links a new folder.
                    SegmentInputXml = SegmentInputXml.Replace("</SEGMENT>", "<FOLDER_SEGMENT TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_SEGMENT></SEGMENT>");				
					sTemp = SegmentObject.CreateSegment(ref SegmentInputXml, out SegmentID);

					// When the local create fails, the Cognito segment made above is deleted so
					// the two stores do not drift apart. The delete result is discarded, so the
					// local error is what is returned.
					if(sTemp != null)
					{
						//try to delete Cognito Segment, if exists
						DeleteCognitoSegment(CognitoSegmentID);
					}
                    else
                    {
                        // The parent folder's stored item count is recomputed only after a
                        // successful create; an error from that update becomes the method's
                        // result.
                        sTemp = UpdateSegmentFolderSegmentCount(FolderID);
                    }
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "CreateSegment");
			}
		}

		/// <summary>
		/// Updates a segment in Cognito (only when both the folder and the segment are already
		/// linked there) and then in the local store, moving it between folders when FolderID
		/// differs from its current folder.
		/// </summary>
		public string UpdateSegment(string SegmentID, string SegmentName, string FolderID, bool IsProtected, bool IsFollowup, long LastRunCount, string CriteriaXml, ref string SegmentInputXml) 
		{
			string sTemp						= null;	
			string CognitoFolderID				= null;
			string CognitoSegmentID				= null;
			string CurrentSegmentFolderID		= null;
			bool ChangeSegmentFolder			= false;

            string sInputXml = null;

			try 
			{
				// get the current segment's folderid
				sTemp = SegmentObject.GetSegmentFolderID(SegmentID, out CurrentSegmentFolderID);
				// A failed folder lookup is not returned: sTemp is overwritten by the next call,
				// and the failure only leaves ChangeSegmentFolder false.
				if (sTemp == null && !String.IsNullOrEmpty(CurrentSegmentFolderID) && CurrentSegmentFolderID != FolderID)
				{
					ChangeSegmentFolder = true;
				}


				sTemp = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

				// The Cognito segment ID is looked up only when the target folder has a Cognito
				// folder ID; otherwise it stays null and the Cognito update is skipped.
				if (sTemp == null && !string.IsNullOrEmpty(CognitoFolderID))
				{
					sTemp = SegmentObject.GetCognitoSegmentID(SegmentID, out CognitoSegmentID);
				}

				// update only if the cognitosegmentid and cognitofolderid already exist
				if (sTemp == null && !string.IsNullOrEmpty(CognitoSegmentID))
				{
					sTemp = UpdateCognitoSegment(CognitoSegmentID, SegmentName, CognitoFolderID, IsProtected, IsFollowup, LastRunCount, CriteriaXml);
				}

				if(sTemp == null)
				{

                    if (ChangeSegmentFolder)
                    {
                        // A move takes two local updates, each built from the original
                        // SegmentInputXml: first the new folder is linked as parent, then the old
                        // folder is unlinked. If the second update fails, the segment is left
                        // linked to both folders.
                        sInputXml = SegmentInputXml.Replace("</SEGMENT>", "<FOLDER_SEGMENT TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_SEGMENT></SEGMENT>");
                        sTemp = SegmentObject.UpdateSegment(ref sInputXml);

                        if (sTemp == null)
                        {
                            sInputXml = SegmentInputXml.Replace("</SEGMENT>", "<FOLDER_SEGMENT TYPE='RELATION' DISASSOCIATE='TRUE' PARENTID='FALSE'>" + CurrentSegmentFolderID + "</FOLDER_SEGMENT></SEGMENT>");
                            sTemp = SegmentObject.UpdateSegment(ref sInputXml);
                        }
                    }
                    else
                    {
                        // Without a folder change, the caller's XML is sent as is and any response
                        // comes back through the ref parameter; in the move branch SegmentInputXml
                        // itself is never modified.
                        sTemp = SegmentObject.UpdateSegment(ref SegmentInputXml);
                    }
				}

                return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "UpdateSegment");
			}
		}

		/// <summary>
		/// Deletes the Cognito segment (when one is linked) before the local one, then refreshes
		/// the count of the folder the segment was in.
		/// </summary>
		public string DeleteSegment(string SegmentID) 
		{
			string sTemp					= null;
			string CognitoSegmentID			= null;
            string CurrentSegmentFolderID   = null;
			string SegmentInputXml			= null;
			
			try 
			{
				sTemp = SegmentObject.GetCognitoSegmentID(SegmentID, out CognitoSegmentID);

				if(sTemp == null && !string.IsNullOrEmpty(CognitoSegmentID))
				{
					sTemp = DeleteCognitoSegment(CognitoSegmentID);
				}

				if(sTemp == null)
				{
                    // The folder is read before the delete so its count can be refreshed
                    // afterwards; this lookup's error is ignored, and a null folder ID skips the
                    // refresh.
                    SegmentObject.GetSegmentFolderID(SegmentID, out CurrentSegmentFolderID);
					// The delete request is identified only by SegmentID; the ID is inserted as
					// given, without escaping.
					SegmentInputXml = "<SEGMENT><SEGMENTID>" + SegmentID + "</SEGMENTID></SEGMENT>";
					sTemp = SegmentObject.DeleteSegment(ref SegmentInputXml);

                    if (sTemp == null && CurrentSegmentFolderID != null)
                    {
                        sTemp = UpdateSegmentFolderSegmentCount(CurrentSegmentFolderID);
                    }
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "DeleteSegment");
			}
		}

		/// <summary>
		/// Passes straight through to the local store; no Cognito call is made.
		/// </summary>
		public string GetCognitoSegmentID(string SegmentID, out string CognitoSegmentID) 
		{
			return SegmentObject.GetCognitoSegmentID(SegmentID, out CognitoSegmentID);
		}

		/// <summary>
		/// Copies a segment locally and, if requested, creates a matching Cognito segment in the
		/// target folder. The Cognito copy is made from the source's SEGMENTQUERY criteria and is
		/// always created unprotected and not a follow-up. Rollback and the count refresh follow
		/// the same pattern as CreateSegment.
		/// </summary>
		public string CopySegment(string SourceSegmentID, string SegmentName, string FolderID, ref string NewSegmentInputXml, string CopySegmentEntityConfigXml, bool CreateInCognitoSystem, out string SegmentID) 
		{
			string sTemp					= null;			
			string CognitoFolderID			= null;
			string CognitoSegmentID			= null;
			string SourceSegmentXml			= null;
			string CriteriaXml				= null;

			SegmentID						= null;
			

			try 
			{
				if (CreateInCognitoSystem)
				{
					sTemp = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

					if (sTemp != null || string.IsNullOrEmpty(CognitoFolderID))
					{
						return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>","CopySegment");
					}

					if (sTemp == null)
					{                
						sTemp = SegmentObject.GetSegmentByID(SourceSegmentID, false, false, out SourceSegmentXml);
					}

					if(sTemp == null)
					{                        
                        // The element's inner value is taken and then wrapped in a SEGMENTQUERY
                        // element again, so CreateCognitoSegment receives the criteria in the same
                        // element form a caller would pass.
                        Helper.GetElementValue(SourceSegmentXml, "SEGMENTQUERY", out CriteriaXml);						                      
                        CriteriaXml = "<SEGMENTQUERY>" + CriteriaXml + "</SEGMENTQUERY>";                        

                        sTemp = CreateCognitoSegment(SegmentName, CognitoFolderID, false, false, CriteriaXml, out CognitoSegmentID);				
					}

					if(sTemp == null)
					{                        
						NewSegmentInputXml = NewSegmentInputXml.Replace("</SEGMENT>", "<SEGMENTCOGNITOSEGMENTID>" + CognitoSegmentID + "</SEGMENTCOGNITOSEGMENTID></SEGMENT>");
					}
				}

				if(sTemp == null)
				{
					// The local copy takes its configuration from CopySegmentEntityConfigXml, and
					// NewSegmentInputXml already carries the Cognito ID when one was created.
					sTemp = SegmentObject.CopySegment(SourceSegmentID, ref NewSegmentInputXml, CopySegmentEntityConfigXml, out SegmentID);

					if(sTemp != null)
					{
						//try to delete Cognito Segment, if exists
						DeleteCognitoSegment(CognitoSegmentID);
					}
                    else
                    {
                        // Only the target folder's count changes; the source folder is left as it
                        // is.
                        sTemp = UpdateSegmentFolderSegmentCount(FolderID);
                    }
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "CopySegment");
			}
		}

		/// <summary>
		/// Creates a segment folder under ParentFolderID. When Cognito creation is requested, the
		/// parent must already be linked to a Cognito folder, and the new Cognito folder's ID is
		/// recorded in the local folder's FOLDERREFERENCEENTITYID.
		/// </summary>
		public string CreateSegmentFolder(string SegmentFolderName, string ParentFolderID, ref string FolderInputXml, bool CreateInCognitoSystem, out string FolderID) 
		{
			string sTemp					= null;
			string CognitoFolderID			= null;
			string CognitoSegmentFolderID	= null;

			FolderID						= null;

			try 
			{
				if (CreateInCognitoSystem)
				{
					sTemp = FolderObject.GetCognitoFolderID(ParentFolderID, out CognitoFolderID);

					if (sTemp != null || string.IsNullOrEmpty(CognitoFolderID))
					{
						return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>","CreateSegment");
					}

					// CognitoFolderID here is the parent's Cognito ID; when it is "Criteria" the
					// new Cognito folder is placed directly under the tree root without the
					// prefix.
					sTemp = CreateCognitoSegmenttFolder(SegmentFolderName, CognitoFolderID, out CognitoSegmentFolderID);

					if(sTemp == null)
					{
						// As with segments, every "</FOLDER>" is replaced, so FolderInputXml
						// should contain one closing FOLDER tag.
						FolderInputXml = FolderInputXml.Replace("</FOLDER>", "<FOLDERREFERENCEENTITYID>" + CognitoSegmentFolderID + "</FOLDERREFERENCEENTITYID></FOLDER>");
					}
				}
							
				if(sTemp == null)
				{
					sTemp = FolderObject.CreateFolder(ParentFolderID, ref FolderInputXml, out FolderID);
					
					// If the local create fails, the Cognito folder made above is deleted and its
					// result ignored; the local error is returned.
					if (sTemp != null)
					{
						DeleteCognitoSegmentFolder(CognitoSegmentFolderID);
					}
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "CreateSegmentFolder");
			}
		}
		
		/// <summary>
		/// Renames the Cognito folder first, only when one is linked, and then applies
		/// FolderInputXml to the local folder; a Cognito failure prevents the local update.
		/// </summary>
		public string UpdateSegmentFolder(string NewSegmentFolderName, string FolderID, ref string FolderInputXml) 
		{
			string sTemp					= null;
			string CognitoFolderID			= null;

			try 
			{
				sTemp = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

				if (sTemp == null && !string.IsNullOrEmpty(CognitoFolderID))
				{
					sTemp = UpdateCognitoSegmentFolder(NewSegmentFolderName, CognitoFolderID);
				}

				if(sTemp == null)
				{
					sTemp = FolderObject.UpdateFolder(ref FolderInputXml);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "UpdateSegmentFolder");
			}
		}

		/// <summary>
		/// Deletes the linked Cognito folder, if any, before the local folder; the local delete
		/// runs only when the Cognito step returned null.
		/// </summary>
		public string DeleteSegmentFolder(string FolderID) 
		{
			string sTemp					= null;
			string CognitoFolderID			= null;
			string FolderInputXml			= null;
			
			try 
			{
				sTemp = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

				if (sTemp == null && !string.IsNullOrEmpty(CognitoFolderID))
				{
					sTemp = DeleteCognitoSegmentFolder(CognitoFolderID);
				}

				if(sTemp == null)
				{
					FolderInputXml = "<FOLDER><FOLDERID>" + FolderID + "</FOLDERID></FOLDER>";
					sTemp = FolderObject.DeleteFolder(ref FolderInputXml);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "DeleteSegmentFolder");
			}
		}
        
        /// <summary>
        /// Recounts the segments related to a folder through a hierarchical search and writes the
        /// result into the folder's FOLDERITEMCOUNT. CreateSegment, CopySegment and DeleteSegment
        /// call it after they succeed.
        /// </summary>
        public string UpdateSegmentFolderSegmentCount(string SegmentParentFolderID) 
        {
            //The item count has to be immediately updated with the
            //newly created / deleted segment. Hence a new query is built
            //to find out the number of segments in the folder

            string sTemp                    = null;
            StringBuilder sbInputXml        = null;
            string strSegmentCountInfoXml   = null;            
            string FolderInputXml           = null;

            XmlDocument SegmentCountInfoXmlDoc = null;

            try
            {
                sbInputXml = new StringBuilder();

                // Placeholders {0} to {3} take this instance's session values and {4} the folder
                // ID. The filter selects SEGMENT entities whose FOLDERID equals the folder through
                // the FOLDER_SEGMENT relationship, read top-down.
                sbInputXml.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>SEGMENT</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <THRESHOLD_COUNT>0</THRESHOLD_COUNT>
						                <TARGETENTITY>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_SEGMENT</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>", this.CurrentLanguage, this.TenantName, this.UserID, this.SessionID, SegmentParentFolderID);

                // The search's return string is what gets parsed below: the count is read from its
                // ERRORINFORMATION/SEARCHRESULT_COUNT element, while the out XML is not used.
                sTemp = HelperObj.GetHierarchialData(sbInputXml.ToString(), out strSegmentCountInfoXml);

                // A non-null return supplies the count; a null return makes the folder's count 0.
                if (sTemp != null)
                {
                    SegmentCountInfoXmlDoc = new XmlDocument();
                    SegmentCountInfoXmlDoc.LoadXml(sTemp);

                    // For example, a SEARCHRESULT_COUNT of 4 makes the folder's FOLDERITEMCOUNT 4.
                    FolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + SegmentParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>" + SegmentCountInfoXmlDoc.DocumentElement.SelectSingleNode("ERRORINFORMATION/SEARCHRESULT_COUNT").InnerText + @"</FOLDERITEMCOUNT>
                                  </FOLDER>";

                    sTemp = FolderObject.UpdateFolder(ref FolderInputXml);
                }
                else
                {
                    FolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + SegmentParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>0</FOLDERITEMCOUNT>
                                  </FOLDER>";

                    // The result of this folder update becomes the method's return value in both
                    // branches.
                    sTemp = FolderObject.UpdateFolder(ref FolderInputXml);
                }
            }
            catch (Exception e)
            {
                // Unlike the other methods, the exception's error XML is assigned and returned
                // after the try block.
                sTemp = Helper.PrepareExceptionErrorXML(e, "UpdateSegmentFolderSegmentCount");
            }

            return sTemp;
        }

		/// <summary>
		/// Passes straight through to the folder store; GetGrossCount is handed on unchanged.
		/// </summary>
		public int GetSegmentFolderItemCount(string FolderID, bool GetGrossCount) 
		{		
			return FolderObject.GetFolderItemCount(FolderID, GetGrossCount);
		}

		/// <summary>
		/// Reads the folder that holds a segment from the local store and returns it parsed; the
		/// out document stays null on failure.
		/// </summary>
		public string GetSegmentParentFolderByID(string SegmentID, out XmlDocument SearchOutputXmlDoc) 
		{
			string sTemp					= null;
			string SearchOutputXmlString	= null;
			SearchOutputXmlDoc				= null;

			try 
			{
				sTemp = SegmentObject.GetSegmentFolderByID(SegmentID, out SearchOutputXmlString);

				if(sTemp == null)
				{
					SearchOutputXmlDoc = new XmlDocument();
					SearchOutputXmlDoc.LoadXml(SearchOutputXmlString);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetSegmentParentFolderByID");
			}
		}

		/// <summary>
		/// Reads a folder from the local store, optionally with its configuration, and parses it;
		/// the out document stays null on failure.
		/// </summary>
		public string GetSegmentFolderByID(string FolderID, bool GetFolderConfiguration, out XmlDocument SearchOutputXmlDoc) 
		{
			string sTemp					 = null;
			string SearchOutputXmlString	 = null;
			SearchOutputXmlDoc				 = null;

			try 
			{
				sTemp = FolderObject.GetFolderByID(FolderID, GetFolderConfiguration, false, out SearchOutputXmlString);

				if(sTemp == null)
				{
					SearchOutputXmlDoc = new XmlDocument();
					SearchOutputXmlDoc.LoadXml(SearchOutputXmlString);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetSegmentFolderByID");
			}
		}

		/// <summary>
		/// Creates the top-level "Criteria" folder of the segment tree with a null parent. Its
		/// reference entity ID is set to the Cognito root ID, so child folders created with Cognito
		/// link directly to the Cognito root.
		/// </summary>
		public string CreateSegmentFoldeRoot() 
		{
			string sTemp				= null;
			string FolderInputXml		= null;
			string FolderID				= null;

			try 
			{
				FolderInputXml = @"<FOLDER>
                                    <FOLDERNAME>" + CognitoSegmentTreeRootFolderName + @"</FOLDERNAME>
                                    <FOLDERHIERARCHYTYPE>" + SegmentFolderTreeType + @"</FOLDERHIERARCHYTYPE>
                                    <FOLDERREFERENCEENTITYID>" + CognitoSegmentTreeRootFolderID + @"</FOLDERREFERENCEENTITYID>
                              </FOLDER>";

				sTemp = FolderObject.CreateFolder(null, ref FolderInputXml, out FolderID);
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "CreateSegmentFoldeRoot");
			}

			return sTemp;
		}

		/// <summary>
		/// Builds the full segment folder tree and turns it into display XML with SegmentTree.xslt.
		/// When the tree exists but its root element has no children and CreateIfNotFound is true,
		/// the root folder is created and the hierarchy is read again.
		/// </summary>
		public string GetSegmentFolderTreeHierarchy(string TreePostBackType, string TreeSelectionMode, bool ShowIcons, bool GetSegmentCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc) 
		{
			string sTemp						= null;
			string PlainTreeXml					= null;
			XmlDocument XmlDoc					= null;
			string FormattedTreeXslt			= null;
			XsltArgumentList ArgList			= null;

			TreeXmlDoc							= null;

			try 
			{
				sTemp = FolderObject.GetFolderHierarchyTypeList(SegmentFolderTreeType, false, out PlainTreeXml);

				// An empty hierarchy string skips all processing, so the method returns null with
				// TreeXmlDoc still null.
				if(sTemp == null && !string.IsNullOrEmpty(PlainTreeXml))
				{
					XmlDoc = new XmlDocument();
					XmlDoc.LoadXml(PlainTreeXml);

					if(XmlDoc.DocumentElement.ChildNodes.Count == 0)
					{
						if(CreateIfNotFound)
						{
							sTemp = CreateSegmentFoldeRoot();

							if(sTemp == null)
							{						
								// The re-read replaces XmlDoc only when it succeeds; otherwise the
								// empty document read first is transformed.
								sTemp = FolderObject.GetFolderHierarchyTypeList(SegmentFolderTreeType, false, out PlainTreeXml);

								if(sTemp == null && !string.IsNullOrEmpty(PlainTreeXml))
								{
									XmlDoc = new XmlDocument();
									XmlDoc.LoadXml(PlainTreeXml);
								}
							}
						}					
					}

					if(XmlDoc != null) 
					{
						// The stylesheet is found under the tenant- and solution-specific XSLT
						// folder. Segments are never included here, and drag-and-drop and
						// on-demand loading are always off.
						FormattedTreeXslt = ALSolutionCommon.GetXSLTPath(this.TenantName, this.SolutionName) + "SegmentTree.xslt";
						ArgList = new XsltArgumentList();		
						ArgList.AddParam("TenantName", "", this.TenantName);
						ArgList.AddParam("PostbackType", "", TreePostBackType);
						ArgList.AddParam("SelectionMode", "", TreeSelectionMode);					
						ArgList.AddParam("GetOnDemand", "", "false");
						ArgList.AddParam("UseIcons", "", ShowIcons.ToString());
						ArgList.AddParam("ThemeName", "", this.ThemeName);
						ArgList.AddParam("EnableDragDrop", "", "false");
						ArgList.AddParam("Level", "", "0"); 
						ArgList.AddParam("IncludeSegment","", "false");
						ArgList.AddParam("DisplaySegemtnCount","", GetSegmentCount.ToString());
						

						sTemp = Helper.XsltTransformation(ref XmlDoc, FormattedTreeXslt, ArgList, out TreeXmlDoc);
					
						// These attributes are set on the first child of the transformed root and
						// override whatever the stylesheet produced. The tree is forced to "None"
						// selection and "Select" postback, whatever TreePostBackType and
						// TreeSelectionMode were passed.
						if(sTemp == null && TreeXmlDoc != null)
						{
							((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
							((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "None");
							((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
						}
					}
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetSegmentFolderTreeHierarchy");
			}
		}

		/// <summary>
		/// Shorter overload: segments, icons, drag-and-drop and on-demand loading are all off.
		/// </summary>
		public string GetSegmentFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool GetSegmentCount, out XmlDocument TreeXmlDoc) 
		{
            return GetSegmentFolderRootTree(TreePostBackType, TreeSelectionMode, false, false, false, false, GetSegmentCount, out TreeXmlDoc);
		}

        /// <summary>
        /// Builds display XML for the first level of the segment folder tree only, at level 0,
        /// passing the caller's flags to SegmentTree.xslt. The first node is then forced to
        /// "Select" selection and postback with on-demand loading off.
        /// </summary>
        public string GetSegmentFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool IncludeSegments, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetSegmentCount, out XmlDocument TreeXmlDoc)
        {
            string sTemp = null;
            string PlainTreeXml = null;
            XmlDocument XmlDoc = null;
            string FormattedTreeXslt = null;
            XsltArgumentList ArgList = null;
            TreeXmlDoc = null;
            
            try
            {
                sTemp = FolderObject.GetFirstLevelFolderHierarchyTypeList(SegmentFolderTreeType, false, out PlainTreeXml);

                if (sTemp == null)
                {
                    XmlDoc = new XmlDocument();
                    XmlDoc.LoadXml(PlainTreeXml);

                    FormattedTreeXslt = ALSolutionCommon.GetXSLTPath(this.TenantName, this.SolutionName) + "SegmentTree.xslt";
                    ArgList = new XsltArgumentList();
                    ArgList.AddParam("TenantName", "", this.TenantName);
                    ArgList.AddParam("PostbackType", "", TreePostBackType);
                    ArgList.AddParam("SelectionMode", "", TreeSelectionMode);
                    ArgList.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    ArgList.AddParam("UseIcons", "", ShowIcons.ToString());
                    ArgList.AddParam("ThemeName", "", this.ThemeName);
                    ArgList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    ArgList.AddParam("Level", "", "0");
                    ArgList.AddParam("IncludeSegment","", IncludeSegments.ToString());
                    ArgList.AddParam("DisplaySegemntCount","", GetSegmentCount.ToString());

                    sTemp = Helper.XsltTransformation(ref XmlDoc, FormattedTreeXslt, ArgList, out TreeXmlDoc);

                    if (sTemp == null && TreeXmlDoc != null)
                    {
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
						((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "Select");
						((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                    }
                }

                return sTemp;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetSegmentFolderRootTree");
            }
        }

        /// <summary>
        /// Builds display XML for the folders below ParentFolderID, optionally with the segments in
        /// that folder. With GetOnDemand only the folder's direct children are read; otherwise
        /// every subfolder is read, and the stylesheet's Level starts one below the parent's own
        /// level.
        /// </summary>
        public string GetSegmentSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool IncludeSegments, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetSegmentCount, out XmlDocument TreeXmlDoc)
        {
            string sTemp					= null;
			string PlainFolderTreeXml		= null;
            string PlainSegmentTreeXml      = null;
			
			XmlDocument FolderXmlDoc			= null;
            XmlDocument SegmentXmlDoc           = null;
            
			string FormattedTreeXslt			= null;
			XsltArgumentList ArgList			= null;
            XmlElement QueryFolderParentLevelElement   = null;
            XmlElement QueryFolderElement   = null;
            
			TreeXmlDoc = null;

            // Stays -1 unless the full-list path finds the parent's FOLDERLEVEL; for example, a
            // FOLDERLEVEL of 2 gives a Level of 3.
            int ParentLevel = -1;

			try
			{
                if (GetOnDemand)
                {
                    sTemp = FolderObject.GetFolderList(ParentFolderID, false, out PlainFolderTreeXml);
                }
                else
                {
                    sTemp = FolderObject.GetAllSubFolderList(ParentFolderID, false, out PlainFolderTreeXml);
                }

				if(sTemp == null)
				{
					FolderXmlDoc = new XmlDocument();
					FolderXmlDoc.LoadXml(PlainFolderTreeXml);

                    if (!GetOnDemand)
                    {
                        // In the full subfolder list the parent folder appears as an entry of its
                        // own, found by matching FOLDERID to ParentFolderID.
                        QueryFolderElement = (XmlElement)FolderXmlDoc.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID='" + ParentFolderID + "']");

                        if (QueryFolderElement != null)
                        {
                            QueryFolderParentLevelElement = (XmlElement)QueryFolderElement.SelectSingleNode("FOLDERLEVEL");

                            if (QueryFolderParentLevelElement != null)
                            {
                                ParentLevel = int.Parse(QueryFolderParentLevelElement.InnerText) + 1;
                            }

                            // The parent's FOLDERLEVEL element is removed after its value is read,
                            // so it is not part of the document handed to the stylesheet.
                            QueryFolderParentLevelElement.ParentNode.RemoveChild(QueryFolderParentLevelElement);
                        }
                    }

                    if (IncludeSegments)
                    {
                        // Only segments directly in ParentFolderID are listed, even when all
                        // subfolders were read above.
                        sTemp = SegmentObject.GetSegmentList(ParentFolderID, out PlainSegmentTreeXml);
                        if (sTemp == null)
                        {
                            SegmentXmlDoc = new XmlDocument();
                            SegmentXmlDoc.LoadXml(PlainSegmentTreeXml);

                            if (FolderXmlDoc != null && SegmentXmlDoc != null)
                            {                                
                                // The segment entries are appended after the folder entries inside
                                // the folder document's first node, so one transform renders both.
                                FolderXmlDoc.FirstChild.InnerXml += SegmentXmlDoc.FirstChild.InnerXml;
                            }
                            else if (SegmentXmlDoc != null)
                            {
                                FolderXmlDoc = SegmentXmlDoc;
                            }
                        }
                    }                    
                    
                    FormattedTreeXslt = ALSolutionCommon.GetXSLTPath(this.TenantName, this.SolutionName) + "SegmentTree.xslt";
					ArgList = new XsltArgumentList();		
					ArgList.AddParam("TenantName", "", this.TenantName);
					ArgList.AddParam("PostbackType", "", TreePostBackType);
					ArgList.AddParam("SelectionMode", "", TreeSelectionMode);					
					ArgList.AddParam("GetOnDemand", "", GetOnDemand.ToString());
					ArgList.AddParam("UseIcons", "", ShowIcons.ToString());
					ArgList.AddParam("ThemeName", "", this.ThemeName);
					ArgList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());					
                    // The stylesheet receives the same parameters as the other tree builders, but
                    // Level comes from the parent folder's level and is -1 in on-demand mode.
                    ArgList.AddParam("Level", "", ParentLevel.ToString());
                    ArgList.AddParam("DisplaySegemtnCount","", GetSegmentCount.ToString());
                    ArgList.AddParam("IncludeSegment", "", IncludeSegments.ToString());
					
					sTemp = Helper.XsltTransformation(ref FolderXmlDoc, FormattedTreeXslt, ArgList, out TreeXmlDoc);
				}

				return sTemp;
			}
			catch(Exception e) 
			{
				return Helper.PrepareExceptionErrorXML(e, "GetSegmentSubFolderTree");
			}
        }

        #endregion Public Function Definations

    }
}
