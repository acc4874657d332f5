/*
 * Reads and writes one object of type T as XML, with subclasses supplying the streams and a
 * fallback value. Deserialize reads from GetReadStream and returns GetDefaultValue when there is
 * no stream or the result is null, while Serialize writes to GetTempWriteStream and turns
 * serializer failures into a logged false.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.I18n.Properties;

namespace Obnevio.AuditAnalytics.Utility.Models
{
    public abstract class XmlDataAccessor<T>
        where T : class
    {
        private XmlSerializer serializer { get; }

        public XmlDataAccessor()
        {
            // The serializer is built once per accessor and reused for every read and write.
            serializer = new XmlSerializer(typeof(T));
        }

        public T Deserialize()
        {
            using (Stream stream = GetReadStream())
            {
                // A null read stream yields the default value instead of an exception, and using
                // tolerates the null.
                if (stream == null)
                {
                    return GetDefaultValue();
                }
                // A malformed document throws from Deserialize, and that exception is not caught
                // here.
                T output = (T)serializer.Deserialize(stream);
                if (output == null)
                {
                    output = GetDefaultValue();
                }
                return output;
            }
        }

        private bool Serialize(T inputObject, Stream stream)
        {
            if (inputObject == null)
            {
                // A null input writes nothing and still reports success.
                return true;
            }

            try
            {
                // The stream is not disposed here; the caller disposes the stream returned by
                // GetTempWriteStream after writing.
                serializer.Serialize(stream, inputObject);
                return true;
            }
            catch (Exception ex)
            {
                // Any serialization exception is logged with its full text and reported as false,
                // so callers must check the result.
                LogHelper.Log(ResourceWrapper.ErrorGeneralSerializeXmlFailed, ex.ToString());
                return false;
            }
        }

        public bool Serialize(T inputObject)
        {
            using (Stream stream = GetTempWriteStream())
            {
                return Serialize(inputObject, stream);
            }
        }

        protected abstract Stream GetReadStream();

        protected abstract T GetDefaultValue();

        protected abstract Stream GetTempWriteStream();
    }
}
