using System;
using Xunit;

namespace Welbeza.Tests.Part011
{
    public class ALCommonTests
    {
        [Fact]
        public void DecryptUndoesEncrypt()
        {
            const string plain = "Host=localhost;Username=welbeza;Password=p@ss;";
            string first = ALCommon.Encrypt(plain);
            Assert.NotEqual(plain, first);
            Assert.NotEqual(first, ALCommon.Encrypt(plain));
            Assert.Equal(plain, ALCommon.Decrypt(first));
        }

        [Fact]
        public void DecryptRejectsTextThatWasNotEncrypted()
        {
            Assert.ThrowsAny<Exception>(() => ALCommon.Decrypt("Host=localhost"));
        }
    }
}
