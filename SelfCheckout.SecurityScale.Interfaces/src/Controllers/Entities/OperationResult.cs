/*
 * Base type for every weighing controller result. OperationState gives the coarse outcome and
 * Errors holds the failure details. Subclasses add the nested OperationStatusType or
 * ScalesOverloadStatus where they need finer detail. Each enum value above zero is a distinct bit,
 * and zero means Unknown or no overload.
 */
using System.Collections.Generic;


namespace SelfCheckout.SecurityScale.Interfaces.Controllers.Entities
{
	public class OperationResult
	{
		public class OperationError
		{
			public int ErrorCode { get; set; }
			public string ErrorText { get; set; }
			public string ExtendedError { get; set; }
		}

		/// <summary>
		/// This is the coarse outcome, read before any subclass status; a result that is never set
		/// stays Unknown.
		/// </summary>
		public enum OperationStateType
		{
			Unknown = 0,
			Failed = 0x0001,
			NotSupported = 0x0002,
			PartiallySuccess = 0x0004,
			InProgress = 0x0008,
			Success = 0x0010
		}

		public OperationStateType OperationState { get; set; }

		/// <summary>
		/// This is the finer status shared by several subclasses, such as the new-weight and
		/// zero-weight results.
		/// </summary>
		public enum OperationStatusType
		{
			Unknown = 0,
			GeneralError = 0x0001,
			ItemNotFound = 0x0002,
			ItemWeightNotFound = 0x0004,
			ItemWeightGreater = 0x0008,
			ItemWeightLess = 0x0010,
			FinishedByTimeout = 0x0020,
			Success = 0x0040,
			WrongOperation = 0x0080,
			ScalesNotEmpty = 0x0100,
			OperationInterrupted = 0x0200,
			NoLightItemFlag = 0x0400,
			HasLightWeights = 0x0800,
			HasNonLightWeights = 0x1000
		}

		public enum ScalesOverloadStatus
		{
			NoOverload = 0,
			SoonOverloadedWeight = 0x0001,
			OverloadedWeight = 0x0002
		}

		/// <summary>
		/// Nothing here initialises the list, so it stays null unless the producer assigns it.
		/// </summary>
		public List<OperationError> Errors { get; set; }
	}
}
