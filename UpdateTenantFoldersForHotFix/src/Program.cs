/*
 * Entry point that creates the tenant folder updater, runs it, and passes the message of any
 * exception that escapes to HotFixCommon.AbortInstaller.
 */
using System;
using HotFixCommonWorkSpace;

namespace UpdateTenantFoldersForHotFix
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                UpdateTenantFoldersForHotFix TenantUpdator = null;
                // The constructor reads the installation version, so failures there are caught as
                // well.
                TenantUpdator = new UpdateTenantFoldersForHotFix();
                TenantUpdator.UpdateTenants();
            }
            catch(Exception ex)
            {
                HotFixCommon.AbortInstaller("Aborting installer as exception occured." +
                                             "Exception - > " + ex.Message);
            }
        }
    }
}
