using System;
using System.IO;

namespace ObdeRen.FileSystem
{
    /// <summary>
    /// Read-only forward stream of a given length over a block source: readBlock(position, count)
    /// returns the bytes from that position (fewer at the end, none or null when there are none).
    /// </summary>
    public class BlockStream : Stream
    {
        private readonly long length;
        private readonly Func<long, long, byte[]> readBlock;
        private long position;

        public BlockStream(long length, Func<long, long, byte[]> readBlock)
        {
            this.length = length;
            this.readBlock = readBlock;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            var wanted = Math.Min(count, length - position);
            if (wanted <= 0) return 0;
            var block = readBlock(position, wanted) ?? new byte[0];
            var read = (int)Math.Min(block.Length, wanted);
            Array.Copy(block, 0, buffer, offset, read);
            position += read;
            return read;
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return false; } }
        public override long Length { get { return length; } }
        public override long Position { get { return position; } set { throw new NotSupportedException(); } }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
        public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
    }
}
