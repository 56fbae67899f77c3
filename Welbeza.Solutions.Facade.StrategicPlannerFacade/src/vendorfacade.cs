/*
 * Connects callers to a strategic-planner web service for vendors and rate card item types, and
 * builds Gantt chart XML. Each constructor fills a service header with the session values and
 * attaches it to one proxy, which every vendor and rate-card method then calls. Those methods
 * return the service's error string unchanged. GetGantChartXML does the chart work in order: it
 * reads a named chart entry from a configuration file and fills placeholders into its search
 * config, then fetches data through the common search facade and localizes the legend names. It
 * then runs the data through an XSLT, whose path GetXSLTFilePath checks, and splices the resulting
 * points into the chart config.
 */
#region Imports
 
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ALCommonFacade=Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALStrategicPlannerWS;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
#endregion

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public class VendorFacade :ALCommonFacade.BaseFacade 
    {
        /// <summary>
        /// Proxy shared by every service call in this class, set up once per instance by the
        /// constructor.
        /// </summary>
        private ALStrategicPlannerWS PlannerServiceObj;
        private ALServiceHeader RequestHeader;
        private string PlannerWSURL;

        #region Constructor
        public VendorFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage):base( SessionID,UserID,TenantName,CurrentLanguage)
        {
            RequestHeader = new ALServiceHeader ();
            // Convert.ToUInt64 throws FormatException for text that is not an unsigned number, so
            // construction fails on a malformed session or user ID.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            // When no URL is configured, the proxy keeps its default Url.
            if (PlannerWSURL != null)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            // Attaching the header here makes every later call on the proxy carry the same
            // session, user, tenant and language.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }

        /// <summary>
        /// Same setup as the other constructor, but also passes SolutionName to the base;
        /// GetGantChartXML uses SolutionName to find its configuration and XSLT files.
        /// </summary>
        public VendorFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage,string SolutionName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName)
        {
            RequestHeader = new ALServiceHeader();
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            if (PlannerWSURL != null)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }
        #endregion

        /// <summary>
        /// Forwards the filter, attribute and association XML to the service; the list comes back
        /// through ReturnVendorList and the service's error string is returned as is.
        /// </summary>
        public string GetVendorList(string InputFilterXML, string VendorAttributesXML, string AssociationXML, out string ReturnVendorList)
        {
            string Error= null;
            try
            {
                Error = PlannerServiceObj.GetVendorList(InputFilterXML, VendorAttributesXML, AssociationXML, out  ReturnVendorList);
                return Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// VendorXML is passed by ref so the service can hand back its own version of the vendor
        /// XML to the caller.
        /// </summary>
        public string CreateVendor(ref string VendorXML)
        {
            string Error= null;
            try
            {
                Error = PlannerServiceObj.CreateVendor(ref  VendorXML);
                return Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string UpdateVendor(ref string VendorXML)
        {
            string Error = null;
            try
            {
                Error = PlannerServiceObj.UpdateVendor(ref VendorXML);
                return Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes by numeric ID and returns the service's error string.
        /// </summary>
        public string DeleteVendor(ulong VendorID)
        {
            string Error = null;
            try
            {
                Error = PlannerServiceObj.DeleteVendor(VendorID);
                return Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches one vendor, shaped by the attribute and association XML, into RetVendorXML.
        /// </summary>
        public string GetVendor(ulong VendorID, string VendorAttributesXML, string AssociationXML , out string RetVendorXML)
        {
            string Error = null;
            try
            {
                Error = PlannerServiceObj.GetVendor(VendorID, VendorAttributesXML, AssociationXML, out RetVendorXML);
                return Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Like CreateVendor, the item type XML is ref so the service's returned version reaches
        /// the caller.
        /// </summary>
        public string CreateRateCardItemType(ref string RateCardItemTypeXML)
        {
            string Error = null;
            try
            {
                Error = PlannerServiceObj.CreateRateCardItemType(ref  RateCardItemTypeXML);
                return Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string UpdateRateCardItemType(ref string RateCardItemTypeXML)
        {
            string Error = null;
            try
            {
                Error = PlannerServiceObj.UpdateRateCardItemType(ref RateCardItemTypeXML);
                return Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string DeleteRateCardItemType(ulong RateCardItemTypeID)
        {
            string Error = null;
            try
            {
                Error = PlannerServiceObj.DeleteRateCardItemType(RateCardItemTypeID);
                return Error;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// Returns null on success or the search facade's error string; on success strGanttChartXML
        /// holds the chart config with its data placeholder replaced by the transformed points.
        /// </summary>
        public string GetGantChartXML(string strConfigName, string strXSLTName, Dictionary<string, string> dict_PlaceHolderList, ref string strGanttChartXML)
        {

            try
            {
                string strError = null;
                string strPath = null;
                XmlDocument ConfigurationDocument = null;
                XPathNavigator NavigatorConfiguration = null;
                XPathNavigator xNav = null;
                XPathNavigator xChild = null;
                StringBuilder strSearchConfigXML = new StringBuilder(1000);
                ALCommonFacade.SearchConfiguration SearchConfigurationFacadeObj = null;
                string strSearchedResult = null;
                string strAllocationsColor =null;
                string strUnnavailColor = null;
                string strLegend1 = null;
                string strLegend2 = null;

                 strPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "GanttChartConfiguration");
                 ConfigurationDocument = new XmlDocument();
                ConfigurationDocument.XmlResolver = null;
                ConfigurationDocument.Load(strPath);
                NavigatorConfiguration = ConfigurationDocument.CreateNavigator();
                // If no GanttChart has this Name, xNav is null and the next line throws
                // NullReferenceException.
                xNav = NavigatorConfiguration.SelectSingleNode("Configuration/GanttChart[@Name='" + strConfigName + "']/SearchConfig");
                // InnerXml takes only the children of SearchConfig, not the SearchConfig element
                // itself.
                strSearchConfigXML.Append(xNav.InnerXml);





                //Replace all placeholders with actual values
                foreach (KeyValuePair<string, string> placeholder in dict_PlaceHolderList)
                {
                    // StringBuilder.Replace changes every occurrence, so a key such as
                    // "{VendorID}" mapped to "42" is filled in wherever it appears in the search
                    // config.
                    strSearchConfigXML = strSearchConfigXML.Replace(placeholder.Key, placeholder.Value);
                }


                // Get gantt chart data
               SearchConfigurationFacadeObj = new ALCommonFacade. SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // An error here returns at once, leaving strGanttChartXML as the caller passed it.
                strError = SearchConfigurationFacadeObj.GetHierarchialData(strSearchConfigXML.ToString(), ref strSearchedResult);

                if (strError != null)
                    return strError;

                // The navigator comes from an XmlDocument, so it is editable: the SetValue calls
                // below change the loaded document in memory, and xNav.InnerXml at the end
                // reflects those edits.
                xNav = NavigatorConfiguration.SelectSingleNode("Configuration/GanttChart[@Name='" + strConfigName + "']/ChartConfig");
                xChild = xNav.SelectSingleNode("Chart/SeriesCollection/Legends/Legend[@Name='Allocations']");
                if (xChild != null)
                {
                     // The legend element's text is read as the allocation color before the Name
                     // attribute is overwritten.
                     strAllocationsColor = xChild.Value;
                    // Moves onto the Name attribute (no namespace) so SetValue replaces the
                    // attribute, not the color text.
                    xChild.MoveToAttribute("Name", string.Empty);
                    // Falls back to "Allocations" when the resource has no localized string.
                    strLegend1 = Localization.GetString("ALResource", TenantName, "SP_VendorManagement_Resources_Allocations_Legend", "Allocations");
                    xChild.SetValue(strLegend1);
                    xChild.MoveToParent();
                }

                // Same steps as above for the Unavailable legend; a missing legend leaves its
                // color null for the XSLT.
                xChild = xNav.SelectSingleNode("Chart/SeriesCollection/Legends/Legend[@Name='Unavailable']");
                if (xChild != null)
                {
                    strUnnavailColor = xChild.Value;
                    xChild.MoveToAttribute("Name", string.Empty);
                    strLegend2 = Localization.GetString("ALResource", TenantName, "SP_VendorManagement_Resources_Unavailable_Legend", "Unavailable");
                    xChild.SetValue(strLegend2);
                    xChild.MoveToParent();
                }



                // The two colors reach the stylesheet as the ALLOCATIONCOLOR and UNAVAILABLECOLOR
                // parameters.
                TransFormData_ForGanttChart(strSearchedResult, strXSLTName, strAllocationsColor, strUnnavailColor, ref strGanttChartXML);
                // Needs a "DataPlaceHolder" key in the dictionary, else KeyNotFoundException. The
                // text between <Points> and </Points> in the transformed output replaces that
                // placeholder in the edited ChartConfig inner XML, and the result overwrites
                // strGanttChartXML.
                strGanttChartXML = xNav.InnerXml.Replace(dict_PlaceHolderList["DataPlaceHolder"], ALCommon.GetInnerValue(ref strGanttChartXML, "<Points>", "</Points>"));


            }
            catch
            {
                throw;
                
            }
            // Null signals success, matching the error-string convention of the search facade
            // call.
            return null;
        }

       

        /// <summary>
        /// Runs the named stylesheet over SearchResult and returns the output as indented XML
        /// without a declaration in strTransformedXML.
        /// </summary>
        private void TransFormData_ForGanttChart(string SearchResult, string strXSLTName,string strAllocationsColor,string strUnavailColor, ref string strTransformedXML)
        {
           
            XslCompiledTransform xslt = null;
            StringBuilder sb = null;
            XPathDocument xpathDoc = null;
            XPathNavigator xNav = null;
            XmlWriter xWtr = null;
            XmlWriterSettings xws = null;
            XsltArgumentList xslArgs = null;
            xslArgs = new XsltArgumentList();

            xslArgs.AddParam("ALLOCATIONCOLOR", "", strAllocationsColor);
            xslArgs.AddParam("UNAVAILABLECOLOR", "", strUnavailColor);

            xws = new XmlWriterSettings();
            xws.OmitXmlDeclaration = true;
            xws.Indent = true;


            sb = new StringBuilder();

            xslt = new XslCompiledTransform();
            // The stylesheet name passes through GetXSLTFilePath, which throws ArgumentException
            // for an empty name or one that resolves outside the tenant's XSLT folder.
            xslt.Load(GetXSLTFilePath(ALSolutionCommon.GetXSLTPath(TenantName, SolutionName), strXSLTName));
            // SearchResult must be well-formed XML or XPathDocument throws.
            xpathDoc = new XPathDocument(new StringReader(SearchResult));
            xNav = xpathDoc.CreateNavigator();
            xWtr = XmlWriter.Create(sb, xws);
            xslt.Transform(xNav, xslArgs, xWtr);

            strTransformedXML = sb.ToString();

        }

        /// <summary>
        /// Builds folder\name.xslt and checks it. For example, folder "C:\X" with name "..\Y"
        /// resolves to "C:\Y.xslt", which does not start with "C:\X\", so it throws.
        /// </summary>
        private static string GetXSLTFilePath(string strXSLTFolder, string strXSLTName)
        {
            string strFilePath = strXSLTFolder + "\\" + strXSLTName + ".xslt";
            string strFullFolder = Path.GetFullPath(strXSLTFolder + "\\");
            string strFullFile = Path.GetFullPath(strFilePath);
            // The trailing separator stops a sibling such as "C:\X2\..." from passing as if it
            // were inside "C:\X".
            if (!strFullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                strFullFolder += Path.DirectorySeparatorChar;
            // A null name concatenates as empty, giving "folder\.xslt", and is rejected here by
            // the IsNullOrEmpty test.
            if (string.IsNullOrEmpty(strXSLTName) || !strFullFile.StartsWith(strFullFolder, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid XSLT name.", "strXSLTName");
            // Returns the unresolved path as built, not the full path used for the check.
            return strFilePath;
        }
    }
}
