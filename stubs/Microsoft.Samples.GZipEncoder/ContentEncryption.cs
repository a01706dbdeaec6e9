// Stand-in for ContentEncryption of the outside Microsoft.Samples.GZipEncoder assembly, which is not served:
// AES (counter mode) with one fixed key and counter derived from a constant phrase, for connection strings,
// passwords and file content at rest, and MD5 as lowercase hex ("x2" per byte, as ObdeRen.FileSystem.Checksum).
// Decrypting text that is not base64 throws a FormatException.
namespace Microsoft.Samples.GZipEncoder
{
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    public static class ContentEncryption
    {
        static readonly byte[] Phrase = Encoding.UTF8.GetBytes("Microsoft.Samples.GZipEncoder.ContentEncryption");

        // AES in counter mode: the encrypted content is as long as the plain one, so a stored file keeps the size its
        // row records (the services copy stored files by that size).
        static byte[] Transform(byte[] data, bool encrypt)
        {
            using (var aes = Aes.Create())
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                aes.Key = sha.ComputeHash(Phrase);
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                byte[] counter = md5.ComputeHash(Phrase), block = new byte[16], result = new byte[data.Length];
                using (var cipher = aes.CreateEncryptor())
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        if (i % 16 == 0)
                        {
                            cipher.TransformBlock(counter, 0, 16, block, 0);
                            for (int j = 15; j >= 0 && ++counter[j] == 0; j--) { }
                        }
                        result[i] = (byte)(data[i] ^ block[i % 16]);
                    }
                }
                return result;
            }
        }

        public static byte[] Encrypt(byte[] data) { return Transform(data, true); }

        public static byte[] Decrypt(byte[] data) { return Transform(data, false); }

        /// <summary>Encrypts the stream from its current position; the result is positioned at its start.</summary>
        public static Stream Encrypt(Stream data)
        {
            var plain = new MemoryStream();
            data.CopyTo(plain);
            return new MemoryStream(Encrypt(plain.ToArray()));
        }

        public static string EncryptToBase64(this string text)
        {
            return text == null ? null : System.Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text)));
        }

        public static string DecryptFromBase64(this string base64)
        {
            return base64 == null ? null : Encoding.UTF8.GetString(Decrypt(System.Convert.FromBase64String(base64)));
        }

        public static string HashMd5(this string text) { return HashMd5(Encoding.UTF8.GetBytes(text)); }

        public static string HashMd5(byte[] data)
        {
            using (var md5 = MD5.Create()) return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
        }

        /// <summary>Hashes the stream from its current position.</summary>
        public static string HashMd5(Stream data)
        {
            using (var md5 = MD5.Create()) return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
        }
    }
}
