/*
 * Runs the hot-fix post-installation updates and, if any exception escapes them, passes its
 * message to HotFixCommon.AbortInstaller.
 */
using System;
using HotFixCommonWorkSpace;

namespace PostInstallationUpdateForHotFix
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                ExecutePostInstallationUpdateForHotFix objExecutePostInstallationUpdateForHotFix = null;
                objExecutePostInstallationUpdateForHotFix = new ExecutePostInstallationUpdateForHotFix();
                objExecutePostInstallationUpdateForHotFix.ExcuteUpdates();


            }
            catch (Exception Ex)
            {
                // Only Ex.Message is forwarded, so the stack trace and inner exceptions are not
                // passed along.
                HotFixCommon.AbortInstaller("Aborting installer as exception occured.Exception - > " + Ex.Message);
            }

        }

    }
}
