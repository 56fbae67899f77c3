using System.Collections.Generic;

namespace Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon
{
    /// <summary>
    /// What a generated channel hands back: named values (ChannelContents, ChannelName,
    /// ChannelFiles, ChannelOutputParams) and, when it failed, the error XML.
    /// </summary>
    public class OutPutParameters : Dictionary<string, object>
    {
        public string ErrorXML;

        public OutPutParameters(int Capacity)
            : base(Capacity)
        {
        }
    }
}
