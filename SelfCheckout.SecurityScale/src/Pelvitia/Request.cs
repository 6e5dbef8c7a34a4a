/*
 * Pairs a store action with a callback for when that store finishes or is dropped. A persisting
 * strategy decides when to call each one.
 */
using System;

namespace SelfCheckout.SecurityScale.Pelvitia
{
    public class Request
    {
        public Action DoStore { get; }
        public Action AfterStoredOrAbandoned { get; }

        public Request(Action doStore, Action afterStoredOrAbandoned)
        {
            DoStore = doStore;
            AfterStoredOrAbandoned = afterStoredOrAbandoned;
        }
    }
}
