using System.IO;
using System.Text;

namespace UTFChecker
{
    class Program
    {
        /// <summary>
        /// Tris to read the file specified as the first argument as UTF-8, returning 1 on failure and 0 on success.
        /// </summary>
        static int Main(string[] args)
        {
            using (FileStream fs = File.Open(args[0], FileMode.Open, FileAccess.Read))
            using (BinaryReader btr = new BinaryReader(fs))
            {
                // throwOnInvalidBytes makes GetString raise DecoderFallbackException on malformed
                // sequences instead of substituting U+FFFD, which is what turns decoding into a
                // validity test.
                Encoding strictUtf8 = new UTF8Encoding(encoderShouldEmitUTF8Identifier: true, throwOnInvalidBytes: true);
                try
                {
                    // The decoded string is discarded; only whether decoding throws matters.
                    strictUtf8.GetString(btr.ReadBytes((int)fs.Length));
                }
                catch (DecoderFallbackException)
                {
                    // Exit code 1 signals invalid UTF-8.
                    return 1;
                }
            }

            return 0;
        }
    }
}
