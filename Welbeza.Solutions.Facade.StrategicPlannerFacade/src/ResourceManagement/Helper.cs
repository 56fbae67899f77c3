/*
 * Offers static helpers for the planner's resource management. They convert between a
 * slash-separated year/month/day string and DAY, MONTH and YEAR XML elements, load the tenant's
 * solution configuration as an XPath navigator, map a solution name to a column name, and sort a
 * TreeNode hierarchy. SortTree stores the sort key selector in a static field that the recursive
 * SortChildNodes reads, so SortTree must set it first, and all callers share that field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Data;
using System.Text;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.ResourceManagement
{
    internal class Helper
    {

        /// <summary>
        /// Needs YEAR, MONTH and DAY children; if any one is missing the result is an empty string.
        /// Values are joined as given, e.g. YEAR 7, MONTH 3, DAY 1 gives "7/3/1".
        /// </summary>
        public static string ConvertDateXMLToString(XElement date)
        {
            string Dt = "";
            if (date.Element("YEAR") != null && date.Element("MONTH") != null && date.Element("DAY") != null)
            {
                Dt = date.Element("YEAR").Value + "/" + date.Element("MONTH").Value + "/" + date.Element("DAY").Value;
            }
            return Dt;
        }

        public static string ConvertStringToDateXML(string dateStr)
        {
            string[] strDate;
            // Expects year/month/day order: "a/b/c" yields
            // <DAY>c</DAY><MONTH>b</MONTH><YEAR>a</YEAR>. Fewer than three parts throws
            // IndexOutOfRangeException, and any extra parts are ignored.
            strDate = dateStr.Split(new string[] { "/" }, StringSplitOptions.None);
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<DAY>{0}</DAY><MONTH>{1}</MONTH><YEAR>{2}</YEAR>", strDate[2], strDate[1], strDate[0]);
            return sb.ToString();
        }

        private static Func<XElement, object> sortFunc;
        public static XPathNavigator GetSolutionConfigNav(string tenantName)
        {
            string CFgFile = null;
            XPathDocument XPathDOC;
            XPathNavigator nav = null;

            CFgFile = ALSolutionCommon.GetConfigurationXMLPath(tenantName, "StrategicPlanner", "", "SolutionConfiguration");
            // The configuration file is read again on every call.
            XPathDOC = new XPathDocument(CFgFile);

            nav = XPathDOC.CreateNavigator();
            return nav;
        }
        public static string GetColumnNameForSolution(string solutionName)
        {
            string columnName = "";
            // Matching is case-insensitive; any other name returns an empty string, and a null
            // name throws.
            switch (solutionName.ToUpper())
            {
                case "STRATEGICPLANNER":
                    columnName = "PLANNERPERSONALIZATION";
                    break;


            }
            return columnName;
        }

        public static string SortTree(string TreeXML, string SortAttribute)
        {
            // Every TreeNode being sorted must carry this attribute, or the key selector throws a
            // NullReferenceException.
            sortFunc = xEle => xEle.Attribute(SortAttribute).Value;
            XDocument xnDoc = XDocument.Parse(TreeXML);
            IOrderedEnumerable<XElement> v = SortChildNodes(xnDoc.Root.Elements("TreeNode"));
            if (v != null)
            {
                // Replaces all of the root's children, so anything other than TreeNode elements
                // directly under the root is dropped.
                xnDoc.Root.ReplaceNodes(v);
            }
            return xnDoc.Root.ToString();
        }

        private static IOrderedEnumerable<XElement> SortChildNodes(IEnumerable<XElement> Nodes)
        {
            // OrderBy is lazy: the foreach below runs the sort, and the caller's ReplaceNodes
            // enumerates the returned sequence again.
            var v = Nodes.OrderBy(sortFunc);
            IEnumerable<XElement> leafNodes;
            IOrderedEnumerable<XElement> sortedChildNodes;
            foreach (XElement node in v)
            {
                leafNodes = node.Elements("TreeNode");
                sortedChildNodes = null;
                if (leafNodes != null && leafNodes.Count() > 0)
                {
                    sortedChildNodes = SortChildNodes(leafNodes);
                    // A node with TreeNode children keeps only those, now sorted, and its other
                    // child nodes and text are removed. Nodes without TreeNode children are left
                    // untouched.
                    node.ReplaceNodes(sortedChildNodes);
                }
            }
            return v;
        }
    }
}
