/*
 * Fluent step after a fixed-length AI that adds its data parse action.
 */
using System;

namespace Core.Plu.GS1.Configuration
{
    internal interface IFixedLengthAiRegisterer : IRootRegisterer
    {
        IRootRegisterer Parse(Action<string, CodeContext> parseAction);
    }
}
