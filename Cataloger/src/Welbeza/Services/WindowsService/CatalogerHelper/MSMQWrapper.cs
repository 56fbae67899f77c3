using System;
using System.IO;
using System.Threading;

namespace Welbeza.Services.WindowsService.CatalogerHelper
{
    /// <summary>
    /// The Cataloger's job queue. Microsoft Message Queuing does not exist on this machine, so the
    /// queue is a folder: each message is one file (*.msg, taken oldest first). The queue path may
    /// be an MSMQ path such as .\private$\catalogerjobqueue, whose last part names the folder
    /// Queues/catalogerjobqueue beside the program, or an absolute folder path. Any program that
    /// queues a job writes a file there.
    /// </summary>
    public class MSMQWrapper
    {
        private const int PollIntervalMilliseconds = 200;

        public readonly string QueuePath;
        public readonly string QueueFolder;

        public MSMQWrapper(string QueuePath, QueueAccessMode AccessMode)
        {
            this.QueuePath = QueuePath;
            if (QueuePath.StartsWith("/"))
            {
                QueueFolder = QueuePath;
            }
            else
            {
                string QueueName = QueuePath.Substring(QueuePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                QueueFolder = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Queues"), QueueName);
            }
            Directory.CreateDirectory(QueueFolder);
        }

        /// <summary>
        /// Waits up to Timeout for a message and takes it off the queue into MessageBody. Returns
        /// null on success and the error text when the queue cannot be read; throws
        /// MSMQReadTimeoutException when the wait ends without a message.
        /// </summary>
        public string ReceiveMessage(TimeSpan Timeout, ref string MessageBody)
        {
            DateTime WaitEnd = DateTime.UtcNow + Timeout;
            try
            {
                do
                {
                    string[] Messages = Directory.GetFiles(QueueFolder, "*.msg");
                    Array.Sort(Messages, StringComparer.Ordinal);
                    foreach (string MessageFile in Messages)
                    {
                        // Renaming claims the message, so with shared receivers only one gets it.
                        string TakenFile = MessageFile + "." + Guid.NewGuid().ToString("N") + ".taken";
                        try
                        {
                            File.Move(MessageFile, TakenFile);
                        }
                        catch (IOException)
                        {
                            continue;
                        }
                        MessageBody = File.ReadAllText(TakenFile);
                        File.Delete(TakenFile);
                        return null;
                    }
                    Thread.Sleep(PollIntervalMilliseconds);
                }
                while (DateTime.UtcNow < WaitEnd);
            }
            catch (Exception ex)
            {
                return "Failed to read queue " + QueuePath + ": " + ex.Message;
            }
            throw new MSMQReadTimeoutException("No message arrived in queue " + QueuePath + " within " + Timeout + ".");
        }

        /// <summary>
        /// Removes every message from the queue. Returns null on success, else the error text.
        /// </summary>
        public string EmptyQueue()
        {
            try
            {
                foreach (string MessageFile in Directory.GetFiles(QueueFolder, "*.msg"))
                {
                    File.Delete(MessageFile);
                }
                return null;
            }
            catch (Exception ex)
            {
                return "Failed to empty queue " + QueuePath + ": " + ex.Message;
            }
        }
    }
}
