using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.IO;
using System.Resources;

using Welbeza.DataAccessLayer;

namespace Welbeza.ObjectManager.OMCommon
{
	internal class OMCommon : ObjectManagerBase
	{
		#region Constructor and Disposer
		public OMCommon(DataManager DataManagerObj)  : base(DataManagerObj)  {	}
		public OMCommon(DataManagerReader OMDataReader, DataManagerWriter OMDataWriter) : base(OMDataReader, OMDataWriter) {	}
		#endregion

		#region Public Methods 
		public OMError GetDescriptor(string TableName, StringCollection FieldListCollection, ref string OutputXML)
		{
			StringBuilder WhereClause = new StringBuilder();
			StringBuilder QueryString = new StringBuilder();
			string strComma = "";
			string FieldName = "";
			int FieldExists = 0;

			OutputXML = "";

			XmlElement DescriptorCollectionElem = null;
			XmlElement DescriptorElem = null;

			XmlDocument DOMTemp1 = new XmlDocument();
			XmlDocument ReturnDOM;
			OMError e = null;
			
			ReturnDOM = new XmlDocument();
			DescriptorCollectionElem = DOMTemp1.CreateElement("DESCRIPTORCOLLECTION");
			DescriptorElem = DOMTemp1.CreateElement("DESCRIPTOR");
			DescriptorElem.SetAttribute("TableName", TableName.ToUpper());
			DescriptorCollectionElem.AppendChild(DescriptorElem);

			QueryString.AppendFormat("SELECT * FROM ALOM_SCHEMA WHERE TABLENAME='{0}' ", EscapeSqlValue(TableName.ToUpper())); 
			if(FieldListCollection != null)
			{
				int i;
				for(i=0;i<FieldListCollection.Count;i++)
				{					
					WhereClause.AppendFormat("{0} '{1}'", strComma, EscapeSqlValue(FieldListCollection[i]));
					strComma = ",";
				}
				
				StringBuilder MandatoryQuery = new StringBuilder();
				MandatoryQuery.AppendFormat("SELECT FIELDNAME FROM ALOM_SCHEMA WHERE TABLENAME ='{0}' AND Upper(ISMANDATORY) = 'TRUE'", EscapeSqlValue(TableName));             
				
				e = OMDataManager.DataProvider.RetrieveResult(MandatoryQuery.ToString());
				
				if(e != null) return e;
				
				while (OMDataManager.DataProvider.DataReaderObj.Read())
				{
					FieldName = OMDataManager.DataProvider.DataReaderObj.GetValue(0).ToString();
				    FieldExists = WhereClause.ToString().IndexOf(FieldName.ToUpper()); 
                                        
				    if(FieldExists == -1)
				    {
                        WhereClause.AppendFormat("{0} '{1}'", strComma, EscapeSqlValue(FieldName.ToUpper()));						
                        strComma=",";						
				    }
				}
                
				OMDataManager.DataProvider.DataReaderObj.Close();
				
				
				QueryString.AppendFormat(" AND FIELDNAME IN ({0})", WhereClause);
			}

			OMDataManager.DataProvider.ExecuteQuery(QueryString.ToString(), "FIELD", ref OutputXML);
			if(OutputXML != "")
			{
				ReturnDOM.LoadXml(OutputXML);
				DescriptorElem.AppendChild(DOMTemp1.ImportNode(ReturnDOM.DocumentElement, true));
				OutputXML = DescriptorCollectionElem.OuterXml;
			}
			else
			{
				OutputXML = "";
			}
			return null;
		}

