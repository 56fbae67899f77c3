using System.Collections;
using System.IO;
using System.Text;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.StrategicPlannerFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.StrategicPlannerFacade
{
    [Collection(ServedApplication.Collection)]
    public class PlannerUserSearchTests : DatabaseTenant
    {
        [Fact]
        public void EachChosenUserGetsAnActivitySearchWithoutAnOperationName()
        {
            string xml = new StrategicPlanner_Helper("0", "101", Tenant, "English").CreateUserID_MAIDs_SearchXMLForAddUsers_SelectedLevels(
                new Hashtable { { "7", "MA1" } }, "<USERCOLLECTION><USER><USERID>7</USERID></USER></USERCOLLECTION>", "", null);

            Assert.Contains("<SEARCHXML>", xml);
        }

        [Fact]
        public void AUserSearchWithNoIdsLeavingOutTheSelectedUsersHasABalancedCombination()
        {
            string config = ALSolutionCommon.GetConfigurationXMLPath(Tenant, "StrategicPlanner", "", "NSearchConfiguration"), input = null;
            File.WriteAllText(config, "<SEARCHCOLLECTION><CONFIGURATION Name='GETUSERSFORUSEROLES'><SEARCH>$FILTERLIST$</SEARCH></CONFIGURATION></SEARCHCOLLECTION>");
            try
            {
                XPathNavigator selected = new XPathDocument(new StringReader("<UserSelectionXML><SelectedUsersList><USER><USERID>7</USERID></USER></SelectedUsersList></UserSelectionXML>")).CreateNavigator();
                new StrategicPlanner_Helper("0", "101", Tenant, "English").GetSearchInputXML(selected, new StringBuilder(), null, "USERS", true, "ACTIVE", ref input);
            }
            finally
            {
                File.Delete(config);
            }

            Assert.Contains("<FILTERCOMBINATION>((1)AND(2))</FILTERCOMBINATION>", input);
        }
    }
}
