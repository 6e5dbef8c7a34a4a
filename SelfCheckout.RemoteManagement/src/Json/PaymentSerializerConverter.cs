/*
 * Writes a cash-register Payment as a JSON object of Type, Name and ShortName; the status
 * converter also calls it directly for the terminal's native payment.
 */
using Newtonsoft.Json;
using SelfCheckout.CashRegister.Entities;
using System;

namespace SelfCheckout.RemoteManagement.Json
{
    public class PaymentSerializerConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Payment);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if(value == null)
            {
                // A missing payment becomes a JSON null, so an absent native payment still yields
                // a valid property value.
                serializer.Serialize(writer, null);
                return;
            }

            Payment payment = (Payment)value;

            writer.WriteStartObject();
            writer.WritePropertyName("Type");
            // The type is written as its enum member name via ToString, not as its number.
            writer.WriteValue(payment.Type.ToString());
            writer.WritePropertyName("Name");
            writer.WriteValue(payment.Name);
            writer.WritePropertyName("ShortName");
            writer.WriteValue(payment.ShortName);
            writer.WriteEndObject();
        }
    }
}
