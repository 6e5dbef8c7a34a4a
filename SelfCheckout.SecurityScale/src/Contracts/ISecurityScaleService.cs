namespace SelfCheckout.SecurityScale.Contracts
{
    using System;
    using System.Collections.Generic;

    using SelfCheckout.Engine.Interfaces;
    using SelfCheckout.SecurityScale.Contracts.Entities;
    using SelfCheckout.SecurityScale.Interfaces;
    using SelfCheckout.SecurityScale.Interfaces.Entities;

    public interface ISecurityScaleService : IObservable<ISecurityScaleService>, IObservable<Action<IScoStatusBuilder>>, IObservable<SecurityScaleEvent>
    {
        /// <summary>
        /// Gets a boolean that informs if transaction has finished smoothly or not. 
        /// </summary>
        bool LastTransactionFinishedSmoothly { get; }

        /// <summary>
        /// Get the scale calibrated weight, this weight should not be displayed to the system users.
        /// </summary>
        int ScaleRealWeight { get; }

        /// <summary>
        /// Gets the bag scale calibrated weight.
        /// </summary>
        int CustomerOwnBagWeight { get; }

        /// <summary>
        /// Gets the last transaction event history.
        /// </summary>
        IEnumerable<SecurityScaleEvent> EventHistory { get; }

        bool IsPendingTransaction { get; }

        void ProbeForWeightChange();

        /// <summary>
        /// Informs the security scale service that a new item should be added to the item list.
        /// </summary>
        /// <param name="event">
        /// The event.
        /// </param>
        void SignalItemAdd(SignalItemAddRequest @event);

        void SignalAbandonItemAdd(SignalItemAddRequest @event);

        /// <summary>
        /// Signals the security scale that an item should be removed from the buffer
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        void SignalItemRemoval(SignalItemRemovalRequest request);

        /// <summary>
        /// Signals the security scale that a new transaction should be started.
        /// </summary>
        void SignalNewTransaction();

        /// <summary>
        /// Signals the security scale that a new transaction should be started with initial basket.
        /// </summary>
        void SignalNewTransactionWithInitialBasket();

        /// <summary>
        /// Signals the security scale that the customer wants to use the customer own bag.
        /// </summary>
        void SignalCustomerOwnBag();

        /// <summary>
        /// Confirm the customer own bag weight tare.
        /// </summary>
        void ConfirmCustomerOwnBag();

        /// <summary>
        /// Reject the customer own bag weight tare
        /// </summary>
        void RejectCustomerOwnBag();

        /// <summary>
        /// Asks the security scale to stop measuring the items on the scale and wait for a new transaction start or item
        /// measurement when the transaction is in progress.
        /// </summary>
        void ConfirmWeight();

        void Tare();

        void QuickTare();

        /// <summary>
        /// Gets the current weight from the scale, returns 0 if the scale is empty.
        /// </summary>
        /// <returns>The current weight</returns>
        int GetCurrentWeight();

        int GetCurrentBagScaleWeight();

        void ReadCurrentWeight();

        void ResetScale();

        void SetUnknownWeightUnmannedAcceptor(IUnknownWeighingUnmannedAcceptor algorithm);
    }
}
