/*
 * Registers an AI whose data ends at a split character or at the end of the code. The constructor
 * immediately adds a VariableLengthSectionHandler to ConfigData, and ExactLength, MaxLength,
 * MinLength and Parse set that handler's limits and action before parsing starts.
 */
using System;

namespace Core.Plu.GS1.Configuration
{
    internal class VariableLengthAiRegisterer : IVariableLengthAiRegisterer
    {
        private readonly ConfigData configData;
        private readonly VariableLengthSectionHandler sectionHandler;
        public VariableLengthAiRegisterer(ConfigData configData, string ai, string name)
        {
            this.configData = configData;
            this.sectionHandler = new VariableLengthSectionHandler(ai.Length);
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
            return this;
        }

        public IVariableLengthAiRegisterer ExactLength(int dataLength)
        {
            // The length setters return this registerer, so a chain like
            // Ai(...).MaxLength(20).Parse(...) configures one handler; calling a setter twice
            // keeps the last value.
            sectionHandler.ExactLength = dataLength;
            return this;
        }

        public IVariableLengthAiRegisterer MaxLength(int dataLength)
        {
            sectionHandler.MaxLength = dataLength;
            return this;
        }

        public IVariableLengthAiRegisterer MinLength(int dataLength)
        {
            sectionHandler.MinLength = dataLength;
            return this;
        }

        /// <summary>
        /// Ends the AI's chain by returning it as IRootRegisterer, from which the next AI can be
        /// registered.
        /// </summary>
        public IRootRegisterer Parse(Action<string, CodeContext> parseAction)
        {
            sectionHandler.ParseAction = parseAction;
            return this;
        }
    }
}
