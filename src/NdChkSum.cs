/*
 * Computes MD5 fingerprints of files as 32-character lowercase hexadecimal strings. GetChksum
 * hashes either the whole file or a sampled buffer taken from the file's start and end.
 * GetMD5HashFromFile streams every byte. Both produce the same format, so for a file shorter than
 * byteCount the two methods return the same string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Inspector2Installer
{
    public class NdChkSum
    {
        /// <summary>
        /// When the file is shorter than byteCount, its entire contents are hashed. Otherwise the
        /// buffer is byteCount long and holds the first 1000 bytes followed by the last 1000 (below
        /// 2000, byteCount / 2 each), with the rest left zero, so the result depends on byteCount
        /// as well as the file. Example:
        /// byteCount 2000 on a 5000-byte file hashes bytes 0–999 then 4000–4999. Exceptions come
        /// back as "FAILED: " plus the message rather than being thrown.
        /// </summary>
        public static string GetChksum(string fname, long byteCount)
        {
            try
            {
                // Use a fixed number of bytes from the file. This is to keep the process fast for large files.
                byte[] myArrayBinary = null;
                FileInfo fi = new FileInfo(fname);
                if (fi.Length < byteCount)
                {
                    byteCount = fi.Length;
                    myArrayBinary = File.ReadAllBytes(fname);
                }
                else
                {
                    myArrayBinary = new byte[byteCount];

                    // Read the first and the last 1000 bytes of the file, or half of byteCount each
                    // when byteCount is below 2000
                    int half = (int)Math.Min(1000, byteCount / 2);
                    using (FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        fs.Read(myArrayBinary, 0, half);
                        fs.Seek(fs.Length - half, SeekOrigin.Begin);
                        fs.Read(myArrayBinary, half, half);
                    }
                }
                return GetMd5Hash(myArrayBinary);
            }
            catch (Exception ex)
            {
                return "FAILED: " + ex.Message;
            }
        }

        private static string GetMd5Hash(byte[] input)
        {
            // Create a new Stringbuilder to collect the bytes and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Compute the hash data.
            byte[] data;
            using (MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider())
                data = md5Hasher.ComputeHash(input);

            // Loop through each byte of the hashed data and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Hashes the string's bytes in Encoding.Default, the system ANSI code page, so non-ASCII
        /// input can hash differently on machines with different code pages.
        /// </summary>
        private static string GetMd5Hash(string input)
        {
            // Create a new Stringbuilder to collect the bytes and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Convert the input string to a byte array and compute the hash data.
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
            byte[] data = md5Hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(input));

            // Loop through each byte of the hashed data and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Reads the whole file, so cost grows with its size; unlike GetChksum, errors from opening
        /// or reading propagate to the caller.
        /// </summary>
        public static string GetMD5HashFromFile(string filename)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filename))
                {
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLower();
                }
            }
        }
    }
}
