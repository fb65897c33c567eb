// Stand-in for Assets.USecurity.AES (USecurity asset): AES-256-CBC through .NET's Aes; key = SHA-256 of the key string, random IV prepended, Base64 text.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Assets.USecurity
{
    public static class AES
    {
        const int IvLength = 16;

        /// <summary>Encrypts the text with the key; the result is Base64 of IV + cipher text.</summary>
        public static string Encrypt(string text, string key)
        {
            byte[] plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
            using (Aes aes = Aes.Create())
            {
                aes.Key = DeriveKey(key);
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] result = new byte[IvLength + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, IvLength);
                    Buffer.BlockCopy(cipher, 0, result, IvLength, cipher.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }

        /// <summary>
        /// Decrypts what Encrypt gave with the same key. An empty input gives an empty string;
        /// input that is not such a text throws (FormatException or CryptographicException).
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            byte[] data = Convert.FromBase64String(text);
            if (data.Length <= IvLength)
            {
                throw new CryptographicException("AES: the text is too short to hold an IV and a block.");
            }
            byte[] iv = new byte[IvLength];
            Buffer.BlockCopy(data, 0, iv, 0, IvLength);
            using (Aes aes = Aes.Create())
            {
                aes.Key = DeriveKey(key);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, IvLength, data.Length - IvLength);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        static byte[] DeriveKey(string key)
        {
            return SHA256.HashData(Encoding.UTF8.GetBytes(key ?? string.Empty));
        }
    }
}
