using System;
using System.IO;
using Welbeza.Services.Engines;
using Xunit;

namespace Welbeza.Tests.Engines
{
    /// <summary>
    /// DynamicRendering reads the FILEFORMAT record through the object manager of the PostgreSQL
    /// tenant that setup-tenant.sh lays out (WELBEZA_TEST_TENANT in WELBEZA_HOME)
    /// and hands the render to the plug-in manager, which queues it for the DAM media processor
    /// named in MediaRequestRouter.xml.
    /// </summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class DynamicRenderingTests : InfrastructureEngine.DatabaseTenant
    {
        [Fact]
        public void RenderIsQueuedForTheMediaProcessorOfTheFileFormat()
        {
            string home = Environment.GetEnvironmentVariable("WELBEZA_HOME") ?? "/opt/welbeza/";
            home = home.EndsWith("/") ? home : home + "/";
            string router = Path.Combine(home, "Configuration", "XML", "MediaRequestRouter.xml");
            string saved = File.Exists(router) ? File.ReadAllText(router) : null;
            string queue = Path.Combine(Path.GetTempPath(), "welbeza-render-" + Guid.NewGuid().ToString("N"));
            try
            {
                File.WriteAllText(router, "<MEDIAPROCESSORS><MEDIAPROCESSOR SOLUTIONNAME=\"DAM\"><APPLICATION TYPE=\"SLIDES\"><MEDIAPROCESSORQPATH>" + queue +
                    "</MEDIAPROCESSORQPATH></APPLICATION></MEDIAPROCESSOR></MEDIAPROCESSORS>");
                // FILEFORMAT stays in the tenant once made, so a second run finds it there.
                ulong type = NewID();
                Execute("<OBJECTNAME>ENTITYTYPE</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><TYPE><TYPEID>" + type + "</TYPEID><TYPENAME>FILEFORMAT</TYPENAME><PRIMARYKEY>FILEFORMATID</PRIMARYKEY><FIELDCOLLECTION>" +
                    Field(type, "ENTITY", "FILEFORMATID", "INTEGER", true) + Field(type, "ENTITY", "FILEEXTENSION", "STRING", false) + Field(type, "ENTITY", "PREVIEWGENERATOR", "STRING", false) +
                    Field(type, "ENTITY", "APPLICATIONTYPE", "STRING", false) + Field(type, "ENTITY", "GENERATORTYPE", "STRING", false) + "</FIELDCOLLECTION></TYPE></PARAM>");
                string extension = "p" + NewID();
                ulong format = NewID();
                string created = Execute("<OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><FILEFORMAT><FILEFORMATID>" + format + "</FILEFORMATID><FILEEXTENSION>" + extension +
                    "</FILEEXTENSION><PREVIEWGENERATOR>MSOfficeProcessorWrapper.dll</PREVIEWGENERATOR><APPLICATIONTYPE>SLIDES</APPLICATIONTYPE><GENERATORTYPE>COM</GENERATORTYPE></FILEFORMAT></PARAM>") +
                    Execute("<OBJECTNAME>AUTHORIZATION</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><AUTHORIZATION><OBJECTINSTANCE><OBJECTID>" + format + "</OBJECTID><OBJECTTYPE>ENTITY</OBJECTTYPE>" +
                    "<OBJECTTYPENAME>FILEFORMAT</OBJECTTYPENAME><ACCESSCONTROLLIST><ACCESSCONTROLENTRY><PRIVILEGENAME>READ</PRIVILEGENAME><ACCESSORTYPE>EVERYONE</ACCESSORTYPE><ACCESSORID>1</ACCESSORID>" +
                    "</ACCESSCONTROLENTRY></ACCESSCONTROLLIST></OBJECTINSTANCE></AUTHORIZATION></PARAM>");
                Assert.True(string.IsNullOrEmpty(created), created);

                string error = new DynamicRendering(101, 7, "en-US", Tenant, true).Render("/data/deck." + extension, "/data/deck.jpg", "JPG", 120, 160, 72);

                Assert.True(error == null, error);
                string request = File.ReadAllText(Assert.Single(Directory.GetFiles(queue)));
                Assert.Contains("APPLICATIONTYPE=\"SLIDES\"", request);
                Assert.Contains("SessionID=\"7\"", request);
                Assert.Contains("<CURRENTFILENAME>/data/deck." + extension + "</CURRENTFILENAME>", request);
                Assert.Contains("<DSTNAME>/data/deck.jpg</DSTNAME><DSTFORMAT>JPG</DSTFORMAT>", request);
                Assert.Contains("<REQUESTGENERATOR>DYNAMICRENDERING</REQUESTGENERATOR>", request);
            }
            finally
            {
                if (saved == null) File.Delete(router); else File.WriteAllText(router, saved);
                try { Directory.Delete(queue, true); } catch { }
            }
        }
    }
}
