/*
 * Sizes and converts the values that make up packet fields. The eight integral type codes map to
 * fixed widths, while strings, byte arrays and IJalleniaMaskedData fall back to their own lengths.
 * GetSize relies on GetTypeCodeSize for the numeric case, and GetBytes switches on the same eight
 * codes. Null gives size 0 or an empty array, and any other type makes both throw
 * ArgumentException.
 */
using System;
using System.Text;

namespace ValvoZa
{
	/// <summary>
	/// Primitive helper class.  
	/// </summary>
	internal class PrimitiveHelper
	{
		public static bool IsPrimitiveInteger(object o)
		{
			if(o==null)
				return false;

			Type type = o.GetType();
			// Any type outside the eight integral codes gets -1, so char, bool, floating-point
			// types and strings all yield false.
			int size = GetTypeCodeSize(Type.GetTypeCode(type));
			return (size > 0);
		}

		public static long GetSize(object o)
		{
			if(o==null)
				return 0;

			long size;

			size = GetTypeCodeSize(Type.GetTypeCode(o.GetType()));

			if (size > 0)
				return size;

			// Strings report their character count, not an encoded byte count.
			if (o is string)
				return ((string) o).Length;

			if (o is byte[])
				return ((byte[]) o).Length;

			if (o is IJalleniaMaskedData)
				return ((IJalleniaMaskedData) o).Length;

			throw new ArgumentException();
		}

		public static int GetTypeCodeSize(TypeCode code)
		{
			switch(code)
			{
				case TypeCode.Byte: return 1;
				case TypeCode.SByte: return 1;
				case TypeCode.Int16: return 2;
				case TypeCode.UInt16: return 2;
				case TypeCode.Int32: return 4;
				case TypeCode.UInt32: return 4;
				case TypeCode.Int64: return 8;
				case TypeCode.UInt64: return 8;
				default: return -1;
			}
		}

		public static byte[] GetBytes(object o, Encoding encoding)
		{
			byte[] value;

			if(o == null)
				value = new byte[0];
			else
				switch(Type.GetTypeCode(o.GetType()))
				{
					// Byte and SByte are widened to short before conversion, so they yield two
					// bytes in platform byte order. For example, 5 gives {5, 0} on a little-endian
					// machine.
					case TypeCode.Byte:		value = BitConverter.GetBytes((short) (byte) o); break;
					case TypeCode.SByte:	value = BitConverter.GetBytes((short) (sbyte) o); break;
					case TypeCode.Int16:	value = BitConverter.GetBytes((short)o); break;
					case TypeCode.UInt16:	value = BitConverter.GetBytes((ushort) o); break;
					case TypeCode.Int32:	value = BitConverter.GetBytes((int) o); break;
					case TypeCode.UInt32:	value = BitConverter.GetBytes((uint) o); break;
					case TypeCode.Int64:	value = BitConverter.GetBytes((long) o); break;
					case TypeCode.UInt64:	value = BitConverter.GetBytes((ulong) o); break;
					default:
					{
						// A byte array passes through as the same reference, and a string goes
						// through the caller's encoding. Masked data yields only a zero-filled
						// array of its Length, never its contents.
						if(o is byte[])
							value = (byte[]) o;
						else if (o is string)
							value = encoding.GetBytes((string) o);
						else if (o is IJalleniaMaskedData)
							value = new byte[((IJalleniaMaskedData) o).Length];
						else
							throw new ArgumentException();
						break;
					}
				}

			return value;
		}
	}
}
