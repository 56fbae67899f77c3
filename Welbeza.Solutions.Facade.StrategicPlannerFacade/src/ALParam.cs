namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// The caller's context (session, user, tenant, language, solution) kept by the XSLT
    /// extension object for the calls it makes.
    /// </summary>
    public class ALParam
    {
        public string SessionID { get; set; }

        public string UserID { get; set; }

        public string TenantName { get; set; }

        public string Language { get; set; }

        public string SolutionName { get; set; }
    }
}
