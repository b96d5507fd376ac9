/*
 * Converts strings to Base64 ciphertext and back with a symmetric cipher whose key and IV are
 * derived from a password and salt, and also offers a separate byte-reversing XOR scrambler. Every
 * Encrypt and Decrypt overload ends in the four-argument form, filling in the class constants and
 * Rijndael where arguments are left out. Both four-argument methods get their transform from
 * GetEncryptor, which rebuilds the same key and IV from the same password, salt and algorithm, so
 * text only decrypts with the settings it was encrypted with.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BewerbungAddin.Api
{
    public class PriteBex_Core_Crypt
    {
        /// <summary>
        /// Password and salt used by the overloads that take none; changing either makes earlier
        /// ciphertext undecryptable.
        /// </summary>
        private const string Password = "<PASSWORD>";
        private const string Salt = "<SALT>";
        private const CryptAlgorithm DefaultAlgorithm = CryptAlgorithm.Rijndael;

        public static string Encrypt(string value)
        {
            return Encrypt(value, DefaultAlgorithm);
        }

        public static string Encrypt(string value, string password, string salt)
        {
            return Encrypt(value, password, salt, DefaultAlgorithm);
        }

        public static string Encrypt(string value, CryptAlgorithm algorithm)
        {
            return Encrypt(value, Password, Salt, algorithm);
        }

        /// <summary>
        /// Reverses the byte order and XORs each byte with both constants, so bytes A,B,C come out
        /// as C',B',A'; the bytes are read from and turned back into text with the system default
        /// code page, not Base64.
        /// </summary>
        public static string SimpleCryptVb6(string value)
        {
            byte[] source = Encoding.Default.GetBytes(value);
            byte[] target = new byte[source.Length];

            // reverse order, each byte xor-ed
            for (int i = source.Length - 1; i >= 0; i--)
                target[source.Length - i - 1] = (byte)(source[i] ^ 75 ^ 23);

            return Encoding.Default.GetString(target);
        }

        public static string Encrypt(string value, string password, string salt, CryptAlgorithm algorithm)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Disposing the writer and then this stream pushes the last, padded block into
                // memoryStream, so ToArray is only read after both using blocks have closed.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, GetEncryptor(algorithm, true, password, salt), CryptoStreamMode.Write))
                {
                    // Text is written as UTF-16, so Decrypt must read it back with
                    // Encoding.Unicode.
                    using (StreamWriter writer = new StreamWriter(cryptoStream, Encoding.Unicode))
                    {
                        writer.Write(value);
                    }
                }

                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        public static string Decrypt(string value)
        {
            return Decrypt(value, DefaultAlgorithm);
        }

        public static string Decrypt(string value, string password, string salt)
        {
            return Decrypt(value, password, salt, DefaultAlgorithm);
        }

        public static string Decrypt(string value, CryptAlgorithm algorithm)
        {
            return Decrypt(value, Password, Salt, algorithm);
        }

        public static string Decrypt(string value, string password, string salt, CryptAlgorithm algorithm)
        {
            // Input that is not valid Base64 throws FormatException here, before any decryption.
            using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(value)))
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, GetEncryptor(algorithm, false, password, salt), CryptoStreamMode.Read))
                {
                    using (StreamReader reader = new StreamReader(cryptoStream, Encoding.Unicode))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Key and IV come from one Rfc2898DeriveBytes stream, key first. KeySize and BlockSize are
        /// in bits, so &gt;&gt; 3 gives bytes: for example, 256 &gt;&gt; 3 = 32 key bytes and then
        /// 128 &gt;&gt; 3 = 16 IV bytes. Encryption and decryption must draw in the same order to
        /// get the same pair.
        /// </summary>
        private static ICryptoTransform GetEncryptor(CryptAlgorithm algorithm, bool encrypt, string password, string salt)
        {
            Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, Encoding.Unicode.GetBytes(salt));
            SymmetricAlgorithm symmetricAlgorithm;

            switch (algorithm)
            {
                case CryptAlgorithm.Aes:
                    symmetricAlgorithm = new AesManaged();
                    break;
                case CryptAlgorithm.TripleDes:
                    symmetricAlgorithm = new TripleDESCryptoServiceProvider();
                    break;
                // Rijndael and any value not listed above fall through to RijndaelManaged.
                default:
                    symmetricAlgorithm = new RijndaelManaged();
                    break;
            }

            if (encrypt)
                return symmetricAlgorithm.CreateEncryptor(deriveBytes.GetBytes(symmetricAlgorithm.KeySize >> 3), deriveBytes.GetBytes(symmetricAlgorithm.BlockSize >> 3));

            return symmetricAlgorithm.CreateDecryptor(deriveBytes.GetBytes(symmetricAlgorithm.KeySize >> 3), deriveBytes.GetBytes(symmetricAlgorithm.BlockSize >> 3));
        }
    }
}
