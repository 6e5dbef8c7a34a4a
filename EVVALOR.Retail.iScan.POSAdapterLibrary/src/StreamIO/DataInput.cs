/*
 * Binary reading contract for primitives, byte blocks and strings, used by IfcObject.InitFrom and
 * IMethod to rebuild values.
 */
namespace EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO
{
	public interface DataInput
	{
		void ReadFully(byte[] b);
		void ReadFully(byte[] b, int off, int len);
		int SkipBytes(int n);
		bool ReadBoolean();
		sbyte ReadSignedByte();
		byte ReadByte();
		short ReadShort();
		int ReadUnsignedShort();
		char ReadChar();
		int ReadInt();
		long ReadLong();
		float ReadFloat();
		double ReadDouble();
		string ReadUTF();
	}
}
