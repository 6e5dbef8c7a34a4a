/*
 * An alert as sent to remote management, with its type, message and time, serialized through
 * AlertSerializerConverter.
 */
using Newtonsoft.Json;
using SelfCheckout.RemoteManagement.Json;
using System;

namespace SelfCheckout.RemoteManagement.Entities
{
    [JsonConverter(typeof(AlertSerializerConverter))]
    public class SerializableAlert
    {
        public String Type { get; set; }
        public String Message { get; set; }
        public DateTime Time { get; set; }
    }
}
