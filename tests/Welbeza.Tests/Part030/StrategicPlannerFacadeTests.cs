using Welbeza.Solutions.Facade.StrategicPlannerFacade;
using Welbeza.Tests.Part019;
using Xunit;

namespace Welbeza.Tests.Part030
{
    [Collection(ServedApplication.Collection)]
    public class StrategicPlannerFacadeTests : DatabaseTenant
    {
        [Fact]
        public void APlanIsCreatedThroughTheServedPlanner()
        {
            string plan = "<PLAN><NAME>2025</NAME></PLAN>";

            Assert.Null(new PlanFacade("0", "101", Tenant, "English").CreatePlan(ref plan));

            Assert.Equal("<PLAN><NAME>2025</NAME></PLAN>", plan);
        }
    }
}
