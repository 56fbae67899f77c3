/*
 * Builds the grouped, hierarchical report XML from flat search-output XML and prepares thumbnail
 * file transfers. GroupData handles one group level per call: it reads that level's CONFIGCOLUMNS
 * entry, groups the data rows by a normalised column value, and writes nested GROUPDATA elements
 * into one StringBuilder passed by ref through the whole recursion. It then calls itself on each
 * group's rows with the next level, until a level has no grouping configured. At that point the
 * rows are sorted and appended as leaves. Helpers normalise values for grouping and sorting, and
 * insert missing nodes so rows without a value still fall into a group. Errors travel back up as a
 * non-empty error-key string, and a null or empty return means success.
 */
#region Using Directives



using System;
using System.Text;
using System.Xml;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.XPath;



using Microsoft.VisualBasic;



using System.Xml.Linq;
using System.Collections.Generic;


using System.Linq;  
using Welbeza;




#endregion

namespace Welbeza.Services.Engines.ReportEngine
{
    #region Report_Engine class definition
    /// <summary>
    /// Represents the class for Report_Engine
    /// </summary>
    public partial class Report_Engine : ALBaseEngine
    {

        #region Public Properties

        
        #endregion
        #region Constructor



        #endregion

        #region Private Functions
        /// <summary>
        /// Only acts when the tenant has the media server activated and it is not combined with the
        /// services machine; otherwise the input XML is returned as is. Rendition file paths in the
        /// XML are rewritten to point into the tenant's configured outbox. A FILECOLLECTION request
        /// listing each source and destination pair is sent through GetFile. The rewritten XML is
        /// returned only when GetFile leaves ErrorXML empty, so a failed transfer never yields
        /// paths to files that were not copied.
        /// </summary>
        private string getAllThumbnailsToServicesMachine(string outputXML)
        {
            Welbeza.FileTransferInfrastructure objTransferObj =null;
            StringBuilder sb_FileCollections = null;
            string m_mapothertoDTOutbox = null;
            System.Xml.XPath.XPathDocument xPathDoc = null;
            System.Xml.XPath.XPathNavigator xPathNav;
            System.Xml.XPath.XPathNavigator xPathNavTrans;
            System.Xml.XmlDocument xmlDocument = null;
            System.Xml.XmlNodeList xmlNodeList = null;

            string directoryPath = null;
            StringBuilder sb_DestinationPath = null;
            string folderName = null;
            string folderNameWithItemId = null;
            string tenantName = null;
            int pos = 0;
         

            try
            {

              
                if ((ALCommon.IsMediaServerActivated(this.TenantName)) && (IsMediaServerAndServicesTogether() == false))
                {
                  
                    objTransferObj = new Welbeza.FileTransferInfrastructure(SessionID.ToString(), UserID.ToString(), this.TenantName, Language);
                    
                    objTransferObj.ToUseServiceURL = ALCommon.GetWebServiceURL("ALMEDIASERVERMTOMWS");
                    xPathDoc = new System.Xml.XPath.XPathDocument(ALCommon.GetTenantXMLPath(this.TenantName));
                    //Getting the Paths from the Tenant xml
                    xPathNav = xPathDoc.CreateNavigator();
                    // The outbox root comes from the tenant configuration file. When that node is
                    // missing or empty, the method returns before any parsing or transfer happens.
                    xPathNavTrans = xPathNav.SelectSingleNode("CONFIGURATION/FILESYSTEM/OUTBOX");
                    
                    if ((xPathNavTrans == null))
                    {
                        return outputXML;
                    }
                    if ((string.IsNullOrEmpty(xPathNavTrans.Value)))
                    {
                        return outputXML;
                    }
                    
                    xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(outputXML);
                    if (xmlDocument == null)
                    {
                        return outputXML;
                    }
                    // Content-revision rendition paths are tried first. Thumbnail rendition paths
                    // are used only when there are none, so the two sets are never combined in one
                    // request.
                    xmlNodeList = xmlDocument.SelectNodes("DIGITALASSETCOLLECTION/DIGITALASSET/DIGITALASSET_CONTENTREVISION/CONTENTREVISION/CONTENTREVISION_RENDITION/ASSETRENDITION/FILESYSTEM/FILE/PATH");
                    if (xmlNodeList.Count == 0)
                    {
                        xmlNodeList = xmlDocument.SelectNodes("DIGITALASSETCOLLECTION/DIGITALASSET/DIGITALASSET_CURRENTTHUMBNAILRENDITION/ASSETRENDITION/FILESYSTEM/FILE/PATH");

                    }
                    if (xmlNodeList.Count > 0)
                    {

                        sb_FileCollections = new StringBuilder(100);
                        sb_DestinationPath = new StringBuilder(50);
                        
                        // The outbox root is only read once at least one path exists, and it is
                        // reused for every file in the loop.
                        m_mapothertoDTOutbox = xPathNavTrans.Value;
                        sb_FileCollections.Append("<FILECOLLECTION>");
                        foreach (System.Xml.XmlNode xmlNode in xmlNodeList)
                        {
                            // The shared builder is cleared on each pass, so each destination
                            // holds only the current file's path.
                            sb_DestinationPath.Remove(0, sb_DestinationPath.Length);
                            directoryPath = xmlNode.InnerText;
                            // The last three backslash-separated segments of the source are peeled
                            // off from the right, and each keeps its leading backslash. For
                            // example, "X:\a\T\I\f.png" gives folderName "\f.png",
                            // folderNameWithItemId "\I" and tenantName "\T". A path with fewer
                            // than three backslashes makes LastIndexOf return -1, and Substring
                            // then throws, so the catch below returns the input unchanged.
                            pos = directoryPath.LastIndexOf("\\");
                            folderName = directoryPath.Substring(pos);
                            tenantName = directoryPath.Substring(0, pos);
                            pos = tenantName.LastIndexOf("\\");
                            folderNameWithItemId = tenantName.Substring(pos);
                            tenantName = tenantName.Substring(0, pos);
                            pos = tenantName.LastIndexOf("\\");
                            tenantName = tenantName.Substring(pos);

                            sb_DestinationPath.AppendFormat("{0}\\{1}\\{2}\\{3}", m_mapothertoDTOutbox, tenantName, folderNameWithItemId, folderName);
                            // Both paths pass through ALCommon.TrimAndReplaceSpecialChars before
                            // they are placed inside element text of the request XML.
                            sb_FileCollections.AppendFormat("<FILE><SOURCEPATH>{0}</SOURCEPATH><DESTINATIONPATH>{1}</DESTINATIONPATH></FILE>", ALCommon.TrimAndReplaceSpecialChars(directoryPath), ALCommon.TrimAndReplaceSpecialChars(sb_DestinationPath.ToString()));
                            
                            // The node is rewritten in place, so xmlDocument.OuterXml later
                            // carries the outbox locations instead of the original source paths.
                            xmlNode.InnerText = sb_DestinationPath.ToString();
                        }
                        sb_FileCollections.Append("</FILECOLLECTION>");
                         // directoryPath is reused to hold the request XML, because GetFile takes
                         // its argument by ref.
                         directoryPath = sb_FileCollections.ToString();
                        // ErrorXML is an instance member. A non-empty value leaves outputXML as
                        // the caller's original string, discarding the in-memory rewrites.
                        ErrorXML=objTransferObj.GetFile(ref directoryPath);
                        if ((string.IsNullOrEmpty(ErrorXML)))
                        {
                            outputXML = xmlDocument.OuterXml;
                        }
                    }
                }
               
            }
            catch (Exception)
            {
               
                    return outputXML;
            }
            return outputXML;
        }

