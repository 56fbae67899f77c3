namespace Welbeza.Solutions.Facade.ReportFacade
{
    using System;
    using System.Globalization;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;

    /// <summary>
    /// Crystal report runner helpers that the report data classes call while they prepare a
    /// report: they hand parameter values to the report and turn input dates into the form the
    /// report's stored procedures compare against.
    /// </summary>
    public class ReportCommon
    {
        private const string InputDateFormat = "MM/dd/yyyy";
        private const string DatabaseDateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Converts a date given as month/day/year into yyyy-MM-dd. Text that is no such date is
        /// returned unchanged.
        /// </summary>
        public string ConvertDate(string strDate)
        {
            DateTime dtValue;
            string[] formats = new string[] { InputDateFormat, "M/d/yyyy", "MM/dd/yyyy HH:mm:ss", "M/d/yyyy H:mm:ss" };

            if (string.IsNullOrEmpty(strDate))
            {
                return strDate;
            }

            if (DateTime.TryParseExact(strDate.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
            {
                return dtValue.ToString(DatabaseDateFormat, CultureInfo.InvariantCulture);
            }

            return strDate;
        }

        /// <summary>
        /// Sets the parameter on the report and records it in the parameter collection; with
        /// MultipleValues the comma-separated value is added as several values.
        /// </summary>
        public void AddParameter(ReportDocument objReportDocument, string strParameterName, string strParameterValue, ParameterFields objParameterFields, bool MultipleValues)
        {
            ParameterField objParameterField = objParameterFields[strParameterName];

            if (objParameterField == null)
            {
                objParameterField = new ParameterField();
                objParameterField.Name = strParameterName;
                objParameterFields.Add(objParameterField);
            }

            objParameterField.EnableAllowMultipleValue = MultipleValues;
            objParameterField.CurrentValues.Clear();

            if (MultipleValues && strParameterValue != null)
            {
                foreach (string strValue in strParameterValue.Split(','))
                {
                    objParameterField.CurrentValues.Add(strValue);
                }
            }
            else
            {
                objParameterField.CurrentValues.Add(strParameterValue);
            }

            objReportDocument.SetParameterValue(strParameterName, strParameterValue);
        }
    }
}
