/*
 * Abstract base for report-data classes that keep session, user, tenant and language values and
 * resolve a tenant-specific format configuration path when constructed. Subclasses implement
 * AddReportParameters and call AddReportParameter, which sends each name/value pair to the Crystal
 * Reports parameter collection through ReportCommon and also records it under REPORT/REPORTPARAM
 * in the input XML. AddStoredProcParameters records a pair under REPORT/STOREDPROCPARAM only. Both
 * XML paths share CreateParamNode. The date helpers pass day, month and year strings, together
 * with the format path, to ALCommon.FormatDateField.
 */
using System.Web;
using System.Xml;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

using Welbeza.Solutions.Facade.ReportFacade;
using System.Globalization;

namespace Welbeza.Solutions.Facade.ReportFacade
{
	public abstract class ReportData
	{
		protected internal string SessionId = null;
		protected internal string UserId = null;
		protected internal string TenantName = null;
		protected internal string Language = null;
		protected internal readonly string PAPERSIZEFORPRINTING = "Tabloid";
		protected internal readonly string PRINTFLAG="0";
		/// <summary>
		/// Set once in the constructor from the tenant name and used by FormatDateField, so dates
		/// are formatted by the tenant's own format configuration.
		/// </summary>
		protected internal readonly string str_FormatsConfigXmlPath;

		public ReportData(string SessionId, string UserId, string TenantName, string Language)
		{
			this.SessionId	= SessionId;
			this.UserId		= UserId;
			this.TenantName = TenantName;
			this.Language	= Language;

			str_FormatsConfigXmlPath = Welbeza.ALCommon.GetFormatXMLPath(TenantName);
		}

		public abstract void AddReportParameters(ReportCommon objReportCommon, ReportDocument objReportDocument, XmlDocument xmlDocReportInput, ParameterFields objParameterField);

		/// <summary>
		/// Matching is exact and case-sensitive: "MARCH" returns 3, but "March" or "MAR" falls to
		/// the default and returns -1. Callers must test for -1 before using the result as a month.
		/// </summary>
		protected internal int GetMonthNumber(string MonthName)
		{
			switch(MonthName)
			{
				case "JANUARY":
					return 1;

				case "FEBRUARY":
					return 2;

				case "MARCH":
					return 3;

				case "APRIL":
					return 4;

				case "MAY":
					return 5;

				case "JUNE":
					return 6;

				case "JULY":
					return 7;

				case "AUGUST":
					return 8;

				case "SEPTEMBER":
					return 9;

				case "OCTOBER":
					return 10;

				case "NOVEMBER":
					return 11;

				case "DECEMBER":
					return 12;

				default:
					return -1;
			}
		}

