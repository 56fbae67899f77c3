using System.Xml.XPath;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
	public class CampaignSettings
	{
		XPathDocument SolutionConfigDoc;
		XPathNavigator SolutionConfigNav;
		XPathNavigator SettingsNav;
		string SolutionConfigPath;

		public CampaignSettings(string TenantName, string SolutionName)
		{
			SolutionConfigPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "SolutionConfiguration");
			// The whole configuration file is loaded once here, so later edits to it are not seen
			// by this instance.
			SolutionConfigDoc = new XPathDocument(SolutionConfigPath);
			SolutionConfigNav = SolutionConfigDoc.CreateNavigator();
			// Every property reads below this SETTINGS node, so if the file has no
			// /SolutionConfiguration/SETTINGS element each getter fails on a null navigator rather
			// than returning false.
			SettingsNav = SolutionConfigNav.SelectSingleNode("/SolutionConfiguration/SETTINGS");
		}

		/// <summary>
		/// Whether system generated campaign code is to be used in definition form when inserting the campaign.
		/// </summary>
		public bool AutoGenerateCampaignCode
		{
			get
			{
				// A missing element makes SelectSingleNode return null, so the getter throws
				// instead of defaulting.
				return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("AUTOGENERATECAMPAIGNCODE").InnerXml);
			}
		}

		/// <summary>
		/// Whether change management process is required while defining/updating campaign
		/// </summary>
		public bool IsChangeManagementDefine_Campaign
		{
			get
			{
				return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("CAMPAIGN_CHANGEMGMT_REQUIRED").InnerXml);
			}
		}

		/// <summary>
		/// Whether to Include Clicks of Unsubscribed Users while computing Campaign Analysis Reports
		/// </summary>
		public bool IncludeClicksOfUnsubscribedUsers
		{
			get
			{
				return Helper.GetBooleanValue(SettingsNav.SelectSingleNode("CAMPAIGNANALYSIS_INCLUDE_CLICKS_OF_UNSUBSCRIBED_USERS").InnerXml);
			}
		}
	}
}
