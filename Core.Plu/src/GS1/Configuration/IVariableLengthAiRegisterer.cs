/*
 * Fluent step after a variable-length AI that sets exact, maximum or minimum data length and the
 * data parse action.
 */
using System;

namespace Core.Plu.GS1.Configuration
{
    internal interface IVariableLengthAiRegisterer : IRootRegisterer
    {
        IVariableLengthAiRegisterer ExactLength(int dataLength);
        IVariableLengthAiRegisterer MaxLength(int dataLength);
        IVariableLengthAiRegisterer MinLength(int dataLength);
        IRootRegisterer Parse(Action<string, CodeContext> parseAction);
    }
}
