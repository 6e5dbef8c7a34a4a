/*
 * Finds the receipt item adding event that opened the current step, by cutting the transaction
 * history back to its latest adding event.
 */
namespace SelfCheckout.SecurityScale.UniversalController.States
{
using System.Collections.Generic;
using System.Linq;

using Interfaces;
using Interfaces.Events;

internal static class Helper
{
    /// <summary>
    /// In the window from GetEventHistory the adding event comes first, so Last returns it; if the
    /// history has none, Last throws InvalidOperationException.
    /// </summary>
    public static SecurityScaleReceiptItemAddingEvent FindAddItemEvent(ISecurityScaleContext context)
    {
        return (SecurityScaleReceiptItemAddingEvent)GetEventHistory(context)
                                                    .Select((eh, idx) => new { idx, eh })
                                                    .Where(a => a.eh is SecurityScaleReceiptItemAddingEvent).Last()
                                                    .eh;
    }

    /// <summary>
    /// Reads the history newest first, keeps events up to and including the latest adding event,
    /// then restores order: [A, Add1, B, Add2, C] gives [Add2, C].
    /// </summary>
    private static IEnumerable<SecurityScaleEvent> GetEventHistory(ISecurityScaleContext context)
    {
        int idxSecurityScaleReceiptAddItemEvent = 0;

        return context.Transaction
                        .GetHistory()
                        .Reverse()
                        .TakeWhile((eh, idx) =>
                            {
                                if (idxSecurityScaleReceiptAddItemEvent == 0 &&
                                    eh is SecurityScaleReceiptItemAddingEvent)
                                {
                                    idxSecurityScaleReceiptAddItemEvent = 1;

                                    return true;
                                }

                                return idxSecurityScaleReceiptAddItemEvent == 0;
                            })
                        .Reverse();
    }
}
}
