// Stand-in for Microsoft.Web.Services3.Security.Cryptography.AES256 of Web Services Enhancements
// (WSE) 3.0, which no package registry serves. It holds the members the hot-fix tools call: a
// 256-bit AES key (KeyBytes) and the formatter that encrypts and decrypts with it.
namespace Microsoft.Web.Services3.Security.Cryptography
{
    public class AES256
    {
        private byte[] m_KeyBytes;

        public byte[] KeyBytes
        {
            get { return m_KeyBytes; }
            set { m_KeyBytes = value; }
        }

        public EncryptionFormatter EncryptionFormatter
        {
            get { return new EncryptionFormatter(m_KeyBytes); }
        }
    }
}
