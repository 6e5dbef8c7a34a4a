using Core.Types;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Request to remove a new item from the basket</summary>
    public class VoidBasketWeightRequest
    {
        #region Properties

        /// <summary>Gets the type of the scale behavior request</summary>
        [NotNull]
        public SignalItemRemovalRequest RemoveRequest { get; }

        #endregion Properties

        #region Constructor

        public VoidBasketWeightRequest(SignalItemRemovalRequest removeRequest)
        {
            RemoveRequest = removeRequest;
        }
        #endregion // Constructor
    }
}
