namespace SelfCheckout.Devices.Interfaces.Scales.Entities
{
    /// <summary>
    /// Representation of a weight reading from a scale.
    /// </summary>
    public class WeightRead : ScaleRead
    {
        /// <summary>
        /// The unit of weight.
        /// </summary>
        public enum UnitOfWeight
        {
            /// <summary>
            /// The kilogram unit.
            /// </summary>
            Kilogram,

            /// <summary>
            /// The pound unit.
            /// </summary>
            Pound,

            Kg = Kilogram,
            Kilograms = Kilogram,
            Pounds = Pound,
            Grams,
            Gram = Grams,
            Metric,
            Unknown,
            NoData
        }

        /// <summary>
        /// The weighing status.
        /// </summary>
        public enum WeighingStatus
        {
            /// <summary>
            /// The stable state.
            /// </summary>
            Stable,

            /// <summary>
            /// The unstable state.
            /// </summary>
            Unstable,

            WeightStable = Stable,
            Stability = Stable,
            NotStableZero,
            NotReady,
            NotAvialable,
            Idle,
            None
        }

        /// <summary>
        /// The net weight measured by the scale.
        /// </summary>
        public decimal NetWeight { get; }

        /// <summary>
        /// The tare weight measured by the scale.
        /// </summary>
        public decimal TareWeight { get; }

        /// <summary>
        /// The weighing status of the reading,
        /// </summary>
        public WeighingStatus Status { get; }

        /// <summary>
        /// The unit of the weight measured by the scale.
        /// </summary>
        public UnitOfWeight Unit { get; }

        /// <summary>
        /// WeightRead constructor.
        /// </summary>
        /// <param name="netWeight">Net weight.</param>
        /// <param name="tareWeight">Tare weight.</param>
        /// <param name="weighingStatus">Weighing status.</param>
        /// <param name="unitOfWeight">Unit of weight.</param>
        public WeightRead(decimal netWeight, decimal tareWeight, WeighingStatus weighingStatus, UnitOfWeight unitOfWeight)
        {
            NetWeight = netWeight;
            TareWeight = tareWeight;
            Status = weighingStatus;
            Unit = unitOfWeight;
        }

        /// <summary>
        /// Overridden ToString() method.
        /// </summary>
        /// <returns>The ToString() value.</returns>
        public override string ToString()
        {
            return
                $"{GetType().Name}" +
                $" - net weight: {NetWeight}; " +
                $"tare weight: {TareWeight}; " +
                $"weight Status: {Status}; " +
                $"unit of weight: {Unit}";
        }
    }
}
