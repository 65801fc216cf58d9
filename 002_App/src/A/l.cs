using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace A
{
    /// <summary>
    /// Encrypts settings values such as secrets and passwords with AES; the random IV is stored in
    /// front of the cipher text and the whole is Base64 encoded.
    /// </summary>
    public static class l
    {
        private static readonly byte[] s_Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(typeof(l).FullName));

        /// <summary>
        /// Decrypts a value written by <see cref="Encrypt"/>; a value that is not such a text throws.
        /// </summary>
        public static string Decrypt(string cipher)
        {
            byte[] data = Convert.FromBase64String(cipher);
            using (Aes aes = Aes.Create())
            {
                aes.Key = s_Key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
                }
            }
        }

        /// <summary>
        /// Encrypts a value; with randomIv false the IV is all zeros, so equal texts give equal
        /// results.
        /// </summary>
        public static string Encrypt(string plain, bool randomIv)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = s_Key;
                if (randomIv)
                {
                    aes.GenerateIV();
                }
                else
                {
                    aes.IV = new byte[aes.BlockSize / 8];
                }
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    byte[] bytes = Encoding.UTF8.GetBytes(plain ?? string.Empty);
                    byte[] cipher = encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
                    stream.Write(cipher, 0, cipher.Length);
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }
    }
}
