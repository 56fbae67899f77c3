/*
 * Reads treatment-related switches and values for one tenant's solution from its solution
 * configuration XML. The constructor resolves the file path, loads the whole document once and
 * keeps a navigator on the /SolutionConfiguration/SETTINGS element. Each property then selects its
 * own child element under that navigator every time it is read, and converts that element's inner
 * text. Values therefore reflect the document as it was loaded, not later edits to the file.
 */
using System;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    public class TreatmentSettings
    {
        
        /// <summary>
        /// The loaded document and its navigators live as long as the object does. SettingsNav is
        /// the only one the properties read.
        /// </summary>
        XPathDocument SolutionConfigDoc;
        XPathNavigator SolutionConfigNav;
        XPathNavigator SettingsNav;
        string SolutionConfigPath;
        public TreatmentSettings(string TenantName,string SolutionName)
        {
            // The path is resolved once per instance. Loading it with XPathDocument below throws
            // if the file is missing or is not well-formed XML.
            SolutionConfigPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName,SolutionName, "", "SolutionConfiguration");
            SolutionConfigDoc = new XPathDocument(SolutionConfigPath);
            SolutionConfigNav = SolutionConfigDoc.CreateNavigator();
            // SelectSingleNode yields null when SETTINGS is absent, and every property getter then
            // throws NullReferenceException. A missing child element fails the same way, but only
            // in its own getter.
            SettingsNav = SolutionConfigNav.SelectSingleNode("/SolutionConfiguration/SETTINGS");
        }

        public bool AutoGenerateTreatmentCode 
        { 
            get 
            {
                return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("AUTOGENERATETREATMENTCODE").InnerXml);
            } 
        }

        public string EmailContentPath 
        { 
            get 
            {
                return SettingsNav.SelectSingleNode("EMAILCONTENTPATH").InnerXml;
            } 
        }

        public int SmsLength 
        {
            get
            {
                // Convert.ToInt32 throws FormatException for empty or non-numeric text such as
                // "160 chars", and OverflowException for values outside the Int32 range.
                return Convert.ToInt32(SettingsNav.SelectSingleNode("SMSLENGTH").InnerXml);
            }
        }

        public bool UseCognitoServerVirtualDirectoryPath 
        { 
            get 
            {
                return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("USECOGNITOSERVERVIRTUALDIRECTORYPATH").InnerXml);
            } 
        }
        public string EmailContentVirtualDirectoryPath 
        { 
            get 
            {
                return SettingsNav.SelectSingleNode("EMAILCONTENTVIRTUALDIRECTORYPATH").InnerXml;
            } 
        }

        public bool IsUnsubscribeTagMadatory
        {
            get
            {
                return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("TREATMENT_UNSUBSCRIBE_TAG_MANDATORY").InnerXml);
            } 
        }

        public bool IsChangeManagementDefine_Treatment 
        { 
            get 
            {
                return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("TREATMENT_CHANGEMGMT_REQUIRED").InnerXml);
            } 
        }

        public bool AllowTreatmentCreationFromArtworkProducer 
        { 
            get 
            {
                return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("TREATMENT_ARTWORKPRODUCER_INTEGRATIONREQUIRED").InnerXml);
            } 
        }
        public bool DisplayTreatmentFromArtworkProducerASReadOnly { 
            
            get
            {
                return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("TREATMENT_ARTWORKPRODUCER_RO_TREATMENT").InnerXml);
            }
        }
    }
}
