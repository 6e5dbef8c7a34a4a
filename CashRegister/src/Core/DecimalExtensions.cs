/*
 * Rounds amounts with midpoints away from zero, so 2.345 becomes 2.35 with Round2, whereas
 * Math.Round's default would give 2.34.
 */
using System;

namespace CashRegister.Core
{
    internal static class DecimalExtensions
    {
        public static Decimal Round2(this decimal val)
        {
            return Math.Round(val, 2, MidpointRounding.AwayFromZero);
        }

        public static decimal Round3(this decimal val)
        {
            return Math.Round(val, 3, MidpointRounding.AwayFromZero);
        }
    }
}
