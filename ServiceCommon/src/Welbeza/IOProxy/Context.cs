using System;

namespace Welbeza.IOProxy
{
    /// <summary>
    /// Who asks for a file-system operation: user, session, tenant and solution, with the caller's
    /// ADDITIONALINFO XML kept for error reports.
    /// </summary>
    public class Context
    {
        public readonly UInt64 UserID;
        public readonly UInt64 SessionID;
        public readonly string TenantName;
        public readonly string SolutionName;
        public readonly string AdditionalInfo;

        public Context(UInt64 UserID, UInt64 SessionID, string TenantName, string SolutionName, string AdditionalInfo)
        {
            this.UserID = UserID;
            this.SessionID = SessionID;
            this.TenantName = TenantName;
            this.SolutionName = SolutionName;
            this.AdditionalInfo = AdditionalInfo;
        }
    }
}
