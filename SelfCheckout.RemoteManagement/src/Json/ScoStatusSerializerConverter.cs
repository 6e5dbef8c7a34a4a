/*
 * Builds the whole terminal snapshot as one JSON object for the remote monitor. ScoId,
 * SnapshotTime, NativePayment and State come first, with the time as ISO 8601, the payment through
 * PaymentSerializerConverter and the state by enum name. Lists and nested objects go back through
 * the serializer, so their shape depends on the converters registered with it. Extension entries
 * are spliced in as top-level properties between Lights and Receipt.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SelfCheckout.RemoteManagement.Entities;
using System;
using System.Linq;

namespace SelfCheckout.RemoteManagement.Json
{
    public class ScoStatusSerializerConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ScoStatus);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Serializes a ScoStatus into a JSON object using the Newtonsoft writer supplied
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if(value == null)
            {
                // A null status yields a JSON null instead of an empty object.
                serializer.Serialize(writer, null);
                return;
            }

            ScoStatus status = (ScoStatus)value;
            // Start Object
            writer.WriteStartObject();
            
            // Write Sco ID
            writer.WritePropertyName("ScoId");
            serializer.Serialize(writer, status.ScoId);

            // Write Snapshot Time
            writer.WritePropertyName("SnapshotTime");
            new IsoDateTimeConverter().WriteJson(writer, status.SnapshotTime, serializer);

            // Write Native Payment
            writer.WritePropertyName("NativePayment");
            // This converter is invoked directly rather than through the serializer, so the
            // payment shape stays fixed even when it is not registered.
            new PaymentSerializerConverter().WriteJson(writer, status.NativePayment, serializer);

            // Write State
            writer.WritePropertyName("State");
            new StringEnumConverter().WriteJson(writer, status.State, serializer);

            // Processing Positions
            writer.WritePropertyName("ProcessingPositions");
            serializer.Serialize(writer, status.ProcessingPositions);

            // State Commands
            writer.WritePropertyName("StateCommands");
            serializer.Serialize(writer, status.StateCommands);

            // Lights
            writer.WritePropertyName("Lights");
            serializer.Serialize(writer, status.Lights);

            // Extensions
            status.Extensions.ToList().ForEach(kvp =>
            {
                writer.WritePropertyName(kvp.Key);
                serializer.Serialize(writer, kvp.Value);
            });

            // Receipt
            writer.WritePropertyName("Receipt");
            serializer.Serialize(writer, status.Receipt);

            // Alerts
            writer.WritePropertyName("Alerts");
            serializer.Serialize(writer, status.Alerts);

            // End Object
            writer.WriteEndObject();
        }
    }
}
