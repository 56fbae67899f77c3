
namespace Welbeza.Services.WindowsService.DashboardGenerator
{
    using Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators;
    using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCacheManager;
    using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon;

    /// <summary>
    /// The context one channel is generated in by ChannelGenerator: its input (DashboardID,
    /// PageID, ChannelID, AdditionalInfo, DoExplicitGenerate and the session), the shared cache
    /// manager, and the output the generator fills (ChannelContents, ChannelName,
    /// ChannelOutputParams, ChannelFiles, ErrorXML).
    /// </summary>
    public class GeneratorThreadContextData : ChannelContextData
    {
        public GeneratorThreadContextData(InputParameters InputData, int OutputParameterCapacity, CacheManager Cachemanger)
            : base(InputData, OutputParameterCapacity, ref Cachemanger)
        {
        }
    }
}
