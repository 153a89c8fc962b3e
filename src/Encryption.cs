using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZallaNix
{
    /// <summary>
    /// Encrypts the saved credentials: AES with a key derived from the key string, a fresh IV
    /// ahead of the cipher text, all as Base64.
    /// </summary>
    public static class Encryption
    {
        public static string Encrypt(string text, string key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = DeriveKey(key);
                aes.GenerateIV();
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static string Decrypt(string text, string key)
        {
            byte[] cipher = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                aes.Key = DeriveKey(key);
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(cipher, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(cipher, iv.Length, cipher.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static byte[] DeriveKey(string key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
        }
    }
}
