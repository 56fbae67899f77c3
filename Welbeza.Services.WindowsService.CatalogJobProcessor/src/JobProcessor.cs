using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Welbeza.WebServices.ALDAMWS;

namespace Welbeza.Services.WindowsService.CatalogJobProcessor
{
    using CatalogerHelper = Welbeza.Services.WindowsService.CatalogerHelper.CatalogerHelper;

    /// <summary>
    /// One pass of the Cataloger over the jobs waiting in the DAM: it signs in as the system
    /// user, asks the DAM web service for each cataloger tenant's unprocessed jobs and hands every
    /// job to a JobHandler: jobs left In-Progress by an earlier run go to ProcessInprogressJob
    /// (retry, or cancel after too many retries), all others to ProcessReleasedJob.
    /// </summary>
    public class JobProcessor
    {
        private const ulong SystemUserID = 111111122211111;
        private const string SystemUserName = "<system-user-name>";
        private const string SystemUserPwd = "<system-user-password>";
        private const string Language = "English";

        private readonly Hashtable TenantInfo;
        private readonly XmlDocument FileFormatsDoc;
        private readonly XPathDocument PluginsXMLDoc;
        private readonly XPathDocument XMPFacetConfigXMLDoc;
        private readonly ALDAMWS DAMWSObj;
        private readonly ALServiceHeader RequestHeader;

        /// <summary>
        /// Number of jobs handed to a JobHandler by the last pass.
        /// </summary>
        public int JobsProcessed;

        /// <summary>
        /// TenantInfo maps each tenant name to its settings (a StringCollection as Cataloger
        /// builds it); FileFormatsDoc is the DAM's file-format list.
        /// </summary>
        public JobProcessor(Hashtable TenantInfo, XmlDocument FileFormatsDoc, XPathDocument PluginsXMLDoc, XPathDocument XMPFacetConfigXMLDoc)
        {
            this.TenantInfo = TenantInfo;
            this.FileFormatsDoc = FileFormatsDoc;
            this.PluginsXMLDoc = PluginsXMLDoc;
            this.XMPFacetConfigXMLDoc = XMPFacetConfigXMLDoc;

            RequestHeader = new ALServiceHeader();
            DAMWSObj = new ALDAMWS();
            DAMWSObj.ALServiceHeaderValue = RequestHeader;
            DAMWSObj.Timeout = JobHandler.GetWebServiceTimeout();
            DAMWSObj.Url = ConfigurationManager.AppSettings["DAMWSURL"];
        }

        /// <summary>
        /// Runs the pass. Errors are written to the NTFS log; a failing tenant does not stop the
        /// others.
        /// </summary>
        public void ProcessReadyJobs()
        {
            string MethodName = MethodBase.GetCurrentMethod().DeclaringType.ToString() + "." + MethodBase.GetCurrentMethod().Name;
            string ImpersonationToken = null;
            string Result = null;
            JobsProcessed = 0;

            try
            {
                CatalogerHelper.WriteTraceLogs("Start: processing ready jobs.", null, MethodName);

                Result = Infrastructure.SystemConnect(ALCommon.Encrypt(SystemUserName), ALCommon.Encrypt(SystemUserPwd), ref ImpersonationToken);
                if (Result != null)
                {
                    CatalogerHelper.WriteLogToNTFS("System connect failed: " + Result, null);
                    return;
                }

                foreach (DictionaryEntry Tenant in TenantInfo)
                {
                    string TenantName = (string)Tenant.Key;
                    try
                    {
                        RequestHeader.SessionID = 0;
                        RequestHeader.UserID = SystemUserID;
                        RequestHeader.TenantName = TenantName;
                        RequestHeader.Language = Language;

                        string CatalogJobsXML = null;
                        Result = DAMWSObj.GetUnProcessedJobs(out CatalogJobsXML);
                        if (Result != null)
                        {
                            CatalogerHelper.WriteLogToNTFS("GetUnProcessedJobs failed for tenant " + TenantName + ": " + Result, null);
                            continue;
                        }
                        if (string.IsNullOrEmpty(CatalogJobsXML))
                        {
                            continue;
                        }

                        XmlDocument CatalogJobsDoc = new XmlDocument();
                        CatalogJobsDoc.LoadXml(CatalogJobsXML);
                        foreach (XmlElement CatalogJob in CatalogJobsDoc.SelectNodes("//CATALOGJOB"))
                        {
                            if (!CatalogJob.HasAttribute("TenantName"))
                            {
                                CatalogJob.SetAttribute("TenantName", TenantName);
                            }
                            JobHandler JobHandlerObj = new JobHandler(ImpersonationToken, TenantInfo, PluginsXMLDoc, FileFormatsDoc.OuterXml, XMPFacetConfigXMLDoc);
                            XmlNode StatusNode = CatalogJob.SelectSingleNode("STATUS");
                            if (StatusNode != null && string.Compare(StatusNode.InnerText, "In-Progress", true) == 0)
                            {
                                JobHandlerObj.ProcessInprogressJob(CatalogJob);
                            }
                            else
                            {
                                JobHandlerObj.ProcessReleasedJob(CatalogJob);
                            }
                            JobsProcessed++;
                        }
                    }
                    catch (Exception TenantException)
                    {
                        CatalogerHelper.WriteLogToNTFS("Processing jobs of tenant " + TenantName + " failed: " + TenantException.Message, new StackTrace(true));
                    }
                }

                CatalogerHelper.WriteTraceLogs("Completed: processing ready jobs. Jobs processed: " + JobsProcessed, null, MethodName);
            }
            catch (Exception SysException)
            {
                CatalogerHelper.WriteLogToNTFS(SysException.Message, new StackTrace(true));
            }
        }
    }
}
