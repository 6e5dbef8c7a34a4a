/*
 * Exception holding the OperationError list it is given; it uses the default Exception message,
 * and Errors remains settable after construction.
 */
using System;
using System.Collections.Generic;
using static SelfCheckout.SecurityScale.Interfaces.Controllers.Entities.OperationResult;

namespace SelfCheckout.SecurityScale.Interfaces
{
    public class SecurityScaleDeviceError : Exception
    {
        public SecurityScaleDeviceError(List<OperationError> errors)
        {
            Errors = errors;
        }

        public List<OperationError> Errors { get; set; }
    }
}
