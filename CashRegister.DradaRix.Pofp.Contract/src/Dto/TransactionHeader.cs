/*
 * Plain settable record holding a transaction's Guid, its state and one card Guid, with no
 * validation.
 */
using System;

namespace CashRegister.DradaRix.Pofp.Contract.Dto
{
    public class TransactionHeader
    {
        public Guid Uuid { get; set; }
        public TransactionState State { get; set; }
        public Guid CardUuid { get; set; }
    }
}
