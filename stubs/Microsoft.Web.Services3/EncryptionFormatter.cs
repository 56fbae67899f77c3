// Stand-in for the WSE 3.0 symmetric encryption formatter (Microsoft.Web.Services3.Security.
// Cryptography). AES-256 in CBC mode with PKCS7 padding; Encrypt puts a fresh random IV in front
// of the cipher text, and Decrypt reads it back from there, as WSE does.
using System;
using System.Security.Cryptography;

namespace Microsoft.Web.Services3.Security.Cryptography
{
    public class EncryptionFormatter
    {
        private readonly byte[] m_KeyBytes;

        public EncryptionFormatter(byte[] keyBytes)
        {
            m_KeyBytes = keyBytes;
        }

        public byte[] Encrypt(byte[] plainText)
        {
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(plainText, 0, plainText.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return result;
                }
            }
        }

        public byte[] Decrypt(byte[] cipherText)
        {
            using (Aes aes = CreateAes())
            {
                int ivLength = aes.BlockSize / 8;
                if (cipherText.Length < ivLength)
                {
                    throw new CryptographicException("Cipher text is shorter than the initialization vector.");
                }
                byte[] iv = new byte[ivLength];
                Buffer.BlockCopy(cipherText, 0, iv, 0, ivLength);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(cipherText, ivLength, cipherText.Length - ivLength);
                }
            }
        }

        private Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.KeySize = 256;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // AES-256 takes a 32-byte key; the framework rejects any other length.
            aes.Key = m_KeyBytes;
            return aes;
        }
    }
}
