/*
 * Builds a complete packet in memory and writes it to the output stream in a single Write call.
 * Fields are serialized first, starting after room left for the header. The header is then written
 * at offset 0, with its data length derived from the buffered size. The data CRC and then the
 * header CRC are patched into their slots afterwards.
 */
using System.IO;
using ValvoZa.Data;
using ValvoZa.Messages;

namespace ValvoZa.Serialization
{
	/// <summary>
	/// Message serializer.
	/// </summary>
	public class MessageSerializer
	{
		private readonly BinaryWriter writer;
		private readonly FieldSerializer fieldSerializer = new FieldSerializer();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="stream">An output stream to write binary data to.</param>
		public MessageSerializer(Stream stream)
		{
			writer = new BinaryWriter(stream);
		}

		/// <summary>
		/// Serializes a message and sends it to the output stream.
		/// </summary>
		/// <param name="message">Message to be serialized.</param>
		public void Serialize(Message message)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter fieldWriter = new BinaryWriter(stream);

			// Setting Position past the end writes nothing yet. The gap before the first field
			// fills with zeros once a field is written; if no field is written, the stream stays
			// empty.
			stream.Position = JalleniaPacketHeader.ExpectedHeaderLength;
			SerializeFields(fieldWriter, message);

			stream.Position = 0;
			SerializePacketHeader(fieldWriter, message, stream);

			writer.Write(stream.ToArray());
		}

		private static void SerializePacketHeader(BinaryWriter writer, Message message, MemoryStream stream)
		{
			JalleniaPacketHeader packetHeader = new JalleniaPacketHeader();
			
			packetHeader.OpCode = (byte)message.PacketCode;
			packetHeader.PacketNumber = (ushort)message.PacketNumber;
			packetHeader.PosNumber = (ushort)message.CashRegisterNumber;
			
			// The minor version occupies the low five bits and the major version the top three.
			// For example, minor 7 and major 1 give 0x27.
			byte minorMajorVersion = (byte)((byte) (packetHeader.MinorVersion & 0x1F)
				| (byte) (packetHeader.MajorVersion << 5));

			// Length 0 means no field was written. Otherwise DataLength is the buffer length minus
			// the header length, cast to ushort, so a buffer of header length plus 40 bytes gives
			// 40.
			if(stream.Length == 0)
				packetHeader.DataLength = 0;
			else
				packetHeader.DataLength = (ushort) (stream.Length-JalleniaPacketHeader.ExpectedHeaderLength);

			writer.Write(packetHeader.MajorSignature);
			writer.Write(packetHeader.MinorSignature);
			writer.Write(JalleniaPacketHeader.ExpectedHeaderLength);
			writer.Write(packetHeader.DataLength);
			writer.Write(minorMajorVersion);
			writer.Write(packetHeader.OpCode);
			writer.Write(packetHeader.PacketNumber);
			writer.Write(packetHeader.PosNumber);
			writer.Write(packetHeader.HeaderCrc);
			writer.Write(packetHeader.DataCrc);

			// The data CRC covers only the bytes after the header and is written into its slot
			// before the header CRC is computed over the first header-length bytes. Keeping this
			// order makes those bytes final when they are summed.
			uint crc;
			if(stream.Length>JalleniaPacketHeader.ExpectedHeaderLength)
			{
				crc = CrcCheck.GetCrc(JalleniaPacketHeader.ExpectedHeaderLength, (int) (stream.Length-JalleniaPacketHeader.ExpectedHeaderLength), stream.GetBuffer());
				packetHeader.DataCrc = crc;
				stream.Position = JalleniaPacketHeader.DataCrcPosition;
				writer.Write(packetHeader.DataCrc);	
			}
			
			crc = CrcCheck.GetCrc(0, JalleniaPacketHeader.ExpectedHeaderLength, stream.GetBuffer());
			packetHeader.HeaderCrc = crc;
			stream.Position = JalleniaPacketHeader.HeaderCrcPosition;
			writer.Write(packetHeader.HeaderCrc);
		}

		private void SerializeFields(BinaryWriter writer, Message message)
		{
			fieldSerializer.Serialize(writer, message, message.Root);
		}
	}
}
