#region NameSpaces
using System;
using System.Xml;
using System.Linq;
using System.Text;
using System.Security;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using ALCampaignManagerWS = Welbeza.WebServices.ALCampaignManagerWS;
using ALSearch = Welbeza.WebServices.ALSearchWS;
#endregion

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
          #region SegmentTree
            /// <summary>
            /// Provides the segment tree operations of the campaign manager
            /// </summary>
            class SegmentTree : BaseFacade
        {
            string InstallationDir;
            string WebServiceUrl;
            Helper HelperObj;
            ALCampaignManagerWS.ALCampaignManagerWS ALCMWebService;
           public  ALSearch.Search ALSearchWebService;

            #region Constructor
            public SegmentTree(string SessionID, string UserID, string TenantName, string CurrentLanguage)
                : base(SessionID, UserID, TenantName, CurrentLanguage)
              {
                  InstallationDir = ALSolutionCommon.GetInstallationDir();
                 
                  //Object creation for campaignmanager webservice
                  HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
                  // The URL is looked up once per instance. An empty or missing value stops
                  // construction, so every method can assume the service client exists.
                  WebServiceUrl = ALCommon.GetWebServiceURL("ALCampaignManagerWS");
                  if (!string.IsNullOrEmpty(WebServiceUrl))
                  {
                      ALCMWebService = new ALCampaignManagerWS.ALCampaignManagerWS();
                      // The request header is taken from the session values at construction. It is
                      // not refreshed for later calls on the same instance.
                      ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader(); //Assign Header values
                      ALCMWebService.Url = WebServiceUrl;
                  }
                  else
                  {
                      // Construction fails here rather than returning an object whose service
                      // calls would fail later.
                      throw new Exception("WebService Url Not Found in web configuration xml");
                  }
              }
            #endregion

             #region CreateSegmentTree
            /// <summary>
            /// This function will create the segment tree based on the input provided
            /// </summary>
            /// <param name="InputXml">Xml will contain segment tree details like 
            /// Segment tree name and folder ID </param>
            /// <param name="SegmentTreeID">Created Segment tree ID</param>
            /// <returns>
            ///  Success - null will return
            ///  Failure - Error xml
            /// </returns >			

            public string CreateSegmentTree(ref string InputXml, out string SegmentTreeID)
              {
                  //Local Variable Declaration
                  string Error = null;
                  // The out value is null until the service assigns it, including when an
                  // exception is caught.
                  SegmentTreeID = null;
                  try
                  {
                      Logger.WriteProfileLog("CreateSegmentTree", "Start");

                      // InputXml is passed by ref, so the service may hand back a changed document
                      // to the caller.
                      Error = ALCMWebService.CreateSegmentTree(ref InputXml, out SegmentTreeID);
                      if (Error != null)
                      {
                          Helper.PrepareErrorXML(Error, "CreateSegmentTree");
                      }
                  }
                  catch (Exception ex)
                  {
                      // Exceptions are turned into an error XML string. Callers receive an error
                      // only through the return value.
                      Error = Helper.PrepareExceptionErrorXML(ex, "CreateSegmentTree");
                  }
                  finally
                  {
                      // The "End" entry is written on every path, whether the call succeeded or
                      // threw.
                      Logger.WriteProfileLog("CreateSegmentTree", "End");
                  }
                  return Error;
              }
             #endregion

            #region UpdateSegmentTree
               /// <summary>
                /// This function will update the segment tree based on the input provided
                /// </summary>
                /// <param name="InputXml">Xml will contain segment tree details like
                ///  Segment tree id , folder id , type , name and request code </param>            

            public string UpdateSegmentTree(ref string InputXml)
              {
                  //Local Variable Declaration
                  string Error = null;
                  try
                  {
                      Logger.WriteProfileLog("UpdateSegmentTree", "Start");

                      // InputXml is passed by ref and may come back changed from the service.
                      Error = ALCMWebService.UpdateSegmentTree(ref InputXml);
                      if (Error != null)
                      {
                          Helper.PrepareErrorXML(Error, "ErroXml");
                      }
                  }
                  catch (Exception ex)
                  {
                      Error = Helper.PrepareExceptionErrorXML(ex, "UpdateSegmentTree");
                  }
                  finally
                  {
                      Logger.WriteProfileLog("UpdateSegmentTree", "End");
                  }
                  return Error;
              }
            #endregion

            #region DeleteSegmentTree

            /// <summary>
            /// This function will Delete the segment tree based on the input provided
            /// </summary>
            /// <param name="InputXml">Xml will contain segment tree details like
            ///  Segment tree id , request code , reason code , version , and recordstatus</param>
            /// <returns>
            ///  Success - null  will return
            ///  Failure - Error xml
            ///</returns>

            public string DeleteSegmentTree(ref string InputXml)
            {
                //Local Variable Declaration
                string Error = null;
                try
                {
                    Logger.WriteProfileLog("DeleteSegmentTree", "Start");

                    // InputXml is passed by ref and may come back changed from the service.
                    Error = ALCMWebService.DeleteSegmentTree(ref InputXml);
                    if (Error != null)
                    {
                        Helper.PrepareErrorXML(Error, "DeleteSegmentTree");
                    }
                }
                catch (Exception ex)
                {
                    Error = Helper.PrepareExceptionErrorXML(ex, "DeleteSegmentTree");
                }
                finally
                {
                    Logger.WriteProfileLog("DeleteSegmentTree", "End");
                }
                return Error;
            }

            #endregion

            #region GetSegmentTreeByID

            /// <summary>
            /// This function will return the segment tree details based on the Specified segment tree ID
            /// </summary>
            /// <param name="SegmentTreeID">This  contains segment tree id</param>
            /// <param name="GetSegmentTreeFolderDetails">True - to get associated folder details of this sementTree.</param>
            /// <param name="GetOnlyBasicInfo">True - for getting basic info of the provided segement tree.</param>
            /// <param name="GetInclusionExclusion"> True - to get the inclusion and exclusion details.</param>
            /// <param name="GetAssociatedSegmentDetails"> True -to get segment details whichever associated with the stelements.</param>
            /// <param name="GetAssociatedCampaignDetails">True - to get campaignelement details whichever associated with the stlements.</param>
            /// <param name="OutputXml">This will return Xml as follows
            /// <ROOT>
            /// <SEGMENTTREE>
            ///     <SEGMENTTREEID>XXXXXX</SEGMENTTREEID>
            ///     <FOLDERID>XXXXXX</FOLDERID>
            ///     <SEGMENTTREENAME>Segment tree name</SEGMENTTREENAME>    
            ///     <SEGMENTTREETYPE>XXXXXX </SEGMENTTREETYPE>           
            ///  	<SEGMENTTREECOGNITOID>XXXXXXX</SEGMENTTREECOGNITOID>    
            ///     <INCLUSION_BYSEGEMNT>
            ///     <!–In case of  no associated segments or no segments – no child element for inclusion associated segment will be given –Segment ids where 
            ///         the segment tree is included, using OR/AND conditions-There will be more than one STSEGMENT elements -Segment is not reusable across segment tree elemen            
            ///     -->
            ///      <STSEGMENT>
            ///         <STSEGMENTID>XXXXXX</STSEGMENTID>
            ///        <SEGMENTNAME> Segment Name</SEGMENTNAME>                                                
            ///         <STRULEORDER>0</STRULEORDER>
            ///         <RULETYPE>OR/AND</RULETYPE>                        
            ///      </STSEGMENT>           
            ///      
            ///   </INCLUSION_BYSEGEMNT>	
            ///     <EXCLUSION_BYSEGEMNT>
            ///     <!–In case of  no associated segments or no segments – no child element for exclusion associated segment will be given –Segment ids where 
            ///        the segment tree needs to be excluded, using OR/AND conditions –There will be more than one STSEGMENT element -Segment is not reusable across segment tree elements              
            ///      -->
            ///    
            ///    
            ///      <STSEGMENT>
            ///        <STSEGMENTID>XXXXXX</STSEGMENTID>
            ///        <SEGMENTNAME> Segment Name</SEGMENTNAME>           
            ///         <STRULEORDER>0</STRULEORDER>
            ///         <RULETYPE>OR/AND</RULETYPE>
            ///         </STSEGMENT>           
            ///      </EXCLUSION_BYSEGEMNT>
            ///      
            ///    <STELEMENT>
            ///     <SEGMENTTREEID>XXXXXX</SEGMENTTREEID>
            ///    <STELEMENTID>XXXXXX</ STELEMENTID >                   
            ///      < STELEMENTPARENTID>XXXXXX</  STELEMENTPARENTID   >  
            ///       < STELEMENTLEVEL >XXXXXX</ STELEMENTLEVEL >  
            ///    <STELEMENTORDER>0</STELEMENTORDER> 
            ///    
            ///    <!–SE No – if not applicable then nochild element - Segment element- there will be more than one ST ELEMENT–>
            ///      <SE>
            ///         <SEGMENTID>XXXXXX</SEGMENTID>
            ///         < SEGMENTNAME >XXXXXX</ SEGMENTNAME >             
            ///        < SEGMENTCOGNITOID>XXXXXX</ SEGMENTCOGNITOID >   
            ///        < SEGMENTLASTRUNCOUNT>XXXXXX</ SEGMENTLASTRUNCOUNT >        
            ///        < SEGMENTTOTALRUNCOUNT>XXXXXX</ SEGMENTTOTALRUNCOUNT >    
            ///       < SEGMENTUNPROCESSEDCUSTOMERS>XXXXXX</ SEGMENTUNPROCESSEDCUSTOMERS > 
            ///     <SEORDER>0</SEORDER>
            ///    </SE>
            ///   <!–CE No – if not applicable then nochild element - Campaign element- there will be more than one ST ELEMENT–>
            ///    <CE>      
            ///       <CAMPAIGNID>XXXXXX</CAMPAIGNID>
            ///        < CAMPAIGNNAME >XXXXXX</ CAMPAIGNNAME> 
            ///        < CAMPAIGNCODE >XXXXXX</ CAMPAIGNCODE >    
            ///    <CEORDER>0</CEORDER>        
            ///   </CE>              
            ///  </STELEMENT> 
            ///  </SEGMENTTREE>
            ///  <FOLDER>
            ///   <FOLDERID>
            ///    <FOLDERNAME>
            ///  </FOLDER>   
            /// </ROOT>
            /// </param>
            /// <returns>
            ///  Success - null will return
            ///  Failure - Error xml will return
            /// </returns>

            public string GetSegmentTreeByID(string SegmentTreeID, bool GetSegmentTreeFolderDetails, bool GetOnlyBasicInfo,
                bool GetInclusionExclusion, bool GetAssociatedSegmentDetails,
                bool GetAssociatedCampaignDetails, out string OutputXml)
            {
                string Error = null;
                XmlDocument SegmentTreeElementDoc = null;
                OutputXml = null;

                // The string overload delegates to the XmlDocument overload and serializes its
                // result. OutputXml stays null whenever an error is returned.
                Error = GetSegmentTreeByID(SegmentTreeID, GetSegmentTreeFolderDetails, GetOnlyBasicInfo,
                    GetInclusionExclusion, GetAssociatedSegmentDetails, GetAssociatedCampaignDetails, out SegmentTreeElementDoc);
                if (Error == null)
                {
                    // This is reached only without an error, when the document has been created
                    // and loaded.
                    OutputXml=SegmentTreeElementDoc.OuterXml;
                }
                return Error;
            }

            public string GetSegmentTreeByID(string SegmentTreeID, bool GetSegmentTreeFolderDetails, bool GetOnlyBasicInfo,
                bool GetInclusionExclusion, bool GetAssociatedSegmentDetails,
                bool GetAssociatedCampaignDetails, out XmlDocument SegmentTreeXmlDoc)
            {
                //Local Variable Declaration
                string Error = null;
                StringBuilder SearchXml = null;
                string STDetails = null;
                string STExDtails = null;

                XmlDocument STExDoc = null;
                XmlNode STELEMENTRootParent;
                // This stays null on any error, so callers must check Error before using it.
                SegmentTreeXmlDoc = null;
                try
                {
                    Logger.WriteProfileLog("GetSegmentTreeByID", "Start");

                    SearchXml = new StringBuilder();
                    //Append Session info to Search XML
                    SearchXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>SEGMENTTREE</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
								                    <FILTER>
									                    <EXPRESSION>SEGMENTTREEID</EXPRESSION>
									                    <OPERATOR>EQUALTO</OPERATOR>
									                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
								                    </FILTER>
							                    </FILTERLIST>",
                        CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(SegmentTreeID));

                    // With GetOnlyBasicInfo set, no relationships are added at all, whatever the
                    // other flags say. Only the folder relationship below still applies.
                    if (!GetOnlyBasicInfo)
                    {
                        // Inclusion and exclusion blocks are both sorted by STRULEORDER ascending.
                        // The relationships are nested, so each closing tag must stay paired with
                        // its opening append.
                        if (GetInclusionExclusion)
                        {

                            //To get inclusion segments.
                            //<INCLUSION_BYSEGEMNT>
                            SearchXml.AppendFormat(@"<RELATIONSHIP NAME='SEGMENTTREE_INCLUSIONS'>");
                            //Sort list
                            SearchXml.AppendFormat(@"<SORTLIST><SORTEXPRESSION><SORTORDER>ASC</SORTORDER><COLUMNNAME>STRULEORDER</COLUMNNAME></SORTEXPRESSION></SORTLIST>");

                            // <STSEGMENT>
                            SearchXml.AppendFormat(@"<RELATIONSHIP NAME='STRULE_SEGMENT'>");
                            SearchXml.AppendFormat(@"<SELECTLIST>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTID</FIELDNAME><ALIAS>SEGMENTID</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTNAME</FIELDNAME><ALIAS>SEGMENTNAME</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTCOGNITOSEGMENTID</FIELDNAME><ALIAS>SEGMENTCOGNITOSEGMENTID</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTLASTRUNCOUNT</FIELDNAME><ALIAS>SEGMENTLASTRUNCOUNT</ALIAS></EXPRESSION>
                                                                                </SELECTLIST>");
                            //</STSEGMENT>
                            SearchXml.AppendFormat(@"</RELATIONSHIP>");
                            //</INCLUSION_BYSEGEMNT>
                            SearchXml.AppendFormat(@"</RELATIONSHIP>");

                            //To get exclusion segments.
                            // <EXCLUSION_BYSEGEMNT>
                            SearchXml.AppendFormat(@"<RELATIONSHIP NAME='SEGMENTTREE_EXCLUSIONS'>");
                            //Sort list
                            SearchXml.AppendFormat(@"<SORTLIST><SORTEXPRESSION><SORTORDER>ASC</SORTORDER><COLUMNNAME>STRULEORDER</COLUMNNAME></SORTEXPRESSION></SORTLIST>");

                            //<STSEGMENT>
                            SearchXml.AppendFormat(@"<RELATIONSHIP NAME='STRULE_SEGMENT'>");
                            SearchXml.AppendFormat(@"<SELECTLIST>
                                                                                        <EXPRESSION><FIELDNAME>SEGMENTID</FIELDNAME><ALIAS>SEGMENTID</ALIAS></EXPRESSION>
                                                                                        <EXPRESSION><FIELDNAME>SEGMENTNAME</FIELDNAME><ALIAS>SEGMENTNAME</ALIAS></EXPRESSION>
                                                                                        <EXPRESSION><FIELDNAME>SEGMENTCOGNITOSEGMENTID</FIELDNAME><ALIAS>SEGMENTCOGNITOSEGMENTID</ALIAS></EXPRESSION>
                                                                                        <EXPRESSION><FIELDNAME>SEGMENTLASTRUNCOUNT</FIELDNAME><ALIAS>SEGMENTLASTRUNCOUNT</ALIAS></EXPRESSION>
                                                                                    </SELECTLIST>");
                            //</STSEGMENT>
                            SearchXml.AppendFormat(@"</RELATIONSHIP>");

                            //Exclusion segments
                            // </EXCLUSION_BYSEGEMNT>
                            SearchXml.AppendFormat(@"</RELATIONSHIP>");
                        }

                        //<STELEMENT>
                        SearchXml.AppendFormat(@"<RELATIONSHIP NAME='SEGMENTTREE_STELEMENT'>");
                        //Sort list
                        SearchXml.AppendFormat(@"<SORTLIST><SORTEXPRESSION><SORTORDER>ASC</SORTORDER><COLUMNNAME>STELEMENTORDER</COLUMNNAME></SORTEXPRESSION></SORTLIST>");

                        if (GetAssociatedSegmentDetails)
                        {
                            //<SE>
                            SearchXml.AppendFormat(@"<RELATIONSHIP NAME='STELEMENT_SEGMENT'>");
                            SearchXml.AppendFormat(@"<SELECTLIST>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTID</FIELDNAME><ALIAS>SEGMENTID</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTNAME</FIELDNAME><ALIAS>SEGMENTNAME</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTCOGNITOSEGMENTID</FIELDNAME><ALIAS>SEGMENTCOGNITOSEGMENTID</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTLASTRUNCOUNT</FIELDNAME><ALIAS>SEGMENTLASTRUNCOUNT</ALIAS></EXPRESSION>
                                                                                </SELECTLIST>");
                            //</SE> 
                            SearchXml.AppendFormat(@"</RELATIONSHIP>");

                        }

                        if (GetAssociatedCampaignDetails)
                        {
                            //<CE>
                            SearchXml.AppendFormat(@"<RELATIONSHIP NAME='CAMPAIGN_STELEMENT'>
                                                                                  <SELECTLIST>
                                                                                        <EXPRESSION><FIELDNAME>CAMPAIGNID</FIELDNAME><ALIAS>CAMPAIGNID</ALIAS></EXPRESSION>
                                                                                        <EXPRESSION><FIELDNAME>CAMPAIGNNAME</FIELDNAME><ALIAS>CAMPAIGNNAME</ALIAS></EXPRESSION>
                                                                                        <EXPRESSION><FIELDNAME>CAMPAIGNCODE</FIELDNAME><ALIAS>CAMPAIGNCODE</ALIAS></EXPRESSION>
                                                                                   </SELECTLIST>
                                                                            </RELATIONSHIP>");
                            //</CE>
                        }

                        //</STELEMENT>
                        SearchXml.AppendFormat(@"</RELATIONSHIP>");
                    }

                    // BOTTOMUP walks from the tree up to its owning folder. The element is
                    // self-closing because no fields are selected.
                    if (GetSegmentTreeFolderDetails)
                    {
                        //<RELATIONSHIP NAME='Folder_SegmentTree'>
                        SearchXml.AppendFormat(@"<RELATIONSHIP NAME='FOLDER_SEGMENTTREE' HIERARCHY='BOTTOMUP'/>");
                    }

                    // This closes the TARGETENTITY and SEARCH elements opened in the first append.
                    // Every branch above must leave the relationship tags balanced before this
                    // point.
                    SearchXml.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");

                    //Get the details from composite service.
                    ////Webservice calling
                    Error = HelperObj.GetHierarchialData(SearchXml.ToString(), out STExDtails);
                    if (Error != null)
                    {
                        // This returns early. The finally block still writes the "End" profile
                        // entry, and SegmentTreeXmlDoc stays null.
                        return Helper.PrepareErrorXML(Error, "GetSegmentTreeByID");
                    }

                    ////Build xmldocument to include STELEMENT events.
                     SegmentTreeXmlDoc = new XmlDocument();
                    // Basic-info requests skip the element query and the hierarchy rebuild. The
                    // search result is loaded as it is.
                    if (!GetOnlyBasicInfo)
                    {
                        //load all details 
                        SegmentTreeXmlDoc.LoadXml(STExDtails);

                        // get all the related STELEMENT. and create a document.
                        Error = GetSegmentTreeElements(SegmentTreeID, GetAssociatedSegmentDetails, GetAssociatedCampaignDetails,  out STDetails);

                        // On an error from the element query, the loaded tree details are left in
                        // SegmentTreeXmlDoc without nesting. The error string is still returned to
                        // the caller.
                        if (Error == null)
                        {
                            //Create another doc to get all the STELEMENT details
                            STExDoc = new XmlDocument();
                            STExDoc.LoadXml(STDetails);


                            // These are the top elements returned by the SEGMENTTREE_STELEMENT
                            // relationship. Their descendants are nested under each of them, taken
                            // from the separate element query in STExDoc.
                            foreach (XmlNode RootSegmentTreeElementNode in SegmentTreeXmlDoc.SelectNodes("//SEGMENTTREE_STELEMENT/SEGMENTTREEELEMENT"))
                            {
                                //Root element of the hierarchy
                                STELEMENTRootParent = RootSegmentTreeElementNode;

                                // Level 1 is the starting level for the top elements, so the first
                                // children looked up are at level 2. Each recursive call raises
                                // the level by one before it searches.
                                PrepareSegmentElementHierarchy(ref SegmentTreeXmlDoc, ref STELEMENTRootParent, ref STExDoc, 1);
                            }
                        }
                    }
                    else
                    {
                        SegmentTreeXmlDoc.LoadXml(STExDtails);
                       
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions, including XML load failures, are returned as error XML.
                    // SegmentTreeXmlDoc may then be partly built.
                    Error = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTree");
                }
                finally
                {
                    Logger.WriteProfileLog("GetSegmentTree", "End");
                }
                return Error;
            }
            #endregion 
     
            #region GetSegmentTreeFolderByID

            /// <summary>
            /// This function will return the Folder ID details based on the Specified segmenttree id
            /// </summary>
            /// <param name="SegmentTreeID">This segmenttree will used to get the folder ID details </param>
            /// <param name="OutputXml">This will return Xml as follows
            /// <ROOT>
            /// <FOLDER>
            ///     <FOLDERID>XXXXXX</FOLDERID>    
            ///     <FOLDERNAME> XXXXXX</FOLDERNAME>                                
            ///  </FOLDER>                                          
            /// </ROOT>
            /// </param>
            /// <returns>
            ///  Success - null will return
            ///  Failure - Error xml will return
            /// </returns>
            public string GetSegmentTreeFolderByID(string SegmentTreeID, out string OutputXml)
            {
                //Local Variable Declaration
                string Error = null;
                StringBuilder SearchXml = null;
                OutputXml = null;
                try
                {
                    Logger.WriteProfileLog("GetSegmentTreeFolderByID", "Start");

                    SearchXml = new StringBuilder();
                    //Append Session info to Search XML
                    SearchXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
								                    <FILTER>
									                    <EXPRESSION>SEGMENTTREEID</EXPRESSION>
									                    <OPERATOR>EQUALTO</OPERATOR>
									                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_SEGMENTTREE</RELATIONSHIPNAME>
								                    </FILTER>
							                    </FILTERLIST>
                                            </TARGETENTITY>
					                    </SEARCH>",
                       CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(SegmentTreeID));

                    //////Webservice calling
                    Error = HelperObj.GetHierarchialData(SearchXml.ToString(), out OutputXml);
                    if (Error != null)
                    {
                        Helper.PrepareErrorXML(Error, "GetSegmentTreeFolderByID");
                    }
                }
                catch (Exception ex)
                {
                    Error = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTreeFolderByID");
                }
                finally
                {
                    Logger.WriteProfileLog("GetSegmentTreeFolderByID", "End");
                }
                return Error;
            }
            #endregion  
       
            #region GetCognitoSegmentTreeID
              /// <summary>
                /// This function will used to get cognito segment tree id based on the segment tree id provided
                /// </summary>
                /// <param name="SegmentTreeID">This is use to get cognito segment tree id</param>
                /// <param name="CognitoSegmentTreeID">             
                /// out parameter</param>
                /// <returns>
                /// Success - null will returns
                /// Failure - Error Xml
                /// Exception Occurred - Error Xml
                /// </returns>

            public string GetCognitoSegmentTreeID(string SegmentTreeID, out string CognitoSegmentTreeID)
              {
                  //Local Variable Declaration
                  string Error = null;
                  string OutputXml = null;
                  CognitoSegmentTreeID = null;
                  try
                  {
                      // The flags ask for basic info only: no folder, no inclusion/exclusion, no
                      // segment or campaign details. This keeps the search to the tree entity
                      // itself.
                      Error = this.GetSegmentTreeByID(SegmentTreeID, false, true, false, false, false, out OutputXml);                      
                      if (Error == null)
                      {
                          // This reads the first SEGMENTTREECOGNITOID value found in the
                          // serialized document.
                          Helper.GetElementValue(OutputXml, "SEGMENTTREECOGNITOID", out CognitoSegmentTreeID);
                      }
                  }
                  catch (Exception ex)
                  {
                      Error = Helper.PrepareExceptionErrorXML(ex, "GetCognitoSegmentTreeID");
                  }
                  return Error;
              }
            #endregion
    
            #region GetSegmentTreeFolderID
              /// <summary>
                /// This function will used to get folder id which is associated with segment tree based on the segment tree id provided
                /// </summary>
                /// <param name="SegmentTreeID">This is use to get the folder id</param>
                /// <param name="FolderID">             
                /// out parameter</param>
                /// <returns>
                /// Success - null will returns
                /// Failure - Error Xml
                /// Exception Occurred - Error Xml
                /// </returns>

            public string GetSegmentTreeFolderID(string SegmentTreeID, out string FolderID)
              {
                  //Local Variable Declaration
                  string Error = null;
                  string OutputXml = null;
                  FolderID = null;
                  try
                  {
                      // The folder is found through a FOLDER search filtered by the tree ID with
                      // the BOTTOMUP relationship.
                      Error = this.GetSegmentTreeFolderByID(SegmentTreeID, out OutputXml);
                      if (Error == null)
                          Helper.GetElementValue(OutputXml, "FOLDERID", out FolderID);
                  }
                  catch (Exception ex)
                  {
                      Error = Helper.PrepareExceptionErrorXML(ex, "GetCognitoSegmentTreeID");
                  }
                  return Error;
              }
            #endregion

            #region GetSegmentTreeList 

            /// <summary>
            /// This function will return the list of segment tree based on the provided folder id. 
            /// It will not return the inclusion and exclusion details
            /// </summary>
            /// <param name="ParentSegmentTreeFolderID">Parent SegmentTreeFolder which is used to get the associated segment tree</param>
            /// <param name="OutputXml">This will return Xml as follows
            /// <ROOT>
            /// <SEGMENTTREE>
            ///     <SEGMENTTREEID>XXXXXX</SEGMENTTREEID>
            ///     <FOLDERID>XXXXXX</FOLDERID>  
            ///     <SEGMENTTREENAME>Segment tree name</SEGMENTTREENAME>    
            ///     <SEGMENTTREETYPE>XXXXXX </SEGMENTTREETYPE>           
            ///  	<SEGMENTTREECOGNITOID>XXXXXXX</SEGMENTTREECOGNITOID>               
            ///   </SEGMENTTREE>          
            ///   <SEGMENTTREE>
            ///     <SEGMENTTREEID>XXXXXX</SEGMENTTREEID>
            ///     <FOLDERID>XXXXXX</FOLDERID>  
            ///     <SEGMENTTREENAME>Segment tree name</SEGMENTTREENAME>    
            ///     <SEGMENTTREETYPE>XXXXXX </SEGMENTTREETYPE>           
            ///  	<SEGMENTTREECOGNITOID>XXXXXXX</SEGMENTTREECOGNITOID>               
            ///   </SEGMENTTREE>                         
            /// </ROOT>
            /// </param>
            /// <returns>
            ///  Success - null  will return
            ///  Failure - Error xml
            ///</returns>

            public string GetSegmentTreeList(string ParentSegmentTreeFolderID, out string OutputXml)
            {
                //Local Variable Declaration
                string Error = null;
                StringBuilder SearchXml = null;
                OutputXml = null;
                try
                {
                    Logger.WriteProfileLog("GetSegmentTreeList", "Start");

                    SearchXml = new StringBuilder();
                    //Append Session info to Search XML
                    SearchXml.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>SEGMENTTREE</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
										        <SORTEXPRESSION>
											        <SORTORDER>ASC</SORTORDER>
											        <COLUMNNAME>SEGMENTTREENAME</COLUMNNAME>
										        </SORTEXPRESSION>
									        </SORTLIST>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_SEGMENTTREE</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>",
                       CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(ParentSegmentTreeFolderID));

                    //////Webservice calling
                    Error = HelperObj.GetHierarchialData(SearchXml.ToString(), out OutputXml);
                    if (Error != null)
                    {
                        Helper.PrepareErrorXML(Error, "GetSegmentTreeList");
                    }
                }
                catch (Exception ex)
                {
                    Error = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTreeList");
                }
                finally
                {
                    Logger.WriteProfileLog("GetSegmentTreeList", "End");
                }
                return Error;
            }

            #endregion 
      
            #region CopySegmentTree

            /// <summary>
            /// This function will copy the segment tree based on the input provided and will create a new segment tree id
            /// </summary>
            /// <param name="SourceSegmentTreeID">Existing segment tree id</param>
            /// <param name="NewSegmentTreeDetails">Xml will contain segment tree new details like
            /// Segment tree name , request code and folder id</param>
            /// <param name="CopySegmentTreeEntityConfigXml">Copy instructions xml specifying what details to copy for Segment tree</param>
            /// <param name="NewSegmentTreeID">Created new  segment tree ID</param>
            /// <returns>
            ///  Success - null will return
            ///  Failure - Error xml
            /// </returns >
            public string CopySegmentTree(string SourceSegmentTreeID, ref string NewSegmentTreeDetails, string CopySegmentTreeEntityConfigXml,
                out string NewSegmentTreeID)
            {
                NewSegmentTreeID = null;
                //Local Variable Declaration
                string Error = null;
                try
                {
                    Logger.WriteProfileLog("CopySegmentTree", "Start");

                    // NewSegmentTreeDetails is passed by ref. NewSegmentTreeID holds the new ID
                    // only when the service sets it.
                    Error = ALCMWebService.CopySegmentTree(SourceSegmentTreeID, ref NewSegmentTreeDetails, CopySegmentTreeEntityConfigXml, out NewSegmentTreeID);
                    if (Error != null)
                    {
                        Helper.PrepareErrorXML(Error, "CopySegmentTree");
                    }
                }
                catch (Exception ex)
                {
                    Error = Helper.PrepareExceptionErrorXML(ex, "CopySegmentTree");
                }
                finally
                {
                    Logger.WriteProfileLog("CopySegmentTree", "End");
                }
                return Error;
            }
            #endregion 

            #region private methods

            #region GetSegmentTreeElements

            /// <summary>
            ///  This function will return the segment tree elements of the Specified segment tree ID
            /// </summary>
            /// <param name="SegmentTreeID"></param>
            /// <param name="GetAssociatedSegmentDetails"></param>
            /// <param name="GetAssociatedCampaignDetails"></param>
            /// <param name="OutputXml"></param>
            /// <returns></returns>
            private string GetSegmentTreeElements(string SegmentTreeID, bool GetAssociatedSegmentDetails, bool GetAssociatedCampaignDetails, out string OutputXml)
            {                
                //Local Variable Declaration
                string Error = null;
                StringBuilder SearchXml = null;
                OutputXml = null;
                try
                {
                    Logger.WriteProfileLog("GetSegmentTreeElements", "Start");

                    SearchXml = new StringBuilder();
                    //Append Session info to Search XML
                    SearchXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>SEGMENTTREEELEMENT</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <SORTLIST>
	                                                <SORTEXPRESSION>
		                                                <SORTORDER>ASC</SORTORDER>
		                                                <COLUMNNAME>STELEMENTORDER</COLUMNNAME>
	                                                </SORTEXPRESSION>
                                                </SORTLIST>
                                                <FILTERLIST>
								                    <FILTER>
									                    <EXPRESSION>STELEMENTIDPATH</EXPRESSION>
									                    <OPERATOR>LIKE</OPERATOR>
									                    <EXPRESSIONVALUE>.{4}.</EXPRESSIONVALUE>
									                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
								                    </FILTER>
							                    </FILTERLIST>",
                        CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(SegmentTreeID));

                    if (GetAssociatedSegmentDetails)
                    {
                        //<SE>
                        SearchXml.AppendFormat(@"<RELATIONSHIP NAME='STELEMENT_SEGMENT'>");
                        // These are the same segment fields as the SE block of the tree query, so
                        // the imported elements carry the same children.
                        SearchXml.AppendFormat(@"<SELECTLIST>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTID</FIELDNAME><ALIAS>SEGMENTID</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTNAME</FIELDNAME><ALIAS>SEGMENTNAME</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTCOGNITOSEGMENTID</FIELDNAME><ALIAS>SEGMENTCOGNITOSEGMENTID</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>SEGMENTLASTRUNCOUNT</FIELDNAME><ALIAS>SEGMENTLASTRUNCOUNT</ALIAS></EXPRESSION>
                                                                                </SELECTLIST>
                                                                            </RELATIONSHIP>");
                        //</SE>                            
                    }

                    if (GetAssociatedCampaignDetails)
                    {
                        //<CE>
                        SearchXml.AppendFormat(@"<RELATIONSHIP NAME='CAMPAIGN_STELEMENT'>
                                                                              <SELECTLIST>
                                                                                    <EXPRESSION><FIELDNAME>CAMPAIGNID</FIELDNAME><ALIAS>CAMPAIGNID</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>CAMPAIGNNAME</FIELDNAME><ALIAS>CAMPAIGNNAME</ALIAS></EXPRESSION>
                                                                                    <EXPRESSION><FIELDNAME>CAMPAIGNCODE</FIELDNAME><ALIAS>CAMPAIGNCODE</ALIAS></EXPRESSION>
                                                                               </SELECTLIST>
                                                                            </RELATIONSHIP>");
                        //</CE>
                    }

                    SearchXml.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");

                    //////Webservice calling
                    Error = HelperObj.GetHierarchialData(SearchXml.ToString(), out OutputXml);
                    if (Error != null)
                    {
                        Helper.PrepareErrorXML(Error, "GetSegmentTreeElements");
                    }
                }
                catch (Exception ex)
                {
                    Error = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTreeElements");
                }
                finally
                {
                    Logger.WriteProfileLog("GetSegmentTreeElements", "End");
                }
                return Error;
            }
            #endregion
   
            #region PrepareSegmentElementHierarchy

            /// <summary>
            ///  This function will create a document by the child relationship.
            /// </summary>
            /// <param name="SegmentTreeXmlDoc"></param>
            /// <param name="RootSegmentTreeElement"></param>
            /// <param name="SegmentTreeElementsXmlDoc"></param>
            /// <param name="Level"></param>
            private void PrepareSegmentElementHierarchy(ref XmlDocument SegmentTreeXmlDoc, ref XmlNode RootSegmentTreeElement, ref XmlDocument SegmentTreeElementsXmlDoc, int Level)
            {
                // Stays null until the first child is found. It is shared by all children of this
                // one parent.
                XmlNode NodeGroup = null;
                XmlNode ElementChildSTELEMENT;

                //Set The level
                Level = Level + 1;

                //Using this doc to get the child elements
                foreach (XmlNode Node in SegmentTreeElementsXmlDoc.SelectNodes("//SEGMENTTREEELEMENT[(contains(STELEMENTIDPATH/text()," + "'" +
                    RootSegmentTreeElement.SelectSingleNode("STELEMENTIDPATH").InnerText + "'" + ")) and (STELEMENTLEVEL/text()= " + "'" + Level + "'" + ")]").Cast<XmlNode>().ToList())
                {
                    //Create the child group element only once
                    if (NodeGroup == null)
                    {
                        // The group element is created lazily, on the first child found. A leaf
                        // element therefore gets no empty STELEMENT_CHILDSTELEMENT node.
                        NodeGroup = SegmentTreeXmlDoc.CreateElement("STELEMENT_CHILDSTELEMENT");
                        RootSegmentTreeElement.AppendChild(NodeGroup);
                    }

                    // For each child element, append.
                    ElementChildSTELEMENT = NodeGroup.AppendChild(SegmentTreeXmlDoc.ImportNode(Node, true));
                    // Each matched node is removed from the source document once it has been
                    // imported. A node already placed under one parent can then never match again
                    // and be copied a second time. The whole source document is consumed as the
                    // hierarchy is built.
                    Node.ParentNode.RemoveChild(Node);

                    //Call the method recursively to append the next child element
                    this.PrepareSegmentElementHierarchy(ref SegmentTreeXmlDoc, ref ElementChildSTELEMENT, ref SegmentTreeElementsXmlDoc, Level);
                }

            }
              #endregion
            #endregion
          }
            #endregion
}
