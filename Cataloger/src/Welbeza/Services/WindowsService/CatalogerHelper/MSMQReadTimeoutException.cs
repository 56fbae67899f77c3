using System;

namespace Welbeza.Services.WindowsService.CatalogerHelper
{
    /// <summary>
    /// Thrown by MSMQWrapper.ReceiveMessage when no message arrives within the wait.
    /// </summary>
    public class MSMQReadTimeoutException : Exception
    {
        public MSMQReadTimeoutException(string Message) : base(Message)
        {
        }
    }
}
