/*
 * Compresses byte arrays with GZip or raw Deflate at the fastest level, and checks the current
 * request's Accept-Encoding header to see whether the client accepts either format.
 */
using System.IO;
using System.IO.Compression;
using System.Web;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    public static class CompressionHelper
    {
        public static byte[] Compress(this byte[] data, bool useGZipCompression = true)
        {
            using (var compressedStream = new MemoryStream())
            {
                if (useGZipCompression)
                {
                    // leaveOpen is true so the MemoryStream survives disposing the compressor, and
                    // that dispose writes the final block, so ToArray must run only after it.
                    using (var gZipStream = new GZipStream(compressedStream, CompressionLevel.Fastest, true))
                    {
                        gZipStream.Write(data, 0, data.Length);
                    }
                }
                else
                {
                    using (var deflateStream = new DeflateStream(compressedStream, CompressionLevel.Fastest, true))
                    {
                        deflateStream.Write(data, 0, data.Length);
                    }
                }
                return compressedStream.ToArray();
            }
        }

        public static bool IsCompressionSupported()
        {
            // With no current HttpContext, or no such header, the result is false.
            var acceptEncoding = HttpContext.Current?.Request?.Headers["Accept-Encoding"];
            return !string.IsNullOrEmpty(acceptEncoding) && (acceptEncoding.Contains("gzip") || acceptEncoding.Contains("deflate"));
        }
    }
}
