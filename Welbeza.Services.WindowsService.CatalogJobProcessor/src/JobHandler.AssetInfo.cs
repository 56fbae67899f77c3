using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using Welbeza.Services.WindowsService.CatalogerHelper;
using MEDIAPROCESSORWRAPPERLib;

namespace Welbeza.Services.WindowsService.CatalogJobProcessor
{
    /// <summary>
    /// Reading a job's AssetInfo file and cataloging its digital assets one by one.
    /// </summary>
    internal partial class JobHandler
    {
        /// <summary>
        /// ERROR is a failure the job reports; EXCEPTION one that was thrown.
        /// </summary>
        internal enum ErrorType
        {
            ERROR,
            EXCEPTION
        }

        /// <summary>
        /// Takes the tenant's settings (positions as Cataloger fills them: 0 mount point, 1
        /// versioning, 2 thread timeout, 3 WebServicesInstalled, 4 cataloging preferences, 5 XMP
        /// support, 6 network folder path), works out the job folder (JOBPATH, else
        /// MountPoint\LoginName\JobName) and loads its AssetInfo file. A job without an AssetInfo
        /// file is marked as Error and false is returned.
        /// </summary>
        private bool ProcessAssetInfoFile(XmlNode JobNode)
        {
            StringCollection TenantSettings = null;
            StringBuilder ErrorMessage = new StringBuilder();
            string JobName = JobNode.SelectSingleNode("JOBNAME").InnerText;

            TenantSettings = (StringCollection)TenantInfo[TenantName];
            MountPoint = TenantSettings[0];
            EnableVersoning = TenantSettings.Count <= 1 || string.Compare(TenantSettings[1], "FALSE", true) != 0;
            if (TenantSettings.Count <= 2 || !int.TryParse(TenantSettings[2], out ThreadTimeOut))
            {
                ThreadTimeOut = 10000;
            }
            CatalogerAndOMTogether = TenantSettings.Count > 3 && TenantSettings[3] == "1";
            TenantCatalogingPreferencesXML = TenantSettings.Count > 4 ? TenantSettings[4] : "";
            XMPSupportRequired = TenantSettings.Count > 5 ? TenantSettings[5] : "NO";
            NetworkFolderPath = TenantSettings.Count > 6 ? TenantSettings[6] : "";

            if (!MountPoint.StartsWith(@"\"))
            {
                CatalogerMountPointUNCPath = string.Format(@"\\{0}\{1}", GetCatlogerMachineIPAddress(), Path.GetFileName(MountPoint));
            }
            else
            {
                CatalogerMountPointUNCPath = MountPoint;
            }

            if (JobNode.SelectSingleNode("JOBPATH") != null && !string.IsNullOrEmpty(JobNode.SelectSingleNode("JOBPATH").InnerText))
            {
                JobPath = JobNode.SelectSingleNode("JOBPATH").InnerText;
            }
            else
            {
                JobPath = Path.Combine(Path.Combine(MountPoint, LoginName), JobName);
            }
            AssetInfoPath = Path.Combine(JobPath, "AssetInfo");

            // The creator's e-mail preference travels with the job.
            if (JobNode.SelectSingleNode("SENDMAILSETTINGS") != null)
            {
                UserNotificationPref.SendMailSettings = JobNode.SelectSingleNode("SENDMAILSETTINGS").InnerText.ToUpper();
            }
            if (JobNode.SelectSingleNode("SENDMAILTO") != null)
            {
                UserNotificationPref.SendMailTo = JobNode.SelectSingleNode("SENDMAILTO").InnerText;
            }

            if (!File.Exists(AssetInfoPath))
            {
                strdict_AdditionalInfo.Clear();
                strdict_AdditionalInfo.Add("JOBPATH", JobPath);
                ErrorMessage.AppendFormat("AssetInfo file not found for job {0}", JobName);
                LogError("CATALOGJOBPROCESSOR_JOBHANDLER_ASSETINFONOTFOUND", ErrorMessage.ToString(), null, strdict_AdditionalInfo, ErrorType.ERROR);
                MarkJobAsError(JobNode);
                IsProcessingComplete = true;
                isJobSuccessed = false;
                return false;
            }

            CatalogerContextObj.JobInformationObj.AssetInfoDocument = new XmlDocument();
            CatalogerContextObj.JobInformationObj.AssetInfoDocument.Load(AssetInfoPath);
            DigitalAssetNodes = CatalogerContextObj.JobInformationObj.AssetInfoDocument.SelectNodes("//DIGITALASSET[not(@Cataloged)]");
            iTotalAssets = CatalogerContextObj.JobInformationObj.AssetInfoDocument.SelectNodes("//DIGITALASSET").Count;
            return true;
        }

        /// <summary>
        /// Catalogs each asset not yet cataloged: reads its file and file format, extracts XMP when
        /// the tenant asks for it, and registers it with CreateDigitalAsset. When all are done the
        /// job is saved as Completed, or marked as Error if any asset failed.
        /// </summary>
        private void ProcessDigitalAssetList(XmlNode JobNode)
        {
            bool AllCataloged = true;
            StringBuilder ErrorMessage = new StringBuilder();

            foreach (XmlNode DigitalAssetNode in DigitalAssetNodes)
            {
                ThreadContext ThreadContextObj = new ThreadContext();
                ThreadContextObj.JobNode = JobNode;
                ThreadContextObj.ClonedDigitalAssetNode = DigitalAssetNode.Clone();
                ThreadContextObj.ParentDigitalAssetName = DigitalAssetNode.SelectSingleNode("NAME").InnerText;
                ThreadContextObj.SectionID = Convert.ToUInt64(GetAssetOrJobValue(DigitalAssetNode, JobNode, "SECTIONID") ?? "0");
                ThreadContextObj.str_SectionPath = GetAssetOrJobValue(DigitalAssetNode, JobNode, "SECTIONPATH");
                ThreadContextObj.TempFolderPath = Path.Combine(JobPath, "Temp");

                ThreadContext.OriginalAttributes Original = ThreadContextObj.OriginalAttrObj;
                Original.OriginalFileName = ThreadContextObj.ParentDigitalAssetName;
                Original.OriginalFilePath = DigitalAssetNode.SelectSingleNode("PATH") != null
                    ? DigitalAssetNode.SelectSingleNode("PATH").InnerText
                    : Path.Combine(JobPath, Original.OriginalFileName);
                Original.OriginalFileExtension = Path.GetExtension(Original.OriginalFileName).TrimStart('.');
                Original.TempOrgFilePath = Original.OriginalFilePath;
                Original.IntermidiateOrgFilePath = Original.OriginalFilePath;

                XmlNode FileFormatNode = FileFormatXMLDoc.SelectSingleNode(string.Format(
                    "//FILEFORMAT[FILEEXTENSION[translate(text(), 'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='{0}']]",
                    Original.OriginalFileExtension.ToLower()));
                if (FileFormatNode == null || !File.Exists(Original.OriginalFilePath))
                {
                    strdict_AdditionalInfo.Clear();
                    strdict_AdditionalInfo.Add("DIGITALASSETNAME", Original.OriginalFileName);
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat(FileFormatNode == null ? "File format not supported for {0}" : "File not found for {0}", Original.OriginalFileName);
                    LogError(FileFormatNode == null ? "CATALOGJOBPROCESSOR_JOBHANDLER_FILEFORMATNOTSUPPORTED" : "CATALOGJOBPROCESSOR_JOBHANDLER_FILENOTFOUND",
                        ErrorMessage.ToString(), null, strdict_AdditionalInfo, ErrorType.ERROR);
                    UpdateCatalogJobProcessingDetails(ThreadContextObj, "", false);
                    AllCataloged = false;
                    continue;
                }

                Original.OriginalFileFormat = FileFormatNode.SelectSingleNode("FILEFORMAT").InnerText;
                ThreadContextObj.MediaProcessor = FileFormatNode.SelectSingleNode("APPLICATIONTYPE") != null ? FileFormatNode.SelectSingleNode("APPLICATIONTYPE").InnerText : null;
                Original.MetadataProcessor = FileFormatNode.SelectSingleNode("METADATAPROCESSOR") != null ? FileFormatNode.SelectSingleNode("METADATAPROCESSOR").InnerText : null;
                Original.OriginalSize = new FileInfo(Original.OriginalFilePath).Length;

                InvokeMediaProcessorClass MediaProcessorObj = new InvokeMediaProcessorClass();
                MediaProcessorObj.SetFileAttributes(Original.OriginalFilePath, null, null, null, null, 0, 0, 0, 0, 0, null);
                MediaProcessorObj.ThreadTimeout = ThreadTimeOut;
                MediaProcessorObj.GetInfo();
                Original.OriginalHeight = MediaProcessorObj.Height;
                Original.OriginalWidth = MediaProcessorObj.Width;
                Original.OriginalDepth = MediaProcessorObj.Depth;
                Original.OriginalDPI = MediaProcessorObj.DPI;

                if (string.Compare(XMPSupportRequired, "YES", true) == 0 && XMPFacetConfigXMLDocNav != null)
                {
                    ExtractXMP(ThreadContextObj, XMPFacetConfigXMLDocNav);
                }

                if (!CreateDigitalAsset(ThreadContextObj, true))
                {
                    AllCataloged = false;
                }
                // A web-service failure in CreateDigitalAsset ends the whole job.
                if (IsProcessingComplete)
                {
                    break;
                }
            }

            if (!IsProcessingComplete)
            {
                IsProcessingComplete = true;
                isJobSuccessed = AllCataloged;
            }

            if (isJobSuccessed)
            {
                JobNode.SelectSingleNode("STATUS").InnerText = "Completed";
                if (!UpdateCatalogJob(JobNode))
                {
                    LogError("CATALOGJOBPROCESSOR_JOBHANDLER_MARKINGJOBSTATUSASCOMPLETEDFAILED", "Marking job status as Completed failed.", null, null, ErrorType.ERROR);
                }
            }
            else
            {
                MarkJobAsError(JobNode);
            }
        }

        private static string GetAssetOrJobValue(XmlNode DigitalAssetNode, XmlNode JobNode, string ElementName)
        {
            XmlNode ValueNode = DigitalAssetNode.SelectSingleNode(ElementName) ?? JobNode.SelectSingleNode(ElementName);
            return ValueNode == null ? null : ValueNode.InnerText;
        }

        /// <summary>
        /// A job is (re)started, and its retry count raised, unless it is already finished:
        /// Completed, Cancelled or Error.
        /// </summary>
        private bool IsIncrementRetryCountRequired(XmlNode JobNode)
        {
            XmlNode StatusNode = JobNode.SelectSingleNode("STATUS");
            if (StatusNode == null)
            {
                return true;
            }
            switch (StatusNode.InnerText.ToUpper())
            {
                case "COMPLETED":
                case "CANCELLED":
                case "ERROR":
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Records the outcome of one asset on the job: NOOFPROCESSEDASSETS counts the cataloged
        /// ones (so a retried job knows how far it got) and LASTPROCESSEDASSET names the asset,
        /// its ID and any logged error. The job is then saved through UpdateCatalogJob.
        /// </summary>
        private bool UpdateCatalogJobProcessingDetails(ThreadContext ThreadContextObj, string DigitalAssetID, bool IsCataloged)
        {
            try
            {
                XmlNode JobNode = ThreadContextObj.JobNode;
                XmlDocument JobDocument = JobNode.OwnerDocument;

                if (IsCataloged)
                {
                    NoOfProcessedAssets++;
                }
                XmlNode ProcessedNode = JobNode.SelectSingleNode("NOOFPROCESSEDASSETS");
                if (ProcessedNode == null)
                {
                    ProcessedNode = JobNode.AppendChild(JobDocument.CreateElement("NOOFPROCESSEDASSETS"));
                }
                ProcessedNode.InnerText = NoOfProcessedAssets.ToString();

                XmlNode LastAssetNode = JobNode.SelectSingleNode("LASTPROCESSEDASSET");
                if (LastAssetNode == null)
                {
                    LastAssetNode = JobNode.AppendChild(JobDocument.CreateElement("LASTPROCESSEDASSET"));
                }
                LastAssetNode.RemoveAll();
                ((XmlElement)LastAssetNode).SetAttribute("Cataloged", IsCataloged ? "TRUE" : "FALSE");
                LastAssetNode.AppendChild(JobDocument.CreateElement("NAME")).InnerText = ThreadContextObj.ParentDigitalAssetName;
                LastAssetNode.AppendChild(JobDocument.CreateElement("DIGITALASSETID")).InnerText = DigitalAssetID;
                if (!IsCataloged && !string.IsNullOrEmpty(LoggedERRORID))
                {
                    LastAssetNode.AppendChild(JobDocument.CreateElement("ERRORID")).InnerText = LoggedERRORID;
                }

                return UpdateCatalogJob(JobNode);
            }
            catch (Exception SysException)
            {
                CatalogerHelper.CatalogerHelper.WriteLogToNTFS(SysException.Message, new StackTrace(true));
                return false;
            }
        }

        /// <summary>
        /// The job details handed to a media processor: job ID and name, and how many of its
        /// assets are done.
        /// </summary>
        private string GetJobDetails(ThreadContext ThreadContextObj)
        {
            StringBuilder JobDetails = new StringBuilder(200);
            JobDetails.AppendFormat("<CATALOGJOBID>{0}</CATALOGJOBID>", CatalogJobID);
            if (ThreadContextObj.JobNode != null && ThreadContextObj.JobNode.SelectSingleNode("JOBNAME") != null)
            {
                JobDetails.AppendFormat("<JOBNAME>{0}</JOBNAME>", ALCommon.TrimAndReplaceSpecialChars(ThreadContextObj.JobNode.SelectSingleNode("JOBNAME").InnerText));
            }
            JobDetails.AppendFormat("<TOTALASSETS>{0}</TOTALASSETS>", iTotalAssets);
            JobDetails.AppendFormat("<NOOFPROCESSEDASSETS>{0}</NOOFPROCESSEDASSETS>", NoOfProcessedAssets);
            return JobDetails.ToString();
        }
    }
}
