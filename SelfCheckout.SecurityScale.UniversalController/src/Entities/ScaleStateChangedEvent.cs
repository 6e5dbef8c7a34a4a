using CashRegister.Base.Interfaces;

namespace SelfCheckout.SecurityScale.UniversalController.Entities
{
    /// <summary>Event args for when the state of the scale is changed.</summary>
    public class ScaleStateChangedEvent
    {
        #region Properties

        /// <summary>Gets the error code.</summary>
        public ScaleErrorCode Error { get; }

        /// <summary>Gets the last known weight.</summary>
        public int LastKnownWeight { get; }

        #endregion // Properties
        
        #region Construction

        /// <summary>Initializes a new instance of the <see cref="ScaleStateChangedEvent" /> class.</summary>
        /// <param name="lastKnownWeight">The last known weight.</param>
        public ScaleStateChangedEvent(int lastKnownWeight)
            : this(ScaleErrorCode.NoError, lastKnownWeight) { }
        
        /// <summary>Initializes a new instance of the <see cref="ScaleStateChangedEvent" /> class.</summary>
        /// <param name="error">The scale error.</param>
        /// <param name="lastKnownWeight">The last known weight.</param>
        public ScaleStateChangedEvent(ScaleErrorCode error, int lastKnownWeight)
        {
            this.Error = error;
            this.LastKnownWeight = lastKnownWeight;
        }

        #endregion // Construction
    }
}
