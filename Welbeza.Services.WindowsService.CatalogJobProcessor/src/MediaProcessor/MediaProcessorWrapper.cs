using MEDIAPROCESSORWRAPPERLib;

namespace Welbeza.Services.MediaProcessor.ManagedMediaProcessorWrapper
{
    /// <summary>
    /// Managed counterpart of the COM media processor, used for generators marked .NET in the
    /// file formats. It does the same work as InvokeMediaProcessorClass (GetInfo reads height,
    /// width, bits per pixel and horizontal DPI of an image; a file that is not an image gives 0
    /// for each); the session and the extra information are not needed for that.
    /// </summary>
    public class MediaProcessorWrapper : InvokeMediaProcessorClass
    {
        public MediaProcessorWrapper(ulong SessionID, ulong UserID, string TenantName, string Language)
        {
        }

        public void SetFileAttributes(string SourceFileName, string DestinationFileName, string DestinationFormat,
            string MacCreator, string MacType, int Height, int Width, int Depth, int DPI, int Quality, string ColorSpace,
            string ExtraInformation)
        {
            SetFileAttributes(SourceFileName, DestinationFileName, DestinationFormat, MacCreator, MacType, Height, Width, Depth, DPI, Quality, ColorSpace);
        }
    }
}
