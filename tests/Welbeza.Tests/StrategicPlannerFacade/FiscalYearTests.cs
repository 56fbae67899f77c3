using System;
using System.IO;
using System.Xml.XPath;
using Welbeza.Framework;
using Welbeza.Solutions.Facade.StrategicPlannerFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.StrategicPlannerFacade
{
    /// <summary>
    /// The planner's fiscal-year dates: the year of the forecast period covering the date, searched
    /// through the served ALSearchWS, else the year the solution settings' FISCALMONTH gives.
    /// </summary>
    [Collection(ServedApplication.Collection)]
    public class FiscalYearTests : DatabaseTenant
    {
        static string Dates(XPathNavigator settings, DateTime date)
        {
            DateTime start = DateTime.MinValue, end = DateTime.MinValue;
            using (new AppSetting("ALSearchWS"))
                new StrategicPlanner_Helper("0", "101", Tenant, "English").CalculateFisalYear_Dates(settings, date, ref start, ref end);
            return start.ToString("yyyy-MM-dd") + " " + end.ToString("yyyy-MM-dd");
        }

        [Fact]
        public void AFiscalYearFromAprilIsTheOneTheDateFallsIn()
        {
            XPathNavigator april = new XPathDocument(new StringReader("<SolutionConfiguration><FISCALMONTH>APRIL</FISCALMONTH></SolutionConfiguration>")).CreateNavigator();

            Assert.Equal("2019-04-01 2020-03-31", Dates(april, new DateTime(2020, 3, 15)));
            Assert.Equal("2020-04-01 2021-03-31", Dates(april, new DateTime(2020, 5, 15)));
        }

        [Fact]
        public void AJanuaryYearNamedByItsEndYearIsTheCalendarYear()
        {
            XPathNavigator january = new XPathDocument(new StringReader("<SolutionConfiguration><FISCALMONTH>JANUARY</FISCALMONTH>" +
                "<FISCALMONTHFORPREVIOUSYEAR>YES</FISCALMONTHFORPREVIOUSYEAR></SolutionConfiguration>")).CreateNavigator();

            Assert.Equal("2020-01-01 2020-12-31", Dates(january, new DateTime(2020, 5, 15)));
        }

        [Fact]
        public void TheFiscalYearOfAStoredPeriodCoveringTheDateIsTaken()
        {
            string config = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name=\"INPUTXML\"><FORECASTCONFIGURATION><FISCALYEAR>2040</FISCALYEAR>" +
                "<DURATIONTYPE>PERIOD</DURATIONTYPE><FORECASTCONFIGURATION_FORECASTPERIODS TYPE=\"RELATION\"><FORECASTPERIODS><STARTDATE>" + ALCommon.DateTimeToXml(new DateTime(2040, 4, 1)) +
                "</STARTDATE><ENDDATE>" + ALCommon.DateTimeToXml(new DateTime(2041, 3, 31)) + "</ENDDATE></FORECASTPERIODS></FORECASTCONFIGURATION_FORECASTPERIODS></FORECASTCONFIGURATION></PARAM></OPERATION></INPUTXML>";
            Assert.Null(new OMInterface(101, "English", Tenant).Execute(ref config));

            // The shipped settings (a year from January) give the first month, the period its year.
            Assert.Equal("2040-01-01 2040-12-31", Dates(new StrategicPlanner_Helper("0", "101", Tenant, "English").GetSolutionConfigNav(), new DateTime(2041, 2, 15)));
        }
    }
}
