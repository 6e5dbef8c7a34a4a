/*
 * Disposable session whose Pay turns a receipt-carrying request into a payment response.
 */
using System;
using CashRegister.DradaRix.SelsaFen.Contract.Dto;

namespace CashRegister.DradaRix.SelsaFen.Contract.Services
{
    public interface IPpSession : IDisposable
    {
        PaymentResponse Pay(PaymentRequest paymentRequest);
    }
}
