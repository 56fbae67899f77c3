using System.Reflection;

// log4net reads its settings from the <log4net> section of PelneVan.exe.config.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
[assembly: AssemblyTitle("PelneVan")]
