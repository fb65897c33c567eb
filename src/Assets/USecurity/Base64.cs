using System;
using System.Text;

namespace Assets.USecurity
{
    ///<summary>
    /// =Converts strings to and from Base64 encodings.
    ///</summary>
    public static class Base64
    {
        /// <summary>
        ///  Converts a plain string to a Base64 string.
        ///</summary>
        ///<param name="plainText">Plaing text.</param>
        ///<returns>Base64 string.</returns>
        public static string Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            // Output length is always a multiple of 4, padded with '='. Empty input gives an empty
            // string.
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Converts a Base64 string to a plain string.
        ///</summary>
        ///<param name="base64EncodedString">Base64 string.</param>
        ///<returns>Plain text.</returns>
        public static string Decode(string base64EncodedString)
        {
            // Throws FormatException on characters or lengths that are not valid Base64.
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedString);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
