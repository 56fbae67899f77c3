using System.Xml.Linq;
using Welbeza.Services.Engines.ReportEngine;
using Xunit;

namespace Welbeza.Tests.ReportEngine
{
    public class AdHocGroupingTests
    {
        static XElement Col(string rel, string obj, string field, string group, string aggregation) =>
            new XElement("CONFIGCOLUMNS", new XElement("RELATIONSHIPNAME", rel), new XElement("OBJECTNAME", obj), new XElement("FIELDNAME", field), new XElement("FIELDDATATYPE", "STRING"),
                new XElement("GROUPBYLEVEL", group), new XElement("SORTORDER", "Ascending"), new XElement("SORTORDERLEVEL", "None"), new XElement("AGGREGATION", aggregation));

        static XElement Group(XElement[] columns, string data)
        {
            string config = new XElement("ROOT", new XElement("SearchTarget", new XAttribute("ObjectName", "ASSET"), new XAttribute("ObjectPrimaryKey", "ASSETID")),
                XElement.Parse("<SEARCHINPUT><INPUTXML><SEARCHCOLLECTION><SEARCH><TARGETENTITY><RELATIONSHIP NAME='ASSET_BUDGET'/><RELATIONSHIP NAME='ASSET_TAG'/></TARGETENTITY></SEARCH></SEARCHCOLLECTION></INPUTXML></SEARCHINPUT>"),
                new XElement("DisplayLayout", new XElement("SeriesCollection", new XElement("AdHocReportsDisplayColumns", new XElement("CONFIGCOLUMNSCOLLECTION", columns))))).ToString();
            string output = null;
            Assert.Null(new Report_Engine(1, "English", "T").GetAdHocReportGroupedDataXML(config, "<ASSETCOLLECTION>" + data + "</ASSETCOLLECTION>", ref output));
            return XElement.Parse(output);
        }

        [Fact]
        public void ABudgetSharedByTheCopiesOfOneTaggedAssetIsSummedOnce()
        {
            XElement result = Group(new[] { Col("ASSET", "ASSET", "REGION", "1", "None"), Col("ASSET_BUDGET", "BUDGET", "AMOUNT", "None", "SUM") },
                "<ASSET><ASSETID>1</ASSETID><REGION>West</REGION><ASSET_BUDGET><BUDGET><AMOUNT>10</AMOUNT></BUDGET></ASSET_BUDGET><ASSET_TAG><TAG><T>x</T></TAG><TAG><T>y</T></TAG></ASSET_TAG></ASSET>" +
                "<ASSET><ASSETID>2</ASSETID><REGION>West</REGION><ASSET_BUDGET><BUDGET><AMOUNT>10</AMOUNT></BUDGET></ASSET_BUDGET></ASSET>");
            Assert.Equal("20", result.Element("GROUPDATA").Attribute("ASSET_BUDGET.AMOUNT").Value);
        }

        [Fact]
        public void AnAssetWithTwoEqualTagsIsListedOnceInItsGroup()
        {
            XElement result = Group(new[] { Col("ASSET_TAG", "TAG", "T", "1", "None"), Col("ASSET", "ASSET", "ASSETID", "None", "None") },
                "<ASSET><ASSETID>1</ASSETID><ASSET_TAG><TAG><T>x</T></TAG><TAG><T>x</T></TAG></ASSET_TAG></ASSET>");
            Assert.Single(result.Element("GROUPDATA").Elements("ASSET"));
        }
    }
}
