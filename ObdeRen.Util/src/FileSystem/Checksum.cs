using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.FileSystem
{
    /// <summary>
    /// MD5 of the content as lowercase hex (two characters per byte), the same text as
    /// ContentEncryption.HashMd5, so file checksums can be compared with stored hashes.
    /// </summary>
    public static class Checksum
    {
        public static string CalculateFileChecksum(string filePath)
        {
            try
            {
                using (var stream = File.OpenRead(filePath)) return CalculateChecksum(stream);
            }
            catch (Exception e)
            {
                throw Context.ForFileSystem.FailedToCalculateChecksum(filePath, e).ToFileSystemException();
            }
        }

        public static string CalculateChecksum(byte[] content)
        {
            using (var md5 = MD5.Create()) return ToHex(md5.ComputeHash(content));
        }

        /// <summary>
        /// A seekable stream is hashed from its start and left rewound for the next reader.
        /// </summary>
        public static string CalculateChecksum(Stream stream)
        {
            if (stream.CanSeek) stream.Position = 0;
            string hash;
            using (var md5 = MD5.Create()) hash = ToHex(md5.ComputeHash(stream));
            if (stream.CanSeek) stream.Position = 0;
            return hash;
        }

        private static string ToHex(byte[] digest)
        {
            return string.Concat(digest.Select(b => b.ToString("x2")));
        }
    }
}
