/*
 * Lists the barcode symbologies a scanner can report; Unknown is the zero default.
 */
using System;

namespace Core.Plu
{
    [Serializable]
    public enum BarCodeSymbology
    {
        Unknown = 0,
        Ean, // read EAN-8 or EAN-13
        Gs1Databar,
        Gs1_128,
        Code128,
        QrCode,
        Interleaved2Of5
    }
}
