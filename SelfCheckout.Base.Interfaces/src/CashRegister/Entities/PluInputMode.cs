namespace CashRegister.Entities
{
    /// <summary>
    /// How a code (article, loyalty card, bag) was entered at the lane.
    /// </summary>
    public enum PluInputMode
    {
        Code,
        Manual,
        Manually = Manual,
        Scanner,
        Scanned = Scanner,
        ScannedPlu = Scanner,
        Barcode,
        BarcodePluInput,
        EANScan
    }
}
