using System;
using System.IO;
using System.Xml;
using Welbeza.Framework;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.PMFacade
{
    [Collection(ServedApplication.Collection)]
    public class PMFacadeTests : DatabaseTenant
    {
        [Fact]
        public void AWorkingDayIsEightHoursWhereTheTenantSetsNone()
        {
            var facade = new PMFacadeClass("0", "101", Tenant, "English");
            using (new AppSetting("ALProcessManagerWS"))
            {
                Assert.True(facade.IsDurationValid("2", "3", "15", out long total));
                Assert.Equal(2 * 480 + 3 * 60 + 15, total);
                Assert.Equal(2, facade.ConvertMinutesToDays(1000, out long rest));
                Assert.Equal(40, rest);
            }
        }

        [Fact]
        public void AWorkingDayIsTheTenantsWorkingHours()
        {
            string tenant = "Wh" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string path = ALCommon.GetTenantXMLPath(tenant);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<CONFIGURATION><DATECALCULATION><WORKINGHOURS>10</WORKINGHOURS></DATECALCULATION></CONFIGURATION>");
            try
            {
                using (new AppSetting("ALProcessManagerWS"))
                {
                    Assert.True(new PMFacadeClass("0", "101", tenant, "English").IsDurationValid("2", "3", "15", out long total));
                    Assert.Equal(2 * 600 + 3 * 60 + 15, total);
                }
            }
            finally
            {
                Directory.Delete(ALCommon.GetTenantPath(tenant), true);
            }
        }

        [Fact]
        public void ADurationPastTheCapOf9999DaysIsRefused()
        {
            using (new AppSetting("ALProcessManagerWS"))
            {
                Assert.False(new PMFacadeClass("0", "101", Tenant, "English").IsDurationValid("9999", "0", "1", out long total));
                Assert.Equal(0, total);
            }
        }

        [Fact]
        public void AWSDLIsRegisteredUpdatedAndDeletedByTheProcessManager()
        {
            var facade = new PMFacadeClass("0", "101", Tenant, "English");
            string name = "W" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string wsdl = "<OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name='INPUTXML'><REGISTEREDWSDL>"
                + "<NAME>" + name + "</NAME><WSDLTYPE>JSP</WSDLTYPE><SSLENABLED>false</SSLENABLED></REGISTEREDWSDL></PARAM></OPERATION>";
            using (new AppSetting("ALProcessManagerWS"))
            {
                Assert.Null(facade.CreateWSDL(ref wsdl));
                string id = Xml(wsdl).SelectSingleNode("//REGISTEREDWSDL/REGISTEREDWSDLID").InnerText;
                Assert.Equal("JSP", Read(id, "WSDLTYPE"));

                string update = "<OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>UPDATEDATA</METHOD><PARAM Name='INPUTXML'><REGISTEREDWSDL>"
                    + "<REGISTEREDWSDLID>" + id + "</REGISTEREDWSDLID><WSDLTYPE>ASPX</WSDLTYPE></REGISTEREDWSDL></PARAM></OPERATION>";
                Assert.Null(facade.UpdateWSDL(ref update));
                Assert.Equal("ASPX", Read(id, "WSDLTYPE"));
                Assert.Equal(name, Read(id, "NAME"));

                Assert.Null(facade.DeleteWSDL(id));
                Assert.Null(Read(id, "NAME"));
            }
        }

        static string Read(string id, string field)
        {
            string output = null;
            Assert.Null(new OMInterface(101, "English", Tenant).GetHierarchialData(
                "<SEARCH><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETOBJECT>REGISTEREDWSDL</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME><SELECTLIST>"
                + "<EXPRESSION><FIELDNAME>" + field + "</FIELDNAME><ALIAS>" + field + "</ALIAS></EXPRESSION></SELECTLIST><FILTERLIST><FILTER><EXPRESSION>REGISTEREDWSDLID</EXPRESSION>"
                + "<OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + id + "</EXPRESSIONVALUE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>", ref output));
            return Xml(output).SelectSingleNode("//REGISTEREDWSDL/" + field)?.InnerText;
        }

        static XmlDocument Xml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }
    }
}
