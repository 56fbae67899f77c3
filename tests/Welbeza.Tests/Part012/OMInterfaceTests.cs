using System.Xml;
using Welbeza.Framework;
using Welbeza.Services.Engines;
using Xunit;

namespace Welbeza.Tests.Part012
{
    public class OMInterfaceTests
    {
        [Fact]
        public void Execute_HandsTheQueueToTheObjectManager_WhichAnswersWithErrorXmlForAnUnknownTenant()
        {
            var queue = new OperationQueue(true);
            queue.AddOperation(new Operation("ENTITY", "DELETE"));
            string xml = queue.Xml;

            string error = new OMInterface(1, "en-US", "NoSuchTenant_012").Execute(ref xml);

            Assert.False(string.IsNullOrEmpty(error));
            new XmlDocument().LoadXml(error);
        }
    }
}
