using System;
using Welbeza.Framework;
using Welbeza.Services.Engines;
using Welbeza.Services.Engines.TMSEngine;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.WebServices
{
    /// <summary>
    /// The common facades (Welbeza.Solutions.Facade.CommonFacade) against the served application: the notification
    /// service, and the type, named hierarchy, user and file services served over their engines.
    /// </summary>
    [Collection(ServedApplication.Collection)]
    public class CommonFacadeTests : DatabaseTenant
    {
        [Fact]
        public void ANotificationBuiltByTheHelperIsStampedThroughTheService()
        {
            string type = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var helper = new NotificationHelper(101, 0, "English", Tenant);
            helper.Init(type, "101");
            helper.AddSubject("<SUBJECT>Plan ready</SUBJECT>");
            helper.AddMessage("<MESSAGE>See the plan</MESSAGE>");
            helper.AddLink("Plan", "http://localhost/plan?id=1&view=2");
            Assert.Null(helper.GetNotificationXML(out string notification));

            Assert.Null(new NotificationFacadeClass("0", "101", Tenant, "English").StampNotification(notification));

            string output = null;
            Assert.Null(new OMInterface(101, "English", Tenant).GetHierarchialData(
                "<SEARCH><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETOBJECT>NOTIFICATION</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME><SELECTLIST>" +
                "<EXPRESSION><FIELDNAME>LINKS</FIELDNAME><ALIAS>LINKS</ALIAS></EXPRESSION><EXPRESSION><FIELDNAME>SUBJECTXML</FIELDNAME><ALIAS>SUBJECTXML</ALIAS></EXPRESSION></SELECTLIST>" +
                "<FILTERLIST><FILTER><EXPRESSION>NOTIFICATIONTYPEID</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + type + "</EXPRESSIONVALUE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>", ref output));
            Assert.Contains("Plan ready", output);
            Assert.Contains("http://localhost/plan?id=1&amp;view=2", output);
        }

        [Fact]
        public void TypeInformationIsTheTypeEnginesAnswer()
        {
            var facade = new TMFacade("0", "101", Tenant, "English");
            var engine = new TMEngine(101, "English", Tenant);
            string served = null, computed = null;

            Assert.Null(facade.GetTypeInfobyName("ENTITY", "USER", ref served));
            Assert.Null(engine.GetTypeInfobyName("ENTITY", "USER", ref computed));
            Assert.Equal(computed, served);
            Assert.Contains("LOGINNAME", served);

            served = computed = null;
            Assert.Null(facade.GetAssociatedSchemaByName("ENTITY", "USER", "FACET", "DESCENDENT", ref served));
            Assert.Null(engine.GetAssociatedSchemaByName("ENTITY", "USER", "FACET", "DESCENDENT", ref computed));
            Assert.Equal(computed, served);
            Assert.Contains("USERPERSONALIZATION", served);
        }

        [Fact]
        public void NamedHierarchyValuesAreTheEnginesAnswerByNameAndByID()
        {
            string name = "NH" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ulong id = 0, value = 0;
            ALCommon.GenerateUniqueID(ref id);
            ALCommon.GenerateUniqueID(ref value);
            id %= 1000000000000UL;
            value %= 1000000000000UL;
            var engine = new NamedHierarchy(101, "English", Tenant);
            string created = "<NAMEDHIERARCHY OperationType='NEW'><NAMEDHIERARCHYID>" + id + "</NAMEDHIERARCHYID><NAME>" + name + "</NAME><PARENTID>0</PARENTID><OBSOLETE>FALSE</OBSOLETE><NAMEDHIERARCHYVALUECOLLECTION>" +
                "<NAMEDHIERARCHYVALUE><NAMEDHIERARCHYID>" + value + "</NAMEDHIERARCHYID><NAME>North</NAME><PARENTID>" + id + "</PARENTID><OBSOLETE>FALSE</OBSOLETE></NAMEDHIERARCHYVALUE>" +
                "</NAMEDHIERARCHYVALUECOLLECTION></NAMEDHIERARCHY>";
            string error = engine.CreateNamedHierarchy(ref created);
            Assert.True(error == null, error);
            var facade = new NHFacade("0", "101", Tenant, "English");

            Assert.Null(facade.GetNamedHierarchyValues(name, false, false, out string served));
            string computed = null;
            Assert.Null(engine.GetNamedHierarchyValuesByName(name, false, false, ref computed));
            Assert.Equal(computed, served);
            Assert.Contains("North", served);

            string servedByID = null;
            computed = null;
            Assert.Null(facade.GetNamedHierarchyValues(id.ToString(), false, ref servedByID));
            Assert.Null(engine.GetNamedHierarchyValues(id.ToString(), false, ref computed));
            Assert.Equal(computed, servedByID);
            Assert.Contains("North", servedByID);
        }

        [Fact]
        public void AUserIsTheUserEnginesAnswer()
        {
            Assert.Null(new UserFacade("0", "101", Tenant, "English").GetUser(101, "<USER><LOGINNAME/></USER>", "", out string served));
            Assert.Null(new UserGroup(101, "English", Tenant).GetUser(101, "<USER><LOGINNAME/></USER>", "", out string computed));
            Assert.Equal(computed, served);
            Assert.Contains("<LOGINNAME>admin</LOGINNAME>", served);
        }

        [Fact]
        public void AFilesLocationIsTheFileEnginesAnswer()
        {
            string files = "<FILESYSTEM ObjectID='42'><FILE FileRequired='NO'><SCHEMAID>7</SCHEMAID><NAME>brief.txt</NAME><OBJECTTYPE>ENTITY</OBJECTTYPE><OBJECTID>42</OBJECTID></FILE></FILESYSTEM>";
            string served = files, computed = files;

            Assert.Null(new FileFacade("0", "101", Tenant, "English").GetFile(ref served));
            Assert.Null(new ALFile(101, "English", Tenant).GetFile(ref computed));
            Assert.Equal(computed, served);
            Assert.EndsWith("brief.txt</PATH></FILE></FILESYSTEM>", served);
        }
    }
}
