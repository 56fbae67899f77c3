using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace PelneVan
{
    using log4net;

    /// <summary>
    /// Builds the text catalogue that full-text search reads. For every tenant named in
    /// Configuration\XML\Welbeza.xml it takes the files under the tenant's SearchableFiles folder
    /// and writes their plain text to the same relative path under SearchableText, with ".txt"
    /// added. A file whose text is already newer than the file itself is skipped, so a pass only
    /// does the files that changed since the last one.
    /// </summary>
    public class TextCatalogerManager : IDisposable
    {
        static readonly ILog log = LogManager.GetLogger("TextCataloger");

        public const string SearchableFilesFolder = "SearchableFiles";
        public const string SearchableTextFolder = "SearchableText";
        public const string DefaultSearchableExtensions = ".txt,.csv,.xml,.htm,.html";

        private readonly string InstallationPath;
        private readonly string SharedDriveRoot;
        private readonly string[] SearchableExtensions;
        private volatile bool IsDisposed;

        /// <summary>
        /// Reads ALINSTALLATIONPATH, SHAREDDRIVEROOT and SearchableExtensions from appSettings.
        /// </summary>
        public TextCatalogerManager()
            : this(ConfigurationManager.AppSettings["ALINSTALLATIONPATH"],
                   ConfigurationManager.AppSettings["SHAREDDRIVEROOT"],
                   ConfigurationManager.AppSettings["SearchableExtensions"])
        {
        }

        /// <summary>
        /// The tenant list is read from InstallationPath; tenant folders are under SharedDriveRoot
        /// when it is set (and not the installer's unreplaced $SHAREDRIVEROOT$), else under
        /// InstallationPath.
        /// </summary>
        public TextCatalogerManager(string InstallationPath, string SharedDriveRoot, string SearchableExtensions)
        {
            this.InstallationPath = InstallationPath ?? AppDomain.CurrentDomain.BaseDirectory;
            if (string.IsNullOrEmpty(SharedDriveRoot) || SharedDriveRoot == "$SHAREDRIVEROOT$")
                SharedDriveRoot = this.InstallationPath;
            this.SharedDriveRoot = SharedDriveRoot;
            if (string.IsNullOrEmpty(SearchableExtensions))
                SearchableExtensions = DefaultSearchableExtensions;
            this.SearchableExtensions = SearchableExtensions.ToLowerInvariant().Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// One pass over all tenants. A failure in one tenant is logged and the next tenant is
        /// still processed. Returns the number of files whose text was written.
        /// </summary>
        public int ProcessSearchableFilesForAllTenants()
        {
            int Processed = 0;
            foreach (string TenantName in GetAllTenants())
            {
                if (IsDisposed)
                    break;
                try
                {
                    Processed += ProcessSearchableFilesForTenant(TenantName);
                }
                catch (Exception ex)
                {
                    log.Error("Processing failed for tenant " + TenantName + ". Error: " + ex.Message);
                }
            }
            log.Info("Searchable files processed: " + Processed);
            return Processed;
        }

        /// <summary>
        /// Tenant names from the Name attribute of every Tenant element of Welbeza.xml. A missing
        /// file throws.
        /// </summary>
        public string[] GetAllTenants()
        {
            string FileName = Path.Combine(Path.Combine(Path.Combine(InstallationPath, "Configuration"), "XML"), "Welbeza.xml");
            if (!File.Exists(FileName))
                throw new FileNotFoundException("File not found: " + FileName, FileName);

            XmlDocument TenantDoc = new XmlDocument();
            TenantDoc.XmlResolver = null;
            TenantDoc.Load(FileName);
            List<string> Tenants = new List<string>();
            foreach (XmlElement TenantNode in TenantDoc.SelectNodes("//Tenant"))
            {
                string TenantName = TenantNode.GetAttribute("Name");
                if (!string.IsNullOrEmpty(TenantName))
                    Tenants.Add(TenantName);
            }
            return Tenants.ToArray();
        }

        public string GetTenantPath(string TenantName)
        {
            return Path.Combine(SharedDriveRoot, TenantName);
        }

        /// <summary>
        /// Writes the text of each changed searchable file of the tenant. A tenant without a
        /// SearchableFiles folder has nothing to do.
        /// </summary>
        public int ProcessSearchableFilesForTenant(string TenantName)
        {
            int Processed = 0;
            string SourceFolder = Path.Combine(GetTenantPath(TenantName), SearchableFilesFolder);
            string TextFolder = Path.Combine(GetTenantPath(TenantName), SearchableTextFolder);

            if (!Directory.Exists(SourceFolder))
                return 0;

            foreach (string SourceFile in Directory.GetFiles(SourceFolder, "*", SearchOption.AllDirectories))
            {
                if (IsDisposed)
                    break;
                if (Array.IndexOf(SearchableExtensions, Path.GetExtension(SourceFile).ToLowerInvariant()) < 0)
                    continue;

                string TextFile = Path.Combine(TextFolder, SourceFile.Substring(SourceFolder.Length).TrimStart(Path.DirectorySeparatorChar, '\\', '/')) + ".txt";
                if (File.Exists(TextFile) && File.GetLastWriteTimeUtc(TextFile) >= File.GetLastWriteTimeUtc(SourceFile))
                    continue;

                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(TextFile));
                    File.WriteAllText(TextFile, ExtractText(SourceFile), Encoding.UTF8);
                    Processed++;
                }
                catch (Exception ex)
                {
                    log.Error("Text extraction failed for " + SourceFile + ". Error: " + ex.Message);
                }
            }
            log.Info("Tenant " + TenantName + ": " + Processed + " searchable file(s) cataloged.");
            return Processed;
        }

        /// <summary>
        /// Plain text of a file: markup files lose their tags and entities, and runs of white
        /// space become one space.
        /// </summary>
        public static string ExtractText(string FileName)
        {
            string Text = File.ReadAllText(FileName);
            string Extension = Path.GetExtension(FileName).ToLowerInvariant();
            if (Extension == ".xml" || Extension == ".htm" || Extension == ".html")
            {
                Text = Regex.Replace(Text, @"<(script|style)[^>]*>.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                Text = Regex.Replace(Text, "<[^>]*>", " ");
                Text = System.Net.WebUtility.HtmlDecode(Text);
            }
            return Regex.Replace(Text, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Stops a pass that is running at the next file or tenant.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
