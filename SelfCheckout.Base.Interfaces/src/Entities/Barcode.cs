/*
 * Immutable scanned code with an add-on and the input mode it came from; both constructors trim
 * the strings, and the two-argument one uses an empty add-on.
 */
using System;
using CashRegister.Entities;
using Core.Types;

namespace SelfCheckout.Base.Interfaces.Entities
{
    public class Barcode
    {
        [NotNull]
        public string Code { get; }

        [NotNull]
        public string AddOn { get; }

        public PluInputMode Source { get; }

        public override string ToString()
        {
            return $"Barcode: {Code} AddOn: {AddOn} BarcodeSource: {Source}";
        }

        public Barcode([NotNull] string barcode, [NotNull] string addOn, PluInputMode barcodeSource)
        {
            // Trim throws on a null string, so callers must pass non-null values; for example, "
            // 123 " is stored as "123".
            Code = barcode.Trim();
            AddOn = addOn.Trim();
            Source = barcodeSource;
        }

        public Barcode([NotNull] string barcode, PluInputMode barcodeSource) : this(barcode, string.Empty, barcodeSource)
        {
        }
    }
}
