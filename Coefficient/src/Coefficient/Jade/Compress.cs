/*
 * Copies data through GZipStream in 2048-byte chunks to compress or decompress it, for whole
 * files, for seekable streams and for byte arrays. The byte-array methods wrap their input in a
 * MemoryStream and reuse the stream methods, and each stream method first rewinds its input to
 * position 0. Every method disposes its GZipStream in a finally block. When compressing, that
 * disposal writes the last compressed block and the gzip footer, so the output is complete only
 * once the method has returned.
 */
namespace Coefficient.Jade
{
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// Summary description for Compress.
    /// </summary>
    public class Compress
    {
        /// <summary>
        /// GZIP compress file.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        public static void GZipCompressFile(string input, string output)
        {
            FileStream fsSource = null;
            FileStream fsDest = null;
            GZipStream gzStream = null;

            try
            {
                // FileShare.Read lets other readers keep the input file open while it is read, and
                // FileMode.Create on the next line truncates an existing output file.
                fsSource = new FileStream(input, FileMode.Open, FileAccess.Read, FileShare.Read);
                fsDest = new FileStream(output, FileMode.Create);
                // leaveOpen is true so that disposing the GZipStream, which flushes the final
                // block into fsDest, does not close fsDest. fsDest is closed separately
                // afterwards.
                gzStream = new GZipStream(fsDest, CompressionMode.Compress, true);

                var buffer = new byte[2048];
                int count;
                // Read can return fewer bytes than asked for, so only count bytes are written. A
                // 5000-byte file passes through as 2048, 2048 and 904 bytes, then Read returns 0
                // and the loop ends.
                while ((count = fsSource.Read(buffer, 0, buffer.Length)) != 0)
                {
                    gzStream.Write(buffer, 0, count);
                }
            }
            finally
            {
                Miscellaneous.CleanDispose(ref fsSource);

                // The GZipStream must be disposed before fsDest, because its disposal still writes
                // the trailing compressed data into fsDest.
                if (gzStream != null)
                {
                    gzStream.Dispose();
                }

                Miscellaneous.CleanDispose(ref fsDest);
            }
        }

        /// <summary>
        /// GZIP decompress file.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        public static void GZipDecompressFile(string input, string output)
        {
            FileStream fsSource = null;
            FileStream fsDest = null;
            GZipStream gzStream = null;

            try
            {
                fsSource = new FileStream(input, FileMode.Open, FileAccess.Read, FileShare.Read);
                fsDest = new FileStream(output, FileMode.Create);
                // No leaveOpen is given here, so the GZipStream owns fsSource and disposing it
                // also closes that stream.
                gzStream = new GZipStream(fsSource, CompressionMode.Decompress);

                var buffer = new byte[2048];
                int count;
                while ((count = gzStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    fsDest.Write(buffer, 0, count);
                }
            }
            finally
            {
                if (fsSource != null)
                {
                    fsSource.Dispose();
                }

                if (gzStream != null)
                {
                    gzStream.Dispose();
                }

                if (fsDest != null)
                {
                    fsDest.Dispose();
                }
            }
        }

        /// <summary>
        /// GZIP compress stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        public static void GZipCompressStream(Stream input, Stream output)
        {
            GZipStream gzStream = null;

            // The input must be seekable, and the whole stream is compressed from its start
            // whatever its current position.
            input.Position = 0;
            try
            {
                // leaveOpen keeps output usable after the finally block. Output's position is left
                // at the end of the compressed data and is not rewound.
                gzStream = new GZipStream(output, CompressionMode.Compress, true);
                input.ToStream(gzStream, 2048, (int)input.Length);
            }
            finally
            {
                if (gzStream != null)
                {
                    gzStream.Dispose();
                }
            }
        }

        /// <summary>
        /// GZIP decompress stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        public static void GZipDecompressStream(Stream input, Stream output)
        {
            GZipStream gzStream = null;
            input.Position = 0;

            try
            {
                // Without leaveOpen, disposing this GZipStream also closes input, so the caller
                // cannot keep reading from it afterwards.
                gzStream = new GZipStream(input, CompressionMode.Decompress);

                var buffer = new byte[2048];
                int count;
                while ((count = gzStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    // Output is written at its current position and is not rewound when the loop
                    // ends.
                    output.Write(buffer, 0, count);
                }
            }
            finally
            {
                if (gzStream != null)
                {
                    gzStream.Dispose();
                }
            }
        }

        /// <summary>
        /// GZIPs the compress bytes.
        /// </summary>
        /// <param name="input">The byte stream to compress.</param>
        /// <returns>The bytes after compression.</returns>
        public static byte[] GZipCompressBytes(byte[] input)
        {
            using (var memoryStreamSource = new MemoryStream(input))
            {
                using (var memoryStreamDest = new MemoryStream())
                {
                    GZipCompressStream(memoryStreamSource, memoryStreamDest);
                    // ToArray copies the whole buffer regardless of position, so no rewind is
                    // needed. It runs only after GZipCompressStream has disposed the GZipStream,
                    // so the footer is already in place.
                    return memoryStreamDest.ToArray();
                }
            }
        }

        /// <summary>
        /// GZIPs the decompress.
        /// </summary>
        /// <param name="input">A byte stream to decompress.</param>
        /// <returns>The bytes after decompression.</returns>
        public static byte[] GZipDecompressBytes(byte[] input)
        {
            using (var memoryStreamSource = new MemoryStream(input))
            {
                using (var memoryStreamDest = new MemoryStream())
                {
                    // The source MemoryStream is closed by GZipDecompressStream and then disposed
                    // again by its using block, which a MemoryStream allows.
                    GZipDecompressStream(memoryStreamSource, memoryStreamDest);
                    return memoryStreamDest.ToArray();
                }
            }
        }
    }
}
