namespace Welbeza
{
    /// <summary>
    /// The components installed on this machine, as ALCommon.GetInstallationDetails reads them.
    /// </summary>
    public class InstallationDetails
    {
        /// <summary>
        /// The solutions (web front end) are installed here.
        /// </summary>
        public bool IsSolutionMachine;
    }
}