        /// <summary>
        /// Turns a multi-select value stored with the "$AL$" separator into a comma-separated list.
        /// Empty entries are dropped, so "Red$AL$$AL$Blue$AL$" becomes "Red,Blue". Null or empty
        /// input returns "" at once. An input made only of separators splits into nothing, leaving
        /// the builder empty, and the trailing-comma Remove call then throws.
        /// </summary>
        private string getFormatedStringForMultiSelect(string InputString)
        {
            
            StringBuilder sbString = null;
           
            string[] splitBy= new string[] {"$AL$"};
            string[] valueList = null;
            
         
            if (string.IsNullOrEmpty(InputString))
            {

                return "";
            }

            sbString = new StringBuilder(50);
            // Splitting the string on the basis of the separator
            valueList = InputString.Split(splitBy,StringSplitOptions.RemoveEmptyEntries);
           
               
            for (int x = 0; x < valueList.Length; x++)
            {
               
                sbString.AppendFormat("{0},",valueList[x]);
            }
            // Drops the single trailing comma left by the loop's "{0}," format.
            sbString.Remove(sbString.Length - 1, 1);

            return sbString.ToString();
           
        }
        /// <summary>
        /// Chooses display formatting by data type, case-insensitively, using the localization
        /// object's current UI culture. INTEGER and FLOAT format InputString. CURRENCY ignores
        /// InputString and instead reads the CURRENCY and AMOUNT children of the field node, giving
        /// the code, a space, then the formatted amount, such as "USD " plus the amount. Every
        /// other type is treated as multi-select text. A null Datatype throws at ToUpper.
        /// </summary>
        private string getFormatedString(XPathNavigator xPthFieldNode, string InputString, string Datatype, Welbeza.Localization LocalizationObj)
        {
            string formattedString = "";


            switch (Datatype.ToUpper())
            {
                case "INTEGER":
                formattedString = LocalizationObj.FormatNumericField(InputString, System.Globalization.CultureInfo.GetCultureInfo(LocalizationObj.CurrentUICulture));

                    break;
                case "FLOAT":
                formattedString = LocalizationObj.FormatFloatField(InputString, System.Globalization.CultureInfo.GetCultureInfo(LocalizationObj.CurrentUICulture));
                break;


                case "CURRENCY":
                // A field node without a CURRENCY or AMOUNT child makes SelectSingleNode return
                // null, and reading Value then throws.
                formattedString = xPthFieldNode.SelectSingleNode("CURRENCY").Value + " " + LocalizationObj.FormatCurrencyField(xPthFieldNode.SelectSingleNode("AMOUNT").Value, System.Globalization.CultureInfo.GetCultureInfo(LocalizationObj.CurrentUICulture));
                    break;

                default:
                 formattedString = getFormatedStringForMultiSelect(InputString);
                    break;


            }

            return formattedString;

        }


