/*
 * Content of the payment selection screen: the amount due as header and one entry per payment the
 * cash register offers.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using SelfCheckout.CashRegister;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.ViewModels.Interfaces;

namespace SelfCheckout.Engine.ViewModels
{
    public class PaymentSelectionProvider : ISelectionProvider
    {
        private readonly LorleRelRegisterService cashRegisterService;
        private readonly IPaymentContentViewModelFactory paymentContentViewModelFactory;

        public PaymentSelectionProvider(LorleRelRegisterService cashRegisterService, IPaymentContentViewModelFactory paymentContentViewModelFactory)
        {
            this.cashRegisterService = cashRegisterService;
            this.paymentContentViewModelFactory = paymentContentViewModelFactory;
        }

        public object CreateHeader()
        {
            // The resource key is handed to the header view model together with the register
            // service.
            return new PaymentSelectionHeaderViewModel("label.selectPayment", cashRegisterService);
        }

        public IEnumerable<ISelectionContentViewModel> CreateItems(ISelectionInputHostScreen host)
        {
            // ToList takes a snapshot of the payments, so the entries follow AvailablePayments'
            // order at that moment. SelectionViewModel reports the chosen entry by its index in
            // this list, so the third payment yields index 2.
            return cashRegisterService.AvailablePayments.Select(p => paymentContentViewModelFactory.Create(p, host)).ToList();
        }

        public Recipient Recipient => Recipient.Customer;

        /// <summary>
        /// Together with CanCancel, which is also true, this enables SelectionViewModel's cancel,
        /// which needs both.
        /// </summary>
        public bool Cancellable => true;

        public string CustomSelectionButtonText => null;

        public bool CanCancel => true;

        public void PlayVoiceMessage(Screen screen, ICustomerAuditoryInformation auditoryInformation)
        {
            // Plays the select-payment audio; the screen argument is not used.
            auditoryInformation.PlayInformation(AuditoryInformationType.SelectPayment);
        }
    }
}
