// Stand-in for the CDO for Windows 2000 COM interop (Interop.CDO, cdosys.dll), which no package
// registry serves. The MHTML body flags.
namespace CDO
{
    public enum CdoMHTMLFlags
    {
        cdoSuppressNone = 0,
        cdoSuppressImages = 1,
        cdoSuppressBGSounds = 2,
        cdoSuppressFrames = 4,
        cdoSuppressObjects = 8,
        cdoSuppressStyleSheets = 16,
        cdoSuppressAll = 31
    }
}
