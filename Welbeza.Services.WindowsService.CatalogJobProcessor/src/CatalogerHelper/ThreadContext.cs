using System;
using System.Xml;

namespace Welbeza.Services.WindowsService.CatalogerHelper
{
    /// <summary>
    /// The state of one digital asset while it is cataloged: the cloned DIGITALASSET node that is
    /// sent to the DAM web service, the target section, and the attributes of its original,
    /// preview and thumbnail renditions.
    /// </summary>
    public class ThreadContext
    {
        public XmlNode JobNode;
        public XmlNode ClonedDigitalAssetNode;
        public string ParentDigitalAssetName;
        public ulong SectionID;
        public string str_SectionPath;
        public ulong DigitalAssetID;
        public string ContentRevisionID;
        public string TempFolderPath;
        public string MediaProcessor;
        public bool OnMediaServer;
        public bool PreviewExists;
        public bool ThumbnailExists;
        public bool UseOriginalAsPreview;

        public OriginalAttributes OriginalAttrObj = new OriginalAttributes();
        public PreviewAttributes PreviewAttrObj = new PreviewAttributes();
        public ThumbnailAttributes ThumbnailAttrObj = new ThumbnailAttributes();

        public class OriginalAttributes
        {
            public string OriginalFileName;
            public string OriginalFilePath;
            public string OriginalFileExtension;
            public string OriginalFileFormat;
            public long OriginalSize;
            public int OriginalDPI;
            public int OriginalWidth;
            public int OriginalHeight;
            public int OriginalDepth;
            public string OrgMacCreator;
            public string OrgMacType;
            public string TempOrgFilePath;
            public string IntermidiateOrgFilePath;
            public string MetadataProcessor;
        }

        public class PreviewAttributes
        {
            public string PreviewFileName;
            public string PreviewFilePath;
            public string PreviewFileExtension;
            public string PreviewFileFormat;
            public long PreviewSize;
            public int PreviewDPI;
            public int PreviewWidth;
            public int PreviewHeight;
            public int PreviewDepth;
            public string PrvMacCreator;
            public string PrvMacType;
            public string TempPrvFilePath;
            public string IntermidiatePrvFilePath;
        }

        public class ThumbnailAttributes
        {
            public string ThumbnailFileName;
            public string ThumbnailFilePath;
            public string ThumbnailFileFormat;
            public string ThumbnailGenerator;
            public long ThumbnailSize;
            public int ThumbnailDPI;
            public int ThumbnailWidth;
            public int ThumbnailHeight;
            public int ThumbnailDepth;
        }
    }
}
