/*
 * Writes primitive values to a stream with the high byte first, gives UTF-8 strings a two-byte
 * length prefix, and counts the bytes written. Each writer adds its byte count through IncCount,
 * and Size reports the total.
 */
using System;
using System.IO;
using System.Text;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO {

public class DataOutputStream: DataOutput {

	protected	Stream	outStream;
	protected	int	written;
	protected	UTF8Encoding		utf8Encoding
		= new UTF8Encoding(false, false);
	
	public DataOutputStream(Stream outStream) {
		this.outStream = outStream;
	}
	
	/// <summary>
	/// In unchecked C# arithmetic an overflowing sum wraps to a negative number, and that case is
	/// pinned to Int32.MaxValue: 2147483645 plus 8 gives 2147483647 rather than a negative count.
	/// </summary>
	private void IncCount(int value) {
		int temp = written + value;
		if (temp < 0) {
			temp = Int32.MaxValue;
		}
		written = temp;
	}
	
	public void Write(byte[] b) {
		outStream.Write(b, 0, b.Length);
		IncCount(b.Length);
	}
	
	public void Write(byte[] b, int off, int len) {
		outStream.Write(b, off, len);
		IncCount(len);
	}
	
	public void Flush() {
		outStream.Flush();
	}
	
	// writers
	
	public void WriteBoolean(bool v) {
		outStream.WriteByte((byte)(v ? 1 : 0));
		IncCount(1);
	}
	
	public void WriteByte(int v) {
		outStream.WriteByte((byte)v);
		IncCount(1);
	}
	
	/// <summary>
	/// Sends the high byte first and drops any bits above 16: 0x1234 becomes 0x12 0x34, and 70000
	/// (0x11170) becomes 0x11 0x70.
	/// </summary>
	public void WriteShort(int v) {
		outStream.WriteByte((byte)((v >> 8) & 0xFF));
		outStream.WriteByte((byte)((v >> 0) & 0xFF));
		IncCount(2);
	}
	
	public void WriteChar(int v) {
		outStream.WriteByte((byte)((v >> 8) & 0xFF));
		outStream.WriteByte((byte)((v >> 0) & 0xFF));
		IncCount(2);
	}
	
	public void WriteInt(int v) {
		outStream.WriteByte((byte)((v >> 24) & 0xFF));
		outStream.WriteByte((byte)((v >> 16) & 0xFF));
		outStream.WriteByte((byte)((v >>  8) & 0xFF));
		outStream.WriteByte((byte)((v >>  0) & 0xFF));
		IncCount(4);
	}
	
	public void WriteLong(long v) {
		outStream.WriteByte((byte)((v >> 56) & 0xFF));
		outStream.WriteByte((byte)((v >> 48) & 0xFF));
		outStream.WriteByte((byte)((v >> 40) & 0xFF));
		outStream.WriteByte((byte)((v >> 32) & 0xFF));
		outStream.WriteByte((byte)((v >> 24) & 0xFF));
		outStream.WriteByte((byte)((v >> 16) & 0xFF));
		outStream.WriteByte((byte)((v >>  8) & 0xFF));
		outStream.WriteByte((byte)((v >>  0) & 0xFF));
		IncCount(8);
	}
	
	/// <summary>
	/// BitConverter gives the bytes in host order; reversing them puts the highest byte first on a
	/// little-endian host, which is the order the integer writers use.
	/// </summary>
	public void WriteFloat(float v) {
		byte[] b = BitConverter.GetBytes(v);
		Array.Reverse(b);
		outStream.Write(b, 0, 4);
		IncCount(4);
	}
	
	public void WriteDouble(double v) {
		byte[] b = BitConverter.GetBytes(v);
		Array.Reverse(b);
		outStream.Write(b, 0, 8);
		IncCount(8);
	}
	
	/// <summary>
	/// Keeps only the low 8 bits of each char, so any character above 0xFF loses its high byte.
	/// </summary>
	public void WriteBytes(string s) {
		foreach (char c in s) {
			outStream.WriteByte((byte)c);
		}
		IncCount(s.Length);
	}
	
	public void WriteChars(string s) {
		foreach (char c in s) {
			byte b1 = (byte)((c >> 8) & 0xFF);
			byte b2 = (byte)(c & 0xFF);
			outStream.WriteByte(b1);
			outStream.WriteByte(b2);
		}
		IncCount(2 * s.Length);
	}
	
	/// <summary>
	/// The encoder writes no byte order mark. A string of 3 UTF-8 bytes yields 00 03 followed by
	/// those bytes, and Size grows by 5, because WriteShort and Write each add to the count.
	/// </summary>
	public void WriteUTF(string str) {
		byte[] utf8Rep = utf8Encoding.GetBytes(str);
		if (utf8Rep.Length > 65535) {
			throw new FormatException("UTF8 representation of string longer than 65535");
		}
		WriteShort(utf8Rep.Length);
		Write(utf8Rep);
	}
	
	public int Size() {
		return written;
	}
}
}
