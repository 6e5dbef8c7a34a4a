/*
 * Process-wide holders for the selected cash register and its taxpayer. Both stay null until some
 * code assigns them, so readers must allow for that.
 */
using CashRegister.DFS;

namespace CashRegister.Core
{
    internal static class CurrentRegister
    {
        /// <summary>
        /// Платник поточної РРО 
        /// </summary>
        public static TaxObjectItem TaxItem { get; set; }

        /// <summary>
        /// Поточне РРО 
        /// </summary>
        public static CashRegisterItem RRO { get; set; }
    }
}
