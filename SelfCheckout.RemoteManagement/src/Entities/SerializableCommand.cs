/*
 * A command entry in the status snapshot, with its id, type, description and link.
 */
using System;

namespace SelfCheckout.RemoteManagement.Entities
{
    public class SerializableCommand
    {
        public String Id { get; set; }
        public String Type { get; set; }
        public String Description { get; set; }
        public String HRef { get; set; }
    }
}