		public OMError GenerateOutputXML(StringCollection TableNameCollection, string FieldCollection, string DataXML, ref string OutputXML)
		{
			XmlDocument TempDOM = null;
			XmlDocument DataDOM = null;
			StringBuilder WhereClause = null;
			StringBuilder QueryString = null;
			string strComma = "";
			
			XmlElement DescriptorElem = null;
			XmlElement DataElem;
			XmlDocument RequiredFieldListDOM = null;
			XmlDocument ReturnDOM = null;
			XmlElement OutputElem = null;
			XmlNodeList FieldListNodeList = null;
			XmlElement DescriptorCollectionElem = null;
			OMError e = null;
			string FieldName = "";
			int FieldExists = 0;
			
			ReturnDOM = new XmlDocument();
			TempDOM = new XmlDocument();
			DataDOM = new XmlDocument();
			DataDOM.XmlResolver = null;
			RequiredFieldListDOM = new XmlDocument();
			RequiredFieldListDOM.XmlResolver = null;
			OutputElem = ReturnDOM.CreateElement("OUTPUTXML");
			ReturnDOM.AppendChild(OutputElem);
			
			DataDOM.LoadXml(DataXML);
			
			DataElem = ReturnDOM.CreateElement("DATA");
			DataElem.AppendChild(ReturnDOM.ImportNode(DataDOM.DocumentElement, true));
			OutputElem.AppendChild(DataElem);
			DescriptorCollectionElem = ReturnDOM.CreateElement("DESCRIPTORCOLLECTION");
			OutputElem.AppendChild(DescriptorCollectionElem);
			
			for(int tableCount = 0; tableCount < TableNameCollection.Count; tableCount++)
			{
				WhereClause = new StringBuilder();
				QueryString = new StringBuilder();
				strComma = "";
				DescriptorElem = ReturnDOM.CreateElement("DESCRIPTOR");
				DescriptorElem.SetAttribute("TableName", TableNameCollection[tableCount].ToUpper());
				DescriptorCollectionElem.AppendChild(DescriptorElem);

				QueryString.AppendFormat("SELECT * FROM ALOM_SCHEMA WHERE TABLENAME='{0}' ", EscapeSqlValue(TableNameCollection[tableCount].ToUpper())); 
				if(FieldCollection != "" && FieldCollection != null)
				{
					RequiredFieldListDOM.LoadXml(FieldCollection);
					FieldListNodeList = RequiredFieldListDOM.SelectNodes("FIELDCOLLECTION/FIELD[TABLENAME='"+TableNameCollection[tableCount]+"']");
					int i;
					for(i=0;i< FieldListNodeList.Count;i++)
					{
						if(FieldListNodeList[i].SelectSingleNode("FIELDNAME").HasChildNodes)
						{
							WhereClause.AppendFormat("{0} '{1}'", strComma, EscapeSqlValue(FieldListNodeList[i].SelectSingleNode("FIELDNAME").InnerXml));
							strComma = ",";
						}
					}
					
					StringBuilder MandatoryQuery = new StringBuilder();
					MandatoryQuery.AppendFormat("SELECT FIELDNAME FROM ALOM_SCHEMA WHERE TABLENAME ='{0}' AND Upper(ISMANDATORY) = 'TRUE'", EscapeSqlValue(TableNameCollection[tableCount].ToUpper())); 

                    e = OMDataManager.DataProvider.RetrieveResult(MandatoryQuery.ToString());

                    if (e != null) return e; 
                     
                    while (OMDataManager.DataProvider.DataReaderObj.Read())
                    { 
                        FieldName = OMDataManager.DataProvider.DataReaderObj.GetValue(0).ToString(); 
                        FieldExists = WhereClause.ToString().IndexOf(FieldName.ToUpper());

                        if (FieldExists == -1)
                        {
                            WhereClause.AppendFormat("{0} '{1}'", strComma, EscapeSqlValue(FieldName.ToUpper()));
                            strComma = ",";
                        }
                    } 

					OMDataManager.DataProvider.DataReaderObj.Close();

                    QueryString.AppendFormat(" AND FIELDNAME IN ({0})", WhereClause);
                    
				}

                OMDataManager.DataProvider.ExecuteQuery(QueryString.ToString(), "FIELD", ref OutputXML);
				if(OutputXML != "")
				{
					TempDOM.LoadXml(OutputXML);
					DescriptorElem.AppendChild(ReturnDOM.ImportNode(TempDOM.DocumentElement, true));
				}
				
			OutputXML = ReturnDOM.OuterXml;
			
			WhereClause = null;
			QueryString = null;
			}
			return null;
		}

