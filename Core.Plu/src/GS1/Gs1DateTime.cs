using System;

namespace Core.Plu.GS1
{
    /// <summary>
    /// Represents time described in Gs1 specification.
    /// <para>If day is unspecified (represented by '00' in barcode) it is set to the last day of the month.</para>
    /// <para>You can use <see cref="IsDaySet"/> to check for this eventuality.</para>
    /// </summary>
    public class Gs1DateTime
    {
        public Gs1DateTime(DateTime dateTime, bool isDaySet, string originalValue)
        {
            DateTime = dateTime;
            IsDaySet = isDaySet;
            OriginalValue = originalValue;
        }

        /// <summary>
        /// The Gs1DateTime object contains a <see cref="DateTime"/> object
        /// which holds the decoded date.
        /// </summary>
        public DateTime DateTime { get; private set; }
        /// <summary>
        /// Is the day of the month set? If not the day has to be interpreted by the user of this lib,
        /// because if day is unspecified in the data string it is set here to the last day for given month in <see cref="DateTime"/>.
        /// <para>Use this to check if the day was set explicitly in the barcode.</para>
        /// <para>The original value is also kept in <see cref="OriginalValue"/>.</para>
        /// </summary>
        public bool IsDaySet { get; private set; }
        /// <summary>
        /// Always holds the original value from the barcode regardless of <see cref="IsDaySet"/>
        /// </summary>
        public string OriginalValue { get; private set; }
    }
}
