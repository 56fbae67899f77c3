namespace Welbeza.Services.Engines.NotificationEngine
{
    /// <summary>
    /// Priority of an e-mail notification.
    /// </summary>
    public enum PriorityType
    {
        Normal,
        Low,
        High
    }
}
