using System;
using System.Collections.Generic;

namespace Welbeza.Solutions.Facade.CommonFacade
{
    /// <summary>
    /// Configured forms (form name and configuration file) through the form web service (key
    /// ALFormWS): the search a form runs, its input XML and its field collections.
    /// </summary>
    public class FormFacade : BaseFacade
    {
        public FormFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        /// <summary>The form to work on.</summary>
        public string FormName { get; set; }

        /// <summary>The form configuration file (path) of the form.</summary>
        public string ConfigurationXML { get; set; }

        /// <summary>Whether only the fields the form configures are returned.</summary>
        public bool ShowConfiguredFields { get; set; }

        private Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFormWS.ALFormWS CreateService()
        {
            Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFormWS.ALFormWS objService = new Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFormWS.ALFormWS();
            Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFormWS.ALServiceHeader objHeader = new Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFormWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALFormWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        /// <summary>
        /// The hierarchical search the form runs in the given mode (READONLY, EDIT...); the caller's
        /// search XML goes in and the form's comes back in HierarchicalSearchXML.
        /// </summary>
        public string GetHierarchicalSearchXML(string Mode, ref string HierarchicalSearchXML)
        {
            return CreateService().GetHierarchicalSearchXML(FormName, ConfigurationXML, Mode, ref HierarchicalSearchXML);
        }

        /// <summary>
        /// The form's input XML for the hierarchical search result, and the related objects the
        /// form shows.
        /// </summary>
        public string GetFormInputXML(string Mode, string HierarchicalXML, ref string FormInputXML, ref List<ObjectInfo> RelatedObjects)
        {
            ObjectInfo[] arrRelated;
            string strResult = CreateService().GetFormInputXML(FormName, ConfigurationXML, Mode, HierarchicalXML, out FormInputXML, out arrRelated);
            RelatedObjects = arrRelated == null ? new List<ObjectInfo>() : new List<ObjectInfo>(arrRelated);
            return strResult;
        }

        public string GetSearchAndFieldCollectionXML(out string SearchAndFieldCollectionXML, out string ConfigSearchAndFieldCollectionXML)
        {
            return CreateService().GetSearchAndFieldCollectionXML(FormName, ConfigurationXML, ShowConfiguredFields, out SearchAndFieldCollectionXML, out ConfigSearchAndFieldCollectionXML);
        }

        public string CreateDataXML(string ConfigSearchAndFieldCollectionXML, out string DataXML)
        {
            return CreateService().CreateDataXML(FormName, ConfigSearchAndFieldCollectionXML, out DataXML);
        }
    }
}
