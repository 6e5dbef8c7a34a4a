/*
 * Marks a property or field with a maximum length value.
 */
using System;

namespace CashRegister.Core
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    internal class DFSMaxLengthAttribute : Attribute
    {
        public int MaxLength { get; set; }

        /// <summary>
        /// Leaves MaxLength at 0 when no length is given.
        /// </summary>
        public DFSMaxLengthAttribute()
        {

        }

        public DFSMaxLengthAttribute(int maxLength)
        {
            MaxLength = maxLength;
        }
    }
}
