/*
 * Closes a screen a fixed number of milliseconds after its first activation; a timeout of zero
 * disables it. The Activated handler detaches itself and sets a flag so only the first activation
 * starts the timer, whose callback calls TryClose on the UI thread.
 */
using System;
using Caliburn.Micro;
using System.Reactive.Linq;

namespace SelfCheckout.Engine.Utils
{
    public class TimeoutCloser
    {
        private bool initialized;
        private readonly Screen screen;
        private readonly int timeout;
        public TimeoutCloser(Screen screen, int timeout)
        {
            this.screen = screen;
            this.timeout = timeout;
            Init();
        }

        private void Init()
        {
            if (timeout == 0)
            {
                return;
            }

            screen.Activated += Activated;
        }

        private void Activated(object sender, ActivationEventArgs activationEventArgs)
        {
            if (initialized)
            {
                return;
            }
            screen.Activated -= Activated;
            initialized = true;

            Observable.Timer(TimeSpan.FromMilliseconds(timeout))
                .Subscribe(_ => { Execute.BeginOnUIThread(() => screen.TryClose()); });
        }
    }
}
