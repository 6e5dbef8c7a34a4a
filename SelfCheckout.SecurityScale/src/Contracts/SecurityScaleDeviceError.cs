/*
 * Exception that carries the device's operation errors in a settable list.
 */
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using System;
using System.Collections.Generic;

namespace SelfCheckout.SecurityScale.Contracts
{
	class SecurityScaleDeviceError : Exception
	{
		public List<OperationResult.OperationError> Errors { get; set; }

		/// <summary>
		/// No message is passed to the base Exception, so the error details are only in Errors.
		/// </summary>
		public SecurityScaleDeviceError(List<OperationResult.OperationError> errors)
		{
			Errors = errors;
		}
	}
}
