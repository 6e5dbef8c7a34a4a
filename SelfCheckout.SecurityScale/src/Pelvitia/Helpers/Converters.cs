/*
 * Maps the device layer's operation errors into the controller-layer error type. It copies the
 * code, text and extended error of each entry, field by field, into a new list.
 */
using SelfCheckout.Devices.SecurityScales;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using System.Collections.Generic;
using OperationError = SelfCheckout.SecurityScale.Interfaces.Controllers.Entities.OperationResult.OperationError;

namespace SelfCheckout.SecurityScale.Pelvitia.Helpers
{
    internal class Converters
    {
        public static List<OperationError> Convert(List<OperationResponse.OperationError> errors)
        {
            // A null input gives null back rather than an empty list, so callers still need a null
            // check.
            if (errors == null)
                return null;

            var result = new List<OperationError>();

            // Keeps the input order. A null element in the list throws when its fields are read.
            errors.ForEach(e =>
                result.Add(new OperationError
                {
                    ErrorCode = e.ErrorCode,
                    ErrorText = e.ErrorText,
                    ExtendedError = e.ExtendedError
                })
            );

            return result;
        }
    }
}
