/*
 * Carries the outcome of a scale operation as a success flag plus a list of errors, and derived
 * results add a weight or a firmware string. The generic Success and Failed factories build any
 * derived type through its parameterless constructor, so a caller gets a typed result in one call.
 */
using System.Collections.Generic;

namespace SelfCheckout.Drivers.Scales.ShekelSecurityScale
{
    public class OperationResult
    {
        public bool OperationSuccess { get; set; }

        public List<Error> Errors { get; } = new List<Error>();

        public static T Success<T>() where T : OperationResult, new()
        {
            return new T { OperationSuccess = true };
        }

        /// <summary>
        /// Starts the failed result with exactly one error; Errors is get-only but the list is
        /// mutable, so more can be added afterwards.
        /// </summary>
        public static T Failed<T>(string errorText, string errorDetails) where T : OperationResult, new()
        {
            var result = new T { OperationSuccess = false };
            result.Errors.Add(new Error(errorText, errorDetails));
            return result;
        }

        public class Error
        {
            public Error(string errorText, string errorDetails = null)
            {
                ErrorText = errorText;
                ErrorDetails = errorDetails;
            }

            public string ErrorText { get; }

            public string ErrorDetails { get; }
        }
    }

    public class ReadWeightResult : OperationResult
    {
        /// <summary>
        /// Nullable, so a result can hold no weight at all, as any result built by Success or
        /// Failed does until the caller sets it.
        /// </summary>
        public int? Weight { get; set; }
    }

    public class GetFirmwareResult : OperationResult
    {
        public string Firmware { get; set; }
    }
}
