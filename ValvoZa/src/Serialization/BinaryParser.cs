/*
 * Reassembles packets from a byte stream that arrives in chunks of any size. Append joins the
 * bytes left over from the previous call with the new chunk, peels off every complete packet it
 * can, deserializes each one into a Message queued for GetMessage, and keeps the tail as the
 * remainder for the next call. Callers should check HasMessage before calling GetMessage, because
 * Dequeue throws on an empty queue.
 */
using System;
using System.IO;
using System.Collections;
using ValvoZa.Messages;
using ValvoZa.Data;

namespace ValvoZa.Serialization
{
	public class BinaryParser
	{
		private byte[] remainder = new byte[0];
		private readonly Queue parsedMessages = new Queue();

		public bool HasMessage()
		{
			return parsedMessages.Count > 0;
		}

		public Message GetMessage()
		{
			return (Message)parsedMessages.Dequeue();
		}

		/// <summary>
		/// Partial means that no full packet was completed in this call. Success means at least one
		/// packet was queued, even if leftover bytes remain.
		/// </summary>
		public ParseState Append(byte[] bytes, int length)
		{
		    MemoryStream buffer = new MemoryStream();
			
			buffer.Write( remainder, 0, remainder.Length );
			buffer.Write( bytes, 0, length );
			
			ParseState state = ParseState.Partial;
			
			try
			{
				int completeMessageSize = 0;

				byte[] buf;
								
				while( IsPacketComplete( buffer, out completeMessageSize ) )
				{
					SplitBuffer(buffer, completeMessageSize, out buf, out remainder);
					Message message = new MessageDeserializer().Deserialize( buf );
					parsedMessages.Enqueue( message );
					state = ParseState.Success;
					buffer = new MemoryStream( remainder );
				}
				
				remainder = buffer.ToArray();
			}
			catch( PacketException )
			{
				// A framing error drops every buffered byte, so the next Append starts from its
				// own bytes only.
				this.remainder = new byte[0];
				throw;
			}
			
			return state;
		}
		
		static void SplitBuffer(MemoryStream buffer, int position, out byte[] first, out byte[] second)
		{
            byte[] buf = buffer.ToArray();
            if (buf.Length < position)
            {
				first = new byte[buf.Length];
				second = new byte[0];
				Array.Copy(buf, first, first.Length);
            }
            else
            {
				// Example: 30 buffered bytes split at position 20 give first = bytes 0 to 19 and
				// second = bytes 20 to 29.
				first = new byte[position];
				second = new byte[buf.Length - position];
				Array.Copy(buf, 0, first, 0, first.Length);
	            Array.Copy(buf, position, second, 0, second.Length);
            }
		}
		
		static bool IsPacketComplete(MemoryStream buffer, out int packetLength)
		{
			packetLength = 0;
			
			// A buffer too short to hold a header is not an error; the method simply waits for
			// more data.
			if (buffer.Length < JalleniaPacketHeader.ExpectedHeaderLength)
				return false;

			buffer.Position = 0;

			BinaryReader reader = new BinaryReader(buffer);

			byte majorSignature = reader.ReadByte();
			if (majorSignature != JalleniaPacketHeader.ExpectedMajorSignature)
			{
				throw new PacketException(string.Format("Wrong MAJOR_VERSION value: requested {0}, received {1}",
				                                        JalleniaPacketHeader.ExpectedMajorSignature, majorSignature));
			}

			byte minorSignature = reader.ReadByte();
			if (minorSignature != JalleniaPacketHeader.ExpectedMinorSignature)
			{
				throw new PacketException(string.Format("Wrong MINOR_VERSION value: requested {0}, received {1}",
				                                        JalleniaPacketHeader.ExpectedMinorSignature, minorSignature));
			}

			byte headerLength = reader.ReadByte();
			ushort dataLength = reader.ReadUInt16();

			// Example: a header-length byte of 20 and a data length of 300 mean the packet is
			// complete only once 320 bytes are buffered.
			int fullPacketLength = headerLength + dataLength;

			// The header CRC is checked before waiting for the body, so a corrupt header fails as
			// soon as the header has arrived.
			if (!CrcCheck.IsHeaderCrcCorrect(buffer))
			{
				throw new PacketException("Wrong HEADER_CRC value");
			}

			if (buffer.Length < fullPacketLength)
			{
				return false;
			}
			
			packetLength = fullPacketLength;

			return true;
		}

	}
}
