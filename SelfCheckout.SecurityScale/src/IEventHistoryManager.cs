using System;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Events;

namespace SelfCheckout.SecurityScale
{
    /// <summary>
    /// Keeps the security scale event history of the transaction and the view built from it.
    /// </summary>
    public interface IEventHistoryManager : IEventHistoryUpdater, ISecurityScaleTransactionView, IObservable<SecurityScaleEvent>
    {
    }
}
