/*
 * Relays startup progress messages to whoever subscribes, through an Rx Subject. Subscribers only
 * get messages put after they subscribe, and Completed ends the stream for all of them.
 */
using SelfCheckout.Base.Interfaces;
using System;
using System.Reactive.Subjects;

namespace SelfCheckout.Bootstrapper
{
    public class InitializationStatePublisher : IApplicationStartupStatusNotifier, IObservable<ApplicationStartupMessage>
    {
        private readonly Subject<ApplicationStartupMessage> observers = new Subject<ApplicationStartupMessage>();

        public IDisposable Subscribe(IObserver<ApplicationStartupMessage> observer)
        {
            return observers.Subscribe(observer);
        }

        public void Put(ApplicationStartupMessage applicationStartupMessage)
        {
            observers.OnNext(applicationStartupMessage);
        }

        public void Completed()
        {
            observers.OnCompleted();
        }
    }
}
