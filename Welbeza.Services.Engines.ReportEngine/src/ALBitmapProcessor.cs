using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Welbeza.Services.Engines.ReportEngine
{
    /// <summary>
    /// Scales images for report thumbnails.
    /// </summary>
    public class ALBitmapProcessor
    {
        /// <summary>
        /// Scales SourceImage to fit Width x Height (keeping its proportions when
        /// MaintainAspectRatio is set), at the given resolution, and saves it to TargetPath in
        /// FileFormat (JPG/JPEG, PNG, GIF, BMP, TIF/TIFF; JPEG with Quality). Returns null on
        /// success with the written size in NewWidth/NewHeight, else the error message.
        /// </summary>
        public static string GenerateThumbnail(ref Bitmap SourceImage, bool MaintainAspectRatio, int Width, int Height, int Resolution, int BitDepth, int Quality, string FileFormat, string TargetPath, out int NewWidth, out int NewHeight)
        {
            NewWidth = Width;
            NewHeight = Height;
            try
            {
                if (MaintainAspectRatio && SourceImage.Width > 0 && SourceImage.Height > 0)
                {
                    double dRatio = Math.Min((double)Width / SourceImage.Width, (double)Height / SourceImage.Height);
                    NewWidth = Math.Max(1, (int)Math.Round(SourceImage.Width * dRatio));
                    NewHeight = Math.Max(1, (int)Math.Round(SourceImage.Height * dRatio));
                }
                PixelFormat objPixelFormat = BitDepth <= 24 ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb;
                using (Bitmap objThumb = new Bitmap(NewWidth, NewHeight, objPixelFormat))
                {
                    objThumb.SetResolution(Resolution, Resolution);
                    using (Graphics objGraphics = Graphics.FromImage(objThumb))
                    {
                        objGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        objGraphics.DrawImage(SourceImage, 0, 0, NewWidth, NewHeight);
                    }
                    ImageFormat objFormat = GetImageFormat(FileFormat);
                    if (objFormat.Equals(ImageFormat.Jpeg))
                    {
                        ImageCodecInfo objCodec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                        EncoderParameters objParams = new EncoderParameters(1);
                        objParams.Param[0] = new EncoderParameter(Encoder.Quality, (long)Quality);
                        objThumb.Save(TargetPath, objCodec, objParams);
                    }
                    else
                    {
                        objThumb.Save(TargetPath, objFormat);
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return null;
        }

        private static ImageFormat GetImageFormat(string FileFormat)
        {
            switch ((FileFormat ?? string.Empty).Trim('.').ToUpper())
            {
                case "PNG": return ImageFormat.Png;
                case "GIF": return ImageFormat.Gif;
                case "BMP": return ImageFormat.Bmp;
                case "TIF":
                case "TIFF": return ImageFormat.Tiff;
                default: return ImageFormat.Jpeg;
            }
        }
    }
}
