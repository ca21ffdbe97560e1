/*
 * Keeps a password only in encrypted form in Password. It encrypts on each set and decrypts on
 * each read of DecryptedPassword, through the shared AesEncryptor.Default instance. Equality and
 * hashing work on the encrypted strings.
 */
using System;
using Lantedor.Security.Cryptography;

namespace Lantedor.Archiver
{
    public class EncryptedPassword : IEquatable<EncryptedPassword>
    {
        public string DecryptedPassword
        {
            // Decrypts on every read; nothing is cached.
            get { return AesEncryptor.Default.Decrypt(Password); }
            set
            {
                Password = AesEncryptor.Default.Encrypt(value);
            }
        }

        public string Password { get; set; }
        /// <summary>
        /// Stores the result of encrypting an empty string instead of leaving Password unset.
        /// </summary>
        public EncryptedPassword() : this(string.Empty)
        {
        }
        public EncryptedPassword(string decryptedPassword)
        {
            // Encrypt the inner member.
            Password = AesEncryptor.Default.Encrypt(decryptedPassword);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so an instance of a derived type never equals a
            // base instance through this overload.
            if (obj.GetType() != GetType()) return false;
            return Equals(obj as EncryptedPassword);
        }

        public bool Equals(EncryptedPassword other)
        {
            if (other == null)
                return false;
            if (Password == null)
                return other.Password == null;
            // Compares ciphertexts, so two equal passwords count as equal only if encrypting them
            // gave the same string.
            return other.Password != null && Password.Equals(other.Password);
        }

        public override int GetHashCode()
        {
            if (Password == null)
                return 0;
            return Password.GetHashCode();
        }
    }
}
