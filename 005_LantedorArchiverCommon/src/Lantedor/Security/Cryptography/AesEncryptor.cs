using System;
using System.Security.Cryptography;
using System.Text;

namespace Lantedor.Security.Cryptography
{
    /// <summary>
    /// AES with a fixed key and IV, so a text always gives the same Base64 cipher text
    /// (passwords are compared in encrypted form).
    /// </summary>
    public class AesEncryptor
    {
        private static readonly AesEncryptor s_default = new AesEncryptor(
            Encoding.ASCII.GetBytes("Lantedor.Archiver.Passwords.Key!"), Encoding.ASCII.GetBytes("Archiver.Pass.IV"));

        private readonly byte[] m_key;
        private readonly byte[] m_iv;

        public static AesEncryptor Default
        {
            get { return s_default; }
        }

        public AesEncryptor(byte[] key, byte[] iv)
        {
            m_key = key;
            m_iv = iv;
        }

        /// <summary>
        /// Null stays null.
        /// </summary>
        public string Encrypt(string plainText)
        {
            if (plainText == null)
            {
                return null;
            }
            byte[] data = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(Transform(data, true));
        }

        /// <summary>
        /// Null stays null.
        /// </summary>
        public string Decrypt(string cipherText)
        {
            if (cipherText == null)
            {
                return null;
            }
            return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(cipherText), false));
        }

        private byte[] Transform(byte[] data, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor(m_key, m_iv) : aes.CreateDecryptor(m_key, m_iv))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
