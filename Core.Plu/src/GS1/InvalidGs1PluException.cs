using System;

namespace Core.Plu.GS1
{

    /// <summary>
    /// Thrown when the barcode failed comprehensive parsing and validation.
    /// </summary>
    internal class InvalidGs1PluException : Exception
    {
        /// <summary>
        /// Caught by Parser, which then marks the code as not parsed and not compliant.
        /// </summary>
        public InvalidGs1PluException() { }
    }
}
