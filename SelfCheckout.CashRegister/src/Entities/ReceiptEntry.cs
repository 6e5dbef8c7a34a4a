using System.Collections.Generic;
using Core.Types;

namespace SelfCheckout.CashRegister.Entities
{
    /// <summary>
    /// The positions one AddItem added to the receipt.
    /// </summary>
    public class ReceiptEntry
    {
        [NotNull]
        public List<ReceiptPosition> Positions { get; }

        public ReceiptEntry([NotNull] List<ReceiptPosition> positions)
        {
            Positions = positions;
        }
    }
}
