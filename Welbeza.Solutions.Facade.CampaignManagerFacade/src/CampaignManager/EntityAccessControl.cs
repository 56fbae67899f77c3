using System;
using System.Xml.XPath;
using System.Collections.Generic;
using System.IO;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// This Class Contains Properties and Methods to Check Access Control of Entity 
    /// based on Role of the user
    /// </summary>
    internal static class EntityAccessControl
    {
        
        /// <summary>
        /// This Method Checks of Corresponding ASCII '1' is Found in Given SourceAccessString
        /// </summary>
        internal static bool IsAccessFound(AccessCode AccessCode, int AccessConstant)
        {
            //Check '1' ASCII Found in Given Position of AccessString
            if (AccessCode.AccessString[AccessConstant - 1] == '1')
            {
                // AccessConstant is 1-based, so constant 3 reads AccessString[2]. A value of 0, or
                // one past the string length, throws IndexOutOfRangeException.
                return true;
            }
            return false;
        }

       /// <summary>
        /// This Method Returns Solution Specific Object Access Control Configuration Doc
        /// </summary>
        internal  static XPathDocument GetSolutionAccessConfigDoc(string TenantName, string SolutionName)
        {
            XPathDocument AccessConfigDoc = null;
            string ConfigurationFile = null;

            // If the configuration file is missing, null is returned and callers then find no
            // relationships and no role access string.
            ConfigurationFile = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "SolutionAccessConfiguration");

            if (File.Exists(ConfigurationFile))
            {
                // The file is loaded again on every call. Nothing is cached.
                AccessConfigDoc = new XPathDocument(ConfigurationFile);

                return AccessConfigDoc;
            }
            return null;
        }

        /// <summary>
        /// This Method Returns Relation Ships Which are Configure in AccessControl Configuation File
        /// </summary>
        internal static List<EntityRelationShip> GetEntityRoles(string TenantName, string SolutionName, string TargetObjectName)
        {
            XPathDocument AccessConfigDoc = null;
            XPathNavigator ConfigNavigator =  null;
            XPathNodeIterator RelationShipResIter = null;
            List<EntityRelationShip> EntityRelationShips = new List<EntityRelationShip>();

            AccessConfigDoc = GetSolutionAccessConfigDoc(TenantName, SolutionName);
            if (AccessConfigDoc != null)
            {
                ConfigNavigator = AccessConfigDoc.CreateNavigator();

                // Only SolutionName is upper-cased, and TargetObjectName must match the element
                // case exactly. Only child elements carrying an ISRELATION attribute are taken, in
                // document order.
                RelationShipResIter = ConfigNavigator.Select("ACCESSCONTROLS/" + SolutionName.ToUpper() + "/" + TargetObjectName + "/*[@ISRELATION]");
                while (RelationShipResIter.MoveNext())
                {
                    // The element text becomes the relationship's access string. A missing ISGROUP
                    // attribute yields an empty string, which is treated as a user relation.
                    EntityRelationShips.Add(new EntityRelationShip(RelationShipResIter.Current.Name, RelationShipResIter.Current.Value, RelationShipResIter.Current.GetAttribute("ISGROUP","")));
                }
            }
            return EntityRelationShips;
        }

        /// <summary>
        /// This Method Returns RoleAccess String 
        /// </summary>
        internal static AccessCode ReadUserRoleAccessString(string TenantName, string SolutionName, string TargetObjectName, string RoleName)
        {
            XPathDocument ConfDoc = null;
            XPathNavigator ConfNavigator = null;
            XPathNavigator XPathNavigatorObj = null;
            string AccessString = null;
            ConfDoc = GetSolutionAccessConfigDoc(TenantName, SolutionName);
            if (ConfDoc != null)
            {
                ConfNavigator = ConfDoc.CreateNavigator();
                // TargetObjectName and RoleName are placed into the XPath without quoting, so they
                // must be valid element names. Matching is case-sensitive.
                XPathNavigatorObj = ConfNavigator.SelectSingleNode("ACCESSCONTROLS/" + SolutionName.ToUpper() + "/" + TargetObjectName + "/" + RoleName);
                if (XPathNavigatorObj != null)
                {
                    AccessString = XPathNavigatorObj.Value;
                    return new AccessCode(AccessString);
                }
            }
            // Null means either that there is no configuration file or that no node exists for
            // this role.
            return null;
        }
        
        /// <summary>
        /// This Method Returns User Role from PreConfigured Relations
        /// </summary>
        internal static string GetEntityUserRole(List<EntityRelationShip> EntityRelationShips, XPathNavigator SearchNavigator)
        {
            XPathNavigator RelationShipNavigator;
            XPathNavigator IDNavigator;
            string RoleName = null;
            // The first relationship, in configuration order, whose ID node is present wins. Its
            // name is returned as the role. If none matches, the result is null.
            foreach (EntityRelationShip EntityRelationShip in EntityRelationShips)
            {
                // "//" searches the entire document behind SearchNavigator, not only the nodes
                // below its current position.
                RelationShipNavigator = SearchNavigator.SelectSingleNode("//" + EntityRelationShip.RelationShipName);
                if (RelationShipNavigator != null)
                {
                    if (EntityRelationShip.IsGroupRelation)
                        IDNavigator = RelationShipNavigator.SelectSingleNode("GROUP/GROUPID");
                    else
                        IDNavigator = RelationShipNavigator.SelectSingleNode("USER/USERID");

                    if (IDNavigator != null)
                    {
                        RoleName = EntityRelationShip.RelationShipName;
                        break;   
                    }
                }
            }
            return RoleName;
        }

    }

    /// <summary>
    /// AccessCode Class is Used to Store Access String and Provides Interface to Access
    /// </summary>
    [Serializable]
    public class AccessCode
    {
        /// <summary>
        /// Each position holds '1' when the access it stands for is granted. IsAccessFound reads
        /// the string by 1-based position.
        /// </summary>
        internal string AccessString;
        internal AccessCode(string AccessString)
        {
            this.AccessString   =   AccessString;
        }
    }

    /// <summary>
    /// This Class Stores Relation Ships Info. Which are Configured in Access Control XML
    /// </summary>
    internal class EntityRelationShip
    {
        public string RelationShipName;
        public AccessCode  AccessCode;
        public bool IsGroupRelation;

        public EntityRelationShip(string RelationShipName, string AccessString, string IsGroupRelation)
        {
            this.RelationShipName = RelationShipName;
            this.AccessCode = new AccessCode(AccessString);
            // The comparison upper-cases the value first, so "yes" and "Yes" also mark a group
            // relation. Any other value, including an empty one, means a user relation.
            if (IsGroupRelation.ToUpper() == "YES")
                this.IsGroupRelation = true;
            else
                this.IsGroupRelation = false;
        }
    }
}
