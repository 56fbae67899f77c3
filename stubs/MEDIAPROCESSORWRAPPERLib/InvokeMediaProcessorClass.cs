// Stand-in for the COM media-processor wrapper (Interop.MEDIAPROCESSORWRAPPERLib,
// coclass InvokeMediaProcessor), a renderer/device-side program that cannot run here. It keeps
// only the members the Cataloger calls. GetInfo reads the image attributes of the file itself
// (System.Drawing); it renders nothing, and a file that is not an image reads as 0 x 0.
using System;
using System.Drawing;
using System.IO;

namespace MEDIAPROCESSORWRAPPERLib
{
    public class InvokeMediaProcessorClass
    {
        private string SourceFileName;

        public string GeneratorName;
        public int ThreadTimeout;
        public int Height;
        public int Width;
        public int Depth;
        public int DPI;

        /// <summary>
        /// Names the file to work on; the other arguments describe a rendition to generate, which
        /// this stand-in does not do.
        /// </summary>
        public void SetFileAttributes(string SourceFileName, string DestinationFileName, string DestinationFormat,
            string MacCreator, string MacType, int Height, int Width, int Depth, int DPI, int Quality, string ColorSpace)
        {
            this.SourceFileName = SourceFileName;
        }

        /// <summary>
        /// Fills Height, Width, Depth (bits per pixel) and DPI from the file.
        /// </summary>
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
