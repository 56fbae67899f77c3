using System.IO;
using System.Xml.XPath;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    // Forecast helpers that the planner helper calls (getFiscalYear from the forecast grid input,
    // isForecastConfigFilesExist from the forecast checks).
    public partial class StrategicPlanner_Helper
    {
        /// <summary>
        /// Reads the plan's fiscal year (the first FISCALYEAR element) from the data-set XML file;
        /// str_FiscalYear is left as it is when the file has none.
        /// </summary>
        private void getFiscalYear(string str_DataSetInputXMLPath, ref string str_FiscalYear)
        {
            XPathNavigator xpNavFiscalYear = new XPathDocument(str_DataSetInputXMLPath).CreateNavigator().SelectSingleNode("//FISCALYEAR");
            if (xpNavFiscalYear != null)
            {
                str_FiscalYear = xpNavFiscalYear.Value;
            }
        }

        /// <summary>
        /// Checks that the forecast configuration files of the fiscal year exist for the plan and
        /// both activity levels: Configuration\XML\Forecast\{FiscalYear}_{DurationType}_{Duration}.xml
        /// of the solution. Returns ERR_SP_Forecast_CongifNotExists when one is missing, else null.
        /// </summary>
        private string isForecastConfigFilesExist(string str_FiscalYear, string str_DurationType, string str_PlanDuration, string str_MALevel1Duration, string str_MALevel2Duration)
        {
            string str_Solution = string.IsNullOrEmpty(this.SolutionName) ? "StrategicPlanner" : this.SolutionName;
            foreach (string str_Duration in new string[] { str_PlanDuration, str_MALevel1Duration, str_MALevel2Duration })
            {
                string str_Path = ALSolutionCommon.GetConfigurationXMLPath(this.TenantName, str_Solution, "Forecast", str_FiscalYear + "_" + str_DurationType + "_" + str_Duration);
                if (!File.Exists(str_Path))
                {
                    return "ERR_SP_Forecast_CongifNotExists";
                }
            }
            return null;
        }
    }
}
