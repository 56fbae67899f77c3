/*
 * Holds one channel's input parameters, output parameters, cache manager reference and optional
 * pre- and post-execute callbacks, plus an event a thread can block on through Wait until the
 * event is set.
 */
using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon;
using System.Web.UI;
using System.Threading;
namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{
    using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCacheManager;
    public class ChannelContextData
    {
        public delegate void PluginFunction(object Context);
        public readonly InputParameters InputData;
        public CacheManager Cachemanger;
        public OutPutParameters OutputData;
        public PluginFunction PreExecutefunction;
        public PluginFunction PostExecutefunction;
        /// <summary>
        /// Starts unsignaled; because it is manual-reset, once set it stays set, so every later
        /// Wait call returns at once.
        /// </summary>
        internal ManualResetEvent WaitForMe;
        public ChannelContextData(InputParameters Inputdata, int OutputParameterCapacity,ref CacheManager Cachemanger)
        {
            InputData = Inputdata;
            OutputData = new OutPutParameters(OutputParameterCapacity);
            WaitForMe = new ManualResetEvent(false);
            this.Cachemanger = Cachemanger;
        }
        
        public ChannelContextData(InputParameters Inputdata, int OutputParameterCapacity, ref CacheManager Cachemanger,ref OutPutParameters OutPutdata)
        {
            InputData = Inputdata;
            OutputData = new OutPutParameters(OutputParameterCapacity);
            WaitForMe = new ManualResetEvent(false);
            this.Cachemanger = Cachemanger;
            // The caller's output object replaces the one just allocated, so the capacity argument
            // leaves no lasting result here.
            OutputData = OutPutdata;
        }
                public void Wait()
        {
            WaitForMe.WaitOne();
        }
    }
}
