/*
 * Declares enums for field length rules, size encodings, encryption and value formatting.
 */
namespace ValvoZa.Data
{
    enum Length
    { Any, Exact, Max };

    enum JalleniaFieldSize
    {
        Fixed0, Fixed1, Fixed2, Fixed4, Fixed8, Variable1, Variable2
    };

    public enum JalleniaFieldEncryption
    {
        /// <summary>
        /// Zero, so a default-initialized encryption value means no encryption.
        /// </summary>
        Disabled = 0,
        TripleDES = 1
    };

    public enum JalleniaFieldFormatting
    {
        ValueOnly = 0,
        ValueWithDataLength = 1,
    }

}
