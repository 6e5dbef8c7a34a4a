/*
 * Turns the data section of a packet into a message tree. Deserialize reads field headers one
 * after another and nests them with a stack of branches: a BeginGroup field opens a new branch and
 * is placed inside it, and an EndGroup field is placed in the current branch and then closes it.
 * Each header's low byte packs the size class, text flag, encryption and group tag, while the high
 * byte plus one low bit give the field number. Field data is read at the declared size, decrypted
 * when needed, and converted to the type the field dictionary names for that code.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using ValvoZa.Data;
using ValvoZa.Messages;

namespace ValvoZa.Serialization
{
	class FieldDeserializer
	{
		private readonly Stack groupStack = new Stack();

		public ValvoZa.Messages.MessageComponent Deserialize( BinaryReader reader, JalleniaPacketHeader packetHeader )
		{
			// A fresh sentinel branch sits at the bottom of the stack. It is never popped, and the
			// node returned at the end comes from its children.
			groupStack.Clear();
			groupStack.Push( new MessageBranch() );
			
			JalleniaFieldHeader fieldHeader;
			
			// The loop runs only while a group is open and the stream is still inside the packet.
			// Reading therefore stops right after the first top-level group closes, and a first
			// field tagged Value ends the loop after that single field.
			do
			{
				fieldHeader = DeserializeFieldHeader( reader );
				
				if( fieldHeader.Tag == JalleniaGroupTag.Value || fieldHeader.Tag == JalleniaGroupTag.ValueWithDataLength )
				{
					DeserializeAndAddLeaf( reader, packetHeader, fieldHeader );
				}
				else if( fieldHeader.Tag == JalleniaGroupTag.BeginGroup )
				{
					MessageBranch branch = new MessageBranch();
					((MessageComponent)groupStack.Peek()).ChildNodes.Add( branch );
					groupStack.Push( branch );
					DeserializeAndAddLeaf( reader, packetHeader, fieldHeader );
				}
				else if( fieldHeader.Tag == JalleniaGroupTag.EndGroup )
				{
					DeserializeAndAddLeaf( reader, packetHeader, fieldHeader );
					// This guard keeps the sentinel on the stack when an EndGroup arrives with no
					// group open.
					if( groupStack.Count > 1 )
					{
						groupStack.Pop();
					}
				}
				
			}while( groupStack.Count > 1 && reader.BaseStream.Position < (packetHeader.DataLength + packetHeader.HeaderLength) );
			
			// Unwinds any groups still open when the packet data ran out, so the sentinel is on
			// top again.
			while(groupStack.Count > 1)
			{
				groupStack.Pop();
			}

			MessageComponent root = (MessageComponent)groupStack.Peek();
		    // Returns the first top-level node, either a group branch or a single leaf. The result
		    // is null when nothing was recognised, for example when the only field had an unknown
		    // code.
		    if (root.ChildNodes.Count > 0)
		    {
		        return (MessageComponent)root.ChildNodes[0];
		    }
		    return null;
		}

	    private void DeserializeAndAddLeaf( BinaryReader reader, JalleniaPacketHeader packetHeader, JalleniaFieldHeader fieldHeader )
		{
		    if (FieldDictionary.Instance.Contains(fieldHeader.Number))
		    {
		        MessageLeaf leaf = LeafCreator.Create(fieldHeader.Number,
		                                              DeserializeFieldData(reader, packetHeader, fieldHeader),
		                                              fieldHeader.Encryption,
		                                              fieldHeader.Tag == JalleniaGroupTag.ValueWithDataLength
		                                                  ? JalleniaFieldFormatting.ValueWithDataLength
		                                                  : JalleniaFieldFormatting.ValueOnly);
		        ((MessageComponent)groupStack.Peek()).ChildNodes.Add(leaf);
		    }
		    else
		    {
		        // A code missing from the dictionary is skipped by reading past its declared size,
		        // which keeps the stream aligned on the next header.
		        reader.ReadBytes(fieldHeader.Size);
		    }
		}
		
		static JalleniaFieldHeader DeserializeFieldHeader( BinaryReader reader )
		{
			JalleniaFieldHeader result = new JalleniaFieldHeader();
			
			// BinaryReader reads little-endian, so the first byte on the wire becomes the low
			// byte.
			ushort headerWord = reader.ReadUInt16();
			
			byte low = (byte)( headerWord & 0xff );
			
		  	// The size-class read consumes any explicit size bytes that follow the header word.
		  	// Example: the bytes 0x45 0x07 give size class 2, binary (bit 4 clear), not encrypted,
		  	// tag value 2, and field number 0x107 (high byte 0x07 plus bit 0 as the ninth bit).
		  	result.Size = DeserializeFieldSize( reader, (JalleniaFieldSize)((low >> 5) & 0x07) );
		  	result.IsBinary = ((low >> 4) & 0x01) == 0;
		  	result.Encryption = ((low >> 3) & 0x01) == 1 ? JalleniaFieldEncryption.TripleDES : JalleniaFieldEncryption.Disabled;
		  	result.Tag = (JalleniaGroupTag)((low >> 1) & 0x03);
		  	result.Number = (JalleniaFieldCode)((((headerWord >> 8) & 0xff) | ((low & 0x01) << 8)));

			return result;
		}

		static ushort DeserializeFieldSize( BinaryReader reader, JalleniaFieldSize size )
		{
			switch( size )
			{
				case JalleniaFieldSize.Fixed0:
					return 0;
				case JalleniaFieldSize.Fixed1:
					return 1;
				case JalleniaFieldSize.Fixed2:
					return 2;
				case JalleniaFieldSize.Fixed4:
					return 4;
				case JalleniaFieldSize.Fixed8:
					return 8;
				// Variable sizes are read from the stream right after the header word, as one byte
				// or as a little-endian ushort; fixed classes read nothing.
				case JalleniaFieldSize.Variable1:
					return reader.ReadByte();
				case JalleniaFieldSize.Variable2:
					return reader.ReadUInt16();
			}
			
			// Any other size class is rejected as a malformed packet.
			throw new PacketException("Wrong FIELD_SIZE value: " + size);
		}

		static object DeserializeFieldData( BinaryReader reader, JalleniaPacketHeader packetHeader, JalleniaFieldHeader fieldHeader )
		{
			if( !FieldDictionary.Instance.Contains( fieldHeader.Number ) )
			{
				throw new PacketException("Unknown field: " + fieldHeader.Number );
			}

			FieldDictionaryEntry entry = FieldDictionary.Instance[fieldHeader.Number];
		    int primitiveSize = PrimitiveHelper.GetTypeCodeSize(entry.TypeCode);
			
			// An encrypted CmdBuf is decrypted into masked-data storage when a factory is
			// installed, so the value becomes an IJalleniaMaskedData rather than a byte array.
			if (fieldHeader.Number == JalleniaFieldCode.CmdBuf && fieldHeader.Encryption == JalleniaFieldEncryption.TripleDES && (JalleniaMaskedDataFactory.Instance != null))
			{
				return GetMaskedValueBytes(reader, fieldHeader, packetHeader);
			}
			
			byte[] valueBytes = GetValueBytes(reader, fieldHeader, packetHeader);
			
			// Dictionary length limits apply only where GetTypeCodeSize returns zero or more, and
			// they are checked against the bytes left after any prefix stripping and decryption.
			if (primitiveSize >= 0)
			{
				if (entry.LengthRestriction == Length.Exact && valueBytes.Length != entry.Length)
				{
					throw new PacketException(string.Format("Wrong SIZE for field: {0}, requested: {1}, received: {2}", fieldHeader.Number, entry.Length, valueBytes.Length));
				}
				if (entry.LengthRestriction == Length.Max && valueBytes.Length > entry.Length)
				{
					throw new PacketException(string.Format("Wrong SIZE for field: {0}, requested: <= {1}, received: {2}", fieldHeader.Number, entry.Length, valueBytes.Length));
				}
			}
			
			switch(entry.TypeCode)
			{
				case TypeCode.Byte:
				case TypeCode.UInt16:
				case TypeCode.UInt32:
				case TypeCode.UInt64: {
				    object value = 0;
				    
					// Integers are read little-endian at the width actually received. Any width
					// other than 1, 2, 4 or 8 leaves the value as a boxed int 0.
					switch(valueBytes.Length)
					{
						case 1:
							value = valueBytes[0];
							break;
						case 2:
							value = BitConverter.ToUInt16(valueBytes, 0);
							break;
						case 4:
							value = BitConverter.ToUInt32(valueBytes, 0);
							break;
						case 8:
							value = BitConverter.ToUInt64(valueBytes, 0);
							break;
					}
					
					// When the received width matches the dictionary length, the value keeps the
					// type it was read at. Otherwise Convert.ChangeType converts it to the
					// declared type, so two bytes for a UInt32 entry of length 4 become a uint.
					// ChangeType throws OverflowException when the value does not fit.
					return entry.Length == valueBytes.Length ? value : Convert.ChangeType(value, entry.TypeCode);
				}
				
				
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64: {
				    object value = 0;

					switch(valueBytes.Length)
					{
						case 1:
							// A single byte is reinterpreted as signed, so 0xFF becomes -1.
							value = (sbyte)valueBytes[0];
							break;
						case 2:
							value = BitConverter.ToInt16(valueBytes, 0);
							break;
						case 4:
							value = BitConverter.ToInt32(valueBytes, 0);
							break;
						case 8:
							value = BitConverter.ToInt64(valueBytes, 0);
							break;
					}

					return entry.Length == valueBytes.Length ? value : Convert.ChangeType(value, entry.TypeCode);
				}
					
				// Object-typed fields keep their raw bytes, Empty yields null, and strings are
				// decoded with the shared text encoding.
				case TypeCode.Object:
					return valueBytes;
				
				case TypeCode.Empty:
					return null;

				case TypeCode.String:
					return Tools.JalleniaTextEncoding.GetString(valueBytes);
				
				default:
					throw new ArgumentException();
			}
		}

	    private static byte[] CreateCryptohgraphicKey( JalleniaFieldHeader fieldHeader, JalleniaPacketHeader packetHeader )
	    {
	        // The key is derived from the field number and three header values: the op code, the
	        // POS number and the packet number.
	        return Encryption.CreateCryptographicKey((int)fieldHeader.Number, packetHeader.OpCode, (byte)packetHeader.PosNumber, (short)packetHeader.PacketNumber);
	    }
				
		static byte[] GetValueBytes(BinaryReader reader, JalleniaFieldHeader fieldHeader, JalleniaPacketHeader packetHeader)
		{
			byte[] value = reader.ReadBytes( fieldHeader.Size );
	    	
	    	if (fieldHeader.Encryption == JalleniaFieldEncryption.Disabled)
			{
				if( fieldHeader.Tag == JalleniaGroupTag.ValueWithDataLength )
				{
					// The first two bytes are a little-endian count, and only that many payload
					// bytes are kept. Example: a size-7 field holding 03 00 41 42 43 00 00 yields
					// 41 42 43.
					short length = ReadDataLength( value, value.Length - 2 );
			    	byte[] result = new byte[length];
			    	Array.Copy( value, 2, result, 0, length );
			  		return result;
				}
				else
				{
					return value;
				}
			}
			else if (fieldHeader.Encryption == JalleniaFieldEncryption.TripleDES)
			{
				byte[] key = CreateCryptohgraphicKey(fieldHeader, packetHeader);

		    	if( fieldHeader.Tag == JalleniaGroupTag.ValueWithDataLength )
		    	{
		    		// The two-byte count stays in clear text and only the bytes after it are
		    		// decrypted; the count then trims the decrypted block.
		    		int encryptLength = fieldHeader.Size - 2;
			    	short length = ReadDataLength( value, encryptLength );
			    	byte[] result = new byte[length];

					byte[] encrypted = new byte[encryptLength];
			    	Array.Copy(value, 2, encrypted, 0, encryptLength);
					byte[] decrypted = Encryption.DecryptField(key, encrypted);
					if (length > decrypted.Length)
					{
						throw new PacketException(string.Format("Wrong DATA_LENGTH value: {0}, field size: {1}", length, decrypted.Length));
					}
			    	Array.Copy( decrypted, result, length );
			    	return result;
		    	}
			    else
			    {
	  				byte[] decrypted = Encryption.DecryptField( key, value );
		    		int decryptLength = decrypted.Length;
		    		// With no count, trailing zero bytes are treated as padding and stripped, so
		    		// zero bytes at the end of the value itself are removed as well.
		    		while(decryptLength > 0 && decrypted[decryptLength-1] == 0)
						decryptLength--;
		    		byte[] result = new byte[decryptLength];
		    		Array.Copy(decrypted, result, decryptLength);
		    		return result;
				}
			}
			else
			{
			    throw new ArgumentException("Unknown encryption type");
			}
		}
		
		private static short ReadDataLength(byte[] value, int dataSize)
		{
			// Requires room for the two prefix bytes plus dataSize, then a count between 0 and
			// dataSize. Example: a 10-byte field gives dataSize 8, so a count of 9 is rejected.
			if (dataSize < 0 || value.Length < dataSize + 2)
			{
				throw new PacketException("Wrong FIELD_SIZE value: " + (dataSize + 2));
			}
			short length = BitConverter.ToInt16(value, 0);
			if (length < 0 || length > dataSize)
			{
				throw new PacketException(string.Format("Wrong DATA_LENGTH value: {0}, field size: {1}", length, dataSize));
			}
			return length;
		}
		
		/// <summary>
		/// Uses the same layout as the encrypted branch of GetValueBytes, but the plaintext is
		/// written into a factory-supplied masked buffer sized from the count, or from the whole
		/// field when there is no count.
		/// </summary>
		static IJalleniaMaskedData GetMaskedValueBytes(BinaryReader reader, JalleniaFieldHeader fieldHeader, JalleniaPacketHeader packetHeader)
		{
			byte[] value = reader.ReadBytes( fieldHeader.Size );
			if (fieldHeader.Encryption == JalleniaFieldEncryption.TripleDES)
			{
				byte[] key = CreateCryptohgraphicKey(fieldHeader, packetHeader);
				
				if (fieldHeader.Tag == JalleniaGroupTag.ValueWithDataLength)
				{
					int encryptLength = fieldHeader.Size - 2;
					short length = ReadDataLength(value, encryptLength);
					IJalleniaMaskedData result = JalleniaMaskedDataFactory.Instance.GetJalleniaMaskedData(length);
					byte[] encrypted = new byte[encryptLength];
					Array.Copy(value, 2, encrypted, 0, encryptLength);
					Encryption.DecryptField(key, encrypted, result);
					result.Length = length;
					return result;
				}
				else
				{
					IJalleniaMaskedData result = JalleniaMaskedDataFactory.Instance.GetJalleniaMaskedData(value.Length);
					Encryption.DecryptField(key, value, result);
					// Trailing zero padding is trimmed by shrinking Length instead of copying the
					// data.
					while(result.Length > 0 && result[result.Length-1] == 0)
						result.Length -= 1;
					
				    return result;
				}
			}
			else
			{
			    throw new ArgumentException("Unknown encryption type");
			}
		}
	}
}
