using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Wellenor.Plugins
{
    /// <summary>
    /// Class <c>CryptographyHelper</c> 
    /// 
    /// Support for Rijndael encryption with a password derived key.
    /// </summary>
    public class CryptographyHelper
    {
        /// <summary>
        /// The salt used to derive the key and vector from a password.
        /// </summary>
        private const string SALT = "YOUR-ENCRYPTION-SALT";

        /// <summary>
        /// Encrypts a byte array with the given key and vector.
        /// </summary>
        /// <param name="unencryptedByteArray">The data to encrypt.</param>
        /// <param name="encryptionKey">The key.</param>
        /// <param name="vector">The initialization vector.</param>
        /// <returns>The encrypted data.</returns>
        public static byte[] Encrypt(byte[] unencryptedByteArray, byte[] encryptionKey, byte[] vector)
        {
            MemoryStream memStream = new MemoryStream();
            Rijndael algorithm = Rijndael.Create();
            algorithm.Key = encryptionKey;
            algorithm.IV = vector;
            // Rijndael.Create defaults to CBC with PKCS7 padding, so output is rounded up to whole
            // 16-byte blocks: 10 input bytes give 16.
            CryptoStream cryptoStream = new CryptoStream(memStream, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(unencryptedByteArray, 0, unencryptedByteArray.Length);
            // Close flushes the final padded block, so ToArray must come after it.
            // MemoryStream.ToArray still works on a closed stream.
            cryptoStream.Close();
            return memStream.ToArray();
        }

        /// <summary>
        /// Encrypts a string with a password and returns it Base64 encoded.
        /// </summary>
        /// <param name="unencryptedString">The string to encrypt.</param>
        /// <param name="password">The password.</param>
        /// <returns>The Base64 encoded encrypted string.</returns>
        public static string Encrypt(string unencryptedString, string password)
        {
            // Encoding.Unicode is UTF-16, and Decrypt must use the same encoding to get the text
            // back.
            byte[] unencryptedBytes = Encoding.Unicode.GetBytes(unencryptedString);
            byte[] salt = Encoding.Unicode.GetBytes(SALT);
            PasswordDeriveBytes derivedBytes = new PasswordDeriveBytes(password, salt);
            // Successive GetBytes calls continue one derived sequence. The 32-byte key must be
            // taken before the 16-byte vector, here and in every Decrypt overload, for the pair to
            // match.
            byte[] encryptedData = Encrypt(unencryptedBytes, derivedBytes.GetBytes(32), derivedBytes.GetBytes(16));
            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// Decrypts a byte array with the given key and vector.
        /// </summary>
        /// <param name="encryptedByteArray">The data to decrypt.</param>
        /// <param name="encryptionKey">The key.</param>
        /// <param name="vector">The initialization vector.</param>
        /// <returns>The decrypted data.</returns>
        public static byte[] Decrypt(byte[] encryptedByteArray, byte[] encryptionKey, byte[] vector)
        {
            MemoryStream memStream = new MemoryStream();
            Rijndael algorithm = Rijndael.Create();
            algorithm.Key = encryptionKey;
            algorithm.IV = vector;
            CryptoStream cryptoStream = new CryptoStream(memStream, algorithm.CreateDecryptor(), CryptoStreamMode.Write);
            // With a wrong key or vector, the padding check on Close can throw
            // CryptographicException.
            cryptoStream.Write(encryptedByteArray, 0, encryptedByteArray.Length);
            cryptoStream.Close();
            return memStream.ToArray();
        }

        /// <summary>
        /// Decrypts a Base64 encoded string with a password.
        /// </summary>
        /// <param name="encryptedString">The Base64 encoded encrypted string.</param>
        /// <param name="Password">The password.</param>
        /// <returns>The decrypted string.</returns>
        public static string Decrypt(string encryptedString, string Password)
        {
            // Throws FormatException if the input is not valid Base64.
            byte[] encryptedBytes = Convert.FromBase64String(encryptedString);
            byte[] salt = Encoding.Unicode.GetBytes(SALT);
            PasswordDeriveBytes derivedBytes = new PasswordDeriveBytes(Password, salt);
            byte[] decryptedData = Decrypt(encryptedBytes, derivedBytes.GetBytes(32), derivedBytes.GetBytes(16));
            return Encoding.Unicode.GetString(decryptedData);
        }

        /// <summary>
        /// Decrypts a byte array with a password.
        /// </summary>
        /// <param name="encryptedByteArray">The data to decrypt.</param>
        /// <param name="Password">The password.</param>
        /// <returns>The decrypted data.</returns>
        public static byte[] Decrypt(byte[] encryptedByteArray, string Password)
        {
            byte[] salt = Encoding.Unicode.GetBytes(SALT);
            PasswordDeriveBytes derivedBytes = new PasswordDeriveBytes(Password, salt);
            return Decrypt(encryptedByteArray, derivedBytes.GetBytes(32), derivedBytes.GetBytes(16));
        }
    }
}
