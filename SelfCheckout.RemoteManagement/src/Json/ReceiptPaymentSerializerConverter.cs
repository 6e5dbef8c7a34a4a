/*
 * Writes a SerializableReceiptPayment as a JSON object: Value first, then the same Type, Name and
 * ShortName fields the payment converter produces. Deserializing is refused with
 * NotSupportedException.
 */
using Newtonsoft.Json;
using SelfCheckout.RemoteManagement.Entities;
using System;

namespace SelfCheckout.RemoteManagement.Json
{
    public class ReceiptPaymentSerializerConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(SerializableReceiptPayment);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if(value == null)
            {
                // A null entry is written as a JSON null, which keeps the surrounding array or
                // property well formed.
                serializer.Serialize(writer, null);
                return;
            }

            SerializableReceiptPayment receiptPayment = (SerializableReceiptPayment)value;

            writer.WriteStartObject();
            writer.WritePropertyName("Value");
            writer.WriteValue(receiptPayment.Value);
            writer.WritePropertyName("Type");
            // As with Payment, the enum goes out by member name, so renaming a member changes the
            // JSON the monitor receives.
            writer.WriteValue(receiptPayment.Type.ToString());
            writer.WritePropertyName("Name");
            writer.WriteValue(receiptPayment.Name);
            writer.WritePropertyName("ShortName");
            writer.WriteValue(receiptPayment.ShortName);
            writer.WriteEndObject();
        }
    }
}
