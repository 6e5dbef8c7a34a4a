/*
 * Produces fixed payment outcomes without any outside call. Pay picks one of three fill routines
 * by the receipt's item count modulo the list size, and that routine fills the response or throws.
 * The list order sets the mapping: 0, 3 or 6 items succeed, 1 or 4 items throw, and 2 or 5 items
 * report a full card.
 */
using System;
using System.Collections.Generic;

using CashRegister.DradaRix.SelsaFen.Contract.Dto;
using CashRegister.DradaRix.SelsaFen.Contract.Services;

namespace CashRegister.DradaRix.SelsaFen.Services
{
    public class PpSessionMock : IPpSession
    {
        private delegate void FillResponse(Receipt receipt, ref PaymentResponse response);

        private static List<FillResponse> FillResponseCommands = new List<FillResponse>() { PaySavedOnCard, PayFailsInternally, PayRefusedCardFull };

        public void Dispose()
        {
        }
        
        public PaymentResponse Pay(PaymentRequest paymentRequest)
        {
            var result = new PaymentResponse();

            // An empty receipt gives index 0, which is success; 7 items give 7 % 3 = 1, which
            // throws.
            var index = paymentRequest.Receipt.Items.Count % FillResponseCommands.Count;
            var command = FillResponseCommands[index];
            command(paymentRequest.Receipt, ref result);

            return result;
        }

        private static void PaySavedOnCard(Receipt receipt, ref PaymentResponse response)
        {
            response.Status = ResponseStatus.Success;
            response.Message = "Paragon zapisany na kartę";
            response.TransactionValue = 123.45M;
        }

        private static void PayFailsInternally(Receipt receipt, ref PaymentResponse response)
        {
            // The exception leaves Pay, so no response is returned for these counts.
            throw new Exception("Jakiś straszny błąd wewnętrzny.\nSkontaktuj się z serwisem.");
        }

        private static void PayRefusedCardFull(Receipt receipt, ref PaymentResponse response)
        {
            response.Status = ResponseStatus.WrongCard;
            response.Message = "Karta pełna.\nZapłać za zakupy i przyjdź ponownie";
        }
    }
}
