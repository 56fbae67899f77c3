using System;
using System.Xml;
using Welbeza.Framework;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.WebServices
{
    /// <summary>
    /// The infrastructure, notification and search services of the web application, called the
    /// way the programs call them, over the engines and the PostgreSQL tenant.
    /// </summary>
    [Collection(ServedApplication.Collection)]
    public class ServedServicesTests : DatabaseTenant
    {
        [Fact]
        public void TheSchedulersSystemUserSignsInImpersonatesAdminAndSignsOut()
        {
            var connect = new SystemConnectInfrastructure.SystemConnect();
            connect.DoSystemConnectForTenant(Tenant);
            Assert.Equal(101UL, connect.curUserID);

            bool valid = false;
            Assert.Null(Services.WindowsService.Infrastructure.IsSessionValid(connect.curUserID, connect.curSessionID, "English", Tenant, ref valid));
            Assert.True(valid);
            Assert.Null(Services.WindowsService.Infrastructure.SignOut(connect.curUserID, connect.curSessionID, "English", Tenant));
            Assert.Null(Services.WindowsService.Infrastructure.IsSessionValid(connect.curUserID, connect.curSessionID, "English", Tenant, ref valid));
            Assert.False(valid);
        }

        [Fact]
        public void ASystemConnectWithAWrongPasswordIsRefused()
        {
            string token = null;
            string error = Services.WindowsService.Infrastructure.SystemConnect(ALCommon.Encrypt("SYSTEM_USER_NAME_PLACEHOLDER"), ALCommon.Encrypt("wrong"), ref token);
            Assert.Contains("INVALID_LOGINNAME_OR_PASSWORD", error);
            ulong session = 0;
            string user = null;
            Assert.Contains("IMPERSONATION_NOT_ALLOWED", Services.WindowsService.Infrastructure.ImpersonateUser("Admin", Tenant, ALCommon.Encrypt("Admin"), "test", ref session, ref user));
        }

        [Fact]
        public void ImpersonateUserConnectsAsTheSeededUserInTheTenantsLanguage()
        {
            var user = new Services.WindowsService.ImpersonateUser("test", Tenant, "Admin", true);
            bool connected;
            string error = user.Connect(out connected);
            Assert.True(connected, error);
            Assert.Equal(101UL, user.UserID);
            Assert.Equal("English", user.Language);
        }

        [Fact]
        public void AStampedNotificationReadsBackFromTheDatabase()
        {
            string type = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Null(new Services.WindowsService.Notification(Tenant).StampNotification(
                "<NOTIFICATION><NOTIFICATIONTYPEID>" + type + "</NOTIFICATIONTYPEID><SENDERID>101</SENDERID><SUBJECTXML><SUBJECT>Report</SUBJECT></SUBJECTXML></NOTIFICATION>"));

            string output = null;
            Assert.Null(new OMInterface(101, "English", Tenant).GetHierarchialData(
                "<SEARCH><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETOBJECT>NOTIFICATION</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME><SELECTLIST>" +
                "<EXPRESSION><FIELDNAME>SENDERID</FIELDNAME><ALIAS>SENDERID</ALIAS></EXPRESSION><EXPRESSION><FIELDNAME>STAMPEDON</FIELDNAME><ALIAS>STAMPEDON</ALIAS></EXPRESSION></SELECTLIST>" +
                "<FILTERLIST><FILTER><EXPRESSION>NOTIFICATIONTYPEID</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + type + "</EXPRESSIONVALUE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>", ref output));
            var doc = new XmlDocument();
            doc.LoadXml(output);
            Assert.Equal("101", doc.SelectSingleNode("//NOTIFICATION/SENDERID").InnerText);
            Assert.NotEmpty(doc.SelectSingleNode("//NOTIFICATION/STAMPEDON").InnerText);
        }

        [Fact]
        public void TheSearchServiceAnswersWithTheEnginesResult()
        {
            var search = new Welbeza.WebServices.ALSearchWS.Search();
            search.ALServiceHeaderValue = new Welbeza.WebServices.ALSearchWS.ALServiceHeader { UserID = 101, TenantName = Tenant, Language = "English" };
            string result = null;
            Assert.Null(search.GetHierarchialData(
                "<SEARCH><SESSIONINFO Language='English' TenantName='" + Tenant + "' UserID='101'/><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETOBJECT>USER</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME><SELECTLIST>" +
                "<EXPRESSION><FIELDNAME>LOGINNAME</FIELDNAME><ALIAS>LOGINNAME</ALIAS></EXPRESSION></SELECTLIST><FILTERLIST><FILTER><EXPRESSION>USERID</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>101</EXPRESSIONVALUE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>", ref result));
            Assert.Contains("<LOGINNAME>admin</LOGINNAME>", result);
        }
    }
}