       /// <summary>
       /// Assigns the delegate members that compute aggregates over lists of raw string values.
       /// </summary>
       private void initializeAggregationFunctions()
       {
           // Adds the element's text to the same list and returns it, so the list can act as a
           // running accumulator.
           AggregateValues = (list, xEle) =>
           {
               list.Add(xEle.Value);
               return list;
           };
          
           // Null or empty strings count as 0. The values "4", "" and "8" therefore give sum 12,
           // min 0, max 8 and average 4. Non-numeric text throws FormatException from
           // Convert.ToDecimal.
           ConvertToDecimal = (s) => !string.IsNullOrEmpty(s) ? Convert.ToDecimal(s) : 0;

           GetSum = (lst) => lst.Sum<string>(ConvertToDecimal);

           // Max, Min and Average throw InvalidOperationException on an empty list, while Sum
           // returns 0 and Count returns 0.
           GetMax = (lst) => lst.Max<string>(ConvertToDecimal);

           GetMin = (lst) => lst.Min<string>(ConvertToDecimal);

           GetAvg = (lst) => lst.Average<string>(ConvertToDecimal);

           // Count includes blank entries, unlike a count of only the values that are present.
           GetCount = (lst) => lst.Count<string>();
       }

       private void initializeSortingFunctions()
       {
           
           // Key selector that orders groups by their normalised string value, so ordering is
           // ordinal-text based and not numeric.
           groupSortFunc = (xEle) => xEle.GroupByColumnValue;
          
       }

       /// <summary>
       /// The XPath comparison with 'None' is case-sensitive, unlike the ToUpper checks used
       /// elsewhere in this file. A level written as "NONE" is therefore counted here as a group-by
       /// column. Returns 0 when nothing matches.
       /// </summary>
       private int GetGroupByColumnsCount(XDocument xDoc_Config)
       {
           int GroupByColumnsCount = 0;
           var selection =xDoc_Config.Root.XPathSelectElements("CONFIGCOLUMNS[GROUPBYLEVEL != 'None']");
           if (selection != null && selection.Count<XElement>() > 0)
           {
               GroupByColumnsCount = selection.Count<XElement>();
           }
           
           return GroupByColumnsCount;
       }

     
       /// <summary>
       /// Returns a deferred query, so the configuration is re-read each time the result is
       /// enumerated. A CONFIGCOLUMNS entry missing any of the read children throws
       /// NullReferenceException at that enumeration, not here. AggregationFunc is stored
       /// upper-cased.
       /// </summary>
       private IEnumerable<AggregationConfig> GetAggregationColumns(XDocument xDoc_Config)
       {
           

          

           var selection=from fieldEle in xDoc_Config.Root.Elements("CONFIGCOLUMNS") 
                                 where fieldEle.Element("AGGREGATION").Value.ToUpper()!="NONE"
                                 select new AggregationConfig { 
                                     ColumnName=fieldEle.Element("FIELDNAME").Value,
                                     NodeName=fieldEle.Element("OBJECTNAME").Value,
                                     RelationshipName=fieldEle.Element("RELATIONSHIPNAME").Value,
                                     FieldDataType=fieldEle.Element("FIELDDATATYPE").Value,
                                     AggregationFunc=fieldEle.Element("AGGREGATION").Value.ToUpper()};

           return selection;

           
       }

