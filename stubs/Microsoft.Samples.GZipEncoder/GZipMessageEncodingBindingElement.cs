// Stand-in for the WCF sample Microsoft.Samples.GZipEncoder (GZipMessageEncodingBindingElement and its encoder),
// which is not served: a message encoding element whose encoder wraps an inner encoder (Text, SOAP 1.2 +
// WS-Addressing 1.0, UTF-8 by default) and gzips the bytes it writes and gunzips the bytes it reads.
namespace Microsoft.Samples.GZipEncoder
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.ServiceModel.Channels;
    using System.Text;

    public sealed class GZipMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        public GZipMessageEncodingBindingElement()
            : this(new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8)) { }

        public GZipMessageEncodingBindingElement(MessageEncodingBindingElement innerMessageEncodingBindingElement)
        {
            InnerMessageEncodingBindingElement = innerMessageEncodingBindingElement;
        }

        public MessageEncodingBindingElement InnerMessageEncodingBindingElement { get; set; }

        public override MessageVersion MessageVersion
        {
            get { return InnerMessageEncodingBindingElement.MessageVersion; }
            set { InnerMessageEncodingBindingElement.MessageVersion = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new GZipMessageEncoderFactory(InnerMessageEncodingBindingElement.CreateMessageEncoderFactory());
        }

        public override BindingElement Clone()
        {
            return new GZipMessageEncodingBindingElement((MessageEncodingBindingElement)InnerMessageEncodingBindingElement.Clone());
        }

        public override T GetProperty<T>(BindingContext context)
        {
            return typeof(T) == typeof(System.Xml.XmlDictionaryReaderQuotas)
                ? InnerMessageEncodingBindingElement.GetProperty<T>(context) : base.GetProperty<T>(context);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.CanBuildInnerChannelListener<TChannel>();
        }
    }

    class GZipMessageEncoderFactory : MessageEncoderFactory
    {
        readonly MessageEncoder encoder;

        public GZipMessageEncoderFactory(MessageEncoderFactory inner)
        {
            encoder = new GZipMessageEncoder(inner.Encoder);
        }

        public override MessageEncoder Encoder { get { return encoder; } }
        public override MessageVersion MessageVersion { get { return encoder.MessageVersion; } }
    }

    class GZipMessageEncoder : MessageEncoder
    {
        const string GZipContentType = "application/x-gzip";
        readonly MessageEncoder inner;

        public GZipMessageEncoder(MessageEncoder inner)
        {
            this.inner = inner;
        }

        public override string ContentType { get { return GZipContentType; } }
        public override string MediaType { get { return GZipContentType; } }
        public override MessageVersion MessageVersion { get { return inner.MessageVersion; } }

        public override bool IsContentTypeSupported(string contentType)
        {
            return contentType != null && contentType.StartsWith(GZipContentType, StringComparison.OrdinalIgnoreCase);
        }

        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            var unzipped = new MemoryStream();
            using (var gzip = new GZipStream(new MemoryStream(buffer.Array, buffer.Offset, buffer.Count), CompressionMode.Decompress))
            {
                gzip.CopyTo(unzipped);
            }
            bufferManager.ReturnBuffer(buffer.Array);
            var bytes = unzipped.ToArray();
            var pooled = bufferManager.TakeBuffer(bytes.Length);
            Array.Copy(bytes, pooled, bytes.Length);
            return inner.ReadMessage(new ArraySegment<byte>(pooled, 0, bytes.Length), bufferManager, inner.ContentType);
        }

        public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            return inner.ReadMessage(new GZipStream(stream, CompressionMode.Decompress, true), maxSizeOfHeaders, inner.ContentType);
        }

        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            var plain = inner.WriteMessage(message, maxMessageSize, bufferManager, 0);
            var zipped = new MemoryStream();
            using (var gzip = new GZipStream(zipped, CompressionMode.Compress, true))
            {
                gzip.Write(plain.Array, plain.Offset, plain.Count);
            }
            bufferManager.ReturnBuffer(plain.Array);
            var bytes = zipped.ToArray();
            var pooled = bufferManager.TakeBuffer(bytes.Length + messageOffset);
            Array.Copy(bytes, 0, pooled, messageOffset, bytes.Length);
            return new ArraySegment<byte>(pooled, messageOffset, bytes.Length);
        }

        public override void WriteMessage(Message message, Stream stream)
        {
            using (var gzip = new GZipStream(stream, CompressionMode.Compress, true))
            {
                inner.WriteMessage(message, gzip);
            }
            stream.Flush();
        }
    }
}
