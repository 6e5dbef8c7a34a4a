/*
 * Keeps the last scale reading in one shared instance and raises a change notification when it
 * changes. UpdateWeight polls the scale holder, converts its raw result to a weight or error value
 * and stores it through the Weight setter. The setter filters out repeats and calibration states.
 * ScaleWeight is the value type for a reading, compared by its weight, code and message.
 */
using Caliburn.Micro;
using Core.Configuration;
using Core.Types;
using log4net;
using SelfCheckout.Devices;
using System;
using System.Collections.Generic;
using System.Linq;
using CashRegister.Base.Interfaces;

namespace SelfCheckout.Engine.Utils
{
    public class ScaleWeightHelper : PropertyChangedBase
    {
        /// <summary>
        /// Starts as the no-scale state until the first successful update.
        /// </summary>
        private ScaleWeight weight = new ScaleWeight(decimal.Zero, ScaleErrorCode.NoScale, "label.noScaleAvailable");

        private readonly ILog logger = LogManager.GetLogger(typeof(ScaleWeightHelper));

        public static ScaleWeightHelper Instance { get; } = new ScaleWeightHelper();

        private ScaleWeightHelper()
        {
        }

        public ScaleWeight Weight
        {
            get { return this.weight; }
            private set
            {
                // Equal readings and Calibrate readings are ignored, so no notification fires and
                // the previous reading stays current.
                if (!value.Equals(this.weight) &&
                    value.Code != ScaleErrorCode.Calibrate)
                {
                    this.weight = value;
                    this.logger.Info($"Current weight: {this.weight.Weight}");
                    this.NotifyOfPropertyChange(nameof(Weight));
                }
            }
        }

        public bool WeightTrackingEnabled
        {
            get
            {
                // Enabled only when WeightScaleIntervalMs exists and parses as a positive integer;
                // 0, negative or non-numeric values disable tracking.
                return Config.Root.HasNode("WeightScaleIntervalMs") && int.TryParse(Config.Root["WeightScaleIntervalMs"].GetString(), out int interval) && (interval > 0);
            }
        }

        /// <summary>
        /// The reading starts as an internal error and is replaced only when a step succeeds. So a
        /// result that fails to parse as a decimal is stored as an Internal error.
        /// </summary>
        public ScaleWeight UpdateWeight()
        {
            var scaleWeight = new ScaleWeight(decimal.Zero, ScaleErrorCode.Internal, "ErrorType.Internal");
            try
            {
                var holder = Singleton<ScaleHolder>.Instance;
                if (holder.Weight())
                {
                    var result = holder.GetWeight();
                    decimal parsedWeight;
                    if (decimal.TryParse(result.ToString(), out parsedWeight))
                    {
                        // The raw value is divided by 1000, e.g. 1250 becomes 1.25.
                        scaleWeight = new ScaleWeight(parsedWeight / 1000, ScaleErrorCode.NoError, null);
                    }
                }
                else
                {
                    // When the holder reports no weight, its own error code is stored with no
                    // message.
                    var code = Singleton<ScaleHolder>.Instance.GetErrorCode();
                    scaleWeight = new ScaleWeight(decimal.Zero, code, null);
                }
            }
            catch (ScaleNotRegisteredException)
            {
                scaleWeight = new ScaleWeight(decimal.Zero, ScaleErrorCode.NoScale, "label.noScaleAvailable");
            }
            catch (Exception ex)
            {
                var code = ScaleErrorCode.NoScale;
                // For other exceptions, the first property of type ScaleErrorCode found on the
                // exception supplies the code, defaulting to NoScale; the exception message is
                // kept.
                IEnumerable<System.Reflection.PropertyInfo> properties = ex.GetType().GetProperties();
                if (properties.Any(field => field.PropertyType == typeof(ScaleErrorCode)))
                {
                    code = (ScaleErrorCode)properties.First(field => field.PropertyType == typeof(ScaleErrorCode)).GetValue(ex);
                }
                scaleWeight = new ScaleWeight(decimal.Zero, code, ex.Message);
            }

            Weight = scaleWeight;
            // Returns the stored reading, not the new one, so after a Calibrate result the caller
            // receives the previous reading.
            return this.weight;
        }
    }

    public class ScaleWeight
    {
        public ScaleWeight(decimal weight, ScaleErrorCode code, string message)
        {
            this.Weight = weight;
            this.Code = code;
            this.Message = message;
        }

        public decimal Weight { get; set; }

        public ScaleErrorCode Code { get; set; }

        public string Message { get; set; }

        public string Summary
        {
            get
            {
                return $"{this.Weight}:{this.Code}:{this.Message}";
            }
        }

        /// <summary>
        /// Value equality over all three fields; decimal comparison treats 1.0 and 1.00 as equal.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other is ScaleWeight sw)
            {
                return this.Weight == sw.Weight && this.Code == sw.Code && string.Equals(this.Message, sw.Message);
            }
            return false;
        }

        /// <summary>
        /// Combines the same three fields as Equals, so equal readings hash alike; a null message
        /// adds 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = this.Weight.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) this.Code;
                hashCode = (hashCode * 397) ^ (this.Message != null ? this.Message.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
