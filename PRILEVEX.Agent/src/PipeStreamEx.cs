using System;
using System.Text;
using System.IO;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Length-prefixed framing over a stream: a 4-byte length in machine byte order, followed by
    /// the payload.
    /// </summary>
    public class PipeStreamEx : IDisposable
    {
        private Stream _ioStream;

        public PipeStreamEx(Stream ioStream)
        {
            _ioStream = ioStream;
        }

        /// <summary>
        /// Returns null for a zero length. It reads in chunks of at most 81920 bytes until the
        /// announced length has arrived, and throws if the stream ends early.
        /// </summary>
        public byte[] Read()
        {
            int len = GetBufferLength();
            int rlen = len;

            if (rlen == 0)
            {
                return null;
            }

            if (rlen < 0)
            {
                throw new Exception("Incorrect pipe stream length");
            }

            using (MemoryStream ms = new MemoryStream())
            {
                byte[] chunk = new byte[Math.Min(len, 81920)];

                do
                {
                    int readBytes = _ioStream.Read(chunk, 0, Math.Min(rlen, chunk.Length));
                    if (readBytes == 0)
                    {
                        throw new Exception("Incorrect pipe stream length");
                    }

                    ms.Write(chunk, 0, readBytes);
                    rlen -= readBytes;
                } while (rlen > 0);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns the bytes written, which is the payload size plus 4. Flush pushes the frame out
        /// at once.
        /// </summary>
        public int Write(byte[] outBuffer)
        {
            outBuffer = CreateStreamBuffer(outBuffer);

            _ioStream.Write(outBuffer, 0, outBuffer.Length);
            _ioStream.Flush();
            return outBuffer.Length;
        }

        /// <summary>
        /// The wrapped stream is not closed here; its owner keeps it.
        /// </summary>
        public void Dispose()
        {
        }

        private int GetBufferLength()
        {
            byte[] intLen = new byte[4];
            _ioStream.Read(intLen, 0, 4);
            return BitConverter.ToInt32(intLen, 0);
        }

        /// <summary>
        /// For a 3-byte payload the frame is 7 bytes: the length 3 as an Int32, then the payload.
        /// </summary>
        private byte[] CreateStreamBuffer(byte[] buf)
        {
            byte[] n = new byte[buf.Length + 4];
            BitConverter.GetBytes(buf.Length).CopyTo(n, 0);
            Array.Copy(buf, 0, n, 4, buf.Length);

            return n;
        }
    }
}
