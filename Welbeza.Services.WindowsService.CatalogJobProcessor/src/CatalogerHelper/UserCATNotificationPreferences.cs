namespace Welbeza.Services.WindowsService.CatalogerHelper
{
    /// <summary>
    /// When the job creator wants an e-mail about a cataloging job: SendMailSettings is NEVER,
    /// ALWAYS or ONERROR, and SendMailTo the address list (none by default).
    /// </summary>
    public class UserCATNotificationPreferences
    {
        public string SendMailSettings = "NEVER";
        public string SendMailTo;
    }
}
