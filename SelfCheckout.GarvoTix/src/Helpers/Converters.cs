using SelfCheckout.GarvoTix.Devices.SecurityScale;
using SelfCheckout.Devices.SecurityScales;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using System.Collections.Generic;

namespace SelfCheckout.GarvoTix.Helpers
{
    /// <summary>
    /// Helper class for converting operation result from lower layer while passing up.
    /// </summary>
    internal static class Converters
    {
        /// <summary>
        /// Converts and copies result from lowe layer.
        /// </summary>
        /// <param name="errors">Result errors from lower layer.</param>
        /// <returns> Conveted errors</returns>
        public static List<OperationResult.OperationError> Convert(this List<OperationResponse.OperationError> errors)
        {
            if(errors == null)
            {
                return null;
            }

            var result = new List<OperationResult.OperationError>();
            errors.ForEach(e => result.Add(new OperationResult.OperationError
            {
                ErrorCode = e.ErrorCode,
                ErrorText = e.ErrorText,
                ExtendedError = e.ExtendedError
            }));

            return result;
        }
    }
}
