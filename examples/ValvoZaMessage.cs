/*
 * Round-trips one message in memory: Run assembles a branch holding an integer amount leaf and a
 * string cashier leaf, serializes the message into a MemoryStream, passes the resulting bytes to a
 * BinaryParser, then prints the parsed header values, each child field, and the amount and cashier
 * looked up again by field code through a ComponentIndex.
 */
using System;
using System.IO;
using ValvoZa.Data;
using ValvoZa.Messages;
using ValvoZa.Serialization;

namespace Examples
{
    // valvoza <amount> <cashier>: builds an authorisation request (cashier field 3DES-encrypted),
    // writes it as a Jallenia packet and reads it back through the stream parser.
    static class ValvoZaMessage
    {
        public static int Run(string[] args)
        {
            var root = new MessageBranch();
            // args[0] must parse as an int and args[1] must exist, or int.Parse or the array index
            // throws before any packet is built.
            root.ChildNodes.Add(LeafCreator.Create(JalleniaFieldCode.Amount, int.Parse(args[0])));
            root.ChildNodes.Add(LeafCreator.Create(JalleniaFieldCode.Cashier, args[1], JalleniaFieldEncryption.TripleDES));
            var message = new Message { PacketCode = JalleniaPacketCode.AthReq, CashRegisterNumber = 3, PacketNumber = 7, Root = root };

            var stream = new MemoryStream();
            new MessageSerializer(stream).Serialize(message);
            byte[] packet = stream.ToArray();
            Console.WriteLine("written: " + BitConverter.ToString(packet));

            var parser = new BinaryParser();
            parser.Append(packet, packet.Length);
            Message read = parser.GetMessage();
            Console.WriteLine("read: {0} register {1} packet {2}", read.PacketCode, read.CashRegisterNumber, read.PacketNumber);
            foreach (MessageComponent field in read.Root.ChildNodes)
                Console.WriteLine("  " + field);
            var index = new ComponentIndex(read.Root);
            Console.WriteLine("amount: {0}, cashier: {1}", index.GetInt32(JalleniaFieldCode.Amount), index.GetString(JalleniaFieldCode.Cashier));
            return 0;
        }
    }
}
