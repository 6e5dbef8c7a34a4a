/*
 * Reads big-endian numbers and length-prefixed UTF-8 strings from a stream. Every reader pulls its
 * bytes through In or ReadFully, which turn end of stream into EndOfStreamException.
 */
using System;
using System.IO;
using System.Text;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO {

public class DataInputStream: DataInput {

	protected	Stream	inStream;
	protected	UTF8Encoding		utf8Encoding
		= new UTF8Encoding(false, false);
	
	public DataInputStream(Stream inStream) {
		this.inStream = inStream;
	}
	
	private int In() {
		int b = inStream.ReadByte();
		if (b < 0) {
			throw new EndOfStreamException();
		}
		return b;
	}
	
	public void ReadFully(byte[] b) {
		ReadFully(b, 0, b.Length);
	}
	
	public void ReadFully(byte[] b, int off, int len) {
		// Stream.Read may return fewer bytes than asked, so the loop repeats until len reaches
		// zero.
		while (len > 0) {
			int n = inStream.Read(b, off, len);
			if (n <= 0) {
				throw new EndOfStreamException();
			}
			off += n;
			len -= n;
		}
	}
	
	public int SkipBytes(int n) {
		int i = 0;
		for (; i < n && inStream.ReadByte() >= 0; i++) {}
		return i;
	}
	
	// readers
	
	public bool ReadBoolean() {
		return In() != 0;
	}
	
	public sbyte ReadSignedByte() {
		return (sbyte)In();
	}
	
	public byte ReadByte() {
		return (byte)In();
	}
	
	public short ReadShort() {
		return (short)ReadUnsignedShort();
	}
	
	public int ReadUnsignedShort() {
		// Operands are evaluated left to right, so the first byte is the high one: 0x01 0x02 gives
		// 258.
		return (In() << 8) | In();
	}
	
	public char ReadChar() {
		return (char)ReadUnsignedShort();
	}
	
	public int ReadInt() {
		return (In() << 24) | (In() << 16) | (In() << 8) | In();
	}
	
	public long ReadLong() {
		// The uint cast keeps the low word from sign-extending over the high word.
		return ((long)ReadInt() << 32) | (uint)ReadInt();
	}
	
	public float ReadFloat() {
		byte[] b = new byte[4];
		ReadFully(b);
		// BitConverter reads in machine order; reversing turns the big-endian bytes into
		// little-endian order.
		Array.Reverse(b);
		return BitConverter.ToSingle(b, 0);
	}
	
	public double ReadDouble() {
		byte[] b = new byte[8];
		ReadFully(b);
		Array.Reverse(b);
		return BitConverter.ToDouble(b, 0);
	}
	
	public string ReadUTF() {
		// A two-byte length prefix caps the string at 65535 bytes; with this encoder, invalid
		// UTF-8 becomes U+FFFD instead of throwing.
		byte[] utf8Rep = new byte[ReadUnsignedShort()];
		ReadFully(utf8Rep);
		return utf8Encoding.GetString(utf8Rep);
	}
}
}
