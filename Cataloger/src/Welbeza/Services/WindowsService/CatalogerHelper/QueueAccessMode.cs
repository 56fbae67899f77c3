namespace Welbeza.Services.WindowsService.CatalogerHelper
{
    /// <summary>
    /// How an MSMQWrapper opens its queue: SharedReceive lets several readers take messages from
    /// the same queue, each message going to one of them.
    /// </summary>
    public enum QueueAccessMode
    {
        Send,
        SharedReceive,
        ExclusiveReceive
    }
}
