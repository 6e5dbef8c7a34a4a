using System.IO;
using Core.Types;

namespace Core.Tools
{
  public class StreamTools
  {
    private const int DefaultBufferSize = 16 * 1024;

    /// <summary>
    /// Resets stream's position and copies it to another one with buffer.
    /// Leaves both streams opened.
    /// </summary>
    public static void CopyFromBegin([NotNull] Stream input, [NotNull] Stream output)
    {
      // Seek throws on streams that cannot seek.
      input.Seek(0, SeekOrigin.Begin);
      Copy(input, output, DefaultBufferSize);
    }

    /// <summary>
    /// Copies stream to another one with buffer.
    /// Leaves both streams opened.
    /// </summary>
    public static void Copy([NotNull] Stream input, [NotNull] Stream output)
    {
      Copy(input, output, DefaultBufferSize);
    }

    /// <summary>
    /// Copies stream to another one with buffer with customizable buffer size.
    /// Leaves both streams opened.
    /// </summary>
    public static void Copy([NotNull] Stream input, [NotNull] Stream output, int bufferSize)
    {
      byte[] buffer = new byte[bufferSize];
      int read;
      // Read may return fewer bytes than asked; only the count read is written, and zero ends the
      // copy.
      while ((read = input.Read(buffer, 0, bufferSize)) > 0)
      {
        output.Write(buffer, 0, read);
      }
      output.Flush();
    }

    /// <summary>
    /// Fills and returns an array with bytes read from the stream's current position.
    /// Sets the stream's position back to the one that was before this method, if the stream can seek.
    /// </summary>
    [NotNull]
    public static byte[] ReturnAsBytes([NotNull] Stream input)
    {
      // Stays null for non-seekable streams, which are then left at their end.
      long? oldPos = null;
      if (input.CanSeek)
      {
        oldPos = input.Position;
      }
      MemoryStream ms = new MemoryStream();
      using (ms)
      {
        Copy(input, ms);
      }

      // ToArray still works after the MemoryStream is disposed, so the bytes are taken after the
      // using block.
      var toReturn = ms.ToArray();

      if (oldPos != null)
      {
        input.Position = oldPos.Value;
      }

      return toReturn;
    }
  }
}
