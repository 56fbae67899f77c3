using System;
using System.Security;
using System.Text;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALInfrastructureWS;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    /// Runs a data-transfer configuration (DATATRANSFERCONFIG, by name) through the infrastructure
    /// web service (key ALInfrastructureWS) and hands back the target XML it produces. The source
    /// objects are narrowed by the FILTERLIST fragments added with AddSourceFilter, sent as
    /// &lt;SOURCEFILTERS&gt;&lt;SOURCEFILTER NAME='...'&gt;FILTERLIST&lt;/SOURCEFILTER&gt;&lt;/SOURCEFILTERS&gt;.
    /// Each method returns null on success, else error XML.
    /// </summary>
    public class DataTransfer : BaseFacade
    {
        private StringBuilder m_SourceFilters = new StringBuilder();

        public DataTransfer(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName)
        {
        }

        /// <summary>Name of the data-transfer configuration to run.</summary>
        public string ConfigurationName { get; set; }

        /// <summary>Whether files of the transferred objects are copied to the solution machine.</summary>
        public bool GetFilesToSolutionMachine { get; set; }

        private InfrastructureService CreateService()
        {
            InfrastructureService objService = new InfrastructureService();
            ALServiceHeader objHeader = new ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALInfrastructureWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        /// <summary>
        /// True when a configuration of ConfigurationName exists; an error of the service counts
        /// as not existing.
        /// </summary>
        public bool IsConfigurationExist()
        {
            bool bExist = false;
            if (string.IsNullOrEmpty(ConfigurationName))
                return false;
            string strError = CreateService().IsDataTransferConfigurationExist(ConfigurationName, out bExist);
            return string.IsNullOrEmpty(strError) && bExist;
        }

        /// <summary>
        /// Adds a FILTERLIST fragment for the named source of the configuration.
        /// </summary>
        public void AddSourceFilter(string SourceName, string FilterListXML)
        {
            m_SourceFilters.AppendFormat("<SOURCEFILTER NAME='{0}'>{1}</SOURCEFILTER>", SecurityElement.Escape(SourceName), FilterListXML);
        }

        /// <summary>
        /// The target XML of the configuration for the operation (CREATE, UPDATE ...).
        /// </summary>
        public string GetTransferredDataXML(string Operation, out string OutputXML)
        {
            return CreateService().GetTransferredDataXML(ConfigurationName, Operation, "<SOURCEFILTERS>" + m_SourceFilters + "</SOURCEFILTERS>", GetFilesToSolutionMachine, false, out OutputXML);
        }

        /// <summary>
        /// The target XML of the configuration with its related objects at every level.
        /// </summary>
        public string GetNLevelTransferredDataXML(out string OutputXML)
        {
            return CreateService().GetTransferredDataXML(ConfigurationName, null, "<SOURCEFILTERS>" + m_SourceFilters + "</SOURCEFILTERS>", GetFilesToSolutionMachine, true, out OutputXML);
        }
    }
}
