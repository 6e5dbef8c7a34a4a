namespace SelfCheckout.SecurityScale.Interfaces
{
    using System;

    using Core.Types;

    using SelfCheckout.SecurityScale.Interfaces.Entities;

    /// <summary>
    /// An interface for managing weight activity.
    /// </summary>
    public interface IWeightManagementService : IObservable<SecurityScaleItem>
    {
        /// <summary>
        /// Gets a value indicating whether allows data manipulation.
        /// </summary>
        bool AllowsDataManipulation { get; }

        /// <summary>
        /// Get a security scale for manipulation.
        /// </summary>
        /// <param name="itemCode">Thex scale code.</param>
        /// <returns>The security scale if found, otherwise returns null.</returns>
        [NotNull]
        SecurityScaleItem GetSecurityScaleItem(string itemCode);

        /// <summary>
        /// Get a security scale for manipulation.
        /// </summary>
        /// <param name="addRequest">The add request.</param>
        /// <returns>The security scale if found, otherwise returns null.</returns>
        [NotNull]
        SecurityScaleItem GetSecurityScaleItem([NotNull] SignalItemAddRequest addRequest);

        /// <summary>
        /// Determine if the provided weight change is in tolerance.
        /// </summary>
        /// <param name="addRequest">The add request.</param>
        /// <param name="weight">The provided weight.</param>
        /// <returns>True if in tolerance, otherwise false.</returns>
        IsWeightAcceptableResult IsWeightAcceptable(
            [NotNull] SignalItemAddRequest addRequest,
            int weight);

        /// <summary>
        /// Signals the provided weight has been accepted.
        /// </summary>
        /// <param name="addRequest">The add request.</param>
        /// <param name="weight">The provided weight.</param>
        void SignalWeightAccepted(
            [NotNull] SignalItemAddRequest addRequest,
            int weight);

        /// <summary>
        /// Clear a scale of all weights.
        /// </summary>
        /// <param name="itemCode">The scale.</param>
        void ClearWeights(string itemCode);

        /// <summary>
        /// Clear a scale of all weights.
        /// </summary>
        /// <param name="itemCode">The scale.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="weight">The weight.</param>
        void ClearWeights(
            string itemCode,
            Decimal3 quantity,
            int weight);

        /// <summary>
        /// Clears the tolerance.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        void ClearTolerance(string itemCode);

        /// <summary>
        /// Updates the tolerance.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="tolerance">The tolerance.</param>
        void UpdateTolerance(string itemCode, int tolerance);

        /// <summary>
        /// Updates the light item.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="newLightItemValue">The new light item value.</param>
        void UpdateLightItem(string itemCode, bool newLightItemValue);

        /// <summary>
        /// Requests the weights.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        void RequestWeights(string itemCode);
    }
}
