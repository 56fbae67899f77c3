using System;
using System.IO;
using PelneVan;
using Xunit;

namespace Welbeza.Tests.PelneVan
{
    public class TextCatalogerManagerTests : IDisposable
    {
        private readonly string Root = Path.Combine(Path.GetTempPath(), "p003_" + Guid.NewGuid().ToString("N"));

        public TextCatalogerManagerTests()
        {
            Directory.CreateDirectory(Path.Combine(Root, "Configuration", "XML"));
            File.WriteAllText(Path.Combine(Root, "Configuration", "XML", "Welbeza.xml"),
                "<Welbeza><Tenants><Tenant Name=\"Acme\"/><Tenant Name=\"Empty\"/></Tenants></Welbeza>");
            Directory.CreateDirectory(Path.Combine(Root, "Acme", "SearchableFiles", "docs"));
            File.WriteAllText(Path.Combine(Root, "Acme", "SearchableFiles", "docs", "a.html"), "<html><body><p>Hello &amp;\n  world</p></body></html>");
            File.WriteAllText(Path.Combine(Root, "Acme", "SearchableFiles", "b.bin"), "not searchable");
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }

        [Fact]
        public void PassWritesTextOfChangedSearchableFilesOnly()
        {
            TextCatalogerManager Manager = new TextCatalogerManager(Root, null, null);

            Assert.Equal(1, Manager.ProcessSearchableFilesForAllTenants());
            string TextFile = Path.Combine(Root, "Acme", "SearchableText", "docs", "a.html.txt");
            Assert.Equal("Hello & world", File.ReadAllText(TextFile));
            Assert.False(File.Exists(Path.Combine(Root, "Acme", "SearchableText", "b.bin.txt")));

            // Nothing changed since: the next pass skips the file.
            Assert.Equal(0, Manager.ProcessSearchableFilesForAllTenants());
        }

        [Fact]
        public void MissingTenantListThrows()
        {
            TextCatalogerManager Manager = new TextCatalogerManager(Path.Combine(Root, "nowhere"), null, null);
            Assert.Throws<FileNotFoundException>(() => Manager.ProcessSearchableFilesForAllTenants());
        }

        [Fact]
        public void DisposedManagerStopsThePass()
        {
            TextCatalogerManager Manager = new TextCatalogerManager(Root, null, null);
            Manager.Dispose();
            Assert.Equal(0, Manager.ProcessSearchableFilesForAllTenants());
        }
    }
}
