using System;

namespace Welbeza.ObjectManager
{
    /// <summary>
    /// Names shared by the type managers: object kinds (ENTITY, FACET), hierarchy levels of
    /// RelationshipType.ReadHierarchy (ENTITY, FACET, ALL, NONE) and element names of the type XML.
    /// </summary>
    internal static class IMConstants
    {
        public const string ENTITY = "ENTITY";
        public const string FACET = "FACET";
        public const string ALL = "ALL";
        public const string NONE = "NONE";
        public const string RELATIONSHIP_TYPE = "RELATIONSHIPTYPE";
        public const string TYPE = "TYPE";
        public const string TYPEID = "TYPEID";
        public const string CONTAINERTYPENAME = "CONTAINERTYPENAME";
        public const string CONTAINSTYPENAME = "CONTAINSTYPENAME";
    }
}
