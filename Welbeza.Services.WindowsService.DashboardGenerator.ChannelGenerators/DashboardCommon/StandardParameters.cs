namespace Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon
{
    /// <summary>
    /// The session a dashboard is generated for: session, user, tenant and language. Channels
    /// pass it by reference to every cache manager call.
    /// </summary>
    public class StandardParameters
    {
        public string SessionID;
        public string UserID;
        public string TenantName;
        public string Language;

        public StandardParameters(string SessionID, string UserID, string TenantName, string Language)
        {
            this.SessionID = SessionID;
            this.UserID = UserID;
            this.TenantName = TenantName;
            this.Language = Language;
        }
    }
}
