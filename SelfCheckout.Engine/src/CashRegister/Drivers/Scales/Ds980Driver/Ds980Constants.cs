/*
 * Bit flags and codes for the DS980 scale's status byte, its weight condition byte, its price base
 * mode and its message headers.
 */
using System;

namespace CashRegister.Drivers.Scales.Ds980Driver
{
    /// <summary>
    /// Possible values of the status byte
    /// </summary>
    [Flags]
    enum Ds980StatusFlags : byte
    {
        AdditionalParityFlag = 1,
        TareSubstraction = 2,
        TotalPriceOverflow = 4,
        /// <summary>
        /// Two bits taken together (8 and 16 give 24). Masking the status byte with this value
        /// yields one of the Ds980PriceBaseMode values; for example, status 25 &amp; 24 = 24, which
        /// is PricePerQuarterOfLb.
        /// </summary>
        PriceBaseModeField = 8 + 16, // two bits
    };

    [Flags]
    enum Ds980WeightConditionFlags : byte
    {
        ZeroSignSet = 1,
        WeightStable = 2,
        NegativeWeightValue = 4,
        WeightOverflow = 8,
        WeightUnderflow = 16,
    };

    /// <summary>
    /// Selects the possible price base mode
    /// </summary>
    enum Ds980PriceBaseMode : byte
    {
        PricePerKg = 0,
        PricePer100g = 8,
        PricePerLb = 16,
        PricePerQuarterOfLb = 24,
    };

    /// <summary>
    /// Various message header characters
    /// </summary>
    enum Ds980HeaderCode : byte
    {
        NetWeight = 48,
        TareWeight = 52,
        UnitPrice = 85,
        TotalPrice = 84
    };
}
