/*
 * Provides hand-written doubles for the security-scale tests. Fake builds a Castle DynamicProxy
 * for any interface and answers every call from its Values dictionary by member name, so a test
 * configures a double by filling entries after creating it. FakeContext stands in for the
 * security-scale context, transaction view and basket at once. The states write events into it; it
 * keeps them in a locked history, forwards them to subscribers, and records each fired trigger in
 * Fired for the test to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Castle.DynamicProxy;
using Core.Types;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers.Entities;
using SelfCheckout.SecurityScale.Interfaces.Entities;
using SelfCheckout.SecurityScale.Interfaces.Events;

namespace SelfCheckout.SecurityScale.Tests
{
    /// <summary>A double for an engine interface: properties named in Values answer with them, the rest with defaults.</summary>
    internal class Fake : IInterceptor
    {
        /// <summary>
        /// One generator is shared by all fakes, since DynamicProxy caches the proxy types a
        /// generator has built.
        /// </summary>
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Returns the proxy and hands back its interceptor through fake, whose Values the caller
        /// fills. A proxy built without a target has no behaviour beyond Intercept.
        /// </summary>
        public static T Of<T>(out Fake fake)
        {
            fake = new Fake();
            return (T)Generator.CreateInterfaceProxyWithoutTarget(typeof(T), fake);
        }

        public void Intercept(IInvocation invocation)
        {
            // A property getter such as get_Weight is looked up as Weight, and any other method by
            // its own name. Overloads therefore share one entry, and setters (set_…) never store
            // anything.
            var name = invocation.Method.Name.StartsWith("get_") ? invocation.Method.Name.Substring(4) : invocation.Method.Name;
            object value;
            var type = invocation.Method.ReturnType;
            // A Func<object> entry is called on every invocation, which lets a test count calls or
            // return a fresh value. A missing entry gives the default for value types (0, false)
            // and null otherwise. Void is excluded because Activator cannot create it.
            invocation.ReturnValue = Values.TryGetValue(name, out value) ? (value is Func<object> ? ((Func<object>)value)() : value)
                : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>
    /// The security-scale context as the universal controller's states see it (SelfCheckout.SecurityScale's context in the kiosk):
    /// keeps the history and the basket, and records each trigger the states fire.
    /// </summary>
    internal class FakeContext : ISecurityScaleContext, ISecurityScaleTransactionView, ISecurityScaleBasket
    {
        /// <summary>
        /// Publishes each event passed to UpdateEventHistory to the observers attached through
        /// Subscribe(IObserver&lt;SecurityScaleEvent&gt;).
        /// </summary>
        private readonly Subject<SecurityScaleEvent> events = new Subject<SecurityScaleEvent>();
        private readonly List<SecurityScaleEvent> history = new List<SecurityScaleEvent>();
        private int itemsWeight;

        /// <summary>
        /// Holds each trigger the states fire, paired with its event (null when none), in firing
        /// order.
        /// </summary>
        public List<Tuple<SecurityScaleStateTrigger, SecurityScaleEvent>> Fired { get; } = new List<Tuple<SecurityScaleStateTrigger, SecurityScaleEvent>>();

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while states keep
        /// adding.
        /// </summary>
        public List<SecurityScaleEvent> History { get { lock (history) return history.ToList(); } }

        public int ScaleRealWeight { get; set; }
        public SecurityLevel CurrentSecurityLevel { get; set; }
        public bool AbandonedAddItem { get; set; }
        public ISecurityScaleTransactionView Transaction => this;
        public IDisposable ScoStateTaskCompletionSignaler { get; set; }
        public IDisposable ScoStateRemoveTaskCompletionSignaler { get; set; }
        public IDisposable ScoStateAddTaskCompletionSignaler { get; set; }

        public void Fire(SecurityScaleStateTrigger trigger, SecurityScaleEvent @event = null)
        {
            lock (Fired) Fired.Add(Tuple.Create(trigger, @event));
        }

        public void FireOnUnexpectedError(IEnumerable<OperationResult.OperationError> errors)
        {
            // The error texts are joined one per line into a single general error event fired as
            // AssistanceRequired.
            Fire(SecurityScaleStateTrigger.AssistanceRequired, new SecurityScaleErrorGeneralEvent(string.Join("\n", errors.Select(e => e.ErrorText))));
        }

        public void SignalWeightReconciled()
        {
            AbandonedAddItem = false;
            Fire(SecurityScaleStateTrigger.WeightReconciled, new SecurityScaleWeightReconciledEvent());
        }

        public void UpdateEventHistory(SecurityScaleEvent @event)
        {
            // Null events are dropped before they reach either the history or the subscribers.
            if (@event == null) return;
            lock (history) history.Add(@event);
            events.OnNext(@event);
        }

        public void UpdateWeightStatistics() { }
        public void UpdateWeightStatistics(int realWeight) { }

        public IDisposable Subscribe(IObserver<SecurityScaleEvent> observer) => events.Subscribe(observer);
        /// <summary>
        /// A new subject is made on each call and never raised, so these observers receive nothing.
        /// </summary>
        public IDisposable Subscribe(IObserver<ISecurityScaleContext> observer) => new Subject<ISecurityScaleContext>().Subscribe(observer);
        public IDisposable Subscribe(IObserver<Action<IScoStatusBuilder>> observer) => new Subject<Action<IScoStatusBuilder>>().Subscribe(observer);

        public int CustomerOwnBagWeight => 0;
        public ISecurityScaleBasket Basket => this;
        public bool PreviousTransactionFinishedSmoothly => true;
        public IEnumerable<SecurityScaleEvent> GetHistory() => History;

        /// <summary>
        /// The weight is the items' weight plus the unrelated weight: after Add 410 and
        /// AddUnrelatedWeight 30, Weight is 440.
        /// </summary>
        public int Weight => itemsWeight + UnrelatedWeight;
        public int UnrelatedWeight { get; private set; }
        /// <summary>
        /// PLU and quantity are ignored here: lookups always return an empty list, and Add and
        /// Remove only move the running item weight.
        /// </summary>
        public IReadOnlyList<SecurityScaleBasketItem> GetBasketItems(string plu, Decimal3 quantity) => new List<SecurityScaleBasketItem>();
        public void AddUnrelatedWeight(int weight) => UnrelatedWeight += weight;
        public void Add(string plu, Decimal3 quantity, int weight) => itemsWeight += weight;
        public void Remove(string plu, Decimal3 quantity, int weight) => itemsWeight -= weight;
    }
}
