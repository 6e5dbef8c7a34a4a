using System;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;


namespace com.wn.retail.cm.posif
{
		/// <summary>
		/// The type of an operation.
		/// </summary>
		[Serializable]
		public sealed class OperationType : java.lang.Enum
	{
			[Serializable]
			public enum __Enum
			{
					DEPOSIT = 0,
					DISPENSE = 1,
					COLLECT = 2,
					CASHUNIT_IN = 3,
					CASHUNIT_OUT = 4,
					SET_COUNTER = 5,
					CASHDEVICE_NEW = 6,
					CASHDEVICE_CHANGED = 7,
					CASHUNIT_CHANGED_AFTER_FAILURE = 8,
					CASHUNIT_CHANGED_AFTER_OFFLINE = 9,
					CASHUNIT_CHANGED_AFTER_REBOOT = 10,
					CASHUNIT_EXCHANGE = 11,
					GET_COUNTER = 12,
			}
			/// <summary>
			/// Operation type for depositing using a cash-in.
			/// </summary>
		public static OperationType DEPOSIT { get; private set; }
			
			/// <summary>
			/// Operation type for dispensing using a cash-in.
			/// </summary>
		public static OperationType DISPENSE { get; private set; }
			
			/// <summary>
			/// Operation type for collecting using a cash-in.
			/// </summary>
		public static OperationType COLLECT { get; private set; }
			
			/// <summary>
			/// Operation type for changing a cash unit's contents with an insert operation.
			/// </summary>
		public static OperationType CASHUNIT_IN { get; private set; }
			
			/// <summary>
			/// Operation type for changing a cash unit's contents with a payout operation.
			/// </summary>
		public static OperationType CASHUNIT_OUT { get; private set; }
			
			/// <summary>
			/// Operation type for setting a counter to an absolute value.
			/// </summary>
		public static OperationType SET_COUNTER { get; private set; }
			
			/// <summary>
			/// Reports the insertion of a new cash device.
			/// </summary>
		public static OperationType CASHDEVICE_NEW { get; private set; }
			
			/// <summary>
			/// Reports a change of the cash device.
			/// </summary>
		public static OperationType CASHDEVICE_CHANGED { get; private set; }
			
			/// <summary>
			/// Reports a change caused by a failure in the cash unit.
			/// </summary>
		public static OperationType CASHUNIT_CHANGED_AFTER_FAILURE { get; private set; }
			
			/// <summary>
			/// Reports a change caused by notes beeing inserted when the device was in an offline state.
			/// </summary>
		public static OperationType CASHUNIT_CHANGED_AFTER_OFFLINE { get; private set; }
			
			/// <summary>
			/// Reports a change caused by a failing shutter at start up.
			/// </summary>
		public static OperationType CASHUNIT_CHANGED_AFTER_REBOOT { get; private set; }
			
			/// <summary>
			/// Operation type for a cash unit exchange.
			/// </summary>
		public static OperationType CASHUNIT_EXCHANGE { get; private set; }
			
			/// <summary>
			/// Operation type for getting the current value of a counter.
			/// </summary>
		public static OperationType GET_COUNTER { get; private set; }

		private static OperationType[] __enumConstants;

		public static OperationType[] values()
		{
			OperationType[] copy = new OperationType[OperationType.__enumConstants.Length];
			Array.Copy(OperationType.__enumConstants, 0, copy, 0, copy.Length);
			return copy;
		}

		public static OperationType valueOf(string str)
		{
			return (OperationType)java.lang.Enum.valueOf(ClassLiteral<OperationType>.Value, str);
		}

		static OperationType()
		{
			OperationType.DEPOSIT = new OperationType("DEPOSIT", 0);
			OperationType.DISPENSE = new OperationType("DISPENSE", 1);
			OperationType.COLLECT = new OperationType("COLLECT", 2);
			OperationType.CASHUNIT_IN = new OperationType("CASHUNIT_IN", 3);
			OperationType.CASHUNIT_OUT = new OperationType("CASHUNIT_OUT", 4);
			OperationType.SET_COUNTER = new OperationType("SET_COUNTER", 5);
			OperationType.CASHDEVICE_NEW = new OperationType("CASHDEVICE_NEW", 6);
			OperationType.CASHDEVICE_CHANGED = new OperationType("CASHDEVICE_CHANGED", 7);
			OperationType.CASHUNIT_CHANGED_AFTER_FAILURE = new OperationType("CASHUNIT_CHANGED_AFTER_FAILURE", 8);
			OperationType.CASHUNIT_CHANGED_AFTER_OFFLINE = new OperationType("CASHUNIT_CHANGED_AFTER_OFFLINE", 9);
			OperationType.CASHUNIT_CHANGED_AFTER_REBOOT = new OperationType("CASHUNIT_CHANGED_AFTER_REBOOT", 10);
			OperationType.CASHUNIT_EXCHANGE = new OperationType("CASHUNIT_EXCHANGE", 11);
			OperationType.GET_COUNTER = new OperationType("GET_COUNTER", 12);
			OperationType.__enumConstants = new OperationType[]
			{
				OperationType.DEPOSIT,
				OperationType.DISPENSE,
				OperationType.COLLECT,
				OperationType.CASHUNIT_IN,
				OperationType.CASHUNIT_OUT,
				OperationType.SET_COUNTER,
				OperationType.CASHDEVICE_NEW,
				OperationType.CASHDEVICE_CHANGED,
				OperationType.CASHUNIT_CHANGED_AFTER_FAILURE,
				OperationType.CASHUNIT_CHANGED_AFTER_OFFLINE,
				OperationType.CASHUNIT_CHANGED_AFTER_REBOOT,
				OperationType.CASHUNIT_EXCHANGE,
				OperationType.GET_COUNTER
			};
		}

		private OperationType(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
	}
}
