/*
 * Writes a SerializableAlert as a flat JSON object with Type, Message and Time in that order, and
 * refuses to read one back. The time goes through a new IsoDateTimeConverter, so it appears as an
 * ISO 8601 string whatever date settings the serializer carries.
 */
using Newtonsoft.Json;
using SelfCheckout.RemoteManagement.Entities;
using System;

namespace SelfCheckout.RemoteManagement.Json
{
    public class AlertSerializerConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(SerializableAlert);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if(value == null)
            {
                // A null alert is written as a JSON null, not an empty object.
                serializer.Serialize(writer, null);
                return;
            }
            SerializableAlert alert = (SerializableAlert)value;
            writer.WriteStartObject();
            writer.WritePropertyName("Type");
            writer.WriteValue(alert.Type);
            writer.WritePropertyName("Message");
            writer.WriteValue(alert.Message);
            writer.WritePropertyName("Time");
            new Newtonsoft.Json.Converters.IsoDateTimeConverter().WriteJson(writer, alert.Time, serializer);
            writer.WriteEndObject();
        }
    }
}
