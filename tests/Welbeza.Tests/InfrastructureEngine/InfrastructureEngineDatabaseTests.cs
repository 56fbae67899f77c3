using System;
using System.IO;
using Welbeza.Framework;
using Welbeza.Services.Engines.InfrastructureEngine;
using Welbeza.SessionManager;
using Xunit;

namespace Welbeza.Tests.InfrastructureEngine
{
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class InfrastructureEngineDatabaseTests : DatabaseTenant
    {
        static string Connect(string login, string password, ref ulong sessionID)
        {
            string userXml = null;
            return new InfrastructureEngineClass(0, 0, "en-US", Tenant).Connect(login, password, "127.0.0.1", "WEB", "test", ref sessionID, ref userXml);
        }

        [Fact]
        public void ConnectLocksTheAccountAfterTheTenantsFailureCount()
        {
            string login = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            CreateUser(login, Encryption.Encrypt("right1"));
            ulong sessionID = 0;
            Assert.Null(Connect(login, "right1", ref sessionID));
            Assert.NotEqual(0UL, sessionID);

            int count = new TenantSettings(Tenant).AccountPolicySettings.LoginFailureCount;
            for (int i = 1; i < count; i++)
                Assert.Contains("INVALID_LOGINNAME_OR_PASSWORD", Connect(login, "wrong", ref sessionID));
            Assert.Contains("ACCOUNT_LOCKED", Connect(login, "wrong", ref sessionID));
            Assert.Contains("ACCOUNT_LOCKED", Connect(login, "right1", ref sessionID));
        }

        [Fact]
        public void UserPersonalizationReadsBackWhatItStored()
        {
            ulong user = CreateUser("p" + Guid.NewGuid().ToString("N").Substring(0, 10), "");
            var personalization = new UserPersonalization(0, user, "en-US", Tenant);
            string none;
            Assert.Null(personalization.GetUserPersonalization("ADHOCREPORTFILTERPERSONALIZATION", "RPT_7", out none));
            Assert.Null(none);
            foreach (string value in new[] { "<FILTERLIST>first</FILTERLIST>", "<FILTERLIST>second</FILTERLIST>" })
            {
                string stored = value, read;
                Assert.Null(personalization.UpdateUserPersonalization("ADHOCREPORTFILTERPERSONALIZATION", "RPT_7", ref stored));
                Assert.Null(personalization.GetUserPersonalization("ADHOCREPORTFILTERPERSONALIZATION", "RPT_7", out read));
                Assert.Equal("<RPT_7>" + value + "</RPT_7>", System.Text.RegularExpressions.Regex.Replace(read, @">\s+<", "><"));
            }
        }

        [Fact]
        public void CopyLeavesOutOnlyTheOmittedFileField()
        {
            ulong typeID = NewID(), docID = NewID();
            string type = "DOC" + typeID, fields = "", files = "", folder = Path.Combine(Path.GetTempPath(), type);
            Directory.CreateDirectory(folder);
            foreach (string field in new[] { "DOCID INTEGER", "NAME STRING", "SCAN FILE", "COVER FILE" })
            {
                string[] f = field.Split(' ');
                fields += Field(typeID, "ENTITY", f[0], f[1], f[0] == "DOCID");
                if (f[1] == "FILE")
                {
                    File.WriteAllText(Path.Combine(folder, f[0] + ".pdf"), f[0]);
                    files += "<FILE><NAME>" + f[0] + ".pdf</NAME><PATH>" + Path.Combine(folder, f[0] + ".pdf") + "</PATH><FIELDNAME>" + f[0] + "</FIELDNAME></FILE>";
                }
            }
            foreach (string operation in new[] { "<OBJECTNAME>ENTITYTYPE</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><TYPE><TYPEID>" + typeID + "</TYPEID><TYPENAME>" + type +
                "</TYPENAME><PRIMARYKEY>DOCID</PRIMARYKEY><FIELDCOLLECTION>" + fields + "</FIELDCOLLECTION></TYPE></PARAM>", "<OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><" + type +
                "><DOCID>" + docID + "</DOCID><NAME>Scanned</NAME><FILESYSTEM>" + files + "</FILESYSTEM></" + type + "></PARAM>" })
            {
                string input = "<INPUTXML><OPERATION>" + operation + "</OPERATION></INPUTXML>", error = new OMInterface(101, "en-US", Tenant).Execute(ref input);
                Assert.True(error == null, error);
            }

            string details = null, copy = null;
            Assert.Null(new InfrastructureEngineClass(0, 101, "en-US", Tenant).CopyEntityInstance(docID, ref details, "<ENTITY Name=\"" + type + "\" PrimaryKayName=\"DOCID\"><TRACKCHANGES>NO</TRACKCHANGES>" +
                "<SOLUTIONNAME_FOR_CHANGEMGMT/><OMITTEDFILEFIELDS><FIELD Name=\"SCAN\" DataType=\"FILE\"/></OMITTEDFILEFIELDS></ENTITY>"));
            Assert.Null(new OMInterface(101, "en-US", Tenant).GetHierarchialData("<SEARCH><TARGETOBJECT>" + type + "</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>" +
                "<TARGETENTITY><FILTERLIST><FILTER><EXPRESSION>DOCID</EXPRESSION><OPERATOR>NOTEQUALTO</OPERATOR><EXPRESSIONVALUE>" + docID + "</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>", ref copy));
            Assert.Contains("<NAME>Scanned</NAME>", copy);
            Assert.Contains("<NAME>COVER.pdf</NAME>", copy);
            Assert.DoesNotContain("<NAME>SCAN.pdf</NAME>", copy);
        }
    }
}
