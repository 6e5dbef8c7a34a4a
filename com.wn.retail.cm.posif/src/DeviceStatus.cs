using System;
using ikvm.@internal;
using Enum = java.lang.Enum;

namespace com.wn.retail.cm.posif
{
	/// <summary> Status of posIF device.
	/// When the device abstraction was instantiated the device is in state IDLE.
	/// The states BUSY and WAITING_FOR_CONFIRMATION are commonly used when an
	/// request was send. <p>
	/// <code>IDLE -> BUSY -> IDLE</code> <p>
	/// The two other states are specific.
	/// NOT_READY is when a connection is established,
	/// Error or erroneous.
	/// DISCONNECTED is when a connection could not established.
	/// </summary>
	[Serializable]
	public sealed class DeviceStatus:Enum
	{
		public static DeviceStatus IDLE
		{
			get
			{
				return idle;
			}
			
		}
		public static DeviceStatus BUSY
		{
			get
			{
				return busy;
			}
			
		}
		public static DeviceStatus NOT_READY
		{
			get
			{
				return notReady;
			}
			
		}
		public static DeviceStatus DISCONNECTED
		{
			get
			{
				return disconnected;
			}
			
		}
		public static DeviceStatus LOCKED
		{
			get
			{
				return locked;
			}
			
		}
		public static DeviceStatus WAITING_FOR_CONFIRMATION
		{
			get
			{
				return waitingForConfirmation;
			}
			
		}
		internal static DeviceStatus idle;
		internal static DeviceStatus busy;
		internal static DeviceStatus notReady;
		internal static DeviceStatus disconnected;
		internal static DeviceStatus locked;
		internal static DeviceStatus waitingForConfirmation;
		private static DeviceStatus[] allValues;
		
		[Serializable]
		public enum __Enum
		{
			IDLE = 0,
			BUSY = 1,
			NOT_READY = 2,
			DISCONNECTED = 3,
			LOCKED = 4,
			WAITING_FOR_CONFIRMATION = 5
		}
		
		private DeviceStatus(System.String name, int ordinal):base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
		static DeviceStatus()
		{
			idle = new DeviceStatus("IDLE", 0);
			busy = new DeviceStatus("BUSY", 1);
			notReady = new DeviceStatus("NOT_READY", 2);
			disconnected = new DeviceStatus("DISCONNECTED", 3);
			locked = new DeviceStatus("LOCKED", 4);
			waitingForConfirmation = new DeviceStatus("WAITING_FOR_CONFIRMATION", 5);
			allValues = new DeviceStatus[]{idle, busy, notReady, disconnected, locked, waitingForConfirmation};
		}
		public static DeviceStatus[] values()
		{
			DeviceStatus[] copy = new DeviceStatus[allValues.Length];
			Array.Copy(allValues, copy, allValues.Length);
			return copy;
		}
		
		public static DeviceStatus valueOf(System.String str)
		{
			return (DeviceStatus)Enum.valueOf(ClassLiteral<DeviceStatus>.Value, str);
		}

	}
}
