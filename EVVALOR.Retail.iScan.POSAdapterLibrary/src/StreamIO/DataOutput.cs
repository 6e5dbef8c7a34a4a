/*
 * Binary writing counterpart of DataInput. WriteByte, WriteShort and WriteChar take an int, so the
 * range each one writes is left to the implementation.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO
{
	public interface DataOutput
	{
		void Write(byte[] b);
		void Write(byte[] b, int off, int len);
		void WriteBoolean(bool v);
		void WriteByte(int v);
		void WriteShort(int v);
		void WriteChar(int v);
		void WriteInt(int v);
		void WriteLong(long v);
		void WriteFloat(float v);
		void WriteDouble(double v);
		void WriteBytes(string s);
		void WriteChars(string s);
		void WriteUTF(string str);
	}
}
