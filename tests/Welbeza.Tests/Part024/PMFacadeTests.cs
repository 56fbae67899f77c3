using System;
using System.Xml;
using Welbeza.Framework;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Tests.Part019;
using Xunit;

namespace Welbeza.Tests.Part024
{
    [Collection(ServedApplication.Collection)]
    public class PMFacadeTests : DatabaseTenant
    {
        [Fact]
        public void DurationCheckWeighsEachPartAgainstTheServedCap()
        {
            var facade = new PMFacadeClass("0", "101", Tenant, "English");
            using (new AppSetting("ALProcessManagerWS"))
            {
                // The service converts the 9999-day cap to minutes; the stand-in answers no count,
                // so the cap is 0: nothing passes it but a zero duration.
                Assert.True(facade.IsDurationValid("0", "0", "0", out long total));
                Assert.Equal(0, total);
                Assert.False(facade.IsDurationValid("0", "2", "0", out total));
                Assert.Equal(0, total);
            }
        }

        [Fact]
        public void AWSDLIsRegisteredAndUpdatedByTheProcessManager()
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
            }
        }

        static string Read(string id, string field)
        {
            string output = null;
            Assert.Null(new OMInterface(101, "English", Tenant).GetHierarchialData(
                "<SEARCH><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETOBJECT>REGISTEREDWSDL</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME><SELECTLIST>"
                + "<EXPRESSION><FIELDNAME>" + field + "</FIELDNAME><ALIAS>" + field + "</ALIAS></EXPRESSION></SELECTLIST><FILTERLIST><FILTER><EXPRESSION>REGISTEREDWSDLID</EXPRESSION>"
                + "<OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + id + "</EXPRESSIONVALUE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>", ref output));
            return Xml(output).SelectSingleNode("//REGISTEREDWSDL/" + field).InnerText;
        }

        static XmlDocument Xml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }
    }
}
