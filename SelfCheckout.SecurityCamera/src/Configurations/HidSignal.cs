/*
 * A named list of sequence strings; the constructor gives both members non-null empty starting
 * values, so a new instance needs no null checks.
 */
using System.Collections.Generic;

namespace SelfCheckout.SecurityCamera.Configurations
{
    internal sealed class HidSignal
    {
        public HidSignal()
        {
            Name = string.Empty;
            Sequence = new List<string>();
        }

        public string Name { get; set; }

        public List<string> Sequence { get; set; }
    }
}
