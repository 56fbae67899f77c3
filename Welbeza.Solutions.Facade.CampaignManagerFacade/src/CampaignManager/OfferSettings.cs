/*
 * Reads offer-related switches and allowed offer-manager group IDs from a tenant- and
 * solution-specific XML configuration file. The constructor loads the file once and keeps a root
 * navigator plus one positioned at the SETTINGS element. Each boolean property queries a named
 * child of SETTINGS on every read and converts its inner content with Helper.GetBooleanValue. The
 * group list is read only when the group-required flag is set.
 */
using System.Web;
using System.Data;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    public class OfferSettings
    {
        XPathDocument SolutionConfigDoc;
        XPathNavigator OfferSettingsNav;
        XPathNavigator SolutionConfigNav;
        string SolutionConfigPath;

        public OfferSettings(string TenantName, string SolutionName)
        {
            SolutionConfigPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "SolutionConfiguration");
            // The read-only XPathDocument is loaded once here, so edits made to the file after
            // construction are not seen by this instance.
            SolutionConfigDoc = new XPathDocument(SolutionConfigPath);
            SolutionConfigNav = SolutionConfigDoc.CreateNavigator();

            // Boolean lookups use element names relative to this node; if SETTINGS or a queried
            // child is absent, SelectSingleNode yields null and the property access throws
            // NullReferenceException.
            OfferSettingsNav = SolutionConfigNav.SelectSingleNode("/SolutionConfiguration/SETTINGS");
        }

        public bool IsOfferManageGroupDefine
        {
            get
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetBooleanValue(OfferSettingsNav.SelectSingleNode("OFFERMANAGERGROUPREQUIRED").InnerXml);
            }
        }

        public bool AutoGenerateOfferCode
        {
            get
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetBooleanValue(OfferSettingsNav.SelectSingleNode("AUTOGENERATEOFFERCODE").InnerXml);
            }
        }

        public bool ShowTreatmentListOnOfferScreen
        {
            get
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetBooleanValue(OfferSettingsNav.SelectSingleNode("SHOWTREATMENTLISTONOFFERSCREEN").InnerXml);
            }
        }

        public bool ShowMarketingActivityListOnOfferScreen
        {
            get
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetBooleanValue(OfferSettingsNav.SelectSingleNode("SHOWMARKETINGACTIVITYLISTONOFFERSCREEN").InnerXml);
            }
        }

        public List<string> OfferManagerGroupList
        {
            get
            {
                XPathNodeIterator Nodelist = null;
                List<string> myList = new List<string>();
                // When the flag is false, an empty list is returned rather than null.
                if (IsOfferManageGroupDefine)
                {
                    // This absolute path is evaluated from the document root, not from SETTINGS,
                    // because OFFERMANAGER is a sibling section.
                    Nodelist = SolutionConfigNav.Select("/SolutionConfiguration/OFFERMANAGER/OFFERMANAGERGROUPLIST/FilterCollection/RestrictedGroupList/GROUPID");
                    if (Nodelist != null)
                        while (Nodelist.MoveNext())
                        {
                            // Each GROUPID adds one entry in document order; duplicates are kept,
                            // and a fresh list is built on every read.
                            myList.Add(Nodelist.Current.InnerXml);
                        }
                }
                return myList;
            }
        }

        public bool IsChangeManagementDefine_Offer
        {
            get
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetBooleanValue(OfferSettingsNav.SelectSingleNode("OFFER_CHANGEMGMT_REQUIRED").InnerXml);
            }
        }

        public bool IsAutoLockEnabled
        {
            get
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetBooleanValue(OfferSettingsNav.SelectSingleNode("OFFER_AUTOLOCK_REQUIRED").InnerXml);
            }
        }

        public bool IsEditLockedOfferEnabled
        {
            get
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetBooleanValue(OfferSettingsNav.SelectSingleNode("OFFER_EDIT_REQUIRED").InnerXml);
            }
        }
    }
}
