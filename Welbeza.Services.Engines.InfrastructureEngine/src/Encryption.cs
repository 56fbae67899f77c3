namespace Welbeza.Services.Engines.InfrastructureEngine
{
    /// <summary>
    /// The product's reversible encoding of stored passwords; the same pair as ALCommon's.
    /// </summary>
    public static class Encryption
    {
        public static string Encrypt(string PlainText)
        {
            return Welbeza.ALCommon.Encrypt(PlainText);
        }

        public static string Decrypt(string EncryptedText)
        {
            return Welbeza.ALCommon.Decrypt(EncryptedText);
        }
    }
}
