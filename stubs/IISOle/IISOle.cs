// Stand-in for the IIS COM type library "IISOle" (Active DS IIS Namespace Provider), which exists
// only on Windows with IIS. It holds the MIME-map entry members that the installation tool calls.
namespace IISOle
{
    public interface IISMimeType
    {
        string Extension { get; set; }
        string MimeType { get; set; }
    }

    public class MimeMapClass : IISMimeType
    {
        public string Extension { get; set; }
        public string MimeType { get; set; }
    }
}
