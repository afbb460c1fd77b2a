/*
 * Encrypts and decrypts with Rijndael, either from an explicit key and IV or from a password.
 * PasswordDeriveBytes stretches the password, with a fixed 13-byte salt, into a 32-byte key and
 * then a 16-byte IV. String overloads encode text as UTF-16 (Encoding.Unicode) and carry
 * ciphertext as Base64, so Decrypt(string) reverses only Encrypt(string). Overloads that take no
 * password use the class-level _key. GetResponse builds a short alphanumeric answer to a challenge
 * from the same encryption.
 */
using System;
using System.Linq;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.IO;

namespace Inspector2Installer
{
    public static class EncryptionUtil
    {
        /// <summary>
        /// Password for every overload that takes none. Data must be decrypted with the same value
        /// it was encrypted with, or the padding check throws or different bytes come back.
        /// </summary>
        private static readonly string _key = "REPLACE_WITH_ENCRYPTION_KEY";
        
        /// <summary>
        /// Rijndael.Create defaults to a 128-bit block, so IV must be 16 bytes and Key 16, 24 or 32
        /// bytes, or the setters throw. The whole plaintext goes through an encrypting CryptoStream
        /// into memory.
        /// </summary>
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);

            // Close writes the final padded block, so the buffer is read only after it; calling
            // ToArray first would lose the last block.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }

        public static string Encrypt(string clearText)
        {
            return Encrypt(clearText, _key);
        }

        /// <summary>
        /// Key and IV come from the same PasswordDeriveBytes instance, 32 bytes then 16, so the
        /// order of the GetBytes calls matters; every decrypting overload repeats that order to
        /// rebuild the same pair. Example: "abc" is 6 UTF-16 bytes, padded to one 16-byte block,
        /// and comes out as 24 Base64 characters.
        /// </summary>
        public static string Encrypt(string clearText, string Password)
        {
            byte[] clearBytes =
          System.Text.Encoding.Unicode.GetBytes(clearText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                            0x00, 0x00, 0x00, 0x00, 0x00});
            byte[] encryptedData = Encrypt(clearBytes,
                     pdb.GetBytes(32), pdb.GetBytes(16));

            return Convert.ToBase64String(encryptedData);
        }

        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                            0x00, 0x00, 0x00, 0x00, 0x00});
            return Encrypt(clearData,
                        pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// Mirror of the byte Encrypt: ciphertext is written through a decrypting CryptoStream.
        /// Close strips the padding, and a wrong key or truncated data usually throws
        /// CryptographicException there.
        /// </summary>
        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(),
                                            CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        public static string Decrypt(string cipherText)
        {
            return Decrypt(cipherText, _key);
        }

        /// <summary>
        /// Undoes Encrypt(string, string) step by step: Base64 decode, the same 32-then-16
        /// derivation, and a UTF-16 decode. Text that is not valid Base64 fails in
        /// FromBase64String.
        /// </summary>
        public static string Decrypt(string cipherText, string Password)
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
            new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                        0x00, 0x00, 0x00, 0x00, 0x00});
            byte[] decryptedData = Decrypt(cipherBytes,
                        pdb.GetBytes(32), pdb.GetBytes(16));

            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }

        public static byte[] Decrypt(byte[] cipherData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                            0x00, 0x00, 0x00, 0x00, 0x00});
            return Decrypt(cipherData,
             pdb.GetBytes(32), pdb.GetBytes(16));
        }

        /// <summary>
        /// Encrypts the challenge plus a fixed suffix with _key, then keeps at most the first 8
        /// ASCII letters or digits of the Base64 text, skipping '+', '/' and '='. Example: Base64
        /// beginning "a+b/9Cd=" contributes "ab9Cd". Both sides must share the key to produce
        /// matching responses.
        /// </summary>
        public static string GetResponse(string challenge)
        {
            string challengeResponse = Encrypt(challenge + "IAgreeThisIsKindaOfAQuickHack");

            StringBuilder valid = new StringBuilder();

            for (int i = 0; i < challengeResponse.Length && valid.Length < 8; i++)
            {
                if ((challengeResponse[i] >= 'a' && challengeResponse[i] <= 'z') || (challengeResponse[i] >= 'A' && challengeResponse[i] <= 'Z') || (challengeResponse[i] >= '0' && challengeResponse[i] <= '9'))
                    valid.Append(challengeResponse[i]);
            }
            return valid.ToString();
        }

        /// <summary>
        /// Gives the same bytes as Encrypt(clearData, _key), because the key and IV are derived
        /// identically.
        /// </summary>
        public static byte[] Encrypt(byte[] clearData)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(_key,
                new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                            0x00, 0x00, 0x00, 0x00, 0x00 });
            return Encrypt(clearData,
                     pdb.GetBytes(32), pdb.GetBytes(16));
        }

    }
}
