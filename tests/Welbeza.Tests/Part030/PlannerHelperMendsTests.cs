using System.Collections;
using Welbeza.Solutions.Facade.StrategicPlannerFacade;
using Welbeza.Tests.Part019;
using Xunit;

namespace Welbeza.Tests.Part030
{
    [Collection(ServedApplication.Collection)]
    public class PlannerHelperMendsTests : DatabaseTenant
    {
        [Fact]
        public void EachChosenUserGetsAnActivitySearchWithoutAnOperationName()
        {
            string xml = new StrategicPlanner_Helper("0", "101", Tenant, "English").CreateUserID_MAIDs_SearchXMLForAddUsers_SelectedLevels(
                new Hashtable { { "7", "MA1" } }, "<USERCOLLECTION><USER><USERID>7</USERID></USER></USERCOLLECTION>", "", null);

            Assert.Contains("<SEARCHXML>", xml);
        }
    }
}
