using System.Collections.Generic;

namespace Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon
{
    /// <summary>
    /// What a channel is generated with: named values (DashboardID, PageID, ChannelID,
    /// AdditionalInfo, DoExplicitGenerate) and the session in Standardparameters.
    /// </summary>
    public class InputParameters : Dictionary<string, object>
    {
        public StandardParameters Standardparameters;

        public InputParameters(int Capacity, ref StandardParameters Standardparameters)
            : base(Capacity)
        {
            this.Standardparameters = Standardparameters;
        }
    }
}
