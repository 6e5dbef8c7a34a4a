/*
 * Carries one packet: the root of its field tree plus its packet code, cash register number and
 * packet number. FieldSerializer casts those three numbers, together with the field code, into the
 * key for each encrypted field.
 */
using System;
using ValvoZa.Data;

namespace ValvoZa.Messages
{
	[Serializable]
	public class Message
	{
		MessageComponent root;
        JalleniaPacketCode packetCode;
		int cashRegisterNumber;
		int packetNumber;

        public MessageComponent Root
        {
            get { return root; }
            set { root = value; }
        }

        public JalleniaPacketCode PacketCode
        {
            get { return packetCode; }
            set { packetCode = value; }
        }

        public int CashRegisterNumber
        {
            get { return cashRegisterNumber; }
            set { cashRegisterNumber = value; }
        }

        public int PacketNumber
        {
            get { return packetNumber; }
            set { packetNumber = value; }
        }
	}
}
