// Stand-in for CDO.MessageClass of the CDO for Windows 2000 COM interop (cdosys.dll), which no
// package registry serves. CreateMHTMLBody reads a local HTML file and packs it, with the local
// images it names in src="..." (unless suppressed), into one multipart/related MIME message.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace CDO
{
    public class MessageClass
    {
        private string m_Mime;

        public bool MimeFormatted { get; set; }

        public void CreateMHTMLBody(string URL, CdoMHTMLFlags Flags, string UserName, string Password)
        {
            string strHtmlPath = URL.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(URL).LocalPath : URL;
            string strHtml = File.ReadAllText(strHtmlPath);
            string strBoundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            string strBaseFolder = Path.GetDirectoryName(Path.GetFullPath(strHtmlPath));
            StringBuilder sb = new StringBuilder();
            sb.Append("MIME-Version: 1.0\r\n");
            sb.AppendFormat("Content-Type: multipart/related; type=\"text/html\"; boundary=\"{0}\"\r\n\r\n", strBoundary);
            sb.AppendFormat("--{0}\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: base64\r\nContent-Location: file:///{1}\r\n\r\n", strBoundary, Path.GetFileName(strHtmlPath));
            sb.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(strHtml), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            if ((Flags & CdoMHTMLFlags.cdoSuppressImages) == 0)
            {
                foreach (Match objMatch in Regex.Matches(strHtml, "src\\s*=\\s*[\"']([^\"']+)[\"']", RegexOptions.IgnoreCase))
                {
                    string strSource = objMatch.Groups[1].Value;
                    string strFile = Path.IsPathRooted(strSource) ? strSource : Path.Combine(strBaseFolder, strSource);
                    if (!File.Exists(strFile))
                    {
                        continue;
                    }
                    sb.AppendFormat("--{0}\r\nContent-Type: {1}\r\nContent-Transfer-Encoding: base64\r\nContent-Location: {2}\r\n\r\n", strBoundary, GetContentType(strFile), strSource);
                    sb.Append(Convert.ToBase64String(File.ReadAllBytes(strFile), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
                }
            }
            sb.AppendFormat("--{0}--\r\n", strBoundary);
            m_Mime = sb.ToString();
        }

        public ADODB.Stream GetStream()
        {
            ADODB.Stream objStream = new ADODB.Stream();
            objStream.WriteText(m_Mime ?? string.Empty);
            return objStream;
        }

        private static string GetContentType(string FilePath)
        {
            switch (Path.GetExtension(FilePath).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".bmp": return "image/bmp";
                case ".css": return "text/css";
                default: return "image/jpeg";
            }
        }
    }
}
