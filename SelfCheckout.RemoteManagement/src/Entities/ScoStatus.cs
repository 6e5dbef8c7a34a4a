/*
 * Snapshot of one lane's status for remote management. It carries the lane's state, native
 * payment, receipt, positions being processed, available commands, lights, alerts and free-form
 * extensions keyed by name. Its JSON is produced through ScoStatusSerializerConverter rather than
 * the default property mapping.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.RemoteManagement.Json;

namespace SelfCheckout.RemoteManagement.Entities
{
    [JsonConverter(typeof(ScoStatusSerializerConverter))]
    public class ScoStatus
    {
        public String ScoId { get; set; }
        public DateTime SnapshotTime { get; set; }
        public Payment NativePayment { get; set; }
        public ScoStateType State { get; set; }
        public List<SerializableReceiptPosition> ProcessingPositions { get; set; }
        public List<SerializableCommand> StateCommands { get; set; }
        public LightPole Lights { get; set; }
        public Dictionary<String, Object> Extensions { get; set; }
        public SerializableReceipt Receipt { get; set; }
        public List<SerializableAlert> Alerts { get; set; }
    }
}
