namespace Welbeza.Services.WindowsService.CatalogerHelper
{
    /// <summary>
    /// The renditions the Cataloger builds for a digital asset.
    /// </summary>
    public enum RenditionType
    {
        ORIGINAL,
        PREVIEW,
        THUMBNAIL
    }
}
