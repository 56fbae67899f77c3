using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Runtime.Caching;
using System.Text;
using System.Xml;
using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon;

namespace Welbeza.Services.WindowsService.DashboardGenerator.DashboardCacheManager
{
    /// <summary>
    /// The dashboard generator's shared state for all channels it runs: the generated channel
    /// bodies (cached per tenant, user, page, channel and additional info), the settings of the
    /// generator (.exe.config) and the user's formatting, taken from the culture of the user's
    /// language. Methods return null on success, else error XML.
    /// </summary>
    public class CacheManager
    {
        private readonly MemoryCache ChannelCache = new MemoryCache("DashboardChannels");

        /// <summary>Theme folder under App_Themes (appSettings AppThemeName).</summary>
        public string AppThemeNameConstant;
        /// <summary>Culture folder of the theme's localized images.</summary>
        public string CultureNameConstant;
        /// <summary>Most rows a channel search returns (appSettings MaxResultAllowed).</summary>
        public int MaxResultAllowed;
        /// <summary>The installation folder, ending with a separator.</summary>
        public string InstallationPath;
        /// <summary>SINGLE or MULTI machine installation (appSettings InstallationMode).</summary>
        public string InstallationMode;
        /// <summary>Virtual folder under which the outbox is served (appSettings DestinationImagePath).</summary>
        public string DestinationImagePath;

        public CacheManager()
        {
            AppThemeNameConstant = ConfigurationManager.AppSettings["AppThemeName"] ?? "Default";
            CultureNameConstant = ConfigurationManager.AppSettings["CultureName"] ?? "en-US";
            if (!int.TryParse(ConfigurationManager.AppSettings["MaxResultAllowed"], out MaxResultAllowed))
                MaxResultAllowed = 100;
            InstallationPath = ALCommon.GetInstallationDir();
            InstallationMode = ConfigurationManager.AppSettings["InstallationMode"] ?? "SINGLE";
            DestinationImagePath = ConfigurationManager.AppSettings["DestinationImagePath"] ?? "/OutBox";
        }

        /// <summary>
        /// The cache key of a channel's body for this user and page; the additional info is part
        /// of it, so a channel shown with other parameters is cached apart.
        /// </summary>
        public void GetChannelDataUniqueID(string PageID, string ChannelID, ref StandardParameters Standardparameters, XmlNode AdditionalInfoNode, ref string ChannelDataUniqueID)
        {
            ChannelDataUniqueID = string.Join("|", Standardparameters.TenantName, Standardparameters.UserID, Standardparameters.Language, PageID, ChannelID,
                AdditionalInfoNode == null ? string.Empty : AdditionalInfoNode.OuterXml);
        }

        public string GetChannelContents(string ChannelDataUniqueID, ref StringBuilder ChannelBodyHTML, ref StandardParameters Standardparameters)
        {
            string CachedBody = ChannelCache.Get(ChannelDataUniqueID) as string;
            ChannelBodyHTML = CachedBody == null ? null : new StringBuilder(CachedBody);
            return null;
        }

        /// <summary>
        /// Keeps the body for the expiration interval (no interval: until invalidated).
        /// </summary>
        public string SetChannelContents(string ChannelDataUniqueID, ref StringBuilder ChannelBodyHTML, TimeSpan ExpirationInterval, string DependencyXML, ref StandardParameters Standardparameters)
        {
            CacheItemPolicy Policy = new CacheItemPolicy();
            if (ExpirationInterval > TimeSpan.Zero)
                Policy.AbsoluteExpiration = DateTimeOffset.Now.Add(ExpirationInterval);
            ChannelCache.Set(ChannelDataUniqueID, ChannelBodyHTML.ToString(), Policy);
            return null;
        }

        public string InvalidateChannelContent(string ChannelDataUniqueID, ref StandardParameters Standardparameters)
        {
            ChannelCache.Remove(ChannelDataUniqueID);
            return null;
        }

        /// <summary>
        /// The URL of a page of the tenant's site, its query string encrypted into Param with the
        /// session added, as the solution pages read it.
        /// </summary>
        public string PrepareRedirectURL(string PagePath, string QueryString, ref string RedirectURL, ref StandardParameters Standardparameters)
        {
            string Param = string.Format("SessionID={0}&UserID={1}&Language={2}&{3}", Standardparameters.SessionID, Standardparameters.UserID, Standardparameters.Language, QueryString);
            RedirectURL = "/" + Standardparameters.TenantName + PagePath + "?Param=" + Uri.EscapeDataString(ALCommon.Encrypt(Param));
            return null;
        }

