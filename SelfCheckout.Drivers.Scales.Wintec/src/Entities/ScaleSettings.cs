using SelfCheckout.Tools;
using System;

namespace SelfCheckout.Drivers.Scales.Wintec.Entities
{
    /// <summary>
    /// Class that encapsulates all of the scale device settings.
    /// </summary>
    internal class ScaleSettings
    {
        /// <summary>
        /// Precision and accuracy type for the scale.
        ///  <para>Remarks: </para>
        ///  <para>
        ///  As the standard is to measure everything in grams, a single precision mode will suffice
        ///  for this devices. 
        ///  If it becomes needed to be changed in the future, then values with different mappings will be choosen.
        ///  As a reference: Name mapped to the actual int presentation of this mode.
        ///  </para>
        /// </summary>
        public enum PrecisionAccuracyType
        {
            /// <summary>
            /// Single precision and accuracy mode with 1 factory-calibrated range.
            /// </summary>
            Single = 0,

            /// <summary>
            /// Double precision and accuracy mode with 2 factory-calibrated ranges.
            /// </summary>
            Double = 1,

            /// <summary>
            /// Double range precision and accuracy mode with 2 factory-calibrated ranges.
            /// </summary>
            DoubleRange = 2
        }


        /// <summary>
        /// Precision and accuracy type for the scale.
        /// </summary>
        public PrecisionAccuracyType PrecisionAccuracy { get; set; }

        /// <summary>
        /// Maximum weight that the scale can weigh.
        /// </summary>
        public int FullRange { get; set; }

        /// <summary>
        /// Maximum weight that can be weighed with the minimal error.
        /// Normally the scale is factory-calibrated for the full range of weights.
        /// </summary>
        public int MidRange { get; set; }

        /// <summary>
        /// Number of the numbers after the decimal point.
        /// </summary>
        public int BitsAfterDecimalPoint { get; set; }

        /// <summary>
        /// Index of the weight unit division value in the Single accuracy (i.e. normal weighing)
        /// precision mode.
        /// </summary>
        public int IndexOfDivisionValueForSinglePrecision { get; set; }

        /// <summary>
        /// Index of the weight unit division value in the Double accuracy
        /// (i.e. float count) precision mode.
        /// </summary>
        public int IndexOfDivisionValueForDoublePrecision { get; set; }

        /// <summary>
        /// Conversion ratio between the hardware and actual weights.
        /// </summary>
        public decimal WeightConversionRatio { get; set; }

        /// <summary>
        /// Used serial port read timeout in milliseconds.
        /// </summary>
        public int ReadTimeout { get; set; }


        /// <summary>
        /// Scale settings constructor.
        /// Sets the scale settings related fields to their default values.
        /// </summary>
        public ScaleSettings()
        {
            PrecisionAccuracy = PrecisionAccuracyType.Double;
            FullRange = 60000;
            MidRange = 0;
            BitsAfterDecimalPoint = 2;
            IndexOfDivisionValueForSinglePrecision = 0;
            IndexOfDivisionValueForDoublePrecision = 0;
            WeightConversionRatio = 1;
            ReadTimeout = 4000;
        }

        public override bool Equals(object obj)
        {
            var settings = obj as ScaleSettings;
            if (settings == null) return false;

            if (!PrecisionAccuracy.Equals(settings.PrecisionAccuracy)) return false;
            if (!FullRange.Equals(settings.FullRange)) return false;
            if (!MidRange.Equals(settings.MidRange)) return false;
            if (!BitsAfterDecimalPoint.Equals(settings.BitsAfterDecimalPoint)) return false;
            if (!IndexOfDivisionValueForSinglePrecision.Equals(settings.IndexOfDivisionValueForSinglePrecision)) return false;
            if (!IndexOfDivisionValueForDoublePrecision.Equals(settings.IndexOfDivisionValueForDoublePrecision)) return false;
            if (!WeightConversionRatio.Equals(settings.WeightConversionRatio)) return false;
            if (!ReadTimeout.Equals(settings.ReadTimeout)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            return this.GetHashCodeOnProperties();
        }
    }
}
