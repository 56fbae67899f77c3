namespace Welbeza.Services.Engines.ReportEngine
{
    /// <summary>
    /// Has no settings; fortnightly sends depend only on the start date and the 14 day step.
    /// </summary>
    public class FortnightlySchedule
    {
    }
}
