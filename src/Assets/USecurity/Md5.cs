using System.Text;
using System.Security.Cryptography;

namespace Assets.USecurity
{
    /// <summary>
    /// =Converts strings to its MD5 hash.
    /// </summary>
    public static class Md5
    {
        /// <summary>
        /// =Encodes a sring to its MD5 hash equivilant. 
        /// </summary>
        /// <param name="input">String to be hashed.</param>
        /// <returns>Has string.</returns>
        public static string ComputeHash(string input)
        {
            // Hashes the UTF-8 bytes, so non-ASCII text hashes by its multi-byte form.
            var asciiBytes = Encoding.UTF8.GetBytes(input);
            // The digest is always 16 bytes, so the result is 32 hex chars. Empty input still
            // hashes.
            var hashedBytes = MD5.Create().ComputeHash(asciiBytes);
            var sb = new StringBuilder();

            // Since Unity3d is stuck on .Net 3.5, and LINQ is not available
            for (var i = 0; i < hashedBytes.Length; i++)
            {
                sb.Append(hashedBytes[i].ToString("X2")); // X2 returns an upper-case hexadecimal string.
            }

            return sb.ToString();
        }
    }
}
