/*
 * Produces and checks stored password strings of the form salt, colon, hash, both in Base64, where
 * the hash is SHA-256 over the salt bytes followed by the password's UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// The application passwords are kept only as salted SHA-256 hashes; a check hashes the candidate the same way.
    /// </summary>
    public static class PasswordHash
    {
        public static string Create(string password)
        {
            var salt = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }

            // With a 16-byte salt and a 32-byte digest the stored string is 24 + 1 + 44 = 69
            // characters; Base64 uses no colon, so the split in Verify finds exactly two parts.
            return Convert.ToBase64String(salt) + ":" + Hash(salt, password);
        }

        public static bool Verify(string storedHash, string password)
        {
            if (string.IsNullOrEmpty(storedHash) || password == null)
            {
                return false;
            }

            string[] parts = storedHash.Split(':');
            // A stored string with more or fewer than one colon fails; a salt part that is not
            // Base64 makes FromBase64String throw FormatException.
            return parts.Length == 2 && Hash(Convert.FromBase64String(parts[0]), password) == parts[1];
        }

        private static string Hash(byte[] salt, string password)
        {
            byte[] text = Encoding.UTF8.GetBytes(password);
            var data = new byte[salt.Length + text.Length];
            Buffer.BlockCopy(salt, 0, data, 0, salt.Length);
            Buffer.BlockCopy(text, 0, data, salt.Length, text.Length);
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(data));
            }
        }
    }
}
