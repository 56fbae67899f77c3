using System;
using Welbeza.Framework;
using Welbeza.Services.Engines.DAMEngine;
using Xunit;

namespace Welbeza.Tests.DAMEngine
{
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class RecycleBinDatabaseTests : InfrastructureEngine.DatabaseTenant
    {
        [Fact]
        public void PermanentDeleteIsRefusedForANonAdminUser()
        {
            ulong user = CreateUser("r" + Guid.NewGuid().ToString("N").Substring(0, 10), "");
            string ids = "<IDLIST><SECTIONIDCOLLECTION><SECTIONID>1</SECTIONID></SECTIONIDCOLLECTION></IDLIST>";

            // Another folder lies in the recycle bin; section 1, which is not there, is chosen.
            string binned = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name=\"INPUTXML\"><RECYCLEBIN><RECYCLEBIN_SECTION TYPE=\"RELATION\">" +
                "<SECTION><NAME>Old</NAME><PATH>Old</PATH><MARKEDASDELETED>1</MARKEDASDELETED></SECTION></RECYCLEBIN_SECTION></RECYCLEBIN></PARAM></OPERATION></INPUTXML>";
            Assert.Null(new OMInterface(101, "en-US", Tenant).Execute(ref binned));

            Assert.Contains("DAMENGINE_RECYCLEBIN_USER_NOT_ADMIN_OR_IN_ADMINISTATOR_GROUP", new RecycleBin(user, "en-US", Tenant).MarkForPermanentDelete(ids));
            string admin = new RecycleBin(101, "en-US", Tenant).MarkForPermanentDelete(ids) ?? "";
            Assert.DoesNotContain("USER_NOT_ADMIN", admin);
            Assert.DoesNotContain("USER_IS_ADMIN_FAILED", admin);

            string section = null;
            Assert.Null(new OMInterface(101, "en-US", Tenant).GetHierarchialData("<SEARCH><TARGETOBJECT>SECTION</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><FILTERLIST><FILTER>" +
                "<EXPRESSION>SECTIONID</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + ALCommon.GetInnerValue(ref binned, "<SECTIONID>", "</SECTIONID>") + "</EXPRESSIONVALUE></FILTER></FILTERLIST>" +
                "<SELECTLIST><EXPRESSION><FIELDNAME>MARKEDASDELETED</FIELDNAME><ALIAS>MARKEDASDELETED</ALIAS></EXPRESSION></SELECTLIST></TARGETENTITY></SEARCH>", ref section));
            Assert.Contains("<MARKEDASDELETED>1</MARKEDASDELETED>", section);
        }
    }
}
