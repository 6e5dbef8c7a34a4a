/*
 * Decrypts a string passed in by a COM caller and returns two of its semicolon-separated fields.
 * QRcodeDecodeClass.GetData is exposed through the IDispatch interface IQrDecoder. It validates
 * the input and hands it to CipherHelper.Decrypt, which converts the text to bytes through
 * StringByteCodec, pads them to whole 8-byte blocks and runs Triple DES in CBC mode. StringTable
 * supplies the messages, the key and the substitution strings, decoding each entry from one masked
 * byte array on first use and caching it. UnsignedMath provides helpers for arithmetic on arrays
 * of 32-bit words and on 64-bit values.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

#region UnsignedMath.cs

namespace Core
{
  /// <summary>
  /// Helpers for numbers stored as UInt32 arrays with the least significant word at index 0, plus
  /// 64-bit split, join and bit-count utilities.
  /// </summary>
  static internal class UnsignedMath
  {
    const int WordBits = 32;
    /// <summary>
    /// Two's-complement negation done in place: each word is inverted and 1 added, and the carry
    /// moves up only while a word comes out zero. Once a nonzero word appears, the higher words are
    /// only inverted. Example: {3, 0} gives 0xFFFFFFFD at index 0, then 0xFFFFFFFF at index 1. The
    /// caller's array is changed and returned, except when every word ends zero. Then a new array
    /// one word longer, with 1 in its top word, is returned.
    /// </summary>
    public static UInt32[] Negate(UInt32[] value)
    {
      int index = 0;
      UInt32 word = 0;
      for (; index < value.Length; index++)
      {
        word = ~value[index] + 1;
        value[index] = word;
        if (word != 0)
        {
          // Step past the word just written so the inversion loop below starts at the next one.
          index++;
          break;
        }
      }
      // word is zero here only if the carry ran through every word, or if the array is empty.
      if (word != 0)
      {
        for (; index < value.Length; index++)
        {
          value[index] = ~value[index];
        }
      }
      else
      {
        value = Resize(value, value.Length + 1);
        value[value.Length - 1] = 1;
      }
      return value;
    }

    /// <summary>
    /// Returns the same instance when the length already matches. Otherwise it returns a new array,
    /// truncated or filled with zero words at the high end.
    /// </summary>
    public static UInt32[] Resize(UInt32[] value, int length)
    {
      if (value.Length == length)
      {
        return value;
      }
      UInt32[] result = new UInt32[length];
      for (int count = Math.Min(value.Length, length), index = 0; index < count; index++)
      {
        result[index] = value[index];
      }
      return result;
    }

    /// <summary>
    /// Example: Combine(1, 2) gives 0x0000000100000002.
    /// </summary>
    public static UInt64 Combine(UInt32 high, UInt32 low)
    {
      return ((UInt64)high << WordBits) | low;
    }
    public static UInt32 Low(UInt64 value)
    {
      return (UInt32)value;
    }
    public static UInt32 High(UInt64 value)
    {
      return (UInt32)(value >> WordBits);
    }
    /// <summary>
    /// sign is 0 for non-negative input and 0xFFFFFFFF for negative input, because &gt;&gt; on
    /// Int32 is arithmetic. XOR followed by the subtraction gives the magnitude. Example: -5 gives
    /// 0xFFFFFFFB ^ 0xFFFFFFFF = 4, and 4 - 0xFFFFFFFF wraps to 5. Int32.MinValue gives 2147483648,
    /// which fits in UInt32.
    /// </summary>
    public static UInt32 Abs(Int32 value)
    {
      UInt32 sign = (UInt32)(value >> 31);
      return ((UInt32)value ^ sign) - sign;
    }

    /// <summary>
    /// Zero yields 64: the empty high half adds 32, and the 32-bit count of zero is 32.
    /// </summary>
    public static int CountLeadingZeros(UInt64 value)
    {
      if ((value & 0xFFFFFFFF00000000UL) == 0)
      {
        return 32 + CountLeadingZeros((uint)value);
      }
      return CountLeadingZeros((uint)(value >> 32));
    }

    private static int CountLeadingZeros(UInt32 value)
    {
      int count = 0;
      // Scans from the top bit down. For 0 the mask shifts out after 32 steps, so the count is 32.
      for (UInt32 mask = 0x80000000; mask != 0 && (value & mask) == 0; mask >>= 1)
      {
        count++;
      }
      return count;
    }
  }
}

#endregion

#region CipherHelper.cs

namespace Core
{
  internal class CipherHelper
  {
    /// <summary>
    /// Builds a Triple DES decryptor source with an all-zero 8-byte IV, CBC mode and PKCS7 padding.
    /// The key is the UTF-8 encoding of a table entry, so that encoding must be a length Triple DES
    /// accepts, or the Key setter throws. Decrypt disposes the returned provider through using.
    /// </summary>
    internal static TripleDESCryptoServiceProvider CreateCipher()
    {
      TripleDESCryptoServiceProvider cipher = new TripleDESCryptoServiceProvider();
      cipher.IV = new byte[8];
      cipher.Mode = CipherMode.CBC;
      cipher.Padding = PaddingMode.PKCS7;
      cipher.Key = System.Text.Encoding.UTF8.GetBytes(Resources.StringTable.GetEntry59());
      return cipher;
    }
    public static string Decrypt(string encoded)
    {
      // When the text starts with one table entry, its first character is swapped for another
      // entry before conversion to bytes.
      if (encoded.StartsWith(Resources.StringTable.GetEntry8()))
      {
        encoded = Resources.StringTable.GetEntry60() + encoded.Substring(1);
      }
      byte[] data = StringByteCodec.a(encoded).b();
      int padCount;
      byte padByte;
      int index;
      // Ciphertext must be a whole number of 8-byte blocks. Short input is extended with 0xFF when
      // its last byte is above 127, and with 0x00 otherwise. Example: 13 bytes get 3 fill bytes,
      // making 16.
      if (data.Length % 8 != 0)
      {
        padCount = 8 - data.Length % 8;
        padByte = data[data.Length - 1] > 127 ? (byte)255 : (byte)0;
        Array.Resize(ref data, data.Length + padCount);
        for (index = data.Length - 1; index >= data.Length - padCount; index--)
        {
          data[index] = padByte;
        }
      }
      byte[] plain;
      string text;
      // Any failure in decryption, padding removal or UTF-8 decoding becomes one generic exception
      // with a fixed table message, so callers cannot tell the causes apart. Errors from the
      // prefix check and the byte conversion happen before this try and propagate unchanged.
      try
      {
        using (TripleDESCryptoServiceProvider cipher = CreateCipher())
        using (ICryptoTransform decryptor = cipher.CreateDecryptor())
        {
          plain = decryptor.TransformFinalBlock(data, 0,
          data.Length);
        }
        text = Encoding.UTF8.GetString(plain);
      }
      catch (Exception)
      {
        throw new Exception(Resources.StringTable.GetEntry58());
      }
      return text;
    }
  }
}

#endregion

#region Resources/StringTable.cs

namespace Resources
{
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  class StringTable
  {
    /// <summary>
    /// Holds every table string back to back. Each entry is a slice given by offset and count, and
    /// each slice starts where the previous one ends.
    /// </summary>
    internal static byte[] EncodedBytes = new byte[]{ 220,202,196,220,203,238,194,141,215,205,196,196,192,206,202,192,222,155,246,204,211,221,217,207,225,199,201,221,211,196,148,195,235,231,253,236,174,230,255,173,224,230,233,239,225,167,241,246,255,255,182,206,247,235,244,189,230,251,245,177,215,251,248,250,157,163,141,145,189,159,137,142,139,133,137,132,148,199,134,140,142,219,139,156,138,223,149,147,210,135,152,148,214,146,154,128,167,235,170,160,186,239,170,164,167,175,164,237,230,179,172,160,250,180,182,181,167,255,179,169,186,182,162,241,160,182,184,188,78,11,74,64,90,92,12,89,74,66,84,1,69,70,74,5,88,94,24,90,81,82,94,84,92,86,84,17,95,89,64,90,42,127,96,108,46,106,98,120,111,35,118,96,106,114,97,37,119,110,107,109,62,125,121,61,115,51,99,100,116,100,113,97,74,4,14,73,26,7,3,30,7,67,9,15,70,47,1,29,52,14,21,27,27,13,82,41,26,22,80,7,23,27,1,16,106,40,39,60,34,43,108,35,45,55,96,35,35,103,52,36,40,40,61,61,112,36,108,32,99,40,96,44,100,17,50,101,238,208,152,212,234,251,196,200,130,213,193,205,211,194,132,204,201,155,204,214,209,159,208,220,192,212,213,145,194,216,148,215,239,171,250,236,254,253,233,254,231,237,244,228,226,167,230,252,186,239,240,240,237,191,250,242,224,254,241,229,182,228,228,240,137,130,142,128,139,157,194,171,141,145,141,128,146,199,151,149,159,152,145,159,151,154,142,221,133,146,131,209,159,153,130,148,166,162,172,231,234,236,239,233,230,227,227,226,230,227,236,225,249,242,245,253,253,251,241,254,246,240,253,249,245,243,253,248,9,15,11,4,10,12,8,0,15,0,0,5,11,3,4,6,25,27,28,20,26,31,31,16,22,19,29,18,21,26,20,17,34,47,40,42,39,39,47,45,38,42,35,33,35,36,33,32,57,62,56,58,51,60,60,56,63,48,53,60,51,52,49,56,73,78,75,68,77,66,73,78,71,78,77,68,70,68,71,69,95,86,93,89,93,82,89,93,95,80,83,92,86,82,92,86,99,102,107,100,110,108,111,96,97,99,109,98,15,41,52,48,46,123,40,56,44,62,49,56,38,54,34,113,53,54,58,117,196,196,220,137,204,202,140,195,215,207,204,143,234,194,202,194,206,211,152,214,216,159,213,211,194,198,196,145,198,214,198,212,231,238,252,236,252,175,225,248,241,247,160,227,227,167,227,247,255,250,236,252,236,191,232,245,243,253,176,161,184,172,221,251,137,132,154,155,139,140,152,205,139,141,144,148,146,199,148,132,136,154,149,156,138,154,142,211,184,178,154,179,185,143,163,129,249,173,254,167,160,184,244,149,239};
    /// <summary>
    /// One slot per GetEntry method, null until that entry is first requested.
    /// </summary>
    internal static string[] CachedStrings = new string[61];

    /// <summary>
    /// Unmasks the array once, before any entry is read. Each byte is XORed with its index and 170,
    /// and the byte cast keeps only the low 8 bits, so indexes 0 and 256 use the same mask.
    /// </summary>
    static StringTable()
    {
      for (int index = 0; index < EncodedBytes.Length; index++)
      {
        EncodedBytes[index] = (byte)(EncodedBytes[index] ^ index ^ 170);
      }
    }
    
    /// <summary>
    /// Decodes the UTF-8 slice and stores it so later calls for the same index return the cached
    /// string. There is no locking, so concurrent first calls may each decode and store equal
    /// values.
    /// </summary>
    private static string Load(Int32 index,Int32 offset,Int32 count)
    { var r = System.Text.Encoding.UTF8.GetString(EncodedBytes,offset,count);
    CachedStrings[index]=r;
    return r;
    }
    
    /// <summary>
    /// Each GetEntry method returns the cached string or loads its fixed slice. The index passed to
    /// Load must match the cache slot it checks.
    /// </summary>
    public static String GetEntry0()
    { return CachedStrings[0]??Load(0,0,5); }
    
    public static String GetEntry1()
    { return CachedStrings[1]??Load(1,5,46); }
    
    public static String GetEntry2()
    { return CachedStrings[2]??Load(2,51,164); }
    
    public static String GetEntry3()
    { return CachedStrings[3]??Load(3,215,30); }
    
    public static String GetEntry4()
    { return CachedStrings[4]??Load(4,245,4); }
    
    public static String GetEntry5()
    { return CachedStrings[5]??Load(5,249,4); }
    
    public static String GetEntry6()
    { return CachedStrings[6]??Load(6,253,1); }
    
    public static String GetEntry7()
    { return CachedStrings[7]??Load(7,254,1); }
    
    public static String GetEntry8()
    { return CachedStrings[8]??Load(8,255,1); }
    
    public static String GetEntry9()
    { return CachedStrings[9]??Load(9,256,4); }
    
    public static String GetEntry10()
    { return CachedStrings[10]??Load(10,260,1); }
    
    public static String GetEntry11()
    { return CachedStrings[11]??Load(11,261,66); }
    
    public static String GetEntry12()
    { return CachedStrings[12]??Load(12,327,29); }
    
    public static String GetEntry13()
    { return CachedStrings[13]??Load(13,356,2); }
    
    public static String GetEntry14()
    { return CachedStrings[14]??Load(14,358,2); }
    
    public static String GetEntry15()
    { return CachedStrings[15]??Load(15,360,3); }
    
    public static String GetEntry16()
    { return CachedStrings[16]??Load(16,363,3); }
    
    public static String GetEntry17()
    { return CachedStrings[17]??Load(17,366,4); }
    
    public static String GetEntry18()
    { return CachedStrings[18]??Load(18,370,3); }
    
    public static String GetEntry19()
    { return CachedStrings[19]??Load(19,373,3); }
    
    public static String GetEntry20()
    { return CachedStrings[20]??Load(20,376,3); }
    
    public static String GetEntry21()
    { return CachedStrings[21]??Load(21,379,4); }
    
    public static String GetEntry22()
    { return CachedStrings[22]??Load(22,383,3); }
    
    public static String GetEntry23()
    { return CachedStrings[23]??Load(23,386,3); }
    
    public static String GetEntry24()
    { return CachedStrings[24]??Load(24,389,3); }
    
    public static String GetEntry25()
    { return CachedStrings[25]??Load(25,392,4); }
    
    public static String GetEntry26()
    { return CachedStrings[26]??Load(26,396,4); }
    
    public static String GetEntry27()
    { return CachedStrings[27]??Load(27,400,4); }
    
    public static String GetEntry28()
    { return CachedStrings[28]??Load(28,404,4); }
    
    public static String GetEntry29()
    { return CachedStrings[29]??Load(29,408,4); }
    
    public static String GetEntry30()
    { return CachedStrings[30]??Load(30,412,4); }
    
    public static String GetEntry31()
    { return CachedStrings[31]??Load(31,416,5); }
    
    public static String GetEntry32()
    { return CachedStrings[32]??Load(32,421,5); }
    
    public static String GetEntry33()
    { return CachedStrings[33]??Load(33,426,3); }
    
    public static String GetEntry34()
    { return CachedStrings[34]??Load(34,429,2); }
    
    public static String GetEntry35()
    { return CachedStrings[35]??Load(35,431,2); }
    
    public static String GetEntry36()
    { return CachedStrings[36]??Load(36,433,3); }
    
    public static String GetEntry37()
    { return CachedStrings[37]??Load(37,436,4); }
    
    public static String GetEntry38()
    { return CachedStrings[38]??Load(38,440,3); }
    
    public static String GetEntry39()
    { return CachedStrings[39]??Load(39,443,3); }
    
    public static String GetEntry40()
    { return CachedStrings[40]??Load(40,446,3); }
    
    public static String GetEntry41()
    { return CachedStrings[41]??Load(41,449,3); }
    
    public static String GetEntry42()
    { return CachedStrings[42]??Load(42,452,3); }
    
    public static String GetEntry43()
    { return CachedStrings[43]??Load(43,455,3); }
    
    public static String GetEntry44()
    { return CachedStrings[44]??Load(44,458,4); }
    
    public static String GetEntry45()
    { return CachedStrings[45]??Load(45,462,4); }
    
    public static String GetEntry46()
    { return CachedStrings[46]??Load(46,466,4); }
    
    public static String GetEntry47()
    { return CachedStrings[47]??Load(47,470,4); }
    
    public static String GetEntry48()
    { return CachedStrings[48]??Load(48,474,4); }
    
    public static String GetEntry49()
    { return CachedStrings[49]??Load(49,478,3); }
    
    public static String GetEntry50()
    { return CachedStrings[50]??Load(50,481,2); }
    
    public static String GetEntry51()
    { return CachedStrings[51]??Load(51,483,3); }
    
    public static String GetEntry52()
    { return CachedStrings[52]??Load(52,486,2); }
    
    public static String GetEntry53()
    { return CachedStrings[53]??Load(53,488,3); }
    
    public static String GetEntry54()
    { return CachedStrings[54]??Load(54,491,1); }
    
    public static String GetEntry55()
    { return CachedStrings[55]??Load(55,492,32); }
    
    public static String GetEntry56()
    { return CachedStrings[56]??Load(56,524,49); }
    
    public static String GetEntry57()
    { return CachedStrings[57]??Load(57,573,1); }
    
    public static String GetEntry58()
    { return CachedStrings[58]??Load(58,574,26); }
    
    public static String GetEntry59()
    { return CachedStrings[59]??Load(59,600,16); }
    
    public static String GetEntry60()
    { return CachedStrings[60]??Load(60,616,1); }
  }
}

#endregion

namespace DORLARIA
{
  /// <summary>
  /// Registered for COM under a ProgId. ClassInterfaceType.None means late-bound clients reach it
  /// only through IQrDecoder.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None),
  ProgId("DORLARIA.QRcodeDecodeClass"), ComSourceInterfaces(
  typeof(Core.IQrDecoder))]
  [ComVisible(true)]
  public class QRcodeDecodeClass : Core.IQrDecoder
  {
    /// <summary>
    /// Returns fields 3 and 4 (zero-based) of the decrypted semicolon-separated text, joined by a
    /// table string. Example: decrypted "a;b;c;d;e" yields "d", then the separator, then "e". Null
    /// and empty input throw distinct messages before decryption. Text with fewer than five fields
    /// raises the same single generic message as any decryption failure.
    /// </summary>
    [ComVisible(true)]
    public String GetData(String encodedString)
    {
      if (encodedString == null)
      {
        throw new Exception(Resources.StringTable.GetEntry55());
      }
      if (encodedString.Length == 0)
      {
        throw new Exception(Resources.StringTable.GetEntry56());
      }
      String result;
      try
      {
        result = String.Empty;
        String decrypted = Core.CipherHelper.Decrypt(encodedString);
        string[] splitted = decrypted.Split(';');
        result = splitted[3] + Resources.StringTable.GetEntry57() + splitted[4];
      }
      catch (Exception)
      {
        throw new Exception(Resources.StringTable.GetEntry58());
      }
      return result;
    }
  }
}

#region IQrDecoder.cs

namespace Core
{
  /// <summary>
  /// IDispatch-only, so scripting callers invoke GetData by name or by DispId 1.
  /// </summary>
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  interface IQrDecoder
  {
    [DispId(1)]
    String GetData(String encodedString);
  }
}
#endregion