       private IEnumerable<SortConfig> GetSortColumns(XDocument xDoc_Config)
       {

          

           // SORTORDERLEVEL is ordered as text, not as a number, so levels "1", "10" and "2" come
           // out in that order. SORTORDER and GROUPBYLEVEL are stored upper-cased.
           var selection = (from fieldEle in xDoc_Config.Root.Elements("CONFIGCOLUMNS")
                     where fieldEle.Element("SORTORDERLEVEL").Value.ToUpper() != "NONE"
                           orderby fieldEle.Element("SORTORDERLEVEL").Value
                     select new SortConfig
                     {
                         ColumnName = fieldEle.Element("FIELDNAME").Value,
                         NodeName = fieldEle.Element("OBJECTNAME").Value,
                         RelationshipName = fieldEle.Element("RELATIONSHIPNAME").Value,
                         FieldDataType = fieldEle.Element("FIELDDATATYPE").Value,
                         SortOrder = fieldEle.Element("SORTORDER").Value.ToUpper(),
                         GroupByLevel = fieldEle.Element("GROUPBYLEVEL").Value.ToUpper()
                     });
           return selection;


       }

      
       /// <summary>
       /// Produces the string key used to group rows. A null element gives "".
       /// </summary>
       private string FormatValueForGroupDataType(XElement xEle, string DataType)
       {
           string formatedValue = "";
           if (xEle != null)
           {
               switch (DataType.ToUpper())
               {
                   case "CURRENCY":
                       // Only the amount is used, so equal amounts in different currencies fall
                       // into the same group.
                       formatedValue = xEle.Element("AMOUNT").Value;
                       break;
                   case "DATETIME":
                       // Date parts are joined as MONTH/DAY/YEAR without padding, and the time is
                       // added only when HOUR is present. Values such as "03" and "3" therefore
                       // form separate groups. A missing or empty YEAR gives "", which gathers all
                       // undated rows into one group.
                       if (xEle.Element("YEAR") != null && !string.IsNullOrEmpty(xEle.Element("YEAR").Value))
                       {
                           formatedValue = xEle.Element("MONTH").Value + "/" + xEle.Element("DAY").Value + "/" + xEle.Element("YEAR").Value;
                           if (xEle.Element("HOUR") != null && !string.IsNullOrEmpty(xEle.Element("HOUR").Value))
                           {
                               formatedValue = formatedValue + " " + xEle.Element("HOUR").Value + ":" + xEle.Element("MINUTE").Value + ":" + xEle.Element("SECOND").Value;
                           }
                       }
                       else
                       {
                           formatedValue = "";
                       }
                       break;
                   case "DATE":
                       if (xEle.Element("YEAR") != null && !string.IsNullOrEmpty(xEle.Element("YEAR").Value))
                       {
                           formatedValue = xEle.Element("MONTH").Value + "/" + xEle.Element("DAY").Value + "/" + xEle.Element("YEAR").Value;
                          
                       }
                       else
                       {
                           formatedValue = "";
                       }
                       break;
                   default:
                       // For other types the key is XElement.Value, which concatenates all
                       // descendant text of the column element.
                       formatedValue = xEle.Value;
                       break;
               }
           }
           return formatedValue;
       }

