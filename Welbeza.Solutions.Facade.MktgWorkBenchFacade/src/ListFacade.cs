using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    /// Builds the List XML the list pages show, from a list configuration file of the solution
    /// ({Installed Path}{Tenant}\{Solution}\Configuration\XML[\{SubFolder}]\{ListName}.xml) and a
    /// search result. The configuration names its columns as Column elements (Name, Caption,
    /// XPath relative to a row, default the Name; DataType DATE for a DAY/MONTH/YEAR value) and,
    /// on its root, RowXPath: the rows under SEARCHOUTPUTXML (default "*/*").
    /// The list is &lt;List Name&gt;&lt;Header&gt;&lt;Column Name&gt;caption...&lt;/Header&gt;
    /// &lt;Data&gt;&lt;Group&gt;&lt;Row&gt;&lt;Column Name&gt;value...&lt;/Data&gt;&lt;/List&gt;.
    /// </summary>
    public class ListFacade : BaseFacade
    {
        public ListFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        /// <summary>
        /// The text of the list's configuration file, or null when there is none.
        /// </summary>
        public string GetConfigurationXML(string SolutionName, string SubFolder, string ListName)
        {
            string strPath = GetConfigurationXMLPath(SolutionName, SubFolder, ListName);
            return File.Exists(strPath) ? File.ReadAllText(strPath) : null;
        }

        /// <summary>
        /// The list with its header and no rows; returns error XML when the list has no
        /// configuration.
        /// </summary>
        public string ReturnHeaderForEmptyList(string SolutionName, string SubFolder, string ListName, out string ListXML)
        {
            ListXML = null;
            string strConfigurationXML = GetConfigurationXML(SolutionName, SubFolder, ListName);
            if (string.IsNullOrEmpty(strConfigurationXML))
                return ALSolutionCommon.PrepareErrorXML("List configuration " + ListName + " is not found");
            XmlDocument objList = CreateList(strConfigurationXML);
            ListXML = objList.OuterXml;
            return null;
        }

        /// <summary>
        /// The list of the configuration filled with the rows of the search output
        /// (&lt;SEARCHOUTPUTXML&gt;...&lt;/SEARCHOUTPUTXML&gt;); ListXML stays null when there is no row.
        /// </summary>
        public string PrepareListXml(string ConfigurationXML, string SearchOutputXML, out string ListXML)
        {
            ListXML = null;
            try
            {
                XmlDocument objList = CreateList(ConfigurationXML);
                XPathNavigator objConfiguration = new XPathDocument(new StringReader(ConfigurationXML)).CreateNavigator();
                XPathNavigator objRoot = objConfiguration.SelectSingleNode("*");
                string strRowXPath = objRoot.GetAttribute("RowXPath", "");
                if (string.IsNullOrEmpty(strRowXPath))
                    strRowXPath = "*/*";
                XPathNavigator objOutput = new XPathDocument(new StringReader(SearchOutputXML)).CreateNavigator().SelectSingleNode("SEARCHOUTPUTXML");
                XmlNode objGroup = objList.SelectSingleNode("List/Data/Group");
                XPathNodeIterator objRows = objOutput.Select(strRowXPath);
                while (objRows.MoveNext())
                {
                    XmlElement objRow = objList.CreateElement("Row");
                    XPathNodeIterator objColumns = objConfiguration.Select("//Column");
                    while (objColumns.MoveNext())
                    {
                        string strName = objColumns.Current.GetAttribute("Name", "");
                        string strXPath = objColumns.Current.GetAttribute("XPath", "");
                        XPathNavigator objValue = objRows.Current.SelectSingleNode(string.IsNullOrEmpty(strXPath) ? strName : strXPath);
                        XmlElement objColumn = objList.CreateElement("Column");
                        objColumn.SetAttribute("Name", strName);
                        if (objValue != null)
                        {
                            if (string.Equals(objColumns.Current.GetAttribute("DataType", ""), "DATE", StringComparison.OrdinalIgnoreCase))
                            {
                                XPathNavigator objDay = objValue.SelectSingleNode("DAY");
                                XPathNavigator objMonth = objValue.SelectSingleNode("MONTH");
                                XPathNavigator objYear = objValue.SelectSingleNode("YEAR");
                                if (objDay != null && objMonth != null && objYear != null && objYear.Value.Trim().Length > 0)
                                {
                                    objColumn.SetAttribute("Year", objYear.Value);
                                    objColumn.SetAttribute("Month", objMonth.Value);
                                    objColumn.SetAttribute("Day", objDay.Value);
                                    objColumn.InnerText = ALSolutionCommon.GetFormattedDate(objDay.Value, objMonth.Value, objYear.Value);
                                }
                            }
                            else
                            {
                                objColumn.InnerText = objValue.Value;
                            }
                        }
                        objRow.AppendChild(objColumn);
                    }
                    objGroup.AppendChild(objRow);
                }
                if (objGroup.HasChildNodes)
                    ListXML = objList.OuterXml;
                return null;
            }
            catch (Exception ex)
            {
                return ALSolutionCommon.PrepareErrorXML(ex.Message);
            }
        }

        private XmlDocument CreateList(string ConfigurationXML)
        {
            XPathNavigator objConfiguration = new XPathDocument(new StringReader(ConfigurationXML)).CreateNavigator();
            XmlDocument objList = new XmlDocument();
            XmlElement objRoot = objList.CreateElement("List");
            objRoot.SetAttribute("Name", objConfiguration.SelectSingleNode("*").GetAttribute("Name", ""));
            objList.AppendChild(objRoot);
            XmlElement objHeader = objList.CreateElement("Header");
            objRoot.AppendChild(objHeader);
            XPathNodeIterator objColumns = objConfiguration.Select("//Column");
            while (objColumns.MoveNext())
            {
                XmlElement objColumn = objList.CreateElement("Column");
                objColumn.SetAttribute("Name", objColumns.Current.GetAttribute("Name", ""));
                objColumn.InnerText = objColumns.Current.GetAttribute("Caption", "");
                objHeader.AppendChild(objColumn);
            }
            XmlElement objData = objList.CreateElement("Data");
            objData.AppendChild(objList.CreateElement("Group"));
            objRoot.AppendChild(objData);
            return objList;
        }
    }
}
