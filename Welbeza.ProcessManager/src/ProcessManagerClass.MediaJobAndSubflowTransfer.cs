/*
 * Turns a process's review file into a media conversion job, and moves relationship-typed
 * parameter data between a parent process and a subflow. CreateMediaProcessorJob_MultiFile reads
 * the source file name from the process details and makes a per-job directory. It copies the file
 * there, builds converter XML for image, PDF or FLV output, and sends it with a job-details
 * envelope to the media router. TransferAssetsOnInitialisation and TransferDataOnProcessCompletion
 * both parse workflow XML and pair formal and actual parameters by sequence number. They group the
 * resulting parameter maps by entity key into EntityFacetCollection lists, fill values through
 * GetDataFieldValues, then pass the list to an update routine. Each method returns null on success
 * or an error string.
 */
using System;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Text;
using Welbeza.Diagnostic;
using Welbeza.Services.Engines;


namespace Welbeza.ProcessManager
{
    public partial class ProcessManagerClass : WelbezaBase
    {



        #region Public Methods

        /// <summary>
        /// function to create media processor job for a review file of a process
        /// </summary>
        /// <param name="str_ProcessID">Workflow process id</param>
        /// <param name="xEle_ProcessDetails">Process details with paths and details of the asset to be processed</param>
        /// <param name="str_TempFilePath">File path passed to the job details</param>
        /// <returns>error string or null</returns>
        public string CreateMediaProcessorJob_MultiFile(string str_ProcessID, XElement xEle_ProcessDetails, string str_TempFilePath)
        {
            // Filled by ALCommon.GenerateUniqueID before use; it names the job directory and goes
            // into the JOBID element of the job details.
            ulong ulong_jobId = 0;
            ulong ulong_messageId = 0;
            string str_SourceFilePath = null;
            string str_ProcessFileName = null;
            string str_FileExtn = null;
            string str_OutputFilePath = null;
            string str_MediaGenerator = null;
            string str_EventType = null;
            string str_JobPath = null;
            string str_Error = null;
            // Holds the job directory path first; a file name is appended to it later so that it
            // becomes the converter output path.
            StringBuilder sbOutputPath = null;
            StringBuilder sb_InputParam = null;
            StringBuilder sb_TempFilePath = null;
            StringBuilder sb_JobDetailsGenerator = null;
            MediaRequestRouter objMediaRequestRouter = null;
            ALError objALError = null;
            StringBuilder sb_ExceptionMessage = null;
            XElement xEle_Temp = null;
            try
            {

                // The router is built from this instance's tenant, user, session and language with
                // an "Approvals" context. It supplies generator selection, job paths and the final
                // send.
                objMediaRequestRouter = new MediaRequestRouter(TenantName, UserID.ToString(), SessionID.ToString(), CurrentLanguage, "Approvals");
                // Without a FILESYSTEM/FILE/NAME element no job is created, and the else branch
                // returns early.
                xEle_Temp = xEle_ProcessDetails.XPathSelectElement("FILESYSTEM/FILE/NAME");
                if (xEle_Temp != null)
                {
                    str_SourceFilePath = xEle_Temp.Value;

                    // Takes the text after the last dot, so "report.v2.jpg" gives "jpg". A name
                    // with no dot makes LastIndexOf return -1, so the start index is 0 and the
                    // whole name becomes the extension.
                    str_FileExtn = str_SourceFilePath.Substring(str_SourceFilePath.LastIndexOf(".") + 1);
                    // Normalises JPEG spellings to "JPEG" and, below, "tif" to "TIFF". Any other
                    // extension keeps its original case, so "pdf" stays lowercase; the PDF check
                    // further down compares case-insensitively.
                    if (str_FileExtn.ToUpper() == "JPE" || str_FileExtn.ToUpper() == "JPG")
                    {
                        str_FileExtn = "JPEG";
                    }

                    if (str_FileExtn.ToUpper() == "TIF")
                    {
                        str_FileExtn = "TIFF";
                    }

                    // DISPLAYNAME is read without a null check, so if the element is missing this
                    // throws and the catch block returns a serialized error.
                    str_ProcessFileName = xEle_ProcessDetails.XPathSelectElement("FILESYSTEM/FILE/DISPLAYNAME").Value;
                }
                else
                {
                    // str_Error is still null here, so the caller receives the same value as on
                    // success even though no job was sent.
                    return str_Error;
                }

                // The router chooses the generator, event type and job path for the extension. The
                // event type is not used further in this method.
                objMediaRequestRouter.IsMediaProcessorRequired(str_FileExtn, out str_MediaGenerator, out str_EventType, out str_JobPath);

                // For PDFs the generator is forced to "pdf2swf", whatever the router returned, so
                // they take the SWF branch below.
                if (str_FileExtn.ToUpper() == "PDF")
                {
                    str_MediaGenerator = "pdf2swf";
                }

                // Replaces the job path returned by IsMediaProcessorRequired with the one
                // configured for the final generator, so the PDF override gets its own path.
                objMediaRequestRouter.GetJobPath(str_MediaGenerator, out str_JobPath);

                // Passed by ref and filled in place; the same id appears in the directory name and
                // in the job details.
                ALCommon.GenerateUniqueID(ref ulong_jobId);
                //creating directory for the job to store temp files
                sbOutputPath = new StringBuilder(50);
                // For job path J, session S, user U and job id 42, this gives J\S_U\42, a
                // directory unique to this job.
                sbOutputPath.AppendFormat(@"{0}\{1}_{2}\{3}", str_JobPath, SessionID, UserID, ulong_jobId);
                // CreateDirectory does nothing if the directory already exists, and it creates any
                // missing parent folders.
                System.IO.Directory.CreateDirectory(sbOutputPath.ToString());
                // The directory path is captured here because sbOutputPath is extended with a file
                // name in each branch below. The FLV request needs the bare directory for JOBPATH
                // and LOGPATH.
                str_JobPath = sbOutputPath.ToString();

                sb_TempFilePath = new StringBuilder(50);

                // The temporary copy is named after the review file id with the normalised
                // extension, for example J\S_U\42\<REVIEWFILEID>.JPEG.
                sb_TempFilePath.AppendFormat(@"{0}\{1}.{2}", sbOutputPath, xEle_ProcessDetails.Element("REVIEWFILEID").Value, str_FileExtn);

                // Copies the process file described by the FILESYSTEM element to the temporary
                // path. A non-null result stops the method before anything is sent.
                str_Error = GetFile(xEle_ProcessDetails.Element("FILESYSTEM").ToString(), "PROCESSFILE", sb_TempFilePath.ToString(), "");

                if (str_Error != null)
                {
                    return str_Error;
                }

                sb_InputParam = new StringBuilder();
                // The review file id also serves as the output file's base name, so the source
                // copy and the output differ only in extension.
                str_OutputFilePath = xEle_ProcessDetails.Element("REVIEWFILEID").Value;

                // The generator name is compared case-insensitively. A null generator would throw
                // here, and the catch block would turn that into a serialized error.
                if (str_MediaGenerator.ToUpper() == "IMAGEPROCESSOR")
                {

                    // The output path becomes J\S_U\42\<REVIEWFILEID>.jpg. It is used as both
                    // FILENAME and DESTINATIONFILENAME in the request.
                    sbOutputPath.AppendFormat(@"\{0}.jpg", str_OutputFilePath);

                    // Builds the image converter request: a preview JPG at 72 DPI and 24-bit
                    // depth. Paths pass through TrimAndReplaceSpecialChars before they go into the
                    // attribute values.
                    sb_InputParam.AppendFormat(@"<FILECONVERTER>
	                                            <INPUT FILENAME='{0}' EVENT='GENERATEPREVIEWFILE'/>
	                                            <OUTPUTLIST><OUTPUT>
	                                            <FILEFORMAT FILENAME='{2}' FILEFORMAT='JPG' QUALITY='0' DPI='72' DEPTH='24' DESTINATIONFILENAME='{2}' EVENT='GeneratePreviewFile'>JPG</FILEFORMAT>
                                                </OUTPUT></OUTPUTLIST>
                                          </FILECONVERTER>",
                                                                                                ALCommon.TrimAndReplaceSpecialChars(sb_TempFilePath.ToString()),
                                                                                                this.TenantName, 
                                                                                                ALCommon.TrimAndReplaceSpecialChars(sbOutputPath.ToString()));


                }
                else if (str_MediaGenerator.ToUpper() == "PDF2SWF")
                {
                    // PDF output goes to J\S_U\42\<REVIEWFILEID>.swf.
                    sbOutputPath.AppendFormat(@"\{0}.swf", str_OutputFilePath);

                    // The SWF request also carries the original source name and the display name
                    // as element text, alongside the fixed pdf2swf arguments.
                    sb_InputParam.AppendFormat(@"<FILECONVERTER>
	                                            <INPUT FILENAME='{0}' MEDIAGENERATOR='pdf2swf.exe' EVENT='CONVERTPDFTOSWF'/>
                                                <INPUTFILENAME>{3}</INPUTFILENAME>
                                                <INPUTFILDISPLAYENAME>{4}</INPUTFILDISPLAYENAME>                                                
	                                            <OUTPUTLIST><OUTPUT>
	                                            <FILEFORMAT FILENAME='{2}' DESTINATIONFILENAME='{2}' MEDIAGENERATORPARAM='-T9 -f -t' MEDIAGENERATOR='pdf2swf.exe' EVENT='CONVERTPDFTOSWF'>SWF</FILEFORMAT>
                                                </OUTPUT></OUTPUTLIST>
                                          </FILECONVERTER>",
                                                           ALCommon.TrimAndReplaceSpecialChars(sb_TempFilePath.ToString()),
                                                           this.TenantName, 
                                                           ALCommon.TrimAndReplaceSpecialChars(sbOutputPath.ToString()), 
                                                           ALCommon.TrimAndReplaceSpecialChars(str_SourceFilePath), 
                                                           ALCommon.TrimAndReplaceSpecialChars(str_ProcessFileName));
                }
                else
                {
                    // Any generator other than the image processor and pdf2swf gets an FLV
                    // encoding request, with output J\S_U\42\<REVIEWFILEID>.flv.
                    sbOutputPath.AppendFormat(@"\{0}.flv", str_OutputFilePath);

                    //encoding to flv
                    sb_InputParam.AppendFormat(@"<REQUEST>
		                                            <SOURCEFILE>{0}</SOURCEFILE>
		                                            <TENANTNAME>{1}</TENANTNAME>
		                                            <OUTPUTFILE>{2}</OUTPUTFILE>
		                                            <JOBPATH>{3}</JOBPATH>
		                                            <VIDEOWIDTH>0</VIDEOWIDTH>
		                                            <VIDEOHEIGHT>0</VIDEOHEIGHT>
		                                            <FLVGENERATOR>MEncoder.exe</FLVGENERATOR>
		                                            <LOGPATH>{4}</LOGPATH>
		                                            <FLVGENERATORPARAM>-mc 0 -af volnorm -ofps 25 -srate 44100 -oac mp3lame -lameopts abr:br=64 -ovc lavc -of lavf -lavfopts format=flv -lavcopts vcodec=flv:vbitrate=512:mbd=2:mv0:trell:v4mv:cbp:last_pred=3 -vf harddup</FLVGENERATORPARAM>
	                                          </REQUEST>",
                                                                     ALCommon.TrimAndReplaceSpecialChars(sb_TempFilePath.ToString()),
                                                                     this.TenantName, 
                                                                     ALCommon.TrimAndReplaceSpecialChars(sbOutputPath.ToString()), 
                                                                     ALCommon.TrimAndReplaceSpecialChars(str_JobPath), 
                                                                     ALCommon.TrimAndReplaceSpecialChars(str_JobPath));

                }
                //creating job in media workflow for generating file from source file
                sb_JobDetailsGenerator = new StringBuilder();
                // The job-details envelope ties the conversion back to the workflow process,
                // review file, initiating user and job id. FILEPATH uses the caller's
                // str_TempFilePath, not the temporary copy built above.
                sb_JobDetailsGenerator.AppendFormat(@"<JOBDETAILS TYPE=""MEDIA TOPIC CREATION MULTIFILE"">
		                                                        <WORKFLOWPROCESSID>{0}</WORKFLOWPROCESSID>
		                                                        <REVIEWFILEID>{1}</REVIEWFILEID>
		                                                        <JOBINITATORID>{2}</JOBINITATORID>
                                                                <JOBID>{3}</JOBID>
		                                                        <JOBTYPE>MEDIA TOPIC CREATION MULTIFILE</JOBTYPE>
                                                                <FILEPATH>{4}</FILEPATH>
	                                                        </JOBDETAILS>",
                                                                        str_ProcessID,
                                                                        xEle_ProcessDetails.Element("REVIEWFILEID").Value,
                                                                        this.UserID.ToString(),
                                                                        ulong_jobId.ToString(),
                                                                        str_TempFilePath);
        
                // The message id is generated separately from the job id, so each send has its own
                // identifier.
                ALCommon.GenerateUniqueID(ref ulong_messageId);

                // Hands the converter XML, generator name, message id and job details to the
                // router, which returns an error string or null.
                str_Error = objMediaRequestRouter.SendRequestToMediaProcessor(sb_InputParam.ToString(), str_MediaGenerator, ulong_messageId.ToString(), sb_JobDetailsGenerator.ToString());

                if (str_Error != null)
                {
                    return str_Error;
                }

            }
            catch (Exception objException)
            {
                sb_ExceptionMessage = new StringBuilder(10);
                // The detail text is labelled "ProcessID" but carries the review file id from the
                // process details.
                sb_ExceptionMessage.Append("ProcessID = " + xEle_ProcessDetails.Element("REVIEWFILEID").Value);

                // Every exception is reported as a critical GeneralException, with the original
                // exception attached.
                objALError = new ALError(ErrorCodes.GeneralException, "Exception while creating Media Processor Job.", ErrorObjectType.Others, "Entity", ErrorType.Critical, objException, sb_ExceptionMessage.ToString());

                // The serialized ALError is both logged and returned, so callers get the same text
                // that is written to the trace.
                str_Error = objALError.Serialize();

                ExceptionTracing.LogError(this.TenantName, str_Error);
                return str_Error;
            }

            // Null means the file was copied and the request was accepted by the router.
            return null;
        }
        #endregion

