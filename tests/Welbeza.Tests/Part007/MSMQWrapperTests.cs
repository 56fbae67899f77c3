using System;
using System.IO;
using Welbeza.Services.WindowsService.CatalogerHelper;
using Xunit;

namespace Welbeza.Tests.Part007
{
    public class MSMQWrapperTests
    {
        [Fact]
        public void MessagesAreReceivedInOrderEmptiedAndTimeOut()
        {
            string Folder = Path.Combine(Path.GetTempPath(), "q007_" + Guid.NewGuid().ToString("N"));
            MSMQWrapper Queue = new MSMQWrapper(Folder, QueueAccessMode.SharedReceive);
            string Body = null;

            Assert.Null(Queue.SendMessage("job 1"));
            Assert.Null(Queue.SendMessage("job 2"));
            Assert.Null(Queue.ReceiveMessage(TimeSpan.FromSeconds(1), ref Body));
            Assert.Equal("job 1", Body);

            Assert.Null(Queue.EmptyQueue());
            Assert.Throws<MSMQReadTimeoutException>(() => Queue.ReceiveMessage(TimeSpan.FromMilliseconds(300), ref Body));
            Directory.Delete(Folder, true);
        }

        [Fact]
        public void MsmqPathMapsToQueuesFolderBesideProgram()
        {
            MSMQWrapper Queue = new MSMQWrapper(@".\private$\t007queue", QueueAccessMode.SharedReceive);
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Queues", "t007queue"), Queue.QueueFolder);
            Directory.Delete(Queue.QueueFolder);
        }
    }
}
