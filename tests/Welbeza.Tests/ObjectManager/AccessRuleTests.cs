using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.AccessControl;
using Xunit;

namespace Welbeza.Tests.ObjectManager
{
    /// <summary>Runs on one DataManager whose transaction is never committed, so nothing stays.</summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class AccessRuleTests : InfrastructureEngine.DatabaseTenant
    {
        static string Clause(ulong rule, ulong type) =>
            "<ROOT><ACCESSRULECLAUSEID>" + NewID() + "</ACCESSRULECLAUSEID><ACCESSRULEID>" + rule + "</ACCESSRULEID><ACCESSORID>500</ACCESSORID><ACCESSORTYPE>EVERYONE</ACCESSORTYPE><OBJECTTYPE>ENTITY</OBJECTTYPE><OBJECTTYPEID>" +
            type + "</OBJECTTYPEID><PRIVILEGENAME>READ</PRIVILEGENAME><PRIVILEGEVALUE>3</PRIVILEGEVALUE></ROOT>";

        [Fact]
        public void ATypeWithItsOwnRuleReadsBothTheDefaultAndItsOwnRule()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong type = NewID(), rule = NewID();
                string rules = null;
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ACCESSRULECLAUSES", Clause(1, type)));
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ACCESSRULE", "<ROOT><ACCESSRULEID>" + rule + "</ACCESSRULEID><ACCESSRULENAME>Catalogues</ACCESSRULENAME><ENTITYTYPEID>" + type + "</ENTITYTYPEID></ROOT>"));
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ACCESSRULECLAUSES", Clause(rule, type)));
                Assert.Null(new AccessRule(dm).ReadDefaultAndOtherRuleForEntity(type, ref rules));
                Assert.Contains("<ACCESSRULEID>" + rule + "</ACCESSRULEID>", rules);
                Assert.Contains("<ACCESSRULEID>1</ACCESSRULEID>", rules);
            }
            finally { dm.DataProvider.Close(); }
        }
    }
}