        #region "Private Method(s)"

        /// <summary>
        /// This function is used to transfer assets from subflow activity to subflow instance data field if any assets is in input.
        /// </summary>
        /// <param name="SubflowActivityID">Subflow activity id.</param>
        /// <param name="str_Status">It's subflow state.</param>
        /// <returns>error string or null</returns>
        public string TransferAssetsOnInitialisation(string SubflowActivityID, string str_Status)
        {


            // Keeps the lookup result unless later steps overwrite it; this variable is the
            // method's return value.
            string str_Error = null;
            string str_SubflowActivityXML = null;
            XPathDocument objXpathDoc_SubflowActivity = null;
            XPathNavigator navXPath_SubflowActivity = null;
            XPathNavigator navXPath_ActualParameters = null;
            XPathNavigator navXPath_ChildActualParameters = null;
            XPathNavigator navXPath_ChildFormalParameters = null;
            XPathNavigator navXPath_FormalParameter = null;
            XPathNavigator navXPath_DataFieldsColl = null;
            XPathNavigator navXPath_DataField = null;
            XPathNavigator navXPath_FormalParameters = null;
            XPathNavigator navXPath_NavigationPath = null;
            XPathNavigator navXPath_TypePrimaryKey = null;
            string str_ParameterName = null;
            string str_FormalParameterId = null;
            string str_InputSequence = null;
            string str_ActualParameterId = null;
            string str_DataFieldName = null;
            string str_PrimaryKeyName = null;
            string str_PrimaryKeyValue = null;
            string str_PrimaryKeyType = null;
            string str_RelationName = null;
            ParameterMap objParameterMap = null;
            int int_pos = -1;
            XPathNodeIterator objXpInputIterator = null;
            EntityFacetCollection objEntityFacetCollection = null;
            List<EntityFacetCollection> objEntityFacetCollectionCol = null;


            // Fetches one XML document that holds the subflow activity, its parent process and the
            // child subflow definition.
            str_Error = GetFormalParametersAndActualParametersForSubflow(SubflowActivityID, out str_SubflowActivityXML);

            // Any non-empty error from the lookup is returned unchanged, without parsing.
            if (string.IsNullOrEmpty(str_Error))
            {
                // An XPathDocument is read-only, so every navigator below only reads the fetched
                // XML.
                objXpathDoc_SubflowActivity = new XPathDocument(new StringReader(str_SubflowActivityXML));

                navXPath_SubflowActivity = objXpathDoc_SubflowActivity.CreateNavigator();
                // The navigator is re-pointed at the first ACTIVITY. All the following paths are
                // relative to it, and none of these lookups is null-checked.
                navXPath_SubflowActivity = navXPath_SubflowActivity.SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY");

                // The activity's actual parameters bind the parent's data fields to the child's
                // formal parameters.
                navXPath_ActualParameters = navXPath_SubflowActivity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTUALPARAMETERS");

                // The parent process's relevant data fields; each actual parameter id is matched
                // against these DATAFIELDID values.
                navXPath_DataFieldsColl = navXPath_SubflowActivity.SelectSingleNode("PROCESS_ACTIVITY/WORKFLOWPROCESS/PROCESS_INFORMATION/WORKFLOWPROCESSINFO/RELEVANTDATAFIELDS");
                // The child subflow's relevant data fields. They are passed to the update routine
                // as the target definition.
                navXPath_ChildFormalParameters = navXPath_SubflowActivity.SelectSingleNode("SUBFLOWACTIVITY/WORKFLOWPROCESS/PROCESS_INFORMATION/WORKFLOWPROCESSINFO/RELEVANTDATAFIELDS");

                // .Value is read directly, so this node must exist; there is no try/catch here, so
                // any exception reaches the caller.
                string str_SubflowCategory = navXPath_SubflowActivity.SelectSingleNode("SUBFLOWACTIVITY/WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWSUBCATEGORY").Value;

                navXPath_FormalParameters = navXPath_SubflowActivity.SelectSingleNode("SUBFLOWACTIVITY/WORKFLOWPROCESS/PROCESS_INFORMATION/WORKFLOWPROCESSINFO/FORMALPARAMETERS");


                // When the child declares no formal parameters, nothing is transferred and
                // str_Error keeps the lookup result.
                if (navXPath_FormalParameters != null && !string.IsNullOrEmpty(navXPath_FormalParameters.InnerXml))
                {
                    // One entry per distinct entity key. Several parameter maps can share an
                    // entry.
                    objEntityFacetCollectionCol = new List<EntityFacetCollection>();
                    // Only input-capable parameters (IN or INOUT) whose declared type is
                    // RELATIONSHIP are considered.
                    objXpInputIterator = navXPath_FormalParameters.Select(@"PROCESS_FORMALPARAMETERS/FORMALPARAMETER[(MODE='IN' or MODE='INOUT') and DATATYPE/DECLAREDTYPE/text()='RELATIONSHIP']");
                    while (objXpInputIterator.MoveNext())
                    {
                        navXPath_FormalParameter = objXpInputIterator.Current;
                        // The names are compared in upper case, so "activity_item" matches as well
                        // as "ACTIVITY_ITEM".
                        str_ParameterName = navXPath_FormalParameter.SelectSingleNode("FORMALPARAMETERNAME").Value;
                        // Only the ACTIVITY_ITEM and ACTIVITY_LINKEDITEM parameters are
                        // transferred; every other relationship parameter is skipped by the
                        // continue below.
                        if (str_ParameterName.ToUpper() == "ACTIVITY_ITEM" || str_ParameterName.ToUpper() == "ACTIVITY_LINKEDITEM")
                        {
                            str_FormalParameterId = navXPath_FormalParameter.SelectSingleNode("FORMALPARAMETERID").Value;
                            str_InputSequence = navXPath_FormalParameter.SelectSingleNode("SEQUENCENUMBER").Value;
                        }
                        else
                        {
                            continue;
                        }

                        // Formal and actual parameters are paired by sequence number. For example,
                        // sequence "2" selects ACTUALPARAMETER[SEQUENCENUMBER='2'].
                        navXPath_ChildActualParameters = navXPath_ActualParameters.SelectSingleNode("ACTUALPARAMETERS/ACTUALPARAMETER[SEQUENCENUMBER='" + str_InputSequence + "']");
                        // A parameter with no matching actual binding, or a parent with no
                        // relevant data fields, is skipped instead of failing.
                        if (navXPath_ChildActualParameters == null || navXPath_DataFieldsColl == null)
                        {
                            continue;
                        }

                        str_ActualParameterId = navXPath_ChildActualParameters.SelectSingleNode("ACTUALPARAMETERID").Value;
                        // The actual parameter id identifies the parent data field that feeds this
                        // input.
                        navXPath_DataField = navXPath_DataFieldsColl.SelectSingleNode("PROCESS_DATAFIELDS/DATAFIELD[DATAFIELDID='" + str_ActualParameterId + "']");

                        if (navXPath_DataField == null)
                        {
                            continue;
                        }
                        // DATAFIELDNAME is read without a null check once the data field has been
                        // found.
                        str_DataFieldName = navXPath_DataField.SelectSingleNode("DATAFIELDNAME").Value;
                        
                        // The map records the parent data field (actual id), the child parameter
                        // (formal id) and the field name for the update step.
                        objParameterMap = new ParameterMap(str_ActualParameterId, str_FormalParameterId, str_DataFieldName);
                        // The data type is set to RELATIONSHIP because the XPath filter already
                        // guarantees it.
                        objParameterMap.DataType = "RELATIONSHIP";
                        // Only data fields stored through a navigation path produce an entry;
                        // others are dropped silently.
                        navXPath_NavigationPath = navXPath_DataField.SelectSingleNode("STORAGE/NAVIGATIONPATH");
                        if (navXPath_NavigationPath != null)
                        {
                            // Looks for a grandchild of NAVIGATIONPATH with Type='RELATION'. Its
                            // TypeName and PrimaryKeyName describe the related type, while the
                            // first child above it identifies the owning entity.
                            navXPath_TypePrimaryKey = navXPath_NavigationPath.SelectSingleNode("child::node()/child::node()[@Type='RELATION']");
                            if (navXPath_TypePrimaryKey != null)
                            {
                                objParameterMap.TypeName = navXPath_TypePrimaryKey.GetAttribute("TypeName", "");
                                objParameterMap.TypePrimaryKeyName = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyName", "");                                
                                // Moves to the first child of NAVIGATIONPATH. Its attributes give
                                // the entity's key name, key value and type.
                                navXPath_TypePrimaryKey = navXPath_NavigationPath.SelectSingleNode("child::node()");
                                str_PrimaryKeyName = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyName", "");
                                str_PrimaryKeyValue = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyValue", "");
                                str_PrimaryKeyType = navXPath_TypePrimaryKey.GetAttribute("Type", "");
                                // The element name of that first child becomes the relation name
                                // in the entity key.
                                str_RelationName = navXPath_TypePrimaryKey.Name;

                                // The facet collection is keyed by relation name plus primary key
                                // name, value and type, and is used below to group parameter maps.
                                objEntityFacetCollection = new EntityFacetCollection(str_RelationName, str_PrimaryKeyName, str_PrimaryKeyValue, str_PrimaryKeyType);
                                // Contains and IndexOf use EntityFacetCollection's equality. A key
                                // equal to one already collected adds the map to the existing
                                // entry, and the new instance is discarded.
                                if (!objEntityFacetCollectionCol.Contains(objEntityFacetCollection))
                                {
                                    objEntityFacetCollection.AddDataField(objParameterMap);
                                    objEntityFacetCollectionCol.Add(objEntityFacetCollection);
                                }
                                else
                                {
                                    // IndexOf finds the stored equal entry, so the map is added to
                                    // the instance that is actually kept in the list.
                                    int_pos = objEntityFacetCollectionCol.IndexOf(objEntityFacetCollection);
                                    objEntityFacetCollectionCol[int_pos].AddDataField(objParameterMap);
                                }
                            }                            
                        }
                    }

                    // Passed by ref; fills values into the collected entries and returns an error
                    // string or null.
                    str_Error = GetDataFieldValues(ref objEntityFacetCollectionCol);
                    if (str_Error == null)
                    {
                        // These two log lines bracket the update that follows, so the trace shows
                        // whether it was reached.
                        ALCommon.WriteLog(this.TenantName, "Process Manager", "ProcessManager", this.SessionID.ToString(), "After GetDataFieldValues() function.");
                        ALCommon.WriteLog(this.TenantName, "Process Manager", "ProcessManager", this.SessionID.ToString(), "Before UpdateProcessDataFieldsOnProcessInitialization() function.");
                        // The update runs only when the child has relevant data fields and at
                        // least one entity key was collected. Otherwise str_Error stays null from
                        // GetDataFieldValues.
                        if (navXPath_ChildFormalParameters != null && objEntityFacetCollectionCol.Count > 0)
                        {
                            // Writes the collected values into the child process's data fields,
                            // using the subflow category and the given status.
                            str_Error = UpdateProcessDataFieldsOnProcessInitialization(objEntityFacetCollectionCol, navXPath_ChildFormalParameters, str_SubflowCategory, str_Status);                            
                        }                        
                    }
                }
            }

            // Returns the last error produced, or null when every step that ran succeeded.
            return str_Error;

        }

