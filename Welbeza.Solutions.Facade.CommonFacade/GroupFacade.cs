using System;

namespace Welbeza.Solutions.Facade.UGMFacade
{
    /// <summary>
    /// Group queries of the user and group management web service (key ALUGMWS).
    /// </summary>
    public class GroupFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public GroupFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        private Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALUGMWS.ALUGMWS CreateService()
        {
            Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALUGMWS.ALUGMWS objService = new Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALUGMWS.ALUGMWS();
            Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALUGMWS.ALServiceHeader objHeader = new Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALUGMWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALUGMWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        public string GetHierarchyForUser(string UserID, out string HierarchyXML)
        {
            return CreateService().GetHierarchyForUser(UserID, out HierarchyXML);
        }

        /// <summary>
        /// The ancestors of the groups of a GROUPIDLIST XML; the service's reply comes back in AncestorsXML.
        /// </summary>
        public string GetGroupAncestors(string GroupIDListXML, ref string AncestorsXML)
        {
            return CreateService().GetGroupAncestors(GroupIDListXML, ref AncestorsXML);
        }

        public string IsGroupExists(string GroupName, ref bool GroupExists)
        {
            return CreateService().IsGroupExists(GroupName, ref GroupExists);
        }

        /// <summary>
        /// Creates the group of a GROUP XML; the created group (with its ID) comes back in GroupXML.
        /// </summary>
        public string CreateGroup(ref string GroupXML)
        {
            return CreateService().CreateGroup(ref GroupXML);
        }

        /// <summary>
        /// The IDs of the top-level groups, comma separated, as a value list for an IN filter.
        /// </summary>
        public string GetFirstLevelgroups(ref string GroupIDList)
        {
            return CreateService().GetFirstLevelgroups(ref GroupIDList);
        }
    }
}
