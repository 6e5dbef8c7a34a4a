/*
 * Starting point of the fluent GS1 registration. It holds the ConfigData being filled and creates
 * one registerer per AI, each of which registers its handler at construction. Fixed-length
 * prefixes are stored directly and return this root.
 */
namespace Core.Plu.GS1.Configuration
{
    internal class RootRegisterer : IRootRegisterer
    {
        private readonly ConfigData configData;
        public RootRegisterer(ConfigData configData)
        {
            this.configData = configData;
        }
        public IVariableLengthAiRegisterer Ai(string ai, string name)
        {
            return new VariableLengthAiRegisterer(configData, ai, name);
        }

        public IFixedLengthAiRegisterer AiFixedLenght(string ai, int dataLength, string name)
        {
            return new FixedLengthAiRegisterer(configData, ai, dataLength, name);
        }

        public IRootRegisterer PrefixFixedLength(string prefix, int dataLength)
        {
            configData.AddFixedLengthPrefix(prefix, dataLength);
            return this;
        }
    }
}
