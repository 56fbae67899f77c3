using System.Linq;
using Welbeza.Framework;
using Welbeza.Services.Engines;
using Xunit;

namespace Welbeza.Tests.Engines
{
    /// <summary>
    /// ALConfiguration reads configurations, and ALVersion saves versions, through the object
    /// manager of the PostgreSQL tenant that setup-tenant.sh lays out.
    /// </summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class ConfigurationTests : InfrastructureEngine.DatabaseTenant
    {
        [Fact]
        public void ConfigurationIsReadByANameHoldingAnAmpersand()
        {
            ulong id = 0;
            ALCommon.GenerateUniqueID(ref id);
            string category = "C" + id % 1000000000000UL, configurations;
            string input = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>R&amp;D</CONFIGNAME>" +
                "<CONFIGVALUE>25</CONFIGVALUE></CONFIGURATION></CONFIGURATIONCOLLECTION>";
            Assert.Null(new ALConfiguration(101, "en-US", Tenant).CreateConfiguration(ref input));

            string names = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>R&amp;D</CONFIGNAME></CONFIGURATION></CONFIGURATIONCOLLECTION>";
            Assert.Null(new ALConfiguration(101, "en-US", Tenant).ReadConfigurations(ref names, out configurations));
            Assert.Contains("<CONFIGNAME>R&amp;D</CONFIGNAME>", configurations);
        }

        [Fact]
        public void VersionKeepsTheLoginAndInfoAsGiven()
        {
            string Fields(ulong typeID, string objectType, params string[] fields) =>
                string.Concat(fields.Select(f => Field(typeID, objectType, f.Split(' ')[0], f.Split(' ')[1], f == fields[0])));
            // VERSIONFACET stays in the tenant once made, so a second run finds it there under the same ID.
            ulong versionType = 7701, docType = NewID(), doc = NewID();
            Execute("<OBJECTNAME>FACETTYPE</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><TYPE><TYPEID>" + versionType + "</TYPEID><TYPENAME>VERSIONFACET</TYPENAME><PRIMARYKEY>VERSIONID</PRIMARYKEY><FIELDCOLLECTION>" +
                Fields(versionType, "FACET", "VERSIONID INTEGER", "VERSIONDATE DATETIME", "CREATORLOGIN STRING", "CREATORFIRSTNAME STRING", "CREATORLASTNAME STRING", "COMMENTS STRING", "ADDITIONALINFO STRING", "VERSIONDATA XML") +
                "</FIELDCOLLECTION></TYPE></PARAM>");
            string created = Execute("<OBJECTNAME>ENTITYTYPE</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><TYPE><TYPEID>" + docType + "</TYPEID><TYPENAME>DOC" + docType +
                "</TYPENAME><PRIMARYKEY>DOCID</PRIMARYKEY><FIELDCOLLECTION>" + Fields(docType, "ENTITY", "DOCID INTEGER", "NAME STRING") + "</FIELDCOLLECTION></TYPE></PARAM>") +
                Execute("<OBJECTNAME>RELATION</OBJECTNAME><METHOD>ASSOCIATETYPE</METHOD><PARAM Name=\"INPUTXML\"><RELATIONSHIPTYPE><RELATIONSHIPTYPEID>" + NewID() + "</RELATIONSHIPTYPEID><RELATIONSHIPNAME>DOC" + docType +
                "_VERSION</RELATIONSHIPNAME><CONTAINERTYPE>ENTITY</CONTAINERTYPE><CONTAINERTYPEID>" + docType + "</CONTAINERTYPEID><CONTAINSTYPE>FACET</CONTAINSTYPE><CONTAINSTYPEID>" + versionType +
                "</CONTAINSTYPEID></RELATIONSHIPTYPE></PARAM>") +
                Execute("<OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><DOC" + docType + "><DOCID>" + doc + "</DOCID><NAME>Plan</NAME></DOC" + docType + "></PARAM>");
            Assert.True(string.IsNullOrEmpty(created), created);

            string data = "<PLAN>1</PLAN>", output = null;
            string error = new ALVersion(101, "en-US", Tenant).SaveVersion("DOC" + docType, "DOCID", doc.ToString(), "DOC" + docType + "_VERSION", "r&d", "Ann", "Lee", "First", "size < 5", ref data);
            Assert.True(error == null, error);
            Assert.Null(new OMInterface(101, "en-US", Tenant).GetHierarchialData("<SEARCH><TARGETOBJECT>DOC" + docType + "</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>" +
                "<TARGETENTITY><FILTERLIST><FILTER><EXPRESSION>DOCID</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + doc + "</EXPRESSIONVALUE></FILTER></FILTERLIST><RELATIONSHIP NAME='DOC" + docType +
                "_VERSION'><SELECTLIST><EXPRESSION><FIELDNAME>CREATORLOGIN</FIELDNAME></EXPRESSION><EXPRESSION><FIELDNAME>ADDITIONALINFO</FIELDNAME></EXPRESSION></SELECTLIST></RELATIONSHIP></TARGETENTITY></SEARCH>", ref output));
            Assert.Contains("<CREATORLOGIN>r&amp;d</CREATORLOGIN><ADDITIONALINFO>size &lt; 5</ADDITIONALINFO>", output);
        }
    }
}
