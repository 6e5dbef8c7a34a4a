/*
 * Names the PLU kinds; Weight, not Unknown, is the zero default.
 */
namespace Core.Plu
{
    public enum PluTypeEnum
    {
        Weight,
        Value,
        Normal,
        Generated,
        Unknown,
        Gs1
    }
}
