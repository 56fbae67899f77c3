using System.Xml;
using Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators;
using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon;
using Xunit;
using DashboardCache = Welbeza.Services.WindowsService.DashboardGenerator.DashboardCacheManager.CacheManager;

namespace Welbeza.Tests.ChannelGenerators
{
    public class ListChannelTests
    {
        /// <summary>A channel whose search output is given, rendered as a list.</summary>
        private class GivenOutputListChannel : ChannelBase
        {
            public XmlDocument SearchOutput;
            public override void Invoke(object Context) { }
            public override void Render(object Context)
            {
                RenderListHML(ChannelDefinitionNode, SearchOutput, ref ChannelBodyHTML);
            }
        }

        private static XmlNode Xml(string Text)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(Text);
            return Doc.DocumentElement;
        }

        private static GivenOutputListChannel RunListChannel(string SearchOutputXML, string MoreColumns = "")
        {
            GivenOutputListChannel Channel = new GivenOutputListChannel();
            Channel.ChannelID = "9";
            Channel.PageID = "1";
            Channel.UniqueID = "1_9";
            Channel.ChannelType = "List";
            Channel.DoChannelContentCaching = false;
            Channel.ChannelRendition = ChannelBase.ChannelRenditionMode.OnlyContents;
            Channel.ChannelDefinitionNode = Xml("<CHANNEL><CONFIGURATION><DisplayLayout><List><Header />" +
                "<DisplayColumns><TargetObject ObjectName='ASSET' NavigationPath='ASSET'>" +
                "<Column Name='NAME' DisplayValue='Name' DisplayState='Yes' Order='1' DataType='STRING' />" + MoreColumns +
                "</TargetObject></DisplayColumns></List></DisplayLayout></CONFIGURATION></CHANNEL>");
            Channel.SearchOutput = (XmlDocument)Xml(SearchOutputXML).OwnerDocument;

            StandardParameters Session = new StandardParameters("0", "1", "WelbezaTest", "English");
            DashboardCache Cache = new DashboardCache();
            ChannelContextData Context = new ChannelContextData(new InputParameters(5, ref Session), 5, ref Cache);
            Channel.Run(Context);
            return Channel;
        }

        [Fact]
        public void ListChannel_RendersOneRowPerSearchRecord()
        {
            GivenOutputListChannel Channel = RunListChannel("<SEARCHOUTPUTXML><ASSETCOLLECTION>" +
                "<ASSET><NAME>Alpha plan</NAME></ASSET><ASSET><NAME>Beta plan</NAME></ASSET>" +
                "</ASSETCOLLECTION></SEARCHOUTPUTXML>");

            Assert.Null(Channel.ErrorXML);
            string HTML = Channel.ChannelHTML.ToString();
            Assert.Contains("Alpha plan", HTML);
            Assert.Contains("Beta plan", HTML);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(HTML, "AlternateFirstRowBar|AlternateSecondRowBar").Count);
        }

        [Fact]
        public void ListChannel_GroupsRecordsByDate()
        {
            System.Globalization.CultureInfo Culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                GivenOutputListChannel Channel = RunListChannel("<SEARCHOUTPUTXML><ASSETCOLLECTION>" +
                    "<ASSET><NAME>Alpha plan</NAME><DUEDATE><DAY>15</DAY><MONTH>11</MONTH><YEAR>2024</YEAR></DUEDATE></ASSET>" +
                    "</ASSETCOLLECTION></SEARCHOUTPUTXML>",
                    "<Column Name='DUEDATE' DisplayValue='Due' DisplayState='Yes' Order='2' DataType='DATETIME' Groupby='Yes' />");

                Assert.Null(Channel.ErrorXML);
                string HTML = Channel.ChannelHTML.ToString();
                Assert.Contains("Due: 15 November", HTML);
                Assert.Contains("Alpha plan", HTML);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = Culture;
            }
        }
    }
}
