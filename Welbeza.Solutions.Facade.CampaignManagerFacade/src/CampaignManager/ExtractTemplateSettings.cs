/*
 * Reads extract-template settings from a tenant's solution configuration XML. The constructor
 * resolves the file path, loads it once into a read-only XPathDocument and places SettingsNav on
 * the SETTINGS element. Each property then queries its child element relative to that node every
 * time it is read.
 */
using System.Xml.XPath;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;


namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    public class ExtractTemplateSettings
    {
        #region Private Variables

        private XPathDocument SolutionConfigDoc;
        private XPathNavigator SolutionConfigNav;
        /// <summary>
        /// Later relative queries are resolved against this node, which is fixed at construction.
        /// </summary>
        private XPathNavigator SettingsNav;
        private string SolutionConfigPath;

        #endregion

        #region Public Members

        #region Constructor

        public ExtractTemplateSettings(string TenantName, string SolutionName)
        {

            SolutionConfigPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "SolutionConfiguration");
            SolutionConfigDoc = new XPathDocument(SolutionConfigPath);
            SolutionConfigNav = SolutionConfigDoc.CreateNavigator();
            // If no SETTINGS element exists, this is null and every property read throws
            // NullReferenceException.
            SettingsNav = SolutionConfigNav.SelectSingleNode("/SolutionConfiguration/SETTINGS");
        }

        #endregion

        #region Settings

        public string OutputFileNameConventionID
        {
            get
            {
                // If the element is missing, SelectSingleNode returns null and this throws
                // NullReferenceException.
                return SettingsNav.SelectSingleNode("EXTRACTTEMPLATEOUTPUTFILENAMECONVENTIONID").InnerXml;
            }
        }

        public bool IsChangeManagementDefine_ExtractTemplate
        {
            get
            {
                // The element's raw InnerXml text is passed to Helper.GetBooleanValue to produce
                // the flag.
                return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("EXTRACTTEMPLATE_CHANGEMGMT_REQUIRED").InnerXml);
            }
        }

        #endregion

        #endregion

    }
}
