using System;

namespace Welbeza.Solutions.Facade.TMSFacade
{
    /// <summary>
    /// Type information (schemas, facets, associations) calls of the TMS web service (key ALTMSWS).
    /// </summary>
    public class TMFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public TMFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        private Welbeza.WebServices.ALTMSWS.ALTMSWS CreateService()
        {
            Welbeza.WebServices.ALTMSWS.ALTMSWS objService = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objHeader = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALTMSWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        /// <summary>
        /// The schemas of AssociatedObjectType associated (at HierarchyLevel, e.g. DESCENDENT) to the
        /// type TypeName of ObjectType; the schema XML comes back in SchemaXML.
        /// </summary>
        public string GetAssociatedSchemaByName(string ObjectType, string TypeName, string AssociatedObjectType, string HierarchyLevel, ref string SchemaXML)
        {
            return CreateService().GetAssociatedSchemaByName(ObjectType, TypeName, AssociatedObjectType, HierarchyLevel, ref SchemaXML);
        }

        public string GetAssociatedAdditionalFacets(string ObjectType, string TypeName, string HierarchyLevel, out string FacetsXML)
        {
            return CreateService().GetAssociatedAdditionalFacets(ObjectType, TypeName, HierarchyLevel, out FacetsXML);
        }

        public string GetTypeInfobyName(string ObjectType, string TypeName, ref string TypeInfoXML)
        {
            return CreateService().GetTypeInfobyName(ObjectType, TypeName, ref TypeInfoXML);
        }
    }
}
