/*
 * Blocking event raised before an input prompt is shown. It carries the DataNeeded request, and a
 * handler can take over the prompt by calling Handle.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces.Events;

namespace SelfCheckout.Engine.Events
{
    public class BeforeShowInputEvent : BlockingEvent
    {
        public BeforeShowInputEvent(DataNeeded dataNeeded)
        {
            DataNeeded = dataNeeded;
        }

        /// <summary>
        /// The completion source and the Handled flag are set before StopAwaiting, so code that
        /// resumes after the wait already sees them. An unhandled event leaves TaskCompletionSource
        /// null.
        /// </summary>
        public void Handle(TaskCompletionSource<Tuple<BasicOption?, string>> awaiter)
        {
            TaskCompletionSource = awaiter;
            Handled = true;
            StopAwaiting();
        }

        public DataNeeded DataNeeded { get; private set; }

        public bool Handled { get; private set; }

        public TaskCompletionSource<Tuple<BasicOption?, string>> TaskCompletionSource { get; private set; }

        public override string EventName
        {
            get
            {
                return "BeforeShowInputEvent";
            }
        }

        public override string AdditionalLogInfo
        {
            get
            {
                return string.Format("Message: {0}", DataNeeded.Message);
            }
        }
    }
}