       /// <summary>
       /// Produces a comparable sort key whose runtime type depends on the column type. It is a
       /// double for CURRENCY, FLOAT, DATE and DATETIME, an int for NUMBER, and a string otherwise.
       /// Values within one column therefore compare consistently. A missing element gives a zero
       /// of the matching numeric type, or "" for text.
       /// </summary>
       private object FormatValueForSortType(XElement xEle, string DataType)
       {
           object formatedValue = "";
           switch (DataType.ToUpper())
           {
               case "CURRENCY":
                   if (xEle != null)
                   {
                       formatedValue = Convert.ToDouble(xEle.Element("AMOUNT").Value);
                   }else{
              formatedValue = 0d;
             }
                   break;
               case "FLOAT":
             if (xEle != null)
                   {
                       formatedValue = Convert.ToDouble(xEle.Value);
                   }else{
              formatedValue = 0d;
             }
               break;
               case "NUMBER":
             if (xEle != null)
                   {
                       // Convert.ToInt32 rejects fractional text such as "1.5" with a
                       // FormatException.
                       formatedValue = Convert.ToInt32(xEle.Value);
                   }else{
              formatedValue = 0;
             }
               break;
               case "DATETIME":
                   if (xEle != null)
                   {
                       if (xEle.Element("YEAR") != null && !string.IsNullOrEmpty(xEle.Element("YEAR").Value))
                       {

                           // YEAR, MONTH and DAY are parsed without null checks once YEAR is
                           // present. A missing MONTH or DAY element therefore throws.
                           int Year = Convert.ToInt32(xEle.Element("YEAR").Value);
                           int Month = Convert.ToInt32(xEle.Element("MONTH").Value);
                           int date = Convert.ToInt32(xEle.Element("DAY").Value);
                           int Hour = 0;
                           int Minute = 0;
                           int Second = 0;
                           // Missing or empty time parts default to 0, so a date without a time
                           // sorts as midnight.
                           if (xEle.Element("HOUR") != null && !string.IsNullOrEmpty(xEle.Element("HOUR").Value))
                           {

                               Hour = Convert.ToInt32(xEle.Element("HOUR").Value);
                           }
                           if (xEle.Element("MINUTE") != null && !string.IsNullOrEmpty(xEle.Element("MINUTE").Value))
                           {

                               Minute = Convert.ToInt32(xEle.Element("MINUTE").Value);
                           }
                           if (xEle.Element("SECOND") != null && !string.IsNullOrEmpty(xEle.Element("SECOND").Value))
                           {

                               Second = Convert.ToInt32(xEle.Element("SECOND").Value);
                           }


                           // The date becomes milliseconds since a fixed base, so dates sort as
                           // plain doubles. One day after the base gives 86,400,000, and earlier
                           // dates give negative values. Out-of-range parts such as month 13 make
                           // the DateTime constructor throw ArgumentOutOfRangeException.
                           var baseTime = new DateTime(1990, 1, 1);
                           var dateTime = new DateTime(Year, Month, date, Hour, Minute, Second);
                           var timeSpan = dateTime - baseTime;

                           formatedValue = timeSpan.TotalMilliseconds;

                       }
                       else
                       {
                           formatedValue = 0d;
                       }
                   }
                   else
                   {
                       formatedValue = 0d;
                   }
                   break;
               case "DATE":
                   if (xEle != null)
                   {
                       if (xEle.Element("YEAR") != null && !string.IsNullOrEmpty(xEle.Element("YEAR").Value))
                       {

                           int Year = Convert.ToInt32(xEle.Element("YEAR").Value);
                           int Month = Convert.ToInt32(xEle.Element("MONTH").Value);
                           int date = Convert.ToInt32(xEle.Element("DAY").Value);
                           

                           

                           // Same conversion as the DATETIME case but without a time part, so DATE
                           // and DATETIME keys for the same day match only at midnight.
                           var baseTime = new DateTime(1990, 1, 1);
                           var dateTime = new DateTime(Year, Month, date);
                           var timeSpan = dateTime - baseTime;
                           formatedValue = timeSpan.TotalMilliseconds;

                       }
                       else
                       {
                           formatedValue = 0d;
                       }
                   }
                   else
                   {
                       formatedValue = 0d;
                   }
                   
                   
                   break;
               default:
                   if (xEle != null)
                   {
                       formatedValue = xEle.Value;
                   }
                   break;
           }
           return formatedValue;
       }
       

        /// <summary>
        ///  Group the data based on the group by columns
        /// </summary>

