/*
 * Turns a channel's chart configuration XML and its search results into one Chart XML document,
 * saves it to disk, and writes HTML that embeds a .swf chart movie reading that file, optionally
 * beside the HTML of nested channels. The public RenderFlexChart stores both inputs in fields,
 * calls PrepareFlexChartData to build GraphDataXmlDoc and fill NestedChannels, builds breadcrumb
 * HTML, then calls RenderContent. RenderContent lays out nested channels, which
 * GenerateNestedChannel runs through reflection, and calls the private RenderFlexChart overload to
 * pick the movie, preprocess Gantt or executive dashboard data, save the XML and emit markup.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Configuration;
using System.Xml.XPath;
using System.Xml.Serialization;
using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon;
using Welbeza.Services.WindowsService.DashboardGenerator;

namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{ 
    /// <summary>
    /// Holds per-render state for one invoking channel. The private methods read the fields set by
    /// the public RenderFlexChart instead of taking arguments, so that method must run first.
    /// Fields such as ShowMoreLink, MaxRecordCount, MoreLinkUrl, ChannelDataCurrency and
    /// PeriodwiseQuartersXML carry results from data preparation into rendering.
    /// </summary>
    internal class ChartRendition
    {
        #region Variables

        /// <summary>
        /// Channel that owns this rendition. It supplies context data, IDs, tenant and language,
        /// and it receives the breadcrumb HTML, output parameters and error reports.
        /// </summary>
        private ChannelBase InvokerChannel;
        //This parameter will store the configuration XML
        private XmlNode iConfigurationNode;
        /// <summary>
        /// Search result document whose first child's first child holds one node per result row.
        /// PrepareFlexChartData changes it in place: it wraps row contents and removes
        /// related-object nodes once they have been read.
        /// </summary>
        private XmlDocument iSearchOutputDoc;
        // This should contain the currency associated with this data
        private string ChannelDataCurrency;
        // This contains the XML containing the data to be manipulated and displayed in the Chart.
        private XmlDocument GraphDataXmlDoc;
        //This object stores the information of any Nested channel under this one in form of Channel ID and channel additional info. 
        private Dictionary<String, String> NestedChannels;
        /// <summary>
        /// Set to true by PrepareFlexChartData when the point count hits MaxRecordCount + 1.
        /// RenderContent then adds a More link that points at MoreLinkUrl.
        /// </summary>
        private Boolean ShowMoreLink;
        /// <summary>
        /// MaxRecordCount and MoreLinkUrl come from Helper.SetMaxRecordCount through out
        /// parameters. The cap is compared with the number of Point elements in the chart, not with
        /// the number of search rows read.
        /// </summary>
        private int MaxRecordCount;
        private string MoreLinkUrl;

        /// <summary>
        /// Built in the constructor for the channel's tenant. Only its FormattingTypesXML is read
        /// here, when the flashvars string is assembled.
        /// </summary>
        public Localization LocalizationObj;
        /// <summary>
        /// Quarter definition XML that GanttChartDataModification computes from the Gantt date
        /// range. When it is non-empty, the private RenderFlexChart appends it to the Chart root
        /// just before saving.
        /// </summary>
        string PeriodwiseQuartersXML;
        #endregion

        #region Constructor

        /// <summary>
        /// InvokerChannel.MyContextData.InputData.Standardparameters must already be populated,
        /// because the tenant name is read at once to build LocalizationObj.
        /// </summary>
        public ChartRendition(ChannelBase ChannelInstance)
        {
            InvokerChannel = ChannelInstance;
            LocalizationObj = new Localization(InvokerChannel.MyContextData.InputData.Standardparameters.TenantName);
        }

        #endregion

        // This function is the entry point through which the generation of Flex Chart is started
        public void RenderFlexChart(XmlNode iConfigurationNode, XmlDocument iSearchOutputDoc, ref StringBuilder HTML)
        {
            XmlNode oChartLink = null;
            string sChartLinkHJS = null;

            // Exceptions from data preparation or rendering go to the channel's PrepareError under
            // this method name instead of reaching the caller. HTML may already hold part of the
            // table when that happens.
            try
            {
                // The parameters have the same names as the fields, so this. is needed here. The
                // fields must be assigned before PrepareFlexChartData and the later private
                // methods run, because they read the fields directly.
                this.iConfigurationNode = iConfigurationNode;
                this.iSearchOutputDoc = iSearchOutputDoc;
                // A fresh dictionary for each render. PrepareFlexChartData fills it, and
                // RenderContent uses its count to choose between the chart-only, side-by-side and
                // grid layouts.
                NestedChannels = new Dictionary<String, String>();
                /*
                 * The below function reads the config XML and the search Output to come up with a uniform XML that can be fed to any
                 * chart types
                 */
                PrepareFlexChartData(out GraphDataXmlDoc);
                // PrepareFlexChartData always appends a BreadCrumb element, so what decides this
                // branch is whether a BREADCRUMB column gave it any text.
                oChartLink = GraphDataXmlDoc.SelectSingleNode("Chart/BreadCrumb");
                if (oChartLink != null && !string.IsNullOrEmpty(oChartLink.InnerText))
                {
                    // Each render that produces a breadcrumb assigns a new StringBuilder to the
                    // channel, which replaces any breadcrumb HTML set earlier.
                    InvokerChannel.ChannelBreadCrumbHTML = new StringBuilder(255);
                    if (oChartLink.Attributes["HandlerJavaScript"] != null && !string.IsNullOrEmpty(oChartLink.Attributes["HandlerJavaScript"].Value))
                    {
                        sChartLinkHJS = oChartLink.Attributes["HandlerJavaScript"].Value;
                        // A handler that contains the literal Javascript: gets a default cursor
                        // and any other handler gets a pointer cursor. The match is
                        // case-sensitive, so a handler starting with lowercase javascript: takes
                        // the pointer branch.
                        if (sChartLinkHJS.Contains("Javascript:"))
                        {
                            InvokerChannel.ChannelBreadCrumbHTML.Append("<a class=\"TextLink\"  onclick=\"" + sChartLinkHJS + "\" style=\"cursor:default\">" + oChartLink.InnerXml.Trim() + "</a>");
                        }
                        else
                        {
                            InvokerChannel.ChannelBreadCrumbHTML.Append("<a class=\"TextLink\"  onclick=\"" + sChartLinkHJS + "\" style=\"cursor:pointer\">" + oChartLink.InnerXml.Trim() + "</a>");
                        }
                    }
                    else
                    {
                        sChartLinkHJS = "";
                        // Without a handler the breadcrumb is a plain span. InnerXml is used
                        // untrimmed here, while the link branches trim it.
                        InvokerChannel.ChannelBreadCrumbHTML.Append("<span class=\"TextLink\"> "+ oChartLink.InnerXml+" </span>");
                    }
                    // After the breadcrumb has become HTML, its element is removed from the chart
                    // document, so the saved chart XML does not carry it in this branch.
                    oChartLink.ParentNode.RemoveChild(oChartLink);
                }
                else if (iConfigurationNode.SelectSingleNode("CONFIGURATION/DisplayLayout/AddtionalInfo/BreadCrumbText") != null)
                {
                    // Used when the data gave no breadcrumb text. The configured BreadCrumbText
                    // becomes a link whose onclick calls SwitchChannelContents with that text, the
                    // channel's refresh div ID and its UniqueID.
                    oChartLink = iConfigurationNode.SelectSingleNode("CONFIGURATION/DisplayLayout/AddtionalInfo/BreadCrumbText");
                    InvokerChannel.ChannelBreadCrumbHTML = new StringBuilder(255);
                    InvokerChannel.ChannelBreadCrumbHTML.Append("<a class=\"TextLink\"  onclick=\"SwitchChannelContents(this,'" + oChartLink.InnerText+"','Div_Channel_Refresh_" + InvokerChannel.UniqueID + "','" + InvokerChannel.UniqueID + "','');\" style=\"cursor:default\">" + oChartLink.InnerText.Trim() + "</a>");              
                }
                /*
                 * This is function that renders the Chart and sends the XML to the Chart
                 */
                RenderContent(ref GraphDataXmlDoc, ref HTML);

            }
            catch (Exception Ex)
            {
                InvokerChannel.PrepareError(Ex, null, "RenderFlexChart");
            }
        }

        /// <summary>
        /// Copies the configured List/Header attributes onto oHeaderNode, then adds a Column
        /// element for each displayed column from the TargetObject, each RelatedEntity and each
        /// RelatedFacet, in that order. DisplayLayout, List/Header and List/DisplayColumns are
        /// dereferenced without checks, so they must exist. This order is only the starting order,
        /// since PrepareFlexChartData re-sorts the columns by their Order attribute.
        /// </summary>
        private void PrepareListHeader(XmlDocument ParentDocumnet, XmlNode iConfigurationNode, XmlNode oHeaderNode)
        {
            XmlNode oListNode, oColumnsNode, oObjectNode;
            XmlNodeList RelatedObjectList;

            oListNode = iConfigurationNode.SelectSingleNode("CONFIGURATION/DisplayLayout");
            XmlNode oListProperty = oListNode.SelectSingleNode("List/Header");
            foreach (XmlAttribute oAttributeNode in oListProperty.Attributes)
            {
                ((XmlElement)oHeaderNode).SetAttribute(oAttributeNode.Name, oAttributeNode.InnerText);
            }
            oColumnsNode = oListNode.SelectSingleNode("List/DisplayColumns");
            oObjectNode = oColumnsNode.SelectSingleNode("TargetObject");
            // Only columns marked DisplayState='Yes' are copied. Each one carries the ObjectName
            // and NavigationPath of its source, so that rows can later be matched through
            // Helper.SearchObjectElement.
            if (oObjectNode != null)
                PrepareHeaderColumns(ParentDocumnet, oHeaderNode, oObjectNode.SelectNodes("Column[@DisplayState='Yes']"), ((XmlElement)oObjectNode).GetAttribute("ObjectName"), ((XmlElement)oObjectNode).GetAttribute("NavigationPath"));

            RelatedObjectList = oColumnsNode.SelectNodes("RelatedEntities/RelatedEntity");
            // SelectNodes returns an empty list when nothing matches, so a missing RelatedEntities
            // or RelatedFacets section simply adds no columns.
            if (RelatedObjectList != null)
            {
                foreach (XmlNode oRelatedObject in RelatedObjectList)
                    PrepareHeaderColumns(ParentDocumnet, oHeaderNode, oRelatedObject.SelectNodes("Column[@DisplayState='Yes']"), ((XmlElement)oRelatedObject).GetAttribute("ObjectName"), ((XmlElement)oRelatedObject).GetAttribute("NavigationPath"));
            }

            RelatedObjectList = oColumnsNode.SelectNodes("RelatedFacets/RelatedFacet");
            if (RelatedObjectList != null)
            {
                foreach (XmlNode oRelatedObject in RelatedObjectList)
                    PrepareHeaderColumns(ParentDocumnet, oHeaderNode, oRelatedObject.SelectNodes("Column[@DisplayState='Yes']"), ((XmlElement)oRelatedObject).GetAttribute("ObjectName"), ((XmlElement)oRelatedObject).GetAttribute("NavigationPath"));
            }
        }
        
        /// <summary>
        /// Builds one Column element in ParentDocumnet for each configured column. All attributes
        /// are copied as text. UrlParam and JavaScriptParam children are deep-imported, because
        /// they belong to the configuration's document and cannot be appended across documents.
        /// ObjectName and NavigationPath are set last, so they overwrite any attribute of the same
        /// name copied before.
        /// </summary>
        private void PrepareHeaderColumns(XmlDocument ParentDocumnet, XmlNode oHeaderNode, XmlNodeList iColumnsList, string sObjectName, string sNavigationPath)
        {
            foreach (XmlNode oColumnNode in iColumnsList)
            {
                XmlElement oColumnElement = ParentDocumnet.CreateElement("Column");

                foreach (XmlAttribute oAttributeNode in oColumnNode.Attributes)
                {
                    oColumnElement.SetAttribute(oAttributeNode.Name, oAttributeNode.InnerText);
                }
                if (oColumnNode.SelectSingleNode("UrlParam") != null)
                {
                    XmlNode oUrlParameter = ParentDocumnet.ImportNode(oColumnNode.SelectSingleNode("UrlParam"), true);
                    oColumnElement.AppendChild(oUrlParameter);
                }
                if (oColumnNode.SelectSingleNode("JavaScriptParam") != null)
                {
                    XmlNode oJavaScriptParameter = ParentDocumnet.ImportNode(oColumnNode.SelectSingleNode("JavaScriptParam"), true);
                    oColumnElement.AppendChild(oJavaScriptParameter);
                }
                oColumnElement.SetAttribute("ObjectName", sObjectName);
                oColumnElement.SetAttribute("NavigationPath", sNavigationPath);
                oHeaderNode.AppendChild(oColumnElement);
            }
        }

        /// <summary>
        /// Builds the Chart document. It gathers display columns, picks the point mode, walks every
        /// search row and column to fill Points and the title, subtitle, footer and breadcrumb
        /// nodes, then appends settings and localized strings. If present, it copies the executive
        /// dashboard configuration. Finally it extracts nested channel IDs and strips helper
        /// attributes from points. The out parameter writes the field of the same name through the
        /// caller.
        /// </summary>
        private void PrepareFlexChartData(out XmlDocument GraphDataXmlDoc)
        {
            int iColumnCount = 0;
            XmlNode oColumnsNode = null;
            XmlNode oObjectNode = null;
            string sColumn_DisplayName = null;
            string sColumn_DisplayValue = null;
            string sColumn_UIType = null;
            string sColumn_DataType = null;
            string sColumnValueData = null;
            string sLocalDisplayTextID = null;
            string sSeparator = null;
            XmlNode oColumnInfoNode = null;
            XmlNode oNodeWithChannelID = null;
            string sTarget = null;
            string sNavigationUrl = null;
            string sFilePath = null;
            string[] sValueArray = null;
            XmlNodeList oColumnListNode = null;
            // Every fixed child of the Chart root is created here and appended at the end in a set
            // order, so each one is present even when empty. ChannelLink elements are the
            // exception: they are appended to the root during the row loop.
            XmlElement oColumn, oActionNode, oStandardParameter, oCurrencySetting, oPoints, oTitle, oChannelLink, oTempProcessing, oSubTitle, oFiscalYearSetting,
                oDateSetting, oNumberSetting, oBreadCrumb, oFooter, oChartSettingNode, oChartDataModel, oLocalizationStrings;
            XmlElement oPointNode = null;
            XmlNode oLocalizationLabel;
            bool IsAdditionalFilterColumns = false;
            bool IsGroupInLabel = false;
            bool bAddNormalPoint = true;
            bool bIsRelatedObject = false;
            bool bMaxRecordsReached = false;
            XmlElement oValueXMLNodeElement = null;
            XmlElement oPointCachedElement = null;
            DateTime dDateValue;

            GraphDataXmlDoc = new XmlDocument();
            oChartSettingNode = GraphDataXmlDoc.CreateElement("Chart");
            oChartDataModel = GraphDataXmlDoc.CreateElement("ChartSetting");
            oCurrencySetting = GraphDataXmlDoc.CreateElement("CurrencySetting");
            oDateSetting = GraphDataXmlDoc.CreateElement("DateSetting");
            oNumberSetting = GraphDataXmlDoc.CreateElement("NumberSetting");
            oFiscalYearSetting = GraphDataXmlDoc.CreateElement("FiscalYearSetting");
            oBreadCrumb = GraphDataXmlDoc.CreateElement("BreadCrumb");
            oTitle = GraphDataXmlDoc.CreateElement("Title");
            oSubTitle = GraphDataXmlDoc.CreateElement("SubTitle");
            oStandardParameter = GraphDataXmlDoc.CreateElement("StandardParam");
            oPoints = GraphDataXmlDoc.CreateElement("Points");
            oFooter = GraphDataXmlDoc.CreateElement("Footer");
            oActionNode = GraphDataXmlDoc.CreateElement("HandlerJavaScript");
            oChannelLink = GraphDataXmlDoc.CreateElement("ChannelLink");
            // Scratch element used only to parse the attribute string from
            // Helper.PrepareNavigationDetails as XML. It is never attached to the chart.
            oTempProcessing = GraphDataXmlDoc.CreateElement("TempHandlerJavaScript");
            oLocalizationStrings = GraphDataXmlDoc.CreateElement("LocalizationStrings");

            // Temporary holder for the header columns. It is emptied at the sort step and never
            // attached to the chart document.
            oColumnsNode = GraphDataXmlDoc.CreateElement("DisplayColumns");
            PrepareListHeader(GraphDataXmlDoc, iConfigurationNode, oColumnsNode);

            /*Need to get this flag. isLabelDisplay is needed since we need only the column having a label value to be displayed as label in the graph.*/
            oColumnListNode = oColumnsNode.SelectNodes("Column[@CellType='GROUPBY']");

            // Point mode. A GROUPBY column means one Point per row, and rows with the same group
            // value merge. Otherwise a LABEL column means one Point per row, and rows with the
            // same label merge. With neither, a new Point is made for every column of every row.
            // The first such column gets Order 0 before the sort. The column loop relies on it
            // being handled before the row's value columns, because it may swap oPointNode for an
            // existing point.
            if (oColumnListNode.Count > 0)
            {
                ((XmlElement)oColumnListNode[0]).SetAttribute("Order", "0");
                IsAdditionalFilterColumns = true;
                IsGroupInLabel = true;
                bAddNormalPoint = false;
            }
            else
            {
                oColumnListNode = oColumnsNode.SelectNodes("Column[@CellType='LABEL']");
                if (oColumnListNode.Count > 0)
                {
                    ((XmlElement)oColumnListNode[0]).SetAttribute("Order", "0");
                    IsAdditionalFilterColumns = true;
                    IsGroupInLabel = false;
                    bAddNormalPoint = true;
                }
            }

            // Every Column is read back and ordered by its Order attribute through
            // Helper.GetSortedNodeListByAttribute. RemoveAll then clears the holder, and the row
            // loop works only from the sorted list.
            oColumnListNode = oColumnsNode.SelectNodes("Column");
            /*	The column have 6 attributes Name, Display, NavigationPath, Order,CellType, and DisplayName. The below statement performs a sort function based on attribute.*/
            oColumnListNode = Helper.GetSortedNodeListByAttribute(oColumnListNode, "Order");
            oColumnsNode.RemoveAll();

            //Prepare Standard Parameter node
            oStandardParameter.InnerText = Helper.GetEncryptedStandardParameters(InvokerChannel);

            Helper.PrepareCurrencySetting(InvokerChannel, oCurrencySetting);

            Helper.PrepareDateSetting(InvokerChannel, oDateSetting);

            Helper.PrepareNumberSetting(InvokerChannel, oNumberSetting);

            Helper.PrepareFiscalYearSetting(InvokerChannel, oFiscalYearSetting);

            // Also updates InvokerChannel through ref. The MaxRecordCount set here is the cap
            // checked after each pass over a row.
            Helper.SetMaxRecordCount(iConfigurationNode, ref InvokerChannel, out MaxRecordCount, out MoreLinkUrl);

            // Walks the rows found under the first child of the search document's first child, so
            // the result document must have that root, container and rows shape.
            foreach (XmlNode oObjectInfoNode in iSearchOutputDoc.FirstChild.FirstChild.ChildNodes)
            {
                // This code is required for SaaS as each search result row is not enclosed in the entity tag names like 'PROGRAM' or 'CAMPAIGN'. So enclosing them with the same.
                if (oObjectInfoNode.OuterXml.IndexOf("TempSearchRecord") < 0)
                {
                    // A row whose markup lacks TempSearchRecord gets its contents wrapped in an
                    // element with the row's own name. For example,
                    // <CAMPAIGN><NAME>x</NAME></CAMPAIGN> becomes
                    // <CAMPAIGN><CAMPAIGN><NAME>x</NAME></CAMPAIGN></CAMPAIGN>, which gives the
                    // row an inner entity element of its own name. This rewrites the caller's
                    // search document.
                    oObjectInfoNode.InnerXml = "<" + oObjectInfoNode.Name + ">" + oObjectInfoNode.InnerXml + "</" + oObjectInfoNode.Name + ">";
                }
                iColumnCount++;
                // Repeats the same row while Helper.SearchObjectElement reports a related object.
                // The result for the last column handled in a pass decides both whether to repeat
                // and which node is removed, and removing it lets the next pass find the following
                // related object.
                do
                {
                    oPointCachedElement = null;

                    // In the group and label modes one Point is created per pass and shared by all
                    // columns. Without those modes a Point is created inside the column loop
                    // instead.
                    if (IsAdditionalFilterColumns)
                    {
                        oPointNode = GraphDataXmlDoc.CreateElement("Point");
                    }
                    sValueArray = null;
                    sLocalDisplayTextID = null;
                    foreach (XmlNode oColumnNode in oColumnListNode)
                    {
                        if (IsAdditionalFilterColumns == false)
                        {
                            oPointNode = GraphDataXmlDoc.CreateElement("Point");
                        }
                        oColumn = (XmlElement)oColumnNode;
                        sColumn_DisplayName = oColumn.GetAttribute("Name");
                        sColumn_DisplayValue = oColumn.GetAttribute("DisplayValue");
                        sLocalDisplayTextID = oColumn.GetAttribute("DisplayTextID");
                        // A DisplayTextID replaces DisplayValue with a localized string from
                        // ALResource. DisplayValue becomes the attribute name on points and the
                        // text used for title, subtitle and slice labels.
                        if (!string.IsNullOrEmpty(sLocalDisplayTextID))
                            sColumn_DisplayValue = Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName,InvokerChannel.MyContextData.InputData.Standardparameters.Language,sLocalDisplayTextID);
                        // Finds the column's source element in the row by NavigationPath and
                        // ObjectName. If this row lacks that object, the column is skipped, and
                        // whatever the shared Point already holds stays as it is.
                        bIsRelatedObject = Helper.SearchObjectElement(oObjectInfoNode, oColumn.GetAttribute("NavigationPath"), oColumn.GetAttribute("ObjectName"), out oObjectNode);
                        if (oObjectNode != null)
                        {
                            sColumn_DataType = oColumn.GetAttribute("DataType");
                            sColumn_UIType = oColumn.GetAttribute("UIType");
                            // File-type columns are found as a descendant FIELDNAME whose text
                            // equals the column name, and FILEIMAGE later reads the PATH sibling
                            // of that FIELDNAME. Every other column is the direct child element
                            // named after the column.
                            if (sColumn_UIType.ToUpper().Contains("FILE"))
                            {
                                oColumnInfoNode = oObjectNode.SelectSingleNode("descendant::FIELDNAME[text()='" + sColumn_DisplayName + "']");
                            }
                            else
                            {
                                oColumnInfoNode = oObjectNode.SelectSingleNode(sColumn_DisplayName);
                            }
                    	
                            if (oColumnInfoNode != null)
                            {
                                sColumnValueData = "";
                                sValueArray = null;
                                sValueArray = null;
                                sSeparator = null;

                                // Turns the raw field into display text by DataType.
                                // sColumnValueData was just reset to empty, so a branch that sets
                                // nothing leaves an empty value rather than the previous column's
                                // value.
                                switch (sColumn_DataType.ToUpper())
                                {
                                    // Takes the currency from the CURRENCY child and the value
                                    // from the AMOUNT child. The currency goes into the class-wide
                                    // ChannelDataCurrency, where the last one seen wins, and
                                    // GenerateNestedChannel later adds it to nested channel
                                    // headers.
                                    case "CURRENCY":
                                        if (oColumnInfoNode.SelectSingleNode("CURRENCY") != null)
                                            ChannelDataCurrency = oColumnInfoNode.SelectSingleNode("CURRENCY").InnerText;
                                        if (oColumnInfoNode.SelectSingleNode("AMOUNT") != null)
                                            sColumnValueData = oColumnInfoNode.SelectSingleNode("AMOUNT").InnerText;
                                        break;

                                    case "DATETIME":
                                        // Helper.PrepareDate needs at least three child nodes. The
                                        // result is written as a four-digit year, two-digit month
                                        // and two-digit day joined by slashes. With fewer children
                                        // the value stays empty.
                                        if (oColumnInfoNode.ChildNodes.Count >= 3)
                                        {
                                            dDateValue = Helper.PrepareDate(oColumnInfoNode);
                                            sColumnValueData = dDateValue.ToString("yyyy") + "/" + dDateValue.ToString("MM") + "/" + dDateValue.ToString("dd");
                                        }

                                        break;

                                    case "FLOAT":
                                        if (!string.IsNullOrEmpty(oColumnInfoNode.InnerText))
                                        {
                                            // A FLOAT is formatted by Helper.GetFormattedFloat
                                            // with the channel's context data. An empty field
                                            // leaves the value empty.
                                            sColumnValueData = Helper.GetFormattedFloat(ref InvokerChannel.MyContextData, oColumnInfoNode.InnerText);
                                        }

                                        break;

                                    case "INTEGER":
                                        // An INTEGER is passed through as raw text with no
                                        // formatting.
                                        sColumnValueData = oColumnInfoNode.InnerText;
                                        break;

                                    case "NUMBER":
                                        // An empty NUMBER passes through as an empty string. A
                                        // non-empty one is formatted by
                                        // Helper.GetFormattedNumericField using the channel's
                                        // context data.
                                        if (!string.IsNullOrEmpty(oColumnInfoNode.InnerText))
                                        {
                                            sColumnValueData = Helper.GetFormattedNumericField(ref InvokerChannel.MyContextData,oColumnInfoNode.InnerText);
                                        }
                                        else
                                            sColumnValueData = oColumnInfoNode.InnerText;
                                        break;

                                    default:

                                        // Any other data type goes through the cache manager's
                                        // ConvertDelimiterSeparatorToSeparator with a comma, and
                                        // the sSeparator output becomes the value. For
                                        // ACTIVITYTYPE fields, the $ALP$ marker in that output
                                        // becomes a hyphen.
                                        InvokerChannel.MyContextData.Cachemanger.ConvertDelimiterSeparatorToSeparator(oColumnInfoNode.InnerText, "," ,ref sSeparator, ref sValueArray, false, ref InvokerChannel.MyContextData.InputData.Standardparameters);
                                        if (oColumnInfoNode.Name == "ACTIVITYTYPE")
                                        {
                                            sSeparator = sSeparator.Replace("$ALP$", "-");
                                        }
                                        sColumnValueData = sSeparator;
                                        break;
                                }

                                // A second pass by UI type can replace the data-type result.
                                // FILEIMAGE uses an image path built from the PATH sibling, PATH
                                // turns $ALP$ into a spaced hyphen, and TREEVIEW and MULTISELECT
                                // run the comma conversion again on the already converted value.
                                switch (sColumn_UIType.ToUpper())
                                {
                                    case "FILEIMAGE":
                                        sFilePath = null;
                                        // FILEIMAGE needs a PATH element beside the matched
                                        // FIELDNAME. Its text goes to PrepareImagePath, and the
                                        // returned sFilePath replaces the value.
                                        InvokerChannel.MyContextData.Cachemanger.PrepareImagePath(oColumnInfoNode.ParentNode.SelectSingleNode("PATH").InnerText, ref sFilePath, ref InvokerChannel.MyContextData.InputData.Standardparameters);
                                        sColumnValueData = sFilePath;
                                        break;

                                    case "PATH":
                                        sColumnValueData = sColumnValueData.Replace("$ALP$", " - ");
                                        break;

                                    case "TREEVIEW":
                                    case "MULTISELECT":
                                        sValueArray = null;
                                        sSeparator = null;
                                        InvokerChannel.MyContextData.Cachemanger.ConvertDelimiterSeparatorToSeparator(sColumnValueData, ",", ref sSeparator, ref sValueArray , false, ref InvokerChannel.MyContextData.InputData.Standardparameters);

                                        sColumnValueData = sSeparator;
                                        break;

                                    default:
                                        break;
                                }
                                sNavigationUrl = null;
                                // Only columns with a Url attribute get navigation.
                                // Helper.PrepareNavigationDetails returns an attribute list, which
                                // is parsed by wrapping it in an Action element. For example,
                                // onclick="f()" target="_blank" gives f() and _blank. When both
                                // onclick and href are present, href wins because it is read
                                // second. A malformed attribute string throws and ends in
                                // PrepareError.
                                if (oColumn.HasAttribute("Url"))
                                {
                                    sNavigationUrl = Helper.PrepareNavigationDetails(oColumn, oObjectInfoNode, ref InvokerChannel).ToString();
                                    if (sNavigationUrl != null)
                                    {
                                        oTempProcessing.InnerXml = "<Action " + sNavigationUrl + " ></Action>";

                                        if (oTempProcessing.SelectSingleNode("Action").Attributes["onclick"] != null)
                                            sNavigationUrl = oTempProcessing.SelectSingleNode("Action").Attributes["onclick"].Value;

                                        if (oTempProcessing.SelectSingleNode("Action").Attributes["href"] != null)
                                            sNavigationUrl = oTempProcessing.SelectSingleNode("Action").Attributes["href"].Value;

                                        if (oTempProcessing.SelectSingleNode("Action").Attributes["target"] != null)
                                            sTarget = oTempProcessing.SelectSingleNode("Action").Attributes["target"].Value;
                                    }
                                }

                                // CellType decides where the value goes. GROUPBY and LABEL may
                                // swap in an existing point with the same key, so later columns of
                                // the row add to it. TEXT and DATA add an attribute named after
                                // the display value. DATAXML nests raw XML, SLICE builds pie
                                // slices, and the remaining cases fill the chart-level title,
                                // subtitle, footer, breadcrumb and channel links.
                                switch (oColumn.GetAttribute("CellType"))
                                {
                                    case "GROUPBY":
                                        if (IsGroupInLabel)
                                        {
                                            // Helper.GetXpathValueString turns the group value
                                            // into an XPath literal for the lookup. A match means
                                            // this row merges into the earlier point instead of
                                            // starting a new one.
                                            oPointCachedElement = (XmlElement)oPoints.SelectSingleNode("Point[@GroupBy=" + Helper.GetXpathValueString(sColumnValueData) + "]");
                                        }
                                        if (oPointCachedElement == null)
                                        {
                                            // GroupBy keeps the raw value for later lookups and is
                                            // stripped from every point at the end. The attribute
                                            // named after the display value holds the same value
                                            // for the chart.
                                            oPointNode.SetAttribute("GroupBy", sColumnValueData);  //This attribute will contain the value for grouping
                                            oPointNode.SetAttribute(XmlConvert.EncodeLocalName(sColumn_DisplayValue), sColumnValueData);
                                        }
                                        else
                                        {
                                            oPointNode = oPointCachedElement;
                                        }
                                        // AppendChild on a node already in Points moves it to the
                                        // end. So a merged group point moves to the last position
                                        // each time a row joins it, and merges never raise the
                                        // point count checked against MaxRecordCount.
                                        oPoints.AppendChild(oPointNode);
                                        break;

                                    case "LABEL":
                                        // Labels merge only in label mode. In group mode the label
                                        // is just set on the current point. This case does not
                                        // append the point: a later TEXT, DATA or SLICE column of
                                        // the row appends it.
                                        if (bAddNormalPoint)
                                        {
                                            oPointCachedElement = (XmlElement)oPoints.SelectSingleNode("Point[@Label=" + Helper.GetXpathValueString(sColumnValueData) + "]");
                                        }
                                        if (oPointCachedElement == null)
                                        {
                                            oPointNode.SetAttribute("Label", sColumnValueData);
                                        }
                                        else
                                        {
                                            oPointNode = oPointCachedElement;
                                        }
                                        if (!string.IsNullOrEmpty(sNavigationUrl))
                                            oPointNode.SetAttribute("HandlerJavaScript", sNavigationUrl);
                                        if (sTarget != null)
                                            oPointNode.SetAttribute("Target", sTarget);
                                        break;

                                    case "TEXT":
                                    case "DATA":
                                        // XmlConvert.EncodeLocalName turns the display value into
                                        // a valid XML name, so Total Spend becomes
                                        // Total_x0020_Spend. A link goes in the same name plus
                                        // Link. On a merged label point, a later row with the same
                                        // label overwrites this attribute rather than adding to
                                        // it.
                                        oPointNode.SetAttribute(XmlConvert.EncodeLocalName(sColumn_DisplayValue), sColumnValueData);
                                        if (!string.IsNullOrEmpty(sNavigationUrl))
                                            oPointNode.SetAttribute(XmlConvert.EncodeLocalName(sColumn_DisplayValue) + "Link", sNavigationUrl);
                                        oPoints.AppendChild(oPointNode);
                                        break;

                                    case "DATAXML":
                                        // The field's inner XML is copied under an element named
                                        // after the encoded display value, with an optional Link
                                        // attribute. The element is added to the point, but the
                                        // point itself is not appended to Points here.
                                        oValueXMLNodeElement = GraphDataXmlDoc.CreateElement(XmlConvert.EncodeLocalName(sColumn_DisplayValue));
                                        oValueXMLNodeElement.InnerXml = oColumnInfoNode.InnerXml;
                                        if (!string.IsNullOrEmpty(sNavigationUrl))
                                            oValueXMLNodeElement.SetAttribute("Link", sNavigationUrl);
                                        oPointNode.AppendChild(oValueXMLNodeElement);
                                        break;

                                    case "SLICE":
                                        // This case is specific to the chart Pie Chart
                                        // Converting null string to empty string
                                        if (string.IsNullOrEmpty(sColumnValueData))
                                            sColumnValueData = "0";

                                        // Updating the label attribute
                                        if (!oPointNode.HasAttribute("Label"))
                                            oPointNode.SetAttribute("Label", sColumn_DisplayValue);

                                        //Checking if the point is populated already
                                        if (oPointCachedElement == null)
                                        {
                                            // If the Point is not already populated then creating the Point
                                            oPointNode.SetAttribute("YValue", sColumnValueData);
                                            // A new slice's handler is rewritten from
                                            // SwitchChannelContents to DisplayChannel. ChannelID
                                            // and ChannelAdditionalInfo are kept on the point so
                                            // the nested channel can be registered after the loop,
                                            // and then they are stripped.
                                            if (!string.IsNullOrEmpty(sNavigationUrl))
                                                sNavigationUrl = sNavigationUrl.Replace("SwitchChannelContents", "DisplayChannel");
                                            if (oColumn.HasAttribute("ChannelID"))
                                                oPointNode.SetAttribute("ChannelID", oColumn.GetAttribute("ChannelID"));
                                            if (oColumn.HasAttribute("ChannelAdditionalInfo"))
                                                oPointNode.SetAttribute("ChannelAdditionalInfo", oColumn.GetAttribute("ChannelAdditionalInfo"));
                                            oPointNode.SetAttribute("HandlerJavaScript", sNavigationUrl);
                                            if (sTarget != null)
                                                oPointNode.SetAttribute("Target", sTarget);
                                            oPoints.AppendChild(oPointNode);
                                        }
                                        else
                                        {
                                            // Replacing the Y value of the point with the Total of Previous and Current value
                                            sColumnValueData = Convert.ToString(Convert.ToDouble(oPointCachedElement.GetAttribute("YValue")) + Convert.ToDouble(sColumnValueData));

                                            // Setting the value as the new Y value
                                            oPointNode.SetAttribute("YValue", sColumnValueData);

                                            // setting to empty to ensure that the point is not created again
                                            oPointCachedElement = null;
                                        }
                                        break;

                                    case "BREADCRUMB":
                                        // Dots in the breadcrumb value become spaces, so Q1.Plan
                                        // becomes Q1 Plan. Each row overwrites the text, so the
                                        // last row with this column wins.
                                        if (sColumnValueData.Contains("."))
                                        {
                                            oBreadCrumb.InnerText = sColumnValueData.Replace('.', ' ');
                                        }
                                        else
                                        {
                                            oBreadCrumb.InnerText = sColumnValueData;
                                        }
                                        oBreadCrumb.SetAttribute("HandlerJavaScript", sNavigationUrl);
                                        if (sTarget != null)
                                            oBreadCrumb.SetAttribute("Target", sTarget);
                                        break;

                                    case "NESTEDCHANNELLINK":
                                        // This will used as a link which can show other channel for the same entity
                                        oChannelLink = GraphDataXmlDoc.CreateElement("ChannelLink");
                                        if (sNavigationUrl != null)
                                            sNavigationUrl = sNavigationUrl.Replace("SwitchChannelContents", "DisplayChannel");
                                        if (oColumn.HasAttribute("ChannelID"))
                                            oChannelLink.SetAttribute("ChannelID", oColumn.GetAttribute("ChannelID"));
                                        if (oColumn.HasAttribute("ChannelAdditionalInfo"))
                                            oChannelLink.SetAttribute("ChannelAdditionalInfo", oColumn.GetAttribute("ChannelAdditionalInfo"));
                                        oChannelLink.SetAttribute("HandlerJavaScript", sNavigationUrl);
                                        oChartSettingNode.AppendChild(oChannelLink);
                                        break;

                                    case "TITLE":
                                        // A display value that contains a colon acts as a prefix
                                        // for the row value, so Region: plus East gives Region:
                                        // East. Otherwise only the display value is used, and the
                                        // row value is ignored. Later rows overwrite earlier ones.
                                        if (sColumn_DisplayValue.Contains(":"))
                                        {
                                            oTitle.InnerText = sColumn_DisplayValue + sColumnValueData;
                                        }
                                        else
                                        {
                                            oTitle.InnerText = sColumn_DisplayValue;
                                        }
                                        oTitle.SetAttribute("HandlerJavaScript", sNavigationUrl);
                                        if (sTarget != null)
                                            oTitle.SetAttribute("Target", sTarget);
                                        break;

                                    case "SUBTITLE":
                                        if (sColumn_DisplayValue.Contains(":"))
                                        {
                                            oSubTitle.InnerText = sColumn_DisplayValue + sColumnValueData;
                                        }
                                        else
                                        {
                                            oSubTitle.InnerText = sColumn_DisplayValue;
                                        }
                                        oSubTitle.SetAttribute("HandlerJavaScript", sNavigationUrl);
                                        if (sTarget != null)
                                            oSubTitle.SetAttribute("Target", sTarget);
                                        break;

                                    case "FOOTER":
                                        // Footer text is the row value itself, and like the title
                                        // a later row overwrites an earlier one.
                                        oFooter.InnerText = sColumnValueData;
                                        oFooter.SetAttribute("HandlerJavaScript", sNavigationUrl);
                                        if (sTarget != null)
                                            oFooter.SetAttribute("Target", sTarget);
                                        break;

                                    default:
                                        break;
                                }
                            }

                        }
                    }

                    // After each pass, exactly MaxRecordCount + 1 points means more data exists.
                    // The extra point is removed, ShowMoreLink is set, and both loops stop. With
                    // MaxRecordCount 5, the sixth new point triggers this and five remain.
                    if (oPoints.ChildNodes.Count == MaxRecordCount + 1)
                    {
                        ShowMoreLink = true;
                        oPoints.RemoveChild(oPoints.ChildNodes[oPoints.ChildNodes.Count - 1]);
                        bMaxRecordsReached = true;
                        break;
                    }

                    // Removes the related-object node that was just read, so the next pass over
                    // the same row finds the next one. The change to the search document is
                    // permanent.
                    if (bIsRelatedObject)
                    {
                        oObjectNode.ParentNode.RemoveChild(oObjectNode);
                    }
                } while (bIsRelatedObject);

                if (bMaxRecordsReached)
                    break;
            }

            //Prepare Localization Strings
            foreach (XmlNode oKeys in iConfigurationNode.SelectNodes("CONFIGURATION/DisplayLayout/LocalizationStrings/*"))
            {
                // Each child of the configured LocalizationStrings becomes an element of the same
                // name. Its text is the ALResource string looked up with that name as the key; the
                // configured text is not used.
                oLocalizationLabel = GraphDataXmlDoc.CreateElement(oKeys.Name);
                oLocalizationLabel.InnerText = Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, oKeys.Name);
                oLocalizationStrings.AppendChild(oLocalizationLabel);
            }

            // The Chart root is attached to the document only after this block. The Chart/...
            // XPath lookups below and in later methods work only from this point on.
            oChartSettingNode.AppendChild(oChartDataModel);
            oChartSettingNode.AppendChild(oCurrencySetting);
            oChartSettingNode.AppendChild(oDateSetting);
            oChartSettingNode.AppendChild(oNumberSetting);
            oChartSettingNode.AppendChild(oFiscalYearSetting);
            oChartSettingNode.AppendChild(oBreadCrumb);
            oChartSettingNode.AppendChild(oTitle);
            oChartSettingNode.AppendChild(oSubTitle);
            oChartSettingNode.AppendChild(oStandardParameter);
            oChartSettingNode.AppendChild(oPoints);
            oChartSettingNode.AppendChild(oFooter);
            oChartSettingNode.AppendChild(oLocalizationStrings);
            GraphDataXmlDoc.AppendChild(oChartSettingNode);        

            // When the search output holds EXECUTIVEDASHBOARDCONFIG, its inner XML is copied into
            // a new element of the same name under Chart, without the source element's attributes.
            // AddGetDataBasedOnDate then stamps AddDataCall on that copy.
            if (iSearchOutputDoc.DocumentElement.SelectSingleNode("EXECUTIVEDASHBOARDCONFIG")!=null)
            {
                XmlElement oExecDashboardConfig = null;
                oExecDashboardConfig = (XmlElement)iSearchOutputDoc.DocumentElement.SelectSingleNode("EXECUTIVEDASHBOARDCONFIG");
                XmlElement oChartExecDash = null;
                oChartExecDash = GraphDataXmlDoc.CreateElement("EXECUTIVEDASHBOARDCONFIG");
                oChartExecDash.InnerXml = oExecDashboardConfig.InnerXml;
                GraphDataXmlDoc.DocumentElement.AppendChild(oChartExecDash);

                AddGetDataBasedOnDate(ref GraphDataXmlDoc);
            }

            //This logic is to identify the nested channel related information.
            //The redirection in any search channel is made to a list based channel or a form based channel.
            //In a list based channel, all the information is under ChannelLink node. 
            //In charts, we need to have different logic to identify the nested channel ids and channel additional info.
            oNodeWithChannelID = oPoints.SelectSingleNode("Point[@ChannelID]");
            // If any point has a ChannelID, which only SLICE sets, only the first such point's
            // channel is registered and ChannelLink elements stay in place. Otherwise each
            // distinct ChannelID from the ChannelLink elements is registered, with the first
            // occurrence winning, and all ChannelLink nodes are removed.
            if (oNodeWithChannelID != null)
            {
                NestedChannels.Add(oNodeWithChannelID.Attributes["ChannelID"].Value, oNodeWithChannelID.Attributes["ChannelAdditionalInfo"] != null ? oNodeWithChannelID.Attributes["ChannelAdditionalInfo"].Value : null);
            }
            else
            {
                foreach (XmlNode oChannelLinkNode in oChartSettingNode.SelectNodes("ChannelLink"))
                {
                    if (!NestedChannels.ContainsKey(oChannelLinkNode.Attributes["ChannelID"].Value))
                    {
                        NestedChannels.Add(oChannelLinkNode.Attributes["ChannelID"].Value, oChannelLinkNode.Attributes["ChannelAdditionalInfo"] != null ? oChannelLinkNode.Attributes["ChannelAdditionalInfo"].Value : null);
                    }
                }
                foreach (XmlNode oChannelLinkNode in oChartSettingNode.SelectNodes("ChannelLink"))
                {
                    oChannelLinkNode.ParentNode.RemoveChild(oChannelLinkNode);
                }

            }

            //Removing all unwanted attributes
            foreach (XmlNode oPointNodes in oPoints.ChildNodes)
            {
                ((XmlElement)oPointNodes).RemoveAttribute("ChannelID");
                ((XmlElement)oPointNodes).RemoveAttribute("ChannelAdditionalInfo");
                ((XmlElement)oPointNodes).RemoveAttribute("GroupBy");
            }
        }
 
        /// <summary>
        /// Writes the channel body as an outer table: a chart cell, a nested channel cell, an
        /// optional second row and an optional More link. Nested channels are generated before the
        /// chart so their source XML paths can go into the chart's flashvars. With 0 nested
        /// channels only the chart appears. With 1, a 69% cell follows the chart. With 2, the
        /// second channel gets a row below. With 3 or more, a grid appears and no chart is
        /// rendered.
        /// </summary>
        private void RenderContent(ref XmlDocument GraphDataXmlDoc, ref StringBuilder HTML)
        {
            string fileNtfsPath = null;
            string fileVirHddPath = null;
            string virHddFilePath = null;
            string sDataXmlNtfsPath = null;

            // Column count for the grid used with three or more nested channels. In that branch
            // each cell is 100 / 3 = 33 percent, by integer division.
            int intColumns = 3; // the columns to be used for a row has to be set here
            int i = 0;
            // To store the list of files to be sent to the Client
            XmlNode oListedFiles = GraphDataXmlDoc.CreateElement("ChannelFiles");
            XmlNode listedFile = null;

            int iColumnWidth = 100;
            Boolean bIsRowClosed = true;
            StringBuilder sbChartOutbox = new StringBuilder(512);
            StringBuilder sbNestedChannels = new StringBuilder(512);
            StringBuilder sbSecondRow = new StringBuilder(512);
            string sFirstChannelID = null;
            string SourceXmlPath = null;
            List<String> listSourceXmlPath = new List<String>();
            
            // This function prepare the channel message as specified in input XML
            Helper.PreapareChannelMessage(InvokerChannel, iSearchOutputDoc);
            
            HTML.Append("<div>");
            HTML.Append("<table cellpadding=\"0\" cellspacing=\"3\" style=\"width: 100%\" >");
            HTML.Append("<tr>");
            if (NestedChannels.Count >= 3)
            {
                if (NestedChannels.Count < intColumns)
                {
                    iColumnWidth = 100 / NestedChannels.Count;
                }
                else
                {
                    iColumnWidth = 100 / intColumns;
                }
                sbNestedChannels.Append("<td valign=\"top\" style=\"width: " + iColumnWidth + "%\" >");
                sbNestedChannels.Append("<div id='Div_Nested_Channels_" + InvokerChannel.UniqueID + "' >");
                sbNestedChannels.Append("<table valign=\"top\" cellpadding=\"0\" cellspacing=\"2\" style=\"width: 100%\" >");
                foreach (string sChannelID in NestedChannels.Keys)
                {
                    listedFile = null;
                    SourceXmlPath = null;
                    // A row opens when i is a multiple of 3 and closes when i mod 3 is 2. With 4
                    // channels, cells 0 to 2 fill the first row and cell 3 sits alone in a second
                    // row, which is closed after the loop by the bIsRowClosed check.
                    if ((i % intColumns) == 0)
                    {
                        sbNestedChannels.Append("<tr>");
                        bIsRowClosed = false;
                    }
                    sbNestedChannels.Append("<td valign=\"top\" style=\"width: " + iColumnWidth + "%\" >");
                    // An entry that points back to the invoking channel, or has null additional
                    // info, is not generated but still gets an empty cell.
                    if (sChannelID != InvokerChannel.ChannelID)
                    {
                        if (NestedChannels[sChannelID] != null)
                            GenerateNestedChannel(sChannelID, NestedChannels[sChannelID], ref sbNestedChannels, out listedFile, out SourceXmlPath);
                    }
                    if (listedFile != null)
                        oListedFiles.AppendChild(GraphDataXmlDoc.ImportNode(listedFile, true));
                    if (SourceXmlPath != null)
                        listSourceXmlPath.Add(SourceXmlPath);
                    sbNestedChannels.Append("</td>");
                    if ((i % intColumns) == (intColumns - 1))
                    {
                        sbNestedChannels.Append("</tr>");
                        bIsRowClosed = true;
                    }
                    i++;
                }
                if (!bIsRowClosed)
                {
                    sbNestedChannels.Append("</tr>");
                }
                sbNestedChannels.Append("</table>");
                sbNestedChannels.Append("</div>");
                sbNestedChannels.Append("</td>");
            }
            else if (NestedChannels.Count == 1 || NestedChannels.Count == 2)
            {

                // With one or two nested channels, only the first key enumerated is rendered
                // beside the chart, in a 69% cell. Its ID is kept in sFirstChannelID so the
                // second-row code can pick the other key.
                sbNestedChannels.Append("<td valign=\"top\" style=\"width: 69%\" >");
                sbNestedChannels.Append("<div id='Div_Nested_Channels_" + InvokerChannel.UniqueID + "' >");
                foreach (string sChannelID in NestedChannels.Keys)
                {
                    listedFile = null;
                    SourceXmlPath = null;
                    
                    if (sChannelID != InvokerChannel.ChannelID)
                    {
                        if (NestedChannels[sChannelID] != null)
                            GenerateNestedChannel(sChannelID, NestedChannels[sChannelID], ref sbNestedChannels, out listedFile, out SourceXmlPath);
                    }

                    if (listedFile != null)
                        oListedFiles.AppendChild(GraphDataXmlDoc.ImportNode(listedFile, true));
                    if (SourceXmlPath != null)
                        listSourceXmlPath.Add(SourceXmlPath);
                    sFirstChannelID = sChannelID;
                    break;
                }
                sbNestedChannels.Append("</div>");
                sbNestedChannels.Append("</td>");
            }

            // The chart is rendered only when there are fewer than three nested channels and the
            // cache manager's GetOutBoxPath returns null. In that case fileVirHddPath, filled by
            // the same call, is the folder where the chart XML is saved, and the browser path is
            // DestinationImagePath/UserID/.
            if (NestedChannels.Count < 3)
            {
                sbChartOutbox.Append("<td>");
                fileNtfsPath = InvokerChannel.MyContextData.Cachemanger.GetOutBoxPath(ref InvokerChannel.MyContextData.InputData.Standardparameters, ref fileVirHddPath);
                if (fileNtfsPath == null)
                {
                    virHddFilePath = InvokerChannel.MyContextData.Cachemanger.DestinationImagePath + "/" + InvokerChannel.MyContextData.InputData.Standardparameters.UserID + "/";
                    // sDataXmlNtfsPath stays null when no chart is rendered, and it is passed to
                    // Helper.PrepareFileinputXml as null.
                    RenderFlexChart(fileVirHddPath, virHddFilePath, ref GraphDataXmlDoc, ref sbChartOutbox, ref listSourceXmlPath, out sDataXmlNtfsPath);
                }
                sbChartOutbox.Append("</td>");
            }

            // The chart cell is written before the nested channel cell, so the chart sits on the
            // left even though the nested channels were generated first.
            HTML.Append(sbChartOutbox);
            HTML.Append(sbNestedChannels);
            HTML.Append("</tr>");

            // With exactly two nested channels, the one not shown beside the chart goes into a
            // full-width row below. Its width style uses iColumnWidth, which is still its default
            // of 100 here.
            if (NestedChannels.Count == 2)
            {
                sbSecondRow.Append("<tr>");
                sbSecondRow.Append("<td colspan='2' valign=\"top\" style=\"width: " + iColumnWidth + "%\" >");
                sbSecondRow.Append("<div id='Div_Nested_Channels_" + InvokerChannel.UniqueID + "' >");
                foreach (string sChannelID in NestedChannels.Keys)
                {
                    if (sChannelID != sFirstChannelID)
                    {
                        listedFile = null;
                        SourceXmlPath = null;

                        if (sChannelID != InvokerChannel.ChannelID)
                        {
                            if (NestedChannels[sChannelID] != null)
                                GenerateNestedChannel(sChannelID, NestedChannels[sChannelID], ref sbSecondRow, out listedFile, out SourceXmlPath);
                        }
                        if (listedFile != null)
                            oListedFiles.AppendChild(GraphDataXmlDoc.ImportNode(listedFile, true));
                        if (SourceXmlPath != null)
                            listSourceXmlPath.Add(SourceXmlPath);
                        break;

                    }
                }
                sbSecondRow.Append("</div>");
                sbSecondRow.Append("</td>");
                sbSecondRow.Append("</tr>");
                HTML.Append(sbSecondRow.ToString());
            }
            // The More link points at MoreLinkUrl from Helper.SetMaxRecordCount, uses the
            // localized More_Shared text, and opens in the same window.
            if (ShowMoreLink)
            {
                HTML.Append("<tr>");
                HTML.Append("<td>");
                HTML.Append("<table cellpadding=\"0\" cellspacing=\"5\" style=\"width: 100%\">");
                HTML.Append("<tr>");
                HTML.Append("<td align=\"right\" class=\"Text\">");
                HTML.Append("<a Target=\"_self\" href=\"" + MoreLinkUrl + "\">" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "More_Shared") + "</a>");
                
                HTML.Append("</td>");
                HTML.Append("</tr>");
                HTML.Append("</table>");
                HTML.Append("</td>");
                HTML.Append("</tr>");
            }
            HTML.Append("</table>");
            HTML.Append("</div>");
            // Runs after all markup is written and hands the saved chart XML path, the collected
            // nested channel files and the search output to Helper.PrepareFileinputXml for the
            // channel.
            Helper.PrepareFileinputXml(InvokerChannel, sDataXmlNtfsPath, oListedFiles, iSearchOutputDoc);
        }
        
        
        /// <summary>
        /// Finishes the chart XML, saves it under a new GUID file name and writes the embed markup.
        /// The GUID is the object ID, and with a Chart_ prefix it is also the chart ID and wrapper
        /// div ID, so several charts on one page get distinct IDs. The file is saved at
        /// FileNtfsPath\guid.xml, and the movie gets FileVirtualPath + guid.xml. The size defaults
        /// to 322 by 263 and ChartType defaults to PieChart; DisplayLayout can override both.
        /// </summary>
        private void RenderFlexChart(string FileNtfsPath, string FileVirtualPath, ref XmlDocument GraphDataXmlDoc, ref StringBuilder HTML, ref List<String> SourceXmlPathList, out string DataXmlNtfsPath)
        {
            XmlElement oChartSettingNode = null;
            XmlElement oChartLayoutNode = null;
            XmlNode oInputDataSeriesCol2 = null;
            String sFileName, sDataXmlFileName, sDataXmlFilePath;
            int iWidth, iHeight, iFlashWidth, iFlashHeight;
            System.Guid DataXmlFileNameGuid;
            String FlashVarString;
            DataXmlFileNameGuid = Guid.NewGuid();
            sDataXmlFileName = DataXmlFileNameGuid.ToString();
            DataXmlNtfsPath = FileNtfsPath + @"\" + sDataXmlFileName + ".xml";
            sDataXmlFilePath = FileVirtualPath + sDataXmlFileName + ".xml";
            iWidth = 322;  //Set in default value
            iHeight = 263;//Set in default value
            String ChartType = "PieChart";//Set in default value

            //Populate Chart Level Attributes
            int i = 0;
            oChartSettingNode = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/ChartSetting");
            oChartLayoutNode = (XmlElement)iConfigurationNode.SelectSingleNode("CONFIGURATION/DisplayLayout");
            oChartSettingNode.SetAttribute("ChartID", "Chart_" + sDataXmlFileName);
            if (oChartLayoutNode.HasAttribute("Width"))
            {
                // Convert.ToInt16 caps Width and Height at 32767. A non-numeric value throws, and
                // the public entry point's catch reports it.
                iWidth = Convert.ToInt16(oChartLayoutNode.GetAttribute("Width"));
            }
            if (oChartLayoutNode.HasAttribute("Height"))
            {
                iHeight = Convert.ToInt16(oChartLayoutNode.GetAttribute("Height"));
            }
            if (oChartLayoutNode.HasAttribute("ChartType"))
            {
                ChartType = oChartLayoutNode.GetAttribute("ChartType");
            }
            oChartSettingNode.SetAttribute("ChartType", ChartType);
            // A configured SeriesCollection is deep-copied unchanged under the Chart root.
            oInputDataSeriesCol2 = oChartLayoutNode.SelectSingleNode("SeriesCollection");
            if (oInputDataSeriesCol2 != null)
            {
                GraphDataXmlDoc.SelectSingleNode("Chart").AppendChild(GraphDataXmlDoc.ImportNode(oInputDataSeriesCol2, true));
            }
            // Each chart type picks the movie and the size passed to it. Gantt uses the full size
            // and reshapes the points. EXECUTIVEDASHBOARD sets redirect URLs and switches to the
            // no-data movie at height 437 when CheckIfDataPresent finds nothing. Any other type
            // uses FlexChart.swf at a reduced size, so 322 by 263 becomes 300 by 198.
            switch (ChartType.ToUpper())
            {
                case "GANTTCHART":
                    if (oChartLayoutNode.HasAttribute("ShowSlider"))
                    {
                        oChartSettingNode.SetAttribute("ShowSlider", oChartLayoutNode.GetAttribute("ShowSlider"));
                    }
                    // Fetch Gantt Chart application
                    sFileName = "FlexGanttChart.swf";

                    iFlashWidth = iWidth;
                    iFlashHeight = iHeight;

                    // Process to do data indentaion as per the parent id and Child Ids
                    GanttChartDataModification(ref GraphDataXmlDoc);
                    break;
                    
                case "EXECUTIVEDASHBOARD":
                    SetRedirectURLsForCharts(ref GraphDataXmlDoc, sDataXmlFileName, sDataXmlFilePath);
                    Boolean bDataPresent = true;
                    bDataPresent = CheckIfDataPresent(GraphDataXmlDoc);
                    if (bDataPresent)
                    {
                        sFileName = "ExecDashboard.swf";
                    }
                    else
                    {
                        iHeight = 437;
                        sFileName = "ExecDashboard_NoData.swf";
                    }
                    iFlashWidth = iWidth;
                    iFlashHeight = iHeight;
                    break;

                default:
                    if (oChartLayoutNode.HasAttribute("ShowLegends"))
                    {
                        oChartSettingNode.SetAttribute("ShowLegends", oChartLayoutNode.GetAttribute("ShowLegends"));
                    }
                    //By default FlexChart.swf will be used for rendering the charts
                    sFileName = "FlexChart.swf";
                    //Added width and reduced to show the chart in the center of given coloumn.
                    //Calculated manually to show the charts in the ceter of the colomn.
                    iFlashWidth = iWidth - 22; 
                    iFlashHeight = iHeight - 65;
                    break;
            }

            // A ChartFileName attribute on the layout overrides the movie chosen above, whatever
            // the chart type.
            if (oChartLayoutNode.HasAttribute("ChartFileName"))
            {
                sFileName = oChartLayoutNode.GetAttribute("ChartFileName");
            }

            // The Width and Height attributes in the XML are the inner movie size. The object and
            // div below use the full iWidth and iHeight.
            oChartSettingNode.SetAttribute("Width", iFlashWidth.ToString());
            oChartSettingNode.SetAttribute("Height", iFlashHeight.ToString());
            oChartSettingNode.SetAttribute("TenantName", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName);
            
            // Point handlers that pass this as the first argument get the chart ID literal
            // instead. For example, DisplayChannel(this,'x') becomes
            // DisplayChannel('Chart_<guid>','x').
            foreach (XmlNode oPointNode in GraphDataXmlDoc.SelectNodes("Chart/Points/Point"))
            {
                if (((XmlElement)oPointNode).HasAttribute("HandlerJavaScript"))
                {
                    ((XmlElement)oPointNode).SetAttribute("HandlerJavaScript", ((XmlElement)oPointNode).GetAttribute("HandlerJavaScript").Replace("this,", "'Chart_" + sDataXmlFileName + "',"));
                }
            }

            // The quarter XML is appended as raw inner XML of the root, so it must be well-formed.
            // Only the Gantt path sets it, and the field keeps its value for any later render on
            // the same instance.
            if (!string.IsNullOrEmpty(PeriodwiseQuartersXML))
            {
                GraphDataXmlDoc.DocumentElement.InnerXml += PeriodwiseQuartersXML;
            }
            // Saving happens after every edit to the chart document. Changes made after this point
            // would not reach the file the movie loads.
            GraphDataXmlDoc.Save(DataXmlNtfsPath);

            // flashvars holds query-string pairs. SourceXmlPath is this chart's XML, and
            // SourceXmlPath0, SourceXmlPath1 and so on are nested channel outputs in the order
            // they were collected.
            FlashVarString = "SourceXmlPath=" + sDataXmlFilePath;

            for (i = 0; i < SourceXmlPathList.Count; i++)
            {
                FlashVarString = FlashVarString + ("&SourceXmlPath" + i.ToString() + "=" + SourceXmlPathList[i]);
            }
            // The executive dashboard embed passes the tenant, chart ID and formatting types,
            // allows full screen, and sets allowScriptAccess to samedomain. Other chart types pass
            // localized label strings as well, and set allowScriptAccess to always.
            if (ChartType.ToUpper() == "EXECUTIVEDASHBOARD")
            {
                FlashVarString = FlashVarString + ("&TenantName=" +  InvokerChannel.MyContextData.InputData.Standardparameters.TenantName);
                FlashVarString = FlashVarString + ("&ChartID=Chart_" + sDataXmlFileName);
                FlashVarString = FlashVarString + ("&ChartFormattingTypesXML=" + LocalizationObj.FormattingTypesXML);
                HTML.Append("<div id=\"Chart_" + sDataXmlFileName + "\" style=\"width: " + iWidth + "px;height:" + iHeight + "px\" >");
                HTML.Append("<object id=\"" + sDataXmlFileName + "\" type='application/x-shockwave-flash' width=\"" + iWidth + "px\"  height=\"" + iHeight + "px\"  data=\"/" + InvokerChannel.MyContextData.InputData.Standardparameters.TenantName + "/Common/Swf/" + sFileName + "\">");
                HTML.Append("<param name=\"movie\" value=\"/" + InvokerChannel.MyContextData.InputData.Standardparameters.TenantName + "/Common/Swf/" + sFileName + "\" />");
                HTML.Append("<param name=\"bgcolor\" value=\"#FFFFFF\" />");
                HTML.Append("<param name=\"wmode\" value=\"opaque\" />");
                HTML.Append("<param name=\"allowScriptAccess\" value=\"samedomain\" />");
                HTML.Append("<param name=\"flashvars\" value=\"" + FlashVarString + "\" />");
                HTML.Append("<param name=\"allowFullScreen\" value=\"true\" />");
                HTML.Append("</object>");
                HTML.Append("</div>");
            }
            else
            {
                FlashVarString = FlashVarString + ("&ChartFormattingTypesXML=" + LocalizationObj.FormattingTypesXML);
                FlashVarString = FlashVarString + ("&PieVariable=" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "DB_Pie_Label_Shared"));
                FlashVarString = FlashVarString + ("&BarVariable=" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "DB_Bar_Label_Shared"));
                FlashVarString = FlashVarString + ("&GridVariable=" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "DB_List_Label_Shared"));
                FlashVarString = FlashVarString + ("&LabelVariable=" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "Label_Shared"));
                FlashVarString = FlashVarString + ("&YValueVariable=" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "DB_YValue"));
                FlashVarString = FlashVarString + ("&GridViewVariable=" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "DB_GridView_Shared"));
                FlashVarString = FlashVarString + ("&BarChartVariable=" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "DB_BarChart_Shared"));
                FlashVarString = FlashVarString + ("&PieChartVariable=" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "DB_PieChart_Shared"));

                HTML.Append("<div id=\"Chart_" + sDataXmlFileName + "\" style=\"width: " + iWidth + "px;height:" + iHeight + "px\" >");
                HTML.Append("<object id=\"" + sDataXmlFileName + "\" type='application/x-shockwave-flash' width=\"" + iWidth + "px\"  height=\"" + iHeight + "px\"  data=\"/" + InvokerChannel.MyContextData.InputData.Standardparameters.TenantName + "/Common/Swf/" + sFileName + "\">");
                HTML.Append("<param name=\"movie\" value=\"/" + InvokerChannel.MyContextData.InputData.Standardparameters.TenantName + "/Common/Swf/" + sFileName + "\" />");
                HTML.Append("<param name=\"bgcolor\" value=\"#FFFFFF\" />");
                HTML.Append("<param name=\"wmode\" value=\"opaque\" />");
                HTML.Append("<param name=\"allowScriptAccess\" value=\"always\" />");
                HTML.Append("<param name=\"flashvars\" value=\"" + FlashVarString + "\" />");
                HTML.Append("</object>");
                HTML.Append("</div>");
            }
            // Appends the virtual XML path to the channel's ChannelOutputParams. That is the same
            // key name GenerateNestedChannel reads from a nested channel's output as
            // SourceXmlPath.
            InvokerChannel.ChannelOutputParams.Append(sDataXmlFilePath);
        }   
             
        /// <summary>
        /// Runs another channel synchronously through reflection. It loads the DashboardGenerator
        /// assembly, creates a ChannelGenerator with argument 1, builds InputParameters with
        /// dashboard, page, nested channel ID, additional info and DoExplicitGenerate, and wraps
        /// them with the shared cache manager in a GeneratorThreadContextData. It then calls Run
        /// and WaitForAll and reads the output. The HTML is appended to HTML, and files and output
        /// path go to the outs, which stay null on failure.
        /// </summary>
        private void GenerateNestedChannel(String NestedChannelID, String ChannelAdditionalInfo, ref StringBuilder HTML, out XmlNode ChannelFileNode, out string SourceXmlPath)
        {
            StringBuilder sbNestedChannel = null;
            ChannelFileNode = null;
            string sNestedChannelName = null;
            string sCurrencyLabel = null;
            SourceXmlPath = null;
            try
            {
                //Get the Type information and create instance of class
                System.Reflection.Assembly ThisAssembly = System.Reflection.Assembly.Load("DashboardGenerator");
                Type AppType = ThisAssembly.GetType("Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerator");

                object NestedChannelObject = AppType.InvokeMember("ChannelGenerator", System.Reflection.BindingFlags.CreateInstance, null, null, new Object[] { 1 });

                //Prepare Input parameters required for channel
                InputParameters InputData = new InputParameters(10, ref InvokerChannel.MyContextData.InputData.Standardparameters);
                InputData.Add("DashboardID", InvokerChannel.DashboardID);
                InputData.Add("PageID", InvokerChannel.PageID);
                InputData.Add("ChannelID", NestedChannelID);
                InputData.Add("AdditionalInfo", ChannelAdditionalInfo);
                InputData.Add("DoExplicitGenerate", InvokerChannel.DoExplicitGenerate);

                //Prepare Thread Context data for the channel
                //Also pass the cache manager context here
                Type ContextType = ThisAssembly.GetType("Welbeza.Services.WindowsService.DashboardGenerator.GeneratorThreadContextData");
                object ChannelContextData = ContextType.InvokeMember("GeneratorThreadContextData", System.Reflection.BindingFlags.CreateInstance, null, null, new Object[] { InputData, 10, InvokerChannel.MyContextData.Cachemanger });

                //Invoke nested channel Run method
                AppType.InvokeMember("Run", System.Reflection.BindingFlags.InvokeMethod, null, NestedChannelObject, new Object[] { ChannelContextData });

                //Wait for nested channel to complete its execution
                AppType.InvokeMember("WaitForAll", System.Reflection.BindingFlags.InvokeMethod, null, NestedChannelObject, null);
                // OutputData is read as a field, through BindingFlags.GetField, and only after
                // WaitForAll has returned.
                OutPutParameters ret = (OutPutParameters)ChannelContextData.GetType().InvokeMember("OutputData", System.Reflection.BindingFlags.GetField, null, ChannelContextData, null);

                // An error XML from the nested channel is reported, but processing goes on, so any
                // contents it did return are still used.
                if (ret.ErrorXML != null)
                {
                    InvokerChannel.PrepareError(null, ret.ErrorXML, "GenerateNestedChannel");
                }
                // ChannelContents is cast directly, while ChannelFiles, ChannelName and
                // ChannelOutputParams are read only when their keys exist.
                sbNestedChannel = (StringBuilder)ret["ChannelContents"];
                if (ret.ContainsKey("ChannelFiles"))
                    ChannelFileNode = (XmlNode)ret["ChannelFiles"];
                if (ret.ContainsKey("ChannelName"))
                    sNestedChannelName = (string)ret["ChannelName"];
                if (ret.ContainsKey("ChannelOutputParams"))
                    SourceXmlPath = ret["ChannelOutputParams"].ToString();

                // When a CURRENCY column set ChannelDataCurrency, the nested section header cell
                // is rewritten to add it. Header Programs with currency USD becomes the localized
                // Programs name followed by (label:USD). The match is on the exact header cell
                // markup, so a header written any other way is left unchanged. Programs, Campaigns
                // and Activities get localized names, and any other name is reused as returned.
                if (ChannelDataCurrency != null)
                {
                    sCurrencyLabel = Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "SP_Currency_Shared");
                    ALSpecialCharHandling.EncodeSpecialCharacters(ref sCurrencyLabel);
                    if (sNestedChannelName == "Programs")
                    {
                        sNestedChannelName = Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "SP_Programs_Shared");
                        ALSpecialCharHandling.EncodeSpecialCharacters(ref sNestedChannelName);
                        sbNestedChannel.Replace("<td class=\"ChannelSectionHeader\" >" + "Programs" + "</td>", "<td class=\"ChannelSectionHeader\" >" + sNestedChannelName + "(" + sCurrencyLabel + ":" + ChannelDataCurrency + ")" + "</td>");
                    }
                    else if (sNestedChannelName == "Campaigns")
                    {
                        sNestedChannelName = Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "Campaigns_Shared");
                        ALSpecialCharHandling.EncodeSpecialCharacters(ref sNestedChannelName);
                        sbNestedChannel.Replace("<td class=\"ChannelSectionHeader\" >" + "Campaigns" + "</td>", "<td class=\"ChannelSectionHeader\" >" + sNestedChannelName + "(" + sCurrencyLabel + ":" + ChannelDataCurrency + ")" + "</td>");
                    }
                    else if (sNestedChannelName == "Activities")
                    {
                        sNestedChannelName = Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "SP_Activities_Shared");
                        ALSpecialCharHandling.EncodeSpecialCharacters(ref sNestedChannelName);
                        sbNestedChannel.Replace("<td class=\"ChannelSectionHeader\" >" + "Activities" + "</td>", "<td class=\"ChannelSectionHeader\" >" + sNestedChannelName + "(" + sCurrencyLabel + ":" + ChannelDataCurrency + ")" + "</td>");
                    }
                    else
                        sbNestedChannel.Replace("<td class=\"ChannelSectionHeader\" >" + sNestedChannelName + "</td>", "<td class=\"ChannelSectionHeader\" >" + sNestedChannelName + "(" + sCurrencyLabel + ":" + ChannelDataCurrency + ")" + "</td>");
                }

                //Add nested channel to parent channel
                HTML.Append(sbNestedChannel);

            }
            catch (Exception ThisExp)
            {
                InvokerChannel.PrepareError(ThisExp, null, "GenerateNestedChannel");
            }
        }
       
        /// <summary>
        /// Prepares points for the Gantt movie. It treats the data as hierarchical when the first
        /// point has ParentID and ID, nests children while computing the overall date range, and
        /// flattens the tree again if hierarchical. It then writes Start, End, ActiveStart and
        /// ActiveEnd on Points as yyyy/MM/dd and stores the quarter definitions. Chart/Points must
        /// exist. With no points the sentinel dates are kept, so Start is later than End.
        /// </summary>
        private void GanttChartDataModification(ref XmlDocument GraphDataXmlDoc)
        {
            XmlNode oNodePoints = null;
            string MinimumDate = null;
            string MaximumDate = null;
            Boolean bIsHierarchicalData = false;
            DateTime TempStartDate;
            DateTime TempEndDate;

            // Get points node inside the XML
            oNodePoints = GraphDataXmlDoc.SelectSingleNode("Chart/Points");

            //Determine whether Input XML is Hierarchial or flat.
            if (oNodePoints.SelectNodes("Point").Count > 0 && oNodePoints.FirstChild.Attributes["ParentID"] != null && oNodePoints.FirstChild.Attributes["ID"] != null)
            {
                bIsHierarchicalData = true;
            }

            GanttChartDoDataIndentation(oNodePoints, null, bIsHierarchicalData, out TempStartDate, out TempEndDate);

            if (bIsHierarchicalData)
            {
                // Hierarchical points were nested during indentation. Flattening moves each one
                // back to be a direct child of Points in depth-first order, with each parent
                // before its children.
                GanttChartDoDataFlat(oNodePoints, oNodePoints);
            }

            MinimumDate = TempStartDate.ToString("yyyy") + "/" + TempStartDate.ToString("MM") + "/" + TempStartDate.ToString("dd");
            MaximumDate = TempEndDate.ToString("yyyy") + "/" + TempEndDate.ToString("MM") + "/" + TempEndDate.ToString("dd");
            //Setting the Minimum date and the Maximum date to see whether it is in the range or not
            ((XmlElement)oNodePoints).SetAttribute("Start", MinimumDate);
            ((XmlElement)oNodePoints).SetAttribute("End", MaximumDate);
            ((XmlElement)oNodePoints).SetAttribute("ActiveStart", MinimumDate);//Start date of the Active slider in Purple
            ((XmlElement)oNodePoints).SetAttribute("ActiveEnd", MaximumDate);//End date of the Active slider in Purple

            PeriodwiseQuartersXML = Helper.GetPeriodwiseQuarterDefinitions(MinimumDate, MaximumDate, InvokerChannel.MyContextData.InputData.Standardparameters.Language, InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.SessionID, InvokerChannel.MyContextData.InputData.Standardparameters.UserID);
        }

        //The below function is basically to identify its level and count of childrens
        private void GanttChartDoDataIndentation(XmlNode Points, XmlNode CurrentPoint, Boolean IsHierarchicalData, out DateTime StartDate, out DateTime EndDate)
        {
            DateTime tempStartDate;
            DateTime tempEndDate;
            XmlNodeList oChildPointsList = null;
            // Sentinels: the start is fifty years ahead and the end is a fixed early date, so any
            // real date narrows the range. A point without both dates returns the same sentinels
            // and leaves the range unchanged.
            StartDate = System.DateTime.Now.AddYears(50);
            EndDate = new DateTime(1970, 1, 1);

            //If CurrentPoint is not null then:
            //  If data is Hierarchical, then do dataindentaion with nested child for each child node, then make that child node as child node of Current Point.
            //  If data is flat then calculate end and start date from children point nodes.
            if (CurrentPoint == null)
            {
                // At the top level every child of Points is considered. Below it, only points
                // whose ParentID equals the current point's ID are considered, and the current
                // point's own dates seed the range.
                oChildPointsList = Points.ChildNodes;
            }
            else
            {
                oChildPointsList = Points.SelectNodes("Point[@ParentID=" + Helper.GetXpathValueString(CurrentPoint.Attributes["ID"].Value) + "]");
                GanttChartPrepareStartEndDate(CurrentPoint, out StartDate, out EndDate);
            }
            if (IsHierarchicalData)
            {
                foreach (XmlNode oChildPoint in oChildPointsList)
                {
                    if (CurrentPoint != null)
                    {
                        // Moves the child under its parent to build the tree that
                        // GanttChartDoDataFlat later unwinds. The child's dates, and those of its
                        // descendants, widen the range.
                        CurrentPoint.AppendChild(oChildPoint);
                    }

                    GanttChartDoDataIndentation(Points, oChildPoint, IsHierarchicalData, out tempStartDate, out tempEndDate);
                    if (tempStartDate < StartDate)
                    {
                        StartDate = tempStartDate;
                    }

                    if (tempEndDate > EndDate)
                    {
                        EndDate = tempEndDate;
                    }
                }
            }
            else
            {
                foreach (XmlNode oChildPoint in oChildPointsList)
                {
                    GanttChartPrepareStartEndDate(oChildPoint, out tempStartDate, out tempEndDate);

                    if (tempStartDate < StartDate)
                    {
                        StartDate = tempStartDate;
                    }

                    if (tempEndDate > EndDate)
                    {
                        EndDate = tempEndDate;
                    }
                }
            }

            // When points existed but none had usable dates, the range falls back to three years:
            // it ends on today's month and day one year from now and starts on the same month and
            // day two years before that end.
            if (oChildPointsList.Count > 0 && EndDate < StartDate)
            {
                EndDate = System.DateTime.Now.AddYears(1);
                StartDate = new DateTime(EndDate.Year - 2, EndDate.Month, EndDate.Day);
            }
        }

        /// <summary>
        /// Reads Start and End only when both are present and non-empty, and drops the time part.
        /// Convert.ToDateTime uses the current culture, so the values must parse in it. Otherwise
        /// it returns the same sentinels as GanttChartDoDataIndentation, which leave a range
        /// unchanged.
        /// </summary>
        private void GanttChartPrepareStartEndDate(XmlNode PointNode, out DateTime StartDate, out DateTime EndDate)
        {
            string sStartDate = null;

            if (PointNode.Attributes["Start"] != null && PointNode.Attributes["Start"].Value != "" && PointNode.Attributes["End"] != null && PointNode.Attributes["End"].Value != "" )
            {
                sStartDate = PointNode.Attributes["Start"].Value;
                StartDate = new DateTime(Convert.ToDateTime(sStartDate).Year, Convert.ToDateTime(sStartDate).Month, Convert.ToDateTime(sStartDate).Day); // to earse time
                sStartDate = PointNode.Attributes["End"].Value;
                EndDate = new DateTime(Convert.ToDateTime(sStartDate).Year, Convert.ToDateTime(sStartDate).Month, Convert.ToDateTime(sStartDate).Day); // to earse time
                return;
            }
            StartDate = System.DateTime.Now.AddYears(50);
            EndDate = new DateTime(1970, 1, 1);
        }

        /// <summary>
        /// Each call moves the current node's direct Point children to the end of Points and then
        /// recurses into each, so the final order is depth-first with parents first.
        /// </summary>
        private void GanttChartDoDataFlat(XmlNode Points, XmlNode CurrentPoint)
        {
            foreach (XmlNode oChildPoint in CurrentPoint.SelectNodes("Point"))
            {
                Points.AppendChild(oChildPoint);
                GanttChartDoDataFlat(Points, oChildPoint);
            }
        }


        /// <summary>
        /// Stamps AddDataCall on Chart/EXECUTIVEDASHBOARDCONFIG as a call to AddDataToChannel. The
        /// call carries the refresh div ID, a unique ID and an encrypted AdditionalInfo asking for
        /// the Complete rendition. Dashboard 1, page 2 and channel 3 give DID:1_PID:2_CID:3 and div
        /// Div_Channel_Refresh_DID:1_PID:2_CID:3. Nothing is stamped when the element is absent.
        /// </summary>
        private void AddGetDataBasedOnDate(ref XmlDocument GraphDataXmlDoc)
        {
            string sEncryptedAddInfo = null;
            string UniqueIDStr = null;
            string sAddDataCall = null;
            XmlElement oChartExecDash = null;

            sEncryptedAddInfo = "<AdditionalInfo><Rendition>Complete</Rendition><Params></Params></AdditionalInfo>";
            sEncryptedAddInfo = Helper.Encrypt(sEncryptedAddInfo);
            UniqueIDStr = "DID:" + InvokerChannel.DashboardID + "_PID:" + InvokerChannel.PageID + "_CID:" + InvokerChannel.ChannelID;
            sAddDataCall = "AddDataToChannel('Div_Channel_Refresh_" + UniqueIDStr + "','" + UniqueIDStr + "','" + sEncryptedAddInfo + "')";

            if (GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG") != null)
            {
                oChartExecDash = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG");
                oChartExecDash.SetAttribute("AddDataCall", sAddDataCall);
            }
        }
        
        /// <summary>
        /// Adds redirect URLs to the executive dashboard data for the four budget bars, each media
        /// spend activity type and the two zoom pie charts. Each URL comes from the cache manager's
        /// PrepareRedirectURL, using the configured GraphURLS RedirectPage and RedirectParams plus
        /// shared parameters. A null return means the URL is in sRedirectMessage, and any other
        /// return stores #. The GraphURLS nodes and matching data nodes are used without checks, so
        /// they must exist.
        /// </summary>
        private void SetRedirectURLsForCharts(ref XmlDocument GraphDataXmlDoc, String ChartID, String DataXmlVirPath)
        {
            XPathNavigator oGraphURLs = null;
            XPathNavigator oGraphURLBUDGETSBARCHART = null;
            XPathNavigator oGraphURLMEDIASPENDS = null;
            XPathNavigator oGraphURLZOOMBUDGETSPIE = null;
            XPathNavigator oGraphURLZOOMACTUALSPIE = null;
            XPathNavigator oGraphURLBudget = null;
            XmlElement oBudgetPlanned, oBudgetForecast, oBudgetCommitted, oBudgetActual, oMediaSpend, oActivityType, oZoomActualPie, oMediaBudgets;
            XmlNodeList oMediaSpendTypes = null;
            StandardParameters oStandardParameters = null;
            string sAdditionalParams = null;
            string sUrlParam = null;
            string sActivityTypeUrlParam = null;
            string sRedirectPage = null;
            string sRedirectResult = null;
            string sRedirectMessage = null;
            string sActivityType = null;

            oGraphURLs = iConfigurationNode.CreateNavigator();
            oGraphURLBUDGETSBARCHART = oGraphURLs.SelectSingleNode("CONFIGURATION/DisplayLayout/List/GraphURLS/BUDGETSBARCHART");
            oGraphURLMEDIASPENDS = oGraphURLs.SelectSingleNode("CONFIGURATION/DisplayLayout/List/GraphURLS/MEDIASPENDS");
            oGraphURLZOOMBUDGETSPIE = oGraphURLs.SelectSingleNode("CONFIGURATION/DisplayLayout/List/GraphURLS/ZOOMBUDGETSPIE");
            oGraphURLZOOMACTUALSPIE = oGraphURLs.SelectSingleNode("CONFIGURATION/DisplayLayout/List/GraphURLS/ZOOMACTUALSPIE");
            oStandardParameters = new StandardParameters(InvokerChannel.MyContextData.InputData.Standardparameters.SessionID, InvokerChannel.MyContextData.InputData.Standardparameters.UserID, InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language);
            // Shared parameters are a timestamp built from the current date and time of day, the
            // channel ID and the chart ID. FISCALYEAR is added next, and SourceXmlPath is added
            // only for the two zoom charts.
            sAdditionalParams = "&TimeStamp=" + DateTime.Now.ToString() + DateTime.Now.TimeOfDay.ToString() + "&CHANNELID=" + InvokerChannel.ChannelID + "&CHARTID=" + ChartID;

            
            
            if (GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG") != null)
            {
                XmlElement oFiscalYear = null;
                oFiscalYear = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/CONFIGURATIONDATA/FISCALYEAR");

                sAdditionalParams = sAdditionalParams + "&FISCALYEAR=" + oFiscalYear.GetAttribute("FilterFY");

                // Redirect URLs - Start for Executive Dashboards
                // Dashboard Main Budget Chart
                oBudgetPlanned = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/BUDGETSBARCHART/BUDGETVALUE/OC_PLANNED");
                oGraphURLBudget = oGraphURLBUDGETSBARCHART.SelectSingleNode("OC_PLANNED");
                sUrlParam = oGraphURLBudget.GetAttribute("RedirectParams", "");
                sUrlParam = sUrlParam + sAdditionalParams;
                sRedirectPage = oGraphURLBudget.GetAttribute("RedirectPage", "");
                sRedirectResult = InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(sRedirectPage, sUrlParam, ref sRedirectMessage, ref oStandardParameters);
                if (sRedirectResult == null)
                {
                    oBudgetPlanned.SetAttribute("RedirectURL", sRedirectMessage);
                }
                else
                {
                    oBudgetPlanned.SetAttribute("RedirectURL", "#");
                } 

                // Dashboard Main Forecast Chart                        
                oBudgetForecast = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/BUDGETSBARCHART/BUDGETVALUE/OC_CURRENTFORECAST");
                oGraphURLBudget = oGraphURLBUDGETSBARCHART.SelectSingleNode("OC_CURRENTFORECAST");
                sUrlParam = oGraphURLBudget.GetAttribute("RedirectParams", "");
                sUrlParam = sUrlParam + sAdditionalParams;
                sRedirectPage = oGraphURLBudget.GetAttribute("RedirectPage", "");
                sRedirectResult = InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(sRedirectPage, sUrlParam, ref sRedirectMessage, ref oStandardParameters);
                if (sRedirectResult == null)
                {
                    oBudgetForecast.SetAttribute("RedirectURL", sRedirectMessage);
                }
                else
                {
                    oBudgetForecast.SetAttribute("RedirectURL", "#");
                }

                // Dashboard Main Commited Chart
                oBudgetCommitted = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/BUDGETSBARCHART/BUDGETVALUE/OC_COMMITTED");
                oGraphURLBudget = oGraphURLBUDGETSBARCHART.SelectSingleNode("OC_COMMITTED");
                sUrlParam = oGraphURLBudget.GetAttribute("RedirectParams", "");
                sUrlParam = sUrlParam + sAdditionalParams;
                sRedirectPage = oGraphURLBudget.GetAttribute("RedirectPage", "");
                sRedirectResult = InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(sRedirectPage, sUrlParam, ref sRedirectMessage, ref oStandardParameters);
                if (sRedirectResult == null)
                {
                    oBudgetCommitted.SetAttribute("RedirectURL", sRedirectMessage);
                }
                else
                {
                    oBudgetCommitted.SetAttribute("RedirectURL", "#");
                }

                // Dashboard Main Actual Chart
                oBudgetActual = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/BUDGETSBARCHART/BUDGETVALUE/ACTUALS");
                oGraphURLBudget = oGraphURLBUDGETSBARCHART.SelectSingleNode("ACTUALS");
                sUrlParam = oGraphURLBudget.GetAttribute("RedirectParams", "");
                sUrlParam = sUrlParam + sAdditionalParams;
                sRedirectPage = oGraphURLBudget.GetAttribute("RedirectPage", "");
                sRedirectResult = InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(sRedirectPage, sUrlParam, ref sRedirectMessage, ref oStandardParameters);
                if (sRedirectResult == null)
                {
                    oBudgetActual.SetAttribute("RedirectURL", sRedirectMessage);
                }
                else
                {
                    oBudgetActual.SetAttribute("RedirectURL", "#");
                }
                // Dashboard Main Activity Type Level Medai Spends / Medai Plan Chart
                oMediaSpend = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/MEDIASPENDS");
                sUrlParam = oGraphURLMEDIASPENDS.GetAttribute("RedirectParams", "");
                sUrlParam = sUrlParam + sAdditionalParams;
                sRedirectPage = oGraphURLMEDIASPENDS.GetAttribute("RedirectPage", "");
                // Each ACTIVITYTYPE under MEDIASPENDS gets its own URL. Its Name, encoded by
                // ALSpecialCharHandling.EncodeSpecialCharactersToSpecificFormat, is added as an
                // extra ACTIVITYTYPE parameter.
                oMediaSpendTypes = oMediaSpend.SelectNodes("ACTIVITYTYPE");
                if (oMediaSpendTypes.Count > 0)
                {
                    foreach( XmlNode iMediaSpend in oMediaSpendTypes  )
                    {
                        oActivityType = (XmlElement)iMediaSpend;
                        sActivityType = oActivityType.GetAttribute("Name");
                        sActivityTypeUrlParam = sUrlParam + "&ACTIVITYTYPE=" + ALSpecialCharHandling.EncodeSpecialCharactersToSpecificFormat(sActivityType);
                        sRedirectResult = InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(sRedirectPage, sActivityTypeUrlParam, ref sRedirectMessage, ref oStandardParameters);
                        if (sRedirectResult == null)
                        {
                            oActivityType.SetAttribute("RedirectURL", sRedirectMessage);
                        }
                        else
                        {
                            oActivityType.SetAttribute("RedirectURL", "#");
                        }
                    }
                }

                // Dashboard Zoom Pie Chart Regarding Budget    
                sAdditionalParams = sAdditionalParams + "&SourceXmlPath=" + DataXmlVirPath;               
                // The budgets zoom URL goes on MEDIABUDGETS as ZoomBudgetsRedirectURL, while the
                // actuals zoom URL goes on MEDIASPENDS as ZoomActualsRedirectURL.
                oMediaBudgets = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/MEDIABUDGETS");
                sUrlParam = oGraphURLZOOMBUDGETSPIE.GetAttribute("RedirectParams", "");
                sUrlParam = sUrlParam + sAdditionalParams;
                sRedirectPage = oGraphURLZOOMBUDGETSPIE.GetAttribute("RedirectPage", "");
                sRedirectResult = InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(sRedirectPage, sUrlParam, ref sRedirectMessage, ref oStandardParameters);
                if (sRedirectResult == null)
                {
                    oMediaBudgets.SetAttribute("ZoomBudgetsRedirectURL", sRedirectMessage);
                }
                else
                {
                    oMediaBudgets.SetAttribute("ZoomBudgetsRedirectURL", "#");
                }

                // Dashboard Zoom Pie Chart Regarding Actual    
                oZoomActualPie = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/MEDIASPENDS");
                sUrlParam = oGraphURLZOOMACTUALSPIE.GetAttribute("RedirectParams", "");
                sUrlParam = sUrlParam + sAdditionalParams;
                sRedirectPage = oGraphURLZOOMACTUALSPIE.GetAttribute("RedirectPage", "");
                sRedirectResult = InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(sRedirectPage, sUrlParam, ref sRedirectMessage, ref oStandardParameters);
                if (sRedirectResult == null)
                {
                    oZoomActualPie.SetAttribute("ZoomActualsRedirectURL", sRedirectMessage);
                }
                else
                {
                    oZoomActualPie.SetAttribute("ZoomActualsRedirectURL", "#");
                }
            }
        }

        /// <summary>
        /// Decides whether the executive dashboard has anything to draw. It reads a LINQ to XML
        /// copy parsed from the chart's OuterXml but writes flags on the original document.
        /// MEDIABUDGETS and MEDIASPENDS each get ActivityTypeDataPresent Yes or No when they have
        /// child elements. Then the four budget values and eight quarter totals are checked in
        /// turn, and the first one that is not empty, 0.0000 or 0 returns true.
        /// </summary>
        private Boolean CheckIfDataPresent(XmlDocument GraphDataXmlDoc)
        {
            XElement oNode = null;
            XElement oConfigNode = null;
            XElement oMediaSpendNode = null;
            XmlElement oMediaSpends = null;
            XmlElement oMediaBudgets = null;
            Boolean bDataPresent = false;

            string xmllist = GraphDataXmlDoc.OuterXml;
            oNode = XElement.Load(System.Xml.XmlReader.Create(new System.IO.StringReader(xmllist)));

            // Uses the first EXECUTIVEDASHBOARDCONFIG anywhere in the copy. MEDIABUDGETS and
            // MEDIASPENDS must exist under it, and so must every budget and quarter element
            // checked below.
            oConfigNode = oNode.XPathSelectElement("//EXECUTIVEDASHBOARDCONFIG");

            if (oConfigNode.Element("MEDIABUDGETS").HasElements)
            {
                oMediaBudgets = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/MEDIABUDGETS");
                var appRecord = from records in oConfigNode.Element("MEDIABUDGETS").Elements("ACTIVITYTYPE")
                                where records.Attribute("Value").Value != "" && records.Attribute("Value").Value != "0.0000"
                                select records.Attribute("Value").Value;
                // An activity type counts as data unless its Value is exactly empty or 0.0000, so
                // values such as 0 or 0.00 still count.
                if (appRecord.Count() > 0)
                {
                    bDataPresent = true;
                    oMediaBudgets.SetAttribute("ActivityTypeDataPresent", "Yes");
                }
                else
                {
                    oMediaBudgets.SetAttribute("ActivityTypeDataPresent", "No");
                }
            }

            if (oConfigNode.Element("MEDIASPENDS").HasElements)
            {
                oMediaSpends = (XmlElement)GraphDataXmlDoc.SelectSingleNode("Chart/EXECUTIVEDASHBOARDCONFIG/MEDIASPENDS");
                var appRecord = from records in oConfigNode.Element("MEDIASPENDS").Elements("ACTIVITYTYPE")
                                where records.Attribute("Value").Value != "" && records.Attribute("Value").Value != "0.0000"
                                select records.Attribute("Value").Value;
                if (appRecord.Count() > 0)
                {
                    bDataPresent = true;
                    oMediaSpends.SetAttribute("ActivityTypeDataPresent", "Yes");
                }
                else
                {
                    oMediaSpends.SetAttribute("ActivityTypeDataPresent", "No");
                }

            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("BUDGETSBARCHART/BUDGETVALUE/OC_PLANNED");

            // Each later check compares the element's Value, its concatenated text, as a string.
            // Only empty, 0.0000 and 0 are treated as no data, so 0.00 counts. Example: all values
            // zero except QUARTER2 TOTALSPEND of 12.5 returns true at that check.
            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("BUDGETSBARCHART/BUDGETVALUE/OC_CURRENTFORECAST");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }
            
            oMediaSpendNode = oConfigNode.XPathSelectElement("BUDGETSBARCHART/BUDGETVALUE/OC_COMMITTED");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }
            
            oMediaSpendNode = oConfigNode.XPathSelectElement("BUDGETSBARCHART/BUDGETVALUE/ACTUALS");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("LINECHART/QUARTER1/TOTALCURRENTFORECAST");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("LINECHART/QUARTER1/TOTALSPEND");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("LINECHART/QUARTER2/TOTALCURRENTFORECAST");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("LINECHART/QUARTER2/TOTALSPEND");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("LINECHART/QUARTER3/TOTALCURRENTFORECAST");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }
            oMediaSpendNode = oConfigNode.XPathSelectElement("LINECHART/QUARTER3/TOTALSPEND");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("LINECHART/QUARTER4/TOTALCURRENTFORECAST");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            oMediaSpendNode = oConfigNode.XPathSelectElement("LINECHART/QUARTER4/TOTALSPEND");

            if (oMediaSpendNode.Value != "" && oMediaSpendNode.Value != "0.0000" && oMediaSpendNode.Value != "0")
            {
                bDataPresent = true;
                return bDataPresent;
            }

            // Reached only when no budget or quarter value had data. The result is then true only
            // if an activity type block found data earlier.
            return bDataPresent;
        }
    }
}
