/*
 * Writes a message tree in the field layout that FieldDeserializer reads. Top-level leaves become
 * plain Value fields. Each branch is flattened in place: its first child, if a leaf, is tagged
 * BeginGroup, its last EndGroup, and the leaves between Value, while nested branches recurse. For
 * each leaf the serializer writes the packed header word, an explicit size for variable size
 * classes, and then the data, encrypted when the field asks for it.
 */
using System;
using System.IO;
using System.Text;
using ValvoZa.Messages;
using ValvoZa.Data;

namespace ValvoZa.Serialization
{
	class FieldSerializer
	{
		public void Serialize(BinaryWriter writer, Message message, MessageComponent component)
		{
			foreach (MessageComponent child in component.ChildNodes)
			{
			    if (child is MessageBranch)
				{
					SerializeWithTags(writer, message, child);
				}
				else
				{
					InternalSerialize(writer, message, child, JalleniaGroupTag.Value);
				}
			}
		}
		
		private static void SerializeWithTags(BinaryWriter writer, Message message, MessageComponent component)
		{
			for (int i = 0; i < component.ChildNodes.Count; i++)
			{
				MessageComponent child = (MessageComponent)component.ChildNodes[i];
				if (child is MessageBranch)
				{
					SerializeWithTags(writer, message, child);
				}
				else
				{
					// The position counts every child of the branch, nested branches included. A
					// branch whose first child is a branch therefore has no BeginGroup leaf, and a
					// branch with one leaf tags that leaf BeginGroup with no EndGroup.
					if (i == 0)
					{
						InternalSerialize(writer, message, child, JalleniaGroupTag.BeginGroup);
					}
					else if (i == component.ChildNodes.Count-1)
					{
						InternalSerialize(writer, message, child, JalleniaGroupTag.EndGroup);
					}
					else
					{
						InternalSerialize(writer, message, child, JalleniaGroupTag.Value);
					}
				}
			}
		}
		
		private static void InternalSerialize(BinaryWriter writer, Message message, MessageComponent component, JalleniaGroupTag tag)
		{
			JalleniaFieldHeader fieldHeader = CreateFieldHeader(component, tag);
			SerializeFieldHeader(writer, fieldHeader);
			SerializeFieldSize(writer, fieldHeader);
			SerializeFieldData(writer, message, fieldHeader, component);
		}
		
		private static JalleniaFieldHeader CreateFieldHeader(MessageComponent component, JalleniaGroupTag tag)
		{
			JalleniaFieldHeader result = new JalleniaFieldHeader();
			if (component.IsLeaf)
			{
				result.Encryption = component.Field.Encryption;
				result.Number = component.Field.Code;
				result.Size = (ushort)GetCorrectedSize(component);
				// The tag holds only one value, so a group tag takes precedence over the
				// length-prefix tag.
				if (tag == JalleniaGroupTag.Value && component.Field.Formatting == JalleniaFieldFormatting.ValueWithDataLength)
				{
					result.Tag = JalleniaGroupTag.ValueWithDataLength;
				}
				else
				{
					result.Tag = tag;	
				}
				// Strings, byte arrays and masked data set the text flag; any other value is
				// marked binary.
				result.IsBinary = !(component.Field.Value is string) && !(component.Field.Value is byte[]) && !(component.Field.Value is IJalleniaMaskedData);
			}
			return result;
		}

		private static void SerializeFieldHeader(BinaryWriter writer, JalleniaFieldHeader header)
		{
			// Packs the bits that FieldDeserializer unpacks. Example: number 0x107, tag value 2,
			// size class 2, binary and not encrypted give 0x0745, which is written as the bytes 45
			// 07.
			ushort low = (ushort)((((byte)NumberToSizeEnum(header.Size)) << 5));
			low |= (ushort)((header.IsBinary ? 0 : 1) << 4);
		    low |= (ushort)((header.Encryption == JalleniaFieldEncryption.TripleDES ? 1 : 0) << 3);
		    low |= (ushort)((byte)header.Tag << 1);
            low |= (ushort)((ushort)header.Number << 8);
            low |= (ushort)(((ushort)header.Number & 0x100) >> 8);
            
			writer.Write(low);
		}
		
