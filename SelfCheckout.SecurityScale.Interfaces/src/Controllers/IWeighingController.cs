namespace SelfCheckout.SecurityScale.Interfaces.Controllers
{
    using System;

    using Core.Types;

    using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
    using SelfCheckout.SecurityScale.Interfaces.Entities;

    /// <summary>
    /// An interface for a weighing controller.
    /// </summary>
    public interface IWeighingController : IObservable<IWeighingController>
    {
        /// <summary>
        /// Probes for weight change.
        /// </summary>
        /// <param name="context">The context.</param>
        void ProbeForWeightChange([NotNull] ISecurityScaleContext context);

        /// <summary>
        /// Confirms the change in weight.
        /// </summary>
        /// <param name="context">The context.</param>
        void ConfirmWeight([NotNull] ISecurityScaleContext context);

        /// <summary>
        /// Start a transaction.
        /// </summary>
        StartTransactionResult StartTransaction();

        /// <summary>
        /// End a transaction.
        /// </summary>
        EndTransactionResult EndTransaction();

        /// <summary>
        /// Perform the hardware tare function.
        /// </summary>
        /// <param name="maximumNumberOfRepeats">The maximum number of repeats.</param>
        /// <returns>
        /// True if the operation is valid, otherwise false.
        /// </returns>
        TareResult Tare(int maximumNumberOfRepeats);

        /// <summary>
        /// Performs the confirm weight operation on the weighing controller.
        /// </summary>
        /// <returns>A <see cref="ConfirmScalesWeightResult"/> instance representing the outcome of the operation.</returns>
        ConfirmScalesWeightResult ConfirmScalesWeight();

        /// <summary>
        /// Gets the current weight measured by the scales.
        /// </summary>
        /// <returns>A <see cref="ReadWeightResult"/> instance representing the current weight.</returns>
        ReadWeightResult GetCurrentWeight();

        /// <summary>
        /// Gets the current bag scale weight.
        /// </summary>
        /// <param name="basket">The basket.</param>
        /// <returns>A <see cref="ReadWeightResult"/> instance representing the current weight.</returns>
        ReadWeightResult GetCurrentBagScaleWeight(ISecurityScaleBasket basket);
    }
}
