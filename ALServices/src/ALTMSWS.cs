using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;
using Welbeza.Services.Engines.TMSEngine;

namespace ALServices
{
    /// <summary>
    /// ALTMSWS.asmx: type information, handed on to the type engine (TMEngine), and named
    /// hierarchy values, handed on to the engines' NamedHierarchy, as the ALServiceHeader's user,
    /// language and tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALTMSWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        private TMEngine Engine()
        {
            return new TMEngine(ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName);
        }

        private NamedHierarchy NamedHierarchies()
        {
            return new NamedHierarchy(ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetTypeInfobyName(string ObjectType, string TypeName, ref string TypeInfoXML)
        {
            return Engine().GetTypeInfobyName(ObjectType, TypeName, ref TypeInfoXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetAssociatedSchemaByName(string ObjectType, string TypeName, string AssociatedObjectType, string HierarchyLevel, ref string SchemaXML)
        {
            return Engine().GetAssociatedSchemaByName(ObjectType, TypeName, AssociatedObjectType, HierarchyLevel, ref SchemaXML);
        }

        /// <summary>The values of the named hierarchy of that name: all levels, or the first only.</summary>
        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetNamedHierarchyValues(string NamedHierarchyName, bool IncludeInactive, bool FlatList, out string NamedHierarchyValuesXML)
        {
            NamedHierarchyValuesXML = null;
            return NamedHierarchies().GetNamedHierarchyValuesByName(NamedHierarchyName, IncludeInactive, FlatList, ref NamedHierarchyValuesXML);
        }

        [WebMethod(MessageName = "GetNamedHierarchyValuesByID")]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetNamedHierarchyValues(string NamedHierarchyID, bool IncludeInactive, ref string NamedHierarchyValuesXML)
        {
            return NamedHierarchies().GetNamedHierarchyValues(NamedHierarchyID, IncludeInactive, ref NamedHierarchyValuesXML);
        }
    }
}
