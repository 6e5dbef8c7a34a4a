/*
 * Stand-in for the Modbus.Device master of the NModbus4 library (no Modbus package is served): the two
 * calls the ZOT8 scale driver makes, read holding registers (function 3) and write single register
 * (function 6), framed as Modbus RTU (slave address, function, data, CRC-16 low byte first) on a serial port.
 * A reply that does not come within the port's ReadTimeout throws TimeoutException; an exception reply or a
 * bad CRC throws IOException. Calls from several threads take turns, one transaction at a time.
 */
using System;
using System.IO;
using System.IO.Ports;

namespace Modbus.Device
{
    public interface IModbusSerialMaster : IDisposable
    {
        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);

        void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value);
    }

    public class ModbusSerialMaster : IModbusSerialMaster
    {
        private readonly SerialPort port;
        private readonly object sync = new object();

        private ModbusSerialMaster(SerialPort port)
        {
            this.port = port;
        }

        public static ModbusSerialMaster CreateRtu(SerialPort serialPort)
        {
            return new ModbusSerialMaster(serialPort);
        }

        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            byte[] reply = Transact(slaveAddress, 3, startAddress, numberOfPoints, 3 + 2 * numberOfPoints);
            var registers = new ushort[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
            {
                registers[i] = (ushort)(reply[3 + 2 * i] << 8 | reply[4 + 2 * i]);
            }
            return registers;
        }

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            Transact(slaveAddress, 6, registerAddress, value, 6);
        }

        public void Dispose()
        {
        }

        private byte[] Transact(byte slave, byte function, ushort first, ushort second, int replyLength)
        {
            // One request and its reply at a time, whichever thread asks.
            lock (sync)
            {
                return TransactLocked(slave, function, first, second, replyLength);
            }
        }

        private byte[] TransactLocked(byte slave, byte function, ushort first, ushort second, int replyLength)
        {
            byte[] request = WithCrc(new[] { slave, function, (byte)(first >> 8), (byte)first, (byte)(second >> 8), (byte)second });
            port.DiscardInBuffer();
            port.Write(request, 0, request.Length);

            byte[] head = ReadExactly(2);
            if (head[1] == (function | 0x80))
            {
                byte[] error = ReadExactly(3);
                throw new IOException($"Modbus exception code {error[0]} from slave {slave}");
            }

            byte[] reply = new byte[replyLength + 2];
            head.CopyTo(reply, 0);
            ReadExactly(replyLength).CopyTo(reply, 2);
            var body = new byte[replyLength];
            Array.Copy(reply, body, replyLength);
            byte[] check = WithCrc(body);
            if (head[0] != slave || head[1] != function || check[replyLength] != reply[replyLength] || check[replyLength + 1] != reply[replyLength + 1])
            {
                throw new IOException("Modbus reply has a wrong address, function or CRC");
            }
            return reply;
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                read += port.Read(buffer, read, count - read);
            }
            return buffer;
        }

        internal static byte[] WithCrc(byte[] frame)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in frame)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)(crc >> 1 ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            var result = new byte[frame.Length + 2];
            frame.CopyTo(result, 0);
            result[frame.Length] = (byte)crc;
            result[frame.Length + 1] = (byte)(crc >> 8);
            return result;
        }
    }
}
