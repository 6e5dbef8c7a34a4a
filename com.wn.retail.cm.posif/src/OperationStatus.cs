using System;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;


namespace com.wn.retail.cm.posif
{
		/// <summary>
		/// The status of an operation.
		/// </summary>
		[Serializable]
		public sealed class OperationStatus : java.lang.Enum
	{
			[Serializable]
			public enum __Enum
			{
					NONE = 0,
					IN_PROGRESS = 1,
					CANCELLED = 2,// operation failed because it was cancelled
					SUCCESS = 3,
					ERROR = 4,// operation failed because of an error
			}
			/// <summary>
			/// No status, also used if no operation is performed.
			/// </summary>
		public static OperationStatus NONE { get; private set; }
			
			/// <summary>
			/// The operation is in progress, i.e. not completed yet.
			/// </summary>
		public static OperationStatus IN_PROGRESS { get; private set; }

			/// <summary>
			/// The operation was cancelled before it was completed.
			/// </summary>
		public static OperationStatus CANCELLED { get; private set; }
			
			/// <summary>
			/// The operation completed successfully.
			/// </summary>
		public static OperationStatus SUCCESS { get; private set; }
			
			/// <summary>
			/// The operation failed because of an error.
			/// </summary>
		public static OperationStatus ERROR { get; private set; }

		private static OperationStatus[] __enumConstants;

		public static OperationStatus[] values()
		{
			OperationStatus[] copy = new OperationStatus[OperationStatus.__enumConstants.Length];
			Array.Copy(OperationStatus.__enumConstants, 0, copy, 0, copy.Length);
			return copy;
		}

		public static OperationStatus valueOf(string str)
		{
			return (OperationStatus)java.lang.Enum.valueOf(ClassLiteral<OperationStatus>.Value, str);
		}

		static OperationStatus()
		{
			OperationStatus.NONE = new OperationStatus("NONE", 0);
			OperationStatus.IN_PROGRESS = new OperationStatus("IN_PROGRESS", 1);
			OperationStatus.CANCELLED = new OperationStatus("CANCELLED", 2);
			OperationStatus.SUCCESS = new OperationStatus("SUCCESS", 3);
			OperationStatus.ERROR = new OperationStatus("ERROR", 4);
			OperationStatus.__enumConstants = new OperationStatus[]
			{
				OperationStatus.NONE,
				OperationStatus.IN_PROGRESS,
				OperationStatus.CANCELLED,
				OperationStatus.SUCCESS,
				OperationStatus.ERROR
			};
		}

		private OperationStatus(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
	}
}
