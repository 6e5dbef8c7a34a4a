namespace SelfCheckout.SecurityScale.Pelvitia
{
    using SelfCheckout.SecurityScale.Interfaces;
    using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
    using SelfCheckout.SecurityScale.Interfaces.Entities;

    internal interface IWeighingControllerState
    {
        /// <summary>
        /// Gets the name of the state.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Informs the controller that a new item should be included to the current transaction.
        /// </summary>
        /// <param name="basket"></param>
        /// <param name="addRequest">
        /// The add Request.
        /// </param>
        /// <param name="itemWeight">
        /// The item Weight.
        /// </param>
        /// <returns>
        /// The add item request status
        /// </returns>
        NewWeightResult CheckForNewWeight(ISecurityScaleBasket basket, SignalItemAddRequest addRequest, int itemWeight);

        /// <summary>
        /// Gets the status of the last weight, to check if it has been confirmed or not.
        /// </summary>
        /// <returns>
        /// The current weight status.
        /// </returns>
        ConfirmScalesWeightResult ConfirmScalesWeight();
    }
}
