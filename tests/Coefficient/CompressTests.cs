/*
 * Round-trips a highly repetitive 5004-byte sample through the GZip helpers in Compress. One test
 * uses byte arrays; the other mixes streams and files in a temporary folder, with each helper
 * decoding what a different helper produced.
 */
using System.IO;
using System.Text;
using Coefficient.Jade;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class CompressTests
    {
        /// <summary>
        /// 5000 repeats of one letter compress well, so packed output shorter than the input is a
        /// fair check.
        /// </summary>
        private static readonly byte[] Data = Encoding.UTF8.GetBytes(new string('a', 5000) + "tail");

        [Fact]
        public void BytesRoundTrip()
        {
            byte[] packed = Compress.GZipCompressBytes(Data);
            Assert.True(packed.Length < Data.Length);
            Assert.Equal(Data, Compress.GZipDecompressBytes(packed));
        }

        [Fact]
        public void StreamsAndFilesRoundTrip()
        {
            using (var folder = new TempFolder())
            {
                var packed = new MemoryStream();
                Compress.GZipCompressStream(new MemoryStream(Data), packed);
                File.WriteAllBytes(folder.File("data.gz"), packed.ToArray());

                // The file helper decodes an archive written by the stream helper, and later the
                // stream helper decodes one written by the file helper, so both pairs must share
                // one format.
                Compress.GZipDecompressFile(folder.File("data.gz"), folder.File("data.txt"));
                Assert.Equal(Data, File.ReadAllBytes(folder.File("data.txt")));

                Compress.GZipCompressFile(folder.File("data.txt"), folder.File("again.gz"));
                var unpacked = new MemoryStream();
                using (var input = File.OpenRead(folder.File("again.gz")))
                    Compress.GZipDecompressStream(input, unpacked);
                Assert.Equal(Data, unpacked.ToArray());
            }
        }
    }
}
