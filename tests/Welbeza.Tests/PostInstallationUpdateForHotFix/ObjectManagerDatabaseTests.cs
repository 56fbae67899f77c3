using System;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.NamedHierarchy;
using Xunit;

namespace Welbeza.Tests.PostInstallationUpdateForHotFix
{
    /// <summary>
    /// The object manager's jobs through ObjectManagerClass against the PostgreSQL tenant that
    /// Welbeza.DataAccessLayer/PostgreSQLQueryProcessor/setup-tenant.sh lays out
    /// (WELBEZA_TEST_TENANT, default WelbezaTest, in WELBEZA_HOME, default /opt/welbeza/); run with
    /// MONO_IOMAP=all as .ci/run does. Each test makes types and IDs of its own.
    /// </summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class ObjectManagerDatabaseTests : InfrastructureEngine.DatabaseTenant
    {
        static string Operation(string objectName, string method, string parameters) =>
            "<OPERATION><OBJECTNAME>" + objectName + "</OBJECTNAME><METHOD>" + method + "</METHOD>" + parameters + "</OPERATION>";

        static string Param(string name, string value) => "<PARAM Name=\"" + name + "\">" + value + "</PARAM>";

        static string TypeXml(ulong id, string name, string objectType, string key, string field) =>
            "<TYPE><TYPEID>" + id + "</TYPEID><TYPENAME>" + name + "</TYPENAME><PRIMARYKEY>" + key + "</PRIMARYKEY><FIELDCOLLECTION>" +
            Field(id, objectType, key, "INTEGER", true) + Field(id, objectType, field, "STRING", false) + "</FIELDCOLLECTION></TYPE>";

        static string Execute(ulong user, params string[] operations)
        {
            string input = "<INPUTXML>" + string.Concat(operations) + "</INPUTXML>";
            return new ObjectManagerClass(user, "en-US", Tenant, false).Execute(ref input);
        }

        static string Search(ulong user, string target, string filter, bool authorize)
        {
            string output = null;
            string search = "<SEARCH><TARGETOBJECT>" + target + "</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>" + authorize.ToString().ToUpper() +
                "</AUTHORIZATIONREQUIRED><FILTERLIST><FILTER><FIELDNAME>NAME</FIELDNAME><OPERATOR>=</OPERATOR><FIELDVALUE>" + filter + "</FIELDVALUE></FILTER></FILTERLIST></SEARCH>";
            string error = new ObjectManagerClass(user, "en-US", Tenant, false).GetData(search, "<FIELDCOLLECTION><TARGETENTITYFIELDS><FIELD>NAME</FIELD></TARGETENTITYFIELDS></FIELDCOLLECTION>", ref output);
            Assert.True(error == null, error);
            return output ?? "";
        }

        /// <summary>An entity type CAMnnn with facet type LENSnnn related by CAMnnn_LENS.</summary>
        static (string Camera, string Lens, ulong CameraType, ulong LensType, ulong Relation) CreateTypes()
        {
            ulong cameraType = NewID(), lensType = NewID(), relation = NewID();
            string camera = "CAM" + cameraType, lens = "LENS" + lensType;
            Assert.Equal("", Execute(101,
                Operation("ENTITYTYPE", "CREATE", Param("INPUTXML", TypeXml(cameraType, camera, "ENTITY", "CAMERAID", "NAME"))),
                Operation("FACETTYPE", "CREATE", Param("INPUTXML", TypeXml(lensType, lens, "FACET", "LENSID", "FOCAL"))),
                Operation("RELATION", "ASSOCIATETYPE", Param("INPUTXML", "<RELATIONSHIPTYPE><RELATIONSHIPTYPEID>" + relation + "</RELATIONSHIPTYPEID><RELATIONSHIPNAME>" + camera +
                    "_LENS</RELATIONSHIPNAME><CONTAINERTYPE>ENTITY</CONTAINERTYPE><CONTAINERTYPEID>" + cameraType + "</CONTAINERTYPEID><CONTAINSTYPE>FACET</CONTAINSTYPE><CONTAINSTYPEID>" + lensType +
                    "</CONTAINSTYPEID></RELATIONSHIPTYPE>"))) ?? "");
            return (camera, lens, cameraType, lensType, relation);
        }

        [Fact]
        public void EntityWithFacetIsCreatedReadUpdatedAndDeleted()
        {
            var t = CreateTypes();
            ulong camera = NewID(), lens = NewID();
            Assert.Equal("", Execute(101,
                Operation("ENTITY", "CREATE", Param("INPUTXML", "<" + t.Camera + "><CAMERAID>" + camera + "</CAMERAID><NAME>Leica</NAME></" + t.Camera + ">")),
                Operation("FACET", "CREATE", Param("INPUTXML", "<" + t.Lens + "><LENSID>" + lens + "</LENSID><FOCAL>50mm</FOCAL></" + t.Lens + ">")),
                Operation("RELATION", "ASSOCIATEENTITYFACET", Param("INPUTXML", "<ENTITYFACETASSOCIATION><ASSOCIATIONID>" + NewID() + "</ASSOCIATIONID><ENTITYID>" + camera + "</ENTITYID><ENTITYTYPEID>" +
                    t.CameraType + "</ENTITYTYPEID><FACETID>" + lens + "</FACETID><FACETTYPEID>" + t.LensType + "</FACETTYPEID><RELATIONSHIPTYPEID>" + t.Relation + "</RELATIONSHIPTYPEID></ENTITYFACETASSOCIATION>"))) ?? "");

            Assert.Equal("<" + t.Camera + "COLLECTION><" + t.Camera + "><CAMERAID>" + camera + "</CAMERAID><NAME>Leica</NAME></" + t.Camera + "></" + t.Camera + "COLLECTION>", Search(101, t.Camera, "leica", false));

            string output = null;
            string hierarchy = "<SEARCH><TARGETOBJECT>" + t.Camera + "</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETENTITY>" +
                "<FILTERLIST><FILTER><EXPRESSION>CAMERAID</EXPRESSION><OPERATOR>=</OPERATOR><EXPRESSIONVALUE>" + camera + "</EXPRESSIONVALUE></FILTER></FILTERLIST>" +
                "<RELATIONSHIP NAME='" + t.Camera + "_LENS'><SELECTLIST><EXPRESSION><ALIAS>FOCAL</ALIAS><FIELDNAME>FOCAL</FIELDNAME></EXPRESSION></SELECTLIST></RELATIONSHIP></TARGETENTITY></SEARCH>";
            Assert.Null(new ObjectManagerClass(101, "en-US", Tenant, false).GetHierarchialData(hierarchy, ref output));
            Assert.Contains("<" + t.Camera + "_LENS><" + t.Lens + "><LENSID>" + lens + "</LENSID><FOCAL>50mm</FOCAL></" + t.Lens + "></" + t.Camera + "_LENS>", output);

            // The default rule lets everyone delete a new type's instances, which includes writing them.
            Assert.Equal("", Execute(101, Operation("ENTITY", "UPDATE", Param("INPUTXML", "<" + t.Camera + "><CAMERAID>" + camera + "</CAMERAID><NAME>Nikon</NAME></" + t.Camera + ">"))) ?? "");
            Assert.Contains("<NAME>Nikon</NAME>", Search(101, t.Camera, "nikon", false));

            Assert.Equal("", Execute(101, Operation("ENTITY", "DELETE", Param("ENTITYID", camera.ToString()) + Param("ENTITYTYPENAME", t.Camera))) ?? "");
            Assert.Equal("<" + t.Camera + "COLLECTION />", Search(101, t.Camera, "nikon", false));
        }

        [Fact]
        public void SearchWithAuthorizationDeniesUserWithoutRights()
        {
            var t = CreateTypes();
            Assert.Equal("", Execute(101, Operation("ENTITY", "CREATE", Param("INPUTXML", "<" + t.Camera + "><NAME>Secret</NAME></" + t.Camera + ">"))) ?? "");
            Assert.Contains("<NAME>Secret</NAME>", Search(555, t.Camera, "Secret", false));
            // The default rule gives everyone DELETE on a new type, and nobody READ.
            Assert.Equal("<" + t.Camera + "COLLECTION />", Search(555, t.Camera, "Secret", true));
        }

        [Fact]
        public void FailingOperationLeavesNothingBehind()
        {
            var t = CreateTypes();
            ulong camera = NewID();
            string response = Execute(101,
                Operation("ENTITY", "CREATE", Param("INPUTXML", "<" + t.Camera + "><CAMERAID>" + camera + "</CAMERAID><NAME>Half</NAME></" + t.Camera + ">")),
                Operation("ENTITY", "CREATE", Param("INPUTXML", "<NOSUCHTYPE><NAME>x</NAME></NOSUCHTYPE>")));
            Assert.Contains("<ERROR>", response);
            Assert.Equal("<" + t.Camera + "COLLECTION />", Search(101, t.Camera, "Half", false));
        }

        [Fact]
        public void RelationshipTypeDeletedByNameIsGone()
        {
            var t = CreateTypes();
            Assert.Equal("", Execute(101, Operation("RELATION", "DISASSOCIATETYPEBYRELATIONSHIPNAME", Param("RELATIONSHIPNAME", t.Camera + "_LENS"))) ?? "");

            DataManager manager = new DataManager(Tenant);
            try
            {
                string output = null;
                Assert.NotNull(new Welbeza.ObjectManager.ETFTManagement.RelationshipType(manager).ReadByRelationShipName(t.Camera + "_LENS", ref output));
            }
            finally
            {
                manager.Close();
            }
        }

        [Fact]
        public void NamedHierarchyValuesComeBackInOrder()
        {
            ulong root = NewID(), first = NewID(), second = NewID();
            string values = "<NAMEDHIERARCHYVALUECOLLECTION>" +
                "<NAMEDHIERARCHYVALUE><NAMEDHIERARCHYID>" + second + "</NAMEDHIERARCHYID><NAME>Beta</NAME><PARENTID>" + root + "</PARENTID><OBSOLETE>FALSE</OBSOLETE><DEFAULTORDER>2</DEFAULTORDER></NAMEDHIERARCHYVALUE>" +
                "<NAMEDHIERARCHYVALUE><NAMEDHIERARCHYID>" + first + "</NAMEDHIERARCHYID><NAME>Alpha</NAME><PARENTID>" + root + "</PARENTID><OBSOLETE>FALSE</OBSOLETE><DEFAULTORDER>1</DEFAULTORDER></NAMEDHIERARCHYVALUE>" +
                "</NAMEDHIERARCHYVALUECOLLECTION>";
            Assert.Equal("", Execute(101, Operation("NAMEDHIERARCHY", "CREATE", Param("INPUTXML", "<NAMEDHIERARCHY OperationType=\"NEW\"><NAMEDHIERARCHYID>" + root +
                "</NAMEDHIERARCHYID><NAME>Sizes" + root + "</NAME><PARENTID>0</PARENTID><OBSOLETE>FALSE</OBSOLETE><DEFAULTORDER>0</DEFAULTORDER>" + values + "</NAMEDHIERARCHY>"))) ?? "");

            DataManager manager = new DataManager(Tenant);
            try
            {
                string output = null;
                Assert.Null(new NamedHierarchy(manager).Read(root, false, ref output));
                int alpha = output.IndexOf("Alpha"), beta = output.IndexOf("Beta");
                Assert.True(alpha > 0 && beta > alpha, output);
            }
            finally
            {
                manager.Close();
            }
        }
    }
}
