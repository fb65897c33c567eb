using System;
using System.Text;

namespace Assets.USecurity
{
    /// <summary>
    /// =Base64 combined with XOR.
    /// Encrypts with XOR, then encodes in Base64.
    /// </summary>
    public class B64X
    {
        /// <summary>
        /// Encrypts a string to its B64X representation using XOR.
        /// </summary>
        /// <param name="value">String to be encoded.</param>
        /// <param name="key">Key to be used.</param>
        /// <returns>Encoded string.</returns>
        public static string Encrypt(string value, string key)
        {
            // The value and the key are both taken as UTF-8 bytes before the XOR.
            return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Encoding.UTF8.GetBytes(key)));
        }

        /// <summary>
        /// Decrypts a string from its B64X representation using XOR.
        /// </summary>
        /// <param name="value">String to be decoded.</param>
        /// <param name="key">Key to be used.</param>
        /// <returns>Decoded string.</returns>
        public static string Decrypt(string value, string key)
        {
            // Input must be valid Base64, or Convert throws FormatException.
            return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Encoding.UTF8.GetBytes(key)));
        }

        /// <summary>
        /// XORs in place and returns the same array. Key bytes repeat, so with a 3-byte key byte 4
        /// uses key[1]. The key needs at least one byte whenever there is data.
        /// </summary>
        private static byte[] Encode(byte[] bytes, byte[] key)
        {
            var j = 0;
            
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= key[j];

                if (++j == key.Length)
                {
                    j = 0;
                }
            }

            return bytes;
        }
    }
}
