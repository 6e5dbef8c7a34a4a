/*
 * Reads GS1 decimals whose first digit gives the number of decimal places, scaling the remaining
 * digits by the matching multiplier.
 */
using Core.Types;

namespace Core.Plu.GS1
{
    internal class DecimalParseHelper
    {
        private static readonly decimal[] Multipliers = new decimal[]
                                                            {
                                                                1,0.1m,0.01m,0.001m,0.0001m,0.00001m,0.000001m,
                                                                0.0000001m,0.00000001m,0.000000001m
                                                            };

        public static Decimal2 ParseDecimal2(string val)
        {
            return (Decimal2)ParseDecimal(val);
        }

        public static decimal ParseDecimal(string val)
        {
            var value = decimal.Parse(val.Substring(1));
            // For example, 2012345 gives 12345 times 0.01, which is 123.45; with 0 the number is
            // unchanged.
            int exp = val[0] - '0';
            if (exp > 0)
                value = Multipliers[exp] * value;
            return value;
        }
    }
}
