using System;

namespace Welbeza.Services.MediaProcessor
{
    /// <summary>
    /// Data handed to a media processor wrapper (e.g. CatalogerGenericQWrapper.GeneratePreviewFile):
    /// the source file, what to render it to, who asks, and the result the wrapper writes back.
    /// </summary>
    public class MediaProcessorHelper
    {
        /// <summary>
        /// Session of the user for whom the file is rendered.
        /// </summary>
        public class SessionInfo
        {
            public ulong SessionID;
            public ulong UserID;
            public string Language;
            public string TenantName;
        }

        /// <summary>
        /// Source and target of one rendition, and its outcome (ReturnValue 0 is success;
        /// otherwise ErrorMessage tells why).
        /// </summary>
        public class FileAttributes
        {
            public string CurrentFileName;
            public string DataForkName;
            public string ActualFileName;
            public string DstName;
            public string DstFormat;
            public string DstGenerationType;
            public int DstHeight;
            public int DstWidth;
            public int DstDepth;
            public int DstDPI;
            public int DstQuality;
            public string ExtraInformation;
            public string MediaProcessorFolderPath;
            public SessionInfo SessionInfoObj = new SessionInfo();
            public int ReturnValue;
            public string ErrorMessage;
        }
    }
}
