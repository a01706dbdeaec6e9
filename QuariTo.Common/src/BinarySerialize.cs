/*
 * Round-trips an object through a byte array with BinaryFormatter. ToBuffer serializes the object
 * graph into a memory stream and returns its bytes, and ToObject gives such a buffer to a new
 * formatter to rebuild the graph.
 */
using System.IO;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace QuariTo.Common
{
	public static class BinarySerialize
	{
        public static byte[] ToBuffer(object obj)
        {
            byte[] buf = null;
            IFormatter formatter = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, obj);
                // ToArray copies the whole stream whatever Position is, so resetting it has no
                // effect on the result.
                ms.Position = 0;
                buf = ms.ToArray();
            }
            return buf;
        }
        public static object ToObject(byte[] buf)
        {
            object obj = null;
            IFormatter formatter = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream(buf))
            {
                obj = formatter.Deserialize(ms);
            }
            return obj;
        }
	}
}
