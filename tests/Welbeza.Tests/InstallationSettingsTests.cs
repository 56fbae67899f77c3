using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Welbeza.Tests
{
    public class InstallationSettingsTests
    {
        static string RunMain(params string[] args)
        {
            var main = typeof(Welbeza.InstallationSettings.Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            var output = new StringWriter();
            TextWriter oldOut = Console.Out;
            TextReader oldIn = Console.In;
            Console.SetOut(output);
            Console.SetIn(new StringReader(Environment.NewLine));
            try { main.Invoke(null, new object[] { args }); }
            finally { Console.SetOut(oldOut); Console.SetIn(oldIn); }
            return output.ToString();
        }

        [Theory]
        [InlineData(null)]
        [InlineData("BeforeInstallation=Maybe$AL$SHAREDDRIVEROOT=x")]
        public void PrintsUsageWithoutAPhase(string arg)
        {
            string text = RunMain(arg == null ? new string[0] : new[] { arg });
            Assert.Contains("Please pass the command line arguments.", text);
            Assert.Contains("BeforeInstallation=Yes/No", text);
        }
    }
}