		private static void SerializeFieldSize(BinaryWriter writer, JalleniaFieldHeader header)
		{
			// Only variable size classes write an explicit size; sizes 0, 1, 2, 4 and 8 are
			// implied by the header. A size of 3 takes one byte and a size of 300 takes two.
			switch(NumberToSizeEnum(header.Size))
			{
				case JalleniaFieldSize.Variable1:
					writer.Write((byte)header.Size);
					break;
				case JalleniaFieldSize.Variable2:
					writer.Write(header.Size);
					break;
			}
		}

		private static void SerializeFieldData(BinaryWriter writer, Message msg, JalleniaFieldHeader header, MessageComponent component)
		{
			byte[] valueBytes = PrimitiveHelper.GetBytes(component.Field.Value, Tools.JalleniaTextEncoding);
			int valueBytesLength;
						
			if (component.Field.Formatting == JalleniaFieldFormatting.ValueWithDataLength)
			{
				// The written count is the number of payload bytes, capped by the room left after
				// the two prefix bytes.
				valueBytesLength = Math.Min(header.Size - 2, valueBytes.Length);
				writer.Write((ushort)valueBytesLength);
			}
			else
			{
				valueBytesLength = Math.Min(header.Size, valueBytes.Length);
			}
			
			if (component.Field.Encryption == JalleniaFieldEncryption.TripleDES)
			{
			    // The plaintext buffer is the field size minus any prefix, zero-filled beyond the
			    // value. Without a prefix, the reader's trailing-zero trim removes that fill.
			    int decryptedDataLength = header.Size;

				if (component.Field.Formatting == JalleniaFieldFormatting.ValueWithDataLength)
		    		decryptedDataLength -= 2;				

				byte[] cryptographicKey = Encryption.CreateCryptographicKey((int)component.Field.Code, (byte)msg.PacketCode, (byte)msg.CashRegisterNumber, (short)msg.PacketNumber);
				byte[] encryptedBytes;
				if (component.Field.Value is IJalleniaMaskedData)
				{
					IJalleniaMaskedData vMask = component.Field.Value as IJalleniaMaskedData;
					encryptedBytes = Encryption.EncryptField(cryptographicKey, vMask);

				}
				else
				{
					byte[] decryptedDataBytes = new byte[decryptedDataLength];
					Array.Copy(valueBytes, decryptedDataBytes, Math.Min(valueBytes.Length, decryptedDataBytes.Length));
	
	    		  	encryptedBytes = Encryption.EncryptField(cryptographicKey, decryptedDataBytes);
				}

				writer.Write(encryptedBytes);
			}
			else
			{
				writer.Write(valueBytes, 0, valueBytesLength);
			}
		}
		
		private static long GetCorrectedSize(MessageComponent component)
		{
			// Non-integer values are capped at the dictionary length, so a 40-byte string for a
			// field of length 32 is sized 32 and cut to 32 bytes when plain data is written.
			long result = PrimitiveHelper.GetSize(component.Field.Value);
			
			if (!PrimitiveHelper.IsPrimitiveInteger(component.Field.Value))
			{
                long length = FieldDictionary.Instance[component.Field.Code].Length;
                result = Math.Min(result, length);				
			}

			// Encrypted sizes other than 8 step up to the next multiple of eight, and a size that
			// is already a multiple gains a whole block: 5 becomes 8, 8 stays 8, and 16 becomes
			// 24.
			if (component.Field.Encryption == JalleniaFieldEncryption.TripleDES && result != 8)
				result = (result / 8 + 1) * 8;

			if (component.Field.Formatting == JalleniaFieldFormatting.ValueWithDataLength)
				result += 2;
			return result;
		}

		static JalleniaFieldSize NumberToSizeEnum(ushort length)
		{
			switch(length)
			{
				case 0:
					return JalleniaFieldSize.Fixed0;
				case 1:
					return JalleniaFieldSize.Fixed1;
				case 2:
					return JalleniaFieldSize.Fixed2;
				case 4:
					return JalleniaFieldSize.Fixed4;
				case 8:
					return JalleniaFieldSize.Fixed8;
				default:
					// Any other size up to 255 fits in a one-byte size, and larger sizes need two
					// bytes.
					return length <= 255 ? JalleniaFieldSize.Variable1 : JalleniaFieldSize.Variable2;
			}
		}
	}
}