        private string GroupData(XDocument xDoc_Config, List<string> relationshipList, int TotalGroupLevels,IEnumerable<AggregationConfig> aggregationColumns, IEnumerable<SortConfig> sortColumns, string dataXML, int currLevel, string str_TargetObjectTypeName, string str_TargetObjectPK,ref StringBuilder sb_HierarichalXML)
       {
           // Each call handles currLevel and returns an error key or null. The recursion stops
           // when no CONFIGCOLUMNS entry has a GROUPBYLEVEL equal to currLevel. For example, with
           // only Status at level 1, the level-1 call writes one GROUPDATA per status value and
           // calls itself with level 2. That call finds no configuration, so it sorts and appends
           // the rows inside each group.
           string outputText = null;
           bool exitOnError = false;
           string groupByColumnName = null;
           string groupByNodeName = null;
           string groupByRelationshipName = null;
         
           string relationshipColumnName = null;
           string groupByFieldDataType = null;
           string sortOrder = null;
           string groupByColumnValue = null;
           bool relationshipExists = false;
           string outerXMLString = null;
           string innerXMLString = null;

           XElement xEle = null;
           // The parse happens before the try block. Malformed dataXML therefore throws to the
           // caller instead of producing the error key.
           XDocument xDoc_Data=System.Xml.Linq.XDocument.Parse(dataXML);
           StringBuilder sb_GroupDataXML = null;
            
           try
           {

              // Getting the configuration columns for grouping
              var configColumns = from @field in xDoc_Config.Root.Elements("CONFIGCOLUMNS") where @field.Element("GROUPBYLEVEL").Value.ToUpper() != "NONE" && int.Parse(@field.Element("GROUPBYLEVEL").Value) == currLevel select new { ColumnName = @field.Element("FIELDNAME").Value, NodeName = @field.Element("OBJECTNAME").Value, RelationShipName = @field.Element("RELATIONSHIPNAME").Value, FieldDataType = @field.Element("FIELDDATATYPE").Value, SortOrder = @field.Element("SORTORDER").Value.ToUpper() };




               // If the grouping exists
               if (configColumns != null && configColumns.ToArray().Length > 0)
               {
                   // Should break only by one group condition
                   foreach (var field in configColumns)
                   {
                       // If several columns share one level, each pass overwrites these values, so
                       // only the last matching column takes effect. A non-numeric GROUPBYLEVEL
                       // makes int.Parse throw, and the catch turns that into the error key.
                       groupByColumnName = field.ColumnName;
                       groupByNodeName = field.NodeName;
                       groupByRelationshipName = field.RelationShipName;
                       relationshipColumnName = groupByRelationshipName + "." + groupByColumnName;
                       groupByFieldDataType = field.FieldDataType;
                       sortOrder = field.SortOrder;
                       // When RELATIONSHIPNAME differs from OBJECTNAME, the value sits at
                       // row/relationship/node/column. Otherwise it is a direct child of the row.
                       // Later navigation and HandleEmptyNodes both depend on this flag.
                       if (groupByRelationshipName != groupByNodeName)
                       {
                           relationshipExists = true;
                       }
                       else
                       {
                           relationshipExists = false;
                       }

                      

                       
                   }

                   
                   // The level is advanced here, so GetDataNodesForGroup and the recursive call
                   // below already receive the next level.
                   currLevel = currLevel + 1;
               }
               else
               {
                   //No grouping - So everything is empty
                   exitOnError = true;
               }

                
               // if group configuration exists(for the current level)
               if (!exitOnError)
               {
                   // Rows lacking the column receive an empty one, so they form a "" group instead
                   // of being skipped by the Elements selection below.
                   HandleEmptyNodes(str_TargetObjectTypeName, groupByRelationshipName, groupByNodeName, groupByColumnName, ref xDoc_Data);
                  
                   IEnumerable<XElement> distinctRelationshipNames = null;

                   distinctRelationshipNames = xDoc_Data.Root.Elements(str_TargetObjectTypeName);

                   if (relationshipExists)
                   {
                       // Steps from each row through every relationship and node element, so one
                       // row with several related nodes contributes several column elements.
                       distinctRelationshipNames = distinctRelationshipNames.Elements(groupByRelationshipName).Elements(groupByNodeName);


                   }

                   distinctRelationshipNames = distinctRelationshipNames.Elements(groupByColumnName);
                  

                  

                   // Grouping based on some columns
                  var groupedResults=from  grpBy in distinctRelationshipNames group grpBy by FormatValueForGroupDataType(grpBy, groupByFieldDataType) ;
                   // The query is deferred. The ToArray check and the foreach each re-run the
                   // grouping, and GetSortedGroup may replace the sequence through the ref
                   // parameter.
                   var groupByQueryResult = from groupData in groupedResults
                                          
                                            select new GroupByQueryResult() {GroupByColumnValue=groupData.Key,groupData=groupData };



                  if (sortOrder != "NONE")
                  {
                      outputText = GetSortedGroup(sortOrder,ref groupByQueryResult);
                      if (!(string.IsNullOrEmpty(outputText)))
                      {
                          return outputText;
                      }
                  }
                  
                   
                   // An empty result means no target-type rows were found. The else branch then
                   // writes one group with an empty VALUE holding every root child.
                   if (groupByQueryResult != null && groupByQueryResult.ToArray().Length > 0)
                   {
                       foreach (var result in groupByQueryResult)
                       {

                          
                        // The start tag is left unclosed until after AggregateData, which receives
                        // the same builder, and the closing ">" is appended afterwards.
                        groupByColumnValue = ALCommon.TrimAndReplaceSpecialChars(result.GroupByColumnValue);
                        sb_HierarichalXML.AppendFormat("<GROUPDATA NAME='{0}' VALUE='{1}'", relationshipColumnName, groupByColumnValue);
                        sb_GroupDataXML = new StringBuilder();
                        // XElement does not override Equals, so the set compares row instances by
                        // reference.
                        HashSet<XElement> groupRows = new HashSet<XElement>();
                          foreach (var objresult in result.groupData)
                          {

                              // The column's parent is the node element when a relationship exists
                              // and the row otherwise. In the relationship case, two more Parent
                              // steps reach the row.
                              xEle = objresult.Parent;

                              XElement ele = null;
                              
                              XElement groupingParent = null;
                              XElement groupingParentClone = null;
                              IEnumerable<XElement> innerRelationships = null;
                             string formatedValue=null;
                             int count=0;
                              innerXMLString = null;
                              if (relationshipExists == true)
                              {

                                  // Getting the parent(which contains the specified element as the child)
                                  xEle = xEle.Parent.Parent;


                              }

                              // A row is emitted once per group, even if several of its
                              // relations share this group's value.
                              if (!groupRows.Add(xEle))
                              {
                                  continue;
                              }

                              // The row is deep-copied so that trimming its relationships cannot
                              // alter xDoc_Data, which the other groups still read.
                              ele = new XElement(xEle);
                              // If Relationship exists and it has multiple inner relationship
                              if (relationshipExists == true)
                              {
                                  // Getting the number of relationship nodes
                                  innerRelationships = ele.Elements(groupByRelationshipName).Elements(groupByNodeName).Elements(groupByColumnName);
                                  // With several related nodes, the copy keeps only the first node
                                  // whose key equals this group's value. A row listed under "A"
                                  // and "B" thus shows just the matching relation in each group.
                                  // ReplaceAll removes the relationship element's existing
                                  // children and attributes before adding the clone.
                                  if (innerRelationships != null && innerRelationships.Count<XElement>()>1)
                                  {
                                      
                                      // Necessary to replace all because the xMLCollectionsElement will have the same attribute as the [0] index element of the object ref element
                                      groupingParent = ele.Element(groupByRelationshipName);
                                      count=innerRelationships.Count<XElement>();
                                      
                                      // Now based on the grouped value, get the corresponding element
                                      for(int i=0;i<count;i++)
                                      {
                                          xEle = innerRelationships.ElementAt(i);
                                          formatedValue = FormatValueForGroupDataType(xEle,groupByFieldDataType);
                                          if (formatedValue == result.GroupByColumnValue)
                                          {
                                              groupingParentClone = new XElement(xEle.Parent);
                                              break;
                                          
                                          }

                                      }

                                      // Get the new xml
                                      
                                      groupingParent.ReplaceAll(groupingParentClone);
                                  }


                              }

                              // GetDataNodesForGroup returns the converted row markup through the
                              // ref string and returns an error key on failure.
                              outputText=GetDataNodesForGroup(ele, relationshipList, currLevel, TotalGroupLevels, ref innerXMLString);
                              if (!(string.IsNullOrEmpty(outputText)))
                              {
                                  return outputText;
                              }

                              sb_GroupDataXML.Append(innerXMLString);

                          }

                          // The group's rows are wrapped so the same string can serve both as
                          // AggregateData input and as dataXML for the next level.
                          outerXMLString = "<GROUPDATA>" + sb_GroupDataXML.ToString() + "</GROUPDATA>";
                          //Aggregating the data
                          outputText=AggregateData(aggregationColumns, outerXMLString, str_TargetObjectTypeName, str_TargetObjectPK, ref sb_HierarichalXML);
                          if (!(string.IsNullOrEmpty(outputText)))
                          {
                              return outputText;
                          }
                          sb_HierarichalXML.Append(">");
                          // The child levels are written inside this element before its closing
                          // tag is appended.
                          outputText=GroupData(xDoc_Config, relationshipList, TotalGroupLevels, aggregationColumns, sortColumns, outerXMLString, currLevel, str_TargetObjectTypeName, str_TargetObjectPK, ref sb_HierarichalXML);
                          if (!(string.IsNullOrEmpty(outputText)))
                          {
                              return outputText;
                          }
                          sb_HierarichalXML.Append("</GROUPDATA>");
                          
                       
                      }




                   }
                   else{

                      
                      
                       // No grouping for this level
                       sb_HierarichalXML.AppendFormat("<GROUPDATA NAME='{0}' VALUE='{1}'", relationshipColumnName, groupByColumnValue);
                       sb_GroupDataXML = new StringBuilder();
                       foreach (var objresult in xDoc_Data.Root.Elements())
                       {
                               
                               outputText = GetDataNodesForGroup(objresult, relationshipList, currLevel, TotalGroupLevels, ref innerXMLString);
                               if (!(string.IsNullOrEmpty(outputText)))
                               {
                                   return outputText;
                               }

                           sb_GroupDataXML.Append(innerXMLString);
                       }
                       
                      outerXMLString = "<GROUPDATA>" + sb_GroupDataXML.ToString() + "</GROUPDATA>";
                       //Aggregating the data
                       outputText=AggregateData(aggregationColumns, outerXMLString, str_TargetObjectTypeName, str_TargetObjectPK, ref sb_HierarichalXML);
                       if (!(string.IsNullOrEmpty(outputText)))
                       {
                           return outputText;
                       }
                        sb_HierarichalXML.Append(">");
                       outputText=GroupData(xDoc_Config, relationshipList, TotalGroupLevels, aggregationColumns, sortColumns, outerXMLString, currLevel, str_TargetObjectTypeName, str_TargetObjectPK, ref sb_HierarichalXML);
                       if (!(string.IsNullOrEmpty(outputText)))
                       {
                           return outputText;
                       }
                       sb_HierarichalXML.Append("</GROUPDATA>");
                   }
               }
               else
               {
                    //THIS is where group by ends. So output is just the group by data and the group by aggregation data
                   // Sort here

                   outputText=GetNLevelSortedData(sortColumns,ref dataXML);
                   if (!(string.IsNullOrEmpty(outputText)))
                   {
                       return outputText;
                   }

                   // Above level 1, dataXML is a GROUPDATA wrapper built by the parent call, whose
                   // content is already converted row markup. Its inner text is appended directly.
                   // At level 1, no grouping was configured at all, so the raw rows are converted
                   // here.
                   if (currLevel > 1)
                   {
                       // Get the inner text of the <GROUPDATA> tag alone
                       outerXMLString = Welbeza.ALCommon.GetInnerValue(ref dataXML, "<GROUPDATA>", "</GROUPDATA>");
                   }
                   else
                   {
                       sb_GroupDataXML = new StringBuilder();
                       xDoc_Data = System.Xml.Linq.XDocument.Parse(dataXML);
                       foreach (var result in xDoc_Data.Root.Elements())
                       {

                           outputText = GetDataNodesForGroup(result, relationshipList, currLevel, TotalGroupLevels, ref innerXMLString);
                           if (!(string.IsNullOrEmpty(outputText)))
                           {
                               return outputText;
                           }
                           sb_GroupDataXML.Append(innerXMLString);
                       }


                       outerXMLString = sb_GroupDataXML.ToString();
                   }

                   if (!string.IsNullOrEmpty(outerXMLString))
                   {
                       sb_HierarichalXML.Append(outerXMLString);
                   }



               }
            
            
           

           }
           catch(Exception)
           {
               // Any exception is reduced to this one key. Markup already appended to
               // sb_HierarichalXML stays in the builder.
               outputText = "Err_AdhocReport_Report_Group_Data";
               return outputText;
           }

           return outputText;
       }

