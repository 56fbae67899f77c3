using System;
using System.Drawing;
using System.IO;

namespace Welbeza.Services.MediaProcessor.ManagedMediaProcessorWrapper
{
    /// <summary>
    /// Managed counterpart of the COM media processor, used for generators marked .NET in the
    /// file formats. It carries the caller's session for the generator. GetInfo reads the
    /// attributes of the file itself: height, width, bits per pixel and horizontal DPI of an
    /// image; a file that is not an image gives 0 for each.
    /// </summary>
    public class MediaProcessorWrapper
    {
        private readonly ulong SessionID;
        private readonly ulong UserID;
        private readonly string TenantName;
        private readonly string Language;
        private string SourceFileName;
        private string ExtraInformation;

        public string GeneratorName;
        public int ThreadTimeout;
        public int Height;
        public int Width;
        public int Depth;
        public int DPI;

        public MediaProcessorWrapper(ulong SessionID, ulong UserID, string TenantName, string Language)
        {
            this.SessionID = SessionID;
            this.UserID = UserID;
            this.TenantName = TenantName;
            this.Language = Language;
        }

        public void SetFileAttributes(string SourceFileName, string DestinationFileName, string DestinationFormat,
            string MacCreator, string MacType, int Height, int Width, int Depth, int DPI, int Quality, string ColorSpace,
            string ExtraInformation)
        {
            this.SourceFileName = SourceFileName;
            this.ExtraInformation = ExtraInformation;
        }

        public void GetInfo()
        {
            Height = Width = Depth = DPI = 0;
            if (!File.Exists(SourceFileName))
                throw new FileNotFoundException("File not found: " + SourceFileName, SourceFileName);
            try
            {
                using (Image objImage = Image.FromFile(SourceFileName))
                {
                    Height = objImage.Height;
                    Width = objImage.Width;
                    Depth = Image.GetPixelFormatSize(objImage.PixelFormat);
                    DPI = (int)Math.Round(objImage.HorizontalResolution);
                }
            }
            catch (Exception)
            {
                // System.Drawing cannot read the file as an image: its attributes stay 0.
            }
        }
    }
}
