/*
 * Defines plain message bodies with public setters and no logic. Each one except PosResponse
 * carries a MessageGuid, and PosResponse carries back the option that was picked.
 */
using System.Collections.Generic;
using SelfCheckout.CashRegister.Entities;

namespace SelfCheckout.CashRegister.Messages
{
    // Requests the cash register posts to the lane; MessageGuid lets a repeated request get the same answer.

    public class PosMessage
    {
        public string MessageGuid { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// ScoMessage, List and Timeout are nullable, so a message may leave any of them unset.
        /// </summary>
        public ScoMessage? ScoMessage { get; set; }

        public Recipient Recipient { get; set; }

        public BasicList? List { get; set; }

        public int? Timeout { get; set; }
    }

    public class DataNeeded
    {
        public string MessageGuid { get; set; }

        public string Message { get; set; }

        public DataNeededType NeededType { get; set; }
    }

    public class CustomerEditRequest
    {
        public string MessageGuid { get; set; }

        public CustomerDto Customer { get; set; }

        /// <summary>
        /// Starts as an empty dictionary, so a body without AdditionalData still gives a non-null
        /// map unless a setter puts null in.
        /// </summary>
        public Dictionary<string, string> AdditionalData { get; set; } = new Dictionary<string, string>();
    }

    public class CancelMessage
    {
        public string MessageGuid { get; set; }
    }

    public class CancelInput
    {
        public string MessageGuid { get; set; }
    }

    public class BannerMessage
    {
        public string MessageGuid { get; set; }

        public string Message { get; set; }
    }

    public class PosResponse
    {
        /// <summary>
        /// Null when the answer carries no option.
        /// </summary>
        public BasicOption? BasicOption { get; set; }
    }
}
