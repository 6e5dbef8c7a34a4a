/*
 * Drives a security scale over Modbus RTU: a monitoring thread keeps reading the scale's state and
 * net-weight registers and queues each result as a ScaleRead, while a second thread forwards
 * queued reads to a communication controller that supplies GetWeight and notifications. Setting
 * Port builds the controller, opens the port, creates the Modbus wrapper on it and starts both
 * threads, in that order. Tare reports the weight as it was before taring and then sends the tare
 * command to the device. At shutdown the queue is abandoned so the forwarding thread stops.
 */
using System;
using System.IO.Ports;
using System.Threading;
using Core.Multithreading;
using Core.Types;
using Modbus.Device;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Drivers.Scales.Entities;
using SelfCheckout.Drivers.Scales.Helpers;
using SelfCheckout.Tools;

namespace SelfCheckout.Drivers.Scales
{
	internal class FawagZot8SecurityScaleDriver : ISecurityScaleDriver
	{
		public int GetWeight()
		{
			return communicationController.GetWeight();
		}

		/// <summary>
		/// The weight is read before the tare command is sent, so the return value is the weight
		/// that was zeroed.
		/// </summary>
		public int Tare()
		{
			int weightBeforeTare = communicationController.GetWeight();

			modbusProtocolController.Tare();

			return weightBeforeTare;
		}

		public void Dispose()
		{
			communicationController?.Dispose();
			port?.Dispose();
		}

		[UsedImplicitly]
		public int WeighingTimeout
		{
			get { return settings.WeighingTimeout; }
			set { settings.WeighingTimeout = value; }
		}

		[UsedImplicitly]
		public byte ModbusDeviceNumber
		{
			get { return settings.DeviceNumber; }
			set { settings.DeviceNumber = value; }
		}

		[UsedImplicitly]
		public SerialPort Port
		{
			get { return port; }
			set
			{
				port = value;

				loggingHelper = new LoggingHelper("Zot8Driver");
				// The timeout value is copied here, so setting WeighingTimeout after Port does not
				// reach this controller.
				communicationController = new ScaleCommunicationController(new ConcurrencyProvider(), new ScaleSettings { WeighingTimeout = settings.WeighingTimeout }, loggingHelper);

				//// Open COM port
				port.Open();

				// Created after the port is opened, because the RTU master is built on this same
				// port.
				modbusProtocolController = ModbusProtocolController.Create(settings, port, loggingHelper);

				//// Launch monitoring thread
				ThreadManager.Instance.ShutdownEvent += () => responseQueue.Abandon();
				ThreadManager.Instance.CreateAndStartThread(MonitorScaleState);
				ThreadManager.Instance.CreateAndStartThread(ProcessDataThreadProc);
			}
		}

		/// <summary>
		/// Polls with no delay between reads. ReadWeight already turns its own failures into
		/// UnknownRead, so the catch below handles only other exceptions, and such an exception
		/// ends this thread after it is logged.
		/// </summary>
		private void MonitorScaleState()
		{
			try
			{
				while (ThreadManager.Instance.IsRunning && Port.IsOpen)
				{
					ScaleRead weightRead = modbusProtocolController.ReadWeight();

					responseQueue.Put(weightRead);
				}
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception error)
			{
				loggingHelper.GetLogger()
							 .Error(error);
			}
		}

		private void ProcessDataThreadProc()
		{
			try
			{
				while (ThreadManager.Instance.IsRunning)
				{
					ScaleRead weightEvent = responseQueue.Get();

					communicationController.SignalScaleResponsePacket(weightEvent);
				}
			}
			catch (AbandonedBlockingQueueException)
			{
			}
			catch (ThreadAbortException)
			{
				//// We are in shutdown in this case simply return
			}
		}

		private readonly ModbusScaleSettings settings = new ModbusScaleSettings();
		private readonly BlockingQueue<ScaleRead> responseQueue = new BlockingQueue<ScaleRead>();
		private SerialPort port;
		private ModbusProtocolController modbusProtocolController;
		private ScaleCommunicationController communicationController;
		private LoggingHelper loggingHelper;

		private interface ICommunicationProtocolController
		{
			ScaleRead ReadWeight();
			void Tare();
		}

		/// <summary>
		/// Wraps an RTU master for one device number taken from settings and maps register values
		/// to ScaleRead results.
		/// </summary>
		private class ModbusProtocolController : ICommunicationProtocolController
		{
			public static ModbusProtocolController Create([NotNull] ModbusScaleSettings settings, [NotNull] SerialPort port,
														  [NotNull] LoggingHelper loggingHelper)
			{
				return new ModbusProtocolController(settings, port, loggingHelper);
			}

