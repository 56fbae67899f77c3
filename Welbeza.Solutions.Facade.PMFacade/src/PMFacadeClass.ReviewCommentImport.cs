/*
 * Handles review files for a job: it creates sections on a path through the ALDAMWS web service,
 * searches digital assets by section path, checks a day/hour/minute duration against a 9999-day
 * ceiling, and merges reviewer comment files into a job's PDF. The merge runs as a chain of calls.
 * ImportCommentsAndUpdateReview reads the process's WEBDAVLOCATION through GetProcess, and
 * GetPDFPhysicalPath maps it to a physical PDF path. ImportFDFToPDF then imports every FDF into
 * that PDF while holding a static lock, and UpdateProcessForApprovalComments saves the PDF and
 * swaps it in as the process's consolidated file. Each call passes on the facade's session, user,
 * tenant and language. The string-returning methods use null or empty for success and an error XML
 * string for failure.
 */
using System;
using System.Text;
using System.IO;
using System.Web;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Diagnostics;
using System.Threading;

using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.UGMFacade;

using Welbeza.WebServices.ALDAMWS;
using Acrobat;
using AFORMAUTLib;

namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass: BaseFacade
    {               
        /// <summary>
        /// Builds an ALDAMWS service header from the facade's session, user, tenant and language,
        /// then calls CreateSectionsOnPath, which returns the section id through SectionID. The
        /// service's result string is passed back unchanged. When no ALDAMWS URL is configured, a
        /// localized error XML is returned instead, and SectionID keeps the value the caller passed
        /// in.
        /// </summary>
        public string CreateSectionOnPath(string SectionPath, ref ulong SectionID)
        {
            ALDAMWS objDAM = null;
            string strResult = null;
            string str_ServiceUrl = null;
            ALServiceHeader objALDAMWSHeader = null;
            try
            {
                // The URL is looked up by the key "ALDAMWS". A null or empty URL takes the error
                // branch, so the service is never called.
                str_ServiceUrl = GetWebServiceURL("ALDAMWS");
                if (!string.IsNullOrEmpty(str_ServiceUrl))
                {                    
                    objALDAMWSHeader = new ALServiceHeader();
                    // Convert.ToUInt64 throws if the session or user id cannot be read as an
                    // unsigned 64-bit number. The catch below rethrows that exception to the
                    // caller.
                    objALDAMWSHeader.SessionID = Convert.ToUInt64(this.SessionID);
                    objALDAMWSHeader.UserID = Convert.ToUInt64(this.UserID);
                    objALDAMWSHeader.TenantName = this.TenantName;
                    objALDAMWSHeader.Language = this.CurrentLanguage;

                    objDAM = new ALDAMWS();
                    objDAM.Url = str_ServiceUrl;
                    objDAM.ALServiceHeaderValue = objALDAMWSHeader;

                    // The service assigns SectionID through its out parameter even though this
                    // method exposes it as ref.
                    strResult = objDAM.CreateSectionsOnPath(SectionPath, out SectionID);
                }
                else
                {
                    // The same resource key and error XML are used when
                    // GetDigitalAssetBySectionPath finds no ALDAMWS URL.
                    strResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ALDAMWSWebServiceNotFound"));
                }
                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a hierarchical search for DIGITALASSET entities. Their related section
        /// (SECTION_DIGITALASSET) must have a PATH equal to SectionPath, compared
        /// case-insensitively, and they must not be marked deleted. The search selects the section
        /// id and path, the current revision id and its rendition relation, and
        /// SearchConfiguration.GetHierarchialData writes the matches into OutputXML. The ALDAMWS
        /// URL is only checked here, not used: when it is missing, an error XML is returned and
        /// OutputXML is left untouched.
        /// </summary>
        public string GetDigitalAssetBySectionPath(string SectionPath, ref string OutputXML)
        {
            SearchConfiguration objSearchConfig = null;
            StringBuilder sbHDInput = null;
            string sHDResult = null;
            string str_ServiceUrl = null;
            try
            {
                str_ServiceUrl = GetWebServiceURL("ALDAMWS");
                if (!string.IsNullOrEmpty(str_ServiceUrl))
                {
                    sbHDInput = new StringBuilder();
                    // The placeholders are {0} the escaped path, {1} tenant, {2} user id, {3}
                    // session id and {4} language. SecurityElement.Escape turns &, <, >, quotes
                    // and apostrophes into entities, so a path such as "A&B" is sent as "A&amp;B"
                    // and keeps the request well-formed.
                    sbHDInput.AppendFormat(@"<SEARCH>
	                                        <TARGETOBJECT>DIGITALASSET</TARGETOBJECT>
	                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
	                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <TARGETENTITY>
	                                        <FILTERLIST>
		                                        <FILTER>
			                                        <EXPRESSION>PATH</EXPRESSION>
			                                        <OPERATOR>EQUALTO</OPERATOR>
			                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                        <RELATIONSHIPNAME>SECTION_DIGITALASSET</RELATIONSHIPNAME>
		                                        </FILTER>
                                                <FILTER>
			                                        <EXPRESSION>MARKEDASDELETED</EXPRESSION>
			                                        <OPERATOR>EQUALTO</OPERATOR>
			                                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
			                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                        </FILTER>
	                                        </FILTERLIST>
                                            <RELATIONSHIP NAME='SECTION_DIGITALASSET'>
                                                <SELECTLIST>
                                                    <EXPRESSION><FIELDNAME>SECTIONID</FIELDNAME><ALIAS>SECTIONID</ALIAS></EXPRESSION>                                                    
                                                    <EXPRESSION><FIELDNAME>PATH</FIELDNAME><ALIAS>PATH</ALIAS></EXPRESSION>
                                                </SELECTLIST>
                                            </RELATIONSHIP>
                                            <RELATIONSHIP NAME='DIGITALASSET_CURRENTREVISION'>
                                                <SELECTLIST>
                                                    <EXPRESSION><FIELDNAME>CONTENTREVISIONID</FIELDNAME><ALIAS>CONTENTREVISIONID</ALIAS></EXPRESSION>
                                                </SELECTLIST>
                                                <RELATIONSHIP NAME='CONTENTREVISION_RENDITION'>
                                                    
                                                </RELATIONSHIP>
                                            </RELATIONSHIP>
                                        </TARGETENTITY><SESSIONINFO TenantName='{1}' Language='{4}' UserID='{2}' SessionID='{3}' />
                                       </SEARCH>
                                    ", System.Security.SecurityElement.Escape(SectionPath), TenantName, UserID, SessionID, CurrentLanguage);

                    // The search object gets the same session context as the request's
                    // SESSIONINFO. GetHierarchialData returns an error string or null/empty, and
                    // fills OutputXML through ref.
                    objSearchConfig = new SearchConfiguration(SessionID, UserID, this.TenantName, CurrentLanguage);
                    sHDResult = objSearchConfig.GetHierarchialData(sbHDInput.ToString(), ref OutputXML);

                }
                else
                {
                    sHDResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ALDAMWSWebServiceNotFound"));
                }
                return sHDResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Turns day, hour and minute strings into one total in minutes. The total is accepted only
        /// if every part and every running sum stays at or below the minutes in 9999 days, as
        /// computed by ConvertDaysToMinutes. Each part is checked before it is added, so no single
        /// large value gets into the sum. On false, TotalMin is always 0.
        /// </summary>
        public bool IsDurationValid(string Days, string Hours, string Min, out long TotalMin)
        {
            long MaxMinutes =0;
            long TotalMinutes = 0;
            long DaysInMin = 0;
            long HoursInMin = 0;
            try
            {
                // TotalMin is set first so every early false return leaves it at 0, as the out
                // parameter requires.
                TotalMin = 0;
                // The ceiling goes through the same ConvertDaysToMinutes helper as the days value,
                // so both are measured on one scale.
                MaxMinutes = ConvertDaysToMinutes(9999);
                DaysInMin = ConvertDaysToMinutes(Convert.ToInt64(Days));
                if (DaysInMin > MaxMinutes)
                {
                    return false;
                }
                // Hours are turned into minutes here, so "2" gives 120.
                HoursInMin = (Convert.ToInt64(Hours) * 60);
                if (HoursInMin > MaxMinutes)
                {
                    return false;
                }
                // Days and hours may each be under the ceiling while their sum is over it, so the
                // sum is checked again.
                TotalMinutes = DaysInMin + HoursInMin;
                if (TotalMinutes > MaxMinutes)
                {
                    return false;
                }
                if (Convert.ToInt64(Min) > MaxMinutes)
                {
                    return false;
                }
                // For example, Days "0", Hours "2" and Min "30" give 0 + 120 + 30 = 150, which
                // passes the final check.
                TotalMinutes += Convert.ToInt64(Min);
                if (TotalMinutes > MaxMinutes)
                {
                    return false;
                }
                
                TotalMin = TotalMinutes;
                return true;
            }
            catch (Exception)
            {
                // A Convert.ToInt64 failure, such as an empty or non-numeric string or a value too
                // large for a long, lands here. So does any exception from ConvertDaysToMinutes.
                // Both report invalid rather than throw; a null string converts to 0 and does not
                // reach this catch.
                TotalMin = 0;
                return false;
            }
        }

        /// <summary>
        /// Static, so it is shared by every PMFacadeClass instance in the process. It serializes
        /// ImportFDFToPDF calls, each of which starts Acrobat and finally kills every process named
        /// "Acrobat".
        /// </summary>
        private static object lockedObject = new object();

        /// <summary>
        /// Loads the job's process with its WEBDAVLOCATION and resolves the reviewer PDF path from
        /// it. The merge goes ahead only when the folder of the WEBDAVLOCATION file holds at least
        /// one .fdf and the PDF exists. It then waits until the PDF is readable, imports the FDFs
        /// into it, and records the merged PDF as the process-level consolidated file. If any of
        /// these conditions fails, the method returns GetProcess's empty result and nothing
        /// changes. Otherwise it returns the first error string from GetProcess, ImportFDFToPDF or
        /// UpdateProcessForApprovalComments.
        /// </summary>
        public string ImportCommentsAndUpdateReview(string JobID)
        {
            StringBuilder sbProcessInformation = null;
            StringBuilder sbFilter = null;
            string strResult = null;
            string ReviewerPDFPath = null;
            string ReviewerFDFPath = null;
            string strProcessDetails = null;

            try
            {
                sbProcessInformation = new StringBuilder(100);
                sbFilter = new StringBuilder(100);
                UserFacade objUF = new UserFacade(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
               
                // Asks GetProcess to include the PROCESS_INFORMATION relation with its
                // WORKFLOWPROCESSINFOID and WEBDAVLOCATION fields.
                sbProcessInformation.Append(@"<ASSOCIATION>
                                           <PROCESS_INFORMATION Type='RELATION'>
                                               <WORKFLOWPROCESSINFOID/>
                                               <WEBDAVLOCATION/>
                                           </PROCESS_INFORMATION>
                                        </ASSOCIATION>");

                sbFilter.Append(@"<WORKFLOWPROCESS>
                                        <WORKFLOWPROCESSID/>                                                  
                                    </WORKFLOWPROCESS>");
                // GetProcess returns null or empty on success and writes the process XML to
                // strProcessDetails. Any other value is an error and is returned unchanged.
                strResult = GetProcess(JobID, sbProcessInformation.ToString(), sbFilter.ToString(), out strProcessDetails);
                if (string.IsNullOrEmpty(strResult))
                {
                    XPathDocument objXpath = new XPathDocument(new StringReader(strProcessDetails));

                    // The queries below are relative to the WORKFLOWPROCESS root element of the
                    // returned XML.
                    XPathNavigator xNavigator = objXpath.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS");

                    if (xNavigator.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/WEBDAVLOCATION") != null)
                    {
                        // WEBDAVLOCATION is used as a local file path. Its text is read by
                        // GetPDFPhysicalPath, and its directory is searched for reviewer .fdf
                        // files.
                        ReviewerFDFPath = xNavigator.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/WEBDAVLOCATION").Value;
                            if (!string.IsNullOrEmpty(ReviewerFDFPath) && File.Exists(ReviewerFDFPath))
                            {
                                // A null review-file id builds the path without a review-file
                                // folder. ReviewerPDFPath stays null when the configuration or the
                                // WEBDAV file is missing, and the rest is then skipped.
                                GetPDFPhysicalPath(ReviewerFDFPath, base.TenantName, JobID, null, ref ReviewerPDFPath);
                                if (!string.IsNullOrEmpty(ReviewerPDFPath))
                                {
                                    // This checks only that at least one top-level .fdf exists.
                                    // ImportFDFToPDF lists the same folder again to import every
                                    // file it finds.
                                    string[] strFDFfile = Directory.GetFiles(Path.GetDirectoryName(ReviewerFDFPath), "*.fdf", SearchOption.TopDirectoryOnly);
                                    if (strFDFfile.Length > 0)
                                    {
                                        if (File.Exists(ReviewerPDFPath))
                                        {
                                            // Retries until the PDF can be opened for reading with
                                            // ReadWrite sharing. An IOException means another
                                            // process still holds it exclusively. It tries every
                                            // 100 ms and rethrows the IOException after 100 tries
                                            // (about 10 s); other exceptions end the call at once.
                                            for (int int_Try = 1; ; int_Try++)
                                            {
                                                try
                                                {
                                                    FileStream fs = new FileStream(ReviewerPDFPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                                                    fs.Close();
                                                    break;
                                                }
                                                catch (System.IO.IOException)
                                                {
                                                    if (int_Try >= 100)
                                                    {
                                                        throw;
                                                    }
                                                    System.Threading.Thread.Sleep(100);
                                                }
                                            }
                                            // Only one thread in the process can drive Acrobat at
                                            // a time. The wait loop above runs outside the lock.
                                            lock (lockedObject)
                                            {
                                                strResult = ImportFDFToPDF(ReviewerPDFPath, ReviewerFDFPath);
                                            }
                                                // The process is updated only if the import returned
                                                // null or empty. ImportFDFToPDF returns null or
                                                // throws.
                                                if (string.IsNullOrEmpty(strResult))
                                                {
                                                    // A null XElement and a null review-file id select
                                                    // the process-level CONSOLIDATEDFILE branch of the
                                                    // update.
                                                    strResult = UpdateProcessForApprovalComments(ReviewerPDFPath, null, JobID, null);
                                                }
                                            }
                                    }
                                }
                            }
                    }
                }
                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the WEBDAVLOCATION setting from the configuration XML file and reads the text of
        /// the WebDAVLocation file. It takes the last segment of that text as the PDF name,
        /// URL-decodes it, and builds the physical path from root, tenant, job, optional
        /// review-file id and name. PDFPhysicalPath is left unchanged when the configuration file,
        /// the setting, its value or the WebDAVLocation file is missing.
        /// </summary>
        private void GetPDFPhysicalPath(string WebDAVLocation, string TenantName, string JobID, string str_ReviewFileID, ref string PDFPhysicalPath)
        {
            string WebDAVPhysicalLocation = null;
            string PDFName = null;
            string strPath = null;
            XPathDocument objXD = null;
            XPathNavigator xNav = null;
            XPathNavigator objSettingNode = null;

            try
            {
                // The file name is appended directly, so GetConfigurationXMLPath must return a
                // path that ends with a separator.
                strPath = ALCommon.GetConfigurationXMLPath() + "Welbeza.xml";

                if (File.Exists(strPath))
                {
                    objXD = new XPathDocument(strPath);
                    xNav = objXD.CreateNavigator();
                    // Selects the add element whose name attribute is WEBDAVLOCATION; its value
                    // attribute holds the physical root folder.
                    objSettingNode = xNav.SelectSingleNode("Welbeza/Settings/add[@name=\"WEBDAVLOCATION\"]");
                    if (objSettingNode != null)
                    {
                        //get the the physical path from the config file
                        WebDAVPhysicalLocation = objSettingNode.GetAttribute("value", "");
                        if (!string.IsNullOrEmpty(WebDAVPhysicalLocation))
                        {
                            if (System.IO.File.Exists(WebDAVLocation))
                            {
                                //get the temp file name which has the path of the pdf processfile
                                PDFName = System.IO.Path.GetFileName(File.ReadAllText(WebDAVLocation));

                                //decode the file name.
                                PDFName = System.IO.Path.GetFileName(HttpUtility.UrlDecode(PDFName).Replace("%20", " "));

                                //form the physical path by combining the physical path and the file name
                                if (string.IsNullOrEmpty(str_ReviewFileID))
                                {
                                    // With root "D:\Dav", tenant "T1", job "42" and name "My
                                    // Review.pdf", this gives "D:\Dav\T1\42\My Review.pdf". The
                                    // backslash separators are hard-coded.
                                    PDFPhysicalPath = WebDAVPhysicalLocation + @"\" + TenantName + @"\" + JobID + @"\" + PDFName;
                                }
                                else
                                {
                                    // With review-file id "7", the same example gives
                                    // "D:\Dav\T1\42\7\My Review.pdf".
                                    PDFPhysicalPath = WebDAVPhysicalLocation + @"\" + TenantName + @"\" + JobID + @"\" + str_ReviewFileID + @"\" + PDFName;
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
        }

        /// <summary>
        /// Drives Acrobat through COM. It creates the app and AVDoc, locks the app, opens the PDF,
        /// imports every top-level .fdf in the reviewer folder through the AFormAut Fields object,
        /// and saves the PDF in place with a full save. It returns null whenever it does not throw,
        /// even when the PDF could not be opened and nothing was imported. The finally block always
        /// closes the documents, exits the app, and kills every process named "Acrobat" on the
        /// machine. Callers must therefore hold lockedObject so imports never overlap.
        /// </summary>
        private string ImportFDFToPDF(string OrgPDFPath, string ReviewerFDFPath)
        {
            // B67178 - Check & close instance of Acrobat if it already open & left in hide mode in case of error also
            string strResult = null;
            string tempPath = null;
            Process[] processList = null;
            CAcroApp pAcroApp = null;
            CAcroAVDoc pDoc = null;
            CAcroPDDoc pPDDoc = null;

            try
            {
                // If a ProgID is not registered, GetTypeFromProgID yields null and
                // Activator.CreateInstance throws. The finally block still runs its cleanup.
                pAcroApp = Activator.CreateInstance(System.Type.GetTypeFromProgID("AcroExch.App")) as CAcroApp;

                pDoc = Activator.CreateInstance(System.Type.GetTypeFromProgID("AcroExch.AVDoc")) as CAcroAVDoc;

                //lock the environment
                pAcroApp.Lock("ALADMIN");

                //open original PDF
                bool bln = pDoc.Open(OrgPDFPath, "");
                // Open returns false when the PDF cannot be opened. Nothing is imported or saved,
                // but Hide and UnlockEx still run and null is returned.
                if (bln)
                {
                    pAcroApp.Show();
                    pPDDoc = pDoc.GetPDDoc() as CAcroPDDoc;
                    
                    AFormApp objAFrom = Activator.CreateInstance(System.Type.GetTypeFromProgID("AformAut.App")) as AFormApp;
                    Fields objFields = objAFrom.Fields as Fields;
                    // Each .fdf is imported in turn over the same open document, in the order
                    // Directory.GetFiles returns them.
                    string[] directories = Directory.GetFiles(Path.GetDirectoryName(ReviewerFDFPath), "*.fdf", SearchOption.TopDirectoryOnly);
                    foreach(string f in directories)
                    {
                        tempPath = System.IO.Path.GetFullPath(f);
                        //import FDF over open PDF 
                        objFields.ImportAnFDF(tempPath);
                    }

                    //save PDF
                    pPDDoc.Save((Int16)Acrobat.PDSaveFlags.PDSaveFull, OrgPDFPath);
                    
                }
                // These run only on the non-throwing path. After an exception, cleanup is left to
                // the finally block.
                pAcroApp.Hide();
                pAcroApp.UnlockEx("ALADMIN");
                strResult = null;
                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Cleanup goes from inner to outer object: the PD document, then the AV document
                // closed with 1 (no save, since the save already happened), then the app.
                if (pPDDoc != null)
                {
                    pPDDoc.Close();
                }
                if (pDoc != null)
                {
                    pDoc.Close(1);
                }
                if (pAcroApp != null)
                {
                    pAcroApp.Exit();
                }
                // Any Acrobat process still alive after Exit is killed, so no hidden viewer
                // instance is left for the next import. This happens on success and failure alike.
                if(Process.GetProcessesByName("Acrobat").Length >0)
                {
                    
                    processList = Process.GetProcessesByName("Acrobat");
                    foreach (Process acrobatProcess in processList)
                    {
                        acrobatProcess.Kill();
                    }
                }
            }
        }

        /// <summary>
        /// Registers ProcessFilePath as a new CONSOLIDATEDFILE through FileTransfer.SaveFile, then
        /// loads the job's process. It sends one UpdateProcess request that marks the existing
        /// CONSOLIDATEDFILE entries for deletion and adds the newly saved one. The entries are on
        /// the process itself when xEle_ProcessReviewDetails is null, and otherwise on the
        /// review-details record matching str_ReviewFileID. An error whose first ERRORTYPE is
        /// WARNING counts as success. It returns null or empty on success, otherwise the error XML
        /// from SaveFile, GetProcess or UpdateProcess.
        /// </summary>
        private string UpdateProcessForApprovalComments(string ProcessFilePath, XElement xEle_ProcessReviewDetails, string str_JobID, string str_ReviewFileID)
        {
            StringBuilder sbReviewFileCollection = null;
            string strResult = null;
            string strUCErrCode = null;
            XPathDocument objXD = null;
            XPathNavigator xNav = null;
            XPathNavigator xNavErrorType = null;
            StringBuilder sbFileCollection = null;
            string strFileCollection = null;
            XPathDocument xDocFileCollection = null;
            string strFileSystem = null;
            string strProcessDetails = null;
            XPathDocument xPathDocProcessDetails = null;
            XPathNavigator xNavProcessDetails = null;
            StringBuilder sbAssociationProcessInfo = null;          //G1B96590 - Document Review ARB - Moving token information input to xml ( Used to store input xml.)
            StringBuilder sbFilterProcessInfo = null;               //G1B96590 - Document Review ARB - Moving token information input to xml ( Used to store input xml.)            
            XPathNodeIterator xniConsolidatedFileNodes = null;      //G1B96590 - Document Review ARB - Moving token information input to xml ( Used to store consolidatedfile node.)
             
            try
            {
                sbAssociationProcessInfo = new StringBuilder(50);
                sbFilterProcessInfo = new StringBuilder(50);
                
                
                FileTransfer objFT = new FileTransfer(this.SessionID,this.UserID, this.TenantName, this.CurrentLanguage);
                //file path of process
                string FilePath = Path.GetFileName(ProcessFilePath);

                FilePath = ALSpecialCharHandling.TrimAndReplaceSpecialChars(FilePath);


                sbReviewFileCollection = new StringBuilder(100);
                //append file system  information
                sbReviewFileCollection.Append(@"<FILE Operation='CREATE'>
                                        <FIELDNAME>CONSOLIDATEDFILE</FIELDNAME>
                                        <SEQUENCEORDER>1</SEQUENCEORDER>
                                        <PATH>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(ProcessFilePath) + @"</PATH>
                                        <NAME>" + FilePath + @"</NAME>
                                        <DISPLAYNAME>" + FilePath + @"</DISPLAYNAME>
                                    </FILE>");

                sbFileCollection = new StringBuilder(25);
                sbFileCollection.Append("<FILECOLLECTION>" +
                                             sbReviewFileCollection.ToString() +
                                            "</FILECOLLECTION>");

                strFileCollection = sbFileCollection.ToString();
                // strFileCollection is passed by ref. The value it holds afterwards, not the
                // request built above, is what goes into the process update.
                strResult = objFT.SaveFile(ref strFileCollection);
                if (string.IsNullOrEmpty(strResult))
                {
                    // The wrapper is stripped so the FILE element can be placed inside a
                    // FILESYSTEM element. Parsing it throws if the XML is not well-formed, which
                    // stops the method before any update is sent.
                    strFileCollection = strFileCollection.Replace("<FILECOLLECTION>", "");
                    strFileCollection = strFileCollection.Replace("</FILECOLLECTION>", "");
                    xDocFileCollection = new XPathDocument(new StringReader(strFileCollection));
                    xDocFileCollection.CreateNavigator();

                    // B66885 - Process Review - Auto save , manual save changes
                    #region B66885

                    if (xEle_ProcessReviewDetails == null)
                    {
                        // Process-level case: fetch the process id and its existing
                        // CONSOLIDATEDFILE entries.
                        sbAssociationProcessInfo.Append(@"<ASSOCIATION>
                                                   <PROCESS_INFORMATION Type='RELATION'>
                                                       <WORKFLOWPROCESSINFOID/>
                                                   </PROCESS_INFORMATION>
                                                </ASSOCIATION>");

                        sbFilterProcessInfo.Append(@"<WORKFLOWPROCESS>
                                                <WORKFLOWPROCESSID/>   
                                                <CONSOLIDATEDFILE/>                                               
                                            </WORKFLOWPROCESS>");
                    }
                    else
                    {
                        // Review-level case: fetch only the PROCESSREVIEWDETAILS record whose
                        // REVIEWFILEID equals str_ReviewFileID, along with its CONSOLIDATEDFILE.
                        sbAssociationProcessInfo.Append(@"<ASSOCIATION>
                                                   <WORKFLOWPROCESS_PROCESSREVIEWDETAILS Type='RELATION'>
                                                        <REVIEWFILEID/>
                                                        <CONSOLIDATEDFILE/>
                                                        <FILTERLIST>
                                                            <FILTER>
                                                                <EXPRESSION>REVIEWFILEID</EXPRESSION>
                                                                <OPERATOR>EQUALTO</OPERATOR>
                                                                <EXPRESSIONVALUE>" + str_ReviewFileID +@"</EXPRESSIONVALUE>
                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>		                                                        
                                                            </FILTER>
                                                        </FILTERLIST>
                                                   </WORKFLOWPROCESS_PROCESSREVIEWDETAILS>
                                                </ASSOCIATION>");

                        sbFilterProcessInfo.Append(@"<WORKFLOWPROCESS>
                                                <WORKFLOWPROCESSID/>          
                                            </WORKFLOWPROCESS>");
                    }

                    // The update is built only when this succeeds and returns XML. Otherwise
                    // GetProcess's result is returned as it is.
                    strResult = GetProcess(str_JobID, sbAssociationProcessInfo.ToString(), sbFilterProcessInfo.ToString(), out strProcessDetails);

                    if ((String.IsNullOrEmpty(strResult)) && (!String.IsNullOrEmpty(strProcessDetails)))
                    {
                        xPathDocProcessDetails = new XPathDocument(new StringReader(strProcessDetails));
                        xNavProcessDetails = xPathDocProcessDetails.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS");
                        if (xNavProcessDetails != null)
                        {
                            StringBuilder sbUpdateProcessInfo = new StringBuilder(100);
                            // The WORKFLOWPROCESSID comes from the fetched process, and
                            // MODIFIED='TRUE' marks the element for update.
                            sbUpdateProcessInfo.Append(@"<WORKFLOWPROCESS MODIFIED='TRUE'>
                                                        <WORKFLOWPROCESSID>" + xNavProcessDetails.SelectSingleNode("WORKFLOWPROCESSID").Value + "</WORKFLOWPROCESSID>");
                            if (xEle_ProcessReviewDetails == null)
                            {
                                // Existing consolidated files are collected so they can be
                                // replaced rather than added to.
                                xniConsolidatedFileNodes = xNavProcessDetails.Select("FILESYSTEM/FILE[FIELDNAME='CONSOLIDATEDFILE']");
                                if (xniConsolidatedFileNodes.Count > 0)
                                {
                                    sbUpdateProcessInfo.Append("<FILESYSTEM>");

                                    foreach (XPathNavigator item in xniConsolidatedFileNodes)
                                    {
                                        strFileSystem = null;

                                        if (item != null)
                                        {
                                            strFileSystem = item.OuterXml;
                                            // Only an attribute-free "<FILE>" tag matches. For
                                            // example,
                                            // "<FILE><FIELDNAME>CONSOLIDATEDFILE</FIELDNAME>…"
                                            // becomes "<FILE Operation='DELETE'>…". The new CREATE
                                            // entry follows, so deletion and creation travel in
                                            // one request.
                                            strFileSystem = strFileSystem.Replace("<FILE>", "<FILE Operation='DELETE'>");
                                            sbUpdateProcessInfo.Append(strFileSystem);
                                        }
                                    }
                                    sbUpdateProcessInfo.Append(strFileCollection + "</FILESYSTEM></WORKFLOWPROCESS>");
                                }
                                else
                                {
                                    // With no prior consolidated file, only the CREATE entry is
                                    // sent.
                                    sbUpdateProcessInfo.Append("<FILESYSTEM>" + strFileCollection + "</FILESYSTEM></WORKFLOWPROCESS>");
                                }
                            }
                            else
                            {
                                xniConsolidatedFileNodes = xNavProcessDetails.Select("WORKFLOWPROCESS_PROCESSREVIEWDETAILS/PROCESSREVIEWDETAILS/FILESYSTEM/FILE[FIELDNAME='CONSOLIDATEDFILE']");
                                
                                if (xniConsolidatedFileNodes.Count > 0)
                                {
                                    sbUpdateProcessInfo.Append(@"<WORKFLOWPROCESS_PROCESSREVIEWDETAILS Type='RELATION'>
                                                                <PROCESSREVIEWDETAILS MODIFIED='TRUE'>
                                                                    <REVIEWFILEID>" + xEle_ProcessReviewDetails.XPathSelectElement("REVIEWFILEID").Value + @"</REVIEWFILEID>");
                                    sbUpdateProcessInfo.Append("<FILESYSTEM>");

                                    foreach (XPathNavigator item in xniConsolidatedFileNodes)
                                    {
                                        strFileSystem = null;

                                        if (item != null)
                                        {
                                            strFileSystem = item.OuterXml;
                                            // This uses the same DELETE marking as the
                                            // process-level branch, applied to the review record's
                                            // files.
                                            strFileSystem = strFileSystem.Replace("<FILE>", "<FILE Operation='DELETE'>");
                                            sbUpdateProcessInfo.Append(strFileSystem);
                                        }
                                    }
                                    sbUpdateProcessInfo.Append(strFileCollection + @"</FILESYSTEM>
                                                            </PROCESSREVIEWDETAILS>
                                                          </WORKFLOWPROCESS_PROCESSREVIEWDETAILS>
                                                        </WORKFLOWPROCESS>");
                                }
                                else
                                {
                                    // The review record had no consolidated file, so it gets just
                                    // the new entry.
                                    sbUpdateProcessInfo.Append(@"<WORKFLOWPROCESS_PROCESSREVIEWDETAILS Type='RELATION'>
                                                                <PROCESSREVIEWDETAILS MODIFIED='TRUE'>
                                                                    <REVIEWFILEID>" + xEle_ProcessReviewDetails.XPathSelectElement("REVIEWFILEID").Value + @"</REVIEWFILEID>
                                                                    <FILESYSTEM>" + strFileCollection + @"</FILESYSTEM>
                                                                </PROCESSREVIEWDETAILS>
                                                          </WORKFLOWPROCESS_PROCESSREVIEWDETAILS>
                                                        </WORKFLOWPROCESS>");
                                }
                            }

                            strProcessDetails = sbUpdateProcessInfo.ToString();
                            // UpdateProcess returns null or empty on success, or an
                            // ERRORCOLLECTION XML string.
                            strResult = UpdateProcess(false, false, ref strProcessDetails);

                            if (!string.IsNullOrEmpty(strResult))
                            {
                                strUCErrCode = null;
                                xNavErrorType = null;
                                objXD = new XPathDocument(new StringReader(strResult));
                                xNav = objXD.CreateNavigator();
                                // Only the first ERROR's ERRORTYPE is checked, and ToUpper makes
                                // the comparison case-insensitive. For example, "Warning" clears
                                // strResult to null, while "Error" keeps the error XML for the
                                // caller.
                                xNavErrorType = xNav.SelectSingleNode("ERRORCOLLECTION/ERROR/ERRORTYPE");
                                if (xNavErrorType != null)
                                {
                                    strUCErrCode = xNavErrorType.InnerXml.ToString();
                                    if (strUCErrCode.ToUpper().Equals("WARNING"))
                                    {
                                        strResult = null;
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }

                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