        /// <summary>
        /// This function is used to transfer data form subflow to it's subflow activity instance data fields.
        /// </summary>
        /// <param name="ProcessID"></param>
        /// <param name="SubflowActivityID"></param>
        /// <returns></returns>
        private string TransferDataOnProcessCompletion(string ProcessID, string SubflowActivityID)
        {
            // Either null or a wrapped ALEngineError XML string at each exit point.
            string str_Error = null;
            string str_SubflowXML = null;
            XPathDocument objXPath_SubflowDoc = null;
            XPathNavigator navXPath_Subflow = null;
            XPathNavigator navXPath_ChildProcessFormalParameters = null;
            XPathNavigator navXPath_ChildActivityActualParameters = null;
            XPathNavigator navXPath_ChildDataField = null;
            XPathNavigator navXPath_NavigationPath = null;
            XPathNavigator navXPath_TypePrimaryKey = null;
            XPathNavigator navXPath_RelationPrimaryKey = null;
            XPathNodeIterator objXPath_ProcessFormalParameterIterator = null;
            string str_ActualParameterId = null;
            string str_ChildParameterSequence = null;
            string str_FormalParameterId = null;
            string str_DataFieldName = null;
            string str_DataType = null;
            string str_PrimaryKeyName = null;
            string str_PrimaryKeyValue = null;
            string str_PrimaryKeyType = null;
            string str_RelationName = null;
            string str_TransferType = null;
            ParameterMap objParameterMap = null;
            EntityFacetCollection objEntityFacetCollection = null;
            List<EntityFacetCollection> objEntityFacetCollectionCol = null;
            string str_RelationshipName = null;

            int int_pos = -1;
            
            Services.Engines.ALEngineError objALEError = null;
            System.Collections.Specialized.StringDictionary objSDPropertyBag = null;
                               
            // The start and end log lines, together with those around each sub-call, let the trace
            // show how far the transfer got.
            ALCommon.WriteLog(this.TenantName, "Process Manager", "ProcessManager", this.SessionID.ToString(), "Start TransferDataOnProcessCompletion() function.");

            //Preparation of formal parameter and actual parameter collection
            //Formal parameter collection will hold all the formal parameters for subflow i.e process.and process instance data field
            //Actual parameter collection will hold all the activity instance data fields
            objEntityFacetCollectionCol = new List<EntityFacetCollection>();

            //Getting the formal and actual parameters for process and it's subflow activity.
            ALCommon.WriteLog(this.TenantName, "Process Manager", "ProcessManager", this.SessionID.ToString(), "Before GetFormalParametersAndActualParametersForProcess() function.");
            // Fetches the child process definition, including its subflow activity, as XML. A null
            // XML with no error makes the method skip all work and return null.
            str_Error = GetFormalParametersAndActualParametersForProcess(ProcessID, SubflowActivityID, out str_SubflowXML);
            ALCommon.WriteLog(this.TenantName, "Process Manager", "ProcessManager", this.SessionID.ToString(), "After GetFormalParametersAndActualParametersForProcess() function.");
            
            if (str_Error == null && str_SubflowXML != null)
            {
                // Parsed read-only; every navigator below is derived from this document.
                objXPath_SubflowDoc = new XPathDocument(new StringReader(str_SubflowXML));
                navXPath_Subflow = objXPath_SubflowDoc.CreateNavigator();
                // All paths below are relative to the first WORKFLOWPROCESS in the collection.
                navXPath_Subflow = navXPath_Subflow.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");
                navXPath_ChildProcessFormalParameters = navXPath_Subflow.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/FORMALPARAMETERS");

                // The child process's relevant data fields; each output formal parameter is looked
                // up here by its id.
                XPathNavigator navXPath_RelevantDataFields = navXPath_Subflow.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/RELEVANTDATAFIELDS");
                // The parent's subflow activity is nested under the child process in this
                // document. It is not null-checked, so it must be present.
                XPathNavigator navXPath_SubflowActivity = navXPath_Subflow.SelectSingleNode("SUBFLOWACTIVITY/ACTIVITY");
                // The activity's actual parameters name the parent data fields that receive the
                // child's outputs.
                XPathNavigator navXPath_ActualParameters = navXPath_SubflowActivity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTUALPARAMETERS");

                // A child with no formal parameters transfers nothing and falls through to the end
                // log with str_Error null.
                if (navXPath_ChildProcessFormalParameters != null && !string.IsNullOrEmpty(navXPath_ChildProcessFormalParameters.InnerXml))
                {
                    //output mode operators in formal parameter collection.
                    objXPath_ProcessFormalParameterIterator = navXPath_ChildProcessFormalParameters.Select(@"PROCESS_FORMALPARAMETERS/FORMALPARAMETER[MODE='OUT' or MODE='INOUT']");
                    
                    // This is the reverse of the initialisation transfer: only OUT and INOUT
                    // parameters flow back to the parent, and no data type filter is applied.
                    while (objXPath_ProcessFormalParameterIterator.MoveNext())
                    {
                        // These are reset on each pass so that a relationship name, transfer type
                        // or entity key from the previous parameter cannot leak into this one.
                        str_RelationshipName = null;
                        str_TransferType = null;
                        objEntityFacetCollection = null;
                        navXPath_ChildActivityActualParameters = objXPath_ProcessFormalParameterIterator.Current;

                        // Despite its name, this navigator holds the current formal parameter of
                        // the child process.
                        str_FormalParameterId = navXPath_ChildActivityActualParameters.SelectSingleNode("FORMALPARAMETERID").Value;
                        
                        //matching formal parameter and actual parameter with saem input mode sequence number.
                        str_ChildParameterSequence = navXPath_ChildActivityActualParameters.SelectSingleNode("SEQUENCENUMBER").Value;
                        // The FORMALPARAMETERS variable is reused for the matched actual
                        // parameter. The iterator was already created from it, so the loop is
                        // unaffected.
                        navXPath_ChildProcessFormalParameters = navXPath_ActualParameters.SelectSingleNode("ACTUALPARAMETERS/ACTUALPARAMETER[SEQUENCENUMBER='" + str_ChildParameterSequence + "']");

                        if (navXPath_ChildProcessFormalParameters != null)
                        {
                            // The actual parameter id identifies the parent data field that will
                            // receive the value.
                            str_ActualParameterId = navXPath_ChildProcessFormalParameters.SelectSingleNode("ACTUALPARAMETERID").Value;

                            // The child's data field is found by the formal parameter id, unlike
                            // initialisation, which looks up the parent field by the actual id.
                            navXPath_ChildDataField = navXPath_RelevantDataFields.SelectSingleNode("PROCESS_DATAFIELDS/DATAFIELD[DATAFIELDID='" + str_FormalParameterId + "']");
                            if (navXPath_ChildDataField != null)
                            {
                                str_DataFieldName = navXPath_ChildDataField.SelectSingleNode("DATAFIELDNAME").Value;
                                // BASICTYPE wins when both are present; DECLAREDTYPE is read only
                                // when BASICTYPE is absent.
                                if (navXPath_ChildDataField.SelectSingleNode("DATATYPE/BASICTYPE") != null)
                                {
                                    str_DataType = navXPath_ChildDataField.SelectSingleNode("DATATYPE/BASICTYPE").Value;
                                }
                                else if (navXPath_ChildDataField.SelectSingleNode("DATATYPE/DECLAREDTYPE") != null)
                                {
                                    str_DataType = navXPath_ChildDataField.SelectSingleNode("DATATYPE/DECLAREDTYPE").Value;
                                }
                                // TRANSFERTYPE is optional; it is copied onto the map only in the
                                // plain-relation case below.
                                if (navXPath_ChildDataField.SelectSingleNode("TRANSFERTYPE") != null)
                                {
                                    str_TransferType = navXPath_ChildDataField.SelectSingleNode("TRANSFERTYPE").Value;
                                }

                                // The map pairs the parent field (actual id) with the child field
                                // (formal id), so the update knows where each value goes.
                                objParameterMap = new ParameterMap(str_ActualParameterId, str_FormalParameterId, str_DataFieldName);
                                objParameterMap.DataType = str_DataType;
                                //navgation path for relationship type data fields.
                                navXPath_NavigationPath = navXPath_ChildDataField.SelectSingleNode("STORAGE/NAVIGATIONPATH");
                                // A data field with no navigation path yields no entity key, so
                                // its map is not collected.
                                if (navXPath_NavigationPath != null)
                                {

                                    //checking for relation item or normal text content within navigation path.
                                    navXPath_TypePrimaryKey = navXPath_NavigationPath.SelectSingleNode("child::node()/child::node()[@Type='RELATION']/child::node()[@Type]");
                                    
                                    //its Relation
                                    if (navXPath_TypePrimaryKey != null)
                                    {
                                        
                                        // Looks for a second RELATION beneath that typed node,
                                        // that is, a relation nested inside a relation.
                                        navXPath_RelationPrimaryKey = navXPath_TypePrimaryKey.SelectSingleNode("child::node()[@Type='RELATION']");

                                        //its relation under relation
                                        if (navXPath_RelationPrimaryKey != null)
                                        {
                                            objParameterMap.TypeName = navXPath_RelationPrimaryKey.GetAttribute("TypeName", "");
                                            objParameterMap.TypePrimaryKeyName = navXPath_RelationPrimaryKey.GetAttribute("PrimaryKeyName", "");
                                            // Both variables now refer to the same navigator
                                            // object, so the MoveToParent call below moves both.
                                            navXPath_TypePrimaryKey = navXPath_RelationPrimaryKey;
                                            // The parent of the nested RELATION is the typed node
                                            // found by the first check; the entity key is read
                                            // from it.
                                            navXPath_TypePrimaryKey.MoveToParent(); //moving back to the Primary Key node.

                                            // The attributes on that typed node identify the
                                            // entity whose values are transferred.
                                            str_PrimaryKeyName = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyName", "");
                                            str_PrimaryKeyValue = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyValue", "");
                                            str_PrimaryKeyType = navXPath_TypePrimaryKey.GetAttribute("Type", "");
                                            str_RelationName = navXPath_TypePrimaryKey.Name;
                                            objEntityFacetCollection = new EntityFacetCollection(str_RelationName, str_PrimaryKeyName, str_PrimaryKeyValue, str_PrimaryKeyType);
                                        }
                                        else
                                        {
                                            // Re-selects the same typed node as the first check,
                                            // because navXPath_RelationPrimaryKey is null on this
                                            // path.
                                            navXPath_RelationPrimaryKey = navXPath_NavigationPath.SelectSingleNode("child::node()/child::node()[@Type='RELATION']/child::node()[@Type]");

                                            // its Response
                                            if (navXPath_RelationPrimaryKey.Name.ToUpper() == "RESPONSE")
                                            {
                                                // get the relation node above the Response
                                                navXPath_RelationPrimaryKey = navXPath_NavigationPath.SelectSingleNode("child::node()/child::node()[@Type='RELATION']");
                                                // For a RESPONSE node, the RELATION element above it
                                                // supplies the relationship name, upper-cased, which
                                                // is stored on the map.
                                                str_RelationshipName = navXPath_RelationPrimaryKey.Name.ToUpper();
                                                // Moves from the RELATION node to the first child of
                                                // NAVIGATIONPATH, so a response is keyed by its
                                                // owning entity, not by the response itself.
                                                navXPath_RelationPrimaryKey.MoveToParent(); //moving back to the Primary Key node.

                                                str_PrimaryKeyName = navXPath_RelationPrimaryKey.GetAttribute("PrimaryKeyName", "");
                                                str_PrimaryKeyValue = navXPath_RelationPrimaryKey.GetAttribute("PrimaryKeyValue", "");
                                                str_PrimaryKeyType = navXPath_RelationPrimaryKey.GetAttribute("Type", "");
                                                str_RelationName = navXPath_RelationPrimaryKey.Name;
                                                objEntityFacetCollection = new EntityFacetCollection(str_RelationName, str_PrimaryKeyName, str_PrimaryKeyValue, str_PrimaryKeyType);
                                                // Only the RESPONSE case sets RelationshipName; the
                                                // other branches leave it unset on the map.
                                                objParameterMap.RelationshipName = str_RelationshipName;
                                            }
                                            else
                                            {
                                                // Any typed child other than RESPONSE is itself the
                                                // entity key. Its element name becomes the relation
                                                // name.
                                                str_PrimaryKeyName = navXPath_RelationPrimaryKey.GetAttribute("PrimaryKeyName", "");
                                                str_PrimaryKeyValue = navXPath_RelationPrimaryKey.GetAttribute("PrimaryKeyValue", "");
                                                str_PrimaryKeyType = navXPath_RelationPrimaryKey.GetAttribute("Type", "");
                                                str_RelationName = navXPath_RelationPrimaryKey.Name;
                                                objEntityFacetCollection = new EntityFacetCollection(str_RelationName, str_PrimaryKeyName, str_PrimaryKeyValue, str_PrimaryKeyType);
                                            }
                                        }
                                    }
                                    //non relation.
                                    else
                                    {
                                        // Without a typed node under the RELATION, the layout is
                                        // the same as in the initialisation transfer: a RELATION
                                        // grandchild under the entity node.
                                        navXPath_TypePrimaryKey = navXPath_NavigationPath.SelectSingleNode("child::node()/child::node()[@Type='RELATION']");
                                        if (navXPath_TypePrimaryKey != null)
                                        {
                                            // Type details come from the RELATION node; the entity
                                            // key comes from the first child of NAVIGATIONPATH.
                                            objParameterMap.TypeName = navXPath_TypePrimaryKey.GetAttribute("TypeName", "");
                                            objParameterMap.TypePrimaryKeyName = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyName", "");
                                            // The transfer type is set only here, and only when
                                            // the data field declared one.
                                            if (str_TransferType != null)
                                            {
                                                objParameterMap.TransferType = str_TransferType;
                                            }                                            
                                            // The first child of NAVIGATIONPATH holds the owning
                                            // entity's key name, value and type.
                                            navXPath_TypePrimaryKey = navXPath_NavigationPath.SelectSingleNode("child::node()");
                                            str_PrimaryKeyName = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyName", "");
                                            str_PrimaryKeyValue = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyValue", "");
                                            str_PrimaryKeyType = navXPath_TypePrimaryKey.GetAttribute("Type", "");
                                            str_RelationName = navXPath_TypePrimaryKey.Name;
                                            objEntityFacetCollection = new EntityFacetCollection(str_RelationName, str_PrimaryKeyName, str_PrimaryKeyValue, str_PrimaryKeyType);
                                        }
                                        else
                                        {
                                            // With no RELATION at all, the first child of
                                            // NAVIGATIONPATH, if any, is taken as a plain entity
                                            // key.
                                            navXPath_TypePrimaryKey = navXPath_NavigationPath.SelectSingleNode("child::node()");
                                            if (navXPath_TypePrimaryKey != null)
                                            {
                                                // Without a RELATION node, no TypeName or
                                                // TypePrimaryKeyName is set on the map.
                                                str_PrimaryKeyName = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyName", "");
                                                str_PrimaryKeyValue = navXPath_TypePrimaryKey.GetAttribute("PrimaryKeyValue", "");
                                                str_PrimaryKeyType = navXPath_TypePrimaryKey.GetAttribute("Type", "");
                                                str_RelationName = navXPath_TypePrimaryKey.Name;
                                                objEntityFacetCollection = new EntityFacetCollection(str_RelationName, str_PrimaryKeyName, str_PrimaryKeyValue, str_PrimaryKeyType);
                                            }
                                        }
                                    }

                                    // Null here means no key node was found, so this parameter's
                                    // map is dropped.
                                    if (objEntityFacetCollection != null)
                                    {
                                        // Maps are grouped by EntityFacetCollection equality, so
                                        // outputs for the same entity key share one entry.
                                        if (!objEntityFacetCollectionCol.Contains(objEntityFacetCollection))
                                        {
                                            objEntityFacetCollection.AddDataField(objParameterMap);
                                            objEntityFacetCollectionCol.Add(objEntityFacetCollection);
                                        }
                                        else
                                        {
                                            // The map is added to the stored equal instance, not
                                            // to the new one built for the comparison.
                                            int_pos = objEntityFacetCollectionCol.IndexOf(objEntityFacetCollection);
                                            objEntityFacetCollectionCol[int_pos].AddDataField(objParameterMap);
                                        }
                                    }                                    
                                    
                                }
                            }
                        }
                    }

                    // Fills the collected entries with current values, by ref, before they are
                    // written back.
                    str_Error = GetDataFieldValues(ref objEntityFacetCollectionCol);
                    if (str_Error != null)
                    {
                        objSDPropertyBag = new System.Collections.Specialized.StringDictionary();
                        objSDPropertyBag.Add("MOREINFO", "Error while getting data field values.");
                        objALEError = new Welbeza.Services.Engines.ALEngineError();
                        objALEError.AppendError("GET_DATAFIELDS_FAILED", this.GetType().ToString(), "TransferDataOnProcessCompletion()", null, str_Error);
                        // The inner error is wrapped under GET_DATAFIELDS_FAILED, and the method
                        // exits without updating anything.
                        str_Error = objALEError.ErrorCollectionXML;
                        return str_Error;
                    }

                    ALCommon.WriteLog(this.TenantName, "Process Manager", "ProcessManager", this.SessionID.ToString(), "Before UpdateProcessDataFieldsOnCompletion() function.");
                    // Unlike initialisation, this runs even when no entries were collected.
                    str_Error = UpdateProcessDataFieldsOnCompletion(objEntityFacetCollectionCol, SubflowActivityID);
                    if (str_Error != null)
                    {
                        objSDPropertyBag = new System.Collections.Specialized.StringDictionary();
                        objSDPropertyBag.Add("SUBFLOWACTIVITYID", SubflowActivityID);
                        objSDPropertyBag.Add("MOREINFO", "Error while updating data fields on process completion.");
                        objALEError = new Welbeza.Services.Engines.ALEngineError();
                        objALEError.AppendError("UPDATE_DATAFIELDS_FOR_PROCESS_FAILED", this.GetType().ToString(), "TransferDataOnProcessCompletion()", null, str_Error);
                        // The update error is wrapped under UPDATE_DATAFIELDS_FOR_PROCESS_FAILED,
                        // so the caller sees which stage failed.
                        str_Error = objALEError.ErrorCollectionXML;
                        return str_Error;
                    }
                    ALCommon.WriteLog(this.TenantName, "Process Manager", "ProcessManager", this.SessionID.ToString(), "After UpdateProcessDataFieldsOnCompletion() function.");
                }
            }
            else if(str_Error != null)
            {
                // Reached only when the parameter lookup failed. A null XML without an error skips
                // both branches and returns null.
                objSDPropertyBag = new System.Collections.Specialized.StringDictionary();
                objSDPropertyBag.Add("WORKFLOWPROCESSID", ProcessID);
                objSDPropertyBag.Add("SUBFLOWACTIVITYID", SubflowActivityID);
                objSDPropertyBag.Add("MOREINFO", "Error while getting formal and actual parameters for process.");
                objALEError = new Welbeza.Services.Engines.ALEngineError();
                // The lookup error is nested inside an engine error tagged
                // GET_FORMAL_ACTUAL_PARAMETERS_FOR_PROCESS_FAILED.
                objALEError.AppendError("GET_FORMAL_ACTUAL_PARAMETERS_FOR_PROCESS_FAILED", this.GetType().ToString(), "TransferDataOnProcessCompletion()", null, str_Error);
                // The caller receives the XML error collection, not the raw lookup error string.
                str_Error = objALEError.ErrorCollectionXML;
                return str_Error;
            }

            ALCommon.WriteLog(this.TenantName, "Process Manager", "ProcessManager", this.SessionID.ToString(), "End TransferDataOnProcessCompletion() function.");
            // Null on success, including when there was nothing to transfer.
            return str_Error;
        }
        #endregion
    }
}