			public ScaleRead ReadWeight()
			{
				try
				{
					//// If scale is in overload state just return overload read result.
					ushort scaleState = ReadScaleStateRegisters();
					// Bit 5 of the state register means overload; a state of 0x0020 returns an
					// overload read before the weight registers are read.
					if ((scaleState & (1 << 5)) > 0)
					{
						return new WeightOverloadRead("nnnnnn");
					}

					//// If we can read weight just get net weight and state
					WeightRead.WeighingStatus weighingStatus = ((scaleState & (1 << 7)) > 0)
																   ? WeightRead.WeighingStatus.Stable
																   : WeightRead.WeighingStatus.Unstable;
					// Bit 7 marks the weight as stable: a state of 0x0080 gives Stable, and 0x0000
					// gives Unstable.
					return new WeightRead(ReadNetWeightRegisters(), decimal.Zero, weighingStatus, WeightRead.UnitOfWeight.Kilograms);
				}
				catch (Exception exception)
				{
					return new UnknownRead(exception.ToString());
				}
			}

			/// <summary>
			/// Writes 1 to the tare control register; failures are logged and rethrown to the
			/// caller, unlike ReadWeight, which absorbs them.
			/// </summary>
			public void Tare()
			{
				try
				{
					//// WriteSingleRegister(byte, ushort, ushort)
					//// slaveAddress (byte) - {5.1}	SlaveNumber
					//// startAddress (ushort) - {Appendix I 3.} Register number - 1
					//// value (ushort) - {Appendix I 4.2} Only 1 (Tare command) is supported
					master.WriteSingleRegister(settings.DeviceNumber, ModbusRegisterNumberControl.Adr4_0x0B0_tareCommand, 1);
				}
				catch (Exception ex)
				{
					loggingHelper.GetLogger().Error(ex);
					throw;
				}
			}

			private readonly IModbusSerialMaster master;
			private readonly ModbusScaleSettings settings;
			private readonly LoggingHelper loggingHelper;

			private ModbusProtocolController([NotNull] ModbusScaleSettings settings, [NotNull] SerialPort port, [NotNull] LoggingHelper loggingHelper)
			{
				this.settings = settings;
				this.loggingHelper = loggingHelper;
				this.master = ModbusSerialMaster.CreateRtu(port);
			}

			private void LogRegister(uint registerAddress, ushort registerValue)
			{
				//// Method required for debugging
			}

			private ushort ReadScaleStateRegisters()
			{
				//// ReadHoldingRegisters(byte, ushort, ushort)
				//// slaveAddress (byte) - {5.1} - SlaveNumber
				//// StartAddress (ushort) - {Appendix I 3.} Register number - 1
				//// NumberOfPoints (ushort) - number of registers to read (Access: R/Read only)
				ushort[] reg = master.ReadHoldingRegisters(settings.DeviceNumber, ModbusRegisterNumberControl.Adr1_0x000_state_v1, 1);

				for (uint regIdx = 0; regIdx < 1; regIdx++)
				{
					LogRegister(regIdx, reg[regIdx]);
				}

				// Only one register is requested, so the single value is returned directly.
				return reg[0];
			}

			private decimal ReadNetWeightRegisters()
			{
				//// ReadHoldingRegisters(byte, ushort, ushort)
				//// slaveAddress (byte) - {5.1} - SlaveNumber
				//// StartAddress (ushort) - {Appendix I 3.} Register number - 1
				//// NumberOfPoints (ushort) - number of registers to read (Access: R/Read only)
				ushort[] reg = master.ReadHoldingRegisters(settings.DeviceNumber, ModbusRegisterNumberControl.Adr7_0x006_intNetWeight_v1, 2);

				for (uint regIdx = 0; regIdx < 2; regIdx++)
				{
					LogRegister(ModbusRegisterNumberControl.Adr7_0x006_intNetWeight_v1 + regIdx, reg[regIdx]);
				}

				// The high word comes first and the shift happens in int, so the 32 bits are read
				// as signed: 0x0001, 0x86A0 gives 100000 and then 100.000, while 0xFFFF, 0xFC18
				// gives -1000 and then -1.000.
				return Convert.ToDecimal(reg[0] << 16 | reg[1]) / 1000;
			}
		}
	}
}
