// Stand-in for the COM class ALENCODELib.EncodeClass (the product's own "ALEncode" COM library,
// registered only on the original Windows installs). It keeps the two members the hot-fix tools
// call: EncodeString and DecodeString, each taking the text and a key. The COM library's own
// cipher is not known; this stand-in encrypts with AES (key and IV derived from the given key by
// SHA-256) and gives Base64 text, so that DecodeString undoes EncodeString for the same key.
using System;
using System.Security.Cryptography;
using System.Text;

namespace ALENCODELib
{
    public class EncodeClass
    {
        public string EncodeString(string StringToEncode, string Key)
        {
            using (Aes aes = CreateAes(Key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(StringToEncode);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string DecodeString(string StringToDecode, string Key)
        {
            using (Aes aes = CreateAes(Key))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(StringToDecode);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes(string Key)
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
            {
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Key));
            }
            Aes aes = Aes.Create();
            aes.Key = hash;
            byte[] iv = new byte[16];
            Buffer.BlockCopy(hash, 0, iv, 0, 16);
            aes.IV = iv;
            return aes;
        }
    }
}
