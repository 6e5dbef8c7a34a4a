using Core.Types;
using SelfCheckout.SecurityScale.Interfaces.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.Contracts
{
    /// <summary>Request to add a new item to the basket</summary>
    public class AddBasketWeightRequest
    {
        #region Properties

        /// <summary>Gets the type of the scale behavior request</summary>
        [NotNull]
        public SignalItemAddRequest AddRequest { get; }

        #endregion // Properties

        #region Constructor

        public AddBasketWeightRequest([NotNull] SignalItemAddRequest addRequest)
        {

            this.AddRequest = addRequest;
        }

        #endregion // Constructor

    }
}
