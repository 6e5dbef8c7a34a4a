/*
 * Customer-facing prompts: ShowMessage awaits a PosResponse, while DataNeeded and
 * ProvideCustomerData return a nullable BasicOption paired with the entered value. Message and
 * input prompts each have a cancel call.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IInteractionService
    {
        Task<PosResponse> ShowMessage(PosMessage posMessage);

        Task<Tuple<BasicOption?, string>> DataNeeded(DataNeeded dataNeeded);

        Task<Tuple<BasicOption?, CustomerDto>> ProvideCustomerData(CustomerEditRequest customerEdit);

        void CancelMessage();

        void CancelInput();

        void ShowStatusMessage(string statusMessage);

        /// <summary>
        /// The recipient for a DataNeededType can be overridden, and the next member resets it to
        /// the default.
        /// </summary>
        void OverrideDefaultRecipientForDataNeeded(DataNeededType dataNeededType, Recipient recipient);

        void ResetDefaultRecipientForDataNeeded(DataNeededType dataNeededType);
    }
}
