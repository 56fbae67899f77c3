using System;

namespace Welbeza
{
    /// <summary>
    /// Base of the managers that work for one signed-in user of one tenant (ObjectManagerBase in
    /// the object manager, ProcessManagerClass in the process manager). It only carries the caller's
    /// context; every manager built from it works for TenantName.
    /// </summary>
    public abstract class WelbezaBase
    {
        /// <summary>
        /// Sequence number of the User who've logged-in.
        /// </summary>
        public ulong UserID { get; set; }

        /// <summary>
        /// Session of the logged-in user.
        /// </summary>
        public ulong SessionID { get; set; }

        /// <summary>
        /// Currently selected Language
        /// </summary>
        public string CurrentLanguage { get; set; }

        /// <summary>
        /// A unique string identifying a Tenant
        /// </summary>
        public string TenantName { get; set; }

        /// <summary>
        /// Sets no tenant or user context.
        /// </summary>
        public WelbezaBase()
        { }

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="TenantName">A unique string identifying a Tenant</param>
        public WelbezaBase(string TenantName)
        {
            this.TenantName = TenantName;
        }

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="UserID">Sequence number of the User who've logged-in.</param>
        /// <param name="CurrentLanguage">Currently selected Language</param>
        /// <param name="TenantName">A unique string identifying a Tenant</param>
        public WelbezaBase(ulong UserID, string CurrentLanguage, string TenantName)
        {
            this.UserID = UserID;
            this.CurrentLanguage = CurrentLanguage;
            this.TenantName = TenantName;
        }
    }
}
