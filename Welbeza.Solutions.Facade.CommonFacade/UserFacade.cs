using System;

namespace Welbeza.Solutions.Facade.UGMFacade
{
    /// <summary>
    /// User queries of the user and group management web service (key ALUGMWS).
    /// </summary>
    public class UserFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public UserFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        public UserFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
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

        public string GetUser(ulong UserID, string RestrictionsXML, string AssociationsXML, out string UserXML)
        {
            return CreateService().GetUser(UserID, RestrictionsXML, AssociationsXML, out UserXML);
        }

        public string GetAllUsersFromGroupHierarchyByGroupID(string GroupIDList, bool IncludeInactiveUsers, ref string UserListXML)
        {
            return CreateService().GetAllUsersFromGroupHierarchyByGroupID(GroupIDList, IncludeInactiveUsers, ref UserListXML);
        }

        public string GetUserList(string GroupXML, ref string UserListXML)
        {
            return CreateService().GetUserList(GroupXML, ref UserListXML);
        }

        public string GetUserProfilePictureThumbnailPath(string UserID)
        {
            return CreateService().GetUserProfilePictureThumbnailPath(UserID);
        }
    }
}
