/*
 * Registers an AI whose data has a fixed length. The constructor immediately adds a
 * FixedLengthSectionHandler to ConfigData, and the fluent methods either start the next
 * registration or attach a parse action to this handler.
 */
using System;

namespace Core.Plu.GS1.Configuration
{
    internal class FixedLengthAiRegisterer : IFixedLengthAiRegisterer
    {
        readonly FixedLengthSectionHandler sectionHandler;
        readonly ConfigData configData;
        public FixedLengthAiRegisterer(ConfigData configData, string ai, int dataLength, string name)
        {
            this.configData = configData;
            // The handler is built from the AI's character count, so a 2-character AI with 14 data
            // characters consumes 16.
            sectionHandler = new FixedLengthSectionHandler(ai.Length, dataLength);
            configData.AddKnownAiHandler(ai, sectionHandler);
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
            // Returns this registerer itself rather than a root one.
            return this;
        }


        public IRootRegisterer Parse(Action<string, CodeContext> parseAction)
        {
            sectionHandler.ParseAction = parseAction;
            return this;
        }
    }
}