		public bool IsDuplicate(String TableName, String PrimaryKeyFieldName, String PrimaryKeyFieldValue, OMFieldDataType PrimaryKeyFieldDataType, String FieldName, String FieldValue, OMFieldDataType FieldDataType)
		{
            OMError objError = null;
            XmlDocument xmlDocTemp = null;
            XmlNode xmlResultNode = null;
			bool bIsMultiTenant = true;
            string fields = null;

			try
			{
				if (OMDataManager == null)
				{
					OMDataManager = new DataManager(TenantName);
				}

                objError = OMDataManager.DataProvider.AddClause(PrimaryKeyFieldName, PrimaryKeyFieldDataType, OMOperator.NotEqualTo, PrimaryKeyFieldValue, OMConjunction.None);
				
                if (objError != null)
				{
					return false;
				}
				
				objError = OMDataManager.DataProvider.AddClause(FieldName, FieldDataType, OMOperator.EqualTo, FieldValue, OMConjunction.And);
                if (objError != null)
				{
					return false;
				}
				
                objError = OMDataManager.DataProvider.ReadRecord("FIELD", TableName, null, ref fields);
                if (objError != null || fields == null || fields == "")
                {
                    return false;
                }

                xmlDocTemp = new XmlDocument();
                xmlDocTemp.LoadXml(fields);
                xmlResultNode = xmlDocTemp.DocumentElement;

                if (xmlResultNode != null && xmlResultNode.SelectSingleNode(FieldName.ToUpper()).InnerText.ToString().Trim() != "")
               {
                   return true;
               }
            }
			catch
			{
				if(bIsMultiTenant)
				{
					OMDataManager.DataProvider.Close();
					OMDataManager = null;
				}
			}
			return false;
		}
		#endregion

		#region Private Methods
        public OMError AppendDefaultValueNodesToInputXML(string TableName, ref XmlDocument InputXMLDocument)
        {
            Hashtable FieldNameValueCollection = null;
            OMError oError = null;
            string FieldName = null;
            string FieldValue = null;
            int FieldLength = default(int);
            XmlElement InputDataNode = null;
            XmlElement FieldElement = null;
            XmlNode DayNode = null;
            XmlNode MonthNode = null;
            XmlNode YearNode = null;
            XmlNode HourNode = null;
            XmlNode MinNode = null;
            XmlNode SecNode = null;
            bool FieldPresent = false;
            FieldDefaultValue FilterFieldNameValueObj = default(FieldDefaultValue);
            string FieldType = null;
            string[] Keys = new string[1];
            DateTime fieldTimeComponents = default(DateTime);

            oError = GetFieldDetails(TableName, out FieldNameValueCollection);

            if (oError != null)
            {
                return oError;
            }

            InputDataNode = InputXMLDocument.DocumentElement;
            Keys = new string[FieldNameValueCollection.Keys.Count];
                        
            FieldNameValueCollection.Keys.CopyTo(Keys, 0);
            for (FieldLength = 0; FieldLength < Keys.GetLength(0); FieldLength++)
            {
                FilterFieldNameValueObj = (FieldDefaultValue)FieldNameValueCollection[Keys[FieldLength]];
                FieldValue = FilterFieldNameValueObj.FieldValue;
                FieldType = FilterFieldNameValueObj.FieldType;

                if (FieldType.ToUpper().Equals("DATETIME") && (!(string.IsNullOrEmpty(FieldValue))))
                 {
                     fieldTimeComponents = new DateTime();
                     fieldTimeComponents = Convert.ToDateTime(FieldValue);
                     DayNode = InputXMLDocument.CreateElement("DAY");
                     MonthNode = InputXMLDocument.CreateElement("MONTH");
                     YearNode = InputXMLDocument.CreateElement("YEAR");
                     HourNode = InputXMLDocument.CreateElement("HOUR");
                     MinNode = InputXMLDocument.CreateElement("MINUTE");
                     SecNode = InputXMLDocument.CreateElement("SECOND");
                     
                     DayNode.InnerText = fieldTimeComponents.Day.ToString();
                     MonthNode.InnerText = fieldTimeComponents.Month.ToString();
                     YearNode.InnerText = fieldTimeComponents.Year.ToString();
                     HourNode.InnerText = fieldTimeComponents.Hour.ToString();
                     MinNode.InnerText = fieldTimeComponents.Minute.ToString();
                     SecNode.InnerText = fieldTimeComponents.Second.ToString();
                 }

                foreach (XmlElement XMLElement in InputDataNode.ChildNodes)
                {
                    FieldPresent = false;
                    if (Keys[FieldLength].Equals(XMLElement.Name))
                    {
                        FieldPresent = true;
                        if (XMLElement.InnerText.Equals("") || XMLElement.InnerText == null)
                        {
                            if (FieldType.ToUpper().Equals("DATETIME"))
                            {
                                if (!(string.IsNullOrEmpty(FieldValue)))
                                {
                                    XMLElement.AppendChild(DayNode);
                                    XMLElement.AppendChild(MonthNode);
                                    XMLElement.AppendChild(YearNode);
                                    XMLElement.AppendChild(HourNode);
                                    XMLElement.AppendChild(MinNode);
                                    XMLElement.AppendChild(SecNode);
                                }
                            }
                            else if (FieldType.ToUpper() != "XML" && FieldType.ToUpper() != "BINDER" && FieldType.ToUpper() != "FILE" && FieldType.ToUpper() != "CURRENCY")
                            {
                                XMLElement.InnerText = FieldValue;
                            }
                        }
                    }

                    if (FieldPresent)
                    {
                        break;
                    }
                }

                if (!FieldPresent)
                {
                    if (FieldValue != "" || FieldValue != null)
                    {
                        FieldElement = InputXMLDocument.CreateElement(Keys[FieldLength]);
                        if (FieldType.ToUpper().Equals("DATETIME"))
                        {
                            if (!(string.IsNullOrEmpty(FieldValue)))
                            {
                                FieldElement.AppendChild(DayNode);
                                FieldElement.AppendChild(MonthNode);
                                FieldElement.AppendChild(YearNode);
                                FieldElement.AppendChild(HourNode);
                                FieldElement.AppendChild(MinNode);
                                FieldElement.AppendChild(SecNode);
                            }
                        }
                        else if (FieldType.ToUpper() != "XML" && FieldType.ToUpper() != "BINDER" && FieldType.ToUpper() != "FILE" && FieldType.ToUpper() != "CURRENCY")
                        {
                            FieldElement.InnerText = FieldValue;
                        }
                        InputDataNode.AppendChild(FieldElement);
                    }
                }
            }
            return null;
        }

