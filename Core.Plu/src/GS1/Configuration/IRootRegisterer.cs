/*
 * Fluent entry point for registering variable-length AIs, fixed-length AIs and fixed-length
 * prefixes into ConfigData.
 */
namespace Core.Plu.GS1.Configuration
{
    internal interface IRootRegisterer
    {
        IVariableLengthAiRegisterer Ai(string ai, string name);
        IFixedLengthAiRegisterer AiFixedLenght(string ai, int dataLength, string name);
        IRootRegisterer PrefixFixedLength(string prefix, int dataLength);
    }
}
