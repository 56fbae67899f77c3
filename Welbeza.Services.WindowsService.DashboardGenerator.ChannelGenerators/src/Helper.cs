using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Web;
using System.Xml.XPath;
using System.Globalization;
using System.Linq;
using System.Security;
using Welbeza.Services.Engines;
using System.Xml.Serialization;
using System.IO;
using System.Resources;


namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{
    /// <summary>
    /// This class ensure that all the common methods that are to be used by channels are present. 
    /// And so all that is required is creation of a child with the unique methods.
    /// </summary> 
    public class Helper
    {
        /// <summary>
        /// Extracts distinct Nodes from nodelist depending on .
        /// </summary>
        /// <param name="InputDocument">The Xml. Eg:Calendar Feed Xml (<CalandarFeed></CalandarFeed>)</param>
        /// <param name="NodeXPath">Xpath for the nodes to be extracted</param>
        /// <param name="DataType">Datatype such as Datetime, String</param> 
        /// <returns>Returns a sorted distinct XmlnodeList</returns> 
        public static XmlNodeList GetDistinctNodes(XmlDocument InputDocument, string NodeXPath,string DataType) 
        {
            // The container element is created by InputDocument but never attached to its tree. It
            // exists only to hold the copied Node elements so that a SelectNodes call can hand
            // them back as an XmlNodeList.
            XmlNode _OutputNode = InputDocument.CreateElement("NodeList");
            XmlNodeList _InputDateNodes = InputDocument.SelectNodes(NodeXPath);
            // SortedList keys are unique and are kept in ascending order by the default comparer,
            // which compares strings using the current culture. Later nodes whose key is already
            // present are dropped, so the first node seen for each value is the one kept.
            SortedList _DuplicateEliinatorList = new SortedList();
            string _YearMonthDayOrderedDateFormat=null;
            string _DateInWordsFormatted=null;
            string _DataType = DataType;
            // The switch is case-sensitive. Only the exact text "DATETIME" takes the date path,
            // and "DateTime" or any other value falls to the plain InnerXml comparison.
            switch (_DataType)
            {
                case "DATETIME":
                    foreach (XmlNode _DateNode in _InputDateNodes)
                    {
                        // Every selected node must have DAY, MONTH and YEAR children, or
                        // GetFormatedDate throws. Only the YearMonthDay string is used here, as
                        // the key; the words form it also returns is ignored.
                        GetFormatedDate(_DateNode, out _DateInWordsFormatted, out _YearMonthDayOrderedDateFormat);
                        // The SortedList indexer returns null for a missing key. This
                        // check-then-add keeps the first node for each key and avoids the
                        // ArgumentException that Add throws on a duplicate key.
                        if (_DuplicateEliinatorList[_YearMonthDayOrderedDateFormat] == null)
                        {
                            _DuplicateEliinatorList.Add(_YearMonthDayOrderedDateFormat, _DateNode);
                        }
                    }
                    break;
                default :
                    foreach (XmlNode _DateNode in _InputDateNodes)
                    {
                        // The key is the raw InnerXml, so markup and whitespace count: "<A>1</A>"
                        // and "<A> 1</A>" are different keys. Example: nodes with inner XML "b",
                        // "a", "b" yield two output nodes, "a" then "b".
                        if (_DuplicateEliinatorList[_DateNode.InnerXml] == null)
                        {
                            _DuplicateEliinatorList.Add(_DateNode.InnerXml, _DateNode);
                        }
                    }
                    break;

            }
             
            // Entries are read by index, which follows key order. Each one is copied into a new
            // element named Node, and only its InnerXml is carried over. The original element name
            // and its attributes are not part of the output.
            for (int i = 0; i < _DuplicateEliinatorList.Count; i++)
            { 
                XmlNode _TempNode = InputDocument.CreateElement("Node");
                _TempNode.InnerXml = ((XmlNode)_DuplicateEliinatorList.GetByIndex(i)).InnerXml; 
                _OutputNode.AppendChild(_TempNode);
            }
            // The result lists the Node children of the detached container in sorted key order. An
            // empty input XPath result gives an empty list, not null.
            return _OutputNode.SelectNodes("Node");
        }

       
        /// <summary>
        /// Compares the inner values of the nodes in the list and sorts them
        /// </summary>
        /// <param name="XmlNodeListToSort">The nodelist to be sorted.</param>
        /// <returns>Returns a Sorted Xml Nodelist</returns>
        public static XmlNodeList GetSortedNodeList(XmlNodeList XmlNodeListToSort)
        {
            // A fresh document receives the imported copies, so the returned nodes belong to a
            // different document than the input nodes. A caller must use ImportNode before
            // inserting them into the source document.
            XmlDocument _OutputDoc = new XmlDocument();
            XmlNode _OutputNode = _OutputDoc.CreateElement("NodeList");

            // Unlike GetDistinctNodes, this method keeps duplicates: a repeated key gets a numeric
            // suffix, so every input node appears in the output.
            SortedList _DuplicateEliinatorList = new SortedList();
            int i = 0;
            //Iterating thru the nodes in the list
            foreach (XmlNode _QuickDataNode in XmlNodeListToSort)
            {
                // The key is the node's InnerText, which joins the text of all its descendants and
                // leaves out markup.
                if (_DuplicateEliinatorList[_QuickDataNode.InnerText] == null)
                {
                    _DuplicateEliinatorList.Add(_QuickDataNode.InnerText, _QuickDataNode);
                }
                else
                {
                    // The suffix is the node's position i in the input. Example: texts "a", "a",
                    // "a1" give i=0 key "a" and i=1 key "a1". At i=2 the text "a1" is already
                    // taken, so its key grows to "a12". The final order is a, a1 (the second "a"),
                    // a12 (the real "a1").
                    string _UniqueKey = _QuickDataNode.InnerText + i;
                    // Each pass appends i once more, for example "x3" to "x33" to "x333", until
                    // the key is free. Because the list holds a finite number of keys, the loop
                    // ends.
                    while (_DuplicateEliinatorList.ContainsKey(_UniqueKey))
                    {
                        _UniqueKey = _UniqueKey + i;
                    }
                    _DuplicateEliinatorList.Add(_UniqueKey, _QuickDataNode);
                    
                }
                // The counter advances for every node, not just duplicates, so a suffix always
                // equals the node's zero-based position in the input list.
                i++;
                
            }
            
            for (int j = 0; j < _DuplicateEliinatorList.Count; j++)
            {
                // ImportNode with deep set to true copies the node together with its attributes
                // and descendants into _OutputDoc. The input nodes are left in their own document
                // untouched.
                _OutputNode.AppendChild(_OutputDoc.ImportNode((System.Xml.XmlNode)_DuplicateEliinatorList.GetByIndex(j), true));
            }
            // The "*" step selects only element children. A text or comment node in the input
            // would be appended above but left out of the returned list.
            return _OutputNode.SelectNodes("*");
        }


        /// <summary>
        /// Compares the nodes on the attribute passed in the list and sorts them
        /// </summary>
        /// <param name="XmlNodeListToSort">The nodelist to be sorted.</param>
        /// <param name="Attribute">The attribute on the node on which the nodelist is to be sorted</param>
        /// <returns>Returns a Sorted Xml Nodelist</returns>
        public static XmlNodeList GetSortedNodeListByAttribute(XmlNodeList XmlNodeListToSort, string Attribute)
        {
            XmlDocument _OutputDoc = new XmlDocument();
            XmlNode _OutputNode = _OutputDoc.CreateElement("NodeList");

            SortedList _DuplicateEliinatorList = new SortedList();
            int i = 0;
            //Iterating thru the nodes in the list
            foreach (XmlNode _QuickDataNode in XmlNodeListToSort)
            {
                // The cast throws InvalidCastException for any node that is not an element.
                // GetAttribute returns "" when the attribute is missing, so the first node lacking
                // it takes the key "". A later such node at position 3 takes "3", which sorts
                // among attribute values made of digits.
                if (_DuplicateEliinatorList[((XmlElement)_QuickDataNode).GetAttribute(Attribute).ToString()] == null)
                {
                    _DuplicateEliinatorList.Add(((XmlElement)_QuickDataNode).GetAttribute(Attribute), _QuickDataNode);
                }
                else
                {
                    // Duplicate keys follow the same suffix scheme as GetSortedNodeList, using the
                    // attribute value and the node's position: a second "B" at position 4 becomes
                    // "B4".
                    string _UniqueKey = ((XmlElement)_QuickDataNode).GetAttribute(Attribute) + i;
                    while (_DuplicateEliinatorList.ContainsKey(_UniqueKey))
                    {
                        _UniqueKey = _UniqueKey + i;
                    }
                    _DuplicateEliinatorList.Add(_UniqueKey, _QuickDataNode);
                }
                // The position counter counts every node, so the suffix marks where the duplicate
                // sat in the input.
                i++;
            }

            for (int j = 0; j < _DuplicateEliinatorList.Count; j++)
            {
                _OutputNode.AppendChild(_OutputDoc.ImportNode((System.Xml.XmlNode)_DuplicateEliinatorList.GetByIndex(j), true));
            }
            return _OutputNode.SelectNodes("*");
        }

        /// <summary>
        /// Compares the nodes on the element passed in the list and sorts them
        /// </summary>
        /// <param name="XmlNodeListToSort">The nodelist to be sorted.</param>
        /// <param name="ElementName">The element on the node on which the nodelist is to be sorted</param>
        /// <returns>Returns a Sorted Xml Nodelist</returns>
        public static XmlNodeList GetSortedNodeListByElement(XmlNodeList XmlNodeListToSort, string ElementName)
        {
            XmlDocument _OutputDoc = new XmlDocument();
            XmlNode _OutputNode = _OutputDoc.CreateElement("NodeList");

            SortedList _DuplicateEliinatorList = new SortedList();
            int i = 0;
            //Iterating thru the nodes in the list
            foreach (XmlNode _QuickDataNode in XmlNodeListToSort)
            {
                // ElementName is an XPath evaluated relative to each node and must match in every
                // node. A node without a match makes .InnerText throw NullReferenceException. The
                // same lookup runs up to three times per node.
                if (_DuplicateEliinatorList[_QuickDataNode.SelectSingleNode(ElementName).InnerText] == null)
                {
                    _DuplicateEliinatorList.Add(_QuickDataNode.SelectSingleNode(ElementName).InnerText, _QuickDataNode);
                }
                else
                {
                    // A repeated child value gets the node's position appended, for example "Red"
                    // at position 2 becomes "Red2". The extended key still sorts by string
                    // comparison, which can move it after other keys that start with the same
                    // text.
                    string _UniqueKey = _QuickDataNode.SelectSingleNode(ElementName).InnerText + i;
                    while (_DuplicateEliinatorList.ContainsKey(_UniqueKey))
                    {
                        _UniqueKey = _UniqueKey + i;
                    }
                    _DuplicateEliinatorList.Add(_UniqueKey, _QuickDataNode);
                }
                i++;
            }

            for (int j = 0; j < _DuplicateEliinatorList.Count; j++)
            {
                // Each node is deep-imported into the new document in ascending order of the child
                // element's text.
                _OutputNode.AppendChild(_OutputDoc.ImportNode((System.Xml.XmlNode)_DuplicateEliinatorList.GetByIndex(j), true));
            }
            return _OutputNode.SelectNodes("*");
        }
        

        /// <summary>
        /// Returns a date value converted to its string representation based on user preferences
        /// </summary>
        /// <param name="OMDataNode">DateXml</param>
        /// <param name="DateInWords">Thedate in words format</param>
        /// <param name="YearMonthDay">The date for sorting</param>
        public static void GetFormatedDate(XmlNode OMDataNode, out string DateInWords, out string YearMonthDay)
        {
            // Convert.ToInt32 throws FormatException for non-numeric DAY, MONTH or YEAR text. A
            // missing element makes InnerText throw NullReferenceException.
            DateInWords = "";
            int _Day;
            int _Month; 
            int _Year;
            DateTime _DateTime;

            //Commonly used nodes
            _Day = Convert.ToInt32(OMDataNode.SelectSingleNode("DAY").InnerText);
            _Month = Convert.ToInt32(OMDataNode.SelectSingleNode("MONTH").InnerText);
            _Year = Convert.ToInt32(OMDataNode.SelectSingleNode("YEAR").InnerText);
            // The DateTime constructor throws ArgumentOutOfRangeException for impossible values
            // such as month 13 or day 31 in a 30-day month. No time part is read, so the value is
            // midnight.
            _DateTime = new DateTime(_Year, _Month, _Day);
            // GetDateTimeFormats returns every standard pattern applied to this date for en-US.
            // The entry at index 10 is taken and its commas are turned into spaces, so the result
            // depends on the order of that framework array.
            DateInWords = _DateTime.GetDateTimeFormats(CultureInfo.GetCultureInfo("en-US"))[10].Replace(',', ' ');
            // The entry at index 5 is the string GetDistinctNodes uses as its duplicate and sort
            // key. Dates there are therefore compared as text in that layout.
            YearMonthDay = _DateTime.GetDateTimeFormats(CultureInfo.GetCultureInfo("en-US"))[5];
        }
           
        /// <summary>
        /// Returns a date value converted to its string representation based on user preferences
        /// </summary>
        /// <param name="ThreadContextData">This contains session level information and unique for each thread</param>        
        /// <param name="OMDataNode">The Xml node containing the Date information</param> 
        /// <param name="FormatedDate">Out param returning Date based on user preference</param>
        /// <param name="FormatedDateTime">Out param returning DateTime based on user preference</param>
        public static void GetFormatedDate(ref ChannelContextData ThreadContextData, XmlNode OMDataNode, out string FormatedDate, out string FormatedDateTime)
        {
            // Both outputs start as null and are always overwritten at the end unless an exception
            // occurs on the way.
            FormatedDate = null;
            FormatedDateTime = null;
            //Date time format and date format based on user preference.
            string _DateFormatting = null;
            string _DateTimeFormatting = null;

            string _TenantName;
            string _Language;

            //Used for extracting the current culture based on user language
            CultureInfo _MyCultureInfo = null;
            string _CultureCode = null;

            //Temporary variables used to store values until they are written to their final destination.
            string _StrTemp;


            string _Day;
            string _Month;
            string _Year;
            // The time parts default to "0", so a node with only DAY, MONTH and YEAR still
            // produces a date-time string at midnight. PrepareDate, by contrast, defaults the hour
            // to 12.
            string _Hour = "0";
            string _Minute = "0";
            string _Second = "0";

            //Retrives the user preference date format, time format from the Cache manager, will be set in the cachemanger context data.
            ThreadContextData.Cachemanger.GetDateFormatting(ref ThreadContextData.InputData.Standardparameters, ref _DateFormatting, ref _DateTimeFormatting);

            //Getting localization culture info based on user language.
            _TenantName = ThreadContextData.InputData.Standardparameters.TenantName;
            _Language = ThreadContextData.InputData.Standardparameters.Language;
            // The culture name comes from Localization.GetCultureName for the session language and
            // tenant. new CultureInfo throws CultureNotFoundException if that name is unknown to
            // the runtime.
            _MyCultureInfo = new CultureInfo(Localization.GetCultureName(_Language, _TenantName));

            // The string returned for the tenant is passed unchanged as the first argument to both
            // formatting calls below. The culture code it fills by ref is not read afterwards in
            // this method.
            _StrTemp = ALCommon.GetFormatDetails(_TenantName, ref _CultureCode);

            // DAY, MONTH and YEAR are required, and a missing one throws NullReferenceException
            // here. Values stay as strings, so no range check happens in this method.
            _Day = OMDataNode.SelectSingleNode("DAY").InnerText;
            _Month = OMDataNode.SelectSingleNode("MONTH").InnerText;
            _Year = OMDataNode.SelectSingleNode("YEAR").InnerText;
            // Each optional time element replaces its "0" default only when it exists under
            // OMDataNode.
            if (OMDataNode.SelectSingleNode("HOUR") != null)
            {
                _Hour = (OMDataNode.SelectSingleNode("HOUR").InnerText);
            }
            if (OMDataNode.SelectSingleNode("MINUTE") != null)
            {
                _Minute = (OMDataNode.SelectSingleNode("MINUTE").InnerText);
            }

            if (OMDataNode.SelectSingleNode("SECOND") != null)
            {
                _Second = (OMDataNode.SelectSingleNode("SECOND").InnerText);
            }

            //Retrivals formatted in accordance to user preference and in the user language
            FormatedDate = ALCommon.FormatDateField(_StrTemp, _Day, _Month, _Year, _MyCultureInfo);
            // Both outputs come from the same inputs and culture. The date-time call receives all
            // six parts plus a null final argument.
            FormatedDateTime = ALCommon.FormatDateTimeField(_StrTemp, _Day, _Month, _Year, _Hour, _Minute, _Second, _MyCultureInfo, null);
        }


        /// <summary>
        /// Returns a date value converted to DateTime Object
        /// </summary>
        /// <param name="OMDataNode">>The Xml node containing the Date information</param>
        /// <returns>Returns an object of datetime </returns>
        /// 

        public static System.DateTime PrepareDate(XmlNode OMDataNode)
        {
            int _DateDay;
            int _DateMonth;
            int _DateYear;

            // When HOUR is missing the hour is 12, not midnight. Example: DAY 5, MONTH 3, YEAR
            // 2020 with no time elements returns day 5 of month 3 at 12:00:00.
            int _DateHour = 12;
            int _DateMinute = 00;
            int _DateSecond = 00;

            //Commonly used nodes
            _DateDay = Convert.ToInt32(OMDataNode.SelectSingleNode("DAY").InnerText);
            // Convert.ToInt32 throws FormatException on non-numeric text. A missing DAY, MONTH or
            // YEAR element throws NullReferenceException before conversion.
            _DateMonth = Convert.ToInt32(OMDataNode.SelectSingleNode("MONTH").InnerText);
            _DateYear = Convert.ToInt32(OMDataNode.SelectSingleNode("YEAR").InnerText);
            if (OMDataNode.SelectSingleNode("HOUR") != null)
            {
                _DateHour = Convert.ToInt32(OMDataNode.SelectSingleNode("HOUR").InnerText);
            }
            if (OMDataNode.SelectSingleNode("MINUTE") != null)
            {
                _DateMinute = Convert.ToInt32(OMDataNode.SelectSingleNode("MINUTE").InnerText);
            }

            if (OMDataNode.SelectSingleNode("SECOND") != null)
            {
                _DateSecond = Convert.ToInt32(OMDataNode.SelectSingleNode("SECOND").InnerText);
            }
            // The constructor throws ArgumentOutOfRangeException for values outside valid ranges,
            // for example HOUR 24 or MINUTE 60.
            return new DateTime(_DateYear, _DateMonth, _DateDay, _DateHour, _DateMinute, _DateSecond);
        }

        /// <summary>
        /// Returns a string value converted to its string representation with currency based on user preferences
        /// </summary>
        /// <param name="ThreadContextData">This contains session level information and unique for each thread</param>
        /// <param name="Currency">The Currency Name for the amount</param>
        /// <param name="Amount">The Amount for which the currency is to be formatted</param>        
        /// <returns>Formatted amount based on user preference</returns>
        public static string GetFormattedCurrency(ref ChannelContextData ThreadContextData, string Currency, string Amount)
        {
            //variable to check if the currency is to shown or not from the user
            bool _ShowCurrency = false;
            string _DecimalDigits = null;
            string _DecimalSeparator = null;
            string _GroupSeparator = null;

            // The cache manager fills the show flag, digit count and both separators by ref. Its
            // return value is ignored here, unlike in PrepareCurrencySetting, which falls back to
            // defaults when it returns non-null.
            ThreadContextData.Cachemanger.GetCurrencyFormatting(ref ThreadContextData.InputData.Standardparameters,
                ref _ShowCurrency, ref _DecimalDigits, ref _DecimalSeparator, ref _GroupSeparator);

            //Conversion fo currency to format specified by user, If user sends a different culture than en-US
            System.Globalization.CultureInfo nfi = new System.Globalization.CultureInfo(ALCommon.GetCurrentCulture());
            // A CultureInfo created with new is writable, so overriding the number format affects
            // only this instance. Convert.ToInt32(null) gives 0, which means no decimals.
            // NumberDecimalDigits throws outside 0 to 99, and the decimal separator setter throws
            // on null or empty text.
            nfi.NumberFormat.NumberDecimalDigits = Convert.ToInt32(_DecimalDigits);
            nfi.NumberFormat.NumberDecimalSeparator = _DecimalSeparator;
            nfi.NumberFormat.NumberGroupSeparator = _GroupSeparator;

            // The output depends only on whether Currency is null. Each value of _ShowCurrency
            // leads to a pair of branches that build the same text.
            if (_ShowCurrency)
            {
                if (Currency != null)
                {
                    return Currency + " " + (Convert.ToDouble(Amount)).ToString("N", nfi).ToString();
                }
                else
                {
                    double _myval = Convert.ToDouble(Amount);
                    // The "N" format writes group separators and exactly NumberDecimalDigits
                    // decimals, rounding any extra digits.
                    return _myval.ToString("N", nfi).ToString();
                }
            }
            else if (Currency != null)
            {
                return Currency + " " + (Convert.ToDouble(Amount)).ToString("N", nfi).ToString();
            }
            else
                return Convert.ToDouble(Amount).ToString("N", nfi).ToString();
        }

        /// <summary>
        /// Converts a passed decimal number with select number of digits and separators as specified by the user
        /// </summary>
        /// <param name="ThreadContextData">This contains session level information and unique for each thread</param>
        /// <param name="Value">The amount that needs to be converted</param>
        /// <returns>Returns the string representation of number based on user preference</returns>
        public static string GetFormattedFloat(ref ChannelContextData ThreadContextData, string Value)
        {
            string _DecimalDigits = null;
            string _DecimalSeparator = null;
            string _GroupSeparator = null;

            ThreadContextData.Cachemanger.GetFloatFormatting(ref ThreadContextData.InputData.Standardparameters,
              ref _DecimalDigits, ref _DecimalSeparator, ref _GroupSeparator);

            //Conversion fo currency to format specified by user, If user sends a different culture than en-US
            System.Globalization.CultureInfo nfi = new System.Globalization.CultureInfo(ALCommon.GetCurrentCulture());
            // The digit count and separators come from the float preferences rather than the
            // currency ones. The base culture still comes from ALCommon.GetCurrentCulture.
            nfi.NumberFormat.NumberDecimalDigits = Convert.ToInt32(_DecimalDigits);
            nfi.NumberFormat.NumberDecimalSeparator = _DecimalSeparator;
            nfi.NumberFormat.NumberGroupSeparator = _GroupSeparator;

            // The value is parsed as a double with the current thread culture. Example: "0.125"
            // with 1 digit, "," as decimal and "." as group gives a one-decimal result written
            // with a comma, such as "0,1".
            return Convert.ToDouble(Value).ToString("N", nfi).ToString();
        }

        
        /// <summary>
        /// Converts a passed decimal number with select number of digits and separators as specified by the user
        /// </summary>
        /// <param name="ThreadContextData">This contains session level information and unique for each thread</param>
        /// <param name="Value">The amount that needs to be converted</param>
        /// <returns>Returns the string representation of number based on user preference</returns>

        public static string GetFormattedNumericField(ref ChannelContextData ThreadContextData, string Value)
        {
            string _DecimalDigits = null;
            string _DecimalSeparator = null;
            string _GroupSeparator = null;

            ThreadContextData.Cachemanger.GetNumericFormatting(ref ThreadContextData.InputData.Standardparameters,
              ref _DecimalDigits, ref _DecimalSeparator, ref _GroupSeparator);

            //Conversion fo currency to format specified by user, If user sends a different culture than en-US
            System.Globalization.CultureInfo nfi = new System.Globalization.CultureInfo(ALCommon.GetCurrentCulture());
            // The same pattern as GetFormattedFloat, but the settings come from
            // GetNumericFormatting.
            nfi.NumberFormat.NumberDecimalDigits = Convert.ToInt32(_DecimalDigits);
            nfi.NumberFormat.NumberDecimalSeparator = _DecimalSeparator;
            nfi.NumberFormat.NumberGroupSeparator = _GroupSeparator;

            // Convert.ToDecimal keeps up to 28 to 29 significant digits exactly, so long values
            // are not subject to binary floating-point rounding as in the double-based methods. It
            // throws OverflowException beyond the decimal range, and null becomes 0.
            return Convert.ToDecimal(Value).ToString("N", nfi).ToString();            
        }

        /// <summary>
        /// This method change the XML string (acturallly a string made of the XML elements) value to a XPath string value. 
        /// e.g. if string passed is "Today's Date" then the return value will be "Today' + "'" + 's Date".Means XPath will again convert this "'" to "'" and will make it as "Today's Date".
        /// </summary>
        /// <param name="InputString">Input XML string (string made of XML elements) </param>
        /// <returns>Returns string which can be used safely as an string value for a node in XPath</returns>
        /// <example></example>
        public static string GetXpathValueString(string InputString)
        {
            // The result comes entirely from ALXmlUtil.GetXpathValueString; this wrapper adds no
            // processing of its own.
            return ALXmlUtil.GetXpathValueString(InputString);
        }

        /// <summary>
        /// This method replaces all the special javascipt characters used in the data coming from database with 'AL<<NUMBER>>AL'
        /// e.g. if string passed is ' text " text' then the return value will be AL3AL text AL2AL text AL3AL. Where AL3AL shows the special javascript character '.
        /// This method applies the above said convesion for the falled given below.
        /// ORDER OF CONVERSION MUST BE FOLLOWED WHILE DEALING WITH CONVERSION 
        /// '	AL3AL - Single quote (Java script deliminator)
        /// &	AL1AL - Ampersand
        /// "	AL2AL - Double quote (XML deliminator)        
        /// </summary>
        /// <param name="InputString">Input XML string (string made of XML elements) </param>
        /// <returns>Returns string which can be used safely as an argument to a javascript function.</returns>
        /// <example></example>
        public static string EncodeJavascriptParamterChar(string InputString)
        {
            // Appending a null string to a StringBuilder adds nothing, so null input returns an
            // empty string.
            StringBuilder _TempStringBuilder = new StringBuilder();
            _TempStringBuilder.Append(InputString);

            // The replacement tokens contain only letters and digits. No later step can therefore
            // reintroduce a character that an earlier step removed. Example: a'b,(c) becomes
            // aAL3ALbAL6ALAL4ALcAL5AL.
            _TempStringBuilder.Replace("&", "AL1AL");
            _TempStringBuilder.Replace("\"", "AL2AL");
            _TempStringBuilder.Replace("'", "AL3AL");

            _TempStringBuilder.Replace("(", "AL4AL");
            _TempStringBuilder.Replace(")", "AL5AL");
            _TempStringBuilder.Replace(",", "AL6AL");

            // Angle brackets are tokenised as well, so the result can sit inside an HTML attribute
            // and a JavaScript string without producing tag delimiters.
            _TempStringBuilder.Replace("<", "AL7AL");
            _TempStringBuilder.Replace(">", "AL8AL");

            InputString = _TempStringBuilder.ToString();
            return InputString;

        }

        /// <summary>
        /// This method calls method which does encryption of inputstring. Just to hide encrytion method code
        /// </summary>
        /// <param name="InputString">Input XML string (string made of XML elements) </param>
        /// <returns>Returns encrypted string </returns>
        /// <example></example>
        public static string Encrypt(string InputString)
        {
            // This is just a intermediarry step to hide ALCommon class.
            return ALCommon.Encrypt(InputString);
        }


        public static string EncodetoHTMLString(string InputString)
        {
            // HtmlEncode runs before the newline replacement, so the inserted <BR> tags stay as
            // markup. Swapping the order would encode them to &lt;BR&gt;. Carriage returns are
            // left in place. HtmlEncode returns null for null input, and the Replace call then
            // throws NullReferenceException.
            InputString = HttpUtility.HtmlEncode(InputString);
            return InputString.Replace("\n", "<BR>");
        }

        /// <summary>
        /// This method calls method which does decryption of inputstring. Just to hide decrytion method code
        /// </summary>
        /// <param name="InputString">Input XML string (string made of XML elements) </param>
        /// <returns>Returns encrypted string </returns>
        /// <example></example>
        public static string Decrypt(string InputString)
        {
            // This is just a intermediarry step to hide ALCommon class.
            return ALCommon.Decrypt(InputString);
        }



        /// <summary>
        /// This method search the XML to find the node specified by Xpath1 and Name. Hence get the encapsulated object's XmlNode for further
        /// searching inside the encapsulated object XML tree
        /// </summary>
        /// <param name="iSearchRecord">Input XML node to search in </param>
        /// <param name="NavigationPath">XPath to search element . Only node needs to be provded in NAVIGATIONPATH tag</param>
        /// <param name="ObjectName">Name of the node to search</param>
        /// <param name="oSearchResultElement">Result nodde to the match found</param>
        /// <returns>TRUE, If there is multiple node found. FALSE; otherwise</returns>
        /// <example></example>
        public static bool SearchObjectElement(XmlNode iSearchRecord, string NavigationPath, string ObjectName, out XmlNode oSearchResultElement)
        {
            // The flag reports whether the level where the match was found held more than one
            // node. The out parameter carries the first of those nodes.
            bool IsDuplicateFound = false;
            XmlNodeList _NodeList = null;
            string _NodeXPath = null;
            oSearchResultElement = null;

            // A dotted path is turned into an XPath ending in ObjectName. Example: "ORDER.LINES"
            // with ObjectName "LINE" becomes "ORDER/LINES/LINE". A path without a dot is used as
            // it stands and ObjectName is ignored. A null path throws NullReferenceException.
            if (NavigationPath.Contains("."))
            {
                _NodeXPath = NavigationPath.Replace(".", "/") + "/" + ObjectName;
            }
            else
            {
                _NodeXPath = NavigationPath;
            }

            // The XPath is evaluated relative to iSearchRecord, so it must describe a path below
            // the current node.
            _NodeList = iSearchRecord.SelectNodes(_NodeXPath);
            if (_NodeList.Count == 0)
            {
                // On no match the same relative XPath is retried from each child in turn,
                // recursing depth-first. The first subtree that yields a node stops the loop. If
                // none does, the result stays null and the flag false.
                foreach (XmlNode _ChildNode in iSearchRecord.ChildNodes)
                {
                    IsDuplicateFound = SearchObjectElement(_ChildNode, NavigationPath, ObjectName, out oSearchResultElement);
                    if (oSearchResultElement != null)
                        break;
                }
            }
            else
            {
                if (_NodeList.Count > 1)
                {
                    IsDuplicateFound = true;
                }
                // Item(0) is the first match in document order. Callers such as PrepareURL use it
                // and ignore the duplicate flag.
                oSearchResultElement = _NodeList.Item(0);
            }
            return IsDuplicateFound;
        }




        /// <summary>
        /// This method calculates and gets the image height and width to fit images within the predefined borders while maintaing aspect ratio
        /// </summary>
        /// <param name="oSearchResultElement">Contains the height and width of the actual Image</param>
        /// <param name="DisplayImageHt">The Image Height that needs to be displayed</param>
        /// <param name="DisplayImageWdth">The Image Width that needs to be displayed</param>
        /// <example></example>
        public static void GetImageHeightWidth(XmlNode oSearchResultElement, out int DisplayImageHt, out int DisplayImageWdth)
        {
            short _MaximumImageHt = 125;
            short _MaximumImageWdth = 125;
            // Both outputs start at 125, which is also the fallback the catch block restores when
            // the size cannot be parsed.
            DisplayImageHt = 125;
            DisplayImageWdth = 125;
            try
            {
                short _ImageHt;
                short _ImageWdth;
                // A missing HEIGHT or WIDTH element makes both outputs 0, which differs from the
                // 125 fallback used for parse failures.
                if (oSearchResultElement.SelectSingleNode("HEIGHT") != null)
                {
                    // Convert.ToInt16 throws for non-numeric text or values outside -32768 to
                    // 32767. The catch below turns that into 125 by 125.
                    _ImageHt = Convert.ToInt16(oSearchResultElement.SelectSingleNode("HEIGHT").InnerText);
                }
                else
                {
                    DisplayImageHt = 0;
                    DisplayImageWdth = 0;
                    return;
                }
                if (oSearchResultElement.SelectSingleNode("WIDTH") != null)
                {
                    _ImageWdth = Convert.ToInt16(oSearchResultElement.SelectSingleNode("WIDTH").InnerText);
                }
                else
                {
                    DisplayImageHt = 0;
                    DisplayImageWdth = 0;
                    return;
                }
                // Both limits are 125. An image whose height and width are both under the limit is
                // shown at its native size with no scaling.
                if (_ImageHt < _MaximumImageHt && _ImageWdth < _MaximumImageHt)
                {
                    DisplayImageHt = _ImageHt;
                    DisplayImageWdth = _ImageWdth;
                }
                else
                {
                    // If either dimension is zero, this step is skipped and both outputs keep
                    // their 125 starting values. This also keeps the divisions below from dividing
                    // by zero.
                    if (_ImageHt != 0 && _ImageWdth != 0)
                    {
                        double _RatioWidth;
                        double _RatioHeight = (double)_MaximumImageHt / (double)_ImageHt;
                        _RatioWidth = (double)_MaximumImageWdth / (double)_ImageWdth;
                        // The smaller of the two ratios is applied to both sides, which keeps the
                        // aspect ratio and fits the larger side. Example: height 500, width 250
                        // gives ratios 0.25 and 0.5, so 0.25 is used.
                        double _ImageRatioToDisplay = _RatioWidth < _RatioHeight ? _RatioWidth : _RatioHeight;
                        if (_ImageRatioToDisplay <= 1)
                        {
                            // The cast to int truncates. Continuing the example, 0.25 × 500 = 125
                            // and 0.25 × 250 = 62.5, so the result is 125 by 62.
                            DisplayImageHt = (int)(_ImageRatioToDisplay * _ImageHt);
                            DisplayImageWdth = (int)(_ImageRatioToDisplay * _ImageWdth);
                        }
                        else
                        {
                            DisplayImageHt = _ImageHt;
                            DisplayImageWdth = _ImageWdth;
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                // Any exception in the block, including a parse failure after one output was
                // already set, resets both outputs to 125.
                DisplayImageHt = 125;
                DisplayImageWdth = 125;
            }

        }



        /// <summary>
        /// This method concatenates all navigationpath and related stuff into stringBuilder.
        /// </summary>
        /// <param name="DisplayColumn">NodeColumn from the configuration xml, where the navigation stuff is stored</param>
        /// <param name="SearchRecord">Current record (row) from the input xml. This is used to get the current row value of a particular node. e.g. A particular product name value from the input record (row).</param>
        /// <param name="InvokerChannel">The channel that is calling the method</param>
        /// <returns>String value containing complete navigation related stuff</returns>
        /// <example></example>
        public static StringBuilder PrepareNavigationDetails(XmlNode DisplayColumn, XmlNode SearchRecord, ref ChannelBase InvokerChannel)
        {
            // The builder is returned even when nothing was appended. The caller receives an empty
            // builder when the column has no Url.
            StringBuilder StrNavPath = new StringBuilder();

            // GetAttribute returns "" when Url is missing, so a column without a Url produces no
            // link text. The cast requires DisplayColumn to be an element.
            if (((XmlElement)DisplayColumn).GetAttribute("Url") != "")
            {
                string _NavPath = null;
                string _ResetQueryString = null;
                string _ScriptParameter = null;
                // The "_blank" target is used only by the plain URL branch and is replaced when
                // the column has a Target attribute.
                string _DefaultTarget = "_blank";

                XmlNode _SearchParam = null;
                XmlNode _UrlNode = null;
                string _ChannelId = null;
               
                string _URLType = ((XmlElement)DisplayColumn).GetAttribute("URLType");
                if (((XmlElement)DisplayColumn).HasAttribute("Target"))
                {
                    _DefaultTarget = ((XmlElement)DisplayColumn).GetAttribute("Target");
                }

                // ToUpper makes the URL type case-insensitive. A missing URLType gives "", which
                // falls to the plain URL branch.
                switch (_URLType.ToUpper())
                {
                    case "JAVASCRIPT":
                        // The text has the form  href ="Javascript:Name(args);" with a leading
                        // space so it can follow a tag name. Example: JavaScriptName "Open" and
                        // params "12,'x'" give Javascript:Open(12,'x');. A JavaScriptParam node
                        // with no Param children yields null, which concatenates as nothing.
                        _UrlNode = DisplayColumn.SelectSingleNode("JavaScriptParam");
                        if (_UrlNode != null)
                        {
                            _ScriptParameter = PrepareJavaScriptParameters(_UrlNode, SearchRecord);
                        }
                        else
                            _ScriptParameter = "";
                        StrNavPath.Append(" href =\"Javascript:"  + ((XmlElement)DisplayColumn).GetAttribute("JavaScriptName") + "(" + _ScriptParameter + ");\"");
                        break;
                    case "JAVASCRIPTWITHURL":
                        _UrlNode = DisplayColumn.SelectSingleNode("JavaScriptParam");
                        if (_UrlNode != null)
                        {
                            _ScriptParameter = PrepareJavaScriptParameters(_UrlNode, SearchRecord);
                        }
                        else
                            _ScriptParameter = "";

                        // The URL is built from the column's Url attribute and its UrlParam
                        // children through PrepareURL and the cache manager.
                        _SearchParam = DisplayColumn.SelectSingleNode("UrlParam");
                        if (_SearchParam != null)
                        {
                            _NavPath = PrepareURL(((XmlElement)DisplayColumn).GetAttribute("Url"), _SearchParam, SearchRecord, ref InvokerChannel);
                        }
                        else
                            _NavPath = "";
                        


                        // The URL is first escaped for a JavaScript string literal, then for an
                        // HTML attribute. The href is parsed as HTML before the script runs, so
                        // the outer HTML encoding must be applied last. A null URL becomes ""
                        // here.
                        _NavPath = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(_NavPath));

                        // With no script parameters the URL is the only, single-quoted argument.
                        // Otherwise it is appended after the resolved parameters.
                        if (_ScriptParameter == "")
                        {
                            StrNavPath.Append(" href =\"Javascript:" + ((XmlElement)DisplayColumn).GetAttribute("JavaScriptName") + "('" + _NavPath + "');\"");
                        }
                        else
                        {
                            StrNavPath.Append(" href =\"Javascript:" + ((XmlElement)DisplayColumn).GetAttribute("JavaScriptName") + "(" + _ScriptParameter + ",'" + _NavPath + "');\"");
                        }

                        break;
                    case "SWITCHCHANNELCONTENTJAVASCRIPT":
                        _UrlNode = DisplayColumn.SelectSingleNode("JavaScriptParam");
                        if (_UrlNode != null)
                        {
                            _ScriptParameter = PrepareJavaScriptParameters(_UrlNode, SearchRecord);
                        }
                        else
                            _ScriptParameter = "";

                        // The first comma-separated parameter is taken as the target channel,
                        // comma included. Example: "'C7','abc'" gives "'C7',", the parameters
                        // become "'abc'" and the channel id becomes C7. A comma at index 0 is not
                        // treated as a separator, so the whole string is used.
                        if (_ScriptParameter.IndexOf(",") > 0)
                        {
                            _ChannelId = _ScriptParameter.Substring(0, _ScriptParameter.IndexOf(",") + 1);
                        }
                        else
                        {
                            _ChannelId = _ScriptParameter;
                        }
                        // With no parameters at all, the invoking channel's own ChannelID is used
                        // as the target.
                        if (string.IsNullOrEmpty(_ChannelId))
                        {
                            _ChannelId = InvokerChannel.ChannelID;
                        }
                        _ScriptParameter = _ScriptParameter.Replace(_ChannelId, "");
                        _ChannelId = _ChannelId.Replace("'", "");
                        _ChannelId = _ChannelId.Replace(",", "");
                        
                        // Two generated arguments follow any remaining parameters. Example:
                        // DashboardID 3, PageID 4, channel C7 and remaining "'abc'" give
                        // 'abc','Div_Channel_Refresh_DID:3_PID:4_CID:C7','DID:3_PID:4_CID:C7'.
                        _ScriptParameter = (_ScriptParameter == "" ? "" : _ScriptParameter + ",") + "'Div_Channel_Refresh_DID:" + InvokerChannel.DashboardID + "_PID:" + InvokerChannel.PageID + "_CID:" + _ChannelId + "','DID:" + InvokerChannel.DashboardID + "_PID:" + InvokerChannel.PageID + "_CID:" + _ChannelId + "'";

                        _SearchParam = DisplayColumn.SelectSingleNode("UrlParam");
                        if (_SearchParam != null)
                        {
                            // PrepareChannelParameters returns the parameter XML already passed
                            // through Encrypt.
                            _ResetQueryString = PrepareChannelParameters(_SearchParam, SearchRecord);
                        }
                        else
                            _ResetQueryString = "";

                        ((XmlElement)DisplayColumn).SetAttribute("ChannelAdditionalInfo", _ResetQueryString);
                        ((XmlElement)DisplayColumn).SetAttribute("ChannelID", _ChannelId);

                        // The column element passed in was changed in place just above, gaining
                        // ChannelAdditionalInfo and ChannelID attributes. Later users of the same
                        // configuration node see the values from the latest call.
                        if (_ScriptParameter == "")
                        {
                            // This branch emits an onclick handler, not an href, with a pointer
                            // cursor and target _self. SwitchChannelContents receives the element
                            // itself first and the encrypted parameter string last.
                            StrNavPath.Append("onclick =\"Javascript:SwitchChannelContents(this,'" + _ResetQueryString + "');\" style=\"cursor:pointer\" target=\"_self\"" );
                        }
                        else
                        {
                            StrNavPath.Append("onclick =\"Javascript:SwitchChannelContents(this," + _ScriptParameter + ",'" + _ResetQueryString + "');\" style=\"cursor:pointer\" target=\"_self\"");
                        }

                        break;
                    default:
                        _SearchParam = DisplayColumn.SelectSingleNode("UrlParam");
                        if (_SearchParam != null)
                        {
                            _NavPath = PrepareURL(((XmlElement)DisplayColumn).GetAttribute("Url"), _SearchParam, SearchRecord, ref InvokerChannel);
                        }
                        else
                            _NavPath = "";
                        // The URL is HTML-attribute encoded for the double-quoted href. Example:
                        // Page.aspx?a=1&b=2 is written as Page.aspx?a=1&amp;b=2.
                        StrNavPath.Append(" href =\"" + HttpUtility.HtmlAttributeEncode(_NavPath) + "\" target=\"" + _DefaultTarget + "\"");
                        break;
                }
            }
            return StrNavPath;
        }



        public static void SetMaxRecordCount(XmlNode iConfigurationNode, ref ChannelBase InvokerChannel, out int MaxRecordCount, out string MoreLinkUrl)
        {
            XmlNode RecordCountNode = null;
            string[] Separator = null;
            string ApplicationUrl = null;
            string QueryString = null;
            int _MaxRecordCount = 0;
            MoreLinkUrl = null;

            // The path is relative to the configuration node passed in, and the AddtionalInfo
            // spelling must match the configuration XML exactly.
            RecordCountNode = iConfigurationNode.SelectSingleNode("CONFIGURATION/DisplayLayout/AddtionalInfo");
            if (RecordCountNode != null)
            {
                // When AddtionalInfo exists it must contain ShowAll, or this line throws. Only the
                // exact text "Yes" skips RowCount, leaving 0, which is replaced by the allowed
                // maximum below.
                if (RecordCountNode.SelectSingleNode("ShowAll").InnerText != "Yes")
                {
                    try
                    {
                        // A missing RowCount element or non-numeric text throws. The general catch
                        // turns either case into 10.
                        _MaxRecordCount = Convert.ToInt32(RecordCountNode.SelectSingleNode("RowCount").InnerText);

                    }
                    catch (Exception)
                    {
                        _MaxRecordCount = 10;
                    }
                }
                // ApplicationURL is required and is split at '?': "List.aspx?x=1" gives
                // "List.aspx" and "x=1". Text after a second '?' falls in a third element that is
                // not used.
                Separator = RecordCountNode.SelectSingleNode("ApplicationURL").InnerText.Split('?');
                ApplicationUrl = Separator[0];
                if (Separator.Length > 1)
                {
                    QueryString = Separator[1];
                }



                // The cache manager builds the more link from the page and query string, reading
                // the session's standard parameters by ref.
                InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(ApplicationUrl, QueryString, ref MoreLinkUrl, ref InvokerChannel.MyContextData.InputData.Standardparameters);
                

            }
            else
            {
                // Without an AddtionalInfo node the more link is "#" and the record count stays 0,
                // so the maximum below applies.
                MoreLinkUrl = "#";
            }
            // Zero and values above the limit become MaxResultAllowed. Example with a limit of 50:
            // RowCount 20 gives 20, RowCount 80 gives 50, ShowAll Yes gives 50. A negative
            // RowCount passes through unchanged.
            if ((_MaxRecordCount > InvokerChannel.MyContextData.Cachemanger.MaxResultAllowed) || _MaxRecordCount == 0)
            {
                MaxRecordCount = InvokerChannel.MyContextData.Cachemanger.MaxResultAllowed;
            }
            else
            {
                MaxRecordCount = _MaxRecordCount;
            }

            
        }


        /// <summary>
        /// Create the Navigation string to be used as value of NAVPATH node.
        /// </summary>
        /// <param name="AspxPath">Name of the aspx file to be redirected or posted to</param>
        /// <param name="URLNode">A stringbuilder containing the ALL required navigation nodes</param>
        /// <param name="iSearchRecord">Context node from the search result</param>
        /// <param name="InvokerChannel">The channel which the request was made</param>
        /// <returns>Returns Navigation string to be used as value of NAVPATH node.</returns>
        public static string PrepareURL(string AspxPath, XmlNode URLNode, XmlNode iSearchRecord, ref ChannelBase InvokerChannel)
        {
            XmlNode _TempXmlNode = null;
            string _NavigationPath = null;
            string _ColumnName = "";
            string _ParamName = "";
            string _ParamValue = null;
            string _FullPath = null;
            // Each Param child adds one name=value pair, in document order.
            foreach (XmlNode Param in URLNode.SelectNodes("Param"))
            {
                _ColumnName = "";
                _ParamValue = "";
                _ParamName = "";
                _ColumnName = ((XmlElement)Param).GetAttribute("ColumnName");
                _ParamName = ((XmlElement)Param).GetAttribute("Name");
                // Only the exact text "No" triggers a lookup in the record. Any other value,
                // including a missing attribute, uses the static Value attribute.
                if (((XmlElement)Param).GetAttribute("isStatic") == "No")
                {
                    // The first matching object is used and the duplicate flag is discarded. If no
                    // object or column is found, the value stays "".
                    SearchObjectElement(iSearchRecord, ((XmlElement)Param).GetAttribute("NavigationPath"), ((XmlElement)Param).GetAttribute("ObjectName"), out _TempXmlNode);
                    if (_TempXmlNode != null)
                    {
                        XmlNode _SearchResultNode = _TempXmlNode.SelectSingleNode(_ColumnName);
                        if (_SearchResultNode != null)
                        {
                            _ParamValue = _SearchResultNode.InnerText;
                        }

                    }
                }
                else
                {
                    _ParamValue = ((XmlElement)Param).GetAttribute("Value");

                }
                // The first pair gets no '&'. Example: a dynamic id of 5 and a static mode=view
                // give "id=5&mode=view". Names and values are joined as they are, with no escaping
                // in this method.
                if ((_NavigationPath == null) || (_NavigationPath.Trim().Length == 0))
                {
                    _NavigationPath += _ParamName + "=" + _ParamValue;
                }
                else
                {
                    _NavigationPath += "&" + _ParamName + "=" + _ParamValue;
                }
            }
            // With no Param children the query string passed on is null. The full path comes back
            // from the cache manager through the ref argument.
            InvokerChannel.MyContextData.Cachemanger.PrepareRedirectURL(AspxPath, _NavigationPath, ref _FullPath, ref InvokerChannel.MyContextData.InputData.Standardparameters);
            return (_FullPath);
        }



        /// <summary>
        /// Create the Javascript parameter string  
        /// </summary>
        /// <param name="URLNode">A stringbuilder containing the ALL required navigation nodes</param>
        /// <param name="iSearchRecord">Context node from the search result</param>
        /// <returns>Returns JavascritParameter string to be used as value of JavaScriptParam node.</returns>
        public static string PrepareJavaScriptParameters(XmlNode URLNode, XmlNode iSearchRecord)
        {
            XmlNode _TempXmlNode = null;
            XmlNode _TempXmlNode1 = null;
            string _NavigationPath = null;
            string _ColumnName = "";
            string _ParamName = "";
            string _ParamValue = null;
            foreach (XmlNode Param in URLNode.SelectNodes("Param"))
            {
                _ColumnName = "";
                _ParamValue = "";
                _ParamName = "";
                _ColumnName = ((XmlElement)Param).GetAttribute("ColumnName");
                _ParamName = ((XmlElement)Param).GetAttribute("Name");
                // Static values are inserted exactly as written in the Value attribute, so string
                // literals need their own quotes in the configuration.
                if (((XmlElement)Param).GetAttribute("isStatic") == "No")
                {
                    SearchObjectElement(iSearchRecord, ((XmlElement)Param).GetAttribute("NavigationPath"), ((XmlElement)Param).GetAttribute("ObjectName"), out _TempXmlNode);
                    if (_TempXmlNode != null)
                    {
                        _TempXmlNode1 = _TempXmlNode.SelectSingleNode(_ColumnName);
                        if (_TempXmlNode1 != null)
                        {
                            // Only DataType "Number" is emitted bare. Any other value is wrapped
                            // in single quotes after encoding. Example: 42 stays 42, while O'Neil
                            // becomes 'OAL3ALNeil'.
                            if (((XmlElement)Param).GetAttribute("DataType") == "Number")
                            {
                                _ParamValue = _TempXmlNode1.InnerText;
                            }
                            else
                            {
                                _ParamValue = "'" + EncodeJavascriptParamterChar(_TempXmlNode1.InnerText) + "'";
                            }
                        }
                    }
                    else
                    {
                        // When no object is found the argument is an empty quoted string. When the
                        // object is found but the column is not, the value stays "", which leaves
                        // an empty slot such as "1,,2".
                        _ParamValue = "''";
                    }
                }
                else
                {
                    _ParamValue = ((XmlElement)Param).GetAttribute("Value");
                }
                // The check is for null, not empty, so an empty first value still starts the list
                // and the next value gets a leading comma. With no Param children the method
                // returns null.
                if (_NavigationPath == null)
                {
                    _NavigationPath = _ParamValue;
                }
                else
                {
                    _NavigationPath += "," + _ParamValue;
                }
            }
            return (_NavigationPath);
        }


        /// <summary>
        /// Create the Additional Info Node incase of Switch Channel Content on click of some link inside other channel or a reference in this channel.    
        /// </summary>
        /// <param name="URLNode"></param>
        /// <param name="iSearchRecord"></param>
        /// <returns></returns>
        public static string PrepareChannelParameters(XmlNode URLNode, XmlNode iSearchRecord)
        {
            XmlNode _TempXmlNode = null;
            string _ColumnName = "";
            string _ParamName = "";
            string _ParamValue = null;
            StringBuilder tempBuilder = null;
            StringBuilder additionalInfoBuilder = null;
            additionalInfoBuilder = new StringBuilder();
            tempBuilder = new StringBuilder();
            // The result has the form <AdditionalInfo>…other params…<Params>…channel
            // params…</Params></AdditionalInfo>. Channel parameters are collected separately and
            // placed after the rest.
            additionalInfoBuilder.Append("<AdditionalInfo>");

            tempBuilder.Append("<Params>");

            foreach (XmlNode Param in URLNode.SelectNodes("Param"))
            {
                _ColumnName = "";
                _ParamValue = "";
                _ParamName = "";
                _ColumnName = ((XmlElement)Param).GetAttribute("ColumnName");
                _ParamName = ((XmlElement)Param).GetAttribute("Name");
                // Values are resolved in the same way as in PrepareURL: an exact "No" means a
                // record lookup, and anything else reads the static Value attribute.
                if (((XmlElement)Param).GetAttribute("isStatic") == "No")
                {
                    SearchObjectElement(iSearchRecord, ((XmlElement)Param).GetAttribute("NavigationPath"), ((XmlElement)Param).GetAttribute("ObjectName"), out _TempXmlNode);
                    if (_TempXmlNode != null)
                    {
                        XmlNode _SearchResultNode = _TempXmlNode.SelectSingleNode(_ColumnName);
                        if (_SearchResultNode != null)
                        {
                            _ParamValue = _SearchResultNode.InnerText;
                        }
                    }
                }
                else
                {
                    _ParamValue = ((XmlElement)Param).GetAttribute("Value");
                }
                if (((XmlElement)Param).GetAttribute("isChannelParam") == "Yes")
                {
                    // The Name attribute becomes the element name unescaped, so it must be a valid
                    // XML name. The value is escaped with SecurityElement.Escape. Example: Name
                    // "ID" with value "A&B" gives <ID>A&amp;B</ID >. The space before '>' in the
                    // end tag is still well-formed XML.
                    tempBuilder.Append("<" + _ParamName + ">" + SecurityElement.Escape(_ParamValue) + "</" + _ParamName + " >");
                }
                else
                {
                    additionalInfoBuilder.Append("<" + _ParamName + ">" + SecurityElement.Escape(_ParamValue) + "</" + _ParamName + " >");
                }
            }
            tempBuilder.Append("</Params>");
            additionalInfoBuilder.Append(tempBuilder);
            additionalInfoBuilder.Append("</AdditionalInfo>");

            // The assembled XML is passed through Encrypt, which hands it to ALCommon.Encrypt,
            // before it is returned.
            return Encrypt(additionalInfoBuilder.ToString());
        }



        public static void PreapareChannelMessage(ChannelBase InvokerChannel, XmlDocument iSearchOutputDoc)
        {
            XmlNode _LastUpdatedOnNode = null;
            string _DateInWordsFormatted = null;
            string _DateTimeFormatted=null;
            if (iSearchOutputDoc != null)
            {
                // "//" finds the first LASTUPDATEDON anywhere in the document. It needs DAY, MONTH
                // and YEAR children, because the non-empty InnerXml check below does not test for
                // them.
                _LastUpdatedOnNode = iSearchOutputDoc.SelectSingleNode("//LASTUPDATEDON");
                if (_LastUpdatedOnNode != null)
                {
                    if (!string.IsNullOrEmpty(_LastUpdatedOnNode.InnerXml))
                    {
                        // Only the date-time string is used; the date-only output is discarded.
                        GetFormatedDate(ref InvokerChannel.MyContextData, _LastUpdatedOnNode, out _DateInWordsFormatted, out _DateTimeFormatted);
                        // The message is the localized "DB_AsOn_Shared" text, a space and the
                        // formatted date-time. When no usable node exists, ChannelMessage is left
                        // as it was.
                        InvokerChannel.ChannelMessage = Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "DB_AsOn_Shared") + " " + _DateTimeFormatted;
                    }
                }
            }
        }

        public static void PrepareFileinputXml(ChannelBase InvokerChannel, string FiletoTransferPath, XmlNode NestedChannelFileNode, XmlDocument iSearchOutputDoc)
        {
            XmlDocument _DocumentTemp = null;
            XmlNode _ChannelNode = null;
            XmlNode _TempXMLNode = null;
            string _FileName;

            // The file list is built only when InstallationMode is not "SINGLE", compared
            // case-insensitively. A null InstallationMode throws NullReferenceException.
            if (InvokerChannel.MyContextData.Cachemanger.InstallationMode.ToUpper() != "SINGLE")
            {
                _DocumentTemp = new XmlDocument();
                _ChannelNode = _DocumentTemp.CreateElement("ChannelNode");
                ((XmlElement)_ChannelNode).SetAttribute("ID", InvokerChannel.ChannelID);

                if (FiletoTransferPath != null)
                {
                    // The name is the text after the last backslash. With no backslash,
                    // LastIndexOf returns -1 and the whole path is used. Example: C:\out\a.xml
                    // gives a.xml.
                    _FileName = FiletoTransferPath.Substring(FiletoTransferPath.LastIndexOf("\\") + 1);
                    _TempXMLNode = _DocumentTemp.CreateElement("FILESYSTEM");
                    // The name and path are parsed as markup, so a '&' or '<' in either makes the
                    // InnerXml setter throw XmlException.
                    _TempXMLNode.InnerXml = "<FILE>"
                                            + "<NAME>" + _FileName + "</NAME>"
                                            + "<PATH>" + FiletoTransferPath + "</PATH>"
                                            + "<DISPLAYNAME>" + _FileName + "</DISPLAYNAME>"
                                            + "</FILE>";
                    _ChannelNode.AppendChild(_TempXMLNode);
                }

                if (NestedChannelFileNode != null)
                {
                    // A path starting with "//" searches the whole owner document of
                    // NestedChannelFileNode, not only that node's subtree.
                    foreach (XmlNode _MyChannelFileNode in NestedChannelFileNode.SelectNodes("//FILESYSTEM"))
                    {
                        _ChannelNode.AppendChild(_DocumentTemp.ImportNode(_MyChannelFileNode, true));
                    }
                }
                if (iSearchOutputDoc != null)
                {
                    // FILESYSTEM elements from the search output are deep-imported in the same
                    // way, so one channel node can collect files from all three sources.
                    foreach (XmlNode _EngineDocFileNode in iSearchOutputDoc.SelectNodes("//FILESYSTEM"))
                    {
                        _ChannelNode.AppendChild(_DocumentTemp.ImportNode(_EngineDocFileNode, true));
                    }
                }
                // The ID attribute is not a child node, so the node is added to the output only
                // when at least one FILESYSTEM element was collected.
                if (_ChannelNode.ChildNodes.Count > 0)
                {
                    InvokerChannel.MyContextData.OutputData.Add("ChannelFiles", _ChannelNode);
                }

                _DocumentTemp = null;
            }
        }



        public static void PrepareCurrencySetting(ChannelBase InvokerChannel, XmlElement CurrencySetting)
        {
            //variable to check if the currency is to shown or not from the user
            bool _ShowCurrency = false;
            string _DecimalDigits = null;
            string _DecimalSeparator = null;
            string _GroupSeparator = null;

            string _ReturnedString;
            _ReturnedString = InvokerChannel.MyContextData.Cachemanger.GetCurrencyFormatting(ref InvokerChannel.MyContextData.InputData.Standardparameters,
                ref _ShowCurrency, ref _DecimalDigits, ref _DecimalSeparator, ref _GroupSeparator);
            // A non-null return from GetCurrencyFormatting replaces all four values with fixed
            // ones: no currency, 2 digits, "." and ",".
            if (_ReturnedString != null)
            {
                _ShowCurrency = false;
                _DecimalDigits = "2";
                _DecimalSeparator = ".";
                _GroupSeparator = ",";
            }
            CurrencySetting.SetAttribute("ShowCurrency", _ShowCurrency.ToString());
            // ToString on a null value throws NullReferenceException. This happens if the call
            // returns null but leaves a setting unfilled.
            CurrencySetting.SetAttribute("DecimalDigits", _DecimalDigits.ToString());
            CurrencySetting.SetAttribute("DecimalSeparator", _DecimalSeparator.ToString());
            CurrencySetting.SetAttribute("GroupSeparator", _GroupSeparator.ToString());
        }

        public static void PrepareDateSetting(ChannelBase InvokerChannel, XmlElement DateSetting)
        {
            string _DateFormatting = null;
            string _DateTimeFormatting = null;

            InvokerChannel.MyContextData.Cachemanger.GetDateFormatting(ref InvokerChannel.MyContextData.InputData.Standardparameters,
                ref _DateFormatting, ref _DateTimeFormatting);

            // The '/' in a custom format string is replaced by the current culture's date
            // separator, and ':' by its time separator. The values reflect the server's local
            // clock, read twice.
            DateSetting.SetAttribute("TodaysDate", DateTime.Now.ToString("yyyy/MM/dd"));
            DateSetting.SetAttribute("TodaysTime", DateTime.Now.ToString("HH:mm"));
            // The user's date and date-time patterns are copied unchanged from the cache manager.
            DateSetting.SetAttribute("DateFormat", _DateFormatting);
            DateSetting.SetAttribute("DateTimeFormat", _DateTimeFormatting);
        }

        public static void PrepareNumberSetting(ChannelBase InvokerChannel, XmlElement NumberSetting)
        {
            string _DecimalDigits = null;
            string _DecimalSeparator = null;
            string _GroupSeparator = null;
            string _ReturnedString;

            _ReturnedString = InvokerChannel.MyContextData.Cachemanger.GetFloatFormatting(ref InvokerChannel.MyContextData.InputData.Standardparameters,
             ref _DecimalDigits, ref _DecimalSeparator, ref _GroupSeparator);
            // This mirrors PrepareCurrencySetting: a non-null return from GetFloatFormatting
            // replaces the settings with 2 digits, "." and ",".
            if (_ReturnedString != null)
            {
                _DecimalDigits = "2";
                _DecimalSeparator = ".";
                _GroupSeparator = ",";
            }
            NumberSetting.SetAttribute("DecimalDigits", _DecimalDigits.ToString());
            NumberSetting.SetAttribute("DecimalSeparator", _DecimalSeparator.ToString());
            NumberSetting.SetAttribute("GroupSeparator", _GroupSeparator.ToString());
        }

        public static void PrepareFiscalYearSetting(ChannelBase InvokerChannel, XmlElement FiscalYearSetting)
        {
            string _FiscalMonth = null;
            // The fiscal month is copied unchanged from the cache manager onto the FiscalMonth
            // attribute.
            InvokerChannel.MyContextData.Cachemanger.GetFiscalYearSetting(ref InvokerChannel.MyContextData.InputData.Standardparameters, ref _FiscalMonth);
            FiscalYearSetting.SetAttribute("FiscalMonth", _FiscalMonth);
        }

        public static string GetEncryptedStandardParameters(ChannelBase InvokerChannel)
        {
            string _TempString;
            _TempString = "";
                
            // The query string has the form UserID=…&SessionID=…&TenantName=…&Language=…, with
            // values inserted unescaped, before the whole string is passed to ALCommon.Encrypt.
            _TempString = "UserID=" + InvokerChannel.MyContextData.InputData.Standardparameters.UserID + "&SessionID=" + InvokerChannel.MyContextData.InputData.Standardparameters.SessionID;
            _TempString = _TempString + "&TenantName=" + InvokerChannel.MyContextData.InputData.Standardparameters.TenantName + "&Language=" + InvokerChannel.MyContextData.InputData.Standardparameters.Language;

            _TempString = ALCommon.Encrypt(_TempString);
            return _TempString;
        }

        public static string GetDefaultThumbnailAccordingToFileFormat(ChannelBase InvokerChannel,string FileFormat)
        {
            string MyThumbNailPath = "";
            
            // The base path is /{tenant}/App_Themes/{theme}/Images/ and the image file name is
            // appended below.
            MyThumbNailPath = "/" + InvokerChannel.MyContextData.InputData.Standardparameters.TenantName + "/App_Themes/" + InvokerChannel.MyContextData.Cachemanger.AppThemeNameConstant+ "/Images/";
            if (!string.IsNullOrEmpty(FileFormat))
            {
                // ToUpper makes the extension match case-insensitive. Example: "jpg" resolves to
                // PShopJPG.gif under the base path. Unknown formats use the default thumbnail.
                switch (FileFormat.ToUpper())
                {
                    case "DOC": { MyThumbNailPath += "WinWord.gif"; break; }
                    case "EPS": { MyThumbNailPath += "PShopEPS.gif"; break; }
                    case "XLS": { MyThumbNailPath += "XLS.gif"; break; }
                    case "MPG": { MyThumbNailPath += "Mplayer.gif"; break; }
                    case "AVI": { MyThumbNailPath += "Mplayer.gif"; break; }
                    case "PDF": { MyThumbNailPath += "AcroExch.gif"; break; }
                    case "TIFF": { MyThumbNailPath += "PShopTIFF.gif"; break; }
                    case "JPEG": { MyThumbNailPath += "PShopJPG.gif"; break; }
                    case "JPG": { MyThumbNailPath += "PShopJPG.gif"; break; }
                    case "TXT": { MyThumbNailPath += "NotePad.gif"; break; }
                    case "TEXT": { MyThumbNailPath += "NotePad.gif"; break; }
                    case "PPT": { MyThumbNailPath += "ppt.gif"; break; }
                    case "HTM": { MyThumbNailPath += "Iexplore.gif"; break; }
                    case "HTML": { MyThumbNailPath += "Iexplore.gif"; break; }
                    case "BMP": { MyThumbNailPath += "Pbrush.gif"; break; }
                    case "GIF": { MyThumbNailPath += "PShopGIF.gif"; break; }
                    case "PSD": { MyThumbNailPath += "PShopPHOTO.gif"; break; }
                    case "PICT": { MyThumbNailPath += "PShopPICT.gif"; break; }
                    case "MP3": { MyThumbNailPath += "mp3.gif"; break; }
                    case "WMA": { MyThumbNailPath += "wma.gif"; break; }
                    // The _MOUSEOVERPREVIEW keys pick the larger image variants. They are matched
                    // only when the caller passes those composite keys as FileFormat.
                    case "MP3_MOUSEOVERPREVIEW": { MyThumbNailPath += "mp3_large.gif"; break; }
                    case "WMA_MOUSEOVERPREVIEW": { MyThumbNailPath += "wma_large.gif"; break; }
                    default: { MyThumbNailPath += "Default_AssetThumbnail.gif"; break; }
                }
            }
            else
            {
                // A null or empty format gets the same default thumbnail as an unknown one.
                MyThumbNailPath += "Default_AssetThumbnail.gif";
            }
            return MyThumbNailPath;
        }

        public static string GetPeriodwiseQuarterDefinitions(string StrStartDateValue, string StrEndDateValue, string PassedSessionLanguage, string PassesSessionTenantName, string PassedSessionID, string PassedSessionUserID)
        {
            WelbezaSearch _MyWelbeZaSearch = null;
            string _FCQuerryOutput = null;
            StringBuilder _FCQuerry = null;
            XPathDocument _XPathDoc_FCQuerryOutput = null;
            XPathNodeIterator _XPathNavIterator_FCQuerryOutput_ForecastConfig = null;
            XPathNavigator _XPathNav_FCQuerryOutput_ForecastPeriods = null;
            int _LoopCounter;
            string _StartDateValString = null;
            string _EndDateValString = null;
            string _QVal = null;
            string _QDefFinal = null;
            string _QDefInner = null;
            string _QStartDate = null;
            string _QEndDate = null;
            bool _QuarterFound1 = false;
            bool _QuarterFound2 = false;
            bool _IsDurationFound1 = false;
            bool _IsDurationFound2 = false;
            DateTime _MinDate = default(DateTime), _MaxDate = default(DateTime);
            TimeSpan _DateSpan;

            // Both range bounds must be in year/month/day order separated by '/'. They become
            // DAY/MONTH/YEAR fragments that are placed unescaped inside the VALUE elements of the
            // query.
            _StartDateValString = ConvertPassedDateToString(StrStartDateValue);
            _EndDateValString = ConvertPassedDateToString(StrEndDateValue);
            
            _FCQuerry = new StringBuilder();
            // The request asks for forecast configurations whose related periods start and end
            // within the range, returning those periods ordered by PERIODNUMBER. Session values
            // are escaped because they sit in quoted attributes. Braces in this template are
            // format placeholders, so a literal brace would need doubling.
            _FCQuerry.AppendFormat(@"<SEARCH>
                    <TARGETOBJECT>FORECASTCONFIGURATION</TARGETOBJECT>
                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                    <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                    <TARGETENTITY>
                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                        <SELECTLIST>
                            <EXPRESSION>
                                <FIELDNAME>FISCALYEAR</FIELDNAME>
                                <ALIAS>FISCALYEAR</ALIAS>
                            </EXPRESSION>
                            <EXPRESSION>
                                <FIELDNAME>DURATIONTYPE</FIELDNAME>
                                <ALIAS>DURATIONTYPE</ALIAS>
                            </EXPRESSION>
                            <EXPRESSION>
                                <FIELDNAME>PLANFORECASTDURATION</FIELDNAME>
                                <ALIAS>PLANFORECASTDURATION</ALIAS>
                            </EXPRESSION>
                            <EXPRESSION>
                                <FIELDNAME>MALEVEL1FORECASTDURATION</FIELDNAME>
                                <ALIAS>MALEVEL1FORECASTDURATION</ALIAS>
                            </EXPRESSION>
                            <EXPRESSION>
                                <FIELDNAME>MALEVEL2FORECASTDURATION</FIELDNAME>
                                <ALIAS>MALEVEL2FORECASTDURATION</ALIAS>
                            </EXPRESSION>
							<EXPRESSION>
                                <FIELDNAME>VERTICALCAPSALLOWED</FIELDNAME>
                                <ALIAS>VERTICALCAPSALLOWED</ALIAS>
                            </EXPRESSION>
                        </SELECTLIST>
                        <FILTERLIST>
                            <FILTER>
                                <FILTERID>1</FILTERID>
                                <EXPRESSION>STARTDATE</EXPRESSION>
                                <OPERATOR>INRANGE</OPERATOR>
                                <EXPRESSIONVALUE>
			                        <VALUE Order='1'>{4}</VALUE>
			                        <VALUE Order='2'>{5}</VALUE>
		                        </EXPRESSIONVALUE>
                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                <RELATIONSHIPNAME>FORECASTCONFIGURATION_FORECASTPERIODS</RELATIONSHIPNAME>
                            </FILTER>
                            <FILTER>
                                <FILTERID>2</FILTERID>
                                <EXPRESSION>ENDDATE</EXPRESSION>
                                <OPERATOR>INRANGE</OPERATOR>
                                <EXPRESSIONVALUE>
			                        <VALUE Order='1'>{4}</VALUE>
			                        <VALUE Order='2'>{5}</VALUE>
		                        </EXPRESSIONVALUE>
                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                <RELATIONSHIPNAME>FORECASTCONFIGURATION_FORECASTPERIODS</RELATIONSHIPNAME>
                            </FILTER>
                        </FILTERLIST>
                        <RELATIONSHIP NAME='FORECASTCONFIGURATION_FORECASTPERIODS'>
                            <SELECTLIST>
                                <EXPRESSION>
                                    <FIELDNAME>PERIODNUMBER</FIELDNAME>
                                    <ALIAS>PERIODNUMBER</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>PERIODABBREVIATION</FIELDNAME>
                                    <ALIAS>PERIODABBREVIATION</ALIAS>
                                </EXPRESSION>
                                 <EXPRESSION>
                                    <FIELDNAME>PERIODNAME</FIELDNAME>
                                    <ALIAS>PERIODNAME</ALIAS>
                                </EXPRESSION>
                                 <EXPRESSION>
                                    <FIELDNAME>STARTDATE</FIELDNAME>
                                    <ALIAS>STARTDATE</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>ENDDATE</FIELDNAME>
                                    <ALIAS>ENDDATE</ALIAS>
                                </EXPRESSION>
                                <EXPRESSION>
                                    <FIELDNAME>QUARTER</FIELDNAME>
                                    <ALIAS>QUARTER</ALIAS>
                                </EXPRESSION>
                            </SELECTLIST>
                            <SORTLIST>
                                <SORTEXPRESSION>
                                    <SORTSEQUENCE>1</SORTSEQUENCE>
                                    <SORTORDER>ASC</SORTORDER>
                                    <COLUMNNAME>PERIODNUMBER</COLUMNNAME>
                                </SORTEXPRESSION>
                            </SORTLIST>
                        </RELATIONSHIP>
                    </TARGETENTITY>
                </SEARCH>", SecurityElement.Escape(PassedSessionLanguage), SecurityElement.Escape(PassesSessionTenantName), SecurityElement.Escape(PassedSessionUserID), SecurityElement.Escape(PassedSessionID), _StartDateValString, _EndDateValString);

            _MyWelbeZaSearch = new WelbezaSearch();
            // The search result arrives as an XML string through the ref argument. Null or empty
            // output skips all parsing, and the method returns null.
            _MyWelbeZaSearch.GetHierarchialData(_FCQuerry.ToString(), ref _FCQuerryOutput);
            if (!string.IsNullOrEmpty(_FCQuerryOutput))
            {
                _XPathDoc_FCQuerryOutput = new XPathDocument(new StringReader(_FCQuerryOutput));
                // Each FORECASTCONFIGURATION element under the collection root is processed
                // independently, and its quarters are collected into one Quarters element.
                _XPathNavIterator_FCQuerryOutput_ForecastConfig = _XPathDoc_FCQuerryOutput.CreateNavigator().Select("FORECASTCONFIGURATIONCOLLECTION/FORECASTCONFIGURATION");
                foreach (XPathNavigator _XPathNav_FCQuerryOutput_ForecastConfig in _XPathNavIterator_FCQuerryOutput_ForecastConfig)
                {
                    _QuarterFound1 = false;
                    _QDefInner = null;
                    // Quarters are fixed at Q1 to Q4. The QUARTER text must match "Q1" to "Q4"
                    // exactly for a period to count.
                    for (_LoopCounter = 1; _LoopCounter <= 4; _LoopCounter++)
                    {
                        _IsDurationFound1 = false;
                        _IsDurationFound2 = false;
                        _QStartDate = "";
                        _QEndDate = "";
                        // The predicate keeps the quarter-n period that no other quarter-n period
                        // undercuts in PERIODNUMBER, that is, the lowest-numbered one. XPath '<'
                        // compares numerically. Its STARTDATE becomes the quarter's start.
                        _XPathNav_FCQuerryOutput_ForecastPeriods = _XPathNav_FCQuerryOutput_ForecastConfig.SelectSingleNode("FORECASTCONFIGURATION_FORECASTPERIODS/FORECASTPERIODS[not(../FORECASTPERIODS[QUARTER/text()='Q" + _LoopCounter + "']/PERIODNUMBER < PERIODNUMBER) and QUARTER/text()='Q" + _LoopCounter + "']");
                        if (_XPathNav_FCQuerryOutput_ForecastPeriods != null)
                        {
                            // STARTDATE must contain YEAR, MONTH and DAY elements, which
                            // ConvertPassedStringToDate reads. The result is a date at midnight.
                            _MinDate = ConvertPassedStringToDate(_XPathNav_FCQuerryOutput_ForecastPeriods.SelectSingleNode("STARTDATE").InnerXml);
                            // Parts are joined without zero-padding, so month 4 and day 1 appear
                            // as "/4/1".
                            _QStartDate = _MinDate.Year.ToString() + "/" + _MinDate.Month.ToString() + "/" +
                                _MinDate.Day.ToString();
                            _IsDurationFound1 = true;
                        }
                        // This mirrors the start lookup with '>' and selects the highest-numbered
                        // period of the quarter. Its ENDDATE becomes the quarter end.
                        _XPathNav_FCQuerryOutput_ForecastPeriods = _XPathNav_FCQuerryOutput_ForecastConfig.SelectSingleNode("FORECASTCONFIGURATION_FORECASTPERIODS/FORECASTPERIODS[not(../FORECASTPERIODS[QUARTER/text()='Q" + _LoopCounter + "']/PERIODNUMBER > PERIODNUMBER) and QUARTER/text()='Q" + _LoopCounter + "']");
                        if (_XPathNav_FCQuerryOutput_ForecastPeriods != null)
                        {
                            _MaxDate = ConvertPassedStringToDate(_XPathNav_FCQuerryOutput_ForecastPeriods.SelectSingleNode("ENDDATE").InnerXml);
                            _QEndDate = _MaxDate.Year.ToString() + "/" + _MaxDate.Month.ToString() + "/" + _MaxDate.Day.ToString();                            
                            _IsDurationFound2 = true;
                        }
                        if (_IsDurationFound1)
                        {
                            if (_IsDurationFound2)
                            {
                                _QuarterFound1 = true;
                                // Both dates are at midnight, so Days counts whole days and adding
                                // 1 makes the total inclusive. Example: an end date 89 days after
                                // the start gives QTotalDays='90'.
                                _DateSpan = _MaxDate.Subtract(_MinDate);
                                _QDefInner = _QDefInner + "<Quarter QNumber='" + _LoopCounter + "' QStartDate='" + _QStartDate + "' QEndDate='" + _QEndDate + "' QTotalDays='" + (_DateSpan.Days + 1) + "' />";
                            }
                        }
                    }
                    // A configuration gets a Quarters element only if at least one quarter had
                    // both a start and an end.
                    if (_QuarterFound1)
                    {
                        _IsDurationFound1 = false;
                        _IsDurationFound2 = false;
                        _QStartDate = "";
                        _QEndDate = "";
                        // Without the quarter filter, the same predicates pick the lowest and
                        // highest PERIODNUMBER across all periods. These give the overall lowest
                        // and largest dates.
                        _XPathNav_FCQuerryOutput_ForecastPeriods = _XPathNav_FCQuerryOutput_ForecastConfig.SelectSingleNode("FORECASTCONFIGURATION_FORECASTPERIODS/FORECASTPERIODS[not(../FORECASTPERIODS/PERIODNUMBER < PERIODNUMBER)]");
                        if (_XPathNav_FCQuerryOutput_ForecastPeriods != null)
                        {
                            _MinDate = ConvertPassedStringToDate(_XPathNav_FCQuerryOutput_ForecastPeriods.SelectSingleNode("STARTDATE").InnerXml);
                            _QStartDate = _MinDate.Year.ToString() + "/" + _MinDate.Month.ToString() + "/" + _MinDate.Day.ToString();
                            _IsDurationFound1 = true;
                        }
                        _XPathNav_FCQuerryOutput_ForecastPeriods = _XPathNav_FCQuerryOutput_ForecastConfig.SelectSingleNode("FORECASTCONFIGURATION_FORECASTPERIODS/FORECASTPERIODS[not(../FORECASTPERIODS/PERIODNUMBER > PERIODNUMBER)]");
                        if (_XPathNav_FCQuerryOutput_ForecastPeriods != null)
                        {
                            _MaxDate = ConvertPassedStringToDate(_XPathNav_FCQuerryOutput_ForecastPeriods.SelectSingleNode("ENDDATE").InnerXml);
                            _QEndDate = _MaxDate.Year.ToString() + "/" + _MaxDate.Month.ToString() + "/" + _MaxDate.Day.ToString();
                            _IsDurationFound2 = true;
                        }
                        if (_IsDurationFound1)
                        {
                            if (_IsDurationFound2)
                            {
                                // _QDefFinal accumulates across configurations, so several
                                // Quarters elements can appear in one result.
                                _QDefFinal = _QDefFinal + "<Quarters QLowestDate='" + _QStartDate + "' QLargestDate='" + _QEndDate + "'>" + _QDefInner + "</Quarters>";
                                _QuarterFound2 = true;
                            }
                        }
                    }
                }
                if (_QuarterFound2)
                {
                    // The result has the form <QuarterDefinition><Quarters QLowestDate
                    // QLargestDate><Quarter …/>…</Quarters>…</QuarterDefinition>.
                    _QVal = "<QuarterDefinition>" + _QDefFinal + "</QuarterDefinition>";
                }
            }
            // Null is returned when there was no search output or when no configuration produced a
            // Quarters element.
            if (_QuarterFound2)
            {
                return _QVal;
            }
            else
            {
                return null;
            }
        }

        public static DateTime ConvertPassedStringToDate(string StrPassedDate)
        {
            DateTime DempPassedDate;
            DempPassedDate = new DateTime();
            try
            {
                // The fragment is wrapped in a root element so ALCommon.GetInnerValue can locate
                // each start and end tag pair within one string.
                StrPassedDate = "<PASSEDDATE>" + StrPassedDate + "</PASSEDDATE>";
                // The DateTime is built from YEAR, MONTH and DAY at midnight. Non-numeric values
                // or impossible dates throw, and the catch below rethrows the exception.
                DempPassedDate = new DateTime(Convert.ToInt32(ALCommon.GetInnerValue(ref StrPassedDate, "<YEAR>", "</YEAR>")), Convert.ToInt32(ALCommon.GetInnerValue(ref StrPassedDate, "<MONTH>", "</MONTH>")), Convert.ToInt32(ALCommon.GetInnerValue(ref StrPassedDate, "<DAY>", "</DAY>")));
                ALCommon.GetInnerValue(ref StrPassedDate, "<YEAR>", "</YEAR>");
            }
            catch (Exception ExTemp)
            {
                throw ExTemp;
            }
            return DempPassedDate;
        }

        /// <summary>
        /// This method converts the Date Formatted String passed and returns the regional XML date format.
        /// It assumes the Date Formatted String is like 2008/03/15 (i.e. yyyy/MM/dd).
        /// </summary>
        /// <param name="StrPassedDate">Date Formatted String"</param>
        /// <returns>Returns the date in Regional XML Format.</returns> 
        /// <example>You pass 2008/03/15 and the method Returns <DAY>15</DAY><MONTH>03</MONTH><YEAR>2008</YEAR><HOUR>00</HOUR><MINUTE>00</MINUTE><SECOND>00</SECOND></example>
        public static string ConvertPassedDateToString(string StrPassedDate)
        {
            string _DateString = null;
            string[] _StrPassedDateSplitted = null;
            try
            {
                // Split on '/' gives parts in year, month, day order, which are placed into the
                // XML as written, with zero time values. Fewer than three parts throws
                // IndexOutOfRangeException, null input throws NullReferenceException, and extra
                // parts are ignored.
                _StrPassedDateSplitted = StrPassedDate.Split('/');
                _DateString = "<DAY>"+_StrPassedDateSplitted[2].ToString() + "</DAY><MONTH>" + _StrPassedDateSplitted[1].ToString() + "</MONTH><YEAR>"+_StrPassedDateSplitted[0].ToString()+"</YEAR><HOUR>00</HOUR><MINUTE>00</MINUTE><SECOND>00</SECOND>";
            }
            catch (Exception ExTemp)
            {
                throw ExTemp;
            }
            return _DateString;
        }

    }
}
