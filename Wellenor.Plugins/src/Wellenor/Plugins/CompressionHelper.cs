using System.IO;
using System.IO.Compression;

namespace Wellenor.Plugins
{
    /// <summary>
    /// Class GZIP 
    /// 
    /// Support for server GZIP responses.
    /// </summary>
    public class CompressionHelper
    {
        /// <summary>
        /// Decompresses a GZIP Response returned from a web service.
        /// </summary>
        /// <param name="stream">The compressed data.</param>
        /// <returns>A MemoryStream of the uncompressed data.</returns>
        public static MemoryStream decompressGZipStream(Stream stream)
        {
            MemoryStream output = new MemoryStream();
            
            byte[] buf = new byte[4096];
            // Disposing the GZipStream also closes the source stream. The returned MemoryStream
            // stays open.
            using (GZipStream gzipStream = new GZipStream(stream, CompressionMode.Decompress))
            {
                int n;
                while ((n = gzipStream.Read(buf, 0, buf.Length)) != 0)
                {
                    output.Write(buf, 0, n);
                }
                // Rewinds so the caller's XmlTextReader reads from the start and not from the end.
                output.Seek(0, SeekOrigin.Begin);
            }
            return output;
            
        }
    }
}
