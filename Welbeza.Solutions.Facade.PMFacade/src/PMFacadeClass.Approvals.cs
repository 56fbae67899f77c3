/*
 * Turns workflow process XML into the XML fragments that the approvals screens and services
 * consume. It builds a FILESYSTEM binder for multi-file routes, an editable review-file list and a
 * read-only one, and signed download URLs. It also imports FDF comments into PDFs and forwards two
 * calls to the process-manager web service. Each review file's annotation method is the
 * workflow-level ANNOTATIONMETHOD read by CheckPDFProcessorRequired, unless the file's own
 * PROCESSREVIEWDETAILS has a non-empty ANNOTATIONMETHOD, which then wins. That method decides
 * which links are built and whether comments are imported. The methods share the facade's session
 * fields (SessionID, UserID, TenantName, CurrentLanguage), PMServiceObj and lockedObject.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;

using System.Web;
using System.IO;
using System.Security;

using Welbeza;




namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass : Facade.CommonFacade.BaseFacade
    {
        /// <summary>
        /// Returns a FILESYSTEM element, as a string, holding one BINDER that gathers the
        /// review-detail FILEFORAPPROVAL files and the binder FILESFORAPPROVAL files. It returns
        /// null when the process XML has neither kind. Files are chosen by whether the data
        /// transfer is done and by str_PrcoessStatus, compared case-insensitively. Binder files are
        /// only added while the status is NEW or DRAFT, after CheckForFileDeletion has screened
        /// them against the parsed binder input and output.
        /// </summary>
        public string CreateBinderXMLForMultiFileRoute(string ProcessDetailsXML, string str_BinderInputXML, string str_BinderOutPutXML, string str_PrcoessStatus, bool bool_DataTransferIsDone)
        {
            XElement xEle_ProcessDetails = null;
            XElement xEle_FileSystem = null;
            XElement xEle_Binder = null;
            XElement xele_BinderOutput = null;
            XElement xele_BinderInput = null;
            string str_XMLMultiFileBinder = null;
            
            bool bool_IsFileExists = false;
            
            
            try
            {
                StringBuilder strBldr_MultiFileBinder = new StringBuilder(50);
                // The XPath expressions below are relative to the root element, so they omit the
                // root's own name; the process XML is expected to be a whole WORKFLOWPROCESS
                // document.
                xEle_ProcessDetails = XElement.Load(XmlReader.Create(new System.IO.StringReader(ProcessDetailsXML)));
                // Nothing is built unless at least one of the two file sets exists; otherwise
                // str_XMLMultiFileBinder stays null and null is returned.
                if (xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']").Count() > 0 || xEle_ProcessDetails.XPathSelectElements("FILESYSTEM/BINDER/FILE[FIELDNAME='FILESFORAPPROVAL']").Count() > 0)
                {
                    // An empty or null binder output is left as a null element, and
                    // CheckForFileDeletion then receives null for it; the same holds for the
                    // binder input below.
                    if (!string.IsNullOrEmpty(str_BinderOutPutXML))
                    {
                        xele_BinderOutput = XElement.Load(XmlReader.Create(new System.IO.StringReader(str_BinderOutPutXML)));

                    }

                    if (!string.IsNullOrEmpty(str_BinderInputXML))
                    {
                        xele_BinderInput = XElement.Load(XmlReader.Create(new System.IO.StringReader(str_BinderInputXML)));

                    }
                    // The BINDER header is fixed: BINDERID 111, FIELDNAME FILEFORAPPROVAL and NAME
                    // MULTIFILEAPPROVALS_UPLOADS. Every selected FILE element is appended after
                    // these three children.
                    XElement myCustomXml = new XElement(
                                                            "BINDER",
                                                            new XElement(
                                                                         "BINDERID",
                                                                         "111"),
                                                            new XElement(
                                                                        "FIELDNAME" ,
                                                                        "FILEFORAPPROVAL"),
                                                            new XElement(
                                                                        "NAME",
                                                                        "MULTIFILEAPPROVALS_UPLOADS"));
                   

                    xEle_Binder = myCustomXml;
                    // xEle_Binder is the child of xEle_FileSystem, so files added to xEle_Binder
                    // later appear in the string serialized from xEle_FileSystem.
                    xEle_FileSystem = new XElement("FILESYSTEM", xEle_Binder);




                    // Case 1: both file sets exist. Binder files are merged in only for a NEW or
                    // DRAFT process whose data has not been transferred yet. In every other
                    // combination, only the review-detail files are copied.
                    if (xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']").Count() > 0 && xEle_ProcessDetails.XPathSelectElements("FILESYSTEM/BINDER/FILE[FIELDNAME='FILESFORAPPROVAL']").Count() > 0)
                    {
                        // Once bool_DataTransferIsDone is true, binder files are never added in
                        // this case, whatever the status is.
                        if (!bool_DataTransferIsDone)
                        {
                            if (!string.IsNullOrEmpty(str_PrcoessStatus))
                            {
                                // The comparison ignores case, so for example "draft" becomes
                                // "DRAFT" and takes this branch, while "Active" falls through to
                                // the else branch.
                                if (str_PrcoessStatus.ToUpper() == "NEW" || str_PrcoessStatus.ToUpper() == "DRAFT")
                                {
                                    // Binder files go in first, so in the output they come before
                                    // the review-detail files.
                                    foreach (XElement xEle_Files in xEle_ProcessDetails.XPathSelectElements("FILESYSTEM/BINDER/FILE[FIELDNAME='FILESFORAPPROVAL']"))
                                    {
                                        bool_IsFileExists = false;
                                        // A true result from CheckForFileDeletion means the file
                                        // is left out of the binder; only files for which it
                                        // returns false are added.
                                        bool_IsFileExists = CheckForFileDeletion(xele_BinderOutput, xele_BinderInput, xEle_Files);
                                        if (!bool_IsFileExists)
                                        {
                                            xEle_Binder.Add(xEle_Files);
                                        }
                                    }
                                    // Review-detail files are added without any deletion check.
                                    foreach (XElement xele_Files in xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']"))
                                    {
                                        xEle_Binder.Add(xele_Files);
                                    }

                                }
                                else
                                {
                                    foreach (XElement xele_Files in xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']"))
                                    {
                                        xEle_Binder.Add(xele_Files);
                                    }
                                }
                            }
                            else
                            {
                                foreach (XElement xele_Files in xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']"))
                                {
                                    xEle_Binder.Add(xele_Files);
                                }
                            }
                        }
                        else
                        {
                            foreach (XElement xele_Files in xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']"))
                            {
                                xEle_Binder.Add(xele_Files);
                            }
                        }
                    }
                    else if (xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']").Count() > 0 && xEle_ProcessDetails.XPathSelectElements("FILESYSTEM/BINDER/FILE[FIELDNAME='FILESFORAPPROVAL']").Count() == 0)
                    {
                        // Case 2: only review-detail files exist, so status and data-transfer
                        // state play no part and all of them are added.
                        foreach (XElement xele_Files in xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']"))
                        {
                            xEle_Binder.Add(xele_Files);
                        }
                    }
                    else if (xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']").Count() == 0 && xEle_ProcessDetails.XPathSelectElements("FILESYSTEM/BINDER/FILE[FIELDNAME='FILESFORAPPROVAL']").Count() > 0)
                    {
                        // Case 3: only binder files exist. Unless the status is NEW or DRAFT,
                        // nothing is added and the result is a BINDER holding only its three
                        // header elements.
                        if (!string.IsNullOrEmpty(str_PrcoessStatus))
                        {
                            if (str_PrcoessStatus.ToUpper() == "NEW" || str_PrcoessStatus.ToUpper() == "DRAFT")
                            {
                                foreach (XElement xEle_Files in xEle_ProcessDetails.XPathSelectElements("FILESYSTEM/BINDER/FILE[FIELDNAME='FILESFORAPPROVAL']"))
                                {
                                    bool_IsFileExists = false;
                                    bool_IsFileExists = CheckForFileDeletion(xele_BinderOutput, xele_BinderInput, xEle_Files);
                                    if (!bool_IsFileExists)
                                    {
                                        xEle_Binder.Add(xEle_Files);
                                    }
                                }
                            }
                        }
                    }


                    // XElement.ToString serializes with indentation, so the returned string is
                    // formatted XML without an XML declaration.
                    str_XMLMultiFileBinder = xEle_FileSystem.ToString();
                }


            }

            catch (Exception ex)
            {

                throw ex;
            }
            return str_XMLMultiFileBinder;
        }

        /// <summary>
        /// Forwards the process ID and review-details XML to the service's GenerateFLVs and returns
        /// its status string unchanged.
        /// </summary>
        public string GenerateFLVs(string str_ProcessID, string str_ProcessReviewDetails)
        {
            string str_Status = null;
            try
            {
                // The URL is set on the shared PMServiceObj right before each call, so the call
                // always goes to the configured ALProcessManagerWS endpoint.
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                str_Status = PMServiceObj.GenerateFLVs(str_ProcessID, str_ProcessReviewDetails);
                return str_Status;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Asks the process-manager service to consolidate the document for one task and review
        /// file, and returns the service's status string unchanged.
        /// </summary>
        public string ConsolidateDocument_MultiFile(string str_TaskID, string str_ReviewFileID)
        {
            string str_Status = null;
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                str_Status = PMServiceObj.ConsolidateDocument_MultiFile(str_TaskID, str_ReviewFileID);
                return str_Status;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Builds the editable approvals list as REVIEWFILESCOLLECTION/PROCESS_REVIEWFILES with one
        /// REVIEWFILES entry per FILEFORAPPROVAL file. The entry holds the file ID, status, type,
        /// display HTML, optional summary, comments, hidden field markup and a STATUS of Completed,
        /// Cancelled or Active. When xml_ProcessXML is null or empty, xml_ResultXML is returned as
        /// null.
        /// </summary>
        public void PrepareApprovalsListXML(string xml_ProcessXML, string xml_SummaryValueNH, string xml_ActivityXML, string str_ApprovalMode, bool bool_SummaryValueExists,out string xml_ResultXML)
        {
            XElement xEle_ProcessDetails = null;
            XElement xEle_Activity = null;
            string str_CheckPDFProcessorRequired = null;
            string str_ReviewFileID = null;
            string str_SummaryValue = null;
            string str_HiddenFieldValue = null;
            string str_Comments = null;
            string str_HTMLForFileForApproval = null;
            string str_FileForApprovalURL = null;
            string str_FileForApprovalType = null;
            string str_DisplayFileName = null;
            string str_PhysicalFilePath = null;
            string str_FileForApprovalName = null;
            string str_ReviewFileStatus = null;
            string str_ReviewStatus = null;
            string str_Description = null;
            string str_Status = null;
            string str_ResponseStatus = null;
            StringBuilder strBldr_ResultXML = null;
            try
            {
                // The out value is set first so every path that returns normally has assigned it.
                xml_ResultXML = null;
                strBldr_ResultXML = new StringBuilder(50);
                if (!string.IsNullOrEmpty(xml_ProcessXML))
                {
                    // str_Status keeps the workflow-level annotation method, which is upper-cased
                    // or "" when absent, for the whole loop. str_CheckPDFProcessorRequired is then
                    // reused per file.
                    str_CheckPDFProcessorRequired = CheckPDFProcessorRequired(xml_ProcessXML);
                    str_Status = str_CheckPDFProcessorRequired;
                    xEle_ProcessDetails = XElement.Load(XmlReader.Create(new System.IO.StringReader(xml_ProcessXML)));
                    // xml_ActivityXML must be well-formed XML whenever the process XML is
                    // non-empty, or parsing throws before any output is built.
                    xEle_Activity = XElement.Load(XmlReader.Create(new System.IO.StringReader(xml_ActivityXML)));
                    strBldr_ResultXML.Append("<REVIEWFILESCOLLECTION>\r\n" +
                                                "<PROCESS_REVIEWFILES>");
                    // Each FILE sits under FILESYSTEM inside a PROCESSREVIEWDETAILS element, so
                    // Parent.Parent below is that review-details element.
                    foreach (XElement xEle_FileForApproval in xEle_ProcessDetails.XPathSelectElements("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']"))
                    {

                        // These values are cleared for each file so nothing from the previous file
                        // leaks into this entry. The hidden field value matters most, since it is
                        // passed by ref and added to.
                        str_HiddenFieldValue = null;
                        str_PhysicalFilePath = null;
                        str_FileForApprovalType = null;
                        str_DisplayFileName = null;
                        str_Description = null;
                        str_ReviewFileStatus = null;
                        // REVIEWFILEID, STATUS and REVIEWSTATUS must exist on every review-details
                        // element, because reading Value from a missing element throws a
                        // NullReferenceException.
                        str_ReviewFileID = ((XElement)xEle_FileForApproval.Parent.Parent).XPathSelectElement("REVIEWFILEID").Value;
                        str_ReviewFileStatus = ((XElement)xEle_FileForApproval.Parent.Parent).XPathSelectElement("STATUS").Value;
                        str_ReviewStatus = ((XElement)xEle_FileForApproval.Parent.Parent).XPathSelectElement("REVIEWSTATUS").Value;
                        // A per-review-file annotation method overrides the workflow-level one.
                        // Each file starts from the workflow-level method, so an override applies
                        // only to that file.
                        str_CheckPDFProcessorRequired = str_Status;
                        if (((XElement)xEle_FileForApproval.Parent.Parent).XPathSelectElement("ANNOTATIONMETHOD") != null && !string.IsNullOrEmpty(((XElement)xEle_FileForApproval.Parent.Parent).XPathSelectElement("ANNOTATIONMETHOD").Value))
                        {
                            str_CheckPDFProcessorRequired = ((XElement)xEle_FileForApproval.Parent.Parent).XPathSelectElement("ANNOTATIONMETHOD").Value.ToUpper();
                        }
                        // Reads this review file's response from the activity XML and yields
                        // summary, comments and response status. It may also add to the hidden
                        // field markup, which is passed by ref.
                        GetResponseDetails(str_ReviewFileID, xEle_Activity, bool_SummaryValueExists, out str_SummaryValue, out str_Comments, out str_ResponseStatus, ref str_HiddenFieldValue);
                        // Uses the per-file annotation method, the response status and the
                        // approval mode to produce the file's URL, type and name, again sharing
                        // the hidden field markup.
                        GetFileForApprovalURLs(xEle_ProcessDetails, xEle_Activity, ((XElement)xEle_FileForApproval.Parent.Parent), str_CheckPDFProcessorRequired, str_ResponseStatus, str_ApprovalMode, 
                                                    out str_FileForApprovalURL, out str_FileForApprovalType, out str_FileForApprovalName, ref str_HiddenFieldValue);
                        // A cancelled file keeps its entry but loses its link; the null URL is
                        // what GetHTMLForFileForApproval receives.
                        if (!string.IsNullOrEmpty(str_ReviewFileStatus) && str_ReviewFileStatus.ToUpper() == "CANCELLED")
                        {
                            str_FileForApprovalURL = null;
                        }
                        if (((XElement)xEle_FileForApproval).XPathSelectElement("DESCRIPTION") != null && !string.IsNullOrEmpty(((XElement)xEle_FileForApproval).XPathSelectElement("DESCRIPTION").Value))
                        {
                            str_Description = ((XElement)xEle_FileForApproval).XPathSelectElement("DESCRIPTION").Value;
                        }

                        // The entry is marked disabled when the response is completed or the file
                        // itself is COMPLETED or CANCELLED. For example, a file with STATUS
                        // "Completed" and no completed response is disabled here, yet the STATUS
                        // element below still reads Active.
                        if ((!string.IsNullOrEmpty(str_ResponseStatus) && str_ResponseStatus.ToUpper() == "COMPLETED") || (!string.IsNullOrEmpty(str_ReviewFileStatus) && (str_ReviewFileStatus.ToUpper() == "COMPLETED" || str_ReviewFileStatus.ToUpper() == "CANCELLED")))
                        {
                            strBldr_ResultXML.Append("<REVIEWFILES IsDisabled='True'>");
                        }
                        else
                        {
                            strBldr_ResultXML.Append("<REVIEWFILES>");
                        }
                            // The ID and review status are escaped, because they are taken from
                            // the input XML as text.
                            strBldr_ResultXML.Append("<REVIEWFILEID>" + SecurityElement.Escape(str_ReviewFileID) + "</REVIEWFILEID>\r\n" +
                                                  "<FILEREVIEWSTATUS>" + SecurityElement.Escape(str_ReviewStatus) + "</FILEREVIEWSTATUS>");

                            // An empty type from GetFileForApprovalURLs is shown as Other.
                            if (!string.IsNullOrEmpty(str_FileForApprovalType))
                            {
                                strBldr_ResultXML.Append("<REVIEWFILETYPE>" + str_FileForApprovalType + "</REVIEWFILETYPE>");
                            }
                            else
                            {
                                strBldr_ResultXML.Append("<REVIEWFILETYPE>Other</REVIEWFILETYPE>");
                            }



                            // Both the workflow-level method (str_Status) and this file's method
                            // are passed, so the HTML builder can tell them apart.
                            str_HTMLForFileForApproval = GetHTMLForFileForApproval(str_FileForApprovalName, str_FileForApprovalURL, str_Description, str_Status, str_CheckPDFProcessorRequired);

                            if (!string.IsNullOrEmpty(str_HTMLForFileForApproval))
                            {
                                strBldr_ResultXML.Append("<FILEFORAPPROVAL>" + str_HTMLForFileForApproval + "</FILEFORAPPROVAL>");
                            }

                            else
                            {
                                // Without HTML, the bare file name goes in after
                                // TrimAndReplaceSpecialChars, which also applies to the summary
                                // and comments below.
                                strBldr_ResultXML.Append("<FILEFORAPPROVAL>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_FileForApprovalName) + "</FILEFORAPPROVAL>");
                            }




                            // The SUMMARYVALUE element is written only when the caller says
                            // summaries exist; then an empty value shows as None rather than
                            // leaving the element out.
                            if (bool_SummaryValueExists)
                            {
                                if (!string.IsNullOrEmpty(str_SummaryValue))
                                {
                                    strBldr_ResultXML.Append("<SUMMARYVALUE>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_SummaryValue) + "</SUMMARYVALUE>");
                                }
                                else
                                {
                                    strBldr_ResultXML.Append("<SUMMARYVALUE>None</SUMMARYVALUE>");
                                }
                            }

                            if (!string.IsNullOrEmpty(str_Comments))
                            {
                                strBldr_ResultXML.Append("<COMMENTS>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_Comments) + "</COMMENTS>");
                            }
                            else
                            {
                                strBldr_ResultXML.Append("<COMMENTS></COMMENTS>");
                            }


                            // The hidden field value is appended as raw markup, not escaped, so it
                            // must already be well-formed XML; when it is empty, an empty
                            // FILESYSTEM stands in so each entry has the same shape.
                            if (!string.IsNullOrEmpty(str_HiddenFieldValue))
                            {
                                strBldr_ResultXML.Append(str_HiddenFieldValue);
                            }
                            else
                            {
                                strBldr_ResultXML.Append("<FILESYSTEM></FILESYSTEM>");
                            }
                            
                            // A completed response outranks a cancelled file, so a cancelled file
                            // with a completed response reports Completed.
                            if (!string.IsNullOrEmpty(str_ResponseStatus) && str_ResponseStatus.ToUpper() == "COMPLETED" )
                            {
                                strBldr_ResultXML.Append("<STATUS>Completed</STATUS>");
                            }
                            else if (!string.IsNullOrEmpty(str_ReviewFileStatus) && str_ReviewFileStatus.ToUpper() == "CANCELLED")
                            {
                                strBldr_ResultXML.Append("<STATUS>Cancelled</STATUS>");
                            }
                            else
                            {
                                strBldr_ResultXML.Append("<STATUS>Active</STATUS>");
                            }

                            strBldr_ResultXML.Append("<MOREINFO></MOREINFO>");
                            strBldr_ResultXML.Append("</REVIEWFILES>");
                    }

                    // The closing tags are written only after the loop, so a process with no
                    // FILEFORAPPROVAL files yields an empty PROCESS_REVIEWFILES list, not null.
                    strBldr_ResultXML.Append("</PROCESS_REVIEWFILES>\r\n" +
                                                "</REVIEWFILESCOLLECTION>");

                    xml_ResultXML = strBldr_ResultXML.ToString();

                }

            }

            catch (Exception ex)
            {

                throw ex;
            }
        }



        /// <summary>
        /// Convenience overload for callers that do not need the video flag; the value it sets is
        /// discarded.
        /// </summary>
        public bool IsMediaFile(string FileName, string SolutionName)
        {

            bool bool_isVideoFile = true;

            // The true starting value has no effect, because the three-argument overload sets the
            // flag to false before doing anything else.
            return IsMediaFile(FileName, SolutionName, ref bool_isVideoFile);




        }
        /// <summary>
        /// Returns true when the file's extension is listed in the tenant's MediaFile_FileFormats
        /// configuration; isVideoFile is set only when that entry's MediaType is VIDEO, in any
        /// case.
        /// </summary>
        public bool IsMediaFile(string FileName, string SolutionName, ref bool isVideoFile)
        {
            XPathDocument xPathDoc_Doc = null;
            XPathNavigator xPathNav_Nav = null;

            string str_XmlPath = null;
            string str_FileExt = null;
            StringBuilder strBldr_xPath = null;
            XPathNavigator xPathNav_Node = null;
            string str_MediaType = null;

            try
            {
                // The flag is reset first, so it is false on every path except a matching VIDEO
                // entry, including when the arguments are rejected.
                isVideoFile = false;

                // Both arguments must be non-empty, or an ApplicationException is thrown. Beyond
                // that, SolutionName is not used, because the lookup below always reads the
                // Approvals list.
                if (string.IsNullOrEmpty(FileName) || string.IsNullOrEmpty(SolutionName))
                {

                    throw new ApplicationException("Arguments can not be null");
                }

                // The extension is the text after the last dot. For example, "clip.MP4" gives
                // "MP4". A name with no dot makes LastIndexOf return -1, so the whole name is
                // used.
                str_FileExt = FileName.Substring(FileName.LastIndexOf(".") + 1);


                // The configuration file is located through the tenant and loaded again on every
                // call.
                str_XmlPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, "Common", "", "MediaFile_FileFormats");
                xPathDoc_Doc = new XPathDocument(str_XmlPath);
                xPathNav_Nav = xPathDoc_Doc.CreateNavigator();

                strBldr_xPath = new StringBuilder(100);

                // The extension is lower-cased, so "MP4" matches an entry with Type='mp4'; entries
                // must therefore be stored in lower case to match.
                strBldr_xPath.AppendFormat(@"MediaFileFormatList/MediaFileFormts[@SolutionName='Approvals']/FileFormat[@Type='{0}']", str_FileExt.ToLower());
                xPathNav_Node = xPathNav_Nav.SelectSingleNode(strBldr_xPath.ToString());

                if (xPathNav_Node != null)
                {

                    str_MediaType = xPathNav_Node.GetAttribute("MediaType", "");

                    if (!string.IsNullOrEmpty(str_MediaType))
                    {
                        if (str_MediaType.ToUpper() == "VIDEO")
                        {
                            isVideoFile = true;
                        }

                    }

                    // Any listed format counts as media, even if it has no MediaType attribute or
                    // one other than VIDEO.
                    return true;
                }
                else
                {
                    return false;
                }


            }

            catch (Exception ex)
            {

                throw ex;
            }


        }

        /// <summary>
        /// Returns the workflow-level ANNOTATIONMETHOD in upper case, or "" when the element is
        /// absent. Callers compare against upper-case names such as WEBDAV and WELBEZA PROPRIETARY.
        /// </summary>
        public string CheckPDFProcessorRequired(string processXML)
        {
            string annotateMethod = "";
            XmlNode annoateMethodNode = null;

            XmlDocument processDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities while parsing.
            processDoc.XmlResolver = null;
            processDoc.LoadXml(processXML);
            // The path starts from the document node, so the XML's root element must be
            // WORKFLOWPROCESS; with any other root, the node is not found and "" is returned.
            annoateMethodNode = processDoc.SelectSingleNode("WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ANNOTATIONMETHOD");

            if (annoateMethodNode != null)
            {
                annotateMethod = annoateMethodNode.InnerText.ToUpper();
            }
            processDoc = null;

            return annotateMethod;
        }
        /// <summary>
        /// Returns the extension of the FILE element's NAME, including the dot, for example ".pdf"
        /// for "report.pdf", and gives back the name and DISPLAYNAME through out parameters. It
        /// returns null when the element or NAME is missing, and "" when the name has no extension.
        /// </summary>
        public string GetExtensionForFile(XElement xEle_File, out string str_FileName, out string str_DisplayFileName)
        {
            XElement xEle_Name = null;

            string str_FileExtension = null;
            // Both outs are cleared first, so they are null whenever the matching child element is
            // missing.
            str_FileName = null;
            str_DisplayFileName = null;


            if (xEle_File != null)
            {
                xEle_Name = (XElement)xEle_File.XPathSelectElement("NAME");

                if (xEle_Name != null)
                {
                    str_FileName = xEle_Name.Value;
                    str_FileExtension = System.IO.Path.GetExtension(str_FileName);

                }

                // DISPLAYNAME is read even when NAME is missing, so str_DisplayFileName can be set
                // while the extension is null.
                xEle_Name = (XElement)xEle_File.XPathSelectElement("DISPLAYNAME");
                if (xEle_Name != null)
                {
                    str_DisplayFileName = xEle_Name.Value;
                }


            }

            return str_FileExtension;

        }

        /// <summary>
        /// For a PDF review file using the WEBDAV annotation method, this merges FDF comments into
        /// a temp copy of the PDF and then updates the process with those comments. It returns the
        /// error message from the step that failed. It returns null when a precondition is not met:
        /// the file is not a PDF, the method is not WEBDAV, the WebDAV file, temp copy or any .fdf
        /// file is missing.
        /// </summary>
        public string ImportCommentsAndUpdateReview_Ex(XmlNode node_ProcessReviewDetails, string str_ProcessID)
        {
            StringBuilder strBldr_AssociationXMLParams = null;
            StringBuilder strBldr_XMLParams = null;
            string str_PhysicalFilePath = null;
            string str_TempPhysicalFilePath = null;
            string str_FDFPath = null;
            FileStream fi = null;
            string str_ErrorMessage = null;
            string str_ProcessDetails = null;
            XPathDocument xPathDoc = null;
            XPathNavigator xPathNav = null;
            string str_FileNameWithExt = null;
            string str_Extension = null;
            string str_AnnotationMethod = null;
            XElement xEle_ProcessReview = null;
            XElement xEle_File = null;
            string str_DisplayFileName = null;
            string str_ReviewFileID = null;
            XElement xEle_FileName = null;
            string str_FileNameWithoutExt = null;
            string str_FileNameWODate = null;


            try
            {

                // Only the first FILESYSTEM/FILE under the review-details node is looked at.
                xEle_ProcessReview = XElement.Load(XmlReader.Create(new System.IO.StringReader(node_ProcessReviewDetails.OuterXml)));

                xEle_File = (XElement)xEle_ProcessReview.XPathSelectElement("FILESYSTEM/FILE");
                if (xEle_File != null)
                {
                    str_Extension = GetExtensionForFile(xEle_File, out str_FileNameWithExt, out str_DisplayFileName);
                    // The extension check ignores case, so ".pdf" and ".PDF" both pass; every
                    // other type returns null with nothing done.
                    if (!string.IsNullOrEmpty(str_Extension) && str_Extension.ToUpper() == ".PDF")
                    {
                        str_ReviewFileID = (xEle_ProcessReview.XPathSelectElement("REVIEWFILEID")).Value;

                        strBldr_AssociationXMLParams = new StringBuilder(100);
                        strBldr_XMLParams = new StringBuilder(100);
                        UGMFacade.UserFacade obj_UGMFacade = new UGMFacade.UserFacade(SessionID, UserID, TenantName, CurrentLanguage);

                        // The association asks GetProcess for just this review file's
                        // REVIEWFILEID, WEBDAVLOCATION and ANNOTATIONMETHOD, filtered by
                        // REVIEWFILEID with a case-insensitive match, plus the workflow-level
                        // ANNOTATIONMETHOD.
                        strBldr_AssociationXMLParams.Append("<ASSOCIATION>\r\n" +
                                                   "<WORKFLOWPROCESS_PROCESSREVIEWDETAILS Type='RELATION'>\r\n" +
                                                        "<REVIEWFILEID/>\r\n" +
                                                        "<WEBDAVLOCATION/> \r\n" +
                                                        "<ANNOTATIONMETHOD/>" +
                                                        "<FILTERLIST>\r\n" +
                                                            "<FILTER>\r\n" +
                                                                "<EXPRESSION>REVIEWFILEID</EXPRESSION>\r\n" +
                                                                "<OPERATOR>EQUALTO</OPERATOR>\r\n" +
                                                                "<EXPRESSIONVALUE>" + str_ReviewFileID + "</EXPRESSIONVALUE>\r\n" +
                                                                "<ISCASESENSITIVE>False</ISCASESENSITIVE>\t\t" +
                                                            "</FILTER>\r\n" +
                                                        "</FILTERLIST>\r\n" +
                                                   "</WORKFLOWPROCESS_PROCESSREVIEWDETAILS>\r\n" +
                                                   "<WORKFLOWPROCESS_WORKFLOWINFORMATION Type='RELATION'>\r\n" +
                                                       "<ANNOTATIONMETHOD/>\r\n" +
                                                   "</WORKFLOWPROCESS_WORKFLOWINFORMATION>\r\n" +
                                                "</ASSOCIATION>");

                        // Only WORKFLOWPROCESSID is requested from the process itself.
                        strBldr_XMLParams.Append("<WORKFLOWPROCESS>\r\n" +
                                                    "<WORKFLOWPROCESSID/>          \r\n" +
                                                "</WORKFLOWPROCESS>");
                        // GetProcess signals success with an empty error message; any message
                        // skips the import and is returned as is.
                        str_ErrorMessage = GetProcess(str_ProcessID, strBldr_AssociationXMLParams.ToString(), strBldr_XMLParams.ToString(), out str_ProcessDetails);
                        if (string.IsNullOrEmpty(str_ErrorMessage))
                        {
                            xPathDoc = new XPathDocument(new System.IO.StringReader(str_ProcessDetails));
                            xPathNav = xPathDoc.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS");
                            // The review file's own annotation method wins; only when it is
                            // missing or empty is the workflow-level one read from the same
                            // returned XML.
                            if (xPathNav.SelectSingleNode("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/ANNOTATIONMETHOD") != null && !string.IsNullOrEmpty(xPathNav.SelectSingleNode("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/ANNOTATIONMETHOD").Value))
                            {
                                str_AnnotationMethod = xPathNav.SelectSingleNode("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/ANNOTATIONMETHOD").Value;
                            }
                            else
                            {
                                str_AnnotationMethod = CheckPDFProcessorRequired(str_ProcessDetails);
                            }
                            // The upper-casing here also covers a per-file value, which is not
                            // upper-cased when read. For example, "WebDav" matches. The
                            // WEBDAVLOCATION element must also be present.
                            if (str_AnnotationMethod.ToUpper() == "WEBDAV" && xPathNav.SelectSingleNode("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/WEBDAVLOCATION") != null)
                            {
                                str_PhysicalFilePath = xPathNav.SelectSingleNode("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/WEBDAVLOCATION").Value;
                                if (!string.IsNullOrEmpty(str_PhysicalFilePath))
                                {
                                    // WEBDAVLOCATION is treated as a local file path that must
                                    // already exist.
                                    if (System.IO.File.Exists(str_PhysicalFilePath))
                                    {
                                        // GetPDFPhysicalPath fills str_TempPhysicalFilePath by
                                        // ref; if it stays empty, the import is skipped.
                                        GetPDFPhysicalPath(str_PhysicalFilePath, TenantName, str_ProcessID, str_ReviewFileID, ref str_TempPhysicalFilePath);
                                        if (!string.IsNullOrEmpty(str_TempPhysicalFilePath))
                                        {
                                            str_FDFPath = System.IO.Path.GetDirectoryName(str_PhysicalFilePath);
                                            // Only the PDF's own directory is searched, not its
                                            // subdirectories. At least one .fdf file there is
                                            // needed before anything is imported.
                                            string[] strArr = System.IO.Directory.GetFiles(str_FDFPath, "*.fdf", System.IO.SearchOption.TopDirectoryOnly);
                                            if (strArr.Length > 0)
                                            {
                                                if (System.IO.File.Exists(str_TempPhysicalFilePath))
                                                {
                                                    // Waits until the temp PDF can be opened for reading
                                                    // with shared read/write access, so the import does
                                                    // not start while another process still holds it
                                                    // exclusively. It tries every 100 ms; if the file
                                                    // is still locked after 100 tries (about 10 s), the
                                                    // IOException is rethrown to the caller.
                                                    for (int int_Try = 1; ; int_Try++)
                                                    {
                                                        try
                                                        {

                                                            fi = new FileStream(str_TempPhysicalFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                                            fi.Close();
                                                            break;
                                                        }

                                                        catch (IOException ioexception)
                                                        {
                                                            if (int_Try >= 100)
                                                            {
                                                                throw;
                                                            }
                                                            System.Threading.Thread.Sleep(100);
                                                        }
                                                    }

                                                    // Holding lockedObject means only one ImportFDFToPDF
                                                    // call runs at a time among callers locking the same
                                                    // object.
                                                    lock (lockedObject)
                                                    {
                                                        str_ErrorMessage = ImportFDFToPDF(str_TempPhysicalFilePath, str_PhysicalFilePath);
                                                    }

                                                    // The process is updated only after a successful
                                                    // import, so a failed import leaves the review
                                                    // untouched and its error is returned.
                                                    if (string.IsNullOrEmpty(str_ErrorMessage))
                                                    {
                                                        str_ErrorMessage = UpdateProcessForApprovalComments(str_TempPhysicalFilePath, xEle_ProcessReview, str_ProcessID, str_ReviewFileID);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }



            catch (Exception ex)
            {
                throw ex;
            }
            return str_ErrorMessage;
        }

        /// <summary>
        /// Builds the read-only review list as WORKFLOWPROCESS_PROCESSREVIEWDETAILS, with one
        /// PROCESSREVIEWDETAILS per review file. Each holds the escaped ID, review status and
        /// status, display HTML, and a CONSOLIDATEDFILE link or a "---" placeholder. The annotation
        /// method is read only for a COMPLETED task, so for other tasks it stays null.
        /// </summary>
        public void PrepareApprovalsListXML_RO(string xml_ProcessDetailsXML, string str_TaskStatus, string str_HiddenBtnID, out string xml_ResultXML)
        {
            XPathDocument xpathdoc_ProcessDetails = null;
            XPathNavigator xpathnav_ProcessDetailsNode = null;
            XPathNavigator xpathnav_ConsolidatedFileNode = null;
            StringBuilder strBldr_ResultXML = null;
            string str_ConsolidatedFileURL = null;
            string str_ImptDocument = null;
            string str_HTMLForFileForApproval = null;
            string str_AnnotationMethod = null;
            bool bool_IsMediaFile = false;
            bool bool_IsFileExists = false;
            bool bool_ConsdtnReqExists = false;
            bool bool_IsVideoFile = false;
            XElement xEle_ProcessDetails = null;
            string str_MediaPlayerURL = null;
            try
            {
                strBldr_ResultXML = new StringBuilder(50);
                xml_ResultXML = null;
                // str_TaskStatus must not be null, because it is upper-cased here and again in the
                // loop.
                if (str_TaskStatus.ToUpper() == "COMPLETED")
                {
                    str_AnnotationMethod = CheckPDFProcessorRequired(xml_ProcessDetailsXML);
                }

                // The same XML is parsed twice: as an XPathDocument whose paths start at the
                // document node (hence the leading WORKFLOWPROCESS), and as an XElement root
                // passed to GetMediaFileURL.
                xpathdoc_ProcessDetails = new XPathDocument(new System.IO.StringReader(xml_ProcessDetailsXML));
                xEle_ProcessDetails = XElement.Load(XmlReader.Create(new System.IO.StringReader(xml_ProcessDetailsXML)));
                strBldr_ResultXML.Append("<WORKFLOWPROCESS_PROCESSREVIEWDETAILS>");
                // Each review-details entry is handled on its own, and the media flag, URL and
                // file-exists flag are reset at the start of each pass.
                foreach (XPathNavigator xpathnav_ProcessDetails in xpathdoc_ProcessDetails.CreateNavigator().Select("WORKFLOWPROCESS/WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS"))
                {
                    bool_IsMediaFile = false;
                    str_ConsolidatedFileURL = null;
                    bool_IsFileExists = false;
                    // For a completed task, a review file's own non-empty ANNOTATIONMETHOD
                    // replaces the current method; it is upper-cased like the workflow-level
                    // value.
                    if (str_TaskStatus.ToUpper() == "COMPLETED" && xpathnav_ProcessDetails.SelectSingleNode("ANNOTATIONMETHOD") != null && !string.IsNullOrEmpty(xpathnav_ProcessDetails.SelectSingleNode("ANNOTATIONMETHOD").Value))
                    {
                        str_AnnotationMethod = xpathnav_ProcessDetails.SelectSingleNode("ANNOTATIONMETHOD").Value.ToUpper();
                    }
                    
                    strBldr_ResultXML.Append("<PROCESSREVIEWDETAILS>");

                    // A missing REVIEWFILEID is written as an empty element so every entry keeps
                    // the same children. REVIEWSTATUS and STATUS are handled the same way below.
                    if (xpathnav_ProcessDetails.SelectSingleNode("REVIEWFILEID") != null)
                    {
                        strBldr_ResultXML.Append("<REVIEWFILEID>" + SecurityElement.Escape(xpathnav_ProcessDetails.SelectSingleNode("REVIEWFILEID").Value) + "</REVIEWFILEID>");

                    }

                    else
                    {

                        strBldr_ResultXML.Append("<REVIEWFILEID></REVIEWFILEID>");

                    }



                    str_HTMLForFileForApproval = GetHTMLForFileForApproval_RO(xpathnav_ProcessDetails);

                    if (!string.IsNullOrEmpty(str_HTMLForFileForApproval))
                    {
                        strBldr_ResultXML.Append("<FILEFORAPPROVAL>" + str_HTMLForFileForApproval + "</FILEFORAPPROVAL>");

                    }

                    else
                    {
                        strBldr_ResultXML.Append("<FILEFORAPPROVAL></FILEFORAPPROVAL>");
                    }

                    if (xpathnav_ProcessDetails.SelectSingleNode("REVIEWSTATUS") != null)
                    {
                        strBldr_ResultXML.Append("<REVIEWSTATUS>" + SecurityElement.Escape(xpathnav_ProcessDetails.SelectSingleNode("REVIEWSTATUS").Value) + "</REVIEWSTATUS>");
                    }
                    else
                    {
                        strBldr_ResultXML.Append("<REVIEWSTATUS></REVIEWSTATUS>");
                    }

                    if (xpathnav_ProcessDetails.SelectSingleNode("STATUS") != null)
                    {

                        strBldr_ResultXML.Append("<STATUS>" + SecurityElement.Escape(xpathnav_ProcessDetails.SelectSingleNode("STATUS").Value) + "</STATUS>");
                    }
                    else
                    {
                        strBldr_ResultXML.Append("<STATUS></STATUS>");
                    }

                    // ConsolidationRequired looks at the FILEFORAPPROVAL file and reports by ref
                    // whether the file exists and whether it is a video. Its return value says
                    // whether consolidation is required.
                    xpathnav_ConsolidatedFileNode = xpathnav_ProcessDetails.SelectSingleNode("FILESYSTEM/FILE[FIELDNAME='FILEFORAPPROVAL']");
                    if (xpathnav_ConsolidatedFileNode != null)
                    {
                        bool_ConsdtnReqExists = ConsolidationRequired(xpathnav_ConsolidatedFileNode.OuterXml, str_AnnotationMethod, ref bool_IsFileExists, ref bool_IsVideoFile);
                    }

                    // With no existing file, the link comes from a CONSOLIDATEDFILE entry if there
                    // is one. Failing that, a completed task that needs consolidation gets a
                    // script link instead.
                    if (bool_IsFileExists == false)
                    {
                        xpathnav_ConsolidatedFileNode = xpathnav_ProcessDetails.SelectSingleNode("FILESYSTEM/FILE[FIELDNAME='CONSOLIDATEDFILE']");
                        if (xpathnav_ConsolidatedFileNode != null)
                        {
                            // This may return null for a media file under the WELBEZA PROPRIETARY
                            // method, which leaves the "---" placeholder.
                            str_ConsolidatedFileURL = GetConsolidatedFileURL(xpathnav_ConsolidatedFileNode, str_AnnotationMethod);

                        }
                        else if (str_TaskStatus.ToUpper() == "COMPLETED")
                        {

                            if (bool_ConsdtnReqExists)
                            {
                                // Both arguments are JavaScript-string-encoded, so quotes in them
                                // cannot end the string literal. REVIEWFILEID must exist here, or
                                // reading its Value throws.
                                str_ConsolidatedFileURL = "JavaScript:ViewConsolidatedFile('" + HttpUtility.JavaScriptStringEncode(str_HiddenBtnID) + "', '" + HttpUtility.JavaScriptStringEncode(xpathnav_ProcessDetails.SelectSingleNode("REVIEWFILEID").Value) + "');";
                                bool_IsMediaFile = true;
                            }
                        }

                    }


                    else if (str_TaskStatus.ToUpper() == "COMPLETED")
                    {
                        // When the file exists and the task is completed, the link opens the media
                        // viewer in read-only mode for this review file, passing the video flag
                        // from ConsolidationRequired.
                        str_ConsolidatedFileURL = GetMediaFileURL(xEle_ProcessDetails, "ReadOnly", xpathnav_ProcessDetails.SelectSingleNode("REVIEWFILEID").Value, null, bool_IsVideoFile);
                        bool_IsMediaFile = true;
                    }
                    if (string.IsNullOrEmpty(str_ConsolidatedFileURL))
                    {
                        strBldr_ResultXML.Append("<CONSOLIDATEDFILE><a>---</a></CONSOLIDATEDFILE>");
                    }
                    else
                    {
                        // Media and script links open in the same window, while plain download
                        // links get target="_blank"; both use the localized
                        // PM_ApprovalsWidget_ViewFile text.
                        if (bool_IsMediaFile)
                        {
                            strBldr_ResultXML.Append("<CONSOLIDATEDFILE><a href=\"" + str_ConsolidatedFileURL + "\" class=\"TextLink\">" + Localization.GetString("ALResource", TenantName, "PM_ApprovalsWidget_ViewFile") + "</a></CONSOLIDATEDFILE>");
                        }

                        else
                        {
                            strBldr_ResultXML.Append("<CONSOLIDATEDFILE><a href=\"" + str_ConsolidatedFileURL + "\" target=\"_blank\" class=\"TextLink\">" + Localization.GetString("ALResource", TenantName, "PM_ApprovalsWidget_ViewFile") + "</a></CONSOLIDATEDFILE>");
                        }
                    }
                    strBldr_ResultXML.Append("</PROCESSREVIEWDETAILS>");
                }

                strBldr_ResultXML.Append("</WORKFLOWPROCESS_PROCESSREVIEWDETAILS>");
                xml_ResultXML = strBldr_ResultXML.ToString();


            }

            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// Returns a download URL unless the file is a media file and the annotation method is
        /// WELBEZA PROPRIETARY; in that case it returns null.
        /// </summary>
        public string GetConsolidatedFileURL(XPathNavigator nav_ConsolidatedFile, string str_AnnotationMethod)
        {
            string str_FileName = null;
            string str_ConsolidatedFileURL = null;
            try
            {
                // NAME must exist on the file node. Example: "clip.mp4" is listed as media and the
                // method is "Welbeza Proprietary", which upper-cases to the proprietary name, so
                // no URL is built and null is returned.
                str_FileName = nav_ConsolidatedFile.SelectSingleNode("NAME").Value;
                if (!IsMediaFile(str_FileName, "Approvals") || string.IsNullOrEmpty(str_AnnotationMethod) || str_AnnotationMethod.ToUpper() != "WELBEZA PROPRIETARY")
                {
                    str_ConsolidatedFileURL = GetFileDownLoadURL(nav_ConsolidatedFile.OuterXml);
                }
                return str_ConsolidatedFileURL;
            }

            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Builds a site-relative FileDownload.aspx URL whose single Param value is the encrypted
        /// query string describing the file and the current session.
        /// </summary>
        public string GetFileDownLoadURL(string XML_File)
        {
            StringBuilder strBldr_FileDownLoadParams = null;
            StringBuilder strBldr_FileDownLoadURL = null;
            string str_ObjectID = null;
            string str_FileName = null;
            string str_SchemaID = null;
            string str_DownloadFileName = null;
            ALSolutionCommon obj_ALSolutionCommon = null;
            XElement xEle_File = null;

            strBldr_FileDownLoadParams = new StringBuilder(50);
            strBldr_FileDownLoadURL = new StringBuilder(50);
            obj_ALSolutionCommon = new ALSolutionCommon();
            // The file XML must contain OBJECTID, NAME and SCHEMAID, because each Value read below
            // throws when its element is missing.
            xEle_File = XElement.Load(XmlReader.Create(new System.IO.StringReader(XML_File)));
            if (xEle_File != null)
            {
                str_ObjectID = ((XElement)xEle_File.XPathSelectElement("OBJECTID")).Value;
                // Only the file name is URL-encoded; the object and schema IDs and the session
                // values are put in as they are.
                str_FileName = HttpUtility.UrlEncode(((XElement)xEle_File.XPathSelectElement("NAME")).Value);
                str_SchemaID = ((XElement)xEle_File.XPathSelectElement("SCHEMAID")).Value;

                // FieldName is always FILEFORAPPROVAL, and str_DownloadFileName is never assigned,
                // so DownloadFileName is sent with an empty value.
                strBldr_FileDownLoadParams.Append("SessionID=" + SessionID + "&UserID=" + UserID + "&TenantName=" + TenantName + "&SolutionName=" + this.SolutionName + "&Language=" + CurrentLanguage + "&FieldName=FILEFORAPPROVAL&ObjectID=" + str_ObjectID + "&FileName=" + str_FileName + "&SchemaID=" + str_SchemaID + "&DownloadFileName=" + str_DownloadFileName + "&ThemeName=" + ThemeName);
                // The whole parameter string is encrypted with EncryptURL and sent as one Param
                // value, so FileDownload.aspx gets the session and file details only in encrypted
                // form.
                strBldr_FileDownLoadURL.Append("/" + TenantName + "/Common/ASPX/FileDownload.aspx?Param=" + obj_ALSolutionCommon.EncryptURL(strBldr_FileDownLoadParams.ToString()));
            }
            return strBldr_FileDownLoadURL.ToString();

        }
    }
}
