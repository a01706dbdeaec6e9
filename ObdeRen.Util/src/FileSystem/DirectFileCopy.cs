using System;
using System.IO;
using ObdeRen.LoggingAndExceptions;

namespace ObdeRen.FileSystem
{
    /// <summary>
    /// Copies a file or a stream of known size to a destination file one block per
    /// ContinueCopying call, so the caller can stop between blocks.
    /// </summary>
    public class DirectFileCopy
    {
        // Kept under the WCF message limit when the source is a BlockStream over GetFileBlock.
        private const int BlockSize = 512 * 1024;

        private readonly string sourcePath;
        private readonly string destinationPath;
        private Stream source;
        private Stream destination;
        private long size;
        private long copied;

        public bool IsCopyComplete { get; private set; }

        public DirectFileCopy(Stream source, string destinationPath, long size)
        {
            this.source = source;
            this.destinationPath = destinationPath;
            this.size = size;
        }

        public DirectFileCopy(string sourcePath, string destinationPath)
        {
            this.sourcePath = sourcePath;
            this.destinationPath = destinationPath;
        }

        public bool TryOpenStreams()
        {
            try
            {
                PrepareToCopy();
                return true;
            }
            catch (Exception e)
            {
                Context.ForCustomIO.IOException("open streams to copy to " + destinationPath, e).Log();
                return false;
            }
        }

        public void PrepareToCopy()
        {
            if (source == null)
            {
                source = File.OpenRead(sourcePath);
                size = source.Length;
            }
            CreateFolderIfMissing(destinationPath);
            destination = File.Create(destinationPath);
        }

        /// <summary>
        /// Copies the next block. False once the copy has ended, complete or not (see
        /// IsCopyComplete); the streams are then closed.
        /// </summary>
        public bool ContinueCopying()
        {
            try
            {
                var buffer = new byte[Math.Min(BlockSize, size - copied)];
                var read = buffer.Length == 0 ? 0 : source.Read(buffer, 0, buffer.Length);
                destination.Write(buffer, 0, read);
                copied += read;
                if (read > 0 && copied < size) return true;
                IsCopyComplete = copied == size;
            }
            catch (Exception e)
            {
                Context.ForCustomIO.IOException("copy to " + destinationPath, e).Log();
            }
            source.Dispose();
            destination.Dispose();
            return false;
        }

        public static void CreateFolderIfMissing(string filePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
        }
    }
}
