using System;
using System.Security.Principal;

namespace Welbeza.Services.Engines.DAMEngine
{
    /// <summary>
    /// What CreateAndProcessJob hands to the worker thread: the job id and the caller's
    /// Windows identity, which the thread impersonates while it processes the job.
    /// </summary>
    public class ProcessJobInput
    {
        public String JobID;
        public WindowsIdentity User;
    }
}
