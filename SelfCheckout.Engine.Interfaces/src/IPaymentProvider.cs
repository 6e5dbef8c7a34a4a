/*
 * Supplies the current payments as a sequence, non-null per its annotation.
 */
using System.Collections.Generic;
using Core.Types;

using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.Engine.Interfaces
{
   public interface IPaymentProvider 
   {
      [NotNull]
      IEnumerable<Payment> GetPayments();
   }
}
