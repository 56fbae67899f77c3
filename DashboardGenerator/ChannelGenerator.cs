/*
 * Runs each dashboard channel request on its own thread, with a semaphore limiting how many
 * generate at once. Run registers and starts a thread for a context. That thread waits for a slot,
 * finds the channel's definition by tenant and ID, and creates the channel object by reflection
 * from its TYPE. It then fills the channel's identity fields from the context input, runs it, and
 * copies its HTML, name, output parameters and error XML into the context output. Any exception
 * instead becomes error XML in the output, and the slot is released whether or not generation
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators;

namespace Welbeza.Services.WindowsService.DashboardGenerator
{
    /// <summary>
    /// Generates dashboard channels, each on its own thread, at most ThreadCount at a time.
    /// A channel is defined in the tenant's dashboard configuration
    /// ({Installed Path}{Tenant}\Dashboard\Configuration\XML\Channels.xml: CHANNELS/CHANNEL with
    /// ID, NAME, TYPE and its CONFIGURATION); TYPE names the channel class, looked up in the
    /// ChannelGenerators assemblies beside this program. Run starts a channel; WaitForAll waits
    /// until every started channel has filled its context's output.
    /// </summary>
    public class ChannelGenerator
    {
        /// <summary>
        /// Used both as the file-name prefix of the assemblies searched in CreateChannel and as the
        /// namespace prefixed to a channel's TYPE.
        /// </summary>
        public const string ChannelNamespace = "Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators";
        private readonly Semaphore ThreadSlots;
        private readonly List<Thread> ChannelThreads = new List<Thread>();

        public ChannelGenerator(int ThreadCount)
        {
            // Initial and maximum count are both ThreadCount; the Semaphore constructor throws
            // when ThreadCount is below one.
            ThreadSlots = new Semaphore(ThreadCount, ThreadCount);
        }

        public void Run(GeneratorThreadContextData Context)
        {
            // The thread waits for a slot inside GenerateChannel, so Run never blocks: with
            // ThreadCount 2 and five Run calls, five threads exist, two generate and three wait.
            Thread ChannelThread = new Thread(GenerateChannel);
            lock (ChannelThreads)
                ChannelThreads.Add(ChannelThread);
            ChannelThread.Start(Context);
        }

        public void WaitForAll()
        {
            Thread[] Threads;
            // Joining a snapshot keeps the lock free for concurrent Run calls, but threads added
            // after the snapshot are not waited for.
            lock (ChannelThreads)
                Threads = ChannelThreads.ToArray();
            foreach (Thread ChannelThread in Threads)
                ChannelThread.Join();
        }

        private void GenerateChannel(object State)
        {
            GeneratorThreadContextData Context = (GeneratorThreadContextData)State;
            // WaitOne sits outside the try, so the finally releases only a slot this thread
            // actually took.
            ThreadSlots.WaitOne();
            try
            {
                string TenantName = Context.InputData.Standardparameters.TenantName;
                string ChannelID = Convert.ToString(Context.InputData["ChannelID"]);
                XmlNode DefinitionNode = GetChannelDefinition(TenantName, ChannelID);
                if (DefinitionNode == null)
                    throw new Exception("Channel " + ChannelID + " is not defined for tenant " + TenantName);

                // GetChannelDefinition returns only CHANNEL elements, so the cast to XmlElement
                // holds.
                ChannelBase Channel = CreateChannel(((XmlElement)DefinitionNode).GetAttribute("TYPE"));
                Channel.DashboardID = Convert.ToString(Context.InputData["DashboardID"]);
                Channel.PageID = Convert.ToString(Context.InputData["PageID"]);
                Channel.ChannelID = ChannelID;
                Channel.ChannelName = ((XmlElement)DefinitionNode).GetAttribute("NAME");
                Channel.ChannelType = ((XmlElement)DefinitionNode).GetAttribute("TYPE");
                Channel.ChannelDefinitionNode = DefinitionNode;
                // For example, PageID "P1" and ChannelID "C3" give "P1_C3".
                Channel.UniqueID = Channel.PageID + "_" + ChannelID;
                // When the key is absent, DoExplicitGenerate keeps the channel's own default.
                if (Context.InputData.ContainsKey("DoExplicitGenerate"))
                    Channel.DoExplicitGenerate = Convert.ToBoolean(Context.InputData["DoExplicitGenerate"]);
                string AdditionalInfo = Context.InputData.ContainsKey("AdditionalInfo") ? Convert.ToString(Context.InputData["AdditionalInfo"]) : null;
                if (!string.IsNullOrEmpty(AdditionalInfo))
                {
                    XmlDocument AdditionalInfoDoc = new XmlDocument();
                    // A null resolver stops the document from fetching external DTDs or entities.
                    AdditionalInfoDoc.XmlResolver = null;
                    AdditionalInfoDoc.LoadXml(AdditionalInfo);
                    Channel.AdditionalInfoNode = AdditionalInfoDoc.DocumentElement;
                }

                Channel.Run(Context);

                Context.OutputData["ChannelContents"] = Channel.ChannelHTML;
                Context.OutputData["ChannelName"] = Channel.ChannelName;
                Context.OutputData["ChannelOutputParams"] = Channel.ChannelOutputParams;
                // The channel's own ErrorXML is passed on even when Run returns normally.
                Context.OutputData.ErrorXML = Channel.ErrorXML;
            }
            catch (Exception ex)
            {
                // Covers a missing definition or class, malformed AdditionalInfo and failures
                // inside the channel; output fields not yet written stay unset.
                Context.OutputData.ErrorXML = ALSolutionCommon.PrepareErrorXML(ex.Message);
            }
            finally
            {
                ThreadSlots.Release();
            }
        }

        /// <summary>
        /// The CHANNEL element of the channel in the tenant's dashboard configuration; null when
        /// the file or the channel is missing.
        /// </summary>
        public static XmlNode GetChannelDefinition(string TenantName, string ChannelID)
        {
            string DefinitionPath = ALCommon.GetSolutionConfigurationXMLPath(TenantName, "Dashboard", "Channels");
            if (!File.Exists(DefinitionPath))
                return null;
            XmlDocument DefinitionDoc = new XmlDocument();
            DefinitionDoc.XmlResolver = null;
            DefinitionDoc.Load(DefinitionPath);
            foreach (XmlElement ChannelNode in DefinitionDoc.SelectNodes("CHANNELS/CHANNEL"))
            {
                // The comparison is ordinal and case-sensitive, and the first CHANNEL with a
                // matching ID wins.
                if (ChannelNode.GetAttribute("ID") == ChannelID)
                    return ChannelNode;
            }
            return null;
        }

        /// <summary>
        /// A new channel of the named class, found in the ChannelGenerators assemblies in this
        /// program's folder.
        /// </summary>
        public static ChannelBase CreateChannel(string ChannelType)
        {
            string ProgramFolder = Path.GetDirectoryName(typeof(ChannelGenerator).Assembly.Location);
            // Every DLL whose name begins with the namespace is loaded in turn, and the first one
            // defining the class wins.
            foreach (string AssemblyPath in Directory.GetFiles(ProgramFolder, ChannelNamespace + "*.dll"))
            {
                Type ChannelClass = Assembly.LoadFrom(AssemblyPath).GetType(ChannelNamespace + "." + ChannelType);
                // Activator.CreateInstance needs a public parameterless constructor on the channel
                // class.
                if (ChannelClass != null && typeof(ChannelBase).IsAssignableFrom(ChannelClass))
                    return (ChannelBase)Activator.CreateInstance(ChannelClass);
            }
            // GenerateChannel catches this and reports it as the channel's error XML.
            throw new Exception("No channel class " + ChannelType + " in " + ProgramFolder);
        }
    }
}