        private OMError GetFieldDetails(string TableName, out Hashtable ReturnFieldCollection)
        {
            OMError oError = null;
            string Value = null;
            string fieldNameValue = null;
            string fieldtypevalue = null;
            string outputXML = null;
            string fieldStructure = null;
            string strClause = null;
            XPathDocument fieldXMLPathDocument = null;
            XPathNavigator fieldXMLPathNavigator = null;
            XPathNodeIterator fieldXMLIterator = null;
            ReturnFieldCollection = null;

            try
            {
                fieldStructure = @" <FIELDCOLLECTION>
                                        <FIELD>
                                            <FIELDNAME>FIELDNAME</FIELDNAME>
                                        </FIELD>
                                        <FIELD>
                                            <FIELDNAME>FIELDTYPE</FIELDNAME>
                                        </FIELD>
                                        <FIELD>
                                            <FIELDNAME>DEFAULTVALUE</FIELDNAME>
                                        </FIELD>
                                    </FIELDCOLLECTION>";

                strClause = OMDataManager.DataProvider.m_Clause;
                OMDataManager.DataProvider.m_Clause = null;
                oError = OMDataManager.DataProvider.AddClause("TABLENAME", OMFieldDataType.String, OMOperator.EqualTo, TableName, OMConjunction.None);
                if (oError == null)
                {
                    oError = OMDataManager.DataProvider.AddClause("DEFAULTVALUE", OMFieldDataType.String, OMOperator.NotEqualTo, "null", OMConjunction.And);
                    if (oError == null)
                    {
                        oError = OMDataManager.DataProvider.ReadAllRecord(TableName, "ALOM_SCHEMA", fieldStructure, ref outputXML);
                        if (oError != null)
                        {
                            return oError;
                        }
                    }
                    else
                    {
                        return oError;
                    }
                }
                else
                {
                    return oError;
                }

                OMDataManager.DataProvider.m_Clause = strClause;

                ReturnFieldCollection = new Hashtable();
                
                FieldDefaultValue FilterFieldNameValueObj = default(FieldDefaultValue);
                if (outputXML != null)
                {
                    fieldXMLPathDocument = new XPathDocument(new System.IO.StringReader(outputXML));
                    fieldXMLPathNavigator = fieldXMLPathDocument.CreateNavigator();
                    fieldXMLIterator = fieldXMLPathNavigator.Select(TableName + "COLLECTION/" + TableName);
                    while (fieldXMLIterator.MoveNext())
                    {
                        fieldNameValue = fieldXMLIterator.Current.SelectSingleNode("FIELDNAME").Value;
                        fieldtypevalue = fieldXMLIterator.Current.SelectSingleNode("FIELDTYPE").Value;
                        Value = fieldXMLIterator.Current.SelectSingleNode("DEFAULTVALUE").Value;

                        FilterFieldNameValueObj.FieldType = fieldtypevalue;
                        FilterFieldNameValueObj.FieldValue = Value;

                        ReturnFieldCollection.Add(fieldNameValue.Trim(), FilterFieldNameValueObj);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return oError;
        }

        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
		#endregion
    }
}
