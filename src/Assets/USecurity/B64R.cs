using System.Collections.Generic;

namespace Assets.USecurity
{
    /// <summary>
    /// =Base64 with swapped character pairs.
    /// Encodes in Base64, then swaps each pair of adjacent characters.
    /// </summary>
    public class B64R
    {
        /// <summary>
        /// =Encodes a string to its B64R representation.
        /// </summary>
        /// <param name="value">String to be encoded.</param>
        /// <returns>Encoded string.</returns>
        public static string Encode(string value)
        {
            // For "Hello, world!", Base64 gives SGVsbG8sIHdvcmxkIQ== and the swap turns it into
            // GSsVGbs8HIvdmckxQI==.
            var base64 = Base64.Encode(value);

            // Since Unity3d is stuck on .Net 3.5, and LINQ is not available
            var chars = base64.ToCharArray();
            Reverse(chars);

            return new string(chars);
        }

        /// <summary>
        /// =Decodes a string from its B64R representation.
        /// </summary>
        /// <param name="value">String to be decoded.</param>
        /// <returns>Decoded string.</returns>
        public static string Decode(string value)
        {
            // Since Unity3d is stuck on .Net 3.5, and LINQ is not available
            var chars = value.ToCharArray();
            
            // Swap first, then decode Base64, which undoes Encode's steps in reverse order.
            Reverse(chars);
            
            return Base64.Decode(new string(chars));
        }

        /// <summary>
        /// Swaps chars 0 and 1, 2 and 3, and so on. Doing it twice restores the input, so Encode
        /// and Decode share it. With an odd count the last char stays in place.
        /// </summary>
        private static void Reverse(IList<char> chars)
        {
            for (var i = 1; i < chars.Count; i += 2)
            {
                var temp = chars[i];
                chars[i] = chars[i - 1];
                chars[i - 1] = temp;
            }
        }
    }
}
