using System;
using System.Collections;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.AccessControl;
using Xunit;

namespace Welbeza.Tests.ObjectManager
{
    /// <summary>Runs on one DataManager whose transaction is never committed, so nothing stays.</summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class AuthorizationTests : InfrastructureEngine.DatabaseTenant
    {
        [Fact]
        public void AContainedTypeWithItsOwnRuleTakesOnlyThatRulesClauses()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong containerType = NewID(), containsType = NewID(), rule = NewID(), clause = NewID();
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ACCESSRULE", "<ROOT><ACCESSRULEID>" + rule + "</ACCESSRULEID><ACCESSRULENAME>Catalogues</ACCESSRULENAME><ENTITYTYPEID>" + containsType + "</ENTITYTYPEID></ROOT>"));
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ACCESSRULECLAUSES", "<ROOT><ACCESSRULECLAUSEID>" + clause + "</ACCESSRULECLAUSEID><ACCESSRULEID>" + rule + "</ACCESSRULEID><ACCESSORID>500</ACCESSORID><ACCESSORTYPE>EVERYONE</ACCESSORTYPE><OBJECTTYPE>ENTITY</OBJECTTYPE><OBJECTTYPEID>" + containsType + "</OBJECTTYPEID><PRIVILEGENAME>READ</PRIVILEGENAME><PRIVILEGEVALUE>3</PRIVILEGEVALUE></ROOT>"));
                // The default rule has no clause for this type, so reaching it would fail the call.
                Assert.Null(new Authorization(dm).ApplyAuthorizationForAssociateEntityEntity(NewID(), containerType, NewID(), containsType));
            }
            finally { dm.DataProvider.Close(); }
        }

        [Fact]
        public void AClausesNewPrivilegeReachesAnAuthorizationNotYetApplied()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong clause = NewID(), authorization = NewID();
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_AUTHORIZATION", "<ROOT><AUTHORIZATIONID>" + authorization + "</AUTHORIZATIONID><ACCESSRULECLAUSEID>" + clause + "</ACCESSRULECLAUSEID><ACCESSORID>500</ACCESSORID><ACCESSORTYPE>EVERYONE</ACCESSORTYPE><PRIVILEGENAME>READ</PRIVILEGENAME><PRIVILEGEVALUE>3</PRIVILEGEVALUE></ROOT>"));
                Assert.Null(new Authorization(dm).Update(clause, "WRITE"));
                Assert.Equal("WRITE", Value(dm, "select PRIVILEGENAME from ALOM_AUTHORIZATION where AUTHORIZATIONID = " + authorization));
            }
            finally { dm.DataProvider.Close(); }
        }

        [Fact]
        public void AnAuthorizationWithoutIDLeavesTheOneBeforeItAlone()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong authorization = NewID();
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_AUTHORIZATION", "<ROOT><AUTHORIZATIONID>" + authorization + "</AUTHORIZATIONID><ACCESSORID>500</ACCESSORID><ACCESSORTYPE>EVERYONE</ACCESSORTYPE><PRIVILEGENAME>READ</PRIVILEGENAME><PRIVILEGEVALUE>3</PRIVILEGEVALUE></ROOT>"));
                Assert.Null(new Authorization(dm).UpdateAuthorization("<AUTHORIZATIONLIST><AUTHORIZATION><AUTHORIZATIONID>" + authorization + "</AUTHORIZATIONID><PRIVILEGENAME>WRITE</PRIVILEGENAME></AUTHORIZATION>" +
                    "<AUTHORIZATION><PRIVILEGENAME>DELETE</PRIVILEGENAME></AUTHORIZATION></AUTHORIZATIONLIST>"));
                Assert.Equal("WRITE", Value(dm, "select PRIVILEGENAME from ALOM_AUTHORIZATION where AUTHORIZATIONID = " + authorization));
            }
            finally { dm.DataProvider.Close(); }
        }

        [Fact]
        public void EverySubgroupOfAGroupHangsFromTheGroupsAuthorization()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong objectType = NewID(), obj = NewID(), clause = NewID(), group = NewID(), first = NewID(), second = NewID();
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ACCESSRULECLAUSES", "<ROOT><ACCESSRULECLAUSEID>" + clause + "</ACCESSRULECLAUSEID><ACCESSRULEID>1</ACCESSRULEID><ACCESSORID>" + group + "</ACCESSORID><ACCESSORTYPE>GROUP</ACCESSORTYPE><OBJECTTYPE>ENTITY</OBJECTTYPE><OBJECTTYPEID>" + objectType + "</OBJECTTYPEID><PRIVILEGENAME>READ</PRIVILEGENAME><PRIVILEGEVALUE>3</PRIVILEGEVALUE></ROOT>"));
                // Two subgroups of the group, each with one user.
                foreach (ulong[] link in new[] { new ulong[] { group, first, 2 }, new ulong[] { group, second, 2 }, new ulong[] { first, NewID(), 1 }, new ulong[] { second, NewID(), 1 } })
                {
                    Assert.Null(dm.DataProvider.CreateRecord("ALOM_ASSEMBLY", "<ROOT><ASSEMBLYID>" + NewID() + "</ASSEMBLYID><CONTAINERID>" + link[0] + "</CONTAINERID><CONTAINERTYPEID>2</CONTAINERTYPEID><CONTAINSID>" + link[1] + "</CONTAINSID><CONTAINSTYPEID>" + link[2] + "</CONTAINSTYPEID><RELATIONSHIPTYPE>COMPOSITION</RELATIONSHIPTYPE></ROOT>"));
                }
                Assert.Null(new Authorization(dm).ApplyAuthorizationByClause(clause, objectType, obj));
                string groupAuthorization = Value(dm, "select AUTHORIZATIONID from ALOM_AUTHORIZATION where OBJECTID = " + obj + " and ACCESSORID = " + group);
                Assert.Equal(groupAuthorization, Value(dm, "select PARENTACCESSORID from ALOM_AUTHORIZATION where OBJECTID = " + obj + " and ACCESSORID = " + first));
                Assert.Equal(groupAuthorization, Value(dm, "select PARENTACCESSORID from ALOM_AUTHORIZATION where OBJECTID = " + obj + " and ACCESSORID = " + second));
            }
            finally { dm.DataProvider.Close(); }
        }

        [Fact]
        public void ARoleReachesTheUsersOfTheObjectsLinkedInstance()
        {
            DataManager dm = new DataManager(Tenant);
            try
            {
                ulong objectType = NewID(), obj = NewID(), projectType = NewID(), project = NewID(), user = NewID();
                ulong toProject = NewID(), toUser = NewID(), role = NewID(), clause = NewID();
                // The object contains a project, whose members the role names.
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_RELATIONSHIPTYPES", "<ROOT><RELATIONSHIPTYPEID>" + toProject + "</RELATIONSHIPTYPEID><RELATIONSHIPNAME>OBJECT_PROJECT</RELATIONSHIPNAME><RELATIONSHIPTYPE>ASSOCIATION</RELATIONSHIPTYPE><CONTAINERTYPE>ENTITY</CONTAINERTYPE><CONTAINERTYPEID>" + objectType + "</CONTAINERTYPEID><CONTAINSTYPE>ENTITY</CONTAINSTYPE><CONTAINSTYPEID>" + projectType + "</CONTAINSTYPEID></ROOT>"));
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ACCESSORROLE", "<ROOT><ACCESSORROLEID>" + role + "</ACCESSORROLEID><ACCESSORROLENAME>Project members</ACCESSORROLENAME><ENTITYTYPEID>" + projectType + "</ENTITYTYPEID><ACCESSORTYPE>USER</ACCESSORTYPE><RELATIONSHIPTYPEID>" + toUser + "</RELATIONSHIPTYPEID></ROOT>"));
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ASSEMBLY", "<ROOT><ASSEMBLYID>" + NewID() + "</ASSEMBLYID><CONTAINERID>" + obj + "</CONTAINERID><CONTAINERTYPEID>" + objectType + "</CONTAINERTYPEID><CONTAINSID>" + project + "</CONTAINSID><CONTAINSTYPEID>" + projectType + "</CONTAINSTYPEID><RELATIONSHIPTYPEID>" + toProject + "</RELATIONSHIPTYPEID></ROOT>"));
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ASSEMBLY", "<ROOT><ASSEMBLYID>" + NewID() + "</ASSEMBLYID><CONTAINERID>" + project + "</CONTAINERID><CONTAINERTYPEID>" + projectType + "</CONTAINERTYPEID><CONTAINSID>" + user + "</CONTAINSID><CONTAINSTYPEID>1</CONTAINSTYPEID><RELATIONSHIPTYPEID>" + toUser + "</RELATIONSHIPTYPEID></ROOT>"));
                Assert.Null(dm.DataProvider.CreateRecord("ALOM_ACCESSRULECLAUSES", "<ROOT><ACCESSRULECLAUSEID>" + clause + "</ACCESSRULECLAUSEID><ACCESSRULEID>1</ACCESSRULEID><ACCESSORID>" + role + "</ACCESSORID><ACCESSORTYPE>ROLE</ACCESSORTYPE><OBJECTTYPE>ENTITY</OBJECTTYPE><OBJECTTYPEID>" + objectType + "</OBJECTTYPEID><PRIVILEGENAME>READ</PRIVILEGENAME><PRIVILEGEVALUE>3</PRIVILEGEVALUE></ROOT>"));
                Assert.Null(new Authorization(dm).ApplyAuthorizationByClause(clause, objectType, obj));
                Assert.Equal("READ", Value(dm, "select PRIVILEGENAME from ALOM_AUTHORIZATION where OBJECTID = " + obj + " and ACCESSORID = " + user));
            }
            finally { dm.DataProvider.Close(); }
        }

        static string Value(DataManager dm, string query)
        {
            ArrayList values = null;
            Assert.Null(dm.DataProvider.ExecuteQuery(query, ref values));
            return values.Count == 0 ? null : values[0].ToString();
        }
    }
}
