using System;
using System.IO;
using Welbeza.Services.WindowsService.CatalogerHelper;
using Xunit;

namespace Welbeza.Tests.Cataloger
{
    public class MSMQWrapperTests
    {
        [Fact]
        public void MessagesAreReceivedInOrderEmptiedAndTimeOut()
        {
            string Folder = Path.Combine(Path.GetTempPath(), "q007_" + Guid.NewGuid().ToString("N"));
            MSMQWrapper Queue = new MSMQWrapper(Folder, QueueAccessMode.SharedReceive);
            string Body = null;

            File.WriteAllText(Path.Combine(Folder, "1.msg"), "job 1");
            File.WriteAllText(Path.Combine(Folder, "2.msg"), "job 2");
            Assert.Null(Queue.ReceiveMessage(TimeSpan.FromSeconds(1), ref Body));
            Assert.Equal("job 1", Body);

            Assert.Null(Queue.EmptyQueue());
            Assert.Throws<MSMQReadTimeoutException>(() => Queue.ReceiveMessage(TimeSpan.FromMilliseconds(300), ref Body));
            Directory.Delete(Folder, true);
        }
    }
}
