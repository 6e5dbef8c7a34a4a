/*
 * Wraps a Decimal3 quantity and can build one from a whole count.
 */
using Core.Types;

namespace SelfCheckout.Base.Interfaces.Entities
{
    public class Quantity
    {
        public Decimal3 Value { get; }

        public Quantity(Decimal3 value)
        {
            Value = value;
        }

        /// <summary>
        /// Multiplies by 1000 before FromDBStorageType, so 3 passes 3000; counts above int.MaxValue
        /// / 1000 overflow the int multiplication.
        /// </summary>
        public Quantity(int value) : this(Decimal3.FromDBStorageType(value * 1000))
        {
            
        }
    }
}
