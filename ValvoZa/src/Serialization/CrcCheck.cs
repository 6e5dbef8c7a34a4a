/*
 * Computes and checks the 32-bit checksums carried in packet headers. The header check zeroes the
 * bytes from the header checksum position up to the data checksum position before recomputing over
 * the whole header, so the stored value does not feed into its own checksum. The data check
 * recomputes over everything after the header and compares the result with the stored data
 * checksum.
 */
using System;
using System.IO;
using ValvoZa.Data;
namespace ValvoZa.Serialization
{
	class CrcCheck
	{
		public static bool IsHeaderCrcCorrect(MemoryStream buffer)
		{
			byte[] header = new byte[JalleniaPacketHeader.ExpectedHeaderLength];
			// This moves the stream position; IsPacketComplete uses only the stream's Length after
			// this call.
			buffer.Position = 0;
			buffer.Read(header, 0, header.Length);
			uint headerCrc = BitConverter.ToUInt32(header, JalleniaPacketHeader.HeaderCrcPosition);
			for (int i = JalleniaPacketHeader.HeaderCrcPosition; i < JalleniaPacketHeader.DataCrcPosition; i++)
				header[i] = 0;
			uint crc = GetCrc(0, JalleniaPacketHeader.ExpectedHeaderLength, header);
			return headerCrc == crc;
		}
		
		public static bool IsDataCrcCorrect(MemoryStream buffer)
		{
			// The caller's position is restored afterwards, so reading can resume where it was.
			long savedPosition = buffer.Position;

			BinaryReader reader = new BinaryReader(buffer);
			buffer.Position = JalleniaPacketHeader.DataCrcPosition;
			uint expectedCrc32 = reader.ReadUInt32();
			uint crc32 = GetCrc(JalleniaPacketHeader.ExpectedHeaderLength, (int)buffer.Length - JalleniaPacketHeader.ExpectedHeaderLength, buffer.ToArray());

			buffer.Position = savedPosition;

			return (crc32 == expectedCrc32);
		}
		
		public static uint GetCrc(int offset, int length, byte[] data)
		{
			const long from = 1046103841L;

			long r32 = from;
			// Each byte is fed in most-significant bit first. The feedback test reads bit 15 of
			// the register, and the long register is truncated to its low 32 bits on return.
			for (int i = offset; i < offset + length; i++)
			{
				int mr = data[i];
				for (int pos = 7; pos >= 0; pos--)
				{
					mr = mr << 1;
					int ro32 = (mr >> 8) & 1;
					if ((r32 & 0x8000L) != 0)
						r32 = ((r32 << 1) + ro32) ^ 0x14296CA2;
					else
						r32 = ((r32 << 1) + ro32);
				}
			}

			return (uint)r32;
		}
	}
}
