/*
 * Turns one received packet into a Message. The fixed header is read and its signatures are
 * checked, then the payload is read field by field up to the header's declared end. The data CRC
 * is then checked against the stream. Finally, the header's op code, packet number and POS number,
 * together with the field tree, become the Message. Signature and data CRC mismatches raise
 * PacketException.
 */
using System;
using System.IO;
using ValvoZa.Data;
using ValvoZa.Messages;

namespace ValvoZa.Serialization
{
	/// <summary>
	/// <para>Factory class for creating <see cref="Message"/> objects from byte array.</para>
	/// </summary>
	public class MessageDeserializer
	{
		/// <summary>
		/// One FieldDeserializer is kept per instance and reused for every field of every packet.
		/// </summary>
		private readonly FieldDeserializer fieldDeserializer = new FieldDeserializer();

		/// <summary>
		/// Deserializes a message from binary data.
		/// </summary>
		/// <param name="data">Binary data.</param>
		/// <returns>Message deserialized.</returns>
		public Message Deserialize(byte[] data)
		{
			MemoryStream stream = new MemoryStream(data);
			BinaryReader reader = new BinaryReader(stream);

			JalleniaPacketHeader packetHeader = DeserializePacketHeader(reader);
			MessageComponent root = DeserializeFields(reader, packetHeader);

			// The CRC check runs only after every field has been read, so a malformed payload can
			// fail inside field parsing before the CRC is consulted.
			if(!CrcCheck.IsDataCrcCorrect(stream))
				throw new PacketException("Wrong DATA_CRC value");

			return CreateMessage(packetHeader, root);
		}

		private static JalleniaPacketHeader DeserializePacketHeader(BinaryReader reader)
		{
			JalleniaPacketHeader packetHeader = new JalleniaPacketHeader();

			// BinaryReader reads multi-byte values little-endian, in this fixed order, matching
			// the layout the serializer writes.
			packetHeader.MajorSignature = reader.ReadByte();
			packetHeader.MinorSignature = reader.ReadByte();
			packetHeader.HeaderLength = reader.ReadByte();
			packetHeader.DataLength = reader.ReadUInt16();
			// This byte packs both versions: the low five bits are the minor version and the top
			// three the major. For example, 0x43 gives minor 3 and major 2.
			byte data = reader.ReadByte();
			packetHeader.OpCode = reader.ReadByte();
			packetHeader.PacketNumber = reader.ReadUInt16();
			packetHeader.PosNumber = reader.ReadUInt16();
			packetHeader.HeaderCrc = reader.ReadUInt32();
			packetHeader.DataCrc = reader.ReadUInt32();

			packetHeader.MinorVersion = (byte)((data & 0x1F));
			packetHeader.MajorVersion = (byte)((data >> 5) & 0x07);

			if(packetHeader.MajorSignature != JalleniaPacketHeader.ExpectedMajorSignature)
				throw new PacketException(String.Format("Wrong MAJOR_VERSION: requested {0}, received {1}", JalleniaPacketHeader.ExpectedMajorSignature, packetHeader.MajorSignature));

			if(packetHeader.MinorSignature != JalleniaPacketHeader.ExpectedMinorSignature)
				throw new PacketException(String.Format("Wrong MINOR_VERSION: requested {0}, received {1}", JalleniaPacketHeader.ExpectedMinorSignature, packetHeader.MinorSignature));

			return packetHeader;
		}

		private MessageComponent DeserializeFields(BinaryReader reader, JalleniaPacketHeader packetHeader)
		{
			MessageComponent root = new MessageBranch();

			// The bound uses the received header length, not a constant, so the payload ends at
			// offset HeaderLength + DataLength. Null components are skipped without stopping the
			// loop.
			while(reader.BaseStream.Position < (packetHeader.DataLength + packetHeader.HeaderLength))
			{
				MessageComponent component = fieldDeserializer.Deserialize(reader, packetHeader);
				
				if (component != null)
					root.ChildNodes.Add(component);
			}

			return root;
		}

		private static Message CreateMessage(JalleniaPacketHeader fieldHeader, MessageComponent component)
		{
			Message message = new Message();
			message.PacketCode = (JalleniaPacketCode)fieldHeader.OpCode;
			message.PacketNumber = fieldHeader.PacketNumber;
			message.CashRegisterNumber = fieldHeader.PosNumber;
			message.Root = component;
			return message;
		}
	}
}
