namespace Welbeza.Services.Engines.ReportEngine
{
    /// <summary>
    /// Has no settings; fortnightly sends depend only on the start date and the 15 day step.
    /// </summary>
    public class FortnightlySchedule
    {
    }
}
