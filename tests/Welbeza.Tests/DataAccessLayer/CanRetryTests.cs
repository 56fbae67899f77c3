using System;
using Welbeza.DataAccessLayer;
using Xunit;

namespace Welbeza.Tests.DataAccessLayer
{
    public class CanRetryTests
    {
        [Theory]
        [InlineData("An existing connection was forcibly closed by the remote host.", true)]
        [InlineData("A transport-level error has occurred when sending the request.", true)]
        [InlineData("Violation of PRIMARY KEY constraint.", false)]
        public void RetriesOnlyTransientErrors(string message, bool expected)
        {
            int iteration = 0;
            bool retry = DataManager.CanRetry(new Exception(message), 3, ref iteration, 0);
            Assert.Equal(expected, retry);
            Assert.Equal(expected ? 1 : 0, iteration);
        }

        [Fact]
        public void StopsWhenTheRetryCountIsReached()
        {
            int iteration = 2;
            Assert.False(DataManager.CanRetry(new Exception("A transport-level error has occurred"), 3, ref iteration, 0));
            Assert.Equal(3, iteration);
        }

        [Fact]
        public void ReadsTheErrorXmlOfASerializedOMError()
        {
            var error = new OMError(OMErrorCodes.ExecError, "Query failed", OMErrorObjectType.SQL, "ALOM_SCHEMA",
                OMErrorType.SystemError, new Exception("A transport-level error has occurred"), "SELECT 1");
            int iteration = 0;
            Assert.True(DataManager.CanRetry(error.Serialize(), 2, ref iteration, 0));
            Assert.False(DataManager.CanRetry("<ERROR><ERRORTYPE>ERROR</ERRORTYPE><MESSAGE>transport-level error</MESSAGE></ERROR>", 2, ref iteration, 0));
            Assert.False(DataManager.CanRetry("not xml", 2, ref iteration, 0));
        }
    }
}
