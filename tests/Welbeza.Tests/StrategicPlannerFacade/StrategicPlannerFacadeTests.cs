using Welbeza.Solutions.Facade.StrategicPlannerFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.StrategicPlannerFacade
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
