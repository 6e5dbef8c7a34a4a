/*
 * Joins the ErrorText of each error into one string with "\n" between them; an empty sequence
 * gives an empty string.
 */
using static SelfCheckout.SecurityScale.Interfaces.Controllers.Entities.OperationResult;
using System.Collections.Generic;
using System.Linq;

namespace SelfCheckout.SecurityScale.Interactions
{
    internal static class ErrorsHelper
    {
        public static string GetAsString(this IEnumerable<OperationError> errors)
        {
            return string.Join("\n", errors.Select(e => e.ErrorText));
        }
    }
}