        /// <summary>
        /// The web path of a file of the tenant: its path below the tenant folder, with forward
        /// slashes, under /TenantName/.
        /// </summary>
        public string PrepareImagePath(string FilePath, ref string ImagePath, ref StandardParameters Standardparameters)
        {
            string TenantPath = ALCommon.GetTenantPath(Standardparameters.TenantName);
            string RelativePath = FilePath ?? string.Empty;
            if (RelativePath.StartsWith(TenantPath, StringComparison.OrdinalIgnoreCase))
                RelativePath = RelativePath.Substring(TenantPath.Length);
            ImagePath = "/" + Standardparameters.TenantName + "/" + RelativePath.Replace('\\', '/').TrimStart('/');
            return null;
        }

        /// <summary>
        /// The user's outbox folder, {Installed Path}{Tenant}\OutBox\{UserID}, created when missing.
        /// </summary>
        public string GetOutBoxPath(ref StandardParameters Standardparameters, ref string OutBoxPath)
        {
            try
            {
                OutBoxPath = Path.Combine(ALCommon.GetTenantPath(Standardparameters.TenantName), "OutBox", Standardparameters.UserID);
                Directory.CreateDirectory(OutBoxPath);
                return null;
            }
            catch (Exception ex)
            {
                OutBoxPath = null;
                return ALSolutionCommon.PrepareErrorXML(ex.Message);
            }
        }

        public void ConvertDelimiterSeparatorToSeparator(string Value, string Separator, ref string Result, ref string[] Values, bool RemoveEmpty, ref StandardParameters Standardparameters)
        {
            new ALCommon().ConvertDelimiterSeparatorToSeparator(Value, Separator, ref Result, ref Values, RemoveEmpty, Standardparameters.TenantName);
        }

        private CultureInfo GetUserCulture(ref StandardParameters Standardparameters)
        {
            return new CultureInfo(Localization.GetCultureName(Standardparameters.Language, Standardparameters.TenantName));
        }

        public string GetDateFormatting(ref StandardParameters Standardparameters, ref string DateFormatting, ref string DateTimeFormatting)
        {
            DateTimeFormatInfo DateFormat = GetUserCulture(ref Standardparameters).DateTimeFormat;
            DateFormatting = DateFormat.ShortDatePattern;
            DateTimeFormatting = DateFormat.ShortDatePattern + " " + DateFormat.ShortTimePattern;
            return null;
        }

        public string GetCurrencyFormatting(ref StandardParameters Standardparameters, ref bool ShowCurrency, ref string DecimalDigits, ref string DecimalSeparator, ref string GroupSeparator)
        {
            NumberFormatInfo NumberFormat = GetUserCulture(ref Standardparameters).NumberFormat;
            ShowCurrency = ConfigurationManager.AppSettings["ShowCurrency"] == "true";
            DecimalDigits = NumberFormat.CurrencyDecimalDigits.ToString();
            DecimalSeparator = NumberFormat.CurrencyDecimalSeparator;
            GroupSeparator = NumberFormat.CurrencyGroupSeparator;
            return null;
        }

        public string GetFloatFormatting(ref StandardParameters Standardparameters, ref string DecimalDigits, ref string DecimalSeparator, ref string GroupSeparator)
        {
            NumberFormatInfo NumberFormat = GetUserCulture(ref Standardparameters).NumberFormat;
            DecimalDigits = NumberFormat.NumberDecimalDigits.ToString();
            DecimalSeparator = NumberFormat.NumberDecimalSeparator;
            GroupSeparator = NumberFormat.NumberGroupSeparator;
            return null;
        }

        /// <summary>
        /// Whole numbers: no decimal digits.
        /// </summary>
        public string GetNumericFormatting(ref StandardParameters Standardparameters, ref string DecimalDigits, ref string DecimalSeparator, ref string GroupSeparator)
        {
            GetFloatFormatting(ref Standardparameters, ref DecimalDigits, ref DecimalSeparator, ref GroupSeparator);
            DecimalDigits = "0";
            return null;
        }

        /// <summary>
        /// The first month of the tenant's fiscal year (CONFIGURATION/FISCALYEAR/FISCALMONTH), 1
        /// when not set.
        /// </summary>
        public string GetFiscalYearSetting(ref StandardParameters Standardparameters, ref string FiscalMonth)
        {
            XmlNode ConfigNode = null;
            ALCommon.GetTenantSettingNode(Standardparameters.TenantName, "CONFIGURATION/FISCALYEAR/FISCALMONTH", ref ConfigNode);
            FiscalMonth = ConfigNode == null ? "1" : ConfigNode.InnerText;
            return null;
        }
    }
}
