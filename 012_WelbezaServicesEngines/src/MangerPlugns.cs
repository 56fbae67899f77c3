namespace Welbeza.Services.Plugins.PluginManger
{
    /// <summary>
    /// The media plug-in manager (the type DynamicRendering loads by name from "PluginManager"):
    /// it holds the caller's user, session, language and tenant and whether the tenant's media
    /// server is used, for the plug-ins it runs. Only the members callers use are here.
    /// </summary>
    public class MangerPlugns
    {
        public ulong UserID;
        public ulong SessionID;
        public string Language;
        public string TenantName;
        public bool UseMediaServer;

        public MangerPlugns(ulong UserID, ulong SessionID, string Language, string TenantName, bool UseMediaServer)
        {
            this.UserID = UserID;
            this.SessionID = SessionID;
            this.Language = Language;
            this.TenantName = TenantName;
            this.UseMediaServer = UseMediaServer;
        }
    }
}
