/*
 * Serializes one message holding an integer amount and a TripleDES-encrypted cashier name, then
 * feeds the bytes to BinaryParser. The header and both fields must come back, the string
 * decrypted. Corrupting a single byte must instead make Append throw PacketException.
 */
using System;
using System.IO;
using System.Linq;
using ValvoZa;
using ValvoZa.Data;
using ValvoZa.Messages;
using ValvoZa.Serialization;
using Xunit;

namespace Programs.Tests
{
    public class ValvoZaTests
    {
        static byte[] Packet()
        {
            var root = new MessageBranch();
            root.ChildNodes.Add(LeafCreator.Create(JalleniaFieldCode.Amount, 1250));
            root.ChildNodes.Add(LeafCreator.Create(JalleniaFieldCode.Cashier, "Żaneta", JalleniaFieldEncryption.TripleDES));
            var stream = new MemoryStream();
            new MessageSerializer(stream).Serialize(new Message { PacketCode = JalleniaPacketCode.AthReq, CashRegisterNumber = 3, PacketNumber = 7, Root = root });
            return stream.ToArray();
        }

        [Fact]
        public void MessageWrittenIsReadBackWithItsFields()
        {
            byte[] packet = Packet();
            var parser = new BinaryParser();
            // The parser keeps the first 10 bytes and reports Partial until the rest of the packet
            // arrives.
            Assert.Equal(ParseState.Partial, parser.Append(packet, 10));
            Assert.Equal(ParseState.Success, parser.Append(packet.Skip(10).ToArray(), packet.Length - 10));
            Message read = parser.GetMessage();
            Assert.Equal(JalleniaPacketCode.AthReq, read.PacketCode);
            Assert.Equal(3, read.CashRegisterNumber);
            Assert.Equal(7, read.PacketNumber);
            // ComponentIndex looks fields up by their code in the parsed tree.
            var index = new ComponentIndex(read.Root);
            Assert.Equal(1250, index.GetInt32(JalleniaFieldCode.Amount));
            Assert.Equal("Żaneta", index.GetString(JalleniaFieldCode.Cashier));
        }

        [Theory]
        [InlineData(0)]  // signature
        [InlineData(5)]  // header byte: header CRC
        [InlineData(25)] // field byte: data CRC
        public void CorruptPacketIsRefused(int corrupted)
        {
            byte[] packet = Packet();
            // XOR with 0xFF flips every bit, so the byte always changes.
            packet[corrupted] ^= 0xFF;
            Assert.Throws<PacketException>(() => new BinaryParser().Append(packet, packet.Length));
        }
    }
}
