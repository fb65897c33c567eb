using UnityEngine;
using UnityEngine.UI;

namespace Assets.USecurity
{
    /// <summary>
    /// =Examples of Base64, B64R, B64X, AES and MD5.
    /// </summary>
    public class Example : MonoBehaviour
    {
        /// <summary>
        /// =Text to display our examples on.
        /// </summary>
        public Text Text;

        /// <summary>
        /// =Example of a Base64, B64R, B64X, AES and MD5 usage.
        /// </summary>
        public void Start()
        {
            // Runs once at Start. Text must be assigned in the Inspector, or this line throws
            // NullReferenceException. B64X and AES both use the key "password".
            Text.text = string.Format
            (
                "Plain text: {0}\n" +
                "MD5 hash: {1}\n" +
                "Base64 encoding: {2}\n" +
                "B64R encoding: {3}\n" +
                "B64X encryption: {4}\n" +
                "AES encryption: {5}",
                "Hello, world!",
                Md5.ComputeHash("Hello, world!"),
                Base64.Encode("Hello, world!"),
                B64R.Encode("Hello, world!"),
                B64X.Encrypt("Hello, world!", "password"),
                AES.Encrypt("Hello, world!", "password")
            );
        }
    }
}
