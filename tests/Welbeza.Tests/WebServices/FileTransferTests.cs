using System.IO;
using System.Xml;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.WebServices
{
    /// <summary>
    /// The file transfer services of the web application (ALMTOMWS, ALFileTransferWS), called
    /// through the callers' own clients.
    /// </summary>
    [Collection(ServedApplication.Collection)]
    public class FileTransferTests : DatabaseTenant
    {
        static string Node(string xml, string xpath)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.SelectSingleNode(xpath)?.InnerText;
        }

        [Fact]
        public void AFileSavedThroughALMTOMWSIsStoredForTheTenantAndFetchedBack()
        {
            string source = Path.GetTempFileName();
            File.WriteAllText(source, "report rows");
            var transfer = new FileTransfer("7", "101", Tenant, "English");
            string files = "<FILECOLLECTION><FILE><PATH>" + source + "</PATH><NAME>Sales.xls</NAME></FILE></FILECOLLECTION>";
            Assert.Null(transfer.SaveFile(ref files));
            string stored = Node(files, "FILECOLLECTION/FILE/NEWPATH");
            Assert.StartsWith(ALCommon.GetTenantPath(Tenant), stored);
            Assert.EndsWith("Sales.xls", stored);
            Assert.Equal(stored, Node(files, "FILECOLLECTION/FILE/PATH"));
            Assert.Equal("report rows", File.ReadAllText(stored));

            string target = source + ".back";
            files = "<FILECOLLECTION><FILE><SOURCEPATH>" + stored + "</SOURCEPATH><DESTINATIONPATH>" + target + "</DESTINATIONPATH></FILE></FILECOLLECTION>";
            Assert.Null(transfer.GetFile(ref files));
            Assert.Equal("report rows", File.ReadAllText(target));

            files = "<FILECOLLECTION><FILE><PATH>" + source + ".missing</PATH><NAME>x</NAME></FILE></FILECOLLECTION>";
            Assert.Contains("ERR_FILETRANSFER_SAVEFILEFAILED", transfer.SaveFile(ref files));
        }

        [Fact]
        public void TheCatalogersRenditionIsSavedThroughALFileTransferWS()
        {
            string source = Path.GetTempFileName();
            File.WriteAllText(source, "thumbnail");
            string files = "<FILECOLLECTION><FILE><NAME>thumb.jpg</NAME><PATH>" + source + "</PATH><FIELDNAME>ACTUALFILE</FIELDNAME><ONMEDIASERVER>FALSE</ONMEDIASERVER></FILE></FILECOLLECTION>";
            Assert.Null(new Welbeza.WebServices.ALFILETRANSFERWS.ALFILETRANSFERWS("7", "101", Tenant, "English").SaveFile(ref files));
            string stored = Node(files, "FILECOLLECTION/FILE/PATH");
            Assert.NotEqual(source, stored);
            Assert.Equal("thumbnail", File.ReadAllText(stored));
            Assert.Equal("ACTUALFILE", Node(files, "FILECOLLECTION/FILE/FIELDNAME"));
        }
    }
}
