using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.XPath;
using Welbeza.Tests.DataAccessLayer;
using Welbeza.Tests.HotFixCommonWorkSpace;
using Xunit;

namespace Welbeza.Tests.DeploymentDetailsForHotFix
{
    [Collection(TestInstallation.Collection)]
    public class DeploymentDetailsTests
    {
        readonly TestInstallation m_Install;
        public DeploymentDetailsTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void MarksTheEntryOfTheInstalledVersionAsSource()
        {
            string other = "<WelbezaHotFix Order='1' OldVersionMajorNumber='60' OldVersionMinorNumber='_R13' OldVersionUpdateNumber='9' OldVersionHotFixNumber='9'/>";
            using (var setup = new HotFixSetup(m_Install.InstalledPath, other + "<WelbezaHotFix Order='2' " + HotFixSetup.Step + "/>"))
            {
                setup.SetRegistry("Major Version Number", "60");
                setup.SetRegistry("Minor Version Number", "_R14");
                setup.SetRegistry("Update Version Number", "1");
                setup.SetRegistry("HotFix Number", "0");
                // The form's Load handler does this work; the window itself needs no display.
                Type form = Assembly.Load("DeploymentDetailsForHotFix").GetType("DeploymentDetailsForHotFix.DeploymentDetailsForHotFix", true);
                form.GetMethod("MarkCurrentHotFixNodeFromHotFixXML", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(FormatterServices.GetUninitializedObject(form), null);

                var list = new XPathDocument(setup.Dir + "SASMOM HotFixes/SASMOMHotFixesList.xml").CreateNavigator();
                Assert.Equal("2", list.SelectSingleNode("//WelbezaHotFix[@Source='Yes']/@Order").Value);
                Assert.Single(list.Select("//WelbezaHotFix[@Source]").Cast<XPathNavigator>());
            }
        }
    }
}
