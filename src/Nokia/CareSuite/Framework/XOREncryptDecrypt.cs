using System;
using System.Text;

namespace Nokia.CareSuite.Framework
{
    /// <summary>
    /// The data encoding of the cookie and proxy files: the UTF-8 bytes of a text XORed with a
    /// fixed key, written as Base64 so the result stays plain text in a file or an XML element.
    /// </summary>
    public static class XOREncryptDecrypt
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("CareSuiteUserCredentials");

        /// <summary>
        /// Encodes a text.
        /// </summary>
        /// <param name="text">The plain text.</param>
        /// <returns>The encoded text (Base64).</returns>
        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(Apply(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>
        /// Decodes a text written by <see cref="Encrypt"/>.
        /// </summary>
        /// <param name="text">The encoded text (Base64).</param>
        /// <returns>The plain text.</returns>
        public static string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(Apply(Convert.FromBase64String(text)));
        }

        private static byte[] Apply(byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] ^= Key[i % Key.Length];
            }

            return data;
        }
    }
}
