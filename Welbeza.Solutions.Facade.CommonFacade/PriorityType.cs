namespace Welbeza.Solutions.Facade.NotificationFacade
{
    /// <summary>
    /// Priority of an e-mail notification. MEDIUM is the normal priority under the name some
    /// facades use.
    /// </summary>
    public enum PriorityType
    {
        Normal = 0,
        Low = 1,
        High = 2,
        MEDIUM = Normal
    }
}
