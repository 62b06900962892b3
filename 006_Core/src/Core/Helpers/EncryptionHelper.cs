using System.Security.Cryptography;
using System.Text;

namespace Core.Helpers
{
    public static class EncryptionHelper
    {
        /// <summary>
        /// Хеш SHA-512 строки (UTF-8) в шестнадцатеричном виде.
        /// </summary>
        public static string EncryptSha512(string value)
        {
            using (var sha = SHA512.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }

                return builder.ToString();
            }
        }
    }
}
