/*
 * Two parse outcomes; Success is declared first, so it is the enum's default value.
 */
namespace ValvoZa.Serialization
{
    public enum ParseState
    {
        Success,
        Partial
    };
}
