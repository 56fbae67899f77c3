/*
 * Builds the rendition XML of one digital asset and uses it to register the asset and record the
 * outcome. The caller's ThreadContext carries the file attributes, and its ClonedDigitalAssetNode
 * is the XML tree that every method here reads or extends. GetThumbnailAttributes fills the
 * thumbnail's dimensions from a media processor chosen through FileFormatXMLDoc.
 * CreateDigitalAsset calls GenerateAssetRenditionNode for Original, then Preview and Thumbnail,
 * and may transfer each rendition's file with TransferFileAndUpdatePath. For the last child it
 * submits the XML to the asset web service, saves the document and records processing details.
 * Errors are logged through the shared strdict_AdditionalInfo dictionary, which each logging path
 * clears first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.IO;
using System.Web.Services;
using System.Configuration;
using Welbeza;
using Welbeza.WebServices.ALDAMWS;
using Welbeza.WebServices.ALFILETRANSFERWS;
using Welbeza.Services.WindowsService.CatalogerHelper;
using Welbeza.Services.MediaProcessor.ManagedMediaProcessorWrapper;
using MEDIAPROCESSORWRAPPERLib;
using System.Diagnostics;



namespace Welbeza.Services.WindowsService.CatalogJobProcessor
{
    internal partial class JobHandler
    {
        /// <summary>
        /// Reads the thumbnail's height, width, depth and DPI by running a media processor over
        /// DestinationName, and stores them in ThumbnailAttrObj. When ThumbnailExists is already
        /// true, nothing is read and the method returns true. It returns false only when
        /// FileFormatXMLDoc has no FILEFORMAT element or when an exception is thrown.
        /// </summary>
        private bool GetThumbnailAttributes(string DestinationName, ThreadContext ThreadContextObj)
        {
            StringBuilder XpathString = null;
            XmlNode FileFormatNode = null;
            StringBuilder ErrorMessage = null;
            string ExtensionName = null;
            // The thumbnail format is fixed. It is lower-cased into the XPath, so every thumbnail
            // is looked up as the "jpeg" file format entry.
            string ThumbFormat = "JPEG";
            InvokeMediaProcessorClass mediaProcessor = null;
            Welbeza.Services.MediaProcessor.ManagedMediaProcessorWrapper.MediaProcessorWrapper managedMediaProcessor = null;
            bool isApplicationExtension = false;
            string additionalInfo = null;

            try
            {
                if (ThreadContextObj.ThumbnailExists != true)
                {
                    XpathString = new StringBuilder();
                    ErrorMessage = new StringBuilder();
                    if (FileFormatXMLDoc.SelectSingleNode("//FILEFORMAT") == null)
                    {
                        ErrorMessage.Append("FileFormats not found.");
                        LogError("CATALOGJOBPROCESSOR_JOBHANDLER_FILEFORMATSNOTFOUND", ErrorMessage.ToString(), null, null, ErrorType.ERROR);
                        return false;
                    }
                    
                    // translate lower-cases each FILEEXTENSION text before comparing it, so
                    // "JPEG", "Jpeg" and "jpeg" all match. The finished query is
                    // //FILEFORMAT[FILEEXTENSION[translate(text(), 'ABC…Z','abc…z')='jpeg']].
                    ExtensionName = "//FILEFORMAT[FILEEXTENSION[translate(text(), 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')=";
                    XpathString.AppendFormat("{0}'{1}']]", ExtensionName, ThumbFormat.ToLower());
                    FileFormatNode = FileFormatXMLDoc.SelectSingleNode(XpathString.ToString());
                    // If no format entry matches, ThumbnailGenerator keeps whatever value it
                    // already had and isApplicationExtension stays false, so the
                    // MEDIAPROCESSORWRAPPERLib processor runs with that generator.
                    if (FileFormatNode != null)
                    {
                        // FILEFORMAT, THUMBNAILGENERATOR and APPLICATIONTYPE are required children
                        // of the matched entry. If one is missing, the NullReferenceException is
                        // caught below and the method returns false. GENERATORTYPE is the only
                        // optional child.
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailFileFormat = FileFormatNode.SelectSingleNode("FILEFORMAT").InnerText;
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailGenerator = FileFormatNode.SelectSingleNode("THUMBNAILGENERATOR").InnerText;
                        
                        ThreadContextObj.MediaProcessor = FileFormatNode.SelectSingleNode("APPLICATIONTYPE").InnerText;

                        if (FileFormatNode != null && FileFormatNode.SelectSingleNode("GENERATORTYPE") != null)
                        {
                            // ToUpper makes the test case-insensitive, so ".net" and ".Net" also
                            // pick the managed wrapper. Any other value, or a missing
                            // GENERATORTYPE, keeps the MEDIAPROCESSORWRAPPERLib processor.
                            if (FileFormatNode.SelectSingleNode("GENERATORTYPE").InnerText.ToUpper() == ".NET")
                            {
                                isApplicationExtension = true;
                            }
                            else
                            {
                                isApplicationExtension = false;
                            }

                        }


                    }

                    if (!isApplicationExtension)
                    {
                        // Only the file name is passed, with nulls and zeros for everything else.
                        // The generator name and timeout must be set before GetInfo, because
                        // GetInfo fills the Height, Width, Depth and DPI that are copied next.
                        mediaProcessor = new InvokeMediaProcessorClass();
                        mediaProcessor.SetFileAttributes(DestinationName, null, null, null, null, 0, 0, 0, 0, 0, null);
                        mediaProcessor.GeneratorName = ThreadContextObj.ThumbnailAttrObj.ThumbnailGenerator;
                        mediaProcessor.ThreadTimeout = ThreadTimeOut;
                        mediaProcessor.GetInfo();
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailHeight = mediaProcessor.Height;
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailWidth = mediaProcessor.Width;
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailDepth = mediaProcessor.Depth;
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailDPI = mediaProcessor.DPI;
                    }
                    else
                    {
                        // Only these four generator names, matched exactly and case-sensitively,
                        // get extra information built for them. Every other generator passes a
                        // null additionalInfo to SetFileAttributes.
                        switch(ThreadContextObj.ThumbnailAttrObj.ThumbnailGenerator)
                        {
                            case "IllustratorCS3Wrapper.dll":
                            case "MSOfficeProcessorWrapper.dll":
                            case "CatalogerGenericQWrapper.dll" :
                            case "FLVWrapper.dll":
                                additionalInfo = GenerateExtraInformationForMediaProcessor(ThreadContextObj, RenditionType.THUMBNAIL, ThreadContextObj.ThumbnailAttrObj.ThumbnailGenerator, DestinationName);
                                break;
                        }
                        

                        // The managed wrapper is built with this handler's session, user, tenant
                        // and language. Apart from the extra additionalInfo argument, it is driven
                        // in the same order as the other processor: attributes, generator,
                        // timeout, then GetInfo.
                        managedMediaProcessor = new Welbeza.Services.MediaProcessor.ManagedMediaProcessorWrapper.MediaProcessorWrapper(SessionID, UserID, TenantName, Language);
                        managedMediaProcessor.SetFileAttributes(DestinationName, null, null, null, null, 0, 0, 0, 0, 0, null, additionalInfo);
                        managedMediaProcessor.GeneratorName = ThreadContextObj.ThumbnailAttrObj.ThumbnailGenerator;
                        managedMediaProcessor.ThreadTimeout = ThreadTimeOut;
                        managedMediaProcessor.GetInfo();
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailHeight = managedMediaProcessor.Height;
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailWidth = managedMediaProcessor.Width;
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailDepth = managedMediaProcessor.Depth;
                        ThreadContextObj.ThumbnailAttrObj.ThumbnailDPI = managedMediaProcessor.DPI;


                    }

                }

                // Also reached when a thumbnail already existed and nothing was read.
                return true;
            }
            catch (Exception excep)
            {
                // Exceptions go only to the NTFS log and not through LogError, so no error code is
                // recorded for them.
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(excep.Message, new System.Diagnostics.StackTrace(true));
                return false;
            }
        }


       
        /// <summary>
        /// Builds the ORIGINAL, PREVIEW and THUMBNAIL rendition nodes and transfers the files. When
        /// LastChild is true, it also registers the asset with the asset web service and records
        /// the processing details. On every failing path where UpdatedCatalogProcess stays false,
        /// the finally block records a failed processing entry, so each failed call writes
        /// exactly one processing record; a call that succeeds records no failure.
        /// </summary>
        private bool CreateDigitalAsset(ThreadContext ThreadContextObj,bool LastChild)
        {
            string DAMWSResponse = null;
            XmlDocument tempXmlDoc = null;
            XmlNode DigitalAssetNode = null;
            string ClonedDigitalAssetNodeInnerXml = null;
            bool IsSuccess = false;
            XmlNode OldPreviewNode = null;
            XmlNode PreviewRenditionNode = null;
            StringBuilder ErrorMessage = null;
            XmlNodeList DigitalAssetNodes = null;
            string DigitalAssetName = null;
            StringBuilder XpathString = null;
            string DigitalAssetidstr = null;
            // The finally block reads this flag. It becomes true once a processing record has been
            // written here, or once the call has succeeded and no failure record is wanted.
            bool UpdatedCatalogProcess = false;

            try
            {
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS("Cataloger Method CreateDigitalAsset - Start", new System.Diagnostics.StackTrace(true));
                ErrorMessage = new StringBuilder();
                
                XpathString = new StringBuilder();


                // The Original rendition comes first. If it fails, the method returns at once, and
                // the finally block records a failure with an empty asset id.
                IsSuccess = GenerateAssetRenditionNode(ThreadContextObj, RenditionType.ORIGINAL);
                if (IsSuccess == false)
                {
                    // strdict_AdditionalInfo is shared by the whole handler. Clearing it before
                    // each log keeps entries from an earlier error out of this one.
                    strdict_AdditionalInfo.Clear();
                    strdict_AdditionalInfo.Add("DIGITALASSETNAME", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                    ErrorMessage.AppendFormat("DigitalAsset creation failed for {0}", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                    LogError("CATALOGJOBPROCESSOR_JOBHANDLER_CREATEDIGITALASSETFAILED", ErrorMessage.ToString(), null, strdict_AdditionalInfo, ErrorType.ERROR);
                    return false;
                }

                // DAMWSResponse is assigned only further down, so at this point it is still null
                // and the rendition block always runs.
                if (DAMWSResponse == null)
                {
                    // A generated preview uses the attributes already in PreviewAttrObj. Failing
                    // that, UseOriginalAsPreview copies the original's attributes into
                    // PreviewAttrObj. If neither holds, the asset gets no Preview rendition.
                    if (ThreadContextObj.PreviewExists == true)
                    {
                        IsSuccess = GenerateAssetRenditionNode(ThreadContextObj, RenditionType.PREVIEW);
                        if (IsSuccess == false)
                        {
                            tempXmlDoc = ThreadContextObj.ClonedDigitalAssetNode.OwnerDocument;
                            DigitalAssetNode = ThreadContextObj.ClonedDigitalAssetNode;
                            // The predicate compares RENDITIONTYPE with the string literal
                            // "Preview", the text GenerateAssetRenditionNode writes, and picks
                            // the last such ASSETRENDITION, the one just appended.
                            OldPreviewNode = DigitalAssetNode.SelectSingleNode("DIGITALASSET_CONTENTREVISION/CONTENTREVISION/CONTENTREVISION_RENDITION/ASSETRENDITION[RENDITIONTYPE='Preview'][last()]");
                            // GenerateAssetRenditionNode attaches ASSETRENDITION before filling
                            // it, so a failure can leave a partial node. Removing it keeps the
                            // cloned asset from carrying that incomplete Preview entry.
                            if (OldPreviewNode != null)
                            {
                                PreviewRenditionNode = OldPreviewNode.ParentNode;
                                PreviewRenditionNode.RemoveChild(OldPreviewNode);
                            }

                            strdict_AdditionalInfo.Clear();
                            strdict_AdditionalInfo.Add("DIGITALASSETNAME", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                            ErrorMessage.AppendFormat("Preview creation failed for {0}", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                            LogError("CATALOGJOBPROCESSOR_JOBHANDLER_PREVIEWGENERATIONFAILED", ErrorMessage.ToString(), null, strdict_AdditionalInfo, ErrorType.ERROR);
                            return false;
                        }
                    }
                    else if (ThreadContextObj.UseOriginalAsPreview == true)
                    {
                        // Set the Original File info to Preview File Info.
                        ThreadContextObj.PreviewAttrObj.PreviewFileName = ThreadContextObj.OriginalAttrObj.OriginalFileName;
                        // Width, height, depth and DPI are not copied, so the preview rendition
                        // takes whatever dimension values PreviewAttrObj already holds.
                        ThreadContextObj.PreviewAttrObj.PreviewFilePath = ThreadContextObj.OriginalAttrObj.OriginalFilePath;
                        ThreadContextObj.PreviewAttrObj.PreviewSize = ThreadContextObj.OriginalAttrObj.OriginalSize;
                        ThreadContextObj.PreviewAttrObj.PreviewFileExtension = ThreadContextObj.OriginalAttrObj.OriginalFileExtension;
                        ThreadContextObj.PreviewAttrObj.PreviewFileFormat = ThreadContextObj.OriginalAttrObj.OriginalFileFormat;
                        ThreadContextObj.PreviewAttrObj.PrvMacCreator = ThreadContextObj.OriginalAttrObj.OrgMacCreator;
                        ThreadContextObj.PreviewAttrObj.PrvMacType = ThreadContextObj.OriginalAttrObj.OrgMacType;
                        ThreadContextObj.PreviewAttrObj.TempPrvFilePath = ThreadContextObj.OriginalAttrObj.TempOrgFilePath;

                        // The Original and Preview renditions now both name the same file and
                        // path, and each has its own FILESYSTEM/FILE element.
                        IsSuccess = GenerateAssetRenditionNode(ThreadContextObj, RenditionType.PREVIEW);
                        if (IsSuccess == false)
                        {
                            tempXmlDoc = ThreadContextObj.ClonedDigitalAssetNode.OwnerDocument;
                            DigitalAssetNode = ThreadContextObj.ClonedDigitalAssetNode;
                            // Same clean-up as above, for the Preview rendition built from the
                            // original's attributes.
                            OldPreviewNode = DigitalAssetNode.SelectSingleNode("DIGITALASSET_CONTENTREVISION/CONTENTREVISION/CONTENTREVISION_RENDITION/ASSETRENDITION[RENDITIONTYPE='Preview'][last()]");
                            if (OldPreviewNode != null)
                            {
                                PreviewRenditionNode = OldPreviewNode.ParentNode;
                                PreviewRenditionNode.RemoveChild(OldPreviewNode);
                            }

                            strdict_AdditionalInfo.Clear();
                            strdict_AdditionalInfo.Add("DIGITALASSETNAME", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                            ErrorMessage.AppendFormat("Setting Original as Preview failed for {0}", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                            LogError("CATALOGJOBPROCESSOR_JOBHANDLER_SETTINGORGASPRVFAILED", ErrorMessage.ToString(), null, strdict_AdditionalInfo, ErrorType.ERROR);
                            return false;
                        }

                    }

                    // Unlike the preview, the thumbnail has no fallback. Without ThumbnailExists,
                    // no Thumbnail rendition is added.
                    if (ThreadContextObj.ThumbnailExists == true)
                    {
                        IsSuccess = GenerateAssetRenditionNode(ThreadContextObj, RenditionType.THUMBNAIL);
                        if (IsSuccess == false)
                        {
                            tempXmlDoc = ThreadContextObj.ClonedDigitalAssetNode.OwnerDocument;
                            DigitalAssetNode = ThreadContextObj.ClonedDigitalAssetNode;
                            // The reused variable here holds the last Thumbnail rendition, which
                            // is removed for the same reason as the partial Preview node above.
                            OldPreviewNode = DigitalAssetNode.SelectSingleNode("DIGITALASSET_CONTENTREVISION/CONTENTREVISION/CONTENTREVISION_RENDITION/ASSETRENDITION[RENDITIONTYPE='Thumbnail'][last()]");
                            if (OldPreviewNode != null)
                            {
                                PreviewRenditionNode = OldPreviewNode.ParentNode;
                                PreviewRenditionNode.RemoveChild(OldPreviewNode);
                            }
                            strdict_AdditionalInfo.Clear();
                            strdict_AdditionalInfo.Add("DIGITALASSETNAME", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                            ErrorMessage.AppendFormat("Thumbnail creation failed for {0}", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                            LogError("CATALOGJOBPROCESSOR_JOBHANDLER_THUMBNAILGENERATIONFAILED", ErrorMessage.ToString(), null, strdict_AdditionalInfo, ErrorType.ERROR);
                            return false;
                        }
                    }

                }


                tempXmlDoc = ThreadContextObj.ClonedDigitalAssetNode.OwnerDocument;
                DigitalAssetNode = ThreadContextObj.ClonedDigitalAssetNode;

                // Each ASSETRENDITION under DIGITALASSET_CONTENTREVISION is sent for file
                // transfer. Whatever each transfer returns, the loop goes on and creation
                // continues; TransferFileAndUpdatePath logs its own service errors.
                if (CatalogerAndOMTogether == false)
                {
                    DigitalAssetNodes = DigitalAssetNode.SelectNodes("DIGITALASSET_CONTENTREVISION/descendant::ASSETRENDITION");
                    foreach (XmlNode AssetRenditionNode in DigitalAssetNodes)
                    {
                        IsSuccess = TransferFileAndUpdatePath(AssetRenditionNode);
                    }
                }

                // Only the last child submits the asset to the web service. Earlier children stop
                // after building renditions and transfers.
                if (LastChild == true)
                {
                    CatalogerHelper.CatalogerHelper.WriteLogToNTFS("Call to WebService API CreateDigitalAsset - Start", null);
                    // The flag is reset before each submission and set to false only when the
                    // response reports a facet validation error.
                    IsBusinessInfoValid = true;
                    // OuterXml sends the whole DIGITALASSET element, tag included. The string is
                    // passed by ref, and the service writes an updated copy back into it, which is
                    // loaded further down.
                    ClonedDigitalAssetNodeInnerXml = DigitalAssetNode.OuterXml ;


                   
                    DAMWSResponse = DAMWSObj.CreateDigitalAsset(EnableVersoning,ref ClonedDigitalAssetNodeInnerXml);                    
                    CatalogerHelper.CatalogerHelper.WriteLogToNTFS("Call to WebService API CreateDigitalAsset - End", null);

                    // Only a null response counts as success. A non-empty response is checked for
                    // the facet error. An empty string skips that check, is not null, and so falls
                    // into the failure branch below.
                    if (string.IsNullOrEmpty(DAMWSResponse) == false)
                    {
                       
                        XpathString.Remove(0, XpathString.Length);
                        XpathString.Append("//ERRORCODE[text()='DAMENGINE_DIGITALASSET_FACETINFOVALIDATIONFAILED']");
                        // Finding that error code logs a validation failure and then nulls
                        // DAMWSResponse. The case then goes down the success branch below, with
                        // the returned XML applied and IsBusinessInfoValid left false.
                        XPathDocument XpathObj = new XPathDocument(new StringReader(DAMWSResponse));
                        XPathNavigator XpatNavObj = XpathObj.CreateNavigator();
                        if (XpatNavObj.SelectSingleNode(XpathString.ToString())!=null)
                        {
                            strdict_AdditionalInfo.Clear();
                            strdict_AdditionalInfo.Add("DIGITALASSETNAME", ThreadContextObj.OriginalAttrObj.OriginalFileName);
                            strdict_AdditionalInfo.Add("TARGETSECTIONPATH", ThreadContextObj.str_SectionPath);
                            ErrorMessage.AppendFormat("Business information for DigitalAsset {0} in Section: {1} is not valid.",
                                ThreadContextObj.ParentDigitalAssetName, ThreadContextObj.str_SectionPath);
                            LogError("CATALOGJOBPROCESSOR_JOBHANDLER_FACETINFOVALIDATIONFAILED", 
                                ErrorMessage.ToString(), 
                                DAMWSResponse, 
                                strdict_AdditionalInfo, 
                                ErrorType.ERROR);

                            IsBusinessInfoValid = false;
                            DAMWSResponse = null;
                        }
                        
                    }


                    if (DAMWSResponse == null)
                    {
                        // Setting InnerXml replaces the cloned node's children with those of the
                        // returned element and keeps the node's own attributes. This makes values
                        // written by the service, such as DIGITALASSETID, readable below.
                        tempXmlDoc = new XmlDocument();
                        tempXmlDoc.LoadXml(ClonedDigitalAssetNodeInnerXml);
                        ThreadContextObj.ClonedDigitalAssetNode.InnerXml = tempXmlDoc.DocumentElement.InnerXml;

                        XpathString.Remove(0, XpathString.Length);
                        // The asset is found again by NAME across the whole owner document; if
                        // several share the name, the first in document order is taken. If none
                        // matches, nothing is marked, saved or recorded, and the method returns
                        // true at the end.
                        DigitalAssetName = ThreadContextObj.ClonedDigitalAssetNode.SelectSingleNode("NAME").InnerText;
                        XpathString.AppendFormat("//DIGITALASSET[NAME={0}]", Welbeza.ALXmlUtil.GetXpathValueString(DigitalAssetName));
                        DigitalAssetNode = ThreadContextObj.ClonedDigitalAssetNode.OwnerDocument.SelectSingleNode(XpathString.ToString());

                        if (DigitalAssetNode != null)
                        {
                            ((XmlElement)(DigitalAssetNode)).SetAttribute("Cataloged", "TRUE");
                            // Saving the whole owner document persists the Cataloged="TRUE" mark
                            // to AssetInfoPath.
                            ThreadContextObj.ClonedDigitalAssetNode.OwnerDocument.Save(AssetInfoPath);

                            ulong DigitalAssetidnum = 0;
                            DigitalAssetidstr = ThreadContextObj.ClonedDigitalAssetNode.SelectSingleNode("DIGITALASSETID").InnerText;
                            // If TryParse fails, DigitalAssetID is set to 0. "42" gives 42, while
                            // an empty or non-numeric text gives 0. The raw string is still what
                            // goes to UpdateCatalogJobProcessingDetails.
                            UInt64.TryParse(DigitalAssetidstr, out DigitalAssetidnum);
                            ThreadContextObj.DigitalAssetID = DigitalAssetidnum;
                            // ContentRevisionID is assigned only when the returned XML carries
                            // one; otherwise it keeps its previous value.
                            if (ThreadContextObj.ClonedDigitalAssetNode.SelectSingleNode("DIGITALASSET_CONTENTREVISION/CONTENTREVISION/CONTENTREVISIONID") != null)
                            {
                                ThreadContextObj.ContentRevisionID = ThreadContextObj.ClonedDigitalAssetNode.SelectSingleNode("DIGITALASSET_CONTENTREVISION/CONTENTREVISION/CONTENTREVISIONID").InnerText;
                            }
                            CatalogerHelper.CatalogerHelper.WriteLogToNTFS("Call to UpdateCatalogJobProcessingDetails - Start", null);
                            // If the success record cannot be written, the flag stays false, so
                            // the finally block also calls UpdateCatalogJobProcessingDetails with
                            // false and this asset id.
                            if (UpdateCatalogJobProcessingDetails(ThreadContextObj, DigitalAssetidstr, true) == false)
                            {
                                CatalogerHelper.CatalogerHelper.WriteLogToNTFS("Call to UpdateCatalogJobProcessingDetails - End", null);
                                return false;
                            }
                            UpdatedCatalogProcess = true;
                            CatalogerHelper.CatalogerHelper.WriteLogToNTFS("Call to UpdateCatalogJobProcessingDetails - End", null);
                        }
                    }
                    else
                    {
                        strdict_AdditionalInfo.Clear();
                        strdict_AdditionalInfo.Add("DIGITALASSETNAME",ThreadContextObj.ParentDigitalAssetName);
                        ErrorMessage.AppendFormat("DigitalAsset creation failed for {0}", ThreadContextObj.ParentDigitalAssetName);
                        LogError("CATALOGJOBPROCESSOR_JOBHANDLER_CREATEDIGITALASSETFAILED", ErrorMessage.ToString(), DAMWSResponse, strdict_AdditionalInfo, ErrorType.ERROR);
                        // A failed creation is recorded with an empty asset id.
                        DigitalAssetidstr = "";
                        // If this failure record cannot be written, the flag stays false and the
                        // finally block tries the same record once more.
                        if (UpdateCatalogJobProcessingDetails(ThreadContextObj, DigitalAssetidstr, false) == false)
                        {
                            return false;
                        }

                        UpdatedCatalogProcess = true;
                        // These handler fields are the only state outside the thread context that
                        // this branch changes to mark the job as finished without success.
                        IsProcessingComplete = true;
                        isJobSuccessed = false;
                        return false;
                    }
                }

                // Only the last child writes the success record; an earlier child's success
                // sets the flag here so that the finally block records no failure for it.
                UpdatedCatalogProcess = true;
                return true;
            }
            catch (Exception excep)
            {
                strdict_AdditionalInfo.Clear();
                strdict_AdditionalInfo.Add("DIGITALASSETNAME", ThreadContextObj.ParentDigitalAssetName);
                ErrorMessage.AppendFormat("Exception thrown in CreateDigitalAsset for {0} : Message : {1}, StackTrace : {2}", ThreadContextObj.ParentDigitalAssetName,excep.Message, excep.StackTrace);
                LogError("CATALOGJOBPROCESSOR_JOBHANDLER_CREATEDIGITALASSETFAILED", ErrorMessage.ToString(), null, strdict_AdditionalInfo, ErrorType.EXCEPTION);
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(excep.Message, new System.Diagnostics.StackTrace(true));
                return false;
            }
            finally
            {
                // The finally block runs after every return and after the catch. Whenever no
                // record was written above, it writes a failure record. Its own failure only goes
                // to the NTFS log and cannot change the return value.
                if (UpdatedCatalogProcess==false)
                {
                    // The id is still null when the method failed before reading DIGITALASSETID;
                    // it then becomes "". After a failed success record it keeps the parsed id.
                    if (string.IsNullOrEmpty(DigitalAssetidstr))
                    {
                        DigitalAssetidstr = "";
                    }
                    if (UpdateCatalogJobProcessingDetails(ThreadContextObj, DigitalAssetidstr, false) == false)
                    {
                        CatalogerHelper.CatalogerHelper.WriteLogToNTFS("Error occured in UpdateCatalogJobProcessingDetails for Digital Asset - " + ThreadContextObj.ParentDigitalAssetName, null);
                    }
                }

                CatalogerHelper.CatalogerHelper.WriteLogToNTFS("Cataloger Method CreateDigitalAsset - End", null);
            }
           
        }

        /// <summary>
        /// Sends one rendition's FILE element to the file transfer service and replaces the
        /// rendition's FILESYSTEM contents with the XML the service returns. It returns true when
        /// there is no FILE, when ONMEDIASERVER is true, after a success, and also after a logged
        /// service error. It returns false only on an exception.
        /// </summary>
        private bool TransferFileAndUpdatePath(XmlNode AssetRenditionNode)
        {
            ALFILETRANSFERWS FileTransferObj = null;
            string FILECOLLECTIONRequest = null;
            XmlNode fileColNode = null;
            XmlDocument xmlDoc = null;
            string SaveFileResponse = null;
            StringBuilder ErrorMessage = null;

            XmlNode NODE_FILE = null;

           
            
            try
            {

                NODE_FILE = AssetRenditionNode.SelectSingleNode("FILESYSTEM/FILE");
                if (NODE_FILE != null)
                {
                    // bool.Parse accepts "TRUE", "True" and "true". GenerateAssetRenditionNode
                    // writes the upper-cased form. Any other text throws FormatException, which
                    // makes the method return false.
                    if (NODE_FILE.SelectSingleNode("ONMEDIASERVER") != null && bool.Parse( NODE_FILE.SelectSingleNode("ONMEDIASERVER").InnerText) == true)
                    {
                        return true;
                    }

                    xmlDoc = new XmlDocument();
                    ErrorMessage = new StringBuilder();
                    FileTransferObj = new ALFILETRANSFERWS(SessionID.ToString(), UserID.ToString(), TenantName, Language);

                    fileColNode = xmlDoc.CreateElement("FILECOLLECTION");
                    FileTransferObj = new ALFILETRANSFERWS(SessionID.ToString(), UserID.ToString(), TenantName, Language);
                    // The request has the form <FILECOLLECTION><FILE>…</FILE></FILECOLLECTION>,
                    // holding the single FILE element of this rendition.
                    fileColNode.InnerXml = NODE_FILE.OuterXml;

                    FILECOLLECTIONRequest = fileColNode.OuterXml;
                    // The request string is passed by ref and rewritten by the service. A null
                    // response means the transfer succeeded.
                    SaveFileResponse = FileTransferObj.SaveFile(ref FILECOLLECTIONRequest);
                    if (SaveFileResponse == null)
                    {

                        // Assigning the returned FILECOLLECTION markup as InnerXml nests it inside
                        // fileColNode. The inner FILECOLLECTION is then selected, and its children
                        // become the new contents of FILESYSTEM.
                        fileColNode.InnerXml = FILECOLLECTIONRequest;
                        AssetRenditionNode.SelectSingleNode("FILESYSTEM").InnerXml = fileColNode.SelectSingleNode("FILECOLLECTION").InnerXml;
                    }
                    else
                    {
                        strdict_AdditionalInfo.Clear();
                        strdict_AdditionalInfo.Add("FILENAME",NODE_FILE.SelectSingleNode("NAME").InnerText);
                        ErrorMessage.Remove(0, ErrorMessage.Length);
                        // After this error is logged, the method still returns true, and the
                        // FILESYSTEM element keeps its original FILE data.
                        ErrorMessage.AppendFormat("Failed to transfer file {0}",AssetRenditionNode.SelectSingleNode("FILESYSTEM/FILE/NAME").InnerText);
                        LogError("CATALOGJOBPROCESSOR_JOBHANDLER_FAILEDTOTRANSFERFILE", ErrorMessage.ToString(), SaveFileResponse, strdict_AdditionalInfo, ErrorType.ERROR);
                    }
                }

            return true;
            }
            catch (Exception excep)
            {
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(excep.Message, new System.Diagnostics.StackTrace(true));
                return false;
            }
           
        }
        
        
        /// <summary>
        /// Appends one ASSETRENDITION, filled from the attribute object that matches
        /// RenditionTypeValue, to the cloned digital asset node. Missing MARKEDASDELETED,
        /// SECTION_DIGITALASSET and content revision containers are created on first use, so
        /// whichever rendition comes first builds them and later calls reuse them. On an exception
        /// it logs an error code per rendition type and returns false, leaving any partly filled
        /// node in place.
        /// </summary>
        private bool GenerateAssetRenditionNode(ThreadContext ThreadContextObj,RenditionType RenditionTypeValue)
        {
            XmlDocument tempXmlDoc = null;
            XmlNode DigitalAssetNode = null;
            XmlNode RenditionNode = null;
            XmlNode NameNode = null;
            XmlNode AssetRenditionNode = null;
            XmlNode FileSystemNode = null;
            XmlNode FileNode = null;
            StringBuilder ErrorMessage = null;
            XmlNode SectionDigitalAssetNode = null;
            XmlNode MarkedAsDeletedNode = null;
            string ErrorString = null;

            try
            {
                ErrorMessage = new StringBuilder();
                tempXmlDoc = ThreadContextObj.ClonedDigitalAssetNode.OwnerDocument;
                DigitalAssetNode = ThreadContextObj.ClonedDigitalAssetNode;

                // A default of "0" is added only when the element is absent; an existing value is
                // kept.
                if (DigitalAssetNode.SelectSingleNode("MARKEDASDELETED") == null)
                {
                    MarkedAsDeletedNode = tempXmlDoc.CreateElement("MARKEDASDELETED");
                    MarkedAsDeletedNode.InnerText = "0";
                    DigitalAssetNode.AppendChild(MarkedAsDeletedNode);
                }

                if (DigitalAssetNode.SelectSingleNode("SECTION_DIGITALASSET") == null)
                {
                    SectionDigitalAssetNode = tempXmlDoc.CreateElement("SECTION_DIGITALASSET");
                    ((XmlElement)(SectionDigitalAssetNode)).SetAttribute("TYPE", "RELATION");
                    ((XmlElement)(SectionDigitalAssetNode)).SetAttribute("PARENTID", "TRUE");

                    // The section relation holds SectionID as text and carries TYPE="RELATION" and
                    // PARENTID="TRUE".
                    SectionDigitalAssetNode.InnerText = ThreadContextObj.SectionID.ToString();
                    DigitalAssetNode.AppendChild(SectionDigitalAssetNode);
                }

                if (DigitalAssetNode.SelectSingleNode("DIGITALASSET_CONTENTREVISION") == null)
                {
                    tempXmlDoc = DigitalAssetNode.OwnerDocument;

                    // The NameNode and AssetRenditionNode variables are reused here to build
                    // DIGITALASSET_CONTENTREVISION > CONTENTREVISION > CONTENTREVISION_RENDITION.
                    NameNode = tempXmlDoc.CreateElement("DIGITALASSET_CONTENTREVISION");
                    ((XmlElement)(NameNode)).SetAttribute("TYPE", "RELATION");


                    AssetRenditionNode = tempXmlDoc.CreateElement("CONTENTREVISION");
                    DigitalAssetNode.AppendChild(NameNode);
                    NameNode.AppendChild(AssetRenditionNode);
                    RenditionNode = tempXmlDoc.CreateElement("CONTENTREVISION_RENDITION");
                    ((XmlElement)(RenditionNode)).SetAttribute("TYPE", "RELATION");
                    AssetRenditionNode.AppendChild(RenditionNode);

                }
                else
                {
                    // This branch expects CONTENTREVISION and CONTENTREVISION_RENDITION under an
                    // existing DIGITALASSET_CONTENTREVISION. If either is missing, RenditionNode
                    // is null, the append below throws, and the method returns false.
                    NameNode = DigitalAssetNode.SelectSingleNode("DIGITALASSET_CONTENTREVISION");
                    AssetRenditionNode = NameNode.SelectSingleNode("CONTENTREVISION");
                    RenditionNode = AssetRenditionNode.SelectSingleNode("CONTENTREVISION_RENDITION");
                }

                // The new node is attached before its children are added. An exception in the
                // steps below therefore leaves a partial ASSETRENDITION in the document, which
                // CreateDigitalAsset removes.
                AssetRenditionNode = tempXmlDoc.CreateElement("ASSETRENDITION");
                RenditionNode.AppendChild(AssetRenditionNode);

                NameNode = tempXmlDoc.CreateElement("NAME");

                // A RenditionType value other than these three leaves the element empty, and the
                // same holds for each switch below.
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalFileName;
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewFileName;
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailFileName;
                        break;
                }
                AssetRenditionNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("RENDITIONTYPE");
                // These exact texts, "Original", "Preview" and "Thumbnail", are what
                // CreateDigitalAsset's case-sensitive XPath clean-up matches.
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = "Original";
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = "Preview";
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = "Thumbnail";
                        break;
                }
                AssetRenditionNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("FILEFORMAT");
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalFileFormat;
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewFileFormat;
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailFileFormat;
                        break;
                }
                AssetRenditionNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("FILESIZE");
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalSize.ToString();
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewSize.ToString();
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailSize.ToString();
                        break;
                }
                AssetRenditionNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("DPI");
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalDPI.ToString();
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewDPI.ToString();
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailDPI.ToString();
                        break;
                }
                AssetRenditionNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("WIDTH");
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalWidth.ToString();
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewWidth.ToString();
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailWidth.ToString();
                        break;
                }
                AssetRenditionNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("HEIGHT");
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalHeight.ToString();
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewHeight.ToString();
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailHeight.ToString();
                        break;
                }
                AssetRenditionNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("DEPTH");
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalDepth.ToString();
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewDepth.ToString();
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailDepth.ToString();
                        break;
                }
                AssetRenditionNode.AppendChild(NameNode);

                // FILESYSTEM/FILE, with NAME, PATH, FIELDNAME and ONMEDIASERVER, is the element
                // that TransferFileAndUpdatePath wraps and sends.
                FileSystemNode = tempXmlDoc.CreateElement("FILESYSTEM");
                FileNode = tempXmlDoc.CreateElement("FILE");

                NameNode = tempXmlDoc.CreateElement("NAME");
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalFileName;
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewFileName;
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailFileName;
                        break;
                }
                FileNode.AppendChild(NameNode);



                NameNode = tempXmlDoc.CreateElement("PATH");
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        NameNode.InnerText = ThreadContextObj.OriginalAttrObj.OriginalFilePath;
                        break;
                    case RenditionType.PREVIEW:
                        NameNode.InnerText = ThreadContextObj.PreviewAttrObj.PreviewFilePath;
                        break;
                    case RenditionType.THUMBNAIL:
                        NameNode.InnerText = ThreadContextObj.ThumbnailAttrObj.ThumbnailFilePath;
                        break;
                }
                FileNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("FIELDNAME");
                NameNode.InnerText = "ACTUALFILE";
                FileNode.AppendChild(NameNode);

                NameNode = tempXmlDoc.CreateElement("ONMEDIASERVER");
                // The upper-cased text is what TransferFileAndUpdatePath reads back with
                // bool.Parse. A true value there skips the file transfer for this rendition.
                NameNode.InnerText = ThreadContextObj.OnMediaServer.ToString().ToUpper();
                FileNode.AppendChild(NameNode);

                FileSystemNode.AppendChild(FileNode);
                AssetRenditionNode.AppendChild(FileSystemNode);



                return true;
            }
            catch (Exception excep)
            {
                // For a rendition type outside these cases, ErrorString stays null and LogError
                // receives a null code.
                switch (RenditionTypeValue)
                {
                    case RenditionType.ORIGINAL:
                        ErrorMessage.AppendFormat("Exception thrown in GenerateAssetRenditionNode for ORIGINAL : Message : {0}, StackTrace : {1}", excep.Message, excep.StackTrace);
                        ErrorString = "CATALOGJOBPROCESSOR_JOBHANDLER_GENERATEASSETRENDITIONNODEFORORGFAILED";
                        break;
                    case RenditionType.PREVIEW:
                        ErrorMessage.AppendFormat("Exception thrown in GenerateAssetRenditionNode for PREVIEW : Message : {0}, StackTrace : {1}", excep.Message, excep.StackTrace);
                        ErrorString = "CATALOGJOBPROCESSOR_JOBHANDLER_GENERATEASSETRENDITIONNODEFORPREVFAILED";
                        break;
                    case RenditionType.THUMBNAIL:
                        ErrorMessage.AppendFormat("Exception thrown in GenerateAssetRenditionNode for THUMBNAIL : Message : {0}, StackTrace : {1}", excep.Message, excep.StackTrace);
                        ErrorString = "CATALOGJOBPROCESSOR_JOBHANDLER_GENERATEASSETRENDITIONNODEFORTHUMBFAILED";
                        break;
                }
                
                // The exception message is attached under EXCEPTIONMESSAGE after the shared
                // dictionary is cleared.
                strdict_AdditionalInfo.Clear();
                strdict_AdditionalInfo.Add("EXCEPTIONMESSAGE", excep.Message);
                LogError(ErrorString, ErrorMessage.ToString(), null, strdict_AdditionalInfo, ErrorType.EXCEPTION);
                
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(excep.Message, new System.Diagnostics.StackTrace(true));
                return false;
            }

        }

        /// <summary>
        /// Sets STATUS to "Error" and saves the job through UpdateCatalogJob, but only when STATUS
        /// does not already read exactly "Error", so repeat calls do not save again. A failed save
        /// is logged and the method still returns true. A missing STATUS element throws, and the
        /// method then returns false.
        /// </summary>
        private bool MarkJobAsError(XmlNode JobNode)
        {
            StringBuilder ErrorMessage = null;
            try
            {
                ErrorMessage = new StringBuilder();
                if (JobNode.SelectSingleNode("STATUS").InnerText != "Error")
                {
                    // The in-memory node changes before the save, so it reads "Error" even when
                    // UpdateCatalogJob fails.
                    JobNode.SelectSingleNode("STATUS").InnerText = "Error";
                    if (UpdateCatalogJob(JobNode) == false)
                    {
                        ErrorMessage.Append("Marking job status as Error failed.");
                        LogError("CATALOGJOBPROCESSOR_JOBHANDLER_MARKINGJOBSTATUSASERRORFAILED", ErrorMessage.ToString(), null, null, ErrorType.ERROR);
                    }
                }

                return true;
            }
            catch (Exception excep)
            {
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(excep.Message, new System.Diagnostics.StackTrace(true));
                return false;      
            }

        }


    }
}