        /// <summary>
        /// Fills in missing elements so every target row carries the group column. The steps must
        /// run in this order: rows given an empty relationship element in the first pass are then
        /// found by the second query and given a node, and those nodes are then given the column by
        /// the third. SetElementValue with "" creates an empty child element. The XPath expressions
        /// are built by string concatenation, so the names must be valid XPath element names.
        /// </summary>
        private void HandleEmptyNodes(string str_TargetObjectTypeName,string relationShipName,string nodeName,string groupByColumnName,ref XDocument xDoc_SearchOutput)
        {
            IEnumerable<XElement> emptyRelationShip = null;

            // If the relationship name and nodename is the same , then there is no relationship ( Eg ; ORIGINALASSET)
            if (relationShipName != nodeName)
            {

                // CASE 1: If the relationship element itself doesnt exists and hence the groupbycolumn too doesnt exist. Then add groupbycolumn with value empty
                // If no entry in the output xml for the particular relationship ( then the group by column wouldnt exist) .For better grouping insert the relationship and the groupby column

                // CASE 2: If the relationship element itself exists, but the nodeName element itself doesnt exists and hence the grouvpby column does not exist. Then add node element with the groupby column in it

                // CASE 3: If the nodename element also exists but the column groupbycolumn doesnt exist. Then add that column with value empty

                // Get the nodes that have no corresponding sort column-this is case 1 and case 2
                emptyRelationShip = xDoc_SearchOutput.Root.XPathSelectElements(str_TargetObjectTypeName + "[not(" + relationShipName + ")]");
                if (emptyRelationShip != null)
                {

                    foreach (XElement ele in emptyRelationShip)
                    {
                        // CASE 1
                        // Create the first level relationship element
                        ele.SetElementValue(relationShipName, "");

                    }

                }


                emptyRelationShip = xDoc_SearchOutput.Root.XPathSelectElements(str_TargetObjectTypeName + "/" + relationShipName + "[not(" + nodeName + ")]");
                if (emptyRelationShip != null)
                {

                    foreach (XElement ele in emptyRelationShip)
                    {
                        // CASE 2
                        // Create the next children node
                        ele.SetElementValue(nodeName, "");

                    }

                }




                emptyRelationShip = xDoc_SearchOutput.Root.XPathSelectElements(str_TargetObjectTypeName + "/" + relationShipName + "/" + nodeName + "[not(" + groupByColumnName + ")]");
                if (emptyRelationShip != null)
                {

                    foreach (XElement ele in emptyRelationShip)
                    {
                        // CASE 3

                        // Create the groupby column name with empty value
                        ele.SetElementValue(groupByColumnName, "");

                    }

                }
            }
            else
            {
               // With no relationship, only the direct column child needs to exist on each row.
               emptyRelationShip = xDoc_SearchOutput.Root.XPathSelectElements(str_TargetObjectTypeName + "[not(" + groupByColumnName + ")]");
                if (emptyRelationShip != null)
                {

                    foreach (XElement ele in emptyRelationShip)
                    {
                        // CASE 3

                        // Create the groupby column name with empty value
                        ele.SetElementValue(groupByColumnName, "");

                    }

                }

            }
        }
        
      

        #endregion

    }
    #endregion
}
