/*
 * Notification marking the start of a void transaction; it carries who requested it, with a fixed
 * name and log text.
 */
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Notifications
{
    public class BeginVoidTransactionNotification : INotification
    {
        public string NotificationName
        {
            get { return "BeginVoidTransactionNotification"; }
        }
        public string AdditionalLogInfo
        {
            get {return "Begin Void Transaction"; }
        }
        public VoidRequester Requester { get; }

        public BeginVoidTransactionNotification(VoidRequester requester)
        {
            Requester = requester;
        }
    }
}