		protected internal bool ValidateInput(ReportCommon objReportCommon, ReportDocument objReportDocument, XmlDocument xmlDocReportInput, ParameterFields objParameterField)
		{
			// False when neither a ReportCommon nor a ReportDocument is supplied; the XML document
			// and the parameter collection are not checked here.
			if(objReportCommon == null && objReportDocument == null)
			{
				return false;
			}

			if(objReportDocument != null && objReportDocument == null)
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Each half skips itself on its own conditions, so a call can update the Crystal
		/// parameters, the XML, both or neither.
		/// </summary>
		protected internal void AddReportParameter(ReportCommon objReportCommon, ReportDocument objReportDocument, XmlDocument xmlDocReportInput, string strParameterName, string strParameterValue, bool MultipleValues, ParameterFields objParameterField)
		{
			AddReportParameterToReportCommon(objReportCommon, objReportDocument, strParameterName, strParameterValue, MultipleValues, objParameterField);
			AddReportParameterToXml(xmlDocReportInput, strParameterName, strParameterValue, MultipleValues);
		}

		private void AddReportParameterToXml(XmlDocument xmlDocReportInput, string strParameterName, string strParameterValue, bool MultipleValues)
		{
			XmlNode xmlnode_ReportParam = null;
			XmlNode xmlnode_Report		= null;

			// An empty or null name records nothing.
			if(strParameterName == null || strParameterName == string.Empty)
			{
				return ;
			}

			if(xmlDocReportInput != null)
			{
				// Because the query runs on the document, it matches only a root element named
				// REPORT. Without one, nothing is written.
				xmlnode_Report = xmlDocReportInput.SelectSingleNode("REPORT");

				if(xmlnode_Report != null)
				{
					xmlnode_ReportParam = xmlnode_Report.SelectSingleNode("REPORTPARAM");
				
					// REPORTPARAM is created on the first call and reused afterwards, so two calls
					// give one REPORTPARAM holding two PARAM children.
					if(xmlnode_ReportParam == null)
					{
						xmlnode_ReportParam = xmlDocReportInput.CreateElement("REPORTPARAM");
						xmlnode_Report.AppendChild(xmlnode_ReportParam);
					}

					CreateParamNode(xmlnode_ReportParam, strParameterName, strParameterValue, MultipleValues);
				}
			}
		}

		/// <summary>
		/// Writes the pair only into the XML, under STOREDPROCPARAM, and never into the Crystal
		/// Reports parameter collection.
		/// </summary>
		protected internal void AddStoredProcParameters(XmlDocument xmlDocReportInput, string strParameterName, string strParameterValue, bool MultipleValues)
		{
			XmlNode xmlnode_StoredProcParam = null;
			XmlNode xmlnode_Report			= null;

			if(strParameterName == null || strParameterName == string.Empty)
			{
				return ;
			}

			if(xmlDocReportInput != null)
			{
				xmlnode_Report = xmlDocReportInput.SelectSingleNode("REPORT");

				if(xmlnode_Report != null)
				{
					xmlnode_StoredProcParam = xmlnode_Report.SelectSingleNode("STOREDPROCPARAM");
				
					if(xmlnode_StoredProcParam == null)
					{
						xmlnode_StoredProcParam = xmlDocReportInput.CreateElement("STOREDPROCPARAM");
						xmlnode_Report.AppendChild(xmlnode_StoredProcParam);
					}

					CreateParamNode(xmlnode_StoredProcParam, strParameterName, strParameterValue, MultipleValues);
				}
			}
		}

		/// <summary>
		/// Appends a PARAM element with Name and Value attributes. Names are not checked for
		/// duplicates, so repeating a name adds a second PARAM.
		/// </summary>
		private void CreateParamNode(XmlNode xmlNode_Parent, string strParameterName, string strParameterValue, bool MultipleValues)
		{
			XmlNode			xmlNode_Param		= null;
			XmlAttribute	xmlAttrib_Name		= null;
			XmlAttribute	xmlAttrib_Value		= null;
			XmlAttribute	xmlAttrib_MultValues = null;

			if(strParameterName == null || strParameterName == string.Empty)
			{
				return;
			}

			if(xmlNode_Parent != null)
			{
				// Creating the element from the parent's OwnerDocument keeps it in the same
				// document, which AppendChild requires.
				xmlNode_Param = xmlNode_Parent.OwnerDocument.CreateElement("PARAM");
				xmlNode_Parent.AppendChild(xmlNode_Param);

				xmlAttrib_Name = xmlNode_Parent.OwnerDocument.CreateAttribute("Name");
				xmlAttrib_Name.InnerText = strParameterName;
				xmlNode_Param.Attributes.Append(xmlAttrib_Name);

				xmlAttrib_Value = xmlNode_Parent.OwnerDocument.CreateAttribute("Value");
				xmlAttrib_Value.InnerText = strParameterValue;
				xmlNode_Param.Attributes.Append(xmlAttrib_Value);

				// Written only when true, as "True" from bool.ToString; when the attribute is
				// absent, the parameter holds a single value.
				if(MultipleValues)
				{
					xmlAttrib_MultValues = xmlNode_Parent.OwnerDocument.CreateAttribute("MultipleValues");
					xmlAttrib_MultValues.InnerText = MultipleValues.ToString();
					xmlNode_Param.Attributes.Append(xmlAttrib_MultValues);
				}
			}
		}

		private void AddReportParameterToReportCommon(ReportCommon objReportCommon, ReportDocument objReportDocument, string strParameterName, string strParameterValue, bool MultipleValues, ParameterFields objParameterField)
		{
			// Forwards only when all three objects are present; otherwise the Crystal side is
			// skipped silently.
			if(objReportCommon != null && objReportDocument != null && objParameterField != null)
			{
				objReportCommon.AddParameter(objReportDocument, strParameterName, strParameterValue, objParameterField, MultipleValues);	
			}
		}

		protected internal string FormatDateField(string Day,string Month,string Year, System.Globalization.CultureInfo objCustomCulture)
		{
			return Welbeza.ALCommon.FormatDateField(str_FormatsConfigXmlPath,Day,Month,Year,objCustomCulture);
		}

		/// <summary>
		/// Expects the order day, month, year. An array with fewer than three elements throws
		/// IndexOutOfRangeException.
		/// </summary>
		protected internal string FormatDateField(string[] DateString, System.Globalization.CultureInfo objCustomCulture)
		{
			return FormatDateField(DateString[0],DateString[1],DateString[2],objCustomCulture);
		}
	}
}
