using System;
using CrystalDecisions.CrystalReports.Engine;

namespace Welbeza.Reporting
{
    /// <summary>
    /// Base of the report data classes the scheduler loads by name from the Binaries folder: one
    /// per analytical report. It turns a schedule's FILTERVALUES into the stored procedure's
    /// PARAMLIST and sets the report's own parameters from them. A subclass needs a public
    /// constructor taking user ID, session ID, tenant name and language, in that order.
    /// </summary>
    public abstract class AbstractReportData
    {
        protected ulong UserID;
        protected ulong SessionID;
        protected string TenantName;
        protected string Language;

        protected AbstractReportData(ulong UserID, ulong SessionID, string TenantName, string Language)
        {
            this.UserID = UserID;
            this.SessionID = SessionID;
            this.TenantName = TenantName;
            this.Language = Language;
        }

        /// <summary>
        /// Builds the stored procedure parameters (PARAMLIST of PARAM NAME/VALUE) from the filter
        /// values and, when IncludeDate is set, the report period.
        /// </summary>
        public abstract void CreateStoredProcParams(string FilterValuesXml, string FromDate, string ToDate, bool IncludeDate, ref string StoredProcParams);

        /// <summary>
        /// Sets the report's parameters from the filter values.
        /// </summary>
        public abstract void AddReportParameters(string FilterValuesXml, ref ReportDocument Report);
    }
}
