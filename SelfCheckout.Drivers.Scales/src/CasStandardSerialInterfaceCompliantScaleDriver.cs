/*
 * Drives a scale over a serial link with a two-step handshake and publishes each reading to
 * subscribers through a communication controller. Setting Port opens the port and starts two
 * threads: one that repeatedly polls the scale and puts exactly one ScaleRead per cycle into a
 * blocking queue, and one that takes reads from that queue and passes them to the controller.
 * BeginWeighing fetches a weight synchronously from the controller and caches it for GetWeight,
 * recording an error code when that fails. The shutdown event abandons the queue so the forwarding
 * thread stops.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using CashRegister.Base.Interfaces;
using Core.Multithreading;
using Core.Types;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Drivers.Scales.Entities;
using SelfCheckout.Drivers.Scales.Helpers;
using SelfCheckout.Tools;

namespace SelfCheckout.Drivers.Scales
{
	internal class CasStandardSerialInterfaceCompliantScaleDriver : IScaleDriver
	{
		public bool IsContinuousScaleReadSupported => true;

		public IObservable<ScaleRead> Notify => communicationController;

		/// <summary>
		/// On success the fetched weight replaces the cached one; on failure the previous weight
		/// stays cached, the error code is set and false is returned.
		/// </summary>
		public bool BeginWeighing()
		{
			try
			{
				lastReceivedWeight = communicationController.GetWeight();
				return true;
			}
			catch (ScaleException e)
			{
				errorCode = e.ErrorCode;
			}
			catch (Exception)
			{
				errorCode = ScaleErrorCode.UnknownFailure;
			}

			return false;
		}
		/// <summary>
		/// Returns the value cached by the last successful BeginWeighing, or 0 if none has
		/// succeeded yet.
		/// </summary>
		public int GetWeight()
		{
			return lastReceivedWeight;
		}

		/// <summary>
		/// A later successful BeginWeighing does not reset this, so it reflects the most recent
		/// failure.
		/// </summary>
		public ScaleErrorCode GetErrorCode()
		{
			return errorCode;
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
		public SerialPort Port
		{
			get { return port; }
			set
			{
				port = value;

				// The controller must exist before the threads start, because
				// ProcessDataThreadProc forwards every read to it.
				communicationController = new ScaleCommunicationController(new ConcurrencyProvider(), settings, new LoggingHelper("ScaleDriver"));

				//// Open COM port
				port.Open();

				//// Launch monitoring thread
				ThreadManager.Instance.ShutdownEvent += () => responseQueue.Abandon();
				// The port has to be open first, since the reader loop exits at once when
				// Port.IsOpen is false.
				ThreadManager.Instance.CreateAndStartThread(ReadDataThreadProc);
				ThreadManager.Instance.CreateAndStartThread(ProcessDataThreadProc);
			}
		}

		/// <summary>
		/// Each pass of the loop ends with exactly one read in the queue: a TimeoutRead or
		/// UnknownRead when a handshake step fails, an UnknownRead when an exception is thrown,
		/// otherwise the parsed packet.
		/// </summary>
		private void ReadDataThreadProc()
		{
			while (ThreadManager.Instance.IsRunning && Port.IsOpen)
			{
				ScaleRead weightEvent;
				try
				{
					// One deadline covers both phases, so a slow acknowledgment leaves less time
					// for the data packet.
					DateTime timeoutTime = DateTime.UtcNow.AddMilliseconds(settings.WeighingTimeout);

					//// Utilize list to generate error report text
					List<byte> responsePacket = new List<byte>();

					// Stale bytes are dropped so that leftovers from an earlier cycle are not
					// taken as this cycle's reply.
					port.DiscardOutBuffer();
					port.DiscardInBuffer();

					////////////////////////
					////// Phase 1: Initial request
					port.Write(InitiateCommunicationPacket, 0, InitiateCommunicationPacket.Length);

					bool acknowledgment = false;
					while (DateTime.UtcNow < timeoutTime && !acknowledgment)
					{
						try
						{
							// After sending 0x05 the loop waits for 0x06 and ignores every other
							// byte; read timeouts are swallowed so polling continues until the
							// deadline.
							acknowledgment = port.ReadByte() == 0x06;
						}
						catch (TimeoutException)
						{
						}
					}

					if (!acknowledgment)
					{
						weightEvent = responsePacket.Count != 0 ? new UnknownRead(responsePacket.ToString()) : (ScaleRead)new TimeoutRead(settings.WeighingTimeout);

						responseQueue.Put(weightEvent);

						continue;
					}

					////////////////////////
					////// Phase 2: Data request
					port.Write(WeightDataRequestPacket, 0, WeightDataRequestPacket.Length);

					// Every byte up to and including the terminating 0x04 is kept, so the packet
					// handed on ends with that byte.
					acknowledgment = false;
					while (DateTime.UtcNow < timeoutTime && !acknowledgment)
					{
						try
						{
							int b = port.ReadByte();

							acknowledgment = b == 0x04;

							responsePacket.Add((byte)b);
						}
						catch (TimeoutException)
						{
						}
					}

					if (!acknowledgment)
					{
						weightEvent = responsePacket.Count != 0 ? new UnknownRead(responsePacket.ToString()) : (ScaleRead)new TimeoutRead(settings.WeighingTimeout);

						responseQueue.Put(weightEvent);

						continue;
					}

					// A packet shorter than 15 bytes makes the index checks throw, and the catch
					// below turns that into an UnknownRead.
					weightEvent = ProcessResponsePacket(responsePacket);
				}
				catch (Exception exception)
				{
					weightEvent = new UnknownRead(exception.ToString());
				}

				responseQueue.Put(weightEvent);
			}
		}

		/// <summary>
		/// Expects the 15-byte layout 0x01, 0x02, stability byte, sign byte, six ASCII weight
		/// characters, two unit characters, BCC, 0x03, 0x04.
		/// </summary>
		private ScaleRead ProcessResponsePacket(List<byte> responsePacket)
		{
			if (!IsResponsePacketValid(responsePacket))
			{
				return new UnknownRead(responsePacket.ToString());
			}

			/*
			 * Processing weight value
			 * 
			 * S = Weight stable
			 * <blank> = Weight unstable
			 * F = Overload weight
			 */
			WeightRead.WeighingStatus status;
			// Any byte other than 'S' is treated as unstable, including the blank.
			switch (responsePacket[2])
			{
				case (byte)'S':
					status = WeightRead.WeighingStatus.Stable;
					break;

				case (byte)' ':
					status = WeightRead.WeighingStatus.Unstable;
					break;

				default:
					//// In case we don't get information about weight stability we must use the value 'Unstable'
					status = WeightRead.WeighingStatus.Unstable;
					break;
			}

			//// Overload weight event
			if (responsePacket[3] == 'F')
			{
				return new WeightOverloadRead(responsePacket.ToString());
			}

			//// Weigh sign
			bool isNegative = responsePacket[3] == '-';

			//// Weigh value
			decimal weight = decimal.Parse(Encoding.ASCII.GetString(responsePacket.ToArray(), 4, 6)
										   .Replace(',', '.'), CultureInfo.InvariantCulture);

			//// Unit - only kilograms or lb = pounds
			WeightRead.UnitOfWeight unitOfWeight;
			// The unit is matched case-insensitively; any text other than kg or lb falls back to
			// Pounds.
			switch (Encoding.ASCII.GetString(responsePacket.ToArray(), 10, 2)
							.ToLower())
			{
				case "kg":
					unitOfWeight = WeightRead.UnitOfWeight.Kilograms;
					break;

				case "lb":
					unitOfWeight = WeightRead.UnitOfWeight.Pounds;
					break;

				default:
					unitOfWeight = WeightRead.UnitOfWeight.Pounds;
					break;
			}

			// Example: weight characters "01,250", sign '-' and unit "kg" become "01.250", parse
			// to 1.250 and yield a WeightRead of -1.250 kg.
			return new WeightRead(weight * (isNegative ? -1 : 1), decimal.Zero, status, unitOfWeight);
		}

		private bool IsResponsePacketValid(IList<byte> responsePacket)
		{
			return responsePacket[0] == 0x01 &&

				   //// <STX> is replaced to character <0x01 0x02>, 
				   // 0x02 -> Start Of Text
				   responsePacket[1] == 0x02 &&

				   //// Block check character <BCC>
				   responsePacket[12] == GetCrcValue(responsePacket) &&

				   //// Character indicating end of text (End Of Text) <ETX> - "EXT" type character indicating the end of text
				   responsePacket[13] == 0x03 &&

				   //// Character indicating end of transmission <EOT> - "EOT" type character indicating the end of transmission
				   responsePacket[14] == 0x04;
		}

		/// XOR of the characters between <STX> and <BCC>
		private byte GetCrcValue(IList<byte> responsePacket)
		{
			// XOR of bytes 2 through 11, which is the stability byte through the last unit
			// character; for example, 0x53 ^ 0x20 = 0x73.
			byte crc = 0x00;
			for (int idx = 2; idx <= 11; idx++)
			{
				crc ^= responsePacket[idx];
			}
			return crc;
		}

		/// <summary>
		/// Blocks on the queue and forwards each read to the controller; the Abandon call
		/// registered in the Port setter unblocks Get at shutdown, and the exception that results
		/// ends the loop.
		/// </summary>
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

		private readonly ScaleSettings settings = new ScaleSettings();
		/// <summary>
		/// Decouples the serial reader thread from delivery to the controller's subscribers.
		/// </summary>
		private readonly BlockingQueue<ScaleRead> responseQueue = new BlockingQueue<ScaleRead>();
		private int lastReceivedWeight;
		private ScaleErrorCode errorCode;
		private SerialPort port;
		private static readonly byte[] InitiateCommunicationPacket = { 0x05 };
		private static readonly byte[] WeightDataRequestPacket = { 0x11 };
		private ScaleCommunicationController communicationController;
	}
}
