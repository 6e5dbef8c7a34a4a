/*
 * Wraps an ordered list of receipt positions; two entries are equal when their lists have the same
 * count and pairwise-equal items.
 */
using System;
using System.Collections.Generic;

namespace SelfCheckout.CashRegister.Entities
{
    public class ReceiptEntryDto
    {
        public List<ReceiptPositionDto> Positions { get; set; }
        
        public ReceiptEntryDto()
        {
            Positions = new List<ReceiptPositionDto>();
        }

        public override bool Equals(object obj)
        {
            var c = obj as ReceiptEntryDto;
            if (c == null) return false;
            if (c.Positions.Count != Positions.Count) return false;
            for(Int32 i = 0; i < Positions.Count; i++)
            {
                if (!Positions[i].Equals(c.Positions[i])) return false;
            }
            

            return true;
        }

        public override int GetHashCode()
        {
            // Returning the position count keeps equal entries on the same hash: two entries with
            // three matching positions both give 3, and a null list gives 0.
            return Positions == null ? 0 : Positions.Count;
        }
    }
}
