using System;
using System.IO;
using System.Text;

namespace Welbeza.Services.WindowsService.DashboardGenerator
{
    using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCacheManager;
    using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon;

    /// <summary>
    /// Generates one channel of a dashboard page for a user and writes its HTML to the user's
    /// outbox as Page_{PageID}_{ChannelID}.html:
    /// DashboardGenerator.exe TenantName UserID DashboardID PageID ChannelID [Language [AdditionalInfoXML]]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("Usage: DashboardGenerator.exe TenantName UserID DashboardID PageID ChannelID [Language [AdditionalInfoXML]]");
                return 2;
            }
            StandardParameters Session = new StandardParameters("0", args[1], args[0], args.Length > 5 ? args[5] : "English");
            CacheManager Cache = new CacheManager();
            InputParameters InputData = new InputParameters(10, ref Session);
            InputData.Add("DashboardID", args[2]);
            InputData.Add("PageID", args[3]);
            InputData.Add("ChannelID", args[4]);
            InputData.Add("AdditionalInfo", args.Length > 6 ? args[6] : null);
            InputData.Add("DoExplicitGenerate", true);

            GeneratorThreadContextData Context = new GeneratorThreadContextData(InputData, 10, Cache);
            ChannelGenerator Generator = new ChannelGenerator(1);
            Generator.Run(Context);
            Generator.WaitForAll();

            if (Context.OutputData.ErrorXML != null)
                Console.Error.WriteLine(Context.OutputData.ErrorXML);
            StringBuilder ChannelContents = Context.OutputData.ContainsKey("ChannelContents") ? (StringBuilder)Context.OutputData["ChannelContents"] : null;
            if (ChannelContents == null)
                return 1;

            string OutBoxPath = null;
            string ErrorXML = Cache.GetOutBoxPath(ref Session, ref OutBoxPath);
            if (ErrorXML != null)
            {
                Console.Error.WriteLine(ErrorXML);
                return 1;
            }
            string HTMLPath = Path.Combine(OutBoxPath, "Page_" + args[3] + "_" + args[4] + ".html");
            File.WriteAllText(HTMLPath, ChannelContents.ToString());
            Console.WriteLine(HTMLPath);
            return 0;
        }
    }
}
