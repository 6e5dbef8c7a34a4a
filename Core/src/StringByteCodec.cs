using System.Globalization;
using System.Numerics;

namespace Core
{
  /// <summary>
  /// The decimal big integer of a QR payload and its bytes, little-endian two's complement.
  /// </summary>
  internal class StringByteCodec
  {
    private readonly BigInteger value;

    private StringByteCodec(BigInteger value)
    {
      this.value = value;
    }

    internal static StringByteCodec a(string text)
    {
      return new StringByteCodec(BigInteger.Parse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture));
    }

    internal byte[] b()
    {
      return value.ToByteArray();
    }
  }
}
