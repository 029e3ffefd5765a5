using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Evrovo.Utility
{
    /// <summary>
    /// Symmetric encryption of text with a password and a salt. The same input always gives the
    /// same output (the key and IV come from the password and salt alone), the output is Base64
    /// text, and Decrypt throws CryptographicException on text this class did not make with the
    /// same password and salt, since each output carries an HMAC of its cipher text.
    /// </summary>
    public static class CipherUtility
    {
        private const int Iterations = 1000;

        public static string Encrypt<T>(string value, string salt, string password) where T : SymmetricAlgorithm, new()
        {
            using (T cipher = Create<T>(salt, password))
            using (HMACSHA256 mac = new HMACSHA256(Derive(salt, password).Skip(64).ToArray()))
            {
                byte[] plain = Encoding.Unicode.GetBytes(value);
                byte[] encrypted = cipher.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(encrypted.Concat(mac.ComputeHash(encrypted)).ToArray());
            }
        }

        public static string Decrypt<T>(string text, string salt, string password) where T : SymmetricAlgorithm, new()
        {
            using (T cipher = Create<T>(salt, password))
            using (HMACSHA256 mac = new HMACSHA256(Derive(salt, password).Skip(64).ToArray()))
            {
                byte[] data = Convert.FromBase64String(text.Trim());
                if (data.Length <= 32)
                {
                    throw new CryptographicException("The text is not encrypted with this key.");
                }
                byte[] encrypted = data.Take(data.Length - 32).ToArray();
                if (!mac.ComputeHash(encrypted).SequenceEqual(data.Skip(data.Length - 32)))
                {
                    throw new CryptographicException("The text is not encrypted with this key.");
                }
                byte[] plain = cipher.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
                return Encoding.Unicode.GetString(plain);
            }
        }

        private static T Create<T>(string salt, string password) where T : SymmetricAlgorithm, new()
        {
            byte[] bytes = Derive(salt, password);
            T cipher = new T();
            cipher.Key = bytes.Take(32).ToArray();
            cipher.IV = bytes.Skip(32).Take(cipher.BlockSize / 8).ToArray();
            return cipher;
        }

        private static byte[] Derive(string salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password ?? "", sha.ComputeHash(Encoding.UTF8.GetBytes(salt ?? "")), Iterations))
            {
                return derive.GetBytes(96);
            }
        }
    }
}
